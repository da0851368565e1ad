// Stand-in of the game's servers: the function notice. The functions that levelup's rows herald (its herald column, by
// level) each have a state (UiMainWndLogic.FunctionState: not open below the function's open_level, then its reward to
// take, then taken); the client asks for them as it enters a map (CRequestConstructionAdvance656 ->
// SConstructionAdvanceInfoMsg657, the current one the first not taken) and gets them again as the role's level rises. A
// function's open_reward is taken once (CRewardConstructionAdvanceMsg658 -> the reward into the bag,
// SUpdateConstructionAdvanceMsg659).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The heralded function's state: 0 not open, 1 its reward to take, 2 taken.</summary>
        int FunctionAdvanceState(int function)
        {
            if (Role.Info.level < Tables.Int(Tables.Row("construction", function), "open_level"))
            {
                return 0;
            }
            return Role.FunctionRewardsTaken.Contains(function) ? 2 : 1;
        }

        void SendFunctionAdvance()
        {
            var ret = new SConstructionAdvanceInfoMsg657();
            List<Dictionary<string, string>> rows = Tables.Rows("levelup").FindAll(row => Tables.Int(row, "herald") != 0);
            rows.Sort((a, b) => Tables.Int(a, "level").CompareTo(Tables.Int(b, "level")));
            foreach (Dictionary<string, string> row in rows)
            {
                int function = Tables.Int(row, "herald");
                int state = FunctionAdvanceState(function);
                ret.constructionIds.Add(function);
                ret.states.Add(state);
                if (ret.constructionId == 0 && state != 2)
                {
                    ret.constructionId = function;
                    ret.state = state;
                }
            }
            Send(657, ret);
        }

        void OnConstructionAdvance(CRequestConstructionAdvance656 msg)
        {
            if (Role != null)
            {
                SendFunctionAdvance();
            }
        }

        void OnRewardConstructionAdvance(CRewardConstructionAdvanceMsg658 msg)
        {
            var ret = new SUpdateConstructionAdvanceMsg659();
            ret.constructionId = msg.constructionId;
            bool heralded = Role != null && Tables.Rows("levelup").Exists(row => Tables.Int(row, "herald") == msg.constructionId);
            ret.rewardResult = heralded && FunctionAdvanceState(msg.constructionId) == 1;
            if (ret.rewardResult)
            {
                Role.FunctionRewardsTaken.Add(msg.constructionId);
                GiveItems(Tables.Row("construction", msg.constructionId)["open_reward"]);
                ret.state = 2;
            }
            Send(659, ret);
        }
    }
}
