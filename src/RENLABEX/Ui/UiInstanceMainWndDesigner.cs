/*
 * Drives the instance main window: it shows the instance name and difficulty, counts down the
 * instance time, and during an invade shows a notice, an invade countdown and a boss/key/box
 * progress panel. Init subscribes to the instance logic's refresh events and the main window's
 * tips-button event, and Release removes those same subscriptions. ShowFinished does one full
 * refresh and starts the instance countdown, and later invade changes arrive through the events.
 * Timers are keyed by the object passed to TimeCallBack, so this, m_aRemainInvadeTimer and
 * InvadeNoticeObj each own one timer that can be stopped without touching the others.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiInstanceMainWndDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private GameObject m_aInstanceInvadeNoticeObj;
        /// <summary>
        /// Seconds the invade notice object stays visible; it is passed as the delay of a one-shot
        /// timer that then calls StopInvadeNoticeObj.
        /// </summary>
        [SerializeField]
        private int m_aInstanceInvadeNoticeTime = 5;
        [SerializeField]
        private UISprite m_aInstanceInvadeNoticeSprite;
        [SerializeField]
        private GameObject m_aInstanceQuitObj;
        [SerializeField]
        private UILabel m_aInstanceCDLabel;
        [SerializeField]
        private UIButton m_aInstanceQuitBtn;
        [SerializeField]
        private UILabel m_aInstanceNameLabel;
        [SerializeField]
        private UILabel m_aInstanceDifficultLabel;
        [SerializeField]
        private GameObject m_objRemainInvadeTime;
        [SerializeField]
        private UILabel m_labelRemainInvadeTime;
        /// <summary>
        /// Labels and objects for the invade progress display; each member is null-checked before
        /// RefreshInstanceInvadeProgress uses it.
        /// </summary>
        [SerializeField]
        private UiInstanceProgressPanel m_uiInstanceProgressPanel;
        /// <summary>
        /// Tween on the tips object by the quit button; HideTipsbutton plays it forward or in
        /// reverse.
        /// </summary>
        [SerializeField]
        [Tooltip("退出按钮提示")]
        private TweenPosition m_uiTipsbuttonTween;
        [SerializeField, Header("新增"), Tooltip("退出按钮的图标")]
        private UISprite m_uiExitIcon;
        [SerializeField, Tooltip("退出秘境的文字")]
        private UILabel m_uiExitText;
        private UiInstanceMainWndLogic m_iUiLogic;
        /// <summary>
        /// Holds an absolute deadline in CTools.TickCount units, not a duration: the remaining time
        /// plus the current tick. For example, 60 remaining at tick 1000 stores 1060, and at tick
        /// 1045 the label shows 15 formatted.
        /// </summary>
        private int m_nRemainInvadeTime;
        /// <summary>
        /// Owner key for the invade countdown timer alone, so stopping it leaves the instance
        /// countdown owned by this running.
        /// </summary>
        private object m_aRemainInvadeTimer = new object();
        /// <summary>
        /// Makes the invade notice object pop only once until Init or Release resets the flag,
        /// however many state refreshes arrive.
        /// </summary>
        private bool m_nIsShowedInvadeNoticeObj;
        /// <summary>
        /// Owner key for the one-shot timer that hides the invade notice object.
        /// </summary>
        private object InvadeNoticeObj = new object();

        public override void Init()
        {
            base.Init();
            this.m_iUiLogic = (UiInstanceMainWndLogic) base.UiLogic;
            // Subscribing here lets each instance state change rerun RefreshInstanceStateInfo and
            // each progress change rerun RefreshInstanceInvadeProgress; Release removes the same
            // pair so the instance logic stops calling a released panel.
            this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInfo = (CLogicInstance.DelegateRefreshInstanceInfo) Delegate.Combine(this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInfo, new CLogicInstance.DelegateRefreshInstanceInfo(this.RefreshInstanceStateInfo));
            this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInvadeProgress = (CLogicInstance.DelegateRefreshInstanceInvadeProgress) Delegate.Combine(this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInvadeProgress, new CLogicInstance.DelegateRefreshInstanceInvadeProgress(this.RefreshInstanceInvadeProgress));
            if (this.m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
            {
                // Hides the main window's tips button while this window is up; Release and a sent
                // quit call it again with true, false.
                this.m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false, false);
            }
            if (this.m_iUiLogic.MoudlePlay.UIMainWnd != null)
            {
                UiMainWndLogic uIMainWnd = this.m_iUiLogic.MoudlePlay.UIMainWnd;
                // Lets the main window drive this panel's own tips tween through HideTipsbutton.
                uIMainWnd.EventHideTipsbutton = (UiMainWndLogic.DelegateHideTipsbutton) Delegate.Combine(uIMainWnd.EventHideTipsbutton, new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton));
            }
            // Picks the exit text by window type: both coin types share one entry, both practice
            // types another, both boss types a third, HFH_BOSS and HFH a fourth, and any other
            // type falls through to the last entry.
            if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.SINGLE_COIN)
            {
                if (this.m_uiExitText != null)
                {
                    this.m_uiExitText.text = CTools.GetTextByStrID(90100355);
                }
            }
            else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.Team_COIN)
            {
                if (this.m_uiExitText != null)
                {
                    this.m_uiExitText.text = CTools.GetTextByStrID(90100355);
                }
            }
            else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.SINGLE_PRACTICE)
            {
                if (this.m_uiExitText != null)
                {
                    this.m_uiExitText.text = CTools.GetTextByStrID(90100403);
                }
            }
            else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.TEAM_PRACTICE)
            {
                if (this.m_uiExitText != null)
                {
                    this.m_uiExitText.text = CTools.GetTextByStrID(90100403);
                }
            }
            else if ((this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.SINGLE_BOSS) || (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.TEAM_BOSS))
            {
                if (this.m_uiExitText != null)
                {
                    this.m_uiExitText.text = CTools.GetTextByStrID(90161496);
                }
            }
            else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.HFH_BOSS)
            {
                if (this.m_uiExitText != null)
                {
                    this.m_uiExitText.text = CTools.GetTextByStrID(90171070);
                }
            }
            else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.HFH)
            {
                if (this.m_uiExitText != null)
                {
                    this.m_uiExitText.text = CTools.GetTextByStrID(90171070);
                }
            }
            else if (this.m_uiExitText != null)
            {
                this.m_uiExitText.text = CTools.GetTextByStrID(90052214);
            }
            // The quit button is used here without a null check, so it has to be assigned on the
            // prefab.
            base.AddClickEvent(this.m_aInstanceQuitBtn.gameObject, new UIEventListener.VoidDelegate(this.OnClickQuitInstanceBtn));
            this.m_nIsShowedInvadeNoticeObj = false;
        }

        /// <summary>
        /// Asks for confirmation before leaving; the prompt text depends on the window type, and
        /// every type except TEAM_BOSS confirms into SendQuitInstanceMsg.
        /// </summary>
        private void OnClickQuitInstanceBtn(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.SINGLE_COIN)
                {
                    this.m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90100344, new UiMessageBoxLogic.DelegateBtnCallBack(this.SendQuitInstanceMsg), string.Empty);
                }
                else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.Team_COIN)
                {
                    this.m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90100344, new UiMessageBoxLogic.DelegateBtnCallBack(this.SendQuitInstanceMsg), string.Empty);
                }
                else if ((this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.SINGLE_PRACTICE) || (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.TEAM_PRACTICE))
                {
                    this.m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90100549, new UiMessageBoxLogic.DelegateBtnCallBack(this.SendQuitInstanceMsg), string.Empty);
                }
                else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.SINGLE_BOSS)
                {
                    this.m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161497, new UiMessageBoxLogic.DelegateBtnCallBack(this.SendQuitInstanceMsg), string.Empty);
                }
                else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.TEAM_BOSS)
                {
                    // For TEAM_BOSS confirming sends a transmit-to-world message with -1 rather
                    // than a quit, so the state checks in SendQuitInstanceMsg do not apply to it.
                    this.m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090937, delegate {
                        this.m_iUiLogic.MoudlePlay.SendTransmitToWorldMsg(-1);
                    }, string.Empty);
                }
                else if (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.HFH_BOSS)
                {
                    this.m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90171067, new UiMessageBoxLogic.DelegateBtnCallBack(this.SendQuitInstanceMsg), string.Empty);
                }
                else
                {
                    this.m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090937, new UiMessageBoxLogic.DelegateBtnCallBack(this.SendQuitInstanceMsg), string.Empty);
                }
            }
        }

        /// <summary>
        /// Runs only after the player confirms in the ask box opened by OnClickQuitInstanceBtn.
        /// </summary>
        private void SendQuitInstanceMsg()
        {
            if ((this.m_iUiLogic.MoudlePlay.World.Self != null) && (this.m_iUiLogic.MoudlePlay.World.Self.MechStatus != null))
            {
                // While the player's sprite has the FIREROOM or BIRTHCMD secondary state active,
                // the quit is refused with a notice and nothing is sent; if Self or its MechStatus
                // is null the check is skipped and the quit goes ahead.
                if (this.m_iUiLogic.MoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.FIREROOM) || this.m_iUiLogic.MoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.BIRTHCMD))
                {
                    this.m_iUiLogic.MoudlePlay.ShowNotice(90161062, 0);
                    return;
                }
            }
            this.m_iUiLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            // Shows the main window's tips button again once the quit has been sent, undoing the
            // hide done in Init.
            if (this.m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
            {
                this.m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
            }
        }

        public override void Release()
        {
            // Delegate.Remove matches on target and method, so these new delegate instances still
            // remove exactly the ones Init added.
            this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInfo = (CLogicInstance.DelegateRefreshInstanceInfo) Delegate.Remove(this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInfo, new CLogicInstance.DelegateRefreshInstanceInfo(this.RefreshInstanceStateInfo));
            this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInvadeProgress = (CLogicInstance.DelegateRefreshInstanceInvadeProgress) Delegate.Remove(this.m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInvadeProgress, new CLogicInstance.DelegateRefreshInstanceInvadeProgress(this.RefreshInstanceInvadeProgress));
            if (this.m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
            {
                this.m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
            }
            if ((this.m_iUiLogic.MoudlePlay.UIMainWnd != null) && (this.m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton != null))
            {
                UiMainWndLogic uIMainWnd = this.m_iUiLogic.MoudlePlay.UIMainWnd;
                uIMainWnd.EventHideTipsbutton = (UiMainWndLogic.DelegateHideTipsbutton) Delegate.Remove(uIMainWnd.EventHideTipsbutton, new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton));
            }
            // Stops all three timer owners so no countdown or hide callback writes to this panel's
            // labels after release.
            TimeCallBack.StopAllSelf(this.InvadeNoticeObj);
            TimeCallBack.StopAllSelf(this.m_aRemainInvadeTimer);
            TimeCallBack.StopAllSelf(this);
            this.m_nIsShowedInvadeNoticeObj = false;
            // With key and direct both false, the tips object stays active and its tween plays in
            // reverse.
            this.HideTipsbutton(false, false);
            base.Release();
        }

        public override void ShowFinished()
        {
            // Does a first refresh of every part of the window; after this the state and progress
            // parts refresh only through the events subscribed in Init.
            base.ShowFinished();
            this.RefreshInstanceInfo();
            this.RefreshInstanceStateInfo();
            // Passes the current progress info so the panel matches the instance even if no
            // progress event has fired since the window opened.
            this.RefreshInstanceInvadeProgress(this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceProgressInfo);
            if (null != this.m_aInstanceCDLabel)
            {
                this.m_aInstanceCDLabel.text = CTools.Get00_00TimeFormat(this.m_iUiLogic.ResidueTime);
            }
            // Activates the tips object and plays its tween forward.
            this.HideTipsbutton(true, false);
            // TEAM_PRACTICE, HFH and EXPLORE_CAVE show no instance countdown: the label set just
            // above is cleared and no timer starts.
            if ((this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.TEAM_PRACTICE) || (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.HFH) || (this.m_iUiLogic.eInstanceMainWndType == EInstanceMainWndType.EXPLORE_CAVE))
            {
                if (null != this.m_aInstanceCDLabel)
                {
                    this.m_aInstanceCDLabel.text = string.Empty;
                }
            }
            else
            {
                // Stopping timers owned by this first means showing the window again never leaves
                // two countdowns running.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 0.2f, new TimeCallBack.DelegateNormalCallBack(this.RefreshInstanceCDInfo), TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        private void OnRefreshData(CInstanceInvadeProgressInfo info)
        {
        }

        /// <summary>
        /// Timer callback reading ResidueTime from the window logic at each tick instead of
        /// counting on its own, so the label follows the logic's value. At zero or below it shows
        /// the zero time format and stops every timer owned by this.
        /// </summary>
        private void RefreshInstanceCDInfo(object iTarget)
        {
            if (this.m_iUiLogic.ResidueTime > 0)
            {
                if (null != this.m_aInstanceCDLabel)
                {
                    this.m_aInstanceCDLabel.text = CTools.Get00_00TimeFormat(this.m_iUiLogic.ResidueTime);
                }
            }
            else
            {
                if (null != this.m_aInstanceCDLabel)
                {
                    this.m_aInstanceCDLabel.text = CTools.Get00_00TimeFormat(0);
                }
                TimeCallBack.StopAllSelf(this);
            }
        }

        /// <summary>
        /// For single instances the difficulty comes from InstanceData and the name from its
        /// InstanceGroupData entry; a missing InstanceData entry leaves both strings null. Team
        /// instances take the name from InstanceSimpleData and show no difficulty. Any other
        /// instance type writes null to both labels.
        /// </summary>
        private void RefreshInstanceInfo()
        {
            string str = null;
            string str3 = null;
            if (this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceType == E_InstanceType.ESingle)
            {
                InstanceData data;
                if (AData<InstanceData>.Dict.TryGetValue(this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId, out data))
                {
                    str3 = CTools.GetTextByStrID(data.difficulty_name);
                    int key = data.belong_group_id;
                    if (!AData<InstanceGroupData>.Dict.ContainsKey(key))
                    {
                        // A missing group entry returns before either label is written, so both
                        // keep whatever text they had.
                        return;
                    }
                    str = CTools.GetTextByStrID(AData<InstanceGroupData>.Dict[key].instance_group_name);
                }
            }
            else if (this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceType == E_InstanceType.ETeam)
            {
                if (AData<InstanceSimpleData>.Dict.ContainsKey(this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId))
                {
                    string name = AData<InstanceSimpleData>.Dict[this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId].name;
                    if (name != null)
                    {
                        str = name;
                    }
                }
                str3 = string.Empty;
            }
            if (null != this.m_aInstanceNameLabel)
            {
                this.m_aInstanceNameLabel.text = str;
            }
            if (null != this.m_aInstanceDifficultLabel)
            {
                this.m_aInstanceDifficultLabel.text = str3;
            }
        }

        /// <summary>
        /// Called from ShowFinished and from the instance logic's progress event, so it must
        /// tolerate a null info.
        /// </summary>
        private void RefreshInstanceInvadeProgress(CInstanceInvadeProgressInfo info)
        {
            // Without progress info, or outside the invade state, the whole progress panel is
            // hidden and no row is updated.
            if ((info == null) || (this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceStateType != E_InstanceStateType.EInstanceInvade))
            {
                if ((this.m_uiInstanceProgressPanel != null) && (null != this.m_uiInstanceProgressPanel.m_aInstanceProgressPanelObj))
                {
                    this.m_uiInstanceProgressPanel.m_aInstanceProgressPanelObj.SetActive(false);
                }
                return;
            }
            if ((this.m_uiInstanceProgressPanel != null) && (null != this.m_uiInstanceProgressPanel.m_aInstanceProgressPanelObj))
            {
                this.m_uiInstanceProgressPanel.m_aInstanceProgressPanelObj.SetActive(true);
            }
            // Each row writes one of two text entries chosen by its flag: boss killed, key
            // obtained, box opened. A row is written only when both its object and its label are
            // assigned, and the object itself is never shown or hidden here.
            if (((this.m_uiInstanceProgressPanel != null) && (null != this.m_uiInstanceProgressPanel.m_aBossKilledObj)) && (this.m_uiInstanceProgressPanel.m_aBossKilledState != null))
            {
                if (info.m_bBossState)
                {
                    this.m_uiInstanceProgressPanel.m_aBossKilledState.text = CTools.GetTextByStrID(90091298);
                }
                else
                {
                    this.m_uiInstanceProgressPanel.m_aBossKilledState.text = CTools.GetTextByStrID(90091297);
                }
            }
            if (((this.m_uiInstanceProgressPanel != null) && (null != this.m_uiInstanceProgressPanel.m_aHaveKeyObj)) && (this.m_uiInstanceProgressPanel.m_aKeyGetState != null))
            {
                if (info.m_bKeyState)
                {
                    this.m_uiInstanceProgressPanel.m_aKeyGetState.text = CTools.GetTextByStrID(90091300);
                }
                else
                {
                    this.m_uiInstanceProgressPanel.m_aKeyGetState.text = CTools.GetTextByStrID(90091299);
                }
            }
            if (((this.m_uiInstanceProgressPanel != null) && (null != this.m_uiInstanceProgressPanel.m_aRewardObj)) && (this.m_uiInstanceProgressPanel.m_aBoxOpenState != null))
            {
                if (info.m_bBoxState)
                {
                    this.m_uiInstanceProgressPanel.m_aBoxOpenState.text = CTools.GetTextByStrID(90091302);
                }
                else
                {
                    this.m_uiInstanceProgressPanel.m_aBoxOpenState.text = CTools.GetTextByStrID(90091301);
                }
            }
            // The boss name comes from the MonsterData entry keyed by the instance's boss_box; any
            // missing entry returns early and leaves the name label unchanged.
            if (!AData<InstanceData>.Dict.ContainsKey(this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId))
            {
                return;
            }
            InstanceData data = AData<InstanceData>.Dict[this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId];
            if ((data == null) || !AData<MonsterData>.Dict.ContainsKey(data.boss_box))
            {
                return;
            }
            MonsterData data2 = AData<MonsterData>.Dict[data.boss_box];
            if (data2 == null)
            {
                return;
            }
            if ((this.m_uiInstanceProgressPanel != null) && (null != this.m_uiInstanceProgressPanel.m_aBossName))
            {
                this.m_uiInstanceProgressPanel.m_aBossName.text = data2.name;
            }
        }

        /// <summary>
        /// Outside the invade state it hides the notice, its sprite and the invade countdown and
        /// stops the invade timer. In the invade state it returns without showing anything when
        /// there is no team info.
        /// </summary>
        private void RefreshInstanceStateInfo()
        {
            if (this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceStateType != E_InstanceStateType.EInstanceInvade)
            {
                if (null != this.m_aInstanceInvadeNoticeObj)
                {
                    this.m_aInstanceInvadeNoticeObj.SetActive(false);
                }
                if (null != this.m_aInstanceInvadeNoticeSprite)
                {
                    this.m_aInstanceInvadeNoticeSprite.gameObject.SetActive(false);
                }
                if (this.m_objRemainInvadeTime != null)
                {
                    this.m_objRemainInvadeTime.SetActive(false);
                }
                TimeCallBack.StopAllSelf(this.m_aRemainInvadeTimer);
            }
            else
            {
                if (this.m_iUiLogic.MoudlePlay.TeamLogic.MyTeamInfo == null)
                {
                    return;
                }
                // An HFH team target gets one icon and a formatted notice, and the notice object
                // stays hidden; any other target gets another icon and the popping notice object.
                if (this.m_iUiLogic.MoudlePlay.TeamLogic.MyTeamInfo.aTeamTarget.Type == E_TeamTarget.Hfh)
                {
                    if ((null != this.m_aInstanceInvadeNoticeSprite) && AData<SourceData>.Dict.ContainsKey(91201239))
                    {
                        this.m_aInstanceInvadeNoticeSprite.gameObject.SetActive(true);
                        this.SetIcon(this.m_aInstanceInvadeNoticeSprite, AData<SourceData>.Dict[91201239], null, false);
                    }
                    if (!AData<InstanceData>.Dict.ContainsKey(this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId))
                    {
                        return;
                    }
                    int groupId = AData<InstanceData>.Dict[this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId].belong_group_id;
                    if (!AData<InstanceGroupData>.Dict.ContainsKey(groupId))
                    {
                        return;
                    }
                    if (AData<TxtData>.Dict.ContainsKey(90090730) && (this.m_iUiLogic.MoudlePlay.InstanceLogic.EnemyTeamInfo != null))
                    {
                        // Fills the text entry's format with the instance group name, the
                        // difficulty name and the enemy team name, in that order; the notice is
                        // skipped when there is no enemy team info.
                        this.m_iUiLogic.MoudlePlay.ShowNotice(string.Format(AData<TxtData>.Dict[90090730].Txt, CTools.GetTextByStrID(AData<InstanceGroupData>.Dict[groupId].instance_group_name), CTools.GetTextByStrID(AData<InstanceData>.Dict[this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId].difficulty_name), this.m_iUiLogic.MoudlePlay.InstanceLogic.EnemyTeamInfo.EnemyTeamInfo.strTeamName), 0, true, false);
                    }
                    if (null != this.m_aInstanceInvadeNoticeObj)
                    {
                        this.m_aInstanceInvadeNoticeObj.SetActive(false);
                    }
                }
                else
                {
                    if ((null != this.m_aInstanceInvadeNoticeSprite) && AData<SourceData>.Dict.ContainsKey(91201238))
                    {
                        this.m_aInstanceInvadeNoticeSprite.gameObject.SetActive(true);
                        this.SetIcon(this.m_aInstanceInvadeNoticeSprite, AData<SourceData>.Dict[91201238], null, false);
                    }
                    if (!this.m_nIsShowedInvadeNoticeObj)
                    {
                        if (null != this.m_aInstanceInvadeNoticeObj)
                        {
                            // Turning the object off and then on gives it a fresh activation even
                            // if it was already active.
                            this.m_aInstanceInvadeNoticeObj.SetActive(false);
                            this.m_aInstanceInvadeNoticeObj.SetActive(true);
                        }
                        this.m_nIsShowedInvadeNoticeObj = true;
                    }
                    // Restarts the one-shot hide timer on every invade refresh, so the notice
                    // stays up for m_aInstanceInvadeNoticeTime seconds after the latest refresh.
                    TimeCallBack.StopAllSelf(this.InvadeNoticeObj);
                    TimeCallBack.BeginForNormalCallBack(this.InvadeNoticeObj, (float) this.m_aInstanceInvadeNoticeTime, new TimeCallBack.DelegateNormalCallBack(this.StopInvadeNoticeObj), TimeCallBack.E_Style.E_Style_Once);
                }
                // A remaining time of 0 from the instance logic is read as unset, and the
                // instance's configured invade_time is used instead.
                this.m_nRemainInvadeTime = this.m_iUiLogic.MoudlePlay.InstanceLogic.RemainInvadeTime;
                if (this.m_nRemainInvadeTime == 0)
                {
                    this.m_nRemainInvadeTime = AData<InstanceData>.Dict[this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceId].invade_time;
                }
                // Turns the duration into a deadline so each refresh only needs the current tick;
                // see m_nRemainInvadeTime.
                this.m_nRemainInvadeTime += CTools.TickCount();
                if (this.m_objRemainInvadeTime != null)
                {
                    this.m_objRemainInvadeTime.SetActive(true);
                }
                if (this.m_labelRemainInvadeTime != null)
                {
                    // Draws the label once right away so it does not wait for the first timer
                    // tick, then restarts the repeating timer under its own owner key.
                    this.RefreshRemainInvadeTime(this.m_aRemainInvadeTimer);
                    TimeCallBack.StopAllSelf(this.m_aRemainInvadeTimer);
                    TimeCallBack.BeginForNormalCallBack(this.m_aRemainInvadeTimer, 0.2f, new TimeCallBack.DelegateNormalCallBack(this.RefreshRemainInvadeTime), TimeCallBack.E_Style.E_Style_Repeat);
                }
            }
        }

        /// <summary>
        /// The remaining time is recomputed from the deadline on each call, so a late or skipped
        /// tick never makes the countdown drift. At or below zero it shows a fixed zero text and
        /// stops only the invade timer.
        /// </summary>
        private void RefreshRemainInvadeTime(object iTarget)
        {
            int num = this.m_nRemainInvadeTime - CTools.TickCount();
            if (num > 0)
            {
                if (this.m_labelRemainInvadeTime != null)
                {
                    this.m_labelRemainInvadeTime.text = CTools.Get00_00TimeFormat(num);
                }
            }
            else
            {
                if (this.m_labelRemainInvadeTime != null)
                {
                    this.m_labelRemainInvadeTime.text = "00:00";
                }
                TimeCallBack.StopAllSelf(this.m_aRemainInvadeTimer);
            }
        }

        /// <summary>
        /// One-shot callback; it hides only the notice object, and the notice sprite stays as
        /// RefreshInstanceStateInfo left it.
        /// </summary>
        private void StopInvadeNoticeObj(object iTarget)
        {
            if (null != this.m_aInstanceInvadeNoticeObj)
            {
                this.m_aInstanceInvadeNoticeObj.SetActive(false);
            }
        }

        /// <summary>
        /// key is the wanted shown state and direct skips the tween. (true, any) activates the
        /// object; (false, true) deactivates it with no tween; (false, false) leaves it active and
        /// plays the tween in reverse; without direct, true plays forward.
        /// </summary>
        private void HideTipsbutton(bool key, bool direct)
        {
            if (this.m_uiTipsbuttonTween != null)
            {
                if (direct || key)
                {
                    this.m_uiTipsbuttonTween.gameObject.SetActive(key);
                }
                if (!direct)
                {
                    if (!key)
                    {
                        this.m_uiTipsbuttonTween.PlayReverse();
                    }
                    else
                    {
                        this.m_uiTipsbuttonTween.PlayForward();
                    }
                }
            }
        }

        /// <summary>
        /// Serializable so its members can be assigned in the Unity inspector; only
        /// m_aInstanceProgressPanelObj is shown or hidden, and the other objects only gate whether
        /// their labels are written.
        /// </summary>
        [Serializable]
        public class UiInstanceProgressPanel
        {
            public UILabel m_aBossKilledState;
            public GameObject m_aBossKilledObj;
            public UILabel m_aBossName;
            public UILabel m_aBoxOpenState;
            public UILabel m_aKeyGetState;
            public GameObject m_aHaveKeyObj;
            public GameObject m_aInstanceProgressPanelObj;
            public GameObject m_aRewardObj;
        }
    }
}
