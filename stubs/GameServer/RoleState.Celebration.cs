// Stand-in of the game's servers: the role's firework celebration.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The day (yyyymmdd) the role took the celebration's gift.</summary>
        public int CelebrationGiftOn;
        /// <summary>The points the role earned by each page's task (by page), and the points page's rewards it took (by id).</summary>
        public readonly System.Collections.Generic.Dictionary<int, int> CelebrationPoints = new System.Collections.Generic.Dictionary<int, int>();
        public readonly System.Collections.Generic.HashSet<int> CelebrationRewards = new System.Collections.Generic.HashSet<int>();
    }
}
