/*
 * Writes one integer into a label as plain text, and does nothing when no label is assigned.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Shows one integer value as text.
    /// </summary>
    public class UiLevelPanel : NGUIPanelBase
    {
        public UILabel m_uiLabelValue;

        /// <summary>
        /// Each call replaces the label's text, so only the latest value shows.
        /// </summary>
        public void Setup(int nValue)
        {
            if (m_uiLabelValue != null)
            {
                m_uiLabelValue.text = nValue.ToString();
            }
        }
    }
}
