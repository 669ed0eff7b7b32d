/*
 * Keeps the name of the next scene under one key in the shared LanraRaGameData store. Unlike the
 * other logic classes, Init always overwrites the value with the entry scene and saves.
 * SetNextScene does not save, so a new value reaches storage only when something later serializes
 * the store.
 */
using UnityEngine;
using System;

[Serializable]
public class SceneGeneralLogic {

    /// <summary>
    /// Must match the length of _keyList for DeleteAll.
    /// </summary>
    private static System.Int32 _keyNum = 1;
    private static string[] _keyList = new string[]{"NextScene"};

    // initalize deserialize and get value
    public static void Init(){
        LanraRaGameData.GetInstance().SetString(_keyList[(int)0], SceneGeneralLogicData.GAME_ENTRY_SCENE);

        Save();
    }
    
    // serialize for data
    public static void Save(){
        LanraRaGameData.GetInstance().Serialize();
    }

    public static void DeleteAll(){
        for (int i = 0; i < _keyNum; i ++)
            LanraRaGameData.GetInstance().RemoveKey(_keyList[(int)i]);
        Save();
    }

    // NextScene
    public static string GetNextScene(){ return LanraRaGameData.GetInstance().GetString(_keyList[(int)0]); }
    /// <summary>
    /// Does not call Save.
    /// </summary>
    public static void SetNextScene(string nextScene){ LanraRaGameData.GetInstance().SetString(_keyList[(int)0], nextScene); }
}
