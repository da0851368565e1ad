/*
 * Defines the laddertype table row that describes each ladder mode: name, icons, opening level,
 * player count, buff IDs as a raw string, open time and PvP limit. Rows are looked up by casting
 * an ELadderType to int. The display name is resolved from its text ID on first use and then
 * cached.
 */
namespace RENLABEX.Data
{
    /// <summary>
    /// 天梯类型配置表
    /// </summary>
    [LiteExtra.CSVDataAttribute(@"laddertype")]
    public class LadderTypeData : LiteExtra.AData<LadderTypeData>
    {
        /// <summary>
        /// 天梯类型
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("txt_name")]
        public int _nLadderName;
        /// <summary>
        /// Cache for nName. A null value means the text has not been resolved yet.
        /// </summary>
        string _strLadderName;
        /// <summary>
        /// 名称图标
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name_pic")]
        public int nNameIcon;
        /// <summary>
        /// 详情
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("txt_des")]
        public int nDetails;
        /// <summary>
        /// 页签logo
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("logo_pic")]
        public int nIcon;
        /// <summary>
        /// 开放等级
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("level")]
        public int nOpenLevel;
        /// <summary>
        /// 开放人数
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("person")]
        public int nOpenRoleNum;
        /// <summary>
        /// 增加的buff
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("buff_ids")]
        public string strDeBuff;
        /// <summary>
        /// 开放时间
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("time_length")]
        public int nOpenTime;
        /// <summary>
        /// 天梯PVP限制时间
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("pvp_limit")]
        public int nPvp_Limit;



        public static LadderTypeData GetLadderTypeDataByLadderType(ELadderType eType)
        {
            // The enum's numeric value is the dictionary key, so each row's ID must equal the
            // ELadderType value it describes. A missing row returns null.
            int nKey = (int)eType;
            LadderTypeData data = null;
            if (LiteExtra.AData<LadderTypeData>.Dict.TryGetValue(nKey, out data))
            {
                return data;
            }
            return null;
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string nName
        {
            get
            {
                // If CTools.GetTextByStrID returns null, the cache stays null and the lookup is
                // repeated on the next read.
                if (null == _strLadderName)
                {
                    _strLadderName = CTools.GetTextByStrID(_nLadderName);
                }
                return _strLadderName;
            }
        }
    }
}
