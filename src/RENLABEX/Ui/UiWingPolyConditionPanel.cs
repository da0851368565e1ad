/*
 * Fills a condition row with a name and value string the caller has already prepared, skipping any
 * label that is not assigned.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    // 背饰灵兽条件
    public class UiWingPolyConditionPanel : NGUIPanelBase
    {
        [SerializeField, Header("条件名称")]
        private UILabel m_uiLabelName;

        [SerializeField, Header("条件值")]
        private UILabel m_uiLabelValue;

        public void Setup(string _strName, string _strValue)
        {
            if (m_uiLabelName != null)
                m_uiLabelName.text = _strName;

            if (m_uiLabelValue != null)
                m_uiLabelValue.text = _strValue;
        }
    }
}
