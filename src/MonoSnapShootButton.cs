/*
 * Wraps a SnapShootButton, choosing the plain or with-photo graphics by whether a ButtonDown child
 * exists. It passes input to the button only when no pause, end or charge dialog is off the
 * invisible z and the button is not scaled to zero.
 */
using UnityEngine;
using System;

[Serializable]
public class MonoSnapShootButton : MonoBehaviour
{
	private SnapShootButton _snapShootButton;
	
	public virtual  void Start()
	{
		if (transform.Find("ButtonDown"))
		{
			_snapShootButton = new SnapShootButton(transform.Find("ButtonUp"), transform.Find("ButtonDown"));
		}
		else
		{
			_snapShootButton = new SnapShootButton(transform.Find("ButtonUpWithPhoto"), transform.Find("ButtonDownWithPhoto"));
		}
	}
	
	public virtual  void Update()
	{
		if (GameObject.FindWithTag("LevelPauseDialog").transform.position.z != GlobalVars.CAMERA_INVISIBLE_Z || GameObject.FindWithTag("LevelEndDialog").transform.position.z != GlobalVars.CAMERA_INVISIBLE_Z || GameObject.FindWithTag("LevelChargeDialog").transform.position.z != GlobalVars.CAMERA_INVISIBLE_Z)
		{
			return ;
		}
		if (transform.localScale.x != 0)
		{
			_snapShootButton.Core();
		}
	}
}
