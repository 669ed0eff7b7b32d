using System;
using UnityEngine;

/// <summary>
/// Boo's ICallable around a method, as UnityScript passed functions as callables: Call hands the
/// arguments to the method in order and returns null. One constructor for each kind of callback the
/// game passes (no arguments, a purchase result, a store transaction, an order serial, a connect
/// result).
/// </summary>
[Serializable]
public class Callable : Boo.Lang.ICallable
{
	private Action<object[]> _call;

	public Callable(Action method)
	{
		_call = args => method();
	}

	public Callable(Action<bool, bool> method)
	{
		_call = args => method(Convert.ToBoolean(args[0]), Convert.ToBoolean(args[1]));
	}

	public Callable(Action<string> method)
	{
		_call = args => method((string)args[0]);
	}

	public Callable(Action<StoreKitTransaction> method)
	{
		_call = args => method((StoreKitTransaction)args[0]);
	}

	public Callable(Action<HostData, bool> method)
	{
		_call = args => method((HostData)args[0], Convert.ToBoolean(args[1]));
	}

	public virtual object Call(object[] args)
	{
		_call(args);
		return null;
	}
}
