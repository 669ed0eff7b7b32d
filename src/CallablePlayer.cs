using System;
using UnityEngine;

/// <summary>
/// Boo's ICallable around a method taking one NetworkPlayer (a peer that joined or left): Call
/// passes its first argument and returns null.
/// </summary>
[Serializable]
public class CallablePlayer : Boo.Lang.ICallable
{
	private Action<NetworkPlayer> _method;

	public CallablePlayer(Action<NetworkPlayer> method)
	{
		_method = method;
	}

	public virtual object Call(object[] args)
	{
		_method((NetworkPlayer)args[0]);
		return null;
	}
}
