// Stand-in of the game's servers: the skills' hexagrams (runes; z_skillmodel's skillHexagrams, the tables hexagrams and
// hexagramslv, whose row is a hexagram id * 100 + level). The role's opened hexagrams go with its skills at their level,
// with the rune of the plan in use on each (SRoleSkillUpdateMsg310), and its rune plans after them (SRoleSkillPlanMsg2734:
// the plan in use and the other plan's runes). A hexagram opened (CSkillOpenHexagramMsg381) on one of the role's skills,
// not yet open, its level-0 row's levelup_req met (type 1: the role's level; type 3: a task handed in, whose count the
// client asks for, CGetTaskFinishCountMsg428 -> STaskFinishCountMsg429) and its levelup_cost taken (121), is at
// level 1 (SSkillHexagramOpenMsg382). A plan's runes (CSkillHexagramsPlanUseMsg2732), each one the role opened on that
// skill or none (0), are kept and the plan is in use (SSkillHexagramsPlanUseResultMsg2733).
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The hexagram requirement of the role's level (E_HexaLevelupReqType.RoleLevel).</summary>
        const int HexagramLevelReq = 1;
        const int HexagramTaskReq = 3;

        /// <summary>How often the role handed the task in: once, for a task of its chain it submitted.</summary>
        int TaskHandedIn(int taskId)
        {
            TaskInfo task;
            return Role.Tasks.TryGetValue(taskId, out task) && task.state == 4 ? 1 : 0;
        }

        void OnTaskFinishCount(CGetTaskFinishCountMsg428 msg)
        {
            var ret = new STaskFinishCountMsg429();
            foreach (int taskId in msg.taskIds)
            {
                ret.TaskFinishCount.Add(new TaskFinishCount { taskIds = taskId, counts = Role == null ? 0 : TaskHandedIn(taskId) });
            }
            Send(429, ret);
        }

        /// <summary>The rune plans, after the skills: the plan in use, the other plan's rune on each skill (and the role's skill plan in use, the other's skills as placed, else the career skills).</summary>
        void SendRunePlans()
        {
            var ret = new SRoleSkillPlanMsg2734();
            ret.hexagramsPlanId = Role.RunePlan;
            ret.skillPlanId = Role.SkillPlan;
            List<SkillPositionInfo> placed;
            ret.skillIds.AddRange(Role.PlanPlaces.TryGetValue(3 - Role.SkillPlan, out placed)
                ? placed.OrderBy(place => place.position).Select(place => place.skillId) : Role.CareerSkills("professional_skill_ids"));
            foreach (int skillId in Role.Skills.Keys)
            {
                int rune;
                Role.RunePlans[3 - Role.RunePlan].TryGetValue(skillId, out rune);
                ret.skillHexagramsInfo.Add(new SkillHexagramsInfo { skillId = skillId, hexagramsId = rune });
            }
            Send(2734, ret);
        }

        int HexagramLevel(int skillId, int hexagramId)
        {
            Dictionary<int, int> hexagrams;
            int level;
            return Role.Hexagrams.TryGetValue(skillId, out hexagrams) && hexagrams.TryGetValue(hexagramId, out level) ? level : 0;
        }

        void OnSkillOpenHexagram(CSkillOpenHexagramMsg381 msg)
        {
            Dictionary<string, string> row = Tables.Row("hexagramslv", msg.hexagramId * 100);
            bool open = row != null && Role.Skills.ContainsKey(msg.skillId) && HexagramLevel(msg.skillId, msg.hexagramId) == 0
                && Tables.Costs(row["levelup_req"]).TrueForAll(req => (req[0] != HexagramLevelReq || Role.Info.level >= req[1])
                    && (req[0] != HexagramTaskReq || TaskHandedIn(req[1]) > 0))
                && TakeItems(Tables.Costs(row["levelup_cost"]));
            if (open)
            {
                if (!Role.Hexagrams.ContainsKey(msg.skillId))
                {
                    Role.Hexagrams.Add(msg.skillId, new Dictionary<int, int>());
                }
                Role.Hexagrams[msg.skillId][msg.hexagramId] = 1;
            }
            Send(382, new SSkillHexagramOpenMsg382 { result = open, skillId = msg.skillId, hexagramId = msg.hexagramId });
        }

        void OnSkillHexagramsPlanUse(CSkillHexagramsPlanUseMsg2732 msg)
        {
            var ret = new SSkillHexagramsPlanUseResultMsg2733();
            ret.planId = msg.planId;
            ret.result = Role.RunePlans.ContainsKey(msg.planId)
                && msg.plans.TrueForAll(plan => plan.hexagramsId == 0 || HexagramLevel(plan.skillId, plan.hexagramsId) > 0);
            if (ret.result)
            {
                Role.RunePlan = msg.planId;
                foreach (SkillHexagramsInfo plan in msg.plans)
                {
                    Role.RunePlans[msg.planId][plan.skillId] = plan.hexagramsId;
                    ret.plans.Add(new SkillHexagramsPlanUseResultPlan { skillId = plan.skillId, hexagramsId = plan.hexagramsId });
                }
            }
            Send(2733, ret);
        }
    }
}
