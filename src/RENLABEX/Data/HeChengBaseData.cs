/*
 * Maps "item_hecheng" rows onto fields; ConvertIntArry flattens item_ids, split on ',' or ':',
 * into one int array.
 */
namespace RENLABEX.Data {
    using LiteExtra;
    using static LiteExtra.ADataAttribute;

    [CSVData("item_hecheng", true)]
    public class HeChengBaseData : AData<HeChengBaseData> {

        [ParamProperty(ParamName="sort")]
        public int nType;
        [ParamProperty(ParamName="subtype")]
        public int nSubType;
        [ParamProperty(ParamName="item_ids")]
        [ConvertIntArry]
        public int[] arrItemIds;

    }
}
