/*
 * Shows a property icon whose coloured copy is filled over a grey copy by the ratio of current to
 * top value, with the name taken from a text id.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    // 背饰灵兽属性图标
    public class UiWingPolyspiritPropIconPanel : NGUIPanelBase
    {
        [SerializeField, Header("属性图标灰色")]
        private UISprite m_spriteGreyIcon;

        [SerializeField, Header("属性图标")]
        private UISprite m_spriteIcon;

        [SerializeField, Header("属性名称")]
        private UILabel m_uiLabelName;

        public void Setup(int nIconId, int nNameId, int nCurrentValue, int nTopValue)
        {
            SetIcon(m_spriteGreyIcon, nIconId);
            SetIcon(m_spriteIcon, nIconId);

            if (m_uiLabelName != null)
                m_uiLabelName.text = CTools.GetTextByStrID(nNameId);

            // E.g. 3 of 4 gives 0.75; a top value of 0 yields 0 instead of dividing by zero.
            float fPercent = nTopValue == 0 ? 0f : (float) nCurrentValue/nTopValue;
            if (m_spriteIcon != null)
                m_spriteIcon.fillAmount = fPercent;
        }
    }
}
