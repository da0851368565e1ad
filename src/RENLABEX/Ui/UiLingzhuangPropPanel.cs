/*
 * Fills one property comparison row with the property's display name, its current and next-level
 * values and the difference between them; for example, current 120 and next 150 show a difference
 * of 30.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiLingzhuangPropPanel : NGUIPanelBase
    {
        [SerializeField, Header("属性名字")]
        private UILabel m_labelName;
        [SerializeField, Header("当前值")]
        private UILabel m_labelCur;
        [SerializeField, Header("下一级的值")]
        private UILabel m_labelNext;
        [SerializeField, Header("差值")]
        private UILabel m_labelDiff;

        void SetLabel(UILabel label, string txt)
        {
            if (label) label.text = txt;
        }

        public void Setup(int nPropId, int nCurValue, int nNextValue)
        {
            PropertyData oData;
            // An id missing from PropertyData leaves every label unchanged. SetLabel skips any
            // label that is not assigned.
            if (LiteExtra.AData<PropertyData>.Dict.TryGetValue(nPropId, out oData))
            {
                SetLabel(m_labelName, oData.clt_show);
                SetLabel(m_labelCur, nCurValue.ToString());
                SetLabel(m_labelNext, nNextValue.ToString());
                SetLabel(m_labelDiff, (nNextValue - nCurValue).ToString());
            }
        }
    }
}
