/*
 * Shows the level-up reward dialog centred on screen and fills its text meshes with the hard coin
 * award, the previous and gained max HP, and the refilled stamina label. Awake computes the
 * dialog's edges as screen fractions once. Update lets the OK button helper run, then checks the
 * newest touch against those edges to decide whether to close the dialog.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class MonoLevelUpDialog : MonoBehaviour
{
	/// <summary>
	/// Dialog edges as fractions of screen size, measured from the bottom-left, set in Awake and
	/// compared with normalised touch positions in Update.
	/// </summary>
	protected float _top;

	protected float _bottom;

	protected float _left;

	protected float _right;

	private LevelUpOkButton _okButton;
	
	/// <summary>
	/// Dialog size in pixels, used only to derive the edge fractions.
	/// </summary>
	[NonSerialized]
	private static int _WIDTH = 564;
	
	[NonSerialized]
	private static int _HEIGHT = 408;
	
	public virtual void Awake ()
	{
		// Position is reset to the screen centre at z -0.5 before the edges are computed, because
		// the edge formulas read x and y from it.
		transform.position = new Vector3(0, 0, transform.position.z);
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.5f);
		// With x and y at zero, a 768-high screen gives top = (384 + 204) / 768 ≈ 0.77 and bottom
		// = (384 - 204) / 768 ≈ 0.23.
		this._top = (GlobalVars.GetScreenHeight() / 2 + (transform.position.y + _HEIGHT / 2)) / (GlobalVars.GetScreenHeight());
		this._bottom = (GlobalVars.GetScreenHeight() / 2 + (transform.position.y - _HEIGHT / 2)) / (GlobalVars.GetScreenHeight());
		this._left = (GlobalVars.GetScreenWidth() / 2 + (transform.position.x - _WIDTH / 2)) / (GlobalVars.GetScreenWidth());
		this._right = (GlobalVars.GetScreenWidth() / 2 + (transform.position.x + _WIDTH / 2)) / (GlobalVars.GetScreenWidth());
		this._okButton = new LevelUpOkButton(transform.Find("OkButton"));
		(transform.Find("HardCoinText").GetComponent("TextMesh") as TextMesh).text = ("+" + PlayerGeneralLogicData.LEVEL_UP_AWARD_HARD_COIN);
		transform.Find("HardCoinText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		(transform.Find("HPText").GetComponent("TextMesh") as TextMesh).text =
			(string.Empty + PlayerGeneralLogic.GetHPMaxValue(PlayerGeneralLogic.GetEXPLevel() - 1));
		transform.Find("HPText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		transform.Find("HPTitleText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		(transform.Find("HPAddText").GetComponent("TextMesh") as TextMesh).text =
			("+" +
			(PlayerGeneralLogic.GetHPMaxValue() - PlayerGeneralLogic.GetHPMaxValue(
				PlayerGeneralLogic.GetEXPLevel() - 1))
			);
		transform.Find("HPAddText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("TitleText"), CommonMenuUIData.LEVEL_UP_TEXT_ID);
		CommonMenuUIData.SetupSpeedTextDirectly(transform.Find("StaminaText"), 
				LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.REFILLED_TEXT_ID)
			);
		transform.Find("StaminaText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		this._okButton.Core();
		if (Input.touchCount != 0) {
			// Only the most recent touch is checked, and its pixel position is divided by the
			// screen size so it matches the edge fractions.
			Touch lastTouch = Input.GetTouch(Input.touchCount - 1);
			float checkX = lastTouch.position.x / Screen.width;
			float checkY = lastTouch.position.y / Screen.height;
			if (checkX <= _right
					&& checkX >= _left
					&& checkY <= _top
					&& checkY >= _bottom) {
				// A touch on the OK button does nothing here, while any other touch inside the
				// dialog closes it when the finger lifts.
				if (this._okButton.TestInRange()) {
				} else {
					if (lastTouch.phase == TouchPhase.Ended) {
						this.Destroy();
					}
				}
			}
		}
	}
	
	public virtual void Destroy ()
	{
		UnityEngine.Object.Destroy((UnityEngine.Object) gameObject);
	}
}
