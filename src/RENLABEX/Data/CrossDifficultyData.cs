/*
 * Maps rows of the cross_difficulty table: a text id, a background id and an int array parsed from
 * contain_layer.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("cross_difficulty")]
    public class CrossDifficultyData : AData<CrossDifficultyData>
    {
        [ADataAttribute.ParamProperty("txt_show")]
        public int txt_show;

        [ADataAttribute.ParamProperty("background")]
        public int background;

        [ADataAttribute.ParamProperty("contain_layer")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] contain_layer;
    }
}
