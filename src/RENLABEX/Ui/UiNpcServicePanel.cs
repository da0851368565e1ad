using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using UnityEngine.UI;

namespace RENLABEX.Ui
{
    /// <summary>
    /// npc服务界面
    /// </summary>
    public class UiNpcServicePanel
    {
    }
}
