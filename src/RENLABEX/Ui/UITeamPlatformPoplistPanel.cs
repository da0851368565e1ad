/*
 * Dialog for editing and publishing a team recruitment message. Init reads the character limit,
 * wires the buttons and the input's change handler, fills the popup list from the team logic's
 * recruitment history and preloads the first entry into the input. Picking a history entry copies
 * it into the input, and each edit trims the text to the limit and updates the characters-left
 * label. Cancel, back and publish all end by removing this panel through the UI logic.
 */
using UnityEngine;
using LitJson;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UITeamPlatformPoplistPanel : NGUIPanelBase
    {
        [Header("列表挂点")]
        [SerializeField]
        private RENLABEXPopupList m_uiPoplisttable;

        [Header("历史按钮")]
        [SerializeField]
        private GameObject m_uiHistoryButton;

        [Header("输入框")]
        [SerializeField]
        private UIInput m_uiInputBox;

        [Header("取消按钮")]
        [SerializeField]
        private GameObject m_uiCancelButton;

        [Header("发布按钮")]
        [SerializeField]
        private GameObject m_uiPublishButton;

        [Header("字数")]
        [SerializeField]
        private UILabel m_uiTxtCount;

        private UiTeamListLogic m_UiLogic;
        /// <summary>
        /// Maximum input length; it falls back to 10 when the configured limit is 0.
        /// </summary>
        private int m_nTexCount;
        public override void Init()
        {
            if (GameConfigData.Get().characternum_limit == 0)
            {
                m_nTexCount = 10;
            }
            else
            {
                m_nTexCount = GameConfigData.Get().characternum_limit;
            }
            // This is a direct cast, so a UiLogic of another type throws here instead of giving
            // null.
            m_UiLogic = (UiTeamListLogic)UiLogic;
            if (m_uiCancelButton != null)
            {
                UIEventListener.Get(m_uiCancelButton).onClick = CancelButton;
            }
            if (m_uiPublishButton != null)
            {
                UIEventListener.Get(m_uiPublishButton).onClick = PublishButton;
            }
            if (m_uiInputBox != null)
            {
                // Removing before adding keeps a single NemberInput subscription even if Init runs
                // more than once.
                EventDelegate.Remove(m_uiInputBox.onChange, NemberInput);
                EventDelegate.Add(m_uiInputBox.onChange, NemberInput);
            }
            
            if (m_uiPoplisttable != null)
            {
                m_uiPoplisttable.Clear();
                for (int i = 0; i < m_UiLogic.iMoudlePlay.TeamLogic.m_arrRecruitmentHistoryInformation.Count; i++)
                {
                    m_uiPoplisttable.AddItem(m_UiLogic.iMoudlePlay.TeamLogic.m_arrRecruitmentHistoryInformation[i]);
                }
                m_uiPoplisttable.EventCallBackIndex = CallBackIndex;
            }
            // Preloads the first history entry so that the input and the remaining-count label
            // start out in step.
            CallBackIndex(0);
            base.Init();
        }
        private void NemberInput()
        {
            // Example: with a limit of 10, a 12-character entry is cut to its first 10 characters
            // and the counter then shows 0.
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
        /// The panel's back action behaves the same as the cancel button.
        /// </summary>
        protected override void ClickMyBack(GameObject go)
        {
            CancelButton(go);
        }

        private void CallBackIndex(int Index)
        {
            if (m_uiInputBox != null)
            {
                m_uiInputBox.value = m_UiLogic.iMoudlePlay.TeamLogic.m_arrRecruitmentHistoryInformation[Index];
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

        private void PublishButton(GameObject go)
        {
            if (m_UiLogic != null)
            {
                if (m_UiLogic.IsSelfTeam)
                {
                    if (m_UiLogic.IsCaptain())
                    {
                        // The text is added to the team logic's recruitment history before the
                        // invite message is sent.
                        m_UiLogic.iMoudlePlay.TeamLogic.AddRecruitmentHistoryInformation(m_uiInputBox.value);
                        m_UiLogic.PublishInviteMessage(m_uiInputBox.value);
                    }
                    else 
                    {
                        // On the player's own team, a member who is not captain gets
                        // FollowOrCancelLeader instead of a publish.
                        m_UiLogic.FollowOrCancelLeader();
                    }
                }
            }
            // The panel closes after publish in every case, including when nothing was sent.
            CancelButton(go);
        }
        private void CancelButton(GameObject go)
        {
            m_UiLogic.RemovePanel(this.gameObject);
        }
        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Releases the row panel component on the given object if it has one, then removes the
        /// object through the UI logic.
        /// </summary>
        private void PoplisttableRelease(GameObject aObj)
        {
            UITeamPlatformPoplistModelPanel m_uiBoutique = aObj.GetComponent<UITeamPlatformPoplistModelPanel>();
            if (m_uiBoutique != null)
            {
                m_uiBoutique.Release();
            }            
            m_UiLogic.RemovePanel(aObj);
        }
    }
}
