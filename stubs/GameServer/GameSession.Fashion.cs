// Stand-in of the game's servers: the role's fashion: the fashions and weapon looks the fashion window shows.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The fashions (fashionbase) and weapon looks (weaponbase) the window shows.</summary>
        void OnCanSeeFashions(CGetCanSeeFashionIdsMsg1394 msg)
        {
            var ret = new SCanSeeFashionIdsMsg1395();
            foreach (Dictionary<string, string> row in Tables.Rows("fashionbase"))
            {
                ret.fashionIds.Add(Tables.Int(row, "id"));
            }
            foreach (Dictionary<string, string> row in Tables.Rows("weaponbase"))
            {
                ret.weaponIds.Add(Tables.Int(row, "id"));
            }
            Send(1395, ret);
        }
    }
}
