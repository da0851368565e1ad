// Stand-in of NGUI's UIScrollView: scrolls the content of its panel by moving the panel and its clip
// offset the opposite ways, keeps its scroll bars in step, and pages (the game's customisation). There is
// no pointer, so nothing is ever dragged.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public delegate void OnDragNotification ();

	/// <summary>Asked which page to show when paging to a page; returns the page actually shown.</summary>
	public delegate int JumpPagesCheck (int nPagesNum);

	public Movement movement = Movement.Horizontal;

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	public bool restrictWithinPanel = true;

	public bool disableDragIfFits = false;

	/// <summary>Movement allowed on each axis when movement is Custom.</summary>
	public Vector2 customMovement = new Vector2(1f, 0f);

	/// <summary>Which corner of the content ResetPosition brings to the same corner of the view.</summary>
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public UIProgressBar horizontalScrollBar;

	public UIProgressBar verticalScrollBar;

	public OnDragNotification onDragStarted;

	public OnDragNotification onDragFinished;

	public OnDragNotification onMomentumMove;

	public OnDragNotification onStoppedMoving;

	/// <summary>Called whenever the content moves (the game's customisation).</summary>
	public OnDragNotification onMoveing;

	/// <summary>Whether the view pages one view-size at a time (the game's customisation).</summary>
	public bool BPagingPatternDraw = false;

	/// <summary>Decides the page to show when paging (the game's customisation).</summary>
	public JumpPagesCheck EventIsJumpPages;

	/// <summary>Shown while there is a page before the current one (the game's customisation).</summary>
	public GameObject uiLeftOrTopCanDragShowObj;

	/// <summary>Shown while there is a page after the current one (the game's customisation).</summary>
	public GameObject uiRightOrBottomCanDragShowObj;

	UIPanel mPanel;
	bool mIgnoreCallbacks = false;
	int mCurPage = 0;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	/// <summary>Never true: nothing drags the view here.</summary>
	public bool isDragging { get { return false; } }

	/// <summary>Bounds of the content, in the scroll view's local space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	void Start ()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		UpdateScrollbars(true);
	}

	/// <summary>Bounds are worked out each time they are asked for; nothing is cached.</summary>
	public void InvalidateBounds () { }

	public void DisableSpring ()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Moves the content by the amount (panel space), keeping the view where it is.</summary>
	public void MoveRelative (Vector3 relative)
	{
		if (!canMoveHorizontally) relative.x = 0f;
		if (!canMoveVertically) relative.y = 0f;
		if (relative.x == 0f && relative.y == 0f) return;
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		if (onMoveing != null) onMoveing();
	}

	/// <summary>Brings the content's contentPivot corner to the same corner of the view.</summary>
	public void ResetPosition ()
	{
		UIPanel p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.size.x == 0f && b.size.y == 0f) return;
		Vector4 clip = p.finalClipRegion;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		float viewX = clip.x + (pv.x - 0.5f) * clip.z;
		float viewY = clip.y + (pv.y - 0.5f) * clip.w;
		float contentX = Mathf.Lerp(b.min.x, b.max.x, pv.x);
		float contentY = Mathf.Lerp(b.min.y, b.max.y, pv.y);
		MoveRelative(new Vector3(viewX - contentX, viewY - contentY, 0f));
		mCurPage = 0;
		UpdatePaging();
		UpdateScrollbars(false);
	}

	/// <summary>Moves the view to the scroll bars' positions.</summary>
	public void UpdatePosition ()
	{
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
		SetDragAmount(x, y, false);
	}

	/// <summary>Called when a scroll bar changes: follows it.</summary>
	public void OnScrollBar ()
	{
		if (mIgnoreCallbacks) return;
		UpdatePosition();
	}

	/// <summary>Places the view between the content's ends: 0 at the left/top, 1 at the right/bottom.</summary>
	public void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float targetX = b.size.x > clip.z ? Mathf.Lerp(b.min.x + hx, b.max.x - hx, x) : clip.x;
		float targetY = b.size.y > clip.w ? Mathf.Lerp(b.max.y - hy, b.min.y + hy, y) : clip.y;
		MoveRelative(new Vector3(clip.x - targetX, clip.y - targetY, 0f));
		if (updateScrollbars) UpdateScrollbars(false);
	}

	public void UpdateScrollbars () { UpdateScrollbars(true); }

	/// <summary>Sets the scroll bars to where the view is between the content's ends.</summary>
	public void UpdateScrollbars (bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null)
		{
			float range = b.size.x - clip.z;
			horizontalScrollBar.value = range > 0f ? (clip.x - clip.z * 0.5f - b.min.x) / range : 0f;
		}
		if (verticalScrollBar != null)
		{
			float range = b.size.y - clip.w;
			verticalScrollBar.value = range > 0f ? (b.max.y - (clip.y + clip.w * 0.5f)) / range : 0f;
		}
		mIgnoreCallbacks = false;
	}

	/// <summary>Pulls the content back inside the view; true when it had to move.</summary>
	public bool RestrictWithinBounds (bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds (bool instant, bool horizontal, bool vertical)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal || !canMoveHorizontally) constraint.x = 0f;
		if (!vertical || !canMoveVertically) constraint.y = 0f;
		if (constraint.sqrMagnitude <= 0.1f) return false;
		if (!instant && dragEffect == DragEffect.MomentumAndSpring)
			SpringPanel.Begin(p.gameObject, transform.localPosition + constraint, 8f);
		else
		{
			MoveRelative(constraint);
			UpdateScrollbars(false);
		}
		return true;
	}

	/// <summary>The game's four-argument form (the game's customisation); the fourth flag changes nothing here.</summary>
	public bool RestrictWithinBounds (bool instant, bool horizontal, bool vertical, bool evenIfFits)
	{
		return RestrictWithinBounds(instant, horizontal, vertical);
	}

	/// <summary>Pages by nStep pages from the current one (the game's customisation).</summary>
	public void ChangePageByNowPage (int nStep) { ChangePageByNowPage(nStep, true); }

	public void ChangePageByNowPage (int nStep, bool bAnimate) { ShowPage(mCurPage + nStep, bAnimate); }

	/// <summary>Shows that page at once (the game's customisation).</summary>
	public void JumpPage (int nPage) { ShowPage(nPage, false); }

	void ShowPage (int nPage, bool bAnimate)
	{
		if (EventIsJumpPages != null) nPage = EventIsJumpPages(nPage);
		nPage = Mathf.Clamp(nPage, 0, Mathf.Max(0, PageCount() - 1));
		mCurPage = nPage;

		UIPanel p = panel;
		if (p != null)
		{
			// Page n shows the slice of the content that starts n view-sizes after its start.
			Bounds b = bounds;
			Vector4 clip = p.finalClipRegion;
			Vector3 move = Vector3.zero;
			if (canMoveHorizontally) move.x = (clip.x - clip.z * 0.5f) - (b.min.x + nPage * clip.z);
			else if (canMoveVertically) move.y = (clip.y + clip.w * 0.5f) - (b.max.y - nPage * clip.w);
			if (bAnimate && move.sqrMagnitude > 0.1f) SpringPanel.Begin(p.gameObject, transform.localPosition + move, 13f);
			else MoveRelative(move);
		}
		UpdatePaging();
	}

	int PageCount ()
	{
		UIPanel p = panel;
		if (p == null) return 1;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		float content = canMoveHorizontally ? b.size.x : b.size.y;
		float view = canMoveHorizontally ? clip.z : clip.w;
		if (view <= 0f) return 1;
		return Mathf.Max(1, Mathf.CeilToInt(content / view - 0.01f));
	}

	void UpdatePaging ()
	{
		if (!BPagingPatternDraw) return;
		int count = PageCount();
		if (uiLeftOrTopCanDragShowObj != null) uiLeftOrTopCanDragShowObj.SetActive(mCurPage > 0);
		if (uiRightOrBottomCanDragShowObj != null) uiRightOrBottomCanDragShowObj.SetActive(mCurPage < count - 1);
	}
}
