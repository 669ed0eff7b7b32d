// Stand-in for small UnityEngine types: LayerMask (layer names to numbers) and SendMessageOptions.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		static int s_nextUserLayer = 8;

		/// <summary>Built-in layers keep Unity's numbers; each other name gets the next user layer (8..31), -1 after that.</summary>
		public static int NameToLayer(string layerName)
		{
			if (layerName == null) return -1;
			lock (s_layers)
			{
				int layer;
				if (s_layers.TryGetValue(layerName, out layer)) return layer;
				if (s_nextUserLayer > 31) return -1;
				layer = s_nextUserLayer++;
				s_layers[layerName] = layer;
				return layer;
			}
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
