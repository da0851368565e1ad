/*
 * Each row of the "bag" table gives a bag's debug name, the text ID of its display name and its
 * starting capacity; name looks the text up again through CTools.GetTextByStrID on every read.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 背包数据表
    /// </summary>
    [Serializable, CSVData("bag")]
    public class BagData : AData<BagData>
    {
        [ADataAttribute.ParamProperty("name_debug")]
        public string name_debug;
        [ADataAttribute.ParamProperty("bag_name")]
        public int bag_name;       // 名称
        [ADataAttribute.ParamProperty("begin_max")]
        public int begin_max;      // 背包初始容量

        public string name
        {
            get
            {
                return CTools.GetTextByStrID(bag_name);
            }
        }
    }
}
