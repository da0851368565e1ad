using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 导航的游戏对象描述
    /// </summary>
    public class UiMapComponetNavTarget : UiMapComponetPanel
    {
    }
}
