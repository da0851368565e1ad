/*
 * Drives one sprite to follow a target sprite. It resolves the target in the world, records the
 * target's recent positions, and sends find-path controls to the self controller, aiming either at
 * a recorded point or at an offset point beside the target. FollowCaptain switches following on,
 * hooks world and controller events and tries a move at once. Update then refreshes the leader
 * path, runs the periodic re-follow and checks the leader-action timeout. When the target uses a
 * skill nearby, the follower stops and fights automatically for a limited time. A server
 * leader-position message either paths toward the point on this map or opens a loading screen and
 * requests a transfer to the target's map.
 */
namespace RENLABEX.Game
{
	using UnityEngine;
	using RENLABEX.Data;
	using System;
	using System.Collections.Generic;
	using RENLABEX.Ui;
	using RENLABEX.Net;
	using LiteExtra;
	using message;

	/// <summary>
	/// Combines an on/off flag (IsFollowedSetter) with a state (FollowedState). Update does nothing
	/// while the state is None.
	/// </summary>
	public class FollowModel
    {
        private CRoamSprite m_aFollowTarget;
        private CRoamSprite m_aSelf;
        private E_FollowedState m_eTeamFollowed;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// This follower's place in the queue, used as an index into ltLeaderPath. A value of 0 or
        /// less makes RefreshSelfMove do nothing.
        /// </summary>
        private int nSelfIndex;
        private int m_nFollowTargetSpriteId;
        private CSprite.ESpriteType m_eFollowTargetSpriteType;

        public int m_nSelfSpriteId;
		public DelegateFollowStatesChange EventFollowStatesChange;
		private bool m_bIsFollowedSetter;
        /// <summary>
        /// Recent target points, newest first, trimmed to nSelfIndex + 1 entries. The entry at
        /// nSelfIndex is the point this follower heads for. Example: with nSelfIndex 2 the list
        /// holds at most three points, and the follower aims at the oldest of them.
        /// </summary>
        public List<Vector3> ltLeaderPath = new List<Vector3>();

        /// <summary>
        /// When true, the offset is added along world x/z and y is 0. When false, the offset is
        /// turned by the target's facing and y follows the target. The constructor overwrites this
        /// initial value.
        /// </summary>
        public bool FollowOffsetIsWorld = true;
        public Vector2 FollowOffset{ get; set; }

        /// <summary>
        /// Last point sent by RefreshSelfMove. It is compared with the next path point so that a
        /// running path to the same point is not sent again.
        /// </summary>
        private Vector3 m_v3Target = Vector3.zero;
        /// <summary>
        /// Set by HandleTeamLeaderEnterMap. While it is set, Update returns at once.
        /// </summary>
        private bool m_bTeamLeaderMapNoFollowed =false;
        private float nFollowingDis = 1.0f;
        /// <summary>
        /// Path parameter object used by RefreshSelfMove. It is created once and then retargeted.
        /// </summary>
        private CCPFindPath m_aTeamFollowedPath;
        /// <summary>
        /// True after RefreshSelfMove has sent a path. It is cleared when following turns on, when
        /// the self controller has stopped moving, or by TeamFollowedFindPathEnd.
        /// </summary>
        private bool m_bTeamFollowedPath;
        /// <summary>
        /// Separate path parameter object used by TeamStartFollowed.
        /// </summary>
        private CSPFindPath m_aSTeamFollowedPath;
        /// <summary>
        /// Last leader point accepted by IsRefreshTeamFollow. OnResumeTeamFollow zeroes it so that
        /// the next point counts as new.
        /// </summary>
        private Vector3 m_v3LeaderPos = Vector3.zero;
        /// <summary>
        /// Tick count at which the leader-action (auto-fight) phase ends. Each skill the target
        /// uses pushes it 2000 ticks ahead.
        /// </summary>
        private int m_nTeamLeaderActionTime;
        private const int const_nTeamLeaderActionMaxTime = 2000;
        /// <summary>
        /// Tick count after which UpdateTeamFollow runs RefreshUnViewFollow again. It is set 100
        /// ticks ahead during an escort and m_nTeamFollowLongRangeTime ahead otherwise.
        /// </summary>
        private int m_nRefreshUnViexFollowTime;
        /// <summary>
        /// Throttle for RefreshLeader. It is set 10 ticks ahead after a leader point is recorded
        /// and 500 ticks ahead after an out-of-view target is dropped.
        /// </summary>
        private int nRefreshLeaderPosTime;
        private const int const_nRefreshLeaderTiem = 10;
        private const int const_nMoreDistanceRefreshTargetTime = 500;
        private int m_nTeamFollowLongRangeTime = 5000;
        /// <summary>
        /// The leader-action phase ends early once self is farther than this from the follow point.
        /// </summary>
        private int m_nLeaderActionOpenFollowDis = 10;

