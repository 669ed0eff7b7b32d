/*
 * A button the size of the level pause button that plays a sound when pressed and takes a
 * screenshot when activated. Activation is ignored while the in-level UI's snapshot effect time is
 * positive. After capturing, a coroutine hosted on the MonoBasicLevel component of the
 * "BasicLevel" object waits briefly and then switches and highlights the snapshot UI.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SnapShootButton : SimpleRectButtonBase
{
    public SnapShootButton(Transform btnUp, Transform btnDown)
        : base(btnUp, btnDown, (int)InLevelUIData.LEVEL_PAUSE_BUTTON_SIZE.x, (int)InLevelUIData.LEVEL_PAUSE_BUTTON_SIZE.y)
    {
    }

    public override void Core()
    {
        base.Core();
    }

    public override void OnActiveHandler()
    {
        // Ignore presses while the previous snapshot effect is still running.
        if (MonoBasicLevel.levelManager.GetInLevelUIManager()._snapShootEffectTime > 0)
        {
            return;
        }

        FriendGeneralLogic.has_photo = true;
        Application.CaptureScreenshot(FriendGeneralLogic.PIC_NAME);

        // GameObject.Find needs an active object named "BasicLevel" with a MonoBasicLevel
        // component to host the coroutine.
        MonoBasicLevel basicLevel = (MonoBasicLevel)GameObject.Find("BasicLevel").GetComponent(typeof(MonoBasicLevel));
        basicLevel.StartCoroutine(TakePhoto());
    }

    public override void OnDownHandler()
    {
        MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_SNAP_SHOOT_SOUND_ID);
    }

    public virtual IEnumerator TakePhoto()
    {
        // Two passes with 0.01 s waits delay the UI change past the frame in which
        // CaptureScreenshot captures.
        float waitTimes = 2;
        while (waitTimes > 0)
        {
            waitTimes -= 1;
            yield return new WaitForSeconds(0.01f);
        }

        MonoBasicLevel.levelManager.GetInLevelUIManager().ChangeSnapShoot();
        MonoBasicLevel.levelManager.GetInLevelUIManager().SetHighLightSnapShoot();
    }
}
