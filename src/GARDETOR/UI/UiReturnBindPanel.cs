/*
 * Handles the bind-by-invitation-code page. It shows one of two roots depending on the bind flag,
 * lists the configured bind rewards, keeps typed codes to six characters, and submits the code on
 * confirm. Init subscribes BindCallBack to the activity's bind event so the roots are set again
 * when that event fires. Release unsubscribes and frees the reward slots.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace GARDETOR.UI
{
    public class UiReturnBindPanel : NGUIPanelBase
    {
        [SerializeField][Header("邀请码输入")]
        UIInput m_codeInput;

        [SerializeField][Header("确定按钮")]
        GameObject m_okBtn;

        [SerializeField][Header("居中刷新奖励列表")]
        UITable m_rewardTable;

        [SerializeField][Header("奖励")]
        UiCommonSmallItemPanel[] m_uiAwardItem;

        [SerializeField][Header("已绑定需要显示UI的根节点")]
        GameObject m_uiBindRoot;

        [SerializeField][Header("未绑定需要显示UI的根节点")]
        GameObject m_uiUnBindRoot;

        private UiPlayerReturnLogic m_uiLogic;

        public override void Init()
        {
            // The as-cast gives null for a logic of another type, and in that case the panel stays
            // uninitialised.
            m_uiLogic = UiLogic as UiPlayerReturnLogic;
            if (m_uiLogic == null)
            {
                return;
            }

            m_uiLogic.MoudlePlay.LogicOperateActivity.EventBindCallBack -= BindCallBack;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventBindCallBack += BindCallBack;

            // BindCallBack repeats these two lines, so the roots follow the same rule both on open
            // and after a bind event.
            CTools.SetActive(m_uiBindRoot, !m_uiLogic.BackflowReturnInfo.BIsBind);
            CTools.SetActive(m_uiUnBindRoot, m_uiLogic.BackflowReturnInfo.BIsBind);

            ToolsForUI.AddClickEvent(m_okBtn, new UIEventListener.VoidDelegate(OnOKBtnClick));
            SetupRewardList();

            if (m_codeInput != null)
            {
                m_codeInput.value = string.Empty;
                // Remove then Add keeps a single onChange handler across repeated Init calls.
                EventDelegate.Remove(m_codeInput.onChange, NeedAncientJadeInput);
                EventDelegate.Add(m_codeInput.onChange, NeedAncientJadeInput);
            }

            base.Init();
        }

        public override void Release()
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.EventBindCallBack -= BindCallBack;

                for (int i = 0; i < m_uiAwardItem.Length; i++)
                {
                    m_uiAwardItem[i].Release();
                }
            }

            base.Release();
        }

        //点击确认
        void OnOKBtnClick(GameObject go)
        {
            // Sends whatever the input holds, which SetInput has already cut to at most six
            // characters.
            m_uiLogic.MoudlePlay.LogicOperateActivity.RequestUseOtherReturnCode(m_codeInput.value);
        }

        void SetupRewardList()
        {
            ItemNeed[] rewardList = GameConfigData.Get().return_blindreward;

            if (m_uiAwardItem == null)
            {
                return;
            }

            int num = rewardList.Length;
            // Slots beyond the configured reward count are hidden; for example, 4 slots and 2
            // rewards show only slots 0 and 1.
            for (int i = 0; i < m_uiAwardItem.Length; i++)
            {
                if (i < num)
                {
                    m_uiAwardItem[i].UiLogic = UiLogic;
                    m_uiAwardItem[i].Init();
                    m_uiAwardItem[i].SetData(rewardList[i].nItemDataID, rewardList[i].nNumber);
                    m_uiAwardItem[i].AddClickEvent(m_uiLogic.MoudlePlay, m_uiLogic);
                    m_uiAwardItem[i].gameObject.SetActive(true);
                }
                else
                {
                    m_uiAwardItem[i].gameObject.SetActive(false);
                }
            }
        }

        void BindCallBack()
        {
            CTools.SetActive(m_uiBindRoot, !m_uiLogic.BackflowReturnInfo.BIsBind);
            CTools.SetActive(m_uiUnBindRoot, m_uiLogic.BackflowReturnInfo.BIsBind);
        }

        void NeedAncientJadeInput()
        {
            if (m_codeInput != null)
            {
                SetInput(m_codeInput.value);
            }
        }

        /// <summary>
        /// Keeps only the first six characters, so "ABCDEFGH" becomes "ABCDEF"; shorter text is
        /// written back unchanged.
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
