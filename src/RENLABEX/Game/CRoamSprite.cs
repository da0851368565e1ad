/*
 * Adds movement, status-driven stops, scripted rope-climb and sling sequences, and a damage flash
 * to CSprite. Create registers callbacks for fight-property changes (speed, cant move, fear,
 * chaos, cant use job skill) and for the small-shift secondary state, and Destroy removes the same
 * set. The control values those callbacks store gate CheckCanMove and force the Controller to
 * stop. Climb and sling each take an info object whose fStageTime is the time already elapsed in
 * the whole sequence; the status handler jumps to the matching stage, and each stage starts a
 * timed move whose finish callback starts the next one, advancing fStageTime to the boundary just
 * scheduled. The white flash runs a per-frame timer that ramps a shader value up, holds it, then
 * ramps it down.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;
using static PublicConst;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    //--------------------------------CRoamSprite--------------------------------//
    public class CRoamSprite : CSprite
    {
        /// <summary>
        /// Drives movement, stopping and position. MoveTo, MovePath, Stop, Dead, OnStartSmallFollow
        /// and OnSlingStatus read it without a null check, so it must be set before they run; the
        /// control callbacks skip it when null.
        /// </summary>
        public CRoamController Controller;

        /// <summary>
        /// Built lazily on first get: the local player sprite gets a CSelfSkillMechanism and any
        /// other sprite a plain CSkillMechanism. SkillAutoNext is true only for the local player.
        /// The setter stores the value without that setup, and assigning null makes the next get
        /// build a new one.
        /// </summary>
        public CSkillMechanism MechSkill
        {
            get
            {
                if(m_mechSkill == null)
                {
                    if(this.SpriteType == ESpriteType.PlayerSelf)
                        m_mechSkill = new CSelfSkillMechanism(this.m_iMoudlePlay, this);
                    else
                        m_mechSkill = new CSkillMechanism(this.m_iMoudlePlay, this);

                    m_mechSkill.SkillAutoNext = BeSelf();
                }

                return m_mechSkill;
            }
            set 
            {
                m_mechSkill = value;
            }
        }
        /// <summary>
        /// Returns the stored list reference itself, so changes made through it affect this sprite.
        /// </summary>
        public List<string> TitleName
        {
            get { return strTitleName; }
            set { strTitleName = value; }
        }

        /// <summary>
        /// Starts at -1 from the field initializer until a camp is assigned.
        /// </summary>
        public int Camp
        {
            get { return m_nCamp; }
            set { m_nCamp = value; }
        }
        public int PkState
        {
            get { return m_pkState; }
            set { m_pkState = value; }
        }
        public int TempFightingState
        {
            get { return m_TempFightingState; }
            set { m_TempFightingState = value; }
        }

        #region 控制相关属性
        /// <summary>
        /// CantMove, Fear and Chaos hold the latest values pushed by the matching property
        /// callbacks. Any value above zero makes CheckCanMove return false.
        /// </summary>
        public float CantMove
        {
            get { return m_fCantMove; }
            set { m_fCantMove = value; }
        }
        public float Fear
        {
            get { return m_fFear; }
            set { m_fFear = value; }
        }
        public float Chaos
        {
            get { return m_fChaos; }
            set { m_fChaos = value; }
        }
        /// <summary>
        /// Read-only here; only the protected backing field can change it.
        /// </summary>
        public bool IgnoreSkillForceStop
        {
            get { return m_bIgnoreSkillForceStop; }
        }
        #endregion

        public int IconFloorId
        {
            get { return m_nIconFloorId; }
            set { m_nIconFloorId = value; }
        }

        public string IconMarkName
        {
            get { return m_strIconMarkName; }
            set { m_strIconMarkName = value; }
        }
        public string UnionName
        {
            get { return m_strUnionName; }
            set { m_strUnionName = value; }
        }

        public int TurnJobTittleId
        {
            get { return m_nTurnJobTittleId; }
            set { m_nTurnJobTittleId = value; }
        }

        public int TitleId
        {
            get { return m_nTitleId; }
            set { m_nTitleId = value; }
        }
        /// <summary>
        /// Null until Create has run.
        /// </summary>
        public MoveBaseComponent MoveComponent
        {
            get { return m_aMove; }
        }

        private int m_nCamp = -1;
        private int m_pkState;
        private int m_TempFightingState;
        private float m_fCantMove;
        private float m_fFear;
        private float m_fChaos;

        #region 控制相关属性变量
        protected bool m_bIgnoreSkillForceStop;
        #endregion

        private int m_nIconFloorId;
        private string m_strUnionName;
        private int m_nTitleId;
        private int m_nTurnJobTittleId;
        private List<string> strTitleName;
        private CSkillMechanism m_mechSkill;

        //
        // <Summary>
        //  角色icon上的图标
        // </Summary>
        private string m_strIconMarkName = "";

        /// <summary>
        /// Created in Create and registered as a component; OnSpeedChange writes its Speed.
        /// </summary>
        protected MoveBaseComponent m_aMove;

        //Speel相关
        protected CSpeelInfo m_speelInfo;

        //Sling相关
        protected CSlingInfo m_aSlingInfo;
        //Move相关
        protected List<Vector3> m_ltAim = new List<Vector3>();

        /// <summary>
        /// Host key for the small-shift timers, so TimeCallBack.StopAllSelf can cancel all of them
        /// at once, both on a new shift and in Destroy.
        /// </summary>
        private object _smallShiftTimer = new object();
        /// <summary>
        /// Sling path endpoints. OnSlingStatus sets them with a fixed 3.3 vertical offset, and
        /// StartsSlingAlignment recomputes them from the slide mount's height when that attachment
        /// exists.
        /// </summary>
        private Vector3 SlingStartPosition = Vector3.zero;
        private Vector3 SlingEndPosition = Vector3.zero;
        /// <summary>
        /// Holds the small-shift start position. It is passed to the timer as the "from" value and
        /// read back through ToValue on every tick.
        /// </summary>
        private RefValueType<Vector3> m_refVector = new RefValueType<Vector3>();

        /// <summary>
        /// Latest climb move action; each climb stage overwrites it.
        /// </summary>
        protected ActionSpritePositionFromTo m_aAction;
        /// <summary>
        /// arrayAnims and m_refAnim are reused by every MoveTo call, so each call overwrites the
        /// target the previous one wrote.
        /// </summary>
        private object[] arrayAnims = new object[1];
        private RefValueType<Vector3> m_refAnim = new RefValueType<Vector3>();

        /// <summary>
        /// One-element parameter array reused by every MovePath call.
        /// </summary>
        private object[] arrayParam = new object[1];
        /// <summary>
        /// Host key for the sling preparation timer started in StartSling.
        /// </summary>
        protected object m_objSling = new object();

        private Transform m_Slide;         //滑板

        /// <summary>
        /// Non-null while a damage flash is running; ShowDeamageWhite uses it to ignore new
        /// requests until the current flash ends.
        /// </summary>
        private TimeCallBack.CCallBackInfo m_aDeamageWhiteCallbackInfo;
        /// <summary>
        /// Host key for the flash timer; _ShowDeamageWhite stops every timer on it when the model
        /// is missing.
        /// </summary>
        private object m_aDeamageWhiteHost = new object();
        /// <summary>
        /// Full flash length (ramp-in + hold + ramp-out); OnDemageWgiteFinish subtracts the
        /// remaining time from it to get the elapsed time.
        /// </summary>
        private float m_fWhiteTime;

         //--------------------------------CRoamSprite--------------------------------//
        public CRoamSprite(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
        }

        /// <summary>
        /// Runs base.Create first, then registers the callbacks that Destroy removes one for one.
        /// It adds a touch collider only for sprites that are not the local player. Last, it builds
        /// the movement component, whose speed is the speed property divided by 100. OnSpeedChange
        /// writes m_aMove, so it relies on this method having finished.
        /// </summary>
        public override void Create(int nSpriteId)
        {
            base.Create(nSpriteId);

            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallShift, OnStartSmallFollow, null);
            
            MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Speed, OnSpeedChange);
            MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CantMove, OnCantMove);
            MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Fear, OnFear);
            MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Chaos, OnChaos);
            MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CantUseJobSkill, OnCantUseJob);

            if(!BeSelf())
            {
                //添加点击碰撞框（对应类型为NPC和怪物的玩家有单独的省略这一部分）
                ModelComponent.CreateDynamicCollider(1000,E_Layer.Layer_Touch, new float[]{50.0f,100.0f});
            }

            m_aMove = new MoveBaseComponent(this);
            // Example: a speed property of 350 gives a movement speed of 3.5.
            m_aMove.Speed = MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Speed] / 100.0f;
            AddComponent(m_aMove);
        }

        /// <summary>
        /// Ignores both arguments and re-reads the property, so the result is always the current
        /// property value divided by 100.
        /// </summary>
        private void OnSpeedChange(float fOld, float fNew)
        {
            m_aMove.Speed = MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Speed] / 100.0f;
        }
        /// <summary>
        /// 改变不能移动状态
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        private void OnCantMove(float fOld, float fNew)
        {
            // Only a positive value forces a stop. When the value drops back to zero, nothing
            // restarts movement.
            CantMove = fNew;
            if(CantMove > 0 && Controller != null)
            {
                Controller.ApplyControl(CControllerBase.E_ControlType.Stop);
            }
        }
        /// <summary>
        /// 改变恐惧状态
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        private void OnFear(float fOld, float fNew)
        {
            // Unlike cant move, fear also stops the current skill. MechSkill creates a skill
            // mechanism here if none exists yet.
            Fear = fNew;
            if(Fear > 0 && Controller != null)
            {
                Controller.ApplyControl(CControllerBase.E_ControlType.Stop);

                MechSkill.StopSkill();
            }
        }
        /// <summary>
        /// 改变紊乱状态
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        private void OnChaos(float fOld, float fNew)
        {
            // Same handling as fear: store the value, and when it is positive and a Controller
            // exists, stop movement and the skill.
            Chaos = fNew;
            if(Chaos > 0 && Controller != null)
            {
                Controller.ApplyControl(CControllerBase.E_ControlType.Stop);

                MechSkill.StopSkill();
            }
        }
        /// <summary>
        /// 禁用职业技能
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        private void OnCantUseJob(float fOld, float fNew)
        {
            // The comparison is exact, so only a new value of 1 stops the skill. Other values,
            // including clearing back to 0, do nothing here.
            if(fNew == 1)
            {
                MechSkill.StopSkill();
            }
        }
        protected override void OnBodyLoaded()
        {
            // After the body loads, the flash shader value is reset to 0 so the new model starts
            // without a flash.
            base.OnBodyLoaded();

            this._ShowDeamageWhite(0);
        }

        /// <summary>
        /// Clears the three control values, stops a running flash and resets its shader value, then
        /// removes every callback that Create registered, using the same arguments. It also cancels
        /// the small-shift timers. base.Destroy runs last, after all of this cleanup.
        /// </summary>
        public override void Destroy()
        {
            Fear = 0;
            Chaos = 0;
            CantMove = 0;
            if(m_aDeamageWhiteCallbackInfo != null)
            {
                TimeCallBack.Stop(m_aDeamageWhiteCallbackInfo);
                m_aDeamageWhiteCallbackInfo = null;
            }
            this._ShowDeamageWhite(0);

            MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallShift, OnStartSmallFollow, null);

            MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Speed, OnSpeedChange);
            MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CantMove, OnCantMove);
            MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Fear, OnFear);
            MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Chaos, OnChaos);
            MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CantUseJobSkill, OnCantUseJob);

            TimeCallBack.StopAllSelf(_smallShiftTimer);

            base.Destroy();
        }

        public override void Update(float fDeltaTime, int _UpdateType)
        {
            base.Update(fDeltaTime, _UpdateType);
            // Uses the field rather than the MechSkill property, so updating never creates a skill
            // mechanism; one created lazily elsewhere starts updating from the next frame.
            if(m_mechSkill != null)
            {
                m_mechSkill.Update(fDeltaTime);
            }
        }

        public override void Dead(int nHurtId = 0)
        {
            // After the base death handling, movement is stopped through the Controller and any
            // skill is stopped, creating the mechanism if needed.
            base.Dead(nHurtId);

            Stop();

            MechSkill.StopSkill();
        }

        /// <summary>
        /// Expects param[0] as a boxed float duration, param[1] as the target position, and
        /// optionally param[2] as an animation name. With fewer than two entries nothing happens.
        /// Earlier small-shift timers are cancelled first, so a new shift replaces one in progress.
        /// </summary>
        private void OnStartSmallFollow(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            if(param == null || param.Length < 2)
                return;

            // Clears timers keyed on _smallShiftTimer, which the timer below is registered with.
            TimeCallBack.StopAllSelf(_smallShiftTimer);
            // This unboxing cast needs an actual float; a boxed int or double throws
            // InvalidCastException.
            float fTime = (float)param[0];
            if(param.Length >= 3 && param[2] != null)
            {
                string strAniName = param[2].ToString();
                if(!string.IsNullOrEmpty(strAniName))
                {
                    ModelComponent.AnimatorPlay(strAniName);
                }
            }
            // The start is the Controller's current position, captured once when the shift begins.
            m_refVector.Assign(Controller.Position);
            TimeCallBack.BeginValueFromToForFactorNoCalculateCallBack(_smallShiftTimer, fTime, m_refVector, param[1], OnFollowPostionUpdate);
        }

        /// <summary>
        /// Called by the timer with a progress factor. The factor is clamped at 1 and the position
        /// is linearly interpolated from start to end. When the factor reaches 1, the small-shift
        /// state is left, which ends the shift.
        /// </summary>
        private void OnFollowPostionUpdate(object iTarget, object objFrom, object objTo, float fFactor)
        {
            Vector3 start = ((RefValueType<Vector3>)objFrom).ToValue();
            Vector3 end = (Vector3)objTo;
            if (fFactor >= 1)
            {
                fFactor = 1;
            }

            // Example: start (0,0,0), end (10,0,0) and factor 0.25 give (2.5,0,0). A negative
            // factor is not clamped.
            Vector3 mid = start * (1.0f - fFactor) + end * fFactor;

            // The blended point goes through CEngineTools.GetScenePos before it is applied to the
            // Controller.
            this.Controller.Position = CEngineTools.GetScenePos(mid);
            if (fFactor >= 1)
            {
                this.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallShift);
            }
        }


        //--------------------------------CRoamSprite--------------------------------//
        public override bool CanSelect()
        {
            // CanSelect, CanBeAttackWhite and Size give fixed defaults here (false, false and 0),
            // which derived sprites can override.
            return false;
        }
        public virtual bool CanBeAttackWhite()
        {
            return false;
        }
        public virtual float Size()
        {
            return 0.0f;
        }

        /// <summary>
        /// Checks in order: uncontrollable status, then any positive cant-move, fear or chaos
        /// value, then skill use. While a skill is in use, the local player may move only if the
        /// skill allows movement or can be broken off. Any other sprite has its skill stopped as a
        /// side effect and may move, so calling this method can end an NPC's skill.
        /// </summary>
        public virtual bool CheckCanMove()
        {
            if(MechStatus.IsInUnControllableState())
            {
                return false;
            }
            if(CantMove > 0 || Fear > 0 || Chaos > 0)
            {
                return false;
            }
            if(MechSkill.BeUsingSkill())
            {
                if(BeSelf())
                {
                    if(MechSkill.BeSkillCanMove())
                    {
                        return true;
                    }
                    if(MechSkill.SkillCanBreakUp())
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    MechSkill.StopSkill();
                    return true;
                }  
            }
            return true;
        }

        /// <summary>
        /// Wraps the target in the reused ref holder inside a one-element array and sends a Move
        /// control.
        /// </summary>
        public void MoveTo(Vector3 v3Aim)
        {
            m_refAnim.Assign(v3Aim);
            arrayAnims[0] = m_refAnim;
            Controller.ApplyControl(CControllerBase.E_ControlType.Move, arrayAnims);
        }

        /// <summary>
        /// Sends the list reference itself as the only Move parameter; later edits to the list are
        /// visible to whoever holds it.
        /// </summary>
        public void MovePath(List<Vector3> ltPath)
        {
            arrayParam[0] = ltPath;
            Controller.ApplyControl(CControllerBase.E_ControlType.Move, arrayParam);
        }

        public void Stop()
        {
            Controller.ApplyControl(CControllerBase.E_ControlType.Stop);
        }

        //--------------------------------CRoamSpriteSpeel--------------------------------//
        //
        // <Summary>
        //  爬绳结束
        // </Summary>
        private void ClimbingEnd()
        {
            // Plays the end animation and waits the time left until the end of the end stage,
            // (enter + prepare + climb + end) − fStageTime. The timer then sets fStageTime to that
            // boundary, starts the exit move, and fires EventSpeelEnd once, clearing it. Example:
            // when reached from ClimbingDownFinish, fStageTime is at the climb boundary, so the
            // wait equals fEndTime.
            if(m_speelInfo == null)
                return;
            if(ModelComponent == null)
                return;
            ModelComponent.AnimatorPlay(m_speelInfo.strEndAniName, true);

            TimeCallBack.DelegateNormalCallBack aCallback = delegate(object iTarget)
            {
                m_speelInfo.fStageTime = m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime + m_speelInfo.fEndTime;
                ClimbPassCollisonEnd();

                // ClimbPassCollisonEnd's finish callback fires and clears the same event, so
                // whichever runs first consumes it.
                if(MoudlePlay.LogicScript.EventSpeelEnd != null)
                {
                    MoudlePlay.LogicScript.EventSpeelEnd();
                    MoudlePlay.LogicScript.EventSpeelEnd = null;
                }
            };

            TimeCallBack.BeginForNormalCallBack(this, 
                m_speelInfo.fEnterCollisonTime + m_speelInfo.fSpeelTime + m_speelInfo.fPrepareTime + m_speelInfo.fEndTime - m_speelInfo.fStageTime, 
                aCallback, TimeCallBack.E_Style.E_Style_Once);
        }
        /// <summary>
        /// Dispatches on fStageTime against the sequence boundaries A = enter, B = A + prepare, C =
        /// B + climb, D = C + end. If t ≤ A it runs ClimbPassCollisonStart; if A &lt; t ≤ B,
        /// StartClimb; if B &lt; t ≤ C, ClimbingDown or ClimbingUp; if C &lt; t ≤ D, ClimbingEnd;
        /// otherwise ClimbPassCollisonEnd. The comparisons are strict, so a time exactly on a
        /// boundary picks the earlier stage. Example: enter 1, prepare 0.5, climb 3, end 1 gives
        /// A=1, B=1.5, C=4.5, D=5.5, and t=2 starts the climbing stage.
        /// </summary>
        protected void OnSpeelStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            if(eSecondState == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel)
            {
                if(param.Length < 1)
                    return;
                // A param[0] of another type throws InvalidCastException here.
                CSpeelInfo aSpeelInfo = (CSpeelInfo)param[0];
                if(aSpeelInfo == null)
                    return;
                m_speelInfo = aSpeelInfo;
                if(aSpeelInfo.fStageTime > aSpeelInfo.fEnterCollisonTime)
                {
                    if(aSpeelInfo.fStageTime > aSpeelInfo.fEnterCollisonTime + aSpeelInfo.fPrepareTime)
                    {
                        if(aSpeelInfo.fStageTime > aSpeelInfo.fEnterCollisonTime + aSpeelInfo.fPrepareTime + aSpeelInfo.fSpeelTime)
                        {
                            if(aSpeelInfo.fStageTime > aSpeelInfo.fEnterCollisonTime + aSpeelInfo.fPrepareTime + aSpeelInfo.fSpeelTime + aSpeelInfo.fEndTime)
                            {
                                ClimbPassCollisonEnd();
                            }
                            else
                            {
                                ClimbingEnd();
                            }
                        }
                        else
                        {
                            // Only E_SpeelType.Down takes the downward path; Up and None both
                            // climb up.
                            if(m_speelInfo.eSpeelType == CSpeelInfo.E_SpeelType.Down)
                            {
                                ClimbingDown(this);
                            }
                            else
                            {
                                ClimbingUp();
                            }
                        }
                    }
                    else
                    {
                        StartClimb(this);
                    }
                }
                else
                {
                    ClimbPassCollisonStart();
                }
            }
        }

        //
        // <Summary>
        //  开始爬绳
        // </Summary>
        private void StartClimb(object aTarget)
        {
            // Its signature fits an action-finish callback, so ClimbPassCollisonStart chains into
            // it. It snaps to the climb start, faces the climb end and then starts the down or up
            // preparation.
            if(m_speelInfo == null)
                return; 
            Position = m_speelInfo.v3StartClimb;
            LookAt(m_speelInfo.v3ClimbEnd);
            if(m_speelInfo.eSpeelType == CSpeelInfo.E_SpeelType.Down)
            {
                StartClimbDown();
            }
            else
            {
                StartClimbUp();
            }
        }

        //
        // <Summary>
        //  穿越碰撞体
        // </Summary>
        private void ClimbPassCollisonStart()
        {
            // Vector3.Lerp clamps the factor, so the sprite is placed between the entry point and
            // the climb start in proportion t / enter time. Example: t = 0.25 with enter time 1
            // places it 25% of the way and leaves a 0.75 s move. fStageTime is advanced to A only
            // after the move is scheduled, because the duration uses the old value.
            Position = Vector3.Lerp(m_speelInfo.v3EnterCollison, m_speelInfo.v3StartClimb, m_speelInfo.fStageTime / m_speelInfo.fEnterCollisonTime);
            EularAngle = Vector3.zero;
            LookAt(m_speelInfo.v3ClimbEnd);
            ModelComponent.AnimatorSetFloat("Speed", 2.0f);

            m_aAction = ActionSpritePositionFromTo.Begin(this, 
                m_speelInfo.fEnterCollisonTime - m_speelInfo.fStageTime, 
                this.Position, m_speelInfo.v3StartClimb, 0.0f, ActionEngine.Method.Linear, StartClimb, ActionEngine.Style.Once);
            m_speelInfo.fStageTime = m_speelInfo.fEnterCollisonTime;
        }
        /// <summary>
        /// Places the sprite partway along the exit path by (t − D) / exit time, then moves it to
        /// the exit point over the time left until D + exit. Example: D = 5.5, exit 1 and t = 6
        /// place it halfway with 0.5 s left; when called with t exactly D it starts at the climb
        /// end and takes the full exit time. The finish callback leaves the climb and
        /// organ-operating states, clears m_speelInfo and fires EventSpeelEnd once.
        /// </summary>
        private void ClimbPassCollisonEnd()
        {
            float fTime = m_speelInfo.fStageTime - (m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime + m_speelInfo.fEndTime);
            Position = Vector3.Lerp(m_speelInfo.v3ClimbEnd, m_speelInfo.v3ExitCollsion, (fTime / m_speelInfo.fExitCollison));
            LookAt(m_speelInfo.v3ExitCollsion);
            ModelComponent.AnimatorPlay("stand", true);
            ModelComponent.Model.AnimatorSetFloat("Speed", 2.0f);

            ActionBase.ActionFinishGameObjectCallBackDelegate aCallBack=delegate(GameObject aGo)
                {
                    MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel);
                ModelComponent.AnimatorPlay("stand", true);
                ModelComponent.AnimatorSetFloat("Speed", 0.0f);
                m_speelInfo = null;

                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                if(MoudlePlay.LogicScript.EventSpeelEnd != null)
                    {
                        MoudlePlay.LogicScript.EventSpeelEnd();
                        MoudlePlay.LogicScript.EventSpeelEnd = null;
                    }
                };
            m_aAction = ActionSpritePositionFromTo.Begin(this, 
                m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime + m_speelInfo.fEndTime + m_speelInfo.fExitCollison - m_speelInfo.fStageTime,
                Position, this.m_speelInfo.v3ExitCollsion, 0.0f, ActionEngine.Method.Linear,
                aCallBack, 
                ActionEngine.Style.Once);
        }

        //
        // <Summary>
        //  向下爬绳
        // </Summary>
        private void StartClimbDown()
        {
            // Isolates the model, plays the preparation animation and moves 2.2 units straight
            // down over B − fStageTime, then continues in ClimbingDown. fStageTime is set to B
            // after the duration has been computed.
            if(m_speelInfo == null)
                return;
            ModelComponent.Isolate();
            ModelComponent.AnimatorPlay(m_speelInfo.strPreAniName, true);
            Vector3 v3Dummy = Position - new Vector3(0.0f, 2.2f, 0.0f);
            m_aAction = ActionSpritePositionFromTo.Begin(this, 
                m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime - m_speelInfo.fStageTime , 
                Position, v3Dummy, 0.0f, ActionEngine.Method.Linear, ClimbingDown, ActionEngine.Style.Once);
            m_speelInfo.fStageTime = m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime;
        }
        /// <summary>
        /// Also called directly by OnSpeelStatus when resuming mid-climb, so m_speelInfo must be
        /// set. The rest of the descent waits two frames after the climbing animation starts.
        /// </summary>
        private void ClimbingDown(object aTarget)
        {
            ModelComponent.Isolate();
            ModelComponent.AnimatorPlay(m_speelInfo.strSpeelAniName, true);
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 2, TimeCallBackClimbingDown);
        }
        private void TimeCallBackClimbingDown(object iTarget)
        {
            if(m_speelInfo == null)
                return;
            // Refits the model, then moves to the climb end over C − fStageTime. Example: C = 4.5
            // and fStageTime = 1.5 give a 3 s descent. fStageTime is then set to C.
            ModelComponent.Fit();
            float fTime = m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime - m_speelInfo.fStageTime;
            m_aAction = ActionSpritePositionFromTo.Begin(this, 
                fTime,Position, m_speelInfo.v3ClimbEnd, 0.0f, ActionEngine.Method.Linear, ClimbingDownFinish, ActionEngine.Style.Once);
            m_speelInfo.fStageTime = m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime;
        }
        private void ClimbingDownFinish(object objUser)
        {
            if(m_speelInfo == null)
                return;
            // Snaps exactly onto the climb end before the end stage, so any drift in the linear
            // move is removed.
            Position = m_speelInfo.v3ClimbEnd;
            ClimbingEnd();
        }

        //
        // <Summary>
        //  向上爬绳
        // </Summary>
        private void StartClimbUp()
        {
            // Both animations are started in the same call, so the climbing animation replaces the
            // preparation one at once.
            ModelComponent.AnimatorPlay(m_speelInfo.strPreAniName, true);
            ClimbingUp();
        }
        private void ClimbingUp()
        {
            ModelComponent.AnimatorPlay(m_speelInfo.strSpeelAniName, true);
            //创建位置
            //计下步骤持续时间=总持续时间-当前已经过的时间
            float fDistance = Vector3.Distance(m_speelInfo.v3ClimbEnd, Position);
            // The climb target is the climb end lowered by the body collider height, so the last
            // metre-or-so is covered by ClimbingUpLastStep instead.
            Vector3 v3End = new Vector3(m_speelInfo.v3ClimbEnd.x, m_speelInfo.v3ClimbEnd.y - ModelComponent.GetBodyColliderSize().y, m_speelInfo.v3ClimbEnd.z);
            // Duration is the time left until C. When entered from StartClimbUp, fStageTime is
            // still at A, so the climb also absorbs the preparation time.
            float fTime = m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime - m_speelInfo.fStageTime;
            m_aAction = ActionSpritePositionFromTo.Begin(this, fTime, Position, v3End, 0.0f, ActionEngine.Method.Linear, ClimbingUpLastStep, ActionEngine.Style.Once);

            m_speelInfo.fStageTime = m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime;
        }

        //
        // <Summary>
        //  向上爬绳最后一步
        // </Summary>
        private void ClimbingUpLastStep(object iTarget)
        {
            //一步完成
            if(m_speelInfo == null)
                return;
            // The final step always takes 1 s and does not advance fStageTime. ClimbingUpFinish
            // then sets it to D and goes straight to the exit, so the upward path never runs
            // ClimbingEnd's wait.
            ModelComponent.Isolate();
            ModelComponent.AnimatorPlay(m_speelInfo.strEndAniName, true);
            m_aAction = ActionSpritePositionFromTo.Begin(this, 1.0f, Position, m_speelInfo.v3ClimbEnd, 0.0f, ActionEngine.Method.Linear, ClimbingUpFinish, ActionEngine.Style.Once);
        }
        private void ClimbingUpFinish(object iTarget)
        {
            // Refits the model that ClimbingUpLastStep isolated before the exit move starts.
            ModelComponent.Fit();

            m_speelInfo.fStageTime = m_speelInfo.fEnterCollisonTime + m_speelInfo.fPrepareTime + m_speelInfo.fSpeelTime + m_speelInfo.fEndTime;
            ClimbPassCollisonEnd();
        }

        /// <summary>
        /// For player sprites it plays the end animation and moves to v3End over (prepare + sling +
        /// end) − fStageTime, which equals fEndTime after OnSling. If v3Roll is zero the move's
        /// finish callback ends the sling; otherwise it continues in SlingRoll. Other sprites end
        /// the sling at once without a move; NPCs then fire one of two one-shot script events,
        /// chosen by whether the template id matches the constant below.
        /// </summary>
        private void SlingEnd(object aTarget)
        {
            if(this.m_aSlingInfo == null)
                return;
            if(this.ModelComponent == null)
                return;

            if(this is CPlayerSpriteBase)
            {
                ModelComponent.AnimatorPlay(m_aSlingInfo.strEndAniName, true);
                if(m_aSlingInfo.v3Roll == Vector3.zero)
                {
                    ActionBase.ActionFinishGameObjectCallBackDelegate aCallBack=delegate(GameObject o)
                    {
                        MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling);
                        ModelComponent.AnimatorPlay("stand", true);
                        m_aSlingInfo = null;

                        MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                        // Player sprites signal the end by setting the boolean EventSlingEnd,
                        // unlike the climb and NPC events, which are invoked and then cleared.
                        if(MoudlePlay.LogicScript != null)
                        {
                            MoudlePlay.LogicScript.EventSlingEnd = true;
                        }
                    };

                    ActionSpritePositionFromTo.Begin(this, 
                        m_aSlingInfo.fSlingTime + m_aSlingInfo.fPrepareTime + m_aSlingInfo.fEndTime - m_aSlingInfo.fStageTime,
                        Position, m_aSlingInfo.v3End, 0.0f, ActionEngine.Method.Linear, aCallBack, ActionEngine.Style.Once);
                }
                else
                {
                    ActionSpritePositionFromTo.Begin(this, 
                        m_aSlingInfo.fSlingTime + m_aSlingInfo.fPrepareTime + m_aSlingInfo.fEndTime - m_aSlingInfo.fStageTime,
                        Position, m_aSlingInfo.v3End, 0.0f, ActionEngine.Method.Linear, SlingRoll, ActionEngine.Style.Once);
                }
            }
            else
            {
                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling);
                ModelComponent.AnimatorPlay("stand", true);
                m_aSlingInfo = null;

                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                if(this is CNpcSprite)
                {
                    CNpcSprite aSprite = (CNpcSprite)this;
                    if(aSprite.TemplateData != null)
                    {
                        if(aSprite.TemplateData.iId == 38000515)
                        {
                            if(MoudlePlay.LogicScript.EventSlingEndHubayi != null)
                            {
                                MoudlePlay.LogicScript.EventSlingEndHubayi();
                                MoudlePlay.LogicScript.EventSlingEndHubayi = null;
                            }
                            return;
                        }
                    }

                    if(MoudlePlay.LogicScript.EventSlingEndWangpangzi != null)
                    {
                        MoudlePlay.LogicScript.EventSlingEndWangpangzi();
                        MoudlePlay.LogicScript.EventSlingEndWangpangzi = null;
                    }
                }
            }
        }
        private void SlingRoll(object aTarget)
        {
            // The 0.45 s move to v3Roll has no finish callback. A separate 0.45 s timer does the
            // cleanup, so the two durations must stay equal for the state to end when the roll
            // finishes.
            ModelComponent.AnimatorPlay("slide04", true);
            TimeCallBack.DelegateNormalCallBack aCallback =delegate(object iTarget)
            {
                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling);
                ModelComponent.AnimatorPlay("stand", true);
                m_aSlingInfo = null;

                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating);
                if(MoudlePlay.LogicScript != null)
                {
                    MoudlePlay.LogicScript.EventSlingEnd = true;
                }
            };

            ActionSpritePositionFromTo.Begin(this, 0.45f,
                Position, m_aSlingInfo.v3Roll, 0.0f, ActionEngine.Method.Linear, null, ActionEngine.Style.Once);
            TimeCallBack.BeginForNormalCallBack(this, 0.45f, aCallback, TimeCallBack.E_Style.E_Style_Once);
        }


        //
        // <Summary>
        //  扔东西处理
        // </Summary>
        private void OnSling(object aTarget)
        {
            // Resumes the throw from fStageTime: elapsed sling time = fStageTime − prepare, and
            // the sprite is placed that fraction of the way from the start to the end point. It
            // moves the rest of the way over the remaining sling time, then calls SlingEnd.
            // Example: prepare 0.5, sling 2 and fStageTime 1 place it 25% along with 1.5 s left.
            // fStageTime is then set to prepare + sling.
            if(this.m_aSlingInfo == null)
                return;
            if(this.ModelComponent== null)
                return;
            ModelComponent.AnimatorPlay(m_aSlingInfo.strSlingAniName, true);
            float fPrepareTime = m_aSlingInfo.fPrepareTime;
            float fSlingTime = m_aSlingInfo.fSlingTime;

            //计算消失时间	
            float fTime = m_aSlingInfo.fStageTime - m_aSlingInfo.fPrepareTime;
            Position = Vector3.Lerp(this.SlingStartPosition, this.SlingEndPosition, fTime / m_aSlingInfo.fSlingTime);

            ActionSpritePositionFromTo.Begin(this,
                m_aSlingInfo.fSlingTime - fTime, Position, this.SlingEndPosition,
                0.0f, ActionEngine.Method.Linear, SlingEnd, ActionEngine.Style.Once);

            m_aSlingInfo.fStageTime = m_aSlingInfo.fPrepareTime + m_aSlingInfo.fSlingTime;
        }

        //
        // <Summary>
        //  开始扔物件
        // </Summary>
        private void StartSling()
        {
            // The local player fires EventSlingStart once and clears it. fStageTime is set to a
            // fixed 0.5 s, independent of fPrepareTime, and the alignment step runs after that
            // same 0.5 s.
            if(this.m_aSlingInfo == null)
                return;
            if(this.ModelComponent == null)
                return;
            if(this is CPlayerSelfSprite)
            {
                if(MoudlePlay.LogicScript.EventSlingStart != null)
                {
                    MoudlePlay.LogicScript.EventSlingStart();
                    MoudlePlay.LogicScript.EventSlingStart = null;
                }
            }

            ModelComponent.AnimatorPlay(m_aSlingInfo.strPreAniName, true);
            float fTrueTime = 0.5f;
            m_aSlingInfo.fStageTime = fTrueTime;
            TimeCallBack.BeginForNormalCallBack(m_objSling,
                fTrueTime, StartsSlingAlignment, TimeCallBack.E_Style.E_Style_Once);
        }
        /// <summary>
        /// Sets fStageTime to the full preparation time even though the fixed wait may have been
        /// shorter. When a slide mount exists, the endpoints are rebuilt using that attachment's
        /// height above the model instead of the fixed 3.3. It then takes 0.167 s to reach the
        /// start point before OnSling.
        /// </summary>
        private void StartsSlingAlignment(object aTarget)
        {
            if(this.m_aSlingInfo == null)
                return;
            if(this.ModelTransform == null)
                return;
            if(this.ModelComponent == null)
                return;

            m_aSlingInfo.fStageTime = m_aSlingInfo.fPrepareTime;

            m_Slide = null;
            m_Slide = ModelComponent.GetAttachment(TAttachmentType.SlideMount);
            if(m_Slide != null)
            {
                SlingStartPosition = m_aSlingInfo.v3Atr + m_aSlingInfo.aStartHandGraspingPoints - new Vector3(0.0f, (m_Slide.position - ModelTransform.transform.position).y, 0.0f);
                SlingEndPosition = m_aSlingInfo.v3Atr + m_aSlingInfo.aStartEndGraspingPoints - new Vector3(0.0f, (m_Slide.position - ModelTransform.transform.position).y, 0.0f);
            }

            ActionSpritePositionFromTo.Begin(this, 0.167f,
                Position, SlingStartPosition, 0.0f, ActionEngine.Method.Linear, OnSling, ActionEngine.Style.Once);
        }

        protected void OnSlingStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            if(eSecondState == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling)
            {
                //主动扔东西，终止AI
                Controller.ApplyControl(CControllerBase.E_ControlType.Stop);
                if(param.Length >= 1)
                {
                    CSlingInfo aSlingInfo = (CSlingInfo)param[0];
                    if(aSlingInfo != null)
                    {
                        m_aSlingInfo = aSlingInfo;
                        SlingStartPosition = m_aSlingInfo.v3Atr + m_aSlingInfo.aStartHandGraspingPoints - new Vector3(0.0f, 3.3f, 0.0f);
                        SlingEndPosition = m_aSlingInfo.v3Atr + m_aSlingInfo.aStartEndGraspingPoints - new Vector3(0.0f, 3.3f, 0.0f);
                        // Faces along the throw direction (end − start), measured from the
                        // Controller's current position.
                        Controller.LookAt(Controller.Position + (SlingEndPosition - SlingStartPosition));

                        // Dispatches on fStageTime: up to prepare time it runs StartSling, up to
                        // prepare + sling it runs OnSling, and past that SlingEnd; exact
                        // boundaries pick the earlier stage.
                        if(aSlingInfo.fStageTime > aSlingInfo.fPrepareTime)
                        {
                            if(aSlingInfo.fStageTime > (aSlingInfo.fPrepareTime + aSlingInfo.fSlingTime))
                            {
                                SlingEnd(null);
                            }
                            else
                            {
                                OnSling(null);
                            }
                        }
                        else
                        {
                            StartSling();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 展示脱离白光
        /// </summary>
        public void ShowDeamageWhite()
        {
            // A request while a flash is running is ignored. The timer runs every frame for the
            // total of the three configured phase lengths and calls OnDemageWgiteFinish each time.
            if(m_aDeamageWhiteCallbackInfo != null)
                return;
            m_fWhiteTime = Main.Instance.const_fWhiteTimeBegin + Main.Instance.const_fWhiteTimeKeep + Main.Instance.const_fWhiteTimeEnd;
            m_aDeamageWhiteCallbackInfo = TimeCallBack.BeginForNormalCallBack(m_aDeamageWhiteHost, m_fWhiteTime, OnDemageWgiteFinish, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        /// <summary>
        /// 白光效果
        /// </summary>
        /// <param name="fValue"></param>
        private void _ShowDeamageWhite(float fValue)
        {
            // If the model is gone, it stops every flash timer on the host and clears the running
            // marker, so a flash cannot keep ticking without a model; otherwise it writes the
            // value to the _Flash shader variable.
            if (this.ModelComponent == null)
            {
                TimeCallBack.StopAllSelf(m_aDeamageWhiteHost);
                m_aDeamageWhiteCallbackInfo = null;
            }
            else
            {
                ModelComponent.SetShaderVarible("_Flash", fValue);
            }
        }

        private void OnDemageWgiteFinish(object iTarget)
        {
            // Elapsed time is the total length minus fSurplus, the time still remaining on the
            // timer. Example: begin 0.1, keep 0.2 and end 0.3 give a total of 0.6. fSurplus 0.55
            // means 0.05 elapsed, which writes half of MaxFlash while ramping up; fSurplus 0.15
            // means 0.45 elapsed, which writes half of MaxFlash while fading out. When fSurplus
            // reaches 0 the value resets to 0 and the marker clears.
            if(m_aDeamageWhiteCallbackInfo != null)
            {
                if(m_aDeamageWhiteCallbackInfo.fSurplus <= 0.0f)
                {
                    m_aDeamageWhiteCallbackInfo = null;
                    this._ShowDeamageWhite(0);
                }
                else
                {
                    float fTime = m_fWhiteTime - m_aDeamageWhiteCallbackInfo.fSurplus;
                    if(fTime < Main.Instance.const_fWhiteTimeBegin)
                    {
                        float fFactor = fTime / Main.Instance.const_fWhiteTimeBegin;
                        this._ShowDeamageWhite(fFactor * Main.Instance.MaxFlash);
                    }
                    else if(fTime < Main.Instance.const_fWhiteTimeBegin + Main.Instance.const_fWhiteTimeKeep)
                    {
                    }
                    else
                    {
                        // The fade-out factor is built from elapsed time.
                        float fFactor = (fTime - (Main.Instance.const_fWhiteTimeBegin + Main.Instance.const_fWhiteTimeKeep)) / Main.Instance.const_fWhiteTimeEnd;
                        this._ShowDeamageWhite(Main.Instance.MaxFlash * (1.0f - fFactor));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without a model. Otherwise it finds the first TransformLookAtTarget in the
        /// model's children and aims it only when both that component and the target exist, using
        /// Unity's null checks.
        /// </summary>
        public void SetCreateLookAtTarget(Transform target)
        {
            if (ModelTransform == null)
            {
                return;
            }
            TransformLookAtTarget tran = ModelTransform.GetComponentInChildren<TransformLookAtTarget>();
            if (tran && target)
            {
                tran.LookAtTarget(target);
            }
        }
        //------------------------------CRoamSpeelInfo------------------------------//
        public class CSpeelInfo
        {
            /// <summary>
            /// Direction of a climb; only Down changes the path taken.
            /// </summary>
            public enum E_SpeelType
            {
                None,
                Up,			//上
                Down,		//下
            }
            public OrganData aOrganData;
            public CSpeelInfo.E_SpeelType eSpeelType;
            /// <summary>
            /// Elapsed time across the whole climb, not within one stage. Stage boundaries are
            /// running sums of the enter, prepare, climb, end and exit durations, in that order.
            /// </summary>
            public float fStageTime;	//当前允许时间
            public float fEnterCollisonTime;
            public float fPrepareTime;	//准备时间
            public float fSpeelTime;	//工作时间
            public float fEndTime;		//结束时间
            /// <summary>
            /// ClimbPassCollisonEnd divides by this when placing the sprite on the exit path.
            /// </summary>
            public float fExitCollison;	//离开碰撞体时间

            /// <summary>
            /// Path points in order: v3EnterCollison, then v3StartClimb, then v3ClimbEnd, then
            /// v3ExitCollsion.
            /// </summary>
            public Vector3 v3ClimbEnd = Vector3.zero;
            public Vector3 v3StartClimb = Vector3.zero;
            public Vector3 v3EnterCollison = Vector3.zero;
            public Vector3 v3ExitCollsion = Vector3.zero;

            public string strPreAniName = "";		//准备动作
            public string strSpeelAniName = "";	//工作动作
            public string strEndAniName = "";		//结束动作

            public CSpeelInfo()
            {
                strPreAniName = "";
                strSpeelAniName = "";
                strEndAniName = "";
            }
        }
        //------------------------------CRoamSlingInfo------------------------------//
        public class CSlingInfo
        {
            /// <summary>
            /// Elapsed time across the whole sling. Boundaries are prepare, then prepare + sling,
            /// then prepare + sling + end.
            /// </summary>
            public float fStageTime;	//所有过程的已经过的时间
            public float fPrepareTime;		//准备时间
            public float fSlingTime;		//投掷时间
            public float fEndTime;			//结束时间

            public string strPreAniName = "";
            public string strSlingAniName = "";
            public string strEndAniName = "";
            //偏移量
            public Vector3 aStartHandGraspingPoints = Vector3.zero;
            /// <summary>
            /// aStartHandGraspingPoints and aStartEndGraspingPoints are offsets added to v3Atr to
            /// get the throw's start and end points.
            /// </summary>
            public Vector3 aStartEndGraspingPoints = Vector3.zero;
            public Vector3 v3Atr = Vector3.zero;  //世界坐标起点
            /// <summary>
            /// Final landing point for player sprites. A zero v3Roll means no roll after landing;
            /// otherwise SlingRoll moves the sprite on to it.
            /// </summary>
            public Vector3 v3End = Vector3.zero;
            public Vector3 v3Roll = Vector3.zero;
            public CSlingInfo()
            {
            }

        }
    };

}
