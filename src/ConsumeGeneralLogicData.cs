/// <summary>
/// Defines seven integer codes, 1 to 7, that tell apart kinds of spending such as costumes,
/// weapons, stamina and revives.
/// </summary>
[System.Serializable]
public class ConsumeGeneralLogicData
{
	public static int COSTUME_CONSUME_TYPE = 1;
	public static int WEAPON_BUY_CONSUME_TYPE = 2;
	public static int WEAPON_UPGRADE_CONSUME_TYPE = 3;
	public static int POSSIVE_BUY_CONSUME_TYPE = 4;
	public static int POSSIVE_UPGRADE_CONSUME_TYPE = 5;
	public static int STAMINA_CONSUME_TYPE = 6;
	public static int REVIVE_CONSUME_TYPE = 7;
}
