/*
 * Recycles a small pool of cell GameObjects for a long scrolling list: only enough cells for one
 * screen plus a buffer of rows exist, while ItemCount logical items are shown. SetNormalList
 * creates cells until NeedAddNew reports the pool full. Each frame, Update measures the cells in
 * Anchor space and moves a row that has scrolled past the top to below the last cell, or one past
 * the bottom to above the first. It then re-sorts the pool into visual order and shifts m_nShowPos
 * by one row. The refresh callback receives each moved cell with the logical index that GetIndex
 * derives from its list position and m_nShowPos.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListControl : MonoBehaviour
{
    /// <summary>
    /// Receives a cell and the logical item index it now shows; callers fill in the cell's content
    /// here.
    /// </summary>
    public delegate void DelegateRefreshCellInfo( GameObject aCellObj, int nIndex );
    public DelegateRefreshCellInfo EventRefreshCellInfo;

    /// <summary>
    /// Created in Start from Compar and used by every sort in Update.
    /// </summary>
    public System.Comparison<GameObject> m_aCom;

    /// <summary>
    /// After each sort, holds the cells in visual order: top row first, left to right within a row.
    /// </summary>
    public List<GameObject> m_ltListCell = new List<GameObject>();
    public int ListCellCount
    {
        get
        {
            if( null == m_ltListCell )
                return 0;

            return m_ltListCell.Count;
        }
    }


    /// <summary>
    /// Extra rows kept beyond the visible ones; half of this value sets how far past the top or
    /// bottom a cell must travel before Update recycles it.
    /// </summary>
    private int m_nTempBufferCount = 2;
    public int TempBufferCount 
    {
        set
        {
            m_nTempBufferCount = value;
        }
        get
        {
            return m_nTempBufferCount;
        }
    }


    /// <summary>
    /// Number of logical items, which can far exceed the number of cells.
    /// </summary>
    private int m_nLogicItemCount = 0;
    public int ItemCount 
    {
        set {
            m_nLogicItemCount = value;
        }
        get {
            return m_nLogicItemCount;
        }
    }


	private int m_nHorizontalCount = 1; //横着数量，默认为1
	public int HorizontalCount
	{
		set
		{
			int value_temp = value;
			// Values of zero or below become 1, so the divisions by HorizontalCount elsewhere
			// never divide by zero.
			if(value_temp <= 0)value_temp = 1;
			m_nHorizontalCount = value_temp;
		}
		
		get
		{
			return m_nHorizontalCount;
		}
	}
		
	
    /// <summary>
    /// Index of the first visible row, counted in rows; GetIndex multiplies it by HorizontalCount.
    /// </summary>
    private int m_nShowPos = 0;
    private float m_fCellHeight = 0;
    /// <summary>
    /// Number of visible rows; Update does nothing while it is zero or negative.
    /// </summary>
    private int m_nMaxShowCount = 0;

    private List<GameObject> ltNeedRefreshCell = new List<GameObject>();

    public int MaxShowCount 
    {
        set
        {
            m_nMaxShowCount = value;
        }
        get
        {
            return m_nMaxShowCount;
        }
    }
    public float CellHeight 
    {
        set
        {
            m_fCellHeight = value;
        }
        get
        {
            return m_fCellHeight;
        }
    }

    public GameObject m_aAnchor;
    public GameObject Anchor
    {
        get
        {
            return m_aAnchor;
        }
        set
        {
            m_aAnchor = value;
        }
    }

    public void Release()
    {
        // Resets counts and position and drops the cell references without destroying the objects;
        // TempBufferCount, HorizontalCount and Anchor keep their values.
        m_nLogicItemCount = 0;
        m_nShowPos = 0;
        m_fCellHeight = 0;
        m_nMaxShowCount = 0;
        m_ltListCell.Clear();
        EventRefreshCellInfo = null;
    }

    public static ListControl Get(GameObject go)
    {
        if (go == null) return null;
        ListControl comp = go.GetComponent<ListControl>();
        // Reuses an existing component, so repeated setup on the same object keeps a single
        // ListControl.
        if (comp == null) comp = go.AddComponent<ListControl>();
        return comp;
    }

    public bool NeedAddNew()
	{
		// Counts full rows by integer division: with HorizontalCount 3 and 7 cells this gives 2.
		// With MaxShowCount 5 and buffer 2, up to 21 cells are allowed unless ItemCount is
		// smaller.
		int nTemp = m_ltListCell.Count;
		if(HorizontalCount > 0)
		{
			nTemp = m_ltListCell.Count / HorizontalCount;
		}
		if( nTemp < ( MaxShowCount + TempBufferCount) && m_ltListCell.Count < ItemCount )
        {
            return true;
        }
        return false;
    }

    //bool:是否用这个，（还有数据位不够，参杂进去保存）
    public bool AddCell( GameObject aCell )
    {
		// Same test as NeedAddNew; a cell that fails it is not stored and false is returned.
		int nTemp = m_ltListCell.Count;
		if(HorizontalCount > 0)
		{
			nTemp = m_ltListCell.Count / HorizontalCount;
		}
		if( nTemp < ( MaxShowCount + TempBufferCount) && m_ltListCell.Count < ItemCount )
        {
            m_ltListCell.Add( aCell );
            return true;
        }
        return false;
    }

    public void DelCell( GameObject aCell )
    {
        if( m_ltListCell.Count <= 0 )
            return;
        
        m_ltListCell.Remove( aCell );
        // Pulls the window back so it does not run past the end. With ItemCount 10, m_nShowPos 4
        // and 7 cells left, m_nShowPos becomes 3; a negative result is raised to 0.
        if( 0 < m_nShowPos && m_nShowPos + m_ltListCell.Count > ItemCount )
        {
            m_nShowPos = ItemCount - m_ltListCell.Count;
        }
        if( m_nShowPos < 0 )
        {
            m_nShowPos = 0;
        }
    }

    //手动刷新所有的
    public void RefreshAll()
    {
        // Applies the same clamp as DelCell before refreshing, so the indices passed to the
        // callback start at the clamped position.
        if (0 < m_nShowPos && m_nShowPos + m_ltListCell.Count > ItemCount)
        {
            m_nShowPos = ItemCount - m_ltListCell.Count;
        }
        if (m_nShowPos < 0)
        {
            m_nShowPos = 0;
        }

        for( int i = 0; i < m_ltListCell.Count; ++i )
        {
            if( null != EventRefreshCellInfo )
                EventRefreshCellInfo( m_ltListCell[i], GetIndex( m_ltListCell[i] ));
        }
    }

    void Start()
    {
        m_aCom = new System.Comparison<GameObject>( Compar );
    }

    void Update()
    {
        //不足一屏，暂时不自转了
        if( 0 >= MaxShowCount )
            return;

        ltNeedRefreshCell.Clear();

		// Scrolls forward only while rows remain beyond the pool. The bound is
		// ceil(ItemCount/HorizontalCount) minus ceil(cells/HorizontalCount); for example, 10
		// items, 3 per row and 6 cells give 4 - 2 = 2 rows of travel. The last cell is read next,
		// so the pool must hold a cell when this holds.
		if( m_nShowPos < (ItemCount + HorizontalCount - 1)/HorizontalCount - (m_ltListCell.Count + HorizontalCount - 1)/HorizontalCount  && null != Anchor )
        {
            // The recycled row goes one CellHeight below the current lowest cell, which is the
            // last entry after sorting.
            float fTempPos = m_ltListCell[ m_ltListCell.Count - 1 ].transform.localPosition.y - CellHeight;
            
			for( int i = 0; i < m_ltListCell.Count; ++i )
            {
                GameObject aOneCell = m_ltListCell[i];
                if( null != aOneCell )
                {
                    Vector3 posOrg = aOneCell.transform.localPosition;
                    // Reparenting to Anchor exposes the cell's y in Anchor space; the original
                    // parent and the saved local position are then put back so the cell does not
                    // move.
                    aOneCell.transform.parent = Anchor.transform;
                    Vector3 posAcnchor = aOneCell.transform.localPosition;
                    aOneCell.transform.parent = this.gameObject.transform;
                    aOneCell.transform.localPosition = posOrg;

                    // A cell is recycled once it is TempBufferCount/2 cell heights above the
                    // anchor: with CellHeight 100 and buffer 2, at y 100 or higher.
                    if( posAcnchor.y >= CellHeight * TempBufferCount/2 )
                    {
                        Vector3 pos = aOneCell.transform.localPosition;
                        pos.y = fTempPos;
                        aOneCell.transform.localPosition = pos;

						if(HorizontalCount <= 1)
						{
							// Sorting puts the moved cell last, so after the increment GetIndex
							// gives it the index just after the previous last item.
							m_ltListCell.Sort( m_aCom );

							++m_nShowPos;
							if( null != EventRefreshCellInfo )
								EventRefreshCellInfo( aOneCell, GetIndex(aOneCell ));

							//单行的，看一个就够了
							break;
						}
						else
						{
							// In a grid, up to one row of cells is gathered; they all share
							// fTempPos, and the sort below orders them by x.
							ltNeedRefreshCell.Add(aOneCell);
							if(ltNeedRefreshCell.Count >= HorizontalCount)
							{
								//横着的，看一排就够了
								break;
							}
						}
                    }
                }
            }

            // However many cells were gathered, the window shifts by exactly one row.
            if( ltNeedRefreshCell.Count > 0 )
            {
                m_ltListCell.Sort( m_aCom );
                ++m_nShowPos;
            }

            for( int i = 0; i < ltNeedRefreshCell.Count; ++i )
            {
                if( null != EventRefreshCellInfo )
                    EventRefreshCellInfo( ltNeedRefreshCell[i], GetIndex( ltNeedRefreshCell[i] ));
            }
        }
        ltNeedRefreshCell.Clear();

        // Mirrors the forward pass: it scans from the bottom and moves cells above the first one.
        if( m_nShowPos > 0  && null != Anchor )
        {
            float fTempPos = m_ltListCell[ 0 ].transform.localPosition.y + CellHeight;
            for( int i = m_ltListCell.Count-1; i >= 0; --i )
            {
                GameObject aOneCell = m_ltListCell[i];
                if( null != aOneCell )
                {
                    Vector3 posOrg = aOneCell.transform.localPosition;
                    aOneCell.transform.parent = Anchor.transform;
                    Vector3 posAcnchor = aOneCell.transform.localPosition;
                    aOneCell.transform.parent = this.gameObject.transform;
                    aOneCell.transform.localPosition = posOrg;

                    // TempBufferCount/2 is integer division here but not in the forward test. With
                    // MaxShowCount 5 and CellHeight 100, buffer 2 gives -600 here; buffer 3 also
                    // gives -600, while the forward threshold becomes 150.
                    if( posAcnchor.y <= -(MaxShowCount *CellHeight) + -(TempBufferCount/2 * CellHeight) )
                    {
                        Vector3 pos = aOneCell.transform.localPosition;
                        pos.y = fTempPos;
                        aOneCell.transform.localPosition = pos;
						if(HorizontalCount <= 1)
						{
							m_ltListCell.Sort( m_aCom );
							// Once sorted first, the moved cell gets index m_nShowPos after the
							// decrement, one before the previous first item.
							--m_nShowPos;
							if( null != EventRefreshCellInfo )
								EventRefreshCellInfo( aOneCell, GetIndex(aOneCell ));
							//单行的，看一个就够了
							break;
						}
						else
						{
							ltNeedRefreshCell.Add(aOneCell);
							if(ltNeedRefreshCell.Count >= HorizontalCount)
							{
								//横着的，看一排就够了
								break;
							}
						}
                    }
                }
            }

            if( ltNeedRefreshCell.Count > 0 )
            {
                m_ltListCell.Sort( m_aCom );
                --m_nShowPos;
            }

            for( int i = 0; i < ltNeedRefreshCell.Count; ++i )
            {
                if( null != EventRefreshCellInfo )
                    EventRefreshCellInfo( ltNeedRefreshCell[i], GetIndex( ltNeedRefreshCell[i] ));
            }
        }
    }

    public int GetShowPos()
    {
        return m_nShowPos;
    }

    public int GetIndex(GameObject aObj )
    {
        for( int i = 0; i < m_ltListCell.Count; ++i )
        {
            if( m_ltListCell[i] == aObj )
            {
				// The logical index is the list position plus the cells in skipped rows: position
				// 4, m_nShowPos 2 and 3 per row give 10. An object not in the pool gives -1.
				return i+m_nShowPos*HorizontalCount;
            }
        }

        return -1;
    }

    public float GetItemForParentPosY(int nIndex)
    {
        // Reads the cell's y in Anchor space through the same reparenting as Update, so Anchor
        // must be set; an out-of-range index returns 0.
        if(nIndex >= 0 && nIndex < m_ltListCell.Count)
        {
            m_ltListCell[nIndex].transform.parent = Anchor.transform;
            Vector3 outv = m_ltListCell[nIndex].transform.localPosition;
            m_ltListCell[nIndex].transform.parent = this.gameObject.transform;
            return outv.y;
        }

        return 0;
    }

    /// <summary>
    /// Orders by descending y, then ascending x, so the sorted pool reads top to bottom and left to
    /// right; equal positions compare as 0.
    /// </summary>
    public int Compar(GameObject aA, GameObject aB)
    {
        if(aA.transform.localPosition.y > aB.transform.localPosition.y)
        {
            return -1;
        }
        if (aA.transform.localPosition.y < aB.transform.localPosition.y)
        {
            return 1;
        }

        if (aA.transform.localPosition.x > aB.transform.localPosition.x)
        {
            return 1;
        }
        if (aA.transform.localPosition.x < aB.transform.localPosition.x)
        {
            return -1;
        }


        return 0;
    }

    /// <summary>
    /// 设置通用列表。
    /// </summary>
    /// <typeparam name="T">CELL的类型，必须是BomberUiPanel类型</typeparam>    
    /// <param name="ltCellList">创建出的CELL会添加到该列表</param>
    /// <param name="iLogic">所属的Logic</param>
    /// <param name="trsRoot">CELL需要添加到的Transform父节点</param>
    /// <param name="aScrollViewPanel">ScrollView的Panel</param>
    /// <param name="strPath">CELL的模板路径</param>
    /// <param name="nItemCount">列表项的总数量</param>
    /// <param name="nHorizontalCount">横排有多少个</param>
    /// <param name="callBack">回调的委托实现（具体刷新实行CELL的方法）</param>
    /// <param name="objAnchor">容器的缓存（可选，设置将CELL的缓存到该容器，不设置会使用容器GameObject）</param>
    /// <param name="nBufferCount">屏幕外增加多少个CELL，用于滚动需要（可选）</param>
    /// <returns>返回ListControl，iLogic为空时为null</returns>
    public static ListControl SetNormalList<T>(ref List<T> ltCellList, RENLABEX.Ui.BomberUiLogicBase iLogic, Transform trsRoot, UIPanel aScrollViewPanel, string strPath, int nItemCount, int nHorizontalCount, System.Action<T, int> callBack, GameObject objAnchor = null, int nBufferCount = 2)
		where T : RENLABEX.Ui.BomberUiPanel
    {
        // Without a logic object no cell can be created, so the method returns before even getting
        // the component.
        if (null == iLogic)
        {
            return null;
        }

        ListControl aListCtr = ListControl.Get(trsRoot.gameObject);
        if (null != aListCtr)
        {
            if( null != objAnchor )
                aListCtr.Anchor = objAnchor;

			// The buffer is counted in rows, as AddCell and Update compare it against rows.
			aListCtr.TempBufferCount = nBufferCount;
            aListCtr.ItemCount = nItemCount;
			// Goes through the setter, so 0 or a negative value becomes 1.
			aListCtr.HorizontalCount = nHorizontalCount;
            // Wraps the typed callback; a cell lacking a T component, or a null callback, is
            // skipped.
            aListCtr.EventRefreshCellInfo = (aCellObj, nIndex) =>
            {
                var cell = aCellObj.GetComponent<T>();

                if (null != cell && null != callBack)
                {
                    callBack(cell, nIndex);
                }
            };

            if (aListCtr.NeedAddNew())
            {
                // The loop is capped by nItemCount and stops once NeedAddNew reports a full pool.
                // On the first pass MaxShowCount may still hold its earlier value (0 on a new
                // component), so the buffer alone admits the first cell.
                for (int i = 0; i < nItemCount; ++i)
                {
                    if (false == aListCtr.NeedAddNew())
                    {
                        break;
                    }

                    // A failed creation ends setup early and returns the list with the cells made
                    // so far.
                    var aCellObjNew = iLogic.AddPanelWithPathAndLoacalData(strPath, trsRoot);
                    if (null == aCellObjNew)
                    {
                        return aListCtr;
                    }
                    var aCell = aCellObjNew.GetComponent<T>();
                    if (null == aCell)
                    {
                        // A panel without T is destroyed rather than kept, and setup ends.
                        UnityEngine.Object.Destroy(aCellObjNew);
                        return aListCtr;
                    }
					
					ltCellList.Add(aCell);

					// Each new cell re-measures the cell height and the visible row count: a
					// 500-high clip region and a 100-high cell give MaxShowCount 5, so with buffer
					// 2 the pool grows to 7 rows.
					Bounds anchorBounds = NGUIMath.CalculateRelativeWidgetBounds(aCellObjNew.transform);
					aListCtr.CellHeight = anchorBounds.size.y;
					aListCtr.MaxShowCount = (int)(aScrollViewPanel.finalClipRegion.w/aListCtr.CellHeight);
                    aListCtr.AddCell(aCellObjNew);
                }
            }
        }
        return aListCtr;
    }
}
