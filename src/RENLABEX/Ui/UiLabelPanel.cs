/*
 * Sets one label from a string passed through CTools.GetTextByTxtData, or from a numeric id that
 * CTools.GetTextByStrID turns into such a string first; without a label, both do nothing.
 */
using UnityEngine;

using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiLabelPanel : NGUIPanelBase
    {
        public UILabel m_uiLabel;

        public override void Release()
        {
            Setup(string.Empty);
            base.Release();
        }

        public void Setup(string strText)
        {
            if (m_uiLabel != null)
            {
                m_uiLabel.text = CTools.GetTextByTxtData(strText);
            }
        }

        public void Setup(int nStrId)
        {
            Setup(CTools.GetTextByStrID(nStrId));
        }
    }
}
