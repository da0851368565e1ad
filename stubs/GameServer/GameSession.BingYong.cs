// Stand-in of the game's servers: the mercenaries (by_basics, their levels by_strengthen). Each by_basics row is sent on
// entering the world (SResponseBingYongInfoMsg2502; the client never asks) at the role's level of it, a new role's its
// Initial_level (the stand-in's rule, so that a new role can raise it); a level-up (CBingYongUpLevelMsg2505) takes the
// items of its level's by_lvlup_consume and gives it the level's down_id (SBingYongUpLevelResultMsg2506); else refused.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's level of the mercenary (a by_strengthen id).</summary>
        int BingYongLevel(Dictionary<string, string> row)
        {
            int level;
            return Role.BingYongLevels.TryGetValue(Tables.Int(row, "id"), out level) ? level : Tables.Int(row, "Initial_level");
        }

        void EnteredBingYong()
        {
            var ret = new SResponseBingYongInfoMsg2502();
            foreach (Dictionary<string, string> row in Tables.Rows("by_basics"))
            {
                ret.allBingYong.Add(new BingYongInfo { id = Tables.Int(row, "id"), levelId = BingYongLevel(row) });
            }
            Send(2502, ret);
        }

        void OnBingYongUpLevel(CBingYongUpLevelMsg2505 msg)
        {
            Dictionary<string, string> row = Tables.Row("by_basics", msg.id);
            Dictionary<string, string> level = row != null ? Tables.Row("by_strengthen", BingYongLevel(row)) : null;
            var ret = new SBingYongUpLevelResultMsg2506 { id = msg.id };
            ret.result = level != null && Tables.Int(level, "down_id") != 0 && TakeItems(Tables.Costs(level["by_lvlup_consume"]));
            if (ret.result)
            {
                Role.BingYongLevels[msg.id] = Tables.Int(level, "down_id");
            }
            Send(2506, ret);
        }
    }
}
