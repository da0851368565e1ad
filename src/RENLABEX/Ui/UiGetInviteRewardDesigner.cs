/*
 * Shows the invite-reward board. Init fills the reward icons from the game config and wires the
 * code input and OK button; from then on every edit to the input is cut to six characters. OK
 * passes the current text to the invite-reward logic. If the logic is not the expected type, Init
 * stops before any of this wiring.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiGetInviteRewardDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("邀请码输入")]
        UIInput m_codeInput;
        [SerializeField]
        [Header("确定按钮")]
        GameObject m_okBtn;
        [SerializeField]
        [Header("居中刷新奖励列表")]
        UITable m_rewardTable;
        [SerializeField]
        [Header("奖励")]
        UiCommonSmallItemPanel[] m_uiAwardItem;

        UiWelfareGetInviteRewardLogic m_iLogic;

        /// <summary>
        /// The cast is taken before base.Init. A null result leaves the rewards, input and button
        /// unwired.
        /// </summary>
        public override void Init()
        {
            m_iLogic = UiLogic as UiWelfareGetInviteRewardLogic;
            base.Init();
            if (m_iLogic == null)
            {
                return;
            }

            SetupRewardList();

            if (m_codeInput != null)
            {
                m_codeInput.value = string.Empty;
                // Removing the handler before adding it keeps a single handler when Init runs more
                // than once.
                EventDelegate.Remove(m_codeInput.onChange, NeedAncientJadeInput);
                EventDelegate.Add(m_codeInput.onChange, NeedAncientJadeInput);
            }
            if (m_okBtn != null)
            {
                UIEventListener.Get(m_okBtn).onClick = OnOKBtnClick;
            }
        }

        public override void Release()
        {
            base.Release();
        }

        void OnOKBtnClick(GameObject go)
        {
            m_iLogic.GetInvitationReward(m_codeInput.value);
        }

        /// <summary>
        /// Slot i shows config reward i; with 3 rewards and 5 slots, slots 3 and 4 are hidden. The
        /// config is read before the null check on the slots.
        /// </summary>
        void SetupRewardList()
        {
            var reward = GameConfigData.Get().personal_invite_reward;
            if (m_uiAwardItem == null)
                return;
            int max = reward.Length;
            for (int i = 0; i < m_uiAwardItem.Length; ++i)
            {
                if (i < max)
                {
                    m_uiAwardItem[i].UiLogic = UiLogic;
                    m_uiAwardItem[i].Init();
                    m_uiAwardItem[i].SetData(reward[i].Key, reward[i].Value);
                    m_uiAwardItem[i].AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                    m_uiAwardItem[i].gameObject.SetActive(true);
                }
                else
                {
                    m_uiAwardItem[i].gameObject.SetActive(false);
                }
            }
        }

        void NeedAncientJadeInput()
        {
            if (m_codeInput != null)
            {
                SetInput(m_codeInput.value);
            }
        }

        /// <summary>
        /// Keeps only the first six characters, so "ABCDEFGH" becomes "ABCDEF". If assigning the
        /// value raises onChange again, the second pass sees six or fewer characters and leaves the
        /// text as it is.
        /// </summary>
        public void SetInput(string str)
        {
            if (m_codeInput != null)
            {
                if (str.Length > 6)
                {
                    m_codeInput.value = str.Substring(0, 6);
                }
                else
                {
                    m_codeInput.value = str;
                }
            }
        }
    }
}
