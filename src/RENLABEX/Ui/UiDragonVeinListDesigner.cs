using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 龙脉战 战场主界面  
    /// </summary>
	[BomberUiPanelEditor]
    public class UiDragonVeinListDesigner : NGUIDesignerBase
    {

    }
}
