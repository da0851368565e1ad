// Stand-in of the game's servers: what the server keeps of a role's amulet and its amulet equipment.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The amulet's grade (an amuletbase id), level (an amuletlevel id) and the experience in its level.</summary>
        public int AmuletGrade = 1;
        public int AmuletLevel = 1;
        public int AmuletExp;
        /// <summary>The amulet equipment received (amuletequip ids) and their levels.</summary>
        public readonly Dictionary<int, int> AmuletEquips = new Dictionary<int, int>();
        /// <summary>The amulet tasks whose reward the role took (amulettask ids).</summary>
        public readonly List<int> AmuletTasksTaken = new List<int>();
        /// <summary>The amulet equipment's skills activated (amuletskill ids).</summary>
        public readonly List<int> AmuletSkills = new List<int>();
    }
}
