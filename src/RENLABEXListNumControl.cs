/*
 * Keeps a vertical NGUI scroll list virtual: only rows near the clipped area exist as objects in
 * m_ltUsed, and m_nltUsedIndex is the data index of the first of them. MoveUpdate is hooked to the
 * panel's onClipMove. It parks rows that drift more than 100 units past the top or bottom edge,
 * then asks m_listControl.SetupObj for the rows needed to fill each side and stacks them by their
 * widget heights. Parked rows sit under an off-screen transform, queued by the type GetObjUiType
 * reports, until Dequeue hands them out again. m_listControl must be assigned (or set through
 * SetUp) and CellCount set, because a zero count turns MoveUpdate into a no-op.
 */
using System.Collections.Generic;
using UnityEngine;
public class RENLABEXListNumControl : MonoBehaviour 
{
	/// <summary>
	/// Number of rows requested for a side when there is no live row to measure from.
	/// </summary>
	public int m_nShowNum = 5;
	private int m_nCellCount;

	/// <summary>
	/// Off-screen parent for parked rows, created in Awake.
	/// </summary>
	private Transform m_trsUnUse; 
	public RENLABEXListNumControlComponents m_listControl; 
    public bool m_bHorizon = false;
    public UIScrollView m_uiScrollView; 
	public int CellCount
	{
		get
		{
			return m_nCellCount;
		}
		set
		{
			m_nCellCount = value;
			// Sizes the widget to the scroll panel. Centring it at the origin and then switching
			// the pivot to TopLeft moves the transform to the panel's top-left corner, and the
			// clip offset x is added to follow horizontal scrolling.
			if(m_aWidget == null)
			{
				m_aWidget = gameObject.AddComponent<UIWidget>();
			}
			m_aWidget.height = (int)m_uiScrollView.panel.height;
			m_aWidget.width = (int)m_uiScrollView.panel.width;
			m_aWidget.pivot = UIWidget.Pivot.Center;
			transform.localPosition = Vector3.zero;
			m_aWidget.pivot = UIWidget.Pivot.TopLeft;
			transform.localPosition = new Vector3(transform.localPosition.x + m_uiScrollView.panel.clipOffset.x, transform.localPosition.y, transform.localPosition.z);
		}
	}
	/// <summary>
	/// Parked rows whose type is -1.
	/// </summary>
	private Queue<GameObject> m_queneUnUsedCell = new Queue<GameObject>();
	/// <summary>
	/// Parked rows of every other type, one queue per type, created on first use.
	/// </summary>
	private Dictionary<int,Queue<GameObject>> m_dirQueneUnUsedCell;
	private Vector2 m_aClipSize;
	
	/// <summary>
	/// Live rows in display order, top first.
	/// </summary>
	private List<GameObject> m_ltUsed = new List<GameObject>();
	public List<GameObject> LtUsed
	{
		get
		{
			return m_ltUsed;
		}
	}
	
	public delegate void DelegateReleaseOne(GameObject aObj);
	public void Release(DelegateReleaseOne dlRelease)
	{
		// A zero count makes MoveUpdate do nothing until CellCount is set again.
		m_nCellCount = 0;
		if( dlRelease != null )
		{
			for (int i = 0; i < m_ltUsed.Count; i++)
			{
				// Each live row and each row in the untyped queue goes to dlRelease before both
				// collections are emptied.
				dlRelease(m_ltUsed[i]);
			}
			while (m_queneUnUsedCell.Count > 0)
			{
				dlRelease(m_queneUnUsedCell.Dequeue());
			}
		}
		m_ltUsed.Clear() ;
		m_queneUnUsedCell.Clear() ;
	}
	void Awake()
	{
		m_aClipSize = m_uiScrollView.panel.GetViewSize();
		// Removing before adding leaves a single subscription.
		m_uiScrollView.panel.onClipMove -= MoveUpdate;
		m_uiScrollView.panel.onClipMove += MoveUpdate;
		if (m_trsUnUse == null)
		{
			m_trsUnUse = new GameObject("UnUseCell").transform;
			m_trsUnUse.parent = transform.parent;
			// The parking object is a sibling of this list and sits at z -9999.
			m_trsUnUse.localPosition = Vector3.forward * -9999;
		}
	}
	private UIWidget m_aWidget;
	/// <summary>
	/// Data index of m_ltUsed[0]; rows parked at the top raise it and SetUpAddUp lowers it.
	/// </summary>
	private int m_nltUsedIndex;
	private Vector2 m_aBound;
	private Vector2 m_aBound1;
	
