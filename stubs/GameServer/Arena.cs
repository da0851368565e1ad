// Stand-in of the game's servers: the fights between roles (solo war, ladders): the roles waiting for a fight of each
// mode (a role alone, or a team that its leader matches), matched as they ask, and the fights under way, each in an arena map of its own mode.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Arena
    {
        /// <summary>A fight: its mode, its arena map, its two sides, the roles that agreed to it, and whether it is over.</summary>
        public class Fight
        {
            public int Mode;
            public int MapId;
            public readonly List<RoleState>[] Sides = { new List<RoleState>(), new List<RoleState>() };
            public readonly List<RoleState> Agreed = new List<RoleState>();
            /// <summary>The key a role's client logs in to the fight's battle server with, and the roles that have.</summary>
            public readonly string Token = System.Guid.NewGuid().ToString("N");
            public readonly List<RoleState> OnBattleServer = new List<RoleState>();
            public bool Over;

            public List<RoleState> Roles()
            {
                var roles = new List<RoleState>(Sides[0]);
                roles.AddRange(Sides[1]);
                return roles;
            }

            public int SideOf(RoleState role)
            {
                return Sides[0].Contains(role) ? 0 : 1;
            }
        }

        public readonly object Lock = new object();
        /// <summary>The parties waiting for a fight, by mode, in the order they asked: a role alone, or a team its leader matched.</summary>
        public readonly Dictionary<int, List<List<RoleState>>> Waiting = new Dictionary<int, List<List<RoleState>>>();

        /// <summary>The role waits for a fight of the mode; once as many wait as a fight takes, they leave the queue as its roles.</summary>
        public List<RoleState> Join(int mode, RoleState role, int size)
        {
            List<List<RoleState>> sides = Join(mode, new List<RoleState> { role }, size);
            return sides == null ? null : sides.SelectMany(side => side).ToList();
        }

        /// <summary>The party waits for a fight of the mode; once as many parties wait as a fight takes, they leave the queue,
        /// each a side of the fight.</summary>
        public List<List<RoleState>> Join(int mode, List<RoleState> party, int parties)
        {
            lock (Lock)
            {
                List<List<RoleState>> queue;
                if (!Waiting.TryGetValue(mode, out queue))
                {
                    Waiting[mode] = queue = new List<List<RoleState>>();
                }
                queue.RemoveAll(p => p.Exists(r => r.Session == null));
                if (!queue.Exists(p => p.Exists(party.Contains)))
                {
                    queue.Add(party);
                }
                if (queue.Count < parties)
                {
                    return null;
                }
                List<List<RoleState>> sides = queue.GetRange(0, parties);
                queue.RemoveRange(0, parties);
                return sides;
            }
        }

        /// <summary>The role's party stops waiting; false when it was not waiting for the mode.</summary>
        public bool Leave(int mode, RoleState role)
        {
            return LeaveParty(mode, role).Count > 0;
        }

        /// <summary>The role's party stops waiting: its roles, none when it was not waiting for the mode.</summary>
        public List<RoleState> LeaveParty(int mode, RoleState role)
        {
            lock (Lock)
            {
                List<List<RoleState>> queue;
                List<RoleState> party = Waiting.TryGetValue(mode, out queue) ? queue.Find(p => p.Contains(role)) : null;
                if (party == null)
                {
                    return new List<RoleState>();
                }
                queue.Remove(party);
                return party;
            }
        }

        public bool IsWaiting(int mode, RoleState role)
        {
            lock (Lock)
            {
                List<List<RoleState>> queue;
                return Waiting.TryGetValue(mode, out queue) && queue.Exists(p => p.Contains(role));
            }
        }
    }
}
