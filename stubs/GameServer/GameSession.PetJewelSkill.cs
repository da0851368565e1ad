// Stand-in of the game's servers: a pet's jewel skill (the pet row's diamond_skill, from the details' jewel skill): its
// level raised (2673 -> 121, 2674).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The jewel skill of the role's pet whose row names one (its diamond_skill, at its level), else null.</summary>
        GhostPetSkill PetJewelSkill(string id)
        {
            int skill = Tables.Int(Tables.Row("pet", PetModel(id)), "diamond_skill");
            return skill != 0 ? new GhostPetSkill { skillId = skill, skillLevel = Growth(id).Jewel } : null;
        }

        /// <summary>
        /// A jewel skill raised: the cost of its level in petconfig's diamondskill_consume ("level;item:count,…") leaves
        /// the bag and it is of the next level. A pet without one, a level with no cost (the last), or too few items, is
        /// refused.
        /// </summary>
        void OnPetJewelSkillUp(CGhostPetUpDiamondSkill2673 msg)
        {
            var ret = new SGhostPetUpDiamondSkill2674();
            ret.GhostPetUpId = msg.GhostPetUpId;
            GhostPetSkill skill = PetModel(msg.GhostPetUpId) != 0 ? PetJewelSkill(msg.GhostPetUpId) : null;
            string cost = null;
            foreach (string level in Tables.Rows("petconfig")[0]["diamondskill_consume"].Split(','))
            {
                if (skill != null && level.StartsWith(skill.skillLevel + ";"))
                {
                    cost = level.Substring(level.IndexOf(';') + 1);
                }
            }
            ret.isSuccess = cost != null && TakeItems(Tables.Costs(cost));
            if (ret.isSuccess)
            {
                ret.DiamondSkillLeve = ++Growth(msg.GhostPetUpId).Jewel;
            }
            Send(2674, ret);
        }
    }
}
