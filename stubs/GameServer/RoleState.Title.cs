// Stand-in of the game's servers: the role's titles, the one it wears.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The titles the role owns (the title table's first row is given to every role), those its title window marked
        /// seen, and the one worn (0: none).</summary>
        public readonly List<int> Titles = new List<int> { int.Parse(Tables.Rows("title")[0]["id"]) };
        public readonly HashSet<int> SeenTitles = new HashSet<int>();
        public int WornTitle;
    }
}
