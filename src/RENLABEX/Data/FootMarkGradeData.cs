/*
 * Maps rows of the footmark_grade table: a grade number, a name id, upgrade cost and attribute
 * lists parsed into id-value pairs, and several linked ids such as mount base, shop and start
 * level.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("footmark_grade")]
    public class FootMarkGradeData : AData<FootMarkGradeData>
    {
        [ADataAttribute.ParamProperty("grade")]
        public int grade;

        [ADataAttribute.ParamProperty("name")]
        public int name_id;

        [ADataAttribute.ParamProperty("gradeup_cost")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltGradeup_cost;

        [ADataAttribute.ParamProperty("gradeup_mountbase")]
        public int mountBaseId;

        /// <summary>
        /// Maps column gradeup_prop; the field name is spelled differently from the column.
        /// </summary>
        [ADataAttribute.ParamProperty("gradeup_prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltGrateup_prop;

        [ADataAttribute.ParamProperty("dis_mountbase")]
        public int dis_mountbase;

        [ADataAttribute.ParamProperty("shop_id")]
        public int shop_id;

        [ADataAttribute.ParamProperty("startlevel_id")]
        public int startlevel_id;

        [ADataAttribute.ParamProperty("bless")]
        public int bless;
    }
}
