/*
 * Holds a union icon's board id, mark text and board colour id, copied from a UnionHeadInfo, a
 * CUnionDragonVeinUnionInfo or plain values. It looks up the matching icon and colour templates
 * from their tables. Both template properties query their table on every read rather than keeping
 * the first result.
 */
using RENLABEX.Data;
using RENLABEX.DataTemplate;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 工会图标信息
    /// </summary>
    public class CUnionIconInfo
    {
        /// <summary>
        /// 图标底板Id
        /// </summary>
        public int m_nIconFloorId;
        /// <summary>
        /// 图标标示字
        /// </summary>
        public string m_strIconMarkName;
        /// <summary>
        /// 底板颜色
        /// </summary>
        public int m_nFloorColor;

        private UnionIconData _data;
        /// <summary>
        /// 图标数据
        /// </summary>
        public UnionIconData m_aIconData
        {
            get
            {
                AData<RENLABEX.DataTemplate.UnionIconData>.Dict.TryGetValue(m_nIconFloorId, out _data);
                return _data;
            }
        }

        private UnionIconColorData _colorData;
        /// <summary>
        /// 图标颜色数据
        /// </summary>
        public UnionIconColorData m_aColorData
        {
            get
            {
                LiteExtra.AData<RENLABEX.DataTemplate.UnionIconColorData>.Dict.TryGetValue(m_nFloorColor, out _colorData);
                return _colorData;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info"></param>
        public CUnionIconInfo(UnionHeadInfo info)
        {
            if (info == null)
            {
                // A null message leaves the ids at 0 and the mark text null.
                return;
            }
            m_nIconFloorId = info.floorId;
            m_strIconMarkName = info.markName;
            m_nFloorColor = info.floorColor;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strIconName"></param>
        /// <param name="nIconId"></param>
        /// <param name="nfloorColor"></param>
        public CUnionIconInfo(string strIconName, int nIconId, int nfloorColor)
        {
            m_nIconFloorId = nIconId;
            m_strIconMarkName = strIconName;
            m_nFloorColor = nfloorColor;
        }

        public CUnionIconInfo(CUnionDragonVeinUnionInfo unionInfo)
        {
            m_nIconFloorId = unionInfo.iconId;
            m_strIconMarkName = unionInfo.iconMarkName;
            m_nFloorColor = unionInfo.colorId;
        }
    }
}
