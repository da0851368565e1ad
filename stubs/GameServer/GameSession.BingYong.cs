// Stand-in of the game's servers: the mercenaries (by_basics, their levels by_strengthen). Each by_basics row is sent on
// entering the world (SResponseBingYongInfoMsg2502; the client never asks) at the role's level of it: a new role's its
// Initial_level where it has no unlocking_condition (the stand-in's rule, so that a new role can raise one), else 0, locked
// until an unlock (CBingYongUnlockMsg2503) takes that condition's items and gives it its Initial_level
// (SBingYongUnlockMsg2504); a level-up (CBingYongUpLevelMsg2505) takes the
// items of its level's by_lvlup_consume and gives it the level's down_id (SBingYongUpLevelResultMsg2506); else refused. A
// mercenary is sent out (CBingYongExpeditionMsg2511 -> SBingYongExpeditionResultMsg2512; 2502's expeditionId), and the
// property window lists each one's properties (CBingYongPropMsg2513 -> SBingYongPropResultMsg2514); their equipment is
// combined of its by_equipment row's synthesis_item (CBingYongCombineEquipMsg2509 -> SBingYongCombineEquipResultMsg2510),
// worn from the bag (CBingYongEquipWearMsg2507 -> SBingYongEquipWearResultMsg2508; 2502's equipIds) and taken off into it
// (CBingYongEquipOffMsg2515 -> SBingYongEquipOffResultMsg2516).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's level of the mercenary (a by_strengthen id).</summary>
        int BingYongLevel(Dictionary<string, string> row)
        {
            int level;
            return Role.BingYongLevels.TryGetValue(Tables.Int(row, "id"), out level) ? level
                : Cell(row, "unlocking_condition").Length == 0 ? Tables.Int(row, "Initial_level") : 0;
        }

        /// <summary>A locked mercenary (level 0) is unlocked for its unlocking_condition's items, at its Initial_level; else refused.</summary>
        void OnBingYongUnlock(CBingYongUnlockMsg2503 msg)
        {
            Dictionary<string, string> row = Tables.Row("by_basics", msg.id);
            var ret = new SBingYongUnlockMsg2504 { id = msg.id, result = row != null && BingYongLevel(row) == 0 && TakeItems(Tables.Costs(Cell(row, "unlocking_condition"))) };
            if (ret.result)
            {
                Role.BingYongLevels[msg.id] = Tables.Int(row, "Initial_level");
            }
            Send(2504, ret);
        }

        void EnteredBingYong()
        {
            var ret = new SResponseBingYongInfoMsg2502();
            foreach (Dictionary<string, string> row in Tables.Rows("by_basics"))
            {
                var info = new BingYongInfo { id = Tables.Int(row, "id"), levelId = BingYongLevel(row) };
                info.equipIds.AddRange(WornBingYongEquips(info.id));
                ret.allBingYong.Add(info);
            }
            ret.expeditionId = Role.BingYongOut;
            Send(2502, ret);
        }

        /// <summary>A mercenary of the role, at a level, is the one sent out (2512); else refused.</summary>
        void OnBingYongExpedition(CBingYongExpeditionMsg2511 msg)
        {
            Dictionary<string, string> row = Tables.Row("by_basics", msg.id);
            var ret = new SBingYongExpeditionResultMsg2512 { id = msg.id, result = row != null && BingYongLevel(row) > 0 };
            if (ret.result)
            {
                Role.BingYongOut = msg.id;
            }
            Send(2512, ret);
        }

        /// <summary>Each mercenary at a level: its basic_attributes and its level's by_attribute ("property:value,…").</summary>
        void OnBingYongProps(CBingYongPropMsg2513 msg)
        {
            var ret = new SBingYongPropResultMsg2514();
            foreach (Dictionary<string, string> row in Tables.Rows("by_basics").FindAll(r => BingYongLevel(r) > 0))
            {
                var props = new Dictionary<int, int>();
                foreach (int[] prop in Tables.Costs(row["basic_attributes"] + "," + Tables.Row("by_strengthen", BingYongLevel(row))["by_attribute"]))
                {
                    props[prop[0]] = (props.ContainsKey(prop[0]) ? props[prop[0]] : 0) + prop[1];
                }
                var info = new BingYongPropInfo { id = Tables.Int(row, "id") };
                foreach (KeyValuePair<int, int> prop in props)
                {
                    info.propValue.Add(RoleState.Prop(prop.Key, prop.Value));
                }
                ret.propInfos.Add(info);
            }
            Send(2514, ret);
        }

        void OnBingYongUpLevel(CBingYongUpLevelMsg2505 msg)
        {
            Dictionary<string, string> row = Tables.Row("by_basics", msg.id);
            Dictionary<string, string> level = row != null ? Tables.Row("by_strengthen", BingYongLevel(row)) : null;
            var ret = new SBingYongUpLevelResultMsg2506 { id = msg.id };
            ret.result = level != null && Tables.Int(level, "down_id") != 0 && TakeItems(Tables.Costs(level["by_lvlup_consume"]));
            if (ret.result)
            {
                Role.BingYongLevels[msg.id] = Tables.Int(level, "down_id");
            }
            Send(2506, ret);
        }
    

        /// <summary>
        /// Mercenary equipment combined (2509): its by_equipment row's synthesis_item, costGroupCount times over, leaves the bag,
        /// and each time succeeds at the row's items_id_probability (in hundredths), the row's item into the bag (2510); else refused.
        /// </summary>
        void OnBingYongCombineEquip(CBingYongCombineEquipMsg2509 msg)
        {
            Dictionary<string, string> row = Tables.Row("by_equipment", msg.equipId);
            var ret = new SBingYongCombineEquipResultMsg2510 { equipId = msg.equipId, costGroupCount = msg.costGroupCount };
            List<int[]> costs = Tables.Costs(row == null ? "" : row["synthesis_item"]);
            costs.ForEach(cost => cost[1] *= msg.costGroupCount);
            ret.result = row != null && msg.costGroupCount > 0 && TakeItems(costs);
            for (int i = 0; ret.result && i < msg.costGroupCount; i++)
            {
                ret.succGroupCount += Random.Shared.Next(100) < Tables.Int(row, "items_id_probability") ? 1 : 0;
            }
            if (ret.succGroupCount > 0)
            {
                GiveItem(Tables.Int(row, "item_id"), ret.succGroupCount);
            }
            Send(2510, ret);
        }
    

        List<int> WornBingYongEquips(int bingYongId)
        {
            if (!Role.BingYongEquips.ContainsKey(bingYongId))
            {
                Role.BingYongEquips[bingYongId] = new List<int>();
            }
            return Role.BingYongEquips[bingYongId];
        }

        /// <summary>
        /// A by_equipment row's item of the bag worn by a mercenary whose level reaches the row's position_unlock_level (2508);
        /// the piece it wore at that sort and position goes back to the bag. Else refused.
        /// </summary>
        void OnBingYongEquipWear(CBingYongEquipWearMsg2507 msg)
        {
            Dictionary<string, string> row = Tables.Row("by_equipment", msg.equipId);
            Dictionary<string, string> bingYong = Tables.Row("by_basics", msg.id);
            var ret = new SBingYongEquipWearResultMsg2508 { id = msg.id, equipId = msg.equipId };
            ret.result = row != null && bingYong != null && BingYongLevel(bingYong) >= Tables.Int(row, "position_unlock_level")
                && TakeItems(new List<int[]> { new[] { Tables.Int(row, "item_id"), 1 } });
            if (ret.result)
            {
                TakeOffBingYongEquip(msg.id, Tables.Int(row, "sort"), Tables.Int(row, "equipment_position"));
                WornBingYongEquips(msg.id).Add(msg.equipId);
            }
            Send(2508, ret);
        }

        /// <summary>The mercenary's piece at the sort and position into the bag (2516); else refused.</summary>
        void OnBingYongEquipOff(CBingYongEquipOffMsg2515 msg)
        {
            int off = TakeOffBingYongEquip(msg.id, msg.sort, msg.position);
            Send(2516, new SBingYongEquipOffResultMsg2516 { id = msg.id, itemId = off, result = off != 0 });
        }

        /// <summary>The worn piece at the sort and position taken off into the bag: its by_equipment id, or 0 for none.</summary>
        int TakeOffBingYongEquip(int bingYongId, int sort, int position)
        {
            int worn = WornBingYongEquips(bingYongId).Find(e => Tables.Int(Tables.Row("by_equipment", e), "sort") == sort
                && Tables.Int(Tables.Row("by_equipment", e), "equipment_position") == position);
            if (worn != 0)
            {
                WornBingYongEquips(bingYongId).Remove(worn);
                GiveItem(Tables.Int(Tables.Row("by_equipment", worn), "item_id"), 1);
            }
            return worn;
        }
    }
}
