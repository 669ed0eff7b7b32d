/*
 * Test scene script. Awake initialises the role UV logic. Start builds a player texture from one
 * fixed set of weapons and costume parts, prints it, and puts it on the object named "Plane".
 */
using UnityEngine;

public class MonoTestRoleUV : MonoBehaviour {

	// Use this for initialization
	public virtual void Awake()
	{
		RoleUVGeneralLogic.Init();
	}
	public virtual void Start () {
		RoleTexture ret = RoleUVGeneralLogic.GenerateTextureForPlayer(
			WeaponGeneralLogicData.SNIPER_A, WeaponGeneralLogicData.PISTOL_D, WeaponGeneralLogicData.NEAR_B,
				CostumeGeneralLogicData.COSTUME_006, CostumeGeneralLogicData.HAIR_004, CostumeGeneralLogicData.SHOE_003,
				CostumeGeneralLogicData.PANT_004, true);
		ret.Print();
		GameObject.Find("Plane").transform.renderer.material.mainTexture = ret.GetTexture();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
