// Stand-in of the game's servers: the god amulet (the welfare window's box tab, function 79000232), which the welfare
// window asks for with each welfare state (CGetGodAmuletAllInfoMsg20019 -> SGodAmuletInfoMsg20020): the tasks of
// dailyboxconfig, each with its state (CGodAmuletTaskInfo.E_TaskState) and its count, and the amulets lit, one a done
// task. A task of Mission_type 1 is done when the role joined its para1 activities today (its count the joins, up to
// para1). At six amulets the box opens (CGetRewardBoxMsg20021 -> SRewardBoxResult20022): its item, the operator's, goes
// to the bag once a day, and the amulets go out for the rest of the day; else the box is refused.
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The item the operator puts in the amulet's box: a Healing Potion.</summary>
        const int GodAmuletBoxItem = 30100001;
        /// <summary>The amulets that open the box (UiGodAmuletPanel's six).</summary>
        const int GodAmuletsForBox = 6;

        void OnGodAmulet(CGetGodAmuletAllInfoMsg20019 msg)
        {
            var ret = new SGodAmuletInfoMsg20020 { boxItemId = GodAmuletBoxItem, progressNum = GodAmuletsLit() };
            int joins = Role.ActivityCounts.Values.Sum();
            foreach (Dictionary<string, string> row in Tables.Rows("dailyboxconfig"))
            {
                int need = Tables.Int(row, "para1");
                int state = Tables.Int(row, "Mission_type") == 1 && joins >= need ? 1 : 0;
                ret.taskList.Add(new GodAmuletTaskInfo { taskId = Tables.Int(row, "id"), state = state, oncePoint = System.Math.Min(joins, need) });
            }
            Send(20020, ret);
        }

        /// <summary>The amulets lit: the done tasks, none once the day's box is taken.</summary>
        int GodAmuletsLit()
        {
            int joins = Role.ActivityCounts.Values.Sum();
            return Role.GodAmuletBoxOn == Today() ? 0 : Tables.Rows("dailyboxconfig").Count(row => Tables.Int(row, "Mission_type") == 1 && joins >= Tables.Int(row, "para1"));
        }

        void OnGodAmuletBox(CGetRewardBoxMsg20021 msg)
        {
            var ret = new SRewardBoxResult20022 { result = GodAmuletsLit() >= GodAmuletsForBox };
            if (ret.result)
            {
                Role.GodAmuletBoxOn = Today();
                GiveItem(GodAmuletBoxItem, 1);
            }
            ret.progressNum = GodAmuletsLit();
            Send(20022, ret);
        }
    }
}
