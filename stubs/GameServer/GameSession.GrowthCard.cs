// Stand-in of the game's servers: the welfare window's growth month cards, the operator's one card below. A card is bought
// through its recharge (paid only through the payment stand-in); bought, it gives its daily reward to the bag on the day
// bought and on each later day the role enters the world, for its duration.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The growth cards: id, priority, duration (days), name, description, recharge id (whose rmb is its price), daily reward.</summary>
        static readonly GrowthCardData[] s_growthCards =
        {
            new GrowthCardData { id = 1, priority = 1, duration = 30, name = "Growth card", describe = "A Healing Potion each day",
                rechargeId = 96000230, dailyReward = "30100001:1" },
        };

        /// <summary>The cards with the role's purchase: bought, and the days left.</summary>
        void OnGrowthCards(CReqGrowthCardMainMsg2058 msg)
        {
            var ret = new SRspGrowthCardMainMsg2059();
            foreach (GrowthCardData card in s_growthCards)
            {
                int left;
                bool bought = Role.GrowthCards.TryGetValue(card.id, out left);
                ret.cardData.Add(new GrowthCardData { id = card.id, priority = card.priority, duration = card.duration, name = card.name,
                    describe = card.describe, rechargeId = card.rechargeId, rechargeFront = Tables.Int(Tables.Row("recharge", card.rechargeId), "rmb"),
                    dailyReward = card.dailyReward, buyFlag = bought, remainDay = left });
            }
            Send(2059, ret);
        }

        /// <summary>A paid recharge of a growth card (the recharge's growthCard) buys it, once: its duration starts today.</summary>
        void GrowthCardPaid(CRoleRechargeMsg1075 msg)
        {
            GrowthCardData card = System.Array.Find(s_growthCards, c => c.id == msg.growthCard && c.rechargeId == msg.rechargeId);
            if (card != null && !Role.GrowthCards.ContainsKey(card.id))
            {
                Role.GrowthCards[card.id] = card.duration - 1;
                Role.GrowthCardsGivenOn = Today();
                GiveItems(card.dailyReward);
            }
        }

        /// <summary>Today's reward of each card bought with days left, once a day.</summary>
        void EnteredGrowthCards()
        {
            if (Role.GrowthCards.Count == 0 || Role.GrowthCardsGivenOn == Today())
            {
                return;
            }
            Role.GrowthCardsGivenOn = Today();
            foreach (GrowthCardData card in s_growthCards)
            {
                int left;
                if (Role.GrowthCards.TryGetValue(card.id, out left) && left > 0)
                {
                    Role.GrowthCards[card.id] = left - 1;
                    GiveItems(card.dailyReward);
                }
            }
        }
    }
}
