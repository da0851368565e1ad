// Stand-in of the game's servers: the phone and express sells, the operator's offers below. The operator makes an offer
// to the roles in the world (the console's "open phonesell" or "open expresssell": no table or code of the client names
// a time or an event for it; a role holds one offer at a time, 1522): unanswered it lasts its life; once its window
// asked for it (1684 -> 1685) it lasts its time from then. The role buys it for its price in coins (1523 -> 189, 116,
// 1524), once.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The offers: id, SellType (1 phone, 2 express), price ("coin item:old:now"), items, its life unanswered and its time answered.</summary>
        static readonly (int Id, int Type, string Price, string Items, TimeSpan Life, TimeSpan Time)[] s_phoneSells =
        {
            (1, 1, "50000001:600:300", "30100001:5", TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(10)),
            (2, 2, "50000001:1000:500", "30100002:5", TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(10)),
        };

        /// <summary>The operator's offer of that SellType to the role, unless it bought it.</summary>
        public void OfferPhoneSell(int type)
        {
            var offer = Array.Find(s_phoneSells, o => o.Type == type);
            if (Role == null || Role.PhoneSellsBought.Contains(offer.Id))
            {
                return;
            }
            Role.PhoneSell = offer.Id;
            Role.PhoneSellOffered = DateTimeOffset.UtcNow;
            Role.PhoneSellAnswered = DateTimeOffset.MinValue;
            Send(1522, new SSendPhoneSellGiftMsg1522 { gift = offer.Id, phoneType = offer.Type, remainLifeCycle = (long)offer.Life.TotalMilliseconds, remainTime = (long)offer.Time.TotalMilliseconds });
        }

        /// <summary>Whether the role holds the offer still (not bought, its life or time not over).</summary>
        bool PhoneSellHeld(int id)
        {
            var offer = Array.Find(s_phoneSells, o => o.Id == id);
            DateTimeOffset end = Role.PhoneSellAnswered == DateTimeOffset.MinValue ? Role.PhoneSellOffered + offer.Life : Role.PhoneSellAnswered + offer.Time;
            return offer.Id != 0 && Role.PhoneSell == id && !Role.PhoneSellsBought.Contains(id) && DateTimeOffset.UtcNow < end;
        }

        /// <summary>The offer's window asks for it: answered now, with its items and price; gone, "exist" false.</summary>
        void OnOpenPhoneSell(COpenPhoneSellMsg1684 msg)
        {
            var ret = new SOpenPhoneSellMsg1685 { exist = PhoneSellHeld(msg.phoneSellGiftId) };
            if (ret.exist)
            {
                var offer = Array.Find(s_phoneSells, o => o.Id == msg.phoneSellGiftId);
                if (Role.PhoneSellAnswered == DateTimeOffset.MinValue)
                {
                    Role.PhoneSellAnswered = DateTimeOffset.UtcNow;
                }
                ret.gameData = new PhoneSellGameData { id = offer.Id, type = 2, phoneType = offer.Type, show = "0", originalPrice = offer.Price, content = offer.Items };
            }
            Send(1685, ret);
        }

        /// <summary>The offer held is bought for its price in the coins of its coin item (rst 0); else nothing changes (rst 1).</summary>
        void OnBuyPhoneSell(CBuyPhoneSellGift1523 msg)
        {
            var offer = Array.Find(s_phoneSells, o => o.Id == msg.gift);
            string[] price = (offer.Price ?? "0:0:0").Split(':');
            Dictionary<string, string> coin = Tables.Row("itembase", int.Parse(price[0]));
            int type = coin != null ? Tables.Int(coin, "subtype") : 0;
            bool bought = PhoneSellHeld(msg.gift) && Role.PhoneSellAnswered != DateTimeOffset.MinValue && Role.Coin(type) >= int.Parse(price[2]);
            if (bought)
            {
                Role.PhoneSellsBought.Add(offer.Id);
                AddCoin(type, -int.Parse(price[2]));
                GiveItems(offer.Items);
            }
            Send(1524, new SBuyPhoneSellGift1524 { rst = bought ? 0 : 1, phoneType = offer.Type });
        }
    }
}
