// Stand-in of the game's servers: the merchant's shop. The merchant (npcdata 30000005, its service npcservice 3804 of
// type Sell) stands by map 1001's entry; its service, chosen at the NPC, lists the rows of the goods table
// (CClickNpcServiceMsg571 -> SNpcServiceInfoResultMsg572, each row's id its goods index, no restock time), and a goods
// bought (CNPCSellGoodsMsg588) takes its price in the coin of its cointype item and puts its item where the role keeps its
// kind (the bag, or an emblem's bag as the console's give does), or with
// too few coins takes nothing (SNPCSellGoodsMsg589 result 1).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int Merchant = 30000005;
        public const int MerchantSprite = 500006;
        public const int MerchantService = 3804;
        const float MerchantX = 52;
        const float MerchantY = 50;

        /// <summary>The merchant's service: the goods it sells, unlimited (buy times -1).</summary>
        void MerchantShop(CClickNpcServiceMsg571 msg)
        {
            var ret = new SNpcServiceInfoResultMsg572();
            ret.npcSpriteId = MerchantSprite;
            ret.serviceId = msg.serviceId;
            ret.nocModelId = Merchant;
            ret.goods = new SellGoodsInfo();
            ret.goods.refresh = -1;
            foreach (Dictionary<string, string> row in Tables.Rows("goods"))
            {
                int id = Tables.Int(row, "id");
                ret.goods.sellGoodsList.Add(new NpcSellGoodsList { goodsIndex = id, goodsid = id, buyTimes = Tables.Int(row, "buy_times") });
            }
            Send(572, ret);
        }

        /// <summary>A goods bought at the merchant: its price in the coin of its cointype item (that item's subtype), its item
        /// given as the role keeps its kind; result 1 when the coins are too few.</summary>
        void OnNpcSellGoods(CNPCSellGoodsMsg588 msg)
        {
            Dictionary<string, string> row = Role == null || msg.serviceId != MerchantService ? null : Tables.Row("goods", msg.goodsIndex);
            if (row == null)
            {
                return;
            }
            int coinType = Tables.Int(Tables.Row("itembase", Tables.Int(row, "cointype")), "subtype");
            int price = Tables.Int(row, "prise");
            var ret = new SNPCSellGoodsMsg589 { goodsIndex = msg.goodsIndex, stock = Tables.Int(row, "buy_times") };
            ret.result = Role.Coin(coinType) < price ? 1 : 0;
            if (ret.result == 0)
            {
                AddCoin(coinType, -price);
                Give(Tables.Int(row, "item_id"), Tables.Int(row, "item_num"));
            }
            Send(589, ret);
        }
    }
}
