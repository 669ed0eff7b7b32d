/*
 * Creates one slot tab per catch slot, all sharing a TabManagerBase that tracks the active tab,
 * and places the tab row for the screen mode. Other code drives equipping through WaitToEquip,
 * IsWaiting and StopToEquip, each of which visits every tab, while Update runs the manager each
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoPossiveSlotTabs : MonoBehaviour
{
    //----------------------------
    //  INPUT OBJECTS
    //----------------------------
    public GameObject possiveSlotView;

    //----------------------------
    //  INTERNAL OBJECTS
    //----------------------------
    private GameObject[] _possiveIcons;
    private TabManagerBase _tabManager;
    private PossiveSlotTab[] _tabList;

    public virtual void Awake()
    {
        // The manager is built first because each tab receives it in its constructor.
        _tabManager = new TabManagerBase(PossiveGeneralLogicData.POSSIVE_CATCH_NUM);
        // Same layout as the scroller's icon array: indexed by passive ID from 1, with slot 0 left
        // null.
        _possiveIcons = new GameObject[PossiveGeneralLogicData.POSSIVE_NUM + 1];

        for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; ++i)
        {
            _possiveIcons[i] = Resources.Load(PossiveGeneralLogicData.POSSIVE_ICON_RESOURCES_PATH[i]) as GameObject;
        }

        _tabList = new PossiveSlotTab[PossiveGeneralLogicData.POSSIVE_CATCH_NUM];
        for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_CATCH_NUM; ++i)
        {
            GameObject possive_slot_view;
            possive_slot_view = UnityEngine.Object.Instantiate(possiveSlotView) as GameObject;
            possive_slot_view.transform.parent = transform;

            _tabList[i] = new PossiveSlotTab(possive_slot_view, i, _tabManager, _possiveIcons);
        }
        // The manager gets the array only after every tab exists.
        _tabManager.SetTabs(_tabList);

        // Every tab starts out not waiting to equip.
        StopToEquip();

        //SCREEN
        if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
        {
			// X and y are set separately, and z is kept. Every mode other than iPad, iPhone 5
			// included, uses the 3:2 slot position.
			transform.position = new Vector3(
                CommonMenuUIData.SLOT_POSITION_X_4_3, transform.position.y, transform.position.z);
            transform.position = new Vector3(
                transform.position.x, CommonMenuUIData.SLOT_POSITION_Y_4_3, transform.position.z);
        }
        else
        {
			transform.position = new Vector3(
                CommonMenuUIData.SLOT_POSITION_X_3_2, transform.position.y, transform.position.z);
            transform.position = new Vector3(
                transform.position.x, CommonMenuUIData.SLOT_POSITION_Y_3_2, transform.position.z);
        }
    }

    /// <summary>
    /// Unity does not call a method by this name on its own, so a caller must invoke it to release
    /// the tabs.
    /// </summary>
    public virtual void Destroy()
    {
        for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_CATCH_NUM; ++i)
        {
            _tabList[i].Destroy();
        }
    }

    public virtual void Start()
    {
        // Start runs one Update so the manager acts before the first frame.
        Update();
    }

    public virtual void Update()
    {
        _tabManager.Core();
    }

    //Interface
    public virtual void WaitToEquip(int possiveID)
    {
        for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_CATCH_NUM; ++i)
        {
            _tabList[i].WaitToEquip(possiveID);
        }
    }

    public virtual bool IsWaiting()
    {
        // Returns true as soon as any tab is waiting, and false when none is.
        for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_CATCH_NUM; ++i)
        {
            if (_tabList[i].IsWaiting())
            {
                return true;
            }
        }
        return false;
    }

    public virtual void StopToEquip()
    {
        for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_CATCH_NUM; ++i)
        {
            _tabList[i].StopToEquip();
        }
    }

    public virtual int GetActiveTabID()
    {
        return _tabManager.GetActiveTabID();
    }

    public virtual void SetActiveTabID(int id)
    {
        _tabManager.SetActive(id);
    }
}
