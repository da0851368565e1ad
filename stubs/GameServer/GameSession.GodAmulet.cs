// Stand-in of the game's servers: the god amulet (the welfare window's box), which the welfare window asks for with each
// welfare state. Its tasks have no table rows here, so the role has none and its progress stays 0, short of the box.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnGodAmulet(CGetGodAmuletAllInfoMsg20019 msg)
        {
            Send(20020, new SGodAmuletInfoMsg20020());
        }
    }
}
