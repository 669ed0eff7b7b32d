/*
 * Loads a tab-separated UV table from a Unity text resource into per-slot lists, builds
 * RoleTexture objects for a player's weapons and costume pieces, and writes their UVs onto the
 * player's skin mesh. Init (through LoadFromFile) must run before anything reads UVMap. Each
 * parsed record goes into the list at its own maya index. The GenerateTextureForPlayer overloads
 * turn zero IDs into NULL_ID, build a RoleTexture and can keep it in one of two static cache
 * slots, destroying whatever was there. UpdatePlayerFigure then copies the first UV quad of each
 * slot of a RoleTexture onto the shared skin mesh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class RoleUVGeneralLogic {

    /// <summary>
    /// Holds the latest cached texture for the local player and, on the next line, for the remote
    /// one; a texture that gets replaced here is Destroy()ed first, so each cache owns at most one
    /// live texture.
    /// </summary>
    public static RoleTexture CACHE_LOCAL_PLAYER_TEXTURE;
    public static RoleTexture CACHE_REMOTE_PLAYER_TEXTURE;
    
    // meta data of the UVs for every player textures
    // these uvs are all saved in maya file as static data, that's all
    // loadFromFile once, parse to UVMap get data
    public static int NULL_ID = -1;

    public static string DATA_FILE_RESOURCES_PATH = "Player/DummyResize/UVMapping";
    /// <summary>
    /// Number of quad slots on the mesh. UVMap gets one extra entry so indices 0 through 47 are
    /// valid, and UpdatePlayerFigure writes vertices 0 through 187 (47 slots times 4 corners).
    /// </summary>
    public static int UV_IN_MAYA_NUMBER = 47;
    /// <summary>
    /// Indexed by maya index; each list keeps every record for that index in file order.
    /// </summary>
    public static List<RoleUVMetaData>[] UVMap;

    public static void Init(){
        LoadFromFile();
    }
    
    public static void LoadFromFile(){
        // Sized UV_IN_MAYA_NUMBER + 1 so a record with index 47 fits; a record whose index is
        // outside 0..47 throws IndexOutOfRangeException when it is added.
        UVMap = new List<RoleUVMetaData>[RoleUVGeneralLogic.UV_IN_MAYA_NUMBER + 1];
        
        int i = 0;
        for (i = 0; i < RoleUVGeneralLogic.UV_IN_MAYA_NUMBER + 1; i ++)
            RoleUVGeneralLogic.UVMap[i] = new List<RoleUVMetaData>();
        
        // If the resource is missing or is not a TextAsset, the `as` cast gives null and reading
        // uvmapFile.text throws NullReferenceException.
        TextAsset uvmapFile = Resources.Load(DATA_FILE_RESOURCES_PATH) as TextAsset;

        var lines = uvmapFile.text.Split(GlobalVars.CSV_LINE_TOKEN[0]);
        // With i running from 1 to lines.Length - 1 inclusive, row 0 (the header) is skipped and
        // the last piece is still read; for example 10 pieces give rows 1 through 9.
        int length = lines.Length - 1;
        string[] unitBag = null;
        
        for (i = 1; i <= length; i++) {
            unitBag = lines[i].Split(GlobalVars.CSV_WORD_TAB_TOKEN[0]);
            // Skips blank rows, such as the empty piece left after a trailing line separator.
            if (unitBag.Length < 1 || unitBag[0].Length < 1)
                continue;
            // Rows with fewer than 15 columns are dropped without notice.
            if (unitBag.Length >= 15){
                RoleUVMetaData curUV = null;
                // Columns 7 to 14 hold four U/V pairs, and the mode picks their corner order:
                // UV_MOD_1 passes the pairs (7,8), (9,10), (13,14), (11,12); any other mode passes
                // (7,8), (11,12), (9,10), (13,14).
                if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
                    curUV = new RoleUVMetaData(UnityBuiltins.parseInt(unitBag[0]), UnityBuiltins.parseInt(unitBag[1]), UnityBuiltins.parseInt(unitBag[2]),
                                               UnityBuiltins.parseInt(unitBag[3]), UnityBuiltins.parseInt(unitBag[4]), UnityBuiltins.parseInt(unitBag[5]),
                                               unitBag[6],
                                               UnityBuiltins.parseFloat(unitBag[7]), UnityBuiltins.parseFloat(unitBag[8]), UnityBuiltins.parseFloat(unitBag[9]), UnityBuiltins.parseFloat(unitBag[10]), 
                                               UnityBuiltins.parseFloat(unitBag[13]), UnityBuiltins.parseFloat(unitBag[14]), UnityBuiltins.parseFloat(unitBag[11]), UnityBuiltins.parseFloat(unitBag[12]));
                else
                    curUV = new RoleUVMetaData(UnityBuiltins.parseInt(unitBag[0]), UnityBuiltins.parseInt(unitBag[1]), UnityBuiltins.parseInt(unitBag[2]),
                                               UnityBuiltins.parseInt(unitBag[3]), UnityBuiltins.parseInt(unitBag[4]), UnityBuiltins.parseInt(unitBag[5]),
                                               unitBag[6],
                                               UnityBuiltins.parseFloat(unitBag[7]), UnityBuiltins.parseFloat(unitBag[8]), UnityBuiltins.parseFloat(unitBag[11]), UnityBuiltins.parseFloat(unitBag[12]),
                                               UnityBuiltins.parseFloat(unitBag[9]), UnityBuiltins.parseFloat(unitBag[10]), UnityBuiltins.parseFloat(unitBag[13]), UnityBuiltins.parseFloat(unitBag[14]));
                // Column 0 decides the bucket, so rows may appear in any order in the file.
                RoleUVGeneralLogic.UVMap[curUV.GetMayaIndex()].Add(curUV);                
            }
        }
    }

    /// <summary>
    /// Reads the current equipment from the weapon slots 1 to 3 and the equipped costume array. A
    /// hair or stocking value of 0 becomes NULL_ID here, cloth and shoe are passed unchanged, and
    /// zero weapon IDs are converted by the overload this ends in. The result is always cached.
    /// </summary>
    public static RoleTexture GenerateTextureForPlayer(bool isLocal){
        return RoleUVGeneralLogic.GenerateTextureForPlayer(WeaponGeneralLogic.GetWeaponEquipAtSlot(1), WeaponGeneralLogic.GetWeaponEquipAtSlot(2), WeaponGeneralLogic.GetWeaponEquipAtSlot(3), CostumeGeneralLogic.GetCostumeEqupied()[CostumeGeneralLogicData.CLOTH_TYPE],
                                                           CostumeGeneralLogic.GetCostumeEqupied()[CostumeGeneralLogicData.HAIR_TYPE] != 0 ? CostumeGeneralLogic.GetCostumeEqupied()[CostumeGeneralLogicData.HAIR_TYPE] : RoleUVGeneralLogic.NULL_ID, 
                                                           CostumeGeneralLogic.GetCostumeEqupied()[CostumeGeneralLogicData.SHOE_TYPE],
                                                           CostumeGeneralLogic.GetCostumeEqupied()[CostumeGeneralLogicData.STOCK_TYPE] != 0 ? CostumeGeneralLogic.GetCostumeEqupied()[CostumeGeneralLogicData.STOCK_TYPE] : RoleUVGeneralLogic.NULL_ID, 
                                                           isLocal);
    }

    /// <summary>
    /// Same as the full overload with isCache set to true.
    /// </summary>
    public static RoleTexture GenerateTextureForPlayer(int weapon1ID, int weapon2ID, int weapon3ID,
                                                       int costumeID, int hairID, int shoeID, int stockingID,
                                                       bool isLocal){
        return RoleUVGeneralLogic.GenerateTextureForPlayer(weapon1ID, weapon2ID, weapon3ID,
                                                          costumeID, hairID, shoeID, stockingID,
                                                          isLocal, true);
    }
    
    public static RoleTexture GenerateTextureForPlayer(int weapon1ID, int weapon2ID, int weapon3ID,
                                                       int costumeID, int hairID, int shoeID, int stockingID,
                                                       bool isLocal, bool isCache){
        // Only weapon IDs are converted here; costume, hair, shoe and stocking IDs are passed to
        // RoleTexture as given.
        if (weapon3ID == 0)
            weapon3ID = RoleUVGeneralLogic.NULL_ID;
        if (weapon2ID == 0)
            weapon2ID = RoleUVGeneralLogic.NULL_ID;
        if (weapon1ID == 0)
            weapon1ID = RoleUVGeneralLogic.NULL_ID;
        
        RoleTexture returnTexture = new RoleTexture(weapon1ID, weapon2ID, weapon3ID,
                               costumeID, hairID, shoeID, stockingID);
          
        // With isCache false neither cache is touched and the caller owns the returned texture and
        // must destroy it.
        if (isCache)
            if (isLocal){
                // The old texture is destroyed before the slot is overwritten, so rebuilding the
                // local texture releases the previous one.
                if (RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE != null){
                    RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE.Destroy();
                    RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE = null;
                }
                RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE = returnTexture;
            } else {
                if (RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE != null){
                    RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE.Destroy();
                    RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE = null;
                }
                RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE = returnTexture;
            }

        return returnTexture;
    }
    
    public static void UpdatePlayerFigure(RoleTexture roleTexture, GameObject figure){
        // Expects a child named "Player_Skin" whose renderer is a SkinnedMeshRenderer; without it
        // the Find or the cast gives null and this throws.
        figure.transform.Find("Player_Skin").renderer.material.mainTexture = roleTexture.GetTexture();
        List<Vector2[]>[] uselist = roleTexture.GetUVList();
//      get the original uv of the model in prefab and change it to the right uv
        Vector2[] uvTempList = (figure.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv;

        // Slot i + 1 fills vertices i*4 to i*4+3, so slot 1 goes to vertices 0–3 and slot 47 to
        // 184–187. Only the first quad in each slot list is used, and null or empty slots keep the
        // prefab's UVs. The mesh needs at least 188 UVs and each quad four entries.
        for (int i = 0; i < RoleUVGeneralLogic.UV_IN_MAYA_NUMBER; i ++)
            for (int j = 0; j < 4; j ++)
                if (null != uselist[i + 1] && uselist[i + 1].Count > 0)
                    uvTempList[i * 4 + j] = uselist[i + 1][0][j];

        (figure.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv = uvTempList;
    }
    
    
    /// <summary>
    /// Clears only the remote cache; the local player's cached texture stays alive.
    /// </summary>
    public static void DestroyRemotePlayerCache(){
        if (RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE != null){
            RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE.Destroy();
            RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE = null;
          }
    }
}
