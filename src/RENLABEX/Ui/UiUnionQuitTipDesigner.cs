/*
 * Confirmation dialog for quitting a union: Init wires the three buttons, fills the body text with
 * the configured level limit, then scrolls the text back to its start. Cancel and close both only
 * close the dialog, while confirm hands the choice to the logic's OnClickQuitSure.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using UnityEngine;

    public class UiUnionQuitTipDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("取消")]
        public UnityEngine.GameObject m_uiCancelBtn;
        [SerializeField, Header("内容文字")]
        public UILabel m_uiContentLabel;
        [SerializeField, Header("滚动条")]
        public UIScrollView m_uiContentScrollView;
        [SerializeField, Header("关闭")]
        public UnityEngine.GameObject m_uiCloseBtn;
        [SerializeField, Header("确定")]
        public UnityEngine.GameObject m_uiSureBtn;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(this.m_uiCancelBtn, new UIEventListener.VoidDelegate(this.OnClickCancelBtn));
            ToolsForUI.AddClickEvent(this.m_uiSureBtn, new UIEventListener.VoidDelegate(this.OnClickSureBtn));
            ToolsForUI.AddClickEvent(this.m_uiCloseBtn, new UIEventListener.VoidDelegate(this.OnClickCloseBtn));
            // The level limit from the union config is passed as the format argument of the text
            // looked up by id.
            base.SetLabelText(this.m_uiContentLabel, CTools.GetTextByStrID(0x55fc4a0, new object[] { UnionConfigData.GetData().Limit_level }));
            if (this.m_uiContentScrollView != null)
            {
                this.m_uiContentScrollView.ResetPosition();
            }
        }

        private void OnClickCancelBtn(GameObject go)
        {
            base.UiLogic.Close();
        }

        private void OnClickCloseBtn(GameObject go)
        {
            base.UiLogic.Close();
        }

        private void OnClickSureBtn(GameObject go)
        {
            (base.UiLogic as UiUnionQuitTipLogic).OnClickQuitSure();
        }
    }
}
