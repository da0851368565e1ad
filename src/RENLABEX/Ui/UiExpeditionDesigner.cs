/*
 * Holds inspector references for an expedition screen and has no behaviour of its own. The fields
 * group into a table and a challenge-finished display. A left block holds own combat power, win
 * streak, wins with their refresh effect, a reward table, next-day rewards and remaining
 * challenges. A bottom block holds weekly win points, a progress bar and the chests. The rest are
 * the return, extra-challenges, rules and leaderboard buttons, plus a panel spawn position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiExpeditionDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("Table")]
        private UITable m_uiTable;

        [SerializeField, Tooltip("挑战完成显示")]
        private GameObject m_objFinish = null;

        [SerializeField, Tooltip("挑战完成Label显示")]
        private UILabel m_objFinishLabel = null;


        [Header("左侧信息版块")]
        [SerializeField, Tooltip("自身战力")]
        private UILabel m_uiSelfGsNum = null;

        [SerializeField, Tooltip("连胜次数")]
        private UILabel m_uiStreakWinNum = null;

        [SerializeField, Tooltip("胜场")]
        private UILabel m_uiWinNum = null;

        [SerializeField, Tooltip("胜场增加时刷新特效")]
        private UiEffectLoadPanel m_uiWinEffect = null;

        [SerializeField, Tooltip("奖励Table")]
        private UITable m_uiRewardTable = null;

        /// <summary>
        /// Each entry is a plain serializable item holder, edited inline in the inspector rather
        /// than as a separate component.
        /// </summary>
        [SerializeField, Tooltip("次日可领取的奖励")]
        private UiExpeditionHonorItemPanel[] m_uiNextDayReward;

        [SerializeField, Tooltip("剩余挑战次数")]
        private UILabel m_uiFightNum = null;

        [Header("底部信息版块")]
        [SerializeField, Tooltip("本周胜点")]
        private UILabel m_uiScore = null;

        [SerializeField, Tooltip("进度条")]
        private UIProgressBar m_uiProgressBar = null;

        [SerializeField, Tooltip("宝箱集合")]
        private List<UiExpeditionTreasureChestPanel> m_uiChests;

        [Header("按钮")]
        [SerializeField, Tooltip("返回按钮")]
        private GameObject m_btnReturn = null;

        [SerializeField, Tooltip("挑战次数按钮")]
        private GameObject m_objMoreFightNum = null;

        [SerializeField, Tooltip("查看规则")]
        private GameObject m_btnHelp = null;

        [SerializeField, Tooltip("排行榜")]
        private GameObject m_objRank = null;

        /// <summary>
        /// Defaults to the origin unless set in the inspector.
        /// </summary>
        [Header("panel出生位置")]
        [SerializeField]
        private Vector3 m_bornPoint = Vector3.zero;
    }
}
