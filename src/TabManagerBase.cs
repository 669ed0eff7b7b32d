/// <summary>
/// Forwards Core and GizmosCore to each tab in a fixed-count array and tracks one active tab ID;
/// SetTabs must supply at least tabNum tabs before any other call.
/// </summary>
[System.Serializable]
public class TabManagerBase
{
    protected int _tabNum;
    protected SingleTabBase[] _tabList;
    protected int _activeTabID;

    public TabManagerBase(int tabNum)
    {
        _tabNum = tabNum;
        // Reports tab 0 as active, although no tab has been told so yet.
        _activeTabID = 0;
    }
	
    public virtual void SetTabs(SingleTabBase[] tabList)
    {
        _tabList = tabList;
    }

    public virtual void Core()
    {
        for(var i = 0; i < _tabNum; i ++)
        {
            _tabList[i].Core();
        }
    }

    public virtual void GizmosCore()
    {
        for(var i = 0; i < _tabNum; i ++)
        {
            _tabList[i].GizmosCore();
        }
    }
	
    /// <summary>
    /// An out-of-range ID is still stored; with three tabs and ID 5, every tab gets SetInActive.
    /// </summary>
    public virtual void SetActive(int tabID)
    {
        _activeTabID = tabID;
        for(var i = 0; i < _tabNum; i ++)
        {
            if(i != tabID)
            {
                _tabList[i].SetInActive();
            }
            else
            {
                _tabList[i].SetActive();
            }
        }
    }

    public virtual int GetActiveTabID()
    {
        return _activeTabID;
    }
}
