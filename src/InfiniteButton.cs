/*
 * Represents one buff choice as a rectangular button. The constructor fills a localized title with
 * the buff's ratio. Activation resumes the paused level, then either applies the buff or opens the
 * store break. Finally it destroys the dialog object that MonoInfiniteDialog names
 * "InfiniteDialog".
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
public class InfiniteButton:SimpleRectButtonBase{

	private static int _WIDTH=120;
	
	private static int _HEIGHT=120;

	private InfiniteBuffMeta _buffMeta;

	public InfiniteButton(Transform buttonView,InfiniteBuffMeta buffMeta):base(buttonView.Find("ButtonUp"), buttonView.Find("ButtonDown"),_WIDTH,_HEIGHT)
	{
		_buffMeta=buffMeta;
		string title=LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SELECT_BUFF_TITLE_TEXT_ID+buffMeta.GetBuffType());
		Regex regex=null;

		// The "#1%" pattern must be replaced before "#1", since "#1" also matches inside "#1%";
		// for example, a ratio of 0.25 becomes "25%".
		regex=new Regex("#1%");
		if (regex.IsMatch(title))
		{
			title=regex.Replace(title,string.Empty+buffMeta.GetRatio()*100+"%");
		}

		regex=new Regex("#1");
		if (regex.IsMatch(title))
		{
			// The ratio is cast to int here, so a ratio of 3.7 appears as "3".
			title=regex.Replace(title,string.Empty+((int)buffMeta.GetRatio()));
		}
		
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(buttonView.Find("ButtonText"),title);
		buttonView.Find("ButtonDown").renderer.material.SetColor("_Emission",new Color(1,1,1,1));
	}

	public override void OnActiveHandler()
	{
		// The UI resumes before the level itself leaves the pause that MonoInfiniteDialog.Start
		// set up.
		MonoBasicLevel.levelManager.GetInLevelUIManager().ResumeFromInfinite();
		MonoBasicLevel.levelManager.LevelToResume();
		
		// Life buffs are recorded without calling BuffTakeEffects. The store buff only moves the
		// level to its store break. Any other type throws before the dialog is destroyed.
		if(_buffMeta.GetBuffType()==InfiniteBuffMeta.HP_BUFF_TYPE)
		{			
			MonoBasicLevel.levelManager.GetPlayer().AddInfiniteBuff(_buffMeta.GetBuffType(),
					_buffMeta.GetRatio());
			
			MonoBasicLevel.levelManager.GetPlayer().BuffTakeEffects(false);
		}
		else if(_buffMeta.GetBuffType()==InfiniteBuffMeta.AMMO_BUFF_TYPE)
		{
			MonoBasicLevel.levelManager.GetPlayer().AddInfiniteBuff(_buffMeta.GetBuffType(),
					_buffMeta.GetRatio());
			
			MonoBasicLevel.levelManager.GetPlayer().BuffTakeEffects(false);
		}  
		else if(_buffMeta.GetBuffType()==InfiniteBuffMeta.ATK_BUFF_TYPE)
		{
			MonoBasicLevel.levelManager.GetPlayer().AddInfiniteBuff(_buffMeta.GetBuffType(),
					_buffMeta.GetRatio());
			
			MonoBasicLevel.levelManager.GetPlayer().BuffTakeEffects(false);
		}
		else if(_buffMeta.GetBuffType()==InfiniteBuffMeta.LIFE_BUFF_TYPE)
		{
			MonoBasicLevel.levelManager.GetPlayer().AddInfiniteBuff(_buffMeta.GetBuffType(),
					_buffMeta.GetRatio());
		}
		else if(_buffMeta.GetBuffType()==InfiniteBuffMeta.STORE_BUFF_TYPE)
		{
			MonoBasicLevel.levelManager.LevelToStoreBreak();
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION); 
		}

		MonoBehaviour.Destroy(GameObject.Find("InfiniteDialog"));
	}

	public override void OnDownHandler()
	{
		MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
