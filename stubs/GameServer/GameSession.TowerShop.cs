// Stand-in of the game's servers: the shops of the cross-server union war's battle (2253 -> 2254), the battle frame's shop
// (shopType 0, moba_shop's rows) and its personal shop (shopType 1, moba_personal_shop's). Opened (type 1), a shop lists
// what the role bought of it in its battle; a buy (type 2) of a row takes its price (commodity_price: the item it is paid
// in and its count a unit, a currency's in the coins) and gives its goods (para1: "item:count" a unit) while its buy_limit
// allows. The money shown is what the role holds of the item the shop's goods are paid in (moba_shop's War merit, coin 35;
// moba_personal_shop's War points, coin 37); after a buy the role's row (2243) carries both to the battle's frame.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The shops' tables by shopType; the request's kinds (ReqBuyContributionBattleItemType).</summary>
        static readonly string[] s_towerShops = { "moba_shop", "moba_personal_shop" };
        const int TowerShopBuy = 2;

        void OnTowerShop(CReqBuyContributionBattleItemMsg2253 msg)
        {
            UnionWar.Battle battle;
            lock (m_server.SocialLock)
            {
                battle = Role == null ? null : m_server.UnionWar.BattleOf(Role.Union);
            }
            if (battle == null || Role.MapId != TowerWarMap || msg.shopType < 0 || msg.shopType >= s_towerShops.Length)
            {
                return;
            }
            if (Role.TowerShopBattle != battle)
            {
                Role.TowerShopBattle = battle;
                System.Array.ForEach(Role.TowerShopBought, bought => bought.Clear());
            }
            Dictionary<int, int> shop = Role.TowerShopBought[msg.shopType];
            List<Dictionary<string, string>> rows = Tables.Rows(s_towerShops[msg.shopType]);
            var ret = new SReqBuyContributionBattleItemResultMsg2254 { shopType = msg.shopType, type = msg.type, itemId = msg.itemId, result = 1 };
            Dictionary<string, string> row = msg.type == TowerShopBuy ? rows.Find(r => Tables.Int(r, "id") == msg.itemId) : rows.Count > 0 ? rows[0] : null;
            int[] price = row != null ? Tables.Costs(row["commodity_price"])[0] : new[] { 0, 0 };
            if (msg.type == TowerShopBuy)
            {
                int bought;
                shop.TryGetValue(msg.itemId, out bought);
                int limit = row != null ? Tables.Int(row, "buy_limit") : 0;
                if (row == null || msg.itemNum <= 0 || limit != -1 && bought + msg.itemNum > limit
                    || !TakeCosts(price[0] + ":" + price[1] * msg.itemNum))
                {
                    ret.result = 0;
                }
                else
                {
                    foreach (int[] good in Tables.Costs(row["para1"]))
                    {
                        GiveItem(good[0], good[1] * msg.itemNum);
                    }
                    shop[msg.itemId] = bought += msg.itemNum;
                    ret.itemTempInfo = new ItemTempInfo { num = bought, curNum = bought };
                }
            }
            else
            {
                foreach (KeyValuePair<int, int> bought in shop)
                {
                    ret.kvInfo.Add(new ReqBuyContributionBattleItemResultKvInfo { itemId = bought.Key, num = bought.Value, curNum = bought.Value });
                }
            }
            ret.money = Held(price[0]);
            Send(2254, ret);
            if (ret.itemTempInfo != null)
            {
                var own = new SUpdateRoleUnionBattleTowerPointMsg2243();
                lock (m_server.SocialLock)
                {
                    own.rankInfo = TowerRankOf(battle.Tower, Role, 0);
                }
                Send(2243, own);
            }
        }
    }
}
