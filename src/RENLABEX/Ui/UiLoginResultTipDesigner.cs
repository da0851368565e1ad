/*
 * Shows a login result tip with a fixed text looked up by string id in Init. Its confirm button
 * calls ClickOk on the logic. mLogic is set only when UiLogic is present, and the click handler
 * uses it without a check.
 */
using RENLABEX.Ui;
using RENLABEX;

namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiLoginResultTipDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("确认")]
        private UIButton m_uiButtonSure;

        [SerializeField, Tooltip("内容")]
        private UILabel m_uiTableNotice;
        
        private UiLoginResultTipLogic mLogic;

        public override void Init()
        {
            if (UiLogic != null)
            {
                mLogic = (UiLoginResultTipLogic)(this.UiLogic);
            }

            if (m_uiButtonSure != null)
            {
                UIEventListener.Get(m_uiButtonSure.gameObject).onClick = OnClickClose;
            }
            SetLabelText(m_uiTableNotice, CTools.GetTextByStrID(90099662));
            
            base.Init();
        }

        void OnClickClose(GameObject go)
        {
            mLogic.ClickOk();
        }
    }
}
