using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 技能机甲读取表。描述技能机甲读取表相关信息的数据表。
    /// </summary>
    [CSVData("skill_gad_client_config")]
    public class SkillGadClientConfigData : AData<SkillGadClientConfigData>
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [ParamProperty("id")]
        public int Id;

        /// <summary>
        /// 每日免费单抽次数
        /// </summary>
        [ParamProperty("free_light_times")]
        public int freeLightTimes;

        /// <summary>
        /// 免费单抽CD
        /// </summary>
        [ParamProperty("free_light_cd")]
        public int freeLightCD;

        /// <summary>
        ///  初始化所需机甲能量盘
        /// </summary>
        [ParamProperty("initial_light_astrolabe_point")]
        public int initialLightAstrolabePoint;

        /// <summary>
        /// 每日10连抽次数
        /// </summary>
        [ParamProperty("auto_light_times")]
        public int autoLightTimes;

        /// <summary>
        ///  新手引导强制10连抽组
        /// </summary>
        [ParamProperty("first_light_point_group")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] firstLightPointGroup;

        /// <summary>
        /// 新手引导首抽点亮点
        /// </summary>
        [ParamProperty("first_light_point")]
        public int firsLightPoint;

        /// <summary>
        /// 背包机甲上限
        /// </summary>
        [ParamProperty("gad_bag_count_limit")]
        public int gadBagCountLimit;

        /// <summary>
        /// 单抽消耗
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("single_light_cost")]
        public List<IdAndIntValue> singleLightCost;

        /// <summary>
        /// 50连抽消耗
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("fifty_light_cost")]
        public List<IdAndIntValue> fiftyLightCost;
    }
}
