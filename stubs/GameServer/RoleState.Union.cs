// Stand-in of the game's servers: the union a role is in (null for none).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public UnionState Union;
    }

    /// <summary>A union: its name and notice, its members (the chairman first) and the roles that applied.</summary>
    public class UnionState
    {
        public int Id;
        public string Name;
        public string Notice;
        public int CreateTime;
        public readonly List<RoleState> Members = new List<RoleState>();
        public readonly List<RoleState> Applies = new List<RoleState>();
    }
}
