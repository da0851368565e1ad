/*
 * A picker window lists role entries from one of three sources (friends, union members, others),
 * lets the user filter them by name and forwards the selection to the window logic. Init wires the
 * buttons and toggles and loads the friend source without drawing it. ShowFinished then draws that
 * source, or shows the tip when it is empty. The list control asks OnSetUpObj for a cell per
 * index, and each cell binds to the entry at that index in ltAtRoleInfos. Find replaces that field
 * with a filtered copy, Return restores the current source's list, and Sure hands off to
 * SendAtRoleEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using static RENLABEX.Game.CLogicOperateActivity;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiConfessionAtFriendDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Names the source currently shown, so that Return knows which list to restore. None is
        /// only the field's default before Init sets Friend.
        /// </summary>
        public enum E_ToggleType
        {
            None,
            Friend,
            Union,
            Other,
        }

        [SerializeField]
        [Header("好友toggle")]
        UIToggle m_uiToggleFriend;
        [SerializeField]
        [Header("帮众toggle")]
        UIToggle m_uiToggleUnion;
        [SerializeField]
        [Header("其他toggle")]
        UIToggle m_uiToggleOther;
        [SerializeField]
        [Header("输入框")]
        UIInput m_uiInputBox;
        [SerializeField]
        [Header("ListControl")]
        RENLABEXListControl m_listControl;
        [SerializeField]
        [Header("点击关闭")]
        GameObject m_objClose;
        [SerializeField]
        [Header("点击查找")]
        GameObject m_objFind;
        [SerializeField]
        [Header("点击返回")]
        GameObject m_objReturn;
        [SerializeField]
        [Header("点击确定")]
        GameObject m_objSure;
        [SerializeField]
        [Header("提示")]
        GameObject m_objTips;

        /// <summary>
        /// Comes from an as cast, so it is null when UiLogic is some other logic type. Close and
        /// Sure check for that.
        /// </summary>
        UiConfessionWallAtFriendLogic m_uiLogic;
        /// <summary>
        /// The list the cells are built from: either the logic's list for the current toggle or a
        /// filtered list from the last search. Cell indices always refer to this field.
        /// </summary>
        List<Game.CLogicOperateActivity.CAtRoleInfo> ltAtRoleInfos;
        E_ToggleType m_eToggleType;

        public override void Init()
        {
            base.Init();

            m_uiLogic = UiLogic as UiConfessionWallAtFriendLogic;

            if (m_listControl != null)
            {
                // From here on the list control builds or reuses every visible cell by calling
                // OnSetUpObj with its index.
                m_listControl.EventSetupObj = OnSetUpObj;
            }

            m_uiInputBox.value = string.Empty;
            CTools.SetActive(m_objTips, false);

            ToolsForUI.AddClickEvent(m_objClose, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_objFind, OnFindBtnClick);
            ToolsForUI.AddClickEvent(m_objReturn, OnReturnBtnClick);
            ToolsForUI.AddClickEvent(m_objSure, OnSureBtnClick);
            ToolsForUI.AddClickEvent(m_uiToggleFriend, OnFriendToggleClick);
            ToolsForUI.AddClickEvent(m_uiToggleUnion, OnUnionToggleClick);
            ToolsForUI.AddClickEvent(m_uiToggleOther, OnOtherToggleClick);

            if (m_uiToggleFriend != null)
            {
                // Only marks the friend toggle as on. The null argument below makes the handler
                // load friend data without redrawing, because ShowFinished does the first draw.
                m_uiToggleFriend.Set(true);
            }
            OnFriendToggleClick(null);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            InitTheDesigner();
        }

        public override void Release()
        {
            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = null;
                // The setup callback is cleared before the control is released, so no late cell
                // request can reach this designer.
                m_listControl.Release(UiLogic);
            }
            base.Release();
        }

        /// <summary>
        /// Draws whatever Init loaded. A non-empty list sets the cell count and refreshes; an empty
        /// or null list only reveals the tip, which Init had hidden.
        /// </summary>
        void InitTheDesigner()
        {
            if (m_listControl != null)
            {
                if (ltAtRoleInfos != null
                    && ltAtRoleInfos.Count > 0)
                {
                    m_listControl.RefreshCellCount(ltAtRoleInfos.Count, true, true);
                    m_listControl.Refresh(false);
                }
                else
                {
                    CTools.SetActive(m_objTips, true);
                }
            }
        }

        /// <summary>
        /// Returns the cell for nIndex, or null when the index is past the list. It reuses a queued
        /// cell when one exists, otherwise it loads the row prefab under the list control. A prefab
        /// without an item panel is removed again and yields null. Every cell, reused or new, gets
        /// Init and SetData, so a recycled row shows the entry at its new index.
        /// </summary>
        GameObject OnSetUpObj(int nIndex)
        {
            if (ltAtRoleInfos != null
                && ltAtRoleInfos.Count > nIndex)
            {
                GameObject obj = null;
                if (m_listControl.CellQueue.Count > 0)
                {
                    obj = m_listControl.CellQueue.Dequeue();
                }
                else
                {
                    string path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ConfessionWall_Check_List.prefab";
                    obj = UiLogic.AddPanelWithPathAndLoacalData(path, m_listControl.transform);
                }
                if (obj == null)
                {
                    return null;
                }
                UiConfessionAtFriendItemPanel subPanel = obj.GetComponent<UiConfessionAtFriendItemPanel>();
                if (subPanel == null)
                {
                    UiLogic.RemovePanel(obj);
                    return null;
                }
                subPanel.UiLogic = UiLogic;
                subPanel.Init();
                subPanel.SetData(ltAtRoleInfos[nIndex]);

                return obj;
            }

            return null;
        }

        /// <summary>
        /// Keeps the entries whose RoleName contains inputStr, using case-sensitive ordinal
        /// matching. For names Alan, alex and Bob, the input "Al" returns only Alan. It scans the
        /// list currently shown, so a second search narrows the result of the first.
        /// </summary>
        public List<Game.CLogicOperateActivity.CAtRoleInfo> GetAtRoleInfosByStr(string inputStr)
        {
            List<Game.CLogicOperateActivity.CAtRoleInfo> ltResult = new List<Game.CLogicOperateActivity.CAtRoleInfo>();
            for (int i = 0; i < ltAtRoleInfos.Count; i++)
            {
                if (ltAtRoleInfos[i].RoleName.Contains(inputStr))
                {
                    ltResult.Add(ltAtRoleInfos[i]);
                }
            }

            return ltResult;
        }

        #region Event
        void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        void OnFindBtnClick(GameObject go)
        {
            string inputStr = m_uiInputBox.value;
            // An empty search box does nothing and leaves the current list as it is.
            if (string.IsNullOrEmpty(inputStr))
            {
                return;
            }
            ltAtRoleInfos = GetAtRoleInfosByStr(inputStr);
            if (m_listControl != null
                && ltAtRoleInfos != null)
            {
                // A search with no match shows the tip and sets the cell count to 0, which empties
                // the list.
                CTools.SetActive(m_objTips, ltAtRoleInfos.Count == 0);
                m_listControl.RefreshCellCount(ltAtRoleInfos.Count, true, true);
                m_listControl.Refresh(false);
            }
        }

        void OnReturnBtnClick(GameObject go)
        {
            m_uiInputBox.value = string.Empty;
            CTools.SetActive(m_objTips, false);
            // Restores the full list of the remembered source and discards any search result.
            switch (m_eToggleType)
            {
                case E_ToggleType.Friend:
                    ltAtRoleInfos = m_uiLogic.ConfessionAtFriendInfo.LtFriendRoles;
                    break;
                case E_ToggleType.Union:
                    ltAtRoleInfos = m_uiLogic.ConfessionAtFriendInfo.LtUnionRoles;
                    break;
                case E_ToggleType.Other:
                    ltAtRoleInfos = m_uiLogic.ConfessionAtFriendInfo.LtOtherRoles;
                    break;
            }
            // The list is redrawn only when the restored source has entries.
            if (m_listControl != null
                && ltAtRoleInfos != null
                && ltAtRoleInfos.Count > 0)
            {
                m_listControl.RefreshCellCount(ltAtRoleInfos.Count, true, true);
                m_listControl.Refresh(false);
            }
        }

        void OnSureBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                // The choices themselves were already reported to the logic row by row through
                // SelectRole; this only asks the logic to send them.
                m_uiLogic.SendAtRoleEvent();
            }
        }

        /// <summary>
        /// The toggle handlers swap the data source and redraw the list on a user click; the
        /// direct call from Init only swaps the data, and ShowFinished draws it.
        /// </summary>
        void OnFriendToggleClick(GameObject go)
        {
            m_eToggleType = E_ToggleType.Friend;
            ltAtRoleInfos = m_uiLogic.ConfessionAtFriendInfo.LtFriendRoles;
            if (go != null)
            {
                RefreshToggleList();
            }
        }
        void OnUnionToggleClick(GameObject go)
        {
            m_eToggleType = E_ToggleType.Union;
            ltAtRoleInfos = m_uiLogic.ConfessionAtFriendInfo.LtUnionRoles;
            RefreshToggleList();
        }
        void OnOtherToggleClick(GameObject go)
        {
            m_eToggleType = E_ToggleType.Other;
            ltAtRoleInfos = m_uiLogic.ConfessionAtFriendInfo.LtOtherRoles;
            RefreshToggleList();
        }

        private void RefreshToggleList()
        {
            // A null list counts as empty: the tip is shown and a cell count of 0 is passed, so
            // the previous rows disappear.
            CTools.SetActive(m_objTips, ltAtRoleInfos == null || ltAtRoleInfos.Count == 0);
            if (m_listControl != null)
            {
                m_listControl.RefreshCellCount(ltAtRoleInfos != null ? ltAtRoleInfos.Count : 0, true, true);
                m_listControl.Refresh(false);
            }
        }
        #endregion
    }
}
