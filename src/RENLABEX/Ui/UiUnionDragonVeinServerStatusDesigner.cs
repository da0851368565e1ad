/*
 * Small window that shows a server status text from its logic in one label and closes through the
 * logic when the close button is clicked.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinServerStatusDesigner : NGUIDesignerBase
    {
        #region Attributes

        [SerializeField, HeaderAttribute("服务器开启状态Label")]
        public UILabel m_uiLabel;

        [SerializeField, HeaderAttribute("关闭按钮")]
        public GameObject m_uiCloseBtn;
        
        
        private UiUnionDragonVeinServerStatusLogic m_iUiLogic;
        #endregion

        #region Implementation of ScriptForUiBase

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionDragonVeinServerStatusLogic;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The text is read once, after the base ShowFinished, so it reflects the logic's value
            // at the moment the window finishes showing.
            SetUi();
        }

        public override void Release()
        {

            base.Release();
        }
        #endregion

        #region Private Methods

        private void SetUi()
        {
            // The label is not updated again until the next ShowFinished.
            SetLabelText(m_uiLabel, m_iUiLogic.GetServerStatusTxt());
        }

        private void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }       

        #endregion
    }
}
