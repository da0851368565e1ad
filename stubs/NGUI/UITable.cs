// Stand-in of NGUI's UITable: lays its children out in rows and columns sized to the children's widget
// bounds; the game's hooks let it supply each item's bounds.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Direction
	{
		Down,
		Up,
	}

	public delegate void OnReposition ();

	/// <summary>Supplies an item's bounds in place of measuring its widgets (the game's customisation).</summary>
	public delegate Bounds GetItemBounds (UITable table, Transform t);

	/// <summary>Children per row; 0 puts them all in one row.</summary>
	public int columns = 0;

	public Direction direction = Direction.Down;

	/// <summary>Space around each child.</summary>
	public Vector2 padding = Vector2.zero;

	public bool hideInactive = true;

	/// <summary>Pull the content back inside the scroll view above after each reposition.</summary>
	public bool keepWithinPanel = false;

	public OnReposition onReposition;

	/// <summary>When set, used for each item's bounds (the game's customisation).</summary>
	public GetItemBounds OnGetItemBounds;

	bool mReposition = false;

	/// <summary>Set to reposition on the next frame.</summary>
	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	/// <summary>The children taking part in the layout, in sibling order.</summary>
	public List<Transform> GetChildList ()
	{
		List<Transform> list = new List<Transform>();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		}
		return list;
	}

	/// <summary>Bounds of the item's widgets in its own space (the game's customisation).</summary>
	public Bounds GetItemWedgetBounds (Transform t)
	{
		return NGUIMath.CalculateRelativeWidgetBounds(t, t, !hideInactive);
	}

	protected virtual void Start () { Reposition(); }

	protected virtual void Update ()
	{
		if (mReposition) Reposition();
	}

	/// <summary>Places every child in its cell, then calls onReposition.</summary>
	public virtual void Reposition ()
	{
		mReposition = false;
		List<Transform> children = GetChildList();
		int count = children.Count;
		if (count > 0)
		{
			int perRow = columns > 0 ? columns : count;
			int rows = (count + perRow - 1) / perRow;
			Vector3[] mins = new Vector3[count];
			Vector3[] maxs = new Vector3[count];
			float[] colWidth = new float[perRow];
			float[] rowHeight = new float[rows];

			for (int i = 0; i < count; ++i)
			{
				Bounds b = OnGetItemBounds != null ? OnGetItemBounds(this, children[i]) : GetItemWedgetBounds(children[i]);
				Vector3 scale = children[i].localScale;
				mins[i] = Vector3.Scale(b.min, scale);
				maxs[i] = Vector3.Scale(b.max, scale);
				colWidth[i % perRow] = Mathf.Max(colWidth[i % perRow], maxs[i].x - mins[i].x);
				rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], maxs[i].y - mins[i].y);
			}

			float y = 0f;
			for (int r = 0; r < rows; ++r)
			{
				float x = 0f;
				for (int c = 0; c < perRow; ++c)
				{
					int i = r * perRow + c;
					if (i >= count) break;
					Vector3 pos = children[i].localPosition;
					pos.x = x + padding.x - mins[i].x;
					if (direction == Direction.Down) pos.y = -y - padding.y - maxs[i].y;
					else pos.y = y + padding.y - mins[i].y;
					children[i].localPosition = pos;
					x += colWidth[c] + padding.x * 2f;
				}
				y += rowHeight[r] + padding.y * 2f;
			}
		}

		if (keepWithinPanel)
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (sv != null)
			{
				sv.RestrictWithinBounds(true);
				sv.UpdateScrollbars(true);
			}
		}

		if (onReposition != null) onReposition();
	}
}
