/*
 * Button that, when activated in the 91 build, creates the plugin object if it is missing, sets
 * the screen orientation through Bonjour and calls Bonjour.enter91. A press plays the click sound
 * through StoreTab's audio manager.
 */
using UnityEngine;
using System;
[ System.Serializable]
public class The91Button : SimpleRectButtonBase {

    [NonSerialized]
    private static int      _WIDTH              =  300  ;
    [NonSerialized]
    private static int      _HEIGHT             =  120  ;

    public The91Button(Transform buttonView) : base(buttonView.Find( "91ButtonUp" ), buttonView.Find( "91ButtonDown" ), _WIDTH , _HEIGHT)
    {
        // Needs a child named 91Text; it is recolored once at construction.
        Transform textView = buttonView.Find( "91Text" );
        textView.renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
    }
    
    
    /// <summary>
    /// Only forwards to the base input handling.
    /// </summary>
    public override void Core()
    {
        base.Core();
    }
    
    public override void OnActiveHandler()
    {
        if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91)
        {
            if (GameObject.Find("The91Plugin") == null)
            {
                ((GameObject)GameObject.Instantiate(Resources.Load("91Plugins/The91Plugin"))).name = "The91Plugin";
            }
            Bonjour.U3dNdSetScreenOrientation();
            Bonjour.enter91();
        }
    }

    public override void OnDownHandler()
    {
        ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }

}
