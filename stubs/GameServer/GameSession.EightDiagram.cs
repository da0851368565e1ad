// Stand-in of the game's servers: the eight diagrams: each board of eightdiagram with its eight places and the tablets set
// there (2490 -> 2491); a tablet from the bag set in a place whose brand (eight_diagram_brand, eightdiagram_brand) takes
// its item, or taken off (2488 -> 2487/2486, 2489); a tablet strengthened for its next level's fortified_consume
// (eightdiagram_strengthen, 2492 -> 121, 2493), which opens the refining slots of its level with their first property;
// a tablet's properties refined (eightdiagram_rebuild, 2494 -> 121, 2495).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int DiagramPlaces = 8;

        void OnRequestEightDiagramInfo(CRequestEightDiagramInfoMsg2490 msg)
        {
            var ret = new SResponseEightDiagramInfoMsg2491();
            foreach (Dictionary<string, string> row in Tables.Rows("eightdiagram"))
            {
                var board = new EightDiagramInfo();
                board.eightDiagramModelId = Tables.Int(row, "id");
                Role.DiagramBoards.TryGetValue(board.eightDiagramModelId, out Dictionary<int, EightDiagramEquipInfo> set);
                for (int place = 1; place <= DiagramPlaces; place++)
                {
                    var info = new EightDiagramPosInfo();
                    info.posId = place;
                    if (set != null && set.TryGetValue(place, out EightDiagramEquipInfo tablet))
                    {
                        info.diagramEquip = tablet;
                    }
                    board.posInfo.Add(info);
                }
                ret.diagramInfo.Add(board);
            }
            Send(2491, ret);
        }

        /// <summary>A new tablet of the brand (eightdiagram_brand row) in the role's bag, as one gained (2486).</summary>
        public string GiveDiagramTablet(int brandId)
        {
            Dictionary<string, string> brand = Tables.Row("eightdiagram_brand", brandId);
            Dictionary<string, string> item = Tables.Row("itembase", Tables.Int(brand, "eight_diagram_brand_base_item"));
            var tablet = new EightDiagramEquipInfo();
            tablet.equipId = Role.Info.roleId + "-tablet" + (++Role.DiagramTabletsMade);
            tablet.itemModelId = Tables.Int(item, "id");
            tablet.brandModelId = brandId;
            tablet.itemType = Tables.Int(item, "type");
            tablet.subType = Tables.Int(item, "subtype");
            tablet.quality = Tables.Int(item, "quality");
            tablet.isBind = 1;
            Role.DiagramTablets.Add(tablet);
            var add = new SAddEightDiagramEquipMsg2486();
            add.diagramEquip = tablet;
            add.addType = 1;
            Send(2486, add);
            return tablet.equipId;
        }

        /// <summary>
        /// A tablet from the bag set in a place of the board whose brand's item is the tablet's, the one there back in the
        /// bag (putType 1); or the place's tablet taken off into the bag (putType 2). Anything else is refused.
        /// </summary>
        void OnPutOnOffEightDiagramEquip(CPutOnOffEightDiagramEquipMsg2488 msg)
        {
            var ret = new SPutOnOffEightDiagramEquipResultMsg2489();
            ret.putType = msg.putType;
            ret.posId = msg.posId;
            Dictionary<string, string> board = Tables.Row("eightdiagram", msg.diagramId);
            if (!Role.DiagramBoards.TryGetValue(msg.diagramId, out Dictionary<int, EightDiagramEquipInfo> set))
            {
                set = new Dictionary<int, EightDiagramEquipInfo>();
            }
            set.TryGetValue(msg.posId, out EightDiagramEquipInfo there);
            EightDiagramEquipInfo tablet = Role.DiagramTablets.Find(t => t.equipId == msg.equipItemId);
            string[] brands = board == null ? new string[0] : board["eight_diagram_brand"].Split(',');
            if (msg.putType == 1 && tablet != null && msg.posId >= 1 && msg.posId <= brands.Length
                && Tables.Int(Tables.Row("eightdiagram_brand", int.Parse(brands[msg.posId - 1])), "eight_diagram_brand_base_item") == tablet.itemModelId)
            {
                Role.DiagramTablets.Remove(tablet);
                var del = new SDelEightDiagramEquipMsg2487();
                del.diagramEquipId = tablet.equipId;
                del.bagType = RoleState.EquipBag;
                Send(2487, del);
                if (there != null)
                {
                    DiagramTabletToBag(there);
                }
                set[msg.posId] = tablet;
                Role.DiagramBoards[msg.diagramId] = set;
                ret.diagramEquip = tablet;
                ret.result = true;
            }
            else if (msg.putType == 2 && there != null)
            {
                set.Remove(msg.posId);
                DiagramTabletToBag(there);
                ret.result = true;
            }
            Send(2489, ret);
        }

        void DiagramTabletToBag(EightDiagramEquipInfo tablet)
        {
            Role.DiagramTablets.Add(tablet);
            var add = new SAddEightDiagramEquipMsg2486();
            add.diagramEquip = tablet;
            add.addType = 2;
            Send(2486, add);
        }

        /// <summary>The role's tablet of the id, in the bag or set in a place; null if none.</summary>
        EightDiagramEquipInfo FindTablet(string equipId)
        {
            EightDiagramEquipInfo tablet = Role.DiagramTablets.Find(t => t.equipId == equipId);
            foreach (Dictionary<int, EightDiagramEquipInfo> set in Role.DiagramBoards.Values)
            {
                foreach (EightDiagramEquipInfo there in set.Values)
                {
                    tablet = there.equipId == equipId ? there : tablet;
                }
            }
            return tablet;
        }

        /// <summary>The refining's properties, eightdiagram_rebuild's rows in their order.</summary>
        static List<Dictionary<string, string>> RefinePool()
        {
            return Tables.Rows("eightdiagram_rebuild");
        }

        /// <summary>A refined property of the pool's row (its index): its property, value and quality; randId keeps the row.</summary>
        static EquipItemPropInfo RefineProp(int index)
        {
            Dictionary<string, string> row = RefinePool()[index];
            var prop = new EquipItemPropInfo();
            prop.propId = Tables.Int(row, "rebuild_attribute");
            prop.propValue = Tables.Int(row, "rebuild_attribute_value");
            prop.propQuility = Tables.Int(row, "rebuild_attribute_quality");
            prop.randId = index;
            return prop;
        }

        /// <summary>
        /// Each refining slot of the tablet's brand (fortified_Activation_attributes: the strengthen level that opens it)
        /// that its level opened gets its first property: the pool's row of the slot's place.
        /// </summary>
        void OpenRefineSlots(EightDiagramEquipInfo tablet)
        {
            Dictionary<string, string> brand = Tables.Row("eightdiagram_brand", tablet.brandModelId);
            string[] opens = brand == null ? new string[0] : brand["fortified_Activation_attributes"].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            int pool = RefinePool().Count;
            while (pool > 0 && tablet.reBuildProps.Count < opens.Length && int.Parse(opens[tablet.reBuildProps.Count]) <= tablet.strengthenLevel)
            {
                tablet.reBuildProps.Add(RefineProp(tablet.reBuildProps.Count % pool));
            }
        }

        /// <summary>
        /// A tablet strengthened to its brand's open_succinct_grade is refined for its rebuild_consume and, with n properties
        /// locked (their property ids, the first property of each id), its rebuild_consume_locking_n (taken, 121): each
        /// property not locked turns to the pool's next row (a stand-in's turn, not a draw). The locks asked come back.
        /// </summary>
        void OnRebuildEightDiagramEquip(CRebuildEightDiagramEquipMsg2494 msg)
        {
            EightDiagramEquipInfo tablet = FindTablet(msg.equipId);
            Dictionary<string, string> brand = tablet == null ? null : Tables.Row("eightdiagram_brand", tablet.brandModelId);
            if (brand == null || tablet.reBuildProps.Count == 0 || tablet.strengthenLevel < Tables.Int(brand, "open_succinct_grade"))
            {
                return;
            }
            var locked = new HashSet<EquipItemPropInfo>();
            foreach (int propId in msg.lockPropId)
            {
                EquipItemPropInfo prop = tablet.reBuildProps.Find(p => p.propId == propId && !locked.Contains(p));
                if (prop != null)
                {
                    locked.Add(prop);
                }
            }
            if (locked.Count >= tablet.reBuildProps.Count)
            {
                return;
            }
            List<int[]> costs = Tables.Costs(brand["rebuild_consume"]);
            if (locked.Count > 0)
            {
                string lockCost;
                costs.AddRange(Tables.Costs(brand.TryGetValue("rebuild_consume_locking_" + locked.Count, out lockCost) ? lockCost : ""));
            }
            if (!TakeItems(costs))
            {
                return;
            }
            int pool = RefinePool().Count;
            for (int i = 0; i < tablet.reBuildProps.Count; i++)
            {
                if (!locked.Contains(tablet.reBuildProps[i]))
                {
                    tablet.reBuildProps[i] = RefineProp((tablet.reBuildProps[i].randId + 1) % pool);
                }
            }
            var ret = new SRebuildEightDiagramEquipResultMsg2495();
            ret.equipId = tablet.equipId;
            ret.diagramEquip = tablet;
            ret.lockPropId.AddRange(msg.lockPropId);
            Send(2495, ret);
        }

        /// <summary>
        /// A tablet (in the bag or set) rises one strengthen level for the fortified_consume of its brand's next level
        /// (eightdiagram_strengthen id 43000000 + the brand's last three digits × 100 + the level, as the client reads it).
        /// </summary>
        void OnStrengthenEightDiagramEquip(CStrengthenEightDiagramEquipMsg2492 msg)
        {
            EightDiagramEquipInfo tablet = FindTablet(msg.equipId);
            Dictionary<string, string> level = tablet == null ? null
                : Tables.Row("eightdiagram_strengthen", 43000000 + tablet.brandModelId % 1000 * 100 + tablet.strengthenLevel + 1);
            if (level != null && TakeItems(Tables.Costs(level["fortified_consume"])))
            {
                tablet.strengthenLevel++;
                OpenRefineSlots(tablet);
                var ret = new SStrengthenEightDiagramEquipResultMsg2493();
                ret.equipId = tablet.equipId;
                ret.diagramEquip = tablet;
                Send(2493, ret);
            }
        }
    }
}
