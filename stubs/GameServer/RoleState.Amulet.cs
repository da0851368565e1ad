// Stand-in of the game's servers: what the server keeps of a role's amulet.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The amulet's grade (an amuletbase id), level (an amuletlevel id) and the experience in its level.</summary>
        public int AmuletGrade = 1;
        public int AmuletLevel = 1;
        public int AmuletExp;
    }
}