        /// <summary>
        /// Looks up the following sprite by id and caches it. The lookup is retried on each access
        /// while the result is null. CheckTeamFollowed clears the cache so that a fresh sprite
        /// instance is found after a reload.
        /// </summary>
        private CRoamSprite aSelf
        {
            get
            {
                if (m_aSelf == null && m_iMoudlePlay.World != null)
                {
                    m_aSelf = m_iMoudlePlay.World.GetSprite(m_nSelfSpriteId) as CRoamSprite;
                }
                return m_aSelf;
            }
        }

        /// <summary>
        /// Writes of the current value are ignored. When the old state is None and the world's Self
        /// has a status mechanism, the setter also clears m_bTeamLeaderMapNoFollowed before storing
        /// the new state.
        /// </summary>
        private E_FollowedState FollowedState
        {
            get { return m_eTeamFollowed; }
            set
            {
                if (m_eTeamFollowed == value) return;
                if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechStatus != null)
                {
                    switch (m_eTeamFollowed)
                    {
                        case E_FollowedState.None:
						{
                            m_bTeamLeaderMapNoFollowed = false;
                            break;
                        }
                    }
                }
                m_eTeamFollowed = value;
            }
        }

        /// <summary>
        /// Changing the target first ends any leader-action phase while the old target is still
        /// set. It then moves the skill-use subscription from the old target to the new one, so
        /// TeamLeaderAction only hears the current target.
        /// </summary>
        public CRoamSprite FollowTarget
        {
            get { return m_aFollowTarget; }
            set
            {
                if (m_aFollowTarget == value) return;
                if (m_aFollowTarget != null)
                {
                    StopTeamLeaderAction();
                    m_aFollowTarget.MechSkill.EventUseSkill -= TeamLeaderAction;
                }
                m_aFollowTarget = value;
                if (m_aFollowTarget != null)
                {
                    m_aFollowTarget.MechSkill.EventUseSkill += TeamLeaderAction;
                }
            }
        }

        /// <summary>
        /// Computes the follow point from the target's position and an offset, and needs
        /// FollowTarget to be set. In world mode the offset's x and y are added to the target's x
        /// and z. Example: a target at (10, 3, 4) with offset (1, -2) gives (11, 0, 2). Otherwise
        /// CTools.GetTransVector places the offset around the target's x/z, using 360 minus the
        /// target's y rotation, in radians.
        /// </summary>
        public Vector3 GetFollowTargetPosition (Vector2 offset)
        {

            if (FollowOffsetIsWorld)
            {
                return new Vector3(m_aFollowTarget.Position.x + offset.x, 0, m_aFollowTarget.Position.z + offset.y);
            }

            float angle = (360 - FollowTarget.WorldEularAngle.y) * Mathf.Deg2Rad;

            Vector2 v2Pos = CTools.GetTransVector(Vector2.zero, offset, new Vector2(m_aFollowTarget.Position.x, m_aFollowTarget.Position.z), angle); 

            return new Vector3(v2Pos.x, FollowTarget.Position.y, v2Pos.y);

        }

