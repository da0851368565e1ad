// Stand-in of the game's servers: the skill frame's talents, their levels saved and washed, answered from the role's
// state, its talent points (E_CoinType.Talent) and the talent tables (rolebase's talent trees, talenttree, talent, talentlv).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The coin of the talent points (E_CoinType.Talent).</summary>
        const int TalentPoint = 11;
        /// <summary>What a wash after the first takes (the talent window's reset item).</summary>
        const int TalentWashItem = 50000028;

        /// <summary>The role's points left, its trees with the points each holds, its talents' levels and its washes.</summary>
        void OnTalentInfo(CGetTalentInfoMsg331 msg)
        {
            var ret = new SSendTalentInfoMsg332();
            ret.leftPoint = Role.Coin(TalentPoint);
            ret.talentTypeInfo.AddRange(TalentTypes());
            ret.talentInfo.AddRange(TalentLevels());
            ret.washNum = Role.TalentWashes;
            Send(332, ret);
        }

        /// <summary>
        /// The levels the window raised: each talent of the role's trees, at most its max_lv, open at the role's level
        /// (open_level) and with its pre_req talent at that level, for the talentlv rows' spend_num from its level to the new
        /// one, all in the role's points. Else nothing changes, succ false.
        /// </summary>
        void OnTalentLevelUp(CTalentLevelUpMsg333 msg)
        {
            var ret = new STalentLevelUpResultMsg334();
            var levels = new Dictionary<int, int>(Role.Talents);
            int cost = 0;
            ret.succ = msg.talentId.Count == msg.talentLv.Count;
            for (int i = 0; ret.succ && i < msg.talentId.Count; i++)
            {
                Dictionary<string, string> talent = TalentTrees().Contains(msg.talentId[i]) ? Tables.Row("talent", msg.talentId[i]) : null;
                int level = TalentLevel(levels, msg.talentId[i]);
                ret.succ = talent != null && msg.talentLv[i] >= level && msg.talentLv[i] <= Tables.Int(talent, "max_lv") && Tables.Int(talent, "open_level") <= Role.Info.level;
                for (; ret.succ && level < msg.talentLv[i]; level++)
                {
                    cost += TalentSpend(talent, level);
                }
                levels[msg.talentId[i]] = msg.talentLv[i];
            }
            for (int i = 0; ret.succ && i < msg.talentId.Count; i++)
            {
                string[] pre = Tables.Row("talent", msg.talentId[i])["pre_req"].Split(':');
                ret.succ = pre.Length < 2 || TalentLevel(levels, int.Parse(pre[0])) >= int.Parse(pre[1]);
            }
            ret.succ = ret.succ && cost <= Role.Coin(TalentPoint);
            if (ret.succ)
            {
                foreach (KeyValuePair<int, int> level in levels)
                {
                    Role.Talents[level.Key] = level.Value;
                }
                AddCoin(TalentPoint, -cost);
                ret.leftPoint = Role.Coin(TalentPoint);
                ret.talentTypeInfo.AddRange(TalentTypes());
                ret.talentInfo.AddRange(TalentLevels());
            }
            Send(334, ret);
        }

        /// <summary>
        /// Every talent back to level 0 and its points back to the role; a wash after the first takes one reset item. Without
        /// a level to wash or the item, succ false.
        /// </summary>
        void OnTalentWash(CTalentWashMsg335 msg)
        {
            var ret = new STalentWashResultMsg336();
            int points = 0;
            foreach (KeyValuePair<int, int> level in Role.Talents)
            {
                for (int i = 0; i < level.Value; i++)
                {
                    points += TalentSpend(Tables.Row("talent", level.Key), i);
                }
            }
            ret.succ = Role.Talents.Count > 0 && (Role.TalentWashes == 0 || TakeItems(new List<int[]> { new[] { TalentWashItem, 1 } }));
            if (ret.succ)
            {
                Role.Talents.Clear();
                Role.TalentWashes++;
                AddCoin(TalentPoint, points);
            }
            ret.leftPoint = Role.Coin(TalentPoint);
            ret.washNum = Role.TalentWashes;
            Send(336, ret);
        }

        /// <summary>The talents of the role's career's trees (rolebase talent: talenttree ids).</summary>
        List<int> TalentTrees()
        {
            var talents = new List<int>();
            foreach (int tree in TreeIds())
            {
                talents.AddRange(Array.ConvertAll(Tables.Row("talenttree", tree)["talent_id"].Split(',', StringSplitOptions.RemoveEmptyEntries), int.Parse));
            }
            return talents;
        }

        int[] TreeIds()
        {
            string trees;
            Dictionary<string, string> career = Tables.Row("rolebase", Role.Info.careerId);
            return career != null && career.TryGetValue("talent", out trees) ? Array.ConvertAll(trees.Split(',', StringSplitOptions.RemoveEmptyEntries), int.Parse) : new int[0];
        }

        /// <summary>Each tree of the role's career with the points its talents' levels took.</summary>
        List<TalentTypeInfo> TalentTypes()
        {
            var types = new List<TalentTypeInfo>();
            foreach (int tree in TreeIds())
            {
                var type = new TalentTypeInfo();
                type.type = tree;
                foreach (string id in Tables.Row("talenttree", tree)["talent_id"].Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    for (int i = 0; i < TalentLevel(Role.Talents, int.Parse(id)); i++)
                    {
                        type.usedPoint += TalentSpend(Tables.Row("talent", int.Parse(id)), i);
                    }
                }
                types.Add(type);
            }
            return types;
        }

        List<message.TalentInfo> TalentLevels()
        {
            var infos = new List<message.TalentInfo>();
            foreach (KeyValuePair<int, int> level in Role.Talents)
            {
                var info = new message.TalentInfo();
                info.talentId = level.Key;
                info.talentLevel = level.Value;
                infos.Add(info);
            }
            return infos;
        }

        static int TalentLevel(Dictionary<int, int> levels, int talent)
        {
            int level;
            return levels.TryGetValue(talent, out level) ? level : 0;
        }

        /// <summary>The points from the level to the next: its talentlv row's spend_num (the talent's talentlv ids by level).</summary>
        static int TalentSpend(Dictionary<string, string> talent, int level)
        {
            return Tables.Int(Tables.Row("talentlv", int.Parse(talent["talentlv"].Split(',')[level])), "spend_num");
        }
    }
}
