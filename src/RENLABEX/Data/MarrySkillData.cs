using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 夫妻技能表
    /// </summary>
    [CSVData("marry_skillbox", true)]
    public class MarrySkillData : AData<MarrySkillData>
    {
        /// <summary>
        /// 技能图标
        /// </summary>
        [ADataAttribute.ParamProperty("icon")]
        public int icon;
        
        /// <summary>
        /// 技能名称
        /// </summary>
        [ADataAttribute.ParamProperty("name")]
        public int name;

        /// <summary>
        /// 技能描述
        /// </summary>
        [ADataAttribute.ParamProperty("des")]
        public int des;

        /// <summary>
        /// 解锁位置
        /// </summary>
        [ADataAttribute.ParamProperty("unlock_level")]
        public int unlock_level;

        /// <summary>
        /// 夫妻技能书，对应的技能效果
        /// </summary>
        [ADataAttribute.ParamProperty("buff")]
        public int buffID;
    }
}
