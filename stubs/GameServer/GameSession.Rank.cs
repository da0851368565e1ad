// Stand-in of the game's servers: the rank lists of the server's roles.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// The roles of the server ranked by the rank asked for: level (101) or power (201), higher first, the role's
        /// own place and value with them, and its peak level at player_max_level (-1 below it: the window shows the level
        /// then, UiCommonRankListDesigner.cs:488-494). Other ranks have no entries here.
        /// </summary>
        void OnRankList(CRequestRankListMsg647 msg)
        {
            var ret = new SResponseRankListMsg648();
            ret.typdId = msg.typdId;
            ret.unionNmae = "";
            List<LoginRoleInfo> roles = msg.typdId == (int)E_Rank.RANK_101_LEVEL || msg.typdId == (int)E_Rank.RANK_201_ALL_POWER ? m_server.Roles() : new List<LoginRoleInfo>();
            System.Func<LoginRoleInfo, int> value = role => msg.typdId == (int)E_Rank.RANK_101_LEVEL ? role.level : role.battlePower;
            roles.Sort((a, b) => value(a) != value(b) ? value(b).CompareTo(value(a)) : a.roleId.CompareTo(b.roleId));
            for (int i = 0; i < roles.Count; i++)
            {
                var entry = new RoleRankDataInfo();
                entry.rank = i + 1;
                entry.rankPara = value(roles[i]);
                entry.roleId = roles[i].roleId;
                entry.name = roles[i].roleName;
                entry.unionName = "";
                entry.sex = roles[i].sex;
                entry.carrer = roles[i].careerId;
                entry.level = roles[i].level;
                entry.peakLevel = roles[i].peakLevel;
                entry.power = roles[i].battlePower;
                entry.camp = roles[i].camp;
                entry.avatar = roles[i].avatar;
                ret.roleRankData.Add(entry);
                if (roles[i].roleId == Role.Info.roleId)
                {
                    ret.isInRank = true;
                    ret.roleRank = i + 1;
                }
            }
            ret.roleRankPara = value(Role.Info);
            ret.roleRankPara2 = Role.Info.level < Tables.Int(Tables.Rows("gameconfig")[0], "player_max_level") ? -1 : Role.Info.peakLevel;
            Send(648, ret);
        }
    }
}
