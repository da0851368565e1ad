// Stand-in of the game's servers: the pet window's cultivation (its aptitude tab's cultivate button): a pet cultivated
// (1107 -> 121, 1108) and broken through (1109 -> 121, 1110).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// A pet cultivated: the items of its pet row's train_expend for its breakthroughs leave the bag and each of its
        /// properties that has not reached its limit gains one; the answer carries them and their power. A pet the role does
        /// not have, one whose properties are all at their limits, or too few items, is code 1.
        /// </summary>
        void OnPetCultivate(CGhostPetCulTure1107 msg)
        {
            var ret = new SGhostPetCulTureResult1108();
            ret.beCulturePetId = msg.petId;
            ret.resultCode = 1;
            int model = PetModel(msg.petId);
            List<GhostPetProperty> properties = model != 0 ? PetProperties(msg.petId) : new List<GhostPetProperty>();
            if (properties.Exists(p => p.value < p.maxValue)
                && TakeItems(Staged(Cell(Tables.Row("pet", model), "train_expend"), Growth(msg.petId).Breaks)))
            {
                PetGrowth growth = Growth(msg.petId);
                foreach (GhostPetProperty property in properties)
                {
                    if (property.value < property.maxValue)
                    {
                        int added;
                        growth.Cultivated.TryGetValue(property.proId, out added);
                        growth.Cultivated[property.proId] = added + 1;
                    }
                }
                ret.resultCode = 0;
                ret.isSuccess = true;
                ret.newProperties.AddRange(PetProperties(msg.petId));
                ret.battlePower = PetPower(ret.newProperties);
            }
            Send(1108, ret);
        }

        /// <summary>
        /// A pet broken through: with breakthroughs left for its rebirths (its pet row's max_break_times, "rebirths:count"),
        /// the items of its break_expend for its breakthroughs leave the bag and it has one more (its properties' limits are
        /// the next break_limit). Anything else is code 1.
        /// </summary>
        void OnPetBreakThrough(CGhostPetBreach1109 msg)
        {
            var ret = new SGhostPetBreachResult1110();
            ret.resultCode = 1;
            int model = PetModel(msg.petId);
            Dictionary<string, string> row = model != 0 ? Tables.Row("pet", model) : null;
            PetGrowth growth = row != null ? Growth(msg.petId) : null;
            int[] breaks = growth != null ? Tables.Costs(Cell(row, "max_break_times")).Find(b => b[0] == growth.Reborn) : null;
            if (breaks != null && growth.Breaks < breaks[1] && TakeItems(Staged(Cell(row, "break_expend"), growth.Breaks)))
            {
                growth.Breaks++;
                ret.resultCode = 0;
                ret.ghostPetSpecInfo = PetSpecific(msg.petId);
            }
            Send(1110, ret);
        }
    }
}
