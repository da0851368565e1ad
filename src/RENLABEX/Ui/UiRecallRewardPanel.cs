/*
 * One reward row of the recruitment window. SetData stores a PopularRewardInfo and writes its
 * RewardId into the title. It then rebuilds one small item icon per lt_reward entry inside
 * m_uiAward and sets the claim button and claimed marker. Clicking the claim button sends
 * CGetOldPlayerRecruitReward2578 with the row's RewardId through LogicPopularize. Init must run
 * first so that m_logic is available to SetData and to the click.
 */
using System.Collections.Generic;
using UnityEngine;
//tolua.tolua_export
using UnityEngine.UI;
using RENLABEX.Data;
using RENLABEX.Game;

//tolua.tolua_end

namespace RENLABEX.Ui
{
    /// <summary>
    ///  活动奖励物品显示界面
    ///  eg: 动态添加 Prefab/Component
    /// </summary>
    public class UiRecallRewardPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("左边Title")]
        UILabel m_uiLabel;
        [SerializeField]
        [Tooltip("奖励物品挂点")]
        UITable m_uiAward = null;

        [SerializeField]
        [Tooltip("领取按钮")]
        GameObject m_uiGetBtn = null;

        [SerializeField]
        [Tooltip("已经领取")]
        GameObject m_uiReceivedBtn = null;

        /// <summary>
        /// The icon panels under m_uiAward; SetItemData clears and recreates them through
        /// ToolsForUI.
        /// </summary>
        List<UiCommonSmallItemPanel> m_SmallItemPanel;

        PopularRewardInfo info;
        UiRecallMainLogic m_logic;

        public override void Init()
        {
            m_logic = UiLogic as UiRecallMainLogic;
            ToolsForUI.AddClickEvent(m_uiGetBtn, OnClickGet);
            base.Init();
        }
        public override void Release()
        {
            info = null;
            base.Release();
        }
        public void SetData(PopularRewardInfo _info)
        {
            info = _info;
            // A null info leaves the label, icons and buttons as they were.
            if (info != null)
            {
                if (null != m_uiLabel)
                {
                    int id = info.RewardId;
                    m_uiLabel.text = CTools.GetTextByStrID(90201199, id);
                }

                SetItemData();
                SetBtnState();

            }
        }

        private void SetItemData()
        {
            // Old icons are cleared even when the new reward list is null or empty, so such a row
            // shows no icons.
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_logic);

            List<IdAndIntValue> lt_RewardIds = info.lt_reward;

            if (lt_RewardIds != null && lt_RewardIds.Count != 0)
            {
                ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_logic, lt_RewardIds.Count,
                       "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiAward.transform,
                       (UiCommonSmallItemPanel item, int idx) =>
                       {
                           item.UiLogic = m_logic;
                           item.Init();
                           item.SetData(lt_RewardIds[idx].nID, lt_RewardIds[idx].nValue);
                       });
            }

            //默认是按照尺寸进行排序的
            if (null != m_uiAward)
            {
                // Repositioning runs whether or not any icons were added.
                m_uiAward.Reposition();
            }
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        public void SetBtnState()
        {
            // The claim button shows while CutGetCount is greater than HadGetCount; for example,
            // CutGetCount 2 with HadGetCount 1 shows it.
            bool isCanGet = info.CutGetCount > info.HadGetCount;
            CommonDesigner.SetObjectVisable(m_uiGetBtn, isCanGet);
            // The marker depends only on HadGetCount reaching MaxGetCount. For example,
            // HadGetCount 1 with MaxGetCount 3 and CutGetCount 1 shows neither the button nor the
            // marker.
            CommonDesigner.SetObjectVisable(m_uiReceivedBtn, info.HadGetCount == info.MaxGetCount);

        }

        private void OnClickGet(GameObject go)
        {
            m_logic.MoudlePlay.LogicPopularize.CGetOldPlayerRecruitReward2578(info.RewardId);
        }
    }
}
