/*
 * Fills one property row. The title comes from the PropertyData display text for the ID, the
 * current value is shown as a number, and the gain from the next upgrade is shown only on request.
 * The row's table is repositioned after the labels change.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiNewMouthCardUpradePropPanel : NGUIPanelBase
    {
        /// <summary>
        /// 属性名字
        /// </summary>
        [SerializeField, Tooltip("属性名字")]
        private UILabel m_lab_title;

        /// <summary>
        /// 属性值
        /// </summary>
        [SerializeField, Tooltip("属性值")]
        private UILabel m_lab_value;

        /// <summary>
        /// 属性增值
        /// </summary>
        [SerializeField, Tooltip("属性增值")]
        private UILabel m_lab_addValue;

        /// <summary>
        /// 属性table
        /// </summary>
        [SerializeField, Tooltip("属性table")]
        private UITable m_tab_prop;

        private UiNewMouthCardUpradeLogic m_uiLogic;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiNewMouthCardUpradeLogic;
            base.Init();
        }
        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// isShow controls the gain label. When false, the gain is hidden regardless of its value.
        /// </summary>
        public void SetData(int propId, int value, bool isShow = false)
        {
            if (m_lab_title != null)
            {
                PropertyData property = null;
                // If the property ID has no record, the title keeps whatever text it already had.
                if (AData<PropertyData>.Dict.TryGetValue(propId, out property))
                {
                    m_lab_title.text = property.clt_show;
                }
            }
            if (m_lab_value != null)
            {
                m_lab_value.text = value.ToString();
            }
            if (isShow == true)
            {
                // Gain is fetched from the logic by property ID and wrapped in NGUI colour markup.
                // A gain of 12 shows as "(+12)", and a gain of 0 hides the label.
                int addValue = m_uiLogic.GetUpdateAddValueByID(propId);
                if (m_lab_addValue != null)
                {
                    m_lab_addValue.text = "[4ace69](+" + addValue + ")[-]";
                }
                CommonDesigner.SetObjectVisable(m_lab_addValue, addValue != 0);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_lab_addValue, false);
            }
            if (m_tab_prop != null)
            {
                m_tab_prop.Reposition();
            }
        }
    }
}
