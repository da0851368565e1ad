/*
 * Wraps one quick-buy entry from a network message together with its item data. It copies the
 * price, purchase limit, goods id and added or source item id, and looks up the matching shop row
 * by goods id. It also resolves the display name of the jade currency from the item table.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    public class QuickBuyItemInfoModel
    {
        public QuickBuyItemType eBuyType;
        public int nItemPrice;
        public int nMaxBuyNum;
        public int nGoodsId;
        public int nAddOrSourceItemId;
        /// <summary>
        /// Starts at -1 until a purchase count is assigned from outside.
        /// </summary>
        public int nBuyNum = -1;
        public bool IsUnLimitBuy = false;
        public ItemBaseData aItemData;
        public ShopData aShopData;

        public QuickBuyItemInfoModel(QuickBuyItemInfo aBuyItemModel, ItemBaseData aData)
        {
            eBuyType = (QuickBuyItemType)aBuyItemModel.quickBuyType;
            nItemPrice = aBuyItemModel.buyValue;
            nGoodsId = aBuyItemModel.goodsId;
            nAddOrSourceItemId = aBuyItemModel.addItemId;
            aItemData = aData;
            nMaxBuyNum = aBuyItemModel.lastNum;
            // aShopData is left null when the shop table has no row for nGoodsId.
            AData<ShopData>.Dict.TryGetValue(nGoodsId, out aShopData);
        }
        /// <summary>
        /// 获取消耗货币的名字
        /// </summary>
        public string GetConsumeMoneyName()
        {
            int iCurrenctId = CTools.GetCurrencyId(E_CoinType.Jade);
            ItemBaseData aItemData;
            if (AData<ItemBaseData>.Dict.TryGetValue(iCurrenctId, out aItemData) && aItemData != null)
            {
                return aItemData.name;
            }
            // Falls back to an empty string when the jade currency id has no item row.
            return "";
        }
    }
}
