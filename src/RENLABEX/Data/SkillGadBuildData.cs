using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 技能机甲点亮组合配置表。描述能量点点亮组合相关信息的数据表。
    /// </summary>
    [CSVData("skill_gad_build", true)]
    public class SkillGadBuildData : AData<SkillGadBuildData>
    {
        /// <summary>
        /// 组合ID，本组合所要点亮的能量点类型
        /// </summary>
        [ParamProperty("id")]
        public int Id;

        /// <summary>
        /// 点亮点
        /// </summary>
        [ParamProperty("points_combine")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] pointsCombine;

        /// <summary>
        /// 概率
        /// </summary>
        [ParamProperty("point_priority")]
        public int pointPriority;
    }
}
