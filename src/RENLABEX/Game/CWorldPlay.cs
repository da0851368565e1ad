/*
 * Keeps the client-side picture of one map: every sprite in the scene (players, robots, monsters,
 * organs, drops, snacks, cars, NPCs, skill sprites), their controllers, the main camera and the
 * mirror environments. Create registers one handler per server message id and Release unregisters
 * the same id and handler pairs. Most enter-scene handlers look up a template in an AData table,
 * build a sprite, convert server coordinates through MapConfig and CEngineTools.GetScenePos, call
 * AddSprite and then raise head-info events. Update and LateUpdate drive the sprites each frame,
 * and a queue spreads the full update of roaming sprites over frames. Organ use is a handshake:
 * TriggerOrgan queues an id, _ProcessOrgan sends the trigger and holds _nCurOperateOrganId until a
 * result message or a timeout clears it. LoadWorldData has to run before InitCamera and
 * InitWorldRule, and ClearWorldData undoes what they set up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Map;
using RENLABEX.Net;
using message;
using System.Linq;
using LiteExtra;
using LiteCommon;
using RENLABEX.SDK;
using LiteCommon.Package;

namespace RENLABEX.Game
{
    /// <summary>
    /// World = Scene or map
    /// </summary>
	public class CWorldPlay
	{
		/// <summary>
		/// Set to true by SceneInitFinish and back to false by ClearWorldData; Update processes
		/// queued organ triggers only while it is true.
		/// </summary>
		public bool IsWorldLoaded
		{
			get{
				return m_bWorldIsLoaded;
			}
			set{
				m_bWorldIsLoaded = value;		
			}
		}
		/// <summary>
		/// Template of the current world, filled by LoadWorldData from AData&lt;WorldData&gt;. It
		/// stays null when the id is unknown, which makes IsFirstWorld return false and PlayBGM do
		/// nothing.
		/// </summary>
		private Data.WorldData      m_iDatWorld;        
		/// <summary>
		/// The local player's sprite. Assign it through Self, which moves the death-sneak property
		/// callback onto the new sprite.
		/// </summary>
		private CPlayerSelfSprite	m_iSelfSprite;
		/// <summary>
		/// Every sprite in the scene. GetSprite searches it linearly by id, and AddSprite inserts
		/// the local sprite at index 0 so it comes first.
		/// </summary>
		private List<CSprite>       m_ltSprite = new List<CSprite>();       
        /// <summary>
        /// Values are compared with DatWorldTemplate.world_type. InitWorldRule uses Instance (3) to
        /// choose the rule, and ShowCurrAreaSafe also tests the raw values 2 and 10, which have no
        /// name here.
        /// </summary>
        public  enum WorldType{
            Normal      = 1,
            Instance    = 3, 
            FamilyInstance = 4,
            WishingRoomWorldType = 5,
            WarmupWorldType = 6,
            BattleWorldType = 7,
            ExceedLegendWorldType = 8,
            MainScreenWorldType = 9,
        }
		// Server Side Key point (300, 200)
		message.Vector2Msg m_v3EnterScenePos;
		/// <summary>
		/// Owning play module, set only by the constructor that takes it. Nearly every handler
		/// below reads UI, logic and role data through it.
		/// </summary>
		public CMoudlePlay m_iMoudlePlay;
		/// <summary>
		/// Server-side entry point in server map coordinates. GetEnterScenePos reads its x and y.
		/// </summary>
		public message.Vector2Msg EnterScenePos {
			set{
				m_v3EnterScenePos = value;
			}
		}
		
		// Unity Side Pos 
		public Vector3 GetEnterScenePos{
			// Converts the stored server point to Unity space: server x and y become Unity x and z
			// with height 0, MapConfig.ToClient maps the point and GetScenePos(false) finishes it.
			// InitCamera uses the result to place the camera before any local sprite exists.
			get{
				Vector3 vec2D = Vector3.zero;
				MapConfig.Instance.ToClient(new Vector3(m_v3EnterScenePos.x,0f,m_v3EnterScenePos.y), ref vec2D);
				return CEngineTools.GetScenePos(vec2D,false);
			}
		}

        /// <summary>
        /// Camera references filled by InitCamera from Camera.main and its CameraMoveAndAnimateBase
        /// component, and nulled again by ClearWorldData. ApplyCamera moves m_transCameraRoot each
        /// frame, while m_transCamera is used for the shadow ray when the camera does not follow.
        /// </summary>
        private Camera      m_cameraWold;
        private Transform   m_transCamera;
        private Transform   m_transCameraRoot;
		private Animator    m_aniCamera;
        /// <summary>
        /// Created once by InitCamera when absent, updated every frame in Update, released and
        /// nulled by ClearWorldData.
        /// </summary>
        private CLogicCamera m_cameraLogic;

        /// <summary>
        /// Created the first time the local player's enter message arrives and released by
        /// _RemoveSprite when the local sprite leaves.
        /// </summary>
        private CLogicExpPlus m_iLogicExpPlus;
        /// <summary>
        /// Countdown window currently shown for the tower scene. The window's close event or
        /// InitDemonTowerLeftTimer sets it back to null.
        /// </summary>
        private UiCountDownLogic _DemonTowerCountDown;
        private RefValueType<bool> aRefBoolValue = new RefValueType<bool>();
        private List<COrganSpriteBase> m_ltOrgans = new List<COrganSpriteBase>();
        private List<CDropItemSprite> m_ltDrops = new List<CDropItemSprite>();
        /// <summary>
        /// Controllers keyed by sprite id. AddSprite creates one for each roaming sprite, Update
        /// runs them every frame, and RemoveController destroys and removes them.
        /// </summary>
        private Dictionary<int, CControllerBase> m_dictControllers = new Dictionary<int, CControllerBase>();

        /// <summary>
        /// HandleEnterMirrorMsg builds one of these three according to envType. ExitEnvironment
        /// exits and nulls each one that is set.
        /// </summary>
        private EnvironmentMirror m_aEnvironmentMirror;
        private EnvironmentSandStorm m_aEnvironmentSandStorm;
        private EnvironmentWavelet m_aEnvironmentWavelet;
        /// <summary>
        /// Fallback environment that SetupEnv uses when passed null. Only the parameterless
        /// constructor sets it.
        /// </summary>
        private EnvironmentBase m_aEnvBase;
        private EnvironmentBase m_aEnv;
		
		/// <summary>
		/// Constructor used with a play module. It leaves the environment fields null, so SetupEnv
		/// then skips both Exit and Enter when it is given null.
		/// </summary>
		public CWorldPlay(CMoudlePlay aMoudlePlay){
			m_iMoudlePlay       = aMoudlePlay;
		}

        /// <summary>
        /// Builds the default environment and makes it current. m_iMoudlePlay stays null with this
        /// constructor.
        /// </summary>
        public CWorldPlay()
        {
            m_aEnvBase = new EnvironmentBase(this);
            m_aEnv = m_aEnvBase;
        }

        /// <summary>
        /// Switches the current environment. The old one's Exit runs before the new one's Enter,
        /// and a null argument selects m_aEnvBase instead.
        /// </summary>
        private void SetupEnv(EnvironmentBase aEnv)
        {
            if (m_aEnv != null)
            {
                m_aEnv.Exit();
            }

            if (aEnv == null)
            {
                m_aEnv = m_aEnvBase;
            }
            else
            {
                m_aEnv = aEnv;
            }

            if (m_aEnv != null)
            {
                m_aEnv.Enter();
            }
        }

        public CPlayerSelfSprite Self
        {
            get
            {
                return m_iSelfSprite;
            }
            // Moves the E_DeathSneak property callback from the old sprite to the new one, so only
            // the current local sprite drives SelfDeathSneak. Calling SelfDeathSneak(0, 0)
            // straight after the hook applies the sprite's present state without waiting for the
            // property to change.
            set
            {
                if (m_iSelfSprite != null && m_iSelfSprite.MechPropertyFight != null)
                {
                    m_iSelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_DeathSneak, SelfDeathSneak);
                }

                m_iSelfSprite = value;

                if (m_iSelfSprite != null && m_iSelfSprite.MechPropertyFight != null)
                {
                    m_iSelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_DeathSneak, SelfDeathSneak);
                    SelfDeathSneak(0f, 0f);
                }
            }
        }

        /// <summary>
        /// Property-change callback that ignores the old and new values and reads the state from
        /// Self.IsDeathSneakState. In that state it stops auto fight, closes the skill bar and the
        /// relive window, raises the event with true and opens the death-sneak window. Otherwise it
        /// reopens the skill bar if it was hidden and raises the event with false.
        /// </summary>
        private void SelfDeathSneak(float fOld, float fNew)
        {
            if (Self == null)
                return;

            if (Self.IsDeathSneakState())
            {
                m_iMoudlePlay.LogicAutoFight.FightAutoing = false;
                if (m_iMoudlePlay.UIMainSkill.IsShowing)
                {
                    m_iMoudlePlay.UIMainSkill.Close();
                }
                if (m_iMoudlePlay.FightLogic.DeathSneakReliveLogic.IsShowing)
                {
                    m_iMoudlePlay.FightLogic.DeathSneakReliveLogic.Close();
                }
                if (EventRefreshSelfDeathSneak != null)
                {
                    EventRefreshSelfDeathSneak.Invoke(true);
                }
                m_iMoudlePlay.FightLogic.DeathSneakLogic.Open();
                // Returning here keeps the skill bar closed for as long as the death-sneak state
                // lasts.
                return;
            }

            // CloseReliveWindow runs only on the step where the skill bar was hidden and is being
            // reopened, not on every call outside death-sneak.
            if (!m_iMoudlePlay.UIMainSkill.IsShowing)
            {
                m_iMoudlePlay.UIMainSkill.Open();
                if (m_iMoudlePlay.FightLogic != null)
                {
                    m_iMoudlePlay.FightLogic.CloseReliveWindow();
                }
            }
            if (EventRefreshSelfDeathSneak != null)
            {
                EventRefreshSelfDeathSneak.Invoke(false);
            }
        }

        /// <summary>
        /// Null until LoadWorldData finds the requested world id.
        /// </summary>
        public Data.WorldData DatWorldTemplate
        {
            get
            {
                return m_iDatWorld;
            }
        }

        /// <summary>
        /// Returns null when the module or its master is missing, so every caller checks the result
        /// before playing anything.
        /// </summary>
        public CLogicAudioPlay AudioPlay
        {
            get
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.Master != null)
                {
                    return m_iMoudlePlay.Master.AudioPlay;
                }
                return null;
            }
        }

        public CLogicExpPlus ExpPlusLogic
        {
            get
            {
                return m_iLogicExpPlus;
            }
        }

        /// <summary>
        /// 目前游戏中所有的主角色对象;
        /// </summary>
        List<CPlayerSpriteBase> m_ltPlayerList = new List<CPlayerSpriteBase>();
        /// <summary>
        /// Exposes the live list rather than a copy. Only PlayerSelf and PlayerOther sprites are
        /// added to it (robots are not), and HandleMsgPlayerEnterScene, DelSprite and
        /// ClearAllSprite keep it in step with the scene.
        /// </summary>
        public List<CPlayerSpriteBase> ltPlayerSpriteList
        {
            get
            {
                return m_ltPlayerList;
            }
        }

		/// <summary>
		/// Registers one response callback per message id; the number in each message type name is
		/// the id passed with it. Release unregisters exactly these pairs, so a handler added here
		/// also needs its matching line there.
		/// </summary>
		public void Create(){
			// msgID = 25 player Enter Scene
			ATPackage.Instance.RegistResponseCallback<BRoleEnterMsg25>(25, HandleMsgPlayerEnterScene);

			// msgID = 26 sprite leave scene 
			ATPackage.Instance.RegistResponseCallback<BSpriteLeaveMsg26>(26, HandleMsgSpriteLeaveScene);
			
			// msgId = 28 monster Enter Scene 
			ATPackage.Instance.RegistResponseCallback<BMonsterEnterMsg28>(28, HandleMsgMonsterEnterScene);
			
			// msgId = 161 Copy sprite enter scene
			ATPackage.Instance.RegistResponseCallback<BCopySpriteEnterMsg161>(161, HandleCopyMonsterEnterScene);

		    // msgId = 90 organ enter scene
		    ATPackage.Instance.RegistResponseCallback<BOrganEnterMsg90>(90, HandleOrganSpriteEnterScene);

            // msgId = 138 item enter scene 
            ATPackage.Instance.RegistResponseCallback<BDropSpriteEnterMsg138>(138, HandleItemEnterScene);

            //msgId = 132 Snack enter scene
            ATPackage.Instance.RegistResponseCallback<BSnackEnterMsg132>(132, HandleSnackEnterScene);

            //Wagon
            ATPackage.Instance.RegistResponseCallback<BCarEnterMsg448>(448, HandleCarEnterScene);
			
			//Organ Transmit  start   BOrganTransmitMsg146
			ATPackage.Instance.RegistResponseCallback<BOrganTransmitMsg146>(146, HandleOrganTransmitMsg);
			
			//Organ trigger Msg Back 
			ATPackage.Instance.RegistResponseCallback<BTriggerOrganMsg153>(153, HandleTriggerOrganStatus);

            // In Safe Area 
            ATPackage.Instance.RegistResponseCallback<BRoleInOutSafeAreaMsg154>(154, HandleSafeAreaMsg);
			
		    // Skill element Enter Scene 
		    ATPackage.Instance.RegistResponseCallback<BSkillSpriteEnterMsg104>(104, HandleSkillSpriteEnterScene);

            // Escort CarSprite Enter Scene
            ATPackage.Instance.RegistResponseCallback<BDartCarEnterMsg1022>(1022, HandleMsgDartCarEnterScene);

            // Avatar changes for players are applied by HandleAvatarChange.
            ATPackage.Instance.RegistResponseCallback<BSpriteAvatarMsg162>(162, HandleAvatarChange);

            // Camera pull messages go to HandleChangeViewAngle. The same handler is also reachable
            // directly through PlayCameraAnimation(SChangeViewAngleMsg164).
            ATPackage.Instance.RegistResponseCallback<SChangeViewAngleMsg164>(164, HandleChangeViewAngle);

            ATPackage.Instance.RegistResponseCallback<BOrganChangeParamsMsg107>(107, HandleOrganParaChange);

            ATPackage.Instance.RegistResponseCallback<BPlaySoundMsg170>(170, HandlePlaySound);

            ATPackage.Instance.RegistResponseCallback<BOperateMiOrganMsg174>(174, HandlePuzzleOrgan);

            ATPackage.Instance.RegistResponseCallback<BRoleLevelExpUpMsg183>(183, HandleRoleExpOrLevelUpdate);

            ATPackage.Instance.RegistResponseCallback<BRolePeakLevelExpUpMsg184>(184, HandleRolePeakExpOrLevelUpdate);

            ATPackage.Instance.RegistResponseCallback<SInterestUpLevelMsg243>(243, HandleInterestUpdate);

            ATPackage.Instance.RegistResponseCallback<BOrganChangeBelongOrUseMsg264>(264, ReceiveOrganChangeBelongOrUse);

            ATPackage.Instance.RegistResponseCallback<BNPCEnterMsg321>(321, HandleNPCEnterScene);

            ATPackage.Instance.RegistResponseCallback<BNPCInteractiveStateMsg339>(339, HandleNPCInteractiveSTChange);

            ATPackage.Instance.RegistResponseCallback<SStopNPCResultMsg338>(338, HandleNPCServiceStart);

            ATPackage.Instance.RegistResponseCallback<SOperateInterruptOrganMsg435>(435, HandleInterruptOrgan);

            ATPackage.Instance.RegistResponseCallback<BChangeSpriteBelongMsg439>(439, HandleChangeDropSpriteBlong);

            ATPackage.Instance.RegistResponseCallback<BGetOnCarSpriteMsg450>(450, HandleBRoleGetOnCarSpriteMsg);

            ATPackage.Instance.RegistResponseCallback<BGetOffCarSpriteMsg454>(454, HandleBGetOffCarSpriteMsg);

            // Mirror leave (463) and mirror enter (462) drive ExitEnvironment and
            // HandleEnterMirrorMsg.
            ATPackage.Instance.RegistResponseCallback<SLeaveMirrorMsg463>(463, HandleSLeaveMirrorMsg);
            ATPackage.Instance.RegistResponseCallback<SEnterMirrorMsg462>(462, HandleEnterMirrorMsg);

            ATPackage.Instance.RegistResponseCallback<SShowMonsterPos499>(499, HandleSShowMonsterPos);

            ATPackage.Instance.RegistResponseCallback<SForcePullMonsterMsg662>(662, HandleForcePullMonsterMsg);

            // 680 sets normal and peak experience together, both with an exp ratio of 0.
            ATPackage.Instance.RegistResponseCallback<SRoleExpInitMsg680>(680, HandleRefreshRoleExpAndLevel);

            // 689 only ends the local operating state; 440, registered below, starts the operation
            // animation or ends the organ wait.
            ATPackage.Instance.RegistResponseCallback<STriggerOrganResultMsg689>(689, HandleTriggerOrganResult);

            ATPackage.Instance.RegistResponseCallback<STransmitToAnotherOneResultMsg695>(695, HandleTransmitToAnotherOneResultMsg);

            // 440 is a separate organ result from 689 and is handled by HandleStriggerOrganResult.
            ATPackage.Instance.RegistResponseCallback<STriggerOrganResult440>(440, HandleStriggerOrganResult);

            ATPackage.Instance.RegistResponseCallback<BRobotRoleEnterMsg701>(701, HandleMsgRobotRoleEnterScene);

            ATPackage.Instance.RegistResponseCallback<SDigTreasureResultMsg709>(709, HandleDigTreasureResultMsg709);

            ATPackage.Instance.RegistResponseCallback<SUpdateBattleRelationMsg737>(737, HandleUpdateBattleRelationMsg737);

            ATPackage.Instance.RegistResponseCallback<SUpdateSpriteVisibleStateMsg765>(765, HandleOrganSpriteUpdateSeeVisible);

            ATPackage.Instance.RegistResponseCallback<BPalySpriteActionMsg1089>(1089, HandlePlaySpriteAnimation);

            // 宠物释放技能
            ATPackage.Instance.RegistResponseCallback<BGhostPetReleaseCaptainSkill1217>(1217, HandlePetUseSkill);

            // 变化模型
            ATPackage.Instance.RegistResponseCallback<SUpdateGPModelIdToTeamMsg1377>(1377, HandleChangePetModel);
		}

        /// <summary>
        /// ClearAllSprite(false) keeps the local sprite and drops the others (in a first world,
        /// client-controlled ones are kept too). LeaveCarry then detaches the local controller from
        /// any car it was riding.
        /// </summary>
        public void ReconnectSuccess()
        {
            ClearAllSprite(false);

            if (SelfController != null)
            {
                SelfController.ApplyControl(CControllerBase.E_ControlType.LeaveCarry);
            }
        }

		/// <summary>
		/// Looks up the world template, chooses the scene source by the device's scene allocation
		/// (High, then Middle, otherwise Low), schedules the scene load 0.1 s later and loads the
		/// logic map at once. It then raises EventWorldDataChanged with the old and new template
		/// and passes world_type to the module.
		/// </summary>
		public void LoadWorldData(int nDataId){
            
            // Keeps the previous template for the change event, because TryGetValue overwrites the
            // field with null when the id is missing.
            var temp = m_iDatWorld;
			AData<Data.WorldData>.Dict.TryGetValue(nDataId, out m_iDatWorld);
			
            if(m_iDatWorld == null)
                return;

            string sSourceData = "";
			// Init Level Model
			if(PerformanceDeviceManager.GetInstance().AccuracyData.SceneAllocation == E_ResourceType.High){
				sSourceData = m_iDatWorld.mod.mSourceDataHigh;
			}else if(PerformanceDeviceManager.GetInstance().AccuracyData.SceneAllocation == E_ResourceType.Middle){
				sSourceData = m_iDatWorld.mod.mSourceDataMiddle;
			}else{
				sSourceData = m_iDatWorld.mod.mSourceDataLow;
			}
			// A null path skips only the scene load; the logic map, the event and the module call
			// below still run.
			if(sSourceData != null)
			{
                // The scene load is deferred 0.1 s with this object as the timer target, so
                // MapConfig.Load below runs before LoadScene.
                TimeCallBack.BeginForNormalCallBack(this, 0.1f, (oTarget) =>
                {
                    PackageLoader.Instance.LoadScene(sSourceData);
                });
			}
			
			// Init Logic Map
            MapConfig.Load(DatWorldTemplate.map_data);

            if (EventWorldDataChanged != null)
                EventWorldDataChanged.Invoke(temp, m_iDatWorld);
            
            // The module receives the new world_type on every successful load.
            m_iMoudlePlay.SuspendUpdateEvent(m_iDatWorld.world_type);
		}

        /// <summary>
        /// Scans every tower entry for one whose world_id equals the current world id, read from
        /// CGameMaster's module. Returns false when the table is empty.
        /// </summary>
        public bool CheckInDemonTowerScene()
        {
            var ator = AData<Data.DemonTowerData>.Dict.GetEnumerator();

            while (ator.MoveNext())
            {
                if (ator.Current.Value.world_id == CGameMaster.Instance.MoudlePlay.CurWorldId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// -1 means no pending timer. InitDemonTowerLeftTimer and ClearWorldData delete a pending
        /// timer before resetting the id.
        /// </summary>
        int _DemonTowerTimerId = -1;
        /// <summary>
        /// Rebuilds the tower end countdown. Any open window is closed and any pending timer
        /// deleted first, so repeated calls never stack countdowns. With 60000 ms or less left, the
        /// countdown opens at once for leftTime / 1000 s. With more left, a timer at server time +
        /// leftTime − 60000 opens a 60 s countdown; for example, 150000 ms left fires the timer
        /// 90000 ms ahead.
        /// </summary>
        public void InitDemonTowerLeftTimer()
        {
            if (_DemonTowerCountDown != null)
            {
                _DemonTowerCountDown.Close();
                _DemonTowerCountDown = null;
            }

            if (_DemonTowerTimerId != -1)
            {
                CGameMaster.Instance.MoudlePlay.LogicTimer.DelTimer(_DemonTowerTimerId);
                _DemonTowerTimerId = -1;
            }

            if (CheckInDemonTowerScene())
            {
                // Both values are treated as milliseconds. Zero or a negative result means the
                // tower time is over, and nothing is shown.
                var leftTime = m_iMoudlePlay.LogicActivity.DemonTowerOverTime - CTools.TickCount();
                if (leftTime > 0)
                {
                    if (leftTime <= 60 * 1000)
                    {
                        _DemonTowerCountDown = CGameMaster.Instance.MoudlePlay.UICountDownLogic;
                        _DemonTowerCountDown.Open(leftTime / 1000f, E_CountDownType.BeAboutToEnd, 100, 0.7f);
                        // The close hook is added only when Open actually showed the window. It
                        // clears the field so a later call does not try to close a window that is
                        // already gone.
                        if (_DemonTowerCountDown.IsShowing)
                        {
                            _DemonTowerCountDown.EventClose += () =>
                            {
                                _DemonTowerCountDown = null;
                            };
                        }
                    }
                    else
                    {
                        // AddTimer takes an absolute server time, so the remaining time minus the
                        // final minute is added to the current server time.
                        _DemonTowerTimerId = CGameMaster.Instance.MoudlePlay.LogicTimer.AddTimer(CGameMaster.Instance.CurServerTimeMS + (leftTime - 60 * 1000), info =>
                        {
                            // Clears the id before anything else because the timer has fired and
                            // must not be deleted again later.
                            _DemonTowerTimerId = -1;
                            _DemonTowerCountDown = CGameMaster.Instance.MoudlePlay.UICountDownLogic;
                            _DemonTowerCountDown.Open(60f, E_CountDownType.BeAboutToEnd, 100, 0.7f);
                            if (_DemonTowerCountDown.IsShowing)
                            {
                                _DemonTowerCountDown.EventClose += () =>
                                {
                                    _DemonTowerCountDown = null;
                                };
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Runs on scene entry: starts the world's background music, then rebuilds the tower
        /// countdown for the new scene.
        /// </summary>
        public void EnterSceneAndInit()
        {
            PlayBGM();
            InitDemonTowerLeftTimer();
        }	

        /// <summary>
        /// Removing before adding keeps a single UpdateDrapItem subscription however many times the
        /// local player enters.
        /// </summary>
        public void OnSelfEnterScene()
        {
            if (m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateDrapItem;
                m_iMoudlePlay.ItemLogic.EventOnBagUpdate += UpdateDrapItem;
            }

            if (EventSelfEnterScene != null)
                EventSelfEnterScene.Invoke();
        }

        /// <summary>
        /// On any bag update except a re-sort, passes the changed bag type to every drop-item
        /// sprite's UpdateBagFullCanPickup. A null bag or an empty scene returns at once.
        /// </summary>
        private void UpdateDrapItem(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (eType == E_BagUpdateType.ReSort || m_ltSprite == null || m_ltSprite.Count == 0 || bagInfo == null)
                return;

            for (int i = 0; i < m_ltSprite.Count; i++)
            {
                if (m_ltSprite[i] != null && m_ltSprite[i].SpriteType == CSprite.ESpriteType.DropItem)
                {
                    var dropItem = m_ltSprite[i] as CDropItemSprite;
                    if (dropItem != null)
                    {
                        dropItem.UpdateBagFullCanPickup(bagInfo.BagType);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a comma-separated list of world ids stored locally under the role id followed by
        /// "movie" and checks whether worldid is one of the entries. The comparison is exact, so "
        /// 12" does not match "12".
        /// </summary>
        public bool IsOpenWorld(string worldid)
        {
            string[] arrWorldIds = LocalSettingHelper.GetString(m_iMoudlePlay.RoleInfo.RoleId.ToString() + "movie").Split(',');
            for (int i = 0; i < arrWorldIds.Length; i++)
            {
                if (worldid.Equals(arrWorldIds[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reverses Create. It unregisters every handler, stops the safe-area notice, drops the add
        /// and remove listeners and the bag subscription, clears world data, destroys the local
        /// sprite and the remaining sprites, resets the mirror ticks and stops the organ wait
        /// timer.
        /// </summary>
        public void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<BRoleEnterMsg25>(25, HandleMsgPlayerEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BSpriteLeaveMsg26>(26, HandleMsgSpriteLeaveScene);
            ATPackage.Instance.UnregistResponseCallBack<BMonsterEnterMsg28>(28, HandleMsgMonsterEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BCopySpriteEnterMsg161>(161, HandleCopyMonsterEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BOrganEnterMsg90>(90, HandleOrganSpriteEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BDropSpriteEnterMsg138>(138, HandleItemEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BSnackEnterMsg132>(132, HandleSnackEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BCarEnterMsg448>(448, HandleCarEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BOrganTransmitMsg146>(146, HandleOrganTransmitMsg);
            ATPackage.Instance.UnregistResponseCallBack<BTriggerOrganMsg153>(153, HandleTriggerOrganStatus);
            ATPackage.Instance.UnregistResponseCallBack<BRoleInOutSafeAreaMsg154>(154, HandleSafeAreaMsg);
            ATPackage.Instance.UnregistResponseCallBack<BSkillSpriteEnterMsg104>(104, HandleSkillSpriteEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BDartCarEnterMsg1022>(1022, HandleMsgDartCarEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BSpriteAvatarMsg162>(162, HandleAvatarChange);
            ATPackage.Instance.UnregistResponseCallBack<SChangeViewAngleMsg164>(164, HandleChangeViewAngle);
            ATPackage.Instance.UnregistResponseCallBack<BOrganChangeParamsMsg107>(107, HandleOrganParaChange);
            ATPackage.Instance.UnregistResponseCallBack<BPlaySoundMsg170>(170, HandlePlaySound);
            ATPackage.Instance.UnregistResponseCallBack<BOperateMiOrganMsg174>(174, HandlePuzzleOrgan);
            ATPackage.Instance.UnregistResponseCallBack<BRoleLevelExpUpMsg183>(183, HandleRoleExpOrLevelUpdate);
            ATPackage.Instance.UnregistResponseCallBack<BRolePeakLevelExpUpMsg184>(184, HandleRolePeakExpOrLevelUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SInterestUpLevelMsg243>(243, HandleInterestUpdate);
            ATPackage.Instance.UnregistResponseCallBack<BOrganChangeBelongOrUseMsg264>(264, ReceiveOrganChangeBelongOrUse);
            ATPackage.Instance.UnregistResponseCallBack<BNPCEnterMsg321>(321, HandleNPCEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<BNPCInteractiveStateMsg339>(339, HandleNPCInteractiveSTChange);
            ATPackage.Instance.UnregistResponseCallBack<SStopNPCResultMsg338>(338, HandleNPCServiceStart);
            ATPackage.Instance.UnregistResponseCallBack<SOperateInterruptOrganMsg435>(435, HandleInterruptOrgan);
            ATPackage.Instance.UnregistResponseCallBack<BChangeSpriteBelongMsg439>(439, HandleChangeDropSpriteBlong);
            ATPackage.Instance.UnregistResponseCallBack<BGetOnCarSpriteMsg450>(450, HandleBRoleGetOnCarSpriteMsg);
            ATPackage.Instance.UnregistResponseCallBack<BGetOffCarSpriteMsg454>(454, HandleBGetOffCarSpriteMsg);
            ATPackage.Instance.UnregistResponseCallBack<SLeaveMirrorMsg463>(463, HandleSLeaveMirrorMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEnterMirrorMsg462>(462, HandleEnterMirrorMsg);
            ATPackage.Instance.UnregistResponseCallBack<SShowMonsterPos499>(499, HandleSShowMonsterPos);
            ATPackage.Instance.UnregistResponseCallBack<SForcePullMonsterMsg662>(662, HandleForcePullMonsterMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRoleExpInitMsg680>(680, HandleRefreshRoleExpAndLevel);
            ATPackage.Instance.UnregistResponseCallBack<STriggerOrganResultMsg689>(689, HandleTriggerOrganResult);
            ATPackage.Instance.UnregistResponseCallBack<STransmitToAnotherOneResultMsg695>(695, HandleTransmitToAnotherOneResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<STriggerOrganResult440>(440, HandleStriggerOrganResult);
            ATPackage.Instance.UnregistResponseCallBack<BRobotRoleEnterMsg701>(701, HandleMsgRobotRoleEnterScene);
            ATPackage.Instance.UnregistResponseCallBack<SDigTreasureResultMsg709>(709, HandleDigTreasureResultMsg709);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateBattleRelationMsg737>(737, HandleUpdateBattleRelationMsg737);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateSpriteVisibleStateMsg765>(765, HandleOrganSpriteUpdateSeeVisible);
            ATPackage.Instance.UnregistResponseCallBack<BPalySpriteActionMsg1089>(1089, HandlePlaySpriteAnimation);
            ATPackage.Instance.UnregistResponseCallBack<BGhostPetReleaseCaptainSkill1217>(1217, HandlePetUseSkill);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateGPModelIdToTeamMsg1377>(1377, HandleChangePetModel);

            StopSafeArea();

            // The listeners are dropped before the clears below, so removals from here on reach
            // only EventRemoveHeadInfo.
            EventOnAddSprite = null;
            EventOnRemoveSprite = null;

            if (m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateDrapItem;
            }

            ClearWorldData(true);

            // ClearAllSprite leaves m_iSelfSprite set, so the reference is destroyed and nulled
            // here.
            if (m_iSelfSprite != null)
            {
                m_iSelfSprite.Destroy();
                m_iSelfSprite = null;
            }

            ClearAllSprite(true);

            // With both ticks at 0, nContinueTime reads 0.
            m_nEnterMirrTickCount = 0;
            m_nLleaveMirrTickCount = 0;

            // Stops any organ-operation timeout that SetCurOperateOrganId scheduled.
            TimeCallBack.StopAllSelf(objTimeCurOperateOrgan);
        }

        /// <summary>
        /// Undoes scene-level state. It ends a running camera animation, deletes the tower timer,
        /// destroys the world rule, forgets the camera config and street info, marks the world
        /// unloaded, clears sprites and effects, releases the camera logic and audio queues, stops
        /// music and releases weather. With bClearSelf false the local sprite stays in the list.
        /// </summary>
        public void ClearWorldData(bool bClearSelf = true)
        {
            // The camera animation is ended here while m_cameraLogic still exists; the same object
            // is released and nulled further down.
            if (MyLogicCamera != null && MyLogicCamera.Animating)
            {
                MyLogicCamera.CameraAniEnd(true);
                MyLogicCamera.RestCamera();
            }

            if (_DemonTowerTimerId != -1)
            {
                // The module or its timer can already be gone during shutdown; the id is reset
                // either way.
                if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.LogicTimer != null)
                {
                    CGameMaster.Instance.MoudlePlay.LogicTimer.DelTimer(_DemonTowerTimerId);
                }
                _DemonTowerTimerId = -1;
            }

            if (m_aWorldRule != null)
            {
                m_aWorldRule.SceneDestroy();
                m_aWorldRule = null;
            }

            m_aCameraConfig = null;
            // Resetting the street info makes RefreshWorldAreaInfo treat the next street as a
            // change unless its id equals the default one.
            m_aStreetInfo = default(RENLABEX.Map.MapData.Info.StreetInfo);
            m_bWorldIsLoaded = false;

            ClearAllSprite(bClearSelf);
            CEffectSprite.ClearAll();

            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.Host = null;
            }

            if (m_cameraLogic != null)
            {
                m_cameraLogic.Release();
            }

            // Empties the per-channel sound queues and stops their wait timers before the
            // background music is stopped.
            ClearAudioPlay();

            m_aniCamera = null;
            m_cameraWold = null;
            m_transCameraRoot = null;
            m_cameraLogic = null;

            if (AudioPlay != null)
            {
                AudioPlay.StopBGMForce();
            }

            Singleton<CWeatherManager>.Instance.ReleaseWeatherInfo();
        }

        /// <summary>
        /// Returns Vector3.zero when no map is loaded, without logging anything.
        /// </summary>
        public Vector3 GetUnityPosByServer(Vector3 vOriginalPos)
        {
            Vector3 vRet = Vector3.zero;
            if (MapConfig.Instance != null)
            {
                MapConfig.Instance.ToClient(vOriginalPos, ref vRet);
            }
            return vRet;
        }

        /// <summary>
        /// Same zero fallback as GetUnityPosByServer, but it logs an error when no map is loaded.
        /// </summary>
        public Vector3 GetServerPosByUnity(Vector3 vOriginalPos)
        {
            Vector3 vRet = Vector3.zero;
            if (MapConfig.Instance != null)
            {
                MapConfig.Instance.ToServer(vOriginalPos, ref vRet);
            }
            else
            {
                BLog.E("GetServerPosByUnity Error : 地图数据没有加载 无法进行坐标转换");
            }
            return vRet;
        }

        #region eventrMapList
        /// <summary>
        /// 当被添加的时候回调; aItem
        /// </summary>
        public DelegateAddSprite EventOnAddSprite;
        /// <summary>
        /// m_aItem 被删除的时候回调;
        /// </summary>
        public DelegateRemoveSprite EventOnRemoveSprite;

        /// <summary>
        /// Raised after a sprite is built and added. HandleCarEnterScene stores the car in
        /// m_tmpCarSprite when this is null.
        /// </summary>
        public DelegateShowHeadInfo EventShowHeadInfo;

        /// <summary>
        /// Raised by most removal paths after EventOnRemoveSprite. ClearAllSprite raises both
        /// events for every sprite it drops.
        /// </summary>
        public DelegateRemoveHeadInfo EventRemoveHeadInfo;

		public DelegateStreetChange EventStreetChange;

		public DelegateSpriteAvatarChange	EventSpriteAvatarChange;

		public DelegateSelfSpriteAvatarChange EventSelfSpriteAvatarChange;

		/// <summary>
		/// The old template is null on the first load.
		/// </summary>
		public DelegateWorldDataChange EventWorldDataChanged;
		
		public DelegateOrganInterrupt EventOrganInterrupt;

        // when self enter scene 
        public DelegateSelfEnterScene EventSelfEnterScene;

        /// <summary>
        /// Carries the result flag of message 695.
        /// </summary>
        public DelegateTransferResult EventTransferResult;

        public OnChangeSpriteAvatarHandle OnChangeSpriteAvatar;

        public DelegateUpdateRivalryState EventUpdateRivalryState;

        /// <summary>
        /// Reuses the rivalry delegate type. ReceiveOrganChangeBelongOrUse raises it after an
        /// organ's belong and use info changes.
        /// </summary>
        public DelegateUpdateRivalryState EventUpdateOrganName;

	    // 更换宠物模型
	    public DelegatRefreshChangePet EventRefreshChangePet;

        /// <summary>
        /// Raised with true on entering death-sneak and with false on every other SelfDeathSneak
        /// call.
        /// </summary>
        public DelegateRefreshSelfDeathSneak EventRefreshSelfDeathSneak;

        /// <summary>
        /// DelSprite and ClearAllSprite raise it with the new count on every player removal;
        /// additions raise it only once the count exceeds 15.
        /// </summary>
        public DelegateRefreshPlayerCount EventRefreshPlayerCount;

        public DelegateRefreshInMirrorState EventRefreshInMirrorState;
        #endregion

        /// <summary>
        /// 其他玩家登陆后, 会在场景中初始化
        /// </summary>
        /// <param name="msg"> 增加了玩家; </param>
        public void HandleMsgPlayerEnterScene(BRoleEnterMsg25 msg)
        {
            // An existing client-controlled sprite with this id is refreshed in place: its buffs
            // are replaced by the message's list and its fight properties are cleared and
            // rewritten. In every other case any old sprite is removed and a new one is built from
            // the message.
            var sprite = GetSprite(msg.id);
            if (sprite != null && sprite.ControlBy == CActor.E_ControlBy.Client)
            {
                if (sprite.BuffList != null && sprite.BuffList.Count > 0)
                {
                    // Copies the list before deleting, so DeleteBuff cannot change the collection
                    // being looped over.
                    var list = new List<CBuffData>(sprite.BuffList);
                    for(int i = 0; i < list.Count; i++)
                    {
                        sprite.DeleteBuff(list[i].nBuffID);
                    }
                }

                foreach (var item in msg.buffs)
                {
                    CBuffData aData = new CBuffData(sprite.SpriteId, item);

                    sprite.AddOrUpdateBuff(aData);
                }

                // Clearing first means properties missing from the message do not keep their old
                // values.
                sprite.MechPropertyFight.ClearProps();
                foreach(var prop in msg.props)
                {
                    sprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)prop.propId] = prop.propVal;
                    // Property 601 is also copied into RoleInfo.nWeight, here and in the local
                    // branch below.
                    if (prop.propId == 601)
                    {
                        m_iMoudlePlay.RoleInfo.nWeight = prop.propVal;
                    }
                }

                return;
            }
            // Any exception from here on is logged and swallowed, so the handler returns normally.
            try
            {
                CControllerBase controller = null;
                // DelSprite destroys the old sprite and its controller but raises no events, so
                // the remove and head-info events are raised here.
                sprite = DelSprite(msg.id);
                if (sprite != null)
                {
                    if (EventOnRemoveSprite != null)
                        EventOnRemoveSprite(sprite);

                    if (EventRemoveHeadInfo != null)
                        EventRemoveHeadInfo(sprite);
                }

                RoleBase pRoleBase = null;
                AData<RoleBase>.Dict.TryGetValue(msg.careerId, out pRoleBase);
                // An unknown career id ends the handler after the old sprite is already gone, so
                // nothing replaces it.
                if (pRoleBase == null)
                {
                    return;
                }

                // sex 1 maps to girl; any other value maps to boy.
                E_Sex eSex = (msg.sex == 1 ? E_Sex.E_Sex_Girl : E_Sex.E_Sex_Boy);

                CPlayerSpriteBase pPlayerSprite;
                // The local role id builds a CPlayerSelfSprite; every other id builds a
                // COtherPlayerSprite.
                if (msg.id == m_iMoudlePlay.RoleInfo.RoleId)
                {
                    var newSprite = new CPlayerSelfSprite(m_iMoudlePlay);
                    pPlayerSprite = newSprite;
                    pPlayerSprite.CurServerId = msg.serverID;
                    newSprite.Create(msg.id);
                    newSprite.SetRoleBase(pRoleBase);
                    newSprite.Name = msg.name;
                    newSprite.Sex = eSex;
                    newSprite.Level = msg.level;
					newSprite.PeakLevel = msg.peakLevel;
                    newSprite.HonorLevel = msg.powerRankLevel;
                    newSprite.Camp = msg.campId;
                    newSprite.PkState = msg.pkState;
                    newSprite.TempFightingState = msg.tempFightingState;
                    newSprite.TitleId = msg.titleId;
                    newSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;
                    newSprite.TitleName = msg.titleName;
                    newSprite.nPetModelId = msg.ghostPetModelId;
                    newSprite.VipLv = msg.vipLevel;
                    newSprite.nFollowPetModelId = msg.followBabyId;
			
                    for (int i = 0; i < msg.props.Count; i++)
                    {
                        newSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
                        if (msg.props[i].propId == 601)
                        {
                            m_iMoudlePlay.RoleInfo.nWeight = msg.props[i].propVal;
                        }
                    }

                    if (msg.headInfo != null)
                    {
                        newSprite.IconFloorId = msg.headInfo.floorId;
                        newSprite.IconMarkName = msg.headInfo.markName;
                    }

                    newSprite.UnionName = msg.unionName;

                    // 玩家转职信息
                    RoleBase Roledata = null;
                    // Picks transferNodeRole at index turnJobLv. A level past the end of the
                    // array, or a 0 entry, leaves nCurJobId at 0 and the job fields unset. For
                    // example, turnJobLv 2 with {0, 101, 205} gives 205.
                    int nCurJobId = 0;
                    if (AData<RoleBase>.Dict.TryGetValue(msg.careerId, out Roledata))
                    {
                        for (int i = 0; i < Roledata.transferNodeRole.Length; ++i)
                        {
                            if (msg.turnJobLv == i)
                            {
                                nCurJobId = Roledata.transferNodeRole[i];
                                break;
                            }
                        }
                    }
                    if (nCurJobId != 0)
                    {
                        newSprite.CurTurnJobId = nCurJobId;

                        newSprite.TurnJobCount = msg.turnJobLv;

                        RoletransferData TurnJob = null;
                        if (AData<RoletransferData>.Dict.TryGetValue(nCurJobId, out TurnJob))
                        {
                            newSprite.TurnJobTittleId = TurnJob.transferTittle;
                        }
                    }

                    // The avatar comes from the message's part list and is assigned directly,
                    // before the sprite is added.
                    var pAvatar = new CAvatar();
                    pAvatar.GetAvatarListByMessage(msg.avatar);
                    newSprite.ModelComponent.Avatar = pAvatar;

                    // Clears any pending "stiff" animator trigger on the new model.
                    newSprite.ModelComponent.AnimatorResetTrigger("stiff");
                    Quaternion qua = Quaternion.identity;
                    MapConfig.Instance.ToClient(msg.dir, ref qua);
                    
                    Vector3 vec3Pos = Vector3.zero;
                    // Server x and y become Unity x and z with height 0. Players pass true to
                    // GetScenePos, while monsters and robots pass false.
                    MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, 0, msg.curPos.y), ref vec3Pos);
					newSprite.Position 	= CEngineTools.GetScenePos(vec3Pos,true);
                    newSprite.EularAngle = qua.eulerAngles;

                    // AddSprite inserts the sprite at index 0 and, through AddController, sets
                    // SelfController. Self is assigned afterwards, which hooks the death-sneak
                    // callback.
                    controller = AddSprite(newSprite);
					Self		= newSprite;
					
					// The state is changed after AddSprite so the new controller sees it.
					// currState 3 (E_Active) additionally raises EventSelfDeadOrRelive with true (alive),
					// so the UI shows the live state.
					newSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState, true);
                    if (msg.currState == 3)
                    {
                        if (m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive != null)
                        {
                            m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive.Invoke(true);
                        }
                    }

                    // When the organ model id is nonzero and exists in the table, the operation
                    // animation resumes with opOrganTime converted from ms to seconds as the time
                    // already spent.
                    if (msg.opOrganModelId != 0)
                    {
                        Data.OrganData aOrgantempData = null;
                        if (AData<OrganData>.Dict.TryGetValue(msg.opOrganModelId, out aOrgantempData))
                        {
                            StartOpratingOrgan(newSprite, aOrgantempData, msg.opOrganTime / 1000.0f);
                        }
                    }
					
					// Buffs are added after the state change and after Self is set.
					foreach (var item in msg.buffs)
					{
						CBuffData aData = new CBuffData(Self.SpriteId, item);
						
						Self.AddOrUpdateBuff(aData);
					}

				    // Created once and kept for as long as the local sprite exists; _RemoveSprite
				    // releases it.
				    if (m_iLogicExpPlus == null)
                    {
                        m_iLogicExpPlus = new CLogicExpPlus(m_iMoudlePlay);
                        m_iLogicExpPlus.Create();
                    }

					// A car that arrived before any head-info listener was set up is stored in
					// m_tmpCarSprite. Its head info is shown here, once Self exists.
					// It stays stored while no head-info listener exists yet.
					if(m_tmpCarSprite != null && EventShowHeadInfo != null)
					{
					    EventShowHeadInfo.Invoke(m_tmpCarSprite);
                        m_tmpCarSprite = null;
					}

                    // A role that was transformed when it entered gets the E_ChangeAvata secondary
                    // state again.
                    if (msg.isChangeAvatarState)
                    {
                        pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_ChangeAvata);
                    }

                    // Role-related UI starts only after the local sprite is fully built and in the
                    // list.
                    m_iMoudlePlay.InitRoleRelateUI();
                }
                else
                {
                    // Other players set mGSValue before Create and IsOnSafe from the message. They
                    // never write RoleInfo.
                    var newSprite = new COtherPlayerSprite(m_iMoudlePlay);
                    pPlayerSprite = newSprite;
                    pPlayerSprite.CurServerId = msg.serverID;
                    newSprite.mGSValue = msg.battlePower;
                    newSprite.Create(msg.id);
                    newSprite.SetRoleBase(pRoleBase);
                    newSprite.Sex = (msg.sex == 1 ? E_Sex.E_Sex_Girl : E_Sex.E_Sex_Boy);
                    newSprite.Level = msg.level;
                    newSprite.HonorLevel = msg.powerRankLevel;
                    newSprite.PeakLevel = msg.peakLevel;
                    newSprite.Name = msg.name;
                    newSprite.Camp = msg.campId;
                    newSprite.PkState = msg.pkState;
                    newSprite.TempFightingState = msg.tempFightingState;
                    newSprite.TitleId = msg.titleId;
                    newSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;
                    newSprite.TitleName = msg.titleName;
                    newSprite.nPetModelId = msg.ghostPetModelId;
                    newSprite.VipLv = msg.vipLevel;
					newSprite.nFollowPetModelId = msg.followBabyId;

                    // Unlike the local branch, property 601 is not copied into RoleInfo.
                    for (int i = 0; i < msg.props.Count; i++)
                    {
                        newSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
                    }

                    if (msg.headInfo != null)
                    {
                        newSprite.IconFloorId = msg.headInfo.floorId;
                        newSprite.IconMarkName = msg.headInfo.markName;
                    }

                    newSprite.UnionName = msg.unionName;

                    // 玩家转职信息
                    RoleBase Roledata = null;
                    int nCurJobId = 0;
                    if (AData<RoleBase>.Dict.TryGetValue(msg.careerId, out Roledata))
                    {
                        for ( int i = 0;i < Roledata.transferNodeRole.Length ;++i )
                        {
                            if ( msg.turnJobLv == i )
                            {
                                nCurJobId = Roledata.transferNodeRole[i];
                                break;
                            }
                        }
                    }
                    if ( nCurJobId != 0 )
                    {
                        newSprite.CurTurnJobId = nCurJobId;

                        newSprite.TurnJobCount = msg.turnJobLv;

                        RoletransferData TurnJob = null;
                        if (AData<RoletransferData>.Dict.TryGetValue(nCurJobId, out TurnJob))
                        {
                            newSprite.TurnJobTittleId = TurnJob.transferTittle;
                        }
                    }

                    var pAvatar = new CAvatar();
                    pAvatar.GetAvatarListByMessage(msg.avatar);
                    newSprite.ModelComponent.Avatar = pAvatar;

                    Quaternion qua = Quaternion.identity;
                    MapConfig.Instance.ToClient(msg.dir, ref qua);
                    
                    Vector3 vec3Pos = Vector3.zero;
                    MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, 0, msg.curPos.y), ref vec3Pos);

					newSprite.Position = CEngineTools.GetScenePos(vec3Pos,true);
                    newSprite.EularAngle = qua.eulerAngles;

                    // The safe-area flag comes from the message here; the local sprite gets its
                    // flag later from HandleSafeAreaMsg.
                    newSprite.IsOnSafe = msg.isInSafeArea;

				    controller = AddSprite(newSprite);
				    // The state changes after AddSprite so the new controller already exists, as
				    // in the local branch.
				    newSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState, true);

                    foreach (var item in msg.buffs)
					{
						CBuffData aData = new CBuffData(newSprite.SpriteId, item);

                        newSprite.AddOrUpdateBuff(aData);
					}

                    if (msg.opOrganModelId != 0)
                    {
                        Data.OrganData aOrgantempData = null;
                        if (AData<OrganData>.Dict.TryGetValue(msg.opOrganModelId, out aOrgantempData))
                        {
                            StartOpratingOrgan(newSprite, aOrgantempData, msg.opOrganTime / 1000.0f);
                        }
                    }
                    if (msg.isChangeAvatarState)
                    {
                        newSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_ChangeAvata);
                    }

                    // Other players get head info at once, while the local branch shows only the
                    // stored car.
                    if (EventShowHeadInfo != null)
                        EventShowHeadInfo.Invoke(newSprite);

					// Sets the follow pet id again, then loads that model.
					newSprite.nFollowPetModelId = msg.followBabyId ;
					newSprite.LoadFollowPetModel();
			
                }

                // Adds the sprite to the player list unless its id is already there.
                if (pPlayerSprite != null && m_ltPlayerList != null)
                {
                    if (pPlayerSprite.SpriteType == CSprite.ESpriteType.PlayerSelf || pPlayerSprite.SpriteType == CSprite.ESpriteType.PlayerOther)
                    {
                        if ( !IsExistSpriteId(pPlayerSprite.SpriteId)  )
                            m_ltPlayerList.Add(pPlayerSprite);
                        
                        // Additions raise the count event only above 15 players, so the 16th
                        // player is the first to trigger it.
                        if ( m_ltPlayerList.Count > 15  )
                        {
                            if ( EventRefreshPlayerCount != null )
                                EventRefreshPlayerCount(m_ltPlayerList.Count);
                        } 
                    }
                }

                if (controller != null)
                {
                    // controller is null when AddSprite made none. A mount with mountId above 0
                    // applies UseRide with driver, mount and seat index passed through the shared
                    // ref holders.
                    var rController = controller as CPlayerController;
                    if (msg.mountState != null && msg.mountState.mountId > 0)
                    {
                        aRefDirverId.Assign(msg.mountState.dirverId);
                        aRefMountId.Assign(msg.mountState.mountId);
                        aRefPosId.Assign(msg.mountState.postionIndex);
                        rController.ApplyControl(CControllerBase.E_ControlType.UseRide, aRefDirverId, aRefMountId, aRefPosId);
                    }

                    // The car is looked up by id at this moment and passed to UseCarry.
                    if (msg.carSpriteId > 0)
                    {
                        var carSprite = GetSprite(msg.carSpriteId);
                        rController.ApplyControl(CControllerBase.E_ControlType.UseCarry, carSprite);
                    }
                }
			}catch (Exception ex){
                BLog.E(this,ex.ToString());
			}
        }

        /// <summary>
        /// Linear search of the player list by sprite id.
        /// </summary>
        private bool IsExistSpriteId(int nSpriteId)
        {
            if ( m_ltPlayerList != null )
            {
                for (int i = 0; i < m_ltPlayerList.Count; i++)
                {
                    if (m_ltPlayerList[i].SpriteId == nSpriteId )
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a monster unless one with this id exists. Properties are written before Create
        /// and the state right after it, followed by name, camp, position and facing. After
        /// AddSprite come the birth movement, buffs, the avatar with an optional body tint, the
        /// level and head info.
        /// </summary>
        public void HandleMsgMonsterEnterScene(BMonsterEnterMsg28 msg)
        {
            // Unlike players, an existing sprite is never rebuilt; the message is simply ignored.
            CSprite aSprite = GetSprite(msg.id);
            if (aSprite != null)
            {
                return;
            }

            MonsterData aData = null;
			AData<MonsterData>.Dict.TryGetValue(msg.modelId,out aData);
            // A missing template or model logs an error and drops the monster.
            if (aData == null || aData.Mod == null)
            {
                BLog.E("load monsterData faile with id: " + msg.modelId);
                return;
            }

			// The group id is fixed when the sprite is constructed.
			var newSprite = new CMonsterSprite(m_iMoudlePlay,msg.groupId);
			newSprite.DataMonster 	= aData;
            newSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;

            // The random buff and skill lists are copied into new lists, and each stays unset when
            // the message has none.
            if (msg.randomBuffId != null)
            {
                newSprite.RandomBuffIdList = new List<int>(msg.randomBuffId);
            }

            if (msg.randomSkillId != null)
            {
                newSprite.RandomSkillIdList = new List<int>(msg.randomSkillId);
            }

            for (int i = 0; i < msg.props.Count; i++)
            {
                newSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
            }

            newSprite.Create(msg.id);

			// true is passed with the initial state, as on every player and car path.
			newSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState, true);

			newSprite.Name = aData.name;
			newSprite.Camp = msg.campId;

            Quaternion qua = Quaternion.identity;
            MapConfig.Instance.ToClient(msg.dir, ref qua);
            
            Vector3 vec2D = Vector3.zero;
            MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, 0, msg.curPos.y),ref vec2D);
            newSprite.Position 	= CEngineTools.GetScenePos(vec2D,false);
			newSprite.EularAngle = qua.eulerAngles;

            AddSprite(newSprite);

            // born_time is converted from ms to seconds. BornResolve does nothing unless the
            // monster is in E_Birth status.
            BornResolve(newSprite,(ESpriteBornType)msg.bornType,msg.bornEffectStartPos,msg.curPos, aData.born_time / 1000.0f);

            foreach(var item in msg.buffs)
            {
                CBuffData aBuff = new CBuffData(newSprite.SpriteId, item);

                newSprite.AddOrUpdateBuff(aBuff);
            }

			var avata 		    = new CAvatar(aData.Mod);

            // The tint applies only when arrColorChang has at least two rows. Each row needs an id
            // at [0] and an alpha at [1], and a short row is skipped.
            if (aData.arrColorChang != null && aData.arrColorChang.Length >= 2 && avata.aBody != null)
            {
                avata.aBody.thePart_Type   = TheAvatarType.Body;

                var arr0 = aData.arrColorChang[0];
                if (arr0 != null && arr0.Length >= 2)
                { 
                    avata.aBody.ThePart_1_ID = arr0[0];
                    avata.aBody.ThePart_1_Alpha = arr0[1];
                }

                var arr1 = aData.arrColorChang[1];
                if (arr1 != null && arr1.Length >= 2)
                {
                    avata.aBody.ThePart_2_ID = arr1[0];
                    avata.aBody.ThePart_2_Alpha = arr1[1];
                }   
            }
			newSprite.ModelComponent.ChangeAvatar(avata);
			newSprite.Level = msg.level;

            // Show Name
            if (aData != null)
            {
				newSprite.TargetId = msg.targetId;
                if (EventShowHeadInfo != null)
                    EventShowHeadInfo.Invoke(newSprite);
            }
        }
        
        /// <summary>
        /// 增加了镖车显示;
        /// </summary>
        /// <param name="msg"></param>
        public void HandleMsgDartCarEnterScene(BDartCarEnterMsg1022 msg)
        {
            // Escort cars follow the monster path. They are ignored when the id already exists or
            // when DartCarData has no entry for the model.
            CSprite aSprite = GetSprite(msg.id);
            if (aSprite != null)
            {
                return;
            }

            DartCarData aData = null;
            AData<DartCarData>.Dict.TryGetValue(msg.modelId, out aData);

            if (aData == null)
            {
                BLog.E("load DartCarData faile with id: " + msg.modelId);
                return;
            }

            var newSprite = new CDartCarSprite(m_iMoudlePlay);
            newSprite.DataDratCar = aData;
            newSprite.Camp = msg.campId;
            newSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;
            newSprite.OwnerName = msg.ownerName;
            newSprite.OwnerId = msg.ownerId;
            newSprite.UnionName = msg.unionName;
            newSprite.Level = msg.level;
            newSprite.PeakLevel = msg.peakLevel;
            newSprite.DartIsBad = msg.isBad;

            // A car related as Me is registered as the local escort car before Create;
            // _RemoveSprite clears that registration when the car leaves.
            if (newSprite.BattleRelation == E_BattleRelation.Me)
                m_iMoudlePlay.LogicUnion.UnionEscort.SetSelfDartCarSprite(newSprite, msg.id);

            for (int i = 0; i < msg.props.Count; i++)
            {
                newSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
            }

            newSprite.Create(msg.id);
            newSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState, true);
            // The display name is formatted from a text table entry with the owner name and the
            // template name as arguments.
            newSprite.Name = CTools.GetTextByStrID(90097396, newSprite.OwnerName, aData.name);
            Quaternion qua = Quaternion.identity;
            MapConfig.Instance.ToClient(msg.dir, ref qua);

            Vector3 vec3 = Vector3.zero;
            MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, 0, msg.curPos.y), ref vec3);
            newSprite.Position = CEngineTools.GetScenePos(vec3, false);
            newSprite.EularAngle = qua.eulerAngles;

            AddSprite(newSprite);
            foreach (var item in msg.buffs)
            {
                CBuffData aBuff = new CBuffData(newSprite.SpriteId, item);

                newSprite.AddOrUpdateBuff(aBuff);
            }


            var avata = new CAvatar(aData.Mod);
            newSprite.ModelComponent.ChangeAvatar(avata);

            // Show Name
            if (newSprite != null)
            {
                if (EventShowHeadInfo != null)
                    EventShowHeadInfo.Invoke(newSprite);

                //军团名称称号特殊处理
                if (m_iMoudlePlay.LogicUnion.EventChangeUnionNameTitle != null)
                {
                    // The union title event receives the car's sprite id and union name right
                    // after head info.
                    m_iMoudlePlay.LogicUnion.EventChangeUnionNameTitle(newSprite.SpriteId, newSprite.UnionName);
                }
            }
        }
        
        /// <summary>
        /// Plays a sprite's birth movement from start to end, both converted from server 2D points
        /// to scene positions. When the sprite is null or not in E_Birth, nothing moves, but
        /// OnDropEnd is still called with null so a caller waiting on it gets its callback.
        /// </summary>
        private void BornResolve(CSprite aTarget,ESpriteBornType eBornType,Vector2Msg vec2Start,Vector2Msg vec2End,float fTime,ActionBase.ActionFinishGameObjectCallBackDelegate OnDropEnd = null, float _fGravity = 0)
		{
            if (null == aTarget || aTarget.MechStatus.Status != (int)CSpriteStatusMechanism.T_SpriteStatus.E_Birth)
            {
                if (null != OnDropEnd)
                    OnDropEnd(null);
                return;
            }

            Vector3 vec2DStart  = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec2Start.x, 0, vec2Start.y)), false);
            Vector3 vec2DEnd    = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec2End.x, 0, vec2End.y)), false);
            aTarget.BornResolve(eBornType,vec2DStart,vec2DEnd,fTime,OnDropEnd,_fGravity);
		}
		
		/// <summary>
		/// Same as above for an end point that arrives as a 3D message. Only its x and y are read,
		/// and it takes no callback or gravity.
		/// </summary>
		private void BornResolve(CSprite aTarget,ESpriteBornType eBornType,Vector2Msg vec2Start,Vector3Msg vec3End,float fTime)
        {
            if (null == aTarget || aTarget.MechStatus.Status != (int)CSpriteStatusMechanism.T_SpriteStatus.E_Birth)
                return;

            Vector3 v2Start = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec2Start.x, 0, vec2Start.y)), false);
            Vector3 v2End   = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec3End.x, 0, vec3End.y)), false);
            aTarget.BornResolve(eBornType,v2Start,v2End,fTime);
		}
        
        /// <summary>
        /// 有关副本怪物的属性增加;
        /// </summary>
        /// <param name="msg"></param>
        private void HandleCopyMonsterEnterScene(BCopySpriteEnterMsg161 msg)
        {
			// Copy-player sprites use a monster template but a player avatar from the message.
			// Their state is set before Create, and without a RoleBase for careerId nothing
			// further is built or added.
			CSprite aCurSprite = GetSprite (msg.id);
			if (aCurSprite != null)
				return;
			
			MonsterData aData = null;
			AData<MonsterData>.Dict.TryGetValue (msg.monsterId, out aData);
			if (aData == null || aData.Mod == null) {
				BLog.E("load monsterData faile with id: " + msg.monsterId);
				return;
			}
			var newSprite 		    = new CCopyPlayerSprite(m_iMoudlePlay);
			newSprite.DataMonster	= aData;			
			newSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState);
			
			newSprite.Name 				= msg.name;
			newSprite.Level 			= msg.level;
			newSprite.Sex 				= (msg.sex == 1 ? E_Sex.E_Sex_Girl : E_Sex.E_Sex_Boy);
            newSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;
			RoleBase pRoleBase	 		= null;
            if (AData<RoleBase>.Dict.TryGetValue(msg.careerId,out pRoleBase))
            {
                // The head icon comes from the role base by sex: icon 1 for boys, icon 2
                // otherwise.
                string aActorHead = "";
                if (newSprite.Sex == E_Sex.E_Sex_Boy)
                {
                    aActorHead = pRoleBase.aHeadIcon1;
                }
                else
                {
                    aActorHead = pRoleBase.aHeadIcon2;
                }
                newSprite.RoleHead = aActorHead;
                for (int i = 0; i < msg.props.Count; i++)
                {
                    newSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
                }

				newSprite.Camp =  msg.campId;
                newSprite.Create(msg.id);
                
				var pAvatar = new CAvatar();
				pAvatar.GetAvatarListByMessage(msg.avatar);
				newSprite.ModelComponent.ChangeAvatar(pAvatar);
				Quaternion qua = Quaternion.identity;
                MapConfig.Instance.ToClient(msg.dir, ref qua);
                Vector3 vec2D = Vector3.zero;
                MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, 0, msg.curPos.y), ref vec2D);
				newSprite.Position 	= CEngineTools.GetScenePos(vec2D,false);
				newSprite.EularAngle = qua.eulerAngles;
				
				AddSprite(newSprite);	
				foreach(var item in msg.buffs)
				{
					CBuffData aData1 = new CBuffData(newSprite.SpriteId, item);
					
					newSprite.AddOrUpdateBuff(aData1);
				}
				
                // Show Name
                if (aData != null)
                {
					newSprite.TargetId = msg.targetId;
                    if (EventShowHeadInfo != null)
                        EventShowHeadInfo.Invoke(newSprite);
                }
            }
		}

        /// <summary>
        /// Full removal path. DelSprite destroys the sprite and its controller; then the escort
        /// record is cleared if this was the local escort car, the listeners are told, and removing
        /// the local sprite releases the exp logic and sets Self to null, which unhooks the
        /// death-sneak callback.
        /// </summary>
        private void _RemoveSprite(int spriteId)
        {
            CSprite aSprite = DelSprite(spriteId);
            if (aSprite == null)
                return;

            if (aSprite.SpriteType == CSprite.ESpriteType.DartCar &&
                m_iMoudlePlay.LogicUnion.UnionEscort != null &&
                m_iMoudlePlay.LogicUnion.UnionEscort.SelfDartCarSprite != null &&
                spriteId == m_iMoudlePlay.LogicUnion.UnionEscort.SelfDartCarSprite.SpriteId)
            {
                m_iMoudlePlay.LogicUnion.UnionEscort.ClearSelfDartCarSprite();
            }

            if (EventOnRemoveSprite != null)
                EventOnRemoveSprite(aSprite);
		    
            // BeSelf identifies the local sprite, and only that removal tears down the local-only
            // state.
            if (aSprite.BeSelf())
            {
                m_iLogicExpPlus.Release();
                m_iLogicExpPlus = null;

                Self = null;
            }

            if (EventRemoveHeadInfo != null)
                EventRemoveHeadInfo(aSprite);
        }

        /// <summary>
        /// NPCs waiting out their one-second leave delay. HandleNPCEnterScene and ClearAllSprite
        /// cancel an entry by stopping the timers owned by that sprite.
        /// </summary>
        private List<CSprite> _delayRemove = new List<CSprite>();

        /// <summary>
        /// Timer callback. The target object is the sprite itself, so the id to remove is read from
        /// it.
        /// </summary>
        private void OnRemoveDelay(object iTarget)
        {
            var sprite = iTarget as CSprite;
            if(sprite != null)
            {
                _delayRemove.Remove(sprite);
                _RemoveSprite(sprite.SpriteId);
            }
        }

        /// <summary>
        /// First ends any organ operation tied to the leaving id. NPCs are removed after 1 s with
        /// the timer owned by the sprite, so a new enter message can cancel it; every other sprite
        /// is removed at once, and monsters also call EndBossUnionHurt and, when it exists, the
        /// samsara boss refresh.
        /// </summary>
        public void HandleMsgSpriteLeaveScene(BSpriteLeaveMsg26 msg)
        {
            CheckLeaveOrganOprate(msg.spriteId);

            CSprite aSprite = GetSprite(msg.spriteId);
            if (aSprite != null)
            {
                // The delay applies only to NPCs; every other sprite type takes the immediate
                // branch.
                if (aSprite.SpriteType == CSprite.ESpriteType.Npc)
                {
                    _delayRemove.Add(aSprite);
                    TimeCallBack.BeginForNormalCallBack(aSprite, 1.0f, OnRemoveDelay);
                }
                else
                {
					_RemoveSprite (msg.spriteId);

                    // Both monster follow-ups run after the sprite is already removed.
                    if (aSprite is CMonsterSprite)
                        m_iMoudlePlay.LogicFieldBoss.EndBossUnionHurt(msg.spriteId);

                    if (aSprite is CMonsterSprite && m_iMoudlePlay.MyUiSamsaraBossLogic != null)
                        m_iMoudlePlay.MyUiSamsaraBossLogic.OnDeadthRefreshLab();
				}
            }
        }

        /// <summary>
        /// Checks the organ template and a loaded MapConfig first. An existing client-controlled
        /// organ is kept and takes the new sub-state only while it is standing; any other existing
        /// organ is removed and rebuilt.
        /// </summary>
        public void HandleOrganSpriteEnterScene(BOrganEnterMsg90 msg)
        {
            OrganData aOrgantempData = null;
            AData<OrganData>.Dict.TryGetValue(msg.modelId, out aOrgantempData);
            if (aOrgantempData == null)
            {
                BLog.E("load Organ faile with id: " + msg.modelId);
                return;
            }

            if (MapConfig.Instance == null)
            {
                BLog.E("MapConfig is NULL");
                return;
            }

            CSprite aSprite = GetSprite(msg.id);
            if (aSprite != null)
            {
                // Client-controlled organs keep their local state, and the message does not
                // overwrite them.
                if (aSprite.ControlBy == CActor.E_ControlBy.Client)
                {
                    var pOrgan = (COrganSpriteBase)aSprite;
                    if (pOrgan.ESecondaryStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand)
                    {
                        pOrgan.ChangeOrganSecondryStatus((COrganSpriteBase.E_Organ_SecondaryStatus)msg.subState, false);
                    }
                    
                    // 不用覆盖了
                    return;
                }
				else
				{
					// DelSprite raises no events, so the remove and head-info events are raised
					// here before the rebuild.
					DelSprite(msg.id);
					if (EventOnRemoveSprite != null)
						EventOnRemoveSprite(aSprite);
					if (EventRemoveHeadInfo != null)
						EventRemoveHeadInfo(aSprite);
				}
            }

            Quaternion qua = Quaternion.identity;
            MapConfig.Instance.ToClient(msg.dir, ref qua);

            Vector3 vec2D = Vector3.zero;
            // Organs keep their height: server z goes to Unity y, while other sprites pass 0.
            MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, msg.curPos.z, msg.curPos.y), ref vec2D);

            // Only when server z is -10000 or below is the position passed through GetScenePos;
            // otherwise the converted height is kept as it is.
            if (msg.curPos.z <= -10000)
            {
                vec2D = CEngineTools.GetScenePos(vec2D, false);
            }
            // The factory builds the organ subclass from the message and may return null, in which
            // case nothing is added.
            var tempOrganSprite = COrganSpriteBase.CreateOrganSpriteAndInit(m_iMoudlePlay, msg);

            if(tempOrganSprite != null)     
			{
                tempOrganSprite.Fight = msg.fight;
                tempOrganSprite.Position     = vec2D;
                tempOrganSprite.EularAngle   = qua.eulerAngles;

                tempOrganSprite.DecryptParam = msg.decryptParam;
                tempOrganSprite.DecryptionActiveJade = msg.activeJade;
                tempOrganSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;

                // The selected jade list is copied only when activeJade is positive.
                if (tempOrganSprite.DecryptionActiveJade > 0)
                {
                    tempOrganSprite.DecryptionSelectJade = msg.normalJade.ToArray();
                }

                tempOrganSprite.AnalyzeParas(msg.mParams.ToArray());

                foreach (var item in msg.buffs)
                {
                    CBuffData aData = new CBuffData(tempOrganSprite.SpriteId, item);

                    tempOrganSprite.AddOrUpdateBuff(aData);
                }

                
                // The organ is added before the birth movement, property writes, head info,
                // AfterInit and the state changes that follow.
                AddSprite(tempOrganSprite);
                if (m_iMoudlePlay.LogicDragonVein.IsInDragonVein)
                    m_iMoudlePlay.LogicDragonVein.UpdateBattleInfoAims(msg.modelId);

                BornResolve(tempOrganSprite, (ESpriteBornType)msg.bornType, msg.bornEffectStartPos, msg.curPos, aOrgantempData.born_time);

                // 属性增加;
                for (int i = 0; i < msg.props.Count; i++)
                {
                    tempOrganSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
                }
                
                // 显示头顶信息;
                if (this.EventShowHeadInfo != null)
                    EventShowHeadInfo(tempOrganSprite);
                
                // AfterInit runs before the final state and sub-state are applied.
                tempOrganSprite.AfterInit();
                
                tempOrganSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState);
                tempOrganSprite.ChangeOrganSecondryStatus((COrganSpriteBase.E_Organ_SecondaryStatus)msg.subState, false);
            }
		}
        
        /// <summary>
        /// 收到服务器数据; 机关的可见性改变;
        /// </summary>
        /// <param name="msg"></param>
        public void HandleOrganSpriteUpdateSeeVisible(SUpdateSpriteVisibleStateMsg765 msg)
        {
            // Logs and returns when the id is unknown or the sprite is not an organ.
            CSprite aSprite = GetSprite(msg.spriteId);
			if(aSprite == null)
			{
				BLog.E("The Sprite Is Null : "+ msg.spriteId);
				return;
			}
            var pCopySprite = aSprite as COrganSpriteBase;
			if(pCopySprite == null)
			{
				BLog.E("The Sprite Isn't Organ : "+ msg.spriteId);
				return;
			}
            pCopySprite.SetSeenVisible(msg.isVisible);
        }
        
        /// <summary>
        /// 逻辑服务器通知 客户端掉落场景物品, 客户端解析这些新的物品出来;
        /// </summary>
        /// <param name="msg"></param>
        public void HandleItemEnterScene(BDropSpriteEnterMsg138 msg)
        {
            // Drops are never rebuilt; an existing id ignores the message. A template with no drop
            // model ids is skipped without a log.
            if (GetSprite(msg.id) != null)
            {
                return;
            }

            ItemBaseData aData = null;
            AData<ItemBaseData>.Dict.TryGetValue(msg.modelId, out aData);
            if (aData == null || aData.drop_mod == null || aData.drop_mod.arrModSourceDataID == null || aData.drop_mod.arrModSourceDataID.Length == 0 )
            {
                return;
            }
            //判断模型
            int nModelIndex = 0;
            // Chooses the drop model by count. The thresholds are scanned from the last one down,
            // and the first threshold that count reaches gives the index, 0 when none does. For
            // example, {0, 100, 1000} with count 250 gives index 1.
            if (null != GameConfigData.Get().drop_goldmodel && GameConfigData.Get().drop_goldmodel.Length > 0)
            {
                for (int i = GameConfigData.Get().drop_goldmodel.Length - 1; i >= 0; i--)
                {
                    if (msg.count >= GameConfigData.Get().drop_goldmodel[i])
                    {
                        nModelIndex = i;
                        break;
                    }
                }
            }

            CDropItemSprite aItemSprite = new CDropItemSprite(m_iMoudlePlay);
            aItemSprite.TemplateData = aData;
            aItemSprite.ItemCount = msg.count;

            aItemSprite.ItemBind = msg.itemIsBind;
            aItemSprite.EquipId = msg.equipId;

            // Dropped items start with no time limit.
            aItemSprite.ExLimitTime = 0;

            Vector3 vec2DStart = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.bornEffectStartPos.x, 0, msg.bornEffectStartPos.y)), false); 
            Vector3 vec2DEnd = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.curPos.x, 0, msg.curPos.y)), false);

            SourceData aSorceData = null;
            // The model index chosen above picks the SourceData entry for the drop model.
            AData<SourceData>.Dict.TryGetValue(aData.drop_mod.GetModelDataIDByIndex(nModelIndex), out aSorceData);
            aItemSprite.Create(msg.id, (E_Sprite_BelongOrUseType)msg.belongType, msg.belongValue, msg.protectTime);
            // Missing source data gives an avatar with an empty path.
            CAvatar aAvatar = new CAvatar((aSorceData != null ? aSorceData.SourcePath : ""));
            aItemSprite.ModelComponent.ChangeAvatar(aAvatar);
            aItemSprite.Position = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.curPos.x, 0, msg.curPos.y)), false);

            aItemSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState);

            // A null template name leaves the sprite unnamed. Type 0 prefixes the count, as in "25
            // " followed by the name; type 14 falls back to the antique name from para4; any other
            // type uses the name as it is.
            if (aData.name != null)
            {
                if (aData.type == 0)
                {
                    aItemSprite.Name = aItemSprite.ItemCount.ToString() + " " + aData.name;
                }
                else
                {
                    string name = null;
                    if (aData.type == 14)
                    {
                        if (!string.IsNullOrEmpty(aData.name))
                        {
                            name = aData.name;
                        }
                        else
                        {
                            name = m_iMoudlePlay.LogicAntique.GetAntiqueDataName(aData.para4);
                        }
                    }
                    else
                    {
                        name = aData.name;
                    }
                    aItemSprite.Name = name;    
                } 
            }
            // The item is added before its drop motion starts.
            AddSprite(aItemSprite);
            

            // When start and end are more than 0.01 apart, the parabola drop plays and the model
            // scales over born_time / 1000 × DropEffectRatio seconds, with the effect added in the
            // scale callback. A drop that starts where it lands gets its effect at once.
            if (Vector3.Distance(vec2DStart, vec2DEnd) > 0.01)
            {
                // 动画播放完 播放效果
                ActionBase.ActionFinishGameObjectCallBackDelegate aCallBack = delegate(GameObject aObject)
                {
                    AddDropItemEffect(aItemSprite, nModelIndex);
                };

                BornResolve(aItemSprite,ESpriteBornType.E_SpriteBornType_DropParabola,msg.bornEffectStartPos,msg.curPos,aData.drop_mod.born_time / 1000.0f, null, aData.drop_mod.gravity_radio);
                ActionScaleTo.Begin(aItemSprite.ModelTransform.gameObject, aData.drop_mod.born_time/1000.0f * aData.drop_mod.DropEffectRatio, aItemSprite.ModelTransform.localScale, 0, aCallBack);
            }
            else
            {
                AddDropItemEffect(aItemSprite, nModelIndex);
            }
            

            // Ui show item name  
            if (EventShowHeadInfo != null)
                EventShowHeadInfo(aItemSprite);	
        }

        /// <summary>
        /// Adds the template's drop effect and plays the drop sound; the same model index used for
        /// the model selects the sound.
        /// </summary>
        private void AddDropItemEffect(CDropItemSprite aItemSprite, int nAudioIndex)
        {
            if (aItemSprite != null && aItemSprite.TemplateData != null && aItemSprite.TemplateData.drop_mod != null)
            {
                if (aItemSprite.TemplateData.drop_mod.drop_effect != null)
                    aItemSprite.ModelComponent.AddArtEffect(aItemSprite.TemplateData.drop_mod.drop_effect, 0, Vector3.zero);

                // 播放声音文件
                string effectSound = SourceData.GetSourcePath(aItemSprite.TemplateData.drop_mod.GetAudiodDataIDByIndex(nAudioIndex));
                // An empty or missing sound path plays nothing, and the art effect above is still
                // added.
                if (!string.IsNullOrEmpty(effectSound))
                {
                    if (AudioPlay != null)
                        AudioPlay.Play(effectSound, CLogicAudioPlay.AudioType.Effect);
                }
            }
        }

        /// <summary>
        /// 获取本场景中的 所有小吃
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSnackEnterScene(BSnackEnterMsg132 msg)
        {
            // Snacks are ignored when the id exists or the template or its model is missing.
            if (GetSprite(msg.id) != null)
            {
                return;
            }

            SnackData aData = null;
            AData<SnackData>.Dict.TryGetValue(msg.modelId, out aData);
            if (aData == null || aData.aMod == null)
            {
                return;
            }

            CSnackSprite aSnack = new CSnackSprite(m_iMoudlePlay, aData);
            
            aSnack.Create(msg.id);
            aSnack.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState);
            CAvatar aAvatar = new CAvatar(aData.aMod);
            aSnack.ModelComponent.ChangeAvatar(aAvatar);
            aSnack.Position = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.curPos.x, 0, msg.curPos.y)), false);
            // Snack, skill and NPC messages carry facing as a Y angle used directly, without
            // conversion through MapConfig.
            aSnack.EularAngle = new Vector3(0, msg.dir, 0);

            AddSprite(aSnack);

            BornResolve(aSnack, (ESpriteBornType)msg.bornType, msg.bornEffectStartPos, msg.curPos, aData.nBornTime / 1000.0f);

            if (EventShowHeadInfo != null)
                EventShowHeadInfo(aSnack);	
        }


        /// <summary>
        /// Forwards the result flag of message 695 to EventTransferResult.
        /// </summary>
        private void HandleTransmitToAnotherOneResultMsg(STransmitToAnotherOneResultMsg695 msg)
        {
            if (EventTransferResult != null)
                EventTransferResult(msg.result);
        }

	    /// <summary>
	    /// Cars are ignored when the id exists or CarData has no model.
	    /// </summary>
	    private void HandleCarEnterScene( BCarEnterMsg448 msg )
	    {
            if (GetSprite(msg.id) != null)
            {
                return;
            }

            CarData aData = null;
            AData<CarData>.Dict.TryGetValue(msg.modelId, out aData);

            if (aData == null || aData.mod == null)
            {
                return;
            }

            // The car's MonsterData comes from monster_id and stays null when that entry is
            // missing.
            MonsterData aMonsterData = null;
            AData<MonsterData>.Dict.TryGetValue(aData.monster_id, out aMonsterData);
 
			var pNewSprite 						= new CCarSprite(m_iMoudlePlay);
			pNewSprite.TemplateData				= aData;
		    pNewSprite.DataMonster              = aMonsterData;
            pNewSprite.Camp                     = aData.battle_camp;
		    pNewSprite.Use_type                 = (E_Sprite_BelongOrUseType) msg.useType;
			pNewSprite.UseValue                 = msg.useValue;
			// Passenger info is read before Create.
			pNewSprite.InitCarPassengerInfo( msg.passInfo.ToArray());
			pNewSprite.Create(msg.id);

			var pAvatar 						= new CAvatar(aData.mod);
			pNewSprite.ModelComponent.ChangeAvatar(pAvatar);
			
			Quaternion qua                      = Quaternion.identity;
            MapConfig.Instance.ToClient(msg.dir, ref qua);
			Vector3 vec2D                       = Vector3.zero;
            MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, 0, msg.curPos.y), ref vec2D);
			pNewSprite.Position 				= CEngineTools.GetScenePos(vec2D,false);
			pNewSprite.EularAngle      			= qua.eulerAngles;
           
            if (msg.props != null)
            {
                for (var i = 0; i < msg.props.Count; i++)
                {
                    pNewSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
                }
            }
            pNewSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState);
            pNewSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;
            if (msg.buffs != null)
            {
                for (int i = 0; i < msg.buffs.Count; i++)
                {
                    CBuffData aData1 = new CBuffData(pNewSprite.SpriteId, msg.buffs[i]);

                    pNewSprite.AddOrUpdateBuff(aData1);
                }
            }
			// With no head-info listener yet, the car is kept in m_tmpCarSprite, and the local
			// player's enter handler shows it later. A second car arriving first replaces the
			// stored one.
			AddSprite(pNewSprite);
			if(EventShowHeadInfo != null)
				EventShowHeadInfo(pNewSprite);
            else
				m_tmpCarSprite = pNewSprite;
		}
		
		/// <summary>
		/// 处理物体的间隔时间传送消息;
		/// </summary>
		/// <param name="msg"></param>
		private void HandleOrganTransmitMsg(BOrganTransmitMsg146 msg)
        {
			// Moves the local player to the target point when the message is about them. For any
			// existing sprite it also plays the effect named by the source organ's para2, read as
			// a SourceData id.
			if(m_iMoudlePlay != null && m_iMoudlePlay.World != null)
			{
                var aCurSprite = m_iMoudlePlay.World.Self;
				if(aCurSprite != null && msg.spriteId == aCurSprite.SpriteId)
				{
				    SelfController.Position = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.targetPos.x, 0, msg.targetPos.y)), false);
				}

                // World is this same instance when the module points back to it.
                var curSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
                if (curSprite != null && AData<OrganData>.Dict.ContainsKey(msg.fromOrganModelId))
                {
                    OrganData organData = null;

                    AData<OrganData>.Dict.TryGetValue(msg.fromOrganModelId, out organData);
                    if (organData != null && !string.IsNullOrEmpty(organData.para2))
                    {
                        SourceData sourceData = null;
                        if (AData<SourceData>.Dict.TryGetValue(int.Parse(organData.para2), out sourceData))
                        {
                            curSprite.ModelComponent.AddArtEffect(sourceData.SourcePath, 0, Vector3.zero);
                        }
                    }
                }
			}
		}
        
        /// <summary>
        /// 机关操作等待结束;
        /// </summary>
        /// <param name="bSuccess"></param>
        public void ResetOrganOprateWait(bool bSuccess = true)
        {
            // Ends the wait for an organ result: stops the timeout, dispatches message 216 with
            // the success flag for Self, and clears the current organ id so _ProcessOrgan can take
            // the next queued trigger.
            TimeCallBack.StopAllSelf(objTimeCurOperateOrgan);
            
            if (Self != null)
            {
                Singleton<MessageDispatcher>.Instance.DispatchMessage(216, bSuccess, 0f, Self.SpriteId);
            }
            _nCurOperateOrganId = 0;
        }

		/// <summary>
		/// Timer owner for the operation timeout, so StopAllSelf on it cancels only that timeout.
		/// </summary>
		object objTimeCurOperateOrgan = new object();

        /// <summary>
        /// Extra wait in ms added to the organ's operate_time before the timeout fires.
        /// </summary>
        int nCurOperateOrganTimer = 1000;
        /// <summary>
        /// 0 means no organ operation is pending; any other value blocks _ProcessOrgan.
        /// </summary>
        private int _nCurOperateOrganId;

        /// <summary>
        /// 机关操作等待;收到开始操作的时候只做预留, 等待服务器第二个返回值；
        /// </summary>
        /// <param name="nCurOperateOrganId"></param>
        public bool SetCurOperateOrganId(int nCurOperateOrganId)
        {
            // Claims an organ for operation. It returns false without changing anything when the
            // id is not an organ with a template. Otherwise the old timeout is stopped and the id
            // recorded, and true is returned.
            CSprite aSprite = GetSprite(nCurOperateOrganId);
            if (aSprite == null)
            {
                return false;
            }
            var spriteBase = aSprite as COrganSpriteBase;
            if (spriteBase == null)
                return false;

            Data.OrganData aTempData = spriteBase.TemplateData;
            if (aTempData == null)
                return false;

            // The earlier timeout is stopped before the new id is recorded.
            TimeCallBack.StopAllSelf(objTimeCurOperateOrgan);
            _nCurOperateOrganId = nCurOperateOrganId;

            E_OrganType eOrganType = (E_OrganType)aTempData.type;
            // Climb, hang, portal and jump organs and delivery-guide organs get no timeout here;
            // their id is cleared by other paths.
            if (eOrganType != E_OrganType.E_Organ_Climb && 
                eOrganType != E_OrganType.E_Organ_Hang &&
				eOrganType != E_OrganType.E_Organ_Portal && 
                eOrganType != E_OrganType.E_Organ_Jump &&
				eOrganType != E_OrganType.E_Organ_Portal &&
                !aTempData.ShowDeliveryGuide)
            {
                // The timeout is operate_time plus 1000 ms, converted to seconds: operate_time
                // 2500 gives 3.5 s, after which the id and the operating state are cleared.
                float nWaitTime = aTempData.operate_time + nCurOperateOrganTimer;
                nWaitTime = (nWaitTime / 1000.0f);

                TimeCallBack.BeginForNormalCallBack(objTimeCurOperateOrgan, nWaitTime, (obj) =>
                {
                    _nCurOperateOrganId = 0;
                    if (Self != null)
                    {
                        Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                    }
                });
            }

            return true;
        }

        /// <summary>
        /// Called when a sprite leaves. If it is the organ being operated, an active operating
        /// state ends with a notice; otherwise the wait is reset as successful.
        /// </summary>
        public void CheckLeaveOrganOprate(int nSpriteId)
        {
            if (_CurOperateOrganId != 0 && nSpriteId == _CurOperateOrganId)
            {
                if(Self != null && Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating))
                {
                    Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                    m_iMoudlePlay.ShowNotice(90098397);
                }
                else
                    ResetOrganOprateWait();
            }
        }

		/// <summary>
		/// 当前操作的机关Id;
		/// </summary>
		private int  _CurOperateOrganId
		{
			get{
				return _nCurOperateOrganId;
			}
		}

        /// <summary>
        /// Runs from Update while the world is loaded and no operation is pending. It takes the
        /// oldest queued id and claims it with SetCurOperateOrganId; ids that cannot be claimed are
        /// dropped. At most one trigger is taken per frame.
        /// </summary>
        void _ProcessOrgan()
        {
            if (_CurOperateOrganId != 0)
                return;
            
            // FIFO order: the first id queued by TriggerOrgan is the first one sent.
            if(_triggers.Count > 0)
            {
                int nTriggerId = _triggers[0];
                _triggers.RemoveAt(0);

                if (SetCurOperateOrganId(nTriggerId))
                {
                    CSprite aTriggerSprite = GetSprite(nTriggerId);
                    if (aTriggerSprite == null)
                    {
                        return;
                    }
                    var spriteBase = aTriggerSprite as COrganSpriteBase;
                    if (spriteBase == null)
                        return;
                    Data.OrganData tempOrganData = spriteBase.TemplateData;
                    if (tempOrganData == null)
                        return;
                    
                    if(!tempOrganData.ShowDeliveryGuide)
                    {
                        // Position is synced to the server before each trigger message is sent.
                        m_iMoudlePlay.MoveLoigc.SyncToServer();
                        CTriggerOrganMsg145 aMsg = new CTriggerOrganMsg145();
                        aMsg.organId = _CurOperateOrganId;
                        ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
                    }
                    else
                    {
                        // Delivery-guide organs stop the player and set the operating states
                        // first, and the message is sent only after the loading bar ends.
                        if (SelfController != null)
                        {
                            Self.Stop();
                            Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                            if (!tempOrganData.CanInterrupt())
                            {
                                Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CantControlOprateOrgan);
                            }

                        }

                        // The trigger is sent from the loading callback, and only when bEndLoad is
                        // true; that step also leaves the states set above.
                        m_iMoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, delegate (bool bEndLoad)
                        {
                            if (bEndLoad)
                            {
                                m_iMoudlePlay.MoveLoigc.SyncToServer();
                                CTriggerOrganMsg145 aMsg = new CTriggerOrganMsg145();
                                aMsg.organId = _CurOperateOrganId;
                                ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);


                                Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);

                                if (!tempOrganData.CanInterrupt())
                                {
                                    Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CantControlOprateOrgan);
                                }
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 物体碰撞之后, 需要广播出去; 客户端刷新器使用;
        /// </summary>
        public void LateUpdate()
        {
            // LateUpdate runs for every sprite, then the camera moves unless the local controller
            // is changing map. Without a local controller the camera is not updated.
            for (int i = 0; i < m_ltSprite.Count; i++)
            {
                if (m_ltSprite[i] != null)
                    m_ltSprite[i].LateUpdate();
            }
            // While ChangeMapState is set the camera stays where it is.
            if (SelfController != null && !SelfController.ChangeMapState)
            {
                ApplyCamera();
            }
        }
        
        //-----------------------------------------------------------Update Sprite Queue------------------------------------
        private class DelayUpdateSprite
        {
            /// <summary>
            /// Queue entry holding a sprite id and the delta time accumulated since it was queued,
            /// so a sprite updated once every N frames receives the whole elapsed time.
            /// </summary>
            public int spriteId;
            public float delay;
        }

        /// <summary>
        /// Round-robin of sprites for the full Update pass; each frame takes one entry.
        /// </summary>
        Queue<DelayUpdateSprite> needUpdateSpriteList = new Queue<DelayUpdateSprite>();
        /// <summary>
        /// Enqueues every sprite that is not an organ, effect sprite, drop item or the local
        /// sprite, each starting with the current frame's delta. Nothing is enqueued while Self is
        /// null.
        /// </summary>
        private void RefreshUpdateSpriteQueue(float fDeltaTime)
        {
            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                if (m_ltSprite[i] != null &&
                    m_ltSprite[i].SpriteType != CSprite.ESpriteType.Organ &&
                    m_ltSprite[i].SpriteType != CSprite.ESpriteType.EffectSprite &&
                    m_ltSprite[i].SpriteType != CSprite.ESpriteType.DropItem &&
                    Self != null && (object)Self != (object)m_ltSprite[i])
                {
                    DelayUpdateSprite aData = new DelayUpdateSprite();
                    aData.spriteId = m_ltSprite[i].SpriteId;
                    aData.delay = fDeltaTime;
                    needUpdateSpriteList.Enqueue(aData);
                }
            }
        }

        /// <summary>
        /// Ages every queued entry by this frame's delta.
        /// </summary>
        private void RefreshCurrQueueSpriteDeltaTime(float fDeltaTime)
        {
            foreach (var startLateDelete in needUpdateSpriteList)
            {
                startLateDelete.delay += fDeltaTime;
            }
        }

        /// <summary>
        /// Dequeues until it finds a sprite still in the world and returns it with its accumulated
        /// delay; entries for removed sprites are dropped. With 4 sprites at 0.016 s per frame,
        /// they are updated on successive frames with 0.016, 0.032, 0.048 and 0.064 s.
        /// </summary>
        private CSprite GetCurrUpdateSpriteData(float fDeltaTime,out float _DelayTime)
        {
            _DelayTime = 0f;
            if (needUpdateSpriteList.Count <= 0)
            {
                RefreshUpdateSpriteQueue(fDeltaTime);
            }

            while (needUpdateSpriteList.Count > 0)
            {
                DelayUpdateSprite rDelayUpdateSprite = needUpdateSpriteList.Dequeue();
                CSprite curSprite = GetSprite(rDelayUpdateSprite.spriteId);
                if (curSprite != null)
                {
                    _DelayTime = rDelayUpdateSprite.delay;
                    return curSprite;
                }
            }

            // A run that drained only stale entries refills once and searches again; null is
            // returned when nothing qualifies.
            if (needUpdateSpriteList.Count <= 0)
            {
                RefreshUpdateSpriteQueue(fDeltaTime);
            }
            while (needUpdateSpriteList.Count > 0)
            {
                DelayUpdateSprite rDelayUpdateSprite = needUpdateSpriteList.Dequeue();
                CSprite curSprite = GetSprite(rDelayUpdateSprite.spriteId);
                if (curSprite != null)
                {
                    _DelayTime = rDelayUpdateSprite.delay;
                    return curSprite;
                }
            }

            return null;
        }

        /// <summary>
        /// Loads at most one avatar at a time. The first pass times out loads that have run for
        /// more than 5000 ms, counts loads still running, and counts other players and robots
        /// already showing a body.
        /// </summary>
        private void UpdateModelShow()
        {
            int nCurShowCount = 0;
            int nCurLoadCount = 0;

            // 快速统计统计 Loaded 的模型; 统计是否超时;
            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                if (m_ltSprite[i].ModelComponent != null)
                {
                    if (m_ltSprite[i].ModelComponent.ELoadAwatarState == SpriteModelComponent.E_DelayLoadState.E_Loading)
                    {
                        // A timed-out load is not counted as running, so another avatar can start
                        // this frame.
                        if (m_ltSprite[i].ModelComponent.NElapsed > 1000 * 5) // 5 Seconds  Fail 
                        {
                            m_ltSprite[i].ModelComponent.AvatarTimeOut();
                        }
                        else
                        {
                            nCurLoadCount++;
                        }
                    }

                    CSprite.ESpriteType eType = m_ltSprite[i].SpriteType;
                    if (DisplaySpriteNo() > 0)
                    {
                        if (eType == CSprite.ESpriteType.PlayerOther || eType == CSprite.ESpriteType.PlayerRobot)
                        {
                            var aPlayerSprit = m_ltSprite[i] as CPlayerSpriteBase;
                            if (aPlayerSprit != null)
                            {
                                if (aPlayerSprit.ModelComponent.HaveBody || aPlayerSprit.ModelComponent.LoadStated == true)
                                {
                                    nCurShowCount++;
                                }
                            }
                        }
                    }
                }
            }

            // A new load starts only when none is running, and the loop stops after starting one.
            if( nCurLoadCount < 1 )
            {
                for (int i = 0; i < m_ltSprite.Count; ++i)
                {
                    if (nCurLoadCount >= 1)
                        break;
                    if (m_ltSprite[i].ModelComponent != null)
                    {
                        if (m_ltSprite[i].ModelComponent.ELoadAwatarState == SpriteModelComponent.E_DelayLoadState.E_Wait)
                        {
                            CSprite.ESpriteType eType = m_ltSprite[i].SpriteType;

                            if (eType == CSprite.ESpriteType.PlayerOther || eType == CSprite.ESpriteType.PlayerRobot)
                            {
                                // Once the count reaches the display limit, a waiting player whose
                                // graphic config says BeShowModelByGraphicConfig is skipped. With
                                // a limit of 0 the count stays 0, so every waiting player meets
                                // this check.
                                if (nCurShowCount >= DisplaySpriteNo())
                                {
                                    var rPlayer = (m_ltSprite[i] as CPlayerSpriteBase);
                                    if (rPlayer != null && rPlayer.BeShowModelByGraphicConfig)
                                    {
                                        continue;
                                    }
                                }
                            }
                            else if (eType == CSprite.ESpriteType.DartCar)
                            {
                                // Another player's escort car waits until its owner's model has a
                                // body; the local escort car is never held back.
                                var rDart = (m_ltSprite[i] as CDartCarSprite);
                                if (rDart != null)
                                {
                                    var rOwner = GetSprite(rDart.OwnerId);
                                    if (rDart.BattleRelation != E_BattleRelation.Me && (rOwner == null || rOwner.ModelComponent == null || !rOwner.ModelComponent.HaveBody))
                                    {
                                        continue;
                                    }
                                }
                            }

                            nCurLoadCount++;
                            m_ltSprite[i].ModelComponent.ApplyAvatarImmediate();
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Returns 0 when the setting that hides other players' models is on or no accuracy data
        /// exists; otherwise the device's DisplayNO.
        /// </summary>
        private int DisplaySpriteNo()
        {
            if (m_iMoudlePlay.Master.LogicSetting.AudioConfigSetter.ShieldOtherPlayerModel)
                return 0;

            if (PerformanceDeviceManager.GetInstance().AccuracyData == null)
                return 0;

            return PerformanceDeviceManager.GetInstance().AccuracyData.DisplayNO;
        }
		
        /// <summary>
        /// Update();
        /// </summary>
        public void Update(float fDeltaTime)
        {
            // Per-frame order: the local sprite, queue upkeep, then every other sprite.
            // Controllers, camera logic, street info, organ triggers (once loaded), model loading
            // and the world rule follow.
            if (Self != null)
            {
                Self.Update(fDeltaTime, 0);
            }

            // Each frame either refills the queue or ages its entries, never both.
            if (needUpdateSpriteList.Count == 0)
            {
                RefreshUpdateSpriteQueue(fDeltaTime);
            }
            else
            {
                RefreshCurrQueueSpriteDeltaTime(fDeltaTime);
            }
			
            float fDeltaTimeLog = 0;
            var aCurUpdateSprite = GetCurrUpdateSpriteData(fDeltaTime, out fDeltaTimeLog);

            for (int i = 0; i < m_ltSprite.Count; i++)
            {
                if ((object)Self != (object)m_ltSprite[i] && m_ltSprite[i] != null)
                {
                    // 联盟战特殊验证
                    if (m_iMoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle && m_ltSprite[i].SpriteType == CSprite.ESpriteType.Monster)
                    {
                        // In a new union war, an enemy boss monster whose id is in buff_tower gets
                        // tower_buff1 while Self is within its view length and loses it once Self
                        // is farther away. The buff is built every frame but added only when
                        // missing.
                        var pMonster = m_ltSprite[i] as CMonsterSprite;
                        if (pMonster.DataMonster.eLevel == MonsterData.EType.Boss && pMonster.BattleRelation == E_BattleRelation.Enemy)
                        {
                            int buffId = 0;

                            if (NewUnionWarConfigData.GetData().buff_tower.Contains(pMonster.DataMonster.iId))
                            {
                                buffId = NewUnionWarConfigData.GetData().tower_buff1;
                                bool bHaveBuff = false;
                                for (int i2 = 0; i2 < pMonster.BuffList.Count; i2++)
                                {
                                    if (pMonster.BuffList[i2].nBuffID == buffId)
                                    {
                                        bHaveBuff = true;
                                    }
                                }

                                // Built every frame for the check below.
                                CBuffData buff = new CBuffData(pMonster.SpriteId, buffId, 1, 0, 2, 1, 0, 0, 0, 0);
                                if (Vector3.Distance(Self.Position,pMonster.Position) <= pMonster.DataMonster.fviewLength && !bHaveBuff)
                                {
                                    pMonster.AddOrUpdateBuff(buff);
                                }
                                else if (Vector3.Distance(Self.Position, pMonster.Position) > pMonster.DataMonster.fviewLength)
                                {
                                    if (bHaveBuff)
                                    {
                                        pMonster.DeleteBuff(buffId);
                                    }
                                }
                            }
                        }
                    }

                    // These types get a full Update every frame; all other types get
                    // UpdateMovement, plus a full update when dequeued.
                    if (m_ltSprite[i].SpriteType == CSprite.ESpriteType.Organ ||
                        m_ltSprite[i].SpriteType == CSprite.ESpriteType.EffectSprite ||
                        m_ltSprite[i].SpriteType == CSprite.ESpriteType.DropItem ||
                        m_ltSprite[i].SpriteType == CSprite.ESpriteType.Snack)
                    {
                        m_ltSprite[i].Update(fDeltaTime);
                    }
                    else
                    {
                        m_ltSprite[i].UpdateMovement(fDeltaTime);

                        // Reference comparison, so only the sprite chosen this frame gets the full
                        // update, with its accumulated delta and argument 2.
                        if (aCurUpdateSprite == m_ltSprite[i])
                        {
                            m_ltSprite[i].Update(fDeltaTimeLog, 2);
                        }
                    }
                }
            }

            // Controllers are enumerated here, so a controller's Update must not add or remove
            // entries in m_dictControllers.
            Dictionary<int, CControllerBase>.Enumerator ator = m_dictControllers.GetEnumerator();
            while(ator.MoveNext())
            {
                ator.Current.Value.Update(fDeltaTime);
            }

            if (m_cameraLogic != null)
            {
                m_cameraLogic.Update(fDeltaTime);
            }

            // Street and camera settings follow the local sprite's position every frame.
            RefreshWorldAreaInfo();
			
			// Organ triggers wait until SceneInitFinish sets the loaded flag.
			if(m_bWorldIsLoaded)
				_ProcessOrgan();

            // Model loading runs after movement, so the player counts reflect this frame's state.
            UpdateModelShow();

            // update world update rule
            if (m_aWorldRule != null)
            {
                m_aWorldRule.Update();
            }
        }
		
		// Mouse Scroll Wheel Event
		public Camera WorldCamera
		{
			get{
				return m_cameraWold;
			}
		}
		public Transform WorldCameraTrans{
			get{
				return m_transCamera;
			}
		}
		public Transform WorldCameraRootTrans{
			get{
				return m_transCameraRoot;
			}
		}
		// Quest Scroll
		public void PlayCameraAnimation(string strAction){
			// Plays the state unless the current layer-0 state is in its last stretch (normalized
			// time 0.95 to 1). A zero-length state, or one outside 0 to 1, is restarted.
			if(m_aniCamera == null)
				return;
			AnimatorStateInfo aStateInfo = m_aniCamera.GetCurrentAnimatorStateInfo(0);
			if(aStateInfo.length == 0 || aStateInfo.normalizedTime < 0.95 || aStateInfo.normalizedTime > 1f || aStateInfo.normalizedTime < 0)
				m_aniCamera.Play(strAction);
		}
		/// <summary>
		/// True only when the layer-0 state has a length and a normalized time of 0.9 or more.
		/// </summary>
		public bool IsCameraAnimating(){
			if(m_aniCamera == null)
				return false;
			AnimatorStateInfo aStateInfo = m_aniCamera.GetCurrentAnimatorStateInfo(0);
			if(aStateInfo.length > 0 && aStateInfo.normalizedTime >= 0.9f)
				return true;
			return false;
		}

        #region cameraFilter

        /// <summary>
        /// Pairs a pooled filter transform with its resource path so both can be released together.
        /// </summary>
        private class CameraFilterHelper
        {
            public string strPath;
            public Transform trs;
        }
        
        /// <summary>
        /// Active camera filters keyed by the caller's id.
        /// </summary>
        MELRATRADictionary<int, CameraFilterHelper> m_dicCameraFilter = new MELRATRADictionary<int, CameraFilterHelper>(null);

        /// <summary>
        /// Attaches a filter effect under the world camera, once per id, by loading the SourceData
        /// path and, in the callback, taking a pooled instance placed at the camera origin with
        /// unit scale.
        /// </summary>
        public void AddCameraFilter(int nId,int nFilterId)
        {
            if (m_dicCameraFilter.ContainsKey(nId))
                return;
            if (m_cameraWold == null)
                return;

            SourceData aSource = null;
            AData<SourceData>.Dict.TryGetValue(nFilterId, out aSource);
            if (aSource == null || string.IsNullOrEmpty(aSource.SourcePath))
                return;

            // The id is recorded inside this callback, so the duplicate check above sees only
            // filters whose load has already completed.
            ResourceManager.DelegateResourceLoaded callBack = delegate(string strResourcePath, UnityEngine.Object objResource) 
            {
                if (objResource == null)
                {
                    return;
                }

                Transform trs = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.Effect);
                if (trs != null)
                {
                    // Reads m_cameraWold at the moment the callback runs.
                    trs.parent = m_cameraWold.transform;
                    trs.localPosition = Vector3.zero;
                    trs.localScale = Vector3.one;

                    var cFilterHelper = new CameraFilterHelper();
                    cFilterHelper.strPath = strResourcePath;
                    cFilterHelper.trs = trs;

                    m_dicCameraFilter.Add(nId, cFilterHelper);
                }
            };
            
            ResourceManager.Instance.LoadResource(aSource.SourcePath, ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease,
                callBack, null, false);
        }

        /// <summary>
        /// Returns the instance to the pool and releases the resource path before removing the
        /// entry.
        /// </summary>
        public void RemoveCameraFilter(int nId)
        {
            if (!m_dicCameraFilter.ContainsKey(nId))
                return;

            if (m_dicCameraFilter[nId] != null)
            {
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, m_dicCameraFilter[nId].trs);
                ResourceManager.Instance.ReleaseResource(m_dicCameraFilter[nId].strPath);
            }

            m_dicCameraFilter.Remove(nId);
        }
        #endregion


        /// <summary>
        /// Added to the camera root by InitCamera and set back to null by ClearWorldData.
        /// GetCameraTarget and ApplyCamera fall back to fixed values while it is null.
        /// </summary>
        private CameraConfig        m_aCameraConfig;
        /// <summary>
        /// Street the local sprite was last found in; RefreshWorldAreaInfo compares ids against it
        /// each frame.
        /// </summary>
        private RENLABEX.Map.MapData.Info.StreetInfo m_aStreetInfo;
        #region MainCameraLot
        /// <summary>
        /// Binds the world to Camera.main and the move root of its CameraMoveAndAnimateBase. A
        /// missing camera or component logs an error and returns early, leaving the state partly
        /// set.
        /// </summary>
        public void InitCamera()
        {
			m_cameraWold				= Camera.main;
			if(m_cameraWold == null)
			{
				BLog.E("主摄像机未找到");
				return;
			}
			// Clears bits 17 and 18 of the culling mask and leaves the other layers as they were.
			m_cameraWold.cullingMask 	&= ~((1 << 17) | (1 << 18));
			m_cameraWold.transform.localPosition = Vector3.zero;
			m_cameraWold.transform.localEulerAngles = Vector3.zero;

            var cameraMoveAndAnimate = m_cameraWold.GetComponent<CameraMoveAndAnimateBase>();
			if(cameraMoveAndAnimate == null || cameraMoveAndAnimate.transMove == null)
			{
				BLog.E("主摄像机上没有CameraMoveAndAnimateBase组件或者没有CameraMoveAndAnimateBase脚本上的transMove为空");
				return;
			}
			m_transCameraRoot 			= cameraMoveAndAnimate.transMove;
			m_transCamera 				= m_cameraWold.transform;

            var oldCameraConfig         = m_transCameraRoot.GetComponent<CameraConfig>();
            if(oldCameraConfig != null)
            {
                // DestroyImmediate removes the old config at once, before the new one is added.
                UnityEngine.Object.DestroyImmediate(oldCameraConfig);
            }
            m_aCameraConfig             = m_transCameraRoot.gameObject.AddComponent<CameraConfig>();
            m_aCameraConfig.SetupCamera(m_transCameraRoot);
            // These defaults are what RefreshWorldAreaInfo restores when a street gives zero
            // colour or clip values.
            m_aCameraConfig.SetCameraDefaultValue(m_cameraWold.backgroundColor,m_cameraWold.fieldOfView, m_cameraWold.nearClipPlane, m_cameraWold.farClipPlane);


            m_aniCamera					= cameraMoveAndAnimate.aniAnimator;
			// Init Camera
			Vector3 vec3Pos 			= GetEnterScenePos;
			// Places the root at the camera target for the entry point and aims it there, before
			// any local sprite exists.
			Vector3 vec3Aim             = GetCameraTarget(vec3Pos);
			m_transCameraRoot.position 	= vec3Aim;
			m_transCameraRoot.LookAt(vec3Pos);

			RefreshShadow(PerformanceDeviceManager.GetInstance().GetGraphicType());
            RefreshQualitySetting(PerformanceDeviceManager.GetInstance().GetGraphicType());
			// Init logic
            if (m_cameraLogic == null)
            {
                // The camera logic is created once and reused across scene loads until
                // ClearWorldData releases it.
                m_cameraLogic = new CLogicCamera(m_iMoudlePlay);
                m_cameraLogic.Create();
            }
        }
		#endregion

        /// <summary>
        /// Does nothing on the review server. Otherwise plays the world's bgm as background music
        /// when both the template and audio exist.
        /// </summary>
        public void PlayBGM()
        {
            if (CGameMaster.Instance.BeIosReviewSvr)
                return;

            if (m_iDatWorld != null && AudioPlay != null)
            {
                AudioPlay.Play(m_iDatWorld.bgm, CLogicAudioPlay.AudioType.Background, null);
            }
        }

        /// <summary>
        /// True when the current template id appears in GameConfigData.arrFirstWorld;
        /// ClearAllSprite then keeps client-controlled sprites.
        /// </summary>
        public bool IsFirstWorld()
        {
            GameConfigData aConfig = GameConfigData.Get();
            if (aConfig == null || aConfig.arrFirstWorld == null)
                return false;

            if (DatWorldTemplate == null)
                return false;

            for (int i = 0; i < aConfig.arrFirstWorld.Length; i++)
            {
                if (DatWorldTemplate.iId == aConfig.arrFirstWorld[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Normal maps to low shadows, Best to high and Fastest to none, and every sprite reapplies
        /// its shadow. Any other graphic type changes nothing.
        /// </summary>
        public void RefreshShadow(E_GraphicsType eType)
        {
            if (eType == E_GraphicsType.Normal)
            {
                ShadowManager.Instance.SetShadow(ShadowManager.E_ShdowType.Low);
                for (int i = 0; i < m_ltSprite.Count; i++)
                {
                    m_ltSprite[i].ApplyShdow();
                }
                return;
            }

            if (eType == E_GraphicsType.Best)
            {
                ShadowManager.Instance.SetShadow(ShadowManager.E_ShdowType.Height);
                for (int i = 0; i < m_ltSprite.Count; i++)
                {
                    m_ltSprite[i].ApplyShdow();
                }
                return;
            }

            if (eType == E_GraphicsType.Fastest)
            {
                ShadowManager.Instance.SetShadow(ShadowManager.E_ShdowType.None);
                for (int i = 0; i < m_ltSprite.Count; i++)
                {
                    m_ltSprite[i].ApplyShdow();
                }
            }
        }

        /// <summary>
        /// Normal and Fastest use quality level 0 and Best uses level 1; other types leave the
        /// level unchanged.
        /// </summary>
        public void RefreshQualitySetting(E_GraphicsType eType)
        {
            if (eType == E_GraphicsType.Normal || eType == E_GraphicsType.Fastest)
            {
                QualitySettings.SetQualityLevel(0, true);
            }
            else if (eType == E_GraphicsType.Best)
            {
                QualitySettings.SetQualityLevel(1, true);
            }
        }
		
		#region Clear Self And Sprite

		/// <summary>
		/// Player types (self, other, robot) get a CPlayerController and every other roaming sprite
		/// a CSimpleAIController.
		/// </summary>
		public CControllerBase CreateController(CRoamSprite aSprite)
        {
            var eType = aSprite.SpriteType;

            if(eType == CSprite.ESpriteType.PlayerOther || eType == CSprite.ESpriteType.PlayerSelf || eType == CSprite.ESpriteType.PlayerRobot)
            {
                return new CPlayerController(aSprite as CPlayerSpriteBase);
            }
            else
            {
                return new CSimpleAIController(aSprite);
            }
        }

        /// <summary>
        /// Set by AddController when the id equals the local role id and cleared by
        /// RemoveController. It is null until the local sprite is added.
        /// </summary>
        CPlayerController m_aSelfController;
        public CPlayerController SelfController
        {
            get
            {
                return m_aSelfController;
            }
        }

        /// <summary>
        /// Stores the controller under the id. The local role's controller is also kept as
        /// SelfController and marked BeOrigin.
        /// </summary>
        public void AddController(int nControllerId, CControllerBase aController)
        {
            if (m_iMoudlePlay.RoleInfo.RoleId == nControllerId)
            {
                m_aSelfController = aController as CPlayerController;
                m_aSelfController.BeOrigin = true;
            }

            m_dictControllers[nControllerId] = aController;
        }

		/// <summary>
		/// Destroys the controller before removing it, and clears SelfController when the id is the
		/// local role.
		/// </summary>
		public void RemoveController(int nControllerId)
        {
            if(m_dictControllers.ContainsKey(nControllerId))
            {
                m_dictControllers[nControllerId].Destroy();
                m_dictControllers.Remove(nControllerId);
                
                if(m_iMoudlePlay.RoleInfo.RoleId == nControllerId)
                {
                    m_aSelfController = null;
                }
            }
        }

        public CControllerBase GetController(int nControllerId)
        {
            if(m_dictControllers.ContainsKey(nControllerId))
            {
                return m_dictControllers[nControllerId];
            }
            return null;
        }

		/// <summary>
		/// Puts the local sprite first and others last, creates a controller for roaming sprites,
		/// raises EventOnAddSprite and returns the controller, or null. It does not check for
		/// duplicates; callers look the id up first.
		/// </summary>
		public CControllerBase AddSprite(CSprite sprite)
        {
            if (sprite.BeSelf())        // 保证 Self 在最前面
                m_ltSprite.Insert(0, sprite);
            else
                m_ltSprite.Add(sprite);

            // Only roaming sprites get a controller.
            CRoamSprite aRoamSprite = sprite as CRoamSprite;
            CControllerBase aController = null;
            if (aRoamSprite != null)
            {
                aController = CreateController(aRoamSprite);
                if (aController != null)
                {
                    AddController(sprite.SpriteId, aController);
                }
            }

            if (EventOnAddSprite != null)
                EventOnAddSprite(sprite);

            return aController;
        }
		
		/// <summary>
		/// Removes the sprite from the list, destroys its controller and the sprite, and drops
		/// players from the player list with a count event. It raises no remove or head-info
		/// events, so callers raise them.
		/// </summary>
		public CSprite DelSprite(int nSpriteId)
        {
            CSprite sprite = GetSprite(nSpriteId);
            if (sprite != null)
            {
                m_ltSprite.Remove(sprite);

                RemoveController(sprite.SpriteId);

                sprite.Destroy();

                if (m_ltPlayerList != null)
                {
                    if (sprite.SpriteType == CSprite.ESpriteType.PlayerSelf || sprite.SpriteType == CSprite.ESpriteType.PlayerOther)
                    {
                        for (int i = 0; i < m_ltPlayerList.Count; i++)
                        {
                            if (m_ltPlayerList[i].SpriteId == nSpriteId)
                                m_ltPlayerList.Remove(m_ltPlayerList[i]);
                        }

                        if (EventRefreshPlayerCount != null)
                        {
                            EventRefreshPlayerCount(m_ltPlayerList.Count);
                        }
                    }
                }
            }
            return sprite;
        }
		
		/// <summary>
		/// Linear search by sprite id; null when absent.
		/// </summary>
		public CSprite GetSprite(int nSpriteId)
        {
            for (int i = 0; i < m_ltSprite.Count; i++)
            {
                if (m_ltSprite[i] != null && nSpriteId == m_ltSprite[i].SpriteId)
                {
                    return m_ltSprite[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 获取Npc的精灵对象;
        /// </summary>
        /// <param name="npcid"></param>
        /// <returns></returns>
        public CNpcSprite GetNpcSprite(int npcid)
        {
            // Matches by NPC template id, not sprite id, and returns the first match.
            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                var sprite = m_ltSprite[i] as CNpcSprite;
                if (sprite != null &&
                    npcid == sprite.TemplateData.iId)
                {
                    return sprite;
                }
            }

            return null;
        }

        // 根据 模型Id 获取 Organ Sprite
        public COrganSpriteBase GetOrganSpriteByModelId(int nOrganId, bool bByDst = false)
        {
            if (m_ltSprite == null)
            {
                return null;
            }
            // Without bByDst it returns the first organ with this template id; with it, the one
            // nearest Self on the XZ plane, ignoring height. Self must be set, because its
            // position is read in both cases.
            COrganSpriteBase ret = null;
            float fDst = float.MaxValue;
            Vector3 vecPos = Self.Position;
            vecPos.y = 0;

            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                if (m_ltSprite[i] is COrganSpriteBase)
                {
                    var spriteBase = m_ltSprite[i] as COrganSpriteBase;
                    if (spriteBase.TemplateData != null && spriteBase.TemplateData.iId == nOrganId)
                    {
                        if (!bByDst)
                        {
                            return spriteBase;
                        }
                        else
                        {
                            var temp = spriteBase.Position;
                            temp.y = 0;

                            float dis = Vector3.Distance(vecPos, temp);
                            if (dis < fDst)
                            {
                                fDst = dis;
                                ret = spriteBase;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same search as GetOrganSpriteByModelId, matching the template's type instead of its id.
        /// </summary>
        public COrganSpriteBase GetOrganSpriteByModelType(E_OrganType eOrganType, bool bByDst = false)
        {
            if (m_ltSprite == null)
            {
                return null;
            }

            int nOrganType = (int)eOrganType;
            COrganSpriteBase ret = null;
            float fDst = float.MaxValue;
            Vector3 vecPos = Self.Position;
            vecPos.y = 0;
            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                if (m_ltSprite[i] is COrganSpriteBase)
                {
                    var spriteBase = m_ltSprite[i] as COrganSpriteBase;
                    if (spriteBase.TemplateData != null && spriteBase.TemplateData.type == nOrganType)
                    {
                        if (!bByDst)
                        {
                            return spriteBase;
                        }
                        else
                        {
                            var temp = spriteBase.Position;
                            temp.y = 0;

                            float dis = Vector3.Distance(vecPos, temp);
                            if (dis < fDst)
                            {
                                fDst = dis;
                                ret = spriteBase;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns a new list of every organ with this template id, empty when there are none.
        /// </summary>
        public List<COrganSpriteBase> GetOrganSpriteListByModelId(int nOrganId) 
        {
            if (m_ltSprite == null)
            {
                return null;
            }

            var ret = new List<COrganSpriteBase>();
            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                if (m_ltSprite[i] is COrganSpriteBase)
                {
                    var spriteBase = m_ltSprite[i] as COrganSpriteBase;
                    if (spriteBase.TemplateData !=null && spriteBase.TemplateData.iId == nOrganId)
                    {
                        ret.Add(spriteBase);
                    }
                }
            }

            return ret;
        }
		
		/// <summary>
		/// 通过 npc  Id获得场景npc对象
		/// </summary>
		/// <returns>成功</returns>
		/// <param name="nNpcId">参数nNpcId.</param>
		public CNpcSprite GetNpcSpriteByModelId(int nNpcId)
        {
            // First NPC whose template id matches, or null.
            if (m_ltSprite == null)
            {
                return null;
            }
			
            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                if (m_ltSprite[i] is CNpcSprite)
                {
                    var spriteBase = m_ltSprite[i] as CNpcSprite;
                    if (spriteBase.TemplateData != null && spriteBase.TemplateData.iId == nNpcId)
                    {
                        return spriteBase;
                    }
                }
            }
            return null;
        }
		
		/// <summary>
		/// according  by the  monster  modelIDget monster sprite
		/// </summary>
		/// <param name="nMonsterId">Monster identifier.</param>
		public CMonsterSprite GetMonsterSpriteByModelId(int nMonsterId)
        {
            // First monster whose template id matches, or null.
            if (m_ltSprite == null)
            {
                return null;
            }
			
            for (int i = 0; i < m_ltSprite.Count; ++i)
            {
                if (m_ltSprite[i] is CMonsterSprite)
                {
                    var spriteBase = m_ltSprite[i] as CMonsterSprite;
                    if (spriteBase.DataMonster != null && spriteBase.DataMonster.iId == nMonsterId)
                    {
                        return spriteBase;
                    }
                }
            }
            return null;
        }
		
        /// <summary>
        /// Returns a new list of the sprites of one type, so callers can change it freely.
        /// </summary>
        public List<CSprite> GetSpritesByType(CSprite.ESpriteType eType)
        {
            List<CSprite> aList = new List<CSprite>();
            for (int i = 0; i < m_ltSprite.Count; i++)
            {
                CSprite aSprite = m_ltSprite[i];
                if (aSprite != null && eType == aSprite.SpriteType)
                {
                    aList.Add(aSprite);
                }
            }
            return aList;
        }
		/// <summary>
		/// Clears all sprite.
		/// </summary>
		public void ClearAllSprite(bool bClearSelf = true)
        {
            // Destroys sprites and rebuilds the list from the survivors: the local sprite when
            // bClearSelf is false, and client-controlled sprites in a first world. Each removed
            // sprite leaves the player list, is announced to both listeners, has any delayed NPC
            // removal cancelled and its controller destroyed; an exception from Destroy is logged
            // and the loop goes on.
            bool bClearClient = true;
            if(IsFirstWorld())
            {
                bClearClient = false;
            }

            // The list field is never reassigned to null in this class.
            if (SpriteList == null)
                return;

            List<CSprite> aInteractionList = new List<CSprite>();

            for (int i = 0; i < SpriteList.Count; ++i)
            {
                if (SpriteList[i] == null)
                {
                    continue;
                }

                // The local sprite survives only when bClearSelf is false.
                if(!bClearSelf && SpriteList[i] != null && SpriteList[i].BeSelf())
                {
                    aInteractionList.Add(SpriteList[i]);
                }
                else if (SpriteList[i] != null && SpriteList[i].ControlBy == CActor.E_ControlBy.Client && !bClearClient)
                {
                    aInteractionList.Add(SpriteList[i]);
                }
				else
                {
                    if (m_ltPlayerList != null)
                    {
                        if (SpriteList[i].SpriteType == CSprite.ESpriteType.PlayerSelf || SpriteList[i].SpriteType == CSprite.ESpriteType.PlayerOther)
                        {
                            for (int j = 0; j < m_ltPlayerList.Count; j++)
                            {
                                if (m_ltPlayerList[j].SpriteId == SpriteList[i].SpriteId)
                                    m_ltPlayerList.Remove(m_ltPlayerList[j]);
                            }

                            if (EventRefreshPlayerCount != null)
                            {
                                EventRefreshPlayerCount(m_ltPlayerList.Count);
                            }
                        }
                    }

                    if (EventOnRemoveSprite != null)
                        EventOnRemoveSprite(SpriteList[i]);

                    if (EventRemoveHeadInfo != null)
						EventRemoveHeadInfo(SpriteList[i]);
                    // Cancels a pending delayed NPC removal so the timer does not fire for a
                    // destroyed sprite.
                    int nIndex = _delayRemove.IndexOf(SpriteList[i]);
                    if ( nIndex >= 0 )
                    {
                        _delayRemove.RemoveAt( nIndex );
                        TimeCallBack.StopAllSelf(SpriteList[i]);
                    }

                    RemoveController(SpriteList[i].SpriteId);
                    // The controller is destroyed before the sprite.
                    try
                    {
                        SpriteList[i].Destroy();
                        SpriteList[i] = null;
                    }
                    catch (Exception ex)
                    {
                        LiteCommon.BLog.E("Remove Sprite:" + SpriteList[i].SpriteId + " " + ex.Message + " " + ex.StackTrace);
                    }
				}

            }

            // Clear followed by AddRange keeps the survivors in their original order, so the local
            // sprite stays first.
            SpriteList.Clear();

            if(aInteractionList.Count > 0)
            {
                SpriteList.AddRange(aInteractionList);
            }
        }

		/// <summary>
		/// 获取物体的子列表;
		/// </summary>
		public List<CSprite> SpriteList
        {
            // Returns the live list, not a copy.
            get
            {
                return m_ltSprite;
            }
        }

		public RENLABEX.Map.MapData.Info.StreetInfo CurStreetInfo
        {
            get
            {
                return m_aStreetInfo;
            }
        }

        /// <summary>
        /// Reused every frame as the target of GetStreetInfo.
        /// </summary>
        private RENLABEX.Map.MapData.Info.StreetInfo aNewStreetInfo;
        /// <summary>
        /// Looks up the street at Self's position each frame, and a failed lookup resets the
        /// scratch value. On an id change it raises EventStreetChange, then sets camera depth and
        /// rotation, background colour and clip planes.
        /// </summary>
        public void RefreshWorldAreaInfo()
        {
            if (MapConfig.Instance == null ||
                MapConfig.Instance.DataHandler == null ||
                null == m_iSelfSprite)
                return;

            Vector3 aNewPos = m_iSelfSprite.Position;
            if (!MapConfig.Instance.DataHandler.GetStreetInfo(aNewPos, ref aNewStreetInfo))
            {
                aNewStreetInfo.Reset();
            }

            // The camera changes only when the street id changes, not every frame.
            if (aNewStreetInfo.id != m_aStreetInfo.id)
            {
                m_aStreetInfo = aNewStreetInfo;

                if (EventStreetChange != null)
                    EventStreetChange(m_aStreetInfo);

                // 摄像机距离设置;
                if (m_cameraLogic != null)
                {
                    // The depth ratio is applied with no fallback, even when it is zero.
                    m_cameraLogic.DepthView = m_aStreetInfo.camera_distance_ratio;

                    if (m_aCameraConfig != null)
                    {
                        if (m_aStreetInfo.camera_rotationx_ratio == 0 && m_aStreetInfo.camera_rotationy_ratio == 0 && m_aStreetInfo.camera_rotationz_ratio == 0)
                        {
                            m_aCameraConfig.Set(7,9.5f,-7,0,0,1); // 旋转值为 0 的时候保持原先的比值
                        }
                        else
                        {
                            m_aCameraConfig.Set(m_aStreetInfo.camera_rotationx_ratio, m_aStreetInfo.camera_rotationy_ratio, m_aStreetInfo.camera_rotationz_ratio, 0,0,1);
                        }
                    }
                }

				if(m_cameraWold != null)
				{
                    // All three channels at zero mean no override, and the colour captured by
                    // InitCamera is restored; any nonzero channel uses the street's colour.
                    if (m_aStreetInfo.camera_background_r == 0 && m_aStreetInfo.camera_background_g == 0 && m_aStreetInfo.camera_background_b == 0)
                    {
                        m_cameraWold.backgroundColor = m_aCameraConfig.CameraBackground;
                    }
                    else
                    {
                        m_cameraWold.backgroundColor = new Color(m_aStreetInfo.camera_background_r, m_aStreetInfo.camera_background_g, m_aStreetInfo.camera_background_b);
                    }

                    // A zero clip value falls back to the value captured by InitCamera.
                    m_cameraWold.nearClipPlane = (m_aStreetInfo.camera_clippingPanel_near == 0 ? m_aCameraConfig.ClippingPanel_near : m_aStreetInfo.camera_clippingPanel_near);
                    m_cameraWold.farClipPlane = (m_aStreetInfo.camera_clippingPanel_far == 0 ? m_aCameraConfig.ClippingPanel_far : m_aStreetInfo.camera_clippingPanel_far);
				}
            }
        }
        #endregion

        public CLogicCamera MyLogicCamera
        {
            get
            {
                return m_cameraLogic;
            }
        }

        #region Area info
        /// <summary>
        /// Updates the safe flag of any sprite. For the local sprite it also records the flag and
        /// refreshes the safe-area display, and any known sprite gets its head info refreshed.
        /// </summary>
        private void HandleSafeAreaMsg(BRoleInOutSafeAreaMsg154 _stInOutSafe)
        {
            CSprite aSpirte = GetSprite(_stInOutSafe.spriteId);
            if (aSpirte != null)
            {
                aSpirte.IsOnSafe = _stInOutSafe.enter;
            }

            if (m_iSelfSprite != null && _stInOutSafe.spriteId == m_iSelfSprite.SpriteId)
            {
                m_bCurrAreaSafe = _stInOutSafe.enter;

                ShowCurrAreaSafe();
            }

            if (aSpirte != null && m_iMoudlePlay.UIRoamHeadInfo.EventUpdateRoamSpriteHeadInfo != null)
                m_iMoudlePlay.UIRoamHeadInfo.EventUpdateRoamSpriteHeadInfo(aSpirte);
        }

        private TimeCallBack.CNormalCallBackInfo m_aSafeAreaCallBackInfo;
		/// <summary>
		/// Safe state of the local sprite's current area, set from message 154.
		/// </summary>
		private bool				m_bCurrAreaSafe = false;
		/// <summary>
		/// Last state announced by SafeAreaCallBack; StartSafeArea schedules a notice only when it
		/// differs from the current state.
		/// </summary>
		private bool				m_bLastShowerAreaSafe = false;

		/// <summary>
		/// Backing field for IsWorldLoaded.
		/// </summary>
		private bool                m_bWorldIsLoaded = false;
		/// <summary>
		/// In world types 2, 3, 4, 5, 6 and 10 the head window is only reset; everywhere else it is
		/// told whether the current area is safe.
		/// </summary>
		public void ShowCurrAreaSafe()
		{
			if (m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)WorldType.Instance || m_iMoudlePlay.World.DatWorldTemplate.world_type == 4
                || m_iMoudlePlay.World.DatWorldTemplate.world_type == 6 || m_iMoudlePlay.World.DatWorldTemplate.world_type == 5
			    || m_iMoudlePlay.World.DatWorldTemplate.world_type == 10 || m_iMoudlePlay.World.DatWorldTemplate.world_type == 2)
			{
                if (m_iMoudlePlay.NoticeWindowRoleHeadLogic != null && m_iMoudlePlay.NoticeWindowRoleHeadLogic.EventReSetData != null)
                    m_iMoudlePlay.NoticeWindowRoleHeadLogic.EventReSetData();
				return;
			}
            if (m_iMoudlePlay != null && m_iMoudlePlay.NoticeWindowRoleHeadLogic != null)
			    m_iMoudlePlay.NoticeWindowRoleHeadLogic.SetCurrAreaSafe(m_bCurrAreaSafe);
		}

        /// <summary>
        /// Hiding the camera also turns shadows off; showing it reapplies shadows for the current
        /// graphic level.
        /// </summary>
        public void SetCameraVisible(bool visible)
        {
            if (m_cameraWold != null)
                m_cameraWold.enabled = visible;

            if (visible == false)
            {
                ShadowManager.Instance.SetShadow(ShadowManager.E_ShdowType.None);
            }
            else
            {
                // reset shader ~ 
                RefreshShadow(PerformanceDeviceManager.GetInstance().GetGraphicType());
            }
        }

		/// <summary>
		/// Records the state being shown, then shows one of two text table entries depending on it.
		/// </summary>
		private void SafeAreaCallBack(object oTarget)
		{
			m_bLastShowerAreaSafe = m_bCurrAreaSafe;
			m_iMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[ m_bCurrAreaSafe == true ? 90090011 : 90090012].Txt);
		}

        /// <summary>
        /// Cancels any pending notice and, when the state changed since the last notice, schedules
        /// one 2 s later.
        /// </summary>
        void StartSafeArea()
		{
		    StopSafeArea();
            if (m_bLastShowerAreaSafe != m_bCurrAreaSafe)
            {
                m_aSafeAreaCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, 2, SafeAreaCallBack);
            }
		}
		
		/// <summary>
		/// Cancels the pending notice when a handle exists.
		/// </summary>
		void StopSafeArea()
		{
			if (m_aSafeAreaCallBackInfo != null)
			{
				TimeCallBack.Stop(m_aSafeAreaCallBackInfo);
			}
		}
        #endregion

        #region Sprite Update
        /// <summary>
        /// Sets the new relation and tells rivalry listeners; unknown ids are ignored.
        /// </summary>
        private void HandleUpdateBattleRelationMsg737(SUpdateBattleRelationMsg737 msg)
        {
            CSprite aSpirte = GetSprite(msg.spriteId);
            if (aSpirte != null)
            {
                aSpirte.BattleRelation = (E_BattleRelation)msg.battleRelation;
                if ( EventUpdateRivalryState != null )
                    EventUpdateRivalryState(aSpirte);
            }
        }

        #region Handle Msg
        /// <summary>
        /// Always leaves the can't-control state first. On success one effect on Self is replaced
        /// by another; on failure with a target a directional effect turned by targetDir plays with
        /// a notice, and otherwise a notice shows the remaining count.
        /// </summary>
        private void HandleDigTreasureResultMsg709(SDigTreasureResultMsg709 msg)
        {
            if (Self != null)
                Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CantControlOprateOrgan);

            if ( msg.result )
            {
                if (Self != null)
                {
                    Self.DelArtEffect(91100733);
                    Self.PlayEffect(91100736,new Vector3());
                }
            }
            else
            {
                if (msg.haveTarget)
                {
                    if (Self != null)
                    {
                        Self.DelArtEffect(91100733);
                        Self.PlayEffect(91100735, new Vector3(0,msg.targetDir,0));
                    }

                    m_iMoudlePlay.ShowNotice(90094829);
                }
                else
                {
                    m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094830, msg.lastNum));
                }
            }
        }
        /// <summary>
        /// Robot player enter. Same rules as other players: a client-controlled sprite with the
        /// same id is kept, and anything else is removed and rebuilt. Exceptions are caught
        /// and logged.
        /// </summary>
        private void HandleMsgRobotRoleEnterScene(BRobotRoleEnterMsg701 msg)
        {
            var theSprite = GetSprite(msg.id);
            if (theSprite != null && theSprite.ControlBy == CActor.E_ControlBy.Client)
                return;
            try
            {
                CControllerBase controller = null;
                theSprite = DelSprite(msg.id);
                if (theSprite != null)
                {
                    if (EventOnRemoveSprite != null)
                        EventOnRemoveSprite(theSprite);

                    if (EventRemoveHeadInfo != null)
                        EventRemoveHeadInfo(theSprite);
                }

                RoleBase pRoleBase = null;
                AData<RoleBase>.Dict.TryGetValue(msg.careerId, out pRoleBase);
                if (pRoleBase == null)
                {
                    return;
                }
                E_Sex eSex = (msg.sex == 1 ? E_Sex.E_Sex_Girl : E_Sex.E_Sex_Boy);

                // Create runs first on this path. The robot is not added to ltPlayerSpriteList and
                // is not put on a car.
                var newSprite = new CRobotPlayerSprite(m_iMoudlePlay);
                newSprite.Create(msg.id);
                newSprite.SetRoleBase(pRoleBase);
                newSprite.Sex = eSex;
                newSprite.Level = msg.level;
                newSprite.PeakLevel = msg.peakLevel;
                newSprite.HonorLevel = msg.powerRankLevel;
                newSprite.Name = msg.name;
                newSprite.Camp = msg.campId;
                newSprite.PkState = msg.pkState;
                newSprite.TempFightingState = msg.tempFightingState;
                newSprite.HonorLevel = msg.powerRankLevel;
                newSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;
				newSprite.nPetModelId 		= msg.ghostPetModelId;

                newSprite.TitleId = msg.titleId;

                for (int i = 0; i < msg.props.Count; i++)
                {
                    newSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
                }

                if (msg.headInfo != null)
                {
                    newSprite.IconFloorId = msg.headInfo.floorId;
                    newSprite.IconMarkName = msg.headInfo.markName;
                }

                newSprite.UnionName = msg.unionName;

                CAvatar pAvatar = new CAvatar();
                pAvatar.GetAvatarListByMessage(msg.avatar);
                newSprite.ModelComponent.Avatar = pAvatar;

                Quaternion qua = Quaternion.identity;
                MapConfig.Instance.ToClient(msg.dir, ref qua);
                Vector3 vec3Pos = Vector3.zero;
                MapConfig.Instance.ToClient(new Vector3(msg.curPos.x, 0, msg.curPos.y), ref vec3Pos);
                // Robots pass false to GetScenePos, while human players pass true.
                newSprite.Position = CEngineTools.GetScenePos(vec3Pos, false);
                newSprite.EularAngle = qua.eulerAngles;

                newSprite.IsOnSafe = msg.isInSafeArea;

                controller = AddSprite(newSprite);
                newSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState, true);
                foreach (var item in msg.buffs)
                {
                    CBuffData aData = new CBuffData(newSprite.SpriteId, item);

                    newSprite.AddOrUpdateBuff(aData);
                }

                if (EventShowHeadInfo != null)
                    EventShowHeadInfo(newSprite);
                // Robots handle mount state like players; no car id is read.
                if (controller != null)
                {
                    var rController = controller as CPlayerController;
                    if (msg.mountState != null && msg.mountState.mountId > 0)
                    {
                        aRefDirverId.Assign(msg.mountState.dirverId);
                        aRefMountId.Assign(msg.mountState.mountId);
                        aRefPosId.Assign(msg.mountState.postionIndex);
                        rController.ApplyControl(CControllerBase.E_ControlType.UseRide, aRefDirverId, aRefMountId, aRefPosId);
                    }
                }
            }
            catch (System.Exception ex)
            {
                BLog.E(this, ex.ToString());
            }
        }

        /// <summary>
        /// Ref holders shared by the player and robot mount handling; each handler overwrites them
        /// before calling UseRide.
        /// </summary>
        private RefValueType<int> aRefDirverId = new RefValueType<int>();
        private RefValueType<int> aRefMountId = new RefValueType<int>();
        private RefValueType<int> aRefPosId = new RefValueType<int>();
        #endregion

        /// <summary>
        /// Maps an organ's belong type and sub-state to a slot of arrMidMap, returning 0 whenever
        /// that slot is past the end. None uses slot 0 and NoOne slot 1, for stand or work. For
        /// example, a Camp organ with value 2 standing, with 5 entries, returns 0.
        /// </summary>
        public int GetCurMidMapIcon(int nModelId, int nSpriteState, int nOrganState, int nBelongType, int nBelongValue, bool bFight)
        {
            OrganData aOrganData = null;
            AData<OrganData>.Dict.TryGetValue(nModelId, out aOrganData);

            if (aOrganData == null || aOrganData.arrMidMap == null)
                return 0;

            E_Sprite_BelongOrUseType eBelongType = (E_Sprite_BelongOrUseType)nBelongType;
            COrganSpriteBase.E_Organ_SecondaryStatus nStatus = (COrganSpriteBase.E_Organ_SecondaryStatus)nOrganState;

            if (eBelongType == E_Sprite_BelongOrUseType.None)
            {
                if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand ||
                    nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
                {
                    if (aOrganData.arrMidMap.Length <= 0)
                        return 0;
                    else
                        return aOrganData.arrMidMap[0];
                }
            }

            // 所有可以操作的物体都是 灰色的
            if (eBelongType == E_Sprite_BelongOrUseType.NoOne)
            {
                if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand ||
                    nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
                {
                    if (aOrganData.arrMidMap.Length <= 1)
                        return 0;
                    else
                        return aOrganData.arrMidMap[1];
                }
            }

            // Camp value 1 uses slot 2 for work and 4 for stand; value 2 uses slots 3 and 5; any
            // other value falls through.
            if (eBelongType == E_Sprite_BelongOrUseType.Camp)
            {
                if (nBelongValue == 1)
                {
                    if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
                    {
                        if (aOrganData.arrMidMap.Length <= 2)
                            return 0;
                        else
                            return aOrganData.arrMidMap[2];
                    }

                    if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand)
                    {
                        if (aOrganData.arrMidMap.Length <= 4)
                            return 0;
                        else
                            return aOrganData.arrMidMap[4];
                    }
                }
                else if (nBelongValue == 2)
                {
                    if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
                    {
                        if (aOrganData.arrMidMap.Length <= 3)
                            return 0;
                        else
                            return aOrganData.arrMidMap[3];
                    }

                    if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand)
                    {
                        if (aOrganData.arrMidMap.Length <= 5)
                            return 0;
                        else
                            return aOrganData.arrMidMap[5];
                    }
                }
            }

            // Family: for the player's own union, the fight list's slot 0 during a fight or slot 6
            // otherwise; another union gives slot 11, and no union gives slot 0. Without
            // LogicUnion the code falls through to the dead check.
            if (eBelongType == E_Sprite_BelongOrUseType.Family)
            {
                if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand ||
                    nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
                {
                    if (m_iMoudlePlay != null &&
                        m_iMoudlePlay.LogicUnion != null)
                    {
                        if (m_iMoudlePlay.LogicUnion.playerUnionInfo != null)
                        {
                            if (m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId == nBelongValue)
                            {
                                // 军团战中 需要不同的颜色;
                                if (bFight)
                                {
                                    if (aOrganData.midmap_fight == null || aOrganData.midmap_fight.Length <= 0 )
                                        return 0;
                                    else
                                        return aOrganData.midmap_fight[0];
                                }
                                else
                                {
                                    if (aOrganData.arrMidMap.Length <= 6)
                                        return 0;
                                    else
                                        return aOrganData.arrMidMap[6];
                                }
                            }
                            else
                            {
                                if (aOrganData.arrMidMap.Length <= 11)
                                    return 0;
                                else
                                    return aOrganData.arrMidMap[11];
                            }
                        }
                        else
                        {
                            if (aOrganData.arrMidMap.Length <= 0)
                                return 0;
                            else
                                return aOrganData.arrMidMap[0];
                        }
                    }
                }
            }

            // Team: only the player's own team gets slot 7; other teams fall through.
            if (eBelongType == E_Sprite_BelongOrUseType.Team)
            {
                if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand ||
                    nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
                {
                    if (m_iMoudlePlay != null &&
                        m_iMoudlePlay.TeamLogic != null &&
                        m_iMoudlePlay.TeamLogic.MyTeamInfo != null )
                    {
                        if (m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID == nBelongValue)
                        {
                            if (aOrganData.arrMidMap.Length <= 7)
                                return 0;
                            else
                                return aOrganData.arrMidMap[7];
                        }
                    }
                }
            }

            // Personal returns 0 at once without a local sprite, before the dead check. Otherwise
            // Self's own id gives slot 8 and any other owner slot 9.
            if (eBelongType == E_Sprite_BelongOrUseType.Personal)
            {
                if (m_iMoudlePlay == null ||
                    m_iMoudlePlay.World == null ||
                    m_iMoudlePlay.World.Self == null)
                    return 0;

                if (nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand ||
                    nStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
                {
                    if (nBelongValue == m_iMoudlePlay.World.Self.SpriteId)
                    {
                        if (aOrganData.arrMidMap.Length <= 8)
                            return 0;
                        else
                            return aOrganData.arrMidMap[8];
                    }
                    else
                    {
                        if (aOrganData.arrMidMap.Length <= 9)
                            return 0;
                        else
                            return aOrganData.arrMidMap[9];
                    }
                }
            }

            // Reached only when no branch above returned, for example a Team organ owned by
            // another team.
            if (nSpriteState == (int)CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                if (aOrganData.arrMidMap.Length <= 10)
                    return 0;
                else
                    return aOrganData.arrMidMap[10];
            }

            return 0;
        }

		/// <summary>
		/// 接收到传送机关中断现象;
		/// </summary>
		/// <param name="msg"></param>
		private void HandleInterruptOrgan(SOperateInterruptOrganMsg435 msg)
		{
            // For a player sprite it resets the organ wait as failed and leaves the operating
            // state, and the local player also gets a notice. The listeners are told, and the last
            // operated organ rechecks its collision either way.
            int nSpriteId = msg.spriteId;
            CSprite aCurSprite = GetSprite(nSpriteId);
			if(aCurSprite != null && aCurSprite is CPlayerSpriteBase)
			{
                var temp = aCurSprite as CPlayerSpriteBase;
				if(temp != null)
				{
					m_iMoudlePlay.World.ResetOrganOprateWait(false);

                    temp.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, true);
					
					if(temp.SpriteType == CSprite.ESpriteType.PlayerSelf)
						m_iMoudlePlay.ShowNotice(90090969);
				}
				if (EventOrganInterrupt!=null)
					EventOrganInterrupt();
			}
            // The collision recheck runs even when the sprite is unknown.
            if (COrganSpriteBase.static_aLastOpOrgan != null)
            {
                COrganSpriteBase.static_aLastOpOrgan.CheckInCollision();
            }
		}

        private void HandleTriggerOrganResult(STriggerOrganResultMsg689 msg)
        {
            // Ignored unless it is for the organ being waited on. It ends the operating state
            // except for hang, shield and climb organs, and an organ that is gone also ends it.
            // The current organ id stays set.
            if (_CurOperateOrganId != msg.organId)
                return;

            if (Self != null)
            {
                // 传送阵无法打断;
                var rOrgan = GetSprite(msg.organId) as COrganSpriteBase;
                if (rOrgan != null)
                {
                    if(rOrgan.TemplateData != null)
                    {
                        if(rOrgan.OrganType != E_OrganType.E_Organ_Hang && rOrgan.OrganType != E_OrganType.E_Organ_Shield && rOrgan.OrganType != E_OrganType.E_Organ_Climb)
                        Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                    }
                }
                else
                { 
                    Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating); 
                }
            }
        }


        private void HandleChangeDropSpriteBlong(BChangeSpriteBelongMsg439 aGameData)
        {
            // Updates the belong type and value of a drop item; other sprite types are ignored.
            CDropItemSprite sprite =  GetSprite(aGameData.spriteId) as CDropItemSprite;
            if (null != sprite )
            {
                sprite.ChangeBelongType ((E_Sprite_BelongOrUseType)aGameData.type,aGameData.value);
            }
        }

        #region  车中显示信息
        // 1 BGetOnCarSpriteMsg 上车信息  批量操作;
        // 2 BCarUpdateMsg  更新位置信息;
        private void HandleBRoleGetOnCarSpriteMsg(BGetOnCarSpriteMsg450 msg)
        {
            // Refreshes the car's passenger list, applies UseCarry to each passenger that has a
            // controller, and marks whether Self is among them. A missing or non-car sprite is
            // ignored, and exceptions are logged.
            try
            {
                CSprite pSprite = GetSprite(msg.spriteId);
                if (pSprite == null || CSprite.ESpriteType.Car != pSprite.SpriteType)
                    return;

                var pCarSprite = pSprite as CCarSprite;
                pCarSprite.RefreshCarPassengerInfo(msg.passInfo.ToArray());

                bool bInCar = false;
                for (int i = 0; i < msg.passInfo.Count; i++)
                {
                    if(Self != null && msg.passInfo[i].roleId == Self.SpriteId)
                    {
                        bInCar = true;
                    }
                    var aPassController = GetController(msg.passInfo[i].roleId);
                    if (aPassController != null)
                        aPassController.ApplyControl(CControllerBase.E_ControlType.UseCarry, pCarSprite);
                }
                // SetInCar receives false when the local player is not listed, which also covers
                // the local player getting off.
                pCarSprite.SetInCar(bInCar);
            }
            catch (System.Exception ex)
            {
                BLog.E(ex.StackTrace);
            }
        }

        private void HandleBGetOffCarSpriteMsg(BGetOffCarSpriteMsg454 msg)
        {
            // Each entry takes that role off the car at its server position converted to Unity,
            // passed through the shared m_aRefVec.
            for (int i = 0; i < msg.position.Count;i++ )
            {
                int nRoleId = msg.position[i].roleId;
                CSprite pSprite = GetSprite(nRoleId);
                var pController = GetController(nRoleId);

                Vector3 vec3Pos = Vector3.zero;
                MapConfig.Instance.ToClient(new Vector3(msg.position[i].position.x, 0, msg.position[i].position.y), ref vec3Pos);
                m_aRefVec.Assign(vec3Pos);
                if (pController != null)
                {
                    pController.ApplyControl(CControllerBase.E_ControlType.LeaveCarry, m_aRefVec);
                }

                // Restores the model scale when it differs from the sprite's own scale.
                if (pSprite != null && pSprite.vSpriteModelScale != pSprite.TransScale)
                    pSprite.ModelComponent.ScaleSpriteModel(pSprite.vSpriteModelScale, 0.0f);
            }
        }
        #endregion

        /// <summary>
        /// 退出幻境
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSLeaveMirrorMsg(SLeaveMirrorMsg463 msg)
        {
            // Leaving the mirror keeps the local sprite.
            ExitEnvironment();
        }

        /// <summary>
        /// 退出幻境 环境
        /// </summary>
        public void ExitEnvironment(bool bIsClearSelf = false)
        {
            // Leaves the mirror. It stops auto fight only if a mirror was active, resets the
            // mirror flags and records the leave tick, restores the tips button, exits whichever
            // environment exists, clears sprites (keeping Self unless bIsClearSelf), breaks off
            // the local skill chain and raises the mirror event with false. Exceptions go only to
            // Debug.Log.
            try
            {
			// 重置一下自动战斗的标志
			if(m_iMoudlePlay != null && m_iMoudlePlay.LogicAutoFight != null)
				if(m_bInMirror == true)
				m_iMoudlePlay.LogicAutoFight.FightAutoing = false;
			
			#region 退出幻境
			// The flags are reset before the environments exit and the sprites are cleared.
			m_bInMirror = false;
			MirrorTaskID = 0;
			m_bMirrorCanAbandon = false;
			// nContinueTime reports the leave tick minus the enter tick.
			m_nLleaveMirrTickCount = CTools.TickCount();

			if (m_iMoudlePlay != null && m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
			{
				m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive (true, false);
			}
			#endregion
			
			// Each environment is exited and nulled independently, so whichever one was built is
			// undone.
			if (m_aEnvironmentMirror != null)
            {
                m_aEnvironmentMirror.Exit();
                m_aEnvironmentMirror = null;
            }
			
			if (m_aEnvironmentSandStorm != null)
            {
                m_aEnvironmentSandStorm.Exit();
                m_aEnvironmentSandStorm = null;
            }
			
			if (m_aEnvironmentWavelet != null)
            {
                m_aEnvironmentWavelet.Exit();
                m_aEnvironmentWavelet = null;
            }
			
             // The server is left to resend the sprites for the restored scene.
             ClearAllSprite(bIsClearSelf);    

                (Self.MechSkill as CSelfSkillMechanism).BreakUpSkillAndSeries();
                if (EventRefreshInMirrorState != null)
                    EventRefreshInMirrorState(m_bInMirror);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
            }
		}

        /// <summary>
        /// 放弃任务
        /// </summary>
        public void GiveUpTaskMirror()
        {
            // Asks for confirmation only while a mirror task is set; the give-up message is sent
            // from the box's callback.
            UiMessageBoxLogic a_msgBox = new UiMessageBoxLogic();
            if (MirrorTaskID != 0)
            {
                UiMessageBoxLogic.DelegateBtnCallBack CallBack = delegate()
                {
                    CGiveUpTaskMsg325 a_msg = new CGiveUpTaskMsg325();
                    a_msg.taskId = MirrorTaskID;
                    ATPackage.Instance.SendToServer(a_msg, m_iMoudlePlay.Master.NetGame);
                };
                a_msgBox.OpenAskBox(90096458, CallBack, CTools.GetTextByStrID(90096461));
            }
        }

		
        public bool MirrorCanAbandon
		{
			get{return m_bMirrorCanAbandon;}
		}
		
		/// <summary>
		/// True between HandleEnterMirrorMsg and ExitEnvironment.
		/// </summary>
		public bool IsInMirroring()
		{
			return m_bInMirror;
		}
		
        /// <summary>
        /// 用语幻觉副本计时
        /// </summary>
        public int nContinueTime
        {
            // Mirror duration in whole seconds, rounded up: 61500 ms gives 62.
            get
            {
                return (Mathf.CeilToInt((float)(m_nLleaveMirrTickCount - m_nEnterMirrTickCount) / 1000f));
            }
        }
		/// <summary>
		/// Mirror state set by HandleEnterMirrorMsg and reset by ExitEnvironment.
		/// </summary>
		private bool 	m_bInMirror 			= false;
        private int     MirrorTaskID;
		private bool 	m_bMirrorCanAbandon 	= false;

		private int 	m_nEnterMirrTickCount 	= 0;
        private int     m_nLleaveMirrTickCount  = 0;
		
		/// <summary>
		/// Seconds left in an abandonable mirror, computed by SetTimeLeft.
		/// </summary>
		public float m_nTimeLeft            	= 0;                                            //幻境剩余时间
        /// <summary>
        /// Only for abandonable mirror tasks: takes mirrorAliveMaxTime × 60 from the task's type-1
        /// event parameter, then subtracts the seconds since the task was created. For example, 10
        /// gives 600 s, and a task created 150 s ago leaves 450.
        /// </summary>
        public void SetTimeLeft()
        {
            if(m_bMirrorCanAbandon)
            {
                m_nTimeLeft = 0;
                if(AData<RENLABEX.Data.TaskTemplate>.Dict.ContainsKey(MirrorTaskID))
                {
                    var _template =  AData<RENLABEX.Data.TaskTemplate>.Dict[MirrorTaskID];
                    if(_template.triggerEventData != null &&  _template.triggerEventData.eventParamList != null)
                    {
						for(int i = 0;i < _template.triggerEventData.eventParamList.Length;i++)
						{
							if(_template.triggerEventData.eventParamList[i].type == 1)
							{
								// A later type-1 entry overwrites an earlier one.
								m_nTimeLeft = _template.triggerEventData.eventParamList[i].mirrorAliveMaxTime*60;
							}	
						}
                    }
                }
				
				// m_nTimeLeft starts from zero, so a task without a type-1 parameter
				// returns here.
				if(m_nTimeLeft == 0)
				{
					return;
				}
				
                // Without task info the full time is kept.
                CTaskInfo aInfo = m_iMoudlePlay.LogicTask.GetTaskInfoById(MirrorTaskID);
                if(aInfo != null)
                {
                    // Server milliseconds are converted to seconds before subtracting the creation
                    // time.
                    long aOffTime = m_iMoudlePlay.Master.CurServerTimeMS/1000 - aInfo.nCreateTime;
                    m_nTimeLeft -= aOffTime;
                }
            }
         }
		
        /// <summary>
        /// Ignored while already in a mirror. It records the task and enter tick, marks abandonable
        /// tasks and hides the tips button, computes the time left, builds and enters the
        /// environment named by envType, clears every sprite but Self and raises the mirror event
        /// with true.
        /// </summary>
        private void HandleEnterMirrorMsg(SEnterMirrorMsg462 msg)
		{
			// 重入
			if (m_bInMirror)
				return;

			// The flag is set first, so a repeat of this message returns at the top.
			m_bInMirror 			= true;
            MirrorTaskID            = msg.taskId;
			m_nEnterMirrTickCount 	= CTools.TickCount();

			m_bMirrorCanAbandon 	= false;
             if (AData<RENLABEX.Data.TaskTemplate>.Dict.ContainsKey(MirrorTaskID))
             {
                 var _template = AData<RENLABEX.Data.TaskTemplate>.Dict[MirrorTaskID];
                 //有可放弃任务
                 if (_template.propData.bCanGiveup)
                 {
                     m_bMirrorCanAbandon = true;
                     if (m_iMoudlePlay != null && m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
                     {
                         m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false,false);
                     }
                 }
             }
            // SetTimeLeft reads the abandonable flag set just above.
            SetTimeLeft();

			// 设置环境
			switch ((E_EnvironmentType)msg.envType)
			{
		        // Base builds no environment; values outside the enum match no case and build
		        // nothing either.
		        case E_EnvironmentType.MirrorBase:
                    m_aEnvironmentMirror = new EnvironmentMirror(this);
                    m_aEnvironmentMirror.Enter();
		            break;
		        case E_EnvironmentType.SandStorm:
                    m_aEnvironmentSandStorm = new EnvironmentSandStorm(this);
                    m_aEnvironmentSandStorm.Enter();
		            break;
                case E_EnvironmentType.Wavelet:
                    m_aEnvironmentWavelet = new EnvironmentWavelet(this);
                    m_aEnvironmentWavelet.Enter();
                    break;
		        case E_EnvironmentType.Base:
		            break;
			}
			
			// Only the local sprite survives the clear.
			ClearAllSprite(false);
			if (EventRefreshInMirrorState != null)
			    EventRefreshInMirrorState(m_bInMirror);
		}

        /// <summary>
        /// Stores the raw server position only for sprites that exist; entries are never removed
        /// here.
        /// </summary>
        private void HandleSShowMonsterPos(SShowMonsterPos499 msg)
        {
            if (GetSprite(msg.spriteId) != null)
            {
                Vector2 aV2 = new Vector2(msg.pos.x, msg.pos.y);
                if (!Server_V2Dir.ContainsKey(msg.spriteId))
                    Server_V2Dir.Add(msg.spriteId, Vector2.zero);
                Server_V2Dir[msg.spriteId] = aV2;
            }
        }

        /// <summary>
        /// Raw server x,y per sprite id, not converted to Unity space.
        /// </summary>
        public Dictionary<int, Vector2> Server_V2Dir = new Dictionary<int, Vector2>();

        /// <summary>
        /// Teleports the sprite to the converted point and takes its Y angle straight from the
        /// message.
        /// </summary>
        private void HandleForcePullMonsterMsg(SForcePullMonsterMsg662 msg)
        {
            CSprite tempSprite = GetSprite(msg.npcId);
            if (tempSprite != null)
            {
                tempSprite.Position = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.pos.x, 0, msg.pos.y)), false);
                tempSprite.EularAngle = new Vector3(0f, msg.dir, 0f);
            }
        }

        #region Pet
        /// <summary>
        /// Reloads the pet model for a known player.
        /// </summary>
        private void HandleChangePetModel(SUpdateGPModelIdToTeamMsg1377 msg)
        {
            var rSprite = GetSprite(msg.roleId) as CPlayerSpriteBase;
            if (rSprite != null)
            {
                rSprite.nPetModelId = msg.gpModelId;
                rSprite.LoadPetModel();
            }
            // The pet event is raised even when the role's sprite is not in this scene.
            if (EventRefreshChangePet != null)
            {
                EventRefreshChangePet(msg.roleId, msg.gpModelId);
            }
        }

        /// <summary>
        /// Plays the pet skill only when the player has a pet model loaded.
        /// </summary>
        private void HandlePetUseSkill(BGhostPetReleaseCaptainSkill1217 msg)
        {
            var rSprite = GetSprite(msg.roleId) as CPlayerSpriteBase;
            if (rSprite != null && rSprite.PetModel != null)
            {
                rSprite.PetUseSkill(0);
            }
        }
        #endregion
        #endregion
		
        #region trigger organ
        /// <summary>
        /// FIFO of organ sprite ids from TriggerOrgan; _ProcessOrgan takes one per frame.
        /// </summary>
        private List<int> _triggers = new List<int>();
        /// <summary>
        /// Owner keys for the CameraAnimation UI group: this one serves HandleChangeViewAngle,
        /// aGroupMask the Two variants, so each resets only its own entry.
        /// </summary>
        private object aGroudObject = new object();
        private object aGroupMask = new object();

        /// <summary>
        /// TimeFixed parameters arrive in ms and are converted to seconds; other types pass
        /// through. For example, 1500 becomes 1.5.
        /// </summary>
        private float GetParaByCameraType(CLogicCamera.CameraAnimationInfo.AnimationType eType, float fPara)
        {
            if (eType == CLogicCamera.CameraAnimationInfo.AnimationType.TimeFixed)
                return fPara / 1000f;
            return fPara;
        }

        /// <summary>
        /// Lets other code run a camera pull from a message it built itself.
        /// </summary>
        public void PlayCameraAnimation(SChangeViewAngleMsg164 msg)
        {
            HandleChangeViewAngle(msg);
        }

        /// <summary>
        /// Returns the UI group added by HandleChangeViewAngle and resets the camera.
        /// </summary>
        public void DirectResetCamera()
        {
            UILogicManager.Instance.ReturnAgoUiGroup(BomberUiLogicBase.E_UIGroup.CameraAnimation, aGroudObject);
            m_cameraLogic.RestCamera();
        }
		
		//处理传送门传送的拉镜头过程
		public void HandleChangeViewAngle(SChangeViewAngleMsg164 msg)
		{
			// 拉镜头
			if(m_cameraLogic != null)
			{
                // Builds the outward camera move from the message. Its callback builds the return
                // move from backType and backSpeed, and the return move's callback restores the UI
                // group and resets the camera.
                CLogicCamera.CameraAnimationInfo animationInfo = new CLogicCamera.CameraAnimationInfo();
				
				if (animationInfo != null)
				{
				    animationInfo.type = (CLogicCamera.CameraAnimationInfo.AnimationType)msg.changeType;
				    animationInfo.fixedParamater = GetParaByCameraType(animationInfo.type, msg.changeSpeed);
					animationInfo.delayTime = msg.lastTime / 1000f;
                    // A positive hold time, given in ms, switches the delay to Timing; zero leaves
                    // the default delay type.
                    if (animationInfo.delayTime > 0f)
					    animationInfo.delayType = CLogicCamera.CameraAnimationInfo.DelayType.Timing;
					
					// Copied into locals so the callback uses this message's return settings.
					int nBackType = msg.backType;
					
					float fBackSpeed = msg.backSpeed;
					
					// The return move starts only when the outward move completes.
					animationInfo.EventCallback += delegate(CLogicCamera aCameraLogic)
					{    
                        var backInfo = new CLogicCamera.CameraAnimationInfo() ;
						backInfo.type = (CLogicCamera.CameraAnimationInfo.AnimationType)nBackType;
						backInfo.fixedParamater = GetParaByCameraType(backInfo.type, fBackSpeed);
						backInfo.delayType = CLogicCamera.CameraAnimationInfo.DelayType.None;
						backInfo.delayTime = 0;
						
						backInfo.EventCallback = delegate(CLogicCamera other)
						{
							UILogicManager.Instance.ReturnAgoUiGroup(BomberUiLogicBase.E_UIGroup.CameraAnimation, aGroudObject);
							
							aCameraLogic.RestCamera();
						};
						
						aCameraLogic.RestCameraReverse(backInfo);
                    };

				    Vector3 aStart = new Vector3(msg.x, msg.y, msg.z);
				    // The start point is converted from server to Unity space.
				    aStart = GetUnityPosByServer(aStart);
				    // The UI group is entered and the auto joystick cancelled only when
				    // CameraAnimation accepts the move.
				    if (m_cameraLogic.CameraAnimation(aStart, animationInfo, msg.centerDest, msg.leftShift, msg.downShift))
                    {
                        UILogicManager.Instance.AddUiGroup(BomberUiLogicBase.E_UIGroup.CameraAnimation, aGroudObject);
					
					    // 镜头拉动来指引我 摇杆及自动战斗取消
					    m_iMoudlePlay.UIJoyStick.CancelAutoJoy();
                    }
				}
			}
		}

        /// <summary>
        /// Entry point for the variant that also locks or frees the local player's movement.
        /// </summary>
        public void PlayCameraAnimationTwo(SChangeViewAngleMsg164 msg, bool key, BomberUiLogicBase.E_UIGroup Group)
        {
            HandleChangeViewAngleTwo(msg, key, Group);
        }

        /// <summary>
        /// Returns the UI group added by the Two variant and resets the camera.
        /// </summary>
        public void DirectResetCameraTwo()
        {
            UILogicManager.Instance.ReturnAgoUiGroup(BomberUiLogicBase.E_UIGroup.CameraAnimation, aGroupMask);
            m_cameraLogic.RestCamera();
        }

        /// <summary>
        /// Same chain as HandleChangeViewAngle under its own group key. The UI group is reset and
        /// re-added before the move whatever happens next, and key decides whether the local player
        /// is locked (E_CameraAnimating, auto joystick cancelled) or may keep moving
        /// (E_CameraAnimatingCanMove).
        /// </summary>
        private void HandleChangeViewAngleTwo(SChangeViewAngleMsg164 msg, bool key, BomberUiLogicBase.E_UIGroup Group)
        {
            if (m_cameraLogic != null)
            {
                CLogicCamera.CameraAnimationInfo animationInfo = new CLogicCamera.CameraAnimationInfo();

                if (animationInfo != null)
                {
                    animationInfo.type = (CLogicCamera.CameraAnimationInfo.AnimationType)msg.changeType;
                    animationInfo.fixedParamater = GetParaByCameraType(animationInfo.type, msg.changeSpeed);
                    animationInfo.delayTime = msg.lastTime / 1000f;
                    if (animationInfo.delayTime > 0f)
                        animationInfo.delayType = CLogicCamera.CameraAnimationInfo.DelayType.Timing;

                    int nBackType = msg.backType;

                    float fBackSpeed = msg.backSpeed;

                    animationInfo.EventCallback += delegate(CLogicCamera aCameraLogic)
                    {
                        var backInfo = new CLogicCamera.CameraAnimationInfo();
                        backInfo.type = (CLogicCamera.CameraAnimationInfo.AnimationType)nBackType;
                        backInfo.fixedParamater = GetParaByCameraType(backInfo.type, fBackSpeed);
                        backInfo.delayType = CLogicCamera.CameraAnimationInfo.DelayType.None;
                        backInfo.delayTime = 0;

                        backInfo.EventCallback = delegate(CLogicCamera other)
                        {
                            UILogicManager.Instance.ReturnAgoUiGroup(BomberUiLogicBase.E_UIGroup.CameraAnimation, aGroupMask);

                            aCameraLogic.RestCamera();
                        };

                        aCameraLogic.RestCameraReverse(backInfo);
                    };

                    Vector3 aStart = new Vector3(msg.x, msg.y, msg.z);

                    // Returning the group before adding it keeps a single entry for this key when
                    // calls repeat.
                    UILogicManager.Instance.ReturnAgoUiGroup(BomberUiLogicBase.E_UIGroup.CameraAnimation, aGroupMask);
                    UILogicManager.Instance.AddUiGroup(BomberUiLogicBase.E_UIGroup.CameraAnimation, aGroupMask);

                    // The movement state is changed only when the local sprite and its status
                    // mechanism exist.
                    if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechStatus != null)
                    {
                        if (key)
                        {
                            m_iMoudlePlay.UIJoyStick.CancelAutoJoy();
                            m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimatingCanMove);
                            m_iMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimating);
                        }
                        else
                        {
                            m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimating);
                            m_iMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimatingCanMove);
                        }
                    }

                    // The move starts after the UI and movement state are set, and its result is
                    // not checked.
                    m_cameraLogic.CameraAnimationTwo(aStart, animationInfo, msg.centerDest, msg.leftShift, msg.downShift);
                }
            }
        }
		
		// 不是本角色的处理方式;
        private void HandleTriggerOrganStatus(BTriggerOrganMsg153 msg)
        {
            // Plays from stage time 0 with the organ sprite, which may be null when the organ is
            // not in the scene.
            CSprite aTriggerSprite = GetSprite(msg.triggerId);
            CSprite aTriggerOrgan = GetSprite(msg.organId);

            // Triggers by the local player are ignored here.
            if (aTriggerSprite != null && !aTriggerSprite.BeSelf() && aTriggerSprite is CPlayerSpriteBase)
            {
                var pPlayerSprite = (CPlayerSpriteBase)aTriggerSprite;
                Data.OrganData aTempData = null;

                if (AData<Data.OrganData>.Dict.TryGetValue(msg.organModelId, out aTempData))
                {
                    StartOpratingOrgan(pPlayerSprite, aTempData, 0f, aTriggerOrgan);
                }
            }
        }
		#endregion

		/// <summary>
		/// Puts a player into the animation for an organ's type. Climb, hang and shield set the
		/// standing animation, place the controller at para19, face para20, read grasp points from
		/// para21 and para22 and the roll point from para23. Every call with a non-null player and
		/// template ends in one of the returns or branches below.
		/// </summary>
		private void StartOpratingOrgan( CPlayerSpriteBase pPlayerSprite, Data.OrganData aOrganTemplateDat, float fStageTime, CSprite pOrgan = null)
		{
			if (pPlayerSprite != null)
			{
				CRoamController aController = pPlayerSprite.Controller;
				if ( aOrganTemplateDat != null )
				{

					E_OrganType eOrganType = (E_OrganType)aOrganTemplateDat.type;

					// These three types handle themselves and return after E_OrganOprating is set.
					if (eOrganType == E_OrganType.E_Organ_Climb ||
						eOrganType == E_OrganType.E_Organ_Hang ||
                        eOrganType == E_OrganType.E_Organ_Shield)
					{
                        
						pPlayerSprite.ModelComponent.AnimatorSetFloat("Speed", 0);
						pPlayerSprite.ModelComponent.AnimatorPlay("stand", true);
						// 起始点
						Vector3 vecStart  = new Vector3();
						// The para values are parsed as vectors in server space and converted to
						// scene positions.
						if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para19, ref vecStart))
						{

							vecStart = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vecStart.x, 0f, vecStart.z)), false);
							aController.Position = vecStart;

						}
						// 目的点
						Vector3 vecEnd = new Vector3();
						if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para20, ref vecEnd))
						{
							vecEnd = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vecEnd.x, 0f, vecEnd.z)), false);
							aController.LookAt(vecEnd);
						}
						// 抓取点
						Vector3 vecGraspPoint = Vector3.zero;
						// The grasp points are kept unconverted.
						aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para21, ref vecGraspPoint);

						Vector3 vecAStartEndGraspingPoints = Vector3.zero;
						aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para22, ref vecAStartEndGraspingPoints);

						Vector3 vec3Roll = Vector3.zero;
						if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para23, ref vec3Roll))
						{
							vec3Roll = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec3Roll.x, 0f, vec3Roll.z)), false);
						}

                        Vector3 vecOrganPoint = Vector3.zero;

                        // The organ's own position is the hang anchor when known; otherwise the
                        // start point is used.
                        if (pOrgan != null)
						{
						    vecOrganPoint = pOrgan.Position;
                        }
						else
						{
							vecOrganPoint = vecStart;
						}
						
						CRoamSprite.CSpeelInfo aClimbInfo = new CRoamSprite.CSpeelInfo();
						switch (eOrganType)
						{
						case E_OrganType.E_Organ_Climb:
							aClimbInfo.aOrganData = aOrganTemplateDat;
							aClimbInfo.fStageTime = fStageTime;
							int nPrepareTime = 0;
							// TryParse leaves 0 for a missing or bad value, so that phase lasts 0
							// s. The timings are given in ms.
							int.TryParse(aOrganTemplateDat.para1, out nPrepareTime);
							int nSpeelTime = 0;
							int.TryParse(aOrganTemplateDat.para2, out nSpeelTime);
							
							aClimbInfo.fPrepareTime = nPrepareTime / 1000f;
							aClimbInfo.fSpeelTime = nSpeelTime / 1000f;
							aClimbInfo.fEndTime = aOrganTemplateDat.para3 / 1000f;
							aClimbInfo.fEnterCollisonTime = aOrganTemplateDat.para4 / 1000f;
							aClimbInfo.fExitCollison = aOrganTemplateDat.para5 / 1000f;
							aClimbInfo.strPreAniName = aOrganTemplateDat.para16;
							aClimbInfo.strSpeelAniName = aOrganTemplateDat.para17;
							aClimbInfo.strEndAniName = aOrganTemplateDat.para18;
							aClimbInfo.v3ClimbEnd = vecEnd;
							// A start higher than the end means climbing down; equal heights count
							// as up.
							if ( vecStart.y > vecEnd.y )
                            {
								aClimbInfo.eSpeelType = CRoamSprite.CSpeelInfo.E_SpeelType.Down;
                            }
							else
                            {
								aClimbInfo.eSpeelType = CRoamSprite.CSpeelInfo.E_SpeelType.Up;
                            }

							Vector3 vec3StartClimb  = new Vector3();
							if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para19, ref vec3StartClimb))
							{
								vec3StartClimb = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec3StartClimb.x, 0f, vec3StartClimb.z)), false);
							}
							aClimbInfo.v3StartClimb = vec3StartClimb;
					
							Vector3 vec3EnterCollison  = new Vector3();
							if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para21, ref vec3EnterCollison))
							{
								vec3EnterCollison = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec3EnterCollison.x, 0f, vec3EnterCollison.z)), false);
							}

								aClimbInfo.v3EnterCollison = vec3EnterCollison;
					
							// The climb places the controller at the para21 point, resets its
							// angles, then faces the start.
							aController.Position = vec3EnterCollison;
							aController.EularAngle = Vector3.zero;
                            aController.LookAt(vecStart);

							Vector3 vec3ExitCollsion  = new Vector3();
							if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para22, ref vec3ExitCollsion))
							{
								vec3ExitCollsion = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec3ExitCollsion.x, 0f, vec3ExitCollsion.z)), false);
							}
								aClimbInfo.v3ExitCollsion = vec3ExitCollsion;
					
							// E_Speel receives the whole climb info.
							pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel, aClimbInfo);
							break;
						case E_OrganType.E_Organ_Hang:
							CRoamSprite.CSlingInfo aHangInfo = new CRoamSprite.CSlingInfo();
							aHangInfo.fStageTime = fStageTime;
							int hangPrepareTime = 0;
							int.TryParse(aOrganTemplateDat.para1, out hangPrepareTime);
							int hangTime = 0;
							int.TryParse(aOrganTemplateDat.para2, out hangTime);
							aHangInfo.fPrepareTime = hangPrepareTime / 1000f;
							aHangInfo.fSlingTime = hangTime / 1000f;
							aHangInfo.fEndTime = aOrganTemplateDat.para3 / 1000f;

							aHangInfo.strPreAniName = aOrganTemplateDat.para16;
							aHangInfo.strSlingAniName = aOrganTemplateDat.para17;
							aHangInfo.strEndAniName = aOrganTemplateDat.para18;
							aHangInfo.v3Atr = vecOrganPoint;
							aHangInfo.v3End = vecEnd;
							aHangInfo.v3Roll = vec3Roll;

							aHangInfo.aStartHandGraspingPoints = vecGraspPoint;
							aHangInfo.aStartEndGraspingPoints = vecAStartEndGraspingPoints;
                            
                            // E_Sling receives the hang info with the anchor, end, roll and grasp
                            // points.
                            pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling, aHangInfo);
                            break;
						case E_OrganType.E_Organ_Jump:
                                int nJumpPrepareTime = 0;
                                int.TryParse(aOrganTemplateDat.para1, out nJumpPrepareTime);
                                int nJumpTime = 0;
                                int.TryParse(aOrganTemplateDat.para2, out nJumpTime);
                                CPlayerSpriteBase.CJumpInfo aJumpInfo = new CPlayerSpriteBase.CJumpInfo
                                {
                                    fStageTime = fStageTime,
                                    fEndTime = aOrganTemplateDat.para3 / 1000f,
                                    fJumpHeight = aOrganTemplateDat.para14,
                                    fJumpTime = nJumpTime / 1000f,
                                    fPrepareTime = nJumpPrepareTime / 1000f,
                                    strPreAniName = aOrganTemplateDat.para16,
                                    strJumpAniName = aOrganTemplateDat.para17,
                                    strEndAniName = aOrganTemplateDat.para18,
                                    vecStart = new Vector3(),
                                    vecAim = new Vector3()
                                };

                                Vector3 vec3 = new Vector3();
                                if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para19, ref vec3))
                                {
                                    aJumpInfo.vecStart = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec3.x, 0, vec3.z)), false);
                                }
                                if (aOrganTemplateDat.GetVector3Param(aOrganTemplateDat.para20, ref vec3))
                                {
                                    aJumpInfo.vecAim = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(vec3.x, 0, vec3.z)), false);
                                }

                                pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Jump, aJumpInfo);
						    break;
						}
						
						// Set for all three types; returning skips the generic handling below.
						pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
						return;
			}
					else if(eOrganType == E_OrganType.E_Organ_FindAcupointArea)
					{
						// Only Self or a teammate gets the effect and one random voice line for
						// their sex, played as an art effect from SourceData.
						if ( pPlayerSprite.BeSelf() || (m_iMoudlePlay.TeamLogic.IsHaveTeam() && m_iMoudlePlay.TeamLogic.MyTeamInfo.IsInTeam(pPlayerSprite.SpriteId)) )
                        {
					
						if (pPlayerSprite != null)
						{
							pPlayerSprite.PlayEffect(91100004, Vector3.zero);
						}
							
						if (pPlayerSprite != null)
						{
							var pRoleBase = pPlayerSprite.DataRoleBase;
							if (pRoleBase != null)
							{
								int[] arrAudioID = null;
								if (pPlayerSprite.Sex == E_Sex.E_Sex_Boy)
								{
									arrAudioID = pRoleBase.arryEndExploreVoiceMenSourceID;	
								}
								else
								{
									arrAudioID = pRoleBase.arryEndExploreVoiceWomenSourceID;	
								}
                      
								if (arrAudioID != null && arrAudioID.Length > 0)
								{
									// Integer Random.Range excludes the upper bound, so every pick
									// is a valid index.
									int nPickStep = UnityEngine.Random.Range(0, arrAudioID.Length); 
									
									if (LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(arrAudioID[nPickStep]))
									{
										pPlayerSprite.ModelComponent.AddArtEffect(LiteExtra.AData<RENLABEX.Data.SourceData>.Dict[arrAudioID[nPickStep]].SourcePath, 0, Vector3.zero);											
											
									}
								}
							}
						}
                    }
					}

                    //If Type is show UI
                    if (eOrganType == E_OrganType.E_Oragn_TriggerUI)
                    {
                        // A positive para1 opens the UI of that type; a bad or zero value opens
                        // nothing.
                        int nUIType = 0;
                        int.TryParse(aOrganTemplateDat.para1, out nUIType);
                        if (nUIType > 0)
                        {
                            m_iMoudlePlay.OpenUiForType((E_UIForType)nUIType);
                        }
                    }
					

                    if (aOrganTemplateDat != null)
                    {
                        // Organs with operate 1 and a known organ sprite face it and run the
                        // operating state for the remaining time. For example, operate_time 3000
                        // with 1.2 s already spent gives 1.8 s.
                        if (aOrganTemplateDat.operate == 1 && pOrgan != null)
                        {
                            aController.LookAt(pOrgan.Position);

                            // fStageTime is the time already spent, in seconds.
                            float fParam = aOrganTemplateDat.operate_time / 1000.0f - fStageTime;
                            pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, fParam, aOrganTemplateDat.operate_action);

							if(!aOrganTemplateDat.CanInterrupt())
							{
								pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CantControlOprateOrgan);
							}
                            return;
                        }
						else
						{
							// Default-trigger organs reached while path-finding hold the operating
							// state for 0.1 s only.
							if(aOrganTemplateDat.IsDefaultTrigger() && pPlayerSprite.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath) && aOrganTemplateDat.IsFindPathNoOrganType() )
							{
								pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                                TimeCallBack.BeginForNormalCallBack(this, 0.1f, ( obj ) =>
                                {
                                    // 主角死亡的时候有可能会释放地图
                                    if (pPlayerSprite != null)
                                    {
                                        pPlayerSprite.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                                    }
                                });
							}
							else
							{
								// Every other case ends the organ wait at once as a success.
								ResetOrganOprateWait();
							}
						}
					}
					else
					{
						ResetOrganOprateWait();
					}
                }
			}
		}

        /// <summary>
        /// For the organ being waited on, success starts the local operation animation at stage
        /// time 0; an organ that is gone ends the wait, and a failure ends it as failed.
        /// </summary>
        private void HandleStriggerOrganResult(STriggerOrganResult440 aMsg)
        {
            if (_CurOperateOrganId == aMsg.organId)
            {
                if (aMsg.result)
                {
                    var pOrgan = GetSprite(aMsg.organId) as COrganSpriteBase;
                    if (pOrgan != null)
                    {
                        if (pOrgan.TemplateData != null && Self != null)
                            StartOpratingOrgan(Self, pOrgan.TemplateData, 0f, pOrgan);
                    }
                    else
                    {
                        ResetOrganOprateWait();
                    }
                }
                else
                {
                    ResetOrganOprateWait(false);
                }
            }
        }



        // 客户端玩家控制的机关交互模式直接调用触发函数 不用经过服务器;
        public void TriggerOrgan(int nTriggerSpriteId)
        {
            // Only queues the id; _ProcessOrgan later sends the trigger message once no operation
            // is pending.
            _triggers.Add(nTriggerSpriteId);
        }

        private void HandleOrganParaChange(BOrganChangeParamsMsg107 msg)
        {
            // Stores the new parameters and parses them again, for organs only.
            CSprite aSprite = GetSprite(msg.organId);
            if (aSprite != null && aSprite is COrganSpriteBase)
            {
                (aSprite as COrganSpriteBase).Paras = msg.mParams.ToArray();
                (aSprite as COrganSpriteBase).AnalyzeParas(msg.mParams.ToArray());
            }
        }

        /// <summary>
        /// Oprating enters the operating state with -1 and the puzzle01 action; any other state
        /// leaves it with puzzle02 on success and puzzle03 otherwise.
        /// </summary>
        private void HandlePuzzleOrgan(BOperateMiOrganMsg174 msg)
        {
            CSprite tempSprite = GetSprite(msg.triggerId);
            if (tempSprite is CPlayerSpriteBase)
            {
                CPlayerSpriteBase pPlayerSprite = (CPlayerSpriteBase)tempSprite;
                E_OrganOprateType eType = (E_OrganOprateType)msg.operateState;
                Data.OrganData aTempData = null;
                if (AData<Data.OrganData>.Dict.TryGetValue(msg.organModelId, out aTempData))
                {
                    // The result branch plays the ending action while leaving the operating state.
                    if (eType == E_OrganOprateType.Oprating)
                    {
                        string strType = "puzzle01";
                        pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, -1.0f, strType);

						if(!aTempData.CanInterrupt())
						{
							pPlayerSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CantControlOprateOrgan);
						}
                    }
                    else
                    {
                        string strType = "";
                        if (eType == E_OrganOprateType.Success)
                            strType = "puzzle02";
                        else
                            strType = "puzzle03";
                        pPlayerSprite.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, strType);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a skill sprite without a duplicate check. A modelId of 0 or an unknown one gives
        /// an empty avatar, movement settings come from the message, and the mount point is parsed
        /// by enum name. Exceptions are logged.
        /// </summary>
        private void HandleSkillSpriteEnterScene(BSkillSpriteEnterMsg104 msg)
        {

            try
            {
                Data.SourceData sourceData = null;
                if (msg.modelId > 0)
                    AData<Data.SourceData>.Dict.TryGetValue(msg.modelId, out sourceData);
                CSkillSprite _skillSprite = new CSkillSprite(m_iMoudlePlay);
                _skillSprite.Create(msg.id);
                _skillSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState);
                if (sourceData != null)
                {
                    CAvatar cAvatar = new CAvatar(sourceData.SourcePath);
                    _skillSprite.ModelComponent.ChangeAvatar(cAvatar);
                }
                else
                {
                    CAvatar cAvatar = new CAvatar("");
                    _skillSprite.ModelComponent.ChangeAvatar(cAvatar);
                }
                _skillSprite.Position = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.currPos.x, 0f, msg.currPos.y)), false);
                _skillSprite.Camp = msg.campId;
                _skillSprite.EularAngle = new Vector3(0, msg.dir, 0);
                _skillSprite.TargetID = msg.ownerId;
                _skillSprite.CreaterId = msg.createrId;
                _skillSprite.MoveComponent.Speed = msg.moveSpeed;
                _skillSprite.MoveComponent.Acceleration = msg.acceleration;
                _skillSprite.MoveType = (ESkillSpriteMoveType)msg.moveType;
                // An empty mount point means no attachment.
                if (string.IsNullOrEmpty(msg.mountPoint))
                {
                    _skillSprite.AttachmentType = TAttachmentType.None;
                }
                else
                {
                    try
                    {
                        // Enum.Parse throws for a name that is not in TAttachmentType; the catch
                        // then falls back to None.
                        _skillSprite.AttachmentType = (TAttachmentType)Enum.Parse(typeof(TAttachmentType), msg.mountPoint);
                    }
                    catch (Exception)
                    {
                        _skillSprite.AttachmentType = TAttachmentType.None;
                    }
                }
                AddSprite(_skillSprite);

                // bornTime is converted from ms to seconds.
                BornResolve(_skillSprite, (ESpriteBornType)msg.bornType, msg.bornStartPos, msg.currPos, (float)msg.bornTime / 1000, null);
            }
            catch (Exception ex)
            {
                BLog.E(ex.StackTrace);
            }
        }

        // 根据服务器协议切换出玩家模型;
        private void HandleAvatarChange(BSpriteAvatarMsg162 aGameMsg)
        {
            // Rebuilds a player's avatar from the message, updates the foot mark when it changed,
            // and raises the general, self-only and id-based avatar events in that order.
            CSprite aSprite = GetSprite(aGameMsg.spriteId);
            if (aSprite != null)
            {
                var aPlayerSprite = aSprite as CPlayerSpriteBase;
                if (aPlayerSprite != null)
                {
                    CAvatar aAvatar = new CAvatar();
                    aAvatar.GetAvatarListByMessage(aGameMsg.avatar);
                    aPlayerSprite.ModelComponent.ChangeAvatar(aAvatar);
                    // The foot mark is written only when it differs.
                    if (aPlayerSprite.FootMarkId != aAvatar.aFootMarkId)
                    {
                        aPlayerSprite.FootMarkId = aAvatar.aFootMarkId;
                    }
                    if (EventSpriteAvatarChange != null)
                        EventSpriteAvatarChange(aPlayerSprite);

                    if (aSprite == Self)
                    {
                        if (EventSelfSpriteAvatarChange != null)
                            EventSelfSpriteAvatarChange(aPlayerSprite);
                    }
                    if (OnChangeSpriteAvatar != null)
                        OnChangeSpriteAvatar(aSprite.SpriteId, aAvatar);
                }
            }
        }

        /// <summary>
        /// Plays the action on a known sprite with a model; others are ignored.
        /// </summary>
        private void HandlePlaySpriteAnimation(BPalySpriteActionMsg1089 msg)
        {
            CSprite aSprite = GetSprite(msg.spriteId);
            if (aSprite != null && aSprite.ModelComponent != null)
            {
                aSprite.ModelComponent.AnimatorPlay(msg.actionId, false);
            }
        }

        /// <summary>
        /// Vector3.zero when there is no local sprite.
        /// </summary>
        public Vector3 CameraTarget
        {
            get
            {
                if (Self == null)
                {
                    return Vector3.zero;
                }

                return GetCameraTarget(Self.Position);
            }
        }

        /// <summary>
        /// Snaps the camera root to the target for Self and aims it at Self.
        /// </summary>
        public void ResetCameraPosition()
        {
            if (Self == null || m_transCameraRoot == null) 
                return;

            m_transCameraRoot.position = CameraTarget;
            m_transCameraRoot.LookAt(Self.Position);
        }

        /// <summary>
        /// Uses CameraConfig when present.
        /// </summary>
        public Vector3 GetCameraTarget(Vector3 v3Aim)
        {
            if (m_aCameraConfig != null)
                return m_aCameraConfig.GetCameraTarget(v3Aim);

            // Without a config the fallback is aim + forward × -7 + (7, 0, 0); an aim at the
            // origin gives (7, 0, -7).
            return v3Aim + Quaternion.identity * (m_aCameraConfig != null ? m_aCameraConfig.CameraDir : Vector3.forward) * (m_aCameraConfig != null ? m_aCameraConfig.DisCameraFromPlayerZ : -7.0f) + new Vector3(m_aCameraConfig != null ? m_aCameraConfig.DisCameraFromPlayerX : 7.0f, m_aCameraConfig != null ? m_aCameraConfig.DisCameraFromPlayerY : 0.0f, 0);
        }

        /// <summary>
        /// When false, ApplyCamera leaves the root in place and the shadow follows the camera's ray
        /// hit.
        /// </summary>
        bool m_bCameraFollow = true;
        public bool CameraFollow
        {
            get
            {
                return m_bCameraFollow;
            }
            set
            {
                m_bCameraFollow = value;
            }
        }
        /// <summary>
        /// A 0.01 s SmoothDamp time makes the follow almost immediate.
        /// </summary>
        float m_fSmoothDuration = 0.01f;
        /// <summary>
        /// SmoothDamp's velocity, carried between frames.
        /// </summary>
        Vector3 m_v3Tmp = Vector3.zero;
        /// <summary>
        /// Aims at the local controller's target position, or the origin without one. When
        /// following, it moves the root toward the camera target and looks at the aim plus the
        /// config's look offset, or up without a config.
        /// </summary>
        public void ApplyCamera(bool bSmooth = true)
        {
			Vector3 v3Aim = Vector3.zero;
			if(SelfController != null)
			{
				v3Aim = SelfController.GetTargetPosition();
			}
            if (m_transCameraRoot != null && m_bCameraFollow)
            {
                Vector3 v3 = GetCameraTarget(v3Aim);
                if(bSmooth)
                {
                    // Within 0.01 the root snaps to the target to end the damping.
                    if( Vector3.Distance(m_transCameraRoot.position, v3) <= 0.01f)
                    {
                        m_transCameraRoot.position = v3;
                    }
                    else
                    {
                        m_transCameraRoot.position = Vector3.SmoothDamp(m_transCameraRoot.position, v3, ref m_v3Tmp, m_fSmoothDuration);
                    }
                    
                }else
                {
                    m_transCameraRoot.position = v3;
                }
                m_transCameraRoot.LookAt(v3Aim + (m_aCameraConfig != null ? m_aCameraConfig.CameraLookAt : Vector3.up));
            }

            // Offset from the aim point for the shadow map camera.
            Vector3 v3Shadow = new Vector3(PublicConst.SHADOWMAP_CANMERA_POSITION_X, PublicConst.SHADOWMAP_CANMERA_POSITION_Y, PublicConst.SHADOWMAP_CANMERA_POSITION_Z);

            // 摄像机跟随的时候阴影也是跟随的 ~
            if (m_bCameraFollow)
            {
                ShadowManager.Instance.RefreshShadowTrs(v3Aim + v3Shadow);
            }
            else
            {
                // 查找摄像机的目标位置 用以设置阴影位置;
                int nMask = (1 << 8);
                RaycastHit hit;
                // Without follow, the shadow centres on the point the camera's forward ray hits on
                // layer 8 within 100 units, or on the aim when nothing is hit.
                if(Physics.Raycast(new Ray(m_transCamera.position,m_transCamera.forward),out hit,100f, nMask))
                {
                    ShadowManager.Instance.RefreshShadowTrs(hit.point + v3Shadow);
                }
                else
                {
                    ShadowManager.Instance.RefreshShadowTrs(v3Aim + v3Shadow);
                }
            }
        }
        #region BPlaySoundMsg
        // 每个声道同时只播放一个声音, 等待播放完成后再播放下一个。
        Dictionary<int, List<int>> dirAudioPlay = new Dictionary<int, List<int>>();
        /// <summary>
        /// Timer owner per channel, so ClearAudioPlay can stop each channel's wait.
        /// </summary>
        Dictionary<int, object> dirAudioTimeObject = new Dictionary<int, object>();

        /// <summary>
        /// Background sounds play at once, with source 0 meaning the world's own bgm. Other sounds
        /// join their channel's queue and start only when the queue was empty.
        /// </summary>
        private void HandlePlaySound(BPlaySoundMsg170 msg)
        {
            if (AudioPlay != null)
            {
                CLogicAudioPlay.AudioType type = (CLogicAudioPlay.AudioType)msg.playType;
                if (type == CLogicAudioPlay.AudioType.Background)
                {
                    if(msg.sourceId == 0)
                    {
                        PlayBGM();
                        return;
                    }
                    AudioPlay.Play(msg.sourceId, type, null);
                    return;
                }
                
                // Each channel gets its queue the first time it is used.
                if (!dirAudioPlay.ContainsKey(msg.ChannelType))
                {
                    dirAudioPlay.Add(msg.ChannelType, new List<int>());
                }
                dirAudioPlay[msg.ChannelType].Add(msg.sourceId);
                // A count of 1 means nothing was playing on this channel; otherwise the sound
                // waits its turn.
                if (dirAudioPlay[msg.ChannelType].Count == 1)
                {
                    PlayAudio(msg.ChannelType);
                }
            }
        }

        /// <summary>
        /// Plays the head of the channel's queue as an effect.
        /// </summary>
        private void PlayAudio(int nChannelType)
        {
            if (!dirAudioPlay.ContainsKey(nChannelType))
                return;
            if (dirAudioPlay[nChannelType].Count <= 0)
                return;
			// A null return from Play drops the head and tries the next, so entries that cannot
			// play are skipped in turn.
			if (AudioPlay.Play(dirAudioPlay[nChannelType][0], CLogicAudioPlay.AudioType.Effect, delegate (CAudioHelper aAudioHelper) {
				// A null helper drops the head and moves on at once; otherwise the next sound
				// waits for the clip's length.
				if (aAudioHelper == null)
				{
	                if (!dirAudioPlay.ContainsKey(nChannelType) || dirAudioPlay[nChannelType].Count == 0)
	                    return;
	                dirAudioPlay[nChannelType].RemoveAt(0);
	                PlayAudio(nChannelType);
				}
				else
				{
				    if (!dirAudioTimeObject.ContainsKey(nChannelType))
				    {
				        dirAudioTimeObject.Add(nChannelType, new object());
				    }
				    // Without an AudioSource the wait is 0 s.
				    TimeCallBack.BeginForNormalCallBack(dirAudioTimeObject[nChannelType], aAudioHelper.m_aAudioSource == null ? 0f : aAudioHelper.m_aAudioSource.clip.length, (obj) =>
				    {
                        if (!dirAudioPlay.ContainsKey(nChannelType) || dirAudioPlay[nChannelType].Count == 0)
                            return;
                        dirAudioPlay[nChannelType].RemoveAt(0);
                        PlayAudio(nChannelType);
				    });
				}
			}) == null)
			{
               // Same advance as the callback, for a sound that never started.
               dirAudioPlay[nChannelType].RemoveAt(0);
               PlayAudio(nChannelType);
			}
        }


        // 清理Audio
        void ClearAudioPlay()
        {
            // Keeps the channel keys but empties their queues, so later callbacks find Count 0 and
            // stop.
            foreach (var _typeAndList in dirAudioPlay)
            {
                _typeAndList.Value.Clear();
            }
            // Stops any pending wait timers for the channels.
            foreach (var keyAndObject in dirAudioTimeObject)
            {
                TimeCallBack.StopAllSelf(keyAndObject.Value);
            }
        }
        #endregion
        #region Role Level
        /// <summary>
        /// Updates the local role's peak experience and level. On a level change it also refreshes
        /// rank info, checks fund awards and, outside the editor and debug builds, reports role
        /// info to the Android link. For any player, a rise from a nonzero level plays a level-up
        /// effect, and the local player also checks the first-recharge UI.
        /// </summary>
        private void HandleRolePeakExpOrLevelUpdate(BRolePeakLevelExpUpMsg184 msg)
        {
            if (Self == null)
            {
                return;
            }

            CPlayerSpriteBase temp = null;
            if (msg.spriteId == Self.SpriteId)
            {
                temp = Self;
                // Rank info and SDK reporting happen only when the peak level changes.
                if (m_iMoudlePlay.RoleInfo.RolePeakLevel != msg.level)
                {

                    m_iMoudlePlay.RoleInfo.SetRolePeakLevelInfo(msg.levelRank, msg.transcendNum);
                    m_iMoudlePlay.RoleInfo.RefreshRolePeakExpOrLevel(msg.exp, msg.level, msg.doubleExp, msg.expState, msg.currDoubleExpLimit, msg.expRatio);
                    m_iMoudlePlay.LogicWelfare.CheckLevelFundAward();
                    // Reporting is skipped in the editor and in debug builds.
                    if (!Application.isEditor && Main.Instance.ESelectBaleType != E_SelectBaleType.Debug)
                    {
                        if (AndroidFunctionLinker.Instance != null)
                        {
                            CSDKRoleInfo _roleinfo = new CSDKRoleInfo();
                            _roleinfo.iType = 2;
                            _roleinfo.sid = m_iMoudlePlay.RoleInfo.RoleId.ToString();
                            _roleinfo.sname = m_iMoudlePlay.RoleInfo.RoleName;
                            _roleinfo.slevel = m_iMoudlePlay.RoleInfo.RoleLevel.ToString();
                            // The reported peak level is offset by 1000000, and "-1" is sent when
                            // there is no peak level.
                            int _talkLevel = m_iMoudlePlay.RoleInfo.RolePeakLevel + 1000000;
                            _roleinfo.speaklevel = m_iMoudlePlay.RoleInfo.RolePeakLevel > 0 ? _talkLevel.ToString() : "-1";
                            _roleinfo.smoney = m_iMoudlePlay.RoleInfo.Jade.ToString();
                            if (null != m_iMoudlePlay.LogicUnion && null != m_iMoudlePlay.LogicUnion.playerUnionInfo)
                            {
                                _roleinfo.sunion = m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionName;
                            }
                            _roleinfo.sviplevel = m_iMoudlePlay.RoleInfo.VipLevel.ToString();
                            _roleinfo.sctime = msg.roleCTime.ToString();
                            _roleinfo.sleveluptime = msg.roleLevelMTime.ToString();
                            _roleinfo.uploadtype = 1;
                            AndroidFunctionLinker.Instance.SetRoleInfo(_roleinfo);
                        }
                    }
                }
                else
                {
                    m_iMoudlePlay.RoleInfo.RefreshRolePeakExpOrLevel(msg.exp, msg.level, msg.doubleExp, msg.expState, msg.currDoubleExpLimit, msg.expRatio);
                }
            }
            else
            {
                temp = GetSprite(msg.spriteId) as CPlayerSpriteBase;
            }

            // Any player in the scene takes the new peak level.
            if (temp != null)
            {
                int tempLevel = temp.PeakLevel;
                temp.PeakLevel = msg.level;
                //player  is levelUp
                if (tempLevel > 0 && temp.PeakLevel > tempLevel)
                {
                    // Only the local player checks the first-recharge UI.
                    if (temp.SpriteId == Self.SpriteId)
                    {
                        m_iMoudlePlay.RoleInfo.CheckOpenFirstRechargeUI();
                    }
                    SourceData data = null;
                    if (AData<SourceData>.Dict.TryGetValue(91100010, out data) && null != data)
                        temp.ModelComponent.AddArtEffect(data.SourcePath, 0, Vector3.zero);
                }

            }
        }
        /// <summary>
        /// Same flow as the peak handler for the normal level. The reported peak level is not
        /// offset, and reaching the configured max level plays a different effect.
        /// </summary>
        public void HandleRoleExpOrLevelUpdate(BRoleLevelExpUpMsg183 msg)
        {
            if (Self == null)
            {
                return;
            }
            
            CPlayerSpriteBase temp = null;
            if (msg.spriteId == Self.SpriteId)
            {
                temp = Self;
                if (m_iMoudlePlay.RoleInfo.RoleLevel != msg.level)
                {
                    m_iMoudlePlay.RoleInfo.SetRoleLevelInfo(msg.levelRank, msg.transcendNum);
                    m_iMoudlePlay.RoleInfo.RefreshRoleExpOrLevel(msg.exp, msg.level, msg.doubleExp, msg.expState, msg.currDoubleExpLimit, msg.expRatio);
                    m_iMoudlePlay.LogicWelfare.CheckLevelFundAward();


                    if (!Application.isEditor && Main.Instance.ESelectBaleType != E_SelectBaleType.Debug)
                    {
                        if (AndroidFunctionLinker.Instance != null)
                        {
                            CSDKRoleInfo _roleinfo = new CSDKRoleInfo();
                            _roleinfo.iType = 2;
                            _roleinfo.sid = m_iMoudlePlay.RoleInfo.RoleId.ToString();
                            _roleinfo.sname = m_iMoudlePlay.RoleInfo.RoleName;
                            _roleinfo.slevel = m_iMoudlePlay.RoleInfo.RoleLevel.ToString();
                            // The peak level is sent as it is, unlike in the peak handler.
                            _roleinfo.speaklevel = m_iMoudlePlay.RoleInfo.RolePeakLevel > 0 ? m_iMoudlePlay.RoleInfo.RolePeakLevel.ToString() : "-1";
                            _roleinfo.smoney = m_iMoudlePlay.RoleInfo.Jade.ToString();
                            if (null != m_iMoudlePlay.LogicUnion && null != m_iMoudlePlay.LogicUnion.playerUnionInfo)
                            {
                                _roleinfo.sunion = m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionName;
                            }
                            _roleinfo.sviplevel = m_iMoudlePlay.RoleInfo.VipLevel.ToString();
                            _roleinfo.sctime = msg.roleCTime.ToString();
                            _roleinfo.sleveluptime = msg.roleLevelMTime.ToString();
                            _roleinfo.uploadtype = 1;
                            AndroidFunctionLinker.Instance.SetRoleInfo(_roleinfo);
                        }
                    }
                }
                else
                {
                    m_iMoudlePlay.RoleInfo.RefreshRoleExpOrLevel(msg.exp, msg.level, msg.doubleExp, msg.expState, msg.currDoubleExpLimit, msg.expRatio);
                }

                
            }
            else 
                temp = GetSprite(msg.spriteId) as CPlayerSpriteBase;

            // A rise is detected only from a nonzero previous level, so the first level set plays
            // no effect.
            if (temp != null)
            {
                int tempLevel = temp.Level;
                temp.Level = msg.level;
				// Only a strict rise plays an effect; equal or lower levels are just stored.
				if(tempLevel > 0 && temp.Level > tempLevel)
				{
					if (temp.SpriteId == Self.SpriteId)
					{
					    m_iMoudlePlay.RoleInfo.CheckOpenFirstRechargeUI();
					}

					if (temp.Level != GameConfigData.Get().player_max_level)	// 只要不是满级就弹出特效
					{
						SourceData data = null;
						if (AData<SourceData>.Dict.TryGetValue(91100010, out data) && null != data)
							temp.ModelComponent.AddArtEffect(data.SourcePath, 0, Vector3.zero);
					}
					else	// 满级玩家的头顶上要显示授业特效
					{
						SourceData data = null;
						if (AData<SourceData>.Dict.TryGetValue(91100995, out data) && null != data)
							temp.ModelComponent.AddArtEffect(data.SourcePath, 0, Vector3.zero);
					}
				}
            }
        }

        /// <summary>
        /// Initialises both normal and peak experience with an exp ratio of 0.
        /// </summary>
        public void HandleRefreshRoleExpAndLevel(SRoleExpInitMsg680 msg)
        {
            m_iMoudlePlay.RoleInfo.RefreshRoleExpOrLevel(msg.exp, msg.level, msg.doubleExp, msg.expState, msg.currDoubleExpLimit, 0);
            m_iMoudlePlay.RoleInfo.RefreshRolePeakExpOrLevel(msg.peakExp, msg.peakLevel, msg.doubleExp, msg.expState, msg.currDoubleExpLimit, 0);
        }

        /// <summary>
        /// Plays the interest level-up effect on Self when the source exists.
        /// </summary>
        public void HandleInterestUpdate(SInterestUpLevelMsg243 aMsg)
        {
			if(AData<SourceData>.Dict.ContainsKey(91100223))
			{
				var tempSource = AData<SourceData>.Dict[91100223];
                if (tempSource != null && Self != null)
                    Self.ModelComponent.AddArtEffect(tempSource.SourcePath,0,Vector3.zero);
			}
        }
        #endregion

        #region  BOrganChangeBelongOrUseMsg
        /// <summary>
        /// Applies the new belong and use info to the organ and raises EventUpdateOrganName.
        /// </summary>
        public void ReceiveOrganChangeBelongOrUse(BOrganChangeBelongOrUseMsg264 aMsg)
        {
               COrganSpriteBase  pOrganSprite = (COrganSpriteBase)GetSprite(aMsg.spriteId);
            	if(pOrganSprite == null)
			    return;

				// Null ids return above, before this call.
				pOrganSprite.SetOrganBelongAndUseInfo(aMsg);
				if (pOrganSprite!=null&&EventUpdateOrganName != null)
				{
					EventUpdateOrganName(pOrganSprite);
				}
			
        }
        #endregion

		#region npc
		private const int _npcFactorIdBase = 0;
		
		/// <summary>
		/// 获取NPC ID 工厂自增; factory
		/// </summary>
		/// <returns>自增ID</returns>
		private int GetClientNpcId()
		{
			// Returns the counter, then increments it: 1, 2, 3 and so on. GetSprite does not tell
			// these ids apart from server sprite ids.
			int nRet = _npcFactorIndex;
			++_npcFactorIndex;
			return nRet;
		}

		/// <summary>
		/// Starts at 1 and is never reset.
		/// </summary>
		private int _npcFactorIndex = 1;

        /// <summary>
        /// Reused holder for the get-off position passed to LeaveCarry.
        /// </summary>
        RefValueType<Vector3> m_aRefVec = new RefValueType<Vector3>();

		/// <summary>
		/// 可操作NPC
		/// </summary>
		/// <returns>The npc.</returns>
		/// <param name="dataId">Data identifier.</param>
		public CNpcSprite AddNpc(int dataId)
        {   
			// to add npc
			NpcData aData = null;
			// Creates a client-side NPC at the local controller's position, active and not
			// interactive, friendly and scaled by mod_size. It returns null for an unknown data
			// id, and SelfController must exist.
			if (AData<RENLABEX.Data.NpcData>.Dict.TryGetValue(dataId, out aData))
			{
				int id = GetClientNpcId();
                CNpcSprite newNpc = new CNpcSprite(m_iMoudlePlay);
				newNpc.Camp = 0;
				newNpc.Create(id, dataId);
				newNpc.TransScale = Vector3.one * aData.mod_size;
				
				newNpc.MechStatus.ChangeState(CSpriteStatusMechanism.T_SpriteStatus.E_Active);
				newNpc.CurInteractiveST = E_NPCInteractiveST.UnInteractive;
				
				CAvatar aAvatar = new CAvatar(aData.Mod);
				newNpc.ModelComponent.Avatar = aAvatar;	
				// The NPC spawns on the local controller, converted through GetScenePos.
				newNpc.Position = CEngineTools.GetScenePos(SelfController.Position,false);
				newNpc.EularAngle 		= new Vector3(0,0,0);
				newNpc.BattleRelation 	= E_BattleRelation.Friend;

				// Speed is action_speed × 100, for example 2.5 gives 250; without a template it is
				// 300.
				if (newNpc.TemplateData != null)
				{
					newNpc.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Speed] = newNpc.TemplateData.action_speed * 100f;
				}
				else
				{
					newNpc.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Speed] = 300.0f;
				}
				newNpc.Name = aData.name;
                AddSprite(newNpc);
                // Show Name
                if (EventShowHeadInfo != null)
                    EventShowHeadInfo(newNpc);

                return newNpc;
			}
            return null;
        }

		/// <summary>
		/// DelSprite raises no events, so the remove and head-info events are raised here.
		/// </summary>
		public void RemoveNpc(int id)
        {
            CSprite aSprite = DelSprite(id);
            if (aSprite != null)
            {
                if (EventOnRemoveSprite != null)
                    EventOnRemoveSprite(aSprite);

                if (EventRemoveHeadInfo != null)
                    EventRemoveHeadInfo(aSprite);
            }
        }

        /// <summary>
        /// The one follow group now alive, if any.
        /// </summary>
        private TaskCreateNpcGroup _curTaskCreateNpcGroup;

        /// <summary>
        /// Follow NPCs spawned for one task. The constructor spawns each FollowNpcs entry through
        /// AddNpc and starts it following Self; Destroy removes them by id.
        /// </summary>
        private class TaskCreateNpcGroup
        {
            private int _taskId;
            public int TaskId
            {
                get { return _taskId; }
            }

            private List<int> _npcSpriteIds = new List<int>();

            /// <summary>
            /// Uses the module's world through CGameMaster, not an instance passed in.
            /// </summary>
            public TaskCreateNpcGroup(int taskId)
            {
                _taskId = taskId;

                RENLABEX.Data.TaskTemplate taskTemplate = null;
                if (LiteExtra.AData<RENLABEX.Data.TaskTemplate>.Dict.TryGetValue(taskId, out taskTemplate) &&
                    taskTemplate != null && taskTemplate.triggerEventData.FollowNpcs != null && taskTemplate.triggerEventData.FollowNpcs.Length > 0)
                {
                    int[] followNpcs = taskTemplate.triggerEventData.FollowNpcs;
                    for (int i = 0; i < followNpcs.Length; ++i)
                    {
                        // Unknown NPC ids return null and are left out of the group.
                        CNpcSprite sprite = CGameMaster.Instance.MoudlePlay.World.AddNpc(followNpcs[i]);
                        if (sprite != null)
                        {
                            _npcSpriteIds.Add(sprite.SpriteId);
                            sprite.StartFollow(CGameMaster.Instance.MoudlePlay.World.Self);
                        }
                    }
                }
                
            }

            /// <summary>
            /// Removes every spawned NPC by the ids recorded at creation.
            /// </summary>
            public void Destroy()
            {
                for (int i = 0; i < _npcSpriteIds.Count; ++i)
                {
                    CGameMaster.Instance.MoudlePlay.World.RemoveNpc(_npcSpriteIds[i]);
                }
            }
        }

        /// <summary>
        /// 任务类型播放的NPC; 当前只有一组NPC
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public bool HaveTaskCreateNpcGroup(int taskId)
        {
            // True only when the current group belongs to this task.
            if (_curTaskCreateNpcGroup == null)
                return false;

            if (_curTaskCreateNpcGroup.TaskId == taskId)
                return true;

            return false;
        }

        /// <summary>
        /// 任务类型播放的NPC; 当前只有一组NPC
        /// </summary>
        /// <param name="taskId"></param>
        public void AddClientNpcGroup(int taskId)
        {
            // Only one group exists at a time; the previous one is destroyed first.
            RemoveNpcGroup();
            _curTaskCreateNpcGroup = new TaskCreateNpcGroup(taskId);
        }

		/// <summary>
		/// NPC任务类型播放的
		/// </summary>
        public void RemoveNpcGroup()
        {
            // Destroys the group's NPCs and forgets the group.
            if (_curTaskCreateNpcGroup != null)
            {
                _curTaskCreateNpcGroup.Destroy();
                _curTaskCreateNpcGroup = null;
            }
		}
		#region msg api
        /// <summary>
        /// 交互NPC的Sprite,只有靠近交互范围之前不可交互,移动是任务也可以显示;
        /// </summary>
        /// <param name="msg"></param>
        private void HandleNPCEnterScene(BNPCEnterMsg321 msg)
		{
			// First cancels any pending delayed removal for this id, so the one-second timer
			// cannot remove the sprite this message keeps or rebuilds.
			CSprite theNPSprite = GetSprite(msg.id);

			// IndexOf returns -1 for a null or absent sprite, so nothing is cancelled.
			int nIndex = _delayRemove.IndexOf(theNPSprite);
			if (nIndex >= 0)
			{
				_delayRemove.RemoveAt(nIndex);
				TimeCallBack.StopAllSelf(theNPSprite);
			}         
			
            // A client-controlled NPC is kept as it is; any other existing NPC is removed and
            // rebuilt.
            if (theNPSprite != null && theNPSprite.ControlBy == CActor.E_ControlBy.Client) return;
			if(theNPSprite != null)
			{
				DelSprite(msg.id);
				if (theNPSprite != null)
            {
                if (EventOnRemoveSprite != null)
                    EventOnRemoveSprite(theNPSprite);

                if (EventRemoveHeadInfo != null)
                    EventRemoveHeadInfo(theNPSprite);
            }
			}
            NpcData aData = null;
			AData<NpcData>.Dict.TryGetValue(msg.modelId, out aData);
			if(aData == null)
			{
            	return;
			}
			CNpcSprite pSprite = new CNpcSprite(m_iMoudlePlay);
            pSprite.Camp = msg.campId;
            pSprite.Create(msg.id, msg.modelId);
            // Scale comes from the template's mod_size on every axis.
            pSprite.TransScale = Vector3.one * aData.mod_size;
			CAvatar aAvatar = new CAvatar(aData.Mod);
			pSprite.ModelComponent.Avatar = aAvatar;
			pSprite.Position = CEngineTools.GetScenePos(GetUnityPosByServer(new Vector3(msg.curPos.x,0f,msg.curPos.y)),false);
            pSprite.EularAngle = new Vector3(0, msg.dir, 0);
			// CopyRotation runs after the facing is set.
			pSprite.CopyRotation();
            pSprite.BattleRelation = (E_BattleRelation)msg.battleRelation;

			for (int i = 0; i < msg.props.Count; i++)
			{
				pSprite.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)msg.props[i].propId] = msg.props[i].propVal;
			}
            if (AData<Data.NpcData>.Dict.ContainsKey(msg.modelId) && AData<Data.NpcData>.Dict[msg.modelId].name != null)
            {
                pSprite.Name = AData<Data.NpcData>.Dict[msg.modelId].name;
            }

			pSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus)msg.currState);
            // The interaction state comes from the message before the NPC is added.
            pSprite.CurInteractiveST = (E_NPCInteractiveST)msg.interactiveState;
            AddSprite(pSprite);

            // Show Name
            if (EventShowHeadInfo != null)
                EventShowHeadInfo(pSprite);	
		}
        /// <summary>
        /// 改变交互状态; 
        /// </summary>
        /// <param name="msg"></param>
        private void HandleNPCInteractiveSTChange(BNPCInteractiveStateMsg339 msg)
        {
            // Only NPC sprites change interaction state; other types are ignored.
            var thesprite = GetSprite(msg.spriteId);
            if (thesprite == null)
            {
                return;
            }

			var npcSprite = thesprite as CNpcSprite;
			if (npcSprite != null)
			{
				npcSprite.ChangeInteractiveST((E_NPCInteractiveST)msg.stateId);
			}
        }
        /// <summary>
        /// Server Notice  when NPC STOP service judgement  is  okay service and okay triggering .
        /// </summary>
        /// <param name="msg"></param>
        private void HandleNPCServiceStart(SStopNPCResultMsg338 msg)
        {
            // Only a successful result for an NPC sprite marks it interacting and starts its
            // service.
            var theSpirte = GetSprite(msg.spriteId);
            if (theSpirte == null || msg.result == false || theSpirte is CNpcSprite == false)
            {
                return;
            }

            var theNPC = theSpirte as CNpcSprite;
            if (theNPC != null)
            {
                theNPC.ChangeInteractiveST(E_NPCInteractiveST.Interactiving);
                theNPC.StartService();
            }
        }
		#endregion msg api
        #endregion npc

        #region Environment
        
        /// <summary>
        /// No-op base for scene environments; subclasses show screen effects through the module's
        /// UICommonNotice.
        /// </summary>
        private class EnvironmentBase
        {
            private CWorldPlay m_aWorldPlay;
			public CWorldPlay World{
				get{
					return m_aWorldPlay;
				}
			}
            public EnvironmentBase(CWorldPlay aWorld)
            {
                m_aWorldPlay = aWorld;
            }
            public virtual void Enter()
            {

            }
            public virtual void Exit()
            {

            }
            public virtual void Update(float fDeltaTime)
            {

            }
        }
        
        /// <summary>
        /// Enter and Exit both show the same mirror filter effect for 2.5 s, removing any instance
        /// already shown and restarting the timer.
        /// </summary>
        private class EnvironmentMirror : EnvironmentBase
        {
            private const int Const_nMirrorFilterSourceID = 91100811;
            private const int Const_nEnterExitMirrorFilterSourceID = 91100330;

            private TimeCallBack.Timer m_aEnterExitTimer = new TimeCallBack.Timer();
            public EnvironmentMirror(CWorldPlay aWorld) : base(aWorld)
            {
                
            }
            /// <summary>
            /// An earlier instance of the effect is removed before it is added, so it never shows
            /// twice.
            /// </summary>
            public override void Enter()
            {
                base.Enter();

                World.m_iMoudlePlay.UICommonNotice.RemoveEffectHelperListByID(Const_nMirrorFilterSourceID);
                World.m_iMoudlePlay.UICommonNotice.AddEffect(Const_nMirrorFilterSourceID, Vector3.zero);
                TimeCallBack.StopAllSelf(m_aEnterExitTimer);
                TimeCallBack.BeginForNormalCallBack(m_aEnterExitTimer, 2.5f, OnFinishMirrorFilter);
            }
            /// <summary>
            /// Removes the filter and stops the timer once the 2.5 s have passed.
            /// </summary>
            void OnFinishMirrorFilter(object iTarget)
            {
                if (m_aEnterExitTimer != null)
                {
                    World.m_iMoudlePlay.UICommonNotice.RemoveEffectHelperListByID(Const_nMirrorFilterSourceID);
                    TimeCallBack.StopAllSelf(m_aEnterExitTimer);
                }
            }
            /// <summary>
            /// Exit shows the same filter again for the transition out, then calls the base Exit.
            /// </summary>
            public override void Exit()
            {
                World.m_iMoudlePlay.UICommonNotice.RemoveEffectHelperListByID(Const_nMirrorFilterSourceID);

                World.m_iMoudlePlay.UICommonNotice.AddEffect(Const_nMirrorFilterSourceID, Vector3.zero);

                TimeCallBack.StopAllSelf(m_aEnterExitTimer);
                TimeCallBack.BeginForNormalCallBack(m_aEnterExitTimer, 2.5f, OnFinishMirrorFilter);

                base.Exit();
            }
            public override void Update(float fDeltaTime)
            {
                base.Update(fDeltaTime);
            }
        }
        /// <summary>
        /// Shows its effect for 1.2 s on both enter and exit.
        /// </summary>
        private class EnvironmentWavelet : EnvironmentBase
        {
            private const int Const_nEnterExitMirrorFilterID = 91100331;

            /// <summary>
            /// Replaced by a new timer on each Enter and Exit.
            /// </summary>
            private TimeCallBack.Timer m_aEnterExitTimer = new TimeCallBack.Timer();

            public EnvironmentWavelet(CWorldPlay aWorld)
                : base(aWorld)
            {

            }
            public override void Enter()
            {
                base.Enter();
                World.m_iMoudlePlay.UICommonNotice.AddEffect(Const_nEnterExitMirrorFilterID, Vector3.zero);

                // A new timer object is created for each transition.
                m_aEnterExitTimer = new TimeCallBack.Timer();
                TimeCallBack.BeginForNormalCallBack(m_aEnterExitTimer, 1.2f, OnFinishSandStormFilter);
            }
            /// <summary>
            /// Stops the timer, nulls it and removes the effect.
            /// </summary>
            void OnFinishSandStormFilter(object iTarget)
            {
                if (m_aEnterExitTimer != null)
                {
                    TimeCallBack.StopAllSelf(m_aEnterExitTimer);
                    m_aEnterExitTimer = null;

                    World.m_iMoudlePlay.UICommonNotice.RemoveEffectHelperListByID(Const_nEnterExitMirrorFilterID);
                }
            }
            public override void Exit()
            {
                base.Exit();

                World.m_iMoudlePlay.UICommonNotice.AddEffect(Const_nEnterExitMirrorFilterID, Vector3.zero);

                m_aEnterExitTimer = new TimeCallBack.Timer();
                TimeCallBack.BeginForNormalCallBack(m_aEnterExitTimer, 1.2f, OnFinishSandStormFilter);
            }
            public override void Update(float fDeltaTime)
            {
                base.Update(fDeltaTime);
            }
        }
        /// <summary>
        /// Enter shows a transition effect; after 2.2 s it is swapped for a lasting effect, which
        /// Exit removes.
        /// </summary>
        private class EnvironmentSandStorm : EnvironmentBase
        {
            private const int Const_nEnterExitMirrorFilterID = 91100671;
            private const int Const_nEnterExitMirrorFilterSourceID = 91100668;

            private TimeCallBack.Timer m_aEnterExitTimer = new TimeCallBack.Timer();

            public EnvironmentSandStorm(CWorldPlay aWorld)
                : base(aWorld)
            {

            }
            /// <summary>
            /// Starts the 2.2 s transition on the timer created with the object.
            /// </summary>
            public override void Enter()
            {
                base.Enter();
                World.m_iMoudlePlay.UICommonNotice.AddEffect(Const_nEnterExitMirrorFilterID, Vector3.zero);
                TimeCallBack.BeginForNormalCallBack(m_aEnterExitTimer, 2.2f, OnFinishSandStormFilter);
            }
            /// <summary>
            /// Swaps the transition effect for the lasting sand-storm effect.
            /// </summary>
            void OnFinishSandStormFilter(object iTarget)
            {
                if (m_aEnterExitTimer != null)
                {
                    TimeCallBack.StopAllSelf(m_aEnterExitTimer);
                    m_aEnterExitTimer = null;

                    World.m_iMoudlePlay.UICommonNotice.RemoveEffectHelperListByID(Const_nEnterExitMirrorFilterID);
                    World.m_iMoudlePlay.UICommonNotice.AddEffect(Const_nEnterExitMirrorFilterSourceID, Vector3.zero);
                }
            }
            /// <summary>
            /// Stops the pending swap and removes the lasting effect.
            /// </summary>
            public override void Exit()
            {
                TimeCallBack.StopAllSelf(m_aEnterExitTimer);
                m_aEnterExitTimer = null;

                World.m_iMoudlePlay.UICommonNotice.RemoveEffectHelperListByID(Const_nEnterExitMirrorFilterSourceID);
                base.Exit();
            }
            public override void Update(float fDeltaTime)
            {
                base.Update(fDeltaTime);

            }
        }
        
        /// <summary>
        /// Values match envType in the enter-mirror message.
        /// </summary>
        private enum E_EnvironmentType
        {
            Base = -1,
            MirrorBase = 0,
            SandStorm = 1,
            Wavelet = 2
        }
        #endregion

		/// <summary>
		/// Rule for the current world, built by InitWorldRule and destroyed by ClearWorldData.
		/// </summary>
		private WorldRuleBase m_aWorldRule;
		public WorldRuleBase WorldRule
		{
			get{ return m_aWorldRule; }
		}

		/// <summary>
		/// 渲染层获取一些列的 Rule 来执行;
		/// </summary>
		public void InitWorldRule()
		{
			if(DatWorldTemplate == null)
			{
				BLog.E("DatWorldTemplate is NULL!!!");
				return;
			}
			// 获取场景
			if(DatWorldTemplate.world_type == (int)CWorldPlay.WorldType.Instance)
			{
				// World type 3 (Instance) gets CopyWorldRule, any other type OpenWorldRule, and
				// SceneInitStart follows. LoadWorldData must have set the template first.
				m_aWorldRule = new CopyWorldRule(this);
            }
            else
            {
                m_aWorldRule = new OpenWorldRule(this);
            }
			m_aWorldRule.SceneInitStart();   
		}

		/// <summary>
		/// 完成场景的构建: 资源创建完成就是场景创建完成; 创建完成之后的事件;
		/// </summary>
		public void SceneInitFinish()
		{
			// The rule is finished first, when one exists.
			if(m_aWorldRule != null)
			{
				m_aWorldRule.SceneInitFinish();
			}
			
			// Marks the world loaded even without a rule, which lets Update start processing organ
			// triggers.
			IsWorldLoaded = true;
		}

        /// <summary>
        /// Car that arrived before any head-info listener existed; the local player's enter handler
        /// shows it and clears the field.
        /// </summary>
        private CCarSprite m_tmpCarSprite = null;

        /// <summary>
        /// Delegate types for the events above.
        /// </summary>
        public delegate void DelegatRefreshChangePet(int nRoleSpriteID, int nPetModelID);
        public delegate void DelegateAddSprite(CSprite aSprite);
        public delegate void DelegateOrganInterrupt();
        public delegate void DelegateRefreshInMirrorState(bool bInMirror);
        public delegate void DelegateRefreshPlayerCount(int nCount);
        public delegate void DelegateRefreshSelfDeathSneak(bool bDeathSneak);
        public delegate void DelegateRemoveHeadInfo(CSprite aSprite);
        public delegate void DelegateRemoveSprite(CSprite aSprite);
        public delegate void DelegateSelfEnterScene();
        public delegate void DelegateSelfSpriteAvatarChange(CPlayerSpriteBase aPlayerSprite);
        public delegate void DelegateShowHeadInfo(CSprite aSprite);
        public delegate void DelegateSpriteAvatarChange(CPlayerSpriteBase aPlayerSprite);
        public delegate void DelegateStreetChange(RENLABEX.Map.MapData.Info.StreetInfo aStreetInfo);
        public delegate void DelegateTransferResult(bool bResult);
        public delegate void DelegateUpdateRivalryState(CSprite aSprite);
        public delegate void DelegateWorldDataChange(RENLABEX.Data.WorldData aOldData, RENLABEX.Data.WorldData aNewData);
        public delegate void OnChangeSpriteAvatarHandle(int nSpriteId, CAvatar vAvatar);
    }
}
