/*
 * Declares an empty panel class that only inherits NGUIPanelBase behaviour.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiEquipRefiningPreviewPanel : NGUIPanelBase
    {

    }
}
