// Stand-in of the game's servers: the role's skills and their levels. A role has the skills of its career's rolebase row
// (its normal attacks skill_ids, its career skills professional_skill_ids) from level 1.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's skills: skill id to level.</summary>
        public readonly Dictionary<int, int> Skills = new Dictionary<int, int>();

        /// <summary>The hexagrams (runes) the role opened on its skills: skill id to hexagram id to level.</summary>
        public readonly Dictionary<int, Dictionary<int, int>> Hexagrams = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>The rune plan in use (1 or 2).</summary>
        public int RunePlan = 1;

        /// <summary>The skill plan in use (1 or 2).</summary>
        public int SkillPlan = 1;

        /// <summary>Each skill plan's skills in the skill bar's places, as the set panel placed them: plan to its places (a plan
        /// not placed holds the career skills in order).</summary>
        public readonly Dictionary<int, List<message.SkillPositionInfo>> PlanPlaces = new Dictionary<int, List<message.SkillPositionInfo>>();

        /// <summary>Each rune plan's rune on a skill: plan to skill id to hexagram id.</summary>
        public readonly Dictionary<int, Dictionary<int, int>> RunePlans = new Dictionary<int, Dictionary<int, int>>
        {
            { 1, new Dictionary<int, int>() },
            { 2, new Dictionary<int, int>() },
        };

        void GiveCareerSkills()
        {
            foreach (int id in CareerSkills("skill_ids"))
            {
                Skills[id] = 1;
            }
            foreach (int id in CareerSkills("professional_skill_ids"))
            {
                Skills[id] = 1;
            }
        }

        /// <summary>The skill ids of a column of the role's career row.</summary>
        public List<int> CareerSkills(string column)
        {
            var ids = new List<int>();
            Dictionary<string, string> career = Tables.Row("rolebase", Info.careerId);
            string text;
            if (career != null && career.TryGetValue(column, out text))
            {
                foreach (string id in text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    ids.Add(int.Parse(id));
                }
            }
            return ids;
        }
    }
}
