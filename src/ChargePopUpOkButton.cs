/*
 * The OK button of the charge dialog reacts differently depending on which scene object is
 * present. In the store (a "StoreTab" object exists) it plays the back sound, destroys the
 * "ChargeDialog", and switches the store tab to the bank. On the map ("TheMapV4" exists) it sets a
 * static flag on the store tab and presses the store button in code. A press plays a click only in
 * the store.
 */
using UnityEngine;

[System.Serializable] public class ChargePopUpOkButton : SimpleRectButtonBase
{
    [System.NonSerialized] private static int _WIDTH = 233;
    [System.NonSerialized] private static int _HEIGHT = 100;

    public ChargePopUpOkButton(Transform buttonView)
        :base(buttonView.Find("DialogButtonUp")
              ,buttonView.Find("DialogButtonDown")
              ,_WIDTH
              ,_HEIGHT
             )
    {

    }

    public override void OnActiveHandler()
    {
        // The StoreTab check wins if both objects exist; if neither exists, the press does
        // nothing.
        if(GameObject.Find("StoreTab"))
        {
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);

            (GameObject.Find("ChargeDialog").GetComponent(typeof(MonoChargeDialog)) as MonoChargeDialog).Destroy();

            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).ChangeToBank();
        }
        else if(GameObject.Find("TheMapV4"))
        {
            // Set before the store button is driven, because this scene has no StoreTab instance
            // to call ChangeToBank on directly.
            MonoStoreTab.CHANGE_TO_BANK = true;

            (GameObject.Find("ChargeDialog").GetComponent(typeof(MonoChargeDialog)) as MonoChargeDialog).Destroy();

            (GameObject.Find("StoreButton").GetComponent(typeof(MonoStoreButton)) as MonoStoreButton).GetStoreButton().OnDownHandler();

            (GameObject.Find("StoreButton").GetComponent(typeof(MonoStoreButton)) as MonoStoreButton).GetStoreButton().OnActiveHandler();
        }
    }

    /// <summary>
    /// Down is the touch-start event; the map branch is empty, so pressing there makes no sound.
    /// </summary>
    public override void OnDownHandler()
    {
        if(GameObject.Find("StoreTab"))
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
        else if(GameObject.Find("TheMapV4"))
        {
        }
    }
}
