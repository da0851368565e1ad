/*
 * Shows the union teaching request list and the player's own teach count, and turns clicks and
 * server results into row changes. Init subscribes to two LogicUnion events and takes the request
 * list from UnionTeachInfo. ShowFinished writes the count label and binds one row per request
 * under the table. Release unsubscribes and destroys the rows. Accepting a row sends a request and
 * remembers that row, so a failing result can remove it later; a removal message drops the row
 * whose RoleId matches.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.UI;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiUnionTeachApplyListDesigner : NGUIDesignerBase
	{
		#region 控件变量

        /// <summary>
        /// 列表的UIScrollView
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("列表的UIScrollView")]
		private UIScrollView m_uiScrollView;

        /// <summary>
        /// 列表的UITable
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("列表的UITable")]
		private UITable m_uiTable;

        /// <summary>
        /// 本人传授次数
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("本人传授次数")]
		private UILabel SlefTeachCountLabel;
		#endregion

        #region 自己添加的变量
        UiUnionTeachApplyListLogic m_uiLogic = null;

        /// <summary>
        /// The same list object that UnionTeachInfo holds, so UpdateApplyList sees whatever it
        /// contains at the time it runs.
        /// </summary>
        List<CUnionTeachApplyMemberInfo> m_ltApplyMemberInfo = null;
        List<UiUnionTeachApplyItemPanel> m_ltApplyItemPanel = null;

        /// <summary>
        /// Set on each accept click and read by the accept-result callback, which clears it after
        /// removing the row.
        /// </summary>
        UiUnionTeachApplyItemPanel CurAcceptItemPanel = null;

        #endregion

        #region UI面板函数回调
            


        /// <summary>
        /// 初始化面板
        /// </summary>
        public override void Init()
        {
            base.Init();

            // A direct cast, so a UiLogic of any other type throws here; every later method
            // depends on m_uiLogic.
            m_uiLogic = (UiUnionTeachApplyListLogic)UiLogic;

            // Release must remove these with the same method groups, or LogicUnion keeps delegates
            // pointing into this released panel.
            m_uiLogic.MoudlePlay.LogicUnion.EvtSAcceptIsBeTranResultMsg += EvtSAcceptIsBeTranResultMsgCallBack;
            m_uiLogic.MoudlePlay.LogicUnion.EvtSRemoveInvateTranMsg826Msg += EvtSRemoveInvateTranMsg826Msg;

            m_ltApplyMemberInfo = m_uiLogic.MoudlePlay.LogicUnion.UnionTeachInfo.ApplyMemberInfoList;
        }

		public override void ShowFinished()
		{
			base.ShowFinished ();

            // Text 90095451 is formatted with the player's TeacherTimes and the value of
            // Getteach_times_teacher(-1).
            string str = GetTxtStr(90095451, m_uiLogic.MoudlePlay.LogicUnion.UnionTeachInfo.TeacherTimes, CGameMaster.Instance.MoudlePlay.LogicUnion.Getteach_times_teacher(-1));
            SetSlefTeachCountLabel(str);
            UpdateApplyList();

            if(m_uiScrollView != null)
            {
                // Runs after the rows are bound and laid out, so the scroll position is reset
                // against the new content.
                m_uiScrollView.ResetPosition();
            }
        }

		/// <summary>
		/// 释放面板
		/// </summary>
		public override void Release()
		{
            // Unsubscribing before the rows are cleared keeps a late message from reaching rows
            // that are being destroyed.
            m_uiLogic.MoudlePlay.LogicUnion.EvtSAcceptIsBeTranResultMsg -= EvtSAcceptIsBeTranResultMsgCallBack;
            m_uiLogic.MoudlePlay.LogicUnion.EvtSRemoveInvateTranMsg826Msg -= EvtSRemoveInvateTranMsg826Msg;

            ClearPanelList();

			base.Release ();
		}
		#endregion

        #region "工具"
        /// <summary>
        /// 获得文字ID内容的字符串
        /// </summary>
        private string GetTxtStr(int _txtId, params object[] param)
        {
            if(AData<TxtData>.Dict.ContainsKey(_txtId))
            {
                return string.Format(AData<TxtData>.Dict[_txtId].Txt, param);
            }
            return string.Empty;
        }


        /// <summary>
        /// 更新申请列表ui
        /// </summary>
        private void UpdateApplyList()
        {
            if(m_uiTable == null)
            {
                return;
            }
            if(m_ltApplyItemPanel == null)
            {
                m_ltApplyItemPanel = new List<UiUnionTeachApplyItemPanel>();
            }

            // Row i is reused when one already exists at that index; otherwise a new one is
            // instantiated. The row is released first, which clears its click handler, so the +=
            // below leaves one handler per binding.
            for (int i = 0; i < m_ltApplyMemberInfo.Count; i++)
            {
                UiUnionTeachApplyItemPanel itemPanel = null;
                if (m_ltApplyItemPanel != null && m_ltApplyItemPanel.Count > i)
                {
                    itemPanel = m_ltApplyItemPanel[i];
                }
                else
                {
                    itemPanel = CreateApplyItemPanel();
                    itemPanel.ParentLogic = m_uiLogic;
                }

                if (itemPanel != null)
                {
                    itemPanel.Release();
                    itemPanel.UiLogic = UiLogic;
                    itemPanel.SetData(m_ltApplyMemberInfo[i]);
                    itemPanel.EvtOnClickAcceptBtn += OnClickAcceptBtn;
                    m_ltApplyItemPanel.Add(itemPanel);
                }

            }

            // Lays the rows out again once all of them are bound.
            m_uiTable.Reposition();
        }


        private UiUnionTeachApplyItemPanel CreateApplyItemPanel()
        {
            // The row prefab is placed under the table with zero local position and unit scale, so
            // the table alone decides its layout.
            GameObject obj = m_uiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeachInvite_ListModel.prefab", m_uiTable.transform);
            if (obj != null)
            {
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // Returns null when either the object or its UiUnionTeachApplyItemPanel component
                // is missing.
                UiUnionTeachApplyItemPanel panel = obj.GetComponent(typeof(UiUnionTeachApplyItemPanel)) as UiUnionTeachApplyItemPanel;
                if (panel != null)
                {
                    return panel;
                }
            }
            return null;
        }

        private void RemovePanelItem(UiUnionTeachApplyItemPanel _panel)
        {
            if(_panel != null)
            {
                // The row is released before removal, so its click handler is cleared first. The
                // table is then laid out again to close the gap.
                _panel.Release();
                m_uiLogic.RemovePanel(_panel.gameObject);
            }

            if(m_uiTable != null)
            {
                m_uiTable.Reposition();
            }
        }

        private void ClearPanelList()
        {
            if (m_ltApplyItemPanel != null)
            {
                for(int i = 0; i < m_ltApplyItemPanel.Count; i++)
                {
                    RemovePanelItem(m_ltApplyItemPanel[i]);
                }

                // Emptying the list after each row is removed means the next UpdateApplyList
                // creates fresh rows.
                m_ltApplyItemPanel.Clear();
            }
        }
        #endregion

		#region "Button逻辑"
        [BomberUiMethodEditor]
        private void OnClickCloseBtn()
        {
            m_uiLogic.Close();
        }
        [BomberUiMethodEditor]
        private void OnClickHelpBtn()
        {
            m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.consignment_traning);
        }

        [BomberUiMethodEditor]
        private void OnClickClearBtn()
        {
            // The rows are removed locally at once, and the server is asked to empty the invite
            // list.
            ClearPanelList();
            m_uiLogic.MoudlePlay.LogicUnion.SendCEmptyInviteList803();
        }

        //每个申请item面板的 “接受” or “传授” 按钮点击
        private void OnClickAcceptBtn( UiUnionTeachApplyItemPanel _panel)
        {
            CurAcceptItemPanel = _panel;
            // A row without data reports -1 and is ignored. Otherwise the request is sent with
            // that role id and the window closes without waiting for the result.
            if(_panel.RoleId != -1)
            {
                m_uiLogic.MoudlePlay.LogicUnion.SendCAcceptIsBeTranMsg806( _panel.RoleId );
                m_uiLogic.Close();
            }
        }

        /// <summary>
        /// 传授判定结果:true传授师门师徒关系正常   false师徒关系异常
        /// </summary>
        /// <param name="_bool"></param>
        private void EvtSAcceptIsBeTranResultMsgCallBack(bool _bool)
        {
            //师徒关系异常移除掉这一项
            if(!_bool)
            {
                // A false result removes the row the player clicked last; a true result leaves the
                // list unchanged.
                RemovePanelItem( CurAcceptItemPanel );
                CurAcceptItemPanel = null;
            }
        }

        /// <summary>
        /// 清除掉列表中的一个人
        /// </summary>
        /// <param name="_info"></param>
        private void EvtSRemoveInvateTranMsg826Msg( CUnionTeachApplyMemberInfo _info )
        {

            // Rows are matched by role id; when none matches, nothing changes.
            UiUnionTeachApplyItemPanel panel = m_ltApplyItemPanel.Find( (p)=> { return p.RoleId == _info.m_iRoleId; } );
            if(panel != null)
            {
                RemovePanelItem(panel);
            }
            
        }

        #endregion

        #region "Set lable"
        private void SetSlefTeachCountLabel(string _str = "")
        {
            if(SlefTeachCountLabel != null)
            {
                SlefTeachCountLabel.text = _str;
            }
        }

        #endregion
	}
}
