/*
 * Turns the server's combat messages into client-side sprite changes, death and relive windows,
 * and events that other game code subscribes to. Create registers one handler per message id with
 * ATPackage, and Release unregisters the same handler and id pairs, so the two lists must stay in
 * step. Each handler looks up the affected sprite in m_iMoudlePlay.World and returns quietly when
 * it is absent. It then updates that sprite's state, properties, buffs or position and raises the
 * matching public delegate, which is null-checked first. The relive, death and notice windows are
 * created lazily and closed either when the own sprite relives or on Release.
 */
#region

using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

#endregion

namespace RENLABEX.Game
{
    /// <summary>
    /// All incoming combat traffic is routed through the host play module passed to the
    /// constructor; every handler reaches the world, role info and other logic objects through it.
    /// </summary>
    public class CLogicFight : CLogicBase
    {
        #region Delegate

        /// <summary>
        /// Receives a CDamageInfo built from one server DamageInfo entry, once per entry in a
        /// damage message.
        /// </summary>
        public delegate void DelegateRoamSpriteDamage(CDamageInfo aDamageInfo);

        /// <summary>
        /// The int is the raw recovery value from the server, and the type is the server's int cast
        /// to ERecoveryType.
        /// </summary>
        public delegate void DelegateRoamSpriteRecovery(CSprite aSprite, ERecoveryType type, int nValue);

        /// <summary>
        /// Raised with false after the own sprite dies and its death window is chosen, and with
        /// true after it relives.
        /// </summary>
        public delegate void DelegateSelfDeadOrRelive(bool bRelive);

        /// <summary>
        /// The first argument is the target id from the broadcast, and the list holds one entry per
        /// hurt record in the same order.
        /// </summary>
        public delegate void DelegateFloatingHurt(int nAimSpriteID, List<CFloatingHurtInfo> ltFloatingHurt);

        public delegate void DelegateSpriteDead(CRoamSprite aSprite);

        public delegate void DelegateSpriteRelive(CRoamSprite aSprite);

        public delegate void DelegateSpriteAddBuff(CSprite aSprite, CBuffData aBuff);

        public delegate void DelegateSpriteDelBuff(CSprite aSprite, int buffId);

        /// <summary>
        /// The dictionary maps property id to the change against the previously stored value, or to
        /// the raw value when the sprite did not have that property yet.
        /// </summary>
        public delegate void DelegateSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList);

        public delegate void DelegateSpriteUpdatePKState(CSprite aSprite);

        public delegate void DelegateHandleFightState(CSprite aSprite);

        public delegate void DelageteUpdateRoleWeight(int nAddWeight);

        public delegate void DeleagetReliveResult(bool bResult);

        public delegate void DelegateUpdateFightState(bool bState);

        #endregion Delegate

        #region Event

        /// <summary>
        /// These are public delegate fields, not C# events, so subscribers add themselves with +=
        /// and any holder can also replace or invoke them; each handler checks for null before
        /// invoking.
        /// </summary>
        public DelegateRoamSpriteDamage EventRoamSpriteDamage;
        public DelegateRoamSpriteRecovery EventSpriteRecovery;
        public DelegateSelfDeadOrRelive EventSelfDeadOrRelive;
        public DelegateFloatingHurt EventFloatingHurt;
        public DelegateSpriteDead EventSpriteDead;
        public DelegateSpriteRelive EventSpriteRelive;
        public DelegateSpriteAddBuff EventSpriteAddBuff;
        public DelegateSpriteDelBuff EventSpriteDelBuff;
        public DelegateSpritePropertyChange EventSpritePropertyChange;
        public DelegateSpriteUpdatePKState EventSpriteUpdatePKState;
        /// <summary>
        /// Shares the PK-state delegate type but is raised from the fight-state handler, and only
        /// for the sprite currently aimed at by InteractionAimLogic.
        /// </summary>
        public DelegateSpriteUpdatePKState EventAimSpriteUpdate;
        public DelegateHandleFightState EventHandleFightState;
        public DelageteUpdateRoleWeight EventUpdateRoleWeight;
        public DeleagetReliveResult EventReliveResult;
        public DelegateUpdateFightState EventUpdateFightState;

        #endregion Event

        #region Enum

        /// <summary>
        /// Values arrive as a plain int from the server and are cast without a range check, so an
        /// int outside 0–17 becomes an unnamed enum value rather than failing.
        /// </summary>
        public enum EDamageType
        {
            E_DamageNormal = 0,
            E_DamageCrit = 1,
            E_DamageWreck = 2,
            E_DamageCombo = 3,
            E_DamageBuff = 4,
            E_Miss = 5,
            E_Rebond = 6,
            E_DamageBash = 7, //冲撞伤害
            EDT_Dodge = 8,
            EDT_Block = 9,
            EDT_Immunity = 10,
            EDT_Crit = 11,
            EDT_Heal = 12,
            DAMAGE_CRIT = 13,
            DAMAGE_DIVERT = 14,
            DAMAGE_MISS = 15,
            DAMAGE_SUPER_NODEL = 16,
            DAMAGE_TOXIC = 17,
        }

        /// <summary>
        /// Cast directly from the recovery message's int type, so the server's numbering must match
        /// these values.
        /// </summary>
        public enum ERecoveryType
        {
            E_Buff = 0,
            E_SuckBlood = 1,
            E_Relive = 2,
        }

        #endregion Enum

        #region Struct

        /// <summary>
        /// A client-side copy of one server DamageInfo, so subscribers to EventRoamSpriteDamage do
        /// not depend on the message type.
        /// </summary>
        public class CDamageInfo
        {
            public int nAttackerId; // 攻击方
            public int nAimSpriteID; // 受击方
            public EDamageType eDamageType;
            public bool bMinAttack;
            public bool bIgnoreDef;
            public int nDamageValue; // 伤害值
            public bool bUseTmpAtk;
            public bool bHitBlock; // 技能被挡

