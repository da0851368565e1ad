// Stand-in of NGUI's UITweener: moves a value from `from` to `to` over `duration` seconds on the frame
// loop (Update, Time.deltaTime), then calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	/// <summary>The tween whose onFinished is being called.</summary>
	public static UITweener current;

	public Method method = Method.Linear;

	public Style style = Style.Once;

	/// <summary>Seconds to wait before the tween starts moving.</summary>
	public float delay = 0f;

	public float duration = 1f;

	/// <summary>UIPlayTween plays the tweens of its group only.</summary>
	public int tweenGroup = 0;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mFactor = 0f;
	float mDirection = 1f;

	/// <summary>How far along the tween is, 0 at `from` and 1 at `to`.</summary>
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected virtual void Update ()
	{
		float delta = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? delta / duration : 1000f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finished();
		}
		else Sample(mFactor, false);
	}

	void Finished ()
	{
		if (current != null) return;
		current = this;
		List<EventDelegate> calls = new List<EventDelegate>(onFinished);
		for (int i = 0; i < calls.Count; ++i)
		{
			EventDelegate del = calls[i];
			if (del == null) continue;
			del.Execute();
			if (del.oneShot) onFinished.Remove(del);
		}
		current = null;
	}

	/// <summary>Applies the value at that point of the tween.</summary>
	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate (float factor, bool isFinished);

	public void Play () { Play(true); }

	public void PlayForward () { Play(true); }

	public void PlayReverse () { Play(false); }

	/// <summary>Runs the tween towards `to` (forward) or back towards `from`.</summary>
	public void Play (bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Puts the tween back at its start (from, or to when playing in reverse) and restarts its delay.</summary>
	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void SetOnFinished (EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void SetOnFinished (EventDelegate del) { EventDelegate.Set(onFinished, del); }

	public void AddOnFinished (EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	public void AddOnFinished (EventDelegate del) { EventDelegate.Add(onFinished, del); }

	public void RemoveOnFinished (EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	/// <summary>The tween of that type on the object (added when missing), restarted from its beginning.</summary>
	public static T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
