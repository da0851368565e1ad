// Stand-in of the game's servers: the phone and express sells, the operator's offers of its table (Operation/
// phone_sell.data: the rows that the client takes as PhoneSellGameData, with each offer's life unanswered and time
// answered). The operator makes an offer to the roles in the world (the console's "open phonesell" or "open expresssell":
// no table or code of the client names a time or an event for it; a role holds one offer at a time, 1522): unanswered it
// lasts its life; once its window asked for it (1684 -> 1685) it lasts its time from then. The role buys it for its price
// in coins (originalPrice "coin item:old:now"; 1523 -> 189, 116, 1524), once.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The operator's offer of the id (null for none).</summary>
        static Dictionary<string, string> PhoneSellOffer(int id)
        {
            return OperationFiles.Rows("phone_sell").Find(o => Tables.Int(o, "id") == id);
        }

        /// <summary>The operator's offer of that SellType to the role, unless it bought it.</summary>
        public void OfferPhoneSell(int type)
        {
            Dictionary<string, string> offer = OperationFiles.Rows("phone_sell").Find(o => Tables.Int(o, "phoneType") == type);
            if (Role == null || offer == null || Role.PhoneSellsBought.Contains(Tables.Int(offer, "id")))
            {
                return;
            }
            Role.PhoneSell = Tables.Int(offer, "id");
            Role.PhoneSellOffered = DateTimeOffset.UtcNow;
            Role.PhoneSellAnswered = DateTimeOffset.MinValue;
            Send(1522, new SSendPhoneSellGiftMsg1522 { gift = Role.PhoneSell, phoneType = type, remainLifeCycle = Tables.Int(offer, "life_minutes") * 60000L,
                remainTime = Tables.Int(offer, "time_minutes") * 60000L });
        }

        /// <summary>Whether the role holds the offer still (not bought, its life or time not over).</summary>
        bool PhoneSellHeld(int id)
        {
            Dictionary<string, string> offer = PhoneSellOffer(id);
            if (offer == null)
            {
                return false;
            }
            DateTimeOffset end = Role.PhoneSellAnswered == DateTimeOffset.MinValue ? Role.PhoneSellOffered.AddMinutes(Tables.Int(offer, "life_minutes"))
                : Role.PhoneSellAnswered.AddMinutes(Tables.Int(offer, "time_minutes"));
            return Role.PhoneSell == id && !Role.PhoneSellsBought.Contains(id) && DateTimeOffset.UtcNow < end;
        }

        /// <summary>The offer's window asks for it: answered now, with its items and price; gone, "exist" false.</summary>
        void OnOpenPhoneSell(COpenPhoneSellMsg1684 msg)
        {
            var ret = new SOpenPhoneSellMsg1685 { exist = PhoneSellHeld(msg.phoneSellGiftId) };
            if (ret.exist)
            {
                Dictionary<string, string> offer = PhoneSellOffer(msg.phoneSellGiftId);
                if (Role.PhoneSellAnswered == DateTimeOffset.MinValue)
                {
                    Role.PhoneSellAnswered = DateTimeOffset.UtcNow;
                }
                ret.gameData = new PhoneSellGameData { id = Tables.Int(offer, "id"), rechargeId = Tables.Int(offer, "rechargeId"), type = Tables.Int(offer, "type"),
                    phoneType = Tables.Int(offer, "phoneType"), show = offer["show"], originalPrice = offer["originalPrice"], content = offer["content"],
                    actualPrice = offer["actualPrice"] };
            }
            Send(1685, ret);
        }

        /// <summary>The offer held is bought for its price in the coins of its coin item (rst 0); else nothing changes (rst 1).</summary>
        void OnBuyPhoneSell(CBuyPhoneSellGift1523 msg)
        {
            Dictionary<string, string> offer = PhoneSellOffer(msg.gift);
            string[] price = (offer != null ? offer["originalPrice"] : "0:0:0").Split(':');
            Dictionary<string, string> coin = Tables.Row("itembase", int.Parse(price[0]));
            int type = coin != null ? Tables.Int(coin, "subtype") : 0;
            bool bought = PhoneSellHeld(msg.gift) && Role.PhoneSellAnswered != DateTimeOffset.MinValue && Role.Coin(type) >= int.Parse(price[2]);
            if (bought)
            {
                Role.PhoneSellsBought.Add(msg.gift);
                AddCoin(type, -int.Parse(price[2]));
                GiveItems(offer["content"]);
            }
            Send(1524, new SBuyPhoneSellGift1524 { rst = bought ? 0 : 1, phoneType = offer != null ? Tables.Int(offer, "phoneType") : 0 });
        }
    }
}
