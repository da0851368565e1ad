/*
 * Runs the client side of the explore activity. Create registers one handler per server message
 * id, and Release removes the same set, so Create must run before any message arrives. Incoming
 * messages update shared state: the team target in findAcupointInfo, the boss share list, the
 * fengshui helper info and the current map points. Each handler then raises the public delegates
 * that UI listeners subscribe to. Public methods send requests to the server or path the local
 * player to the selected organ sprite, and arriving there triggers that organ. A disconnect closes
 * any UI logic already created and clears the cached lists, but keeps the team target.
 */
#region

using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;
using message;
using UnityEngine;

#endregion

namespace RENLABEX.Game
{
    /// <summary>
    /// 寻找穴位逻辑
    /// </summary>
    public class CLogicFindAcupoint : CLogicBase
    {
        /// <summary>
        /// Failure reasons passed to EventFindAcupointFail. HandleFindAcupointFail casts the
        /// server's type number straight to this enum, so these numeric values must match what the
        /// server sends.
        /// </summary>
        public enum E_FindAcupointResultType
        {
            AreaTimeOut = 0,    //  异界巡游时间用完
            EventTimeOut = 1,   //  事件时间到
            ContinueTimeOut = 2, //继续寻龙时间到，已经超时，不能继续
            FailEvent = 3,  //去副本寻龙失败
        }

        /// <summary>
        /// Boss share entries, keyed on id. HandleSResponseExploreInfoMsg rebuilds the whole list,
        /// HandleSUpdateExploreBossInfoMsg adds or updates one entry, and a disconnect clears it.
        /// The list object itself is never replaced, so the ShareInfos getter hands out the live
        /// list.
        /// </summary>
        private List<FindAcupointShareInfo> shareInfos = new List<FindAcupointShareInfo>();
        /// <summary>
        /// Team target for the current explore. It stays null until the first 886 response creates
        /// it and is then updated in place, never replaced. Many handlers return early or skip work
        /// while it is null.
        /// </summary>
        private CTeamTargetFindAcupoint findAcupointInfo;
        public List<FindAcupointShareInfo> ShareInfos
        {
            get { return shareInfos; }
        }
        public CTeamTargetFindAcupoint FindAcupointInfo
        {
            get { return findAcupointInfo; }
        }

        public CMoudlePlay iMoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// Owning play module, set in the constructor. Almost every member reaches the world, the
        /// network connection and the UI through it.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Cache of explorable worlds, built on the first read of FindAcupointWorlds and never
        /// rebuilt, so WorldData rows added later are not seen.
        /// </summary>
        List<WorldData> findAcupointWorlds;
        public List<WorldData> FindAcupointWorlds
        {
            get
            {
                if (findAcupointWorlds == null)
                {
                    findAcupointWorlds = new List<WorldData>();
                    // Scans every WorldData row and keeps only rows whose explore_or_not equals 1.
                    foreach (int key in AData<WorldData>.Dict.Keys)
                    {
                        WorldData wd = AData<WorldData>.Dict[key];
                        if (wd.explore_or_not == 1)//去异界寻龙
                        {
                            findAcupointWorlds.Add(wd);
                        }
                    }
                    // Sorts ascending by event_level, so levels 3, 1, 2 come out as 1, 2, 3.
                    // List.Sort is not stable, so rows with equal levels may come out in any
                    // order.
                    findAcupointWorlds.Sort((x, y) => x.event_level.CompareTo(y.event_level));
                }
                return findAcupointWorlds;
            }
        }

        /// <summary>
        /// Map UI logic, created on first use of the UIFindAcupointMapLogic getter. OnNetDisconnect
        /// and CloseFindAcupointUI read this field directly so that closing never creates the
        /// logic.
        /// </summary>
        UiFindAcupointMapLogic m_iFindAcupointMapLogic;
        public UiFindAcupointMapLogic UIFindAcupointMapLogic
        {
            get
            {
                if (m_iFindAcupointMapLogic == null)
                {
                    m_iFindAcupointMapLogic = new UiFindAcupointMapLogic(m_iMoudlePlay);
                }
                return m_iFindAcupointMapLogic;
            }
        }

        /// <summary>
        /// Tips UI logic, created on first use of the UIFindingAcupointTips getter. OnNetDisconnect
        /// reads the field directly so that a disconnect does not create it.
        /// </summary>
        UiFindingAcupointTipsLogic m_aUiFindingAcupointTipsLogic;
        public UiFindingAcupointTipsLogic UIFindingAcupointTips
        {
            get
            {
                if (this.m_aUiFindingAcupointTipsLogic == null)
                {
                    this.m_aUiFindingAcupointTipsLogic = new UiFindingAcupointTipsLogic(this.m_iMoudlePlay);
                }
                return this.m_aUiFindingAcupointTipsLogic;
            }
        }

        /// <summary>
        /// Fengshui helper info. It is set only when the last 886 response had haveFengShui, and is
        /// null otherwise and after a disconnect.
        /// </summary>
        private FindAcupointFengshuishiInfo fsInfo;
        public FindAcupointFengshuishiInfo FSInfo
        {
            get
            {
                return fsInfo;
            }
        }

        public int CurMapId { get; private set; }

        /// <summary>
        /// Explore points of the current map. A successful 405 reply replaces the whole list, while
        /// 407 and 888 replies only patch entries whose organ id is already listed and never add
        /// new ones.
        /// </summary>
        private List<FindAcupointAreaInfo> curMapPoints = new List<FindAcupointAreaInfo>();
        public List<FindAcupointAreaInfo> CurMapPoints
        {
            get
            {
                return curMapPoints;
            }
        }

        //寻穴列表界面刷新回调
        public DelegateRefreshBossShareInfo EventRefreshBossShareInfo;
        public DelegateRefreshFengshuiInfo EventRefreshFengshuiInfo;
        /// <summary>
        /// Both refresh callbacks take no arguments, so listeners read ShareInfos or FSInfo
        /// themselves.
        /// </summary>
        public delegate void DelegateRefreshBossShareInfo();
        public delegate void DelegateRefreshFengshuiInfo();

        //队长开始寻穴
        public DelegateTeamStartFindingAcupoint EventTeamStartFindingAcupoint;
        /// <summary>
        /// Raised for every 80 result with its success flag and a copy of the door id list. Nothing
        /// from that message is stored here.
        /// </summary>
        public DelegateFindAcupointResult EventFindAcupointResult;
        //跟随队长的状态改变回调
        public DelegateFollowStatesChange EventFollowStatesChange;
        /// <summary>
        /// Notification with no arguments, raised when a path starts or ends, on FindingAcupoint
        /// state updates, on mirror-state refreshes in that state and on organ button visibility
        /// changes.
        /// </summary>
        public System.Action EventFindPathStateChanged;

        public ShowApplyRedPointHanle ShowApplyRedPoint;
        public delegate void ShowApplyRedPointHanle(bool bShow);

        public delegate void DelegateTeamStartFindingAcupoint(Vector3 v3AcupointPos);
        public delegate void DelegateFindAcupointResult(bool bFindSuccess, int[] arrOpenDoorId);
        public delegate void DelegateFollowStatesChange(bool isFollowed);



