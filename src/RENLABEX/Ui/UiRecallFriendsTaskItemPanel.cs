/*
 * Binds one invitation-task row: title text formatted with the task's progress, reward slots
 * filled from the task's reward pairs, and one of three state widgets. Its Init takes the recall
 * logic and task record as arguments, and the receive button sends a reward request for the stored
 * task ID.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;
using GARDETOR.UI;


namespace RENLABEX.Ui
{
    public class UiRecallFriendsTaskItemPanel : NGUIPanelBase
    {

        [SerializeField][Header("title Label")]
        private UILabel m_uiTitleLabel;

        [SerializeField][Header("领取按钮")]
        private GameObject m_uiReceiveBtn;

        [SerializeField][Header("已领取")]
        private GameObject m_uiHaveReceiveObj;

        [SerializeField][Header("未达成领取条件")]
        private GameObject m_aCannotReceiveLabel;

        [SerializeField][Header("奖励")]
        private UiCommonSmallItemPanel[] m_uiAwardItem;

        /// <summary>
        /// Both are stored by Init; the reward slots and the receive click depend on them.
        /// </summary>
        private UiRecallFriendLogic m_iLogic;
        private CLogicOperateActivity.CRecallTaskInfo taskInfo;


        public void Init(UiRecallFriendLogic _logic, CLogicOperateActivity.CRecallTaskInfo taskInfo)
        {
            m_iLogic = _logic;
            this.taskInfo = taskInfo;
            if (m_uiTitleLabel != null)
            {
                // desc serves as the text ID, and progress is passed as its format argument.
                m_uiTitleLabel.text = CTools.GetTextByStrID(taskInfo.InviteTaskData.desc,taskInfo.progress);
            }
            ToolsForUI.AddClickEvent(m_uiReceiveBtn, new UIEventListener.VoidDelegate(OnReceiveBtnClick));
            ChangeBtnState();
            SetupRewardList();
            base.Init();
        }

        void SetupRewardList()
        {
            ReturnInviteData mission = taskInfo.InviteTaskData;
            if (mission == null)
            {
                return;
            }

            if (m_uiAwardItem == null)
            {
                return;
            }

            // Each reward pair is an item ID and a count. Slots beyond num are hidden, so 3 slots
            // with 1 reward show only slot 0.
            int num = mission.reward.Length;
            for (int i = 0; i < m_uiAwardItem.Length; i++)
            {
                if (i < num)
                {
                    m_uiAwardItem[i].UiLogic = UiLogic;
                    m_uiAwardItem[i].Init();
                    m_uiAwardItem[i].SetData(mission.reward[i].Key, mission.reward[i].Value);
                    m_uiAwardItem[i].AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                    m_uiAwardItem[i].gameObject.SetActive(true);
                }
                else
                {
                    m_uiAwardItem[i].gameObject.SetActive(false);
                }
            }
        }

        void ChangeBtnState()
        {
            // All three are hidden first, so a state outside the three cases leaves the row with
            // none of them shown.
            CommonDesigner.SetObjectVisable(m_uiHaveReceiveObj, false);
            CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, false);
            CommonDesigner.SetObjectVisable(m_uiReceiveBtn, false);

            switch (taskInfo.state)
            {
                case CLogicOperateActivity.CRecallTaskInfo.E_BtnState.E_NO_START:
                    CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, true);         //暂未开启
                    break;
                case CLogicOperateActivity.CRecallTaskInfo.E_BtnState.E_READY:
                    CommonDesigner.SetObjectVisable(m_uiReceiveBtn, true);                //可以领取
                    break;
                case CLogicOperateActivity.CRecallTaskInfo.E_BtnState.E_COMPLETE:
                    CommonDesigner.SetObjectVisable(m_uiHaveReceiveObj, true);            //已经领取
                    break;
            }
        }

        void OnReceiveBtnClick(GameObject go)
        {
            // If Init has not supplied a logic, the click does nothing.
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.LogicOperateActivity.RequestRecallTaskReward(taskInfo.taskId);
            }
        }
    }
}
