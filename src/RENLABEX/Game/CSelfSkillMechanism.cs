/*
 * Runs the local player's own skill casting on top of the shared skill mechanism. UseSkill checks
 * state, silence, cooldown and combo rules, then either breaks the running cast and calls
 * DoRealUseSkill, or queues the skill in m_iNextSkill. DoRealUseSkill picks a target. When the
 * target is beyond release range, it hands the skill to m_iChasingSkill, and UpdateChaseAim, run
 * each frame from Update, paths toward the target and casts once in range. SyncAndCastSkill sends
 * the cast message, starts cooldowns and starts the local cast. OnSkillFinished then runs any
 * one-shot finish callback and chains the queued skill or the next normal attack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Engine;
using RENLABEX.Map;
using message;

namespace RENLABEX.Game
{
    /**
    *@brief:战斗系功能机制
    *@param:m_iOwner玩家对象
    */
    public class CSelfSkillMechanism : CSkillMechanism
    {
        /// <summary>
        /// Raised from CountCombo with the count of hit targets that are not dead, static or
        /// activating. It fires whenever a handler is attached and the target list is non-null,
        /// even when the count is zero.
        /// </summary>
        public delegate void DelegateHit(int nHitCount);
        public DelegateHit EventOnHit = null;

        /// <summary>
        /// Filled in two cases: when UseSkill could not break the running cast, or when
        /// OnSkillFinished picks the next normal attack. OnSkillFinished consumes it through
        /// UseSkill and then sets it back to null.
        /// </summary>
        private CSkillBase m_iNextSkill = null;                                 //下一个技能
        /// <summary>
        /// Set by DoRealUseSkill when a cast starts. It is cleared when the skill is handed over to
        /// chasing, when a cast finishes, and by BreakUpSkill while chasing.
        /// </summary>
        private CSkillBase m_iCurSkill = null;                                  //当前技能 在技能释放点查找多目标后才变为m_iCurSkill
        /// <summary>
        /// Holds the skill waiting for the target to come into range. UpdateChaseAim casts it and
        /// then clears it. It is also cleared when DoRealUseSkill finds no target.
        /// </summary>
        private CSkillBase m_iChasingSkill = null;                              //追击的技能
        /// <summary>
        /// True only while UpdateChaseAim is still closing in. It is cleared by StopChasing, by a
        /// successful BreakUpSkill, on reaching range, and by any direct cast.
        /// </summary>
        private bool m_bChasingAim = false;                                     //追击目标
        /// <summary>
        /// Written only through IsHavePublicCD. While it is false, SetCD never spreads a public
        /// cooldown to the other job skills.
        /// </summary>
        private bool m_bIsHavePublicCD = false;                                 //是否拥有公共CD
        /// <summary>
        /// Sums frame deltas until it reaches 1, then CheckSkillCD scans and resets it to 0, so the
        /// scan runs about once per second of frame time.
        /// </summary>
        private float m_fCheckStep = 0;                                         //检测步长（需检测是否是异常服务器技能CD）
        /// <summary>
        /// Tick value before which UpdateChaseAim will not send another pathfinding command.
        /// DoRealUseSkill resets it to 0 so that a new chase paths at once.
        /// </summary>
        private int m_nTmp = 0;
        /// <summary>
        /// Set true when a skill that needs an aim finds none. While it is true, OnSkillFinished
        /// does not auto-chain the next normal attack.
        /// </summary>
        private bool m_bCastEmptySkill = true;                                  //一个攻击目标都没有的状态
        /// <summary>
        /// One message object and two position objects are reused for every cast. Each send
        /// overwrites their fields rather than allocating new ones.
        /// </summary>
        private CUseSkillMsg29 tMsg29 = new CUseSkillMsg29();
        /// <summary>
        /// tMsgPos carries the target position and tMsgShiftPos the small-follow destination. Each
        /// takes the server-space x into x and the server-space z into y.
        /// </summary>
        private Vector2Msg tMsgPos = new Vector2Msg();
        private Vector2Msg tMsgShiftPos = new Vector2Msg();
        /// <summary>
        /// Combo window: nComboTime is the tick when the last normal attack finished and
        /// nComboindex is that attack's index in NormalSkillList. UseComboSkill continues the chain
        /// only within nComboIntervalTime ticks of nComboTime.
        /// </summary>
        private int nComboIntervalTime = 500;
        private int nComboindex = 0;
        private int nComboTime = 0;

        //BreakUpSkillAndSeries函数的回调：返回bool值，回调执行一次后即被清空
        //false表示清空当前技能和下个技能并结束后续处理（用于清空释放下个技能或者间断一次）
        //true表示继续执行技能结束后的后续处理
        public delegate bool DelegateSkillFinish();//委托是类型，但在语法上，声明 delegate 就像声明方法一样。由于它是类型，可以在任意可使用类、结构、或接口类型的地方声明
        /// <summary>
        /// Several callbacks can be combined with +=. When a multicast delegate is invoked, the
        /// bool seen by OnSkillFinished is the return value of the last handler.
        /// </summary>
        private DelegateSkillFinish EventSkillFinish;// 此处相当于声明一个private类型委托方法
        public delegate void DelegateBeforeRealUseSkill();//实际使用技能之前执行的操作
        /**
        *@brief:实际使用技能之前执行的操作
        */
        public DelegateBeforeRealUseSkill EventBeforeRealUseSkill;

        public bool ChasingAim
        {
            get { return m_bChasingAim; }
        }

        public bool IsHavePublicCD
        {
            set { m_bIsHavePublicCD = value; }
        }

        /// <summary>
        /// The order of this list is the normal-attack combo order used by UseComboSkill and
        /// OnSkillFinished. It returns null when the play module or its main skill UI is absent.
        /// </summary>
        public List<CSkillBase> NormalSkillList
        {
            get
            {
                if (m_iMoudleplay != null && m_iMoudleplay.UIMainSkill != null)
                {
                    return m_iMoudleplay.UIMainSkill.RealNormalSkill;
                }
                return null;
            }
        }

        public List<CSkillBase> JobSkillList
        {
            get
            {
                if (m_iMoudleplay != null)
                {
                    if (m_iMoudleplay.RoleInfo != null && m_iMoudleplay.RoleInfo.SkillInfo != null)
                    {
                        return m_iMoudleplay.RoleInfo.SkillInfo.JobSkillList;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Wrappers whose inner m_aCSkillBase may itself be null. CheckSkillListCd skips those
        /// entries.
        /// </summary>
        public List<ExternalSkillInfo> ExternalSkillList
        {
            get
            {
                if (m_iMoudleplay != null)
                {
                    if (m_iMoudleplay.RoleInfo != null && m_iMoudleplay.RoleInfo.SkillInfo != null)
                    {
                        return m_iMoudleplay.RoleInfo.SkillInfo.ExternalSkill;
                    }
                }
                return null;
            }
        }

        //想辅助技能纳入自动战斗
        public List<CSkillBase> ExternalNormalSkillList
        {
            get
            {
                if (m_iMoudleplay != null)
                {
                    if (m_iMoudleplay.RoleInfo != null && m_iMoudleplay.RoleInfo.SkillInfo != null)
                    {
                        return m_iMoudleplay.RoleInfo.SkillInfo.ExternalNormalSkill;
                    }
                }
                return null;
            }
        }

        public CSkillBase CurSkill
        {
            get { return m_iCurSkill; }
        }

        public CSkillBase NextSkill
        {
            get { return m_iNextSkill; }
        }

        /// <summary>
        /// Loads the base environment, at level 0, for every non-null job skill. If the skill info
        /// is not yet available, nothing is loaded here. UseSkill reloads the environment before
        /// each cast anyway.
        /// </summary>
        public CSelfSkillMechanism(CMoudlePlay iMoudlePlay, CRoamSprite aSpOwner)
            : base(iMoudlePlay, aSpOwner)
        {
            //加载自己的技能释放环境,技能基础属性
            if (JobSkillList == null)
            {
                return;
            }

            for (int i = 0; i < JobSkillList.Count; ++i)
            {
                if (JobSkillList[i] == null)
                {
                    continue;
                }
                SetSkillEnv(JobSkillList[i].nID, 0, JobSkillList[i]);
            }
        }

        /// <summary>
        /// Drops the skill references and the chase flag before the base release. Of the delegates,
        /// only EventOnHit is cleared here.
        /// </summary>
        public override void Release()
        {
            EventOnHit = null;

            m_iNextSkill = null;
            m_iCurSkill = null;
            m_iChasingSkill = null;
            m_bChasingAim = false;

            base.Release();
        }

        /// <summary>
        /// The base update runs first, then the chase step, then the throttled cooldown scan.
        /// </summary>
        public override void Update(float fDelta)
        {
            base.Update(fDelta);

            UpdateChaseAim(fDelta);
            CheckSkillCD(fDelta);
        }

        /// <summary>
        /// Clears the chase flag before stopping, so UpdateChaseAim will not cast the pending chase
        /// skill afterwards. m_iChasingSkill stays set but is ignored while the flag is false.
        /// </summary>
        public override void StopSkill()
        {
            StopChasing();

            base.StopSkill();
        }

        private void CheckSkillCD(float fDelta)
        {
            m_fCheckStep += fDelta;
            if (m_fCheckStep < 1) //1S以后跟踪处理
            {
                return;
            }
            m_fCheckStep = 0;

            CheckSkillListCd(NormalSkillList);
            CheckSkillListCd(JobSkillList);
            CheckSkillListCd(ExternalNormalSkillList);
            CheckSkillListCd(ExternalSkillList);
        }

        /// <summary>
        /// Ends a cooldown at once when its remaining time (CDFinishTime minus the current tick)
        /// exceeds player_skill_colddown_error. For example, with an error of 5000 and a finish
        /// time 8000 ticks ahead, 8000 &gt; 5000 triggers FinishCD. A non-positive config value
        /// turns the check off.
        /// </summary>
        private void CheckSkillListCd(List<CSkillBase> ltSkillBases)
        {
            if (null == ltSkillBases || ltSkillBases.Count == 0)
            {
                return;
            }

            int nError = GameConfigData.Get().player_skill_colddown_error;
            if (nError <= 0)
            {
                return;
            }

            int nCount = ltSkillBases.Count;
            for (int i = 0; i < nCount; ++i)
            {
                CSkillBase skillBase = ltSkillBases[i];
                if (skillBase == null)
                {
                    continue;
                }

                if (skillBase.CDFinishTime - CTools.TickCount() > nError)
                {
                    skillBase.FinishCD();
                    continue;
                }
            }
        }

        /// <summary>
        /// Same check as the CSkillBase overload, applied to the skill inside each
        /// ExternalSkillInfo. Null wrappers and wrappers without an inner skill are skipped.
        /// </summary>
        private void CheckSkillListCd(List<ExternalSkillInfo> ltSkillBases)
        {
            if (null == ltSkillBases || ltSkillBases.Count == 0)
            {
                return;
            }

            int nError = GameConfigData.Get().player_skill_colddown_error;
            if (nError <= 0)
            {
                return;
            }

            int nCount = ltSkillBases.Count;
            for (int i = 0; i < nCount; ++i)
            {
                ExternalSkillInfo skillBase = ltSkillBases[i];
                if (skillBase == null)
                {
                    continue;
                }

                if (skillBase.m_aCSkillBase == null)
                {
                    continue;
                }

                if (skillBase.m_aCSkillBase.CDFinishTime - CTools.TickCount() > nError)
                {
                    skillBase.m_aCSkillBase.FinishCD();
                    continue;
                }
            }
        }

        public void StopChasing()
        {
            m_bChasingAim = false;
        }

        //追击目标
        public void UpdateChaseAim(float fDelta)
        {
            if (m_iMoudleplay == null || m_iMoudleplay.InteractionAimLogic == null)
            {
                return;
            }
            CRoamSprite aAim = m_iMoudleplay.InteractionAimLogic.Aim as CRoamSprite;
            if (m_iChasingSkill == null || m_bChasingAim == false || aAim == null || Owner == null)
            {
                return;
            }

            // The release distance is evaluated with the skill's own expression environment, so it
            // can vary by skill level.
            float fSkillHurtLength = m_iChasingSkill.DatSkill.release_distance.ToFloat(0, GetSkillExpEnv(m_iChasingSkill.DatSkill.id));
            if (m_iChasingSkill.DatSkill != null && m_iChasingSkill.DatSkill.release_distance != null && _CheckSpriteHurtDistance(aAim, fSkillHurtLength))
            {
                //可以攻击到 停止追击 实际攻击技能
                m_bChasingAim = false;

                // Without a player controller the chase is dropped entirely and nothing is cast.
                CPlayerController aController = m_iMoudleplay.World.GetController(Owner.SpriteId) as CPlayerController;
                if (aController == null)
                {
                    m_iChasingSkill = null;
                    m_bChasingAim = false;
                    return;
                }

                //停止寻路
                aController.ApplyControl(CControllerBase.E_ControlType.Stop);

                if (m_iChasingSkill.DatSkill.bNormalSkill == true)
                {
                    // Normal attacks go back through UseComboSkill and so UseSkill, which repeats
                    // the state, silence and cooldown checks and picks the combo index.
                    UseComboSkill();
                }
                else
                {
                    m_iCurSkill = m_iChasingSkill;
                    SyncAndCastSkill(m_iCurSkill.DatSkill, m_iMoudleplay.InteractionAimLogic.Aim);
                }

                m_iChasingSkill = null;
            }
            else if (Vector3.Distance(Owner.Position, m_iMoudleplay.InteractionAimLogic.Aim.Position) <=
                     GameConfigData.Get().select_distance)
            {
                // Throttles repathing. For example, a request at tick 10000 sets m_nTmp to 12000,
                // and the next request cannot be sent before tick 12000.
                if (m_nTmp < CTools.TickCount())
                {
                    m_nTmp = CTools.TickCount() + 2000;
                    CCPFindPath aCmdFindPath = new CCPFindPath(0, E_FindPathLevel.System, m_iMoudleplay.InteractionAimLogic.Aim.Position);
                    Owner.Stop();
                    Owner.Controller.ApplyControl(CControllerBase.E_ControlType.FindPath, aCmdFindPath);
                }
            }
            else
            {
                // A null result means no other aim could be selected, so the whole skill flow is
                // stopped.
                if (m_iMoudleplay.InteractionAimLogic.TabChangeAim(CSprite.ESpriteType.None, 0, true, true) == null)
                {
                    StopSkill();
                }
            }
        }

        /// <summary>
        /// Public entry that discards CheckSmallFollow's bool. It needs InteractionAimLogic.Aim to
        /// be set.
        /// </summary>
        public void CheckSmallFollowFlag(ref bool bSmallFollow, ref Vector3 v3SmallFollowPos)
        {
            CheckSmallFollow(ref bSmallFollow, ref v3SmallFollowPos);
        }

        /// <summary>
        /// Ends the aim's small-repelled state, then computes where the owner should shift to. For
        /// a monster, the distance is taken on the XZ plane and the owner moves that distance minus
        /// the monster's size toward it. For example, a distance of 5 and a size of 2 moves the
        /// owner 3 units. Inside the size, no follow happens. Other aims use their own position.
        /// The owner then enters E_SmallShift for smallfollow_time / 1000.
        /// </summary>
        private bool CheckSmallFollow(ref bool bSmallFollow, ref Vector3 v3SmallFollowPos)
        {
            //客户端做一个表现处理停止小弹
            m_iMoudleplay.InteractionAimLogic.Aim.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallRepelled);

            float lastTime = 0f;
            GameConfigData data = GameConfigData.Get();
            // When the config object is null, the type test fails and lastTime stays 0.
            if (data is GameConfigData)
            {
                lastTime = data.smallfollow_time / 1000f;
            }
            //判定位置
            bSmallFollow = true;
            if (m_iMoudleplay.InteractionAimLogic.Aim.SpriteType == CSprite.ESpriteType.Monster)
            {
                CMonsterSprite monster = (CMonsterSprite)m_iMoudleplay.InteractionAimLogic.Aim;
                if (monster.DataMonster != null)
                {
                    float fSize = monster.DataMonster.size;
                    float fLength = Vector3.Distance(new Vector3(Owner.Position.x, 0, Owner.Position.z), new Vector3(monster.Position.x, 0, monster.Position.z));
                    if (fLength < fSize)
                    {
                        bSmallFollow = false;
                        return false;
                    }
                    float fExceptLength = fLength - fSize;
                    Vector3 vRole2Mon = monster.Position - m_spOwner.Position;
                    Vector3 vDeltaPos = vRole2Mon.normalized * fExceptLength;
                    Vector3 vFinalPos = m_spOwner.Position + vDeltaPos;
                    v3SmallFollowPos = CEngineTools.GetScenePos(vFinalPos);
                }
            }
            else
            {
                v3SmallFollowPos = m_iMoudleplay.InteractionAimLogic.Aim.Position;
            }
            m_spOwner.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallShift, lastTime, v3SmallFollowPos);

            return true;
        }

        /// <summary>
        /// While chasing, nothing has been cast yet, so the current skill is just dropped and the
        /// break reports success without calling the base.
        /// </summary>
        public override bool BreakUpSkill(SkillTemplate iSkillNext = null)
        {
            //追击没有完成---技能没有没有发
            if (m_bChasingAim == true)
            {
                m_iCurSkill = null;
                return true;
            }

            if (base.BreakUpSkill(iSkillNext) == true)
            {
                m_bChasingAim = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the reused message and sends it. With a selected aim, it sends the aim's id and
        /// position. Without one, the self-sphere, self-line and self-fan area types send the
        /// owner's id, and the other types send id 0. Both of these send the owner's position. The
        /// direction is always the owner controller's Y Euler angle. Afterwards only skills whose
        /// cooldown method is OnBegan start cooling here.
        /// </summary>
        public void SyncUseSkillToServer(SkillTemplate datSkill, CSprite spSelectedAim, bool bSmallFallow, Vector3 v3SkillMoveTarget)
        {
            if (datSkill == null)
            {
                return;
            }

            Owner.MoveComponent.SyncRot();

            //向服务端发送施法请求
            tMsg29.skillId = datSkill.id;
            tMsg29.microFollow = bSmallFallow;

            // shiftPos is written only when small follow is active.
            if (bSmallFallow)
            {
                Vector3 vPos = m_iMoudleplay.World.GetServerPosByUnity(v3SkillMoveTarget);
                tMsgShiftPos.x = vPos.x;
                tMsgShiftPos.y = vPos.z;
                tMsg29.shiftPos = tMsgShiftPos;
            }

            if (spSelectedAim != null)
            {
                //向服务端发送请求
                Vector3 vPos = m_iMoudleplay.World.GetServerPosByUnity(spSelectedAim.Position);
                tMsg29.targetId = spSelectedAim.SpriteId;
                tMsgPos.x = vPos.x;
                tMsgPos.y = vPos.z;
                tMsg29.targetPos = tMsgPos;
                tMsg29.dir = m_spOwner.Controller.EularAngle.y;
            }
            else
            {
                if (datSkill.area_type == SkillTemplate.EAreaType.NoTargetSelfSphere ||
                    datSkill.area_type == SkillTemplate.EAreaType.SelfLine ||
                    datSkill.area_type == SkillTemplate.EAreaType.SelfFan)
                {
                    Vector3 vPos = m_iMoudleplay.World.GetServerPosByUnity(m_spOwner.Position);
                    tMsg29.targetId = m_spOwner.SpriteId;
                    tMsgPos.x = vPos.x;
                    tMsgPos.y = vPos.z;
                    tMsg29.targetPos = tMsgPos;
                    tMsg29.dir = m_spOwner.Controller.EularAngle.y;
                }
                else
                {
                    Vector3 vPos = m_iMoudleplay.World.GetServerPosByUnity(m_spOwner.Position);
                    tMsg29.targetId = 0;
                    tMsgPos.x = vPos.x;
                    tMsgPos.y = vPos.z;
                    tMsg29.targetPos = tMsgPos;
                    tMsg29.dir = m_spOwner.Controller.EularAngle.y;
                }
            }

            ATPackage.Instance.SendToServer(tMsg29, m_iMoudleplay.Master.NetGame);
            SetCD(datSkill, SkillTemplate.ECoolDownMethod.OnBegan);
        }
        /// <summary>
        /// Starts the chain at index 0 when more than nComboIntervalTime ticks have passed since
        /// the last normal attack finished. Otherwise it takes the entry after nComboindex,
        /// wrapping. For example, with 3 attacks, last index 2 gives (2+1)%3 = 0, and last index 1
        /// gives 2.
        /// </summary>
        public bool UseComboSkill()
        {
            if(NormalSkillList == null)
            {
                return false;
            }

            int nSkillId = 0; int nIndex = 0;
            if(nComboTime + nComboIntervalTime < CTools.TickCount())
            {
                nComboindex = 0;
            }
            else
            {
                nIndex = (nComboindex + 1) % NormalSkillList.Count;
            }

            nSkillId = NormalSkillList[nIndex].nID;

            return UseSkill(nSkillId);
        }
        /// <summary>
        /// Checks, in order: the owner is active and controllable, the skill exists, silence,
        /// cooldown, and no normal-on-normal overlap. It returns true when the skill was cast or
        /// only queued, and EventUseSkill fires in both cases.
        /// </summary>
        public bool UseSkill(int nSkillId)
        {
            if (m_spOwner.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Active ||
                m_spOwner.MechStatus.IsInUnControllableState() == true)
            {
                return false;
            }

            CSkillBase aSkill = GetSkill(nSkillId);
            if (aSkill == null)
            {
                return false;
            }

            //加载技能释放环境,技能基础属性
            SetSkillEnv(aSkill.DatSkill.id, 0, aSkill);

            // A positive E_CantUseJobSkill blocks the cast unless the skill has ignore_silence or
            // is of type Moment.
            if (m_spOwner.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CantUseJobSkill] > 0 &&
            aSkill.DatSkill.ignore_silence == false && aSkill.DatSkill.eType != SkillTemplate.EType.Moment)
            {
                //禁止施法
                return false;
            }

            if (aSkill.IsCooling() == true)
            {
                //冷却中
                return false;
            }

            // A normal attack requested while another normal attack runs is rejected. The chain
            // continues instead from OnSkillFinished.
            if (m_iCurSkill != null)
            {
                if (m_iCurSkill.BeNormalSkill == true && aSkill.BeNormalSkill == true)
                {
                    // 不能当前为普通技能 并将要使用的技能为普通技能
                    return false;
                }
            }

            // Clearing first means only the latest request that fails to break in is kept as the
            // queued skill.
            m_iNextSkill = null;
            if (BreakUpSkill(aSkill.DatSkill) == false)
            {
                //打断的技能较大--保存技能要释放的下个技能（技能升级身上只有一下下个技能位置，并且技能不存在后台打断）
                m_iNextSkill = aSkill;
            }
            else
            {
                DoRealUseSkill(aSkill);
            }

            if (EventUseSkill != null)
            {
                EventUseSkill(nSkillId);
            }
            return true;
        }

        /// <summary>
        /// Returns false only when the skill cannot start at all. A skill that goes into chasing
        /// still returns true.
        /// </summary>
        public bool DoRealUseSkill(CSkillBase aSkill)
        {
            if (m_iMoudleplay == null || aSkill == null)
            {
                return false;
            }

            if (m_spOwner != null && m_spOwner.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                return false;
            }

            if (aSkill.DatSkill == null)
            {
                return false;
            }

            // A still-running cast must be breakable without a follow-up skill. Otherwise this
            // attempt is abandoned.
            if (BeUsingSkill() == true && BreakUpSkill() == false)
            {
                // 如果当前在使用技能 但是当前使用技能不可以打断 则不能执行此次攻击
                return false;
            }

            m_bCastEmptySkill = false;
            m_iCurSkill = aSkill;

            CSprite aAim = null;
            //检测选择的目标
            if (aSkill.DatSkill.IsNeedAim() == true)
            {
                //是否是以自己为目标的技能
                if (aSkill.DatSkill.target_camp == SkillTemplate.ETargetCamp.Self)
                {
                    aAim = m_spOwner;
                }
                else if (m_iMoudleplay.InteractionAimLogic != null)
                {
                    aAim = m_iMoudleplay.InteractionAimLogic.GetSkillSelectedTargets(aSkill.DatSkill, m_spOwner);
                }

                // An aimed skill with no target is still cast, but marking it empty stops the
                // auto-chained normal attack after it.
                m_bCastEmptySkill = (aAim == null);

                m_nTmp = 0;
                if (aAim == null)
                {
                    //没有找到目标，不群攻
                    m_iChasingSkill = null;

                    m_iMoudleplay.InteractionAimLogic.CancelAim();
                }
                else
                {
                    // Targeting another player who stands in a safe zone shows one of two notices,
                    // chosen by whether the owner is also in a safe zone. The cast goes on either
                    // way.
                    if (null != MapConfig.Instance && null != MapConfig.Instance.DataHandler
                        && aAim.SpriteType == CSprite.ESpriteType.PlayerOther
                        && aAim.IsOnSafe)
                    {
                        if (Owner.IsOnSafe)
                        {
                            m_iMoudleplay.ShowNotice(90090186);
                        }
                        else
                        {
                            m_iMoudleplay.ShowNotice(90090187);
                        }
                    }
                }

                // With no aim, the skill is cast immediately. In both immediate cases, the target
                // passed on is InteractionAimLogic.Aim, not aAim.
                float fSkillHurtLength = aSkill.DatSkill.release_distance.ToFloat(0, GetSkillExpEnv(aSkill.DatSkill.id));
                if (aAim == null || (m_iMoudleplay.World != null &&
                    m_iMoudleplay.World.SelfController != null && _CheckSpriteHurtDistance(aAim as CRoamSprite, fSkillHurtLength) == true))
                {
                    if (m_bChasingAim == true)
                    {
                        m_bChasingAim = false;
                        m_iChasingSkill = null;
                    }

                    // 可以攻击
                    m_iMoudleplay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);
                    SyncAndCastSkill(m_iCurSkill.DatSkill, m_iMoudleplay.InteractionAimLogic.Aim);
                }
                else
                {
                    // 不可以攻击 则追击当前攻击的对象
                    m_bChasingAim = true;
                    m_iChasingSkill = m_iCurSkill;
                    m_iCurSkill = null;
                }
            }
            else
            {
                // Skills that need no aim cancel any pending chase and are cast at once with a
                // null target.
                if (m_bChasingAim == true)
                {
                    m_bChasingAim = false;
                    m_iChasingSkill = null;
                }
                //自我技能无需关心目标，寻路可以无条件的发出技能
                SyncAndCastSkill(aSkill.DatSkill, aAim);
            }

            return true;
        }

        /// <summary>
        /// True when the release distance exceeds the XZ-plane distance between controller centres
        /// minus the target's size. For example, a distance of 6, a size of 1.5 and a release of 5
        /// gives 5 &gt; 4.5, which returns true.
        /// </summary>
        private bool _CheckSpriteHurtDistance(CRoamSprite aAim, float fSkillHurtLength)
        {
            if (aAim == null)
            {
                return false;
            }
            float fCenterLength = Vector3.Distance(new Vector3(Owner.Controller.Position.x, 0, Owner.Controller.Position.z), new Vector3(aAim.Controller.Position.x, 0, aAim.Controller.Position.z));
            if (fSkillHurtLength > fCenterLength - aAim.Size())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Leaves the ride, raises the before-cast event, faces an aimed target, and applies small
        /// follow if the current skill has it and the aim is small-repelled. It stops the owner
        /// unless the skill allows moving, then sends to the server before the local cast. It reads
        /// m_iCurSkill, so that field must already be set.
        /// </summary>
        private void SyncAndCastSkill(SkillTemplate datSkill, CSprite spAim)
        {
            m_spOwner.Controller.ApplyControl(CControllerBase.E_ControlType.LeaveRide);
            bool bSmallFollow = false;
            Vector3 v3SmallFollowPos = Vector3.zero;

            if (EventBeforeRealUseSkill != null)
            {
                EventBeforeRealUseSkill();
            }

            if (datSkill.IsNeedAim() == true && spAim != null)
            {
                //旋转
                m_spOwner.Controller.LookAt((spAim as CRoamSprite).Position);
            }

            //小跟随 不是自我释放的技能如群体治疗
            if (m_iCurSkill.DatSkill.smallFollow != 0 && m_iMoudleplay.InteractionAimLogic.Aim != null &&
                m_iMoudleplay.InteractionAimLogic.Aim.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallRepelled) == true)
            {
                CheckSmallFollow(ref bSmallFollow, ref v3SmallFollowPos);
            }

            //施法时不移动
            if (!BeSkillCanMove())
            {
                m_spOwner.Stop();
            }

            SyncUseSkillToServer(datSkill, spAim, bSmallFollow, v3SmallFollowPos);
            CastSkill(datSkill, spAim);
        }

        /// <summary>
        /// Does nothing for this mechanism.
        /// </summary>
        protected override void HandleSkillHandsBackStage()
        {
        }

        public override void OnSkillFinished(bool bBreakUp = false)
        {
            base.OnSkillFinished();

            // Records the combo point for UseComboSkill. If the skill is not in the list, IndexOf
            // gives -1, and the next combo index becomes (-1+1)%n = 0.
            if (m_iCurSkill != null && m_iCurSkill.BeNormalSkill)
            {
                nComboTime = CTools.TickCount();
                nComboindex = NormalSkillList != null ? NormalSkillList.IndexOf(m_iCurSkill) : 0;
            }
            else
            {
                nComboindex = 0;
            }

            // The callback is cleared before it is invoked, so a callback that registers a new one
            // for the next finish keeps that new registration.
            if (EventSkillFinish != null)
            {
                DelegateSkillFinish tmpDelegate = EventSkillFinish;
                EventSkillFinish = null;
                if (tmpDelegate() == false)
                {
                    m_iCurSkill = null;
                    m_iNextSkill = null;
                    return;
                }
            }

            // A broken cast or an empty finish ends here without chaining.
            if (bBreakUp == true || m_iCurSkill == null)
            {
                //被打断或者用了一个空技能
                m_iCurSkill = null;
                return;
            }

            //开始普通攻击(自动施放下一个技能)
            if (m_iNextSkill == null && SkillAutoNext == true && m_bCastEmptySkill == false && m_spOwner.Controller.Move == false)
            {
                if (NormalSkillList != null)
                {
                    int nIndex = NormalSkillList.IndexOf(m_iCurSkill);
                    if (nIndex >= 0)
                    {
                        nIndex += 1;
                        if (nIndex >= NormalSkillList.Count)
                        {
                            nIndex = 0;
                        }

                        if (bBreakUp == false)
                        {
                            //非打断施放下一个技能
                            m_iNextSkill = NormalSkillList[nIndex];
                        }
                    }
                }
            }

            // Cleared before UseSkill so its normal-on-normal check does not reject the chained
            // attack.
            m_iCurSkill = null;
            if (m_iNextSkill != null)
            {
                UseSkill(m_iNextSkill.DatSkill.id);
                m_iNextSkill = null;
            }

            // Lets the joystick resume the movement that was active before the cast.
            if (CGameMaster.Instance.MoudlePlay.UIJoyStick.MoveAsBefore != null)
            {
                CGameMaster.Instance.MoudlePlay.UIJoyStick.MoveAsBefore();
            }
        }

        /// <summary>
        /// Removes a callback that was registered through BreakUpSkillAndSeries before it fires.
        /// </summary>
        public void CancleBreakUpSkillAndSeries(DelegateSkillFinish eventSkillFinish)
        {
            EventSkillFinish -= eventSkillFinish;
        }

        /// <summary>
        /// Registers the finish callback, then tries to break the cast. The default
        /// SampleSkillBreak returns false, which makes the next finish clear the current and queued
        /// skills without chaining. The callback stays registered even if the break fails, until
        /// the next finish or a cancel.
        /// </summary>
        public bool BreakUpSkillAndSeries(DelegateSkillFinish eventSkillFinish = null)
        {
            if (eventSkillFinish == null)
            {
                eventSkillFinish = SampleSkillBreak;
            }

            EventSkillFinish += eventSkillFinish;
            return BreakUpSkill() == true;
        }

        private bool SampleSkillBreak()
        {
            return false;
        }

        /// <summary>
        /// Starts the skill's change cooldown, scaled by the owner's E_CDLeft, and notifies
        /// cooldown listeners.
        /// </summary>
        public void SetChangePlanCD(int id)
        {
            CSkillBase skill = GetSkill(id);
            if (skill != null)
            {
                skill.StartChangeCD(Owner.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CDLeft]);
                if (EventSkillStartCD != null)
                {
                    EventSkillStartCD(id);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the skill's cooldown method matches eType. It starts the skill's own
        /// cooldown with E_CDLeft. For non-normal skills, it computes a public cooldown of commonCd
        /// × (1 − E_PublicCDLeft × 0.001). For example, 1000 with E_PublicCDLeft 200 gives 800.
        /// When m_bIsHavePublicCD is set, it applies that value to every other job skill not
        /// already cooling.
        /// </summary>
        public void SetCD(SkillTemplate datSkill, SkillTemplate.ECoolDownMethod eType)
        {
            //判断技能的冷启法标识
            if (datSkill == null)
            {
                return;
            }

            if (datSkill.cooldown_method != eType)
            {
                return;
            }

            //更新自身CD
            CSkillBase skill = GetSkill(datSkill.id);
            if (skill != null)
            {
                skill.StartCD(Owner.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CDLeft]);
                if (EventSkillStartCD != null)
                {
                    EventSkillStartCD(datSkill.id);
                }
            }

            if (datSkill.bNormalSkill == false && JobSkillList != null)
            {
                //更新公共CD
                int fPublicCD = 0;
                if (datSkill.commonCd != null)
                {
                    float fGlobalCDLeft = 1f - (Owner.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_PublicCDLeft] * 0.001f);
                    fPublicCD = (int)(datSkill.commonCd.ToInt(0, Owner.MechSkill.GetSkillExpEnv(datSkill.id)) * fGlobalCDLeft);
                }

                if (m_bIsHavePublicCD == true)
                {
                    //释放技能的生效要修改性点所有技能的公共CD
                    for (int i = 0; i < JobSkillList.Count; ++i)
                    {
                        if (JobSkillList[i] == skill)
                            continue;
                        //不处理冷却中的技能
                        if (JobSkillList[i].IsCooling() == true)
                            continue;

                        JobSkillList[i].StartPublicCD(fPublicCD);
                        if (EventSkillStartCD != null)
                        {
                            EventSkillStartCD(JobSkillList[i].nID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises EventSkillStartCD even when ending a cooldown, so listeners refresh their
        /// display.
        /// </summary>
        public void StopCD(int nSkillId)
        {
            CSkillBase skill = GetSkill(nSkillId);
            if (skill != null)
            {
                skill.FinishCD();
                if (EventSkillStartCD != null)
                {
                    EventSkillStartCD(nSkillId);
                }
            }
        }

        /// <summary>
        /// Returns null when the play module, role info or skill info is missing.
        /// </summary>
        public CSkillBase GetSkill(int nSkillId)
        {
            if (m_iMoudleplay != null)
            {
                if (m_iMoudleplay.RoleInfo != null && m_iMoudleplay.RoleInfo.SkillInfo != null)
                {
                    return m_iMoudleplay.RoleInfo.SkillInfo.GetSkill(nSkillId);
                }
            }
            return null;
        }

        /// <summary>
        /// Runs after the base combo count. The hit count excludes null, dead, static and
        /// activating targets.
        /// </summary>
        protected override void CountCombo(SkillTemplate datSkill, List<CSprite> ltAim)
        {
            base.CountCombo(datSkill, ltAim);

            if (ltAim == null)
            {
                return;
            }

            if (EventOnHit != null)
            {
                //统计有效命中目标数
                int nHitCount = 0;
                for (int i = 0; i < ltAim.Count; ++i)
                {
                    if (ltAim[i] == null)
                    {
                        continue;
                    }

                    CSpriteStatusMechanism.T_SpriteStatus eStatus = ltAim[i].MechStatus.Status;
                    if (eStatus != CSpriteStatusMechanism.T_SpriteStatus.E_Dead &&
                        eStatus != CSpriteStatusMechanism.T_SpriteStatus.E_Static &&
                        eStatus != CSpriteStatusMechanism.T_SpriteStatus.E_Activing)
                    {
                        ++nHitCount;
                    }
                }
                EventOnHit(nHitCount);
            }
        }
    }
}
