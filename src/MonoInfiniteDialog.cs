/*
 * Attaches to the buff-selection dialog object. Awake renames it "InfiniteDialog" so that
 * InfiniteButton can find and destroy it, and Start pauses the UI and the level. SetBuff creates
 * one InfiniteButton per buff from a type-specific prefab and lays them out in a row, and Update
 * drives each button every frame. SetBuff has to run before the first Update, since _buttonList is
 * only created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MonoInfiniteDialog:MonoBehaviour{

	private List<InfiniteBuffMeta> _buffList;

	private List<InfiniteButton> _buttonList;

	/// <summary>
	/// SetBuff and Update both loop over this many entries, so SetBuff reads the first three buffs
	/// of the given list.
	/// </summary>
	private static int BUFF_NUMBER=3;

	public virtual void Awake ()
	{
		this.gameObject.name="InfiniteDialog";
		
		CommonMenuUIData.SetupStoreFrameTitleFrontText(
			this.transform.Find("TitleText"),CommonMenuUIData.SELECT_BUFF_TITLE_TEXT_ID
			);
	}

	public virtual void Start ()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().PauseForInfinite();
		
		MonoBasicLevel.levelManager.LevelToPause();
	}

	public virtual void Update ()
	{
		for(int i=0;i<BUFF_NUMBER;i++)
		{
			_buttonList[i].Core();	
		}
	}

	public virtual void SetBuff (List<InfiniteBuffMeta> buffList)
	{
		_buffList=buffList;
		
		_buttonList=new List<InfiniteButton>();
		
		for(int i=0;i<BUFF_NUMBER;i++)
		{
			Transform buttonView=null;
			
			if(buffList[i].GetBuffType()==InfiniteBuffMeta.HP_BUFF_TYPE)
			{
				buttonView=((GameObject)Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteHPButton",typeof(GameObject)))).transform;
			}
			else if(buffList[i].GetBuffType()==InfiniteBuffMeta.AMMO_BUFF_TYPE)
			{
				buttonView=((GameObject)Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteAmmoButton",typeof(GameObject)))).transform;
			}
			else if(buffList[i].GetBuffType()==InfiniteBuffMeta.ATK_BUFF_TYPE)
			{
				buttonView=((GameObject)Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteAtkButton",typeof(GameObject)))).transform;
			}
			else if(buffList[i].GetBuffType()==InfiniteBuffMeta.LIFE_BUFF_TYPE)
			{
				buttonView=((GameObject)Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteLifeButton",typeof(GameObject)))).transform;
			}
			else if(buffList[i].GetBuffType()==InfiniteBuffMeta.STORE_BUFF_TYPE)
			{
				buttonView=((GameObject)Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteStoreButton",typeof(GameObject)))).transform;
			}

			_buttonList.Add(new InfiniteButton(buttonView,buffList[i]));	
			
			// Buttons are placed left to right by index, at x -220, 0 and 220.
			if(i==0)
			{
				buttonView.position=new Vector3(-220,15,-1);
			}
			else if(i==1)
			{
				buttonView.position=new Vector3(0,15,-1);
			}
			else
			{
				buttonView.position=new Vector3(220,15,-1);
			}
			
			
			// Parenting the buttons to the dialog means they are destroyed with it when
			// InfiniteButton destroys the dialog.
			buttonView.parent=this.transform;
		}
		
	}
}
