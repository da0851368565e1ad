/*
 * Drives the equipment-collection field-guide screen: a paged strip of suits along the bottom, the
 * selected suit's collection items, and a right panel showing either its set bonuses or its unlock
 * conditions. Init caches the logic object, the suit list and the current suit, and subscribes to
 * the collection system's refresh and activate events; ShowFinished then builds the strip, selects
 * the current suit and scrolls to its page. Clicking a suit routes through OnClickSuitItem to
 * SetCollectionItemListInfo and SetRightSuitInfo. The arrow buttons move m_curShowPage, and
 * RefreshBtnRedPoint lights each arrow when a red-marked suit lies beyond it. Release clears every
 * spawned panel list and removes the event handlers added in InitEvent.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiEquipCollectionFieldGuideDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("总战力按钮")]
        public GameObject questionBtn;

        [SerializeField]
        [Header("套装标签ListControl")]
        public RENLABEXListControl SuitListControl;

        [SerializeField]
        [Header("已解锁Root")]
        public GameObject unLockRoot;

        [SerializeField]
        [Tooltip("右侧属性信息ScrollView")]
        public UIScrollView m_uiRightScrollView;

        [SerializeField]
        [Header("套装属性Table")]
        public UITable suitPorpTable;

        [SerializeField]
        [Header("右侧整体大Table")]
        public UITable rightTable;

        [SerializeField]
        [Header("滑动条")]
        public UIScrollBar m_uiRightScrollBar;

        [SerializeField]
        [Header("右侧套装名称")]
        public UILabel suitName;

        [SerializeField]
        [Header("右侧套装战力")]
        public UILabel suitGSValue;

        [SerializeField]
        [Header("未解锁Root")]
        public GameObject LockRoot;

        [SerializeField]
        [Header("未解锁条件Table")]
        public UITable lockTable;

        [SerializeField]
        [Header("帮助按钮")]
        public GameObject helpBtn;

        [SerializeField]
        [Header("向左切换按钮")]
        public GameObject buttomLeftBtn;

        [SerializeField]
        [Header("向右切换按钮")]
        public GameObject buttomRightBtn;

        [SerializeField]
        [Tooltip("左边箭头按钮红点")]
        private GameObject btnLeftRedPoint;

        [SerializeField]
        [Tooltip("右边箭头按钮红点")]
        private GameObject btnRightRedPoint;

        [SerializeField]
        [Header("8个装备藏品挂点")]
        public Transform[] collectionItemPoint;

        [SerializeField]
        [Header("套装收集进度根节点")]
        public Transform cllectionProgressRoot;

        [SerializeField]
        [Header("套装激活数量Slider")]
        public UISlider suitNumSlider;

        [SerializeField]
        [Header("套装激活数量文字")]
        public UILabel suitNumLabel;

        [SerializeField]
        [Header("套装属性激活按钮")]
        public GameObject suitPropActiveBtn;

        [SerializeField]
        [Header("套装属性激活按钮抽灰图片")]
        public RenlabexUISprite suitPropActiveBtnSprite;

        [SerializeField]
        [Header("套装全部收集提示文字")]
        public UILabel allCollectionLabel;

        [SerializeField]
        [Header("激活按钮红点")]
        public GameObject suitActiveBtnRedPoint;

        /// <summary>
        /// Typed view of base.UiLogic, cast in Init; every later member reads the collection system
        /// through it, so Init must run first.
        /// </summary>
        private UiEquipCollectionFieldGuideLogic m_iLogic;

        private CCollectionSystemSuitItem m_curSuitItem;

        /// <summary>
        /// Full suit list of the system, including every locked suit; m_mList is the filtered copy
        /// that is actually displayed.
        /// </summary>
        private List<CCollectionSystemSuitItem> m_curSuitList;

        private List<UiSuitItemPropertyPanel> m_suitPropList;

        private List<UiCollectionSuitLockConditionPanel> m_lockConditionList;

        /// <summary>
        /// One-based page of the suit strip; page p covers m_mList indices (p-1)*m_rowNum through
        /// p*m_rowNum-1.
        /// </summary>
        private int m_curShowPage;

        private int m_maxShowPage;

        /// <summary>
        /// Suits per page of the strip; all page arithmetic in ShowFinished, RefreshBtnRedPoint and
        /// the arrow handlers divides by this.
        /// </summary>
        private int m_rowNum = 4;

        /// <summary>
        /// Displayed suits: every unlocked suit plus the first locked one, rebuilt in place by
        /// SetSuitListInfo and indexed by OnSetupSuitCell.
        /// </summary>
        private List<CCollectionSystemSuitItem> m_mList;

        /// <summary>
        /// Unlocked-suit count from the previous SetSuitListInfo; zero means no baseline has been
        /// taken yet.
        /// </summary>
        private int m_oldUnLockSuitNum;

        private List<UiCollectionItemPanel> m_suitItemList;

        public override void Init()
        {
            m_iLogic = base.UiLogic as UiEquipCollectionFieldGuideLogic;
            m_curSuitList = m_iLogic.SystemInfo.CollectionSystemSuitList;
            m_curSuitItem = m_iLogic.GetCurSuitInfo();
            InitEvent();
            base.Init();
        }

        public override void ShowFinished()
        {
            if (SuitListControl != null)
            {
                // Assigned before SetSuitListInfo so that the refresh there can build cells
                // through OnSetupSuitCell.
                SuitListControl.EventSetupObj = OnSetupSuitCell;
            }
            SetSuitListInfo(m_curSuitList);
            OnClickSuitItem(m_curSuitItem);
            if (m_mList != null)
            {
                // Maps the selected suit to its page: index 5 gives 5/4+1 = page 2. A suit absent
                // from m_mList gives -1, and -1/4 truncates to 0, so page 1.
                int num = m_mList.IndexOf(m_curSuitItem);
                m_curShowPage = num / m_rowNum + 1;
                // Passes the zero-based page, whereas the arrow handlers pass -1 or 1 as a step.
                GotoIndexPage(m_curShowPage - 1);
            }
            base.ShowFinished();
        }

        private void GotoIndexPage(int pageIndex)
        {
            if (SuitListControl != null && SuitListControl.m_uiScrollView != null)
            {
                // The second argument is true for every value except 0.
                SuitListControl.m_uiScrollView.ChangePageByNowPage(pageIndex, (pageIndex != 0) ? true : false);
            }
            RefreshBtnRedPoint();
        }

        public void RefreshBtnRedPoint()
        {
            if (m_mList == null)
            {
                return;
            }
            // Ceiling division: 9 suits give 9%4 = 1, so 9/4+1 = 3 pages; 8 give exactly 2; an
            // empty list gives 0.
            m_maxShowPage = ((m_mList.Count % m_rowNum != 0) ? (m_mList.Count / m_rowNum + 1) : (m_mList.Count / m_rowNum));
            bool flag = false;
            bool flag2 = false;
            for (int i = 0; i < m_mList.Count; i++)
            {
                // Indices before the current page feed the left-arrow dot, and indices after it
                // feed the right-arrow dot. On page 2 of 3, indices 0–3 count for the left arrow
                // and 8 onward for the right, while 4–7 count for neither.
                if (m_curShowPage > 1 && i < (m_curShowPage - 1) * m_rowNum)
                {
                    if (!flag && m_mList[i].CollectSuitIsRed)
                    {
                        flag = true;
                    }
                }
                else if (m_curShowPage < m_maxShowPage && i >= m_curShowPage * m_rowNum && !flag2 && m_mList[i].CollectSuitIsRed)
                {
                    flag2 = true;
                }
            }
            CommonDesigner.SetObjectVisable(btnLeftRedPoint, flag);
            CommonDesigner.SetObjectVisable(btnRightRedPoint, flag2);
        }

        public void InitEvent()
        {
            ToolsForUI.AddClickEvent(questionBtn, OnClickQuestionBtn);
            ToolsForUI.AddClickEvent(helpBtn, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(buttomLeftBtn, OnClickButtomLeftBtn);
            ToolsForUI.AddClickEvent(buttomRightBtn, OnClickButtomRightBtn);
            ToolsForUI.AddClickEvent(suitPropActiveBtn, OnClickSuitPropActiveBtn);
            // Both handlers must be removed again in Release, or the collection system keeps
            // calling into this designer after it is released.
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventRefreshSuitList += SetSuitListInfo;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitActivateProp += SetSuitActivateProp;
        }

        public void OnClickQuestionBtn(GameObject go)
        {
            m_iLogic.MoudlePlay.LogicCollectionSystem.UiSuitPropTipsLogic.Open(m_iLogic.SystemInfo.SystemType, true);
        }

        public void OnClickHelpBtn(GameObject go)
        {
            m_iLogic.MoudlePlay.UICommonExplainLogic.Open(95000149);
        }

        public void OnClickButtomLeftBtn(GameObject go)
        {
            // Stops at page 1; the page number is decremented first so that RefreshBtnRedPoint,
            // reached through GotoIndexPage, computes the dots for the new page.
            if (m_curShowPage - 1 >= 1)
            {
                m_curShowPage--;
                GotoIndexPage(-1);
            }
        }

        public void OnClickButtomRightBtn(GameObject go)
        {
            // m_maxShowPage is only set by RefreshBtnRedPoint, so the right arrow stays inert
            // until the list has been built once.
            if (m_curShowPage + 1 <= m_maxShowPage)
            {
                m_curShowPage++;
                GotoIndexPage(1);
            }
        }

        public void OnClickSuitPropActiveBtn(GameObject go)
        {
            // With nothing activatable only a notice is shown; otherwise the request goes out, and
            // the redraw arrives later through EventSuitActivateProp into SetSuitActivateProp.
            if (!m_iLogic.MoudlePlay.LogicCollectionSystem.CheckHasCanActive(m_curSuitItem))
            {
                m_iLogic.MoudlePlay.ShowNotice(90200559, 0);
            }
            else
            {
                m_iLogic.MoudlePlay.LogicCollectionSystem.SendCEmboitementActivateProp2311(m_iLogic.SystemInfo.SystemType, m_curSuitItem.SuitId);
            }
        }

        public void SetSuitActivateProp(CCollectionSystemSuitItem aSuitInfo)
        {
            // Redraws with isActiveProp true, so the right panel keeps its scroll position instead
            // of resetting.
            SetRightSuitInfo(aSuitInfo, true);
            // ActivatePropProgress is one-based against the rows: progress 3 plays the effect on
            // row index 2, and the Count check skips the effect when fewer rows exist.
            if (m_suitPropList != null && m_suitPropList.Count >= aSuitInfo.ActivatePropProgress)
            {
                m_suitPropList[aSuitInfo.ActivatePropProgress - 1].PlayActivatePropEffect();
            }
        }

        /// <summary>
        /// Also the EventRefreshSuitList handler, so it runs again whenever the collection system
        /// refreshes the list.
        /// </summary>
        public void SetSuitListInfo(List<CCollectionSystemSuitItem> suitList, bool Isreposition = true)
        {
            if (m_mList == null)
            {
                m_mList = new List<CCollectionSystemSuitItem>();
            }
            // The same list instance is reused, so references held elsewhere see the new contents.
            m_mList.Clear();
            int num = 0;
            if (suitList != null)
            {
                for (int j = 0; j < suitList.Count; j++)
                {
                    // Keeps source order, skips nulls, and admits only the first locked suit: [U1,
                    // U2, L1, L2, U3] becomes [U1, U2, L1, U3].
                    if (suitList[j] != null && suitList[j].IsUnLock)
                    {
                        m_mList.Add(suitList[j]);
                    }
                    if (suitList[j] != null && !suitList[j].IsUnLock && num < 1)
                    {
                        m_mList.Add(suitList[j]);
                        num++;
                    }
                }
            }
            if (SuitListControl != null)
            {
                // The cell count follows the filtered list, and each cell's data comes from
                // m_mList[nIndex] in OnSetupSuitCell.
                SuitListControl.RefreshCellCount(m_mList.Count, Isreposition, true);
                SuitListControl.Refresh(false);
            }
            RefreshBtnRedPoint();
            CheckIsUnLockNewSuit();
        }

        private void CheckIsUnLockNewSuit()
        {
            // The first call with any unlocked suit only records a baseline; later calls fire the
            // unlock notice when the count has grown. While no suit is unlocked the baseline stays
            // 0, so no notice fires.
            if (m_oldUnLockSuitNum != 0)
            {
                int num = 0;
                for (int i = 0; i < m_mList.Count; i++)
                {
                    if (m_mList[i] != null && m_mList[i].IsUnLock)
                    {
                        num++;
                    }
                }
                if (num > m_oldUnLockSuitNum)
                {
                    m_oldUnLockSuitNum = num;
                    // With every shown suit unlocked the newest is taken as the last entry,
                    // otherwise as the one before last. Example: [U, U, U, L] after a baseline of
                    // 2 gives num = 3 and selects m_mList[2].
                    CCollectionSystemSuitItem curOpenSuit = ((num == m_mList.Count) ? m_mList[m_mList.Count - 1] : m_mList[m_mList.Count - 2]);
                    // The event is raised 0.2 seconds later through TimeCallBack, not during the
                    // refresh itself.
                    TimeCallBack.BeginForNormalCallBack(this, 0.2f, delegate
                    {
                        if (m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitUnLock != null)
                        {
                            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitUnLock(curOpenSuit);
                        }
                    });
                }
                return;
            }
            for (int j = 0; j < m_mList.Count; j++)
            {
                if (m_mList[j] != null && m_mList[j].IsUnLock)
                {
                    m_oldUnLockSuitNum++;
                }
            }
        }

        public void SetCollectionItemListInfo(List<CCollectionItem> itemListInfo, Collection_Type type)
        {
            // Requires exactly one item per anchor in collectionItemPoint; any other count leaves
            // the previous panels in place.
            if (itemListInfo == null || itemListInfo.Count != collectionItemPoint.Length)
            {
                return;
            }
            // Old item panels are released before new ones are spawned, so repeated clicks do not
            // stack panels on the anchors.
            ToolsForUI.ClearPanelList(ref m_suitItemList, base.UiLogic);
            if (m_suitItemList == null)
            {
                m_suitItemList = new List<UiCollectionItemPanel>();
            }
            for (int i = 0; i < itemListInfo.Count; i++)
            {
                if (collectionItemPoint[i] != null)
                {
                    GameObject gameObject = m_iLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainWindow_Content_ListModel.prefab", collectionItemPoint[i]);
                    if (gameObject == null)
                    {
                        // A failed load skips only this anchor; a prefab without the panel
                        // component is removed and ends the loop, leaving later anchors empty.
                        continue;
                    }
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = Vector3.one;
                    UiCollectionItemPanel component = gameObject.GetComponent<UiCollectionItemPanel>();
                    if (component == null)
                    {
                        m_iLogic.RemovePanel(gameObject);
                        break;
                    }
                    component.UiLogic = m_iLogic;
                    component.Init();
                    component.SetData(itemListInfo[i], type);
                    // m_suitItemList holds only the panels that succeeded, so its indices need not
                    // match anchor indices.
                    m_suitItemList.Add(component);
                }
                else
                {
                    LiteCommon.BLog.E("检查藏品挂点 丢失！");
                }
            }
        }

        public void SetRightSuitInfo(CCollectionSystemSuitItem suitInfo, bool isActiveProp = false)
        {
            // A null suit hides both the unlocked and the locked root and keeps m_curSuitItem
            // unchanged.
            if (suitInfo == null)
            {
                CommonDesigner.SetObjectVisable(unLockRoot, false);
                CommonDesigner.SetObjectVisable(LockRoot, false);
                return;
            }
            m_curSuitItem = suitInfo;
            CommonDesigner.SetObjectVisable(unLockRoot, suitInfo.IsUnLock);
            CommonDesigner.SetObjectVisable(LockRoot, !suitInfo.IsUnLock);
            if (suitInfo.IsUnLock)
            {
                if (suitName != null && suitInfo.SuitData != null)
                {
                    suitName.text = CTools.GetTextByStrID(suitInfo.SuitData.suit_name);
                }
                if (suitGSValue != null)
                {
                    suitGSValue.text = suitInfo.CollectGSValue.ToString();
                }
                // Rows from the previously shown set are cleared even when this set has no rewards.
                ToolsForUI.ClearPanelList(ref m_suitPropList, m_iLogic);
                if (suitPorpTable != null && suitInfo.SuitData != null && suitInfo.SuitData.suit_reward.Count > 0)
                {
                    List<int> itemCountList = new List<int>();
                    // Rows follow the key order of suit_reward; each value supplies its elements
                    // [0] and [1] to the row.
                    foreach (int key in suitInfo.SuitData.suit_reward.Keys)
                    {
                        itemCountList.Add(key);
                    }
                    ToolsForUI.ClearPanelList(ref m_suitPropList, m_iLogic);
                    ToolsForUI.AddPanelList(ref m_suitPropList, m_iLogic, itemCountList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainWindow_SiutModel.prefab", suitPorpTable.transform, delegate(UiSuitItemPropertyPanel item, int idx)
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        // A row is drawn as active when its one-based position is within
                        // ActivatePropProgress: with progress 2, rows 0 and 1 are active.
                        item.SetData(itemCountList[idx], suitInfo.SuitData.suit_reward[itemCountList[idx]][0], suitInfo.SuitData.suit_reward[itemCountList[idx]][1], Property_Type.Suit, idx + 1 <= suitInfo.ActivatePropProgress);
                    });
                    suitPorpTable.Reposition();
                }
                if (suitNumLabel != null)
                {
                    suitNumLabel.text = suitInfo.ActivatePropProgress + "/" + suitInfo.TotalCount;
                }
                if (suitNumSlider != null)
                {
                    // Fraction of sets activated: progress 2 of 5 gives 0.4.
                    suitNumSlider.value = (float)suitInfo.ActivatePropProgress / (float)suitInfo.TotalCount;
                }
                // Once every set is active, the counter and the activate button give way to the
                // all-collected label; otherwise the button is grayed and its dot hidden whenever
                // CheckHasCanActive reports nothing activatable.
                if (suitInfo.IsAllActivateProp)
                {
                    CommonDesigner.SetObjectVisable(suitNumLabel, false);
                    CommonDesigner.SetObjectVisable(suitPropActiveBtn, false);
                    CommonDesigner.SetObjectVisable(allCollectionLabel, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(suitNumLabel, true);
                    CommonDesigner.SetObjectVisable(suitPropActiveBtn, true);
                    CommonDesigner.SetObjectVisable(allCollectionLabel, false);
                    if (m_iLogic.MoudlePlay.LogicCollectionSystem.CheckHasCanActive(suitInfo))
                    {
                        if (suitPropActiveBtnSprite != null)
                        {
                            suitPropActiveBtnSprite.gray = false;
                        }
                        CommonDesigner.SetObjectVisable(suitActiveBtnRedPoint, true);
                    }
                    else
                    {
                        if (suitPropActiveBtnSprite != null)
                        {
                            suitPropActiveBtnSprite.gray = true;
                        }
                        CommonDesigner.SetObjectVisable(suitActiveBtnRedPoint, false);
                    }
                }
                if (rightTable != null)
                {
                    rightTable.Reposition();
                }
            }
            else if (suitInfo.SuitData != null)
            {
                // m_lockConditionList must exist before SetOneConditionPanel appends to it, hence
                // the creation just below.
                ToolsForUI.ClearPanelList(ref m_lockConditionList, m_iLogic);
                if (m_lockConditionList == null)
                {
                    m_lockConditionList = new List<UiCollectionSuitLockConditionPanel>();
                }
                // Each suit_unlock row reads as [suit id, required activation progress, role
                // level, peak level]. A row whose suit is missing from the system list or from the
                // EquipSuitsetData table is skipped.
                for (int i = 0; i < suitInfo.SuitData.suit_unlock.Length; i++)
                {
                    CCollectionSystemSuitItem cCollectionSystemSuitItem = m_iLogic.SystemInfo.CollectionSystemSuitList.Find((CCollectionSystemSuitItem item) => item.SuitId == suitInfo.SuitData.suit_unlock[i][0]);
                    if (cCollectionSystemSuitItem == null)
                    {
                        continue;
                    }
                    EquipSuitsetData value = null;
                    AData<EquipSuitsetData>.Dict.TryGetValue(suitInfo.SuitData.suit_unlock[i][0], out value);
                    if (value == null)
                    {
                        continue;
                    }
                    // Each unmet part of a row adds its own line, so a single row can add up to
                    // three conditions; met parts add nothing.
                    if (cCollectionSystemSuitItem.ActivatePropProgress < suitInfo.SuitData.suit_unlock[i][1])
                    {
                        SetOneConditionPanel(CTools.GetTextByStrID(90200528, CTools.GetTextByStrID(value.suit_name), suitInfo.SuitData.suit_unlock[i][1]));
                    }
                    // Example: role level 40 against a required 50 adds the level line.
                    if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < suitInfo.SuitData.suit_unlock[i][2])
                    {
                        SetOneConditionPanel(CTools.GetTextByStrID(90200392, suitInfo.SuitData.suit_unlock[i][2]));
                    }
                    if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < suitInfo.SuitData.suit_unlock[i][3])
                    {
                        SetOneConditionPanel(CTools.GetTextByStrID(90200393, suitInfo.SuitData.suit_unlock[i][3]));
                    }
                }
                if (lockTable != null)
                {
                    lockTable.Reposition();
                }
            }
            if (isActiveProp)
            {
                // After an activation the bar jumps to the end only once progress exceeds 3; a
                // fresh selection scrolls back to the top instead.
                if (m_uiRightScrollBar != null && suitInfo.ActivatePropProgress > 3)
                {
                    m_uiRightScrollBar.value = 1f;
                }
            }
            else if (m_uiRightScrollView != null)
            {
                m_uiRightScrollView.ResetPosition();
            }
        }

        private void SetOneConditionPanel(string txt)
        {
            // Parents the row under lockTable, which must be non-null because this method does not
            // check it.
            GameObject gameObject = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainWindow_LockModel.prefab", lockTable.transform);
            if (gameObject == null)
            {
                return;
            }
            UiCollectionSuitLockConditionPanel component = gameObject.GetComponent<UiCollectionSuitLockConditionPanel>();
            if (component == null)
            {
                // A prefab without the panel component is destroyed, not added, so only populated
                // rows are tracked for release.
                UnityEngine.Object.Destroy(gameObject);
                return;
            }
            component.UiLogic = base.UiLogic;
            component.Init();
            component.SetData(txt);
            m_lockConditionList.Add(component);
        }

        private GameObject OnSetupSuitCell(int nIndex)
        {
            GameObject gameObject = null;
            // Pooled cells from CellQueue are reused before a new one is loaded from the prefab.
            if (SuitListControl != null && SuitListControl.CellQueue.Count > 0)
            {
                gameObject = SuitListControl.CellQueue.Dequeue();
            }
            if (gameObject == null)
            {
                gameObject = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_DownModel.prefab", SuitListControl.transform);
            }
            if (gameObject != null)
            {
                UiCollectionFieldGuideSuitItemPanel component = gameObject.GetComponent<UiCollectionFieldGuideSuitItemPanel>();
                if (component == null)
                {
                    // Returning null tells the list control that this index has no cell.
                    base.UiLogic.RemovePanel(gameObject);
                    return null;
                }
                component.UiLogic = base.UiLogic;
                component.Init();
                component.SetData(m_mList[nIndex]);
                // Each cell's click routes back to OnClickSuitItem, which redraws the items and
                // the right panel.
                component.EventClickSuitItem = OnClickSuitItem;
            }
            return gameObject;
        }

        public void OnClickSuitItem(CCollectionSystemSuitItem aSuitInfo)
        {
            if (aSuitInfo == null)
            {
                return;
            }
            // Keeps the logic's CurSuitInfo in step with the suit selected here.
            if (m_iLogic.CurSuitInfo != aSuitInfo)
            {
                m_iLogic.CurSuitInfo = aSuitInfo;
            }
            m_curSuitItem = aSuitInfo;
            // Items are drawn before the right panel; SetRightSuitInfo also stores the suit in
            // m_curSuitItem.
            SetCollectionItemListInfo(aSuitInfo.CCollectionItemList, aSuitInfo.SuitType);
            SetRightSuitInfo(aSuitInfo);
        }

        public override void Release()
        {
            // Clears all three spawned panel lists and removes both handlers from InitEvent before
            // the base class releases the screen.
            ToolsForUI.ClearPanelList(ref m_suitItemList, base.UiLogic);
            ToolsForUI.ClearPanelList(ref m_suitPropList, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_lockConditionList, m_iLogic);
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventRefreshSuitList -= SetSuitListInfo;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitActivateProp -= SetSuitActivateProp;
            if (SuitListControl != null)
            {
                SuitListControl.Release(base.UiLogic);
            }
            m_curSuitItem = null;
            base.Release();
        }
    }
}