            /// <summary>
            /// Copies each field one to one; type is cast straight to EDamageType.
            /// </summary>
            public CDamageInfo(DamageInfo aInfo)
            {
                nAttackerId = aInfo.attackerId;
                nAimSpriteID = aInfo.spriteId;
                eDamageType = (EDamageType)aInfo.type;
                bMinAttack = aInfo.minAttack;
                bIgnoreDef = aInfo.ignoreDef;
                nDamageValue = aInfo.value;
                bUseTmpAtk = aInfo.useTmpAtk;
                bHitBlock = aInfo.hitBlock;
            }

            /// <summary>
            /// Leaves every field at its default: ids and damage 0, type E_DamageNormal, and all
            /// flags false.
            /// </summary>
            public CDamageInfo()
            {
            }
        }

        /// <summary>
        /// One row of a floating-hurt broadcast: a sprite id, its name and its hurt amount. The
        /// defaults cover a row that has not been filled.
        /// </summary>
        public class CFloatingHurtInfo
        {
            public string strName = "";
            public int nSpriteId = 0;
            public int nHurt = 0;
        }

        #endregion Struct

        #region Property

        /// <summary>
        /// Unlike the other window properties this one is not lazily created; it stays null until
        /// the own sprite dies in the general case, and it is set back to null after a relive or on
        /// Release.
        /// </summary>
        public UiReliveLogic ReliveLogic
        {
            get { return m_uiRelive; }
        }

        /// <summary> 天梯10v10 个人死亡倒计时 </summary>
        public UiLadderDeathLogic LadderDeath
        {
            // Built on first access with the host module, so just reading this property, for
            // example from CloseReliveWindow, creates the window object.
            get
            {
                if (m_uiLadderDeath == null)
                {
                    m_uiLadderDeath = new UiLadderDeathLogic(m_iMoudlePlay);
                }
                return m_uiLadderDeath;
            }
        }

        public UiDeathSneakReliveLogic DeathSneakReliveLogic
        {
            // Created lazily on first access; the ladder, expedition and solo-war death paths open
            // it.
            get
            {
                if (m_uiDeathSneakReliveLogic == null)
                {
                    m_uiDeathSneakReliveLogic = new UiDeathSneakReliveLogic(m_iMoudlePlay);
                }
                return m_uiDeathSneakReliveLogic;
            }
        }

        /// <summary> 死亡偷看界面 </summary>
        public UiDeathSneakLogic DeathSneakLogic
        {
            // Created lazily; CloseReliveWindow is the only code shown that touches it, so a call
            // there is enough to build it.
            get
            {
                if (m_uiDeathSneakLogic == null)
                {
                    m_uiDeathSneakLogic = new UiDeathSneakLogic(m_iMoudlePlay);
                }
                return m_uiDeathSneakLogic;
            }
        }

        public UiFloatingHurtInfoLogic UiFloatingHurtInfo
        {
            // Created lazily; HandleRecFloatingHurtMsg opens it for each non-empty hurt broadcast.
            get
            {
                if (m_aUiFloatingHurtInfo == null)
                {
                    m_aUiFloatingHurtInfo = new UiFloatingHurtInfoLogic(m_iMoudlePlay);
                }
                return m_aUiFloatingHurtInfo;
            }
        }

        #endregion Property

        #region Field

        /// <summary>
        /// One timer is shared by every stiff-animation reset, so scheduling a new reset stops the
        /// one still pending, and Release stops it for good.
        /// </summary>
        private TimeCallBack.Timer m_aStiffStopTimer = new TimeCallBack.Timer();

        #endregion Field

        /// <summary>
        /// Created on the first dragon-kill message and kept for later notices; Release closes it
        /// if showing and drops the reference.
        /// </summary>
        public UiDragonVeinNoticeLogic m_uiDragonVeinNoticeLogic; //龙脉击杀公告

        private UiReliveLogic m_uiRelive;
        private UiLadderDeathLogic m_uiLadderDeath; // 天梯死亡
        private UiDeathSneakLogic m_uiDeathSneakLogic; // 死亡偷看窗口
        private UiDeathSneakReliveLogic m_uiDeathSneakReliveLogic;

        /// <summary>
        /// The host module set in the constructor; almost every handler dereferences it without a
        /// null check, so it must be non-null before Create registers handlers.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Reused holders passed by reference to the shift-move control; each effect-move message
        /// reassigns their contents instead of allocating new ones.
        /// </summary>
        private RefValueType<Vector3> m_refTempPos = new RefValueType<Vector3>();
        private RefValueType<float> m_refFloat = new RefValueType<float>();
        private UiFloatingHurtInfoLogic m_aUiFloatingHurtInfo;

        public CLogicFight(CMoudlePlay aHostMoudle)
        {
            m_iMoudlePlay = aHostMoudle;
        }

