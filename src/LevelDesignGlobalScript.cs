/*
 * Chooses and builds the level design object for a level ID. The PVP ID takes its type and hard
 * level from LevelGeneralLogic_V4 static state and picks V2B or V2A. Any other ID yields the
 * tutorial while it is enabled and not yet passed. Otherwise the type and hard level come from
 * challenge progress plus an offset, or from the 1-based normal level table, with the last normal
 * level read from the map list instead. An unrecognised type throws.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class LevelDesignGlobalScript : MonoBehaviour {
    public static BaseLevelDesign GenerateLevelDesign(int levelID) {
        BaseLevelDesign levelDesign;
        if (levelID == LevelGeneralLogicData_V4.PVP_LEVEL_ID) {
            // Logs the type and the hard level joined by a comma, built through Boo runtime string
            // addition.
            Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)LevelGeneralLogic_V4.levelType, ","), (object)LevelGeneralLogic_V4.levelHardLevel));
            if (LevelGeneralLogic_V4.levelType == LevelGeneralLogicData_V4.LEVEL_TYPE_B) {
                levelDesign = new LevelDesignV2B(levelID, LevelGeneralLogic_V4.levelHardLevel);
            } else {
                levelDesign = new LevelDesignV2A(levelID, LevelGeneralLogic_V4.levelHardLevel);
            }
        } else {
            if (GlobalVars.USE_TUTORIAL && !PlayerGeneralLogic.GetPassInLevelTutorial()) {
                // Uses fixed ID 1 and hard level 1 whatever levelID was requested.
                levelDesign = new LevelDesignTutorial(1, 1);
            } else {
                int ltype = default(int);
                int hardLvl = default(int);
                if (levelID >= LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0]) {
                    ltype = LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE;
                    // Challenge IDs are counted from the first challenge index; for example, an ID
                    // three above it gives challID 3, which selects both the progress entry and
                    // the offset.
                    int challID = levelID - LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0];
                    hardLvl = MapGeneralLogic_V4.GetChallengeLevelList()[challID].GetChallengeProgress() +
                        LevelGeneralLogicData_V4.CHALLENGE_LEVEL_OFFSET[challID];
                } else {
                    // Normal IDs are 1-based, so ID 1 reads element 0.
                    ltype = LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[levelID - 1].GetLevelType();
                    hardLvl = LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[levelID - 1].GetHardLevel();

                    // For the final normal level, the map's list overrides the static table's type
                    // and hard level.
                    if (levelID == LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM) {
                        ltype = MapGeneralLogic_V4.GetNormalLevelList()[LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM - 1].GetLevelType();
                        hardLvl = MapGeneralLogic_V4.GetNormalLevelList()[LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM - 1].GetHardLevel();
                    }
                }

                if (ltype == LevelGeneralLogicData_V4.LEVEL_TYPE_TUTORIAL) {
                    levelDesign = new LevelDesignTutorial(levelID, hardLvl);
                } else {
                    if (ltype == LevelGeneralLogicData_V4.LEVEL_TYPE_B) {
                        levelDesign = new LevelDesignV2B(levelID, hardLvl);
                    } else {
                        if (ltype == LevelGeneralLogicData_V4.LEVEL_TYPE_A) {
                            levelDesign = new LevelDesignV2A(levelID, hardLvl);
                        } else {
                            if (ltype == LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE) {
                                levelDesign = new LevelDesignChallenge1(levelID, hardLvl);
                            } else if (ltype == LevelGeneralLogicData_V4.LEVEL_TYPE_INFINITE) {
                                levelDesign = new LevelDesignEndless(levelID, hardLvl);
                            } else {
                                // Reached for any type other than tutorial, A, B, challenge or
                                // infinite.
                                throw new Exception("Invalid level type");
                            }
                        }
                    }
                }
            }
        }
        return levelDesign;
    }

    public virtual void Main() { }
}
