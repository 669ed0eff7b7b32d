/*
 * Carries one user's PK info: id, rank, level, stamina and five VAR_DATA_STRING stat and grade
 * values. The write and read overloads handle them in the same field order.
 */
using UnityEngine;
using System;
[ System.Serializable]
public class PKInfoEventItem  {

	public int	 						uUserId 						;
	public int	 						uRank							;
	public byte 						uExpLevel						;
	public short 						uStamina 						;
	public VAR_DATA_STRING 				vCostumeStat 					;
	public VAR_DATA_STRING 				vPossiveStat 					;
	public VAR_DATA_STRING 				vPossiveGrade 					;
	public VAR_DATA_STRING 				vWeaponStat 					;
	public VAR_DATA_STRING 				vWeaponGrade 					;

	/// <summary>
	/// Rank starts at -1 while the other numbers start at 0. All five VAR_DATA_STRING fields are
	/// created here, so a new item has them set before its first read or write.
	/// </summary>
	public PKInfoEventItem  (){
		uUserId = 0;
		uRank = -1;
		uExpLevel = 0;
		uStamina = 0;
		
		vCostumeStat = new VAR_DATA_STRING();
		vPossiveStat = new VAR_DATA_STRING();
		vPossiveGrade = new VAR_DATA_STRING();
		vWeaponStat = new VAR_DATA_STRING();
		vWeaponGrade = new VAR_DATA_STRING();
	}
	
	public virtual void Serialize ( WriteStream writeStream  ){
		writeStream.Serialize(uUserId);
		writeStream.Serialize(uRank);
		writeStream.Serialize(uExpLevel);
		writeStream.Serialize(uStamina);
		writeStream.Serialize(vCostumeStat);
		writeStream.Serialize(vPossiveStat);
		writeStream.Serialize(vPossiveGrade);
		writeStream.Serialize(vWeaponStat);
		writeStream.Serialize(vWeaponGrade);
	}
	
	/// <summary>
	/// Each read passes in the current value and stores what comes back. The order must match the
	/// write overload field for field, because the stream carries no field names.
	/// </summary>
	public virtual void Serialize ( ReadStream readStream  ){
        uUserId = readStream.Serialize(uUserId);
        uRank = readStream.Serialize(uRank);
        uExpLevel = readStream.Serialize(uExpLevel);
        uStamina = readStream.Serialize(uStamina);
        vCostumeStat = readStream.Serialize(vCostumeStat);
        vPossiveStat = readStream.Serialize(vPossiveStat);
        vPossiveGrade = readStream.Serialize(vPossiveGrade);
        vWeaponStat = readStream.Serialize(vWeaponStat);
        vWeaponGrade = readStream.Serialize(vWeaponGrade);
	}
}
