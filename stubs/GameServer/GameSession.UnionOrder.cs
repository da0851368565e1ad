// Stand-in of the game's servers: the union orders. The orders' window (996 -> 997) sends a member to the union territory's
// keeper (npcdata 30000002, unionconfig's order_npc_id), whose service (npcservice 3002, of type UnioinOrder) asks for an order
// (999): the one order_template row, with each order_cargo row to supply, is offered (1000), and once taken (1001 -> 1002) it
// is the member's order of the day, which the keeper shows (998). An order lasts to the day's end, and the next one is
// taken the next day: that wait is 997's. A member asks the union for help with a cargo of its order (1019 -> 1020); the
// members' cargo that asks for help is the help list (1013 -> 1014), where another member supplies it from its bag
// (1015 -> 1016, the cargo's assist reward into its bag; 1021 to the order's owner), unionconfig's order_help_times a day.
// The owner supplies a cargo itself (1005 -> 1006, the cargo's reward into its bag) or gives the order up (1003 -> 1004);
// with all its cargo supplied it finishes the order (1007 -> 1008), whose expedition takes the order_template row's
// adventure_time, or its adventure_accelerate_spend at once (1009 -> 1010), and then takes its fixed rewards (1011 -> 1012).
// A new order offered may be refreshed (999 of type 2): a few times a day free, then for Gold.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int OrderKeeper = 30000002;
        public const int OrderKeeperSprite = 500003;
        public const int OrderKeeperService = 3002;
        const float OrderKeeperX = 56;
        const float OrderKeeperY = 50;
        /// <summary>An order's cargo that is to be supplied (E_OrderState.UnDone), and all supplied (NoOnClickFinish).</summary>
        const int OrderUnDone = 1;
        const int OrderSupplied = 2;
        /// <summary>An order finished and its expedition out (Handing), back with its rewards (GetRewards), rewarded (Finished).</summary>
        const int OrderOut = 3;
        const int OrderBack = 4;
        const int OrderRewarded = 5;
        /// <summary>The type of 999 that refreshes the offered order; the free refreshes a day, and a refresh's Gold after them.</summary>
        const int OrderRefresh = 2;
        const int OrderFreeRefreshes = 3;
        const int OrderRefreshGold = 10;

        /// <summary>The order the role took today, or null.</summary>
        static AdvenTureSupportOrder TakenOrder(RoleState role)
        {
            return role.UnionOrderDay == Today() ? role.UnionOrder : null;
        }

        /// <summary>The seconds to the day's end: a taken order's time left, and the wait before the next one.</summary>
        static int DayLeft()
        {
            return (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
        }

        /// <summary>The order's template, the one order_template row.</summary>
        static Dictionary<string, string> OrderTemplate()
        {
            return Tables.Rows("order_template")[0];
        }

        /// <summary>The role's order as the client gets it, with its time left and its expedition's (back once its time is up).</summary>
        AdvenTureSupportOrder SentOrder()
        {
            AdvenTureSupportOrder order = TakenOrder(Role);
            order.orderCountDownTime = DayLeft();
            order.countDownTime = Math.Max(0, (int)(Role.UnionOrderBack - DateTime.Now).TotalSeconds);
            if (order.orderState == OrderOut && order.countDownTime == 0)
            {
                order.orderState = OrderBack;
            }
            return order;
        }

        /// <summary>The free refreshes the role has left today.</summary>
        int OrderFreeRefreshesLeft()
        {
            return Math.Max(0, OrderFreeRefreshes - (Role.UnionOrderRefreshDay == Today() ? Role.UnionOrderRefreshes : 0));
        }

        /// <summary>The cargo of an order: each order_cargo row, numbered from 1.</summary>
        static List<AdventureSupportOfferItem> OrderCargo()
        {
            var cargo = new List<AdventureSupportOfferItem>();
            foreach (Dictionary<string, string> row in Tables.Rows("order_cargo"))
            {
                var item = new AdventureSupportOfferItem();
                item.index = cargo.Count + 1;
                item.cargoId = Tables.Int(row, "id");
                cargo.Add(item);
            }
            return cargo;
        }

        void OnUnionOrderState(CReqAdventureSupportrInfo996 msg)
        {
            if (Role.Union != null)
            {
                var ret = new SAdventureSupportRedirectUiInfo997();
                ret.restTime = Role.UnionOrderDay == Today() ? DayLeft() : 0;
                Send(997, ret);
            }
        }

        /// <summary>
        /// The keeper's service: the order the member took today, else the order it may take (of type 2, a refresh of it: the next
        /// free refresh or its Gold). Refused: not in a union (2), the day's order given up (3, the wait), too little Gold (4).
        /// </summary>
        void OnUnionOrder(CReqAdvenTureSupportOrder999 msg)
        {
            if (Role.Union != null && TakenOrder(Role) != null)
            {
                var taken = new SAdventureSupportOrderInfo998();
                taken.order = SentOrder();
                Send(998, taken);
                return;
            }
            int cost = OrderFreeRefreshesLeft() > 0 ? 0 : OrderRefreshGold;
            var ret = new SSendNewAdventureSupportOrder1000();
            ret.resultCode = Role.Union == null ? 2 : Role.UnionOrderDay == Today() ? 3 : msg.type == OrderRefresh && Role.Coin(Gold) < cost ? 4 : 1;
            if (ret.resultCode == 1 && msg.type == OrderRefresh)
            {
                AddCoin(Gold, -cost);
                Role.UnionOrderRefreshes = Role.UnionOrderRefreshDay == Today() ? Role.UnionOrderRefreshes + 1 : 1;
                Role.UnionOrderRefreshDay = Today();
            }
            ret.orderCountDownTime = DayLeft();
            ret.orderModelId = Tables.Int(OrderTemplate(), "id");
            ret.freeTimes = OrderFreeRefreshesLeft();
            ret.refreshCost = ret.freeTimes > 0 ? 0 : OrderRefreshGold;
            ret.offerItems.AddRange(OrderCargo());
            Send(1000, ret);
        }

        /// <summary>The offered order taken: the member's order of the day (one taken already stays; one given up today refuses: 3).</summary>
        void OnAcceptUnionOrder(CAcceptAdvenTureSupportOrder1001 msg)
        {
            var ret = new SAcceptAdvenTureSupportResult1002();
            ret.resultCode = Role.Union == null ? 2 : Role.UnionOrderDay == Today() && TakenOrder(Role) == null ? 3 : 1;
            if (ret.resultCode == 1 && TakenOrder(Role) == null)
            {
                Role.UnionOrder = new AdvenTureSupportOrder();
                Role.UnionOrder.ownerId = Role.Info.roleId;
                Role.UnionOrder.ownerName = Role.Info.roleName;
                Role.UnionOrder.orderModelId = Tables.Int(OrderTemplate(), "id");
                Role.UnionOrder.orderState = OrderUnDone;
                Role.UnionOrder.offerItems.AddRange(OrderCargo());
                Role.UnionOrderDay = Today();
            }
            if (ret.resultCode == 1)
            {
                ret.order = SentOrder();
            }
            Send(1002, ret);
        }

        /// <summary>
        /// The owner supplies a cargo of its order from its bag: the cargo's reward into its bag; with all supplied the order may be
        /// finished. Refused: not in a union (2), no such cargo (3), supplied (5), the bag lacks its items (8).
        /// </summary>
        void OnSupplyUnionOrder(CImmediatelySupport1005 msg)
        {
            AdvenTureSupportOrder order = TakenOrder(Role);
            AdventureSupportOfferItem cargo = order == null ? null : order.offerItems.Find(c => c.index == msg.itemIndex);
            Dictionary<string, string> row = cargo == null ? null : Tables.Row("order_cargo", cargo.cargoId);
            var ret = new SImmediatelySupportResult1006();
            ret.itemIndex = msg.itemIndex;
            ret.resultCode = Role.Union == null ? 2 : cargo == null ? 3 : cargo.isOfferEd ? 5 : !TakeItems(Tables.Costs(row["need_item"])) ? 8 : 1;
            if (ret.resultCode == 1)
            {
                cargo.isOfferEd = true;
                cargo.hadReqHelp = false;
                order.orderState = order.offerItems.TrueForAll(c => c.isOfferEd) ? OrderSupplied : OrderUnDone;
                GiveItems(row["reward"]);
            }
            Send(1006, ret);
        }

        /// <summary>The order given up before it is finished: it is gone, and the next one comes the next day (the wait, time).</summary>
        void OnGiveUpUnionOrder(CGiveUpAdventureSupportOrder1003 msg)
        {
            AdvenTureSupportOrder order = TakenOrder(Role);
            var ret = new SGiveUpAdventureSupportOrderResult1004();
            ret.resultCode = Role.Union == null ? 2 : order == null ? 3 : order.orderState > OrderSupplied ? 4 : 1;
            if (ret.resultCode == 1)
            {
                Role.UnionOrder = null;
                ret.time = DayLeft();
            }
            Send(1004, ret);
        }

        /// <summary>The order with all its cargo supplied finishes: its expedition goes out for the template's adventure_time (minutes).</summary>
        void OnFinishUnionOrder(CCompleteSupportOrder1007 msg)
        {
            AdvenTureSupportOrder order = TakenOrder(Role);
            var ret = new SCompleteSupportOrderResult1008();
            ret.resultCode = Role.Union == null ? 2 : order == null ? 3 : order.orderState != OrderSupplied ? 5 : 1;
            if (ret.resultCode == 1)
            {
                order.orderState = OrderOut;
                ret.countDownTime = Tables.Int(OrderTemplate(), "adventure_time") * 60;
                Role.UnionOrderBack = DateTime.Now.AddSeconds(ret.countDownTime);
            }
            Send(1008, ret);
        }

        /// <summary>The expedition back at once for the template's adventure_accelerate_spend. Refused: none out (4), the bag lacks it (5).</summary>
        void OnQuickFinishUnionOrder(CQuickCompleteOrder1009 msg)
        {
            AdvenTureSupportOrder order = TakenOrder(Role);
            var ret = new SQuickCompleteOrder1010();
            ret.resultCode = Role.Union == null ? 2 : order == null ? 3 : SentOrder().orderState != OrderOut ? 4
                : !TakeItems(Tables.Costs(OrderTemplate()["adventure_accelerate_spend"])) ? 5 : 1;
            if (ret.resultCode == 1)
            {
                order.orderState = OrderBack;
                Role.UnionOrderBack = DateTime.Now;
            }
            Send(1010, ret);
        }

        /// <summary>The expedition back: the template's fixed rewards into the bag, and the next order the next day (cdFinishTime).</summary>
        void OnUnionOrderRewards(CReveiveOrderFinalReward1011 msg)
        {
            AdvenTureSupportOrder order = TakenOrder(Role);
            var ret = new SReveiveOrderFinalRewardResult1012();
            ret.resultCode = Role.Union == null ? 2 : order == null ? 3 : SentOrder().orderState != OrderBack ? 4 : 1;
            if (ret.resultCode == 1)
            {
                order.orderState = OrderRewarded;
                GiveItems(OrderTemplate()["fixed_order_template"]);
                ret.cdFinishTime = DayLeft();
            }
            Send(1012, ret);
        }

        /// <summary>The member asks the union for help with a cargo of its order: once, while the cargo is to be supplied.</summary>
        void OnAskUnionOrderHelp(CAdvenTureForHelp1019 msg)
        {
            AdvenTureSupportOrder order = TakenOrder(Role);
            AdventureSupportOfferItem cargo = order == null ? null : order.offerItems.Find(c => c.index == msg.index);
            var ret = new SAdvenTureForHelp1020();
            ret.index = msg.index;
            ret.reultCode = Role.Union == null ? 2 : cargo == null ? 3 : cargo.isOfferEd ? 4 : cargo.hadReqHelp ? 5 : 1;
            if (ret.reultCode == 1)
            {
                cargo.hadReqHelp = true;
            }
            Send(1020, ret);
        }

        /// <summary>The helps the role gave today.</summary>
        int OrderHelpsToday()
        {
            return Role.UnionOrderHelpDay == Today() ? Role.UnionOrderHelps : 0;
        }

        void OnUnionOrderHelpList(CReqAdvenTureSupportForHelpList1013 msg)
        {
            // resultCode 1 lists them; 2 (not in a union) gives the client's notice.
            var ret = new SReqAdvenTureSupportForHelpList1014();
            ret.resultCode = Role.Union != null ? 1 : 2;
            foreach (RoleState member in Role.Union != null ? Role.Union.Members : new List<RoleState>())
            {
                AdvenTureSupportOrder order = TakenOrder(member);
                foreach (AdventureSupportOfferItem cargo in order != null ? order.offerItems : new List<AdventureSupportOfferItem>())
                {
                    if (cargo.hadReqHelp && !cargo.isOfferEd)
                    {
                        var help = new AdvenTureSupportForHelpInfo();
                        help.roleId = member.Info.roleId;
                        help.roleName = member.Info.roleName;
                        help.roleCarrer = member.Info.careerId;
                        help.roleSex = member.Info.sex;
                        help.campId = member.Info.camp;
                        help.orderModelId = order.orderModelId;
                        help.itemIdex = cargo.index;
                        help.cargoId = cargo.cargoId;
                        ret.forHelpList.Add(help);
                    }
                }
            }
            ret.todayHelpNum = OrderHelpsToday();
            Send(1014, ret);
        }

        /// <summary>
        /// The role supplies another member's cargo that asks for help, from its bag: the cargo's assist reward into its bag, the
        /// cargo supplied in the owner's order (1021 to the owner). Refused: no helps left today (2), the cargo asks no more
        /// (3), it is supplied (5), the bag lacks its items (8).
        /// </summary>
        void OnHelpUnionOrder(CHelpSomeOneOrder1015 msg)
        {
            RoleState owner = Role.Union == null ? null : Role.Union.Members.Find(m => m.Info.roleId == msg.roleId && m != Role);
            AdvenTureSupportOrder order = owner == null ? null : TakenOrder(owner);
            AdventureSupportOfferItem cargo = order == null ? null : order.offerItems.Find(c => c.index == msg.index);
            Dictionary<string, string> row = cargo == null ? null : Tables.Row("order_cargo", cargo.cargoId);
            var ret = new SHelpSomeOneOrderResult1016();
            ret.roleId = msg.roleId;
            ret.index = msg.index;
            ret.resultCode = OrderHelpsToday() >= Tables.Int(Tables.Rows("unionconfig")[0], "order_help_times") ? 2
                : cargo == null || !cargo.hadReqHelp ? 3 : cargo.isOfferEd ? 5 : !TakeItems(Tables.Costs(row["need_item"])) ? 8 : 1;
            if (ret.resultCode == 1)
            {
                cargo.isOfferEd = true;
                cargo.hadReqHelp = false;
                cargo.offerName = Role.Info.roleName;
                order.reqHelpNum++;
                order.orderState = order.offerItems.TrueForAll(c => c.isOfferEd) ? OrderSupplied : OrderUnDone;
                Role.UnionOrderHelps = OrderHelpsToday() + 1;
                Role.UnionOrderHelpDay = Today();
                GiveItems(row["assist_reward"]);
                if (owner.Session != null)
                {
                    var helped = new SSomeHelpAdvenTureOrder1021();
                    helped.cargoIndex = cargo.index;
                    helped.helpName = Role.Info.roleName;
                    owner.Session.Send(1021, helped);
                }
            }
            Send(1016, ret);
        }
    }
}
