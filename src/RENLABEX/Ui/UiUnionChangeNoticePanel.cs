/*
 * Edits the union notice. Init takes UiUnionNoticeInputLogic from UiLogic, sets the input's hint
 * text and a character limit from notice_limit, pre-fills the current notice and wires the confirm
 * and cancel buttons. If UiLogic is not that logic type, Init stops before any setup, so neither
 * button responds. Confirm refuses an empty input with a notice; otherwise it passes the text to
 * OnUnionNoticeSureBtn.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiUnionChangeNoticePanel : NGUIDesignerBase
    {
        public UIInput m_uiUnionNoticeInput;
        public UIButton m_uiUnionCanelBtn;
        public UIButton m_uiUnionSureBtn;

        private UiUnionNoticeInputLogic m_uiUnionNoticeLogic;

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                this.m_uiUnionNoticeLogic = UiLogic as UiUnionNoticeInputLogic;
            }
            if (m_uiUnionNoticeLogic == null)
            {
                return;
            }
            if (this.m_uiUnionNoticeInput != null)
            {
                this.m_uiUnionNoticeInput.defaultText = CTools.GetTextByStrID(90092174);
                this.m_uiUnionNoticeInput.characterLimit = RENLABEX.Data.UnionConfigData.GetData().notice_limit;
                if (m_uiUnionNoticeLogic.MoudlePlay.LogicUnion.playerUnionInfo != null)
                {
                    // When the stored notice matches the localized string for this ID, the box
                    // starts empty instead of showing that string as editable text.
                    if (m_uiUnionNoticeLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionNotice == CTools.GetTextByStrID(90091223))
                    {
                        this.m_uiUnionNoticeInput.value = string.Empty;

                    }
                    else
                    {
                        this.m_uiUnionNoticeInput.value = m_uiUnionNoticeLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionNotice;
                    }
                }
            }
            if (m_uiUnionSureBtn != null)
            {
                ToolsForUI.AddClickEvent(m_uiUnionSureBtn.gameObject, OnClickSureBtn);
            }
            if (m_uiUnionCanelBtn != null)
            {
                ToolsForUI.AddClickEvent(m_uiUnionCanelBtn.gameObject, OnClickCanelBtn);
            }
        }

        private void OnClickSureBtn(GameObject go)
        {
            if (m_uiUnionNoticeLogic != null)
            {
                // Length counts characters, so only a fully empty value is rejected; text made
                // only of spaces is still passed on.
                if (this.m_uiUnionNoticeInput.value.Length == 0)
                {
                    m_uiUnionNoticeLogic.MoudlePlay.ShowNotice(90090583, 0);
                }
                else
                {
                    this.m_uiUnionNoticeLogic.OnUnionNoticeSureBtn(this.m_uiUnionNoticeInput.value);
                }
            }
        }

        private void OnClickCanelBtn(GameObject go)
        {
            if (m_uiUnionNoticeLogic != null)
            {
                this.m_uiUnionNoticeLogic.Close();
            }
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
