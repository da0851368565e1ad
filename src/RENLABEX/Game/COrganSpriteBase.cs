/*
 * Base behaviour for interactive scene objects built from a server enter message and an OrganData
 * template. The static factory picks a subclass by template type and copies camp, params, belong
 * and use data. It then runs Create, which hooks status, health, buff and profession callbacks
 * before Init adds the LOD component. Each Update measures the flat distance to the player's
 * controller, and entering that range runs CheckAndTrigger: it gates through CheckTriggerBase and,
 * by the template's operate value, fires at once, shows an operate or item prompt, or fires once
 * per entry, retrying every half second after a failed check. A fired trigger goes through
 * ExecuteEventOprating, which calls the subclass's WhenTrigger or first opens a puzzle UI that
 * talks to the server, while AfterInit and ColliderEnable register the A* dynamic blocks that
 * Destroy and the dead state remove.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using message;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// Subclasses supply the per-frame OnUpdate, the three Broadcast hooks that show or hide the
    /// interaction prompt, and WhenTrigger, the action run when the organ fires without a puzzle.
    /// Everything else, including range tracking, gating and collider blocks, is handled here.
    /// </summary>
    public abstract class COrganSpriteBase : CMonsterSprite
    {
        /// <summary>
        /// Stand through ToStand are the four values that drive effects, hooks and animations.
        /// None, Max, OrganOpening and Closed get no clip and no state string, so changing to them
        /// runs only the shared bookkeeping in ChangeOrganSecondryStatus. The numeric values matter
        /// because item suggestions compare (int)ESecondaryStatus against configured integers.
        /// </summary>
        public enum E_Organ_SecondaryStatus
        {
            None,
            Stand,
            ToWork,
            Work,
            ToStand,
            Max,
            OrganOpening = 6,
            Closed = 7,
        }

        /// <summary>
        /// Interact and Cost are aliases that share the values 1 and 2 with Normal_Use and
        /// Organ_Use. ItemRecommend reports Normal_Use prompts, and CheckAndTrigger reports
        /// Organ_Use when the template has an item_cost_show id.
        /// </summary>
        public enum E_SpecialItemUseType
        {
            None,
            Normal_Use,
            Organ_Use,
            Interact = Normal_Use,
            Cost = Organ_Use,
            Common = 5,
            Immediately = 6,
        }

        public delegate void DelegateCancelOprating(COrganSpriteBase aOrgan);
        public delegate void DelegateEnterItemCollision(COrganSpriteBase organSprite, bool bOp, int itemId, E_SpecialItemUseType type);
        public delegate void DelegateEnterOperateCollision(COrganSpriteBase organSprite, bool bOp);
        public delegate void DelegateLeaveCollision(COrganSpriteBase organSprite);
        public delegate void DelegateOprating(COrganSpriteBase organSprite);
        public delegate void DelegateOrganBelongChange();
        public delegate void DelegateOrganJoinBattle(bool _JoinOrLeave);
        public delegate void DelegateOrganStatus(E_Organ_SecondaryStatus OrganStatus);
        public delegate void DelegateOrganUseChange(COrganSpriteBase organSprite);
        public delegate void DelegateSecondaryStatusChange(E_Organ_SecondaryStatus leaveStatus, E_Organ_SecondaryStatus enterStatus);

        /// <summary>
        /// The static events are shared by every organ, so one UI subscriber receives enter, leave,
        /// operating and use-change notices for all of them and tells them apart by the organ
        /// argument. The non-static events below belong to each instance.
        /// </summary>
        public static DelegateEnterOperateCollision EventEnterOperateCollison;
        public static DelegateEnterItemCollision EventEnterItemCollison;
        public static DelegateLeaveCollision EventLeaveCollison;
        public static DelegateOprating EventOprating;
        public DelegateOrganBelongChange EventOrganBelongChange;
        public DelegateOrganJoinBattle EventOrganJoinBattle;
        public static DelegateOrganUseChange EventOrganUseChange;
        public DelegateCancelOprating EventCancelOprating;
        public DelegateOrganStatus EventOrganStatus;

        /// <summary>
        /// Template row assigned by the factory before Create runs. Create, Init, the trigger
        /// checks and most effect code dereference TemplateData without a null check, so an
        /// instance is usable only after the factory set this.
        /// </summary>
        protected Data.OrganData m_aOrganData;
        /// <summary>
        /// Server parameters copied from the enter message's list at creation.
        /// </summary>
        int[] m_nAryParas = null;
        /// <summary>
        /// Current secondary status. It changes only through ChangeOrganSecondryStatus and starts
        /// at None, so the first real status received always counts as a change.
        /// </summary>
        private E_Organ_SecondaryStatus m_eOrganStatus = E_Organ_SecondaryStatus.None;
        protected E_OrganType m_eOrganType = E_OrganType.E_Organ_None;
        /// <summary>
        /// True while the player's controller is within GetCollisionSize on the ground plane.
        /// Update sets it on entry and clears it on exit, and DeadState clears it; trigger checks
        /// and item recommendation run only while it is set.
        /// </summary>
        private bool m_bIsCollison = false;
        private int m_nDecryptParam;
        private int spriteId;
        /// <summary>
        /// Belong data picks the model in GetOrganModSourcePath and can override Camp. Use data
        /// decides who may trigger the organ (IsHaveUsePower, OrganIsCanUse, ShowOrganEffect). Both
        /// pairs are filled by the factory and replaced by SetOrganBelongAndUseInfo.
        /// </summary>
        private E_Sprite_BelongOrUseType m_eBelongType = E_Sprite_BelongOrUseType.NoOne;
        private int m_belongValue = 0;
        private E_Sprite_BelongOrUseType m_eUseType = E_Sprite_BelongOrUseType.NoOne;
        private int m_useValue = 0;
        private int m_nDecryptionActiveJade = 0;
        /// <summary>
        /// Five zeroed slots, exposed only through DecryptionSelectJade in this class.
        /// </summary>
        private int[] m_nAryDecryptionSelectJade = new int[5] { 0, 0, 0, 0, 0 };
        bool m_bFight;
        /// <summary>
        /// Extra gate read by CheckTriggerBase; subclasses toggle it through IsNeedTrigger.
        /// </summary>
        private bool m_bNeedTrigger = true;
        /// <summary>
        /// Stays -1 until AfterInit creates the dynamic collider. Afterwards the tag is passed to
        /// every enable, disable and remove call on the model component.
        /// </summary>
        private int m_nBlockColliderTag = -1;
        public DelegateSecondaryStatusChange EventSecondaryStatusChange;
        /// <summary>
        /// A* node keys this organ added as dynamic blocks. Exactly these keys are removed on
        /// disable, death or destroy, and the array is set to null afterwards so the same keys are
        /// not removed a second time.
        /// </summary>
        private int[] m_arrDyBlock;
        private string m_belongName = "";
        private bool m_bShowLoad = true;
        /// <summary>
        /// Whether the organ may be seen. The SeeVisible setter routes writes through
        /// GetSeeVisible, and Init and SetSeenVisible copy its negation into the LOD component's
        /// LockHidden.
        /// </summary>
        private bool m_bSeeVisible = true;
        private float fTestShowOrHideTime = 0;
        /// <summary>
        /// Retry pair: a failed CheckAndTrigger sets the flag, and Update counts m_fCheckTime down
        /// each frame, retrying once it reaches zero. CheckAndTrigger resets the timer to 0.5, so
        /// after a failure at time t the next attempt happens on the first frame at or after about
        /// t + 0.5 seconds while the player stays in range.
        /// </summary>
        private bool m_bNeedReCheckAndTrigger = false;
        private float m_fCheckTime = 0.5f;
        /// <summary>
        /// Set after a once-per-entry trigger (operate 2) fires. It makes CheckAndTrigger return at
        /// once and stops the post-transition re-check until LeaveCollision clears it.
        /// </summary>
        private bool m_bSingleTrigger = false;
        /// <summary>
        /// True while an item-use prompt from ItemRecommend is showing. It lets a later
        /// non-matching suggestion take the prompt down through LeaveCollision.
        /// </summary>
        private bool m_bItemRecommend;
        /// <summary>
        /// Organ most recently fired through ExecuteEventOprating, shared by all instances. Destroy
        /// nulls it when it points at the dying organ.
        /// </summary>
        public static COrganSpriteBase static_aLastOpOrgan;

        /// <summary>
        /// Records that the using effect was added. While false, Update calls ShowOrganEffect every
        /// frame until an effect is added. While true, Update calls RemoveOrganEffect, which clears
        /// effects and resets this flag only once the display condition stops holding.
        /// </summary>
        bool OrganShowEffectKey = false;
        bool m_IsShowOrgan = false;
        Vector2 organPos;

        /// <summary>
        /// Called by Update every frame after the base update, including while dead.
        /// </summary>
        public abstract void OnUpdate(float fDeltaTime);
        protected abstract void BroadcastEnterOperateCollision(bool bShouldOprate);
        protected abstract void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, E_SpecialItemUseType type);
        protected abstract void BroadcastLeaveCollision();
        protected abstract void WhenTrigger();

        public override CSprite.ESpriteType SpriteType
        {
            get { return CSprite.ESpriteType.Organ; }
        }
        public override PublicConst.E_Layer SpriteLayer
        {
            get { return PublicConst.E_Layer.Layer_Prop; }
        }
        public bool Fight
        {
            get { return m_bFight; }
            set { m_bFight = value; }
        }

        public bool BShowLoad
        {
            get { return m_bShowLoad; }
            protected set { m_bShowLoad = value; }
        }

        public E_OrganType OrganType
        {
            get { return m_eOrganType; }
        }

        public Data.OrganData TemplateData
        {
            get { return m_aOrganData; }
        }
        public int[] Paras
        {
            get { return m_nAryParas; }
            set { m_nAryParas = value; }
        }
        public int DecryptParam
        {
            get { return m_nDecryptParam; }
            set { m_nDecryptParam = value; }
        }
        public E_Organ_SecondaryStatus ESecondaryStatus
        {
            get { return m_eOrganStatus; }
        }
        /// <summary>
        /// The setter acts only on a real change. It then re-runs the trigger check immediately, so
        /// switching the gate on while the player already stands in range can fire the organ
        /// without the player leaving and re-entering.
        /// </summary>
        protected bool IsNeedTrigger
        {
            get { return m_bNeedTrigger; }

            set
            {
                if (m_bNeedTrigger == value)
                {
                    return;
                }
                m_bNeedTrigger = value;
                CheckInCollision();
            }
        }
        public int DecryptionActiveJade
        {
            get { return m_nDecryptionActiveJade; }
            set { m_nDecryptionActiveJade = value; }
        }
        public int[] DecryptionSelectJade
        {
            get { return m_nAryDecryptionSelectJade; }
            set { m_nAryDecryptionSelectJade = value; }
        }
        public bool IsInCollsion
        {
            get { return m_bIsCollison; }
        }
        public E_Sprite_BelongOrUseType belong_type
        {
            get { return m_eBelongType; }
        }
        public E_Sprite_BelongOrUseType use_type
        {
            get { return m_eUseType; }
        }
        public int BelongValue
        {
            get { return m_belongValue; }
        }
        public string BelongName
        {
            get { return m_belongName; }
        }
        public int UseValue
        {
            get { return m_useValue; }
        }
        public bool SeeVisible
        {
            get { return m_bSeeVisible; }
            // A false written here can come back true: GetSeeVisible overrides it when the player
            // meets the template's visibility requirement. This setter does not touch the LOD
            // component; SetSeenVisible does both.
            set
            {
                m_bSeeVisible = GetSeeVisible(value);
            }
        }

        /// <summary>
        /// Overrides that return true suppress the EventOprating broadcast in ExecuteEventOprating.
        /// The trigger itself still proceeds.
        /// </summary>
        protected virtual bool IgnoreOperateTime()
        {
            return false;
        }
        /// <summary>
        /// The base receives 0 as the id; the real sprite id is supplied later through Create by
        /// the factory.
        /// </summary>
        public COrganSpriteBase(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay, 0)
        {
            m_nAryParas = null;
        }

        
        /// <summary>
        /// Builds an organ from a server enter message. It returns null when the model id has no
        /// OrganData row or the row is null. The order of the steps below matters: template and
        /// belong fields must be in place before Create (which reads TemplateData), visibility
        /// before Init's LOD lock, and Camp before the avatar path is resolved.
        /// </summary>
        public static COrganSpriteBase CreateOrganSpriteAndInit(CMoudlePlay moudlePlay, BOrganEnterMsg90 msg)
        {
            int nModelID = msg.modelId;
            // ContainsKey rejects unknown ids. The later null check also rejects ids that exist
            // but map to a null row.
            if (!AData<Data.OrganData>.Dict.ContainsKey(nModelID))
            {
                return null;
            }
            Data.OrganData organData = null;
            AData<Data.OrganData>.Dict.TryGetValue(nModelID, out organData);
            if (organData == null)
            {
                return null;
            }
            COrganSpriteBase aOrgan = null;
            E_OrganType eRealOrganType = (E_OrganType)organData.type;
            // Several activate and trigger types share COrganSpriteTrigger. Any type not listed,
            // including new table values, falls back to COrganSpriteNormal, so a construction
            // result is guaranteed past this switch.
            switch (eRealOrganType)
            {
                case E_OrganType.E_Organ_GroundItem:
                    aOrgan = new COrganSpriteGroundItem(moudlePlay);
                    break;
                case E_OrganType.E_Organ_GroundStab:
                    aOrgan = new COrganThorns(moudlePlay);
                    break;
                case E_OrganType.E_Organ_Climb:
                    aOrgan = new COrganClimb(moudlePlay);
                    break;
                case E_OrganType.E_Organ_Jump:
                    aOrgan = new COrganJump(moudlePlay);
                    break;
                case E_OrganType.E_Organ_Hang:
                    aOrgan = new COrganSpriteHang(moudlePlay);
                    break;
                case E_OrganType.E_Organ_Door:
                    aOrgan = new COrganSpriteDoor(moudlePlay);
                    break;
                case E_OrganType.E_Organ_Portal:
                    aOrgan = new COrganSpritePortal(moudlePlay);
                    break;
                case E_OrganType.E_Organ_FindAcupointResult:
                    aOrgan = new COrganSpriteFindAcupoint(moudlePlay);
                    break;
                case E_OrganType.E_Organ_InstanceGate:
                    aOrgan = new COrganSpriteInstanceGate(moudlePlay);
                    break;
                case E_OrganType.E_Organ_DungeonGate:
                    aOrgan = new COrganSpriteDungeonGate(moudlePlay);
                    break;
                case E_OrganType.E_Organ_ActivateMonster:
                case E_OrganType.E_Organ_ActivateOrgan:
                case E_OrganType.E_Organ_SendMessage:
                    aOrgan = new COrganSpriteTrigger(moudlePlay);
                    break;
                case E_OrganType.E_Organ_AreaCampBuff:
                    aOrgan = new COrganSpriteTrigger(moudlePlay);
                    break;
                case E_OrganType.E_Organ_Summon:
                    aOrgan = new COrganSpriteSummon(moudlePlay);
                    break;
                case E_OrganType.E_Organ_Collection:
                    aOrgan = new COrganCollection(moudlePlay);
                    break;
                case E_OrganType.E_Organ_FindAcupointArea:
                    aOrgan = new COrganSpriteFindAcupointArea(moudlePlay);
                    break;
                case E_OrganType.E_Organ_InstanceEntry:
                    aOrgan = new COrganSpriteInstanceEntry(moudlePlay);
                    break;
                case E_OrganType.E_Organ_AdjustRange:
                    aOrgan = new COrganSpriteAdjustRangeTrigger(moudlePlay);
                    break;
                case E_OrganType.E_Organ_MirrorArea:
                    aOrgan = new COrganSpriteMirrorArea(moudlePlay);
                    break;
                case E_OrganType.E_Organ_WarFlag:
                    aOrgan = new COrganSpriteWarflag(moudlePlay);
                    break;
                case E_OrganType.E_Oragn_TriggerUI:
                    aOrgan = new COrganSpriteTriggerUI(moudlePlay);
                    break;
                default:
                    aOrgan = new COrganSpriteNormal(moudlePlay);
                    break;
            }
            aOrgan.m_aOrganData = organData;
            aOrgan.Camp = msg.campId;
            // ToArray gives the organ its own array rather than sharing the message's list.
            aOrgan.m_nAryParas = msg.mParams.ToArray();
            aOrgan.m_eOrganType = (E_OrganType)(organData.type);
            aOrgan.m_eBelongType = (E_Sprite_BelongOrUseType)(msg.belongType);
            aOrgan.m_belongName = msg.belongName;
            aOrgan.m_belongValue = msg.belongvalue;
            aOrgan.m_eUseType = (E_Sprite_BelongOrUseType)(msg.useType);
            aOrgan.m_useValue = msg.useValue;
            // For camp-owned organs the owner camp replaces msg.campId. For example, campId 0 with
            // belongType Camp and belongvalue 2 leaves Camp = 2.
            if (aOrgan.m_eBelongType == E_Sprite_BelongOrUseType.Camp)
            {
                aOrgan.Camp = aOrgan.m_belongValue;
            }
            aOrgan.Level = msg.level;

            // Set before Create because Init reads m_bSeeVisible to lock the LOD component hidden.
            // The setter's template lookup works here because m_aOrganData is already assigned.
            aOrgan.SeeVisible = msg.isVisible;
            aOrgan.Create(msg.id);
            
            // The avatar path depends on Camp and belong data, so it is resolved only after those
            // fields are set. It may be null or empty when no model source is configured.
            CAvatar aAvatar = new CAvatar(GetOrganModSourcePath(aOrgan));
            aOrgan.ModelComponent.Avatar = aAvatar;

            return aOrgan;
        }


        /// <summary>
        /// Copies the template's monster data and name before base.Create, then registers one enter
        /// callback per primary status plus a health listener. Destroy removes the status
        /// callbacks, so the two lists must stay matched. If the player already exists, the buff
        /// hook is attached at once; otherwise it waits for EventSelfEnterScene. Init runs last so
        /// it sees a fully created sprite.
        /// </summary>
        public override void Create(int nSpriteId)
        {
           
            DataMonster = TemplateData.monster;
            if (TemplateData.name != null)
            {
                Name = TemplateData.name;
            }
            base.Create(nSpriteId);
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Birth, EnterBirthState);
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Static, EnterStaticState);
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Activing, EnterActivingState);
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, EnterActiveState);
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, DeadState);
            MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange);
            // Passes the template's state-enter configuration to the status mechanism after the
            // callbacks are registered.
            MechStatus.SetStateEnterConfig(TemplateData.arrStateEnterConfig);
            if (m_iMoudlePlay.ProfessionLogic != null)
            {
                m_iMoudlePlay.ProfessionLogic.OnProfessionUpdate += OnProfessionUpdate;
            }
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                m_iMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
                if (m_iMoudlePlay.World.Self != null)
                {
                    OnSelfEnterScene();
                }
            }
            

            
            Init();
        }
        /// <summary>
        /// Removing before adding keeps exactly one buff subscription even when the player enters
        /// several scenes while this organ lives.
        /// </summary>
        private void OnSelfEnterScene()
        {
            m_iMoudlePlay.World.Self.EventUpdateBuff -= OnBuffChange;
            m_iMoudlePlay.World.Self.EventUpdateBuff += OnBuffChange;
        }
        /// <summary>
        /// Every buff update on the player re-runs ItemRecommend, because which suggestion applies
        /// depends on buffs the player has or lacks.
        /// </summary>
        private void OnBuffChange(int nSpriteID, CBuffData aBuff, E_BuffUpdateType eType)
        {
            ItemRecommend();
        }

        /// <summary>
        /// Uniform scale from the template, for example mod_size 1.5 gives (1.5, 1.5, 1.5). The
        /// base scale is used only when no template is set.
        /// </summary>
        protected override Vector3 GetScale()
        {
            if (TemplateData != null)
            {
                return Vector3.one * TemplateData.mod_size;
            }
            return base.GetScale();
        }

        /// <summary>
        /// The old and new values are ignored; the ratio is recomputed from the mechanism. For
        /// example, current 30 of max 120 sends 0.25 to the animator's HP float.
        /// </summary>
        void OnHealthChange(float fOld, float fNew)
        {
            float fPecentHealth = MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CurrHealth] / MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Health];
            ModelComponent.AnimatorSetFloat("HP", fPecentHealth);
        }

        /// <summary>
        /// The dungeon flag turns on the map-icon logic at the end of the class and the icon
        /// refresh in ChangeOrganSecondryStatus. The LOD component uses the template's nVisualSize
        /// and starts locked hidden when the organ is not visible.
        /// </summary>
        protected virtual void Init()
        {
            m_IsDungeon = (m_iMoudlePlay.World.DatWorldTemplate.world_type == 2);
            SpriteLODComponent aLODComponent = new SpriteLODComponent(this, OnLODChange, TemplateData.nVisualSize);
            AddComponent(aLODComponent);
            aLODComponent.LockHidden = !m_bSeeVisible;
        }
        /// <summary>
        /// LOD level 0 drops the avatar and its shadow, level 1 reapplies the avatar, and any other
        /// level changes nothing.
        /// </summary>
        protected virtual void OnLODChange(int nLevel)
        {
            switch (nLevel)
            {
                case 0:
                    ModelComponent.ClearAvartar();
                    ModelComponent.ApplyShadow(ShadowManager.E_ShdowType.None);
                    break;
                case 1:
                    ModelComponent.ApplyAvatar();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// When the body finishes loading, the voices for the current secondary and primary states
        /// are replayed without their camera moves, so loading does not shake the view again. The
        /// warning and birth effects that would have been added on the state change are restored
        /// for ToWork and Birth, and then the using effect and status animation are applied.
        /// </summary>
        protected override void OnBodyLoaded()
        {
            base.OnBodyLoaded();
            PlayStatusEffect(GetStateStr(m_eOrganStatus), true);
            PlayStatusEffect(GetFirstStateStr(MechStatus.Status), true);
            if (m_eOrganStatus == E_Organ_SecondaryStatus.ToWork)
            {
                PlayWarning();
            }
            if (MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Birth)
            {
                PlayBirth();
            }
            ShowOrganEffect();
            PlayStateAnimation(m_eOrganStatus);
        }
        /// <summary>
        /// Teardown mirrors Create and AfterInit: it clears the shared last-operated reference and
        /// unhooks buff, scene and profession events and the status callbacks. It also removes the
        /// collider and any A* blocks, and, if the player was in range, sends the leave broadcast
        /// so the prompt does not outlive the organ. base.Destroy runs last because the steps above
        /// still use the model component.
        /// </summary>
        public override void Destroy()
        {
            if (static_aLastOpOrgan == this)
            {
                static_aLastOpOrgan = null;
            }
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                if (m_iMoudlePlay.World.Self != null)
                {
                    m_iMoudlePlay.World.Self.EventUpdateBuff -= OnBuffChange;
                }
                m_iMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            }
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Birth, EnterBirthState);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Static, EnterStaticState);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Activing, EnterActivingState);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, EnterActiveState);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, DeadState);
            ModelComponent.RemoveDynamicCollider(m_nBlockColliderTag);

            if (m_iMoudlePlay.ProfessionLogic != null)
            {
                m_iMoudlePlay.ProfessionLogic.OnProfessionUpdate -= OnProfessionUpdate;
            }
            
            if( m_arrDyBlock != null && m_arrDyBlock.Length != 0 )
            {
                for( int i = 0 ; i < m_arrDyBlock.Length ; ++i )
                {
                    CTools.AStarLogicInstance.RemoveDyBlock( m_arrDyBlock[i] );
                }
                m_arrDyBlock = null;
            }

            if (m_bIsCollison)
            {
                LeaveCollision();
            }
            base.Destroy();
        }
        /// <summary>
        /// CheckTriggerBase refuses any organ that is not E_Active, so a player already standing in
        /// range when activation happens gets the trigger check now rather than only on re-entry.
        /// </summary>
        void EnterActiveState(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            CheckInCollision();
            PlayStatusEffect(GetFirstStateStr(eCurState));
        }
        void EnterActivingState(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            PlayStatusEffect(GetFirstStateStr(eCurState));
        }
        void EnterStaticState(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        { 
            PlayStatusEffect(GetFirstStateStr(eCurState));
        }
        /// <summary>
        /// Death ends the interaction: the prompt is withdrawn, the blocking collider is disabled
        /// and the A* blocks are released. Update skips all range handling while dead, so these
        /// cleared states stay cleared.
        /// </summary>
        void DeadState(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            PlayStatusEffect(GetFirstStateStr(eCurState));
            if (m_bIsCollison)
            {
                LeaveCollision();
                m_bIsCollison = false;
            }
            ModelComponent.SetDynamicColliderEnable(m_nBlockColliderTag, false);
            if (m_arrDyBlock != null && m_arrDyBlock.Length != 0)
            {
                for (int i = 0; i < m_arrDyBlock.Length; ++i)
                {
                    CTools.AStarLogicInstance.RemoveDyBlock(m_arrDyBlock[i]);
                }
                m_arrDyBlock = null;
            }
        }

        void PlayBirth()
        {
            if (TemplateData != null && TemplateData.born_effect != null)
            {
                ModelComponent.AddArtEffect(TemplateData.born_effect);
            }
        }
        /// <summary>
        /// Birth plays both the status voice or camera entry and the template's born effect.
        /// </summary>
        void EnterBirthState(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            PlayStatusEffect(GetFirstStateStr(eCurState));
            PlayBirth();
        }

        protected virtual void Stand()
        {
        }

        /// <summary>
        /// The default transition into ToWork adds the warning effect; AfterLeaveSecondaryStatus
        /// removes it when the organ leaves ToWork.
        /// </summary>
        protected virtual void ToWork()
        {
            PlayWarning();
        }
        protected virtual void Work()
        {
        }
        protected virtual void ToStand()
        {
        }

        /// <summary>
        /// Runs after the new status is stored. The re-check after leaving ToStand or ToWork is
        /// needed because CheckTriggerBase rejects both transitional states, so a player waiting in
        /// range would otherwise never be checked again. It is skipped once a once-per-entry
        /// trigger has already fired.
        /// </summary>
        protected virtual void AfterLeaveSecondaryStatus(E_Organ_SecondaryStatus leaveStatus, E_Organ_SecondaryStatus enterStatus)
        {
            if (leaveStatus == E_Organ_SecondaryStatus.ToWork)
            {
                if (m_aOrganData != null && m_aOrganData.warning != null)
                {
                    ModelComponent.DelArtEffect(m_aOrganData.warning);
                }
            }
            if (leaveStatus == E_Organ_SecondaryStatus.ToStand || leaveStatus == E_Organ_SecondaryStatus.ToWork)
            {
                if (!m_bSingleTrigger)
                {
                    CheckInCollision();
                }
            }
        }
        /// <summary>
        /// With bClientSwitch the organ is marked client-controlled even when the status does not
        /// change; otherwise an unchanged status is a no-op. The field is updated before the hooks
        /// so that they and the trigger re-check see the new state. The order is: status effect,
        /// virtual hook, animation, leave handler, item recommendation, event, and dungeon icon
        /// refresh flag.
        /// </summary>
        public void ChangeOrganSecondryStatus(E_Organ_SecondaryStatus status, bool bClientSwitch = false)
        {
            if (bClientSwitch)
            {
                ControlBy = CActor.E_ControlBy.Client;
            }
            if (m_eOrganStatus != status)
            {
                E_Organ_SecondaryStatus old = m_eOrganStatus;
                m_eOrganStatus = status;
                if (status == E_Organ_SecondaryStatus.Stand)
                {
                    PlayStatusEffect(GetStateStr(E_Organ_SecondaryStatus.Stand));
                    Stand();
                }
                else if (status == E_Organ_SecondaryStatus.ToWork)
                {
                    PlayStatusEffect(GetStateStr(E_Organ_SecondaryStatus.ToWork));
                    ToWork();
                }
                else if (status == E_Organ_SecondaryStatus.Work)
                {
                    PlayStatusEffect(GetStateStr(E_Organ_SecondaryStatus.Work));
                    Work();
                }
                else if (status == E_Organ_SecondaryStatus.ToStand)
                {
                    PlayStatusEffect(GetStateStr(E_Organ_SecondaryStatus.ToStand));
                    ToStand();
                }
                PlayStateAnimation(m_eOrganStatus); 
                AfterLeaveSecondaryStatus(old, status);
                ItemRecommend();
                if( EventSecondaryStatusChange != null )
                {
                    EventSecondaryStatusChange(old, status);
                }
                // Marks the map icon for refresh so UpdateDungeonOrganShow sends an update with
                // the new status.
                if (m_IsDungeon)
                {
                    m_setShowOrganIcon = true;
                }
            }
        }
        /// <summary>
        /// Toggles the physics collider and, when a template exists, the A* dynamic blocks.
        /// Enabling computes the grid nodes covered by the collision shape, adds each as a block
        /// and records the keys. Disabling removes the recorded keys. Shapes other than Sphere,
        /// Square and Rectangle add no blocks.
        /// </summary>
        protected void ColliderEnable(bool bEnable)
        {
            ModelComponent.SetDynamicColliderEnable(m_nBlockColliderTag, bEnable);
            if (TemplateData != null)
            {
                if (bEnable)
                {
                    float fMinX = float.MaxValue;
                    float fMinZ = float.MaxValue;
                    float fMaxX = float.MinValue;
                    float fMaxZ = float.MinValue;
                    int nX, nXEnd, nZ, nZEnd;
                    List<int> aLstRect = new List<int>();
                    Vector3 aV3 = new Vector3();
                    switch (TemplateData.collision_shape)
                    {
                        case RENLABEX.Data.OrganData.ECollisionShape.Sphere:
                            {
                                // collision_para1 is used as a diameter: the bounds are position ±
                                // para1/2 on x and z, widened outward to whole cells for the scan.
                                float fX = ModelComponent.Position.x;
                                float fZ = ModelComponent.Position.z;
                                fMinX = fX - TemplateData.collision_para1 / 2.0f;
                                fMaxX = fX + TemplateData.collision_para1 / 2.0f;
                                fMinZ = fZ - TemplateData.collision_para1 / 2.0f;
                                fMaxZ = fZ + TemplateData.collision_para1 / 2.0f;
                                nX = Mathf.FloorToInt(fMinX);
                                nZ = Mathf.FloorToInt(fMinZ);
                                nXEnd = Mathf.CeilToInt(fMaxX);
                                nZEnd = Mathf.CeilToInt(fMaxZ);

                                // Cells inside position ± sqrt(para1), rounded inward, are blocked
                                // outright; the remaining cells in the bounds pass only if one x
                                // edge and one z edge lie inside the bounds. For example, at
                                // (10.3, 5.0) with para1 = 4 the bounds are x 8.3..12.3 and z
                                // 3..7. Cells x 9..12 are blocked directly. Cell x = 8 passes
                                // through its 8.5 edge, and x = 13 (edges 12.5 and 13.5) is left
                                // open.
                                float fDiagonal = Mathf.Pow(TemplateData.collision_para1, 0.5f);
                                float fRectMinX = Mathf.CeilToInt(fX - fDiagonal);
                                float fRectMaxX = Mathf.FloorToInt(fX + fDiagonal);
                                float fRectMinY = Mathf.CeilToInt(fZ - fDiagonal);
                                float fRectMaxy = Mathf.FloorToInt(fZ + fDiagonal);

                                for (int i = nX; i <= nXEnd; ++i)
                                {
                                    for (int j = nZ; j <= nZEnd; ++j)
                                    {
                                        if (i >= fRectMinX && i <= fRectMaxX && j >= fRectMinY && j <= fRectMaxy)
                                        {
                                            aV3.x = i;
                                            aV3.z = j;
                                            int nBlockKey = AStarTools.GetNodeKey(aV3);
                                            aLstRect.Add(nBlockKey);
                                            CTools.AStarLogicInstance.AddDyBlock(nBlockKey);
                                        }
                                        else
                                        {
                                            float fLeft = i - 0.5f;
                                            float fRight = i + 0.5f;
                                            float fUp = j - 0.5f;
                                            float fDown = j + 0.5f;

                                            if ((fLeft >= fMinX && fLeft <= fMaxX) || (fRight >= fMinX && fRight <= fMaxX))
                                            {
                                                if ((fUp >= fMinZ && fUp <= fMaxZ) || (fDown >= fMinZ && fDown <= fMaxZ))
                                                {
                                                    aV3.x = i;
                                                    aV3.z = j;
                                                    int nBlockKey = AStarTools.GetNodeKey(aV3);
                                                    aLstRect.Add(nBlockKey);
                                                    CTools.AStarLogicInstance.AddDyBlock(nBlockKey);
                                                }
                                            }
                                        }

                                    }
                                }
                                m_arrDyBlock = aLstRect.ToArray();
                                break;
                            }
                        case RENLABEX.Data.OrganData.ECollisionShape.Square:
                        case RENLABEX.Data.OrganData.ECollisionShape.Rectangle:
                            {
                                float fHalfWidth;
                                float fHalfLen;
                                if (TemplateData.collision_shape == RENLABEX.Data.OrganData.ECollisionShape.Square)
                                {
                                    fHalfWidth = TemplateData.collision_para1 / 2.0f;
                                    fHalfLen = TemplateData.collision_para1 / 2.0f;
                                }
                                else
                                {
                                    fHalfWidth = TemplateData.collision_para1 / 2.0f;
                                    fHalfLen = TemplateData.collision_para2 / 2.0f;
                                }
                                // The four rectangle corners in model space are transformed to
                                // world space so rotation is respected, and their extremes give an
                                // axis-aligned box.
                                Vector3[] arrWorldPos = new Vector3[4];
                                aV3.x = fHalfWidth;
                                aV3.z = fHalfLen;
                                aV3.y = 0;
                                arrWorldPos[0] = ModelTransform.localToWorldMatrix.MultiplyPoint(aV3);
                                aV3.x = fHalfWidth;
                                aV3.z = -fHalfLen;
                                aV3.y = 0;
                                arrWorldPos[1] = ModelTransform.localToWorldMatrix.MultiplyPoint(aV3);
                                aV3.x = -fHalfWidth;
                                aV3.z = fHalfLen;
                                aV3.y = 0;
                                arrWorldPos[2] = ModelTransform.localToWorldMatrix.MultiplyPoint(aV3);
                                aV3.x = -fHalfWidth;
                                aV3.z = -fHalfLen;
                                aV3.y = 0;
                                arrWorldPos[3] = ModelTransform.localToWorldMatrix.MultiplyPoint(aV3);
                                for (int i = 0; i < arrWorldPos.Length; ++i)
                                {
                                    if (arrWorldPos[i].x > fMaxX)
                                    {
                                        fMaxX = arrWorldPos[i].x;
                                    }
                                    if (arrWorldPos[i].x < fMinX)
                                    {
                                        fMinX = arrWorldPos[i].x;
                                    }
                                    if (arrWorldPos[i].z > fMaxZ)
                                    {
                                        fMaxZ = arrWorldPos[i].z;
                                    }
                                    if (arrWorldPos[i].z < fMinZ)
                                    {
                                        fMinZ = arrWorldPos[i].z;
                                    }
                                }
                                // The box is widened to whole units and sampled every 0.5. Each
                                // sample is mapped back into model space and kept only if it lies
                                // within the half extents. For an unrotated 2-unit square at (5,
                                // 5) that is x and z 4..6, giving 25 samples, all inside.
                                fMinX = Mathf.FloorToInt(fMinX);
                                fMaxX = Mathf.CeilToInt(fMaxX);
                                fMinZ = Mathf.FloorToInt(fMinZ);
                                fMaxZ = Mathf.CeilToInt(fMaxZ);
                                for (float x = fMinX; x <= fMaxX; x += 0.5f)
                                {
                                    for (float z = fMinZ; z <= fMaxZ; z += 0.5f)
                                    {
                                        aV3.x = x;
                                        aV3.z = z;
                                        aV3 = ModelTransform.worldToLocalMatrix.MultiplyPoint(aV3);
                                        if (aV3.x <= fHalfWidth && aV3.x >= -fHalfWidth && aV3.z <= fHalfLen && aV3.z >= -fHalfLen)
                                        {
                                            // The local-space result overwrote aV3, so the world x
                                            // and z are restored before computing the node key.
                                            aV3.x = x;
                                            aV3.z = z;
                                            int nBlockKey = AStarTools.GetNodeKey(aV3);
                                            aLstRect.Add(nBlockKey);
                                            CTools.AStarLogicInstance.AddDyBlock(nBlockKey);
                                        }
                                    }
                                }
                                m_arrDyBlock = aLstRect.ToArray();
                                break;
                            }
                       
                            
                            
                        default:
                            break;
                    }
                }
                else
                {
					// Removes only the keys recorded at enable time, then forgets them.
					if(m_arrDyBlock != null && m_arrDyBlock.Length != 0)
					{
	                    for (int j = 0; j < m_arrDyBlock.Length; ++j)
	                    {
	                        CTools.AStarLogicInstance.RemoveDyBlock(m_arrDyBlock[j]);
	                    }
						m_arrDyBlock = null;
					}
                }
            }
        }
        /// <summary>
        /// Range used by IsCollisioned; it is 0 without template data, which means the player must
        /// stand exactly on the organ.
        /// </summary>
        public virtual float GetCollisionSize()
        {
            if (m_aOrganData != null)
            {
                return m_aOrganData.size;
            }
            return 0;
        }
        /// <summary>
        /// Compares distance on the ground plane only, with y zeroed on both positions, and counts
        /// the boundary as inside. For example, the player at (3, 10, 4) and the organ at the
        /// origin with size 5 are 5 apart, which is in range.
        /// </summary>
        public bool IsCollisioned()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null
                && m_iMoudlePlay.World.SelfController != null
                && m_aOrganData != null)
            {
                Vector3 playerPos = m_iMoudlePlay.World.SelfController.Position;
                Vector3 thisPos = this.Position;
                playerPos.y = 0;
                thisPos.y = 0;
                float fDistance = Mathf.Abs(Vector3.Distance(playerPos, thisPos));
                if (fDistance <= this.GetCollisionSize())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The retry timer counts down before anything else so the retry below sees this frame's
        /// time. The effect show or remove toggle runs every frame, while range handling runs only
        /// when alive. Leaving is processed before the pathfinding early return, so a player who
        /// walks away mid-path still leaves. Entering and retries are suppressed while the player
        /// auto-paths and the template flags that case.
        /// </summary>
        public override void Update(float fDeltaTime, int _UpdateType)
        {
            m_fCheckTime -= fDeltaTime;
            base.Update(fDeltaTime, _UpdateType);
            OnUpdate(fDeltaTime);
            if (!OrganShowEffectKey)
            {
                ShowOrganEffect();
            }
            else if (OrganShowEffectKey)
            {
                RemoveOrganEffect();
            }
            if (this.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {

                if (m_bIsCollison && !this.IsCollisioned())
                {
                    LeaveCollision();
                    m_bIsCollison = false;
                }
                if(m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath) && TemplateData.IsFindPathNoOrganType()  )
                {
                    
                    return;
                }
                if (m_bIsCollison == false && this.IsCollisioned())
                {
                    m_bIsCollison = true;
                    EnterCollision();
                }
                if (m_bNeedReCheckAndTrigger && m_fCheckTime <= 0.0f)
                {
                    CheckAndTrigger();
                }
            }
            
        }
        /// <summary>
        /// Flips visibility at most once every 10 seconds of game time and applies it to the LOD
        /// lock.
        /// </summary>
        private void TestShowOrHide()
        {
            float fTime = Time.time;
            if (fTime - fTestShowOrHideTime > 10.0f)
            {
                fTestShowOrHideTime = fTime;
                SpriteLODComponent aLODComponent = GetComponet(ComponentType.SpriteLOD) as SpriteLODComponent;
                if (aLODComponent != null)
                {
                    m_bSeeVisible = !m_bSeeVisible;
                    aLODComponent.LockHidden = !m_bSeeVisible;
                }
            }
        }
        /// <summary>
        /// On entry the trigger is checked first. The item prompt is considered only for visible
        /// organs, since hidden ones should not offer interaction.
        /// </summary>
        private void EnterCollision()
        {
            CheckAndTrigger();
            if (m_bSeeVisible)
            {
                ItemRecommend();
            }
        }
        /// <summary>
        /// Resets the per-entry state so the next entry starts fresh: the item prompt, the pending
        /// retry, and the once-per-entry latch, which allows an operate 2 organ to fire again next
        /// time.
        /// </summary>
        private void LeaveCollision()
        {
            m_bItemRecommend = false;
            m_bNeedReCheckAndTrigger = false;
            m_bSingleTrigger = false;
            BroadcastLeaveCollision();
        }
        /// <summary>
        /// Re-evaluates the trigger only while the player is in range. Status, gate and ownership
        /// changes call this instead of waiting for the next entry.
        /// </summary>
        public void CheckInCollision()
        {
            if (m_bIsCollison)
            {
                CheckAndTrigger();
            }
        }
        /// <summary>
        /// Silent gate with no notices, used by CheckAndTrigger and TriggerOrgan. It refuses while
        /// the player is already operating an organ, when the gate flag is off, when the organ is
        /// not E_Active, during ToStand or ToWork, and when the player lacks use rights. The
        /// remaining check rejects templates of type 2 whose para7 is 0.
        /// </summary>
        public bool CheckTriggerBase()
        {
            if (TemplateData == null)
            {
                return false;
            }
            if (m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating))
            {
                return false;
            }
            if (TemplateData.type == 2 && TemplateData.para7 == 0)
            {
                return false;
            }
            if (this.IsNeedTrigger == false)
            {
                return false;
            }
            if (this.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                return false;
            }
            if (m_eOrganStatus == E_Organ_SecondaryStatus.ToStand || m_eOrganStatus == E_Organ_SecondaryStatus.ToWork)
            {
                return false;
            }


            if (this.IsHaveUsePower() == false)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Player-facing conditions in a fixed order: level range, profession, buffs, item costs,
        /// then the puzzle item. Each failure shows a notice and returns false. For example, role
        /// level 30 passes a level range of 20..40 because both bounds are inclusive.
        /// </summary>
        private bool CheckTriggerCondition()
        {
            CPlayerSelfSprite self = this.m_iMoudlePlay.World.Self;
            if (TemplateData.playerlevel_need != null)
            {
                if (m_iMoudlePlay.RoleInfo.RoleLevel < TemplateData.playerlevel_need.nValue1
                    || m_iMoudlePlay.RoleInfo.RoleLevel > TemplateData.playerlevel_need.nValue2)
                {
                    string playerLevelNotice = "You Level Cant Operate The Organ";
                    if (TemplateData.aPlayerLevelNotice != null)
                    {
                        playerLevelNotice = TemplateData.aPlayerLevelNotice;
                    }
                    m_iMoudlePlay.ShowNotice(playerLevelNotice);
                    return false;
                }
            }

            string notice;
            if (!CheckProfessionCondition(out notice))
            {
                if (notice != null)
                {
                    MoudlePlay.ShowNotice(notice);
                }
                return false;
            }

            if (TemplateData.buff_need != null && TemplateData.buff_need.Length > 0)
            {
                // buff_need_type 0 is any-of: the result starts false and the first satisfied
                // entry sets it and stops. Any other value takes the all-of branch, where the
                // first unsatisfied entry shows its own notice and returns. An entry with
                // buffProperty 1 needs the buff present, and any other property needs it absent.
                // For example, with type 1 and entries {A present, B absent}, a player holding
                // both fails on B.
                bool bIsHaveNeedBuff = TemplateData.buff_need_type == 1 ? true : false;
                for (int i = 0; i < TemplateData.buff_need.Length; ++i)
                {
                    bool bNeedHave = TemplateData.buff_need[i].buffProperty == 1 ? true : false;
                    CBuffData aBuff = self.GetBuffData(TemplateData.buff_need[i].buffId);
                    if (TemplateData.buff_need_type == 0)
                    {
                        if (bNeedHave && aBuff != null)
                        {
                            bIsHaveNeedBuff = true;
                            break;
                        }
                        else if (!bNeedHave && aBuff == null)
                        {
                            bIsHaveNeedBuff = true;
                            break;
                        }
                    }
                    else
                    {
                        if (bNeedHave && aBuff == null)
                        {
                            bIsHaveNeedBuff = false;
                        }
                        if (!bNeedHave && aBuff != null)
                        {
                            bIsHaveNeedBuff = false;
                        }

                        if (bIsHaveNeedBuff == false)
                        {

                            // The notice text comes from buff_and_notice, matched by buff id, with
                            // the buff's localised name inserted. If either the text or the buff
                            // template is missing, an empty notice is shown.
                            string strBuffNotice = "";
                            if (TemplateData.buff_and_notice != null)
                            {
                                for (int j = 0; j < TemplateData.buff_and_notice.Length; ++j)
                                {
                                    if (TemplateData.buff_and_notice[j].nValue1 == TemplateData.buff_need[i].buffId)
                                    {
                                        strBuffNotice = CTools.GetTextByStrID(TemplateData.buff_and_notice[j].nValue2);
                                        break;
                                    }
                                }
                            }
                            Data.BuffTemplate aBuffTemplate = null;
                            LiteExtra.AData<Data.BuffTemplate>.Dict.TryGetValue(TemplateData.buff_need[i].buffId, out aBuffTemplate);
                            string str = "";
                            if( aBuffTemplate != null && !string.IsNullOrEmpty( strBuffNotice ))
                            {
                                str = string.Format(strBuffNotice, aBuffTemplate.namei18nByLanguage);
                            }
                            m_iMoudlePlay.ShowNotice(str);
                            return false;
                        }
                    }
                }
                // Only the any-of case reaches here failing, and it shows the shared or-notice if
                // one is configured.
                if (!bIsHaveNeedBuff)
                {
                    if (TemplateData.buff_or_notice != null)
                    {
                        m_iMoudlePlay.ShowNotice(TemplateData.buff_or_notice);
                    }
                    return false;
                }
            }

            if (TemplateData.item_costs != null && TemplateData.item_costs.Length > 0)
            {
                for (int i = 0; i < TemplateData.item_costs.Length; ++i)
                {
                    int nItemID = TemplateData.item_costs[i].itemID;
                    int nItemCount = TemplateData.item_costs[i].itemCount;
                    // Entries with a non-positive id or count are ignored. Owned counts include
                    // bound items.
                    if (nItemID > 0 && nItemCount > 0)
                    {
                        int nOwnItemCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemID, true);
                        if (nOwnItemCount < nItemCount)
                        {
                            // Items without a template or name fail without a notice. One specific
                            // item id opens a confirmation box instead of a notice: it offers a
                            // quick-use bag item when one is configured and owned, otherwise the
                            // purchase route.
                            if (AData<ItemBaseData>.Dict.ContainsKey(nItemID) && AData<ItemBaseData>.Dict[nItemID].name != null)
                            {
                                if (nItemID == 50000010)
                                {
                                    int m_nItemid = 0;
                                    if (CTools.GetHasFastUseItem(GameConfigData.Get().arrFastUseItemVitality, out m_nItemid) && m_nItemid != 0)
                                    {
                                        MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200025, () =>
                                        {
                                            EnShowUseBagItemHuoLi(m_nItemid);
                                        }, "");
                                    }
                                    else
                                    {
                                        MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161217, EnSureToBuyHuoLi, "");
                                    }

                                    return false;
                                }
                                else
                                {
                                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090201), AData<ItemBaseData>.Dict[nItemID].name));
                                }
                            }
                            return false;
                        }
                    }
                }
            }

            // Puzzle organs need puzzle_type to have at least three entries with positive first
            // and second values. The player must own at least one of the item in the second entry,
            // and the third entry is passed to ShowNotice on failure.
            if (TemplateData.puzzle_type != null && TemplateData.puzzle_type.Length > 2 && TemplateData.puzzle_type[0] > 0 && TemplateData.puzzle_type[1] > 0)
            {
                if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(TemplateData.puzzle_type[1], true) < 1)
                {
                    m_iMoudlePlay.ShowNotice(TemplateData.puzzle_type[2]);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Opens the item detail panel for the quick-use item found in the bag so the player can
        /// use it.
        /// </summary>
        private void EnShowUseBagItemHuoLi(int itemid)
        {
            UiItemCompareDiffBackgroundLogic _Logic = MoudlePlay.ItemCompareDiffBackgroundLogic;
            CNormalItemInfo aInfo = MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
            _Logic.OpenWithItemInfo(aInfo, true, false, false, aInfo.aModelData.CanSell, true, true, false);

        }
        /// <summary>
        /// Opens the UI named by the game config's purchase route, and does nothing when none is
        /// configured.
        /// </summary>
        private void EnSureToBuyHuoLi()
        {
            GotoUI aGotoUi = GameConfigData.Get().aUiGoToHuoli;
            if (aGotoUi != null)
            {
                m_iMoudlePlay.OpenUiForType(aGotoUi.eType, aGotoUi.nPara1, aGotoUi.nPara2);
            }
        }
        /// <summary>
        /// Same any-of and all-of pattern as the buff check, keyed by interest_need_type, where 1
        /// means all-of. A requirement holds when the profession exists, is active and its level
        /// lies inclusively within nMinValue..nMaxValue. notice stays null when there is nothing to
        /// show, which lets ShowOrganEffect reuse the check silently.
        /// </summary>
        private bool CheckProfessionCondition(out string notice)
        {
            notice = null;
            if (TemplateData.arrNeedInterest != null && TemplateData.arrNeedInterest.Length > 0)
            {
                bool bIsHaveInterestCondition = TemplateData.interest_need_type == 1 ? true : false;
                for (int i = 0; i < TemplateData.arrNeedInterest.Length; ++i)
                {
                    ProfessionInfo pro = m_iMoudlePlay.ProfessionLogic.GetProfession(TemplateData.arrNeedInterest[i].nCondition);
                    if (TemplateData.interest_need_type == 1)
                    {
                        if (pro == null || !pro.IsActived || pro.level < TemplateData.arrNeedInterest[i].nMinValue
                            || pro.level > TemplateData.arrNeedInterest[i].nMaxValue)
                        {
                            string strInterestNotice = "";
                            if (TemplateData.interest_and_notice != null)
                            {
                                for (int j = 0; j < TemplateData.interest_and_notice.Length; ++j)
                                {
                                    if (TemplateData.interest_and_notice[j].nValue1 == TemplateData.arrNeedInterest[i].nCondition)
                                    {
                                        strInterestNotice = CTools.GetTextByStrID(TemplateData.interest_and_notice[j].nValue2);
                                        break;
                                    }
                                }
                            }
                            InterestData aInterestData = null;
                            LiteExtra.AData<Data.InterestData>.Dict.TryGetValue(TemplateData.arrNeedInterest[i].nCondition, out aInterestData);
                            string str = "";
                            if (aInterestData != null && !string.IsNullOrEmpty(strInterestNotice) && aInterestData.name != null)
                            {
                                str = string.Format(strInterestNotice, aInterestData.name);
                            }
                            notice = str;

                            return false;
                        }
                    }
                    else
                    {
                        if (pro != null && pro.IsActived && pro.level >= TemplateData.arrNeedInterest[i].nMinValue
                            && pro.level <= TemplateData.arrNeedInterest[i].nMaxValue)
                        {
                            bIsHaveInterestCondition = true;
                            break;
                        }
                    }
                }
                if (!bIsHaveInterestCondition)
                {
                    if (TemplateData.interest_or_notice != null)
                    {
                        notice = TemplateData.interest_or_notice;
                    }
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The display condition requires the configured task to be found by either lookup and the
        /// player's level to reach the minimum. Ownership is then matched by use type. A UseValue
        /// of 0 admits anyone for Family, Camp, Personal and Team, and Team also needs the player
        /// to be in a team. ServerControl passes only when UseValue is exactly 1, and unknown types
        /// fail.
        /// </summary>
        private bool IsHaveUsePower()
        {
            if (TemplateData.button_display_condition != null)
            {
                if (TemplateData.button_display_condition.m_nTaskID != 0)
                {
                    if (MoudlePlay.LogicTask.GetTaskInfoById(TemplateData.button_display_condition.m_nTaskID) == null && MoudlePlay.LogicTask.GetTaskInfoByTaskId(TemplateData.button_display_condition.m_nTaskID) == null)
                    {
                        return false;
                    }
                }
                if (TemplateData.button_display_condition.m_nLevel != 0)
                {
                    if (MoudlePlay.World.Self.Level < TemplateData.button_display_condition.m_nLevel)
                    {
                        return false;
                    }
                }
            }
            if (use_type == E_Sprite_BelongOrUseType.NoOne)
            {
                return true;
            }
            else if (E_Sprite_BelongOrUseType.Family == use_type)
            {
                if (UseValue == 0 || (m_iMoudlePlay.LogicUnion.playerUnionInfo != null && UseValue == m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId))
                {
                    return true;
                }
            }
            else if (E_Sprite_BelongOrUseType.Camp == use_type)
            {
                if (UseValue == m_iMoudlePlay.World.Self.Camp || UseValue == 0)
                {
                    return true;
                }
            }
            else if (E_Sprite_BelongOrUseType.Personal == use_type)
            {
                if (UseValue == m_iMoudlePlay.World.Self.SpriteId || UseValue == 0)
                {
                    return true;
                }
            }
            else if (E_Sprite_BelongOrUseType.Team == use_type)
            {
                if (m_iMoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    if (UseValue == m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID || UseValue == 0)
                    {
                        return true;
                    }
                }
            }
            else if (E_Sprite_BelongOrUseType.ServerControl == use_type)
            {
                if (UseValue == 1)
                {
                    return true;
                }

            }
            return false;
        }
        /// <summary>
        /// Second-stage gate run after CheckTriggerBase. It refuses while the player is already
        /// operating an organ, shows a notice when the player is fighting and the template
        /// disallows battle use, and finally applies CheckTriggerCondition with its notices.
        /// Subclasses may override it to add checks.
        /// </summary>
        public virtual bool CheckTriggerMore()
        {
            CPlayerSelfSprite self = m_iMoudlePlay.World.Self;
            if (self != null && self.MechStatus != null)
            {
                if (self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating))
                {
                    return false;
                }
                if (self.IsFighting && TemplateData.operate_battle == 0)
                {
                    m_iMoudlePlay.ShowNotice(90090166, 0);
                    return false;
                }
            }
            if (!CheckTriggerCondition())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Operate value 3 never triggers from range, and once a single trigger has latched nothing
        /// runs until the player leaves. Each call clears the retry and restarts the 0.5 s timer,
        /// and any path that fails a check sets the retry again. For operate 0 with suggestions
        /// configured, or operate 1 while hidden, nothing fires and no retry is set.
        /// </summary>
        void CheckAndTrigger()
        {
            if (m_bSingleTrigger || TemplateData.operate == 3)
            {
                return;
            }
            m_bNeedReCheckAndTrigger = false;
            m_fCheckTime = 0.5f;
            if (CheckTriggerBase())
            {
                // Operate 0 fires immediately on entry, but only when no item suggestions are
                // configured; otherwise ItemRecommend handles the interaction.
                if (TemplateData.operate == 0)
                {
                    if (TemplateData.item_suggest == null || TemplateData.item_suggest.Length == 0 || TemplateData.item_suggest[0] == null)
                    {
                        if (CheckTriggerMore())
                        {
                            ExecuteEventOprating();
                        }
                        else
                        {
                            m_bNeedReCheckAndTrigger = true;
                        }
                    }
                }
                else if (TemplateData.operate == 1 && m_bSeeVisible)
                {
                    // Operate 1 only shows a prompt and waits for the player: an item prompt with
                    // Organ_Use when item_cost_show names an item, otherwise a plain operate
                    // prompt.
                    if (TemplateData.item_cost_show != 0)
                    {
                        BroadcastEnterItemCollision(true, TemplateData.item_cost_show, E_SpecialItemUseType.Organ_Use);
                    }
                    else
                    {
                        BroadcastEnterOperateCollision(true);
                    }
                }
                else if (TemplateData.operate == 2)
                {
                    // Operate 2 fires once, then latches so it cannot fire again until the player
                    // leaves range.
                    if (CheckTriggerMore())
                    {
                        ExecuteEventOprating();
                        m_bSingleTrigger = true;
                    }
                    else
                    {
                        m_bNeedReCheckAndTrigger = true;
                    }
                }
            }
            else
            {
                m_bNeedReCheckAndTrigger = true;
            }
        }

        /// <summary>
        /// Reports whether using nItemId on this organ matches a configured suggestion right now,
        /// optionally requiring the player to be in range. An entry applies when its buff condition
        /// holds (nBuffState 0 means the buff is absent, 1 means present, no buff id means always)
        /// and the current secondary status is listed. The item compared is the one
        /// FiltrateRecommendItemId would pick, not every id in the entry.
        /// </summary>
        public bool CanPassivityTrigger( int nItemId, bool bCheckCollision )
        {
            if( bCheckCollision && !m_bIsCollison )
            {
                return false;
            }
            if( TemplateData.item_suggest != null && TemplateData.item_suggest.Length > 0 && TemplateData.item_suggest[0] != null )
            {
                for( int i = 0 ; i < TemplateData.item_suggest.Length ; ++i )
                {
                    Data.OrganData.OrganItemSuggestInfo aInfo = TemplateData.item_suggest[i];
                    if( aInfo != null && aInfo.ltItemId.Length > 0 )
                    {
                        bool bSuggest = false;
                        if( aInfo.nBuffId > 0 )
                        {
                            if( aInfo.nBuffState == 0 )
                            {
                                if( m_iMoudlePlay.World.Self.GetBuffData( aInfo.nBuffId ) != null )
                                {
                                    continue;
                                }
                                else
                                {
                                    bSuggest = true;
                                }
                            }
                            else if( 1 == aInfo.nBuffState )
                            {
                                if( m_iMoudlePlay.World.Self.GetBuffData( aInfo.nBuffId ) == null )
                                {
                                    continue;
                                }
                                else
                                {
                                    bSuggest = true;
                                }
                            }
                        }
                        else
                        {
                            bSuggest = true;
                        }
                        
                        if( bSuggest )
                        {
                            if( aInfo.lOrganStatus != null && aInfo.lOrganStatus.Length > 0 )
                            {
                                for( int j = 0; j < aInfo.lOrganStatus.Length; ++j )
                                {
                                    if( ( int )ESecondaryStatus == aInfo.lOrganStatus[j] )
                                    {
                                        int toUseItemId = FiltrateRecommendItemId( aInfo.ltItemId );
                                        if( nItemId == toUseItemId )
                                        {
                                            return true;
                                        }                                      
                                    }
                                }
                            }
                        }                       
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the first applicable suggested item on this organ, with the organ's id and sprite
        /// type as targets, and returns true. It returns false when suggestions exist but none
        /// applies. Without suggestions it falls back to TriggerOrgan and returns true whatever
        /// that result is.
        /// </summary>
        public bool TriggerHelper()
        {
            if (TemplateData.item_suggest != null && TemplateData.item_suggest.Length > 0 && TemplateData.item_suggest[0] != null)
            {
                for (int i = 0; i < TemplateData.item_suggest.Length; ++i)
                {
                    Data.OrganData.OrganItemSuggestInfo aInfo = TemplateData.item_suggest[i];
                    if (aInfo != null && aInfo.ltItemId.Length > 0)
                    {
                        bool bSuggest = false;
                        if (aInfo.nBuffId > 0)
                        {
                            if (aInfo.nBuffState == 0)
                            {
                                if (m_iMoudlePlay.World.Self.GetBuffData(aInfo.nBuffId) != null)
                                {
                                    continue;
                                }
                                else
                                {
                                    bSuggest = true;
                                }
                            }
                            else if (1 == aInfo.nBuffState)
                            {
                                if (m_iMoudlePlay.World.Self.GetBuffData(aInfo.nBuffId) == null)
                                {
                                    continue;
                                }
                                else
                                {
                                    bSuggest = true;
                                }
                            }
                        }
                        else
                        {
                            bSuggest = true;
                        }

                        if (bSuggest)
                        {
                            if (aInfo.lOrganStatus != null && aInfo.lOrganStatus.Length > 0)
                            {
                                for (int j = 0; j < aInfo.lOrganStatus.Length; ++j)
                                {
                                    if ((int)ESecondaryStatus == aInfo.lOrganStatus[j])
                                    {
                                        int toUseItemId = FiltrateRecommendItemId(aInfo.ltItemId);
                                        m_iMoudlePlay.ItemLogic.UseNormalItem(toUseItemId, 1, new int[] { this.SpriteId, (int)this.SpriteType });
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            else
            {
                TriggerOrgan();
                return true;
            }
        }

        /// <summary>
        /// Runs only in range. It scans the suggestions with the same buff and status matching as
        /// CanPassivityTrigger and shows an item prompt for the first match. Entries whose buff
        /// condition fails are skipped. The else branch runs only for a buff id whose nBuffState is
        /// neither 0 nor 1, and it withdraws a showing prompt. When nothing matches, no broadcast
        /// is made.
        /// </summary>
        private void ItemRecommend()
        {
            if( !m_bIsCollison )
            {
                return;
            }

            if (TemplateData.item_suggest != null && TemplateData.item_suggest.Length > 0 )
            {
                for (int i = 0; i < TemplateData.item_suggest.Length; ++i )
                {
                    Data.OrganData.OrganItemSuggestInfo aInfo = TemplateData.item_suggest[i];

                    if (aInfo != null && aInfo.ltItemId.Length > 0 )
                    {
                        bool bSuggest = false;
                        if( aInfo.nBuffId > 0 )
                        {
                            if( aInfo.nBuffState == 0 )
                            {
                                if( m_iMoudlePlay.World.Self.GetBuffData( aInfo.nBuffId ) != null )
                                {
                                    continue;
                                }
                                else
                                {
                                    bSuggest = true;
                                }
                            }
                            else if( 1 == aInfo.nBuffState )
                            {
                                if( m_iMoudlePlay.World.Self.GetBuffData( aInfo.nBuffId ) == null )
                                {
                                    continue;
                                }
                                else
                                {
                                    bSuggest = true;
                                }
                            }
                        }
                        else
                        {
                            bSuggest = true;
                        }

                        if (bSuggest)
                        {
                            if (aInfo.lOrganStatus != null && aInfo.lOrganStatus.Length > 0)
                            {
                                for (int j = 0; j < aInfo.lOrganStatus.Length; ++j)
                                {
                                    if ((int)ESecondaryStatus == aInfo.lOrganStatus[j])
                                    {
                                        int toUseItemId = FiltrateRecommendItemId( aInfo.ltItemId );
                                        BroadcastEnterItemCollision(true, toUseItemId, E_SpecialItemUseType.Normal_Use);
                                        m_bItemRecommend = true;
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (m_bItemRecommend)
                            {
                                LeaveCollision();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prefers the first id whose item template has para5 at least the organ's Level and that
        /// the player owns, including bound copies; otherwise it returns the first id. For example,
        /// with ids [101, 102] at level 5, where 101 has para5 3 and 102 has para5 6 and is owned,
        /// it returns 102. Callers pass only non-empty arrays.
        /// </summary>
        private int FiltrateRecommendItemId( int[] _idArray )
        {
            int tempItemId = 0;
            for (int i = 0; i < _idArray.Length; ++i )
            {
                ItemBaseData aItemData = null;
                LiteExtra.AData<Data.ItemBaseData>.Dict.TryGetValue(_idArray[i], out aItemData);
                if( aItemData != null && aItemData.para5 >= Level && MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_idArray[i], true) > 0 )
                {
                    tempItemId = _idArray[i];                    
                    break;
                }
            }

            if (tempItemId != 0)
            {
                return tempItemId;
            }

            return _idArray[0];
        }

        private void CheckRecommendItemState( int _itemId )
        {
        }

        /// <summary>
        /// Manual trigger path that runs both gates and fires. It ignores the operate value and the
        /// once-per-entry latch.
        /// </summary>
        public bool TriggerOrgan()
        {
          if (CheckTriggerBase())
            {
                if (CheckTriggerMore())
                {
                    ExecuteEventOprating();
                    return true;
                }
            }
          return false;
        }
        /// <summary>
        /// EventOprating is raised only for operate 1 organs with a positive operate_time, unless a
        /// subclass ignores it. The player is dismounted when CGameMaster's common data has an
        /// entry under this key, the organ is not a portal, the template type is not 24 and a
        /// controller exists. puzzle_type, when non-null, must have at least one entry. Whatever
        /// branch runs, this organ becomes static_aLastOpOrgan.
        /// </summary>
        void ExecuteEventOprating()
        {
            if (!IgnoreOperateTime() && TemplateData.operate == 1 && TemplateData.operate_time > 0 && EventOprating != null)
            {
                EventOprating(this);
            }
            if (CGameMaster.Instance.DataCommon.Get("LUOTUO") != null && OrganType != E_OrganType.E_Organ_Portal && TemplateData.type != 24 && m_iMoudlePlay.World != null && m_iMoudlePlay.World.SelfController != null)
            {
                m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.LeaveRide);
            }

            // Puzzle 1 opens the crowbar UI, removes this organ's main operate button and tells
            // the server the operation started (state 1). AfterUnLockCrowbar reports the result
            // later.
            if (this.TemplateData.puzzle_type != null && this.TemplateData.puzzle_type[0] == 1)
            {
                UiOrganUnlockCrowbarLogic aLogic = new UiOrganUnlockCrowbarLogic(m_iMoudlePlay);
                aLogic.Open(this, AfterUnLockCrowbar);

                UiMainOperaBtnLogic LogicMainOperaBtn = m_iMoudlePlay.UiMainOperaBtnLogic;
                if (LogicMainOperaBtn != null && LogicMainOperaBtn.IsShowing)
                    LogicMainOperaBtn.RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Organ_Normal, SpriteId);

                message.COperateMIOrganMsg173 aOrganMsg = new COperateMIOrganMsg173();
                aOrganMsg.organId = this.SpriteId;
                aOrganMsg.operateState = 1;
                ATPackage.Instance.SendToServer(aOrganMsg, m_iMoudlePlay.Master.NetGame, null);
            }
            else if (this.TemplateData.puzzle_type != null && this.TemplateData.puzzle_type[0] == 2)
            {

                // Puzzle 2 asks the server first. The reply handler is removed before it is
                // registered so repeated triggers never stack duplicate callbacks.
                ATPackage.Instance.UnregistResponseCallBack<message.SOperateUIOrganMsg506>(506, HandleSOpenedInstanceGroupList);
                ATPackage.Instance.RegistResponseCallback<message.SOperateUIOrganMsg506>(506, HandleSOpenedInstanceGroupList);

                message.COperateUIOrganMsg505 aOrganMsg = new COperateUIOrganMsg505();
                aOrganMsg.puzzleOrganId = this.SpriteId;
                ATPackage.Instance.SendToServer(aOrganMsg, m_iMoudlePlay.Master.NetGame, null);
            }
            else
            {
                WhenTrigger();
            }
            static_aLastOpOrgan = this;
        }

        /// <summary>
        /// The handler removes itself so it runs once per request, then opens the decryption UI,
        /// which reports through SendOpenDecryption.
        /// </summary>
        void HandleSOpenedInstanceGroupList(message.SOperateUIOrganMsg506 _GameData)
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SOperateUIOrganMsg506>(506, HandleSOpenedInstanceGroupList);
            RENLABEX.Ui.UiDecryptionLogic aRuneLogic = new RENLABEX.Ui.UiDecryptionLogic(m_iMoudlePlay);
            aRuneLogic.Open(this, SendOpenDecryption);
        }
        /// <summary>
        /// Only a successful decryption asks the server to trigger this organ; a failure sends
        /// nothing.
        /// </summary>
        public void SendOpenDecryption(bool bSuccess)
        {
            if (bSuccess)
            {
                message.CTriggerOrganMsg145 aMsg = new message.CTriggerOrganMsg145();
                aMsg.organId = SpriteId;
                ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame, null);
            }
        }

        /// <summary>
        /// Success reports state 2 and runs the organ's action locally; failure reports state 3 and
        /// does nothing else.
        /// </summary>
        void AfterUnLockCrowbar(bool bSuccess)
        {
            if (bSuccess)
            {
                message.COperateMIOrganMsg173 aOrganMsg = new COperateMIOrganMsg173();
                aOrganMsg.organId = SpriteId;
                aOrganMsg.operateState = 2;
                ATPackage.Instance.SendToServer(aOrganMsg, m_iMoudlePlay.Master.NetGame, null);
                WhenTrigger();
            }
            else
            {
                message.COperateMIOrganMsg173 aOrganMsg = new COperateMIOrganMsg173();
                aOrganMsg.organId = SpriteId;
                aOrganMsg.operateState = 3;
                ATPackage.Instance.SendToServer(aOrganMsg, m_iMoudlePlay.Master.NetGame, null);
            }
        }

        /// <summary>
        /// Subclass helper that asks the world to trigger this organ by its sprite id.
        /// </summary>
        protected void TriggerOrganToServer()
        {

            m_iMoudlePlay.World.TriggerOrgan(SpriteId);
        }

        /// <summary>
        /// Applies the same task and level display condition as IsHaveUsePower, so the prompt stays
        /// hidden for players who could not use the organ anyway. Subclasses can call it from their
        /// broadcast hook.
        /// </summary>
        protected void EnterOperateCollision(bool bShouldOprate)
        {
            if (TemplateData.button_display_condition != null)
            {
                if (TemplateData.button_display_condition.m_nTaskID != 0)
                {
                    if (MoudlePlay.LogicTask.GetTaskInfoById(TemplateData.button_display_condition.m_nTaskID) == null && MoudlePlay.LogicTask.GetTaskInfoByTaskId(TemplateData.button_display_condition.m_nTaskID) == null)
                    {
                        return;
                    }
                }
                if (TemplateData.button_display_condition.m_nLevel != 0)
                {
                    if (MoudlePlay.World.Self.Level < TemplateData.button_display_condition.m_nLevel)
                    {
                        return;
                    }
                }
            }
			if (EventEnterOperateCollison != null)
            {
                EventEnterOperateCollison(this, bShouldOprate);
            }
        }

        /// <summary>
        /// Raises the shared item prompt event with no display condition.
        /// </summary>
        protected void EnterItemCollision(bool bShouldOprate, int itemId, E_SpecialItemUseType type)
        {
            if (EventEnterItemCollison != null)
            {
                EventEnterItemCollison(this, bShouldOprate, itemId, type);
            }
        }

        /// <summary>
        /// Default leave broadcast that subclasses can use from BroadcastLeaveCollision.
        /// </summary>
        protected void BroadcastLeaveCollisionNormal()
        {
            if (EventLeaveCollison != null)
            {
                EventLeaveCollison(this);
            }
        }
        /// <summary>
        /// No-op hook for subclasses that interpret the server parameters.
        /// </summary>
        public virtual void AnalyzeParas(int[] aryNParas)
        {
        }
        /// <summary>
        /// Plays every operate_voice entry whose state name matches and whose voice id is nonzero,
        /// without stopping at the first match. Each one is played as an art effect from the
        /// SourceData path.
        /// </summary>
        protected void PlayVoiceIfOwn(string strVoice)
        {
            if (m_aOrganData != null && m_aOrganData.operate_voice != null)
            {
                for (int i = 0; i < m_aOrganData.operate_voice.Length; ++i)
                {
                    if (m_aOrganData.operate_voice[i].m_strStateName == strVoice && m_aOrganData.operate_voice[i].nVoiceID != 0)
                    {
                        SourceData aSource = null;
                        AData<SourceData>.Dict.TryGetValue(m_aOrganData.operate_voice[i].nVoiceID, out aSource);
                        if (aSource != null)
                        {
                            ModelComponent.AddArtEffect(aSource.SourcePath);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the voices, only the first matching camera action is played.
        /// </summary>
        protected void PlayCameraAnimation(string strStatus)
        {
            if (m_aOrganData != null && m_aOrganData.camera_action != null && m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                for (int i = 0; i < m_aOrganData.camera_action.Length; ++i)
                {
                    if (m_aOrganData.camera_action[i].m_strStateName == strStatus)
                    {
                        m_iMoudlePlay.World.PlayCameraAnimation(m_aOrganData.camera_action[i].m_strAction);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The event is raised for every status, including those without a clip, so listeners see
        /// None, OrganOpening and Closed too.
        /// </summary>
        protected void PlayStateAnimation(E_Organ_SecondaryStatus status)
        {
            switch (status)
            {
                case E_Organ_SecondaryStatus.Stand:
                    ModelComponent.AnimatorPlay("stand", true);
                    break;
                case E_Organ_SecondaryStatus.ToWork:
                    ModelComponent.AnimatorPlay("towork", true);
                    break;
                case E_Organ_SecondaryStatus.Work:
                    ModelComponent.AnimatorPlay("work", true);
                    break;
                case E_Organ_SecondaryStatus.ToStand:
                    ModelComponent.AnimatorPlay("tostand", true);
                    break;
                default:
                    break;
            }
            if (EventOrganStatus != null)
            {
                EventOrganStatus(status);
            }
        }
        void PlayWarning()
        {
            if (m_aOrganData != null && m_aOrganData.warning != null)
            {
                ModelComponent.AddArtEffect(m_aOrganData.warning);
            }
        }
        /// <summary>
        /// These names must match the m_strStateName values in operate_voice and camera_action.
        /// Other statuses give an empty string.
        /// </summary>
        string GetStateStr(E_Organ_SecondaryStatus status)
        {
            switch (status)
            {
                case E_Organ_SecondaryStatus.Stand:
                    return "stand";
                case E_Organ_SecondaryStatus.ToWork:
                    return "towork";
                case E_Organ_SecondaryStatus.Work:
                    return "work";
                case E_Organ_SecondaryStatus.ToStand:
                    return "tostand";
                default:
                    break;
            }
            return "";
        }
        /// <summary>
        /// Primary-status names used for the same voice and camera lookups; Birth maps to "born"
        /// and Dead to "death".
        /// </summary>
        string GetFirstStateStr(CSpriteStatusMechanism.T_SpriteStatus eState)
        {
           
            switch (eState)
            {
                case CSpriteStatusMechanism.T_SpriteStatus.E_Active:
                    return "active";
                case CSpriteStatusMechanism.T_SpriteStatus.E_Activing:
                    return "activing";
                case CSpriteStatusMechanism.T_SpriteStatus.E_Birth:
                    return "born";
                case CSpriteStatusMechanism.T_SpriteStatus.E_Dead:
                    return "death";
                case CSpriteStatusMechanism.T_SpriteStatus.E_Static:
                    return "static";
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// The voice always plays, and the camera move is skipped when only the voice is wanted, as
        /// on body load.
        /// </summary>
        void PlayStatusEffect(string strStatus, bool bOnlyPlayVoice = false)
        {
            PlayVoiceIfOwn(strStatus);
            if (!bOnlyPlayVoice)
            {
                PlayCameraAnimation(strStatus);
            }
        }
        /// <summary>
        /// Compares before overwriting: a change of either type or value counts as a change, and
        /// the belong name is not compared. For example, Camp 1 becoming Camp 2 flags a belong
        /// change and sets Camp to 2. The trigger is re-checked because use rights may have
        /// changed. A belong change swaps the model and effects and raises the instance event, and
        /// a use change raises the shared event.
        /// </summary>
        public void SetOrganBelongAndUseInfo(BOrganChangeBelongOrUseMsg264 msg)
        {
            bool bChangeBelong = false;
            if ((int)m_eBelongType != msg.belongType)
            {
                bChangeBelong = true;
            }
            else if (m_belongValue != msg.belongvalue)
            {
                bChangeBelong = true;
            }

            bool bChangeUser = false;
            if ((int)m_eUseType != msg.useType)
            {
                bChangeUser = true;
            }
            else if (m_useValue != msg.useValue)
            {
                bChangeUser = true;
            }
            m_eBelongType = (E_Sprite_BelongOrUseType)(msg.belongType);
            m_belongName = msg.belongName;
            m_belongValue = msg.belongvalue;
            m_eUseType = (E_Sprite_BelongOrUseType)(msg.useType);
            m_useValue = msg.useValue;
            if (E_Sprite_BelongOrUseType.Camp == m_eBelongType)
            {
                Camp = msg.belongvalue;
            }
            CheckInCollision();
            if (bChangeBelong)
            {
                ShowOrganChangeEffect();
                if (EventOrganBelongChange != null)
                {
                    EventOrganBelongChange();
                }
            }
            if (bChangeUser)
            {
                if (EventOrganUseChange != null)
                {
                    EventOrganUseChange(this);
                }
            }
        }

        /// <summary>
        /// Stricter than IsHaveUsePower: there is no display condition and no Team case, and for
        /// Camp and Personal the value must match exactly, with 0 no longer a wildcard. Family
        /// still treats 0 as open and ServerControl needs 1.
        /// </summary>
        public bool OrganIsCanUse()
        {
            if (use_type == E_Sprite_BelongOrUseType.NoOne)
            {
                return true;
            }
            else if (E_Sprite_BelongOrUseType.Camp == use_type)
            {
                if (m_iMoudlePlay.World.Self.Camp == UseValue)
                {
                    return true;
                }
            }
            else if (E_Sprite_BelongOrUseType.Personal == use_type)
            {
                if (UseValue == m_iMoudlePlay.World.Self.SpriteId)
                {
                    return true;
                }
            }
            else if (E_Sprite_BelongOrUseType.Family == use_type)
            {
                if (UseValue == 0 || (m_iMoudlePlay.LogicUnion.playerUnionInfo != null && UseValue == m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId))
                {
                    return true;
                }
            }
            else if (E_Sprite_BelongOrUseType.ServerControl == use_type)
            {
                if (UseValue == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears all model effects and resets the shown flag only when the task or level display
        /// condition fails; otherwise it leaves the effect in place.
        /// </summary>
        public void RemoveOrganEffect()
        {
            if (TemplateData.button_display_condition != null)
            {
                if (TemplateData.button_display_condition.m_nTaskID != 0)
                {
                    if (MoudlePlay.LogicTask.GetTaskInfoById(TemplateData.button_display_condition.m_nTaskID) == null && MoudlePlay.LogicTask.GetTaskInfoByTaskId(TemplateData.button_display_condition.m_nTaskID) == null)
                    {
                        ModelComponent.ClearEffect();
                        OrganShowEffectKey = false;
                        return;
                    }
                }
                if (TemplateData.button_display_condition.m_nLevel != 0)
                {
                    if (MoudlePlay.World.Self.Level < TemplateData.button_display_condition.m_nLevel)
                    {
                        ModelComponent.ClearEffect();
                        OrganShowEffectKey = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// After the same display gate and a silent profession check, it adds the using effect for
        /// unowned organs or ones usable by the player's camp or by the player personally. Other
        /// use types get no effect. The shown flag is set only when an effect is actually added.
        /// </summary>
        public void ShowOrganEffect()
        {
            if (TemplateData.button_display_condition != null)
            {
                if (TemplateData.button_display_condition.m_nTaskID != 0)
                {
                    if (MoudlePlay.LogicTask.GetTaskInfoById(TemplateData.button_display_condition.m_nTaskID) == null && MoudlePlay.LogicTask.GetTaskInfoByTaskId(TemplateData.button_display_condition.m_nTaskID) == null)
                    {
                        return;
                    }
                }
                if (TemplateData.button_display_condition.m_nLevel != 0)
                {
                    if (MoudlePlay.World.Self.Level < TemplateData.button_display_condition.m_nLevel)
                    {
                        return;
                    }
                }
            }
            string notice;
            if (!CheckProfessionCondition(out notice))
            {
                return;
            }
            if (use_type == E_Sprite_BelongOrUseType.NoOne)
            {


                ModelComponent.AddArtEffect(SourceData.GetSourcePath(m_aOrganData.using_effct));
                OrganShowEffectKey = true;
                return;
            }
            else if (E_Sprite_BelongOrUseType.Camp == use_type)
            {
                if (m_iMoudlePlay.World.Self.Camp == UseValue)
                {
                    OrganShowEffectKey = true;
                    ModelComponent.AddArtEffect(SourceData.GetSourcePath(m_aOrganData.using_effct));
                    return;
                }
            }
            else if (E_Sprite_BelongOrUseType.Personal == use_type)
            {
                if (UseValue == m_iMoudlePlay.World.Self.SpriteId)
                {
                    OrganShowEffectKey = true;
                    ModelComponent.AddArtEffect(SourceData.GetSourcePath(m_aOrganData.using_effct));
                    return;
                }
            }
        }
        /// <summary>
        /// Clears all effects, plays the change effect when its id is in SourceData, re-resolves
        /// the model for the new owner as the avatar's low model and reapplies it, then restores
        /// the using effect.
        /// </summary>
        public void ShowOrganChangeEffect()
        {
            ModelComponent.ClearEffect();
            if (LiteExtra.AData<SourceData>.Dict.ContainsKey(m_aOrganData.change_effct))
            {
                ModelComponent.AddArtEffect(LiteExtra.AData<SourceData>.Dict[m_aOrganData.change_effct].SourcePath);
            }
            if (ModelComponent.Avatar != null)
            {
                List<string> aLstSource = new List<string>();
                aLstSource.Add(GetOrganModSourcePath(this));
                ModelComponent.Avatar.aBody.aSourceDataLowModel = aLstSource.ToArray();
                ModelComponent.ApplyAvatar();
            }
            ShowOrganEffect();
        }

        /// <summary>
        /// Profession changes can flip the profession gate in ShowOrganEffect, so the effects are
        /// rebuilt from scratch.
        /// </summary>
        public void OnProfessionUpdate()
        {
            ModelComponent.ClearEffect();
            ShowOrganEffect();	
        }
        /// <summary>
        /// An explicit template mod wins; otherwise a setmod slot is chosen by owner type. NoOne
        /// uses slot 0, then 1. Camp uses slot 2 for camp 1 and slot 3 for camp 2. Family uses slot
        /// 4 for the player's union, else slot 9 when the list is long enough. Team uses 5 for the
        /// player's team, Personal uses 6 for the player, and both fall back to 7. The result is
        /// null without data, and empty when nothing resolves.
        /// </summary>
        private static string GetOrganModSourcePath( COrganSpriteBase organ)
        {
            if (organ == null || organ.m_aOrganData == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(organ.m_aOrganData.mod))
            {
                if (organ.belong_type == E_Sprite_BelongOrUseType.NoOne)
                {
                    if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[0]))
                    {
                        return AData<SourceData>.Dict[organ.m_aOrganData.setmod[0]].SourcePath;
                    }
                }
                if (E_Sprite_BelongOrUseType.NoOne == organ.belong_type)
                {
                    if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[1]))
                    {
                        return AData<SourceData>.Dict[organ.m_aOrganData.setmod[1]].SourcePath;
                    }
                }
                if (E_Sprite_BelongOrUseType.Camp == organ.belong_type)
                {
                    if (organ.Camp == 1)
                    {
                        if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[2]))
                        {
                            return AData<SourceData>.Dict[organ.m_aOrganData.setmod[2]].SourcePath;
                        }
                    }
                    else if (organ.Camp == 2)
                    {
                        if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[3]))
                        {
                            return AData<SourceData>.Dict[organ.m_aOrganData.setmod[3]].SourcePath;
                        }
                    }
                }
                else if (E_Sprite_BelongOrUseType.Family == organ.belong_type)
                {
                    if (organ.m_iMoudlePlay.LogicUnion.playerUnionInfo != null && organ.m_belongValue == organ.m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId)
                    {
                        if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[4]))
                        {
                            return AData<SourceData>.Dict[organ.m_aOrganData.setmod[4]].SourcePath;
                        }
                    }
                    // The Family fallback reads slot 9 only when setmod has more than nine
                    // entries, and it returns null instead of an empty string when that id is not
                    // in SourceData.
                    if (organ.m_aOrganData.setmod.Count > 9)
                    {
                        if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[9]))
                        {
                            return AData<SourceData>.Dict[organ.m_aOrganData.setmod[9]].SourcePath;
                        }
                        return null;
                    }
                }
                else if (E_Sprite_BelongOrUseType.Team == organ.belong_type)
                {
                    if (organ.m_iMoudlePlay.TeamLogic.MyTeamInfo != null && organ.BelongValue == organ.m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID)
                    {
                        if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[5]))
                        {
                            return AData<SourceData>.Dict[organ.m_aOrganData.setmod[5]].SourcePath;
                        }
                    }
                    if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[7]))
                    {
                        return AData<SourceData>.Dict[organ.m_aOrganData.setmod[7]].SourcePath;
                    }

                }
                else if (E_Sprite_BelongOrUseType.Personal == organ.belong_type)
                {
                    if (organ.BelongValue == organ.m_iMoudlePlay.World.Self.SpriteId)
                    {
                        if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[6]))
                        {
                            return AData<SourceData>.Dict[organ.m_aOrganData.setmod[6]].SourcePath;
                        }
                    }
                    if (AData<SourceData>.Dict.ContainsKey(organ.m_aOrganData.setmod[7]))
                    {
                        return AData<SourceData>.Dict[organ.m_aOrganData.setmod[7]].SourcePath;
                    }

                }
            }
            else
            {
                return organ.m_aOrganData.mod;
            }
            return ("");
        }

        /// <summary>
        /// Pushes the initial HP ratio to the animator, then builds the dynamic collider for any
        /// template with a collision shape. It blocks pathing unless walk_through lists Player. The
        /// tag is stored before ColliderEnable so that call targets the new collider.
        /// </summary>
        public virtual void AfterInit()
        {
            OnHealthChange(0, 0);

            if (TemplateData != null && TemplateData.collision_shape != RENLABEX.Data.OrganData.ECollisionShape.None )
            {
                bool bBlock = true;
                foreach( RENLABEX.Data.OrganData.EWalkThroughType eType in TemplateData.walk_through )
                {
                    if( eType == RENLABEX.Data.OrganData.EWalkThroughType.Player )
                    {
                        bBlock = false;
                        break;
                    }
                }
                m_nBlockColliderTag = ModelComponent.CreateDynamicCollider((int)TemplateData.collision_shape, PublicConst.E_Layer.Layer_Block, new float[] { TemplateData.collision_para1, TemplateData.collision_para2 });
                ColliderEnable(bBlock);
            }
            
        }

        public override SpriteCommonConfig GetCommonConfig()
        {
            return base.GetCommonConfig();
        }

        #region 副本地图显示组织
        /// <summary>
        /// Dungeon map icon state: m_IsDungeon comes from Init, m_setShowOrganIcon requests an icon
        /// refresh after status changes, and range caches the viewable distance, with -1 meaning
        /// not yet fetched.
        /// </summary>
        public bool m_IsDungeon = false;
        public CLogicDungeon.DelegateUpdateDungeonMapOrganIcon EventUpdateMapOrganIcon = null;
        private bool m_setShowOrganIcon = true;
        int range = -1;
        /// <summary>
        /// Outside dungeons, or once the icon is shown with no refresh pending, it does nothing.
        /// Within the cached view range (a full 3D distance, unlike IsCollisioned) or for all-view
        /// templates, the organ is logged with an icon chosen from its status, ownership and fight
        /// flag. Then either the update event refreshes an existing icon and clears the pending
        /// flag, or the add event creates it and marks it shown.
        /// </summary>
        void UpdateDungeonOrganShow()
        {
            if (!m_IsDungeon)
            {
                return;
            }
            
            if (m_IsShowOrgan && !m_setShowOrganIcon)
            {
                return;
            }
  
            if (m_iMoudlePlay.LogicDungeon.DungeonInfo == null)
                return;

            float dis = Vector3.Distance(m_iMoudlePlay.World.Self.Position, this.Position);
            // The viewable size is fetched from the dungeon info once, on first use, and reused
            // afterwards.
            if(range == -1)
                range = m_iMoudlePlay.LogicDungeon.DungeonInfo.GetViewableSize(m_iMoudlePlay.World.DatWorldTemplate.iId);
            if (dis <= range || TemplateData.bAllView)
            {
                int key = m_iMoudlePlay.World.DatWorldTemplate.iId;
                bool m_bhave = m_iMoudlePlay.LogicDungeon.DungeonOrganLog.IsHasDungeonOrgan(key, this.SpriteId);
                CDungeonOrganInfo aOrgan = null;
                if (!m_bhave)
                {
                    Vector2 vpos = new Vector2(this.Position.x, this.Position.z);
                    SourceData data = null;
                    int MidMapIcon = m_iMoudlePlay.World.GetCurMidMapIcon(TemplateData.iId, (int)MechStatus.Status, (int)ESecondaryStatus, (int)this.belong_type, this.BelongValue, this.Fight); 
                    AData<SourceData>.Dict.TryGetValue(MidMapIcon, out data);
                    aOrgan = m_iMoudlePlay.LogicDungeon.DungeonOrganLog.AddDungeonOrgan(key, new CDungeonOrganInfo(this.SpriteId, vpos, data, this.Name));
                }
                else if(m_IsShowOrgan && m_setShowOrganIcon)
                {
                    aOrgan = m_iMoudlePlay.LogicDungeon.DungeonOrganLog.GetDungeonInfo(key, this.SpriteId);
                }

                if (m_bhave && m_IsShowOrgan)
                {
                    if (EventUpdateMapOrganIcon != null)
                    {
                        m_setShowOrganIcon = false;
                        EventUpdateMapOrganIcon(this, aOrgan);
                    }
                }
                else
                {
                    if (m_iMoudlePlay.LogicDungeon.EventAddMapOrganIcon != null)
                    {
                        m_iMoudlePlay.LogicDungeon.EventAddMapOrganIcon(this, aOrgan);
                        m_IsShowOrgan = true;
                    }
                }
            }
            
        }
        #endregion

        #region 场景物件

        /// <summary>
        /// Organs cast no shadow.
        /// </summary>
        protected override ShadowManager.E_ShdowType ShadowType()
        {
            return ShadowManager.E_ShdowType.None;
        }
        #endregion

        #region 物件升级界面
        //获取符合等级的数据表（标准等级部分）
        public WeightToLevelData GetWeightDataByLevel(int _level)
        {
            // Linear search over a copy of the table's keys for the first row whose standard level
            // equals _level, and null when none matches.
            List<int> ModelIds = new List<int>(LiteExtra.AData<Data.WeightToLevelData>.Dict.Keys);
            WeightToLevelData aTempData = new WeightToLevelData();
            if (ModelIds != null && ModelIds.Count > 0)
            {
                for (int i = 0; i < ModelIds.Count; i++)
                {
                    if (_level == LiteExtra.AData<Data.WeightToLevelData>.Dict[ModelIds[i]].GetStandardLevel)
                    {
                        return LiteExtra.AData<Data.WeightToLevelData>.Dict[ModelIds[i]];
                    }
                }
            }
            return null;
        }

        //添加计算组织的角色可见度逻辑
        public float GetOrganNeedEyePower(OrganData.VisiblePropNeedInfo info)
        {
            // The required value is the table's special property value for the configured property
            // at the organ's level, times fRatioVal plus iPlusVal. For example, 200 × 0.5 + 10 =
            // 110. It is 0 when info is null or no row exists for the level.
            if (info == null)
            {
                return 0;
            }
            float NeedValue = 0;
            WeightToLevelData expData = GetWeightDataByLevel(Level);
            if (expData != null)
            {
                NeedValue = expData.oSpecialPropValue[info.iPropId] * info.fRatioVal + info.iPlusVal;
            }
            return NeedValue;
        }

        //设置可见度
        public bool GetSeeVisible(bool _visible)
        {
            // true passes through unchanged. false becomes true when the player's fight property
            // named by oVisiblePropNeed reaches the required value. Without a requirement both
            // sides are 0, so a request to hide becomes visible. When the player is missing, the
            // owned value stays 0.
            bool setVisible = _visible;
            if (TemplateData != null && setVisible == false)
            {
                int RoleProID = TemplateData.oVisiblePropNeed != null ? TemplateData.oVisiblePropNeed.iPropId : -1;
                float RoleOwnProValue = 0;
                if (MoudlePlay != null && MoudlePlay.World != null && MoudlePlay.World.Self != null && RoleProID >= 0)
                {
                    RoleOwnProValue = MoudlePlay.World.Self.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)RoleProID];
                }
                float NeedValue = GetOrganNeedEyePower(TemplateData.oVisiblePropNeed);
                if (RoleOwnProValue >= NeedValue)
                {
                    setVisible = true;
                }
            }
            return setVisible; 
        }
        /// <summary>
        /// Routes through the SeeVisible setter and then pushes the result into the LOD component,
        /// which the property alone does not do.
        /// </summary>
        public void SetSeenVisible(bool _bool)
        {
            SeeVisible = _bool;
            SpriteLODComponent aLODComponent = GetComponet(ComponentType.SpriteLOD) as SpriteLODComponent;
            if (aLODComponent != null)
            {
                aLODComponent.LockHidden = !m_bSeeVisible;
            }
        }
        #endregion

        /// <summary>
        /// The head label shows the template name set in Create.
        /// </summary>
        public override string GetHeadInfoName()
        {
            return Name;
        }
    }
}