        /// <summary>
        /// Each registration pairs a message id with its typed handler. Adding a handler here needs
        /// a matching unregister in Release, or the handler stays bound after this object is
        /// released.
        /// </summary>
        public override void Create()
        {
            base.Create();
            ATPackage.Instance.RegistResponseCallback<BDieMsg36>(36,
                HandleSpriteDead); //精灵死亡
            ATPackage.Instance.RegistResponseCallback<BUseSkillMsg31>(31,
                HandleSpriteUseSkill); //灵使用技能
            ATPackage.Instance.RegistResponseCallback<BSpriteReliveMsg38>(38,
                HandleSpriteRelive); //精灵复活
            ATPackage.Instance.RegistResponseCallback<SDamageMsg40>(40,
                HandleDamageMsg); //精灵受伤
            ATPackage.Instance.RegistResponseCallback<BPropUpdateMsg33>(33,
                HandlePropertyChangeMsg); //角色属性修改
            ATPackage.Instance.RegistResponseCallback<SHealthRecoveryMsg42>(42,
                HandleSpriteRecoveryMsg); //精灵回复
            ATPackage.Instance.RegistResponseCallback<SUseSkillResultMsg30>(30,
                HandleUseSkillResultMsg); //释放技能结果
            ATPackage.Instance.RegistResponseCallback<BFloatingStateChangeMsg44>(
                44, HandleFloatingStateMsg); //浮空状态改变
            ATPackage.Instance.RegistResponseCallback<BSpriteStateChangeMsg43>(43,
                HandleSpriteStatusChangeMsg); //精灵状态改变
            ATPackage.Instance.RegistResponseCallback<SRepelMonsterMsg46>(46,
                HandleRepelMonsterMsg); //击退
            ATPackage.Instance.RegistResponseCallback<BMonsterStiffMsg45>(45,
                HandleMonsterStiffMsg); //怪物僵直
            ATPackage.Instance.RegistResponseCallback<BFloatingHurtMsg140>(140,
                HandleRecFloatingHurtMsg); //接收伤害信息广播
            ATPackage.Instance.RegistResponseCallback<BOrganChangeSubStateMsg144>(
                144, HandleOrganSpriteSecChangeStatus); //建筑物改变状态
            ATPackage.Instance.RegistResponseCallback<SRoleBattleStateChangeMsg147>(
                147, HandleBattleStateChange); //处理战斗状态改变
            ATPackage.Instance.RegistResponseCallback<BEffectMovePosMsg155>(155,
                HandleEffectMoveMsg); //处理位移效果
            ATPackage.Instance.RegistResponseCallback<SMonsterLockTargetMsg165>(
                165, HandleMonsterLockTargetMsg);
            ATPackage.Instance.RegistResponseCallback<BBuffUpdateMsg34>(34,
                HandleBuffUpdateMsg); //更新BUFF
            ATPackage.Instance.RegistResponseCallback<BBuffDelMsg35>(35,
                HandleDelBuffMsg); //删除BUFF
            ATPackage.Instance.RegistResponseCallback<BUpdatePKStateMsg521>(521,
                HandlePkStatus);
            ATPackage.Instance.RegistResponseCallback<BFightStateMsg558>(558,
                HandleFightState); //战力发生变化
            ATPackage.Instance.RegistResponseCallback<SRoleReliveResultMsg697>(697,
                HandleRoleReliveResultMsg697);
            ATPackage.Instance.RegistResponseCallback<BDragonKillMsg442>(442,
                HandleBDragonKillMsg);
        }

