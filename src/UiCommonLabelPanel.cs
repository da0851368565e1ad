/*
 * Sets a serialized label's text directly, with no lookup, and does nothing when no label is
 * assigned.
 */
using UnityEngine;
using RENLABEX.Ui;

/// <summary>
/// 通用lab
/// </summary>
public class UiCommonLabelPanel : NGUIDesignerBase 
{
    [SerializeField]
    private UILabel m_uiLabel;

    public void SetLabel(string strLabel)
    {
        if (null != m_uiLabel)
        {
            m_uiLabel.text = strLabel;
        }
    }
}
