/*
 * Upgrade button for one store weapon: on activation it hides the WeaponScroller dialog and then
 * shows the upgrade dialog for its weapon, and when pressed it plays the UI click sound. It runs
 * the tutorial stage that follows the equip button's, through the static
 * MonoStoreTab.TUTORIAL_STATUS. While the status is step 5 and the weapon is SHOTGUN_C, each Core
 * call keeps one named arrow above the button and a background flash running. Activating that
 * button sets step 6 and removes both the flash and the arrow.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponUpgradeButton : SimpleRectButtonBase{
   private static int _WIDTH = 233;
   private static int _HEIGHT = 100;
   
   /// <summary>
   /// Weapon whose upgrade dialog this button opens; also checked against SHOTGUN_C for the
   /// tutorial.
   /// </summary>
   private int _weaponID;
   
   public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f , 1.0f , 1.0f , 1.0f);
   public static float BUTTON_BG_FLASH_UP_TIME = 0.45f;
   public static float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;
   public static float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
   public static int BUTTON_BG_FLASH_TIMES = 9999;
   
   /// <summary>
   /// Stays null until ShowTutorial starts a flash, which only happens on the SHOTGUN_C button.
   /// </summary>
   private Flasher _bgFlasher;
   
   public WeaponUpgradeButton(Transform buttonView , int weaponID) : base(buttonView.Find("DialogButtonUp") , buttonView.Find("DialogButtonDown") , _WIDTH , _HEIGHT){
      CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText") , CommonMenuUIData.UPGRADE_BUTTON_TEXT_ID);
      _weaponID = weaponID;
      _bgFlasher = null;
   }
   
   public override void Core ()
   {
      base.Core ();
      
      int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
      if(tutorialStatus == MonoStoreTab.TUTORIAL_STEP_5 && _weaponID == WeaponGeneralLogicData.SHOTGUN_C){
         ShowTutorial();
      }
   }
   
   public override void OnActiveHandler ()
   {      
      ((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).HideDialog();
      
      ((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).ShowUpgradeDialog(_weaponID);
      
      int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
      if(tutorialStatus != MonoStoreTab.TUTORIAL_PASS){
         // At step 5 the cleanup runs whichever weapon is activated, but only SHOTGUN_C advances
         // the status. For any other weapon the flash is null, so only the shared arrow is
         // destroyed, and the SHOTGUN_C button's next Core call creates it again.
         if(tutorialStatus == MonoStoreTab.TUTORIAL_STEP_5){
            if(_weaponID == WeaponGeneralLogicData.SHOTGUN_C)
               MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_6;
            
            // Resetting and restoring the shader is needed only when ShowTutorial swapped it.
            if(_bgFlasher != null){
               _bgFlasher.Reset();
               _buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
            }
            if(GameObject.Find("TutorialArrow")){
               GameObject.Destroy( GameObject.Find("TutorialArrow") );
            }
            _bgFlasher = null;
         }
      }
   }
   
   public override void OnDownHandler (){
      base.OnDownHandler ();
      
      //AudioData.UI_CLICK_SOUND_ID = "UI_Click"; (the id is an int: the click sound is already its default)
      ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_CLICK_SOUND_ID );
   }
   
   private void ShowTutorial(){
      // The name lookup and the name set below together keep a single arrow alive across repeated
      // Core calls.
      if(!GameObject.Find("TutorialArrow")){
         Transform arrow = ((GameObject)GameObject.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
         arrow.name = "TutorialArrow";
         arrow.position = _buttonUp.transform.position;
         // Example: a button at (x, 100, 0) gets an arrow at (x, 134, -1), scaled to 0.75.
         Vector3 arrowPosition = arrow.position;
         arrowPosition.z = -1;
         arrowPosition.y += 34;
         arrow.position = arrowPosition;
         arrow.localScale = Vector3.one * 0.75f;         
      }
      
      // The first call sets the colour-effect shader and starts the flash with the large count;
      // later calls only advance it.
      if(_bgFlasher != null){
         _bgFlasher.Core();
      }else{
         _buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
         _bgFlasher = new Flasher(_buttonUp.renderer , BUTTON_BG_FLASH_COLOR , BUTTON_BG_FLASH_UP_TIME , BUTTON_BG_FLASH_HOLD_TIME , BUTTON_BG_FLASH_DOWN_TIME , Flasher.EMISSION);
         _bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
      }
   }
}