        //寻穴开始射线通讯
        public DelegateStartFindAcupointResult EventStartFindAcupointResult;
        /// <summary>
        /// Raised from a 403 reply only when findAcupointInfo exists. It passes the reply's success
        /// flag and the world id taken from the team target, not from the message.
        /// </summary>
        public delegate void DelegateStartFindAcupointResult(bool bSuccess, int nWorldId);

        //选择寻穴区域射线通讯
        public DelegateFindAcupointAreaResult EventFindAcupointAreaResult;
        /// <summary>
        /// Raised after every 407 reply, successful or not, with its success flag and organ sprite
        /// id.
        /// </summary>
        public delegate void DelegateFindAcupointAreaResult(bool bSuccess, int nSpriteId);

        /// <summary>
        /// Receives the server's failure type cast to the enum. An unknown number arrives as an
        /// enum value with no name.
        /// </summary>
        public DelegateFindAcupointFail EventFindAcupointFail;
        public delegate void DelegateFindAcupointFail(E_FindAcupointResultType eType);

        public DelegateFindAcupointGrade EventFindAcupointGrade;
        /// <summary>
        /// Raised after every 409 message with the raw grade and event id, whether or not their
        /// table rows exist.
        /// </summary>
        public delegate void DelegateFindAcupointGrade(int nGrade, int nEventId);

        //寻穴设施改变
        public DelegateFindAcupointAimChange EventFindAcupointAimChange;
        public delegate void DelegateFindAcupointAimChange(Vector3 v3Pos);

        //刷新寻穴区域列表
        public DelegateFindAcupointAreaListFresh EventFindAcupointAreaListFresh;
        /// <summary>
        /// Receives the organ ids changed by a fengshui hint. A null array means a full refresh, as
        /// sent after a 405 reply or a state update.
        /// </summary>
        public delegate void DelegateFindAcupointAreaListFresh(int[] arrAreaList);

        /// <summary>
        /// One path parameter object, reused for every path. OnFindPathEnd compares against it by
        /// reference to ignore path ends started by other code.
        /// </summary>
        CCPFindPath aCCPFindPath = new CCPFindPath();

