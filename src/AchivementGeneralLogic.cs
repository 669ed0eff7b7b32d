/*
 * Tracks achievement progress as integer counters in the shared LanraRaGameData store, under keys
 * made of a prefix plus the achievement id, each capped at its target in FLAG_LIST. Init must run
 * first: on a first run it seeds counters from what the player already has, and it fills in any
 * missing keys. Gameplay calls TriggerAchivement or SetValueTriggerAchivement to advance a
 * counter. Reaching a target raises a static unseen flag, shows a popup and records a
 * DataCollectManager event. Progress and point totals are read back from the same counters.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class AchivementGeneralLogic {

	/// <summary>
	/// Static and not persisted. It is set when any counter reaches its target and cleared only by
	/// ClearNewAchiveUnlocked, so it starts false each time the process starts.
	/// </summary>
	[NonSerialized] private static bool _hasUncheckAchievement = false;
	[NonSerialized] private static string _keyPrefix = "AchieveState_";
	// One frozen NPC killed: the count added to the frozen-kill achievement.
	[NonSerialized] public static int FROZEN_MAN = 1;
	
	public static void Init(){		
		
		AchivementGeneralLogicData.LoadFromFile();
		
		// A missing CHAR_LEVEL_A key is treated as a first run. Counters are then seeded from the
		// current level, coins, bought costumes and challenge progress, so these count toward
		// their targets.
		if(!(LanraRaGameData.GetInstance().HasKey(RuntimeServices.op_Addition(_keyPrefix,AchivementGeneralLogicData.CHAR_LEVEL_A)))){
			
			InitSetAchivementValue(AchivementGeneralLogicData.CHAR_LEVEL_A,PlayerGeneralLogic.GetEXPLevel());
			InitSetAchivementValue(AchivementGeneralLogicData.CHAR_LEVEL_B,PlayerGeneralLogic.GetEXPLevel());
			InitSetAchivementValue(AchivementGeneralLogicData.CHAR_LEVEL_C,PlayerGeneralLogic.GetEXPLevel());
			
			InitSetAchivementValue(AchivementGeneralLogicData.SOFT_COIN_GET_A,PlayerGeneralLogic.GetSoftCoinNum());
			InitSetAchivementValue(AchivementGeneralLogicData.SOFT_COIN_GET_B,PlayerGeneralLogic.GetSoftCoinNum());
			InitSetAchivementValue(AchivementGeneralLogicData.SOFT_COIN_GET_C,PlayerGeneralLogic.GetSoftCoinNum());
			
			int boughtCostumeCount = CostumeGeneralLogic.GetBoughtCostumeCount();
			
			InitSetAchivementValue(AchivementGeneralLogicData.BOUGHT_COSTUME_A,boughtCostumeCount);
			InitSetAchivementValue(AchivementGeneralLogicData.BOUGHT_COSTUME_B,boughtCostumeCount);
			InitSetAchivementValue(AchivementGeneralLogicData.BOUGHT_COSTUME_C,boughtCostumeCount);
			
			// Challenge progress is reduced by one before it is stored; a group at progress 4
			// seeds its counter with 3. List indices 0 to 2 feed groups A, B and C.
			InitSetAchivementValue(AchivementGeneralLogicData.CHALLENGE_GROUP_A,MapGeneralLogic_V4.GetChallengeLevelList()[0].GetChallengeProgress() - 1);
			InitSetAchivementValue(AchivementGeneralLogicData.CHALLENGE_GROUP_B,MapGeneralLogic_V4.GetChallengeLevelList()[1].GetChallengeProgress() - 1);
			InitSetAchivementValue(AchivementGeneralLogicData.CHALLENGE_GROUP_C,MapGeneralLogic_V4.GetChallengeLevelList()[2].GetChallengeProgress() - 1);
			
		}
		
		// Writes 0 for any counter key that is still missing, leaves existing values untouched,
		// then saves once.
		for(int i = 0; i < AchivementGeneralLogicData.ACHIEVE_NUM ; i ++)
			if(!(LanraRaGameData.GetInstance().HasKey(RuntimeServices.op_Addition(_keyPrefix,(i))))){
				LanraRaGameData.GetInstance().SetInt(RuntimeServices.op_Addition(_keyPrefix,(i)),0);
			}		
		
		Save();
	}
	
	
	/// <summary>
	/// Clamps the seed to the target, so a stored counter never exceeds its flag; level 12 against
	/// a target of 10 stores 10.
	/// </summary>
	private static void InitSetAchivementValue(int id, int value){
		int flag = AchivementGeneralLogicData.FLAG_LIST[id];
		LanraRaGameData.GetInstance().SetInt(RuntimeServices.op_Addition(_keyPrefix,(id)),value<=flag?value:flag);
	}
	
	public static void Save(){
		LanraRaGameData.GetInstance().Serialize();
	}
	
	public static void DeleteAll(){
		for(int i = 1; i <= AchivementGeneralLogicData.ACHIEVE_NUM ; i ++)
			LanraRaGameData.GetInstance().RemoveKey(RuntimeServices.op_Addition(_keyPrefix,(i)));
		Save();
	}
	
	/// <summary>
	/// Valid ids run from 1 to ACHIEVE_NUM, and anything else throws. Finished means the stored
	/// counter has reached FLAG_LIST[id].
	/// </summary>
	public static bool IsAchivementFinished(int id){
		if(id<=0 || id>AchivementGeneralLogicData.ACHIEVE_NUM)
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		return LanraRaGameData.GetInstance().GetInt(RuntimeServices.op_Addition(_keyPrefix,id)) >= AchivementGeneralLogicData.FLAG_LIST[id];
	}
	
	/// <summary>
	/// Turns an absolute value into an increment. Only the part above the stored counter is added,
	/// so a lower or equal value is ignored; stored 3 and value 7 adds 4.
	/// </summary>
	public static void SetValueTriggerAchivement(int value, int id, bool saveImmediate){
		int curValue = LanraRaGameData.GetInstance().GetInt(RuntimeServices.op_Addition(_keyPrefix,id));
		int addCount = value - curValue;
		if(addCount > 0)
			TriggerAchivement(addCount,id,saveImmediate);
	}
	
	/// <summary>
	/// Counters saturate at the target. A finished counter returns early, and one that would pass
	/// the target is set exactly to it, saved at once and flagged unseen; with target 10, stored 8
	/// and add 5, it stores 10. The popup therefore appears only on the completing call, and only
	/// when no popup is already showing. Other increments are saved only when saveImmediate is
	/// true.
	/// </summary>
	public static void TriggerAchivement(int addCount, int id, bool saveImmediate){
		
		if(id<=0 || id>AchivementGeneralLogicData.ACHIEVE_NUM || addCount < 0)
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		int curValue = LanraRaGameData.GetInstance().GetInt(RuntimeServices.op_Addition(_keyPrefix,id));
		int flag = AchivementGeneralLogicData.FLAG_LIST[id];
		if(curValue == flag)
			return;
		if(curValue+addCount >= flag){
			LanraRaGameData.GetInstance().SetInt(RuntimeServices.op_Addition(_keyPrefix,id),flag);
			Save();
			_hasUncheckAchievement = true;
		}
		else
			LanraRaGameData.GetInstance().SetInt(RuntimeServices.op_Addition(_keyPrefix,id),curValue + addCount);
		
		if(IsAchivementFinished(id) && !MonoAchievePop._alreadyShow){
			MonoAchievePop achievePop = (MonoAchievePop)((GameObject.Instantiate(Resources.Load("Menus/Achieve/AchievePop") as GameObject) as GameObject).GetComponent("MonoAchievePop"));
			achievePop.SetupAchieveAndAct(id);
			DataCollectManager.AddEvent(DCEvent.GenerateAcheivementEvent(id));
		}
		
		if(saveImmediate){
			Save();
		}
	}
	
	public static int GetAchivementCompleted(int id){
		return LanraRaGameData.GetInstance().GetInt(RuntimeServices.op_Addition(_keyPrefix,id));
	}
	
	/// <summary>
	/// Float division gives the completed fraction, capped at 1; stored 3 against a target of 4
	/// returns 0.75.
	/// </summary>
	public static float GetAchivementProgress(int id){
		float completed = LanraRaGameData.GetInstance().GetInt(RuntimeServices.op_Addition(_keyPrefix,id));
		float progResult = completed / AchivementGeneralLogicData.FLAG_LIST[id];
		return progResult>1?1:progResult;
	}
	
	public static float GetAchivementTotalProgress(){
		float points = GetAchivementTotalCompletedPoints();
		return points / GetAchivementTotalPoints();
	}
	
	/// <summary>
	/// Not a pure read. It sums POINT_LIST over finished achievements, then pushes that total into
	/// the three point-based achievements and saves. Points those three unlock are counted only by
	/// a later call.
	/// </summary>
	public static int GetAchivementTotalCompletedPoints(){
		int points = 0;
		for(int i = 1 ; i <= AchivementGeneralLogicData.ACHIEVE_NUM ; i ++ )
			if(IsAchivementFinished(i))
				points += AchivementGeneralLogicData.POINT_LIST[i];
		 SetValueTriggerAchivement(points,AchivementGeneralLogicData.ACHIEVEMENT_A,false);
		 SetValueTriggerAchivement(points,AchivementGeneralLogicData.ACHIEVEMENT_B,false);
		 SetValueTriggerAchivement(points,AchivementGeneralLogicData.ACHIEVEMENT_C,false);
		
		Save();
		return points;
	}
	
	public static int GetAchivementTotalPoints(){
		return AchivementGeneralLogicData.TOTAL_POINTS;
	}
	
	public static void ClearNewAchiveUnlocked(){
		_hasUncheckAchievement = false;
	}
	
	public static bool HasNewAchiveUnlocked(){
		return _hasUncheckAchievement;
	}
	
	
	
	/// <summary>
	/// Counts a kill when the NPC is dying. Outside PvP every such call counts. In PvP only the
	/// server counts, and for a player that is not local it also caches the id with the network
	/// game manager.
	/// </summary>
	public static void CheckWeaponKillAchievement(BasicPlayer player, BaseNPC npc,int id){
		if(!MonoBasicLevel.levelManager.IsPvPLevel()){
			if(npc.IsDying()){
				TriggerAchivement(1,id,false);
			}
		}
		else{
			if(Network.isServer){
				if(npc.IsDying()){
					TriggerAchivement(1,id,false);
					if(!player.IsLocal()){
						MonoBasicLevel.levelManager.GetLocalNetworkGameManager().CacheClientAchievement(id);
					}
				}
			}
		}		
	}
}
