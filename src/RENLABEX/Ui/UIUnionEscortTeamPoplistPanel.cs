/*
 * Lets the player edit and publish a team recruitment message that is capped at a character limit
 * read from config. Init wires the cancel and publish clicks and the input's change handler. It
 * then fills the popup list from the team logic's recruitment history and selects entry 0, which
 * copies that entry into the input box. Typing and choosing a history entry both clip the text to
 * the limit and update the remaining-character label. Publishing records the text in history and
 * sends it only for the player's own team; every exit path closes the panel through the logic's
 * RemovePanel.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UIUnionEscortTeamPoplistPanel : NGUIPanelBase
    {
        [SerializeField]
        [HeaderAttribute("列表挂点")]
        RENLABEXPopupList m_uiPoplisttable;
        [SerializeField]
        [HeaderAttribute("历史按钮")]
        private GameObject m_uiHistoryButton;
        [SerializeField]
        [HeaderAttribute("输入框")]
        private UIInput m_uiInputBox;
        [SerializeField]
        [HeaderAttribute("取消按钮")]
        private GameObject m_uiCancelButton;
        [SerializeField]
        [HeaderAttribute("发布按钮")]
        private GameObject m_uiPublishButton;
        [SerializeField]
        [HeaderAttribute("字数")]
        private UILabel m_uiTxtCount;

        UiUnionEscortTeamLogic m_UiLogic;

        private int m_nTexCount;


        public override void Init()
        {
            // A configured limit of 0 falls back to 10 characters, so the clipping below does not
            // cut every message to an empty string.
            if(GameConfigData.Get().characternum_limit == 0)
            {
                m_nTexCount = 10;
            }
            else
            {
                m_nTexCount = GameConfigData.Get().characternum_limit;
            }
           
            // This is a hard cast, so the panel works only when its logic is a
            // UiUnionEscortTeamLogic; any other type throws here.
            m_UiLogic = (UiUnionEscortTeamLogic)UiLogic;
            if (m_uiCancelButton != null)
            {
                UIEventListener.Get(m_uiCancelButton).onClick = CancelButton;
            }

            if (m_uiPublishButton != null)
            {
                UIEventListener.Get(m_uiPublishButton).onClick = PublishButton;
            }

            if(m_uiInputBox != null)
            {
                // Removing before adding leaves exactly one NemberInput subscription, even if Init
                // runs again on the same input.
                EventDelegate.Remove(m_uiInputBox.onChange, NemberInput);
                EventDelegate.Add(m_uiInputBox.onChange,NemberInput);
            }

            if(m_uiPoplisttable != null)
            {
                // Clearing first means each Init rebuilds the list from the history in order,
                // without duplicating earlier entries.
                m_uiPoplisttable.Clear();
                for (int i = 0; i < m_UiLogic.MoudlePlay.TeamLogic.m_arrRecruitmentHistoryInformation.Count; i++)
                {
                    m_uiPoplisttable.AddItem(m_UiLogic.MoudlePlay.TeamLogic.m_arrRecruitmentHistoryInformation[i], null);
                }
                m_uiPoplisttable.EventCallBackIndex = CallBackIndex;
            }
            // Preloads the input with the first history line before base Init runs.
            CallBackIndex(0);
            base.Init();
        }


        /// <summary>
        /// Runs on each input change: it keeps the first m_nTexCount characters and shows how many
        /// remain. With a limit of 10, a 12-character entry is cut to 10 and the label shows 0.
        /// </summary>
        private void NemberInput()
        {
            if (m_uiInputBox.value.Length > m_nTexCount)
            {
                m_uiInputBox.value = m_uiInputBox.value.Substring(0, m_nTexCount);
            }
            if (m_uiTxtCount != null)
            {
                m_uiTxtCount.text = (m_nTexCount - m_uiInputBox.value.Length).ToString();
            }
        }

        protected override void ClickMyBack(GameObject go)
        {
             CancelButton(go);
        }

        /// <summary>
        /// Copies the chosen history line into the input, then applies the same clipping and
        /// remaining-count update as NemberInput.
        /// </summary>
        private void CallBackIndex(int Index)
        {
            if (m_uiInputBox != null)
            {
                m_uiInputBox.value = m_UiLogic.MoudlePlay.TeamLogic.m_arrRecruitmentHistoryInformation[Index];
            }

            if (m_uiInputBox.value.Length > m_nTexCount)
            {
                m_uiInputBox.value = m_uiInputBox.value.Substring(0, m_nTexCount);
            }

            if (m_uiTxtCount != null)
            {
                m_uiTxtCount.text = (m_nTexCount - m_uiInputBox.value.Length).ToString();
            }
        }

        /// <summary>
        /// The history is updated before the invite is sent. When the team is not the player's own,
        /// nothing is recorded or sent, and the panel still closes.
        /// </summary>
        private void PublishButton(GameObject go)
        {
            if (m_UiLogic != null && m_UiLogic.IsSelfTeam)
            {
                m_UiLogic.MoudlePlay.TeamLogic.AddRecruitmentHistoryInformation(m_uiInputBox.value);
                m_UiLogic.MoudlePlay.TeamLogic.PublishInviteMessage(m_uiInputBox.value);
            }
            CancelButton(go);
        }

        /// <summary>
        /// With no logic there is nothing to ask, so the panel stays open; otherwise the logic
        /// removes this panel's game object.
        /// </summary>
        private void CancelButton(GameObject go)
        {
            if (m_UiLogic == null)
            {
                return;
            }
            
            m_UiLogic.RemovePanel(base.gameObject);
        }

        public override void Release()
        {
            base.Release();

        }
    }
}
