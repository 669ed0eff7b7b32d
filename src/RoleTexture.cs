/*
 * Builds one character's texture atlas at run time by pasting part images, chosen from
 * RoleUVGeneralLogic.UVMap by the equipped weapons, costume, hair, shoes and stockings, into a
 * copy of an empty 1024-pixel texture. Each pasted image's UV quad is kept per slot in _uvList.
 * Selected quads are also copied into the public weapon UV arrays and into PlayerData's static
 * face arrays for other code to read. Each of the three weapon positions gets its own band of the
 * atlas, a third of its height apart. The caller owns the resulting texture and releases it with
 * Destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RoleTexture
{
	private Texture2D _texture;
	
	/// <summary>
	/// _uvList[i] holds, in paste order, the shifted UV quads added for slot i; index 0 is unused.
	/// </summary>
	private List<Vector2[]>[] _uvList;
	/// <summary>
	/// Four corners per weapon at offset weaponID × 4, so 116 elements cover weapon IDs 0 to 28.
	/// </summary>
	public Vector2[] WEAPON_TEXTURE_UV;
	public Vector2[] SECOND_WEAPON_HAND_TEXTURE_UV;
	public Vector2[] RPG_ARROW_TEXTURE_UV;
	public Vector2[] AUTOGUN_D_SECOND_TEXTURE_UV;
	public Vector2[] ZIGZAW_A_SECOND_TEXTURE_UV;
	public Vector2[] PLAYER_SNIPER_FACE_UV_LIST;
	
	/// <summary>
	/// Multiplies UV values into pixel positions when pasting.
	/// </summary>
	[NonSerialized]
	private static int TEXTURE_SIZE = 1024;
	/// <summary>
	/// One band expressed in UV: 341/1024 ≈ 0.333, so band k sits k × 341 pixels lower.
	/// </summary>
	[NonSerialized]
	private static float SHIFT_Y_UV = 341f/TEXTURE_SIZE;
	
	[NonSerialized]
	public static int SECOND_WEAPON_HAND_TEXTURE_ID = 44;
	
	[NonSerialized]
	public static int RPG_ARROW_TEXTURE_ID = 9;
	
	/// <summary>
	/// Weapon IDs equal to RoleUVGeneralLogic.NULL_ID are skipped. An argument's position picks its
	/// band, so weapon2ID uses band 1 even when weapon1ID is empty.
	/// </summary>
	public RoleTexture( int weapon1ID, int weapon2ID, int weapon3ID, int costumeID, int hairID, int shoeID, int stockingID )
	{
		//hand weapon
		WEAPON_TEXTURE_UV = new Vector2[116];
		SECOND_WEAPON_HAND_TEXTURE_UV = new Vector2[8];
		RPG_ARROW_TEXTURE_UV = new Vector2[8];
		AUTOGUN_D_SECOND_TEXTURE_UV = new Vector2[4];
		ZIGZAW_A_SECOND_TEXTURE_UV = new Vector2[4];
		PLAYER_SNIPER_FACE_UV_LIST = new Vector2[4];
		
		// Pastes go into this instantiated copy rather than into the loaded resource itself.
		_texture = UnityEngine.Object.Instantiate( (Texture2D)Resources.Load("Player/DummyResize/Empty1024", typeof(Texture2D)) ) as Texture2D;
		int[] weaponIDList = {weapon1ID, weapon2ID, weapon3ID};
		
		_uvList = new List<Vector2[]>[RoleUVGeneralLogic.UV_IN_MAYA_NUMBER + 1];
		for(int i = 0; i < RoleUVGeneralLogic.UV_IN_MAYA_NUMBER + 1; i++)
			_uvList[i] = new List<Vector2[]>();
			
		int k;
		int p;
		// Every slot index must have a case. Each case ends with continue, and an index with no
		// case falls through to the throw after the switch.
		for(int i = 1; i <= RoleUVGeneralLogic.UV_IN_MAYA_NUMBER; i++)
		{
			switch( i )
			{
				case 1:		//avatar screen body
				case 14:	//player body
				case 16:	//player head
				case 31:	//robot core
				case 33:	//robot head
				case 34:	//robot body
				case 35:	//robot hand
				case 36:	//player hand
				case 47:	//robot leg
				
					for(p = 0; p < RoleUVGeneralLogic.UVMap[i].Count; p++)
						AddAImage(i, RoleUVGeneralLogic.UVMap[i][p], 0);
						
					continue;

				case 2:		//avatar screen hand weapon
				case 4:		//player leg
				case 5:		//player weapon
				case 26:	//dummy body
				case 27:	//dummy weapont
				case 28:	//dummy frg_skin
				case 44:	//player hand weapon
					
					// Only entries matching both an equipped weapon and the costume are pasted,
					// each into the band of that weapon's position.
					for(k = 0; k < weaponIDList.Length; k++)
						if( weaponIDList[k] != RoleUVGeneralLogic.NULL_ID )
						for(p = 0; p < RoleUVGeneralLogic.UVMap[i].Count; p++)
							if( RoleUVGeneralLogic.UVMap[i][p].GetWeaponID() == weaponIDList[k] 
							  	&& RoleUVGeneralLogic.UVMap[i][p].GetCostumeID() == costumeID )
								AddAImage(i, RoleUVGeneralLogic.UVMap[i][p], k);
					
					continue;
					
				case 3:		//nurse blood bag
				case 6:		//sword screw fire
				case 7:		//bullet fire
				case 8:		//brust fire
				case 9:		//technique fire
				case 10: 	//random fire
				case 11: 	//decay gun fire
				case 12: 	//zigzaw gun fire
				case 13: 	//RPG fire
				case 15: 	//player weapon animation
				case 37: 	//robot weapon animation
				case 38: 	//exorcist weapon animation
				case 39: 	//acid weapon animation
				case 40: 	//smoke weapon animation
				case 41: 	//electro weapon animation
				case 42: 	//robot shield animation
				case 43: 	//LED weapon animation
				case 45: 	//normal kun core animation
					
					for(k = 0; k < weaponIDList.Length; k++)
						if( weaponIDList[k] != RoleUVGeneralLogic.NULL_ID )
						for(p = 0; p < RoleUVGeneralLogic.UVMap[i].Count; p++)
							if( RoleUVGeneralLogic.UVMap[i][p].GetWeaponID() == weaponIDList[k] )
							{
								AddAImage(i, RoleUVGeneralLogic.UVMap[i][p], k );
								
								// The quad just added is the last one in _uvList[i], and slot
								// indices sit one above the texture IDs they are compared with.
								// For the weapon's own texture, the first UVMap entry (p == 0)
								// fills WEAPON_TEXTURE_UV. For the AUTOGUN_D and ZIGZAW_A
								// textures, later matching entries fill their second-part arrays
								// instead, and the last such entry wins.
								if( i == 1 + WeaponGeneralLogicData.WEAPON_TEXTURE_ID[ weaponIDList[k] ] )	//weapon
								{
									if(i == 1 + WeaponGeneralLogicData.WEAPON_TEXTURE_ID[ WeaponGeneralLogicData.AUTOGUN_D ])	//hide hand for these two
									{
										if( p == 0 )
											Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, WEAPON_TEXTURE_UV, weaponIDList[k] * 4, 4 );
										else
											Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, AUTOGUN_D_SECOND_TEXTURE_UV, 0, 4 );
									}
									else if(i == 1 + WeaponGeneralLogicData.WEAPON_TEXTURE_ID[ WeaponGeneralLogicData.ZIGZAW_A ])	//hide hand for these two
									{
										if( p == 0 )
											Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, WEAPON_TEXTURE_UV, weaponIDList[k] * 4, 4 );
										else
											Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, ZIGZAW_A_SECOND_TEXTURE_UV, 0, 4 );
									}
									else
										Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, WEAPON_TEXTURE_UV, weaponIDList[k] * 4, 4 );
								}
								
								// SECOND_WEAPON_HAND_TEXTURE_UV holds two quads: elements 4–7 for
								// AUTOGUN_D or ZIGZAW_A and 0–3 for any other weapon.
								// RPG_ARROW_TEXTURE_UV likewise puts RPG_A in 4–7 and RPG_B in
								// 0–3.
								if( weaponIDList[k] == WeaponGeneralLogicData.AUTOGUN_D || weaponIDList[k] == WeaponGeneralLogicData.ZIGZAW_A )
								{
									if( i == 1 + SECOND_WEAPON_HAND_TEXTURE_ID )
										Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, SECOND_WEAPON_HAND_TEXTURE_UV, 4, 4 );
								}
								else if( i == 1 + SECOND_WEAPON_HAND_TEXTURE_ID )
									Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, SECOND_WEAPON_HAND_TEXTURE_UV, 0, 4 );
								
								if( weaponIDList[k] == WeaponGeneralLogicData.RPG_B || weaponIDList[k] == WeaponGeneralLogicData.RPG_A )
									if( i == 1 + RPG_ARROW_TEXTURE_ID )
									{
										if( weaponIDList[k] == WeaponGeneralLogicData.RPG_A )
											Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, RPG_ARROW_TEXTURE_UV, 4, 4 );
										else
											Array.Copy( _uvList[i][_uvList[i].Count - 1], 0, RPG_ARROW_TEXTURE_UV, 0, 4 );
									}
							}
					
					continue;
					
				case 17:	//costume left hand
				case 18:	//costume right leg
				case 20:	//costume left leg
				case 21:	//costume right hand
					
					// Costume and stocking must both match for a piece to be pasted.
					for(p = 0; p < RoleUVGeneralLogic.UVMap[i].Count; p++)
						if( RoleUVGeneralLogic.UVMap[i][p].GetCostumeID() == costumeID
							  && RoleUVGeneralLogic.UVMap[i][p].GetStockingID() == stockingID )
							AddAImage(i, RoleUVGeneralLogic.UVMap[i][p], 0);
					
					continue;
					
				case 19:	//costume right leg shoe
				case 22:	//costume left leg shoe
					
					for(p = 0; p < RoleUVGeneralLogic.UVMap[i].Count; p++)
						if( RoleUVGeneralLogic.UVMap[i][p].GetShoeID() == shoeID )
							AddAImage(i, RoleUVGeneralLogic.UVMap[i][p], 0);
					
					continue;
					
				case 23:	//costume hand
				case 24:	//costume body
				case 25:	//costume leg
				case 29:	//dummy skin
				case 46:	//dummy head
					
					for(p = 0; p < RoleUVGeneralLogic.UVMap[i].Count; p++)
						if( RoleUVGeneralLogic.UVMap[i][p].GetCostumeID() == costumeID )
							AddAImage(i, RoleUVGeneralLogic.UVMap[i][p], 0);
					
					continue;
					
				case 32:	//hair and mask
					
					for(p = 0; p < RoleUVGeneralLogic.UVMap[i].Count; p++)
					if( RoleUVGeneralLogic.UVMap[i][p].GetHairID() == hairID )
						AddAImage(i, RoleUVGeneralLogic.UVMap[i][p], 0);
					
					continue;
				
				case 30:	//player face
					// Faces without a weapon are always pasted in band 0; weapon-specific faces
					// are pasted only when that weapon is equipped, in its band. The copies below
					// take quads by position, so the list's order follows UVMap[30] and which
					// weapons matched, and it needs at least seven entries or the List indexer
					// throws.
					for(int m = 0; m < RoleUVGeneralLogic.UVMap[i].Count; m++)
						if( RoleUVGeneralLogic.UVMap[i][m].GetWeaponID() == RoleUVGeneralLogic.NULL_ID )
							AddAImage(i, RoleUVGeneralLogic.UVMap[i][m], 0);
						else
							for(k = 0; k < weaponIDList.Length; k++)
								if( weaponIDList[k] != RoleUVGeneralLogic.NULL_ID )
								if( RoleUVGeneralLogic.UVMap[i][m].GetWeaponID() == weaponIDList[k] )
								{
									AddAImage(i, RoleUVGeneralLogic.UVMap[i][m], k );
								}
								
					// These write into PlayerData's static arrays, so each new RoleTexture
					// overwrites what earlier instances wrote. Flap2 is the five-frame sequence 4,
					// 1, 0, 4, 3.
					Array.Copy( _uvList[i][2], 0, PlayerData.PLAYER_NORMAL_FACE_UV_LIST, 0, 4 );
					
					Array.Copy( _uvList[i][4], 0, PlayerData.PLAYER_FLAP1_FACE_UV_LIST, 0, 4 );
					Array.Copy( _uvList[i][3], 0, PlayerData.PLAYER_FLAP1_FACE_UV_LIST, 4, 4 );
					
					Array.Copy( _uvList[i][4], 0, PlayerData.PLAYER_FLAP2_FACE_UV_LIST, 0, 4 );
					Array.Copy( _uvList[i][1], 0, PlayerData.PLAYER_FLAP2_FACE_UV_LIST, 4, 4 );
					Array.Copy( _uvList[i][0], 0, PlayerData.PLAYER_FLAP2_FACE_UV_LIST, 8, 4 );
					Array.Copy( _uvList[i][4], 0, PlayerData.PLAYER_FLAP2_FACE_UV_LIST, 12, 4 );
					Array.Copy( _uvList[i][3], 0, PlayerData.PLAYER_FLAP2_FACE_UV_LIST, 16, 4 );
					
					Array.Copy( _uvList[i][6], 0, PlayerData.PLAYER_HIT_FACE_UV_LIST, 0, 4 );
					Array.Copy( _uvList[i][5], 0, PlayerData.PLAYER_DIE_FACE_UV_LIST, 0, 4 );
					
					// An eighth entry, if present, becomes the sniper face.
					if(_uvList[i].Count > 7)
						Array.Copy( _uvList[i][7], 0, PLAYER_SNIPER_FACE_UV_LIST, 0, 4 );
				
					continue;
			}
			
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		}
		
		// Frees loaded source images that are no longer referenced. Apply(false, false) then
		// uploads the pasted pixels without generating mipmaps and keeps the texture readable.
		Resources.UnloadUnusedAssets();
		_texture.Apply( false, false );
	}
	
	/// <summary>
	/// Shifts the quad's y down by shiftGrid bands on the array GetUV returns, stores it, then
	/// pastes the part image at its first corner's pixel position. For example, band 2 with y 0.9
	/// gives 0.9 − 0.666 ≈ 0.234, which is pixel row 239.
	/// </summary>
	private void AddAImage(int uvIndex, RoleUVMetaData metaData, int shiftGrid )
	{
		Vector2[] uv = metaData.GetUV();
		if( shiftGrid > 0 )
			for(int i = 0; i < 4; i++)
				uv[i].y -= SHIFT_Y_UV * shiftGrid;
		
		_uvList[uvIndex].Add( uv );
		Texture2D loadTexture = (Texture2D)Resources.Load( ("Player/DummyResize/" + metaData.GetTexturePath()), typeof(Texture2D) );
		LanraRaImageCopyPaste.ImageCopyPaste( _texture, loadTexture, (int)(TEXTURE_SIZE * uv[0].x), (int)(TEXTURE_SIZE * uv[0].y), false );
	}
	public virtual Texture2D GetTexture()
	{
		return _texture;
	}
	
	/// <summary>
	/// Returns the internal array itself, so changes made by callers affect this object.
	/// </summary>
	public virtual List<Vector2[]>[] GetUVList()
	{
		return _uvList;
	}
	
	/// <summary>
	/// Releases the instantiated atlas; the texture returned by GetTexture must not be used
	/// afterwards.
	/// </summary>
	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(_texture);
	}
	
	/// <summary>
	/// Logs the first four corners of every stored quad, slot by slot.
	/// </summary>
	public virtual void Print()
	{
		Debug.Log("Texture List BEGIN:");
		for(int i = 1; i <= RoleUVGeneralLogic.UV_IN_MAYA_NUMBER; i++)
		{
			Debug.Log("MayaIndex : " + i );
			for(int j = 0; j <  _uvList[i].Count; j++)
				Debug.Log( _uvList[i][j][0] + " : " + _uvList[i][j][1] + " : " + _uvList[i][j][2] + " : " + _uvList[i][j][3] );
		}
		Debug.Log("Texture List END:");
	}
}
