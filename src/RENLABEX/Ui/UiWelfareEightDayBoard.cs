/*
 * Shows an eight-day sign-in board made of one item panel per day, each built from a list of
 * EightDayWelfInfo supplied by UiWelfareLogic. RefreshEightAwardInfos picks the first claimable
 * day, or, when none is claimable, the first unclaimed day to mark as tomorrow's, and passes both
 * IDs to every panel together with that day's and the previous day's info. Init subscribes to the
 * claim-success event, and Release unsubscribes and releases the panels, so the two must be called
 * as a pair.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiWelfareEightDayBoard : UiWelfareBoardBase
    {
        [SerializeField, Tooltip("一行描述")] UILabel m_uiTitleLabel;
        /// <summary>
        /// One panel per day; the index of a panel is the index of its day in m_aEightDayWelfInfos.
        /// </summary>
        [SerializeField, Tooltip("8天的panel")] UiWelfareEightDayItemPanel[] m_aEightDayItemsPanel;

        /// <summary>aEightDayWelfInfos
        /// 各种产品的液晶版的签到奖励   都是相同的顺序或者相同的配置最后的弄出来的数据
        /// 签到的根据签到的天数是不同的 所以可以用list  而不是 Dic 如果要多个obj 要注意把清空list
        /// </summary>
        List<EightDayWelfInfo> m_aEightDayWelfInfos;

        /// <summary>
        /// The event subscription is added on every call, so Init must be balanced by Release to
        /// avoid duplicate handlers.
        /// </summary>
        public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
        {
            base.Init(iLogic, type);

            if (m_uiTitleLabel != null)
            {
                m_uiTitleLabel.gameObject.SetActive(true);
                m_uiTitleLabel.text = CTools.GetTextByStrID(90100193);
            }

            m_iLogic.MoudlePlay.LogicWelfare.EventGetEightDayAwardSuccess += GetEightDayAwardSuccess;

            RefreshEightAwardInfos();
        }

        /// <summary>
        /// 刷新 8天数据
        /// </summary>
        public void RefreshEightAwardInfos()
        {
            // Clears the previous list before the reference is replaced with the logic's current
            // data.
            if (m_aEightDayWelfInfos != null) m_aEightDayWelfInfos.Clear();

            m_aEightDayWelfInfos = m_iLogic.GetEightDayWelfInfos();
            int i_ReceiveFinishId = -1;
            int showTomorrowStateId = -1;
            // Only the first claimable day is highlighted, e.g. if days 3 and 4 are both
            // CanReceive, only day 3 gets the claimable state.
            for (int i = 0; i < m_aEightDayWelfInfos.Count; i++)
            {
                if (m_aEightDayWelfInfos[i].m_EReceiveState == E_ReceiveState.CanReceive)
                {
                    i_ReceiveFinishId = m_aEightDayWelfInfos[i].m_nId;
                    break;
                }
            }

            // Indexes the info list with the panel index, so the list is expected to hold at least
            // as many entries as there are panels.
            for (int i = 0; i < m_aEightDayItemsPanel.Length; i++)
            {
                if (m_aEightDayItemsPanel[i] == null) continue;

                if (m_aEightDayWelfInfos[i] != null)//每天显示
                {
                    // The tomorrow ID is found as the loop runs, so panels before it receive -1;
                    // this is harmless because only the panel with the matching ID uses it.
                    if (i_ReceiveFinishId == -1)//当没有可以领取的时候;寻找明日领取
                    {
                        if (showTomorrowStateId == -1)
                        {
                            if (m_aEightDayWelfInfos[i].m_EReceiveState == E_ReceiveState.NotReceive)
                            {
                                showTomorrowStateId = m_aEightDayWelfInfos[i].m_nId;
                            }
                        }
                    }
                }

                m_aEightDayItemsPanel[i].UiLogic = m_iLogic;
                m_aEightDayItemsPanel[i].Init();
                
                //没有昨天的信息的话传null 否则传一个昨天的对象
                m_aEightDayItemsPanel[i].SetupObj(((i - 1 >= 0) && m_aEightDayWelfInfos.Count > (i - 1)) ?
                    m_aEightDayWelfInfos[i - 1] : null,
                    m_aEightDayWelfInfos.Count > i ? m_aEightDayWelfInfos[i] : null,
                    i_ReceiveFinishId, showTomorrowStateId);
            }
        }

        /// <summary>
        /// After a successful claim the day is marked Finish, the whole board is rebuilt from the
        /// logic's data, and then the claimed day's click effect plays locally.
        /// </summary>
        void GetEightDayAwardSuccess(int id)
        {
            int claimedIndex = -1;
            for (int i = 0; i < m_aEightDayItemsPanel.Length; i++)
            {
                if (m_aEightDayItemsPanel[i] == null || m_aEightDayItemsPanel[i].m_aEightDayWelfInfo == null) continue;

                if (m_aEightDayItemsPanel[i].m_aEightDayWelfInfo.m_nId == id)
                {
                    m_aEightDayItemsPanel[i].m_aEightDayWelfInfo.m_EReceiveState = E_ReceiveState.Finish;
                    claimedIndex = i;
                }
            }

            RefreshEightAwardInfos();

            if (claimedIndex != -1) m_aEightDayItemsPanel[claimedIndex].RefreshObjInfo();
        }

        public override void Release()
        {
            // Releases each day panel but does not call base.Release.
            m_iLogic.MoudlePlay.LogicWelfare.EventGetEightDayAwardSuccess -= GetEightDayAwardSuccess;

            for (int i = 0; i < m_aEightDayItemsPanel.Length; i++)
            {
                if (m_aEightDayItemsPanel[i] != null) m_aEightDayItemsPanel[i].Release();
            }
        }
    }
}
