/*
 * Runs one sprite's skill casts from start to finish. UseSkill takes a server cast message, stops
 * any running skill, records the skill level in a per-skill SkillEnv, turns the owner and hands
 * off to CastSkill. CastSkill plays the camera, release-effect and animator parts, then splits the
 * skill into stages: the first starts at once and each later one is scheduled through
 * TimeCallBack. Each stage start sets the status, gathers targets by area shape, shows hit effects
 * and schedules its own end. The end of the last stage calls OnSkillFinished, which cancels every
 * pending timer of this instance and clears the current skill. m_iCurSkillData must be set before
 * targets are gathered, because the area formulas read its id to find their SkillEnv.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// Holds the cast state of a single owner sprite; subclasses can extend it through the virtual
    /// hooks (Update, HandleSkillHandsBackStage, CountCombo) and the virtual public methods.
    /// </summary>
    public class CSkillMechanism
    {
        /// <summary>
        /// Phase of the current cast. It follows the stage type of the stage that last started and
        /// returns to E_None when the skill finishes or is released.
        /// </summary>
        public enum TSkillStatus
        {
            E_None = 0,
            E_HandsUp,
            E_Casting,
            E_HandsBack,
        }

        public delegate void DelegateSkillStartCD(int nSKillId);

        public delegate void DelegateUseSkill(int nSKillId);

        public DelegateSkillStartCD EventSkillStartCD;
        /// <summary>
        /// Raised by UseSkill with the skill id after CastSkill has run, whether or not the skill
        /// template was found.
        /// </summary>
        public DelegateUseSkill EventUseSkill;

        /// <summary>
        /// Written by ChangeStatus and Release; BreakUpSkill and SkillCanBreakUp decide from it
        /// whether a new cast may interrupt.
        /// </summary>
        protected TSkillStatus m_eStatus;
        protected CRoamSprite m_spOwner;
        protected CMoudlePlay m_iMoudleplay;
        /// <summary>
        /// Non-null from CastSkill until OnSkillFinished, so BeUsingSkill reads it as "a skill is
        /// running". Its id also tags effects and selects the SkillEnv used by area formulas.
        /// </summary>
        protected SkillTemplate m_iCurSkillData;
        protected bool m_bSkillAutoNext;
        
        /// <summary>
        /// When true, GetAllSkillTargets spawns short-lived cubes that show the line area and mark
        /// the sprites it hits.
        /// </summary>
        bool m_bShowSkillRangeForTest = false;
        /// <summary>
        /// Set on every CastSkill: false for the local player or self-related owners, otherwise
        /// taken from the setting that shields other players' skill effects.
        /// </summary>
        private bool _hiddenEffect;
        /// <summary>
        /// Release effects of unrelated sprites are shown only when the local player's sprite is
        /// within this many units of the owner.
        /// </summary>
        const float const_fShowSkillEffectDistance = 6f;

        public bool SkillAutoNext
        {
            get { return m_bSkillAutoNext; }
            set { m_bSkillAutoNext = value; }
        }

        public CRoamSprite Owner
        {
            get { return m_spOwner; }
        }

        public TSkillStatus EStatus
        {
            get { return m_eStatus; }
        }

        /// <summary>
        /// One entry per skill id, because SetSkillEnv adds an entry only when the lookup fails;
        /// searched linearly and emptied by Release.
        /// </summary>
        private List<SkillEnvHelper> m_ltSkillExpEnvs = new List<SkillEnvHelper>();
        /// <summary>
        /// Scratch list reused by every GetAllSkillTargets call. The list it returns is overwritten
        /// by the next call, so callers use it right away.
        /// </summary>
        private List<CSprite> m_ltTmpAim = new List<CSprite>();

        /// <summary>
        /// Bundles one stage with its skill and aim so that a delayed TimeCallBack can pass the
        /// whole context back as a single object parameter.
        /// </summary>
        protected class CSkillStageInfo
        {
            public SkillTemplate.SkillStageList aStageList;
            public SkillTemplate aSkillTemp;
            public CSprite aSelectedAim;
        }

        public CSkillMechanism(CMoudlePlay iMoudlePlay, CRoamSprite aSpOwner)
        {
            m_iMoudleplay = iMoudlePlay;
            m_spOwner = aSpOwner;
        }

        /// <summary>
        /// Clears the status, references and environments and cancels every timer registered with
        /// this instance as owner, so no pending stage callback fires after release.
        /// </summary>
        public virtual void Release()
        {
            m_eStatus = TSkillStatus.E_None;
            m_spOwner = null;
            m_iMoudleplay = null;
            m_iCurSkillData = null;
            m_ltSkillExpEnvs.Clear();

            TimeCallBack.StopAllSelf(this);
        }


        /// <summary>
        /// Returns the environment of the first matching entry, or null when the skill id has never
        /// been set; a null result is passed straight into the ToFloat formula calls.
        /// </summary>
        public SkillEnv GetSkillExpEnv(int nSkillId)
        {
            for (int i = 0; i < m_ltSkillExpEnvs.Count; i++)
            {
                if (m_ltSkillExpEnvs[i] != null && m_ltSkillExpEnvs[i].nSkillId == nSkillId)
                {
                    return m_ltSkillExpEnvs[i].aEnv;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends without checking for an existing id; SetSkillEnv calls it only after a failed
        /// lookup, which keeps ids unique.
        /// </summary>
        protected SkillEnv AddSkillExpEnv(int nSkillId, CSkillBase aSkillInfo)
        {
            SkillEnvHelper skill = new SkillEnvHelper();
            skill.aEnv = new SkillEnv(this, aSkillInfo);
            skill.nSkillId = nSkillId;
            m_ltSkillExpEnvs.Add(skill);
            return skill.aEnv;
        }

        /// <summary>
        /// Get-or-create, then set the level. aSkillInfo is used only when the entry is created, so
        /// a later call with different info keeps the first one; UseSkill passes none.
        /// </summary>
        public void SetSkillEnv(int nSkillId, int nLevel, CSkillBase aSkillInfo = null)
        {
            SkillEnv ev = GetSkillExpEnv(nSkillId);
            if (ev == null) ev = AddSkillExpEnv(nSkillId, aSkillInfo);
            ev.SetCurSkillLevel(nLevel);
        }

        /// <summary>
        /// Returns true when a new skill may start. In E_None nothing is done; in E_HandsBack the
        /// current skill is finished as broken first. While a skill is in hands-up or casting, it
        /// needs the current skill's BeCanBreak and the next skill's IsCanBreakOther; with no next
        /// skill given, this returns false.
        /// </summary>
        public virtual bool BreakUpSkill(SkillTemplate iSkillNext = null)
        {
            if (EStatus == TSkillStatus.E_None || EStatus == TSkillStatus.E_HandsBack)
            {
                if (EStatus == TSkillStatus.E_HandsBack)
                    OnSkillFinished(true);
                return true;
            }
            else if (m_iCurSkillData != null && iSkillNext != null)
            {
                if (m_iCurSkillData.BeCanBreak && iSkillNext.IsCanBreakOther)
                {
                    OnSkillFinished(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Side-effect-free check: it returns true only in E_HandsBack. Unlike BreakUpSkill, it
        /// returns false in E_None and finishes nothing.
        /// </summary>
        public virtual bool SkillCanBreakUp()
        {
            if (EStatus == TSkillStatus.E_None || EStatus == TSkillStatus.E_HandsBack)
            {
                if (EStatus == TSkillStatus.E_HandsBack)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// False when no skill is running or the template has no canmove value; otherwise the
        /// value's ToBool result.
        /// </summary>
        public virtual bool BeSkillCanMove()
        {
            return m_iCurSkillData != null && m_iCurSkillData.canmove != null && m_iCurSkillData.canmove.ToBool();
        }

        public virtual bool BeUsingSkill()
        {
            return m_iCurSkillData != null;
        }

        /// <summary>
        /// Removes the effects on the owner's model that were tagged with the current skill id,
        /// then finishes the skill as broken. Effects added to targets are not removed here.
        /// </summary>
        public virtual void StopSkill()
        {
            if (null != m_iCurSkillData)
            {
                Owner.ModelComponent.DelEffectsByTag(m_iCurSkillData.id);
            }
            OnSkillFinished(true);
        }

        public virtual void Update(float fDelta)
        {
        }

        /// <summary>
        /// Starts the owner's small-shift secondary state toward v3MoveTarget. The config time is
        /// in milliseconds, so smallfollow_time 300 gives 0.3 seconds; with no config the duration
        /// is 0.
        /// </summary>
        protected void CheckSkillSmallFollow(SkillTemplate datSkill, bool bSmallFollow, Vector3 v3MoveTarget)
        {
            if (!bSmallFollow)
            {
                return;
            }

            float fFollowTime = 0;
            GameConfigData gcData = GameConfigData.Get();
            if (gcData != null)
            {
                fFollowTime = gcData.smallfollow_time / 1000f;
            }
            Owner.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallShift, fFollowTime, v3MoveTarget);
        }

        /// <summary>
        /// Maps the stage type to a status. Any other stage type leaves the status unchanged.
        /// </summary>
        protected void HandleSkillStageStatus(SkillTemplate.SkillStageList stStage)
        {
            switch (stStage.eStageType)
            {
                case SkillTemplate.TStageType.EHandsUp:
                    ChangeStatus(TSkillStatus.E_HandsUp);
                    break;
                case SkillTemplate.TStageType.ECasting:
                    ChangeStatus(TSkillStatus.E_Casting);
                    break;
                case SkillTemplate.TStageType.EHandsBack:
                    ChangeStatus(TSkillStatus.E_HandsBack);
                    break;
            }
        }

        /// <summary>
        /// Returns the size field of the monster or role data behind the sprite. Other sprite
        /// types, a missing cast or missing data give 0.
        /// </summary>
        private float GetSpriteCollider(CSprite aSprite)
        {
            if (aSprite.SpriteType == CSprite.ESpriteType.Monster)
            {
                CMonsterSprite aM = (CMonsterSprite)aSprite;
                if (aM.DataMonster != null)
                {
                    return aM.DataMonster.size;
                }
            }
            else if (aSprite.SpriteType == CSprite.ESpriteType.PlayerOther ||
                aSprite.SpriteType == CSprite.ESpriteType.PlayerSelf ||
                aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
            {
                CPlayerSpriteBase aP = aSprite as CPlayerSpriteBase;
                if (aP != null)
                {
                    RoleBase aData = aP.DataRoleBase;
                    if (aData != null)
                    {
                        return aData.size;
                    }
                }
            }
            return 0f;
        }

        protected void HandleSkillStageMove(SkillTemplate.SkillStageList stStage, CSprite spSelectedAim)
        {
        }

        /// <summary>
        /// Hook run by HandleSkillStageStart when a stage has just switched the status to
        /// hands-back.
        /// </summary>
        protected virtual void HandleSkillHandsBackStage()
        { }

        /// <summary>
        /// Entry point for every stage, called directly for stage 0 and through
        /// OnSkillStageWillStart for later stages.
        /// </summary>
        protected void HandleSkillStageStart(CSkillStageInfo aStageInfo, CSprite.SkillRelatedType selfRelated)
        {
            // The status is set first so the hands-back check at the end of this method sees the
            // new stage.
            HandleSkillStageStatus(aStageInfo.aStageList);

            // Targets are taken as a snapshot at the moment the stage starts. The result is null
            // when the aim is missing or destroyed, and it aliases m_ltTmpAim.
            List<CSprite> ltSnapShotSpriteInfo = GetAllSkillTargets(m_iCurSkillData, aStageInfo.aSelectedAim);
            // Hit handling runs for stages flagged as hurting, and also for any stage when the
            // owner is self-related.
            if ((aStageInfo.aStageList != null && aStageInfo.aStageList.bHurt) ||
                selfRelated == CSprite.SkillRelatedType.SelfRelated)
            {
                // Only for the local player's own sprite: each living target that is a monster
                // gets the owner as its target, and its head info is shown.
                if (Owner.BeSelf())
                {
                    if (aStageInfo != null && ltSnapShotSpriteInfo != null)
                    {
                        for (int i = 0; i < ltSnapShotSpriteInfo.Count; i++)
                        {
                            if (!ltSnapShotSpriteInfo[i].IsDestroy)
                            {
                                CMonsterSprite aMonsterSprite = ltSnapShotSpriteInfo[i] as CMonsterSprite;
                                if (aMonsterSprite != null)
                                {
                                    aMonsterSprite.TargetId = Owner.SpriteId;
                                }
                                if (null != m_iMoudleplay.World.EventShowHeadInfo)
                                {
                                    m_iMoudleplay.World.EventShowHeadInfo(ltSnapShotSpriteInfo[i]);
                                }
                            }
                        }
                    }
                }

                // Both calls receive the same snapshot list; ShowSkillHitEffect returns early when
                // it is null or empty.
                ShowSkillHitEffect(aStageInfo.aSkillTemp, ltSnapShotSpriteInfo);

                CountCombo(aStageInfo.aSkillTemp, ltSnapShotSpriteInfo);
            }
            float fTimeScaleBy = 1f;

            if (aStageInfo.aSkillTemp != null && aStageInfo.aSkillTemp.bNormalSkill)
            {
                // Attack speed shortens normal-skill stages: an E_AtkSpeed of 200 gives a scale of
                // 1 - 0.2 = 0.8, so a 1.0 s stage ends after 0.8 s. Other skills keep a scale of
                // 1.
                fTimeScaleBy = 1f - Owner.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_AtkSpeed] * 0.001f;
            }

            if (Owner != null && Owner.ModelComponent != null)
            {
                // Each adjust id is looked up in the intermediate source table first and then in
                // the plain source table; ids found in neither are skipped.
                if (aStageInfo.aStageList.arrEffectPosAdjust != null && aStageInfo.aStageList.arrEffectPosAdjust.Length > 0)
                {
                    SourceData aEffectPosAdjust = null;
                    SourceIntermData aInterm = null;
                    for (int i = 0; i < aStageInfo.aStageList.arrEffectPosAdjust.Length; i++)
                    {
                        if (AData<SourceIntermData>.Dict.TryGetValue(aStageInfo.aStageList.arrEffectPosAdjust[i], out aInterm))
                        {
                            Owner.ModelComponent.ArtEffectRefreshPosition(aInterm.GetSourcePath(m_spOwner.BeSelf() || m_spOwner.IsSelfRelated()));
                        }
                        else if (AData<SourceData>.Dict.TryGetValue(aStageInfo.aStageList.arrEffectPosAdjust[i], out aEffectPosAdjust))
                        {
                            Owner.ModelComponent.ArtEffectRefreshPosition(aEffectPosAdjust.SourcePath);
                        }
                    }
                }
            }

            // A stage with a length schedules its own end after the scaled time. A stage without
            // one ends at once, so a last stage with no length finishes the skill before this
            // method returns.
            if (aStageInfo.aStageList.fTimeLength != null)
                TimeCallBack.BeginForParamCallBack(this,
                    aStageInfo.aStageList.fTimeLength.ToFloat(0f, GetSkillExpEnv(aStageInfo.aSkillTemp.id)) * fTimeScaleBy, aStageInfo,
                    OnSkillStageWillEnd, TimeCallBack.E_Style.E_Style_Once);

            else HandleSkillStageEnd(aStageInfo);

            // If the stage end above already finished the skill, the status is E_None and the hook
            // is not called.
            if (EStatus == TSkillStatus.E_HandsBack)
            {
                HandleSkillHandsBackStage();
            }
        }

        /// <summary>
        /// Timer callback for a stage end; parameters that are not a CSkillStageInfo are ignored.
        /// </summary>
        private void OnSkillStageWillEnd(object iTarget, object obj)
        {
            if (obj is CSkillStageInfo)
            {
                CSkillStageInfo aStageInfo = (CSkillStageInfo)obj;
                HandleSkillStageEnd(aStageInfo);
            }
        }

        /// <summary>
        /// Only the end of the last stage finishes the skill, counted as not broken. Ends of
        /// earlier stages do nothing, because the next stage start has its own timer set in
        /// CastSkill.
        /// </summary>
        protected void HandleSkillStageEnd(CSkillStageInfo aStageInfo)
        {
            if (aStageInfo.aStageList.bLastStage(aStageInfo.aSkillTemp))
            {
                OnSkillFinished(false);
            }

        }

        /// <summary>
        /// Needs a live selected aim even for the self-centred shapes and returns null without one.
        /// It reads m_iCurSkillData.id for the formula environment, so it must run while a skill is
        /// current. Area types with no case return an empty list.
        /// </summary>
        protected List<CSprite> GetAllSkillTargets(SkillTemplate datSkill, CSprite spSelecteAim)
        {
            if ((null == datSkill) || (null == spSelecteAim) || (spSelecteAim.IsDestroy)) return null;
            m_ltTmpAim.Clear();

            CRoamSprite aSprite = null;
            switch (datSkill.area_type)
            {
                // Single-target skills take the aim as given, without the IsAimRight filter.
                case SkillTemplate.EAreaType.TargetSelect:
                    {
                        if (spSelecteAim != null)
                            m_ltTmpAim.Add(spSelecteAim);
                        break;
                    }
                // Circle centred on the selected aim, measured on the XZ plane. The aim must be a
                // CRoamSprite, otherwise the list stays empty; every sprite in the world, the aim
                // included, must pass IsAimRight.
                case SkillTemplate.EAreaType.TargetSphere:
                case SkillTemplate.EAreaType.TargetPointSphere:
                    {
                        if (spSelecteAim != null)
                        {
                            CRoamSprite aSpSelected = spSelecteAim as CRoamSprite;
                            if (aSpSelected != null)
                            {
                                List<CSprite> ltTargets = m_iMoudleplay.World.SpriteList;
                                float fRadius = datSkill.pram.radius.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id));
                                Vector3 v3Start = Vector3.zero;
                                v3Start.x = aSpSelected.Controller.Position.x;
                                v3Start.z = aSpSelected.Controller.Position.z;
                                Vector3 v3End = Vector3.zero;
                                for (int i = 0; i < ltTargets.Count; i++)
                                {
                                    aSprite = ltTargets[i] as CRoamSprite;
                                    if (aSprite != null)
                                    {
                                        if (datSkill.IsAimRight(aSprite, Owner))
                                        {
                                            v3End.x = aSprite.Controller.Position.x;
                                            v3End.z = aSprite.Controller.Position.z;
                                            if (Vector3.Distance(v3Start, v3End) <= fRadius)
                                                m_ltTmpAim.Add(aSprite);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                case SkillTemplate.EAreaType.TargetBetweenSelfLine:
                case SkillTemplate.EAreaType.SelfLine:
                    {
                        float fLength = 0;
                        float fFromSelfToStart = 0;
                        float fReg = 0;
                        float fSkillLength = 0f;
                        float fSkillBackLine = 0f;
                        float fSkillWidth = 0f;
                        if (datSkill.pram != null)
                        {
                            if (datSkill.pram.length != null)
                                fSkillLength = datSkill.pram.length.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id));
                            if (datSkill.pram.backLine != null)
                                fSkillBackLine = datSkill.pram.backLine.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id));
                            if (datSkill.pram.width != null)
                                fSkillWidth = datSkill.pram.width.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id));
                        }
                        // Rectangle geometry: with length 6 and backLine 2, the full length is 8
                        // and its centre lies 8/2 - 2 = 2 units ahead of the owner, so the area
                        // runs from 2 units behind to 6 units ahead. The width is used as given.
                        fLength = fSkillLength + fSkillBackLine;
                        fFromSelfToStart = fLength / 2f - fSkillBackLine;
                        fReg = fSkillWidth;
                        Vector3 aEnd = Vector3.zero;
                        float fSelfAngle = Owner.Controller.EularAngle.y;
                        // Facing vector from the yaw in degrees: (sin y, 0, cos y), so yaw 0
                        // points along +Z and yaw 90 along +X. It is scaled to the centre offset
                        // and added to the owner's XZ position.
                        Vector3 aRayStart = new Vector3(Mathf.Sin(Owner.Controller.EularAngle.y * Mathf.PI / 180f), 0, Mathf.Cos(Owner.Controller.EularAngle.y * Mathf.PI / 180f)) *
                            fFromSelfToStart + new Vector3(Owner.Controller.Position.x, 0, Owner.Controller.Position.z);

                        // Debug cube covering the area, destroyed after 4 seconds.
                        if (m_bShowSkillRangeForTest)
                        {
                            GameObject aGo = GameObject.CreatePrimitive(PrimitiveType.Cube);
                            aGo.transform.position = new Vector3(aRayStart.x, Owner.Position.y, aRayStart.z);
                            aGo.transform.eulerAngles = Owner.EularAngle;
                            aGo.transform.localScale = new Vector3(datSkill.pram.width.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id)), 1f, fLength);
                            GameObject.Destroy(aGo, 4f);
                        }

                        List<CSprite> ltSprites = m_iMoudleplay.World.SpriteList;
                        for (int i = 0; i < ltSprites.Count; i++)
                        {
                            if (ltSprites[i] != null)
                            {
                                aSprite = ltSprites[i] as CRoamSprite;
                                if (aSprite != null)
                                {
                                    if (datSkill.IsAimRight(aSprite, Owner))
                                    {
                                        // Only x and z are copied into aEnd, and its y stays 0, so
                                        // height plays no part in the line test.
                                        aEnd.x = aSprite.Controller.Position.x;
                                        aEnd.z = aSprite.Controller.Position.z;

                                        // The rectangle test gets the centre, the owner's yaw, the
                                        // point, the width and the full length.
                                        if (CEngineTools.IsPointInARectWithXZAxis(aRayStart, fSelfAngle, aEnd, fReg, fLength))
                                        {
                                            m_ltTmpAim.Add(aSprite);
                                            if (m_bShowSkillRangeForTest)
                                            {
                                                GameObject aGo = GameObject.CreatePrimitive(PrimitiveType.Cube);
                                                aGo.transform.position = aSprite.Controller.Position + new Vector3(0, 2f, 0);
                                                GameObject.Destroy(aGo, 2f);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                case SkillTemplate.EAreaType.TargetBetweenSelfFan:
                case SkillTemplate.EAreaType.SelfFan:
                    {
                        // Sector centred on the owner's XZ position and opening along its yaw; a
                        // missing radius or angle counts as 0.
                        Vector3 aStart = Vector3.zero;
                        aStart.x = Owner.Controller.Position.x;
                        aStart.z = Owner.Controller.Position.z;
                        float fSkillRadius = 0f;
                        float fSkillAngle = 0f;
                        if (datSkill.pram != null)
                        {
                            if (datSkill.pram.radius != null)
                                fSkillRadius = datSkill.pram.radius.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id));
                            if (datSkill.pram.angle != null)
                                fSkillAngle = datSkill.pram.angle.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id));
                        }

                        float fSelfAngle = Owner.Controller.EularAngle.y;

                        List<CSprite> ltSprites = m_iMoudleplay.World.SpriteList;
                        for (int i = 0; i < ltSprites.Count; i++)
                        {
                            if (ltSprites[i] != null)
                            {
                                aSprite = ltSprites[i] as CRoamSprite;
                                if (aSprite != null)
                                {
                                    if (datSkill.IsAimRight(aSprite, Owner))
                                    {
                                        // This test gets the target's full controller position,
                                        // while the sector start has y set to 0.
                                        if (CEngineTools.IsPointInASectorWithXZAxis(aStart, fSkillRadius, fSkillAngle, fSelfAngle, aSprite.Controller.Position))
                                        {
                                            m_ltTmpAim.Add(aSprite);
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                // Circle around the owner using the sprites' Position on the XZ plane. The radius
                // formula is evaluated again for each sprite that passes IsAimRight.
                case SkillTemplate.EAreaType.NoTargetSelfSphere:
                    {
                        for (int i = 0; i < m_iMoudleplay.World.SpriteList.Count; i++)
                        {
                            if (m_iMoudleplay.World.SpriteList[i] != null)
                            {
                                aSprite = m_iMoudleplay.World.SpriteList[i] as CRoamSprite;
                                if (datSkill.IsAimRight(aSprite, Owner))
                                {
                                    float fDis = Vector3.Distance(new Vector3(Owner.Position.x, 0, Owner.Position.z),
                                        new Vector3(aSprite.Position.x, 0, aSprite.Position.z));
                                    if (datSkill != null && datSkill.pram != null && fDis <= datSkill.pram.radius.ToFloat(0f, GetSkillExpEnv(m_iCurSkillData.id)))
                                        m_ltTmpAim.Add(aSprite);
                                }
                            }
                        }
                        break;
                    }
            }
            return m_ltTmpAim;
        }

        /// <summary>
        /// The three Play*SkillEffect helpers each attach one quality variant of an intermediate
        /// source to the sprite, tagged with the current skill id, and do nothing when that
        /// variant's path is empty.
        /// </summary>
        private void PlayHighSkillEffect(SourceIntermData interm, CSprite roamSprite)
        {
            if (!String.IsNullOrEmpty(interm.mSourceDataHigh))
            {
                roamSprite.ModelComponent.AddArtEffect(interm.mSourceDataHigh, m_iCurSkillData.id);
            }
        }

        private void PlayMiddleSkillEffect(SourceIntermData interm, CSprite roamSprite)
        {
            if (!String.IsNullOrEmpty(interm.mSourceDataMiddle))
            {
                roamSprite.ModelComponent.AddArtEffect(interm.mSourceDataMiddle, m_iCurSkillData.id);
            }
        }

        private void PlayLowSkillEffect(SourceIntermData interm, CSprite roamSprite)
        {
            if (!String.IsNullOrEmpty(interm.mSourceDataLow))
            {
                roamSprite.ModelComponent.AddArtEffect(interm.mSourceDataLow, m_iCurSkillData.id);
            }
        }

        /// <summary>
        /// Plays only ids found in the intermediate source table. Any quality other than High or
        /// Middle, Low included, uses the low variant.
        /// </summary>
        private void PlaySkillEffect(int interm_id, E_ResourceType sourceType, CSprite roamSprite)
        {
            SourceIntermData intermData;
            if (AData<SourceIntermData>.Dict.TryGetValue(interm_id, out intermData))
            {
                if (sourceType == E_ResourceType.High)
                {
                    PlayHighSkillEffect(intermData, roamSprite);
                    return;
                }
                else if (sourceType == E_ResourceType.Middle)
                {
                    PlayMiddleSkillEffect(intermData, roamSprite);
                    return;
                }
                else if (sourceType == E_ResourceType.Low)
                {
                    PlayLowSkillEffect(intermData, roamSprite);
                    return;
                }
                else
                {
                    PlayLowSkillEffect(intermData, roamSprite);
                }
            }
        }

        /// <summary>
        /// Returns with no state change when the template is missing or the owner has no model
        /// body; the skill then never becomes current, yet UseSkill still reports success.
        /// </summary>
        protected void CastSkill(SkillTemplate datSkill, CSprite spSelectedAim)
        {
            if (datSkill == null || m_spOwner == null || m_spOwner.ModelComponent == null || m_spOwner.ModelComponent.HaveBody == false)
                return;

            // Tower skills keep the owner's facing and set a look-at target to the aim's transform
            // instead; other aimed skills turn the owner toward the aim position.
            bool bSetSkillLooAtTarget = (datSkill.SkillDistanceType == SkillTemplate.ESkillDistanceType.TowerSkill);

            if (datSkill.IsNeedAim() && spSelectedAim != null && !bSetSkillLooAtTarget)
                m_spOwner.LookAt(spSelectedAim.Position);

            if (bSetSkillLooAtTarget && spSelectedAim != null)
                m_spOwner.SetCreateLookAtTarget(spSelectedAim.ModelTransform);

            // Set before any stage runs so that target gathering, effect tags and the formula
            // environment lookups can read it.
            m_iCurSkillData = datSkill;
            // Camera animation and filter only play for the local player or self-related owners.
            // The filter is keyed by skill id so that OnSkillFinished can remove it.
            if (m_spOwner.BeSelf() || m_spOwner.IsSelfRelated())
            {
                if (!string.IsNullOrEmpty(datSkill.cameraActionName))
                {
                    m_iMoudleplay.World.PlayCameraAnimation(datSkill.cameraActionName);
                }
                //释放镜头滤镜
                if (datSkill.cameraFilterId != null && datSkill.cameraFilterId.ToInt() > 0)
                {
                    m_iMoudleplay.World.AddCameraFilter(datSkill.id, datSkill.cameraFilterId.ToInt());
                }
                _hiddenEffect = false;
            }
            else
            {
                _hiddenEffect = m_iMoudleplay.Master.LogicSetting.AudioConfigSetter.ShieldOtherPlayerSkillEffects;
            }
            if (!_hiddenEffect)
            {
                MathValueData releaseEffect = null;
                int JobStep = 0;
                if (m_spOwner is CPlayerSpriteBase)
                    JobStep = (m_spOwner as CPlayerSpriteBase).TurnJobCount;

                // A release effect is chosen when the owner is related to the local player or aims
                // at it, or else only when the local player is within
                // const_fShowSkillEffectDistance. After a job turn (TurnJobCount > 0), normal
                // skills use resid_effetc_release_zhuan in place of resid_effect_release.
                if (m_spOwner.SelfRelated() != CSprite.SkillRelatedType.None ||
                    (spSelectedAim != null && spSelectedAim.BeSelf()))
                {
                    if (JobStep > 0 && datSkill.bNormalSkill)
                        releaseEffect = datSkill.resid_effetc_release_zhuan;
                    else
                        releaseEffect = datSkill.resid_effect_release;
                }
                else if (releaseEffect == null && m_iMoudleplay.World.Self != null &&
                            Vector3.Distance(m_iMoudleplay.World.Self.Position, m_spOwner.Position) <= const_fShowSkillEffectDistance)
                {
                    if (JobStep > 0 && datSkill.bNormalSkill)
                        releaseEffect = datSkill.resid_effetc_release_zhuan;
                    else
                        releaseEffect = datSkill.resid_effect_release;
                }

                if (m_spOwner != null && releaseEffect != null)
                {
                    // A formula evaluates to a comma-separated id string, so "101,202" adds two
                    // effects. Entries that are not integers are skipped, and an id missing from
                    // both tables still reaches AddArtEffect with an empty path.
                    if (releaseEffect.IsFormula)
                    {
                        string[] strEffectArr = releaseEffect.ToStr("", GetSkillExpEnv(datSkill.id)).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < strEffectArr.Length; i++)
                        {
                            int Effectid;
                            if (int.TryParse(strEffectArr[i], out Effectid))
                            {
                                string SourcePath = "";
                                SourceIntermData aInterm = null;
                                SourceData aEffectData = null;
                                if (AData<SourceIntermData>.Dict.TryGetValue(System.Convert.ToInt32(strEffectArr[i]), out aInterm))
                                {
                                    SourcePath = aInterm.GetSourcePath(m_spOwner.BeSelf() || m_spOwner.IsSelfRelated());
                                }
                                else if (AData<SourceData>.Dict.TryGetValue(System.Convert.ToInt32(strEffectArr[i]), out aEffectData))
                                {
                                    SourcePath = aEffectData.SourcePath;
                                }

                                m_spOwner.ModelComponent.AddArtEffect(SourcePath, datSkill.id);
                            }
                        }
                    }
                    else if (releaseEffect.arrMath != null)
                    {
                        List<int> lst_effids = new List<int>();
                        for (int i = 0; i < releaseEffect.arrMath.Length; i++)
                        {
                            MathValue a_test = releaseEffect.arrMath[i];
                            // Numeric entries are always added. When TurnJobCount is above 0,
                            // string entries before index TurnJobCount - 1 are skipped, and the
                            // one at that index is split on ':' and ends the scan. With three
                            // string entries and TurnJobCount 2, the second is used, so "7:8"
                            // gives ids 7 and 8. int.Parse throws on a piece that is not an
                            // integer.
                            if (a_test.GetType == MathValue.EType.String && JobStep > 0)
                            {
                                if (i != (JobStep - 1))
                                    continue;
                                string[] a_res_effs = a_test.ToStr().Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                for (int j = 0; j < a_res_effs.Length; j++)
                                {
                                    lst_effids.Add(int.Parse(a_res_effs[j]));
                                }
                                break;
                            }
                            lst_effids.Add(a_test.ToInt());
                        }
                        for (int i = 0; i < lst_effids.Count; i++)
                        {
                            int effectId = lst_effids[i];
                            string SourcePath = "";
                            SourceIntermData aInterm = null;
                            SourceData aEffectData = null;
                            if (AData<SourceIntermData>.Dict.TryGetValue(effectId, out aInterm))
                            {
                                SourcePath = aInterm.GetSourcePath(m_spOwner.BeSelf() || m_spOwner.IsSelfRelated());
                            }
                            else if (AData<SourceData>.Dict.TryGetValue(effectId, out aEffectData))
                            {
                                SourcePath = aEffectData.SourcePath;
                            }
                            m_spOwner.ModelComponent.AddArtEffect(SourcePath, datSkill.id);
                        }
                    }
                }
            }
            // Cleared here and set back to true by OnSkillFinished, so the flag tracks whether
            // this cast has finished.
            m_spOwner.ModelComponent.AnimatorSetBool("SkillFinish", false);
            // Attack speed is stored in thousandths; for normal skills an E_AtkSpeed of 200 plays
            // the animation at 1 + 0.2 = 1.2 times speed, while other skills play at 1.
            float fSpeed = m_spOwner.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_AtkSpeed] * 0.001f;
            float fTimeScaleBy = 1f;
            if (datSkill.bNormalSkill)
            {
                fTimeScaleBy = 1f + fSpeed;
            }
            if (!string.IsNullOrEmpty(datSkill.action))
            {
                if (-1000000000f == fSpeed)
                    fSpeed = 0;
                // The returned helper is kept so that OnSkillFinished can remove this speed entry
                // by its index.
                aSpeedHelper = m_spOwner.ModelComponent.AnimatorSpeed(fTimeScaleBy, 200);
                m_spOwner.ModelComponent.AnimatorPlay(datSkill.action, false);
            }

            // With no stages, the skill stays current with an unchanged status until
            // OnSkillFinished runs, for example through StopSkill or the next UseSkill.
            if (datSkill.stageList == null || datSkill.stageList.Length == 0)
                return;

            float fDefer = 0f;

            if (datSkill.stageList != null)
            {
                // Stage 0 starts at once; stage i starts after the summed unscaled lengths of the
                // stages before it. Lengths 0.3, 0.5 and 0.4 give starts at 0, 0.3 and 0.8 s. Null
                // entries are skipped, and a stage with no length adds 0, so the next stage starts
                // at the same time.
                for (int i = 0; i < datSkill.stageList.Length; i++)
                {
                    if (datSkill.stageList[i] != null)
                    {
                        CSkillStageInfo aStageInfo = new CSkillStageInfo();
                        aStageInfo.aStageList = datSkill.stageList[i];
                        aStageInfo.aSelectedAim = spSelectedAim;
                        aStageInfo.aSkillTemp = datSkill;

                        if (i == 0)
                            HandleSkillStageStart(aStageInfo, m_spOwner.SelfRelated());
                        else
                            TimeCallBack.BeginForParamCallBack(this, fDefer, aStageInfo, OnSkillStageWillStart, TimeCallBack.E_Style.E_Style_Once);

                        if (datSkill.stageList[i].fTimeLength != null)
                        {
                            float fValue = datSkill.stageList[i].fTimeLength.ToFloat(0f, GetSkillExpEnv(datSkill.id));
                            fDefer += datSkill.stageList[i].fTimeLength.ToFloat(0f, GetSkillExpEnv(datSkill.id));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback for stages after the first; the owner's self-relation is read again at
        /// the moment the stage fires.
        /// </summary>
        private void OnSkillStageWillStart(object iTarget, object obj)
        {
            if (obj is CSkillStageInfo)
            {
                CSkillStageInfo aStageInfo = (CSkillStageInfo)obj;
                HandleSkillStageStart(aStageInfo, m_spOwner.SelfRelated());
            }
        }

        private AnimationSpeedHelper aSpeedHelper;

        /// <summary>
        /// Returns false only when the owner is not active. Otherwise it returns true, even when
        /// the skill id has no template, because CastSkill then simply returns.
        /// </summary>
        public bool UseSkill(BUseSkillMsg31 msg)
        {
            if (m_spOwner.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                return false;
            }

            if (BeUsingSkill())//是否正在使用技能
            {
                StopSkill();
            }

            // Records the level from the message before casting, so stage formulas evaluate at
            // this level.
            SetSkillEnv(msg.skillId, msg.level);

            SkillTemplate aSkillData = null;
            AData<SkillTemplate>.Dict.TryGetValue(msg.skillId, out aSkillData);

            // The server's direction is applied as the yaw in degrees before casting, and the line
            // and fan areas measure from it.
            m_spOwner.Controller.EularAngle = new Vector3(0f, msg.dir, 0f);

            // May be null; aimed area shapes then find no targets.
            CSprite ssTarget = m_iMoudleplay.World.GetSprite(msg.targetId);

            // 小碎步朝向并移动到目标位置
            if (msg.microFollow)
            {
                // The server's 2D shift position is mapped to x and z, converted to a Unity
                // position and then to a scene position.
                CheckSkillSmallFollow(aSkillData, msg.microFollow, CEngineTools.GetScenePos(m_iMoudleplay.World.GetUnityPosByServer(new Vector3(msg.shiftPos.x, 0, msg.shiftPos.y))));
            }

            CastSkill(aSkillData, ssTarget);

            if (null != EventUseSkill) EventUseSkill(msg.skillId);

            return true;
        }

        /// <summary>
        /// Attaches each hit effect id to every active target except the owner, then flashes the
        /// targets.
        /// </summary>
        public void ShowSkillHitEffect(SkillTemplate datSkill, List<CSprite> ltAim)
        {

            if ((datSkill == null) || (ltAim == null) || (ltAim.Count <= 0)) return;

            if (datSkill.resid_effect_hit != null && datSkill.resid_effect_hit.arrMath != null && datSkill.resid_effect_hit.arrMath.Length > 0)
            {
                // Device quality decides which intermediate variant PlaySkillEffect uses.
                E_ResourceType sourceType = PerformanceDeviceManager.GetInstance().AccuracyData.ResourceEffctAnother;
                for (int k = 0; k < datSkill.resid_effect_hit.arrMath.Length; k++)
                {
                    SourceData aINTCData1 = null;
                    int effectId1 = datSkill.resid_effect_hit.arrMath[k].ToInt();
                    // Each id must have a SourceData entry with a path, even when the effect is
                    // then played through the intermediate table.
                    AData<SourceData>.Dict.TryGetValue(effectId1, out aINTCData1);
                    if (aINTCData1 != null && !String.IsNullOrEmpty(aINTCData1.SourcePath))
                    {
                        for (int j = 0; j < ltAim.Count; j++)
                        {
                            if (ltAim[j] != null && ltAim[j].ModelComponent != null &&
                                ltAim[j].MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Active &&
                                ltAim[j].SpriteId != Owner.SpriteId)
                            {
                                // Ids of at least 10,000,000 (in float arithmetic) are attached
                                // directly from SourceData with tag 0; smaller ids go through
                                // PlaySkillEffect and are tagged with the current skill id.
                                if (effectId1 * 0.0000001f >= 1)
                                {
                                    ltAim[j].ModelComponent.AddArtEffect(aINTCData1.SourcePath, 0);
                                }
                                else
                                {
                                    PlaySkillEffect(effectId1, sourceType, ltAim[j]);
                                }
                            }
                        }
                    }
                }
            }

            //白化
            for (int i = 0; i < ltAim.Count; i++)
            {
                // The flash skips no one by owner id, so any active sprite in the list can flash,
                // provided CanBeAttackWhite allows it or flash debugging is on.
                if (ltAim[i] != null && ltAim[i].ModelComponent != null && ltAim[i].MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Active)
                {
                    CRoamSprite roamSprite = ltAim[i] as CRoamSprite;

                    if (roamSprite != null)
                    {
                        if (roamSprite.CanBeAttackWhite() || Main.Instance.OpenFlashDebug)
                            roamSprite.ShowDeamageWhite();
                    }
                }
            }

        }

        /// <summary>
        /// Hook that receives the same target snapshot as the hit effects.
        /// </summary>
        protected virtual void CountCombo(SkillTemplate datSkill, List<CSprite> ltAim)
        { }

        /// <summary>
        /// The camera filter is removed while m_iCurSkillData still holds the filter id, which is
        /// why the skill is cleared last. StopAllSelf cancels any pending stage starts and ends of
        /// this cast.
        /// </summary>
        public virtual void OnSkillFinished(bool bBreakUp = false)
        {
            if (m_spOwner != null)
            {
                if (m_spOwner.ModelComponent != null)
                {
                    if (aSpeedHelper != null)
                        m_spOwner.ModelComponent.RemoveAnimatorSpeed(aSpeedHelper.Index);
                    m_spOwner.ModelComponent.AnimatorSetBool("SkillFinish", true);
                }
            }
            else
            {
                BLog.E(this, "The m_spOwner Is Null");
            }

            //结束镜头滤镜
            if (Owner != null && (Owner.BeSelf() || Owner.IsSelfRelated()) && m_iCurSkillData != null &&
                m_iCurSkillData.cameraFilterId != null && m_iCurSkillData.cameraFilterId.ToInt() > 0 &&
                m_iMoudleplay != null && m_iMoudleplay.World != null)
            {
                m_iMoudleplay.World.RemoveCameraFilter(m_iCurSkillData.id);
            }

            TimeCallBack.StopAllSelf(this);
            ChangeStatus(TSkillStatus.E_None);
            m_iCurSkillData = null;
        }

        private void ChangeStatus(TSkillStatus eStatus)
        {
            m_eStatus = eStatus;
        }

        /// <summary>
        /// Pairs a skill id with its environment for the linear search in GetSkillExpEnv.
        /// </summary>
        private class SkillEnvHelper
        {
            public SkillEnv aEnv;
            public int nSkillId;
        }
    }
}
