/*
 * Runs the mount strengthening screen, which shows either a star-and-experience view for upgrade
 * and refit steps or a grade view for advancing to the next grade, chosen from the mount info's
 * curType. Init binds the buttons and subscribes handlers to events of UiMountUpgrateLogic and the
 * game module. Clicks, the auto mode and confirm-box callbacks send requests through
 * SendUpgrateMsg. Each server result reaches OnRefreshMountUpgrateLevel, which redraws progress,
 * stars, components and effects; in auto mode it also sets a flag that Update turns into the next
 * request after more than 200 ms. TimeCallBack timers drive delayed refreshes and effect cleanup,
 * and Release has to undo every subscription, timer and spawned panel that Init and later calls
 * created.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMountUpgrateDesigner : NGUIDesignerBase
    {
        #region Inspector数据

        #region Ui组件

        [SerializeField]
        [Tooltip("坐骑name")]
        private UILabel m_uiLabelMountName;

        [SerializeField]
        [Tooltip("坐骑等阶")]
        private UILabel m_uiLabelMountOrders;

        [Tooltip("强化经验进度条Label")][SerializeField] private UILabel m_uiLabelProgressBar;

        [Tooltip("强化进度条")][SerializeField] private RenlabexUISprite m_uiSpriteProgressBar;

        /// <summary>
        /// Second progress display; RefreshMountExp sets its value to the same ratio as the sprite
        /// fill, or to 1 when drawing the grade view before full level.
        /// </summary>
        [Tooltip("progressBar")][SerializeField] private UIProgressBar m_uiProgressBar;

        [Tooltip("成功率")][SerializeField] private UILabel m_uiLabelSuccessRate;

        /// <summary>
        /// Parent under which SetupMountModel attaches the 3D mount model; when it is unassigned,
        /// no model is ever created.
        /// </summary>
        [Tooltip("坐骑模型挂点")][SerializeField] private Transform m_traMountModelGua;

        /// <summary>
        /// Receives the first child of the model root as its spin target once a model has been
        /// built.
        /// </summary>
        [Tooltip("坐骑模型旋转挂点")][SerializeField] private UITouchSpinNew m_traMountSpinNew;
        
        /// <summary>
        /// Used by SetSuccessEffect as the first parent of the level-up effect, which is then moved
        /// under the top 2D camera; when null, no such effect is spawned.
        /// </summary>
        [Tooltip("下一阶坐骑模型挂点")][SerializeField] private Transform m_traLastMountModelGua;
        [Tooltip("升阶界面")]
        [SerializeField] private UiMountOrdersPanel m_traMountOrdersPanel;

        [Tooltip("升星界面")]
        [SerializeField] private Transform m_traMountUpgratePanel;

        [Tooltip("强化button")][SerializeField] private UIButton m_ButtonMountUpgrate;

        [Tooltip("一键强化button")][SerializeField] private UIButton m_uiButtonMountAutoUpgrade;

        [Tooltip("取消强化button")][SerializeField] private UIButton m_uiButtonMountCancelUpgrade;

        /// <summary>
        /// Shares OnClickUpgrateBtn with the strengthen button, so a grade advance goes through the
        /// same cooldown and material checks; its red point is read through MountOrderRedPoint.
        /// </summary>
        [Tooltip("进阶button")] [SerializeField] private UIButton m_uiButtonMountOrder = null;

        /// <summary>
        /// Table that SetupMountStar instantiates the star prefabs under; Reposition lays them out
        /// after each rebuild.
        /// </summary>
        [Tooltip("star挂点table")][SerializeField] private UITable m_uiTableStar;

        [Tooltip("升星属性panel")]
        [SerializeField] private UiMountProertyListPanel m_uiMountProertyListPanel;

        [Tooltip("战力")][SerializeField] private UILabel m_uiLabelGFsValue;

        [Tooltip("进度条root")][SerializeField] private Transform m_traProgressRoot;

        /// <summary>
        /// While on, LogicMount.IsSelected is true, and a failed material check falls through to
        /// the currency cost path in both click handlers and in DoUpgrate.
        /// </summary>
        [Tooltip("勾选自动出售toggle")] [SerializeField] private UIToggle m_uiToggleAutoSelected;

        [Tooltip("古玉price")][SerializeField] private UILabel m_uiLabelJade;

        [Tooltip("古玉icon")][SerializeField] private RenlabexUISprite m_uiSpriteJade;

        /// <summary>
        /// Root of the cost row; GetCostMoney shows it only while the toggle is selected.
        /// </summary>
        [Tooltip("消耗古玉root")][SerializeField] private Transform m_traJadeRoot;

        [Tooltip("坐骑icon")] [SerializeField] private RenlabexUISprite m_uiSpriteIcon = null;

        [Tooltip("！按钮")][SerializeField] private UIButton m_uiBtnPropList;

        /// <summary>
        /// Holder for the success effect loaded with LoadUiEffect; it is hidden in Init and at the
        /// start of every server result.
        /// </summary>
        [Tooltip("强化成功特效")][SerializeField] private Transform m_traUpgrateSuccess;

        [Tooltip("强化失败特效")] [SerializeField] private Transform m_traUpgrateFail;

        [Tooltip("强化暴击特效")][SerializeField] private Transform m_traUpgrateCrit;

        /// <summary>
        /// Shown together with its UiEffectLoadPanel when all stars are lit, and hidden again by
        /// the SetMaxStar timer callback.
        /// </summary>
        [Tooltip("升星成功特效")] [SerializeField] private Transform m_traAddLevelEffect = null;
        [Header("升星成功特效")] [SerializeField] private UITable m_traMountOrdersTable = null;
        
        [Tooltip("物品TAG标识")] [SerializeField] private UISprite m_uiSpriteTag;
        
        /// <summary>
        /// Shown in the star view and hidden in the grade view; SetInit writes the mount name into
        /// it.
        /// </summary>
        [Header("摩托车名字新")] [SerializeField] private UILabel m_traMountName;

        /// <summary>
        /// Holds one UiMountEnginePanel for each entry of the current grade's level_config, rebuilt
        /// by SetMountEngine.
        /// </summary>
        [Header("坐骑升星组件挂点")] [SerializeField] private UITable m_traMountEngine;
        
        [Header("满星特效挂点")] [SerializeField] private GameObject m_traMaxStartEffet;
       
        /// <summary>
        /// Filled by SetMountEngine from the level_config entry that covers the current ten-level
        /// block.
        /// </summary>
        [Header("组件图片")] [SerializeField] private UISprite m_traEngineIcon;
        
        [Header("组件名字")] [SerializeField] private UILabel m_traEngineName;
        
        private bool MaxStartEffetKey = false;
        
        /// <summary>
        /// Cast of UiLogic made in Init. Almost every handler reaches game data through it, so the
        /// methods assume it is non-null until Release clears it.
        /// </summary>
        private UiMountUpgrateLogic m_iUiLogic;

        /// <summary>
        /// 玩家坐骑模型
        /// </summary>
        private CSpriteModel m_aMountModel = null;
        /// <summary>
        /// 坐骑信息
        /// </summary>
        private MountBaseLevelData m_aMountLevelData = null;
        /// <summary>
        /// 强化成功的震动UI
        /// </summary>
        private  UiMOuntRefitEffectPanel m_uiMountRefitEffectPanel;
        #endregion

        #endregion

        #region 逻辑数据

        /// <summary>
        /// Lowest grade at which the auto button is offered; it is read from GameConfigData in Init
        /// and compared with aMountInfo.nGrade.
        /// </summary>
        public int m_nUnLockAutoGrade;

        /// <summary>
        /// True while auto strengthening runs. Update only sends while it is set, and cancel, full
        /// level, short materials or a grade-view result clear it.
        /// </summary>
        private bool m_bIsAutoUpgrate = false;

        // 上次点击强化的时间戳
        private int m_nLastTickCount = 0;

        // 强化的最小时间间隔
        private float m_floCDTime = 0.3f;

        /// <summary>
        /// Handed by reference to LoadUiEffect and RemoveUiEffect together with the failure holder
        /// and effect id.
        /// </summary>
        private bool m_bMountUpgrateFailKey;

        /// <summary>
        /// Handed by reference to LoadUiEffect and RemoveUiEffect together with the success holder
        /// and effect id.
        /// </summary>
        private bool m_bMountUpgrateSuccessKey;

        #endregion

        #region 定时任务数据

        // 计算强化gs战力数值变化的定时任务
        private TimeCallBack.Timer m_uiRefitTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Delays the crit panel's SetRefitLabel by 0.2 s; it is stopped whenever the crit panel is
        /// removed.
        /// </summary>
        private TimeCallBack.Timer m_uiRefitDelayTimer = new TimeCallBack.Timer();

        //升星满星后隐藏组件，同时扩散组件
        private TimeCallBack.Timer m_uiMaxStart = new TimeCallBack.Timer();

        /// <summary>
        /// Delays the switch to the grade view by 1 s after a finishing result; it is stopped
        /// before each restart and in Release.
        /// </summary>
        private TimeCallBack.Timer m_uiOrderTimer = new TimeCallBack.Timer();
        #endregion

        #region 发送消息控制数据

        // 服务器返回强化消息之后，需要统一控制发送协议消息的时候需要标记
        private bool m_bNeedSendStrengthMsg;
        // 上次发送强化消息的时间戳
        private int m_nLastAutoSendStrengthMsgTC;
        // 发送强化消息的时间间隔
        private int CONST_DURATION_SEND_STRENGTH_MSG = 200;

        #endregion

        #region Unity及初始化操作
        /// <summary>
        /// Last bless value seen for the mount. A failed result compares against it, so the bless
        /// bar and notice update only when the value has actually changed.
        /// </summary>
        private int theCacheValue = 0;
        /// <summary>
        /// Drives the auto loop. A reply sets m_bNeedSendStrengthMsg and stamps
        /// m_nLastAutoSendStrengthMsgTC; once more than CONST_DURATION_SEND_STRENGTH_MSG ms have
        /// passed with auto still on, the flag is consumed and DoUpgrate sends again. Example: a
        /// reply at tick 10000 makes a frame at 10150 wait and a frame at 10201 send.
        /// </summary>
        private void Update()
        {
            if (m_bNeedSendStrengthMsg)
            {
                // 发送自动强化消息
                if (m_bIsAutoUpgrate && CTools.TickCount() - m_nLastAutoSendStrengthMsgTC > CONST_DURATION_SEND_STRENGTH_MSG)
                {
                    // Cleared before DoUpgrate so one reply yields exactly one request. If auto
                    // was cancelled meanwhile, the flag stays set, but nothing is sent until auto
                    // is turned on again.
                    m_bNeedSendStrengthMsg = false;

                    DoUpgrate();
                }
            }
        }

        /// <summary>
        /// Must run before the panel is shown: it resolves m_iUiLogic, subscribes nine handlers,
        /// binds the buttons and resets the effect and cost UI. SetUpgrateBtnActive and the GS
        /// label dereference m_iUiLogic, so UiLogic has to be a UiMountUpgrateLogic by this point.
        /// </summary>
        public override void Init()
        {
            if (null != UiLogic)
            {
                m_iUiLogic = (UiMountUpgrateLogic)UiLogic;
            }

            if (null != m_iUiLogic)
            {
                m_iUiLogic.EventRefershMountUpgrateLevel += OnRefreshMountUpgrateLevel;
                m_iUiLogic.EventRefreshMountProperty += OnRefreshMountProperty;
                // Crit results arrive apart from the level result and spawn the crit panel.
                m_iUiLogic.MoudlePlay.LogicMount.EventOnShowCrit += OnShowUpgtateCritEffect;
                m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshGsValue += RefreshMountGsValue;
                m_iUiLogic.EventRefreshSleectAutoState += UpdateAutoSellState;
                m_iUiLogic.EventUpdateCombineMaterial += UpdateMountMaterial;
                // A mount change resets the click cooldown and redraws the whole view through
                // RefreshMountUpgrateInfo.
                m_iUiLogic.MoudlePlay.LogicMount.EventHaveMountChange += RefreshMountUpgrateInfo;
                // Coin and bag changes only redraw the cost row, and only while the currency
                // toggle is on.
                m_iUiLogic.MoudlePlay.EventCoinNumChanged+=CoinNumChanged;
                m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            }

            if (null != m_traUpgrateSuccess)
            {
                m_traUpgrateSuccess.gameObject.SetActive(false);
            }

            if (null != m_traUpgrateFail)
            {
                m_traUpgrateFail.gameObject.SetActive(false);
            }

            if (null != m_ButtonMountUpgrate)
            {
                UIEventListener.Get(m_ButtonMountUpgrate.gameObject).onClick = OnClickUpgrateBtn;
            }

            if (null != m_uiButtonMountAutoUpgrade)
            {
                UIEventListener.Get(m_uiButtonMountAutoUpgrade.gameObject).onClick = OnClickAutoUpgrateBtn;
            }

            if (null != m_uiButtonMountCancelUpgrade)
            {
                UIEventListener.Get(m_uiButtonMountCancelUpgrade.gameObject).onClick = OnClickCancelUpgrateBtn;
            }

            GameConfigData gameConfig = GameConfigData.Get();
            m_nUnLockAutoGrade = gameConfig.mountbase_auto_min_grade;

            // Starts in manual mode; with a grade below m_nUnLockAutoGrade, only the single
            // strengthen button stays visible.
            SetUpgrateBtnActive(false);

            if (m_uiButtonMountOrder != null)
            {
                // The grade button reuses OnClickUpgrateBtn, so it sends through the same
                // SendUpgrateMsg as the strengthen button.
                UIEventListener.Get(m_uiButtonMountOrder.gameObject).onClick = OnClickUpgrateBtn;
            }

            if (null != m_uiLabelGFsValue)
            {
                // The first GS value is written without animation; later changes count up in
                // RefreshGsValue.
                m_uiLabelGFsValue.text = m_iUiLogic.MoudlePlay.RoleInfo.GsValue.ToString();
            }
            // Zero lets the first click pass the cooldown check.
            m_nLastTickCount = 0;

            // Jade
            if (null != m_uiToggleAutoSelected)
            {
                // optionCanBeNone lets this single toggle in group 6 be switched off again; it
                // starts off, and its clicks go to OnClickAutoSelected.
                m_uiToggleAutoSelected.optionCanBeNone = true;
                m_uiToggleAutoSelected.value = false;
                m_uiToggleAutoSelected.group = 6;
                UIEventListener.Get(m_uiToggleAutoSelected.gameObject).onClick = OnClickAutoSelected;
            }

            if (m_traJadeRoot != null)
            {
                m_traJadeRoot.gameObject.SetActive(false);
            }

            if (m_uiBtnPropList != null)
            {
                UIEventListener.Get(m_uiBtnPropList.gameObject).onClick = OnOpenMountProp;
            }

            if (null != m_uiMountProertyListPanel)
            {
                // The property panel and the grade panel share this screen's UiLogic and need it
                // before their own init runs.
                m_uiMountProertyListPanel.UiLogic = UiLogic;
                m_uiMountProertyListPanel.InitLogic();
            }

            if (null != m_traAddLevelEffect)
            {
                m_traAddLevelEffect.gameObject.SetActive(false);
            }

            if (null != m_traMountOrdersPanel)
            {
                m_traMountOrdersPanel.UiLogic = UiLogic;
                m_traMountOrdersPanel.Init();
            }
            // Snapshot of the bless value taken at open, used as the baseline for the first failed
            // grade attempt.
            theCacheValue = CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurBlessValue;
            base.Init();
        }

        /// <summary>
        /// Chooses which of the three buttons are visible. Example with m_nUnLockAutoGrade 3: grade
        /// 2 shows only strengthen; grade 3 shows strengthen and auto when bIsAuto is false, and
        /// only cancel when it is true. All three button fields are dereferenced directly, so all
        /// three must be assigned in the Inspector.
        /// </summary>
        private void SetUpgrateBtnActive(bool bIsAuto)
        {
            bool bIsAutoUpgrade = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade >= m_nUnLockAutoGrade;
            if (bIsAutoUpgrade)
            {
                if (bIsAuto)
                {
                    m_ButtonMountUpgrate.gameObject.SetActive(false);
                    m_uiButtonMountAutoUpgrade.gameObject.SetActive(false);
                    m_uiButtonMountCancelUpgrade.gameObject.SetActive(true);
                }
                else
                {
                    m_ButtonMountUpgrate.gameObject.SetActive(true);
                    m_uiButtonMountAutoUpgrade.gameObject.SetActive(true);
                    m_uiButtonMountCancelUpgrade.gameObject.SetActive(false);
                }
            }
            else
            {
                m_ButtonMountUpgrate.gameObject.SetActive(true);
                m_uiButtonMountAutoUpgrade.gameObject.SetActive(false);
                m_uiButtonMountCancelUpgrade.gameObject.SetActive(false);
            }
        }

        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // GetCostMoney(true) also shows the cost row, so the redraw is skipped while the
            // toggle is off to keep the row hidden.
            if (m_iUiLogic.MoudlePlay.LogicMount.IsSelected)
            {
                GetCostMoney(true);
            }
        }
        private void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            if (m_iUiLogic.MoudlePlay.LogicMount.IsSelected)
            {
                GetCostMoney(true);
            }
        }
        /// <summary>
        /// Shows the corner tag sprite with the item's corner_icon_id. It hides the sprite when the
        /// item is null or the id is zero or negative, and does nothing when no sprite is assigned.
        /// </summary>
        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
            {return;}
            
            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
                return;
            }
            CTools.SetActive(m_uiSpriteTag.gameObject, true);
            SetIcon(m_uiSpriteTag, item.corner_icon_id);
        }
        
        // 显示强化暴击特效
        private void OnShowUpgtateCritEffect(int nTime)
        {
            // Without a crit holder the event is ignored.
            if (m_traUpgrateCrit != null)
            {
                // Any earlier crit panel and its timers are cleared first, so at most one crit
                // panel exists at a time.
                RemoveRefitEffect();
                UiMOuntRefitEffectPanel uiMountRefitEffectPanel = null;

                GameObject obj = m_iUiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountsCrit_tips.prefab",
                    m_traUpgrateCrit);

                if (obj != null)
                {
                    uiMountRefitEffectPanel = obj.GetComponent<UiMOuntRefitEffectPanel>();
                    if (uiMountRefitEffectPanel != null)
                    {
                        uiMountRefitEffectPanel.Init();
                        // SetRefitEffect receives nTime straight from the crit event.
                        uiMountRefitEffectPanel.SetRefitEffect(nTime);


                        // The label update runs 0.2 s later. The lambda reads the field, which is
                        // assigned just below, so it acts on the new panel.
                        TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
                        TimeCallBack.DelegateNormalCallBack firstCallBack = target => m_uiMountRefitEffectPanel.SetRefitLabel();
                        TimeCallBack.BeginForNormalCallBack(m_uiRefitDelayTimer, 0.2f, firstCallBack);

                        m_uiMountRefitEffectPanel = uiMountRefitEffectPanel;
                    }

                    // After 2 s, RemoveRefitEffect releases and removes whatever panel
                    // m_uiMountRefitEffectPanel holds by then.
                    TimeCallBack.StopAllSelf(m_uiRefitTimer);
                    TimeCallBack.BeginForNormalCallBack(m_uiRefitTimer, 2f, RemoveRefitEffect);
                }
            }
        }

        /// <summary>
        /// 移除强化暴击UI
        /// </summary>
        private void RemoveRefitEffect(object iTarget = null)
        {
            // The optional parameter lets this method serve directly as a TimeCallBack callback.
            // Both timers are stopped first, so a pending label update cannot reach a panel that
            // has been released.
            TimeCallBack.StopAllSelf(m_uiRefitTimer);
            TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
            if (m_uiMountRefitEffectPanel != null)
            {
                // The panel is released before its object is removed, and the field is cleared so
                // a repeated call does nothing.
                m_uiMountRefitEffectPanel.Release();
                m_iUiLogic.RemovePanel(m_uiMountRefitEffectPanel.gameObject);
                m_uiMountRefitEffectPanel = null;
            }
        }

        /// <summary>
        /// 刷新坐骑强化界面的gs数值
        /// </summary>
        /// <param name="nOld">原先gs数值</param>
        /// <param name="nNowGsValue">变化之后的gs数值</param>
        private void RefreshMountGsValue(int nOld, int nNowGsValue)
        {
            RefreshGsValue(nOld, nNowGsValue);
        }

        /// <summary>
        /// 刷新坐骑强化界面gs数值
        /// </summary>
        public void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            // The timer is keyed on the label, so a new GS change stops the running count-up and
            // starts a fresh one from nOldValue.
            TimeCallBack.StopAllSelf(m_uiLabelGFsValue);

            TimeCallBack.DelegateFactorCallBack firstCallBack = ( obj,  fFactor) =>
            {
                if (null != m_uiLabelGFsValue)
                {
                    // Counts the label from the old value to the new one over 1 s. Example: old
                    // 1000, new 1200 at factor 0.5 shows 1100, truncated toward zero by the int
                    // cast.
                    m_uiLabelGFsValue.text = ((int) Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
                }
            };

            TimeCallBack.BeginForFactorCallBack(m_uiLabelGFsValue, 1, firstCallBack);
        }
        #endregion

        #region UI操作


        /// <summary>
        /// 点击取消强化按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCancelUpgrateBtn(GameObject go)
        {
            // Clearing the flag stops Update from sending more. A request already sent still gets
            // its reply, and that reply then restores the manual buttons.
            m_bIsAutoUpgrate = false;
            GameConfigData gameConfig = GameConfigData.Get();
            SetUpgrateBtnActive(false);
        }

        /// <summary>
        /// 点击自动强化按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAutoUpgrateBtn(GameObject go)
        {
            // At full level a notice is shown and auto mode is never entered.
            if (m_iUiLogic.MoudlePlay.LogicMount.IsFullLevel())
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90092164);
                return;
            }
            // A second click while auto runs does nothing, so only one request chain is active.
            if (m_bIsAutoUpgrate)
            {
                return;
            }
            m_bIsAutoUpgrate = true;
            // No request is sent here. Update sends it once TickCount is more than 200 past the
            // last reply stamp, which starts at 0.
            m_bNeedSendStrengthMsg = true;
        }

        /// <summary>
        /// Performs one auto step. It sends a request when materials suffice, falls back to a
        /// currency cost when the toggle is on, and otherwise ends auto mode. Unlike
        /// OnClickUpgrateBtn, it has no click cooldown and shows the cancel button on every send.
        /// </summary>
        private void DoUpgrate()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            // Full level ends the chain and restores the manual buttons.
            if (m_iUiLogic.MoudlePlay.LogicMount.IsFullLevel())
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90092164);
                // 置空
                SetUpgrateBtnActive(false);
                m_bIsAutoUpgrate = false;
                return;
            }

            // 检查材料是否足够
            bool bIsEnough = m_iUiLogic.MoudlePlay.LogicMount.CheckMountUpgrate();

            if (bIsEnough)
            {
                // 材料足够发送升级请求
                if (m_iUiLogic != null)
                {
                    m_iUiLogic.SendUpgrateMsg();
                }

                // Only the cancel button stays visible while the chain runs.
                SetUpgrateBtnActive(true);
                m_bIsAutoUpgrate = true;
            }
            else if (m_iUiLogic.MoudlePlay.LogicMount.IsSelected)
            {
                int nCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002, true);
                E_CoinType eCoinType = E_CoinType.Gold;
                int nNeedValue = 0;
                bool bEnough = false;
                // Grade steps price the next grade (nGrade + 1); other steps price the current
                // strengthen level. Both calls fill eCoinType, nNeedValue and bEnough.
                if (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType != EMountUpgrateType.eMountUpgrateType_Orders)
                {
                    m_iUiLogic.MoudlePlay.LogicMount.GetCostMoneyValue(
                        m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out eCoinType, out nNeedValue,
                        out bEnough);
                }
                else
                {
                    m_iUiLogic.MoudlePlay.LogicMount.GetCostMoneyValue_orders(
                        CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.nGrade + 1, out eCoinType, out nNeedValue,
                        out bEnough);
                }

                UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
                // Runs either directly or from the confirm button. When the currency is short, it
                // opens exchange or recharge for Gold; for example, a need of 5 Jade with
                // guyutogold_ratio 10 asks for 50 Gold. When the currency suffices, it sends,
                // keeps auto on and, for Jade, sets TheIsSelectedKey.
                UiMessageBoxLogic.DelegateBtnCallBack confirmBtnCallBack = () =>
                {
                    if (!bEnough)
                    {
                        int nGuYuNum = nNeedValue;
                        if (eCoinType == E_CoinType.Jade)
                        {
                            nGuYuNum = nNeedValue * GameConfigData.Get().guyutogold_ratio;
                        }

                        m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, nGuYuNum);
                    }
                    else

                    {
                        if (m_iUiLogic != null)
                        {
                            m_iUiLogic.SendUpgrateMsg();
                        }

                        SetUpgrateBtnActive(true);
                        m_bIsAutoUpgrate = true;
                        m_aMessageBoxLogic.Close();
                        if (eCoinType == E_CoinType.Jade)
                        {
                            m_iUiLogic.MoudlePlay.LogicMount.TheIsSelectedKey = true;
                        }
                    }
                };
                // Jade spending asks for confirmation only until TheIsSelectedKey is set; after
                // one confirm, later Jade steps run the confirm path directly. Cancelling here
                // also stops auto mode.
                if (eCoinType == E_CoinType.Jade && !m_iUiLogic.MoudlePlay.LogicMount.TheIsSelectedKey)
                {
                    if (m_aMessageBoxLogic != null)
                    {
                        UiMessageBoxLogic.DelegateBtnCallBack cancelBtnCallBack = () =>
                        {
                            m_aMessageBoxLogic.Close();

                            m_bIsAutoUpgrate = false;
                        };

                        m_aMessageBoxLogic.HoldTop = true;
                        m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90096489),
                            CTools.GetTextByStrID(90160523), CTools.GetTextByStrID(90090047),
                            CTools.GetTextByStrID(90090046), cancelBtnCallBack, confirmBtnCallBack, false, false);
                    }
                }
                else
                {
                    confirmBtnCallBack();
                }
            }
            else
            {
                // 材料不够, 判断是否钻石补足
                MountBaseLevelData mountBaseLevelData = null;
                // Without the toggle, the cost table of the current strengthen level is scanned
                // item by item.
                LiteExtra.AData<MountBaseLevelData>.Dict.TryGetValue(
                    m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out mountBaseLevelData);
                if (mountBaseLevelData != null && mountBaseLevelData.arrLevelMoneyCost != null)
                {
                    for (int i = 0; i < mountBaseLevelData.arrLevelMoneyCost.Length; i++)
                    {
                        ItemBaseData itemBase =
                            LiteExtra.AData<ItemBaseData>.Dict[mountBaseLevelData.arrLevelMoneyCost[i].nItemId];

                        if (itemBase != null)
                        {
                            int nCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemBase.iId, true);

                            // The first item whose held count is below nMoneyNum ends the step.
                            // Only for item 50000001 does it open the exchange for COIN_COIN and
                            // drop auto mode.
                            if (nCount < mountBaseLevelData.arrLevelMoneyCost[i].nMoneyNum)
                            {
                                if (itemBase.iId == 50000001)
                                {
                                    // 钱不够
                                    m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.COIN_COIN,
                                        mountBaseLevelData.arrLevelMoneyCost[i].nMoneyNum);
                                    
                                    SetUpgrateBtnActive(false);
                                    m_bIsAutoUpgrate = false;
                                }

                                return;
                            }
                        }
                    }
                }

                // Reached when no listed item is short or no cost data exists: auto stops and a
                // notice is shown.
                m_bIsAutoUpgrate = false;
                SetUpgrateBtnActive(false);
                m_iUiLogic.MoudlePlay.ShowNotice(90090148);
            }
        }

        /// <summary>
        /// Handles the manual strengthen and grade buttons. Clicks within m_floCDTime seconds of
        /// the last sent request are dropped; for example, a send at 5000 ms and a click at 5200 ms
        /// give 0.2 &lt; 0.3, so the click is ignored. It then follows the same three paths as
        /// DoUpgrate but never touches auto mode or the button layout.
        /// </summary>
        private void OnClickUpgrateBtn(GameObject go)
        {
            int nTickCount = CTools.TickCount();

            if ((nTickCount - m_nLastTickCount) / 1000.0f < m_floCDTime)
            {
                //还处于频繁点击的间隔中
                return;
            }

            if (m_iUiLogic == null)
            {
                return;
            }

            if (m_iUiLogic.MoudlePlay.LogicMount.IsFullLevel())
            {
                //满级无法再强化
                m_iUiLogic.MoudlePlay.ShowNotice(90092164);
                return;
            }

            // 检查材料是否足够
            bool bIsEnough = m_iUiLogic.MoudlePlay.LogicMount.CheckMountUpgrate();
            if (bIsEnough)
            {
                // 材料足够发送升级请求
                m_nLastTickCount = CTools.TickCount();
                m_iUiLogic.SendUpgrateMsg();
            }
            else if (m_iUiLogic.MoudlePlay.LogicMount.IsSelected)
            {
                int nCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002, true);
                E_CoinType eCoinType = E_CoinType.Gold;
                int nNeedValue = 0;
                bool bEnough = false;
                if (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType != EMountUpgrateType.eMountUpgrateType_Orders)
                {
                    m_iUiLogic.MoudlePlay.LogicMount.GetCostMoneyValue(
                        m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out eCoinType, out nNeedValue,
                        out bEnough);
                }
                else
                {
                    m_iUiLogic.MoudlePlay.LogicMount.GetCostMoneyValue_orders(
                        CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.nGrade + 1, out eCoinType, out nNeedValue,
                        out bEnough);
                }

                UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
                UiMessageBoxLogic.DelegateBtnCallBack confirmBtnCallBack = () =>
                {
                    if (!bEnough)
                    {
                        int nGuYuNum = nNeedValue;
                        if (eCoinType == E_CoinType.Jade)
                        {
                            nGuYuNum = nNeedValue * GameConfigData.Get().guyutogold_ratio;
                        }

                        m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, nGuYuNum);
                    }
                    else
                    {
                        m_nLastTickCount = CTools.TickCount();
                        m_iUiLogic.SendUpgrateMsg();
                        m_aMessageBoxLogic.Close();
                        if (eCoinType == E_CoinType.Jade)
                        {
                            m_iUiLogic.MoudlePlay.LogicMount.TheIsSelectedKey = true;
                        }
                    }
                };
                // Same one-time Jade confirmation as in DoUpgrate; cancelling here only closes the
                // box.
                if (eCoinType == E_CoinType.Jade && !m_iUiLogic.MoudlePlay.LogicMount.TheIsSelectedKey)
                {
                    if (m_aMessageBoxLogic != null)
                    {
                        UiMessageBoxLogic.DelegateBtnCallBack cancelBtnCallBack = () => { m_aMessageBoxLogic.Close(); };
                        m_aMessageBoxLogic.HoldTop = true;
                        m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90096489),
                            CTools.GetTextByStrID(90160523), CTools.GetTextByStrID(90090047),
                            CTools.GetTextByStrID(90090046), cancelBtnCallBack, confirmBtnCallBack);
                    }
                }
                else
                {
                    confirmBtnCallBack();
                }
            }
            else
            {
                // 材料不够, 判断是否钻石补足
                MountBaseLevelData mountBaseLevelData = null;
                if (LiteExtra.AData<MountBaseLevelData>.Dict.TryGetValue(
                        m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out mountBaseLevelData) &&
                    mountBaseLevelData.arrLevelMoneyCost != null)
                {
                    for (int i = 0; i < mountBaseLevelData.arrLevelMoneyCost.Length; i++)
                    {
                        ItemBaseData itemBase =
                            LiteExtra.AData<ItemBaseData>.Dict[mountBaseLevelData.arrLevelMoneyCost[i].nItemId];
                        if (itemBase != null)
                        {
                            int nCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemBase.iId, true);

                            if (nCount < mountBaseLevelData.arrLevelMoneyCost[i].nMoneyNum)
                            {
                                if (itemBase.iId == 50000001)
                                {
                                    // 钱不够
                                    m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.COIN_COIN,
                                        mountBaseLevelData.arrLevelMoneyCost[i].nMoneyNum);
                                }

                                return;
                            }
                        }
                    }
                }
                // Nothing listed was short, or no cost data exists, so only a notice is shown.
                m_iUiLogic.MoudlePlay.ShowNotice(90090148);
            }
        }

        /// <summary>
        /// Handles toggle clicks. Turning the toggle on only calls OpenSureSell; IsSelected and the
        /// cost row are not changed here. Turning it off hides the cost row, clears IsSelected and
        /// updates the red point. If materials are also short, auto mode ends, and the buttons
        /// return to manual when it was running.
        /// </summary>
        private void OnClickAutoSelected(GameObject go)
        {
            // Both the toggle and the cost root must be assigned, or the click is ignored.
            if (null != m_uiToggleAutoSelected && null != m_traJadeRoot)
            {
                if (m_uiToggleAutoSelected.value)
                {
                    m_iUiLogic.OpenSureSell();
                }
                else
                {
                    bool bIsEnough = m_iUiLogic.MoudlePlay.LogicMount.CheckMountUpgrate();
                    if (!bIsEnough)
                    {
                        if (m_bIsAutoUpgrate)
                        {
                            SetUpgrateBtnActive(false);
                        }

                        m_bIsAutoUpgrate = false;
                    }

                    m_traJadeRoot.gameObject.SetActive(false);
                    m_iUiLogic.MoudlePlay.LogicMount.IsSelected = false;
                    m_iUiLogic.MoudlePlay.LogicMount.SetMountUpgrateRedPointState();
                }
            }
        }
        
        /// <summary>
        /// 更新自动出售锁
        /// </summary>
        /// <param name="bIsSelect"></param>
        private void UpdateAutoSellState(bool bIsSelect)
        {
            
            // Copies the selection into the toggle, IsSelected and the cost row; without a cost
            // root, only the toggle is updated.
            if (null != m_uiToggleAutoSelected)
            {
                m_uiToggleAutoSelected.Set(bIsSelect);
            }

            if (m_traJadeRoot == null)
            {
                return;
            }
            
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.LogicMount.IsSelected = bIsSelect;
            }

            GetCostMoney(bIsSelect);
        }
        
        /// <summary>
        /// Draws the cost row. When CheckMountUpgrate reports enough materials, the row shows 0
        /// with the icon of item 50000002. Otherwise it shows nNeedValue from the same pricing the
        /// click handlers use, with the matching coin icon, wrapped in one NGUI colour tag when
        /// bEnough is true and another when it is false.
        /// </summary>
        private void GetCostMoney(bool IsSelect)
        {
            if (null != m_uiLabelJade && null != m_traJadeRoot)
            {
                m_traJadeRoot.gameObject.SetActive(IsSelect);
                if (IsSelect)
                {
                    int nNeed = 0;
                    int nHave = 0;
                    int nIndex = 0;

                    if (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo != null)
                    {
                        // The price is looked up for the current strengthen level, or for 0 when
                        // no mount info exists.
                        nIndex = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel;
                    }

                    if (!m_iUiLogic.MoudlePlay.LogicMount.CheckMountUpgrate())
                    {
                        E_CoinType eCoinType = E_CoinType.Gold;

                        int nNeedValue = 0;
                        bool bEnough = false;

                        if (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType !=
                            EMountUpgrateType.eMountUpgrateType_Orders)
                        {
                            m_iUiLogic.MoudlePlay.LogicMount.GetCostMoneyValue(nIndex, out eCoinType, out nNeedValue,
                                out bEnough);
                        }
                        else
                        {
                            m_iUiLogic.MoudlePlay.LogicMount.GetCostMoneyValue_orders(
                                CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.nGrade + 1, out eCoinType,
                                out nNeedValue, out bEnough);
                        }

                        // Coin types other than Jade and Gold keep whatever icon was set before.
                        switch (eCoinType)
                        {
                            case E_CoinType.Jade:
                            {
                                if (null != m_uiSpriteJade)
                                {
                                    SetIcon(m_uiSpriteJade, 91201283);
                                }
                            }
                                break;
                            case E_CoinType.Gold:
                            {
                                if (null != m_uiSpriteJade)
                                {
                                    SetIcon(m_uiSpriteJade, ItemBaseData.Dict[50000002].icon);
                                }
                            }
                                break;
                        }

                        if (bEnough)
                        {
                            m_uiLabelJade.text = "[42fd7a]" + nNeedValue.ToString() + "[-]";
                        }
                        else
                        {
                            m_uiLabelJade.text = "[fe4366]" + nNeedValue.ToString() + "[-]";
                        }
                    }
                    else
                    {
                        if (null != m_uiSpriteJade)
                        {
                            SetIcon(m_uiSpriteJade, ItemBaseData.Dict[50000002].icon);
                        }
                        m_uiLabelJade.text = "[42fd7a]0[-]";
                    }

                    if (null != m_uiToggleAutoSelected)
                    {
                        // Keeps the toggle in line with IsSelect after every redraw.
                        m_uiToggleAutoSelected.value = IsSelect;
                    }
                }
            }
        }
        #endregion

        #region 消息操作
        public override void ShowFinished()
        {
            base.ShowFinished();
            // Each time the screen finishes showing, the whole view is rebuilt from the current
            // mount info.
            SetDefaultMountUpgrate();
        }

        /// <summary>
        /// 刷新坐骑培养界面信息
        /// </summary>
        private void RefreshMountUpgrateInfo()
        {
            // A new mount clears the click cooldown so it can be strengthened at once.
            m_nLastTickCount = 0;
            SetDefaultMountUpgrate();
        }

        /// <summary>
        /// Full redraw: the layout for curType, then grade name and experience, then red points.
        /// ShowFinished and the mount-change event share it.
        /// </summary>
        private void SetDefaultMountUpgrate()
        {
            EMountUpgrateType curType = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType;
            SetInit(curType);
            SetMountExp();
            SetRedPointState(curType);
        }

        
        /// <summary>
        /// Material-change handler. It refreshes the requirement display for the next grade or the
        /// current level, then the red points. Nothing happens without the property panel, even in
        /// the grade view.
        /// </summary>
        private void UpdateMountMaterial(int nItemId)
        {
            if (null != m_uiMountProertyListPanel)
            {
                EMountUpgrateType curType = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType;
                switch (curType)
                {
                    case EMountUpgrateType.eMountUpgrateType_Orders:
                        MountGrateData mountGrateData = null;
                        AData<MountGrateData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade + 1,
                            out mountGrateData);
                        if (mountGrateData != null && m_traMountOrdersPanel != null)
                        {
                            m_traMountOrdersPanel.RefreshMaterial(mountGrateData);
                        }
                        break;
                    case EMountUpgrateType.eMountUpgrateType_Upgrade:
                    case EMountUpgrateType.eMountUpgrateType_Refit:
                        MountBaseLevelData mountBaseLevelData = null;
                        AData<MountBaseLevelData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out mountBaseLevelData);
                        if (mountBaseLevelData != null)
                        {
                            m_uiMountProertyListPanel.RefreshMountMaterial(mountBaseLevelData);
                        }
                        break;
                    default:
                        break;
                }
                SetRedPointState(curType);
            }
        }
        
        /// <summary>
        /// Handles every server result. It clears the last effects, resets the cooldown, redraws
        /// the properties and then branches: success updates stars, experience and layout, while
        /// failure updates the bless bar and plays the fail effect. Finally it re-arms the auto
        /// loop or restores the manual buttons. curType is read once at the start, and comparing it
        /// with LogicMount.MountUpgrateType later decides the page switch.
        /// </summary>
        private void OnRefreshMountUpgrateLevel(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarLevel)
        {
            if (m_traUpgrateSuccess != null)
            {
                m_traUpgrateSuccess.gameObject.SetActive(false);
            }

            if (m_traUpgrateFail != null)
            {
                m_traUpgrateFail.gameObject.SetActive(false);
            }

            // SetMaxStar below may raise the cooldown to 1 s for this result; every new result
            // starts again from 0.3 s.
            m_floCDTime = 0.3f; //还原强化按键的cd时间
            EMountUpgrateType curType = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType;
            
            DestoryUpgrateEffect();
                        
            // A refit result keeps the crit panel alive so its 2 s timer can finish.
            if (!bIsRefit)
            {
                RemoveRefitEffect();
            }

            if (m_uiMountProertyListPanel != null && m_iUiLogic.MoudlePlay.LogicMount.aMountInfo != null)
            {
                MountBaseLevelData mountBaseLevelData = null;

                if (AData<MountBaseLevelData>.Dict.TryGetValue
                    (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out mountBaseLevelData))
                {
                    m_uiMountProertyListPanel.Setup(mountBaseLevelData);
                }
            }

            if (bIsSuccess)
            {
                // 刷新等级
                if (bIslevel && curType == EMountUpgrateType.eMountUpgrateType_Upgrade)
                {
                    if (m_uiMountProertyListPanel != null && m_iUiLogic.MoudlePlay.LogicMount.aMountInfo != null)
                    {
                        MountBaseLevelData mountBaseLevelData = null;

                        if (AData<MountBaseLevelData>.Dict.TryGetValue
                            (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out mountBaseLevelData))
                        {
                            m_uiMountProertyListPanel.SetupAddPropety(mountBaseLevelData);
                        }
                    }

                    if (m_aMountModel != null)
                    {
                        SetSuccessEffect(); //显示强化成功特效
                    }

                    AddLevelStar(nStarLevel); //非暴击对应界面位置执行升星显示
                    
                    SetMaxStar(); //每次强化，数值对应对应界面位置执行一次暴星消失壮大扩散动效
                }

                // 翻页逻辑
                if (m_iUiLogic.MoudlePlay.LogicMount.MountUpgrateType != curType)
                {
                    AddLevelStar(nStarLevel);
                    RefreshMountExp(curType == EMountUpgrateType.eMountUpgrateType_Orders);
                    
                    SetMaxStar(); //每次强化，对应界面位置执行一次暴星消失壮大扩散动效
                    
                    SetInit(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType, true);//切换到数值部分
                }
                else
                {
                    RefreshMountExp();
                }

                // The grade name is refreshed after every success, since a grade step changes
                // nGrade.
                RefreshOrdersInfo();

                // The plain success effect plays only for results that neither refit nor level up,
                // so it does not overlap the level-up effect.
                if (!bIsRefit && !bIslevel && m_traUpgrateSuccess != null)
                {
                    m_traUpgrateSuccess.gameObject.SetActive(true);
                    LoadUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
                }
            }
            else
            {
                // On a failed attempt, the bless bar, its effect and a notice with the next
                // grade's bless_num appear only when the bless value differs from theCacheValue,
                // which is then updated. The check depends on the grade panel being assigned, not
                // on curType.
                if (m_traMountOrdersPanel != null && theCacheValue != CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurBlessValue)
                {
                    theCacheValue = CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurBlessValue;
                    if (AData<MountGrateData>.Dict.ContainsKey(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade + 1))
                    {
                        m_traMountOrdersPanel.RefreshTheBarValue(AData<MountGrateData>.Dict[m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade + 1]);
                        m_traMountOrdersPanel.SetTheEffertShow();
                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90099205, AData<MountGrateData>.Dict[m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade+1].bless_num));
                    }
                }

                if (m_traUpgrateFail != null)
                {
                    m_traUpgrateFail.gameObject.SetActive(true);
                    LoadUiEffect(91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
                }
            }

            // Cleared on every result, whether success or failure.
            m_iUiLogic.MoudlePlay.LogicMount.bIsUpgrate = false;
            SetRedPointState(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType);

            // 协议频繁度控制
            if (curType == EMountUpgrateType.eMountUpgrateType_Orders)
            {
                // 进阶的收到服务器返回用于清掉自动的标签
                m_bIsAutoUpgrate = false;
            }
            else
            {
                // For non-grade steps, an active auto chain hides the strengthen button and stamps
                // the time from which Update measures its 200 ms gap. Otherwise the auto button
                // appears only from m_nUnLockAutoGrade upward; grade results always end auto mode
                // instead.
                if (m_bIsAutoUpgrate)
                {
                    m_ButtonMountUpgrate.gameObject.SetActive(false);
                    m_bNeedSendStrengthMsg = true;
                    m_nLastAutoSendStrengthMsgTC = CTools.TickCount();
                }
                else
                {
                    if (m_nUnLockAutoGrade <= m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade)
                    {
                        m_uiButtonMountAutoUpgrade.gameObject.SetActive(true);
                        ToolsForUI.FastSetActive(m_ButtonMountUpgrate, true);
                    }
                    else
                    {
                        m_uiButtonMountAutoUpgrade.gameObject.SetActive(false);
                        ToolsForUI.FastSetActive(m_ButtonMountUpgrate, true);
                    }
                }
            }
        }

        // 设置按钮收集体开关
        private void SetBtnColliderState(GameObject objBtn, bool IsTrue)
        {
            // Turning the Collider off stops NGUI clicks from reaching the button; a missing
            // object or collider is ignored.
            if (objBtn != null)
            {
                Collider col = objBtn.GetComponent<Collider>();
                if (col != null)
                {
                    col.enabled = IsTrue;
                }
            }
        }

        private void SetMountExp()
        {
            // Grade name first, then experience and the cost row.
            RefreshOrdersInfo();
            RefreshMountExp();
        }


        /// <summary>
        /// Last spawned level-up effect; DestoryUpgrateEffect removes it at the start of each
        /// result.
        /// </summary>
        GameObject m_objEffect = null;

        private void SetSuccessEffect()
        {
            if (null != m_traLastMountModelGua)
            {
                // The effect is spawned under the next-model holder, then moved under the top 2D
                // camera and onto its layer. The local transform is reset because assigning
                // Transform.parent keeps the world position.
                GameObject objSuccess = m_iUiLogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/zuojiashengji_FX.prefab",
                        m_traLastMountModelGua.transform);

                Transform transSuccess = objSuccess.transform;
                transSuccess.parent = BomberUiManager.Instance.Camera2DTop.transform;
                CEngineTools.ChangeLayer(transSuccess, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
                transSuccess.localPosition = Vector3.zero;
                transSuccess.localScale = Vector3.one;
                transSuccess.localRotation = Quaternion.identity;

                m_objEffect = objSuccess;
            }
        }

        private void DestoryUpgrateEffect()
        {
            if (m_objEffect != null)
            {
                m_iUiLogic.RemovePanel(m_objEffect.gameObject);
            }
        }

        /// <summary>
        /// Redraws the property list when the logic raises a property change.
        /// </summary>
        private void OnRefreshMountProperty()
        {
            if (m_uiMountProertyListPanel != null)
            {
                m_uiMountProertyListPanel.RefreshMountPropertys();
            }
        }

        /// <summary>
        /// Star panels currently shown. SetupMountStar fills the list and RemovePanel clears it;
        /// AddLevelStar and SetMaxStar read it.
        /// </summary>
        private List<UiMountUpgrateStarPanel> m_ltMountUpgrateStarPanel = new List<UiMountUpgrateStarPanel>();
        /// <summary>
        /// Component panels under m_traMountEngine, rebuilt by SetMountEngine and cleared when the
        /// grade view opens.
        /// </summary>
        private List<UiMountEnginePanel> m_arrMountEnginePanel = new List<UiMountEnginePanel>();

        /// <summary>
        /// 添加升级星星
        /// </summary>
        /// <param name="nStarLevel"></param>
        private void AddLevelStar(int nStarLevel = 1)
        {
            // Lights up to nStarLevel stars that are still dark, scanning left to right and
            // skipping lit ones, each with its light effect. Example: with stars lit, lit, dark,
            // dark, dark and nStarLevel 2, the third and fourth light and the loop returns at the
            // fifth. Zero or a negative value does nothing.
            if (nStarLevel > 0)
            {
                int nCurLightCount = 0;
                // 原来的星星点亮, 剩余的星星从左往右依次点亮
                if (m_ltMountUpgrateStarPanel != null && m_ltMountUpgrateStarPanel.Count > 0) {
                    for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; i++) {
                        if (nCurLightCount < nStarLevel) {
                            if (!m_ltMountUpgrateStarPanel[i].bIsLight) {
                                m_ltMountUpgrateStarPanel[i].SetupLight();
                                m_ltMountUpgrateStarPanel[i].SetStarLightEffect();
                                nCurLightCount += 1;
                            }
                        } else {
                            return;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 判定强化条是否满级
        /// </summary>
        private void SetMaxStar()
        {
            // The row counts as full when every star is lit, and also when no star panels exist,
            // since IsTrue starts true. A full row raises the cooldown to 1 s, rebuilds the
            // components and shows the star effect; after that 1 s, the stars are rebuilt for the
            // new level and the effect is hidden.
            bool IsTrue = true;
            
            if (m_ltMountUpgrateStarPanel!=null && m_ltMountUpgrateStarPanel.Count>0)
            {
                for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; i++)
                {
                    if (!m_ltMountUpgrateStarPanel[i].bIsLight)
                    {
                        IsTrue = false;
                        break;
                    }
                }
            }

            if (IsTrue)
            {
                m_floCDTime = 1f;//到实时进度条走完才可以继续强化
                SetMountEngine();//先刷新升星坐骑信息
                
                TimeCallBack.DelegateNormalCallBack firstCallBack = obj =>
                {
                    TimeCallBack.StopAllSelf(m_uiMaxStart);
                    SetupMountStar(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel);//升星满后刷新坐骑升星界面
                    if (m_traAddLevelEffect != null)
                    {
                        m_traAddLevelEffect.gameObject.SetActive(false);
                    }
                };

                if (m_traAddLevelEffect != null)
                {
                    UiEffectLoadPanel uiLoader = m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                    if (uiLoader != null)
                    {
                        uiLoader.SetActive(true);
                    }
                    m_traAddLevelEffect.gameObject.SetActive(true);
                }
                
                // The same m_floCDTime value sets both the click cooldown and this delay, so both
                // are 1 s here.
                TimeCallBack.BeginForNormalCallBack(m_uiMaxStart, m_floCDTime, firstCallBack);
            }
        }
        
        /// <summary>
        /// Shows the name label, replaces the component panels with one panel for each level_config
        /// entry of the current grade, and fills the component name and icon for the block the
        /// current level falls in.
        /// </summary>
        private void SetMountEngine()
        {
            // 显示坐骑配置
            if (m_traMountName != null)
            {
                m_traMountName.gameObject.SetActive(true);
            }
            
            if (m_arrMountEnginePanel != null && m_arrMountEnginePanel.Count > 0)
            {
                ToolsForUI.ClearPanelList(ref m_arrMountEnginePanel, UiLogic);
            }
            
            // The list is never left null, so AddPanelList always receives a list.
            if (m_arrMountEnginePanel == null) {
                m_arrMountEnginePanel = new List<UiMountEnginePanel>();
            } else {
                m_arrMountEnginePanel.Clear();
            }

            MountGrateData mountGrateData = m_iUiLogic.MoudlePlay.LogicMount.GetMountGrateData();
            
            if (mountGrateData != null && m_traMountEngine != null)
            {
                ToolsForUI.AddPanelList(ref m_arrMountEnginePanel, UiLogic, mountGrateData.level_config.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_ComponentModel.prefab",
                    m_traMountEngine.transform, EventCallBackPanel);

                m_traMountEngine.Reposition();
            }
            MountGrateData curGrade = m_iUiLogic.MoudlePlay.LogicMount.GetMountGrateData();
            CMountSystemInfo info = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo;
            var cur = AData<MountBaseLevelData>.Dict[info.nStrengthenLevel];
            var startLevelID = curGrade.startlevel_id;
            var curLevel = cur.level;
            // Each config entry covers ten levels from startlevel_id. Example: startlevel_id 100
            // and level 125 give (125 - 100) / 10 = 2, which is used only if level_config has more
            // than 2 entries and the level is not below the start.
            if (curGrade.level_config.Count > (curLevel - startLevelID) / 10 && curLevel - startLevelID >= 0)
            {
                var curConfig = curGrade.level_config[(curLevel - startLevelID) / 10];
                if (m_traEngineName != null)
                {
                    m_traEngineName.text = CTools.GetTextByStrID(curConfig.nName);
                }
                if (m_traEngineIcon != null)
                {
                    SetIcon(m_traEngineIcon, curConfig.nBright);
                }
            }
        }

        /// <summary>
        /// Lays out the view for the step type, then writes the name and icon from MountBaseData
        /// for nMountId. For the grade type, IsFinish waits 1 s on m_uiOrderTimer before switching;
        /// upgrade and refit show the star view at once.
        /// </summary>
        private void SetInit(EMountUpgrateType type, bool IsFinish = false)
        {
            switch (type)
            {
                case EMountUpgrateType.eMountUpgrateType_Orders:
                    // Stopped first, so repeated calls never leave two switches pending.
                    TimeCallBack.StopAllSelf(m_uiOrderTimer);
                    if (IsFinish == false)
                    {
                        SetCurOrderTypeInfo();
                    }
                    else
                    {
                        TimeCallBack.DelegateNormalCallBack firstCallBack = obj =>
                        {
                            TimeCallBack.StopAllSelf(m_uiOrderTimer);
                            SetCurOrderTypeInfo();
                        };

                        TimeCallBack.BeginForNormalCallBack(m_uiOrderTimer, 1f, firstCallBack);
                    }
                    break;
                case EMountUpgrateType.eMountUpgrateType_Upgrade:
                case EMountUpgrateType.eMountUpgrateType_Refit:
                    if (m_traMountOrdersPanel != null)
                    {
                        m_traMountOrdersPanel.gameObject.SetActive(false);
                    }
                    // Components are rebuilt before the upgrade panel and progress root are shown
                    // and filled.
                    SetMountEngine();
                    if (m_traMountUpgratePanel != null)
                    {
                        m_traMountUpgratePanel.gameObject.SetActive(true);
                    }
                    if (m_traProgressRoot != null)
                    {
                        m_traProgressRoot.gameObject.SetActive(true);
                    }
                    SetUpgrateInfo(m_iUiLogic.nMountId);
                    break;
                default:
                    break;
            }

            MountBaseData mountBaseData = null;
            if (LiteExtra.AData<MountBaseData>.Dict.TryGetValue(m_iUiLogic.nMountId, out mountBaseData))
            {
                if (m_uiLabelMountName != null)
                {
                    m_uiLabelMountName.text = mountBaseData.name;
                }

                if (m_traMountName != null)
                {
                    m_traMountName.text = mountBaseData.name;
                }
                
                if (m_uiSpriteIcon != null)
                {
                    SetIcon(m_uiSpriteIcon, mountBaseData.icon);
                }
            }
        }

        /// <summary>
        /// Per-panel callback from AddPanelList: each component panel gets this screen's logic, is
        /// initialised and receives its index in level_config.
        /// </summary>
        private void EventCallBackPanel(UiMountEnginePanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = UiLogic;
                aPanel.Init();
                aPanel.SetData(nIndex);
            }
        }
        
        /// <summary>
        /// Switches to the grade view. It ends auto mode, hides the star view, components, name and
        /// progress root, shows the grade panel and fills it through SetOrderInfo.
        /// </summary>
        private void SetCurOrderTypeInfo()
        {
            m_bIsAutoUpgrate = false;
            
            if (m_traMountUpgratePanel != null)
            {
                m_traMountUpgratePanel.gameObject.SetActive(false);
            }
            
            if (m_arrMountEnginePanel != null && m_arrMountEnginePanel.Count > 0)
            {
                ToolsForUI.ClearPanelList(ref m_arrMountEnginePanel, UiLogic);
            }
            
            if (m_traMountName != null)
            {
                m_traMountName.gameObject.SetActive(false);
            }

            if (m_traMountOrdersPanel != null)
            {
                m_traMountOrdersPanel.gameObject.SetActive(true);
                // The cancel button is hidden because auto mode has just ended.
                m_uiButtonMountCancelUpgrade.gameObject.SetActive(false);
                m_bIsAutoUpgrate = false;
            }

            if (m_traProgressRoot != null)
            {
                m_traProgressRoot.gameObject.SetActive(false);
            }
            SetOrderInfo(m_iUiLogic.nMountId);
        }

        private UiCommonRedPointPanel m_aMountOrderRedPoint;

        /// <summary>
        /// Fetched lazily from the grade button and cached once found; while GetComponent returns
        /// null, the lookup repeats on each access.
        /// </summary>
        public UiCommonRedPointPanel MountOrderRedPoint
        {
            get
            {
                if (m_aMountOrderRedPoint == null && m_uiButtonMountOrder != null)
                {
                    m_aMountOrderRedPoint = m_uiButtonMountOrder.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aMountOrderRedPoint;
            }
        }

        private UiCommonRedPointPanel m_aMountUpgrateRedPoint;

        /// <summary>
        /// Same lazy lookup, on the strengthen button.
        /// </summary>
        public UiCommonRedPointPanel MountUpgrateRedPoint
        {
            get
            {
                if (m_aMountUpgrateRedPoint == null && m_ButtonMountUpgrate != null)
                {
                    m_aMountUpgrateRedPoint = m_ButtonMountUpgrate.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aMountUpgrateRedPoint;
            }
        }

        /// <summary>
        /// Only grade and upgrade steps check materials and update their own button's red point.
        /// For refit, bIsEnough stays false, so the shared Mount_Upgrate red point is cleared.
        /// </summary>
        private void SetRedPointState(EMountUpgrateType type)
        {
            bool bIsEnough = false;
            if (type == EMountUpgrateType.eMountUpgrateType_Orders)
            {
                bIsEnough = m_iUiLogic.MoudlePlay.LogicMount.CheckMountUpgrate();
                if (MountOrderRedPoint != null)
                {
                    MountOrderRedPoint.RedPointStateChange(bIsEnough);
                }
            }

            if (type == EMountUpgrateType.eMountUpgrateType_Upgrade)
            {
                bIsEnough = m_iUiLogic.MoudlePlay.LogicMount.CheckMountUpgrate();
                if (MountUpgrateRedPoint != null)
                {
                    MountUpgrateRedPoint.RedPointStateChange(bIsEnough);
                }
            }

            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mount_Upgrate, bIsEnough, false);
            }
        }

        /// <summary>
        /// Fills the grade panel for the current grade. The model is built only when none exists,
        /// so a model left from the star view stays on screen.
        /// </summary>
        private void SetOrderInfo(int nMountId)
        {
            RemovePanel();
            if (m_traMountOrdersPanel != null)
            {
                m_traMountOrdersPanel.SetupMountInfo(nMountId, m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade);
                MountGrateData mountGrateData = null;
                // Grade data for the next grade is needed to fill the order panel; at the highest
                // grade there is none. The star panels are removed first, as the grade view has no
                // star row.
                AData<MountGrateData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nGrade + 1, out mountGrateData);
                if (mountGrateData != null)
                {
                    m_traMountOrdersPanel.SetupOrderPanel(mountGrateData);
                }
            }

            if (m_aMountModel == null)
            {
                SetupMountModel(nMountId);
            }
        }

        /// <summary>
        /// Order matters: SetupMountInfo runs RefreshMountExp, which stores the m_aMountLevelData
        /// that SetPropertyList then passes on; the stars are built last, for the current
        /// strengthen level.
        /// </summary>
        private void SetUpgrateInfo(int nMountId)
        {
            SetupMountInfo(nMountId);
            SetupMountModel(nMountId);
            SetPropertyList();
            SetupMountStar(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel);
        }

        private void SetPropertyList()
        {
            // Setup receives whatever level data RefreshMountExp last stored, which may be null.
            if (m_uiMountProertyListPanel != null)
            {
                m_uiMountProertyListPanel.Setup(m_aMountLevelData);
            }
        }
        

       
        
        
        
        /// <summary>
        /// 设置坐骑强化信息
        /// </summary>
        /// <param name="nMountId"></param>
        private void SetupMountInfo(int nMountId)
        {
            // Only the experience display is refreshed; nMountId is not used.
            RefreshMountExp();
        }

        /// <summary>
        /// 刷新坐骑强化经验
        /// </summary>
        private void RefreshMountExp(bool IsOrder = false)
        {
            // Draws the bar and label from nStrenthenValue over the current level's need_exp; for
            // example, 30 of 120 gives a fill of 0.25 and "30/120". With IsOrder, the label reads
            // need/need, such as "120/120". The method also stores the level data for
            // SetPropertyList and redraws the cost row.
            CMountSystemInfo mountInfo = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo;
            if (mountInfo != null)
            {
                if (null != m_uiLabelProgressBar && null != m_uiSpriteProgressBar)
                {
                    // Reset to full first; the IsOrder path before full level keeps this value.
                    m_uiSpriteProgressBar.fillAmount = 1;
                    int nlevel = mountInfo.nStrengthenLevel;
                    int ntempNum = mountInfo.nStrenthenValue; //原有进度值在Number中
                    MountBaseLevelData levelDatas = AData<MountBaseLevelData>.Dict[nlevel];
                    if (levelDatas != null)
                    {
                        m_aMountLevelData = levelDatas;
                        if (!m_iUiLogic.MoudlePlay.LogicMount.IsFullLevel(false))
                        {
                            // 在当前阶不是满阶
                            // 显示条走的时候, 进度需要统一显示基础进度
                            if (IsOrder == true)
                            {
                                if (m_uiProgressBar != null)
                                {
                                    m_uiProgressBar.value = 1;
                                }
                            }
                            else
                            {
                                // A need_exp of 0 makes this float division yield infinity or NaN
                                // instead of throwing.
                                m_uiSpriteProgressBar.fillAmount = (float)ntempNum / levelDatas.need_exp;
                                if (m_uiProgressBar != null)
                                {
                                    m_uiProgressBar.value = (float)ntempNum / levelDatas.need_exp;
                                }
                            }
                        }
                        else
                        {
                            m_uiSpriteProgressBar.fillAmount = (float) ntempNum/levelDatas.need_exp;
                            if (m_uiProgressBar != null)
                            {
                                m_uiProgressBar.value = (float)ntempNum / levelDatas.need_exp;
                            }
                        }

                        if (IsOrder)
                        {
                            m_uiLabelProgressBar.text =
                                levelDatas.need_exp.ToString() + "/" + levelDatas.need_exp.ToString();
                        }
                        else
                        {
                            m_uiLabelProgressBar.text = ntempNum.ToString() + "/" + levelDatas.need_exp.ToString();
                        }

                        if (null != m_uiLabelSuccessRate)
                        {

                            // levelup_success is shown as it is, followed by a percent sign.
                            m_uiLabelSuccessRate.text = levelDatas.levelup_success + "%";
                        }
                    }
                }

                // The cost row is redrawn even when the progress widgets are unassigned.
                GetCostMoney(m_iUiLogic.MoudlePlay.LogicMount.IsSelected);
            }
        }

        /// <summary>
        /// Shows the grade name from MountGrateData for nGrade; grade 0 hides the label.
        /// </summary>
        private void RefreshOrdersInfo()
        {
            CMountSystemInfo mountInfo = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo;
            if (mountInfo != null)
            {
                if (null != m_uiLabelMountOrders)
                {
                    int nOrder = mountInfo.nGrade;
                    if (nOrder != 0)
                    {
                        MountGrateData mountGrateData = AData<MountGrateData>.Dict[nOrder];

                        if (mountGrateData != null)
                        {
                            m_uiLabelMountOrders.gameObject.SetActive(true);
                            m_uiLabelMountOrders.text = mountGrateData.name;
                        }
                    }
                    else
                    {
                        m_uiLabelMountOrders.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the shown model: the old one is destroyed, a new CSpriteModel is created from
        /// modHD and attached under m_traMountModelGua, and the spin control targets the first
        /// child of its root. Without a holder nothing changes; with missing data or an empty
        /// modHD, the old model is destroyed and nothing replaces it.
        /// </summary>
        private void SetupMountModel(int nMountId)
        {
            if (m_traMountModelGua != null)
            {
                DestoryMountModel();

                MountBaseData mountBaseData = null;

                if (AData<MountBaseData>.Dict.TryGetValue(nMountId, out mountBaseData))
                {
                    if (!string.IsNullOrEmpty(mountBaseData.modHD))
                    {
                        m_aMountModel = new CSpriteModel(null);

                        if (m_aMountModel != null)
                        {
                            m_aMountModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Battle;
                            // The model's name carries the mount id.
                            m_aMountModel.Create("MountModel" + nMountId, mountBaseData.modHD);

                            BomberUiManager.Instance.Attach3DSpriteModel(m_iUiLogic, m_aMountModel, m_traMountModelGua.transform);

                            if (m_aMountModel.TransRoot != null && null != m_traMountSpinNew)
                            {
                                m_traMountSpinNew.target = m_aMountModel.TransRoot.GetChild(0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the star row: the old panels are removed, then CONST_MAX_STAR panels are
        /// spawned, each lit when its index is below the lit count. Nothing is rebuilt unless
        /// nStarCount is above zero.
        /// </summary>
        private void SetupMountStar(int nMountLevelId)
        {
            if (null != m_uiTableStar && m_iUiLogic.nStarCount > 0)
            {
                RemovePanel();

                UiMountUpgrateStarPanel uiStarPanel = null;

                for (int i = 0; i < UiMountUpgrateLogic.CONST_MAX_STAR; i++)
                { 
                    if (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo != null)
                    {
                        GameObject objGo = m_iUiLogic.AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_StarModel.prefab",
                            m_uiTableStar.transform);

                        if (objGo != null)
                        {
                            uiStarPanel = objGo.GetComponent<UiMountUpgrateStarPanel>();

                            MountBaseLevelData curLevelData = AData<MountBaseLevelData>.Dict[nMountLevelId];

                            MountBaseLevelData nextLevelData = AData<MountBaseLevelData>.Dict[nMountLevelId + 1];

                            if (uiStarPanel != null && curLevelData != null)
                            {
                                uiStarPanel.InitLogic(m_iUiLogic);
                                int nCount = 0;
                                // Lit count: all stars when the next level's need_exp is negative
                                // and the current value equals this level's need_exp, otherwise
                                // level % CONST_MAX_STAR. Example with CONST_MAX_STAR 10: level 23
                                // lights 3 stars and level 30 lights none.
                                if(nextLevelData!=null)
                                {
                                    if (nextLevelData.need_exp<0 && 
                                        m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.nStrenthenValue == curLevelData.need_exp)
                                    {
                                        nCount = UiMountUpgrateLogic.CONST_MAX_STAR;
                                    }
                                    else
                                    {
                                        nCount = curLevelData.level % UiMountUpgrateLogic.CONST_MAX_STAR;
                                    }
                                }
                                else
                                {
                                    nCount = curLevelData.level % UiMountUpgrateLogic.CONST_MAX_STAR;
                                }

                                if (i < nCount)
                                {
                                    uiStarPanel.SetupLight();
                                }
                                else
                                {
                                    uiStarPanel.SetupDefault();
                                }

                                // Only panels that got both a component and level data are
                                // tracked, so AddLevelStar and SetMaxStar skip the rest.
                                m_ltMountUpgrateStarPanel.Add(uiStarPanel);
                            }
                        }
                    }
                }
                
                m_uiTableStar.Reposition();
            }
        }

        private void OnOpenMountProp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Opens the property view through the logic; the click is ignored after Release.
                m_iUiLogic.OpenMountProp();
            }
        }

        /// <summary>
        /// 打开强化成功面板
        /// </summary>
        private void SetupSuccessPanel()
        {
            m_iUiLogic.OpenSuccess();
        }

        #endregion

        #region 辅助功能
        private void DestoryMountModel()
        {
            if (m_aMountModel != null)
            {
                // The field is cleared so SetOrderInfo later knows a model has to be rebuilt.
                m_aMountModel.Destroy();
                m_aMountModel = null;
            }
        }

        /// <summary>
        /// Each star is removed through the logic and then released, and the list is cleared so
        /// AddLevelStar and SetMaxStar see no stale panels.
        /// </summary>
        private void RemovePanel()
        {
            if (m_ltMountUpgrateStarPanel != null && m_ltMountUpgrateStarPanel.Count > 0)
            {
                for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; i++)
                {
                    m_iUiLogic.RemovePanel(m_ltMountUpgrateStarPanel[i].gameObject);
                    m_ltMountUpgrateStarPanel[i].Release();
                }
                m_ltMountUpgrateStarPanel.Clear();
            }
        }

        #endregion
        /// <summary>
        /// Teardown mirroring Init. Panels, the model and effects go first; then handlers are
        /// unsubscribed, the GS count-up and timers are stopped, the auto flags are cleared and
        /// button handlers are dropped. m_iUiLogic is cleared last because each earlier step
        /// reaches through it.
        /// </summary>
        public override void Release()
        {
            theCacheValue = 0;
            RemovePanel();
            DestoryMountModel();
            RemoveRefitEffect();
            DestoryUpgrateEffect();
            // These two handlers are detached before the null check below, so m_iUiLogic must
            // still be set here.
            m_iUiLogic.MoudlePlay.EventCoinNumChanged-=CoinNumChanged;
            m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            
            if (m_traAddLevelEffect != null)
            {
                UiEffectLoadPanel uiLoader = m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                if (uiLoader != null)
                {
                    uiLoader.SetActive(false);
                }
                m_traAddLevelEffect.gameObject.SetActive(false);
            }

            if (m_traUpgrateFail != null)
            {
                RemoveUiEffect(91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
            }

            if (m_traUpgrateSuccess != null)
            {
                RemoveUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
            }

            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventRefershMountUpgrateLevel -= OnRefreshMountUpgrateLevel;
                m_iUiLogic.EventRefreshMountProperty -= OnRefreshMountProperty;
                m_iUiLogic.MoudlePlay.LogicMount.EventOnShowCrit -= OnShowUpgtateCritEffect;
                m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshMountGsValue;
                m_iUiLogic.EventRefreshSleectAutoState -= UpdateAutoSellState;
                m_iUiLogic.EventUpdateCombineMaterial -= UpdateMountMaterial;
                m_iUiLogic.MoudlePlay.LogicMount.EventHaveMountChange -= RefreshMountUpgrateInfo;
            }

            TimeCallBack.StopAllSelf(m_uiLabelGFsValue);
            TimeCallBack.StopAllSelf(m_uiRefitTimer);
            TimeCallBack.StopAllSelf(m_uiMaxStart);
            TimeCallBack.StopAllSelf(m_uiOrderTimer);
            TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
            // Clearing both flags keeps Update from sending after release.
            m_bIsAutoUpgrate = false;
            m_bNeedSendStrengthMsg = false;

            if (m_ButtonMountUpgrate != null)
            {
                UIEventListener.Get(m_ButtonMountUpgrate.gameObject).onClick = null;
            }

            if (m_uiButtonMountOrder != null)
            {
                UIEventListener.Get(m_uiButtonMountOrder.gameObject).onClick = null;
            }

            if (null != m_uiMountProertyListPanel)
            {
                m_uiMountProertyListPanel.Release();
            }

            if (null != m_traMountOrdersPanel)
            {
                m_traMountOrdersPanel.Release();
            }

            m_iUiLogic = null;
            base.Release();
        }
    }
}
