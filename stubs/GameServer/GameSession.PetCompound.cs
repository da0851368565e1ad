// Stand-in of the game's servers: a pet synthesized (2041 -> 121, 1112, 2042): the pet_compound row of the pet asked for
// takes its material_item ("item:count") and the fragments chosen (material_debris_num at least) from the bag and gives
// the pet; the material pets its material_pet names are none of the role's (none but its one pet), so a row that names
// any is refused.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnPetCompound(CGhostPetCompound2041 msg)
        {
            var ret = new SGhostPetCompound2042();
            ret.parentPetId = msg.parentPetId;
            Dictionary<string, string> row = Tables.Rows("pet_compound").Find(r => Tables.Int(r, "pet_id") == msg.parentPetId);
            List<int[]> costs = row != null ? Tables.Costs(row["material_item"]) : null;
            int fragments = 0;
            foreach (ItemInfo item in msg.items)
            {
                costs?.Add(new[] { item.itemModelId, item.itemNum });
                fragments += item.itemNum;
            }
            ret.isSuccess = row != null && row["material_pet"] == "" && msg.childPetIds.Count == 0
                && fragments >= Tables.Int(row, "material_debris_num") && TakeItems(costs);
            if (ret.isSuccess)
            {
                Role.CompoundPets.Add(msg.parentPetId);
                var pet = new SActivationGhostPetRsult1112();
                pet.specificInfo = CompoundPet(Role.CompoundPets.Count - 1);
                Send(1112, pet);
            }
            Send(2042, ret);
        }
    }
}
