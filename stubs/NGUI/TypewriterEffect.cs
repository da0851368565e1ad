// Stand-in of NGUI's TypewriterEffect: reveals the text of the label on the same object a few characters
// per second (markup tags at once), then calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	/// <summary>The effect whose onFinished is being called.</summary>
	public static TypewriterEffect current;

	public int charsPerSecond = 20;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset = 0;
	float mDelta = 0f;
	bool mReset = true;
	bool mActive = false;

	public bool isActive { get { return mActive; } }

	/// <summary>Starts typing the label's text again from its first character.</summary>
	public void ResetToBeginning ()
	{
		Finish();
		mReset = true;
		mActive = true;
	}

	/// <summary>Shows the whole text at once and calls onFinished.</summary>
	public void Finish ()
	{
		if (!mActive) return;
		mActive = false;
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (!mReset && mLabel != null) mLabel.text = mFullText;
		mReset = false;
		current = this;
		EventDelegate.Execute(onFinished);
		current = null;
	}

	void OnEnable ()
	{
		mReset = true;
		mActive = true;
	}

	void Update ()
	{
		if (!mActive) return;
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		if (mReset)
		{
			mReset = false;
			mFullText = mLabel.text;
			mCurrentOffset = 0;
			mDelta = 0f;
			mLabel.text = "";
		}

		mDelta += Time.deltaTime;
		float rate = 1f / Mathf.Max(1, charsPerSecond);
		bool changed = false;
		while (mDelta >= rate && mCurrentOffset < mFullText.Length)
		{
			mDelta -= rate;
			int sub = 0;
			bool bold = false, italic = false, underline = false, strike = false, ignoreColor = false;
			while (mCurrentOffset < mFullText.Length && NGUIText.ParseSymbol(mFullText, ref mCurrentOffset, null, false,
				ref sub, ref bold, ref italic, ref underline, ref strike, ref ignoreColor)) { }
			if (mCurrentOffset < mFullText.Length) ++mCurrentOffset;
			changed = true;
		}
		if (changed) mLabel.text = mFullText.Substring(0, mCurrentOffset);
		if (mCurrentOffset >= mFullText.Length) Finish();
	}
}
