// Stand-in of the game's servers: the god amulet (the welfare window's box tab, function 79000232), which the welfare
// window asks for with each welfare state (CGetGodAmuletAllInfoMsg20019 -> SGodAmuletInfoMsg20020): the tasks of
// dailyboxconfig, each with its state (CGodAmuletTaskInfo.E_TaskState) and the amulets the role's done tasks lit. The
// client reads no task's kind (Mission_type), so the server can't tell a task done: each stays Unachieve, no amulet is
// lit and the box (opened at six, CGetRewardBoxMsg20021) stays shut. The box's item is the operator's, below.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The item the operator puts in the amulet's box: a Healing Potion.</summary>
        const int GodAmuletBoxItem = 30100001;

        void OnGodAmulet(CGetGodAmuletAllInfoMsg20019 msg)
        {
            var ret = new SGodAmuletInfoMsg20020 { boxItemId = GodAmuletBoxItem };
            foreach (Dictionary<string, string> row in Tables.Rows("dailyboxconfig"))
            {
                ret.taskList.Add(new GodAmuletTaskInfo { taskId = Tables.Int(row, "id"), state = 0, oncePoint = 0 });
            }
            Send(20020, ret);
        }
    }
}
