// Stand-in of the game's servers: the advertisement of a coming function (its preheat), the row of the operator's
// preheat table (stubs/GameServer/Operation/preheat.data): the texts and pictures it shows and its collection tasks, one
// a position, each done once the role's level reaches the position's level ("position:level" in levels) and taken in
// order, once, for its item of item_award.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int PreheatNoGet = 0;
        const int PreheatCanGet = 1;
        const int PreheatHasGot = 2;

        void OnFuncPreheat(CReqFuncPreheat2669 msg)
        {
            Dictionary<string, string> row = OperationFiles.Rows("preheat")[0];
            var ret = new SRespFuncPreheat2670();
            ret.background_2 = row["background_2"];
            ret.item_show = row["item_show"];
            ret.explain_txt2 = row["explain_txt2"];
            ret.background_3 = row["background_3"];
            ret.unlocking_condition = row["unlocking_condition"];
            ret.explain_txt3 = row["explain_txt3"];
            ret.item_award = row["item_award"];
            foreach (int[] level in Tables.Costs(row["levels"]))
            {
                ret.award_status.Add(new message.KeyValuePair { key = level[0], value = PreheatStatus(level) });
                ret.parameters.Add(new Parameter { key = level[0], parameter1 = Role.Info.level, parameter2 = level[1] });
            }
            Send(2670, ret);
        }

        /// <summary>A position's reward, given when it is done and every position before it is taken.</summary>
        void OnGetPreheatReward(CReqGetPreheatReward2671 msg)
        {
            Dictionary<string, string> row = OperationFiles.Rows("preheat")[0];
            List<int[]> levels = Tables.Costs(row["levels"]);
            int at = levels.FindIndex(level => level[0] == msg.position);
            var ret = new SRespGetPreheatReward2672();
            ret.position = msg.position;
            if (at >= 0 && PreheatStatus(levels[at]) == PreheatCanGet && levels.GetRange(0, at).TrueForAll(level => Role.PreheatTaken.Contains(level[0])))
            {
                Role.PreheatTaken.Add(msg.position);
                int[] award = Tables.Costs(row["item_award"]).Find(item => item[0] == msg.position);
                GiveItem(award[1], 1);
            }
            ret.award_status = new message.KeyValuePair { key = msg.position, value = at < 0 ? PreheatNoGet : PreheatStatus(levels[at]) };
            Send(2672, ret);
        }

        int PreheatStatus(int[] level)
        {
            return Role.PreheatTaken.Contains(level[0]) ? PreheatHasGot : Role.Info.level >= level[1] ? PreheatCanGet : PreheatNoGet;
        }
    }
}
