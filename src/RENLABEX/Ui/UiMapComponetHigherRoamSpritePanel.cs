/*
 * Roaming-sprite map icon that differs from its base only by setting depth 50 after base
 * initialisation.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 像Boss这样需要显示在最上层的比较引人注目的图标
    /// </summary>
    public class UiMapComponetHigherRoamSpritePanel : UiMapComponetRoamSpritePanel
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            SetDepth(50);
        }
    }
}
