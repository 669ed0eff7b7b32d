/*
 * Holds one row of the UV table: the maya slot index, the equipment IDs the row belongs to, a
 * texture path and four UV corners. LoadFromFile creates these and files each one under
 * GetMayaIndex; the fields are set only in the constructor.
 */
using UnityEngine;
using System;

[Serializable]
public class RoleUVMetaData{
    
    private int _mayaIndex;
    private int _weaponID;
    private int _costumeID;
    private int _hairID;
    private int _shoeID;
    private int _stockingID;
    private string _texturePath;
    /// <summary>
    /// Always four corners, stored in constructor argument order.
    /// </summary>
    private Vector2[] _UV;

    public RoleUVMetaData(int mayaIndex, int weaponID, int costumeID, 
                          int hairID, int shoeID, int stockingID,
                          string texturePath,
                          float U1, float V1, float U2, float V2, 
                          float U3, float V3, float U4, float V4){
        
        this._mayaIndex = mayaIndex;
        this._weaponID = weaponID;
        this._costumeID = costumeID;
        this._hairID = hairID;
        this._shoeID = shoeID;
        this._stockingID = stockingID;
        this._texturePath = texturePath;
        // Corner order is exactly as passed; the column-to-corner mapping is decided by the
        // caller, which differs between UV modes.
        this._UV = new Vector2[]{new Vector2(U1, V1),
                           		 new Vector2(U2, V2),
                       			 new Vector2(U3, V3),
                           		 new Vector2(U4, V4)};
    }

    public virtual int GetMayaIndex() { return this._mayaIndex; }
    public virtual int GetWeaponID() { return this._weaponID; }
    public virtual int GetCostumeID() { return this._costumeID; }
    public virtual int GetHairID() { return this._hairID; }
    public virtual int GetShoeID() { return this._shoeID; }
    public virtual int GetStockingID() { return this._stockingID; }
    public virtual string GetTexturePath() { return this._texturePath; }
    /// <summary>
    /// Returns a new array on each call, so a caller that edits the result does not change the
    /// stored corners (Vector2 is a struct, so each element is copied).
    /// </summary>
    public virtual Vector2[] GetUV() {
        Vector2[] returnUV = new Vector2[4];

        for (int i = 0; i < 4; i ++)
            returnUV[i] = _UV[i];
        
        return returnUV;
    }
}
