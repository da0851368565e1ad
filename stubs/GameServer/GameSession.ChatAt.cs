// Stand-in of the game's servers: the roles a chat line can name (@): the roles in the role's map (the client's
// "near" roles), its friends and its union's members, each as the client lists them.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static NearRoleInfo NearRoleOf(RoleState role)
        {
            var info = new NearRoleInfo();
            info.spriteId = role.Info.roleId;
            info.roleName = role.Info.roleName;
            info.careerId = role.Info.careerId;
            info.sex = role.Info.sex;
            info.level = role.Info.level;
            info.peakLevel = role.Info.peakLevel;
            info.battlePower = role.Info.battlePower;
            info.camp = role.Info.camp;
            info.unionName = role.Union != null ? role.Union.Name : "";
            return info;
        }

        void OnAssignRoleList(CRequestAssignRoleList2726 msg)
        {
            var ret = new SResponseAssignRoleListResult2727();
            foreach (RoleState role in OthersInMap())
            {
                ret.lastChatRoles.Add(NearRoleOf(role));
            }
            lock (m_server.SocialLock)
            {
                foreach (int id in Role.Friends)
                {
                    ret.friendRoles.Add(NearRoleOf(m_server.FindRole(id)));
                }
                if (Role.Union != null)
                {
                    foreach (RoleState member in Role.Union.Members)
                    {
                        ret.unionRoles.Add(NearRoleOf(member));
                    }
                }
            }
            Send(2727, ret);
        }
    }
}
