/*
 * Holds a blue and a black button, each with its label.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiTeamInfoButtonPanel : NGUIPanelBase
{
    public UIButton m_BlueButton;
    public UILabel m_BlueLabel;

    public UIButton m_BlackButton;
    public UILabel m_BlackLabel;

}
