// Stand-in of the game's servers: the role's bag, equipment and coins, sent on entering the world; using an item,
// putting on and taking off an equipment, answered from the role's state.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The coin types (E_CoinType).</summary>
        const int Gold = 1;
        const int Silver = 2;
        const int Jade = 3;
        const int Physical = 4;
        /// <summary>The pet draw cards' coin types (E_CoinType.PetLowDrawACardItem, PetHighDrawACardItem).</summary>
        const int PetLowDrawCard = 16;
        const int PetHighDrawCard = 17;
        /// <summary>The item type of a coin item (EItemType.E_Coin).</summary>
        const int CoinItem = 0;
        /// <summary>The item type of a mount part (EItemType.E_MountPart).</summary>
        const int MountPartItem = 20;

        /// <summary>The bags, the worn equipment, the slots' strengthen levels and the coins, as the client takes them on entering.</summary>
        void EnteredBag()
        {
            var bags = new SBagItemList112();
            var worn = new SRoleEquipItemList141();
            foreach (int type in RoleState.BagTypes)
            {
                var bag = new BagItemDataInfo();
                bag.bagType = type;
                bag.bagSize = RoleState.BagSize;
                bags.bagItemInfos.Add(bag);
            }
            foreach (var item in Role.Items)
            {
                bags.bagItemInfos[System.Array.IndexOf(RoleState.BagTypes, RoleState.BagOf(item.Key))].itemInfos.Add(ItemInfo(item.Key, item.Value));
            }
            bags.bagItemInfos[0].antiqueItemInfo.AddRange(Role.Antiques);
            bags.bagItemInfos[1].mountEquip.AddRange(Role.MountParts);
            bags.bagItemInfos[1].diagramEquip.AddRange(Role.DiagramTablets);
            foreach (EquipItemInfo equip in Role.Equips)
            {
                (equip.postion > 0 ? worn.equipItemInfos : bags.bagItemInfos[1].equipItemInfos).Add(equip);
            }
            var stones = new BagItemDataInfo();
            stones.bagType = SpiritStoneBag;
            stones.bagSize = RoleState.BagSize;
            stones.spiritStoneEquip.AddRange(Role.SpiritStones);
            bags.bagItemInfos.Add(stones);
            Send(112, bags);
            Send(141, worn);
            var levels = new SSendEquipPosLevelMsg729();
            for (int i = 0; i < Role.StrengthenLevels.Length; i++)
            {
                var level = new PosLevel();
                level.pos = i + 1;
                level.level = Role.StrengthenLevels[i];
                levels.posLevels.Add(level);
            }
            foreach (var soul in Role.EquipSouls)
            {
                levels.soulLevels.Add(new PosLevel { pos = soul.Key, level = soul.Value });
            }
            foreach (var star in Role.EquipStars)
            {
                levels.starLevels.Add(new PosLevel { pos = star.Key, level = star.Value });
            }
            Send(729, levels);
            var coins = new SRoleCoinInfoInitMsg151();
            coins.gold = Role.Coin(Gold);
            coins.silver = Role.Coin(Silver);
            coins.jade = Role.Coin(Jade);
            coins.physical = Role.Coin(Physical);
            coins.talent = Role.Coin(TalentPoint);
            coins.amuletEnergy = Role.Coin(AmuletEnergy);
            coins.unionDevote = Role.Coin(Contribution);
            coins.DKP = Role.Coin(UnionPoints);
            coins.gubi = Role.Coin(ExchangeTokens);
            coins.tombOrder = Role.Coin(TombOrderCoin);
            coins.tower = Role.Coin(WarInsideCurrency);
            coins.towerRole = Role.Coin(WarPersonalCurrency);
            Send(151, coins);
        }

        void SendCoin(int type, int num)
        {
            var coin = new SCoinNumUpdateMsg189();
            coin.coinType = type;
            coin.coinNum = num;
            Send(189, coin);
        }

        /// <summary>The role's coins of the type change by the amount; its client gets their new number.</summary>
        public void AddCoin(int type, int change)
        {
            Role.Coins[type] = Role.Coin(type) + change;
            SendCoin(type, Role.Coin(type));
        }

        /// <summary>
        /// The count used leaves the bag; a coin item (EItemType.E_Coin, a pouch) gives the coins of its row (subtype the coin
        /// type, para4 how many): result 1 (MessageUseItemResult.SUCCESS). More than the bag holds fails (0).
        /// </summary>
        void OnUseItem(CRoleUseItem142 msg)
        {
            int count;
            var ret = new SRoleUseItemResult143();
            ret.itemId = msg.itemId;
            ret.isBind = msg.isBind;
            ret.bagType = msg.bagType;
            ret.usenum = msg.itemNum;
            ret.result = Role.Items.TryGetValue(msg.itemId, out count) && msg.itemNum > 0 && msg.itemNum <= count ? 1 : 0;
            if (ret.result == 1)
            {
                TakeItem(msg.itemId, msg.itemNum);
                Dictionary<string, string> item = Tables.Row("itembase", msg.itemId);
                if (item != null && Tables.Int(item, "type") == CoinItem)
                {
                    AddCoin(Tables.Int(item, "subtype"), Tables.Int(item, "para4") * msg.itemNum);
                }
                OpenedBoxes(msg.itemId, msg.itemNum);
                OpenedSelectBox(msg);
                if (msg.itemId == DoubleExpCard)
                {
                    UseDoubleExpCards(msg.itemNum);
                }
                if (msg.itemId == TreasureClue)
                {
                    UseTreasureClue();
                }
                if (msg.itemId == TrialKey)
                {
                    UseTrialKeys(msg.itemNum);
                }
                if (item != null && Tables.Int(item, "type") == HangUpCardItem)
                {
                    UseHangUpCards(Tables.Int(item, "para4") * msg.itemNum);
                }
            }
            Send(143, ret);
        }

        /// <summary>The count of the item leaves the bag (the role holds as many).</summary>
        void TakeItem(int itemId, int count)
        {
            Role.Items[itemId] -= count;
            if (Role.Items[itemId] == 0)
            {
                Role.Items.Remove(itemId);
            }
            var del = new SDelNormalItemResult121();
            del.itemModelId = itemId;
            del.itemCount = count;
            del.bagType = RoleState.BagOf(itemId);
            Send(121, del);
        }

        /// <summary>The costs ("item:count" pairs) leave the bag when the role holds them all; else nothing leaves: false.</summary>
        bool TakeItems(List<int[]> costs)
        {
            if (!costs.TrueForAll(c => Role.Count(c[0]) >= c[1]))
            {
                return false;
            }
            foreach (int[] cost in costs)
            {
                TakeItem(cost[0], cost[1]);
            }
            return true;
        }

        /// <summary>
        /// The item is in the role's bag: kept here and sent as the client's own bag message. A currency (E_CurrencyNum) is the
        /// role's coins of its subtype instead (189), where the client counts it so: the row it takes for its coin type (the
        /// first of the subtype, CTools.GetCurrencyId; not the cave key, which the personal dungeon counts in the bag), but the
        /// pet draw cards, which it counts in the bag (CRoleInfo.GetCurrencyNum).
        /// </summary>
        public void GiveItem(int itemId, int count)
        {
            Dictionary<string, string> item = Tables.Row("itembase", itemId);
            int coin = item != null && Tables.Int(item, "type") == CoinItemType ? Tables.Int(item, "subtype") : 0;
            if (coin > 0 && coin != PetLowDrawCard && coin != PetHighDrawCard
                && Tables.Rows("itembase").Find(row => Tables.Int(row, "type") == CoinItemType && Tables.Int(row, "subtype") == coin) == item)
            {
                AddCoin(coin, count);
                return;
            }
            Role.Items[itemId] = Role.Count(itemId) + count;
            var add = new SAddNormalItemResult116();
            add.itemInfo = ItemInfo(itemId, count);
            add.bagType = RoleState.BagOf(itemId);
            Send(116, add);
        }

        /// <summary>A count of the item as the client takes it, with its itembase row's type, subtype and quality.</summary>
        static NormalItemInfo ItemInfo(int itemId, int count)
        {
            Dictionary<string, string> item = Tables.Row("itembase", itemId);
            var info = new NormalItemInfo();
            info.itemModelId = itemId;
            info.itemCount = count;
            if (item != null)
            {
                info.itemType = Tables.Int(item, "type");
                info.subType = Tables.Int(item, "subtype");
                info.quality = Tables.Int(item, "quality");
            }
            return info;
        }

        /// <summary>
        /// The console's gift: count of the itembase item where the role keeps its kind: mount parts (type 20), the tablets of an
        /// eight-diagram brand whose item it is, antiques (an antiquebase row), equipment (an equipbase row: made as the forge
        /// makes it), spirit stones (a spirit_stone row), or the bag's goods. False for an item that itembase lacks.
        /// </summary>
        public bool Give(int itemId, int count)
        {
            Dictionary<string, string> item = Tables.Row("itembase", itemId);
            if (item == null)
            {
                return false;
            }
            if (GiveArm(itemId, count))
            {
                return true;
            }
            Dictionary<string, string> brand = Tables.Rows("eightdiagram_brand").Find(row => Tables.Int(row, "eight_diagram_brand_base_item") == itemId);
            bool antique = Tables.Row("antiquebase", itemId) != null;
            bool equip = Tables.Row("equipbase", itemId) != null;
            bool stone = Tables.Row("spirit_stone", itemId) != null;
            if (brand == null && !antique && !equip && !stone && Tables.Int(item, "type") != MountPartItem)
            {
                GiveItem(itemId, count);
                return true;
            }
            for (int i = 0; i < count; i++)
            {
                if (brand != null)
                {
                    GiveDiagramTablet(Tables.Int(brand, "id"));
                }
                else if (antique)
                {
                    DropAntique(itemId);
                }
                else if (equip)
                {
                    MakeEquip(itemId);
                }
                else if (stone)
                {
                    GiveSpiritStone(itemId);
                }
                else
                {
                    GiveMountPart(itemId);
                }
            }
            return true;
        }

        /// <summary>The items of an "itemId:count,…" cell into the bag.</summary>
        void GiveItems(string items)
        {
            foreach (int[] item in Tables.Costs(items))
            {
                GiveItem(item[0], item[1]);
            }
        }

        /// <summary>The equipment goes to the slot of its part; what was worn there goes back to the bag.</summary>
        void OnPutOnEquip(CPutOnEquipMsg125 msg)
        {
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            if (equip == null || equip.postion > 0)
            {
                return;
            }
            EquipItemInfo worn = Role.Equips.Find(e => e.postion == equip.equipPart);
            if (worn != null)
            {
                PutOff(worn);
            }
            equip.postion = equip.equipPart;
            var ret = new SPutOnEquipResultMsg126();
            ret.itemModelId = equip.itemModelId;
            ret.equipId = equip.equipId;
            ret.postion = equip.postion;
            ret.bagType = RoleState.EquipBag;
            Send(126, ret);
            var del = new SDelEquipResult123();
            del.itemModelId = equip.itemModelId;
            del.equipId = equip.equipId;
            del.bagType = RoleState.EquipBag;
            Send(123, del);
            AmuletEquipWorn(equip);
        }

        void OnPutOffEquip(CPutOffEquipMsg127 msg)
        {
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            if (equip != null && equip.postion > 0)
            {
                PutOff(equip);
            }
        }

        /// <summary>Out of its slot and back into the bag (added as taken off, addType 2).</summary>
        void PutOff(EquipItemInfo equip)
        {
            equip.postion = 0;
            var ret = new SPutOffEquipResultMsg128();
            ret.itemModelId = equip.itemModelId;
            ret.equipId = equip.equipId;
            ret.bagType = RoleState.EquipBag;
            Send(128, ret);
            var add = new SAddEquipResult118();
            add.equipInfo = equip;
            add.addType = 2;
            add.bagType = RoleState.EquipBag;
            Send(118, add);
            AmuletEquipWorn(equip);
        }
    }
}
