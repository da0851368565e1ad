/*
 * Handles the team actions the player starts: creating, leaving, applying to or inviting into a
 * team, changing the team target, and team matching. Most public methods check a few local
 * conditions, such as an escort, a trial, an instance, an existing team or an invite cooldown, and
 * then send one request. The server's replies arrive in the handlers registered in Create, and
 * those handlers change the local team state; these senders never do. Matching state is kept in
 * MatchingType, IsTeamMatching and m_nCurTeamMatchTickCount, which MatchingTeamDownMsg and
 * MatchingResultDownMsg update before they invoke MathcingResult. StartMatch, TeamMemCountChanged
 * and TargetFunction then read that state to choose which match request to send.
 */
using LiteExtra;
using RENLABEX.Net;
using RENLABEX.Map;
using message;
using LiteCommon;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Game 
{
    public partial class CLogicTeam
    {
        public bool IsTeamMatching;
        public delegate void MathcingResultHandler();
        /// <summary>
        /// Called after both matching server messages, once MatchingType has been updated, so
        /// listeners read the new state.
        /// </summary>
        public MathcingResultHandler MathcingResult;
        /// <summary>
        /// Tick at which the latest matching state from the server was received. Release sets it
        /// back to 0.
        /// </summary>
        private int m_nCurTeamMatchTickCount;
    
        /// <summary>
        /// 创建队伍
        /// </summary>
        public void CreateTeam(E_TeamTargetSmall eTeamSmallTarget=E_TeamTargetSmall.All)
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }

            // An escort in progress blocks creating a team. ApplyForOneTeam and StartMatch make
            // the same check and show the same notice, 90098245.
            if (iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                m_iMoudlePlay.ShowNotice(90098245, 0);
                return;
            }

            // Being in a team only becomes true locally once HandleCreateTeamResultMsg or
            // HandleJoinTeamMsg has set m_aMyTeamInfo, so a second create sent before the reply
            // arrives is not caught here.
            if (this.InTeam() == true)
            {
                m_iMoudlePlay.ShowNotice(90090020, 0);
                return;
            }

            CCreateTeamMsg52 msg = new CCreateTeamMsg52();
            // The small target value is sent as the team type. The difficulty is whatever instance
            // id the target logic holds now.
            msg.teamType = (int)eTeamSmallTarget;
            msg.difficultyId = TeamTargetLogic.TargetInstanceId;

            // Sending changes no local state. The team exists on this client only after
            // SCreateTeamResultMsg53 reports success.
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 从副本退到的队伍
        /// </summary>
        public void EnterSingleCopy(System.Action Events, int LabTextID = 90175730)
        {
            // The confirm callback sends the quit request and runs Events at once, without waiting
            // for BQuitTeamMsg64. So Events can run while m_aMyTeamInfo is still set.
            UiMessageBoxLogic.DelegateBtnCallBack delegateBtnCallBack = delegate ()
            {
                CQuitTeamMsg63 msg = new CQuitTeamMsg63();
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                if(Events != null)
                {
                    Events();
                }

                return;
            };
            // No decline callback is passed, so declining sends nothing and Events does not run.
            this.m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90161218), CTools.GetTextByStrID(LabTextID), delegateBtnCallBack);
        }

        /// <summary>
        /// /////副本玩法退出队伍// ////
        /// </summary>
        public void ExitTeam()
        {
            // EnsureExitTeam runs only after the player confirms, so its instance, trial and
            // escort checks come after this first prompt.
            this.m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90161218), CTools.GetTextByStrID(90161219), new UiMessageBoxLogic.DelegateBtnCallBack(EnsureExitTeam));
        }

        /// <summary>
        /// Leaving is blocked inside an instance or a trial. During an escort a leader may not
        /// leave, and a member must confirm a second time.
        /// </summary>
        private void EnsureExitTeam()
        {
            if (iMoudlePlay.InstanceLogic.InstanceStateType != E_InstanceStateType.None)
            {
                iMoudlePlay.ShowNotice(90098340, 0);
                return;
            }

            if(iMoudlePlay.TrialLogic.IsTrialing())
            {
                iMoudlePlay.ShowNotice(90100404, 0);
                return;
            }

            // The escort rule applies only to a player who is in a team. Without a team, the
            // request goes straight to SendExitTeam.
            if (iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() && iMoudlePlay.TeamLogic.InTeam())
            {
                if (iMoudlePlay.TeamLogic.SelfIsLeader())
                {
                    iMoudlePlay.ShowNotice(90094193, 0);
                    return;
                }

                // If the shared box logic is null, an escorting member skips the second prompt and
                // falls through to SendExitTeam.
                if (iMoudlePlay.UiMessageBoxLogic != null)
                {
                    // The shared box is closed first so the same instance can show the second
                    // prompt.
                    if (iMoudlePlay.UiMessageBoxLogic.IsShowing)
                        iMoudlePlay.UiMessageBoxLogic.Close();

                    UiMessageBoxLogic.DelegateBtnCallBack okCallBack = new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                    {
                        SendExitTeam();
                        iMoudlePlay.UiMessageBoxLogic.Close();
                    });

                    UiMessageBoxLogic.DelegateBtnCallBack cancelCallBack = new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                    {
                        iMoudlePlay.UiMessageBoxLogic.Close();
                    });

                    iMoudlePlay.UiMessageBoxLogic.HoldTop = true;
                    iMoudlePlay.UiMessageBoxLogic.AutoPopUI = true;
                    iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90094194), CTools.GetTextByStrID(90094195),
                                                                    CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046),
                                                                    cancelCallBack, okCallBack, true);
                    return;
                }
            }

            SendExitTeam();

        }

        /// <summary>
        /// Sends without any checks. Local cleanup happens in HandleQuitTeamMsg once the server
        /// broadcasts the quit.
        /// </summary>
        public void SendExitTeam()
        {
            CQuitTeamMsg63 msg = new CQuitTeamMsg63();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 申请加入别人队伍 在查找队伍界面用 查找队伍
        /// </summary>
        public void ApplyForOneTeam(int nTeamID)
        {
            if (iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                m_iMoudlePlay.ShowNotice(90098245, 0);
                return;
            }
            // The result comes back through HandleSendApplyJoinTeamResultMsg, which fires
            // EventSendApplyTeamResult and shows the reason notice.
            CApplyJoinTeamMsg59 msg = new CApplyJoinTeamMsg59();
            msg.nTeamID = nTeamID;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 改变目标类型
        /// </summary>
        public void ChangeTeamTarget(int nTarget, int _subInstanceid, bool _Auto)
        {
            // No leadership check is made here. SavaTargetData calls this only for the leader, and
            // HandleChangeTeamLeader calls it when this client becomes leader with a target it
            // cannot use. The local target changes only when BUpdateTeamTargetInfoMsg418 arrives.
            CChangeTeamTargetMsg82 msg = new CChangeTeamTargetMsg82();
            msg.type = nTarget;
            msg.difficulty = _subInstanceid;
            msg.autoMatch = _Auto;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Maps a sprite id to the tick before which that sprite may not be invited again. Entries
        /// are only overwritten here, never removed.
        /// </summary>
        private MELRATRADictionary<int, int> m_dicInviteCoolTime = new MELRATRADictionary<int, int>();
        public MELRATRADictionary<int, int> dicInivteCoolTime { get { return m_dicInviteCoolTime; } }

        /// <summary>
        /// Each target has a 10000 ms cooldown. It starts when the request is sent, before the
        /// server answers.
        /// </summary>
        public void InvitePlayer(int nSpriteId)
        {
            // Example: an invite at tick 50000 stores 60000. A second invite at tick 55000 shows
            // notice 90091073. At tick 60000 the strict greater-than test fails, so the invite is
            // allowed.
            if (m_dicInviteCoolTime.ContainsKey(nSpriteId) == true && m_dicInviteCoolTime[nSpriteId] > CTools.TickCount())
            {
                m_iMoudlePlay.ShowNotice(90091073, 0);
                return;
            }

            CTeamInviteRoleMsg56 msg = new CTeamInviteRoleMsg56();
            msg.beInvitedId = nSpriteId;
            msg.spriteId = m_iMoudlePlay.World.Self.SpriteId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);

            // The deadline is written whatever SendToServer returns.
            m_dicInviteCoolTime[nSpriteId] = CTools.TickCount() + 10000;
            if (this.EventTeamMemberInviteTime != null)
            {
                // Listeners get the 10000 ms duration, not the absolute deadline stored in the
                // dictionary.
                this.EventTeamMemberInviteTime(nSpriteId, 10000);
            } 
        }

        public void InviteAllTeam(int nInviteType)
        {
            // The type is passed through unchanged, and no per-target cooldown applies to this
            // request.
            CTeamInviteMultiRoleMsg443 msg = new CTeamInviteMultiRoleMsg443();
            msg.type = nInviteType;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        //清自己队伍
        public void ClearMyTeamInfo()
        {
            // 自动退出聊天室
            if (CGameMaster.Instance.MoudlePlay != null
                && CGameMaster.Instance.MoudlePlay.SocialLogic != null
                && CGameMaster.Instance.MoudlePlay.SocialLogic.CheckInTeamVoice() == true)
            {
                // Leaves the team voice room before the team info is released.
                CGameMaster.Instance.MoudlePlay.SocialLogic.LeaveRoom();
            }

            // Clearing TeamLeader first removes TeamLeaderAction from the old leader's skill
            // event.
            TeamLeader = null;
            m_bTeamFollowedPath = false;
            // Writing the field directly skips the TeamFollowed setter, so
            // m_bTeamLeaderMapNoFollowed is reset explicitly a few lines below instead.
            m_eTeamFollowed = E_FollowedState.None;
            // Leaves E_TeamFollow and fires EventFollowStatesChange only if the client was
            // following. Otherwise the setter does nothing.
            this.IsFollowedSetter = false;
            m_bTeamLeaderMapNoFollowed = false;

            if (m_aMyTeamInfo != null)
            {
                // Release runs before the reference is dropped, so CTeamInfo can clean up its own
                // resources.
                m_aMyTeamInfo.Release();
                m_aMyTeamInfo = null;
            }

            if (this.EventTeamInfoUpdate != null)
            {
                // Listeners get null to mean there is no team.
                this.EventTeamInfoUpdate(null);
            }

            MatchingType = ETeamMatchingType.MatchingTeam;
        }

        public bool IsHaveTeam()
        {
            // Gives the same answer as HaveTeam and InTeam.
            return MyTeamInfo != null;
        }

        public bool IsExistTeam(int nSprite)
        {
            // With no team the result is false, so m_aMyTeamInfo is never read while null.
            if (this.HaveTeam)
            {
                if (m_aMyTeamInfo.IsInTeam(nSprite))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 匹配时间
        /// </summary>
        public int nCurTeamMatchTickCount
        {
            get
            {
                return m_nCurTeamMatchTickCount;
            }
        }

        public void SetTeamMatckTime()
        {
            // MatchingTeamDownMsg calls this, so the stored tick is the time the server's matching
            // state arrived.
            m_nCurTeamMatchTickCount = CTools.TickCount();
        }

        /// <summary>
        /// In the server state, CancleMatching means a match is in progress. IsTeamMatching is true
        /// in exactly that state. The match start time is reset to now.
        /// </summary>
        private void MatchingTeamDownMsg(SSendTeamsByTargetMsg672 vServerMsg)
        {
            m_nCurTeamMatchTickCount = 0;
            // The server's state is cast straight to the enum, so the order of ETeamMatchingType
            // has to match the server's values.
            MatchingType = (ETeamMatchingType)vServerMsg.state;
            IsTeamMatching = MatchingType == ETeamMatchingType.CancleMatching;
            SetTeamMatckTime();
            if (MathcingResult != null)
            {
                MathcingResult();
            }
        }

        private void MatchingResultDownMsg(SMatchSuccessMsg675 vServerMsg)
        {
            // Only MatchingType is reset here. IsTeamMatching changes only when
            // SSendTeamsByTargetMsg672 arrives.
            MatchingType = ETeamMatchingType.MatchingTeam;
            if (MathcingResult != null)
            {
                MathcingResult();
            }
        }

        /// <summary>
        /// A leader of a MatchingLicense 2 target whose match is running is offered a restart after
        /// the member count changes.
        /// </summary>
        private void TeamMemCountChanged()
        {
            // Called from HandleAddTeamMember and from HandleQuitTeamMsg when another member
            // leaves. Confirming calls StartMatch while MatchingType is still CancleMatching, so
            // for license 2 it sends the ladder cancel.
            if (SelfIsLeader() && MatchingType == ETeamMatchingType.CancleMatching && TeamTargetLogic.TargetTemplateData.MatchingLicense == 2)
            {
                UiMessageBoxLogic.DelegateBtnCallBack Days = new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                {
                    StartMatch();
                });
                m_iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn("", CTools.GetTextByStrID(90094789), CTools.GetTextByStrID(90090047), CTools.GetTextByTxtData(TeamTargetLogic.TargetTemplateData.oMatchText), null, Days, true);
            }
        }

        /// <summary>
        /// For MatchingLicense 2, a state of CancleMatching cancels the ladder match, and
        /// MatchingTeam starts the activity's own matching. Any other license sends a generic team
        /// match with the current state.
        /// </summary>
        public void StartMatch()
        {
            if (iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                m_iMoudlePlay.ShowNotice(90098245, 0);
                return;
            }

            // For license 2, any state other than MatchingTeam or CancleMatching sends nothing.
            if (TeamTargetLogic.TargetTemplateData.MatchingLicense == 2)
            {
                if (MatchingType == ETeamMatchingType.MatchingTeam)
                {
                    TargetFunction();
                }
                else if (MatchingType == ETeamMatchingType.CancleMatching)
                {
                    iMoudlePlay.LogicLadder.SendCCancelLanderMatchMsg();
                    return;
                }
            }
            else
            {
                CTeamMatchMsg671 msg = new message.CTeamMatchMsg671();
                msg.targetId = TeamTargetLogic.TargetTemplateData.iId;
                // The state sent is whatever MatchingType holds now, so the server reads it as the
                // action to take.
                msg.state = (int)iMoudlePlay.TeamLogic.MatchingType;
                msg.difficulty = TeamTargetLogic.TargetInstanceId;
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        private void TargetFunction()
        {
            // This local shadows the MatchingType field. It holds the target group as an
            // E_TeamTarget.
            E_TeamTarget MatchingType = (E_TeamTarget)TeamTargetLogic.TargetTemplateData.GroupId;
            // Groups that are not listed below send nothing.
            switch (MatchingType)
            {
                case E_TeamTarget.E_Instance:
                    // Starts a family instance match from the None state and cancels it from the
                    // Matching state. Any other match state does nothing.
                    if (iMoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.None)
                        iMoudlePlay.InstanceLogic.SendStartMatchInstanceMsg(E_MatchTargetType.Fam, TeamTargetLogic.TargetInstanceId, 0);
                    else if (iMoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.Matching)
                        iMoudlePlay.InstanceLogic.SendCancelMatchMsg();
                    break;
                case E_TeamTarget.E_Invade:
                    if (iMoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.None)
                    {
                        // A target id other than the two checked below sends E_InvadeType.None.
                        E_InvadeType _type = E_InvadeType.None;
                        if (TeamTargetLogic.TargetTemplateData.iId == 59000038)//潜伏
                            _type = E_InvadeType.Lurk;
                        else if (TeamTargetLogic.TargetTemplateData.iId == 59000039)//入侵
                            _type = E_InvadeType.Invade;
                        iMoudlePlay.InstanceLogic.SendStartMatchInvadeMsg(_type);
                    }
                    else if (iMoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.Matching)
                        iMoudlePlay.InstanceLogic.SendCancelMatchMsg();
                    break;
                case E_TeamTarget.E_Dungeon:
                    // A dungeon target opens the dungeon list instead of starting a match.
                    iMoudlePlay.OpenUiForType(E_UIForType.UI_DungeonList);
                    break;
                case E_TeamTarget.E_Ladder:
                    // An unmatched target id keeps ELadderType.None. If no pattern exists for the
                    // type, nothing is sent.
                    ELadderType ladderType = ELadderType.None;
                    if (TeamTargetLogic.TargetTemplateData.iId == 59000007)//3v3竞技场
                        ladderType = ELadderType.Ladder_3v3;
                    else if (TeamTargetLogic.TargetTemplateData.iId == 59000008)//5v5竞技场
                        ladderType = ELadderType.Ladder_5v5;
                    else if (TeamTargetLogic.TargetTemplateData.iId == 59000009)//10v10竞技场
                        ladderType = ELadderType.Ladder_10v10;
                    LadderPatternBase ladder = iMoudlePlay.LogicLadder.GetLadderPattern(ladderType);
                    if (ladder != null)
                    {
                        // The ladder match is sent only when the pattern allows matching for the
                        // target's activity.
                        if (ladder.IsCanMatching(iMoudlePlay, TeamTargetLogic.TargetTemplateData.ActivityId))
                            iMoudlePlay.LogicLadder.SendStartLanderMatch(ladderType, ELanderTeamType.Team);
                    }
                    break;
            }
        }

        /// <summary>
        /// 前往目标
        /// </summary>
        public void GotoTarget()
        {
            // A GroupId of 0 means no destination. If the first target button exists it is used.
            // Otherwise pathing to the NPC only happens when both key and value are non-zero.
            if (TeamTargetLogic.TargetTemplateData.GroupId == 0)
            {
                TxtData Tdata = null;
                if (AData<TxtData>.Dict.TryGetValue(90094548, out Tdata) == true)
                {
                    m_iMoudlePlay.ShowNotice(Tdata.Txt, 0);
                }
                return;
            }
            // Only the first target button is used, and a null entry does nothing.
            if (TeamTargetLogic.TargetTemplateData.TargetBtn != null && TeamTargetLogic.TargetTemplateData.TargetBtn.Length > 0)
            {
                GoParaButtonInfo _Daminfo = TeamTargetLogic.TargetTemplateData.TargetBtn[0];
                if (_Daminfo != null)
                {
                    m_iMoudlePlay.OpenUiForType(_Daminfo.eToUiType, _Daminfo.nPara1, _Daminfo.nPara2);
                }
            }
            else if(TeamTargetLogic.TargetTemplateData.pair_kv.Key != 0
                   && TeamTargetLogic.TargetTemplateData.pair_kv.Value != 0)
            {
                // The pair's key and value are passed as the first and third arguments of
                // CNpcFindPath.
                CNpcFindPath aFindPath = new CNpcFindPath(TeamTargetLogic.TargetTemplateData.pair_kv.Key, E_FindPathLevel.User,
                TeamTargetLogic.TargetTemplateData.pair_kv.Value, 0);
                m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aFindPath);
                // The team list window is closed only on the NPC path branch, after the path has
                // been issued.
                m_iMoudlePlay.m_aUiTeamList.Close();
            }
        }

        // 保存当前的目标
        public void SavaTargetData(TeamMatchingData _TargetData, int _DiffInstanceId = 0)
        {
            // The target is stored locally for every player. A non-leader's choice is never sent,
            // and a later BUpdateTeamTargetInfoMsg418 overwrites both fields.
            TeamTargetLogic.TargetTemplateData = _TargetData;
            TeamTargetLogic.TargetInstanceId = _DiffInstanceId;
            if (_TargetData != null && SelfIsLeader())
            {
                ChangeTeamTarget(_TargetData.iId, _DiffInstanceId, false);
            }
        }

        //获取当前目标名称
        public string GetCurTargetText()
        {
            return GetTargetText(TeamTargetLogic.TargetTemplateData, TeamTargetLogic.TargetInstanceId);
        }

        //获取目标名称T
        public string GetTargetText(TeamMatchingData _target, int _DiffInstanceId)
        {
            // A null target gives an empty string. HandleTeamTargetUpdate wraps this text in
            // brackets for its notice.
            if (_target != null)
            {
                return _target.GetTargetName(_DiffInstanceId);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Uses the field directly, so it needs TeamTargetLogic to have been read at least once.
        /// Otherwise m_TeamTargetLogic is null.
        /// </summary>
        private bool CheckCanUseCurTarget()
        {
            return m_TeamTargetLogic.CheckCanUseTarget();
        }
    }
}
