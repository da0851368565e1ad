// Stand-in of NGUI's UIToggle: an on/off state (one per group) that calls onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange is being called.</summary>
	public static UIToggle current;

	/// <summary>Toggles sharing a non-zero group are exclusive.</summary>
	public int group = 0;

	/// <summary>Shown (alpha 1) while the toggle is on.</summary>
	public UIWidget activeSprite;

	public bool startsActive = false;

	/// <summary>Whether the last toggle of a group may be switched off.</summary>
	public bool optionCanBeNone = false;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		// A toggle of a group is not switched off through its value (a click) unless the group may be left empty.
		set { if (!mStarted || group == 0 || value || optionCanBeNone) Set(value); }
	}

	void OnEnable () { list.Add(this); }

	void OnDisable () { list.Remove(this); }

	void Start ()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick ()
	{
		if (enabled && isColliderEnabled) value = !value;
	}

	bool isColliderEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
	}

	public void Set (bool value, bool notify = true)
	{
		if (!mStarted)
		{
			mIsActive = value;
			startsActive = value;
			if (activeSprite != null) activeSprite.alpha = value ? 1f : 0f;
			return;
		}
		if (mIsActive == value) return;

		mIsActive = value;
		if (activeSprite != null) activeSprite.alpha = value ? 1f : 0f;

		// Switching one on switches the others of the group off.
		if (value && group != 0)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				UIToggle t = list[i];
				if (t != this && t.group == group && t.mIsActive) t.Set(false, notify);
			}
		}

		if (notify && current == null)
		{
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}
