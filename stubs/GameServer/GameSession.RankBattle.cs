// Stand-in of the game's servers: the operate-activity window's rank battle page (its activity of form 122 in the
// operator's table): one rank, the level rank (101) of the server's roles, open for its activity's week, with the
// rewards of its places below (given when a rank closes, which the week-long rank does not do in a run).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int RankBattleTab = 1;

        /// <summary>The activity's ranks: the level rank, open (state 1) from its first day to its seventh.</summary>
        void OnRankBattleTabs(CReqActivityRankRewardTab1687 msg)
        {
            var ret = new SRspActivityRankRewardTab1688 { exist = true };
            ret.tabData.Add(new SimpleActivityRankRewardTab { id = RankBattleTab, classText = "Level", rankType = (int)E_Rank.RANK_101_LEVEL, state = 1, lifeCycle = "1:7" });
            Send(1688, ret);
        }

        /// <summary>A rank's details: the role's place among the server's roles by level, and its places' rewards.</summary>
        void OnRankBattleDetail(CReqActivityRankDetail1689 msg)
        {
            var ret = new SReqActivityRankDetail1690 { exist = msg.id == RankBattleTab };
            if (ret.exist)
            {
                int place = 1;
                foreach (LoginRoleInfo role in m_server.Roles())
                {
                    if (role.level > Role.Info.level || role.level == Role.Info.level && role.roleId < Role.Info.roleId)
                    {
                        place++;
                    }
                }
                ret.detail = new ActivityRankRewardData { id = RankBattleTab, interfaceText = "Level rank,Level", windowText = "Level rank,Level",
                    rank = place, rankParam = Role.Info.level, itemid = "0", link = "", linkName = "", detailText = "Places 2 and after", reward = "30100001:1" };
                ret.detail.libData.Add(new ActivityRankLibData { id = 1, detail = "First place", reward = "30100001:5" });
            }
            Send(1690, ret);
        }
    }
}
