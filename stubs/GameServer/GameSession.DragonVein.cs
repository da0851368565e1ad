// Stand-in of the game's servers: the dragon vein war's point ranks (the HUD's rank list: CRequestPointsListMsg304 ->
// SResponsePointListMsg305). No dragon vein war is fought here, so every role has no points, kills, deaths or assists:
// the ranks are the server's roles by battle power (as the expedition's ladder); the list holds the others, the role's own
// entry comes apart.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnDragonVeinPoints(CRequestPointsListMsg304 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SResponsePointListMsg305();
            List<LoginRoleInfo> roles = ExpeditionLadder();
            for (int i = 0; i < roles.Count; i++)
            {
                RoleState state = m_server.FindRole(roles[i].roleId);
                var point = new DragonRolePoint();
                point.rank = i + 1;
                point.roleId = roles[i].roleId;
                point.roleName = roles[i].roleName;
                point.power = roles[i].battlePower;
                point.peakLevel = roles[i].peakLevel;
                point.career = roles[i].careerId;
                point.campId = roles[i].camp;
                point.level = roles[i].level;
                point.unionId = state != null && state.Union != null ? state.Union.Id : 0;
                if (point.roleId == Role.Info.roleId)
                {
                    ret.myPoint = point;
                }
                else
                {
                    ret.pointList.Add(point);
                }
            }
            Send(305, ret);
        }
    }
}
