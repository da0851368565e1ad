/*
 * Shows one expedition reward row with a title, its item icons and a claim button. Init casts the
 * panel's logic and hooks the get button. SetData stores the reward info, fills the title, builds
 * one small item panel per listed item while the table is hidden, and sets the buttons; Reposition
 * then reveals and lays out the table. Init must run before SetData because the item callbacks use
 * the cast logic, and Release clears the built panels.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using System.Collections.Generic;


namespace RENLABEX.Ui
{
    public class UiNewExpeditionAwardListPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("左边Title")]
        private UILabel m_uiLabel = null;

        [SerializeField, Tooltip("奖励物品挂点")]
        private UITable m_uiAward = null;

        [SerializeField, Tooltip("不可领取")]
        private GameObject m_uiCantgetBtn = null;

        [SerializeField, Tooltip("领取按钮")]
        private GameObject m_uiGetBtn = null;

        [SerializeField, Tooltip("已经领取")]
        private GameObject m_uiReceivedBtn = null;

        private NewExpeditionRewardInfo m_rewardInfo = null;

        private List<UiCommonSmallItemPanel> m_SmallItemPanel;  //微缩物品

        private UiNewExpeditionRewardWndLogic m_Logic = null;

        /// <summary>
        /// Returns 0 when no reward info has been set.
        /// </summary>
        public int nRewardId { get { return m_rewardInfo != null ? m_rewardInfo.nRewardId : 0; } }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            // A direct cast, so a logic of another type throws instead of leaving the field null.
            m_Logic = (UiNewExpeditionRewardWndLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_uiGetBtn, OnClickGet);

        }

        public override void Release()
        {
            m_rewardInfo = null;
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, UiLogic);
            base.Release();
        }

        public void SetData(NewExpeditionRewardInfo _rewardInfo)
        {
            m_rewardInfo = _rewardInfo;
            if (m_rewardInfo != null)
            {
                if (m_uiLabel != null)
                {
                    m_uiLabel.text = m_rewardInfo.strTitle;
                }

                // The table stays hidden until Reposition runs, including when there are no items
                // to build.
                CommonDesigner.SetObjectVisable(m_uiAward, false);
                if (m_uiAward != null && m_rewardInfo.ltItemNeeds != null)
                {
                    ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_Logic, m_rewardInfo.ltItemNeeds.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAward.transform,
                        (item, nIndex) =>
                        {
                            // Runs once per listed item with its index, giving each panel the same
                            // logic, its own item data and count, and a click handler.
                            item.UiLogic = UiLogic;
                            item.Init();
                            item.SetData(m_rewardInfo.ltItemNeeds[nIndex].aItemData, m_rewardInfo.ltItemNeeds[nIndex].nNumber);
                            item.AddClickEvent(m_Logic.MoudlePlay, m_Logic);

                        });
                }

                RefreshBtnState();
            }
        }


        /// <summary>
        /// 重排
        /// </summary>
        public void Reposition()
        {
            if (m_uiAward != null)
            {
                CommonDesigner.SetObjectVisable(m_uiAward, true);
                m_uiAward.Reposition();
            }
        }

        public void RefreshBtnState()
        {
            if (m_rewardInfo == null)
                return;
            // Each button shows only for the Pass reward type with its matching state: a CanGet
            // Pass reward shows just the get button, and any other reward type hides all three.
            CTools.SetActive(m_uiCantgetBtn, m_rewardInfo.eRewardState == RENLABEX.Game.E_ExpeditionChestRewardState.CanNotGet && m_rewardInfo.eRewardType == NewExpeditionRewardInfo.E_RewardType.Pass);
            CTools.SetActive(m_uiGetBtn, m_rewardInfo.eRewardState == RENLABEX.Game.E_ExpeditionChestRewardState.CanGet && m_rewardInfo.eRewardType == NewExpeditionRewardInfo.E_RewardType.Pass);
            CTools.SetActive(m_uiReceivedBtn, m_rewardInfo.eRewardState == RENLABEX.Game.E_ExpeditionChestRewardState.Receved && m_rewardInfo.eRewardType == NewExpeditionRewardInfo.E_RewardType.Pass);
        }

        private void OnClickGet(GameObject go)
        {
            if (m_Logic != null)
            {
                // The click does not redraw the buttons; they change only when SetData or
                // RefreshBtnState runs again.
                m_Logic.GetAward(m_rewardInfo.nRewardId);
            }
        }
    }
}
