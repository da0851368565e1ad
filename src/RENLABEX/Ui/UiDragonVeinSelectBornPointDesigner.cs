using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 选择出生点
    /// </summary>
    public class UiDragonVeinSelectBornPointDesigner : NGUIDesignerBase
    {        
    }
}
