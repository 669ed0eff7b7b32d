/*
 * Wraps a dialog view as a 233 by 100 button whose up and down images come from its children.
 * Pressing plays a click sound. Activation plays one of three random enter-level sounds, calls the
 * callback given to SetGoCallback and then deactivates the button, so SetGoCallback has to run
 * before the first activation.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class GoButton : SimpleRectButtonBase
{
	private Transform _buttonView;
	private ICallable _goCallback;
	
	static int _WIDTH = 233;
	static int _HEIGHT = 100;


	public GoButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"),
		buttonView.Find("DialogButtonDown"),
		_WIDTH, _HEIGHT)
	{
		_buttonView = buttonView;
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText"), CommonMenuUIData.IN_NETWORK_LEVEL_GO_TEXT_ID);
	}

	public override void Core()
	{
		base.Core();
	}

	public virtual void SetGoCallback(ICallable goCallback)
	{
		_goCallback = goCallback;
	}

	public override void OnActiveHandler()
	{
		Debug.Log("Go");
		
		// Random.value lies in 0 to 1 inclusive, so rand is usually 0, 1 or 2, and a value of
		// exactly 1 gives 3, which also takes the else branch; for example, 0.5 gives 1.5,
		// truncated to 1, which plays the second sound.
		int rand = (int)((Random.value * 3));
		
		if (rand == 0)
			(GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).GetUIAudioManager().PlaySoundByIDNotDestroyWhenLoad(AudioData.UI_ENTER_LEVEL_1_SOUND_ID);
		else if (rand == 1)
			(GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).GetUIAudioManager().PlaySoundByIDNotDestroyWhenLoad(AudioData.UI_ENTER_LEVEL_2_SOUND_ID);
		else
			(GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).GetUIAudioManager().PlaySoundByIDNotDestroyWhenLoad(AudioData.UI_ENTER_LEVEL_3_SOUND_ID);
		
		_goCallback.Call(new object[0]);
		
		UnSetActive();
	}

	public override void OnDownHandler()
	{
		(GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}

	public virtual void Hide()
	{
		UnSetActive();
		// Scaling to zero hides the view while UnSetActive stops it reacting; Show undoes both.
		_buttonView.localScale = Vector3.zero;
	}
	
	public virtual void Show()
	{
		SetActive();
		_buttonView.localScale = Vector3.one;
	}

}
