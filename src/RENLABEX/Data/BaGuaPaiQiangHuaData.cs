/*
 * Maps rows of the eightdiagram_strengthen table and finds a row by brand id and strengthen level
 * through a computed key, giving null when no row has that key.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVDataAttribute("eightdiagram_strengthen")]
    public class BaGuaPaiQiangHuaData : AData<BaGuaPaiQiangHuaData>
    {
        [ADataAttribute.ParamProperty("fortified_lv")]
        public int nQianghuaLevel;

        [ADataAttribute.ParamProperty("fortified_consume")]
        [ConvertItemNeedListPropperty]
        public ItemNeed[] nQianghuaConsume;

        [ADataAttribute.ParamProperty("fortified_attribute_main")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> nQianghuaPropertysMain;

        static public BaGuaPaiQiangHuaData GetDataByIdAndLevel(int id, int level) {
            int temp = 43000000;
            // Key = 43000000 + (id % 1000) * 100 + level, so id 12345 at level 7 gives 43000000 +
            // 34500 + 7 = 43034507; levels must stay under 100 to keep keys distinct.
            int temp2 = id % 1000 * 100;
            int temp3 = level;
            BaGuaPaiQiangHuaData nowdata = null;
            Dict.TryGetValue(temp + temp2 + temp3,out nowdata);
            return nowdata;
        }
    }
}
