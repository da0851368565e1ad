/*
 * Drives the main HUD skill bar: the normal-attack button, a list of job-skill slots, one treasure
 * and one saintbeast skill button, the auto-fight toggle, and pooled highlight effects laid over
 * those buttons. Init casts the base UiLogic to UiMainSkillLogic, subscribes to world, item,
 * treasure, saintbeast and skill events, and sets up each kind of button; Release undoes those
 * subscriptions and returns pooled effects to the pool. Pressing a button asks the logic to use a
 * skill, and FixedUpdate redraws cooldown overlays from each skill's finish time. Panel and effect
 * visibility share one bitmask of hide reasons, and nested serializable classes hold each button's
 * inspector widgets and effect state.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Inspector-wired view side of the skill bar. Many handlers dereference m_iUiLogic without a
    /// null check, so they rely on Init having found a UiMainSkillLogic first.
    /// </summary>
    public class UiMainSkillDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Job-skill slots in screen order. Slot i shows RealUseSkill[i] in SetSkillItemOpen, and
        /// the same index is produced from a new-skill position minus 10001. Init, HideSkillButton,
        /// InitJobSkill and OnCantUseSkillEvent read Count with no null check, so this list must be
        /// assigned in the inspector.
        /// </summary>
        [SerializeField]
        private List<CSkillItemInfo> m_ltSkillItemInfo;
        /// <summary>
        /// Normal-attack button. Its skill id comes from the first RealNormalSkill entry, and
        /// several effect loaders force its button active.
        /// </summary>
        [SerializeField]
        public CSkillItemInfo m_aNormalAttack;
        /// <summary>
        /// Per-slot highlight objects indexed like m_ltSkillItemInfo. A fly-in panel flies toward
        /// the entry's world position, and the entry is restarted when the animation ends.
        /// </summary>
        [SerializeField]
        public List<GameObject> m_aNewMainSkillAnimatorList = null;
        /// <summary>
        /// Parent transform under which new-skill fly-in panels are spawned.
        /// </summary>
        [SerializeField]
        public GameObject m_aNewMainSkillHookObj = null;
        [SerializeField]
        public TweenPosition m_uiCarSkillTweenPos;                //跳上车的界面移动
        [SerializeField]
        public TweenPosition m_uiRoleSkillTweenPos;               //跳下车的界面移动
        /// <summary>
        /// Only RefreshCarSkillCD forwards to this panel, and that call is null-guarded.
        /// </summary>
        [SerializeField]
        public UiMainCarSkillPanel m_objCarSkillInfo;               //坐骑技能界面

        /// <summary>
        /// Treasure button plus its energy bar. FixedUpdate drives its cooldown overlay, and its
        /// NeedPropertyId stays negative until a treasure skill sets it.
        /// </summary>
        [SerializeField]
        [Tooltip( "宝藏技能信息" )]
        public CSkillTreasureSkillItemInfo m_iTreasureSkillInfo;    //宝藏技能信息
        /// <summary>
        /// Saintbeast button plus its item-shortage marker. Its owned-item count is refreshed from
        /// bag update events.
        /// </summary>
        [SerializeField]
        [Tooltip( "四象技能信息" )]
        public CSkillSaintbeastSkillItemInfo m_iSaintbeastSkillInfo; //四象技能信息

        #region private var
        /// <summary>
        /// Parent of the auto-fight glow effect. Each use checks it for null, so a panel without it
        /// only loses that effect.
        /// </summary>
        private GameObject m_objAutoFightEffectsSwitch;
        /// <summary>
        /// Auto-fight toggle. A click runs AutoFightButton, and its visibility is set by both
        /// UpdateAutoFightButton and SetupAutoState.
        /// </summary>
        private GameObject m_objAutoFightButton;
        /// <summary>
        /// Icon of the auto-fight toggle, switched between two sprites by the auto state type.
        /// </summary>
        private UISprite m_spriteAuto;
        /// <summary>
        /// Typed view of the base UiLogic, set once in Init. It stays null if UiLogic was null.
        /// </summary>
        private UiMainSkillLogic m_iUiLogic;
        /// <summary>
        /// Fly-in panels in the order they started. The list is created on first use, and
        /// RemoveNewSkillAnimatorPanel releases entries from the front.
        /// </summary>
        private List<UiNewSkillAnimatorPanel> m_uiNewSkillAnimatorPanelList = null;
        /// <summary>
        /// Single slot for a hint effect, shared by ShowAutoFightHintEffect and PuGongEffect. A
        /// non-null value blocks new requests until a press, the auto-fight click or Release clears
        /// it.
        /// </summary>
        private ResourceInfo m_aEffect = null;
        /// <summary>
        /// At most one entry per button, enforced in AddSkillBuffEffect. The entries outlive scene
        /// changes and are released only in Release.
        /// </summary>
        private List<SkillBuffEffect> m_SkillBuffEffectList = new List<SkillBuffEffect>();
        /// <summary>
        /// Passed by reference to the base LoadUiEffect and RemoveUiEffect helpers for the
        /// auto-fight effect, so those helpers can track that effect across calls.
        /// </summary>
        private bool AutoFightEffectsSwitchKey = false;

        //////////////////////////////////////////////////////////////////////////
        /// 当操作按钮组显示时，有以下控件需要显示，否则不显示
        /// 技能栏， 宝藏， 四象，自动切换按钮，BUFF信息栏(战斗信息栏)，欧气控制按钮，杯赛按钮
        /// 而与之相邻的按钮组显示问题在操作按钮组中处理，暂时独立
        //////////////////////////////////////////////////////////////////////////
        private int m_bSceneTweenState = 0;

        /// <summary>
        /// Local-setting keys. The END_TIME keys hold, as a string because the value is a long, the
        /// server time in ms when the last use's cooldown ends. The other keys hold that cooldown
        /// length as an int.
        /// </summary>
        private const string STR_KEY_LAST_TREASURE_CD = "last_treasure_cd";
        private const string STR_KEY_TREASURE_END_TIME = "treasure_cd";
        private const string STR_KEY_LAST_SAINTBEAST_CD = "last_saintbeast_cd";
        private const string STR_KEY_SAINTBEAST_END_TIME = "saintbeast_cd";

        /// <summary>
        /// Timer handle whose callbacks are stopped in Release.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        #endregion

        public UiMainSkillDesigner()
        {
        }

        /// <summary>
        /// Order matters: widgets are hidden before the logic is read, events are hooked, and then
        /// each button group is filled from current data.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // On a first Init the m_iUiLogic field is still null here, so HideSkillButton only
            // hides the widgets and skips its vehicle-based layout.
            HideSkillButton();
            // Direct cast: a null UiLogic yields null and Init stops before any subscription,
            // while a UiLogic of another type would throw here.
            m_iUiLogic = (UiMainSkillLogic)UiLogic;
            if( null == m_iUiLogic )
            {
                return;
            }

            // Each subscription below has a matching removal in Release. EventPuGongEffect is
            // assigned rather than added, so it replaces whatever handler was there.
            m_iUiLogic.MoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
            m_iUiLogic.MoudlePlay.LogicUi.EventUpdateMainFunction += UpdateAutoFightButton;     //2015-10-23增加自动按钮功能开启
            m_iUiLogic.MoudlePlay.NationalTreasureLogic.EventUseTreasureResult += UpdateTreasureSkill;      //Register Treasure response event
            m_iUiLogic.MoudlePlay.LogicSaintbeast.EventSetSaintbeastSkillStateResult += UpdateSaintbeastSkill;     //Register Saintbeast event
            m_iUiLogic.EventNewSkillAnimator += StartNewSkillAnimator;
            m_iUiLogic.EventPuGongEffect = PuGongEffect;
            m_iUiLogic.EventCarInfoChange += OnCarPassengerChange;
            m_iUiLogic.EvtShowOrHide += ShowOrHideByOperaBtnLogic;
            m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.EventRoleSkillUpdate += OnSkillUpdate;

            // The car-skill layout starts hidden, and riding state later moves the panels through
            // the scene tween.
            if( null != m_uiCarSkillTweenPos ) m_uiCarSkillTweenPos.gameObject.SetActive( false );

            // If the player is already in the scene, the enter-scene event will not fire for this
            // panel, so scene setup runs now.
            if( null != m_iUiLogic.MoudlePlay.World.Self )
                OnSelfEnterScene();

            if( m_objAutoFightButton != null )
            {
                UIEventListener.Get( m_objAutoFightButton ).onClick = AutoFightButton;
            }

            // CD overlays are activated but scaled to zero right after HideSkillButton turned them
            // off. CSkillItemInfo.Update then shows or hides them by scale alone.
            for( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
            {
                m_ltSkillItemInfo[i].aCDIcon.gameObject.SetActive( true );
                m_ltSkillItemInfo[i].aCDIcon.gameObject.transform.localScale = Vector3.zero;
            }

            InitNormalAttack();   //初始化普通攻击
            // InitJobSkill ends in SetSkillItemOpen, which calls InitNormalAttack again, so the
            // normal attack is set up twice on Init.
            InitJobSkill();
            InitTreasureSkill();
            InitSaintbeastSkill();

            UpdateAutoFightButton();

            // The status argument is ignored. This only syncs effect visibility with the current
            // hide mask.
            UpdateAutoFightState( CSpriteStatusMechanism.T_SpriteSecondaryStatus.SSS_AutoMove );

            // Subscribe first, then apply the current auto state once with no arguments, so the
            // toggle is right even before the first update event.
            m_iUiLogic.MoudlePlay.AutoState.EventUpdate += SetupAutoState;
            SetupAutoState( null );
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            ///save activeSelf state!!
            gameObject.SetActive( false );
            gameObject.SetActive( true );

            // After the toggle, the auto-fight button and effects are re-applied from the current
            // auto state.
            SetupAutoState( null );
        }

        private void UpdateAutoFightButton()
        {
            // Visibility follows the module's open check for the skill UI with argument 2.
            // SetupAutoState later sets the button active again for any state except Disable, so
            // the two can disagree until the next call.
            bool bCanAutoFight = m_iUiLogic.MoudlePlay.CheckUiOpenState( E_UIForType.UI_Skill, 2 );
            if( m_objAutoFightButton != null )
            {
                m_objAutoFightButton.SetActive( bCanAutoFight );
            }
        }

        private void UpdateAutoFightState( CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param )
        {
            // Buff effects and the auto-fight effect are reapplied only when every hide-reason bit
            // is clear.
            SetSkillBuffEffectThis( m_bSceneTweenState == 0 );
        }

        private void OnSelfEnterScene()
        {
            // Each scene entry repeats skill setup, because the self sprite and its property
            // callbacks can be new.
            InitSkill();
        }

        public override void PlayEnterSceneTween( bool bPlay = true )
        {
            // The scene-entry reason is marked shown before the base tween plays, so the mask
            // decides visibility.
            ShowOrHideByOperaBtnLogic( UiMainSkillLogic.ShowOrHideLogicType.IN_PLAY_OR_REBORN, true );//Send show or open message!
            base.PlayEnterSceneTween( bPlay );

            if( bPlay && m_iUiLogic.MoudlePlay.FunctiontableWindow.IsShowing )
                m_iUiLogic.MoudlePlay.FunctiontableWindow.Open();//Send hide or close message!--already recovery default state.
        }

        private void InitSkill()
        {
            // With no self sprite, the property and bag listeners are skipped, but the show-info
            // step still runs. It returns early on the same null.
            if( m_iUiLogic.SelfSprite != null )
            {
                // The freeze property drives the disabled overlay. Remove-then-add avoids
                // duplicate handlers when InitSkill runs again on re-entry.
                m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.Freeze, OnCantUseSkillEvent );
                m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.Freeze, OnCantUseSkillEvent );

                m_iUiLogic.SelfSprite.MechStatus.DelSecondaryStateCB( CSpriteStatusMechanism.T_SpriteSecondaryStatus.SSS_AutoMove, UpdateAutoFightState, UpdateAutoFightState );
                // Removing before adding makes this safe to call on every scene entry without
                // stacking callbacks.
                m_iUiLogic.SelfSprite.MechStatus.AddSecondaryStateCB( CSpriteStatusMechanism.T_SpriteSecondaryStatus.SSS_AutoMove, UpdateAutoFightState, UpdateAutoFightState );

                // NeedPropertyId is positive only after UpdateTreasureSkill found an active
                // treasure skill. The initial value comes from World.Self, not SelfSprite.
                if( null != m_iTreasureSkillInfo && m_iTreasureSkillInfo.NeedPropertyId > 0 )
                {   //监听魂晶能量值的变化
                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB( (CPropertyFightMechanism.TPropertyType)m_iTreasureSkillInfo.NeedPropertyId, OnListenSoulEnergeChange );
                    m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB( (CPropertyFightMechanism.TPropertyType)m_iTreasureSkillInfo.NeedPropertyId, OnListenSoulEnergeChange );
                    //initial操作
                    m_iTreasureSkillInfo.UpdateSoulEnerge(m_iUiLogic.MoudlePlay.World.Self.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)m_iTreasureSkillInfo.NeedPropertyId]);
                }

                if( null != m_iSaintbeastSkillInfo && m_iSaintbeastSkillInfo.UseSkillNeedGoodsId > 0 && null != m_iUiLogic.MoudlePlay.ItemLogic )
                {   //监听消耗物品的变化
                    // Same remove-then-add pattern, so bag updates fire the count refresh only
                    // once.
                    m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= m_iSaintbeastSkillInfo.UpdateHasGoodsNum;
                    m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += m_iSaintbeastSkillInfo.UpdateHasGoodsNum;
                    //initial操作
                    m_iSaintbeastSkillInfo.UpdateHasGoodsNum( null, E_BagUpdateType.BUT_AddItem );
                }
            }
            SkillButtonHide();
            // Reinstalls SetSkillBuffEffect as the buff callback for the current sprite.
            InitShowInfo();
        }

        /// <summary>
        /// Loads the effect with the given SourceData id under the auto-fight switch. An id missing
        /// from the table loads nothing and leaves m_aEffect null, so a later call can try again.
        /// </summary>
        private void ShowAutoFightHintEffect(int EffectID)
        {
            m_aNormalAttack.aBtn.gameObject.SetActive( true );
            // Only one loaded effect is held in m_aEffect at a time. While it exists, further
            // requests are ignored until a button press or release clears it.
            if( m_aEffect != null ) return;
            SourceData aEffectData = null;
            if( AData<SourceData>.Dict.TryGetValue( EffectID, out aEffectData ))
            {
                if( null != aEffectData )
                {
                    ResourceManager.DelegateResourceLoaded callBack = delegate(string strResourcePath, UnityEngine.Object objResource)
                    {
                        // The load is asynchronous. If m_aEffect was released before it finished,
                        // the loaded effect is not attached.
                        if( m_aEffect != null && m_objAutoFightEffectsSwitch != null )
                        {
                            // GetPooled already takes the parent. The parent is set again and
                            // local position and scale are reset, so a reused pooled instance sits
                            // centred at unit scale.
                            m_aEffect.trsRoot = ResourceManager.Instance.GetPooled( strResourcePath, ResourceManager.E_ResourceTag.Effect_UI, Vector3.zero, Quaternion.identity, m_objAutoFightEffectsSwitch.transform );
                            m_aEffect.trsRoot.parent = m_objAutoFightEffectsSwitch.transform;
                            m_aEffect.trsRoot.localPosition = new Vector3( 0, 0, 0 );
                            m_aEffect.trsRoot.localScale = Vector3.one;
                            // The new effect adopts the current hide-mask state before the switch
                            // object is turned on.
                            SetSkillBuffEffectThis( m_bSceneTweenState == 0 );
                            m_objAutoFightEffectsSwitch.SetActive( true );
                        }
                    };

                    // m_aEffect is set before loading, so a repeat call made while loading is
                    // ignored by the guard above.
                    m_aEffect = new ResourceInfo();
                    m_aEffect.strPath = aEffectData.SourcePath;
                    ResourceManager.Instance.LoadResource(aEffectData.SourcePath, ResourceManager.E_ResourcePersistType.Persistent, callBack, null, false, ResourceManager.E_LoadPRI.NORMAL, false);
                }
            }
        }

        /// <summary>
        /// Installed as EventPuGongEffect in Init. It works like ShowAutoFightHintEffect, but
        /// parents the effect under the normal-attack button and shares the same m_aEffect slot, so
        /// only one of the two hint effects can exist.
        /// </summary>
        private void PuGongEffect (int EffectID)
        {
            m_aNormalAttack.aBtn.gameObject.SetActive( true );
            if( m_aEffect != null ) return;
            SourceData aEffectData = null;
            if( AData<SourceData>.Dict.TryGetValue( EffectID, out aEffectData ))
            {
                if( null != aEffectData )
                {
                    ResourceManager.DelegateResourceLoaded callBack = delegate(string strResourcePath, UnityEngine.Object objResource)
                    {
                        if( m_aEffect != null && m_aNormalAttack.aBtn.gameObject != null )
                        {
                            m_aEffect.trsRoot = ResourceManager.Instance.GetPooled( strResourcePath, ResourceManager.E_ResourceTag.Effect_UI, Vector3.zero, Quaternion.identity, m_aNormalAttack.aBtn.gameObject.transform );
                            m_aEffect.trsRoot.parent = m_aNormalAttack.aBtn.gameObject.transform;
                            m_aEffect.trsRoot.localPosition = Vector3.zero;
                            m_aEffect.trsRoot.localScale = Vector3.one;
                            SetSkillBuffEffectThis( m_bSceneTweenState == 0 );
                        }
                    };

                    m_aEffect = new ResourceInfo();
                    m_aEffect.strPath = aEffectData.SourcePath;
                    ResourceManager.Instance.LoadResource(aEffectData.SourcePath, ResourceManager.E_ResourcePersistType.Persistent, callBack, null, false, ResourceManager.E_LoadPRI.NORMAL, false);
                }
            }
        }

        private void SkillButtonHide()
        {
        }

        /// <summary>
        /// Turns off every slot's button, CD time, CD overlay and disabled marker. A slot with no
        /// button is skipped whole, leaving its other widgets as they were.
        /// </summary>
        public void HideSkillButton()
        {
            for( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
            {
                if( m_ltSkillItemInfo[i].aBtn != null )
                {
                    if( m_ltSkillItemInfo[i].aBtn != null )
                    {
                        m_ltSkillItemInfo[i].aBtn.gameObject.SetActive( false );
                    }
                    if( m_ltSkillItemInfo[i].aCDTime != null )
                    {
                        m_ltSkillItemInfo[i].aCDTime.gameObject.SetActive( false );
                    }
                    if( m_ltSkillItemInfo[i].aCDIcon != null )
                    {
                        m_ltSkillItemInfo[i].aCDIcon.gameObject.SetActive( false );
                    }
                    if( m_ltSkillItemInfo[i].aDisableIcon != null )
                    {
                        m_ltSkillItemInfo[i].aDisableIcon.gameObject.SetActive( false );
                    }
                }
            }

            // Initial layout follows the vehicle state. Riding a car hides the skill bar and stops
            // listening to show/hide requests.
            if( null != m_iUiLogic && null != m_iUiLogic.MoudlePlay.World.Self )
            {
                // The vehicle type decides the layout: a CCarSprite counts as riding, and anything
                // else counts as on foot.
                if( m_iUiLogic.MoudlePlay.World.SelfController.VehicleActor is CCarSprite )
                {
                    OnGetOnResult();
                }
                else
                {
                    OnGetOutResult();
                }
            }
        }

        private void RefreshCarSkillCD( int nSKillId )
        {
            // Car-skill cooldown refresh, forwarded only when the car panel is assigned.
            if( null != m_objCarSkillInfo )
            {
                m_objCarSkillInfo.RefreshSkillCD( nSKillId );
            }
        }

        private void OnGetOutResult()
        {
            // Subtract-then-add elsewhere is not used here. Getting off must be paired with a
            // prior get-on, or this handler is subscribed twice, since Init already adds it.
            m_iUiLogic.EvtShowOrHide += ShowOrHideByOperaBtnLogic;
            // The argument true is the same value ShowOrHideByOperaBtnLogic passes when the hide
            // mask is clear, so getting off shows the bar again.
            SetHideSceneTween( true );
        }

        private void OnGetOnResult()
        {
            // While riding, show/hide requests from the operation buttons are ignored, so the bar
            // stays tucked away.
            m_iUiLogic.EvtShowOrHide -= ShowOrHideByOperaBtnLogic;
            SetHideSceneTween( false );
        }

        /// <summary>
        /// Subscriptions are dropped first while m_iUiLogic is still usable, then the base class
        /// releases, and then pooled effects and nested item state are cleared.
        /// </summary>
        override public void Release()
        {
            if( null != m_iUiLogic )
            {
                m_iUiLogic.MoudlePlay.AutoState.EventUpdate -= SetupAutoState;
                m_iUiLogic.EventUseSkillUpdate -= SetSkillItemOpen;
                // World, LogicUi and RoleInfo are null-checked because Release can run while the
                // module is tearing down.
                if( null != m_iUiLogic.MoudlePlay.World )
                    m_iUiLogic.MoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
                if( null != m_iUiLogic.MoudlePlay.LogicUi )
                    m_iUiLogic.MoudlePlay.LogicUi.EventUpdateMainFunction -= UpdateAutoFightButton;
                if( null != m_iUiLogic.MoudlePlay.RoleInfo && null != m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo )
                    m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.EventRoleSkillUpdate -= OnSkillUpdate;
                m_iUiLogic.MoudlePlay.NationalTreasureLogic.EventUseTreasureResult -= UpdateTreasureSkill;
                // The energy listener can only be removed while World.Self exists. Otherwise that
                // removal is skipped.
                if( null != m_iTreasureSkillInfo && m_iTreasureSkillInfo.NeedPropertyId > 0 && null != m_iUiLogic.MoudlePlay.World.Self )
                    m_iUiLogic.MoudlePlay.World.Self.MechPropertyFight.DelPropertyFightChangeCB( (CPropertyFightMechanism.TPropertyType)m_iTreasureSkillInfo.NeedPropertyId, OnListenSoulEnergeChange );
                m_iUiLogic.MoudlePlay.LogicSaintbeast.EventSetSaintbeastSkillStateResult -= UpdateSaintbeastSkill;
                if( null != m_iSaintbeastSkillInfo && m_iSaintbeastSkillInfo.UseSkillNeedGoodsId > 0 )
                    m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= m_iSaintbeastSkillInfo.UpdateHasGoodsNum;
                m_iUiLogic.EventNewSkillAnimator -= StartNewSkillAnimator;
                if( null != m_iUiLogic.SelfSprite ) m_iUiLogic.SelfSprite.MechStatus.DelSecondaryStateCB( CSpriteStatusMechanism.T_SpriteSecondaryStatus.SSS_AutoMove, UpdateAutoFightState, UpdateAutoFightState );
                m_iUiLogic.EventCarInfoChange -= OnCarPassengerChange;
                // Both single-handler slots are nulled rather than unsubscribed, because Init
                // assigns them.
                m_iUiLogic.EventSkillEffect = null;
                m_iUiLogic.EventPuGongEffect = null;
                m_iUiLogic.EvtShowOrHide -= ShowOrHideByOperaBtnLogic;
                TimeCallBack.StopAllSelf( m_timer );
            }
            base.Release();

            // The effect id must match the one loaded in SetSkillBuffEffectThis, so the key flag
            // is reset.
            if( m_objAutoFightEffectsSwitch != null ) RemoveUiEffect( 91101165, m_objAutoFightEffectsSwitch.transform, ref AutoFightEffectsSwitchKey );
            for (int i = 0; i < m_SkillBuffEffectList.Count;i++ )
            {
                if( m_SkillBuffEffectList[i] != null && m_SkillBuffEffectList[i].m_SkillBuffEffect != null )
                {
                    // Each pooled effect goes back to the pool and its resource reference is
                    // released before detaching, so the pool instance is not destroyed with this
                    // panel.
                    ResourceManager.Instance.ReleasePooled( ResourceManager.E_ResourceTag.Effect_UI, m_SkillBuffEffectList[i].m_SkillBuffEffect.transform );
                    ResourceManager.Instance.ReleaseResource( m_SkillBuffEffectList[i].m_strPath );
                    m_SkillBuffEffectList[i].m_SkillBuffEffect.transform.parent = null;
                    m_SkillBuffEffectList[i].m_SkillBuffEffect.SetActive( false );
                }
            }
            m_SkillBuffEffectList.Clear();
            // Same release path as a button press: a pooled instance is returned only if the async
            // load finished, but the slot is cleared either way.
            if( m_aEffect != null )
            {
                if( m_aEffect.trsRoot != null )
                {
                    ResourceManager.Instance.ReleasePooled( ResourceManager.E_ResourceTag.Effect_UI, m_aEffect.trsRoot );
                    ResourceManager.Instance.ReleaseResource( m_aEffect.strPath );
                }
                m_aEffect = null;
            }
            if( null != m_iTreasureSkillInfo )
            {
                // Nested Release resets ids to -1, so a later Init starts with no tracked property
                // or item.
                m_iTreasureSkillInfo.Release();
            }
            if( null != m_iSaintbeastSkillInfo )
            {
                m_iSaintbeastSkillInfo.Release();
            }
        }

        private void OnSkillUpdate()
        {
            // Role skill changes only rebind the buff callback. Slot contents refresh through
            // EventUseSkillUpdate, which runs SetSkillItemOpen.
            InitShowInfo();
        }

        /// <summary>
        /// The flag is true when this player boarded a car and false when they got off.
        /// </summary>
        void OnCarPassengerChange( bool Sprite )
        {
            if( Sprite)
            {
                OnGetOnResult();
            }
            else
            {
                OnGetOutResult();
            }
        }

        /// <summary>
        /// Binds SetSkillBuffEffect as EventBuffEffect only when a sprite with a skill mechanism
        /// exists. The binding is an assignment, so repeated calls replace the handler instead of
        /// stacking it.
        /// </summary>
        void InitShowInfo()
        {
            if( null == m_iUiLogic || null == m_iUiLogic.SelfSprite || null == m_ltSkillItemInfo ) return;

            if( null == m_iUiLogic.SelfSprite.MechSkill ) return;

            m_iUiLogic.EventBuffEffect = SetSkillBuffEffect;
        }

        void InitNormalAttack()
        {
            if( m_aNormalAttack == null )
                return;

            if ( null == m_iUiLogic || null == m_iUiLogic.MoudlePlay || null == m_iUiLogic.MoudlePlay.RoleInfo || null == m_iUiLogic.RealNormalSkill )
                return;

            List<CSkillBase> skill = m_iUiLogic.RealNormalSkill;
            if ( skill.Count <= 0 )
                return;

            // Only the first normal skill supplies the button's skill id, even when several normal
            // skills exist.
            CSkillBase pugongSkill = skill[ 0 ];
            if ( pugongSkill.DatSkill != null )
            {
                m_aNormalAttack.nSkillID = pugongSkill.DatSkill.id;
            }

            if ( m_aNormalAttack.aIcon != null )
            {
                if ( !m_aNormalAttack.aIcon.gameObject.activeSelf )
                    m_aNormalAttack.aIcon.gameObject.SetActive( true );

                // A single normal skill shows its own icon. Several normal skills, such as a
                // combo, show the profession's generic attack icon.
                if ( skill.Count == 1 )
                    SetIcon( m_aNormalAttack.aIcon, skill[ 0 ].DatSkill.icon );              //普通攻击icon图标
                else
                    SetIcon( m_aNormalAttack.aIcon, GameConfigData.getFessionPugong(m_iUiLogic.MoudlePlay.RoleInfo.JobID) );  //普通攻击icon图标
            }

            if ( m_aNormalAttack.aBtn != null )
            {
                UIEventListener ctrlListener = UIEventListener.Get( m_aNormalAttack.aBtn.gameObject);
                // Attacks fire on press, not click, so holding responds immediately. onClick is
                // cleared to avoid a double trigger.
                ctrlListener.onClick = null;
                ctrlListener.onPress = UseSkillNormalAttack;
            }
        }

        /// <summary>
        /// Handles a buff update by buff id. Every entry with that id is updated, since several
        /// buttons can share one highlight buff.
        /// </summary>
        private void SetSkillBuffEffect(int BuffID,float time,E_BuffUpdateType BuffUpdateType)
        {
            for (int i = 0; i < m_SkillBuffEffectList.Count;i++ )
            {
                if( m_SkillBuffEffectList[i].m_SkillBuffID == BuffID )
                {
                    switch( BuffUpdateType )
                    {
                        // Before the buff is handled, a skill configured with m_SkillEffectKey
                        // false lights its effect, and one configured true hides it, which is the
                        // reverse of the Refresh case.
                        case E_BuffUpdateType.BeforeHandle:
                            if( m_SkillBuffEffectList[i].m_SkillBuffEffect != null )
                            {
                                // The effect shows only when the buff time is at or below zero.
                                // m_SkillEffectKey flips whether the effect is shown or hidden.
                                if( m_SkillBuffEffectList[i].m_SkillNBuffTime <= 0 && !m_SkillBuffEffectList[i].m_SkillEffectKey )
                                {
                                    m_SkillBuffEffectList[i].m_SkillBuffEffectKey = true;
                                    m_SkillBuffEffectList[i].m_SkillBuffEffect.SetActive( true );
                                }
                                if( m_SkillBuffEffectList[i].m_SkillNBuffTime <= 0 && m_SkillBuffEffectList[i].m_SkillEffectKey )
                                {
                                    m_SkillBuffEffectList[i].m_SkillBuffEffectKey = false;
                                    m_SkillBuffEffectList[i].m_SkillBuffEffect.SetActive( false );
                                }
                            }
                            break;
                        // On refresh the configured flag is copied into m_SkillBuffEffectKey,
                        // which SetSkillBuffEffectThis later restores when the panel reappears.
                        // Example: flag true makes the effect active and remembered as shown.
                        case E_BuffUpdateType.Refresh:
                            if( m_SkillBuffEffectList[i].m_SkillBuffEffect != null )
                            {
                                if( !m_SkillBuffEffectList[i].m_SkillEffectKey )
                                {
                                    m_SkillBuffEffectList[i].m_SkillBuffEffectKey = false;
                                    m_SkillBuffEffectList[i].m_SkillBuffEffect.SetActive( false );
                                }
                                if( m_SkillBuffEffectList[i].m_SkillEffectKey )
                                {
                                    m_SkillBuffEffectList[i].m_SkillBuffEffectKey = true;
                                    m_SkillBuffEffectList[i].m_SkillBuffEffect.SetActive( true );
                                }
                            }
                            break;
                        // Display updates leave the effects untouched.
                        case E_BuffUpdateType.Display:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// With key true, each buff effect returns to its remembered m_SkillBuffEffectKey, and the
        /// auto-fight effect is loaded and shown only while auto state is on. With key false, every
        /// buff effect, the auto-fight switch and the hint effect are hidden, but the remembered
        /// keys are kept.
        /// </summary>
        private void SetSkillBuffEffectThis( bool key)
        {
            if( key )
            {
                for( int i = 0; i < m_SkillBuffEffectList.Count; i++ )
                {
                    if( m_SkillBuffEffectList[i] != null )
                    {
                        if( m_SkillBuffEffectList[i].m_SkillBuffEffect != null ) m_SkillBuffEffectList[i].m_SkillBuffEffect.SetActive( m_SkillBuffEffectList[i].m_SkillBuffEffectKey );
                    }
                }
                if( m_objAutoFightEffectsSwitch != null && m_iUiLogic != null )
                {
                    // The auto-fight effect is loaded only while auto state is on, yet the switch
                    // object is set each time to match the state, so turning auto off hides it.
                    if( m_iUiLogic.MoudlePlay.AutoState.State )
                    {
                        LoadUiEffect( 91101165, m_objAutoFightEffectsSwitch.transform, ref AutoFightEffectsSwitchKey );
                    }
                    m_objAutoFightEffectsSwitch.SetActive( m_iUiLogic.MoudlePlay.AutoState.State );
                }
                if( m_aEffect != null )
                {
                    if( m_aEffect.trsRoot != null )
                        m_aEffect.trsRoot.gameObject.SetActive( key );
                }
            }
            else
            {
                for( int i = 0; i < m_SkillBuffEffectList.Count; i++ )
                {
                    if( m_SkillBuffEffectList[i] != null )
                    {
                        if( m_SkillBuffEffectList[i].m_SkillBuffEffect != null ) m_SkillBuffEffectList[i].m_SkillBuffEffect.SetActive( false );
                    }
                }
                if( m_objAutoFightEffectsSwitch != null && m_iUiLogic != null )
                {
                    m_objAutoFightEffectsSwitch.SetActive( false );      //SetSkillBuffEffect按键关闭
                }
                if( m_aEffect != null )
                {
                    if( m_aEffect.trsRoot != null )
                        m_aEffect.trsRoot.gameObject.SetActive( key );
                }
            }
        }

        /// <summary>
        /// Creates the highlight entry for one button from the skill template: heightLightBuffId is
        /// the buff to watch and hlNoBuffEffectBool seeds m_SkillEffectKey.
        /// </summary>
        private void AddSkillBuffEffect( SkillTemplate datSkill,GameObject button,bool pugong )
        {
            for( int i = 0; i < m_SkillBuffEffectList.Count; i++ )
            {
                // One buff-effect entry per button. Repeated SetSkillItemOpen calls do not stack
                // effects.
                if( m_SkillBuffEffectList[i].m_SkillButton == button )
                {
                    return;
                }
            }
            SkillBuffEffect aSkillBuffEffect = new SkillBuffEffect();

            aSkillBuffEffect.m_SkillBuffID = datSkill.heightLightBuffId;
            aSkillBuffEffect.m_SkillEffectKey = datSkill.hlNoBuffEffectBool;

            aSkillBuffEffect.m_SkillButton = button;

            // The normal attack and skill buttons use different effect resources.
            if( pugong ) BuffSkillEffect( 91100405, aSkillBuffEffect );
            else BuffSkillEffect( 91100404, aSkillBuffEffect );

            // The entry is listed before its effect finishes loading, so m_SkillBuffEffect stays
            // null until the callback runs. Each loop over this list therefore checks it.
            m_SkillBuffEffectList.Add( aSkillBuffEffect );
        }

        /// <summary>
        /// Loads one pooled highlight effect under the entry's button. A missing table id leaves
        /// the entry with no effect and no path.
        /// </summary>
        private void BuffSkillEffect(int EffectID,SkillBuffEffect aSkillBuffEffect)
        {
            // Loading any highlight effect also forces the normal-attack button visible.
            m_aNormalAttack.aBtn.gameObject.SetActive( true );
            SourceData aEffectData = null;
            if ( AData<SourceData>.Dict.TryGetValue( EffectID, out aEffectData ) )
            {
                if ( null != aEffectData )
                {
                    ResourceManager.DelegateResourceLoaded callBack = delegate(string strResourcePath, UnityEngine.Object objResource)
                    {
                        // The effect is created inactive unless the skill wants it shown without a
                        // buff.
                        if ( objResource == null ) return;
                        Transform trsEffect = ResourceManager.Instance.GetPooled( strResourcePath, ResourceManager.E_ResourceTag.Effect_UI, Vector3.zero, Quaternion.identity, aSkillBuffEffect.m_SkillButton.transform );
                        if ( trsEffect != null )
                        {
                            aSkillBuffEffect.m_SkillBuffEffect = trsEffect.gameObject;
                            aSkillBuffEffect.m_SkillBuffEffect.transform.localPosition = Vector3.zero;
                            aSkillBuffEffect.m_SkillBuffEffect.transform.localScale = Vector3.one;
                            if ( !aSkillBuffEffect.m_SkillEffectKey ) aSkillBuffEffect.m_SkillBuffEffect.SetActive( false );
                        } else {
                            // A load that yields no pooled instance is logged and unloaded, and
                            // the entry keeps a null effect.
                            BLog.E("load resource is null with path: " + strResourcePath);
                            ResourceManager.Instance.UnLoadResource( strResourcePath );
                        }
                    };
                    // The path is recorded before loading so that Release can release the resource
                    // once an effect exists.
                    aSkillBuffEffect.m_strPath = aEffectData.SourcePath;
                    ResourceManager.Instance.LoadResource( aEffectData.SourcePath, ResourceManager.E_ResourcePersistType.Persistent, callBack, null, false, ResourceManager.E_LoadPRI.NORMAL, false );
                }
            }
        }

        void InitJobSkill()
        {
            if( null == m_iUiLogic || null == m_iUiLogic.MoudlePlay || null == m_iUiLogic.MoudlePlay.RoleInfo || null == m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo || null == m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.JobSkillList )
                return;

            // Every slot listens for press, not click. UseJobSkill then finds which slot was
            // pressed.
            for( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
            {
                if( m_ltSkillItemInfo[i].aBtn != null )
                {
                    UIEventListener listener = UIEventListener.Get(m_ltSkillItemInfo[i].aBtn.gameObject);
                    listener.onPress = UseJobSkill;
                }
            }
            for( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
            {
                m_ltSkillItemInfo[i].aBtn.gameObject.SetActive( false );
            }

            // Slots were all hidden just before, so only slots that receive a skill here become
            // visible.
            SetSkillItemOpen( );
            // Assigned rather than added, and Release removes it with the matching operator.
            m_iUiLogic.EventUseSkillUpdate = SetSkillItemOpen;
        }

        /// <summary>
        /// Rebuilds the slots from the logic's current skill list. Example: four slots and two
        /// skills show slots 0 and 1 with icons and lock state, and clear slots 2 and 3 with
        /// SetupLock(null).
        /// </summary>
        private void SetSkillItemOpen()
        {
            InitNormalAttack();
                // A snapshot array is used. Slots past its length, or null entries, become hidden
                // with no skill.
                CSkillBase[] useSkill = m_iUiLogic.RealUseSkill.ToArray();
            
            for ( int i = 0; i < m_ltSkillItemInfo.Count; ++i )
            {
                if( i < useSkill.Length && null != useSkill[ i ] )
                {
                    m_ltSkillItemInfo[ i ].aBtn.gameObject.SetActive( true );
                    SetIcon( m_ltSkillItemInfo[ i ].aIcon, useSkill[ i ].DatSkill.icon );
                    SetIcon( m_ltSkillItemInfo[ i ].aCDIcon, useSkill[ i ].DatSkill.icon );
                    // SetupLock can hide the button again that was just activated, if the skill is
                    // not yet open.
                    m_ltSkillItemInfo[ i ].SetupLock( useSkill[ i ] );

                    SkillTemplate dat = useSkill[i].DatSkill;
                    // AddSkillBuffEffect ignores a button that already has an entry, so calling
                    // this on every skill update adds effects only once.
                    AddSkillBuffEffect( dat, m_ltSkillItemInfo[i].aBtn.gameObject, false );
                }
                else
                {
                    m_ltSkillItemInfo[ i ].aBtn.gameObject.SetActive( false );
                    m_ltSkillItemInfo[ i ].SetupLock( null );
                }
            }
            // After the job slots, the first normal skill gets the normal-attack highlight. No
            // normal skills ends the method here.
            List<CSkillBase> normalSkill = m_iUiLogic.RealNormalSkill;
            if ( normalSkill.Count <= 0 )
                return;

            CSkillBase pugong = normalSkill[ 0 ];
            if ( null != pugong )
                AddSkillBuffEffect( pugong.DatSkill, m_aNormalAttack.aBtn.gameObject, true );
        }

        /// <summary>
        /// Timer-callback shape: the target is the CSkillBase and param is its CSkillItemInfo.
        /// Example: CD 8000 with 2000 left fills 0.25 of the overlay, and zero or less hides it.
        /// </summary>
        private void RefreshCD(object iTarget,object param)
        {
            if( null == m_iUiLogic ) return;

            CSkillBase aSkillBase = (CSkillBase)iTarget;
            CSkillItemInfo aSkillItemInfo = (CSkillItemInfo)( param );

            float fTimeLength = aSkillBase.CDFinishTime - CTools.TickCount();
            // Once finished, the overlay is hidden and this target's timer stops.
            if( fTimeLength <= 0 )
            {
                TimeCallBack.StopAllSelf(iTarget);
                aSkillItemInfo.aCDIcon.gameObject.transform.localScale = Vector3.zero;
                fTimeLength = 0;
                TimeCallBack.StopAllSelf( iTarget );
                return;
            }

            if( aSkillItemInfo.aCDIcon != null )
            {
                aSkillItemInfo.aCDIcon.gameObject.SetActive( true );
                float fPercent = fTimeLength / aSkillBase.CDNeedTime;
                aSkillItemInfo.aCDIcon.fillAmount = fPercent;
            }
        }

        /// <summary>
        /// Runs on Unity's fixed timestep. It redraws cooldown overlays for the job slots and for
        /// the treasure and saintbeast buttons. The normal-attack button is not part of this loop.
        /// </summary>
        void FixedUpdate()
        {
            if (m_ltSkillItemInfo != null)
            {
                for ( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
                {
                    CSkillItemInfo item = m_ltSkillItemInfo[ i ];
                    if ( null == item ) continue;
                    item.Update();
                }
            }

            if( null != m_iTreasureSkillInfo )
                m_iTreasureSkillInfo.Update();

            if( null != m_iSaintbeastSkillInfo )
                m_iSaintbeastSkillInfo.Update();
        }

        /// <summary>
        /// Freeze property callback, registered in InitSkill. Only the new value matters, and only
        /// job slots show the disabled marker.
        /// </summary>
        private void OnCantUseSkillEvent( float fOld , float fNew )
        {
            for( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
            {
                if( m_ltSkillItemInfo[i].aDisableIcon != null )
                {
                    // Any positive freeze value disables every skill slot. Zero re-enables them.
                    m_ltSkillItemInfo[i].aDisableIcon.gameObject.SetActive( fNew > 0 );
                }
            }
        }

        //相应自动战斗按钮
        public void AutoFightButton(GameObject o)
        {
            // Any auto-fight click discards the current hint effect, returning its pooled instance
            // if it finished loading.
            if( m_aEffect != null )
            {
                if( m_aEffect.trsRoot != null )
                {
                    ResourceManager.Instance.ReleasePooled( ResourceManager.E_ResourceTag.Effect_UI, m_aEffect.trsRoot );
                    ResourceManager.Instance.ReleaseResource( m_aEffect.strPath );
                }
                m_aEffect = null;
            }

            if ( null != m_iUiLogic )
            {
                // Auto-fight cannot be toggled while this player is escorting. A notice is shown
                // instead.
                if( m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() && m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.SelfEscortPlayerState == EscortPlayerState.State_Escort )
                {
                    m_iUiLogic.MoudlePlay.ShowNotice( 90097397, 0 );
                    return;
                }
                // The auto state is toggled first and then synced, so the sync uses the new value.
                m_iUiLogic.MoudlePlay.SwapAutoStatu();
                m_iUiLogic.MoudlePlay.SyncAutoFightState();          
            }
        }

        public void UseSkillNormalAttack( GameObject aSender,bool bPress )
        {
            // Acts on press-down only, and the release event is ignored.
            if ( !bPress ) return;
            if ( null == m_iUiLogic || null == m_iUiLogic.SelfSprite )
                return;

            // Pressing attack consumes the hint effect, which frees the m_aEffect slot for the
            // next hint.
            if( m_aEffect != null )
            {
                if( m_aEffect.trsRoot != null )
                {
                    ResourceManager.Instance.ReleasePooled( ResourceManager.E_ResourceTag.Effect_UI, m_aEffect.trsRoot );
                    ResourceManager.Instance.ReleaseResource( m_aEffect.strPath );
                }
                m_aEffect = null;
            }

            if( null != m_aNormalAttack )
            {
                // The normal attack passes its own click effect id. Job, treasure and saintbeast
                // buttons use the default id.
                m_aNormalAttack.PlayOnClickSkillEffect( 91101017 );
            }

            // Index 0 requests the normal attack. Job skills pass their skill id instead.
            m_iUiLogic.UseSkill( 0 );
        }

        private void UseJobSkill( GameObject aSender, bool bPress)
        {
            if ( !bPress ) return;
            if ( null == m_iUiLogic || null == m_iUiLogic.SelfSprite ) return;

            // The pressed button is matched to its slot by reference. Unassigned slots ignore the
            // press.
            for( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
            {
                if( m_ltSkillItemInfo[ i ].aBtn.gameObject == aSender )
                {
                    if( null == m_ltSkillItemInfo[i].m_aSkillBase ) return;
                    m_ltSkillItemInfo[ i ].PlayOnClickSkillEffect();
                    m_iUiLogic.UseSkill( m_ltSkillItemInfo[ i ].m_aSkillBase.nID );
                    break;
                }
            }
        }

        //按钮效果
        public void StartNewSkillAnimator(message.SkillUpdateInfo skillInfo, message.SkillPositionInfo newSkillPositionInfo)
        {
            //对象池初始化
            if( null == m_uiNewSkillAnimatorPanelList )
            {
                m_uiNewSkillAnimatorPanelList = new List<UiNewSkillAnimatorPanel>();
            }
            if( null != newSkillPositionInfo)
            {
                // The panel is spawned before the slot index is checked, so an out-of-range
                // position creates the panel and then removes it again.
                GameObject aPanelRootObj = m_iUiLogic.AddPanelWithPathAndLoacalData( "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewSkillWindow/NewSkillWindow_tuowei.prefab",m_aNewMainSkillHookObj.transform );
                if( null == aPanelRootObj ) return;
                // The server sends slot positions starting at 10001, so subtracting gives a
                // zero-based index into the animator list. Example: 10003 gives slot 2.
                int newskillbutton = newSkillPositionInfo.position - 10001;//跟服务器要位置信息

                UiNewSkillAnimatorPanel iPanelObject = aPanelRootObj.GetComponent<UiNewSkillAnimatorPanel>();
                if( null != iPanelObject)
                {
                    // An index outside the animator list or a missing entry skips the animation.
                    // The spawned panel is then removed.
                    if( null != m_aNewMainSkillAnimatorList && newskillbutton >= 0 && m_aNewMainSkillAnimatorList.Count > newskillbutton && null != m_aNewMainSkillAnimatorList[ newskillbutton ] )
                    {
                        //开始播放新技能动画
                        iPanelObject.Init( m_aNewMainSkillAnimatorList[ newskillbutton ].transform.position, skillInfo, newSkillPositionInfo, RemoveNewSkillAnimatorPanel );
                        iPanelObject.StartNewSkillAnimator();
                        m_uiNewSkillAnimatorPanelList.Add( iPanelObject );
                    }
                    else
                    {
                        m_iUiLogic.RemovePanel( aPanelRootObj );
                    }
                }
                else
                {
                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_NewSkillWindow/NewSkillWindow_tuowei.prefabCan't Find <UiNewSkillAnimatorPanel> Script");
                    m_iUiLogic.RemovePanel(aPanelRootObj);
                    return;
                }
            }
            else if ( null != m_iUiLogic && null != skillInfo )
            {
                // If there is no position, the fly-in animation is skipped and the skill window
                // opens immediately. Pending timers keyed on this skillInfo are stopped first.
                TimeCallBack.StopAllSelf( skillInfo );
                m_iUiLogic.OpenNewSkill(skillInfo, newSkillPositionInfo);
            }
        }
        //按钮效果动画播放结束
        private void RemoveNewSkillAnimatorPanel(message.SkillUpdateInfo skillBase, message.SkillPositionInfo skillPositionInfo)
        {
            // Panels are removed in FIFO order, assuming animations finish in the order they
            // started.
            if( null != m_uiNewSkillAnimatorPanelList && m_uiNewSkillAnimatorPanelList.Count > 0 && null != m_uiNewSkillAnimatorPanelList[ 0 ] )
            {
                // The panel is released, then its object is removed, then the list entry is
                // dropped.
                m_uiNewSkillAnimatorPanelList[ 0 ].Release();
                m_iUiLogic.RemovePanel( m_uiNewSkillAnimatorPanelList[ 0 ].gameObject );
                m_uiNewSkillAnimatorPanelList[ 0 ] = null;
                m_uiNewSkillAnimatorPanelList.RemoveAt( 0 );
            }
            
            // Indexing below assumes the slot index from position is within both lists. The guard
            // only checks that there are more than three skill items.
            if( null != m_ltSkillItemInfo && m_ltSkillItemInfo.Count > 3 )
            {
                int newSkillbutton = skillPositionInfo.position - 10001 ;
                if( null != m_ltSkillItemInfo[ newSkillbutton ] )
                {
                    // Deactivating and then reactivating restarts the slot's highlight animation
                    // from its first frame.
                    m_aNewMainSkillAnimatorList[ newSkillbutton ].SetActive( false );
                    m_aNewMainSkillAnimatorList[ newSkillbutton ].SetActive( true );
                }
                // Both messages are packed in order, skill info at index 0 and position at index
                // 1, and DelegateSkillOpen reads them back in that order.
                List<object> ltTemp = new List<object>();
                ltTemp.Add( skillBase );
                ltTemp.Add( skillPositionInfo );
                // The open-skill call is delayed by 0.5 s so the slot highlight plays before the
                // new-skill window opens. The list carries both messages because the callback
                // takes one object.
                TimeCallBack.BeginForNormalCallBack( ltTemp, 0.5f, new TimeCallBack.DelegateNormalCallBack( DelegateSkillOpen ) );
            }
        }

        /// <summary>
        /// Delayed callback from RemoveNewSkillAnimatorPanel. It casts indexes 0 and 1 back with
        /// "as", so a wrong type becomes null and the open is skipped.
        /// </summary>
        private void DelegateSkillOpen(object obj)
        {
            List<object> ltTemp = obj as List<object>;
            if( null != m_aNewMainSkillAnimatorList )
            {
                for( int i = 0; i < m_aNewMainSkillAnimatorList.Count; i++ )
                {
                    // All slot highlights are turned off before the new-skill window opens.
                    m_aNewMainSkillAnimatorList[ i ].SetActive( false );
                }
            }
            message.SkillUpdateInfo skillBase = ltTemp[ 0 ] as message.SkillUpdateInfo;
            message.SkillPositionInfo skillPositionInfo = ltTemp[ 1 ] as message.SkillPositionInfo;

            if ( null != m_iUiLogic && null != skillBase )
            {
                TimeCallBack.StopAllSelf( skillBase );
                m_iUiLogic.OpenNewSkill( skillBase, skillPositionInfo );
            }
        }

        /// <summary>
        /// Linear search for the first slot whose nSkillID matches, skipping null slots.
        /// </summary>
        private int GetSkillIndexInList(int SkillId)
        {
            if ( m_ltSkillItemInfo == null )
            {
                // Returns 0 both for the first slot and for "not found", so callers cannot tell
                // them apart.
                return 0;
            }
            for ( int i = 0; i < m_ltSkillItemInfo.Count; i++ )
            {
                CSkillItemInfo aInfo = m_ltSkillItemInfo[ i ];
                if ( aInfo == null )
                {
                    continue;
                }
                if ( aInfo.nSkillID == SkillId )
                {
                    return i;
                }
            }
            return 0;
        }

        public bool bSceneTweenState
        {
            get
            {
                // True only when no hide reason is active.
                return m_bSceneTweenState == 0;
            }
        }

        private void ShowOrHideByOperaBtnLogic( UiMainSkillLogic.ShowOrHideLogicType type, bool key )
        {
            // DIALOG_ING never changes the hidden-reason mask, so dialog events cannot show or
            // hide this panel.
            if( type == UiMainSkillLogic.ShowOrHideLogicType.DIALOG_ING ) return;
            // The enum value is used directly as the bit position in the hide mask.
            SetShowOrHideState( (int)type, key );
            // Buff effects and the auto-fight effect follow the same "all bits clear" rule as the
            // panel tween, so they are never left visible over a hidden panel.
            SetSkillBuffEffectThis( m_bSceneTweenState == 0 );
            // The tween is shown when the mask is clear and hidden otherwise.
            SetHideSceneTween( m_bSceneTweenState == 0 );
        }

        /// <summary>
        /// C# masks an int shift count to its low five bits, so only type values 0 to 30 map to
        /// distinct non-sign bits. A value of 32 would alias bit 0.
        /// </summary>
        private void SetShowOrHideState( int _index , bool key )
        {
            if( key )
            {
                // Bit N of m_bSceneTweenState marks "hidden by reason N", where N is the
                // ShowOrHideLogicType value. Showing (key true) clears only that bit and hiding
                // sets it. The panel counts as visible only when every bit is clear. Example: hide
                // by reasons 1 and 3 gives 0b1010; showing reason 1 leaves 0b1000, so the panel
                // stays hidden until reason 3 also shows.
                m_bSceneTweenState = ~( 1 << _index ) & m_bSceneTweenState;
            }
            else
            {
                m_bSceneTweenState = ( 1 << _index ) | m_bSceneTweenState;
            }
        }

        /// <summary>
        /// The arguments are ignored. The state is read fresh from the module's AutoStateModel.
        /// </summary>
        private void SetupAutoState(params object[] pars)
        {
            if( m_objAutoFightButton != null )
            {
                // The button is shown first, and then the Disable state may hide it again.
                m_objAutoFightButton.SetActive( true );
            }
            AutoStateModel model = m_iUiLogic.MoudlePlay.AutoState;
            // Auto and Paralyze differ only in icon, and both sync effects to the model's on/off
            // state. Disable hides the button. Any other type leaves the button shown and the
            // effects unchanged.
            switch( model.CurType )
            {
                case AutoStateModel.AutoStateType.Auto:
                    SetIcon( m_spriteAuto, 91203655 );
                    SetSkillBuffEffectThis( model.State );    //同步打开按钮特效
                    break;
                case AutoStateModel.AutoStateType.Paralyze:
                    SetIcon( m_spriteAuto, 91203656 );
                    SetSkillBuffEffectThis( model.State );    //同步打开按钮特效
                    break;
                case AutoStateModel.AutoStateType.Disable:
                    if( null != m_objAutoFightButton )
                        m_objAutoFightButton.SetActive( false );
                    break;
            }
        }

        public void InitTreasureSkill()
        {
            // The treasure CD overlay starts hidden by scale, and the CD time label is turned off.
            if( null != m_iTreasureSkillInfo && null != m_iTreasureSkillInfo.iBaseInfo && null != m_iTreasureSkillInfo.iBaseInfo.aCDIcon )
            {
                m_iTreasureSkillInfo.iBaseInfo.aCDIcon.gameObject.transform.localScale = Vector3.zero;
                m_iTreasureSkillInfo.iBaseInfo.aCDTime.gameObject.SetActive( false );
            }

            // The treasure currently equipped on the server side sets up the button.
            UpdateTreasureSkill(m_iUiLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID );
        }

        /// <summary>
        /// Press-down only. A skill that is missing or cooling ignores the press silently, with no
        /// notice.
        /// </summary>
        private void UseTreasureSkill( GameObject go , bool state )
        {
            if ( !state ) return;
            if ( null == m_iUiLogic || null == m_iUiLogic.SelfSprite ) return;

            if( null != m_iTreasureSkillInfo && null != m_iTreasureSkillInfo.iBaseInfo )
            {
                CSkillBase iSkillBase = m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.GetSkill(m_iTreasureSkillInfo.iBaseInfo.nSkillID);
                if( null != iSkillBase && !iSkillBase.IsCooling() )
                {
                    // Energy is checked locally before sending. Too little energy shows a notice
                    // and sends nothing.
                    if( m_iTreasureSkillInfo.EnergeNeed > m_iTreasureSkillInfo.EnergeCur )
                    {
                        CGameMaster.Instance.UICommonNotice.ShowNotice( CTools.GetTextByStrID( 90012606 ), 0 );
                        return;
                    }
                    m_iTreasureSkillInfo.iBaseInfo.PlayOnClickSkillEffect();
                    m_iUiLogic.UseSkill( m_iTreasureSkillInfo.iBaseInfo.nSkillID );
                    //本地存储指令cd信息，用于客户端定时器 12_15
                    long endTime = CGameMaster.Instance.CurServerTimeMS + iSkillBase.CD;
                    LocalSettingHelper.SetString( STR_KEY_TREASURE_END_TIME, endTime.ToString() );
                    LocalSettingHelper.SetInt( STR_KEY_LAST_TREASURE_CD, iSkillBase.CD );
                }
            }
        }

        /// <summary>
        /// Called from Init and from the treasure-use result event with the equipped treasure id.
        /// It either hides the button or binds it to that treasure's skill, energy property, icon,
        /// lock and restored cooldown.
        /// </summary>
        private void UpdateTreasureSkill(int nTreasureId)
        {
            if( null == m_iTreasureSkillInfo ) { BLog.E( "there is no Treasure skill serialize info!!!" ); return; }
            if( null == m_iTreasureSkillInfo.iBaseInfo ) { BLog.E( "no treasure skill serialize info!!!" ); return; }

            int nCurUseTreasureId = nTreasureId;

            RENLABEX.Data.NationalTreasureData iCurNationalTreasureData = m_iUiLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(nCurUseTreasureId);
            // An unknown treasure or one with no skill hides the button.
            if( null == iCurNationalTreasureData || iCurNationalTreasureData.nSkillID <= 0 )
            {
                if( m_iTreasureSkillInfo.iBaseInfo.aBtn != null )
                {
                    m_iTreasureSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( false );
                }
            }
            else
            {
                CSkillBase skill = m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.GetSkill( iCurNationalTreasureData.nSkillID );
                // If the skill is not in the role's skill info, the method returns and the button
                // keeps its previous state.
                if( null == skill || null == skill.DatSkill ) return;
                // Type 1 skills are passive; they never get a button.
                if( skill.DatSkill.type == 1 )//被动技能
                {
                    if( m_iTreasureSkillInfo.iBaseInfo.aBtn != null )
                    {
                        m_iTreasureSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( false );
                    }
                    return;
                }

                // An active treasure skill must name the fight property that holds its energy.
                // Without one the button is hidden.
                if( 0 >= skill.DatSkill.specialPropertyId )
                {
                    BLog.E( "skill template is null or specialPropertyId is zero, with skill id: " + iCurNationalTreasureData.nSkillID );
                    if( m_iTreasureSkillInfo.iBaseInfo.aBtn != null )
                    {
                        m_iTreasureSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( false );
                    }
                    return;
                }

                // NeedPropertyId is the fight property that holds the energy, and the energy
                // listener below subscribes by this id.
                m_iTreasureSkillInfo.NeedPropertyId = skill.DatSkill.specialPropertyId;
                if( null != m_iUiLogic.SelfSprite )
                {
                    message.Treasure iTreasureInfo = m_iUiLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID( nCurUseTreasureId );
                    if( null != iTreasureInfo )
                    {
                        // Server grade is offset by one to form the level passed to the skill
                        // environment.
                        m_iUiLogic.SelfSprite.MechSkill.SetSkillEnv( iCurNationalTreasureData.nSkillID, iTreasureInfo.grade + 1, skill );
                        // Energy needed is evaluated with the skill's level environment, so
                        // SetSkillEnv must run first or the cost would use the previous grade.
                        m_iTreasureSkillInfo.EnergeNeed = skill.DatSkill.consumevalue.ToFloat( 0, m_iUiLogic.SelfSprite.MechSkill.GetSkillExpEnv( iCurNationalTreasureData.nSkillID ) );
                    }

                    // Delete then add keeps exactly one subscription when the treasure is updated
                    // repeatedly.
                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB( (CPropertyFightMechanism.TPropertyType)m_iTreasureSkillInfo.NeedPropertyId, OnListenSoulEnergeChange );
                    m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB( (CPropertyFightMechanism.TPropertyType)m_iTreasureSkillInfo.NeedPropertyId, OnListenSoulEnergeChange );
                    m_iTreasureSkillInfo.UpdateSoulEnerge( m_iUiLogic.MoudlePlay.World.Self.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)m_iTreasureSkillInfo.NeedPropertyId]);
                }

                // The skill id is stored only after all checks pass, so OnListenSoulEnergeChange
                // ignores energy changes until a valid treasure is bound.
                m_iTreasureSkillInfo.iBaseInfo.nSkillID = iCurNationalTreasureData.nSkillID;

                if( m_iTreasureSkillInfo.iBaseInfo.aBtn != null )
                {
                    m_iTreasureSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( true );
                    // Treasure uses fire on press, and onClick is cleared so that a click cannot
                    // also fire.
                    UIEventListener ctrlListener = UIEventListener.Get( m_iTreasureSkillInfo.iBaseInfo.aBtn.gameObject );
                    ctrlListener.onClick = null;
                    ctrlListener.onPress = UseTreasureSkill;
                }

                if( m_iTreasureSkillInfo.iBaseInfo.aIcon != null )
                {
                    if( !m_iTreasureSkillInfo.iBaseInfo.aIcon.gameObject.activeSelf )
                        m_iTreasureSkillInfo.iBaseInfo.aIcon.gameObject.SetActive( true );

                    SetIcon( m_iTreasureSkillInfo.iBaseInfo.aIcon, iCurNationalTreasureData.nSkillIcon );
                    m_iTreasureSkillInfo.iBaseInfo.SetupLock( m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.GetSkill( iCurNationalTreasureData.nSkillID ) );

                    //'服务器同步CD时间' 补CD部分时间 12_15
                    long outTime = 0;
                    // A missing key gives "0" and an unparsable value leaves 0. Both make iTime
                    // positive below and so give no restored cooldown.
                    long.TryParse( LocalSettingHelper.GetString( STR_KEY_TREASURE_END_TIME, "0" ), out outTime );
                    // Remaining local cooldown in milliseconds. The end time was saved when the
                    // skill was used. If that end time has already passed, iTime becomes 0 (no
                    // extra CD). Otherwise it becomes the positive time left. Example: end 10000,
                    // now 7000, so 7000 - 10000 = -3000, flipped to 3000 ms left.
                    long iTime = CGameMaster.Instance.CurServerTimeMS - outTime;
                    // If no CD was stored yet, 1 is the default. That keeps a nonzero total for
                    // SetCDPart even on first use.
                    int iLastCD = LocalSettingHelper.GetInt( STR_KEY_LAST_TREASURE_CD, 1 );//获取上次CD时间
                    if( 0 < iTime )
                        iTime = 0;
                    else
                        iTime = -iTime;
                    // A remaining time at or above the configured error margin is treated as
                    // invalid and dropped to 0, so a stale or shifted stored end time cannot lock
                    // the skill for a long CD.
                    if( iTime >= NationalTreasureConfigData.Get().nColddownError )
                        iTime = 0;
                    skill.SetCDPart( (int)iTime, iLastCD );
                }
            }
        }

        /// <summary>
        /// The old value is ignored. Updates are dropped until a treasure skill id has been set.
        /// </summary>
        private void OnListenSoulEnergeChange( float fOld , float fNew )
        {
            if( null == m_iTreasureSkillInfo || null == m_iTreasureSkillInfo.iBaseInfo || m_iTreasureSkillInfo.iBaseInfo.nSkillID <= 0 )
                return;

            m_iTreasureSkillInfo.UpdateSoulEnerge( fNew );
        }

        public void InitSaintbeastSkill()
        {
            if( null != m_iSaintbeastSkillInfo && null != m_iSaintbeastSkillInfo.iBaseInfo && null != m_iSaintbeastSkillInfo.iBaseInfo.aCDIcon )
            {
                m_iSaintbeastSkillInfo.iBaseInfo.aCDIcon.gameObject.transform.localScale = Vector3.zero;
                m_iSaintbeastSkillInfo.iBaseInfo.aCDTime.gameObject.SetActive( false );
            }

            // The saintbeast currently in use sets up the button, as with the treasure.
            UpdateSaintbeastSkill( m_iUiLogic.MoudlePlay.LogicSaintbeast.UseSaintbeastID );
        }

        private void UseSaintbeastSkill( GameObject go , bool state )
        {
            if ( !state ) return;
            if( null == m_iUiLogic || null == m_iUiLogic.SelfSprite ) return;

            if( null != m_iSaintbeastSkillInfo && null != m_iSaintbeastSkillInfo.iBaseInfo )
            {
                CSkillBase iSkillBase = m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.GetSkill(m_iSaintbeastSkillInfo.iBaseInfo.nSkillID);
                if( null != iSkillBase && !iSkillBase.IsCooling() )
                {
                    // Too few items shows a notice naming the item, only if the item is in the
                    // table. The use is then blocked either way.
                    if( m_iSaintbeastSkillInfo.NeedGoodsNum > m_iSaintbeastSkillInfo.HasGoodsNum )
                    {
                        ItemBaseData iItemBaseData = null;
                        if( AData<ItemBaseData>.Dict.TryGetValue( m_iSaintbeastSkillInfo.UseSkillNeedGoodsId, out iItemBaseData ) )
                        {
                            CGameMaster.Instance.UICommonNotice.ShowNotice( CTools.GetTextByStrID( 90176226, iItemBaseData.name ), 0 );
                        }
                        return;
                    }
                    m_iSaintbeastSkillInfo.iBaseInfo.PlayOnClickSkillEffect();
                    m_iUiLogic.UseSkill( m_iSaintbeastSkillInfo.iBaseInfo.nSkillID );
                    //本地存储指令cd信息，用于客户端定时器 12_15
                    long endTime = CGameMaster.Instance.CurServerTimeMS + iSkillBase.CD;
                    LocalSettingHelper.SetString( STR_KEY_SAINTBEAST_END_TIME, endTime.ToString() );
                    LocalSettingHelper.SetInt( STR_KEY_LAST_SAINTBEAST_CD, iSkillBase.CD );
                }
            }
        }

        private void UpdateSaintbeastSkill( int nSaintbeastId )
        {
            if( null == m_iSaintbeastSkillInfo ) { BLog.E( "there is no Saintbeast skill serialize info!!!" ); return; }
            if( null == m_iSaintbeastSkillInfo.iBaseInfo ) { BLog.E( "no treasure skill Saintbeast info!!!" ); return; }

            int nCurUseSaintbeastId = nSaintbeastId;

            // A missing beast or a skill id of 0 or below hides the button.
            CSaintbeastInfo iCurSaintBeastInfo = m_iUiLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList.Find(p => { return p.SaintbeastId == nCurUseSaintbeastId; } );
            if( null == iCurSaintBeastInfo || iCurSaintBeastInfo.SkillId <= 0 )
            {
                if( m_iSaintbeastSkillInfo.iBaseInfo.aBtn != null )
                {
                    m_iSaintbeastSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( false );
                }
            }
            else
            {
                CSkillBase skill = m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.GetSkill( iCurSaintBeastInfo.SkillId );
                if( null == skill || null == skill.DatSkill ) return;
                if( skill.DatSkill.type == 1 )//被动技能
                {
                    if( m_iSaintbeastSkillInfo.iBaseInfo.aBtn != null )
                    {
                        m_iSaintbeastSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( false );
                    }
                    return;
                }

                // consumevalue is read as "itemId:count". Example: "123:2" needs two of item 123.
                // Fewer than two parts leave both at 0, and an item id of 0 or below hides the
                // button below.
                string[] ltTemp = skill.DatSkill.consumevalue.value.Split( ":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries );
                IdAndIntValue consumeGoods = new IdAndIntValue();
                if( null != ltTemp && 2 <= ltTemp.Length )
                {
                    // A failed parse leaves 0. Example: "abc:2" gives item id 0, which is logged
                    // and hides the button.
                    int.TryParse( ltTemp[ 0 ], out consumeGoods.nID );
                    int.TryParse( ltTemp[ 1 ], out consumeGoods.nValue );
                }
                if( 0 >= consumeGoods.nID )
                {
                    BLog.E( "Skill consumption configuration error, with skill id: " + iCurSaintBeastInfo.SkillId );
                    if( m_iSaintbeastSkillInfo.iBaseInfo.aBtn != null )
                    {
                        m_iSaintbeastSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( false );
                    }
                    return;
                }

                if( null != m_iUiLogic.SelfSprite )
                {
                    m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= m_iSaintbeastSkillInfo.UpdateHasGoodsNum;
                    m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += m_iSaintbeastSkillInfo.UpdateHasGoodsNum;
                    // The item id and needed count are set before UpdateHasGoodsNum, because that
                    // method counts the item by UseSkillNeedGoodsId.
                    m_iSaintbeastSkillInfo.UseSkillNeedGoodsId = consumeGoods.nID;
                    m_iSaintbeastSkillInfo.NeedGoodsNum = consumeGoods.nValue;
                    m_iSaintbeastSkillInfo.UpdateHasGoodsNum( null, E_BagUpdateType.BUT_AddItem );
                }

                m_iSaintbeastSkillInfo.iBaseInfo.nSkillID = iCurSaintBeastInfo.SkillId;

                if( m_iSaintbeastSkillInfo.iBaseInfo.aBtn != null )
                {
                    m_iSaintbeastSkillInfo.iBaseInfo.aBtn.gameObject.SetActive( true );
                    UIEventListener ctrlListener = UIEventListener.Get( m_iSaintbeastSkillInfo.iBaseInfo.aBtn.gameObject );
                    ctrlListener.onClick = null;
                    // Press-driven like the other skill buttons, with onClick cleared.
                    ctrlListener.onPress = UseSaintbeastSkill;
                }

                if( m_iSaintbeastSkillInfo.iBaseInfo.aIcon != null )
                {
                    if( !m_iSaintbeastSkillInfo.iBaseInfo.aIcon.gameObject.activeSelf )
                        m_iSaintbeastSkillInfo.iBaseInfo.aIcon.gameObject.SetActive( true );

                    SetIcon( m_iSaintbeastSkillInfo.iBaseInfo.aIcon, iCurSaintBeastInfo.SkillIconId );
                    m_iSaintbeastSkillInfo.iBaseInfo.SetupLock( m_iUiLogic.MoudlePlay.RoleInfo.SkillInfo.GetSkill( iCurSaintBeastInfo.SkillId ) );

                    //'服务器同步CD时间' 补CD部分时间 12_15
                    long outTime = 0;
                    long.TryParse( LocalSettingHelper.GetString( STR_KEY_SAINTBEAST_END_TIME, "0" ), out outTime );
                    // Same remaining-CD arithmetic as the treasure skill: it is 0 when the stored
                    // end time is past, and otherwise end minus now in milliseconds.
                    long iTime = CGameMaster.Instance.CurServerTimeMS - outTime;
                    int iLastCD = LocalSettingHelper.GetInt( STR_KEY_LAST_SAINTBEAST_CD, 1 );//获取上次CD时间
                    if( 0 < iTime )
                        iTime = 0;
                    else
                        iTime = -iTime;
                    // The saintbeast uses its own per-beast error margin instead of the treasure
                    // config.
                    if( iTime >= iCurSaintBeastInfo.SaintbeastData.nColddownError )
                        iTime = 0;
                    skill.SetCDPart( (int)iTime, iLastCD );
                }
            }
        }

        /// <summary>
        /// Per-button widgets filled in the inspector, plus runtime cooldown and effect state. Job
        /// slots, the normal attack and the treasure and saintbeast wrappers all use it.
        /// </summary>
        [System.Serializable]
        public class CSkillItemInfo
        {
            [HideInInspector]
            public int nSkillID;
            public UIButton aBtn;       //底版
            public RenlabexUISprite aIcon;		//小图
            public UILabel aCDTime;		//时间
            public UISprite aCDIcon; 	//CD 填充图片
            public UISprite aDisableIcon;	//不能使用图片

            public GameObject objLockRoot;	//未开启

            /// <summary>
            /// The skill shown in this slot, set only by SetupLock. Null means an empty slot, and
            /// Update then does nothing.
            /// </summary>
            public CSkillBase m_aSkillBase = null;
            /// <summary>
            /// Tracks whether the overlay is currently in its cooldown display. It is set and
            /// cleared only by Update.
            /// </summary>
            private bool m_bCd = false;

            /// <summary>
            /// Pooled effect instances, each loaded once and later replayed by toggling active.
            /// </summary>
            private GameObject ClickSkillEffect;
            private GameObject SkillCDOverEffect;
            /// <summary>
            /// Default click effect id. PlayOnClickSkillEffect overwrites it with the id it
            /// receives.
            /// </summary>
            private int OnClickSkillEffectID = 91101018;
            /// <summary>
            /// True until the matching effect load has been requested, after which no further load
            /// is made for this item.
            /// </summary>
            private bool ClickSkillEffectKey = true;
            private bool SkillCDOverEffectKey = true;

            /// <summary>
            /// Stores the skill, then applies its open state to the button, lock marker and icon
            /// gray. A null skill only clears the stored skill.
            /// </summary>
            public void SetupLock( CSkillBase aSkillBase )
            {
                m_aSkillBase = aSkillBase;

                // A null skill returns here, after m_aSkillBase is cleared. Button visibility for
                // empty slots is handled by the caller.
                if ( null == m_aSkillBase ) 
                    return;

                if( null == aSkillBase )
                {
                    if ( aBtn != null )
                    {
                        aBtn.gameObject.SetActive( false );
                    }
                    return;
                }
                if( aBtn != null )
                {
                    // Unopened skills get a disabled, hidden button, a lock marker and a grayed
                    // icon.
                    aBtn.isEnabled = aSkillBase.BeOpen;
                    // An unopened skill's button is both disabled and deactivated, so it cannot be
                    // pressed.
                    aBtn.gameObject.SetActive( aSkillBase.BeOpen );
                }
                if( objLockRoot != null )
                {
                    objLockRoot.SetActive( !aSkillBase.BeOpen );
                }
                if( aIcon != null )
                {
                    aIcon.gray = !aSkillBase.BeOpen;
                }
            }

            /// <summary>
            /// Called each fixed step by the owner. It compares the skill's finish time with now,
            /// updating the fill during cooldown and firing the CD-over effect once when it ends.
            /// </summary>
            public void Update()
            {
                if( null == m_aSkillBase || aCDIcon == null )
                    return;

                // TickCount and CDFinishTime share a time base. Remaining over total gives the
                // fill. Example: 2000 left of 8000 gives fillAmount 0.25.
                int iTime = CTools.TickCount();
                float fTimeLength = m_aSkillBase.CDFinishTime - iTime;
                if( fTimeLength > 0 )
                {
                    // m_bCd makes the CD overlay scale-up and the CD-over effect fire once per
                    // transition, not every frame.
                    if( !m_bCd )
                    {
                        if( aIcon != null )
                        {
                            // The overlay is matched to the icon's scale so it covers the icon
                            // exactly. Zero scale hides it without deactivating it.
                            aCDIcon.gameObject.transform.localScale = aIcon.transform.localScale;
                        }
                        else
                        {
                            aCDIcon.gameObject.transform.localScale = Vector3.one;
                        }
                        m_bCd = true;
                    }
                    float fPercent = fTimeLength / m_aSkillBase.CDNeedTime;
                    aCDIcon.fillAmount = fPercent;
                }
                else
                {
                    if( m_bCd == true )
                    {
                        // End of cooldown: the overlay is hidden by zero scale and the finish
                        // effect plays once.
                        aCDIcon.gameObject.transform.localScale = Vector3.zero;
                        m_bCd = false;
                        PlaySkillCDOverEffect();
                    }
                }
            }

            /// <summary>
            /// Reports the state as of the last Update, not the live skill time.
            /// </summary>
            public bool IsCD()
            {
                return m_bCd;
            }

            public void PlayOnClickSkillEffect( int id = 91101018 )
            {
                // Click effects are suppressed while cooling. Otherwise pressing a cooling button
                // would still flash.
                if( !m_bCd )
                {
                    if( ClickSkillEffect != null )
                    {
                        // Deactivating then reactivating restarts the effect's particles and
                        // animation.
                        ClickSkillEffect.SetActive( false );
                        ClickSkillEffect.SetActive( true );
                    }
                    // The id is stored, but AddClickSkillEffect loads only on its first successful
                    // request, so a different id passed later does not load a new effect.
                    OnClickSkillEffectID = id;
                    AddClickSkillEffect();
                }
            }

            private void AddClickSkillEffect()
            {
                // If the id is not in the SourceData table, the key stays true and a later click
                // tries again.
                if( ClickSkillEffectKey && AData<SourceData>.Dict.ContainsKey( OnClickSkillEffectID ) )
                {
                    ResourceManager.DelegateResourceLoaded callBack = delegate( string strResourcePath, UnityEngine.Object objResource )
                    {
                        if( objResource != null )
                        {
                            Transform trsEffect = ResourceManager.Instance.GetPooled( strResourcePath, ResourceManager.E_ResourceTag.Effect_UI, Vector3.zero, Quaternion.identity, aBtn.transform );
                            if( trsEffect != null )
                            {
                                ClickSkillEffect = trsEffect.gameObject;
                                // The parent, scale and position are set again after GetPooled so
                                // a reused instance sits centred on this button, and the active
                                // toggle starts it playing.
                                ClickSkillEffect.transform.parent = aBtn.transform;
                                ClickSkillEffect.transform.localScale = Vector3.one;
                                ClickSkillEffect.transform.localPosition = Vector3.zero;
                                ClickSkillEffect.SetActive( false );
                                ClickSkillEffect.SetActive( true );
                            }
                        }
                    };
                    // The flag is cleared before loading, so the effect instance is requested only
                    // once per item. Later clicks replay the cached object by toggling it.
                    ClickSkillEffectKey = false;
                    ResourceManager.Instance.LoadResource( AData<SourceData>.Dict[OnClickSkillEffectID].SourcePath, ResourceManager.E_ResourcePersistType.Persistent, callBack, null, false, ResourceManager.E_LoadPRI.NORMAL, false );
                }
            }

            public void PlaySkillCDOverEffect()
            {
                // The cached instance is replayed first, and the load below only happens on the
                // first call.
                if( SkillCDOverEffect != null )
                {
                    SkillCDOverEffect.SetActive( false );
                    SkillCDOverEffect.SetActive( true );
                }

                AddSkillCDEffect();
            }

            private void AddSkillCDEffect()
            {
                // This finish effect always uses the same fixed id, unlike the click effect.
                if( SkillCDOverEffectKey && AData<SourceData>.Dict.ContainsKey( 91101019 ) )
                {
                    ResourceManager.DelegateResourceLoaded callBack = delegate(string strResourcePath, UnityEngine.Object objResource)
                    {
                        if ( objResource != null )
                        {
                            Transform trsEffect = ResourceManager.Instance.GetPooled( strResourcePath, ResourceManager.E_ResourceTag.Effect_UI, Vector3.zero, Quaternion.identity, aBtn.transform );
                            if ( trsEffect != null )
                            {
                                SkillCDOverEffect = trsEffect.gameObject;
                                SkillCDOverEffect.transform.parent = aBtn.transform;
                                SkillCDOverEffect.transform.localScale = Vector3.one;
                                SkillCDOverEffect.transform.localPosition = Vector3.zero;
                                SkillCDOverEffect.SetActive( false );
                                SkillCDOverEffect.SetActive( true );
                            }
                        }
                    };
                    // One-time load guard, like the click effect.
                    SkillCDOverEffectKey = false;
                    ResourceManager.Instance.LoadResource( AData<SourceData>.Dict[91101019].SourcePath, ResourceManager.E_ResourcePersistType.Persistent, callBack, null, false, ResourceManager.E_LoadPRI.NORMAL, false );
                }
            }
        }

        /// <summary>
        /// Treasure button wrapper: base item widgets plus an energy bar. It tracks current and
        /// needed energy, and which fight property holds the energy.
        /// </summary>
        [System.Serializable]
        public class CSkillTreasureSkillItemInfo
        {
            public CSkillItemInfo iBaseInfo;

            [SerializeField]
            [Tooltip( "能量条SPRITE" )]
            public UISlider sliderEnergeBar;
            [SerializeField]
            [Tooltip( "亮光特效旋转结点" )]
            public Transform transEnergeBarPointRotate;
            [SerializeField]
            [Tooltip( "亮光特效挂点" )]
            public Transform transEngergeBarEffectAttach;

            private float m_fSoulEnerge;
            private float m_fSoulEnergeNeed;
            /// <summary>
            /// -1 until UpdateTreasureSkill sets it. The InitSkill and Release guards act only on
            /// values above 0.
            /// </summary>
            private int m_nNeedPropertyId = -1;

            /// <summary>
            /// Set by UpdateTreasureSkill from the skill's consume value, and compared with
            /// EnergeCur before a use.
            /// </summary>
            public float EnergeNeed
            {
                get { return m_fSoulEnergeNeed; }
                set
                {
                    m_fSoulEnergeNeed = value;
                }
            }

            /// <summary>
            /// Read-only here, and changed only through UpdateSoulEnerge.
            /// </summary>
            public float EnergeCur
            {
                get { return m_fSoulEnerge; }
            }

            public int NeedPropertyId
            {
                get { return m_nNeedPropertyId; }
                set
                {
                    m_nNeedPropertyId = value;
                }
            }

            public void Update()
            {
                if( null != iBaseInfo )
                {
                    iBaseInfo.Update();
                }
            }

            /// <summary>
            /// Stores the latest property value and redraws the bar and light point.
            /// </summary>
            public void UpdateSoulEnerge( float fNew )
            {
                m_fSoulEnerge = fNew;
                RefreshEnergeBar();
            }

            public void Release()
            {
                m_fSoulEnerge = 0;
                m_fSoulEnergeNeed = 0;
                // -1 marks "no property tracked", matching the initial value, so the
                // NeedPropertyId > 0 guards skip subscription.
                m_nNeedPropertyId = -1;
            }

            private void RefreshEnergeBar()
            {
                float fPercent = 0.0f;
                // With no energy or no known requirement the bar is empty. Otherwise the bar is
                // clamped to full. Example: 30 of 50 gives 0.6, and the light point rotates -216
                // degrees.
                if( m_fSoulEnerge > 0.0f && m_fSoulEnergeNeed > 0.0f )
                {
                    fPercent = m_fSoulEnerge / m_fSoulEnergeNeed;
                }
                if( fPercent > 1.0f )
                {
                    fPercent = 1.0f;
                }
                if( null != sliderEnergeBar )//进度条
                {
                    sliderEnergeBar.value = fPercent;
                }

                if( null != transEnergeBarPointRotate )
                {
                    // The light point rotates with the fill, so a full bar is one full turn.
                    transEnergeBarPointRotate.localEulerAngles = new Vector3( 0f , 0f , -fPercent * 360 );
                }
            }
        }

         /// <summary>
         /// Saintbeast button wrapper: base item widgets plus the item a use consumes, how many are
         /// needed and how many are held.
         /// </summary>
         [System.Serializable]
        public class CSkillSaintbeastSkillItemInfo
        {
            public CSkillItemInfo iBaseInfo;

            [SerializeField]
            [Tooltip( "技能消耗道具不足图片" )]
            public UISprite aConsumeLack;

            private int m_nHasGoodsNum;
            private int m_nNeedGoodsNum;
            /// <summary>
            /// -1 until UpdateSaintbeastSkill parses the skill's consume value. Release resets it.
            /// </summary>
            private int m_nUseSkillNeedGoodsId = -1;

            public int HasGoodsNum
            {
                get { return m_nHasGoodsNum; }
            }

            public int NeedGoodsNum
            {
                get { return m_nNeedGoodsNum; }
                set
                {
                    m_nNeedGoodsNum = value;
                }
            }
            public int UseSkillNeedGoodsId
            {
                get { return m_nUseSkillNeedGoodsId; }
                set
                {
                    m_nUseSkillNeedGoodsId = value;
                }
            }

            public void Update()
            {
                if( null != iBaseInfo )
                {
                    iBaseInfo.Update();
                }
            }

            /// <summary>
            /// Both parameters are ignored. The owner calls it with null to refresh, and the bag
            /// event supplies real arguments.
            /// </summary>
            public void UpdateHasGoodsNum( CBagInfo bagInfo, E_BagUpdateType eType )
            {
                // The count includes bound and unbound copies. The lack marker shows while the
                // count is below the requirement.
                m_nHasGoodsNum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind( UseSkillNeedGoodsId, true );

                // The lack marker is shown while the held count is below the needed count.
                // Example: holding 1 of 2 needed shows it.
                CommonDesigner.SetObjectVisable( aConsumeLack, m_nHasGoodsNum < m_nNeedGoodsNum );
            }

            public void Release()
            {
                m_nHasGoodsNum = 0;
                m_nNeedGoodsNum = 0;
                m_nUseSkillNeedGoodsId = -1;
            }
        }

        /// <summary>
        /// One highlight entry per button. m_SkillEffectKey is the template flag, and
        /// m_SkillBuffEffectKey is the remembered visibility that SetSkillBuffEffectThis restores.
        /// </summary>
        public class SkillBuffEffect
        {
            public GameObject m_SkillButton;
            public int m_SkillBuffID;
            public float m_SkillNBuffTime;
            public bool m_SkillEffectKey;
            public GameObject m_SkillBuffEffect;
            public bool m_SkillBuffEffectKey;
            public string m_strPath;
        }

        /// <summary>
        /// A hint effect's resource path and pooled root. trsRoot stays null until the async load
        /// completes, and release code checks it before returning the instance.
        /// </summary>
        private class ResourceInfo
        { 
            public string strPath;
            public Transform trsRoot;
        }
    }
}
