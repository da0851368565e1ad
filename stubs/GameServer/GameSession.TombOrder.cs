// Stand-in of the game's servers: the tomb orders (the normal and the super one), which the welfare window asks for with
// each welfare state. The server runs no tomb-order season: no levels, tasks or shop, nothing to take this week or today.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnTombOrder(CTombOrderInfoMsg20059 msg)
        {
            Send(20060, new STombOrderDataMsg20060 { type = msg.type, weekRewardStatus = 1 });
        }
    }
}
