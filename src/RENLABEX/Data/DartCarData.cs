/*
 * Row type for the union_escort_tabel table, describing one escort cart. It holds the cart's name
 * text id, quality, frame and icon ids, model, reward lists for each outcome, and opening limits.
 * Derived properties convert these raw columns: name resolves the text id, DartCarQuality casts
 * the quality, Mod looks up the model's source path, and the time properties parse the limit
 * strings. Only the model's SourceData is cached.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 龙门镖车基础被数据
    /// </summary>
    [Serializable]
    [LiteExtra.CSVData("union_escort_tabel", true)]
    public class DartCarData : AData<DartCarData>
    {
        /// <summary>
        /// 押镖车名字
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_name")]
        public int escort_name;

        /// <summary>
        /// 品质
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_quality")]
        public int escort_quality;

        /// <summary>
        /// 背景1 number表示的品质
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_frame")]
        public int escort_frame;

        /// <summary>
        /// 背景2 
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_frame2")]
        public int escort_frame2;

        /// <summary>
        /// Icon 位置
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_icon_position")]
        public int escort_icon_position;

        /// <summary>
        /// escort_icon
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_icon")]
        public int escort_icon;

        /// <summary>
        /// 召唤幻景模型
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_model")]
        public int escort_model;
        /// <summary>
        /// Cache for the SourceData that Mod finds; it stays null until a lookup succeeds.
        /// </summary>
        SourceData aModSourceData = null;


        /// <summary>
        /// 成功奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_success_reward_exhibition")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] escort_success_reward;

        /// <summary>
        /// 失败奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_fail_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] escort_fail_reward;

        /// <summary>
        /// 截镖奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_Jiebiao_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] escort_Jiebiao_reward;

        /// <summary>
        /// 被截奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_Jiebiao_drop")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] escort_Jiebiao_drop;



        /// <summary>
        /// 是否生效
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_effective")]
        public int escort_effective;

        /// <summary>
        /// 掉落展示 用该镖车的基础掉落*此配置表
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_reward_display")]
        public float escort_reward_display;

        /// <summary>
        /// 发镖限制  0：全天开放 1：限时发镖
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_opening_limit")]
        public int escort_opening_limit;


        /// <summary>
        /// 发镖开始时间
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_opening_limit_time")]
        public string escort_opening_limit_time;

        /// <summary>
        /// 发镖限制时间
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("escort_close_limit_time")]
        public string escort_close_limit_time;



        public string name
        {
            get
            {
                return CTools.GetTextByStrID(escort_name);
            }
        }

        /// <summary>
        /// A plain cast with no range check, so any stored int converts, even one outside
        /// E_Quality's defined values.
        /// </summary>
        public E_Quality DartCarQuality
        {
            get
            {
                return (E_Quality)escort_quality;
            }
        }

        /// <summary>
        /// Looks up escort_model once and reuses the result. When no SourceData row exists, the
        /// lookup repeats on each read and an empty string is returned.
        /// </summary>
        public string Mod
        {
            get
            {
                if (aModSourceData == null)
                {
                    AData<SourceData>.Dict.TryGetValue(escort_model, out aModSourceData);
                }
                if(aModSourceData != null)
                {
                    return aModSourceData.SourcePath;
                }
                return "";
            }
        }


        /// <summary>
        /// True only when escort_effective is exactly 1; 0 and every other value give false.
        /// </summary>
        public bool IsDisplay
        {
            get
            {
                return (escort_effective == 1);
            }
        }

        /// <summary>
        /// True only for escort_opening_limit 1, which the column's note calls timed opening; every
        /// other value gives false.
        /// </summary>
        public bool IsLmitByTime
        {
            get
            {
                return (escort_opening_limit == 1);
            }
        }

        /// <summary>
        /// Parsed again on every read; see _GetDataTimeByString for how the string is read.
        /// </summary>
        public DateTime EscortOpenTime
        {
            get
            {
                return _GetDataTimeByString(escort_opening_limit_time);
            }
        }
        public DateTime EscortCloseTime
        {
            get
            {
                return _GetDataTimeByString(escort_close_limit_time);
            }
        }

        /// <summary>
        /// Parses str with Convert.ToDateTime, using a DateTimeFormatInfo whose short date pattern
        /// also carries hours, minutes and seconds. A null string gives DateTime.MinValue, and text
        /// that cannot be parsed throws FormatException.
        /// </summary>
        DateTime _GetDataTimeByString(string str)
        {
            System.Globalization.DateTimeFormatInfo format = new System.Globalization.DateTimeFormatInfo();
            format.ShortDatePattern = "yyyy/MM/dd HH:mm:ss";
            return Convert.ToDateTime(str, format);
        }
    }
}
