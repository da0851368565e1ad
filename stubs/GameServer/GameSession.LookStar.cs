// Stand-in of the game's servers: star watching (star_watching tables): the role's stars, and raising them with the
// items their level costs.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The client's star watching operation of raising stars (E16WordOPType.RisingStar).</summary>
        const int RisingStar = 1;

        /// <summary>The role's stars on entering: the first chapter (grade), its level and experience.</summary>
        void EnteredLookStar()
        {
            var ret = new SResponseLookStarMsg2738();
            ret.currType = RisingStar;
            ret.currGrade = 1;
            ret.currLevel = Role.StarLevel;
            ret.currLevelExp = Role.StarExp;
            Send(2738, ret);
        }

        /// <summary>
        /// Raising the stars: the items of the level's levelup_cost ("item:count,…") leave the bag and its get_exp is added;
        /// at need_exp the next level row is reached. Without the items, or past the last row, nothing changes.
        /// </summary>
        void OnUpLookStar(CUpPulseLookStarMsg2739 msg)
        {
            Dictionary<string, string> level = Tables.Row("star_watching_level", Role.StarLevel);
            List<int[]> costs = level != null ? Tables.Costs(level["levelup_cost"]) : new List<int[]>();
            if (level != null && Tables.Row("star_watching_level", Role.StarLevel + 1) != null && costs.TrueForAll(c => Role.Count(c[0]) >= c[1]))
            {
                foreach (int[] cost in costs)
                {
                    TakeItem(cost[0], cost[1]);
                }
                Role.StarExp += Tables.Int(level, "get_exp");
                if (Role.StarExp >= Tables.Int(level, "need_exp"))
                {
                    Role.StarExp -= Tables.Int(level, "need_exp");
                    Role.StarLevel++;
                }
            }
            var ret = new SUpPulseLookStarResultMsg2740();
            ret.currType = RisingStar;
            ret.currGrade = 1;
            ret.currLevel = Role.StarLevel;
            ret.currLevelExp = Role.StarExp;
            Send(2740, ret);
        }
    }
}
