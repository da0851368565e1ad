/*
 * Drives an achievement window made of a table of first-level menu panels, each of which opens
 * into second-level buttons, and a recycling list that shows the achievements for the chosen pair
 * of menu ids. Init hooks the logic object's events. ShowFinished builds the menu panels in
 * InitUi, gives the list control SetupObj and GetObjUiType as its cell callbacks, and preselects a
 * menu. Release undoes all of it. Menu clicks end in SetUpDetails, which reloads m_ltAchievement
 * from the logic, and the list control then asks SetupObj for each visible index of that list.
 * Clicking a topic achievement splices its child achievements into or out of the same list, so
 * later indices shift and the cell count must be pushed again.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer side of the achievement screen; data, panel creation and panel removal all go
    /// through the UiAchievementShowLogic cast from UiLogic.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiAchievementDetailsDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("按钮")]
        private UITable m_uiAchievementTitleTable;

        [SerializeField]
        [Tooltip("按钮界面滑动")]
        private UIScrollView m_uiAchievementTitleTierScrollview;

        [SerializeField]
        private RENLABEXListControl m_aRENLABEXListControl;

        /// <summary>
        /// 成就界面逻辑对象
        /// </summary>
        public UiAchievementShowLogic m_uiLogic;
        
        /// <summary>
        /// First-level panel currently selected; OnClickMenuBtn switches the old one off when
        /// another is chosen and clears this field when that panel is deselected.
        /// </summary>
        private UiAchievementTitlePanel m_aNewSelectMenuBtn;
        /// <summary>
        /// 菜单按钮列表
        /// </summary>
        private List<UiAchievementTitlePanel> m_ltMenuBtn ;

        /// <summary>
        /// 菜单一级枚举ID
        /// </summary>
        private int m_nMenuId;
        /// <summary>
        /// 菜单二级枚举ID
        /// </summary>
        private int m_nMenuChildID;
        /// <summary>
        /// 成就
        /// </summary>
        private List<CAchievementBase> m_ltAchievement;

        /// <summary>
        /// True only while OnClickMenuBtn is selecting a panel, so a deselect that reaches that
        /// method in the meantime leaves the scroll view where it is.
        /// </summary>
        private bool bUnRefresh = false;

        /// <summary>
        /// 当前选中的成就
        /// </summary>
        private CAchievementBase m_aSelectAchiItemParam;

        public override void Init()
        {
            // If UiLogic is some other type this stays null, and no events are hooked.
            m_uiLogic = UiLogic as UiAchievementShowLogic;
            if( m_aRENLABEXListControl == null )
            {
                // Falls back to the first list control found under this object when none was
                // assigned in the inspector.
                m_aRENLABEXListControl = GetComponentInChildren<RENLABEXListControl>();
            }
            if (m_uiLogic != null)
            {
                // Release removes these same three handlers; the two sides must stay paired, or a
                // raised event would still call into a released designer.
                m_uiLogic.EventUpdateFinshAchievement += UpdateFinshAchievement;
                m_uiLogic.m_iMouldPlay.LogicAchievement.EventRemoveAchievementRedPoint += UpdateAchievementRedPoint;
                m_uiLogic.m_iMouldPlay.LogicAchievement.EventUpdateAchievementGetAward += UpdateAchievementGetAward;
            }
            base.Init();
        }

        /// <summary>
        /// 刷新小红点
        /// </summary>
        /// <param name="nFirstTypeId"></param>
        /// <param name="nSecondType"></param>
        private void UpdateAchievementRedPoint(int nFirstTypeId, int nSecondType)
        {
            // Nothing to refresh before InitUi has built the menu panels.
            if (m_ltMenuBtn == null)
            {
                return;
            }
            for (int i = 0; i < m_ltMenuBtn.Count; i++)
            {
                // -1 refreshes every menu panel; any other id refreshes only the first panel with
                // that type id and then stops.
                if (nFirstTypeId == -1 || m_ltMenuBtn[i].m_nAchievementTypeId == nFirstTypeId)
                {
                    m_ltMenuBtn[i].RefreshRedPoint();
                    m_ltMenuBtn[i].RefreshChilRedPoint();
                    if (nFirstTypeId != -1)
                    {
                        break;
                    }
                }
            }
        }

        public override void ShowFinished() 
        {
            base.ShowFinished () ;
            
            // The menu panels must exist before InitMenuBtnId, which walks m_ltMenuBtn without a
            // null check.
            InitUi();
            if (m_aRENLABEXListControl != null)
            {
                // The list control calls back into SetupObj to build a cell for a data index and
                // into GetObjUiType to pool cells by type.
                m_aRENLABEXListControl.EventSetupObj = SetupObj;
                m_aRENLABEXListControl.EventSetupObjType = GetObjUiType;
            }
            InitMenuBtnId(m_uiLogic.MenuID , m_uiLogic.MenuSecond);
            
            if (m_uiAchievementTitleTierScrollview != null)
            {
                m_uiAchievementTitleTierScrollview.ResetPosition();
            }
        }
        
        public override void Release()
        {
            if (m_uiLogic != null)
            {
                if (m_ltMenuBtn != null)
                {
                    if (m_ltMenuBtn != null)
                    {
                        for (int i = 0; i < m_ltMenuBtn.Count; i++)
                        {
                            if (m_ltMenuBtn[i] != null)
                            {
                                // Menu panels were created through the logic object, so each one
                                // is handed back to it.
                                m_uiLogic.RemovePanel(m_ltMenuBtn[i].gameObject);
                            }
                        }
                        m_ltMenuBtn = null;
                    }
                }
                if (m_aRENLABEXListControl != null)
                {
                    // RemoveObj passes every cell the list control still holds back to the logic
                    // object.
                    m_aRENLABEXListControl.Release(RemoveObj);
                }
                m_uiLogic.EventUpdateFinshAchievement -= UpdateFinshAchievement;
                m_uiLogic.m_iMouldPlay.LogicAchievement.EventRemoveAchievementRedPoint -= UpdateAchievementRedPoint;
                m_uiLogic.m_iMouldPlay.LogicAchievement.EventUpdateAchievementGetAward -= UpdateAchievementGetAward;
                // Also drops a deferred second-menu request that OnClickMenuChildBtn may have left
                // waiting.
                m_uiLogic.EventSecondMenuAchiievment -= OnClickMeneBtn;
            }
            base.Release();
        }

        /// <summary>
        /// 某些成就完成
        /// </summary>
        /// <param name="arrAchievementIds"></param>
        private void UpdateFinshAchievement(int[] arrAchievementIds)
        {
            // Redraws the visible cells only; m_ltAchievement and the cell count are left
            // unchanged.
            if (m_aRENLABEXListControl != null)
            {
                m_aRENLABEXListControl.Refresh(false);
            }
        }
        //UI界面
        private void InitUi()
        {
            if (m_uiLogic != null)
            {
                #region 滚动界面
                if (m_uiAchievementTitleTierScrollview != null)
                {
                    m_uiAchievementTitleTierScrollview.ResetPosition();
                }
                #endregion
                #region 一级菜单
                if (m_uiAchievementTitleTable != null && m_uiLogic.AchievementMenu != null)
                {
                    if (m_ltMenuBtn == null)
                    {
                        m_ltMenuBtn = new List<UiAchievementTitlePanel>();
                    }
                    GameObject paneOj = null;
                    UiAchievementTitlePanel panel = null;
                    UiAchievementTitlePanel defaultpanel = null;
                    var lt = m_uiLogic.AchievementMenu;
                    // When no menu was requested (MenuID -1), a fixed first-level id is
                    // preselected instead.
                    int nFirstMenu = m_uiLogic.MenuID == -1 ? 54010002 : m_uiLogic.MenuID;
                    for (int i = 0; i < lt.Count; i++)
                    {
                        // One title panel is instantiated under the table per menu entry; entries
                        // whose object or component is missing are skipped, so m_ltMenuBtn can be
                        // shorter than AchievementMenu.
                        paneOj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Classify1Model.prefab", m_uiAchievementTitleTable.transform);
                        if (paneOj != null)
                        {
                            panel = paneOj.GetComponent<UiAchievementTitlePanel>();
                            if (panel != null)
                            {
                                if (nFirstMenu == lt[i].iId)
                                {
                                    defaultpanel = panel;
                                }
                                panel.SetUp(lt[i].iId ,lt[i].strName);
                                panel.EventClicMenukPanel = OnClickMenuBtn;
                                panel.EventClickBtnPanel = OnClickMenuChildBtn;
                                panel.UiLogic = m_uiLogic;
                                m_ltMenuBtn.Add(panel);
                            }
                        }
                    }

                    if (defaultpanel != null)
                    {
                        defaultpanel.OnClickToggle(true);
                        // The child id starts at the first second-level id of the default menu, so
                        // GetSecondMenu must return at least one id here.
                        m_nMenuChildID = m_uiLogic.GetSecondMenu(defaultpanel.m_nAchievementTypeId)[0];
                    }
                    if (m_uiAchievementTitleTable != null)
                    {
                        // Lays the newly added panels out in the table.
                        m_uiAchievementTitleTable.Reposition();
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Loads the achievements for a first-level and second-level id pair into m_ltAchievement
        /// and resizes the list control to match.
        /// </summary>
        private void SetUpDetails(int nMenuId,int nMenuChildID)
        {
            // Asking again for the pair already shown does nothing.
            if (m_nMenuId == nMenuId && m_nMenuChildID == nMenuChildID)
            {
                return;
            }
            // The pair -1, -1 keeps the stored ids but still refetches; for example, stored (5, 7)
            // plus (-1, -1) reloads menu 5, child 7. UpdateAchievementGetAward relies on this to
            // reload the current page.
            if (nMenuId != -1 && nMenuChildID != -1)
            {
                m_nMenuId = nMenuId;
                m_nMenuChildID = nMenuChildID;
            }
            if (m_uiLogic != null)
            {
                m_ltAchievement = m_uiLogic.GetAchievements(m_nMenuId, m_nMenuChildID);
            }
            // With no achievements the method logs and returns before it touches the list control.
            if (m_ltAchievement == null || m_ltAchievement.Count <= 0)
            {
                BLog.E("一级成就枚举 " + m_nMenuId + " 二级成就枚举" + m_nMenuChildID + " 没有成就");
                return;
            }
            if (m_aRENLABEXListControl != null)
            {
                // The cell count is set to the new length and the list is scrolled back to the top
                // before the cells are rebuilt.
                m_aRENLABEXListControl.RefreshCellCount(m_ltAchievement.Count, true, true);
                m_aRENLABEXListControl.m_uiScrollView.ResetPosition();
                m_aRENLABEXListControl.Refresh(false);
            }
        }

        private void OnClickMenuChildBtn(int nMenuId,int nBtnID)
        {
            // Loads the page at once when the logic reports the pair as open; otherwise
            // OnClickMeneBtn waits on EventSecondMenuAchiievment and runs when the logic raises
            // it.
            if (m_uiLogic.IsOpenMenu(nMenuId, nBtnID))
            {
                OnClickMeneBtn(nMenuId, nBtnID);
            }
            else
            {
                m_uiLogic.EventSecondMenuAchiievment += OnClickMeneBtn;
            }
        }

        private void OnClickMeneBtn(int nMenuId,int nBtnID)
        {
            // Clearing the whole event removes the waiting handler, along with any others on it,
            // once it has run.
            m_uiLogic.EventSecondMenuAchiievment = null;
            SetUpDetails(nMenuId, nBtnID);
        }
        
        /// <summary>
        /// Selects second-level button btnIndex on first-level panel nMenuIndex and ignores indexes
        /// that are too large; for example, btnIndex 3 on a menu with three second-level ids just
        /// returns.
        /// </summary>
        private void InitMenuBtnIndex(int nMenuIndex = 0, int btnIndex = 0)
        {
            if (nMenuIndex >= m_ltMenuBtn.Count)
            {
                return;
            }
            var lt = m_uiLogic.GetSecondMenu(m_ltMenuBtn[nMenuIndex].m_nAchievementTypeId);
            if (btnIndex >= lt.Length)
            {
                return;
            }
            m_ltMenuBtn[nMenuIndex].SetClickIndex(btnIndex);
        }

        private void InitMenuBtnId(int nMenuId, int nSecondIndex  = 0)
        {
            for (int i = 0; i < m_ltMenuBtn.Count; i++)
            {
                if (m_ltMenuBtn[i].m_nAchievementTypeId == nMenuId)
                {
                    InitMenuBtnIndex(i, nSecondIndex);
                    return;
                }
            }
            // No panel has nMenuId (MenuID -1, for example), so the first button of the first
            // panel is selected.
            InitMenuBtnIndex(0,0);
        }
        /// <summary>
        /// 更新按钮界面
        /// </summary>
        private void OnClickMenuBtn(UiAchievementTitlePanel panel, bool bset)
        {
            // A bset of false means the panel was deselected; only the selection field, the table
            // layout and, outside a selection switch, the scroll position are updated.
            if (!bset)
            {
                if (m_aNewSelectMenuBtn == panel)
                {
                    m_aNewSelectMenuBtn = null;
                }
                if (m_uiAchievementTitleTable != null)
                {
                    m_uiAchievementTitleTable.repositionNow = true;
                }
                if (m_uiAchievementTitleTierScrollview != null && !bUnRefresh)
                {
                    m_uiAchievementTitleTierScrollview.ResetPosition();
                }
                return;
            }

            bUnRefresh = true;
            // The previous panel is switched off while bUnRefresh is true, so a deselect that
            // arrives here meanwhile does not reset the scroll view.
            if (m_aNewSelectMenuBtn != null && m_aNewSelectMenuBtn != panel)
            {
                m_aNewSelectMenuBtn.OnClickToggle(false);
            }
            m_aNewSelectMenuBtn = panel;
            if (m_uiLogic != null)
            {
                // Builds this panel's second-level buttons from its menu's ids and marks
                // m_nMenuChildID as the current one.
                panel.SetUpBtnPanel(m_uiLogic.GetSecondMenu(panel.m_nAchievementTypeId), 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Classify2Model.prefab",m_nMenuChildID);
            }
            if( m_uiAchievementTitleTable != null )
            {
                m_uiAchievementTitleTable.repositionNow = true;
            }
            bUnRefresh = false;
        }
        #region 成就预制物回调
        /// <summary>
        /// 获取预制物类型
        /// </summary>
        public int GetObjUiType(GameObject obj)
        {
            // Objects without an item panel count as type 1; item cells report their template's
            // is_topic, the same key SetupObj uses to dequeue.
            UiAchievementItemPanel panel = obj.GetComponent<UiAchievementItemPanel>();
            if( panel == null )
            {
                return 1;
            }
            return panel.ParamModel.TemplateDate.is_topic;
        }
        /// <summary>
        /// 加载预制物
        /// </summary>
        public GameObject SetupObj(int index)
        {
            // Indexes outside m_ltAchievement, or a list not yet loaded, give null.
            if (m_ltAchievement == null || index < 0 || index >= m_ltAchievement.Count)
            {
                return null;
            }
            GameObject go = null;
            UiAchievementItemPanel panel = null;
            if (m_aRENLABEXListControl != null)
            {
                // A pooled cell of the entry's is_topic type is reused; a prefab is instantiated
                // only when that pool is empty, with is_topic 1 choosing one layout and every
                // other value the other.
                go = m_aRENLABEXListControl.ObjDequeue(m_ltAchievement[index].TemplateDate.is_topic);
                if (go == null)
                {
                    if (m_ltAchievement[index].TemplateDate.is_topic == 1)
                    {
                        go  = m_uiLogic.AddPanelWithPathAndLoacalData(
                         "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Achievement2Model.prefab",
                         m_aRENLABEXListControl.transform);
                    }
                    else
                    {
                        go = m_uiLogic.AddPanelWithPathAndLoacalData(
                         "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Achievement3Model.prefab",
                         m_aRENLABEXListControl.transform);
                    }
                    
                   
                }

            }
            if (go != null)
            {
                panel = go.GetComponent<UiAchievementItemPanel>();
                if (panel != null)
                {
                    CAchievementBase parent = index + 1 >=  m_ltAchievement.Count ? null :  m_ltAchievement[index];
                    // A cell is drawn as selected when its achievement id matches the last clicked
                    // item.
                    bool bIsSelect = m_aSelectAchiItemParam == null ? false : m_ltAchievement[index].m_nAchievementId == m_aSelectAchiItemParam.m_nAchievementId;
                    panel.SetUp(m_ltAchievement[index], m_uiLogic,parent, bIsSelect, OnClickItemPanel);
                }
               
            }
            return go;
        }
        /// <summary>
        ///  某条成就更新
        /// </summary>
        /// <param name="nAchievementId"></param>
        private void UpdateAchievementGetAward(int nAchievementId)
        {
            // Nothing happens while the list shows no cells.
            if (m_aRENLABEXListControl != null && m_aRENLABEXListControl.LtUsed.Count > 0)
            {
                // Reloads the currently shown menu pair from the logic by passing -1, -1 to
                // SetUpDetails.
                SetUpDetails(-1, -1);
                // -1 also refreshes the red points on every menu panel.
                if (nAchievementId == -1)
                {
                    UpdateAchievementRedPoint(-1, -1);
                }
            }
        }
        /// <summary>
        /// 点击某条成就
        /// </summary>
        /// <param name="go"></param>
        private void OnClickItemPanel(GameObject go)
        {
            // Selects a clicked achievement and, for a topic with children, opens or closes those
            // children inside the flat m_ltAchievement list.
            var panel = go.GetComponent<UiAchievementItemPanel>();
            if (panel == null)
            {
                return;
            }
            bool bIsUpdate = false;
            if (m_aRENLABEXListControl != null)
            {
                // The item is found by achievement id; a cell whose id is no longer in the list is
                // ignored.
                int nPos = GetChildNum(panel.ParamModel.m_nAchievementId);
                if (nPos == -1)
                {
                    return;
                }
                m_aSelectAchiItemParam = panel.ParamModel;
                // Only topic entries with children open or close; any other click just records the
                // selection.
                if (m_ltAchievement[nPos].TemplateDate.is_topic == 0
                    || m_ltAchievement[nPos].m_ltAchievementSon == null
                    || m_ltAchievement[nPos].m_ltAchievementSon.Count == 0)
                {
                    return;
                }
                // A topic at the end of the list opens by having its children appended.
                if (nPos + 1 >= m_ltAchievement.Count)
                {
                    bIsUpdate = true;
                    m_ltAchievement.AddRange(m_ltAchievement[nPos].m_ltAchievementSon);
                }
                else
                {
                    // If the next row is one of this topic's children, the topic is open, so its
                    // children are removed and the selection cleared; otherwise they are inserted
                    // right after it. For example, [A, B] with A's children [a1, a2] becomes [A,
                    // a1, a2, B] on the first click, and the next click removes two rows at index
                    // 1, giving [A, B].
                    if (m_ltAchievement[nPos].m_ltAchievementSon.IndexOf(m_ltAchievement[nPos + 1]) != -1)
                    {
                        bIsUpdate = true;
                        m_aSelectAchiItemParam = null;
                        m_ltAchievement.RemoveRange(nPos + 1, m_ltAchievement[nPos].m_ltAchievementSon.Count);
                    }
                    else
                    {
                        for (int i = 0; i < m_ltAchievement[nPos].m_ltAchievementSon.Count; i++)
                        {
                            bIsUpdate = true;
                            m_ltAchievement.Insert(nPos + 1 + i, m_ltAchievement[nPos].m_ltAchievementSon[i]);
                        }
                    }
                }

                if (bIsUpdate)
                {
                    // The splice changed the length, so the list control gets the new cell count
                    // before it redraws.
                    m_aRENLABEXListControl.RefreshCellCount(m_ltAchievement.Count, false, true);
                    m_aRENLABEXListControl.Refresh(false);
                }
            }
        }
        /// <summary>
        /// 收起上一个选中的成就
        /// </summary>
        /// <param name="aParamModel"></param>
        /// <returns></returns>
        private bool RemoveBeforeSelectItemPanel(CAchievementBase aParamModel)
        {
            // Closes an open topic using the same checks as OnClickItemPanel and returns true only
            // when rows were removed; the list control is not refreshed here, so the caller has to
            // do that.
            if (aParamModel == null)
            {
                return false;
            }
            int nPos = GetChildNum(aParamModel.m_nAchievementId);
            if (nPos == -1)
            {
                return false;
            }
            if (m_ltAchievement[nPos].TemplateDate.is_topic == 0
                || m_ltAchievement[nPos].m_ltAchievementSon == null
                || m_ltAchievement[nPos].m_ltAchievementSon.Count == 0)
            {
                return false;
            }
            if (nPos + 1 >= m_ltAchievement.Count)
            {
                return false;
            }
            if (m_ltAchievement[nPos].m_ltAchievementSon.IndexOf(m_ltAchievement[nPos + 1]) != -1)
            {
                m_ltAchievement.RemoveRange(nPos + 1, m_ltAchievement[nPos].m_ltAchievementSon.Count);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取成就在列表中的位置
        /// </summary>
        /// <param name="nOnclickId"></param>
        /// <returns></returns>
        private int GetChildNum(int nOnclickId)
        {
            // Linear search that returns the first index with that id, or -1; m_ltAchievement must
            // be non-null.
            for (int i = 0; i < m_ltAchievement.Count; i++)
            {
                if (m_ltAchievement[i].m_nAchievementId == nOnclickId)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 移除物体
        /// </summary>
        public void RemoveObj(GameObject panel)
        {
            // Release callback for the list control, handing each cell back to the logic object
            // that created it.
            m_uiLogic.RemovePanel(panel);
        }
        #endregion
    }
}
