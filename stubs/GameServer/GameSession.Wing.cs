// Stand-in of the game's servers: the wing window's use button (a wing the role opened is worn, the worn one taken off),
// a wing's strengthening and refining (back_decoration_rebuild: its property, quality and the server's amount of it,
// rebuild_attribute_num, which the client takes from the answer), and its soul feathers (back_decoration_hy): their list, slot levels, activation, strengthening,
// the bag of the wings' items that give them experience, and waking; and the polyspirits (back_decoration_circle).
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// The wing worn (1474 -> 1475): a wing the role opened is worn, 0 (the worn one chosen again) takes it off; the
        /// wing list gives it from then on. A wing the role has not opened is refused: nothing answers.
        /// </summary>
        void OnUseWing(CUseCurrWingMsg1474 msg)
        {
            if (msg.wingId != 0 && !Role.Wings.ContainsKey(msg.wingId))
            {
                return;
            }
            Role.WornWing = msg.wingId;
            Role.WornWingType = msg.wingType;
            var ret = new SUseCurrWingResultMsg1475();
            ret.wingId = msg.wingId;
            ret.wingType = msg.wingType;
            Send(1475, ret);
        }

        /// <summary>
        /// A wing the role opened strengthened a level (1470 -> 121, 1471): below its fortified_max_lv, for the items of its
        /// level's row of back_decoration_fortifide (95000000 + the wing id's last two digits' thousands + the level, the key
        /// the client finds it by). Else refused: nothing answers.
        /// </summary>
        void OnStrengthenWing(CUpLevelWingMsg1470 msg)
        {
            int level;
            Dictionary<string, string> wing = Tables.Row("back_decoration_info", msg.wingId);
            Dictionary<string, string> row = Role.Wings.TryGetValue(msg.wingId, out level) ? Tables.Row("back_decoration_fortifide", 95000000 + msg.wingId % 100 * 1000 + level) : null;
            if (wing == null || row == null || level >= Tables.Int(wing, "fortified_max_lv") || !TakeItems(Tables.Costs(Cell(row, "fortified_consume"))))
            {
                return;
            }
            Role.Wings[msg.wingId] = level + 1;
            Send(1471, new SUpLevelResultMsg1471 { wingInfo = WingInfo(msg.wingId) });
        }

        /// <summary>A wing as the wing list and its answers give it: opened or not, its level and its refining properties.</summary>
        WingDataInfo WingInfo(int wingId)
        {
            int level;
            var info = new WingDataInfo { wingId = wingId, isOpen = Role.Wings.TryGetValue(wingId, out level) ? 1 : 0, currLevel = level };
            List<Dictionary<string, string>> pool = Tables.Rows("back_decoration_rebuild");
            foreach (int row in WingRefines(wingId))
            {
                info.wingRefPropList.Add(new WingRefPropInfo { id = Tables.Int(pool[row], "id"), value = Tables.Int(pool[row], "rebuild_attribute_num") });
            }
            return info;
        }

        /// <summary>
        /// An opened wing's refining properties: each slot of its fortified_Activation_attributes (the strengthening level that
        /// opens it) that its level opened gets its first property, the back_decoration_rebuild row of the slot's place.
        /// </summary>
        List<int> WingRefines(int wingId)
        {
            List<int> rows;
            if (!Role.WingRefines.TryGetValue(wingId, out rows))
            {
                rows = new List<int>();
                Role.WingRefines[wingId] = rows;
            }
            int level;
            string[] opens = Role.Wings.TryGetValue(wingId, out level)
                ? Cell(Tables.Row("back_decoration_info", wingId), "fortified_Activation_attributes").Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            int pool = Tables.Rows("back_decoration_rebuild").Count;
            while (pool > 0 && rows.Count < opens.Length && int.Parse(opens[rows.Count]) <= level)
            {
                rows.Add(rows.Count % pool);
            }
            return rows;
        }

        /// <summary>
        /// An opened wing strengthened to its open_succinct_grade refined (1472 -> 121, 1473) for its rebuild_consume and, with
        /// n properties locked (their back_decoration_rebuild ids, the first property of each), its rebuild_consume_locking_n:
        /// each property not locked turns to the table's next row (a stand-in's turn, not a draw). Every property locked,
        /// none opened or the items short: refused, nothing answers.
        /// </summary>
        void OnRefineWing(CRefreshWingPropMsg1472 msg)
        {
            int level;
            Dictionary<string, string> wing = Tables.Row("back_decoration_info", msg.wingId);
            if (wing == null || !Role.Wings.TryGetValue(msg.wingId, out level) || level < Tables.Int(wing, "open_succinct_grade"))
            {
                return;
            }
            List<int> rows = WingRefines(msg.wingId);
            List<Dictionary<string, string>> pool = Tables.Rows("back_decoration_rebuild");
            var locked = new HashSet<int>();
            foreach (int id in msg.lockList)
            {
                int slot = Enumerable.Range(0, rows.Count).FirstOrDefault(i => !locked.Contains(i) && Tables.Int(pool[rows[i]], "id") == id, -1);
                if (slot >= 0)
                {
                    locked.Add(slot);
                }
            }
            List<int[]> costs = Tables.Costs(Cell(wing, "rebuild_consume"));
            if (locked.Count > 0)
            {
                costs.AddRange(Tables.Costs(Cell(wing, "rebuild_consume_locking_" + locked.Count)));
            }
            if (locked.Count >= rows.Count || !TakeItems(costs))
            {
                return;
            }
            for (int i = 0; i < rows.Count; i++)
            {
                if (!locked.Contains(i))
                {
                    rows[i] = (rows[i] + 1) % pool.Count;
                }
            }
            var ret = new SRefreshWingPropResultMsg1473 { wingInfo = WingInfo(msg.wingId) };
            ret.lockList.AddRange(msg.lockList);
            Send(1473, ret);
        }

        /// <summary>
        /// The role's soul feathers, asked with the wing list as the wing window opens (2645 -> 2646): each row of the soul
        /// feathers' table (back_decoration_hy) with the role's state of it.
        /// </summary>
        void OnWingSoulFeathers(CWingSoulFeather2645 msg)
        {
            var ret = new SWingSoulFeather2646();
            foreach (Dictionary<string, string> row in Tables.Rows("back_decoration_hy"))
            {
                ret.wingSoulFeather.Add(SoulFeather(Tables.Int(row, "id")));
            }
            Send(2646, ret);
        }

        /// <summary>
        /// The role's soul feather of the id, made on its first ask: not active, its slots at level 0 and its strengthening
        /// at the first row of back_decoration_hy_zh. The slot and strengthening tables name no soul feather, so each
        /// feather has every slot row (back_decoration_hy_sz) and the strengthening rows in their order. Null for an id
        /// that back_decoration_hy has not.
        /// </summary>
        WingSoulFeather SoulFeather(int id)
        {
            WingSoulFeather feather;
            if (!Role.SoulFeathers.TryGetValue(id, out feather) && Tables.Row("back_decoration_hy", id) != null)
            {
                feather = new WingSoulFeather();
                feather.soulFeatherId = id;
                feather.soulFeatherStrengthenId = Tables.Int(Tables.Rows("back_decoration_hy_zh")[0], "id");
                foreach (Dictionary<string, string> row in Tables.Rows("back_decoration_hy_sz"))
                {
                    var slot = new SoulFeatherSlot();
                    slot.soulFeatherId = id;
                    slot.soulFeatherSlotId = Tables.Int(row, "id");
                    feather.soulFeatherSlot.Add(slot);
                }
                Role.SoulFeathers.Add(id, feather);
            }
            return feather;
        }

        /// <summary>The part of a slot's cell for a level ("level;…|level;…"), or "".</summary>
        static string SlotLevelPart(Dictionary<string, string> row, string column, int level)
        {
            foreach (string part in Cell(row, column).Split('|'))
            {
                string[] levelAndRest = part.Split(';');
                if (levelAndRest.Length == 2 && levelAndRest[0] == level.ToString())
                {
                    return levelAndRest[1];
                }
            }
            return "";
        }

        /// <summary>
        /// A soul feather's slot raised a level (2647 -> 121, 2648): below its max_level, with the wing that the slot's
        /// godcast_require names for that level at its level (a wing not opened is at 0), for the items of its
        /// fortified_consume. Else refused: nothing answers.
        /// </summary>
        void OnSoulFeatherSlotLevel(CSoulFeatherSlotLevel2647 msg)
        {
            WingSoulFeather feather = SoulFeather(msg.soulFeatherId);
            SoulFeatherSlot slot = feather != null ? feather.soulFeatherSlot.Find(s => s.soulFeatherSlotId == msg.soulFeatherSlotId) : null;
            Dictionary<string, string> row = Tables.Row("back_decoration_hy_sz", msg.soulFeatherSlotId);
            if (slot == null || row == null || slot.level >= Tables.Int(row, "max_level"))
            {
                return;
            }
            string[] wingAndLevel = SlotLevelPart(row, "godcast_require", slot.level + 1).Split(':');
            int wingLevel;
            Role.Wings.TryGetValue(wingAndLevel.Length == 2 ? int.Parse(wingAndLevel[0]) : 0, out wingLevel);
            if (wingAndLevel.Length != 2 || wingLevel < int.Parse(wingAndLevel[1]) || !TakeItems(Tables.Costs(SlotLevelPart(row, "fortified_consume", slot.level + 1))))
            {
                return;
            }
            slot.level++;
            var ret = new SSoulFeatherSlotLevel2648();
            ret.soulFeatherSlot = slot;
            Send(2648, ret);
        }

        /// <summary>
        /// A soul feather activated (2649 -> 2650) once each of its slots is at its max_level; else refused: nothing answers.
        /// </summary>
        void OnSoulFeatherActivate(CSoulFeatherSlotActivate2649 msg)
        {
            WingSoulFeather feather = SoulFeather(msg.soulFeatherId);
            if (feather == null || feather.activateState
                || !feather.soulFeatherSlot.TrueForAll(s => s.level >= Tables.Int(Tables.Row("back_decoration_hy_sz", s.soulFeatherSlotId), "max_level")))
            {
                return;
            }
            feather.activateState = true;
            var ret = new SSoulFeatherSlotActivate2650();
            ret.soulFeatherId = msg.soulFeatherId;
            ret.activateState = true;
            Send(2650, ret);
        }

        /// <summary>
        /// An active soul feather strengthened (2651 -> 121, 2652): its strengthening row's fortified_consume leaves the bag
        /// and its count is the experience gained; at the row's hz_upperlimit the feather goes on to the row of the next
        /// hz_level with the rest. A feather not active, at its last row (no fortified_consume) or without the items is
        /// refused: nothing answers.
        /// </summary>
        void OnSoulFeatherStrengthen(CSoulFeatherStrengthen2651 msg)
        {
            WingSoulFeather feather = SoulFeather(msg.soulFeatherId);
            Dictionary<string, string> row = feather != null ? Tables.Row("back_decoration_hy_zh", feather.soulFeatherStrengthenId) : null;
            List<int[]> costs = row != null ? Tables.Costs(Cell(row, "fortified_consume")) : null;
            if (costs == null || costs.Count == 0 || !feather.activateState || !TakeItems(costs))
            {
                return;
            }
            RaiseSoulFeather(feather, costs.Sum(c => c[1]));
        }

        /// <summary>The soul feather's strengthening experience raised (2652): at its row's hz_upperlimit it goes on to the row
        /// of the next hz_level with the rest, as often as the experience reaches.</summary>
        void RaiseSoulFeather(WingSoulFeather feather, int experience)
        {
            feather.strengthenExpValue += experience;
            Dictionary<string, string> row = Tables.Row("back_decoration_hy_zh", feather.soulFeatherStrengthenId);
            Dictionary<string, string> next = Tables.Rows("back_decoration_hy_zh").Find(r => Tables.Int(r, "hz_level") == Tables.Int(row, "hz_level") + 1);
            while (next != null && feather.strengthenExpValue >= Tables.Int(row, "hz_upperlimit"))
            {
                feather.strengthenExpValue -= Tables.Int(row, "hz_upperlimit");
                feather.soulFeatherStrengthenId = Tables.Int(next, "id");
                row = next;
                next = Tables.Rows("back_decoration_hy_zh").Find(r => Tables.Int(r, "hz_level") == Tables.Int(row, "hz_level") + 1);
            }
            var ret = new SSoulFeatherStrengthen2652();
            ret.soulFeatherId = feather.soulFeatherId;
            ret.soulFeatherStrengthenId = feather.soulFeatherStrengthenId;
            ret.strengthenExpValue = feather.strengthenExpValue;
            Send(2652, ret);
        }

        /// <summary>
        /// The soul feathers' bag (2655 -> 2656): the activation items of the wings (back_decoration_info's
        /// back_decoration_activation_consume) that the bag holds, each with its count, a point of experience an item, its
        /// wing and whether the role opened that wing.
        /// </summary>
        void OnSoulFeatherBag(CSoulFeatherBagItemInfo2655 msg)
        {
            var ret = new SSoulFeatherBagItemInfo2656();
            foreach (Dictionary<string, string> wing in Tables.Rows("back_decoration_info"))
            {
                foreach (int[] item in Tables.Costs(Cell(wing, "back_decoration_activation_consume")).Where(c => Role.Count(c[0]) > 0))
                {
                    ret.soulFeatherBagItemInfo.Add(new SoulFeatherBagItemInfo { itemId = item[0], resolveNum = 1, activateState = Role.Wings.ContainsKey(Tables.Int(wing, "id")),
                        currentNumber = Role.Count(item[0]), horcruxId = Tables.Int(wing, "id") });
                }
            }
            Send(2656, ret);
        }

        /// <summary>
        /// The bag's items resolved (2657 -> 121, 2652): a count of a wing's activation item leaves the bag and raises by a
        /// point an item the strengthening experience of the wing's soul feather (the slot tables name no feather, and each
        /// has every slot: the first). An item not of the wing's activation, or more than the bag holds, changes nothing.
        /// </summary>
        void OnSoulFeatherResolve(CSoulFeatherBagResolveInfo2657 msg)
        {
            foreach (SoulFeatherResolve resolve in msg.soulFeatherResolve)
            {
                Dictionary<string, string> wing = Tables.Row("back_decoration_info", resolve.horcruxId);
                if (wing != null && resolve.resolveNumber > 0
                    && Tables.Costs(Cell(wing, "back_decoration_activation_consume")).Exists(c => c[0] == resolve.itemId)
                    && TakeItems(new List<int[]> { new[] { resolve.itemId, resolve.resolveNumber } }))
                {
                    RaiseSoulFeather(SoulFeather(Tables.Int(Tables.Rows("back_decoration_hy")[0], "id")), resolve.resolveNumber);
                }
            }
        }

        /// <summary>
        /// An active soul feather woken (2653 -> 121, 2654): a waking of its hy_jx not yet woken, once its strengthening
        /// reached the waking's hz_level_condition, for the items of its consume_materials. Else refused: nothing answers.
        /// </summary>
        void OnSoulFeatherWake(CSoulFeatherWake2653 msg)
        {
            WingSoulFeather feather = SoulFeather(msg.soulFeatherId);
            Dictionary<string, string> row = Tables.Row("back_decoration_hy_jx", msg.soulFeatherWake);
            if (feather == null || row == null || !feather.activateState || feather.soulFeatherWake.Contains(msg.soulFeatherWake)
                || !Cell(Tables.Row("back_decoration_hy", msg.soulFeatherId), "hy_jx").Split(',', ':').Contains(msg.soulFeatherWake.ToString())
                || Tables.Int(Tables.Row("back_decoration_hy_zh", feather.soulFeatherStrengthenId), "hz_level") < Tables.Int(row, "hz_level_condition")
                || !TakeItems(Tables.Costs(Cell(row, "consume_materials"))))
            {
                return;
            }
            feather.soulFeatherWake.Add(msg.soulFeatherWake);
            var ret = new SSoulFeatherWake2654();
            ret.soulFeatherId = msg.soulFeatherId;
            ret.soulFeatherWake = msg.soulFeatherWake;
            Send(2654, ret);
        }

        /// <summary>The level row of a polyspirit: the role's, else the first of its group (back_decoration_strengthen's row of
        /// that fortified_group_id with no last_circle).</summary>
        Dictionary<string, string> PolyspiritLevel(int psId)
        {
            int levelId;
            return Role.Polyspirits.TryGetValue(psId, out levelId) ? Tables.Row("back_decoration_strengthen", levelId)
                : Tables.Rows("back_decoration_strengthen").Find(r => Tables.Int(r, "fortified_group_id") == psId && Tables.Int(r, "last_circle") == 0);
        }

        /// <summary>The polyspirits, sent as the role enters the world (2201): each row of back_decoration_circle at the role's level row.</summary>
        void EnteredPolyspirit()
        {
            var ret = new SSendPolyspiritInfoMsg2201();
            foreach (Dictionary<string, string> row in Tables.Rows("back_decoration_circle"))
            {
                Dictionary<string, string> level = PolyspiritLevel(Tables.Int(row, "id"));
                if (level != null)
                {
                    ret.info.Add(new PolyspiritInfo { id = Tables.Int(level, "id"), psId = Tables.Int(row, "id"), lv = Tables.Int(level, "fortified_lv") });
                }
            }
            Send(2201, ret);
        }

        /// <summary>
        /// A polyspirit raised to its next_circle (2202 -> 121, 2203), for a role of its circle_level, with the wings of the
        /// level's fortified_strengthen at their levels ("wing:level,…"), for the items of its fortified_consume. Else
        /// refused: nothing answers.
        /// </summary>
        void OnPolyspirit(CReqPolyspiritMsg2202 msg)
        {
            Dictionary<string, string> circle = Tables.Row("back_decoration_circle", msg.psId);
            Dictionary<string, string> level = circle != null ? PolyspiritLevel(msg.psId) : null;
            if (level == null || Tables.Row("back_decoration_strengthen", Tables.Int(level, "next_circle")) == null
                || Role.Info.level < Tables.Int(circle, "circle_level")
                || !Tables.Costs(Cell(level, "fortified_strengthen")).TrueForAll(w => { int lv; Role.Wings.TryGetValue(w[0], out lv); return lv >= w[1]; })
                || !TakeItems(Tables.Costs(Cell(level, "fortified_consume"))))
            {
                return;
            }
            Role.Polyspirits[msg.psId] = Tables.Int(level, "next_circle");
            var ret = new SPolyspiritResultMsg2203();
            ret.id = Role.Polyspirits[msg.psId];
            ret.result = true;
            ret.psId = msg.psId;
            Send(2203, ret);
        }
    }
}
