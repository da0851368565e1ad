// Stand-in of the game's servers: the role's fashion: the fashions and weapon looks the fashion window shows, and the
// activation of a fashion for the cost of its row (spend_waiguan), and the fashion worn.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The fashions (fashionbase) and weapon looks (weaponbase) the window shows.</summary>
        void OnCanSeeFashions(CGetCanSeeFashionIdsMsg1394 msg)
        {
            var ret = new SCanSeeFashionIdsMsg1395();
            foreach (Dictionary<string, string> row in Tables.Rows("fashionbase"))
            {
                ret.fashionIds.Add(Tables.Int(row, "id"));
            }
            foreach (Dictionary<string, string> row in Tables.Rows("weaponbase"))
            {
                ret.weaponIds.Add(Tables.Int(row, "id"));
            }
            Send(1395, ret);
        }

        /// <summary>The client's type of a fashion look (eModelAppearanceType.E_FASHION).</summary>
        const int FashionLook = 1;

        /// <summary>
        /// Activating a fashion the role does not have yet: the items of the row's spend_waiguan ("item:count") leave the bag
        /// and the role has it (level 1, no time limit, with its dye schemes), sent as a new look and as the result. A fashion
        /// already had, another type of look, or too few items change nothing.
        /// </summary>
        void OnActivateLook(CActivateBackWing993 msg)
        {
            Dictionary<string, string> row = msg.type == FashionLook ? Tables.Row("fashionbase", msg.backWingId) : null;
            List<int[]> costs = row != null ? Tables.Costs(row["spend_waiguan"]) : new List<int[]>();
            var ret = new SActivateBackWingResult994();
            ret.id = msg.backWingId;
            ret.type = msg.type;
            ret.result = row != null && !Role.Fashions.Contains(msg.backWingId)
                && TakeItems(costs);
            if (ret.result)
            {
                Role.Fashions.Add(msg.backWingId);
                ret.level = 1;
                var look = new SNewAddBackWingMsg625();
                look.type = msg.type;
                look.info = FashionInfo(msg.backWingId);
                Send(625, look);
            }
            Send(994, ret);
        }

        /// <summary>
        /// A look worn (622 -> 623): a fashion the role has is worn; the one worn, asked again, is taken off (0). Another type
        /// of look, or a fashion not had, is refused.
        /// </summary>
        void OnReplaceLook(CReplaceBackWingMsg622 msg)
        {
            var ret = new SReplaceBackWingResultMsg623 { type = msg.type };
            ret.result = msg.type == FashionLook && Role.Fashions.Contains(msg.backId);
            if (ret.result)
            {
                Role.WornFashion = Role.WornFashion == msg.backId ? 0 : msg.backId;
            }
            ret.backWingId = ret.result ? Role.WornFashion : msg.backId;
            Send(623, ret);
        }
    }
}
