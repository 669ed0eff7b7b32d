/*
 * Builds a view of another player's id, level, costumes, possive entries and weapons from either a
 * delimited string or a compact byte array, and exposes it through getters. The string form is
 * split with the separator constants in GeneralLogicManager. The byte form reads fixed offsets
 * through AvatarByte, which yields 0 for bytes that are missing. Both forms fill state and grade
 * arrays indexed by item id, with index 0 unused, and an equipped-weapon array indexed by slot.
 */
using UnityEngine;
using System;
[ System.Serializable]
public class RemotePlayerMetaData  {
	
	private 	int						_userID						;
	private 	int 					_expLevel					;
	private 	int 					_rank						;
	private		string					_userNickname				;
	
	private 	int[]	 				_possiveStateList			;
	private 	int[]	 				_possiveGradeList			;	
	
	private 	int[] 					_weaponEquipedList			;	
	private 	int[] 					_weaponGradeList			;	
	
	private 	int 					_clothType					;
	private 	int 					_hairType 					;
	private 	int 					_shoeType 					;
	private 	int 					_stockType					;
	

	
	/// <summary>
	/// int.Parse and array indexing throw on a string with too few sections or values, or with
	/// non-numeric ones.
	/// </summary>
	public RemotePlayerMetaData ( string playerPrefsStr ){
		DeserializedPlayerPrefs( playerPrefsStr );
	}
	
	/// <summary>
	/// Byte layout: 0-3 are cloth, hair, shoe and stock; 4-6 are the possive ids for slots 1-3 with
	/// their grades at 7-9; 10-12 are weapon ids for slots 0-2 with grades at 13-15. For example,
	/// byte 5 = 2 and byte 8 = 3 mark possive 2 as EQUIPED_AT_2 with grade 3.
	/// </summary>
	public RemotePlayerMetaData ( byte[] avatar ){
		_userID				= 0;
		_expLevel			= 0;
		_rank				= 0;
		
		_clothType	= AvatarByte( avatar, 0 );
		_hairType	= AvatarByte( avatar, 1 );
		_shoeType	= AvatarByte( avatar, 2 );
		_stockType	= AvatarByte( avatar, 3 );
		
        _possiveStateList = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
        _possiveGradeList = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
		int possive1 = AvatarByte( avatar, 4 );
		// Id 0 means empty, and an id outside the array is skipped rather than used as an index.
		if ( possive1 > 0 && possive1 < _possiveStateList.Length ){
			_possiveStateList[ possive1 ] = PossiveGeneralLogicData.EQUIPED_AT_1;
			_possiveGradeList[ possive1 ] = AvatarByte( avatar, 7 );
		}
		
		int possive2 = AvatarByte( avatar, 5 );
		if ( possive2 > 0 && possive2 < _possiveStateList.Length ){
			_possiveStateList[ possive2 ] = PossiveGeneralLogicData.EQUIPED_AT_2;
			_possiveGradeList[ possive2 ] = AvatarByte( avatar, 8 );
		}
		
		int possive3 = AvatarByte( avatar, 6 );
		if ( possive3 > 0 && possive3 < _possiveStateList.Length ){
			_possiveStateList[ possive3 ] = PossiveGeneralLogicData.EQUIPED_AT_3;
			_possiveGradeList[ possive3 ] = AvatarByte( avatar, 9 );
		}
		
		_weaponEquipedList = new int[WeaponGeneralLogicData.GetWeaponCatchNum()];
        _weaponGradeList = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
		// Three slots are read. A slot is filled only when the weapon id fits the grade array and
		// the slot fits the equipped array.
		for ( int slot = 0; slot < 3; slot ++ ){
			int weapon = AvatarByte( avatar, 10 + slot );
			if ( weapon > 0 && weapon < _weaponGradeList.Length && slot < _weaponEquipedList.Length ){
				_weaponEquipedList[ slot ] = weapon;
				_weaponGradeList[ weapon ] = AvatarByte( avatar, 13 + slot );
			}
		}
	}
	
	/// <summary>
	/// Returns 0 for a null array or an index past its end, so a short array reads as empty slots;
	/// a present byte comes back as 0-255.
	/// </summary>
	private static int AvatarByte ( byte[] avatar, int index ){
		if ( avatar == null || index >= avatar.Length ) return 0;
		return avatar[ index ];
	}
	
	
	
