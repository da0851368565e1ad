// Stand-in of the game's servers: the bag's appraisal of one equipment and its one-key appraisal, answered from the
// role's equipment and the game's tables (itembase quality, equipbase authenticate_item: the appraisal's cost "itemId:count,…", silver's item).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>Silver's currency item, the one cost of an appraisal the role pays.</summary>
        const int SilverItem = 50000001;

        /// <summary>
        /// Appraises the role's unappraised equipment in the bag of the qualities asked when its silver pays the silver of
        /// their authenticate_item (taken): each is appraised (129), then the list (446); too little silver appraises none.
        /// </summary>
        void OnAppraiseEquips(CAuthenticateMoreEquip139 msg)
        {
            List<EquipItemInfo> equips = Role.Equips.FindAll(e => e.postion == 0 && e.authenticateType == 0
                && msg.qualityType.Contains(Tables.Int(Tables.Row("itembase", e.itemModelId), "quality")));
            int cost = 0;
            foreach (EquipItemInfo equip in equips)
            {
                cost += AppraisalSilver(equip);
            }
            var ret = new SAuthenticateMoreEquipResult446();
            ret.result = Role.Coin(Silver) >= cost;
            if (ret.result)
            {
                AddCoin(Silver, -cost);
                foreach (EquipItemInfo equip in equips)
                {
                    Appraise(equip);
                    ret.equipId.Add(equip.equipId);
                }
            }
            Send(446, ret);
        }

        /// <summary>
        /// The bag's appraisal of one equipment: the role's unappraised equipment in the bag, whose authenticate_item's silver
        /// the role holds (taken), is appraised (129); else nothing is answered (the client checks the silver first).
        /// </summary>
        void OnAppraiseEquip(CAuthenticateEquip124 msg)
        {
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            if (equip == null || equip.postion > 0 || equip.authenticateType != 0 || Role.Coin(Silver) < AppraisalSilver(equip))
            {
                return;
            }
            AddCoin(Silver, -AppraisalSilver(equip));
            Appraise(equip);
        }

        /// <summary>The silver of the equipment's authenticate_item.</summary>
        static int AppraisalSilver(EquipItemInfo equip)
        {
            int cost = 0;
            string price;
            Dictionary<string, string> row = Tables.Row("equipbase", equip.itemModelId);
            if (row != null && row.TryGetValue("authenticate_item", out price))
            {
                foreach (int[] pay in Tables.Costs(price))
                {
                    cost += pay[0] == SilverItem ? pay[1] : 0;
                }
            }
            return cost;
        }

        /// <summary>The equipment appraised, with its properties (129).</summary>
        void Appraise(EquipItemInfo equip)
        {
            equip.authenticateType = 1;
            var appraised = new SAuthenticateEquipProMsg129();
            appraised.equipId = equip.equipId;
            appraised.authenticateType = equip.authenticateType;
            appraised.name = "";
            appraised.propInfo.AddRange(equip.propInfo);
            Send(129, appraised);
        }
    }
}
