/*
 * A store buy button for one costume tries the purchase when activated. On success it plays the
 * pay sound and the costume sound, then flashes the costume scroller. On failure it asks the store
 * tab to open the charge dialog for the button's coin type.
 */
using UnityEngine;

[System.Serializable] public class CostumeBuyButton : SimpleBuyRectButtonBase
{
    [System.NonSerialized] private static int _WIDTH = 233;
    [System.NonSerialized] private static int _HEIGHT = 100;
    /// <summary>
    /// The costume this button buys; it is fixed at construction.
    /// </summary>
    private int _costumeID;
    public CostumeBuyButton(Transform buttonView,int costumeID, int coinType)
        :base(buttonView
              ,_WIDTH
              ,_HEIGHT
              ,coinType
             )
    {
        _costumeID = costumeID;
    }

    public override void OnActiveHandler()
    {
        // The single call both performs and reports the purchase. Any false result opens the
        // charge dialog, passing true only when the coin type is GlobalVars.HARD_COIN.
        if(CostumeGeneralLogic.TryToBuyCostume(_costumeID, _coinType) == true)
        {
            // Play Sound Pay
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);

            // Play Sound Select
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_BUY_COSTUME_SOUND_ID);

            // Play BuyCostumeAnim
            (GameObject.Find("CostumeScroller").GetComponent(typeof(MonoCostumeScroller)) as MonoCostumeScroller).ShowDialogFlashEffect();
        }
        else
        {
            // Pop Up Dialog NotEngougthCoin
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).PopUpChargeDialog(_coinType == GlobalVars.HARD_COIN);
        }
    }
}
