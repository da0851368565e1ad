/*
 * Drives a roaming sprite's movement by turning commands given to ApplyControl into waypoints on a
 * PathOrigin queue that it shares with the sprite's move component, and by ending the control when
 * that component reports the end of a move. Path finding runs through FindPathHelper objects held
 * in two slots, _curFind and _preFind. A request inside the current world generates path sections
 * asynchronously and walks them one by one. A request for another world first sends a transmit and
 * searches again after the new scene is entered. Direction-driven movement is re-evaluated every
 * Update, and outcomes go out through EventMoveEnd, EventFindPathEnd and dispatched messages.
 */
using RENLABEX.Engine;
using RENLABEX.Map;
using RENLABEX.Net;
using LiteCommon;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Game
{
    /// <summary>
    /// Subclasses can replace CheckCanMove, the teleport and forced-position handlers, _StopControl
    /// and the section walking through the virtual members declared here.
    /// </summary>
    public class CRoamController : CControllerBase
    {
        /// <summary>
        /// bArrive is true for a successful search and false for a failed one; the parameter is the
        /// request that ended.
        /// </summary>
        public delegate void DelegateFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara);
        /// <summary>
        /// eType is the control type that was active before the stop, and bFinish is true when the
        /// waypoint queue had no aim left at that moment.
        /// </summary>
        public delegate void DelegateMoveEnd(E_MoveControlType eType, bool bFinish);

        /// <summary>
        /// Only three places write this: MovePosition sets Position, MoveDirControl sets Dir once
        /// its checks pass, and _StopControl resets it to None after reading it for EventMoveEnd.
        /// </summary>
        private E_MoveControlType m_eLastMoveControlType = E_MoveControlType.None;
        public E_MoveControlType MoveControlType
        {
            get
            { return m_eLastMoveControlType; }
        }


        private Vector3 v3Server = Vector3.zero;


        public CRoamController.DelegateMoveEnd EventMoveEnd;

        /// <summary>
        /// Waypoint queue handed to the move component through SetupPathOrigin; the controller
        /// writes targets into it and the component consumes them, so both must refer to the same
        /// instance.
        /// </summary>
        protected PathOrigin m_aOrigin;
        private MoveBaseComponent m_aMove;
        private CRoamSprite m_aRoamSprite;

        /// <summary>
        /// While true, CancelFindPathControl does nothing and new FindPathControl requests fail at
        /// once. It is set while a cross-world transmit is sent, and cleared when both helper slots
        /// are empty, when the union id cannot be found, or when the transmit task is cancelled.
        /// </summary>
        protected bool _protectedFindPath = false;
        public CRoamController.DelegateFindPathEnd EventFindPathEnd;

        private RENLABEX.Map.MapData.Info.SpriteInfo m_aPortal;

        /// <summary>
        /// One-shot timer armed by a cross-world request; if it fires after 4 seconds it cancels
        /// the current helper. CancleChangeMapTimer and _OnCancle stop it.
        /// </summary>
        private TimeCallBack.Timer _changeMapTimer = new TimeCallBack.Timer();

        /// <summary>
        /// One-shot timer that delays the search in a newly entered scene by half a second; it is
        /// stopped when the retry task is cancelled.
        /// </summary>
        private TimeCallBack.Timer m_objFindPathRetry = new TimeCallBack.Timer();

        /// <summary>
        /// 是否需要修正方向
        /// </summary>
        public bool CorrectionsDir
        {
            get;
            set;
        }
        /// <summary>
        /// 是否在移动
        /// </summary>
        public bool Move
        {
            get
            {
                // With no move component the sprite is reported as not moving.
                if (m_aMove == null)
                {
                    return false;
                }
                return m_aMove.Moving;
            }
        }
        public MoveBaseComponent MoveComponent { get { return m_aMove; } }
        
        #region 路点
        /// <summary>
        /// Only empties the waypoint queue; it does not go through StopControl, so no stop event or
        /// message is produced here.
        /// </summary>
        public void ClearMovePath()
        {
            m_aOrigin.ClearPath();
        }
        #endregion
        
        public CRoamSprite RoamSprite
        {
            get { return m_aRoamSprite; }
        }
        /// <summary>
        /// A sprite for which BeSelf is true gets a 1000-point waypoint ring, and every other
        /// sprite gets 100. The queue must exist before SetMoveComponent hands it to the component,
        /// and the sprite's Controller is pointed back at this instance last.
        /// </summary>
        public CRoamController(CRoamSprite aRoam):base(aRoam)
        {
            m_aOrigin = new PathOrigin(new CircleQueue<Vector3>(aRoam.BeSelf() ? 1000 : 100));
            this.m_aRoamSprite = aRoam;
            SetMoveComponent(aRoam.GetComponet(ComponentType.MoveComponent) as MoveBaseComponent);
            this.m_aRoamSprite.Controller = this;
        }
        /// <summary>
        /// Detaches the old component from the shared queue and the end event before attaching the
        /// new one, so a replaced component neither reads these waypoints nor calls OnMoveCompEnd;
        /// passing null only detaches.
        /// </summary>
        protected void SetMoveComponent(MoveBaseComponent aMove)
        {
            if (m_aMove != null)
            {
                m_aMove.SetupPathOrigin(null);
                m_aMove.EventMoveEnd -= OnMoveCompEnd;
            }
            this.m_aMove = aMove;
            if (m_aMove != null)
            {
                m_aMove.SetupPathOrigin(m_aOrigin);
                m_aMove.EventMoveEnd += OnMoveCompEnd;
            }
        }
        /// <summary>
        /// The component finishing its own movement ends the control through the same path as an
        /// explicit stop.
        /// </summary>
        private void OnMoveCompEnd()
        {
            _StopControl();
        }

        /// <summary>
        /// Removing before adding keeps the handler subscribed only once even when this is called
        /// repeatedly; without a move component it does nothing.
        /// </summary>
        public void AddEventMoveStart(MoveBaseComponent.DelegateMoveStart _EventStart)
        {
            if (m_aMove != null)
            {
                m_aMove.EventMoveStart -=_EventStart;
                m_aMove.EventMoveStart += _EventStart;
            }
        }

        public void DelEventMoveStart(MoveBaseComponent.DelegateMoveStart _EventStart)
        {
            if (m_aMove != null)
            {
                m_aMove.EventMoveStart -= _EventStart;
            }
        }
        // 根据类型控制
        #region 瞬移

        protected virtual void TransPositionControl(Vector3 lhs)
        {
            // Teleport: the point is snapped with GetScenePos and written straight to the model,
            // bypassing the waypoint queue; StopControl then cancels any unprotected search and
            // ends the control.
            if (MoveComponent != null)
            {
                MoveComponent.SpriteModelComp.Position = CEngineTools.GetScenePos(lhs);
            }
            StopControl();
        }
        #endregion

        /// <summary>
        /// Like a teleport but also sets the heading: rhs becomes the Y Euler angle in degrees, so
        /// 90 turns the model a quarter turn about the vertical axis.
        /// </summary>
        protected virtual void ForcePositionControl(Vector3 lhs, float rhs)
        {
            if (MoveComponent != null)
            {
                MoveComponent.SpriteModelComp.Position = CEngineTools.GetScenePos(lhs);
                MoveComponent.SpriteModelComp.EularAngle = new Vector3(0, rhs, 0);
            }
            StopControl();
        }

        #region 移动控制
        /// <summary>
        /// Set by StopControl when a stop carries an end point. While it is true the next position
        /// or direction move first stops the component, and Update skips direction control;
        /// _StopControl clears it.
        /// </summary>
        private bool m_bStopState = false;

        /// <summary>
        /// Only one input is used: a non-null list is queued as a batch, otherwise the single point
        /// lhs. The queue is not cleared here, and the component's Dir is refreshed from the
        /// controller's stored angle.
        /// </summary>
        private void MovePosition(Vector3 lhs, List<Vector3> lst)
        {
            m_eLastMoveControlType = E_MoveControlType.Position;
            if (m_bStopState)
            {
                m_aMove.Stop();
            }
            if(lst == null)
            {
                m_aOrigin.AddPath(lhs);
            }
            else if(lst != null)
            {
                m_aOrigin.AddPath(lst);
            }
            if (m_aMove != null)
            {
                m_aMove.Dir = m_fDir;
            }
        }

        private void MovePositionControl(Vector3 lhs, List<Vector3> lst,int count)
        {
            // Direct move commands override path finding: any unprotected search is cancelled
            // before the targets are queued.
            CancelFindPathControl();
            MovePosition(lhs, lst);
        }
        #region 停止
        protected virtual void _StopControl()
        {
            // Arrival is judged before the queue is cleared: an aim still in the queue means the
            // move ended early and bFinish is false, and a missing queue counts as arrived.
            bool aDestArrived = true;
            if(m_aOrigin != null)
            {
                aDestArrived = !m_aOrigin.HaveAim();
                m_aOrigin.ClearPath();
            }

            // The previous control type is captured before the reset so listeners learn which kind
            // of control was stopped.
            E_MoveControlType eType = m_eLastMoveControlType;

            m_bStopState = false;
            m_eLastMoveControlType = E_MoveControlType.None;

            if (EventMoveEnd != null)
            {
                EventMoveEnd(eType, aDestArrived);
            }
            // Function_OneSectionFinish is sent with the sprite id on every stop, whether or not
            // anyone listens to EventMoveEnd.
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_OneSectionFinish, null, 0, m_aRoamSprite.SpriteId);
        }
        /// <summary>
        /// Three outcomes. With an end point the queue is replaced by that single point,
        /// m_bStopState is set and false is returned, so the sprite walks there and the stop
        /// finishes later. If the component is moving only the component is told to stop. Otherwise
        /// the stop completes immediately. The last two return true.
        /// </summary>
        protected bool StopControl(RefValueType<Vector3> vEnd = null)
        {
            CancelFindPathControl();
            if (vEnd != null)
            {
                m_bStopState = true;
                m_aOrigin.ClearPath();
                m_aOrigin.AddPath(vEnd.ToValue());
                return false;
            }
            else if (m_aMove != null && m_aMove.Moving)
            {
                m_aMove.Stop();
            }
            else
            {
                _StopControl();
            }
            return true;
        }
        #endregion
        #endregion
        #region 寻路控制

        /// <summary>
        /// Marks a helper as protected and cancels the other slot. With helper null or equal to
        /// _curFind, _preFind is cancelled; with helper equal to _preFind, _curFind is cancelled; a
        /// helper held in neither slot is itself cancelled. Passing false only clears the flag.
        /// </summary>
        public void SetFinPathProtected(bool p, FindPathHelper helper = null)
        {
            if (helper == null)
            {
                helper = _curFind;
            }
            _protectedFindPath = p;
            if (_protectedFindPath)
            {
                if (helper == _curFind)
                {
                    helper = _preFind;
                }
                else if (helper == _preFind)
                {
                    helper = _curFind;
                }
                if (helper != null)
                {
                    helper.Cancle();
                }
            }
        }

        /// <summary>
        /// Returns early while the protected flag is set, so ordinary move and stop commands cannot
        /// undo a transmit in progress; otherwise both slots are cancelled.
        /// </summary>
        public void CancelFindPathControl()
        {
            if (_protectedFindPath)
            {
                return;
            }
            if (_curFind != null)
            {
                _curFind.Cancle();
            }
            if (_preFind != null)
            {
                _preFind.Cancle();
            }
        }
        /// <summary>
        /// Reflects only the current slot; a superseded helper still walking in _preFind is not
        /// visible here.
        /// </summary>
        public CFindPathParaBase FindPathPara
        {
            get
            {
                if (_curFind != null)
                {
                    return _curFind.FindPar;
                }
                return null;
            }
        }
        public E_FindPathLevel FindPathLevel
        {
            get
            {
                if (FindPathPara != null)
                {
                    return FindPathPara.Level;
                }
                return E_FindPathLevel.None;
            }
        }
        /// <summary>
        /// A destination world id of 0 counts as the current world, so either 0 or a match with the
        /// current template id gives true; with no current request the result is false.
        /// </summary>
        public bool InFindPathEndMap
        {
            get
            {
                if (FindPathPara == null)
                {
                    return false;
                }
                return FindPathPara.DstWorldId == 0 || FindPathPara.DstWorldId == m_aRoamSprite.MoudlePlay.World.DatWorldTemplate.iId;
            }
        }
        /// <summary>
        /// _curFind is the active search; _preFind keeps the previous one while it still has
        /// sections, so the sprite keeps walking until the new search result arrives and
        /// FindPathCallback cancels it.
        /// </summary>
        private FindPathHelper _preFind = null;
        private FindPathHelper _curFind = null;

        /// <summary>
        /// Hook for subclasses to block movement; this base version returns true.
        /// </summary>
        protected virtual bool CheckCanMove()
        {
            return true;
        }

        /// <summary>
        /// Raises EventFindPathEnd with false for the given request; the request is not cancelled
        /// here.
        /// </summary>
        public void BroadcastFindPathFail(CFindPathParaBase aFindPathPara)
        {
            if (EventFindPathEnd != null)
            {
                EventFindPathEnd(false, aFindPathPara);
            }
        }

        public void BroadcastFindPathSuccess(CFindPathParaBase aFindPathPara)
        {
            if (EventFindPathEnd != null)
            {
                EventFindPathEnd(true, aFindPathPara);
            }
        }
        /// <summary>
        /// Removes a finished or cancelled helper from whichever slot holds it, promotes _preFind
        /// into an empty current slot, and leaves the finding-path secondary state once no current
        /// helper remains. Example: resetting _curFind while _preFind exists makes _preFind current
        /// and keeps the state.
        /// </summary>
        public void ResetFindPathHelper(FindPathHelper findpath)
        {
            if (findpath == _curFind)
            {
                _curFind = null;
            }
            if (findpath == _preFind)
            {
                _preFind = null;
            }
            if (_curFind == null && _preFind != null)
            {
                _curFind = _preFind;
            }
            if (_curFind == null)
            {
                m_aRoamSprite.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, new object[0]);
            }
        }
        /// <summary>
        /// Checks run in order: a null request throws, blocked movement fails with a notice,
        /// protection rejects the request, and then the destination world decides between an
        /// in-world search and a transmit. Every rejection calls BroadcastFindPathFail.
        /// </summary>
        protected void FindPathControl(CFindPathParaBase aFindPathPara)
        {
            if (aFindPathPara == null)
                throw new Exception("aFindPathPara cannot be null!");
            if (!CheckCanMove())
            {
                if (m_aRoamSprite.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_UnionTeach))
                {

                    RoamSprite.MoudlePlay.ShowNotice(90097603, 0);//语录阅读中无法移动
                }
                else if (CCtrl.bShowTrackLog)
                {
                    RoamSprite.MoudlePlay.ShowNotice("当前处于无法移动状态！！！");
                }
                BroadcastFindPathFail(aFindPathPara);
                return;
            }
            // With both slots empty nothing can still be protected, so a leftover flag is cleared
            // before it is tested.
            if(_curFind == null && _preFind == null)
            {
                _protectedFindPath = false;
            }
            if (_protectedFindPath)
            {
                BroadcastFindPathFail(aFindPathPara);
                return;
            }
            int iErrorCode = -1;
            // True when the request names no destination world or names the current one.
            if (CheckInTargetWorld(aFindPathPara, out iErrorCode))
            {
                // The new helper is stored only after its search has started. A current helper
                // that still has sections is kept walking in _preFind, otherwise it is cancelled,
                // and the new one becomes current.
                FindPathHelper findpath = new FindPathHelper(this, aFindPathPara);
                bool bSucc = _FindPath(findpath, FindPathCallback);
                if (bSucc)
                {
                    if (_curFind != null)
                    {
                        if (_curFind.HaveSection)
                        {
                            _preFind = _curFind;
                        }
                        else
                        {
                            _curFind.Cancle();
                        }
                    }
                    _curFind = findpath;
                    m_aRoamSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, new object[0]);
                }
                else
                {
                    if (CCtrl.bShowTrackLog)
                    {
                        RoamSprite.MoudlePlay.ShowNotice(90190312);
                    }
                    BroadcastFindPathFail(aFindPathPara);
                }
            }
            else
            {
                if (iErrorCode != -1)
                {
                    if (CCtrl.bShowTrackLog)
                    {
                        RoamSprite.MoudlePlay.ShowNotice(90190313);
                    }
                    BroadcastFindPathFail(aFindPathPara);
                    return;
                }
                // 目标地图不为当前地图
                switch ((E_WorldType)RoamSprite.MoudlePlay.World.DatWorldTemplate.world_type)
                {
                    // Leaving an instance, sample instance, battleground or trial world by path
                    // finding is refused with a notice.
                    case E_WorldType.E_World_Instance:
                    case E_WorldType.E_World_Sample_Instance:
                    case E_WorldType.E_World_BattleGround:
                    case E_WorldType.E_World_Trial:
                        RoamSprite.MoudlePlay.ShowNotice(90095879);
                        BroadcastFindPathFail(aFindPathPara);
                        return;
                }

                // 移动到烛龙岛
                if (aFindPathPara.DstWorldId == 32000011 || aFindPathPara.Type == E_FindPathType.Union)
                {
                    // The fixed destination id and union-type requests require the player to be in
                    // a union; otherwise the request fails before any transmit.
                    if (!RoamSprite.MoudlePlay.LogicUnion.InUnion())
                    {
                        RoamSprite.MoudlePlay.ShowNotice(90096491);
                        BroadcastFindPathFail(aFindPathPara);
                        return;
                    }
                }
                
                // The old search is cancelled and the sprite stopped before the new helper is
                // installed, so nothing from this world keeps walking during the transmit.
                if (_curFind != null)
                {
                    _curFind.Cancle();
                }
                RoamSprite.Stop();
                _curFind = new FindPathHelper(this, aFindPathPara);
                m_aRoamSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, new object[0]);
                // The task carries the helper as its only parameter, which GetFindPathParaSafe
                // reads back; _OnEnterScene runs when the task finishes and _OnCancle when it is
                // cancelled, and its id is given to the helper through SetSubKey.
                CAsyncTask task = new CAsyncTask(0, 217, _OnEnterScene, _OnCancle, new object[]
                {
                    _curFind
                });
                _curFind.SetSubKey(task.Id);
                if (aFindPathPara != null)
                {
                    RoamSprite.MoudlePlay.DemontowerLogic.CheckShowTips(aFindPathPara.DstWorldId);
                }
                // Unless CancleChangeMapTimer or _OnCancle stops it first, this one-shot timer
                // cancels whatever helper is current 4 seconds later.
                TimeCallBack.BeginForNormalCallBack(_changeMapTimer, 4f, iTarget =>{
                    if (_curFind != null)
                    {
                        _curFind.Cancle();
                    }
                }, TimeCallBack.E_Style.E_Style_Once);
                // The transmit is sent only from the loading window's callback. When loading
                // ended, movement is checked again and protection is set so ordinary commands
                // cannot cancel the helper while the world changes; if loading did not end, the
                // current helper is cancelled.
                RoamSprite.MoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, Ui.E_LoadType.Transmit, bEndLoad =>
                {
                    if (bEndLoad)
                    {
                        if (_curFind == null)
                        {
                            return;
                        }
                        if (!CheckCanMove())
                        {
                            _curFind.Cancle();
                            return ;
                        }
                        _protectedFindPath = true;
                        CFindPathParaBase par = _curFind.FindPar;
                        // The union id comes from the request, either union or NPC parameters, and
                        // falls back to the player's own union. With no union known, protection is
                        // dropped and the helper cancelled before anything is sent.
                        if (par.DstWorldId == 32000011 || par.Type == E_FindPathType.Union)
                        {

                            CUnionFindPath uFind = par as CUnionFindPath;
                            CNpcFindPath nFind = par as CNpcFindPath;
                            int unionId = 0;
                            if (uFind != null)
                            {
                                unionId = uFind.UnionId;
                            }
                            if(nFind != null)
                            {
                                unionId = nFind.UnionId;
                            }

                            CTransmitToUnionBaseMsg579 CTransmitToUnionBaseSendData = new CTransmitToUnionBaseMsg579();
                            if(unionId == 0)
                            {
                                if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null)
                                {
                                    CTransmitToUnionBaseSendData.unionId = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId;
                                }
                                else
                                {
                                    _protectedFindPath = false;
                                    _curFind.Cancle();
                                    return;
                                }

                            }
                            else
                            {
                                CTransmitToUnionBaseSendData.unionId = unionId;
                            }
                            ATPackage.Instance.SendToServer(CTransmitToUnionBaseSendData, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
                            
                        }
                        else
                        {
                            // Every other destination uses the ordinary world transmit with the
                            // destination id.
                            m_aRoamSprite.MoudlePlay.SendTransmitToWorldMsg(par.DstWorldId);
                        }
                        
                    }
                    else if (_curFind != null)
                    {
                        _curFind.Cancle();
                    }
                }, false);
                m_aOrigin.UpdatePathOrigin();
            }
        }

        public void CancleChangeMapTimer()
        {
            // Stops the cross-world timeout so it no longer cancels the current helper.
            TimeCallBack.StopAllSelf(_changeMapTimer);
        }

        /// <summary>
        /// Cancelling the transmit task lifts protection and stops the timeout; when the flag is
        /// false the helper argument is not used to cancel anything.
        /// </summary>
        private void _OnCancle(CAsyncTask task)
        {
            FindPathHelper findpathPara = GetFindPathParaSafe(task);
            this.SetFinPathProtected(false, findpathPara);
            TimeCallBack.StopAllSelf(_changeMapTimer);
        }

        /// <summary>
        /// Both failures throw rather than return null, so callers can use the result directly;
        /// each task created in this class carries its FindPathHelper as the first parameter.
        /// </summary>
        public static FindPathHelper GetFindPathParaSafe(CAsyncTask task)
        {
            if (task.Pars == null || task.Pars.Length == 0)
            {
                throw new Exception("Task Para cannot be null!");
            }
            FindPathHelper findpathpara = task.Pars[0] as FindPathHelper;
            if (findpathpara == null)
            {
                throw new Exception("");
            }
            return findpathpara;
        }

        /// <summary>
        /// After the new scene is entered the destination world is checked again; if it still does
        /// not match, nothing happens here. On a match the search restarts half a second later with
        /// the same helper, sending Function_ChangeMapFindPathReTry when it starts and cancelling
        /// the helper when it cannot.
        /// </summary>
        private void _OnEnterScene(CAsyncTask task, Delegram delegram)
        {
            FindPathHelper findPathPara = GetFindPathParaSafe(task);
            int iErrorCode = -1;
            if (this.CheckInTargetWorld(findPathPara.FindPar, out iErrorCode))
            {
                TimeCallBack.BeginForNormalCallBack(m_objFindPathRetry, 0.5f, iTarget =>
                {
                    if (this._FindPath(findPathPara, this.FindPathCallback))
                    {
                        Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_ChangeMapFindPathReTry, null, 0f, 0);
                        return;
                    }
                    findPathPara.Cancle();
                }, TimeCallBack.E_Style.E_Style_Once);
                // This second task, built with the sprite id, exists so that cancelling the helper
                // can reach OnChangeMapFindPahtReTryCancle and stop the pending retry timer.
                CAsyncTask task2 = new CAsyncTask(this.m_aRoamSprite.SpriteId, 233, new DelegateTaskFinish(this.OnChangeMapFindPahtReTry), new DelegateTaskCancle(this.OnChangeMapFindPahtReTryCancle), new object[]
                {
                    findPathPara
                });
                findPathPara.SetSubKey(task2.Id);
            }
        }

        private void OnChangeMapFindPahtReTry(CAsyncTask task, Delegram delegram)
        {
        }

        private void OnChangeMapFindPahtReTryCancle(CAsyncTask task)
        {
            // Stops the pending half-second search so it cannot start after the helper was
            // cancelled.
            TimeCallBack.StopAllSelf(m_objFindPathRetry);
        }

        private void EnterHouse()
        {
            // Only for the sprite for which BeSelf is true, and only when it is not fighting and
            // its driver type is not Ride, ApplyEnterHourse(false) is called; the casts require a
            // CPlayerSelfSprite and a CPlayerController.
            if (m_aRoamSprite.BeSelf())
            {
                CPlayerSelfSprite pcSelf = m_aRoamSprite as CPlayerSelfSprite;
                CPlayerController pc = this as CPlayerController;
                if (!pcSelf.IsFighting && pc.DirverType != CPlayerController.E_DirverType.Ride)
                {
                    m_aRoamSprite.MoudlePlay.LogicMount.ApplyEnterHourse(false);
                }
            }
        }
        private bool StartFindAndGotoPath(Vector3 v3Client, float fAimDistance, DelegateTaskFinish _Callback, FindPathHelper aFindPath)
        {
            // Starts section generation from the current Position to the client-space goal with
            // the request's aim distance. The result only says whether generation started; the
            // sections arrive later through _Callback.
            if (CFindPathTools.GeneratePathSection(Position, v3Client, fAimDistance, m_aRoamSprite.SpriteId, _Callback, aFindPath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The code is 0 when no destination world is given, which counts as being there, and -1
        /// when one is given; the return says whether the sprite is already in it. Example:
        /// DstWorldId 5 while in world 5 gives true with code -1.
        /// </summary>
        private bool CheckInTargetWorld(CFindPathParaBase _FindPath, out int _ErrorCode)
        {
            _ErrorCode = 0;
            if (_FindPath.DstWorldId != 0)
            {
                _ErrorCode = -1;
                CWorldPlay aCurWorldPlay = m_aRoamSprite.MoudlePlay.World;
                return _FindPath.DstWorldId == aCurWorldPlay.DatWorldTemplate.iId;
            }
            return true;
        }
        /// <summary>
        /// Dispatches on request type: server positions are converted to client space first, Unity
        /// positions and union targets are used directly, NPC requests first ask for the NPC
        /// position, and any other type returns false.
        /// </summary>
        private bool _FindPath(FindPathHelper  aFindPathHelper, DelegateTaskFinish _Callback)
        {
            if(aFindPathHelper == null)
            {
                return false;
            }
            CFindPathParaBase aFindPathPara = aFindPathHelper.FindPar;
            if ( aFindPathPara.Type.Equals(E_FindPathType.ServerPosition))
            {
                CSPFindPath sFind = (CSPFindPath)aFindPathPara;
                return StartFindAndGotoPath(sFind.GetClientPosition(), aFindPathPara.AimDistance, _Callback, aFindPathHelper);
            }
            else if (aFindPathPara.Type.Equals(E_FindPathType.UnityPosition))
            {
                CCPFindPath cFind = (CCPFindPath)aFindPathPara;
                return StartFindAndGotoPath(cFind.V3CP, aFindPathPara.AimDistance, _Callback, aFindPathHelper);
            }
            else if (aFindPathPara.Type.Equals(E_FindPathType.Npc))
            {
                return _FindPathToNpc(aFindPathHelper, _Callback);
            }
            else if (aFindPathPara.Type.Equals(E_FindPathType.Union))
            {
                CUnionFindPath uFind = (CUnionFindPath)aFindPathPara;
                return StartFindAndGotoPath(uFind.V3Real, aFindPathPara.AimDistance, _Callback, aFindPathHelper);
            }
            return false;
        }
        #region NPC寻路相关

        /// <summary>
        /// Cannot produce a path at once: it registers a task built with the NPC template id and
        /// sends a position request. True means the request was sent, and CurrentWorldNpcPos
        /// continues when the reply finishes the task.
        /// </summary>
        private bool _FindPathToNpc(FindPathHelper findpath, DelegateTaskFinish _Callback)
        {
            if (E_FindPathType.Npc.Equals(findpath.FindPar.Type))
            {
                CNpcFindPath npcFindParameter = findpath.FindPar as CNpcFindPath;
                if ((npcFindParameter == null) || (RoamSprite == null) || (RoamSprite.MoudlePlay == null) || (RoamSprite.MoudlePlay.LogicNpc == null))
                {
                    return false;
                }
                CAsyncTask dAsync = new CAsyncTask(npcFindParameter.NpcTPID, 214, CurrentWorldNpcPos, null, new object[]
				{
                    findpath
				});
                findpath.SetSubKey(dAsync.Id);
                RoamSprite.MoudlePlay.LogicNpc.SendCurrentWorldNpcPos(npcFindParameter.NpcTPID,npcFindParameter.NpcGroup);

                return true;
            }
            return false;
        }

        private void CurrentWorldNpcPos(CAsyncTask task, Delegram par)
        {
            // The reply must name the same NPC template id and be flagged successful; otherwise an
            // error is logged, a notice shown when tracking logs are on, and the helper cancelled.
            SSendNPCPosMsg664 npcInfo = par.ObjPara as SSendNPCPosMsg664;
            FindPathHelper findpath = GetFindPathParaSafe(task);
            CNpcFindPath npcFindParameter = findpath.FindPar as CNpcFindPath;
            if (npcFindParameter == null)
            {
                findpath.Cancle();
                if (CCtrl.bShowTrackLog)
                {
                    RoamSprite.MoudlePlay.ShowNotice(90190314);
                }
                return;
            }
            if (npcFindParameter.NpcTPID != npcInfo.npcId || !npcInfo.isSuccess)
            {
                LiteCommon.BLog.E("Npc" + npcFindParameter.NpcTPID + "没有找到");
                if (CCtrl.bShowTrackLog)
                {
                    RoamSprite.MoudlePlay.ShowNotice(90190314);
                }
                findpath.Cancle();
                return;
            }
            // Movement may have become blocked while waiting for the reply, so it is checked again
            // before a path is generated.
            if (!CheckCanMove())
            {
                findpath.Cancle();
                RoamSprite.MoudlePlay.ShowNotice(90190315);
                return;
            }
            // The reply's 2D position becomes x and z of a server-space point with y 0, which
            // GetClientPosition converts before the search runs with the original aim distance and
            // the same helper.
            CSPFindPath aSPFindPath = new CSPFindPath(0, E_FindPathLevel.User, new Vector3(npcInfo.pos.x, 0, npcInfo.pos.y));
            if (!StartFindAndGotoPath(aSPFindPath.GetClientPosition(), npcFindParameter.AimDistance, FindPathCallback, findpath))
            {
                findpath.Cancle();
            }
        }
        #endregion

        #region

        protected virtual void MoveOneSection(FindPathHelper findpath)
        {
            // Only list sections are walked; any other object at index 0 starts nothing. For
            // user-level searches EnterHouse runs first unless the local controller's vehicle is a
            // car.
            object oSection = findpath.SectionList[0];
            if (oSection is List<Vector3>)
            {
                List<Vector3> lstSection = oSection as List<Vector3>;
                if (FindPathPara != null && FindPathPara.Level == E_FindPathLevel.User)
                {
                    if (RoamSprite.MoudlePlay.World.SelfController.VehicleActor == null || !(RoamSprite.MoudlePlay.World.SelfController.VehicleActor is CCarSprite))
                    {
                        EnterHouse();
                    }
                }
                // The task carries the helper so _OnMovePositionEnd can continue the walk when it
                // finishes; the section's points are then queued through MovePosition.
                CAsyncTask dAsync = new CAsyncTask(m_aRoamSprite.SpriteId, 218, _OnMovePositionEnd, null, new object[]
				{
					findpath
				});
                findpath.SetSubKey(dAsync.Id);
                MovePosition(Vector3.zero, lstSection);
            }
        }
        private void _OnMovePositionEnd(CAsyncTask task, Delegram delegram)
        {
            // Each finished section advances the walk, so MoveOneSection calls chain until the
            // list is empty.
            FindPathHelper findpathPara = GetFindPathParaSafe(task);
            MoveNextSection(findpathPara);
        }
        protected virtual void MoveNextSection(FindPathHelper findpath)
        {
            // A null list ends the search immediately with Function_FindPathEnd sent under the
            // helper's main key.
            if (findpath.SectionList == null)
            {
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_FindPathEnd, findpath, 0, findpath.MainKey);
                return ;
            }
            if(findpath.SectionList.Count > 0)
            {
                // The head section is started and then removed, so index 0 is always the section
                // after the one in progress; if starting it cleared the list, the helper is
                // cancelled instead.
                MoveOneSection(findpath);
                if (findpath.SectionList == null)
                {
                    findpath.Cancle();
                }
                else
                {
                    findpath.SectionList.RemoveAt(0);
                }
                return;
            }

            // With an empty list the walk is over. When a portal is recorded, its organ sprite is
            // triggered, and a missing sprite or a failed trigger cancels the helper; otherwise
            // Function_FindPathEnd is sent.
            if(m_aPortal != null)
            {
                COrganSpriteBase aPorotal = m_aRoamSprite.MoudlePlay.World.GetOrganSpriteByModelId(m_aPortal.id);
                if (aPorotal != null)
                {
                    if (!aPorotal.TriggerOrgan())
                    {
                        findpath.Cancle();
                    }
                }
                else
                {
                    findpath.Cancle();
                }
            }
            else
            {
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_FindPathEnd, findpath, 0, findpath.MainKey);
            }
        }

        #endregion
        /// <summary>
        /// Arguments arrive boxed in RefValueType wrappers. Commands with unexpected argument
        /// counts are ignored, except DriMove and Stop, which fall back to defaults; the cases
        /// after ShiftMove do nothing here.
        /// </summary>
        public override void ApplyControl(E_ControlType eControlType, params object[] arrParams)
        {
            switch (eControlType)
            {
                case E_ControlType.Move:
                    if (arrParams != null && arrParams.Length == 1) 
                    {
                        // A RefValueType point becomes a single target and a List<Vector3> a
                        // batch; any other single argument is ignored.
                        if (arrParams[0] is RefValueType<Vector3>)
                        {
                            RefValueType<Vector3> refPos = arrParams[0] as RefValueType<Vector3>;
                            MovePositionControl(refPos.ToValue(),null,1);
                        }
                        else if (arrParams[0] is List<Vector3>)
                        {
                            MovePositionControl(Vector3.zero, arrParams[0] as List<Vector3>, 1);
                        }
                    }

                    break;
                case E_ControlType.DriMove:
                    {
                        // Switching from a position move to direction control ends the position
                        // move first.
                        if (m_eLastMoveControlType == E_MoveControlType.Position)
                        {
                            StopControl();
                        }
                        if (arrParams != null)
                        {
                            // The argument count is passed on as count: two or more also
                            // resynchronise from the server position, one only sets the direction,
                            // and zero sets the direction to 0 and stops there after cancelling
                            // searches.
                            if (arrParams.Length >= 2)
                            {
                                RefValueType<float> refDir = arrParams[0] as RefValueType<float>;
                                RefValueType<Vector3> refPosSync = arrParams[1] as RefValueType<Vector3>;
                                MoveDirControl(refDir.ToValue(), refPosSync.ToValue(), arrParams.Length);
                            }
                            else if (arrParams.Length == 1)
                            {
                                RefValueType<float> refDir = arrParams[0] as RefValueType<float>;
                                MoveDirControl(refDir.ToValue(), Vector3.zero, 1);
                            }
                            else
                            {
                                MoveDirControl(0, Vector3.zero, 0);
                            }
                        }
                        else
                        {
                            MoveDirControl(0, Vector3.zero, 0);
                        }
                    }
                    break;
                case E_ControlType.Stop:
                    // With two arguments the second is read as a server-space end point, converted
                    // to client space in place, and the sprite walks to it before stopping; the
                    // first argument is not read.
                    if (arrParams != null && arrParams.Length == 2)
                    {
                        RefValueType<Vector3> refCP = arrParams[1] as RefValueType<Vector3>;
                        if (refCP != null)
                        {
                            Vector3 vCP = Vector3.zero;
                            MapConfig.Instance.ToClient(refCP.ToValue(), ref vCP);
                            refCP.Assign(vCP);
                        }
                        StopControl(refCP);
                    }
                    else
                    {
                        StopControl();
                    }
                            
                    break;
                //瞬移 <RefValueType<Vector3>>
                case E_ControlType.TransPosition:
                    {
                        if (arrParams != null && arrParams.Length == 1)
                        {
                            // Teleport to the given point.
                            RefValueType<Vector3> refPosition = arrParams[0] as RefValueType<Vector3>;
                            TransPositionControl(refPosition.ToValue());
                        }
                    }
                    break;
                //强制 <RefValueType<Vector3>,RefValueType<float>>
                case E_ControlType.ForcePosition:
                    {
                        if (arrParams != null && arrParams.Length == 2)
                        {
                            // Position comes first, then the heading angle in degrees.
                            RefValueType<Vector3> refPosition = arrParams[0] as RefValueType<Vector3>;
                            RefValueType<float> refDir = arrParams[1] as RefValueType<float>;
                            ForcePositionControl(refPosition.ToValue(), refDir.ToValue());
                        }
                    }
                    break;
                //寻路 <CFindPathParaBase>
                case E_ControlType.FindPath:
                    {
                        if (arrParams != null && arrParams.Length == 1)
                        {
                            // An argument that is not a CFindPathParaBase becomes null and makes
                            // FindPathControl throw.
                            FindPathControl(arrParams[0] as CFindPathParaBase);
                        }
                    }
                    break;
                case E_ControlType.ShiftMove:
                    // This reads arrParams[2], so three parameters are expected.
                    if (arrParams != null && arrParams.Length >= 3 ) {
                        // Speed is index 0 and direction index 1; both are passed with index 2 to
                        // the E_SmallShift secondary state in that order.
                        RefValueType<Vector3> refAirDir = arrParams[1] as RefValueType<Vector3>;
                        RefValueType<float> refAirSpeed = arrParams[0] as RefValueType<float>;
                        m_aRoamSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallShift, new object[]
                            {
                                refAirSpeed.ToValue(),
                                refAirDir.ToValue(),
                                arrParams[2]
                            });
                            
                        }
                    break;
                case E_ControlType.ShiftMoveStop:
                    break;
                case E_ControlType.LODLevel:
                    break;
                case E_ControlType.UseSkill:
                    break;
                case E_ControlType.UseCarry:
                    break;
                case E_ControlType.UseRide:
                    break;
                case E_ControlType.LeaveCarry:
                    break;
                case E_ControlType.LeaveRide:
                    break;
                case E_ControlType.ChangeMap:
                    break;
            }
        }

        private void FindPathCallback(CAsyncTask task, Delegram par)
        {
            // If movement became blocked during the search, a result for a helper that is not
            // current cancels both slots and that helper; otherwise only the current helper is
            // cancelled.
            FindPathHelper findpathPara = GetFindPathParaSafe(task);
            if (!CheckCanMove())
            {
                if (findpathPara == null || (_curFind == null || findpathPara != _curFind))
                {
                    BLog.E("curFindPath != _curFind");
                    if (_preFind != null)
                    {
                        _preFind.Cancle();
                    }
                    if (_curFind != null)
                    {
                        _curFind.Cancle();
                    }
                    if (findpathPara != null)
                    {
                        findpathPara.Cancle();
                    }
                    return;
                }
                else
                {
                    _curFind.Cancle();
                }
                return;
            }
            AStartResult res = par.ObjPara as AStartResult;

            bool bArrive = res.Success;
            List<object> oSectionList = res.Result as List<object>;
            // On success any walk kept in _preFind is cancelled and the new sections start; on
            // failure this helper is cancelled.
            if(bArrive)
            {
                if(_preFind != null)
                {
                    _preFind.Cancle();
                }
                findpathPara.SectionList = oSectionList;
                MoveNextSection(findpathPara);
            }
            else
            {
                findpathPara.Cancle();
            }
        }

        /// <summary>
        /// Sections still to walk for the current search, or null when there is none.
        /// </summary>
        protected List<object> CurrSectionList
        {
            get { return _curFind != null ? _curFind.SectionList : null; }
        }

        #endregion
        #region Update控制
        /// <summary>
        /// Ground-plane distance in client units beyond which a synced direction update snaps the
        /// model to the synced position.
        /// </summary>
        private const float const_fDistanceThreshold = 5f;

        /// <summary>
        /// Angle last set through Dir; MovePosition copies it to the component and direction
        /// control builds vectors from it.
        /// </summary>
        private float m_fDir = 0f;
        /// <summary>
        /// Last synced position in client space with y forced to 0; when CorrectionsDir is off,
        /// SimulateMove advances it every frame.
        /// </summary>
        private Vector3 m_v3LastPosSynced = Vector3.zero;
        private Vector3 m_v3LastDir = Vector3.forward;

        /// <summary>
        /// Only direction control that is not walking to a stop end point is handled. With
        /// CorrectionsDir each frame probes ahead and queues one step, sliding along a surface when
        /// possible, and stops the control when no move is found; without it the position is
        /// extrapolated from the last sync.
        /// </summary>
        public override void Update(float fDeltaTime)
         {
             base.Update(fDeltaTime);
            if (m_eLastMoveControlType == E_MoveControlType.Dir && !m_bStopState)
             {
                 if (CorrectionsDir)
                 {
                     Vector3 vEnd = Vector3.zero;
                     float fStep = 0.2f;
                     if (MoveComponent != null)
                     {
                         // fStep is this frame's travel distance; probing twice that far, from
                         // just behind the model, finds walls before the single queued step
                         // reaches them.
                         fStep = MoveComponent.GetWillPassDistance(fDeltaTime);
                         Vector3 vDir = CRoamControllerTools.GetV3DirByAngle(Dir) ;
                         vDir.Normalize();
                         bool bMove = false;
                         Vector3 vCurPos = MoveComponent.SpriteModelComp.Position;
                         vEnd = vCurPos + vDir * fStep * 2;
                         RaycastHit hit;
                         RaycastHit sceneHit;

                         if (CEngineTools.IsHitBlock(vCurPos + vDir * (-0.2f), vEnd, out hit))
                         {
                             // fAngle measures how far the direction is from pointing straight
                             // into the surface: 0 is head-on and 90 is parallel. Example: walking
                             // 30 degrees off the wall's normal gives an angle of 150 and fAngle
                             // 30, so sliding is tried; under 15 the sprite stops.
                             float fAngle = Mathf.Abs(Vector3.Angle(vDir, hit.normal) - 180);
                             if (fAngle > 15.0f)
                             {
                                 // The double cross product removes the normal component, leaving
                                 // the direction projected onto the wall plane; a direction
                                 // parallel to the normal yields zero and is rejected.
                                 vDir = Vector3.Cross(vDir, hit.normal);
                                 vDir = Vector3.Cross(hit.normal, vDir);
                                 vDir.Normalize();
                                 if (vDir != Vector3.zero)
                                 {
                                     Vector3 vCurPos2 = MoveComponent.SpriteModelComp.Position;
                                     vEnd = vCurPos2 + vDir * fStep * 2;
                                     // The slide direction is accepted only if its own probe is
                                     // clear and the end point has scene ground under it.
                                     if (!CEngineTools.IsHitBlock(vCurPos2 + vDir*(-0.2f), vEnd, out hit))
                                     {
                                         float fAngle2 = Mathf.Abs(Vector3.Angle(vDir, hit.normal) - 180);
                                         if (fAngle2 > 2.0)
                                         {
                                             if (CEngineTools.GetSceneHit(vEnd, out sceneHit))
                                             {
                                                 m_aOrigin.ClearPath();
                                                 m_aOrigin.AddPath(MoveComponent.SpriteModelComp.Position + vDir * fStep);
                                                 bMove = true;
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                         else
                         {
                             // Open path: one step is queued only when scene ground is found two
                             // steps ahead.
                             if (CEngineTools.GetSceneHit(vEnd, out sceneHit) && vDir != Vector3.zero)
                             {
                                 m_aOrigin.ClearPath();
                                 m_aOrigin.AddPath(MoveComponent.SpriteModelComp.Position + vDir * fStep);
                                 bMove = true;
                             }
                         }

                         if (!bMove)
                         {
                             // ApplyControl with no arguments takes the plain StopControl branch.
                             ApplyControl(E_ControlType.Stop);
                             return ;
                         }
                     }
                 }
                 else if (MoveComponent != null)
                 {
                     // The queue is replaced every frame with the extrapolated point, so the
                     // component keeps chasing the prediction.
                     m_aOrigin.ClearPath();
                     m_aOrigin.AddPath(GetPositionByLastSyncInfo(fDeltaTime));
                 }    
             }
         }
        /// <summary>
        /// Reads and writes the move component's model when present, falling back to the sprite's
        /// own model component; with neither, the getter returns zero and the setter does nothing.
        /// </summary>
        public virtual Vector3 Position
        {
            get
            {
                if (m_aMove != null && m_aMove.SpriteModelComp != null)
                {
                    return m_aMove.SpriteModelComp.Position;
                }
                else if (m_aRoamSprite != null && m_aRoamSprite.ModelComponent != null)
                {
                    return m_aRoamSprite.ModelComponent.Position;
                }
                return Vector3.zero;
            }
            set
            {
                if (m_aMove != null && m_aMove.SpriteModelComp != null)
                {
                    m_aMove.SpriteModelComp.Position = value;
                }
                else if (m_aRoamSprite != null && m_aRoamSprite.ModelComponent != null)
                {
                    m_aRoamSprite.ModelComponent.Position = value;
                }
            }
        }
        public virtual Quaternion TransRotation
        {
            get
            {
                
                if (m_aMove != null && m_aMove.SpriteModelComp != null)
                {
                    
                    return m_aMove.SpriteModelComp.TransRotation;
                }
                else if (m_aRoamSprite != null && m_aRoamSprite.ModelComponent != null)
                {
                    return m_aRoamSprite.ModelComponent.TransRotation;
                }
                return Quaternion.identity;
            }
            set
            {
                // SyncRot is called on the move component before the rotation changes.
                if (m_aMove != null)
                {
                    m_aMove.SyncRot();
                    if (m_aMove.SpriteModelComp != null)
                    {
                        m_aMove.SpriteModelComp.TransRotation = value;
                    }
                }
                else if (m_aRoamSprite != null)
                {
                    m_aRoamSprite.ModelComponent.TransRotation = value;
                }
            }

        }
        public Vector3 EularAngle
        {
            get
            {
                if (m_aMove != null && m_aMove.SpriteModelComp != null)
                {
                    return m_aMove.SpriteModelComp.EularAngle;
                }
                else if (m_aRoamSprite != null && m_aRoamSprite.ModelComponent != null)
                {
                    return m_aRoamSprite.ModelComponent.EularAngle;
                }
                return Vector3.zero;
            }
            set
            {
                // As with TransRotation, SyncRot runs before the new Euler angles are written.
                if (m_aMove != null)
                {
                    m_aMove.SyncRot();
                    m_aMove.SpriteModelComp.EularAngle = value;
                }
                else if (m_aRoamSprite != null)
                {
                    m_aRoamSprite.ModelComponent.EularAngle = value;
                }
            }
        }

        /// <summary>
        /// Falls back to the sprite's own model only when the move component has no model of its
        /// own.
        /// </summary>
        public void LookAt(Vector3 vLookAt)
        {
            if (m_aMove != null)
            {
                m_aMove.SyncRot();
                if (m_aMove.SpriteModelComp != null)
                {
                    m_aMove.SpriteModelComp.LookAt(vLookAt);
                    return;
                }
            }
            if (m_aRoamSprite != null && m_aRoamSprite.ModelComponent != null)
            {
                m_aRoamSprite.ModelComponent.LookAt(vLookAt);
            }
        }
        /// <summary>
        /// Stores the angle only; the component receives it on the next MovePosition.
        /// </summary>
        public float Dir
        {
            get { return m_fDir; }
            set
            {
                if (m_fDir != value)
                {
                    m_fDir = value;
                }
            }
        }
        private void SetupSyncInfo(float fAngle, Vector3 v3Pos)
        {
            // Turns the synced angle into a direction vector and the server position into client
            // space, flattened to y 0 so distance checks ignore height.
            m_v3LastDir = CRoamControllerTools.GetV3DirByAngle(fAngle);
            MapConfig.Instance.ToClient(v3Pos, ref m_v3LastPosSynced);
            m_v3LastPosSynced.y = 0;
        }

        /// <summary>
        /// Moves the stored sync position along the stored direction by one frame and keeps the
        /// result, so repeated calls accumulate.
        /// </summary>
        private Vector3 GetPositionByLastSyncInfo(float fDeltaTime)
        {
            m_v3LastPosSynced = MoveComponent.SimulateMove(m_v3LastPosSynced, m_v3LastDir, fDeltaTime);
            return m_v3LastPosSynced;
        }
        /// <summary>
        /// Compares on the ground plane only; beyond 5 units the model is snapped to the synced
        /// point and false is returned. Example: a model at (0,3,0) with sync (6,0,0) is 6 apart,
        /// so it snaps.
        /// </summary>
        private bool CheckSyncThreshold()
        {
            if (MoveComponent != null)
            {
                Vector3 curPos = MoveComponent.SpriteModelComp.Position;
                curPos.y = 0;
                if (Vector3.Distance(curPos, m_v3LastPosSynced) > const_fDistanceThreshold)
                {
                    MoveComponent.SpriteModelComp.Position = CEngineTools.GetScenePos(m_v3LastPosSynced,false);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Probes one frame's step at the model's height. A hit still allows the move when the
        /// slide along the surface stays within 90 degrees of the intended direction and its own
        /// probe is clear, or when it turns 90 degrees or more away; a zero slide or zero direction
        /// fails.
        /// </summary>
        private bool PreCheckMove()
        {
            float fStep = MoveComponent.GetWillPassDistance(Time.deltaTime);
            Vector3 vdir = CRoamControllerTools.GetV3DirByAngle(Dir);
            vdir.Normalize();
            Vector3 vEnd = Vector3.zero;
            vEnd.x = MoveComponent.SpriteModelComp.Position.x + vdir.x * fStep;
            vEnd.z = MoveComponent.SpriteModelComp.Position.z + vdir.z * fStep;
            vEnd.y = MoveComponent.SpriteModelComp.Position.y;
            RaycastHit _hit;

            if (CEngineTools.IsHitBlock(MoveComponent.SpriteModelComp.Position, vEnd, out _hit))
            {
                Vector3 vOld = vdir;
                vdir = Vector3.Cross(vdir, _hit.normal);
                vdir = Vector3.Cross(_hit.normal, vdir);
                vdir.Normalize();
                if (vdir != Vector3.zero)
                {
                    if (Vector3.Angle(vdir, vOld) < 90f)
                    {
                        vEnd.x = MoveComponent.SpriteModelComp.Position.x + vdir.x * fStep;
                        vEnd.z = MoveComponent.SpriteModelComp.Position.z + vdir.z * fStep;
                        vEnd.y = MoveComponent.SpriteModelComp.Position.y;
                        if (!CEngineTools.IsHitBlock(MoveComponent.SpriteModelComp.Position, vEnd, out _hit))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }

                }
            }
            else
            {
                if (vdir != Vector3.zero)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Without CorrectionsDir movement is always allowed; with it both the subclass hook and
        /// the geometry probe must pass.
        /// </summary>
        private bool MoveConditionCheck()
        {
            return !CorrectionsDir ||
                   CheckCanMove() && PreCheckMove();
        }

        /// <summary>
        /// The direction is stored before count is tested. Once the checks pass, a pending
        /// end-point walk is stopped, chasing ends for the local player, an interruptible skill is
        /// broken, and Dir is recorded so Update takes over; without a move component only the
        /// search cancel happens.
        /// </summary>
        private void MoveDirControl(float lhs, Vector3 rhs,int count)
        {
            CancelFindPathControl();
            {

                if (MoveComponent != null)
                {
                    Dir = lhs;
                    if (count >= 2)
                    {
                        SetupSyncInfo(lhs, rhs);
                        CheckSyncThreshold();
                    }
                    else if (count <= 0)
                    {
                        return;
                    }
                    if (MoveConditionCheck())
                    {
                        if (m_bStopState)
                        {
                            m_aMove.Stop();
                        }
                        if (m_aRoamSprite.BeSelf())
                        {
                            CSelfSkillMechanism selfSkill = m_aRoamSprite.MechSkill as CSelfSkillMechanism;
                            if (selfSkill != null && selfSkill.ChasingAim)
                            {
                                selfSkill.StopChasing();
                            }
                        }
                        if (m_aRoamSprite.MechSkill.BeUsingSkill() && m_aRoamSprite.MechSkill.SkillCanBreakUp())
                        {
                            m_aRoamSprite.MechSkill.BreakUpSkill(null);
                        }
                        m_eLastMoveControlType = E_MoveControlType.Dir;
                    }
                }
            }
        }
        #endregion
    }
}
