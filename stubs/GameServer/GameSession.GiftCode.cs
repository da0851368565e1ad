// Stand-in of the game's servers: the gift codes that the welfare window's exchange takes. The operator's codes are the
// constant below, each a gift a role takes once.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The gift codes: "code:item:count,…".</summary>
        static readonly string[] s_giftCodes = { "WELCOME2026:30100001:2,30100002:1" };

        /// <summary>A known code that the role has not used gives its gift to the bag (txtid 1); any other, txtid 0.</summary>
        void OnGiftCode(CUseCDKMsg1267 msg)
        {
            string code = Array.Find(s_giftCodes, c => c.StartsWith(msg.cdkcode + ":", StringComparison.OrdinalIgnoreCase));
            var ret = new SUseCDKMsg1268();
            if (code != null && !Role.GiftCodesUsed.Contains(msg.cdkcode.ToUpperInvariant()))
            {
                Role.GiftCodesUsed.Add(msg.cdkcode.ToUpperInvariant());
                GiveItems(code.Substring(code.IndexOf(':') + 1));
                ret.txtid = 1;
            }
            Send(1268, ret);
        }
    }
}
