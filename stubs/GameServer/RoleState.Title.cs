// Stand-in of the game's servers: the role's titles, their levels, the one it wears.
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
        /// <summary>The levels of the titles raised (none: level 0).</summary>
        public readonly Dictionary<int, int> TitleLevels = new Dictionary<int, int>();

        public int TitleLevel(int title)
        {
            int level;
            return TitleLevels.TryGetValue(title, out level) ? level : 0;
        }
    }
}
