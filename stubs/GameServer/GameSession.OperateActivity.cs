// Stand-in of the game's servers: the operating activities (the operate-activity window), the rows of the operator's
// activity table (stubs/GameServer/Operation/activity.data), open for the day (the draw for its round), each with the state of its library rows
// (activity_library.data) for the role: a level row (type 38) can be taken once the role's level reaches its finish, a
// buy row (type 6) is bought once for its finish "coinItem:price"; the activity's daily_reward once a day.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int LevelGift = 38;
        const int BuyGift = 6;

        /// <summary>The activities, sent on entering (their function opens with them) and when the window asks.</summary>
        void EnteredOperation()
        {
            var ret = new SResponseOperation1262();
            ret.operationVersion = OperationFiles.Version;
            ret.cdn = OperationFiles.Cdn(m_server.HttpPort);
            foreach (Dictionary<string, string> row in OperationFiles.Rows("activity"))
            {
                var activity = new OperationInfo();
                activity.operation = Tables.Int(row, "id");
                activity.isOpen = true;
                activity.dailyReward = Role.OperateDailyOn == Today() ? 1 : 0;
                activity.remainTime = Tables.Int(row, "activity_form") == DrawForm ? DrawRoundLeft() : (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalMilliseconds;
                activity.activityTabId = Tables.Int(row, "figure");
                foreach (string lib in row["library_id"].Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    Dictionary<string, string> libRow = OperationFiles.Rows("activity_library").Find(r => r["id"] == lib);
                    var state = new OperationLibInfo();
                    state.operationLib = int.Parse(lib);
                    state.count = Role.Info.level;
                    // CanNotGet 0, CanGet 1, HaveGet 2.
                    state.canGet = Role.OperateClaims.Contains(state.operationLib) ? 2 : CanTakeGift(libRow) ? 1 : 0;
                    activity.libList.Add(state);
                }
                ret.operateList.Add(activity);
            }
            Send(1262, ret);
        }

        void OnOperation(CRequestOperation1261 msg)
        {
            EnteredOperation();
        }

        bool CanTakeGift(Dictionary<string, string> lib)
        {
            return Tables.Int(lib, "type") == LevelGift && Role.Info.level >= Tables.Int(lib, "finish");
        }

        /// <summary>The activity's daily reward (rewardType 0) or one of its library rows (1), taken or bought once.</summary>
        void OnOperationReward(CReqOpReward1263 msg)
        {
            var ret = new SRspOpRewardResult1264();
            ret.opration = msg.opration;
            ret.rewardType = msg.rewardType;
            ret.operationLib = msg.operationLib;
            Dictionary<string, string> activity = OperationFiles.Rows("activity").Find(r => Tables.Int(r, "id") == msg.opration);
            Dictionary<string, string> lib = activity == null ? null : OperationFiles.Rows("activity_library").Find(r => Tables.Int(r, "id") == msg.operationLib);
            if (activity != null && msg.rewardType == 0 && Role.OperateDailyOn != Today())
            {
                Role.OperateDailyOn = Today();
                GiveItems(activity["daily_reward"]);
                ret.rst = true;
            }
            else if (lib != null && msg.rewardType == 1 && Array.IndexOf(activity["library_id"].Split(','), lib["id"]) >= 0 && !Role.OperateClaims.Contains(msg.operationLib))
            {
                int[] price = Tables.Int(lib, "type") == BuyGift ? Tables.Costs(lib["finish"])[0] : null;
                int coin = price == null ? 0 : Tables.Int(Tables.Row("itembase", price[0]), "subtype");
                ret.rst = price == null ? CanTakeGift(lib) : Role.Coin(coin) >= price[1];
                if (ret.rst)
                {
                    if (price != null)
                    {
                        AddCoin(coin, -price[1]);
                    }
                    Role.OperateClaims.Add(msg.operationLib);
                    GiveItems(lib["award"]);
                }
            }
            Send(1264, ret);
        }
    }
}
