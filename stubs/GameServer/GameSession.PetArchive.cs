// Stand-in of the game's servers: the pet archive (the pet window's archive button): the pets of the pet table by quality
// and those the role ever had (1218 -> 1219), and a pet made of its fragments from its page (1220 -> 121, 1112, 1221).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The pet table's pets by quality (pet_color), and the kinds the role has or had.</summary>
        void OnPetArchive(CReqPokedexInfo1218 msg)
        {
            var ret = new SSendPokedexInfo1219();
            var had = new HashSet<int>(Role.PetModelsHad) { Tables.Int(Tables.Rows("pet")[0], "id") };
            had.UnionWith(Role.CompoundPets);
            ret.everHadPetModelIds.AddRange(had);
            foreach (Dictionary<string, string> row in Tables.Rows("pet"))
            {
                int quality = Tables.Int(row, "pet_color");
                CanSeeGhostPet group = ret.canSeeGhostPet.Find(g => g.quality == quality);
                if (group == null)
                {
                    group = new CanSeeGhostPet { quality = quality };
                    ret.canSeeGhostPet.Add(group);
                }
                group.ids.Add(Tables.Int(row, "id"));
            }
            Send(1219, ret);
        }

        /// <summary>
        /// A pet made of its fragments (1220): its pet row's pet_pieces item, as many as that item's para4, leave the bag
        /// and the pet joins the role's pets (121, 1112, 1221). A pet without fragments, or too few, is code 1.
        /// </summary>
        void OnPetFromFragments(CComplexGhostPet1220 msg)
        {
            var ret = new SComplexGhostPetResult1221();
            ret.modelId = msg.ghostPetModelId;
            ret.resultCode = 1;
            Dictionary<string, string> row = Tables.Row("pet", msg.ghostPetModelId);
            int fragment = row != null ? Tables.Int(row, "pet_pieces") : 0;
            if (fragment != 0 && TakeItems(new List<int[]> { new[] { fragment, Tables.Int(Tables.Row("itembase", fragment), "para4") } }))
            {
                Role.CompoundPets.Add(msg.ghostPetModelId);
                var pet = new SActivationGhostPetRsult1112();
                pet.specificInfo = CompoundPet(Role.CompoundPets.Count - 1);
                Send(1112, pet);
                ret.resultCode = 0;
            }
            Send(1221, ret);
        }
    }
}
