/*
 * An empty designer marked with BomberUiPanelEditor; all its behaviour comes from
 * NGUIDesignerBase.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiEquipStrongthenDesigner : NGUIDesignerBase
    {
    }
}
