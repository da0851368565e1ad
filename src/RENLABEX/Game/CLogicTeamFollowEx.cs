/*
 * Runs the member side of following the team leader and the leader's team-activity countdown, both
 * from Update each frame. While following, RefreshLeader samples the leader's position into the
 * team's ltLeaderPath, and RefreshUnViewFollow sends the member toward the path entry at its own
 * team index. When the leader is out of view the member asks the server for the leader's position,
 * and HandleTeamLeaderPosMsg either pathfinds on the same map or runs a loading transfer to the
 * leader's map. A skill used by the leader calls TeamLeaderAction, which can switch the member
 * into a time-limited attack. TeamFollowed carries these phases between calls.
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
        /// <summary>
        /// Last target handed to pathfinding; RefreshSelfMove starts no new request when the next
        /// point is within 0.01 of it.
        /// </summary>
        private Vector3 m_v3Target = Vector3.zero;
        /// <summary>
        /// Distance under which the member counts as beside the leader and does not move.
        /// </summary>
        private float nFollowingDis = 1f;

        /// <summary>
        /// Leader position last recorded by IsRefreshTeamFollow, height ignored; zero makes the
        /// next check report movement unless the leader is within 1 of the origin.
        /// </summary>
        private Vector3 m_v3LeaderPos = Vector3.zero;
        /// <summary>
        /// Ticks between slow follow refreshes.
        /// </summary>
        private int m_nTeamFollowLongRangeTime = 5000;

        private int m_nLeaderActionOpenFollowDis = 10;              //队长自动休战距离
        /// <summary>
        /// Set when the leader's map may not be followed; while true, Update skips all follow work.
        /// </summary>
        private bool m_bTeamLeaderMapNoFollowed = false;
        /// <summary>
        /// One path object reused for every follow move.
        /// </summary>
        private CCPFindPath m_aTeamFollowedPath;
        private bool m_bTeamFollowedPath = false;                   //队员寻路跟随
        private CSPFindPath m_aSTeamFollowedPath;

        /// <summary>
        /// Tick at which a leader-triggered attack ends unless renewed.
        /// </summary>
        private int m_nTeamLeaderActionTime = 0;
        private const int const_nTeamLeaderActionMaxTime = 2000;    //追随队长攻击时间限制

        /// <summary>
        /// Tick before which UpdateTeamFollow does not refresh; set 5000 ticks out normally and 300
        /// after a move starts.
        /// </summary>
        private int m_nRefreshUnViexFollowTime = 0;
        /// <summary>
        /// Tick before which RefreshLeader does not sample the leader again.
        /// </summary>
        private int nRefreshLeaderPosTime = 0;
        private const int const_nRefreshLeaderTiem = 300;

        private void Fix(Vector3 v3Target)
        {
            // Plays a time-fixed camera move toward the target with parameter 1.
            CLogicCamera.CameraAnimationInfo info = new CLogicCamera.CameraAnimationInfo();
            if (info != null)
            {
                info.type = CLogicCamera.CameraAnimationInfo.AnimationType.TimeFixed;
                info.fixedParamater = 1f;
                m_iMoudlePlay.World.MyLogicCamera.CameraAnimation(v3Target, info);
            }
        }
        private void OnFindingAcupointOrganSpriteDead(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            ResetCamera();
        }

        private void OnSelfDead(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            ResetCamera();
        }

        /// <summary>
        /// Resets the camera and removes the self-death callback, so OnSelfDead runs at most once
        /// per registration.
        /// </summary>
        private void ResetCamera()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                CWorldPlay world = m_iMoudlePlay.World;

                if (world != null && world.MyLogicCamera != null && world.Self != null)
                {
                    world.MyLogicCamera.RestCameraReverse();
                    world.Self.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnSelfDead);
                    if (m_aMyTeamInfo != null && m_aMyTeamInfo.aTeamTarget != null)
                    {
                        E_TeamTarget eTargetType = m_aMyTeamInfo.aTeamTarget.Type;
                    }
                }
            }          
        }

        /// <summary>
        /// Refills the countdown to 300, counted down in the units of Update's fDeltaTime.
        /// </summary>
        public void ReSetCountdownTime()
        {
            m_CountdownTime = 300f;
        }

        public void SetHexagramsID(int ID)
        {
            HexagramsID = ID;
        }

        /// <summary>
        /// Clears the id only when it is the one currently set, so an older id cannot clear a newer
        /// one.
        /// </summary>
        public void ReSetHexagramsID(int ID)
        {
            if(ID == HexagramsID)
            {
                HexagramsID = 0;
            }
        }

        /// <summary>
        /// Called only from Update with a team present. A nonzero HexagramsID keeps the team active
        /// and the timer full; with none, an active team stays active until the summed deltas reach
        /// 300. Example: at 0.5 per call the state turns false on the 600th call and the timer
        /// refills.
        /// </summary>
        private void CountdownTime(float fDeltaTime)
        {
            if(HexagramsID != 0)
            {
                if(!MyTeamInfo.TeamActiveState)
                {
                    MyTeamInfo.TeamActiveState = true;
                    ReSetCountdownTime();
                }
            }
            else
            {
                if (MyTeamInfo.TeamActiveState)
                {
                    m_CountdownTime -= fDeltaTime;
                    if (m_CountdownTime <= 0)
                    {
                        MyTeamInfo.TeamActiveState = false;
                        ReSetCountdownTime();
                    }
                }
            }
        }


        private float m_CountdownTime = 300;
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // Follow work runs only when the module's other follow mode is off, this player
            // follows, the leader's map is not blocked and TeamFollowed is not None.
            if (!iMoudlePlay.FollowLogic.IsFollowing() &&
                this.IsFollowed == true 
                && !m_bTeamLeaderMapNoFollowed 
                && TeamFollowed != E_FollowedState.None)
            {
                RefreshLeader();

                // Path and attack updates pause while the self sprite cannot be controlled; the
                // leader sample above still runs.
                if (m_aSelf != null && m_aSelf.MechStatus != null &&
                   !m_aSelf.MechStatus.IsInUnControllableState())
                {
                    UpdateTeamFollow();
                    UpdateTeamTeamLeaderAction();
                }
            }

            if(MyTeamInfo != null)
            {
                // Self index 0 is the slot RefreshSelfMove treats as the leader, so only the
                // leader runs the activity timer.
                if(MyTeamInfo.nSelfIndex == 0)
                {
                    // A left mouse press marks the team active and refills the timer.
                    if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Mouse0) == true)
                    {
                        if (!MyTeamInfo.TeamActiveState)
                        {
                            MyTeamInfo.TeamActiveState = true;
                        }
                        ReSetCountdownTime();
                    }
                    if (MyTeamInfo.aTeamTarget != null)
                    {
                        switch(MyTeamInfo.aTeamTarget.Type)
                        {
                            // With no target the team is always active.
                            case E_TeamTarget.E_None:
                                if (!MyTeamInfo.TeamActiveState)
                                {
                                    MyTeamInfo.TeamActiveState = true;
                                }
                                break;
                            // Targets of these types let the team go inactive after 300 without
                            // input or a hexagram id.
                            case E_TeamTarget.E_Common:
                            case E_TeamTarget.E_Ladder:
                            case E_TeamTarget.E_FindingAcupoint:

                            case E_TeamTarget.E_BigInstance:
                            case E_TeamTarget.E_Instance:
                            case E_TeamTarget.E_Friends:
                            case E_TeamTarget.E_Invade:
                            case E_TeamTarget.E_TradeWar:
                                CountdownTime(fDeltaTime);
                                break;
                            default:
                                break;
                        }
                    }
                    
                    
                }
                else
                {
                    // Members and players without a team keep the timer full, so it starts at 300
                    // if they become leader.
                    ReSetCountdownTime();
                }
            }
            else
            {
                ReSetCountdownTime();
            }
        }

        /// <summary>
        /// Callback registered in IsFollowed; leaving E_TeamFollow clears the cached flag.
        /// </summary>
        private void OnStopFollowedChange(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            this.IsFollowed = false;
        }

        /// <summary>
        /// Entering E_TeamFollow sets the flag, which also marks the next position request as the
        /// first, and stops task auto-running.
        /// </summary>
        private void OnStateFollowedChange(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            this.IsFollowed = true;
            //跟随则停止任务挂机相关
            m_iMoudlePlay.LogicTask.CancelDoTask();
        }

        /// <summary>
        /// Pushes the leader's newest position to the front of the path and trims it to the member
        /// count, so entry i is the leader's position i samples ago. Example: 3 members and path
        /// [p2, p1, p0]; adding p3 gives [p3, p2, p1].
        /// </summary>
        private void DelegateSpriteMove(Vector3 vAim)
        {
            if (!this.IsFollowed || m_aMyTeamInfo == null || m_aMyTeamInfo.leaderMember == null || m_aMyTeamInfo.ltMemberList == null)
            {
                return;
            }

            m_aMyTeamInfo.ltLeaderPath.Insert(0, vAim);
            if (m_aMyTeamInfo.ltMemberList.Count < m_aMyTeamInfo.ltLeaderPath.Count)
            {
                m_aMyTeamInfo.ltLeaderPath.RemoveRange(m_aMyTeamInfo.ltMemberList.Count, m_aMyTeamInfo.ltLeaderPath.Count - m_aMyTeamInfo.ltMemberList.Count);
            }
        }

        /// <summary>
        /// Returns true only when it starts a new pathfind, either toward the member's entry on the
        /// leader path or toward the leader when the path is shorter than the member's index.
        /// </summary>
        public bool RefreshSelfMove()
        {
            if (m_aMyTeamInfo == null || m_aSelf == null || this.TeamLeader == null)
            {
                return false;
            }

            if (m_aMyTeamInfo.nSelfIndex <= 0)
            {
                // 如果玩家是队长就停止移动
                return false;
            }

            // No usable path entry: head straight for the leader when farther than nFollowingDis.
            if (m_aMyTeamInfo.ltLeaderPath.Count <= 0 || m_aMyTeamInfo.nSelfIndex >= m_aMyTeamInfo.ltLeaderPath.Count )
            {
                if (Vector3.Distance(m_aSelf.Position, this.TeamLeader.Position) > nFollowingDis)
                {
                    m_v3Target = this.TeamLeader.Position;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The body breaks or returns on its first pass, so only the entry at nSelfIndex is
                // looked at; an entry within 0.01 of the current target means no new move.
                for (int nIndex = m_aMyTeamInfo.nSelfIndex; nIndex >= 0; --nIndex)
                {
                    Vector3 aPos = m_aMyTeamInfo.ltLeaderPath[nIndex];

                    if (!CTools.IsNearVector(m_v3Target, aPos, 0.01f))
                    {
                        m_v3Target = aPos;
                        break;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // Not yet pathing: skip when already near the leader. Already pathing: a stopped
            // controller means the earlier path ended, so the target and flag reset and no new
            // path starts this call.
            if (m_bTeamFollowedPath == false)
            {
                if (Vector3.Distance(this.TeamLeader.Position, m_aSelf.Position) <= nFollowingDis)
                {
                    return false;
                }
            }
            else
            {
                if (!m_iMoudlePlay.World.SelfController.Move)
                {
                    m_bTeamFollowedPath = false;
                    m_v3Target = Vector3.zero;
                    return false;
                }
            }

            // The flag stays set until a stopped controller is seen on a later call.
            TeamStartFollowed(m_v3Target);
            m_bTeamFollowedPath = true;
            return true;
        }

        /// <summary>
        /// Creates the path object once and afterwards only moves its target before applying it to
        /// the self controller.
        /// </summary>
        private void TeamStartFollowed(Vector3 v3Target)
        {
            if (m_aTeamFollowedPath == null)
            {
                m_aTeamFollowedPath = new CCPFindPath(0, E_FindPathLevel.User, v3Target);
            }
            else
            {
                m_aTeamFollowedPath.V3CP = v3Target;
            }

            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aTeamFollowedPath);
        }

        /// <summary>
        /// One-shot end handler that also clears the pathing flag.
        /// </summary>
        private void TeamFollowedFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            m_iMoudlePlay.World.SelfController.EventFindPathEnd -= TeamFollowedFindPathEnd;
            m_bTeamFollowedPath = false;
        }

        /// <summary>
        /// Only the leader's sprite leaving while E_TeamFollow is active matters; it detaches the
        /// leader hooks with bChangeMap true, which keeps the follow state.
        /// </summary>
        private void OnRemoveCaptainSprite(CSprite aSprite)
        {
            if (aSprite == null
                || m_aMyTeamInfo == null
                || m_aMyTeamInfo.leaderMember == null
                || aSprite.SpriteId != m_aMyTeamInfo.leaderMember.nSpriteID
                || m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow) != true)
            {
                return;
            }

            this.CancelFollowCaptain(true);
        }

        /// <summary>
        /// Hooks the resume and sprite-removal events for a follow session; _CancelFollowCaptain
        /// removes both.
        /// </summary>
        private void _FollowCaptain()
        {
            if (m_aMyTeamInfo != null && m_aMyTeamInfo.leaderMember != null)
            {
                if (m_iMoudlePlay.World.SelfController!=null)
                {
                    m_iMoudlePlay.World.SelfController.EventResumeTeamFollow += OnResumeTeamFollow;
                }
                m_iMoudlePlay.World.EventOnRemoveSprite += OnRemoveCaptainSprite;
            }
        }

        /// <summary>
        /// Returns early when neither following nor waiting on a map change. Otherwise it ends the
        /// transmit loading if one was pending, clears the leader and removes the hooks; with
        /// bChangeMap true it stops there, else it also leaves E_TeamFollow and the leader-action
        /// state.
        /// </summary>
        private void _CancelFollowCaptain(bool bChangeMap = false)
        {
            if (this.IsFollowed == false && this.TeamFollowed != E_FollowedState.FollowedChangeMap)
            {
                return;
            }

            if (this.TeamFollowed == E_FollowedState.FollowedChangeMap)
            {
                m_iMoudlePlay.UIMainWndTransmitButton.LoadingEnd(false);
            }

            if (m_aMyTeamInfo != null && m_aMyTeamInfo.leaderMember != null)
            {
                this.TeamLeader = null;
                m_iMoudlePlay.World.GetController(m_aMyTeamInfo.leaderMember.nSpriteID);
                if (m_iMoudlePlay.World.SelfController!=null)
                {
                    m_iMoudlePlay.World.SelfController.EventResumeTeamFollow -= OnResumeTeamFollow;
                }
                m_iMoudlePlay.World.EventOnRemoveSprite -= OnRemoveCaptainSprite;
            }

            if (bChangeMap == true)
            {
                return;
            }

            this.IsFollowedSetter = false;
            if (m_iMoudlePlay != null && m_iMoudlePlay.World.Self != null)
            {
                m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction);
            }
        }

        /// <summary>
        /// 跟随逻辑入口
        /// </summary>
        public void FollowCaptain()
        {
            // Already following: nothing. Otherwise enters E_TeamFollow, sets Followed, adds the
            // hooks and runs one follow refresh at once.
            if (this.IsFollowed == true)
            {
                return;
            }
            this.IsFollowedSetter = true;
            TeamFollowed = E_FollowedState.Followed;
            _FollowCaptain();
            this.RefreshUnViewFollow();
        }

        public void SendFollowLeaderMsg()
        {
            CStartFollowLeaderMsg1329 msg = new CStartFollowLeaderMsg1329();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        public void SendCancelFollowLeaderMsg()
        {
            CCancelFollowLeaderMsg108 msg = new CCancelFollowLeaderMsg108();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 取消跟随队长逻辑入口
        /// </summary>
        public void CancelFollowCaptain(bool bChangeMap = false)
        {
            // Needs a world with a self sprite; the work is in _CancelFollowCaptain.
            if (iMoudlePlay == null || iMoudlePlay.World == null || iMoudlePlay.World.Self == null)
            {
                return;
            }
            _CancelFollowCaptain(bChangeMap);
        }

        /// <summary>
        /// 队长发起的攻击
        /// </summary>
        private void TeamLeaderAction(int nSKillId)
        {
            // Called for each skill the followed leader uses; the leader is looked up first if not
            // cached.
            if (this.TeamLeader == null)
            {
                this.SetTeamLeader();
            }

            if (m_aSelf != null && this.TeamLeader != null)
            {
                if (m_aSelf.MechStatus == null || m_aSelf.MechStatus.IsInUnControllableState() == true)
                {
                    return;
                }

                float fDis = Vector3.Distance(m_aSelf.Position, this.TeamLeader.Position);
                // Joining needs the member within 5 of the leader, or within 10 while standing
                // still. Example: at 7 a still member joins and a moving one only renews the
                // timer; at 12 a still member walks toward the leader and the timer is not
                // renewed.
                if (TeamFollowed != E_FollowedState.FollowedAttack)
                {
                    if (fDis <= 5 || (fDis <= 10 && m_aSelf.Controller != null && m_aSelf.Controller.Move == false))
                    {
                        m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);

                        if (m_iMoudlePlay != null)
                        {
                            if (m_iMoudlePlay.LogicAutoFight != null)
                            {
                                m_iMoudlePlay.LogicAutoFight.FightAutoing = true;
                            }
                            if (m_iMoudlePlay != null)
                            {
                                m_iMoudlePlay.SyncAutoFightState();
                            }
                            m_iMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction);
                            TeamFollowed = E_FollowedState.FollowedAttack;
                        }
                    }
                    else if (m_aSelf.Controller != null && m_aSelf.Controller.Move == false)
                    {
                        this.TeamStartFollowed(this.TeamLeader.Position);
                        return;
                    }
                }

                // Each leader skill extends the attack to 2000 ticks from now.
                m_nTeamLeaderActionTime = CTools.TickCount() + const_nTeamLeaderActionMaxTime;
            }
        }

        private void StopTeamLeaderAction()
        {
            this.CancelTeamTeamLeaderAction();
        }

        /// <summary>
        /// Ends the attack when its time runs out or the member is farther than
        /// m_nLeaderActionOpenFollowDis from the leader.
        /// </summary>
        private void UpdateTeamTeamLeaderAction()
        {
            if (TeamFollowed == E_FollowedState.FollowedAttack)
            {
                if (m_nTeamLeaderActionTime <= CTools.TickCount())
                {
                    this.CancelTeamTeamLeaderAction();
                    return;
                }

                // 超出跟随距离的状态
                if (this.TeamLeader != null &&
                    m_iMoudlePlay.World.Self != null &&
                    Vector3.Distance(m_iMoudlePlay.World.Self.Position, m_aTeamLeader.Position) > m_nLeaderActionOpenFollowDis)
                {
                    this.CancelTeamTeamLeaderAction();
                }
            }
        }

        /// <summary>
        /// Acts only while a leader exists and is not dead: stops the member's skill, turns
        /// auto-fight off, leaves E_AutoFight and returns to Followed.
        /// </summary>
        private void CancelTeamTeamLeaderAction()
        {
            if (m_iMoudlePlay != null && this.TeamLeader != null && this.TeamLeader.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                if (m_aSelf != null)
                {
                    m_aSelf.MechSkill.StopSkill();
                }

                if (m_iMoudlePlay != null)
                {
                    if (m_iMoudlePlay.LogicAutoFight != null)
                    {
                        m_iMoudlePlay.LogicAutoFight.FightAutoing = false;
                    }
                    if (m_iMoudlePlay != null)
                    {
                        m_iMoudlePlay.SyncAutoFightState();
                    }

                    m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
                    TeamFollowed = E_FollowedState.Followed;
                }
            }
        }

        /// <summary>
        /// Updates the pet on the team entry and notifies listeners only while in a team.
        /// </summary>
        private void RefreshChangePet(int nRoleSpriteID, int nPetModelID)
        {
            if (this.HaveTeam == true)
            {
                m_aMyTeamInfo.RefreshChangePet(nRoleSpriteID, nPetModelID);

                if (this.EventRefreshChangePet != null)
                {
                    this.EventRefreshChangePet(nRoleSpriteID);
                }
            }
        }

        public bool IsTeamFollowedState(E_FollowedState eTeamFollowed)
        {
            return this.TeamFollowed == eTeamFollowed ? true : false;
        }

        /// <summary>
        /// A transfer result of either value ends a map-change wait and re-enters following.
        /// </summary>
        private void UpdateTransferResult(bool bResult)
        {
            if (this.TeamFollowed == E_FollowedState.FollowedChangeMap)
            {
                this.TeamFollowed = E_FollowedState.Followed;
                this.IsFollowedSetter = true;
            }
        }

        /// <summary>
        /// 安静休战完成继续跟随
        /// </summary>
        private void OnResumeTeamFollow()
        {
            // Zeroing the recorded leader position makes the next IsRefreshTeamFollow report
            // movement; a refresh runs only once the world is loaded.
            this.m_v3LeaderPos = Vector3.zero;
            if (IsChangeMap() == true)
            {
                RefreshUnViewFollow();
            }
        }

        /// <summary>
        /// Drops the bound self sprite so the next IsFollowed read rebinds, and resumes following
        /// if a map change was pending.
        /// </summary>
        public void CheckTeamFollowed()
        {
            m_aSelf = null;
    
            if (HaveTeam == true && this.TeamFollowed == E_FollowedState.FollowedChangeMap)
            {              
                this.IsFollowedSetter = true;
                this.TeamFollowed = E_FollowedState.Followed;
            }
        }

        /// <summary>
        /// startFollow is true only for the first request after following begins; the flag is
        /// cleared once sent.
        /// </summary>
        private void SendTeamLeaderPos()
        {
            CRequestFollowInfoMsg645 msg = new CRequestFollowInfoMsg645();
            msg.startFollow = this.bFirstFollowed;
            
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);

            if (this.bFirstFollowed)
            {
                bFirstFollowed = false;
            }
        }

        private void RefreshUnViexFollowTime()
        {
            // Next slow refresh is m_nTeamFollowLongRangeTime ticks from now.
            this.m_nRefreshUnViexFollowTime = this.m_nTeamFollowLongRangeTime + CTools.TickCount();
        }

        private void HandleTeamLeaderPosMsg(SFollowInfoMsg646 msg)
        {
            // Without a team the follow state is left; when not following, the message is ignored.
            if (m_aMyTeamInfo == null)
            {
                this.IsFollowedSetter = false;
                return;
            }

            if (this.IsFollowed == false)
            {
                return;
            }

            // && binds tighter than ||, so this reads: cannot follow, or the leader is on another
            // map while World.IsInMirroring() is true. Either way the member waits a slow refresh
            // and stays Followed.
            if (msg.canFollow == false 
                || msg.mapId != m_iMoudlePlay.World.DatWorldTemplate.iId 
                && m_iMoudlePlay.World.IsInMirroring())
            {
                //此时也应该设定刷新跟随时间
                RefreshUnViexFollowTime();
                this.TeamFollowed = E_FollowedState.Followed;
                return;
            }

            if (msg.mapId == m_iMoudlePlay.World.DatWorldTemplate.iId)
            {
                Vector3 pos = Vector3.zero;
                // The server's x and y become the client's x and z.
                MapConfig.Instance.ToClient(new Vector3(msg.position.x, 0, msg.position.y),ref pos);
                // 如果不在一个观察范围内, 就寻路
                if (this.IsRefreshTeamFollow(pos) || (m_aSelf != null && Vector3.Distance(pos, m_aSelf.Position) > nFollowingDis))
                {
                    this.TeamStartFollowed(pos);
                }

                RefreshUnViexFollowTime();

                // Ends any map-change wait now that the leader is on this map.
                this.TeamFollowed = E_FollowedState.Followed;
            }
            else
            {                
                // A known other map stops the member, marks FollowedChangeMap and, after the
                // warning check, opens a 1000 loading whose end callback picks the next step; an
                // unknown map id is ignored.
                WorldData data = null;
                if (AData<WorldData>.Dict.TryGetValue(msg.mapId, out data) == true && m_aMyTeamInfo!=null)
                {
                    m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);
                    this.TeamFollowed = E_FollowedState.FollowedChangeMap;

                    UiOrganOpratingLogic.DelegateEndLoadCallback eventCallBack = delegate (bool bEndLoad)
                    {
                        // Following cancelled during loading: nothing more. Team gone: leave the
                        // follow state.
                        if (this.IsFollowed == false)
                        {
                            return;
                        }

                        if (m_aMyTeamInfo != null)
                        {
                            m_aMyTeamInfo.ClearLeaderPath();
                        }
                        else
                        {
                            this.IsFollowedSetter = false;
                            return;
                        }

                        // Loading completed: ask to transfer to the leader. Interrupted: go back
                        // to Followed and retry after a slow refresh.
                        if (bEndLoad == true)
                        {
                            TransferLeader();
                            return;
                        }

                        RefreshUnViexFollowTime();
                        this.IsFollowedSetter = true;
                        this.TeamFollowed = E_FollowedState.Followed;
                    };
                    //跳转地图确认
                    m_iMoudlePlay.DemontowerLogic.CheckWarning(data.iId, delegate ()
                    {
                        m_iMoudlePlay.DemontowerLogic.CheckShowTips(data.iId);
                        m_iMoudlePlay.UIMainWndTransmitButton.OpenLoading(1000, E_LoadType.Transmit, eventCallBack, false);
                    },false);
                }
            }
        }

        /// <summary>
        /// Asks the server to move this player to the leader with type 1, the same request a
        /// transfer confirm sends.
        /// </summary>
        private void TransferLeader()
        {
            if (m_aMyTeamInfo == null || m_aMyTeamInfo.leaderMember == null)
            {
                return;
            }

            CTransmitToAnotherOneMsg231 msg = new CTransmitToAnotherOneMsg231();
            msg.roleId = m_aMyTeamInfo.leaderMember.nSpriteID;
            msg.type = 1;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Sets or clears m_bTeamLeaderMapNoFollowed, which gates all follow work in Update; when
        /// entry is refused only non-leader followers are checked.
        /// </summary>
        private void HandleTeamLeaderEnterMap(STeamLeaderEnterMapMsg696 msg)
        {
            if (msg.canEnter)
            {
                m_bTeamLeaderMapNoFollowed = false;
                return;
            }

            if (this.SelfIsLeader() == false && this.IsFollowed)
            {
                // World types 99 and 5 block following only when the message's world is the
                // current one, each with its own notice.
                if (msg.worldType == 99 || msg.worldType == 5)
                {
                    if (m_iMoudlePlay.CurWorldId == msg.worldId)
                    {
                        if (m_iMoudlePlay != null)
                        {
                            if(msg.worldType == 99)
                            {
                                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094670), 0, true, false);
                            }
                            else if (msg.worldType == 5)
                            {
                                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90095880), 0, true, false);
                            }
                        }
                        m_bTeamLeaderMapNoFollowed = true;
                        return;
                    }
                }

                // World type 2 needs the dungeon list function open.
                if (msg.worldType == 2 && !m_iMoudlePlay.IsOpenFunction((E_UIForType.UI_DungeonList)))
                {
                    m_iMoudlePlay.ShowNotice(90097501, 0);
                    m_bTeamLeaderMapNoFollowed = true;
                    return;
                }

                WorldData _dentinationMapData = null;

                // A level below the destination's nNeedLevel blocks following; a world id with no
                // data passes.
                if (AData<WorldData>.Dict.TryGetValue(msg.worldId, out _dentinationMapData) == true)
                {
                    if (_dentinationMapData != null)
                    {
                        if (!m_iMoudlePlay.RoleInfo.ComparisonLevel(_dentinationMapData.nNeedLevel))
                        {
                            m_iMoudlePlay.ShowNotice(90097501, 0);
                            m_bTeamLeaderMapNoFollowed = true;
                            return;
                        }
                    }
                }

                m_bTeamLeaderMapNoFollowed = false;
            }
        }

        /// <summary>
        /// 更新进入护送玩法状态
        /// </summary>
        /// <param name="msg">S update team dart state message.</param>
        private void HandleSUpdateTeamDartStateMsg(SUpdateTeamDartStateMsg1453 msg)
        {
            // Escort state changes raise both the info-update and team-change events; outside a
            // team nothing happens.
            if (m_aMyTeamInfo != null)
            {
                m_aMyTeamInfo.UpdateEscortState(msg.result);
                if (this.EventTeamInfoUpdate != null)
                {
                    this.EventTeamInfoUpdate(m_aMyTeamInfo);
                }

                if (EventTeamChange != null)
                {
                    this.EventTeamChange(m_aMyTeamInfo);
                }
            }
        }

        /// <summary>
        /// 设置队长
        /// </summary>
        private void SetTeamLeader()
        {
            // Null if the leader's sprite is not in this world or is not a CRoamSprite.
            if (m_aMyTeamInfo == null || m_aMyTeamInfo.leaderMember == null)
            {
                return;
            }
            int nCaptainId = m_aMyTeamInfo.leaderMember.nSpriteID;

            this.TeamLeader = m_iMoudlePlay.World.GetSprite(nCaptainId) as CRoamSprite;
        }

        private void RefreshLeader()
        {
            // Samples the leader at most once per 300 ticks, and only when the leader has moved.
            if (this.IsFollowed == false)
            {
                return;
            }
            if (this.nRefreshLeaderPosTime > CTools.TickCount())
            {
                return;
            }

            if (this.TeamLeader == null)
            {
                SetTeamLeader();
            }

            if (this.TeamLeader != null && m_aSelf != null)
            {
                // An uncontrollable leader is not sampled.
                if (this.TeamLeader.MechStatus != null &&  this.TeamLeader.MechStatus.IsInUnControllableState() == true)
                {
                    return;
                }

                // 是否是同一个场景
                Vector3 v3TeamLeader = new Vector3(TeamLeader.Position.x, 0, TeamLeader.Position.z);
                Vector3 v3Self = new Vector3(m_aSelf.Position.x, 0, m_aSelf.Position.z);
                // Horizontal distance within the world's view range keeps the leader; beyond it
                // the cached leader is dropped so RefreshUnViewFollow asks the server.
                if (Mathf.Abs(Vector3.Distance(v3TeamLeader, v3Self)) < m_iMoudlePlay.World.DatWorldTemplate.nWorldView)
                {
                    if (this.IsRefreshTeamFollow( this.TeamLeader.Position))
                    {
                        DelegateSpriteMove(this.TeamLeader.Position);
                        // The wait is set only after a sample, so an unmoved leader is checked
                        // again next frame.
                        this.nRefreshLeaderPosTime = CTools.TickCount() + const_nRefreshLeaderTiem;
                        return;
                    }
                }
                else
                {
                    this.TeamLeader = null;
                }
            }
        }

        /// <summary>
        /// True once the world is loaded; while loading it also pushes the slow refresh out by 5000
        /// ticks.
        /// </summary>
        private bool  IsChangeMap()
        {
            if ( iMoudlePlay!=null && 
                 iMoudlePlay.World!=null)
            {
                if( iMoudlePlay.World.IsWorldLoaded==false)
                {
                    this.RefreshUnViexFollowTime();
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 跟随逻辑睡一下
        /// </summary>
        private void RefreshUnViewFollow()
        {
            // No effect until the world is loaded and a self sprite is bound.
            if (IsChangeMap() == false)
            {
                return;
            }

            if ( m_aSelf == null)
            {
                return;
            }

            // A leader, or a player outside a team, cancels following instead.
            if (this.InTeam() == true && this.SelfIsLeader() == false)
            {
                CWorldPlay aWorld = iMoudlePlay.World;

                if (this.TeamLeader == null)
                {
                    int nPlayerId = m_aMyTeamInfo.leaderMember.nSpriteID;
                    this.TeamLeader = aWorld.GetSprite(nPlayerId) as CRoamSprite;
                }

                // Leader not in this world: clear the path, ask the server for the leader's
                // position and wait in FollowedChangeMap, which UpdateTeamFollow ignores until a
                // reply sets Followed.
                if (this.TeamLeader == null)
                {//向服务端请求获取队长视野外状态
                    m_aMyTeamInfo.ltLeaderPath.Clear();
                    this.SendTeamLeaderPos();
                    
                    this.TeamFollowed = E_FollowedState.FollowedChangeMap;
                    
                    return;
                }

                if (m_aMyTeamInfo.leaderMember != null)
                {
                    this.TeamFollowed = E_FollowedState.Followed;

                    if (this.RefreshSelfMove() == true)
                    {
                        // After a move starts the next refresh is 300 ticks away instead of 5000.
                        this.m_nRefreshUnViexFollowTime = const_nRefreshLeaderTiem + CTools.TickCount();
                    }
                }
            }
            else
            {
                this.CancelFollowCaptain();
            }
        }

        /// <summary>
        /// Height is ignored. A move of 1 or more records the new position and returns true; a
        /// smaller move is recorded only if the leader has stopped. Example: recorded (0,0,0) and
        /// new (0.5,3,0.5) are about 0.71 apart, so false.
        /// </summary>
        private bool IsRefreshTeamFollow(Vector3 v3Target)
        {
            m_v3LeaderPos.y = 0;
            v3Target.y = 0;
            // 队长的行走距离已经超出误差
            if (Vector3.Distance(m_v3LeaderPos, v3Target) >= 1f)
            {
                m_v3LeaderPos = v3Target;
                return true;
            }

            if (TeamLeader != null && TeamLeader.Controller != null && TeamLeader.Controller.Move == false)
            {
                m_v3LeaderPos = v3Target;
            }

            return false;
        }

        /// <summary>
        /// Runs only in Followed, outside the attack and player-control states, and once the
        /// refresh time has passed.
        /// </summary>
        private void UpdateTeamFollow()
        {
            if (this.TeamFollowed == E_FollowedState.Followed)
            {
                if (this.IsSelfState() == false)
                {
                    return;
                }

                if (m_nRefreshUnViexFollowTime > CTools.TickCount())
                {
                    return;
                }
                this.RefreshUnViewFollow();
            }
        }

        private bool IsSelfState()
        {
            if (m_iMoudlePlay.World.Self != null
                && this.TeamFollowed != E_FollowedState.FollowedAttack
                && this.TeamFollowed != E_FollowedState.FollowedPlayerControls)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Player control while following switches to FollowedPlayerControls and enters the
        /// leader-action state; releasing returns to Followed, or to None when not following, and
        /// leaves that state.
        /// </summary>
        public void SetUpFollowPlayControl(bool bControl)
        {
            if (bControl == true && this.IsFollowed == true)
            {
                this.TeamFollowed = E_FollowedState.FollowedPlayerControls;
                m_iMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction);
                return;
            }

            if (bControl == false && this.IsFollowed == true)
            {
                this.TeamFollowed = E_FollowedState.Followed;
            }
            else
            {
                this.TeamFollowed = CLogicTeam.E_FollowedState.None;
            }

            m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction);
        }
    }
}
