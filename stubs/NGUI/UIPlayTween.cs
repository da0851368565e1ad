// Stand-in of NGUI's UIPlayTween: plays the tweens of one group on a target object.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	/// <summary>Object whose tweens are played; this object when unset.</summary>
	public GameObject tweenTarget;

	public int tweenGroup = 0;

	public bool includeChildren = false;

	/// <summary>Whether the tweens restart from their beginning each time.</summary>
	public bool resetOnPlay = false;

	public void Play (bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; ++i)
		{
			UITweener tw = tweens[i];
			if (tw.tweenGroup != tweenGroup) continue;
			if (resetOnPlay)
			{
				tw.Play(forward);
				tw.ResetToBeginning();
			}
			tw.Play(forward);
		}
	}
}
