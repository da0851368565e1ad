/*
 * Shows one reward row of the union war join reward list. SetData stores a UnionWarJoinRewardInfo,
 * writes its title, builds one small item panel per entry of ltItemNeeds under the m_uiAward
 * table, and sets the three button objects from the reward state. The table is hidden during
 * SetData and shown again by Reposition, which the owning list calls after setup. The get button
 * forwards the reward id to the shared UiUnionWarJoinRewardLogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟战奖励描述的奖励item
    /// </summary>
    public class UiUnionWarJoinRewarPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("左边Title")]
        private UILabel m_uiLabel;
        [SerializeField]
        [Tooltip("奖励物品挂点")]
        private UITable m_uiAward;
        [SerializeField]
        [Tooltip("不可领取")]
        private GameObject m_uiCantgetBtn;
        [SerializeField]
        [Tooltip("领取按钮")]
        private GameObject m_uiGetBtn;
        [SerializeField]
        [Tooltip("已经领取")]
        private GameObject m_uiReceivedBtn;

        private UnionWarJoinRewardInfo m_rewardInfo;

        private List<UiCommonSmallItemPanel> m_SmallItemPanel;

        private UiUnionWarJoinRewardLogic m_Logic;

        public int nRewardId
        {
            // Returns 0 while no reward data has been set, so lookups by id see 0 for an empty
            // row.
            get { return m_rewardInfo != null ? m_rewardInfo.nRewardId : 0; }
        }

        public override void Init()
        {
            base.Init();
            // The cast throws if UiLogic is another type; the cached logic is used both for item
            // clicks and for GetAward.
            m_Logic = (UiUnionWarJoinRewardLogic)UiLogic;
            m_uiGetBtn.AddClickEvent(OnClickGet);
        }

        public override void Release()
        {
            m_rewardInfo = null;
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, UiLogic);
            m_Logic = null;
            base.Release();
        }

        public void SetData(UnionWarJoinRewardInfo _rewardInfo)
        {
            m_rewardInfo = _rewardInfo;
            if (m_rewardInfo != null)
            {
                if (m_uiLabel != null)
                {
                    m_uiLabel.text = m_rewardInfo.strTitle;
                }

                // The table stays hidden until Reposition shows it and lays it out.
                m_uiAward.SetObjectVisable(false);
                if (m_uiAward != null && m_rewardInfo.ltItemNeeds != null)
                {
                    // Fills m_SmallItemPanel to ltItemNeeds.Count entries from the prefab; the
                    // callback runs once per index, so entry nIndex shows the item data and number
                    // from ltItemNeeds[nIndex].
                    ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_Logic, m_rewardInfo.ltItemNeeds.Count,
                       "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                       m_uiAward.transform, (UiCommonSmallItemPanel item, int nIndex) =>
                       {
                           item.UiLogic = UiLogic;
                           item.Init();
                           item.SetData(m_rewardInfo.ltItemNeeds[nIndex].aItemData, m_rewardInfo.ltItemNeeds[nIndex].nNumber, false, false);
                           item.AddClickEvent(m_Logic.MoudlePlay, m_Logic, null, false);
                       });
                }

                RefreshBtnState();
            }
        }

        public void Reposition()
        {
            if (m_uiAward != null)
            {
                m_uiAward.SetObjectVisable(true);
                m_uiAward.Reposition();
            }
        }

        public void RefreshBtnState()
        {
            if (m_rewardInfo == null)
            {
                return;
            }
            // Only the object matching eRewardState is active; for example, Can shows the get
            // button and hides the other two.
            CTools.SetActive(m_uiCantgetBtn, m_rewardInfo.eRewardState == RENLABEX.Game.E_UnionWarRewardState.Cannot);
            CTools.SetActive(m_uiGetBtn, m_rewardInfo.eRewardState == RENLABEX.Game.E_UnionWarRewardState.Can);
            CTools.SetActive(m_uiReceivedBtn, m_rewardInfo.eRewardState == RENLABEX.Game.E_UnionWarRewardState.Already);
        }

        void OnClickGet(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.GetAward(m_rewardInfo.nRewardId);
            }

        }
    }
}
