/*
 * Declares an empty item panel class that adds nothing to NGUIPanelBase.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

public class UiUnionInvitationListItemPanel : RENLABEX.Ui.NGUIPanelBase
{
}
