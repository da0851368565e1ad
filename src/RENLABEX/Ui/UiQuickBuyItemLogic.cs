/*
 * Drives a quick-purchase window for one item. An item Open overload records the item, registers a
 * handler for the server's quick-buy answer and sends a request; the handler fills the list of
 * shop offers and only then opens the window. GetQuickBuyItemNum and BuyItem work on that list by
 * index: BuyItem checks limits and balance and may first send a currency exchange, and SendBuyItem
 * then sends the purchase, raises EventBuyFinsh for some open types and closes. A second path,
 * opened with a theOpenType, fills M_allInfo for an activity buy-back and leaves the purchase to
 * OnClickTheSureBtn, with no server request at open. Close resets the per-open state and
 * unregisters the handler, so each use needs a fresh Open.
 */
namespace RENLABEX.Ui
{
    using LiteCommon;
    using LiteExtra;
    using message;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using RENLABEX.Net;

    public class UiQuickBuyItemLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Item being bought. The Open overloads set it, and the id in the server's answer replaces
        /// it. The pet draw card checks compare against it.
        /// </summary>
        private int m_nItemID;
        /// <summary>
        /// Cache behind TemplataData; null means the row is looked up again on the next read.
        /// </summary>
        private RENLABEX.Data.ItemBaseData m_aData;
        /// <summary>
        /// Set by Open(int, ...) and nulled by Close, so SendBuyItem must raise it before calling
        /// Close.
        /// </summary>
        public DelegateBuyFinsh EventBuyFinsh;
        /// <summary>
        /// Raised by the second action of the confirmation box in
        /// SetIsOpenMoneyChangeByBuyItemType, where the stored flag is left unchanged.
        /// </summary>
        public DelegateRefreshAutoBuy EventRefreshAutoBuy;
        /// <summary>
        /// Offers from the last non-empty server answer, addressed by index in GetQuickBuyItemNum,
        /// BuyItem and SendBuyItem. Stays null until the first such answer; Close empties it but
        /// keeps the list instance.
        /// </summary>
        private List<QuickBuyItemInfoModel> m_ltBuyItemShop;
        public const string const_strQuickBuyItemWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BackPack_BuyItemWindow/ui_BackPack_BuyItemWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Auto-exchange flag for items other than the two pet draw cards. It starts true, and
        /// BuyItem and SetIsOpenMoneyChangeByBuyItemType overwrite it.
        /// </summary>
        private bool bOpenMoneyChangeByBuyItem = true;
        /// <summary>
        /// Buy-back display and pricing state, written by InitTheData and read by
        /// OnClickTheSureBtn; the same instance is reused across opens.
        /// </summary>
        public theDesignerInfo M_allInfo = new theDesignerInfo();
        public UiQuickBuyItemLogic(CMoudlePlay iMoudle)
        {
            this.m_iMoudlePlay = iMoudle;
        }

        /// <summary>
        /// Resets what one open set up and unregisters the response handler that Open registered.
        /// It also sets the open type back to QuickBuyItem, so OnClickTheSureBtn does nothing until
        /// the buy-back Open runs again.
        /// </summary>
        public override void Close()
        {
            this.eQuickButItemType = EQuickBuyItemType.Default;
            this.nItemNum = 0;
            this.EventBuyFinsh = null;
            this.m_aData = null;
            if (this.m_ltBuyItemShop != null)
            {
                this.m_ltBuyItemShop.Clear();
            }
            ATPackage.Instance.UnregistResponseCallBack<SQuickBuyItemResultMsg654>(0x28e, new Action<SQuickBuyItemResultMsg654>(this.HandleSquickBuyItemResult));
            this.M_allInfo.theCurOpenType = theOpenType.QuickBuyItem;
            base.Close();
        }

        /// <summary>
        /// Returns the player's balance in the currency that pays for the given shop type; None and
        /// any type without a case give 0.
        /// </summary>
        public int GetHasMoney(QuickBuyItemType eType)
        {
            switch (eType)
            {
                case QuickBuyItemType.Mall:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true);

                case QuickBuyItemType.SilverShop:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Silver, true);

