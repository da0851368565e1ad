using UnityEngine;
using UnityEngine.UI;
using LiteExtra;
using RENLABEX.Data;




namespace RENLABEX.Ui
{ 
    /// <summary>
    /// 龙脉战 战况通知条
    /// </summary>
	[BomberUiPanelEditor]
    public class UiDragonVeinInfoPanel : NGUIPanelBase
    {

    }
}
