/*
 * Drives the wing soul-feather panel from a WingSoulFeatherModel, showing one of two layouts
 * depending on whether the feather is activated. Unactivated, it lists the base properties and
 * shows either an activate button or a tip. Activated, two toggles pick a strengthen tab (level,
 * exp bar, properties, single cost item) or an awaken tab (awaken entries, costs or a
 * level-condition tip). SetUp rebuilds the visible layout and runs after model setup, on OnUpdate
 * and when a toggle changes the model's tab state. Material and coin events only refresh the red
 * points and cost labels, and button clicks are forwarded to the UiWingLogic cast in Init.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 魂羽面板
    /// </summary>
    public class UiWingHunYuPanel : UiDataModelBasePanel<WingSoulFeatherModel>
    {
        #region 未激活
        /// <summary>
        /// Widgets shown only while aSoulFeatherInfo.bActivateState is false; SetUp toggles
        /// m_objUnActive against m_objActive.
        /// </summary>
        [Header("未激活")]
        [SerializeField]
        [Tooltip("未激活Root")]
        private GameObject m_objUnActive = null;

        [SerializeField]
        [Tooltip("未激活属性列表")]
        private UITable m_tablePropUnActive = null;

        [SerializeField]
        [Tooltip("未激活属性ScrollView")]
        private UIScrollView m_ScrollViewUnActive = null;

        [SerializeField]
        [Tooltip("属性None")]
        private GameObject m_objEmpty = null;

        [SerializeField]
        [Tooltip("激活提示")]
        private GameObject m_objTip = null;

        [SerializeField]
        [Tooltip("激活按键")]
        private GameObject m_btnActive = null;

        [SerializeField]
        [Tooltip("激活提示")]
        private UILabel m_uiTip;
        #endregion

        #region 已激活
        /// <summary>
        /// Root of the activated layout and the two tab toggles; which tab root is visible follows
        /// Model.eUiState, not the toggles' own state.
        /// </summary>
        [Header("已激活")]

        [SerializeField]
        [Tooltip("已激活Root")]
        private GameObject m_objActive;

        [SerializeField]
        [Tooltip("铸魂toggle")]
        private UIToggle m_toggleZhuHun;

        [SerializeField]
        [Tooltip("觉醒toggle")]
        private UIToggle m_toggleJueXing;

        [SerializeField]
        [Tooltip("铸魂红点")]
        private GameObject m_objZhuHunRedPoint;

        [SerializeField]
        [Tooltip("觉醒红点")]
        private GameObject m_objJueXingRedPoint;

        [SerializeField]
        [Tooltip("铸魂Root")]
        private GameObject m_objZhuHun;

        [SerializeField]
        [Tooltip("觉醒Root")]
        private GameObject m_objJueXing;
        #endregion
        #region 铸魂部分
        /// <summary>
        /// Strengthen-tab widgets; cost, exp and both buttons are hidden and m_objMax shown once
        /// Model.bIsMaxStrengthenLv is true.
        /// </summary>
        [Header("已激活-铸魂")]

        [SerializeField]
        [Tooltip("铸魂等级")]
        private UILabel m_uiLevelLabel;

        [SerializeField]
        [Tooltip("铸魂属性列表")]
        private UITable m_tablePropZH = null;

        [SerializeField]
        [Tooltip("铸魂属性ScrollView")]
        private UIScrollView m_ScrollViewZH = null;

        [SerializeField]
        [Tooltip("铸魂Exp")]
        private UIProgressBar m_uiExpProgressBar;

        [SerializeField]
        [Tooltip("铸魂ExpLabel")]
        private UILabel m_uiExpLabel;

        [SerializeField]
        [Tooltip("满级显示")]
        private GameObject m_objMax;
        /// <summary>
        /// Cost and owned sprites and labels are filled by ResetRedPoints rather than SetUp, so
        /// item or coin changes refresh them without a full rebuild.
        /// </summary>
        [SerializeField]
        [Tooltip("消耗Root")]
        private GameObject m_objCost;
        [SerializeField]
        [Tooltip("消耗Sprite")]
        private RenlabexUISprite m_uiCostSprite;

        [SerializeField]
        [Tooltip("拥有Sprite")]
        private RenlabexUISprite m_uiHaveSprite;

        [SerializeField]
        [Tooltip("消耗Label")]
        private UILabel m_uiCostLabel;

        [SerializeField]
        [Tooltip("拥有Label")]
        private UILabel m_uiHaveLabel;

        [SerializeField]
        [Tooltip("铸魂按键")]
        private GameObject m_btnZhuHun;

        [SerializeField]
        [Tooltip("铸魂经验按键")]
        private GameObject m_btnGetExp;
        #endregion

        #region 觉醒部分
        /// <summary>
        /// Awaken-tab widgets; SetUp shows either the cost root with its button or the condition
        /// tip, never both.
        /// </summary>
        [Header("已激活-觉醒")]

        [SerializeField]
        [Tooltip("觉醒属性列表")]
        private UITable m_tablePropJX = null;

        [SerializeField]
        [Tooltip("觉醒属性ScrollView")]
        private UIScrollView m_ScrollViewJX = null;

        [SerializeField]
        [Tooltip("不可觉醒显示")]
        private GameObject m_objJXTip;

        [SerializeField]
        [Tooltip("不可觉醒显示Tip")]
        private UILabel m_uiJXTipLabel;

        [SerializeField]
        [Tooltip("觉醒消耗Root")]
        private GameObject m_objCostRoot;

        [SerializeField]
        [Tooltip("觉醒消耗Table")]
        private UITable m_tableCosts;

        [SerializeField]
        [Tooltip("觉醒按键")]
        private GameObject m_btnActiveJX;
        #endregion
        #region 缓存数据

        /// <summary>
        /// Child panel lists filled through ToolsForUI.AddPanelList and freed through
        /// ClearPanelList in Release; they are reused across refreshes.
        /// </summary>
        private List<UiWingQianghuaPropPanel> m_ltUnActiveProps = null;
        private List<UiWingQianghuaPropPanel> m_ltPropertys = null;
        private List<UiWingHunYuAwakenPropPanel> m_ltAwakenProps = null;
        private List<UiCommonSmallItemPanel> m_ltCosts = null;

        #endregion

        #region 性能相关缓存

        /// <summary>
        /// Holds the ltStrengthenProps instance last drawn; SetUp compares references and rebuilds
        /// the strengthen list only when the model hands over a different list object.
        /// </summary>
        private List<IdAndIntValue> m_ltPropCache = null;

        #endregion
        /// <summary>
        /// UiLogic cast to UiWingLogic in Init; every click handler dereferences it, so clicks are
        /// only valid between Init and Release.
        /// </summary>
        private UiWingLogic m_iLogic;

        #region 生命周期
        /// <summary>
        /// Re-lays out the unactivated property table and rewinds its scroll view each time the
        /// panel is enabled, so the list starts at the top when shown again; skipped while
        /// activated or before a model exists.
        /// </summary>
        private void OnEnable()
        {
            if(Model != null && Model.aSoulFeatherInfo != null && !Model.aSoulFeatherInfo.bActivateState)
            {
                if (m_tablePropUnActive)
                {
                    m_tablePropUnActive.Reposition();
                }
                if (m_ScrollViewUnActive)
                {
                    m_ScrollViewUnActive.ResetPosition();
                }
            }
        }
        /// <summary>
        /// Puts each of the three scroll views' UIPanels one above UiLogic.WindowDepth after the
        /// base call, e.g. window depth 20 gives 21, so the clipped lists draw above the window's
        /// own panel.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if(m_ScrollViewUnActive != null)
            {
                UIPanel pnl = m_ScrollViewUnActive.GetComponent<UIPanel>();
                if(pnl != null)
                {
                    pnl.depth = UiLogic.WindowDepth + 1;
                }
            }

            if(m_ScrollViewZH != null)
            {
                UIPanel pnl = m_ScrollViewZH.GetComponent<UIPanel>();
                if (pnl != null)
                {
                    pnl.depth = UiLogic.WindowDepth + 1;
                }
            }

            if(m_ScrollViewJX != null)
            {
                UIPanel pnl = m_ScrollViewJX.GetComponent<UIPanel>();
                if (pnl != null)
                {
                    pnl.depth = UiLogic.WindowDepth + 1;
                }
            }
        }
        /// <summary>
        /// Subscriptions made here must stay paired with the removals in Release, or the handlers
        /// keep firing on a released panel.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiWingLogic;

            CLogicItem pLogicItem = CGameMaster.Instance.MoudlePlay.ItemLogic;
            pLogicItem.EventUpdateMaterial += OnUpdateMaterial;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged +=OnCoinNumChanged;

            ToolsForUI.AddClickEvent(m_btnActiveJX, OnClickAwaken);
            ToolsForUI.AddClickEvent(m_btnActive, OnClickActive);
            ToolsForUI.AddClickEvent(m_btnZhuHun, OnClickStrengthen);
            ToolsForUI.AddClickEvent(m_btnGetExp, OnClickGetExp);
            ToolsForUI.AddClickEvent(m_toggleZhuHun, OnClickToggleZhuHun);
            ToolsForUI.AddClickEvent(m_toggleJueXing, OnClickToggleJueXing);

            // Runs last so the nested scroll panels get their depth once UiLogic is available.
            SetWindowDepth(UiLogic.WindowDepth);
        }

        
        /// <summary>
        /// First full draw happens here, after the base class has attached the model.
        /// </summary>
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            SetUp();
        }
        /// <summary>
        /// Nulling m_ltPropCache after clearing m_ltPropertys makes the next SetUp see a list
        /// mismatch and rebuild the strengthen properties.
        /// </summary>
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic);
            m_ltPropCache = null;

            ToolsForUI.ClearPanelList(ref m_ltUnActiveProps, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltAwakenProps, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltCosts, UiLogic);

            // Removes the same handlers Init added, using the same event sources.
            CLogicItem pLogicItem = CGameMaster.Instance.MoudlePlay.ItemLogic;
            pLogicItem.EventUpdateMaterial -= OnUpdateMaterial;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= OnCoinNumChanged;

            m_iLogic = null;

            base.Release();
        }

        /// <summary>
        /// Any update notification triggers a full SetUp redraw.
        /// </summary>
        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);

            SetUp();
        }

       
        protected override void OnCustomNotify(int notifyId, params object[] pars)
        {
            base.OnCustomNotify(notifyId, pars);
        }


        #endregion

        /// <summary>
        /// Returns without touching any widget when aSoulFeatherInfo is null, so the previous
        /// layout stays on screen.
        /// </summary>
        private void SetUp()
        {
            if (Model.aSoulFeatherInfo == null)
            {
                return;
            }
            CommonDesigner.SetObjectVisable(m_objUnActive, !Model.aSoulFeatherInfo.bActivateState);
            CommonDesigner.SetObjectVisable(m_objActive, Model.aSoulFeatherInfo.bActivateState);

            // Activated branch: Model.eUiState picks the tab, and the toggles are set to match it
            // so tab visibility and toggle state agree.
            if (Model.aSoulFeatherInfo.bActivateState)
            {
                //铸魂还是觉醒
                bool bZhuhun = Model.eUiState == WingSoulFeatherModel.E_StrengthenOrAwaken.Strengthen;

                CommonDesigner.SetObjectVisable(m_objZhuHun, bZhuhun);
                CommonDesigner.SetObjectVisable(m_objJueXing, !bZhuhun);
                if(m_toggleZhuHun != null)
                {
                    m_toggleZhuHun.Set(bZhuhun);
                }
                if(m_toggleJueXing != null)
                {
                    m_toggleJueXing.Set(!bZhuhun);
                }
                // Red points and strengthen cost labels are refreshed on every SetUp, not only on
                // item or coin events.
                ResetRedPoints();
                if (bZhuhun)
                {
                    //更新魂羽主界面根据当前魂羽等级更改:魂羽等级变化
                    if (m_uiLevelLabel != null)
                    {
                        // Localized template filled with the localized feather name (hy_name is
                        // itself a text ID) and the current level.
                        m_uiLevelLabel.text = CTools.GetTextByStrID(90176966, CTools.GetTextByStrID(Model.aSoulFeatherInfo.MainData.hy_name), Model.nCurLevel);
                    }
                    if(m_tablePropZH != null && Model.ltStrengthenProps != null)
                    {
                        // Skips re-creating property panels when the same list object is already
                        // drawn, so a repeated refresh does not rebuild them.
                        if(m_ltPropCache != Model.ltStrengthenProps)
                        {
                            ToolsForUI.AddPanelList(ref m_ltPropertys, UiLogic, Model.ltStrengthenProps.Count,
                                "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightQH_PrepertyModel.prefab",
                                m_tablePropZH.transform,
                                OnSetupPropStrengthen);

                            m_tablePropZH.Reposition();
                        }
                    }
                    else
                    {
                        // Missing table or property list empties the strengthen panels instead of
                        // leaving stale rows.
                        ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic);
                    }
                    // Scroll position is reset on every refresh; the cache reference is recorded
                    // afterwards so the next call can compare against it.
                    if(m_ScrollViewZH != null)
                    {
                        m_ScrollViewZH.ResetPosition();
                    }
                    //属性是否刷新过
                    m_ltPropCache = Model.ltStrengthenProps;
                 
                    //更新强化信息
                    CommonDesigner.SetObjectVisable(m_objMax, Model.bIsMaxStrengthenLv);

                    // At max level, m_objMax is shown and cost, exp display and both strengthen
                    // buttons are hidden; below max, the reverse.
                    CommonDesigner.SetObjectVisable(m_objCost, !Model.bIsMaxStrengthenLv);

                    CommonDesigner.SetObjectVisable(m_uiExpProgressBar, !Model.bIsMaxStrengthenLv);
                    CommonDesigner.SetObjectVisable(m_uiExpLabel, !Model.bIsMaxStrengthenLv);
                    //更新强化按键状态
                    CommonDesigner.SetObjectVisable(m_btnZhuHun, !Model.bIsMaxStrengthenLv);
                    CommonDesigner.SetObjectVisable(m_btnGetExp, !Model.bIsMaxStrengthenLv);

                    if (!Model.bIsMaxStrengthenLv)
                    {
                        if(m_uiExpProgressBar != null)
                        {
                            // Fill ratio is current exp over the level's upper limit, e.g. 30 exp
                            // with hz_upperlimit 120 gives 0.25; the float cast keeps it from
                            // becoming integer division.
                            m_uiExpProgressBar.value = (float)Model.aSoulFeatherInfo.nStrengthenExp / Model.aSoulFeatherInfo.StrengthenData.hz_upperlimit;
                        }
                        if(m_uiExpLabel != null)
                        {
                            // Label uses a localized template with current exp and upper limit as
                            // its two arguments.
                            m_uiExpLabel.text = CTools.GetTextByStrID(90098343, Model.aSoulFeatherInfo.nStrengthenExp,
                                Model.aSoulFeatherInfo.StrengthenData.hz_upperlimit);
                        }
                    }
                }
                else
                {
                    // One awaken row per ID in MainData.hy_jx, rebuilt on every awaken-tab
                    // refresh; OnSetupPropAwaken resolves each ID.
                    if(m_tablePropJX != null && Model.aSoulFeatherInfo.MainData.hy_jx != null)
                    {
                        ToolsForUI.AddPanelList(ref m_ltAwakenProps, UiLogic, Model.aSoulFeatherInfo.MainData.hy_jx.Length,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightALLQH_State2PrepertyModel2.prefab",
                            m_tablePropJX.transform,
                            OnSetupPropAwaken);
                        m_tablePropJX.Reposition();
                    }
                    else
                    {
                        ToolsForUI.ClearPanelList(ref m_ltAwakenProps, UiLogic);
                    }
                    if(m_ScrollViewJX != null)
                    {
                        m_ScrollViewJX.ResetPosition();
                    }
                    // A next awaken ID of 0 means none remains, which leads to the final else
                    // where tip, costs and button are all hidden.
                    if (Model.aSoulFeatherInfo.GetNextAwakenId() != 0)
                    {
                        // A non-empty cost array means the next awakening can be paid for, so
                        // costs and the button show; otherwise the level-condition tip is shown
                        // instead.
                        if (Model.arrAwakenCost != null && Model.arrAwakenCost.Length > 0)
                        {
                            //显示所需
                            CommonDesigner.SetObjectVisable(m_objJXTip, false);
                            CommonDesigner.SetObjectVisable(m_objCostRoot, true);
                            CommonDesigner.SetObjectVisable(m_btnActiveJX, true);

                            if (m_tableCosts != null && Model.arrAwakenCost != null)
                            {
                                // Each cost slot is initialised, given a click handler at the SiJi
                                // window level, then filled with the item and required count; an
                                // item ID missing from ItemBaseData.Dict leaves the slot without
                                // item data.
                                ToolsForUI.AddPanelList(ref m_ltCosts, UiLogic, Model.arrAwakenCost.Length,
                                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab",
                                    m_tableCosts.transform,
                                    (aPanel, nIndex) =>
                                    {
                                        aPanel.UiLogic = UiLogic;
                                        aPanel.Init();
                                        aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic,
                                          null, false, BomberUiLogicBase.E_UIWindow_Level.eUI_Window_Level_SiJi);

                                        ItemBaseData item;
                                        if (ItemBaseData.Dict.TryGetValue(Model.arrAwakenCost[nIndex].nItemDataID, out item))
                                            aPanel.SetItemData(item, Model.arrAwakenCost[nIndex].nNumber);
                                    });
                                m_tableCosts.Reposition();
                            }
                        }
                        else
                        {
                            //升级条件
                            CommonDesigner.SetObjectVisable(m_objJXTip, true);
                            CommonDesigner.SetObjectVisable(m_objCostRoot, false);
                            CommonDesigner.SetObjectVisable(m_btnActiveJX, false);

                            // Tip text comes from the next awaken entry's hz_level_condition; if
                            // that ID is missing from the table, the label keeps its previous
                            // text.
                            if (m_uiJXTipLabel != null)
                            {
                                WingsSoulFeatherAwakenData data;
                                if(WingsSoulFeatherAwakenData.Dict.TryGetValue(Model.aSoulFeatherInfo.GetNextAwakenId(), out data)
                                    && data != null)
                                {
                                    m_uiJXTipLabel.text = CTools.GetTextByStrID(90176967, data.hz_level_condition);
                                }
                            }
                        }
                    }
                    else
                    {
                        // All awakenings are done, so tip, cost root and awaken button are all
                        // hidden.
                        CommonDesigner.SetObjectVisable(m_objJXTip, false);
                        CommonDesigner.SetObjectVisable(m_objCostRoot, false);
                        CommonDesigner.SetObjectVisable(m_btnActiveJX, false);
                    }
                }
            }
            else
            {
                //刷新属性
                if(m_tablePropUnActive != null && Model.ltMainProps != null && Model.ltMainProps.Count > 0)
                {
                    // Unactivated branch: rows are built only for a non-empty ltMainProps;
                    // otherwise the list is cleared and the empty placeholder shown.
                    CommonDesigner.SetObjectVisable(m_objEmpty, false);
                    ToolsForUI.AddPanelList(ref m_ltUnActiveProps, UiLogic, Model.ltMainProps.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightQH_PrepertyModel.prefab",
                        m_tablePropUnActive.transform,
                        OnSetupPropUnActive);
                    m_tablePropUnActive.Reposition();
                }
                else
                {
                    ToolsForUI.ClearPanelList(ref m_ltUnActiveProps, UiLogic);
                    CommonDesigner.SetObjectVisable(m_objEmpty, true);
                }
                if (m_ScrollViewUnActive != null)
                {
                    m_ScrollViewUnActive.ResetPosition();
                }
                //激活
                //刷新激活按键
                CommonDesigner.SetObjectVisable(m_btnActive, Model.bIsCanActivate);

                //刷新激活Tip
                CommonDesigner.SetObjectVisable(m_objTip, !Model.bIsCanActivate);

                // Tip text is a localized template filled with the localized feather name, set
                // whether or not the tip is visible.
                if(m_uiTip != null)
                {
                    m_uiTip.text = CTools.GetTextByStrID(90177098, CTools.GetTextByStrID(Model.aSoulFeatherInfo.MainData.hy_name));
                }
            }
        }

        /// <summary>
        /// Fills one strengthen property row and marks it as changed when an earlier value list
        /// exists and this entry differs from it.
        /// </summary>
        private void OnSetupPropStrengthen(UiWingQianghuaPropPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();

            if (nIndex < Model.ltStrengthenProps.Count && Model.ltStrengthenProps[nIndex] != null)
            {
                // Highlighting needs a non-empty old list; a missing or empty one means a first
                // draw, so no row is flagged.
                bool bIsUpdate = Model.ltStrengthenPropsOld != null && Model.ltStrengthenPropsOld.Count > 0;
                int nOldValue = 0;
                // An index past the end of the old list keeps nOldValue at 0, so a new entry
                // counts as changed when its value is not 0.
                if (Model.ltStrengthenPropsOld != null && nIndex < Model.ltStrengthenPropsOld.Count)
                {
                    nOldValue = Model.ltStrengthenPropsOld[nIndex].nValue;
                }
                var val = Model.ltStrengthenProps[nIndex];
                //是否刷新
                if (bIsUpdate)
                {
                    // Example: old 100, new 120 flags the row and passes 100 as the old value;
                    // equal values clear the flag.
                    bIsUpdate = val.nValue != nOldValue;
                }

                aPanel.Setup(val.nID, val.nValue, bIsUpdate, nOldValue);
            }


        }
        /// <summary>
        /// 设置觉醒属性UiPanel
        /// </summary>
        /// <param name="aPanel"></param>
        /// <param name="nIndex"></param>
        private void OnSetupPropAwaken(UiWingHunYuAwakenPropPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // Index lines up with the AddPanelList count taken from hy_jx.Length in SetUp.
            int nAwakenId = Model.aSoulFeatherInfo.MainData.hy_jx[nIndex];
            // Active means the awaken ID is in the feather's already-awakened list; a null list
            // means none are active.
            bool bIsActive = Model.aSoulFeatherInfo.ltAwakenIds != null &&
                Model.aSoulFeatherInfo.ltAwakenIds.Contains(nAwakenId);
            WingsSoulFeatherAwakenData data;
            if (WingsSoulFeatherAwakenData.Dict.TryGetValue(nAwakenId, out data) && data != null)
            {
                // Level condition met when the required level is at most the current level, e.g.
                // condition 10 with level 12 gives true; rows whose ID is missing from the table
                // are only initialised.
                bool bIsUp = data.hz_level_condition <= Model.nCurLevel;

                aPanel.SetUp(data, bIsActive, bIsUp);
            }
        }
        /// <summary>
        /// 设置未激活属性UiPanel
        /// </summary>
        /// <param name="aPanel"></param>
        /// <param name="nIndex"></param>
        private void OnSetupPropUnActive(UiWingQianghuaPropPanel aPanel,int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // Bounds and null checks leave a row only initialised if the list changed under it.
            if (nIndex < Model.ltMainProps.Count && Model.ltMainProps[nIndex] != null)
            {
                var val = Model.ltMainProps[nIndex];
                aPanel.Setup(val.nID, val.nValue);
            }
        }

        /// <summary>
        /// Red points come from IsCanStrengthen and IsCanAwaken on the next awaken ID; the cost
        /// section only runs while activated, on the strengthen tab and below max level.
        /// </summary>
        private void ResetRedPoints()
        {
            if(Model != null && Model.aSoulFeatherInfo != null)
            {
                CommonDesigner.SetObjectVisable(m_objZhuHunRedPoint,
                    Model.aSoulFeatherInfo.IsCanStrengthen());
                CommonDesigner.SetObjectVisable(m_objJueXingRedPoint,
                    Model.aSoulFeatherInfo.IsCanAwaken(Model.aSoulFeatherInfo.GetNextAwakenId()));

                //刷新铸魂消耗
                if (Model.aSoulFeatherInfo.bActivateState
                    && Model.eUiState == WingSoulFeatherModel.E_StrengthenOrAwaken.Strengthen
                    && !Model.bIsMaxStrengthenLv)
                {
                    // Only the first strengthen cost entry is shown; its icon goes to both the
                    // cost and owned sprites.
                    ItemNeed[] items = Model.arrStrengthenCost;
                    if (items != null && items.Length > 0)
                    {
                        var val = items[0];
                        if (val.aItemData != null)
                        {
                            SetIcon(m_uiCostSprite, val.aItemData.icon);
                            SetIcon(m_uiHaveSprite, val.aItemData.icon);
                        }

                        // Owned count is read fresh from item logic on each call, which is why
                        // material and coin events route here.
                        int nHave = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(val.nItemDataID, true);

                        if(m_uiCostLabel != null)
                        {
                            m_uiCostLabel.text = val.nNumber.ToString();
                        }
                        if(m_uiHaveLabel != null)
                        {
                            // An owned count below the requirement is wrapped in an NGUI colour
                            // tag so the shortage stands out; enough stock shows the plain number.
                            if(nHave < val.nNumber)
                            {
                                m_uiHaveLabel.text = string.Format("[fe4366]{0}[-]", nHave);
                            }
                            else
                            {
                                m_uiHaveLabel.text = nHave.ToString();
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Item changes only re-evaluate red points and cost labels, not the full layout.
        /// </summary>
        private void OnUpdateMaterial(int nItemId)
        {
            ResetRedPoints();
        }

        /// <summary>
        /// Coin changes refresh the same way; the coin type and values are not used.
        /// </summary>
        private void OnCoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            ResetRedPoints();
        }


        #region 事件相关

        /// <summary>
        /// Click handlers forward to UiWingLogic and hold no panel state; the result comes back
        /// through OnUpdate.
        /// </summary>
        private void OnClickAwaken(GameObject go)
        {
            m_iLogic.OnClickAwaken();
        }
        private void OnClickActive(GameObject go)
        {
            m_iLogic.OnClickActive();
        }
        private void OnClickStrengthen(GameObject go)
        {
            m_iLogic.OnClickStrengthen();
        }
        private void OnClickGetExp(GameObject go)
        {
            m_iLogic.OnClickGetExp();
        }

        /// <summary>
        /// Switches the model to the strengthen tab and redraws only when it is not already
        /// selected, so clicking the current tab does not rebuild the lists.
        /// </summary>
        private void OnClickToggleZhuHun(GameObject go)
        {
            if(Model.eUiState != WingSoulFeatherModel.E_StrengthenOrAwaken.Strengthen)
            {
                Model.SetUiStateStrengthenOrAwaken(WingSoulFeatherModel.E_StrengthenOrAwaken.Strengthen);
                SetUp();
            }
        }

        /// <summary>
        /// Mirror of the strengthen toggle for the awaken tab; the state lives on the model, so
        /// later SetUp calls keep this tab.
        /// </summary>
        private void OnClickToggleJueXing(GameObject go)
        {
            if (Model.eUiState != WingSoulFeatherModel.E_StrengthenOrAwaken.Awaken)
            {
                Model.SetUiStateStrengthenOrAwaken(WingSoulFeatherModel.E_StrengthenOrAwaken.Awaken);
                SetUp();
            }
        }

        #endregion
    }
}
