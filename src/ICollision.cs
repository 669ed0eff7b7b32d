/*
 * Contract exposing a Vector3 position and an integer collision radius.
 */
using UnityEngine;

public interface ICollision
{
    Vector3 GetPosition();

    int GetCollisionRadius();
}
