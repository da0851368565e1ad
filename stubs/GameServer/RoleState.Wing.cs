// Stand-in of the game's servers: the wing the role wears (the wing window's use button).
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The wing worn (0 none) and its kind (0 a wing, 1 a soul feather's look).</summary>
        public int WornWing;
        public int WornWingType;
    }
}
