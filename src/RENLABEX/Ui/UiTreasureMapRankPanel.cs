/*
 * Runs a two-tab ranking window that switches between the local-server and cross-server lists held
 * in the treasure map logic's TreasureMapInfo. Init hooks up the toggles and the close button,
 * then opens the cross-server tab. Each toggle handler sets rankType, switches which object groups
 * are visible, fills the player's own row and resizes a recycling list. That list builds its cells
 * through OnSetupCell, which reads rankType to pick the data list. Only the local tab fills the
 * reward text. Release passes pooled cells to OnReleasePanel before the base release.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System;
    using System.Linq;

    /// <summary>
    /// 藏剑谷排行榜窗口
    /// </summary>
    public class UiTreasureMapRankPanel : NGUIPanelBase
    {
        /// <summary>
        /// 玩家排行界面
        /// </summary>
        public enum E_RankType
        {
            /// <summary>
            /// 本服排行
            /// </summary>
            LocalRank,
            /// <summary>
            /// 跨服排行
            /// </summary>
            Rank,
        }

        [SerializeField, Header("本服排行toggle")]
        private UIToggle m_uiLocalRankToggle;
        [SerializeField, Header("跨服排行toggle")]
        private UIToggle m_uiRankToggle;

        /// <summary>
        /// Shown on the local tab and hidden on the cross-server tab.
        /// </summary>
        [SerializeField, Header("本服排行页签时显示的对象")]
        private GameObject[] m_uiLocalActive;
        /// <summary>
        /// The opposite set: shown on the cross-server tab and hidden on the local one.
        /// </summary>
        [SerializeField, Header("跨服排行需要显示的对象")]
        private GameObject[] m_uiLocalDeactive;

        [SerializeField, Header("玩家自己本服的排名")]
        private UiTreasureMapRankItemPanel m_uiSelfLocalRankL;
        [SerializeField, Header("玩家自己跨服的排名")]
        private UiTreasureMapRankItemPanel m_uiSelfRankL;

        [SerializeField, Header("排行scrollview")]
        private UIScrollView m_uiRankScrollView;
        [SerializeField, Header("排行无限列表挂点")]
        private RENLABEXListControl m_uiRankViewTable;
        [SerializeField, Header("排行奖励label")]
        private UILabel m_uiRankRewardTable;
        [SerializeField, Header("排行榜界面关闭按钮")]
        private GameObject m_uiCloseBtn;

        private UiTreasureMapLogic m_Logic;
        /// <summary>
        /// The current tab. OnSetupCell reads it, so each handler sets it before refreshing the
        /// list.
        /// </summary>
        private E_RankType rankType = E_RankType.Rank;

        public override void Init()
        {
            // Returns early if the logic is not a treasure map logic. The buttons are then left
            // unhooked and base Init is not called.
            m_Logic = UiLogic as UiTreasureMapLogic;
            if (m_Logic == null)
            {
                return;
            }

            ToolsForUI.AddClickEvent(m_uiLocalRankToggle, OnLocalRankToggleClick);
            ToolsForUI.AddClickEvent(m_uiRankToggle, OnRankToggleClick);
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);
            // Opens on the cross-server tab; null is passed because the handler ignores the
            // clicked object.
            OnRankToggleClick(null);
            base.Init();
        }

        private void OnLocalRankToggleClick(GameObject go)
        {
            rankType = E_RankType.LocalRank;
            SetUpByToggle();
            m_uiLocalRankToggle.Set(true);
            CTools.SetActive(m_uiSelfLocalRankL.gameObject, true);
            CTools.SetActive(m_uiSelfRankL.gameObject, false);
            // The player's own row uses the local layout; CurAchieveCount appears only when the
            // player has no local rank info.
            m_uiSelfLocalRankL.SetUp(m_Logic.TreasureMapInfo.SelfLocalRoleRankInfo, false, m_Logic.TreasureMapInfo.CurAchieveCount);
            if (m_uiRankViewTable != null)
            {
                m_uiRankViewTable.EventSetupObj = OnSetupCell;
                // The cell count is the local list length, and OnSetupCell indexes that same list,
                // so the two must stay in step.
                m_uiRankViewTable.RefreshCellCount(m_Logic.TreasureMapInfo.LtLocalRoleRankInfo.Count, true, true);
            }
            if (m_uiRankScrollView != null)
            {
                m_uiRankScrollView.ResetPosition();
            }
            if (m_uiRankRewardTable != null)
            {
                // Cleared first because the loop below appends, so reopening the tab doesn't
                // duplicate reward lines.
                m_uiRankRewardTable.text = string.Empty;
            }
            for (int i = 0; i < m_Logic.TreasureMapInfo.LtTreasureMapRankReward.Count; i++)
            {
                // Each reward entry adds one line ending with a newline; three entries give three
                // lines.
                m_uiRankRewardTable.text += m_Logic.TreasureMapInfo.LtTreasureMapRankReward[i].GetContent() + "\n";
            }
        }

        /// <summary>
        /// Cross-server counterpart of the local handler. It leaves the reward label as the local
        /// tab last set it.
        /// </summary>
        private void OnRankToggleClick(GameObject go)
        {
            rankType = E_RankType.Rank;
            SetUpByToggle();
            m_uiRankToggle.Set(true);
            CTools.SetActive(m_uiSelfLocalRankL.gameObject, false);
            CTools.SetActive(m_uiSelfRankL.gameObject, true);
            m_uiSelfRankL.SetUp(m_Logic.TreasureMapInfo.SelfRoleRankInfo, true, m_Logic.TreasureMapInfo.CurAchieveCount);
            if (m_uiRankViewTable != null)
            {
                m_uiRankViewTable.EventSetupObj = OnSetupCell;
                m_uiRankViewTable.RefreshCellCount(m_Logic.TreasureMapInfo.LtRoleRankInfo.Count, true, true);
            }
            if (m_uiRankScrollView != null)
            {
                m_uiRankScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// A value outside the enum falls to default and leaves isLocal false, the same as the
        /// cross-server tab.
        /// </summary>
        private void SetUpByToggle()
        {
            bool isLocal = false;
            switch (rankType)
            {
                case E_RankType.LocalRank:
                    isLocal = true;
                    break;
                case E_RankType.Rank:
                    isLocal = false;
                    break;
                default:
                    break;
            }

            // 设置显示对象
            int localActiveLength = m_uiLocalActive.Length;
            for (int j = 0; j < localActiveLength; j++)
            {
                CTools.SetActive(m_uiLocalActive[j], isLocal);
            }
            int localDeactiveLength = m_uiLocalDeactive.Length;
            for (int i = 0; i < localDeactiveLength; i++)
            {
                CTools.SetActive(m_uiLocalDeactive[i], !isLocal);
            }
        }
        /// <summary>
        /// Called by the list control for a visible index. It reuses a pooled cell when one is
        /// queued; otherwise it loads a new row prefab under the list.
        /// </summary>
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject go = null;

            if (m_uiRankViewTable != null && m_uiRankViewTable.CellQueue.Count > 0)
            {
                go = m_uiRankViewTable.CellQueue.Dequeue();
            }

            if (go == null)
            {
                go = m_Logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureMapWindow/RankingWindow_Model.prefab", m_uiRankViewTable.transform);
            }

            if (go != null)
            {
                UiTreasureMapRankItemPanel panel = go.GetComponent<UiTreasureMapRankItemPanel>();
                // The row gets this window's logic before SetUp runs.
                panel.UiLogic = m_Logic;
                switch (rankType)
                {
                    case E_RankType.LocalRank:
                        // List rows pass 0 as count, which shows only if an entry in the list is
                        // null.
                        panel.SetUp(m_Logic.TreasureMapInfo.LtLocalRoleRankInfo[nIndex], false, 0);
                        break;
                    case E_RankType.Rank:
                        panel.SetUp(m_Logic.TreasureMapInfo.LtRoleRankInfo[nIndex], true, 0);
                        break;
                    default:
                        break;
                }
            }
            return go;
        }

        /// <summary>
        /// Release callback for each cell: it releases the row's panel component if there is one,
        /// then removes the object through the logic.
        /// </summary>
        private void OnReleasePanel(GameObject aObj)
        {
            NGUIPanelBase panel = aObj.GetComponent<NGUIPanelBase>();
            if (panel != null)
            {
                panel.Release();
            }
            m_Logic.RemovePanel(aObj);
        }


        public override void Release()
        {
            // Cells are released only if Init set the logic.
            if (m_Logic != null && m_uiRankViewTable != null)
            {
                m_uiRankViewTable.Release(OnReleasePanel);
            }
            base.Release();
        }

        private void OnCloseBtnClick(GameObject go)
        {
            // Hides the window before releasing it.
            CTools.SetActive(gameObject, false);
            Release();
        }
    }
}
