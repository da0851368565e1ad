// Stand-in of the game's servers: setting jewels in the holes of the equipment slots (jewel_config: a row a slot, id
// 19020001 + the slot's index, with each hole's jewel type, 0 for any, and the role level that opens it; jewel: a row a
// jewel item, with its type), answered from the role's state: the holes of every slot (CAllPosInlayInfoMsg717 →
// SAllPosInlayInfoResultMsg710), a jewel set (CInlayJewelMsg711 → the bag's 121, SInlayJewelResult712) and taken out
// (CPutOffJewelMsg713 → the bag's 116, SPutOffJewelResultMsg714), and a set jewel raised in its hole (CUpJewwlMsg2693 → the
// bag's 121, the hole's new jewel as a set one's, 712). A slot whose holes all hold jewels (of gameconfig's
// level_gey_limit and up) fuses a dragon devour (CDragonDevourButton2015 → SDragonDevourButton2016: dragon_up's first
// row), which devours the bag's jewels (CDevourGem2017 → 121, SDevourGem2018): each jewel's d_exp times its count, a level
// at each levelup_exp, to the row's continue_id (0: the last).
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
                ret.infos.Add(PosInlay(Tables.Int(row, "id")));
            }
            Send(710, ret);
        }

        /// <summary>The slot's holes with their jewels and its dragon devour's level (dragon_up id, 0 none) and experience.</summary>
        PosInlayInfo PosInlay(int posId)
        {
            var pos = new PosInlayInfo();
            pos.posId = posId;
            int[] holes = HolesOf(pos.posId);
            for (int i = 0; i < holes.Length; i++)
            {
                var hole = new PosInlayInfoInfo();
                hole.holeId = i + 1;
                hole.jewelId = holes[i];
                pos.infos.Add(hole);
            }
            int[] dragon;
            if (Role.JewelDragons.TryGetValue(posId, out dragon))
            {
                pos.level = dragon[0];
                pos.exp = dragon[1];
            }
            return pos;
        }

        /// <summary>A slot without a dragon devour whose holes all hold jewels of level_gey_limit and up fuses one (2016 with the slot); else result false.</summary>
        void OnDragonDevourButton(CDragonDevourButton2015 msg)
        {
            int[] holes = HolesOf(msg.posId);
            int least = Tables.Int(Tables.Rows("gameconfig")[0], "level_gey_limit");
            var ret = new SDragonDevourButton2016();
            ret.result = holes != null && !Role.JewelDragons.ContainsKey(msg.posId)
                && System.Array.TrueForAll(holes, jewel => jewel != 0 && Tables.Int(Tables.Row("jewel", jewel), "jewel_level") >= least);
            if (ret.result)
            {
                Role.JewelDragons[msg.posId] = new[] { Tables.Int(Tables.Rows("dragon_up")[0], "id"), 0 };
                ret.posInlayInfo = PosInlay(msg.posId);
            }
            Send(2016, ret);
        }

        /// <summary>
        /// The slot's dragon devour below its last level devours the jewels asked for, held by the role (they leave the bag):
        /// their d_exp times their count is its experience, a level at each levelup_exp (2018); else result false.
        /// </summary>
        void OnDevourGem(CDevourGem2017 msg)
        {
            var ret = new SDevourGem2018 { posId = msg.posId };
            int[] dragon;
            List<int[]> jewels = msg.items.ConvertAll(item => new[] { item.key, item.value });
            if (Role.JewelDragons.TryGetValue(msg.posId, out dragon) && Tables.Int(Tables.Row("dragon_up", dragon[0]), "continue_id") > 0
                && jewels.Count > 0 && jewels.TrueForAll(j => j[1] > 0 && Tables.Row("jewel", j[0]) != null) && TakeItems(jewels))
            {
                jewels.ForEach(j => dragon[1] += Tables.Int(Tables.Row("jewel", j[0]), "d_exp") * j[1]);
                for (Dictionary<string, string> row = Tables.Row("dragon_up", dragon[0]); Tables.Int(row, "continue_id") > 0 && dragon[1] >= Tables.Int(row, "levelup_exp"); row = Tables.Row("dragon_up", dragon[0]))
                {
                    dragon[1] -= Tables.Int(row, "levelup_exp");
                    dragon[0] = Tables.Int(row, "continue_id");
                }
                ret.result = true;
            }
            if (dragon != null)
            {
                ret.level = dragon[0];
                ret.exp = dragon[1];
            }
            Send(2018, ret);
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
