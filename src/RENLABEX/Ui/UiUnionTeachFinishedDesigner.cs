/*
 * Holds the Inspector references for the teaching-finished panel: the success text effect object
 * and the union teaching success label. No method here uses them.
 */
using LiteExtra;
using RENLABEX.UI;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiUnionTeachFinishedDesigner : NGUIDesignerBase
	{
		#region 控件变量

        /// <summary>
        /// 传授成功文字特效
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("传授成功文字特效")]
		private GameObject m_objFinishedEffect;

        /// <summary>
        /// 公会传授成功文字内容
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("公会传授成功文字内容")]
		private UILabel m_uiContentStr;
		#endregion
    }
}
