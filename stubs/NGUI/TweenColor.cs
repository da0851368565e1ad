// Stand-in of NGUI's TweenColor: tweens the colour of the widget on the same object (else the first one below it).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	public Color value
	{
		get
		{
			if (mWidget == null) mWidget = Find();
			return mWidget != null ? mWidget.color : Color.white;
		}
		set
		{
			if (mWidget == null) mWidget = Find();
			if (mWidget != null) mWidget.color = value;
		}
	}

	UIWidget Find ()
	{
		UIWidget r = GetComponent<UIWidget>();
		return r != null ? r : GetComponentInChildren<UIWidget>();
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}
