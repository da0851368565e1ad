/*
 * Drives the 16Word upgrade window from the player's current entry in
 * Logic16Word.Cur16WordFengshuiInfo, switching the view between star upgrading and advancing
 * according to its OpType. Init subscribes to logic, item, coin and power events and binds the
 * buttons, and ShowFinished then builds holes, stars, progress and the chapter list through
 * SetDefaultUI. Every request goes through OnClickUpgrateBtn, which debounces with
 * m_nLastTickCount and m_floCDTime, then sends the request, offers an auto-buy spend or reports a
 * shortage. Server results come back through OnRefreshResult, which picks effects and decides
 * whether the one-key loop keeps running; that loop is tracked by m_bOneKeyReq together with
 * Logic16Word.SetOneKey. Release must undo each Init subscription and stop the timers.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Ui {
    /// <summary>
    /// Upgrade window for the 16Word feature set. It switches between star upgrading (Upgrade) and
    /// advancing (Advance), runs the repeated one-key upgrade, and shows auto-buy cost, power and
    /// effects.
    /// </summary>
    public class Ui16WordUpgradeDesigner : NGUIDesignerBase {
        /// <summary>
        /// Shows the entry's name text, taken from FengshuiBaseData.Name and set in SetInit for
        /// both modes.
        /// </summary>
        [SerializeField]
        [Tooltip("坐骑name")]
        private UILabel m_uiLabelMountName;

        /// <summary>
        /// Receives "exp/need_exp" text from RefreshProgress, or "need/need" when the progress is
        /// refreshed for the advance view.
        /// </summary>
        [SerializeField]
        [Tooltip("强化经验进度条Label")]
        private UILabel m_uiLabelProgressBar;

        /// <summary>
        /// RefreshProgress resets this fill to 1 on every refresh. It lowers it to exp / need_exp
        /// except in the advance view below full level, where the bar stays full.
        /// </summary>
        [SerializeField]
        [Tooltip("强化进度条")]
        private RenlabexUISprite m_uiSpriteProgressBar;

        /// <summary>
        /// Optional second bar that RefreshProgress keeps in step with the sprite fill. When it is
        /// not assigned, it is skipped.
        /// </summary>
        [SerializeField]
        [Tooltip("progressBar")]
        private UIProgressBar m_uiProgressBar;

        /// <summary>
        /// Parent used when the success effect prefab is loaded in SetSuccessEffect, before the
        /// effect is moved under the top 2D camera.
        /// </summary>
        [SerializeField]
        [Header("成功特效挂点")]
        private Transform m_traLastMountModelGua;

        /// <summary>
        /// Advance view. SetCurOrderTypeInfo shows it and Upgrade mode hides it. It receives the
        /// selected advance data for its info, bar values, materials and costs.
        /// </summary>
        [SerializeField]
        [Tooltip("升阶界面")]
        private Ui16WordOrdersPanel m_traMountOrdersPanel;

        /// <summary>
        /// Star view, shown in Upgrade mode and hidden by SetCurOrderTypeInfo when switching to the
        /// advance view.
        /// </summary>
        [SerializeField]
        [Tooltip("升星界面")]
        private Transform m_traMountUpgratePanel;

        /// <summary>
        /// Single-upgrade button. It is hidden while a one-key run is active in Upgrade mode and
        /// restored by OnClickCancelAutoUpgrateBtn.
        /// </summary>
        [SerializeField]
        [Tooltip("强化button")]
        private UIButton m_ButtonMountUpgrate;

        /// <summary>
        /// Starts the one-key loop. In Upgrade mode it swaps visibility with the cancel button
        /// while the loop runs.
        /// </summary>
        [SerializeField]
        [Tooltip("一键强化button")]
        private UIButton m_uiButtonMountAutoUpgrade;

        /// <summary>
        /// Stops the one-key loop. Init hides it so each opening starts with one-key off.
        /// </summary>
        [SerializeField]
        [Tooltip("取消一键强化")]
        private UIButton m_uiButtonCancelAutoUpgrade;

        /// <summary>
        /// Shares OnClickUpgrateBtn with the upgrade button, so the same debounce, full-level check
        /// and cost handling apply when advancing.
        /// </summary>
        [SerializeField]
        [Tooltip("进阶button")]
        private UIButton m_uiButtonMountOrder;

        /// <summary>
        /// Parent for the 10 star panels built by SetupStarUI. Reposition lays them out once they
        /// are all added.
        /// </summary>
        [SerializeField]
        [Tooltip("star挂点table")]
        private UITable m_uiTableStar;

        /// <summary>
        /// Shows star-level properties and materials. After each Upgrade result it is fed the new
        /// StarLevelData, and material changes call RefreshMountMaterial.
        /// </summary>
        [SerializeField]
        [Tooltip("升星属性panel")]
        private Ui16WordProertyListPanel m_uiMountProertyListPanel;

        /// <summary>
        /// Power label. It also serves as the timer key for the count-up animation in
        /// RefreshGsValue, so Release stops that animation through the same object.
        /// </summary>
        [SerializeField]
        [Tooltip("战力")]
        private UILabel m_uiLabelGFsValue;

        /// <summary>
        /// Progress bar group, shown in Upgrade mode and hidden in the advance view.
        /// </summary>
        [SerializeField]
        [Tooltip("进度条root")]
        private Transform m_traProgressRoot;

        /// <summary>
        /// Auto-buy toggle. Init puts it in group 6 with optionCanBeNone set. Ticking it opens a
        /// confirmation rather than enabling auto-buy directly.
        /// </summary>
        [SerializeField]
        [Tooltip("勾选自动出售toggle")]
        private UIToggle m_uiToggleAutoSelected;

        /// <summary>
        /// Displays the auto-buy cost wrapped in colour markup by GetCostMoney.
        /// </summary>
        [SerializeField]
        [Tooltip("古玉price")]
        private UILabel m_uiLabelJade;

        /// <summary>
        /// Currency icon next to the cost. GetCostMoney switches it according to the coin type that
        /// would be spent.
        /// </summary>
        [SerializeField]
        [Tooltip("古玉icon")]
        private RenlabexUISprite m_uiSpriteJade;

        /// <summary>
        /// Cost row. It is hidden at Init and, through GetCostMoney, shown only while auto-buy is
        /// selected.
        /// </summary>
        [SerializeField]
        [Tooltip("消耗古玉root")]
        private Transform m_traJadeRoot;

        /// <summary>
        /// Entry icon, set from FengshuiBaseData.picIcon in SetInit.
        /// </summary>
        [SerializeField]
        [Tooltip("坐骑icon")]
        private RenlabexUISprite m_uiSpriteIcon;

        /// <summary>
        /// Opens the property window through the logic's OpenProp.
        /// </summary>
        [SerializeField]
        [Header("属性按钮")]
        private UIButton m_uiBtnPropList;

        /// <summary>
        /// Holder for the success effect. It is hidden on Init and at the start of every result,
        /// and turned on with LoadUiEffect when a result qualifies.
        /// </summary>
        [SerializeField]
        [Tooltip("强化成功特效")]
        private Transform m_traUpgrateSuccess;

        /// <summary>
        /// Holder for the fail effect. It plays when an advance result changes AdvanceValue without
        /// finishing the advance.
        /// </summary>
        [SerializeField]
        [Tooltip("强化失败特效")]
        private Transform m_traUpgrateFail;

        /// <summary>
        /// Parent for the crit tips panel created in OnShowUpgtateCritEffect. If it is not
        /// assigned, crit events show nothing.
        /// </summary>
        [SerializeField]
        [Tooltip("强化暴击特效")]
        private Transform m_traUpgrateCrit;

        /// <summary>
        /// Full-row effect holder. SetMaxStar switches it on, and a 1 s timer switches it off
        /// again.
        /// </summary>
        [SerializeField]
        [Tooltip("升星成功特效")]
        private Transform m_traAddLevelEffect;

        /// <summary>
        /// Name label above the holes. SetHoles makes it visible and SetCurOrderTypeInfo hides it
        /// in the advance view.
        /// </summary>
        [SerializeField]
        [Header("风水章节名字")]
        private UILabel m_traMountName;

        /// <summary>
        /// Set from picIcon.iId in SetInit.
        /// </summary>
        [SerializeField]
        [Header("组件图片")]
        private UISprite m_traEngineIcon;

        /// <summary>
        /// Filled with FengshuiBaseData.Name.Txt at the end of SetHoles.
        /// </summary>
        [SerializeField]
        [Header("眼位名字")]
        private UILabel m_traEngineName;

        /// <summary>
        /// Anchors for hole panels, indexed by slot_type minus 1. There must be an entry for every
        /// slot type that appears in the data.
        /// </summary>
        [SerializeField]
        [Header("左侧眼位")]
        private Transform[] holes;

        /// <summary>
        /// Scrolling chapter list with one cell per entry in the C16WordFengshuiBaseData table. Its
        /// cells come from SetUpObj.
        /// </summary>
        [SerializeField]
        [Header("底下无线列表")]
        private RENLABEXListControl chapterControl;

        /// <summary>
        /// Restarted by toggling its active state when a result changes the chapter.
        /// </summary>
        [SerializeField]
        [Header("升阶成功特效")]
        private UiEffectLoadPanel advanceEffect;

        /// <summary>
        /// Given the current chapter's centerEffect id in SetChapter.
        /// </summary>
        [SerializeField]
        [Header("中间眼位章节特效")]
        private UiEffectLoadPanel centerChapterEffect;

        /// <summary>
        /// Filled with PropDesc text in SetInit.
        /// </summary>
        [SerializeField]
        [Header("特殊属性描述")]
        private UILabel propDesc;

        /// <summary>
        /// Typed copy of base.UiLogic. Init sets it and Release clears it at the very end.
        /// Logic16Word and every panel creation go through it.
        /// </summary>
        private Ui16WordUpgradeLogic m_iUiLogic;

        /// <summary>
        /// Crit tips panel currently shown, or null. RemoveRefitEffect runs before each new one is
        /// created, so at most one is tracked.
        /// </summary>
        private Ui16WordRefitEffectPanel m_uiMountRefitEffectPanel;

        /// <summary>
        /// Hole panels in slot order. SetLine joins neighbours by index and RefreshNewOpen updates
        /// their effects and selection.
        /// </summary>
        private List<Ui16WordHoleItemPanel> holesPanel;

        /// <summary>
        /// Tick count, in milliseconds, of the last request actually sent. Init resets it to 0, and
        /// only the sending paths update it.
        /// </summary>
        private int m_nLastTickCount;

        /// <summary>
        /// Debounce window in seconds. It is 0.3 normally, SetMaxStar raises it to 1, and the next
        /// result that keeps the same chapter sets it back.
        /// </summary>
        private float m_floCDTime = 0.3f;

        /// <summary>
        /// Flags passed by ref to LoadUiEffect and RemoveUiEffect for the fail and success effects.
        /// Release hands the same fields back.
        /// </summary>
        private bool m_bMountUpgrateFailKey;

        private bool m_bMountUpgrateSuccessKey;

        /// <summary>
        /// Star panels of the current row in display order. AddLevelStar and SetMaxStar read their
        /// bIsLight, and RemoveStarPanel clears them.
        /// </summary>
        private List<Ui16WordUpgrateStarPanel> m_ltMountUpgrateStarPanel = new List<Ui16WordUpgrateStarPanel>();

        /// <summary>
        /// Removes the crit panel 2 s after it appears.
        /// </summary>
        private TimeCallBack.Timer m_uiRefitTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Fills the crit label 0.2 s after the panel appears.
        /// </summary>
        private TimeCallBack.Timer m_uiRefitDelayTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Hides the full-row effect 1 s after SetMaxStar shows it.
        /// </summary>
        private TimeCallBack.Timer m_uiMaxStart = new TimeCallBack.Timer();

        /// <summary>
        /// One-key flag on the window side, kept together with Logic16Word.SetOneKey. While it is
        /// set, crit panels are not shown, and shortage or declined-prompt paths cancel the loop.
        /// </summary>
        private bool m_bOneKeyReq;

        /// <summary>
        /// Repeating 0.2 s timer that presses upgrade during one-key.
        /// </summary>
        private TimeCallBack.Timer m_uiOneKey = new TimeCallBack.Timer();

        /// <summary>
        /// Delays the switch to the order view by 1 s after a finished advance.
        /// </summary>
        private TimeCallBack.Timer m_uiOrderTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Last success effect created by SetSuccessEffect. OnRefreshResult removes it before
        /// deciding on new effects.
        /// </summary>
        private GameObject m_objEffect;

        /// <summary>
        /// Red-point components cached by MountOrderRedPoint and MountUpgrateRedPoint.
        /// </summary>
        private UiCommonRedPointPanel m_aMountOrderRedPoint;

        private UiCommonRedPointPanel m_aMountUpgrateRedPoint;

        /// <summary>
        /// Shortcut to the 16Word logic through m_iUiLogic, so it needs Init to have run with a
        /// Ui16WordUpgradeLogic attached.
        /// </summary>
        private CLogic16Word Logic16Word {
            get { return this.m_iUiLogic.MoudlePlay.Logic16Word; }
        }

        /// <summary>
        /// Releases the effects and child panels, then removes exactly the handlers added in Init,
        /// so a reopened window does not receive duplicate events.
        /// </summary>
        public override void Release() {
            // Effects and child panels go first, while m_iUiLogic is still set, because removing
            // the crit panel and the success effect goes through it.
            if (advanceEffect != null) {
                advanceEffect.Release();
            }

            if (centerChapterEffect != null) {
                centerChapterEffect.Release();
            }

            // ClearPanelList takes the list by ref, so it may replace the field. SetHoles
            // recreates the list when it is null.
            ToolsForUI.ClearPanelList(ref this.holesPanel, base.UiLogic);
            this.RemoveStarPanel();
            this.RemoveRefitEffect(null);
            this.DestoryUpgrateEffect();
            if (this.chapterControl != null) {
                this.chapterControl.Release(base.UiLogic);
            }

            // The full-row effect's loader is released and its holder hidden, so a reopened window
            // does not start with it visible.
            if (this.m_traAddLevelEffect != null) {
                UiEffectLoadPanel component = this.m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                if (component != null) {
                    component.Release();
                }

                this.m_traAddLevelEffect.gameObject.SetActive(false);
            }

            // Unloads the fail and success effects with the same ids and flag fields that
            // OnRefreshResult uses to load them.
            if (m_traUpgrateFail != null) {
                RemoveUiEffect(91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
            }

            if (m_traUpgrateSuccess != null) {
                RemoveUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
            }

            // Each removal must name the same target and method as the matching subscription in
            // Init. Otherwise the handler stays attached and keeps calling into this window.
            if (this.m_iUiLogic != null) {
                this.Logic16Word.EventOnShowCrit -= new Action<int>(this.OnShowUpgtateCritEffect);
                this.m_iUiLogic.MoudlePlay.RoleInfo.OnTypeGSChanged -=
                    new Action<CRoleInfo.EGSType, int, int>(this.RefreshMountGsValue);
                CLogicItem logicItem = this.m_iUiLogic.MoudlePlay.ItemLogic;
                logicItem.EventUpdateMaterial = (CLogicItem.DelegateUpdateMaterial)Delegate.Remove(
                    logicItem.EventUpdateMaterial,
                    new CLogicItem.DelegateUpdateMaterial(this.UpdateMountMaterial));
                this.m_iUiLogic.EventRefreshSleectAutoState -=
                    new Ui16WordUpgradeLogic.DelagteRefreshSleectAutoState(this.UpdateAutoBuyState);
                this.m_iUiLogic.MoudlePlay.EventCoinNumChanged -= new Action<E_CoinType, int, int>(this.CoinNumChanged);
                CLogicItem logicItem2 = this.m_iUiLogic.MoudlePlay.ItemLogic;
                logicItem2.EventOnBagUpdate =
                    (CLogicItem.DelegateUpdateBag)Delegate.Remove(logicItem2.EventOnBagUpdate,
                        new CLogicItem.DelegateUpdateBag(this.OnBagUpdate));
                CLogic16Word logic16Word = this.Logic16Word;
                logic16Word.OnRefreshWindowNotify =
                    (CLogic16Word.DelegateRefreshWindow)Delegate.Remove(logic16Word.OnRefreshWindowNotify,
                        new CLogic16Word.DelegateRefreshWindow(this.OnRefreshResult));
            }

            // Turns one-key off and stops every timer, so no loop tick or delayed callback runs
            // after release.
            this.Logic16Word.SetOneKey(false);
            this.m_bOneKeyReq = false;
            TimeCallBack.StopAllSelf(this.m_uiLabelGFsValue);
            TimeCallBack.StopAllSelf(this.m_uiRefitTimer);
            TimeCallBack.StopAllSelf(this.m_uiOrderTimer);
            TimeCallBack.StopAllSelf(this.m_uiRefitDelayTimer);
            TimeCallBack.StopAllSelf(this.m_uiOneKey);
            // Clearing onClick drops the handlers that Init put on the listeners, so a later click
            // on a pooled button does not reach this instance.
            if (this.m_ButtonMountUpgrate != null) {
                UIEventListener.Get(this.m_ButtonMountUpgrate.gameObject).onClick = null;
            }

            if (this.m_uiButtonMountOrder != null) {
                UIEventListener.Get(this.m_uiButtonMountOrder.gameObject).onClick = null;
            }

            if (this.m_uiButtonMountAutoUpgrade != null) {
                UIEventListener.Get(this.m_uiButtonMountAutoUpgrade.gameObject).onClick = null;
            }

            if (this.m_uiButtonCancelAutoUpgrade != null) {
                UIEventListener.Get(this.m_uiButtonCancelAutoUpgrade.gameObject).onClick = null;
            }

            if (this.m_uiMountProertyListPanel != null) {
                this.m_uiMountProertyListPanel.Release();
            }

            if (this.m_traMountOrdersPanel != null) {
                this.m_traMountOrdersPanel.Release();
            }

            // Cleared last, because every step above still reaches the logic through it.
            this.m_iUiLogic = null;
            base.Release();
        }

        /// <summary>
        /// Subscribes to the logic events, binds the buttons and starts with one-key off. The
        /// upgrade and order buttons share OnClickUpgrateBtn.
        /// </summary>
        public override void Init() {
            // The cast expects this designer to be paired with a Ui16WordUpgradeLogic. A null
            // UiLogic leaves m_iUiLogic null and skips all subscriptions.
            if (base.UiLogic != null) {
                this.m_iUiLogic = (Ui16WordUpgradeLogic)base.UiLogic;
            }

            if (this.m_iUiLogic != null) {
                // Subscribes seven handlers: crit display, auto-buy state, HP8 power, material
                // updates, coin changes, bag updates and server results. Release removes each of
                // them.
                this.Logic16Word.EventOnShowCrit += new Action<int>(this.OnShowUpgtateCritEffect);
                Ui16WordUpgradeLogic iUiLogic = this.m_iUiLogic;
                iUiLogic.EventRefreshSleectAutoState =
                    (Ui16WordUpgradeLogic.DelagteRefreshSleectAutoState)Delegate.Combine(
                        iUiLogic.EventRefreshSleectAutoState,
                        new Ui16WordUpgradeLogic.DelagteRefreshSleectAutoState(this.UpdateAutoBuyState));
                this.m_iUiLogic.MoudlePlay.RoleInfo.OnTypeGSChanged +=
                    new Action<CRoleInfo.EGSType, int, int>(this.RefreshMountGsValue);
                CLogicItem logicItem = this.m_iUiLogic.MoudlePlay.ItemLogic;
                logicItem.EventUpdateMaterial =
                    (CLogicItem.DelegateUpdateMaterial)Delegate.Combine(logicItem.EventUpdateMaterial,
                        new CLogicItem.DelegateUpdateMaterial(this.UpdateMountMaterial));
                this.m_iUiLogic.MoudlePlay.EventCoinNumChanged += new Action<E_CoinType, int, int>(this.CoinNumChanged);
                CLogicItem logicItem2 = this.m_iUiLogic.MoudlePlay.ItemLogic;
                logicItem2.EventOnBagUpdate =
                    (CLogicItem.DelegateUpdateBag)Delegate.Combine(logicItem2.EventOnBagUpdate,
                        new CLogicItem.DelegateUpdateBag(this.OnBagUpdate));
                CLogic16Word logic16Word = this.Logic16Word;
                logic16Word.OnRefreshWindowNotify =
                    (CLogic16Word.DelegateRefreshWindow)Delegate.Combine(logic16Word.OnRefreshWindowNotify,
                        new CLogic16Word.DelegateRefreshWindow(this.OnRefreshResult));
            }

            // Result effects start hidden, and OnRefreshResult turns them on per result.
            if (this.m_traUpgrateSuccess != null) {
                this.m_traUpgrateSuccess.gameObject.SetActive(false);
            }

            if (this.m_traUpgrateFail != null) {
                this.m_traUpgrateFail.gameObject.SetActive(false);
            }

            if (this.m_ButtonMountUpgrate != null) {
                UIEventListener.Get(this.m_ButtonMountUpgrate.gameObject).onClick =
                    new UIEventListener.VoidDelegate(this.OnClickUpgrateBtn);
            }

            ToolsForUI.AddClickEvent(this.m_uiButtonMountAutoUpgrade,
                this.OnClickAutoUpgrateBtn);
            ToolsForUI.AddClickEvent(this.m_uiButtonCancelAutoUpgrade,
                this.OnClickCancelAutoUpgrateBtn);
            if (this.m_uiButtonMountOrder != null) {
                UIEventListener.Get(this.m_uiButtonMountOrder.gameObject).onClick =
                    new UIEventListener.VoidDelegate(this.OnClickUpgrateBtn);
            }

            // Shows the current HP8 power without animation. Later changes arrive through
            // RefreshMountGsValue and count up.
            if (this.m_uiLabelGFsValue != null) {
                this.m_uiLabelGFsValue.text =
                    this.m_iUiLogic.MoudlePlay.RoleInfo.GetSelfFightByType(CRoleInfo.EGSType.HP8).ToString();
            }

            // Resetting the timestamp keeps an earlier session's last request from delaying the
            // first press.
            this.m_nLastTickCount = 0;
            if (this.m_uiToggleAutoSelected != null) {
                // optionCanBeNone lets the grouped toggle be unticked.
                this.m_uiToggleAutoSelected.optionCanBeNone = true;
                // Starts from the auto-buy choice stored in the logic, so the toggle matches it
                // each time the window opens.
                this.m_uiToggleAutoSelected.Set(this.Logic16Word.IsSelectAutoBuy);
                this.m_uiToggleAutoSelected.group = 6;
                UIEventListener.Get(this.m_uiToggleAutoSelected.gameObject).onClick =
                    new UIEventListener.VoidDelegate(this.OnClickAutoSelected);
            }

            if (this.m_traJadeRoot != null) {
                this.m_traJadeRoot.gameObject.SetActive(false);
            }

            if (this.m_uiBtnPropList != null) {
                UIEventListener.Get(this.m_uiBtnPropList.gameObject).onClick =
                    new UIEventListener.VoidDelegate(this.OnOpenMountProp);
            }

            // Child panels share this window's logic object, so they create and remove panels
            // through the same owner.
            if (this.m_uiMountProertyListPanel != null) {
                this.m_uiMountProertyListPanel.UiLogic = base.UiLogic;
                this.m_uiMountProertyListPanel.InitLogic();
            }

            if (this.m_traAddLevelEffect != null) {
                this.m_traAddLevelEffect.gameObject.SetActive(false);
            }

            if (this.m_traMountOrdersPanel != null) {
                this.m_traMountOrdersPanel.UiLogic = base.UiLogic;
                this.m_traMountOrdersPanel.Init();
            }

            // One-key starts off, with the auto button visible and the cancel button hidden.
            CommonDesigner.SetObjectVisable(this.m_uiButtonMountAutoUpgrade, true);
            CommonDesigner.SetObjectVisable(this.m_uiButtonCancelAutoUpgrade, false);
            base.Init();
        }

        /// <summary>
        /// Bag and coin changes refresh the displayed auto-buy cost only while auto-buy is
        /// selected.
        /// </summary>
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType) {
            // The cost depends on current item counts, so any bag change recomputes it and its
            // colour.
            if (this.Logic16Word.IsSelectAutoBuy) {
                this.GetCostMoney(true);
            }
        }

        /// <summary>
        /// A coin change can decide whether the cost is enough, so the cost colour is recomputed.
        /// </summary>
        private void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue) {
            if (this.Logic16Word.IsSelectAutoBuy) {
                this.GetCostMoney(true);
            }
        }

        /// <summary>
        /// nTime is passed on to the crit panel's SetRefitEffect.
        /// </summary>
        private void OnShowUpgtateCritEffect(int nTime) {
            if (this.m_traUpgrateCrit != null) {
                // A new crit replaces any earlier crit panel. During one-key the panel is not
                // shown at all, so rapid ticks do not stack popups.
                this.RemoveRefitEffect(null);
                if (this.m_bOneKeyReq) {
                    return;
                }

                Ui16WordRefitEffectPanel panel = null;
                GameObject gameObject = this.m_iUiLogic
                    .AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenCrit_tips.prefab",
                        this.m_traUpgrateCrit);
                if (gameObject != null) {
                    panel = gameObject.GetComponent<Ui16WordRefitEffectPanel>();
                    if (panel != null) {
                        panel.Init();
                        panel.SetRefitEffect(nTime);
                        TimeCallBack.StopAllSelf(this.m_uiRefitDelayTimer);
                        // The label is filled 0.2 s after the panel is created, and the whole
                        // panel is removed after 2 s by m_uiRefitTimer.
                        TimeCallBack.DelegateNormalCallBack delegateNormal =
                            delegate(object obj) { this.m_uiMountRefitEffectPanel.SetRefitLabel(); };
                        TimeCallBack.BeginForNormalCallBack(this.m_uiRefitDelayTimer, 0.2f, delegateNormal,
                            TimeCallBack.E_Style.E_Style_Once);
                        // Stored after the timers start. The 0.2 s callback reads this field when
                        // it fires, so it fills whichever panel is current at that moment.
                        this.m_uiMountRefitEffectPanel = panel;
                    }

                    TimeCallBack.StopAllSelf(this.m_uiRefitTimer);
                    TimeCallBack.BeginForNormalCallBack(this.m_uiRefitTimer, 2f, this.RemoveRefitEffect,
                        TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }

        /// <summary>
        /// Stops both crit timers before releasing the panel, so no pending callback touches a
        /// removed panel.
        /// </summary>
        private void RemoveRefitEffect(object iTarget) {
            TimeCallBack.StopAllSelf(this.m_uiRefitTimer);
            TimeCallBack.StopAllSelf(this.m_uiRefitDelayTimer);
            // The object parameter lets this method serve directly as a timer callback. Release
            // runs before the logic removes the object, and the field is nulled so the next crit
            // starts fresh.
            if (this.m_uiMountRefitEffectPanel != null) {
                this.m_uiMountRefitEffectPanel.Release();
                this.m_iUiLogic.RemovePanel(this.m_uiMountRefitEffectPanel.gameObject);
                this.m_uiMountRefitEffectPanel = null;
            }
        }

        private void RefreshMountGsValue(CRoleInfo.EGSType type, int nOld, int nNowGsValue) {
            // Only the HP8 power type is shown in this window.
            if (type == CRoleInfo.EGSType.HP8) {
                this.RefreshGsValue(nOld, nNowGsValue);
            }
        }

        /// <summary>
        /// Public, so it can animate between any two values. The closure captures both values, so a
        /// later call replaces the running animation instead of changing its target.
        /// </summary>
        public void RefreshGsValue(int nOldValue, int nNowGsValue) {
            TimeCallBack.StopAllSelf(this.m_uiLabelGFsValue);
            // Animates the power label over 1 s. With old 1000, new 1200 and factor 0.5 it shows
            // 1100. Stopping first keeps overlapping changes from fighting over the label.
            TimeCallBack.DelegateFactorCallBack delegateFactor = delegate(object obj, float fFactor) {
                if (this.m_uiLabelGFsValue != null) {
                    this.m_uiLabelGFsValue.text =
                        ((int)Mathf.Lerp((float)nOldValue, (float)nNowGsValue, fFactor)).ToString();
                }
            };
            TimeCallBack.BeginForFactorCallBack(this.m_uiLabelGFsValue, 1f, delegateFactor, null);
        }

        private void OnClickAutoUpgrateBtn(GameObject go) {
            // Refuses at full level with a notice before any one-key state is touched.
            if (this.Logic16Word.IsFullLevel()) {
                this.m_iUiLogic.MoudlePlay.ShowNotice(90175676, 0);
                return;
            }

            // Both flags are set before the affordability check, and each fallback branch below
            // turns both off again.
            this.Logic16Word.SetOneKey(true);
            this.m_bOneKeyReq = true;
            // If the player cannot afford the whole row but can afford one step, one-key is
            // switched off and the flow continues as a single upgrade. If not even one step is
            // affordable, one-key is cancelled and a notice is shown.
            if (!this.CheckCanOneKey()) {
                if (this.Logic16Word.CheckCanUpgrate()) {
                    this.m_bOneKeyReq = false;
                    this.Logic16Word.SetOneKey(false);
                }
                else {
                    this.OnClickCancelAutoUpgrateBtn(null);
                    this.m_iUiLogic.MoudlePlay.ShowNotice(90176483, 0);
                    return;
                }
            }

            // Button swapping applies only in Upgrade mode. Advance mode keeps its own buttons.
            E16WordOPType eop = this.Logic16Word.Cur16WordFengshuiInfo.OpType;
            if (eop == E16WordOPType.Upgrade) {
                CommonDesigner.SetObjectVisable(this.m_uiButtonMountAutoUpgrade, false);
                CommonDesigner.SetObjectVisable(this.m_uiButtonCancelAutoUpgrade, true);
                CommonDesigner.SetObjectVisable(this.m_ButtonMountUpgrate, false);
            }

            // Repeating timer that presses the upgrade button every 0.2 s. The 0.3 s debounce in
            // OnClickUpgrateBtn drops ticks that arrive too early. The timer runs until
            // OnClickCancelAutoUpgrateBtn stops m_uiOneKey.
            TimeCallBack.BeginForNormalCallBack(this.m_uiOneKey, 0.2f, this.StartOneKeyReq,
                TimeCallBack.E_Style.E_Style_Repeat);
        }

        /// <summary>
        /// Called from many paths: the cancel button, shortages, declined prompts, a switch to
        /// Advance and SetDefaultUI. Repeated calls have the same effect: flags off, buttons
        /// restored in Upgrade mode, timer stopped.
        /// </summary>
        private void OnClickCancelAutoUpgrateBtn(GameObject go) {
            this.Logic16Word.SetOneKey(false);
            this.m_bOneKeyReq = false;
            // In Advance mode the star-view buttons are left as they are, because the star view is
            // hidden there.
            E16WordOPType eop = this.Logic16Word.Cur16WordFengshuiInfo.OpType;
            if (eop == E16WordOPType.Upgrade) {
                CommonDesigner.SetObjectVisable(this.m_uiButtonMountAutoUpgrade, true);
                CommonDesigner.SetObjectVisable(this.m_uiButtonCancelAutoUpgrade, false);
                CommonDesigner.SetObjectVisable(this.m_ButtonMountUpgrate, true);
            }

            TimeCallBack.StopAllSelf(this.m_uiOneKey);
        }

        /// <summary>
        /// Timer callback adapter. The null argument matches how the button path ignores the
        /// clicked object.
        /// </summary>
        private void StartOneKeyReq(object iTarget) {
            this.OnClickUpgrateBtn(null);
        }

        /// <summary>
        /// Returns true only in Upgrade mode with StarLevelData present and every listed cost
        /// covering all remaining attempts. Advance mode or missing star data return false.
        /// </summary>
        private bool CheckCanOneKey() {
            E16WordOPType eop = this.Logic16Word.Cur16WordFengshuiInfo.OpType;
            if (eop == E16WordOPType.Upgrade) {
                int exp = this.Logic16Word.Cur16WordFengshuiInfo.StarExp;
                C16WordStarLevelData starData = this.m_iUiLogic.MoudlePlay.Logic16Word.Cur16WordFengshuiInfo
                    .StarLevelData;
                if (starData != null) {
                    // Attempts still needed is a ceiling division of the missing exp by the exp
                    // gained per attempt. For example, need_exp 100, StarExp 30 and get_exp 20
                    // give 70 missing, which is 3 remainder 10, so 4 attempts.
                    int need_exp = starData.need_exp - exp;
                    int num = 0;
                    if (need_exp % starData.get_exp == 0) {
                        num = need_exp / starData.get_exp;
                    }
                    else {
                        num = need_exp / starData.get_exp + 1;
                    }

                    // A null cost array counts as no requirement of that kind.
                    bool isEnough = true;
                    if (starData.arrLevelMoneyCost != null) {
                        for (int i = 0; i < starData.arrLevelMoneyCost.Length; i++) {
                            int curCount = this.m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(
                                starData.arrLevelMoneyCost[i].nItemId, true);
                            // Each cost counts as enough only if the bag covers all the remaining
                            // attempts, not just one.
                            if (curCount < starData.arrLevelMoneyCost[i].nMoneyNum * num) {
                                isEnough = false;
                                break;
                            }
                        }
                    }

                    // Item costs are checked the same way and multiplied by the same attempt
                    // count. For example, nCount 2 with 4 attempts needs 8 in the bag.
                    if (starData.arrLevelup_cost != null) {
                        for (int i2 = 0; i2 < starData.arrLevelup_cost.Length; i2++) {
                            int curCount2 = this.m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(
                                starData.arrLevelup_cost[i2].nItemId, true);
                            if (curCount2 < starData.arrLevelup_cost[i2].nCount * num) {
                                isEnough = false;
                                break;
                            }
                        }
                    }

                    if (isEnough) {
                        return true;
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Shared by the upgrade button, the order button and the one-key tick. The checks run in
        /// order: debounce, full level, affordability, then either the auto-buy spend or shortage
        /// handling.
        /// </summary>
        private void OnClickUpgrateBtn(GameObject go) {
            int currentTCount = CTools.TickCount();
            // Debounce based on CTools.TickCount in milliseconds. With m_floCDTime at 0.3, a press
            // 250 ms after the last accepted request gives 0.25 < 0.3 and is ignored. Repeated
            // one-key ticks are throttled the same way.
            if ((currentTCount - this.m_nLastTickCount) / 1000f < this.m_floCDTime) {
                return;
            }

            if (this.Logic16Word.IsFullLevel()) {
                this.m_iUiLogic.MoudlePlay.ShowNotice(90092164, 0);
                return;
            }

            // The timestamp is set only when a request is sent, so a refused press does not delay
            // the next one.
            bool bCanReq = this.Logic16Word.CheckCanUpgrate();
            if (bCanReq) {
                this.m_nLastTickCount = CTools.TickCount();
                this.Logic16Word.RequestUpgradeOrAdvance();
            }
            else if (this.Logic16Word.IsSelectAutoBuy) {
                E_CoinType eCoinType = E_CoinType.Gold;
                int nNeedValue = 0;
                bool bEnough = false;
                if (this.Logic16Word.Cur16WordFengshuiInfo.OpType != E16WordOPType.Advance) {
                    this.Logic16Word.GetCostMoneyValue(this.Logic16Word.Cur16WordFengshuiInfo.StarLevel,
                        out eCoinType, out nNeedValue,
                        out bEnough);
                }
                else {
                    C16WordAdvanceData data = this.Logic16Word.Cur16WordFengshuiInfo.AdvanceData;
                    // A positive grade on the current star level selects advance data from the
                    // table keyed by that grade. Otherwise the info's own AdvanceData is used. The
                    // same lookup is repeated wherever advance costs or bars are shown.
                    if (this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData.grade > 0) {
                        data = AData<C16WordAdvanceData>.Dict[this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData
                            .grade];
                    }

                    this.Logic16Word.GetCostMoneyValue_Advance(data.iId, out eCoinType, out nNeedValue, out bEnough);
                }

                // A new message box logic is created for each attempt. Both closures capture it,
                // so either button can close it.
                UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
                UiMessageBoxLogic.DelegateBtnCallBack delegateMessage = delegate() {
                    // If the currency is short, this opens exchange or recharge instead of
                    // requesting. A Guyu shortfall is converted to a Gold amount with
                    // guyutogold_ratio.
                    if (!bEnough) {
                        int num = nNeedValue;
                        if (eCoinType == E_CoinType.Jade) {
                            num = nNeedValue * GameConfigData.Get().guyutogold_ratio;
                        }

                        this.m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, num, false);
                    }
                    else {
                        // The debounce timestamp is updated only when a request is actually sent.
                        this.m_nLastTickCount = CTools.TickCount();
                        this.Logic16Word.RequestUpgradeOrAdvance();
                        m_aMessageBoxLogic.Close();
                        if (eCoinType == E_CoinType.Jade) {
                            this.Logic16Word.AutoBuyOnceTipKey = true;
                        }
                    }
                };
                // Spending Guyu asks for confirmation only until the first confirmed spend sets
                // AutoBuyOnceTipKey. Spending Gold never asks.
                if (eCoinType == E_CoinType.Jade && !this.Logic16Word.AutoBuyOnceTipKey) {
                    if (m_aMessageBoxLogic != null) {
                        // Declining the Guyu prompt also stops a running one-key loop, so it will
                        // not prompt again on the next tick.
                        UiMessageBoxLogic.DelegateBtnCallBack delegateBtnCallBack = delegate() {
                            if (this.m_bOneKeyReq) {
                                this.OnClickCancelAutoUpgrateBtn(null);
                            }

                            m_aMessageBoxLogic.Close();
                        };
                        m_aMessageBoxLogic.HoldTop = true;
                        // The decline handler is passed first and the confirm handler second, so
                        // the right button runs the spend or exchange step.
                        m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90175677),
                            CTools.GetTextByStrID(90175678),
                            CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), delegateBtnCallBack,
                            delegateMessage, false, false);
                    }
                }
                else {
                    // Gold costs, and Guyu costs after the first confirmation, go straight to the
                    // spend or exchange step without a prompt.
                    delegateMessage();
                }
            }
            else {
                // Without auto-buy, the first cost that falls short ends the attempt with a
                // notice, and a running one-key loop is cancelled.
                switch (this.Logic16Word.Cur16WordFengshuiInfo.OpType) {
                    case E16WordOPType.Upgrade: {
                        C16WordStarLevelData starData = this.m_iUiLogic.MoudlePlay.Logic16Word.Cur16WordFengshuiInfo
                            .StarLevelData;
                        if (starData != null) {
                            // Money costs are checked before item costs, and the method returns at
                            // the first shortfall, so only one notice appears.
                            if (starData.arrLevelMoneyCost != null) {
                                for (int i = 0; i < starData.arrLevelMoneyCost.Length; i++) {
                                    int curCount = this.m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(
                                        starData.arrLevelMoneyCost[i].nItemId, true);
                                    if (curCount < starData.arrLevelMoneyCost[i].nMoneyNum) {
                                        // During one-key the loop is cancelled rather than opening
                                        // a window on every tick. Outside one-key, a shortfall of
                                        // that one item id opens the Jade exchange for the
                                        // single-step amount.
                                        if (this.m_bOneKeyReq) {
                                            this.OnClickCancelAutoUpgrateBtn(null);
                                        }
                                        else if (starData.arrLevelMoneyCost[i].nItemId == 50000001) {
                                            this.m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade,
                                                starData.arrLevelMoneyCost[i].nMoneyNum, false);
                                        }

                                        this.m_iUiLogic.MoudlePlay.ShowNotice(90090148, 0);
                                        return;
                                    }
                                }
                            }

                            // Item costs skip null entries. As with money, a shortfall cancels a
                            // running one-key loop, shows the notice and returns.
                            if (starData.arrLevelup_cost != null && starData.arrLevelup_cost.Length > 0) {
                                for (int j = 0; j < starData.arrLevelup_cost.Length; j++) {
                                    if (starData.arrLevelup_cost[j] != null) {
                                        int curCount2 = this.m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(
                                            starData.arrLevelup_cost[j].nItemId, true);
                                        if (curCount2 < starData.arrLevelup_cost[j].nCount) {
                                            if (this.m_bOneKeyReq) {
                                                this.OnClickCancelAutoUpgrateBtn(null);
                                            }

                                            this.m_iUiLogic.MoudlePlay.ShowNotice(90090148, 0);
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                    // In Advance mode without auto-buy, CheckCanUpgrate has already failed, so
                    // only the notice is shown.
                    case E16WordOPType.Advance:
                        this.m_iUiLogic.MoudlePlay.ShowNotice(90090148, 0);
                        return;
                }
            }
        }

        private void OnClickAutoSelected(GameObject go) {
            if (this.m_uiToggleAutoSelected != null) {
                // Ticking the toggle opens a confirmation instead of enabling auto-buy directly.
                // Unticking disables it immediately and hides the cost.
                if (this.m_uiToggleAutoSelected.value) {
                    this.m_iUiLogic.OpenSureAutoBuy();
                }
                else {
                    this.Logic16Word.SetAutoUseMoney(false);
                    if (this.m_traJadeRoot != null) {
                        this.m_traJadeRoot.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Receives the logic's auto-buy state and mirrors it into the toggle and the cost row.
        /// </summary>
        private void UpdateAutoBuyState(bool bIsSelect) {
            if (this.m_uiToggleAutoSelected != null) {
                // Set changes the toggle from code. The onClick handler runs only on a user click,
                // so this does not reopen the confirmation.
                this.m_uiToggleAutoSelected.Set(bIsSelect);
            }

            // Any change to the toggle's state resets automatic money use. Enabling it goes
            // through OpenSureAutoBuy, which reports back here.
            this.Logic16Word.SetAutoUseMoney(false);
            this.GetCostMoney(bIsSelect);
        }

        /// <summary>
        /// Shows or hides the cost row and fills it. It needs both the label and the row; without
        /// them it does nothing, including the orders panel refresh.
        /// </summary>
        private void GetCostMoney(bool IsSelect) {
            if (this.m_uiLabelJade != null && this.m_traJadeRoot != null) {
                this.m_traJadeRoot.gameObject.SetActive(IsSelect);
                if (IsSelect) {
                    // curLevel stays 0 when there is no current info.
                    int curLevel = 0;
                    if (this.Logic16Word.Cur16WordFengshuiInfo != null) {
                        curLevel = this.Logic16Word.Cur16WordFengshuiInfo.StarLevel;
                    }

                    // When the materials already cover the step, nothing is spent, so the cost
                    // shows 0 in green.
                    if (this.Logic16Word.CheckCanUpgrate()) {
                        if (this.m_uiSpriteJade != null) {
                            this.SetIcon(this.m_uiSpriteJade,
                                AData<ItemBaseData>.Dict[50000002].icon);
                        }

                        // NGUI colour markup: a bracketed hex colour starts the colour and [-]
                        // ends it.
                        this.m_uiLabelJade.text = "[42fd7a]0[-]";
                    }
                    else {
                        E_CoinType eCoinType = E_CoinType.Gold;
                        int nNeedValue = 0;
                        bool bEnough = false;
                        if (this.Logic16Word.Cur16WordFengshuiInfo.OpType != E16WordOPType.Advance) {
                            this.Logic16Word.GetCostMoneyValue(curLevel, out eCoinType, out nNeedValue,
                                out bEnough);
                        }
                        else {
                            C16WordAdvanceData data = this.Logic16Word.Cur16WordFengshuiInfo.AdvanceData;
                            if (this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData.grade > 0) {
                                data =
                                    AData<C16WordAdvanceData>.Dict[this.Logic16Word.Cur16WordFengshuiInfo
                                        .StarLevelData.grade];
                            }

                            this.Logic16Word.GetCostMoneyValue_Advance(data.iId, out eCoinType, out nNeedValue,
                                out bEnough);
                        }

                        // The icon follows the currency that would actually be spent. Coin types
                        // other than these two leave the previous icon in place.
                        switch (eCoinType) {
                            case E_CoinType.Gold:
                                if (this.m_uiSpriteJade != null) {
                                    this.SetIcon(this.m_uiSpriteJade,
                                        AData<ItemBaseData>.Dict[50000002].icon);
                                }

                                break;
                            case E_CoinType.Jade:
                                if (this.m_uiSpriteJade != null) {
                                    this.SetIcon(this.m_uiSpriteJade, 91201283);
                                }

                                break;
                        }

                        // Green means the currency is enough. Red means it is short.
                        if (bEnough) {
                            this.m_uiLabelJade.text = "[42fd7a]" + nNeedValue + "[-]";
                        }
                        else {
                            this.m_uiLabelJade.text = "[fe4366]" + nNeedValue + "[-]";
                        }
                    }

                    // In Advance mode the orders panel shows its own cost as well.
                    if (this.Logic16Word.Cur16WordFengshuiInfo.OpType == E16WordOPType.Advance) {
                        this.m_traMountOrdersPanel.RefreshCost(IsSelect);
                    }
                }
            }
        }

        /// <summary>
        /// The list control's cell factory is set before SetDefaultUI, because SetChapter refreshes
        /// the list.
        /// </summary>
        public override void ShowFinished() {
            base.ShowFinished();
            if (this.chapterControl != null) {
                this.chapterControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.SetUpObj);
            }

            this.SetDefaultUI();
        }

        /// <summary>
        /// Does nothing until the current info exists. Always ends with one-key cancelled.
        /// </summary>
        private void SetDefaultUI() {
            // With no current info, the window stays as Init left it.
            if (this.Logic16Word.Cur16WordFengshuiInfo == null) {
                return;
            }

            E16WordOPType eop = this.Logic16Word.Cur16WordFengshuiInfo.OpType;
            // The order matters. SetInit builds holes and the mode view, SetMountExp refreshes
            // progress and cost, SetChapter rebuilds the list, and the cancel restores the buttons
            // for the new mode.
            this.SetInit(eop, false);
            this.SetMountExp();
            this.SetChapter();
            this.OnClickCancelAutoUpgrateBtn(null);
        }

        /// <summary>
        /// Material changes refresh whichever panel shows materials for the current mode. Other op
        /// types are ignored.
        /// </summary>
        private void UpdateMountMaterial(int nItemId) {
            if (this.m_uiMountProertyListPanel != null) {
                switch (this.Logic16Word.Cur16WordFengshuiInfo.OpType) {
                    case E16WordOPType.Upgrade:
                        this.m_uiMountProertyListPanel.RefreshMountMaterial(this.Logic16Word.Cur16WordFengshuiInfo
                            .StarLevelData);
                        return;
                    case E16WordOPType.Advance: {
                        C16WordAdvanceData data = this.Logic16Word.Cur16WordFengshuiInfo.AdvanceData;
                        if (this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData.grade > 0) {
                            data =
                                AData<C16WordAdvanceData>.Dict[this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData
                                    .grade];
                        }

                        if (data != null && this.m_traMountOrdersPanel != null) {
                            this.m_traMountOrdersPanel.RefreshMaterial(data);
                        }

                        return;
                    }
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Handles a server result. lastOp and the last-* values are compared with the current info
        /// to choose which effects to play.
        /// </summary>
        private void OnRefreshResult(E16WordOPType lastOp, int lastChapter, int lastAdvance, int lastAdvanceValue,
            int lastStar,
            int lastExp, bool bIsRefit) {
            // Both result effects are hidden first, so only the ones chosen below stay visible.
            if (this.m_traUpgrateSuccess != null) {
                this.m_traUpgrateSuccess.gameObject.SetActive(false);
            }

            if (this.m_traUpgrateFail != null) {
                this.m_traUpgrateFail.gameObject.SetActive(false);
            }

            // A chapter change rebuilds the whole window. Setting the advance effect inactive and
            // then active restarts its playback.
            if (lastChapter != this.Logic16Word.Cur16WordFengshuiInfo.ChaperId) {
                if (advanceEffect != null) {
                    advanceEffect.SetActive(false);
                    advanceEffect.SetActive(true);
                }

                SetDefaultUI();
                return;
            }

            // This restores the normal debounce. SetMaxStar raises it to 1 s while the full-row
            // effect plays.
            this.m_floCDTime = 0.3f;
            // eop is the op after the result, while lastOp is the op the request was sent in. The
            // branches below compare the two.
            E16WordOPType eop = this.Logic16Word.Cur16WordFengshuiInfo.OpType;
            this.DestoryUpgrateEffect();
            // Upgrade result: refresh properties, light stars, check for a full row, then decide
            // whether one-key continues.
            if (lastOp == E16WordOPType.Upgrade) {
                if (this.m_uiMountProertyListPanel != null) {
                    this.m_uiMountProertyListPanel.Setup(this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData);
                    // SetupAddPropety runs only when a star was gained, for example lastStar 22
                    // and StarLevel 23.
                    if (lastStar != this.Logic16Word.Cur16WordFengshuiInfo.StarLevel) {
                        this.m_uiMountProertyListPanel.SetupAddPropety(this.Logic16Word.Cur16WordFengshuiInfo
                            .StarLevelData);
                    }
                }

                // A refit (crit) result keeps its own effect panel, so the plain success effect
                // plays only for non-refit results.
                if (!bIsRefit) {
                    this.RemoveRefitEffect(null);
                    this.SetSuccessEffect();
                }

                if (this.Logic16Word.IsFullLevel()) {
                    // The star row holds 10 stars. StarLevel % 10 gives the lit count within the
                    // current row, for example 23 gives 3. At full level all 10 are lit.
                    this.AddLevelStar(10);
                }
                else {
                    this.AddLevelStar(this.Logic16Word.Cur16WordFengshuiInfo.StarLevel % 10);
                }

                // Runs after lighting, so a row completed by this result counts as full and the
                // longer debounce applies.
                this.SetMaxStar();
                // When the star level did not change (only exp was gained), the success effect
                // plays instead of star lighting.
                if (!bIsRefit && lastStar == this.Logic16Word.Cur16WordFengshuiInfo.StarLevel &&
                    this.m_traUpgrateSuccess != null) {
                    this.m_traUpgrateSuccess.gameObject.SetActive(true);
                    LoadUiEffect(91100947, m_traUpgrateSuccess.transform,
                        ref m_bMountUpgrateSuccessKey);
                }

                // The last star of a stage flips the op to Advance. The advance panel is shown and
                // one-key stops, because the loop only handles Upgrade.
                if (eop == E16WordOPType.Advance) {
                    this.SetInit(eop, false);
                    if (this.m_bOneKeyReq) {
                        this.OnClickCancelAutoUpgrateBtn(null);
                    }
                }

                // The remaining-row affordability check is repeated after every result, so the
                // loop stops as soon as the materials run out.
                if (!this.CheckCanOneKey()) {
                    E16WordOPType eop2 = this.Logic16Word.Cur16WordFengshuiInfo.OpType;
                    if (eop2 == E16WordOPType.Upgrade) {
                        if (this.Logic16Word.CheckCanUpgrate()) {
                            this.m_bOneKeyReq = false;
                            this.Logic16Word.SetOneKey(false);
                        }
                        else {
                            // Read before the cancel, because the cancel turns one-key off.
                            bool bWasOneKey = this.Logic16Word.IsOneKey;
                            this.OnClickCancelAutoUpgrateBtn(null);
                            // The notice is shown only if one-key was still on when the check
                            // failed.
                            if (bWasOneKey) {
                                this.m_iUiLogic.MoudlePlay.ShowNotice(90176483, 0);
                            }
                        }
                    }
                    else {
                        this.OnClickCancelAutoUpgrateBtn(null);
                    }
                }
                else {
                    // While the remaining row is still affordable, the success effect plays after
                    // each Upgrade result.
                    if (this.m_traUpgrateSuccess != null) {
                        this.m_traUpgrateSuccess.gameObject.SetActive(true);
                        LoadUiEffect(91100947, m_traUpgrateSuccess.transform,
                            ref m_bMountUpgrateSuccessKey);
                    }
                }
            }
            else if (lastOp == E16WordOPType.Advance) {
                // A finished advance that returns to Upgrade passes IsFinish = true, which plays
                // the newly opened hole effects instead of rebuilding the holes.
                if (eop == E16WordOPType.Upgrade) {
                    this.SetInit(eop, true);
                    this.SetChapter();
                    this.OnClickCancelAutoUpgrateBtn(null);
                }
                else if (lastAdvanceValue != this.Logic16Word.Cur16WordFengshuiInfo.AdvanceValue) {
                    if (this.m_traMountOrdersPanel != null) {
                        C16WordAdvanceData data = this.Logic16Word.Cur16WordFengshuiInfo.AdvanceData;
                        if (this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData.grade > 0) {
                            data =
                                AData<C16WordAdvanceData>.Dict[this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData
                                    .grade];
                        }

                        this.m_traMountOrdersPanel.RefreshTheBarValue(data);
                        this.m_traMountOrdersPanel.SetTheEffertShow();
                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90099205, data.bless_num ), 0, true, false);
                    }

                    if (this.m_traUpgrateFail != null) {
                        this.m_traUpgrateFail.gameObject.SetActive(true);
                        LoadUiEffect(91101169, m_traUpgrateFail.transform,
                            ref m_bMountUpgrateFailKey);
                    }
                }
            }

            // In Advance mode the progress bar is shown as full.
            this.RefreshProgress(eop == E16WordOPType.Advance);
        }

        /// <summary>
        /// Refreshes progress for the star view, which also refreshes the auto-buy cost.
        /// </summary>
        private void SetMountExp() {
            this.RefreshProgress(false);
        }

        private void SetSuccessEffect() {
            if (this.m_traLastMountModelGua != null) {
                GameObject gameObject = this.m_iUiLogic
                    .AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/Sixteenshengji_FX.prefab",
                        this.m_traLastMountModelGua.transform);
                Transform tra = gameObject.transform;
                // The effect is reparented to the top 2D camera and moved to its layer, so it
                // draws above this window at that camera's origin.
                tra.parent = BomberUiManager.Instance.Camera2DTop.transform;
                CEngineTools.ChangeLayer(tra, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
                tra.localPosition = Vector3.zero;
                tra.localScale = Vector3.one;
                tra.localRotation = Quaternion.identity;
                // Kept so DestoryUpgrateEffect can remove it before the next result's effects.
                this.m_objEffect = gameObject;
            }
        }

        /// <summary>
        /// The reference is not cleared here, so a later call may target an object that was already
        /// removed.
        /// </summary>
        private void DestoryUpgrateEffect() {
            if (this.m_objEffect != null) {
                this.m_iUiLogic.RemovePanel(this.m_objEffect.gameObject);
            }
        }

        /// <summary>
        /// With the default of 1, only the first star is considered.
        /// </summary>
        private void AddLevelStar(int nStarLevel = 1) {
            // Lights stars from index 0 up to nStarLevel - 1 and stops at the first index beyond
            // that. The light effect plays only for stars that were not lit yet.
            if (nStarLevel > 0 && this.m_ltMountUpgrateStarPanel != null && this.m_ltMountUpgrateStarPanel.Count > 0) {
                for (int i = 0; i < this.m_ltMountUpgrateStarPanel.Count; i++) {
                    if (i < nStarLevel) {
                        if (!this.m_ltMountUpgrateStarPanel[i].bIsLight) {
                            this.m_ltMountUpgrateStarPanel[i].SetupLight();
                            this.m_ltMountUpgrateStarPanel[i].SetStarLightEffect();
                        }
                    }
                    else {
                        return;
                    }
                }
            }
        }

        private void SetMaxStar() {
            // An empty star list also counts as full.
            bool isFulled = true;
            if (this.m_ltMountUpgrateStarPanel != null && this.m_ltMountUpgrateStarPanel.Count > 0) {
                for (int i = 0; i < this.m_ltMountUpgrateStarPanel.Count; i++) {
                    if (!this.m_ltMountUpgrateStarPanel[i].bIsLight) {
                        isFulled = false;
                        break;
                    }
                }
            }

            if (isFulled) {
                // A full row slows the debounce to 1 s while the level-up effect plays, then hides
                // the effect after 1 s.
                this.m_floCDTime = 1f;
                // The callback stops its own timer before hiding the effect.
                TimeCallBack.DelegateNormalCallBack delegateCallBack = delegate(object obj) {
                    TimeCallBack.StopAllSelf(this.m_uiMaxStart);
                    if (this.m_traAddLevelEffect != null) {
                        this.m_traAddLevelEffect.gameObject.SetActive(false);
                    }
                };
                if (this.m_traAddLevelEffect != null) {
                    UiEffectLoadPanel effect = this.m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                    if (effect != null) {
                        effect.SetActive(true);
                    }

                    this.m_traAddLevelEffect.gameObject.SetActive(true);
                }

                TimeCallBack.BeginForNormalCallBack(this.m_uiMaxStart, 1f, delegateCallBack,
                    TimeCallBack.E_Style.E_Style_Once);
            }
        }

        /// <summary>
        /// Builds one hole panel per entry in slot_type, each under the anchor for its type, then
        /// joins the holes with lines and sets the name.
        /// </summary>
        private void SetHoles() {
            if (this.m_traMountName != null) {
                this.m_traMountName.gameObject.SetActive(true);
            }

            // Existing hole panels are cleared before rebuilding, so repeated calls do not
            // duplicate holes.
            ToolsForUI.ClearPanelList(ref this.holesPanel, base.UiLogic);
            if (this.holesPanel == null) {
                this.holesPanel = new List<Ui16WordHoleItemPanel>();
            }

            if (this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData != null) {
                for (int i = 0; i < this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.slot_type.Length; i++) {
                    // slot_type is 1-based, while the holes array is 0-based. slot_type and
                    // slot_relation are read in parallel by index.
                    int nType = this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.slot_type[i] - 1;
                    int nChapterId = this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.slot_relation[i];
                    GameObject gameObject = base.UiLogic
                        .AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_HoleModel.prefab",
                            this.holes[nType].transform);
                    if (gameObject != null) {
                        Ui16WordHoleItemPanel component =
                            gameObject.GetComponent<Ui16WordHoleItemPanel>();
                        if (component != null) {
                            component.UiLogic = base.UiLogic;
                            component.Init();
                            // SetData receives the slot index i, not the slot type.
                            component.SetData(i);
                            this.holesPanel.Add(component);
                        }
                    }
                }
            }

            // Lines are drawn only after all holes exist, because each line targets the next
            // hole's transform.
            this.SetLine();
            this.SetLabelText(this.m_traEngineName, this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.Name.Txt);
        }

        /// <summary>
        /// Cell factory for chapterControl. It returns a cell for list index nIndex, filled from
        /// Get16WordBaseData.
        /// </summary>
        private GameObject SetUpObj(int nIndex) {
            GameObject gameObject = null;
            // Reuses pooled cells from the list control and creates a new prefab only when the
            // pool is empty.
            if (this.chapterControl != null && this.chapterControl.CellQueue.Count > 0) {
                gameObject = this.chapterControl.CellQueue.Dequeue();
            }

            if (gameObject == null) {
                gameObject = base.UiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_ComponentModel.prefab",
                    this.chapterControl.transform);
            }

            if (gameObject != null) {
                Ui16WordChapterPanel componentPanel = gameObject.GetComponent<Ui16WordChapterPanel>();
                // Init and SetData also run for reused cells, so a pooled cell shows the data for
                // its new index.
                componentPanel.UiLogic = base.UiLogic;
                componentPanel.Init();
                componentPanel.SetData(this.Logic16Word.Get16WordBaseData(nIndex));
            }

            return gameObject;
        }

        private void SetChapter() {
            if (this.chapterControl != null) {
                // Existing cells are released before the count is set, so a rebuild starts from an
                // empty list.
                this.chapterControl.Release(base.UiLogic);
                // One cell per chapter in the data table. orderIndex is 1-based, so 1 is
                // subtracted to scroll to the current chapter.
                this.chapterControl.RefreshCellCount(AData<C16WordFengshuiBaseData>.Dict.Count, true, true);
                this.chapterControl.GotoIndex(this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.orderIndex - 1);
            }

            if (centerChapterEffect != null) {
                centerChapterEffect.SetEffectIdAndParent(
                    this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.centerEffect.iId, null, true);
            }
        }

        /// <summary>
        /// IsFinish = false rebuilds the holes. IsFinish = true marks a just-finished advance and
        /// only refreshes which holes are open.
        /// </summary>
        private void SetInit(E16WordOPType type, bool IsFinish = false) {
            if (!IsFinish) {
                this.SetHoles();
            }
            else {
                this.RefreshNewOpen();
            }

            // Upgrade mode switches to the star view immediately.
            switch (type) {
                case E16WordOPType.Upgrade:
                    if (this.m_traMountOrdersPanel != null) {
                        this.m_traMountOrdersPanel.gameObject.SetActive(false);
                    }

                    if (this.m_traMountUpgratePanel != null) {
                        this.m_traMountUpgratePanel.gameObject.SetActive(true);
                    }

                    if (this.m_traProgressRoot != null) {
                        this.m_traProgressRoot.gameObject.SetActive(true);
                    }

                    this.SetStarInfo();
                    break;
                case E16WordOPType.Advance:
                    // Any pending delayed switch is stopped first, so only the latest call
                    // applies.
                    TimeCallBack.StopAllSelf(this.m_uiOrderTimer);
                    // After a finished advance, switching to the order view waits 1 s.
                    if (IsFinish) {
                        TimeCallBack.DelegateNormalCallBack delegateCallBack = delegate(object obj) {
                            TimeCallBack.StopAllSelf(this.m_uiOrderTimer);
                            this.SetCurOrderTypeInfo();
                        };
                        TimeCallBack.BeginForNormalCallBack(this.m_uiOrderTimer, 1f, delegateCallBack,
                            TimeCallBack.E_Style.E_Style_Once);
                    }
                    else {
                        this.SetCurOrderTypeInfo();
                    }

                    break;
            }

            // Names, icons and property text are refreshed after the view switch in both modes.
            if (this.m_uiLabelMountName != null) {
                this.m_uiLabelMountName.text =
                    CTools.GetTextByStrID(this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.Name.iId );
            }

            if (this.m_traMountName != null) {
                this.m_traMountName.text =
                    CTools.GetTextByStrID(this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.Name.iId);
            }

            if (this.m_uiSpriteIcon != null) {
                this.SetIcon(this.m_uiSpriteIcon,
                    this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.picIcon);
            }

            if (this.m_traEngineIcon != null) {
                this.SetIcon(this.m_traEngineIcon,
                    this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.picIcon.iId);
            }

            this.SetLabelText(this.propDesc,
                this.Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData.PropDesc.iId);
        }

        /// <summary>
        /// Switches to the advance view: hides the star view, the hole name and the progress, then
        /// shows and fills the orders panel.
        /// </summary>
        private void SetCurOrderTypeInfo() {
            if (this.m_traMountUpgratePanel != null) {
                this.m_traMountUpgratePanel.gameObject.SetActive(false);
            }

            if (this.m_traMountName != null) {
                this.m_traMountName.gameObject.SetActive(false);
            }

            if (this.m_traMountOrdersPanel != null) {
                this.m_traMountOrdersPanel.gameObject.SetActive(true);
            }

            if (this.m_traProgressRoot != null) {
                this.m_traProgressRoot.gameObject.SetActive(false);
            }

            this.SetOrderInfo();
        }

        /// <summary>
        /// Found lazily on the order button and cached after the first lookup.
        /// </summary>
        public UiCommonRedPointPanel MountOrderRedPoint {
            get {
                // A missing component leaves the cache null, so the lookup is retried on the next
                // access.
                if (this.m_aMountOrderRedPoint == null && this.m_uiButtonMountOrder != null) {
                    this.m_aMountOrderRedPoint = this.m_uiButtonMountOrder.GetComponent<UiCommonRedPointPanel>();
                }

                return this.m_aMountOrderRedPoint;
            }
        }

        /// <summary>
        /// Found lazily on the upgrade button and cached after the first lookup.
        /// </summary>
        public UiCommonRedPointPanel MountUpgrateRedPoint {
            get {
                if (this.m_aMountUpgrateRedPoint == null && this.m_ButtonMountUpgrate != null) {
                    this.m_aMountUpgrateRedPoint = this.m_ButtonMountUpgrate.GetComponent<UiCommonRedPointPanel>();
                }

                return this.m_aMountUpgrateRedPoint;
            }
        }

        /// <summary>
        /// The star panels are removed because the advance view has no star row. The orders panel
        /// gets the same advance data for its info and for its order setup.
        /// </summary>
        private void SetOrderInfo() {
            this.RemoveStarPanel();
            if (this.m_traMountOrdersPanel != null) {
                C16WordAdvanceData data = this.Logic16Word.Cur16WordFengshuiInfo.AdvanceData;
                if (this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData.grade > 0) {
                    data = AData<C16WordAdvanceData>.Dict[this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData
                        .grade];
                }

                this.m_traMountOrdersPanel.SetupMountInfo(data);
                this.m_traMountOrdersPanel.SetupOrderPanel(data);
            }
        }

        /// <summary>
        /// Star view refresh: progress and cost first, then properties, then a rebuilt star row.
        /// </summary>
        private void SetStarInfo() {
            this.RefreshProgress(false);
            this.SetPropertyList(this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData);
            this.SetupStarUI();
        }

        private void SetPropertyList(C16WordStarLevelData data) {
            if (this.m_uiMountProertyListPanel != null) {
                this.m_uiMountProertyListPanel.Setup(data);
            }
        }

        private void RefreshProgress(bool IsOrder = false) {
            if (this.Logic16Word.Cur16WordFengshuiInfo != null) {
                if (this.m_uiLabelProgressBar != null && this.m_uiSpriteProgressBar != null) {
                    // The fill is reset to full first, so the advance view below full level keeps
                    // a full sprite.
                    this.m_uiSpriteProgressBar.fillAmount = 1f;
                    int nLevel = this.Logic16Word.Cur16WordFengshuiInfo.StarLevel;
                    int exp = this.Logic16Word.Cur16WordFengshuiInfo.StarExp;
                    C16WordStarLevelData starData = this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData;
                    if (starData != null) {
                        if (!this.Logic16Word.IsFullLevel()) {
                            // The advance view shows a full bar and "need/need" as its label.
                            if (IsOrder) {
                                if (this.m_uiProgressBar != null) {
                                    this.m_uiProgressBar.value = 1f;
                                }
                            }
                            else {
                                // The bar fill is exp / need_exp, for example 30 / 100 gives 0.3.
                                this.m_uiSpriteProgressBar.fillAmount = (float)exp / (float)starData.need_exp;
                                if (this.m_uiProgressBar != null) {
                                    this.m_uiProgressBar.value = (float)exp / (float)starData.need_exp;
                                }
                            }
                        }
                        else {
                            // At full level the bar shows exp against need_exp even in the advance
                            // view.
                            this.m_uiSpriteProgressBar.fillAmount = (float)exp / (float)starData.need_exp;
                            if (this.m_uiProgressBar != null) {
                                this.m_uiProgressBar.value = (float)exp / (float)starData.need_exp;
                            }
                        }

                        if (IsOrder) {
                            this.m_uiLabelProgressBar.text = starData.need_exp + "/" + starData.need_exp;
                        }
                        else {
                            this.m_uiLabelProgressBar.text = exp + "/" + starData.need_exp;
                        }
                    }
                }

                // The auto-buy cost is refreshed every time the progress is refreshed.
                this.GetCostMoney(this.Logic16Word.IsSelectAutoBuy);
            }
        }

        private void SetupStarUI() {
            if (this.m_uiTableStar != null) {
                // The row is rebuilt from scratch each time, so the star list holds only this
                // row's panels.
                this.RemoveStarPanel();
                Ui16WordUpgrateStarPanel starPanel = null;
                C16WordStarLevelData starData = this.Logic16Word.Cur16WordFengshuiInfo.StarLevelData;
                // Lit stars are level % 10, for example level 37 gives 7. Grade 0 shows all 10
                // stars lit.
                int nStarNum = starData.level % 10;
                if (starData.grade == 0) {
                    nStarNum = 10;
                }

                // Always builds exactly 10 star panels, matching the %10 row rule above.
                for (int i = 0; i < 10; i++) {
                    GameObject gameObject = this.m_iUiLogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_StarModel.prefab",
                        this.m_uiTableStar.transform);
                    if (gameObject != null) {
                        starPanel = gameObject.GetComponent<Ui16WordUpgrateStarPanel>();
                        if (starPanel != null && starData != null) {
                            starPanel.InitLogic(this.m_iUiLogic);
                            if (i < nStarNum) {
                                starPanel.SetupLight();
                            }
                            else {
                                starPanel.SetupDefault(false);
                            }

                            if (this.m_ltMountUpgrateStarPanel == null) {
                                this.m_ltMountUpgrateStarPanel = new List<Ui16WordUpgrateStarPanel>();
                            }

                            this.m_ltMountUpgrateStarPanel.Add(starPanel);
                        }
                    }
                }

                this.m_uiTableStar.Reposition();
            }
        }

        private void OnOpenMountProp(GameObject go) {
            if (this.m_iUiLogic != null) {
                this.m_iUiLogic.OpenProp();
            }
        }

        /// <summary>
        /// Shared by SetupStarUI, SetOrderInfo and Release.
        /// </summary>
        private void RemoveStarPanel() {
            ToolsForUI.ClearPanelList(ref this.m_ltMountUpgrateStarPanel, base.UiLogic);
        }

        private void SetLine() {
            // With fewer than two holes the loop body never runs and no line is drawn.
            if (this.holesPanel == null) {
                return;
            }

            // Each hole draws a line to the next one. The line is lit once that next hole's
            // AdvanceId is within the current AdvanceLevel.
            for (int i = 1; i < this.holesPanel.Count; i++) {
                bool bLigh = this.holesPanel[i].AdvanceId <= this.Logic16Word.Cur16WordFengshuiInfo.AdvanceLevel;
                this.holesPanel[i - 1].AddLine(this.holesPanel[i].transform, bLigh,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_LineModel.prefab");
            }
        }

        /// <summary>
        /// Every already-open hole plays its effect. For example, with AdvanceLevel 3, holes with
        /// AdvanceId 1 to 3 play and only hole 3 is selected.
        /// </summary>
        private void RefreshNewOpen() {
            // Relies on holesPanel having been filled by SetHoles. Only the hole matching the
            // current AdvanceLevel stays selected.
            foreach (Ui16WordHoleItemPanel panel in this.holesPanel) {
                if (panel.AdvanceId <= this.Logic16Word.Cur16WordFengshuiInfo.AdvanceLevel) {
                    panel.PlayEffect();
                }

                panel.SetSelect(panel.AdvanceId == this.Logic16Word.Cur16WordFengshuiInfo.AdvanceLevel);
            }
        }
    }
}