	public int UsedIndex
	{
		get
		{
			return m_nltUsedIndex;
		}
	}
	
	private void MoveUpdate(UIPanel panel)
	{
		if (m_nCellCount == 0 || m_listControl == null) 
		{
			return;
		}

		// addUpPos and addDownPos are the clip's top and bottom edges in this transform's space,
		// widened by 100. For example, clip height 600, clip offset y 0 and transform y 0 give 400
		// and -400.
		float leftTop = m_aClipSize.y / 2 + m_uiScrollView.panel.clipOffset.y;
		float addUpPos = leftTop - transform.localPosition.y + 100;
		
		leftTop = m_uiScrollView.panel.clipOffset.y -m_aClipSize.y / 2;
		float addDownPos = leftTop - transform.localPosition.y - 100;
		
		leftTop = m_aClipSize.x / 2 + m_uiScrollView.panel.clipOffset.x;
		
		int removeCount = 0;
		int i = 0;
		// Working from the top, rows above addUpPos are parked and m_nltUsedIndex advances, always
		// leaving at least one row; the first non-null row inside the band ends the scan.
		for (i = 0; i < m_ltUsed.Count; i++)
		{
			if (m_ltUsed[i] != null)
			{
				float y = m_ltUsed[i].transform.localPosition.y;
				if (y > addUpPos && m_ltUsed.Count - removeCount > 1)
				{
					m_ltUsed[i].transform.parent = m_trsUnUse;
					Enqueue(m_ltUsed[i]);
					m_nltUsedIndex++;
					removeCount++;
				}
				else
				{
					break;
				}
			}
		}
		
		m_ltUsed.RemoveRange(0, removeCount);
		
		int count = 0;
		// Working from the bottom, rows below addDownPos are parked; the first data index does not
		// change.
		for (i = m_ltUsed.Count - 1; i >= 0; i--)
		{
			if (m_ltUsed[i] != null)
			{
				float y = m_ltUsed[i].transform.localPosition.y;
				if (y < addDownPos)
				{
                    m_ltUsed[i].transform.parent = m_trsUnUse;
                    Enqueue(m_ltUsed[i]);
                    count++;
				}
				else
				{
					break;
				}
			}
		}
		
		m_ltUsed.RemoveRange(m_ltUsed.Count - count, count);
		
		#region 添加
		
		bool bIsSetUp = false;
		bool addDown = false;
		float fheight = 0;
		
		bool bIsNeedCreate = false;
		// Rows are added on top when the first row's top (its y plus its height) is under
		// addUpPos, or when no rows are live.
		if (m_ltUsed.Count > 0)
		{
			m_aBound1 = m_listControl.GetObjUiWidget(m_ltUsed[0]);
			fheight = m_aBound1.y == 0f ? 1f : m_aBound1.y;
			if (m_ltUsed[0].transform.localPosition.y + m_aBound1.y < addUpPos)
			{
				bIsNeedCreate = true;
			}
		}
		else
		{
			bIsNeedCreate = true;
		}
		
		if (bIsNeedCreate)
		{
			// The count to add is the gap divided by the first row's height, rounded down. For
			// example, addUpPos 400, first row y 150 and height 100 give 2; with no live rows
			// m_nShowNum is used.
			int sl = (m_ltUsed.Count > 0 && fheight != 0 ? (int)Mathf.Floor((addUpPos - m_ltUsed[0].transform.localPosition.y) / fheight) : m_nShowNum);
			bIsSetUp = SetUpAddUp(Mathf.Abs(sl));
		}
		
		bIsNeedCreate = false;
		if (m_ltUsed.Count > 0)
		{
			m_aBound1 = m_listControl.GetObjUiWidget(m_ltUsed[0]);
			// Rows are added below while the last row's y minus the first row's height is above
			// addDownPos. For example, last y -250, height 100 and addDownPos -400 give floor(150
			// / 100) = 1.
			if (m_ltUsed[m_ltUsed.Count - 1].transform.localPosition.y-m_aBound1.y > addDownPos)
			{
				bIsNeedCreate = true;
			}
		}
		else
		{
			bIsNeedCreate = true;
		}
		
		
		if (bIsNeedCreate)
		{
			int sl = (m_ltUsed.Count > 0 && fheight != 0 ?  (int)Mathf.Floor((m_ltUsed[m_ltUsed.Count - 1].transform.localPosition.y - addDownPos) / fheight) : m_nShowNum);
			addDown = SetUpAddDown(Mathf.Abs(sl));
		}
		
		#endregion
	}
    /// <summary>
    /// Rebuilds every row after obj; an obj that is not live gives index -1 and nothing happens.
    /// </summary>
    public void SetoutUpdate(GameObject obj)
	{
		// Rows after index are parked and MoveUpdate recreates them in freshly computed positions.
		SetoutUpdate(m_ltUsed.IndexOf(obj));
	}
	/// <summary>
	/// 根据真实ID去掉部分对象
	/// </summary>
	public void RemoveRange(int index,int count = -1)
	{
    	// Converts a data index to a live position: with m_nltUsedIndex 10, index 12 is live row
    	// 2, and a count of -1 parks rows 2 through the end.
    	int mindex = index - m_nltUsedIndex;
		if(mindex >= m_ltUsed.Count)
		{
			return;
		}
		count = count == -1? m_ltUsed.Count - mindex: count;
		for (int i = 0; i < count; i++)
		{
			m_ltUsed[mindex + i].transform.parent = m_trsUnUse;
			Enqueue(m_ltUsed[mindex + i]);
		}
		m_ltUsed.RemoveRange(mindex,count);
	}
	public void SetoutUpdate(int index)
	{
		if (index == -1||index >=m_ltUsed.Count)
		{
			return;
		}
		for (int i = index + 1; i < m_ltUsed.Count; i++)
		{
			Enqueue(m_ltUsed[i]);
		}
		m_ltUsed.RemoveRange(index + 1, m_ltUsed.Count - index - 1);
		MoveUpdate(null);
	}
	public void SetUp(object control)
	{
		m_listControl = control as RENLABEXListNumControlComponents;
	}
	
	
	
