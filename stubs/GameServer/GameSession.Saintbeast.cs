// Stand-in of the game's servers: the saint beasts: each row of saintbeast at the role's level and its skill's use (2567 ->
// 2572), a rise to the next level for its upgrade_consume ("level;item:count,…|…") of that level (2568 -> 121, 2569), and
// its skill used or stopped (2570 -> 2571), one beast's at a time.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>E_SaintbeastSkillUseState's NotUsed and InUseing.</summary>
        const int SaintbeastSkillNotUsed = 0;
        const int SaintbeastSkillInUse = 1;

        void OnRequestSaintbeastBaseInfo(CRequestSaintbeastBaseInfoMsg2567 msg)
        {
            var ret = new SReponseSaintbeastBaseInfoMsg2572();
            foreach (Dictionary<string, string> row in Tables.Rows("saintbeast"))
            {
                var info = new SaintbeastInfo();
                info.SaintbeastId = Tables.Int(row, "id");
                Role.SaintbeastLevels.TryGetValue(info.SaintbeastId, out int level);
                info.SaintbeastLevel = level;
                info.skillUseState = Role.SaintbeastInUse == info.SaintbeastId ? SaintbeastSkillInUse : SaintbeastSkillNotUsed;
                ret.baseInfo.Add(info);
            }
            Send(2572, ret);
        }

        /// <summary>The saint beast rises one level for the items its next level costs; else 0 (refused).</summary>
        void OnUpLevelSaintbeast(CUpLevelSaintbeastMsg2568 msg)
        {
            var ret = new SUpLevelSaintbeastResultMsg2569();
            Dictionary<string, string> row = Tables.Row("saintbeast", msg.SaintbeastId);
            Role.SaintbeastLevels.TryGetValue(msg.SaintbeastId, out int level);
            string cost = null;
            foreach (string step in row == null ? new string[0] : row["upgrade_consume"].Split('|'))
            {
                string[] parts = step.Split(';');
                if (int.Parse(parts[0]) == level + 1)
                {
                    cost = parts[1];
                }
            }
            if (cost != null && TakeItems(Tables.Costs(cost)))
            {
                Role.SaintbeastLevels[msg.SaintbeastId] = level + 1;
                ret.SaintbeastId = msg.SaintbeastId;
            }
            Send(2569, ret);
        }

        /// <summary>A beast of the table's skill used (the other's stopped) or stopped; else 0 (refused).</summary>
        void OnSetSaintbeastSkillState(CSetSaintbeastSkillStateMsg2570 msg)
        {
            var ret = new SSetSaintbeastSkillStateResultMsg2571 { state = msg.state };
            if (Tables.Row("saintbeast", msg.SaintbeastId) != null && (msg.state == SaintbeastSkillInUse || msg.state == SaintbeastSkillNotUsed))
            {
                Role.SaintbeastInUse = msg.state == SaintbeastSkillInUse ? msg.SaintbeastId : Role.SaintbeastInUse == msg.SaintbeastId ? 0 : Role.SaintbeastInUse;
                ret.SaintbeastId = msg.SaintbeastId;
            }
            Send(2571, ret);
        }
    }
}
