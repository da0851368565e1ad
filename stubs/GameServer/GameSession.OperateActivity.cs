// Stand-in of the game's servers: the operating activities (the operate-activity window), the rows of the operator's
// activity table (stubs/GameServer/Operation/activity.data), open for the day (the draw for its round), each with the state of its library rows
// (activity_library.data) for the role: a level row (type 38) can be taken once the role's level reaches its finish, a
// buy row (type 6) is bought once for its finish "coinItem:price"; the activity's daily_reward once a day. The discount
// shop (form 110) is refreshed (2101 -> 2100: by its page's button for its row's refresh_cost "coinItem:price", or by its
// timer at the day's end, once a day): its rows bought are on sale again; a page that asks for its conditions again
// (2237: the skin change's and the gift bag's, forms 119 and 120) gets its activity's state (2100).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int LevelGift = 38;
        const int BuyGift = 6;
        /// <summary>The discount shop's form (E_Operate_Activity_Type.EnjoyDiscounts).</summary>
        const int DiscountShopForm = 110;

        /// <summary>The activities, sent on entering (their function opens with them) and when the window asks.</summary>
        void EnteredOperation()
        {
            var ret = new SResponseOperation1262();
            ret.operationVersion = OperationFiles.Version;
            ret.cdn = OperationFiles.Cdn(m_server.HttpPort);
            foreach (Dictionary<string, string> row in OperationFiles.Rows("activity"))
            {
                ret.operateList.Add(OperationOf(row));
            }
            Send(1262, ret);
        }

        /// <summary>The activity of the row, open, with its library rows' state for the role.</summary>
        OperationInfo OperationOf(Dictionary<string, string> row)
        {
            var activity = new OperationInfo();
            activity.operation = Tables.Int(row, "id");
            activity.isOpen = true;
            activity.dailyReward = Role.OperateDailyOn == Today() ? 1 : 0;
            activity.remainTime = Tables.Int(row, "activity_form") == DrawForm ? DrawRoundLeft() : (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalMilliseconds;
            activity.activityTabId = Tables.Int(row, "figure");
            if (Tables.Int(row, "activity_form") == DiscountShopForm)
            {
                // Its next refresh by the timer: the day's end; by the button, for its cost.
                activity.lastRefreshTime = new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
                int[] cost = Tables.Costs(row["refresh_cost"])[0];
                activity.kvv = new IntIntKeyVal { key = cost[0], value = cost[1] };
            }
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
            return activity;
        }

        /// <summary>The activity's state again (2100), of the refresh's type.</summary>
        void SendOperation(Dictionary<string, string> row, int type)
        {
            Send(2100, new SResponseRefreshShopOperation2100 { operateInfo = OperationOf(row), type = type, operationVersion = OperationFiles.Version, cdn = OperationFiles.Cdn(m_server.HttpPort) });
        }

        /// <summary>The discount shop refreshed (type 1 its button, for its refresh cost in the coins of the cost's item; 0 its
        /// timer, once a day): its rows bought are on sale again. Too few coins, or the day's timed refresh done: nothing.</summary>
        void OnRefreshOperationShop(CReqRefreshShopOperation2101 msg)
        {
            Dictionary<string, string> row = OperationFiles.Rows("activity").Find(r => Tables.Int(r, "id") == msg.opId && Tables.Int(r, "activity_form") == DiscountShopForm);
            int[] cost = row == null ? null : Tables.Costs(row["refresh_cost"])[0];
            int coin = cost == null ? 0 : Tables.Int(Tables.Row("itembase", cost[0]), "subtype");
            if (row != null && (msg.type == 1 ? Role.Coin(coin) >= cost[1] : Role.OperateShopTimedOn != Today()))
            {
                if (msg.type == 1)
                {
                    AddCoin(coin, -cost[1]);
                }
                else
                {
                    Role.OperateShopTimedOn = Today();
                }
                foreach (string lib in row["library_id"].Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    Role.OperateClaims.Remove(int.Parse(lib));
                }
                SendOperation(row, msg.type);
            }
        }

        /// <summary>A page asks for its conditions again: its activity's state.</summary>
        void OnOperationConditions(CSystemConditionOperation2237 msg)
        {
            Dictionary<string, string> row = OperationFiles.Rows("activity").Find(r => Tables.Int(r, "id") == msg.info);
            if (row != null)
            {
                SendOperation(row, 0);
            }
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
