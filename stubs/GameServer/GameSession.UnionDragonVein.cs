// Stand-in of the game's servers: the union territories' dragon vein war. It is open on a server when dragonwar_config's
// activity is an activity of activebase; here it is not, so a member asking for the war's map gets each server's state
// (this one, closed) and the client's server status window.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnDragonVeinInfo(CRequestDragonAllInfoMsg1294 msg)
        {
            var ret = new SResponseDragonAllInfoMsg1295();
            int activity = Tables.Int(Tables.Row("dragonwar_config", 65000001), "activity_id");
            ret.isOpen = Tables.Row("activebase", activity) != null ? 1 : 0;
            var server = new ServerDragonOpenInfo();
            server.isOpen = ret.isOpen;
            server.serverId = StandInServer.ServerId;
            server.serverName = StandInServer.ServerName;
            ret.serverOpenInfo.Add(server);
            Send(1295, ret);
        }
    }
}
