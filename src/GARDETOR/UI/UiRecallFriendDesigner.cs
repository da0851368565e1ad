/*
 * Shows the recall-friend window: the player's invitation code, the count of bound friends, copy
 * and share actions, and a recycling list of invitation tasks. Init subscribes UpdateList to the
 * activity's recall-info event, so the label and list redraw whenever that data changes. The list
 * asks OnAddItem for each index it needs; OnAddItem reuses a queued cell or loads the row prefab,
 * then binds it to the task at that index. Release unsubscribes and returns the cells through
 * OnReleaseItemPanel.
 */
using System;
using UnityEngine;
using System.Linq;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using GARDETOR.UI;

namespace GARDETOR.UI
{
    public class UiRecallFriendDesigner : NGUIDesignerBase
    {
        [SerializeField] [Header("无限列表")]
        private RENLABEXListControl controlList;

        [SerializeField][Header("无限列表的ScrollView")]
        private UIScrollView scrollview;

        [SerializeField][Header("邀请码")]
        private UILabel m_inviteCodeL;

        [SerializeField][Header("已邀请人数")]
        private UILabel m_numInviteFriend;

        [SerializeField][Header("复制按钮")]
        GameObject m_copyBtn;

        [SerializeField][Header("分享按钮")]
        GameObject m_sharedBtn;

        [SerializeField][Header("关闭按钮")]
        GameObject m_uiBtnClose;

        [SerializeField][Header("关闭按钮 （包括回流活动主面板）")]
        GameObject m_uiBtnCloseAll;

        private UiRecallFriendLogic m_uiLogic;

        /// <summary>
        /// Created on the first share click and kept afterwards, so one share window instance
        /// serves this designer.
        /// </summary>
        private UiSharePicLogic sharePicLogic;

        public override void Init()
        {
            m_uiLogic = (UiRecallFriendLogic)UiLogic;

            if (m_uiLogic == null)
            {
                return;
            }

            // Removing before adding keeps a single subscription even when Init runs more than
            // once.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventUpdateRecallInfo -= UpdateList;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventUpdateRecallInfo += UpdateList;

            if (m_inviteCodeL != null)
            {
                m_inviteCodeL.text = m_uiLogic.BackflowReturnInfo.Code;
            }

            ToolsForUI.AddClickEvent(m_copyBtn, new UIEventListener.VoidDelegate(OnCopyBtnClick));
            ToolsForUI.AddClickEvent(m_sharedBtn, new UIEventListener.VoidDelegate(OnShareBtnClick));
            ToolsForUI.AddClickEvent(m_uiBtnClose, new UIEventListener.VoidDelegate(OnCloseBtnClick));
            ToolsForUI.AddClickEvent(m_uiBtnCloseAll, new UIEventListener.VoidDelegate(OnCloseAllBtnClick));

            UpdateList();
            base.Init();
        }

        /// <summary>
        /// Keeps the scroll list's panel 10 depth units above the given depth (for example, 5
        /// becomes 15), so its cells draw over this window.
        /// </summary>
        public void SetControlListPanelDepth(int _depth)
        {
            if (scrollview != null)
            {
                var tPanel = scrollview.GetComponent<UIPanel>();
                tPanel.depth = _depth  + 10;
            }
        }

        private void OnCopyBtnClick(GameObject go)
        {
            string tCopyText = string.Empty;
            // The code is inserted into a localized template. It is copied to the clipboard only
            // when the Android bridge instance exists, but the notice shows either way.
            tCopyText = string.Format(CTools.GetTextByStrID(90174066), m_uiLogic.BackflowReturnInfo.Code);
            if (AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.CopyTextToClipboard(tCopyText);
            }
            CGameMaster.Instance.MoudlePlay.ShowNotice(90174065,0);
        }

        private void OnShareBtnClick(GameObject go)
        {
            if (sharePicLogic == null)
            {
                sharePicLogic = new UiSharePicLogic(m_uiLogic.MoudlePlay);
            }

            // Repeat clicks are ignored while the share window is already open.
            if (sharePicLogic.IsShowing)
            {
                return;
            }
            sharePicLogic.Open(UiSharePicLogic.E_SharePicUI.RecallFriend);
        }

        void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        void OnCloseAllBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.UIBackflowActivityLogic.Close();
                m_uiLogic.Close();
            }
        }

        void UpdateList()
        {
            if (m_numInviteFriend!=null)
            {
                m_numInviteFriend.text = CTools.GetTextByStrID(90192898, m_uiLogic.BackflowReturnInfo.BindNum);
            }

            if (controlList == null)
            {
                return;
            }

            // Assigned before RefreshCellCount because the list builds its cells through this
            // delegate.
            controlList.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(OnAddItem);

            // With zero tasks no refresh is requested, so the list keeps whatever cells it last
            // had.
            if (m_uiLogic.BackflowReturnInfo.LtInvitationTaskInfo.Count > 0)
            {
                controlList.RefreshCellCount(m_uiLogic.BackflowReturnInfo.LtInvitationTaskInfo.Count, true, true);
            }
        }

        /// <summary>
        /// Returns the row for _nIndex, or null when no usable row can be built.
        /// </summary>
        private GameObject OnAddItem(int _nIndex)
        {
            GameObject cell = null;
            // 队列
            if (controlList.CellQueue.Count > 0)
            {
                // A recycled cell is reused first, which avoids loading the prefab again.
                cell = controlList.CellQueue.Dequeue();
            }

            // 加载panel，放入队列
            if (cell == null)
            {
                cell = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/FriendWindow_InvitationCodeLlistModel.prefab", controlList.transform);
            }

            if (cell != null)
            {
                // // 初始化显示
                cell.transform.localPosition = Vector3.zero;
                cell.transform.localScale = Vector3.one;

                // // 初始化单个panel
                var ItemCell = cell.GetComponent<UiRecallFriendsTaskItemPanel>();
                // A loaded object without the row component is removed rather than handed to the
                // list.
                if (ItemCell == null)
                {
                    UiLogic.RemovePanel(cell);
                    return null;
                }

                // An index past the end of the task list drops the cell instead of binding it.
                if (m_uiLogic.BackflowReturnInfo.LtInvitationTaskInfo.Count > _nIndex)
                {
                    ItemCell.Init(m_uiLogic, m_uiLogic.BackflowReturnInfo.LtInvitationTaskInfo[_nIndex]);
                }
                else
                {
                    UiLogic.RemovePanel(cell);
                    return null;
                }
            }
            return cell;
        }

        public override void Release()
        {
            if (m_uiLogic != null)
            {
                //  Cancel Event

                m_uiLogic.MoudlePlay.LogicOperateActivity.EventUpdateRecallInfo -= UpdateList;
            }
            controlList.Release(OnReleaseItemPanel);
        }

        /// <summary>
        /// Releases the row's own state before the logic removes its GameObject.
        /// </summary>
        void OnReleaseItemPanel(GameObject aObj)
        {
            var aItem = aObj.GetComponent<UiRecallFriendsTaskItemPanel>();
            if (aItem != null)
            {
                aItem.Release();
            }
            UiLogic.RemovePanel(aObj);
        }
    }
}
