// Stand-in of the game's servers: the union's operating activity: the union's activities (unionactivity) in their state
// (3, go: an activity of activebase; 2: not open; 5, a reward waiting: the member signed up and took part in the activity,
// which ended, the union party; 6 once its reward is taken), whether the member signed up and how many members did; a
// member signs up once. The reward (1413) is one of each item of the row's para_6, as the client shows it; once a part.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnUnionOperationState(CRequestUnionActiveStateMsg1411 msg)
        {
            var ret = new SUnionActiveStateInfoMsg1412();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    foreach (Dictionary<string, string> row in Tables.Rows("unionactivity"))
                    {
                        var info = new UnionActiveStateInfo();
                        info.activeId = Tables.Int(row, "id");
                        info.activeState = OperationState(row);
                        ret.info.Add(info);
                    }
                    ret.isJoin = Role.Union.OperationSignUps.Contains(Role);
                    ret.joinNum = Role.Union.OperationSignUps.Count;
                }
            }
            Send(1412, ret);
        }

        void OnUnionOperationSignUp(CBeforeJoinMsg1415 msg)
        {
            var ret = new SUpdateBeforeJoinMsg1416();
            lock (m_server.SocialLock)
            {
                if (Role.Union == null || Role.Union.OperationSignUps.Contains(Role))
                {
                    return;
                }
                Role.Union.OperationSignUps.Add(Role);
                ret.joinNum = Role.Union.OperationSignUps.Count;
            }
            Send(1416, ret);
        }

        /// <summary>The activity's state for the role (under SocialLock, in a union): its reward waiting or taken, else go or not open.</summary>
        int OperationState(Dictionary<string, string> row)
        {
            int activity = Tables.Int(row, "id");
            int ended = OperationPartEnded(activity);
            int rewarded;
            if (ended != 0 && Role.Union.OperationSignUps.Contains(Role))
            {
                return Role.OperationRewards.TryGetValue(activity, out rewarded) && rewarded == ended ? 6 : 5;
            }
            return Tables.Row("activebase", Tables.Int(row, "para_2")) != null ? 3 : 2;
        }

        /// <summary>The end (Unix seconds) of the role's part in the activity, once it ended (0: none): the union party's.</summary>
        int OperationPartEnded(int activity)
        {
            UnionState union = Role.Union;
            return activity == PartyActivity && union.PartyEnd <= Now() && union.PartyActive.Exists(part => part.roleId == Role.Info.roleId) ? union.PartyEnd : 0;
        }

        /// <summary>The reward of an activity in its state of a reward waiting, once; else the claim fails.</summary>
        void OnUnionOperationReward(CGetJoinRewardMsg1413 msg)
        {
            var ret = new SUpdateRewardStateMsg1414();
            Dictionary<string, string> row = Tables.Row("unionactivity", msg.unionActId);
            lock (m_server.SocialLock)
            {
                ret.result = Role.Union != null && row != null && OperationState(row) == 5;
                if (ret.result)
                {
                    Role.OperationRewards[msg.unionActId] = OperationPartEnded(msg.unionActId);
                    ret.info = new UnionActiveStateInfo { activeId = msg.unionActId, activeState = 6 };
                }
            }
            if (ret.result)
            {
                GiveTypedRewards(row["para_6"]);
            }
            Send(1414, ret);
        }

        /// <summary>One of each item of "type:item" pairs (a union activity's rewards); a coin's item gives its coins.</summary>
        void GiveTypedRewards(string rewards)
        {
            foreach (int[] reward in Tables.Costs(rewards))
            {
                Dictionary<string, string> item = Tables.Row("itembase", reward[1]);
                if (Tables.Int(item, "type") == CoinItemType)
                {
                    AddCoin(Tables.Int(item, "subtype"), 1);
                }
                else
                {
                    GiveItem(reward[1], 1);
                }
            }
        }
    }
}
