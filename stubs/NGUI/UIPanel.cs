// Stand-in of NGUI's UIPanel: keeps depth, alpha and the clip region and works out clip offsets; draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved (UIPanel panel);

	/// <summary>Called whenever the clip offset moves.</summary>
	public OnClippingMoved onClipMove;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	/// <summary>Centre (x, y) and size (z, w) of the clip region before the offset.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>The clip region with the offset applied; the whole view when the panel does not clip.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping == UIDrawCall.Clipping.None)
			{
				Vector2 size = GetViewSize();
				return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
			}
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	public float width { get { return GetViewSize().x; } }

	public float height { get { return GetViewSize().y; } }

	public Vector2 GetViewSize ()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot rt = root;
		float h = rt != null ? rt.activeHeight : Screen.height;
		float w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
		return new Vector2(w, h);
	}

	/// <summary>Sets the clip region from its bottom-left corner and size.</summary>
	public void SetRect (float x, float y, float width, float height)
	{
		mClipRange = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
	}

	/// <summary>How far content spanning min..max (panel space) must move to sit inside the clip region.</summary>
	public Vector3 CalculateConstrainOffset (Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float sx = mClipping == UIDrawCall.Clipping.SoftClip ? mClipSoftness.x : 0f;
		float sy = mClipping == UIDrawCall.Clipping.SoftClip ? mClipSoftness.y : 0f;
		Vector2 areaMin = new Vector2(cr.x - cr.z * 0.5f + sx, cr.y - cr.w * 0.5f + sy);
		Vector2 areaMax = new Vector2(cr.x + cr.z * 0.5f - sx, cr.y + cr.w * 0.5f - sy);
		return new Vector3(ConstrainAxis(min.x, max.x, areaMin.x, areaMax.x), ConstrainAxis(min.y, max.y, areaMin.y, areaMax.y), 0f);
	}

	static float ConstrainAxis (float min, float max, float areaMin, float areaMax)
	{
		// Content larger than the area only has to cover it; smaller content has to stay inside it.
		if (max - min > areaMax - areaMin)
		{
			if (min > areaMin) return areaMin - min;
			if (max < areaMax) return areaMax - max;
			return 0f;
		}
		if (min < areaMin) return areaMin - min;
		if (max > areaMax) return areaMax - max;
		return 0f;
	}

	/// <summary>Nothing is drawn, so there is nothing to rebuild.</summary>
	public void Refresh () { }
}
