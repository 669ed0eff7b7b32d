/*
 * MonoBehaviour host that builds a LobbyToMapButton from its own transform in Start and drives it
 * every Update afterwards.
 */
using UnityEngine;

[System.Serializable]
public class MonoLobbyToMapButton : MonoBehaviour
{
	private LobbyToMapButton _mapButton;
	
	public virtual void Start()
	{
		_mapButton = new LobbyToMapButton(transform);
	}

	public virtual void Update()
	{
		if (_mapButton != null)
			_mapButton.Core();
	}

	public virtual LobbyToMapButton GetLobbyToMapButton()
	{
		return _mapButton;
	}

}
