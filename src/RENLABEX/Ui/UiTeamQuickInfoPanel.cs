/*
 * Shows the player's team on the main window as a compact panel. It lists teammates other than the
 * player as item panels in one table and enemy team members in a second table, with buttons to
 * seek, create, chat, follow, quit and summon. InitLogic must run first: it stores the main-window
 * and team logic, then calls Init to subscribe to their events and wire the buttons, then builds
 * the list. After that, events from UiMainWndLogic and CLogicTeam drive every refresh. Release
 * removes the subscriptions, stops the summon cooldown timer and destroys the teammate panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTeamQuickInfoPanel : NGUIPanelBase
    {
        /// <summary>
        /// Parent of the teammate item panels, and also of the invite and team-button objects while
        /// they are attached. Init disables the component, so layout here comes from the explicit
        /// Reposition calls.
        /// </summary>
        [SerializeField]
        [Tooltip("当前队伍")]
        public UITable m_aTeamListTable;
        /// <summary>
        /// Detached from and reattached to the team table around each rebuild. It is hidden when
        /// the member list holds exactly five entries.
        /// </summary>
        [SerializeField]
        [Tooltip("邀请队友")]
        public GameObject m_aInviteFriendsObj;
        [SerializeField]
        [Tooltip("没有队伍")]
        public GameObject m_aNoTeamInfoObj;
        [SerializeField]
        [Tooltip("申请队伍")]
        public UIButton m_aGoSeekTeam;
        [SerializeField]
        [Tooltip("创建队伍")]
        public UIButton m_aFoundTeam;
        [SerializeField]
        [Tooltip("附近队伍")]
        public UIButton m_aNearbyTeam;
        [SerializeField]
        [Tooltip("队伍操作按钮")]
        public GameObject m_aTeamButton;
        [SerializeField]
        [Tooltip("队伍聊天")]
        public UIButton m_aButtonTalk;
        /// <summary>
        /// Hidden when the player is the team leader and shown for other members.
        /// </summary>
        [SerializeField]
        [Tooltip("跟随")]
        public UIButton m_aButtonFollow;

        /// <summary>
        /// Shown when m_nIsFollow is true; its visibility is always the opposite of
        /// m_objSpriteCancelFollow.
        /// </summary>
        [SerializeField]
        [Tooltip("跟随sprite")]
        GameObject m_objSpriteFollowState;

        [SerializeField]
        [Tooltip("取消sprite")]
        GameObject m_objSpriteCancelFollow;

        /// <summary>
        /// Show hides this button during a ladder match and shows it in every other case.
        /// </summary>
        [SerializeField]
        [Tooltip("退队")]
        public UIButton m_aButtonQuit;

        // 敌方的队伍
        public GameObject m_aEnemyTeamObj;
        /// <summary>
        /// Parent of the enemy item panels created by RefreshEnemyTeamMemberList.
        /// </summary>
        public UITable m_aEnemyTeamListTable;

        /// <summary>
        /// Set from one text ID when a team is created and from another when the player ends up
        /// with no team.
        /// </summary>
        public UILabel m_uiCreateTeamLabel;

        /// <summary>
        /// Visible only when the player leads a team with at least one other member; see
        /// UpdateSummonTeamMates.
        /// </summary>
        [Header("召集队友相关")]
        [SerializeField]
        [Tooltip("召集队友的按钮")]
        public GameObject m_objSummonTeamMates;
        /// <summary>
        /// Its fillAmount is the remaining fraction of the summon cooldown, where 1 means the
        /// cooldown has just started.
        /// </summary>
        [SerializeField]
        [Tooltip("召集队友的遮罩图标")]
        public RenlabexUISprite m_uiSummonTeamMatesIcon;
        [SerializeField]
        [Tooltip("召集队友的倒计时文本")]
        public UILabel m_uiSummonTeamMatesCDLabel;
        /// <summary>
        /// Set only by InitLogic and cleared by Release. While it is null, Init subscribes nothing
        /// and most handlers return without doing anything.
        /// </summary>
        UiMainWndLogic m_uiMainWndLogic = null;
        /// <summary>
        /// The same object as m_uiMainWndLogic.MoudlePlay.TeamLogic, cached by InitLogic.
        /// </summary>
        RENLABEX.Game.CLogicTeam m_aLogicTeam = null;

        /// <summary>
        /// Item panels for teammates only; the player's own entry is never added.
        /// </summary>
        List<UiTeamQuickItemPanel> m_ltTeamMember = new List<UiTeamQuickItemPanel>();
        // 敌方队员列表
        List<UiTeamQuickItemPanel> m_ltEnemyTeamMember = new List<UiTeamQuickItemPanel>();

        /// <summary>
        /// Cached follow state. SetTeamFollowState compares against it, so a repeated value neither
        /// changes the sprites nor resends a message.
        /// </summary>
        bool m_nIsFollow = false;//是否跟随头顶队长
        //召集队友技能倒计时计时器的ID
        object TeamSummonTeamMateobj = new object();
        public UiTeamQuickInfoPanel()
            : base()
        {
        }

        /// <summary>
        /// Subscribes to team events and wires the button handlers. Every handler is removed before
        /// it is added, so repeated Init calls leave exactly one registration of each.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (m_uiMainWndLogic != null)
            {
                m_uiMainWndLogic.EventUpdateTeamInfo -= RefreshShowInfo;
                m_uiMainWndLogic.EventExitTeamSuccess -= ExitTeam;
                m_uiMainWndLogic.EventRefreshEnemyTeamMemberList -= RefreshEnemyTeamMemberList;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventCreateTeamSuccess -= OnRefreshShowLabel;
                m_uiMainWndLogic.EventTeamRoleStateChange -= OnRefreshTeamMemberState;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventFollowStatesChange -= ChangeTeamFollowState;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventSummonTeamMateCDTime -= RefreshSummonTeamMateCDTime;

                m_uiMainWndLogic.EventUpdateTeamInfo += RefreshShowInfo;
                m_uiMainWndLogic.EventExitTeamSuccess += ExitTeam;
                m_uiMainWndLogic.EventRefreshEnemyTeamMemberList += RefreshEnemyTeamMemberList;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventCreateTeamSuccess += OnRefreshShowLabel;
                m_uiMainWndLogic.EventTeamRoleStateChange += OnRefreshTeamMemberState;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventFollowStatesChange += ChangeTeamFollowState;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventSummonTeamMateCDTime += RefreshSummonTeamMateCDTime;

                if (m_aTeamListTable != null)
                {
                    m_aTeamListTable.enabled = false;
                }

                if (m_aGoSeekTeam != null)
                {
                    // onClick is assigned rather than added to, so calling Init again replaces the
                    // handler instead of stacking a second one.
                    UIEventListener.Get(m_aGoSeekTeam.gameObject).onClick = OnClickPlatform;
                }

                if (m_aFoundTeam != null)
                {
                    UIEventListener.Get(m_aFoundTeam.gameObject).onClick = OnClickCreateTeam;
                }

                if (m_aNearbyTeam != null)
                {
                    UIEventListener.Get(m_aNearbyTeam.gameObject).onClick = OnClickNear;
                }

                if (m_aButtonTalk != null)
                {
                    UIEventListener.Get(m_aButtonTalk.gameObject).onClick = OnClickButtonTalk;
                }

                if (m_aButtonFollow != null)
                {
                    UIEventListener.Get(m_aButtonFollow.gameObject).onClick = OnClickButtonFollow;
                }

                if (m_aButtonQuit != null)
                {
                    UIEventListener.Get(m_aButtonQuit.gameObject).onClick = OnClickButtonQuit;
                }

                if (m_objSummonTeamMates != null)
                {
                    UIEventListener.Get(m_objSummonTeamMates).onClick = OnClickSummonTeamMastes;
                }

                //关闭跟随状态，打开取消状态
                if (m_objSpriteFollowState != null)
                {
                    m_objSpriteFollowState.gameObject.SetActive(false);
                }

                if (m_objSpriteCancelFollow != null)
                {
                    m_objSpriteCancelFollow.gameObject.SetActive(true);
                }

                // The sprites were just reset to the not-following look. SetTeamFollowState
                // changes them and sends a follow or cancel message only when SelfIsFollow differs
                // from m_nIsFollow.
                var teamLogic = m_uiMainWndLogic.MoudlePlay.TeamLogic;
                SetTeamFollowState(teamLogic.SelfIsFollow);

                // Sets the summon button's visibility and draws the current cooldown, starting the
                // repeating timer if a cooldown is still running.
                UpdateSummonTeamMates();
                RefreshSummonTeamMateCDTime();
            }
        }

        /// <summary>
        /// Sends the summon request through the cached team logic; before InitLogic this does
        /// nothing.
        /// </summary>
        private void OnClickSummonTeamMastes(GameObject go)
        {
            if (m_aLogicTeam != null)
            {
                m_aLogicTeam.SendSummonTeammate();
            }
        }

        // 退出队伍
        private void OnClickButtonQuit(GameObject go)
        {
            this.m_uiMainWndLogic.MoudlePlay.TeamLogic.ExitTeam();
        }

        // 跟随状态 1 ： 发送跟随状态 2：发送取消跟随
        private void OnClickButtonFollow(GameObject go)
        {
            // Decides from the logic's IsFollowed rather than from m_nIsFollow. It changes the
            // local follow state and also sends the matching message to the server.
            var teamLogic = this.m_uiMainWndLogic.MoudlePlay.TeamLogic;

            if (teamLogic.IsFollowed)   //已经跟随 则取消跟随
            {

                teamLogic.CancelFollowCaptain(false);
                teamLogic.SendCancelFollowLeaderMsg();
                // Setting the cached field here means a later EventFollowStatesChange carrying the
                // same value is ignored by SetTeamFollowState.
                m_nIsFollow = false;

            }
            else//未跟随 则开始跟随
            {
                teamLogic.FollowCaptain();
                teamLogic.SendFollowLeaderMsg();
                m_nIsFollow = true;
            }

            if (m_objSpriteFollowState != null)
            {
                m_objSpriteFollowState.gameObject.SetActive(m_nIsFollow);
            }
            if (m_objSpriteCancelFollow != null)
            {
                m_objSpriteCancelFollow.gameObject.SetActive(!m_nIsFollow);
            }

        }

        void UpdateSummonTeamMates()
        {
            // Example: a leader alone in a team has a member count of 1, so the button is hidden;
            // once a second member joins the count becomes 2 and it is shown.
            CommonDesigner.SetObjectVisable(m_objSummonTeamMates, m_aLogicTeam != null && m_aLogicTeam.SelfIsLeader() && m_aLogicTeam.MyTeamInfo.ltMemberList.Count > 1);
        }

        /// <summary>
        /// Used by Init and ChangeTeamFollowState. Unlike the follow button it only sends a
        /// message; it does not call FollowCaptain or CancelFollowCaptain.
        /// </summary>
        void SetTeamFollowState(bool IsFollow)
        {
            if (IsFollow == m_nIsFollow)
                return;

            m_nIsFollow = IsFollow;
            var logic = m_uiMainWndLogic.MoudlePlay.TeamLogic;
            if (m_objSpriteFollowState != null)
            {
                m_objSpriteFollowState.gameObject.SetActive(IsFollow);
            }
            if (m_objSpriteCancelFollow != null)
            {
                m_objSpriteCancelFollow.gameObject.SetActive(!IsFollow);
            }

            if (IsFollow)
            {
                logic.SendFollowLeaderMsg();
            }
            else
            {
                logic.SendCancelFollowLeaderMsg();
            }

        }

        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            // Passes the depth to teammate panels only; enemy panels keep the depth 0 they were
            // created with.
            for (int i = 0; i < m_ltTeamMember.Count; i++)
            {
                if (m_ltTeamMember[i] != null)
                {
                    m_ltTeamMember[i].SetWindowDepth(nDepth);
                }
            }
        }

        void OnClickButtonTalk(GameObject go)
        {
            // Switches the chat logic to the team channel before opening the chat window.
            this.m_uiMainWndLogic.MoudlePlay.SocialLogic.ChatMain.CurrShowType = E_ChannelShowType.Team;
            this.m_uiMainWndLogic.MoudlePlay.SocialLogic.ChatMain.Open();
        }

        /// <summary>
        /// The order matters: both fields must be set before Init, because Init does nothing while
        /// m_uiMainWndLogic is null and RefreshShowInfo dereferences m_aLogicTeam.
        /// </summary>
        public void InitLogic(UiMainWndLogic uiMainWndLogic, int nWindowDepth = 0)
        {
            m_uiMainWndLogic = uiMainWndLogic;
            m_aLogicTeam = m_uiMainWndLogic.MoudlePlay.TeamLogic;

            Init();
            RefreshShowInfo(m_aLogicTeam.MyTeamInfo, nWindowDepth);
        }

        /*显示界面
         */
        public void Show()
        {
            //匹配天梯中隐藏队伍小窗口的退队按钮
            if (m_aButtonQuit != null && m_uiMainWndLogic != null && m_uiMainWndLogic.MoudlePlay != null && m_uiMainWndLogic.MoudlePlay.LogicLadder != null)
            {
                // Only a ladder match (ELadderType_Match) hides the quit button; any other ladder
                // type, missing ladder data or missing logic shows it.
                if (m_uiMainWndLogic.MoudlePlay.LogicLadder.aLadderPvPingData != null && m_uiMainWndLogic.MoudlePlay.LogicLadder.aLadderPvPingData.m_eLadderType == ELadderType.ELadderType_Match)
                {
                    m_aButtonQuit.gameObject.SetActive(false);
                }
                else
                {
                    m_aButtonQuit.gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_aButtonQuit != null)
                {
                    m_aButtonQuit.gameObject.SetActive(true);
                }
            }

            // Activates the panel first, then lays out both tables.
            base.gameObject.SetActive(true);

            RefreshTable();
        }

        /*隐藏界面
         */
        public void Hide()
        {
            // Only deactivates the panel; subscriptions and timers stay in place until Release.
            base.gameObject.SetActive(false);
        }

        /*更新队伍显示
         */
        void OnRefreshShowLabel(CTeamInfo aTeamInfo)
        {
            //更新总队伍显示
            if (m_uiCreateTeamLabel != null)
            {
                // Sets the label from a fixed text ID, whatever team info is passed in.
                m_uiCreateTeamLabel.text = CTools.GetTextByStrID(90091007);
            }

        }

        /// <summary>
        /// Handler for EventUpdateTeamInfo, also called from InitLogic and ExitTeam. It
        /// re-registers RefreshTeamInfo on the team list logic, switches between the no-team view
        /// and the table, and then rebuilds the member list.
        /// </summary>
        void RefreshShowInfo(CTeamInfo aTeamInfo, int nWindowDepth = 0)
        {
            UiTeamListLogic theUiTeamListLogic = m_aLogicTeam.iMoudlePlay.m_aUiTeamList;
            // Removing before adding keeps a single RefreshTeamInfo registration, however often
            // this method runs.
            theUiTeamListLogic.EventShowTeamInfo -= RefreshTeamInfo;
            theUiTeamListLogic.EventShowTeamInfo += RefreshTeamInfo;

            if (!m_aLogicTeam.InTeam())
            {
                if (m_aTeamListTable != null)
                    m_aTeamListTable.gameObject.SetActive(false);
                if (m_aNoTeamInfoObj != null)
                    m_aNoTeamInfoObj.SetActive(true);
            }
            else if (m_aLogicTeam.InTeam())
            {
                if (m_aTeamListTable != null)
                    m_aTeamListTable.gameObject.SetActive(true);
                if (m_aNoTeamInfoObj != null)
                    m_aNoTeamInfoObj.SetActive(false);

                // Every member except the leader sees the follow button.
                bool bIsShow = true;
                //队长不显示跟随按钮
                if (m_aLogicTeam.SelfIsLeader())
                {
                    bIsShow = false;
                }

                //是否显示跟随按钮
                if (m_aButtonFollow != null)
                {
                    m_aButtonFollow.gameObject.SetActive(bIsShow);
                }
            }

            // Runs in both branches, so being out of a team still clears the old member panels.
            ShowTeamListInfo(aTeamInfo, nWindowDepth);
        }

        /*退组队伍
         */
        void ExitTeam()
        {
            // Switches to the no-team view first. If IsHaveTeam still reports a team,
            // RefreshShowInfo rebuilds the view from the current team info; otherwise the panels
            // are cleared and the label is reset.
            if (m_uiMainWndLogic != null)
            {
                if (null != m_aNoTeamInfoObj)
                {
                    m_aNoTeamInfoObj.SetActive(true);
                }

                if (m_aTeamListTable != null)
                {
                    m_aTeamListTable.gameObject.SetActive(false);
                }

                if (m_uiMainWndLogic.IsHaveTeam())
                {
                    RefreshShowInfo(m_uiMainWndLogic.MoudlePlay.TeamLogic.MyTeamInfo);
                }
                else
                {
                    ClearMember();

                    if (m_uiCreateTeamLabel != null)
                    {
                        m_uiCreateTeamLabel.text = CTools.GetTextByStrID(90090072);
                    }

                    if (m_aTeamListTable != null)
                    {
                        m_aTeamListTable.Reposition();

                    }
                }
            }
        }

        /// <summary>
        /// 更新成员状态
        /// </summary>
        /// <param name="nSpriteId">精灵ID</param>
        /// <param name="bIsTrue">是否处于活动状态</param>
        void OnRefreshTeamMemberState(int nSpriteId, bool bIsTrue)
        {
            // Updates every teammate panel whose nSpriteID matches. Enemy panels are not searched.
            if (m_ltTeamMember != null && m_ltTeamMember.Count > 0)
            {
                for (int i = 0; i < m_ltTeamMember.Count; i++)
                {
                    if (m_ltTeamMember[i].aMemberInfo.nSpriteID == nSpriteId)
                    {
                        m_ltTeamMember[i].SetupTeamMemberState(bIsTrue);
                    }
                }
            }
        }

        // 刷新 召集技能倒计时
        void RefreshSummonTeamMateCDTime()
        {
            // SummonTeamMateTime is an end tick compared with CTools.TickCount(). While it is
            // still ahead, the display is drawn once at once and then again every 0.5 seconds by a
            // timer keyed on TeamSummonTeamMateobj; otherwise the mask and text are cleared.
            if (m_aLogicTeam != null)
            {
                if (m_aLogicTeam.SummonTeamMateTime >= CTools.TickCount())
                {
                    UpdateSumonTeamMateTime(null);
                    TimeCallBack.BeginForNormalCallBack(TeamSummonTeamMateobj, 0.5f, UpdateSumonTeamMateTime, TimeCallBack.E_Style.E_Style_Repeat);
                }
                else
                {
                    if (m_uiSummonTeamMatesIcon != null)
                        m_uiSummonTeamMatesIcon.fillAmount = 0f;
                    if (m_uiSummonTeamMatesCDLabel != null)
                        m_uiSummonTeamMatesCDLabel.text = string.Empty;
                }
            }
        }

        void UpdateSumonTeamMateTime(object obj)
        {
            // Remaining time in milliseconds. The configured cooldown is multiplied by 1000 to put
            // it in the same unit.
            int cdTime = m_aLogicTeam.SummonTeamMateTime - CTools.TickCount();
            // Example: with a cooldown of 60 and 15000 ms left, fillAmount is 0.25 and the label
            // shows "15". With 500 ms left the integer division shows "0" while the mask is still
            // drawn.
            float fillAmount = cdTime / (GameConfigData.Get().nTeamLeaderSummonCD * 1000f);
            if (fillAmount < 0f)
                fillAmount = 0f;

            if (m_uiSummonTeamMatesIcon != null)
                m_uiSummonTeamMatesIcon.fillAmount = fillAmount;
            if (m_uiSummonTeamMatesCDLabel != null)
                m_uiSummonTeamMatesCDLabel.text = fillAmount > 0f ? (cdTime / 1000).ToString() : string.Empty;

            // The repeating timer stops itself once the cooldown has run out.
            if (fillAmount <= 0f)
                TimeCallBack.StopAllSelf(TeamSummonTeamMateobj);
        }

        // 更改队伍跟随状态
        void ChangeTeamFollowState(bool bFollow)
        {
            if (m_uiMainWndLogic != null)
            {
                // Takes the state from TeamLogic.SelfIsFollow rather than from the event argument.
                SetTeamFollowState(m_uiMainWndLogic.MoudlePlay.TeamLogic.SelfIsFollow);
            }
        }

        /// <summary>
        /// Stops the cooldown timer and removes every subscription added by Init and
        /// RefreshShowInfo, then clears the teammate panels. After m_uiMainWndLogic is cleared,
        /// InitLogic has to run again before this panel works.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(TeamSummonTeamMateobj);
            if (m_uiMainWndLogic != null)
            {
                m_aLogicTeam.iMoudlePlay.m_aUiTeamList.EventShowTeamInfo -= RefreshTeamInfo;
                m_uiMainWndLogic.EventUpdateTeamInfo -= RefreshShowInfo;
                m_uiMainWndLogic.EventExitTeamSuccess -= ExitTeam;
                m_uiMainWndLogic.EventRefreshEnemyTeamMemberList -= RefreshEnemyTeamMemberList;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventCreateTeamSuccess -= OnRefreshShowLabel;
                m_uiMainWndLogic.EventTeamRoleStateChange -= OnRefreshTeamMemberState;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventFollowStatesChange -= ChangeTeamFollowState;
                m_uiMainWndLogic.MoudlePlay.TeamLogic.EventSummonTeamMateCDTime -= RefreshSummonTeamMateCDTime;

                ClearMember();

                m_uiMainWndLogic = null;
            }

            base.Release();
        }

        void ClearMember()
        {
            // When UiLogic is null the existing panels are left in place.
            if (UiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltTeamMember, UiLogic);
            }

            // ClearPanelList takes the list by ref, so it is recreated here in case it came back
            // null.
            if (m_ltTeamMember == null)
            {
                m_ltTeamMember = new List<UiTeamQuickItemPanel>();
            }
        }

        /*显示队伍成员列表
         */
        void ShowTeamListInfo(CTeamInfo aTeamInfo, int nWindowDepth = 0)
        {
            // The early return skips the summon button update and the enemy refresh, so a null
            // team only empties the teammate table.
            ClearMember();
            if (aTeamInfo == null || m_uiMainWndLogic == null)
            {
                if (m_aTeamListTable != null)
                {
                    m_aTeamListTable.Reposition();
                }

                return;
            }

            if (m_aTeamListTable == null)
                return;

            // Detaching them before the rebuild and reattaching them afterwards makes them the
            // last children of the table, after the new member items.
            if (m_aInviteFriendsObj != null)
            {
                m_aInviteFriendsObj.transform.parent = null;
            }

            if (m_aTeamButton != null)
            {
                m_aTeamButton.transform.parent = null;
            }

            // When World.Self is null this whole block is skipped: no panels are made, the invite
            // and team-button objects stay unparented, and the table is not repositioned.
            if (m_uiMainWndLogic.MoudlePlay.World.Self != null)
            {
                int nSpriteId = m_uiMainWndLogic.MoudlePlay.World.Self.SpriteId;

                if (aTeamInfo.ltMemberList != null && aTeamInfo.ltMemberList.Count > 0)
                {
                    ToolsForUI.ClearPanelList(ref m_ltTeamMember, UiLogic);

                    if (m_ltTeamMember == null)
                    {
                        m_ltTeamMember = new List<UiTeamQuickItemPanel>();
                    }

                    for (int i = 0; i < aTeamInfo.ltMemberList.Count; i++)
                    {
                        // Skips null entries and the player's own sprite. Example: a team of three
                        // including the player produces two item panels.
                        if (aTeamInfo.ltMemberList[i] != null && aTeamInfo.ltMemberList[i].nSpriteID != nSpriteId)
                        {
                            //显示每个成功信息
                            var obj = m_uiMainWndLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList_ItemModel.prefab", m_aTeamListTable.transform);
                            if (obj != null)
                            {
                                var uiTeamQuickItemPanel = obj.GetComponent<UiTeamQuickItemPanel>();
                                if (uiTeamQuickItemPanel != null)
                                {
                                    uiTeamQuickItemPanel.InitLogic(m_uiMainWndLogic, nWindowDepth);
                                    uiTeamQuickItemPanel.SetData(aTeamInfo.ltMemberList[i]);
                                    m_ltTeamMember.Add(uiTeamQuickItemPanel);
                                }
                            }
                        }
                    }

                }

                if (m_aInviteFriendsObj != null)
                {
                    m_aInviteFriendsObj.transform.parent = m_aTeamListTable.transform;
                }

                if (m_aTeamButton != null)
                {
                    m_aTeamButton.transform.parent = m_aTeamListTable.transform;
                }

                // The count includes the player, so five entries means the team is full and the
                // invite object is hidden.
                if (aTeamInfo.ltMemberList.Count == 5)
                {
                    CommonDesigner.SetObjectVisable(m_aInviteFriendsObj, false);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_aInviteFriendsObj, true);
                }

                m_aTeamListTable.Reposition();
            }

            UpdateSummonTeamMates();

            // 刷新敌方队员
            RefreshEnemyTeamMemberList(this.m_uiMainWndLogic.EnemyMemberList);
        }

        /// <summary>
        /// Comparison that puts leaders first. Example: x as leader and y as non-leader gives -1,
        /// the reverse gives 1, and two leaders, two non-leaders or any null argument give 0.
        /// </summary>
        public int SortMemberList(CTeamMemberInfo x, CTeamMemberInfo y)
        {
            if (x == null || y == null)
            {
                return 0;
            }
            else if (Convert.ToInt32(x.bIsLeader) > Convert.ToInt32(y.bIsLeader))
            {
                return -1;
            }
            else if (Convert.ToInt32(x.bIsLeader) < Convert.ToInt32(y.bIsLeader))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        // 刷新对方队伍列表
        void RefreshEnemyTeamMemberList(List<CTeamMemberInfo> memberList)
        {
            // Handler for EventRefreshEnemyTeamMemberList. The old enemy panels are cleared
            // through the main-window logic and the group is hidden; it is shown again only when
            // the new list has at least one member.
            if (m_uiMainWndLogic == null)
            {
                return;
            }

            if (m_ltEnemyTeamMember != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltEnemyTeamMember, m_uiMainWndLogic);
            }

            if (null != m_aEnemyTeamObj)
            {
                m_aEnemyTeamObj.SetActive(false);
            }

            if (memberList != null && memberList.Count > 0)
            {
                if (null != m_aEnemyTeamObj)
                {
                    m_aEnemyTeamObj.SetActive(true);
                }

                // A fresh list replaces the one ClearPanelList was given. Unlike the teammate
                // list, no entry is skipped here.
                m_ltEnemyTeamMember = new List<UiTeamQuickItemPanel>();

                for (int i = 0; i < memberList.Count; i++)
                {
                    //显示每个成功信息
                    var obj = m_uiMainWndLogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList_InbreakTeamModel.prefab",
                        m_aEnemyTeamListTable.transform);
                    if (obj != null)
                    {
                        var uiTeamQuickItemPanel = obj.GetComponent<UiTeamQuickItemPanel>();
                        if (uiTeamQuickItemPanel != null)
                        {
                            uiTeamQuickItemPanel.InitLogic(m_uiMainWndLogic, 0);
                            uiTeamQuickItemPanel.SetData(memberList[i]);
                            m_ltEnemyTeamMember.Add(uiTeamQuickItemPanel);
                        }
                    }
                }

                m_aEnemyTeamListTable.Reposition();
            }
        }

        /*点击创建队伍
*/
        void OnClickCreateTeam(GameObject go)
        {
            // While a union escort is in progress, a notice is shown and no team is created.
            if (this.m_uiMainWndLogic.MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                this.m_uiMainWndLogic.MoudlePlay.ShowNotice(90098245);
                return;
            }

            if (m_uiMainWndLogic.MoudlePlay.TeamLogic.TeamTargetLogic.TargetTemplateData != null)
            {
                // The team target's template ID is cast to E_TeamTargetSmall. Without a target
                // template, a Normal team is created.
                this.m_uiMainWndLogic.MoudlePlay.CreateNormalTeam((E_TeamTargetSmall)m_uiMainWndLogic.MoudlePlay.TeamLogic.TeamTargetLogic.TargetTemplateData.iId);
            }
            else
            {
                this.m_uiMainWndLogic.MoudlePlay.CreateNormalTeam(E_TeamTargetSmall.ETeamTargetSmall_Normal);
            }
        }

        /*点击附近的队伍
        */
        void OnClickNear(GameObject go)
        {
            // Opens the team list on the nearby-teams tab.
            this.m_uiMainWndLogic.OpenTeamList(ETeamListType.E_TeamListType_Near);
        }

        /*点击平台的队伍
        */
        void OnClickPlatform(GameObject go)
        {
            // Opens the team list on the platform-teams tab.
            this.m_uiMainWndLogic.OpenTeamList(ETeamListType.E_TeamListType_Platform);
        }

        [BomberUiMethodEditor]
        void OnClickShowTeamListBtn()
        {
            // Opens the invite-friend view through the team list logic.
            this.m_uiMainWndLogic.MoudlePlay.m_aUiTeamList.OpenInviteFriendUI(E_OpenTeamType.TeamType_AddFriend);
        }

        [BomberUiMethodEditor]
        void OnClickShowTeamInfo()
        {
            if (m_uiMainWndLogic != null)
            {
                // Opens the team info UI through MoudlePlay.
                this.m_uiMainWndLogic.MoudlePlay.OpenUiForType(E_UIForType.UI_TeamInfo, 0, 3);
            }
        }

        /// <summary>
        /// Lays out both tables; each one that is null is skipped.
        /// </summary>
        public void RefreshTable()
        {
            if (m_aTeamListTable != null)
            {
                m_aTeamListTable.Reposition();
            }

            if (m_aEnemyTeamListTable != null)
            {
                m_aEnemyTeamListTable.Reposition();
            }
        }

        /// <summary>
        /// Refreshes the member list when the team list logic broadcasts team info.
        /// </summary>
        /// <param name="nMainWndDepth">Window depth of the main window.</param>
        void RefreshTeamInfo(int nMainWndDepth = 0)
        {
            // Subscribed in RefreshShowInfo. It rebuilds from the team logic's current MyTeamInfo
            // rather than from anything carried by the event.
            if (m_aLogicTeam == null)
                return;

            ShowTeamListInfo(m_aLogicTeam.MyTeamInfo, nMainWndDepth);
        }
    }
}
