// Stand-in of the game's servers: the role's PK mode (peace 0, slaughter 1, server battle 2, sparring 3), chosen in the
// main window's PK pop-up; kept for the role, and seen by the others in its map (and those who meet it later, 25).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The mode asked, one of the four: to the role and the others in its map (521).</summary>
        void OnSwitchPkState(CSwitchPKStateMsg520 msg)
        {
            if (msg.state < 0 || msg.state > 3)
            {
                return;
            }
            Role.PkState = msg.state;
            var ret = new BUpdatePKStateMsg521 { spriteId = Role.Info.roleId, state = msg.state };
            SendToOthers(521, ret);
            Send(521, ret);
        }
    }
}
