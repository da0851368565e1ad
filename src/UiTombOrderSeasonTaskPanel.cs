/*
 * Declares an NGUIPanelBase subclass that adds no members of its own.
 */
using RENLABEX.Ui;
using UnityEngine;

public class UiTombOrderSeasonTaskPanel : NGUIPanelBase
{
}
