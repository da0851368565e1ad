// Stand-in of the game's servers: the mount's refit: its places (mountbase_hole, open from the mount grade of their
// mountbase_unlock) with the parts fitted, a part from the bag fitted in its place (the item's para4) or taken off; two
// parts of one kind in the bag combined into a part of mountbase_combine's result; a fitted part refitted for the items of
// its para1 (and a blueprint of the bag, for a blueprint's refit), which rolls its added property anew (propertyrnd).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The item type of a blueprint (EItemType.E_Drawing).</summary>
        const int DrawingItem = 21;

        /// <summary>The mount's places, open or not, with the part each holds (sent with the mount system, 522).</summary>
        List<MountHoleInfo> MountHoles()
        {
            var holes = new List<MountHoleInfo>();
            foreach (Dictionary<string, string> row in Tables.Rows("mountbase_hole"))
            {
                var hole = new MountHoleInfo();
                hole.holeId = Tables.Int(row, "id");
                hole.isOpen = MountHoleOpen(row) ? 1 : 0;
                Role.MountHoles.TryGetValue(hole.holeId, out MountEquipInfo part);
                hole.mountEquip = part;
                holes.Add(hole);
            }
            return holes;
        }

        /// <summary>A place is open once the mount's grade reaches its mountbase_unlock.</summary>
        bool MountHoleOpen(Dictionary<string, string> hole)
        {
            return hole != null && Role.MountGrade >= Tables.Int(hole, "mountbase_unlock");
        }

        /// <summary>A new mount part of the item (itembase type 20) in the role's bag, as one gained.</summary>
        public string GiveMountPart(int itemId)
        {
            Dictionary<string, string> item = Tables.Row("itembase", itemId);
            var part = new MountEquipInfo();
            part.equipItemId = Role.Info.roleId + "-part" + (++Role.MountPartsMade);
            part.itemModelId = itemId;
            part.itemType = Tables.Int(item, "type");
            part.subType = Tables.Int(item, "subtype");
            part.quality = Tables.Int(item, "quality");
            part.isBind = 1;
            MountPartToBag(part, 1);
            return part.equipItemId;
        }

        /// <summary>The part into the bag (537, added as new or taken off: CLogicItem.EEquipAddType).</summary>
        void MountPartToBag(MountEquipInfo part, int addType)
        {
            Role.MountParts.Add(part);
            var add = new SAddMountEquipMsg537();
            add.mountEquip = part;
            add.addType = addType;
            Send(537, add);
        }

        /// <summary>The part out of the bag (542).</summary>
        void MountPartFromBag(MountEquipInfo part)
        {
            Role.MountParts.Remove(part);
            var del = new SDelMountEquipMsg542();
            del.bagType = RoleState.EquipBag;
            del.mountEquip = part.equipItemId;
            Send(542, del);
        }

        /// <summary>
        /// A part from the bag fitted in an open place that takes it (the item's para4), the part there back in the bag
        /// (putType 1); or the place's part taken off into the bag (putType 2). Anything else is refused.
        /// </summary>
        void OnPutOnOffMountEquip(CPutOnOffMountEquipMsg533 msg)
        {
            var ret = new SPutOnOffMountResultMsg534();
            ret.putType = msg.putType;
            ret.holeId = msg.holeId;
            Role.MountHoles.TryGetValue(msg.holeId, out MountEquipInfo fitted);
            MountEquipInfo part = Role.MountParts.Find(p => p.equipItemId == msg.equipItemId);
            if (msg.putType == 1 && part != null && MountHoleOpen(Tables.Row("mountbase_hole", msg.holeId))
                && Tables.Int(Tables.Row("itembase", part.itemModelId), "para4") == msg.holeId)
            {
                MountPartFromBag(part);
                Role.MountHoles[msg.holeId] = part;
                if (fitted != null)
                {
                    MountPartToBag(fitted, 2);
                }
                ret.mountEquip = part;
                ret.result = true;
            }
            else if (msg.putType == 2 && fitted != null)
            {
                Role.MountHoles.Remove(msg.holeId);
                MountPartToBag(fitted, 2);
                ret.result = true;
            }
            Send(534, ret);
        }

        /// <summary>
        /// Two parts of one kind from the bag (not fitted) combined: both leave the bag and a part of the result of their
        /// mountbase_combine row (its materials), picked by the results' weights, comes in (542, 537, 732). Else refused.
        /// </summary>
        void OnMountEquipCombine(CMountEquipCombineMsg731 msg)
        {
            var ret = new SMountEquipCombineResultMsg732();
            MountEquipInfo first = Role.MountParts.Find(p => p.equipItemId == msg.equipfirstId);
            MountEquipInfo second = Role.MountParts.Find(p => p.equipItemId == msg.equipSecondId);
            Dictionary<string, string> row = first == null ? null
                : Tables.Rows("mountbase_combine").Find(r => Tables.Int(r, "materials") == first.itemModelId);
            if (row != null && second != null && second != first && second.itemModelId == first.itemModelId)
            {
                MountPartFromBag(first);
                MountPartFromBag(second);
                ret.equipId = GiveMountPart(CombineResult(row["result"]));
                ret.result = true;
            }
            Send(732, ret);
        }

        /// <summary>The item of a combine's results ("item:weight,…"), picked by weight.</summary>
        static int CombineResult(string results)
        {
            string[] pairs = results.Split(',');
            int total = 0;
            foreach (string pair in pairs)
            {
                total += int.Parse(pair.Split(':')[1]);
            }
            int pick = System.Random.Shared.Next(total);
            foreach (string pair in pairs)
            {
                pick -= int.Parse(pair.Split(':')[1]);
                if (pick < 0)
                {
                    return int.Parse(pair.Split(':')[0]);
                }
            }
            return 0;
        }

        /// <summary>
        /// A refit of the part fitted in the place, plain (reformType 1) or with a blueprint (2: an E_Drawing item of the bag,
        /// taken with the items): the items of its para1 ("item:count,…") leave the bag and its added property is rolled anew
        /// (propertyrnd's first row: prop_key between prop1 and prop2), 536. Without the items, or the blueprint, it is refused.
        /// </summary>
        void OnReformMountEquip(CReformMountEquipMsg535 msg)
        {
            var ret = new SReformMountEquipResultMsg536();
            ret.holeId = msg.holeId;
            Role.MountHoles.TryGetValue(msg.holeId, out MountEquipInfo part);
            Dictionary<string, string> blueprint = msg.reformType == 2 ? Tables.Row("itembase", msg.mountPlanItemId) : null;
            bool drawing = blueprint != null && Tables.Int(blueprint, "type") == DrawingItem;
            if ((msg.reformType == 1 || drawing) && part != null && part.equipItemId == msg.equipItemId
                && TakeItems(Tables.Costs(Tables.Row("itembase", part.itemModelId)["para1"] + (drawing ? "," + msg.mountPlanItemId + ":1" : ""))))
            {
                Dictionary<string, string> roll = Tables.Row("propertyrnd", RoleState.AddedPropRoll);
                var prop = new EquipItemPropInfo();
                prop.propType = 3;
                prop.propId = Tables.Int(roll, "prop_key");
                prop.propValue = System.Random.Shared.Next(Tables.Int(roll, "prop1"), Tables.Int(roll, "prop2") + 1);
                prop.propQuility = Tables.Int(roll, "quality");
                prop.randId = RoleState.AddedPropRoll;
                part.addProps.Clear();
                part.addProps.Add(prop);
                ret.mountEquip = part;
                ret.result = true;
            }
            Send(536, ret);
        }
    }
}
