/*
 * Builds the settle window for the territory held in the window logic's CurrentTerritoryInfo. Init
 * fetches the logic, hooks the buttons, subscribes to the dragon-vein logic's info-change and
 * enter-people events, and caches the record. ShowFinished then fills the territory panel, the
 * rule text, the reward list and the bottom area. RefreshBottomUi decides which buttons show and
 * what the status label says, and runs again on both events. While the player's union is settled
 * in this territory, a one-second repeating timer keeps the remaining time on the label.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 龙脉入驻界面
    /// </summary>
    public class UiUnionDragonVeinTerritoryStayDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("领地信息")]
        public UnionTerritoyInfoPanel m_uiTerritoyInfoPanel;

        [SerializeField, Header("入驻规则Label")]
        public UILabel m_uiRuleLabel;

        [SerializeField, Header("入驻人数和倒计时Label")]
        public UILabel m_uiCountDownLabel;

        [SerializeField, Header("奖励展示Tabel")]
        public UITable m_uiTable;

        [SerializeField, Header("关闭按钮")]
        public GameObject m_uiCloseBtn;

        [SerializeField, Header("入驻成员按钮")]
        public GameObject m_uiMemberDetailBtn;

        [SerializeField, Header("入驻按钮")]
        public GameObject m_uiStayBtn;

        [SerializeField, Header("撤出按钮")]
        public GameObject m_uiLeaveBtn;

        [SerializeField, Header("领奖按钮")]
        public GameObject m_uiAwardBtn;

        // 参数
        private UiUnionDragonVeinTerritoryStayLogic m_iUiLogic;
        /// <summary>
        /// Cached from the logic in Init; SetUi does nothing while it is null, and Release clears
        /// it.
        /// </summary>
        private CUnionTerritoyInfo m_aTerritoyInfo;

        // 其他
        private List<UiTerritoyRewardItemPanel> m_ltAwardPanel;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionDragonVeinTerritoryStayLogic;
            InitTheEvent(true);
            m_aTerritoyInfo = m_iUiLogic.CurrentTerritoryInfo;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetUi();
        }

        public override void Release()
        {
            m_aTerritoyInfo = null;
            ToolsForUI.ClearPanelList(ref m_ltAwardPanel, m_iUiLogic);
            // Timers are stopped so the repeating countdown, which reads the record cleared above,
            // does not run again.
            TimeCallBack.StopAllSelf(this);
            InitTheEvent(false);

            if (m_uiTerritoyInfoPanel != null)
            {
                m_uiTerritoyInfoPanel.Release();
            }
            base.Release();
        }

        private void SetUi()
        {
            if (m_aTerritoyInfo == null)
            {
                return;
            }

            if (m_uiTerritoyInfoPanel != null)
            {
                // The embedded info panel is wired to this window's logic and initialised on each
                // SetUi before it is filled.
                m_uiTerritoyInfoPanel.UiLogic = UiLogic;
                m_uiTerritoyInfoPanel.Init();
                m_uiTerritoyInfoPanel.SetUp(m_aTerritoyInfo, false);
            }

            // The rule text is formatted with the territory's settled_hour value.
            SetLabelText(m_uiRuleLabel, CTools.GetTextByStrID(90162352, m_aTerritoyInfo.TerritoryData.settled_hour));

            if (m_uiTable != null)
            {
                // Old reward panels are cleared first so that a repeated SetUi does not stack
                // duplicates.
                ToolsForUI.ClearPanelList(ref m_ltAwardPanel, m_iUiLogic);
                TerritoryRewardItem[] ltTerritoryRewardItems = m_aTerritoyInfo.TerritoryData.settled_reward;
                if (ltTerritoryRewardItems != null)
                {
                    GameObject aLockedPartner = null;
                    UiTerritoyRewardItemPanel aUiTerritoyRewardItemPanel = null;
                    m_ltAwardPanel = new List<UiTerritoyRewardItemPanel>();
                    // One item prefab is instantiated under the table for each settled_reward
                    // entry and given that entry plus the territory's current boom value; a null
                    // array leaves the table empty.
                    for (int i = 0, count = ltTerritoryRewardItems.Length; i < count; i++)
                    {
                        aLockedPartner = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritorySettledWindow_itemModel.prefab", m_uiTable.transform);
                        if (aLockedPartner != null)
                        {
                            aUiTerritoyRewardItemPanel = aLockedPartner.GetComponent<UiTerritoyRewardItemPanel>();
                            if (aUiTerritoyRewardItemPanel != null)
                            {
                                aUiTerritoyRewardItemPanel.SetLockData(ltTerritoryRewardItems[i], m_aTerritoyInfo.currBoom);
                            }
                            m_ltAwardPanel.Add(aUiTerritoyRewardItemPanel);
                        }
                    }
                }
                // The table is laid out again after its children change.
                m_uiTable.Reposition();
            }

            RefreshBottomUi();
        }

        /// <summary>
        /// 刷新下面的UI
        /// </summary>
        private void RefreshBottomUi()
        {
            // Each refresh first stops this window's timers, so repeated refreshes from the two
            // events never leave more than one countdown running.
            TimeCallBack.StopAllSelf(this);

            bool isOwnTerritory = m_aTerritoyInfo.IsOwnTerritory();
            // The territory counts as settled when it is the one chosen to enter in the own
            // dragon-vein info.
            bool isStayTerritory = (m_iUiLogic.OwnDragonVeinInfo.nSelectEnterCaptureId == m_aTerritoyInfo.captureId);

            // 入驻成员按钮
            CTools.SetActive(m_uiMemberDetailBtn, isOwnTerritory && (m_iUiLogic.MoudlePlay.LogicUnion.IsPresident() || m_iUiLogic.MoudlePlay.LogicUnion.IsSubpresident()));

            // 入驻按钮
            CTools.SetActive(m_uiStayBtn, isOwnTerritory && !isStayTerritory);
            // 撤出领地
            CTools.SetActive(m_uiLeaveBtn, false);
            // 领奖按钮
            CTools.SetActive(m_uiAwardBtn, isOwnTerritory && isStayTerritory);

            // 玩家倒计时 || 入驻人数
            if (isOwnTerritory)
            {
                // When settled, the label is filled at once and then every second by the
                // countdown. When not settled, it shows the current and maximum settled counts
                // with a fixed text in place of a time.
                if (isStayTerritory)
                {
                    RefreshCountDownCallback(this);
                    TimeCallBack.BeginForNormalCallBack(this, 1, RefreshCountDownCallback, TimeCallBack.E_Style.E_Style_Repeat);
                }
                else
                {
                    int currEnterNum = m_aTerritoyInfo.currEnterCaptureNum;
                    int maxEnterNum = m_aTerritoyInfo.TerritoryData.settled_places;
                    SetLabelText(m_uiCountDownLabel, CTools.GetTextByStrID(90162342, currEnterNum, maxEnterNum, CTools.GetTextByStrID(90162353)));
                }
            }
            else
            {
                // For another union's territory the label names the occupant, or shows a fixed
                // text when the territory is unoccupied.
                if (m_aTerritoyInfo.captureUnionInfo != null)
                {
                    SetLabelText(m_uiCountDownLabel, CTools.GetTextByStrID(90162343, m_aTerritoyInfo.captureUnionInfo.unionName));
                }
                else
                {
                    SetLabelText(m_uiCountDownLabel, 90162524);
                }
            }
        }

        private void RefreshCountDownCallback(object itarget)
        {
            // Remaining time is the enter time plus settled_hour hours minus the server time. For
            // example, settled_hour 2 gives 7200 s, so entering at 1000 with server time 5000
            // leaves 3200 s. At zero or below the value is clamped to 0 and the repeat stops.
            int countDownTime = m_aTerritoyInfo.TerritoryData.settled_hour * 3600;
            int remianTime = (int)(m_iUiLogic.OwnDragonVeinInfo.nEnterCaptureTime + countDownTime - CGameMaster.Instance.CurServerTime);
            if (remianTime <= 0)
            {
                remianTime = 0;
                TimeCallBack.StopAllSelf(this);
            }

            int currEnterNum = m_aTerritoyInfo.currEnterCaptureNum;
            int maxEnterNum = m_aTerritoyInfo.TerritoryData.settled_places;
            SetLabelText(m_uiCountDownLabel, CTools.GetTextByStrID(90162342, currEnterNum, maxEnterNum, CTools.Get00_00TimeFormatBySeconds(remianTime)));
        }

        /// <summary>
        /// The false branch detaches the two dragon-vein logic events that the true branch
        /// attached.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseClick);
                ToolsForUI.AddClickEvent(m_uiMemberDetailBtn, OnMemberDetailClick);
                ToolsForUI.AddClickEvent(m_uiStayBtn, OnStayBtnClick);
                ToolsForUI.AddClickEvent(m_uiAwardBtn, OnAwardBtnClick);
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange += HandleOwnDragonVeinInfoChange;
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventDelegateRefreshEnterPeopleWnd += HandleRefreshEnterPeople;
            }
            else
            {
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange -= HandleOwnDragonVeinInfoChange;
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventDelegateRefreshEnterPeopleWnd -= HandleRefreshEnterPeople;
            }
        }

        /// <summary>
        /// Both events just redraw the bottom area, which restarts the countdown when the territory
        /// is settled.
        /// </summary>
        private void HandleOwnDragonVeinInfoChange(COwnDragonVeinInfo info)
        {
            RefreshBottomUi();
        }

        private void HandleRefreshEnterPeople()
        {
            RefreshBottomUi();
        }

        private void OnCloseClick(GameObject go)
        {
            m_iUiLogic.Close();
        }

        private void OnMemberDetailClick(GameObject go)
        {
            m_iUiLogic.OnOpenStayDetail();
        }

        private void OnStayBtnClick(GameObject go)
        {
            m_iUiLogic.OnClickStay();
        }

        private void OnLeaveBtnClick(GameObject go)
        {
            m_iUiLogic.OnClickLeave();
        }

        private void OnAwardBtnClick(GameObject go)
        {
            m_iUiLogic.OnClickGetStayReward();
        }
    }
}