        /// <summary>
        /// Same computation, using the FollowOffset property as the offset.
        /// </summary>
        public Vector3 GetFollowTargetPosition()
        {
            if (FollowOffsetIsWorld)
            {
                return new Vector3(m_aFollowTarget.Position.x + FollowOffset.x, 0, m_aFollowTarget.Position.z + FollowOffset.y);
            }

            float angle = (360 - FollowTarget.WorldEularAngle.y) * Mathf.Deg2Rad;

            Vector2 v2Pos = CTools.GetTransVector(Vector2.zero, FollowOffset, new Vector2(m_aFollowTarget.Position.x, m_aFollowTarget.Position.z), angle);

            return new Vector3(v2Pos.x, FollowTarget.Position.y, v2Pos.y);
        }

        /// <summary>
        /// Main switch for following, and only a real change has effects. Either way it needs aSelf
        /// to resolve. Turning it on enters the follow secondary status and clears the path flag.
        /// Turning it off leaves that status, and also the finding-path status in the attack phase,
        /// resets the state to None and drops the target. Listeners are told the new value before
        /// the field changes, so the getter still returns the old value during the event.
        /// </summary>
        private bool IsFollowedSetter
        {
            get { return m_bIsFollowedSetter; }
            set
            {
                if (value != m_bIsFollowedSetter)
                {
                    if (value)
                    {
						aSelf.MechStatus.ChangeSecondaryState(GetSpriteSecondaryStatusType());
                        m_bTeamFollowedPath = false;
                    }
                    else
                    {
                        aSelf.MechStatus.LeaveSecondaryState(GetSpriteSecondaryStatusType());
                        if (FollowedState == E_FollowedState.FollowedAttack)
                        {
                            aSelf.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath);
                        }
                        FollowedState = E_FollowedState.None;
                        FollowTarget = null;
                    }
					if (EventFollowStatesChange != null)
					{
						EventFollowStatesChange(value);
					}
					m_bIsFollowedSetter = value;
                }
            }
        }

		public delegate void DelegateFollowStatesChange(bool isFollowed);

        /// <summary>
        /// Takes the play module from CGameMaster and subscribes to the world's transfer result, so
        /// the world must exist at construction. Release removes that subscription.
        /// </summary>
        public FollowModel(int nSelfSpriteId, int nFollowFargetSpriteId, CSprite.ESpriteType eSpriteType, int _nSelfIndex, Vector2 followOffset, bool isWorld = false)
        {
            m_nSelfSpriteId = nSelfSpriteId;
            m_nFollowTargetSpriteId = nFollowFargetSpriteId;
            m_eFollowTargetSpriteType = eSpriteType;
            nSelfIndex = _nSelfIndex;
            m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
            m_iMoudlePlay.World.EventTransferResult += UpdateTransferResult;
            FollowOffset = followOffset;
            FollowOffsetIsWorld = isWorld;
        }

		/// <summary>
		/// DartCar targets use the dart-car-follow secondary status. Every other type uses E_None.
		/// </summary>
		private CSpriteStatusMechanism.T_SpriteSecondaryStatus GetSpriteSecondaryStatusType()
		{
			if (m_eFollowTargetSpriteType == CSprite.ESpriteType.DartCar)
			{
				return CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_DartCarFollow;
			}
			return CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_None;
		}

        public void Release()
        {
            m_iMoudlePlay.World.EventTransferResult -= UpdateTransferResult;
        }

        /// <summary>
        /// Does nothing while following is suspended for the leader's map, while the state is None,
        /// or while self is missing or uncontrollable. Otherwise it refreshes the leader path, runs
        /// the periodic re-follow and checks the leader-action timeout, in that order.
        /// </summary>
        public void Update(float fDeltaTime)
        {
            if (m_bTeamLeaderMapNoFollowed) return;
            if (FollowedState == E_FollowedState.None)return;
            if (aSelf == null || aSelf.MechStatus == null || aSelf.MechStatus.IsInUnControllableState()) return;
            RefreshLeader();
            UpdateTeamFollow();
            UpdateTeamTeamLeaderAction();
        }

		private void DelegateSpriteMove(Vector3 vAim)
        {
            ltLeaderPath.Insert(0, vAim);
            if (nSelfIndex + 1< ltLeaderPath.Count)
            {
                ltLeaderPath.RemoveRange(((nSelfIndex + 1)), (ltLeaderPath.Count - (nSelfIndex + 1)));
            }
        }
        
        public float FollowingDistance
        {
            get
            {
                return nFollowingDis;
            }
            set
            {
                nFollowingDis = value;
            }
        }

        /// <summary>
        /// Chooses a point and sends a find-path control, returning true only when a control was
        /// sent. If no point is recorded at nSelfIndex, it uses the offset point beside the target,
        /// and only when that point is farther than FollowingDistance. Otherwise it uses the
        /// recorded point, but skips it when a path to nearly the same point is already running.
        /// </summary>
        public bool RefreshSelfMove()
        {
            if (aSelf == null || FollowTarget == null) return false;
            if (nSelfIndex <= 0) return false;
            
            if (ltLeaderPath.Count <= 0 || nSelfIndex >= ltLeaderPath.Count)
            {
                if (Vector3.Distance(aSelf.Position, GetFollowTargetPosition()) > FollowingDistance)
                {
                    m_v3Target = GetFollowTargetPosition();
                }
                else
                {
                    return false;
                }
            }
            else
            {
                Vector3 vTarget = ltLeaderPath[nSelfIndex];
                if (aSelf.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath) && CTools.IsNearVector(m_v3Target, vTarget))
                {
                    return false;
                }
                m_v3Target = vTarget;
            }

            // Without a running follow path, a point within FollowingDistance is skipped. With
            // one, a self controller that has stopped moving ends the path state and resets the
            // target instead of sending the path again.
            if (!m_bTeamFollowedPath)
            {
                if (Vector3.Distance(m_v3Target, aSelf.Position) <= FollowingDistance)
                {
                    return false;
                }
            }
            else if (!m_iMoudlePlay.World.SelfController.Move)
            {
                m_bTeamFollowedPath = false;
                m_v3Target = Vector3.zero;
                return false;
            }
			
            
            if (m_aTeamFollowedPath == null)
            {
                m_aTeamFollowedPath = new CCPFindPath(0, E_FindPathLevel.User, m_v3Target);
            }
            else
            {
                m_aTeamFollowedPath.V3CP = m_v3Target;
            }
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aTeamFollowedPath);
            m_bTeamFollowedPath = true;
			return true;
        }

        /// <summary>
        /// Paths toward a point for position messages and leader skills. It does not set
        /// m_bTeamFollowedPath, so RefreshSelfMove's checks are unaffected.
        /// </summary>
        private void TeamStartFollowed(Vector3 v3Target)
        {
            if (m_aSTeamFollowedPath == null)
            {
                m_aSTeamFollowedPath = new CSPFindPath(0, E_FindPathLevel.User, v3Target);
            }
            else
            {
                m_aSTeamFollowedPath.V3SP = v3Target;
            }

            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aSTeamFollowedPath);
        }

        /// <summary>
        /// One-shot handler that removes itself from EventFindPathEnd and clears the path flag,
        /// whatever the outcome.
        /// </summary>
        private void TeamFollowedFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            m_iMoudlePlay.World.SelfController.EventFindPathEnd -= TeamFollowedFindPathEnd;
            m_bTeamFollowedPath = false;
        }

        /// <summary>
        /// When the target sprite leaves the world while self holds the follow secondary status,
        /// cancels as a map change. The target is dropped, but following stays on and the event
        /// hooks remain.
        /// </summary>
        private void OnRemoveCaptainSprite(CSprite aSprite)
        {
            if (aSprite != null && aSprite.SpriteId == m_nFollowTargetSpriteId && m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(GetSpriteSecondaryStatusType()))
            {
                _CancelFollowCaptain(true);
            }
        }

        /// <summary>
        /// The hooks made here are removed only by a full cancel, not by a map-change cancel.
        /// </summary>
        private void _FollowCaptain()
        {
            if (m_iMoudlePlay.World.SelfController != null)
            {
                m_iMoudlePlay.World.SelfController.EventResumeTeamFollow += OnResumeTeamFollow;
            }
            m_iMoudlePlay.World.EventOnRemoveSprite += OnRemoveCaptainSprite;
        }

        /// <summary>
        /// Does nothing unless following is on or a map change is pending. A pending map change
        /// closes the loading screen first. A map-change cancel stops after dropping the target. A
        /// full cancel also unhooks the events, turns following off, which resets the state to
        /// None, and stops self.
        /// </summary>
        public void _CancelFollowCaptain(bool bChangeMap = false)
        {
            if ((!IsFollowedSetter && FollowedState != E_FollowedState.FollowedChangeMap)) return;
            if (FollowedState == E_FollowedState.FollowedChangeMap)
            {
                m_iMoudlePlay.UIMainWndTransmitButton.LoadingEnd(false);
            }
            FollowTarget = null;
            if (bChangeMap) return;
            if (m_iMoudlePlay.World.SelfController != null)
            {
                m_iMoudlePlay.World.SelfController.EventResumeTeamFollow -= OnResumeTeamFollow;
            }
            m_iMoudlePlay.World.EventOnRemoveSprite -= OnRemoveCaptainSprite;
            IsFollowedSetter = false;
            if (m_aSelf != null)
            {
                m_aSelf.Stop();
            }
        }

        /// <summary>
        /// Ignored when following is already on. The flag is set before the state so that the
        /// secondary status is entered first. The events are hooked before the first refresh runs.
        /// </summary>
        public void FollowCaptain()
        {
            if (IsFollowedSetter) return;
            IsFollowedSetter = true;
            FollowedState = E_FollowedState.Followed;
            _FollowCaptain();
            RefreshUnViewFollow();
        }

        /// <summary>
        /// Runs when the target uses a skill, and first resolves the target if it is missing.
        /// Outside the attack phase, self stops, turns on auto-fight and enters FollowedAttack when
        /// the follow point is within 5, or within 10 while self's controller is not moving.
        /// Farther away with a stopped controller, self paths toward the point and returns without
        /// setting the timer. Example: at distance 7 while moving, only the deadline is pushed.
        /// </summary>
        private void TeamLeaderAction(int nSKillId)
        {
            // 设置队长日
            if (FollowTarget == null)
            {
                SetTeamLeader();
            }

            if (aSelf != null && FollowTarget != null)
            {
                float fDis = Vector3.Distance(aSelf.Position, GetFollowTargetPosition());
                if (FollowedState != E_FollowedState.FollowedAttack)
                {
                    if ((fDis <= 5) || (fDis <= 10 && aSelf.Controller != null && !aSelf.Controller.Move))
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
                            FollowedState = E_FollowedState.FollowedAttack;
                        }
                    }
                    else if (aSelf.Controller != null && !aSelf.Controller.Move)
                    {
                        TeamStartFollowed(GetFollowTargetPosition());
                        return;
                    }
                }
                m_nTeamLeaderActionTime = CTools.TickCount() + const_nTeamLeaderActionMaxTime;
            }
        }

        /// <summary>
        /// Acts only in the attack phase.
        /// </summary>
        private void StopTeamLeaderAction()
        {
            if (FollowedState != E_FollowedState.FollowedAttack) return;
            CancelTeamTeamLeaderAction();
        }

        /// <summary>
        /// Ends the attack phase when its deadline has passed or when self has drifted more than
        /// m_nLeaderActionOpenFollowDis from the follow point.
        /// </summary>
        private void UpdateTeamTeamLeaderAction()
        {
            if (FollowedState == E_FollowedState.FollowedAttack)
            {
                if (m_nTeamLeaderActionTime <= CTools.TickCount())
                {
                    CancelTeamTeamLeaderAction();
                    return;
                }
                else
                {
                    if (FollowTarget != null && m_iMoudlePlay.World.Self != null)
                    {
                        if (Vector3.Distance(m_iMoudlePlay.World.Self.Position, GetFollowTargetPosition()) > m_nLeaderActionOpenFollowDis)
                        {
                            CancelTeamTeamLeaderAction();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops self's skill, turns auto-fight off and syncs it, leaves the auto-fight status and
        /// returns to Followed. This happens only while the target exists and is not dead;
        /// otherwise the state is left as it is.
        /// </summary>
        private void CancelTeamTeamLeaderAction()
        {
            if (m_iMoudlePlay != null && FollowTarget != null && FollowTarget.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                if (aSelf != null)
                {
                    aSelf.MechSkill.StopSkill();
                }

                if (m_iMoudlePlay.LogicAutoFight != null)
                {
                    m_iMoudlePlay.LogicAutoFight.FightAutoing = false;
                }

                if (m_iMoudlePlay != null)
                {
                    m_iMoudlePlay.SyncAutoFightState();
                }
				m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
                FollowedState = E_FollowedState.Followed;
            }
        }

        /// <summary>
        /// After any transfer result, a pending map change resumes following by setting the state
        /// to Followed and the flag on. The value of bResult is not checked.
        /// </summary>
        private void UpdateTransferResult(bool bResult)
        {
            if (FollowedState == E_FollowedState.FollowedChangeMap)
            {
                FollowedState = E_FollowedState.Followed;
                IsFollowedSetter = true;
            }
        }

        public bool IsFollowedState(E_FollowedState eTeamFollowed)
        {
            return FollowedState == eTeamFollowed;
        }

        /// <summary>
        /// Forgets the last leader point so that the next one counts as new, then refreshes at once
        /// if the world is loaded.
        /// </summary>
        private void OnResumeTeamFollow()
        {
            m_v3LeaderPos = Vector3.zero;
            if (IsChangeMap())
            {
                RefreshUnViewFollow();
            }
        }

        /// <summary>
        /// Clears the cached self sprite so it is looked up again, and resumes a pending map
        /// change.
        /// </summary>
        public void CheckTeamFollowed()
        {
            m_aSelf = null;
            if (FollowedState == E_FollowedState.FollowedChangeMap)
            {
                IsFollowedSetter = true;
                FollowedState = E_FollowedState.Followed;
            }
        }

        private void SendTeamLeaderPos()
        {
            CRequestFollowInfoMsg645 msg = new CRequestFollowInfoMsg645();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Only DartCar targets start a lookup, through the union escort logic. The other listed
        /// types do nothing.
        /// </summary>
        private void RequestTargetPosBySpriteType(CSprite.ESpriteType eSpriteType)
        {
            switch (eSpriteType)
            {
                case CSprite.ESpriteType.Monster:
                case CSprite.ESpriteType.PlayerSelf:
                case CSprite.ESpriteType.Robot:
                    break;
                case CSprite.ESpriteType.DartCar:
                    {
                        m_iMoudlePlay.LogicUnion.UnionEscort.FindDartCar();
                        break;
                    }
            }
        }

        private void RefreshUnViexFollowTime()
        {
            if (m_iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                m_nRefreshUnViexFollowTime = 100 + CTools.TickCount();
                return;
            }
            m_nRefreshUnViexFollowTime = m_nTeamFollowLongRangeTime + CTools.TickCount();
        }

        /// <summary>
        /// Ignored while following is off. For the current world, the point is flattened to y 0 and
        /// pathed to when it is a new leader point or farther than FollowingDistance from self. The
        /// re-follow timer is then reset and the state set to Followed. For another world listed in
        /// WorldData.Dict, self stops, the state becomes FollowedChangeMap and a loading screen
        /// opens. Worlds not in the dictionary are ignored.
        /// </summary>
        public void HandleTeamLeaderPosMsg(int nWorldId, Vector3 v3TargetPos)
        {
            if (!IsFollowedSetter)
            {
                IsFollowedSetter = false;
                return;
            }
            Vector3 vTargetPos;
            if (nWorldId == m_iMoudlePlay.World.DatWorldTemplate.iId)
            {
                vTargetPos = new Vector3(v3TargetPos.x, 0, v3TargetPos.z);
                if (IsRefreshTeamFollow(vTargetPos) || aSelf != null && Vector3.Distance(vTargetPos, aSelf.Position) > FollowingDistance)
                {
                    TeamStartFollowed(vTargetPos);
                }
                RefreshUnViexFollowTime();
                FollowedState = E_FollowedState.Followed;
            }
            else
            {
                WorldData aWorldData;
                if (WorldData.Dict.TryGetValue(nWorldId, out aWorldData))
                {
                    m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);
                    FollowedState = E_FollowedState.FollowedChangeMap;
                    // Runs when loading ends and does nothing if following was turned off in the
                    // meantime. It clears the recorded path. When bEndLoad is true, it asks the
                    // server for a transfer, using self's own id for DartCar targets and the
                    // target's id otherwise. Otherwise it resumes following on the current map.
                    UiOrganOpratingLogic.DelegateEndLoadCallback UIHide = delegate(bool bEndLoad)
                    {
                        if (!IsFollowedSetter)
                        {
                            return;
                        }
                        if (ltLeaderPath != null)
                        {
                            ltLeaderPath.Clear();
                        }
                        else
                        {
                            IsFollowedSetter = false;
                            return;
                        }
                        if (bEndLoad)
                        {
                            CTransmitToAnotherOneMsg231 msg = new CTransmitToAnotherOneMsg231();
                            if (m_eFollowTargetSpriteType == CSprite.ESpriteType.DartCar)
                            {
                                msg.roleId = m_nSelfSpriteId;
                            }
                            else
                            {
                                msg.roleId = m_nFollowTargetSpriteId;
                            }
                            msg.type = 1;
                            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
                        }
                        else
                        {
                            RefreshUnViexFollowTime();
                            IsFollowedSetter = true;
                            FollowedState = E_FollowedState.Followed;
                        }

                    };
                    m_iMoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, UIHide, false);
                }
            }
        }

        /// <summary>
        /// Skipped when self is the target or following is off, and needs aSelf to resolve. If the
        /// leader enters world type 99 or 5 and that world is the current one, a notice is shown
        /// and following is suspended. Every other message lifts the suspension.
        /// </summary>
        public void HandleTeamLeaderEnterMap(STeamLeaderEnterMapMsg696 msg)
        {
            if (aSelf.SpriteId == m_nFollowTargetSpriteId || !IsFollowedSetter) return;
            if (msg.worldType == 99 || msg.worldType == 5)
            {
                if (m_iMoudlePlay.CurWorldId == msg.worldId)
                {
                    if (m_iMoudlePlay != null)
                    {
                        if (msg.worldType == 99)
                        {
                            m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094670));
                        }
                        else if (msg.worldType == 5)
                        {
                            m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90095880));
                        }
                    }
                    m_bTeamLeaderMapNoFollowed = true;
                    return;
                }
            }
            m_bTeamLeaderMapNoFollowed = false;
        }

        /// <summary>
        /// Resolves the target by id, and an id of 0 leaves it unchanged. The result is null when
        /// the sprite is absent or is not a CRoamSprite.
        /// </summary>
        private void SetTeamLeader()
        {
            if (m_nFollowTargetSpriteId == 0)
            {
                return;
            }
            int nFollowTargetSpriteId = m_nFollowTargetSpriteId;
            FollowTarget = m_iMoudlePlay.World.GetSprite(nFollowTargetSpriteId) as CRoamSprite;
        }

        /// <summary>
        /// Throttled by nRefreshLeaderPosTime. When the follow point lies within the world's view
        /// distance of self on the x/z plane, a new point is recorded into ltLeaderPath and the
        /// next check comes 10 ticks later. Out of view, the target is dropped and the next check
        /// waits 500 ticks.
        /// </summary>
        private void RefreshLeader()
        {
            if (!IsFollowedSetter || nRefreshLeaderPosTime > CTools.TickCount()) return;
            if (FollowTarget == null)
            {
                SetTeamLeader();
            }
            if (FollowTarget != null && aSelf != null)
            {
                Vector3 v3 = new Vector3(GetFollowTargetPosition().x, 0, GetFollowTargetPosition().z);
                Vector3 v4 = new Vector3(aSelf.Position.x, 0, aSelf.Position.z);
                if (Mathf.Abs(Vector3.Distance(v3, v4)) < m_iMoudlePlay.World.DatWorldTemplate.nWorldView)
                {
                    if (IsRefreshTeamFollow(GetFollowTargetPosition()))
                    {
                        DelegateSpriteMove(GetFollowTargetPosition());
                        nRefreshLeaderPosTime = CTools.TickCount() + const_nRefreshLeaderTiem;
                    }
                }
                else
                {
                    FollowTarget = null;
                    nRefreshLeaderPosTime = CTools.TickCount() + const_nMoreDistanceRefreshTargetTime;
                }
            }
        }

        /// <summary>
        /// Returns true only when the world exists and is loaded. An unloaded world also pushes the
        /// re-follow timer back.
        /// </summary>
        private bool IsChangeMap()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                if (!m_iMoudlePlay.World.IsWorldLoaded)
                {
                    RefreshUnViexFollowTime();
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs only when the world is loaded and self is not the target. If the target can't be
        /// found, the path is cleared, a lookup is requested for its type and the state becomes
        /// FollowedChangeMap until a transfer or a resume restores Followed. Otherwise self moves
        /// toward the target and the state is set to Followed.
        /// </summary>
        private void RefreshUnViewFollow()
        {
            if (IsChangeMap() && aSelf != null && aSelf.SpriteId != m_nFollowTargetSpriteId)
            {
                CWorldPlay aWorld = m_iMoudlePlay.World;
                if (FollowTarget == null)
                {
                    int spriteId = m_nFollowTargetSpriteId;
                    FollowTarget = aWorld.GetSprite(spriteId) as CRoamSprite;
                }
                if (FollowTarget == null)
                {
                    ltLeaderPath.Clear();
                    RequestTargetPosBySpriteType(m_eFollowTargetSpriteType);
                    FollowedState = E_FollowedState.FollowedChangeMap;
                    return;
                }
                RefreshSelfMove();
                FollowedState = E_FollowedState.Followed;
            }
        }

        /// <summary>
        /// Reports whether v3Target counts as a new leader point, and stores it if so. A point
        /// within 0.1 of the last one is rejected when the target is missing, has no controller or
        /// is moving. With a stationary target, even the same point counts, so RefreshLeader keeps
        /// recording it.
        /// </summary>
        private bool IsRefreshTeamFollow(Vector3 v3Target)
        {
            if (Vector3.Distance(m_v3LeaderPos, v3Target) < 0.1f && ((FollowTarget == null || FollowTarget.Controller == null || FollowTarget.Controller.Move))) return false;
            m_v3LeaderPos = v3Target;
            return true;
        }

        /// <summary>
        /// The periodic re-follow runs only in the plain Followed state and only when the world's
        /// Self exists.
        /// </summary>
        private void UpdateTeamFollow()
        {
            if (FollowedState == E_FollowedState.Followed && IsSelfState() && m_nRefreshUnViexFollowTime <= CTools.TickCount())
            {
                RefreshUnViewFollow();
            }
        }

        private bool IsSelfState()
        {
            if (m_iMoudlePlay.World.Self != null && FollowedState != E_FollowedState.FollowedAttack && FollowedState != E_FollowedState.FollowedPlayerControls)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// While following is on, player control switches to FollowedPlayerControls, which pauses
        /// the automatic re-follow, and releasing control returns to Followed. While following is
        /// off, the state is forced to None.
        /// </summary>
        public void SetUpFollowPlayControl(bool bControl)
        {
            if (bControl && IsFollowedSetter)
            {
                FollowedState = E_FollowedState.FollowedPlayerControls;
            }
            else if (!bControl && IsFollowedSetter)
            {
                FollowedState = E_FollowedState.Followed;
            }
            else
            {
                FollowedState = E_FollowedState.None;
            }
        }
    }

}
