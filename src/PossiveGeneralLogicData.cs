using UnityEngine;
using System;
using System.Collections.Generic;
using UnityScript.Lang;

/// <summary>
/// Static passive skill table. Skill IDs run from 1 to POSSIVE_NUM and index every per-skill
/// array, whose element 0 is unused. Prices, unlock levels and the value of each grade come from
/// the data file read by LoadFromFile; the per-grade arrays hold TOTAL_GRADE_NUM + 1 entries,
/// grades 0 to TOTAL_GRADE_NUM.
/// </summary>
[Serializable]
public class PossiveGeneralLogicData
{
	[NonSerialized]
	public static string DATA_FILE_RESOURCES_PATH = "Data/PossiveData";
	
	// 技能编号
	[NonSerialized] public static int POSSIVE_HP = 1;		//生命上限
	[NonSerialized] public static int POSSIVE_SPD = 2;		//移动速度
	[NonSerialized] public static int POSSIVE_AMO = 3;		//弹药容量
	[NonSerialized] public static int POSSIVE_UTC = 4;		//被咬时反击
	[NonSerialized] public static int POSSIVE_SLD = 5;		//缩短混乱和定身时间
	[NonSerialized] public static int POSSIVE_DE = 6;		//双刃: 攻击与受伤同时增加
	[NonSerialized] public static int POSSIVE_LCH = 7;		//吸血
	[NonSerialized] public static int POSSIVE_SNR = 8;		//减速敌人
	[NonSerialized] public static int POSSIVE_FUR = 9;		//连杀狂暴
	[NonSerialized] public static int POSSIVE_GUN = 10;		//枪械命中与暴击
	[NonSerialized] public static int POSSIVE_NEAR = 11;	//近战
	[NonSerialized] public static int POSSIVE_EPL = 12;		//爆炸
	[NonSerialized] public static int POSSIVE_EHT = 13;		//精英猎手
	[NonSerialized] public static int POSSIVE_BSP = 14;		//补给加成
	[NonSerialized] public static int POSSIVE_PIK = 15;		//拾取范围
	[NonSerialized] public static int POSSIVE_CNT = 16;		//减速持续时间
	[NonSerialized] public static int POSSIVE_IMT = 17;		//PvP中降低仇恨
	
	[NonSerialized] public static int POSSIVE_NUM = 17;
	
	// 技能槽数量
	[NonSerialized] public static int POSSIVE_CATCH_NUM = 3;
	
	/// <summary>
	/// Skill states. At or above NOTEQUIP a skill is owned, and the three EQUIPED_AT values follow
	/// each other, above 3, in the same numbering as the weapon states.
	/// </summary>
	[NonSerialized] public static int LOCKED = 0;
	[NonSerialized] public static int NOTBUY = 2;
	[NonSerialized] public static int NOTEQUIP = 3;
	[NonSerialized] public static int EQUIPED_AT_1 = 4;
	[NonSerialized] public static int EQUIPED_AT_2 = 5;
	[NonSerialized] public static int EQUIPED_AT_3 = 6;
	
	// 图标状态 (new-unlock mark)
	[NonSerialized] public static int NOTHING = 0;
	[NonSerialized] public static int JUST_UNLOCKED = 1;
	[NonSerialized] public static int HAS_CHECKED = 2;
	
	// 商城中技能的排列顺序
	[NonSerialized] public static int[] POSSIVE_ORDER_IN_STORE = {
		POSSIVE_HP, POSSIVE_UTC, POSSIVE_SPD, POSSIVE_AMO,
		POSSIVE_SLD, POSSIVE_BSP, POSSIVE_PIK, POSSIVE_GUN,
		POSSIVE_NEAR, POSSIVE_LCH, POSSIVE_SNR, POSSIVE_CNT,
		POSSIVE_EPL, POSSIVE_EHT, POSSIVE_DE, POSSIVE_FUR,
		POSSIVE_IMT
	};
	
	// 技能图标
	[NonSerialized] public static string[] POSSIVE_ICON_RESOURCES_PATH = {
		string.Empty,
		"Menus/Icons/Possive/Possive_HP",
		"Menus/Icons/Possive/Possive_SPD",
		"Menus/Icons/Possive/Possive_AMO",
		"Menus/Icons/Possive/Possive_UTC",
		"Menus/Icons/Possive/Possive_SLD",
		"Menus/Icons/Possive/Possive_DE",
		"Menus/Icons/Possive/Possive_LCH",
		"Menus/Icons/Possive/Possive_SNR",
		"Menus/Icons/Possive/Possive_FUR",
		"Menus/Icons/Possive/Possive_GUN",
		"Menus/Icons/Possive/Possive_NEAR",
		"Menus/Icons/Possive/Possive_EPL",
		"Menus/Icons/Possive/Possive_EHT",
		"Menus/Icons/Possive/Possive_BSP",
		"Menus/Icons/Possive/Possive_PIK",
		"Menus/Icons/Possive/Possive_CNT",
		"Menus/Icons/Possive/Possive_IMT"
	};
	
