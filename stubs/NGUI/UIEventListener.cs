// Stand-in of NGUI's UIEventListener: holds the delegates of one object and calls them when UICamera
// sends it OnClick, OnPress, OnSelect, OnDragStart, OnDrag or OnDragEnd.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);
	public delegate void VectorDelegate (GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;

	void OnClick () { if (onClick != null) onClick(gameObject); }

	void OnPress (bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	void OnSelect (bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

	void OnDragStart () { if (onDragStart != null) onDragStart(gameObject); }

	void OnDrag (Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	void OnDragEnd () { if (onDragEnd != null) onDragEnd(gameObject); }

	/// <summary>The listener of the object, added when it has none yet.</summary>
	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
