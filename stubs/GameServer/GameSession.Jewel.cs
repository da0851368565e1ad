// Stand-in of the game's servers: setting jewels in the holes of the equipment slots (jewel_config: a row a slot, id
// 19020001 + the slot's index, with each hole's jewel type, 0 for any, and the role level that opens it; jewel: a row a
// jewel item, with its type), answered from the role's state: the holes of every slot (CAllPosInlayInfoMsg717 →
// SAllPosInlayInfoResultMsg710), a jewel set (CInlayJewelMsg711 → the bag's 121, SInlayJewelResult712) and taken out
// (CPutOffJewelMsg713 → the bag's 116, SPutOffJewelResultMsg714), and a set jewel raised in its hole (CUpJewwlMsg2693 → the
// bag's 121, the hole's new jewel as a set one's, 712).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The slot's holes (its jewel_config row), made empty on first use; null for a slot without holes.</summary>
        int[] HolesOf(int posId)
        {
            Dictionary<string, string> row = Tables.Row("jewel_config", posId);
            if (row == null)
            {
                return null;
            }
            int[] holes;
            if (!Role.Jewels.TryGetValue(posId, out holes))
            {
                holes = new int[Cell(row, "hole_type").Split(',').Length];
                Role.Jewels.Add(posId, holes);
            }
            return holes;
        }

        void OnAllPosInlayInfo(CAllPosInlayInfoMsg717 msg)
        {
            var ret = new SAllPosInlayInfoResultMsg710();
            foreach (Dictionary<string, string> row in Tables.Rows("jewel_config"))
            {
                var pos = new PosInlayInfo();
                pos.posId = Tables.Int(row, "id");
                int[] holes = HolesOf(pos.posId);
                for (int i = 0; i < holes.Length; i++)
                {
                    var hole = new PosInlayInfoInfo();
                    hole.holeId = i + 1;
                    hole.jewelId = holes[i];
                    pos.infos.Add(hole);
                }
                ret.infos.Add(pos);
            }
            Send(710, ret);
        }

        /// <summary>
        /// The jewel goes into the hole when the hole is open at the role's level and empty, the role holds the jewel and
        /// its type is the hole's (or the hole takes any): it leaves the bag; else result false.
        /// </summary>
        void OnInlayJewel(CInlayJewelMsg711 msg)
        {
            var ret = new SInlayJewelResult712();
            ret.holeId = msg.holeId;
            ret.itemId = msg.itemId;
            int[] holes = HolesOf(msg.posId);
            Dictionary<string, string> jewel = Tables.Row("jewel", msg.itemId);
            int index = msg.holeId - 1;
            if (holes != null && jewel != null && index >= 0 && index < holes.Length && holes[index] == 0 && Role.Count(msg.itemId) > 0)
            {
                Dictionary<string, string> row = Tables.Row("jewel_config", msg.posId);
                int type = int.Parse(Cell(row, "hole_type").Split(',')[index]);
                int level = int.Parse(Cell(row, "hole_openlv").Split(',')[index]);
                ret.result = Role.Info.level >= level && (type == 0 || type == Tables.Int(jewel, "type"));
            }
            if (ret.result)
            {
                TakeItem(msg.itemId, 1);
                holes[index] = msg.itemId;
            }
            Send(712, ret);
        }

        /// <summary>The hole's jewel goes back to the bag; a hole without one gives result false.</summary>
        void OnPutOffJewel(CPutOffJewelMsg713 msg)
        {
            var ret = new SPutOffJewelResultMsg714();
            ret.holeId = msg.holeId;
            int[] holes = HolesOf(msg.posId);
            int index = msg.holeId - 1;
            ret.result = holes != null && index >= 0 && index < holes.Length && holes[index] != 0;
            if (ret.result)
            {
                GiveItem(holes[index], 1);
                holes[index] = 0;
            }
            Send(714, ret);
        }

        /// <summary>
        /// A set jewel raised in its hole: the jewel row of the same type one level higher, whose items_id ("item:count") the
        /// hole's jewel and the bag's make up, takes the hole (the bag gives the rest: 121), answered as a jewel set there (712).
        /// Anything else changes nothing (the client asks only when every hole of the slots holds a jewel and the bag the rest).
        /// </summary>
        void OnRaiseSetJewel(CUpJewwlMsg2693 msg)
        {
            int[] holes = HolesOf(msg.posId);
            int index = msg.holeId - 1;
            Dictionary<string, string> jewel = holes != null && index >= 0 && index < holes.Length ? Tables.Row("jewel", holes[index]) : null;
            if (jewel == null)
            {
                return;
            }
            foreach (Dictionary<string, string> next in Tables.Rows("jewel"))
            {
                if (Tables.Int(next, "type") == Tables.Int(jewel, "type") && Tables.Int(next, "jewel_level") == Tables.Int(jewel, "jewel_level") + 1)
                {
                    int[] cost = Tables.Costs(next["items_id"])[0];
                    if (cost[0] != holes[index] || Role.Count(cost[0]) < cost[1] - 1)
                    {
                        return;
                    }
                    TakeItem(cost[0], cost[1] - 1);
                    holes[index] = Tables.Int(next, "id");
                    Send(712, new SInlayJewelResult712 { result = true, holeId = msg.holeId, itemId = holes[index] });
                    return;
                }
            }
        }
    }
}