                case QuickBuyItemType.HonorShop:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Honor, true);

                case QuickBuyItemType.ReputationShop:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Prestige, true);

                case QuickBuyItemType.ExploitShop:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Medal, true);

                case QuickBuyItemType.ContributionShop:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Contribution, true);

                case QuickBuyItemType.GoldShop:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true);

                case QuickBuyItemType.LuckWheelShop:
                    return this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.LuckWheelCurrency, true);
            }
            return 0;
        }

        /// <summary>
        /// Suggested quantity for the offer at nIndex. An index past the list gives 0, and a
        /// non-negative nBuyNum preset on the offer is returned as is. Otherwise the item's
        /// num_limited is capped by the affordable count and then by nMaxBuyNum, where a negative
        /// max means no cap.
        /// </summary>
        public int GetQuickBuyItemNum(int nIndex)
        {
            if (nIndex >= this.m_ltBuyItemShop.Count)
            {
                return 0;
            }
            if (this.m_ltBuyItemShop[nIndex].nBuyNum >= 0)
            {
                return this.m_ltBuyItemShop[nIndex].nBuyNum;
            }
            QuickBuyItemType eBuyType = QuickBuyItemType.None;
            int nLimitNum = 0;
            int nCanAffordNum = 0;
            int nMaxBuyNum = 0;
            eBuyType = this.m_ltBuyItemShop[nIndex].eBuyType;
            // For silver offers with auto-exchange on, a fixed count replaces the balance
            // division, because BuyItem can cover a silver shortfall by exchanging gold or jade.
            if ((eBuyType == QuickBuyItemType.SilverShop) && this.GetIsOpenMoneyChangeByBuyItemType(eBuyType))
            {
                nCanAffordNum = 0x3e7;
            }
            else
            {
                nCanAffordNum = this.GetHasMoney(eBuyType) / this.m_ltBuyItemShop[nIndex].nItemPrice;
            }
            nMaxBuyNum = this.m_ltBuyItemShop[nIndex].nMaxBuyNum;
            // TemplataData is null when the item is missing from the table; nLimitNum then stays
            // 0.
            if (this.TemplataData != null)
            {
                nLimitNum = this.TemplataData.num_limited;
            }
            int nBuyNum = 0;
            // If num_limited is 0 or less, nBuyNum stays 0, and the result then is 0 whatever the
            // balance is.
            if (nLimitNum > 0)
            {
                nBuyNum = nLimitNum;
            }
            // Example: with num_limited 10 and an affordable count of 3, the result is 3. The
            // affordable count only lowers nBuyNum and never raises it.
            nBuyNum = (nBuyNum > nCanAffordNum) && (nCanAffordNum >= 0) ? nCanAffordNum : nBuyNum;
            // Example: 10 limited, 3 affordable and a max of 2 give 2; with a max of -1 the 3
            // stands, and a max of 0 gives 0.
            return (((nBuyNum >= nMaxBuyNum) && (nMaxBuyNum >= 0)) ? nMaxBuyNum : nBuyNum);
        }

        /// <summary>
        /// Maps the shop type to the currency's item id and returns that item's data row, or null
        /// when the table has no row for the id. Types without a case look up key 0.
        /// </summary>
        public RENLABEX.Data.ItemBaseData GetCurrencyData(QuickBuyItemType eType)
        {
            RENLABEX.Data.ItemBaseData data = null;
            int key = 0;
            switch (eType)
            {
                case QuickBuyItemType.Mall:
                    key = CTools.GetCurrencyId(E_CoinType.Jade);
                    break;

                case QuickBuyItemType.SilverShop:
                    key = CTools.GetCurrencyId(E_CoinType.Silver);
                    break;

                case QuickBuyItemType.HonorShop:
                    key = CTools.GetCurrencyId(E_CoinType.Honor);
                    break;

                case QuickBuyItemType.ReputationShop:
                    key = CTools.GetCurrencyId(E_CoinType.Prestige);
                    break;

                case QuickBuyItemType.ExploitShop:
                    key = CTools.GetCurrencyId(E_CoinType.Medal);
                    break;

                case QuickBuyItemType.ContributionShop:
                    key = CTools.GetCurrencyId(E_CoinType.Contribution);
                    break;

                case QuickBuyItemType.GoldShop:
                    key = CTools.GetCurrencyId(E_CoinType.Gold);
                    break;

                case QuickBuyItemType.LuckWheelShop:
                    key = CTools.GetCurrencyId(E_CoinType.LuckWheelCurrency);
                    break;
            }
            AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(key, out data);
            return data;
        }

        /// <summary>
        /// Tells whether the shop type can be paid through an exchange: silver always, gold only
        /// for items that BIsGoldShopDiamondBuy accepts.
        /// </summary>
        public bool IsMoneyChangeByBuyItemType(QuickBuyItemType eType)
        {
            return (((eType == QuickBuyItemType.SilverShop) || ((eType == QuickBuyItemType.GoldShop) && this.BIsGoldShopDiamondBuy())) ? true : false);
        }

        /// <summary>
        /// True for the two pet draw card items and for ids listed in shop_gold_diamond; a null
        /// list counts as listing nothing.
        /// </summary>
        private bool BIsGoldShopDiamondBuy()
        {
            if (((this.m_nItemID != CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem)) && (this.m_nItemID != CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem))) && ((GameConfigData.Get().shop_gold_diamond == null) || !((IEnumerable<int>)GameConfigData.Get().shop_gold_diamond).Contains<int>(this.m_nItemID)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Label for the auto-exchange option. Silver offers always get one of two texts, picked by
        /// BIsGoldShopDiamondBuy. Gold offers get a text only when that check passes, and other
        /// types get an empty string.
        /// </summary>
        public string GetOpenMoneyChangeText(QuickBuyItemType eType)
        {
            bool bDiamondBuy = this.BIsGoldShopDiamondBuy();
            if (eType == QuickBuyItemType.SilverShop)
            {
                if (bDiamondBuy)
                {
                    return CTools.GetTextByStrID(90098497);
                }
                return CTools.GetTextByStrID(90098496);
            }
            if ((eType == QuickBuyItemType.GoldShop) && bDiamondBuy)
            {
                return CTools.GetTextByStrID(90098498);
            }
            return "";
        }

        /// <summary>
        /// For the two pet draw card items the flag is kept on PetLogic, so it outlives this
        /// window; other items use this instance's bOpenMoneyChangeByBuyItem.
        /// </summary>
        public bool GetIsOpenMoneyChangeByBuyItemType(QuickBuyItemType eType)
        {
            if (this.m_nItemID == CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem))
            {
                return this.MoudlePlay.PetLogic.BAutoBuyPetHighDrawCard;
            }
            if (this.m_nItemID == CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem))
            {
                return this.MoudlePlay.PetLogic.BAutoBuyPetLowDrawCard;
            }
            return this.bOpenMoneyChangeByBuyItem;
        }

        /// <summary>
        /// Pet draw card items store the flag on PetLogic. Turning it on first opens a confirmation
        /// box: its first action applies the value, and its second only raises EventRefreshAutoBuy.
        /// Turning it off applies at once. Other items set bOpenMoneyChangeByBuyItem directly.
        /// </summary>
        public void SetIsOpenMoneyChangeByBuyItemType(QuickBuyItemType eType, bool bChangeValue)
        {
            bool bHighDraw = this.m_nItemID == CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem);
            bool bLowDraw = this.m_nItemID == CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem);
            if (bHighDraw || bLowDraw)
            {
                // Captures bHighDraw, bLowDraw and bChangeValue so the value can be applied later
                // from the confirmation box.
                RENLABEX.Ui.UiMessageBoxLogic.DelegateBtnCallBack callback = delegate {
                    if (bHighDraw)
                    {
                        this.MoudlePlay.PetLogic.BAutoBuyPetHighDrawCard = bChangeValue;
                    }
                    else if (bLowDraw)
                    {
                        this.MoudlePlay.PetLogic.BAutoBuyPetLowDrawCard = bChangeValue;
                    }
                };
                if (bChangeValue)
                {
                    this.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90160549), () => callback(), () => {
                        if (this.EventRefreshAutoBuy != null)
                        {
                            this.EventRefreshAutoBuy();
                        }
                    }, "");
                }
                else
                {
                    callback();
                }
            }
            else
            {
                this.bOpenMoneyChangeByBuyItem = bChangeValue;
            }
        }

        /// <summary>
        /// Set by the two item Open overloads and reset to Default by Close. Only PetSpecial,
        /// LuckWheelPlay and LoveRing make SendBuyItem raise EventBuyFinsh.
        /// </summary>
        public UiQuickBuyItemLogic.EQuickBuyItemType eQuickButItemType { get; private set; }

        /// <summary>
        /// Looks the row up by m_nItemID on first read and caches it. While the item is missing,
        /// each read looks it up again and returns null.
        /// </summary>
        public RENLABEX.Data.ItemBaseData TemplataData
        {
            get
            {
                if (this.m_aData == null)
                {
                    AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(this.m_nItemID, out this.m_aData);
                }
                return this.m_aData;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Quantity passed to Open(int, ...); Close resets it to 0, and the item-data overload
        /// leaves it unchanged.
        /// </summary>
        public int nItemNum { get; private set; }

        public List<QuickBuyItemInfoModel> LtBuyItemShop
        {
            get
            {
                return this.m_ltBuyItemShop;
            }
        }

        /// <summary>
        /// Records the item, quantity, open type and callback, registers the response handler and
        /// then sends the quick-buy request. The window is not shown here; it opens only when
        /// HandleSquickBuyItemResult gets a non-empty offer list.
        /// </summary>
        public void Open(int nItemID, int nNum = 0, EQuickBuyItemType eType = EQuickBuyItemType.Default, DelegateBuyFinsh callback = null)
        {
            this.EventBuyFinsh = callback;
            this.m_nItemID = nItemID;
            this.nItemNum = nNum;
            this.eQuickButItemType = eType;
            ATPackage.Instance.RegistResponseCallback<SQuickBuyItemResultMsg654>(0x28e, new Action<SQuickBuyItemResultMsg654>(this.HandleSquickBuyItemResult));
            this.SendQuickBuyItem(nItemID);
        }

        /// <summary>
        /// Same flow using an already loaded data row, which also seeds the TemplataData cache. A
        /// null row does nothing, and nItemNum and EventBuyFinsh keep their previous values.
        /// </summary>
        public void Open(RENLABEX.Data.ItemBaseData aItemData, EQuickBuyItemType eType = EQuickBuyItemType.Default)
        {
            if (aItemData != null)
            {
                this.m_aData = aItemData;
                this.m_nItemID = aItemData.iId;
                this.eQuickButItemType = eType;
                ATPackage.Instance.RegistResponseCallback<SQuickBuyItemResultMsg654>(0x28e, new Action<SQuickBuyItemResultMsg654>(this.HandleSquickBuyItemResult));
                this.SendQuickBuyItem(this.m_nItemID);
            }
        }

        /// <summary>
        /// Queues the window prefab and then hands over to base.Open; every path that shows this
        /// window ends here.
        /// </summary>
        public override void Open()
        {
            base.AddNeedResources(const_strQuickBuyItemWindow, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// Buy-back path: fills M_allInfo and opens the window at once, with no server request and
        /// no offer list.
        /// </summary>
        public void Open(theOpenType _theCurType, E_CoinType theCoinType, int _thePointID, int theMaxCount)
        {
            this.InitTheData(_theCurType, theCoinType, _thePointID, theMaxCount);
            this.Open();
        }

        /// <summary>
        /// The server may answer for a different item. The new id is then adopted and the cached
        /// row dropped, so TemplataData reloads before the models are built. A null or empty list
        /// shows a notice and leaves the window closed. Otherwise the list is rebuilt in the
        /// server's order and the window opens.
        /// </summary>
        private void HandleSquickBuyItemResult(SQuickBuyItemResultMsg654 msg)
        {
            if (this.m_nItemID != msg.itemId)
            {
                this.m_nItemID = msg.itemId;
                this.m_aData = null;
            }
            if ((msg.quickBuyInfo == null) || (msg.quickBuyInfo.Count == 0))
            {
                this.m_iMoudlePlay.ShowNotice(90090239, 0);
            }
            else
            {
                if (this.m_ltBuyItemShop == null)
                {
                    this.m_ltBuyItemShop = new List<QuickBuyItemInfoModel>();
                }
                this.m_ltBuyItemShop.Clear();
                if (msg.quickBuyInfo != null)
                {
                    int num = 0;
                    while (num < msg.quickBuyInfo.Count)
                    {
                        // Each model is built against TemplataData. That property is cached, and
                        // its cache is reset when itemId changes above.
                        this.m_ltBuyItemShop.Add(new QuickBuyItemInfoModel(msg.quickBuyInfo[num], this.TemplataData));
                        num++;
                    }
                }
                if (msg.quickBuyInfo.Count == 0)
                {
                    BLog.E("服务器返回的快捷购买商城列表为空");
                }
                else
                {
                    this.Open();
                }
            }
        }

        /// <summary>
        /// Acts only for AcitveBugBack, also named buyback; the condition reduces to that one
        /// check. Gold charges buyback_expensive[0] and silver buyback_cheap[0], for a count of 1.
        /// When the activity id is missing, count and price keep the values of the previous call,
        /// since M_allInfo is reused. Other coin types set only the open type and coin type.
        /// </summary>
        private void InitTheData(theOpenType _theCurType, E_CoinType theCoinType, int _thePointID, int theMaxCount)
        {
            this.M_allInfo.theCurOpenType = _theCurType;
            this.M_allInfo.theCostCoinType = theCoinType;
            theOpenType theCurOpenType = this.M_allInfo.theCurOpenType;
            if ((theCurOpenType != theOpenType.QuickBuyItem) && (theCurOpenType == theOpenType.AcitveBugBack))
            {
                this.M_allInfo.ThePointID = _thePointID;
                this.M_allInfo.theMaxCount = theMaxCount;
                if (theCoinType == E_CoinType.Gold)
                {
                    ActiveBaseData data;
                    if (AData<ActiveBaseData>.Dict.TryGetValue(_thePointID, out data))
                    {
                        this.M_allInfo.theIcoPath = data.activity_icon;
                        this.M_allInfo.theNameShow = data.activityName;
                        this.M_allInfo.theCurCount = 1;
                        this.M_allInfo.theCurSinglePrice = data.buyback_expensive[0].theValue;
                        this.M_allInfo.theCurMaxPrice = 1;
                    }
                    // Example: a buyback_expensive[0] of 50 with count 1 gives a real price of 1 ×
                    // 50 = 50.
                    this.M_allInfo.theCurRealPrice = this.M_allInfo.theCurCount * this.M_allInfo.theCurSinglePrice;
                    this.M_allInfo.theCostCoinType = E_CoinType.Gold;
                }
                else if (theCoinType == E_CoinType.Silver)
                {
                    ActiveBaseData data2;
                    if (AData<ActiveBaseData>.Dict.TryGetValue(_thePointID, out data2))
                    {
                        this.M_allInfo.theIcoPath = data2.activity_icon;
                        this.M_allInfo.theNameShow = data2.activityName;
                        this.M_allInfo.theCurCount = 1;
                        this.M_allInfo.theCurSinglePrice = data2.buyback_cheap[0].theValue;
                        this.M_allInfo.theCurMaxPrice = 1;
                    }
                    this.M_allInfo.theCurRealPrice = this.M_allInfo.theCurCount * this.M_allInfo.theCurSinglePrice;
                    this.M_allInfo.theCostCoinType = E_CoinType.Silver;
                }
            }
        }

        /// <summary>
        /// Buy-back confirm. Silver maps to the Silver request and gold to RMB; any other coin
        /// keeps the Silver default. With enough of the cost coin for count × single price, the
        /// buy-back request is sent. Otherwise silver and gold open the exchange or recharge screen
        /// for that amount, and other coins do nothing.
        /// </summary>
        public void OnClickTheSureBtn()
        {
            theOpenType theCurOpenType = this.M_allInfo.theCurOpenType;
            if ((theCurOpenType != theOpenType.QuickBuyItem) && (theCurOpenType == theOpenType.AcitveBugBack))
            {
                CLogicWelfare.theType_buyBack theType = CLogicWelfare.theType_buyBack.Silver;
                if (this.M_allInfo.theCostCoinType == E_CoinType.Silver)
                {
                    theType = CLogicWelfare.theType_buyBack.Silver;
                }
                else if (this.M_allInfo.theCostCoinType == E_CoinType.Gold)
                {
                    theType = CLogicWelfare.theType_buyBack.RMB;
                }
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(this.M_allInfo.theCostCoinType, true) >= (this.M_allInfo.theCurCount * this.M_allInfo.theCurSinglePrice))
                {
                    CGameMaster.Instance.MoudlePlay.LogicWelfare.RequestTheBuyBackInfo(theType, this.M_allInfo.theCurCount, this.M_allInfo.ThePointID);
                }
                else if (this.M_allInfo.theCostCoinType == E_CoinType.Silver)
                {
                    CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, this.M_allInfo.theCurCount * this.M_allInfo.theCurSinglePrice, false);
                }
                else if (this.M_allInfo.theCostCoinType == E_CoinType.Gold)
                {
                    CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, this.M_allInfo.theCurCount * this.M_allInfo.theCurSinglePrice, false);
                }
            }
        }

        /// <summary>
        /// Asks the server for the offers of an item; the reply reaches HandleSquickBuyItemResult
        /// through the handler registered in Open.
        /// </summary>
        public void SendQuickBuyItem(int nItemID)
        {
            CQuickBuyItemMsg653 data = new CQuickBuyItemMsg653 {
                itemId = nItemID
            };
            ATPackage.Instance.SendToServer(data, this.m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Mall offers go through LogicUi.Buy, and the finish event and Close run in its callback.
        /// Other shops send a mall buy message whose itemBuyType code comes from the shop type.
        /// They then raise the finish event and close right after sending, without waiting for a
        /// reply. A type without a code leaves itemBuyType 0, sends nothing and keeps the window
        /// open.
        /// </summary>
        private void SendBuyItem(int nIndex, int nCount, bool bChangeMoney = false)
        {
            if (this.m_ltBuyItemShop[nIndex].eBuyType == QuickBuyItemType.Mall)
            {
                this.m_iMoudlePlay.LogicUi.Buy(this.m_ltBuyItemShop[nIndex], nCount, delegate {
                    // eQuickButItemType holds one value, so at most one of these three checks
                    // fires the event, and it fires before Close nulls EventBuyFinsh.
                    if ((this.eQuickButItemType == EQuickBuyItemType.PetSpecial) && (this.EventBuyFinsh != null))
                    {
                        this.EventBuyFinsh(this.m_nItemID, bChangeMoney);
                    }
                    if ((this.eQuickButItemType == EQuickBuyItemType.LuckWheelPlay) && (this.EventBuyFinsh != null))
                    {
                        this.EventBuyFinsh(this.m_nItemID, bChangeMoney);
                    }
                    if ((this.eQuickButItemType == EQuickBuyItemType.LoveRing) && (this.EventBuyFinsh != null))
                    {
                        this.EventBuyFinsh(this.m_nItemID, bChangeMoney);
                    }
                    this.Close();
                });
            }
            else
            {
                CBuyMallItemMsg219 data = new CBuyMallItemMsg219 {
                    dataId = this.m_ltBuyItemShop[nIndex].nGoodsId,
                    itemBuyNum = nCount,
                    itemId = this.m_nItemID,
                    itemBuyType = 0
                };
                switch (this.m_ltBuyItemShop[nIndex].eBuyType)
                {
                    case QuickBuyItemType.SilverShop:
                        data.itemBuyType = 1;
                        break;

                    case QuickBuyItemType.HonorShop:
                        data.itemBuyType = 2;
                        break;

                    case QuickBuyItemType.ReputationShop:
                        data.itemBuyType = 3;
                        break;

                    case QuickBuyItemType.ExploitShop:
                        data.itemBuyType = 4;
                        break;

                    case QuickBuyItemType.ContributionShop:
                        data.itemBuyType = 6;
                        break;

                    case QuickBuyItemType.GoldShop:
                        data.itemBuyType = 7;
                        break;

                    case QuickBuyItemType.LuckWheelShop:
                        data.itemBuyType = 8;
                        break;
                }
                if (data.itemBuyType != 0)
                {
                    ATPackage.Instance.SendToServer(data, this.m_iMoudlePlay.Master.NetGame, null);
                    if ((this.eQuickButItemType == EQuickBuyItemType.PetSpecial) && (this.EventBuyFinsh != null))
                    {
                        this.EventBuyFinsh(this.m_nItemID, bChangeMoney);
                    }
                    if ((this.eQuickButItemType == EQuickBuyItemType.LuckWheelPlay) && (this.EventBuyFinsh != null))
                    {
                        this.EventBuyFinsh(this.m_nItemID, bChangeMoney);
                    }
                    if ((this.eQuickButItemType == EQuickBuyItemType.LoveRing) && (this.EventBuyFinsh != null))
                    {
                        this.EventBuyFinsh(this.m_nItemID, bChangeMoney);
                    }
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Sends the exchange request and then the purchase with bChangeMoney true, without waiting
        /// for a reply to the exchange.
        /// </summary>
        private void SendChangeMoney(int nType, int nChangeNum, int nIndex, int nCount)
        {
            CChangeCoinByTypeMsg186 data = new CChangeCoinByTypeMsg186 {
                changeType = nType,
                changeNum = nChangeNum
            };
            ATPackage.Instance.SendToServer(data, this.m_iMoudlePlay.Master.NetGame, null);
            this.SendBuyItem(nIndex, nCount, true);
        }

        /// <summary>
        /// Validates and pays for nCount of the offer at nIndex. bChangeMoney is stored first, so
        /// it also becomes the flag read later for non-pet items. A count over a max other than -1,
        /// or a max of 0, shows a limit notice, and a count of 0 or less does nothing. When the
        /// total fits the balance the purchase is sent. Otherwise the shop type decides between an
        /// exchange and the recharge screen.
        /// </summary>
        public void BuyItem(int nIndex, int nCount, bool bChangeMoney)
        {
            this.bOpenMoneyChangeByBuyItem = bChangeMoney;
            if ((nCount > this.m_ltBuyItemShop[nIndex].nMaxBuyNum) && (this.m_ltBuyItemShop[nIndex].nMaxBuyNum != -1))
            {
                this.m_iMoudlePlay.ShowNotice(90095073, 0);
            }
            else if (this.m_ltBuyItemShop[nIndex].nMaxBuyNum == 0)
            {
                this.m_iMoudlePlay.ShowNotice(90095073, 0);
            }
            else if (nCount > 0)
            {
                // Total uses int arithmetic: a price of 50 and a count of 4 give 200.
                int nTotalPrice = this.m_ltBuyItemShop[nIndex].nItemPrice * nCount;
                int hasMoney = this.GetHasMoney(this.m_ltBuyItemShop[nIndex].eBuyType);
                if (nTotalPrice <= hasMoney)
                {
                    this.SendBuyItem(nIndex, nCount, false);
                }
                else if ((this.m_ltBuyItemShop[nIndex].eBuyType == QuickBuyItemType.SilverShop) && bChangeMoney)
                {
                    // Silver shortfall with auto-exchange: gold is tried before jade, and the
                    // exchanged amount is rounded up so the whole shortfall is covered. Example:
                    // total 200, balance 130, shortfall 70 and ratio 100 give ceil(0.7) = 1 gold.
                    float f = nTotalPrice - hasMoney;
                    if ((long)(this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true) * GameConfigData.Get().goldtosilver_ratio) >= f)
                    {
                        int theChangeNum = (int) Math.Ceiling((double) (f / ((float) GameConfigData.Get().goldtosilver_ratio)));
                        this.SendChangeMoney(1, theChangeNum, nIndex, nCount);
                    }
                    else if ((long)(this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true) * GameConfigData.Get().guyutosilver_ratio) >= f)
                    {
                        int theChangeNum = (int) Math.Ceiling((double) (f / ((float) GameConfigData.Get().guyutosilver_ratio)));
                        this.SendChangeMoney(2, theChangeNum, nIndex, nCount);
                    }
                    else
                    {
                        this.m_iMoudlePlay.ShowNotice(90094420, 0);
                        CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, nTotalPrice, false);
                    }
                }
                else if (this.m_ltBuyItemShop[nIndex].eBuyType == QuickBuyItemType.GoldShop)
                {
                    // Gold shortfalls are exchanged from jade only for PetSpecial opens with
                    // auto-exchange on; otherwise the notice and the gold recharge screen follow.
                    if ((this.eQuickButItemType != EQuickBuyItemType.PetSpecial) || !bChangeMoney)
                    {
                        this.m_iMoudlePlay.ShowNotice(90094420, 0);
                        CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, nTotalPrice, false);
                    }
                    else if ((long)(this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true) * GameConfigData.Get().guyutogold_ratio) >= ((float) (nTotalPrice - hasMoney)))
                    {
                        int theChangeNum = (int) Math.Ceiling((double) (((float) (nTotalPrice - hasMoney)) / ((float) GameConfigData.Get().guyutogold_ratio)));
                        this.SendChangeMoney(3, theChangeNum, nIndex, nCount);
                    }
                    else
                    {
                        this.m_iMoudlePlay.ShowNotice(90094420, 0);
                        CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, nTotalPrice, false);
                    }
                }
                else if (this.m_ltBuyItemShop[nIndex].eBuyType == QuickBuyItemType.Mall)
                {
                    this.m_iMoudlePlay.ShowNotice(90094420, 0);
                    CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, nTotalPrice, false);
                }
                else
                {
                    // Remaining shops, including silver without auto-exchange, only show the
                    // notice.
                    this.m_iMoudlePlay.ShowNotice(90094420, 0);
                }
            }
        }

        /// <summary>
        /// Chooses whether a purchase raises EventBuyFinsh; Default never does.
        /// </summary>
        public enum EQuickBuyItemType
        {
            Default,
            PetSpecial,
            LuckWheelPlay,
            LoveRing
        }

        /// <summary>
        /// bAutoChangeMoney is true when the purchase followed an exchange sent by SendChangeMoney.
        /// </summary>
        public delegate void DelegateBuyFinsh(int nItemId, bool bAutoChangeMoney);

        public delegate void DelegateRefreshAutoBuy();

        /// <summary>
        /// State for the buy-back display. InitTheData writes it, and OnClickTheSureBtn reads the
        /// coin type, count, single price and point id.
        /// </summary>
        public class theDesignerInfo
        {
            public string theTitleIconPath;
            public string theIcoPath;
            public string theNameShow;
            public string theNoticeMsg;
            public int theCurSinglePrice;
            public int theCurCount;
            public int theCurMaxPrice;
            public int theCurRealPrice;
            public int theMaxCount;
            public E_CoinType theCostCoinType;
            public int ThePointID;
            public UiQuickBuyItemLogic.theOpenType theCurOpenType;
        }

        /// <summary>
        /// buyback is an alias with the same value as AcitveBugBack.
        /// </summary>
        public enum theOpenType
        {
            QuickBuyItem,
            AcitveBugBack,
            QuickBuy = 2,
            BuyBackGo = 3,
            buyback = AcitveBugBack,
        }
    }
}
