/*
 * Shows the player's hard and soft coin counts and level on every frame. It also shortens the
 * experience bar's inner mesh to the fraction gained toward the next level. Awake caches the text
 * meshes, sets their colors and records the bar's left and right UV x from the mesh's first two
 * UVs. _currentEXPRatio starts at -1, so the first Update always rebuilds the bar; later frames
 * touch the mesh only when the ratio changes.
 */
using UnityEngine;

[System.Serializable]
public class MonoPlayerBasicProps : MonoBehaviour {
	
	[System.NonSerialized]
	static float EXP_BAR_LENGTH = 262.5f;

	private TextMesh _hardCoinText;
	
	private TextMesh _softCoinText;
	
	private TextMesh _levelText;
	
	private Mesh _expBarInner;
	
	private float _expBarInnerUVXMAX;
	
	private float _expBarInnerUVXMIN;
	
	private float _currentEXPRatio;
	

	public MonoPlayerBasicProps(){
	}
	
	public virtual void Awake(){
		_hardCoinText = ((TextMesh)transform.Find("HardCoinText").GetComponent("TextMesh"));
		_hardCoinText.renderer.material.SetColor("_Color" , CommonMenuUIData.GREY_COLOR_1);
		
		_softCoinText = ((TextMesh)transform.Find("SoftCoinText").GetComponent("TextMesh"));
		_softCoinText.renderer.material.SetColor("_Color" , CommonMenuUIData.GREY_COLOR_1);
		
		_levelText = ((TextMesh)transform.Find("LevelText").GetComponent("TextMesh"));
		_levelText.renderer.material.SetColor("_Color" , CommonMenuUIData.BLACK_COLOR_1);
		
		transform.Find("LVText").renderer.material.SetColor("_Color" , CommonMenuUIData.GREY_COLOR_1);
		
		// MeshFilter.mesh gives this renderer its own mesh instance, so the edits below reach only
		// this bar.
		_expBarInner = ((MeshFilter)transform.Find("EXPBarInner").GetComponent(typeof(MeshFilter))).mesh;
		_expBarInnerUVXMIN = _expBarInner.uv[0].x;
		_expBarInnerUVXMAX = _expBarInner.uv[1].x;
		
		_currentEXPRatio = -1;
	}
	
	public virtual void Update(){
		
		_hardCoinText.text = string.Empty + PlayerGeneralLogic.GetHardCoinNum();
		_softCoinText.text = string.Empty + PlayerGeneralLogic.GetSoftCoinNum();
		_levelText.text = string.Empty + PlayerGeneralLogic.GetEXPLevel();
		
		// Exact float comparison; any change in the ratio rebuilds the mesh.
		if(_currentEXPRatio == PlayerGeneralLogic.GetEXPRatioForNextLevel()) return;
		_currentEXPRatio = PlayerGeneralLogic.GetEXPRatioForNextLevel();
		
		Vector3[] vertices = _expBarInner.vertices;
		// With ratio r the moving edge's x is -r * 262.5 + 131.25: r = 0 gives 131.25, r = 0.5
		// gives 0, and r = 1 gives -131.25. UV_MOD picks whether vertex 3 or vertex 2 moves along
		// with vertex 1, and the same pair is used for the UVs below.
		vertices[1].x = - _currentEXPRatio * EXP_BAR_LENGTH + EXP_BAR_LENGTH / 2;
		
		if(GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
			vertices[3].x = - _currentEXPRatio * EXP_BAR_LENGTH + EXP_BAR_LENGTH / 2;
		else
			vertices[2].x = - _currentEXPRatio * EXP_BAR_LENGTH + EXP_BAR_LENGTH / 2;
		
		_expBarInner.vertices = vertices;
		
		Vector2[] uv = _expBarInner.uv;
		// The UV is cut in the same proportion, so the texture is cropped, not squeezed. With a UV
		// range of 0 to 1 and r = 0.25, the edge maps to 0.25.
		uv[1].x = _expBarInnerUVXMIN + (_expBarInnerUVXMAX - _expBarInnerUVXMIN) * _currentEXPRatio;
		
		if(GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
			uv[3].x = _expBarInnerUVXMIN + (_expBarInnerUVXMAX - _expBarInnerUVXMIN) * _currentEXPRatio;
		else
			uv[2].x = _expBarInnerUVXMIN + (_expBarInnerUVXMAX - _expBarInnerUVXMIN) * _currentEXPRatio;
		
		_expBarInner.uv = uv;
	}
}
