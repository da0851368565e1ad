/*
 * Declares a panel type with no members beyond those of NGUIPanelBase.
 */
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Game;

public class UiTombOrderBuyLevelPanel : NGUIPanelBase
{

}
