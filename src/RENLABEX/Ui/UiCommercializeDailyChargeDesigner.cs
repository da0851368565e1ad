/*
 * Drives a daily-recharge reward window with two areas: a left area showing one of three "today"
 * recharge tiers picked by toggles, and a right scrolling list of cumulative-days recharge
 * rewards. Init takes the window logic and its CLogicCommercialize data source, wires the buttons
 * and two data events, selects the starting tier and fills the left area. The right list is first
 * built in ShowFinished. The selected tier index m_nTodayIndex is the state shared by the toggles,
 * the left-area refresh and the claim button. Release unsubscribes the events and clears both
 * lists of spawned panels.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteCommon;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiCommercializeDailyChargeDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("Toggle1")]
        UIToggle m_uiToggle1;
        [SerializeField, Header("Toggle1的红点")]
        UISprite m_uiToggle1Red;
        [SerializeField, Header("Toggle1的标题")]
        UILabel m_uiToggle1Title;
        [SerializeField, Header("Toggle2")]
        UIToggle m_uiToggle2;
        [SerializeField, Header("Toggle2的红点")]
        UISprite m_uiToggle2Red;
        [SerializeField, Header("Toggle2的标题")]
        UILabel m_uiToggle2Title;
        [SerializeField, Header("Toggle3")]
        UIToggle m_uiToggle3;
        [SerializeField, Header("Toggle3的红点")]
        UISprite m_uiToggle3Red;
        [SerializeField, Header("Toggle3的标题")]
        UILabel m_uiToggle3Title;
        [SerializeField, Header("左边的Table")]
        UITable m_uiAwardItemTable;
        [SerializeField, Header("关闭按钮")]
        UIButton m_uiCloseBtn;
        [SerializeField, Header("充点小钱按钮")]
        UIButton m_uiTodayPayBtn;
        [SerializeField, Header("已领取")]
        GameObject m_uiTodayHasBtn;
        [SerializeField, Header("可以领取")]
        UIButton m_uiTodayCanGetBtn;
        [SerializeField, Header("还得冲多少钱才能领取的提示")]
        UILabel m_uiDownTipsLabel;
        [SerializeField, Header("累计充值Table")]
        UITable m_uiRightTable;
        [SerializeField, Header("累计充值ScrollView")]
        UIScrollView m_uiRightScrollView;

        /// <summary>
        /// Window logic cast from UiLogic in Init; it answers the red-point checks and sends the
        /// pay and claim requests.
        /// </summary>
        UiCommercializeDailyCharge m_aUiLogic;
        /// <summary>
        /// Item panels spawned for the left area; they are cleared and rebuilt on every
        /// RefreshTodayInfo.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltAward;
        List<UiCommercializeDailyChargePanel> m_ltTotalDays;
        /// <summary>
        /// 1-based index of the selected today tier (1 to 3). InitToggleState raises any value
        /// below 1 to 1, and Release sets it back to 0.
        /// </summary>
        int m_nTodayIndex;

        CLogicCommercialize m_aLogicCommercialize;

        public override void Init()
        {
            // The cast throws if the window logic is not a UiCommercializeDailyCharge.
            // m_aLogicCommercialize must be set before the next calls, because InitBtnEvent and
            // RefreshTodayInfo dereference it without a null check.
            m_aUiLogic = (UiCommercializeDailyCharge)UiLogic;
            m_aLogicCommercialize = m_aUiLogic.LogicCommercialize;
            // Order matters: InitToggleState sets m_nTodayIndex, and RefreshTodayInfo reads it to
            // choose which tier to show.
            InitBtnEvent();
            InitToggleState();
            RefreshTodayInfo();
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Passing true makes the scroll view snap back to its start when the window opens.
            // Later event-driven refreshes omit it, so the user's scroll position is kept.
            RefreshRightInfo(true);
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiCommercializeDailyChargePanel>(ref m_ltTotalDays, UiLogic);
            // The null check covers a Release without a prior Init. The -= calls undo the += in
            // InitBtnEvent so a released window stops reacting to data changes.
            if(m_aLogicCommercialize != null)
            {
                m_aLogicCommercialize.EventReceiveDailyChargeInfoChange -= OnInfoChange;
                m_aLogicCommercialize.EventReceiveDailyCharge -= OnRefreshInfo;
            }
            ClearToggleBtnEvent();
            m_nTodayIndex = 0;
            if(m_aUiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltAward, m_aUiLogic);
            }
            base.Release();
        }

        private void InitBtnEvent()
        {
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            // Switches all three toggles off so that InitToggleState starts from a clean
            // selection.
            ClearToggleBtnEvent();
            ToolsForUI.AddClickEvent(m_uiTodayPayBtn, OnClickPay);
            ToolsForUI.AddClickEvent(m_uiTodayCanGetBtn, OnClickTodayGet);
            m_aLogicCommercialize.EventReceiveDailyChargeInfoChange += OnInfoChange;
            m_aLogicCommercialize.EventReceiveDailyCharge += OnRefreshInfo;
        }

        /// <summary>
        /// Turns every toggle off. optionCanBeNone is set true only long enough for NGUI to allow a
        /// grouped toggle to be switched off, then restored so the user cannot deselect all tiers.
        /// </summary>
        private void ClearToggleBtnEvent()
        {
            if (m_uiToggle1 != null)
            {
                m_uiToggle1.optionCanBeNone = true;
                m_uiToggle1.value = false;
                m_uiToggle1.optionCanBeNone = false;
            }
            if (m_uiToggle2 != null)
            {
                m_uiToggle2.optionCanBeNone = true;
                m_uiToggle2.value = false;
                m_uiToggle2.optionCanBeNone = false;
            }
            if (m_uiToggle3 != null)
            {
                m_uiToggle3.optionCanBeNone = true;
                m_uiToggle3.value = false;
                m_uiToggle3.optionCanBeNone = false;
            }
        }

        private void InitToggleState()
        {
            // The tier that should be preselected comes from the red-point check. For example,
            // index 0 turns toggle 1 on and stores 1, while index 3 turns toggle 3 on and stores
            // 3.
            int index = m_aUiLogic.GetTodayDailyChargeHasRedPointIndex();
            if (m_uiToggle1 != null)
            {
                m_uiToggle1.optionCanBeNone = true;
                m_uiToggle1.value = index <= 1 ? true : false;
                m_uiToggle1.optionCanBeNone = false;
                ToolsForUI.AddClickEvent(m_uiToggle1, OnToggle1);
            }
            if (m_uiToggle2 != null)
            {
                m_uiToggle2.optionCanBeNone = true;
                m_uiToggle2.value = index == 2 ? true : false;
                m_uiToggle2.optionCanBeNone = false;
                ToolsForUI.AddClickEvent(m_uiToggle2, OnToggle2);
            }
            if (m_uiToggle3 != null)
            {
                m_uiToggle3.optionCanBeNone = true;
                m_uiToggle3.value = index == 3 ? true : false;
                m_uiToggle3.optionCanBeNone = false;
                ToolsForUI.AddClickEvent(m_uiToggle3, OnToggle3);
            }
            m_nTodayIndex = index < 1 ? 1 : index;
            SetToggleRedPointState();
        }

        /// <summary>
        /// For tiers 1 to 3, this writes the required jade amount into each title with text
        /// 90100630 and shows each red dot from the logic's red-point check. A title is left
        /// untouched when its tier info is null.
        /// </summary>
        private void SetToggleRedPointState()
        {
            CLogicCommercialize.CTodayRechargeInfo info = m_aLogicCommercialize.GetTodayRechargeInfo(1);
            if(m_uiToggle1Title != null && info != null)
            {
                m_uiToggle1Title.text = CTools.GetTextByStrID(90100630, info.nNeedRechageJadeNum);
            }
            ToolsForUI.FastSetActive(m_uiToggle1Red.gameObject, m_aUiLogic.CheckTodayDailyChargeRedPointState(1));

            CLogicCommercialize.CTodayRechargeInfo info2 = m_aLogicCommercialize.GetTodayRechargeInfo(2);
            if (m_uiToggle2Title != null && info2 != null)
            {
                m_uiToggle2Title.text = CTools.GetTextByStrID(90100630, info2.nNeedRechageJadeNum);
            }
            ToolsForUI.FastSetActive(m_uiToggle2Red.gameObject, m_aUiLogic.CheckTodayDailyChargeRedPointState(2));

            CLogicCommercialize.CTodayRechargeInfo info3 = m_aLogicCommercialize.GetTodayRechargeInfo(3);
            if (m_uiToggle3Title != null && info3 != null)
            {
                m_uiToggle3Title.text = CTools.GetTextByStrID(90100630, info3.nNeedRechageJadeNum);
            }
            ToolsForUI.FastSetActive(m_uiToggle3Red.gameObject, m_aUiLogic.CheckTodayDailyChargeRedPointState(3));
        }

        /// <summary>
        /// Rebuilds the left area for m_nTodayIndex: reward items, then the one state button, then
        /// the remaining-amount tip, then the toggle titles and dots. If the tier info is missing,
        /// it logs an error and leaves the area as it was.
        /// </summary>
        private void RefreshTodayInfo()
        {
            CLogicCommercialize.CTodayRechargeInfo info = m_aLogicCommercialize.GetTodayRechargeInfo(m_nTodayIndex);
            if(info == null)
            {
                Debug.LogError("该标签下的 今日累计充值信息是null，标签index = " + m_nTodayIndex);
                return;
            }

            // Old item panels are removed first so that switching tiers does not stack rewards
            // from the previous tier.
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltAward, m_aUiLogic);
            m_ltAward = new List<UiCommonSmallItemPanel>();
            int nCount = info.ltItems.Count;
            for (int i = 0; i < nCount; i++)
            {
                GameObject aObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItemTable.transform);
                if (aObj != null)
                {
                    UiCommonSmallItemPanel panel = aObj.GetComponent<UiCommonSmallItemPanel>();
                    // An object spawned without the item component is removed and skipped. This
                    // means m_ltAward holds only usable panels and can be shorter than ltItems.
                    if (panel == null)
                    {
                        UiLogic.RemovePanel(aObj);
                        continue;
                    }
                    panel.UiLogic = this.UiLogic;
                    panel.Init();
                    panel.SetData(info.ltItems[i].nItemID, info.ltItems[i].nItemNum);
                    m_ltAward.Add(panel);
                }
            }

            // The table is repositioned once, after all children are added, so the items are laid
            // out together.
            m_uiAwardItemTable.Reposition();
            // Each state shows one button: Undone shows pay, CanReceive shows claim, HasReceived
            // shows the received marker.
            ToolsForUI.FastSetActive(m_uiTodayPayBtn, info.eState == CLogicCommercialize.CTodayRechargeInfo.E_RechargeState.Undone);
            ToolsForUI.FastSetActive(m_uiTodayCanGetBtn, info.eState == CLogicCommercialize.CTodayRechargeInfo.E_RechargeState.CanReceive);
            ToolsForUI.FastSetActive(m_uiTodayHasBtn, info.eState == CLogicCommercialize.CTodayRechargeInfo.E_RechargeState.HasReceived);
            if(m_uiDownTipsLabel != null)
            {
                ToolsForUI.FastSetActive(m_uiDownTipsLabel, info.eState == CLogicCommercialize.CTodayRechargeInfo.E_RechargeState.Undone);
                if(info.eState == CLogicCommercialize.CTodayRechargeInfo.E_RechargeState.Undone)
                {
                    // The tip shows how much is still missing. For example, a need of 300 and a
                    // current amount of 120 pass 180 to text 90100631.
                    m_uiDownTipsLabel.text = CTools.GetTextByStrID(90100631, info.nNeedRechageJadeNum - info.nCurrRechageJadeNum);
                }
            }
            // Runs last so that the titles and red dots reflect the state just shown, for example
            // after a claim.
            SetToggleRedPointState();
        }

        /// <summary>
        /// Builds or updates one right-list panel per CTotalDaysRechageInfo entry, passing the list
        /// by ref to the helper. bIsResetPosition is true only from ShowFinished.
        /// </summary>
        private void RefreshRightInfo(bool bIsResetPosition = false)
        {
            List<CLogicCommercialize.CTotalDaysRechageInfo> ltInfo = m_aLogicCommercialize.LtTotalDaysRechageInfo;
            int nCount = ltInfo.Count;
            if(m_uiRightTable != null)
            {
                // Called for each panel with its index. It binds the panel to the window logic and
                // fills it with ltInfo[nIndex], the list captured above.
                NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiCommercializeDailyChargePanel> _updateNGUIPanelDelegate = delegate(UiCommercializeDailyChargePanel aPanel, int nIndex)
                {
                    if (aPanel != null)
                    {
                        aPanel.UiLogic = UiLogic;
                        aPanel.Init();
                        aPanel.SetData(ltInfo[nIndex]);
                    }
                };
                ToolsForUI.AddPanelList<UiCommercializeDailyChargePanel>(ref m_ltTotalDays, UiLogic, nCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DailyCharge/DailyChargeItem.prefab", m_uiRightTable.transform, _updateNGUIPanelDelegate);
                m_uiRightTable.Reposition();
            }
            if(m_uiRightScrollView != null && bIsResetPosition)
            {
                m_uiRightScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Handles EventReceiveDailyCharge by refreshing both areas, since a claim can change
        /// either one.
        /// </summary>
        private void OnRefreshInfo()
        {
            RefreshTodayInfo();
            RefreshRightInfo();
        }

        /// <summary>
        /// Refreshes only the area named by the event type. Other enum values are ignored.
        /// </summary>
        private void OnInfoChange(CLogicCommercialize.E_DailyChargeFuncType eType)
        {
            if(eType == CLogicCommercialize.E_DailyChargeFuncType.Today)
            {
                RefreshTodayInfo();
            }
            else if(eType == CLogicCommercialize.E_DailyChargeFuncType.Accumutate)
            {
                RefreshRightInfo();
            }
        }

        private void OnClickClose(GameObject aSender)
        {
            if(m_aUiLogic != null)
            {
                m_aUiLogic.Close();
            }
        }

        private void OnClickPay(GameObject aSender)
        {
            m_aUiLogic.GotoPayUi();
        }

        private void OnClickTodayGet(GameObject aSender)
        {
            // Sends the claim for the tier that is currently selected, not for the tier that had
            // the red dot at open.
            m_aUiLogic.SendCAccumulativeRechageRewardMsg1651(CLogicCommercialize.E_DailyChargeFuncType.Today, m_nTodayIndex);
        }

        private void OnToggle1(GameObject aSender)
        {
            // Clicking the tier that is already shown is ignored, so the item panels are not
            // rebuilt needlessly.
            if(m_nTodayIndex == 1)
            {
                return;
            }
            m_nTodayIndex = 1;
            RefreshTodayInfo();
        }

        private void OnToggle2(GameObject aSender)
        {
            if (m_nTodayIndex == 2)
            {
                return;
            }
            m_nTodayIndex = 2;
            RefreshTodayInfo();
        }

        private void OnToggle3(GameObject aSender)
        {
            if (m_nTodayIndex == 3)
            {
                return;
            }
            m_nTodayIndex = 3;
            RefreshTodayInfo();
        }
    }
}