        /// <summary>
        /// Stores the play module only. Network handlers are registered later, in Create.
        /// </summary>
        public CLogicFindAcupoint(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        string m_GuideUI = "";


        /// <summary>
        /// Each registration here has a matching unregister in Release, so a new message type needs
        /// both lines or its handler stays attached after release.
        /// </summary>
        public override void Create()
        {
            //寻穴开始射线通讯
            ATPackage.Instance.RegistResponseCallback<BSelectExploreAreaResultMsg407>(407, HandleSelectFindAcupointAreaResult);

            //寻穴失败射线通讯
            ATPackage.Instance.RegistResponseCallback<BExploreFailMsg408>(408, HandleFindAcupointFail);

            //寻穴区域改变更新射线通讯
            ATPackage.Instance.RegistResponseCallback<BGetExploreAreaResultMsg405>(405, HandleGetFindAcupointAreaResult);

            //发现异界寻龙评价射线通讯
            ATPackage.Instance.RegistResponseCallback<BDiscoveryExploreAreaGradeMsg409>(409, HandleFindAcupointGrade);

            //开始寻龙射线通讯
            ATPackage.Instance.RegistResponseCallback<BStartExploreResult403>(403, HandleFindAcupointStart);

            //寻穴结束射线通讯
            ATPackage.Instance.RegistResponseCallback<BExploreResultMsg80>(80, HandleFindAcupointResult);

            //退出寻穴射线通讯
            ATPackage.Instance.RegistResponseCallback<SExploreEndMsg687>(687, HandleSExploreEndMsg687);

            //异界巡游寻穴信息返回射线通讯
            ATPackage.Instance.RegistResponseCallback<SResponseExploreInfoMsg886>(886, HandleSResponseExploreInfoMsg);

            // State updates run the client state machine through HandlerSUpdateExploreStateMsg.
            ATPackage.Instance.RegistResponseCallback<SUpdateExploreStateMsg893>(893, HandlerSUpdateExploreStateMsg);

            //选择boss请求返回射线通讯
            ATPackage.Instance.RegistResponseCallback<SSelectExploreBossResultMsg890>(890, HandleSSelectExploreBossResultMsg);

            //风水士启示返回射线通讯
            ATPackage.Instance.RegistResponseCallback<SFengShuiHelpResultMsg888>(888, HandleSFengShuiHelpResultMsg);

            //更新异界寻龙boss信息射线通讯
            ATPackage.Instance.RegistResponseCallback<SUpdateExploreBossInfoMsg920>(920, HandleSUpdateExploreBossInfoMsg);
            // Clears cached state when the network drops. Release removes this handler.
            m_iMoudlePlay.Master.EventOnNetGameDisconnect += OnNetDisconnect;
            // COrganSpriteFindAcupointArea's event is static, so it keeps this instance reachable
            // until Release removes the handler.
            COrganSpriteFindAcupointArea.EventShowFindAcupointBtn += ShowExploreFindAcupointBtn;
            base.Create();
        }

        /// <summary>
        /// Undoes Create. It also clears the path flag, stops the compass sound and removes the
        /// world-level handlers that HandlerSUpdateExploreStateMsg and FindRoalPath may have added.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<BSelectExploreAreaResultMsg407>(407, HandleSelectFindAcupointAreaResult);
            ATPackage.Instance.UnregistResponseCallBack<BExploreFailMsg408>(408, HandleFindAcupointFail);
            ATPackage.Instance.UnregistResponseCallBack<BGetExploreAreaResultMsg405>(405, HandleGetFindAcupointAreaResult);
            ATPackage.Instance.UnregistResponseCallBack<BDiscoveryExploreAreaGradeMsg409>(409, HandleFindAcupointGrade);
            ATPackage.Instance.UnregistResponseCallBack<BStartExploreResult403>(403, HandleFindAcupointStart);
            ATPackage.Instance.UnregistResponseCallBack<BExploreResultMsg80>(80, HandleFindAcupointResult);
            ATPackage.Instance.UnregistResponseCallBack<SExploreEndMsg687>(687, HandleSExploreEndMsg687);
            ATPackage.Instance.UnregistResponseCallBack<SResponseExploreInfoMsg886>(886, HandleSResponseExploreInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateExploreStateMsg893>(893, HandlerSUpdateExploreStateMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSelectExploreBossResultMsg890>(890, HandleSSelectExploreBossResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SFengShuiHelpResultMsg888>(888, HandleSFengShuiHelpResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateExploreBossInfoMsg920>(920, HandleSUpdateExploreBossInfoMsg);
            bFindAcupointPath = false;
            StopCompassAudio();
            // World handlers are removed only when a world exists. Removing a delegate that was
            // never added has no effect, so this is done without tracking whether it was added.
            if (m_iMoudlePlay.World != null)
            {
                m_iMoudlePlay.World.EventRefreshInMirrorState -= RefreshInMirrorState;
                if (m_iMoudlePlay.World.SelfController != null)
                {
                    m_iMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                }
            }
            m_iMoudlePlay.Master.EventOnNetGameDisconnect -= OnNetDisconnect;
            COrganSpriteFindAcupointArea.EventShowFindAcupointBtn -= ShowExploreFindAcupointBtn;
            base.Release();
        }

        /// <summary>
        /// Set on reconnect and used once: the next 886 response passes it to UpdateByMsg and then
        /// clears it.
        /// </summary>
        bool bReconnectSuccess;
        /// <summary>
        /// Drops the path flag on reconnect, so IsShowResumeFindAcupoint no longer treats the
        /// player as pathing, and marks the reconnect for the next info response.
        /// </summary>
        public override void ReconnectSuccess()
        {
            bFindAcupointPath = false;
            bReconnectSuccess = true;
            base.ReconnectSuccess();
        }

        /// <summary>
        /// Closes only UI logics that were already created and are showing, without creating them.
        /// It then drops the helper info, map points and boss entries so the next snapshot starts
        /// empty, and keeps findAcupointInfo.
        /// </summary>
        private void OnNetDisconnect()
        {
            if (this.m_iFindAcupointMapLogic != null && this.m_iFindAcupointMapLogic.IsShowing)
            {
                this.m_iFindAcupointMapLogic.Close();
            }
            if (this.m_aUiFindingAcupointTipsLogic != null && this.m_aUiFindingAcupointTipsLogic.IsShowing)
            {
                this.m_aUiFindingAcupointTipsLogic.Close();
            }
            this.fsInfo = null;
            this.curMapPoints.Clear();
            this.shareInfos.Clear();
        }

        /// <summary>
        /// Adds or updates one boss entry by eventUUId. The first entry with that id has its fields
        /// overwritten; otherwise a new entry is appended. With ids 5 and 9 listed, an update for 9
        /// overwrites the second entry and one for 12 adds a third. The red point and listeners are
        /// refreshed in both cases.
        /// </summary>
        private void HandleSUpdateExploreBossInfoMsg(SUpdateExploreBossInfoMsg920 obj)
        {
            bool bUpdate = false;
            for (int i = 0; i < shareInfos.Count; i++)
            {
                if (obj.bossInfo.eventUUId == shareInfos[i].id)
                {
                    shareInfos[i].modelId = obj.bossInfo.eventId;
                    shareInfos[i].quality = obj.bossInfo.eventQuality;
                    shareInfos[i].lastTime = obj.bossInfo.lastTime;
                    shareInfos[i].lastCount = obj.bossInfo.lastCount;
                    shareInfos[i].createName = obj.bossInfo.createName;
                    shareInfos[i].eventWorldId = obj.bossInfo.eventWorldId;
                    bUpdate = true;
                    break;
                }
            }
            if (!bUpdate)
            {
                FindAcupointShareInfo sInfo = new FindAcupointShareInfo();
                sInfo.id = obj.bossInfo.eventUUId;
                sInfo.modelId = obj.bossInfo.eventId;
                sInfo.quality = obj.bossInfo.eventQuality;
                sInfo.lastTime = obj.bossInfo.lastTime;
                sInfo.lastCount = obj.bossInfo.lastCount;
                sInfo.createName = obj.bossInfo.createName;
                sInfo.eventWorldId = obj.bossInfo.eventWorldId;
                shareInfos.Add(sInfo);
            }
            OnUpdateBossShareInfo();
        }

        /// <summary>
        /// Applies a server state change to the team target and reacts to the new state. Entering
        /// FindingAcupoint starts a path, plays a start voice and the compass sound, and subscribes
        /// to mirror refreshes. Opening watches the target organ and self for death and stops the
        /// player. Any other state stops an active path and drops the mirror handler, and every
        /// state except Opening resets the camera. Updates are ignored until the first 886 response
        /// has created findAcupointInfo.
        /// </summary>
        private void HandlerSUpdateExploreStateMsg(SUpdateExploreStateMsg893 obj)
        {
            if (findAcupointInfo == null)
            {
                return;
            }
            findAcupointInfo.UpdateTargetState(obj.state);
            //异界寻龙状态改变更新
            ProcessFindingAcupointTipUI();
            //更新状态
            E_FindAcupointState state = findAcupointInfo.State;
            // Refers to the same object as findAcupointInfo, which was checked for null above.
            CTeamTargetFindAcupoint curFindInfo = FindAcupointInfo;
            if (curFindInfo != null)
            {
                if (state == E_FindAcupointState.E_FindingAcupoint)
                {
                    FindRoalPath();
                    UIFindingAcupointTips.RefreshUi();
                    if (EventFindPathStateChanged != null)
                    {
                        EventFindPathStateChanged();
                    }
                    if (iMoudlePlay.RoleInfo != null)
                    {
                        int[] arrClient = null;
                        RoleBase aRoleBase = null;
                        // Start voices come from the job's RoleBase row, with one array for Sex 0
                        // and another for any other value.
                        AData<RoleBase>.Dict.TryGetValue(iMoudlePlay.RoleInfo.JobID, out aRoleBase);
                        if (iMoudlePlay.RoleInfo.Sex == 0)
                        {
                            arrClient = aRoleBase.arryStartExploreVoiceMenSourceID;
                        }
                        else
                        {
                            arrClient = aRoleBase.arryStartExploreVoiceWomenSourceID;
                        }
                        // Length is read only when the array exists, so a null voice array gives
                        // a length of zero and no voice is played for this job and sex.
                        int nLen = arrClient != null ? arrClient.Length : 0;
                        if (arrClient != null && nLen > 0)
                        {
                            // Random.Range with int arguments excludes the upper bound, so the
                            // index runs from 0 to nLen-1. With three clips it picks 0, 1 or 2.
                            int nIndex = UnityEngine.Random.Range(0, nLen);
                            SourceData aSourceAnimationData = null;
                            AData<SourceData>.Dict.TryGetValue(arrClient[nIndex], out aSourceAnimationData);

                            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.AudioPlay != null)
                            {
                                m_iMoudlePlay.World.AudioPlay.Play(aSourceAnimationData.SourcePath, CLogicAudioPlay.AudioType.Effect);
                            }
                        }
                    }
                    // PlayCompassAudio stops any earlier compass sound first, so repeated
                    // FindingAcupoint updates do not stack sounds.
                    PlayCompassAudio();
                    // Removing before adding keeps a single subscription however many times this
                    // state is entered.
                    m_iMoudlePlay.World.EventRefreshInMirrorState -= RefreshInMirrorState;
                    m_iMoudlePlay.World.EventRefreshInMirrorState += RefreshInMirrorState;
                }
                if (state == E_FindAcupointState.E_Opening)
                {
                    CSprite aOrganSprite = m_iMoudlePlay.World.GetSprite(curFindInfo.CurSelectAimSpriteId);
                    if (aOrganSprite != null)
                    {
                        // Both death hooks call ResetCamera, which removes them again. The camera
                        // reset on any later state other than Opening also removes them.
                        aOrganSprite.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnFindingAcupointOrganSpriteDead);
                        m_iMoudlePlay.World.Self.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnSelfDead);
                        m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);
                    }
                }
                // Stops the player only if a path is active, so ordinary movement is not
                // interrupted by leaving FindingAcupoint.
                if (state != E_FindAcupointState.E_FindingAcupoint)
                {
                    if (m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                    {
                        m_iMoudlePlay.World.Self.Stop();
                    }
                    m_iMoudlePlay.World.EventRefreshInMirrorState -= RefreshInMirrorState;
                }
                // Opening is the only state that keeps the current camera. Every other state
                // resets it and removes the death hooks.
                if (state != E_FindAcupointState.E_Opening)
                {
                    ResetCamera();
                }
            }
            // Every state message ends by passing the updated target to listeners and asking for a
            // full area refresh with a null list.
            if (EventTeamTargetUpdate != null)
            {
                EventTeamTargetUpdate(findAcupointInfo);
            }
            if (EventFindAcupointAreaListFresh != null)
            {
                EventFindAcupointAreaListFresh(null);
            }
        }

        /// <summary>
        /// Full explore snapshot. It creates the team target on first use and updates it with the
        /// reconnect flag, then replaces the boss list and the helper info entirely. The flag is
        /// cleared after one use, so only the first snapshot after a reconnect sees it.
        /// </summary>
        private void HandleSResponseExploreInfoMsg(SResponseExploreInfoMsg886 obj)
        {
            if (findAcupointInfo == null)
            {
                findAcupointInfo = new CTeamTargetFindAcupoint();
            }
            findAcupointInfo.UpdateByMsg(obj.exploreInfo, bReconnectSuccess);
            bReconnectSuccess = false;
            shareInfos.Clear();
            for (int i = 0; i < obj.exploreBoss.Count; i++)
            {
                FindAcupointShareInfo sInfo = new FindAcupointShareInfo();
                sInfo.id = obj.exploreBoss[i].eventUUId;
                sInfo.modelId = obj.exploreBoss[i].eventId;
                sInfo.quality = obj.exploreBoss[i].eventQuality;
                sInfo.lastTime = obj.exploreBoss[i].lastTime;
                sInfo.lastCount = obj.exploreBoss[i].lastCount;
                sInfo.createName = obj.exploreBoss[i].createName;
                sInfo.eventWorldId = obj.exploreBoss[i].eventWorldId;
                shareInfos.Add(sInfo);
            }
            // Without a helper, fsInfo becomes null, so HandleSFengShuiHelpResultMsg skips the
            // time update and the helper speech.
            if (obj.haveFengShui)
            {
                fsInfo = new FindAcupointFengshuishiInfo();
                fsInfo.career = obj.fsCarrer;
                fsInfo.level = obj.fsLevel;
                fsInfo.name = obj.fsName;
                fsInfo.sex = obj.fsSex;
                fsInfo.lastTime = obj.lastHelpTime;
            }
            else
            {
                fsInfo = null;
            }
            OnUpdateBossShareInfo();
            if (EventRefreshFengshuiInfo != null)
            {
                EventRefreshFengshuiInfo();
            }
        }

        /// <summary>
        /// Asks the player to leave when the server sends 687. Either button answers the server
        /// with a 688 message, and the accept path also touches the local controller.
        /// </summary>
        private void HandleSExploreEndMsg687(SExploreEndMsg687 obj)
        {
            //弹出二级弹窗询问玩家是否立即回归
            UiMessageBoxLogic aUiMessageBoxLogic = iMoudlePlay.UiMessageBoxLogic;
            aUiMessageBoxLogic.HoldTop = true;
            aUiMessageBoxLogic.OpenForLeftAndRightBtn(
                0,
                90094607,//立即脱离准备回归?
                90090047,//确定
                90090046,//取消
                () =>
                {
                    CConfirmExChangeMapResultMsg688 pack = new CConfirmExChangeMapResultMsg688();
                    pack.result = 2;//接受
                    ATPackage.Instance.SendToServer(pack, m_iMoudlePlay.Master.NetGame);
                    // Only when a controller exists, after the acceptance is sent: path protection
                    // is turned off and movement is stopped.
                    if (iMoudlePlay.World.SelfController != null)
                    {
                        iMoudlePlay.World.SelfController.SetFinPathProtected(false);
                        iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);
                    }
                },
                () =>
                {
                    //取消返回
                    CConfirmExChangeMapResultMsg688 pack = new CConfirmExChangeMapResultMsg688();
                    pack.result = 1;//拒绝
                    ATPackage.Instance.SendToServer(pack, m_iMoudlePlay.Master.NetGame);
                },
                true);
        }

