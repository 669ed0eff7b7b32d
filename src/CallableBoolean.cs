using System;

/// <summary>
/// Boo's ICallable around a method taking one bool (a success flag): Call passes its first
/// argument and returns null.
/// </summary>
[Serializable]
public class CallableBoolean : Boo.Lang.ICallable
{
	private Action<bool> _method;

	public CallableBoolean(Action<bool> method)
	{
		_method = method;
	}

	public virtual object Call(object[] args)
	{
		_method(Convert.ToBoolean(args[0]));
		return null;
	}
}
