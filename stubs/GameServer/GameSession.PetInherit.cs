// Stand-in of the game's servers: the pet window's inheritance (its inherit button): a pet of the same quality hands its
// growth to the pet chosen (1775 -> 121, 1776).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// A pet's growth inherited: the source (out of the battle team, of the target's pet_color, grown: a level, rebirth,
        /// breakthrough or cultivation) hands its level, experience, rebirths, breakthroughs and cultivation to the target,
        /// and starts again at level 1, for petconfig's inherit_consume. Anything else is refused (false).
        /// </summary>
        void OnPetInherit(CGhostPetExtendsMsg1775 msg)
        {
            var ret = new SGhostPetExtendsResultMsg1776();
            int target = PetModel(msg.targetPetId);
            int source = PetModel(msg.srcPetId);
            PetGrowth from = source != 0 ? Growth(msg.srcPetId) : null;
            ret.result = target != 0 && from != null && msg.targetPetId != msg.srcPetId && !InBattle(msg.targetPetId) && !InBattle(msg.srcPetId)
                && Tables.Int(Tables.Row("pet", target), "pet_color") == Tables.Int(Tables.Row("pet", source), "pet_color")
                && (from.Level > 1 || from.Exp > 0 || from.Reborn > 0 || from.Breaks > 0 || from.Cultivated.Count > 0)
                && TakeItems(Tables.Costs(Tables.Rows("petconfig")[0]["inherit_consume"]));
            if (ret.result)
            {
                PetGrowth to = Growth(msg.targetPetId);
                to.Reborn = from.Reborn;
                to.Breaks = from.Breaks;
                to.Cultivated.Clear();
                foreach (KeyValuePair<int, int> added in from.Cultivated)
                {
                    to.Cultivated[added.Key] = added.Value;
                }
                SetPetLevel(msg.targetPetId, from.Level, from.Exp);
                Role.PetGrowths[msg.srcPetId] = new PetGrowth();
                SetPetLevel(msg.srcPetId, 1, 0);
                ret.targetPetInfo = PetSpecific(msg.targetPetId);
                ret.srcPetInfo = PetSpecific(msg.srcPetId);
            }
            Send(1776, ret);
        }

        /// <summary>Whether the role's pet is in its battle team (its first pet, at a place).</summary>
        bool InBattle(string id)
        {
            return id == Role.PetId && Role.PetPosition > 0;
        }

        /// <summary>A pet's level and experience (the role's first pet keeps them in RoleState.PetLevel, PetExp).</summary>
        void SetPetLevel(string id, int level, int exp)
        {
            PetGrowth growth = Growth(id);
            growth.Level = level;
            growth.Exp = exp;
            if (id == Role.PetId)
            {
                Role.PetLevel = level;
                Role.PetExp = exp;
            }
        }
    }
}
