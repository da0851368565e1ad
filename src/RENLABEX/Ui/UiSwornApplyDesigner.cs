/*
 * List panel showing either applications to the player's dragon team or invite entries, chosen by
 * the logic's m_eSwornApplyType (Apply or Invite). Init subscribes to the logic's two list events,
 * and Release clears the row panels and unsubscribes. SetUp fills the title, toggles the mode
 * switches and builds the rows before configuring the one-click buttons, which read the row count.
 * UpdateApplyList rebuilds every row from ArrApplyPlayerParam, each row reporting clicks as a role
 * id to PlayerDispose. UpdateInviteList only recomputes the grey state of the invite-all button
 * from the existing rows.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSwornApplyDesigner : NGUIDesignerBase {
        [SerializeField]
        [Tooltip("列表的挂点")]
        private UITable m_uiTable = null;
        [SerializeField]
        [Tooltip("列表的ScrollView")]
        private UIScrollView m_uiScrollView = null;
        [SerializeField]
        [Tooltip("寻龙团的名字")]
        private UILabel m_uiDragonTeamName = null;
        [SerializeField]
        [Tooltip("没有寻龙团申请信息的文本")]
        private UILabel m_uiNoHasApplyLabel = null;
        
        [Header("开关")]
        [SerializeField]
        [Tooltip("申请的开关")]
        private GameObject m_uiApplySwitch = null;

        [SerializeField]
        [Tooltip("邀请的开关")]
        private GameObject m_uiInviteSwitch=null ;
        [SerializeField]
        [Tooltip("没有申请列表的显示UI")]
        private GameObject m_uiNoHasApplySwitch = null;
        
        [Header("按钮")]
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiColseBtn = null;
        [SerializeField]
        [Tooltip("一键通过")]
        private UiSwornBtn m_uiApplyAll = null;

        [SerializeField]
        [Tooltip("一键邀请")]
        private UiSwornBtn m_uiInviteAll = null;

        /// <summary>
        /// Stays null until the first UpdateApplyList, which always assigns a new list; code
        /// reading Count must run after that.
        /// </summary>
        private List<UiSwornApplyPanel> m_ltSwornApplyPanel = null;

        private UiSwornApplyLogic m_iUiLogic = null;
       
        public override void Init()
        {
            // The as-cast leaves null for another logic type, in which case no events are
            // subscribed and SetUp never runs.
            m_iUiLogic = base.UiLogic as UiSwornApplyLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateApplyList += UpdateApplyList;
                m_iUiLogic.EventUpdateInviteList += UpdateInviteList;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                SetUp();
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                // Row cleanup and unsubscribing happen only when the logic exists, matching the
                // condition used in Init.
                ToolsForUI.ClearPanelList<UiSwornApplyPanel>(ref m_ltSwornApplyPanel, m_iUiLogic);
                m_iUiLogic.EventUpdateApplyList -= UpdateApplyList;
                m_iUiLogic.EventUpdateInviteList -= UpdateInviteList;
            }
            base.Release();
        }

        #region 方法
        private void SetUp()
        {
            if(m_uiDragonTeamName != null && m_iUiLogic.MoudlePlay.RoleInfo.DragonGroupMajorInfo != null)
            { 
                // The team name is formatted into a table text; the label is left untouched when
                // there is no team info.
                m_uiDragonTeamName.text = CTools.GetTextByStrID(90095815, new string[] { m_iUiLogic.MoudlePlay.RoleInfo.DragonGroupMajorInfo.groupName });
            }
            // In Apply or Invite mode exactly one switch is visible; any other mode hides both.
            CommonDesigner.SetObjectVisable(m_uiApplySwitch, m_iUiLogic.m_eSwornApplyType == SwornApplyType.Apply);
            CommonDesigner.SetObjectVisable(m_uiInviteSwitch, m_iUiLogic.m_eSwornApplyType == SwornApplyType.Invite);
            
            if (m_uiNoHasApplyLabel != null)
            {
                // The empty-list text differs by mode.
                m_uiNoHasApplyLabel.text = CTools.GetTextByStrID(m_iUiLogic.m_eSwornApplyType == SwornApplyType.Apply ? 90095986 : 90095985);
            }
            // This must come before the button setup below, since those calls read
            // m_ltSwornApplyPanel.Count and the list is null before the first rebuild.
            UpdateApplyList();
            
            if (m_uiColseBtn != null)
            { 
                UIEventListener.Get(m_uiColseBtn).onClick = OnClickClose;
            }
            if (m_uiApplyAll != null)
            {
                // Each one-click button receives whether its mode is active, its click handler,
                // and whether the row list is empty.
                m_uiApplyAll.SetUp(m_iUiLogic.m_eSwornApplyType == SwornApplyType.Apply, OnClickApplyAll, m_ltSwornApplyPanel.Count == 0);
            }
            if (m_uiInviteAll != null)
            {
                m_uiInviteAll.SetUp(m_iUiLogic.m_eSwornApplyType == SwornApplyType.Invite, OnClickInviteAll, m_ltSwornApplyPanel.Count == 0);
            }
            if (m_iUiLogic.m_eSwornApplyType == SwornApplyType.Invite)
            {
                UpdateInviteList();
            }
        }
       
        private void OnClickInviteAll(GameObject go)
        {
            // The invite-all and apply-all buttons both call AllDispose; the logic's mode decides
            // what it does.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.AllDispose();
            }
        }
        private void OnClickClose(GameObject go)
        { 
            if (m_iUiLogic != null)
            { 
                m_iUiLogic.Close();
            }
        }
        private void OnClickApplyAll(GameObject go)
        { 
            if (m_iUiLogic != null)
            { 
                m_iUiLogic.AllDispose();
            }
        }
       
        private void UpdateInviteList()
        {
            // Starts grey and turns active at the first row whose UpdateInviteState returns false.
            // UpdateInviteState is evaluated before the flag test, so every row is still updated.
            // For example, rows returning true, false, true leave the button active; an empty or
            // null list keeps it grey.
            bool bTempGray = true;
            if (m_ltSwornApplyPanel != null)
            {
                for (int i = 0; i < m_ltSwornApplyPanel.Count; i++)
                {
                    if (m_ltSwornApplyPanel[i].UpdateInviteState() == false && bTempGray)
                    {
                        bTempGray = false;
                    }
                }
            }
            if (m_uiInviteAll != null)
            {
                m_uiInviteAll.UpdateBtnGray(bTempGray);
            }
        }
        private void UpdateApplyList()
        {
            // Existing rows are released and a fresh list created on every update, so rows are
            // never patched in place.
            ToolsForUI.ClearPanelList<UiSwornApplyPanel>(ref m_ltSwornApplyPanel, m_iUiLogic);
            m_ltSwornApplyPanel = new List<UiSwornApplyPanel>();
            // With no entries only the empty-state UI is shown; the apply-all button is then
            // greyed below because the new list is empty.
            if (m_iUiLogic.ArrApplyPlayerParam == null || m_iUiLogic.ArrApplyPlayerParam.Count == 0)
            { 
                //检查是有想加入自己寻龙团的玩家列表
                CommonDesigner.SetObjectVisable(m_uiNoHasApplySwitch, true);
            }
            else
            {
                if (m_uiTable != null)
                {
                    GameObject oItem = null;
                    UiSwornApplyPanel tmpPanel = null;
                    // Row action buttons are shown only in Apply mode.
                    bool bBtnVisable = m_iUiLogic.m_eSwornApplyType == SwornApplyType.Apply;
                    for (int i = 0; i < m_iUiLogic.ArrApplyPlayerParam.Count; i++)
                    {
                        oItem = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/SwornBrotherApply_ApplyModel.prefab", m_uiTable.transform);
                        if (oItem == null)
                        { 
                            // A failed load stops the loop, so the remaining entries get no rows.
                            break;
                        }
                        tmpPanel = oItem.GetComponent<UiSwornApplyPanel>();
                        if (tmpPanel == null)
                        { 
                            // A row without the panel component is removed and skipped, so the row
                            // count can be lower than the number of entries.
                            m_iUiLogic.RemovePanel(oItem);
                            continue;
                        }
                        // UiLogic is assigned before Init so the row can use it during
                        // initialisation; clicks come back through OnClickApplye.
                        tmpPanel.UiLogic = base.UiLogic;
                        tmpPanel.Init();
                        tmpPanel.SetUp(m_iUiLogic.ArrApplyPlayerParam[i], OnClickApplye);
                        tmpPanel.SetBtnActive(bBtnVisable);
                        m_ltSwornApplyPanel.Add(tmpPanel);
                    }
                    // The table is repositioned after all rows are added, and the scroll view is
                    // reset to its start.
                    m_uiTable.Reposition();
                    if (m_uiScrollView != null)
                    {
                        m_uiScrollView.ResetPosition();
                    }
                    //Acitve false
                    CommonDesigner.SetObjectVisable(m_uiNoHasApplySwitch, false); 
                }
            }
            if (m_uiApplyAll != null)
            { 
                // Greyed whenever no row was created, including when every row failed to load.
                m_uiApplyAll.UpdateBtnGray(m_ltSwornApplyPanel.Count == 0);
            }
            // In Invite mode the invite-all state is recomputed from the rows just built.
            if (m_iUiLogic.m_eSwornApplyType == SwornApplyType.Invite)
            {
                UpdateInviteList();
            }
        }
        #endregion
        #region 事件
        private void OnClickApplye(int nRoleId)
        {
            if (m_iUiLogic != null)
            { 
                // The role id reported by the row is passed unchanged to the logic.
                m_iUiLogic.PlayerDispose(nRoleId);
            }
        }
        #endregion
    }//UiSwornApplyDesigner end
}//namespace Ui
