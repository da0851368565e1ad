using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Type;
using LiteExtra.UI;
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
