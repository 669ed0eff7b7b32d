/*
 * Unity component that owns a SetupButton built on its own transform and calls its Core each
 * frame. The call is skipped while one of seven tagged dialogs is open or while the map freezes
 * all buttons. Because SetupButton counts down its long press inside Core, that countdown pauses
 * during skipped frames.
 */
using UnityEngine;
using System;

[Serializable]
public class MonoSetupButton : MonoBehaviour
{
    SetupButton _setupButton;

    // Use this for initialization
    public virtual void Start ()
    {
        _setupButton = new SetupButton(transform);         
    }
    
    // Update is called once per frame
    public virtual void Update ()
    {
        if (GameObject.FindWithTag("ChargeStaminaDialog") != null || GameObject.FindWithTag("ChargeDialog") != null || GameObject.FindWithTag("SetupDialog") != null ||
			GameObject.FindWithTag("LevelUpDialog") != null || GameObject.FindWithTag("LevelDialogFrame") != null || GameObject.FindWithTag("DailyAwardDialog") != null || GameObject.FindWithTag("DailyBonusDialog") != null )
            return;

        if (!((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsFreezeAllButtons())
            _setupButton.Core();
    }
    
    public virtual SetupButton GetSetupButton()
    {
        return _setupButton;
    }
}