        private void HandleAimPointChange(COrganSpriteFindAcupointArea organSprite, Vector3 targetVec)
        {
            if (EventFindAcupointAimChange != null)
            {
                EventFindAcupointAimChange(targetVec);
            }
        }

        /// <summary>
        /// Start reply. A successful start cancels following for a team member who is following the
        /// captain. The item notice and EventStartFindAcupointResult both need findAcupointInfo,
        /// and the notice appears only when itemModelId names a known item.
        /// </summary>
        private void HandleFindAcupointStart(BStartExploreResult403 aGameData)
        {
            if (aGameData.result && iMoudlePlay.TeamLogic.HaveTeam && iMoudlePlay.TeamLogic.IsFollowed)
            {  //队伍，并且是被跟随状态，则取消跟随
                iMoudlePlay.TeamLogic.CancelFollowCaptain(false);
            }

            CTeamTargetFindAcupoint curFindInfo = findAcupointInfo;
            if (curFindInfo != null)
            {
                //提示使用了道具   90090715 使用了{0}{1} 的{2}
                if (AData<ItemBaseData>.Dict.ContainsKey(aGameData.itemModelId))
                {
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090715)
                        , ""
                        , CTools.GetTextByTxtData(AData<ItemBaseData>.Dict[aGameData.itemModelId].name))
                    );

                }

