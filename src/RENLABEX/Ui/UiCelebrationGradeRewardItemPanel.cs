/*
 * Shows one point-reward entry: its description, reward items in up to as many slots as
 * m_allTheRewardInfo holds, and one of three buttons chosen by the entry's state. SetUp stores the
 * Cele5ConfigInfo, hides every slot, then fills one slot per reward in order with its item data
 * and count. The claim button raises EventGetReward with the stored id instead of sending anything
 * itself. GetGradeRewardId lets the owning page find this entry when a claim result arrives.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;
using System;
using message;

namespace RENLABEX.Ui
{
    public class UiCelebrationGradeRewardItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("描述")]
        private UILabel m_uiDesL;

        [SerializeField, Header("未达成按钮")]
        private GameObject m_uiUnAchieveBtn;

        [SerializeField, Header("领取按钮")]
        private GameObject m_uiGetBtn;

        [SerializeField, Header("已领取按钮")]
        private GameObject m_uiAlreadyGetBtn;

        private Cele5ConfigInfo theCurInfo;
        /// <summary>
        /// Set by the owner before SetUp; OnGetBtnClick does nothing while it is null.
        /// </summary>
        public Action<int> EventGetReward;

        [SerializeField, Header("奖励物品")]
        private UiCommonSmallItemPanel[] m_allTheRewardInfo = new UiCommonSmallItemPanel[5];

        public void SetUp(Cele5ConfigInfo info)
        {
            theCurInfo = info;
            if (theCurInfo == null)
            {
                BLog.E("当前庆典积分奖励条目数据为空!!");
                return;
            }
            if (m_uiDesL != null)
            {
                m_uiDesL.text = info.context;
            }
            // All slots are hidden first, so a repeat setup with fewer rewards leaves no old
            // items. For example, 5 slots and 2 rewards show only slots 0 and 1.
            for (int i = 0; i < m_allTheRewardInfo.Length; i++)
            {

                if (m_allTheRewardInfo[i] != null)
                {
                    m_allTheRewardInfo[i].gameObject.SetActive(false);
                }
            }
            if (theCurInfo.rewards != null)
            {
                for (int i = 0; i < theCurInfo.rewards.Count; i++)
                {

                    if (m_allTheRewardInfo[i] == null)
                    {
                        continue;
                    }
                    m_allTheRewardInfo[i].SetActive(true);
                    m_allTheRewardInfo[i].UiLogic = UiLogic;
                    m_allTheRewardInfo[i].Init();
                    int itemId = theCurInfo.rewards[i].key;
                    int num = theCurInfo.rewards[i].value;
                    // itemId must exist in ItemBaseData.Dict. The item is shown with
                    // E_WeightOrLevel.Level and the role's nWeight.
                    ItemBaseData itemBaseData = ItemBaseData.Dict[itemId];
                    m_allTheRewardInfo[i].SetNomalItemNums(E_WeightOrLevel.Level, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, itemBaseData, num);
                    m_allTheRewardInfo[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                }
            }

            SetButtonState();

            // Wired on every SetUp, which the owner calls again after a successful claim.
            ToolsForUI.AddClickEvent(m_uiGetBtn, OnGetBtnClick);
        }

        /// <summary>
        /// State 0 shows not-achieved, 1 shows claim and 2 shows already-claimed; other values show
        /// none.
        /// </summary>
        private void SetButtonState()
        {
            if (theCurInfo == null)
            {
                BLog.E("当前累冲条目数据为空!!");
                return;
            }
            //清除按钮状态
            CommonDesigner.SetObjectVisable(m_uiGetBtn, false);
            CommonDesigner.SetObjectVisable(m_uiUnAchieveBtn, false);
            CommonDesigner.SetObjectVisable(m_uiAlreadyGetBtn, false);

            switch (theCurInfo.state)
            {
                case 0:
                    CommonDesigner.SetObjectVisable(m_uiUnAchieveBtn, true);
                    break;
                case 1:
                    CommonDesigner.SetObjectVisable(m_uiGetBtn, true);
                    break;
                case 2:
                    CommonDesigner.SetObjectVisable(m_uiAlreadyGetBtn, true);
                    break;
                default:
                    break;
            }
        }

        private void OnGetBtnClick(GameObject go)
        {

            if (EventGetReward != null)
            {
                EventGetReward(theCurInfo.id);
            }
        }
        /// <summary>
        /// Returns 0 while no entry is set.
        /// </summary>
        public int GetGradeRewardId()
        {
            if (theCurInfo != null)
                return theCurInfo.id;
            return 0;
        }

    }
}
