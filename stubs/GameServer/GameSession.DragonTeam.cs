// Stand-in of the game's servers: the dragon team (gold team). The system is open to every role on entering
// (SSendDragonGroupState742); the window asks for the role's state (COpenDragonGroupUi743 -> SDragonGroupInfo744: no
// team, or the team it formed, in preparation); the platform lists the teams in preparation of the roles in the world
// that its list takes (the union's list: the role's union's) or whose name holds the text searched
// (CReqDragonPlatFormGroupList850 -> SSendDragonGroupPlatFormShowList851); a team is formed with a name
// (CCreateDragonGroup746 -> SCreateDragonGroupResult747). Joining, inviting and the team's start are not served.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int DragonNoTeam = 1;
        const int DragonPreparing = 2;
        /// <summary>The platform's list of the union's teams (listType of the client's EShowType.PlatformUnion).</summary>
        const int DragonUnionList = 3;

        void EnteredDragonTeam()
        {
            var ret = new SSendDragonGroupState742();
            ret.levelEnough = 1;
            ret.isTodayOpen = true;
            ret.isInDragonGroup = Role.DragonGroupId != null;
            Send(742, ret);
        }

        void OnOpenDragonGroupUi(COpenDragonGroupUi743 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SDragonGroupInfo744();
            ret.dragonGroupState = Role.DragonGroupId == null ? DragonNoTeam : DragonPreparing;
            ret.platformInfo = new DragonGroupPlatformInfo();
            if (Role.DragonGroupId != null)
            {
                var preparation = new DragonGroupPreparationInfo();
                preparation.groupId = Role.DragonGroupId;
                preparation.groupName = Role.DragonGroupName;
                preparation.leaderId = Role.Info.roleId;
                preparation.leaderName = Role.Info.roleName;
                preparation.recruitmentContent = Role.DragonGroupContent;
                ret.preparationInfo = preparation;
            }
            Send(744, ret);
        }

        void OnReqDragonPlatFormGroupList(CReqDragonPlatFormGroupList850 msg)
        {
            var result = new SendDragonGroupPlatFormShowListResult();
            result.reqType = msg.reqType;
            result.listType = msg.listType;
            result.isMaxNum = true;
            foreach (RoleState role in m_server.Online())
            {
                if (role.DragonGroupId != null && (msg.reqType != 2 || role.DragonGroupName.Contains(msg.searchName ?? ""))
                    && (msg.reqType == 2 || msg.listType != DragonUnionList || role.Union != null && role.Union == Role.Union))
                {
                    result.showList.Add(DragonGroupOf(role));
                }
            }
            var ret = new SSendDragonGroupPlatFormShowList851();
            ret.result = result;
            Send(851, ret);
        }

        static DragonGroupInfo DragonGroupOf(RoleState role)
        {
            var group = new DragonGroupInfo();
            group.groupId = role.DragonGroupId;
            group.groupName = role.DragonGroupName;
            group.groupState = DragonPreparing;
            group.groupSize = 1;
            group.leaderId = role.Info.roleId;
            group.leaderName = role.Info.roleName;
            group.leaderCareerId = role.Info.careerId;
            group.leaderSex = role.Info.sex;
            group.level = role.Info.level;
            return group;
        }

        /// <summary>A role with no team forms one under a name; the name is its id on this server.</summary>
        void OnCreateDragonGroup(CCreateDragonGroup746 msg)
        {
            var ret = new SCreateDragonGroupResult747();
            bool ok = Role != null && Role.DragonGroupId == null && !string.IsNullOrEmpty(msg.groupName);
            ret.result = ok ? 1 : 0;
            if (ok)
            {
                Role.DragonGroupId = "dragon" + Role.Info.roleId;
                Role.DragonGroupName = msg.groupName;
                Role.DragonGroupContent = msg.content;
                ret.goupId = Role.DragonGroupId;
            }
            Send(747, ret);
        }
    }
}
