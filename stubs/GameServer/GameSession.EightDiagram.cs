// Stand-in of the game's servers: the eight diagrams: each board of eightdiagram with its eight places and the tablets set
// there (2490 -> 2491); a tablet from the bag set in a place whose brand (eight_diagram_brand, eightdiagram_brand) takes
// its item, or taken off (2488 -> 2487/2486, 2489); a tablet strengthened for its next level's fortified_consume
// (eightdiagram_strengthen, 2492 -> 121, 2493).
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

        /// <summary>
        /// A tablet (in the bag or set) rises one strengthen level for the fortified_consume of its brand's next level
        /// (eightdiagram_strengthen id 43000000 + the brand's last three digits × 100 + the level, as the client reads it).
        /// </summary>
        void OnStrengthenEightDiagramEquip(CStrengthenEightDiagramEquipMsg2492 msg)
        {
            EightDiagramEquipInfo tablet = Role.DiagramTablets.Find(t => t.equipId == msg.equipId);
            foreach (Dictionary<int, EightDiagramEquipInfo> set in Role.DiagramBoards.Values)
            {
                foreach (EightDiagramEquipInfo there in set.Values)
                {
                    tablet = there.equipId == msg.equipId ? there : tablet;
                }
            }
            Dictionary<string, string> level = tablet == null ? null
                : Tables.Row("eightdiagram_strengthen", 43000000 + tablet.brandModelId % 1000 * 100 + tablet.strengthenLevel + 1);
            if (level != null && TakeItems(Tables.Costs(level["fortified_consume"])))
            {
                tablet.strengthenLevel++;
                var ret = new SStrengthenEightDiagramEquipResultMsg2493();
                ret.equipId = tablet.equipId;
                ret.diagramEquip = tablet;
                Send(2493, ret);
            }
        }
    }
}
