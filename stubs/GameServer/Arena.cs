// Stand-in of the game's servers: the fights between roles (solo war, ladders): the roles waiting for a fight of each
// mode, matched as they ask, and the fights under way, each in an arena map of its own mode.
using System.Collections.Generic;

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
        /// <summary>The roles waiting for a fight, by mode, in the order they asked.</summary>
        public readonly Dictionary<int, List<RoleState>> Waiting = new Dictionary<int, List<RoleState>>();

        /// <summary>The role waits for a fight of the mode; once as many wait as a fight takes, they leave the queue as its roles.</summary>
        public List<RoleState> Join(int mode, RoleState role, int size)
        {
            lock (Lock)
            {
                List<RoleState> queue;
                if (!Waiting.TryGetValue(mode, out queue))
                {
                    Waiting[mode] = queue = new List<RoleState>();
                }
                queue.RemoveAll(r => r.Session == null);
                if (!queue.Contains(role))
                {
                    queue.Add(role);
                }
                if (queue.Count < size)
                {
                    return null;
                }
                List<RoleState> roles = queue.GetRange(0, size);
                queue.RemoveRange(0, size);
                return roles;
            }
        }

        /// <summary>The role stops waiting; false when it was not waiting for the mode.</summary>
        public bool Leave(int mode, RoleState role)
        {
            lock (Lock)
            {
                List<RoleState> queue;
                return Waiting.TryGetValue(mode, out queue) && queue.Remove(role);
            }
        }

        public bool IsWaiting(int mode, RoleState role)
        {
            lock (Lock)
            {
                List<RoleState> queue;
                return Waiting.TryGetValue(mode, out queue) && queue.Contains(role);
            }
        }
    }
}
