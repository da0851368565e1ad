/*
 * Runs the window for picking players to @ in chat. Init takes the candidate list from
 * UiChatAtFriendLogic with an empty search string and registers OnSetUpObj as the list's cell
 * builder. It also hides the no-result tip and wires the close, find, return and confirm buttons.
 * ShowFinished clears the input and fills the list. Find replaces the list with the logic's result
 * for the typed text, and Return clears the input and reloads the empty-string query. Each cell is
 * a UiChatAtFriendItemPanel sharing this window's UiLogic, and it reports toggles back to that
 * logic object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiChatAtFriendDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("输入框")]
        private UIInput m_uiInputBox;
        [SerializeField]
        [Header("ListControl")]
        private RENLABEXListControl m_listControl;
        [SerializeField]
        [Header("点击关闭")]
        private GameObject m_objClose;
        [SerializeField]
        [Header("点击查找")]
        private GameObject m_objFind;
        [SerializeField]
        [Header("点击返回")]
        private GameObject m_objReturn;
        [SerializeField]
        [Header("点击确定")]
        private GameObject m_objSure;
        [SerializeField]
        [Header("提示")]
        private GameObject m_objTips;

        /// <summary>
        /// Null when UiLogic is not a UiChatAtFriendLogic; then Init loads no list, and Close and
        /// Sure do nothing.
        /// </summary>
        private UiChatAtFriendLogic m_iUiLogic;
        /// <summary>
        /// 符合结果的@玩家列表
        /// </summary>
        private List<CAtRoleInfo> ltAtRoleInfos = new List<CAtRoleInfo>();

        public override void Init()
        {
            base.Init();

            m_iUiLogic = UiLogic as UiChatAtFriendLogic;
            if (m_iUiLogic != null)
            {
                // An empty query string is the same one Return uses to restore the list after a
                // search.
                ltAtRoleInfos = m_iUiLogic.GetAtRoleInfosByStr(string.Empty);
            }

            if (m_listControl != null)
            {
                // The list control calls OnSetUpObj with each index it needs a cell for.
                m_listControl.EventSetupObj = OnSetUpObj;
            }

            CTools.SetActive(m_objTips, false);

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objFind, OnClickFind);
            ToolsForUI.AddClickEvent(m_objReturn, OnClickReturn);
            ToolsForUI.AddClickEvent(m_objSure, OnClickSure);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Only the input text is cleared here; the list is built from whatever ltAtRoleInfos
            // currently holds.
            m_uiInputBox.value = string.Empty;
            
            InitTheDesigner();
        }

        public override void Release()
        {
            if (m_listControl != null)
            {
                // The cell builder is unhooked before the control is released and before
                // ltAtRoleInfos is set to null.
                m_listControl.EventSetupObj = null;
                m_listControl.Release(UiLogic);
            }

            ltAtRoleInfos = null;
            m_iUiLogic = null;
            base.Release();
        }

        private void InitTheDesigner()
        {
            // A null or empty list skips the refresh, so the control keeps the cell count it had
            // before.
            if (m_listControl != null && ltAtRoleInfos != null && ltAtRoleInfos.Count > 0)
            {
                m_listControl.RefreshCellCount(ltAtRoleInfos.Count, true, true);
                m_listControl.Refresh(false);
            }
        }

        private GameObject OnSetUpObj(int nIndex)
        {
            if (ltAtRoleInfos != null && ltAtRoleInfos.Count > nIndex)
            {
                GameObject cellImpl = null;
                // Cells waiting in CellQueue are reused before a new prefab instance is loaded
                // under the list's transform.
                if (m_listControl.CellQueue.Count > 0)
                {
                    cellImpl = m_listControl.CellQueue.Dequeue();
                }
                else
                {
                    cellImpl = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_Check_List.prefab", m_listControl.transform);
                }
                // An index at or past the list's count, a failed load, or a prefab without
                // UiChatAtFriendItemPanel all return null, and an object without the panel is
                // removed first.
                if (cellImpl == null)
                {
                    return null;
                }

                UiChatAtFriendItemPanel itemPanel = cellImpl.GetComponent<UiChatAtFriendItemPanel>();
                if (itemPanel == null)
                {
                    UiLogic.RemovePanel(cellImpl);
                    return null;
                }

                // UiLogic must be set before Init, because the item's Init casts it to get the
                // logic that receives toggle changes.
                itemPanel.UiLogic = UiLogic;
                itemPanel.Init();
                itemPanel.SetData(ltAtRoleInfos[nIndex]);

                return cellImpl;
            }

            return null;
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        /// <param name="go"></param>
        private void OnClickClose(GameObject go)
        {
            CTools.SetActive(m_objTips, false);

            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// 查找按钮点击事件
        /// </summary>
        /// <param name="go"></param>
        private void OnClickFind(GameObject go)
        {
            ltAtRoleInfos.Clear();
            string strID = m_uiInputBox.value;
            ltAtRoleInfos = m_iUiLogic.GetAtRoleInfosByStr(strID);
            if (m_listControl != null && ltAtRoleInfos != null)
            {
                // The tip shows only for an empty result, and unlike Return the list is refreshed
                // even when the count is zero.
                CTools.SetActive(m_objTips, ltAtRoleInfos.Count == 0);
                m_listControl.RefreshCellCount(ltAtRoleInfos.Count, true, true);
                m_listControl.Refresh(false);
            }
           
        }

        /// <summary>
        /// 返回按钮点击处理
        /// </summary>
        /// <param name="go"></param>
        private void OnClickReturn(GameObject go)
        {
            // Hides the tip, empties the input and reloads the empty-string query; if that returns
            // nothing, the list is not refreshed.
            CTools.SetActive(m_objTips, false);
            ltAtRoleInfos.Clear();
            m_uiInputBox.value = string.Empty;
            ltAtRoleInfos = m_iUiLogic.GetAtRoleInfosByStr(string.Empty);
            if (m_listControl != null && ltAtRoleInfos != null && ltAtRoleInfos.Count > 0)
            {
                m_listControl.RefreshCellCount(ltAtRoleInfos.Count, true, true);
                m_listControl.Refresh(false);
            }
        }

        private void OnClickSure(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // GetAtRolesCallBack runs before Close, while the window is still open.
                m_iUiLogic.GetAtRolesCallBack();
                m_iUiLogic.Close();
            }
        }
    }
}
