/*
 * Empty designer that adds no behaviour to NGUIDesignerBase.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiDragonVeinSelectAimDesigner : NGUIDesignerBase
    {
    }
}
