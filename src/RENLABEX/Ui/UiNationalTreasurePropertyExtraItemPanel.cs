/*
 * Row for an extra property that depends on a condition, showing the condition text, the
 * property's name and value, and an activated marker. Its label colours change with whether the
 * property is active. It is filled only through SetItem, which needs both the condition and the
 * property entry.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性面板额外属性Item
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNationalTreasurePropertyExtraItemPanel : NGUIPanelBase
    {
        #region 基础属性

        [TooltipAttribute("属性激活条件"), SerializeField]
        public UILabel m_lblPropertyCondition = null;

        [TooltipAttribute("属性名称"), SerializeField]
        public UILabel m_lblPropertyName = null;

        [TooltipAttribute("当前阶属性值"), SerializeField]
        public UILabel m_lblPropertyValue = null;

        [TooltipAttribute("当前属性激活"), SerializeField]
        public GameObject m_objActivate = null;

        #endregion 基础属性

        #region

        /// <summary>
        /// 设置列表中单个item
        /// </summary>
        public void SetItem(IdAndIntValue iCondition, IdAndIntValue iProperty, bool bActivate)
        {
            if (null != m_lblPropertyCondition)
            {
                // The condition text comes from a text template looked up by string ID and
                // formatted with the condition's nID and nValue.
                m_lblPropertyCondition.text = CTools.GetTextByStrID(90162122, iCondition.nID, iCondition.nValue);
                if (bActivate)
                {
                    m_lblPropertyCondition.color = Color.white;
                }
                else
                {
                    // Inactive rows use this fixed colour instead of white on both the condition
                    // and name labels.
                    m_lblPropertyCondition.color = new Color(0xA3 * 1.0f / 255, 0xA6 * 1.0f / 255, 0xB9 * 1.0f / 255);
                }
            }

            if (null != m_lblPropertyName)
            {
                PropertyData pD = null;
                // A missing PropertyData entry leaves the name text unchanged, but its colour and
                // the marker are still updated.
                if (AData<PropertyData>.Dict.TryGetValue(iProperty.nID, out pD))
                {
                    m_lblPropertyName.text = pD.clt_show;
                }

                if (bActivate)
                {
                    m_lblPropertyName.color = Color.white;
                }
                else
                {
                    m_lblPropertyName.color = new Color(0xA3 * 1.0f / 255, 0xA6 * 1.0f / 255, 0xB9 * 1.0f / 255);
                }

                // The marker is toggled inside the name-label check, so it is not updated when
                // that label is unassigned.
                ToolsForUI.FastSetActive(m_objActivate, bActivate);
            }

            if (null != m_lblPropertyValue)
            {
                // The value always shows as an integer, and its colour does not change with the
                // activation state.
                m_lblPropertyValue.text = iProperty.nValue.ToString();
            }
        }

        #endregion
    }
}
