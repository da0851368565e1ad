// Stand-in of the game's servers: the skills' emblems. A slot is a skill_gad_slot row of the skill (by_skill), open at
// the role's level gad_lvl_limit; an emblem is a skill_gad_data row, whose next level is the row of the next id. On
// entering (after the skills and the functions) the role gets its emblem bag and, for each of its skills that has slots,
// the emblems set in them (SSkillArmSlotInfoMsg1802). An emblem's item given (the console's give) goes into the emblem
// bag (SSkillBagInfoMsg1803). An emblem of the bag set in an open slot of its type and gad (insert_gad), its emblem
// going back to the bag (CRequestAddSlotPositionItemIdMsg1790 -> SRequestAddSlotPositionItemIdResultMsg1791 with the
// bag); a set emblem raised to its next level for its levelup_cost (a coin's item from the coins: 189;
// CRequestUpLevelArmMsg1792 -> SRequestUpLevelArmResultMsg1793). The fuse window's star trays are the rows of
// skill_gad_astrolabe (with the slots on entering); one lit (EResonanceType ONCE: an unlit tray) or every unlit one
// (TOTAL) for their item_cost (CRequestLightUpByTypeMsg1796 -> SRequestLightUpByTypeResultMsg1797 with every tray).
// Else result false.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The light-ups of the pay window (EResonanceType): the tray chosen, every unlit tray.</summary>
        const int LightUpOne = 0;
        const int LightUpAll = 1;

        void EnteredSkillArms()
        {
            var ret = new SSkillArmSlotInfoMsg1802();
            ret.armBags.AddRange(Role.ArmBag);
            foreach (int skillId in Role.Skills.Keys)
            {
                if (Tables.Rows("skill_gad_slot").Exists(row => Tables.Int(row, "by_skill") == skillId))
                {
                    var slots = new SkillSlotInfo();
                    slots.skillId = skillId;
                    Dictionary<int, int> set;
                    if (Role.ArmSlots.TryGetValue(skillId, out set))
                    {
                        foreach (KeyValuePair<int, int> slot in set)
                        {
                            slots.infos.Add(new SkillSlotPositionInfo { slotPositionId = slot.Key, itemConfigId = slot.Value });
                        }
                    }
                    ret.slots.Add(slots);
                }
            }
            ret.stars.AddRange(StarTrays());
            ret.lastLightUpTime = Role.LastLightUp;
            ret.todayLightUpNum = Role.TodayLightUps;
            Send(1802, ret);
        }

        List<SkillStarTrayInfo> StarTrays()
        {
            return Tables.Rows("skill_gad_astrolabe").ConvertAll(row =>
            {
                int lit;
                Role.StarTrays.TryGetValue(Tables.Int(row, "id"), out lit);
                return new SkillStarTrayInfo { starTrayId = Tables.Int(row, "id"), starTrayNum = lit };
            });
        }

        void OnLightUpByType(CRequestLightUpByTypeMsg1796 msg)
        {
            var ret = new SRequestLightUpByTypeResultMsg1797 { type = msg.type };
            List<SkillStarTrayInfo> unlit = StarTrays().FindAll(star => star.starTrayNum == 0 && (msg.type == LightUpAll || star.starTrayId == msg.starTrayId));
            // The costs of the trays lit, summed by item.
            var costs = new Dictionary<int, int>();
            foreach (SkillStarTrayInfo star in unlit)
            {
                foreach (int[] cost in Tables.Costs(Tables.Row("skill_gad_astrolabe", star.starTrayId)["item_cost"]))
                {
                    int sum;
                    costs.TryGetValue(cost[0], out sum);
                    costs[cost[0]] = sum + cost[1];
                }
            }
            ret.result = (msg.type == LightUpOne || msg.type == LightUpAll) && unlit.Count > 0
                && TakeCosts(string.Join(",", new List<KeyValuePair<int, int>>(costs).ConvertAll(cost => cost.Key + ":" + cost.Value)));
            if (ret.result)
            {
                unlit.ForEach(star => Role.StarTrays[star.starTrayId] = 1);
                Role.TodayLightUps += unlit.Count;
                Role.LastLightUp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            }
            ret.infos.AddRange(StarTrays());
            ret.lastLightUpTime = Role.LastLightUp;
            ret.todayLightUpNum = Role.TodayLightUps;
            Send(1797, ret);
        }

        /// <summary>An emblem's item (skill_gad_data item_id) into the emblem bag: true; another item: false.</summary>
        bool GiveArm(int itemId, int count)
        {
            Dictionary<string, string> arm = Tables.Rows("skill_gad_data").Find(row => Tables.Int(row, "item_id") == itemId);
            if (arm == null)
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                Role.ArmBag.Add(Tables.Int(arm, "id"));
            }
            var ret = new SSkillBagInfoMsg1803();
            ret.armBags.AddRange(Role.ArmBag);
            Send(1803, ret);
            return true;
        }

        /// <summary>The slot of the skill, open at the role's level; null else.</summary>
        Dictionary<string, string> OpenArmSlot(int skillId, int slotId)
        {
            Dictionary<string, string> slot = Tables.Row("skill_gad_slot", slotId);
            return slot != null && Role.Skills.ContainsKey(skillId) && Tables.Int(slot, "by_skill") == skillId
                && Role.Info.level >= Tables.Int(slot, "gad_lvl_limit") ? slot : null;
        }

        int SetArm(int skillId, int slotId)
        {
            Dictionary<int, int> set;
            int armId;
            return Role.ArmSlots.TryGetValue(skillId, out set) && set.TryGetValue(slotId, out armId) ? armId : 0;
        }

        void OnAddSlotPositionItemId(CRequestAddSlotPositionItemIdMsg1790 msg)
        {
            var ret = new SRequestAddSlotPositionItemIdResultMsg1791 { slotPositionId = msg.slotPositionId, skillId = msg.skillId, armId = msg.armId };
            Dictionary<string, string> slot = OpenArmSlot(msg.skillId, msg.slotPositionId);
            Dictionary<string, string> arm = Tables.Row("skill_gad_data", msg.armId);
            ret.result = slot != null && arm != null && Role.ArmBag.Contains(msg.armId) && Tables.Int(arm, "type") == Tables.Int(slot, "slot_type")
                && Array.IndexOf(slot["insert_gad"].Split(','), arm["gad_id"]) >= 0;
            if (ret.result)
            {
                int old = SetArm(msg.skillId, msg.slotPositionId);
                if (old != 0)
                {
                    Role.ArmBag.Add(old);
                }
                Role.ArmBag.Remove(msg.armId);
                if (!Role.ArmSlots.ContainsKey(msg.skillId))
                {
                    Role.ArmSlots.Add(msg.skillId, new Dictionary<int, int>());
                }
                Role.ArmSlots[msg.skillId][msg.slotPositionId] = msg.armId;
                ret.armBags.AddRange(Role.ArmBag);
            }
            Send(1791, ret);
        }

        void OnUpLevelArm(CRequestUpLevelArmMsg1792 msg)
        {
            var ret = new SRequestUpLevelArmResultMsg1793 { slotPositionId = msg.slotPositionId, skillId = msg.skillId, armId = msg.armId };
            Dictionary<string, string> arm = Tables.Row("skill_gad_data", msg.armId);
            ret.result = OpenArmSlot(msg.skillId, msg.slotPositionId) != null && msg.armId != 0 && SetArm(msg.skillId, msg.slotPositionId) == msg.armId
                && Tables.Row("skill_gad_data", msg.armId + 1) != null && TakeCosts(arm["levelup_cost"]);
            if (ret.result)
            {
                ret.armId = msg.armId + 1;
                Role.ArmSlots[msg.skillId][msg.slotPositionId] = ret.armId;
            }
            Send(1793, ret);
        }
    }
}
