// Stand-in of the game's servers: the skill frame's trades tab (second jobs): the role's trades, one a row of interest,
// each from its first grade and level; a level-up for the row's cost_pertime a time adds its exp_pertime a time, level
// by level of interestlevel (row 89000000 + (id - 1) * 1000 + level), up to its grade's cap (upgrade_level, a grade's
// cap at its place); a trade at the cap below its last grade waits for its upgrade, which takes the grade's
// upgrade_materials (its chance, upgrade_prob, is not rolled).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A trade's states as the trades tab reads them (ESecondJobState): its grade to raise (EFullLevel, its level at the
        /// grade's cap), its level to raise (EUpgrade).</summary>
        const int TradeUpgradeState = 2;
        const int TradeLevelUpState = 1;
        const int FirstTradeLevel = 89000000;

        /// <summary>The role's trade of the interest row, kept from its first asking at its first grade and level.</summary>
        InterestInfo Trade(int interestId)
        {
            InterestInfo trade;
            if (!Role.Trades.TryGetValue(interestId, out trade))
            {
                trade = new InterestInfo { interestId = interestId, state = TradeLevelUpState, upgrade = 1, level = 1 };
                Role.Trades[interestId] = trade;
            }
            return trade;
        }

        /// <summary>The role's trades on entering too: the role's info keeps them for what they open (UiCombineLogic.ShowLackTip).</summary>
        void EnteredTrades()
        {
            OnInterestList(null);
        }

        void OnInterestList(CRequestInterestListMsg239 msg)
        {
            var ret = new SSendInterestListMsg240();
            foreach (Dictionary<string, string> row in Tables.Rows("interest"))
            {
                ret.interest.Add(Trade(Tables.Int(row, "id")));
            }
            Send(240, ret);
        }

        /// <summary>levelUpTimes level-ups of a trade below its grade's cap, their costs taken (244, then 661); else result 0.</summary>
        void OnInterestLevelUp(CInterestLevelUpMsg660 msg)
        {
            var ret = new SInterestLevelUpResultMsg661();
            Dictionary<string, string> row = Tables.Row("interest", msg.interestId);
            InterestInfo trade = row != null ? Trade(msg.interestId) : null;
            int[] caps = row != null ? Array.ConvertAll(row["upgrade_level"].Split(','), int.Parse) : null;
            if (trade != null && trade.state == TradeLevelUpState && trade.level < caps[trade.upgrade - 1] && msg.levelUpTimes > 0
                && TakeCosts(string.Join(",", Tables.Costs(row["cost_pertime"]).ConvertAll(c => c[0] + ":" + c[1] * msg.levelUpTimes))))
            {
                trade.curExp += Tables.Int(row, "exp_pertime") * msg.levelUpTimes;
                Dictionary<string, string> level;
                while (trade.level < caps[trade.upgrade - 1] && (level = Tables.Row("interestlevel", FirstTradeLevel + (msg.interestId - 1) * 1000 + trade.level)) != null
                    && trade.curExp >= Tables.Int(level, "exp"))
                {
                    trade.curExp -= Tables.Int(level, "exp");
                    trade.level++;
                }
                if (trade.level == caps[trade.upgrade - 1] && trade.upgrade < caps.Length)
                {
                    trade.state = TradeUpgradeState;
                }
                Send(244, new SUpdateInterestMsg244 { interest = trade });
                ret.result = 1;
            }
            Send(661, ret);
        }

        /// <summary>The upgrade of a trade that waits for it, its grade's materials taken: the next grade (244, then 242); else result 0.</summary>
        void OnInterestUpgrade(CInterestUpgradeMsg241 msg)
        {
            var ret = new SInterestUpgradeResultMsg242();
            ret.interestId = msg.interestId;
            Dictionary<string, string> row = Tables.Row("interest", msg.interestId);
            InterestInfo trade = row != null ? Trade(msg.interestId) : null;
            string[] materials = row != null ? row["upgrade_materials"].Split(';') : null;
            if (trade != null && trade.state == TradeUpgradeState && trade.upgrade <= materials.Length && TakeCosts(materials[trade.upgrade - 1]))
            {
                trade.upgrade++;
                trade.state = TradeLevelUpState;
                Send(244, new SUpdateInterestMsg244 { interest = trade });
                ret.result = 1;
            }
            Send(242, ret);
        }
    }
}
