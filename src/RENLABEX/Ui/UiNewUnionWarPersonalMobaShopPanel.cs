/*
 * Runs an in-battle personal shop window: main category tabs on the left, sub category tabs on
 * top, a scrolling product list, a detail pane with a quantity picker and price, the player's
 * battlefield currency, and a strip of war buffs. Init caches the logic and module objects,
 * fetches the main tabs and subscribes to currency and buy-limit events. ShowFinished builds the
 * tabs, and the build cascades: the default main tab builds its sub tabs, the default sub tab
 * loads the product list, and the default product cell fills the detail pane. aShopData holds the
 * product in the detail pane and is read by the quantity setter, the max-count button and the buy
 * button. Update polls once a second whether the player is near home, and buying depends on that
 * result.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarPersonalMobaShopPanel : NGUIDesignerBase
    {
        #region UI组件

        [SerializeField]
        [Tooltip("LeftTabla")]
        private UITable m_uiMainPageTable;

        [SerializeField]
        [Tooltip("TopTable")]
        private UITable m_uiChildPageTable;

        [SerializeField]
        [Tooltip("ProductListControl")]
        private RENLABEXListControl m_uiProductListControl;

        [SerializeField]
        [Tooltip("icon")]
        private UISprite m_uiIcon;

        [SerializeField]
        [Tooltip("描述")]
        private UISprite m_uiQuality;

        [SerializeField]
        [Tooltip("品质背景")]
        private UISprite m_uiQualityBg;

        [SerializeField]
        [Tooltip("商品名称")]
        private UILabel m_uiProductName;

        [SerializeField]
        [Tooltip("商品描述")]
        private UILabel m_uiProductDesc;

        [SerializeField]
        [Tooltip("货币Icon")]
        private UISprite m_uiMoneyIcon;

        [SerializeField]
        [Tooltip("右侧钱数")]
        private UILabel m_uiMoneyCount;

        [SerializeField]
        [Tooltip("修改数量")]
        public UILabel m_uiTipsLabel;

        [SerializeField]
        [Tooltip("修改数量")]
        public UiValueSetter m_uiValueSetter = null;

        [SerializeField]
        [Tooltip("购买按钮")]
        private GameObject m_uiBtnBuy;

        [SerializeField]
        [Tooltip("最大购买数量")]
        private GameObject m_uiBtnMaxCount;

        [SerializeField]
        [Tooltip("当前货币数量")]
        private UILabel m_uiWarCurrencyLabel;

        [SerializeField]
        [Tooltip("战场内货币icon")]
        private UISprite m_uiWarCurrencyIcon;

        [SerializeField]
        [Tooltip("BUFF")]
        private UITable m_uiBuffTable = null;

        public UIScrollView m_aBuffListView = null;

        [SerializeField]
        [Tooltip("关闭")]
        private GameObject m_uiCloseBtn;  

        [SerializeField]
        [Tooltip("右下Tips")]
        private UILabel m_uiRightDownTips;
        #endregion
        /// <summary>
        /// Set in Init from UiLogic and read by almost every handler below, so Init must run before
        /// anything else.
        /// </summary>
        private UiNewUnionWarPersonalShopLogic m_logic = null;
        private List<UiNewUnionWarMobaShopBuffItem> m_ltBuffItem = new List<UiNewUnionWarMobaShopBuffItem>();
        /// <summary>
        /// The selected main page and sub page ids; together they select the product list and the
        /// default product.
        /// </summary>
        private int nMainPageID = 0;
        private int nChildPageID = 0;
        /// <summary>
        /// Battlefield currency balance, assigned only in CoinChange. It starts at 0, so BuyItem
        /// refuses every purchase until the first currency event arrives.
        /// </summary>
        private int nAllWarCurrencyNum = 0;
        private CMoudlePlay aMoudlePlay;
        private List<IdAndIntValue> m_ltMainPageList = null;
        private List<IdAndIntValue> m_ltChildPageList = null;
        private List<PersonalMobaShopDataAndBuyLimit> m_ltShopList = new List<PersonalMobaShopDataAndBuyLimit>();
        /// <summary>
        /// Product shown in the detail pane. It is null until SetUpInfo runs, and
        /// OnEventRefreshBuyLimit swaps in a newer object that has the same product id.
        /// </summary>
        private PersonalMobaShopDataAndBuyLimit aShopData;
        private List<UiNewUnionWarMobaShopMainPageItem> m_ltMainPageItemPanel = null;
        private List<UiNewUnionWarMobaShopChildPageItem> m_ltChildPageItemPanel = null;
        /// <summary>
        /// Tick of the last near-home poll, and that poll's cached result. bInside is false until
        /// Update has polled once.
        /// </summary>
        private int m_nLastTick = 0;
        private bool bInside = false;
        /// <summary>
        /// The event handlers added here are removed again in Release, which must run so they do
        /// not outlive the panel.
        /// </summary>
        public override void Init()
        {
            m_logic = this.UiLogic as UiNewUnionWarPersonalShopLogic;
            if (aMoudlePlay == null)
            {
                aMoudlePlay = CGameMaster.Instance.MoudlePlay;
            }
            m_ltMainPageList = new List<IdAndIntValue>();
            m_ltMainPageList = m_logic.GetMainHomePage();
            aMoudlePlay.LogicNewUnionWar.EventRefreshWarCurrency += CoinChange;
            aMoudlePlay.LogicNewUnionWar.EventRefreshPersonalBuyLimit += OnEventRefreshBuyLimit;
            ToolsForUI.AddClickEvent(m_uiBtnBuy, BuyItem);
            ToolsForUI.AddClickEvent(m_uiBtnMaxCount, BuyMaxCount);
            ToolsForUI.AddClickEvent(m_uiCloseBtn, CloseUI);
            base.Init();
        }
        /// <summary>
        /// SetLeftMainPageList goes first because building the default tabs is what fills
        /// m_ltShopList. If it is filled by this point, the first product seeds the detail pane and
        /// sets aShopData for the quantity and buy handlers. The buff strip is then built from the
        /// current war buffs and kept in step through EventUpdateBuff.
        /// </summary>
        public override void ShowFinished()
        {
            SetLeftMainPageList();
            if (this.m_ltShopList != null && this.m_ltShopList.Count > 0)
            {
                this.SetUpInfo(m_ltShopList[0]);
            }
            MakeShowInfo();
            CSprite aSelf = m_logic.SelfSprite;
            aSelf.EventUpdateBuff += OnBuffUpdate;
            this.SetUpCurrencyIcon();
            base.ShowFinished();
        }

        /// <summary>
        /// Each buff item is released before the list is cleared, so its UI goes with the panel.
        /// Tab item panels are handed back through ToolsForUI.ClearPanelList.
        /// </summary>
        public override void Release()
        {
            aShopData = null;
            if (m_ltShopList != null)
            {
                m_ltShopList.Clear();
                m_ltShopList = null;
            }
            if (m_ltMainPageList != null)
            {
                m_ltMainPageList.Clear();
                m_ltMainPageList = null;
            }
            if (m_ltChildPageList != null)
            {
                m_ltChildPageList.Clear();
                m_ltChildPageList = null;
            }
            if (m_ltBuffItem != null)
            {
                if (m_ltBuffItem.Count > 0)
                {
                    for (int i = 0; i < m_ltBuffItem.Count; i++)
                    {
                        if (m_ltBuffItem[i] != null)
                        {
                            m_ltBuffItem[i].Release();
                        }
                    }
                }
                m_ltBuffItem.Clear();
            }
            ToolsForUI.ClearPanelList(ref this.m_ltMainPageItemPanel, this.UiLogic);
            ToolsForUI.ClearPanelList(ref this.m_ltChildPageItemPanel, this.UiLogic);
            CSprite aSelf = aMoudlePlay.World.Self;
            aSelf.EventUpdateBuff -= OnBuffUpdate;
            aMoudlePlay.LogicNewUnionWar.EventRefreshWarCurrency -= CoinChange;
            aMoudlePlay.LogicNewUnionWar.EventRefreshPersonalBuyLimit -= OnEventRefreshBuyLimit;
            base.Release();
        }

        /// <summary>
        /// Polls at most once per 1000 ticks instead of every frame. For example, after a poll at
        /// tick 5000, calls at 5600 and 6000 do nothing, and the first call past 6000 checks again.
        /// </summary>
        void Update()
        {
            if (CTools.TickCount() - m_nLastTick > 1000)
            {
                m_nLastTick = CTools.TickCount();
                bInside = m_logic.MoudlePlay.LogicNewUnionWar.CheckIfNearHomeToHandInCurrency();
            }
        }

        #region 右侧商品详细信息
        /// <summary>
        /// Every change of the selected product comes through here: the first product, the default
        /// cell, or a click. It fills name, icon, quality, description, currency icon and unit
        /// price, then rebuilds the quantity setter for the new product's limits.
        /// </summary>
        void SetUpInfo(PersonalMobaShopDataAndBuyLimit data)
        {
            aShopData = data;
            if (m_uiProductName != null)
            {
                m_uiProductName.text = CTools.GetTextByStrID(data.ShopData.trade_txt);
            }
            SetIcon(m_uiIcon, data.ShopData.icon);
            SetQualityIcon(m_uiQuality, data.ShopData.quality);
            SetQualityBgIcon(m_uiQualityBg, data.ShopData.quality);
            if (m_uiProductDesc != null)
            {
                m_uiProductDesc.text = CTools.GetTextByStrID(data.ShopData.des);
            }

            if (m_uiMoneyIcon != null)
            {
                ItemBaseData aItem = null;
                // commodity_price holds the currency item id at [0] and the unit price at [1]. If
                // the id is not in the item table, aItem stays null and no icon is set.
                AData<ItemBaseData>.Dict.TryGetValue(data.ShopData.commodity_price[0], out aItem);
                if (aItem != null)
                {
                    SetIcon(m_uiMoneyIcon, aItem.icon);
                }
            }
            if (m_uiMoneyCount != null)
            {
                // Starts as the unit price; SetUpMoneyCount replaces it with the total once the
                // quantity changes.
                m_uiMoneyCount.text = data.ShopData.commodity_price[1].ToString();
            }
            InitValueSetter();
        }

        void SetUpCurrencyIcon()
        {
            if (m_uiWarCurrencyIcon != null)
            {
                SetIcon(m_uiWarCurrencyIcon, AData<SourceData>.Dict[NewUnionWarConfigData.GetData().personal_money_iocn].SourcePath);
            }
        }

        /// <summary>
        /// Rebuilds the quantity range from aShopData, so aShopData must be set first. While CD is
        /// positive the cap is 1. Otherwise, if limit_cd[0].nID is 0 the cap is BuyLimit, else it
        /// is limit_cd[0].nID minus CurBatchBuyNum. For example, 10 minus 3 already bought this
        /// batch gives 7.
        /// </summary>
        private void InitValueSetter()
        {
            if (m_uiValueSetter != null)
            {
                int nMin = 1;
                int nMax = 9999;

                int nShopLimt = 0;

                if (aShopData.CD > 0)
                {
                    nShopLimt = 1;
                }
                else
                {
                    nShopLimt = aShopData.shopData.limit_cd[0].nID == 0 ? aShopData.BuyLimit : aShopData.shopData.limit_cd[0].nID - aShopData.CurBatchBuyNum;
                }

                // bOverTotal is true when buy_limit is not -1 and the cap is at most 9999; it only
                // chooses which notice the upper-bound callback shows.
                bool bOverTotal = false;
                if (aShopData.ShopData.buy_limit != -1 && nShopLimt <= nMax)
                {
                    nMax = nShopLimt;
                    bOverTotal = true;
                }
                // The range top is the cap raised to at least 1, so a cap of 7 stays 7 and a cap
                // of 0 becomes 1. The picker's range is therefore never empty.
                nMax = nShopLimt > 1 ? nShopLimt : 1;

                // The lambda reads the aShopData field each time it fires rather than a copy, so
                // it follows later product changes. It disables the minus button at the minimum
                // and recomputes the total price.
                m_uiValueSetter.EventValueChanged = (nValue) =>
                {
                    if (aShopData == null)
                    {
                        return;
                    }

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
                // The start value Math.Min(1, nMax) is always 1, since nMax is at least 1. A
                // notice appears only when the callback flag reports the upper bound.
                m_uiValueSetter.Init(Math.Min(1, nMax), 1, nMax, true, (bIsUpper) =>
                {
                    if (bIsUpper)
                    {
                        if (!bOverTotal)
                        {
                            aMoudlePlay.ShowNotice(90095073);
                        }
                        else
                        {
                            aMoudlePlay.ShowNotice(90090224);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Sets the quantity to the most the player can afford inside the shop cap. The cap is
        /// worked out as in InitValueSetter, then limited to floor(balance / unit price), raised to
        /// 1 if nothing is affordable, and capped by BuyLimit. For example, balance 250, price 60,
        /// cap 7 and BuyLimit 5: 250/60 = 4.17 floors to 4, min(7, 4) = 4, and 4 stays.
        /// </summary>
        void BuyMaxCount(GameObject go)           
        {
            float fNum = (float)nAllWarCurrencyNum / (float)aShopData.ShopData.commodity_price[1];
            int AvailPurchaseQuantity = 0;  //默认T购买数量
            int AllowPurchaseQuantity = 0;       //允许购买的总数量
            if (aShopData.CD > 0)
            {
                AvailPurchaseQuantity = 1;

            }
            else
            {

                AvailPurchaseQuantity = aShopData.shopData.limit_cd[0].nID == 0 ? aShopData.BuyLimit : aShopData.shopData.limit_cd[0].nID - aShopData.CurBatchBuyNum;
            }

            AllowPurchaseQuantity = (int)Math.Floor(fNum);
            AvailPurchaseQuantity = Math.Min(AvailPurchaseQuantity, AllowPurchaseQuantity);
            if (AvailPurchaseQuantity <= 0)
            {
                AvailPurchaseQuantity = 1;
            }
            if (AvailPurchaseQuantity > aShopData.BuyLimit)
            {
                AvailPurchaseQuantity = aShopData.BuyLimit;
            }
            if (m_uiValueSetter != null)
            {
                // If the quantity already equals this maximum and that reaches BuyLimit, a notice
                // is shown instead of a change.
                if (m_uiValueSetter.Value != AvailPurchaseQuantity)
                {
                    m_uiValueSetter.Value = AvailPurchaseQuantity;
                }
                else
                {
                    if (m_uiValueSetter.Value >= aShopData.BuyLimit)
                    {
                        aMoudlePlay.ShowNotice(90095073);
                    }
                }
            }
            // The total price label is refreshed whether or not the value changed.
            SetUpMoneyCount(AvailPurchaseQuantity);
        }
        
        /// <summary>
        /// Handler for the war currency event; the stored balance is what BuyMaxCount and BuyItem
        /// measure against.
        /// </summary>
        void CoinChange(int num)
        {
            this.nAllWarCurrencyNum = num;
            if (m_uiWarCurrencyLabel != null)
            {
                m_uiWarCurrencyLabel.text = num.ToString();
            }
        }
        #endregion
        #region  左侧Page层级设置

        #region 设置左侧主页面层级Table列表
        /// <summary>
        /// Rebuilds the main tabs with one prefab instance per entry of m_ltMainPageList, and
        /// MainPageTalbe sets up each item.
        /// </summary>
        void SetLeftMainPageList() //设置左侧主页面层级Table列表
        {
            if (m_uiMainPageTable != null)
            {
                if (this.m_ltMainPageList == null)
                {
                    return;
                }
                ToolsForUI.ClearPanelList(ref this.m_ltMainPageItemPanel, this.UiLogic);
                ToolsForUI.AddPanelList(ref this.m_ltMainPageItemPanel, this.m_logic, this.m_ltMainPageList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_LeftToggleModel.prefab", this.m_uiMainPageTable.transform, MainPageTalbe);
            }
            if (null != this.m_uiMainPageTable)
            {
                this.m_uiMainPageTable.Reposition();
            }
        }
        #endregion

        #region 实例化商品主页面层级Table列表
        /// <summary>
        /// The icon position comes from the first shop row whose home_page matches this tab, and
        /// stays null if no row matches. For the default main tab, the id is recorded and the sub
        /// tabs are built right away. EventMainPageID is wired before the default tab's click, so a
        /// selection raised by that click can reach MainPageID.
        /// </summary>
        void MainPageTalbe(UiNewUnionWarMobaShopMainPageItem aPanel, int index)
        {
            if (aPanel != null)
            {
                aPanel.Init();
                int[] arrIconPos = null;
                for (int i = 0; i < m_logic.PersonalMobaShopDataList.Count; i++)
                {
                    if (m_logic.PersonalMobaShopDataList[i] != null)
                    {
                        if (m_ltMainPageList[index].nID == m_logic.PersonalMobaShopDataList[i].home_page)
                        {
                            arrIconPos = m_logic.PersonalMobaShopDataList[i].home_page_icon;
                            break;
                        }
                    }
                }
                aPanel.SetUpInfo(m_ltMainPageList[index].nID, m_ltMainPageList[index].nValue, arrIconPos);
                if (m_ltMainPageList[index].nID == m_logic.DefaultSelectMainPageItem().home_page)
                {
                    nMainPageID = m_ltMainPageList[index].nID;
                    m_ltChildPageList = new List<IdAndIntValue>();
                    m_ltChildPageList = m_logic.GetChildPage(nMainPageID);
                    this.SetTopChildPageList();
                }
                aPanel.EventMainPageID = MainPageID;

                // Only the default main tab is clicked, once, when it is built.
                if (m_ltMainPageList[index].nID == m_logic.DefaultSelectMainPageItem().home_page)
                {
                    aPanel.OnClickToggle();
                }
            }
        }

        /// <summary>
        /// Tab click handler. It stores the main page and rebuilds the sub tabs for it, which
        /// reloads the product list through ChildPageTalbe.
        /// </summary>
        void MainPageID(int nId)
        {
            nMainPageID = nId;
            m_ltChildPageList = new List<IdAndIntValue>();
            m_ltChildPageList = m_logic.GetChildPage(nMainPageID);
            SetTopChildPageList();
        }
        #endregion

        #region 设置顶部子页面层级Table列表
        /// <summary>
        /// Reads m_ltChildPageList, so callers set that list first, as MainPageTalbe and MainPageID
        /// do.
        /// </summary>
        void SetTopChildPageList()
        {
            if (m_uiChildPageTable != null)
            {
                if (this.m_uiChildPageTable == null)
                {
                    return;
                }
                ToolsForUI.ClearPanelList(ref this.m_ltChildPageItemPanel, this.UiLogic);
                ToolsForUI.AddPanelList(ref this.m_ltChildPageItemPanel, this.m_logic, this.m_ltChildPageList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_TopToggleModel.prefab", this.m_uiChildPageTable.transform, ChildPageTalbe);
            }
            if (null != this.m_uiChildPageTable)
            {
                this.m_uiChildPageTable.Reposition();
            }
        }
        #endregion

        #region 实例化商品子页面层级Table列表

        /// <summary>
        /// Position by index: the first tab is Left, the last is Right, and the rest are Center.
        /// With a single tab, index 0 matches first and gets Left. For the default sub tab, the
        /// products for the current main and sub pair are loaded and the list is built before the
        /// tab itself is set up.
        /// </summary>
        void ChildPageTalbe(UiNewUnionWarMobaShopChildPageItem aPanel, int index)
        {
            if (aPanel != null)
            {
                aPanel.Init();
                EPosType ePostData = EPosType.Left;
                if (index == 0)
                {
                    ePostData = EPosType.Left;
                }
                else if (index == this.m_ltChildPageList.Count - 1)
                {
                    ePostData = EPosType.Right;
                }
                else
                {
                    ePostData = EPosType.Center;
                }

                if (m_ltChildPageList[index].nID == m_logic.DefaultSelectChildPage(nMainPageID).sub_page)
                {
                    nChildPageID = m_ltChildPageList[index].nID;
                    m_ltShopList = m_logic.GetProductInfoList(nMainPageID, nChildPageID);
                    this.SetProductListInfo();
                }
                aPanel.SetUpInfo(m_ltChildPageList[index].nID, m_ltChildPageList[index].nValue, ePostData);
                aPanel.EventMainPageID = ChildPageID;

                if (m_ltChildPageList[index].nID == m_logic.DefaultSelectChildPage(nMainPageID).sub_page)
                {
                    aPanel.OnClickToggle();
                }
            }
        }

        /// <summary>
        /// Only the cell count is refreshed. The EventSetupObj set in SetProductListInfo stays in
        /// place, so the cells are refilled from the new m_ltShopList.
        /// </summary>
        void ChildPageID(int nId)
        {
            nChildPageID = nId;
            m_ltShopList = m_logic.GetProductInfoList(nMainPageID, nChildPageID);
            if (m_uiProductListControl != null)
            {
                m_uiProductListControl.RefreshCellCount(m_ltShopList.Count, true, true);
            }
        }
        #endregion
        #endregion

        #region 设置商品列表层级
        /// <summary>
        /// Sets the cell factory before refreshing, since the refresh asks SetupProductListObjs for
        /// each visible cell.
        /// </summary>
        void SetProductListInfo()
        {
            if (m_uiProductListControl != null)
            {
                m_uiProductListControl.EventSetupObj = SetupProductListObjs;
                m_uiProductListControl.RefreshCellCount(m_ltShopList.Count, true, true);
            }
        }

        /// <summary>
        /// Reuses a pooled cell from CellQueue when one is waiting, otherwise loads the item
        /// prefab. Each cell shows m_ltShopList[nIndex], and its toggle is on only for the selected
        /// product.
        /// </summary>
        GameObject SetupProductListObjs(int nIndex)
        {
            GameObject go = null;
            if (m_uiProductListControl.CellQueue.Count > 0)
            {
                go = m_uiProductListControl.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_itemSelectModel.prefab", m_uiProductListControl.transform);
            }
            if (go != null)
            {
                UiNewUnionWarMobaShopProductItem aPanel = go.GetComponent<UiNewUnionWarMobaShopProductItem>();

                if (aPanel != null && m_logic != null)
                {
                    aPanel.UiLogic = this.m_logic;
                   
                    aPanel.SetUpPersonalShopInfo(m_ltShopList[nIndex]);
                    // Compares by reference to the current product when it is in this list,
                    // otherwise to the configured default product, which then fills the detail pane.
                    bool bKeep = aShopData != null && m_ltShopList.Exists(d => d.ShopData == aShopData.ShopData);
                    if (bKeep ? m_ltShopList[nIndex].ShopData == aShopData.ShopData : m_ltShopList[nIndex].ShopData == m_logic.DefaultSelectProduct(nMainPageID, nChildPageID))
                    {
                        aPanel.DefaultSelectToggle(true);
                        // Only a newly chosen default product is pushed into the detail pane; a
                        // kept selection is already shown there.
                        if (!bKeep)
                        {
                            this.SetUpInfo(m_ltShopList[nIndex]);
                        }
                    }
                    else
                    {
                        aPanel.DefaultSelectToggle(false);
                    }
                    aPanel.EventPersonalShopOnClick = OnClickItem;
                }
                return go;
            }
            return null;            
        }

        private void OnClickItem(PersonalMobaShopDataAndBuyLimit data)
        {
            SetUpInfo(data);
        }
        #endregion
        /// <summary>
        /// Checks run in order and stop at the first failure: no purchases left, cooldown running,
        /// cost above balance or a zero balance, not near home, buy skill missing. For example, 3
        /// units at 60 need 180, so a balance of 150 stops at the money notice. When every check
        /// passes, the request is sent with the product id and quantity. This panel updates balance
        /// and limits only when the currency and buy-limit events come back.
        /// </summary>
        void BuyItem(GameObject go)
        {
            int nCount = 0;
            if (m_uiValueSetter != null)
            {
                nCount = m_uiValueSetter.Value;
            }
            if (aShopData != null)
            {
                int needMoneyCount = 0;                
                if (aShopData.BuyLimit <= 0)
                {
                    aMoudlePlay.ShowNotice(90173848);
                    return;
                }
                if (aShopData.CD > 0)
                {                    
                    aMoudlePlay.ShowNotice(90174567);
                    return;
                }
                needMoneyCount = nCount * aShopData.ShopData.commodity_price[1];
                if (needMoneyCount > this.nAllWarCurrencyNum || nAllWarCurrencyNum == 0)
                {
                    aMoudlePlay.ShowNotice(90173849);
                    return;
                }
                if (!this.bInside)
                {
                    this.m_logic.MoudlePlay.ShowNotice(90174029);
                    return;
                }
                SkillTemplate skillData = SkillTemplate.Dict[NewUnionWarConfigData.GetData().personal_buy_skill];
                if (skillData == null)
                {
                    aMoudlePlay.ShowNotice(90174030);
                    return;
                }

                m_logic.OnClickPersonalShopOpenOrBuyItem(1, 2, aShopData.ShopData.iId, nCount);
            }
        }

        /// <summary>
        /// Updates only the visible cell for that product, and the current product when it is that
        /// one. The quantity range is rebuilt even when the product is not on screen.
        /// </summary>
        void OnEventRefreshBuyLimit(PersonalMobaShopDataAndBuyLimit itme)
        {
            for (int i = 0; i < m_uiProductListControl.LtUsed.Count; i++)
            {
                if (m_uiProductListControl.LtUsed[i] != null)
                {
                    UiNewUnionWarMobaShopProductItem aPanel = m_uiProductListControl.LtUsed[i].GetComponent<UiNewUnionWarMobaShopProductItem>();
                    if (aPanel != null && aPanel.PersonalShopdataID == itme.ShopData.iId)
                    {
                        aPanel.SetUpLimit(itme);
                        if (aShopData != null && aShopData.ShopData.iId == itme.ShopData.iId)
                        {
                            // Swapping in the refreshed object keeps the CD and limit fields that
                            // InitValueSetter reads up to date.
                            aShopData = itme;
                        }
                        break;
                    }
                }
            }
            InitValueSetter();
        }

        /// <summary>
        /// Total equals unit price times quantity, so 60 × 3 shows 180. It reads aShopData, which
        /// must already be set.
        /// </summary>
        void SetUpMoneyCount(int nCount)
        {
            if (m_uiMoneyCount != null)
            {
                m_uiMoneyCount.text = (aShopData.ShopData.commodity_price[1] * nCount).ToString();
            }
        }

        #region 增加buff显示
        /// <summary>
        /// Adds one buff item per war buff, skipping null entries, hidden buffs and buffs without a
        /// template. If the prefab fails to load, it returns at once without repositioning the
        /// table. An instance that lacks the buff component is removed again.
        /// </summary>
        void MakeShowInfo()
        {
            if (m_uiBuffTable == null)
            {
                return;
            }

            List<CBuffData> ltBuff = m_logic.GetWarBuffList();
            if (ltBuff == null)
            {
                return;
            }

            for (int i = 0; i < ltBuff.Count; i++)
            {
                if (ltBuff[i] == null)
                {
                    continue;
                }

                if (ltBuff[i].nIsHide == 1)
                {
                    continue;
                }

                if (ltBuff[i].Template == null)
                {
                    continue;
                }

                GameObject aBuffItem = (this.m_logic as UiNewUnionWarPersonalShopLogic).AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_DownBuffModel.prefab", this.m_uiBuffTable.transform);
                if (aBuffItem == null)
                {
                    return;
                }

                UiNewUnionWarMobaShopBuffItem aPanel = aBuffItem.GetComponent<UiNewUnionWarMobaShopBuffItem>();
                if (aPanel != null)
                {
                    aPanel.SetData(ltBuff[i]);
                    m_ltBuffItem.Add(aPanel);
                }
                else
                {
                    m_logic.RemovePanel(aBuffItem);
                }
            }
            m_uiBuffTable.Reposition();
            if (m_aBuffListView != null)
            {
                m_aBuffListView.UpdatePosition();
            }
        }

        /// <summary>
        /// Hidden buffs and non-war buffs are ignored. Add does nothing when that buff id is
        /// already shown, so repeated add events do not make duplicates. Del releases and removes
        /// the first item with that id. Update passes the new data to the matching item. The scroll
        /// view is refreshed after every case that reaches the switch.
        /// </summary>
        void OnBuffUpdate(int nSpriteID, CBuffData aBuffData, E_BuffUpdateType eType)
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
                    for (int i = 0; i < m_ltBuffItem.Count; i++)
                    {
                        if (m_ltBuffItem[i].BuffID == aBuffData.nBuffID)
                        {
                            return;
                        }
                    }

                    GameObject aBuffItem = (this.m_logic as UiNewUnionWarPersonalShopLogic).AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_DownBuffModel.prefab", this.m_uiBuffTable.transform);
                    if (aBuffItem == null)
                    {
                        return;
                    }
                    UiNewUnionWarMobaShopBuffItem aPanel = aBuffItem.GetComponent<UiNewUnionWarMobaShopBuffItem>();
                    if (aPanel != null)
                    {
                        aPanel.SetData(aBuffData);
                        m_ltBuffItem.Add(aPanel);
                    }
                    else
                    {
                        m_logic.RemovePanel(aBuffItem);
                    }
                    m_uiBuffTable.Reposition();
                    break;
                case E_BuffUpdateType.Del:

                    for (int i = 0; i < m_ltBuffItem.Count; i++)
                    {
                        if (m_ltBuffItem[i] != null && m_ltBuffItem[i].BuffID == aBuffData.nBuffID)
                        {
                            m_ltBuffItem[i].Release();
                            m_ltBuffItem.RemoveAt(i);
                            m_uiBuffTable.Reposition();
                            break;
                        }
                    }
                    break;
                case E_BuffUpdateType.Update:
                    for (int i = 0; i < m_ltBuffItem.Count; i++)
                    {
                        if (m_ltBuffItem[i].BuffID == aBuffData.nBuffID)
                        {
                            m_ltBuffItem[i].UpdateBuffData(aBuffData);
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
            if (m_aBuffListView != null)
            {
                m_aBuffListView.UpdatePosition();
            }
        }

        #endregion

        /// <summary>
        /// Hands the list cells back through the list control before asking the logic to close the
        /// window.
        /// </summary>
        private void CloseUI(GameObject go)
        {
            if (m_uiProductListControl != null)
            {
                m_uiProductListControl.Release(UiLogic);
            }
            m_logic.Close();
        }
    }
}
