/*
 * Runs an in-battle shop window: a column of main-page tabs, a row of child-page tabs, a recycled
 * product list, a detail pane with a quantity setter and total price, the player's battle
 * currency, and a strip of war buffs. Init must run first, because it fetches the shop logic and
 * subscribes to the currency and buy-limit events that ShowFinished and later calls depend on.
 * ShowFinished builds the main tabs; the default main tab builds the child tabs, and the default
 * child tab loads the product list whose cells fill the detail pane. The selected page ids, the
 * product list, the current product and the currency total are shared fields that every step reads
 * and rewrites. Release clears the lists and undoes the event subscriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarMobaShopPanel : NGUIDesignerBase
    {
        [SerializeField]
        [TooltipAttribute("LeftTabla")]
        private UITable m_uiMainPageTable;

        [SerializeField]
        [TooltipAttribute("TopTable")]
        private UITable m_uiChildPageTable;

        [SerializeField]
        [TooltipAttribute("ProductListControl")]
        private RENLABEXListControl m_uiProductListControl;

        [SerializeField]
        [TooltipAttribute("icon")]
        private UISprite m_uiIcon;

        [SerializeField]
        [TooltipAttribute("描述")]
        private UISprite m_uiQuality;

        [SerializeField]
        [TooltipAttribute("品质背景")]
        private UISprite m_uiQualityBg;

        [SerializeField]
        [TooltipAttribute("商品名称")]
        private UILabel m_uiProductName;

        [SerializeField]
        [TooltipAttribute("商品描述")]
        private UILabel m_uiProductDesc;

        [SerializeField]
        [TooltipAttribute("货币Icon")]
        private UISprite m_uiMoneyIcon;

        [SerializeField]
        [TooltipAttribute("右侧钱数")]
        private UILabel m_uiMoneyCount;

        [SerializeField]
        [TooltipAttribute("修改数量")]
        public UILabel m_uiTipsLabel;

        /// <summary>
        /// Quantity picker for the current product; its bounds and callbacks are rebuilt by
        /// InitValueSetter every time the product or its buy limit changes.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("修改数量")]
        public UiValueSetter m_uiValueSetter;

        [SerializeField]
        [TooltipAttribute("购买按钮")]
        private GameObject m_uiBtnBuy;

        [SerializeField]
        [TooltipAttribute("最大购买数量")]
        private GameObject m_uiBtnMaxCount;

        [SerializeField]
        [TooltipAttribute("当前货币数量")]
        private UILabel m_uiWarCurrencyLabel;

        [SerializeField]
        [TooltipAttribute("战场内货币icon")]
        private UISprite m_uiWarCurrencyIcon;

        [SerializeField]
        [TooltipAttribute("BUFF")]
        private UITable m_uiBuffTable;
        /// <summary>
        /// Optional scroll view around the buff table; it is refreshed after the buff strip
        /// changes, and every use checks it for null.
        /// </summary>
        public UIScrollView m_aBuffListView;

        [SerializeField]
        [TooltipAttribute("关闭")]
        private GameObject m_uiCloseBtn;

        [SerializeField]
        [TooltipAttribute("右下Tips")]
        private UILabel m_uiRightDownTips;

        /// <summary>
        /// Spawned tab panels, one per entry of the matching page list, created and destroyed
        /// through ToolsForUI with the panel's UiLogic.
        /// </summary>
        private List<UiNewUnionWarMobaShopMainPageItem> m_ltMainPageItemPanel;

        private List<UiNewUnionWarMobaShopChildPageItem> m_ltChildPageItemPanel;

        /// <summary>
        /// Page entries from the logic; each tab takes the entry's nID as its page id and passes
        /// nValue through to the tab panel.
        /// </summary>
        private List<IdAndIntValue> m_ltMainPageList;
        private List<IdAndIntValue> m_ltChildPageList;

        private UiNewUnionWarShopLogic m_logic;

        private List<UiNewUnionWarMobaShopBuffItem> m_ltBuffItem = new List<UiNewUnionWarMobaShopBuffItem>();

        private int nMainPageID;

        private int nChildPageID;
        /// <summary>
        /// Products of the selected main and child page; cell index nIndex in the product list maps
        /// straight to this list's index.
        /// </summary>
        List<ShopDataAndBuyLimit> m_ltShopList = new List<ShopDataAndBuyLimit>();
        /// <summary>
        /// Product shown in the detail pane; the quantity setter, the max-count button, the price
        /// label and the buy button all act on it.
        /// </summary>
        ShopDataAndBuyLimit aShopData;

        CMoudlePlay aMoudlePlay;

        /// <summary>
        /// Battle currency total, written only by CoinChange; it stays 0 until the first currency
        /// event, and BuyItem refuses every purchase while it is 0.
        /// </summary>
        private int nAllWarCurrencyNum;

        public override void Init()
        {
            m_logic = UiLogic as UiNewUnionWarShopLogic;
            if (null == aMoudlePlay) aMoudlePlay = CGameMaster.Instance.MoudlePlay;
            m_ltMainPageList = new List<IdAndIntValue>();
            m_ltMainPageList = m_logic.GetMainHomePage();
            // These two handlers are removed again in Release, so every Init needs a matching
            // Release or the handlers pile up on the shared logic object.
            aMoudlePlay.LogicNewUnionWar.EventRefreshWarCurrency += CoinChange;
            aMoudlePlay.LogicNewUnionWar.EventRefreshBuyLimit += OnEventRefreshBuyLimit;
            ToolsForUI.AddClickEvent(m_uiBtnBuy, BuyItem);
            ToolsForUI.AddClickEvent(m_uiBtnMaxCount, BuyMaxCount);
            ToolsForUI.AddClickEvent(m_uiCloseBtn, CloseUI);
            base.Init();
        }
        public override void ShowFinished()
        {            
            // Builds the tab chain: the default main tab builds the child tabs, and the default
            // child tab fills m_ltShopList and the product list.
            SetLeftMainPageList();
            if (null != m_ltShopList && m_ltShopList.Count > 0)
            {
                // Shows the first product of whatever list the tab chain left behind; once
                // aShopData is set, cells set up afterwards keep this product selected, because
                // SetupProductListObjs matches it by id.
                SetUpInfo(m_ltShopList[0]);
            }            
            MakeShowInfo();
            CSprite aSprite = m_logic.SelfSprite;
            // Buff changes on the logic's SelfSprite are routed to OnBuffUpdate so the buff strip
            // follows add, remove and update events.
            aSprite.EventUpdateBuff += OnBuffUpdate;
            SetUpCurrencyIcon();
            base.ShowFinished();
        }
        public override void Release()
        {
            // Lists are cleared and then set to null, so any other method that reads them after
            // Release finds null.
            aShopData = null;
            if (null != m_ltShopList)
            {
                m_ltShopList.Clear();
                m_ltShopList = null;
            }
            if (null != m_ltMainPageList)
            {
                m_ltMainPageList.Clear();
                m_ltMainPageList = null;
            }
            if (null != m_ltChildPageList)
            {
                m_ltChildPageList.Clear();
                m_ltChildPageList = null;
            }
            if (null != m_ltBuffItem)
            {
                if (m_ltBuffItem.Count > 0)
                {
                    // Each buff item is released before the list is emptied so its own resources
                    // are freed; null slots are skipped.
                    for (int i = 0; i < m_ltBuffItem.Count; i++)
                    {
                        if (m_ltBuffItem[i] != null)
                            m_ltBuffItem[i].Release();
                    }
                }
                m_ltBuffItem.Clear();
            }
          
            ToolsForUI.ClearPanelList(ref m_ltMainPageItemPanel, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltChildPageItemPanel, UiLogic);
            CSprite aSprite = aMoudlePlay.World.Self;
            aSprite.EventUpdateBuff -= OnBuffUpdate;
            aMoudlePlay.LogicNewUnionWar.EventRefreshWarCurrency -= CoinChange;
            aMoudlePlay.LogicNewUnionWar.EventRefreshBuyLimit -= OnEventRefreshBuyLimit;
            base.Release();
        }
      
        private void CloseUI(GameObject go)
        {
            // Cells owned by the list control are released through the panel's UiLogic before the
            // logic closes the window.
            if (null != m_uiProductListControl)
            {
                m_uiProductListControl.Release(this.UiLogic);
            }
            m_logic.Close();
        }

        private void SetUpCurrencyIcon()
        {
            if (m_uiWarCurrencyIcon != null)
            {
                // The icon id comes from the war config's integral_money_icon and is resolved to a
                // resource path through the SourceData table.
                SetIcon(m_uiWarCurrencyIcon, AData<SourceData>.Dict[NewUnionWarConfigData.GetData().integral_money_icon].SourcePath, null, false);              
            }
        }

        /// <summary>
        /// Fills the detail pane from one product. commodity_price is read as a pair: index 0 is an
        /// item id looked up for the currency icon, and index 1 is the unit price shown here and
        /// multiplied by quantity elsewhere.
        /// </summary>
        private void SetUpInfo(ShopDataAndBuyLimit data)
        {           
            aShopData = data;
            if (m_uiProductName != null)
            {
                m_uiProductName.text = CTools.GetTextByStrID(data.ShopData.trade_txt);
            }
            base.SetIcon(m_uiIcon, data.ShopData.icon, null, false);
            SetQualityIcon(m_uiQuality, data.ShopData.quality);
            SetQualityBgIcon(m_uiQualityBg, data.ShopData.quality);
            if (m_uiProductDesc != null)
            {
                m_uiProductDesc.text = CTools.GetTextByStrID(data.ShopData.des);
            }
            if (m_uiMoneyIcon != null)
            {
                ItemBaseData fData = null;
                // TryGetValue leaves fData null when the currency item id is absent, and the icon
                // is then left unchanged.
                AData<ItemBaseData>.Dict.TryGetValue(data.ShopData.commodity_price[0], out fData);
                if (fData != null)
                    SetIcon(m_uiMoneyIcon, fData.icon, null, false);
            }
            if (m_uiMoneyCount != null)
            {             
                m_uiMoneyCount.text = data.ShopData.commodity_price[1].ToString();
            }
            // The quantity setter is rebuilt last because its bounds depend on the aShopData just
            // stored.
            InitValueSetter();
        }

        private void InitValueSetter()
        {
            if (m_uiValueSetter != null)
            {
                // nMin stays 1, and nMax begins at 9999 before it is replaced by the count of
                // items still allowed.
                int nMin = 1, nMax = 9999, nVauleCount = 0;
                bool bOverTotal = false;
                //怎么都是 最大购买限制-当前批次购买的数量
                if (aShopData.CD > 0)
                {
                    nVauleCount = 1;
                }
                else
                {
                    // Without a batch cap (limit_cd[0].nID is 0) the remaining count is BuyLimit;
                    // with a cap it is the cap minus this batch's purchases, for example cap 5
                    // with 2 bought gives 3. A product in cooldown allows only 1.
                    nVauleCount = aShopData.shopData.limit_cd[0].nID == 0 ? aShopData.BuyLimit : aShopData.shopData.limit_cd[0].nID - aShopData.CurBatchBuyNum;
                }

                if (aShopData.ShopData.buy_limit != -1 && nVauleCount <= nMax)
                {
                    nMax = nVauleCount;
                    // bOverTotal only chooses which notice appears when the user pushes past the
                    // upper bound.
                    bOverTotal = true;
                }
                // The upper bound is never below 1: a remaining count of 0 or less still yields 1,
                // and BuyItem then rejects the purchase through its own limit and cooldown checks.
                nMax = nVauleCount > 1 ? nVauleCount : 1;
                // The handler reads the aShopData field when it runs, so it always prices the
                // product selected at that moment; the reduce button is disabled at the minimum of
                // 1.
                m_uiValueSetter.EventValueChanged = (int nValue) =>
                {
                    if (aShopData == null)
                        return;

                    if (nValue <= nMin)
                    {
                        m_uiValueSetter.SetReduceBtn(false);
                    }
                    else
                    {
                        m_uiValueSetter.SetReduceBtn(true);
                    }
                    SetUpMoneyCount(nValue);
                };
                // Because nMax is at least 1, Math.Min(1, nMax) always starts the setter at 1; the
                // trailing delegate gets a flag that is true when the upper bound was hit.
                m_uiValueSetter.Init(Math.Min(1, nMax), 1, nMax, true, delegate(bool bIsUpper)
                {
                    if (bIsUpper)
                    {
                        if (!bOverTotal)
                            aMoudlePlay.ShowNotice(90095073);//当前可购买数量不足
                        else
                            aMoudlePlay.ShowNotice(90090224);//购买数量已达到上限
                    }
                });
            }
        }

        /// <summary>
        /// Sets the quantity to the largest amount that is both affordable and allowed. Example:
        /// 250 currency at price 60 gives floor(4.16) = 4; with 3 remaining the result is 3; a
        /// result of 0 or less becomes 1, and the result is finally capped at BuyLimit.
        /// </summary>
        private void BuyMaxCount(GameObject go)
        {
            float warcurrencyMax = (float)nAllWarCurrencyNum / (float)aShopData.ShopData.commodity_price[1];
            int nMaxBuy;
            if (aShopData.CD > 0)
            {
                nMaxBuy = 1;
            }
            else
            {
                 nMaxBuy = aShopData.shopData.limit_cd[0].nID == 0 ? aShopData.BuyLimit : aShopData.shopData.limit_cd[0].nID - aShopData.CurBatchBuyNum;
            }
            nMaxBuy = Math.Min(nMaxBuy, (int)Math.Floor(warcurrencyMax));//取两个最小的最大值
            if (nMaxBuy <= 0)
            {
                nMaxBuy = 1;
            }
            if (nMaxBuy > aShopData.BuyLimit)
            {
                nMaxBuy = aShopData.BuyLimit;
            }
            if (m_uiValueSetter != null)
            {
                // When the setter already shows the maximum, its value is left as it is, and the
                // notice appears only if that maximum has reached BuyLimit.
                if (m_uiValueSetter.Value != nMaxBuy)
                {
                    m_uiValueSetter.Value = nMaxBuy;
                }
                else if (m_uiValueSetter.Value >= aShopData.BuyLimit)
                {
                    aMoudlePlay.ShowNotice(90095073);//当前可购买数量不足;
                }
            }
            // The total price is always refreshed here, so the label is correct even when the
            // setter value did not change.
            SetUpMoneyCount(nMaxBuy);
        }

        #region  CoinChange

        private void CoinChange(int num)
        {
            // This total is what BuyMaxCount divides by the unit price and what BuyItem compares
            // against the order cost.
            nAllWarCurrencyNum = num;
            if (m_uiWarCurrencyLabel != null)
            {
                m_uiWarCurrencyLabel.text = num.ToString();
            }
        }

        #endregion

        private void SetLeftMainPageList()
        {
           
            if (m_uiMainPageTable != null)
            {
                if (null == m_ltMainPageList)
                    return;
                // Old tab panels are destroyed before respawning, so calling this again does not
                // duplicate tabs; AddPanelList calls MainPageTalbe once per spawned panel with its
                // index.
                ToolsForUI.ClearPanelList(ref m_ltMainPageItemPanel, UiLogic);
                ToolsForUI.AddPanelList(ref m_ltMainPageItemPanel, m_logic, m_ltMainPageList.Count,
                   "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_LeftToggleModel.prefab", m_uiMainPageTable.transform, MainPageTalbe);
            }
            if (null != m_uiMainPageTable)
            {
                // Lays out the table after the tabs are created; it is skipped when the page list
                // is null, because that case returns first.
                m_uiMainPageTable.Reposition();
            }
        }

        private void MainPageTalbe(UiNewUnionWarMobaShopMainPageItem aPanel, int index)
        {
            if (aPanel != null)
            {
                aPanel.Init();
                int[] icon = null;
                // The tab icon comes from the first shop entry whose home_page equals this tab's
                // id; with no match the icon stays null.
                for (int i = 0; i < m_logic.MobaShopDataList.Count; i++)
                {
                    if (null != m_logic.MobaShopDataList[i])
                    {
                        if (m_ltMainPageList[index].nID == m_logic.MobaShopDataList[i].home_page)
                        {
                            icon = m_logic.MobaShopDataList[i].home_page_icon;
                            break;
                        }
                    }
                }
                aPanel.SetUpInfo(m_ltMainPageList[index].nID, m_ltMainPageList[index].nValue, icon);

                // For the default tab the child tabs are built right away, before the click
                // handler is attached and the toggle is set.
                if (m_ltMainPageList[index].nID == m_logic.DefaultSelectMainPageItem().home_page)
                {
                    nMainPageID = m_ltMainPageList[index].nID;
                    m_ltChildPageList = new List<IdAndIntValue>();
                    m_ltChildPageList = m_logic.GetChildPage(nMainPageID);
                    SetTopChildPageList();
                }
                aPanel.EventMainPageID = MainPageID;
                if (m_ltMainPageList[index].nID == m_logic.DefaultSelectMainPageItem().home_page)
                {
                    aPanel.OnClickToggle();
                }
            }
        }

        /// <summary>
        /// Runs when a main tab reports its id: it reloads the child pages for that id and rebuilds
        /// the child tabs, whose default then reloads the products.
        /// </summary>
        private void MainPageID(int nId)
        {
            nMainPageID = nId;
            m_ltChildPageList = new List<IdAndIntValue>();
            m_ltChildPageList = m_logic.GetChildPage(nMainPageID);
            SetTopChildPageList();
        }

        private void SetTopChildPageList()
        {
            if (m_uiChildPageTable != null)
            {
                if (m_uiChildPageTable == null)
                    return;
                // Same rebuild pattern as the main tabs; ChildPageTalbe is called once per spawned
                // child panel.
                ToolsForUI.ClearPanelList(ref m_ltChildPageItemPanel, UiLogic);
                ToolsForUI.AddPanelList(ref m_ltChildPageItemPanel, m_logic, m_ltChildPageList.Count, 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_TopToggleModel.prefab",
                    m_uiChildPageTable.transform, ChildPageTalbe);
            }
            if (null != m_uiChildPageTable)
            {
                m_uiChildPageTable.Reposition();
            }
        }

        private void ChildPageTalbe(UiNewUnionWarMobaShopChildPageItem aPanel, int index)
        {
            if (aPanel != null)
            {
                aPanel.Init();
                EPosType eType = EPosType.Center;
                // Edge tabs get their own position type: the first is Left, the last is Right, and
                // the rest are Center. With a single tab, index 0 is also the last index, and Left
                // wins because it is checked first.
                if (index == 0)
                {
                    eType = EPosType.Left;
                }
                else if (index == m_ltChildPageList.Count - 1)
                {
                    eType = EPosType.Right;
                }
                else
                {
                    eType = EPosType.Center;
                }

                // Only the default child page loads products here, and SetProductListInfo is the
                // only place that attaches SetupProductListObjs to the list control.
                if (m_ltChildPageList[index].nID == m_logic.DefaultSelectChildPage(nMainPageID).sub_page)
                {
                    nChildPageID = m_ltChildPageList[index].nID;
                    m_ltShopList = m_logic.GetProductInfoList(nMainPageID, nChildPageID);
                    SetProductListInfo();
                }
                aPanel.SetUpInfo(m_ltChildPageList[index].nID, m_ltChildPageList[index].nValue, eType);
                aPanel.EventMainPageID = ChildPageID;
                if (m_ltChildPageList[index].nID == m_logic.DefaultSelectChildPage(nMainPageID).sub_page)
                {
                    aPanel.OnClickToggle();
                }
            }
        }

        /// <summary>
        /// Runs when a child tab is clicked; it reloads the products and only resets the cell
        /// count, relying on the EventSetupObj handler that SetProductListInfo attached earlier.
        /// </summary>
        private void ChildPageID(int nId)
        {
            nChildPageID = nId;
            m_ltShopList = m_logic.GetProductInfoList(nMainPageID, nChildPageID);
            if (m_uiProductListControl != null)
                m_uiProductListControl.RefreshCellCount(m_ltShopList.Count, bResetPosition:true);
        }

      
        /// <summary>
        /// Attaches the cell setup handler and resets the list to m_ltShopList's length, scrolling
        /// back to the start.
        /// </summary>
        private void SetProductListInfo()
        {          
            if (m_uiProductListControl != null)
            {               
                m_uiProductListControl.EventSetupObj = SetupProductListObjs;
                m_uiProductListControl.RefreshCellCount(m_ltShopList.Count, bResetPosition:true);
            }
        }

        private GameObject SetupProductListObjs(int nIndex)
        {
            GameObject aGO = null;          
            // A queued spare cell is reused when one exists; a new cell is loaded from the prefab
            // only when the queue is empty.
            if (m_uiProductListControl.CellQueue.Count > 0)
            {
                aGO = m_uiProductListControl.CellQueue.Dequeue();
            }
            else
            {
                aGO = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_itemSelectModel.prefab",m_uiProductListControl.transform);
            }

            if (null != aGO)
            {
                UiNewUnionWarMobaShopProductItem aPanel = aGO.GetComponent<UiNewUnionWarMobaShopProductItem>();
                if (null != aPanel && null != m_logic)
                {
                    aPanel.UiLogic = m_logic;
                    // Binds the cell to the product at the same index in m_ltShopList, so the cell
                    // count must match that list's length.
                    aPanel.SetUpInfo(m_ltShopList[nIndex]);
                    // The current product is matched by id when it is in this list; otherwise the
                    // default product, matched by reference to its shop data, fills the detail pane.
                    bool bKeepChoice = aShopData != null && m_ltShopList.Exists(x => x.ShopData.iId == aShopData.ShopData.iId);
                    if (bKeepChoice ? m_ltShopList[nIndex].ShopData.iId == aShopData.ShopData.iId : m_ltShopList[nIndex].ShopData == m_logic.DefaultSelectProduct(nMainPageID, nChildPageID))
                    {
                        aPanel.DefaultSelectToggle(true);
                        // When the current product is not on this page, for example after
                        // switching child tabs, the default product found here also replaces the
                        // detail pane content.
                        if (!bKeepChoice)
                            SetUpInfo(m_ltShopList[nIndex]);
                    }
                    else
                    {
                        aPanel.DefaultSelectToggle(false);
                    }

                    // Clicking a cell routes the product back to OnClickItem, which refills the
                    // detail pane.
                    aPanel.EventOnClick = OnClickItem;
                }
                return aGO;
            }
            return null;
        }

        private void OnClickItem(ShopDataAndBuyLimit data)
        {            
            SetUpInfo(data);
        }

        /// <summary>
        /// Checks run in a fixed order: role first, then the remaining buy limit, then cooldown,
        /// then cost. Only when all of them pass is a buy request sent with the product id and the
        /// chosen count.
        /// </summary>
        private void BuyItem(GameObject go)
        {
            int nCount = 0;

            if (m_uiValueSetter != null)
            {
                // The count is whatever the quantity setter currently shows; without a setter it
                // stays 0.
                nCount = m_uiValueSetter.Value;
            }
            if (!aMoudlePlay.LogicUnion.IsPresident() && !aMoudlePlay.LogicUnion.IsSubpresident())//不是会长 副会长
            {
                aMoudlePlay.ShowNotice(90173799);//仅军团会长和副会长有权购买
            }
            else
            {
                if (aShopData != null)
                {
                    int totalNum = 0;
                    if (aShopData.BuyLimit <= 0)
                    {
                        aMoudlePlay.ShowNotice(90173848);//抱歉！你所购买道具的数量已达到上限！
                        return;
                    }
                    if (aShopData.CD > 0)
                    {
                        aMoudlePlay.ShowNotice(90174567);//抱歉！购买CD中！请等待商品上架！
                        return;
                    }
                    // Cost is the count times the unit price, for example 3 at 40 is 120, and it
                    // is compared with the currency total from CoinChange.
                    totalNum = nCount * aShopData.ShopData.commodity_price[1];//总共的价钱             
                    if (totalNum > nAllWarCurrencyNum || nAllWarCurrencyNum == 0)
                    {
                        aMoudlePlay.ShowNotice(90173849);//很抱歉，你没有足够多的积分进行此次购买。。。
                    }
                    else
                    {
                        // The request type is fixed to BUY_CHOOSE_ITEM_WITH_CONTRIBUTION; this
                        // panel updates the cell and setter only when the buy-limit event arrives
                        // afterwards.
                        m_logic.OnClickOpenOrBuyItem(0, (int)ReqBuyContributionBattleItemType.BUY_CHOOSE_ITEM_WITH_CONTRIBUTION, aShopData.ShopData.iId,nCount);
                    }
                }
            }         
        }

        private void OnEventRefreshBuyLimit(ShopDataAndBuyLimit itme)
        {
            // Only cells currently in use are searched, so aShopData is replaced only when the
            // refreshed item is visible and is the current product. The setter is rebuilt either
            // way.
            for (int i = 0; i < m_uiProductListControl.LtUsed.Count; i++)
            {
                if (m_uiProductListControl.LtUsed[i] != null)
                {
                    UiNewUnionWarMobaShopProductItem uiItem = m_uiProductListControl.LtUsed[i].GetComponent<UiNewUnionWarMobaShopProductItem>();
                    if (uiItem != null && uiItem.ShopdataID == itme.ShopData.iId)
                    {
                        // The visible cell shows the new limit at once; the loop stops at the
                        // first cell whose ShopdataID matches.
                        uiItem.SetUpLimit(itme);
                        if (aShopData != null && aShopData.ShopData.iId == itme.ShopData.iId)
                            aShopData = itme;
                        break;
                    }
                }
            }
            InitValueSetter();
        }

        /// <summary>
        /// The total is the unit price times the count; for example a price of 40 and a count of 3
        /// show 120.
        /// </summary>
        private void SetUpMoneyCount(int nCount)
        {
            if (m_uiMoneyCount != null)
            {
                m_uiMoneyCount.text = (aShopData.ShopData.commodity_price[1] * nCount).ToString();
            }
        }

        /// <summary>
        /// Builds the buff strip once from the logic's war buff list, skipping null entries, hidden
        /// buffs (nIsHide == 1) and buffs without a template.
        /// </summary>
        private void MakeShowInfo()
        {
            if (m_uiBuffTable == null)
            {
                return;
            }
            List<CBuffData> aShowList = m_logic.GetWarBuffList();
            if (aShowList == null)
            {
                return;
            }
            for (int i = 0; i < aShowList.Count; i++)
            {
                if (aShowList[i] == null)
                {
                    continue;
                }
                if (aShowList[i].nIsHide == 1)
                {
                    continue;
                }
                if (aShowList[i].Template == null)
                {
                    continue;
                }
                GameObject aItem = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_DownBuffModel.prefab", m_uiBuffTable.transform);
                if (aItem == null)
                {
                    // A failed prefab load stops the whole build, and that exit also skips the
                    // table reposition below.
                    return;
                }
                UiNewUnionWarMobaShopBuffItem aBuffItem = aItem.GetComponent<UiNewUnionWarMobaShopBuffItem>();
                if (aBuffItem != null)
                {
                    aBuffItem.SetData(aShowList[i]);
                    m_ltBuffItem.Add(aBuffItem);
                }
                else
                {
                    // A spawned object without the buff component is removed at once, so
                    // m_ltBuffItem holds only working items.
                    m_logic.RemovePanel(aItem);
                }
            }

            m_uiBuffTable.Reposition();
            if (m_aBuffListView != null)
            {
                m_aBuffListView.UpdatePosition();
            }
        }

        /// <summary>
        /// Keeps the strip in step with the sprite's buffs: hidden and non-war buffs are ignored,
        /// and other changes are applied by matching BuffID.
        /// </summary>
        private void OnBuffUpdate(int nSpriteID, CBuffData aBuffData, E_BuffUpdateType eType)
        {
            if (aBuffData != null && aBuffData.nIsHide == 1)
            {
                return;
            }

            if (!m_logic.IsWarBuff(aBuffData))
            {
                return;
            }

            switch (eType)
            {
                case E_BuffUpdateType.Add:
                    {
                        // An Add event for a buff that already has an item is ignored, so each
                        // BuffID appears at most once.
                        for (int i = 0; i < m_ltBuffItem.Count; i++)
                        {
                            if (m_ltBuffItem[i].BuffID == aBuffData.nBuffID)
                            {
                                return;
                            }
                        }

                        GameObject aitem = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_DownBuffModel.prefab", m_uiBuffTable.transform);
                        if (aitem == null)
                        {
                            return;
                        }
                        UiNewUnionWarMobaShopBuffItem aBuffItem = aitem.GetComponent<UiNewUnionWarMobaShopBuffItem>();
                        if (aBuffItem != null)
                        {
                            aBuffItem.SetData(aBuffData);
                            m_ltBuffItem.Add(aBuffItem);
                        }
                        else
                        {
                            m_logic.RemovePanel(aitem);
                        }
                        m_uiBuffTable.Reposition();
                        break;
                    }
                case E_BuffUpdateType.Remove:
                    {
                        for (int i = 0; i < m_ltBuffItem.Count; i++)
                        {
                            if (m_ltBuffItem[i] != null)
                            {
                                // Only the first matching item is released and removed, and the
                                // table is laid out again right away.
                                if (m_ltBuffItem[i].BuffID == aBuffData.nBuffID)
                                {
                                    m_ltBuffItem[i].Release();
                                    m_ltBuffItem.RemoveAt(i);
                                    m_uiBuffTable.Reposition();
                                    break;
                                }
                            }
                        }
                        break;
                    }
                case E_BuffUpdateType.Update:
                    {
                        for (int i = 0; i < m_ltBuffItem.Count; i++)
                        {
                            if (m_ltBuffItem[i].BuffID == aBuffData.nBuffID)
                            {
                                // Update hands the new data to the existing item in place without
                                // creating or removing anything.
                                m_ltBuffItem[i].UpdateBuffData(aBuffData);
                                break;
                            }
                        }
                        break;
                    }
            }
            // The scroll view is refreshed after every handled event type so its bounds follow the
            // table's new size.
            if (m_aBuffListView != null)
            {
                m_aBuffListView.UpdatePosition();
            }
        }
    }
}
