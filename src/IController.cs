/*
 * Contract reporting an integer state per button ID, a move angle, and moving status.
 */
using UnityEngine;

public interface IController
{
	int GetButtonStateByID(int btnID);

	int GetMoveAngle();

    bool IsMoving();
}
