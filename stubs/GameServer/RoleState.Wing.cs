// Stand-in of the game's servers: the wing the role wears (the wing window's use button), its soul feathers and
// its polyspirits.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The wing worn (0 none) and its kind (0 a wing, 1 a soul feather's look).</summary>
        public int WornWing;
        public int WornWingType;

        /// <summary>The role's soul feathers by id, each as the soul feather list sends it (its slots' levels, activation,
        /// strengthening and wakings).</summary>
        public readonly Dictionary<int, WingSoulFeather> SoulFeathers = new Dictionary<int, WingSoulFeather>();

        /// <summary>The level row (back_decoration_strengthen) of each polyspirit (back_decoration_circle) the role raised.</summary>
        public readonly Dictionary<int, int> Polyspirits = new Dictionary<int, int>();
    }
}
