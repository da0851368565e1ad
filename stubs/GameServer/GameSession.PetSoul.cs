// Stand-in of the game's servers: the pets' soul holes (the pet frame's soul tab). Each pet of the role whose pet row
// names its holes' costs (pet_grid_expend, "item:count" a hole) has that many holes, locked until opened; a hole is
// opened for its cost (2339 -> 121, 2340); a soul set in it (GameSession.PetWarSoul.cs) is given with its level.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The pets' soul holes (2315 -> 2316): each hole locked (-1) or opened with its soul (0 none).</summary>
        void OnPetSoulHoles(CRequestPetWarSpiritMsg2315 msg)
        {
            var ret = new SResponsePetWarSpiritMsg2316();
            var pets = new List<int> { Tables.Int(Tables.Rows("pet")[0], "id") };
            pets.AddRange(Role.CompoundPets);
            foreach (int petId in new HashSet<int>(pets))
            {
                List<int[]> holes = PetSoulHoleCosts(petId);
                if (holes.Count == 0)
                {
                    continue;
                }
                var pet = new PetWarSpriteInfo();
                pet.petId = petId;
                pet.isInBattle = petId == pets[0] && Role.PetPosition > 0;
                HashSet<int> opened;
                Role.PetSoulHoles.TryGetValue(petId, out opened);
                for (int i = 0; i < holes.Count; i++)
                {
                    var hole = new WarSpriteHoleInfo();
                    hole.posId = i;
                    hole.warSpriteId = opened != null && opened.Contains(i) ? SoulIn(petId, i) : -1;
                    int level;
                    hole.soulLevel = Role.Souls.TryGetValue(hole.warSpriteId, out level) ? level : 0;
                    pet.holeInfo.Add(hole);
                }
                ret.petInfo.Add(pet);
            }
            Send(2316, ret);
        }

        /// <summary>A hole of a pet the role has opened for its cost (2339 -> 121, 2340); an opened hole, or too few
        /// items, is refused.</summary>
        void OnOpenPetSoulHole(COpenPetSoulHoleMsg2339 msg)
        {
            var ret = new SOpenPetSoulHoleResultMsg2340();
            ret.petId = msg.petId;
            ret.posId = msg.posId;
            bool hasPet = msg.petId == Tables.Int(Tables.Rows("pet")[0], "id") || Role.CompoundPets.Contains(msg.petId);
            List<int[]> holes = PetSoulHoleCosts(msg.petId);
            HashSet<int> opened;
            if (!Role.PetSoulHoles.TryGetValue(msg.petId, out opened))
            {
                opened = new HashSet<int>();
            }
            ret.result = hasPet && msg.posId >= 0 && msg.posId < holes.Count && !opened.Contains(msg.posId)
                && TakeItems(new List<int[]> { holes[msg.posId] });
            if (ret.result)
            {
                opened.Add(msg.posId);
                Role.PetSoulHoles[msg.petId] = opened;
            }
            Send(2340, ret);
        }

        /// <summary>The cost of each soul hole of the pet (its pet row's pet_grid_expend), none for a pet without.</summary>
        static List<int[]> PetSoulHoleCosts(int petId)
        {
            Dictionary<string, string> row = Tables.Row("pet", petId);
            string costs;
            return row != null && row.TryGetValue("pet_grid_expend", out costs) ? Tables.Costs(costs) : new List<int[]>();
        }
    }
}