        /// <summary>
        /// Mirrors Create's registrations with the same ids and handlers, then closes the windows
        /// this class owns and stops the pending stiff reset before the base release.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<BDieMsg36>(36,
                HandleSpriteDead); //精灵死亡
            ATPackage.Instance.UnregistResponseCallBack<BUseSkillMsg31>(31,
                HandleSpriteUseSkill); //灵使用技能
            ATPackage.Instance.UnregistResponseCallBack<BSpriteReliveMsg38>(38,
                HandleSpriteRelive); //精灵复活
            ATPackage.Instance.UnregistResponseCallBack<SDamageMsg40>(40,
                HandleDamageMsg); //精灵受伤
            ATPackage.Instance.UnregistResponseCallBack<BPropUpdateMsg33>(33,
                HandlePropertyChangeMsg); //角色属性修改
            ATPackage.Instance.UnregistResponseCallBack<SHealthRecoveryMsg42>(42,
                HandleSpriteRecoveryMsg); //精灵回复
            ATPackage.Instance.UnregistResponseCallBack<SUseSkillResultMsg30>(30,
                HandleUseSkillResultMsg); //释放技能结果
            ATPackage.Instance.UnregistResponseCallBack<BFloatingStateChangeMsg44>(
                44, HandleFloatingStateMsg); //浮空状态改变
            ATPackage.Instance.UnregistResponseCallBack<BSpriteStateChangeMsg43>(
                43, HandleSpriteStatusChangeMsg); //精灵状态改变
            ATPackage.Instance.UnregistResponseCallBack<SRepelMonsterMsg46>(46,
                HandleRepelMonsterMsg); //击退
            ATPackage.Instance.UnregistResponseCallBack<BMonsterStiffMsg45>(45,
                HandleMonsterStiffMsg); //怪物僵直
            ATPackage.Instance.UnregistResponseCallBack<BFloatingHurtMsg140>(140,
                HandleRecFloatingHurtMsg); //接收伤害信息广播
            ATPackage.Instance.UnregistResponseCallBack<BOrganChangeSubStateMsg144>(
                144,
                HandleOrganSpriteSecChangeStatus); //建筑物改变状态
            ATPackage.Instance.UnregistResponseCallBack<SRoleBattleStateChangeMsg147>(
                147, HandleBattleStateChange); //处理战斗状态改变
            ATPackage.Instance.UnregistResponseCallBack<BEffectMovePosMsg155>(155,
                HandleEffectMoveMsg); //处理位移效果
            ATPackage.Instance.UnregistResponseCallBack<SMonsterLockTargetMsg165>(
                165,
                HandleMonsterLockTargetMsg);
            ATPackage.Instance.UnregistResponseCallBack<BBuffUpdateMsg34>(34,
                HandleBuffUpdateMsg); //更新BUFF
            ATPackage.Instance.UnregistResponseCallBack<BBuffDelMsg35>(35,
                HandleDelBuffMsg); //删除BUFF
            ATPackage.Instance.UnregistResponseCallBack<BUpdatePKStateMsg521>(521,
                HandlePkStatus);
            ATPackage.Instance.UnregistResponseCallBack<BFightStateMsg558>(558,
                HandleFightState);
            ATPackage.Instance.UnregistResponseCallBack<SRoleReliveResultMsg697>(
                697, HandleRoleReliveResultMsg697);
            ATPackage.Instance.UnregistResponseCallBack<BDragonKillMsg442>(442, HandleBDragonKillMsg);

            // Only the general relive window and the dragon notice are closed and dropped here;
            // the lazily built death windows keep their instances.
            if (ReliveLogic != null)
            {
                ReliveLogic.Close();
                m_uiRelive = null;
            }

            if (m_uiDragonVeinNoticeLogic != null)
            {
                if (m_uiDragonVeinNoticeLogic.IsShowing)
                {
                    m_uiDragonVeinNoticeLogic.Close();
                }

                m_uiDragonVeinNoticeLogic = null;
            }

            // Stops the pending stiff-reset callback so it cannot run after release.
            TimeCallBack.StopAllSelf(m_aStiffStopTimer);
            base.Release();
        }

        /// <summary>
        /// Closes whichever death or relive windows are showing. Reading the three lazy properties
        /// creates any of them not yet built, while ReliveLogic is null-checked because it is not
        /// lazy.
        /// </summary>
        public void CloseReliveWindow()
        {
            if (DeathSneakLogic.IsShowing)
            {
                DeathSneakLogic.Close();
            }

            if (DeathSneakReliveLogic.IsShowing)
            {
                DeathSneakReliveLogic.Close();
            }

            if (LadderDeath.IsShowing)
            {
                LadderDeath.Close();
            }

            if (ReliveLogic != null && ReliveLogic.IsShowing)
            {
                ReliveLogic.Close();
            }
        }

        /// <summary>
        /// Closes the dragon-kill notice but keeps the instance, unlike Release, which also drops
        /// it.
        /// </summary>
        public void ClearKillNotice()
        {
            if (m_uiDragonVeinNoticeLogic != null && m_uiDragonVeinNoticeLogic.IsShowing)
            {
                m_uiDragonVeinNoticeLogic.Close();
            }
        }

        /// <summary>
        /// Builds the notice window on first use and adds the kill to it, so later kills reuse the
        /// same window.
        /// </summary>
        private void HandleBDragonKillMsg(BDragonKillMsg442 msg)
        {
            if (m_uiDragonVeinNoticeLogic == null)
            {
                m_uiDragonVeinNoticeLogic = new UiDragonVeinNoticeLogic(m_iMoudlePlay);
            }

            if (m_uiDragonVeinNoticeLogic != null)
            {
                m_uiDragonVeinNoticeLogic.AddKillNotice(msg);
            }
        }

        #region 协议处理

        /// <summary>
        /// 精灵使用技能
        /// </summary>
        private void HandleSpriteUseSkill(BUseSkillMsg31 msg)
        {
            // The hard cast expects the world to return a CRoamSprite for this id; the null check
            // covers only an id the world does not know.
            CRoamSprite pSprite = (CRoamSprite)m_iMoudlePlay.World.GetSprite(msg.useId);
            if (pSprite == null)
            {
                return;
            }

			// Hands the whole server message to the sprite's skill mechanism, which performs the
			// skill.
			pSprite.MechSkill.UseSkill(msg);
        }

        /// <summary>
        /// A result of exactly 1 is reported as true and any other value as false.
        /// </summary>
        private void HandleRoleReliveResultMsg697(SRoleReliveResultMsg697 msg)
        {
            if (EventReliveResult != null)
            {
                EventReliveResult(msg.result == 1);
            }
        }

        /// <summary>
        /// 精灵死亡
        /// </summary>
        private void HandleSpriteDead(BDieMsg36 msg)
        {
            // The sprite is looked up before anything else, so a death for an unknown id changes
            // nothing and raises no event.
            CRoamSprite pSprite = (CRoamSprite)m_iMoudlePlay.World.GetSprite(msg.spriteId);

            if (pSprite == null)
            {
                return;
            }

            // The dead state is applied first, so the death voice, the event subscribers and the
            // window logic below all see a sprite already marked dead.
            pSprite.Dead(msg.killerId);
            if (pSprite is CPlayerSpriteBase)
            {
                CPlayerSpriteBase player = pSprite as CPlayerSpriteBase;
                if(player != null && player.DataRoleBase != null)
                {
                    // The role data yields a comma-separated list of source ids chosen by sex;
                    // empty entries are dropped, so a string of "12,,34" gives two candidates.
                    string[] deathvoices = player.DataRoleBase.death_voice(player.Sex).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if(deathvoices.Length > 0)
                    {
                        // Random.Range with int bounds excludes the upper bound, so with two
                        // candidates the index is 0 or 1.
                        int index = UnityEngine.Random.Range(0, deathvoices.Length);
                        int deathvoiceId = int.Parse(deathvoices[index]);
                        // A voice id with no SourceData entry is skipped without playing anything.
                        if(AData<SourceData>.Dict.ContainsKey(deathvoiceId))
                        {
                            pSprite.ModelComponent.AddArtEffect(AData<SourceData>.Dict[deathvoiceId].SourcePath, 0);
                        }
                    }
                }
            }
            if (EventSpriteDead != null)
            {
                EventSpriteDead(pSprite);
            }

            // The kill notice is shown only for other players and robots, and only when the killer
            // id equals the own role id.
            if (pSprite.SpriteType == CSprite.ESpriteType.PlayerOther ||
                pSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
            {
                if (msg.killerId == m_iMoudlePlay.RoleInfo.RoleId)
                {
                    string input = CTools.GetTextByStrID(90097401); //"恭喜您击杀了{0}"
                    input = string.Format(input, pSprite.Name);

                    CGameMaster.Instance.UICommonNotice.ShowNotice(input);
                }
            }

            // Monster deaths end the field-boss union hurt tracking for this sprite id.
            if (pSprite is CMonsterSprite && (CMonsterSprite) pSprite != null)
            {
                m_iMoudlePlay.LogicFieldBoss.EndBossUnionHurt(msg.spriteId);
            }

            // Matches the own sprite either through BeSelf or by comparing the dead id with
            // World.Self, and checks World.Self for null first.
            if (pSprite.BeSelf() || (m_iMoudlePlay.World.Self != null && pSprite.SpriteId == m_iMoudlePlay.World.Self.SpriteId))
            {
                //for ladderpvping
                if (m_iMoudlePlay.LogicLadder.IsInLadder && m_iMoudlePlay.LogicLadder.m_aLadderPvPingData != null &&
                    m_iMoudlePlay.LogicLadder.m_aLadderPvPingData.m_eLadderType != ELadderType.Ladder_10v10 && m_iMoudlePlay.LogicLadder.m_aLadderPvPingData.m_eLadderType != ELadderType.Ladder_StarLink5V5)
                {
                    // In ladder modes other than 10v10 and StarLink 5v5, a world template with
                    // nCanLook equal to 1 opens the sneak-relive window, and any other value opens
                    // the ladder death countdown.
                    if (m_iMoudlePlay.World.DatWorldTemplate != null && m_iMoudlePlay.World.DatWorldTemplate.nCanLook == 1)
                    {
                        DeathSneakReliveLogic.Open();
                    }
                    else
                    {
                        LadderDeath.Open();
                    }
                }
                else if (m_iMoudlePlay.LogicExpedition.IsInExpedition)
                {
                    // Expedition and solo war open the sneak-relive window only while no win or
                    // lose result is on screen.
                    if (!m_iMoudlePlay.WinOrLoseResultLogic.IsShowing)
                    {
                        DeathSneakReliveLogic.Open();
                    }
                }
                else if (m_iMoudlePlay.LogicSoloWar.IsInSoloWar)
                {
                    if (!m_iMoudlePlay.WinOrLoseResultLogic.IsShowing)
                    {
                        DeathSneakReliveLogic.Open();
                    }
                }
                else if (m_iMoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
                {
                    // New union war and parkour maps use their own death windows, opened with the
                    // killer name unless already showing.
                    if (!m_iMoudlePlay.LogicNewUnionWar.UiNewUnionWarSelfDeadLogic.IsShowing)
                    {
                        m_iMoudlePlay.LogicNewUnionWar.UiNewUnionWarSelfDeadLogic.Open(msg.killer);
                    }
                }
                else if (m_iMoudlePlay.LogicParkour.BIsInParkourMap)
                {
                    if (!m_iMoudlePlay.LogicParkour.ParkourReliveUiLogic.IsShowing)
                    {
                        m_iMoudlePlay.LogicParkour.ParkourReliveUiLogic.Open(msg.killer);
                    }
                }
                else
                {
                    // The general relive window is kept after creation; killer name and
                    // dragon-leader cooldown are set on every death even when the panel is not
                    // opened.
                    if (m_uiRelive == null)
                    {
                        m_uiRelive = new UiReliveLogic(m_iMoudlePlay);
                    }

                    m_uiRelive.KillerName = msg.killer;
                    m_uiRelive.DragonLeaderCd = msg.dragonLeaderCd;
                    // When diePanelState is true the window is configured but not opened.
                    if (!msg.diePanelState)
                    {
                        m_uiRelive.Open(msg.dieContinueTime, msg.reviveCount);
                    }
                }

                // Raised after the death window is chosen, in every mode branch above.
                if (EventSelfDeadOrRelive != null)
                {
                    EventSelfDeadOrRelive(false);
                }
            }
        }

        /// <summary>
        /// Sends a PK state change request through the net game held by the global game master, not
        /// through the host module field.
        /// </summary>
        public void SendToServerCSwitchPKStateMsg(int pkState)
        {
            CSwitchPKStateMsg520 request = new CSwitchPKStateMsg520();
            request.state = pkState;
            ATPackage.Instance.SendToServer(request, CGameMaster.Instance.MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 精灵复活
        /// </summary>
        private void HandleSpriteRelive(BSpriteReliveMsg38 msg)
        {
            // The hard cast expects a CRoamSprite, as in the death handler; unknown ids return
            // early.
            CRoamSprite pSprite = (CRoamSprite)m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (pSprite == null)
            {
                return;
            }

            // The server's 2D position is placed in x and z with y 0, mapped to Unity space by the
            // world, and then resolved to a scene position.
            pSprite.Controller.Position = CEngineTools.GetScenePos(
                m_iMoudlePlay.World.GetUnityPosByServer(new UnityEngine.Vector3(
                    msg.position.x, 0, msg.position.y)));
            // Position is set before Relive, and both happen before subscribers to
            // EventSpriteRelive are told.
            pSprite.Relive();
            if (EventSpriteRelive != null)
            {
                EventSpriteRelive(pSprite);
            }
            if (pSprite.BeSelf())
            {
                // If the general relive window is open it is closed, told the relive succeeded and
                // dropped, so the next death creates a fresh one; otherwise every death window
                // that may be open is closed.
                if (m_uiRelive != null && m_uiRelive.IsShowing)
                {
                    m_uiRelive.Close();
                    m_uiRelive.SelfReliveResult(true);
                    m_uiRelive = null;
                }
                else
                {
                    CloseReliveWindow();
                }

                if (EventSelfDeadOrRelive != null)
                {
                    EventSelfDeadOrRelive(true);
                }
            }
        }

        /// <summary>
        /// 精灵受伤
        /// </summary>
        private void HandleDamageMsg(SDamageMsg40 msg)
        {
            // Nothing is processed without the own sprite, because its id decides which entries
            // touch monster targeting, head info and boss tracking.
            if (msg.infos == null || m_iMoudlePlay == null || m_iMoudlePlay.World == null ||
                m_iMoudlePlay.World.Self == null)
            {
                return;
            }

            int nSelfId = m_iMoudlePlay.World.Self.SpriteId;
            for (int i = 0; i < msg.infos.Count; ++i)
            {
                DamageInfo aInfo = msg.infos[i];
                if (aInfo == null)
                {
                    continue;
                }

                // For entries involving the own sprite the other party is looked up: the target
                // when self attacked, or the attacker when self was hit.
                if (aInfo.attackerId == nSelfId || aInfo.spriteId == nSelfId)
                {
                    CSprite pAttacker = null;
                    if (aInfo.attackerId == nSelfId)
                    {
                        pAttacker = m_iMoudlePlay.World.GetSprite(aInfo.spriteId);
                    }
                    else
                    {
                        pAttacker = m_iMoudlePlay.World.GetSprite(aInfo.attackerId);
                    }
                    if (pAttacker != null)
                    {
                        // In both branches the monster's TargetId ends up as the own sprite id:
                        // when self attacked, attackerId is self, and when self was hit, spriteId
                        // is self.
                        if (pAttacker.SpriteType == CSprite.ESpriteType.Monster) //设置被怪物攻击
                        {
                            if (aInfo.attackerId == nSelfId)
                            {
                                CMonsterSprite pMonster = pAttacker as CMonsterSprite;
                                if (pMonster != null)
                                {
                                    pMonster.TargetId = aInfo.attackerId;
                                }
                            }
                            else
                            {
                                CMonsterSprite pMonster = pAttacker as CMonsterSprite;
                                if (pMonster != null)
                                {
                                    pMonster.TargetId = aInfo.spriteId;
                                }
                            }
                        }
                        // Head info is shown for the other party of any entry involving self,
                        // whether or not it is a monster.
                        if (m_iMoudlePlay.World.EventShowHeadInfo != null)
                        {
                            m_iMoudlePlay.World.EventShowHeadInfo(pAttacker);
                        }
                    }
                }
                CSprite pAimSprite = m_iMoudlePlay.World.GetSprite(aInfo.spriteId);
                // A monster hit by the own sprite is added to the world-boss union hurt list under
                // its data id and sprite id.
                if (pAimSprite is CMonsterSprite)
                {
                    CMonsterSprite pMonster = pAimSprite as CMonsterSprite;
                    if (aInfo.attackerId == nSelfId && pMonster != null && pMonster.DataMonster != null)
                    {
                        m_iMoudlePlay.LogicFieldBoss.WorldBossUnionHurtList(pMonster.DataMonster.iId, aInfo.spriteId);
                    }
                }

                if (pAimSprite != null && pAimSprite.ModelComponent != null)
                {
                    // Only player-type targets get the stiff trigger; monsters take stiffness from
                    // their own message.
                    if (pAimSprite.SpriteType == CSprite.ESpriteType.PlayerSelf ||
                        pAimSprite.SpriteType == CSprite.ESpriteType.PlayerOther ||
                        pAimSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
                    {
                        // The id is captured rather than the sprite, so the callback looks the
                        // sprite up again and skips the reset if it has left the world in the
                        // meantime.
                        int sid = aInfo.spriteId;
                        pAimSprite.ModelComponent.AnimatorSetTrigger("stiff");
                        // Stopping the shared timer before scheduling means only the most recent
                        // hit's reset stays pending; with two player hits in one message, the
                        // reset runs 0.1 seconds after the second.
                        TimeCallBack.StopAllSelf(m_aStiffStopTimer);
                        TimeCallBack.BeginForNormalCallBack(m_aStiffStopTimer, 0.1f,
                            (itarget) =>
                            {
                                if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
                                {
                                    CSprite pSprite = m_iMoudlePlay.World.GetSprite(sid);
                                    if (pSprite != null && pSprite.ModelComponent != null)
                                        pSprite.ModelComponent.AnimatorResetTrigger("stiff");
                                }
                            }, TimeCallBack.E_Style.E_Style_Once);
                    }
                }

                // The wrapper is built only when someone is subscribed, one per entry, after the
                // stiff and targeting updates.
                if (EventRoamSpriteDamage != null)
                {
                    CDamageInfo aDamageInfo = new CDamageInfo(aInfo);
                    EventRoamSpriteDamage(aDamageInfo);
                }
            }
        }

        /// <summary>
        /// 属性修改
        /// </summary>
        private void HandlePropertyChangeMsg(BPropUpdateMsg33 msg)
        {
            // Any exception here is caught and only its stack trace is logged, so a failure
            // partway leaves the earlier properties updated and raises no events.
            try
            {
                CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
                if (pSprite == null)
                {
                    // For a sprite not in the world, only a property with id 719 has an effect:
                    // the matching team member's current HP is set to 0. The loop ends at the
                    // first such property whether or not a member is found.
                    for (int i = 0; i < msg.props.Count; i++)
                    {
                        if (msg.props[i].propId == 719)
                        {
                            CTeamMemberInfo info = m_iMoudlePlay.TeamLogic.GetTeamInfoBySpriteId(msg.spriteId);
                            if (info == null)
                            {
                                break;
                            }

                            info.nCurHp = 0;
                            break;
                        }
                    }

                    return;
                }

                // Collects, per property id, the value sent to EventSpritePropertyChange after all
                // properties are applied.
                MELRATRADictionary<int, float> arrPropList = new MELRATRADictionary<int, float>();
                for (int i = 0; i < msg.props.Count; i++)
                {
                    CPropertyFightMechanism.TPropertyType type = (CPropertyFightMechanism.TPropertyType)msg.props[i].propId;
                    // For a property the sprite already has, the stored value is the old one, so
                    // the delta must be taken before the overwrite below; for example a stored 100
                    // and an incoming 80 give -20.
                    if (pSprite.MechPropertyFight.IsHaveProperty(type))
                    {
                        if (type == CPropertyFightMechanism.TPropertyType.E_Speed)
                        {
                            // The speed delta is built as the new value minus the stored value,
                            // then rounded; the stored speed is overwritten with the raw server
                            // value just below. For example, with 200 stored the delta for 250 is
                            // Round(250 - 200) = 50.
                            arrPropList[msg.props[i].propId] = Mathf.Round(msg.props[i].propVal - pSprite.MechPropertyFight[type]);
                        }
                        else
                        {
                            arrPropList[msg.props[i].propId] = msg.props[i].propVal - pSprite.MechPropertyFight[type];
                        }
                    }
                    else
                    {
                        // A property the sprite did not have is reported with its raw value, since
                        // there is no earlier value to subtract.
                        arrPropList[msg.props[i].propId] = msg.props[i].propVal;
                    }
                    // Every property is stored as the raw server value after its delta is
                    // recorded.
                    if (type == CPropertyFightMechanism.TPropertyType.E_Speed)
                    {
                        pSprite.MechPropertyFight[type] = msg.props[i].propVal;
                    }
                    else
                    {
                        pSprite.MechPropertyFight[type] = msg.props[i].propVal;
                        // The bear-load property is also copied into the role's weight when role
                        // info exists, whichever sprite the message is for.
                        if (type == CPropertyFightMechanism.TPropertyType.E_BEARLOAD &&
                            m_iMoudlePlay.RoleInfo != null)
                        {
                            m_iMoudlePlay.RoleInfo.nWeight = msg.props[i].propVal;
                        }
                    }
                }

                // Both events are raised once per message, after all properties are stored, so
                // subscribers read the new values on the sprite.
                if (EventSpritePropertyChange != null)
                {
                    EventSpritePropertyChange(pSprite, arrPropList);
                }

                if (EventHandleFightState != null)
                {
                    EventHandleFightState(pSprite);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.StackTrace);
            }
        }

        /// <summary>
        /// 精灵回复
        /// </summary>
        private void HandleSpriteRecoveryMsg(SHealthRecoveryMsg42 msg)
        {
            // Nothing is stored on the sprite here; recovery is passed only to subscribers, with
            // the type cast from the server's int.
            CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (pSprite == null)
            {
                return;
            }

            if (EventSpriteRecovery != null)
            {
                EventSpriteRecovery(pSprite, (ERecoveryType)msg.type, msg.value);
            }
        }

        /// <summary>
        /// 使用技能结果
        /// </summary>
        private void HandleUseSkillResultMsg(SUseSkillResultMsg30 msg)
        {
            //1表示使用成功
            if (msg.result > 0 && m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechSkill != null)
            {
                // A positive result starts the cooldown for the skill id through the own sprite's
                // skill delegate, if any are subscribed.
                if (m_iMoudlePlay.World.Self.MechSkill.EventSkillStartCD != null)
                {
                    m_iMoudlePlay.World.Self.MechSkill.EventSkillStartCD(msg.skillId);
                }
            }
        }

        private void HandleFloatingStateMsg(BFloatingStateChangeMsg44 msg)
        {
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null)
            {
                return;
            }

            CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (pSprite == null)
            {
                return;
            }

            // Both flags are read before the stop calls and the state change below, which would
            // otherwise alter the statuses they are based on.
            bool bFromStateFlux = false;
            bool bFromStateHold = false;
            // bFromStateFlux records whether the float-up, float-down or get-up check passes, and
            // bFromStateHold whether float-down alone does.
            if (pSprite.MechStatus.CheckSecondaryStateActivated(
                CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp,
                CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown,
                CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_GetUp))
            {
                bFromStateFlux = true;
            }

            if (pSprite.MechStatus.CheckSecondaryStateActivated(
                CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown))
            {
                bFromStateHold = true;
            }

            (pSprite as CRoamSprite).MechSkill.StopSkill();
            (pSprite as CRoamSprite).Stop();
            // The float-up state receives the message and both flags as its argument array, in
            // that order.
            pSprite.MechStatus.ChangeSecondaryState(
                CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp, new object[] {msg, bFromStateFlux, bFromStateHold});
        }

        private void HandleSpriteStatusChangeMsg(BSpriteStateChangeMsg43 msg)
        {
            CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (pSprite == null)
            {
                return;
            }

            // The server state id is cast straight to the sprite status enum and applied to every
            // sprite type.
            pSprite.MechStatus.ChangeState((CSpriteStatusMechanism.T_SpriteStatus) msg.stateId);
            if (pSprite.SpriteType == CSprite.ESpriteType.Organ)
            {
                // Only organ sprites carry the fight value; subscribers to EventOrganJoinBattle
                // get it right after it is stored.
                COrganSpriteBase organSprite = pSprite as COrganSpriteBase;
                if (organSprite != null)
                {
                    organSprite.Fight = msg.fight;

                    if (organSprite.EventOrganJoinBattle != null)
                    {
                        organSprite.EventOrganJoinBattle(organSprite.Fight);
                    }
                }
            }
        }

        private void HandleRepelMonsterMsg(SRepelMonsterMsg46 msg) //击飞
        {
            // The hard cast expects a monster for this id; the server position is mapped from 2D
            // (x, y) into Unity (x, 0, y) space before the repel.
            CMonsterSprite pMonster = (CMonsterSprite)m_iMoudlePlay.World.GetSprite(msg.monsterId);
            if (pMonster != null)
            {
                pMonster.Repelled(
                    m_iMoudlePlay.World.GetUnityPosByServer(new UnityEngine.Vector3(msg.pos.x, 0, msg.pos.y)), msg.time);
            }
        }

        private void HandleMonsterStiffMsg(BMonsterStiffMsg45 msg) //僵直
        {
            CMonsterSprite pMonster = (CMonsterSprite)m_iMoudlePlay.World.GetSprite(msg.monsterId);
            if (pMonster != null)
            {
                // The stiff duration comes from the config value divided by 1000, so 500 gives
                // 0.5f.
                GameConfigData configData = GameConfigData.Get();
                // Whether the monster was already stiff is read before Stop and the state change,
                // and passed along as the second argument.
                bool isStify = pMonster.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Stiff);
                pMonster.Stop();
                pMonster.MechStatus.ChangeSecondaryState(
                    CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Stiff, new object[] {configData.stiff_time / 1000.0f, isStify});
            }
        }

        /// <summary>
        /// 接收伤害信息广播.
        /// </summary>
        private void HandleRecFloatingHurtMsg(BFloatingHurtMsg140 msg)
        {
            // A null or empty broadcast returns without opening the floating-hurt window.
            if (msg.hurts == null || msg.hurts.Count <= 0)
            {
                return;
            }

            // Each server hurt record is copied into a CFloatingHurtInfo with the same id, name
            // and hurt, keeping the server's order.
            List<CFloatingHurtInfo> ltFloatingHurt = new List<CFloatingHurtInfo>();
            for (int i = 0; i < msg.hurts.Count; ++i)
            {
                CFloatingHurtInfo aInfo = new CFloatingHurtInfo();
                aInfo.nSpriteId = msg.hurts[i].spriteId;
                aInfo.strName = msg.hurts[i].name;
                aInfo.nHurt = msg.hurts[i].hurt;

                ltFloatingHurt.Add(aInfo);
            }

            // The window is opened before the event fires, and on every non-empty broadcast.
            UiFloatingHurtInfo.Open();
            if (EventFloatingHurt != null)
            {
                EventFloatingHurt(msg.targetId, ltFloatingHurt);
            }
        }

        private void HandleOrganSpriteSecChangeStatus(BOrganChangeSubStateMsg144 msg)
        {
            // Messages for non-organ sprites are ignored; the sub-state int is cast to the organ's
            // secondary status enum.
            CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (pSprite != null && pSprite is COrganSpriteBase)
            {
                (pSprite as COrganSpriteBase).ChangeOrganSecondryStatus(
                    (COrganSpriteBase.E_Organ_SecondaryStatus) msg.subState);
            }
        }

        private void HandleBattleStateChange(SRoleBattleStateChangeMsg147 msg)
        {
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null)
            {
                return;
            }

            // Applies only to the own sprite; the flag is stored before subscribers are told.
            m_iMoudlePlay.World.Self.IsFighting = msg.battleState;

            if (EventUpdateFightState != null)
            {
                EventUpdateFightState(msg.battleState);
            }
        }

        private void HandleEffectMoveMsg(BEffectMovePosMsg155 msg)
        {
            // Sprites that are not roaming sprites are skipped by the as-cast.
            CRoamSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId) as CRoamSprite;
            if (pSprite != null)
            {
                // The server's (x, y) target becomes (x, 0, y) and is converted to client space in
                // place by the map config.
                UnityEngine.Vector3 isCenterPos = new UnityEngine.Vector3(msg.targetPos.x, 0, msg.targetPos.y);
                RENLABEX.Map.MapConfig.Instance.ToClient(isCenterPos, ref isCenterPos);

                UnityEngine.Vector3 oSelfPos = pSprite.Position;
                // Both y values are zeroed so the distance counts only horizontal travel.
                oSelfPos.y = 0;
                isCenterPos.y = 0;

                m_refTempPos.Assign(isCenterPos);
                // Travel time is horizontal distance over the absolute speed; for example a
                // distance of 10 at speed -5 gives 2.
                m_refFloat.Assign(UnityEngine.Vector3.Distance(oSelfPos, isCenterPos) / Mathf.Abs(msg.speed));
                // The shift-move control gets the duration holder, the target holder and the
                // action name, in that order.
                pSprite.Controller.ApplyControl(CControllerBase.E_ControlType.ShiftMove,
                    new object[] {m_refFloat, m_refTempPos, msg.actionName});
            }
        }

        /// <summary>
        /// Nothing happens unless someone is subscribed to EventShowHeadInfo, and that check also
        /// gates the unlock branch that calls EventRemoveHeadInfo.
        /// </summary>
        private void HandleMonsterLockTargetMsg(SMonsterLockTargetMsg165 msg)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
                if (pSprite != null && m_iMoudlePlay.World.EventShowHeadInfo != null)
                {
                    // Locking points the monster's target at the own sprite and shows its head
                    // info; unlocking removes the head info and leaves TargetId unchanged.
                    if (msg.isLock)
                    {
                        (pSprite as CMonsterSprite).TargetId = m_iMoudlePlay.World.Self.SpriteId;
                        m_iMoudlePlay.World.EventShowHeadInfo(pSprite);
                    }
                    else
                    {
                        m_iMoudlePlay.World.EventRemoveHeadInfo(pSprite);
                    }
                }
            }
        }

        /// <summary>
        /// BUFF数据改变.
        /// </summary>
        private void HandleBuffUpdateMsg(BBuffUpdateMsg34 msg)
        {
            CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (pSprite == null)
            {
                return;
            }

            // Builds the buff from the message. Only a buff whose nTimeType is not 0 is stored on
            // the sprite.
            CBuffData aBuff = new CBuffData(msg.spriteId, msg.info);
            if (aBuff.nTimeType != 0)
            {
                pSprite.AddOrUpdateBuff(aBuff);
            }

            // Subscribers are told about every buff update, including ones with nTimeType 0 that
            // were not stored.
            if (EventSpriteAddBuff != null)
            {
                EventSpriteAddBuff(pSprite, aBuff);
            }
        }

        /// <summary>
        /// 删除BUFF.
        /// </summary>
        private void HandleDelBuffMsg(BBuffDelMsg35 msg)
        {
            CSprite pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (pSprite == null)
            {
                return;
            }

            // The buff is removed before subscribers are told, so they see the sprite without it.
            pSprite.DeleteBuff(msg.buffId);

            if (EventSpriteDelBuff != null)
            {
                EventSpriteDelBuff(pSprite, msg.buffId);
            }
        }

        private void HandlePkStatus(BUpdatePKStateMsg521 msg)
        {
            // Only player sprites carry PK state; other ids are skipped.
            CPlayerSpriteBase pSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId) as CPlayerSpriteBase;
            if (pSprite == null)
            {
                return;
            }

            // An unchanged state returns early, so repeated messages raise no events.
            if (pSprite.PkState == msg.state)
            {
                return;
            }

            pSprite.PkState = msg.state;

            // The state is stored for any player, but the events and head-info refresh happen only
            // for the own sprite.
            if (pSprite.BeSelf())
            {
                if (EventSpriteUpdatePKState != null)
                {
                    EventSpriteUpdatePKState(pSprite);
                }

                if (m_iMoudlePlay.UIRoamHeadInfo.EventUpdateRoamSpriteHeadInfo != null)
                {
                    m_iMoudlePlay.UIRoamHeadInfo.EventUpdateRoamSpriteHeadInfo(pSprite);
                }
            }
        }

        private void HandleFightState(BFightStateMsg558 _GameData)
        {
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null)
            {
                return;
            }

            CPlayerSpriteBase pSprite = m_iMoudlePlay.World.GetSprite(_GameData.roleId) as CPlayerSpriteBase;
            if (pSprite == null)
            {
                return;
            }

            // As with PK state, a repeated value is ignored, so EventHandleFightState fires only
            // on a real change.
            if (pSprite.TempFightingState == _GameData.state)
            {
                return;
            }

            pSprite.TempFightingState = _GameData.state;
            if (EventHandleFightState != null)
            {
                EventHandleFightState(pSprite);
            }

            // The aim-update event fires only when the changed player is the current interaction
            // aim and someone is subscribed.
            if (m_iMoudlePlay.InteractionAimLogic != null &&
                m_iMoudlePlay.InteractionAimLogic.Aim != null &&
                m_iMoudlePlay.InteractionAimLogic.Aim.SpriteId == pSprite.SpriteId &&
                EventAimSpriteUpdate != null)
            {
                EventAimSpriteUpdate(pSprite);
            }
        }

        #endregion 协议处理
    }
}
