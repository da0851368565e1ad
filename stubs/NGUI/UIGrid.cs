// Stand-in of NGUI's UIGrid: lays its children out in fixed-size cells, the whole grid placed by its pivot.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;

	/// <summary>Cells per line; 0 puts them all in one line.</summary>
	public int maxPerLine = 0;

	public float cellWidth = 200f;

	public float cellHeight = 200f;

	public bool hideInactive = true;

	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

	protected virtual void Start () { Reposition(); }

	/// <summary>Places every child in its cell.</summary>
	public virtual void Reposition ()
	{
		List<Transform> children = new List<Transform>();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
		}
		if (children.Count == 0) return;

		int perLine = maxPerLine > 0 ? maxPerLine : children.Count;
		int lines = (children.Count + perLine - 1) / perLine;
		int cols = arrangement == Arrangement.Horizontal ? Mathf.Min(perLine, children.Count) : lines;
		int rows = arrangement == Arrangement.Horizontal ? lines : Mathf.Min(perLine, children.Count);

		// The pivot point of the grid's extent (first to last cell centre) goes to the origin.
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx = Mathf.Lerp(0f, (cols - 1) * cellWidth, po.x);
		float fy = Mathf.Lerp(-(rows - 1) * cellHeight, 0f, po.y);

		for (int i = 0; i < children.Count; ++i)
		{
			int a = i % perLine;
			int b = i / perLine;
			int col = arrangement == Arrangement.Horizontal ? a : b;
			int row = arrangement == Arrangement.Horizontal ? b : a;
			Vector3 pos = children[i].localPosition;
			pos.x = col * cellWidth - fx;
			pos.y = -row * cellHeight - fy;
			children[i].localPosition = pos;
		}
	}
}
