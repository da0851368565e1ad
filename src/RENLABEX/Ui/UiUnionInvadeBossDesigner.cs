/*
 * Runs the main screen of the union-invade boss contest. It shows description labels, the activity
 * countdown, reward icons, the matched unions and a confirm button that sends the go-fight
 * message. Init caches the logic and config and subscribes to the logic's match-result event.
 * ShowFinished fills the labels and starts the timer. The countdown keeps an absolute deadline in
 * tick milliseconds and refreshes the label every 0.2 seconds until that deadline passes, then
 * shows the schedule text. Each match-result event rebuilds the reward and union panels, and
 * Release undoes the subscription, the timer and the panels.
 */
using UnityEngine;
using RENLABEX.Ui;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会入侵之boss争夺主界面
    /// </summary>
    public class UiUnionInvadeBossDesigner : NGUIDesignerBase
    {
        #region 组件成员
        [SerializeField, Header("公会信息Table")]
        private UITable m_uiUnionInfoTable;

        [SerializeField, Header("奖品Table")]
        private UITable m_uiRewardInfoTable;

        [SerializeField, Header("问好按钮")]
        private GameObject m_uiHelpBtn;

        [SerializeField, Header("活动时间")]
        private UILabel m_uiTimeLabel;

        [SerializeField, Header("确定按钮")]
        private GameObject m_objBtnYes;

        [SerializeField, Header("未匹配的警告根节点")]
        private GameObject m_objWarn;

        [SerializeField, Header("匹配成功的根节点")]
        private GameObject m_objMatchingSuccessInfo;

        [SerializeField, Header("描述文本1")]
        private UILabel m_uiDesLabel1;

        [SerializeField, Header("描述文本2")]
        private UILabel m_uiDesLabel2;
        #endregion

        #region 成员变量
        private UiUnionInvadeBossLogic m_aUiLogic;

        private List<UiUnionInvadeBossMatchingUnionInfoPanel> m_ltMatchingUnionInfo;

        private List<UiCommonSmallItemPanel> m_ltAward;

        /// <summary>
        /// One timer object is reused; stopping it before each start keeps two loops from running
        /// at once.
        /// </summary>
        private TimeCallBack.Timer m_aTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Despite its name, this holds an absolute deadline in CTools.TickCount milliseconds, not
        /// a remaining duration.
        /// </summary>
        private int m_nResidueTime;

        /// <summary>
        /// Fetched once in Init; its boss_showreward entries become the reward icons.
        /// </summary>
        private UnionInvadeConfigData m_aConfigData;
        #endregion

        #region Init
        /// <summary>
        /// 初始化脚本，如添加panel、switchmodel等
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = (UiUnionInvadeBossLogic)UiLogic;

            m_aConfigData = UnionInvadeConfigData.Get();

            // Unsubscribed in Release; the handler rebuilds the matching display each time the
            // logic raises the event.
            m_aUiLogic.EventSBossFightDownMsg143 += OnEventSBossFightDownMsg143;

            ToolsForUI.AddClickEvent(m_objBtnYes, OnClickYes);

            base.Init();
        }

        public override void ShowFinished()
        {
            this.SetLabelText(m_uiDesLabel1, 90161795);
            this.SetLabelText(m_uiDesLabel2, 90161796);

            InitActivityTime();

            base.ShowFinished();
        }

        public override void Release()
        {
            // Cleanup runs only when Init has cached the logic, since the subscription and panels
            // exist only after that.
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventSBossFightDownMsg143 -= OnEventSBossFightDownMsg143;

                TimeCallBack.StopAllSelf(m_aTimer);


                m_nResidueTime = 0;

                ToolsForUI.ClearPanelList(ref m_ltMatchingUnionInfo, m_aUiLogic);
                ToolsForUI.ClearPanelList(ref m_ltAward, m_aUiLogic);
            }

            base.Release();
        }
        #endregion

        #region 初始化活动剩余时间
        /// <summary>
        /// The countdown starts only when the activity is open, its info and active data exist, and
        /// the remaining time is positive. In every other case the label shows the schedule text
        /// from SetActivityTime instead.
        /// </summary>
        private void InitActivityTime()
        {
            bool bIsTiming = false;

            if (m_aUiLogic.CheckActivityOpen() &&
                m_aUiLogic.GetActivityInfo() != null && m_aUiLogic.GetActivityInfo().aActiveData != null)
            {
                int nResidueTime = m_aUiLogic.m_aMoudlePlay.LogicActivity.GetResidueTime(m_aUiLogic.GetActivityInfo().aActiveData);

                // For example, 90 seconds left at tick 5000 gives a deadline of 95000.
                m_nResidueTime = nResidueTime * 1000 + CTools.TickCount();

                if (nResidueTime > 0)
                {
                    bIsTiming = true;
                    TimeCallBack.StopAllSelf(m_aTimer);
                    // Called once at once so the label is filled before the first 0.2-second tick.
                    TimeCounting(m_aTimer);
                    TimeCallBack.BeginForNormalCallBack(m_aTimer, 0.2f, TimeCounting, TimeCallBack.E_Style.Loop);
                }
            }

            if (!bIsTiming)
            {
                SetActivityTime();
            }
        }

        /// <summary>
        /// 活动时间serverSecond
        /// </summary>
        /// <param name="timer"></param>
        private void TimeCounting(object timer)
        {
            // nResidueMs is in milliseconds, since it comes from the tick
            // deadline.
            int nResidueMs = m_nResidueTime - CTools.TickCount();

            if (nResidueMs > 0)
            {
                SetLabelText(this.m_uiTimeLabel, CTools.GetTextByStrID(90161478, CTools.Get00_00TimeFormat(nResidueMs)));
            }
            else
            {
                TimeCallBack.StopAllSelf(m_aTimer);
                SetActivityTime();
            }
        }

        /// <summary>
        /// 设置活动时间,后台给的
        /// </summary>
        private void SetActivityTime()
        {
            string time = string.Empty;

            if (m_aUiLogic.GetActivityInfo() != null)
            {
                //设置活动时间
                m_aUiLogic.GetActivityInfo().GetLadderTime(ref time);
                SetLabelText(this.m_uiTimeLabel, CTools.GetTextByStrID(90161477, CTools.GetTime00_00byStr(time)));
            }
        }

        #endregion

        #region event handler

        /// <summary>
        /// The warning root and the success root are toggled as opposites. Reward icons are rebuilt
        /// on every event, whatever the match result, with one panel per boss_showreward entry. The
        /// union list is rebuilt only when the success root exists.
        /// </summary>
        private void OnEventSBossFightDownMsg143(bool bMatchingSuccess)
        {
            //刷新 匹配中的显示
            ToolsForUI.FastSetActive(m_objWarn, !bMatchingSuccess);
            ToolsForUI.FastSetActive(m_objMatchingSuccessInfo, bMatchingSuccess);

            ToolsForUI.ClearPanelList(ref m_ltAward, m_aUiLogic);

            if (m_aConfigData != null && m_uiRewardInfoTable != null && m_aConfigData.boss_showreward != null)
            {
                ToolsForUI.AddPanelList(ref m_ltAward, m_aUiLogic, m_aConfigData.boss_showreward.Length,
                                        @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                                        m_uiRewardInfoTable.transform, OnSetupOneItem);
                m_uiRewardInfoTable.Reposition();
            }

            //构建列表
            if (m_objMatchingSuccessInfo != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltMatchingUnionInfo, m_aUiLogic);
                m_ltMatchingUnionInfo = new List<UiUnionInvadeBossMatchingUnionInfoPanel>();

                // One row per entry in LtBossFightUnionInfo. A row whose prefab lacks the panel
                // component is removed and skipped, so the list can end up with fewer panels than
                // nCount.
                int nCount = m_aUiLogic.LtBossFightUnionInfo.Count;

                for (int i = 0; i < nCount; i++)
                {
                    GameObject go = m_aUiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/unionIntrusionBossMain_ListModel.prefab", m_uiUnionInfoTable.transform);

                    if (go != null)
                    {
                        UiUnionInvadeBossMatchingUnionInfoPanel panel = go.GetComponent<UiUnionInvadeBossMatchingUnionInfoPanel>();

                        if (panel == null)
                        {
                            UiLogic.RemovePanel(go);
                            continue;
                        }

                        panel.UiLogic = UiLogic;
                        panel.Init();

                        panel.SetData(m_aUiLogic.LtBossFightUnionInfo[i]);

                        m_ltMatchingUnionInfo.Add(panel);
                    }
                }

                // Reposition runs after all rows are added so the table lays them out once.
                m_uiUnionInfoTable.Reposition();
            }
        }

        /// <summary>
        /// nIndex is the index of the panel being built, which lines up with boss_showreward.
        /// </summary>
        void OnSetupOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null && m_aConfigData != null)
            {
                aPanel.SetupData(m_aConfigData.boss_showreward[nIndex]);
            }
        }

        private void OnClickYes(GameObject aSender)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.SendCGoBossFightMsg1432();
            }
        }
        #endregion
    }

}
