// Stand-in of NGUI's NGUITools: the game-object helpers the UI code calls.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Tells every widget under the object that its parent may have changed.</summary>
	public static void MarkParentAsChanged (GameObject go)
	{
		if (go == null) return;
		UIRect[] rects = go.GetComponentsInChildren<UIRect>(true);
		for (int i = 0; i < rects.Length; ++i) rects[i].ParentHasChanged();
	}

	public static void SetLayer (GameObject go, int layer)
	{
		if (go == null) return;
		go.layer = layer;
		SetChildLayer(go.transform, layer);
	}

	public static void SetChildLayer (Transform t, int layer)
	{
		if (t == null) return;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}

	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T> (Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T AddMissingComponent<T> (this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>The UI camera drawing that layer, else the main camera.</summary>
	public static Camera FindCameraForLayer (int layer)
	{
		for (int i = 0; i < UICamera.list.size; ++i)
		{
			Camera cam = UICamera.list[i].cachedCamera;
			if (cam != null && cam.gameObject.layer == layer) return cam;
		}
		return Camera.main;
	}
}
