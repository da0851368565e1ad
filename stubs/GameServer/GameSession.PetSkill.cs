// Stand-in of the game's servers: the pet window's skills (its aptitude tab's skill button): a skill learned from a skill
// book (1215 -> 121, 1216); the refine of a pet whose places are all taken (its refine button): a place kept locked (1278 ->
// 1279), the skills drawn anew (1211 -> 121, 1212) and the drawn ones saved (1213 -> 1214).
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

        /// <summary>
        /// A refine: a pet of the role whose places (petconfig randomskill_num) all hold skills draws a randomskill row at
        /// random for each place but the locked one, which keeps its skill, for petconfig's lockskill_expend_item: deft_expend
        /// of its pet_color and its count of skills, and lockskill_expend as well with a place locked. The drawing waits to be
        /// saved. Refused (code 1, with the drawing still waiting, if any) for another pet, a place free or too few items.
        /// </summary>
        void OnPetConcise(CGhostPetReRandomSkill1211 msg)
        {
            var ret = new SGhostPetReRandomSkillResult1212();
            ret.petId = msg.petId;
            ret.resultCode = 1;
            int model = PetModel(msg.petId);
            PetGrowth growth = Growth(msg.petId);
            if (model != 0 && growth.Skills.Count > 0 && FreeSkillPlace(msg.petId, model, new List<int>(growth.Skills.Keys)) == 0)
            {
                Dictionary<string, string> config = Tables.Rows("petconfig")[0];
                int color = Tables.Int(Tables.Row("pet", model), "pet_color");
                int count = ConciseCost(config["deft_expend"], color, growth.Skills.Count);
                if (growth.ConciseLock != 0)
                {
                    count += ConciseCost(config["lockskill_expend"], color, growth.Skills.Count);
                }
                if (TakeItems(new List<int[]> { new[] { Tables.Int(config, "lockskill_expend_item"), count } }))
                {
                    List<Dictionary<string, string>> skills = Tables.Rows("randomskill");
                    growth.ConciseResult.Clear();
                    foreach (KeyValuePair<int, int> learned in growth.Skills)
                    {
                        growth.ConciseResult[learned.Key] = learned.Key == growth.ConciseLock ? learned.Value : Tables.Int(skills[m_random.Next(skills.Count)], "id");
                    }
                    ret.resultCode = 0;
                }
            }
            foreach (KeyValuePair<int, int> drawn in growth.ConciseResult)
            {
                ret.ghostPetRandomResult.Add(new GhostPetRandomSkill { position = drawn.Key, randomSkillId = growth.Skills[drawn.Key], newRanDomSkillId = drawn.Value, isLock = drawn.Key == growth.ConciseLock });
            }
            Send(1212, ret);
        }

        /// <summary>The count of a refine's cost cell ("pet_color|count for one skill,for two,…;…") for the skills.</summary>
        static int ConciseCost(string cell, int color, int skills)
        {
            foreach (string part in cell.Split(';'))
            {
                string[] counts = part.Split('|');
                if (int.Parse(counts[0]) == color)
                {
                    return int.Parse(counts[1].Split(',')[skills - 1]);
                }
            }
            return 0;
        }

        /// <summary>The refine's drawing saved: its skills are the pet's; with none waiting, code 1.</summary>
        void OnPetConciseSave(CGhostPetReRandomSkillReplace1213 msg)
        {
            var ret = new SGhostPetReRandomSkillReplaceResult1214();
            ret.petId = msg.petId;
            ret.resultCode = 1;
            PetGrowth growth = PetModel(msg.petId) != 0 ? Growth(msg.petId) : null;
            if (growth != null && growth.ConciseResult.Count > 0)
            {
                foreach (KeyValuePair<int, int> drawn in growth.ConciseResult)
                {
                    growth.Skills[drawn.Key] = drawn.Value;
                }
                growth.ConciseResult.Clear();
                ret.resultCode = 0;
                ret.specificInfo = PetSpecific(msg.petId);
            }
            Send(1214, ret);
        }

        /// <summary>A place locked (type 1) for the refines, or the lock taken off (type 2): one place a pet, one that holds a
        /// skill. A drawing waiting is dropped. The answer is the pet's lock as it is (for another pet, none).</summary>
        void OnPetConciseLock(CLockAndUnLockRandomSkillPosition1278 msg)
        {
            PetGrowth growth = PetModel(msg.petId) != 0 ? Growth(msg.petId) : new PetGrowth();
            if (msg.type == 1 && growth.Skills.ContainsKey(msg.positionIndex))
            {
                growth.ConciseLock = msg.positionIndex;
            }
            else if (msg.type == 2)
            {
                growth.ConciseLock = 0;
            }
            growth.ConciseResult.Clear();
            Send(1279, new SLockAndUnLockRandomSkillPositionResult1279 { petId = msg.petId, type = growth.ConciseLock != 0 ? 1 : 2, loocpositionIndex = growth.ConciseLock });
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
