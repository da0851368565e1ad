/*
 * Two table rows for union icons. UnionIconColorData turns its hex color_value into a
 * UnityEngine.Color on first read and caches it. UnionIconData holds the name id, sort order, open
 * state, unlock text id and the foreground and background resource ids for the large and small
 * icons.
 */
using System;
using LiteExtra;
using Random = System.Random;

namespace RENLABEX.DataTemplate
{
    //union_icon_color
    [CSVData("union_icon_color",true)]
    public class UnionIconColorData : AData<UnionIconColorData>
    {
        /// <summary>
        /// 十六进制颜色值
        /// </summary>
        [ADataAttribute.ParamProperty("color_value")]
        public string color_value = "";

        /// <summary>
        /// Cache behind color; default(Color), with every component zero, marks it as not yet
        /// converted.
        /// </summary>
        private UnityEngine.Color m_aColor;
        public UnityEngine.Color color
        {
            get
            {
                // The marker is also a real colour, so a hex value that converts to transparent
                // black is converted again on every read; any other result is computed once and
                // reused.
                if(m_aColor == default(UnityEngine.Color))
                {
                    m_aColor = CTools.HexStringToColor(color_value);
                }

                return m_aColor;
            }
        }
    }
    //union_icon
    [CSVData("union_icon",true)]
    public class UnionIconData : AData<UnionIconData>
    {

        /// <summary>
        /// 图标名称id
        /// </summary>
        [ADataAttribute.ParamProperty("name")]
        public int NameId;

        /// <summary>
        /// 排序
        /// </summary>
        [ADataAttribute.ParamProperty("sort")]
        public int Sort;

        /// <summary>
        /// 开放状态
        /// </summary>
        [ADataAttribute.ParamProperty("use_or_not")]
        public int OpenState;

        /// <summary>
        /// 大图标前景资源索引号
        /// </summary>
        [ADataAttribute.ParamProperty("fixed_color_icon_id")]
        public int BigIconId_Foreground;

        /// <summary>
        /// 大图标背景资源索引号
        /// </summary>
        [ADataAttribute.ParamProperty("change_color_icon_id")]
        public int BigIconId_Background;

        /// <summary>
        /// 小图标前景资源索引号
        /// </summary>
        [ADataAttribute.ParamProperty("fixed_color_minicon_id")]
        public int SmallIconId_Foreground;

        /// <summary>
        /// 小图标背景资源索引号
        /// </summary>
        [ADataAttribute.ParamProperty("change_color_minicon_id")]
        public int SmallIconId_Background;

        /// <summary>
        /// 解锁条件描述unlock_condition_text
        /// </summary>
        [ADataAttribute.ParamProperty("unlock_condition_text")]
        public int Unlock_condition_text;
    }
}
