/*
 * Shows the union war leader tip window, whose only control is a close button that closes the
 * window through its UiUnionWarLeaderTipLogic.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟战会长提示
    /// </summary>
    public class UiUnionWarLeaderTipDesigner : NGUIDesignerBase
    {
        #region

        /// <summary>
        /// close
        /// </summary>
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_aClose = null;
        #endregion

        #region 数据变量

        private UiUnionWarLeaderTipLogic m_iUiLogic = null;

        #endregion

        public override void Init()
        {
            // The as cast gives null if UiLogic is another type.
            m_iUiLogic = UiLogic as UiUnionWarLeaderTipLogic;
            ToolsForUI.AddClickEvent(m_aClose, OnClickClose);
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        private void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
    }
}
