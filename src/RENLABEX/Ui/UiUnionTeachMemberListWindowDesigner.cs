/*
 * Shows the union teaching member list through a RENLABEXListControl that builds rows through
 * delegates. Init wires the control's setup delegates, the close button and the
 * EventTranerInfoList subscription. SetMemberList sizes the control to the member count. SetupObj
 * binds a row for an index, and SetupCallback refreshes its sex sprite. Release unsubscribes and
 * gives the control OnReleaseListControlPanel to dispose of each row.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.UI;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
	#region no editor
	public class UiUnionTeachMemberListWindowDesigner : NGUIDesignerBase
	{
		#region 控件变量

        /// <summary>
        /// 关闭按钮
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("关闭按钮")]
		private GameObject m_uiCloseBtn;

        /// <summary>
        /// 列表的UIScrollView
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("列表的UIScrollView")]
		private UIScrollView m_uiScrollView;

        /// <summary>
        /// listControl
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("listControl")]
		private RENLABEXListControl m_uiListControl;

        /// <summary>
        /// 没有列表的挂点文字
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("没有列表的挂点文字")]
		private GameObject m_uiNotHaveMemberObj;

        /// <summary>
        /// 传到次数
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("传到次数")]
		private UILabel m_uiTranCount;
		#endregion

        #region 自己添加的变量
        UiUnionTeachMemberListLogic m_uiLogic = null;
        #endregion
		#region "UI面板函数回调"
        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionTeachMemberListLogic;
            // When UiLogic is not a UiUnionTeachMemberListLogic, Init returns before anything is
            // wired and before base.Init runs.
            if (m_uiLogic == null)
            {
                return;
            }

            if (m_uiListControl != null && m_uiScrollView != null)
            {
                m_uiListControl.m_uiScrollView = m_uiScrollView;
                // The delegates are wired only when both the list control and the scroll view are
                // assigned.
                m_uiListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(SetupObj);
                m_uiListControl.EventSetupObjCallback = new RENLABEXListControl.DelegateSetupObjCallback(SetupCallback);
            }
            ToolsForUI.AddClickEvent( m_uiCloseBtn, OnClickCloseBtn );

            // Later list updates from LogicUnion redraw the list through SetMemberList until
            // Release unsubscribes.
            m_uiLogic.MoudlePlay.LogicUnion.EventTranerInfoList += SetMemberList;
            base.Init();
        }

		public override void ShowFinished()
		{
			base.ShowFinished ();

			// The list LogicUnion already holds is drawn at once, without waiting for the next
			// list event.
			if(m_uiLogic.MoudlePlay.LogicUnion.TranerInfoList != null)
			{
				SetMemberList (m_uiLogic.MoudlePlay.LogicUnion.TranerInfoList);
			}

			if(m_uiTranCount != null && m_uiLogic.MoudlePlay.LogicUnion.UnionTeachInfo != null)
			{
                // Uses the same text id and arguments as the request list window: the player's
                // TeacherTimes and the value of Getteach_times_teacher(-1).
                m_uiTranCount.text = CTools.GetTextByStrID(90095451, m_uiLogic.MoudlePlay.LogicUnion.UnionTeachInfo.TeacherTimes, CGameMaster.Instance.MoudlePlay.LogicUnion.Getteach_times_teacher(-1));
			}
		}

		/// <summary>
		/// 释放面板
		/// </summary>
		public override void Release()
		{
            m_uiLogic.MoudlePlay.LogicUnion.EventTranerInfoList -= SetMemberList;
            if (m_uiListControl != null)
            {
                m_uiListControl.Release(OnReleaseListControlPanel);
            }

            base.Release();
		}
		#endregion

        private void OnReleaseListControlPanel(GameObject go)
        {
            // The row script is released before its object is removed through the logic.
            UiunionTeachMemberItemPanel itemPanel = go.GetComponent<UiunionTeachMemberItemPanel>();
            if (itemPanel != null)
            {
                itemPanel.Release();
            }

            m_uiLogic.RemovePanel(go);
        }

        #region "Set UI"
        //列表
        private void SetMemberList(List<TranerInfo> tranerInfo)
        {
            if (tranerInfo != null)
            {
                int ncount = tranerInfo.Count;
                if (m_uiListControl != null)
                {
                    // A count of 0 still resizes and refreshes the control, and it also shows the
                    // empty-list marker.
                    m_uiListControl.RefreshCellCount(ncount, true, true);
                    m_uiListControl.Refresh(true);
                }
                SetHaveNoApply(ncount == 0);
            }
            else
            {
                // A null list is treated like an empty one and shows the empty-list marker.
                SetHaveNoApply(true);
            }
        }


		#region "没有申请"
		private void SetHaveNoApply(bool state)
		{
			if (m_uiNotHaveMemberObj != null)
			{
				CommonDesigner.SetObjectVisable (m_uiNotHaveMemberObj, state);
			}
		}
		#endregion

        #endregion
		#region "动态创建List"
		//设置列表中的一项
		private GameObject SetupObj(int nindex)
		{
			if(m_uiLogic == null && m_uiListControl == null && m_uiScrollView == null)
			{
				return null;
			}

			//所有的数据
			List<TranerInfo> memberInfo = m_uiLogic.MoudlePlay.LogicUnion.TranerInfoList;

			//创建
			GameObject itemobj = null;
			// A pooled cell from CellQueue is reused before a new one is instantiated from the
			// prefab under the list control.
			if(m_uiListControl.CellQueue.Count > 0)
			{
				itemobj = m_uiListControl.CellQueue.Dequeue();
			}else
			{
                itemobj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeach_MemberListModel.prefab", m_uiListControl.transform);
			}

			//设置
			if(itemobj != null)
			{
				UiunionTeachMemberItemPanel itemscript = itemobj.GetComponent<UiunionTeachMemberItemPanel>() as UiunionTeachMemberItemPanel;
				if(itemscript != null)
				{
					itemscript.UiLogic = m_uiLogic;
					// Init runs on every setup, reused cells included, before SetData binds the
					// member at nindex.
					itemscript.Init();
					itemscript.SetData(memberInfo[nindex]);
				}
				return itemobj;
			}else
			{
				// A missing row object is thrown as an exception instead of being returned as
				// null.
				throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeach_MemberListModel.prefabnot found!!!");
			}
		}

		private void SetupCallback(GameObject obj)
		{
			if (obj != null)
			{
				UiunionTeachMemberItemPanel itemscript = obj.GetComponent<UiunionTeachMemberItemPanel>();

				if (itemscript != null)
				{
					// Only the row's sex sprite is refreshed in this step.
					itemscript.SetSexSprite();
				}
			}
		}

		#endregion
		#region "Button"
        private void OnClickCloseBtn(GameObject go)
        {
            if(m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }
		#endregion
	}
	#endregion
}
