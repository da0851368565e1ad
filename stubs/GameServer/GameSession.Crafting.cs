// Stand-in of the game's servers: the forging frame's forge tab, the skill frame's synthesis tab and jewel combining,
// answered from the role's state and the game's recipe tables (combine: the level, the materials
// "itemId:count,…", the silver and gold and the product "itemId:count", the advanced materials and what they add;
// jewel: a jewel's materials, items_id).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The coin type of the vitality that recipes may cost (E_CoinType.Vitality).</summary>
        const int Vitality = 5;

        /// <summary>The recipes' counts left, none as none is limited (no combine row needs study), and the role's vitality.</summary>
        void OnCombineList(CRequestCombineListMsg246 msg)
        {
            var ret = new SResponseCombineListMsg247();
            ret.combineType = msg.combineType;
            ret.curVitalityNum = Role.Coin(Vitality);
            Send(247, ret);
        }

        /// <summary>
        /// Makes the recipe's product when the role's level reaches the recipe's and the bag and purse hold its materials,
        /// silver and gold (taken): an equipment, unappraised, goes to the equipment bag, an item to the items. With its
        /// advanced materials (isUseadd 1) it takes its materials_add too and gives its result_certainly_add (items) beside
        /// the product; a recipe with none ("0") makes nothing so. Else result 0.
        /// </summary>
        void OnItemCombine(CItemCombineMsg248 msg)
        {
            var ret = new SItemCombineResultMsg249();
            Dictionary<string, string> recipe = Tables.Row("combine", msg.itemId);
            bool useAdd = msg.isUseadd == 1;
            List<int[]> materials = recipe != null && (!useAdd || recipe["materials_add"] != "0") ? Tables.Costs(recipe["materials"]) : null;
            if (materials != null && useAdd)
            {
                materials.AddRange(Tables.Costs(recipe["materials_add"]));
            }
            if (materials != null && Role.Info.level >= Tables.Int(recipe, "use_pre_level") && materials.TrueForAll(m => Role.Count(m[0]) >= m[1])
                && Role.Coin(Silver) >= Tables.Int(recipe, "coin_cost") && Role.Coin(Gold) >= Tables.Int(recipe, "gold_cost"))
            {
                materials.ForEach(m => TakeItem(m[0], m[1]));
                AddCoin(Silver, -Tables.Int(recipe, "coin_cost"));
                AddCoin(Gold, -Tables.Int(recipe, "gold_cost"));
                int[] product = Tables.Costs(recipe["result_certainly"])[0];
                if (Tables.Row("equipbase", product[0]) != null)
                {
                    MakeEquip(product[0]);
                }
                else
                {
                    GiveItem(product[0], product[1]);
                }
                if (useAdd)
                {
                    Tables.Costs(recipe["result_certainly_add"]).ForEach(added => GiveItem(added[0], added[1]));
                }
                ret.result = 1;
                ret.resultRandItemId = product[0];
                ret.curVitalityNum = Role.Coin(Vitality);
            }
            Send(249, ret);
        }

        /// <summary>
        /// A new equipment of the model (an equipbase row) into the equipment bag (118), not yet appraised
        /// (AuthenticateType.Incomplete), as the forge makes it; a piece of a suit is collected with it.
        /// </summary>
        void MakeEquip(int modelId)
        {
            EquipItemInfo made = Role.NewEquip(modelId, Tables.Int(Tables.Row("equipbase", modelId), "type"));
            made.authenticateType = 0;
            Role.Equips.Add(made);
            var add = new SAddEquipResult118();
            add.equipInfo = made;
            add.bagType = RoleState.EquipBag;
            Send(118, add);
            Collect(made.itemModelId);
        }

        /// <summary>The jewel of the item asked, as many as asked, when the bag holds their materials (jewel items_id, taken).</summary>
        void OnCombineJewel(CCombineJewelMsg715 msg)
        {
            var ret = new SCombineJewelResultMsg716();
            Dictionary<string, string> jewel = Tables.Rows("jewel").Find(row => Tables.Int(row, "item_id") == msg.itemId);
            List<int[]> materials = jewel != null && msg.num > 0 ? Tables.Costs(jewel["items_id"]) : null;
            ret.result = materials != null && materials.TrueForAll(m => Role.Count(m[0]) >= m[1] * msg.num);
            if (ret.result)
            {
                materials.ForEach(m => TakeItem(m[0], m[1] * msg.num));
                GiveItem(msg.itemId, msg.num);
            }
            Send(716, ret);
        }
    }
}
