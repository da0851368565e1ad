/*
 * Panel exposing one vertical UITable assigned in the editor, with no behaviour.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
public class UiActivityWeekPanel : NGUIPanelBase
{
    [SerializeField]
    [Tooltip("竖排Table")]
    public UITable m_uiTable;
}
}
