using UnityEngine;
using Net_Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Holds no members; all behaviour comes from the base class.
    /// </summary>
    public class UiDragonVeinSelectAimDesigner : NGUIDesignerBase
    {
    }
}
