/*
 * Implements one on-screen weapon button. Presses, releases and slide-offs are reported to the
 * owning SimpleController, tagged with the button's id. At construction it spawns a weapon icon
 * over the button and picks the weapon equipped in this button's slot. The icon is textured by
 * rewriting its mesh UVs, or hidden by scaling it to zero when no weapon is equipped there.
 */
using UnityEngine;
using System;

//FunctionButton
[System.Serializable]
public class FunctionButton : SimpleCircleButtonBase
{
	int _id;
	SimpleController _controller;
	GameObject _buttonWeapon;
	
	public FunctionButton( Transform btnUp, Transform btnDown, int radius, int id, SimpleController controller, Transform holder) : base ( btnUp, btnDown, radius)
	{
		_id = id;
		_controller = controller;
		SetupButtonWeapon( holder);
	}
	
	public override void DownActiveHandler()
	{
		_controller.FunctionButtonDownHandler( _id);
	}
	
	public override void UpActiveHandler()
	{
		_controller.FunctionButtonUpHandler( _id);
	}
	
	public override void LeaveActiveHandler()
	{
		_controller.FunctionButtonLeaveHandler( _id);
	}
	
	void SetupButtonWeapon( Transform holder)
	{
		_buttonWeapon = ( GameObject.Instantiate( Resources.Load( InLevelUIData.IN_LEVEL_BUTTON_WEAPON_RESOURCE_PATH)) as GameObject);
		_buttonWeapon.transform.position = new Vector3( _buttonUp.position.x, _buttonUp.position.y, _buttonUp.position.z-0.01f);
		_buttonWeapon.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f);
		// Setting the parent after the position keeps the world position that was just set.
		_buttonWeapon.transform.parent = holder;
		
		
		int weaponID = -1;
		//Setup UV, including two ammo UVAll
		int[] weaponStates = WeaponGeneralLogic.GetWeaponStateList();
		for( int i=1; i<=WeaponGeneralLogicData.WEAPON_NUM; ++i)
		{
			// The id selects the slot: button 1 matches EQUIPED_AT_1, and button 2 matches
			// EQUIPED_AT_1 + 1. Weapon IDs start at 1, so weaponStates needs more than WEAPON_NUM
			// entries.
			if( weaponStates[ i] == WeaponGeneralLogicData.EQUIPED_AT_1+_id-1)
			{
				weaponID = i;
				break;
			}
		}
		
		if( weaponID >0)
		{
			UpdateWeaponUV( weaponID);
		}
		else
		{
			_buttonWeapon.transform.localScale = Vector3.zero;
		}
	}
	
	//UpdateWeaponUV 对应SpriteUV的更新方法
	void UpdateWeaponUV(int weaponID)
	{
		// Unity's mesh.uv returns a copy of the array, so the edited array must be assigned back
		// below.
		Vector2[] uvs = ((_buttonWeapon.GetComponent( typeof( MeshFilter)) as MeshFilter)).mesh.uv;
		
		//Loop in 4 uv
		for( int i=0; i<4; ++i)
		{
			ref Vector2 uv = ref uvs[ i];
			// Each weapon owns four consecutive UV entries; for example, weapon 3 uses entries 12
			// to 15.
			uv = InLevelUIData.BUTTON_WEAPON_TEXTURE_UV[weaponID*4+i];
		}
		
		((_buttonWeapon.GetComponent( typeof( MeshFilter)) as MeshFilter)).mesh.uv = uvs;
	}
	
	public override void Core()
	{
		base.Core();
	}
	
}
