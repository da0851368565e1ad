using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 大队战爵位与Boss层数任务表
    /// </summary>
    [CSVData("bigteam_glory", true)]
    public class TouchGoldTeamGloryData : AData<TouchGoldTeamGloryData>
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        [ParamProperty("id")]
        public int nId;
        /// <summary>
        /// 达成爵位需要达到的boss层数
        /// </summary>
        [ParamProperty("glory_floor")]
        public int glory_floor;
        /// <summary>
        /// 爵位等级
        /// </summary>
        [ParamProperty("glory_level")]
        public int glory_level;
    }
}
