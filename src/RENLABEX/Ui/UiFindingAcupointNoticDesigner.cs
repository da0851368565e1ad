/*
 * Runs the designer for the acupoint-finding notice dialog. Init copies titles, content, instance
 * name and level, and button texts from UiFindingAcupointNoticLogic into labels. Then, depending
 * on ShowCost, it either builds a cost list of small item panels laid out by a UITable, or shows
 * the team-leader row. The left and right clicks forward to the logic's button callbacks. Release
 * releases and removes every item panel it created.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui {
    [BomberUiPanelEditor()]
    public class UiFindingAcupointNoticDesigner : NGUIDesignerBase {
        /// <summary>
        /// Typed copy of UiLogic, set in Init and cleared in Release; both click handlers check it,
        /// so clicks after Release do nothing.
        /// </summary>
        private UiFindingAcupointNoticLogic m_myLogic;
        public UILabel m_uiLabelTitle;
        public UILabel m_uiLabelContent;
        public UILabel m_uiLabelInstanceName;
        public UILabel m_uiLabelInstanceLevel;
        public UILabel m_uiLabelLeftBtn;
        public UILabel m_uiLabelRightBtn;
        public UILabel m_uiLabelFirstTitle;
        public UILabel m_uiLabelSecTitle;
        public UITable m_uiTableCostItems;
        public Transform m_trsCostItems;
        public GameObject m_objTeamName;
        public UILabel m_uiLabelTeamName;
        /// <summary>
        /// Cost item panels created in Init; this designer owns them and removes them in Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltItemPanels = new List<UiCommonSmallItemPanel>();
        public override void Init() {
            base.Init();
            if (UiLogic != null) {
                // This is a direct cast, so a UiLogic of another type throws InvalidCastException
                // rather than yielding null.
                m_myLogic = (UiFindingAcupointNoticLogic)UiLogic;
                if (m_myLogic != null) {
                    m_uiLabelTitle.text = m_myLogic.TitleStr;
                    m_uiLabelContent.text = m_myLogic.ContentStr;
                    m_uiLabelInstanceName.text = m_myLogic.InstanceName;
                    m_uiLabelInstanceLevel.text = m_myLogic.InstanceLevel;
                    // When the logic has no button data, the button label keeps its prefab text.
                    if (m_myLogic.LeftBtn != null) {
                        m_uiLabelLeftBtn.text = m_myLogic.LeftBtn.strBtnText;
                    }
                    if (m_myLogic.RightBtn != null) {
                        m_uiLabelRightBtn.text = m_myLogic.RightBtn.strBtnText;
                    }
                    // ShowCost picks between the material-cost layout and the team-leader layout;
                    // the team name row is shown only in the second.
                    if (m_myLogic.ShowCost) {
                        //需求消耗材料列表
                        if (m_objTeamName != null) {
                            m_objTeamName.SetActive(false);
                        }
                        //寻穴需要材料

                        if (m_uiLabelFirstTitle != null) {
                            m_uiLabelFirstTitle.text = CTools.GetTextByStrID(90090138);
                        }
                        //背包剩余数量                    
                        if (m_uiLabelSecTitle != null) {
                            m_uiLabelSecTitle.text = CTools.GetTextByStrID(90090139);
                        }
                        
                        if (m_objTeamName != null) {
                            m_objTeamName.SetActive(false); 
                        }
                        
                        if (m_myLogic.ListCost != null) {
                            //刷新消耗材料列表
                            for (int i = 0; i < m_myLogic.ListCost.Count; i++) {
                                ItemNeed demand = m_myLogic.ListCost[i];
                                if (demand != null) {
                                    // Each non-null ItemNeed gets a new prefab instance under
                                    // m_trsCostItems; null entries are skipped without leaving a
                                    // gap.
                                    GameObject item = UiLogic.AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_trsCostItems);
                                    if (item == null) {
                                        LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab Can't Load GameObject!");
                                        // Returning here leaves the panels already built in
                                        // m_ltItemPanels and skips the table Reposition.
                                        return;
                                    }
                                    UiCommonSmallItemPanel smallItemPanel = item.GetComponent<UiCommonSmallItemPanel>();
                                    if (smallItemPanel == null) {
                                        // The instance just loaded is removed before returning, so
                                        // no panel without the script stays in the table.
                                        UiLogic.RemovePanel(item);
                                        LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab Can't Load <UiCommonSmallItemPanel> Script!");
                                        return;
                                    }
                                    // UiLogic is assigned before SetData and AddClickEvent, which
                                    // receive the logic and the module from it.
                                    smallItemPanel.UiLogic = m_myLogic;
                                    smallItemPanel.SetData(demand.aItemData, demand.nNumber);
                                    smallItemPanel.AddClickEvent(m_myLogic.MoudlePlay, m_myLogic);
                                    m_ltItemPanels.Add(smallItemPanel);
                                }
                            }
                            // Reposition runs once after all items are added so the table lays
                            // them out together.
                            m_uiTableCostItems.Reposition();
                        }
                    }
                    else {
                        //队长
                        if (m_uiLabelFirstTitle != null) {
                            m_uiLabelFirstTitle.text = CTools.GetTextByStrID(90090136);
                        }
                        //副本类型
                        if (m_uiLabelSecTitle != null) {
                            m_uiLabelSecTitle.text = CTools.GetTextByStrID(90090137);
                        }
                        if (m_objTeamName != null) {
                            m_objTeamName.SetActive(true);
                        }
                        if (m_uiLabelTeamName != null) {
                            m_uiLabelTeamName.text = m_myLogic.TeamName;
                        }
                    }
                }
            }
        }
        public override void Release() {
            if (m_ltItemPanels != null) {
                for (int i = 0; i < m_ltItemPanels.Count; i++) {
                    UiCommonSmallItemPanel Item = m_ltItemPanels[i];
                    if (Item != null) {
                        Item.Release();
                        // Each panel is released before its GameObject is removed through the
                        // logic, and then the list is cleared.
                        UiLogic.RemovePanel(Item.gameObject);
                    }
                }
                m_ltItemPanels.Clear();
            }
            // Dropping the logic makes both click handlers ignore any later click.
            m_myLogic = null;
            base.Release();
        }
        //点击取消
        [BomberUiMethodEditor()]
        public void LeftBtnClick() {
            // The logic, the button data and its callback are each null-checked, so a missing left
            // button does nothing.
            if (m_myLogic != null && m_myLogic.LeftBtn != null && m_myLogic.LeftBtn.EventCallback != null) {
                m_myLogic.LeftBtn.EventCallback();
            }
        }

        //点击确认
        [BomberUiMethodEditor()]
        public void RightBtnClick() {
            // Same checks for the right button, whose callback runs only when all three are
            // present.
            if (m_myLogic != null && m_myLogic.RightBtn != null && m_myLogic.RightBtn.EventCallback != null) {
                m_myLogic.RightBtn.EventCallback();
            }
        }
    }
}
