/*
 * MonoBehaviour host that builds a FriendToMapButton on its own transform in Start and drives it
 * from Update. GetMapButton returns null until Start has run.
 */
using UnityEngine;

[System.Serializable]
public class MonoFriendToMapButton : MonoBehaviour
{
    # region INIT
    public virtual void Start()
    {
        _mapButton = new FriendToMapButton(transform);
    }
    # endregion

    # region UPDATE
    public virtual void Update()
    {
        _mapButton.Core();
    }
    # endregion

    # region PROPERTY
    public virtual FriendToMapButton GetMapButton()
    {
        return _mapButton;
    }
    # endregion

    # region MEMBER
    private FriendToMapButton _mapButton;
    # endregion
}
