/*
 * Declares the Inspector-assigned sprite references for one union boss drop entry: the drop-type
 * icon and the dropped-item icon. No method here reads them.
 */
using LiteExtra;
using RENLABEX.UI;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiUnionBossDropItemPanel : NGUIDesignerBase
	{
		#region 控件变量

        /// <summary>
        /// 掉落类型Icon
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("掉落类型Icon")]
		private UISprite DropTypeIcon;

        /// <summary>
        /// 掉落物品Icon
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("掉落物品Icon")]
		private UISprite DropItemIcon;
		#endregion
	}
}
