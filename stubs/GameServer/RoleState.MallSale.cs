// Stand-in of the game's servers: what the role sold on the mall's sale tab today.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The day (yyyymmdd) of MallSold, and the count of each normal item (by model) the role sold on it.</summary>
        public int MallSoldOn;
        public readonly System.Collections.Generic.Dictionary<int, int> MallSold = new System.Collections.Generic.Dictionary<int, int>();
    }
}
