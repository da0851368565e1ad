/*
 * Invite popup with two toggle tabs, one for friends and one for union members. Each tab points
 * InviteDataList at the logic's list and rebuilds one invite row per entry. ShowFinished first
 * assigns FriendList, but InitUI then turns the union toggle on and loads UnionList, so the union
 * list is what appears on opening. Release puts the toggles back to friends on and union off. Rows
 * are cleared and released before every rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 邀请面板
    /// </summary>
    [BomberUiPanelEditor]
    public class UIDragonTeamInviteListDesigner : NGUIDesignerBase
    {
        #region 面板控件

        [SerializeField]
        [Header("关闭Btn")]
        /// <summary> 关闭按钮 </summary>
        private GameObject m_CloseBtn;
        [SerializeField]
        [Header("邀请列表挂点")]
        /// <summary> 邀请列表Item挂点 </summary>
        private UITable m_InviteTable;
        [SerializeField]
        [Header("邀请列滑动")]
        /// <summary> 邀请列表Scroll </summary>
        private UIScrollView m_InviteScroll;
        [SerializeField]
        [Header("好友Btn")]
        /// <summary> 好友Btn </summary>
        private UIToggle m_FriendsBtn;
        [SerializeField]
        [Header("工会成员Btn")]
        /// <summary> 工会成员Btn </summary>
        private UIToggle m_UnionMemberBtn;
        #endregion

        #region 变量
        private UIDragonTeamInviteListLogic DragonInviteLogic;
        /// <summary>
        /// These are the row panels currently built under m_InviteTable, and they are emptied
        /// through ClearList.
        /// </summary>
        private List<UIDragonInviteItemPanel> InviteList = new List<UIDragonInviteItemPanel>();
        /// <summary>
        /// This holds a reference to one of the logic's lists, not a copy, and row indexes are
        /// resolved against it.
        /// </summary>
        private List<CanRespRoleInfo> InviteDataList = new List<CanRespRoleInfo>();

        #endregion

        #region 初始化/释放
        public override void Init()
        {
            DragonInviteLogic = UiLogic as UIDragonTeamInviteListLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // This value is replaced by UnionList inside InitUI before any rows are built.
            InviteDataList = DragonInviteLogic.FriendList;
            InitUI();
            // The tab and close handlers are attached after the first rows have been built.
            InitEvents();
        }

        public override void Release()
        {
            // 是否显示工会成员列表
            if(m_UnionMemberBtn != null)
            {
                // Resetting the toggles on release brings the tab state back to friends on and
                // union off before the next opening.
                m_UnionMemberBtn.value = false;
            }
            if(m_FriendsBtn != null)
            {
                m_FriendsBtn.value = true;
            }
            base.Release();
        }
        #endregion

        /// <summary>
        /// 初始化界面
        /// </summary>
        void InitUI()
        {
            if (m_UnionMemberBtn != null)
            {
                // The union toggle is set before loading so that the selected tab matches the list
                // shown.
                m_UnionMemberBtn.value = true; // 默认显示公会列表
            }
            InviteDataList = DragonInviteLogic.UnionList;
            DynamicLoadInviteItem();
        }

        #region 动态加载Item
        void DynamicLoadInviteItem()
        {
            ClearList();
            // With an empty list the old rows are still removed, but nothing is added and the
            // table is not repositioned.
            if (m_InviteTable != null && InviteDataList.Count > 0)
            {
                DelegateNGUIDesignerUpdatePanel<UIDragonInviteItemPanel> FinishedJob = (vPanel, nIndex) =>
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        // nIndex indexes the list that InviteDataList pointed to when
                        // DynamicLoadInviteItem ran.
                        vPanel.InitData(InviteDataList[nIndex]);   
                    }
                };

                ToolsForUI.AddPanelList<UIDragonInviteItemPanel>(ref InviteList, UiLogic, InviteDataList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamInvite_ListModel.prefab", m_InviteTable.transform, FinishedJob);
                // Repositioning happens after all rows exist, then the scroll view is reset to its
                // start.
                m_InviteTable.Reposition();
                if (m_InviteScroll != null)
                {
                    m_InviteScroll.ResetPosition();
                }
            }
        }
        #endregion
        #region 点击事件

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickClose(GameObject vObj)
        {
            DragonInviteLogic.Close();
        }

        /// <summary>
        /// 显示好友
        /// </summary>
        /// <param name="vObj"></param>
        private void OnShowFriends(GameObject vObj)
        {
            // The friends tab reloads from scratch on each click, so repeated clicks rebuild the
            // same rows.
            InviteDataList = DragonInviteLogic.FriendList;
            DynamicLoadInviteItem();
        }

        /// <summary>
        /// 显示工会成员
        /// </summary>
        /// <param name="vObj"></param>
        private void OnShowUnionMembers(GameObject vObj)
        {
            InviteDataList = DragonInviteLogic.UnionList;
            DynamicLoadInviteItem();
        }   
        void ClearList()
        {
            // Each removed row is passed to OnReleaseInviteItem so its Release runs before it is
            // discarded.
            ToolsForUI.ClearPanelList<UIDragonInviteItemPanel>(ref InviteList, UiLogic,OnReleaseInviteItem);
        }

        void OnReleaseInviteItem(UIDragonInviteItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }
        void InitEvents()
        {
            ToolsForUI.AddClickEvent(m_CloseBtn, OnClickClose);
            if (m_FriendsBtn != null)
            {
                // The handlers are attached to the toggles' game objects, so a tab reloads on
                // click rather than on a change of the toggle's value.
                ToolsForUI.AddClickEvent(m_FriendsBtn.gameObject, OnShowFriends);
            }
            if (m_UnionMemberBtn != null)
            {
                ToolsForUI.AddClickEvent(m_UnionMemberBtn.gameObject, OnShowUnionMembers);
            }
        }
		#endregion
	}
}
