// Stand-in of the game's servers: what mates share: the couple dungeon's entries and grade, the marriage equipment
// boxes strengthened with the bag's materials, and the marriage skills whose positions open with the equipment's
// total level. A role with a mate gets their state on entering the world and on becoming mates.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int MarryConfigId = 61000001;

        void EnteredMarriage()
        {
            if (Role.MateId != 0)
            {
                SendMarryGoods(Role);
            }
        }

        /// <summary>What the role holds of the itembase item: a currency's coins (its subtype), else the bag's count.</summary>
        int Held(int itemId)
        {
            Dictionary<string, string> item = Tables.Row("itembase", itemId);
            return item != null && Tables.Int(item, "type") == CoinItemType ? Role.Coin(Tables.Int(item, "subtype")) : Role.Count(itemId);
        }

        /// <summary>The costs ("item:count,…") held: coin items in the coins, the others in the bag; taken when all are.</summary>
        bool TakeCosts(string cell)
        {
            List<int[]> costs = Tables.Costs(cell ?? "");
            foreach (int[] cost in costs)
            {
                if (Held(cost[0]) < cost[1])
                {
                    return false;
                }
            }
            foreach (int[] cost in costs)
            {
                Dictionary<string, string> item = Tables.Row("itembase", cost[0]);
                if (item != null && Tables.Int(item, "type") == CoinItemType)
                {
                    AddCoin(Tables.Int(item, "subtype"), -cost[1]);
                }
                else
                {
                    TakeItem(cost[0], cost[1]);
                }
            }
            return true;
        }

        void SendMarryGoods(RoleState role)
        {
            var copy = new SMarryInstanceInfo2595();
            var boxes = new SMarry_EquipBox2615();
            lock (m_server.SocialLock)
            {
                if (role.CopyTimes < 0)
                {
                    role.CopyTimes = Tables.Int(Tables.Row("marryconfig", MarryConfigId), "copy_num");
                }
                copy.type = role.CopyGrade;
                copy.times = role.CopyTimes;
                copy.buyTimes = role.CopyBought;
                foreach (Dictionary<string, string> row in Tables.Rows("marry_equipbox"))
                {
                    int id = Tables.Int(row, "id");
                    int level;
                    role.EquipLevels.TryGetValue(id, out level);
                    boxes.marryEquipBox.Add(new MarryEquipBox { marryEquipId = id, marryEquipStrengthenId = level });
                }
            }
            SendToRole(role, 2595, copy);
            SendToRole(role, 2615, boxes);
            SendMarrySouvenir(role);
        }

        /// <summary>An entry more for the cost of copy_cost (the n-th purchase's pair), copy_cost_buy purchases a day.</summary>
        void OnBuyCopyEntry(CMarryInstanceBuyTimes2596 msg)
        {
            Dictionary<string, string> config = Tables.Row("marryconfig", MarryConfigId);
            List<int[]> costs = Tables.Costs(config["copy_cost"]);
            if (Role.MateId == 0 || costs.Count == 0 || Role.CopyBought >= Tables.Int(config, "copy_cost_buy"))
            {
                return;
            }
            int[] cost = costs[Math.Min(Role.CopyBought, costs.Count - 1)];
            if (TakeCosts(cost[0] + ":" + cost[1]))
            {
                Role.CopyBought++;
                Role.CopyTimes++;
                Send(2597, new SMarryInstanceBuyTimes2597 { times = Role.CopyTimes });
            }
        }

        /// <summary>The dungeon's next grade for the current grade's cost_grade from the bag.</summary>
        void OnRaiseCopyGrade(CMarryInstanceChangeType2598 msg)
        {
            Dictionary<string, string> grade = Tables.Row("marry_levelsgrade", Role.CopyGrade);
            if (Role.MateId != 0 && grade != null && Tables.Row("marry_levelsgrade", Role.CopyGrade + 1) != null && TakeCosts(grade["cost_grade"]))
            {
                Role.CopyGrade++;
                Send(2599, new SMarryInstanceChangeType2599 { type = Role.CopyGrade });
            }
        }

        /// <summary>A box's next strengthen row (its first: the box's equip_levle) for that row's costs.</summary>
        void OnStrengthenMarryEquip(CMarryEquipBoxStrengthen2617 msg)
        {
            Dictionary<string, string> box = Tables.Row("marry_equipbox", msg.marryEquipId);
            int level;
            Role.EquipLevels.TryGetValue(msg.marryEquipId, out level);
            int next = level == 0 && box != null ? Tables.Int(box, "equip_levle") : level != 0 ? Tables.Int(Tables.Row("marry_equipstrengthen", level), "next_id") : 0;
            Dictionary<string, string> row = Tables.Row("marry_equipstrengthen", next);
            if (Role.MateId == 0 || row == null || !TakeCosts(row["cost_money"] + "," + row["cost_item"]))
            {
                return;
            }
            Role.EquipLevels[msg.marryEquipId] = next;
            Send(2616, new SMarryEquipBoxUpdate2616 { marryEquipBox = new MarryEquipBox { marryEquipId = msg.marryEquipId, marryEquipStrengthenId = next } });
        }

        /// <summary>The equipment's total level: grade × 10 + level of each box's strengthen row.</summary>
        int MarryEquipLevel()
        {
            int total = 0;
            foreach (int id in Role.EquipLevels.Values)
            {
                Dictionary<string, string> row = Tables.Row("marry_equipstrengthen", id);
                total += row != null ? Tables.Int(row, "grade_id") * 10 + Tables.Int(row, "level") : 0;
            }
            return total;
        }

        int SkillPosition(int id)
        {
            int state;
            return Role.SkillPositions.TryGetValue(id, out state) ? state : -1;
        }

        void OnMarrySkills(CMarrySkillInfoMsg2604 msg)
        {
            var ret = new SMarrySkillInfoMsg2605();
            foreach (Dictionary<string, string> row in Tables.Rows("marry_skillpositionbox"))
            {
                int id = Tables.Int(row, "id");
                ret.positions.Add(new MarrySkillPosition { id = id, state = SkillPosition(id) });
            }
            foreach (Dictionary<string, string> row in Tables.Rows("marry_skillbox"))
            {
                ret.skillList.Add(Tables.Int(row, "id"));
            }
            Send(2605, ret);
        }

        /// <summary>A position opens when the equipment's total level reaches its unlock_level.</summary>
        void OnOpenMarrySkillPosition(CUnlockMarrySkillPositionMsg2606 msg)
        {
            Dictionary<string, string> row = Tables.Row("marry_skillpositionbox", msg.id);
            bool open = Role.MateId != 0 && row != null && SkillPosition(msg.id) == -1 && MarryEquipLevel() >= Tables.Int(row, "unlock_level");
            if (open)
            {
                Role.SkillPositions[msg.id] = 0;
            }
            Send(2607, new SUnlockMarrySkillPositionMsg2607 { result = open, id = msg.id });
        }

        /// <summary>A skill the equipment's level allows goes into an open position (out of any other).</summary>
        void OnUseMarrySkill(CUseMarrySkillMsg2608 msg)
        {
            Dictionary<string, string> skill = Tables.Row("marry_skillbox", msg.skillId);
            bool used = Role.MateId != 0 && skill != null && SkillPosition(msg.id) >= 0 && MarryEquipLevel() >= Tables.Int(skill, "unlock_level");
            if (used)
            {
                foreach (int id in new List<int>(Role.SkillPositions.Keys))
                {
                    if (Role.SkillPositions[id] == msg.skillId)
                    {
                        Role.SkillPositions[id] = 0;
                    }
                }
                Role.SkillPositions[msg.id] = msg.skillId;
            }
            Send(2609, new SUseMarrySkillMsg2609 { result = used, info = new MarrySkillPosition { id = msg.id, state = SkillPosition(msg.id) } });
        }
    }
}
