/*
 * Unity component that owns a PvPButton built on its own transform and drives it from Update. The
 * button gets no Core call for a frame while any of seven tagged dialogs exists or while the map
 * reports all buttons frozen.
 */
using UnityEngine;
using System;

[Serializable]
public class MonoPvPButton : MonoBehaviour
{
    PvPButton _pvpButton;

    // Use this for initialization
    public virtual void Start ()
    {
        _pvpButton = new PvPButton(transform);
    }

    // Update is called once per frame
    public virtual void Update ()
    {
        if (GameObject.FindWithTag("ChargeStaminaDialog") != null || GameObject.FindWithTag("ChargeDialog") != null || GameObject.FindWithTag("SetupDialog") != null ||
			GameObject.FindWithTag("LevelUpDialog") != null || GameObject.FindWithTag("LevelDialogFrame") != null || GameObject.FindWithTag("DailyAwardDialog") != null || GameObject.FindWithTag("DailyBonusDialog") != null )
            return;

        if (!((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsFreezeAllButtons())
            _pvpButton.Core();
    }
    
    /// <summary>
    /// Returns null until Start has run.
    /// </summary>
    public virtual PvPButton GetPvPButton()
    {
        return _pvpButton;
    }
}
