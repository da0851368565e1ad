// Stand-in of the game's servers: the mount's spirit stones: their places (spirit_stone_hole, open once the mount's and the
// spirit beast's grades reach its unlock_type), sent on entering with the stones set in them; a stone of the spirit stone
// bag set in the place that takes it (spirit_stone's hole) or taken off into the bag; a stone refined by others into the stone
// of its place a quality up, and stones combined of gameconfig's materials.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The bag of the spirit stones (the client keeps bag type 7 apart).</summary>
        const int SpiritStoneBag = 7;

        /// <summary>The spirit stone places, open or not, with the stone each holds (20114).</summary>
        void EnteredSpiritStones()
        {
            var ret = new SRepSpiritStoneInfoMsg20114();
            foreach (Dictionary<string, string> row in Tables.Rows("spirit_stone_hole"))
            {
                var place = new SpiritStonePosInfo();
                place.posId = Tables.Int(row, "id");
                place.isOpen = SpiritStonePlaceOpen(row) ? 1 : 0;
                Role.SpiritStonePlaces.TryGetValue(place.posId, out SpiritStoneEquipInfo stone);
                place.spiritStoneEquip = stone;
                ret.spiritStoneInfo.Add(place);
            }
            Send(20114, ret);
        }

        /// <summary>A place is open once each grade of its unlock_type ("1:mount grade,2:spirit grade") is reached.</summary>
        bool SpiritStonePlaceOpen(Dictionary<string, string> place)
        {
            if (place == null)
            {
                return false;
            }
            foreach (int[] grade in Tables.Costs(place["unlock_type"]))
            {
                if ((grade[0] == 1 ? Role.MountGrade : Role.MountSpiritGrade) < grade[1])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>A new spirit stone of the item (a spirit_stone row) in the role's spirit stone bag, as one gained.</summary>
        void GiveSpiritStone(int itemId)
        {
            Dictionary<string, string> item = Tables.Row("itembase", itemId);
            var stone = new SpiritStoneEquipInfo();
            stone.equipId = Role.Info.roleId + "-stone" + (++Role.SpiritStonesMade);
            stone.itemModelId = itemId;
            stone.modelId = itemId;
            stone.itemType = Tables.Int(item, "type");
            stone.subType = Tables.Int(item, "subtype");
            stone.quality = Tables.Int(item, "quality");
            stone.isBind = 1;
            SpiritStoneToBag(stone, 1);
        }

        /// <summary>The stone into the bag (20120, added as new or taken off: CLogicItem.EEquipAddType).</summary>
        void SpiritStoneToBag(SpiritStoneEquipInfo stone, int addType)
        {
            Role.SpiritStones.Add(stone);
            var add = new SAddSpiritStoneEquipMsg20120();
            add.spiritStoneEquip = stone;
            add.addType = addType;
            Send(20120, add);
        }

        /// <summary>
        /// A stone from the bag set in an open place that takes it (its spirit_stone hole), the stone there back in the bag
        /// (putType 1); or the place's stone taken off into the bag (putType 2). Anything else is refused.
        /// </summary>
        void OnPutOnOffSpiritStone(CPutOnOffSpiritStoneEquipMsg20122 msg)
        {
            var ret = new SPutOnOffSpiritStoneEquipResultMsg20113();
            ret.putType = msg.putType;
            ret.posId = msg.posId;
            Role.SpiritStonePlaces.TryGetValue(msg.posId, out SpiritStoneEquipInfo set);
            SpiritStoneEquipInfo stone = Role.SpiritStones.Find(s => s.equipId == msg.equipItemId);
            if (msg.putType == 1 && stone != null && SpiritStonePlaceOpen(Tables.Row("spirit_stone_hole", msg.posId))
                && Tables.Row("spirit_stone", stone.modelId)["hole"] == msg.posId.ToString())
            {
                Role.SpiritStones.Remove(stone);
                var del = new SDelSpiritStoneEquipMsg20121();
                del.spiritStoneEquipId = stone.equipId;
                del.bagType = SpiritStoneBag;
                Send(20121, del);
                Role.SpiritStonePlaces[msg.posId] = stone;
                if (set != null)
                {
                    SpiritStoneToBag(set, 2);
                }
                ret.spiritStoneEquip = stone;
                ret.result = true;
            }
            else if (msg.putType == 2 && set != null)
            {
                Role.SpiritStonePlaces.Remove(msg.posId);
                SpiritStoneToBag(set, 2);
                ret.result = true;
            }
            Send(20113, ret);
        }
    

        /// <summary>
        /// A stone of the bag refined (20115): its spirit_stone row's upgrade_cost and the stones given for it leave the bag, and
        /// the sum of their probability for its quality (in hundredths) is the chance that it becomes the stone of its place one
        /// quality up (20116). A stone at the top, or stones not in the bag, are refused.
        /// </summary>
        void OnRebuildSpiritStone(CRebuildSpiritStoneEquipMsg20115 msg)
        {
            var ret = new SRebuildSpiritStoneEquipResultMsg20116();
            ret.equipId = msg.equipId;
            SpiritStoneEquipInfo stone = Role.SpiritStones.Find(s => s.equipId == msg.equipId);
            List<SpiritStoneEquipInfo> costs = Role.SpiritStones.FindAll(s => s != stone && msg.costItemIds.Contains(s.equipId));
            Dictionary<string, string> row = stone == null ? null : Tables.Row("spirit_stone", stone.modelId);
            Dictionary<string, string> next = row == null ? null : Tables.Rows("spirit_stone").Find(r => r["hole"] == row["hole"]
                && Tables.Int(r, "quality") == Tables.Int(row, "quality") + 1);
            if (next == null || costs.Count != msg.costItemIds.Count || !TakeCosts(row["upgrade_cost"]))
            {
                Send(20116, ret);
                return;
            }
            int chance = 0;
            foreach (SpiritStoneEquipInfo cost in costs)
            {
                Role.SpiritStones.Remove(cost);
                var del = new SDelSpiritStoneEquipMsg20121();
                del.spiritStoneEquipId = cost.equipId;
                del.bagType = SpiritStoneBag;
                Send(20121, del);
                chance += Tables.Costs(Tables.Row("spirit_stone", cost.modelId)["probability"]).Where(p => p[0] == Tables.Int(row, "quality")).Sum(p => p[1]);
            }
            if (Random.Shared.Next(100) < chance)
            {
                stone.itemModelId = stone.modelId = Tables.Int(next, "id");
                stone.quality = Tables.Int(Tables.Row("itembase", stone.modelId), "quality");
                ret.rst = true;
                ret.spiritStoneEquip = stone;
            }
            Send(20116, ret);
        }

        /// <summary>
        /// Stones combined (20117): gameconfig's spirit_stone_combine_cost, and the special item's spirit_stone_combine_scost where
        /// one is chosen, num times over, make num stones of what spirit_stone_combine_result gives for that special item (0 for
        /// none), which the request names (20120 each, 20118). Without the materials, or another target, nothing is made.
        /// </summary>
        void OnComposeSpiritStone(CComposeSpiritStoneEquipMsg20117 msg)
        {
            Dictionary<string, string> config = Tables.Rows("gameconfig")[0];
            var ret = new SComposeSpiritStoneEquipResultMsg20118();
            ret.targetId = msg.targetId;
            List<int[]> costs = Tables.Costs(config["spirit_stone_combine_cost"]);
            costs.AddRange(Tables.Costs(config["spirit_stone_combine_scost"]).Where(c => c[0] == msg.specialItemId));
            bool target = Tables.Costs(config["spirit_stone_combine_result"]).Exists(r => r[0] == msg.specialItemId && r[1] == msg.targetId);
            if (target && msg.num > 0 && TakeCosts(string.Join(",", costs.Select(c => c[0] + ":" + c[1] * msg.num))))
            {
                for (int i = 0; i < msg.num; i++)
                {
                    GiveSpiritStone(msg.targetId);
                    ret.itemIds.Add(msg.targetId);
                }
                ret.rst = true;
            }
            Send(20118, ret);
        }
    }
}
