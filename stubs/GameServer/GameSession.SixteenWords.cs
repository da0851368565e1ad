// Stand-in of the game's servers: the sixteen words (pulsebase tables): the role's words, and raising them with the
// items their level costs.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The first chapter of the words (the client's chapters start at 42030001).</summary>
        const int FirstWordChapter = 42030001;

        /// <summary>The role's words on entering: the first chapter and grade, their level and experience.</summary>
        void EnteredSixteenWords()
        {
            var ret = new SResponsePulseBaseMsg2468();
            ret.currType = RisingStar;
            ret.currChapterId = FirstWordChapter;
            ret.currGrade = 1;
            ret.currLevel = Role.WordLevel;
            ret.currLevelExp = Role.WordExp;
            Send(2468, ret);
        }

        /// <summary>
        /// Raising the words: the items of the level's levelup_cost ("item:count,…") leave the bag and its get_exp is added;
        /// at need_exp the next level row is reached. Without the items, or past the last row, nothing changes.
        /// </summary>
        void OnUpSixteenWords(CUpPulseBaseLevelMsg2469 msg)
        {
            Dictionary<string, string> level = Tables.Row("pulsebase_level", Role.WordLevel);
            List<int[]> costs = level != null ? Tables.Costs(level["levelup_cost"]) : new List<int[]>();
            if (level != null && Tables.Row("pulsebase_level", Role.WordLevel + 1) != null && costs.TrueForAll(c => Role.Count(c[0]) >= c[1]))
            {
                foreach (int[] cost in costs)
                {
                    TakeItem(cost[0], cost[1]);
                }
                Role.WordExp += Tables.Int(level, "get_exp");
                if (Role.WordExp >= Tables.Int(level, "need_exp"))
                {
                    Role.WordExp -= Tables.Int(level, "need_exp");
                    Role.WordLevel++;
                }
            }
            var ret = new SUpPulseBaseLevelResultMsg2470();
            ret.currType = RisingStar;
            ret.currChapterId = FirstWordChapter;
            ret.currGrade = 1;
            ret.currLevel = Role.WordLevel;
            ret.currLevelExp = Role.WordExp;
            Send(2470, ret);
        }
    }
}
