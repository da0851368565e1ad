/*
 * Drives the NGUI screen where a mount's spirit beast is upgraded. It reads the mount state from
 * the logic's MoudlePlay.LogicMount, draws the ball disc, the star row, the experience bar and the
 * currency cost from it, and sends upgrade requests through SendUpGradeSpiritMsg. There are three
 * ways to send: a single infusion with a click cooldown, an auto loop, and a grade-up button. Init
 * wires the buttons and subscribes to logic events, ShowFinished does the setup that depends on
 * the stage, and NotifyRefreshSpiritUpgrateLevel handles each server result. That handler
 * refreshes the widgets, plays effects and re-arms the auto loop, which Update then consumes after
 * 500 ms. Release unsubscribes, stops every timer and drops the logic reference, so Init must run
 * first and Release last.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Most members dereference m_uiMountSpiritAnimalLogic without checks, so the UiLogic handed to
    /// this designer must be a UiMountSpiritAnimalLogic before Init runs.
    /// </summary>
    public class UiMountSpiritAnimalDesigner : NGUIDesignerBase
    {

        /// <summary>
        /// Does no setup. All state is prepared in Init and the widget references come from the
        /// serialized fields.
        /// </summary>
        public UiMountSpiritAnimalDesigner()
        {


        }

        #region 属性变量
        [SerializeField]
        [Tooltip("灵兽名字")]
        private UILabel m_uiLabelMountSpiritName;

        [SerializeField]
        [Tooltip("灵兽等阶")]
        private UILabel m_uiMountSpiritGadeLabel;

        [SerializeField]
        [Tooltip("强化经验进度条(Label)")]
        private UILabel m_uiLabelProgressBar;

        /// <summary>
        /// Fill sprite of the experience bar. RefreshMountExp writes the experience ratio into its
        /// fillAmount and uses it without a null check, so it must be assigned in the prefab.
        /// </summary>
        [SerializeField]
        [Tooltip("强化进度条(Sprite)")]
        private RenlabexUISprite m_uiSpriteProgressBar;

        /// <summary>
        /// Kept in step with the fill sprite. Its value is set to the same ratio, or to 1 when
        /// RefreshMountExp is called with IsOrder.
        /// </summary>
        [SerializeField]
        [Tooltip("progressBar")]
        private UIProgressBar m_uiProgressBar;

        /// <summary>
        /// Shows the level's levelup_success value followed by a percent sign.
        /// </summary>
        [SerializeField]
        [Tooltip("成功率")]
        private UILabel m_uiLabelSuccessRate;

        [SerializeField]
        [Tooltip("坐骑模型挂点")]
        private Transform m_traMountModelGua;

        [SerializeField]
        [Tooltip("坐骑模型旋转挂点")]
        private UITouchSpinNew m_traMountSpinNew;

        /// <summary>
        /// Parent under which SetSuccessEffect instantiates its effect before moving that effect
        /// under the top 2D camera.
        /// </summary>
        [SerializeField]
        [Tooltip("下一阶坐骑模型挂点")]
        private Transform m_traLastMountModelGua;

        /// <summary>
        /// Panel shown in the Order stage. Init gives it this screen's UiLogic. It receives the
        /// auto-buy visibility from RefreshOrdersInfo and blessing bar refreshes on failed results.
        /// </summary>
        [SerializeField]
        [Tooltip("升阶界面")]
        private UiMountSpiritOrderPanel m_traMountSpiritOrdersPanel;

        /// <summary>
        /// Root of the star and refit stage widgets. It is shown in those stages and hidden when
        /// the order panel takes over.
        /// </summary>
        [SerializeField]
        [Tooltip("升星界面")]
        private Transform m_traMountSpiritUpgratePanel;

        /// <summary>
        /// Property list for the current level. When it is not assigned, NotifyRefrshMountMaterial
        /// does nothing at all, including the red point update.
        /// </summary>
        [SerializeField]
        [Tooltip("座驾灵兽升星属性panel")]
        private UiMountSpiritProertyListPanel m_uiMountSpiritProertyListPanel;

        /// <summary>
        /// Single infusion button. It also hosts the red point component read by
        /// MountUpgrateRedPoint.
        /// </summary>
        [SerializeField]
        [Tooltip("注灵Button")]
        private UIButton m_uiBtnActiveSpirit;

        /// <summary>
        /// Starts the auto loop. It is hidden while the loop runs and the cancel button is shown in
        /// its place.
        /// </summary>
        [SerializeField]
        [Tooltip("一键注灵Button")]
        private UIButton m_uiBtnAutoSpirit;

        /// <summary>
        /// Visible only while auto mode is running. Init and SetSpiritActionBtnActive use it
        /// without checks, so it must be assigned.
        /// </summary>
        [SerializeField]
        [Tooltip("取消注灵Button")]
        private UIButton m_uiBtnCancelSpirit;

        /// <summary>
        /// Opens the mount property screen through the logic.
        /// </summary>
        [SerializeField]
        [Tooltip("！按钮")]
        private UIButton m_uiBtnPropList;

        /// <summary>
        /// Grade-up button. RefreshOrdersInfo hides it while the player's grade is below the
        /// grade's need_grade. It also hosts the red point component read by MountOrderRedPoint.
        /// </summary>
        [SerializeField]
        [Tooltip("进阶button")]
        private UIButton m_uiBtnSpiritOrder;

        [SerializeField]
        [Tooltip("界面下方查看button")]
        private UIButton m_uiBtnLook;

        /// <summary>
        /// Whether currency may cover missing materials. Its state is mirrored into
        /// LogicMount.IsSpiritSelected by NotifyAutoSellState and by the unchecking path in
        /// OnClickAutoSelected.
        /// </summary>
        [SerializeField]
        [Tooltip("勾选自动出售toggle")]
        private UIToggle m_uiToggleAutoSelected;

        /// <summary>
        /// Set from the ball config that covers the current level, picked at 10 levels per ball.
        /// </summary>
        [SerializeField]
        [Header("灵珠的名字")]
        private UILabel m_uiLabelSpiritBallName;

        [SerializeField]
        [Header("灵珠图片")]
        private UISprite m_uiSpriteBallIcon;

        /// <summary>
        /// SetInit empties its text, SetCurOrderTypeInfo hides it and SetSpiritBallElement shows it
        /// again, so which of these runs last decides whether it shows.
        /// </summary>
        [SerializeField]
        [Header("摩托车名字新")]
        private UILabel m_uiLabelMountNameNew;

        [SerializeField]
        [Tooltip("物品TAG标识")]
        private UISprite m_uiSpriteTag;

        /// <summary>
        /// Parent of the 10 star widgets built by SetupMountStar. It is repositioned after each
        /// rebuild.
        /// </summary>
        [SerializeField]
        [Tooltip("star挂点table")]
        private UITable m_uiTableStar;

        /// <summary>
        /// Set once in Init from RoleInfo.GsValue. After that it changes only through the
        /// one-second count animation in RefreshGsValue.
        /// </summary>
        [SerializeField]
        [Tooltip("战力")]
        private UILabel m_uiLabelGFsValue;

        /// <summary>
        /// Holds the experience bar. It is shown in the star and refit stages and hidden in the
        /// order stage.
        /// </summary>
        [SerializeField]
        [Tooltip("进度条root")]
        private Transform m_traProgressRoot;

        /// <summary>
        /// Cost amount, written with NGUI colour markup by GetCostMoney.
        /// </summary>
        [SerializeField]
        [Tooltip("古玉price")]
        private UILabel m_uiLabelJade;

        [SerializeField]
        [Tooltip("古玉icon")]
        private RenlabexUISprite m_uiSpriteJade;

        /// <summary>
        /// Shown only while the currency toggle is on. GetCostMoney and OnClickAutoSelected both do
        /// nothing when it is missing, and NotifyAutoSellState then returns before it updates
        /// IsSpiritSelected.
        /// </summary>
        [SerializeField]
        [Tooltip("消耗古玉root")]
        private Transform m_traJadeRoot;

        /// <summary>
        /// Receives the grade's pic_id through SetIcon in SetInit.
        /// </summary>
        [SerializeField]
        [Tooltip("坐骑icon")]
        private RenlabexUISprite m_uiSpriteIcon;

        [SerializeField]
        [Tooltip("灵兽texture")]
        private UITexture m_texSpirit;
        #endregion

        #region 灵珠组
        /// <summary>
        /// One of four disc layouts, for 5, 6, 7 and 8 balls. AddSpiritElementToRoot hides all four
        /// and shows the one whose size equals the grade's ball-config length.
        /// </summary>
        [SerializeField]
        [Tooltip("灵珠组5")]
        private Transform transFiveSpiritRoot;
        /// <summary>
        /// Slots in disc order. Slot i receives the ball panel for config entry i.
        /// </summary>
        [SerializeField]
        [Tooltip("灵珠组5子节点")]
        private List<Transform> ltTransFiveSpiritElement;

        /// <summary>
        /// Root of the six-ball layout. It is shown only when the grade configures exactly six
        /// balls.
        /// </summary>
        [SerializeField]
        [Tooltip("灵珠组6")]
        private Transform transSixSpiritRoot;
        [SerializeField]
        [Tooltip("灵珠组6子节点")]
        private List<Transform> ltTransSixSpiritElement;

        /// <summary>
        /// Root of the seven-ball layout. It is shown only when the grade configures exactly seven
        /// balls.
        /// </summary>
        [SerializeField]
        [Tooltip("灵珠组7")]
        private Transform transSevenSpiritRoot;
        [SerializeField]
        [Tooltip("灵珠组7子节点")]
        private List<Transform> ltTransSevenpiritElement;

        /// <summary>
        /// Root of the eight-ball layout. It is shown only when the grade configures exactly eight
        /// balls.
        /// </summary>
        [SerializeField]
        [Tooltip("灵珠组8")]
        private Transform transEightSpiritRoot;
        [SerializeField]
        [Tooltip("灵珠组8子节点")]
        private List<Transform> ltTransEightSiritElement;

        /// <summary>
        /// Its fillAmount is the number of finished balls divided by the number of balls in the
        /// grade, set by RefreshSpiritBallBarProgress.
        /// </summary>
        [SerializeField]
        [Tooltip("灵珠进阶进度图片")]
        private UITexture m_uiBallProgressBar;
        #endregion

        #region 强化特效

        /// <summary>
        /// Played on a successful result that was neither a level gain nor a refit. Every new
        /// result hides it first.
        /// </summary>
        [SerializeField]
        [Tooltip("强化成功特效")]
        private Transform m_traUpgrateSuccess;

        /// <summary>
        /// Played on every failed result, and hidden again when the next result arrives.
        /// </summary>
        [SerializeField]
        [Tooltip("强化失败特效")]
        private Transform m_traUpgrateFail;

        /// <summary>
        /// Parent for the crit tips panel created by OnShowUpgtateCritEffect. When it is not
        /// assigned, crit events are ignored.
        /// </summary>
        [SerializeField]
        [Tooltip("强化暴击特效")]
        private Transform m_traUpgrateCrit;

        /// <summary>
        /// Played when every star is lit. It is hidden again by the one-second callback in
        /// SetMaxStar.
        /// </summary>
        [SerializeField]
        [Tooltip("升星成功特效")]
        private Transform m_traAddLevelEffect;

        /// <summary>
        /// Holds the object created by SetSuccessEffect, so that DestoryUpgrateEffect can remove it
        /// when the next result arrives.
        /// </summary>
        private GameObject m_objEffect;
        #endregion

        [SerializeField]
        [Header("升星成功特效")]
        private UITable m_traMountOrdersTable;

        [SerializeField]
        [Header("坐骑升星组件挂点")]
        private UITable m_traMountEngine;

        [SerializeField]
        [Header("满星特效挂点")]
        private GameObject m_traMaxStartEffet;

        /// <summary>
        /// Centre picture of the ball disc. It takes pic_id from the cached grade data.
        /// </summary>
        [SerializeField]
        [Header("灵珠圆盘中间的(灵兽)图片")]
        private UITexture m_uiRewardBeastTexture;

        /// <summary>
        /// Ball name text set by RefreshOrdersInfo from the ball config that covers the current
        /// level.
        /// </summary>
        [SerializeField]
        [Header("界面右边灵珠说明图片")]
        private UILabel m_uiBallInstructionLabel;

        [SerializeField]
        [Header("界面右边灵珠说明名字")]
        private UISprite m_uiBallInstructionSpirit;

        /// <summary>
        /// Hidden in Init. RefreshOrdersInfo shows it only while the player's grade is below
        /// need_grade.
        /// </summary>
        [SerializeField]
        [Header("祈愿阶级不够时显示提示")]
        private UILabel m_uiSpiritTips;

        private readonly string SpiritNodeNameLabel = "point0";

       
        /// <summary>
        /// Set by casting UiLogic in Init and cleared at the end of Release. Event handlers rely on
        /// it being set for the whole time between these two calls.
        /// </summary>
        private UiMountSpiritAnimalLogic m_uiMountSpiritAnimalLogic;
        public MountBaseSpiritLevelData MountSpiritLevelData { get; set; }
        /// <summary>
        /// Cached by RefreshMountExp and read by SetPropertyList, so the property list shows
        /// whatever level RefreshMountExp saw last.
        /// </summary>
        private MountBaseSpiritLevelData m_aMountSpiritLevelData;
        /// <summary>
        /// Filled by SetupMountStar and emptied by RemovePanel. AddLevelStar and SetMaxStar read
        /// each entry's bIsLight from it.
        /// </summary>
        private List<UiMountUpgrateStarPanel> m_ltMountUpgrateStarPanel = new List<UiMountUpgrateStarPanel>();
        /// <summary>
        /// Can be null, because ReleaseSpiritBallPanel sets it to null. SetSpiritBallElement
        /// creates it again before it adds balls.
        /// </summary>
        private List<UiMountSpiritBallPanel> m_ltSpiritBallPanels;
        /// <summary>
        /// At most one crit tips panel is alive at a time, because OnShowUpgtateCritEffect removes
        /// the previous one before it creates a new one.
        /// </summary>
        private UiMOuntRefitEffectPanel m_uiMountRefitEffectPanel;
        /// <summary>
        /// Tick of the last manual send. Init sets it to 0, so the first click after opening always
        /// passes the cooldown.
        /// </summary>
        private int m_nLastTickCount;

        /// <summary>
        /// Passed by reference to LoadUiEffect together with the success effect.
        /// </summary>
        private bool m_bMountUpgrateSuccessKey;
        /// <summary>
        /// Passed by reference to LoadUiEffect together with the fail effect.
        /// </summary>
        private bool m_bMountUpgrateFailKey;

        /// <summary>
        /// Last bless value seen in a failed result. It starts at 0, so the first failure refreshes
        /// the bar only when the bless value is already non-zero.
        /// </summary>
        private int m_curBlessValue;

        private UiCommonRedPointPanel m_aMountOrderRedPoint;
        /// <summary>
        /// Looked up once from the grade-up button and then cached.
        /// </summary>
        public UiCommonRedPointPanel MountOrderRedPoint
        {
            get
            {
                // A missing component leaves the field null, so the lookup runs again on each read
                // until a component is found.
                if (m_aMountOrderRedPoint == null && m_uiBtnSpiritOrder != null)
                {
                    m_aMountOrderRedPoint = m_uiBtnSpiritOrder.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aMountOrderRedPoint;
            }
        }

        /// <summary>
        /// Cache behind MountUpgrateRedPoint. It follows the same lazy lookup as the order red
        /// point.
        /// </summary>
        private UiCommonRedPointPanel m_aMountUpgrateRedPoint;
        /// <summary>
        /// Same pattern as MountOrderRedPoint, but it reads the single infusion button. A null
        /// result is retried on the next read.
        /// </summary>
        public UiCommonRedPointPanel MountUpgrateRedPoint
        {
            get
            {
                if (m_aMountUpgrateRedPoint == null && m_uiBtnActiveSpirit != null)
                {
                    m_aMountUpgrateRedPoint = m_uiBtnActiveSpirit.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aMountUpgrateRedPoint;
            }
        }
        #region 变量
        /// <summary>
        /// Minimum seconds between manual sends, compared against the tick gap divided by 1000. It
        /// is 0.3 normally and 1.0 after a full-star event.
        /// </summary>
        private float m_fCDTime = 0.3f;
        /// <summary>
        /// Delays the order panel rebuild by one second after a stage change. SetInit stops it
        /// before it reuses it.
        /// </summary>
        private TimeCallBack.Timer m_uiOrderTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Delays the star row rebuild by one second after every star has lit.
        /// </summary>
        private TimeCallBack.Timer m_uiMaxStart = new TimeCallBack.Timer();

        /// <summary>
        /// Removes the crit tips panel two seconds after it appears.
        /// </summary>
        private TimeCallBack.Timer m_uiRefitTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Sets the crit panel's label 0.2 seconds after the panel appears.
        /// </summary>
        private TimeCallBack.Timer m_uiRefitDelayTimer = new TimeCallBack.Timer();
        #endregion

        #region 一键注灵
        /// <summary>
        /// Armed by OnAutoSpirit and by every non-order result while auto mode is on. Update
        /// consumes it.
        /// </summary>
        private bool m_bNeedSendSpiritMsg;
        /// <summary>
        /// Starts at 0, so the first check after OnAutoSpirit sees a gap far above 500.
        /// </summary>
        private int m_nLastAutoSendSpiritMsgTC;
        /// <summary>
        /// Gap in ticks that Update waits after a result before it sends the next auto request.
        /// </summary>
        private int CONST_DURATION_SEND_SPIRIT_MSG = 500;
        /// <summary>
        /// True while auto mode runs. Stage changes to Order, cancel, release and every failure
        /// path inside DoSpirit set it to false.
        /// </summary>
        private bool m_bAutoSpirit;
        #endregion

       
        /// <summary>
        /// Drives auto infusion. A request goes out only when auto mode is on and the last result
        /// has armed m_bNeedSendSpiritMsg. The 500 ms gap is measured from the tick stored when
        /// that result arrived.
        /// </summary>
        private void Update()
        {

            if (m_bNeedSendSpiritMsg && m_bAutoSpirit)
            {
                // Example: a result arrives at tick 10000. At 10400 the gap is 400, so Update
                // waits. At 10501 the gap is 501, which is above 500, so DoSpirit runs.
                if (CTools.TickCount() - m_nLastAutoSendSpiritMsgTC > CONST_DURATION_SEND_SPIRIT_MSG)
                {
                    // The flag is cleared before DoSpirit runs. If DoSpirit stops or fails,
                    // nothing is sent again until another server result re-arms it.
                    m_bNeedSendSpiritMsg = false;
                    DoSpirit();
                }
            }
        }
        #region NGUIDesignerBase
        /// <summary>
        /// The logic must be set before RegisterEvent and the power label run, because both
        /// dereference it without checks.
        /// </summary>
        public override void Init()
        {
            // The base class runs first, so UiLogic is available for the cast below.
            base.Init();


            if (base.UiLogic != null)
            {
                // The as-cast gives null when UiLogic is another type. The event registration and
                // power label below need it to be non-null.
                m_uiMountSpiritAnimalLogic = base.UiLogic as UiMountSpiritAnimalLogic;
            }

            if (null != m_uiMountSpiritProertyListPanel)
            {
                // Both sub-panels share this screen's UiLogic, so panels they create are owned by
                // the same logic.
                m_uiMountSpiritProertyListPanel.UiLogic = base.UiLogic;
                m_uiMountSpiritProertyListPanel.InitLogic();
            }

            if (null != m_traMountSpiritOrdersPanel)
            {
                m_traMountSpiritOrdersPanel.UiLogic = base.UiLogic;
                m_traMountSpiritOrdersPanel.Init();

            }


            // Resets the cooldown reference, so a reopened screen accepts a click at once.
            m_nLastTickCount = 0;


            // Registers the logic events before the button handlers are wired, so a click cannot
            // arrive before the screen listens for results.
            RegisterEvent();


            if (null != m_uiBtnActiveSpirit)
            {
                // Assigning onClick replaces any handler already on the listener, so repeated Init
                // calls do not stack handlers.
                UIEventListener.Get(m_uiBtnActiveSpirit.gameObject).onClick = OnActiveSpirit;
            }

            if (null != m_uiBtnAutoSpirit)
            {
                UIEventListener.Get(m_uiBtnAutoSpirit.gameObject).onClick = OnAutoSpirit;
            }

            if (null != m_uiBtnCancelSpirit)
            {
                UIEventListener.Get(m_uiBtnCancelSpirit.gameObject).onClick = OnCancelSpirit;
            }

            if (null != m_uiBtnPropList)
            {
                UIEventListener.Get(m_uiBtnPropList.gameObject).onClick = OnOpenMountProp;
            }


            if (m_uiBtnSpiritOrder != null) UIEventListener.Get(m_uiBtnSpiritOrder.gameObject).onClick = OnClickUpgrateBtn;
            if (m_uiBtnLook != null) UIEventListener.Get(m_uiBtnLook.gameObject).onClick = OnClickLookBtn;
            // optionCanBeNone lets the toggle be turned off on its own. It starts unchecked until
            // the logic reports the stored choice.
            if (m_uiToggleAutoSelected != null)
            {
                m_uiToggleAutoSelected.optionCanBeNone = true;
                m_uiToggleAutoSelected.value = false;
                // A non-zero group makes NGUI treat toggles that share the number as a radio set.
                // optionCanBeNone still lets this one be cleared.
                m_uiToggleAutoSelected.group = 6;
                UIEventListener.Get(m_uiToggleAutoSelected.gameObject).onClick = OnClickAutoSelected;
            }

            if(null != m_uiSpiritTips)
            {
                m_uiSpiritTips.gameObject.SetActive(false);
            }

            if (null != m_traUpgrateSuccess) m_traUpgrateSuccess.gameObject.SetActive(false);

            // Auto mode is not running when the screen opens, so only the two start buttons are
            // visible.
            m_uiBtnCancelSpirit.gameObject.SetActive(false);

            if (m_uiLabelGFsValue != null)
            {
                // Shows the power value as it is now. Later changes arrive through
                // EventRefreshGsValue and are animated.
                m_uiLabelGFsValue.text = m_uiMountSpiritAnimalLogic.MoudlePlay.RoleInfo.GsValue.ToString();
            }

            // Only the ball progress is set here. The rest of the stage-dependent drawing waits
            // for ShowFinished.
            RefreshSpiritBallBarProgress();
        }

        /// <summary>
        /// Every handler added here must also be removed in UnRegisterEvent. Otherwise the logic
        /// keeps calling back into a released screen.
        /// </summary>
        private void RegisterEvent()
        {
            m_uiMountSpiritAnimalLogic.OnNotifyEventRefershMountUpgrateLevel += NotifyRefreshSpiritUpgrateLevel;
            m_uiMountSpiritAnimalLogic.OnNotifyRefreshMountSpiritProperty += NotifyRefreshSpiritInfo;
            m_uiMountSpiritAnimalLogic.OnNotifyAutoSelectedSell += NotifyAutoSellState;
 
            // This event lives on RoleInfo and not on the logic, but it is still reached through
            // the logic's MoudlePlay.
            m_uiMountSpiritAnimalLogic.MoudlePlay.RoleInfo.EventRefreshGsValue += NotifyRefreshMountGsValue;

            m_uiMountSpiritAnimalLogic.EventUpdateCombineMaterial += NotifyRefrshMountMaterial;

            // Coin and bag changes both reprice the cost label while the currency toggle is on.
            m_uiMountSpiritAnimalLogic.MoudlePlay.EventCoinNumChanged += CoinNumChanged;
            m_uiMountSpiritAnimalLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            // Crit events come from LogicMount and create the timed crit tips panel.
            m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.EventOnShowCrit += OnShowUpgtateCritEffect;
        }

        /// <summary>
        /// Reaches every source through m_uiMountSpiritAnimalLogic, so it must run before that
        /// field is cleared, which is the order Release keeps.
        /// </summary>
        private void UnRegisterEvent()
        {
            m_uiMountSpiritAnimalLogic.OnNotifyEventRefershMountUpgrateLevel -= NotifyRefreshSpiritUpgrateLevel;
            m_uiMountSpiritAnimalLogic.OnNotifyRefreshMountSpiritProperty -= NotifyRefreshSpiritInfo;
            m_uiMountSpiritAnimalLogic.OnNotifyAutoSelectedSell -= NotifyAutoSellState;
            m_uiMountSpiritAnimalLogic.MoudlePlay.RoleInfo.EventRefreshGsValue -= NotifyRefreshMountGsValue;
            m_uiMountSpiritAnimalLogic.EventUpdateCombineMaterial -= NotifyRefrshMountMaterial;

            m_uiMountSpiritAnimalLogic.MoudlePlay.EventCoinNumChanged -= CoinNumChanged;
            m_uiMountSpiritAnimalLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.EventOnShowCrit -= OnShowUpgtateCritEffect;
        }

        /// <summary>
        /// Both branches set the same states, so the result matches
        /// SetSpiritActionBtnActive(bIsAuto) apart from the order of the calls.
        /// </summary>
        public void SetSpiritActiveByAutoState(bool bIsAuto)
        {
            if (bIsAuto)
            {
                m_uiBtnAutoSpirit.gameObject.SetActive(!bIsAuto);
                m_uiBtnActiveSpirit.gameObject.SetActive(!bIsAuto);

                m_uiBtnCancelSpirit.gameObject.SetActive(bIsAuto);
            }
            else
            {
                m_uiBtnAutoSpirit.gameObject.SetActive(!bIsAuto);
                m_uiBtnActiveSpirit.gameObject.SetActive(!bIsAuto);

                m_uiBtnCancelSpirit.gameObject.SetActive(bIsAuto);
            }
        }

        /// <summary>
        /// Each value equals a ball count, so a config array length can be cast straight to this
        /// enum.
        /// </summary>
        private enum EBallGroup
        {
            FIVE = 5,
            SIX = 6,
            SEVEN = 7,
            EIGHT = 8   
        }

        /// <summary>
        /// Any length outside 5 to 8 falls through to null, which AddSpiritElementToRoot treats as
        /// an error.
        /// </summary>
        private List<Transform> GetSpiritElementsTran(EBallGroup eBallGroup)
        {
            switch (eBallGroup)
            {
                case EBallGroup.FIVE:
                    return ltTransFiveSpiritElement;
                case EBallGroup.SIX:
                    return ltTransSixSpiritElement;
                case EBallGroup.SEVEN:
                    return ltTransSevenpiritElement;
                case EBallGroup.EIGHT:
                    return ltTransEightSiritElement;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 添加灵珠元素到灵珠父节点上
        /// </summary>
        private void AddSpiritElementToRoot(MountBaseSpiritGradeData.BallConfig[] arryBallConfig)
        {
            if (arryBallConfig == null || arryBallConfig.Length < 0)
            {
                BLog.E("get ball config null!!!");
                return;
            }
            // Old ball panels are removed first, so a rebuild never stacks balls on top of the
            // previous ones.
            ReleaseSpiritBallPanel();

            // The length alone decides which layout is used. Example: six configs select the
            // six-ball group and its slot list.
            int nLength = arryBallConfig.Length;

            // All groups are hidden before one is shown, so only the group matching this grade is
            // ever visible.
            if (transFiveSpiritRoot != null) transFiveSpiritRoot.gameObject.SetActive(false);
            if (transSixSpiritRoot != null) transSixSpiritRoot.gameObject.SetActive(false);
            if (transSevenSpiritRoot != null) transSevenSpiritRoot.gameObject.SetActive(false);
            if (transEightSpiritRoot != null) transEightSpiritRoot.gameObject.SetActive(false);
            // A length such as 4 or 9 matches no case. All groups then stay hidden, and the slot
            // lookup below logs an error and returns.
            switch ((EBallGroup)nLength)
            {
                case EBallGroup.FIVE:
                    // The root of each group that the table can select must be assigned, because
                    // the matching case uses it without a check.
                    transFiveSpiritRoot.gameObject.SetActive(true);
                    break;
                case EBallGroup.SIX:
                    transSixSpiritRoot.gameObject.SetActive(true);
                    break;
                case EBallGroup.SEVEN:
                    transSevenSpiritRoot.gameObject.SetActive(true);
                    break;
                case EBallGroup.EIGHT:
                    transEightSpiritRoot.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            List<Transform> ltBallTran = GetSpiritElementsTran((EBallGroup)nLength);
            if (ltBallTran == null)
            {
                BLog.E("get spirit ball trans attachment null, with num: " + nLength);
                return;
            }
            // Stops at the shorter of the slot list and the config. A prefab with fewer slots than
            // configured balls shows only the balls that fit.
            for (int i = 0; i < ltBallTran.Count && i < nLength; i++)
            {
                // Each ball is instantiated from the same prefab under its slot transform and is
                // owned by UiLogic.
                GameObject obj = base.UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AnimalWindow/AnimalWindow_Model.prefab", ltBallTran[i]);
                if (obj == null)
                {
                    BLog.E("get sprite ball error, with path: Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AnimalWindow/AnimalWindow_Model.prefab");
                    // Returning early keeps the balls built so far. The rest of this grade's balls
                    // are then missing.
                    return;
                }
                // Resets the local transform so the ball sits exactly on its slot, whatever the
                // prefab stored.
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                UiMountSpiritBallPanel uiSpiritBallPanel = obj.GetComponent<UiMountSpiritBallPanel>();
                if (uiSpiritBallPanel == null)
                {
                    // Removes the object that lacks the component, so no panel is left without a
                    // list entry.
                    base.UiLogic.RemovePanel(obj);
                    BLog.E("get sprite ball component error, with path: Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AnimalWindow/AnimalWindow_Model.prefab");
                    return;
                }
                // The ball's index within the grade is its position in the config array.
                uiSpiritBallPanel.SetData(i);
                // SetSpiritBallElement hands in an empty, non-null list, so the release above
                // leaves the list in place and this Add has a target.
                m_ltSpiritBallPanels.Add(uiSpiritBallPanel);
            }

        }

        /// <summary>
        /// Full refresh for the stage stored on the mount: stage panels, experience and cost, then
        /// the red points.
        /// </summary>
        private void SetMountSpiritDefaultUpdate()
        {
            EMountSpiritUpgrateType eMountSpiritType = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType;
            // IsFinish is false, so in the order stage the order panel is built at once instead of
            // after the one-second delay.
            SetInit(eMountSpiritType, false);
            SetMountSpiritExp();
            SetRedPointState(eMountSpiritType);
        }

        /// <summary>
        /// 根据类型初始化
        /// </summary>
        private void SetInit(EMountSpiritUpgrateType eMountSpiritType, bool IsFinish = false)
        {
            // Stages other than Order, Star and Refit skip this switch and get only the shared
            // disc and icon setup below.
            switch (eMountSpiritType)
            {
                case EMountSpiritUpgrateType.Order:
                    {
                        // Auto infusion never runs in the order stage.
                        m_bAutoSpirit = false;
                        // Stops any pending order callback, so only one delayed rebuild can ever
                        // run.
                        m_uiOrderTimer.StopAllSelf();
                        if (IsFinish)
                        {
                            // The callback stops its own timer before it builds, so the timer is
                            // free for the next stage change.
                            TimeCallBack.DelegateNormalCallBack aTimeCallback = (obj) =>
                            {
                                m_uiOrderTimer.StopAllSelf();
                                SetCurOrderTypeInfo();
                            };
                            if (m_uiOrderTimer != null) m_uiOrderTimer.BeginForNormalCallBack(1.0f, aTimeCallback);
                        }
                        else
                        {
                            SetCurOrderTypeInfo();
                        }

                    }
                    break;
                case EMountSpiritUpgrateType.Star:
                // Star and refit stages share the same panel and setup.
                case EMountSpiritUpgrateType.Refit:
                    {
                        // Star and refit use the star panel, so the order panel is hidden and auto
                        // controls return to the two start buttons.
                        if (null != m_traMountSpiritOrdersPanel) m_traMountSpiritOrdersPanel.gameObject.SetActive(false);
                        if (null != m_traMountSpiritUpgratePanel) m_traMountSpiritUpgratePanel.gameObject.SetActive(true);
                        SetSpiritActionBtnActive(false);

                        if (null != m_traProgressRoot)
                        {
                            m_traProgressRoot.gameObject.SetActive(true);
                        }
                        // Refreshes experience, properties and stars for the current level.
                        SetUpgrateInfo(m_uiMountSpiritAnimalLogic.MountSpiritId);

                    }
                    break;
            }

            //设置灵兽圆盘
            SetSpiritBallElement();

            // Reads through GetMountSpiritGradeData. SetSpiritBallElement and SetRewardBeastPic
            // read CacheMountSpiritGradeData on the mount info instead.
            MountBaseSpiritGradeData aSpiritGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetMountSpiritGradeData();
            if (aSpiritGrade == null)
            {
                Debug.LogError("GradeID:" + m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + "can't find in mountbase_spiritgrade'table !");
                return;
            }

            //设置坐骑品质图
            if (null != m_uiSpriteIcon)
            {
                base.SetIcon(m_uiSpriteIcon, aSpiritGrade.pic_id);
            }
            if (null != m_uiLabelMountNameNew)
            {
                // Emptied here. Its visibility is still controlled by SetCurOrderTypeInfo and
                // SetSpiritBallElement.
                m_uiLabelMountNameNew.text = string.Empty;
            }

            SetRewardBeastPic();
        }

        /// <summary>
        /// Switches to the grade-up panel and loads the next grade's target mount, if one exists.
        /// </summary>
        private void SetCurOrderTypeInfo()
        {

            if (m_traMountSpiritUpgratePanel != null)
            {
                m_traMountSpiritUpgratePanel.gameObject.SetActive(false);
            }
            if (m_uiLabelMountNameNew != null)
            {
                m_uiLabelMountNameNew.gameObject.SetActive(false);
            }

            if (m_traMountSpiritOrdersPanel != null)
            {
                m_traMountSpiritOrdersPanel.gameObject.SetActive(true);
                // Entering the order panel always ends auto mode and brings back the start
                // buttons.
                m_bAutoSpirit = false;
                SetSpiritActionBtnActive(false);
            }

            if (m_traProgressRoot != null)
            {
                m_traProgressRoot.gameObject.SetActive(false);
            }


            MountBaseSpiritGradeData aMountSpiritGradeData = null;
            // The target is the next grade. Example: grade id 3 looks up 4. When 4 is absent,
            // SetOrderInfo is skipped and the order panel keeps what it showed before.
            if (MountBaseSpiritGradeData.Dict.TryGetValue(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out aMountSpiritGradeData))
            {
                // gradeup_mountbase is passed on as the mount id that the order panel shows as its
                // target.
                SetOrderInfo(aMountSpiritGradeData.gradeup_mountbase);
            }
        }

        /// <summary>
        /// Rebuilds the ball disc for the current grade and sets the ball name and icon for the
        /// current level.
        /// </summary>
        private void SetSpiritBallElement()
        {
            if (null != m_uiLabelMountNameNew)
            {
                m_uiLabelMountNameNew.gameObject.SetActive(true);
            }
            // Old balls are cleared only when some exist, and ClearPanelList is given UiLogic so
            // it can remove their objects.
            if (m_ltSpiritBallPanels != null && m_ltSpiritBallPanels.Count > 0)
            {
                // ClearPanelList is called before the null check below. It may leave the list
                // null, so the list is created again when needed.
                ToolsForUI.ClearPanelList(ref m_ltSpiritBallPanels, this.UiLogic);
            }

            if (m_ltSpiritBallPanels == null)
            {
                m_ltSpiritBallPanels = new List<UiMountSpiritBallPanel>();
            }
            // Clear keeps the list empty even when ClearPanelList left entries in it, so
            // AddSpiritElementToRoot starts from an empty list.
            m_ltSpiritBallPanels.Clear();
            MountBaseSpiritGradeData aMountSpiritData = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.CacheMountSpiritGradeData;
            if (aMountSpiritData == null)
            {
                BLog.E("Grade ID:" + m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + " can't find in mountbase_spiritgrade'table");
                return;
            }
            // Builds the balls for the cached grade before the level-dependent ball text is set.
            AddSpiritElementToRoot(aMountSpiritData.arrBallConfig);
            CMountSystemInfo mountInfo = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo;
            // Plain indexing of the level table. An id missing from the table is not guarded here.
            MountBaseSpiritLevelData spiritLevelData = MountBaseSpiritLevelData.Dict[mountInfo.MountSpiritStatrID];
            // First level id of this grade. Ball positions are counted from it.
            int nStartLevelId = aMountSpiritData.startlevel_id;
            int nLevel = spiritLevelData.level;

            //设置灵珠说明
            int nLevelGap = nLevel - nStartLevelId;
            // The separate check on the gap is needed because C# integer division truncates toward
            // zero. A gap of -5 would give index 0 without it.
            if (aMountSpiritData.arrBallConfig.Length > nLevelGap / 10 && nLevelGap >= 0)
            {

                int nIndexInConfigArray = nLevelGap / 10;
                MountBaseSpiritGradeData.BallConfig ballConfigData = aMountSpiritData.arrBallConfig[nIndexInConfigArray];
                if (null != m_uiLabelSpiritBallName)
                {
                    m_uiLabelSpiritBallName.text = ballConfigData.nBallNameId.GetTextByStrID();
                }
                if (null != m_uiSpriteBallIcon)
                {
                    SetIcon(m_uiSpriteBallIcon, ballConfigData.nBallPicId);
                }
            }
        }

        /// <summary>
        /// SetupMountInfo goes first because it caches the level data that SetPropertyList reads
        /// next.
        /// </summary>
        private void SetUpgrateInfo(int nMountId)
        {
            SetupMountInfo(nMountId);
            SetPropertyList();
            // Stars are built for the mount's current level id, not for the id passed in.
            SetupMountStar(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID);

        }


        /// <summary>
        /// 坐骑升级界面
        /// </summary>
        /// <param name="nMountID"></param>
        private void SetupMountInfo(int nMountID)
        {
            RefreshMountExp();
        }



        /// <summary>
        /// 设置升级经验等信息
        /// </summary>
        private void SetMountSpiritExp()
        {
            // Grade name and grade gate first, then the experience bar and cost.
            RefreshOrdersInfo();
            RefreshMountExp();
        }
        #region 灵兽名字Label
        /// <summary>
        /// Updates the grade name, the current ball text and the grade-requirement gate. Grade id 0
        /// means no grade yet, so the grade label is hidden.
        /// </summary>
        private void RefreshOrdersInfo()
        {

            // Leaves every label untouched when the mount info is missing.
            CMountSystemInfo aMountInfo = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo;
            if (aMountInfo == null)
            {
                return;
            }
            // A missing name label also skips the grade gate at the end, so the grade-up button
            // then keeps its earlier visibility.
            if (null == m_uiLabelMountSpiritName)
            {
                return;
            }

            int nMountSpiritGradeId = aMountInfo.MountSpiritGradeId;
            if (nMountSpiritGradeId != 0)
            {
                // Plain indexing. The null check below only covers a dictionary that returns null
                // for a missing key.
                MountBaseSpiritGradeData aMountSpirit = MountBaseSpiritGradeData.Dict[nMountSpiritGradeId];
                if (aMountSpirit != null)
                {
                    // The grade label is used without a check in both branches, so it must be
                    // assigned.
                    this.m_uiMountSpiritGadeLabel.gameObject.SetActive(true);
                    this.m_uiMountSpiritGadeLabel.text = aMountSpirit.GradeName;

                    MountBaseSpiritLevelData aMountSpiritLevel = MountBaseSpiritLevelData.Dict[aMountInfo.MountSpiritStatrID];
                    if (aMountSpiritLevel != null)
                    {
                        int nLevelID = aMountSpiritLevel.level;
                        int nLevelID_Base = aMountSpirit.startlevel_id;
                        int nLevelID_Max = aMountSpirit.arrBallConfig.Length * 10;
                        // Same 10-levels-per-ball mapping as in SetSpiritBallElement. A level past
                        // the last ball leaves the text unchanged.
                        int nGapLevelID = (nLevelID - nLevelID_Base) / 10;
                        // Only the upper bound is checked here. A level past the last ball leaves
                        // the ball texts as they were.
                        if (nGapLevelID < aMountSpirit.arrBallConfig.Length)
                        {
                            MountBaseSpiritGradeData.BallConfig config = aMountSpirit.arrBallConfig[nGapLevelID];
                            if (config != null)
                            {
                                if (null != m_uiBallInstructionLabel)
                                {
                                    this.m_uiBallInstructionLabel.text = config.nBallNameId.GetTextByStrID();
                                }
                                if (null != m_uiBallInstructionSpirit)
                                {
                                    SetIcon(this.m_uiBallInstructionSpirit, config.nBallPicId);
                                }
                            }
                        }
                    }
                }



            }
            else
            {
                this.m_uiMountSpiritGadeLabel.gameObject.SetActive(false);
            }
            // nGrade is the player's mount grade. It is compared with the grade's need_grade to
            // gate the grade-up button.
            int nNowGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.nGrade;
            int nNeedGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.CacheMountSpiritGradeData.need_grade;
            // While the player's grade is below the grade's need_grade, the grade-up button and
            // auto-buy are hidden and a tip names the required grade. The name is empty if
            // need_grade is not in MountGrateData.
            if (nNowGrade < nNeedGrade)
            {
                string strGradeName = string.Empty;
                MountGrateData data;
                if (MountGrateData.Dict.TryGetValue(nNeedGrade, out data))
                {
                    strGradeName = data.name;
                }
                // The localized string is formatted with the grade name as its only argument.
                string strContent = StringId.StringId_90162734.GetTextByStrID();
                strContent = string.Format(strContent, strGradeName);
                if (null != m_uiSpiritTips)
                {
                    m_uiSpiritTips.gameObject.SetActive(true);
                    m_uiSpiritTips.text = strContent;
                }
                // Both the grade-up button and the order panel are used here without checks, so
                // both must be assigned.
                m_uiBtnSpiritOrder.gameObject.SetActive(false);
                m_traMountSpiritOrdersPanel.SetAutoBuyActive(false);
            }
            else
            {
                m_uiBtnSpiritOrder.gameObject.SetActive(true);
                m_traMountSpiritOrdersPanel.SetAutoBuyActive(true);
                if (null != m_uiSpiritTips)
                {
                    m_uiSpiritTips.gameObject.SetActive(false);
                }
            }
            
        }
        #endregion

        #region progress Bar设置
        /// <summary>
        /// 天赋珠图片的设置
        /// </summary>
        private void RefreshSpiritBallBarProgress()
        {
            // Without grade data the fill keeps its previous value.
            MountBaseSpiritGradeData aSpiritGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetMountSpiritGradeData();
            if (aSpiritGrade == null)
            {
                Debug.LogError("MountSpiritGradeID:" + m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + " can't find in mountbase_spiritgrade'table !");
                return;
            }
            CMountSystemInfo mountInfo = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo;
            if (mountInfo != null)
            {
                // Plain indexing of the level table by the mount's current level id.
                MountBaseSpiritLevelData spiritLevelData = MountBaseSpiritLevelData.Dict[mountInfo.MountSpiritStatrID];

                int nLevel = spiritLevelData.level;
                int nBeginLevel = aSpiritGrade.startlevel_id;
                // The total is the number of balls in the grade, not a level count.
                int nTotalLevel = aSpiritGrade.arrBallConfig.Length;

                int nGap = nLevel - nBeginLevel;
                int nProgress = nGap / 10;

                // Example: start 100, level 127 and 6 balls give 27 / 10 = 2 finished balls, so
                // the fill is 2 / 6, about 0.33.
                float fRate = (float)nProgress / (float)nTotalLevel;
                if (null != m_uiBallProgressBar)
                {
                    m_uiBallProgressBar.fillAmount = fRate;
                }
            }

        }
        /// <summary>
        /// Draws the experience bar, the label and the success rate. IsOrder shows a full bar and
        /// need/need, used right after a grade-up. It always ends by refreshing the currency cost.
        /// </summary>
        private void RefreshMountExp(bool IsOrder = false)
        {
            CMountSystemInfo mountInfo = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo;
            if (mountInfo == null)
            {
                return;
            }
            // Either widget is enough to enter this block, but the sprite and the label are both
            // used inside without their own checks.
            if (null != m_uiLabelProgressBar || null != m_uiSpriteProgressBar)
            {
                // This preset is what the IsOrder path leaves on the sprite, because that path
                // sets only the progress bar, so the bar looks full.
                m_uiSpriteProgressBar.fillAmount = 1.0f;
                int nSpiritLevelID = mountInfo.MountSpiritStatrID;
                int mExpNum = mountInfo.SpiritStarValue;
                // Plain indexing. The null check after it only returns early, and that also skips
                // the cost refresh at the end.
                MountBaseSpiritLevelData spiritLevelData = MountBaseSpiritLevelData.Dict[nSpiritLevelID];
                if (spiritLevelData == null)
                {
                    return;
                }
                int nNeedExp = spiritLevelData.need_exp;
                // Cached for SetPropertyList, which reads this field instead of looking the level
                // up again.
                m_aMountSpiritLevelData = spiritLevelData;
                if (!m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsFullLevel(true))
                {
                    if (IsOrder)
                    {
                        if (null != m_uiProgressBar)
                        {
                            this.m_uiProgressBar.value = 1.0f;
                        }
                    }
                    else
                    {
                        // Fill is the experience ratio. Example: 30 of 120 gives 0.25.
                        float fPercent = (float)mExpNum / (float)nNeedExp;
                        if (null != m_uiSpriteProgressBar)
                        {
                            m_uiSpriteProgressBar.fillAmount = fPercent;
                        }
                        m_uiProgressBar.value = fPercent;
                    }

                }
                else
                {
                    // At full level the real ratio is shown whatever IsOrder says.
                    this.m_uiSpriteProgressBar.fillAmount = (float)mExpNum / (float)nNeedExp;
                    if(null != m_uiProgressBar)
                    {
                        this.m_uiProgressBar.value = (float)mExpNum / (float)nNeedExp;
                    }
                }
                if (IsOrder)
                {
                    // IsOrder shows need over need, matching the full bar set above.
                    m_uiLabelProgressBar.text = spiritLevelData.need_exp + "/" + spiritLevelData.need_exp;
                }
                else
                {
                    m_uiLabelProgressBar.text = mExpNum + "/" + spiritLevelData.need_exp;

                }

                if (null != m_uiLabelSuccessRate)
                {
                    m_uiLabelSuccessRate.text = spiritLevelData.levelup_success + "%";
                }

            }
            // Runs even when neither bar widget is assigned, but not when the level lookup
            // returned early.
            GetCostMoney(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected);
        }
        #endregion

        #region 获取金钱数量
        /// <summary>
        /// Shows the currency cost only while the toggle is on. Green means the player can pay, red
        /// means not. When materials alone already cover the attempt, the cost shown is 0.
        /// </summary>
        private void GetCostMoney(bool IsSelect)
        {
            // Both the amount label and its root are needed. Without either, nothing here changes,
            // including the toggle.
            if (m_uiLabelJade != null && m_traJadeRoot != null)
            {
                // The cost root follows the toggle. When the toggle is off, the method only hides
                // the root.
                m_traJadeRoot.gameObject.SetActive(IsSelect);
                if (IsSelect)
                {
                    int nNeedValue = 0;
                    int nNowValue = 0;
                    // Stays 0 when the mount info is missing, and that 0 is then passed to the
                    // pricing call.
                    int nLevelID = 0;

                    if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo != null)
                    {
                        nLevelID = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID;
                    }
                    // CheckMountSpiritUpgrate true means materials cover the attempt, so no
                    // currency is priced.
                    if (!m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.CheckMountSpiritUpgrate())
                    {
                        E_CoinType eCoinType = E_CoinType.Coin_Bind;
                        bool bEnough = false;
                        // Star and refit costs are priced by the current level id. The order stage
                        // is priced by the next grade id, read through CGameMaster.Instance.
                        if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType != EMountSpiritUpgrateType.Order)
                        {
                            m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_Spirit(nLevelID, out eCoinType, out nNeedValue, out bEnough);
                        }
                        else
                        {
                            m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_orders_Spirit(CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out eCoinType, out nNeedValue, out bEnough);
                        }
                        // Coin types other than gold and bind leave the icon as it was.
                        switch (eCoinType)
                        {
                            case E_CoinType.Coin_Gold:
                                if (m_uiSpriteJade != null) SetIcon(m_uiSpriteJade, UiAtlasRes.Atlas_Item_Icon_91201283);
                                break;
                            case E_CoinType.Coin_Bind:
                                // The bind-currency icon is taken from item 50000002 in
                                // ItemBaseData.
                                if (m_uiSpriteJade != null) SetIcon(m_uiSpriteJade, ItemBaseData.Dict[50000002].icon);
                                break;
                        }

                        if (bEnough)
                        {
                            // [rrggbb]...[-] is NGUI colour markup around the amount.
                            m_uiLabelJade.text = "[42fd7a]" + nNeedValue.ToString() + "[-]";
                        }
                        else
                        {
                            m_uiLabelJade.text = "[fe4366]" + nNeedValue.ToString() + "[-]";
                        }
                    }
                    else
                    {
                        // The zero cost still shows the same item icon, so the root does not
                        // appear empty.
                        if (m_uiSpriteJade != null) SetIcon(m_uiSpriteJade, ItemBaseData.Dict[50000002].icon);
                        m_uiLabelJade.text = "[42fd7a]" + "0" + "[-]";
                    }
                    if (m_uiToggleAutoSelected != null)
                    {
                        // Reached only while IsSelect is true, so this line can only check the
                        // toggle, never clear it.
                        m_uiToggleAutoSelected.value = IsSelect;
                    }
                }
            }
        }

        /// <summary>
        /// 红点状态
        /// </summary>


        private void SetRedPointState(EMountSpiritUpgrateType eMountSpiritType)
        {
            // In the refit stage neither branch runs, so isShow stays false and the MOUNT2 red
            // point is cleared.
            bool isShow = false;

            if(eMountSpiritType == EMountSpiritUpgrateType.Order){
                // The order button's red point shows whenever materials alone can pay for the
                // attempt.
                isShow = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.CheckMountSpiritUpgrate();
                if (MountOrderRedPoint != null)
                {
                    MountOrderRedPoint.RedPointStateChange(isShow);
                }
            }

            if(eMountSpiritType == EMountSpiritUpgrateType.Star)
            {
                // Same check for the infusion button in the star stage.
                isShow = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.CheckMountSpiritUpgrate();
                if (MountUpgrateRedPoint != null)
                {
                    MountUpgrateRedPoint.RedPointStateChange(isShow);
                }
            }
            
            if(m_uiMountSpiritAnimalLogic != null)
            {
                // The module-wide MOUNT2 red point follows the stage's local result.
                m_uiMountSpiritAnimalLogic.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MOUNT2, isShow);
            }


        }
        /// <summary>
        /// 货币数量增加
        /// </summary>
        /// <param name="coinType"></param>
        /// <param name="lastValue"></param>
        private void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {

            // The cost is repriced only while the toggle is on, because the cost label is hidden
            // otherwise.
            if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected)
            {
                GetCostMoney(true);
            }
        }
        /// <summary>
        /// 背包道具更新
        /// </summary>
        /// <param name="eType"></param>
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // A bag change can change whether materials cover the attempt, so the cost is priced
            // again.
            if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected)
            {
                GetCostMoney(true);
            }
        }
        #endregion

        /// <summary>
        /// 设置坐骑灵兽详细信息
        /// </summary>
        private void SetMountSpiritInfo()
        {
           
        }
        private void SetPropertyList()
        {
            if (m_uiMountSpiritProertyListPanel != null)
            {
                // Passes the level data cached by RefreshMountExp. It may be null if
                // RefreshMountExp has not yet cached one.
                m_uiMountSpiritProertyListPanel.Setup(m_aMountSpiritLevelData);
            }

        }
        private void SetMountSpiritStar(int nMountSpiritId)
        {


        }

        /// <summary>
        /// Shows either the two start buttons or the cancel button, never both.
        /// </summary>
        private void SetSpiritActionBtnActive(bool bIsAuto)
        {
                // All three buttons are used without checks and must be assigned.
                m_uiBtnActiveSpirit.gameObject.SetActive(!bIsAuto);
                m_uiBtnAutoSpirit.gameObject.SetActive(!bIsAuto);

                m_uiBtnCancelSpirit.gameObject.SetActive(bIsAuto);
        }
        #region 激活灵兽
        /// <summary>
        /// Single infusion: the cooldown comes first, then the full-level check, then the payment
        /// rules.
        /// </summary>
        private void OnActiveSpirit(GameObject go)
        {
            // Drops clicks that come inside the cooldown. Example: 250 ms after the last send, 250
            // / 1000 = 0.25 < 0.3, so the click is ignored. The tick is recorded only when a
            // request is actually sent.
            int nTickCount = CTools.TickCount();
            if ((nTickCount - m_nLastTickCount) / 1000.0f < m_fCDTime)
            {
                return;
            }

            // Checked after the tick is read, but before any other use of the logic.
            if (m_uiMountSpiritAnimalLogic == null)
            {
                return;
            }


            // At full level nothing is sent. A notice is shown instead.
            if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsFullLevel(true))
            {
                // A notice is shown instead of a request, so the cooldown tick is not moved.
                m_uiMountSpiritAnimalLogic.MoudlePlay.ShowNotice((int)StringId.StringId_90092164, 0);
                return;
            }
            bool bCanUpGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.CheckMountSpiritUpgrate();

            // Materials are enough, so the request goes out directly and the cooldown starts.
            if (bCanUpGrade)
            {
                m_nLastTickCount = CTools.TickCount();
                m_uiMountSpiritAnimalLogic.SendUpGradeSpiritMsg();
            }
            else
            {
                // Materials are short but the currency toggle is on. The missing part is priced,
                // and either the request is sent with currency or the exchange screen opens.
                if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected)
                {
                    // nHoldCount is not read again in this branch. The price and the enough flag
                    // come from GetCostMoneyValue_*.
                    int nHoldCount = m_uiMountSpiritAnimalLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002);
                    // These starting values are replaced, because an out argument must be assigned
                    // by the called method before it returns.
                    E_CoinType eCoinType = E_CoinType.Coin_Bind;
                    int nNeedValue = 0;
                    bool bEnough = false;
                    // Star and refit stages are priced by the current level id. The order stage is
                    // priced by the next grade id.
                    if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType != EMountSpiritUpgrateType.Order)
                    {
                        m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_Spirit(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out eCoinType, out nNeedValue, out bEnough);
                    }
                    else
                    {
                        m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_orders_Spirit(CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out eCoinType, out nNeedValue, out bEnough);
                    }
                    // A new dialog logic is made on each click. The lambdas below capture it, so
                    // Close acts on this instance.
                    UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
                    // Confirm action. When the currency is not enough, the exchange screen opens
                    // for the shortfall. When it is enough, the request is sent and the dialog
                    // closes.
                    UiMessageBoxLogic.DelegateBtnCallBack aCallBack = () =>
                    {
                        //点击兑换
                        if (!bEnough)
                        {
                            // The lambda reads captured locals that are not assigned again after
                            // the pricing call, so a later confirm uses the price from the moment
                            // of the click.
                            int nFinalNeedValue = nNeedValue;
                            if (eCoinType == E_CoinType.Coin_Gold)
                            {
                                // A gold price is turned into the bind-currency amount to request.
                                // Example: need 5 with guyutogold_ratio 100 asks for 500.
                                nFinalNeedValue = nNeedValue * GameConfigData.Get().guyutogold_ratio;
                            }

                            // Opening the exchange sends nothing. The player has to click again
                            // once the currency is there.
                            m_uiMountSpiritAnimalLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Coin_Bind, nFinalNeedValue);
                        }
                        else
                        {
                            // The cooldown starts only when a request really goes out.
                            m_nLastTickCount = CTools.TickCount();
                            m_uiMountSpiritAnimalLogic.SendUpGradeSpiritMsg();

                            m_aMessageBoxLogic.Close();

                            // After the player has once confirmed paying in gold, TheIsSelectedKey
                            // skips the confirmation dialog on later attempts.
                            if (eCoinType == E_CoinType.Coin_Gold)
                            {
                                m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.TheIsSelectedKey = true;
                            }
                        }

                    };
                    // The confirmation dialog is shown only for gold when it has not yet been
                    // accepted. Every other case runs the confirm action directly.
                    if (eCoinType == E_CoinType.Coin_Gold && !m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.TheIsSelectedKey)
                    {
                        if (m_aMessageBoxLogic != null)
                        {
                            // The other callback only closes the dialog, so declining sends
                            // nothing and leaves TheIsSelectedKey unset.
                            UiMessageBoxLogic.DelegateBtnCallBack aCallBack1 = () =>
                            {
                                m_aMessageBoxLogic.Close();
                            };
                            // HoldTop keeps the dialog above other panels while it waits for an
                            // answer.
                            m_aMessageBoxLogic.HoldTop = true;
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(StringId.StringId_90096489.GetTextByStrID(),
                                                    StringId.StringId_90160523.GetTextByStrID(),
                                                    StringId.StringId_90090047.GetTextByStrID(),
                                                    StringId.StringId_90090046.GetTextByStrID(),
                                                    aCallBack1, aCallBack, false, false);
                        }
                    }
                    else
                    {
                        // The bind currency, or gold once it has been accepted, runs the confirm
                        // action with no dialog.
                        aCallBack();
                    }
                }
                else
                {
                    // No currency toggle. The level's item costs are checked in order. At the
                    // first short item the method returns; when that item is 50000001, it first
                    // opens the diamond exchange for the full listed amount.
                    MountBaseSpiritLevelData aMountSpiritLevel = null;
                    // A level missing from the table, or a level with no cost list, falls through
                    // to the generic notice.
                    if (MountBaseSpiritLevelData.Dict.TryGetValue(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out aMountSpiritLevel) && null != aMountSpiritLevel.arrLevelMoneyCost)
                    {
                        for (int i = 0; i < aMountSpiritLevel.arrLevelMoneyCost.Length; i++)
                        {
                            // Cost entries whose item is not in the item table are skipped.
                            ItemBaseData item = ItemBaseData.Dict[aMountSpiritLevel.arrLevelMoneyCost[i].nItemId];
                            if (item == null)
                                continue;

                            // Bound and unbound copies are counted together through
                            // GetItemCountIgnoreBind.
                            int nHoldCount = m_uiMountSpiritAnimalLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(item.iId);
                            if (nHoldCount < aMountSpiritLevel.arrLevelMoneyCost[i].nMoneyNum)
                            {
                                // Only item 50000001 opens an exchange. Any other short item
                                // returns silently.
                                if (item.iId == 50000001)
                                {
                                    m_uiMountSpiritAnimalLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, aMountSpiritLevel.arrLevelMoneyCost[i].nMoneyNum);
                                }
                                return;
                            }
                        }
                    }

                    // Reached when no listed item is short, or when the level has no cost list. A
                    // generic notice is shown.
                    m_uiMountSpiritAnimalLogic.MoudlePlay.ShowNotice(90090148, 0);
                }
            }



        }
        #endregion

        #region 自动注灵
        /// <summary>
        /// Only arms auto mode. The first request is sent by Update on the next frame, because
        /// m_nLastAutoSendSpiritMsgTC is older than 500 ms at that point.
        /// </summary>
        private void OnAutoSpirit(GameObject go)
        {
            // A second press while auto mode is running would not queue a second chain.
            if (m_bAutoSpirit) { return; }
            // Sends nothing itself. Update picks up the armed flag below.
            m_bAutoSpirit = true;

            m_bNeedSendSpiritMsg = true;
        }

        /// <summary>
        /// 执行注灵操作
        /// </summary>
        private void DoSpirit()
        {
            // Called only from Update. It neither checks nor updates the manual cooldown tick.
            if (m_uiMountSpiritAnimalLogic == null)
            {
                return;
            }
            // Full level ends auto mode and restores the start buttons.
            if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsFullLevel(true))
            {
                m_bAutoSpirit = false;
                SetSpiritActionBtnActive(false);
                m_uiMountSpiritAnimalLogic.MoudlePlay.ShowNotice((int)StringId.StringId_90092164, 0);
                return;
            }

            bool bCanUpGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.CheckMountSpiritUpgrate();
            // Sends without the manual cooldown. The next send waits for the result plus the 500
            // ms gap in Update.
            if (bCanUpGrade)
            {
                if (null != m_uiMountSpiritAnimalLogic)
                {
                    m_uiMountSpiritAnimalLogic.SendUpGradeSpiritMsg();
                }
                // Swaps in the cancel button while auto mode is running.
                SetSpiritActionBtnActive(true);
            }
            else
            {

                // Same currency pricing as the single infusion, priced again on every auto step.
                if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected)
                {
                    int nHoldCount = m_uiMountSpiritAnimalLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002);
                    E_CoinType eCoinType = E_CoinType.Coin_Bind;
                    int nNeedValue = 0;
                    bool bEnough = false;
                    if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType != EMountSpiritUpgrateType.Order)
                    {
                        m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_Spirit(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out eCoinType, out nNeedValue, out bEnough);
                    }
                    else
                    {
                        m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_orders_Spirit(CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out eCoinType, out nNeedValue, out bEnough);
                    }
                    // A fresh dialog logic for this step. Only the lambdas below use it.
                    UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
                    UiMessageBoxLogic.DelegateBtnCallBack aCallBack = () =>
                        {

                            // Not enough currency opens the exchange and stops auto mode, because
                            // no request goes out and no result would re-arm it.
                            if (!bEnough)
                            {
                                int nFinalNeedValue = nNeedValue;
                                if (eCoinType == E_CoinType.Coin_Gold)
                                {
                                    nFinalNeedValue = nNeedValue * GameConfigData.Get().guyutogold_ratio;
                                }

                                m_uiMountSpiritAnimalLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Coin_Bind, nFinalNeedValue);
                                m_bAutoSpirit = false;
                                SetSpiritActionBtnActive(false);
                            }
                            else
                            {
                                if (null != m_uiMountSpiritAnimalLogic)
                                {
                                    m_uiMountSpiritAnimalLogic.SendUpGradeSpiritMsg();

                                }
                                // The cancel button is shown here too, because this confirm action
                                // can run from the dialog outside the auto loop.
                                SetSpiritActionBtnActive(true);
                                m_aMessageBoxLogic.Close();
                                if (eCoinType == E_CoinType.Coin_Gold)
                                {
                                    m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.TheIsSelectedKey = true;
                                }
                            }


                        };
                    // While this dialog waits, auto mode stays on but nothing is sent again,
                    // because Update already cleared the send flag and no result arrives to arm
                    // it.
                    if (eCoinType == E_CoinType.Coin_Gold && !m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.TheIsSelectedKey)
                    {
                        if (m_aMessageBoxLogic != null)
                        {
                            // Declining gold payment stops auto mode. Otherwise the next result
                            // would reopen the dialog.
                            UiMessageBoxLogic.DelegateBtnCallBack aCallBack1 = () =>
                            {
                                m_aMessageBoxLogic.Close();
                                m_bAutoSpirit = false;
                                SetSpiritActionBtnActive(false);
                            };
                            m_aMessageBoxLogic.HoldTop = true;
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(StringId.StringId_90096489.GetTextByStrID(),
                                StringId.StringId_90160523.GetTextByStrID(),
                                StringId.StringId_90090047.GetTextByStrID(),
                                StringId.StringId_90090046.GetTextByStrID(),
                                aCallBack1, aCallBack, false, false);
                        }
                    }
                    else
                    {
                        // Bind currency, or gold already accepted, runs the confirm action at
                        // once.
                        aCallBack();
                    }
                }
                else
                {
                    MountBaseSpiritLevelData aMountSpiritLevel = null;
                    if (MountBaseSpiritLevelData.Dict.TryGetValue(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out aMountSpiritLevel) && null != aMountSpiritLevel.arrLevelMoneyCost)
                    {
                        for (int i = 0; i < aMountSpiritLevel.arrLevelMoneyCost.Length; i++)
                        {
                            ItemBaseData item = ItemBaseData.Dict[aMountSpiritLevel.arrLevelMoneyCost[i].nItemId];
                            if (item == null)
                                continue;

                            int nHoldCount = m_uiMountSpiritAnimalLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(item.iId);
                            if (nHoldCount < aMountSpiritLevel.arrLevelMoneyCost[i].nMoneyNum)
                            {
                                if (item.iId == 50000001)
                                {
                                    m_uiMountSpiritAnimalLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, aMountSpiritLevel.arrLevelMoneyCost[i].nMoneyNum);
                                }
                                // A short item stops auto mode whether or not an exchange was
                                // opened.
                                m_bAutoSpirit = false;
                                SetSpiritActionBtnActive(false);
                                return;
                            }
                        }
                    }

                    m_uiMountSpiritAnimalLogic.MoudlePlay.ShowNotice(90090148, 0);
                    // Nothing could be sent, so auto mode ends here. No later result will re-arm
                    // it.
                    m_bAutoSpirit = false;
                    SetSpiritActionBtnActive(false);
                }
            }

        }
        #endregion

        #region 取消注灵
        /// <summary>
        /// Only clears the flag and the buttons. A request already sent still gets its result, but
        /// that result will not arm another send.
        /// </summary>
        private void OnCancelSpirit(GameObject go)
        {
            // The send flag is left set. Update also needs m_bAutoSpirit, so it stays idle.
            m_bAutoSpirit = false;
            SetSpiritActionBtnActive(false);

        }
        #endregion

        #region 坐骑灵兽属性列表
        private void OnOpenMountProp(GameObject go)
        {
            if (null != m_uiMountSpiritAnimalLogic)
            {
                // Delegates to the logic, which owns the property screen.
                m_uiMountSpiritAnimalLogic.OpenMountProp();
            }
        }
        #endregion

        #region  升阶/升星
        /// <summary>
        /// Grade-up button. It follows the same payment rules as a single infusion but has no
        /// cooldown and no full-level check.
        /// </summary>
        private void OnClickUpgrateBtn(GameObject go)
        {
            // Unlike OnActiveSpirit, there is no cooldown or full-level check before this.
            bool bCanUpGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.CheckMountSpiritUpgrate();

            if (bCanUpGrade)
            {
                // The direct send does not record a tick, so the manual cooldown is not started
                // here.
                m_uiMountSpiritAnimalLogic.SendUpGradeSpiritMsg();
            }
            else
            {
                // With the toggle on, pricing and the gold dialog follow the same rules as the
                // single infusion.
                if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected)
                {
                    int nHoldCount = m_uiMountSpiritAnimalLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002);
                    E_CoinType eCoinType = E_CoinType.Coin_Bind;
                    int nNeedValue = 0;
                    bool bEnough = false;
                    if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType != EMountSpiritUpgrateType.Order)
                    {
                        m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_Spirit(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out eCoinType, out nNeedValue, out bEnough);
                    }
                    else
                    {
                        m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.GetCostMoneyValue_orders_Spirit(CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out eCoinType, out nNeedValue, out bEnough);
                    }
                    UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
                    UiMessageBoxLogic.DelegateBtnCallBack aCallBack = () =>
                        {
                            if (!bEnough)
                            {
                                int nFinalNeedValue = nNeedValue;
                                if (eCoinType == E_CoinType.Coin_Gold)
                                {
                                    nFinalNeedValue = nNeedValue * GameConfigData.Get().guyutogold_ratio;
                                }

                                m_uiMountSpiritAnimalLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Coin_Bind, nFinalNeedValue);
                            }
                            else
                            {
                                // The confirm path records the tick, unlike the direct send above.
                                m_nLastTickCount = CTools.TickCount();
                                m_uiMountSpiritAnimalLogic.SendUpGradeSpiritMsg();

                                m_aMessageBoxLogic.Close();
                                if (eCoinType == E_CoinType.Coin_Gold)
                                {
                                    m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.TheIsSelectedKey = true;
                                }
                            }

                        };
                    if (eCoinType == E_CoinType.Coin_Gold && !m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.TheIsSelectedKey)
                    {
                        if (m_aMessageBoxLogic != null)
                        {
                            UiMessageBoxLogic.DelegateBtnCallBack aCallBack1 = () =>
                            {
                                m_aMessageBoxLogic.Close();
                            };
                            m_aMessageBoxLogic.HoldTop = true;
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(StringId.StringId_90096489.GetTextByStrID(),
                                                    StringId.StringId_90160523.GetTextByStrID(),
                                                    StringId.StringId_90090047.GetTextByStrID(),
                                                    StringId.StringId_90090046.GetTextByStrID(),
                                                    aCallBack1, aCallBack, false, false);
                        }
                    }
                    else
                    {
                        aCallBack();
                    }
                }
                else
                {
                    // Without the toggle only the generic notice is shown. Item shortfalls are not
                    // checked here.
                    m_uiMountSpiritAnimalLogic.MoudlePlay.ShowNotice(90090148, 0);
                }
            }
        }
        #endregion

        #region 跳转到下一阶祈愿界面
        private void OnClickLookBtn(GameObject go)
        {
            // Works only when the parent logic is the main frame. Otherwise the click does
            // nothing.
            if (m_uiMountSpiritAnimalLogic != null && m_uiMountSpiritAnimalLogic.ParentLogic != null && m_uiMountSpiritAnimalLogic.ParentLogic is UiMainFrameLogic)
            {
                UiMainFrameLogic MainFrame = m_uiMountSpiritAnimalLogic.ParentLogic as UiMainFrameLogic;
                // Plain indexing of the next grade. The null branch below only logs.
                MountBaseSpiritGradeData aMounSpiritGradeData = MountBaseSpiritGradeData.Dict[(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId) + 1];
                if (aMounSpiritGradeData != null)
                {
                    // The next grade's target mount is handed to the main frame before it switches
                    // to the order frame.
                    MainFrame.SetupParas(aMounSpiritGradeData.gradeup_mountbase);
                    MainFrame.ChangeFrame(E_UIForType.MountsSpiritAnimalOrder);
                }
                else
                {
                    BLog.E("get MountBaseSpiritGradeData data null, with id: " + (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1));
                }
            }
        }

        #endregion

        #region 自动勾选出售
        /// <summary>
        /// 自动选择出售
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAutoSelected(GameObject go)
        {
            // Unchecking the toggle turns currency use off. If materials alone cannot pay, auto
            // mode stops, because its next step would fail. Checking the toggle only opens the
            // confirm dialog. The state is set later through NotifyAutoSellState.
            if (m_uiToggleAutoSelected != null && m_traJadeRoot != null)
            {
                // The toggle's value after the click decides the branch.
                if (m_uiToggleAutoSelected.value)
                {
                    // Only opens the confirm screen. The logic reports the result through
                    // NotifyAutoSellState.
                    m_uiMountSpiritAnimalLogic.OpenSureSell();
                }
                else
                {
                    bool bCanUpGrade = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.CheckMountSpiritUpgrate();
                    if (!bCanUpGrade)
                    {
                        m_bAutoSpirit = false;
                        SetSpiritActionBtnActive(false);
                    }
                    // Hides the cost at once instead of waiting for a notification.
                    m_traJadeRoot.gameObject.SetActive(false);
                    // The red point is recomputed because it depends on whether currency can cover
                    // the cost.
                    m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected = false;

                    m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.SetSpiritMountUpgrateRedPointState();
                }
            }

        }
        #endregion

        #region 坐骑属性列表panel设置
        /// <summary>
        /// 坐骑灵兽属性变化：增加
        /// </summary>
        public void SetPropertyListPanelInfo()
        {
            // Returns early when the panel is missing and does nothing more otherwise.
            if (null == m_uiMountSpiritProertyListPanel) {
                return;
            }

        }
        #endregion

        #region 观察者
        /// <summary>
        /// 坐骑灵气数量改变
        /// </summary>
        private void NotifyRefreshSpiritUpgrateLevel(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarLevel)
        {
            //隐藏成功和失败效果
            if (null != m_traUpgrateSuccess) m_traUpgrateSuccess.gameObject.SetActive(false);
            // Clears both result effects so only the effect for this result is visible.
            if (null != m_traUpgrateFail) m_traUpgrateFail.gameObject.SetActive(false);
            // Puts the manual infusion cooldown back to 0.3 s. SetMaxStar raises it to 1.0 s while
            // the full-star animation plays, so every new result has to reset it.
            m_fCDTime = 0.3f;
            // Removes the grade-up effect object from the previous result, if there is one.
            DestoryUpgrateEffect();
            // Crit and refit tips are kept only for refit results. Any other result clears them at
            // once, so they don't stay up until their 2 s timer runs out.
            if (!bIsRefit)
            {
                RemoveRefitEffect(null);
            }

            // The stage reported by LogicMount.MountSpiritUpgrateType is taken as the stage before
            // this result. It is compared with aMountInfo.curUpSpiritType below to detect a
            // change.
            EMountSpiritUpgrateType eOldType = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.MountSpiritUpgrateType;

            if (null != m_uiMountSpiritProertyListPanel && m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo != null)
            {
                MountBaseSpiritLevelData mountSpirit;
                if(MountBaseSpiritLevelData.Dict.TryGetValue(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID,out mountSpirit))
                {
                    // The property list is rebuilt for the new level on every result, success or
                    // failure.
                    m_uiMountSpiritProertyListPanel.Setup(mountSpirit);
                }
                
            }

            // Success branch. A star gain lights new stars first, then the stage is checked for a
            // change. The grade text and ball text are refreshed last in both cases.
            if (bIsSuccess)
            {
                // Lights the stars and adds the property increase only when the result was a level
                // gain made in the star stage.
                if (bIslevel && eOldType == EMountSpiritUpgrateType.Star)
                {
                    if (null != m_uiMountSpiritProertyListPanel && m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo != null)
                    {
                     
                        MountBaseSpiritLevelData mountSpirit;
                        if (MountBaseSpiritLevelData.Dict.TryGetValue(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out mountSpirit))
                        {
                            // Shows the increase for the new level on top of the rebuilt list.
                            m_uiMountSpiritProertyListPanel.SetupAddPropety(mountSpirit);
                        }


                        // Lights nStarLevel more stars, then checks whether the row is now full.
                        AddLevelStar(nStarLevel);
                        SetMaxStar();
                    }
                  
                }
                // The stage has changed. RefreshMountExp gets IsOrder when the old stage was
                // Order, so the bar shows need/need. SetInit gets IsFinish = true, so an
                // order-panel rebuild waits one second.
                if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType != eOldType)
                {
                    // On a stage change the stars are lit and checked again. When the block above
                    // already ran, up to nStarLevel more unlit stars are lit.
                    AddLevelStar(nStarLevel);
                    RefreshMountExp(eOldType == EMountSpiritUpgrateType.Order);
                    SetMaxStar();

                    // IsFinish is true, so entering the order stage rebuilds its panel after one
                    // second.
                    SetInit(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType, true);
                }
                else
                {
                    // Same stage, so only the bar, the label and the cost change.
                    RefreshMountExp();
                }
                RefreshOrdersInfo();
                //添加强化成功特效
                if (!bIsRefit && !bIslevel)
                {
                    // The success effect marks a plain experience gain. Level gains and refits get
                    // their own feedback.
                    if (null != m_traUpgrateSuccess)
                    {
                        m_traUpgrateSuccess.gameObject.SetActive(true);
                        LoadUiEffect(UiEffect.UiEffect_91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
                    }
                }

            }
            else
            {
            	// Failure branch. The blessing bar and its notice are refreshed only when the
            	// bless value has actually changed since the last result. This stops the effect
            	// and the notice from repeating on every failed attempt.
            	int NewValue = CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurSpiritBlessValue;
            	// Without the order panel, the bless value is not recorded either.
            	if (m_traMountSpiritOrdersPanel != null)
                {
                    if(m_curBlessValue != NewValue)
                    {
                        m_curBlessValue = NewValue;
                        int nGradeID = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId;
                        // Grade lookups use GradeId + 1, the grade being worked toward. When no
                        // such grade exists in the table, nothing is refreshed.
                        if(MountBaseSpiritGradeData.Dict.ContainsKey(nGradeID + 1))
                        {
                            // The bar is redrawn from the next grade's row, and the blessing
                            // effect plays once for each change.
                            m_traMountSpiritOrdersPanel.RefreshTheBarValue(MountBaseSpiritGradeData.Dict[m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1]);
                            m_traMountSpiritOrdersPanel.SetTheEffertShow();
                            // The notice text is built from the next grade's bless_num.
                            CGameMaster.Instance.MoudlePlay.ShowNotice(StringId.StringId_90099205.GetTextByStrID(MountBaseSpiritGradeData.Dict[nGradeID + 1].bless_num), 0, true, false);
                        }

                    }
                    
                }
                //添加强化失败特效
                if (null != m_traUpgrateFail)
                {
                    // Plays on every failure, even when the bless value has not changed.
                    m_traUpgrateFail.gameObject.SetActive(true);
                    LoadUiEffect(UiEffect.UiEffect_91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
                }
            }
            // Clears the in-progress flag so the logic side will accept the next request.
            m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.bIsUpgrate = false;

            // The red points follow the stage as it is after this result.
            SetRedPointState(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType);

            // Ball progress is redrawn after every result, so a level gain that finishes a ball
            // shows at once.
            RefreshSpiritBallBarProgress();

            // Auto infusion never carries over into an order attempt. In other stages the next
            // send is armed here, so auto mode sends one request per server result rather than one
            // per frame.
            if (eOldType == EMountSpiritUpgrateType.Order)
            {
                m_bAutoSpirit = false;
            }
            else if(m_bAutoSpirit)
            {
                m_bNeedSendSpiritMsg = true;
                // Update waits 500 ms from this tick before it calls DoSpirit again.
                m_nLastAutoSendSpiritMsgTC = CTools.TickCount();
            }
        }

        private void OnRefreshMountSpiritProperty()
        {

        }

        private void NotifyRefreshSpiritInfo()
        {

        }

        /// <summary>
        /// 自动出售状态
        /// </summary>
        /// <param name="bIsSelect"></param>
        private void NotifyAutoSellState(bool bIsSelect)
        {
            // The toggle follows the logic's choice first, even when the cost root is missing.
            if (null != m_uiToggleAutoSelected)
            {
                m_uiToggleAutoSelected.Set(bIsSelect);
            }
            // Without the cost root, IsSpiritSelected is not updated here.
            if (null == m_traJadeRoot)
            {
                return;
            }
            if (null != m_uiMountSpiritAnimalLogic)
            {
                m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritSelected = bIsSelect;
            }

            // Reprices with the new state. When the state is off, this only hides the cost.
            GetCostMoney(bIsSelect);
        }
        /// <summary>
        /// 物品数量改变，需要刷新材料
        /// </summary>
        private void NotifyRefrshMountMaterial(int nItemId)
        {
            // The changed item id is not checked. Any change refreshes the materials for the
            // current stage.
            if (null != m_uiMountSpiritProertyListPanel)
            {
                EMountSpiritUpgrateType aMountSpiritUpgrateType = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType;
                switch (aMountSpiritUpgrateType)
                {
                    case EMountSpiritUpgrateType.Order:
                        {
                            MountBaseSpiritGradeData aMountGrateData = null;
                            // The order stage shows the next grade's materials. A missing grade
                            // skips the refresh.
                            MountBaseSpiritGradeData.Dict.TryGetValue(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out aMountGrateData);
                            if (aMountGrateData != null)
                            {
                                if (m_traMountSpiritOrdersPanel != null)
                                {
                                    m_traMountSpiritOrdersPanel.RefreshMaterial(aMountGrateData);
                                }
                            }

                        }
                        break;
                    case EMountSpiritUpgrateType.Star:
                    case EMountSpiritUpgrateType.Refit:
                        {
                            MountBaseSpiritLevelData aMountSpiritLevel = null;
                            // Star and refit stages show the current level's materials.
                            MountBaseSpiritLevelData.Dict.TryGetValue(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out aMountSpiritLevel);
                            if (aMountSpiritLevel != null)
                            {
                                m_uiMountSpiritProertyListPanel.RefreshMountMaterial(aMountSpiritLevel);
                            }

                        }
                        break;
                }
                // Material changes can change whether materials cover the attempt, so the red
                // point is recomputed.
                SetRedPointState(aMountSpiritUpgrateType);

            }
        }

        /// <summary>
        /// 战力值动画
        /// </summary>
        /// <param name="nOld">原值</param>
        /// <param name="nNowGsValue">新值</param>
        private void NotifyRefreshMountGsValue(int nOld, int nNowGsValue)
        {
            // Forwards to RefreshGsValue, which is public so it can also be called directly.
            RefreshGsValue(nOld, nNowGsValue);
        }
        /// <summary>
        /// 战力动画
        /// </summary>
        /// <param name="nOldValue"></param>
        /// <param name="nNowGsValue"></param>
        public void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            // Stops any animation on this label first, so a new change restarts from nOldValue
            // instead of racing the old animation.
            TimeCallBack.StopAllSelf(m_uiLabelGFsValue);
            // Example: old 1000, new 1200 and factor 0.5 show 1100. The cast truncates toward
            // zero.
            TimeCallBack.DelegateFactorCallBack aCallback = (pObj, fFactor) =>
                {
                    if (m_uiLabelGFsValue != null)
                        m_uiLabelGFsValue.text = ((int)Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
                };
            // The count runs for one second, keyed on the label object.
            TimeCallBack.BeginForFactorCallBack(m_uiLabelGFsValue, 1.0f, aCallback);
        }
          
        private void NotifyCloseSpiritOrderPanel()
        {
            // Balls are cleared only when some exist.
            if (m_ltSpiritBallPanels != null && m_ltSpiritBallPanels.Count > 0)
            {
                ToolsForUI.ClearPanelList(ref m_ltSpiritBallPanels, this.UiLogic);
            }

        }
        #endregion

        #region 强化暴击特效
        /// <summary>
        /// 移除锻造特效
        /// </summary>
        /// <param name="iTarget"></param>
        private void RemoveRefitEffect(object iTarget)
        {
            // The object parameter lets this method be passed straight to BeginForNormalCallBack
            // as the two-second removal.
            m_uiRefitTimer.StopAllSelf();
            m_uiRefitDelayTimer.StopAllSelf();
            if (m_uiMountRefitEffectPanel != null)
            {
                // The panel is released before its object is removed, and the field is cleared so
                // later calls do nothing.
                m_uiMountRefitEffectPanel.Release();
                m_uiMountSpiritAnimalLogic.RemovePanel(m_uiMountRefitEffectPanel.gameObject);
                m_uiMountRefitEffectPanel = null;
            }
        }

        /// <summary>
        /// 暴击特效显示时间
        /// </summary>
        /// <param name="nTime"></param>
        private void OnShowUpgtateCritEffect(int nTime)
        {
            if (null != m_traUpgrateCrit)
            {
                // The previous crit panel and its timers are removed, so a new crit always
                // restarts the two-second display.
                RemoveRefitEffect(null);
                UiMOuntRefitEffectPanel aMOuntRefitEffectPanel = null;
                GameObject aGameObj = m_uiMountSpiritAnimalLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountsCrit_tips.prefab", m_traUpgrateCrit);
                if (aGameObj != null)
                {
                    aMOuntRefitEffectPanel = aGameObj.GetComponent<UiMOuntRefitEffectPanel>();
                    if (aMOuntRefitEffectPanel != null)
                    {
                        // The panel is initialised before it receives the crit value.
                        aMOuntRefitEffectPanel.Init();
                        aMOuntRefitEffectPanel.SetRefitEffect(nTime);
                        m_uiRefitDelayTimer.StopAllSelf();
                        TimeCallBack.DelegateNormalCallBack aDelegate = (obj) =>
                        {
                            // Runs 0.2 s later, after the field below has been set to this panel.
                            m_uiMountRefitEffectPanel.SetRefitLabel();
                        };
                        m_uiRefitDelayTimer.BeginForNormalCallBack(0.2f, aDelegate);
                        // Stored before the 0.2 s callback can run, so that callback finds this
                        // panel.
                        m_uiMountRefitEffectPanel = aMOuntRefitEffectPanel;
                    }
                    // The removal is scheduled whenever the object was created, even if the
                    // component lookup failed.
                    m_uiRefitTimer.StopAllSelf();
                    m_uiRefitTimer.BeginForNormalCallBack(2.0f, RemoveRefitEffect);
                }
            }
        }
        #endregion

        #region 灵兽星星亮点
        /// <summary>
        /// 灵兽星星亮点
        /// </summary>
        /// <param name="nStarLevel"></param>
        private void AddLevelStar(int nStarLevel = 1)
        {
            // Lights the first nStarLevel unlit stars in list order. Example: 10 stars with 3 lit
            // and nStarLevel 2 light the fourth and fifth.
            if (nStarLevel > 0)
            {
                int mIndex = 0;
                if (m_ltMountUpgrateStarPanel != null && m_ltMountUpgrateStarPanel.Count > 0)
                {
                    for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; i++)
                    {
                        if (mIndex < nStarLevel)
                        {
                            if (!m_ltMountUpgrateStarPanel[i].bIsLight)
                            {
                                m_ltMountUpgrateStarPanel[i].SetupLight();
                                m_ltMountUpgrateStarPanel[i].SetStarLightEffect();
                                ++mIndex;
                            }

                        }
                        else
                        {
                            // Stops as soon as enough stars have been lit.
                            return;
                        }
                    }

                }
            }

        }
        /// <summary>
        /// When every star is lit, the ball disc is rebuilt and the full-star effect plays. After
        /// one second the star row is rebuilt for the new level. An empty star list also counts as
        /// full.
        /// </summary>
        private void SetMaxStar()
        {
            //判断星星是否全部亮起,进行满星判断
            bool IsMax = true;
            // Scans until the first unlit star. An empty list leaves IsMax true.
            if (m_ltMountUpgrateStarPanel != null && m_ltMountUpgrateStarPanel.Count > 0)
            {
                for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; i++)
                {
                    if (!m_ltMountUpgrateStarPanel[i].bIsLight)
                    {
                        IsMax = false;
                        break;
                    }
                }
            }
            if (IsMax)
            {
                // A longer cooldown while the full-star animation runs. It is reset by the next
                // result.
                m_fCDTime = 1.0f;
                //添加天赋珠换图部分
                SetSpiritBallElement();

                TimeCallBack.DelegateNormalCallBack  aDelegate= (obj)=>{
                    // Stops its own timer before it rebuilds the stars for the mount's new level
                    // id.
                    m_uiMaxStart.StopAllSelf();
                    SetupMountStar(m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID);

                    if(null != m_traAddLevelEffect)
                    {
                        m_traAddLevelEffect.gameObject.SetActive(false);
                    }
                };

                if (null != m_traAddLevelEffect)
                {
                    UiEffectLoadPanel aPanel = m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                    if (null != aPanel)
                    {
                        // The effect loader is turned on before the object becomes active.
                        aPanel.SetActive(true);
                    }
                    m_traAddLevelEffect.gameObject.SetActive(true);
                   

                }

                if(m_uiMaxStart != null)
                {
                    // The one-second rebuild matches the 1.0 s cooldown set above.
                    m_uiMaxStart.BeginForNormalCallBack(1.0f, aDelegate);
                }
               
                

            }


        }

        #endregion

        #region 更新特效&信息
        /// <summary>
        /// 设置坐骑进阶信息
        /// </summary>
        /// <param name="nMountId"></param>
        private void SetOrderInfo(int nMountId)
        {
            // Clears the star widgets, because the order stage does not show stars.
            RemovePanel();
            // Without the order panel only the star widgets are cleared.
            if (m_traMountSpiritOrdersPanel != null)
            {
                // The panel gets the target mount and the current grade id.
                m_traMountSpiritOrdersPanel.SetupMountInfo(nMountId, m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId);

                // Plain indexing of the next grade's row. A null result leaves the order panel
                // without its grade data.
                MountBaseSpiritGradeData aMountSpiritGradeData = MountBaseSpiritGradeData.Dict[m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1];
                if (aMountSpiritGradeData != null)
                {
                    m_traMountSpiritOrdersPanel.SetupOrderPanel(aMountSpiritGradeData);
                }

            }
        }
        /// <summary>
        /// Always builds 10 star widgets after clearing the old ones. The number lit is level % 10;
        /// for example, level 23 lights 3. When the next level has a negative need_exp and the
        /// current experience equals need_exp, the last level is complete and all 10 are lit.
        /// </summary>
        private void SetupMountStar(int nMountLevelId)
        {
            // Nothing is rebuilt while the logic's nStarCount is 0 or less, and the old stars
            // stay.
            if (m_uiTableStar != null && m_uiMountSpiritAnimalLogic.nStarCount > 0)
            {
                RemovePanel();
                UiMountUpgrateStarPanel aUpgrateStarPanel = null;
                // Always runs 10 times, one per star slot.
                for (int i = 0; i < 10; i++)
                {
                    if (m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo != null)
                    {
                        GameObject aGameObject = this.m_uiMountSpiritAnimalLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_StarModel.prefab", m_uiTableStar.transform);
                        if (aGameObject != null)
                        {
                            aUpgrateStarPanel = aGameObject.GetComponent<UiMountUpgrateStarPanel>();
                            // Both lookups give the same rows on every iteration. Only the slot
                            // index i changes what is drawn.
                            MountBaseSpiritLevelData mCurSpiritLevelData = MountBaseSpiritLevelData.Dict[nMountLevelId];
                            // The next level is read by plain indexing. Only a null result is
                            // handled below.
                            MountBaseSpiritLevelData expectSpiritLevelData = MountBaseSpiritLevelData.Dict[nMountLevelId + 1];
                            //星星设置
                            if (aUpgrateStarPanel != null && mCurSpiritLevelData != null)
                            {
                                aUpgrateStarPanel.InitLogic(null);
                                int nNeededStarCount = 0;
                      
                               
                                if (expectSpiritLevelData != null)
                                {
                                    if (expectSpiritLevelData.need_exp < 0 && m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.SpiritStarValue == mCurSpiritLevelData.need_exp)
                                    {
                                        nNeededStarCount = 10;
                                    }
                                    else
                                    {
                                        nNeededStarCount = mCurSpiritLevelData.level % 10;
                                    }
                                    
                                }
                                else
                                {
                                    nNeededStarCount = mCurSpiritLevelData.level % 10;
                                }
                                // Slots below the lit count are lit. Example: 3 lit stars light
                                // slots 0, 1 and 2.
                                if (i < nNeededStarCount)
                                {
                                    aUpgrateStarPanel.SetupLight();
                                }
                                else
                                {
                                    aUpgrateStarPanel.SetupDefault();
                                }
                                // Only stars with both a component and level data are added, so
                                // the list can hold fewer than 10.
                                m_ltMountUpgrateStarPanel.Add(aUpgrateStarPanel);
                            }

                        }
                    }
                }

                // Lays out the new stars in the table.
                m_uiTableStar.Reposition();
            }
        }
        #endregion

        /// <summary>
        /// Removes every star widget and empties the list, so stars are rebuilt from scratch each
        /// time.
        /// </summary>
        private void RemovePanel()
        {
            if (m_ltMountUpgrateStarPanel != null && m_ltMountUpgrateStarPanel.Count > 0)
            {
                for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; i++)
                {
                    // The object is removed through the logic before the star component is
                    // released.
                    m_uiMountSpiritAnimalLogic.RemovePanel(m_ltMountUpgrateStarPanel[i].gameObject);
                    m_ltMountUpgrateStarPanel[i].Release();
                }
                m_ltMountUpgrateStarPanel.Clear();
            }
        }

        #region 在提升阶层后显示升阶特效
        /// <summary>
        /// The effect is moved under the top 2D camera and onto its layer, so it draws above the
        /// rest of the screen. Local position, scale and rotation are reset after the move.
        /// </summary>
        private void SetSuccessEffect()
        {
            if (null != m_traLastMountModelGua)
            {
                GameObject aGameObject = m_uiMountSpiritAnimalLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/zuojiashengji_FX.prefab", m_traLastMountModelGua.transform);
                // Dereferences the result of AddPanelWithPathAndLoacalData without a check, so the
                // prefab has to load.
                Transform mTrans = aGameObject.transform;
                mTrans.parent = BomberUiManager.Instance.Camera2DTop.transform;
                CEngineTools.ChangeLayer(mTrans, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
                mTrans.localPosition = Vector3.zero;
                mTrans.localScale = Vector3.one;
                mTrans.localRotation = Quaternion.identity;
                // Kept so DestoryUpgrateEffect can remove it when the next result arrives.
                m_objEffect = aGameObject;
            }
          
        }
        #endregion

        #region Sprite背景图更新
        private void SetRewardBeastPic()
        {
            if (null != m_uiRewardBeastTexture && m_uiMountSpiritAnimalLogic != null)
            {
                // The picture comes from the cached grade data on the mount info, which must be
                // present.
                int nBeastPicId = m_uiMountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.CacheMountSpiritGradeData.pic_id;

                this.SetTexture(m_uiRewardBeastTexture, nBeastPicId);

            }
        }
        #endregion

        #region 移除升阶特效


        private void DestoryUpgrateEffect()
        {
            // Removes the stored effect object through the logic. The field itself is left set.
            if (null != m_objEffect)
            {
                m_uiMountSpiritAnimalLogic.RemovePanel(m_objEffect);
            }
        }
        #endregion

        /// <summary>
        /// Stage-dependent setup waits until the screen has finished showing, so it uses the mount
        /// state as it is at that point.
        /// </summary>
        public override void ShowFinished()
        {
            // The base class finishes showing first, then the full stage refresh runs.
            base.ShowFinished();
            SetMountSpiritDefaultUpdate();
        }

        private void ReleaseSpiritBallPanel()
        {
            // An empty or null list is left as it is. Otherwise every ball is removed and the list
            // is set to null.
            if (m_ltSpiritBallPanels != null && m_ltSpiritBallPanels.Count > 0)
            {
                for (int i = 0; i < m_ltSpiritBallPanels.Count; i++)
                {
                    if (m_ltSpiritBallPanels[i] != null)
                    {
                        // Null entries are skipped, and the others are removed through UiLogic.
                        this.UiLogic.RemovePanel(m_ltSpiritBallPanels[i].gameObject);
                    }
                }
                m_ltSpiritBallPanels.Clear();
                m_ltSpiritBallPanels = null;
            }
        }

        /// <summary>
        /// Events are removed while the logic reference is still set. Timers are stopped so no
        /// delayed callback runs after release. The logic reference is cleared last.
        /// </summary>
        public override void Release()
        {
            // Balls are removed while UiLogic is still set.
            ReleaseSpiritBallPanel();
            // Unsubscribes while the logic reference is still set, because every removal goes
            // through it.
            UnRegisterEvent();

            //隐藏
            m_bAutoSpirit = false;
            // Both auto flags are cleared, so Update sends nothing after release.
            m_bNeedSendSpiritMsg = false;

            m_uiMaxStart.StopAllSelf();
            m_uiOrderTimer.StopAllSelf();

            m_uiRefitTimer.StopAllSelf();
            m_uiRefitDelayTimer.StopAllSelf();

            // Leaves the start buttons visible and the cancel button hidden for the next time the
            // screen opens.
            SetSpiritActionBtnActive(false);

            // After this, handlers and methods that dereference the logic must not run until Init
            // sets it again.
            m_uiMountSpiritAnimalLogic = null;

            m_nLastTickCount = 0;
            // The base release runs last, after all of this screen's own cleanup.
            base.Release();

        }
        #endregion

    }


}
