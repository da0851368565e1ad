/*
 * Runs the play module's scene switching, per-frame ticking and touch input, and handles several
 * scene-related server messages. HandleChangeScene calls ChangeMap, which sets m_bLoadingEmpty,
 * clears world data and opens the loading window. The next OnLevelLoaded call clears scene
 * resources and starts LoadWorldData. A later call, with the flag cleared, opens UI, starts the
 * map preload and runs InitScene, which may wait for weather and may defer DoRealInitScene behind
 * a first-entry movie. The loading screen closes once m_bAheadLoadFinish and m_bSceneLoaded are
 * both true, in either order. Inside the battle server, coin and material subscribers are cached
 * and restored on leaving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LiteExtra;
using static RENLABEX.Game.CWorldPlay;
using LiteCommon;
using LiteCommon.Coroutine;
using LiteCommon.Package;
using RENLABEX.Engine;
using RENLABEX.Game.Manager;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Net;
using message;
using RENLABEX.Engine.Movie;
using RENLABEX.SDK;

namespace RENLABEX.Game {

    public partial class CMoudlePlay : IMoudle {
        #region Private Methods 内部接口
        /// <summary>
        /// Only acts inside the battle server. Wishing room, warmup, battle and exceed-legend
        /// worlds return early, so their subscribers stay attached. Any other world type moves the
        /// invocation lists of the coin-changed and material-update events into the cache arrays
        /// and leaves both events null until OnEventBattleServer(false) restores them.
        /// </summary>
        public void SuspendUpdateEvent(int worldType) {
            if(!bInBattleServer) { return; }

            switch(worldType) {
                case (int)WorldType.WishingRoomWorldType:
                case (int)WorldType.WarmupWorldType:
                case (int)WorldType.BattleWorldType:      //战场地图不缓存
                case (int)WorldType.ExceedLegendWorldType: {
                        return;
                    }
            }

            // If the arrays already hold a list, a null event leaves that list in place, because
            // CacheUpdateEvent returns early. If subscribers were added in the meantime, the
            // arrays are overwritten with the new list.
            CacheUpdateEvent(ref EventCoinNumChanged, ref m_arrEventCoinNumChanged);
            CacheUpdateEvent(ref ItemLogic.EventUpdateMaterial, ref m_arrEventUpdateMaterial);
        }
        /// <summary>
        /// A null array means nothing is cached, and the method returns false. Otherwise the cached
        /// list is rebuilt into one multicast delegate and placed ahead of whatever subscribed
        /// while suspended. For example, cached [A, B] plus current C gives A, B, C. Nulling the
        /// array makes a second restore a no-op.
        /// </summary>
        private bool RestoreUpdateEvent<T>(ref T targetDelegate, ref System.Delegate[] restoreArr) where T : class {
            if(restoreArr == null) { return false; }
            System.Delegate curUpdateDelegate = System.Delegate.Combine(restoreArr);
            targetDelegate = System.Delegate.Combine(curUpdateDelegate, targetDelegate as System.Delegate) as T;
            restoreArr = null;
            RENLABEXDebug.Log("----------------还原货币回调");
            return true;
        }

        /// <summary>
        /// T is constrained only to class, so the is-Delegate check keeps non-delegate types out. A
        /// null event returns without touching the array. Otherwise the array gets a snapshot of
        /// the subscribers, and the event is nulled so raising it reaches none of them.
        /// </summary>
        private void CacheUpdateEvent<T>(ref T targetDelegate, ref System.Delegate[] restoreArr) where T : class {
            if(targetDelegate == null) { return; }
            if(!(targetDelegate is System.Delegate)) { return; }
            restoreArr = (targetDelegate as System.Delegate).GetInvocationList();
            targetDelegate = null;
            RENLABEXDebug.Log("----------------清空货币回调");
        }
        
        /// <summary>
        /// Entering does nothing here, because SuspendUpdateEvent does the caching. Leaving
        /// restores both events. The generic arguments must match the declared types of the two
        /// event fields.
        /// </summary>
        private void OnEventBattleServer(bool IsEnter) {
            if(!IsEnter) {
                RestoreUpdateEvent<System.Action<E_CoinType, int, int>>(ref EventCoinNumChanged, ref m_arrEventCoinNumChanged);
                RestoreUpdateEvent<CLogicItem.DelegateUpdateMaterial>(ref ItemLogic.EventUpdateMaterial, ref m_arrEventUpdateMaterial);
            }
        }

        /// <summary>
        /// Role info is updated before the event is raised, so listeners read the new peak-level
        /// values.
        /// </summary>
        private void HandlePeakPointInfo(SSendPeakProintInfoMsg1504 obj) {
            if(RoleInfo != null) {
                RoleInfo.SetUpPeakLevelAddProperty(obj);
            }

            if(EventRefreshPeakLevelAddProperty != null) {
                EventRefreshPeakLevelAddProperty();
            }
        }

        /// <summary>
        /// Applies the confirmed name to role info and to the self sprite, then raises the event.
        /// Finally it closes the rename window and drops the reference, so a later result does not
        /// close it twice.
        /// </summary>
        private void HandleChangeRoleName(SRoleChangeNameResultMsg1556 msg) {
            if(RoleInfo != null) {
                RoleInfo.RoleName = msg.newName;
            }

            if(World != null && World.Self != null) {
                World.Self.Name = msg.newName;
            }

            if(EventChangeSelfNewName != null) {
                EventChangeSelfNewName();
            }

            if(m_ChangeNameLogic != null) {
                m_ChangeNameLogic.Close();
                m_ChangeNameLogic = null;
            }
        }

        /// <summary>
        /// 清除地界子技能
        /// </summary>
        private void HandleSCleanGuidMapSkill694(SCleanGuidMapSkill694 obj) {
            // m_iRoleInfo is not null-checked, so this handler relies on Init having created it.
            m_iRoleInfo.SkillInfo.HandleCleanGuidMapSkill();
        }

        /// <summary>
        /// Runs in two passes. While m_bLoadingEmpty is set (by Init or ChangeMap), it resets the
        /// joystick, drops both scene-persist resource types and frees memory. It then clears the
        /// flag and starts LoadWorldData, returning early. A call with the flag clear frees memory
        /// again and does the UI, preload and scene setup.
        /// </summary>
        public void OnLevelLoaded() {
            if(m_bLoadingEmpty) {
                UIJoyStick.Reset(); // 解决进入下一个地图特效残留的问题
                ResourceManager.Instance.ClearResourceByType(ResourceManager.E_ResourcePersistType.PersistScene);
                ResourceManager.Instance.ClearResourceByType(ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease);
                // Outside the battle server resources are force-released. Inside it, only unused
                // asset bundles are unloaded and an asynchronous GC is requested.
                if(!bInBattleServer) {
                    ResourceManager.Instance.MustRelease();
                } else {
                    PackageLoader.UnLoadUnUsedAssetBundles();
                    PackageLoader.AsyncSystemGC(null);
                }
                m_bLoadingEmpty = false;

                m_iWorld.LoadWorldData(m_nCurWorldId);
                return;
            }

            // 这句卡了至少2帧
            if(!bInBattleServer) {
                ResourceManager.Instance.MustRelease();
            } else {
                PackageLoader.UnLoadUnUsedAssetBundles();
                PackageLoader.AsyncSystemGC(null);
            }

            // The first world gets only joystick, notice and skill UI. Other worlds open the
            // resident UI, which InitResidentUI guards so that it opens only once.
            if(!World.IsFirstWorld())
                InitResidentUI();
            else
                InitFirstWorldUI();

            PreLoad();
            // Set before scene init, so DoRealInitScene can close the loading screen right away if
            // the preload has already finished.
            m_bSceneLoaded = true;
            // With a weather config, scene init is held in a coroutine until weather
            // initialisation is dispatched.
            if(!Singleton<CWeatherManager>.Instance.HaveWeatherConfig) {
                _InitSceneInner();
            } else {
                CoroutineManager.Instance.StartCoroutineSingle(InitSceneCoro());
            }
        }

        private void _InitSceneInner() {
            InitScene();
        }

        /// <summary>
        /// Waits for the System_WeatherInited dispatch. The lambda handed to WaitForEvent starts
        /// the weather run, and scene init follows once the wait ends.
        /// </summary>
        private IEnumerator InitSceneCoro() {
            yield return new WaitForEvent((int)E_DISPATCHMSG.System_WeatherInited, null, false, () =>
            {
                Singleton<CWeatherManager>.Instance.StartRunWeather();
            });

            _InitSceneInner();
        }

        /// <summary>
        /// The camera and world rules are set up even when a movie plays. In that case
        /// DoRealInitScene is not called here but runs later as the movie's back action.
        /// </summary>
        public void InitScene() {
            Singleton<CAutoPopManager>.Instance.StartInit();    // 并行，通知弹窗地图加载完成
            World.InitCamera();
            World.InitWorldRule();
            if(!CheckPlayOrNotFirstEnterMapMovie()) {
                DoRealInitScene();
            }
        }

        /// <summary>
        /// The first scene after Init sends the first-enter message, clears IsFirstEnterScene and
        /// requests all base info. Every later scene sends the change-scene-ok message instead.
        /// </summary>
        private void DoRealInitScene() {
            if(IsFirstEnterScene) {
                CFirstEnterOk22 msg = new CFirstEnterOk22();
                ATPackage.Instance.SendToServer(msg, Master.NetGame);
                IsFirstEnterScene = false;
                CLogicBase.RequestBaseInfoAll();
            } else {
                CChangeSceneOkMsg94 msg = new CChangeSceneOkMsg94();
                ATPackage.Instance.SendToServer(msg, Master.NetGame);
            }

            // Worlds of type 2 and 3 skip the function notice setup.
            if(CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type!=3
                && CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 2) {
                UIMainWnd.InitTheFunctionNotice();
            }
            World.EnterSceneAndInit();

            // 弹窗处理
            if(m_bAheadLoadFinish && m_bSceneLoaded) {
                CGameMaster.Instance.CloseMainSceneLoading();
            }
            // One-shot timer that starts the auto popups through OnPopupAD.
            TimeCallBack.BeginForNormalCallBack(this, 1, OnPopupAD, TimeCallBack.E_Style.E_Style_Once);
        }

        void OnPopupAD(object iTarget) {
            Singleton<CAutoPopManager>.Instance.StartPop();
        }

        /// <summary>
        /// Returns true only when a movie actually starts, which makes InitScene skip
        /// DoRealInitScene. The template must name a movie, and World.IsOpenWorld must not already
        /// report the world id. Recording the id afterwards means each role sees a map's movie only
        /// on its first entry.
        /// </summary>
        private bool CheckPlayOrNotFirstEnterMapMovie() {
            if(World.DatWorldTemplate != null && !string.IsNullOrEmpty(World.DatWorldTemplate.movie_play)) {
                string key = CurWorldId.ToString();
                if(World.IsOpenWorld(key)) {
                    return false;
                }

                MoviePlayerManager.Instance.m_BackAction = DoRealInitScene;
                MoviePlayerManager.Instance.EvtOnStart += FirstEnterMapMovieStart;
                MoviePlayerManager.Instance.Play(World.DatWorldTemplate.movie_play, E_PlayType.Overlay);

                AddOpenWorld(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends the id and a comma to a per-role local setting keyed by role id plus "movie".
        /// For example, role 1001 with stored "5," and value "7" stores "5,7,". Duplicates are not
        /// checked.
        /// </summary>
        public void AddOpenWorld(string value) {
            string rolemovie = RoleInfo.RoleId.ToString() + "movie";
            string mapid = LocalSettingHelper.GetString(rolemovie);
            mapid = mapid + value + ",";
            LocalSettingHelper.SetString(rolemovie, mapid);
        }

        /// <summary>
        /// Unsubscribes itself, so it runs once per movie start, and closes the loading UI as soon
        /// as playback begins.
        /// </summary>
        private void FirstEnterMapMovieStart() {
            MoviePlayerManager.Instance.EvtOnStart -= FirstEnterMapMovieStart;
            Master.UiLoading.Close();
        }

        public void SendBattleServerLeaveMsg() {
            CBackToGameMsg636 msg = new CBackToGameMsg636();
            ATPackage.Instance.SendToServer(msg, Master.NetGame);
        }

        /// <summary>
        /// Ticks the world first, then each logic subsystem that exists, in a fixed order, with the
        /// battle server and social logic last. Each null check lets subsystems that are not yet
        /// created be skipped.
        /// </summary>
        public void Update(float fDeltaTime) {
            if(m_iWorld != null)
                m_iWorld.Update(fDeltaTime);

            if(m_iLogicUnion != null)
                m_iLogicUnion.Update(fDeltaTime);

            if(m_iLogicTask != null)
                m_iLogicTask.Update(fDeltaTime);

            if(m_iLogicFight != null)
                m_iLogicFight.Update(fDeltaTime);

            if(m_iLogicInteractionAim != null)
                m_iLogicInteractionAim.Update(fDeltaTime);

            if(m_iLogicAutoFight != null)
                m_iLogicAutoFight.Update(fDeltaTime);

            if(m_iLogicRedBag != null)
                m_iLogicRedBag.Update(fDeltaTime);

            if(m_iLogicFieldBoss != null)
                m_iLogicFieldBoss.Update(fDeltaTime);

            if(m_aLogicDungeon != null)
                m_aLogicDungeon.Update(fDeltaTime);

            if(TrialLogic != null)
                TrialLogic.Update(fDeltaTime);

            if(m_aLogicScript != null)
                m_aLogicScript.Update(fDeltaTime);

            if(m_iLogicTeam != null)
                m_iLogicTeam.Update(fDeltaTime);

            if(m_aLogicMount != null)
                m_aLogicMount.Update(fDeltaTime);

            if(m_iLogicMove != null)
                m_iLogicMove.Update(fDeltaTime);

            if(m_aLogicTimer != null)
                m_aLogicTimer.Update(fDeltaTime);

            if(SamsaraLogic != null)
                SamsaraLogic.Update(fDeltaTime); 
            
            if(TransmigrationLogic != null)
                TransmigrationLogic.Update(fDeltaTime);

            if(ExplorationLogic != null)
                ExplorationLogic.Update(fDeltaTime);

            if(m_aLogicFollow != null)
                m_aLogicFollow.Update(fDeltaTime);

            if(LogicOperateActivity != null)
                LogicOperateActivity.Update(fDeltaTime);

            if(InstanceLogic != null)
                InstanceLogic.Update(fDeltaTime);

            if(m_iLogicUnionWar != null)
                m_iLogicUnionWar.Update(fDeltaTime);

            if(m_aLogicPersonalDungeon != null) {
                m_aLogicPersonalDungeon.Update(fDeltaTime);
            }

            UpdateOverseas(fDeltaTime);

            // Hidden debug toggle. Holding a touch for 2 seconds flips network recording and
            // disarms it. The timer accumulates Time.deltaTime, not fDeltaTime. For example, 0.5 s
            // frames reach 2.0 after four frames.
            if(bTouching) {
                m_fDebugOpen += Time.deltaTime;
                if(m_fDebugOpen >= 2f) {
                    CGameMaster.Instance.bOpenRecordNet = !CGameMaster.Instance.bOpenRecordNet;
                    m_fDebugOpen = 0;
                    bTouching = false;
                }
            }

            if(m_aBattleServer != null) {
                m_aBattleServer.Tick(fDeltaTime);
            }

            if(m_iLogicSocial != null)
                m_iLogicSocial.Update(fDeltaTime);
        }

        /// <summary>
        /// Mount runs before world in the late update.
        /// </summary>
        public void LateUpdate() {
            if(m_aLogicMount != null) {
                m_aLogicMount.LateUpdate();
            }

            if(m_iWorld != null) {
                m_iWorld.LateUpdate();
            }
        }

        #region Input

        /// <summary>
        /// Clears both tracked touches, so lifting either finger ends the whole pinch. It then lets
        /// the camera clamp the zoom that the pinch produced.
        /// </summary>
        private void ZoomEnd() {
            m_aTouch1 = null;
            m_aTouch2 = null;
            if(m_iWorld != null && m_iWorld.MyLogicCamera != null) {
                m_iWorld.MyLogicCamera.CheckAndRestrict();
            }
        }

        /// <summary>
        /// Input is ignored while the camera animation states are active. A processed event goes
        /// through three stages: tap hit-testing, two-finger pinch zoom tracking, and the
        /// long-press debug flag.
        /// </summary>
        public void HandleInput(InputData iInputData) {
            if(World == null || World.Self == null || World.Self.MechStatus == null || iInputData == null) return;
            // 相机播放动画拒绝响应输入
            if(World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimating, CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimatingCanMove))
                return;

            // single finger only, don't show for multi-touch
            if (iInputData.eInputType == T_InputType.E_Touch) {
                // Taps are hit-tested only while fewer than two touches are tracked, so taps
                // during a pinch do nothing. A hit on a sprite raises EventTapPlayer, a miss
                // raises EventClickBlank, and a hit on a non-sprite actor raises neither.
                if ((m_aTouch1 == null || m_aTouch2 == null)) {

                    TouchInputData iData = iInputData as TouchInputData;

                    // Returns from the whole method, so the zoom and debug bookkeeping below is
                    // skipped for this event as well.
                    if (Camera.main == null || iData == null) return;
                    ColliderInfo iInfo = CSimpleColliderManager.Instance.TestIn(iData.aData.pos, (int)CSimpleColliderManager.EFilter.Sprite);

                    if (iInfo != null) {
                        if(iInfo.Actor is CSprite && EventTapPlayer != null) {
                            EventTapPlayer(iInfo.Actor as CSprite);
                        }
                    } else {
                        if(EventClickBlank != null){
                            EventClickBlank();
                        }
                    }
                }
            }

            #region Zoom
            // Registers the first two touches as pinch fingers, and any third is ignored. Once
            // both are tracked, their distance becomes the baseline for the next drag.
            if(iInputData.eInputType == T_InputType.E_Touch_Begin) {
                if(m_aTouch1 != null && m_aTouch2 != null) return;

                TouchInputData iData = iInputData as TouchInputData;
                if(iData == null || iData.aData == null) return;

                if(m_aTouch1 == null) {
                    m_aTouch1 = new CTouchHelper();
                    m_aTouch1.m_nTouchId = iData.aData.touchID;
                    m_aTouch1.m_v2Pos = iData.aData.pos;
                } else if(m_aTouch2 == null) {
                    m_aTouch2 = new CTouchHelper();
                    m_aTouch2.m_nTouchId = iData.aData.touchID;
                    m_aTouch2.m_v2Pos = iData.aData.pos;
                }

                if(m_aTouch1 != null && m_aTouch2 != null) {
                    m_fZoomDistance = Vector2.Distance(m_aTouch1.m_v2Pos, m_aTouch2.m_v2Pos);
                }


            }

            // A drag by either pinch finger updates its position and scales the camera depth by
            // old distance over new. For example, spreading from 200 to 250 gives 0.8, so the
            // camera zooms in, and pinching from 200 to 100 gives 2.0. The new distance becomes
            // the next baseline.
            if(iInputData.eInputType == T_InputType.E_Drag) {
                if(m_aTouch1 != null && m_aTouch2 != null) {
                    DragInputData iData = iInputData as DragInputData;
                    if(iData != null && iData.aData != null) {
                        if(iData.aData.touchID == m_aTouch1.m_nTouchId || iData.aData.touchID == m_aTouch2.m_nTouchId) {
                            if(iData.aData.touchID == m_aTouch1.m_nTouchId) m_aTouch1.m_v2Pos = iData.aData.pos;
                            if(iData.aData.touchID == m_aTouch2.m_nTouchId) m_aTouch2.m_v2Pos = iData.aData.pos;

                            float fDistance = Vector2.Distance(m_aTouch1.m_v2Pos, m_aTouch2.m_v2Pos);
                            float fPercent = m_fZoomDistance / fDistance;
                            m_fZoomDistance = fDistance;
                            if(World != null && World.MyLogicCamera != null) {
                                World.MyLogicCamera.BaseDepthFator *= fPercent;
                            }
                        }
                    }
                }
            }

            // Releases the finger whose drag ended. If both fingers were tracked, ZoomEnd clears
            // the other one too and clamps the camera. The early return resets the debug timer
            // itself.
            if(iInputData.eInputType == T_InputType.E_Drag_End) {
                DragInputData iData = iInputData as DragInputData;
                if(iData != null && iData.aData != null) {
                    bool bZoom = false;
                    if(m_aTouch1 != null && m_aTouch2 != null) {
                        bZoom = true;
                    }
                    if(m_aTouch1 != null && iData.aData.touchID == m_aTouch1.m_nTouchId) {
                        m_aTouch1 = null;
                        if(bZoom) ZoomEnd();
                        m_fDebugOpen = 0;
                        bTouching = false;
                        return;
                    }
                    if(m_aTouch2 != null && iData.aData.touchID == m_aTouch2.m_nTouchId) {
                        m_aTouch2 = null;
                        if(bZoom) ZoomEnd();
                        m_fDebugOpen = 0;
                        bTouching = false;
                        return;
                    }
                }
            }

            // A touch event for a tracked finger releases only that finger and does not call
            // ZoomEnd.
            if(iInputData.eInputType == T_InputType.E_Touch) {
                TouchInputData iData = iInputData as TouchInputData;
                if(iData != null && iData.aData != null) {
                    if(m_aTouch1 != null && iData.aData.touchID == m_aTouch1.m_nTouchId) {
                        m_aTouch1 = null;
                        m_fDebugOpen = 0;
                        bTouching = false;
                        return;
                    }
                    if(m_aTouch2 != null && iData.aData.touchID == m_aTouch2.m_nTouchId) {
                        m_aTouch2 = null;
                        m_fDebugOpen = 0;
                        bTouching = false;
                        return;
                    }
                }
            }
            #endregion



            // Untracked releases disarm the debug long-press, and any touch-begin arms it.
            if (iInputData.eInputType == T_InputType.E_Drag_End ||
                iInputData.eInputType == T_InputType.E_Touch) {
                m_fDebugOpen = 0;
                bTouching = false;
            } else if (iInputData.eInputType == T_InputType.E_Touch_Begin) {
                bTouching = true;
            }
        }
        #endregion

        /// <summary>
        /// Setting m_bLoadingEmpty and IsFirstEnterScene makes the next OnLevelLoaded do the
        /// empty-load pass. It also makes DoRealInitScene send the first-enter message. Role info
        /// events are registered after InitLogicAfterCreateRoleInfo, and EventRoleInfoInit is
        /// raised last.
        /// </summary>
        public void Init(CLoginRoleInfo roleInfo, int _thecampID = -1) {
            m_iRoleInfo = new CRoleInfo(this, roleInfo);
            UiTalentLogic.Preopen();
            
            m_bLoadingEmpty = true;
            IsFirstEnterScene = true;
            InitLogicAfterCreateRoleInfo();
            SocialLogic.InitGCloudVoice();
            if (ItemLogic != null) {
                ItemLogic.RegisterRoleInfoEvents();
            }
            if(PetLogic != null) {
                PetLogic.RegisterRoleInfoEvents();
            }
            if(TrialLogic != null) {
                TrialLogic.RegisterRoleInfoEvents();
            }
            if(ProfessionLogic != null) {
                ProfessionLogic.RegisterRoleInfoEvents();
            }

            if(EventRoleInfoInit != null) {
                EventRoleInfoInit();
            }
        }

        /// <summary>
        /// Runs the old world's exit script first, only when a world was loaded (CurWorldId != 0).
        /// It then switches the id, arms the empty-load pass, clears world data and marks the scene
        /// unloaded before opening the loading window.
        /// </summary>
        public void ChangeMap(int nMapID, Vector2Msg vPos, int loadingid, string tipTe) {
            if(UIDetialMap.IsShowing) {
                UIDetialMap.ChangeToLittleMap();
            }

            // world exit
            if(CurWorldId != 0 && LogicScript != null && World != null && World.DatWorldTemplate != null) {
                // 玩家完成引导副本
                if(World.IsFirstWorld()) {
                    // Leaving the first world returns the Guide UI group and clears all of the
                    // self sprite's secondary states.
                    UILogicManager.Instance.ReturnAgoUiGroup(BomberUiLogicBase.E_UIGroup.Guide, LogicScript);
                    World.Self.MechStatus.ClearAllSecondaryState();
                }

                LogicScript.RunScript(World.DatWorldTemplate.world_exit_script);
                AppsFlyersFirstWorld();
            }

            CurWorldId = nMapID;
            m_bLoadingEmpty = true;

            if(World != null) {
                WorldData iWorldData = null;
                if (LiteExtra.AData<WorldData>.Dict.TryGetValue(nMapID, out iWorldData)) {
                    // Earlier UI logic closes unless the target is the main-screen world type. A
                    // map id missing from the data table skips closing.
                    if (iWorldData != null && iWorldData.world_type != (int)WorldType.MainScreenWorldType) {
                        UILogicManager.Instance.CloseAgoUiLogic();
                    }
                }
                World.EnterScenePos = vPos;
                aChangeMap.Assign(true);
                if(World.SelfController != null) {
                    World.SelfController.BeOrigin = false;
                    // BeOrigin is off only for this ApplyControl call and is switched back on
                    // right after.
                    World.SelfController.ApplyControl(CControllerBase.E_ControlType.ChangeMap, aChangeMap);
                    World.SelfController.BeOrigin = true;
                }
                World.ClearWorldData(false);
            }

            if(EventChangingMap != null) {
                EventChangingMap();
            }

            // Both values are tick counts, so the difference divided by 1000 gives seconds. For
            // example, 45 500 left gives 45, and the end countdown opens. 90 000 left gives 90,
            // and nothing opens. Under 1000 left gives 0, and nothing opens.
            if(LogicActivity.DemonTowerOverTime > CTools.TickCount() && DemontowerLogic.CheckInDemonTowerScene()) {
                int iSeconds = (LogicActivity.DemonTowerOverTime - CTools.TickCount()) / 1000;
                if(iSeconds > 0 && iSeconds <= 60) {
                    CGameMaster.Instance.MoudlePlay.UICountDownLogic.Open(iSeconds, E_CountDownType.BeAboutToEnd);
                }
            }

            m_bSceneLoaded = false;

            // Passes !m_bPreLoad, which stays true until a non-first world has been preloaded.
            m_aGameMaster.OpenLoadingWnd(loadingid, tipTe, m_nCurWorldId, true, true, true, !m_bPreLoad, false);     // 切地图

            if (RoleInfo != null) {
                if (RoleInfo.RoleLevel <= 22) {
                    // Up to level 22, the map id itself is cast to a key point and reported.
                    m_aGameMaster.LogReport.CheckSendKeyPoint((EKeyPoint)m_nCurWorldId, false);
                }
            }

        }

        /// <summary>
        /// Called during world exit, while World still holds the world being left. Leaving the
        /// first world sends the begin event and sets _isFirstWorld. A later exit with that flag
        /// set sends the end event. Nothing is sent in the editor.
        /// </summary>
        private void AppsFlyersFirstWorld() {
            bool isNewGuide = false;
            CSDKAppsFlyerInfo appsFlyersInfo = new CSDKAppsFlyerInfo();
            appsFlyersInfo.strEventName = "custom_loss";

            if(World.IsFirstWorld()) {
                appsFlyersInfo.strEventValuesKey = "story_launch_begin";
                _isFirstWorld = true;
                isNewGuide = true;
            } else if(_isFirstWorld) {
                appsFlyersInfo.strEventValuesKey = "story_launch_end";
                isNewGuide = true;
            }

            if(isNewGuide && !Application.isEditor) {
                AndroidFunctionLinker.Instance.AppsFlyerEvent(appsFlyersInfo);
            }
        }

        // 这个函数和不完整数据的NPC交互有耦合，慎动
        public void InitFirstWorldUI() {
            UIJoyStick.Open();
            UiMainNoticeLogic.Open();
            UIMainSkill.Open();
        }

        /// <summary>
        /// Unsubscribes itself. The loading screen closes here only if the scene already reported
        /// loaded. Otherwise DoRealInitScene closes it.
        /// </summary>
        private void PreloadComplate() {
            m_bAheadLoadFinish = true;
            AheadLoadManager.GetInstance().Complate -= PreloadComplate;
            if(m_bAheadLoadFinish && m_bSceneLoaded) {
                CGameMaster.Instance.CloseMainSceneLoading();
            }
        }

        /// <summary>
        /// Skipped once m_bPreLoad is set. The finish flag is cleared before the preload starts.
        /// m_bPreLoad is set only outside the first world, so first-world loads preload each time.
        /// </summary>
        private void PreLoad() {
            if(m_bPreLoad) return;
            m_bAheadLoadFinish = false;
            AheadLoadManager.GetInstance().Complate += PreloadComplate;
            AheadLoadManager.GetInstance().Action(AheadLoadManager.E_HeadLoadType.Map, this, new object[] { World.DatWorldTemplate });

            if (!CGameMaster.Instance.MoudlePlay.World.IsFirstWorld()) {
                m_bPreLoad = true;
            }
        }

        /// <summary>
        /// m_bRedident guards the opens, so resident windows open once per module lifetime.
        /// </summary>
        public void InitResidentUI() {
            if(m_bRedident) return;
            UIJoyStick.Open();
            UIMainWnd.Open();
            UIMiniChat.Open();
            UILevelAni.PreOpen();
            UiMainNoticeLogic.Open();
            UISmallMap.Open();
            UIMainSkill.Open();
            UISpecialItem.Open();
            UICommonNotice.Open();
            CommonNoticeEffectLogic.Open();
            UIPvpAimList.Open();
            m_bRedident = true;
        }

        public void InitRoleRelateUI() {
            UIRoamHeadInfo.Open();
            UIMainWndButton.Open();
            UiMainOperaBtnLogic.Open();
            UICombo.Open();
            UIStreetEffect.Open();
            UiSpriteStatusTips.Open();
        }

        /// <summary>
        /// The enter script runs only when the template id differs from the last one run. A then B
        /// then A reruns A's script, but reloading A directly does not. Any exception is logged and
        /// stops the remaining steps.
        /// </summary>
        public void AfterRoleEnterScene() {
            try {
                if(World.DatWorldTemplate != null && nLastRunWorldScript != World.DatWorldTemplate.iId) {
                    LogicScript.RunScript(World.DatWorldTemplate.world_enter_script);
                    nLastRunWorldScript = World.DatWorldTemplate.iId;
                }

                LogicMount.AfterChangeMap();

                if(TeamLogic != null)
                    TeamLogic.CheckTeamFollowed();
                
                if(FollowLogic != null)
                    FollowLogic.CheckTeamFollowed();
                
                if(World.Self != null) {
                    if(SoundManager.Instance != null) {
                        SoundManager.Instance.Host = World.Self.ModelTransform;
                    }

                    if(World.EventShowHeadInfo != null) {
                        World.EventShowHeadInfo(World.Self);
                    }
                }
                World.OnSelfEnterScene();
                //for Report
                if (RoleInfo != null) {
                    if (RoleInfo.RoleLevel <= 22) {
                        m_aGameMaster.LogReport.CheckSendKeyPoint(EKeyPoint.ChangeMapSuccess, false);
                    }
                }

                // 乐变
                if (Main.Instance.LebianAPK) {
                    if (World.IsFirstWorld()) {
                        m_bDelayShowLebian = true;
                    } else {
                        if (!m_aGameMaster.CHeckCurrentNetWorkIsWIFI()) {
                            if (!m_bDelayShowLebian) {
                                CheckOpenDownloadWindow();
                            }
                        } else {
                            m_aGameMaster.m_bLebianAutoDownload = true;
                            m_bDelayShowLebian = false;
                            m_bNeedOpenDownloadWIndow = false;
                        }
                    }
                }
            } catch(System.Exception e) {
                BLog.E(e.ToString());
            }
        }

        /// <summary>
        /// Runs only when a prompt is pending, and clears both flags, so it acts once. If the
        /// download is not finished, a progress of 100 or more just logs, while negative or 0–99
        /// progress opens the download window.
        /// </summary>
        public void CheckOpenDownloadWindow() {
            if (!m_bNeedOpenDownloadWIndow) {
                return;
            }
            m_bDelayShowLebian = false;
            m_bNeedOpenDownloadWIndow = false;

            bool downloadFInish = AndroidFunctionLinker.Instance.IsDownloadFinished();
            Debug.Log("分包下载状态downloadFInish=" + downloadFInish);
            if (!downloadFInish) {
                int downloadProgress = m_aGameMaster.GetLebianDownloadProgress();
                if (downloadProgress >= 100) {
                    Debug.Log("完整包下载OK");
                } else if (downloadProgress < 0) {
                    Debug.Log("剩余资源下载进度小于0");
                    UIAheaddownloadLogic.Open();
                } else {
                    Debug.Log("正在下载剩余资源=" + downloadProgress);
                    UIAheaddownloadLogic.Open();
                }
            } else {
                Debug.Log("这是完整包");
            }
        }

        /// <summary>
        /// Only BeAboutToStart opens the start countdown, and every other ctype opens the end
        /// countdown.
        /// </summary>
        private void HandleShowCountdown(SCountdown1148 _Msg) {
            if(_Msg.ctype == (int)E_CountDownType.BeAboutToStart) {
                CGameMaster.Instance.MoudlePlay.UICountDownLogic.Open(_Msg.lastSec, E_CountDownType.BeAboutToStart);
            } else {
                CGameMaster.Instance.MoudlePlay.UICountDownLogic.Open(_Msg.lastSec, E_CountDownType.BeAboutToEnd);
            }
        }

        private void HandleBDemonTowerOccupyWarFlag(BDemonTowerOccupyWarFlag1141 _Msg) {
            OrganData iOrganData = null;
            // An organ model id missing from the table shows no tip.
            if(LiteExtra.AData<OrganData>.Dict.TryGetValue(_Msg.organModelId, out iOrganData)) {
                string strTxt = CTools.GetTextByStrID(90098179, _Msg.unionName, iOrganData.name);
                DemontowerPopTipsLogic.Open(strTxt);
            }
        }

        private void HandleDemonTowerResult(SDemonTowerSettlement1147 _Msg) {
            DemontowerResultLogic.Open(_Msg);
        }

        private void HandleChangeScene(BChangeSceneMsg93 msg) {
            ChangeMap(msg.newMapId, msg.pos, msg.loadingId, msg.txt);
        }

        /// <summary>
        /// Any exception while building or formatting the text is swallowed, so no notice appears.
        /// </summary>
        private void HandleAlertMsg(SAlertMsg41 msg) {
            try {
                string strTxt = CTools.GetStringByTxtDataMsg(msg.txtData);
                strTxt = CTools.GetFormtStringByMatch(strTxt);
                ShowNotice(strTxt, 0, true, msg.isSpecial);
            } catch(System.Exception) {
                if(msg.txtData != null) {
                    int nCount = msg.txtData.paraIds.Count;
                }
            }
        }

        private void HandlePlayInterfaceEffectMsg(BPlayInterfaceEffectMsg441 msg) {
            // playTime is integer-divided by 1000. For example, 2500 becomes 2.
            UICommonNotice.PlayEffect(msg.sourceId, msg.playTime / 1000);
        }

        private void HandlePlayAnimationEffectMsg(BPlayInterfaceAnimMsg497 msg) {
            PopupMovie movie = new PopupMovie();
            string path = "";
            // A source id missing from the table still queues the movie, with an empty path.
            if(LiteExtra.AData<SourceData>.Dict.ContainsKey(msg.sourceId)) {
                path = LiteExtra.AData<SourceData>.Dict[msg.sourceId].SourcePath;
            }
            movie.MoviePath = path;
            movie.m_ePopupType = E_Popup.Movie;
            PopupManager.aPopupManager.AddTask(movie);
        }
        #endregion
    }

}
