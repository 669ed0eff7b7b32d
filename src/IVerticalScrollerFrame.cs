/*
 * Contract giving a frame's string ID, its Transform and an integer height interval.
 */
using UnityEngine;

public interface IVerticalScrollerFrame 
{
    string GetScrollerFrameID();

    Transform GetTransform();

    int GetHeightInterval();
}
