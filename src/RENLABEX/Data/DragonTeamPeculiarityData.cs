/*
 * Row type for the bigteambuff table, with one privilege or trait per row. Each row holds its
 * opening team level, type, icon, level, name text and tips. Rows chain through
 * nNextOpenPeculiarityID, which GetNextOpenPeculiarityData follows, and GetPeculiarityTipsById
 * builds the tip text from nType and the tips column.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    [LiteExtra.CSVData("bigteambuff")]
    public class DragonTeamPeculiarityData : LiteExtra.AData<DragonTeamPeculiarityData>
    {
        /// <summary>
        /// 开启特性等级
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("team_level")]
        public int nOpenPeculiarityLevel;

        /// <summary>
        /// 寻龙特权类型
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("privilege_type")]
        public int nType;

        /// <summary>
        /// 图标
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("privilege_icon")]
        public int nIcon;


        [LiteExtra.ADataAttribute.ParamProperty("privilege_level")]
        public int nLevel;

        [LiteExtra.ADataAttribute.ParamProperty("privilege_tips")]
        public string strTips;


        [LiteExtra.ADataAttribute.ParamProperty("privilege_txt")]
        public int nName;

        private string[] _ltTips = null;

        /// <summary>
        /// 下个特性ID
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("nextlevel_buff")]
        public int nNextOpenPeculiarityID;

        /// <summary>
        /// Splits strTips on commas on the first read and caches the array; while strTips is null
        /// this keeps returning null.
        /// </summary>
        public string[] ltTips
        {
            get
            {
                if(_ltTips == null && strTips != null)
                {
                    _ltTips = strTips.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                }
                return _ltTips;
            }
        }

        /// <summary>
        /// Types 1 to 4 pass the comma-split tips as arguments along with a fixed text id for each
        /// type. Type 5 treats the whole tips column as a text id, and a value that fails to parse
        /// becomes 0. Any other type gives an empty string.
        /// </summary>
        public string GetPeculiarityTipsById()
        {
            switch(nType)
            {
                case 1://特性1
                    return CTools.GetTextByStrID(90095627, ltTips);
                case 2://特性2
                    return CTools.GetTextByStrID(90095628, ltTips);
                case 3://特性3
                    return CTools.GetTextByStrID(90095629, ltTips);
                case 4://特性4
                    return CTools.GetTextByStrID(90095629, ltTips);
                case 5://寻龙功能特权
                    int txt = 0;
                    int.TryParse(strTips, out txt);
                    return CTools.GetTextByStrID(txt);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Matches the type 5 branch of GetPeculiarityTipsById, where the tips column is a single
        /// text id.
        /// </summary>
        public bool IsTypeToFunction()
        {
            return nType == 5 ;
        }

        /// <summary>
        /// 查找下个可开启的特性
        /// </summary>
        /// <returns></returns>
        public DragonTeamPeculiarityData GetNextOpenPeculiarityData()
        {
            // Returns null when no row has the next id, which ends the chain.
            DragonTeamPeculiarityData pDragonTeamPeculiarityData = null;
            AData<DragonTeamPeculiarityData>.Dict.TryGetValue(nNextOpenPeculiarityID, out pDragonTeamPeculiarityData);
            return pDragonTeamPeculiarityData;
        }
    }
}
