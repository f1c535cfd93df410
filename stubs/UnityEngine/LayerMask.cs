// Stand-in for Unity's UnityEngine.LayerMask: a bit mask of layers, and the project's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers. There are no project settings here, so a name not yet known
		// takes the next free user layer (8 to 31) the first time it is asked for; every caller
		// asking for that name then gets the same number.
		static readonly List<string> names = new List<string>
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
		};

		public int value;

		public static int NameToLayer(string layerName)
		{
			int layer = names.IndexOf(layerName);
			if (layer < 0 && names.Count < 32)
			{
				names.Add(layerName);
				layer = names.Count - 1;
			}
			return layer;
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.value = intVal;
			return mask;
		}
	}
}
