/*
 * Drives the union escort team window: it loads its prefabs, keeps the player's current team info,
 * and passes team, follow, avatar, dart-car and escort-team-list updates on to UI listeners
 * through its public delegates. InitLogic subscribes to team, world and escort events, registers
 * server reply handlers and dispatcher messages, and then asks for the escort team list. Close
 * removes each of those same subscriptions. Player actions are either handed to the union escort
 * object or sent as network messages, and some of them first show a confirm box. m_nSpriteId
 * carries the chosen member from KickedOutTeam to its confirm callback SendKickedOutTeam.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using LiteExtra;
using static RENLABEX.Ui.UiMainWndLogic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionEscortTeamLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Main window prefab, loaded as EUi in Open; the pop-list and team-list prefabs below are
        /// loaded as EPanel.
        /// </summary>
        public const string const_strDesignerPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/ui_Union_EscortTeamWindow.prefab";
        public const string const_StrPoplistWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/Union_EscortTeamWindow_PoplistWindow.prefab";
        public const string const_StrTeamListPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/EscortTeamWindow_TeamListModel.prefab";
        /// <summary>
        /// Member targeted by a pending kick or transmit; -1 means no target, and SendKickedOutTeam
        /// resets it to -1 after sending.
        /// </summary>
        private Int32 m_nSpriteId = -1;
        /// <summary>
        /// Confirm box reused by ShowStartConfirm; Close closes it and drops the reference so the
        /// next confirm builds a new one.
        /// </summary>
        private UiMessageBoxLogic m_aMessageBoxLogic = null;

        /// <summary>
        /// Starts as TeamLogic.MyTeamInfo in InitLogic and is replaced by OnTeamInfoUpdate and
        /// HandleCheckTeamResult.
        /// </summary>
        private CTeamInfo m_aTeamInfo;
        private CMoudlePlay m_iMoudlePlay = null;

        /// <summary>
        /// 自身的队伍,即是不在队伍里情况下可以组建队伍
        /// </summary>
        public CTeamInfo TeamInfo
        {
            get { return m_aTeamInfo; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Listeners get the main window's WindowDepth when TeamLogic reports a team update, and 0
        /// after a check-team reply or a dart-team member update.
        /// </summary>
        public delegate void DelegateShowTeamInfo(Int32 nMainDepth = 0);//展示队伍信息
        public DelegateShowTeamInfo EventShowTeamInfo;

        //队伍解散 退出队伍
        public delegate void DelegateExitTeamSuccess();
        public DelegateExitTeamSuccess EventExitTeamSuccess;

        //队伍目标修改
        public delegate void DelegateTeamTargetModify();
        public DelegateTeamTargetModify EventTeamTargetModify;

        /// <summary>
        /// 跟随状态的改变
        /// </summary>
        public delegate void DelegateFollowStatesChange(Boolean isFollowed);
        public DelegateFollowStatesChange EventFollowStatesChange;

        /// <summary>
        /// 踢出队伍刷新
        /// </summary>
        /// <param name="spriteId"></param>
        public delegate void DelegateKickedOutUpdateDisplay(Int32 spriteId);
        public DelegateKickedOutUpdateDisplay EventKickedOutUpdateDisplay;

        /// <summary>
        /// 头像改变（形象优先）
        /// </summary>
        public delegate void DelegateAvatarChange(CPlayerSpriteBase aPlayerBase);
        public DelegateAvatarChange EventAvatarChange;

        public delegate void RefreshChangeDartCar(DartCarServiceInfo info);
        /// <summary>
        /// Fed by OnDartCarPageInfoUpdate; the payload goes through an as-cast, so listeners get
        /// null when ObjPara is not a DartCarServiceInfo.
        /// </summary>
        public RefreshChangeDartCar RefreshChangeDartCarPage;

        /// <summary>
        /// Rebuilt in full on each team list reply, after which OnEscortTeamListUpdate fires.
        /// </summary>
        public List<CTeamListItemInfo> EscortTeams = new List<CTeamListItemInfo>();
        public Action OnEscortTeamListUpdate;

        /// <summary>
        /// Null when the module or its escort object is missing; the null-guarded actions below
        /// rely on this, while InitLogic, Open and Close reach LogicUnion.UnionEscort directly.
        /// </summary>
        public CUnionEscort UnionEscort
        {
            get
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.LogicUnion.UnionEscort != null)
                {
                    return m_iMoudlePlay.LogicUnion.UnionEscort;
                }
                return null;
            }
        }

        public bool IsSelfTeam
        {
            get
            {
                return true; 
            }
        }

        public UiUnionEscortTeamLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Every handler is registered before RequireEscortList, so the team list reply has
        /// HandleSDartTeamListResultMsg waiting for it; Close undoes each registration made here.
        /// </summary>
        public override void InitLogic()
        {
            //引用
            m_aTeamInfo = m_iMoudlePlay.TeamLogic.MyTeamInfo;

            //注册事件
            m_iMoudlePlay.LogicUnion.UnionEscort.EventDartTeamMembersUpdate += OnDartTeamMembersUpdate;
            m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate += OnTeamInfoUpdate;
            m_iMoudlePlay.TeamLogic.EventFollowStatesChange += OnFollowStatesChange;
            m_iMoudlePlay.World.EventSelfSpriteAvatarChange += this.OnAvatarChange;

            ATPackage.Instance.RegistResponseCallback<SDartTeamListResultMsg1447>((int)ProtocolId.Server.SDartTeamListResultMsg1447, HandleSDartTeamListResultMsg);

            ATPackage.Instance.RegistResponseCallback<SCheckTeamInfoMsg55>((int)ProtocolId.Server.SCheckTeamInfoMsg55, HandleCheckTeamResult);

            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_CurDartCarServiceInfoUpdate, OnDartCarPageInfoUpdate);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_Start, UpdateDoingEscortState);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_UpdateState, UpdateDoingEscortState);

            m_iMoudlePlay.LogicUnion.UnionEscort.RequireEscortList();
            base.InitLogic();
        }

        /// <summary>
        /// An already showing window is closed first, and that Close also removes all subscriptions
        /// from InitLogic; dart info is then requested before base.Open.
        /// </summary>
        public override void Open()
        {
            if(IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strDesignerPanel, TUiResourceType.EUi);
            AddNeedResources(const_StrPoplistWindow, TUiResourceType.EPanel);
            AddNeedResources(const_StrTeamListPanel, TUiResourceType.EPanel);

            //请求运镖信息
            m_iMoudlePlay.LogicUnion.UnionEscort.RequireDartInfo();

            base.Open();
        }

        void UnionEscortEnd(Delegram delegram)
        {
            if (IsShowing)
            {
                Close();
            }
        }

        /// <summary>
        /// An empty dartTeamInfo leaves EscortTeams empty and still notifies listeners, so the view
        /// can clear its list.
        /// </summary>
        private void HandleSDartTeamListResultMsg(SDartTeamListResultMsg1447 msg)
        {
            EscortTeams.Clear();
            for(Int32 i = 0; i < msg.dartTeamInfo.Count; i++)
            {
                var team = new CTeamListItemInfo(msg.dartTeamInfo[i]);
                EscortTeams.Add(team);
            }
            if (OnEscortTeamListUpdate != null)
            {
                OnEscortTeamListUpdate.Invoke();
            }
        }

        public delegate void RefreshDartCarState(DartCar dartCar);
        public RefreshDartCarState RefreshDartCarStateInfo = null;
        /// <summary>
        /// Shared by the escort start and state-update messages; ObjPara is cast with as, so a
        /// payload of another type reaches listeners as null.
        /// </summary>
        public void UpdateDoingEscortState(Delegram delegram)
        {
            if (RefreshDartCarStateInfo != null)
            {
                RefreshDartCarStateInfo(delegram.ObjPara as DartCar);
            }
        }

        public EscortPlayerState GetSelfPlayerState()
        {
            return m_iMoudlePlay.LogicUnion.UnionEscort.SelfEscortPlayerState;
        }

        /// <summary>
        /// SurplusTime is used as an absolute server time in the same unit as CurServerTime; the
        /// difference is multiplied by 1000 before formatting, e.g. SurplusTime 1000 and server
        /// time 880 give 120, so 120000 is passed. Once server time passes SurplusTime the value is
        /// negative.
        /// </summary>
        public string GetEscortRemainingTime()
        {
            int times = m_iMoudlePlay.LogicUnion.UnionEscort.SelfDartCarInfo.SurplusTime - (int)CGameMaster.Instance.CurServerTime;
            return CTools.Get00_00TimeFormat(times * 1000);
        }

        /// <summary>
        /// Reports None when there is no escort object.
        /// </summary>
        public DartCarBeAttackedState GetDartCarBeAttackedState()
        {
            if (UnionEscort == null)
            {
                return DartCarBeAttackedState.None;
            }
            return UnionEscort.DartCarBeAttackState;
        }

        /// <summary>
        /// The target is the configured delivery location with its y set to 0, converted to client
        /// coordinates through MapConfig.ToClient, and the path is then found in the configured
        /// delivery world at user level.
        /// </summary>
        public void PaymentDartCar()
        {
            if (UnionEscort == null)
            {
                return;
            }

            Vector3 destPosition = Vector3.zero;
            Vector3 destPositionTemp = new Vector3(UnionConfigData.GetData().escort_delivery_of_goods_locating.x, 0, UnionConfigData.GetData().escort_delivery_of_goods_locating.z);
            Map.MapConfig.Instance.ToClient(destPositionTemp, ref destPosition);
            CCPFindPath aSend = new CCPFindPath(UnionConfigData.GetData().escort_delivery_of_goods_world_id, E_FindPathLevel.User, destPosition);

            // Removing before adding keeps a single subscription when the player triggers payment
            // more than once.
            m_iMoudlePlay.World.SelfController.EventFindPathEnd -= PaymentDartCarFindPathEnd;
            m_iMoudlePlay.World.SelfController.EventFindPathEnd += PaymentDartCarFindPathEnd;
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aSend);
        }

        private void PaymentDartCarFindPathEnd(bool barrive, CFindPathParaBase afindpathpara)
        {
            
        }

        private void OnDartCarPageInfoUpdate(Delegram delegram)
        {
            if (RefreshChangeDartCarPage != null)
            {
                RefreshChangeDartCarPage(delegram.ObjPara as DartCarServiceInfo);
            }
        }

        /// <summary>
        /// FollowCar and CancelFollow do nothing when UnionEscort is null.
        /// </summary>
        public void FollowCar()
        {
            if (UnionEscort == null)
            {
                return; 
            }
            UnionEscort.FollowCarMsg();
        }

        public void CancelFollow()
        {
            if (UnionEscort == null)
            {
                return;
            }

            UnionEscort.CancleFollowMsg();
        }

        /// <summary>
        /// Built lazily by ShowDetail; Close closes it and clears it, so the next ShowDetail makes
        /// a fresh detail window.
        /// </summary>
        private UiUnionStartEscortLogic EscortDetailLogic = null;
        public void ShowDetail()
        {
            if (EscortDetailLogic == null)
            {
                EscortDetailLogic = new UiUnionStartEscortLogic(MoudlePlay);
            }
            EscortDetailLogic.Open();
        }

        /// <summary>
        /// Child windows are closed before the subscriptions are removed, and base.Close runs last.
        /// </summary>
        public override void Close()
        {
            if (EscortDetailLogic != null)
            {
                EscortDetailLogic.Close();
                EscortDetailLogic = null;
            }            

            if(m_aMessageBoxLogic != null)
            {
                m_aMessageBoxLogic.Close();
                m_aMessageBoxLogic = null;
            }

            //去除事件
            m_iMoudlePlay.LogicUnion.UnionEscort.EventDartTeamMembersUpdate -= OnDartTeamMembersUpdate;
            m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate -= OnTeamInfoUpdate;
            m_iMoudlePlay.TeamLogic.EventFollowStatesChange -= OnFollowStatesChange;
            m_iMoudlePlay.World.EventSelfSpriteAvatarChange -= this.OnAvatarChange;
                        
            ATPackage.Instance.UnregistResponseCallBack<SDartTeamListResultMsg1447>((int)ProtocolId.Server.SDartTeamListResultMsg1447, HandleSDartTeamListResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SCheckTeamInfoMsg55>((int)ProtocolId.Server.SCheckTeamInfoMsg55, HandleCheckTeamResult);


            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_CurDartCarServiceInfoUpdate, OnDartCarPageInfoUpdate);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_Start, UpdateDoingEscortState);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_UpdateState, UpdateDoingEscortState);
            
            base.Close();
        }

        public void OpenInviteFriendUI(E_OpenTeamType eTeamType)
        {
            MoudlePlay.InviteTeamLogic.Open(eTeamType);
        }

        private void OnTeamInfoUpdate(CTeamInfo aTeamInfo)
        {
            m_aTeamInfo = aTeamInfo;

            if (EventShowTeamInfo != null)
            {
                EventShowTeamInfo(m_iMoudlePlay.UIMainWnd.WindowDepth);
            }
        }

        /// <summary>
        /// The reply's team is written both here and into TeamLogic.MyTeamInfo, so both refer to
        /// the same object afterwards.
        /// </summary>
        private void HandleCheckTeamResult(SCheckTeamInfoMsg55 msg)
        {
            m_aTeamInfo = new CTeamInfo(msg.info, m_iMoudlePlay, false);
            m_iMoudlePlay.TeamLogic.MyTeamInfo = m_aTeamInfo;

            if (EventShowTeamInfo != null)
            {
                EventShowTeamInfo(0);
            }
        }

        /// <summary>
        /// Only a team leader can start. A team of 1 gets the START_1 confirm, a team of 2 to 4
        /// gets the START_0 confirm, and a team of 5 or more starts at once, e.g. 3 members means a
        /// confirm box whose accept runs StartTheDart.
        /// </summary>
        public void StartEscort()
        {
            if (!MoudlePlay.TeamLogic.InTeam() || !MoudlePlay.TeamLogic.SelfIsLeader())
            {
                return;
            }

            Int32 nTeamRoleNum = MoudlePlay.TeamLogic.MyTeamInfo.GetTeamRoleNum();
            if (nTeamRoleNum == 1)
            {
                ShowStartConfirm(CTools.GetTextByStrID((Int32)E_TextId.TEXTID_ESCORT_WINDOW_START_68),
                    CTools.GetTextByStrID((Int32)E_TextId.TEXTID_ESCORT_WINDOW_START_1),
                    m_iMoudlePlay.LogicUnion.UnionEscort.StartTheDart);
            }
            else if (nTeamRoleNum < 5)
            {
                ShowStartConfirm(CTools.GetTextByStrID((Int32)E_TextId.TEXTID_ESCORT_WINDOW_START_68),
                    CTools.GetTextByStrID((Int32)E_TextId.TEXTID_ESCORT_WINDOW_START_0),
                    m_iMoudlePlay.LogicUnion.UnionEscort.StartTheDart
                );
            }
            else
            {
                m_iMoudlePlay.LogicUnion.UnionEscort.StartTheDart();
            }
        }

        /// <summary>
        /// The box is kept between calls and any earlier prompt is closed before the new one opens;
        /// accept runs onClickEnter if set and then closes, while the left button only closes.
        /// </summary>
        void ShowStartConfirm(String title, String content, Action onClickEnter)
        {
            if (m_aMessageBoxLogic == null)
            {
                m_aMessageBoxLogic = new UiMessageBoxLogic();
            }
            m_aMessageBoxLogic.Close();
            if (m_aMessageBoxLogic != null)
            {
                UiMessageBoxLogic.DelegateBtnCallBack OnClickButton = delegate()
                {
                    if (onClickEnter != null)
                        onClickEnter();
                    m_aMessageBoxLogic.Close();
                };

                UiMessageBoxLogic.DelegateBtnCallBack OnClickLeft = delegate()
                {
                    m_aMessageBoxLogic.Close();
                };

                m_aMessageBoxLogic.HoldTop = true;

                m_aMessageBoxLogic.AutoPopUI = true;


                // OnClickLeft is bound to the left button and OnClickButton to the right one.
                m_aMessageBoxLogic.OpenForLeftAndRightBtn(title, content,
                    CTools.GetTextByStrID((Int32)E_TextId.TEXTID_90090047), CTools.GetTextByStrID((Int32)E_TextId.TEXTID_90090046), OnClickLeft, OnClickButton, true, false);
            }
        }

        /// <summary>
        /// Nothing happens when the team is already an escort team. If any member's union id
        /// differs from the player's, a confirm box goes before CreateDartTeam, and the loop stops
        /// at the first such member; a player with no team, or a team all from one union, creates
        /// directly. Example: player union 7 with members 7, 7, 9 gives the confirm at the third
        /// member.
        /// </summary>
        public void CreateEscortTeam()
        {
            if (MoudlePlay.TeamLogic.InTeam())
            {
                if (MoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam)
                {
                    return;
                }

                Int32 unionId = MoudlePlay.LogicUnion.playerUnionInfo.UnionId;
                for (Int32 i = 0; i < MoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count; i++)
                {
                    if (MoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[i].nUnionId != unionId)
                    {
                        ShowStartConfirm(
                            CTools.GetTextByStrID((Int32)E_TextId.TEXTID_ESCORT_WINDOW_START_68),
                             CTools.GetTextByStrID((Int32)E_TextId.TEXTID_ESCORT_WINDOW_START_2),
                            MoudlePlay.LogicUnion.UnionEscort.CreateDartTeam);
                        return;
                    }
                }
            }
            MoudlePlay.LogicUnion.UnionEscort.CreateDartTeam();
        }

        void OnFollowStatesChange(Boolean isFollowed)
        {
            if (EventFollowStatesChange != null)
            {
                EventFollowStatesChange(isFollowed);
            }
        }

        /// <summary>
        /// 切换成普通队伍
        /// </summary>
        public void SwitchNormalTeam()
        {
            // The switch is requested first, and this window is then closed, which drops its
            // subscriptions, before the team info function and the team target are opened.
            MoudlePlay.LogicUnion.UnionEscort.SwitchNormalTeam();
            Close();
            MoudlePlay.OpenFunction(E_UIForType.UI_TeamInfo, new int[] { 0, 3 });
            MoudlePlay.m_aUiTeamList.OpenTarget();
        }

        void OnStartEscort(Delegram delegram)
        {
            Close();
        }

        void OnAvatarChange(CPlayerSpriteBase aPlayerSprite)
        {
            if (EventAvatarChange != null)
            {
                EventAvatarChange(aPlayerSprite);
            }
        }

        void OnDartTeamMembersUpdate()
        {
            if (EventShowTeamInfo != null)
            {
                EventShowTeamInfo(0);
            }
        }

        public void ShowChat()
        {
            MoudlePlay.SocialLogic.ChatMain.CurrShowType = E_ChannelShowType.Team;
            MoudlePlay.SocialLogic.ChatMain.Open();
        }

        #region 操作

        /// <summary>
        /// transmit
        /// </summary>
        /// <param name="spriteId"></param>
        public void SendTransmitToTeamMember(Int32 spriteId)
        {
            // The target is stored here and confirmed through TeamLogic.PromptConfirmWindow.
            m_nSpriteId = spriteId;
            MoudlePlay.TeamLogic.PromptConfirmWindow(spriteId, false);
        }

        /// <summary>
        /// 把队友传送到我身边
        /// </summary>
        /// <param name="spriteId"></param>
        public void SummonTeamMember(Int32 spriteId)
        {
            // Sent at once with the sprite id as roleId, with no confirm or team check.
            CCallForTeamMemberTransmitHereMsg232 aSend = new CCallForTeamMemberTransmitHereMsg232();
            aSend.roleId = spriteId;
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame, null);
        }

        public void KickedOutTeam(Int32 spriteId)
        {
            // The target is stored before the team check, so it is kept even when the method
            // returns early.
            m_nSpriteId = spriteId;
            if (!MoudlePlay.TeamLogic.InTeam())
            {
                return;
            }

            // Stays empty when no member matches; if several match, the last one's name is used.
            String name = "";
            for (Int32 i = 0; i < MoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count; i++)
            {
                if (MoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[i].nSpriteID == spriteId)
                {
                    name = MoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[i].strRoleName;
                }
            }

            var box = new UiMessageBoxLogic();
            String strKickedOutTeamTip = String.Format(CTools.GetTextByStrID((int)E_TextId.TEXTID_90090090), name);
            // Only the right button has an action, SendKickedOutTeam; the left button has none.
            box.OpenForLeftAndRightBtn(CTools.GetTextByStrID((int)E_TextId.TEXTID_90090089), strKickedOutTeamTip,
                CTools.GetTextByStrID((Int32)E_TextId.TEXTID_90090079), CTools.GetTextByStrID((Int32)E_TextId.TEXTID_90090091),
                null, SendKickedOutTeam, true, false);
        }

        private void SendKickedOutTeam()
        {
            // A kick is blocked while the instance state is not End or a trial is running, and
            // m_nSpriteId then keeps its value.
            if (MoudlePlay.InstanceLogic.InstanceStateType != E_InstanceStateType.End)
            {
                MoudlePlay.ShowNotice((int)E_TextId.TEXTID_CANNOT_USE_KICK, (int)E_NoticeType.Tips);
                return;
            }
            if (MoudlePlay.TrialLogic.IsTrialing())
            {
                MoudlePlay.ShowNotice((int)E_TextId.TEXTID_TRIALTOWER_TRIALING_CANT_DO_OTHRE, (int)E_NoticeType.Tips);
                return;
            }

            CKickTeamMemberMsg73 aSend = new CKickTeamMemberMsg73();
            aSend.spriteId = m_nSpriteId;
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame, null);
            m_nSpriteId = -1;
        }


        public void ChangeTeamLeader(Int32 spriteId)
        {
            // Sent without checking team or leader state.
            CChangeTeamLeaderMsg71 aSend = new CChangeTeamLeaderMsg71();
            aSend.newLeaderId = spriteId;
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame, null);
        }
        #endregion
    }
}
