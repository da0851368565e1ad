// Stand-in of NGUI's UIBasicSprite: keeps the sprite type and fill settings; draws nothing.
using UnityEngine;

/// <summary>
/// Its setters flag nothing as changed, unlike NGUI, whose sprite then rebuilds its geometry.
/// </summary>
public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	public enum FillDirection
	{
		Horizontal,
		Vertical,
		Radial90,
		Radial180,
		Radial360,
	}

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1.0f;

	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	public FillDirection fillDirection
	{
		get { return mFillDirection; }
		set { mFillDirection = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	public virtual Vector4 border { get { return Vector4.zero; } set { } }
}
