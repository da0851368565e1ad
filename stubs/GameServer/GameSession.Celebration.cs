// Stand-in of the game's servers: the firework celebration. The server's celebration is open for the day (it ends at the
// next midnight, server time) with its gift page only: a day's gift (the constant below), taken once a day.
// It is sent on entering (which shows its function row, locked until then) and when the window asks.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const string CelebrationGift = "30100001:2,30100002:1";

        void EnteredCelebration()
        {
            OnRequestCeleInfo(null);
        }

        void OnRequestCeleInfo(CRequestCeleInfoMsg10005 msg)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var ret = new SCeleInfoResultMsg10006();
            ret.cele1 = CelebrationGiftInfo();
            // Its end (ms), as the window reads it.
            ret.suplusTime = (now / 86400000 + 1) * 86400000;
            Send(10006, ret);
        }

        /// <summary>1: the day's gift to take, 2: taken today.</summary>
        Cele1Info CelebrationGiftInfo()
        {
            return new Cele1Info { kv = CelebrationGift, state = Role.CelebrationGiftOn == Today() ? 2 : 1 };
        }

        /// <summary>The day's gift, not taken today, goes to the bag; the gift page's state again.</summary>
        void OnGetCele1Award(CGetCele1AwardMsg10007 msg)
        {
            if (Role.CelebrationGiftOn != Today())
            {
                Role.CelebrationGiftOn = Today();
                GiveItems(CelebrationGift);
            }
            Send(10008, new SUpdateCele1Msg10008 { cele1 = CelebrationGiftInfo() });
        }
    }
}
