// Stand-in of the game's servers: the race (parkour) activity. The activity is the first row of the client's activity_run
// table; a role's races left today are its row's daily limit (limit_type "4:n"), as no race has been run here; the ranking
// holds no role that finished a race (ranking -1 for the role itself). It is sent on entering too, which shows the
// activity's function row.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredParkour()
        {
            OnParkourInfo(null);
        }

        void OnParkourInfo(CParkourInfoMsg20105 msg)
        {
            var ret = new SParkourInfoMsg20106();
            List<Dictionary<string, string>> activities = Tables.Rows("activity_run");
            if (activities.Count > 0)
            {
                ret.activityId = Tables.Int(activities[0], "id");
                string[] limit = activities[0]["limit_type"].Split(':');
                ret.remainTimes = limit.Length > 1 ? int.Parse(limit[1]) : 0;
            }
            ret.ownRankInfo = new ParkourRankInfo { ranking = -1 };
            Send(20106, ret);
        }
    }
}
