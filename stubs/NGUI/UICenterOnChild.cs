// Stand-in of NGUI's UICenterOnChild: scrolls the scroll view above so that one child of this object sits in
// the middle of the view, and reports it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);

	public float springStrength = 8f;

	public OnCenterCallback onCenter;

	/// <summary>Index of the centred child among the active children, -1 before any (the game's customisation).</summary>
	public int mCurIndex = -1;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	UIScrollView scrollView { get { return NGUITools.FindInParents<UIScrollView>(gameObject); } }

	/// <summary>Centres the active child nearest to the middle of the view.</summary>
	public void Recenter ()
	{
		UIScrollView sv = scrollView;
		UIPanel panel = sv != null ? sv.panel : null;
		if (panel == null) return;
		Vector4 clip = panel.finalClipRegion;
		Vector3 center = new Vector3(clip.x, clip.y, 0f);
		Transform best = null;
		float bestDist = float.MaxValue;
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 p = panel.transform.InverseTransformPoint(t.position);
			p.z = 0f;
			float dist = (p - center).sqrMagnitude;
			if (dist < bestDist)
			{
				bestDist = dist;
				best = t;
			}
		}
		if (best != null) CenterOn(best);
	}

	/// <summary>Scrolls so that the target sits in the middle of the view, then calls onCenter.</summary>
	public void CenterOn (Transform target)
	{
		UIScrollView sv = scrollView;
		UIPanel panel = sv != null ? sv.panel : null;
		if (target == null) return;

		mCurIndex = -1;
		int index = 0;
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			if (t == target)
			{
				mCurIndex = index;
				break;
			}
			++index;
		}

		if (panel != null)
		{
			Transform panelTrans = panel.transform;
			Vector4 clip = panel.finalClipRegion;
			Vector3 offset = panelTrans.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
			offset.z = 0f;
			if (!sv.canMoveHorizontally) offset.x = 0f;
			if (!sv.canMoveVertically) offset.y = 0f;
			SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength);
		}

		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
