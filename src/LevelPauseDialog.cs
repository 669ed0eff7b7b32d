/*
 * Builds the in-level pause dialog from its prefab with a resume button and an optional quit
 * button, and shows or hides it by moving it along z like the end dialog. The PvP flag picks the
 * title and whether the network alert text appears.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelPauseDialog 
{
	private LevelPauseResumeButton _resumeButton;
	
	private LevelPauseQuitButton _quitButton;
	
	private Transform _levelPauseDialogView;
	
	private bool _isShow;
	
	public LevelPauseDialog(bool isPvP)
	{
		_levelPauseDialogView = GameObject.Instantiate((Resources.Load(InLevelUIData.IN_LEVEL_PAUSE_DIALOG_RESOURCE_PATH) as GameObject)).transform;
		_resumeButton = new LevelPauseResumeButton(_levelPauseDialogView.Find("ResumeButton"));
		// There is no quit button before the in-level tutorial is passed or in PvP; the field
		// stays null and the graphic is scaled to zero, so Core has to check for null.
		if (!PlayerGeneralLogic.GetPassInLevelTutorial() || isPvP)
		{
			_quitButton = null;
			_levelPauseDialogView.Find("QuitButton").transform.localScale = Vector3.zero;
		}
		else
		{
			_quitButton = new LevelPauseQuitButton(_levelPauseDialogView.Find("QuitButton"));
		}
		if (!isPvP)
		{
			_levelPauseDialogView.Find("AlertText").transform.localScale = Vector3.zero;
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelPauseDialogView.Find("TitleText"), CommonMenuUIData.IN_LEVEL_PAUSE_TEXT_ID);
		}
		else
		{
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelPauseDialogView.Find("TitleText"), CommonMenuUIData.IN_NETWORK_LEVEL_PAUSE_TEXT_ID);
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelPauseDialogView.Find("AlertText"), CommonMenuUIData.IN_NETWORK_LEVEL_PAUSE_ALERT_TEXT_ID);
		}
		_isShow = false;
	}
	
	public virtual  void Core()
	{
		_resumeButton.Core();
		if (_quitButton != null)
		{
			_quitButton.Core();
		}
	}
	
	public virtual  void Hide()
	{
		_isShow = false;
		Vector3 tmpPos5;
		tmpPos5 = _levelPauseDialogView.position;
		tmpPos5.z = GlobalVars.CAMERA_INVISIBLE_Z;
		_levelPauseDialogView.position = tmpPos5;
	}
	
	public virtual  void Show()
	{
		_isShow = true;
		Vector3 tmpPos6;
		tmpPos6 = _levelPauseDialogView.position;
		// Placed at -0.01 rather than 0, a slightly different depth from the end dialog, which its
		// Show puts at 0.
		tmpPos6.z = -0.01f;
		_levelPauseDialogView.position = tmpPos6;
	}
	
	public virtual  bool IsShow()
	{
		return _isShow;
	}
}
