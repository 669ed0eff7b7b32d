// Stand-in for a callable type that the UnityScript compiler generated (and a decompiler kept by its
// generated name): CompilerGenerated.el wraps a function taking the host list, as the game passes
// MonoLobbyRoomScroller.RefreshServerListCallback(List<HostData>) where a Boo.Lang.ICallable is
// expected (MonoLobbyNetworkManager calls it with new object[]{ List<HostData> }).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CompilerGenerated
{
	public sealed class el : Boo.Lang.ICallable
	{
		private readonly Action<List<HostData>> function;

		public el(Action<List<HostData>> function)
		{
			this.function = function;
		}

		public object Call(object[] args)
		{
			function(args != null && args.Length > 0 ? (List<HostData>)args[0] : null);
			return null;
		}
	}
}
