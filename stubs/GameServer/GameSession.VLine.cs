// Stand-in of the game's servers: a world's lines (the panorama map's line list). A world of world_type 1 (the open world)
// has VLines lines, each its own copy of the world: a role sees only the roles of its line (OthersInMap). The list tells
// each line's state by the roles on it (E_VLineStates: free, busy from LineBusy roles, full at LineFull); a switch to
// another line that is not full takes the role there: it leaves its line's others (1354: the client clears the world's
// sprites, 26 to them) and appears to the new line's (25 both ways), which the line's number and state tell (1318, as on
// entering the world or another map of an open world: ShowInMap).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The lines of an open world, and the roles on a line from which it is busy, and full.</summary>
        const int VLines = 2;
        const int LineBusy = 50;
        const int LineFull = 100;

        /// <summary>The role's world's lines, in order (the first is line 1), each with its state.</summary>
        void OnVLineInfo(CGetVLineInfoMsg1316 msg)
        {
            var ret = new SVLineInfoMsg1317();
            ret.worldId = Role.MapId;
            ret.currVLine = Role.VLine;
            for (int line = 1; line <= VLines; line++)
            {
                ret.states.Add(LineState(line));
            }
            Send(1317, ret);
        }

        /// <summary>A switch to another line of the role's open world that is not full; else nothing changes.</summary>
        void OnSwitchVLine(CSwitchVLineMsg1319 msg)
        {
            if (msg.lineIndex < 1 || msg.lineIndex > VLines || msg.lineIndex == Role.VLine || LineState(msg.lineIndex) == 3
                || Tables.Int(Tables.Row("world", Role.MapId), "world_type") != 1)
            {
                return;
            }
            Send(1354, new SStartSwitchVLineMsg1354());
            LeaveMap();
            Role.VLine = msg.lineIndex;
            ShowInMap(false);
        }

        /// <summary>A line's state (E_VLineStates: free 1, busy 2, full 3) by the roles in the role's map on it.</summary>
        int LineState(int line)
        {
            int roles = m_server.Online().FindAll(r => r.InMap && r.MapId == Role.MapId && r.VLine == line).Count;
            return roles >= LineFull ? 3 : roles >= LineBusy ? 2 : 1;
        }
    }
}
