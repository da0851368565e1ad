// Stand-in of NGUI's UIProgressBar: a 0..1 value shown as the fill of its foreground sprite; calls onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished ();

	/// <summary>The bar whose onChange is being called.</summary>
	public static UIProgressBar current;

	public UIWidget foregroundWidget;

	public UIWidget backgroundWidget;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public OnDragFinished onDragFinished;

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			ForceUpdate();
			if (current == null && EventDelegate.IsValid(onChange))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	/// <summary>Alpha of the bar's widgets.</summary>
	public float alpha
	{
		get
		{
			if (foregroundWidget != null) return foregroundWidget.alpha;
			if (backgroundWidget != null) return backgroundWidget.alpha;
			return 1f;
		}
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	/// <summary>Shows the value as the fill amount of a filled foreground sprite.</summary>
	public virtual void ForceUpdate ()
	{
		UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = mValue;
	}

	protected virtual void Start () { ForceUpdate(); }
}
