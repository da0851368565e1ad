/*
 * Holds fengshui level rows, each with a level, an exp value and integer key/value pairs in prop,
 * plus a small holder that pairs item data with an index.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("fengshui", true)]
	public class FengShuiData : AData<FengShuiData>
	{
        [ADataAttribute.ParamProperty("level")]
        public int level;

        [ADataAttribute.ParamProperty("exp")]
        public int exp;

        [ADataAttribute.ParamProperty("prop")]
        [ConvertIntKeyAndIntValueArray]
        public KeyValuePair<int, int>[] prop;

        /// <summary>
        /// Scans every row in Dict enumeration order and returns the first one whose level matches,
        /// or null if none does; each call is a linear search.
        /// </summary>
        public static FengShuiData GetFengshuiData(int level)
        {
            IEnumerator<KeyValuePair<int, FengShuiData>> enumerator = AData<FengShuiData>.Dict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                FengShuiData value = enumerator.Current.Value;
                if (value.level == level)
                {
                    return value;
                }
            }
            return null;
        }
	}

    /// <summary>
    /// 属性奖励显示
    /// </summary>
    public class PropertyAwardShow
    {
        public ItemBaseData itemBase;
        public int index;
    }
}
