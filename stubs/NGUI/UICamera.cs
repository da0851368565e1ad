// Stand-in of NGUI's UICamera: there is no pointer or raycast here; the touch state is kept, and
// SendClick/SendPress/SendDrag deliver a click, press or drag to an object the way a real touch would
// (global delegates, then OnPress/OnClick through SendMessage).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	/// <summary>One pointer: its screen position and id.</summary>
	public class MouseOrTouch
	{
		public int touchID = 0;
		public Vector2 pos;
		public GameObject pressed;
		public GameObject current;
	}

	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);
	public delegate void OnScreenResize ();

	/// <summary>Every enabled UI camera.</summary>
	public static BetterList<UICamera> list = new BetterList<UICamera>();

	public static VoidDelegate onClick;
	public static BoolDelegate onPress;
	public static OnScreenResize onScreenResize;

	public static Camera currentCamera = null;
	public static MouseOrTouch currentTouch = null;
	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	static readonly MouseOrTouch mMouse = new MouseOrTouch();
	static readonly System.Collections.Generic.Dictionary<int, MouseOrTouch> mTouches = new System.Collections.Generic.Dictionary<int, MouseOrTouch>();

	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;

	Camera mCam;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	/// <summary>The first UI camera's camera.</summary>
	public static Camera mainCamera
	{
		get { return list.size > 0 ? list[0].cachedCamera : null; }
	}

	public static bool IsHighlighted (GameObject go) { return go != null && hoveredObject == go; }

	/// <summary>The state of a touch (mouse ids are negative), created on first use.</summary>
	public static MouseOrTouch GetTouch (int id)
	{
		if (id < 0) return mMouse;
		MouseOrTouch touch;
		if (!mTouches.TryGetValue(id, out touch))
		{
			touch = new MouseOrTouch();
			touch.touchID = id;
			mTouches[id] = touch;
		}
		return touch;
	}

	/// <summary>Sends a message to the object, as a touch on it does.</summary>
	public static void Notify (GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Presses or releases the object: UICamera.onPress, then OnPress(bool) on it.</summary>
	public static void SendPress (GameObject go, bool pressed)
	{
		if (go == null) return;
		BeginTouch(go);
		if (pressed) currentTouch.pressed = go;
		if (onPress != null) onPress(go, pressed);
		Notify(go, "OnPress", pressed);
		if (!pressed) currentTouch.pressed = null;
		currentTouch = null;
	}

	/// <summary>A whole click on the object: press, release, UICamera.onClick, then OnClick on it.</summary>
	public static void SendClick (GameObject go)
	{
		// A touch reaches an object only through its collider: one whose collider is off (a greyed button) gets no click.
		Collider collider = go != null ? go.GetComponent<Collider>() : null;
		if (go == null || (collider != null && !collider.enabled)) return;
		SendPress(go, true);
		SendPress(go, false);
		BeginTouch(go);
		if (onClick != null) onClick(go);
		Notify(go, "OnClick", null);
		currentTouch = null;
	}

	/// <summary>A touch that the object takes, pressed at one world point, dragged to another and let go there:
	/// OnPress(true), OnDragStart, OnDrag, OnDragEnd, OnPress(false), with currentTouch at the touch's screen point.</summary>
	public static void SendDrag (GameObject go, Vector3 from, Vector3 to)
	{
		if (go == null) return;
		BeginTouch(go);
		MoveTouch(from);
		currentTouch.pressed = go;
		if (onPress != null) onPress(go, true);
		Notify(go, "OnPress", true);
		Notify(go, "OnDragStart", null);
		Vector2 start = currentTouch.pos;
		MoveTouch(to);
		Notify(go, "OnDrag", currentTouch.pos - start);
		Notify(go, "OnDragEnd", null);
		if (onPress != null) onPress(go, false);
		Notify(go, "OnPress", false);
		currentTouch.pressed = null;
		currentTouch = null;
	}

	/// <summary>The touch (and the mouse) at the screen point of a world point.</summary>
	static void MoveTouch (Vector3 world)
	{
		if (currentCamera == null) return;
		Vector3 sp = currentCamera.WorldToScreenPoint(world);
		currentTouch.pos = new Vector2(sp.x, sp.y);
		lastTouchPosition = currentTouch.pos;
		Input.mousePosition = new Vector3(sp.x, sp.y, 0f);
	}

	static void BeginTouch (GameObject go)
	{
		currentTouch = mMouse;
		currentTouch.touchID = -1;
		currentTouch.current = go;
		hoveredObject = go;
		currentScheme = ControlScheme.Mouse;
		if (currentCamera == null) currentCamera = mainCamera;
		lastWorldPosition = go.transform.position;
		// The mouse clicked where the object is.
		MoveTouch(lastWorldPosition);
	}

	void OnEnable ()
	{
		list.Add(this);
		if (currentCamera == null) currentCamera = cachedCamera;
	}

	void OnDisable ()
	{
		list.Remove(this);
		if (currentCamera == mCam && mCam != null) currentCamera = mainCamera;
	}
}
