// Stand-in of the game's servers: what it keeps of each of the role's pets beyond its kind (the pet window's growth).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A pet's growth: the name its owner gave it (null: its kind's), its level and experience (the role's first pet keeps them in RoleState.PetLevel, PetExp), its
    /// rebirths, its breakthroughs, what cultivation added to its properties (by property id) and its learned skills (by
    /// place, from 1: randomskill ids), its formation (a pet_formation id), the pets set in its eyes (by eye, from 0) and
    /// the level of its jewel skill; the place of its skills kept locked in a refine (0 none) and a refine's result not yet
    /// saved (by place: randomskill ids; empty none).</summary>
    public class PetGrowth
    {
        public string Name;
        public int Level = 1;
        public int Exp;
        public int Reborn;
        public int Breaks;
        public readonly Dictionary<int, int> Cultivated = new Dictionary<int, int>();
        public readonly SortedDictionary<int, int> Skills = new SortedDictionary<int, int>();
        public int Formation = 1;
        public readonly SortedDictionary<int, string> Eyes = new SortedDictionary<int, string>();
        public int Jewel = 1;
        public int ConciseLock;
        public readonly SortedDictionary<int, int> ConciseResult = new SortedDictionary<int, int>();
    }

    public partial class RoleState
    {
        /// <summary>The growth of each of the role's pets, by its sprite id.</summary>
        public readonly Dictionary<string, PetGrowth> PetGrowths = new Dictionary<string, PetGrowth>();
        /// <summary>The pet kinds (pet table ids) the role had beyond those it has: the ones it resolved.</summary>
        public readonly HashSet<int> PetModelsHad = new HashSet<int>();
    }
}
