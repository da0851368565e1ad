/*
 * Drives the antique-selling screen from a UiSellAntiqueLogic object, turning its selection,
 * filter and NPC data into a scrolling list of antique cells, a 3D model, attribute labels, a
 * price and per-attribute bonus rows. Init subscribes to three logic events, ShowFinished builds
 * the list, the dynasty popup and the first selection, and Release destroys the models and
 * unsubscribes. Every selection path, whether a cell click, a filter change, an NPC update or a
 * sale, ends in OnClickItem(int), which asks the logic to select and then fills the panel through
 * SetUpAntique or blanks it through ClearAntiqueParam. Three fields carry state between these
 * paths: m_aSellAntique holds the displayed entry, m_nSelectIndex its list position, and
 * m_nAssignAntiqueId the daily high-price item id that SetUpObj passes to each cell.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Game;
    using RENLABEX.Engine;
    using System;
    using System.Collections.Generic;
    using RENLABEX.Data;
    using LiteExtra;

    /// <summary>
    /// NGUI designer for the sell-antique screen. It shows the filtered list of the player's
    /// antiques, the selected antique's 3D model, attributes and price, and the buyer's trait
    /// bonuses and daily high-price item.
    /// </summary>
    public class UiSellAntiqueDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Parent of the selected antique's model. SetAntiqueModel resets its rotation to face 180
        /// degrees and turns a TT.rot component on it on or off according to the antique's rotate
        /// flag.
        /// </summary>
        [SerializeField]
        [Tooltip("古董模型位置")]
        private Transform m_trsModRoot;

        /// <summary>
        /// OnModelFinish sets its target to the transform of the loaded mesh, so manual spinning
        /// acts on the current model only once that model has finished loading.
        /// </summary>
        [SerializeField]
        [Tooltip("古董手动旋转")]
        private UITouchSpinNew m_uiTouchSpinNew;

        [SerializeField]
        [Tooltip("出售物品图标")]
        private UISprite m_uiSellAntiqueIcon;

        [SerializeField]
        [Tooltip("出售物品背景")]
        private UISprite m_uiSellAntiqueBg;

        [SerializeField]
        [Tooltip("出售物品名字")]
        private UILabel m_uiSellAntiqueName;

        [SerializeField]
        [Tooltip("出售物品价钱图标")]
        private UISprite m_uiSellAntiqueMoneyIcon;

        [SerializeField]
        [Tooltip("出售物品价钱")]
        private UILabel m_uiSellAntiqueMoney;

        /// <summary>
        /// Repositioned at the end of SetUpAntique, after the price text and currency icon may have
        /// changed width.
        /// </summary>
        [SerializeField]
        [Tooltip("出售物品价钱Table")]
        private UITable m_uiSellAntiqueMoneyTable;

        /// <summary>
        /// SetAntiqueAddInfo addresses these bonus rows by fixed position. SetUpAntique writes
        /// slots 0, 1, 3, 4 and 5, and SetDeault hides the root of every slot in the list.
        /// </summary>
        [SerializeField]
        [Tooltip("加成钱币列表")]
        public List<SellAntiqueMoney> m_ltAddCoin = new List<SellAntiqueMoney>();

        /// <summary>
        /// Cells are produced by SetUpObj once SetUpUi assigns EventSetupObj. In Release they are
        /// handed back through ReleaseListControl.
        /// </summary>
        [SerializeField]
        [Tooltip("出售物品列表")]
        private RENLABEXListControl m_uiListControl;

        [SerializeField]
        [Tooltip("出售物品列表滑动")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("出售物品按钮")]
        private GameObject m_uiBtnSell;

        /// <summary>
        /// Filled from the logic's AntiqueNameMenuList by FreshDynastyPopup. Its selected position
        /// is what OnDynastyChange sends to the logic as the filter index.
        /// </summary>
        [SerializeField]
        [Tooltip("出售物品筛选")]
        private RENLABEXPopupList m_uiPopupDynasty;

        /// <summary>
        /// Supplies the buyer's trait array and ModelAntiqueService, which both the cells and
        /// SetUpAntique use. SetUpUi gives it this designer's logic before initializing it.
        /// </summary>
        [SerializeField]
        [Tooltip("Npc信息模板")]
        private UiSellAntiqueNpcPanel NpcPanel;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private UIButton m_uiButtonClose;

        #region property
        [Header("属性")]
        [SerializeField]
        [Tooltip("分类")]
        private UILabel m_uiLabelType;

        [SerializeField]
        [Tooltip("品类")]
        private UILabel m_uiLabelCategory;

        [SerializeField]
        [Tooltip("年代")]
        private UILabel m_uiLabelAge;

        [SerializeField]
        [Tooltip("朝代")]
        private UILabel m_uiLabelDynasty;

        [SerializeField]
        [Tooltip("置地")]
        private UILabel m_uiLabelTexture;

        [SerializeField]
        [Tooltip("样式")]
        private UILabel m_uiLabelStyle;

        [SerializeField]
        [Tooltip("完整度")]
        private UILabel m_uiLabelIntegrity;

        [SerializeField]
        [Tooltip("稀有度")]
        private UILabel m_uiLabelRare;

        [SerializeField]
        [Tooltip("npc资金")]
        private UILabel m_uiLabelValue;

        /// <summary>
        /// Passed to PromoteCamaraAttach two frames after ShowFinished, as scheduled there.
        /// </summary>
        [SerializeField]
        [Tooltip("需要遮挡在3D模型上的UI")]
        private UIPanel m_uiPanelPromoteUI;
        #endregion

        /// <summary>
        /// Anchor for the stand model that SetupAntiqueStands loads from a fixed source id.
        /// </summary>
        [Header("古董台子挂点")]
        [SerializeField]
        private Transform m_traAntiqueStands;

        [SerializeField]
        [Tooltip("今日高价收购古董name")]
        private UILabel m_uiLabelAssignAntiqueName;

        [SerializeField]
        [Tooltip("今日推荐label")]
        private UILabel m_uiLabelRecommoned;

        [SerializeField]
        [Tooltip("今日高价收购root")]
        private Transform m_traHighRoot;

        /// <summary>
        /// The antique model on display. SetAntiqueModel replaces it, and ClearAntiqueParam and
        /// Release destroy it.
        /// </summary>
        private CSpriteModel m_aModel;

        private CSpriteModel m_aAntiqueStands;

        /// <summary>
        /// Holds UiLogic cast to the sell logic. When the cast yields null, Init subscribes to no
        /// events, and the list and close handlers that check this field do nothing.
        /// </summary>
        private UiSellAntiqueLogic m_iUiLogic;

        /// <summary>
        /// Position in the filtered list of the antique shown in the panel. It changes only when
        /// the logic accepts the index and a different antique is displayed. UpdateNpcParam reuses
        /// it, and UpdateSellAntique clamps it.
        /// </summary>
        private int m_nSelectIndex;

        /// <summary>
        /// Id of the daily high-price item. Each cell receives it in SetUpObj, and SetUpAntique
        /// compares it with the selected model id. Both SetUpUi and Release reset it to 0.
        /// </summary>
        private int m_nAssignAntiqueId;

        #region property
        /// <summary>
        /// Item info of the displayed antique. OnClickBtnSell reads the sale name from it.
        /// </summary>
        private CAntiqueItemInfo m_aAntiqueItemInfo;

        /// <summary>
        /// Entry currently displayed. OnClickItem compares its strUid with the logic's selection to
        /// skip redundant rebuilds. Setting it to null forces the next OnClickItem to rebuild the
        /// panel.
        /// </summary>
        private SellAntique m_aSellAntique;
        #endregion

        /// <summary>
        /// Caches the logic and wires events and the close button. The recommend label and the
        /// high-price root stay hidden until SetUpUi finds an assigned item, and base.Init runs
        /// last.
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSellAntiqueLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateSellAntique += UpdateSellAntique;
                m_iUiLogic.EventUpdateNpcParam += UpdateNpcParam;
                m_iUiLogic.EventUpdateSellAntiqueList += UpdateSellAntiqueList;
            }
            if (m_uiButtonClose != null)
            {
                UIEventListener.Get(m_uiButtonClose.gameObject).onClick = OnClickClose;
            }
            if (m_uiLabelRecommoned != null)
            {
                m_uiLabelRecommoned.gameObject.SetActive(false);
            }
            if (m_traHighRoot != null)
            {
                m_traHighRoot.gameObject.SetActive(false);
            }

            base.Init();
        }

        /// <summary>
        /// Tears down both models and unsubscribes the logic events that Init registered, so that a
        /// reused logic object does not call back into this designer after it is released.
        /// </summary>
        public override void Release()
        {
            if (m_aModel != null)
            {
                m_aModel.Destroy();
                m_aModel = null;
            }
            if (m_aAntiqueStands != null)
            {
                m_aAntiqueStands.Destroy();
                m_aAntiqueStands = null;
            }
            m_aSellAntique = null;
            m_nAssignAntiqueId = 0;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateSellAntique -= UpdateSellAntique;
                m_iUiLogic.EventUpdateNpcParam -= UpdateNpcParam;
                m_iUiLogic.EventUpdateSellAntiqueList -= UpdateSellAntiqueList;
            }
            if (m_uiListControl != null)
            {
                // ReleaseListControl is passed as the callback, so each object the list control
                // releases is removed through the logic's RemovePanel.
                m_uiListControl.Release(ReleaseListControl);
            }
            if (m_uiBtnSell != null)
            {
                // Detaches the sell handler that SetUpUi attached.
                UIEventListener.Get(m_uiBtnSell).onClick = null;
            }

            if (m_uiPopupDynasty != null)
            {
                m_uiPopupDynasty.Clear();
            }
            if (NpcPanel != null)
            {
                NpcPanel.Release();
            }
            base.Release();
        }

        /// <summary>
        /// Runs when the logic reports a new filtered list. It refreshes the popup, rebuilds the
        /// cells, selects the top entry and scrolls back to the start.
        /// </summary>
        private void UpdateSellAntiqueList(bool b_Result)
        {
            if (m_uiListControl != null && m_iUiLogic != null)
            {
                // CloseSellAntique runs before the cell count is refreshed, so an emptied filter
                // can switch back to the first dynasty entry before the list is rebuilt.
                CloseSellAntique();
                // Selecting index 0 after rebuilding the list moves the selection to the top
                // whenever the filtered list changes. The scroll view is then reset to match.
                m_uiListControl.RefreshCellCount(m_iUiLogic.SelectAntiqueList.Count, true, true);
                OnClickItem(0);
                m_uiListControl.Refresh(true);
                if (m_uiScrollView != null)
                {
                    if (m_uiScrollView.verticalScrollBar != null)
                    {
                        m_uiScrollView.verticalScrollBar.value = 0;
                    }
                    m_uiScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Callback that hands a released list object back to the logic, which also created the new
        /// cells in SetUpObj.
        /// </summary>
        private void ReleaseListControl(GameObject aObj)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.RemovePanel(aObj);
            }
        }

        /// <summary>
        /// Runs when the NPC data changes. The panel is refreshed only on success, so that the
        /// trait bonuses shown match the new buyer.
        /// </summary>
        private void UpdateNpcParam(bool b_Result)
        {
            if (b_Result)
            {
                CloseSellAntique();
                if (NpcPanel != null)
                {
                    NpcPanel.UpdateParam();
                    // Without this reset, OnClickItem would find the same strUid already displayed
                    // and return early, leaving the bonus rows and price computed for the previous
                    // NPC data.
                    m_aSellAntique = null;
                    OnClickItem(m_nSelectIndex);
                    if (m_uiListControl != null)
                    {
                        m_uiListControl.Refresh(true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a sale. It rebuilds the cells for the shrunken list and keeps the selection
        /// near where it was.
        /// </summary>
        private void UpdateSellAntique(bool b_Result)
        {
            if (b_Result && m_uiListControl != null && m_iUiLogic != null && m_iUiLogic.SelectAntiqueList != null)
            {
                CloseSellAntique();
                m_uiListControl.RefreshCellCount(m_iUiLogic.SelectAntiqueList.Count, true, true);
                // The index is clamped to the last remaining entry after a sale shrinks the list,
                // and to 0 when the list is empty.
                if (m_nSelectIndex >= m_iUiLogic.SelectAntiqueList.Count)
                {
                    m_nSelectIndex = m_iUiLogic.SelectAntiqueList.Count - 1;
                    if (m_nSelectIndex < 0)
                    {
                        m_nSelectIndex = 0;
                    }
                }
                // With three entries and index 2 selected, a sale that leaves two entries moves
                // the selection to index 1. If the logic rejects the index, OnClickItem blanks the
                // panel through ClearAntiqueParam.
                OnClickItem(m_nSelectIndex);
                m_uiListControl.Refresh(true);
            }
        }

        /// <summary>
        /// This keeps the dynasty popup in step with the logic's menu. The popup is rebuilt only
        /// when the entry counts differ, and the filter falls back to entry 0 when the current
        /// filter leaves no antiques. Nothing happens when the player has no antique that can be
        /// sold.
        /// </summary>
        private void CloseSellAntique()
        {
            // This early return also skips the popup refresh, so the popup keeps its previous
            // entries when nothing can be sold.
            if (!m_iUiLogic.IsExistAntiqueBySell())
            {
                return;
            }
            if (m_iUiLogic.AntiqueNameMenuList != null && m_uiPopupDynasty.values != null && m_iUiLogic.AntiqueNameMenuList.Count != m_uiPopupDynasty.values.Count)
            {
                FreshDynastyPopup();
            }
            if (m_iUiLogic.SelectAntiqueList.Count == 0 && m_uiPopupDynasty.values != null && m_uiPopupDynasty.values.Count > 0)
            {
                // This changes only the logic's filter. The popup's own selection is not touched
                // by this call.
                m_iUiLogic.OnClickDynasty(0);
            }
        }

        /// <summary>
        /// Order matters here. SetUpUi sets the cell builder and the NPC panel before the popup
        /// applies its first filter, and OnClickItem(0) then selects the top antique of that
        /// filtered list.
        /// </summary>
        public override void ShowFinished()
        {
            SetUpUi();
            FreshDynastyPopup();
            OnClickItem(0);
            base.ShowFinished();
            if (m_uiPanelPromoteUI != null)
            {
                // The camera attach is deferred by two frames, so it runs after the panel has been
                // shown.
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 2, (object aTarget) =>
                {
                    PromoteCamaraAttach(m_uiPanelPromoteUI);
                });
            }
        }

        /// <summary>
        /// Binds the list to SetUpObj, initializes the NPC panel with the logic and its sell
        /// service, resolves the daily high-price item, and attaches the sell button handler.
        /// </summary>
        public void SetUpUi()
        {
            if (m_uiLabelRecommoned != null)
            {
                m_uiLabelRecommoned.gameObject.SetActive(false);
            }
            // The assigned id is reset before the lookup, so when no service data is found, cells
            // are built with id 0.
            m_nAssignAntiqueId = 0;
            if (m_iUiLogic != null && m_uiListControl != null)
            {
                // Must be assigned before RefreshCellCount, so that the cells created by the
                // refresh are built through SetUpObj.
                m_uiListControl.EventSetupObj = SetUpObj;
                m_uiListControl.RefreshCellCount(m_iUiLogic.SelectAntiqueList.Count, true, true);
                m_uiListControl.Refresh(true);
            }
            if (NpcPanel != null)
            {
                NpcPanel.UiLogic = m_iUiLogic;
                NpcPanel.Init();
                // The NPC panel must be set up here, because the assigned-item lookup below reads
                // NpcPanel.ModelAntiqueService.
                NpcPanel.SetUp(m_iUiLogic.NpcSellAntiqueService, m_iUiLogic);
            }

            if (m_uiLabelAssignAntiqueName != null)
            {
                NpcServiceData pData = null;
                // When the service id has no data entry, pData stays null and the whole high-price
                // block is skipped. The name label then keeps its previous text, and the root
                // stays hidden from Init.
                NpcServiceData.Dict.TryGetValue(m_iUiLogic.NpcSellAntiqueService.NpcServeiceID, out pData);
                if (pData != null)
                {
                    // The id comes from the NPC panel's service, while para8 comes from the
                    // service data found above.
                    m_nAssignAntiqueId = NpcPanel.ModelAntiqueService.AssignAntiuqeId;
                    ItemBaseData pItemData = null;
                    ItemBaseData.Dict.TryGetValue(m_nAssignAntiqueId, out pItemData);
                    if (pItemData != null)
                    {
                        m_uiLabelAssignAntiqueName.text = pItemData.name;
                        if (m_uiLabelRecommoned != null)
                        {
                            m_uiLabelRecommoned.gameObject.SetActive(true);
                            // para8 is a price multiplier, so 1.5 displays "+50%". The label is
                            // turned on only when the assigned item id resolves to an item entry.
                            m_uiLabelRecommoned.text = "+" + (pData.para8 - 1) * 100 + "%";
                        }
                        if (m_traHighRoot != null)
                        {
                            m_traHighRoot.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Used when the assigned id does not resolve to an item. The recommend
                        // label stays hidden from the start of this method.
                        m_uiLabelAssignAntiqueName.text = "--";
                        if (m_traHighRoot != null)
                        {
                            m_traHighRoot.gameObject.SetActive(false);
                        }
                    }
                }
            }
            if (m_uiBtnSell != null)
            {
                // Attached on every SetUpUi call and cleared again in Release.
                UIEventListener.Get(m_uiBtnSell).onClick = OnClickBtnSell;
            }
        }

        /// <summary>
        /// Cells are recycled from CellQueue before a new prefab is loaded. An index beyond the
        /// filtered list yields null.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            if (nIndex >= m_iUiLogic.SelectAntiqueList.Count)
            {
                return null;
            }
            GameObject pPath = null;
            if (m_uiListControl.CellQueue.Count > 0)
            {
                pPath = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                // New cells are loaded from a fixed prefab path and parented under the list
                // control.
                pPath = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab", m_uiListControl.transform);
            }
            if (pPath != null)
            {
                UiAntiqueItemPanel pPanel = pPath.GetComponent<UiAntiqueItemPanel>();
                if (pPanel != null)
                {
                    // Each cell, recycled or new, is re-initialized and its click routed to the
                    // OnClickItem overload that takes the panel.
                    pPanel.UiLogic = UiLogic;
                    pPanel.Init(m_iUiLogic.m_aMoudlePlay);
                    pPanel.EventAntiqueItemPanel = OnClickItem;

                    CAntiqueItemInfo pInfo = m_iUiLogic.SelectAntiqueList[nIndex].info;

                    if (pInfo != null)
                    {
                        int[] nArrTraits = null;
                        if (NpcPanel != null)
                        {
                            nArrTraits = NpcPanel.GetArrTraits();
                        }
                        // The traits and the assigned id let each cell mark its own bonuses and
                        // the high-price item, in the same way as the main panel.
                        pPanel.SetAntiqueData(pInfo, nIndex, true, nArrTraits, m_nAssignAntiqueId);
                    }
                    // Only the cell whose strUid matches the logic's selection is toggled on. When
                    // nothing is selected yet, cell 0 is toggled on to match the OnClickItem(0)
                    // call at show time.
                    if (m_iUiLogic.SelectAntique != null)
                    {
                        if (m_iUiLogic.SelectAntiqueList[nIndex].info != null && m_iUiLogic.SelectAntique.info != null)
                        {
                            pPanel.SetToggle(m_iUiLogic.SelectAntiqueList[nIndex].info.strUid == m_iUiLogic.SelectAntique.info.strUid);
                        }
                    }
                    else
                    {
                        if (nIndex == 0)
                        {
                            pPanel.SetToggle(true);
                        }
                    }
                }
                return pPath;
            }
            return pPath;
        }

        /// <summary>
        /// Adapts the cell's callback signature and forwards only the index.
        /// </summary>
        private void OnClickItem(UiAntiqueItemPanel panel, int nIndex)
        {
            OnClickItem(nIndex);
        }

        /// <summary>
        /// Rebuilds the popup from the logic's menu. Null menu entries are skipped, and each item
        /// carries its menu object as data.
        /// </summary>
        private void FreshDynastyPopup()
        {
            if (m_uiPopupDynasty != null && m_iUiLogic != null)
            {
                m_uiPopupDynasty.Clear();
                // With the callback cleared, OnDynastyChange is not attached while the popup is
                // cleared and refilled.
                m_uiPopupDynasty.EventCallBack = null;
                for (int i = 0; i < m_iUiLogic.AntiqueNameMenuList.Count; i++)
                {
                    if (m_iUiLogic.AntiqueNameMenuList[i] == null)
                    {
                        continue;
                    }
                    m_uiPopupDynasty.AddItem(m_iUiLogic.AntiqueNameMenuList[i].strName, m_iUiLogic.AntiqueNameMenuList[i]);
                }
                // The callback is attached only after all items are added. DirectSelect(0) then
                // fires OnDynastyChange once, so the list is filtered by the first entry.
                m_uiPopupDynasty.EventCallBack = null;
                m_uiPopupDynasty.EventCallBack = OnDynastyChange;
                if (m_uiPopupDynasty != null && m_uiPopupDynasty.values != null && m_uiPopupDynasty.values.Count > 0)
                {
                    m_uiPopupDynasty.DirectSelect(0);
                }
            }
        }

        /// <summary>
        /// Passes the popup's current position to the logic as the dynasty filter index.
        /// </summary>
        private void OnDynastyChange()
        {
            m_iUiLogic.OnClickDynasty(m_uiPopupDynasty.index);
        }

        /// <summary>
        /// 选择位置的古董信息
        /// </summary>
        /// <param name="nIndex"></param>
        private void OnClickItem(int nIndex)
        {
            // The logic selection is updated first, so the comparison below checks the newly
            // selected antique against the one currently on display.
            bool isRes = m_iUiLogic.OnClickItem(nIndex);
            // When the same antique (matched by strUid) is already displayed, the model and labels
            // are left as they are. The logic-side selection has still been updated by the call
            // above, but m_nSelectIndex is not changed.
            if (m_aSellAntique != null && m_aSellAntique.info != null && m_iUiLogic.SelectAntique != null && m_iUiLogic.SelectAntique.info != null && m_aSellAntique.info.strUid == m_iUiLogic.SelectAntique.info.strUid)
            {
                return;
            }
            // On rejection the panel is blanked, and m_nSelectIndex keeps its earlier value.
            if (isRes)
            {
                m_nSelectIndex = nIndex;
                SetUpAntique(m_iUiLogic.SelectAntique);
            }
            else
            {
                ClearAntiqueParam();
            }
        }


        /// <summary>
        /// Sell button handler. It hands the displayed entry and its name to the logic's SellBox.
        /// </summary>
        private void OnClickBtnSell(GameObject go)
        {
            // Selling needs both the displayed entry and its item info, which SetUpAntique sets
            // together.
            if (m_aSellAntique != null && m_aAntiqueItemInfo != null)
            {
                m_iUiLogic.SellBox(m_aSellAntique, m_aAntiqueItemInfo.GetName());
            }
        }

        /// <summary>
        /// 清理古董信息
        /// </summary>
        public void ClearAntiqueParam()
        {
            if (m_aModel != null)
            {
                m_aModel.Destroy();
                m_aModel = null;
            }

            // Clearing the entry is enough to block OnClickBtnSell, which needs both it and
            // m_aAntiqueItemInfo. m_aAntiqueItemInfo itself is left as it is here.
            if (m_aSellAntique != null)
            {
                m_aSellAntique = null;
            }

            if (m_uiSellAntiqueIcon != null)
            {
                // A null sprite name blanks the icon and the background.
                m_uiSellAntiqueIcon.spriteName = null;
            }

            if (m_uiSellAntiqueBg != null)
            {
                m_uiSellAntiqueBg.spriteName = null;
            }

            if (m_uiSellAntiqueName != null)
            {
                m_uiSellAntiqueName.text = string.Empty;
            }

            if (m_uiSellAntiqueMoney != null)
            {
                m_uiSellAntiqueMoney.text = string.Empty;
            }

            if (m_uiLabelAge != null)
            {
                m_uiLabelAge.text = string.Empty;
            }

            if (m_uiLabelDynasty != null)
            {
                m_uiLabelDynasty.text = string.Empty;
            }

            if (m_uiLabelRare != null)
            {
                m_uiLabelRare.text = string.Empty;
            }

            if (m_uiLabelType != null)
            {
                m_uiLabelType.text = string.Empty;
            }

            if (m_uiLabelCategory != null)
            {
                m_uiLabelCategory.text = string.Empty;
            }

            if (m_uiLabelTexture != null)
            {
                m_uiLabelTexture.text = string.Empty;
            }

            if (m_uiLabelIntegrity != null)
            {
                m_uiLabelIntegrity.text = string.Empty;
            }

            if (m_uiLabelStyle != null)
            {
                m_uiLabelStyle.text = string.Empty;
            }

            // The money icon, the bonus rows and the recommend label are not reset here. The next
            // SetUpAntique rewrites them.
            if (m_uiLabelValue != null)
            {
                m_uiLabelValue.text = string.Empty;
            }
        }

        /// <summary>
        /// Loads the stand model from source id 91000348 and attaches it under m_traAntiqueStands.
        /// Nothing is created if that source entry is absent.
        /// </summary>
        public void SetupAntiqueStands()
        {
            if (m_traAntiqueStands != null)
            {
                SourceData pData = null;
                if (SourceData.Dict.TryGetValue(91000348, out pData))
                {
                    m_aAntiqueStands = new CSpriteModel(null);
                    m_aAntiqueStands.Create("AntiqueStands", pData.SourcePath, false, 20);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aAntiqueStands, m_traAntiqueStands);
                }
            }
        }

        private void SetAntiqueModel(CAntiqueItemInfo aAntiqueItemInfo)
        {
            // A model id of 0, or an empty id array, leaves no model on display.
            if (m_aModel != null)
            {
                m_aModel.Destroy();
                m_aModel = null;
            }
            if (m_trsModRoot != null && aAntiqueItemInfo.AntiqueBaseData.arrModId != null && aAntiqueItemInfo.AntiqueBaseData.arrModId.Length > 0 && aAntiqueItemInfo.AntiqueBaseData.arrModId[0] != 0)
            {
                TT.rot trm_rot = m_trsModRoot.GetComponent<TT.rot>();
                if (trm_rot != null)
                {
                    // Auto-rotation is on only when rotate is 1. Any other value turns it off.
                    if (aAntiqueItemInfo.AntiqueBaseData.rotate == 1)
                    {
                        trm_rot.enabled = true;
                    }
                    else
                    {
                        trm_rot.enabled = false;
                    }
                }

                // The root is turned to face 180 degrees on every new model. The mesh's own prefab
                // rotation is kept in OnModelFinish.
                m_trsModRoot.transform.eulerAngles = new Vector3(0, 180, 0);
                // A fresh model is created each time, after the old one was destroyed above.
                m_aModel = new CSpriteModel(null);
                // The handler is subscribed before Create, so it is in place when the model
                // finishes.
                m_aModel.EventOnModelFinish += OnModelFinish;
                SourceData pData = null;
                SourceData.Dict.TryGetValue(aAntiqueItemInfo.AntiqueBaseData.arrModId[0],out pData);
                m_aModel.Create("AppraisaModel", pData.SourcePath, true, 0);
                if (m_aModel != null)
                {
                    // Attached through the UI manager under the model root, so it shows inside
                    // this screen.
                    BomberUiManager.Instance.Attach3DSpriteModel(m_iUiLogic, m_aModel, m_trsModRoot);
                }
            }
        }

        /// <summary>
        /// Runs when a model load completes. It points the touch spin at the loaded mesh.
        /// </summary>
        private void OnModelFinish()
        {
            if (m_aModel != null && m_aModel != null && m_aModel.HostModel != null)
            {
                MeshRenderer trmRenderer = m_aModel.HostModel.GetComponent<MeshRenderer>();
                if (trmRenderer == null)
                {
                    // When the host has no MeshRenderer, one is added, so the spin target is a
                    // transform on the host model whenever the host exists.
                    trmRenderer = m_aModel.HostModel.AddMissingComponent<MeshRenderer>();
                }
                // The spin target is the loaded mesh, and its prefab rotation is restored so that
                // manual spinning starts from the authored pose.
                if (trmRenderer != null && m_uiTouchSpinNew != null)
                {
                    Quaternion trmPrefabRotation = trmRenderer.transform.localRotation;
                    m_uiTouchSpinNew.target = trmRenderer.transform;
                    m_uiTouchSpinNew.target.localRotation = trmPrefabRotation;
                }
            }
        }

        /// <summary>
        /// Asks the logic to close the screen.
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// 设置古董信息
        /// </summary>
        /// <param name="antique"></param>
        public void SetUpAntique(SellAntique antique)
        {
            // A null entry changes nothing, so the previous antique stays on display.
            if (antique == null)
            {
                return;
            }
            int nMoneyIconId = 0;

            // All bonus rows are hidden first; each attribute block below shows its own row only
            // when its trait condition is met.
            SetDeault();
            this.m_aSellAntique = antique;
            CAntiqueItemInfo pAntique = antique.info;
            if (pAntique == null)
            {
                return;
            }
            // Stored for OnClickBtnSell, which needs the item's display name.
            m_aAntiqueItemInfo = pAntique;

            SetAntiqueModel(pAntique);

            //图标
            if (m_uiSellAntiqueIcon != null)
            {
                // The icon and the background both take the model data's icon id.
                SetIcon(m_uiSellAntiqueIcon, pAntique.aModelData.icon);
            }

            //背景
            if (m_uiSellAntiqueBg != null)
            {
                SetIcon(m_uiSellAntiqueBg, pAntique.aModelData.icon);
            }

            //名字
            if (m_uiSellAntiqueName != null)
            {
                // The name is formatted by the model's quality through TxtData.
                m_uiSellAntiqueName.text = TxtData.GetItemNameFormatedByQuality(pAntique.aModelData.quality, pAntique.GetName());
            }

            // sail_type selects the currency icon. Any other value leaves the id at 0.
            if (pAntique.AntiqueBaseData.sail_type == 1)
            {
                nMoneyIconId = 91201282;
            }
            else if (pAntique.AntiqueBaseData.sail_type == 2)
            {
                nMoneyIconId = 91201281;
            }
            else if (pAntique.AntiqueBaseData.sail_type == 3)
            {
                nMoneyIconId = 91201283;
            }

            if (m_uiSellAntiqueMoneyIcon != null)
            {
                SetIcon(m_uiSellAntiqueMoneyIcon, nMoneyIconId);
            }
            //价钱
            if (m_uiSellAntiqueMoney != null)
            {
                // Base price from the logic for the entry's nMoney. The recommend block below
                // overwrites it for the high-price item.
                m_uiSellAntiqueMoney.text = m_iUiLogic.GetAntiqueMoney(antique.nMoney, antique.info).ToString();
            }

            //年代
            if (m_uiLabelAge != null && pAntique.VisibleInfo.m_nMinYears != null && pAntique.VisibleInfo.m_nMaxYears != null)
            {
                string lok_text_Left = string.Empty;
                string lok_text_Right = string.Empty;
                // Negative years are written as their absolute value with the localized prefix
                // 90091355, e.g. -200 becomes prefix + "200".
                if (pAntique.VisibleInfo.m_nMinYears.year_int < 0 )
                {
                    lok_text_Left = CTools.GetTextByStrID(90091355) + Mathf.Abs(pAntique.VisibleInfo.m_nMinYears.year_int);
                }
                else
                {
                    lok_text_Left = pAntique.VisibleInfo.m_nMinYears.year_int.ToString();
                }

                if (pAntique.VisibleInfo.m_nMaxYears.year_int < 0)
                {
                    lok_text_Right = CTools.GetTextByStrID(90091355) + Mathf.Abs(pAntique.VisibleInfo.m_nMaxYears.year_int);
                }
                else
                {
                    lok_text_Right = pAntique.VisibleInfo.m_nMaxYears.year_int.ToString();
                }
                // A range from -200 to 100 displays prefix + "200~100". Both ends are needed, and
                // if either is missing the label is not updated.
                m_uiLabelAge.text =  lok_text_Left + "~" + lok_text_Right;
            }

            // Without an NPC panel or service, the trait list stays empty, so each lookup loop
            // below runs zero times and radio keeps its last value.
            int[] nArrTraits = null;
            List<CNpcSellAntiqueService.AntiqueBuyTrait> ltAntiqueBuyTraits = new List<CNpcSellAntiqueService.AntiqueBuyTrait>();
            if (NpcPanel != null)
            {
                nArrTraits = NpcPanel.GetArrTraits();
                if (NpcPanel.ModelAntiqueService != null)
                {
                    ltAntiqueBuyTraits = NpcPanel.ModelAntiqueService.AntiqueButTraitList;
                }
            }
            
            // radio is shared across the attribute blocks below and is not reset between them, so
            // a block whose trait type is absent from the list reuses the ratio found by an
            // earlier block.
            int nCoinIndex= -1;
            bool isAdd = false;
            int radio = 0;

            //朝代
            if (m_uiLabelDynasty != null && pAntique.VisibleInfo.m_nDynasty != null && pAntique.VisibleInfo.m_nAge != null)
            {
                // Joins the dynasty name text and the age name with a middle dot.
                m_uiLabelDynasty.text = pAntique.VisibleInfo.m_nDynasty.name_id.Txt + "·" + pAntique.VisibleInfo.m_nAge.name_id;

                // isAdd decides whether the dynasty bonus row is visible. The ratio shown comes
                // from the first buy trait whose template type is dynasty.
                isAdd = m_iUiLogic.IsMeettheConditions(pAntique.VisibleInfo.m_nDynasty.iId, AntiqueDealTraitType.ANTIQUE_DEAL_DYNASTY, nArrTraits);
                nCoinIndex = 3;

                if (ltAntiqueBuyTraits != null)
                {
                    for (int i = 0; i < ltAntiqueBuyTraits.Count; i++)
                    {
                        if (ltAntiqueBuyTraits[i].Template.nType == (int)AntiqueDealTraitType.ANTIQUE_DEAL_DYNASTY)
                        {
                            radio = ltAntiqueBuyTraits[i].Dynasty_ratio;
                            break;
                        }
                    }
                }
                SetAntiqueAddInfo(isAdd, nCoinIndex, nMoneyIconId, radio);
            }

            //珍稀度
            if (m_uiLabelRare != null)
            {
                int nRareId = pAntique.VisibleInfo.m_nRarityId;
                // The label shows the name of the rarity entry for the antique's rarity id.
                AntiqueValuableData pRareData = AntiqueValuableData.Dict[nRareId];
                if (pRareData != null)
                {
                    m_uiLabelRare.text = pRareData.name;
                }
            }
            //类型
            if (m_uiLabelType != null && pAntique.VisibleInfo.m_nType != null)
            {
                m_uiLabelType.text = pAntique.VisibleInfo.m_nType.name_id;
                // Same pattern as the dynasty block, with type traits written to slot 0.
                isAdd = m_iUiLogic.IsMeettheConditions(pAntique.VisibleInfo.m_nType.iId, AntiqueDealTraitType.ANTIQUE_DEAL_TYPE, nArrTraits);
                nCoinIndex = 0;
                if (ltAntiqueBuyTraits != null)
                {
                    for (int i = 0; i < ltAntiqueBuyTraits.Count; i++)
                    {
                        if (ltAntiqueBuyTraits[i].Template.nType == (int)AntiqueDealTraitType.ANTIQUE_DEAL_TYPE)
                        {
                            radio = ltAntiqueBuyTraits[i].Type_ratio;
                            break;
                        }
                    }
                }
                SetAntiqueAddInfo(isAdd, nCoinIndex, nMoneyIconId, radio);
            }

            //品类
            if (m_uiLabelCategory != null && pAntique.VisibleInfo.m_nCategory != null)
            {
                m_uiLabelCategory.text = pAntique.VisibleInfo.m_nCategory.name_id;
                // Category traits go to slot 1, and their ratio is read from Category_rotio.
                isAdd = m_iUiLogic.IsMeettheConditions(pAntique.VisibleInfo.m_nCategory.iId, AntiqueDealTraitType.ANTIQUE_DEAL_CATEGORY, nArrTraits);
                nCoinIndex = 1;
                if (ltAntiqueBuyTraits != null)
                {
                    for (int i = 0; i < ltAntiqueBuyTraits.Count; i++)
                    {
                        if (ltAntiqueBuyTraits[i].Template.nType == (int)AntiqueDealTraitType.ANTIQUE_DEAL_CATEGORY)
                        {
                            radio = ltAntiqueBuyTraits[i].Category_rotio;
                            break;
                        }
                    }
                }
                SetAntiqueAddInfo(isAdd, nCoinIndex, nMoneyIconId, radio);
            }
            //材质
            if (m_uiLabelTexture != null && pAntique.VisibleInfo.m_nTexture != null)
            {
                m_uiLabelTexture.text = pAntique.VisibleInfo.m_nTexture.name_id;
                // Texture traits go to slot 4.
                isAdd = m_iUiLogic.IsMeettheConditions(pAntique.VisibleInfo.m_nTexture.iId, AntiqueDealTraitType.ANTIQUE_DEAL_TEXTURE, nArrTraits);
                nCoinIndex = 4;
                if (ltAntiqueBuyTraits != null)
                {
                    for (int i = 0; i < ltAntiqueBuyTraits.Count; i++)
                    {
                        if (ltAntiqueBuyTraits[i].Template.nType == (int)AntiqueDealTraitType.ANTIQUE_DEAL_TEXTURE)
                        {
                            radio = ltAntiqueBuyTraits[i].Texture_ratio;
                            break;
                        }
                    }
                }
                SetAntiqueAddInfo(isAdd, nCoinIndex, nMoneyIconId, radio);
            }

            if (m_uiLabelStyle != null && pAntique.VisibleInfo.m_nStyle != null && pAntique.VisibleInfo.m_nStyle.name_id != null)
            {
                m_uiLabelStyle.text = pAntique.VisibleInfo.m_nStyle.name_id;
                // Style traits go to slot 5. A style with a null name leaves this block, its row
                // and its ratio untouched.
                isAdd = m_iUiLogic.IsMeettheConditions(pAntique.VisibleInfo.m_nStyle.iId, AntiqueDealTraitType.ANTIQUE_DEAL_STYLE, nArrTraits);
                nCoinIndex = 5;
                if (ltAntiqueBuyTraits != null)
                {
                    for (int i = 0; i < ltAntiqueBuyTraits.Count; i++)
                    {
                        if (ltAntiqueBuyTraits[i].Template.nType == (int)AntiqueDealTraitType.ANTIQUE_DEAL_STYLE)
                        {
                            radio = ltAntiqueBuyTraits[i].Style_ratio;
                            break;
                        }
                    }
                }
                SetAntiqueAddInfo(isAdd, nCoinIndex, nMoneyIconId, radio);
            }
            // 完整度
            if (m_uiLabelIntegrity != null)
            {
                // The logic's antique module turns the float integrity into the displayed
                // completion text.
                m_uiLabelIntegrity.text = m_iUiLogic.m_aMoudlePlay.LogicAntique.GetAntiqueCompletion(pAntique.VisibleInfo.m_fIntegrity);
            }

            //推荐
            if (m_uiLabelRecommoned != null)
            {
                // This block reads the service's TemplateData, whereas SetUpUi looked up
                // NpcServiceData.Dict by service id.
                NpcServiceData pData = m_iUiLogic.NpcSellAntiqueService.TemplateData;
                if (pData != null)
                {
                    // The id is refreshed here as well, so the check uses the NPC panel's current
                    // assigned item.
                    m_nAssignAntiqueId = NpcPanel.ModelAntiqueService.AssignAntiuqeId;
                    m_uiLabelRecommoned.gameObject.SetActive(m_nAssignAntiqueId == pAntique.nModelId);
                    if (m_nAssignAntiqueId == pAntique.nModelId)
                    {
                        // Same percentage rule as in SetUpUi: para8 1.5 displays "+50%". The label
                        // is shown only when the selected model id equals the assigned id, and
                        // hidden otherwise.
                        m_uiLabelRecommoned.text = "+" + ((pData.para8 - 1) * 100) + "%";
                        if (m_uiSellAntiqueMoney != null)
                        {
                            // With nMoney 1000 and para8 1.5, the logic receives 1500. The cast
                            // drops any fraction, so 1001 × 1.5 gives 1501.
                            int nMoney = (int)(antique.nMoney * pData.para8);
                            m_uiSellAntiqueMoney.text = m_iUiLogic.GetAntiqueMoney(nMoney, antique.info).ToString();
                        }
                    }
                }
            }

            if (m_uiSellAntiqueMoneyTable != null)
            {
                // Lays the price row out again after the icon and the text may have changed.
                m_uiSellAntiqueMoneyTable.Reposition();
            }
        }

        /// <summary>
        /// Hides the root of every bonus slot, including any slot that SetUpAntique does not write.
        /// </summary>
        private void SetDeault()
        {
            if (m_ltAddCoin != null)
            {
                for (int i = 0; i < m_ltAddCoin.Count; i++)
                {
                    if (m_ltAddCoin[i] != null && m_ltAddCoin[i].m_traAddCoinRoot != null)
                    {
                        m_ltAddCoin[i].m_traAddCoinRoot.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides one bonus row. The coin icon is set whatever isAdd is, while the root and
        /// the number follow isAdd.
        /// </summary>
        private void SetAntiqueAddInfo(bool isAdd, int nIndex, int nMoneyIconId, int nRadio = 0)
        {
            // nIndex picks the slot in m_ltAddCoin: 0 type, 1 category, 3 dynasty, 4 texture, 5
            // style. An index past the end of the list is skipped without error.
            if (m_ltAddCoin != null && m_ltAddCoin.Count > nIndex && m_ltAddCoin[nIndex] != null && m_ltAddCoin[nIndex].m_traAddCoinRoot != null)
            {
                m_ltAddCoin[nIndex].m_traAddCoinRoot.gameObject.SetActive(isAdd);
                if (m_ltAddCoin[nIndex].m_uiSpriteCoinIcon != null)
                {
                    SetIcon(m_ltAddCoin[nIndex].m_uiSpriteCoinIcon, nMoneyIconId);
                }

                if (m_ltAddCoin[nIndex].m_uiLabelCoinNum != null)
                {
                    m_ltAddCoin[nIndex].m_uiLabelCoinNum.gameObject.SetActive(isAdd);
                    if (isAdd)
                    {
                        // nRadio is read as a percentage in which 100 means no change, so 130
                        // displays "+30%" in NGUI colour markup; with the default 0 it would
                        // display "+-100%".
                        m_ltAddCoin[nIndex].m_uiLabelCoinNum.text = "[42fd7a]+" + (nRadio - 100) + "%[-]";
                    }
                }
            }
        }
    }
}
