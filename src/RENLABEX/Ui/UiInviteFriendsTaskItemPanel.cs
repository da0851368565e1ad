/*---
 * 邀请好友单个item设置
*/

using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 邀请好友单个item设置
    /// </summary>
    public class UiInviteFriendsTaskItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("title Label")]
        UILabel m_uiTitleLabel;
        [Tooltip("领取按钮")]
        [SerializeField]
        GameObject m_uiReceiveBtn;

        [Tooltip("已领取")]
        [SerializeField]
        GameObject m_uiHaveReceiveObj;

        [Tooltip("未达成领取条件")]
        [SerializeField]
        GameObject m_aCannotReceiveLabel;
        [Tooltip("奖励")]
        [SerializeField]
        private UiCommonSmallItemPanel[] m_uiAwardItem;

        /// <summary>
        /// Kept from Init for the receive click and for the reward slots' click events.
        /// </summary>
        private UiWelfareLogic m_iLogic;

        CInvitationTaskInfo taskInfo;

        public void Init(UiWelfareLogic _logic, CInvitationTaskInfo taskInfo)
        {
            m_iLogic = _logic;
            this.taskInfo = taskInfo;
            if (m_uiTitleLabel != null)
            {
                // The task's desc is a text id, formatted with the current progress.
                m_uiTitleLabel.text = CTools.GetTextByStrID(taskInfo.InviteTaskData.desc, taskInfo.progress);
            }
            if (m_uiReceiveBtn != null)
            {
                UIEventListener.Get(m_uiReceiveBtn).onClick = OnReceiveBtnClick;
            }
            // The button state comes from taskInfo.state and the reward slots from the task's
            // InviteTaskData.
            ChangeBtnState();
            SetupRewardList();
            Init();
        }


        /// <summary>
        /// Returns without changes when the task has no data or no slots. Slots map onto rewards by
        /// index: with four slots and two rewards, slots 0 and 1 show each reward's key as the id
        /// and its value as the count, and slots 2 and 3 are hidden.
        /// </summary>
        private void SetupRewardList()
        {
            InviteData data = taskInfo.InviteTaskData;
            if (data == null)
            {
                return;
            }
            if (m_uiAwardItem == null)
            {
                return;
            }

            int length = data.reward.Length;

            //部分条目可能隐藏，根据 data 的数值进行操作
            for (int i = 0; i < m_uiAwardItem.Length; ++i)
            {
                if (i < length)
                {
                    m_uiAwardItem[i].UiLogic = UiLogic;
                    m_uiAwardItem[i].Init();
                    m_uiAwardItem[i].SetData(data.reward[i].Key, data.reward[i].Value);
                    m_uiAwardItem[i].AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                    m_uiAwardItem[i].gameObject.SetActive(true);
                }
                else
                {
                    m_uiAwardItem[i].gameObject.SetActive(false);
                }
            }
        }


        /// <summary>
        /// All three objects are hidden first, then one is shown: not-yet for NOT_COMPLETE, the
        /// receive button for COMPLETE and the claimed marker for RECEIVE. Any other state leaves
        /// all three hidden.
        /// </summary>
        void ChangeBtnState()
        {
            CommonDesigner.SetObjectVisable(m_uiHaveReceiveObj, false);
            CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, false);
            CommonDesigner.SetObjectVisable(m_uiReceiveBtn, false);
            switch (taskInfo.state)
            {
                case CInvitationTaskInfo.E_BtnState.NOT_COMPLETE:
                    CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, true);
                    break;
                case CInvitationTaskInfo.E_BtnState.COMPLETE:
                    CommonDesigner.SetObjectVisable(m_uiReceiveBtn, true);
                    break;
                case CInvitationTaskInfo.E_BtnState.RECEIVE:
                    CommonDesigner.SetObjectVisable(m_uiHaveReceiveObj, true);
                    break;
            }
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="go"></param>
        void OnReceiveBtnClick(GameObject go)
        {
            // Sends only the task id; this handler does not change the buttons, which are redrawn
            // only by Init.
            if (m_iLogic != null)
            {
                m_iLogic.GetInviteTaskReward(taskInfo.taskId);
            }
        }
    }
}
