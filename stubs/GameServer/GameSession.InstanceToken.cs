// Stand-in of the game's servers: the dungeon list's region tokens (item 50000033). A take (CGetInstanceTokenMsg1335)
// gives gameconfig's diyuling_grant of them and starts its diyuling_cooltime (seconds), told back with the time left
// (SInstanceTokenInfoMsg1334, which also answers the state asked for on entering the world, CGetInstanceTokenStateMsg1333);
// while that runs a take gives none.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int RegionToken = 50000033;

        void OnGetInstanceToken(CGetInstanceTokenMsg1335 msg)
        {
            if (Role == null)
            {
                return;
            }
            Dictionary<string, string> config = Tables.Rows("gameconfig")[0];
            if (Role.InstanceTokenAt <= DateTime.UtcNow)
            {
                GiveItem(RegionToken, Tables.Int(config, "diyuling_grant"));
                Role.InstanceTokenAt = DateTime.UtcNow.AddSeconds(Tables.Int(config, "diyuling_cooltime"));
            }
            SendInstanceTokenState();
        }

        /// <summary>Whether the role may take tokens now, else the time left until it may (the list's countdown).</summary>
        void SendInstanceTokenState()
        {
            var ret = new SInstanceTokenInfoMsg1334();
            ret.canGet = Role.InstanceTokenAt <= DateTime.UtcNow;
            ret.surplusTime = ret.canGet ? 0 : (int)(Role.InstanceTokenAt - DateTime.UtcNow).TotalMilliseconds;
            Send(1334, ret);
        }

        void OnInstanceTokenState(CGetInstanceTokenStateMsg1333 msg)
        {
            if (Role != null)
            {
                SendInstanceTokenState();
            }
        }
    }
}