	// 技能名称, "TEXT" + localization ID
	[NonSerialized] public static string[] DISPLAY_TITLE = {
		string.Empty,
		"TEXT201", "TEXT202", "TEXT203", "TEXT204", "TEXT205", "TEXT206",
		"TEXT207", "TEXT208", "TEXT209", "TEXT210", "TEXT211", "TEXT212",
		"TEXT213", "TEXT214", "TEXT215", "TEXT216", "TEXT217"
	};
	
	/// <summary>
	/// Skill descriptions. "#1" and "#2" in a text are replaced by the grade's A and B values, and
	/// "#1%" and "#2%" by the same values as percentages.
	/// </summary>
	[NonSerialized] public static string[] DISPLAY_DESCRIPTION = {
		string.Empty,
		"TEXT221", "TEXT222", "TEXT223", "TEXT224", "TEXT225", "TEXT226",
		"TEXT227", "TEXT228", "TEXT229", "TEXT230", "TEXT231", "TEXT232",
		"TEXT233", "TEXT234", "TEXT235", "TEXT236", "TEXT237"
	};
	
	// 以下由LoadFromFile填充
	[NonSerialized] public static int[] PRICE_SOFT;
	[NonSerialized] public static int[] PRICE_HARD;
	[NonSerialized] public static int[] UNLOCK_LEVEL;
	[NonSerialized] public static int[] TOTAL_GRADE_NUM;
	[NonSerialized] public static float[][] EACH_GRADE_VALUE_A;
	[NonSerialized] public static float[][] EACH_GRADE_VALUE_B;
	// entry 0 is 0: the grade-0 row's prices are the purchase prices
	[NonSerialized] public static int[][] UPGRADE_PRICE_SOFT;
	[NonSerialized] public static int[][] UPGRADE_PRICE_HARD;
	
	// 狂暴: 每次连杀的持续时间与最大层数 (ActorUI's animation list holds 5 levels)
	[NonSerialized] public static float FURY_EVERLAST_TIME = 3.0f;
	[NonSerialized] public static int FURY_MAX_LEVEL = 5;
	
	// 吸血特效的衰减周期(秒)
	[NonSerialized] public static float LEECH_EFFECT_REDUCE_TIME_CYCLE = 0.5f;
	
	// 敌人被减速的基础时间(秒)
	[NonSerialized] public static float NPC_SLOW_DOWN_TIME = 3.0f;
	
	// 反击: 作用范围, 击退距离, NPC_30的触发倍率
	[NonSerialized] public static float UNTOUCH_ACTIVE_RANGE = 150.0f;
	[NonSerialized] public static float UNTOUCH_RETREAT_DISTANCE = 120.0f;
	[NonSerialized] public static float UNTOUCH_RATIO_TIMES_FOR_NPC_30 = 0.5f;
	
	// 复活冲击波: 作用半径, 击退距离
	[NonSerialized] public static float REVIVE_ACTIVE_RADIUS = 300.0f;
	[NonSerialized] public static float REVIVE_RETREAT_MIN = 60.0f;
	[NonSerialized] public static float REVIVE_RETREAT_MAX = 240.0f;
	
	// 复活冲击波的伤害, 随玩家等级增长
	[NonSerialized] private static float REVIVE_ATTACK_MIN_BASE = 100.0f;
	[NonSerialized] private static float REVIVE_ATTACK_MAX_BASE = 400.0f;
	[NonSerialized] private static float REVIVE_ATTACK_MIN_PER_LEVEL = 20.0f;
	[NonSerialized] private static float REVIVE_ATTACK_MAX_PER_LEVEL = 80.0f;
	
	// 复活价格(钻石), by the number of revives already used in the level; the last one repeats
	[NonSerialized] private static int[] REVIVE_COST_HARDCOIN = { 3, 6, 12, 20 };
	
	public static float GET_REVIVE_ATTACK_MIN()
	{
		return REVIVE_ATTACK_MIN_BASE + REVIVE_ATTACK_MIN_PER_LEVEL * PlayerGeneralLogic.GetEXPLevel();
	}
	
