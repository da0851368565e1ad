/*
 * Runs the reward list window. Init fetches the window logic and hooks the close button. After the
 * show finishes, it builds one UiRaidersLostArkAwardItemPanel per entry of the logic's
 * ltRankRewards under the reward table, then lays out the table and resets the scroll view.
 * Release clears that list, releasing every panel so their own item lists are cleared too.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace RENLABEX.Ui
{
    public class UiRaidersLostArkAwardDesigner : NGUIDesignerBase
    {      
        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_uiCloseBtn;  
        [SerializeField]
        [Header("奖励ScrollView")]
        private UIScrollView m_uiScrollView;  
        [SerializeField]
        [Header("奖励Table")]
        private UITable m_uiRewardTable;

        private UiRaidersLostArkAwardLogic m_iLogic;

        private List<UiRaidersLostArkAwardItemPanel> m_ltRaidersLostArkAwardItemPanel;

        public override void Init()
        {
            base.Init();

            // If UiLogic is not a UiRaidersLostArkAwardLogic this is null, and RemoveAwardItem and
            // OnClickClose then do nothing.
            m_iLogic = this.UiLogic as UiRaidersLostArkAwardLogic;

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);

        }

        public override void Release()
        {
            // Item panels are cleared before the base release, while m_iLogic is still set,
            // because ClearPanelList is given it as owner.
            RemoveAwardItem();
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // The list is built only once the show has finished, so it reflects ltRankRewards at
            // that moment.
            ShowAward();
        }

        private void ShowAward()
        {
            if (m_uiRewardTable != null) {
                List<NewExpeditionRewardInfo> rankInfos = m_iLogic.ltRankRewards;
                if (rankInfos != null && rankInfos.Count>0) {
                    // The callback gets each new item with its index into rankInfos, so three
                    // tiers give indices 0 to 2. UiLogic is set before Init because the item's
                    // Init casts it to get its own logic reference.
                    ToolsForUI.AddPanelList(ref m_ltRaidersLostArkAwardItemPanel, m_iLogic, rankInfos.Count, 
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/Treasure_Aerwad_ListModel.prefab", m_uiRewardTable.transform,
                        (item, index) => { 
                            if (item != null) {
                                item.UiLogic = this.m_iLogic;
                                item.Init();
                                item.SetData(rankInfos[index]);
                            }
                        });
                }
                // Reposition runs even when the list is null or empty, so the table and scroll
                // view are still reset.
                m_uiRewardTable.Reposition();

                if (m_uiScrollView != null) {
                    // The scroll reset comes after Reposition so the view starts from the laid-out
                    // rows.
                    m_uiScrollView.ResetPosition();
                }
            }
        }

        
        private void RemoveAwardItem()
        {
            if (m_iLogic == null) {
                return;
            }

            // Each panel is released inside the clear callback so it clears its own small item
            // panels.
            ToolsForUI.ClearPanelList(ref m_ltRaidersLostArkAwardItemPanel, m_iLogic, (panel, index) => {
                if (panel != null) {
                    panel.Release();   
                }
            });
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iLogic!=null) {
                m_iLogic.Close();
            }
        }

    }
}
