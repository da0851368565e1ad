/*
 * Drives the welfare window: it owns a list of tab toggles, each tied to a welfare type, and shows
 * one board at a time, either a board serialized on the window or one created from a prefab under
 * ChildPanelRoot. Init subscribes to the logic's state-change event and to the refresh-type event
 * and hides every board and tab; Release removes both subscriptions and tears down the current
 * board. ShowFinished requests welfare info, and WelfareStateInfoChange, run when the logic raises
 * its state-change event, decides which tabs are visible and reselects the current type.
 * ChooseType is the one path for switching boards, and it keeps m_iLogic.CurrType and m_aCurrBoard
 * in step.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using System;
    using UnityEngine;

    public class UiWelfareMianWindowDesigner : NGUIDesignerBase
    {
        [Tooltip("关闭按钮"), SerializeField]
        private GameObject m_aCloseBtn;
        /// <summary>
        /// Board now shown, or null. It is either one of the four boards serialized on this window,
        /// which are hidden and released when switched away, or an instance built from a prefab,
        /// which is released and removed through the logic.
        /// </summary>
        private UiWelfareBoardBase m_aCurrBoard;
        /// <summary>
        /// One entry per tab. OnClickToggle matches a clicked object against each entry's toggle,
        /// and the entry's type is passed to ChooseType.
        /// </summary>
        [Tooltip("页签按钮"), SerializeField]
        private WelfareChooseItem[] m_arrWelfareToggleList;
        /// <summary>
        /// Repositioned after tab visibility changes so the layout follows the tabs left visible.
        /// </summary>
        [Tooltip("标签table"), SerializeField]
        private UITable m_aTable;
        /// <summary>
        /// Taken from the inherited UiLogic in Init; every other method dereferences it, so Init
        /// must have run first.
        /// </summary>
        private UiWelfareLogic m_iLogic;
        [Tooltip("签到"), SerializeField]
        private UIWelfareSignInBoard m_aSignInBoard;
        [Tooltip("礼包"), SerializeField]
        private UIWelfareGiftBagBoard m_aGiftBagBoard;
        [Tooltip("八日礼包"), SerializeField]
        private UiWelfareEightDayBoard m_aEightDayBoard;
        /// <summary>
        /// May be left unassigned: Init checks it for null, and choosing TheWelfareToggle_BuyBack
        /// then leaves no board shown.
        /// </summary>
        [SerializeField, Header("找回活动")]
        private UiWelfareBuyBackBoard theBuyBack_Panel;
        /// <summary>
        /// Parent that GetCurBoardPanel passes to the logic for boards created from prefabs.
        /// </summary>
        [SerializeField, Header("子面板挂点")]
        private Transform ChildPanelRoot;
        [Header("滚动条"), SerializeField]
        private UIScrollView mScrollView;
        [Header("底部提示"), SerializeField]
        private GameObject mTipObj;
        [Header("底部提示UILabel"), SerializeField]
        private UILabel ui_mTipObj;

        public override void Init()
        {
            // This cast must come first because the subscriptions below dereference m_iLogic; a
            // UiLogic of another class would leave it null.
            this.m_iLogic = base.UiLogic as UiWelfareLogic;
            ToolsForUI.AddClickEvent(this.m_aCloseBtn, new UIEventListener.VoidDelegate(this.OnClickCloseBtn));
            UiWelfareLogic logic = this.m_iLogic;
            // Delegate.Combine adds this handler next to any existing ones; Release removes the
            // same method with Delegate.Remove, which matches by target and method.
            logic.EventWelfareStateInfoChange = (UiWelfareLogic.DelegateWelfareStateInfoChange) Delegate.Combine(logic.EventWelfareStateInfoChange, new UiWelfareLogic.DelegateWelfareStateInfoChange(this.WelfareStateInfoChange));
            // Lets other code switch tabs by type; ChooseType treats UW_Count as a request to
            // re-sync the toggles only.
            this.m_iLogic.MoudlePlay.LogicNewMouthCard.UiNewMouthCardUnLockLogic.EventRefreshType += new Action<E_WelfareEnmu>(this.ChooseType);
            // Every board starts hidden; ChooseType shows the chosen one.
            this.m_aSignInBoard.SetRootActive(false);
            this.m_aGiftBagBoard.SetRootActive(false);
            this.m_aEightDayBoard.SetRootActive(false);
            if (this.theBuyBack_Panel != null)
            {
                this.theBuyBack_Panel.SetRootActive(false);
            }
            // Every tab starts hidden until WelfareStateInfoChange decides which ones apply.
            for (int i = 0; i < this.m_arrWelfareToggleList.Length; i++)
            {
                if ((this.m_arrWelfareToggleList[i] != null) && (this.m_arrWelfareToggleList[i].m_uiToggleChoose != null))
                {
                    CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                }
            }
            // Base Init runs last, after the boards and tabs are hidden and the handlers are
            // attached.
            base.Init();
        }

        public override void Release()
        {
            base.Release();
            if (this.m_aCurrBoard != null)
            {
                // These ten types are the prefab cases built through GetCurBoardPanel, so the
                // instance is released and removed through the logic; every other type uses a
                // board serialized on this window, which is only hidden and released so it can be
                // shown again. This list must match the one in ChooseType and the prefab cases of
                // its switch.
                if (((((this.m_iLogic.CurrType == E_WelfareEnmu.MonthCard) || (this.m_iLogic.CurrType == E_WelfareEnmu.GrowFund)) || ((this.m_iLogic.CurrType == E_WelfareEnmu.DailyBuy) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_ExChange))) || (((this.m_iLogic.CurrType == E_WelfareEnmu.UW_Download_jiaocheng) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_GrowthMonthCard)) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_InvitationCode))) || ((this.m_iLogic.CurrType == E_WelfareEnmu.UW_Box) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_InvertedBucket) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_SuperInvertedBucket)))
                {
                    this.m_aCurrBoard.Release();
                    this.m_iLogic.RemovePanel(this.m_aCurrBoard.gameObject);
                }
                else
                {
                    this.m_aCurrBoard.SetRootActive(false);
                    this.m_aCurrBoard.Release();
                }
                // Cleared so a later ChooseType picks or builds a board again.
                this.m_aCurrBoard = null;
            }
            UiWelfareLogic logic = this.m_iLogic;
            logic.EventWelfareStateInfoChange = (UiWelfareLogic.DelegateWelfareStateInfoChange) Delegate.Remove(logic.EventWelfareStateInfoChange, new UiWelfareLogic.DelegateWelfareStateInfoChange(this.WelfareStateInfoChange));
            this.m_iLogic.MoudlePlay.LogicNewMouthCard.UiNewMouthCardUnLockLogic.EventRefreshType -= new Action<E_WelfareEnmu>(this.ChooseType);
            // Releases each tab's red point panel, which GetRedPointPanel finds and caches, and
            // hides the tabs again as in Init.
            for (int i = 0; i < this.m_arrWelfareToggleList.Length; i++)
            {
                if (this.m_arrWelfareToggleList[i].GetRedPointPanel() != null)
                {
                    this.m_arrWelfareToggleList[i].GetRedPointPanel().Release(false);
                }
                if ((this.m_arrWelfareToggleList[i] != null) && (this.m_arrWelfareToggleList[i].m_uiToggleChoose != null))
                {
                    CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Switches the window to eType. UW_Count only re-syncs the toggles. A different type first
        /// tears down the current board and stores the new CurrType; a board is then picked or
        /// built only when m_aCurrBoard is null. Example: with SignIn shown, ChooseType(SignIn)
        /// changes nothing, while ChooseType(MonthCard) hides and releases the sign-in board, sets
        /// CurrType to MonthCard and loads the month card prefab. Calling it with the current type
        /// while no board is shown, as after Release, builds that board.
        /// </summary>
        private void ChooseType(E_WelfareEnmu eType)
        {
            if (eType == E_WelfareEnmu.UW_Count)
            {
                this.FreshCurrChooseToggle();
                return;
            }
            else if (eType != this.m_iLogic.CurrType)
            {
                if (this.m_aCurrBoard != null)
                {
                    // Same split as in Release: prefab boards are released and removed, serialized
                    // boards are hidden and released.
                    if (((((this.m_iLogic.CurrType == E_WelfareEnmu.MonthCard) || (this.m_iLogic.CurrType == E_WelfareEnmu.GrowFund)) || ((this.m_iLogic.CurrType == E_WelfareEnmu.DailyBuy) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_ExChange))) || (((this.m_iLogic.CurrType == E_WelfareEnmu.UW_Download_jiaocheng) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_GrowthMonthCard)) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_InvitationCode))) || ((this.m_iLogic.CurrType == E_WelfareEnmu.UW_Box) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_InvertedBucket) || (this.m_iLogic.CurrType == E_WelfareEnmu.UW_SuperInvertedBucket)))
                    {
                        this.m_aCurrBoard.Release();
                        base.UiLogic.RemovePanel(this.m_aCurrBoard.gameObject);
                    }
                    else
                    {
                        this.m_aCurrBoard.SetRootActive(false);
                        this.m_aCurrBoard.Release();
                    }
                    this.m_aCurrBoard = null;
                }
                // Stored before the board is chosen so FreshCurrChooseToggle below checks the tab
                // of the new type.
                this.m_iLogic.CurrType = eType;
            }
            if (this.m_aCurrBoard == null)
            {
                switch (eType)
                {
                    // Not reached at run time, since UW_Count returns at the top of the method.
                    case E_WelfareEnmu.UW_Count:
                        break;

                    case E_WelfareEnmu.SignIn:
                        this.m_aCurrBoard = this.m_aSignInBoard;
                        break;

                    // Three types share the serialized gift bag board; its Init receives eType, so
                    // WelfareType tells the board which one it is showing.
                    case E_WelfareEnmu.UW_DaymonthCard:
                    case E_WelfareEnmu.UW_GiftForFeedback:
                    case E_WelfareEnmu.TheWelfareToggle_Gift:
                        this.m_aCurrBoard = this.m_aGiftBagBoard;
                        break;

                    case E_WelfareEnmu.UW_EightDay:
                        this.m_aCurrBoard = this.m_aEightDayBoard;
                        break;

                    case E_WelfareEnmu.TheWelfareToggle_BuyBack:
                        this.m_aCurrBoard = this.theBuyBack_Panel;
                        break;

                    // Prefab boards: GetCurBoardPanel instantiates the prefab under
                    // ChildPanelRoot, and the as cast yields null if the prefab's board is of
                    // another class, which leaves no board shown.
                    case E_WelfareEnmu.MonthCard:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_MonthCard.prefab") as UiMonthCardPanel;
                        break;

                    case E_WelfareEnmu.GrowFund:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_GrowthFund.prefab") as UiGrowFundPanel;
                        // Unity's object-to-bool test is false for null or destroyed objects; when
                        // it passes, this window's panel depth is handed to the board's
                        // SetControlListPanelDepth.
                        if (this.m_aCurrBoard as UiGrowFundPanel)
                        {
                            (this.m_aCurrBoard as UiGrowFundPanel).SetControlListPanelDepth(this.iPanel.depth);
                        }
                        break;

                    case E_WelfareEnmu.DailyBuy:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_DailyGift.prefab") as UiDailyBuyPanel;
                        break;

                    case E_WelfareEnmu.UW_ExChange:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_exchange.prefab") as UiWelfareExchangePanel;
                        break;

                    case E_WelfareEnmu.UW_Download_jiaocheng:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_Download.prefab") as UiWelfareAheaddownloadPanel;
                        break;

                    case E_WelfareEnmu.UW_GrowthMonthCard:
                        // Sends the request for growth month card data only when none is held yet;
                        // the board is built right away without waiting for the reply.
                        if (this.m_iLogic.MoudlePlay.LogicWelfare.growthMonthCardList == null)
                        {
                            this.m_iLogic.MoudlePlay.LogicWelfare.Send_CReqGrowthCardMainMsg2058();
                        }
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_GrowthMonthCard.prefab") as UIWelfareGrowthMonthCardPanel;
                        if (null != this.m_aCurrBoard)
                        {
                            (this.m_aCurrBoard as UIWelfareGrowthMonthCardPanel).SetControlListPanelDepth(this.iPanel.depth);
                        }
                        break;

                    case E_WelfareEnmu.UW_InvertedBucket:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvertedBucket.prefab") as UiTombOrderPanel;
                        if (this.m_aCurrBoard as UiTombOrderPanel)
                        {
                            (this.m_aCurrBoard as UiTombOrderPanel).SetControlListPanelDepth(this.iPanel.depth);
                        }
                        break;

                    case E_WelfareEnmu.UW_SuperInvertedBucket:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_SuperInvertedBucket.prefab") as UiSuperTombOrderPanel;
                        if (this.m_aCurrBoard as UiSuperTombOrderPanel)
                        {
                            (this.m_aCurrBoard as UiSuperTombOrderPanel).SetControlListPanelDepth(this.iPanel.depth);
                        }
                        break;

                    case E_WelfareEnmu.UW_InvitationCode:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvitationCode.prefab") as UiInviteFriendPanel;
                        if (this.m_aCurrBoard as UiInviteFriendPanel)
                        {
                            (this.m_aCurrBoard as UiInviteFriendPanel).SetControlListPanelDepth(this.iPanel.depth);
                        }
                        break;

                    case E_WelfareEnmu.UW_Box:
                        this.m_aCurrBoard = this.GetCurBoardPanel("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_Box.prefab") as UiGodAmuletPanel;
                        if (this.m_aCurrBoard as UiGodAmuletPanel)
                        {
                            (this.m_aCurrBoard as UiGodAmuletPanel).SetControlListPanelDepth(this.iPanel.depth);
                        }
                        break;

                    default:
                        // Any type without a case here, including ones added to the enum later,
                        // throws instead of leaving the window unchanged.
                        throw new ArgumentOutOfRangeException("eType", eType, null);
                }
                if (this.mTipObj != null)
                {
                    // The tip is hidden for the eight types listed and shown for every other type
                    // that reaches this point: SignIn, the three gift bag types, UW_EightDay,
                    // TheWelfareToggle_BuyBack, UW_ExChange and UW_Download_jiaocheng.
                    this.mTipObj.SetActive(((((eType != E_WelfareEnmu.DailyBuy) && (eType != E_WelfareEnmu.GrowFund)) && ((eType != E_WelfareEnmu.MonthCard) && (eType != E_WelfareEnmu.UW_GrowthMonthCard))) && ((eType != E_WelfareEnmu.UW_InvitationCode) && (eType != E_WelfareEnmu.UW_Box))) && ((eType != E_WelfareEnmu.UW_SuperInvertedBucket) && (eType != E_WelfareEnmu.UW_InvertedBucket)));
                }
                if (this.m_aCurrBoard != null)
                {
                    // The root is shown first, then Init hands the board the logic and eType.
                    this.m_aCurrBoard.SetRootActive(true);
                    this.m_aCurrBoard.UiLogic = this.m_iLogic;
                    this.m_aCurrBoard.Init(this.m_iLogic, eType);
                }
                // Syncs the toggles with the new CurrType, even when no board could be created.
                this.FreshCurrChooseToggle();
            }
        }

        /// <summary>
        /// Checks the toggle whose type equals CurrType and unchecks all others; if no entry
        /// matches, every toggle ends up unchecked.
        /// </summary>
        private void FreshCurrChooseToggle()
        {
            if (this.m_arrWelfareToggleList != null)
            {
                for (int i = this.m_arrWelfareToggleList.Length - 1; i >= 0; i--)
                {
                    if ((this.m_arrWelfareToggleList[i] != null) && this.m_arrWelfareToggleList[i].m_uiToggleChoose)
                    {
                        // optionCanBeNone is raised around Set so a toggle in an NGUI radio group
                        // can be switched off from code, then lowered so user clicks cannot leave
                        // the group empty.
                        this.m_arrWelfareToggleList[i].m_uiToggleChoose.optionCanBeNone = true;
                        this.m_arrWelfareToggleList[i].m_uiToggleChoose.Set(this.m_arrWelfareToggleList[i].m_eWelfareType == this.m_iLogic.CurrType);
                        this.m_arrWelfareToggleList[i].m_uiToggleChoose.optionCanBeNone = false;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the logic to instantiate the prefab at _panelpath under ChildPanelRoot, resets its
        /// local scale and position, and returns its UiWelfareBoardBase component. Returns null if
        /// the logic returned no object or the object carries no such component.
        /// </summary>
        private UiWelfareBoardBase GetCurBoardPanel(string _panelpath)
        {
            UiWelfareBoardBase component = null;
            GameObject go = base.UiLogic.AddPanelWithPath(_panelpath, this.ChildPanelRoot);
            if (go != null)
            {
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                component = go.GetComponent<UiWelfareBoardBase>();
            }
            return component;
        }

        private void OnClickCloseBtn(GameObject go)
        {
            this.m_iLogic.Close();
        }

        /// <summary>
        /// Switches to the type of the first tab whose toggle GameObject is the clicked object; a
        /// click on anything else does nothing.
        /// </summary>
        private void OnClickToggle(GameObject go)
        {
            if (this.m_arrWelfareToggleList != null)
            {
                for (int i = 0; i < this.m_arrWelfareToggleList.Length; i++)
                {
                    if (((this.m_arrWelfareToggleList[i] != null) && (this.m_arrWelfareToggleList[i].m_uiToggleChoose != null)) && (this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject == go))
                    {
                        this.ChooseType(this.m_arrWelfareToggleList[i].m_eWelfareType);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the new depth on to the shown board, so a board that overrides RefreshPanelDepth
        /// can follow the window.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (this.m_aCurrBoard != null)
            {
                this.m_aCurrBoard.RefreshPanelDepth(nDepth);
            }
        }

        /// <summary>
        /// The welfare info is requested only once the window has finished showing; the tabs stay
        /// hidden until WelfareStateInfoChange runs.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            this.m_iLogic.RequestWelfareInfo();
        }

        /// <summary>
        /// Runs on each welfare state change. It reselects the current type, rebuilds tab
        /// visibility from the new state and the open checks, lays the tabs out again and refreshes
        /// the shown board.
        /// </summary>
        private void WelfareStateInfoChange(WelfareStateInfo welfareinfo)
        {
            if (this.m_iLogic != null)
            {
                // Builds the current board if none is shown. The else branch repeats the call with
                // the same type, which ChooseType treats as a no-op once a board exists, while
                // BeIosReviewSvr switches the window to GrowFund instead.
                this.ChooseType(this.m_iLogic.CurrType);
                if (CGameMaster.Instance.BeIosReviewSvr)
                {
                    this.ChooseType(E_WelfareEnmu.GrowFund);
                }
                else
                {
                    this.ChooseType(this.m_iLogic.CurrType);
                }
            }
            if (this.m_arrWelfareToggleList != null)
            {
                for (int i = 0; i < this.m_arrWelfareToggleList.Length; i++)
                {
                    if ((this.m_arrWelfareToggleList[i] != null) && (this.m_arrWelfareToggleList[i].m_uiToggleChoose != null))
                    {
                        // The download tab is hidden, and gets no click handler, when
                        // Main.Instance.LebianAPK is false, or when it is true,
                        // m_eLebianAwardState is KLQ and GetLebianDownloadProgress returns 100 or
                        // more. The continue also skips the red point setup below for that entry.
                        if (this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_Download_jiaocheng)
                        {
                            if (Main.Instance.LebianAPK)
                            {
                                int nDownloadProgress = CGameMaster.Instance.GetLebianDownloadProgress();
                                if ((CGameMaster.Instance.m_eLebianAwardState == CGameMaster.E_LEBIAN_AWARD_STATE.KLQ) && (nDownloadProgress >= 100))
                                {
                                    CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                                    continue;
                                }
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                                continue;
                            }
                        }
                        // Every remaining tab gets the click handler and is made visible. Each
                        // later check concerns one type and can only hide the tab, except the
                        // GrowFund check, which sets visibility from the fund state.
                        ToolsForUI.AddClickEvent(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, new UIEventListener.VoidDelegate(this.OnClickToggle));
                        CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, true);
                        if (this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.TheWelfareToggle_BuyBack)
                        {
                            // Hidden when the buyback list exists but is empty, or when
                            // BeIosReviewSvr is set; a null list leaves it visible here. The open
                            // check below can hide it in any case.
                            if ((CGameMaster.Instance.MoudlePlay.LogicWelfare.AllBuyBackInfo != null) && (CGameMaster.Instance.MoudlePlay.LogicWelfare.AllBuyBackInfo.Count <= 0))
                            {
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                            }
                            else if (CGameMaster.Instance.BeIosReviewSvr)
                            {
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                            }
                            if (!CGameMaster.Instance.MoudlePlay.CheckUiOpenState(79000104))
                            {
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                            }
                        }
                        // This rule applies only when the info carries ReceivedEightDayAwardIds;
                        // with null info or a null list the eight-day tab stays visible.
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_EightDay) && ((welfareinfo != null) && (welfareinfo.ReceivedEightDayAwardIds != null)))
                        {
                            if (!this.m_iLogic.IsShowEightDayGiftToggle() || CGameMaster.Instance.BeIosReviewSvr)
                            {
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                            }
                        }
                        if (this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_GiftForFeedback)
                        {
                            if (!this.m_iLogic.IsShowOnLineGiftToggle() || CGameMaster.Instance.BeIosReviewSvr)
                            {
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                            }
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_DaymonthCard) && CGameMaster.Instance.BeIosReviewSvr)
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.TheWelfareToggle_Gift) && CGameMaster.Instance.BeIosReviewSvr)
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.SignIn) && CGameMaster.Instance.BeIosReviewSvr)
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if (this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.GrowFund)
                        {
                            if (this.m_iLogic.MoudlePlay.CheckUiOpenState(79000133))
                            {
                                // The fund tab hides only when both flags are true; for example,
                                // bEndThis true with bDayRewardState false keeps it visible.
                                bool bFundFinished = this.m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mGrowFund.bEndThis && this.m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mGrowFund.bDayRewardState;
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, !bFundFinished);
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                            }
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.MonthCard) && !this.m_iLogic.MoudlePlay.CheckUiOpenState(79000121))
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.DailyBuy) && !this.m_iLogic.MoudlePlay.CheckUiOpenState(79000134))
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_GrowthMonthCard) && !this.m_iLogic.MoudlePlay.CheckUiOpenState(79000199))
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        // This tab is hidden whatever the state, so it never shows once this
                        // method has run.
                        if (this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.TheWelfareToggle_Gift)
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        // Each of the remaining tabs depends only on CheckUiOpenState with its own
                        // id.
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_InvertedBucket) && !this.m_iLogic.MoudlePlay.CheckUiOpenState(79000259))
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_SuperInvertedBucket) && !this.m_iLogic.MoudlePlay.CheckUiOpenState(79000297))
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_InvitationCode) && !this.m_iLogic.MoudlePlay.CheckUiOpenState(79000221))
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                        if ((this.m_arrWelfareToggleList[i].m_eWelfareType == E_WelfareEnmu.UW_Box) && !this.m_iLogic.MoudlePlay.CheckUiOpenState(79000232))
                        {
                            CommonDesigner.SetObjectVisable(this.m_arrWelfareToggleList[i].m_uiToggleChoose.gameObject, false);
                        }
                    }
                    // Red points are set up for every entry that reaches here; the download tab
                    // skipped by continue above gets none.
                    if (this.m_arrWelfareToggleList[i].GetRedPointPanel() != null)
                    {
                        this.m_arrWelfareToggleList[i].GetRedPointPanel().Init(this.m_iLogic.MoudlePlay, RedPointFunctionType.Welfare);
                    }
                }
            }
            // Lays out again after visibility changes, then resets the scroll view and refreshes
            // the shown board with the new state.
            if (this.m_aTable != null)
            {
                this.m_aTable.Reposition();
            }
            if (this.mScrollView != null)
            {
                this.mScrollView.ResetPosition();
            }
            if (this.m_aCurrBoard != null)
            {
                this.m_aCurrBoard.Refresh();
            }
        }

        /// <summary>
        /// Serialized tab entry. GetRedPointPanel looks up the UiCommonRedPointPanel on the toggle
        /// and caches it, and looks again on later calls while none has been found.
        /// </summary>
        [Serializable]
        public class WelfareChooseItem
        {
            public E_WelfareEnmu m_eWelfareType;
            public UIToggle m_uiToggleChoose;
            private UiCommonRedPointPanel m_uiRedPointPanel;

            public UiCommonRedPointPanel GetRedPointPanel()
            {
                if ((this.m_uiRedPointPanel == null) && (this.m_uiToggleChoose != null))
                {
                    this.m_uiRedPointPanel = this.m_uiToggleChoose.GetComponent<UiCommonRedPointPanel>();
                }
                return this.m_uiRedPointPanel;
            }
        }
    }
}
