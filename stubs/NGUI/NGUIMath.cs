// Stand-in of NGUI's NGUIMath: the bounds of the widgets under a transform, from their sizes and pivots.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>The pivot as a fraction of the size: x from the left, y from the bottom.</summary>
	public static Vector2 GetPivotOffset (UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>Bounds of the widgets under trans, in trans's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds (Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans, false);
	}

	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content)
	{
		return CalculateRelativeWidgetBounds(relativeTo, content, false);
	}

	/// <summary>Bounds of the widgets under content, in relativeTo's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content, bool considerInactive)
	{
		if (relativeTo == null || content == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool found = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!considerInactive && !w.enabled) continue;
			Vector3[] corners = LocalCorners(w);
			for (int j = 0; j < corners.Length; ++j)
			{
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corners[j]));
				if (!found)
				{
					b = new Bounds(p, Vector3.zero);
					found = true;
				}
				else b.Encapsulate(p);
			}
		}
		if (!found) b = new Bounds(Vector3.zero, Vector3.zero);
		return b;
	}

	/// <summary>Bounds of the widgets under trans, in world space.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds (Transform trans)
	{
		if (trans == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool found = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>(false);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!w.enabled) continue;
			Vector3[] corners = LocalCorners(w);
			for (int j = 0; j < corners.Length; ++j)
			{
				Vector3 p = w.transform.TransformPoint(corners[j]);
				if (!found)
				{
					b = new Bounds(p, Vector3.zero);
					found = true;
				}
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	static Vector3[] LocalCorners (UIWidget w)
	{
		Vector2 po = GetPivotOffset(w.pivot);
		float x0 = -po.x * w.width;
		float y0 = -po.y * w.height;
		float x1 = x0 + w.width;
		float y1 = y0 + w.height;
		return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
	}
}
