using LiteExtra;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 可从数据表剔除
    /// </summary>
    [CSVData("unionquestion")]
    public class UnionQuestionData : AData<UnionQuestionData>
    {
    }
}
