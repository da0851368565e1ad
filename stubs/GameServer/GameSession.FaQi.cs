// Stand-in of the game's servers: the instruments (sacrifice_instrument, sacrifice_instrument_up,
// sacrifice_instrument_skillup): the role's instruments and their skills on entering, raising one with the items its
// level costs, and raising one of its skills with the items of the skill's level.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's instruments, which the instrument window lists when it opens (the client never asks).</summary>
        void EnteredFaQi()
        {
            var ret = new SSacrificeInstrumentInfoMsg2637();
            foreach (Dictionary<string, string> row in Tables.Rows("sacrifice_instrument"))
            {
                var info = new SacrificeInfo();
                info.sacrificeId = Tables.Int(row, "id");
                info.levelVaue = Role.FaQiLevel(info.sacrificeId);
                foreach (KeyValuePair<int, int> prop in Role.FaQiProps(info.sacrificeId))
                {
                    info.sacrificeProps.Add(new SacrificeProp { SacrificePropId = prop.Key, propValue = prop.Value });
                }
                foreach (int skill in FaQiSkills(row))
                {
                    info.sacrificeSkillInfos.Add(FaQiSkill(info.sacrificeId, skill));
                }
                ret.sacrificeInfos.Add(info);
            }
            Send(2637, ret);
        }

        /// <summary>
        /// Raising an instrument: the items of its level's levelup_cost leave the bag and it takes the next row of the
        /// same instrument. Past its last row, or without the items, nothing changes.
        /// </summary>
        void OnStrengthenSacrifice(CStrengthenSacrificeMsg2638 msg)
        {
            var ret = new SStrengthenSacrificeResultMsg2639();
            ret.sacrificeId = msg.sacrificeId;
            Dictionary<string, string> level = Tables.Row("sacrifice_instrument", msg.sacrificeId) != null
                ? Tables.Row("sacrifice_instrument_up", Role.FaQiLevel(msg.sacrificeId)) : null;
            Dictionary<string, string> next = level != null ? Tables.Row("sacrifice_instrument_up", Tables.Int(level, "id") + 1) : null;
            List<int[]> costs = level != null ? Tables.Costs(level["levelup_cost"]) : new List<int[]>();
            ret.result = next != null && Tables.Int(next, "sacrifice_instrument_id") == msg.sacrificeId
                && TakeItems(costs);
            if (ret.result)
            {
                Role.FaQiLevels[msg.sacrificeId] = Tables.Int(next, "id");
            }
            ret.newLevel = Role.FaQiLevel(msg.sacrificeId);
            Send(2639, ret);
        }

        /// <summary>The skills of an instrument's row (skill_id, read as the client reads it: ids split at ',' and ':').</summary>
        static List<int> FaQiSkills(Dictionary<string, string> instrument)
        {
            return new List<string>(instrument["skill_id"].Split(new[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries)).ConvertAll(int.Parse);
        }

        /// <summary>An instrument's skill at the role's level, with the properties of that level (its skillup_prop's part for
        /// it, "level;property:value,…"; none at level 0).</summary>
        SacrificeSkillInfo FaQiSkill(int instrument, int skill)
        {
            var info = new SacrificeSkillInfo { skillId = skill, skillLevel = Role.FaQiSkillLevel(instrument, skill) };
            string[] levels = Tables.Row("sacrifice_instrument_skillup", skill)["skillup_prop"].Split('|');
            if (info.skillLevel > 0 && info.skillLevel <= levels.Length)
            {
                foreach (int[] prop in Tables.Costs(levels[info.skillLevel - 1].Substring(levels[info.skillLevel - 1].IndexOf(';') + 1)))
                {
                    info.sacrificeSkillProps.Add(new SacrificeProp { SacrificePropId = prop[0], propValue = prop[1] });
                }
            }
            return info;
        }

        /// <summary>
        /// Raising an instrument's skill: below its last level (one a part of skillup_condition), with the instrument's
        /// stage (its level row's level, less one, as the window compares it) at the next level's condition, the items of
        /// the level's part of skillup_cost leave the bag and the skill takes the next level. Else nothing changes (result
        /// false).
        /// </summary>
        void OnFaQiSkillLevelUp(CSkillLeveUpMsg2640 msg)
        {
            var ret = new SSkillLeveUpResultMsg2641 { sacrificeId = msg.sacrificeId, skillId = msg.skillId };
            Dictionary<string, string> instrument = Tables.Row("sacrifice_instrument", msg.sacrificeId);
            Dictionary<string, string> skill = instrument != null && FaQiSkills(instrument).Contains(msg.skillId)
                ? Tables.Row("sacrifice_instrument_skillup", msg.skillId) : null;
            int level = Role.FaQiSkillLevel(msg.sacrificeId, msg.skillId);
            if (skill != null)
            {
                string[] needs = skill["skillup_condition"].Split(new[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
                string[] costs = skill["skillup_cost"].Split('|');
                int stage = Tables.Int(Tables.Row("sacrifice_instrument_up", Role.FaQiLevel(msg.sacrificeId)), "level") - 1;
                ret.result = level < needs.Length && level < costs.Length && stage >= int.Parse(needs[level])
                    && TakeItems(Tables.Costs(costs[level]));
            }
            if (ret.result)
            {
                Role.FaQiSkillLevels[(msg.sacrificeId, msg.skillId)] = level + 1;
            }
            ret.newLevel = Role.FaQiSkillLevel(msg.sacrificeId, msg.skillId);
            Send(2641, ret);
        }
    }
}
