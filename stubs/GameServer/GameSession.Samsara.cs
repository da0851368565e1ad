// Stand-in of the game's servers: the samsara mirrors (the mirror table): the role's progress, and the day's reward of
// the mirror it stands at.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The first mirror (the client's SamsaraLevelData.nSamsaraLevelStartID).</summary>
        const int FirstMirror = 44000001;
        /// <summary>The client's reward type of the day's reward, and its day reward states (EDayRewardState).</summary>
        const int DayReward = 2;
        const int RewardCanReceive = 1;
        const int RewardReceived = 2;

        /// <summary>The role's mirrors on entering (the samsara window and its red point read them).</summary>
        void EnteredSamsara()
        {
            OnMirrors(null);
        }

        /// <summary>
        /// The role's mirrors: none passed yet (0), the day's reward of the first mirror, taken today or not.
        /// </summary>
        void OnMirrors(CRequestMirrorInstanceMsg955 msg)
        {
            var ret = new SResponseMirrorInstanceMsg956();
            ret.dayRewardId = FirstMirror;
            ret.dayRewardState = Role.SamsaraRewardDay == Today() ? RewardReceived : RewardCanReceive;
            Send(956, ret);
        }

        /// <summary>The day's reward: the daily_reward items of its mirror go to the bag, once a day.</summary>
        void OnMirrorReward(CRewardMirrorInstanceMsg957 msg)
        {
            var ret = new SRewardMirrorInstanceResultMsg958();
            ret.rewardType = msg.rewardType;
            ret.dayRewardId = FirstMirror;
            ret.result = msg.rewardType == DayReward && Role.SamsaraRewardDay != Today();
            if (ret.result)
            {
                Role.SamsaraRewardDay = Today();
                GiveItems(Tables.Row("mirror", FirstMirror)["daily_reward"]);
            }
            ret.dayRewardState = Role.SamsaraRewardDay == Today() ? RewardReceived : RewardCanReceive;
            Send(958, ret);
        }
    }
}
