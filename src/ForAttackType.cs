namespace BasicLevelDefs
{
	/// <summary>
	/// What a player's shot is aimed at. The weapon states keep it as an int and switch on the
	/// (int) casts, so NONE must stay 0.
	/// </summary>
	public enum ForAttackType
	{
		NONE = 0,
		ENEMY_PLAYER,
		NPC,
		CONTAINER,
		BARRIER,
		DEFEND_TARGET
	}
}
