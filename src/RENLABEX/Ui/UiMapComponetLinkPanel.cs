using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 描述传送点
    /// </summary>
    public class UiMapComponetLinkPanel : UiMapComponetPanel
    {
    }
}
