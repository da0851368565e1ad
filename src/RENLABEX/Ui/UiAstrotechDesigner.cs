/*
 * Runs one growth screen with three views, chosen by the SetUIWith methods: tier raising,
 * attribute lists with a reincarnation entry, and gem feeding. Button clicks check preconditions
 * and then send a request through UiAstrotechLogic. The logic's finish events start coroutines
 * that play effects and door animations, then refresh the gem list, the resource display and the
 * eight-part progress bar. Two busy flags block repeat requests from send until the finish
 * coroutine ends. Gem selection is held in three places that are updated together: each pack's
 * bSelect, the logic's selectedCells, and the resource display's use number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LiteCommon.Coroutine;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Panel for the growth screen: dual attribute lists, eight-part progress, gem feeding and tier
    /// raising. It subscribes to logic events in Init and must unsubscribe the same handlers in
    /// Release, or the logic objects keep calling into a released panel.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiAstrotechDesigner : NGUIDesignerBase
    {
        #region Inspector
        [SerializeField]
        [Tooltip("ToggleRoot")]
        public GameObject m_uiToggleRoot;
        [SerializeField]
        [Tooltip("TitleRoot")]
        public GameObject m_uiTitleRoot;
        [SerializeField]
        [Tooltip("升阶Root")]
        public GameObject m_objUpgrateLevelRoot;
        [SerializeField]
        [Tooltip("轮回Root")]
        public GameObject m_objReincarnationRoot;
        [SerializeField]
        [Tooltip("吞噬宝石Root")]
        public GameObject m_objDevourRoot;
        [SerializeField]
        [Tooltip("升阶等级不足提示")]
        public UILabel m_uiLevelUpErrorTips;
        [SerializeField]
        [Tooltip("两仪属性Toggle")]
        public UIToggle m_uiToggleAstrotechProperty;
        [SerializeField]
        [Tooltip("吞噬升阶Toggle")]
        public UIToggle m_uiToggleDevour;
        [SerializeField]
        [Tooltip("两仪阴属性列表Scroll")]
        public UIScrollView m_uiScrollAstrotechYin;
        [SerializeField]
        [Tooltip("两仪阴属性列表UITable")]
        public UITable m_uiTableAstrotechYinPropertyContent;
        [SerializeField]
        [Tooltip("两仪阳属性列表Scroll")]
        public UIScrollView m_uiScrollAstrotechYang;
        [SerializeField]
        [Tooltip("两仪阳属性列表UITable")]
        public UITable m_uiTableAstrotechYangPropertyContent;
        [SerializeField]
        [Tooltip("轮回按钮")]
        public GameObject m_objReincarnationBtn;
        [SerializeField]
        [Tooltip("宝石列表Scroll")]
        public UIScrollView m_uiScrollJewel;
        [SerializeField]
        [Tooltip("宝石列表挂点")]
        public RENLABEXListControl m_aListControl;
        [SerializeField]
        [Tooltip("全选x级宝石")]
        public UIToggle m_uiSelectAll;
        [SerializeField]
        [Tooltip("全选x级宝石描述")]
        public UILabel m_uiSelectAllDesc;
        /// <summary>
        /// Shows the owned amount of the feeding cost item and, through ResetSmallItem, the amount
        /// the current gem selection would use.
        /// </summary>
        [SerializeField]
        [Tooltip("消耗灵气")]
        private UiCommonSmallItemPanel m_aSmallItemPane = null;
        [SerializeField]
        [Tooltip("吞噬按钮")]
        public GameObject m_objDevourBtn;
        [SerializeField]
        [Tooltip("一键吞噬按钮")]
        public GameObject m_objOneKeyDevourBtn;
        [SerializeField]
        [Tooltip("吞噬特效挂点")]
        public UiEffectLoadPanel m_uiEffectDevourPanel;
        [SerializeField]
        [Tooltip("一键吞噬特效挂点")]
        public UiEffectLoadPanel m_uiEffectOneKeyDevourPanel;
        /// <summary>
        /// Shown by DoShowSwallowUI when the logic reports enough feedable gems; the no-item group
        /// below gets the opposite state.
        /// </summary>
        [SerializeField]
        [Tooltip("有道具显示UI组")]
        public Transform m_iTranHavaItemRoot;
        [SerializeField]
        [Tooltip("无道具显示UI组")]
        public Transform m_iTranNoItemRoot;
        /// <summary>
        /// Toggled by SetNotItemActive, only on whether the gem list is empty, independently of the
        /// two item groups above.
        /// </summary>
        [SerializeField]
        [Tooltip("无道具显示提示文字")]
        GameObject m_objNoItem = null;

        [SerializeField]
        [Tooltip("无吞噬道具时跳转商店按钮")]
        public GameObject m_objToShopBtn;
        [SerializeField]
        [Tooltip("分解精炼按钮")]
        public GameObject m_objRefiningBtn;

        [SerializeField]
        [Tooltip("升阶属性对比Scroll")]
        UIScrollView m_uiScrollUpgrateLeve = null;
        [SerializeField]
        [Tooltip("升阶性对比UITable")]
        public UITable m_uiTableULPropertyContent;
        [SerializeField]
        [Tooltip("升阶阴属性对比UITable")]
        public UITable m_uiTableULYinPropertyContent;
        [SerializeField]
        [Tooltip("升阶阳属性对比UITable")]
        public UITable m_uiTableULYangPropertyContent;
        [SerializeField]
        [Tooltip("升阶八门属性对比UITable")]
        public UITable m_uiTableULEightDoorPropertyContent;
        [SerializeField]
        [Tooltip("升阶消耗UITable")]
        public UITable m_uiTableULConsumeContent;
        [SerializeField]
        [Tooltip("升阶按钮")]
        GameObject m_objUpgrateLevelBtn = null;
        [SerializeField]
        [Tooltip("当前等级名字")]
        public UILabel m_uiCurrLevelName;
        [SerializeField]
        [Tooltip("下一等级名字")]
        public UILabel m_uiNextLevelName;
        [SerializeField]
        [Tooltip("升阶成功特效")]
        public UiEffectLoadPanel m_uiEffectLevelUpSuccPanel;

        [SerializeField]
        [Tooltip("两仪特效挂点")]
        public UiEffectLoadPanel m_uiEffectLoadPanel;
        /// <summary>
        /// Set by RefreshProgress to door levels gained in the current tier divided by the levels
        /// the tier adds over the previous one.
        /// </summary>
        [SerializeField]
        [Header("八门总进度")]
        UIProgressBar m_uiEightDoor_num_bar = null;
        #endregion

        // 吞噬动画飘字计时器
        private TimeCallBack.Timer doorAddExpTimer = new TimeCallBack.Timer();
        // 两仪升阶动画飘字计时器
        private TimeCallBack.Timer astrotechLevelUpTimer = new TimeCallBack.Timer();
        // 升阶两边动画属性Prefab
        List<UiAstrotechPropertyItemPanel> ltYinPropertyItemPanel;
        /// <summary>
        /// These panel lists are filled and emptied by reference through ToolsForUI.AddPanelList
        /// and ClearPanelList, and all six are cleared in Release.
        /// </summary>
        List<UiAstrotechPropertyItemPanel> ltYangPropertyItemPanel;
        List<UiAstrotechPropertyItemPanel> ltLevelUpYinPropertyItemPanel;
        List<UiAstrotechPropertyItemPanel> ltLevelUpYangPropertyItemPanel;
        List<UiEightDoorPropertyItemPanel> ltLevelUpEightDoorPropertyItemPanel;
        List<UiCommonSmallItemPanel> ltLevelUpConsumeItemPanel;
        /// <summary>
        /// Snapshot of the doors taken when a tier-raise request is sent; DoAdvanceTwometersFinish
        /// reads this list rather than the live door dictionary.
        /// </summary>
        List<DoorInfo> ltCacheDoorInfo = new List<DoorInfo>();
        // 两仪阴属性下级属性祥符ID
        const int nYinPropNextAdditionDescID = 90161702;
        // 两仪阳属性下级属性祥符ID
        const int nYangPropNextAdditionDescID = 90161703;
        /// <summary>
        /// Null until the main effect has loaded, and set back to null in Release; every coroutine
        /// that waits re-checks it before touching the model.
        /// </summary>
        UiAstrotechModelConfig m_iModelConfig;
        UiAstrotechLogic m_iLogic;
        /// <summary>
        /// Display settings for the small resource panel; the same object is changed and passed
        /// again on every ResetSmallItem call.
        /// </summary>
        UiItemConfig m_aConfig;
        /// <summary>
        /// Busy while a feed reply and its animations are pending; set by both feed buttons and
        /// cleared by the swallow finish coroutines.
        /// </summary>
        bool m_bDoDevouring;
        /// <summary>
        /// Busy from sending a tier-raise request until the end of DoAdvanceTwometersFinish.
        /// </summary>
        bool m_bDoLevelUping;
        /// <summary>
        /// Set by the plain feed button and read once by DoPlayEffectSwallow to decide whether its
        /// effect plays.
        /// </summary>
        bool m_bOnClickDevour;
        /// <summary>
        /// Set by the one-key feed button and read once by DoPlayEffectOneKeySwallow.
        /// </summary>
        bool m_bOnClickOneKeyDevour;

        #region #override function

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = (UiAstrotechLogic)UiLogic;
            }
            m_iLogic.MoudlePlay.AstrotechLogic.EventSwallowJewelFinish += OnEventSwallowJewelFinish;
            m_iLogic.MoudlePlay.AstrotechLogic.EventAdvanceTwometersFinish += OnEventAdvanceTwometersFinish;
            m_iLogic.MoudlePlay.AstrotechLogic.EventUpdateAstrotechProp += OnEventUpdateAstrotechProperty;
            m_iLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;

            // Order matters: all roots are activated, then buttons and the resource panel are
            // wired, then one view is chosen and filled, and only then is the model status
            // requested.
            ClearUIStatus();
            InitUI();
            LoadUIStatus();
            // Unless a model config is already set, this coroutine ends at its first check; the
            // model is set up later, when the main effect load calls OnEffectLoadedNotifyPara.
            LoadModelStatus();
        }

        public override void Release()
        {
            // Both busy flags are cleared, so a panel opened again does not start out blocked.
            m_bDoDevouring = false;
            m_bDoLevelUping = false;
            // 释放列表
            ReleaseListControl();
            if (m_aSmallItemPane != null)
            {
                m_aSmallItemPane.Release();
            }
            if (ltCacheDoorInfo != null)
            {
                ltCacheDoorInfo.Clear();
            }
            // Each call releases the panels built into the list and leaves the list reference
            // empty for the next build.
            ToolsForUI.ClearPanelList(ref ltLevelUpYinPropertyItemPanel, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltLevelUpYangPropertyItemPanel, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltLevelUpEightDoorPropertyItemPanel, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltLevelUpConsumeItemPanel, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltYinPropertyItemPanel, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltYangPropertyItemPanel, m_iLogic);

            // Nulling the config makes any coroutine still waiting on a timer stop at its next
            // null check instead of driving a released model.
            m_iModelConfig = null;
            m_aConfig = null;
            ReleaseEffectPanel();

            //移除事件
            m_iLogic.MoudlePlay.AstrotechLogic.EventSwallowJewelFinish -= OnEventSwallowJewelFinish;
            m_iLogic.MoudlePlay.AstrotechLogic.EventAdvanceTwometersFinish -= OnEventAdvanceTwometersFinish;
            m_iLogic.MoudlePlay.AstrotechLogic.EventUpdateAstrotechProp -= OnEventUpdateAstrotechProperty;
            m_iLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The effect panels are set up only after the show animation; loading the main effect
            // is what eventually creates the model config.
            InitEffectPanel();
            // The bar is refreshed again here because InitUI ran before the panel finished
            // showing.
            RefreshProgress();
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            // Only the two click flags are reset here; m_bDoDevouring and m_bDoLevelUping keep
            // their values.
            m_bOnClickDevour = false;
            m_bOnClickOneKeyDevour = false;
        }

        #endregion

        #region #init

        private void InitEffectPanel()
        {
            if (m_uiEffectLoadPanel != null)
            {
                // Only the main effect panel gets the load callback and stays active; the other
                // three are initialized hidden and are shown only by their own effect coroutines.
                m_uiEffectLoadPanel.UiLogic = m_iLogic;
                m_uiEffectLoadPanel.Init();
                m_uiEffectLoadPanel.EventOnEffectLoadedNotifyPara = OnEffectLoadedNotifyPara;
                m_uiEffectLoadPanel.SetActive(true);
            }
            if (m_uiEffectDevourPanel != null)
            {
                m_uiEffectDevourPanel.UiLogic = m_iLogic;
                m_uiEffectDevourPanel.Init();
                m_uiEffectDevourPanel.SetActive(false);
            }
            if (m_uiEffectOneKeyDevourPanel != null)
            {
                m_uiEffectOneKeyDevourPanel.UiLogic = m_iLogic;
                m_uiEffectOneKeyDevourPanel.Init();
                m_uiEffectOneKeyDevourPanel.SetActive(false);
            }
            if (m_uiEffectLevelUpSuccPanel != null)
            {
                m_uiEffectLevelUpSuccPanel.UiLogic = m_iLogic;
                m_uiEffectLevelUpSuccPanel.Init();
                m_uiEffectLevelUpSuccPanel.SetActive(false);
            }
        }

        // 释放特效
        private void ReleaseEffectPanel()
        {
            if (m_uiEffectLoadPanel != null)
            {
                // Each effect panel is hidden before it is released.
                m_uiEffectLoadPanel.SetActive(false);
                m_uiEffectLoadPanel.Release();
            }
            if (m_uiEffectDevourPanel != null)
            {
                m_uiEffectDevourPanel.SetActive(false);
                m_uiEffectDevourPanel.Release();
            }
            if (m_uiEffectOneKeyDevourPanel != null)
            {
                m_uiEffectOneKeyDevourPanel.SetActive(false);
                m_uiEffectOneKeyDevourPanel.Release();
            }
            if (m_uiEffectLevelUpSuccPanel != null)
            {
                m_uiEffectLevelUpSuccPanel.SetActive(false);
                m_uiEffectLevelUpSuccPanel.Release();
            }
        }

        private void PlayEffectLevelUpSucc()
        {
            if (m_uiEffectLevelUpSuccPanel != null)
            {
                // The success panel is shown at once, and the one-second callback hides it again.
                m_uiEffectLevelUpSuccPanel.SetActive(true);
                // The success effect is hidden again after one second.
                TimeCallBack.BeginForNormalCallBack(this, 1f, (obj) =>
                {
                    m_uiEffectLevelUpSuccPanel.SetActive(false);
                });
            }

            // The progress bar is refreshed whether or not the success effect panel exists.
            RefreshProgress();
        }

        private void InitUI()
        {
            if (m_uiToggleAstrotechProperty != null)
            {
                // Assigning onClick replaces any earlier handler on the listener, so calling
                // InitUI again does not stack duplicate handlers.
                UIEventListener.Get(m_uiToggleAstrotechProperty.gameObject).onClick = OnToggleBtnAstrotechProperty;
            }
            if (m_uiToggleDevour != null)
            {
                UIEventListener.Get(m_uiToggleDevour.gameObject).onClick = OnToggleBtnDevour;
            }
            // Marks both attribute tables for layout on NGUI's next update; the load methods later
            // call Reposition directly once items have been added.
            m_uiTableAstrotechYinPropertyContent.repositionNow = true;
            m_uiTableAstrotechYangPropertyContent.repositionNow = true;
            ToolsForUI.AddClickEvent(m_objUpgrateLevelBtn, OnUpgrateLevelClick);
            ToolsForUI.AddClickEvent(m_objReincarnationBtn, OnShowReincarnationClick);

            ToolsForUI.AddClickEvent(m_objDevourBtn, OnDevourClick);
            // The select-all toggle starts unchecked so its first click selects.
            m_uiSelectAll.value = false;
            ToolsForUI.AddClickEvent(m_uiSelectAll, OnSelectAllClick);
            ToolsForUI.AddClickEvent(m_objOneKeyDevourBtn, OnOneKeyDevourClick);
            ToolsForUI.AddClickEvent(m_objToShopBtn, OnToShopBtnClick);      
            ToolsForUI.AddClickEvent(m_objRefiningBtn, OnRefiningBtnClick);
            if(m_uiLevelUpErrorTips != null)
            {
                m_uiLevelUpErrorTips.text = string.Empty;
            }      

            if (m_aSmallItemPane != null)
            {

                m_aSmallItemPane.UiLogic = UiLogic;
                m_aSmallItemPane.Init();
                // The resource panel is wired to the module and logic before it receives any data.
                m_aSmallItemPane.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic, null, true);
                m_aConfig = new UiItemConfig();
                // The cost item is looked up by the cost type in the door configuration; the panel
                // gets data only when that item exists in the item table.
                if (AData<ItemBaseData>.Dict.TryGetValue(OdddoorConfigData.Get().nCostType, out m_aConfig.aItemData))
                {
                    // The use number starts at 0 because no gem is selected yet.
                    m_aConfig.eShowType = EItemShowType.E_ShowType_BothUseOwn;
                    m_aConfig.bCanSelect = true;
                    m_aConfig.nUseNum = 0;
                    m_aSmallItemPane.SetData(m_aConfig, m_iLogic.MoudlePlay, 0, E_WeightOrLevel.RealWeight, true);

                }
            }
            // Refreshes the bar for the first time, right after the resource panel is set up.
            RefreshProgress();
        }

        private void OnEffectLoadedNotifyPara(Transform transform)
        {
            // Only the first effect load builds the model config; later notifications are ignored
            // so the model is not set up twice.
            if (m_iModelConfig == null)
            {
                // The config is read from the loaded effect's transform and linked to the logic
                // before the model status is applied.
                m_iModelConfig = transform.GetComponent<UiAstrotechModelConfig>();
                m_iModelConfig.SetUiLogic(m_iLogic);
                // 特效生成完成，调用模型状态生成
                LoadModelStatus();
            }
        }

        // 加载模型状态
        private void LoadModelStatus()
        {
            LiteCommon.Coroutine.CoroutineManager.Instance.StartCoroutine(DoLoadModelSatus());
        }

        private IEnumerator DoLoadModelSatus()
        {
            // Every wait is followed by fresh null checks because the panel may have been
            // released, or the info cleared, while the coroutine was suspended.
            if (m_iModelConfig == null) yield break;

            if (m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo == null) yield break;
            // At the first step the effect level and the door set are applied from the current
            // door dictionary.
            m_iModelConfig.SetAstrotechEffectLevel();
            m_iModelConfig.ShowDoor(m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo);

            // The doors are shown first and their level and activation are applied a frame step
            // later, with the current status played last.
            yield return new WaitForSeconds(0.1f);
            if (m_iModelConfig == null) yield break;

            if (m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo == null) yield break;
            foreach (var kv in m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo)
            {    // 暂用此方法处理模型闪烁问题
                m_iModelConfig.SetDoorActivate(kv.Value);
                m_iModelConfig.SetDoorLevel(kv.Value);
            }

            yield return new WaitForSeconds(0.1f);
            if (m_iModelConfig == null) yield break;

            if (m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo == null) yield break;
            // Chooses the main animation from the current status once the doors have settled.
            var eStatus = m_iLogic.MoudlePlay.AstrotechLogic.GetAstrotechStatus();
            if (eStatus == E_AstrotechStatus.CanLevelUp)
            {
                m_iModelConfig.PlayMainJihuo();
            }
            else if (eStatus == E_AstrotechStatus.MaxLevel)
            {
                m_iModelConfig.PlayMainDefault();
            }
            else
            {
                m_iModelConfig.PlayMainDefault();
            }
        }

        private void OnToggleBtnAstrotechProperty(GameObject go)
        {
            // Switching to the attribute view rebuilds both attribute lists, and the rebuild also
            // drops the gem selection.
            SetUIWithReincarnation();
            LoadAstrotechProp();
        }
        private void OnToggleBtnDevour(GameObject go)
        {
            // Switching to the feed view rebuilds the gem list from the logic's current bag list.
            SetUIWithDevour();
            LoadSwallowItem();
        }

        private void OnUpgrateLevelClick(GameObject go)
        {
            // A second click while a raise is pending only shows the busy notice.
            if (m_bDoLevelUping)
            {
                m_iLogic.MoudlePlay.ShowNotice(90161835);
                return;
            }
            // 判断玩家等级是否满足
            if (!m_iLogic.MoudlePlay.AstrotechLogic.CheckEnoughRolePeakLevel())
            {
                var level = m_iLogic.MoudlePlay.AstrotechLogic.GetNeedRolePeakLevel();
                // A return of -1 stops the raise without showing any notice.
                if (level != -1)
                {
                    m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161916, level));
                }
                return;
            }

            // 判断是否满足消耗道具
            if (!m_iLogic.MoudlePlay.AstrotechLogic.CheckEnoughAstrotechLevelUpConsume())
            {
                // Only the first missing item reported by the logic is named in the notice, and
                // only when the item table has an entry for it.
                var id = m_iLogic.MoudlePlay.AstrotechLogic.GetNotEnoughAstrotechLevelUpItem();
                ItemBaseData aData;
                if (AData<ItemBaseData>.Dict.TryGetValue(id, out aData))
                {
                    var name = CTools.GetTextByStrID(aData.name_id);
                    m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161830, name));
                }

                return;
            }

            // 全部满足
            List<DoorInfo> ltInfo = new List<DoorInfo>(m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo.Values);
            // 做一次排序
            ltCacheDoorInfo.Clear();
            // The snapshot is sorted by nType because the order of dictionary values is not
            // defined.
            ltCacheDoorInfo.AddRange(ltInfo);
            ltCacheDoorInfo.Sort((DoorInfo a, DoorInfo b) => a.nType.CompareTo(b.nType));

            // 发送消息
            m_iLogic.SendCAdvanceTwometersMsg1670();

            // The busy flag is set only after the request is sent and is cleared at the end of
            // DoAdvanceTwometersFinish; a second click in between just shows a notice.
            m_bDoLevelUping = true;
        }

        private void OnShowReincarnationClick(GameObject go)
        {
            // Opens the reincarnation window through the logic's own panel handle; this panel does
            // not change its state.
            m_iLogic.MoudlePlay.AstrotechLogic.UIReincarnation.Open();
        }

        private void OnDevourClick(GameObject go)
        {
            // Shares the busy notice with the one-key button, since both are blocked by the same
            // flag.
            if (m_bDoDevouring)
            {
                m_iLogic.MoudlePlay.ShowNotice(90161835);
                return;
            }
            // 升级中，没选择物品，两仪满级提示
            var info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
            // At the top tier with all eight doors full, feeding can give nothing, so it is
            // refused before the empty-selection check.
            if (info != null && info.iBase.nLevel >= OdddoorConfigData.Get().nTwometersMax &&
                m_iLogic.MoudlePlay.AstrotechLogic.CheckAllEightDoorFullLevel())
            {
                // The max-tier check is skipped when no info is loaded, and the empty-selection
                // check then applies.
                m_iLogic.MoudlePlay.ShowNotice(90161832);
                return;
            }
            else
            {
                // The request sends whatever the logic's selectedCells holds, so an empty
                // selection is refused.
                if (m_iLogic.selectedCells.Count <= 0)
                {
                    m_iLogic.MoudlePlay.ShowNotice(90161834);
                    return;
                }
            }
            // This flag selects which effect DoSwallowJewelFinish plays; the effect coroutine
            // resets it, and ReconnectRefresh clears both flags so a lost reply cannot leave one
            // set.
            m_bOnClickDevour = true;
            // After sending, the select-all toggle is cleared, so its next click starts a fresh
            // selection.
            m_iLogic.SendCSwallowJewelsMsg1672();
            // UITable宝石设置选中状态
            m_uiSelectAll.value = false;

            // Cleared at the end of DoSwallowJewelFinishNext2, which runs about one second after
            // the last door animation, or at once when no door animation plays; until then gem
            // clicks and material updates are ignored.
            m_bDoDevouring = true;
        }

        private void OnSelectAllClick(GameObject go)
        {
            // The toggle's value has already flipped when the click arrives, so true means the
            // player has just checked it.
            if (m_uiSelectAll.value == true)
            {
                // The logic picks gems by level, and the resource display shows the logic's total
                // for that selection, not a sum made here.
                m_iLogic.SelectSwallowItemWithLevel();
                RefreshListControl();
                ResetSmallItem(m_iLogic.GetNeedConsumeAnima());
            }
            else
            {
                // Unchecking clears every selected cell, and the display falls back to zero use.
                m_iLogic.ClearSelectCells();
                RefreshListControl();
                ResetSmallItem(0);
            }
        }

        private void OnOneKeyDevourClick(GameObject go)
        {
            // The same busy guard as the plain feed button, so the two buttons cannot overlap.
            if (m_bDoDevouring)
            {
                m_iLogic.MoudlePlay.ShowNotice(90161835);
                return;
            }
            // 升级中，没选择物品，两仪满级提示
            var info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
            if (info != null && info.iBase.nLevel >= OdddoorConfigData.Get().nTwometersMax &&
                m_iLogic.MoudlePlay.AstrotechLogic.CheckAllEightDoorFullLevel())
            {
                m_iLogic.MoudlePlay.ShowNotice(90161832);
                return;
            }

            // The one-key path replaces any manual selection with the logic's full selection
            // before it checks the result.
            m_iLogic.SelectAllSwallowItem();
            RefreshListControl();
            ResetSmallItem(m_iLogic.GetNeedConsumeAnima());
            // The select-all toggle is cleared because the selection no longer follows the level
            // filter.
            m_uiSelectAll.value = false;

            // When gems exist but none could be selected, the selection was limited by the owned
            // resource, so a shortage notice is shown. An empty bag falls through and still sends
            // the request.
            if (m_iLogic.selectedCells.Count == 0 && m_iLogic.BagAllJewelPackList.Count != 0)
            {
                m_iLogic.MoudlePlay.ShowNotice(90161712);
                return;
            }
            else
            {
                // Marks the one-key effect for the finish coroutine, so the plain feed effect is
                // skipped for this reply.
                m_bOnClickOneKeyDevour = true;
                m_iLogic.SendCSwallowJewelsMsg1672();
            }

            // Reached only after a request was sent; the early return above leaves the busy flag
            // clear.
            m_bDoDevouring = true;
        }

        private void OnToShopBtnClick(GameObject go)
        {
            m_iLogic.OpenQuickItemOriginLogic(null, 1);
        }

         private void OnRefiningBtnClick(GameObject go)
        {
            m_iLogic.OpenQuickDecomposeLogic();
        }


        #endregion

        #region #event

        private void OnEventSwallowJewelFinish()
        {
            // The reply handler hands all work to a coroutine so that effects and door animations
            // can wait between steps.
            LiteCommon.Coroutine.CoroutineManager.Instance.StartCoroutine(DoSwallowJewelFinish());
        }

        // 播放吞噬特效
        private IEnumerator DoPlayEffectSwallow()
        {
            // The flag is cleared before the wait, so a second reply arriving during the 1.2
            // seconds does not replay the effect.
            if (m_uiEffectDevourPanel != null && m_bOnClickDevour)
            {
                m_uiEffectDevourPanel.SetActive(true);
                m_bOnClickDevour = false;
                // DoSwallowJewelFinish waits on this coroutine, so door animations start only
                // after the effect ends; with the flag clear it finishes at once and adds no
                // delay.
                yield return new WaitForSeconds(1.2f);

                if (m_uiEffectDevourPanel != null)
                {
                    m_uiEffectDevourPanel.SetActive(false);
                    
                }
            }
        }

        // 播放一键吞噬特效
        private IEnumerator DoPlayEffectOneKeySwallow()
        {
            if (m_uiEffectOneKeyDevourPanel != null && m_bOnClickOneKeyDevour)
            {
                m_uiEffectOneKeyDevourPanel.SetActive(true);
                m_bOnClickOneKeyDevour = false;
                yield return new WaitForSeconds(1.2f);

                if (m_uiEffectOneKeyDevourPanel != null)
                {
                    m_uiEffectOneKeyDevourPanel.SetActive(false);
                    
                }
            }
        }

        private IEnumerator DoDoorAni(int nDoorType)
        {
            // Door types are treated as 1-based while the model's door animations are indexed from
            // 0.
            int idx = nDoorType - 1;
            // The caller checks m_iModelConfig before starting this coroutine; after the
            // one-second wait it is checked again here.
            m_iModelConfig.PlayDoorAniAddExp(idx);
            yield return new WaitForSeconds(1f);

            if (m_iModelConfig == null) yield break;
            if (m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo == null) yield break;
            var dicDoorInfo = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo;
            // A door type missing from the dictionary after the wait gets no level or trigger
            // update.
            if (dicDoorInfo.ContainsKey(nDoorType))
            {
                var door = dicDoorInfo[nDoorType];
                m_iModelConfig.SetDoorLevel(door);
                m_iModelConfig.SetDoorActivateTrigger(door);
            }
        }

        // 吞噬完成回调
        private IEnumerator DoSwallowJewelFinish()
        {
            // 1、播放相应特效
            yield return DoPlayEffectSwallow();
            // The two effect coroutines run one after the other, and each one plays only if its
            // own click flag is set.
            yield return DoPlayEffectOneKeySwallow();

            // 2、播放相应动画提示
            if (m_iModelConfig != null && m_iLogic.DoorAddExp.Count > 0)
            {
                // Timing example: for door types 2, 5 and 7, animations start at 0, 0.2 and 0.4
                // seconds after the effects, and only the door 7 coroutine carries the
                // continuation.
                for (int i = 0; i < m_iLogic.DoorAddExp.Count; i++)
                {
                    int nDoorType = m_iLogic.DoorAddExp[i];
                    // Only the last door's animation gets the continuation callback, so the list
                    // and status refresh happen once, after every door has started its animation.
                    if (i == (m_iLogic.DoorAddExp.Count - 1))
                    {
                        // 最后一个
                        CoroutineManager.Instance.StartCoroutineSingle(DoDoorAni(nDoorType), DoSwallowJewelFinishNext1);                        
                    }
                    else
                    {
                        // Non-final doors get no continuation, so their completion triggers no
                        // refresh.
                        CoroutineManager.Instance.StartCoroutineSingle(DoDoorAni(nDoorType), null);        
                        // Staggers door animations by 0.2 seconds; the last one is started without
                        // waiting.
                        yield return new WaitForSeconds(0.2f);
                    }
                }
            }
            else
            {
                // No model or no doors gained experience, so nothing waits for an animation and
                // the feed is unblocked here.
                m_bDoDevouring = false;
            }
            // This refresh runs as soon as the door animations have been started; the list and
            // status refresh come later through the continuation.
            RefreshProgress();
        }


        private void DoSwallowJewelFinishNext1()
        {
            // Bridges the continuation callback, which takes no arguments, to the second-stage
            // coroutine.
            LiteCommon.Coroutine.CoroutineManager.Instance.StartCoroutine(DoSwallowJewelFinishNext2());
        }

        private IEnumerator DoSwallowJewelFinishNext2()
        {
            // Waits one second so the last door animation has finished before the gem list and
            // status are refreshed.
            yield return new WaitForSeconds(1f);
            // 3、刷新两仪界面以及宝石界面材料
            if (m_iModelConfig != null)
            {
                if (m_aListControl != null)
                {
                    // Resizes the gem list to the bag list, which the logic has updated after the
                    // feed.
                    m_aListControl.RefreshCellCount(m_iLogic.BagAllJewelPackList.Count, false, true);
                    SetNotItemActive();                    
                    DoShowSwallowUI();
                    // The display shows the logic's remaining selection total after the feed.
                    ResetSmallItem(m_iLogic.GetNeedConsumeAnima());
                }

                // When the feed has made raising possible, the view switches to the tier view
                // automatically and the main model plays its ready animation.
                var eStatus = m_iLogic.MoudlePlay.AstrotechLogic.GetAstrotechStatus();
                if (eStatus == E_AstrotechStatus.CanLevelUp)
                {
                    SetUIWithUpgrateLevel();
                    LoadLevelUp();
                    m_iModelConfig.PlayMainJihuo();
                }
                else
                {
                    m_iModelConfig.PlayMainDefault();
                }
            }

            // Cleared even when the model config has gone, so feeding is unblocked after a release
            // during the wait.
            m_bDoDevouring = false;
        }

        private void SetNotItemActive()
        {
            if (m_objNoItem != null)
            {
                // Active exactly when the bag list has no gems.
                ToolsForUI.FastSetActive(m_objNoItem, m_iLogic.BagAllJewelPackList.Count == 0);


            }
        }
        /// <summary>
        /// 两仪升阶完成回调
        /// </summary>
        private void OnEventAdvanceTwometersFinish()
        {
            LiteCommon.Coroutine.CoroutineManager.Instance.StartCoroutine(DoAdvanceTwometersFinish());
        }

        private IEnumerator DoAdvanceTwometersFinish()
        {
            // The success effect and a progress refresh come first, before any model animation.
            PlayEffectLevelUpSucc();

            if (m_iModelConfig != null)
            {
                // 播放升阶动画
                m_iModelConfig.PlayMainShou();
                // Timing example: with eight cached doors the door animations take 8 × 0.5 = 4
                // seconds, followed by the 1.5-second pause before the model is rebuilt.
                float fUpAniDelay = 0.5f;
                for (int i = 0; i < ltCacheDoorInfo.Count; i++)
                {
                    // Same 1-based to 0-based mapping as in DoDoorAni; the list was sorted by
                    // nType when the request was sent, so doors animate in type order.
                    int idx = ltCacheDoorInfo[i].nType - 1;
                    // Plays the door's raise animation at the index that corresponds to its type.
                    m_iModelConfig.PlayDoorAniShou(idx);
                    yield return new WaitForSeconds(fUpAniDelay);
                }
                yield return new WaitForSeconds(1.5f);
                // Rechecked after the long wait since Release nulls m_iModelConfig.
                if (m_iModelConfig == null) yield break;
                if (m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo == null) yield break;
                // After the pause the main model returns to default, and the effect level is set
                // for the new tier before the doors are redrawn.
                m_iModelConfig.PlayMainDefault();
                m_iModelConfig.SetAstrotechEffectLevel();
                var dicDoorInfo = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo;
                if (dicDoorInfo != null)
                {
                    // Redraws the door set from the dictionary after the raise, then applies each
                    // door's level.
                    m_iModelConfig.ShowDoor(dicDoorInfo);
                    foreach (KeyValuePair<int, DoorInfo> kv in dicDoorInfo)
                    {
                        m_iModelConfig.SetDoorLevel(kv.Value);
                    }
                    // Door levels and layout are set first and activation is applied one second
                    // later, giving the level change a moment on screen before the activation
                    // effect.
                    m_iModelConfig.SetDoorFang(dicDoorInfo);

                    yield return new WaitForSeconds(1f);
                    if (m_iModelConfig == null) yield break;

                    foreach (KeyValuePair<int, DoorInfo> kv in dicDoorInfo)
                    {
                        // Activation is applied to every door after the one-second gap.
                        m_iModelConfig.SetDoorActivate(kv.Value);
                    }
                }

                yield return new WaitForSeconds(0.5f);
                if (m_iModelConfig == null) yield break;
                
                // Re-chooses the view for the new tier, which may again be the tier view if the
                // next raise is already possible.
                LoadUIStatus();
                // The resource display is reset to zero use, since no gems are selected after the
                // view reload.
                ResetSmallItem(0);
            }

            // Cleared even when no model config exists, so the tier button does not stay locked.
            m_bDoLevelUping = false;
            RefreshProgress();
        }

        /// <summary>
        /// 侧边属性更新回调
        /// </summary>
        private void OnEventUpdateAstrotechProperty(List<int> ltYinPropIdLock, List<int> ltYangPropIdLock)
        {
            // Both lock lists are ignored; the attribute lists are rebuilt in full, and the gem
            // selection is cleared as well.
            LoadAstrotechProp();
        }

        #endregion

        #region #load data

        /// <summary>
        /// The status decides the starting view: the tier view when raising is possible, the
        /// attribute view at the top tier, and otherwise the view chosen by DefaultOpenSwallowUI.
        /// </summary>
        private void LoadUIStatus()
        {
            var eStatus = m_iLogic.MoudlePlay.AstrotechLogic.GetAstrotechStatus();
            if (eStatus == E_AstrotechStatus.CanLevelUp)
            {
                // In the tier view only the tier comparison is built; the attribute and gem lists
                // are left as they are.
                SetUIWithUpgrateLevel();
                LoadLevelUp();
            }
            else if (eStatus == E_AstrotechStatus.MaxLevel)
            {
                SetUIWithReincarnation();
                LoadAstrotechProp();
                // At the top tier the gem list is also loaded, so switching to the feed toggle
                // finds it already built.
                LoadSwallowItem();
            }
            else
            {
                // When raising is neither possible nor finished, the logic's DefaultOpenSwallowUI
                // flag picks the feed view or the attribute view.
                if (m_iLogic.DefaultOpenSwallowUI)
                {
                    SetUIWithDevour();
                }
                else
                {
                    SetUIWithReincarnation();
                }
                LoadAstrotechProp();
                LoadSwallowItem();
            }

        }

        /// <summary>
        /// Every root is made active first, so each later setup finds its objects active before one
        /// view is chosen.
        /// </summary>
        private void ClearUIStatus()
        {
            // This sets the roots active without picking a view; LoadUIStatus always hides the
            // ones that are not needed.
            ToolsForUI.FastSetActive(m_uiToggleRoot, true);
            ToolsForUI.FastSetActive(m_uiTitleRoot, true);
            ToolsForUI.FastSetActive(m_objUpgrateLevelRoot, true);
            ToolsForUI.FastSetActive(m_objReincarnationRoot, true);
            ToolsForUI.FastSetActive(m_objDevourRoot, true);
        }

        // 刷新进度条
        private void RefreshProgress()
        {
            if (m_uiEightDoor_num_bar != null)
            {
                // 激活下一等级，计算空缺数量
                AstrotechData iNextData;
                // nNum starts at 1 so that a missing current-tier entry still leaves a non-zero
                // divisor; it is reset to 0 only when data exists and the required levels are
                // summed.
                int nNum = 1;
                // When no current-tier data is found, the bar keeps its active state and nNum
                // stays at 1.
                if(m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out iNextData))
                {
                    nNum = 0;
                    // The bar is hidden when the current tier has no required-level table, but its
                    // value is still computed and set.
                    CTools.SetActive(m_uiEightDoor_num_bar.gameObject, iNextData.m_dicNeedMaxLevel != null);
                    if (iNextData.m_dicNeedMaxLevel != null)
                    {
                        List<int> ltKeys = new List<int>(iNextData.m_dicNeedMaxLevel.Keys);
                        for (int i = 0; i < ltKeys.Count; i++)
                        {
                            if (iNextData.m_dicNeedMaxLevel.ContainsKey(ltKeys[i]))
                            {
                                nNum += iNextData.m_dicNeedMaxLevel[ltKeys[i]];
                            }
                        }
                    }
                }

                // 获取现有经验
                int nCurrAddExp = 0;
                // This dereferences AstrotechInfo without a null check, so RefreshProgress must
                // only run once the logic has filled the info.
                List<int> ltDoorTypes = new List<int>(m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo.Keys);
                // Every door in the dictionary is visited, and each one adds its gain over the
                // previous tier's requirement.
                for (int i = 0; i < ltDoorTypes.Count; i++)
                {
                    var door = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo[ltDoorTypes[i]];
                    // Each door contributes its level minus the previous tier's requirement for
                    // it, so the bar measures progress inside the current tier rather than from
                    // level zero.
                    nCurrAddExp += EightDoorLevel(door);
                }

                AstrotechData iPreviousData;
                // Subtracting the previous tier's total turns nNum into the number of levels this
                // tier adds.
                if (m_iLogic.MoudlePlay.AstrotechLogic.GetPreviousAstrotechData(out iPreviousData))
                {
                    if (iPreviousData.m_dicNeedMaxLevel != null)
                    {
                        List<int> ltKeys = new List<int>(iPreviousData.m_dicNeedMaxLevel.Keys);
                        for (int i = 0; i < ltKeys.Count; i++)
                        {
                            if (iPreviousData.m_dicNeedMaxLevel.ContainsKey(ltKeys[i]))
                            {
                                nNum -= iPreviousData.m_dicNeedMaxLevel[ltKeys[i]];
                            }
                        }
                    }
                }
                
                // Worked example: if the current tier's required levels sum to 40 and the previous
                // tier's sum to 24, nNum is 16; door levels above the previous requirements
                // totalling 8 give a bar value of 0.5. If the two sums are equal, nNum is 0 and
                // the float division yields infinity or NaN instead of throwing.
                var fValue = (float)nCurrAddExp / (float)nNum;
                // No clamping is applied, so the bar gets whatever the division produces.
                m_uiEightDoor_num_bar.value = fValue;
            }
        }

        // 获取经验
        private int EightDoorLevel(DoorInfo door)
        {
            EightDoorData data;
            // The table key is 97000000 plus the door type; a door type with no table row
            // contributes 0.
            var nDoorID = 97000000 + door.nType;
            if (AData<EightDoorData>.Dict.TryGetValue(nDoorID, out data))
            {
                var info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
                // With no info loaded the door counts as no progress.
                if (info == null) return 0;
                AstrotechData iDefaultData;
                // When there is no previous tier, or it has no entry for this door, nDefault stays
                // 0 and the full door level counts; a door at level 7 with a previous requirement
                // of 5 contributes 2.
                var ret = m_iLogic.MoudlePlay.AstrotechLogic.GetPreviousAstrotechData(out iDefaultData);
                var nDefault = 0;
                if (ret && iDefaultData.m_dicNeedMaxLevel != null && iDefaultData.m_dicNeedMaxLevel.ContainsKey(door.nType))
                {
                    nDefault = iDefaultData.m_dicNeedMaxLevel[door.nType];
                }

                // The result can be negative if a door's level is below the previous tier's
                // requirement; the caller adds it without clamping.
                return (door.nLevel - nDefault);
            }

            return 0;
        }

        // 设置当前界面为升级界面
        private void SetUIWithUpgrateLevel()
        {
            // The tier view hides the toggle root and shows the title root, the reverse of the two
            // toggle-based views.
            ToolsForUI.FastSetActive(m_uiToggleRoot, false);
            ToolsForUI.FastSetActive(m_uiTitleRoot, true);
            ToolsForUI.FastSetActive(m_objUpgrateLevelRoot, true);
            ToolsForUI.FastSetActive(m_objReincarnationRoot, false);
            ToolsForUI.FastSetActive(m_objDevourRoot, false);
        }

        // 设置当前界面为轮回界面
        private void SetUIWithReincarnation()
        {
            ToolsForUI.FastSetActive(m_uiToggleRoot, true);
            ToolsForUI.FastSetActive(m_uiTitleRoot, false);
            ToolsForUI.FastSetActive(m_objUpgrateLevelRoot, false);
            ToolsForUI.FastSetActive(m_objReincarnationRoot, true);
            ToolsForUI.FastSetActive(m_objDevourRoot, false);
            // Sets both toggles explicitly so they match the chosen root even when the view was
            // chosen in code rather than by a click.
            m_uiToggleAstrotechProperty.Set(true);
            m_uiToggleDevour.Set(false);
        }

        // 设置当前界面为吞噬界面
        private void SetUIWithDevour()
        {
            ToolsForUI.FastSetActive(m_uiToggleRoot, true);
            ToolsForUI.FastSetActive(m_uiTitleRoot, false);
            ToolsForUI.FastSetActive(m_objUpgrateLevelRoot, false);
            ToolsForUI.FastSetActive(m_objReincarnationRoot, false);
            ToolsForUI.FastSetActive(m_objDevourRoot, true);
            // Mirrors SetUIWithReincarnation, with the root and toggle states swapped.
            m_uiToggleDevour.Set(true);
            m_uiToggleAstrotechProperty.Set(false);
        }

        // 刷新吞噬界面两仪属性列表，判断状态，非当前状态则显示下级属性
        private void LoadAstrotechProp()
        {
            // Switching to the attribute view also drops any gem selection.
            m_iLogic.ClearSelectCells();

            var info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
            // With no info the selection has still been cleared, but the lists are left as they
            // were.
            if (info == null) return;
            // 刷新两仪阴属性
            var ltYinProp = info.iBase.ltYinProp;
            if (ltYinProp != null && ltYinProp.Count > 0)
            {
                var nYinPropCount = ltYinProp.Count;

                // Old items are cleared only inside this branch, so an empty or null attribute
                // list leaves earlier items in place.
                ToolsForUI.ClearPanelList(ref ltYinPropertyItemPanel, m_iLogic);
                ToolsForUI.AddPanelList(ref ltYinPropertyItemPanel, UiLogic, nYinPropCount,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_ReincarnationModel.prefab", m_uiTableAstrotechYinPropertyContent.transform,
                    (item, idx) =>
                    {
                        item.InitLogic(m_iLogic);
                        // Each item gets the current tier and the next-tier description ID for its
                        // side, so it can show what the next tier adds.
                        item.SetItem(ltYinProp[idx], info.iBase.nLevel, E_AstrotechPropType.Yin, nYinPropNextAdditionDescID);
                    });
                // The table is repositioned immediately after the items are added, so they are
                // laid out at once.
                m_uiTableAstrotechYinPropertyContent.Reposition();
            }
            // 刷新两仪阳属性
            var ltYangProp = info.iBase.ltYangProp;
            if (ltYangProp != null && ltYangProp.Count > 0)
            {
                var nYangPropCount = ltYangProp.Count;

                ToolsForUI.ClearPanelList(ref ltYangPropertyItemPanel, m_iLogic);
                ToolsForUI.AddPanelList(ref ltYangPropertyItemPanel, UiLogic, nYangPropCount,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_ReincarnationModel.prefab", m_uiTableAstrotechYangPropertyContent.transform,
                    (item, idx) =>
                    {
                        item.InitLogic(m_iLogic);
                        item.SetItem(ltYangProp[idx], info.iBase.nLevel, E_AstrotechPropType.Yang, nYangPropNextAdditionDescID);
                    });
                m_uiTableAstrotechYangPropertyContent.Reposition();
            }
        }

        // 刷新吞噬界面特效宝石列表
        private void LoadSwallowItem()
        {
            #region 动画
            if (m_uiEffectDevourPanel != null)
            {
                // Any feed effect still showing from an earlier reply is hidden when the list is
                // rebuilt.
                m_uiEffectDevourPanel.SetActive(false);
                
            }
            if (m_uiEffectOneKeyDevourPanel != null)
            {
                m_uiEffectOneKeyDevourPanel.SetActive(false);
                
            }
            #endregion

            // 刷新宝石列表
            if (m_aListControl != null)
            {
                // The setup callback is set before the count refresh, so the new cells are built
                // through SetUpObj.
                m_aListControl.EventSetupObj = SetUpObj;
                m_aListControl.RefreshCellCount(m_iLogic.BagAllJewelPackList.Count, true, true);
                SetNotItemActive();             
                DoShowSwallowUI();
            }
            if (m_uiScrollJewel != null)
            {
                // Scrolls the gem list back to its start after the rebuild.
                m_uiScrollJewel.ResetPosition();
            }
        }

        // 刷新界面升级界面
        private void LoadLevelUp()
        {
            AstrotechData iNextData;
            var info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
            if (info == null) return;
            // At the top tier there is no next tier to compare, so nothing is built and the
            // current labels stay.
            if (info.iBase.nLevel >= OdddoorConfigData.Get().nTwometersMax)
            {
                return;
            }
            AstrotechData iCurrData;
            // Both current and next tier data are required, because the labels, the
            // added-attribute check, the door requirements and the costs compare the two.
            if (!m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out iCurrData))
            {
                return;
            }
            if (!m_iLogic.MoudlePlay.AstrotechLogic.GetNextAstrotechData(out iNextData))
            {
                return;
            }

            m_uiCurrLevelName.text = iCurrData.strName;
            m_uiNextLevelName.text = iNextData.strName;

            var ltYinProp = info.iBase.ltYinProp;
            if (ltYinProp != null && ltYinProp.Count > 0)
            {
                var nYinPropCount = ltYinProp.Count;
                bool bNextLevelAddNewProp = false;
                // 判断是否在两仪升阶的中间时刻，还是刚刚满级，如果还不是最高级且属性个数变了，则说明下一级的属性有了更新
                if (info.iBase.nLevel < OdddoorConfigData.Get().nTwometersMax && iNextData.nYinPropNum > iCurrData.nYinPropNum)
                {
                    // Example: 3 current yin attributes and a next tier with more yin slots give 4
                    // items; the item at index 3 gets a null attribute and false to show the slot
                    // the next tier adds.
                    bNextLevelAddNewProp = true;
                    nYinPropCount++;
                }

                ToolsForUI.ClearPanelList(ref ltLevelUpYinPropertyItemPanel, m_iLogic);
                ToolsForUI.AddPanelList(ref ltLevelUpYinPropertyItemPanel, UiLogic, nYinPropCount,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_ReincarnationModel.prefab", m_uiTableULYinPropertyContent.transform,
                    (item, idx) =>
                    {
                        item.InitLogic(m_iLogic);
                        // 如果升级，判断是否有下一级的额外属性
                        if (idx == (nYinPropCount - 1) && bNextLevelAddNewProp)
                        {
                            // The extra slot has no attribute data, so it is passed null together
                            // with the false flag that the other items get as true.
                            item.SetItem(null, info.iBase.nLevel, E_AstrotechPropType.Yin, false, nYinPropNextAdditionDescID);
                        }
                        else
                        {
                            item.SetItem(ltYinProp[idx], info.iBase.nLevel, E_AstrotechPropType.Yin, true, nYinPropNextAdditionDescID);
                        }
                    });
                m_uiTableULYinPropertyContent.Reposition();
            }
            // 刷新两仪阳属性
            var ltYangProp = info.iBase.ltYangProp;
            if (ltYangProp != null && ltYangProp.Count > 0)
            {
                var nYangPropCount = ltYangProp.Count;
                bool bNextLevelAddNewProp = false;
                // 判断是否在两仪升阶的中间时刻，还是刚刚满级，如果还不是最高级且属性个数变了，则说明下一级的属性有了更新
                if (info.iBase.nLevel < OdddoorConfigData.Get().nTwometersMax && iNextData.nYangPropNum > iCurrData.nYangPropNum)
                {
                    // The yang side uses the same one-extra-slot rule, based on its own attribute
                    // counts.
                    bNextLevelAddNewProp = true;
                    nYangPropCount++;
                }

                ToolsForUI.ClearPanelList(ref ltLevelUpYangPropertyItemPanel, m_iLogic);
                ToolsForUI.AddPanelList(ref ltLevelUpYangPropertyItemPanel, UiLogic, nYangPropCount,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_ReincarnationModel.prefab", m_uiTableULYangPropertyContent.transform,
                    (item, idx) =>
                    {
                        item.InitLogic(m_iLogic);
                        // 如果升级，判断是否有下一级的额外属性
                        if (idx == (nYangPropCount - 1) && bNextLevelAddNewProp)
                        {
                            item.SetItem(null, info.iBase.nLevel, E_AstrotechPropType.Yang, false, nYangPropNextAdditionDescID);
                        }
                        else
                        {
                            item.SetItem(ltYangProp[idx], info.iBase.nLevel, E_AstrotechPropType.Yang, true, nYangPropNextAdditionDescID);
                        }
                    });
                m_uiTableULYangPropertyContent.Reposition();
            }
            // 刷新八门属性
            if (info.dicDoorInfo.Count > 0 && iNextData.m_dicNeedMaxLevel != null)
            {
                // The next tier's required door levels are copied into a list so the row builder
                // can index them; rows follow the dictionary's enumeration order.
                List<IdAndIntValue> ltNeedMaxLevel = new List<IdAndIntValue>();
                foreach (var kv in iNextData.m_dicNeedMaxLevel)
                {
                    IdAndIntValue value = new IdAndIntValue();
                    value.nID = kv.Key;
                    value.nValue = kv.Value;
                    ltNeedMaxLevel.Add(value);
                }
                AstrotechData iCurrAstrotechData;
                if (m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out iCurrAstrotechData))
                {
                    // The door rows are built only when current-tier data is found again.
                    ToolsForUI.ClearPanelList(ref ltLevelUpEightDoorPropertyItemPanel, m_iLogic);
                    ToolsForUI.AddPanelList(ref ltLevelUpEightDoorPropertyItemPanel, UiLogic, ltNeedMaxLevel.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_LevleUpModel.prefab", m_uiTableULEightDoorPropertyContent.transform,
                        (item, idx) =>
                        {
                        item.SetItem(ltNeedMaxLevel[idx]);
                        });
                    m_uiTableULEightDoorPropertyContent.Reposition();
                }
            }
            // 刷新消耗
            if (m_uiTableULConsumeContent != null && iNextData.itemCost != null && iNextData.itemCost.Count > 0)
            {
                // Each cost row is built from the next tier's cost list, using the cost's ID for
                // the item and its value for the amount.
                var nCount = iNextData.itemCost.Count;

                ToolsForUI.ClearPanelList(ref ltLevelUpConsumeItemPanel, m_iLogic);
                ToolsForUI.AddPanelList(ref ltLevelUpConsumeItemPanel, UiLogic, nCount,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", m_uiTableULConsumeContent.transform,
                    (item, idx) =>
                    {
                        // Cost rows are initialized and wired for clicks through CGameMaster's
                        // module, unlike the feed resource panel, which uses the logic's module.
                        item.UiLogic = UiLogic;
                        item.Init();
                        item.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic, null, false);
                        ItemBaseData iBaseData;
                        // A cost whose ID is missing from the item table leaves its row without
                        // item data.
                        if (AData<ItemBaseData>.Dict.TryGetValue(iNextData.itemCost[idx].nID, out iBaseData))
                        {
                            item.SetItemData(iBaseData, iNextData.itemCost[idx].nValue, true);
                        }
                    });
                m_uiTableULConsumeContent.Reposition();
            }
            // The parent table is repositioned after the child tables so it uses their new sizes.
            m_uiTableULPropertyContent.Reposition();
            // Scrolls the comparison back to its top after the layout is rebuilt.
            m_uiScrollUpgrateLeve.ResetPosition();
            // The level-shortage tip is updated every time the tier view is built.
            CheckEnoughRolePeakLevel();
        }

        #endregion

        #region #list control

        /// <summary>
        /// Reuses a queued cell when one is available and loads a new prefab otherwise; returns
        /// null for indexes past the end of the gem list.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            // The list control may ask for more cells than there are gems; those indexes get no
            // cell.
            if (nIndex >= m_iLogic.BagAllJewelPackList.Count)
            {
                return null;
            }
            GameObject objCell = null;
            if (m_aListControl.CellQueue.Count > 0)
            {
                // Pooled cells come from the list control's queue, so a cell can hold data from
                // another gem until SetItem below overwrites it.
                objCell = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                objCell = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMainGem_itemModel.prefab", m_aListControl.transform);              
            }

            if (objCell != null)
            {
                var script = objCell.GetComponent<UiAstrotechGemPanel>();
                if (script != null)
                {
                    // The cell is told its index as well as its pack, and that index is passed
                    // back through OnClickEvt.
                    script.SetItem(m_iLogic.BagAllJewelPackList[nIndex], nIndex);
                    // Selection state lives on the pack data, not on the cell, so recycled cells
                    // show the right state.
                    script.Selected = m_iLogic.BagAllJewelPackList[nIndex].bSelect;
                    // The click handler is reassigned on every setup, so a reused cell never calls
                    // an earlier handler.
                    script.OnClickEvt = OnClickJewelItem;
                }
                return objCell;
            }
            else
            {
                return null;
            }
        }

        // 当ListControl不用时，需要对已有的所有panel做释放
        private void ReleaseListControl()
        {
            if (m_aListControl != null)
            {
                // The list control hands each of its cells to OnItemRelease.
                m_aListControl.Release(OnItemRelease);
            }
        }


        private void OnItemRelease(GameObject aObj)
        {
            var script = aObj.GetComponent<UiAstrotechGemPanel>();
            if (script != null)
            {
                script.Release();

                // Each cell is released and deselected, and then removed through UiLogic.
                script.Selected = false;
            }
            UiLogic.RemovePanel(aObj);
        }

        private void OnClickJewelItem(CItemBasePack pack, int nIndex)
        {
            // Clicks are ignored while a feed is pending, because the list is about to be rebuilt.
            if (m_bDoDevouring) return;
            int nSelectConsume;
            // The cost check runs for both selecting and deselecting, because it also returns the
            // current selection total that both branches need.
            var nCurrConsume = m_iLogic.GetOneJewelConsumeAnima(pack);
            var nAnimaOwn = CheckEnoughAnima(nCurrConsume, out nSelectConsume);
            int nNewConsume;
            // Selecting is refused when the total would exceed the owned resource; deselecting is
            // always allowed.
            if (!pack.bSelect)
            {
                if (!nAnimaOwn)
                {
                    m_iLogic.MoudlePlay.ShowNotice(90161712);
                    return;
                }
                // The running total is the previous selection total plus or minus this gem's cost,
                // computed before the selection set changes.
                nNewConsume = nSelectConsume + nCurrConsume;
            }
            else
            {
                // Deselecting takes this gem's cost off the running total without any limit check.
                nNewConsume = nSelectConsume - nCurrConsume;
            }
            pack.bSelect = !pack.bSelect;
            // The selection list is toggled by membership instead of by the new flag, so the flag
            // and the list can disagree if they were out of step before.
            if (m_iLogic.selectedCells.Contains(pack))
            {
                // Membership in selectedCells is what the feed request uses, so this list must
                // follow the flag flip above.
                m_iLogic.selectedCells.Remove(pack);
            }
            else
            {
                m_iLogic.selectedCells.Add(pack);
            }
            // The display gets the running total computed here rather than one recomputed by the
            // logic.
            ResetSmallItem(nNewConsume);
            // Redraws the visible cells so the changed selection shows.
            RefreshListControl();
        }

        private void RefreshListControl()
        {
            if (m_aListControl != null)
            {
                m_aListControl.Refresh(false);
            }
        }

        // 是否能够容纳选中的灵气
        private bool CheckEnoughAnima(int nCurPackConsume, out int nSelectedConsume)
        {
            // 包裹灵气总数
            var nAnimaOwn = m_iLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aConfig.aItemData.iId);

            // 已经选择的，计算已经选中的，但是不包括当前选中状态交替的
            nSelectedConsume = m_iLogic.GetNeedConsumeAnima();
            // Worked example: with 100 owned, 70 already selected and a gem costing 40, the sum of
            // 110 exceeds the owned amount and selection is refused; a cost of 30 gives exactly
            // 100 and is allowed.
            if (nSelectedConsume + nCurPackConsume > nAnimaOwn)
            {
                // The limit is inclusive: a total equal to the owned amount is still allowed.
                return false;
            }
            return true;
        }

        // 重新刷新下方灵气的值
        private void ResetSmallItem(int nUseNum)
        {
            // m_aConfig is set only in InitUI when the cost item exists in the table; without it
            // the resource display is never updated.
            if (m_aConfig != null)
            {
                // Only the use number changes; the rest of the display settings set in InitUI are
                // passed again unchanged.
                m_aConfig.nUseNum = nUseNum;
                m_aSmallItemPane.SetData(m_aConfig, m_iLogic.MoudlePlay, 0, E_WeightOrLevel.RealWeight, true);
            }
        }

        #endregion

        #region #update

        private void OnUpdateMaterial(int nItemId)
        {
            // Material updates during a feed are skipped, because the finish coroutine refreshes
            // the list itself after its animations.
            if (m_bDoDevouring) return;
            // Any material change reloads the whole gem list from the bag, whatever the item ID.
            m_iLogic.LoadAllOwnSwallowItem();
          
            if (m_aListControl != null)
            {
                // Resizes the list to the reloaded bag, then updates the no-item marker and the
                // item groups.
                m_aListControl.RefreshCellCount(m_iLogic.BagAllJewelPackList.Count, false, true);
                SetNotItemActive();
                DoShowSwallowUI();
            }
            // The bar is refreshed too, because door data may have changed with the material
            // update.
            RefreshProgress();
        }

        private void DoShowSwallowUI()
        {
            // One logic check decides both groups, so exactly one of them is shown when both are
            // assigned.
            bool bHaveSwallowItem = m_iLogic.MoudlePlay.AstrotechLogic.CheckEnoughAstrotechSwallowItem();           

            if (m_iTranHavaItemRoot != null)
            {
                ToolsForUI.FastSetActive(m_iTranHavaItemRoot.gameObject, bHaveSwallowItem);
            }
            if (m_iTranNoItemRoot != null)
            {
                ToolsForUI.FastSetActive(m_iTranNoItemRoot.gameObject, !bHaveSwallowItem);
            }

        }

        private void CheckEnoughRolePeakLevel()
        {
            if (m_uiLevelUpErrorTips == null) return;
            // Uses the same role-level check and message ID as the notice in OnUpgrateLevelClick,
            // but shows the result in the tip label.
            if (m_iLogic.MoudlePlay.AstrotechLogic.CheckEnoughRolePeakLevel())
            {
                m_uiLevelUpErrorTips.text = string.Empty;
            }
            else
            {
                var level = m_iLogic.MoudlePlay.AstrotechLogic.GetNeedRolePeakLevel();
                // When the required level is -1 the label keeps whatever text it had before.
                if (level != -1)
                {
                    m_uiLevelUpErrorTips.text = CTools.GetTextByStrID(90161916, level);
                }
            }
        }
#endregion
    }
}
