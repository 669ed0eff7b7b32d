/*
 * Static helpers that show, hide and test for one loading wheel. They find it by
 * "LoadingWheel(Clone)", the name Unity gives an instance of the prefab. Show creates a wheel only
 * when none is found, so repeated calls don't stack wheels, and Hide does nothing when there is
 * none.
 */
using UnityEngine;

[System.Serializable]
public class LoadingWheel {

	public LoadingWheel(){
	}
	
	public static void Show(){
		if(!GameObject.Find("LoadingWheel(Clone)"))
			Object.Instantiate(Resources.Load(CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH) as GameObject);
	}
	
	public static void Hide(){
		GameObject tempGameObject = GameObject.Find("LoadingWheel(Clone)");
		if(tempGameObject != null)
			Object.Destroy(tempGameObject);
	}
	
	public static bool IsShow(){
		return GameObject.Find("LoadingWheel(Clone)") != null;
	}
}
