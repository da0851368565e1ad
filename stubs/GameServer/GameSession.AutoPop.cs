// Stand-in of the game's servers: the windows that pop up by themselves after entering the world. The client holds them
// back until the server names the login's pops (1296 -> 1297): the rows of login_popup, which this project has none of,
// so the list is empty and the windows held back (the peak window's, 1487) open.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnRequestPopUi(CRequestPopUIMsg1296 msg)
        {
            Send(1297, new SResponsePopUIMsg1297());
        }
    }
}
