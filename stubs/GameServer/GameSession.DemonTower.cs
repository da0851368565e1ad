// Stand-in of the game's servers: the demon tower. The window asks for the floors (CDemonTowerList1113 ->
// SDemonTowerList1114: each floor of the demontower table with its war flag, 1 once the role has been on it); a floor is
// entered as a transfer to its world (CTransmitToWorldMsg447, the world part), which marks it. On a floor the tower's
// activity (UiDemonTowerLogic's activebase 94000034) is open in its hours (666), with the seconds until it closes
// (1142). A floor's fight world (its world_id, the confirm's fight entrance; world_id_peace is its peace world) is where
// roles fight: a cast there hits the nearest role of another union, and its fall counts a kill to the caster; the left
// panel's kill list (CDemonTowerKillList1139 -> SDemonTowerKillList1140) ranks the roles on the fight worlds by their
// kills, all or the role's union's.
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
                TimeSpan end = ActivityTime(DemonTowerActivity, "end_time");
                state.actStateInfo.Add(new UpdateActCanEnterInfo { actId = DemonTowerActivity, updateState = ActivityTime(DemonTowerActivity, "open_time") <= now && now < end });
                Send(666, state);
                if (state.actStateInfo[0].updateState)
                {
                    // The seconds until the tower closes: the tower window's closing countdown (CLogicActivity.DemonTowerOverTime).
                    Send(1142, new SDemonTowerCountdown1142 { lastSec = (int)(end - now).TotalSeconds });
                }
            }
        }

        const int DemonTowerActivity = 94000034;

        /// <summary>
        /// The roles on the tower's fight worlds now (listType 0) or those of the role's union (1), most kills first (num1: the
        /// roles they beat there), with the role's own row.
        /// </summary>
        void OnDemonTowerKillList(CDemonTowerKillList1139 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SDemonTowerKillList1140();
            ret.listType = msg.listType;
            List<RoleState> roles = m_server.Online().FindAll(r => IsDemonTowerFight(r.MapId) && (msg.listType == 0 || (r.Union != null && r.Union == Role.Union)));
            roles.Sort((a, b) => a.DemonTowerKills != b.DemonTowerKills ? b.DemonTowerKills.CompareTo(a.DemonTowerKills) : a.Info.roleId.CompareTo(b.Info.roleId));
            foreach (RoleState role in roles)
            {
                var kill = new KillInfo { roleId = role.Info.roleId, roleName = role.Info.roleName, num1 = role.DemonTowerKills, rank = ret.killInfos.Count + 1 };
                ret.killInfos.Add(kill);
                if (role == Role)
                {
                    ret.myself = kill;
                }
            }
            Send(1140, ret);
        }

        /// <summary>Whether the map is a tower floor's fight world (demontower's world_id).</summary>
        static bool IsDemonTowerFight(int mapId)
        {
            return Tables.Rows("demontower").Exists(f => Tables.Int(f, "world_id") == mapId);
        }

        /// <summary>
        /// A cast of the role where roles of other unions are hit (FightsByUnion): the nearest standing role there within reach (or
        /// the one aimed at), of another side (SideOf), loses the hit (SDamageMsg40 and its hit points, to the roles there); at none
        /// left it falls (36), a kill of the role's on the tower's floors, of its union's battle in the union war (CountWarFall) and
        /// in the cross-server war (CountTowerWarFall), of its side's in the dragon vein battle (CountDragonVeinFall).
        /// </summary>
        void HitUnionRival(CUseSkillMsg29 msg)
        {
            if (Role == null || Role.Hp <= 0 || !FightsByUnion(Role))
            {
                return;
            }
            List<RoleState> roles = OthersInMap();
            object side = SideOf(Role);
            RoleState rival = NearestRival(msg, roles.FindAll(other => SideOf(other) != null && SideOf(other) != side));
            if (rival == null)
            {
                return;
            }
            bool fallen;
            lock (rival)
            {
                fallen = rival.Hp > 0 && rival.Hp <= RoleHit;
                rival.Hp = Math.Max(0, rival.Hp - RoleHit);
            }
            if (fallen && IsDemonTowerFight(Role.MapId))
            {
                Role.DemonTowerKills++;
            }
            roles.Add(Role);
            foreach (RoleState role in roles)
            {
                role.Session.Damage(Role.Info.roleId, rival.Info.roleId, RoleHit, rival.Hp);
                if (fallen)
                {
                    role.Session.Send(36, Die(rival.Info.roleId, Role.Info.roleId, Role.Info.roleName));
                }
            }
            if (fallen)
            {
                CountWarFall();
                CountTowerWarFall();
                CountDragonVeinFall(rival);
            }
        }
    }
}
