// Stand-in of the game's servers: the union orders' window. Orders are given by the order NPC of the union territory,
// which is not rebuilt, so no member has an order: a member may ask for one now (no wait, 997), and the list of the
// members' orders that ask for help (1014) holds none.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnUnionOrderState(CReqAdventureSupportrInfo996 msg)
        {
            if (Role.Union != null)
            {
                Send(997, new SAdventureSupportRedirectUiInfo997());
            }
        }

        void OnUnionOrderHelpList(CReqAdvenTureSupportForHelpList1013 msg)
        {
            // resultCode 1 lists them; 2 (not in a union) gives the client's notice.
            var ret = new SReqAdvenTureSupportForHelpList1014();
            ret.resultCode = Role.Union != null ? 1 : 2;
            Send(1014, ret);
        }
    }
}
