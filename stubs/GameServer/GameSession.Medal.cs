// Stand-in of the game's servers: the role frame's medal tabs (the role's medals and its union's badges, and their chests;
// the medals and badges put on in the holes and sold) and its enchant tab (an enchant, its confirmation, the check for an
// unconfirmed one), answered from the role's state and the game's ladder table (laddersmall), chest tables (medal_chest,
// union_medal_chest) and enchant tables (enchantbase, propertybox, propertyrnd).
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The ladder's season now.</summary>
        const int MedalSeason = 1;
        /// <summary>The coins that open the chests, as the medal windows check them: gold beans (E_CoinType.Ecoin_GoldBean), merit (E_CoinType.Medal).</summary>
        const int GoldBean = 1072;
        const int Merit = 8;
        const int Coupon = 1074;
        /// <summary>The item types of a medal and a union badge (EItemType.E_RoleMedal, E_UnionMedal).</summary>
        const int MedalItem = 40;
        const int UnionMedalItem = 43;
        /// <summary>The equipment's enchanted properties (EEquipItemPropType.Special).</summary>
        const int EnchantProp = 4;

        /// <summary>
        /// The role's medals (the chest's) at its ladder rank, the ladder's first rank (laddersmall's first row), where every
        /// role starts: the ladder is played against other roles.
        /// </summary>
        void OnMedals(CReqMedalMsg1321 msg)
        {
            var ret = new SRspMedalMsg1322();
            ret.ladderRank = Tables.Int(Tables.Rows("laddersmall")[0], "id");
            ret.historyLadderRank = ret.ladderRank;
            ret.season = MedalSeason;
            ret.medalBag.AddRange(Role.Medals);
            foreach (KeyValuePair<int, int> hole in Role.MedalHoles)
            {
                ret.suitingMedal.Add(new MedalInfo { pos = hole.Key, id = hole.Value });
            }
            Send(1322, ret);
        }

        /// <summary>The role's medal put on in a hole or taken off (SuitMedal), its ladder level opening three holes a rank_id of laddersmall.</summary>
        void OnSuitMedal(CSuitMedalMsg1325 msg)
        {
            var ret = new SSuitMedalMsg1326 { pos = msg.pos };
            ret.rst = SuitMedal(Role.Medals, Role.MedalHoles, Tables.Int(Tables.Rows("laddersmall")[0], "rank_id") * 3, msg.type, msg.pos, msg.id);
            ret.id = ret.rst == 0 && msg.type == 0 ? msg.id : 0;
            Send(1326, ret);
        }

        /// <summary>
        /// A medal of the bag put on in a hole (type 0; the one there goes back to the bag) or the hole's medal taken off
        /// (type 1); the result (rst) 0, or refused: 1 a medal the role has not, 2 one of a kind (itembase para6) it wears in
        /// another hole, 3 a hole its ladder level has not opened (the holes open below openHoles, as the window counts them).
        /// </summary>
        static int SuitMedal(List<int> bag, Dictionary<int, int> holes, int openHoles, int type, int pos, int id)
        {
            int worn;
            bool hole = holes.TryGetValue(pos, out worn);
            if (type == 1)
            {
                if (hole)
                {
                    holes.Remove(pos);
                    bag.Add(worn);
                }
                return hole ? 0 : 1;
            }
            if (!bag.Contains(id))
            {
                return 1;
            }
            if (holes.Any(h => h.Key != pos && Tables.Int(Tables.Row("itembase", h.Value), "para6") == Tables.Int(Tables.Row("itembase", id), "para6")))
            {
                return 2;
            }
            if (pos >= openHoles)
            {
                return 3;
            }
            if (hole)
            {
                bag.Add(worn);
            }
            bag.Remove(id);
            holes[pos] = id;
            return 0;
        }

        void OnSellMedals(CSellMedalMsg1327 msg)
        {
            var ret = new SSellMedalMsg1328();
            SellMedals(Role.Medals, msg.medal, ret.medal);
            Send(1328, ret);
        }

        /// <summary>The bag's medals asked for leave it (into sold) for their itembase sell in coupons (E_CoinType.E_COIN_COUPON).</summary>
        void SellMedals(List<int> bag, List<int> medals, List<int> sold)
        {
            int coupons = 0;
            foreach (int medal in medals)
            {
                if (bag.Remove(medal))
                {
                    sold.Add(medal);
                    coupons += Tables.Int(Tables.Row("itembase", medal), "sell");
                }
            }
            AddCoin(Coupon, coupons);
        }

        /// <summary>The chest of the role's ladder level (laddersmall's rank_id), for gold beans.</summary>
        void OnOpenMedalChest(COpenMedalChestMsg1323 msg)
        {
            var ret = new SOpenMedalChestMsg1324();
            OpenMedalChest("medal_chest", Tables.Int(Tables.Rows("laddersmall")[0], "rank_id"), GoldBean, MedalItem, Role.Medals, ret.newMedal, ret.sellMedal);
            Send(1324, ret);
        }

        /// <summary>The union's badges (the chest's), at the union ladder's first level (union wars are not played here).</summary>
        void OnUnionMedals(CReqUnionMedalMsg1525 msg)
        {
            var ret = new SRspUnionMedalMsg1526();
            ret.ladderRank = 1;
            ret.historyLadderRank = 1;
            ret.season = MedalSeason;
            ret.medalBag.AddRange(Role.UnionMedals);
            foreach (KeyValuePair<int, int> hole in Role.UnionMedalHoles)
            {
                ret.suitingMedal.Add(new MedalInfo { pos = hole.Key, id = hole.Value });
            }
            Send(1526, ret);
        }

        /// <summary>A union badge put on in a hole or taken off (SuitMedal): the union ladder's first level opens two (the window's RankGridNum).</summary>
        void OnSuitUnionMedal(CSuitUnionMedalMsg1529 msg)
        {
            var ret = new SSuitUnionMedalMsg1530 { pos = msg.pos };
            ret.rst = SuitMedal(Role.UnionMedals, Role.UnionMedalHoles, 2, msg.type, msg.pos, msg.id);
            ret.id = ret.rst == 0 && msg.type == 0 ? msg.id : 0;
            Send(1530, ret);
        }

        void OnSellUnionMedals(CSellUnionMedalMsg1531 msg)
        {
            var ret = new SSellUnionMedalMsg1532();
            SellMedals(Role.UnionMedals, msg.medal, ret.medal);
            Send(1532, ret);
        }

        /// <summary>The union badge chest of the first level, for merit.</summary>
        void OnOpenUnionMedalChest(COpenUnionMedalChestMsg1527 msg)
        {
            var ret = new SOpenUnionMedalChestMsg1528();
            OpenMedalChest("union_medal_chest", 1, Merit, UnionMedalItem, Role.UnionMedals, ret.newMedal, ret.sellMedal);
            Send(1528, ret);
        }

        /// <summary>
        /// The table's chest of the level and season takes its opening cost (the first "item:count"'s count) in the coin and
        /// gives the itembase medal of the item type at its rank and season (para4, para5): into the role's medals, or, held
        /// already, sold. Without the coins nothing changes (both lists empty).
        /// </summary>
        void OpenMedalChest(string table, int level, int coin, int itemType, List<int> medals, List<int> got, List<int> sold)
        {
            Dictionary<string, string> chest = Tables.Rows(table).Find(row => Tables.Int(row, "medal_chest_rank_limit") == level && Tables.Int(row, "medal_chest_home_season") == MedalSeason);
            Dictionary<string, string> medal = Tables.Rows("itembase").Find(row => Tables.Int(row, "type") == itemType && Tables.Int(row, "para4") == level && Tables.Int(row, "para5") == MedalSeason);
            int cost = chest != null ? Tables.Costs(chest["medal_opening_consume"])[0][1] : 0;
            if (chest == null || medal == null || Role.Coin(coin) < cost)
            {
                return;
            }
            AddCoin(coin, -cost);
            int id = Tables.Int(medal, "id");
            (medals.Contains(id) ? sold : got).Add(id);
            if (got.Contains(id))
            {
                medals.Add(id);
            }
        }

        /// <summary>
        /// The stone's enchantbase row on an equipment of its parts (enchant_part) and quality (min_quality), for its stones
        /// (item_id, item_num) and spend ("itemId:count" of a coin's item): max_attribute properties rolled from its box's
        /// propertyrnd rows (propertybox prop_rnd_ids; a value from prop1 to prop2) wait for the role's confirmation; the
        /// equipment's enchanted properties and the new ones are answered, each with its values' sum as its power. Without the
        /// stones or the coins, result false.
        /// </summary>
        void OnEnchant(CEnchant2044 msg)
        {
            var ret = new SEnchantResult2045();
            ret.equipId = msg.equipId;
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            Dictionary<string, string> stone = Tables.Row("enchantbase", msg.stoneId);
            int[] spend = stone != null ? Tables.Costs(stone["spend"])[0] : null;
            int coin = stone != null ? Tables.Int(Tables.Row("itembase", spend[0]), "subtype") : 0;
            ret.result = equip != null && stone != null && Array.IndexOf(stone["enchant_part"].Split(','), equip.equipPart.ToString()) >= 0
                && Tables.Int(Tables.Row("itembase", equip.itemModelId), "quality") >= Tables.Int(stone, "min_quality")
                && Role.Coin(coin) >= spend[1] && TakeItems(new List<int[]> { new[] { Tables.Int(stone, "item_id"), Tables.Int(stone, "item_num") } });
            if (ret.result)
            {
                AddCoin(coin, -spend[1]);
                string[] rolls = Tables.Row("propertybox", int.Parse(stone["box_attribute"].Split(',')[0]))["prop_rnd_ids"].Split(',');
                var props = new List<EquipItemPropInfo>();
                for (int i = 0; i < Tables.Int(stone, "max_attribute"); i++)
                {
                    Dictionary<string, string> roll = Tables.Row("propertyrnd", int.Parse(rolls[m_random.Next(rolls.Length)]));
                    var prop = new EquipItemPropInfo();
                    prop.propType = EnchantProp;
                    prop.propId = Tables.Int(roll, "prop_key");
                    prop.propValue = m_random.Next(Tables.Int(roll, "prop1"), Tables.Int(roll, "prop2") + 1);
                    prop.propQuility = Tables.Int(roll, "quality");
                    prop.randId = Tables.Int(roll, "id");
                    props.Add(prop);
                }
                Role.EnchantEquip = equip.equipId;
                Role.Enchanted = Enchantment(props);
                ret.enchantResult.Add(Enchantment(equip.propInfo.FindAll(p => p.propType == EnchantProp)));
                ret.enchantResult.Add(Role.Enchanted);
            }
            Send(2045, ret);
        }

        static EnchantResult Enchantment(List<EquipItemPropInfo> props)
        {
            var result = new EnchantResult();
            result.prop.AddRange(props);
            props.ForEach(p => result.battlepower += (int)p.propValue);
            return result;
        }

        /// <summary>
        /// Kept (isConfirm 1): the waiting properties take the place of the equipment's enchanted ones and bind it (129, 2047);
        /// given up (2): they go, result false.
        /// </summary>
        void OnAgreeEnchant(CAgreeEnchant2046 msg)
        {
            EquipItemInfo equip = Role.EnchantEquip != null ? Role.FindEquip(Role.EnchantEquip) : null;
            var ret = new SAgreeEnchant2047();
            ret.result = equip != null && msg.isConfirm == 1;
            if (ret.result)
            {
                equip.propInfo.RemoveAll(p => p.propType == EnchantProp);
                equip.propInfo.AddRange(Role.Enchanted.prop);
                equip.isbind = 1;
                ret.enchantResult = Role.Enchanted;
                SendEquipProps(equip);
            }
            Role.EnchantEquip = null;
            Role.Enchanted = null;
            Send(2047, ret);
        }

        /// <summary>The enchant of the role's equipment that waits for its confirmation, if one does.</summary>
        void OnEnchantConfirmed(CIsConfirmedEnchant2060 msg)
        {
            var ret = new SIsConfirmedEnchant2061();
            ret.result = true;
            ret.equipId = Role.EnchantEquip ?? "";
            ret.enchantResult = Role.Enchanted;
            Send(2061, ret);
        }
    }
}
