// Stand-in of the game's servers: the draw-card rounds. A round is the day (its id the day's number, server time) and is
// in its buying state until midnight; a role puts its draw cards (item 50002000) into the round's pool, at most
// YlylcdMaxCards a round, each adding gameconfig's drawcard_use_money to the pool. No round is settled here: no winner is
// drawn, so the rewards' lists stay empty.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int YlylcdCard = 50002000;
        const int YlylcdMaxCards = 10;

        void OnGetLuckCarAllInfo(CGetLuckCarAllInfoMsg10028 msg)
        {
            long day = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400;
            if (Role.YlylcdRound != day)
            {
                Role.YlylcdRound = day;
                Role.YlylcdCardsUsed = 0;
            }
            int money = Tables.Int(Tables.Rows("gameconfig")[0], "drawcard_use_money");
            var ret = new SAllLuckCarInfoToCMsg10029 { toFace = true, useCardNum = Role.YlylcdCardsUsed, useCardMaxNum = YlylcdMaxCards };
            ret.info = new AllLuckCarInfoToCInfo { id = day, state = 0, nextStateTime = (day + 1) * 86400 * 1000, jackpotAddNum = money, totalReward = Role.YlylcdCardsUsed * money };
            Send(10029, ret);
        }

        /// <summary>The cards go into the round's pool while the role holds them and the round takes them.</summary>
        void OnUseLuckCarCard(CUseLuckCarCardMsg10030 msg)
        {
            bool taken = msg.itemId == YlylcdCard && msg.useNum > 0 && Role.YlylcdCardsUsed + msg.useNum <= YlylcdMaxCards
                && TakeItems(new System.Collections.Generic.List<int[]> { new[] { YlylcdCard, msg.useNum } });
            if (taken)
            {
                Role.YlylcdCardsUsed += msg.useNum;
            }
            Send(10031, new SUseLCardResultMsg10031 { result = taken, usedNum = Role.YlylcdCardsUsed });
        }
    }
}
