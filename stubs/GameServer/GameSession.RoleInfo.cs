// Stand-in of the game's servers: a role's info as another role's client asks for it to open a menu on it or a private
// chat with it (the union list's chat with a union's chairman).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The info of the role asked for, from its state (1064 -> 1065); a role the server does not have is not
        /// answered, and the client opens nothing.</summary>
        void OnRoleInfo(CGetRoleInfoMsg1064 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            if (role == null)
            {
                return;
            }
            var ret = new SSendRoleInfoMsg1065();
            ret.roleId = role.Info.roleId;
            ret.name = role.Info.roleName;
            ret.sex = role.Info.sex;
            ret.ownerCareer = role.Info.careerId;
            ret.ownerPower = role.Info.battlePower;
            ret.unionName = role.Union != null ? role.Union.Name : "";
            ret.level = role.Info.level;
            ret.peakLevel = role.Info.peakLevel;
            ret.camp = role.Info.camp;
            ret.title = role.WornTitle;
            ret.titleLevel = role.HonorRank;
            Send(1065, ret);
        }
    }
}