	private void Enqueue(GameObject obj)
	{ 
		obj.transform.parent = m_trsUnUse;
		obj.transform.localPosition = Vector3.zero;
		// Type -1 goes to the untyped queue; every other type gets its own queue.
		int t = m_listControl.GetObjUiType(obj); 
		if ( t == -1)
		{
			m_queneUnUsedCell.Enqueue( obj );
			return;
		}
		if (m_dirQueneUnUsedCell == null)
		{
			m_dirQueneUnUsedCell = new Dictionary<int, Queue<GameObject>>();
		}
		if (!m_dirQueneUnUsedCell.ContainsKey(t))
		{
			m_dirQueneUnUsedCell.Add(t, new Queue<GameObject>());
		}
		m_dirQueneUnUsedCell[t].Enqueue(obj);
	}
	
	public GameObject Dequeue(int type)
	{ 
		// Returns a parked row of the given type, or null when that type has none left.
		if (m_dirQueneUnUsedCell == null || !m_dirQueneUnUsedCell.ContainsKey(type) || m_dirQueneUnUsedCell[type].Count <= 0 )
		{
			return null;
		}
		return m_dirQueneUnUsedCell[type].Dequeue();
	}

	/// <summary>
	///添加Top 
	/// </summary>
	private bool SetUpAddUp(int count)
	{
        // Prepends rows for the data indexes just above the first live one and stops at index 0.
        // Each new row's centre sits half its own height above the current first row's top, plus
        // the gap. For example, a first row at y 0 with height 100 and a new row of height 80 give
        // 0 + 50 + 40 + 3 = 93.
        int addCount = 0;
        for (int i = 0; i < count; i++)
        {
            if (m_nltUsedIndex <= 0)
            {
                return addCount > 0;
            }
			GameObject obj = m_listControl.SetupObj(--m_nltUsedIndex);
			Transform objTransform = obj.transform;
			objTransform.parent = transform;
			objTransform.localScale = Vector3.one;
			m_aBound = m_listControl.GetObjUiWidget(obj);
			Vector3 pos = Vector3.zero;
			if (0 < m_ltUsed.Count)
			{
				pos = m_listControl.GetPos(m_ltUsed[0]);
				m_aBound1 = m_listControl.GetObjUiWidget(m_ltUsed[0]);
				pos.y += m_aBound1.y / 2;
			}
			m_listControl.SetPos(obj,new Vector3(-transform.localPosition.x  - (m_aWidget.width - m_aBound.x) * 0.5f, pos.y + m_aBound.y / 2 + m_fsetoffHeight, 0));
			m_ltUsed.Insert(0, obj);
            addCount++;
        }
	    return addCount > 0;
	}

