// Stand-in of the game's servers: the draw-card rounds (LuckCar, the server's). A role puts its draw cards (item
// 50002000) into the round's pool while it buys, at most YlylcdMaxCards a round; once the round is settled its winner
// takes the pool in silver (10032 -> 10033).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int YlylcdCard = 50002000;
        const int YlylcdMaxCards = 10;
        const int YlylcdPrizeIndex = 1;

        void OnGetLuckCarAllInfo(CGetLuckCarAllInfoMsg10028 msg)
        {
            SendLuckCar();
        }

        /// <summary>The round as the role sees it: its state, pool and prize, the round before's prize, the role's cards and win.
        /// An answer to the window's ask, not a push (toFace false): the window opens on it, or an open one refreshes by it.</summary>
        void SendLuckCar()
        {
            LuckCar car = m_server.LuckCar;
            int money = Tables.Int(Tables.Rows("gameconfig")[0], "drawcard_use_money");
            car.Update(money);
            var ret = new SAllLuckCarInfoToCMsg10029 { toFace = false, useCardNum = car.Cards(Role.Info.roleId), useCardMaxNum = YlylcdMaxCards };
            ret.info = new AllLuckCarInfoToCInfo { id = car.Round, state = car.Settled ? 1 : 0, nextStateTime = car.StateEnd, jackpotAddNum = money, totalReward = car.Pool(money) };
            var prize = new LuckCarRewardMsgInfo { index = YlylcdPrizeIndex, num = 1, reward = car.Pool(money) };
            if (car.Winner != 0)
            {
                var winner = new RewarderMsgInfo { roleId = car.Winner, roleName = car.NameOf(car.Winner), serverId = StandInServer.ServerId, serverName = StandInServer.ServerName, isGet = car.Taken, index = YlylcdPrizeIndex };
                prize.infos.Add(winner);
                ret.ownerRewardInfo = car.Winner == Role.Info.roleId ? winner : null;
            }
            ret.info.rewardInfos.Add(prize);
            if (car.PastWinner != null)
            {
                var past = new LuckCarRewardMsgInfo { index = YlylcdPrizeIndex, num = 1, reward = car.PastPrize };
                past.infos.Add(new RewarderMsgInfo { roleName = car.PastWinner, serverId = StandInServer.ServerId, serverName = StandInServer.ServerName, index = YlylcdPrizeIndex });
                ret.info.pastRewardInfos.Add(past);
            }
            Send(10029, ret);
        }

        /// <summary>The cards go into the round's pool while the role holds them and the round takes them.</summary>
        void OnUseLuckCarCard(CUseLuckCarCardMsg10030 msg)
        {
            m_server.LuckCar.Update(Tables.Int(Tables.Rows("gameconfig")[0], "drawcard_use_money"));
            bool taken = msg.itemId == YlylcdCard && Role.Count(YlylcdCard) >= msg.useNum
                && m_server.LuckCar.Put(Role.Info.roleId, Role.Info.roleName, msg.useNum, YlylcdMaxCards);
            if (taken)
            {
                TakeItem(YlylcdCard, msg.useNum);
            }
            Send(10031, new SUseLCardResultMsg10031 { result = taken, usedNum = m_server.LuckCar.Cards(Role.Info.roleId) });
        }

        /// <summary>The settled round's winner takes the pool in silver, once (result 1; 0 for another role or a second take).</summary>
        void OnGetLuckCarReward(CGetLuckCarRewardMsg10032 msg)
        {
            int money = Tables.Int(Tables.Rows("gameconfig")[0], "drawcard_use_money");
            m_server.LuckCar.Update(money);
            bool taken = msg.index == YlylcdPrizeIndex && m_server.LuckCar.Take(Role.Info.roleId, msg.id);
            if (taken)
            {
                AddCoin(Silver, m_server.LuckCar.Pool(money));
            }
            Send(10033, new SGetLuckCarRewardResultMsg10033 { result = taken ? 1 : 0 });
        }
    }
}
