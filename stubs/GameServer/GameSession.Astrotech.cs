// Stand-in of the game's servers: the stars (astrotech): their level and doors, sent on entering (1676), and a rise to the
// next level of twometers (its peak level needed, its item_cost taken, the doors of its open_door opened; 0 opens none);
// the rebirth of the level's properties (1674 -> 1675).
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