	public static float GET_REVIVE_ATTACK_MAX()
	{
		return REVIVE_ATTACK_MAX_BASE + REVIVE_ATTACK_MAX_PER_LEVEL * PlayerGeneralLogic.GetEXPLevel();
	}
	
	public static int GET_REVIVE_COST_HARDCOIN(int reviveTime)
	{
		if (reviveTime < 0)
			reviveTime = 0;
		if (reviveTime >= REVIVE_COST_HARDCOIN.Length)
			reviveTime = REVIVE_COST_HARDCOIN.Length - 1;
		return REVIVE_COST_HARDCOIN[reviveTime];
	}
	
	/// <summary>
	/// Reads the tab-separated table at DATA_FILE_RESOURCES_PATH. Line 0 is a header; every other
	/// line is "name, ID, grade, value A, value B, soft price, hard price, unlock level". The grade-0
	/// line of a skill carries its purchase prices and unlock level, the line of grade g its upgrade
	/// price to g. The highest grade listed for a skill is its TOTAL_GRADE_NUM.
	/// </summary>
	public static void LoadFromFile()
	{
		TextAsset csvFile = Resources.Load(DATA_FILE_RESOURCES_PATH) as TextAsset;
		string[] lineList = csvFile.text.Split(GlobalVars.CSV_LINE_TOKEN[0]);
		
		List<int[]> rowList = new List<int[]>();
		List<float[]> valueList = new List<float[]>();
		
		int i = 0;
		for (i = 1; i < lineList.Length; i++)
		{
			string line = lineList[i].TrimEnd(GlobalVars.CSV_MAC_LINE_TOKEN[0]);
			string[] wordList = line.Split(GlobalVars.CSV_WORD_TAB_TOKEN[0]);
			if (wordList.Length < 8)
				continue;
			
			int possiveID = UnityBuiltins.parseInt(wordList[1]);
			int grade = UnityBuiltins.parseInt(wordList[2]);
			if (possiveID < 1 || possiveID > POSSIVE_NUM || grade < 0)
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			
			rowList.Add(new int[] {
				possiveID,
				grade,
				UnityBuiltins.parseInt(wordList[5]),
				UnityBuiltins.parseInt(wordList[6]),
				UnityBuiltins.parseInt(wordList[7])
			});
			valueList.Add(new float[] {
				UnityBuiltins.parseFloat(wordList[3]),
				UnityBuiltins.parseFloat(wordList[4])
			});
		}
		
		PRICE_SOFT = new int[POSSIVE_NUM + 1];
		PRICE_HARD = new int[POSSIVE_NUM + 1];
		UNLOCK_LEVEL = new int[POSSIVE_NUM + 1];
		TOTAL_GRADE_NUM = new int[POSSIVE_NUM + 1];
		
		for (i = 0; i < rowList.Count; i++)
			if (rowList[i][1] > TOTAL_GRADE_NUM[rowList[i][0]])
				TOTAL_GRADE_NUM[rowList[i][0]] = rowList[i][1];
		
		EACH_GRADE_VALUE_A = new float[POSSIVE_NUM + 1][];
		EACH_GRADE_VALUE_B = new float[POSSIVE_NUM + 1][];
		UPGRADE_PRICE_SOFT = new int[POSSIVE_NUM + 1][];
		UPGRADE_PRICE_HARD = new int[POSSIVE_NUM + 1][];
		for (i = 0; i <= POSSIVE_NUM; i++)
		{
			EACH_GRADE_VALUE_A[i] = new float[TOTAL_GRADE_NUM[i] + 1];
			EACH_GRADE_VALUE_B[i] = new float[TOTAL_GRADE_NUM[i] + 1];
			UPGRADE_PRICE_SOFT[i] = new int[TOTAL_GRADE_NUM[i] + 1];
			UPGRADE_PRICE_HARD[i] = new int[TOTAL_GRADE_NUM[i] + 1];
		}
		
		for (i = 0; i < rowList.Count; i++)
		{
			int possiveID = rowList[i][0];
			int grade = rowList[i][1];
			EACH_GRADE_VALUE_A[possiveID][grade] = valueList[i][0];
			EACH_GRADE_VALUE_B[possiveID][grade] = valueList[i][1];
			if (grade == 0)
			{
				PRICE_SOFT[possiveID] = rowList[i][2];
				PRICE_HARD[possiveID] = rowList[i][3];
				UNLOCK_LEVEL[possiveID] = rowList[i][4];
			}
			else
			{
				UPGRADE_PRICE_SOFT[possiveID][grade] = rowList[i][2];
				UPGRADE_PRICE_HARD[possiveID][grade] = rowList[i][3];
			}
		}
	}
}
