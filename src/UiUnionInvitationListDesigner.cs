/*
 * Declares an empty designer class that adds nothing to NGUIDesignerBase.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Data;

public class UiUnionInvitationListDesigner : NGUIDesignerBase
{
}
