/*
 * A reward window shows two reward items taken from the logic's template data and has a close
 * button. ShowFinished binds each item panel to the logic, initialises it and gives it the ID and
 * amount of the first entry of love_reward and join_reward respectively. Release releases both
 * panels before the base release.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiConfessionRewardDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiBtnClose;
        [SerializeField]
        [Header("表白奖励")]
        UiCommonSmallItemPanel m_uiConfessionReward;
        [SerializeField]
        [Header("点赞奖励")]
        UiCommonSmallItemPanel m_uiGiveALikeReward;

        UiConfessionRewardLogic m_uiLogic;

        public override void Init()
        {
            base.Init();

            // A direct cast, so a logic of another type throws InvalidCastException instead of
            // giving null.
            m_uiLogic = (UiConfessionRewardLogic)UiLogic;

            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiConfessionReward != null)
            {
                m_uiConfessionReward.UiLogic = m_uiLogic;
                m_uiConfessionReward.Init();
                // Only index 0 is read, so each reward array must hold at least one entry.
                m_uiConfessionReward.SetData(m_uiLogic.TemplateData.love_reward[0].nID,
                    m_uiLogic.TemplateData.love_reward[0].nValue);
            }
            if (m_uiGiveALikeReward != null)
            {
                m_uiGiveALikeReward.UiLogic = m_uiLogic;
                m_uiGiveALikeReward.Init();
                m_uiGiveALikeReward.SetData(m_uiLogic.TemplateData.join_reward[0].nID,
                    m_uiLogic.TemplateData.join_reward[0].nValue);
            }
        }

        public override void Release()
        {
            if (m_uiConfessionReward != null)
            {
                m_uiConfessionReward.Release();
            }
            if (m_uiGiveALikeReward != null)
            {
                m_uiGiveALikeReward.Release();
            }
            base.Release();
        }

        void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }
    }
}
