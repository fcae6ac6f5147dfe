// Stand-in for UnityEngine.LayerMask: Unity's built-in layers, plus the project's own layers, which live in its settings (not here): each other name gets the next free user layer (8-31) the first time it is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> layerNames = new List<string>
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
		};

		int mask;

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = layerNames.IndexOf(layerName);
			if (i >= 0) return i;
			if (layerNames.Count >= 32) return -1;
			layerNames.Add(layerName);
			return layerNames.Count - 1;
		}

		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null) throw new ArgumentNullException("layerNames");
			int result = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer != -1) result |= 1 << layer;
			}
			return result;
		}
	}
}