                if (EventStartFindAcupointResult != null)
                {
                    int worldId = curFindInfo.FindAcupointWorldId;
                    EventStartFindAcupointResult(aGameData.result, worldId);
                }
            }
        }

        /// <summary>
        /// Forwards the result without storing anything locally.
        /// </summary>
        private void HandleFindAcupointResult(BExploreResultMsg80 msg)
        {
            if (EventFindAcupointResult != null)
            {
                EventFindAcupointResult(msg.result, msg.doorIds.ToArray());
            }
        }

        /// <summary>
        /// Discovery grade. It shows the event text when the event row has one, plays the grade's
        /// art effect on self when the grade row exists and self is present, then notifies any
        /// listener.
        /// </summary>
        private void HandleFindAcupointGrade(BDiscoveryExploreAreaGradeMsg409 aGameData)
        {
            WorldExploreEventData aUiAdventure = null;
            if (AData<WorldExploreEventData>.Dict.TryGetValue(aGameData.eventId, out aUiAdventure))
            {
                if (aUiAdventure.event_txt != null)
                {
                    m_iMoudlePlay.ShowNotice(aUiAdventure.event_txt);
                }
            }
            if (m_iMoudlePlay.World.Self != null && AData<AdventureGradeData>.Dict.ContainsKey(aGameData.grade))
            {
                string aGradeEffect = AData<AdventureGradeData>.Dict[aGameData.grade].grade_effect;
                if (aGradeEffect != null)
                {
                    m_iMoudlePlay.World.Self.ModelComponent.AddArtEffect(aGradeEffect, 0, Vector3.zero);
                }
            }
            if (EventFindAcupointGrade != null)
            {
                EventFindAcupointGrade(aGameData.grade, aGameData.eventId);
            }
        }

        /// <summary>
        /// Area list. On success it replaces curMapPoints entirely, casting each showState to
        /// FindAcupointAreaState and turning each name id into text, then opens the map or
        /// refreshes it with a null list. A failed result leaves the old points and the UI
        /// unchanged.
        /// </summary>
        private void HandleGetFindAcupointAreaResult(BGetExploreAreaResultMsg405 aGameData)
        {
            if (aGameData.result)
            {
                curMapPoints.Clear();
                for (int i = 0; i < aGameData.pointInfo.Count; i++)
                {
                    FindAcupointAreaInfo info = new FindAcupointAreaInfo();
                    info.eventId = aGameData.pointInfo[i].eventId;
                    info.organSprId = aGameData.pointInfo[i].eventOrganId;
                    info.state = (FindAcupointAreaState)aGameData.pointInfo[i].showState;
                    info.quality = aGameData.pointInfo[i].eventQuility;
                    // Keeps only the x and y of curPos as a 2D map position.
                    info.m_v2Pos = new UnityEngine.Vector2(aGameData.pointInfo[i].curPos.x, aGameData.pointInfo[i].curPos.y);
                    info.m_strName = CTools.GetTextByStrID(aGameData.pointInfo[i].organNameId);
                    curMapPoints.Add(info);
                }
                OnUpdateAreaInfo();
            }
        }

        private void HandleFindAcupointFail(BExploreFailMsg408 aGameData)
        {
            if (EventFindAcupointFail != null)
            {
                EventFindAcupointFail((E_FindAcupointResultType)aGameData.type);
            }
        }

        /// <summary>
        /// Boss selection. On success it closes the map if open and re-checks the tips UI; a failed
        /// selection changes nothing.
        /// </summary>
        private void HandleSSelectExploreBossResultMsg(SSelectExploreBossResultMsg890 aGameData)
        {
            if (aGameData.result)
            {
                if (this.UIFindAcupointMapLogic.IsShowing)
                {
                    this.UIFindAcupointMapLogic.Close();
                }
                ProcessFindingAcupointTipUI();
            }
        }

        /// <summary>
        /// Fengshui hint. It updates the helper's last help time, patches matching map points by
        /// organ id, and collects every hinted organ id for a partial refresh. If the map is open
        /// and the helper has a template, the helper says a random success line when points came
        /// back and a random failure line when none did.
        /// </summary>
        private void HandleSFengShuiHelpResultMsg(SFengShuiHelpResultMsg888 aGameData)
        {
            if (fsInfo != null)
            {
                fsInfo.lastTime = aGameData.lastHelpTime;
            }
            if (EventRefreshFengshuiInfo != null)
            {
                EventRefreshFengshuiInfo();
            }
            List<int> areaList = new List<int>();
            for (int i = 0; i < aGameData.pointInfo.Count; i++)
            {
                // The inner loop stops at the first matching organ id, so any later duplicate in
                // curMapPoints is not updated.
                for (int j = 0; j < curMapPoints.Count; j++)
                {
                    if (aGameData.pointInfo[i].eventOrganId == curMapPoints[j].organSprId)
                    {
                        curMapPoints[j].eventId = aGameData.pointInfo[i].eventId;
                        curMapPoints[j].organSprId = aGameData.pointInfo[i].eventOrganId;
                        curMapPoints[j].state = (FindAcupointAreaState)aGameData.pointInfo[i].showState;
                        curMapPoints[j].quality = aGameData.pointInfo[i].eventQuility;
                        curMapPoints[j].m_v2Pos = new UnityEngine.Vector2(aGameData.pointInfo[i].curPos.x, aGameData.pointInfo[i].curPos.y);
                        curMapPoints[j].m_strName = CTools.GetTextByStrID(aGameData.pointInfo[i].organNameId);
                        break;
                    }
                }
                // The id is added whether or not a local point matched, so listeners can receive
                // ids missing from curMapPoints.
                areaList.Add(aGameData.pointInfo[i].eventOrganId);
            }
            if (UIFindAcupointMapLogic.IsShowing && FSInfo != null && FSInfo.Template != null)
            {
                if (aGameData.pointInfo.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0, FSInfo.Template.active_succeed_txt.Length);
                    UIFindAcupointMapLogic.SendMasterSay(FSInfo.Template.active_succeed_txt[index].Txt, 2);
                }
                else
                {
                    int index = UnityEngine.Random.Range(0, FSInfo.Template.active_fail_txt.Length);
                    UIFindAcupointMapLogic.SendMasterSay(FSInfo.Template.active_fail_txt[index].Txt, 2);
                }
            }
            OnUpdateAreaInfo(areaList.ToArray());
        }

        /// <summary>
        /// Turns the boss share red point on if any entry has both lastTime and lastCount above
        /// zero. Entries (0, 3) and (20, 1) turn it on because of the second. An empty list turns
        /// it off, and listeners are then notified.
        /// </summary>
        void OnUpdateBossShareInfo()
        {
            bool bActive = false;
            for (int i = 0; i < ShareInfos.Count; i++)
            {
                if (ShareInfos[i].lastTime > 0 && ShareInfos[i].lastCount > 0)
                {
                    bActive = true;
                }
            }
            iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FindAcupoint_BossShare, bActive);
            if (EventRefreshBossShareInfo != null)
            {
                EventRefreshBossShareInfo();
            }
        }

        /// <summary>
        /// If the map is already showing, listeners get the changed ids, or null for a full
        /// refresh. If it is closed, the map is opened instead and the ids are not passed on.
        /// </summary>
        void OnUpdateAreaInfo(int[] areaList = null)
        {
            if (UIFindAcupointMapLogic.IsShowing)
            {
                if (EventFindAcupointAreaListFresh != null)
                {
                    EventFindAcupointAreaListFresh(areaList);
                }
            }
            else
            {
                UIFindAcupointMapLogic.Open(true);
            }
        }

        /// <summary>
        /// Area selection. On success it records the chosen organ sprite on the team target. If
        /// that sprite is loaded, it shows a notice and raises EventTeamStartFindingAcupoint with
        /// the sprite's position. The returned points then patch curMapPoints by organ id.
        /// </summary>
        private void HandleSelectFindAcupointAreaResult(BSelectExploreAreaResultMsg407 aGameData)
        {
            if (aGameData.result)
            {
                CTeamTargetFindAcupoint curFindInfo = findAcupointInfo;
                if (curFindInfo != null)
                {
                    // Stored even when the sprite is not loaded, so GetFindAcupointCurrOrganSprite
                    // and ResetCamera can look it up later.
                    curFindInfo.CurSelectAimSpriteId = aGameData.organSpriteId;
                    CSprite sprite = m_iMoudlePlay.World.GetSprite(curFindInfo.CurSelectAimSpriteId);
                    if (sprite != null)
                    {
                        WorldExploreData aWorldExploreData = null;
                        if (AData<WorldExploreData>.Dict.TryGetValue(curFindInfo.FindAcupointDataId, out aWorldExploreData))
                        {
                            m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090717)
                                , ""
                                , CTools.GetNameByOrganPosAndWorldExploreData(m_iMoudlePlay.World.GetServerPosByUnity(sprite.Position), aWorldExploreData)));
                        }
                        if (EventTeamStartFindingAcupoint != null)
                        {
                            EventTeamStartFindingAcupoint(sprite.Position);
                        }
                    }
                }
                //刷新boss信息
                for (int i = 0; i < aGameData.pointInfo.Count; i++)
                {
                    for (int j = 0; j < curMapPoints.Count; j++)
                    {
                        if (aGameData.pointInfo[i].eventOrganId == curMapPoints[j].organSprId)
                        {
                            curMapPoints[j].eventId = aGameData.pointInfo[i].eventId;
                            curMapPoints[j].organSprId = aGameData.pointInfo[i].eventOrganId;
                            curMapPoints[j].state = (FindAcupointAreaState)aGameData.pointInfo[i].showState;
                            curMapPoints[j].quality = aGameData.pointInfo[i].eventQuility;
                            curMapPoints[j].m_v2Pos = new UnityEngine.Vector2(aGameData.pointInfo[i].curPos.x, aGameData.pointInfo[i].curPos.y);
                            curMapPoints[j].m_strName = CTools.GetTextByStrID(aGameData.pointInfo[i].organNameId);
                            break;
                        }
                    }
                }
            }
            if (EventFindAcupointAreaResult != null)
            {
                EventFindAcupointAreaResult(aGameData.result, aGameData.organSpriteId);
            }
        }

        /// <summary>
        /// Closes whichever UI is showing. The tips getter creates its logic if needed, but the map
        /// field is read directly so this never creates the map logic.
        /// </summary>
        private void CloseFindAcupointUI()
        {
            if (UIFindingAcupointTips.IsShowing)
            {
                UIFindingAcupointTips.Close();
            }

            if (m_iFindAcupointMapLogic != null && m_iFindAcupointMapLogic.IsShowing)
            {
                m_iFindAcupointMapLogic.Close();
            }
        }

        /// <summary>
        /// The tips UI belongs to every state except None and InInstance, and opens only if not
        /// already showing; otherwise both explore UIs close. isShowTheTxtNotice is false when
        /// theCurShowState casts to a value below 1 and true otherwise.
        /// </summary>
        private void ProcessFindingAcupointTipUI()
        {
            CTeamTargetFindAcupoint curFindInfo = findAcupointInfo;
            if (curFindInfo != null && curFindInfo.State != E_FindAcupointState.E_None && curFindInfo.State != E_FindAcupointState.E_InInstance)
            {
                if (!UIFindingAcupointTips.IsShowing)
                {
                    if ((int)(CGameMaster.Instance.MoudlePlay.theCurShowState) < 1)
                    {
                        UIFindingAcupointTips.isShowTheTxtNotice = false;
                    }
                    else
                    {
                        UIFindingAcupointTips.isShowTheTxtNotice = true;
                    }
                    UIFindingAcupointTips.Open();
                }
            }
            else
            {
                CloseFindAcupointUI();
            }
        }

        /// <summary>
        /// Handle of the current compass sound, kept so it can be stopped. It is null when no
        /// compass sound has been started or after it is stopped.
        /// </summary>
        CAudioHelper m_aAimAudioHelper;
        private void PlayCompassAudio()
        {
            StopCompassAudio();
            m_aAimAudioHelper = m_iMoudlePlay.Master.AudioPlay.Play(91900095, CLogicAudioPlay.AudioType.Effect);
        }

        private void StopCompassAudio()
        {
            if (m_aAimAudioHelper != null)
            {
                m_aAimAudioHelper.Destory();
                m_aAimAudioHelper = null;
            }
        }

        /// <summary>
        /// The leader continues from an instance. It subscribes once to the next scene entry, then
        /// sends the quit request, so the explore UI opens in the world the player lands in.
        /// </summary>
        public void LeaderInstanceContinueFindAcupoint()
        {
            if (m_iMoudlePlay.World != null)
            {
                m_iMoudlePlay.World.EventSelfEnterScene -= SelfEnterScene;
                m_iMoudlePlay.World.EventSelfEnterScene += SelfEnterScene;
            }
            if (m_iMoudlePlay.InstanceLogic != null)
            {
                m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            }
        }

        /// <summary>
        /// Removes itself first, so the explore UI opens for only one scene entry per call to
        /// LeaderInstanceContinueFindAcupoint.
        /// </summary>
        void SelfEnterScene()
        {
            if (m_iMoudlePlay.World != null)
            {
                m_iMoudlePlay.World.EventSelfEnterScene -= SelfEnterScene;
            }
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_FindAcupoint, m_iMoudlePlay.CurWorldId);
        }

        /// <summary>
        /// Sends the start request with the chosen item id. The reply arrives in
        /// HandleFindAcupointStart.
        /// </summary>
        public void FindAcupointSelectItem(int nItemId)
        {
            message.CStartExploreMsg402 aCGameData = new message.CStartExploreMsg402();
            aCGameData.itemId = nItemId;
            ATPackage.Instance.SendToServer(aCGameData, m_iMoudlePlay.Master.NetGame);
        }

        private bool Contains<T>(T[] arrDst, T aCheck)
        {
            for (int i = 0; i < arrDst.Length; i++)
            {
                if (arrDst[i].Equals(aCheck))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sends a select request only for organ ids listed in curMapPoints. Each matching entry
        /// sends one request, so duplicate entries with the same id send more than one. The reply
        /// goes to HandleSelectFindAcupointAreaResult.
        /// </summary>
        public void FindAcupointSelectArea(int nSprId)
        {
            if (CurMapPoints != null)
            {
                for (int i = 0; i < CurMapPoints.Count; i++)
                {
                    if (CurMapPoints[i].organSprId == nSprId)
                    {
                        message.CSelectExplreAreaMsg406 aCGameData = new message.CSelectExplreAreaMsg406();
                        aCGameData.organSpriteId = nSprId;
                        ATPackage.Instance.SendToServer(aCGameData, m_iMoudlePlay.Master.NetGame);
                    }
                }
            }
        }

        bool m_bIsFindAcupointCreateTeam;

        //开始寻龙
        public void FindAcupointStart()
        {
            // Starting only opens the map UI and sends nothing to the server.
            OpenFindAcupointStart();
        }

        private void OnOpenFindWindow(CTeamInfo aTeamInfo)
        {
            m_bIsFindAcupointCreateTeam = false;
            OpenFindAcupointStart();
            ProcessFindingAcupointTipUI();
        }

        private void OpenFindAcupointStart()
        {
            UIFindAcupointMapLogic.Open();
        }

        //继续寻穴对话框点击确认
        public void FindeAcupointContinue()
        {
            // With no map points cached, the area list is requested, and its 405 reply opens the
            // map through OnUpdateAreaInfo. With points cached, the map opens at once.
            if (CurMapPoints != null)
            {
                if (CurMapPoints == null || CurMapPoints.Count == 0)
                {
                    ATPackage.Instance.SendToServer(new CGetExploreAreaMsg404(), m_iMoudlePlay.Master.NetGame);
                }
                else
                {
                    UIFindAcupointMapLogic.Open();
                }
            }
        }

        /// <summary>
        /// Sends the cancel request and changes no local state itself.
        /// </summary>
        public void FindAcupointCancel()
        {
            message.CCancelExploreMsg81 aCGameData = new message.CCancelExploreMsg81();
            ATPackage.Instance.SendToServer(aCGameData, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 寻穴还没到达目标地点，里面点击继续寻穴
        /// </summary>
        public void ResumeFindAcupoint()
        {

        }

        /// <summary>
        /// Restarts the path only in FindingAcupoint and ignores every other state.
        /// </summary>
        public void GoOnFindAcupoint()
        {
            CTeamTargetFindAcupoint curFindInfo = findAcupointInfo;
            if (curFindInfo != null && curFindInfo.State == E_FindAcupointState.E_FindingAcupoint)
            {
                FindRoalPath();
            }
        }

        /// <summary>
        /// Paths the player to the selected organ. It returns at once without a module, world or
        /// controller. Only when GetFindAcupointCurrOrganSprite finds a target does it turn off
        /// auto fight, mount if not riding and start a System-level path. EventFindPathStateChanged
        /// is raised in both cases.
        /// </summary>
        public void FindRoalPath()
        {
            // The object casts compare references directly, bypassing any overloaded equality
            // operator on these types.
            if ((object)m_iMoudlePlay == null || (object)m_iMoudlePlay.World == null || (object)m_iMoudlePlay.World.SelfController == null)
            {
                return;
            }
            COrganSpriteBase aOrganSprite = GetFindAcupointCurrOrganSprite();
            if (aOrganSprite != null)
            {
                if (iMoudlePlay.LogicAutoFight != null)
                {
                    iMoudlePlay.LogicAutoFight.FightAutoing = false;
                }
                if (m_iMoudlePlay.World.SelfController.DirverType != CPlayerController.E_DirverType.Ride)
                {
                    m_iMoudlePlay.LogicMount.ApplyEnterHourse(true);
                }

                // World id 0 is sent with the organ's position as the target. The same parameter
                // object is refilled for each path.
                aCCPFindPath.DstWorldId = 0;
                aCCPFindPath.Level = E_FindPathLevel.System;
                aCCPFindPath.V3CP = aOrganSprite.Position;

                // Set before the path starts, so IsShowResumeFindAcupoint hides the resume option
                // while it runs. OnFindPathEnd, Release and ReconnectSuccess clear it.
                bFindAcupointPath = true;
                // Removing before adding keeps one subscription when FindRoalPath runs again
                // before the previous path ends.
                m_iMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                m_iMoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aCCPFindPath);
            }

            if (EventFindPathStateChanged != null)
            {
                EventFindPathStateChanged();
            }
        }


        /// <summary>
        /// Raises EventFindPathStateChanged only in FindingAcupoint; the mirror flag itself is not
        /// read.
        /// </summary>
        void RefreshInMirrorState(bool bInMirror)
        {
            if (findAcupointInfo != null && findAcupointInfo.State == E_FindAcupointState.E_FindingAcupoint)
            {
                if (EventFindPathStateChanged != null)
                {
                    EventFindPathStateChanged();
                }
            }
        }

        /// <summary>
        /// Ignores path ends for any other parameter object. On a matching end it unsubscribes and
        /// clears the path flag. On arrival it triggers the explore area organ if the player is
        /// touching it and removes its operation button. If the path ends without arriving,
        /// listeners get the target again.
        /// </summary>
        private void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (this.aCCPFindPath != aFindPathPara)
            {
                return;
            }
            m_iMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;

            bFindAcupointPath = false;
            if (bArrive)
            {
                // Looks the organ up by its explore area type, not by CurSelectAimSpriteId.
                COrganSpriteBase organ = m_iMoudlePlay.World.GetOrganSpriteByModelType(E_OrganType.E_Organ_FindAcupointArea, true);
                if (organ != null && organ.IsCollisioned())
                {
                    organ.TriggerOrgan();
                    if (m_iMoudlePlay.UiMainOperaBtnLogic != null && m_iMoudlePlay.UiMainOperaBtnLogic.IsShowing)
                    {
                        m_iMoudlePlay.UiMainOperaBtnLogic.RemoveMainOperaBtnInfoInList(RENLABEX.Ui.E_MainOperaBtnType.Organ_Normal, organ.SpriteId);
                    }
                }
            }
            else
            {
                if (EventTeamTargetUpdate != null)
                {
                    EventTeamTargetUpdate(findAcupointInfo);
                }
            }

            if (EventFindPathStateChanged != null)
            {
                EventFindPathStateChanged();
            }
        }
        /// <summary>
        /// Builds the compass list from bag items of the compass type, one entry per Meta. A usable
        /// item (state 0) goes before the first entry with a different state; any item goes before
        /// the first entry of its own state with a larger nModelId. This keeps usable compasses
        /// first and each state group sorted by model id. With usable 30, usable 10 and then
        /// unusable 20, and bOnlyCanUse false, the result is 10, 30, 20.
        /// </summary>
        public List<CItemBaseInfo> GetFindAcupointCompassList(int nWorldId, bool bOnlyCanUse = true)
        {
            List<CItemBaseInfo> aCompassList = new List<CItemBaseInfo>();
            CItemBaseCell[] allBag = m_iMoudlePlay.ItemLogic.GetAllItem(true);
            if (allBag != null)
            {
                for (int i = 0; i < allBag.Length; i++)
                {
                    if (allBag[i] != null && allBag[i].Meta != null && allBag[i].Meta.aModelData != null && allBag[i].Meta.aModelData.type == (int)EItemType.E_FindAcupoint && !aCompassList.Contains(allBag[i].Meta))
                    {
                        int compassState = IsCompassCanUse(allBag[i].Meta, nWorldId);

                        if (!bOnlyCanUse || compassState == 0)
                        {
                            int index = 0;
                            for (index = 0; index < aCompassList.Count; index++)
                            {
                                if (compassState != IsCompassCanUse(aCompassList[index], nWorldId))
                                {
                                    //不同状态时，可用 > 置灰
                                    if (compassState == 0)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (aCompassList[index].nModelId > allBag[i].Meta.nModelId)
                                    {
                                        break;
                                    }
                                }

                            }

                            aCompassList.Insert(index, allBag[i].Meta);
                        }
                    }
                }
            }

            return aCompassList;
        }

        /// <summary>
        /// Returns 0 when the item's model data allows this world, otherwise a fixed non-zero text
        /// id. Callers treat 0 as usable.
        /// </summary>
        public int IsCompassCanUse(CItemBaseInfo cItemBaseInfo, int nWorldId)
        {
            int state_txt_id = 0;

            if (!cItemBaseInfo.aModelData.CheckWorldCanUse(nWorldId))
            {
                state_txt_id = 90091146;
            }

            return state_txt_id;
        }

        /// <summary>
        /// Turns each map point's organ id into a loaded sprite of Organ type. Points with a
        /// missing sprite or another type are skipped, so the result can be shorter than
        /// curMapPoints.
        /// </summary>
        public List<COrganSpriteBase> GetFindAcupointOrganSpriteList()
        {
            List<COrganSpriteBase> aOrganSpriteList = new List<COrganSpriteBase>();
            if (this.CurMapPoints != null)
            {
                for (int i = 0; i < CurMapPoints.Count; i++)
                {
                    CSprite aOrganSprite = m_iMoudlePlay.World.GetSprite(CurMapPoints[i].organSprId);
                    if (aOrganSprite != null && aOrganSprite.SpriteType == CSprite.ESpriteType.Organ)
                    {
                        aOrganSpriteList.Add(aOrganSprite as COrganSpriteBase);
                    }
                }
            }
            return aOrganSpriteList;
        }

        /// <summary>
        /// Returns the selected organ sprite only in FindingAcupoint and only when it is loaded and
        /// of Organ type, otherwise null. FindRoalPath, IsSelfInOrganArea and IsCollisionTarget
        /// treat null as no target.
        /// </summary>
        public COrganSpriteBase GetFindAcupointCurrOrganSprite()
        {
            CTeamTargetFindAcupoint curFindInfo = findAcupointInfo;
            if (curFindInfo != null && curFindInfo.State == E_FindAcupointState.E_FindingAcupoint)
            {
                CSprite aOrganSprite = m_iMoudlePlay.World.GetSprite(curFindInfo.CurSelectAimSpriteId);
                if (aOrganSprite != null && aOrganSprite.SpriteType == CSprite.ESpriteType.Organ)
                {
                    return aOrganSprite as COrganSpriteBase;
                }
            }
            return null;
        }

        public bool IsSelfInOrganArea()
        {
            COrganSpriteBase aOrganSprite = GetFindAcupointCurrOrganSprite();
            if (aOrganSprite != null)
            {
                return aOrganSprite.IsCollisioned();
            }
            return false;
        }

        /// <summary>
        /// Resets the camera reversal and removes the two death hooks added on entering Opening.
        /// The organ hook is removed only if that sprite is still loaded.
        /// </summary>
        private void ResetCamera()
        {
            if ((object)m_iMoudlePlay != null && (object)m_iMoudlePlay.World != null)
            {
                CWorldPlay world = m_iMoudlePlay.World;
                if (world != null && world.MyLogicCamera != null && world.Self != null)
                {
                    CLogicCamera camera = world.MyLogicCamera;

                    camera.RestCameraReverse();
                    world.Self.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnSelfDead);

                    if (FindAcupointInfo != null)
                    {
                        CTeamTargetFindAcupoint curInfo = (CTeamTargetFindAcupoint)FindAcupointInfo;
                        CSprite sprite = world.GetSprite(curInfo.CurSelectAimSpriteId);
                        if ((object)sprite != null)
                        {
                            sprite.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnFindingAcupointOrganSpriteDead);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A death of the target organ ends the opening view through ResetCamera, which also
        /// removes this hook.
        /// </summary>
        void OnFindingAcupointOrganSpriteDead(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            ResetCamera();
        }

        /// <summary>
        /// A death of the local player ends the opening view through ResetCamera, which also
        /// removes this hook.
        /// </summary>
        void OnSelfDead(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            ResetCamera();
        }
        //处理建筑可否点击规则
        public bool IsCollisionTarget()
        {
            // True only when a current target exists, has template data and is touching the
            // player.
            bool ret = false;
            COrganSpriteBase ros = GetFindAcupointCurrOrganSprite();
            if (ros != null)
            {
                if (ros.TemplateData != null)
                {
                    ret = ros.IsCollisioned();
                }
            }
            return ret;
        }

        /// <summary>
        /// Offers resume only in FindingAcupoint and only while no path started by FindRoalPath is
        /// running.
        /// </summary>
        public bool IsShowResumeFindAcupoint()
        {
            if (FindAcupointInfo == null)
            {
                return false;
            }
            
            return FindAcupointInfo.State == E_FindAcupointState.E_FindingAcupoint && !bFindAcupointPath;
        }
        /// <summary>
        /// Blocks auto fight only in FindingAcupoint while self has an active pathing state; every
        /// other case allows it.
        /// </summary>
        public bool IsCanFightAutoing()
        {
            if (FindAcupointInfo != null && FindAcupointInfo.State == E_FindAcupointState.E_FindingAcupoint)
            {
                if (iMoudlePlay.World.Self != null)
                {
                    if (iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                    {
                        return false;
                        
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A change in organ button visibility only forwards a path-state notification; the sprite
        /// and flag are not read.
        /// </summary>
        void ShowExploreFindAcupointBtn(COrganSpriteFindAcupointArea sprite, bool isShow)
        {
            if (EventFindPathStateChanged != null)
            {
                EventFindPathStateChanged();
            }
        }

        /// <summary>
        /// True from the moment FindRoalPath starts a path until its OnFindPathEnd, or until
        /// Release or a reconnect clears it.
        /// </summary>
        bool bFindAcupointPath = false;


        //==================主界面寻龙按钮的逻辑======================================
        public string GetFindAcupointFunctionTxt()
        {
            // Picks the main button label by state: no target or None, Continue, FindingAcupoint
            // split by whether a path is active, Opening and InInstance. Any other state gives an
            // empty string.
            CTeamTargetFindAcupoint curFindInfo = findAcupointInfo;
            if (curFindInfo == null)
            {
                return CTools.GetTextByStrID(90090061);// 主界面寻龙按钮 "寻龙"
            }
            else
            {
                switch (curFindInfo.State)
                {
                    case E_FindAcupointState.E_None:
                        {
                            return CTools.GetTextByStrID(90090061);// 主界面寻龙按钮 "寻龙"
                        }
                    case E_FindAcupointState.E_FindAcupointContinue:
                        {
                            return CTools.GetTextByStrID(90090077);// 主界面寻龙按钮 "继续寻龙"
                        }
                    case E_FindAcupointState.E_FindingAcupoint:
                        {
                            if (m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                            {
                                return CTools.GetTextByStrID(90090062);// 主界面寻龙按钮 "停止导航"
                            }
                            else
                            {
                                return CTools.GetTextByStrID(90090117);// 主界面寻龙按钮 "导航回寻龙点"
                            }
                        }
                    case E_FindAcupointState.E_Opening:
                        {
                            return CTools.GetTextByStrID(90090062);// 主界面寻龙按钮 "停止导航"
                        }
                    case E_FindAcupointState.E_InInstance:
                        {
                            return CTools.GetTextByStrID(90090067);// 主界面寻龙按钮 "继续打龙"
                        }
                }
            }
            return "";
        }

        /// <summary>
        /// Main button action, following the labels: start for no target or None, continue for
        /// Continue, and in FindingAcupoint restart the path and refresh listeners only when no
        /// path is active. Opening, InInstance and any other state do nothing here.
        /// </summary>
        public void FindAcupointFunction(string GuideUI)
        {
            m_GuideUI = "";
            m_GuideUI = GuideUI;
            CTeamTargetFindAcupoint curFindInfo = findAcupointInfo;
            if (curFindInfo == null)
            {
                FindAcupointStart();
            }
            else
            {
                switch (curFindInfo.State)
                {
                    case E_FindAcupointState.E_None:
                        {
                            FindAcupointStart();
                        }
                        break;
                    case E_FindAcupointState.E_FindAcupointContinue:
                        {
                            FindeAcupointContinue();
                        }
                        break;
                    case E_FindAcupointState.E_FindingAcupoint:
                        {
                            if (!m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                            {
                                FindRoalPath();

                                UIFindingAcupointTips.RefreshUi();
                                if (EventTeamTargetUpdate != null)
                                {
                                    EventTeamTargetUpdate(findAcupointInfo);
                                }

                                if (EventFindPathStateChanged != null)
                                {
                                    EventFindPathStateChanged();
                                }
                            }
                        }
                        break;
                }
            }
        }
        //==========================================================================
        public delegate void DelegateTeamTargetUpdate(CTeamTargetFindAcupoint aTargetInfo);
        /// <summary>
        /// Receives the current team target after each state message, each path that ends without
        /// arriving and each restart from the main button.
        /// </summary>
        public DelegateTeamTargetUpdate EventTeamTargetUpdate;

    }
}
