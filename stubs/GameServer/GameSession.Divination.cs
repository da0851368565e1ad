// Stand-in of the game's servers: the map's divination (312 -> 313): a reading of the divination table, drawn by its
// weight, which lasts its time (seconds) from the ask, in the world the role asked in; an ask while it lasts is told the
// same reading and the time left.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnClickDivination(CClickDivinationMsg312 msg)
        {
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (Role.DivinationEnd <= now)
            {
                List<Dictionary<string, string>> rows = Tables.Rows("divination");
                int draw = m_random.Next(rows.Sum(row => Tables.Int(row, "weight")));
                foreach (Dictionary<string, string> row in rows)
                {
                    draw -= Tables.Int(row, "weight");
                    if (draw < 0)
                    {
                        Role.Divination = Tables.Int(row, "data_id");
                        Role.DivinationStart = now;
                        Role.DivinationEnd = now + Tables.Int(row, "time");
                        Role.DivinationWorld = Role.MapId;
                        break;
                    }
                }
            }
            var ret = new SDivinationResultMsg313();
            ret.divinationId = Role.Divination;
            ret.currTime = Role.DivinationStart;
            ret.worldId = Role.DivinationWorld;
            ret.lastTime = Math.Max(0, Role.DivinationEnd - now);
            Send(313, ret);
        }
    }
}
