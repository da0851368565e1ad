/*
 * Builds a client-side mall item from a server MallItemData message and exposes its pricing,
 * display order, shop membership and currency name. The constructor passes the message's dataId
 * and itemId to CShopItemInfoBase and then runs SetupFromServer. SetupFromServer copies purchase
 * limits, buy type, prices and bundled items, and looks up the MallData config by dataId. Weight,
 * show priority and shop types come from that config when it exists, and otherwise fall back to
 * the base class or zero. The currency name maps the buy type to a coin type and then to an item
 * name.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Ui;
using message;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public class CMallItemInfo : CShopItemInfoBase
    {
        // add for client
        public MallData aMallData;

        // 购买类型
        public EMallBuyType eMallBuyType;
        // 原价
        public int nPrice;
        // 现价
        public int nFloat;
        // 数量
        public float nMallCount;
        public bool bIsNew;
        public bool bIsHot;

        /// <summary>
        /// Bundled items as id and count pairs; the list is created on the first item, so it stays
        /// null when the message lists none.
        /// </summary>
        public List<CItemPair> ltItemPricePair;

        public int nRealPrice
        {
            get
            {
                // Multiplies count, base price and floating value, divides by 100 twice and
                // floors: count 100, price 200 and float 50 give 1,000,000 / 10,000 = 100.
                return (int)Math.Floor(nMallCount * nPrice * nFloat / 100F / 100F);
            }
        }

        public override int nWeight
        {
            get
            {
                // Config weight wins; without a config row the base weight is used.
                if (aMallData != null)
                    return aMallData.weight;
                return base.nWeight;
            }
        }

        /// <summary>
        /// The base receives the message's dataId and itemId, with 0 for each when the message is
        /// null.
        /// </summary>
        public CMallItemInfo(MallItemData aMallItemDatFromServer)
            : base(aMallItemDatFromServer == null ? 0 : aMallItemDatFromServer.dataId, aMallItemDatFromServer == null ? 0 : aMallItemDatFromServer.itemId)
        {
            SetupFromServer(aMallItemDatFromServer);
        }

        public void SetupFromServer(MallItemData aMallItemDatFromServer)
        {
            // Purchase limits go to the base class before the config lookup and price fields.
            SetupLimit(aMallItemDatFromServer.daySellNum, aMallItemDatFromServer.weekSellNum, aMallItemDatFromServer.totalNum, aMallItemDatFromServer.lifeNum);
            //config
            AData<MallData>.Dict.TryGetValue(aMallItemDatFromServer.dataId, out aMallData);
            // type
            eMallBuyType = (EMallBuyType)aMallItemDatFromServer.itemBuyType;
            // price
            nPrice = aMallItemDatFromServer.baseValue;
            // float
            nFloat = aMallItemDatFromServer.floatValue;
            // count
            nMallCount = aMallItemDatFromServer.interestDiscount;
            // 礼包物品
            for (int i = 0; i < aMallItemDatFromServer.items.Count; i++)
            {
                if (ltItemPricePair == null)
                {
                    ltItemPricePair = new List<CItemPair>();
                }
                CItemPair aItemPair = new CItemPair();
                aItemPair.nItemID = aMallItemDatFromServer.items[i].itemId;
                aItemPair.nItemNum = aMallItemDatFromServer.items[i].itemNum;
                ltItemPricePair.Add(aItemPair);
            }

        }

        /// <summary>
        /// Reuses the config weight, but returns 0 rather than the base value when no config
        /// exists, unlike nWeight.
        /// </summary>
        public override int GetShowPriority()
        {
            if (aMallData != null)
            {
                return aMallData.weight;
            }
            return 0;
        }
        // <summary>
        // 获取折扣值 .0-10
        // </summary>
        // <returns></returns>
        public int GetDiscount()
        {
            // Guards the division, so a zero base price reports discount 0.
            if (nPrice == 0) return 0;

            // nFloat / nPrice on a 0-10 scale, truncated: float 75 and price 100 give 7.5,
            // returned as 7.
            return (int)((float)nFloat / (float)nPrice * 10.0f);
        }

        public override bool IsHaveShopType(int nShopType)
        {
            // A match in the config's shop-type list returns true; otherwise the base class
            // decides, so config can add shop types but not remove them.
            if (aMallData != null && aMallData.arrShopTypes != null)
            {
                for (int i = 0; i < aMallData.arrShopTypes.Length; i++)
                {
                    if (aMallData.arrShopTypes[i] == nShopType)
                    {
                        return true;
                    }
                }
            }
            return base.IsHaveShopType(nShopType);
        }

        public override string GetConsumeMoneyName()
        {
            // Buy types without a case below keep id 0 for the item lookup.
            int nCurrencyID = 0;
            switch (eMallBuyType)
            {
                case EMallBuyType.Honor:
                    nCurrencyID = CTools.GetCurrencyId(E_CoinType.Honor);
                    break;

                case EMallBuyType.Prestige:
                    nCurrencyID = CTools.GetCurrencyId(E_CoinType.Prestige);
                    break;

                case EMallBuyType.Silver:
                    nCurrencyID = CTools.GetCurrencyId(E_CoinType.Silver);
                    break;

                case EMallBuyType.Medal:
                    nCurrencyID = CTools.GetCurrencyId(E_CoinType.Medal);
                    break;

                case EMallBuyType.Contribution:
                    nCurrencyID = CTools.GetCurrencyId(E_CoinType.Contribution);
                    break;

                case EMallBuyType.Coin:
                    // Coin purchases are priced in NoBindGold.
                    nCurrencyID = CTools.GetCurrencyId(E_CoinType.NoBindGold);
                    break;
                case EMallBuyType.LuckWheelCurrency:
                    nCurrencyID = CTools.GetCurrencyId(E_CoinType.LuckWheelCurrency);
                    break;
            }


            ItemBaseData tItem = null;
            // Uses the currency item's name from item config; when the id has no entry, or its
            // entry is null, the base name is returned.
            if (AData<ItemBaseData>.Dict.TryGetValue(nCurrencyID, out tItem) && tItem != null)
            {
                return tItem.name;
            }
            return base.GetConsumeMoneyName();
        }

    }
}