    /// <summary>
    /// Vertical gap in units left between neighbouring rows.
    /// </summary>
    private int m_fsetoffHeight = 3;
	
	/// <summary>
	/// 添加Bottom
	/// </summary>
	private bool SetUpAddDown(int count)
	{
        // Appends rows at the index after the last live one; a null from SetupObj, such as past
        // the end of the data, adds nothing.
        if (count == 0)
        {
            return false;
        }
	    int addCount = 0;
	    for (int i = 0; i < count; i ++)
	    {
    	    int index = m_nltUsedIndex + m_ltUsed.Count;
	        GameObject obj = m_listControl.SetupObj(index);
            if (obj == null)
            {
                continue;
            }
	        Transform objTransform = obj.transform;
	        objTransform.parent = transform;
	        objTransform.localScale = Vector3.one;
	        m_aBound = m_listControl.GetObjUiWidget(obj);
	        Vector3 pos = Vector3.zero;
	        if (m_ltUsed.Count - 1 >= 0)
	        {
	            pos = m_listControl.GetPos(m_ltUsed[m_ltUsed.Count - 1]);
	            m_aBound1 = m_listControl.GetObjUiWidget(m_ltUsed[m_ltUsed.Count - 1]);
	            pos.y -= m_aBound1.y / 2;
	        }
	        // Row 0 is placed with its top at the running edge and no gap, so with no live rows
	        // its centre is at minus half its height; later rows leave the gap. For example, two
	        // rows of height 100 land at -50 and -153.
	        if (index == 0)
	        {
	            m_listControl.SetPos(obj, new Vector3(-transform.localPosition.x - (m_aWidget.width - m_aBound.x) * 0.5f, pos.y - m_aBound.y / 2, 0));
            }
            else
            {
				m_listControl.SetPos(obj, new Vector3(-transform.localPosition.x - (m_aWidget.width - m_aBound.x) * 0.5f, pos.y - m_aBound.y / 2 - m_fsetoffHeight, 0));
            }
    	    m_ltUsed.Add(obj);
            addCount++;
	    }
	    return addCount > 0;
	}
	
	public void Refresh(int nIndex)
	{
		// When nIndex falls in this range, the first index is moved back by the live count (not
		// below 0), every live row is recycled, and MoveUpdate rebuilds the rows from there.
		if (m_nltUsedIndex - m_ltUsed.Count <= nIndex && nIndex <= m_nltUsedIndex)
		{
			m_nltUsedIndex = Mathf.Max(0, m_nltUsedIndex - m_ltUsed.Count);
			for (int i = 0; i < m_ltUsed.Count; i++)
			{
				Enqueue(m_ltUsed[i]);
			}
			m_ltUsed.Clear();
		}
		// Outside that range nothing is parked, and MoveUpdate only tops up missing rows.
		MoveUpdate(null);
	}

	/// <summary>
	///刷新 
	/// </summary>
	public void Refresh()
	{
	    
		// Parks every live row. When a scroll view is present, the first index returns to 0 and
		// the view is reset, so MoveUpdate rebuilds from the top of the data.
		for (int i = 0; i < m_ltUsed.Count; i++)
		{
			Enqueue(m_ltUsed[i]);
		}
		m_ltUsed.Clear();
		if(m_uiScrollView != null)
		{
			m_nltUsedIndex = 0;
			m_uiScrollView.ResetPosition();
		}
		MoveUpdate(null);
	}
}
