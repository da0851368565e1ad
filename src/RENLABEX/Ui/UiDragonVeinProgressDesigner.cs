using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 龙脉战 战況 进度
    /// </summary>
	[BomberUiPanelEditor]
    public class UiDragonVeinProgressDesigner : NGUIDesignerBase
    {

    }
}
