// Stand-in of the game's servers: the wing the role wears (the wing window's use button) and its soul feathers.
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
    }
}
