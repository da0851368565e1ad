/*
 * Drives the main in-game HUD: the portrait, HP, energy and shield bars, the two experience bars,
 * buffs, the target-info panel, PK mode switching, menu button tables, gift and red-bag popups,
 * the clock, battery and network indicators, and the layout tweens that hide groups of widgets in
 * special modes. Init casts UiLogic to UiMainWndLogic, subscribes to many logic events and ends by
 * calling OnSelfEnterScene, which does the full per-scene refresh. ShowFinished refreshes
 * experience and layout and starts the repeating clock, battery and network polls. Release
 * unsubscribes, returns pooled and spawned panels, stops timers and sets m_iUiLogic to null, so
 * most handlers, which dereference m_iUiLogic without a check, may only run between Init and
 * Release.
 */
using UnityEngine;
using System.Collections;
using RENLABEX.Game;
using System.Collections.Generic;
using System;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game.Manager;
using RENLABEX.Net;
using ProtoBuf;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Main-window view bound to a UiMainWndLogic. Scene references come from serialized fields,
    /// and every runtime reaction arrives through event handlers registered in Init.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiMainWndDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// The numeric values must equal the integer PkState carried by the player sprite, because
        /// OnClickPopBtn and SetPopPkBtn cast between the two. The declaration order does not
        /// follow the numbers: Compare is 3 and ServerPk is 2.
        /// </summary>
        public enum PkState
        {
            Peace = 0,      //和平
            Compare = 3,    //切磋
            Slaughter = 1,  //屠戮
            ServerPk = 2,   //本服战/全民Pk
        }

        /// <summary>
        /// Chooses which PkRoot serves the PK popup: the root tagged InCrossBattle is used while
        /// LogicCrossBattle.IsInCrossBattle is true, and the OutCrossBattle root is used otherwise.
        /// </summary>
        public enum InCrossBattleState
        {
            InCrossBattle = 0,
            OutCrossBattle = 1,
        }

        /// <summary>
        /// One entry of a PK popup. Clicking m_uiBtn asks for m_pkState, and m_uiHighLightSprite is
        /// lit only while the player's current state equals m_pkState.
        /// </summary>
        [Serializable]
        public class PopPkBtn
        {
            public PkState m_pkState;
            public UIButton m_uiBtn;
            public GameObject m_uiHighLightSprite;
        }

        /// <summary>
        /// One PK popup layout. Its root is shown and hidden as a whole, and all of its buttons
        /// route to OnClickPopBtn.
        /// </summary>
        [Serializable]
        public class PkRoot
        {
            public InCrossBattleState m_State;
            public GameObject m_uiRoot;
            public PopPkBtn[] m_uiPopBtnArr;
        }

        /// <summary>
        /// Wraps one experience bar (blue for normal levels, yellow for peak levels). It writes the
        /// fill and a percent label, and pressing the label opens the experience-plus display.
        /// </summary>
        [Serializable]
        public class UiProgressBarHelper
        {
            [SerializeField]
            public GameObject m_objHost;

            [SerializeField]
            public UIProgressBar m_aProgress;

            [SerializeField]
            public UILabel m_aLabelValue;

            /// <summary>
            /// Label colour restored by SetBuffed(false). It is read from the serialized data, not
            /// captured from the label at runtime.
            /// </summary>
            [SerializeField]
            private Color m_colorDefault;

            private UISprite m_DoubleExpBg;

            private UiMainWndLogic m_aLogic;

            /// <summary>
            /// Must run before the label is pressed. Without it m_aLogic stays null and
            /// OnValuePress returns, so a press does nothing.
            /// </summary>
            public void Init(UiMainWndLogic aLogic)
            {
                m_aLogic = aLogic;
                if (m_aLabelValue != null)
                {
                    UIEventListener.Get(m_aLabelValue.gameObject).onPress = OnValuePress;
                }
            }

            /// <summary>
            /// NGUI press callback: state is true on touch down, which opens the experience-plus
            /// view, and false on release, which closes it, so the view shows only while the label
            /// is held.
            /// </summary>
            void OnValuePress(GameObject go, bool state)
            {
                if (m_aLogic == null)
                {
                    return;
                }

                if (state)
                {
                    m_aLogic.OpenExpPlus();
                }
                else
                {
                    m_aLogic.CloseExpPlus();
                }
            }
            /// <summary>
            /// Write-only property taking a fraction from 0 to 1. The label shows the fraction
            /// truncated to a whole percent, e.g. 0.456 becomes 45.6 and then "45%". Callers clamp
            /// the fraction before setting it.
            /// </summary>
            public float Value
            {
                set
                {
                    if (m_aProgress != null)
                    {
                        m_aProgress.value = value;
                    }
                    if (m_aLabelValue != null)
                    {
                        int tempValue = (int)(value * 100.0f);
                        m_aLabelValue.text = tempValue + "%";
                    }
                }
            }

            /// <summary>
            /// Fill amount for the double-experience background sprite. It does nothing while that
            /// sprite reference is null.
            /// </summary>
            public float DoubleExpValue
            {
                set
                {
                    if (m_DoubleExpBg != null)
                    {
                        m_DoubleExpBg.fillAmount = value;
                    }
                }
            }

            /// <summary>
            /// Toggles the whole bar host. A missing host is ignored, so the bar's visibility then
            /// stays as authored.
            /// </summary>
            public void SetActive(bool bActive)
            {
                if (m_objHost == null)
                {
                    return;
                }
                m_objHost.SetActive(bActive);
            }

            /// <summary>
            /// Buffed bars get a fixed highlight colour on the label and unbuffed bars return to
            /// m_colorDefault. With no label there is nothing to recolour.
            /// </summary>
            public void SetBuffed(bool bBuffed)
            {
                if (bBuffed)
                {
                    if (m_aLabelValue != null)
                    {
                        m_aLabelValue.color = new Color(237.0f / 255.0f, 203.0f / 255.0f, 97.0f / 255.0f, 1.0f);
                    }
                }
                else
                {
                    if (m_aLabelValue != null)
                    {
                        m_aLabelValue.color = m_colorDefault;
                    }
                }
            }
        }

        /// <summary>
        /// Cached in Init. ChangeAim uses it, so ChangeAim before Init would dereference null.
        /// </summary>
        private CLogicInteractionAim m_logicInteractionAim;
        /// <summary>
        /// Typed view of UiLogic. It is set in Init and cleared near the end of Release, and almost
        /// every handler below reads it without a null check.
        /// </summary>
        private UiMainWndLogic m_iUiLogic;
        /// <summary>
        /// Lazily looks up the red-point component on the new-function target object and caches the
        /// first non-null result. It returns null while that object is missing or has no such
        /// component.
        /// </summary>
        public UiCommonRedPointPanel MainMenuRedPointPanel
        {
            get
            {
                if (m_uiRedPointPanel == null && m_aNewMainFunctionTargetObj != null)
                {
                    m_uiRedPointPanel = m_aNewMainFunctionTargetObj.GetComponent<UiCommonRedPointPanel>();
                }
                return m_uiRedPointPanel;
            }
        }
        private UiCommonRedPointPanel m_uiRedPointPanel = null;

        /// <summary>
        /// Same lazy lookup as MainMenuRedPointPanel, but on the backpack button. The result stays
        /// null until the button exists and carries the component.
        /// </summary>
        public UiCommonRedPointPanel BackPackRedPoint
        {
            get
            {
                if (m_aBackpackRedPoint == null && m_uiBackpack != null)
                {
                    m_aBackpackRedPoint = m_uiBackpack.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aBackpackRedPoint;
            }
        }
        private UiCommonRedPointPanel m_aBackpackRedPoint = null;

        /// <summary>
        /// True when the player is in any of the listed modes or worlds, and false when no logic is
        /// bound yet. Init, OnSelfEnterScene, SetPeakLevelNewFunBtn, OnUnionInvadeStateChange and
        /// BattleServerHideObj use it to hide the ladder-related widgets, the function switch and
        /// the peak button.
        /// </summary>
        public bool IsInHideLadderInterfaceWorld
        {
            get
            {
                if (m_iUiLogic == null)
                {
                    return false;
                }
                return m_iUiLogic.MoudlePlay.LogicLadder.IsInLadder ||
                    m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 4 ||
                    m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar||
                    m_iUiLogic.MoudlePlay.bInBattleServer ||
                    m_iUiLogic.MoudlePlay.LogicExpedition.IsInExpedition||
                    m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade ||
                    m_iUiLogic.MoudlePlay.LogicWorldBoss.InWorldBossCombat ||
                    m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.IsInUnionInstance ||
                    m_iUiLogic.MoudlePlay.LogicSoloBoss.IsInSoloBoss ||
                    m_iUiLogic.MoudlePlay.LogicParkour.BIsInParkourMap;
            }
        }
        
        #region Label
        /// <summary>
        /// Seconds OnRefreshGsValue waits after a GS change before the one-second count animation
        /// from the old value to the new one starts.
        /// </summary>
        [SerializeField]
        [Tooltip("主界面刷新战力值等待时间")]
        float LabelGSRefreshWaitTime = 5f;
        #endregion

        #region UIArea

        public UISprite m_aHeadIcon;
        [SerializeField]
        [Tooltip("头像框")]
        public UISprite m_aHeadFrameIcon;
        public UISprite m_aHpBar;

        public UISprite m_aEnergyBar;

        public UILabel m_aLabelHp;

        public UILabel m_aLabelLevel;

        public UISprite m_atitle;
        [Tooltip("巅峰等级的背景")]
        public GameObject m_objPeakLevel;
        public UILabel m_aLabelGS;
        public GameObject m_objAimInfoFather;

        [SerializeField]
        [Header("新公会战内目标信息父节点")]
        public GameObject m_objAimInfoFatherInNewUnionWar;

        public GameObject m_objEnterInstance;

        public GameObject m_objCandle;

        public Transform m_trsEffectRoot;

        /// <summary>
        /// Normal-level experience bar. SetupPeakLevelOrLevelShow shows it only when the current
        /// level type is not PeakLevel.
        /// </summary>
        public UiProgressBarHelper m_aProgressBlue;

        /// <summary>
        /// Peak-level experience bar, shown only in PeakLevel mode. OnRolePeakExpOrLevelUpdate
        /// fills it.
        /// </summary>
        public UiProgressBarHelper m_aProgressYellow;

        public GameObject m_objAutoFightFX;

        public GameObject m_objInRangeNpcList;

        public GameObject m_objQuickVoiceBtn;

        /// <summary>
        /// Parent table for pooled buff icons. OnBuffUpdate repositions it after every add or
        /// remove.
        /// </summary>
        public UITable m_aTableLongTimeBuff;

        public UITable m_aTableShortTimeBuff;

        public GameObject m_aObjBuffList;

        public UISprite m_aSpShieldBar;
        public UITable m_uiTableAttack;

        public GameObject m_aNewInterestBornPosObj;

        /// <summary>
        /// Provides the main-menu red-point component, is the default flight target of the
        /// new-function animation, and is hidden by BattleServerHideObj outside ordinary play.
        /// </summary>
        public GameObject m_aNewMainFunctionTargetObj;

        /// <summary>
        /// Moved far off-screen while the loading screen is open and moved back when loading really
        /// closes (HideGameObjectByZ).
        /// </summary>
        public GameObject m_aNewMainFunctionHookObj;

        /// <summary>
        /// Tweens reversed and then deactivated when the dragon-vein match reaches its ending
        /// animation, and reactivated and played forward otherwise.
        /// </summary>
        [SerializeField]
        [Tooltip("龙脉争夺开启需要隐藏的界面")]
        List<TweenPosition> m_uiltDragonVeinTweenPos = new List<TweenPosition>();
        /// <summary>
        /// EventNpcTalkHideTheTeam reads only the entry at index 3, so this list needs at least
        /// four entries.
        /// </summary>
        [SerializeField]
        [Tooltip("界面隐藏挂点")]
        List<TweenPosition> m_uiltAllVeinTweenPos = new List<TweenPosition>();
        /// <summary>
        /// Objects switched on or off together by LadderHideTheInterface.
        /// </summary>
        [SerializeField]
        [Tooltip("天梯系统时需要隐藏的界面")]
        List<Transform> m_ltLadderHideTheInterface = new List<Transform>();

        /// <summary>
        /// Normal-layout tweens. They are reversed and then deactivated when the player boards a
        /// car as host, and reactivated and played forward when leaving.
        /// </summary>
        [SerializeField]
        List<TweenPosition> m_arrTweenPosition;
        /// <summary>
        /// Car-layout tweens. The list object is also the key for the 0.5 s layout callbacks, so
        /// StopAllSelf on it cancels those callbacks.
        /// </summary>
        [SerializeField]
        List<TweenPosition> m_arrCarTweenPosition;

        [SerializeField]
        GameObject m_uiSelectLeaderBtn;
        /// <summary>
        /// Objects ChangeMapForUiNeedShow sets to one shared visibility.
        /// </summary>
        [SerializeField]
        List<GameObject> m_ltShowForNewPlayerTownUI;

        [SerializeField]
        [Tooltip("上车label")]
        UILabel m_uiMountLabel;
        [SerializeField]
        [Tooltip("下车label")]
        UILabel m_uiMountOffLabel;
        [SerializeField]
        [Tooltip("快捷设置（左下角）")]
        UIButton m_uiButtonMount;

        /// <summary>
        /// First of three button tables. InitMenuFunc and RefreshBtns reposition all three after
        /// buttons change visibility.
        /// </summary>
        [SerializeField]
        [Header("右上方的按钮2个table ")]
        [Tooltip("按钮挂点")]
        UITable m_uiButtontable;


        #endregion
        [SerializeField]
        [Tooltip("按钮挂点")]
        UITable m_uiButtontable1;

        [SerializeField]
        [Tooltip("按钮挂点")]
        UITable m_uiButtontable2;
        [SerializeField]
        [Tooltip("VIP按钮")]
        UIButton m_VIPBt;
        [SerializeField]
        [Tooltip("背包按钮")]
        UIButton m_uiBackpack;

        /// <summary>
        /// Target panel currently in use. It always points at one of the five per-kind caches
        /// below, or is null before the first target is shown.
        /// </summary>
        UiMainWndAimInfoPanel m_aAimInfoPanel;

        /// <summary>
        /// Per-target-kind caches, created on first need by RefreshAimInfo and released in Release.
        /// Each prefab is instantiated once and then reused.
        /// </summary>
        UiMainWndAimInfoPanel m_aAnimNormalPanel;
        UiMainWndAimInfoPanel m_aAnimElitePanel;
        UiMainWndAimInfoPanel m_aAnimBossPanel;
        UiMainWndAimInfoPanel m_aAnimOtherPlayerPanel;
        UiMainWndAimInfoPanel m_aAnimNpcPanel;

        /// <summary>
        /// Server level seal panel. Init hands it UiLogic and the logic's ServerLevelModel.
        /// </summary>
        [SerializeField]
        [Header("服务器卡等级")]
        UiTopServerLevelSealPanel m_uiServerLevelSealPanel;
        /// <summary>
        /// Tips button. HideTipsbuttonActive decides its visibility and a click raises
        /// m_iUiLogic.EventTipsbuttonTween.
        /// </summary>
        [SerializeField]
        [Tooltip("提示退出按钮提示")]
        TweenPosition m_uiTipsbuttonTween;
        /// <summary>
        /// Mirror give-up button. It is shown only while World.MirrorCanAbandon is true and a click
        /// calls GiveUpTaskMirror.
        /// </summary>
        [SerializeField]
        [Header("提示镜像按钮提示")]
        TweenPosition m_uiTipsbuttonMirrorTween;
        /// <summary>
        /// Countdown label driven from Update while a mirror can be abandoned.
        /// </summary>
        [SerializeField]
        [Header("提示镜像时间")]
        UILabel m_uiTipsbuttonMirrorTime;

        /// <summary>
        /// Right-top function buttons. InitMenuFunc gives each one UiLogic, Init and SetData, and
        /// Release releases them.
        /// </summary>
        [SerializeField]
        [Tooltip("主界面右上角的功能按钮")]
        List<UiMainWndFuncButtonPanle> m_BtnMenuList;

        /// <summary>
        /// Interaction tweens that move opposite to the function buttons. HideTipsbutton plays them
        /// forward for true and in reverse for false.
        /// </summary>
        [SerializeField]
        [Tooltip("和功能按钮互斥的交互按钮TweenPosition")]
        List<TweenPosition> m_ltFunctiontableInteractionTween;

        GameObject[] m_arrAttacks;

        /// <summary>
        /// Effect loader released and cleared in Release.
        /// </summary>
        EffectLoader topGradeEffectLoader = null;

        #region NewFuncGuide

        /// <summary>
        /// New-function flight targets indexed by effert_pos_id minus one. A missing or null entry
        /// falls back to m_aNewMainFunctionTargetObj.
        /// </summary>
        [Header("功能开启特效飞向的点的列表")]
        public List<GameObject> m_aLtNewMainFunctionTargetObj;
        
        #endregion

        bool m_bIsTalkPlaying = false;

        #region DoubleMainExp
        [SerializeField]
        [Header("双倍经验按钮显示")]
        GameObject m_DoubleBtn;
        [SerializeField]
        [Header("双倍经验显示")]
        GameObject m_DoubleObj;
        [SerializeField]
        [Header("双倍经验值")]
        UILabel m_DoubleExpValue;
        [SerializeField]
        [Header("经验百分比")]
        UILabel m_ExpPercent;
        [SerializeField]
        [Header("双倍经验Icon")]
        UISprite m_DoubleExpIcon;

        [SerializeField]
        [Header("高效按钮")]
        GameObject m_HighBtn;

        [SerializeField]
        [Header("中等按钮")]
        GameObject m_MiddleBtn;

        [SerializeField]
        [Header("低效按钮")]
        GameObject m_LowBtn;

        [SerializeField]
        [Header("双倍按钮")]
        GameObject m_DoubleLabelBtn;

        [SerializeField]
        [Header("显示经验值")]
        UILabel m_ShowExpValue;
        #endregion


        [SerializeField]
        [Tooltip("正常电量")]
        private UISlider m_sliderBattery;

        [SerializeField]
        [Tooltip("正常电量")]
        private RenlabexUISprite m_spriteLowBattery;

        [SerializeField]
        [Tooltip("时间")]
        private UILabel m_labelTime;

        /// <summary>
        /// One sprite per network strength level. ShowNetStatus shows only the sprite whose index
        /// equals CGameMaster.Instance.NetWorkStrength.
        /// </summary>
        [SerializeField]
        [Tooltip("网络信号")]
        private RenlabexUISprite[] m_arrNetStatus;

        [SerializeField]
        [Header("红包挂点")]
        GameObject m_aRedBag;
        [SerializeField]
        [Header("主界面右上角6个功能按钮的显示挂点")]
        GameObject m_uiFunctionBtnSwitch;

        /// <summary>
        /// Groups OnLittleMapTypeChange switches with Set(!bDetial), so they are visible while the
        /// small map is not in detail mode.
        /// </summary>
        [SerializeField]
        [Header("切换详情地图需要隐藏的组")]
        private HiddenAndAppear[] m_arrDetialMapHidden;

        [SerializeField]
        [Tooltip("Pk开关")]
        private UIButton m_uishalu_Button;
        [SerializeField]
        [Tooltip("Pk开图标")]
        private GameObject m_aLabelshalu;
        [SerializeField]
        [Tooltip("Pk关图标")]
        private GameObject m_aLabelputong;
        [SerializeField]
        [Tooltip("切磋图标")]
        private GameObject m_aLabelqiecuo;
        [SerializeField]
        [Tooltip("本服Pk图标")]
        private GameObject m_aServerPk;
        
        /// <summary>
        /// PK popup layouts. Init hides every root and wires every button, and the click handlers
        /// pick one root by cross-battle state.
        /// </summary>
        [SerializeField]
        [Tooltip("本服Pk图标")]
        private PkRoot[] m_uiPkRoots;
        

        [SerializeField]
        [Tooltip("收起按钮")]
        private UIButton m_buttonShouqi;
        /// <summary>
        /// Tween for the right-top group. Forward is used for the true state and reverse for false.
        /// </summary>
        [SerializeField]
        [Tooltip("收起的Tween动画组件")]
        private UITweener m_tweenShouqi;

        [SerializeField]
        [Header("收到的礼物挂点")]
        GameObject m_objGiftPoint;

        [SerializeField]
        [Header("左上角巅峰图标/SVip/巅峰预告table")]
        private UITable m_peakTable;
        [SerializeField]
        [Header("巅峰预告按键")]
        private GameObject m_peakNewFuncBtn;
        [SerializeField]
        [Header("巅峰预告_更新app特效")]
        UiEffectLoadPanel m_UpdateAppStateEff;

        [SerializeField]
        [Header("收到的小礼物挂点")]
        GameObject m_objReceiveGiftPoint;

        [SerializeField]
        [Header("摸金符入口")]
        UiMainWndFuncButtonPanle m_AmuletBtn;

        [SerializeField]
        [Header("转职入口")]
        UiMainWndFuncButtonPanle m_ChangeCareerBtn;

        /// <summary>
        /// Last state given to m_tweenShouqi. It changes only when that tween exists.
        /// </summary>
        private bool m_bShouqiState = false;


        [SerializeField]
        [Header("新功能开启特效挂点")]
        UiEffectLoadPanel m_newFuncEffect;

        /// <summary>
        /// Set by OnSelfEnterScene for world type 12. While it is set, OnLittleMapTypeChange
        /// ignores every request.
        /// </summary>
        private bool m_bUnionWarSceneLock = false;


        /// <summary>
        /// TweenScale components fetched once from the button tables and replayed in reverse by
        /// InitMenuFunc(true).
        /// </summary>
        private TweenScale m_FuncButtonTweenScale;
        private TweenScale m_FuncButtonTweenScale1;

        /// <summary>
        /// Red-bag panel instance under m_aRedBag. FinishedRedBag and Release create and remove it.
        /// </summary>
        GameObject m_objRedBag;

        /// <summary>
        /// Big-gift notice panel. ReceiveBigGift creates it once and updates its count on each
        /// refresh.
        /// </summary>
        UiMainNoticePanel m_uiReceiveGiftHintPanel;

        /// <summary>
        /// Small-gift panel. ReceiveSmallGift creates it and OnClickCloseSelfReceiveGiftPanel
        /// destroys it.
        /// </summary>
        UiSelfReceiveGiftPanel m_uiSelfReceiveGiftPanel;

        /// <summary>
        /// Objects shown only in ordinary play (see BattleServerHideObj).
        /// </summary>
        [SerializeField]
        [Header("战场服会隐藏的物体列表")]
        List<GameObject> m_ltBattleServerHide;

        #region 功能预告
        [Space(8)]
        [SerializeField]
        [Header("功能预告按钮底图")]
        UISprite FunctionBtn_Sprite;

        [SerializeField]
        [Header("预告功能名字")]
        UILabel FunctionBtn_NameLabel;

        [SerializeField]
        [Header("功能预告提示")]
        UILabel FunctionBtn_Notice_Label;

        [SerializeField]
        [Header("功能预告特效")]
        GameObject Function_Notice_Effect;

        /// <summary>
        /// Passed by reference to LoadUiEffect and RemoveUiEffect for effect 91101164 on
        /// Function_Notice_Effect.
        /// </summary>
        bool Function_Notice_EffectKey = false;
        #endregion

        [SerializeField]
        [Header("VIP等级显示")]
        UILabel theVipLabel;


        /// <summary>
        /// Set by SetupEnterInstance. While true, team updates decide whether the enter-instance
        /// button is visible.
        /// </summary>
        bool m_bIsInEnterInstance = false;
        public UISprite m_uiSprQuickChatSign;

        public UISprite m_uiSprQuickVoiceSign;

        /// <summary>
        /// Prefab path of the last target panel chosen. RefreshAimInfo compares it with the new
        /// path to decide whether to hide the current panel.
        /// </summary>
        string m_strCurrentAnimInfoPath = string.Empty;

        /// <summary>
        /// Key object for the delay before the GS count animation. Stopping it cancels a pending
        /// start.
        /// </summary>
        TimeCallBack.Timer m_GsUpDelyTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Start and end of the GS count animation, read on every factor step by
        /// GsAnimationCallBack.
        /// </summary>
        int _nGsAnimationFromValue;
        int _nGsAnimationToValue;

        /// <summary>
        /// Live buff icons, at most four. Each one came from the long-icon pool and must go back to
        /// it.
        /// </summary>
        List<UiBuffIconPanel> m_ltSmallBuff = new List<UiBuffIconPanel>();

        /// <summary>
        /// Created lazily by GetUIBuffLongIconPanel and released and nulled in Release.
        /// </summary>
        MemoryPool<UiBuffIconPanel> m_BuffLongIconPools;

        /// <summary>
        /// RemoveNewFunctionAnimatorPanel releases and removes the entry at index 0 each time it
        /// runs.
        /// </summary>
        List<UiNewFunctionAnimatorPanel> m_uiNewFunctionAnimatorPanelList;


        /// <summary>
        /// Creates the pool on first use and wires its create and release callbacks, so every
        /// caller shares one pool until Release destroys it.
        /// </summary>
        private MemoryPool<UiBuffIconPanel> GetUIBuffLongIconPanel()
        {
            if (m_BuffLongIconPools == null)
            {
                m_BuffLongIconPools = new MemoryPool<UiBuffIconPanel>(2, 1.5f, 10, false);
                m_BuffLongIconPools.OnInitializationItem += OnBuffLongIconCreate;
                m_BuffLongIconPools.OnReleaseItem += OnBuffIconRelease;
            }
            return m_BuffLongIconPools;
        }

        /// <summary>
        /// Pool factory: instantiates the buff icon prefab under the long-time buff table. The pool
        /// wraps the returned transform.
        /// </summary>
        Transform OnBuffLongIconCreate()
        {
            GameObject objInstance = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_BuffModel.prefab", m_aTableLongTimeBuff.transform);  
            Transform aTransform = objInstance.transform;

            return aTransform;
        }

        /// <summary>
        /// Pool release hook: destroys the icon's GameObject through UiLogic.
        /// </summary>
        void OnBuffIconRelease(UiBuffIconPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }

        /// <summary>
        /// Order matters. base.Init runs first, and the method returns when no logic is bound. The
        /// subscriptions must exist before InitRoleInfo, SetupEnterInstance, SetupExpBuffed and
        /// OnSelfEnterScene build the first frame. The code after the main block reads m_iUiLogic
        /// without a check.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (UiLogic == null)
            {
                return;
            }

            // Direct cast: UiLogic must be a UiMainWndLogic, because any other type throws here
            // instead of yielding null.
            m_iUiLogic = (UiMainWndLogic)UiLogic;
            if (m_iUiLogic != null)
            {
                m_aProgressBlue.Init(m_iUiLogic);
                m_aProgressYellow.Init(m_iUiLogic);
                
                m_logicInteractionAim = m_iUiLogic.MoudlePlay.InteractionAimLogic;

                // GS changes start the delayed count animation in OnRefreshGsValue.
                m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshGsValue += new CRoleInfo.DelegateGsValueRefresh(OnRefreshGsValue);
                m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshHeadFrame += RefreshHeadFrame; //监听刷新头像框事件
                CLogicInteractionAim aInteractionAimLogic = m_iUiLogic.MoudlePlay.InteractionAimLogic;
                if (aInteractionAimLogic != null)
                {
                    // Shows the current target at once instead of waiting for the next
                    // EventChangeAim.
                    RefreshAimInfo(aInteractionAimLogic.Aim);
                }
                aInteractionAimLogic.EventChangeAim += RefreshAimInfo;

                m_iUiLogic.EventReset += OnReset;

                m_iUiLogic.EventNewFunctionAnimator += StartNewFunctionAnimator;
                m_iUiLogic.EventTeamChange += TeamChange;
                m_iUiLogic.EventOrganInstanceGateCollison += TriggerInstanceGate;
                m_iUiLogic.EventCandleStateChange += OnCandleStateChange;

                // Both handlers run on every experience or level update, in subscription order.
                m_iUiLogic.EventRoleExpOrLevelUpdate += OnRoleExpOrLevelUpdate;
                m_iUiLogic.EventRoleExpOrLevelUpdate += DelayRefreshTopGradeState;

                // Double-experience fill refresh (OnUpdateDoubleExp).
                m_iUiLogic.OnUpdateDoubleExp += OnUpdateDoubleExp;
                m_iUiLogic.EventRolePeakExpOrLevelUpdate += OnRolePeakExpOrLevelUpdate;

                m_iUiLogic.EventExpPlusUpdate += OnExpPlusUpdate;

                UiSettingLogic tmpSettingLogic = m_iUiLogic.MoudlePlay.Master.LogicSetting;
                tmpSettingLogic.EventSettingSave += OnChangeQuickChatSetting;

                CLogicNpc aLogic = m_iUiLogic.MoudlePlay.LogicNpc;
                aLogic.EventServiceRangeNpcCountChange += OnSetviceRangeNpcCountChange;


                CLogicTeam aTeamLogic = m_iUiLogic.MoudlePlay.TeamLogic;
                aTeamLogic.EventTeamInfoUpdate += TeamInfoUpdate;
                m_iUiLogic.EventUpdateTeamInfo += TriggerTeamInfoUpdate;

                m_iUiLogic.EventLadderHideTheInterface += LadderHideTheInterface;
                m_iUiLogic.EventCarInfoChange += OnCarPassengerChange;

                CLogicDragonVein aDragonVienLogic = m_iUiLogic.MoudlePlay.LogicDragonVein;
                aDragonVienLogic.EventDragonVeinStartOrEndChange += OnRefreshDragonVeinStateChange;

                CDragonVeinInfoBattle aDugonInfoBattle = m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo;
                aDugonInfoBattle.EventStageChange += DelegateStageChange;

                m_iUiLogic.EventNpcTalkHideTheTeam += EventNpcTalkHideTheTeam;
                m_iUiLogic.MoudlePlay.EventChangingMap += DelegateStageChange;

                // Plain assignment rather than +=, so any earlier handler is replaced. Release
                // sets it back to null.
                m_iUiLogic.EventHideTipsbutton = HideTipsbutton;
                m_iUiLogic.EventHideTipsbuttonActive += HideTipsbuttonActive;
                // Also assigned, not added. Only this designer receives red-bag refreshes while it
                // is bound.
                m_iUiLogic.EventRedBag = FinishedRedBag;

                CLogicSocial tmpsocialLogic = m_iUiLogic.MoudlePlay.SocialLogic;
                tmpsocialLogic.EventRefreshReceiveGift += RefreshReceiveGift;

                m_iUiLogic.EventChangeMapForUiNeedShow += ChangeMapForUiNeedShow;

                CLogicHonor tmpLogicHonor = m_iUiLogic.MoudlePlay.HonorLogic;
                tmpLogicHonor.EventUpdateHonorLevel += RefreshHonor;

                CLogicMount aMountLogic = m_iUiLogic.MoudlePlay.LogicMount;
                aMountLogic.EventPutOnMountSuccess += OnMountPutOnStateChange;

                CLogicUi tmpLogicUi = m_iUiLogic.MoudlePlay.LogicUi;
                tmpLogicUi.EventUpdateMainFunction += UpdateQuickSettingOpenState;
                tmpLogicUi.EventUpdateMainFunction += UpdateMenuFunc;

                CLogicFight aFightLogic = m_iUiLogic.MoudlePlay.FightLogic;
                aFightLogic.EventUpdateFightState += OnChangeFightState;

                var tmpLogicActivity = m_iUiLogic.MoudlePlay.LogicActivity;
                tmpLogicActivity.EventDiggingTreasureOpenQuickUse += InitQuickUsePos;

                // The loading screen finishing opening pushes the hook object off-screen, and the
                // real close brings it back.
                BomberUiLogicBase aUiLoading = CGameMaster.Instance.UiLoading;
                aUiLoading.EventOpenFinish += HandleLoadingStart;
                CGameMaster.Instance.UiLoading.EventLoadingRealClose += HandleLoadingEnd;

                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeStateChange += OnUnionInvadeStateChange;

                // Installs RefreshBtns as the logic's button refresh hook. Release clears it.
                m_iUiLogic.RefreshTheButtns = RefreshBtns;

                m_iUiLogic.MoudlePlay.LogicUi.EventSuperVipFunBtnShow += OnSuperVipFunBtnShowChange;
                // Initial HUD state. OnSelfEnterScene performs the full per-scene refresh right
                // after.
                InitRoleInfo();
                SetupEnterInstance(m_iUiLogic.IsEnterInstanceBtnShow);
                SetupExpBuffed();
                OnSelfEnterScene();

                // The tips button starts hidden. InitTheFunctionNotice below re-evaluates it
                // through HideTipsbuttonActive.
                if (m_uiTipsbuttonTween != null)
                {
                    UIEventListener.Get(m_uiTipsbuttonTween.gameObject).onClick += OnTipsbuttonTween;
                    CTools.SetActive(m_uiTipsbuttonTween.gameObject, false);
                }
                InitTheFunctionNotice();

                // Passes false inside any hide-ladder world, which turns the ladder-hide objects
                // off at start.
                LadderHideTheInterface(!IsInHideLadderInterfaceWorld);

                if (m_objInRangeNpcList != null)
                {
                    ToolsForUI.AddClickEvent(m_objInRangeNpcList, OnClickNpcList);
                    // Shows the NPC list button only if an NPC is already in service range. Later
                    // changes arrive via OnSetviceRangeNpcCountChange.
                    m_objInRangeNpcList.SetActive(m_iUiLogic.MoudlePlay.LogicNpc.HaveNpcInServiceRange());
                }

                if (m_buttonShouqi != null)
                {
                    AddClickEvent(m_buttonShouqi.gameObject, OnClickShouqi);
                }

                if (m_aObjBuffList != null)
                {
                    ToolsForUI.AddClickEvent(m_aObjBuffList, OpenBuffList);
                }

                // UnityEngine.Object truth test: false for a missing or destroyed object.
                if (m_uiSelectLeaderBtn)
                {
                    UIEventListener.Get(m_uiSelectLeaderBtn).onClick = OnClickSelectLeaderBtn;
                }

                if (m_uiBackpack != null)
                {
                    UIEventListener.Get(m_uiBackpack.gameObject).onClick = OnClickBackpack;
                }

                if (m_VIPBt != null)
                {
                    UIEventListener.Get(m_VIPBt.gameObject).onClick = OnClickVIPpack;
                }

                // Both red-point panels are bound to the play module with their own function
                // types, and Release releases them again.
                if (MainMenuRedPointPanel != null)
                {
                    MainMenuRedPointPanel.Init(m_iUiLogic.MoudlePlay, RedPointFunctionType.RPFT_MainMenu);
                }

                if (BackPackRedPoint != null)
                {
                    BackPackRedPoint.Init(m_iUiLogic.MoudlePlay, RedPointFunctionType.BackPack);
                }

                m_iUiLogic.EventLittleMapTypeChange += OnLittleMapTypeChange;
            }

            // Setup reads m_iUiLogic.ServerLevelModel, which would fail if the main block above
            // had been skipped.
            if(m_uiServerLevelSealPanel!=null)
            {
                m_uiServerLevelSealPanel.UiLogic = UiLogic;
                m_uiServerLevelSealPanel.Init();
                m_uiServerLevelSealPanel.Setup(m_iUiLogic.ServerLevelModel);
            }

            if (m_uishalu_Button != null)
            {
                UIEventListener.Get(m_uishalu_Button.gameObject).onClick = OnClickPopPkBtnList;
            }

            // Wires every popup button of every root to one shared handler and starts with all
            // roots hidden.
            if (m_uiPkRoots != null)
            {
                for(int i = 0; i < m_uiPkRoots.Length; ++i)
                {
                    for(int j = 0; j < m_uiPkRoots[i].m_uiPopBtnArr.Length; ++j)
                    {
                        UIEventListener.Get(m_uiPkRoots[i].m_uiPopBtnArr[j].m_uiBtn.gameObject).onClick = OnClickPopBtn;
                    }
                    CTools.SetActive(m_uiPkRoots[i].m_uiRoot, false);
                }
            }

            // Global NGUI click hook that closes the PK popups when the click lands elsewhere.
            // Release removes it.
            UICamera.onClick += OnClickPkZheZhao;

            CLogicFight tmpFightLogic = m_iUiLogic.MoudlePlay.FightLogic;
            tmpFightLogic.EventSpriteUpdatePKState += SpriteUpdatePKState;

            m_iUiLogic.MoudlePlay.theVIPMsgRefresh += SetTheVIPLevel;

            ToolsForUI.AddClickEvent(m_peakNewFuncBtn, OnClickPeakNewFuncBtn);
            m_iUiLogic.MoudlePlay.EventShowUpdateAppStateNotify += ShowUpdateAppEff;

            // OnClickAnyUi is hooked only while the role level is at or below monitorlevel, and it
            // unhooks itself once the level passes that value.
            if(m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel <= GameConfigData.Get().monitorlevel)
            {
                UICamera.onClick += OnClickAnyUi;
            }

            ShowUpdateAppEff();

            if (CGameMaster.Instance.BeIosReviewSvr)
            {
                ChangeIcon();
            }
        }

        /// <summary>
        /// Re-skins the first button of table1, the first of table2 and the backpack's first child
        /// with sprites from a review atlas loaded from Resources. The suffix is ChangeIcon % 3,
        /// e.g. 7 gives 1, so a sprite named "bag" becomes "bag1". Nothing changes when the atlas
        /// is missing.
        /// </summary>
        void ChangeIcon()
        {
            int tempIndex = CGameMaster.Instance.Account.aLoginInfo.ChangeIcon % 3;
            var atlas = Resources.Load("ReviewSvrAltas/ReviewRvrAtlas", typeof(UIAtlas)) as UIAtlas;
            if (atlas == null)
            {
                return;
            }
            {
                int nChildCount = m_uiButtontable1.transform.childCount;

                if (nChildCount > 0)
                {
                    Transform tempShowTrans = m_uiButtontable1.transform.GetChild(0);

                    UiMainWndFuncButtonPanle itemSript = tempShowTrans.gameObject.GetComponent<UiMainWndFuncButtonPanle>();
                    itemSript.m_uiBackPackIcon.atlas = atlas;
                    itemSript.m_uiBackPackIcon.spriteName = itemSript.m_uiBackPackIcon.spriteName + tempIndex;
                }
            }

            {
                int nChildCount = m_uiButtontable2.transform.childCount;

                if (nChildCount > 0)
                {
                    Transform tempShowTrans = m_uiButtontable2.transform.GetChild(0);

                    UiMainWndFuncButtonPanle itemSript = tempShowTrans.gameObject.GetComponent<UiMainWndFuncButtonPanle>();
                    itemSript.m_uiBackPackIcon.atlas = atlas;
                    itemSript.m_uiBackPackIcon.spriteName = itemSript.m_uiBackPackIcon.spriteName + tempIndex;
                }
            }

            if (m_uiBackpack != null)
            {
                int nChildCount = m_uiBackpack.transform.childCount;

                if (nChildCount > 0)
                {
                    Transform tempShowTrans = m_uiBackpack.transform.GetChild(0);
                    UISprite tempShowSprite = tempShowTrans.gameObject.GetComponent<UISprite>();
                    tempShowSprite.atlas = atlas;
                    tempShowSprite.spriteName = tempShowSprite.spriteName + tempIndex;
                }
            }
        }

        /// <summary>
        /// Returns when the state already matches, so repeated calls do not replay the tween.
        /// Without a tween the state is not recorded.
        /// </summary>
        void _SetRightTopGroupState(bool state)
        {
            if (m_bShouqiState == state)
            {
                return;
            }
            if (m_tweenShouqi != null)
            {
                if (state)
                {
                    m_tweenShouqi.PlayForward();
                }
                else
                {
                    m_tweenShouqi.PlayReverse();
                }
                m_bShouqiState = state;
            }
        }

        /// <summary>
        /// Toggles the right-top group. OnReset forces it back to false.
        /// </summary>
        void OnClickShouqi(GameObject go)
        {
            _SetRightTopGroupState(!m_bShouqiState);
        }

        /// <summary>
        /// Event entry point that always shows the change notice. Scene entry calls the
        /// two-argument overload with false.
        /// </summary>
        void SpriteUpdatePKState(CSprite aSprite)
        {
            SpriteUpdatePKState(aSprite, true);
        }

        /// <summary>
        /// Only player sprites are handled. Exactly one of the four mode icons is active for
        /// PkState 0 to 3, and any other value leaves all four off.
        /// </summary>
        void SpriteUpdatePKState(CSprite aSprite, bool bShowNotice)
        {
            CPlayerSpriteBase tempSprite = aSprite as CPlayerSpriteBase;

            if (tempSprite != null)
            {
                CTools.SetActive(m_aLabelshalu, tempSprite.PkState == 1);
                CTools.SetActive(m_aLabelputong, tempSprite.PkState == 0);
                CTools.SetActive(m_aLabelqiecuo, tempSprite.PkState == 3);
                CTools.SetActive(m_aServerPk, tempSprite.PkState == 2);

                if (bShowNotice)
                {
                    int nChangeNoticeId = 0;
                    // Maps each PK state to its notice id. A value outside 0 to 3 keeps nNoticeId
                    // 0 and still passes it to ShowNotice.
                    switch (tempSprite.PkState)
                    {
                        case 0:
                            nChangeNoticeId = 90094033;

                            break;
                        case 1:
                            nChangeNoticeId = 90094034;

                            break;
                        case 2:
                            nChangeNoticeId = 90174203;

                            break;
                        case 3:
                            nChangeNoticeId = 90175376;
                            break;
                    }
                    m_iUiLogic.MoudlePlay.ShowNotice(nChangeNoticeId);
                }
            }
        }

        /// <summary>
        /// Hides every popup root, picks the root that matches the cross-battle state, finds which
        /// of its buttons was clicked and requests that state from the server. A click on the state
        /// already active sends nothing.
        /// </summary>
        void OnClickPopBtn(GameObject go)
        {
            if (m_iUiLogic.MoudlePlay == null
                || m_iUiLogic.MoudlePlay.World == null
                || m_iUiLogic.MoudlePlay.World.Self == null)
            {
                return;
            }

            PkRoot tempRoot = null;

            if (m_uiPkRoots != null)
            {
                // Every root is hidden here. When several roots share the same state tag, the last
                // one in the array is the one used.
                for (int i = 0; i < m_uiPkRoots.Length; ++i)
                {
                    CTools.SetActive(m_uiPkRoots[i].m_uiRoot, false);

                    if (m_iUiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle)
                    {
                        if (m_uiPkRoots[i].m_State == InCrossBattleState.InCrossBattle) //检查是否在跨服的ini
                        {
                            tempRoot = m_uiPkRoots[i];
                        }
                    }
                    else if (m_uiPkRoots[i].m_State == InCrossBattleState.OutCrossBattle)
                    {
                        tempRoot = m_uiPkRoots[i];
                    }
                }
            }


            var tempSelfSprite = m_iUiLogic.MoudlePlay.World.Self;
            if (tempRoot != null)
            {
                for (int i = 0; i < tempRoot.m_uiPopBtnArr.Length; ++i)
                {
                    if (tempRoot.m_uiPopBtnArr[i].m_uiBtn.gameObject == go)
                    {
                        // Relies on the PkState enum values matching the sprite's integer PkState.
                        if (tempRoot.m_uiPopBtnArr[i].m_pkState == (PkState)tempSelfSprite.PkState)
                        {
                            return;
                        }

                        switch (tempRoot.m_uiPopBtnArr[i].m_pkState)
                        {
                            case PkState.Peace:
                                m_iUiLogic.MoudlePlay.FightLogic.SendToServerCSwitchPKStateMsg(0);
                                break;
                            // Compare is requested only when this world's WorldData exists and has
                            // is_battle_open == 1. A missing entry or any other value shows notice
                            // 90175377 instead.
                            case PkState.Compare:
                                WorldData temp;
                                WorldData.Dict.TryGetValue(m_iUiLogic.MoudlePlay.CurWorldId, out temp);
                                if (null != temp && temp.is_battle_open == 1)
                                {
                                    m_iUiLogic.MoudlePlay.FightLogic.SendToServerCSwitchPKStateMsg(3);
                                }
                                else
                                {
                                    m_iUiLogic.MoudlePlay.ShowNotice(90175377);
                                }
                                break;
                            // Slaughter and ServerPk both require the player's level to be at
                            // least open_pk_level. Otherwise a notice formatted with that level is
                            // shown and nothing is sent.
                            case PkState.Slaughter:
                                if (tempSelfSprite.Level < GameConfigData.Get().open_pk_level)
                                {
                                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095373, GameConfigData.Get().open_pk_level));
                                    return;
                                }

                                m_iUiLogic.MoudlePlay.FightLogic.SendToServerCSwitchPKStateMsg(1);
                                break;
                            case PkState.ServerPk:
                                if (tempSelfSprite.Level < GameConfigData.Get().open_pk_level)
                                {
                                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095373, GameConfigData.Get().open_pk_level));
                                    return;
                                }

                                m_iUiLogic.MoudlePlay.FightLogic.SendToServerCSwitchPKStateMsg(2);
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Toggles the matching root. The highlights are refreshed first so the current mode is
        /// marked when the popup opens.
        /// </summary>
        void OnClickPopPkBtnList(GameObject go)
        {
            if (m_uiPkRoots != null)
            {
                for (int i = 0; i < m_uiPkRoots.Length; ++i)
                {
                    if (m_iUiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle)
                    {
                        if (m_uiPkRoots[i].m_State == InCrossBattleState.InCrossBattle) //检查是否在跨服的ini
                        {
                            SetPopPkBtn(m_uiPkRoots[i]);
                            CTools.SetActive(m_uiPkRoots[i].m_uiRoot, !m_uiPkRoots[i].m_uiRoot.activeSelf);
                        }
                    }
                    else if (m_uiPkRoots[i].m_State == InCrossBattleState.OutCrossBattle)
                    {
                        SetPopPkBtn(m_uiPkRoots[i]);
                        CTools.SetActive(m_uiPkRoots[i].m_uiRoot, !m_uiPkRoots[i].m_uiRoot.activeSelf);
                    }
                }
            }
        }

        /// <summary>
        /// Lights only the button whose state equals the player's current PkState, so after a
        /// successful switch the highlight moves when the popup is reopened.
        /// </summary>
        void SetPopPkBtn(PkRoot root)
        {
            CPlayerSpriteBase tempSprite = m_iUiLogic.MoudlePlay.World.Self;
            if (root.m_uiPopBtnArr == null)
            {
                return;
            }

            for (int i = 0; i < root.m_uiPopBtnArr.Length; ++i)
            {
                CTools.SetActive(root.m_uiPopBtnArr[i].m_uiHighLightSprite, (int)root.m_uiPopBtnArr[i].m_pkState == tempSprite.PkState);
            }
        }

        /// <summary>
        /// Runs on every UI click. A click on the PK toggle returns here and is left to
        /// OnClickPopPkBtnList. A click on a popup button keeps that root and any later roots open,
        /// while roots checked earlier have already been hidden. Any other click hides every root.
        /// </summary>
        void OnClickPkZheZhao(GameObject go)
        {
            if (m_uishalu_Button.gameObject == go)
            {
                return;
            }
            for (int i = 0; i < m_uiPkRoots.Length; ++i)
            {
                for (int j = 0; j < m_uiPkRoots[i].m_uiPopBtnArr.Length; ++j)
                {

                    if (m_uiPkRoots[i].m_uiPopBtnArr[j].m_uiBtn.gameObject == go)
                    {
                        return;
                    }
                }
                CTools.SetActive(m_uiPkRoots[i].m_uiRoot, false);
            }
        }

        /// <summary>
        /// While the scene lock is set, the visibility chosen at scene entry stays fixed.
        /// </summary>
        void OnLittleMapTypeChange(bool bDetial)
        {
            if (m_bUnionWarSceneLock)
            {
                //公会战中切换成详情地图没有效果
                return;
            }

            if (m_arrDetialMapHidden != null)
            {
                for (int _ii = 0; _ii < m_arrDetialMapHidden.Length; _ii++)
                {
                    m_arrDetialMapHidden[_ii].Set(!bDetial);
                }
            }
        }

        /// <summary>
        /// Resets the right-top group to its false state and refreshes the VIP label.
        /// </summary>
        void OnReset(bool bResetAll)
        {
            _SetRightTopGroupState(false);

            SetTheVIPLevel();
        }

        void UpdateMenuFunc()
        {
            InitMenuFunc();
        }

        /// <summary>
        /// With bPlayEffect, both table scale tweens restart from the beginning and play in
        /// reverse. Every function button is then re-initialized, the tables are repositioned, and
        /// the battle-server, ladder and review-server hiding is applied last so it overrides what
        /// Init and SetData showed.
        /// </summary>
        void InitMenuFunc(bool bPlayEffect = false)
        {
            if (bPlayEffect)
            {
                if (m_FuncButtonTweenScale == null && m_uiButtontable != null)
                {
                    m_FuncButtonTweenScale = m_uiButtontable.gameObject.GetComponent<TweenScale>();
                }

                if (m_FuncButtonTweenScale1 == null && m_uiButtontable1 != null)
                {
                    m_FuncButtonTweenScale1 = m_uiButtontable1.gameObject.GetComponent<TweenScale>();
                }

                if (m_FuncButtonTweenScale)
                {
                    m_FuncButtonTweenScale.ResetToBeginning();
                    m_FuncButtonTweenScale.PlayReverse();
                }

                if (m_FuncButtonTweenScale1)
                {
                    m_FuncButtonTweenScale1.ResetToBeginning();
                    m_FuncButtonTweenScale1.PlayReverse();
                }

            }

            #region FunctionBtn
            if (m_BtnMenuList != null)
            {
                for (var i = 0; i < m_BtnMenuList.Count; ++i)
                {
                    if (m_BtnMenuList[i] != null)
                    {
                        m_BtnMenuList[i].UiLogic = UiLogic;
                        // On the review server the button with id 79000035 is hidden and never
                        // initialized.
                        if (CGameMaster.Instance.BeIosReviewSvr && m_BtnMenuList[i].m_nID==79000035)
                        {
                            CommonDesigner.SetObjectVisable(m_BtnMenuList[i].gameObject, false);
                        }
                        else
                        {
                            m_BtnMenuList[i].Init();
                            m_BtnMenuList[i].SetData(m_iUiLogic);
                        }
                    }
                }
            }
            #endregion

            #region 摸金符
            if (m_AmuletBtn != null)
            {
                m_AmuletBtn.UiLogic = UiLogic;
                m_AmuletBtn.Init();
                // The fixed id is assigned after Init and before SetData.
                m_AmuletBtn.m_nID = 79000179;
                m_AmuletBtn.SetData(m_iUiLogic);
            }
            #endregion

            #region 转职
            if (m_ChangeCareerBtn != null)
            {
                m_ChangeCareerBtn.UiLogic = UiLogic;
                m_ChangeCareerBtn.Init();
                m_ChangeCareerBtn.m_nID = 79000185;
                m_ChangeCareerBtn.SetData(m_iUiLogic);
            }
            #endregion

            if (m_uiButtontable != null)
            {
                m_uiButtontable.Reposition();
            }
            if (m_uiButtontable1 != null)
            {
                m_uiButtontable1.Reposition();
            }
            if (m_uiButtontable2 != null)
            {
                m_uiButtontable2.Reposition();
            }

            // The peak table is repositioned only while active. BattleServerHideObj repositions it
            // when it becomes visible.
            if(m_peakTable != null && m_peakTable.gameObject.activeSelf)
            {
                m_peakTable.Reposition();
            }

            BattleServerHideObj();

            HideUIInLadder();

            if (CGameMaster.Instance.BeIosReviewSvr)
            {
                OnIosReviewSvrHideFunc();
            }
        }

        //重置或者更改显示按钮
        void RefreshBtns()
        {
            // Same repositioning as the end of InitMenuFunc without re-initializing any button.
            // Init installs it as m_iUiLogic.RefreshTheButtns.
            if (m_uiButtontable != null)
            {
                m_uiButtontable.Reposition();
            }
            if (m_uiButtontable1 != null)
            {
                m_uiButtontable1.Reposition();
            }
            if (m_uiButtontable2 != null)
            {
                m_uiButtontable2.Reposition();
            }

            if (CGameMaster.Instance.BeIosReviewSvr)
            {
                OnIosReviewSvrHideFunc();
            }
        }

        /// <summary>
        /// Shows the red-bag panel while either grab list has entries. It is removed in a battle
        /// server, when there is no anchor, or when both lists are empty. An existing panel is
        /// re-initialized and its local scale and position are reset instead of being recreated.
        /// </summary>
        void FinishedRedBag()
        {
            if (m_iUiLogic.MoudlePlay.bInBattleServer)
            {
                if (m_objRedBag != null)
                {
                    m_iUiLogic.RemovePanel(m_objRedBag);
                    m_objRedBag = null;
                }
                return;
            }

            if (m_aRedBag == null)
            {
                if(m_objRedBag != null)
                {
                    m_iUiLogic.RemovePanel(m_objRedBag);
                    m_objRedBag = null;
                }
                return;
            }

            // Personal and guild red bags both count: one entry in either list is enough to show
            // the panel.
            if (m_iUiLogic.MoudlePlay.LogicRedBag.arrGrabRedBag.Count > 0 || m_iUiLogic.MoudlePlay.LogicRedBag.arrGuildGrabRedBag.Count > 0)
            {
                if (m_objRedBag == null)
                {
                    //小红包
                    m_objRedBag = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_RedBag.prefab", m_aRedBag.transform);
                    m_objRedBag.transform.localScale = new Vector3(1f, 1f, 1f);
                    m_objRedBag.transform.localPosition = Vector3.zero;

                    UiMainWindowRedBagPanel aPanel = m_objRedBag.GetComponent<UiMainWindowRedBagPanel>();
                    if(aPanel != null)
                    {
                        aPanel.UiLogic = m_iUiLogic;
                        aPanel.Init();
                    }
                }
                else
                {
                    m_objRedBag.transform.localScale = new Vector3(1f, 1f, 1f);
                    m_objRedBag.transform.localPosition = Vector3.zero;
                    UiMainWindowRedBagPanel aPanel = m_objRedBag.GetComponent<UiMainWindowRedBagPanel>();
                    if (aPanel != null)
                    {
                        aPanel.UiLogic = m_iUiLogic;
                        aPanel.Init();
                    }
                }
            }
            else
            {
                if (m_objRedBag != null)
                {
                    m_iUiLogic.RemovePanel(m_objRedBag);
                    m_objRedBag = null;
                }
            }
        }

        /// <summary>
        /// Both refreshes the big and the small gift displays. Big or Small refreshes only its own
        /// display.
        /// </summary>
        void RefreshReceiveGift(CLogicSocial.E_ReceiveGiftType eType)
        {
            if (eType == CLogicSocial.E_ReceiveGiftType.Both || eType == CLogicSocial.E_ReceiveGiftType.Big)
            {
                ReceiveBigGift();
            }
            if (eType == CLogicSocial.E_ReceiveGiftType.Both || eType == CLogicSocial.E_ReceiveGiftType.Small)
            {
                ReceiveSmallGift();
            }
        }

        /// <summary>
        /// An empty list or a battle server closes the panel, which also clears the list. Otherwise
        /// the panel is created once under its anchor, or toggled off and on again if it already
        /// exists, and is then filled with the first queued gift only.
        /// </summary>
        void ReceiveSmallGift()
        {
            if (m_iUiLogic == null || m_iUiLogic.MoudlePlay.SocialLogic.ArrReceiveSmallGiftInfo == null)
            {
                return;
            }
            int iCount = m_iUiLogic.MoudlePlay.SocialLogic.ArrReceiveSmallGiftInfo.Count;
            if (iCount == 0 || m_iUiLogic.MoudlePlay.bInBattleServer)
            {
                OnClickCloseSelfReceiveGiftPanel();
            }
            else
            {
                if (m_uiSelfReceiveGiftPanel == null && m_objReceiveGiftPoint != null)
                {
                    GameObject objInstance = m_iUiLogic.AddPanelWithPath(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_GiftTips.prefab",
                        m_objReceiveGiftPoint.transform);
                    // A failed prefab load leaves m_uiSelfReceiveGiftPanel null, so the next
                    // refresh tries again.
                    if (objInstance == null)
                    {
                        return;
                    }
                    objInstance.transform.localScale = Vector3.one;
                    objInstance.transform.localPosition = Vector3.zero;
                    m_uiSelfReceiveGiftPanel = objInstance.GetComponent<UiSelfReceiveGiftPanel>();
                }
                else if (m_uiSelfReceiveGiftPanel != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiSelfReceiveGiftPanel.gameObject, false);
                    CommonDesigner.SetObjectVisable(m_uiSelfReceiveGiftPanel.gameObject, true);
                }
                if(m_uiSelfReceiveGiftPanel != null)
                {
                    m_uiSelfReceiveGiftPanel.UiLogic = m_iUiLogic;
                    m_uiSelfReceiveGiftPanel.Init();
                    m_uiSelfReceiveGiftPanel.SetUpData(m_iUiLogic.MoudlePlay.SocialLogic.ArrReceiveSmallGiftInfo[0]);
                    m_uiSelfReceiveGiftPanel.EventOnClickClose = OnClickCloseSelfReceiveGiftPanel;
                    m_uiSelfReceiveGiftPanel.ShowFinished();
                }
            }
        }

        /// <summary>
        /// Clears the whole small-gift list, not just the shown entry, and destroys the panel, so
        /// the next gift event creates a fresh one.
        /// </summary>
        void OnClickCloseSelfReceiveGiftPanel()
        {
            if (m_iUiLogic.MoudlePlay.SocialLogic.ArrReceiveSmallGiftInfo != null)
            {
                m_iUiLogic.MoudlePlay.SocialLogic.ArrReceiveSmallGiftInfo.Clear();
            }

            if (m_uiSelfReceiveGiftPanel != null)
            {
                m_uiSelfReceiveGiftPanel.Release();
                UiLogic.RemovePanel(m_uiSelfReceiveGiftPanel.gameObject);
                m_uiSelfReceiveGiftPanel = null;
            }
        }

        /// <summary>
        /// The big-gift notice shows the number of pending gifts. It is removed when none are left
        /// or in a battle server, created once when needed, and updated through SetNoticeCount on
        /// each refresh.
        /// </summary>
        void ReceiveBigGift()
        {
            if (m_iUiLogic == null || m_iUiLogic.MoudlePlay.SocialLogic.ArrReceiveGiftInfo == null)
            {
                return;
            }
            int iCount = m_iUiLogic.MoudlePlay.SocialLogic.ArrReceiveGiftInfo.Count;
            if (iCount == 0 || m_iUiLogic.MoudlePlay.bInBattleServer)
            {
                if (m_uiReceiveGiftHintPanel != null)
                {
                    m_uiReceiveGiftHintPanel.Release();
                    UiLogic.RemovePanel(m_uiReceiveGiftHintPanel.gameObject);
                    m_uiReceiveGiftHintPanel = null;
                }
            }
            else
            {
                if (m_uiReceiveGiftHintPanel == null && m_objGiftPoint != null)
                {
                    GameObject objInstance = m_iUiLogic.AddPanelWithPath(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_GiftReceive.prefab",
                        m_objGiftPoint.transform);
                    if (objInstance == null)
                    {
                        return;
                    }
                    objInstance.transform.localScale = Vector3.one;
                    objInstance.transform.localPosition = Vector3.zero;
                    m_uiReceiveGiftHintPanel = objInstance.GetComponent<UiMainNoticePanel>();

                    if (m_uiReceiveGiftHintPanel != null)
                    {
                        m_uiReceiveGiftHintPanel.UiLogic = m_iUiLogic;
                        m_uiReceiveGiftHintPanel.Init();
                        m_uiReceiveGiftHintPanel.ShowFinished();

                        m_uiReceiveGiftHintPanel.EventOnClick = OnClickGiftHint;
                    }
                }
                if (m_uiReceiveGiftHintPanel != null)
                {
                    m_uiReceiveGiftHintPanel.SetNoticeCount(iCount);
                }
            }
        }

        /// <summary>
        /// Opens the received-gift details window. The notice panel calls this through
        /// EventOnClick.
        /// </summary>
        void OnClickGiftHint()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.GiftLogic.ReceiveGiftDetailsLogic.Open();
            }
        }

        /// <summary>
        /// key true shows the tips button only when a function notice exists, the world type is
        /// none of the listed ones, no mirror or matching window blocks it, and GetIsHideTipsbutton
        /// is false. key false hides it and calls OnClickMenu if the menu is shown. The matching
        /// and mirror checks after that run for either key. direct is not read.
        /// </summary>
        void HideTipsbuttonActive(bool key,bool direct)
        {
            if (m_uiTipsbuttonTween != null)
            {
                if (key)
                {
                    // No function notice (CurFunctionID 0 or less) means there is nothing to show,
                    // whatever the world.
                    if (m_iUiLogic.CurFunctionID <= 0)
                    {
                        CTools.SetActive(m_uiTipsbuttonTween.gameObject, false);
                    }
                    else if (CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 3 &&
                    CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 2 &&
                //经验矿
                    CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 4 &&
                    CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 12 &&     //公会战
                CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 25 &&   // 远征
                !m_iUiLogic.MoudlePlay.LogicExpedition.IsInExpedition&&
                !m_iUiLogic.MoudlePlay.World.MirrorCanAbandon &&
                    !m_iUiLogic.MoudlePlay.InstanceLogic.MainInstanceMatchingLogic.IsShowing &&
                    !m_iUiLogic.MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing &&
                    !m_iUiLogic.MoudlePlay.LogicLadder.MatchingLogic.IsShowing)
                        CTools.SetActive(m_uiTipsbuttonTween.gameObject, !GetIsHideTipsbutton());
                    else
                        CTools.SetActive(m_uiTipsbuttonTween.gameObject, false);
                }
                else
                {
                    CTools.SetActive(m_uiTipsbuttonTween.gameObject, false);
                    //把菜单收起来
                    if (m_iUiLogic.uiMenuFunctionShowState)
                    {
                        OnClickMenu();
                    }
                }
            }

            // Re-shows the ladder matching window if it is showing, and otherwise the instance
            // matching window. The mirror branch below can hide them again.
            if (m_iUiLogic.MoudlePlay.LogicLadder.MatchingLogic.IsShowing)
            {
                m_iUiLogic.MoudlePlay.LogicLadder.MatchingLogic.SetVisible(true);
            }
            else if(m_iUiLogic.MoudlePlay.InstanceLogic.MainInstanceMatchingLogic.IsShowing)
            {
                m_iUiLogic.MoudlePlay.InstanceLogic.MainInstanceMatchingLogic.SetVisible(true);
            }

            if (!m_iUiLogic.MoudlePlay.World.MirrorCanAbandon && m_uiTipsbuttonMirrorTween != null)
            {
                m_uiTipsbuttonMirrorTween.gameObject.SetActive(false);
            }
            // While a mirror can be abandoned, its button wins: both matching windows are hidden
            // and the click handler is re-bound on every call.
            if (m_iUiLogic.MoudlePlay.World.MirrorCanAbandon && m_uiTipsbuttonMirrorTween != null)//是否镜像
            {
                m_uiTipsbuttonMirrorTween.gameObject.SetActive(true);
                if (m_iUiLogic.MoudlePlay.InstanceLogic.MainInstanceMatchingLogic.IsShowing)
                {
                    m_iUiLogic.MoudlePlay.InstanceLogic.MainInstanceMatchingLogic.SetVisible(false);
                }
                if (m_iUiLogic.MoudlePlay.LogicLadder.MatchingLogic.IsShowing)
                {
                    m_iUiLogic.MoudlePlay.LogicLadder.MatchingLogic.SetVisible(false);
                }

                UIEventListener.Get(m_uiTipsbuttonMirrorTween.gameObject).onClick = buttonMirror;
            }
        }

        /// <summary>
        /// Counts World.m_nTimeLeft down by the frame time while a mirror can be abandoned, and
        /// renders it as minutes and seconds. At zero it clamps and hides the label by scaling it
        /// to zero. Unity calls Update only while this component is enabled and active, so the
        /// countdown pauses otherwise.
        /// </summary>
        void Update()
        {
            if (m_uiTipsbuttonMirrorTime == null)
            {
                return;
            }
            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null && m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.MirrorCanAbandon)//是否镜像
            {
                m_iUiLogic.MoudlePlay.World.m_nTimeLeft -= Time.deltaTime;
                m_uiTipsbuttonMirrorTime.transform.localScale = Vector3.one;
                if (m_iUiLogic.MoudlePlay.World.m_nTimeLeft <= 0)
                {
                    m_iUiLogic.MoudlePlay.World.m_nTimeLeft = 0;
                    m_uiTipsbuttonMirrorTime.transform.localScale = Vector3.zero;
                }
                m_uiTipsbuttonMirrorTime.text = CTools.GetMSTimeFormat(m_iUiLogic.MoudlePlay.World.m_nTimeLeft);
            }
        }
        void buttonMirror(GameObject go)
        {
            m_iUiLogic.MoudlePlay.World.GiveUpTaskMirror();

        }

        void OnTipsbuttonTween(GameObject go)
        {
            if (m_iUiLogic.EventTipsbuttonTween != null)
            {
                m_iUiLogic.EventTipsbuttonTween();
            }
        }

        /// <summary>
        /// true plays the interaction tweens forward and false plays them in reverse. The mirror
        /// button is activated or deactivated when direct is set or key is true, so with key false
        /// and direct false its active state is kept and only its tween reverses.
        /// </summary>
        void HideTipsbutton(bool key,bool direct)
        {
            if (m_ltFunctiontableInteractionTween != null)
            {
                for (int _ii = 0; _ii < m_ltFunctiontableInteractionTween.Count; _ii++)
                {
                    if (m_ltFunctiontableInteractionTween[_ii] == null)
                    {
                        continue;
                    }
                    if (!key)
                    {
                        m_ltFunctiontableInteractionTween[_ii].PlayReverse();
                    }
                    else
                    {
                        m_ltFunctiontableInteractionTween[_ii].PlayForward();
                    }
                }
            }

            if (m_uiTipsbuttonMirrorTween != null)
            {
                if (direct)
                {
                    m_uiTipsbuttonMirrorTween.gameObject.SetActive(key && m_iUiLogic.MoudlePlay.World.MirrorCanAbandon);
                }
                else if (key)
                {
                    m_uiTipsbuttonMirrorTween.gameObject.SetActive(key && m_iUiLogic.MoudlePlay.World.MirrorCanAbandon);
                }

                if (!key)
                {
                    m_uiTipsbuttonMirrorTween.PlayReverse();
                }
                else
                {
                    m_uiTipsbuttonMirrorTween.PlayForward();
                }
            }
        }

        /// <summary>
        /// Ignored in the first world, refused with a notice in union war, and otherwise opens the
        /// role page (MainRole), not the bag.
        /// </summary>
        void OnClickBackpack(GameObject go)
        {
            if (m_iUiLogic.MoudlePlay.World.IsFirstWorld())
            {
                return;
            }

            if (m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90099997);
                return;
            }

            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenMainFrame(E_UIForType.MainRole);
            }
        }

        void OnClickVIPpack(GameObject go)
        {
            OnClickVIP();
        }

        /// <summary>
        /// Plays only the tween at index 3: forward when key is true, reverse when false.
        /// </summary>
        void EventNpcTalkHideTheTeam(bool key)
        {
            if (key)
            {
                if (m_uiltAllVeinTweenPos[3] != null)
                {
                    m_uiltAllVeinTweenPos[3].PlayForward();
                }
            }
            else
            {
                if (m_uiltAllVeinTweenPos[3] != null)
                {
                    m_uiltAllVeinTweenPos[3].PlayReverse();
                }
            }
        }

        /// <summary>
        /// Hiding (key false) always applies. Showing is refused while a union escort is running,
        /// and a log entry is written instead.
        /// </summary>
        void LadderHideTheInterface(bool key)
        {

            if (key == true )
            {
                if (m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
                {
                    BLog.EI("有地方在押镖的时候打开了任务侧栏");
                    return;
                }
            }
            for (int _ii = 0; _ii < m_ltLadderHideTheInterface.Count; _ii++)
            {
                if (m_ltLadderHideTheInterface[_ii] != null)
                {
                    m_ltLadderHideTheInterface[_ii].gameObject.SetActive(key);
                }
            }
        }

        /// <summary>
        /// Loading start: the new-function hook is pushed off-screen.
        /// </summary>
        void HandleLoadingStart()
        {
            //左上角巅峰按钮
            HideGameObjectByZ(m_aNewMainFunctionHookObj, true);
        }

        /// <summary>
        /// Loading really closed: the hook is restored.
        /// </summary>
        void HandleLoadingEnd(bool bIsRealClose)
        {
            //左上角巅峰按钮
            HideGameObjectByZ(m_aNewMainFunctionHookObj, false);
        }

        /// <summary>
        /// Guards the cache. Without it a second hide would overwrite cacheVector3 with the
        /// off-screen position and the object could never come back. One flag and one cache are
        /// shared, so only one object can be hidden this way at a time.
        /// </summary>
        private bool IsAlreadyHide;
        private Vector3 cacheVector3 = new Vector3(-9999, -9999, -9999);
        /// <summary>
        /// Hides by moving the object to local (-9999, -9999, -9999) instead of deactivating it,
        /// and restores the cached position later. Null objects are ignored.
        /// </summary>
        void HideGameObjectByZ(GameObject go, bool isHide)
        {
            if (go != null)
            {
                if (isHide)
                {
                    if (!IsAlreadyHide)
                    {
                        cacheVector3 = go.transform.localPosition;
                        go.transform.localPosition = new Vector3(-9999, -9999, -9999);
                        IsAlreadyHide = true;
                    }
                }
                else
                {   
                    if (IsAlreadyHide)
                    {
                        go.transform.localPosition = cacheVector3;
                        IsAlreadyHide = false;
                    }
                }
            }
        }
        #region 快捷设置
        /// <summary>
        /// The quick-setting button is visible when UI function 79000083 is open and the player is
        /// not in a battle server, union war or personal dungeon.
        /// </summary>
        void UpdateQuickSettingOpenState()
        {
            if (m_uiButtonMount != null && m_iUiLogic != null)
            {
                bool bOpen = m_iUiLogic.MoudlePlay.CheckUiOpenState(79000083);
                CommonDesigner.SetObjectVisable(m_uiButtonMount.gameObject,
                    bOpen && 
                    !(m_iUiLogic.MoudlePlay.bInBattleServer|| 
                    m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar
                    || m_iUiLogic.MoudlePlay.LogicPersonalDungeon.IsInPersonalDungeon));
            }
        }
        /// <summary>
        /// Shows exactly one of the two labels: the get-off label while mounted and the get-on
        /// label otherwise.
        /// </summary>
        void OnMountPutOnStateChange(bool bIsMount)
        {
            if (m_uiMountLabel != null && m_uiMountOffLabel != null)
            {
                if (m_uiMountOffLabel != null && m_uiMountLabel != null)
                {
                    m_uiMountOffLabel.gameObject.SetActive(false);
                    m_uiMountLabel.gameObject.SetActive(false);
                    if (bIsMount)
                    {
                        m_uiMountOffLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_uiMountLabel.gameObject.SetActive(true);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Full per-scene refresh, also called at the end of Init. Property and buff callbacks are
        /// removed before they are added, so a repeated scene entry does not register them twice.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            // Order matters: the detail-map state is applied before the lock is set, because the
            // lock would block it, and in the other branch the lock is cleared before the call.
            if (m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 12)
            {
                OnLittleMapTypeChange(true);
                m_bUnionWarSceneLock = true;
            }
            else
            {
                m_bUnionWarSceneLock = false;
                OnLittleMapTypeChange(false);
            }

            // In hide-ladder worlds any open guide is closed and the popup manager is released.
            if (IsInHideLadderInterfaceWorld)
            {
                m_iUiLogic.MoudlePlay.UIGuideLogic.Close();
                PopupManager.aPopupManager.Release();
            }

            if (m_iUiLogic.SelfSprite != null)
            {
                CSprite aSprite = m_iUiLogic.SelfSprite as CSprite;
                // Removing and then adding keeps exactly one registration of each handler on the
                // current self sprite.
                aSprite.EventUpdateBuff -= OnBuffUpdate;

                //根据属性id增加标签
                m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HpValue, OnSelfHpChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnSelfHpChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.EnergyValue, OnSelfEnergyChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.EnergyMax, OnSelfEnergyChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.ShieldValue, OnSelfShieldChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.TempAttack, OnSelfTempAttackChange);

                m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HpValue, OnSelfHpChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnSelfHpChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.EnergyValue, OnSelfEnergyChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.EnergyMax, OnSelfEnergyChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.ShieldValue, OnSelfShieldChange);
                m_iUiLogic.SelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.TempAttack, OnSelfTempAttackChange);

                aSprite.EventUpdateBuff += OnBuffUpdate;
                RefreshAlreadyHaveBuffList();
            }

            OnChangeQuickChatSetting();

            ShowDragonVeinInfo();

            DelegateStageChange();
            InitHeadInfo();

            // true replays the button-table scale tweens on every scene entry.
            InitMenuFunc(true);

            // Syncs the PK icons without the change notice, since the mode did not change.
            if (m_iUiLogic.MoudlePlay.World.Self != null)
            {
                SpriteUpdatePKState(m_iUiLogic.MoudlePlay.World.Self, false);
            }

            FinishedRedBag();
            BattleServerHideObj();
            RefreshReceiveGift(CLogicSocial.E_ReceiveGiftType.Both);

            SetPeakLevelNewFunBtn();
        }
        /// <summary>
        /// Returns every buff icon to the pool and rebuilds the list from the logic's current buffs
        /// through the normal Append path, so the four-icon cap, duplicate skipping and hidden-buff
        /// filtering apply again.
        /// </summary>
        void RefreshAlreadyHaveBuffList()
        {
            List<CBuffData> tempList = m_iUiLogic.GetBuffList();
            if (m_ltSmallBuff != null)
            {
                if (m_ltSmallBuff.Count != 0)
                {
                    ToolsForUI.ClearPanelListPools<UiBuffIconPanel>(GetUIBuffLongIconPanel(), m_ltSmallBuff);
                }
            }
            if (tempList != null)
            {
                for (int i = 0; i < tempList.Count; ++i)
                {
                    OnBuffUpdate(tempList[i].nSpriteId, tempList[i], E_BuffUpdateType.Append);
                }
            }
        }

        /// <summary>
        /// The boolean it passes is not used by OnRefreshDragonVeinStateChange, which repeats its
        /// own stage and world check.
        /// </summary>
        void ShowDragonVeinInfo()
        {
            if (m_iUiLogic.MoudlePlay.LogicDragonVein != null)
            {
                OnRefreshDragonVeinStateChange(m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo != null && 
                    m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage == E_DragonVeinBattleStage.MatchEndingAnim 
                    && m_iUiLogic.MoudlePlay.CurWorldId == 32000021);
            }
        }

        /// <summary>
        /// In world 32000021 with the battle stage at or past MatchEndingAnim, the listed tweens
        /// reverse and are deactivated 0.5 s later by DeagonVeinAnimFinish. In any other case they
        /// are reactivated and played forward. bIsStart is not read.
        /// </summary>
        void OnRefreshDragonVeinStateChange(bool bIsStart)
        {
            if (m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo != null && (int)m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage >= (int)E_DragonVeinBattleStage.MatchEndingAnim
                && m_iUiLogic.MoudlePlay.CurWorldId == 32000021 /*龙脉争夺的地图*/)
            {
                if (m_uiltDragonVeinTweenPos != null && m_uiltDragonVeinTweenPos.Count > 0)
                {
                    for (int i = 0; i < m_uiltDragonVeinTweenPos.Count; ++i)
                    {
                        if (m_uiltDragonVeinTweenPos[i] != null)
                        {
                            m_uiltDragonVeinTweenPos[i].PlayReverse();
                        }
                    }
                    // A new Timer object is the callback key here, so StopAllSelf on this designer
                    // does not cancel this callback.
                    TimeCallBack.BeginForNormalCallBack(new TimeCallBack.Timer(),.5f, DeagonVeinAnimFinish);
                }
            }
            else
            {
                if (m_uiltDragonVeinTweenPos != null && m_uiltDragonVeinTweenPos.Count > 0)
                {
                    for (int i = 0; i < m_uiltDragonVeinTweenPos.Count; ++i)
                    {
                        if (m_uiltDragonVeinTweenPos[i] != null)
                        {
                            //主界面是动画隐藏的，不能直接执行动画
                            m_uiltDragonVeinTweenPos[i].gameObject.SetActive(true);
                            m_uiltDragonVeinTweenPos[i].PlayForward();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On stage or map change, the select-leader button and every PK popup root are hidden.
        /// </summary>
        void DelegateStageChange()
        {
            if(m_iUiLogic == null)
            {
                return;
            }

            if(m_uiSelectLeaderBtn != null)
            {
                m_uiSelectLeaderBtn.SetActive(false);
            }

            if (m_uiPkRoots != null)
            {
                for (int i = 0; i < m_uiPkRoots.Length; ++i)
                {
                    CTools.SetActive(m_uiPkRoots[i].m_uiRoot, false);
                }
            }
        }

        /// <summary>
        /// Only objects whose active state differs are touched. Showing also refreshes the level
        /// and experience-bar display.
        /// </summary>
        void ChangeMapForUiNeedShow(bool bNeedShowUI)
        {
            if (m_ltShowForNewPlayerTownUI == null)
            {
                return;
            }
            for (int i = 0; i < m_ltShowForNewPlayerTownUI.Count; ++i)
            {
                if (m_ltShowForNewPlayerTownUI[i] == null)
                {
                    continue;
                }
                if (m_ltShowForNewPlayerTownUI[i].activeSelf != bNeedShowUI)
                {
                    m_ltShowForNewPlayerTownUI[i].SetActive(bNeedShowUI);
                }
            }
            if (bNeedShowUI)
            {
                SetupPeakLevelOrLevelShow();
            }
        }

        void OnClickSelectLeaderBtn(GameObject obj)
        {
            m_iUiLogic.MoudlePlay.LogicDragonVein.UiDragonVeinSelectLeaderLogic.Open();
        }

        /// <summary>
        /// Deactivates the dragon-vein tweens after their reverse animation has had 0.5 s to play.
        /// </summary>
        void DeagonVeinAnimFinish(object iTarget)
        {
            if (m_uiltDragonVeinTweenPos != null && m_uiltDragonVeinTweenPos.Count > 0)
            {
                for (int i = 0; i < m_uiltDragonVeinTweenPos.Count; ++i)
                {
                    if (m_uiltDragonVeinTweenPos[i] != null)

                    {
                        m_uiltDragonVeinTweenPos[i].gameObject.SetActive(false);
                    }
                }
            }

        }

        /// <summary>
        /// Refreshes both channel signs from the saved chat settings. Init hooks it to
        /// EventSettingSave.
        /// </summary>
        void OnChangeQuickChatSetting()
        {
            if (m_uiSprQuickChatSign)
            {
                ToolsForUI.SetChannelMiniSpr(m_uiSprQuickChatSign, m_iUiLogic.MoudlePlay.Master.LogicSetting.ChatConfigSetter.m_aQuickChatChannel, this);
            }

            if (m_uiSprQuickVoiceSign)
            {
                ToolsForUI.SetChannelMiniSpr(m_uiSprQuickVoiceSign, m_iUiLogic.MoudlePlay.Master.LogicSetting.ChatConfigSetter.m_aQuickSoundChannel, this);
            }
        }

        void OnClickNpcList(GameObject go)
        {
            m_iUiLogic.MoudlePlay.LogicNpc.GetNpcService();
        }

        /// <summary>
        /// Returns early without RoleInfo. The normal layout is restored unless the player rides a
        /// car. Experience bars are refreshed (the peak bar only in PeakLevel mode), and handlers
        /// are removed before being added so they stay single. The clock, battery and network polls
        /// start here.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_iUiLogic.RoleInfo == null)
            {
                return;
            }

            if(m_iUiLogic.MoudlePlay.World.Self != null)
            {
                // While riding a car the layout is left as it is.
                if (m_iUiLogic.MoudlePlay.World.SelfController.VehicleActor is CCarSprite)
                { 
                }
                else
                {
                    OnGetOutTweenPosChange();
                }
            }
            else
            {
                OnGetOutTweenPosChange();
            }

   
            if (m_iUiLogic.CurrentLevelType == E_LevelType.PeakLevel)
            {
                // Old level and old experience are passed as 0. The handlers use only the new
                // values.
                OnRolePeakExpOrLevelUpdate(0, m_iUiLogic.RoleInfo.RolePeakLevel, 0, m_iUiLogic.RoleInfo.RolePeakExp);
            }
            OnRoleExpOrLevelUpdate(0, m_iUiLogic.RoleInfo.RoleLevel, 0, m_iUiLogic.RoleInfo.RoleExp);
            RefreshAlreadyHaveBuffList();
            ShowDragonVeinInfo();
            DelegateStageChange();
            UpdateQuickSettingOpenState();
            if (m_DoubleBtn != null)
            {
                UIEventListener.Get(m_DoubleBtn).onPress -= OnPressDoubleExp;
                UIEventListener.Get(m_DoubleBtn).onPress += OnPressDoubleExp;
            }

            RefreshMainUI(0, 0);
            m_iUiLogic.MoudlePlay.RoleInfo.UpdateDoubleExp -= RefreshMainUI;
            m_iUiLogic.MoudlePlay.RoleInfo.UpdateDoubleExp += RefreshMainUI;
            StartShowBattery();
            StartShowTime();
            StartShowNetStatus();

            SetTheVIPLevel();
        }

        void SetTheVIPLevel()
        {
            if (theVipLabel != null)
            {
                theVipLabel.text = "VIP" + CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel;
            }
        }
        
        /// <summary>
        /// The parameters are not read. It hides the four efficiency buttons, then shows the double
        /// label while DoubleExp is above 0, or else the button for ExpType: 100 high, 50 middle, 2
        /// or 10 low, and any other value high. Because HideBtns returns when any of the four is
        /// missing, a previously shown button stays visible then.
        /// </summary>
        void RefreshMainUI(int nLevelType, int nLevel)
        {
            HideBtns();
            if (m_iUiLogic.MoudlePlay.RoleInfo.DoubleExp > 0)
            {
                CommonDesigner.SetObjectVisable(m_DoubleLabelBtn, true);
            }
            else
            {
                switch (m_iUiLogic.MoudlePlay.RoleInfo.ExpType)
                {
                    case 100:   //高效
                        if (m_HighBtn != null)
                        {
                            CommonDesigner.SetObjectVisable(m_HighBtn, true);
                        }
                        break;

                    case 50:    //中等
                        if (m_MiddleBtn != null)
                        {
                            CommonDesigner.SetObjectVisable(m_MiddleBtn, true);
                        }
                        break;

                    case 2:     //低效
                    case 10:
                        if (m_LowBtn != null)
                        {
                            CommonDesigner.SetObjectVisable(m_LowBtn, true);
                        }
                        break;

                    default:    //播报0情况
                        if (m_HighBtn != null)
                        {
                            CommonDesigner.SetObjectVisable(m_HighBtn, true);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// While held it shows the double-experience amount, ExpType clamped to 0 to 100 as a
        /// percent (e.g. 150 shows "100%"), and current over needed experience. Release hides the
        /// detail.
        /// </summary>
        void OnPressDoubleExp(GameObject go,bool bPress)
        {
            if (bPress)
            {
                if (m_DoubleExpValue != null)
                {
                    m_DoubleExpValue.text = m_iUiLogic.RoleInfo.DoubleExp.ToString();
                }
                if (m_ExpPercent != null)
                {
                    m_ExpPercent.text = Mathf.Clamp(m_iUiLogic.RoleInfo.ExpType, 0, 100) + "%";
                }

                CommonDesigner.SetObjectVisable(m_DoubleObj, true);
                int nMaxExpValue = 0;
                int nExpValue = 0;
                // Below player_max_level the normal experience and need are used. At or above it
                // the peak values are used.
                if (m_iUiLogic.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
                {
                    nExpValue = m_iUiLogic.RoleInfo.RoleExp;
                    nMaxExpValue = m_iUiLogic.NextLevelNeedExp(m_iUiLogic.RoleInfo.RoleLevel);
                }
                else
                {
                    nExpValue = m_iUiLogic.RoleInfo.RolePeakExp;
                    nMaxExpValue = m_iUiLogic.NextPeakLevelNeedExp(m_iUiLogic.RoleInfo.RolePeakLevel);
                }

                if (m_ShowExpValue != null)
                {
                    m_ShowExpValue.text = ToolsForUI.GetOverCount(nExpValue) + "/" + ToolsForUI.GetOverCount(nMaxExpValue);
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_DoubleObj, false);
            }
        }

        /// <summary>
        /// Leaving a team hides the enter-instance button. Joining does not show it; team updates
        /// decide that.
        /// </summary>
        void TeamChange(bool bHaveTeam)
        {
            if (!bHaveTeam && m_objEnterInstance != null)
            {
                m_objEnterInstance.SetActive(false);
            }
        }

        /// <summary>
        /// Undoes Init: it unsubscribes, releases child panels, the buff pool, effects and timers,
        /// stops the repeating polls, clears m_iUiLogic and calls base.Release last. The first
        /// statements use m_iUiLogic before any check, so Release must follow a successful Init.
        /// </summary>
        public override void Release()
        {
            CLogicFight tmpFightLogic = m_iUiLogic.MoudlePlay.FightLogic;
            tmpFightLogic.EventSpriteUpdatePKState -= SpriteUpdatePKState;
            m_bUnionWarSceneLock = false;
            if (m_BtnMenuList != null)
            {
                for (int _ii = 0; _ii < m_BtnMenuList.Count; _ii++)
                {
                    if (m_BtnMenuList[_ii] != null)
                    {
                        m_BtnMenuList[_ii].Release();
                    }
                }
            }

            if (m_AmuletBtn != null)
            {
                m_AmuletBtn.Release();
            }

            if (m_ChangeCareerBtn != null)
            {
                m_ChangeCareerBtn.Release();
            }

            if (m_objRedBag != null)
            {
                m_iUiLogic.RemovePanel(m_objRedBag);
                m_objRedBag = null;
            }

            m_iUiLogic.EventRedBag = null;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventReset -= OnReset;
                m_iUiLogic.EventLittleMapTypeChange -= OnLittleMapTypeChange;
                if (m_iUiLogic.SelfSprite != null)
                {
                    CSprite aSprite = m_iUiLogic.SelfSprite as CSprite;

                    aSprite.EventUpdateBuff -= OnBuffUpdate;

                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HpValue, OnSelfHpChange);
                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnSelfHpChange);
                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.EnergyValue, OnSelfEnergyChange);
                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.EnergyMax, OnSelfEnergyChange);
                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.ShieldValue, OnSelfShieldChange);
                    m_iUiLogic.SelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.TempAttack, OnSelfTempAttackChange);
                }

                if (m_iUiLogic.MoudlePlay != null)
                {
                    m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshGsValue -= new CRoleInfo.DelegateGsValueRefresh(OnRefreshGsValue);
                    m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshHeadFrame -= RefreshHeadFrame; //取消刷新头像框事件
                    CLogicInteractionAim aInteractionAimLogic = m_iUiLogic.MoudlePlay.InteractionAimLogic;
                    aInteractionAimLogic.EventChangeAim -= RefreshAimInfo;

                    UiSettingLogic tmpSettingLogic = m_iUiLogic.MoudlePlay.Master.LogicSetting;
                    tmpSettingLogic.EventSettingSave -= OnChangeQuickChatSetting;

                    CLogicNpc aLogic = m_iUiLogic.MoudlePlay.LogicNpc;
                    aLogic.EventServiceRangeNpcCountChange -= OnSetviceRangeNpcCountChange;

                    CLogicTeam aTeamLogic = m_iUiLogic.MoudlePlay.TeamLogic;
                    aTeamLogic.EventTeamInfoUpdate -= TeamInfoUpdate;
                    m_iUiLogic.EventUpdateTeamInfo -= TriggerTeamInfoUpdate;

                    CLogicDragonVein aDragonVien = m_iUiLogic.MoudlePlay.LogicDragonVein;
                    aDragonVien.EventDragonVeinStartOrEndChange -= OnRefreshDragonVeinStateChange;

                    CDragonVeinInfoBattle aDugonInfoBattle = m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo;
                    aDugonInfoBattle.EventStageChange -= DelegateStageChange;

                    m_iUiLogic.MoudlePlay.EventChangingMap -= DelegateStageChange;

                    CLogicUi tmpLogicUi = m_iUiLogic.MoudlePlay.LogicUi;
                    tmpLogicUi.EventUpdateMainFunction -= UpdateMenuFunc;

                    CLogicFight aFightLogic = m_iUiLogic.MoudlePlay.FightLogic;
                    aFightLogic.EventUpdateFightState -= OnChangeFightState;

                    CLogicMount aMountLogic = m_iUiLogic.MoudlePlay.LogicMount;
                    aMountLogic.EventPutOnMountSuccess -= OnMountPutOnStateChange;

                    var tmpLogicActivity = m_iUiLogic.MoudlePlay.LogicActivity;
                    tmpLogicActivity.EventDiggingTreasureOpenQuickUse -= InitQuickUsePos;

                    m_iUiLogic.MoudlePlay.theVIPMsgRefresh -= SetTheVIPLevel;

                    CLogicSocial tmpsocialLogic = m_iUiLogic.MoudlePlay.SocialLogic;
                    tmpsocialLogic.EventRefreshReceiveGift -= RefreshReceiveGift;
                }

                m_iUiLogic.EventHideTipsbuttonActive -= HideTipsbuttonActive;
                m_iUiLogic.EventNpcTalkHideTheTeam -= EventNpcTalkHideTheTeam;
                m_iUiLogic.EventNewFunctionAnimator -= StartNewFunctionAnimator;
                m_iUiLogic.EventTeamChange -= TeamChange;

                m_iUiLogic.EventOrganInstanceGateCollison -= TriggerInstanceGate;
                m_iUiLogic.EventCandleStateChange -= OnCandleStateChange;
                m_iUiLogic.EventRoleExpOrLevelUpdate -= OnRoleExpOrLevelUpdate;
                m_iUiLogic.EventRoleExpOrLevelUpdate -= DelayRefreshTopGradeState;

                m_iUiLogic.EventRolePeakExpOrLevelUpdate -= OnRolePeakExpOrLevelUpdate;

                m_iUiLogic.EventExpPlusUpdate -= OnExpPlusUpdate;

                m_iUiLogic.OnUpdateDoubleExp -= OnUpdateDoubleExp;
                m_iUiLogic.MoudlePlay.RoleInfo.UpdateDoubleExp -= RefreshMainUI;

                m_iUiLogic.EventLadderHideTheInterface -= LadderHideTheInterface;
                m_iUiLogic.EventCarInfoChange -= OnCarPassengerChange;

                m_iUiLogic.EventHideTipsbutton = null;

                m_iUiLogic.EventChangeMapForUiNeedShow -= ChangeMapForUiNeedShow;

                CLogicHonor tmpLogicHonor = m_iUiLogic.MoudlePlay.HonorLogic;
                tmpLogicHonor.EventUpdateHonorLevel -= RefreshHonor;
                m_iUiLogic.RefreshTheFuncNoticeInfo -= SetTheUIofFunctionNotice;

                CLogicUi tmpLogicUI = m_iUiLogic.MoudlePlay.LogicUi;
                tmpLogicUI.EventUpdateMainFunction -= UpdateQuickSettingOpenState;

                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeStateChange -= OnUnionInvadeStateChange;
                m_iUiLogic.RefreshTheButtns = null;


                m_iUiLogic.MoudlePlay.LogicUi.EventSuperVipFunBtnShow -= OnSuperVipFunBtnShowChange;

                if (MainMenuRedPointPanel != null)
                {
                    MainMenuRedPointPanel.Release(false);
                }
                if (BackPackRedPoint != null)
                {
                    BackPackRedPoint.Release(false);
                }
                if (m_objEnterInstance != null)
                {
                    m_objEnterInstance.SetActive(false);
                }

                if (m_aAnimNormalPanel != null)
                {

                    m_aAnimNormalPanel.Release();
                    m_aAnimNormalPanel = null;
                }
                if (m_aAnimElitePanel != null)
                {
                    m_aAnimElitePanel.Release();
                    m_aAnimElitePanel = null;
                }
                if (m_aAnimBossPanel != null)
                {
                    m_aAnimBossPanel.Release();
                    m_aAnimBossPanel = null;
                }
                if (Function_Notice_Effect != null)
                {
                    RemoveUiEffect(91101164, Function_Notice_Effect.transform, ref Function_Notice_EffectKey);
                }
                if (m_aAnimOtherPlayerPanel != null)
                {
                    m_aAnimOtherPlayerPanel.Release();
                    m_aAnimOtherPlayerPanel = null;
                }
                if (m_aAnimNpcPanel != null)
                {
                    m_aAnimNpcPanel.Release();
                    m_aAnimNpcPanel = null;
                }
                if (m_uiReceiveGiftHintPanel != null)
                {
                    m_uiReceiveGiftHintPanel.Release();
                    UiLogic.RemovePanel(m_uiReceiveGiftHintPanel.gameObject);
                    m_uiReceiveGiftHintPanel = null;
                }

                // Clearing the path makes the next RefreshAimInfo treat any target as a new kind.
                m_strCurrentAnimInfoPath = string.Empty;

                BomberUiLogicBase aUiLoading = CGameMaster.Instance.UiLoading;
                aUiLoading.EventOpenFinish -= HandleLoadingStart;
                CGameMaster.Instance.UiLoading.EventLoadingRealClose -= HandleLoadingEnd;

                // Restores the hook position in case the loading screen is still holding it
                // off-screen.
                HideGameObjectByZ(m_aNewMainFunctionHookObj, false);

                // Icons return to the pool before the pool itself is released and its callbacks
                // are removed.
                ToolsForUI.ClearPanelListPools<UiBuffIconPanel>(GetUIBuffLongIconPanel(), m_ltSmallBuff);
                if (m_BuffLongIconPools != null)
                {
                    m_BuffLongIconPools.Release();
                    m_BuffLongIconPools.OnInitializationItem -= OnBuffLongIconCreate;
                    m_BuffLongIconPools.OnReleaseItem -= OnBuffIconRelease;
                    m_BuffLongIconPools = null;
                }

                if (m_uiRedPointPanel != null)
                {
                    m_uiRedPointPanel.Release(true);
                }
            }
            if (topGradeEffectLoader != null)
            {
                topGradeEffectLoader.Release();
                topGradeEffectLoader = null;
            }
            if(m_uiServerLevelSealPanel!=null)
            {
                m_uiServerLevelSealPanel.UiLogic = null;
                m_uiServerLevelSealPanel.Release();
            }
            RemoveNewFunctionAnimatorPanel();

            StopShowTime();

            StopShowBattery();

            StopShowNetStatus();

            // Cancels callbacks keyed on this designer, which includes the new-function cleanup
            // timer.
            TimeCallBack.StopAllSelf(this);

            if (m_UpdateAppStateEff != null)
            {
                m_UpdateAppStateEff.SetActive(false);
            }
            m_iUiLogic.MoudlePlay.EventShowUpdateAppStateNotify -= ShowUpdateAppEff;

            UICamera.onClick -= OnClickAnyUi;
            // Handlers that still fire after this point would dereference null.
            m_iUiLogic = null;

            if (m_newFuncEffect != null)
            {
                m_newFuncEffect.Release();
            }

            UICamera.onClick -= OnClickPkZheZhao;

            base.Release();
        }

        /// <summary>
        /// Only when the function menu is showing: OnClickMenu is called and the quick-use window
        /// is opened.
        /// </summary>
        void InitQuickUsePos()
        {
            if (m_iUiLogic.uiMenuFunctionShowState)
            {
                OnClickMenu();
                m_iUiLogic.MoudlePlay.LogicActivity.OpenQuickUse();
            }
        }

        /// <summary>
        /// Cancels callbacks keyed on the normal-layout list, then activates the car-layout tweens
        /// and plays them forward.
        /// </summary>
        void ShowNextTweenPos(object iTarget)
        {
            TimeCallBack.StopAllSelf(m_arrTweenPosition);
            if (m_arrCarTweenPosition != null && m_arrCarTweenPosition.Count > 0)
            {
                for (int i = 0; i < m_arrCarTweenPosition.Count; ++i)
                {
                    m_arrCarTweenPosition[i].gameObject.SetActive(true);
                    m_arrCarTweenPosition[i].PlayForward();
                }
            }
        }

        /// <summary>
        /// The host gets the car layout. Anyone else, including a passenger who leaves, gets the
        /// normal layout.
        /// </summary>
        void OnCarPassengerChange(bool bHost)
        {
            if (bHost)
            {
                OnGetOnTweenPosChange();
            }
            else
            {
                OnGetOutTweenPosChange();
            }
        }

        /// <summary>
        /// Reverses the normal tweens and deactivates them 0.5 s later. The callback key is the car
        /// list, so OnGetOutTweenPosChange and ShowOldTweenPos share the same key.
        /// </summary>
        void OnGetOnTweenPosChange()
        {
            if (m_arrTweenPosition != null && m_arrTweenPosition.Count > 0)
            {
                for (int i = 0; i < m_arrTweenPosition.Count; ++i)
                {
                    if (m_arrTweenPosition[i] != null)
                    {
                        m_arrTweenPosition[i].PlayReverse();
                    }
                }
                TimeCallBack.BeginForNormalCallBack(m_arrCarTweenPosition, .5f, ShowOnTweenPos);
            }
        }

        /// <summary>
        /// Deactivates the normal-layout objects once their reverse tween has run.
        /// </summary>
        void ShowOnTweenPos(object iTarget)
        {
            for (int i = 0; i < m_arrTweenPosition.Count; ++i)
            {
                if (m_arrTweenPosition[i] != null)
                {
                    m_arrTweenPosition[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Restores the normal layout after 0.5 s, keyed on the car list.
        /// </summary>
        void OnGetOutTweenPosChange()
        {
            TimeCallBack.BeginForNormalCallBack(m_arrCarTweenPosition, .5f, ShowOldTweenPos);
        }

        /// <summary>
        /// Reactivates the normal tweens, plays them forward, and then removes any callbacks still
        /// registered under the car-list key.
        /// </summary>
        void ShowOldTweenPos(object iTarget)
        {
            if (m_arrTweenPosition != null && m_arrTweenPosition.Count > 0)
            {
                for (int i = 0; i < m_arrTweenPosition.Count; ++i)
                {
                    if (m_arrTweenPosition[i] != null)
                    {
                        m_arrTweenPosition[i].gameObject.SetActive(true);
                        m_arrTweenPosition[i].PlayForward();
                    }
                }
                //移除刚才保留的时间回调
                TimeCallBack.StopAllSelf(m_arrCarTweenPosition);
            }
        }

        /// <summary>
        /// Both bars take the same buffed colour, decided by HaveExpPlus.
        /// </summary>
        void SetupExpBuffed()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            if (m_aProgressYellow != null)
            {
                m_aProgressYellow.SetBuffed(m_iUiLogic.HaveExpPlus());
            }
            if (m_aProgressBlue != null)
            {
                m_aProgressBlue.SetBuffed(m_iUiLogic.HaveExpPlus());
            }
        }
        void OnExpPlusUpdate()
        {
            SetupExpBuffed();
        }

        /// <summary>
        /// Count changes from the NPC logic. Any positive count shows the list button.
        /// </summary>
        void OnSetviceRangeNpcCountChange(int nCount)
        {
            if (m_objInRangeNpcList != null)
            {
                m_objInRangeNpcList.SetActive(nCount > 0);
            }
        }

        /// <summary>
        /// Null and hidden buffs are ignored. Append adds an icon only while fewer than four exist
        /// and no icon has the same buff id, so a fifth buff is dropped until
        /// RefreshAlreadyHaveBuffList runs again. Remove and Update act on the first icon with a
        /// matching id.
        /// </summary>
        void OnBuffUpdate(int nSpriteID, CBuffData aBuffData, E_BuffUpdateType eType)
        {
            if (aBuffData == null)
            {
                return;
            }

            if (aBuffData.nIsHide==1)
            {
                return;
            }

            switch (eType)
            {
                case E_BuffUpdateType.Append:
                    {
                        if (m_ltSmallBuff.Count < 4)
                        {
                            bool bSameFlag = false;
                            for (int iBuff = 0; iBuff < m_ltSmallBuff.Count; ++iBuff)
                            {
                                if (m_ltSmallBuff[iBuff].BuffID == aBuffData.nBuffID)
                                {
                                    bSameFlag = true;
                                    break;
                                }
                            }
                            if (bSameFlag)
                            {
                                return;
                            }

                                // Spawn reuses a pooled icon or creates one through
                                // OnBuffLongIconCreate.
                                UiBuffIconPanel tmpUIBuffLoadPanel = GetUIBuffLongIconPanel().Spawn(null);

                                if (tmpUIBuffLoadPanel != null)
                                {
                                    tmpUIBuffLoadPanel.UiLogic = UiLogic;
                                    tmpUIBuffLoadPanel.Init();
                                    // Re-parented and zeroed on every spawn, because a reused icon
                                    // may keep its old transform state.
                                    tmpUIBuffLoadPanel.gameObject.transform.parent = m_aTableLongTimeBuff.transform;
                                    tmpUIBuffLoadPanel.gameObject.transform.localPosition =Vector3.zero;
                                    tmpUIBuffLoadPanel.SetBuffData(aBuffData, UiBuffIconPanel.E_ShowType.ShowOnlyIcon, OnClickBuff);
                                    m_ltSmallBuff.Add(tmpUIBuffLoadPanel);

                                }
                                else
                                {
                                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_BuffModel.prefabCan't Find <UiBuffIconPanel> Script");
                                    return;
                                }

                                m_aTableLongTimeBuff.Reposition();
                        }
                    }
                    break;
                case E_BuffUpdateType.Remove:
                    {
                        for (int iBuff = 0; iBuff < m_ltSmallBuff.Count; ++iBuff)
                        {
                            if (m_ltSmallBuff[iBuff] != null && m_ltSmallBuff[iBuff].BuffID == aBuffData.nBuffID)
                            {
                                // The icon is released and unbound before it goes back to the pool
                                // and leaves the list, and break stops after the first match.
                                m_ltSmallBuff[iBuff].Release();
                                m_ltSmallBuff[iBuff].UiLogic = null;
                                GetUIBuffLongIconPanel().Despawn(m_ltSmallBuff[iBuff]);
                                m_ltSmallBuff.RemoveAt(iBuff);
                                m_aTableLongTimeBuff.Reposition();
                                break;
                            }
                        }
                    }
                    break;
                case E_BuffUpdateType.Update:
                    {
                        for (int iBuff = 0; iBuff < m_ltSmallBuff.Count; ++iBuff)
                        {
                            if (m_ltSmallBuff[iBuff].BuffID == aBuffData.nBuffID)
                            {
                                m_ltSmallBuff[iBuff].UpdateBuffData(aBuffData);
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Small icons open the full buff list and then invoke the close callback. Timed icons open
        /// the single-buff info and hand the callback to it.
        /// </summary>
        void OnClickBuff(CBuffData aData, UiBuffIconPanel.E_ShowType eType, UiBuffTipsLogic.DelegateBuffTipsClose evtCallBack)
        {                   
            switch (eType)
            {
                case UiBuffIconPanel.E_ShowType.ShowOnlyIcon:
                    {
                        OpenBuffList(null);
                        if (evtCallBack != null)
                        {
                            evtCallBack();
                        }
                    }
                    break;
                case UiBuffIconPanel.E_ShowType.ShowIconTimeCount:
                    {
                        m_iUiLogic.OpenBuffInfo(aData, evtCallBack);
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the buff list only when at least one icon is shown.
        /// </summary>
        void OpenBuffList(GameObject aSender)
        {
            if(m_ltSmallBuff.Count > 0)
            {
                m_iUiLogic.OpenBuffList();
            }
        }

        /// <summary>
        /// PeakLevel mode shows the peak background and the yellow bar and hides the blue one.
        /// Other modes do the reverse. If GetOtherPlayerLevel returns true, the peak background is
        /// made visible again even outside PeakLevel mode. The label shows iLevel as filled in by
        /// that call, starting from 0.
        /// </summary>
        void SetupPeakLevelOrLevelShow()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            if (m_iUiLogic.CurrentLevelType == E_LevelType.PeakLevel)
            {
                if (m_objPeakLevel != null)
                {
                    m_objPeakLevel.SetActive(true);
                }
                if (m_aProgressYellow != null)
                {
                    m_aProgressYellow.SetActive(true);
                }
                if (m_aProgressBlue != null)
                {
                    m_aProgressBlue.SetActive(false);
                }
            }
            else
            {
                if (m_objPeakLevel != null)
                {
                    m_objPeakLevel.SetActive(false);
                }
                if (m_aProgressYellow != null)
                {
                    m_aProgressYellow.SetActive(false);
                }
                if (m_aProgressBlue != null)
                {
                    m_aProgressBlue.SetActive(true);
                }
            }
            int iLevel = 0;
            if (CommonLogicDesigner.GetOtherPlayerLevel(m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel, m_iUiLogic.MoudlePlay.RoleInfo.RolePeakLevel, ref iLevel))
            {
                CommonDesigner.SetObjectVisable(m_objPeakLevel, true);
            }
            if (m_aLabelLevel != null)
            {
                m_aLabelLevel.text = iLevel.ToString();
            }
        }

        /// <summary>
        /// The peak bar fill is the new experience over the next peak level's need, clamped to 0 to
        /// 1, e.g. 250 of 1000 gives 0.25 and "25%". A need of 0 or less gives 0.
        /// </summary>
        void OnRolePeakExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            SetupPeakLevelOrLevelShow();
            if (m_aProgressYellow != null)
            {
                int iLevelNeed = m_iUiLogic.NextPeakLevelNeedExp(nNewLevel);
                if (iLevelNeed <= 0)
                {
                    m_aProgressYellow.Value = 0;
                }
                else
                {
                    m_aProgressYellow.Value = Mathf.Clamp((float)nNewExp / iLevelNeed, 0, 1);
                }
            }
            SetPeakLevelNewFunBtn();
        }

        void OnUpdateDoubleExp(int nLevelType, int nLevel)
        {
            // The same experience kind is chosen as in OnPressDoubleExp, so the fill and the
            // detail text agree.
            int nMaxExp = 0;
            int nExp = 0;
            if (m_iUiLogic.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
            {
                nExp = m_iUiLogic.RoleInfo.RoleExp;
                nMaxExp = m_iUiLogic.NextLevelNeedExp(m_iUiLogic.RoleInfo.RoleLevel);
            }
            else
            {
                nExp = m_iUiLogic.RoleInfo.RolePeakExp;
                nMaxExp = m_iUiLogic.NextPeakLevelNeedExp(m_iUiLogic.RoleInfo.RolePeakLevel);
            }
            // Double-experience fill is (current experience + pending double experience)
            // divided by the need for the next level, e.g. 300 exp plus 200 double against a need
            // of 1000 gives 0.5. The numerator uses the same experience kind as the divisor, a
            // need of zero or less gives 0, and the result is not clamped, so it can pass 1
            // when the double pool outgrows the remaining need.
            float fDoubleValue = nMaxExp > 0 ? (float)(nExp + m_iUiLogic.RoleInfo.DoubleExp) / nMaxExp : 0f;

            // Both bars receive the same fill, so the value is correct whichever bar
            // SetupPeakLevelOrLevelShow has made visible.
            m_aProgressYellow.DoubleExpValue = fDoubleValue;
            m_aProgressBlue.DoubleExpValue = fDoubleValue;

            if (m_DoubleExpIcon != null)
            {
                m_DoubleExpIcon.fillAmount = fDoubleValue;
            }

            if (m_ShowExpValue != null)
            {
                m_ShowExpValue.text = ToolsForUI.GetOverCount(nExp) + "/" + ToolsForUI.GetOverCount(nMaxExp);
            }
        }
        /// <summary>
        /// The blue bar fill is the new experience over the next level's need, clamped, e.g. 600 of
        /// 800 gives 0.75. A need of exactly 0 gives 0. A negative need produces a negative ratio
        /// that the clamp turns into 0.
        /// </summary>
        void OnRoleExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            SetupPeakLevelOrLevelShow();

            SetPeakLevelNewFunBtn();

            if (m_aProgressBlue != null)
            {
                int iLevelNeed = m_iUiLogic.NextLevelNeedExp(nNewLevel);
                if (iLevelNeed == 0)
                {
                    m_aProgressBlue.Value = 0;
                    return;
                }
                m_aProgressBlue.Value = Mathf.Clamp((float)nNewExp / iLevelNeed, 0, 1);
            }
        }

        void DelayRefreshTopGradeState(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {

        }

        /// <summary>
        /// Sets the sex-specific head icon and the frame, then (only if a self sprite exists) the
        /// honor title and all bars.
        /// </summary>
        void InitHeadInfo()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            if (m_iUiLogic.MoudlePlay.RoleInfo != null)
            {
                if (m_aHeadIcon != null)
                {
                    SetIcon(m_aHeadIcon, m_iUiLogic.MoudlePlay.RoleInfo.RoleBaseData.GetHeadIconBySex(m_iUiLogic.MoudlePlay.RoleInfo.Sex));
                }
            }
            RefreshHeadFrame(); //刷新头像框

            if (m_iUiLogic.SelfSprite == null)
            {
                return;
            }
            RefreshHonor(EHonorArticleType.None);

            // The arguments are placeholders: each handler reads the current property values
            // itself.
            OnSelfHpChange(0, 0);
            OnSelfEnergyChange(0, 0);
            OnSelfShieldChange(0, 0);
            OnSelfTempAttackChange(0, 0);
        }

        /// <summary>
        /// The frame is hidden when nHeadFrameId is 0. Otherwise its sprite comes from
        /// HeadFrameData, and an id missing from that table keeps whatever sprite was there.
        /// </summary>
        void RefreshHeadFrame()
        {
            if (m_aHeadFrameIcon != null && m_iUiLogic.MoudlePlay.RoleInfo != null)
            {
                CommonDesigner.SetObjectVisable(m_aHeadFrameIcon, m_iUiLogic.MoudlePlay.RoleInfo.nHeadFrameId != 0);
                if (m_iUiLogic.MoudlePlay.RoleInfo.nHeadFrameId != 0)
                {
                    HeadFrameData data = null;
                    if (HeadFrameData.Dict.TryGetValue(m_iUiLogic.MoudlePlay.RoleInfo.nHeadFrameId, out data) && data != null)
                    {
                        SetIcon(m_aHeadFrameIcon, data.headframe_main_resource);
                    }
                }
            }
        }
        
        /// <summary>
        /// Only the None type refreshes the title. Events with any other honor type are ignored.
        /// </summary>
        void RefreshHonor(EHonorArticleType eType = EHonorArticleType.None)
        {
            if (eType == EHonorArticleType.None && m_iUiLogic != null && m_iUiLogic.RoleInfo != null)
            {
                SetHonorIconByID(m_atitle, m_iUiLogic.RoleInfo.HonorLevel,m_iUiLogic.RoleInfo.JobID);
            }
        }

        /// <summary>
        /// Sets the level and GS labels once at Init. Later GS changes go through the delayed
        /// animation instead.
        /// </summary>
        void InitRoleInfo()
        {
            if (m_iUiLogic.MoudlePlay.RoleInfo != null)
            {
                int iLevel = 0;
                if (CommonLogicDesigner.GetOtherPlayerLevel(m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel, m_iUiLogic.MoudlePlay.RoleInfo.RolePeakLevel, ref iLevel))
                {
                    CommonDesigner.SetObjectVisable(m_objPeakLevel, true);
                }
                if (m_aLabelLevel != null)
                {
                    m_aLabelLevel.text = iLevel.ToString();
                }
                if (m_aLabelGS != null)
                {
                    m_aLabelGS.text = m_iUiLogic.MoudlePlay.RoleInfo.GsValue.ToString();
                }
            }
        }

        // 切换目标为附近的怪物
        [BomberUiMethodEditor]
        public void ChangeAim()
        {
            // Cycles the target to a nearby monster. m_logicInteractionAim is set in Init, so this
            // must not run earlier.
            m_logicInteractionAim.TabChangeAim(CSprite.ESpriteType.Monster, 0, true);
        }

        /// <summary>
        /// Returns unless the dragon-vein logic allows detail info. The current panel is hidden
        /// first. A null target clears the stored path. Otherwise the target's aim config picks a
        /// prefab path and a cached panel: cached panels are re-parented and refreshed, and missing
        /// ones are loaded and stored in the cache slot for their kind.
        /// </summary>
        void RefreshAimInfo(CSprite aAim)
        {
            if (!CGameMaster.Instance.MoudlePlay.LogicDragonVein.IsNeedShowTheDetailInfo)
            {
                return;
            }
            if (m_aAimInfoPanel != null)
            {
                m_aAimInfoPanel.SetActive(false);
            }
            if (aAim == null)
            {
                if (m_aAimInfoPanel != null)
                {
                    m_aAimInfoPanel.SetActive(false);
                }
                m_strCurrentAnimInfoPath = string.Empty;
                return;
            }
            SpriteCommonConfig tSpriteCommonConfig = aAim.GetCommonConfig();
            // Targets without a config, with bAimShow false or without an aim config show no
            // panel, and the stored path is left unchanged.
            if (tSpriteCommonConfig == null || tSpriteCommonConfig.bAimShow == false || tSpriteCommonConfig.aAimConfig == null)
            {
                return;
            }
            // Non-monster targets pass this default type to SetData.
            MonsterData.EType eSpriteTempType = MonsterData.EType.TownBoss;
            string infoPanelPath = string.Empty;
            if (tSpriteCommonConfig.aAimConfig.eType == UIAimConfig.AimType.Monster)
            {
                if (tSpriteCommonConfig.aAimConfig.aPara == null || !(tSpriteCommonConfig.aAimConfig.aPara is MonsterData.EType))
                {
                    return;
                }
                eSpriteTempType = (MonsterData.EType)tSpriteCommonConfig.aAimConfig.aPara;
                switch (eSpriteTempType)
                {
                    case MonsterData.EType.TownBoss:
                        {
                            // In each of these boss and instance contexts the method returns with
                            // the panel already hidden and the stored path unchanged, since
                            // another window shows this boss.
                            if (m_iUiLogic.MoudlePlay.SamsaraLogic.BSamsaraChallengeStateIsInBoss)
                            {
                                //处于轮回场景挑战boss中
                                return;
                            }
                            if (m_iUiLogic.MoudlePlay.MyUiSamsaraBossLogic != null
                                && m_iUiLogic.MoudlePlay.MyUiSamsaraBossLogic.IsShowing 
                                && m_iUiLogic.MoudlePlay.MyUiSamsaraBossLogic.BossId == aAim.SpriteId)
                            {
                                //已经显示轮回场景boss信息
                                return;
                            }
                            if (m_iUiLogic.MoudlePlay.LogicWorldBoss.UiWorldBossUnderWay != null &&
                                m_iUiLogic.MoudlePlay.LogicWorldBoss.UiWorldBossUnderWay.IsShowing &&
                                m_iUiLogic.MoudlePlay.LogicWorldBoss.UiWorldBossUnderWay.BossId == aAim.SpriteId)
                            {
                                //已经显示世界boss信息
                                return;
                            }

                            if(m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade ||
                                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvadeBossContend)
                            {
                                //已经处于公会入侵场景中
                                return;
                            }

                            if(m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.IsInUnionInstance)
                            {
                                //已经处于异象副本场景中
                                return;
                            }

                            if(m_iUiLogic.MoudlePlay.LogicSoloBoss.IsInSoloBoss)
                            {
                                //已经处于单人副本场景中
                                return;
                            }

                            infoPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_BOSSMonster_Model.prefab";

                            // The same check appears in every branch: a different path hides the
                            // current panel and the same path shows it again, before the cache
                            // slot for the new kind becomes current.
                            if (m_aAimInfoPanel != null)
                            {
                                if (infoPanelPath != m_strCurrentAnimInfoPath)
                                {
                                    m_aAimInfoPanel.SetActive(false);
                                }
                                else
                                {
                                    m_aAimInfoPanel.SetActive(true);
                                }
                            }
                            m_aAimInfoPanel = m_aAnimBossPanel;
                        }
                        break;
                    case MonsterData.EType.Elite:
                        {
                            infoPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_EliteMonster_Model.prefab";
                            if (m_aAimInfoPanel != null)
                            {
                                if (infoPanelPath != m_strCurrentAnimInfoPath)
                                {
                                    m_aAimInfoPanel.SetActive(false);
                                }
                                else
                                {
                                    m_aAimInfoPanel.SetActive(true);
                                }
                            }
                            m_aAimInfoPanel = m_aAnimElitePanel;
                        }
                        break;
                    case MonsterData.EType.Normal:
                        {
                            infoPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_SmallMonster_Model.prefab";
                            if (m_aAimInfoPanel != null)
                            {
                                if (infoPanelPath != m_strCurrentAnimInfoPath)
                                {
                                    m_aAimInfoPanel.SetActive(false);
                                }
                                else
                                {
                                    m_aAimInfoPanel.SetActive(true);
                                }
                            }
                            m_aAimInfoPanel = m_aAnimNormalPanel;
                        }
                        break;
                    default:
                        break;
                }

            }
            else if (tSpriteCommonConfig.aAimConfig.eType == UIAimConfig.AimType.OtherPlayer)
            {
                infoPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_OtherPeople_Model.prefab";
                if (m_aAimInfoPanel != null)
                {
                    if (infoPanelPath != m_strCurrentAnimInfoPath)
                    {
                        m_aAimInfoPanel.SetActive(false);
                    }
                    else
                    {
                        m_aAimInfoPanel.SetActive(true);
                    }
                }
                m_aAimInfoPanel = m_aAnimOtherPlayerPanel;
            }
            else if (tSpriteCommonConfig.aAimConfig.eType == UIAimConfig.AimType.Npc)
            {
                infoPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_NPC_Model.prefab";
                if (m_aAimInfoPanel != null)
                {
                    if (infoPanelPath != m_strCurrentAnimInfoPath)
                    {
                        m_aAimInfoPanel.SetActive(false);
                    }
                    else
                    {
                        m_aAimInfoPanel.SetActive(true);
                    }
                }
                m_aAimInfoPanel = m_aAnimNpcPanel;
            }

            m_strCurrentAnimInfoPath = infoPanelPath;
            if (m_aAimInfoPanel != null)
            {
                m_aAimInfoPanel.SetActive(true);
                m_aAimInfoPanel.SetData(aAim, eSpriteTempType);
                // The parent is chosen anew each time, so a cached panel moves between the
                // new-union-war anchor and the normal anchor as the mode changes.
                m_aAimInfoPanel.transform.SetParent(m_iUiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle ? m_objAimInfoFatherInNewUnionWar.transform : m_objAimInfoFather.transform);
                m_aAimInfoPanel.transform.position = m_iUiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle ? m_objAimInfoFatherInNewUnionWar.transform.position : m_objAimInfoFather.transform.position;
            }
            else
            {
                // First use of this kind: the prefab is instantiated under the chosen anchor and
                // given the window depth and data.
                GameObject obj = m_iUiLogic.AddPanelWithPathAndLoacalData(infoPanelPath, m_iUiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle ? m_objAimInfoFatherInNewUnionWar.transform : m_objAimInfoFather.transform);
                if (obj == null)
                {
                    BLog.E(infoPanelPath + "Can't Load GameObject");
                    return;
                }
                UiMainWndAimInfoPanel aimInfoScript = obj.GetComponent<UiMainWndAimInfoPanel>();
                // A prefab without the panel script is destroyed at once, so no broken instance is
                // cached.
                if (aimInfoScript == null)
                {
                    BLog.E(infoPanelPath + "Can't Find <UiMainWndAimInfoPanel> Script");
                    m_iUiLogic.RemovePanel(obj);
                    return;
                }
                aimInfoScript.SetWindowDepth(m_iUiLogic.WindowDepth);
                aimInfoScript.UiLogic = m_iUiLogic;
                aimInfoScript.SetData(aAim, eSpriteTempType);
                m_aAimInfoPanel = aimInfoScript;
                // Stores the new instance in the cache slot for its kind so later targets of that
                // kind reuse it.
                if (tSpriteCommonConfig.aAimConfig.eType == UIAimConfig.AimType.Monster)
                {
                    eSpriteTempType = (MonsterData.EType)tSpriteCommonConfig.aAimConfig.aPara;
                    switch (eSpriteTempType)
                    {
                        case MonsterData.EType.TownBoss:
                            m_aAnimBossPanel = m_aAimInfoPanel;
                            break;
                        case MonsterData.EType.Elite:
                            m_aAnimElitePanel = m_aAimInfoPanel;
                            break;
                        case MonsterData.EType.Normal:
                            m_aAnimNormalPanel = m_aAimInfoPanel;
                            break;
                        default:
                            break;
                    }
                }
                else if (tSpriteCommonConfig.aAimConfig.eType == UIAimConfig.AimType.OtherPlayer)
                {
                    m_aAnimOtherPlayerPanel = m_aAimInfoPanel;
                }
                else if (tSpriteCommonConfig.aAimConfig.eType == UIAimConfig.AimType.Npc)
                {
                    m_aAnimNpcPanel = m_aAimInfoPanel;
                }
            }
        }
        /// <summary>
        /// Shows the old value at once, cancels any pending start and schedules a one-second count
        /// to the new value after LabelGSRefreshWaitTime. Back-to-back changes restart the wait,
        /// e.g. 1000→1200 then 1200→1500 within the wait jumps the label to 1200 and later counts
        /// 1200→1500.
        /// </summary>
        void OnRefreshGsValue(int nOldGsValue, int nNowGsValue)
        {
            _nGsAnimationFromValue = nOldGsValue;
            _nGsAnimationToValue = nNowGsValue;
            TimeCallBack.StopAllSelf(m_GsUpDelyTimer);
            if (m_aLabelGS != null)
            {
                m_aLabelGS.text = nOldGsValue.ToString();
            }
            TimeCallBack.DelegateNormalCallBack evtCallBack = delegate (System.Object obj)
            {
                // Stops a count already running on the label before starting a new one.
                TimeCallBack.StopAllSelf(m_aLabelGS);
                TimeCallBack.BeginForFactorCallBack(m_aLabelGS, 1f, GsAnimationCallBack);
            };
            TimeCallBack.BeginForNormalCallBack(m_GsUpDelyTimer, LabelGSRefreshWaitTime, evtCallBack);
        }

        /// <summary>
        /// Linear interpolation, truncated to an integer, e.g. 1000→1200 at factor 0.25 gives 1050.
        /// </summary>
        void GsAnimationCallBack(object iTarget, float fFactor)
        {
            float fCurrentTxtValue = _nGsAnimationFromValue * (1f - fFactor) + _nGsAnimationToValue * fFactor;
            if (m_aLabelGS != null)
            {
                m_aLabelGS.text = ((int)fCurrentTxtValue).ToString();
            }
        }

        /// <summary>
        /// The HP fill is the current HP over max HP. When max is 0 or less the fill is left
        /// unchanged. Both the HpValue and hpMax callbacks land here.
        /// </summary>
        void OnSelfHpChange(float fOld, float fNew)
        {
            float fValue = m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HpValue];
            float fValueMax = m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax];

            if (m_aHpBar != null && fValueMax > 0)
            {
                float fpercent = fValue / fValueMax;
                m_aHpBar.transform.localScale = Vector3.one;
                m_aHpBar.fillAmount = fpercent;
            }
        }

        /// <summary>
        /// The shield fill is the shield value over the larger of shield max and HP max, e.g. a
        /// shield of 300 with a shield max of 200 and an HP max of 1000 gives 0.3. When both maxima
        /// are 0 or less nothing changes.
        /// </summary>
        void OnSelfShieldChange(float fOld, float fNew)
        {
            float fValue = m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.ShieldValue];
            float fValueMax = m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_ShieldMax];
            float fValueHpMax = m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax];

            float fValueMaxTotal = Math.Max(fValueHpMax, fValueMax);

            if (m_aSpShieldBar != null && fValueMaxTotal > 0)
            {
                float fpercent = fValue / fValueMaxTotal;
                m_aSpShieldBar.fillAmount = fpercent;
            }
        }

        void OnSelfTempAttackChange(float fOld, float fNew)
        {
            if (m_uiTableAttack == null)
            {
                return;
            }
            int nTemp = (int)m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.TempAttack];

        }


        /// <summary>
        /// The energy fill is the current energy over max energy, and is skipped when max is 0 or
        /// less.
        /// </summary>
        void OnSelfEnergyChange(float fOld, float fNew)
        {
            float fValue = m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.EnergyValue];
            float fValueMax = m_iUiLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.EnergyMax];

            if (m_aEnergyBar != null && fValueMax > 0)
            {
                float fpercent = fValue / fValueMax;
                m_aEnergyBar.transform.localScale = Vector3.one;
                m_aEnergyBar.fillAmount = fpercent;
            }
        }
        
        void OnCandleStateChange(bool bNeedCandle)
        {
        }

        /// <summary>
        /// Re-evaluates the right-top function switch and the peak button when union invade starts
        /// or ends.
        /// </summary>
        void OnUnionInvadeStateChange(bool state)
        {
            CommonDesigner.SetObjectVisable(m_uiFunctionBtnSwitch, !IsInHideLadderInterfaceWorld);
            SetPeakLevelNewFunBtn();
        }

        #region Control

        [BomberUiMethodEditor]
        void OnClickOpenTeamQuickInfo()
        {
            m_iUiLogic.ShowTeamQuickInfo();
        }

        [BomberUiMethodEditor]
        void OnClickEnterInstance()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            m_iUiLogic.EnterInstance();
        }

        [BomberUiMethodEditor]
        void OnClickActivity()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            m_iUiLogic.OpenActivity();
        }

        [BomberUiMethodEditor]
        void OnClickFindAcupoint()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            m_iUiLogic.OpenInstanceSelect();
        }

        [BomberUiMethodEditor]
        void OnClickBag()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            // Opens the bag page of the main frame, like OnClickMainFrame.
            m_iUiLogic.OpenMainFrame(E_UIForType.MainPack);
        }

        [BomberUiMethodEditor]
        void OnClickMainFrame()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            m_iUiLogic.OpenMainFrame(E_UIForType.MainPack);
        }

        [BomberUiMethodEditor]
        void OnClickSelectDungeon()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenSelectDungeon();
            }
        }

        [BomberUiMethodEditor]
        void OnClickHead()
        {
            // The role page stays closed in the first world and in new union war, personal dungeon
            // or parkour maps. Only union war shows a notice.
            if (m_iUiLogic.MoudlePlay.World.IsFirstWorld())
            {
                return;
            }

            if (m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90099997);
                return;
            }

            if (m_iUiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
            {
                return;
            }

            if(m_iUiLogic.MoudlePlay.LogicPersonalDungeon.IsInPersonalDungeon)
            {
                return;
            }

            if(m_iUiLogic.MoudlePlay.LogicParkour.BIsInParkourMap)
            {
                return;
            }

            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenMainFrame(E_UIForType.MainRole);
            }
        }

        [BomberUiMethodEditor]
        void OnClickVIP()
        {
            if (m_iUiLogic != null)
            {
                // Opens the VIP frame on the recharge tab.
                m_iUiLogic.OpenMainFrame(E_UIForType.VIP, (int)E_RechargeTabType.Recharge);
            }
        }

        [BomberUiMethodEditor]
        void OnClickDragonVein()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenDragonVein();
            }
        }

        [BomberUiMethodEditor]
        void OnClickMenu()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenMenu();
            }
        }

        /// <summary>
        /// On entering a fight, OpenMenu is called when the function table window is showing and no
        /// guide is open.
        /// </summary>
        void OnChangeFightState(bool isFighting)
        {
            if (isFighting)
            {
                if (m_iUiLogic != null && m_iUiLogic.CheckFunctionTableWindowIsShow() && !m_iUiLogic.MoudlePlay.UIGuideLogic.IsShowing)
                {
                    m_iUiLogic.OpenMenu();
                }
            }
        }
        
        [BomberUiMethodEditor]
        void OnClickMap()
        {
            if (m_iUiLogic != null)
            {
                // Opens the dragon-vein rank list.
                m_iUiLogic.MoudlePlay.UIDragonVeinRankList.Open();
            }
        }

        [BomberUiMethodEditor]
        void OnClickQuickChat()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.UIMiniChat.SetChatWindow();
            }
        }

        [BomberUiMethodEditor]
        void OnClickOpenMall()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.Market);
            }
        }
        [BomberUiMethodEditor]
        void OnClickAthletics()
        {
            if(m_iUiLogic != null)
            {
                // Shows notice 90091141 only. No window is opened.
                m_iUiLogic.MoudlePlay.ShowNotice(90091141);
            }
        }

        [BomberUiMethodEditor]
        void OnClickAdventure()
        {
            m_iUiLogic.MoudlePlay.UiCommonSelectWindowLogic.OpenCommonSelectWindow(0, E_SelectType.Adventure);
        }

        [BomberUiMethodEditor]
        void OnClickPutOnOrOff()
        {
            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null)
            {
                m_iUiLogic.MoudlePlay.LogicMount.ApplyEnterHourse(true);
            }
        }

        [BomberUiMethodEditor]
        void OpenQuickUseWindou()
        {
            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null)
            {
                // Opens quick setting with argument 1.
                m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.QuickSetting, 1);
            }
        }


        [BomberUiMethodEditor]
        void OnClickTheFunctionNoticeBtn()
        {
            // Without a current function id the tips button is hidden and no window opens.
            if (m_iUiLogic.CurFunctionID <= 0)
            {
                if (m_uiTipsbuttonTween != null)
                {
                    CTools.SetActive(m_uiTipsbuttonTween.gameObject, false);
                }

                return;
            }
            m_iUiLogic.OpenFunctionNoticeWindow();
        }

        /// <summary>
        /// Subscribes with +=, which Release undoes, and renders the current notice at once.
        /// </summary>
        void InitTheFunctionNotice()
        {
            m_iUiLogic.RefreshTheFuncNoticeInfo += SetTheUIofFunctionNotice;
            SetTheUIofFunctionNotice();
        }

        /// <summary>
        /// Re-evaluates the tips button, then sets the name and message, loads the effect when the
        /// function can be claimed, shows the effect only in that case, and sets the icon.
        /// </summary>
        void SetTheUIofFunctionNotice()
        {
            HideTipsbuttonActive(true, false);
            SetUIlabel(FunctionBtn_NameLabel, m_iUiLogic.CurFunctionBtnName);
            SetUIlabel(FunctionBtn_Notice_Label, m_iUiLogic.CurFunctionNoticeMsg);

            if (Function_Notice_Effect != null)
            {
                if (m_iUiLogic.IsTheCurFunctionCanGet)
                {
                    LoadUiEffect(91101164, Function_Notice_Effect.transform, ref Function_Notice_EffectKey);
                }

                Function_Notice_Effect.gameObject.SetActive(m_iUiLogic.IsTheCurFunctionCanGet);
            }
            SetIcon(FunctionBtn_Sprite, m_iUiLogic.CurFunctionBtnSpriteSourceID);
        }

        /// <summary>
        /// A null message keeps the label's current text instead of clearing it.
        /// </summary>
        void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }

        #endregion

        /// <summary>
        /// Records the flag used by TriggerTeamInfoUpdate and shows or hides the enter-instance
        /// button.
        /// </summary>
        void SetupEnterInstance(bool bShow)
        {
            m_bIsInEnterInstance = bShow;

            if (m_objEnterInstance != null)
            {
                m_objEnterInstance.SetActive(bShow);
            }
        }

        void TriggerInstanceGate(bool bTrigger)
        {
            // 显示进入副本按钮
            SetupEnterInstance(bTrigger);
        }

        void TeamInfoUpdate(CTeamInfo teamInfo)
        {
            TriggerTeamInfoUpdate(teamInfo);
        }

        /// <summary>
        /// Only while the enter-instance flag is set: the button is shown when the team leader is
        /// the player and hidden for other members.
        /// </summary>
        void TriggerTeamInfoUpdate(CTeamInfo teamInfo, int nWindowDepth = 0)
        {
            if (m_bIsInEnterInstance)
            {
                if (null != m_objEnterInstance)
                {
                    if (teamInfo.leaderMember.nSpriteID == m_iUiLogic.MoudlePlay.World.Self.SpriteId)
                    {
                        // 显示进入副本按钮
                        m_objEnterInstance.SetActive(true);
                    }
                    else
                    {
                        // 屏蔽进入副本按钮
                        m_objEnterInstance.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Enter-instance visibility follows whether time is left.
        /// </summary>
        void OnInvadeMatched(bool bHaveTimeLeft)
        {
            SetupEnterInstance(bHaveTimeLeft);
        }

        /// <summary>
        /// Shows the effect. If it carries an animator panel, the 2.3 s cleanup is re-armed (which
        /// also cancels other callbacks keyed on this designer). An id of 0 or less stops there, so
        /// the effect simply hides after 2.3 s. Otherwise the flight target is list entry id - 1
        /// when present, e.g. id 2 uses entry 1, or else m_aNewMainFunctionTargetObj.
        /// </summary>
        public void StartNewFunctionAnimator(int effert_pos_id)
        {
            if (m_newFuncEffect != null)
            {
                m_newFuncEffect.SetActive(true);
                if (m_newFuncEffect.EffecTransform != null)
                {
                    UiNewFunctionAnimatorPanel aAnimatorPanel = m_newFuncEffect.EffecTransform.GetComponent<UiNewFunctionAnimatorPanel>();
                    if (null != aAnimatorPanel)
                    {
                        TimeCallBack.StopAllSelf(this);
                        TimeCallBack.BeginForNormalCallBack(this, 2.3f, RemoveNewFunctionAnimatorPanel);

                        if (effert_pos_id - 1 < 0)
                        {
                            return;
                        }

                        Vector3 target_pos = m_aNewMainFunctionTargetObj.transform.position;
                        int _nNewFunctionTargetPosIdx = effert_pos_id - 1;
                        if (m_aLtNewMainFunctionTargetObj != null
                            && m_aLtNewMainFunctionTargetObj.Count > _nNewFunctionTargetPosIdx
                            && m_aLtNewMainFunctionTargetObj[_nNewFunctionTargetPosIdx] != null)
                        {
                            target_pos = m_aLtNewMainFunctionTargetObj[_nNewFunctionTargetPosIdx].transform.position;
                        }

                        aAnimatorPanel.Init(target_pos, RemoveNewFunctionAnimatorPanel);
                        aAnimatorPanel.StartNewFunctionAnimator();
                    }
                    else
                    {
                        // Effects without an animator panel are hidden again at once.
                        m_newFuncEffect.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the effect and releases and removes the first queued animator panel. The object
        /// overload below lets TimeCallBack call it.
        /// </summary>
        void RemoveNewFunctionAnimatorPanel()
        {
            if (m_newFuncEffect != null)
            {
                m_newFuncEffect.SetActive(false);
            }

            if (m_uiNewFunctionAnimatorPanelList != null 
                && m_uiNewFunctionAnimatorPanelList.Count > 0)
            {
                if(m_uiNewFunctionAnimatorPanelList[0] != null)
                {
                    m_uiNewFunctionAnimatorPanelList[0].Release();
                    m_iUiLogic.RemovePanel(m_uiNewFunctionAnimatorPanelList[0].gameObject);
                    m_uiNewFunctionAnimatorPanelList[0] = null;
                    m_uiNewFunctionAnimatorPanelList.RemoveAt(0);
                }
            }
        }
        void RemoveNewFunctionAnimatorPanel(object obj)
        {
            RemoveNewFunctionAnimatorPanel();
        }

        /// <summary>
        /// All or nothing: if any of the four buttons is missing none is hidden.
        /// </summary>
        void HideBtns()
        {
            if (m_HighBtn == null || m_MiddleBtn == null || m_LowBtn == null || m_DoubleLabelBtn == null)
            {
                return;
            }
            CommonDesigner.SetObjectVisable(m_HighBtn, false);
            CommonDesigner.SetObjectVisable(m_MiddleBtn, false);
            CommonDesigner.SetObjectVisable(m_LowBtn, false);
            CommonDesigner.SetObjectVisable(m_DoubleLabelBtn, false);
        }

        /// <summary>
        /// Shows the server time as HH:mm. The first repeat is at the next full minute, e.g. at
        /// 12:30:45 after 15 s, and then every 10 s.
        /// </summary>
        void StartShowTime()
        {
            DateTime date = CTools.ConvertIntDateTime((int)CGameMaster.Instance.CurServerTime);
            if (m_labelTime != null)
            {
                m_labelTime.text = date.ToString("HH:mm");
            }
            //测试时间显示10秒执
            InvokeRepeating("RepeatShowTime", 60 - date.Second, 10f);
        }
        /// <summary>
        /// CancelInvoke by method name stops the repeating clock started in StartShowTime.
        /// </summary>
        void StopShowTime()
        {
            CancelInvoke("RepeatShowTime");
        }
        void RepeatShowTime()
        {
            DateTime date = CTools.ConvertIntDateTime((int)CGameMaster.Instance.CurServerTime);
            if (m_labelTime != null)
            {
                m_labelTime.text = date.ToString("HH:mm");
            }
        }

        /// <summary>
        /// Started by name so StopShowBattery can stop it by the same name.
        /// </summary>
        void StartShowBattery()
        {
            StartCoroutine("SetBatteryLevel");
        }

        void StopShowBattery()
        {
            StopCoroutine("SetBatteryLevel");
        }

        /// <summary>
        /// Polls every 60 s. A level from 0 to 10 shows the low-battery sprite, and above 10 the
        /// slider shows level × 0.01, e.g. 73 gives 0.73. A negative level changes nothing.
        /// </summary>
        IEnumerator SetBatteryLevel()
        {
            while (true)
            {
                int curBatteryLevel = GetBatteryLevel();

                if (curBatteryLevel >= 0 && curBatteryLevel <= 10)
                {
                    if (m_sliderBattery != null)
                    {
                        ToolsForUI.FastSetActive(m_sliderBattery, false);
                    }

                    if (m_spriteLowBattery != null)
                    {
                        ToolsForUI.FastSetActive(m_spriteLowBattery, true);
                    }
                }
                else if (curBatteryLevel > 10)
                {
                    if (m_sliderBattery != null)
                    {
                        ToolsForUI.FastSetActive(m_sliderBattery, true);
                        m_sliderBattery.value = 0.01f * curBatteryLevel;
                    }

                    if (m_spriteLowBattery != null)
                    {
                        ToolsForUI.FastSetActive(m_spriteLowBattery, false);
                    }
                }

                yield return new WaitForSeconds(60);
            }
        }

        /// <summary>
        /// Without the Android linker the level is 100, so the full slider shows.
        /// </summary>
        int GetBatteryLevel()
        {
            if (AndroidFunctionLinker.Instance != null)
            {
                return AndroidFunctionLinker.Instance.GetCurBattery();
            }

            return 100;
        }

        /// <summary>
        /// Hides every signal sprite, then polls the strength every 2 s starting at once.
        /// </summary>
        void StartShowNetStatus()
        {
            if (m_arrNetStatus != null)
            {
                for (int i = 0; i < m_arrNetStatus.Length; ++i)
                {
                    RenlabexUISprite netStatus = m_arrNetStatus[i];
                    if (netStatus != null)
                    {
                        ToolsForUI.FastSetActive(netStatus, false);
                    }
                }
            }

            InvokeRepeating("ShowNetStatus", 0, 2);
        }

        /// <summary>
        /// Shows only the sprite whose index equals the strength. A strength outside the array
        /// hides all of them.
        /// </summary>
        void ShowNetStatus()
        {
            int netState = CGameMaster.Instance.NetWorkStrength;
            if (m_arrNetStatus != null)
            {
                for (int i = 0; i < m_arrNetStatus.Length; ++i)
                {
                    RenlabexUISprite netStatus = m_arrNetStatus[i];
                    if (netStatus != null)
                    {
                        ToolsForUI.FastSetActive(netStatus, i == netState);
                    }
                }
            }
        }

        void StopShowNetStatus()
        {
            CancelInvoke("ShowNetStatus");
        }

        /// <summary>
        /// Repositions the peak table when the super VIP button appears or disappears.
        /// </summary>
        void OnSuperVipFunBtnShowChange(bool isShow)
        {
            if(m_peakTable != null)
            {
                m_peakTable.Reposition();
            }
        }

        /// <summary>
        /// The peak button shows when the role has a peak level above 0 and is not in a hide-ladder
        /// world. The table is repositioned only when the button's visibility actually changes.
        /// </summary>
        void SetPeakLevelNewFunBtn()
        {
            bool bOpen = m_iUiLogic != null && 
                m_iUiLogic.MoudlePlay.RoleInfo != null && 
                m_iUiLogic.MoudlePlay.RoleInfo.RolePeakLevel > 0 &&
                !IsInHideLadderInterfaceWorld;

            bool reposition = false;

            if(m_peakNewFuncBtn != null)
            {
                reposition = m_peakNewFuncBtn.activeSelf == bOpen ? false : true;
            }

            CTools.SetActive(m_peakNewFuncBtn, bOpen);
            if(m_peakTable != null && reposition)
            {
                m_peakTable.Reposition();
            }
        }

        /// <summary>
        /// Sends a guide-info update request to the server and opens nothing locally.
        /// </summary>
        void OnClickPeakNewFuncBtn(GameObject go)
        {
            message.CReqUpdateGuideInfo1777 msg = new message.CReqUpdateGuideInfo1777();
            ATPackage.Instance.SendToServer(msg, m_iUiLogic.MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Shows the update-app effect as long as bShowUpdateAppEffect is set.
        /// </summary>
        void ShowUpdateAppEff()
        {
            if (m_UpdateAppStateEff != null)
            {
                m_UpdateAppStateEff.SetActive(m_iUiLogic.MoudlePlay.bShowUpdateAppEffect);
            }
        }


        /// <summary>
        /// aBattleServer is true in ordinary play, that is, when none of the listed modes is
        /// active, and that value drives the VIP button, the hide list, the function target, the
        /// red-bag anchor, the function switch and the peak table. The PK toggle and the backpack
        /// use wider rules below.
        /// </summary>
        void BattleServerHideObj()
        {
            // 战场服显示
            bool aBattleServer = !(CGameMaster.Instance.MoudlePlay.bInBattleServer
                || CGameMaster.Instance.MoudlePlay.LogicUnionWar.IsInUnionWar || CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle || CGameMaster.Instance.MoudlePlay.LogicUnion.UnionInstance.IsInUnionInstance || CGameMaster.Instance.MoudlePlay.LogicPersonalDungeon.IsInPersonalDungeon || CGameMaster.Instance.MoudlePlay.LogicParkour.BIsInParkourMap);
            if (m_VIPBt != null)
            {
                CTools.SetActive(m_VIPBt.gameObject, aBattleServer);
            }
            if (m_ltBattleServerHide != null && m_ltBattleServerHide.Count > 0)
            {
                foreach (var t in m_ltBattleServerHide)
                {
                    CTools.SetActive(t, aBattleServer);
                }
            }

            // True in ordinary play or cross battle, so the PK toggle also stays visible in cross
            // battle.
            bool bInCrossBattle = (aBattleServer || RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicCrossBattle.IsInCrossBattle);
            if (m_uishalu_Button!= null)
            {
                CTools.SetActive(m_uishalu_Button.gameObject, bInCrossBattle);
            }
            // The backpack hides only outside ordinary play and in one of these modes, e.g. a
            // battle server alone still shows it.
            bool bShowBackpack = (aBattleServer || !(CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle || CGameMaster.Instance.MoudlePlay.LogicSoloWar.IsInSoloWar || 
                CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk() || CGameMaster.Instance.MoudlePlay.LogicParkour.BIsInParkourMap));

            if (m_uiBackpack != null)
            {
                CTools.SetActive(m_uiBackpack.gameObject, bShowBackpack);
            }
            // In any hide mode key is false, which hides the tips button and calls OnClickMenu if
            // the menu is shown.
            HideTipsbuttonActive(!GetIsHideTipsbutton(), false);
            CTools.SetActive(m_aNewMainFunctionTargetObj, aBattleServer);
            CTools.SetActive(m_aRedBag, aBattleServer);
            UpdateQuickSettingOpenState();

            CommonDesigner.SetObjectVisable(m_uiFunctionBtnSwitch, !IsInHideLadderInterfaceWorld && aBattleServer);
            if(m_peakTable != null)
            {
                // Repositions only when the table goes from inactive to visible.
                bool needReposition = !m_peakTable.gameObject.activeSelf && aBattleServer;
                CommonDesigner.SetObjectVisable(m_peakTable, aBattleServer);
                if(needReposition)
                {
                    m_peakTable.Reposition();
                }
                
            }
        }

        /// <summary>
        /// True when any mode that hides the tips button is active. BattleServerHideObj and
        /// HideTipsbuttonActive both read it.
        /// </summary>
        public bool GetIsHideTipsbutton()
        {
            bool rt =
                    //这是一个会隐藏主界面所有控件的 存储变量，目前正在使用的地方是 1、在龙阵时候 2、在城主战 中    
                    m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar ||
                    //镜像中
                    m_iUiLogic.MoudlePlay.World.IsInMirroring() ||
                    //在天梯中
                    m_iUiLogic.MoudlePlay.LogicLadder.IsInLadder ||
                    //在远征中
                    m_iUiLogic.MoudlePlay.LogicExpedition.IsInExpedition ||
                    //是否在公会入侵中
                    m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade ||
                    //战场服
                    m_iUiLogic.MoudlePlay.bInBattleServer ||
                    //新公会战
                    m_iUiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle||
                    //结婚副本中
                    m_iUiLogic.MoudlePlay.SocialLogic.IsInMarriageCopy||
                    //单人BOSS
                    m_iUiLogic.MoudlePlay.LogicSoloBoss.IsInSoloBoss;
            return rt;
        }

        /// <summary>
        /// Hides the honor title while LogicLadder.IsChangeUIInLadder is set.
        /// </summary>
        void HideUIInLadder()
        {
            if (m_iUiLogic != null)
            {
                CommonDesigner.SetObjectVisable(m_atitle, !RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicLadder.IsChangeUIInLadder);
            }
        }

        //IOS审核服UI处理
        void OnIosReviewSvrHideFunc()
        {
            // On the review server every button of the first table is hidden, and tables 1 and 2
            // keep only their first child (the one ChangeIcon re-skins). Each table is then
            // repositioned.
            if (!CGameMaster.Instance.BeIosReviewSvr)
            {
                return;
            }

            if (m_uiButtontable != null)
            {
                int nChildCount = m_uiButtontable.transform.childCount;
                if (nChildCount > 0)
                {
                    for (int _ii = 0; _ii < nChildCount; _ii++)
                    {
                        Transform tempTran = m_uiButtontable.transform.GetChild(_ii);
                        CommonDesigner.SetObjectVisable(tempTran, false);
                    }
                }
                m_uiButtontable.Reposition();
            }

            if (m_uiButtontable1 != null)
            {
                int nChildCount = m_uiButtontable1.transform.childCount;
                if (nChildCount > 0)
                {
                    for (int _ii = 1; _ii < nChildCount; _ii++)
                    {
                        Transform tempTran = m_uiButtontable1.transform.GetChild(_ii);
                        CommonDesigner.SetObjectVisable(tempTran, false);
                    }
                }
                m_uiButtontable1.Reposition();
            }

            if (m_uiButtontable2 != null)
            {
                int nChildCount = m_uiButtontable2.transform.childCount;
                if (nChildCount > 0)
                {
                    for (int _ii = 1; _ii < nChildCount; _ii++)
                    {
                        Transform tempTran = m_uiButtontable2.transform.GetChild(_ii);
                        CommonDesigner.SetObjectVisable(tempTran, false);
                    }
                }
                m_uiButtontable2.Reposition();
            }
        }

        /// <summary>
        /// Unhooks itself once the level passes monitorlevel. Null objects and clicks on the object
        /// named "Main" are ignored. A report is sent only while one of the current simple tasks is
        /// in monitortaskids. It carries five strings: the task id, designer type, panel type,
        /// clicked object name and an extra text, each defaulting to "None".
        /// </summary>
        void OnClickAnyUi(GameObject go)
        {
            if(m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel > GameConfigData.Get().monitorlevel)
            {
                UICamera.onClick -= OnClickAnyUi;
                return;
            }

            if(go == null)
            {
                return;
            }
            string tempObjName = go.name;
            if(tempObjName == "Main")
            {
                return;
            }

            bool mproceed = false;
            int taskid = 0;

            // Stops at the first task found in the monitor list, and that task's id goes into the
            // report.
            if(CGameMaster.Instance.MoudlePlay.LogicTask.GetSimpleTaskList() != null &&
                GameConfigData.Get().monitortaskids != null)
            {
                int temptasTotal = CGameMaster.Instance.MoudlePlay.LogicTask.GetSimpleTaskList().Count;
                int tempPointTotal = GameConfigData.Get().monitortaskids.Length;
                for (int i = 0; i < temptasTotal; ++i)
                {
                    CTaskInfo tempTaskinfo = CGameMaster.Instance.MoudlePlay.LogicTask.GetSimpleTaskList()[i];
                    if(tempTaskinfo != null)
                    {
                        for (int j = 0; j < tempPointTotal; ++j)
                        {
                            if (tempTaskinfo.nTaskId == GameConfigData.Get().monitortaskids[j])
                            {
                                mproceed = true;
                                taskid = tempTaskinfo.nTaskId;
                                break;
                            }
                        }

                        if (mproceed)
                        {
                            break;
                        }
                    }
                }
            }
            if (!mproceed)
            {
                return;
            }


            string tempDesingerName = "None";
            string tempPanelName = "None";
            string processstr = "None";
            NGUIDesignerBase tempDesinger = go.GetComponentInParent<NGUIDesignerBase>();
            NGUIPanelBase tempPanel = go.GetComponentInParent<NGUIPanelBase>();

            // The NPC talk designer adds its content text. A function button panel found below
            // replaces that text with its object name.
            if (tempDesinger != null)
            {
                tempDesingerName = tempDesinger.GetType().Name;
                if(tempDesinger is UiNpcTalkDesigner)
                {
                    UiNpcTalkDesigner tempNpc = tempDesinger as UiNpcTalkDesigner;
                    if(tempNpc.m_uiLabelContent != null)
                    {
                        processstr = tempNpc.m_uiLabelContent.text;
                    }
                }
            }
            if(tempPanel != null)
            {
                tempPanelName = tempPanel.GetType().Name;
                if(tempPanel is UiMainWndFuncButtonPanle)
                {
                    UiMainWndFuncButtonPanle tempBtn = tempPanel as UiMainWndFuncButtonPanle;
                    processstr = tempBtn.gameObject.name;
                }
            }

            string[] argsplaceholder = new string[5] {taskid.ToString(),tempDesingerName,tempPanelName,tempObjName,processstr};

            CGameMaster.Instance.LogReport.CheckSendLogReport(ELogReportType.TaskOrDungeon, argsplaceholder);
        }
    }
}
