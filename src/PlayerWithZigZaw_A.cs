using System;

//紅癲-超射線-A
[System.Serializable]
public class PlayerWithZigZaw_A : PlayerWithZigZaw
{
	[System.NonSerialized]
	private static float UV_SWITCH_TIME = 0.04f;
	private float _uvSwitchTimeLeft;
	private bool _uvSide;
	private RoleTexture _roleTexture;
	
	protected override void UpdateAnimation() {
		base.UpdateAnimation();
		UpdateWeaponUV();
	}
	
	/// <summary>
	/// Every UV_SWITCH_TIME seconds the weapon quad swaps between its normal UVs and the second UV
	/// set. The timer starts at 0, so the first swap comes on the first call.
	/// </summary>
	protected virtual void UpdateWeaponUV() {
		if (_uvSwitchTimeLeft >= 0) {
			_uvSwitchTimeLeft -= UnityEngine.Time.deltaTime;
			if (_uvSwitchTimeLeft < 0) {
				_uvSwitchTimeLeft = UV_SWITCH_TIME;
				UnityEngine.GameObject player = _playerTransform.gameObject as UnityEngine.GameObject;
				// The uv array read here is a copy, so it must be assigned back to sharedMesh.
				// That change reaches every renderer sharing the mesh.
				UnityEngine.Vector2[] uv = (((player.transform.Find("Player_Skin")).renderer) as UnityEngine.SkinnedMeshRenderer).sharedMesh.uv;
				for (int i = 0; i < 4; i++) {
					if (_uvSide) {
						// Each weapon texture slot owns four consecutive UV entries, e.g. slot 3
						// is uv[12..15].
						uv[WeaponGeneralLogicData.WEAPON_TEXTURE_ID[_weaponID] * 4 + i] = _roleTexture.WEAPON_TEXTURE_UV[_weaponID * 4 + i];
					} else {
						uv[WeaponGeneralLogicData.WEAPON_TEXTURE_ID[_weaponID] * 4 + i] = _roleTexture.ZIGZAW_A_SECOND_TEXTURE_UV[i];
					}
				}
				_uvSide = !_uvSide;
				(((player.transform.Find("Player_Skin")).renderer) as UnityEngine.SkinnedMeshRenderer).sharedMesh.uv = uv;
			}
		}
	}
}
