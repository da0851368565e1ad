/*
 * Row type for the union_exchange table, giving an item's deposit and exchange price arrays.
 * GetDataByItemId finds the row for a given item id.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    [LiteExtra.CSVData("union_exchange")]
    public class UnionExchangeItemData : AData<UnionExchangeItemData>
    {
        [LiteExtra.ADataAttribute.ParamProperty("item_id")]
        public int item_id;
        [LiteExtra.ADataAttribute.ParamProperty("deposit_price")]
        [ConvertIntArry] public int[] deposit_price;
        [LiteExtra.ADataAttribute.ParamProperty("exchange_price")]
        [ConvertIntArry] public int[] exchange_price;

        public static UnionExchangeItemData GetDataByItemId(int nItemId)
        {
            // Row ids are the item id plus a fixed offset, so item 5 maps to 28000005. A null
            // table or a missing row returns null.
            int id = nItemId+28000000;
            UnionExchangeItemData obj = null;
            if (AData<UnionExchangeItemData>.Dict != null)
            {
                AData<UnionExchangeItemData>.Dict.TryGetValue(id, out obj);
            }
            return obj;
        }
    }
}
