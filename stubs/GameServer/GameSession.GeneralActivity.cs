// Stand-in of the game's servers: the general activity, a window of buttons that lead to other functions. The activity
// is the first row of the client's general_activity table, open for the day: it is sent on entering (20111), which shows
// its function row (the functions of its buttons move from the menu into it).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredGeneralActivity()
        {
            List<Dictionary<string, string>> activities = Tables.Rows("general_activity");
            if (activities.Count > 0)
            {
                Send(20111, new SGeneralActivityInfoMsg20111 { activityId = Tables.Int(activities[0], "id") });
            }
        }
    }
}
