/*
 * Unity component that builds a MapButton from its own transform in Start and runs it each frame
 * once the store tutorial is passed.
 */
using UnityEngine;

public class MonoMapButton : MonoBehaviour
{
	private MapButton _mapButton;
	
	public virtual void Start()
	{
		_mapButton			= new MapButton( transform );
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		int		storeStatus		= MonoStoreTab.TUTORIAL_STATUS;
		
		if( storeStatus == MonoStoreTab.TUTORIAL_PASS )
		{
			_mapButton.Core();
		}
		
	}
	
	public virtual MapButton GetMapButton()
	{
		return _mapButton;
	}
}
