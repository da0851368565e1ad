/*
 * Shows the season's overall rewards tab: the season name and description from text IDs, and one
 * reward-list row per grade group of the 5v5 camp rewards, each labelled by the big-level name at
 * the same index. SetUp stores the logic, reads the season data once and draws, while UpdateShow
 * redraws from that cached data and clears the previous rows first. Release releases each row and
 * then clears the list through the logic.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 天梯赛季总奖励
    /// </summary>
    public class UiLadderSeasonCompleteAwardPanel : UiLadderSeasonAwardParPanel
    {
        #region 事件
        #endregion

        #region 序列化变量
        [SerializeField, Tooltip("赛季名字")]
        private UILabel m_uiTitle;

        [SerializeField, Tooltip("描述")]
        private UILabel m_uiAwardDepict;

        [SerializeField, Tooltip("段位奖励的挂点")]
        private UITable m_uiListControl;

        [SerializeField, Tooltip("滑动条")]
        private UIScrollView m_uiScrollView;

        #endregion

        #region 成员属性
        private List<UiLadderlevelawardlistPanle> m_Ladderlevelaward;
        /// <summary>
        /// Read once in SetUp; later UpdateShow calls reuse it, so new season data needs another
        /// SetUp.
        /// </summary>
        private LadderSeasonData m_SeasonData;
        #endregion

        #region 方法
        public override void SetUp(UiLadderSeasonInfoWindowLogic aUiLogic)
        {
            base.SetUp(aUiLogic);

            // base.SetUp has to run first because it assigns m_aUiLogic, which is read here.
            m_SeasonData = m_aUiLogic.GetLadderSeasonData();
            UpdateShow();
        }

        public override void UpdateShow()
        {
            //显示赛季信息
            if (null != m_SeasonData)
            {
                if (null != m_uiTitle)
                {
                    m_uiTitle.text = CTools.GetTextByStrID(m_SeasonData.nName);
                }

                if (null != m_uiAwardDepict)
                {
                    m_uiAwardDepict.text = CTools.GetTextByStrID(m_SeasonData.nDetails);
                }

                // Only the 5v5 reward table is shown, and the big-level names are matched to
                // reward groups by index.
                SetData(m_SeasonData.ltRewardAward_5v5, LadderBigLevelData.GetBigLevelsName());
            }

            base.UpdateShow();
        }

        private void SetData(List<List<LadderRewardsData.LadderCampReward>> ltRewardAward, List<string> ltRewardDetails)
        {
            // Without the table or reward data the old rows are kept, but the scroll view is still
            // reset below.
            if (null != m_uiListControl && null != ltRewardAward)
            {
                ToolsForUI.ClearPanelList(ref m_Ladderlevelaward, m_aUiLogic);
                m_Ladderlevelaward = new List<UiLadderlevelawardlistPanle>();
                UiLadderlevelawardlistPanle panel = null;

                // Groups are added from the last index to the first, so with three groups the rows
                // are created for indices 2, 1 and 0 in that order, each paired with the name at
                // the same index.
                for (int i = ltRewardAward.Count - 1; i >= 0; i--)
                {
                    panel = m_aUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaSeasonInfoWindow/levelawardlist_Model.prefab", m_uiListControl.transform).GetComponent<UiLadderlevelawardlistPanle>();
                    if (null != panel)
                    {
                        // The new row is reset to unit scale and zero position so that only the
                        // table's Reposition places it.
                        panel.transform.localScale = Vector3.one;
                        panel.transform.localPosition = Vector3.zero;
                        // The window logic is assigned to the row before its Init is called.
                        panel.UiLogic = m_aUiLogic;
                        panel.Init();
                        // A group with no matching name gets an empty string instead of an index
                        // error.
                        panel.SetData(ltRewardAward[i], ltRewardDetails.Count > i ? ltRewardDetails[i] : string.Empty);
                        m_Ladderlevelaward.Add(panel);
                    }
                }
                m_uiListControl.Reposition();
            }
            if (null != m_uiScrollView)
            {
                // The scroll view is reset after the rows are laid out, so it starts from the top
                // of the new content.
                m_uiScrollView.ResetPosition();
            }
            
        }

        public override void Release()
        {
            if (null != m_Ladderlevelaward)
            {
                // Each row is released before the list is cleared through the logic.
                for (int i = 0; i < m_Ladderlevelaward.Count; i++)
                {
                    if (null != m_Ladderlevelaward[i])
                    {
                        m_Ladderlevelaward[i].Release();
                    }
                }
                ToolsForUI.ClearPanelList(ref m_Ladderlevelaward, m_aUiLogic);
            }

            base.Release();
        }

        #endregion

        #region 回调函数
        #endregion

        #region 消息处理
        #endregion
    }
} 
