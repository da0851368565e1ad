// Stand-in of the game's servers: the pet window's formation (its aptitude tab's formation button): another pet of the
// role set in an eye of a pet's formation (1765 -> 1766) and taken out (1767 -> 1768), and the formation raised with its
// five eyes set (1769 -> 121, 1770). A pet set in an eye leaves the pet list until it is taken out.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The pet whose formation holds the pet of that sprite id in an eye, or null.</summary>
        string PetHolder(string id)
        {
            foreach (KeyValuePair<string, PetGrowth> pet in Role.PetGrowths)
            {
                if (pet.Value.Eyes.ContainsValue(id))
                {
                    return pet.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// A pet set in an eye of the target's formation: an empty eye whose pet_formation property_material
        /// ("quality:pet or -1:rebirths" an eye) the pet meets, a pet of the role other than the target, out of the battle
        /// team and in no eye. Anything else is refused (false).
        /// </summary>
        void OnPetIntoFormation(CUpPositionGPMsg1765 msg)
        {
            var ret = new SUpPositionGPResultMsg1766();
            ret.positionIndex = msg.positionIndex;
            int target = PetModel(msg.targetPetId);
            int model = PetModel(msg.srcPetId);
            Dictionary<string, string> row = target != 0 ? Tables.Row("pet_formation", Growth(msg.targetPetId).Formation) : null;
            string[] needs = row != null ? Cell(row, "property_material").Split(',') : new string[0];
            string[] need = msg.positionIndex >= 0 && msg.positionIndex < needs.Length ? needs[msg.positionIndex].Split(':') : null;
            ret.result = need != null && model != 0 && msg.srcPetId != msg.targetPetId && !Growth(msg.targetPetId).Eyes.ContainsKey(msg.positionIndex)
                && PetHolder(msg.srcPetId) == null && (msg.srcPetId != Role.PetId || Role.PetPosition == 0)
                && Tables.Int(Tables.Row("pet", model), "pet_color") == int.Parse(need[0]) && (need[1] == "-1" || int.Parse(need[1]) == model)
                && Growth(msg.srcPetId).Reborn >= int.Parse(need[2]);
            if (ret.result)
            {
                Growth(msg.targetPetId).Eyes[msg.positionIndex] = msg.srcPetId;
                ret.gpInfo = PetSpecific(msg.targetPetId);
                ret.srcgpInfo = PetSpecific(msg.srcPetId);
            }
            Send(1766, ret);
        }

        /// <summary>The pet of an eye of the target's formation taken out (it is listed again); an empty eye is refused.</summary>
        void OnPetOutOfFormation(CDownPositionGPMsg1767 msg)
        {
            var ret = new SUpPositionGPResultMsg1768();
            string pet = null;
            ret.result = PetModel(msg.targetPetId) != 0 && Growth(msg.targetPetId).Eyes.TryGetValue(msg.positionIndex, out pet);
            if (ret.result)
            {
                Growth(msg.targetPetId).Eyes.Remove(msg.positionIndex);
                ret.gpInfo = PetSpecific(msg.targetPetId);
                ret.srcgpInfo = PetSpecific(pet);
            }
            Send(1768, ret);
        }

        /// <summary>
        /// A formation raised: with its five eyes set, below its pet row's formation_levelmax and with a next pet_formation
        /// row, its levelup_consume leaves the bag and the pet's formation is the next row. Anything else is refused.
        /// </summary>
        void OnPetFormationUp(CPositionUpLevelMsg1769 msg)
        {
            var ret = new SPositionUpLevelResultMsg1770();
            int model = PetModel(msg.petId);
            Dictionary<string, string> row = model != 0 ? Tables.Row("pet_formation", Growth(msg.petId).Formation) : null;
            ret.result = row != null && Growth(msg.petId).Eyes.Count == 5 && Tables.Row("pet_formation", Growth(msg.petId).Formation + 1) != null
                && Tables.Int(row, "level") < (int)float.Parse(Cell(Tables.Row("pet", model), "formation_levelmax"))
                && TakeItems(Tables.Costs(Cell(row, "levelup_consume")));
            if (ret.result)
            {
                Growth(msg.petId).Formation++;
                ret.gpInfo = PetSpecific(msg.petId);
            }
            Send(1770, ret);
        }
    }
}
