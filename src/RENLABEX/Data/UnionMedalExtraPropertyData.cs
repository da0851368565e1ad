/*
 * Row type for the union_medal_additional_property table. It holds an extra property's activation
 * conditions and added attributes as id and value lists, plus its description as TxtData.
 */
using System.Collections.Generic;

namespace RENLABEX.Data
{
    [LiteExtra.CSVData("union_medal_additional_property", true)]
    public class UnionMedalExtraPropertyData : LiteExtra.AData<UnionMedalExtraPropertyData>
    {
        /// <summary>
        /// 附加属性激活条件
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("property_activation_limit")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> active_limit;


        /// <summary>
        /// 附加属性激活文字描述
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("property_text")]
        [ConvertTxtData]
        public TxtData property_des;

        //添加的属性
        [LiteExtra.ADataAttribute.ParamProperty("property_add_attribute")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_addProperty;



    }
}
