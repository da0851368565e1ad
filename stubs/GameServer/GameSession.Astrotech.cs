// Stand-in of the game's servers: the stars (astrotech): their level and doors, sent on entering (1676), and a rise to the
// next level of twometers (its peak level needed, its item_cost taken, the doors of its open_door opened; 0 opens none);
// the rebirth of the level's properties (1674 -> 1675); the doors fed (1672 -> 121, 1673) with the bag's items of type 46
// (E_AstrotechSwallow), each paying its para3 ("itemId:count") in odddoorconfig's cost_type stones, whose count is the
// experience the first open door below its last level (eightdoor's exp_levelup) takes.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredAstrotech()
        {
            var ret = new STwometersAndDoorInfoMsg1676();
            ret.tInfo = new TwometersInfo();
            ret.tInfo.tLevel = Role.AstrotechLevel;
            ret.doors.AddRange(AstrotechDoors());
            Send(1676, ret);
        }

        List<message.DoorInfo> AstrotechDoors()
        {
            var doors = new List<message.DoorInfo>();
            foreach (KeyValuePair<int, int> door in Role.AstrotechDoors)
            {
                var info = new message.DoorInfo();
                info.dType = door.Key;
                info.dLevel = door.Value;
                int exp;
                Role.AstrotechDoorExps.TryGetValue(door.Key, out exp);
                info.dExp = exp;
                doors.Add(info);
            }
            return doors;
        }

        /// <summary>
        /// The stars rise one level when the asked level is the next row of twometers (ids from 96000000 by level), the
        /// role's peak level reaches its level_need (less 1000000) and the bag holds its item_cost; the doors of its
        /// open_door open at level 0. Else refused.
        /// </summary>
        void OnAdvanceTwometers(CAdvanceTwometersMsg1670 msg)
        {
            var ret = new SAdvanceTwometersMsg1671();
            Dictionary<string, string> row = Tables.Row("twometers", 96000000 + msg.upToLevel);
            if (msg.upToLevel == Role.AstrotechLevel + 1 && row != null && Tables.Int(row, "level_need") - 1000000 <= Role.Info.peakLevel
                && TakeItems(Tables.Costs(row["item_cost"])))
            {
                Role.AstrotechLevel = msg.upToLevel;
                foreach (string door in row["open_door"].Split(',', System.StringSplitOptions.RemoveEmptyEntries))
                {
                    if (int.Parse(door) > 0)
                    {
                        Role.AstrotechDoors.TryAdd(int.Parse(door), 0);
                    }
                }
                ret.result = true;
            }
            ret.upToLevel = Role.AstrotechLevel;
            ret.tInfo = new TwometersInfo();
            ret.tInfo.tLevel = Role.AstrotechLevel;
            ret.doors.AddRange(AstrotechDoors());
            Send(1671, ret);
        }

        /// <summary>
        /// The doors fed: the items asked for, each of type 46 and held, with their para3 costs in the stones that the role
        /// holds, leave the bag, and the stones paid are the first open door's (by type, below its last level) experience,
        /// which raises its level at each eightdoor exp_levelup it fills (1673 with the doors). Else refused (result false).
        /// </summary>
        void OnSwallowJewels(CSwallowJewelsMsg1672 msg)
        {
            var ret = new SSwallowJewelsMsg1673();
            var costs = new List<int[]>();
            int paid = 0;
            foreach (IntIntKeyVal item in msg.items)
            {
                Dictionary<string, string> row = Tables.Row("itembase", item.key);
                if (row == null || Tables.Int(row, "type") != 46 || item.value <= 0)
                {
                    costs = null;
                    break;
                }
                costs.Add(new[] { item.key, item.value });
                int[] cost = Tables.Costs(row["para3"])[0];
                paid += cost[1] * item.value;
            }
            int stone = Tables.Int(Tables.Rows("odddoorconfig")[0], "cost_type");
            int door = 0;
            foreach (int type in new SortedSet<int>(Role.AstrotechDoors.Keys))
            {
                if (door == 0 && Role.AstrotechDoors[type] < ExpLevelUps(type).Length)
                {
                    door = type;
                }
            }
            if (costs != null && costs.Count > 0 && door > 0 && Role.Count(stone) >= paid && TakeItems(costs))
            {
                TakeItem(stone, paid);
                int[] levelUps = ExpLevelUps(door);
                int exp;
                Role.AstrotechDoorExps.TryGetValue(door, out exp);
                for (exp += paid; Role.AstrotechDoors[door] < levelUps.Length && exp >= levelUps[Role.AstrotechDoors[door]]; Role.AstrotechDoors[door]++)
                {
                    exp -= levelUps[Role.AstrotechDoors[door]];
                }
                Role.AstrotechDoorExps[door] = exp;
                ret.items.AddRange(msg.items);
                ret.result = true;
            }
            ret.doors.AddRange(AstrotechDoors());
            Send(1673, ret);
        }

        /// <summary>The experience each level of the door (eightdoor 97000000 + type) needs to rise.</summary>
        static int[] ExpLevelUps(int type)
        {
            Dictionary<string, string> row = Tables.Row("eightdoor", 97000000 + type);
            return row == null ? new int[0] : System.Array.ConvertAll(row["exp_levelup"].Split(','), int.Parse);
        }

        /// <summary>
        /// The stars' rebirth rolls their row's yin_prop_num and yang_prop_num properties for its resert_cost, the locked
        /// ones kept; the rows of twometers give none (and no cost), so the rebirth holds none.
        /// </summary>
        void OnSamsaraTwometers(CSamsaraTwometersMsg1674 msg)
        {
            Dictionary<string, string> row = Tables.Row("twometers", 96000000 + Role.AstrotechLevel);
            var ret = new SSamsaraTwometersMsg1675 { result = row != null && TakeItems(Tables.Costs(row["resert_cost"])) };
            ret.lockYinProList.AddRange(msg.lockYinProList);
            ret.lockYangProList.AddRange(msg.lockYangProList);
            Send(1675, ret);
        }
    }
}
