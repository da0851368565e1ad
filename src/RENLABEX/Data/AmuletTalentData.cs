/*
 * Holds one row of the amulettalent table: type, talent level and the next row id as ints. Its
 * three effect and experience columns are parsed into IdAndIntValue lists by the
 * ConvertIdAndIntValue attribute.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("amulettalent")]
    public class AmuletTalentData : AData<AmuletTalentData>
    {
        [ParamProperty("id")]
        public int id;
        [ParamProperty("amulettype")]
        public int amulettype;
        [ParamProperty("amulettalentlevel")]
        public int amulettalentlevel;
        [ParamProperty("amulettalentprop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> amulettalentprop;//类型:数值:持续时间;0:0:0为无效果
        [ParamProperty("amulettalentpropspe")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> amulettalentpropspe;//类型:数值;0:0:0为无效果
        [ParamProperty("amulettalentexp")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> amulettalentexp;//类型:数值
        /// <summary>
        /// Id of the row that follows this one; nothing here checks that such a row exists.
        /// </summary>
        [ParamProperty("next")]
        public int next;
    }
}
