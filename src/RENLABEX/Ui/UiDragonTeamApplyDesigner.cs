/*
 * Window that lists players applying to join the dragon team and lets the leader agree, refuse or
 * clear them all. Init casts UiLogic to UiDragonTeamApplyLogic, subscribes to its new-application
 * and application-handled events, then builds one item panel per entry in BeApplyJoinTeamList.
 * ltApplyTeamList mirrors the item panels in the table: new applications are appended, a handled
 * application is removed by matching its SpriteId, and clearing releases and destroys every item.
 * Release unsubscribes from both events before destroying the items, and the empty-list tip
 * follows the list count after each rebuild, addition or removal.
 */
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 龙团申请界面
    /// </summary>
    [BomberUiPanelEditor]
    public class UiDragonTeamApplyDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("没有入队申请的底板提示")]
        private GameObject EmptyTipsObj;
        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_uiCloseBtn;
        [SerializeField]
        [Header("清空列表")]
        private GameObject m_uiEmptyBtn;

        /// <summary>
        /// Table that holds the application item panels; it is repositioned after each change to
        /// the list.
        /// </summary>
        public UITable m_UITableApplyList;

        /// <summary>
        /// 布局
        /// </summary>
        public UIScrollView m_UIScrollView;

        UiDragonTeamApplyLogic m_ApplyTeamLogic;

        /// <summary>
        /// Item panels currently in the table, in insertion order; ApplyJoinResult searches this
        /// list for the panel to remove.
        /// </summary>
        List<UiApplyTeamItemPanel> ltApplyTeamList = new List<UiApplyTeamItemPanel>();

        /// <summary>
        /// 初始UI
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_ApplyTeamLogic = (UiDragonTeamApplyLogic)UiLogic;
            if (null != m_ApplyTeamLogic)
            {
                m_ApplyTeamLogic.EventApplyJoinNew             += ShowNewApply;
                m_ApplyTeamLogic.EventApplyJoinOpration        += ApplyJoinResult;

                ShowApplyList();
                if (m_UITableApplyList != null)
                {
                    // Set only when the cast to UiDragonTeamApplyLogic succeeds.
                    m_UITableApplyList.keepWithinPanel = true;
                }
            }
            m_UIScrollView.ResetPosition();
            //绑定事件
            UIEventListener.Get(m_uiCloseBtn).onClick = ClickClose;
            UIEventListener.Get(m_uiEmptyBtn).onClick = ClickClearAll;
        }


        /// <summary>
        /// 显示队员申请列表 入口
        /// </summary>
        private void ShowApplyList()
        {
            // ----先退出前面的list-----
            // -------------------------
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null)
            {
                // Existing items are destroyed first, so rebuilding does not leave duplicates from
                // an earlier call.
                ReleaseApplyList();             //先清楚界面
                #region ShowList
                List<CLogicTeam.CBeApplyJoinTeamPlayerInfo> aData = m_ApplyTeamLogic.BeApplyJoinTeamList;
                for (int i = 0; i < aData.Count; i++)
                {
                    CLogicTeam.CBeApplyJoinTeamPlayerInfo aInfo = aData[i];
                    if (aInfo != null)
                    {
                        GameObject aObj = m_ApplyTeamLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamApply_ListModel.prefab", m_UITableApplyList.transform);
                        // A load failure returns at once, which also skips the remaining entries,
                        // the table reposition and the empty-tip update.
                        if ( null == aObj)
                        { BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamApply_ListModel.prefab Can't Load GameObject!"); return; }

                        UiApplyTeamItemPanel aApplyTeamItemPanel = aObj.GetComponent<UiApplyTeamItemPanel>();
                        if (null == aApplyTeamItemPanel)
                        {
                            // An instance without the item script is removed again before
                            // returning, so no stray object stays in the table.
                            UiLogic.RemovePanel(aObj);
                            BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamApply_ListModel.prefab Can't Load <UiApplyTeamItemPanel> Script!"); return;
                        }
                        aApplyTeamItemPanel.UiLogic               = UiLogic;
                        //清除上一次的
                        aApplyTeamItemPanel.EventAgree            -= m_ApplyTeamLogic.AgreeApplyJoinTeam;
                        aApplyTeamItemPanel.EventRefuse           -= m_ApplyTeamLogic.RefuseApplyJoinTeam;

                        aApplyTeamItemPanel.EventAgree            += m_ApplyTeamLogic.AgreeApplyJoinTeam;
                        aApplyTeamItemPanel.EventRefuse           += m_ApplyTeamLogic.RefuseApplyJoinTeam;

                        aApplyTeamItemPanel.SetData(aInfo);

                        ltApplyTeamList.Add(aApplyTeamItemPanel);
                    }
                }
                #endregion
            }
            // Runs even when the list could not be built, so the tip shows whenever
            // ltApplyTeamList is empty.
            m_UITableApplyList.Reposition();
            ShowEmptyApplyTip(ltApplyTeamList.Count == 0);
        }

        /// <summary>
        /// 显示新的申请
        /// </summary>
        /// <param name="result"></param>
        private void ShowNewApply(CLogicTeam.CBeApplyJoinTeamPlayerInfo result)
        {
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null && result != null)
            {
                // load extern prefab
                GameObject aObj = m_ApplyTeamLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformApply_ApplyModel.prefab", m_UITableApplyList.transform);
                if (null == aObj) { BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformApply_ApplyModel.prefab Can't Load GameObject!"); return; }

                UiApplyTeamItemPanel aApplyTeamItemPanel = aObj.GetComponent<UiApplyTeamItemPanel>();
                if (null == aApplyTeamItemPanel)
                    {
                        UiLogic.RemovePanel(aObj);
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformApply_ApplyModel.prefab Can't Load <UiApplyTeamItemPanel> Script!"); return;
                    }

                aApplyTeamItemPanel.UiLogic                 = UiLogic;

                // The instance is new, so the handlers are added without being removed first.
                aApplyTeamItemPanel.EventAgree              += m_ApplyTeamLogic.AgreeApplyJoinTeam;
                aApplyTeamItemPanel.EventRefuse             += m_ApplyTeamLogic.RefuseApplyJoinTeam;

                aApplyTeamItemPanel.SetData(result);

                ltApplyTeamList.Add(aApplyTeamItemPanel);
                m_UITableApplyList.Reposition();
                // After an addition the count is at least one, so this hides the empty tip.
                ShowEmptyApplyTip(ltApplyTeamList.Count == 0);
            }
        }

        /// <summary>
        /// 入队申请的结果 成功或失败都销毁
        /// </summary>
        private void ApplyJoinResult(int nSpringId)
        {
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null)
            {
                for (int i = 0; i < ltApplyTeamList.Count; i++)
                {
                    UiApplyTeamItemPanel aApplyTeamItemPanel = ltApplyTeamList[i];
                    // Matches the item's SpriteId against the id from the event; only the first
                    // match is removed.
                    if (aApplyTeamItemPanel != null && aApplyTeamItemPanel.gameObject != null && aApplyTeamItemPanel.SpriteId == nSpringId)
                    {
                        aApplyTeamItemPanel.Release();
                        //销毁gameobj
                        m_ApplyTeamLogic.RemovePanel(aApplyTeamItemPanel.gameObject);
                        // The loop stops right after RemoveAt, because removal shifts later items
                        // down an index; with ids 5, 7, 9 and an event for 7, index 1 is removed
                        // and the search ends.
                        ltApplyTeamList.RemoveAt(i);
                        break;
                    }
                }
                m_UITableApplyList.Reposition();
                // Shows the empty tip when the last application has been removed.
                ShowEmptyApplyTip(ltApplyTeamList.Count == 0);
            }
        }

        /// <summary>
        /// 删除申请列表中的所有条目
        /// </summary>
        private void ReleaseApplyList()
        {
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null)
            {
                // Each item is released before its object is removed through the logic; the list
                // is emptied only after the loop, so indices stay stable while iterating.
                for (int i = 0; i < ltApplyTeamList.Count; i++)
                {
                    UiApplyTeamItemPanel aApplyTeamItemPanel = ltApplyTeamList[i];
                    if (aApplyTeamItemPanel != null)
                    {
                        aApplyTeamItemPanel.Release();
                        m_ApplyTeamLogic.RemovePanel(aApplyTeamItemPanel.gameObject);
                    }
                }
                ltApplyTeamList.Clear();
            }
        }

        /// <summary>
        /// 清除UI数据
        /// </summary>
        public override void Release()
        {
            //解除事件绑定
            if (m_ApplyTeamLogic != null)
            {
                // Unsubscribing first stops later events from reaching this window once its items
                // are gone.
                m_ApplyTeamLogic.EventApplyJoinNew          -= ShowNewApply;
                m_ApplyTeamLogic.EventApplyJoinOpration     -= ApplyJoinResult;
            }
            ReleaseApplyList();

            base.Release();
        }

        /// <summary>
        /// 清除所有申请 UI数据
        /// </summary>
        public void ClickClearAll(GameObject obj)
        {
            // The UI is cleared only if the logic reports that clearing succeeded; otherwise the
            // list stays as it is.
            if (m_ApplyTeamLogic != null && m_ApplyTeamLogic.ClearAllApply())
            {
                ReleaseApplyList();
                m_UITableApplyList.Reposition();
            }
        }
       
        /// <summary>
        /// 点击关闭窗口
        /// </summary>
        /// <param name="obj"></param>
        private void ClickClose(GameObject obj)
        {
            UiLogic.Close();
        }


        private void ShowEmptyApplyTip(bool _bShowTip)
        {
            // True when the list is empty, which shows the no-application tip.
            CTools.SetActive(EmptyTipsObj, _bShowTip);
        }
    }
}
