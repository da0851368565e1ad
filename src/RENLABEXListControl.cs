/*
 * Turns a child of a UIScrollView into a virtualized grid: only cells whose lines overlap the clip
 * area exist as placed GameObjects, and the rest are recycled into pools. RefreshCellCount sets
 * the item count and sizes an added UIWidget to the whole content so the scroll view can scroll.
 * It then optionally resets the position and calls Refresh, which recycles the shown cells and
 * rebuilds them through OnMoveUpdate. OnMoveUpdate, also hooked to the panel's onClipMove, turns
 * the clip edges into this transform's coordinates. UpdateTopToBottom or UpdateLeftToRight then
 * drops cells outside that range and asks EventSetupObj, through SetupLineToLine, for lines that
 * came into view. Recycled cells go through ObjectEnqueue into an untyped queue or a per-type
 * dictionary, and an optional overscroll check shows a loading object and raises
 * EventGetMoreAction.
 */
using LiteCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RENLABEXListControl : MonoBehaviour
{
    /// <summary>
    /// When true, each line is a column placed left to right and the content scrolls horizontally;
    /// otherwise each line is a row going down.
    /// </summary>
    public bool m_bHorizon;
    public UIScrollView m_uiScrollView;
    /// <summary>
    /// 一行或者一列最多显示几个 （不能填0（很重要））
    /// </summary>
    [Header("一行或者一列最多显示几个 （不能填0（很重要））")]
    public int m_nCellHorizonCount;
    /// <summary>
    /// Slot size per cell in local units; both values are used in either direction, one as the step
    /// between lines and one as the step within a line.
    /// </summary>
    public float m_fCellHeight;
    public float m_fCellWidth;
    //无线列表拖动到尽头后加载提示，例如正在加载,需要和m_nCellCount配合使用
    [SerializeField]
    [Header("无线列表加载数据时使用")]
    private GameObject m_uiLoading;

    /// <summary>
    /// Total item count set by RefreshCellCount; zero makes OnMoveUpdate do nothing.
    /// </summary>
    private int m_nCellCount;

    /// <summary>
    /// Parent for recycled cells, made in Awake under the scroll view's object with zero scale and
    /// moved far back on Z.
    /// </summary>
    private Transform m_trsUnUse;

    /// <summary>
    /// Pool for cells whose type callback is missing or returns -1.
    /// </summary>
    private Queue<GameObject> m_queneUnUsedCell = new Queue<GameObject>();
    /// <summary>
    /// Cells now shown, kept in line order; the update passes trim both ends and insert new lines
    /// at the front or the back.
    /// </summary>
    private List<GameObject> m_ltUsed = new List<GameObject>();
    public delegate void DelegateReleaseOne(GameObject aObj);

    [HideInInspector]
    public bool CanDragToGetMore;
    /// <summary>
    /// isCanGetMore is set once the overscroll passes the first threshold; isGetingMsg blocks
    /// further requests until RefreshCellCount or Release clears it.
    /// </summary>
    private bool isCanGetMore;
    private bool isGetingMsg;
    public delegate void DelegateGetMoreItem();
    public DelegateGetMoreItem EventGetMoreAction;

    /// <summary>
    /// 每次强制刷新界面后需要调用
    /// </summary>
    /// <param name="value"></param>
    public void RefreshCellCount(int value, bool bResetPosition = true, bool bUpdatePos = true)
    {
        m_nCellCount = value;

        // Every line count divides by this value, so zero is replaced by 1 and an error is logged.
        if (m_nCellHorizonCount == 0)
        {
            BLog.E(this, "RENLABEXListControl CellHorizonCount Is 0");
            m_nCellHorizonCount = 1;
        }
        if (m_uiScrollView == null)
        {
            //由于gcdlistcontrol是个内部类，只能通过getcomponents的方式获取
            m_uiScrollView = transform.parent.GetComponent<UIScrollView>();
        }
        //看了NGUI自带的UITable+UIPanel的情况后，决定为GCDListControl添加m_aWidget
        //不然会碰到大小计算不对的情况（bounds大小没包含拖动时的点，UIScrollView有bug）
        if (m_aWidget == null)
        {
            m_aWidget = gameObject.AddComponent<UIWidget>();
        }

        if (!m_bHorizon)
        {
            // The widget covers the whole list: line count times cell height, e.g. 25 items at 4
            // per line and height 100 give Ceil(6.25) = 7 lines and a height of 700; the cross
            // axis takes the panel size.
            m_aWidget.height = (int)(Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount) * m_fCellHeight);
            //看UIPanel源码，transform.position.xy其实指的最大矩形xy位置
            m_aWidget.width = (int)m_uiScrollView.panel.width;
            m_uiScrollView.movement = UIScrollView.Movement.Vertical;
        }
        else
        {
            m_aWidget.height = (int)m_uiScrollView.panel.height;
            m_aWidget.width = (int)(m_fCellWidth * (Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount)));
            m_uiScrollView.movement = UIScrollView.Movement.Horizontal;

        }

        if (bResetPosition)
        {
            //相对位置
            m_aWidget.pivot = UIWidget.Pivot.Center;
            transform.localPosition = Vector3.zero;
            m_aWidget.pivot = UIWidget.Pivot.TopLeft;

            if (!m_bHorizon)
            {
                // Keeps only the X left after the pivot change, zeroing Y and Z, and then shifts X
                // by the panel's clip offset, so the content starts at the top of the view.
                transform.localPosition = transform.localPosition.x * Vector3.right;
                transform.localPosition = new Vector3(transform.localPosition.x + m_uiScrollView.panel.clipOffset.x, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = transform.localPosition.y * Vector3.up;
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + m_uiScrollView.panel.clipOffset.y, transform.localPosition.z);
            }
        }
        // Clears the pending-request flag and hides any loading object, so a new count ends a
        // get-more cycle.
        isGetingMsg = false;
        GetingMsgRefresh(null);

        // With bUpdatePos, Refresh rebuilds the shown cells; otherwise only the scroll position is
        // reset and the existing cells stay as they are.
        if (bUpdatePos)
        {
            Refresh(bResetPosition);
        }
        else
        {
            if (m_uiScrollView != null && bResetPosition)
            {
                m_uiScrollView.ResetPosition();
            }
        }
    }



    /// <summary>
    /// Returns the live pool and used list, not copies, so callers change this control's state
    /// directly.
    /// </summary>
    public Queue<GameObject> CellQueue
    {
        get
        {
            return m_queneUnUsedCell;
        }
    }

    public List<GameObject> LtUsed
    {
        get
        {
            return m_ltUsed;
        }
    }

    //RENLABEXListControl是用来组织物体的，而不是ScrollView本身。
    //因为ScrollView加了动力学面板后移动不方便，所以从新添加个Object组织
    private void Awake()
    {
        //由于gcdlistcontrol是个内部类，只能通过getcomponents的方式获取
        if (m_uiScrollView == null)
        {
            m_uiScrollView = transform.parent.GetComponent<UIScrollView>();
        }
        if (m_uiScrollView != null)
        {
            // The clip size is read once here, and all later visibility and GotoIndex math uses
            // this cached value.
            m_aClipSize = m_uiScrollView.panel.GetViewSize();
            //删除监听
            m_uiScrollView.panel.onClipMove -= OnMoveUpdate;
            //添加监听
            m_uiScrollView.panel.onClipMove += OnMoveUpdate;
        }
        if (m_trsUnUse == null)
        {
            m_trsUnUse = new GameObject("UnUseCell").transform;//这儿不能用cellobj的tansform，不会销毁
            m_trsUnUse.parent = transform.parent;
            m_trsUnUse.localScale = Vector3.zero;
            m_trsUnUse.localPosition = Vector3.forward * -9999;
        }

        //刷新界面由相关脚本处理
        //1、初始化服务器发送来的数量
        //2、利用ObjectEnqueue得到列表数据
        //现在UIPanel的脚本已经能处理ScrollView的自动裁切功能

        UITable l_aTable = GetComponent<UITable>();
        // Any UITable here is destroyed because this control sets the cell positions itself.
        if (l_aTable != null)
        {
            //如果有UITable，不允许GCDListControl照成影响
            Destroy(l_aTable);
        }
        // Scale is forced to 1 so local units match the configured cell width and height.
        transform.localScale = Vector3.one;

    }

    /// <summary>
    /// Passes every shown cell, every untyped pooled cell and every typed pooled cell to the
    /// callback, then empties all collections; without a callback the cells are only dropped from
    /// the lists. The count goes back to 0, so OnMoveUpdate stops working.
    /// </summary>
    public void Release(DelegateReleaseOne dlRelease)
    {
        m_nCellCount = 0;
        if (dlRelease != null)
        {
            for (int i = 0; i < m_ltUsed.Count; i++)
            {
                dlRelease(m_ltUsed[i]);
            }

            while (m_queneUnUsedCell.Count > 0)
            {
                dlRelease(m_queneUnUsedCell.Dequeue());
            }

            if (m_dirQueneUnUsedCell != null)
            {
                foreach (var value in m_dirQueneUnUsedCell)
                {
                    while (value.Value.Count > 0)
                    {
                        dlRelease(value.Value.Dequeue());
                    }
                }
            }

        }

        if (m_aUiLoadingObject != null)
        {
            UnityEngine.Object.Destroy(m_aUiLoadingObject);
        }

        m_ltUsed.Clear();
        m_queneUnUsedCell.Clear();
        if (m_dirQueneUnUsedCell != null)
        {
            m_dirQueneUnUsedCell.Clear();
            m_dirQueneUnUsedCell = null;
        }

        isCanGetMore = false;
        isGetingMsg = false;
    }

    public void Release(RENLABEX.Ui.BomberUiLogicBase aUiLogic)
    {
        // For each cell, releases its NGUIPanelBase and, when a logic object is given, removes the
        // cell from it; null cells and cells without that component are skipped.
        Release(delegate (GameObject aObj)
        {
            if (aObj == null)
            {
                return;
            }

            RENLABEX.Ui.NGUIPanelBase aPanel = aObj.GetComponent<RENLABEX.Ui.NGUIPanelBase>();
            if (aPanel == null)
            {
                return;
            }

            aPanel.Release();
            if (aUiLogic != null)
            {
                aUiLogic.RemovePanel(aObj);
            }
        });
    }

    /// <summary>
    /// 跳转到某个index ， 保证0 《= nIndex < _nCount  ， 修改这儿的时候要注意ResetPostion这儿会失效
    /// </summary>
    /// <param name="nIndex"></param>
    public void GotoIndex(int nIndex)
    {
        // An out-of-range index, or content no larger than the clip region, leaves the view
        // unchanged.
        if (nIndex < 0 || nIndex >= m_nCellCount)
        {
            return;
        }
        if (!m_bHorizon)
        {
            if (!m_uiScrollView || !m_aWidget || m_aWidget.height < m_uiScrollView.panel.baseClipRegion.w)
            {
                return;
            }
            float fHeight = (int)(Mathf.Floor(nIndex / (float)m_nCellHorizonCount) * m_fCellHeight) + m_aClipSize.y / 2;
            float fMin = m_aClipSize.y / 2;
            fHeight = Math.Max(Math.Min(fHeight, m_aWidget.height - fMin), fMin);

             ToolsForUI.SetScrollViewPosition(m_uiScrollView, new Vector3(m_uiScrollView.transform.localPosition.x, Mathf.Abs(fHeight)));
        }
        else
        {
            if (!m_uiScrollView || !m_aWidget || m_aWidget.width < m_uiScrollView.panel.baseClipRegion.z)
            {
                return;
            }
            // The horizontal case uses negative values: the line offset minus half the clip,
            // clamped between -(width minus half the clip) and minus half the clip, then applied
            // as a negative X.
            float fWidth = (int)(Mathf.Floor(nIndex / (float)m_nCellHorizonCount) * -m_fCellWidth - m_aClipSize.x / 2);
            float fMax = -m_aClipSize.x / 2;
            fWidth = Math.Min(Math.Max(fWidth, -(m_aWidget.width + fMax)), fMax);
            ToolsForUI.SetScrollViewPosition(m_uiScrollView, new Vector3(-Mathf.Abs(fWidth), m_uiScrollView.transform.localPosition.y));
        }
        // Rebuilds the shown cells at once for the new position.
        OnMoveUpdate(null);
    }

    /// <summary>
    /// 由于ScrollView本身的Panel也是在Clip的，
    /// 如果ScrollView的Panel和ListControl的clip不相同，就会有误差，一般情况下ScrollView的Panel是相同的
    /// </summary>
    private Vector2 m_aClipSize;
    /// <summary>
    /// Added at runtime by RefreshCellCount and sized to the whole content; GotoIndex and Refresh
    /// compare its size with the clip.
    /// </summary>
    private UIWidget m_aWidget;

    /// <summary>
    /// EventSetupObj gives the cell for an item index and may return null to skip it;
    /// EventSetupObjType gives a pool key, with -1 for the untyped pool; EventEnqueue runs before a
    /// cell is recycled; EventSetupObjCallback runs after a new cell is placed.
    /// </summary>
    public delegate GameObject DelegateSetupObj(int nIndex);
    public delegate void DelegateSetupObjCallback(GameObject obj);
    public delegate int DelegateSetupObjType(GameObject obj);
    public delegate void DelegateEnqueue(GameObject obj);

    public DelegateSetupObj EventSetupObj;
    public DelegateSetupObjType EventSetupObjType;
    public DelegateEnqueue EventEnqueue;
    public DelegateSetupObjCallback EventSetupObjCallback;
    public Action m_RemoSetupObj;

    /// <summary>
    /// bShowLoad keeps ShowLoading from running again while the loader is up; m_aBound holds the
    /// widget bounds last computed in SetupLineToLine while m_bBoundCalc is false, and it offsets
    /// the cells and the loader.
    /// </summary>
    bool bShowLoad = false;
    Bounds m_aBound;
    bool m_bBoundCalc = false;
    private GameObject m_aUiLoadingObject;

    private void OnMoveUpdate(UIPanel panel)
    {
        // With no items nothing is shown, which also stops all work after Release.
        if (m_nCellCount == 0)
        {
            return;
        }


        // Each edge is the clip centre plus or minus half the clip size, minus this object's local
        // position, which gives the edge in cell coordinates. E.g. with a clip 400 tall, the list
        // at y 0 and a clip offset of -300, the top is -100 and the bottom is -500.
        if (m_bHorizon)
        {
            //右侧界面
            float ealypos_right = m_aClipSize.x / 2 + m_uiScrollView.panel.clipOffset.x;
            float realpos_right = -(transform.localPosition.x - ealypos_right);
            //左侧界面           
            ealypos_right = m_uiScrollView.panel.clipOffset.x - m_aClipSize.x / 2;
            float realpos_left = -(transform.localPosition.x - ealypos_right);
            UpdateLeftToRight(realpos_left, realpos_right);
        }
        else
        {
            //上面界面
            float ealypos_top = m_aClipSize.y / 2 + m_uiScrollView.panel.clipOffset.y;
            float realpos_top = -(transform.localPosition.y - ealypos_top);
            //下面界面           
             ealypos_top = m_uiScrollView.panel.clipOffset.y - m_aClipSize.y / 2;
            float realpos_bottom = -(transform.localPosition.y - ealypos_top);
            UpdateTopToBottom(realpos_top, realpos_bottom);
        }
    }

    /// <summary>
    /// 隐藏范围意外的object
    /// </summary>
    /// <param name="fTop">上方界面在transform坐标系下坐标值 负</param>
    /// <param name="fBottom">下方界面在transform坐标系下坐标值 负</param>
    private void UpdateTopToBottom(float fTop, float fBottom)
    {
        //删除上面的cell
        int nStart = 0;
        // Drops cells from the front while even their lower edge (centre minus half a cell) is
        // above fTop, and stops at the first one still in range, since the cells are in line
        // order.
        for (int i = 0; i < m_ltUsed.Count; i++)
        {
            if (m_ltUsed[i] != null)
            {
                float fPosTop = m_ltUsed[i].transform.localPosition.y - m_fCellHeight / 2;
                if (fPosTop > fTop)
                {
                    //超出上界面，隐藏
                    ObjectEnqueue(m_ltUsed[i]);
                    ++nStart;
                }
                else
                {
                    break;
                }
            }
        }
        m_ltUsed.RemoveRange(0, nStart);

        //删除下面的cell
        nStart = 0;
        // Does the same from the back: a cell leaves once its upper edge is below fBottom.
        for (int i = m_ltUsed.Count - 1; i >= 0; --i)
        {
            if (m_ltUsed[i] != null)
            {
                float fPosBottom = m_ltUsed[i].transform.localPosition.y + m_fCellHeight / 2;
                if (fPosBottom < fBottom)
                {
                    //超出下界面，隐藏
                    ObjectEnqueue(m_ltUsed[i]);
                    ++nStart;
                }
                else
                {
                    break;
                }
            }
        }
        m_ltUsed.RemoveRange(m_ltUsed.Count - nStart, nStart);

        List<GameObject> ltNeedAdd = new List<GameObject>();
        //加载上面的cell
        int nCurTop = (int)Mathf.Ceil(-fTop / m_fCellHeight);
        if (nCurTop < 1)
            nCurTop = 1;
        int nMinTop = int.MinValue;
        if (m_ltUsed.Count > 0)
        {
            nMinTop = (int)Mathf.Floor(-m_ltUsed[0].transform.localPosition.y / m_fCellHeight);
        }
        // With no kept cells, the upper pass loads every line from fTop down to fBottom.
        if (nMinTop == int.MinValue)
        {
            nMinTop = (int)Mathf.Ceil(-fBottom / m_fCellHeight);
        }
        SetupLineToLine(nCurTop, nMinTop, ltNeedAdd);
        m_ltUsed.InsertRange(0, ltNeedAdd);
        ltNeedAdd.Clear();
        //加载下面的cell
        int nCurBottom = 0;
        if (m_ltUsed.Count > 0)
        {
            // The lower pass starts one line after the last shown cell, since Ceil(-y/h) of a
            // centre in line n is n.
            nCurBottom = (int)Mathf.Ceil(-m_ltUsed[m_ltUsed.Count - 1].transform.localPosition.y / m_fCellHeight) + 1;
        }
        else
        {
            nCurBottom = (int)(Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount) - (Mathf.Ceil(Mathf.Abs(m_aWidget.height) - Mathf.Abs(fTop)) / m_fCellHeight - 1));
        }

        // It ends at the line holding fBottom, capped at the total line count.
        int nMaxBottom = (int)Mathf.Ceil(-fBottom / m_fCellHeight);
        if (nMaxBottom > Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount))
            nMaxBottom = (int)Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount);
        SetupLineToLine(nCurBottom, nMaxBottom, ltNeedAdd);
        m_ltUsed.AddRange(ltNeedAdd);




        //做最底端拖动加载
        if (CanDragToGetMore && !isGetingMsg)
        {
            //这儿本来应该是嵌套在最底端拖动，用来防止在不是最底端时做拖动加载的操作
            Vector3 cilpOffset = m_uiScrollView.panel.CalculateConstrainOffset(m_uiScrollView.bounds.min, m_uiScrollView.bounds.max);
            // CalculateConstrainOffset gives how far the content sits past its limits; past -100
            // on the scroll axis while not dragging, the loader shows and the request is armed,
            // and the request fires once the offset is back above -5.
            if (cilpOffset.y < -100f && !m_uiScrollView.isDragging)
            {
                isCanGetMore = true;
                ShowLoading();
            }
            //到底了，放开手指，开始读取下一组数据
            if (isCanGetMore && cilpOffset.y > -5f)
            {
                if (EventGetMoreAction != null)
                    EventGetMoreAction();
                isCanGetMore = false;
                isGetingMsg = true;
            }

        }
    }


    /// <summary>
    /// 隐藏范围意外的object
    /// </summary>
    /// <param name="fLeft">左边界面在transform坐标系下坐标值 负</param>
    /// <param name="fRight">右方界面在transform坐标系下坐标值 负</param>
    private void UpdateLeftToRight(float fLeft, float fRight)
    {
        //删除左边的cell
        int nStart = 0;
        for (int i = 0; i < m_ltUsed.Count; i++)
        {
            if (m_ltUsed[i] != null)
            {
                // Mirrors the vertical pass with x growing to the right: a cell leaves the front
                // once its right edge is left of fLeft, and leaves the back once its left edge is
                // right of fRight.
                float fPosTop = m_ltUsed[i].transform.localPosition.x + m_fCellWidth / 2;
                if (fPosTop < fLeft)
                {
                    //超出上界面，隐藏
                    ObjectEnqueue(m_ltUsed[i]);
                    ++nStart;
                }
                else
                {
                    break;
                }
            }
        }
        m_ltUsed.RemoveRange(0, nStart);

        //删除右边的cell
        nStart = 0;
        for (int i = m_ltUsed.Count - 1; i >= 0; --i)
        {
            if (m_ltUsed[i] != null)
            {
                float fPosBottom = m_ltUsed[i].transform.localPosition.x - m_fCellWidth / 2;
                if (fPosBottom > fRight)
                {
                    //超出下界面，隐藏
                    ObjectEnqueue(m_ltUsed[i]);
                    ++nStart;
                }
                else
                {
                    break;
                }
            }
        }
        m_ltUsed.RemoveRange(m_ltUsed.Count - nStart, nStart);

        List<GameObject> ltNeedAdd = new List<GameObject>();

        //加载左边的cell
        int nCurLeft = (int)Mathf.Ceil(fLeft / m_fCellWidth);
        if (nCurLeft < 1)
            nCurLeft = 1;
        int nMinLeft = int.MinValue;
        if (m_ltUsed.Count > 0)
        {
            nMinLeft = (int)Mathf.Floor(m_ltUsed[0].transform.localPosition.x / m_fCellWidth);
        }

        if (nMinLeft == int.MinValue)
        {
            nMinLeft = (int)Mathf.Ceil(fRight / m_fCellWidth);
        }

        SetupLineToLine(nCurLeft, nMinLeft, ltNeedAdd);
        m_ltUsed.InsertRange(0, ltNeedAdd);
        ltNeedAdd.Clear();

        //加载右边的cell
        int nCurRight = 0;
        if (m_ltUsed.Count > 0)
        {
            nCurRight = (int)Mathf.Ceil(m_ltUsed[m_ltUsed.Count - 1].transform.localPosition.x / m_fCellWidth) + 1;
        }
        else
        {
            nCurRight = (int)(Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount) - (Mathf.Ceil(Mathf.Abs(m_aWidget.width) - Mathf.Abs(fLeft)) / m_fCellWidth - 1));
        }

        int nMaxRight = (int)Mathf.Ceil(fRight / m_fCellWidth);
        if (nMaxRight > Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount))
            nMaxRight = (int)Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount);
        SetupLineToLine(nCurRight, nMaxRight, ltNeedAdd);
        m_ltUsed.AddRange(ltNeedAdd);

        //做最底端拖动加载
        if (CanDragToGetMore && !isGetingMsg)
        {
            //这儿本来应该是嵌套在最底端拖动，用来防止在不是最底端时做拖动加载的操作
            Vector3 cilpOffset = m_uiScrollView.panel.CalculateConstrainOffset(m_uiScrollView.bounds.min, m_uiScrollView.bounds.max);
            // Same get-more check as the vertical pass, on the X offset.
            if (cilpOffset.x < -100f && !m_uiScrollView.isDragging)
            {
                isCanGetMore = true;
                ShowLoading();
            }
            //到底了，放开手指，开始读取下一组数据
            if (isCanGetMore && cilpOffset.x > -5f)
            {
                if (EventGetMoreAction != null)
                    EventGetMoreAction();
                isCanGetMore = false;
                isGetingMsg = true;
            }

        }
    }

    void ShowLoading()
    {
        // The loader is made from the prefab on first use and shown again later, parented under
        // the list; a one-shot 0.5-second timer then hides it through GetingMsgRefresh.
        if (m_uiLoading != null && !bShowLoad)
        {
            //显示loading
            if (m_aUiLoadingObject == null)
                m_aUiLoadingObject = Instantiate(m_uiLoading);
            else RENLABEX.Ui.CommonDesigner.SetObjectVisable(m_aUiLoadingObject, true);

            if (m_aUiLoadingObject == null)
                return;
            Transform t = m_aUiLoadingObject.transform;
            t.parent = transform;
            t.localScale = Vector3.one;
            float posx = 0;
            float posy = 0;
            posx = m_aBound.center.x;
            posy = m_aBound.center.y;
            // Places the loader one half cell past the last line, and offsets it by the centre of
            // the cached cell bounds.
            float fLines = Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount);
            if (m_bHorizon)
                t.localPosition = new Vector3(m_fCellWidth * fLines + m_fCellWidth / 2 - posx, -(m_fCellHeight / 2) - posy);
            else
                t.localPosition = new Vector3(m_fCellWidth / 2 - posx, -(m_fCellHeight * fLines + m_fCellHeight / 2) - posy);

            bShowLoad = true;
            TimeCallBack.BeginForNormalCallBack(m_aUiLoadingObject, 0.5f, GetingMsgRefresh, TimeCallBack.E_Style.E_Style_Once);
        }
    }

    /// <summary> 
    /// 利用原来随机得到的模块类型显示模块
    /// </summary>
    /// <param name="nStart"></param>
    /// <param name="nEnd"></param>
    /// <param name="ltNeedAdd"></param>
    private void SetupLineToLine(int nStart, int nEnd, List<GameObject> ltNeedAdd)
    {

        // Loads lines nStart to nEnd inclusive, numbered from 1; an empty range, or one starting
        // past the last line, adds nothing.
        if (nStart > nEnd)
        {
            return;
        }

        int nArrCount = (int)Mathf.Ceil(m_nCellCount / (float)m_nCellHorizonCount); //算出总共有几行
        if (nStart > nArrCount)
        {
            return;
        }
        int nCount = 0; //格子id
        for (int i = nStart; i <= nEnd; i++)
        {
            for (int j = 0; j < m_nCellHorizonCount; ++j)
            {
                nCount = (i - 1) * m_nCellHorizonCount + j;//格子id 移动到下一行的过程要修改下一行的值 要减1
                if (nCount >= m_nCellCount)
                {
                    return;
                }


                // A missing or null-returning EventSetupObj leaves a gap instead of shifting later
                // items.
                if (EventSetupObj == null)
                {
                    continue;
                }
                GameObject obj = EventSetupObj(nCount);
                if (obj == null)
                {
                    continue;
                }
                ltNeedAdd.Add(obj);

                Transform t = obj.transform;
                t.parent = transform;
                t.localScale = Vector3.one;

                //获取模块中心点信息
                if (!m_bBoundCalc)
                {
                    m_aBound = NGUIMath.CalculateRelativeWidgetBounds(t);
                }
                //计算两个值 一个是水平方向位置 一个是垂直方向位置      
                if (m_bHorizon)
                {
                    t.localPosition = new Vector3(m_fCellWidth * (i - 1) + m_fCellWidth / 2 - m_aBound.center.x, -(m_fCellHeight * j + m_fCellHeight / 2) - m_aBound.center.y);
                }
                else
                {
                    t.localPosition = new Vector3(m_fCellWidth * j + m_fCellWidth / 2 - m_aBound.center.x, -(m_fCellHeight * (i - 1) + m_fCellHeight / 2) - m_aBound.center.y);
                }
                if (EventSetupObjCallback != null)
                {
                    EventSetupObjCallback(obj);
                }
            }
        }
    }

    /// <summary>
    /// Called with null by RefreshCellCount and by ShowLoading's timer; it stops the loader's
    /// timers, unparents it, hides it and lets ShowLoading run again.
    /// </summary>
    void GetingMsgRefresh(object iTarget)
    {
        if (m_aUiLoadingObject != null)
        {
            TimeCallBack.StopAllSelf(m_aUiLoadingObject);
            m_aUiLoadingObject.transform.parent = null;
            RENLABEX.Ui.CommonDesigner.SetObjectVisable(m_aUiLoadingObject, false);
        }
        bShowLoad = false;
    }
    Dictionary<int, Queue<GameObject>> m_dirQueneUnUsedCell;
    public GameObject ObjDequeue(int type)
    {
        // Returns a pooled cell of the given type, or null when that type has none spare; the
        // untyped pool is read through CellQueue.
        if (m_dirQueneUnUsedCell == null ||
            !m_dirQueneUnUsedCell.ContainsKey(type) ||
            m_dirQueneUnUsedCell[type].Count <= 0)
        {
            return null;
        }

        return m_dirQueneUnUsedCell[type].Dequeue();
    }

    /// <summary>
    /// 单个cell入列
    /// </summary>
    /// <param name="obj">需要回收的object</param>
    public void ObjectEnqueue(GameObject obj)
    {
        // EventEnqueue sees the cell before it is moved under m_trsUnUse, whose zero scale hides
        // it without deactivating it.
        if (EventEnqueue != null)
        {
            EventEnqueue(obj);
        }


        //存储进展示的list
        obj.transform.parent = m_trsUnUse;
        obj.transform.localPosition = Vector3.zero;

        //获取obj类型
        int type = -1;
        if (EventSetupObjType != null)
        {
            type = EventSetupObjType(obj);
        }
        
        //归类obj类型
        if (type == -1)
        {
            m_queneUnUsedCell.Enqueue(obj);
        }
        else
        {
            if (m_dirQueneUnUsedCell == null)
            {
                m_dirQueneUnUsedCell = new Dictionary<int, Queue<GameObject>>();
            }
            if (!m_dirQueneUnUsedCell.ContainsKey(type))
            {
                m_dirQueneUnUsedCell.Add(type, new Queue<GameObject>());
            }
            m_dirQueneUnUsedCell[type].Enqueue(obj);
        }
    }

    /// <summary>
    /// Calls the callback for each shown cell that has a component of type T; pooled cells are not
    /// visited.
    /// </summary>
    public void RefreshPanelInfo<T>(Action<T> refreshCallBack)
    {
        if (m_ltUsed != null)
        {
            T panel;
            for (int i = 0; i < m_ltUsed.Count; ++i)
            {
                if (m_ltUsed[i] != null)
                {
                    panel = m_ltUsed[i].GetComponent<T>();
                    if (panel != null)
                    {
                        if (refreshCallBack != null)
                        {
                            refreshCallBack(panel);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recycles every shown cell, optionally resets the scroll position, then rebuilds the cells
    /// for the current clip.
    /// </summary>
    public void Refresh(bool bUpdatePosition = false)
    {
        for (int i = 0; i < m_ltUsed.Count; i++)
        {
            ObjectEnqueue(m_ltUsed[i]);
        }
        m_ltUsed.Clear();

        if (bUpdatePosition)
        {
            m_uiScrollView.ResetPosition();
        }
        OnMoveUpdate(null);
        //如果item不超过界面大小，取消拖动
        if (m_uiScrollView != null && m_aWidget != null)
        {
            if (!m_bHorizon)
            {
                // Compared with the clip size cached in Awake, not the panel's current size.
                if (m_aWidget.height < m_aClipSize.y)
                {
                    m_uiScrollView.movement = UIScrollView.Movement.Custom;
                    m_uiScrollView.customMovement = Vector2.zero;
                }
                else
                {
                    m_uiScrollView.movement = UIScrollView.Movement.Vertical;
                }
            }
            else
            {
                if (m_aWidget.width < m_aClipSize.x)
                {
                    m_uiScrollView.movement = UIScrollView.Movement.Custom;
                    m_uiScrollView.customMovement = Vector2.zero;
                }
                else
                {
                    m_uiScrollView.movement = UIScrollView.Movement.Horizontal;
                }
            }
        }
    }
}
