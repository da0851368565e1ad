// Stand-in of NGUI's UIWidget: keeps colour, alpha, depth, size and pivot; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	/// <summary>Renderers whose material receives the panel's clip rectangle (the game's customisation).</summary>
	public Renderer[] rendererQueueChildren;

	public bool autoResizeBoxCollider = false;

	public virtual Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			Color c = mColor;
			c.a = value;
			color = c;
		}
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public virtual int minWidth { get { return 2; } }

	public virtual int minHeight { get { return 2; } }

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(value, minWidth); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(value, minHeight); }
	}

	/// <summary>The pivot as a fraction of the size: x from the left, y from the bottom.</summary>
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

	public virtual Texture mainTexture { get { return null; } set { } }

	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; } }

	/// <summary>Depth used to order touches: the panel's depth first, then the widget's.</summary>
	public virtual int raycastDepth
	{
		get
		{
			UIPanel p = panel;
			return p != null ? mDepth + p.depth * 1000 : mDepth;
		}
	}

	public virtual void MakePixelPerfect () { }
}