	/// <summary>
	/// Section 0 holds the id and level as parts 0 and 2. Section 1 holds possive states and
	/// grades, section 2 costume states, section 3 weapon states and grades, and section 4 the
	/// nickname. Within a section META_SER_SPLIT separates parts and DATA_SER_SPLIT separates
	/// values; only the first character of each separator constant is used.
	/// </summary>
	private void DeserializedPlayerPrefs ( string playerPrefsStr ){
		string[] fragments = playerPrefsStr.Split( GeneralLogicManager.LOGIC_SER_SPLIT[ 0 ] );
		
		_userID		= int.Parse( fragments[ 0 ].Split( GeneralLogicManager.META_SER_SPLIT[ 0 ] )[ 0 ]  );
		_expLevel	= int.Parse( fragments[ 0 ].Split( GeneralLogicManager.META_SER_SPLIT[ 0 ] )[ 2 ]  );
		
		string[]	costumeFragment	= fragments[ 2 ].Split( GeneralLogicManager.META_SER_SPLIT[ 0 ] )[ 0 ].Split( GeneralLogicManager.DATA_SER_SPLIT[ 0 ] );
		for ( int i = 0; i < CostumeGeneralLogicData.COSTUME_NUM; i ++ ){
			// Each equipped costume id (i + 1) is stored in the field for its costume type. An
			// equipped costume of any other type throws.
			if ( int.Parse( costumeFragment[ i ] ) == CostumeGeneralLogicData.EQUIPED ){
                int costumeEquipedPos = CostumeGeneralLogicData.GetCostumeType(i + 1);
				if ( costumeEquipedPos ==  CostumeGeneralLogicData.CLOTH_TYPE ) _clothType	= i + 1;
				else if ( costumeEquipedPos ==  CostumeGeneralLogicData.HAIR_TYPE ) _hairType 	= i + 1;
				else if ( costumeEquipedPos ==  CostumeGeneralLogicData.SHOE_TYPE ) _shoeType 	= i + 1;
				else if ( costumeEquipedPos ==  CostumeGeneralLogicData.STOCK_TYPE ) _stockType = i + 1;
				else throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
			}
		}
		
		_weaponEquipedList = new int[WeaponGeneralLogicData.GetWeaponCatchNum()];
		string[]	weaponFragment	= fragments[ 3 ].Split( GeneralLogicManager.META_SER_SPLIT[ 0 ] )[ 0 ].Split( GeneralLogicManager.DATA_SER_SPLIT[ 0 ] );
		for ( int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i ++ ){
			// A value at or above EQUIPED_AT_1 gives the slot as its offset from EQUIPED_AT_1. For
			// example, EQUIPED_AT_1 + 1 puts weapon i + 1 into slot 1.
			if ( int.Parse( weaponFragment[ i ] ) >= WeaponGeneralLogicData.EQUIPED_AT_1 ){
				_weaponEquipedList[ int.Parse( weaponFragment[ i ] ) - WeaponGeneralLogicData.EQUIPED_AT_1  ] = i + 1;
			}
		}
		
		_weaponGradeList = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
		string[]	weaponGradeFragment	= fragments[ 3 ].Split( GeneralLogicManager.META_SER_SPLIT[ 0 ] )[ 1 ].Split( GeneralLogicManager.DATA_SER_SPLIT[ 0 ] );
		for ( int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i ++ ){
			// Shifted by one so the index equals the weapon id; index 0 stays 0. The possive loops
			// below do the same.
			_weaponGradeList[ i+1 ] = int.Parse( weaponGradeFragment[ i ] );
		}
		
		_possiveStateList = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
		string[]	possiveFragment	= fragments[ 1 ].Split( GeneralLogicManager.META_SER_SPLIT[ 0 ] )[ 0 ].Split( GeneralLogicManager.DATA_SER_SPLIT[ 0 ] );
		for ( int i = 0; i < PossiveGeneralLogicData.POSSIVE_NUM; i ++ ){
			_possiveStateList[ i+1 ] = int.Parse( possiveFragment[ i ] );
		}
		
		_possiveGradeList = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
		string[]	possiveGradeFragment	= fragments[ 1 ].Split( GeneralLogicManager.META_SER_SPLIT[ 0 ] )[ 1 ].Split( GeneralLogicManager.DATA_SER_SPLIT[ 0 ] );
		for ( int i = 0; i < PossiveGeneralLogicData.POSSIVE_NUM; i ++ ){
			_possiveGradeList[ i+1 ] = int.Parse( possiveGradeFragment[ i ] );
		}
		
		_userNickname	= fragments[ 4 ];
	}
	
	
	public virtual int GetUserID (){
		return _userID;
	}
	
	public virtual string GetUserNickName (){
		return _userNickname;
	}
	
	public virtual int GetExpLevel (){
		return _expLevel;
	}
	
	public virtual int GetRank (){
		return _rank;
	}
	
	public virtual int[] GetPossiveStateList (){
		return _possiveStateList;
	}
	
	public virtual int[] GetPossiveGradeList (){
		return _possiveGradeList;
	}
	
	public virtual int[] GetWeaponEquipedList (){
		return _weaponEquipedList;
	}
	
	public virtual int[] GetWeaponGradeList (){
		return _weaponGradeList;
	}
	
	public virtual int GetClothType (){
		return _clothType;
	}
	
	public virtual int GetHairType (){
		return _hairType;
	}
	
	public virtual int GetShoeType (){
		return _shoeType;
	}
	
	public virtual int GetStockType (){
		return _stockType;
	}
	
	/// <summary>
	/// Builds a new array indexed by costume type that holds the equipped costume id for each type,
	/// with 0 where nothing is equipped.
	/// </summary>
	public virtual int[] GetCostumeEqupied (){
        int[] avatar = new int[CostumeGeneralLogicData.COSTUME_TYPE_NUM + 1];
		if ( GetClothType() != 0) avatar[ CostumeGeneralLogicData.CLOTH_TYPE] = GetClothType();
		if ( GetHairType() != 0 ) avatar[ CostumeGeneralLogicData.HAIR_TYPE] = GetHairType();
		if ( GetShoeType() != 0 ) avatar[ CostumeGeneralLogicData.SHOE_TYPE] = GetShoeType();
		if ( GetStockType() != 0 ) avatar[ CostumeGeneralLogicData.STOCK_TYPE] = GetStockType();
		return avatar;
	}
}
