// Stand-in of the game's servers: a fight between roles in an arena map. The matched roles go to the mode's arena map,
// each side a few steps from the other, their hit points whole; a role's cast there hits the nearest role of the
// other side within reach (SDamageMsg40 and its hit points, BPropUpdateMsg33, to both sides); a side whose roles have
// all fallen (BDieMsg36) loses the fight, and each mode's part reports its result. Leaving the arena (the solo war's
// instance quit, CQuitInstanceMsg424; the ladders' way back, CBackToGameMsg636) brings a role back to the world's entry.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>Where the sides stand in an arena map: side 0 left of the middle, side 1 right of it.</summary>
        const int ArenaX = 50;
        const int ArenaY = 50;
        const int ArenaGap = 3;

        /// <summary>The roles are matched for a fight in the map: the first half (or the first <paramref name="left"/>) one side, the rest the other.</summary>
        static Arena.Fight NewFight(int mode, int mapId, List<RoleState> roles, int left = -1)
        {
            var fight = new Arena.Fight { Mode = mode, MapId = mapId };
            for (int i = 0; i < roles.Count; i++)
            {
                fight.Sides[i < (left < 0 ? (roles.Count + 1) / 2 : left) ? 0 : 1].Add(roles[i]);
                roles[i].Fight = fight;
            }
            return fight;
        }

        /// <summary>The fight's roles go to its map, each side a few steps from the middle, their hit points whole.</summary>
        static void EnterFight(Arena.Fight fight)
        {
            foreach (RoleState role in fight.Roles())
            {
                int side = fight.SideOf(role);
                role.Hp = RoleState.RoleMaxHp;
                role.Session.TransferTo(fight.MapId, ArenaX + (side == 0 ? -ArenaGap : ArenaGap), ArenaY + fight.Sides[side].IndexOf(role));
            }
        }

        /// <summary>The role leaves its map and goes to a place of another.</summary>
        void TransferTo(int mapId, int x, int y)
        {
            LeaveMap();
            Role.MapId = mapId;
            Role.X = x;
            Role.Y = y;
            var ret = new BChangeSceneMsg93();
            ret.newMapId = mapId;
            ret.pos = new Vector2Msg { x = x, y = y };
            Send(93, ret);
        }

        /// <summary>A cast of the role in a fight: the nearest standing role of the other side within reach loses the hit.</summary>
        void HitRival(CUseSkillMsg29 msg)
        {
            Arena.Fight fight = Role != null ? Role.Fight : null;
            if (fight == null || fight.Over || Role.Hp <= 0 || Role.MapId != fight.MapId)
            {
                return;
            }
            RoleState rival = NearestRival(msg, fight.Sides[1 - fight.SideOf(Role)]);
            if (rival == null)
            {
                return;
            }
            bool fallen;
            lock (m_server.Arena.Lock)
            {
                rival.Hp = System.Math.Max(0, rival.Hp - RoleHit);
                fallen = rival.Hp == 0;
                fight.Over = fallen && fight.Sides[1 - fight.SideOf(Role)].TrueForAll(r => r.Hp == 0);
            }
            foreach (RoleState role in fight.Roles())
            {
                if (role.Session != null)
                {
                    role.Session.Damage(Role.Info.roleId, rival.Info.roleId, RoleHit, rival.Hp);
                    if (fallen)
                    {
                        role.Session.Send(36, Die(rival.Info.roleId, Role.Info.roleId, Role.Info.roleName));
                    }
                }
            }
            if (fight.Over)
            {
                EndFight(fight, fight.SideOf(Role));
            }
        }

        /// <summary>The standing role of the rivals that the cast aims at, else the nearest within reach of its place, or null.</summary>
        RoleState NearestRival(CUseSkillMsg29 msg, IEnumerable<RoleState> rivals)
        {
            Vector2Msg place = msg.targetPos ?? new Vector2Msg { x = Role.X, y = Role.Y };
            RoleState rival = null;
            double distance = MonsterReach;
            foreach (RoleState other in rivals)
            {
                double d = System.Math.Sqrt(System.Math.Pow(other.X - place.x, 2) + System.Math.Pow(other.Y - place.y, 2));
                if (other.Hp > 0 && (other.Info.roleId == msg.targetId || d <= distance))
                {
                    rival = other;
                    distance = other.Info.roleId == msg.targetId ? -1 : d;
                }
            }
            return rival;
        }

        /// <summary>Each mode's result of a fight its winning side won.</summary>
        void EndFight(Arena.Fight fight, int winner)
        {
            for (int side = 0; side < 2; side++)
            {
                foreach (RoleState role in fight.Sides[side])
                {
                    RoleState.FightRecord record = role.Record(fight.Mode);
                    record.Fights++;
                    record.Wins += side == winner ? 1 : 0;
                }
            }
            if (fight.Mode == SoloWarMode)
            {
                EndSoloWar(fight, winner);
            }
            else
            {
                EndLadder(fight, winner);
            }
        }

        /// <summary>A role in a fight's arena leaves it for the world's entry, alive and its hit points whole; false for a role not in one.</summary>
        bool QuitArena()
        {
            if (Role == null || Role.Fight == null || Role.MapId != Role.Fight.MapId)
            {
                return false;
            }
            Role.Fight = null;
            // A fallen role comes back to life (38) before it leaves: the client keeps its own sprite, dead, across maps.
            OnRelive(null);
            Role.Hp = RoleState.RoleMaxHp;
            Transfer(m_server.FirstMapId);
            return true;
        }
    }
}
