// Stand-in of the game's servers: antiques and the antique dealer. A Field Wolf killed drops an unappraised antique
// (antiquebase 52900001, the itembase row of its para4) into the bag (SAddAntiqueItemMsg465), genuine or a fake: of the
// antiques of a row that a role gets, the genuine ones are the row's ture_rate_max share, rounded up (0.5: the first,
// the third, …); appraising antiques (CAuthenticateAntiqueMsg467, one or a list) takes each one's appraisal_cost in
// silver while the role holds it and answers its degree, genuine or fake (SAuthenticateAntiqueMsg468; a list by
// SAuthenticateAntiqueListMsg20050). One dealer
// (npcdata 38000001, its service npcservice 3801 of type BuyAntique) stands in map 1001 with the funds it buys with
// (the server's AntiqueDealer). The antiques frame's dealers tab asks for the dealers and the sales
// (CRequestAntiqueSellMsg575 -> SResponseAntiqueSellMsg576); the dealer's service, chosen at the NPC, answers its funds
// (CClickNpcServiceMsg571 -> SNpcServiceInfoResultMsg572); an antique sold to it (CSellNpcAntiqueMsg573) leaves the bag
// (SDelAntiqueItemMsg466), its price joins the role's silver and the dealer's funds and purchases left drop
// (SSellNpcAntiqueResult574).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int AntiqueDealerNpc = 38000001;
        public const int AntiqueDealerSprite = 500002;
        public const int AntiqueDealerService = 3801;
        const float AntiqueDealerX = 50;
        const float AntiqueDealerY = 56;

        NpcAntiqueServiceInfo AntiqueDealerInfo()
        {
            var info = new NpcAntiqueServiceInfo();
            AntiqueDealer dealer = m_server.AntiqueDealer;
            lock (dealer)
            {
                info.npcSpriteId = AntiqueDealerSprite;
                info.npcModelId = AntiqueDealerNpc;
                info.haveGold = dealer.Gold;
                info.havesilary = dealer.Silver;
                info.buyNums = dealer.Purchases;
                info.liveEndTime = dealer.LeavesAt;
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
            lock (m_server.AntiqueDealer)
            {
                ret.sellRecord.AddRange(m_server.AntiqueDealer.Sales);
            }
            Send(576, ret);
        }

        /// <summary>A service chosen at its NPC: the dealer's with its funds; the order keeper's (GameSession.UnionOrder.cs) has none;
        /// the escort master's (GameSession.Escort.cs) the role's escort; the merchant's (GameSession.NpcShop.cs) its goods.</summary>
        void OnClickNpcService(CClickNpcServiceMsg571 msg)
        {
            if (Role != null && msg.serviceId == EscortMasterService && Role.MapId == UnionMapId)
            {
                EscortService(msg);
                return;
            }
            if (Role != null && msg.serviceId == MerchantService && Role.MapId == TaskNpcMap)
            {
                MerchantShop(msg);
                return;
            }
            bool keeper = Role != null && msg.serviceId == OrderKeeperService && Role.MapId == UnionMapId;
            if (Role == null || msg.serviceId != AntiqueDealerService && !keeper)
            {
                return;
            }
            var ret = new SNpcServiceInfoResultMsg572();
            ret.npcSpriteId = keeper ? OrderKeeperSprite : AntiqueDealerSprite;
            ret.serviceId = msg.serviceId;
            ret.nocModelId = keeper ? OrderKeeper : AntiqueDealerNpc;
            ret.npcService = keeper ? null : AntiqueDealerInfo();
            Send(572, ret);
        }

        public const int DroppedAntique = 52900001;
        static int s_antiques;

        /// <summary>
        /// A monster killed drops an antique (or the console gives one of that row), not yet appraised (degree result 1), of
        /// its base value; a fake (realOrFake 1) once the role's genuine ones of the row reach its ture_rate_max share.
        /// </summary>
        public void DropAntique(int model = DroppedAntique)
        {
            var antique = new AntiqueItemInfo();
            antique.itemModelId = model;
            antique.antiqueId = "antique" + Interlocked.Increment(ref s_antiques);
            // EItemType.E_Antique
            antique.itemType = 14;
            antique.subType = 1;
            antique.quality = Tables.Int(Tables.Row("itembase", model), "quality");
            antique.visibleInfo = new AntiqueVisibleInfo();
            Dictionary<string, string> row = Tables.Row("antiquebase", model);
            int got;
            Role.AntiquesGot.TryGetValue(model, out got);
            Role.AntiquesGot[model] = ++got;
            double share = double.Parse(row["ture_rate_max"], CultureInfo.InvariantCulture);
            antique.realOrFake = Math.Ceiling(got * share) > Math.Ceiling((got - 1) * share) ? 0 : 1;
            antique.visibleInfo.type = Tables.Int(row, "type_id");
            antique.visibleInfo.integrity = 1;
            antique.visibleInfo.value = Tables.Int(row, "value_basic");
            antique.visibleInfo.currBaseValue = antique.visibleInfo.value;
            antique.degree = new AntiqueVisibleDegree();
            antique.degree.result = 1;
            Role.Antiques.Add(antique);
            var ret = new SAddAntiqueItemMsg465();
            ret.antiqueInfo = antique;
            // EEquipAddType.DropItem, into the items bag
            ret.addType = 3;
            ret.bagType = RoleState.NormalBag;
            Send(465, ret);
        }

        void OnAuthenticateAntique(CAuthenticateAntiqueMsg467 msg)
        {
            List<string> ids = msg.antiqueIds.Count > 0 ? msg.antiqueIds : new List<string> { msg.antiqueId };
            var list = new SAuthenticateAntiqueListMsg20050();
            foreach (string id in ids)
            {
                AntiqueItemInfo antique = Role.Antiques.Find(a => a.antiqueId == id);
                int cost = 0;
                if (antique != null)
                {
                    foreach (int[] pay in Tables.Costs(Tables.Row("antiquebase", antique.itemModelId)["appraisal_cost"]))
                    {
                        cost += pay[0] == SilverItem ? pay[1] : 0;
                    }
                }
                var info = new AuthenticateAntiqueInfo();
                info.antiqueId = id;
                info.bagType = msg.bagType;
                info.authenticateResult = antique != null && antique.degree.result == 1 && Role.Coin(Silver) >= cost;
                if (info.authenticateResult)
                {
                    AddCoin(Silver, -cost);
                    antique.degree.real = 1 - antique.realOrFake;
                    antique.degree.fake = antique.realOrFake;
                    antique.degree.result = 0;
                    // The appraisal's outcome: 1 genuine, 2 a fake.
                    info.result = antique.realOrFake + 1;
                    AppraisedForCollection(antique);
                }
                info.degree = antique != null ? antique.degree : new AntiqueVisibleDegree();
                info.value = antique != null ? antique.visibleInfo.value : 0;
                info.currBaseValue = antique != null ? antique.visibleInfo.currBaseValue : 0;
                list.authenticateAntiqueInfos.Add(info);
            }
            if (msg.type == 1)
            {
                Send(20050, list);
                return;
            }
            AuthenticateAntiqueInfo one = list.authenticateAntiqueInfos[0];
            var ret = new SAuthenticateAntiqueMsg468();
            ret.antiqueId = one.antiqueId;
            ret.bagType = one.bagType;
            ret.authenticateResult = one.authenticateResult;
            ret.degree = one.degree;
            ret.value = one.value;
            ret.currBaseValue = one.currBaseValue;
            ret.result = one.result;
            Send(468, ret);
        }

        /// <summary>
        /// The dealer buys an appraised, genuine antique of the role at its type's value ratio times its base value and
        /// integrity, in silver (sail_type 1, antiqueconfig_clt's vlaue_to_silver), while its silver and purchases last; the antique leaves the bag (466).
        /// </summary>
        void OnSellNpcAntique(CSellNpcAntiqueMsg573 msg)
        {
            AntiqueItemInfo antique = Role.Antiques.Find(a => a.antiqueId == msg.antiqueId);
            var ret = new SSellNpcAntiqueResult574();
            ret.antiqueId = msg.antiqueId;
            ret.npcSpriteId = msg.npcSpriteId;
            int price = 0;
            if (antique != null)
            {
                float ratio = float.Parse(Tables.Row("antiquetype", antique.visibleInfo.type)["value_ratio"], CultureInfo.InvariantCulture);
                float silver = float.Parse(Tables.Row("antiqueconfig_clt", 76010001)["vlaue_to_silver"], CultureInfo.InvariantCulture);
                price = (int)((int)(ratio * antique.visibleInfo.currBaseValue * (antique.visibleInfo.integrity * 0.3f + 0.7f)) * silver);
            }
            AntiqueDealer dealer = m_server.AntiqueDealer;
            lock (dealer)
            {
                ret.result = antique != null && antique.degree.result == 0 && antique.realOrFake == 0
                    && msg.npcSpriteId == AntiqueDealerSprite && dealer.Silver >= price && dealer.Purchases > 0;
                if (ret.result)
                {
                    dealer.Silver -= price;
                    dealer.Purchases--;
                    var record = new NpcSellRecord();
                    record.sellName = Role.Info.roleName;
                    record.buyNpcName = Tables.Int(Tables.Row("npcdata", AntiqueDealerNpc), "name_id");
                    record.antiqueName = Tables.Int(Tables.Row("itembase", antique.itemModelId), "name_id");
                    record.sellSilary = price;
                    record.sellTime = Now();
                    dealer.Sales.Add(record);
                }
                ret.haveGold = dealer.Gold;
                ret.havesilary = dealer.Silver;
                ret.buyNums = dealer.Purchases;
            }
            if (ret.result)
            {
                RemoveAntique(antique);
                AddCoin(Silver, price);
            }
            Send(574, ret);
        }

        /// <summary>The antique leaves the role's bag.</summary>
        void RemoveAntique(AntiqueItemInfo antique)
        {
            Role.Antiques.Remove(antique);
            var del = new SDelAntiqueItemMsg466();
            del.antiqueId = antique.antiqueId;
            del.bagType = RoleState.NormalBag;
            Send(466, del);
        }
    }
}
