/*
 * Builds and runs a talent screen with two trees in NGUI. Init casts the designer's logic to
 * UiTalentLogic, creates one item panel per talent for the left and right trees, and subscribes to
 * the logic's events. After a tree's table is laid out, connector lines and row background bars
 * are placed from the panels' positions. Clicking a talent selects it and fills the detail area on
 * the right. Adding a point levels the selected panel locally, deducts points through the logic,
 * records the panel and swaps the clear button for save/cancel. Save, cancel and clear results
 * come back as logic events that refresh the panels, and Release tears everything down before
 * dropping m_uiLogic.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;
using System;

public class UiTalentDesigner:NGUIDesignerBase
{
    /// <summary>
    /// Scroll views and tables for the left tree, the right tree and the condition list of the
    /// selected talent. InitItemUI picks the left or right member of each pair by E_TalentType.
    /// </summary>
    public UIScrollView      m_uiScrollViewLeft;
    public UIScrollView      m_uiScrollViewRight;
    public UIScrollView      m_uiScrollViewDesConditions;
    public UITable           m_uiTableLeft;
    public UITable           m_uiTableRight;
    public UITable           m_uiTableDesConditions;
    /// <summary>
    /// Table holding the clear, save and cancel buttons. It is re-laid out whenever their
    /// visibility changes.
    /// </summary>
    public UITable           m_uiTableButton;
    public UILabel           m_uiLabelTalentName;
    public UILabel           m_uiLabelTalentLevel;
    public UILabel           m_uiLabelNeedTalentPoint;
    public UILabel           m_uiLabelHavePoint;
    /// <summary>
    /// Show how many points are distributed in each tree, as read from
    /// GetTypeDistributionPointCount.
    /// </summary>
    public UILabel           m_uiLeftDistributionPoint;
    public UILabel           m_uiRightDistributionPoint;

    /// <summary>
    /// Hidden in Init when present.
    /// </summary>
    public GameObject         m_uiAddLvEffect;

    public UIButton          m_uiButtonAddPoint;
    public UIButton          m_uiButtonClearPoint;
    public UIButton          m_uiButtonSavePoint;
    public UIButton          m_uiButtonCancel;

    /// <summary>
    /// Typed view of the base UiLogic. It is set in Init and nulled at the end of Release.
    /// </summary>
    private UiTalentLogic m_uiLogic;

    /// <summary>
    /// Two-button confirmation for the plain clear path. It is created on first use and nulled by
    /// OnCloseMessageBox, so each clear request gets a fresh box.
    /// </summary>
    private UiMessageBoxLogic          m_aMessage;

    /// <summary>
    /// Item panels per tree, in the same order as the logic's talent list for that tree.
    /// ReturnUpdateUI pairs panel j with info j, and nArrowLastIndex is resolved against these
    /// lists.
    /// </summary>
    private List<UiTalentItemPanel>       m_ltLeftUiTalentItemPanel     = new List<UiTalentItemPanel>();
    private List<UiTalentItemPanel>       m_ltRightUiTalentItemPanel    = new List<UiTalentItemPanel>();
    private List<UiTalentConditionDesPanel> m_ltUiTalentConditionDesPanel = new List<UiTalentConditionDesPanel>();
    private List<UiTalentItemPanel>       m_ltOperationUiTalentItemPanel  = new List<UiTalentItemPanel>();  //记录操作过的天赋

    /// <summary>
    /// Background bars created under each item's DownTransform, kept so DisposeUI can remove them.
    /// </summary>
    private List<UISprite>                m_ltSpriteLineBg              = new List<UISprite>();
    /// <summary>
    /// Connector lines, one per talent that has a predecessor. Their visibility is recomputed in
    /// UpdateTalentLineActive.
    /// </summary>
    private List<UiTalentLinePanel>       m_ltUiTalentLinePanel         = new List<UiTalentLinePanel>();

    /// <summary>
    /// Panel whose details show on the right and which the add button acts on.
    /// </summary>
    private UiTalentItemPanel             m_SelectedItemPanel;

    public override void Init()
    {
        base.Init();

        // If the cast yields null, no UI is built and no events are subscribed. Release still
        // dereferences m_uiLogic, so Init must have found a UiTalentLogic.
        this.m_uiLogic = (UiTalentLogic)this.UiLogic;
        if (null != m_uiLogic)
        {
            InitUI();

            // The logic raises these after it handles server replies or item clicks. Release
            // removes exactly these five handlers.
            this.m_uiLogic.EventReturnTalentInfoUpdate += ReturnUpdateUI;
            this.m_uiLogic.EventItemClickCallBack += OnItemClick;
            this.m_uiLogic.EventClearTalentPoint += ReturnClearTalentPoint;
            this.m_uiLogic.EventSaveTalentInfo += ReturnSaveTalentInfo;
            this.m_uiLogic.EventCancelOperation += ReturnCancelOperation;
        }


        if (null != m_uiAddLvEffect)
        {
            m_uiAddLvEffect.SetActive(false);
        }
    }

    private void InitUI()
    {
        if (m_uiButtonAddPoint != null)
        {
            // The add handler is wired here and removed in Release. The clear, save and cancel
            // handlers are wired through UpdateButtonState instead.
            UIEventListener.Get(m_uiButtonAddPoint.gameObject).onClick += OnAddPoint;
        }

        InitItemUI();
        // No talent is selected yet at this point, so UpdateRightLabel leaves the detail area as
        // it is.
        UpdateRightLabel();

        // Starts in view mode: the clear button is shown and save/cancel are hidden. The init flag
        // subscribes all three click handlers, once for the lifetime of the designer.
        UpdateButtonState(true, true, false);
    }

    private void InitItemUI()
    {
        if (null != m_uiLogic )
        {
            // The loop casts 0 and 1 to E_TalentType. It relies on the left and right trees being
            // those two values.
            int nTypeNum = 2; //天赋分为左右2个类型
            for (int i = 0; i < nTypeNum; i++)
            {
                UiTalentLogic.E_TalentType eTalentType = (UiTalentLogic.E_TalentType)i;
                GameObject goItem = null;
                List<TalentInfo> ltTalentInfo = null;
                // Panels whose talent has a predecessor (nArrowLastIndex > 0). Only these get
                // connector lines.
                List<UiTalentItemPanel> ltNeedPreIdUiTalentItemPanel = new List<UiTalentItemPanel>();  //存储需要前置id的天赋

                UITable uiTable = eTalentType == UiTalentLogic.E_TalentType.LeftTalent ? m_uiTableLeft : m_uiTableRight;
                UIScrollView uiScrollView = eTalentType == UiTalentLogic.E_TalentType.LeftTalent ? m_uiScrollViewLeft : m_uiScrollViewRight;
                List<UiTalentItemPanel> ltUiTalentItemPanel = GetCurrentTypeTalentItem((UiTalentLogic.E_TalentType)i);
                // Captured by the onReposition delegate and passed by value. Each tree's first row
                // therefore starts unmirrored.
                bool bIsReverse = false;
                if (null != uiTable)
                {
                    ltTalentInfo = m_uiLogic.GetCurrentTypeTalentInfo(eTalentType);
                    
                    for (int j = 0; j < ltTalentInfo.Count; j++)
                    {
                        // One panel is created per TalentInfo, visible or not. This keeps panel
                        // index equal to info index, which the predecessor lookups rely on.
                        goItem = m_uiLogic.AddPanelWithPath(m_uiLogic.m_strItemUiPath, uiTable.transform);
                        if (null != goItem)
                        {
                            UiTalentItemPanel uiTalentItemPanel = goItem.GetComponent<UiTalentItemPanel>();
                            if (null != uiTalentItemPanel)
                            {
                                uiTalentItemPanel.transform.localPosition = Vector3.zero;
                                uiTalentItemPanel.transform.localRotation = Quaternion.identity;
                                uiTalentItemPanel.transform.localScale = Vector3.one;

                                if (ltTalentInfo[j].bIsVisible)
                                {
                                    uiTalentItemPanel.UiLogic = m_uiLogic;
                                    uiTalentItemPanel.SetData(ltTalentInfo[j]);
                                }
                                else
                                {
                                    // Hidden talents keep a placeholder panel without data or
                                    // logic. ReturnUpdateUI also skips them.
                                    uiTalentItemPanel.SetAllObjPoint();
                                }
                                if (ltTalentInfo[j].nArrowLastIndex > 0)
                                {
                                    ltNeedPreIdUiTalentItemPanel.Add(uiTalentItemPanel);
                                }

                                ltUiTalentItemPanel.Add(uiTalentItemPanel);
                            }
                        }
                    }

                    // Lays the items into the grid. The line code below reads item
                    // localPosition.y, so it can only be correct after layout.
                    uiTable.Reposition();

                    uiScrollView.ResetPosition();
                    // The delegate is assigned after this Reposition call, so it runs on a later
                    // reposition of the table. At that point positions are final. Lines are
                    // computed first, because InitItemLine returns the indices whose background
                    // bars must be shown.
                    uiTable.onReposition = delegate()
                    {
                        ///计算需要加横线背景的天赋index
                        List<int> ltLineBgIndexArr = InitItemLine(ltNeedPreIdUiTalentItemPanel, ltUiTalentItemPanel, uiTable == null ? 0 : uiTable.columns);
                        ///初始化天赋连线背景
                        InitItemLineBg(ltUiTalentItemPanel, uiTable == null ? 0 : uiTable.columns, bIsReverse, ltLineBgIndexArr);

                        // When the logic reports its info is already open, the panels are
                        // refreshed once the lines exist, so line visibility is computed too.
                        if (m_uiLogic.IsOpenReturnInfo)
                        {
                            ReturnUpdateUI();
                        }
                    };
                }
            }
        }
    }
    /// <summary>
    /// 初始化天赋间的横线背景
    /// </summary>
    /// <param name="ltUiTalentItemPanel">天赋的ui列表</param>
    /// <param name="nColumns">一行天赋个数</param>
    /// <param name="bIsReverse">是否反向</param>
    /// <param name="ltLineBgIndexArr">横线需要显示的天赋index列表</param>
    private void InitItemLineBg(List<UiTalentItemPanel> ltUiTalentItemPanel, int nColumns, bool bIsReverse, List<int> ltLineBgIndexArr)
    {
        // 1-based count of items walked so far, used to detect the end of each row. It advances
        // even for items without a DownTransform, so it stays equal to i + 1.
        int nNum = 1;
        for (int i = 0; i < ltUiTalentItemPanel.Count; i++)
        {
            if (null != ltUiTalentItemPanel[i].DownTransform)
            {
                // Every item with a DownTransform gets a bar. Bars start hidden and are shown only
                // when their index was returned by InitItemLine.
                GameObject goItem = m_uiLogic.AddPanelWithPath(m_uiLogic.m_strLineBgUiPath, ltUiTalentItemPanel[i].DownTransform);
                if (null != goItem)
                {
                    UISprite uiLineBgSprite = goItem.GetComponent<UISprite>();
                    if (null != uiLineBgSprite)
                    {
                        uiLineBgSprite.transform.localScale = Vector3.one;
                        uiLineBgSprite.transform.localPosition = Vector3.zero;
                        uiLineBgSprite.transform.localRotation = Quaternion.identity;
                        uiLineBgSprite.gameObject.SetActive(false);
                        for (int j = 0; j < ltLineBgIndexArr.Count; j++)
                        {
                            if (i == ltLineBgIndexArr[j])
                            {
                                uiLineBgSprite.gameObject.SetActive(true);
                                break;
                            }
                        }

                        ///若仍然可见，且是反向，则按180度旋转
                        if(uiLineBgSprite.gameObject.activeSelf && bIsReverse)
                        {
                            // Mirroring around Y points the bar the other way on alternate rows.
                            uiLineBgSprite.transform.localEulerAngles = new Vector3(0, 180, 0);
                        }

                        // Flips direction after every full row, which gives a snake layout. With 4
                        // columns, items 0–3 are normal, nNum reaches 4 at i = 3 and flips, items
                        // 4–7 are mirrored, and nNum = 8 flips it back.
                        if (nNum >= nColumns && nNum % nColumns == 0)
                        {
                            bIsReverse = !bIsReverse;
                        }

                        m_ltSpriteLineBg.Add(uiLineBgSprite);
                    }
                }
            }

            nNum++;
        }
    }
    /// <summary>
    /// 初始化天赋间的连线
    /// </summary>
    /// <param name="ltNeedPreIdUiTalentItemPanel">需要激活该天赋的天赋列表</param>
    /// <param name="ltUiTalentItemPanel">天赋的UI列表</param>
    /// <param name="nColumns">一行天赋的个数</param>
    /// <returns>返回需要显示横线背景的天赋index列表</returns>
    private List<int> InitItemLine(List<UiTalentItemPanel> ltNeedPreIdUiTalentItemPanel, List<UiTalentItemPanel> ltUiTalentItemPanel, int nColumns)
    {
        // Collects the grid indices whose background bar should show: each predecessor's cell plus
        // the cells straight below it, down to the dependent talent.
        List<int> ltLineBgIndexArr = new List<int>();

        for (int i = 0; i < ltNeedPreIdUiTalentItemPanel.Count; i++)
        {
            UiTalentItemPanel uiTalentItemPanel = ltNeedPreIdUiTalentItemPanel[i];
            TalentInfo talentInfo = uiTalentItemPanel.TalentInfo;

            // nArrowLastIndex is a 1-based position of the predecessor in the same tree's panel
            // list, hence the minus one.
            int nIndex = talentInfo.nArrowLastIndex - 1;
            UiTalentItemPanel uiPreTalentItemPanel = ltUiTalentItemPanel[nIndex];
            ltLineBgIndexArr.Add(nIndex);
   

            int j = 0;
            // Steps down one row per pass, because adding nColumns moves to the same column in the
            // next row. Example: nArrowLastIndex 2, 4 columns, nTalentPostion 13 gives nIndex 1.
            // The loop adds 5 and 9, then stops because 13 is not below 13, so bars show at 1, 5
            // and 9.
            while ((j = nIndex = nIndex + nColumns) < talentInfo.nTalentPostion)
            {
                ltLineBgIndexArr.Add(j);
            }

            if (null != uiTalentItemPanel && null != uiPreTalentItemPanel && null != uiPreTalentItemPanel.DownTransform)
            {
                float fParentTalentItemPanelYpos = Mathf.Abs(uiPreTalentItemPanel.transform.localPosition.y);//父级天赋的坐标y

                // NGUI rows grow downward with negative y, so absolute values are compared. The
                // child's height is subtracted so the line ends at the child's top edge rather
                // than its pivot.
                float fTalentItemPanelYpos = Mathf.Abs(uiTalentItemPanel.transform.localPosition.y) - uiTalentItemPanel.ItemHeight; //天赋的坐标y,数值要减去物体自身的高度

                // The line is parented to the predecessor's DownTransform, so it starts below the
                // predecessor and hangs downward.
                GameObject goLine = m_uiLogic.AddPanelWithPath(m_uiLogic.m_strLineUiPath, uiPreTalentItemPanel.DownTransform);
                if (null != goLine)
                {
                    UiTalentLinePanel uiTalentLinePanel = goLine.GetComponent<UiTalentLinePanel>();
                    if (null != uiTalentLinePanel)
                    {
                        uiTalentLinePanel.transform.localPosition = Vector3.zero;
                        uiTalentLinePanel.transform.localScale =Vector3.one;
                        uiTalentLinePanel.transform.localRotation = Quaternion.identity;

                        uiTalentLinePanel.SetData(talentInfo);
                        // Length is the gap between the two items, truncated to int. Example:
                        // parent y −100, child y −400, ItemHeight 80 gives 400 − 80 − 100 = 220.
                        uiTalentLinePanel.SetLineHeight((int)(fTalentItemPanelYpos - fParentTalentItemPanelYpos));
                        m_ltUiTalentLinePanel.Add(uiTalentLinePanel);
                    }
                }
            }
        }

        return ltLineBgIndexArr;
    }

    /// <summary>
    /// 更新按钮状态
    /// </summary>
    /// <param name="bIsVisibleClearButton">是否显示加点，重置的按钮</param>
    /// <param name="bIsInit">bIsInit ： 是否要加载</param>
    /// <param name="bIsRelease">bIsRelease  ： 是否要卸载</param>
    private void UpdateButtonState(bool bIsVisibleClearButton = true, bool bIsInit = false, bool bIsRelease = false)
    {
        if (null != m_uiButtonClearPoint) 
        {
            if (bIsInit)
            {
                UIEventListener.Get(m_uiButtonClearPoint.gameObject).onClick += OnClearPoint;
            }
            if (bIsRelease)
            {
                UIEventListener.Get(m_uiButtonClearPoint.gameObject).onClick -= OnClearPoint;
            }
            m_uiButtonClearPoint.gameObject.SetActive(bIsVisibleClearButton);
        }
        if (null != m_uiButtonSavePoint)
        {
            if (bIsInit)
            {
                UIEventListener.Get(m_uiButtonSavePoint.gameObject).onClick += OnSavePoint;
            }
            if (bIsRelease)
            {
                UIEventListener.Get(m_uiButtonSavePoint.gameObject).onClick -= OnSavePoint;
            }
            m_uiButtonSavePoint.gameObject.SetActive(!bIsVisibleClearButton);
        }
        if (null != m_uiButtonCancel)
        {
            if (bIsInit)
            {
                UIEventListener.Get(m_uiButtonCancel.gameObject).onClick += OnCancel;
            }
            if (bIsRelease)
            {
                UIEventListener.Get(m_uiButtonCancel.gameObject).onClick -= OnCancel;
            }
            m_uiButtonCancel.gameObject.SetActive(!bIsVisibleClearButton);
        }
        if (null != m_uiTableButton)
        {
            // Re-lays out the button row after visibility changes.
            m_uiTableButton.Reposition();
        }
    }

    private void OnAddPoint(GameObject go)
    {
        if (null != m_uiLogic)
        {
            if (null != m_SelectedItemPanel)
            {
                // Raises the level on the panel's TalentInfo locally. Nothing reaches the server
                // until save.
                m_SelectedItemPanel.UpdateAddLevel();

                // Deducts the spent points in the logic. UpdateRightLabel runs after this so the
                // remaining-points label and the add button's enabled state reflect the new
                // balance.
                m_uiLogic.DelTalentPoint(m_SelectedItemPanel.TalentInfo);

                UpdateRightLabel();

                AddOperationList();

                if (null != m_SelectedItemPanel.TalentInfo)
                {
                    // A new point can bring other locked talents of the same tree past their
                    // required point total, so they are re-checked here.
                    UpdateNeedAllTalentUnlockState(m_SelectedItemPanel.TalentInfo);
                }
            }

            // Any add switches to editing mode, showing save/cancel and hiding clear.
            UpdateButtonState(false, false, false);
            UpdateDistributionPoint();
            UpdateTalentLineActive();
        }
    }

    /// <summary>
    /// 添加操作记录
    /// </summary>
    private void AddOperationList()
    {
        // Records each operated panel once, matched by talent id. Repeated adds on one talent keep
        // a single entry, and save later reads its final level from the shared TalentInfo.
        bool bIsBeenRecord = false; //该天赋已经在记录里
        /// 存储操作过的天赋列表
        for (int i = 0; i < m_ltOperationUiTalentItemPanel.Count; i++)
        {
            if (null != m_ltOperationUiTalentItemPanel[i]
                && null != m_SelectedItemPanel
                && null != m_ltOperationUiTalentItemPanel[i].TalentInfo
                && null != m_SelectedItemPanel.TalentInfo
                && m_SelectedItemPanel.TalentInfo.nTalentId == m_ltOperationUiTalentItemPanel[i].TalentInfo.nTalentId)
            {
                bIsBeenRecord = true;
                break;
            }
        }
        if(!bIsBeenRecord)
        {
             m_ltOperationUiTalentItemPanel.Add(m_SelectedItemPanel);
        }
    }

    private void OnClearPoint(GameObject go)
    {
        if (null != m_uiLogic)
        {
            /// 判断下是否有分配天赋点

            bool bIsHavePoint = m_uiLogic.IsHavePoint();

            // With nothing distributed there is nothing to clear, so a notice is shown and no
            // dialog opens.
            if (!bIsHavePoint)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90096488);
                return;
            }
        }
        // With a ClearPointNumber of zero or less, a plain confirm/cancel box is shown. Otherwise
        // the dialog shows the required item and the bag count.
        if(m_uiLogic.ClearPointNumber <= 0)
        {
            UiMessageBoxLogic.DelegateBtnCallBack UiMessageBoxStopDelegate = delegate()
            {
                if (null != m_uiLogic)
                {
                    // Only sends the request. The panels refresh when the logic raises
                    // EventClearTalentPoint.
                    m_uiLogic.SendClearTalent();
                    OnCloseMessageBox();
                }
            };

            if (null == m_aMessage)
            {
                m_aMessage = new UiMessageBoxLogic();
            }

            m_aMessage.OpenForLeftAndRightBtn(90090483, 90090482, 90090486, 90090485, OnCloseMessageBox, UiMessageBoxStopDelegate);
        }
        else
        {
            int nItemId = 50000028;

            int bagItemCount = 0;
            // One item is required per clear. nOwn and the displayed text use this count.
            int nNeedItemCount = 1;//扣除道具数量

            bool isBagItemNotEnough = false;

            // Counted once here for the dialog's display. The OK callback counts again when
            // clicked.
            bagItemCount = m_uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
            isBagItemNotEnough = bagItemCount < nNeedItemCount;


            List<UiMessageBoxWithItemLogic.ItemDisplayInfo> itemInfoArr = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
            UiMessageBoxWithItemLogic.BtnDesc okbtn = new UiMessageBoxWithItemLogic.BtnDesc();
            UiMessageBoxWithItemLogic.BtnDesc closebtn = new UiMessageBoxWithItemLogic.BtnDesc();

            UiMessageBoxWithItemLogic.ItemDisplayInfo itemInfo = new UiMessageBoxWithItemLogic.ItemDisplayInfo();
            itemInfoArr.Add(itemInfo);

            ItemBaseData itemBaseData = null;
            // Looked up defensively. When the item is missing from the table, the dialog has no
            // item data and an empty name.
            if (AData<ItemBaseData>.Dict.ContainsKey(nItemId))
            {
                itemBaseData = AData<ItemBaseData>.Dict[nItemId];
            }
            if (null != itemBaseData)
            {
                itemInfo.aItem = itemBaseData;
            }

            ///确定按钮，点击回调
            okbtn.EventCallback = delegate()
            {
                if (null != m_uiLogic && null != m_uiLogic.MoudlePlay)
                {
                    // Re-reads the bag when the button is clicked, since the count can change
                    // while the dialog is open. The captured locals are overwritten with the fresh
                    // values.
                    bagItemCount = m_uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
                    isBagItemNotEnough = bagItemCount < nNeedItemCount;


                    if (isBagItemNotEnough)
                    {
                        m_uiLogic.MoudlePlay.ShowNotice(90090487);
                    }
                    else
                    {
                        m_uiLogic.SendClearTalent();
                    }

                    // The dialog closes whether or not the clear was sent.
                    m_uiLogic.MoudlePlay.MessageBoxWithItemLogic.Close();
                }
            };
            ///取消按钮，点击回调
            closebtn.EventCallback = delegate()
            {
                if (null != m_uiLogic && null != m_uiLogic.MoudlePlay)
                {
                    m_uiLogic.MoudlePlay.MessageBoxWithItemLogic.Close();
                }
            };

            okbtn.strBtnText = CTools.GetTextByStrID(90090485);
            closebtn.strBtnText = CTools.GetTextByStrID(90090486);
            itemInfo.eShowType = UiMessageBoxWithItemLogic.EItemShowType.NominalValueAndBagHaveAndMyItem;
            itemInfo.nNeed = nNeedItemCount;
            itemInfo.nOwn = bagItemCount;

            string strItemName = string.Empty;
            if (null != itemBaseData && null != itemBaseData.name)
            {
                strItemName = AData<ItemBaseData>.Dict[nItemId].name;
            }

            string strTipDesc = string.Format(CTools.GetTextByStrID(90090484), strItemName, nNeedItemCount);
            // Closes any item dialog already open before showing this one, so only one is visible.
            m_uiLogic.MoudlePlay.MessageBoxWithItemLogic.Close();
            m_uiLogic.MoudlePlay.ShowMessageWithItems_String(CTools.GetTextByStrID(90090483), strTipDesc, CTools.GetTextByStrID(90020670), itemInfoArr.ToArray(), closebtn, okbtn);
        }
        
    }

    /// <summary>
    /// 关闭消息框
    /// </summary>
    private void OnCloseMessageBox()
    {
        // Does nothing when no box is open, so Release can always call it.
        if (null != m_aMessage)
        {
            m_aMessage.Close();
            m_aMessage = null;
        }
    }

    private void OnSavePoint(GameObject go)
    {
        if (null != m_uiLogic)
        {
            // Two parallel arrays, where index i holds one recorded talent's id and level. A null
            // entry leaves 0 in both slots, and an empty record sends empty arrays.
            int[] nTalentsIdArr = new int[m_ltOperationUiTalentItemPanel.Count];
            int[] nTalentLevelArr = new int[m_ltOperationUiTalentItemPanel.Count];

            for (int i = 0; i < m_ltOperationUiTalentItemPanel.Count; i++)
            {
                if (null != m_ltOperationUiTalentItemPanel[i])
                {
                    nTalentsIdArr[i] = m_ltOperationUiTalentItemPanel[i].TalentInfo.nTalentId;
                    nTalentLevelArr[i] = m_ltOperationUiTalentItemPanel[i].TalentInfo.nTalentLevel;
                }
            }
            m_uiLogic.SendSaveTalent(nTalentsIdArr, nTalentLevelArr);
        }
    }

    private void OnCancel(GameObject go)
    {
        if (null != m_uiLogic)
        {
            // Reverting happens in the logic. The UI resets when EventCancelOperation reaches
            // ReturnCancelOperation.
            m_uiLogic.CancelOperationAllTalentInfo();
        }
    }


    //-------------------callback----------------------

    private void ReturnClearTalentPoint()
    {
        // A clear result needs the same full refresh as an info update.
        ReturnUpdateUI();
    }
    private void ReturnSaveTalentInfo()
    {
        // Selection goes back to the first left talent, and the default UpdateButtonState call
        // returns to view mode.
        DefaultSelectedFirst();

        UpdateButtonState();
        /// 保存成功

        for (int i = 0; i < m_ltOperationUiTalentItemPanel.Count; i++)
        {
            if (null != m_ltOperationUiTalentItemPanel[i])
            {
                // Re-applies each operated panel's own TalentInfo so it redraws in its saved
                // state. The record is then emptied for the next editing session.
                m_ltOperationUiTalentItemPanel[i].SetData(m_ltOperationUiTalentItemPanel[i].TalentInfo);
            }
        }
        m_ltOperationUiTalentItemPanel.Clear();
    }
    private void ReturnCancelOperation()
    {
        // Cancel returns to view mode before the panels are refreshed.
        UpdateButtonState();

        if (null != m_uiLogic)
        {
            for (int i = 0; i < m_ltUiTalentLinePanel.Count; i++)
            {
                if (null != m_ltUiTalentLinePanel[i] && null != m_ltUiTalentLinePanel[i].TalentInfo)
                {
                    List<TalentInfo> ltTalentInfo = m_uiLogic.GetCurrentTypeTalentInfo(m_ltUiTalentLinePanel[i].TalentInfo.eType);
                    for (int j = 0; j < ltTalentInfo.Count; j++)
                    {
                        if (ltTalentInfo[j].bIsVisible && ltTalentInfo[j].nTalentId == m_ltUiTalentLinePanel[i].TalentInfo.nTalentId)
                        {
                            // Rebinds each line to the visible TalentInfo the logic now holds for
                            // that id. UpdateTalentLineActive then reads the current levels from
                            // these instances.
                            m_ltUiTalentLinePanel[i].TalentInfo = ltTalentInfo[j];
                            break;
                        }
                    }
                }
            }
        }
        ReturnUpdateUI();
    }



    /// <summary>
    /// while item select and display the info of the right-side
    /// </summary>
    /// <param name="item"></param>
    private void SetSelectedItemPanel(UiTalentItemPanel item)
    {
		// Clears the flag on the old selection only. Setting isSelected on the new panel is left
		// to the callers.
		if(null != m_SelectedItemPanel && null != m_SelectedItemPanel)
		{
			m_SelectedItemPanel.isSelected = false;
		}
		
        m_SelectedItemPanel = item;
        if (null != m_SelectedItemPanel)
        {
            // Detail area is rebuilt only for a non-null selection. Passing null keeps the
            // previous labels.
            UpdateRightLabel();
        }
    }

    private void ReturnUpdateUI()
    {
        int nTypeNum = 2; //天赋分为左右2个类型
        for (int i = 0; i < nTypeNum; i++)
        {
            List<TalentInfo> ltTalentInfo = null;
            UiTalentLogic.E_TalentType eType = (UiTalentLogic.E_TalentType)i;
            ltTalentInfo = m_uiLogic.GetCurrentTypeTalentInfo(eType);
            List<UiTalentItemPanel> ltUiTalentItemPanel = GetCurrentTypeTalentItem(eType);
            for (int j = 0; j < ltUiTalentItemPanel.Count; j++)
            {
                // Panel j is paired with info j of the same tree. Hidden talents and indexes past
                // the info list are skipped, so their placeholders stay untouched.
                if (j < ltTalentInfo.Count && ltTalentInfo[j].bIsVisible && null != ltUiTalentItemPanel[j])
                {
                    ltUiTalentItemPanel[j].SetData(ltTalentInfo[j]);
                }
            }
        }

        // Order matters: selection and the detail area first, then the distribution labels, then
        // line visibility from the freshly set levels.
        DefaultSelectedFirst();
        UpdateDistributionPoint();
        UpdateTalentLineActive();
    }

    private void UpdateDistributionPoint()
    {
        if (null != m_uiLogic)
        {
            if (null != m_uiLeftDistributionPoint)
            {
                // Appending string.Empty turns the integer count into label text.
                m_uiLeftDistributionPoint.text = m_uiLogic.GetTypeDistributionPointCount(UiTalentLogic.E_TalentType.LeftTalent) + string.Empty;
            }
            if (null != m_uiRightDistributionPoint)
            {
                m_uiRightDistributionPoint.text = m_uiLogic.GetTypeDistributionPointCount(UiTalentLogic.E_TalentType.RightTalent) + string.Empty;
            }
        }
    }

    private void DefaultSelectedFirst()
    {
        if (null != m_SelectedItemPanel)
        {
            m_SelectedItemPanel.isSelected = false;
            m_SelectedItemPanel = null;
        }
        // Only the left tree supplies a default. When it is empty, the selection stays null.
        if (null != m_ltLeftUiTalentItemPanel && m_ltLeftUiTalentItemPanel.Count > 0)
        {
            SetSelectedItemPanel(m_ltLeftUiTalentItemPanel[0]);
            m_SelectedItemPanel.isSelected = true;
        }
    }

    /// <summary>
    /// Item chosen callback
    /// </summary>
    /// <param name="go"></param>
    private void OnItemClick(GameObject go)
    {
        if (null != m_uiLogic)
        {
            if (null != go)
            {
                UiTalentItemPanel uiTalentItemPanel = go.GetComponent<UiTalentItemPanel>();
                if (null != uiTalentItemPanel)
                {
                    // isSelected is set again after the switch, as SetSelectedItemPanel clears it on
                    // the previously selected panel, which may be this one.
                    uiTalentItemPanel.isSelected = true;
                    TalentInfo info = uiTalentItemPanel.TalentInfo;
                    if (null != info)
                    {
                        SwitchSelectedItemPanel(uiTalentItemPanel);
                        uiTalentItemPanel.isSelected = true;
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// 右侧区域的ui显示
    /// </summary>
    private void UpdateRightLabel()
    {
        // Remains null with no selection, in which case nothing in the detail area changes.
        TalentInfo info = null;

        if (null != m_SelectedItemPanel)
        {
            info = m_SelectedItemPanel.TalentInfo;
        }
        if (null != m_uiLogic && null != info)
        {
            if (null != m_uiLabelTalentName)
            {
                m_uiLabelTalentName.text = info.sTalentName;
            }
            if (null != m_uiLabelTalentLevel)
            {
                // Shown as current over maximum, e.g. 2/5.
                m_uiLabelTalentLevel.text = info.nTalentLevel + "/" + info.nMaxLevel;
            }
            if (null != m_uiLabelNeedTalentPoint)
            {
                // At max level no further cost applies, so "--" replaces the number.
                m_uiLabelNeedTalentPoint.text = info.IsMaxLevel? "--" : info.nNeedTalentPoint + string.Empty;
            }
            if (null != m_uiLabelHavePoint)
            {
                m_uiLabelHavePoint.text = m_uiLogic.HaveTalentPoint.ToString();
            }
            // Old condition rows are destroyed before new ones are added, so rows never pile up
            // between selections.
            DisposeRightUI();

            bool bIsUnLockConditions = false;  //是否解锁了条件

            // Casts 0, 1 and 2 to E_TalentDesType. One condition row is created per value, except
            // where it is skipped below.
            int nTypeNum = 3; //天赋右侧条件类型为3
            for (int i = 0; i < nTypeNum; i++)
            {
                UiTalentLogic.E_TalentDesType eType = (UiTalentLogic.E_TalentDesType)i;
                if (eType == UiTalentLogic.E_TalentDesType.CheckDistributionPoint)
                {
                    // At max level, or when the talent has no unlock level, predecessor or
                    // point-total requirement, the distribution row is left out and its condition
                    // counts as met.
                    if (info.IsMaxLevel || !IsExistConditions(info))
                    {
                        bIsUnLockConditions = true;
                        continue;
                    }
                }
                if (null != m_uiTableDesConditions)
                {
                    GameObject goItem = m_uiLogic.AddPanelWithPath(m_uiLogic.m_strTitleLableUiPath, m_uiTableDesConditions.transform);
                    if (null != goItem)
                    {
                        UiTalentConditionDesPanel uiDesPanel = goItem.GetComponent<UiTalentConditionDesPanel>();
                        if (null != uiDesPanel)
                        {
                            uiDesPanel.transform.localPosition = Vector3.zero;
                            uiDesPanel.transform.localRotation = Quaternion.identity;
                            uiDesPanel.transform.localScale = Vector3.one;

                            uiDesPanel.UiLogic = m_uiLogic;
                            uiDesPanel.SetData(info, eType);
                            if (eType == UiTalentLogic.E_TalentDesType.CheckDistributionPoint)
                            {
                                // Only the CheckDistributionPoint row decides bIsUnLockConditions.
                                // The other two rows are display only.
                                bIsUnLockConditions = uiDesPanel.IsUnLockConditions;
                            }
                            m_ltUiTalentConditionDesPanel.Add(uiDesPanel);
                        }
                    }
                }
            }
            if (null != m_uiTableDesConditions)
            {
                m_uiTableDesConditions.Reposition();
            }
            

            if (null != m_uiButtonAddPoint)
            {
                // Enabled only when the talent is unlocked, its conditions are met, it is below
                // max level, it costs no more than the points held, and at least one point is
                // held. Example: 3 points held and a cost of 5 keeps it disabled.
                if (!info.bIsUnLock || !bIsUnLockConditions || info.IsMaxLevel || info.nNeedTalentPoint > m_uiLogic.HaveTalentPoint || m_uiLogic.HaveTalentPoint <= 0)
                {
                    m_uiButtonAddPoint.isEnabled = false;
                }
                else
                {
                    m_uiButtonAddPoint.isEnabled = true;
                }
            }

            if (null != m_uiScrollViewDesConditions)
            {
                // Scrolls the condition list back to the top after its contents change.
                m_uiScrollViewDesConditions.ResetPosition();
            }

        }

    }

    /// <summary>
    /// 是否存在前置天赋\玩家等级\天赋点前置条件
    /// </summary>
    /// <returns></returns>
    private bool IsExistConditions(TalentInfo info)
    {
        if (info.nUnlockLevel > 0)
        {
            return true;
        }

        // Index 1 of sPreTalentConditions is the required predecessor level read in
        // UpdateTalentLineActive, so an array with fewer than two entries counts as no predecessor
        // requirement.
        if (null != info.sPreTalentConditions && info.sPreTalentConditions.Length > 1)
        {
            return true;
        }

        if (info.nNeedAllTalentPoint > 0)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 切换选中天赋
    /// </summary>
    private void SwitchSelectedItemPanel(UiTalentItemPanel itemPanel)
    {
        // Searches the left tree first, then the right. A panel in neither leaves the selection
        // unchanged.
        int nIndex = m_ltLeftUiTalentItemPanel.IndexOf(itemPanel);
        if (nIndex >= 0)
        {
            SetSelectedItemPanel(m_ltLeftUiTalentItemPanel[nIndex]);
        }
        else
        {
            nIndex = m_ltRightUiTalentItemPanel.IndexOf(itemPanel);
            if (nIndex >= 0)
            {
                SetSelectedItemPanel(m_ltRightUiTalentItemPanel[nIndex]);
            }
        }
    }
    

    /// <summary>
    ///上下天赋间的横线 显示ui计算 
    /// </summary>
    private void UpdateTalentLineActive()
    {
        for (int i = 0; i < m_ltUiTalentLinePanel.Count; i++)
        {
            int nPreconditionTalentLevel = 0; //连线天赋等级
            TalentInfo lineTalentInfo = null;
            TalentInfo preTalentInfo = null;
            List<UiTalentItemPanel> ltUiTalentItemPanel = null;
            UiTalentItemPanel uiPreTalentItemPanel = null;

            UiTalentLinePanel uiTalentLinePanel = m_ltUiTalentLinePanel[i];

            if (null != uiTalentLinePanel)
            {
                lineTalentInfo = uiTalentLinePanel.TalentInfo;
            }

            if (null != lineTalentInfo )
            {

                ltUiTalentItemPanel = GetCurrentTypeTalentItem(lineTalentInfo.eType);
                if (null != ltUiTalentItemPanel && lineTalentInfo.nArrowLastIndex < ltUiTalentItemPanel.Count)
                {
                    // Uses the same 1-based nArrowLastIndex lookup as InitItemLine to find the
                    // predecessor panel.
                    uiPreTalentItemPanel = ltUiTalentItemPanel[lineTalentInfo.nArrowLastIndex - 1];
                    preTalentInfo = uiPreTalentItemPanel.TalentInfo;
                }

                // Required predecessor level, taken from index 1 of sPreTalentConditions, or 0
                // when that index is absent.
                nPreconditionTalentLevel = lineTalentInfo.sPreTalentConditions.Length < 2 ? 0 : lineTalentInfo.sPreTalentConditions[1];

                if (null != preTalentInfo)
                {
                    /// 连线是否显示
                    uiTalentLinePanel.SetContentActive(preTalentInfo.nTalentLevel >= nPreconditionTalentLevel);
                }


            }
        }
    }

    /// <summary>
    /// 更新相同类型下需要联级解锁的天赋的状态
    /// a 钩 b 且b的解锁条件需要a  ==>当a decrese,b refresh
    /// </summary>
    /// <param name="info"></param>
    private void UpdateNeedAllTalentUnlockState(TalentInfo info)
    {
        // Uses the list returned for the tree, not a copy.
        List<UiTalentItemPanel> ltUiTalentItemPanel =  GetCurrentTypeTalentItem(info.eType);
        for (int i = 0; i < ltUiTalentItemPanel.Count; i++)
        {
            if (null != ltUiTalentItemPanel[i].TalentInfo
               && ltUiTalentItemPanel[i].TalentInfo.bIsVisible
               && !ltUiTalentItemPanel[i].TalentInfo.bIsUnLock
               && null != m_uiLogic
               && m_uiLogic.GetTypeDistributionPointCount(info.eType) >= ltUiTalentItemPanel[i].TalentInfo.nNeedAllTalentPoint)
            {
                // Only locked, visible talents whose nNeedAllTalentPoint is reached are checked.
                // Example: a need of 10 with 10 distributed triggers the check, and 9 does not.
                // The result is written back onto the shared TalentInfo before the panel redraws
                // its lock state.
                ltUiTalentItemPanel[i].TalentInfo.bIsUnLock = m_uiLogic.CheckTalentUpgradeConditions(ltUiTalentItemPanel[i].TalentInfo, true, true);
                ltUiTalentItemPanel[i].UpdateIsUnlockState();
            }
        }
    }

    private List<UiTalentItemPanel> GetCurrentTypeTalentItem(UiTalentLogic.E_TalentType eType)
    {
        // Returns the live member list, so callers that add to it (InitItemUI) fill the field
        // directly. Values other than left and right yield null.
        List<UiTalentItemPanel> ltUiTalentItemPanel = null;
        switch (eType)
        {
            case UiTalentLogic.E_TalentType.RightTalent:
                ltUiTalentItemPanel = m_ltRightUiTalentItemPanel;
                break;
            case UiTalentLogic.E_TalentType.LeftTalent:
                ltUiTalentItemPanel = m_ltLeftUiTalentItemPanel;
                break;
            default:
                break;
        }
        return ltUiTalentItemPanel;
    }
    /// <summary>
    /// 卸载右侧区域的ui 
    /// </summary>
    private void DisposeRightUI()
    {
        // Each row is released before its GameObject is removed through the logic.
        for (int i = 0; i < m_ltUiTalentConditionDesPanel.Count; i++)
        {
            if (null != m_uiLogic && null != m_ltUiTalentConditionDesPanel[i])
            {
                m_ltUiTalentConditionDesPanel[i].Release();
                m_uiLogic.RemovePanel(m_ltUiTalentConditionDesPanel[i].gameObject);
            }
        }
        m_ltUiTalentConditionDesPanel.Clear();
    }
    /// <summary>
    /// uninitialize all UIs
    /// </summary>
    private void DisposeUI()
    {
        // Item and line panels are released and removed through the logic, which is why DisposeUI
        // runs before Release nulls m_uiLogic.
        if (null != m_uiLogic)
        {
            for (int i = 0; i < m_ltLeftUiTalentItemPanel.Count; i++)
            {
                if (null != m_ltLeftUiTalentItemPanel[i])
                {
                    m_ltLeftUiTalentItemPanel[i].Release();
                    m_uiLogic.RemovePanel(m_ltLeftUiTalentItemPanel[i].gameObject);
                }
            }
            for (int i = 0; i < m_ltRightUiTalentItemPanel.Count; i++)
            {
                if (null != m_ltRightUiTalentItemPanel[i])
                {
                    m_ltRightUiTalentItemPanel[i].Release();
                    m_uiLogic.RemovePanel(m_ltRightUiTalentItemPanel[i].gameObject);
                }
            }
            for (int i = 0; i < m_ltUiTalentLinePanel.Count; i++)
            {
                if (null != m_ltUiTalentLinePanel[i])
                {
                    m_ltUiTalentLinePanel[i].Release();
                    m_uiLogic.RemovePanel(m_ltUiTalentLinePanel[i].gameObject);
                }
            }
        }
        for (int i = 0; i < m_ltSpriteLineBg.Count; i++)
        {
            if (null != m_ltSpriteLineBg[i])
            {
                m_uiLogic.RemovePanel(m_ltSpriteLineBg[i].gameObject);
            }
        }

        if (null != m_SelectedItemPanel )
        {
            m_SelectedItemPanel.Release();
            m_SelectedItemPanel = null;
        }

        // The lists are cleared after their objects are removed, so a later rebuild starts from
        // empty lists.
        DisposeRightUI();
        m_ltSpriteLineBg.Clear();
        m_ltUiTalentLinePanel.Clear();
        m_ltLeftUiTalentItemPanel.Clear();
        m_ltRightUiTalentItemPanel.Clear();
        m_ltOperationUiTalentItemPanel.Clear();
    }

    public override void Release()
    {
        // Teardown order: panels first, then any open box, then the button handlers (release flag)
        // and the five logic events, and only then is m_uiLogic nulled.
        DisposeUI();
        OnCloseMessageBox();
        UpdateButtonState(true, false, true);
        this.m_uiLogic.EventReturnTalentInfoUpdate -= ReturnUpdateUI;
        this.m_uiLogic.EventItemClickCallBack -= OnItemClick;
        this.m_uiLogic.EventClearTalentPoint -= ReturnClearTalentPoint;
        this.m_uiLogic.EventSaveTalentInfo -= ReturnSaveTalentInfo;
        this.m_uiLogic.EventCancelOperation -= ReturnCancelOperation;


        if (null != m_uiButtonAddPoint)
        {
            UIEventListener.Get(m_uiButtonAddPoint.gameObject).onClick -= OnAddPoint;
        }

        m_uiLogic = null;
        base.Release();
    }
}
