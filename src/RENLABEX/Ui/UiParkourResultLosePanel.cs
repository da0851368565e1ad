namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    /// <summary>
    /// 跑酷失败面板
    /// </summary>
    public class UiParkourResultLosePanel : UiInstanceResultLosePanelBase
    {
    }
}
