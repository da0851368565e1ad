/*
 * Shows one recruit reward row: a condition title, a remaining-count label, the reward item icons
 * and get or received buttons. The main recruit window calls Init and then SetData with a
 * PopularRewardInfo. SetData builds the texts and then calls SetItemData and SetBtnState, which
 * both read the stored info. Pressing get sends the reward id to the popularize logic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRecruitRewardPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("左边Title")]
        UILabel m_uiLabel;

        [SerializeField, Tooltip("奖励物品挂点")]
        UITable m_uiAward;
        [SerializeField, Tooltip("领取按钮")]
        GameObject m_uiGetBtn;
        [SerializeField, Tooltip("已经领取")]
        GameObject m_uiReceivedBtn;

        [SerializeField, Tooltip("左边Title")]
        UILabel m_lababGetCount;

        List<UiCommonSmallItemPanel> m_SmallItemPanel;
        PopularRewardInfo info;
        UiRecruitMainLogic m_logic;
        public override void Init()
        {
            // The cast assumes the row was given a UiRecruitMainLogic; the icon panels and the get
            // request use it.
            m_logic = UiLogic as UiRecruitMainLogic;
            ToolsForUI.AddClickEvent(m_uiGetBtn, OnClickGet);
            base.Init();
        }
        public override void Release()
        {
            info = null;
            base.Release();
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_info"></param>
        public void SetData(PopularRewardInfo _info)
        {
            info = _info;
            if (info != null && info.reCruitData != null)
            {
                if (m_uiLabel != null)
                {
                    string _txt = string.Empty;
                    int _level = info.reCruitData.recruit_levelID;
                    // A level above 1000000 is shown with text 90201185 after subtracting 1000000,
                    // so 1000005 displays 5. Smaller levels use text 90201184, and -1 means no
                    // level condition.
                    if (_level != -1)
                    {
                        if (_level > 1000000)
                        {
                            _level = _level - 1000000;
                            _txt = CTools.GetTextByStrID(90201185, _level);
                        }
                        else
                        {
                            _txt = CTools.GetTextByStrID(90201184, _level);
                        }
                    }
                    // Recharge and diamond conditions overwrite the title when set, so if several
                    // are present the diamond text wins, then recharge, then level.
                    if (info.reCruitData.recruit_recharge != -1)
                    {
                        _txt = CTools.GetTextByStrID(90201264, info.reCruitData.recruit_recharge);
                    }
                    if (info.reCruitData.recruit_diamond != -1)
                    {
                        _txt = CTools.GetTextByStrID(90201265, info.reCruitData.recruit_diamond);
                    }

                    m_uiLabel.text = _txt;
                }
                if (m_lababGetCount != null)
                {
                    // The label shows remaining claims over recruit_num: for example MaxGetCount
                    // 3, HadGetCount 1 and recruit_num 5 give "2/5".
                    string _num = (info.MaxGetCount - info.HadGetCount) + "/" + (info.reCruitData.recruit_num);
                    m_lababGetCount.text = CTools.GetTextByStrID(90201186, _num);
                }
                SetItemData();
                SetBtnState();
            }
        }
        /// <summary>
        /// 设置物品数据
        /// </summary>
        void SetItemData()
        {
            // Previous icons are cleared before new ones are added, so calling SetData again does
            // not duplicate items. An empty or null reward list leaves the table empty.
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_logic);
            var lt_RewardIds = info.reCruitData.lt_Reward;
            if (lt_RewardIds != null && lt_RewardIds.Count != 0)
            {
                ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_logic, lt_RewardIds.Count
                    , "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab"
                    , m_uiAward.transform
                    , delegate (UiCommonSmallItemPanel item, int idx)
                    {
                        item.UiLogic = m_logic;

                        item.Init();

                        item.SetData(lt_RewardIds[idx].nID, lt_RewardIds[idx].nValue);
                    });
            }
            if (m_uiAward != null)
            {
                m_uiAward.Reposition();
            }
        }
        /// <summary>
        /// 设置按钮状态
        /// </summary>
        public void SetBtnState()
        {
            // The get button shows while CutGetCount is above HadGetCount, and the received marker
            // shows once HadGetCount equals MaxGetCount; each is decided separately.
            CommonDesigner.SetObjectVisable(m_uiGetBtn, info.CutGetCount > info.HadGetCount);
            CommonDesigner.SetObjectVisable(m_uiReceivedBtn, info.HadGetCount == info.MaxGetCount);
        }
        /// <summary>
        /// 领取按钮回调
        /// </summary>
        void OnClickGet(GameObject go)
        {
            // Only the request is sent here; the row changes after the logic refreshes the window.
            m_logic.MoudlePlay.LogicPopularize.CGetNewPlayerRecruitReward2753(info.RewardId);
        }
    }
}
