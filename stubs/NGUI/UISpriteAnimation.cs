// Stand-in of NGUI's UISpriteAnimation: steps the sprite name of the sprite on the same object through its
// frames at framesPerSecond.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;

	public bool loop = true;

	/// <summary>Frame names, in order.</summary>
	public List<string> frames = new List<string>();

	UISprite mSprite;
	float mDelta = 0f;
	int mIndex = 0;
	bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	public void Play () { mActive = true; }

	public void Pause () { mActive = false; }

	public void ResetToBeginning ()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}

	void Update ()
	{
		if (!mActive || frames.Count < 2 || framesPerSecond <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (rate < mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= frames.Count)
			{
				mIndex = 0;
				if (!loop)
				{
					mIndex = frames.Count - 1;
					mActive = false;
					break;
				}
			}
		}
		ShowFrame();
	}

	void ShowFrame ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		if (mSprite != null && mIndex < frames.Count) mSprite.spriteName = frames[mIndex];
	}
}
