/*
 * Settings window that shows one page at a time out of chat, auto-fight, video, socializing and
 * system boards, chosen by toggles, with confirm and restore buttons. Init takes the
 * UiSettingLogic, hooks the buttons and hides all five boards. ShowFinished hooks each toggle and
 * opens the page for the logic's CurrType. ChooseType is the only path that switches pages: it
 * stores the type in the logic, releases the old board on a change, shows and initialises the new
 * one, then syncs the toggles to CurrType. Restore asks through a message box before resetting the
 * config and reopening the current page.
 */
using System;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSettingDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Toggle列表
        /// </summary>
        [SerializeField]
        [Tooltip("标签列表")]
        private SettingChooseItem[] m_arrToggleList;

        [SerializeField]
        [Tooltip("恢复")]
        private GameObject m_aRecoverBtn;

        [SerializeField]
        [Tooltip("确定设置")]
        private GameObject m_aConfirmBtn;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_aCloseBtn;
        
        // 各种面板
        [SerializeField]
        [Tooltip("聊天设置")]
        private UiChatSettingBoard m_aChatSetting;
        [SerializeField]
        [Tooltip("挂机设置")]
        private UiAutoFightSettingBoard m_aFightSetting;
        [SerializeField]
        [Tooltip("影音设置")]
        private UiVideoSettingBoard m_aVideoSetting;
        [SerializeField]
        [Tooltip("交互设置")]
        private UiSocializingSettingBoard m_aSocializingSetting;

        [SerializeField]
        [Tooltip("系统设置")]
        private UiSystemSettingBoard m_aSystemSettingBoard;

        /// <summary>
        /// The board on screen, or null; it is hidden, released and dropped on a type change and in
        /// Release.
        /// </summary>
        private UiSettingBoardBase m_aCurrBoard;

        private UiSettingLogic m_iLogic;

        /// <summary>
        /// Created on the first restore click and reused afterwards.
        /// </summary>
        private UiMessageBoxLogic m_aMessageBoxLogic;

        public override void Init()
        {
            base.Init();

            // If UiLogic is not a UiSettingLogic this is null, and ShowFinished opens no page.
            m_iLogic = UiLogic as UiSettingLogic;

            m_aRecoverBtn.AddClickEvent(OnClickRecover);
            m_aConfirmBtn.AddClickEvent(OnClickConfirm);
            m_aCloseBtn.AddClickEvent(OnClickClose);

            // Every page starts hidden; only ChooseType shows one.
            m_aChatSetting.SetActive(false);
            m_aFightSetting.SetActive(false);
            m_aVideoSetting.SetActive(false);
            m_aSocializingSetting.SetActive(false);
            m_aSystemSettingBoard.SetActive(false);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_arrToggleList != null)
            {
                for (int i = 0; i < m_arrToggleList.Length; i++)
                {
                    if (m_arrToggleList[i] != null && m_arrToggleList[i].m_uiToggleChoose != null)
                    {
                        // Each toggle's own GameObject gets the handler, which lets OnClickToggle
                        // match the clicked object back to its item.
                        m_arrToggleList[i].m_uiToggleChoose.gameObject.AddClickEvent(OnClickToggle);
                    }
                }
            }

            if (m_iLogic != null)
            {
                ChooseType(m_iLogic.CurrType);
            }
        }
        
        public override void Release()
        {
            // Same teardown as a type change: hide, release, drop.
            if (m_aCurrBoard != null)
            {
                m_aCurrBoard.SetActive(false);
                m_aCurrBoard.Release();
                m_aCurrBoard = null;
            }
            base.Release();
        }

        #region 选择两个标签的类型

        /// <summary>
        /// 点击Toggle
        /// </summary>
        /// <param name="go"></param>
        private void OnClickToggle(GameObject go)
        {
            if (m_arrToggleList != null)
            {
                for (int i = 0; i < m_arrToggleList.Length; i++)
                {
                    // The first item whose toggle object is the clicked one decides; break stops
                    // there, so any later duplicate is ignored.
                    if (m_arrToggleList[i] != null && m_arrToggleList[i].m_uiToggleChoose != null && m_arrToggleList[i].m_uiToggleChoose.gameObject == go)
                    {
                        ChooseType(m_arrToggleList[i].m_eSettingType);

                        break;
                    }
                }
            }
        }

        private void ChooseType(UiSettingLogic.E_SettingType eType)
        {
            // None is refused: CurrType and the board stay as they are, the toggles are reset to
            // the stored type and a notice is shown.
            if (eType == UiSettingLogic.E_SettingType.None)
            {
                FreshCurrChooseToggle();
                if (null != m_iLogic && null != m_iLogic.Master && null != m_iLogic.Master.MoudlePlay)
                {
                    m_iLogic.Master.MoudlePlay.ShowNotice(90091002);
                }

                return;
            }

            // On the first open eType already equals CurrType, so nothing is released and the null
            // board leads to the switch below.
            if (eType != m_iLogic.CurrType)
            {
                m_iLogic.CurrType = eType;

                if (m_aCurrBoard != null)
                {
                    m_aCurrBoard.SetActive(false);
                    m_aCurrBoard.Release();
                    m_aCurrBoard = null;
                }
            }

            // A board is picked only when none is held. From Video, a click on Chat stores Chat,
            // hides and releases the video board, then picks, shows and initialises the chat
            // board.
            if (m_aCurrBoard == null)
            {
                switch (eType)
                {
                    case UiSettingLogic.E_SettingType.None:
                        break;
                    case UiSettingLogic.E_SettingType.ChatSetting:
                        m_aCurrBoard = m_aChatSetting;
                        break;
                    case UiSettingLogic.E_SettingType.FightSetting:
                        m_aCurrBoard = m_aFightSetting;
                        break;
                    case UiSettingLogic.E_SettingType.VideoSetting:
                        m_aCurrBoard = m_aVideoSetting;
                        break;
                    case UiSettingLogic.E_SettingType.SocializingSetting:
                        m_aCurrBoard = m_aSocializingSetting;
                        break;
                    case UiSettingLogic.E_SettingType.SystemSetting:
                        m_aCurrBoard = m_aSystemSettingBoard;
                        break;
                    default:
                        // An enum value without a case throws rather than leaving the window with
                        // no page.
                        throw new ArgumentOutOfRangeException("eType", eType, null);
                }
            }

            if (m_aCurrBoard != null)
            {
                m_aCurrBoard.SetActive(true);
                // Init runs each time the board is shown, after it becomes active, so re-choosing
                // the same type initialises it again.
                m_aCurrBoard.Init(m_iLogic);
            }
            FreshCurrChooseToggle();
        }

        /// <summary>
        /// 刷新当前选择Toggle状态
        /// </summary>
        private void FreshCurrChooseToggle()
        {
            if (m_arrToggleList != null)
            {
                for (int i = m_arrToggleList.Length - 1; i >= 0; i--)
                {
                    if (m_arrToggleList[i] != null && m_arrToggleList[i].m_uiToggleChoose)
                    {
                        // optionCanBeNone is raised only around Set, so Set(false) can turn off a
                        // toggle in a group; it is then lowered so user clicks still keep one on.
                        m_arrToggleList[i].m_uiToggleChoose.optionCanBeNone = true;
                        // A toggle is on exactly when its type equals CurrType.
                        m_arrToggleList[i].m_uiToggleChoose.Set(m_arrToggleList[i].m_eSettingType == m_iLogic.CurrType);
                        m_arrToggleList[i].m_uiToggleChoose.optionCanBeNone = false;
                    }
                }
            }
        }
        #endregion

        #region 确认实施、关闭按钮

        private void OnClickConfirm(GameObject go)
        {
            // Saves through the logic, then shows a confirmation notice.
            m_iLogic.SaveAll();
            m_iLogic.Master.MoudlePlay.ShowNotice(90094093);
        }

        private void OnClickRecover(GameObject go)
        {
            if (null == m_aMessageBoxLogic)
            {
                m_aMessageBoxLogic = new UiMessageBoxLogic();
            }
            // The texts come from string ids; of the two callbacks, OnClickCloseMessageBox only
            // closes the box and ResetConfig resets.
            string aBtnText = CTools.GetTextByStrID(90094088);
            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90094087), aBtnText, CTools.GetTextByStrID(90094090),
                CTools.GetTextByStrID(90094089), OnClickCloseMessageBox, ResetConfig);
            
        }

        private void ResetConfig()
        {
            // CurrType still matches, so ChooseType keeps the current board and runs its Init
            // again after the reset.
            m_iLogic.ResetConfig();
            if (m_iLogic != null)
            {
                ChooseType(m_iLogic.CurrType);
            }
            // The box closes after the page has been reopened.
            OnClickCloseMessageBox();
        }
        private void OnClickClose(GameObject go = null)
        {
            
        }

        private void OnClickCloseMessageBox()
        {
            // The box exists only after the first restore click.
            if (null != m_aMessageBoxLogic)
            {
                m_aMessageBoxLogic.Close();
            }
        }

        #endregion
        [Serializable]
        public class SettingChooseItem
        {
            /// <summary>
            /// Type this toggle selects; None makes ChooseType refuse the click.
            /// </summary>
            public UiSettingLogic.E_SettingType m_eSettingType;
            public UIToggle m_uiToggleChoose;
        }
    }
}
