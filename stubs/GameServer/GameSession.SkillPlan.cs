// Stand-in of the game's servers: the skill plan chosen in the settings' fight board (type 1; type 2 the skill jewels',
// the runes' plan), open from gameconfig's second_skill (second_rune) level, as the client checks it; the role keeps it
// (sent with the rune plans on entering, SRoleSkillPlanMsg2734). The skill window's set panel places a plan's skills in the
// skill bar's places (CChangeSkillPlanPositionMsg2730): the plan, open at the role's level, is in use with them, which the
// role keeps (SChangeSkillPlanPositionResultMsg2731; its places on entering).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The plan asked (1 or 2) becomes the role's when the role's level reaches the level of the plan's type.</summary>
        void OnUpdateSkillPlan(CUpdateSkillPlanMsg2728 msg)
        {
            Dictionary<string, string> config = Tables.Rows("gameconfig")[0];
            var ret = new SUpdateSkillPlanMsg2729();
            ret.planId = msg.planId;
            ret.type = msg.type;
            ret.isSuccess = (msg.type == 1 || msg.type == 2) && (msg.planId == 1 || msg.planId == 2)
                && Role.Info.level >= Tables.Int(config, msg.type == 1 ? "second_skill" : "second_rune");
            if (ret.isSuccess && msg.type == 1)
            {
                Role.SkillPlan = msg.planId;
            }
            else if (ret.isSuccess)
            {
                Role.RunePlan = msg.planId;
            }
            Send(2729, ret);
        }

        /// <summary>A plan's places (the set panel's Finish): each a career skill of the role in one of the skill bar's four places,
        /// in a plan open at the role's level; else nothing is answered.</summary>
        void OnChangeSkillPlanPosition(CChangeSkillPlanPositionMsg2730 msg)
        {
            List<int> career = Role.CareerSkills("professional_skill_ids");
            bool ok = (msg.planId == 1 || msg.planId == 2 && Role.Info.level >= Tables.Int(Tables.Rows("gameconfig")[0], "second_skill"))
                && msg.skillPositionInfos.TrueForAll(place => career.Contains(place.skillId)
                    && place.position >= FirstSkillPosition && place.position < FirstSkillPosition + SkillPositions);
            if (!ok)
            {
                return;
            }
            Role.SkillPlan = msg.planId;
            Role.PlanPlaces[msg.planId] = new List<SkillPositionInfo>(msg.skillPositionInfos);
            var ret = new SChangeSkillPlanPositionResultMsg2731 { planId = msg.planId, type = 0 };
            ret.skillPositionInfos.AddRange(msg.skillPositionInfos);
            Send(2731, ret);
        }
    }
}
