/*
 * Shows one reward tier: the tier title and a table of small item panels, one per ltItemNeeds
 * entry with its item id and count. The table is hidden first and shown only when an entry list
 * exists. Init takes the logic from UiLogic, so the owner must set UiLogic before calling Init.
 * Release clears the small panels through that logic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{   
    public class UiRaidersLostArkAwardItemPanel : NGUIPanelBase
    {

        [SerializeField]
        [Header("奖励名次")]
        private UILabel m_uiRankLabel;
        [SerializeField]
        [Header("奖励Table")]
        private UITable m_uiRewardTable;

        private List<UiCommonSmallItemPanel> m_SmallItemPanel;

        private UiRaidersLostArkAwardLogic m_Logic;


        public override void Init()
        {
            base.Init();

            // m_Logic is the owner passed to AddPanelList and ClearPanelList, and when it is null
            // RemoveAwardItem skips clearing.
            m_Logic = this.UiLogic as UiRaidersLostArkAwardLogic;
        }


        public override void Release()
        {
            RemoveAwardItem();

            base.Release();

        }


        public void SetData(NewExpeditionRewardInfo rankInfos)
        {
            if (rankInfos != null) {
                if (m_uiRankLabel != null) {
                    m_uiRankLabel.text = rankInfos.strTitle;
                }
            }

            // The table is hidden by default, so a null info or null item list leaves it hidden.
            // An empty list still shows it, with zero items added.
            CommonDesigner.SetObjectVisable(m_uiRewardTable, false);
            if (m_uiRewardTable != null && rankInfos != null && rankInfos.ltItemNeeds != null) {
                ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_Logic, rankInfos.ltItemNeeds.Count,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiRewardTable.transform,
                    delegate (UiCommonSmallItemPanel item, int idx) {
                        // Each small item gets this row's UiLogic before Init, and idx selects the
                        // matching ltItemNeeds entry for nItemDataID and nNumber.
                        item.UiLogic = this.UiLogic;
                        item.Init();
                        item.SetData(rankInfos.ltItemNeeds[idx].nItemDataID,rankInfos.ltItemNeeds[idx].nNumber);
                    });
                CommonDesigner.SetObjectVisable(m_uiRewardTable, true);
                // Reposition runs after the table is made visible, so the new items are laid out.
                m_uiRewardTable.Reposition();
            }
        }

        private void RemoveAwardItem()
        {
            if (m_Logic == null) {
                return;
            }
            
              
            // Each small panel is released inside the clear callback.
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_Logic, (panel, index) => {
                if (panel != null) {
                    panel.Release();
                }
            });
        }


    }
}
