/*
 * Empty NGUIDesignerBase subclass for the union main window, adding no members.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionMainDesigner : NGUIDesignerBase
    {


    }
}
