// Stand-in of the game's servers: the pet window's skills (its aptitude tab's skill button): a skill learned from a skill
// book (1215 -> 121, 1216).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// A skill learned: a skill book of the bag (itembase para4: its randomskill row) leaves it, with petconfig's
        /// lockskill_expend2 for as many places as are kept locked, and its skill takes the pet's first free place (petconfig randomskill_num: the places of its pet_color), or, all taken, one of those not
        /// locked at random; the answer carries the pet and the place. A pet the role does not have, another item, or no
        /// place, is code 1.
        /// </summary>
        void OnPetLearnSkill(CGhostPetLearnRandomSkill1215 msg)
        {
            var ret = new SGhostPetLearnRandomSkillResult1216();
            ret.petId = msg.petId;
            ret.resultCode = 1;
            int model = PetModel(msg.petId);
            Dictionary<string, string> book = Tables.Row("itembase", msg.itemId);
            int skill = book != null && Tables.Int(book, "type") == 38 ? Tables.Int(book, "para4") : 0;
            int place = model != 0 && Tables.Row("randomskill", skill) != null ? FreeSkillPlace(msg.petId, model, msg.lockPosition) : 0;
            var costs = new List<int[]> { new[] { msg.itemId, 1 } };
            List<int[]> lockCosts = Tables.Costs(Tables.Rows("petconfig")[0]["lockskill_expend2"]);
            if (msg.lockPosition.Count > 0 && msg.lockPosition.Count <= lockCosts.Count)
            {
                costs.Add(lockCosts[msg.lockPosition.Count - 1]);
            }
            if (place != 0 && TakeItems(costs))
            {
                Growth(msg.petId).Skills[place] = skill;
                ret.resultCode = 0;
                ret.bePlacedIndex = place;
                ret.specificInfo = PetSpecific(msg.petId);
            }
            Send(1216, ret);
        }

        /// <summary>The place a pet's new skill takes: its first free place, else one not locked at random, 0 for none.</summary>
        int FreeSkillPlace(string id, int model, List<int> locked)
        {
            int[] places = Tables.Costs(Tables.Rows("petconfig")[0]["randomskill_num"]).Find(p => p[0] == Tables.Int(Tables.Row("pet", model), "pet_color"));
            var open = new List<int>();
            for (int place = 1; places != null && place <= places[1]; place++)
            {
                if (!Growth(id).Skills.ContainsKey(place))
                {
                    return place;
                }
                if (!locked.Contains(place))
                {
                    open.Add(place);
                }
            }
            return open.Count > 0 ? open[m_random.Next(open.Count)] : 0;
        }
    }
}
