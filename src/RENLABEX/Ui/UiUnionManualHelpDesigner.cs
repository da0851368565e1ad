/*
 * Shows the union's manual-help list inside a recycling list control and closes the window from
 * its close button. Init hands the scroll view and the row factory SetupObj to the list control,
 * and ShowFinished fetches the help list and tells the control how many rows to build. The control
 * then calls SetupObj per index, which reuses a queued row or loads a new one and fills it from
 * the cached list; Release hands each row back to be freed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
public class UiUnionManualHelpDesigner : NGUIDesignerBase
{
	[SerializeField]
	[Tooltip("关闭按钮")]
	private GameObject m_uiCloseBtn = null;		//关闭按钮

	[SerializeField]
	[Tooltip("列表的UIScrollView")]
	private UIScrollView m_uiScrollView;		//列表的UIScrollView

	[SerializeField]
	[Tooltip("listControl")]
	private RENLABEXListControl m_uiListControl;		//列表

	[SerializeField]
	[Tooltip("没有列表的挂点文字")]
	private GameObject m_uiNotHaveMemberObj = null;		//没有列表的挂点文字


	/// <summary>
	/// Cached by SetMemberList and indexed by SetupObj, so it must be fetched before the list
	/// control refreshes.
	/// </summary>
	private List<CUnionManualHelpInfo> helpMemberList;
	private UiUnionManualHelpLogic m_uiLogic;

	/// <summary>
	/// Initialize attr data
	/// </summary>
	public override void Init()
	{
		m_uiLogic = this.UiLogic as UiUnionManualHelpLogic;
		if(m_uiLogic == null)
		{
			return;
		}

		// The row factory is wired only when both the list control and scroll view are assigned.
		if(m_uiListControl != null && m_uiScrollView != null)
		{
			m_uiListControl.m_uiScrollView = m_uiScrollView;
			m_uiListControl.EventSetupObj = SetupObj;
		}


		ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);

		base.Init();
	}
	public override void ShowFinished()
	{
		base.ShowFinished();
		// The list is filled after the base ShowFinished, once the window is shown.
		SetMemberList();
	}

	/// <summary>
	/// release some resources
	/// </summary>
	public override void Release()
	{
		// Each row the control holds goes through OnReleaseListControlPanel before the base
		// release.
		if (m_uiListControl != null)
		{
			m_uiListControl.Release(OnReleaseListControlPanel);
		}
		base.Release();
	}


	private void OnReleaseListControlPanel(GameObject go)
	{
		UiUnionManualHelpMemberListPanel panel = go.GetComponent<UiUnionManualHelpMemberListPanel>();
		if (panel != null)
		{
			panel.Release();
		}

		// The row object is removed through the logic whether or not it carries a member panel.
		m_uiLogic.RemovePanel(go);
	}

	/// <summary>
	/// 设置队员列表
	/// </summary>
	private void SetMemberList()
	{
		// A fresh fetch on every show, so the rows reflect the logic's current help list.
		helpMemberList = m_uiLogic.GetUnionManualHelpList();

		if (helpMemberList != null)
		{
			int nMemberCount = helpMemberList.Count;
			//设置List
			if (m_uiListControl != null)
			{
				// The cell count equals the list length, so every index SetupObj receives is
				// inside helpMemberList.
				m_uiListControl.RefreshCellCount(nMemberCount);
				m_uiListControl.Refresh();
			}
			// The empty hint is shown for an empty list and hidden otherwise.
			SetHaveNoApply(nMemberCount == 0);
		}
		else 
		{
			// A null list counts as empty; the list control is not refreshed in this case.
			SetHaveNoApply(true);
		}
		
		
	}
	private void SetHaveNoApply(bool state) 
	{ 
		if (m_uiNotHaveMemberObj != null)
		{
			//设置显示
			CommonDesigner.SetObjectVisable(m_uiNotHaveMemberObj, state);
		}
	}


	/// <summary>
	/// 设置列表
	/// </summary>
	/// <param name="nindex"></param>
	/// <returns></returns>
	private GameObject SetupObj(int nindex)
	{
		if (m_uiLogic == null && m_uiListControl == null && m_uiScrollView == null)
		{
			return null;
		}

		GameObject itemObj = null;

		// Queued cells are reused before any new prefab is loaded.
		if (m_uiListControl.CellQueue.Count > 0)
		{
			itemObj = m_uiListControl.CellQueue.Dequeue();
		}
		else
		{
			itemObj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionHelpWindow/UnionHelp_MemberListModel.prefab", m_uiListControl.transform);
		}


		if (itemObj != null)
		{
			UiUnionManualHelpMemberListPanel panel = itemObj.GetComponent<UiUnionManualHelpMemberListPanel>();
			if (panel != null)
			{
				panel.UiLogic = m_uiLogic;
				panel.Init();
				// Each time a cell is handed out, its panel is given the logic again,
				// re-initialised and filled from the member at that index.
				panel.SetData(helpMemberList[nindex]);
			}

			return itemObj;
		}

		throw new System.Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeach_MemberListModel.prefabnot found!!!");
	}

	/// <summary>
	/// 关闭
	/// </summary>
	/// <param name="go"></param>
	private void OnClickCloseBtn(GameObject go)
	{
		// Closing goes through the logic; with no logic nothing happens.
		if(m_uiLogic != null)
		{
			m_uiLogic.Close();
		}
	}
}

}
