// Stand-in of the game's servers: the bag's one-key appraisal of equipment, answered from the role's equipment and the
// game's tables (itembase quality, equipbase authenticate_item: the appraisal's cost "itemId:count,…", silver's item).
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
                string price;
                Dictionary<string, string> row = Tables.Row("equipbase", equip.itemModelId);
                if (row != null && row.TryGetValue("authenticate_item", out price))
                {
                    foreach (int[] pay in Tables.Costs(price))
                    {
                        cost += pay[0] == SilverItem ? pay[1] : 0;
                    }
                }
            }
            var ret = new SAuthenticateMoreEquipResult446();
            ret.result = Role.Coin(Silver) >= cost;
            if (ret.result)
            {
                AddCoin(Silver, -cost);
                foreach (EquipItemInfo equip in equips)
                {
                    equip.authenticateType = 1;
                    var appraised = new SAuthenticateEquipProMsg129();
                    appraised.equipId = equip.equipId;
                    appraised.authenticateType = equip.authenticateType;
                    appraised.name = "";
                    appraised.propInfo.AddRange(equip.propInfo);
                    Send(129, appraised);
                    ret.equipId.Add(equip.equipId);
                }
            }
            Send(446, ret);
        }
    }
}
