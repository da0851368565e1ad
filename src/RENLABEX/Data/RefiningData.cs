using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 炼制配置
    /// </summary>
    [CSVData("refiningconfig", true)]
    public class RefiningData : AData<RefiningData>
    {
        /// <summary>
        /// 炼制类型 1-炼魂 ...
        /// </summary>
        [ParamProperty("refining_type")]
        public int nRefiningType;

        /// <summary>
        /// 可单次分组数
        /// </summary>
        [ParamProperty("single_group_num")]
        public int nSingleGroupNum;

        /// <summary>
        /// 均分后每份的产出
        /// </summary>
        [ParamProperty("explain_result")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrExplainResult;

    }
}
