/*
 * Marker map icon whose only change from the base component is setting depth 50 after base
 * initialisation.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 组件为标记(新手引导相关标记)
    /// </summary>
    public class UiMapComponetMarkPanel : UiMapComponetPanel
    {
        public override void OnInit()
        {
            base.OnInit();
            SetDepth(50);
        }
    }
}
