/*
 * Shows the ladder leaderboard in a scrolling list control, together with the local player's own
 * row. Init binds OnSetupCell as the cell factory, resets the scroll view and hooks up the close
 * button. On ShowFinished the table is released through OnReleasePanel, resized to the logic's
 * entry list and refreshed. Each cell comes from the table's CellQueue when one is waiting,
 * otherwise from the row prefab, and is bound to the entry at its index. The first entry whose
 * sprite id equals the local player's fills the self panel.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiLadderboardWindowDesigner : NGUIDesignerBase
    {

        [SerializeField] [Tooltip("排行列表View")] 
        public UIScrollView m_LeaderboardListView;
        [SerializeField] [Tooltip("排行列表Table")]
        public RENLABEXListControl m_LeaderboardTable;
        [SerializeField] [Tooltip("玩家自己信息")]
        public UiLeaderboardModelPanle m_UiMySelf;
        [SerializeField] [Tooltip("关闭叉")]
        public UIButton m_Close;
        [SerializeField] [Header("标题")]
        public UILabel m_UiTitle;

        
        UiLadderboardWindowLogic m_Logic = null;

        public override void Init()
        {
            // A direct cast, so a logic of another type throws InvalidCastException here.
            m_Logic = (UiLadderboardWindowLogic)UiLogic;
            
            base.Init();
            
            SetData();
            if (m_Close != null)
            {
                UIEventListener.Get(m_Close.gameObject).onClick = CloseUI;
            }
        }
        private void CloseUI(GameObject go)
        {
            m_Logic.Close();
        }

        public void SetData()
        {
            if (m_LeaderboardTable != null)
            {
                // The factory must be set before ShowFinished refreshes the table.
                m_LeaderboardTable.EventSetupObj = OnSetupCell;
            }
            if (m_LeaderboardTable != null && m_LeaderboardListView != null)
            {
                m_LeaderboardListView.ResetPosition();
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_LeaderboardTable != null)
            {
                m_LeaderboardTable.Release(OnReleasePanel);
                // The cell count comes from the same list that OnSetupCell indexes, which keeps
                // every nIndex in range.
                m_LeaderboardTable.RefreshCellCount(m_Logic.ArrLanderBattlePointList.Count, true);
                m_LeaderboardTable.Refresh(true);
            }
            for (int i = 0; i < m_Logic.ArrLanderBattlePointList.Count; i++)
            {
                // Stops at the first entry that belongs to the local player; with no match,
                // m_UiMySelf is not updated.
                if (m_Logic.ArrLanderBattlePointList[i].spriteId == m_Logic.iMoudlePlay.World.Self.SpriteId)
                {
                    if (m_UiMySelf != null)
                    {
                        m_UiMySelf.SetData(m_Logic.ArrLanderBattlePointList[i]);
                        break;
                    }
                }
            }
         
        }

        private void OnReleasePanel(GameObject aObj)
        {
            UiLeaderboardModelPanle i_Panel = aObj.GetComponent<UiLeaderboardModelPanle>();
            if (i_Panel != null)
            {
                i_Panel.Release();
            }
            // After the panel releases itself, the logic is told to drop it.
            m_Logic.RemovePanel(aObj);
        }

        private GameObject OnSetupCell(int nIndex)
        {
            GameObject rtn = null;
            // Recycled cells are preferred; a new one is loaded under the table only when the
            // queue is empty or yields null.
            if (m_LeaderboardTable != null && m_LeaderboardTable.CellQueue.Count > 0)
            {
                rtn = m_LeaderboardTable.CellQueue.Dequeue();
            }
            if (rtn == null)
            {
                rtn = m_Logic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_LeaderboardWindow/LeaderboardWindow_LeaderboardModel.prefab", 
                    m_LeaderboardTable.transform);
            }
            if (rtn != null)
            {
                UiLeaderboardModelPanle uiPrefabLadderRankSingle = rtn.GetComponent<UiLeaderboardModelPanle>();
                // The cell receives the window's logic before SetData binds its entry.
                uiPrefabLadderRankSingle.UiLogic = m_Logic;
                uiPrefabLadderRankSingle.SetData(m_Logic.ArrLanderBattlePointList[nIndex]);
                
            }

            return rtn;
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
