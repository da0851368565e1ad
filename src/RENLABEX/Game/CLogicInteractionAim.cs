/*
 * Keeps the local player's current target sprite and its ground marker, chooses skill targets, and
 * steps through candidates when the player tabs between targets. World and fight events feed
 * AddSprite and DelSprite, which hook each sprite's E_Active state changes so that selectable roam
 * sprites enter or leave m_ltAimCanBeSelected and the matching priority bucket (Boss, Player,
 * NoPlayer). GetSkillSelectedTargets sorts m_ltAimCanBeSelected into m_ltAimSorted and takes the
 * first sprite the skill accepts, while TabChangeAim walks the buckets in order, each with its own
 * sorted list and cursor. Every target change goes through the Aim setter, which updates the lock
 * marker, the AimBlock and AimBAttack flags and raises EventChangeAim; Update drops the target
 * once it is beyond select_distance. Create must run first, since it builds the buckets and
 * subscribes the handlers that Release later removes.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 目标
    /// </summary>
    public class CLogicInteractionAim : CLogicBase
    {
        #region Delegate
        /// <summary>
        /// Handler type for EventChangeAim; the argument is the new target, or null when the target
        /// is cleared.
        /// </summary>
        public delegate void DelegateChangeAim(CSprite aAim);
        /// <summary>
        /// Raised at the end of the Aim setter for each real change of target, including a change
        /// to null; assigning the current target again returns before that point, so no event is
        /// raised.
        /// </summary>
        public DelegateChangeAim EventChangeAim;
        #endregion

        #region Public method & property

        /// <summary>
        /// Lock flag read by the Aim setter: it must be true before a non-null sprite is assigned
        /// for the lock marker to be loaded, as OnTouchSprite and TabChangeAim do. Assigning null
        /// to Aim resets it to false, and while it is set GetSkillSelectedTargets considers only
        /// the current target.
        /// </summary>
        public bool AimBlock
        {
            get { return m_aimBlock; }
            set { m_aimBlock = value; }
        }

        /// <summary>
        /// Flag whose setter drives the auto-clear timer: turning it on while auto-fight is running
        /// starts a one-shot timer that ends in CancelAimBlock, and turning it off stops that
        /// timer. The Aim setter clears it whenever the target becomes null.
        /// </summary>
        public bool AimBAttack
        {
            get { return m_bAimBAttack; }
            set
            {
                // Returns when the value is unchanged, so setting true again does not restart a
                // pending timer.
                if (m_bAimBAttack == value) { return; }

                if (value)
                {
                    if (null != m_iMoudlePlay && null != m_iMoudlePlay.LogicAutoFight)
                    {
                        // bFirstAttack makes the OnAutoFight subscription happen once per
                        // Create/Release cycle; Release unsubscribes and clears the flag so the
                        // next activation subscribes again.
                        if (false == bFirstAttack)
                        {
                            /// 添加自动挂机状态改变监听
                            m_iMoudlePlay.LogicAutoFight.EventFightAutoing += OnAutoFight;
                            bFirstAttack = true;
                        }
                        /// 仅自动挂机自动目标模块需要监听
                        /// 且仅在自动挂机进行中监听该定时器
                        if (m_iMoudlePlay.LogicAutoFight.FightAutoing)
                        {
                            // Stopping every timer keyed by aCancelAimBlockTimer first keeps at
                            // most one pending cancel for this instance.
                            TimeCallBack.StopAllSelf(aCancelAimBlockTimer);
                            // One-shot: after nCancelAimBlockTime (5) in TimeCallBack units,
                            // CancelAimBlock(object) runs once.
                            TimeCallBack.BeginForNormalCallBack(aCancelAimBlockTimer, nCancelAimBlockTime, CancelAimBlock, TimeCallBack.E_Style.E_Style_Once);
                        }
                    }
                }
                else
                {
                    // Turning the flag off cancels a pending timer so it cannot clear a later
                    // target.
                    TimeCallBack.StopAllSelf(aCancelAimBlockTimer);
                }
                
                m_bAimBAttack = value;
            }
        }
        /// <summary>
        /// 取消目标锁定
        /// </summary>
        private void CancelAimBlock(object iTarget)
        {
            // Adapter matching the callback signature TimeCallBack invokes; the argument is
            // ignored.
            CancelAimBlock();
        }
        /// <summary>
        /// Checks auto-fight again when the timer fires, so nothing is cleared if auto-fight has
        /// ended in the meantime; while it runs, CancelAim clears the target only if AimBAttack is
        /// still set.
        /// </summary>
        public void CancelAimBlock()
        {
            if (null != m_iMoudlePlay && null != m_iMoudlePlay.LogicAutoFight)
            {
                /// 仅自动挂机自动目标模块需要响应
                /// 且仅在自动挂机进行中响应
                if (m_iMoudlePlay.LogicAutoFight.FightAutoing)
                {
                    CancelAim();
                }
            }
        }
        /// <summary>
        /// Clears Aim only while AimBAttack is set; the setter then resets both flags and hides the
        /// markers.
        /// </summary>
        public void CancelAim()
        {
            if (AimBAttack)
            {
                Aim = null;
            }
        }

        /// <summary>
        /// Listener for auto-fight state changes; when auto-fight stops it cancels the timer and
        /// clears AimBAttack, leaving the current target in place.
        /// </summary>
        private void OnAutoFight(bool bIsFightAutoing)
        {
            if (bIsFightAutoing == false)
            {
                TimeCallBack.StopAllSelf(aCancelAimBlockTimer);
                AimBAttack = false;
            }
        }
        /// <summary>
        /// Central target property: every change of target in this class goes through this setter,
        /// which keeps the markers, the flags and EventChangeAim listeners in step with m_spAim.
        /// </summary>
        public CSprite Aim
        {
            get { return m_spAim; }
            set
            {
                // Runs before the equality check, so the previous target leaves E_SmallRepelled
                // even when the same sprite is assigned again.
                if (null != m_spAim)
                {
                    m_spAim.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallRepelled);
                }
                /// 目标相同就不需要再创建
                if (m_spAim == value) { return; }

                m_spAim = value;
                if (null == m_spAim)
                {
                    // A null target resets both flags; clearing AimBAttack also stops a pending
                    // cancel timer.
                    AimBlock = false;
                    AimBAttack = false;
                    if (null != m_iModelSelected)
                    {
                        m_iModelSelected.Visible = false;
                    }
                    if (null != m_iModelLockSelected)
                    {
                        m_iModelLockSelected.Visible = false;
                    }
                    
                }
                else
                {
                    // Only a locked target gets the lock marker; an unlocked one, such as one set
                    // by OnSpriteDamage or GetSkillSelectedTargets, just hides it.
                    if (AimBlock)
                    {

                        // The resource id is one of two configured values chosen by IsAimAttact;
                        // passing the field by ref lets LoadAimTag create the model on first use
                        // and keep it for reuse.
                        LoadAimTag(IsAimAttact(m_spAim) ? 91101380 : 91100002, m_spAim, ref m_iModelLockSelected);
                        if (null != m_iModelSelected)
                        {
                            m_iModelSelected.Visible = false;
                        }
                    }
                    else 
                    {
                        if (null != m_iModelLockSelected)
                        {
                            m_iModelLockSelected.Visible = false;
                        }
                    }
                }

                if (null != EventChangeAim)
                {
                    EventChangeAim(m_spAim);
                }
            }
        }

        /// <summary>
        /// Decides whether a sprite counts as attackable, for the marker choice and for
        /// OnTouchSprite: player sprites are checked first, other roam sprites second, and any
        /// other sprite returns false.
        /// </summary>
        public bool IsAimAttact(CSprite aSprite)
        {
            /// 玩家是否可以被攻击
            if (aSprite is CPlayerSpriteBase)
            {
                CPlayerSpriteBase player = aSprite as CPlayerSpriteBase;

                if (null != player)
                {
                    /// 判断自己或目标是否处于切磋状态
                    if (CGameMaster.Instance.MoudlePlay.World.Self.IsOpenQieCuoState() && player.IsOpenQieCuoState())
                    {
                        // When both the local player and the target are in QieCuo state the player
                        // is attackable without consulting CAimTools.CheckCanHurt.
                        return true;
                    }

                    return CAimTools.CheckCanHurt(player);
                }
            }
            else if (aSprite is CRoamSprite)
            {
                /// 怪物是否是敌人且可以被选中
                CRoamSprite mosnter = aSprite as CRoamSprite;

                if (null != mosnter)
                {
                    // A roam sprite must be selectable and hostile to the local player.
                    return (mosnter.CanSelect()&&mosnter.IsAntagonismByOwn(CGameMaster.Instance.MoudlePlay.World.Self));
                }
            }

            return false;
               
        }
        

        #endregion

        #region Private method
        /// <summary>
        /// 加载目标模型
        /// </summary>
        private void LoadAimTag(int tagID, CSprite aim, ref CSpriteModel modelSelected)
        {
            // Places or refreshes a target marker: a null aim does nothing; otherwise the model is
            // reused unless it or its TransRoot is missing, its body avatar is switched to the
            // configured path, its scale is copied from the aim and it is made visible. Its
            // position is kept by Update.
            if (null == aim)
            {
                return;
            }
            /// 创建目标模型
            if (null == modelSelected || null == modelSelected.TransRoot)
            {
                // A fresh model is created with a default resource before the configured avatar is
                // applied.
                modelSelected = new CSpriteModel(null);
                modelSelected.Create("circleSelectedAim", false);
            }
            /// 策划配置的资源路径
            Data.SourceData sourceData = null;
            // A missing id leaves sourceData null; an absent or empty path keeps the avatar the
            // model already has.
            Data.SourceData.Dict.TryGetValue(tagID, out sourceData);
            if (null != sourceData && !string.IsNullOrEmpty(sourceData.SourcePath))
            {
                modelSelected.ChangeAvatar(E_AvatarType.E_AvatarType_Body, sourceData.SourcePath);
            }
            modelSelected.TransScale = aim.TransScale;
            modelSelected.Visible = true;
        }
        #endregion

        #region Private data field
        /// <summary>
        /// Output of SortList and SortAimListByDis, read in order by GetAssailableAim; rebuilt on
        /// each skill-target query.
        /// </summary>
        private List<CSprite> m_ltAimSorted = new List<CSprite>();
        /// <summary>
        /// Roam sprites currently in E_Active that passed CanSelect, at most one per SpriteId;
        /// maintained by AddCanbeSelectSprite and RemoveCanbeSelectSprite. SortList reorders it in
        /// place.
        /// </summary>
        private List<CSprite> m_ltAimCanBeSelected = new List<CSprite>();
        /// <summary>
        /// Key object that tags the cancel timer so StopAllSelf only stops timers started by this
        /// instance.
        /// </summary>
        private object aCancelAimBlockTimer = new object();

        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Backing field of Aim; assign through the property so markers and events stay in step.
        /// </summary>
        private CSprite m_spAim;
        private CSpriteModel m_iModelSelected;
        /// <summary>
        /// Lock marker created on demand by LoadAimTag and destroyed in Release.
        /// </summary>
        private CSpriteModel m_iModelLockSelected;

        private bool m_aimBlock;

        /// 攻击标记
        private bool m_bAimBAttack;
        private bool bFirstAttack;

        private const int nCancelAimBlockTime = 5;

        /// <summary>
        /// Mask tested against each bucket tag in CheckBucketCanSelectOne; with 7 every tag from 1
        /// to 4 passes, e.g. Player 2 &amp; 7 = 2, while None 0 &amp; 7 = 0 does not.
        /// </summary>
        private int m_nMask = 7;
        /// <summary>
        /// CTools.TickCount value after which TabChangeAim restarts from the first bucket; set by
        /// FindLastBucket from the chosen bucket's stay time.
        /// </summary>
        private int m_nNeedChangeBucketTime = 0;
        /// <summary>
        /// Index of the bucket FindLastBucket starts from; reset to 0 by ResetToFirstBucket.
        /// </summary>
        private int m_nLastBucketIdx = 0;
        /// <summary>
        /// Number of bucket checks made during one TabChangeAim call; bounds its retry loop.
        /// </summary>
        private int m_nLoopBucketCount;
        private int m_nLastSortTime = 0;

        /// <summary>
        /// Tab buckets in priority order, filled by InitAimBucketByPriority.
        /// </summary>
        private List<CAimBucket> m_ltAimBuckets = new List<CAimBucket>();

        /// <summary>
        /// Bucket tags; the numeric values are what m_nMask is tested against.
        /// </summary>
        private enum E_BucketTag
        {
            None    = 0,
            Boss    = 1,
            Player  = 2,
            NoPlayer= 3,
            All     = 4,
        }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Stores the owning play module; nothing is subscribed until Create.
        /// </summary>
        public CLogicInteractionAim(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        #endregion

        #region Override method : CLogicBase

        public override void Create()
        {
            base.Create();
            // Buckets are built before the handlers are attached, because AddSprite can reach
            // InsertToBucket as soon as sprites are reported.
            InitAimBucketByPriority();
            // Adding and reviving both route to AddSprite; removal and death both route to
            // DelSprite.
            m_iMoudlePlay.World.EventOnAddSprite += AddSprite;
            m_iMoudlePlay.FightLogic.EventSpriteRelive += AddSprite;
            m_iMoudlePlay.World.EventOnRemoveSprite +=DelSprite;
            m_iMoudlePlay.FightLogic.EventSpriteDead += DelSprite;
            m_iMoudlePlay.FightLogic.EventSpriteUpdatePKState += UpdatePkState;
            m_iMoudlePlay.FightLogic.EventRoamSpriteDamage += OnSpriteDamage;
            m_iMoudlePlay.EventClickBlank += DelAimCSprite;
            m_iMoudlePlay.EventTapPlayer += OnTouchSprite;
        }

        public override void Release()
        {
            // Clearing a current target first, while the marker models still exist, hides them,
            // resets both flags and tells listeners the target is gone.
            Aim = null;
            base.Release();
            TimeCallBack.StopAllSelf(aCancelAimBlockTimer);
            m_iMoudlePlay.World.EventOnAddSprite -= AddSprite;
            m_iMoudlePlay.FightLogic.EventSpriteRelive -= AddSprite;
            m_iMoudlePlay.World.EventOnRemoveSprite -=DelSprite;
            m_iMoudlePlay.FightLogic.EventSpriteDead -= DelSprite;
            m_iMoudlePlay.FightLogic.EventRoamSpriteDamage -= OnSpriteDamage;
            m_iMoudlePlay.FightLogic.EventSpriteUpdatePKState -= UpdatePkState;
            m_iMoudlePlay.EventClickBlank -= DelAimCSprite;
            m_iMoudlePlay.EventTapPlayer -= OnTouchSprite;

            if (null != m_iMoudlePlay.LogicAutoFight)
            {
                m_iMoudlePlay.LogicAutoFight.EventFightAutoing -= OnAutoFight;
            }
            // Lets the next AimBAttack activation subscribe to auto-fight again.
            bFirstAttack = false;

            // Markers are destroyed and nulled so a later LoadAimTag creates new ones.
            if (null != m_iModelSelected)
            {
                m_iModelSelected.Destroy();
                m_iModelSelected = null;
            }
            if (null != m_iModelLockSelected)
            {
                m_iModelLockSelected.Destroy();
                m_iModelLockSelected = null;
            }
        }

        /// <summary>
        /// Only the local player's changes matter: opening PK or QieCuo state sends tab selection
        /// back to the first (Boss) bucket. Requires Create to have built the buckets, since bucket
        /// 0 is used without a null check.
        /// </summary>
        private void UpdatePkState(CSprite aSprite1)
        {
            if (aSprite1.BeSelf())
            {
                CPlayerSelfSprite aSelf = aSprite1 as CPlayerSelfSprite;
                if (aSelf != null && aSelf.IsOpenPkState())
                {
                    ResetToFirstBucket();
                }
                if (aSelf!=null&&aSelf.IsOpenQieCuoState())
                {
                    ResetToFirstBucket();
                }
            }
        }
        /// <summary>
        /// Per frame: drops the target once it is farther than select_distance from the local
        /// player, otherwise moves the visible markers onto it.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (null != Aim && null != m_iMoudlePlay.World && null != m_iMoudlePlay.World.Self)
            {
                if (Vector3.Distance(Aim.Position, m_iMoudlePlay.World.Self.Position) > Data.GameConfigData.Get().select_distance)
                {
                    // Clearing through the setter hides both markers; the return skips
                    // repositioning them.
                    Aim = null;
                    return;
                }
                if (null != m_iModelLockSelected && m_iModelLockSelected.Visible)
                {
                    // The lock marker follows the roam controller's position when the target has a
                    // CRoamController; with no controller at all it follows the sprite position,
                    // and with a controller of another type it is not moved.
                    CControllerBase aController = m_iMoudlePlay.World.GetController(Aim.SpriteId);
                    if (null != aController  )
                    {
                        CRoamController aRoamController = aController as CRoamController;
                        if(aRoamController!=null)
                            m_iModelLockSelected.Position = aRoamController.Position;
                    }
                    else
                    {
                        m_iModelLockSelected.Position = Aim.Position;
                    }
                }
                if (null != m_iModelSelected && m_iModelSelected.Visible)
                {
                    m_iModelSelected.Position = Aim.Position;
                }
            }
        }

        #endregion

        #region Public method
        /// <summary>
        /// Only an owner whose skill mechanism is a CSelfSkillMechanism gets targets; a null owner
        /// is refused.
        /// </summary>
        bool IsCanUseSkill(CRoamSprite spOwner)
        {
            if (null == spOwner) { return false; }
            if ((object)spOwner.MechSkill is CSelfSkillMechanism) { return true; }
            return false;
        }

        /// <summary>
        /// 拿到目标
        /// </summary>
        public CSprite GetSkillSelectedTargets(Data.SkillTemplate datSkill, CRoamSprite spOwner)
        {
            // Returns null for a missing skill or an owner that IsCanUseSkill rejects.
            if (null == datSkill) { return null; }
            if (!IsCanUseSkill(spOwner)) { return null; }

            // While locked, only the locked target is considered: no target clears the lock, a
            // dead target returns null but keeps the lock, a target the skill accepts is returned,
            // and any other target is dropped, which through the setter also clears the lock.
            if (AimBlock)
            {
                if (null == Aim)
                {
                    AimBlock = false;
                    return null;
                }
                else
                {
                    if (Aim.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
                    {
                        return null;
                    }
                    else if (datSkill.IsAimRight(Aim as CRoamSprite, spOwner))
                    {
                        return Aim;
                    }
                    else
                    {
                        Aim = null;
                        return null;
                    }
                }
            }

            CSprite aimOut = null;

            // Without a lock, the first attempt orders candidates by the tab_para score in
            // SortList; if that yields no acceptable sprite, a second attempt orders them by plain
            // distance.
            if (SortList(m_ltAimCanBeSelected))
            {
                aimOut = GetAssailableAim(datSkill, spOwner);
            }
            // With no argument this call binds to the parameterless overload, which also filters
            // by status and auto-fight distance.
            if (null == aimOut && SortAimListByDis())
            {
                aimOut = GetAssailableAim(datSkill, spOwner);
            }

            // A new target is assigned without a lock, so no lock marker appears. If nothing new
            // was found, the old target is kept only while the skill still accepts it, and in that
            // case the method still returns null.
            if (null != aimOut && aimOut != Aim)
            {
                Aim = aimOut;
            }
            else if (!datSkill.IsAimRight(Aim as CRoamSprite, spOwner))
            {
                Aim = null;
            }


            return aimOut;
        }

        /// <summary>
        /// Returns the first sprite in m_ltAimSorted that the skill accepts, lies within
        /// select_distance of the owner and can be walked to from the owner's position; null if
        /// none does.
        /// </summary>
        private CSprite GetAssailableAim(Data.SkillTemplate datSkill, CRoamSprite spOwner)
        {
            for (int i = 0; i < m_ltAimSorted.Count; ++i)
            {
                if (datSkill.IsAimRight(m_ltAimSorted[i] as CRoamSprite, spOwner)
                    && Vector3.Distance(m_ltAimSorted[i].Position, spOwner.Position) <= Data.GameConfigData.Get().select_distance
                    && CEngineTools.IsWalkToPos(spOwner.Position, m_ltAimSorted[i].Position))
                {
                    return m_ltAimSorted[i];
                }
            }

            return null;
        }

        /// <summary>
        /// A sprite counts as attackable by status unless it is null or in E_None, E_Static,
        /// E_Activing or E_Dead.
        /// </summary>
        public bool IsStatusAssailable(CSprite sp)
        {
            if (null != sp && (sp.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_None
                && sp.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Static
                && sp.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Activing
                && sp.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead))
            {
                return true;
            }

            return false;
        }

        public bool IsHaveAim()
        {
            return null != m_spAim;
        }

        /// <summary>
        /// True when a target exists and is not the local player, compared by SpriteId; needs
        /// World.Self whenever a target is set.
        /// </summary>
        public bool IsAimEnemy()
        {
            return IsHaveAim() && !(m_spAim.SpriteId == m_iMoudlePlay.World.Self.SpriteId);
        }

        #region BucketLogic

        private CAimBucket GetAimBucketByIdx(int nIdx)
        {
            if (m_ltAimBuckets.Count > nIdx && nIdx >= 0)
            {
                return m_ltAimBuckets[nIdx];
            }
            return null;
        }

        /// <summary>
        /// A bucket can supply a target when its tag passes m_nMask and CheckNextBucket reports it
        /// is not exhausted; that call may resort the bucket and, when exhausted, rewind its
        /// cursor.
        /// </summary>
        private bool CheckBucketCanSelectOne(CAimBucket aBucket)
        {
            if ((((int)aBucket.Tag) & m_nMask) > 0)
            {
                if (aBucket.CheckNextBucket())
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Points the bucket scan back at the Boss bucket and rewinds that bucket's cursor; later
        /// buckets keep theirs.
        /// </summary>
        private void ResetToFirstBucket()
        {
            m_nLastBucketIdx = 0;
            CAimBucket aBucket = GetAimBucketByIdx(0);
            aBucket.Reset();
        }

        /// <summary>
        /// Scans buckets from m_nLastBucketIdx onward, counting each check in m_nLoopBucketCount.
        /// The first usable bucket becomes current and sets the deadline to now plus its stay time;
        /// if none from that index on is usable, it returns null and m_nLastBucketIdx is unchanged.
        /// </summary>
        private CAimBucket FindLastBucket()
        {
            CAimBucket aAimBucket = null;
            for (int i = m_nLastBucketIdx; i < m_ltAimBuckets.Count; ++i)
            {
                m_nLoopBucketCount += 1;
                aAimBucket = GetAimBucketByIdx(i);
                if (CheckBucketCanSelectOne(aAimBucket))
                {
                    m_nNeedChangeBucketTime = CTools.TickCount() + GetBucketTabChangeTime(aAimBucket.Tag);
                    m_nLastBucketIdx = i;
                    break;
                }
                aAimBucket = null;
            }
            return aAimBucket;
        }
        /// <summary>
        /// Tab targeting: takes the next sprite from the current priority bucket, moving on to
        /// later buckets when one has nothing more to give, and locks it. The parameters are passed
        /// through to CAimBucket.GetNext as filters. Returns null, after sending auto-fight back to
        /// its point, when the buckets yield nothing.
        /// </summary>
        public CSprite TabChangeAim(CSprite.ESpriteType eType = CSprite.ESpriteType.None, int nMoudleId = 0, bool bRtnEmptyFilterFail = true, bool bRefresh = true, bool bGroupId = false)
        {
            // Clearing first means a failed search leaves no target, and lets the setter raise a
            // change even when the same sprite is picked again.
            Aim = null;
            // Once the current bucket's stay time has passed, the next tab starts again from the
            // Boss bucket.
            if (CTools.TickCount() >= m_nNeedChangeBucketTime)
            {
                ResetToFirstBucket();
            }
            m_nLoopBucketCount = 0;
            CAimBucket aAimBucket = FindLastBucket();
            // A null result means no bucket from the current index on is usable, so the scan wraps
            // to the first bucket once.
            if (aAimBucket == null)
            {
                ResetToFirstBucket();
                aAimBucket = FindLastBucket();
            }
            CSprite aSprite = null;

            do
            {
                if (aAimBucket != null)
                {
                    aSprite = aAimBucket.GetNext(bGroupId, eType, nMoudleId, bRtnEmptyFilterFail, bRefresh);
                    if (aSprite != null)
                    {
                        // The lock flag is set before assigning so the setter loads the lock
                        // marker.
                        AimBlock = true;
                    }
                    Aim = aSprite;
                }

                if (Aim == null)
                {
                    // Each pass through FindLastBucket checks at least one bucket, so the count
                    // grows and the loop ends; with the three buckets from InitAimBucketByPriority
                    // it stops once three checks have been counted without a target.
                    if (m_nLoopBucketCount >= m_ltAimBuckets.Count)
                    {
                        m_iMoudlePlay.LogicAutoFight.GoBackAutoFightPoint();
                        break;
                    }
                    aAimBucket = FindLastBucket();
                    if (aAimBucket == null)
                    {
                        ResetToFirstBucket();
                        aAimBucket = FindLastBucket();
                    }
                }
            }
            while (Aim == null);

            return Aim;
        }
        #endregion
        #region 各种排序算法
        /// <summary>
        /// 数据排序
        /// </summary>
        private bool SortAimListByDis(bool bSortNow = false)
        {
            if (CTools.TickCount() - m_nLastSortTime < 500 && !bSortNow)
            {
                m_nLastSortTime = CTools.TickCount();
                return false;
            }

            m_nLastSortTime = CTools.TickCount();

            m_ltAimSorted.Clear();
            float fMaxDistance = Data.GameConfigData.Get().select_distance;
            CSprite aCurrent = null;
            for (int i = 0; i < m_ltAimCanBeSelected.Count; ++i)
            {
                aCurrent = m_ltAimCanBeSelected[i];
                int nBeginIdx = 0;
                int nMidIdx = 0;
                int nEndIdx = m_ltAimSorted.Count - 1;
                CSprite aMidSprite = null;
                float fMidDistance = 0;
                while (nBeginIdx <= nEndIdx)
                {
                    nMidIdx = (nEndIdx + nBeginIdx) / 2;
                    aMidSprite = m_ltAimSorted[nMidIdx];
                    float fCurDistance = Vector3.Distance(aCurrent.Position, m_iMoudlePlay.World.Self.Position);
                    fMidDistance = Vector3.Distance(aMidSprite.Position, m_iMoudlePlay.World.Self.Position);
                    if (fCurDistance > fMidDistance)
                    {
                        nBeginIdx = nMidIdx + 1;
                    }
                    else
                    {
                        nEndIdx = nMidIdx - 1;
                    }

                }
                if (Vector3.Distance(aCurrent.Position, m_iMoudlePlay.World.Self.Position) < fMaxDistance)
                {
                    m_ltAimSorted.Insert(nBeginIdx, aCurrent);
                }
            }

            return true;
        }

        /// <summary>
        /// 根据距离排序列表 
        /// </summary>
        private bool SortAimListByDis()
        {
            // Rebuilds m_ltAimSorted from m_ltAimCanBeSelected nearest first, keeping only sprites
            // within select_distance, in an attackable status and inside the auto-fight distance;
            // true when at least one remains.
            m_ltAimSorted.Clear();
            float fMaxDistance = Data.GameConfigData.Get().select_distance;
            CSprite aCurrent = null;
            CSprite aSelf = m_iMoudlePlay.World.Self;
            int nBeginIdx = 0;
            int nMidIdx = 0;
            int nEndIdx = 0;
            float fCurDistance = 0;
            for (int i = 0; i < m_ltAimCanBeSelected.Count; ++i)
            {
                aCurrent = m_ltAimCanBeSelected[i];
                fCurDistance = Vector3.Distance(aCurrent.Position, aSelf.Position);
                if (fCurDistance > fMaxDistance || !IsStatusAssailable(aCurrent) || !m_iMoudlePlay.LogicAutoFight.IsInAutoFightDis(aCurrent))
                {
                    continue;
                }
                nBeginIdx = 0;
                nEndIdx = m_ltAimSorted.Count - 1;
                nMidIdx = 0;
                // Binary search for the first entry not nearer than the current sprite, so equal
                // distances go in front. Example: distances [2, 5, 9] and a new 5: mid 5 is not <
                // 5 so end = 0, then 2 < 5 so begin = 1, and the new sprite is inserted at index
                // 1.
                while (nBeginIdx <= nEndIdx)
                {
                    nMidIdx = (nEndIdx + nBeginIdx) / 2;
                    if (Vector3.Distance(m_ltAimSorted[nMidIdx].Position, aSelf.Position) < fCurDistance)
                    {
                        nBeginIdx = nMidIdx + 1;
                    }
                    else
                    {
                        nEndIdx = nMidIdx - 1;
                    }
                }
                m_ltAimSorted.Insert(nBeginIdx, aCurrent);
            }

            return m_ltAimSorted.Count != 0;
        }


        private bool SortAimListByAngle(Data.SkillTemplate datSkill)
        {
            m_ltAimSorted.Clear();
            float fMaxDistance = datSkill.GetDirectDistance(m_iMoudlePlay.World.Self.MechSkill.GetSkillExpEnv(datSkill.id));
            CRoamSprite aCurrent = null;
            CSprite aSelf = m_iMoudlePlay.World.Self;
            int nBeginIdx = 0;
            int nMidIdx = 0;
            int nEndIdx = 0;
            float fCurAngle = 0;
            Vector3 v3Dir = m_iMoudlePlay.UIJoyStick.BeUsingJoyStick ? m_iMoudlePlay.UIJoyStick.LastDir : m_iMoudlePlay.World.Self.TransForward;
            for (int i = 0; i < m_ltAimCanBeSelected.Count; ++i)
            {
                aCurrent = m_ltAimCanBeSelected[i] as CRoamSprite;
                if (null == aCurrent) { continue; }
                if (Vector3.Distance(aCurrent.Position, aSelf.Position) > fMaxDistance || !IsStatusAssailable(aCurrent) || !aCurrent.IsAntagonismByOwn(aSelf))
                {
                    continue;
                }
                fCurAngle = Mathf.Abs(Vector3.Angle(aCurrent.Position - aSelf.Position, v3Dir));
                nBeginIdx = 0;
                nEndIdx = m_ltAimSorted.Count - 1;
                nMidIdx = 0;
                while (nBeginIdx <= nEndIdx)
                {
                    nMidIdx = (nEndIdx + nBeginIdx) / 2;
                    if (Mathf.Abs(Vector3.Angle(m_ltAimSorted[nMidIdx].Position - aSelf.Position, v3Dir)) < fCurAngle)
                    {
                        nBeginIdx = nMidIdx + 1;
                    }
                    else
                    {
                        nEndIdx = nMidIdx - 1;
                    }
                }
                m_ltAimSorted.Insert(nBeginIdx, aCurrent);
            }

            return m_ltAimSorted.Count != 0;
        }
        #endregion
        #endregion
        #region Sort Method
        /// <summary>
        /// Fills m_ltAimSorted with sprites whose CompareNum score is between 0 and 1, lowest
        /// first; true when any. Sprites that are not hostile roam sprites inside the auto-fight
        /// distance, or that score below 0, get 2 and are cut off. The passed list is reordered in
        /// place.
        /// </summary>
        public bool SortList(List<CSprite> ltSprite)
        {
            // Without a local player nothing is sorted and m_ltAimSorted keeps its previous
            // content.
            if (null == m_iMoudlePlay || null == m_iMoudlePlay.World || null == m_iMoudlePlay.World.Self) { return false; }
            m_ltAimSorted.Clear();
            Vector3 v3 = m_iMoudlePlay.World.Self.Position;
            CSprite selfSprite = m_iMoudlePlay.World.Self;

            List<float> ltPos = new List<float>();

            CRoamSprite aRoam = null;
            float fValue = 0;
            for (int i = 0; i < ltSprite.Count; ++i)
            {
                fValue = CompareNum((ltSprite[i].Position - v3));

                aRoam = ltSprite[i] as CRoamSprite;
                if (fValue >= 0 && null != aRoam && aRoam.IsAntagonismByOwn(selfSprite) && m_iMoudlePlay.LogicAutoFight.IsInAutoFightDis(aRoam))//排列数值大于最小值
                {
                    ltPos.Add(fValue);
                }
                else
                {
                    ltPos.Add(2);
                }
            }

            //依次交换,将0之前的元素都排序
            int Min = 0;
            float tempTag = 0f;
            CSprite tempSprite = null;

            // Selection sort that moves the minimum to position i by RemoveAt and Insert on both
            // lists together, keeping scores aligned with sprites and equal scores in their
            // original order. Example: scores [0.8, 2, 0.3] become [0.3, 0.8, 2] on the first
            // pass.
            for (int i = 0; i < ltPos.Count; ++i)
            {
                Min = i;
                for (int j = i + 1; j < ltPos.Count; ++j)
                {
                    if (ltPos[Min] > ltPos[j])
                    {
                        Min = j;
                    }
                }

                if (Min != i)										//将数组指定i位置的值，放到指定i位置之前,而不用动列表
                {
                    tempTag = ltPos[Min];
                    ltPos.RemoveAt(Min);
                    ltPos.Insert(i, tempTag);
                    tempSprite = ltSprite[Min];
                    ltSprite.RemoveAt(Min);
                    ltSprite.Insert(i, tempSprite);
                }
            }

            // Scores are ascending here, so the first score above 1 ends the qualifying prefix.
            for (int i = 0; i < ltPos.Count; ++i)
            {
                if (ltPos[i] > 1)
                {
                    break;
                }

                m_ltAimSorted.Add(ltSprite[i]);
            }


            return m_ltAimSorted.Count != 0;
        }

        /// <summary>
        /// 比较算法
        /// </summary>
        private float CompareNum(Vector3 dir)
        {
            // Scores an offset from the local player with four tab_para coefficients: (z² + (p0·z
            // + p1)·x²) / (p2·z + p3). For example, coefficients {0, 1, 0, 1} give x² + z², so
            // SortList keeps sprites within one unit in the x-z plane.
            float[] para = Data.GameConfigData.Get().tab_para;
            // Fewer than four coefficients give 2, which SortList treats as out of range.
            if (para.Length < 4) { return 2; }

            // A negative denominator gives a negative score and a zero one gives infinity or NaN
            // in float arithmetic; SortList drops all of these.
            return (dir.z * dir.z + (para[0] * dir.z + para[1]) * dir.x * dir.x) / (para[2] * dir.z + para[3]);
        }
        #endregion


        #region 侦听
        /// <summary>
        /// Hooks a sprite reported by the world or revived by fight logic: entering E_Active adds
        /// it to the selectable lists, leaving E_Active removes it. Each delegate is removed before
        /// being added, so repeated reports keep one registration.
        /// </summary>
        public void AddSprite(CSprite sp)
        {
            sp.MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RemoveCanbeSelectSprite);
            sp.MechStatus.AddFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RemoveCanbeSelectSprite);
            sp.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, AddCanbeSelectSprite);
            sp.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, AddCanbeSelectSprite);

            // A sprite already in E_Active gets no enter notification, so it is added directly.
            if (sp.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                AddCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus.E_Active, CSpriteStatusMechanism.T_SpriteStatus.E_Active, sp);
            }
        }

        /// <summary>
        /// Unhooks the sprite and removes it from the selectable lists without touching the current
        /// target.
        /// </summary>
        public void OnSpriteDead(CSprite sp)
        {
            sp.MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RemoveCanbeSelectSprite);
            sp.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, AddCanbeSelectSprite);

            RemoveCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus.E_None, CSpriteStatusMechanism.T_SpriteStatus.E_None, sp);
        }

        /// <summary>
        /// Handles removal and death: a current target is cleared first, with the setter also
        /// resetting the lock, then the sprite is unhooked and removed from the selectable list and
        /// its bucket.
        /// </summary>
        public void DelSprite(CSprite sp)
        {
            if(Aim == sp)
            {
                Aim = null;
                if (AimBlock)
                {
                    AimBlock = false;
                }
            }

            sp.MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RemoveCanbeSelectSprite);
            sp.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, AddCanbeSelectSprite);

            RemoveCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus.E_None, CSpriteStatusMechanism.T_SpriteStatus.E_None, sp);
        }


        /// <summary>
        /// Tap on empty ground: drops the lock and the target.
        /// </summary>
        private void DelAimCSprite()
        {
            if(AimBlock)
            {
                AimBlock = false;
            }

            Aim = null;
        }


        /// <summary>
        /// Stay time added to CTools.TickCount when a bucket becomes current: 5000 for Boss, 15000
        /// for Player, 2000 for NoPlayer and any other tag.
        /// </summary>
        private int GetBucketTabChangeTime(E_BucketTag eTag)
        {
            switch (eTag)
            {
                case E_BucketTag.Boss:
                    return 5 * 1000;
                case E_BucketTag.Player:
                    return 15 * 1000;
                case E_BucketTag.NoPlayer:
                    return 2 * 1000;
                default:
                    return 2 * 1000;
            }
        }

        /// <summary>
        /// Maps a sprite to its bucket: other players to Player, robot players and non-boss
        /// monsters to NoPlayer, DartCar and boss monsters to Boss.
        /// </summary>
        private E_BucketTag GetBucketTagBySprite(CSprite aSprite)
        {
            if (aSprite.SpriteType == CSprite.ESpriteType.PlayerOther)
            {
                return E_BucketTag.Player;
            }
            else
            if (aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
            {
                return E_BucketTag.NoPlayer;
            }
            else
            if (aSprite.SpriteType == CSprite.ESpriteType.DartCar)
            {
                return E_BucketTag.Boss;
            }
            else
            if (aSprite is CMonsterSprite)
            {
                var aMonster = aSprite as CMonsterSprite;
                if (aMonster != null && aMonster.DataMonster != null)
                {
                    if (aMonster.DataMonster.eLevel == Data.MonsterData.EType.Boss)
                    {
                        return E_BucketTag.Boss;
                    }
                    else
                    {
                        return E_BucketTag.NoPlayer;
                    }
                }
            }
            // Anything else, including a monster without DataMonster, gets None, which has no
            // bucket, so it never enters tab rotation.
            return E_BucketTag.None;
        }
        private CAimBucket GetAimBucketByTag(E_BucketTag eTag)
        {
            for (int i = 0; i < m_ltAimBuckets.Count; ++i)
            {
                if (m_ltAimBuckets[i] != null && m_ltAimBuckets[i].Tag == eTag)
                {
                    return m_ltAimBuckets[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Sprites whose tag has no bucket are skipped; the bucket itself ignores duplicate
        /// SpriteIds.
        /// </summary>
        private void InsertToBucket(CSprite aSprite)
        {
            var aAimBucket = GetAimBucketByTag(GetBucketTagBySprite(aSprite));
            if (aAimBucket != null)
            {
                aAimBucket.InsertToBucket(aSprite);
            }
        }
        private void RemoveFromBucket(CSprite aSprite)
        {
            var aAimBucket = GetAimBucketByTag(GetBucketTagBySprite(aSprite));
            if (aAimBucket != null)
            {
                aAimBucket.RemoveFromBucket(aSprite);
            }
        }
        /// <summary>
        /// List order is the tab priority used by FindLastBucket: Boss, then Player, then NoPlayer.
        /// Max limits consecutive picks from one bucket: CheckNextBucket treats it as exhausted
        /// once Max - 1 picks were made, e.g. 4 for Boss.
        /// </summary>
        private void InitAimBucketByPriority()
        {
            m_ltAimBuckets.Clear();
            var temp = new CAimBucket(m_iMoudlePlay);
            temp.Tag = E_BucketTag.Boss;
            temp.Max = 5;
            m_ltAimBuckets.Add(temp);
            temp = new CAimBucket(m_iMoudlePlay);
            temp.Tag = E_BucketTag.Player;
            temp.Max = 20;
            m_ltAimBuckets.Add(temp);
            temp = new CAimBucket(m_iMoudlePlay);
            temp.Tag = E_BucketTag.NoPlayer;
            temp.Max = 10;
            m_ltAimBuckets.Add(temp);
        }
        /// <summary>
        /// Enter-E_Active callback: param[0] must be a CRoamSprite; it is added only if CanSelect
        /// holds and its SpriteId is not yet listed, and is then also inserted into its bucket.
        /// </summary>
        private void AddCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus eOld, CSpriteStatusMechanism.T_SpriteStatus eNew, params object[] param)
        {
            if (null == param || param.Length == 0 || !(param[0] is CRoamSprite))
            {
                return;
            }
            CRoamSprite aRoamSprite = param[0] as CRoamSprite;
            if (aRoamSprite.CanSelect())
            {
                for (int i = 0; i < m_ltAimCanBeSelected.Count; i++)
                {
                    if (m_ltAimCanBeSelected[i].SpriteId == aRoamSprite.SpriteId)
                        return;
                }

                m_ltAimCanBeSelected.Add(aRoamSprite);
                InsertToBucket(aRoamSprite);
            }
        }

        /// <summary>
        /// Leave-E_Active callback, also called directly by DelSprite and OnSpriteDead: removes the
        /// first entry with the same SpriteId and always asks the bucket to remove it.
        /// </summary>
        private void RemoveCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus eOld, CSpriteStatusMechanism.T_SpriteStatus eNew, params object[] param)
        {
            if (null == param || param.Length == 0 || !(param[0] is CRoamSprite))
            {
                return;
            }
            CRoamSprite aRoamSprite = param[0] as CRoamSprite;
            for (int i = 0; i < m_ltAimCanBeSelected.Count; i++)
            {
                if (aRoamSprite.SpriteId == m_ltAimCanBeSelected[i].SpriteId)
                {
                    m_ltAimCanBeSelected.Remove(m_ltAimCanBeSelected[i]);
                    break;
                }
            }
            RemoveFromBucket(aRoamSprite);
        }

        /// <summary>
        /// When the local player damages another sprite and nothing is targeted, the victim becomes
        /// the target, unlocked.
        /// </summary>
        void OnSpriteDamage(CLogicFight.CDamageInfo aDamageInfo)
        {
            if (aDamageInfo == null) { return; }

            if (aDamageInfo.nAttackerId == m_iMoudlePlay.World.Self.SpriteId && aDamageInfo.nAimSpriteID != m_iMoudlePlay.World.Self.SpriteId && Aim == null)
            {
                Aim = m_iMoudlePlay.World.GetSprite(aDamageInfo.nAimSpriteID);
            }
        }

        /// <summary>
        /// Tap on a sprite that passes CAimTools.TouchFilterSprite within select_distance; the lock
        /// is set before assigning so the lock marker appears.
        /// </summary>
        void OnTouchSprite(CSprite aSprite)
        {
            if (CAimTools.TouchFilterSprite(aSprite, Data.GameConfigData.Get().select_distance))
            {
                AimBlock = true;
                Aim = aSprite;
                // AimBAttack is set when the tapped sprite is not attackable per IsAimAttact;
                // during auto-fight this starts the timer that later clears the target.
                AimBAttack = !IsAimAttact(Aim);
            }
        }
        #endregion

        /// <summary>
        /// Per-tag tab list: keeps its sprites sorted by horizontal distance, a range bound marking
        /// the last qualifying entry, and a cursor that moves past each pick.
        /// </summary>
        private class CAimBucket
        {
            CMoudlePlay m_aMoudlePlay;
            /// <summary>
            /// Tick after which the list must be resorted; 0 forces a resort at the next check.
            /// </summary>
            int m_nNeedSortTime;
            /// <summary>
            /// Tick after which CheckNextBucket moves the cursor back to the start.
            /// </summary>
            int m_nNeedResetPointer;
            /// <summary>
            /// Index where the next search starts.
            /// </summary>
            int m_nLastIdx = 0;
            /// <summary>
            /// Picks since the last Reset, compared with Max.
            /// </summary>
            int m_nSelectCount = 0;
            /// <summary>
            /// SpriteId of the last pick, skipped by the next search; 0 after Reset.
            /// </summary>
            int m_nLastSpriteId = 0;
            /// <summary>
            /// Index of the last qualifying entry after sorting, -1 when none.
            /// </summary>
            int m_nRangeBounds = 0;
            Comparer m_iCompare = null;
            List<CSprite> m_ltSprite = new List<CSprite>();

            public CAimBucket(CMoudlePlay aMoudlePlay)
            {
                m_aMoudlePlay = aMoudlePlay;
                m_iCompare = new Comparer(m_aMoudlePlay);
            }
            public E_BucketTag Tag { get; set; }
            public int Max { get; set; }
            /// <summary>
            /// Adds a sprite at the front unless its SpriteId is already present, and forces a
            /// resort so the new entry gets its place and the range bound is recomputed.
            /// </summary>
            public void InsertToBucket(CSprite aSprite)
            {
                for (int i = 0; i < m_ltSprite.Count; ++i)
                {
                    if (m_ltSprite[i].SpriteId == aSprite.SpriteId)
                    {
                        return;
                    }
                }
                m_ltSprite.Insert(0, aSprite);
                m_nNeedSortTime = 0;
            }
            public void RemoveFromBucket(CSprite aSprite)
            {
                for (int i = 0; i < m_ltSprite.Count; ++i)
                {
                    if (m_ltSprite[i].SpriteId == aSprite.SpriteId)
                    {
                        m_ltSprite.RemoveAt(i); 
                        // Keeps the bound on the same last qualifying entry: with bound 3,
                        // removing index 1 leaves bound 2.
                        if (i <= m_nRangeBounds)
                        {
                            m_nRangeBounds--;
                        }
                        return;
                    }
                }
            }
            public bool CheckNeedSort()
            {
                if (CTools.TickCount() >= m_nNeedSortTime)
                {
                    return true;
                }
                return false;
            }

            public bool CheckNeedResetPointer()
            {
                if (CTools.TickCount() >= m_nNeedResetPointer)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Schedules the next sort 2000 ticks later, rewinds the cursor and forgets the last
            /// pick, then resorts.
            /// </summary>
            public void ReSort()
            {
                m_nNeedSortTime = CTools.TickCount() + 2000;
                Reset();
                SortAimListByDis(ref m_ltSprite);
            }

            #region 简易排序算法
            /// <summary>
            /// 根据距离排列 
            /// </summary>
            private void SortAimListByDis(ref List<CSprite> ltSprite)
            {
                // Sorts the list by horizontal distance to the local player and sets
                // m_nRangeBounds; the bound starts at -1 so a missing local player leaves the
                // bucket with no qualifying entries.
                m_nRangeBounds = -1;
                if (null == m_aMoudlePlay || null == m_aMoudlePlay.World || null == m_aMoudlePlay.World.Self) { return; }
                Vector3 v3 = m_aMoudlePlay.World.Self.Position;

                CSprite selfSprite = m_aMoudlePlay.World.Self;
                List<float> ltPos = new List<float>();

                CRoamSprite aRoam = null;
                float fValue = 0;
                for (int i = 0; i < ltSprite.Count; ++i)
                {
                    fValue = CompareNum(ltSprite[i].Position, v3);

                    aRoam = ltSprite[i] as CRoamSprite;
                    if (fValue >= 0 && null != aRoam && aRoam.IsAntagonismByOwn(selfSprite) && m_aMoudlePlay.LogicAutoFight.IsInAutoFightDis(aRoam))//排列数值大于最小值
                    {
                        ltPos.Add(fValue);
                    }
                    else
                    {
                        // Non-hostile, non-roam or out-of-auto-fight sprites get 200 and sort to
                        // the end; a real distance of 200 or more also counts as outside the
                        // range.
                        ltPos.Add(200);
                    }
                }

                //依次交换,将0之前的元素都排序
                int Min = 0;
                float tempTag = 0f;
                CSprite tempSprite = null;

                // Same in-place selection sort as SortList, moving scores and sprites together.
                for (int i = 0; i < ltPos.Count; ++i)
                {
                    Min = i;
                    for (int j = i + 1; j < ltPos.Count; ++j)
                    {
                        if (ltPos[Min] > ltPos[j])
                        {
                            Min = j;
                        }
                    }

                    if (Min != i)										//将数组指定i位置的值，放到指定i位置之前,而不用动列表
                    {
                        tempTag = ltPos[Min];
                        ltPos.RemoveAt(Min);
                        ltPos.Insert(i, tempTag);
                        tempSprite = ltSprite[Min];
                        ltSprite.RemoveAt(Min);
                        ltSprite.Insert(i, tempSprite);
                    }
                }
                // Finds the last index before the first score of 200 or more. Example: scores [3,
                // 7, 200] give bound 1; scores all below 200 give Count - 1; a first score of 200
                // gives -1.
                Min = -1;
                for (int i = 0; i < ltPos.Count; ++i)
                {
                    if (ltPos[i] < 200)
                    {
                        Min = i;
                        continue;
                    }
                    else
                    {
                        m_nRangeBounds = Min;
                        return;
                    }
                }

                m_nRangeBounds = Min == -1 ? ltPos.Count - 1 : Min;
            }

            /// <summary>
            /// 根据距离排列 自己计算那一套
            /// </summary>
            private void SortList(ref List<CSprite> ltSprite)
            {
                m_nRangeBounds = -1;
                if (null == m_aMoudlePlay || null == m_aMoudlePlay.World || null == m_aMoudlePlay.World.Self) { return; }
                Vector3 v3 = m_aMoudlePlay.World.Self.Position;

                CSprite selfSprite = m_aMoudlePlay.World.Self;
                List<float> ltPos = new List<float>();

                CRoamSprite aRoam = null;
                float fValue = 0;
                for (int i = 0; i < ltSprite.Count; ++i)
                {
                    fValue = CompareNum((ltSprite[i].Position - v3));

                    aRoam = ltSprite[i] as CRoamSprite;
                    if (fValue >= 0 && null != aRoam && aRoam.IsAntagonismByOwn(selfSprite))//排列数值大于最小值
                    {
                        ltPos.Add(fValue);
                    }
                    else
                    {
                        ltPos.Add(2);
                    }
                }

                //依次交换,将0之前的元素都排序
                int Min = 0;
                float tempTag = 0f;
                CSprite tempSprite = null;

                for (int i = 0; i < ltPos.Count; ++i)
                {
                    Min = i;
                    for (int j = i + 1; j < ltPos.Count; ++j)
                    {
                        if (ltPos[Min] > ltPos[j])
                        {
                            Min = j;
                        }
                    }

                    if (Min != i)										//将数组指定i位置的值，放到指定i位置之前,而不用动列表
                    {
                        tempTag = ltPos[Min];
                        ltPos.RemoveAt(Min);
                        ltPos.Insert(i, tempTag);
                        tempSprite = ltSprite[Min];
                        ltSprite.RemoveAt(Min);
                        ltSprite.Insert(i, tempSprite);
                    }
                }
                Min = -1;
                for (int i = 0; i < ltPos.Count; ++i)
                {
                    if (ltPos[i] <= 1)
                    {
                        Min = i;
                        continue;
                    }
                    else
                    {
                        m_nRangeBounds = Min;
                        return;
                    }
                }

                m_nRangeBounds = Min == -1 ? ltPos.Count : Min;
            }

            /// <summary>
            /// 比较算法
            /// </summary>
            private float CompareNum(Vector3 dir)
            {
                float[] para = Data.GameConfigData.Get().tab_para;
                if (para.Length < 4) { return 2; }

                return (dir.z * dir.z + (para[0] * dir.z + para[1]) * dir.x * dir.x) / (para[2] * dir.z + para[3]);
            }
            /// <summary>
            /// Horizontal distance: y is zeroed on the local copies, so height differences are
            /// ignored.
            /// </summary>
            private float CompareNum(Vector3 selfPos, Vector3 pos)
            {
                selfPos.y = 0f;
                pos.y = 0f;
                return Mathf.Abs(Vector3.Distance(selfPos, pos));
            }
            private void CaculateRangeBounds()
            {
            }
            #endregion

            /// <summary>
            /// Rewinds the cursor, pick count and last pick; the sort and pointer deadlines are
            /// kept.
            /// </summary>
            public void Reset()
            {
                m_nLastIdx = 0;
                m_nSelectCount = 0;
                m_nLastSpriteId = 0;
            }

            /// <summary>
            /// Prepares the bucket and reports whether it is exhausted: it resorts when due,
            /// rewinds the cursor every 10000 ticks, and returns true after Reset when Max - 1
            /// picks were made or the cursor is past the list or the range bound.
            /// </summary>
            public bool CheckNextBucket()
            {
                if (CheckNeedSort())
                {
                    ReSort();
                }
                if (CheckNeedResetPointer())
                {
                    m_nNeedResetPointer = CTools.TickCount() + 10000;
                    m_nLastIdx = 0;
                }
                if (m_nSelectCount >= Max - 1 || m_nLastIdx >= m_ltSprite.Count || m_nLastIdx > m_nRangeBounds)
                {
                    Reset();
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Resorts first when due or when bRefresh is set, the default; since ReSort calls
            /// Reset, the search then starts from the nearest entry with no remembered last pick.
            /// Returns null when the cursor is outside the qualifying range.
            /// </summary>
            public CSprite GetNext(bool bGroupId, CSprite.ESpriteType eType = CSprite.ESpriteType.None, int nMoudleId = 0, bool bRtnEmptyFilterFail = true, bool bRefresh = true)
            {

                if (CheckNeedSort() | bRefresh)
                {
                    ReSort();
                }

                if (m_nLastIdx >= 0 && m_nLastIdx < m_ltSprite.Count && m_nLastIdx <= m_nRangeBounds)
                {
                    // The attempt is counted even if the search below returns null.
                    m_nSelectCount += 1;
                    return FindFirstNoBlock(m_ltSprite, bGroupId, eType, nMoudleId, bRtnEmptyFilterFail);
                }

                return null;
            }
            /// <summary>
            /// Searches from the cursor for the first sprite within select_distance that passes
            /// CAimTools.FilterSprite and is not the last pick; on success the cursor moves just
            /// past it. The first in-range sprite that fails the filter is remembered as a
            /// fallback.
            /// </summary>
            private CSprite FindFirstNoBlock(List<CSprite> ltSortedSprite, bool bGroupId, CSprite.ESpriteType eType = CSprite.ESpriteType.None, int nMoudleId = 0, bool bRtnEmptyFilterFail = true)
            {
                CSprite aRtnEmptyFilterFailSprite = null;
                Vector3 v3Center = m_aMoudlePlay.World.Self.Position;
                CSprite aCur = null;
                CSprite aFirstSprite = null;
                for (int i = 0; i < ltSortedSprite.Count; ++i)
                {
                    aCur = ltSortedSprite[i];
                    if (aCur == null)
                    {
                        continue;
                    }
                    // Entries before the cursor are skipped until the last pick is met; from there
                    // on every entry is examined, so after a resort moves the last pick forward
                    // the search resumes right after it. Example: last pick B now at index 0 with
                    // cursor 2: B sets aFirstSprite and index 1 is examined.
                    if (i >= m_nLastIdx || aFirstSprite != null)
                    {
                        Vector3 aPos = aCur.Position;
                        if (Vector3.Distance(v3Center, aPos) <= Data.GameConfigData.Get().select_distance)
                        {
                            if (CAimTools.FilterSprite(aCur, Data.GameConfigData.Get().select_distance, nMoudleId, eType, bGroupId) && aCur.SpriteId != m_nLastSpriteId)
                            {
                                m_nLastIdx = i + 1;
                                m_nLastSpriteId = aCur.SpriteId;
                                return aCur;
                            }
                            else if (aRtnEmptyFilterFailSprite == null)
                            {
                                aRtnEmptyFilterFailSprite = aCur;
                            }
                        }
                    }
                    else
                    {
                        if (aCur.SpriteId == m_nLastSpriteId)
                        {
                            aFirstSprite = aCur; 
                        }
                    }
                }
                // No match: the cursor is put at the end so CheckNextBucket reports the bucket
                // exhausted next time.
                m_nLastIdx = ltSortedSprite.Count;
                // With bRtnEmptyFilterFail set, the fallback's id is remembered as the last pick
                // and null is returned; when it is clear, the fallback itself, possibly null, is
                // returned.
                if(bRtnEmptyFilterFail && aRtnEmptyFilterFailSprite != null)
                {
                    m_nLastSpriteId = aRtnEmptyFilterFailSprite.SpriteId; 
                }


                return bRtnEmptyFilterFail ? null : aRtnEmptyFilterFailSprite;
            }
            class Comparer : IComparer<CSprite>
            {
                CMoudlePlay m_aMoudlePlay;
                public Comparer(CMoudlePlay aMoudlePlay)
                {
                    m_aMoudlePlay = aMoudlePlay;
                }
                public int Compare(CSprite a, CSprite b)
                {
                    if (null == m_aMoudlePlay || null == m_aMoudlePlay.World || null == m_aMoudlePlay.World.Self) { return 0; }
                    Vector3 v3 = a.Position - m_aMoudlePlay.World.Self.Position;
                    Vector3 v32 = b.Position - m_aMoudlePlay.World.Self.Position;
                    float f1 = CompareNum(v3);
                    float f2 = CompareNum(v32);
                    if (f1 == f2) return 0;
                    if (f1 > f2) return -1;
                    if (f1 < f2) return 1;
                    return 0;
                }

                /// <summary>
                /// 比较算法
                /// </summary>
                private float CompareNum(Vector3 dir)
                {
                    float[] para = Data.GameConfigData.Get().tab_para;
                    if (para.Length < 4) { return -1; }

                    return (dir.z * dir.z + (para[0] * dir.z + para[1]) * dir.x * dir.x) / (para[2] * dir.z + para[3]);
                }
            }
        }

    }
}
