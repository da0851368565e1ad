/*
 * Runs the confession wall window: three tabs of tag cards, a friend filter, a detail panel and
 * the item cost of posting. On show, RefreshUI fills the date and cost and asks the logic for Hot
 * data. The logic answers through EventRefreshConfessionWall, and RefreshConfessionTag points
 * m_LtConfessionTagInfo at the logic's list and rebuilds or resizes the main list. Both list
 * controls build cells through SetupObjs, which reads m_LtConfessionTagInfo by index, so that
 * field decides what either list shows. The @ button swaps in a list filtered by chosen friends;
 * the return button restores the logic's list and the main view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using static RENLABEX.Game.CLogicOperateActivity;

namespace RENLABEX.Ui
{
    public class UiConfessionWallDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("热门页签")]
        private UIToggle m_uiToggleHot = null;

        [SerializeField]
        [Header("最新页签")]
        private UIToggle m_uiToggleNewest = null;

        [SerializeField]
        [Header("与我相关页签")]
        private UIToggle m_uiToggleRelatedToMe = null;

        [SerializeField]
        [Header("持续时间")]
        private UILabel m_uiDateLabel = null;

        [SerializeField]
        [Header("表白页签滑动的ScrollView")]
        private UIScrollView m_uiMainConfessionTagListView = null;

        [SerializeField]
        [Header("表白页签listControl")]
        private RENLABEXListControl m_uiMainConfessionTagListControl = null;

        [SerializeField]
        [Header("查找表白页签滑动的ScrollView")]
        private UIScrollView m_uiSearchConfessionTagListView = null;

        [SerializeField]
        [Header("查找表白页签listControl")]
        private RENLABEXListControl m_uiSearchConfessionTagListControl = null;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_uiBtnClose = null;

        [SerializeField]
        [Header("@按钮 同时也是@部分根节点")]
        private GameObject m_uiBtnAt = null;

        [SerializeField]
        [Header("筛选返回键")]
        private GameObject m_uiBtnReturn = null;

        [SerializeField]
        [Header("表白按钮")]
        private GameObject m_uiBtnConfession = null;

        [SerializeField]
        [Header("表白页签详情")]
        private UiConfessionTagDetailPanel m_uiTagDetailPanel = null;

        [SerializeField]
        [Header("表白消耗道具")]
        private UiCommonSmallItemPanel m_uiConfessionConsume = null;

        [SerializeField]
        [Header("说明按钮")]
        private GameObject m_uiBtnExplain = null;

        [SerializeField]
        [Header("奖励说明按钮")]
        private GameObject m_uiBtnReward = null;

        private UiConfessionWallLogic m_uiLogic = null;


        /// <summary>
        /// Starts as None so the first refresh, whatever its type, counts as a tab change and
        /// rebuilds the list.
        /// </summary>
        private E_ConfessionWallTagType eConfessionWallTagType = E_ConfessionWallTagType.None;

        /// <summary>
        /// Data source for SetupObjs in both lists; it points at the logic's list, or at a filtered
        /// copy while searching.
        /// </summary>
        public List<CConfessionTagInfo> m_LtConfessionTagInfo = null;

        /// <summary>
        /// Set when a tab click sends a request and cleared in RefreshConfessionTag; while it is
        /// set, further tab clicks are ignored.
        /// </summary>
        private bool m_IsWaitTagInfo = false;

        public override void Init()
        {
            base.Init();

            m_uiLogic = (UiConfessionWallLogic) UiLogic;

            // Unsubscribing first prevents a second handler when Init runs more than once.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshConfessionWall -= RefreshConfessionTag;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshConfessionWall += RefreshConfessionTag;

            ToolsForUI.AddClickEvent(m_uiToggleHot, OnToggleHotClick);
            ToolsForUI.AddClickEvent(m_uiToggleNewest, OnToggleNewestClick);
            ToolsForUI.AddClickEvent(m_uiToggleRelatedToMe, OnToggleRelatedToMeClick);
            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnConfession, OnConfessionBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnAt, OnAtBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnReturn, OnSearchReturnBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnExplain, OnExplainBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnReward, OnRewardBtnClick);

            if (m_uiToggleHot != null)
            {
                // The Hot tab starts checked to match the Hot request that RefreshUI sends on
                // show.
                m_uiToggleHot.Set(true);
            }

            if (m_uiMainConfessionTagListControl != null)
            {
                // Only the main list fetches more data on drag; the search list shows a fixed
                // filtered set.
                m_uiMainConfessionTagListControl.CanDragToGetMore = true;
                m_uiMainConfessionTagListControl.EventSetupObj = SetupObjs;
                m_uiMainConfessionTagListControl.EventGetMoreAction = OnGetMoreHandler;
            }

            if (m_uiSearchConfessionTagListControl != null)
            {
                m_uiSearchConfessionTagListControl.EventSetupObj = SetupObjs;
            }

            // The detail panel stays hidden until a tag card is clicked.
            CTools.SetActive(m_uiTagDetailPanel.gameObject, false);

            //初始化界面显示主界面
            SetSearchUIVisible(false);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            RefreshUI();
        }

        public override void Release()
        {
            // Resetting the tab type to None makes the first refresh after reopening rebuild the
            // list. Clearing the wait flag keeps the tabs from staying blocked by a request that
            // was never answered.
            m_IsWaitTagInfo = false;
            eConfessionWallTagType = E_ConfessionWallTagType.None;

            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshConfessionWall -= RefreshConfessionTag;

                if (m_uiConfessionConsume != null)
                {
                    m_uiConfessionConsume.Release();
                }

                if (m_uiMainConfessionTagListControl != null)
                {
                    // Each list control hands its cells to OnReleaseListControlPanel for teardown.
                    m_uiMainConfessionTagListControl.Release(OnReleaseListControlPanel);
                }

                if (m_uiSearchConfessionTagListControl != null)
                {
                    m_uiSearchConfessionTagListControl.Release(OnReleaseListControlPanel);
                }
            }

            base.Release();
        }

        /// <summary>
        /// After a reconnect the window closes instead of refreshing its data.
        /// </summary>
        public override void ReconnectRefresh()
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        private void RefreshUI()
        {
            if (m_uiDateLabel != null)
            {
                m_uiDateLabel.text = GetDateStr();
            }

            if (m_uiConfessionConsume != null)
            {
                // The cost item is given the logic before its Init and is reinitialised on every
                // show.
                m_uiConfessionConsume.UiLogic = m_uiLogic;
                m_uiConfessionConsume.Init();

                ItemBaseData dataTemp;
                // The lookup's return value is ignored, so dataTemp is passed on whether or not
                // the ID was found.
                ItemBaseData.Dict.TryGetValue(m_uiLogic.ConfessionWallInfo.TemplateData.term_item.nID, out dataTemp);

                m_uiConfessionConsume.SetItemData(dataTemp, m_uiLogic.ConfessionWallInfo.TemplateData.term_item.nValue,
                    true);
            }

            CTools.SetActive(m_uiMainConfessionTagListView.gameObject, true);
            CTools.SetActive(m_uiSearchConfessionTagListView.gameObject, false);

            // Each show asks for the Hot tab, matching the toggle checked in Init.
            m_uiLogic.RequireConfessionTagData(E_ConfessionWallTagType.Hot);
        }

        /// <summary>
        /// Builds the activity period text from the template's start_time and end_time. Each time
        /// is split on spaces, and its first piece is split on hyphens. The first three parts fill
        /// the format as year, month and day, kept exactly as written, so a month of 06 stays 06.
        /// If either time has no text, or its date part has fewer than three pieces, the result is
        /// an empty string.
        /// </summary>
        private string GetDateStr()
        {
            //时间格式：2017-06-01 00:00:00
            var beginStr = m_uiLogic.ConfessionWallInfo.TemplateData.start_time.Split(" ".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            if (beginStr.Length <= 0)
            {
                return string.Empty;
            }

            beginStr = beginStr[0].Split("-".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            if (beginStr.Length < 3)
            {
                return string.Empty;
            }

            var endStr = m_uiLogic.ConfessionWallInfo.TemplateData.end_time.Split(" ".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            if (endStr.Length <= 0)
            {
                return string.Empty;
            }

            endStr = endStr[0].Split("-".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            if (endStr.Length < 3)
            {
                return string.Empty;
            }

            //90178800="活动持续时间：{0}年{1}月{2}日-{3}年{4}月{5}日"
            var strTemp = CTools.GetTextByStrID(90178800, beginStr[0], beginStr[1], beginStr[2],
                endStr[0], endStr[1], endStr[2]);
            return strTemp;
        }

        /// <summary>
        /// Swaps the @ button for the return button and shows exactly one of the two list views;
        /// false means the main view.
        /// </summary>
        private void SetSearchUIVisible(bool bShow)
        {
            CTools.SetActive(m_uiBtnAt, !bShow);
            CTools.SetActive(m_uiBtnReturn, bShow);

            CTools.SetActive(m_uiMainConfessionTagListView.gameObject, !bShow);
            CTools.SetActive(m_uiSearchConfessionTagListView.gameObject, bShow);
        }

        private void RefreshSearchConfessionTag()
        {
            SetSearchUIVisible(true);

            if (m_uiSearchConfessionTagListControl != null)
            {
                // The search list is resized to the filtered count; it has no get-more handler.
                m_uiSearchConfessionTagListControl.RefreshCellCount(m_LtConfessionTagInfo.Count, true);
            }
        }

        /// <summary>
        /// Handler for the logic's wall refresh. A new tab type resets the main list to the new
        /// count with the extra flag, then refreshes it. The same type, as after OnGetMoreHandler,
        /// only updates the cell count. Example: switching from Hot to Newest with 20 tags passes
        /// 20 with the flag and refreshes; a later get-more that brings Newest to 40 just passes
        /// 40. It also points m_LtConfessionTagInfo back at the logic's list, which drops any
        /// filtered list.
        /// </summary>
        private void RefreshConfessionTag(E_ConfessionWallTagType tagType)
        {
            m_IsWaitTagInfo = false;
            m_LtConfessionTagInfo = m_uiLogic.ConfessionWallInfo.LtConfessionTagInfo;

            if (m_uiMainConfessionTagListControl != null)
            {
                if (tagType != eConfessionWallTagType)
                {
                    eConfessionWallTagType = tagType;
                    m_uiMainConfessionTagListControl.RefreshCellCount(m_LtConfessionTagInfo.Count, true);
                    m_uiMainConfessionTagListControl.Refresh();
                }
                else
                {
                    m_uiMainConfessionTagListControl.RefreshCellCount(
                        m_uiLogic.ConfessionWallInfo.LtConfessionTagInfo.Count);
                }
            }
        }

        /// <summary>
        /// Cell factory for both list controls. It takes a pooled object from the main control's
        /// CellQueue when one exists, and otherwise loads the card prefab under the main control.
        /// Each card with a UiConfessionTagPanel is given the logic, re-initialised and set up with
        /// m_LtConfessionTagInfo[nIndex], so nIndex must be below that list's count.
        /// </summary>
        private GameObject SetupObjs(int nIndex)
        {
            GameObject goTemp = null;
            if (m_uiMainConfessionTagListControl.CellQueue.Count > 0)
            {
                goTemp = m_uiMainConfessionTagListControl.CellQueue.Dequeue();
            }
            else
            {
                goTemp = m_uiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ConfessionWall_Model.prefab",
                    m_uiMainConfessionTagListControl.transform);
            }

            if (goTemp != null)
            {
                var uiItem = goTemp.GetComponent<UiConfessionTagPanel>();
                if (uiItem != null)
                {
                    uiItem.UiLogic = m_uiLogic;
                    uiItem.Init();
                    uiItem.SetUp(m_LtConfessionTagInfo[nIndex], OnTagBtnClick);
                }
            }

            return goTemp;
        }

        private void OnReleaseListControlPanel(GameObject go)
        {
            // Releasing the card first drops its like-state subscription before the object is
            // removed.
            var uiCell = go.GetComponent<UiConfessionTagPanel>();
            if (uiCell != null)
            {
                uiCell.Release();
            }

            m_uiLogic.RemovePanel(go);
        }

        /// <summary>
        /// Requests more tags of the tab currently shown.
        /// </summary>
        private void OnGetMoreHandler()
        {
            m_uiLogic.RequireConfessionTagData(eConfessionWallTagType);
        }

        /// <summary>
        /// Opens the detail panel for the clicked card's info.
        /// </summary>
        private void OnTagBtnClick(CConfessionTagInfo info)
        {
            CTools.SetActive(m_uiTagDetailPanel.gameObject, true);

            if (m_uiTagDetailPanel != null)
            {
                m_uiTagDetailPanel.SetUp(info);
            }
        }

        //------------------------UI事件-------------------------------------------------

        #region UI事件

        private void OnToggleHotClick(GameObject go)
        {
            // A request is still pending, so the click is dropped.
            if (m_IsWaitTagInfo)
            {
                return;
            }

            // The wait flag is set only when the tab changes and a request goes out.
            // Tab clicks then stay blocked until the next wall refresh.
            if (eConfessionWallTagType != E_ConfessionWallTagType.Hot)
            {
                m_IsWaitTagInfo = true;
                m_uiLogic.RequireConfessionTagData(E_ConfessionWallTagType.Hot);
            }
        }

        private void OnToggleNewestClick(GameObject go)
        {
            if (m_IsWaitTagInfo)
            {
                return;
            }

            // Same guard and request as the Hot tab, for Newest.
            if (eConfessionWallTagType != E_ConfessionWallTagType.Newest)
            {
                m_IsWaitTagInfo = true;
                m_uiLogic.RequireConfessionTagData(E_ConfessionWallTagType.Newest);
            }
        }

        private void OnToggleRelatedToMeClick(GameObject go)
        {
            if (m_IsWaitTagInfo)
            {
                return;
            }

            // Same guard and request as the Hot tab, for RelatedToMe.
            if (eConfessionWallTagType != E_ConfessionWallTagType.RelatedToMe)
            {
                m_IsWaitTagInfo = true;
                m_uiLogic.RequireConfessionTagData(E_ConfessionWallTagType.RelatedToMe);
            }
        }

        private void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        private void OnConfessionBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OpenConfessionUI();
            }
        }

        private void OnAtBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                // The picked friends come back through AtFriendCallBack.
                m_uiLogic.OpenAtFriendUI(AtFriendCallBack);
            }
        }

        /// <summary>
        /// Keeps each tag that contains at least one picked role, in the original order; the break
        /// adds each tag only once. Example: with tags A, B, C and picked roles r1 and r2, where B
        /// contains r2 and C contains both, the result is B, C. An empty pick gives an empty list.
        /// </summary>
        private void AtFriendCallBack(List<Game.CLogicOperateActivity.CAtRoleInfo> ltRoleInfo)
        {
            var ltTagInfo = new List<CConfessionTagInfo>();
            for (var nIndex = 0; nIndex < m_LtConfessionTagInfo.Count; nIndex++)
            {
                for (var nIndexB = 0; nIndexB < ltRoleInfo.Count; nIndexB++)
                {
                    if (m_LtConfessionTagInfo[nIndex].ContainRole(ltRoleInfo[nIndexB].RoleId))
                    {
                        ltTagInfo.Add(m_LtConfessionTagInfo[nIndex]);
                        break;
                    }
                }
            }

            // The main list's data is replaced by the filtered list. Returning to the main view
            // restores the logic's list.
            m_LtConfessionTagInfo = ltTagInfo;
            RefreshSearchConfessionTag();
        }

        private void OnSearchReturnBtnClick(GameObject go)
        {
            // Restores the logic's full list before showing the main view again; the main list's
            // cells are not rebuilt here.
            m_LtConfessionTagInfo = m_uiLogic.ConfessionWallInfo.LtConfessionTagInfo;
            SetSearchUIVisible(false);
        }

        private void OnExplainBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OpenExplain();
            }
        }

        private void OnRewardBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OpenConfessionRewardUI();
            }
        }

        #endregion
    }
}
