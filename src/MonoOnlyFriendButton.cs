/*
 * Builds an OnlyFriendButton on this object in Start and runs its Core every frame once it exists.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoOnlyFriendButton : MonoBehaviour {
	private OnlyFriendButton _onlyFriendButton;

	public virtual void Start() {
		_onlyFriendButton = new OnlyFriendButton(transform);
	}

	public virtual void Update() {
		if(_onlyFriendButton != null)
			_onlyFriendButton.Core();
	}

	public virtual OnlyFriendButton GetOnlyFriendButton() {
		return _onlyFriendButton;
	}
}
