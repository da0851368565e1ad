// Stand-in of the Unity engine (UnityEngine): what a prefab file holds (no engine type of its own). The stand-in reads
// no prefab files, so the player's part may give a blank prefab the scripts and child objects its file would hold.
using System;

namespace UnityEngine
{
	public static class PrefabContent
	{
		// Called with each blank prefab made from a bundle or Resources, and the path it was asked by.
		public static Action<GameObject, string> fill;

		internal static void Fill(GameObject prefab, string path)
		{
			if (fill != null) fill(prefab, path);
		}

		// A child object of a prefab: part of the asset, its scripts wake only in the instances.
		public static GameObject NewChild(GameObject prefab, string name)
		{
			GameObject child = new GameObject(name, true);
			child.transform.SetParent(prefab.transform, false);
			return child;
		}
	}
}
