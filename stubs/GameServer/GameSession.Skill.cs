// Stand-in of the game's servers: the role's skills, sent on entering the world (the plan in use's skills as the set panel
// placed them, or the first four career skills, in the skill bar's positions 10001-10004; each with its hexagrams, rune and cast cost, then the rune plans:
// GameSession.Hexagrams.cs); a skill's level-up, answered from the game's skill level table (skilllv: row skill id * 1000 +
// level, the role level its next level needs and what it costs, "item:count,…", a coin's item counting its coins); a
// cast, answered to the role and shown to the others in its map.
using System.Collections.Generic;
using System.Text.Json;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int FirstSkillPosition = 10001;
        const int SkillPositions = 4;
        /// <summary>The itembase type of a coin's item (its subtype is the coin type).</summary>
        const int CoinItemType = 100;

        void EnteredSkills()
        {
            var ret = new SRoleSkillUpdateMsg310();
            foreach (int skillId in Role.Skills.Keys)
            {
                ret.skills.Add(SkillInfo(skillId));
            }
            List<SkillPositionInfo> placed;
            if (Role.PlanPlaces.TryGetValue(Role.SkillPlan, out placed))
            {
                ret.skillPositionInfos.AddRange(placed);
            }
            else
            {
                foreach (int skillId in Role.CareerSkills("professional_skill_ids"))
                {
                    if (ret.skillPositionInfos.Count < SkillPositions)
                    {
                        var position = new SkillPositionInfo();
                        position.position = FirstSkillPosition + ret.skillPositionInfos.Count;
                        position.skillId = skillId;
                        ret.skillPositionInfos.Add(position);
                    }
                }
            }
            Send(310, ret);
            SendRunePlans();
        }

        SkillUpdateInfo SkillInfo(int skillId)
        {
            var info = new SkillUpdateInfo();
            info.id = skillId;
            info.level = Role.Skills[skillId];
            Dictionary<int, int> hexagrams;
            if (Role.Hexagrams.TryGetValue(skillId, out hexagrams))
            {
                foreach (KeyValuePair<int, int> hexagram in hexagrams)
                {
                    info.hexagrams.Add(new HexagramsInfo { hexagramId = hexagram.Key, level = hexagram.Value });
                }
            }
            int rune;
            Role.RunePlans[Role.RunePlan].TryGetValue(skillId, out rune);
            info.CurrUseHexagramId = rune;
            // The cast's cost as the skill's row names it (z_skillmodel's consumetype: 0 energy, 1 health; consumevalue).
            JsonElement? row = Tables.JsonRow("z_skillmodel", skillId);
            JsonElement cost;
            if (row != null && row.Value.TryGetProperty("consumevalue", out cost))
            {
                info.costinfo = new SkillCostInfo { costType = row.Value.GetProperty("consumetype").GetInt32(), value = cost.GetProperty("value").GetString() };
            }
            return info;
        }

        /// <summary>
        /// The skill's next level (every skill of the role's that can, for isAuto): the role's level reaches the level
        /// row's levelup_req, the role holds its levelup_cost (taken) and the table has the next level.
        /// </summary>
        void OnSkillUpLevel(CRoleSkillUpLevelMsg375 msg)
        {
            var ret = new SSkillUpLevelResultMsg376();
            foreach (int skillId in msg.isAuto ? new List<int>(Role.Skills.Keys) : new List<int> { msg.skillId })
            {
                if (Role.Skills.ContainsKey(skillId) && UpLevel(skillId))
                {
                    if (msg.isAuto)
                    {
                        ret.skillAutoUp.Add(SkillInfo(skillId));
                    }
                    else
                    {
                        ret.skilllevelUp = SkillInfo(skillId);
                    }
                }
            }
            ret.result = ret.skilllevelUp != null || ret.skillAutoUp.Count > 0;
            Send(376, ret);
        }

        bool UpLevel(int skillId)
        {
            int level = Role.Skills[skillId];
            Dictionary<string, string> row = Tables.Row("skilllv", skillId * 1000 + level);
            if (row == null || Tables.Row("skilllv", skillId * 1000 + level + 1) == null || Role.Info.level < Tables.Int(row, "levelup_req"))
            {
                return false;
            }
            var costs = new List<int[]>();
            foreach (int[] pair in Tables.Costs(row["levelup_cost"]))
            {
                Dictionary<string, string> item = Tables.Row("itembase", pair[0]);
                // Coins by their coin type, items by their id.
                int coin = item != null && Tables.Int(item, "type") == CoinItemType ? Tables.Int(item, "subtype") : 0;
                costs.Add(new[] { pair[0], pair[1], coin });
            }
            if (!costs.TrueForAll(c => (c[2] > 0 ? Role.Coin(c[2]) : Role.Count(c[0])) >= c[1]))
            {
                return false;
            }
            foreach (int[] cost in costs)
            {
                if (cost[2] > 0)
                {
                    AddCoin(cost[2], -cost[1]);
                }
                else
                {
                    TakeItem(cost[0], cost[1]);
                }
            }
            Role.Skills[skillId] = level + 1;
            return true;
        }

        /// <summary>A cast of one of the role's skills: its result to the role, the cast to the others in its map, its hit (combat, or a fight between roles).</summary>
        void OnUseSkill(CUseSkillMsg29 msg)
        {
            int level = 0;
            var ret = new SUseSkillResultMsg30();
            ret.skillId = msg.skillId;
            ret.result = Role != null && Role.Skills.TryGetValue(msg.skillId, out level) ? 1 : 0;
            Send(30, ret);
            if (ret.result == 0)
            {
                return;
            }
            var cast = new BUseSkillMsg31();
            cast.useId = Role.Info.roleId;
            cast.skillId = msg.skillId;
            cast.targetId = msg.targetId;
            cast.targetPos = msg.targetPos;
            cast.dir = msg.dir;
            cast.microFollow = msg.microFollow;
            cast.shiftPos = msg.shiftPos;
            cast.level = level;
            SendToOthers(31, cast);
            HitTarget(msg);
            HitFight(msg);
            HitRival(msg);
            HitCart(msg);
            HitUnionRival(msg);
        }
    }
}
