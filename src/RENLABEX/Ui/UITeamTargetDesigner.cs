/*
 * Designer for the team target picker window, with a list of target groups and a list of the
 * targets in the selected group. ShowFinished clears old rows, builds group rows from
 * TargetLogic.GroupList and target rows from GetTargetItemByGroupId, wires the buttons and
 * subscribes ChangeGroup to the logic's ChangeTargetGroup callback. When a group row changes
 * TargetLogic.TargetGroupId, that callback rebuilds only the target list. Confirm sends the
 * auto-match choice and then closes. Release unsubscribes and clears both lists.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UITeamTargetDesigner : NGUIDesignerBase
    {
        [Header("目标组列表挂点")]
        [SerializeField]
        UITable m_TargetGroupTable;

        [Header("目标列表挂点")]
        [SerializeField]
        UITable m_TargetTable;

        [Header("取消按钮")]
        [SerializeField]
        GameObject m_CancleBtn;

        [Header("确定按钮")]
        [SerializeField]
        GameObject m_ConfirmBtn;

        [Header("窗口关闭按钮")]
        [SerializeField]
        GameObject m_CloseWindowBtn;

        [Header("目标ScrollView")]
        [SerializeField]
        UIScrollView m_TargetItemScroll;
        [Header("自动匹配")]
        [SerializeField]
        UIToggle m_AutoMatchBtn;
        UITeamTargetLogic TargetLogic;
        /// <summary>
        /// These hold the row panels that exist now. ToolsForUI fills and clears the lists by ref,
        /// and each cleared row is released through OnReleaseGroup or OnReleaseTarget.
        /// </summary>
        List<UITeamGroupItemPanel> TeamGroupList = new List<UITeamGroupItemPanel>();
        List<UITeamTargetItemPanel> TeamTargetList = new List<UITeamTargetItemPanel>();
        public override void Init()
        {
            TargetLogic = UiLogic as UITeamTargetLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Clears rows left from an earlier show before rebuilding, so that the rows are not
            // duplicated.
            ClearPanels();
            InitTargetGroupUI();
            InitTargetDetailUI();
            InitClickBtn();
            RegisterEvents();
        }

        public override void Release()
        {
            ClearEvents();
            ClearPanels();
            base.Release();
        }
        void InitTargetGroupUI()
        {
            if (m_TargetGroupTable != null && TargetLogic.GroupList.Count > 0)
            {
                // Each new row gets the shared UiLogic, then Init, which casts that logic, and
                // only then InitData, because InitData reads the cast logic.
                DelegateNGUIDesignerUpdatePanel<UITeamGroupItemPanel> DelegateUpdate = (vPanel,nIndex) => {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        vPanel.InitData(TargetLogic.GroupList[nIndex]);
                    }
                    
                };
                // Creates GroupList.Count rows from the toggle-list prefab under the group table;
                // Reposition then lays them out.
                ToolsForUI.AddPanelList<UITeamGroupItemPanel>(ref TeamGroupList, UiLogic, TargetLogic.GroupList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformSelectTarget_ToggleListModel.prefab", m_TargetGroupTable.transform, DelegateUpdate);
                m_TargetGroupTable.Reposition();
            }            
        }

        void InitTargetDetailUI()
        {
            // Old target rows are cleared first because this method runs again on every group
            // change.
            ToolsForUI.ClearPanelList<UITeamTargetItemPanel>(ref TeamTargetList, UiLogic, OnReleaseTarget);
            List<TeamMatchingData> targetItems = TargetLogic.GetTargetItemByGroupId();
            if (m_TargetTable != null && targetItems.Count > 0)
            {
                DelegateNGUIDesignerUpdatePanel<UITeamTargetItemPanel> DelegateUpdate = (vPanel, nIndex) => {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();

                        vPanel.InitData(targetItems[nIndex],ClickItem);
                    }

                };
                ToolsForUI.AddPanelList<UITeamTargetItemPanel>(ref TeamTargetList, UiLogic, targetItems.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformSelectTarget_RightModel.prefab", m_TargetTable.transform, DelegateUpdate);
                if (TeamTargetList.Count > 0)
                {
                    // When the chosen group differs from the template's group, the first target is
                    // selected by default; in the template's own group no default selection is
                    // made here.
                    if (TargetLogic.TargetGroupId != TargetLogic.TargetTemplateData.GroupId)
                    {
                        TeamTargetList[0].SelectMe();
                    }
                }
                m_TargetTable.Reposition();
                if(m_TargetItemScroll != null)
                {
                    // Returns the scroll view to its start position for the rebuilt list.
                    m_TargetItemScroll.ResetPosition();
                }
            }
        }

        void InitClickBtn()
        {
            ToolsForUI.AddClickEvent(m_CancleBtn, OnClickCancleBtn);
            ToolsForUI.AddClickEvent(m_ConfirmBtn, OnClickConfrimBtn);
            if (m_CloseWindowBtn != null)
            {
                ToolsForUI.AddClickEvent(m_CloseWindowBtn, OnCloseWindow);
            }
        }

        void RegisterEvents()
        {
            // Paired with ClearEvents in Release; without that removal the logic would keep
            // calling into a released designer.
            TargetLogic.ChangeTargetGroup += ChangeGroup;
        }
        void ClearEvents()
        {
            TargetLogic.ChangeTargetGroup -= ChangeGroup;
        }

        void ChangeGroup()
        {
            ToolsForUI.ClearPanelList<UITeamTargetItemPanel>(ref TeamTargetList, UiLogic, OnReleaseTarget);
            InitTargetDetailUI();
        }
        void ClearPanels()
        {
            ToolsForUI.ClearPanelList<UITeamGroupItemPanel>(ref TeamGroupList, UiLogic, OnReleaseGroup);
            ToolsForUI.ClearPanelList<UITeamTargetItemPanel>(ref TeamTargetList, UiLogic, OnReleaseTarget);
        }

        void OnReleaseGroup(UITeamGroupItemPanel vPanel,int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }
        void OnReleaseTarget(UITeamTargetItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }


        void OnClickCancleBtn(GameObject pObj)
        {
            TargetLogic.Close();
        }

        void OnClickConfrimBtn(GameObject pObj)
        {
            bool flag = false;
            // The auto-match toggle counts only while its object is active; if it is hidden or
            // missing, false is sent.
            if (m_AutoMatchBtn != null && m_AutoMatchBtn.gameObject.activeSelf)
            {
                flag = m_AutoMatchBtn.value;
            }
            // The change request goes out first, then the window closes.
            TargetLogic.ChangeTargetUpMsg(flag);
            TargetLogic.Close();
        }
        void OnCloseWindow(GameObject pObj)
        {
            TargetLogic.Close();
        }
        /// <summary>
        /// Passed to each target row through InitData; its argument shows or hides the auto-match
        /// toggle.
        /// </summary>
        void ClickItem(bool _show)
        {
            if (m_AutoMatchBtn != null)
            {
                CTools.SetActive(m_AutoMatchBtn.gameObject, _show);
            }

        }
    }
}
