// Stand-in of the game's servers: the demon tower. The window asks for the floors (CDemonTowerList1113 ->
// SDemonTowerList1114: each floor of the demontower table with its war flag, 1 once the role has been on it); a floor is
// entered as a transfer to its world (CTransmitToWorldMsg447, the world part), which marks it. On a floor the tower's
// activity (UiDemonTowerLogic's activebase 94000034) is open in its hours (666), and the left panel's kill list
// (CDemonTowerKillList1139 -> SDemonTowerKillList1140) ranks the roles on the floors, all or the role's union's.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnDemonTowerList(CDemonTowerList1113 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SDemonTowerList1114();
            foreach (Dictionary<string, string> row in Tables.Rows("demontower"))
            {
                var floor = new DemonTowerListItem();
                floor.demonTowerId = Tables.Int(row, "id");
                floor.curMaxWarFlag = Role.DemonTowerFloors.Contains(floor.demonTowerId) ? 1 : 0;
                ret.items.Add(floor);
            }
            Send(1114, ret);
        }

        /// <summary>The floor of the tower whose world the role is in, marked as one it has been on.</summary>
        void OnDemonTowerFloor()
        {
            Dictionary<string, string> floor = Tables.Rows("demontower").Find(r => Tables.Int(r, "world_id") == Role.MapId || Tables.Int(r, "world_id_peace") == Role.MapId);
            if (floor != null)
            {
                Role.DemonTowerFloors.Add(Tables.Int(floor, "id"));
                TimeSpan now = DateTime.Now.TimeOfDay;
                var state = new SUpdateActCanEnterMsg666();
                state.actStateInfo.Add(new UpdateActCanEnterInfo { actId = DemonTowerActivity, updateState = ActivityTime(DemonTowerActivity, "open_time") <= now && now < ActivityTime(DemonTowerActivity, "end_time") });
                Send(666, state);
            }
        }

        const int DemonTowerActivity = 94000034;

        /// <summary>
        /// The roles on the tower's floors now (listType 0) or those of the role's union (1), with the role's own row. Their kills
        /// (num1) are the roles they beat there, which none has: the stand-in serves no fight in the tower.
        /// </summary>
        void OnDemonTowerKillList(CDemonTowerKillList1139 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SDemonTowerKillList1140();
            ret.listType = msg.listType;
            List<RoleState> roles = m_server.Online().FindAll(r => Tables.Rows("demontower").Exists(f => Tables.Int(f, "world_id") == r.MapId || Tables.Int(f, "world_id_peace") == r.MapId)
                && (msg.listType == 0 || (r.Union != null && r.Union == Role.Union)));
            roles.Sort((a, b) => a.Info.roleId.CompareTo(b.Info.roleId));
            foreach (RoleState role in roles)
            {
                var kill = new KillInfo { roleId = role.Info.roleId, roleName = role.Info.roleName, num1 = 0, rank = ret.killInfos.Count + 1 };
                ret.killInfos.Add(kill);
                if (role == Role)
                {
                    ret.myself = kill;
                }
            }
            Send(1140, ret);
        }
    }
}
