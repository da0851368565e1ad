/*
 * Name-entry dialog. Each show empties the input, limits it to six characters and sets placeholder
 * text. The close and cancel buttons both close the window, and confirm passes non-empty text to
 * SetName.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetSetNameDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("修改名字的Input")]
        private UIInput m_uiPetName;
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose;
        [SerializeField]
        [Tooltip("取消按钮")]
        private GameObject m_uiBtnCanel;
        [SerializeField]
        [Tooltip("确认")]
        private GameObject m_uiBtnConfirm;
        private UiPetSetNameLogic m_iUiLogic;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiPetSetNameLogic;
            base.Init();
        }
        public override void ShowFinished()
        {
            if (m_uiPetName != null)
            {
                // Input is capped at six characters, and the field is emptied on every show, so an
                // earlier entry is not carried over.
                m_uiPetName.characterLimit = 6;
                m_uiPetName.value = string.Empty;
                m_uiPetName.defaultText = CTools.GetTextByStrID(90098040);
            }
            InitBtn();
            base.ShowFinished();
        }
        /// <summary>
        /// onClick is assigned rather than added, so re-running this on each show keeps one handler
        /// per button.
        /// </summary>
        private void InitBtn()
        {
            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }
            if (m_uiBtnCanel != null)
            {
                UIEventListener.Get(m_uiBtnCanel).onClick = OnClickClose;
            }
            if (m_uiBtnConfirm != null)
            {
                UIEventListener.Get(m_uiBtnConfirm).onClick = OnClickConfirm;
            }
        }
        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }
        /// <summary>
        /// Empty input is ignored silently. This handler does not close the window itself after
        /// calling SetName.
        /// </summary>
        private void OnClickConfirm(GameObject go)
        {
            if (m_uiPetName != null)
            {
                if(string.IsNullOrEmpty(m_uiPetName.value))
                {
                    return;
                }
                if (m_iUiLogic != null)
                {
                    m_iUiLogic.SetName(m_uiPetName.value);
                }
            }
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
