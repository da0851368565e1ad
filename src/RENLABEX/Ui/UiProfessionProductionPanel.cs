/*
 * Drives the crafting panel of a profession screen: a scrolling list of formulas, the selected
 * formula's product, its material and currency costs, and a produce button. Init wires the panel
 * to the detail logic and subscribes to its production result plus bag and coin change events, and
 * Release must undo those subscriptions. Show and OnClickFormula route through RefreshPanel into
 * RefreshFormulaInfo, which redraws everything for curFormulaInfo. A successful production caches
 * the returned items, plays one of three effects behind a click-lock overlay, and hands the items
 * to the multi-item result window after a timed delay or when the overlay is clicked, whichever
 * comes first.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiProfessionProductionPanel : NGUIDesignerBase
    {
        [Header("配置参数")]
        [SerializeField]
        [Tooltip("播放失败特效时间")]
        float productFailEffTime = 2.0f;
        [SerializeField]
        [Tooltip("播放成功特效时间")]
        float productSuccEffTime = 2.0f;
        [SerializeField]
        [Tooltip("播放大成功特效时间")]
        float productPerfectEffTime = 2.0f;

        [SerializeField]
        [Tooltip("合成结果名称")]
        private UILabel productName;
        [SerializeField]
        [Tooltip("合成结果物品")]
        private UiCommonSmallItemPanel itemPanel;
        [SerializeField]
        [Tooltip("生产概率描述")]
        private UILabel percentDesc;
        [SerializeField]
        [Tooltip("生产进阶描述")]
        private UILabel upgradeDesc;
        [SerializeField]
        [Tooltip("熟练度文本")]
        private UILabel expTips;
        [SerializeField]
        [Tooltip("出售跳转描述")]
        private UILabel sellTipsLabel;
        [SerializeField]
        [Tooltip("银币消耗数量")]
        private UILabel silverConsumeLabel;
        [SerializeField]
        [Tooltip("灵力消耗数量")]
        private UILabel energyConsumeLabel;
        [SerializeField]
        [Tooltip("配方列表")]
        private RENLABEXListControl formulaListControl;
        [SerializeField]
        [Tooltip("消耗材料Table")]
        private UITable consumeTable;
        [SerializeField]
        [Tooltip("播放特效时锁定点击事件对象")]
        private GameObject effectLockObj;
        [SerializeField]
        [Tooltip("配方即将解锁描述")]
        private UILabel formulaAnnouncedLabel;

        [Header("事件挂点")]
        [SerializeField]
        [Tooltip("生产按钮事件")]
        private GameObject productBtn;
        [SerializeField]
        [Tooltip("播放特效时锁定点击事件")]
        private GameObject effectLockObjBtn;
        [SerializeField]
        [Tooltip("前往出售事件")]
        private GameObject gotoSellBtn;

        [Header("特效挂点")]
        [SerializeField]
        [Tooltip("失败特效")]
        private UiEffectLoadPanel productFailEff;
        [SerializeField]
        [Tooltip("成功特效")]
        private UiEffectLoadPanel productSuccEff;
        [SerializeField]
        [Tooltip("大成功特效")]
        private UiEffectLoadPanel productPerfectEff;
        /// <summary>
        /// Owner key passed to TimeCallBack, so StopAllSelf with this object cancels only the
        /// result-display timer this panel started.
        /// </summary>
        private object effctShowTimeObj = new object();

        private UiProfessionDetailLogic m_logic;
        public System.Action<ProfessionInfo> OnClickEvent;
        /// <summary>
        /// Currently selected formula; every refresh and the produce button read it, and it stays
        /// null until Show picks one.
        /// </summary>
        private ProfessionFormulaInfo curFormulaInfo;
        private EffectLoader productEffectLoader;
        private DynamicTable<UiCommonSmallItemPanel> consumeItems;
        /// <summary>
        /// Items from the last successful production that are still waiting to be shown; non-null
        /// also means the effect delay is still running.
        /// </summary>
        private List<UiGetMulit_ItemLogic.TheItemInfo> cacheProductItems;

        /// <summary>
        /// Keeps an existing selection when reopened and otherwise falls back to the first formula,
        /// leaving the selection null if the logic returns no formulas.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);

            if(formulaListControl != null)
            {
                // Passing true here and false inside RefreshPanel lets the list be rebuilt on open
                // but only recounted on later refreshes.
                formulaListControl.RefreshCellCount(m_logic.GetFormulas().Length, true);
            }

            if(null == curFormulaInfo)
            {
                curFormulaInfo = m_logic.GetFormulas().Length > 0 ? m_logic.GetFormulas()[0] : null;
            }
            if(sellTipsLabel != null)
            {
                sellTipsLabel.text = CTools.GetTextByStrID(m_logic.professionInfo.Template.shop_btn);
            }
            if(effectLockObj != null)
            {
                // Clears any click lock left over from an effect, so the panel never reopens
                // blocked.
                effectLockObj.SetActive(false);
            }

            RefreshPanel();
        }

        /// <summary>
        /// Clearing the selection makes the next Show start again from the first formula.
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
            curFormulaInfo = null;
        }

        /// <summary>
        /// m_logic must be set first, because the list setup, the event subscriptions and the
        /// DynamicTable click handler all read it; base.Init runs last, after the child panels are
        /// wired.
        /// </summary>
        public override void Init()
        {
            m_logic = (UiProfessionDetailLogic)UiLogic;

            if(formulaListControl != null)
            {
                // The list calls SetUpFormulaItem whenever it needs a cell, so this callback must
                // be in place before RefreshCellCount asks for cells.
                formulaListControl.EventSetupObj = SetUpFormulaItem;
                formulaListControl.RefreshCellCount(m_logic.GetFormulas().Length, true);
            }
            // These three subscriptions are matched one-for-one by the unsubscriptions in Release;
            // adding one here without removing it there would leave the logic holding a reference
            // to a released panel.
            m_logic.OnProductResult += OnProductResult;
            m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_logic.MoudlePlay.EventCoinNumChanged += OnConsumeItemsChanged;
            // Pooled row views for the material costs, created under consumeTable from the small
            // currency item prefab; each new row gets a click handler so tapping a material opens
            // its details.
            consumeItems = new DynamicTable<UiCommonSmallItemPanel>(
                UiLogic,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab",
                consumeTable.transform,
                (panel) => { panel.AddClickEvent(m_logic.MoudlePlay, UiLogic); }
            );

            if(itemPanel != null)
            {
                itemPanel.UiLogic = UiLogic;
                itemPanel.AddClickEvent(m_logic.MoudlePlay, UiLogic);
            }

            ToolsForUI.AddClickEvent(productBtn, OnClickProduct);
            ToolsForUI.AddClickEvent(effectLockObjBtn, OnClickEffectLock);
            ToolsForUI.AddClickEvent(gotoSellBtn, OnClickGotoSell);

            if(productFailEff != null)
            {
                productFailEff.UiLogic = UiLogic;
                productFailEff.Init();
            }

            if(productSuccEff != null)
            {
                productSuccEff.UiLogic = UiLogic;
                productSuccEff.Init();
            }

            if(productPerfectEff != null)
            {
                productPerfectEff.UiLogic = UiLogic;
                productPerfectEff.Init();
            }

            base.Init();
        }

        /// <summary>
        /// Coin changes can flip a cost between affordable and short, so both the detail view and
        /// the list cells are redrawn.
        /// </summary>
        private void OnConsumeItemsChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            RefreshFormulaInfo();
            if(formulaListControl != null)
            {
                formulaListControl.Refresh();
            }
        }

        /// <summary>
        /// Same redraw as for coins, because material counts come from the bag.
        /// </summary>
        void OnBagUpdate(RENLABEX.Game.CBagInfo bagInfo, RENLABEX.Game.E_BagUpdateType eType)
        {
            RefreshFormulaInfo();
            if(formulaListControl != null)
            {
                formulaListControl.Refresh();
            }
        }

        /// <summary>
        /// Clicking the lock overlay skips the rest of the effect; the null check stops a second
        /// click from reopening a result that was already shown.
        /// </summary>
        void OnClickEffectLock(GameObject go)
        {
            if(cacheProductItems != null)
            {
                DelayShowProductResult(null);
            }
        }

        void OnClickGotoSell(GameObject go)
        {
            m_logic.MoudlePlay.OpenUiForType(E_UIForType.HomeRight, 3, 1, string.Empty);
        }

        /// <summary>
        /// Only successful results are acted on. dropIndex picks the effect and its wait: 1 uses
        /// the success time, 2 the perfect time, any other value the fail time. For example, a
        /// dropIndex of 2 starts a productPerfectEffTime timer and shows only the perfect effect
        /// until it fires.
        /// </summary>
        void OnProductResult(bool succeed, int dropIndex, List<UiGetMulit_ItemLogic.TheItemInfo> items)
        {
            if(succeed)
            {
                cacheProductItems = items;
                var showDelay = 0.0f;
                switch(dropIndex)
                {
                    case 1:
                        showDelay = productSuccEffTime;
                        break;
                    case 2:
                        showDelay = productPerfectEffTime;
                        break;
                    default:
                        showDelay = productFailEffTime;
                        break;
                }
                // The timer is started before the effect is switched on; both are undone together
                // in DelayShowProductResult.
                TimeCallBack.BeginForNormalCallBack(effctShowTimeObj, showDelay, DelayShowProductResult);
                LoadEffectWithResult(dropIndex);
            }
        }

        /// <summary>
        /// Runs from the timer or from the overlay click, with the argument unused. It opens the
        /// result window with the cached items, then clears the cache, hides the overlay and all
        /// three effects, and stops the timer so the same result cannot be shown twice.
        /// </summary>
        void DelayShowProductResult(object timeObj)
        {
            m_logic.MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90098548), cacheProductItems);
            cacheProductItems = null;
            if(effectLockObj != null)
            {
                effectLockObj.SetActive(false);
            }
            if(productFailEff != null)
            {
                productFailEff.SetUpEffectShowSwitch(false);
            }
            if(productSuccEff != null)
            {
                productSuccEff.SetUpEffectShowSwitch(false);
            }
            if(productPerfectEff != null)
            {
                productPerfectEff.SetUpEffectShowSwitch(false);
            }
            TimeCallBack.StopAllSelf(effctShowTimeObj);
        }

        /// <summary>
        /// Recomputes the list size and the upcoming-unlock text, then redraws the selected
        /// formula.
        /// </summary>
        private void RefreshPanel()
        {
            if(formulaListControl != null)
            {
                formulaListControl.RefreshCellCount(m_logic.GetFormulas().Length);
            }

            // Finds the lowest interest_level among the default formulas and how many share it.
            // For levels 5, 3, 3, 7: 5 sets level 5 with count 1, 3 resets to level 3 with count
            // 1, the next 3 raises the count to 2, and 7 changes nothing. The equality test comes
            // before the less-than test, so a new minimum is not counted twice.
            var defaultFormulaArray = m_logic.GetDefaultFormulas();
            var interestLevel = int.MaxValue;
            var interestCount = 0;
            for(int i = 0; i < defaultFormulaArray.Length; i++)
            {
                if(defaultFormulaArray[i].Template.interest_level == interestLevel)
                {
                    interestCount++;
                }
                if(defaultFormulaArray[i].Template.interest_level < interestLevel)
                {
                    interestLevel = defaultFormulaArray[i].Template.interest_level;
                    interestCount = 1;
                }
            }

            if(formulaAnnouncedLabel != null)
            {
                // When there are no default formulas the level stays at int.MaxValue, and the
                // label shows the text that takes no level or count.
                formulaAnnouncedLabel.text = (interestLevel == int.MaxValue) ? CTools.GetTextByStrID(90099685) : CTools.GetTextByStrID(90099684, interestLevel, interestCount);
            }

            RefreshFormulaInfo();
        }

        /// <summary>
        /// Redraws name, product, material rows, currency labels, descriptions and experience text
        /// from curFormulaInfo's template; with no selection it only logs an error and leaves the
        /// old contents on screen.
        /// </summary>
        private void RefreshFormulaInfo()
        {
            if(curFormulaInfo != null)
            {
                if(productName != null)
                {
                    productName.text = CTools.GetTextByStrID(curFormulaInfo.Template.name);
                }

                RENLABEX.Data.ItemBaseData itemBaseData;
                // product_id pairs an item id (Key) with the amount produced (Value); a missing
                // item record is logged and the product slot keeps its previous contents.
                if (AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(curFormulaInfo.Template.product_id.Key, out itemBaseData))
                {
                    itemPanel.SetItemData(itemBaseData, curFormulaInfo.Template.product_id.Value, false);
                }
                else
                {
                    LiteCommon.BLog.E(this, "ERROR: 副职业配方产物不存在！Id = " + curFormulaInfo.Template.product_id.Key);
                }

                if(consumeItems != null)
                {
                    // The row count is set to the number of material costs, and a row is hidden
                    // when its item record is missing, so a bad id leaves a gap instead of stale
                    // data.
                    consumeItems.Resize(curFormulaInfo.Template.para1Costs.Length);
                    for(int i = 0; i < consumeItems.Count; i++)
                    {
                        if(curFormulaInfo.Template.para1Costs.Length > i)
                        {
                            var itemCount = curFormulaInfo.Template.para1Costs[i].Value;
                            var itemId = curFormulaInfo.Template.para1Costs[i].Key;
                            RENLABEX.Data.ItemBaseData materialData;
                            if (AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(itemId, out materialData))
                            {
                                consumeItems[i].SetActive(true);
                                consumeItems[i].SetItemData(materialData, itemCount, true);
                            }
                            else
                            {
                                LiteCommon.BLog.E(this, "副职业配方消耗道具不存在：Id = " + itemId);
                                consumeItems[i].SetActive(false);
                            }
                        }
                        else
                        {
                            consumeItems[i].SetActive(false);
                        }
                    }
                }
                if(consumeTable != null)
                {
                    // Hiding and resizing rows changes the layout, so the table is repositioned
                    // after the loop.
                    consumeTable.Reposition();
                }

                // Only two cost ids update labels: 50000001 drives the silver label and 50000010
                // the energy label, and any other id in gold_cost is skipped. A label whose id is
                // absent from the formula keeps its previous text. Each shown amount is colored by
                // whether the owned count covers it.
                for(int i = 0; i < curFormulaInfo.Template.gold_cost.Length; i++)
                {
                    var costId = curFormulaInfo.Template.gold_cost[i].Key;
                    var costCount = curFormulaInfo.Template.gold_cost[i].Value;
                    int haveCount = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costId, true);
                    switch(costId)
                    {
                        case 50000001:
                            if(silverConsumeLabel != null)
                            {
                                if(haveCount >= costCount)
                                {
                                    silverConsumeLabel.text = string.Format("[4ace69]{0}[-]", ToolsForUI.GetOverCount(costCount));
                                }
                                else
                                {
                                    silverConsumeLabel.text = string.Format("[fe4366]{0}[-]", ToolsForUI.GetOverCount(costCount));
                                }
                            }
                            break;
                        case 50000010:
                            if(energyConsumeLabel != null && energyConsumeLabel != null)
                            {
                                if (haveCount >= costCount)
                                {
                                    energyConsumeLabel.text = string.Format("[4ace69]{0}[-]", ToolsForUI.GetOverCount(costCount));
                                }
                                else
                                {
                                    energyConsumeLabel.text = string.Format("[fe4366]{0}[-]", ToolsForUI.GetOverCount(costCount));
                                }
                            }
                            break;
                    }
                }

                if(percentDesc != null)
                {
                    // product_des index 0 fills the probability text and index 1 the upgrade text;
                    // a missing entry yields an empty label.
                    percentDesc.text = curFormulaInfo.Template.product_des.Length >= 1 ? CTools.GetTextByStrID(curFormulaInfo.Template.product_des[0]) : string.Empty;
                }
                if(upgradeDesc != null)
                {
                    upgradeDesc.text = curFormulaInfo.Template.product_des.Length >= 2 ? CTools.GetTextByStrID(curFormulaInfo.Template.product_des[1]) : string.Empty;
                }
                if (expTips != null)
                {
                    expTips.text = CTools.GetTextByStrID(90098544, curFormulaInfo.Template.exp);
                }
            }
            else
            {
                LiteCommon.BLog.E(this, "ERROR: UiProfessionProductionPanel.RefreshFormulaInfo.curFormulaData is Null!");
            }
        }

        /// <summary>
        /// Reuses a recycled cell from the list's queue when one exists and otherwise instantiates
        /// the formula prefab. A cell without UiProfessionFormulaPanel is removed and null is
        /// returned. Selection is matched by formulaId rather than by reference, so a refreshed
        /// formula object still shows as selected.
        /// </summary>
        private GameObject SetUpFormulaItem(int nIndex)
        {
            GameObject itemObj = null;
            if(formulaListControl.CellQueue.Count > 0)
            {
                itemObj = formulaListControl.CellQueue.Dequeue();
            }
            else
            {
                itemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/ManufactureWindow_FormulaModel.prefab", formulaListControl.transform);
            }
            if(itemObj == null) return null;

            var panel = itemObj.GetComponent<UiProfessionFormulaPanel>();
            if(panel == null)
            {
                UiLogic.RemovePanel(itemObj);
                return null;
            }

            panel.UiLogic = UiLogic;
            panel.Init();
            panel.SetItem(m_logic.GetFormulas()[nIndex]);
            panel.OnClickEvent = OnClickFormula;
            panel.SetSelected(curFormulaInfo != null ? m_logic.GetFormulas()[nIndex].formulaId == curFormulaInfo.formulaId : false);
            // The cell is reset to the local origin, and its final placement is left to the list
            // control.
            panel.transform.localPosition = Vector3.zero;

            return itemObj;
        }

        /// <summary>
        /// Hide runs first so the selection is cleared, then the timer and cached result are
        /// dropped before the list and rows are torn down.
        /// </summary>
        public override void Release()
        {
            Hide();
            TimeCallBack.StopAllSelf(effctShowTimeObj);
            cacheProductItems = null;
            if(formulaListControl != null)
            {
                formulaListControl.Release(UiLogic);
            }

            if(consumeItems != null)
            {
                consumeItems.Clear();
                consumeItems = null;
            }

            // Must mirror the subscriptions made in Init.
            m_logic.OnProductResult -= OnProductResult;
            m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_logic.MoudlePlay.EventCoinNumChanged -= OnConsumeItemsChanged;


            if(itemPanel != null)
            {
                itemPanel.Release();
            }

            if(productFailEff != null)
            {
                productFailEff.Release();
            }

            if(productSuccEff != null)
            {
                productSuccEff.Release();
            }

            if(productPerfectEff != null)
            {
                productPerfectEff.Release();
            }

            base.Release();
        }

        /// <summary>
        /// Checks run in a fixed order: every material, then every currency cost, then whether the
        /// formula is active and its interest_level does not exceed the profession level. The first
        /// failure shows a notice or dialog and returns, and only a formula that passes all three
        /// reaches SendProduction.
        /// </summary>
        private void OnClickProduct(GameObject go)
        {
            if(curFormulaInfo != null)
            {
                for(int i = 0; i < curFormulaInfo.Template.para1Costs.Length; i++)
                {
                    var costId = curFormulaInfo.Template.para1Costs[i].Key;
                    var costCount = curFormulaInfo.Template.para1Costs[i].Value;
                    int haveCount = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costId, true);
                    if(costCount > haveCount)
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098456));
                        return;
                    }
                }

                for(int i = 0; i < curFormulaInfo.Template.gold_cost.Length; i++)
                {
                    var costId = curFormulaInfo.Template.gold_cost[i].Key;
                    var costCount = curFormulaInfo.Template.gold_cost[i].Value;
                    int haveCount = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costId, true);
                    if(costCount > haveCount)
                    {
                        // A shortfall of cost id 50000010 offers a remedy instead of a plain
                        // notice: if the configured fast-use list yields a non-zero item, the
                        // player is asked to use it from the bag, and otherwise asked to go buy
                        // more.
                        if(costId == 50000010)
                        {
                            int m_nItemid = 0;
                            bool bHave = CTools.GetHasFastUseItem(GameConfigData.Get().arrFastUseItemVitality, out m_nItemid);
                            if (bHave && m_nItemid != 0)
                            {
                                m_logic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200025, () =>
                                {
                                    EnShowUseBagItemHuoLi(m_nItemid);
                                });
                            }
                            else
                            {
                                m_logic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161217, EnSureToBuyHuoLi);
                            }
                        }
                        else
                        {
                            m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098457));
                        }
                        return;
                    }
                }
                // This check comes after the cost checks, so a locked formula the player also
                // cannot afford reports the missing cost first.
                if(!curFormulaInfo.actived || curFormulaInfo.Template.interest_level > m_logic.professionInfo.level)
                {
                    m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098455));
                    return;
                }

                m_logic.SendProduction(curFormulaInfo.formulaId);
            }
        }

        /// <summary>
        /// Looks up the bag item by its model id and opens the item detail view for it, passing the
        /// item's CanSell flag through to that view.
        /// </summary>
        void EnShowUseBagItemHuoLi(int itemid)
        {
            var item = m_logic.MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
            m_logic.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(item , true, false, false, item.aModelData.CanSell, true);
        }
        /// <summary>
        /// 体力不够，没有道具、确定购买体力
        /// </summary>
        void EnSureToBuyHuoLi()
        {
            // Nothing opens when no go-to entry is configured.
            var gotoUI = GameConfigData.Get().aUiGoToHuoli;
            if (null != gotoUI)
            {
                m_logic.MoudlePlay.OpenUiForType(gotoUI.eType, gotoUI.nPara1, gotoUI.nPara2, string.Empty);
            }
        }

        /// <summary>
        /// Selecting a formula runs the full RefreshPanel rather than just RefreshFormulaInfo, so
        /// the list cells also pick up the new selection.
        /// </summary>
        private void OnClickFormula(ProfessionFormulaInfo info)
        {
            curFormulaInfo = info;
            RefreshPanel();
        }

        /// <summary>
        /// Shows the click-lock overlay and switches on exactly one effect while switching the
        /// other two off. The index mapping matches the delay choice in OnProductResult: 1 success,
        /// 2 perfect, anything else fail.
        /// </summary>
        private void LoadEffectWithResult(int resultIndex)
        {
            if(effectLockObj != null)
            {
                effectLockObj.SetActive(true);
            }

            switch(resultIndex)
            {
                case 1:
                    if(productFailEff != null)
                    {
                        productFailEff.SetUpEffectShowSwitch(false);
                    }
                    if(productSuccEff != null)
                    {
                        productSuccEff.SetUpEffectShowSwitch(true);
                    }
                    if(productPerfectEff != null)
                    {
                        productPerfectEff.SetUpEffectShowSwitch(false);
                    }
                    break;
                case 2:
                    if(productFailEff != null)
                    {
                        productFailEff.SetUpEffectShowSwitch(false);
                    }
                    if(productSuccEff != null)
                    {
                        productSuccEff.SetUpEffectShowSwitch(false);
                    }
                    if(productPerfectEff != null)
                    {
                        productPerfectEff.SetUpEffectShowSwitch(true);
                    }
                    break;
                default:
                    if(productFailEff != null)
                    {
                        productFailEff.SetUpEffectShowSwitch(true);
                    }
                    if(productSuccEff != null)
                    {
                        productSuccEff.SetUpEffectShowSwitch(false);
                    }
                    if(productPerfectEff != null)
                    {
                        productPerfectEff.SetUpEffectShowSwitch(false);
                    }
                    break;
            }
        }
    }
}
