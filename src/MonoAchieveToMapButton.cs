/*
 * Creates the map button from this object's transform in Start and runs it each frame. Until Start
 * has run, Update does nothing and GetAchieveToMapButton returns null.
 */
using UnityEngine;

[System.Serializable]
public class MonoAchieveToMapButton : MonoBehaviour{
	AchieveToMapButton _mapButton;

	public MonoAchieveToMapButton(){
	}
	
	public virtual void Start()
	{
		_mapButton = new AchieveToMapButton(transform);
	}

	public virtual void Update(){
		if(_mapButton != null)
			_mapButton.Core();
	}

	public virtual AchieveToMapButton GetAchieveToMapButton(){
		return _mapButton;
	}
}
