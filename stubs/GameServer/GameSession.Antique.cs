// Stand-in of the game's servers: the antique dealer. One dealer (npcdata 38000001, its service npcservice 3801 of type
// BuyAntique) stands in map 1001 with the funds it buys with. The antiques frame's dealers tab asks for the dealers and
// the sales (CRequestAntiqueSellMsg575 -> SResponseAntiqueSellMsg576); the dealer's service, chosen at the NPC, answers
// its funds (CClickNpcServiceMsg571 -> SNpcServiceInfoResultMsg572); an antique sold to it (CSellNpcAntiqueMsg573)
// leaves the bag, its price joins the role's coins and the dealer's funds and purchases left drop
// (SSellNpcAntiqueResult574).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int AntiqueDealer = 38000001;
        public const int AntiqueDealerSprite = 500002;
        public const int AntiqueDealerService = 3801;
        const float AntiqueDealerX = 50;
        const float AntiqueDealerY = 56;

        /// <summary>What the dealer has left to buy with (gold, silver, purchases) and the sales made to it, for every role.</summary>
        static readonly int[] s_dealerFunds = { 1000, 100000, 10 };
        static readonly List<NpcSellRecord> s_dealerSales = new List<NpcSellRecord>();
        static readonly int s_dealerLeaves = Now() + 7 * 86400;

        /// <summary>The dealer as it appears in the role's map.</summary>
        void ShowAntiqueDealer()
        {
            var npc = new BNPCEnterMsg321();
            npc.id = AntiqueDealerSprite;
            npc.modelId = AntiqueDealer;
            npc.curPos = new Vector2Msg();
            npc.curPos.x = AntiqueDealerX;
            npc.curPos.y = AntiqueDealerY;
            // E_Active, CanInteractive, Friend
            npc.currState = 3;
            npc.interactiveState = 1;
            npc.battleRelation = 1;
            Send(321, npc);
        }

        static NpcAntiqueServiceInfo AntiqueDealerInfo()
        {
            var info = new NpcAntiqueServiceInfo();
            lock (s_dealerSales)
            {
                info.npcSpriteId = AntiqueDealerSprite;
                info.npcModelId = AntiqueDealer;
                info.haveGold = s_dealerFunds[0];
                info.havesilary = s_dealerFunds[1];
                info.buyNums = s_dealerFunds[2];
                info.liveEndTime = s_dealerLeaves;
                info.mapId = TaskNpcMap;
                info.pos = new Vector2Msg();
                info.pos.x = AntiqueDealerX;
                info.pos.y = AntiqueDealerY;
            }
            return info;
        }

        void OnRequestAntiqueSell(CRequestAntiqueSellMsg575 msg)
        {
            var ret = new SResponseAntiqueSellMsg576();
            ret.npcServiceInfo.Add(AntiqueDealerInfo());
            lock (s_dealerSales)
            {
                ret.sellRecord.AddRange(s_dealerSales);
            }
            Send(576, ret);
        }

        void OnClickNpcService(CClickNpcServiceMsg571 msg)
        {
            if (Role == null || msg.serviceId != AntiqueDealerService)
            {
                return;
            }
            var ret = new SNpcServiceInfoResultMsg572();
            ret.npcSpriteId = AntiqueDealerSprite;
            ret.serviceId = msg.serviceId;
            ret.nocModelId = AntiqueDealer;
            ret.npcService = AntiqueDealerInfo();
            Send(572, ret);
        }
    }
}
