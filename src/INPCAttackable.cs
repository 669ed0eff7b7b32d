/*
 * Contract for targets that keep a set of attacking BaseNPCs, take attack values and report
 * position, radius, runtime ID and availability.
 */
using UnityEngine;

public interface INPCAttackable
{
    Vector3 GetPosition();

	void AddAttackNPC(BaseNPC aNPC);

	void RemoveAttackNPC(BaseNPC aNPC);

    void BeAttack(float attackValue);

    /// <summary>
    /// Variant of BeAttack that also takes a retreat distance and an angle in radians.
    /// </summary>
    void BeAttackWithRetreat(float attackValue, int retreatDistance, float retreatRadian);

    int GetAttackCollisionRadius();

    int GetRuntimeID();

	bool IsAvaiable();
}
