/*
 * Map button that asks the TheMapV4 component to switch to a given stage. A new button can start
 * hidden at scale zero; after a random wait UpdateEffect grows it back to
 * LEVEL_BTN_ON_MAP_LOCAL_SCALE. Those timers only count down when UpdateEffect runs, so the owner
 * must call it each frame. Core ignores input until the map reports an active range and the wait
 * and animation are over, and shows any pending tutorial arrow at that point. CalibrateRange turns
 * the button's screen position into a hit box in screen fractions.
 */
using UnityEngine;
using System;
[ System.Serializable]
public class SwitchStageButton_V4 : SimpleRectButtonBase {
    
    [NonSerialized]
    public static Vector3 LEVEL_BTN_ON_MAP_LOCAL_SCALE = new Vector3( 0.6f , 0.6f , 0.6f );



    private GameObject                      _buttonView                         ;
    private int                             _toStage                            ;
    [NonSerialized]
    private static int                      _WIDTH                      =  120  ;
    [NonSerialized]
    private static int                      _HEIGHT                     =  120  ;

    private float                           _aniTimeLeft                        ; 
    private float                           _aniWaitTimeLeft                    ;
    [NonSerialized]
    private static float                    ANI_TOTAL_WAIT_TIME         =  0.5f ;
    [NonSerialized]
    private static float                    REMOVE_ANI_WAIT_TIME_MAX    =  0.5f ;
    [NonSerialized]
    private static float                    NEW_ANI_WAIT_TIME_MAX       = 0.75f ; 
    [NonSerialized]
    private static float                    ANI_PLAY_TIME               =  0.3f ;

    private bool                            _showTutorial                                   ;


    /// <summary>
    /// A map arrow icon (BtnUp, BtnDown) that switches the map to toStage.
    /// </summary>
    public SwitchStageButton_V4 ( GameObject buttonView , int toStage ) : base( buttonView.transform.Find("BtnUp") , buttonView.transform.Find("BtnDown") , _WIDTH , _HEIGHT ){
        _buttonView = buttonView;
        _toStage = toStage;
        _aniTimeLeft = 0;
        _aniWaitTimeLeft = 0;
        _showTutorial = false;
    }

    public virtual void SetNewButtonEffect (){
        // Random.value lies in [0, 1], so the wait is 0.75 * r + 0.3 + 0.5, between 0.8 and 1.55
        // seconds, before the grow animation starts.
        _aniWaitTimeLeft = NEW_ANI_WAIT_TIME_MAX * UnityEngine.Random.value + ANI_PLAY_TIME + ANI_TOTAL_WAIT_TIME ;
        _buttonView.transform.localScale = Vector3.zero;
        
    }

    public override void OnActiveHandler (){
          ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).SwitchStage( _toStage );
    }
        
 
    public override void OnDownHandler (){
          
          ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID( AudioData.UI_CLICK_SOUND_ID );
          
    }

    
    public override void  Core (){
        if ( ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsInActiveRange() ){
            // Input stays blocked while waiting or animating. The tutorial flag is used up on the
            // first frame that input is allowed.
            if ( _aniWaitTimeLeft > 0 || _aniTimeLeft > 0 ){
            }else{
                if ( _showTutorial ){
                    ShowTutorial();
                    _showTutorial = false;
                }
                base.Core();
            }
        }
    }


    /// <summary>
    /// Counts down the wait, then the animation, and scales by the squared progress. For example,
    /// with 0.15 of 0.3 left the scale is 0.6 * (1 - 0.5)^2 = 0.15; at or below zero it is set to
    /// the full 0.6 exactly.
    /// </summary>
    public virtual void UpdateEffect (){
        if (  _aniWaitTimeLeft > 0  ){
            _aniWaitTimeLeft -= Time.deltaTime;
            if ( _aniWaitTimeLeft <= 0 ){
                _aniTimeLeft = ANI_PLAY_TIME;
            }
        }

        if (  _aniTimeLeft > 0  ){
            _aniTimeLeft -= Time.deltaTime;
            if (  _aniTimeLeft <= 0  ){
                _buttonView.transform.localScale = LEVEL_BTN_ON_MAP_LOCAL_SCALE;
            }else{
                _buttonView.transform.localScale = LEVEL_BTN_ON_MAP_LOCAL_SCALE * Mathf.Pow ( 1-_aniTimeLeft/ANI_PLAY_TIME , 2 );
            }
        }
    }

    /// <summary>
    /// World position is truncated toward zero to an int; GetPositionY does the same.
    /// </summary>
    public virtual int GetPositionX (){
        return (int)(_buttonView.transform.position.x);
    }

    public virtual int GetPositionY (){
        return (int)(_buttonView.transform.position.y);
    }


    /// <summary>
    /// Projects the up transform through BasicCamera and divides by Screen size to get fractions of
    /// the screen. The box then extends by half the button size over GlobalVars' screen size on
    /// each side; with width 120 that is 60 over GetScreenWidth().
    /// </summary>
    protected override void CalibrateRange (){
        Camera basicCamera = ((Camera)GameObject.Find("BasicCamera").GetComponent(typeof(Camera)));
        
        Vector3 pos = basicCamera.WorldToScreenPoint ( _buttonUp.position );
        _top    = pos.y / Screen.height + _height / 2  / GlobalVars.GetScreenHeight();
        _bottom = pos.y / Screen.height - _height / 2  / GlobalVars.GetScreenHeight();
        _left   = pos.x / Screen.width  - _width  / 2  / GlobalVars.GetScreenWidth() ;
        _right  = pos.x / Screen.width  + _width  / 2  / GlobalVars.GetScreenWidth() ;
    }
    
    public virtual void SetShowTutorial (){
        _showTutorial = true;
    }
    
    public virtual void ShowTutorial (){
        ToShowTutorial();
    }
    
    private void ToShowTutorial ()
    {
        // The arrow gets the button's world position, 1 less on z and 60 more on y, and half
        // scale. It is then parented to the button view, so Destory removes it along with the
        // view.
        GameObject tutorialArrow = UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject;
        Transform arrowTransform = tutorialArrow.transform;
        ChangeLayersRecursively(arrowTransform, "Default");
        arrowTransform.position = _buttonView.transform.position;
        Vector3 position = arrowTransform.position;
        position.z = arrowTransform.position.z - 1;
        arrowTransform.position = position;
        position = arrowTransform.position;
        position.y = arrowTransform.position.y + 60;
        arrowTransform.position = position;
        arrowTransform.localScale = Vector3.one * 0.5f;
        arrowTransform.parent = _buttonView.transform;
    }
    
    /// <summary>
    /// Sets the named layer on every descendant of trans, but not on trans itself.
    /// </summary>
    private void ChangeLayersRecursively (Transform trans, string name)
    {
	    foreach(object i in trans){
		    ((Transform)i).gameObject.layer = LayerMask.NameToLayer(name);
		    ChangeLayersRecursively((Transform)i, name);
	    }
    }

    /// <summary>
    /// Destroys the whole button view, including any tutorial arrow parented to it.
    /// </summary>
    public virtual void Destory (){
        GameObject.Destroy( _buttonView );
    }
}
