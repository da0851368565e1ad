/*
 * Controls a player sprite's movement and its vehicle state on top of the roaming controller. It
 * mounts and dismounts the player on rides (CMountSprite) and cars (CCarSprite), attaching the
 * player's model to the vehicle and giving the vehicle's move component to the player only when
 * the player drives it. Boarding is staged: UseVehicle sets monitor flags, and Update checks them
 * every frame until both the vehicle body and the player body are loaded, then runs the callback
 * stored in EventAfterVehicleLoaded. For the locally controlled player (BeOrigin), Update also
 * uploads direction and position to the server no more than once per 0.2 seconds, and a stop
 * message is sent when control stops. ApplyControl dispatches control commands; the remaining
 * members handle transform-organ path sections, navigation-aim events and a timed resume of team
 * following.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using UnityEngine;
using RENLABEX.Map;
using RENLABEX.Net;
using message;
using Object = UnityEngine.Object;

namespace RENLABEX.Game
{
    /// <summary>
    /// Roam controller bound to one CPlayerSpriteBase. The constructor registers this instance as
    /// the player's PlayerController, and Destroy removes the event subscriptions the constructor
    /// adds.
    /// </summary>
    public class CPlayerController : CRoamController
    {
        /// <summary>
        /// Set through BeOrigin, which also copies the value into CorrectionsDir.
        /// </summary>
        private bool m_bOrigin = false; //是否是主控角色

        /// <summary>
        /// The vehicle currently boarded, or null when on foot. The model and move components below
        /// are read from it in UseVehicle and cleared together with it in LeaveVehicle.
        /// </summary>
        private CActor m_aVehicleActor = null;
        private SpriteModelComponent m_aVehicleModel = null;
        private MoveBaseComponent m_aVehicleMove = null;

        /// <summary>
        /// True from UseVehicle until EventAfterVehicleLoaded has run once both bodies exist;
        /// Update checks it every frame.
        /// </summary>
        private bool m_bVehicleMonitor = false;

        /// <summary>
        /// One-shot guards for the partial-load callbacks in Update. BindMonitor gates
        /// OnRideOrCarLoadedPlayerNotLoad (vehicle body loaded, player body not), and
        /// BindMonitorInit also gates OnRideOrCarCreated (vehicle body not loaded yet).
        /// </summary>
        private bool m_bVehicleBindMonitor = false;
        private bool m_bVehicleBindMonitorInit = false;

        private delegate void AfterVehicleLoaded(); //事件回调
        /// <summary>
        /// Holds OnRideLoaded or OnCarryLoaded, depending on what was boarded; LeaveVehicle sets it
        /// back to null.
        /// </summary>
        private AfterVehicleLoaded EventAfterVehicleLoaded = null;
        private E_DirverType m_eDirverType = E_DirverType.None;
        private bool m_bCheckRide = false;
        /// <summary>
        /// Driver id, mount id and seat position from the last ride command or SetMountData.
        /// SetRideControlState reuses them to board again, and IsMultiMountPassenger tests
        /// m_OrgPosId.
        /// </summary>
        private int m_OrgDirverId = 0;
        private int m_OrgMountId = 0;
        private int m_OrgPosId = 0;

        /// <summary>
        /// Set by the UseRide control and by SetMountData, and cleared only by the LeaveRide
        /// control; LoadStated returns its inverse.
        /// </summary>
        private bool mRideActor = false;//是否骑乘

        private bool m_bChangeMapState = false;

        /// <summary>
        /// Message instances reused for the stop upload and the direction-sync upload; each is
        /// created on its first send.
        /// </summary>
        private CDirMoveStopMsg582 moveStopMsg = null;
        private CDirMoveSynMsg580 moveSyncMsg = null;
        /// <summary>
        /// Set when the direction changes while the upload cooldown is still running. The next
        /// expired tick then sends even if the angle has come back to within one degree of the last
        /// value sent.
        /// </summary>
        private bool m_bUploadDircet = false;
        /// <summary>
        /// Seconds left before another direction upload may be sent. Every Update subtracts the
        /// frame time, and each send resets it to const_fUploadTick, so at most one upload goes out
        /// per 0.2 seconds.
        /// </summary>
        private float m_fUploadTick = 0;
        private const float const_fUploadTick = 0.2f;
        
        //导航相关事件
        public DelegateUpdateNavTargetAim EventUpdateNavTargetAim = null;
        public DelegateRemoverNavTargetAim EventRemoverNavTargetAim = null;
        public delegate void DelegateUpdateNavTargetAim(bool IsUpdate);
        public delegate void DelegateRemoverNavTargetAim(Vector3 pos);

        public delegate void DelegataResumeTeamFollow();
        public DelegataResumeTeamFollow EventResumeTeamFollow = null;
        /// <summary>
        /// Pause state for team following. A direct move while following suspends it, and
        /// m_nPlayerTeamFollowActionTime holds the tick at which TeamFollowFoPlayerAction resumes
        /// it, const_nPlayerTeamFollowActionMaxTime ticks after the last such move.
        /// </summary>
        private bool m_bPlayerTeamFollowAction    = false;
        private int m_nPlayerTeamFollowActionTime = 0;
        private const int const_nPlayerTeamFollowActionMaxTime = 2000;

        public enum E_DirverType
        {
            None = 0,
            Carry = 1,
            Ride = 2,
            Gunner = 3,
        }

        private CPlayerSpriteBase m_aPlayer = null;

        public CPlayerSpriteBase Player
        {
            get { return m_aPlayer; }
        }

        private Vector3 vTemPos = Vector3.zero;

        /// <summary>
        /// Last direction sent to the server. The value -1 means nothing has been sent since the
        /// last stop; _StopControl checks this before sending a stop message.
        /// </summary>
        private float m_fLastAngle = -1;

        /// <summary>
        /// Subscribes to ride-speed changes, body-load events and the origin's path events. For a
        /// CPlayerSelfSprite it also routes each real skill use through OnBeforeUseSkill, which
        /// dismounts first. Destroy removes the same subscriptions.
        /// </summary>
        public CPlayerController(CPlayerSpriteBase aPlayer)
            : base(aPlayer)
        {
            m_aPlayer = aPlayer;
            if (m_aPlayer != null)
            {
                m_aPlayer.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_RideSpeed,
                    OnRideSpeedChange);
                m_aPlayer.PlayerController = this;
                if (m_aPlayer is CPlayerSelfSprite)
                     ((m_aPlayer as CPlayerSelfSprite).MechSkill as CSelfSkillMechanism).EventBeforeRealUseSkill =
                        OnBeforeUseSkill;
                m_aPlayer.ModelComponent.EventBodyLoaded += OnBodyLoaded;
            }
            m_aOrigin.EventClearPath += ClearNavAim;
            m_aOrigin.EventRemoveFirstPath += RemoveNavAim;
            m_aOrigin.EventUpdatePathOrigin += UpdateNavTargetAim;
        }
        
        private void OnBeforeUseSkill()
        {
            LeaveRideControl();
        }

        /// <summary>
        /// Removes what the constructor added. If a vehicle is still boarded, the player is taken
        /// off it as a passenger and the player's model is placed at the vehicle model's position
        /// with the vehicle's angles, and only then does the base teardown run.
        /// </summary>
        public override void Destroy()
        {
            m_aPlayer.ModelComponent.EventBodyLoaded -= OnBodyLoaded;
            m_aPlayer.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_RideSpeed,
                OnRideSpeedChange);
            m_aOrigin.EventClearPath -= ClearNavAim;
            m_aOrigin.EventRemoveFirstPath -= RemoveNavAim;
            m_aOrigin.EventUpdatePathOrigin -= UpdateNavTargetAim;
            if (m_aVehicleActor != null)
            {
                var aMount = m_aVehicleActor as CMountSprite;
                if (aMount != null)
                {
                    aMount.RemovePassenger(Player.SpriteId);
                    LeaveVehicle(false, Vector3.zero, aMount.EularAngle);
                }
                else
                {
                    var aCar = m_aVehicleActor as CCarSprite;
                    if (aCar != null)
                    {
                        aCar.RemovePassenger(Player.SpriteId);
                        LeaveVehicle(false, Vector3.zero, aCar.EularAngle);
                    }
                }
            }

            base.Destroy();
        }

        /// <summary>
        /// CorrectionsDir follows this flag. The ChangeMap branch of ApplyControl sets it to false
        /// around TransPositionControl and then sets it to true.
        /// </summary>
        public bool BeOrigin
        {
            get { return m_bOrigin; }
            set
            {
                m_bOrigin = value;
                CorrectionsDir = value;
            }
        }

        /// <summary>
        /// In a car, the player can move only if both the player and the car allow it. On a mount
        /// or on foot, only the player's own check counts.
        /// </summary>
        protected override bool CheckCanMove()
        {
            if (VehicleActor != null && VehicleActor is CCarSprite)
            {
                return m_aPlayer.CheckCanMove() && (m_aVehicleActor as CCarSprite).CheckCanMove();
            }
            else
            {
                return m_aPlayer.CheckCanMove();
            }
        }

        /// <summary>
        /// Sends the stop message only once per movement: m_fLastAngle is -1 after a stop, so a
        /// repeated stop sends nothing, and only the locally controlled player reports it. The
        /// upload tick is zeroed so the next movement syncs at once.
        /// </summary>
        protected override void _StopControl()
        {
            if(m_fLastAngle != -1f)
            {
                m_fLastAngle = -1f;
                if (BeOrigin)
                {
                    m_fUploadTick = 0;
                    SyncStop();
                }
            }

            base._StopControl();
        }

        public CActor VehicleActor
        {
            get { return m_aVehicleActor; }
        }

        public bool LoadStated //是否骑乘拉载完成
        {
            get { return !mRideActor; }//只有加载完成的时候乘客会同步此值
        }
        
        /// <summary>
        /// Common start of any boarding. It sets all three monitor flags so Update can run the
        /// staged load callbacks, stores the vehicle's model and move components, and resets the
        /// player's animator speed. Callers set EventAfterVehicleLoaded right after this call,
        /// before the next Update reads it.
        /// </summary>
        private void UseVehicle(CActor aVehicle)
        {
            Player.ResetAni = false;
            //骑乘挂载模型

            m_bVehicleMonitor = true;

            m_bVehicleBindMonitor = true;
            m_bVehicleBindMonitorInit = true;

            m_aVehicleActor = aVehicle;
            if (aVehicle != null)
            {
                m_aVehicleModel = aVehicle.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent;
                m_aVehicleMove = aVehicle.GetComponet(ComponentType.MoveComponent) as MoveBaseComponent;
            }

            m_aPlayer.ModelComponent.SetCurrentAnimatorSpeed(1f, 0);
        }

        /// <summary>
        /// Ride speed is stored scaled by 100, so a new value of 250 gives the mount a move speed
        /// of 2.5. This applies only while the vehicle is a mount.
        /// </summary>
        private void OnRideSpeedChange(float fOld, float fNew)
        {
            if (m_aVehicleActor is CMountSprite)
            {
                m_aVehicleMove.Speed = fNew / 100;
            }
        }

        public E_DirverType DirverType
        {
            get { return m_eDirverType; }
        }
        /// <summary>
        /// Boards a mount. The mount's speed is the player's ride-speed property divided by 100,
        /// and a player who is not the mount's driver gives up its own move component so that the
        /// mount carries it. If the player's body is already loaded but the mount's body is not,
        /// the mount's avatar is applied.
        /// </summary>
        public void _UseRide(CMountSprite aRide)
        {
            if (aRide == null)
            {
                return;
            }
            UseVehicle(aRide);
            EventAfterVehicleLoaded = OnRideLoaded;
            m_aVehicleMove.Speed = Player.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_RideSpeed] / 100f;
            if (Player.SpriteId != aRide.DirverId)
            {
                SetMoveComponent(null);
            }
            m_eDirverType = E_DirverType.Ride;
            
            SpriteModelComponent sp = null;

            if (null != aRide.GetComponet(ComponentType.SpriteModel))
                sp = aRide.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent;
            
            if (m_aPlayer.ModelComponent.HaveBody && null != sp && !sp.HaveBody)
            {
                aRide.ApplyAvatar();
            }
        }

        /// <summary>
        /// When the player's body finishes loading on a mount that has no body yet, the mount's
        /// avatar is applied and the foot-mark effect is removed. On foot, the foot-mark effect is
        /// added instead. In a car, nothing happens.
        /// </summary>
        void OnBodyLoaded()
        {
            if (null != m_aVehicleActor)
            {
                CMountSprite mount = m_aVehicleActor as CMountSprite;
                if (null != mount)
                {                    
                    if ((m_aVehicleActor.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent).HaveBody == false)
                    {
                        mount.ApplyAvatar();

                        CTools.RemoveFootMarkEffect(m_aPlayer.ModelComponent.Model,m_aPlayer.ModelComponent.Avatar.aFootMarkId);
                    }
                }
            }
            else
            {
                CTools.AddFootMarkEffect(m_aPlayer.ModelComponent.Model, m_aPlayer.ModelComponent.Avatar.aFootMarkId);
            }
        }

        /// <summary>
        /// Records ride data without boarding, so a later SetRideControlState call with a nonzero
        /// state can board using it.
        /// </summary>
        public void SetMountData(int nDirverId,int nMountId,int nPosId)
        {
            m_OrgDirverId = nDirverId;
            m_OrgMountId = nMountId;
            m_OrgPosId = nPosId;
            mRideActor = true;
        }

        /// <summary>
        /// Gets the mount from LogicMount by driver id and mount id. If GetHourse reports it as
        /// own, or the player is its driver, the mount is placed at the player's position and
        /// angles before the player is added as a passenger at nPosId.
        /// </summary>
        private void UseRideControl(int nDirverId, int nMountId, int nPosId)
        {
            m_OrgDirverId = nDirverId;
            m_OrgMountId = nMountId;
            m_OrgPosId = nPosId;
            bool isOwn;
            CMountSprite aRide = m_aPlayer.MoudlePlay.LogicMount.GetHourse(nDirverId, nMountId, out isOwn);
            if (isOwn||nDirverId== Player.SpriteId)
            {
                aRide.SetPosAndAngle(Player.Position, Player.EularAngle);
            }
            aRide.AddPassenger(Player.SpriteId, nPosId);
            _UseRide(aRide);
        }

        /// <summary>
        /// State 0 dismounts. Any other state boards again with the stored ride data, and does
        /// nothing if no mount id was ever stored (m_OrgMountId is 0).
        /// </summary>
        public void SetRideControlState(int state)
        {
            if (state == 0)
            {
                LeaveRideControl();
                return;
            }

            if (m_OrgMountId == 0)
            {
                return;
            }

            UseRideControl(m_OrgDirverId, m_OrgMountId, m_OrgPosId);            
        }


        /// <summary>
        /// Boarding a car always removes the player's move component first. OnCarryLoaded later
        /// gives the car's move component to the player if the player is the driver.
        /// </summary>
        private void UseCarryControl(CActor aCarry)
        {
            UseVehicle(aCarry);
            SetMoveComponent(null);
            EventAfterVehicleLoaded = OnCarryLoaded;
            m_eDirverType = E_DirverType.Carry;
        }

        /// <summary>
        /// 离开座驾
        /// </summary>
        private void LeaveVehicle(bool bSet, Vector3 v3Pos, Vector3 v3EularAngle)
        {
            // Returns early when the player has no model component; in that case the vehicle
            // references below are not cleared either.
            if (Player.ModelComponent == null) return;
            // Detaches the player's model from the vehicle attachment before placing it.
            Player.ModelComponent.RootFitTo(null, true);
            // With bSet false the player lands at the vehicle model's position, otherwise at
            // v3Pos; in both cases the point is snapped to the scene through
            // CEngineTools.GetScenePos.
            if (bSet == false)
            {
                v3Pos = CEngineTools.GetScenePos(m_aVehicleModel.Position, false);
            }
            else
            {
                v3Pos = CEngineTools.GetScenePos(v3Pos, false);
            }
            Player.ModelComponent.Position = v3Pos;
            Player.ModelComponent.EularAngle = v3EularAngle;
            Player.ModelComponent.AnimatorPlay("stand", true); //通知动作线程

            // Gives the player back its own move component.
            SetMoveComponent(m_aPlayer.GetComponet(ComponentType.MoveComponent) as MoveBaseComponent);

            EventAfterVehicleLoaded = null;

            m_bVehicleMonitor = false;

            m_bVehicleBindMonitor = false;
            m_bVehicleBindMonitorInit = false;

            // All vehicle references are cleared together. The other members test m_aVehicleActor
            // for null to tell whether the player is on foot.
            m_aVehicleActor = null;
            m_aVehicleModel = null;
            m_aVehicleMove = null;
            
            Player.BeSelf();

            m_eDirverType = E_DirverType.None;
            m_aPlayer.ModelComponent.RemoveCurAnimatorSpeed();
        }

        private void LeaveRideControl() //离开骑乘是参数都是可有可无，可能出现设置了该值，服务器无通知清0的情况,
        {
            // The driver type is reset even when no vehicle is held.
            m_eDirverType = E_DirverType.None;
            if (m_aVehicleActor != null)
            {
                var aMount = m_aVehicleActor as CMountSprite;
                if (aMount != null)
                {
                    // Only the mount's yaw is kept, so the player stands upright after dismounting
                    // even if the mount was tilted.
                    Vector3 v3EularAngle = aMount.EularAngle;
                    v3EularAngle.x = 0;
                    v3EularAngle.z = 0;
                    // LeaveVehicle runs before RemovePassenger while m_aVehicleModel is still set,
                    // because LeaveVehicle reads the vehicle model's position before clearing it.
                    LeaveVehicle(false, Vector3.zero, v3EularAngle);
                    aMount.RemovePassenger(Player.SpriteId);
                }
                Player.ModelComponent.Model.ClearRideState();
                m_bCheckRide = false;
            }
        }

        private void RemoveFootMarkEff()
        {
            Player.ModelComponent.RemoveFootMarkEffect(Player.ModelComponent.Avatar.aFootMarkId);
        }

        /// <summary>
        /// Removes the effect first so it is not added twice.
        /// </summary>
        private void AddFootMarkEff()
        {
            RemoveFootMarkEff();
            Player.ModelComponent.AddFootMarkEffect(Player.ModelComponent.Avatar.aFootMarkId);
        }

        /// <summary>
        /// Leaves a car and places the player at v3, snapped to the scene.
        /// </summary>
        private void LeaveCarryControl(Vector3 v3) //离开马车是参数也可能不固定
        {
            if (m_aVehicleActor != null)
            {
                var aCar = m_aVehicleActor as CCarSprite;
                if( aCar != null )
                {
                    LeaveVehicle(true, v3, aCar.EularAngle);
                    aCar.RemovePassenger(Player.SpriteId);
                }
            }
        }

        /// <summary>
        /// This overload only removes the player's passenger entry. It does not call LeaveVehicle,
        /// so this controller's vehicle references stay set.
        /// </summary>
        private void LeaveCarryControl() //离开马车是参数也可能不固定
        {
            if (m_aVehicleActor != null)
            {
                var aCar = m_aVehicleActor as CCarSprite;
                if (aCar != null)
                    aCar.RemovePassenger(Player.SpriteId);
            }
        }

        /// <summary>
        /// Runs once both the car body and the player body exist. The player model is attached at
        /// the car attachment chosen for its passenger slot and plays a driver or passenger
        /// animation, and only the driver receives the car's move component.
        /// </summary>
        private void OnCarryLoaded()
        {
            if (Player.ModelComponent == null) return;

            var aCar = m_aVehicleActor as CCarSprite;
            Player.ModelComponent.RootFitTo(m_aVehicleModel.GetAttachment(aCar.GetAttachmentTypeByPassengerSet(Player)), true);
            if (aCar.IsPlayerDriver(Player.SpriteId)) //司机
            {
                // The car template with this id uses a different driver animation clip.
                if (aCar.TemplateData.iId == 42000013)
                {
                    Player.ModelComponent.AnimatorPlay("new02_kaijiqiangsit", true);
                }
                else
                {
                    Player.ModelComponent.AnimatorPlay("kaiche", true);    
                }
                
            }
            else//乘客
            {
                Player.ModelComponent.AnimatorPlay("zuoche", true);
            }

            if (aCar.IsPlayerDriver(Player.SpriteId)) //司机
            {
                SetMoveComponent(m_aVehicleActor.GetComponet(ComponentType.MoveComponent) as MoveBaseComponent);
            }
            else
            {
                SetMoveComponent(null);
            }

            Player.BeSelf();
        }

        /// <summary>
        /// For the driver, the mount is first moved to the player's position and angles and snapped
        /// to the scene.
        /// </summary>
        private void OnRideLoaded()
        {
            if (Player.ModelComponent == null)
                return;
            var aMount = m_aVehicleActor as CMountSprite;
            if (m_OrgDirverId == Player.SpriteId)
            {
                aMount.SetPosAndAngle(Player.Position, Player.EularAngle);

                aMount.Position = CEngineTools.GetScenePos(aMount.Position, false);
            }

//必须写死，采取保护,不采取判断dir==id，改为IsInMulti
            if ((m_aVehicleActor is CMountSprite)&& (m_aVehicleActor is CMountSprite)
                && Player != null
                && Player.MoudlePlay != null
                && Player.MoudlePlay.LogicMount != null
                && Player.ModelComponent != null
                && Player.ModelComponent.Model != null)
            {
                // With a loaded player body, ReplaceRideAnimation is asked to swap in the
                // multi-mount animation set and is given GetOn as its callback. If the body is
                // missing or the swap returns false, GetOn is called directly.
                if (!Player.ModelComponent.HaveBody || !Player.ModelComponent.Model.ReplaceRideAnimation(GetMultiMountHourseType(), GetOn, aMount.HorseAniPerfix))
                {
                    GetOn();
                }
            }
            // The mount model takes the player's render layer.
            m_aVehicleModel.ChangeLayer(Player.ModelComponent.Model.TransRoot.gameObject.layer);
            Player.BeSelf();
            // Only the driver receives the mount's move component, and only once the mount has a
            // body.
            if (null != m_aVehicleModel&& m_aVehicleModel.HaveBody && m_OrgDirverId == Player.SpriteId)
            {
                SetMoveComponent(m_aVehicleMove);
            }
        }

        /// <summary>
        /// Attaches the player's model to the mount attachment for the stored seat position and
        /// plays the riding stand animation. It does nothing when the player model, vehicle model
        /// or vehicle is missing, or when the vehicle is not a mount.
        /// </summary>
        public void GetOn()
        {
            if(this.Player == null || this.Player.ModelComponent == null || m_aVehicleModel == null || m_aVehicleActor == null)
            {
                return;
            }

            CMountSprite theMs = this.m_aVehicleActor as CMountSprite;
            if(theMs != null)
            {
                Player.ModelComponent.RootFitTo(m_aVehicleModel.GetAttachment(theMs.GetAttachByPos(m_OrgPosId,m_aPlayer)), true);
                Player.ModelComponent.AnimatorPlay("drivestand", true);
            }
        }

        //是否在多人坐骑中
        public bool IsInMultiMount
        {
            get
            {
                if(m_aVehicleActor == null)
                {
                    return false;
                }
                else
                {
                    return m_eDirverType == E_DirverType.Ride 
                        && (m_aVehicleActor is CMountSprite)
                        && (m_aVehicleActor as CMountSprite).IsMultiMount;
                }
            }
        }

        //是否是多人坐骑中乘客
        public bool IsMultiMountPassenger
        {
            get
            {
                // Only positions above 1 count, so a player at position 1 on a multi-mount is not
                // a passenger here.
                return IsInMultiMount && m_OrgPosId > 1;
            }
        }

        //获取多人坐骑动作类型
        public int GetMultiMountHourseType()
        {
            // Returns 0 when the vehicle is not a mount or the mount has no MountData; otherwise
            // it returns the animation type for m_OrgPosId.
            CMountSprite theMs = this.m_aVehicleActor as CMountSprite;
            if(theMs == null)
            {
                return 0;
            }
            else
            {
                if(theMs.MountData != null)
                {
                    return theMs.MountData.GetMultiMountAniHourseTypeByPos(m_OrgPosId);
                }
                else
                {
                    return 0;
                }
            }
        }

        //获取多人坐骑RoamHead偏移
        public Vector3 GetMultiMountRoamHeadShift()
        {
            // Uses the same fallbacks as GetMultiMountHourseType, returning Vector3.zero instead
            // of 0.
            CMountSprite theMs = this.m_aVehicleActor as CMountSprite;
            if(theMs == null)
            {
                return Vector3.zero;
            }
            else
            {
                if(theMs.MountData != null)
                {
                    return theMs.MountData.GetMultiMountShiftVectorByPos(m_OrgPosId);
                }
                else
                {
                    return Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Interim binding that Update calls once per boarding, while the vehicle exists but its
        /// body is not loaded yet. The player model is parented to the vehicle's root transform
        /// rather than an attachment, and the move component goes to the vehicle only for its
        /// driver.
        /// </summary>
        private void OnRideOrCarCreated()
        {
            if (Player.ModelComponent == null) return;
   
            if (m_aVehicleModel != null)
            {
                if (m_aVehicleActor is CCarSprite)
                {
                    Player.ModelComponent.RootFitTo(m_aVehicleModel.TransRoot, true);
                    if ((m_aVehicleActor as CCarSprite).IsPlayerDriver(Player.SpriteId))
                    {
                        SetMoveComponent(m_aVehicleMove);
                    }
                    else
                    {
                        SetMoveComponent(null);
                    }
                }
                else if (m_aVehicleActor is CMountSprite)
                {
                    CMountSprite aMount = m_aVehicleActor as CMountSprite;
                    if (m_OrgDirverId == Player.SpriteId)
                    {
                        aMount.SetPosAndAngle(Player.Position, Player.EularAngle);

                        aMount.Position = CEngineTools.GetScenePos(aMount.Position, false);

                        SetMoveComponent(m_aVehicleMove);
                    }
                    else
                    {
                        SetMoveComponent(null);
                    }

                    Player.ModelComponent.RootFitTo(m_aVehicleModel.TransRoot, true);

                    if (Player.ModelComponent.TransRoot != null)
                    {
                        m_aVehicleModel.ChangeLayer(Player.ModelComponent.TransRoot.gameObject.layer);
                    }                    
                }
            }
        }

        /// <summary>
        /// Update calls this once when the vehicle body has loaded but the player body has not. It
        /// runs the full callback for the vehicle type early; EventAfterVehicleLoaded runs again
        /// when the player body arrives.
        /// </summary>
        private void OnRideOrCarLoadedPlayerNotLoad()
        {
            if (Player.ModelComponent == null) return;

            if (m_aVehicleModel != null)
            {
                if (m_aVehicleActor is CCarSprite)
                {
                    OnCarryLoaded();
                }
                else if (m_aVehicleActor is CMountSprite)
                {
                    OnRideLoaded();
                }
            }
        }

        /// <summary>
        /// Returns the vehicle model's position when that model has a body, otherwise the player
        /// model's position.
        /// </summary>
        public Vector3 GetTargetPosition()
        {
            if (m_aVehicleModel != null && m_aVehicleModel.HaveBody)
            {
                return m_aVehicleModel.Position;
            }

            return m_aPlayer.ModelComponent.Position;
        }

        public bool RideActor
        {
            get { return mRideActor; }
        }

        /// <summary>
        /// Handles player-specific controls before or instead of the base roam handling. ChangeMap
        /// and ForcePosition switch _protectedFindPath on for this call if the current auto task
        /// requires protected path finding. bNeedResetFinPathProtected records this so the flag is
        /// switched off at the end, while a flag that was already set is left as it was.
        /// </summary>
        public override void ApplyControl(E_ControlType eControlType, params object[] arrParams)
        {
            bool bNeedResetFinPathProtected = false;

            switch (eControlType)
            {
                case E_ControlType.DriMove:
                    base.ApplyControl(eControlType, arrParams);

                    // After each direct move, the team-follow pause is checked.
                    IsTeamFollowFoPlayerAction();

                    break;

                // LOD changes are ignored and not passed to the base.
                case E_ControlType.LODLevel:
                    break;

                case E_ControlType.ChangeMap:
                    {
                        if (CTaskAutoSystem.Instance.IsCurrentTaskProtectedFindPath() && !_protectedFindPath)
                        {
                            _protectedFindPath = true;
                            bNeedResetFinPathProtected = true;
                        }

                        // Expects one RefValueType<bool>: true marks the start of a map change,
                        // false marks its end.
                        if (null != arrParams && 1 == arrParams.Length)
                        {
                            RefValueType<bool> value = arrParams[0] as RefValueType<bool>;
                            if (value.ToValue())
                            {
                                m_bChangeMapState = true;

                                //换地图终止技能
                                if (m_aPlayer != null && m_aPlayer.MechSkill.BeUsingSkill())
                                    m_aPlayer.MechSkill.StopSkill();

                                StopControl(); //终止控制,为了暂时的保险起见,为了配合之后的传送
                                CancleChangeMapTimer();
                            }
                            else
                            {
                                // The player is moved to the world's enter position only if this
                                // controller recorded the start of the map change, with BeOrigin
                                // off during the move.
                                if(m_bChangeMapState)
                                {
                                    m_bChangeMapState = false;

                                    BeOrigin = false;
                                    TransPositionControl(m_aPlayer.MoudlePlay.World.GetEnterScenePos);
                                    BeOrigin = true;
                                }

                                CGameMaster.Instance.MoudlePlay.LogicAutoFight.RestTheAutoFighting();
                                if (FindPathPara != null)
                                    SetFinPathProtected(false);
                            }
                            // The base receives the same bool wrapper in both cases.
                            base.ApplyControl(E_ControlType.ChangeMap, value);
                        }

                        // Foot marks are removed after a map change while riding.
                        if (mRideActor)
                        {
                            RemoveFootMarkEff();
                        }
                    }
                    break;

                case E_ControlType.UseCarry:
                    if (null != arrParams && 1 == arrParams.Length)
                    {
                        m_aPlayer.MechSkill.StopSkill();
                        UseCarryControl(arrParams[0] as CActor);
                    }
                    break;

                case E_ControlType.UseRide:
                    // Expects three RefValueType<int> values: driver id, mount id and seat
                    // position. Any other count is ignored.
                    if (null != arrParams && 3 == arrParams.Length)
                    {
                        m_aPlayer.MechSkill.StopSkill();
                        mRideActor = true;
                        int nDirverId = (arrParams[0] as RefValueType<int>).ToValue();
                        int nMountId = (arrParams[1] as RefValueType<int>).ToValue();
                        int nPosId = (arrParams[2] as RefValueType<int>).ToValue();
                        UseRideControl(nDirverId, nMountId, nPosId);

                        RemoveFootMarkEff();
                    }

                    break;

                case E_ControlType.LeaveRide:
                    // When not riding, the method returns at once and skips the final reset, which
                    // this case never needs.
                    if (!mRideActor)
                        return;
                    mRideActor = false;
                    LeaveRideControl();

                    AddFootMarkEff();

                    break;

                case E_ControlType.LeaveCarry:
                    // One RefValueType<Vector3> places the player at that position. No arguments
                    // only removes the passenger entry. Other counts do nothing.
                    if (null != arrParams && 1 == arrParams.Length)
                    {
                        Vector3 value = (arrParams[0] as RefValueType<Vector3>).ToValue();
                        LeaveCarryControl(value);
                    }
                    else if (null == arrParams || 0 == arrParams.Length)
                    {
                        LeaveCarryControl();
                    }
                    break;

                case E_ControlType.ForcePosition:
                    {
                        if (CTaskAutoSystem.Instance.IsCurrentTaskProtectedFindPath() && !_protectedFindPath)
                        {
                            _protectedFindPath = true;
                            bNeedResetFinPathProtected = true;
                        }
                        base.ApplyControl(eControlType, arrParams);
                    }
                    break;

                default:
                    base.ApplyControl(eControlType, arrParams);
                    break;
            }

            if (bNeedResetFinPathProtected)
            {
                _protectedFindPath = false;
            }
        }


        public bool ChangeMapState
        {
            get { return m_bChangeMapState; }
        }

        /// <summary>
        /// Sends the stop message with the move component's last angle and its model position
        /// converted to server coordinates. The scene's x and z become the message's x and y.
        /// Nothing is sent without a move component or its sprite model.
        /// </summary>
        private void SyncStop()
        {
            if(moveStopMsg == null)
            {
                moveStopMsg = new CDirMoveStopMsg582();
                moveStopMsg.targetPos = new Vector2Msg();
            }
            
            if (MoveComponent != null)
            {
                moveStopMsg.dir = MoveComponent.LastAngle;
                if (MoveComponent.SpriteModelComp != null)
                {
                    MapConfig.Instance.ToServer(MoveComponent.SpriteModelComp.Position, ref vTemPos);
                    moveStopMsg.targetPos.x = vTemPos.x;
                    moveStopMsg.targetPos.y = vTemPos.z;
                    ATPackage.Instance.SendToServer(moveStopMsg, CGameMaster.Instance.NetGame, null);
                }
            }
        }

        /// <summary>
        /// Compares two angles in degrees on a circle and treats them as equal when they are less
        /// than one degree apart. For example, 359.5 and 0.2 differ by 359.3, which wraps to 0.7,
        /// so they are equal. Any value below 0 or above 360, such as the -1 "no angle" marker,
        /// never compares equal.
        /// </summary>
        private bool IsEqual(float f1, float f2)
        {
            if (f1 < 0 || f2 < 0) return false;
            if (f1 > 360 || f2 > 360) return false;
            float f = Mathf.Abs(f1 - f2);
            f = Mathf.Min(360 - f, f);
            if (f < 1) return true;
            return false;
        }

        /// <summary>
        /// Runs the direction upload first, then the staged vehicle-load checks, then the base
        /// update, then the team-follow resume.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            m_fUploadTick -= fDeltaTime;

            if (Move && BeOrigin && MoveComponent != null)
            {
                if (m_fUploadTick <= 0)
                {
                    // After the cooldown, a direction is sent if it moved one degree or more from
                    // the last sent value or a change was flagged during the cooldown.
                    // m_fLastAngle is updated even when the new angle is -1; in that case nothing
                    // is sent and the cooldown is not restarted.
                    if (!IsEqual(MoveComponent.LastAngle, m_fLastAngle) || m_bUploadDircet)
                    {
                        m_bUploadDircet = false;
                        m_fLastAngle = MoveComponent.LastAngle;
                        if (m_fLastAngle != -1)
                        {
                            if (moveSyncMsg == null)
                            {
                                moveSyncMsg = new CDirMoveSynMsg580();
                                moveSyncMsg.basePos = new Vector2Msg();
                            }

                            moveSyncMsg.dir = m_fLastAngle;
                            MapConfig.Instance.ToServer(MoveComponent.SpriteModelComp.Position, ref vTemPos);
                            moveSyncMsg.basePos.x = vTemPos.x;
                            moveSyncMsg.basePos.y = vTemPos.z;
                            ATPackage.Instance.SendToServer(moveSyncMsg, CGameMaster.Instance.NetGame, null);

                            m_fUploadTick = const_fUploadTick;
                        }
                    }
                }
                else
                {
                    // During the cooldown, a change is only flagged, so that it is sent when the
                    // tick runs out.
                    if (!IsEqual(MoveComponent.LastAngle, m_fLastAngle))
                    {
                        if (MoveComponent.LastAngle != -1)
                        {
                            m_bUploadDircet = true;
                        }
                    }
                }
            }

            if (m_bVehicleMonitor && m_aVehicleModel != null && (Player.ModelComponent != null)) //骑乘者跟坐骑需同时拉载完成
            {
                // Three stages by load state. Both bodies loaded: the stored callback runs once
                // and monitoring ends. Only the vehicle body loaded: the early full callback runs
                // once. Vehicle body not loaded: the interim root binding runs once. For example,
                // if the vehicle body loads first, OnRideOrCarLoadedPlayerNotLoad runs, and
                // EventAfterVehicleLoaded still runs later when the player body loads.
                if (m_aVehicleModel.HaveBody && Player.ModelComponent.HaveBody)
                {
                    EventAfterVehicleLoaded();

                    m_bVehicleMonitor = false;
                }
                else if (m_aVehicleModel.HaveBody)
                {
                    if (m_bVehicleBindMonitor)
                    {
                        OnRideOrCarLoadedPlayerNotLoad();
                        m_bVehicleBindMonitor = false;
                    }
                }
                else
                {
                    if (m_bVehicleBindMonitor && m_bVehicleBindMonitorInit)
                    {
                        OnRideOrCarCreated();
                        m_bVehicleBindMonitorInit = false;
                    }
                }
            }
            
            base.Update(fDeltaTime);

            TeamFollowFoPlayerAction();
        }
        
        /// <summary>
        /// Only the local player with a CSelfSkillMechanism advances to the next section. If a
        /// skill is in use, the skill and its series are broken off first and the next section
        /// starts from that callback; otherwise it starts at once.
        /// </summary>
        protected override void MoveNextSection(FindPathHelper findpath)
        {
            if (Player.BeSelf())
            {
                if (Player.MechSkill is CSelfSkillMechanism)
                {
                    var skillMechanism = Player.MechSkill as CSelfSkillMechanism;
                    if (skillMechanism.BeUsingSkill())
                    {
                        skillMechanism.BreakUpSkillAndSeries(() =>
                        {
                            base.MoveNextSection(findpath);
                            return true;
                        });
                        return;
                    }
                    else
                    {
                        base.MoveNextSection(findpath);
                    }
                }
            }
        }

        /// <summary>
        /// A section whose first element is an AStarNodeObject must be a transform organ. Path
        /// protection is switched on, the organ is triggered, and an async task waits for the
        /// operation to end. The path is cancelled if triggering fails or the node is any other
        /// kind. Sections with other element types go to the base.
        /// </summary>
        protected override void MoveOneSection(FindPathHelper findpath)
        {
            AStarNodeObject startNextNode = findpath.SectionList[0] as AStarNodeObject;
            if (null != startNextNode)
            {
                if (startNextNode.Type == E_AStarNodeObjectType.Transform)
                {
                    AStarNodeTransformOrganObject transformNode = startNextNode as AStarNodeTransformOrganObject;
                    if (null != transformNode)
                    {
                        SetFinPathProtected(true, findpath);

                        if (!transformNode.Organ.TriggerOrgan())
                        {
                            SetFinPathProtected(false, findpath);

                            findpath.Cancle();
                            return;
                        }
                        var task = new CAsyncTask(m_aPlayer.SpriteId, 216,
                            new DelegateTaskFinish(OnOprateTransformEnd), new DelegateTaskCancle(OnCancleTransform), findpath);
                        // The path is passed to the task as its parameter, and the task id is
                        // recorded on the path as its sub key.
                        findpath.SetSubKey(task.Id);
                    }
                    else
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
                base.MoveOneSection(findpath);
            }
        }

        /// <summary>
        /// When the player has no move component, rides a mount, and the mount's driver is not in
        /// the world, the mount model is moved to the same scene-snapped position as the player.
        /// </summary>
        protected override void TransPositionControl(Vector3 lhs)
        {
            if(MoveComponent == null && VehicleActor != null && VehicleActor is CMountSprite)
            {
                var aMount = VehicleActor as CMountSprite;
                if(CGameMaster.Instance.MoudlePlay.World.GetSprite(aMount.DirverId) == null
                    && m_aVehicleModel != null)
                {
                    m_aVehicleModel.Position = CEngineTools.GetScenePos(lhs, true);
                }
            }

            base.TransPositionControl(lhs);
        }

        /// <summary>
        /// Follows the same rule as TransPositionControl and also sets the mount model's yaw to
        /// rhs.
        /// </summary>
        protected override void ForcePositionControl(Vector3 lhs, float rhs)
        {
            if(MoveComponent == null && VehicleActor != null && VehicleActor is CMountSprite)
            {
                var aMount = VehicleActor as CMountSprite;
                if(CGameMaster.Instance.MoudlePlay.World.GetSprite(aMount.DirverId) == null
                   && m_aVehicleModel != null)
                {
                    m_aVehicleModel.Position = CEngineTools.GetScenePos(lhs, true);
                    m_aVehicleModel.EularAngle = new Vector3(0.0f, rhs, 0.0f);
                }
                
            }

            base.ForcePositionControl(lhs, rhs);
        }

        /// <summary>
        /// A cancelled organ operation only lifts path protection; the path itself is not cancelled
        /// here.
        /// </summary>
        private void OnCancleTransform(CAsyncTask task)
        {
            FindPathHelper findpath = GetFindPathParaSafe(task);
            SetFinPathProtected(false, findpath);
            
        }


        /// <summary>
        /// Protection is lifted first. A true bool result then continues with the next section, and
        /// any other result cancels the path.
        /// </summary>
        private void OnOprateTransformEnd(CAsyncTask task, Delegram par)
        {            
            FindPathHelper findpath = GetFindPathParaSafe(task);
            SetFinPathProtected(false, findpath);

            if (par.ValuePara is bool && (bool) par.ValuePara == true)
            {
                MoveNextSection(findpath);
            }
            else
            {
                findpath.Cancle();
            }
        }



        /// <summary>
        /// Collects the remaining navigation points: the origin's path, followed by every
        /// List&lt;Vector3&gt; section of the current section list. Sections of other types are
        /// skipped.
        /// </summary>
        public List<Vector3> GetNavDirectionsAim()
        {
            List<Vector3> ltVec = new List<Vector3>();

            ltVec.AddRange(m_aOrigin.LtPath);
            if (null != CurrSectionList)
            {
                List<Vector3> ltPaths = null;
                for (int i = 0; i < CurrSectionList.Count; i++)
                {
                    ltPaths = CurrSectionList[i] as List<Vector3>;
                    if (ltPaths != null)
                    {
                        ltVec.AddRange(ltPaths);
                    }
                }
            }

            return ltVec;
        }

        /// <summary>
        /// Clearing the path notifies listeners only while the player is in the finding-path state.
        /// </summary>
        protected void ClearNavAim()
        {
            if (Player.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                UpdateNavTargetAim(false);
        }

        /// <summary>
        /// Overload with no parameters, subscribed as the handler for the origin's path-update
        /// event.
        /// </summary>
        private void UpdateNavTargetAim()
        {
            UpdateNavTargetAim(true);
        }

        protected void UpdateNavTargetAim(bool IsUpdate = true)
        {
            if (EventUpdateNavTargetAim != null)
            {
                EventUpdateNavTargetAim(IsUpdate);
            }
        }

        /// <summary>
        /// When the first path point is removed, the origin's current aim is passed to listeners.
        /// </summary>
        protected void RemoveNavAim()
        {
            if (EventRemoverNavTargetAim != null)
            {
                EventRemoverNavTargetAim(m_aOrigin.GetCurAim());
            }
        }

        //teamfollow
        private void IsTeamFollowFoPlayerAction()
        {
            if (!m_aPlayer.BeSelf()) return;

            if (m_aPlayer.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow))
            {
                if (m_aPlayer.MoudlePlay.TeamLogic.HaveTeam)
                {
                    m_aPlayer.MoudlePlay.TeamLogic.SetUpFollowPlayControl(true);
                }
                m_bPlayerTeamFollowAction    = true;
                m_nPlayerTeamFollowActionTime = CTools.TickCount() + const_nPlayerTeamFollowActionMaxTime;
            }
            else if (m_aPlayer.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_DartCarFollow))
            {
                m_aPlayer.MoudlePlay.FollowLogic.SetUpFollowPlayControl(m_aPlayer, true);
                m_bPlayerTeamFollowAction = true;
                m_nPlayerTeamFollowActionTime = CTools.TickCount() + const_nPlayerTeamFollowActionMaxTime;
            }
            else if (m_bPlayerTeamFollowAction)
            {
                m_bPlayerTeamFollowAction    = false;
            }
        }

        /// <summary>
        /// Once the resume tick has passed, listeners are told to resume, and both the team follow
        /// logic and the other follow logic are released, whichever of them was paused.
        /// </summary>
        private void TeamFollowFoPlayerAction()
        {
            if (!m_aPlayer.BeSelf() || !m_bPlayerTeamFollowAction || m_nPlayerTeamFollowActionTime > CTools.TickCount()) return;

            if (EventResumeTeamFollow != null)
            {
                EventResumeTeamFollow();
            }

            m_bPlayerTeamFollowAction     = false;
            m_aPlayer.MoudlePlay.TeamLogic.SetUpFollowPlayControl(false);
            m_aPlayer.MoudlePlay.FollowLogic.SetUpFollowPlayControl(m_aPlayer, false);
        }
    }    
}
