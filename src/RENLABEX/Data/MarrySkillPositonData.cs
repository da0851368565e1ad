/*
 * Maps rows of the marry_skillpositionbox table, deriving a slot position from the row id and
 * parsing the unlock item text on each read.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 夫妻技能解锁位置表
    /// </summary>
    [CSVData("marry_skillpositionbox", true)]
    public class MarrySkillPositonData : AData<MarrySkillPositonData>
    {
        private const int temp = 98000000;
        /// <summary>
        /// 类型 ：内功或者外功
        /// </summary>
        [ADataAttribute.ParamProperty("type")]
        public int type;

        /// <summary>
        /// 图标
        /// </summary>
        [ADataAttribute.ParamProperty("icon")]
        public int icon;

        /// <summary>
        /// 解锁等级
        /// </summary>
        [ADataAttribute.ParamProperty("unlock_level")]
        public int unlock_level;

        /// <summary>
        /// 解锁消耗道具
        /// </summary>
        [ADataAttribute.ParamProperty("unlock_item")]
        public string unlock_item;

        /// <summary>
        /// 位置
        /// </summary>
        public int Position
        {
            get
            {
                // Position is iId minus 98000000 with a floor of 1, so id 98000003 gives 3 and any
                // id at or below 98000000 gives 1.
                int pos = iId - temp;
                if (pos < 1) pos = 1;
                return pos;
            }
        }

        public List<IdAndIntValue> UnLockItem
        {
            get
            {
                // Not cached: each read parses unlock_item again, and returns null if the
                // converter gives no list.
                object obj = null;
                ConvertIdAndIntValue.Instance.To(unlock_item, out obj);
                return obj as List<IdAndIntValue>;
            }
        }
    }
}
