/*
 * Shows the parkour activity's main window: background picture, date range, entry limit,
 * leaderboard and buttons. Init wires the explain, reward, participate and close buttons and then
 * calls RefreshUI once. RefreshUI loads the texture, builds the date text, shows either a
 * remaining-times label or a consumed-item panel by limit type, and fills the personal and list
 * rank panels. Every value comes from the logic's ParkourInfo, so that must be filled before Init.
 * Participate sends the start-instance message for the activity id, and Release frees the item
 * panel.
 */
namespace RENLABEX.Ui
{
    using System;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using UnityEngine;

    public class UiParkourMainDesigner : NGUIDesignerBase
    {
        #region o InspectorSet
        //o ======================= Inspector Set =======================
        [SerializeField]
        [Header("主界面bg")]
        UITexture m_uiTexMainBg = default;

        [SerializeField]
        [Header("持续时间")]
        UILabel m_uiDateLabel = default;

        [SerializeField]
        [Header("排行榜")]
        UiParkourRankItemPanel[] m_arrParkourRankItemPanel = default;

        [SerializeField]
        [Header("个人排名")]
        UiParkourRankItemPanel m_personalRankPanel = default;

        [SerializeField]
        [Header("说明按钮")]
        GameObject m_uiBtnExplain = default;
        [SerializeField]
        [Header("奖励按钮")]
        GameObject m_uiBtnReward = default;
        [SerializeField]
        [Header("参与按钮")]
        GameObject m_uiBtnParticipate = default;

        [SerializeField]
        [Header("限制次数根节点")]
        GameObject m_rootRemainTimes = default;
        [SerializeField]
        [Header("消耗道具根节点")]
        GameObject m_rootConsumeItem = default;
        [SerializeField]
        [Header("剩余次数")]
        UILabel m_uiRemainTimesLabel = default;
        [SerializeField]
        [Header("道具消耗")]
        UiCommonSmallItemPanel m_uiItemConsumePanel = default;

        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiBtnClose = default;
        #endregion

        UiParkourMainLogic m_uiLogic = default;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiParkourMainLogic;

            ToolsForUI.AddClickEvent(m_uiBtnExplain, OnExplainBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnReward, OnRewardBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnParticipate, OnPrticipateBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);

            RefreshUI();
        }

        public override void Release()
        {
            if (m_uiItemConsumePanel != null)
            {
                m_uiItemConsumePanel.Release();
            }

            base.Release();
        }

        void RefreshUI()
        {
            DownLoadTheTexture(m_uiTexMainBg, m_uiLogic.ParkourInfo.RunData.pic, false);

            if (m_uiDateLabel != null)
            {
                m_uiDateLabel.text = GetDateStr();
            }

            // Both limit roots are hidden first. The switch then turns on at most one of them, and
            // NoLimit keeps both hidden.
            CTools.SetActive(m_rootRemainTimes, false);
            CTools.SetActive(m_rootConsumeItem, false);
            switch (m_uiLogic.ParkourInfo.RunData.limit.limitType)
            {
                case ActivityRunData.E_ParkourLimitType.Daily:
                    CTools.SetActive(m_rootRemainTimes, true);
                    if (m_uiRemainTimesLabel != null)
                    {
                        // Text id 90178801 takes the remaining count and limitParam; for a daily
                        // limit, limitParam is the allowed count.
                        m_uiRemainTimesLabel.text = CTools.GetTextByStrID(90178801, m_uiLogic.ParkourInfo.RemainTimes, m_uiLogic.ParkourInfo.RunData.limit.limitParam);
                    }
                    break;
                case ActivityRunData.E_ParkourLimitType.Lazda:
                    CTools.SetActive(m_rootConsumeItem, true);
                    if (m_uiItemConsumePanel != null)
                    {
                        // The item panel is given this window's logic and initialised before its
                        // item data is set.
                        m_uiItemConsumePanel.UiLogic = UiLogic;
                        m_uiItemConsumePanel.Init();
                        ItemBaseData itemData;
                        // For the Lazda limit, limitParam is looked up as an item id. When no item
                        // has that id, the panel stays visible without data.
                        if (AData<ItemBaseData>.Dict.TryGetValue(m_uiLogic.ParkourInfo.RunData.limit.limitParam, out itemData))
                        {
                            m_uiItemConsumePanel.SetItemData(itemData, 1, true, null);
                        }
                    }
                    break;
                case ActivityRunData.E_ParkourLimitType.NoLimit:
                    break;
            }

            SetUpRankInfo();
        }

        /// <summary>
        /// Builds the date-range text from start_time and end_time. For each value, the part before
        /// the first space is split on '-' and must give at least three pieces. These are passed in
        /// order to text id 90178800, start pieces first and then end pieces. If either value has
        /// no first token or fewer than three dash parts, the whole result is an empty string.
        /// </summary>
        string GetDateStr()
        {
            string[] arrStart = m_uiLogic.ParkourInfo.RunData.start_time.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrStart.Length <= 0)
            {
                return string.Empty;
            }
            arrStart = arrStart[0].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if(arrStart.Length < 3)
            {
                return string.Empty;
            }

            string[] arrEnd = m_uiLogic.ParkourInfo.RunData.end_time.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrEnd.Length <= 0)
            {
                return string.Empty;
            }
            arrEnd = arrEnd[0].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrEnd.Length < 3)
            {
                return string.Empty;
            }

            string date = CTools.GetTextByStrID(90178800, arrStart[0], arrStart[1], arrStart[2], arrEnd[0], arrEnd[1], arrEnd[2]);
            return date;
        }

        /// <summary>
        /// 设置排行信息
        /// </summary>
        void SetUpRankInfo()
        {
            if(m_personalRankPanel != null)
            {
                // A missing own entry or a Ranking of -1 hides the personal panel.
                if(m_uiLogic.ParkourInfo.OwnParkourRankInfo == null || m_uiLogic.ParkourInfo.OwnParkourRankInfo.Ranking == -1)
                {
                    CTools.SetActive(m_personalRankPanel.gameObject, false);
                }
                else
                {
                    CTools.SetActive(m_personalRankPanel.gameObject, true);
                    m_personalRankPanel.SetUp(m_uiLogic.ParkourInfo.OwnParkourRankInfo);
                }
            }

            // Every list panel is hidden first, so panels beyond the current number of entries
            // stay hidden after a refresh with fewer entries.
            for (int i = 0; i < m_arrParkourRankItemPanel.Length; i++)
            {
                if (m_arrParkourRankItemPanel[i] != null)
                {
                    CTools.SetActive(m_arrParkourRankItemPanel[i].gameObject, false);
                }
            }

            if (m_arrParkourRankItemPanel == null)
                return;
            for (int i = 0; i < m_uiLogic.ParkourInfo.LtRankInfo.Count; i++)
            {
                CTools.SetActive(m_arrParkourRankItemPanel[i].gameObject, true);
                m_arrParkourRankItemPanel[i].SetUp(m_uiLogic.ParkourInfo.LtRankInfo[i]);
            }
        }

        #region o 按钮事件
        //o ======================= 按钮事件 =======================

        void OnExplainBtnClick(GameObject go)
        {
            // Opens the shared explanation window with text id 95000169.
            m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(95000169);
        }

        void OnRewardBtnClick(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicOperateActivity.ParkourRewardDetailUiLogic.Open();
        }

        void OnPrticipateBtnClick(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicParkour.SendCStartParkourInstanceMsg20107(m_uiLogic.ParkourInfo.ActivityId);
        }

        void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }
        #endregion
    }
}
