/*
 * Builds one portal panel per entry node of the current dungeon. Init returns early with no panels
 * when the current module is not CMoudlePlay, its dungeon info is null, or there are no entry
 * nodes. Otherwise AddPanelList spawns the panels under the table and calls OnSetupOne with each
 * index; that hands the panel the logic, initialises it and passes it the node at that index.
 * Release clears the list through OnReleaseOne.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiDungeonEnterDesigner : NGUIDesignerBase
	{
		public UITable m_uiTable;
		public UIScrollView m_uiScrollView;

		private List<UiDungeonPortalPanel> m_ltPanels;
		private CDungeonInfo m_aDungeonInfo;
		private UiDungeonEnterLogic m_iUiLogic;

		public UiDungeonEnterDesigner()
			: base()
		{ }

		public override void Init()
		{
			base.Init();
			m_iUiLogic = (UiDungeonEnterLogic)UiLogic;

			CMoudlePlay _mdPlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;
			if (null == _mdPlay)
			{
				return;
			}
			m_aDungeonInfo = _mdPlay.LogicDungeon.DungeonInfo;
			if (null == m_aDungeonInfo)
			{
				return;
			}
			if (null == m_aDungeonInfo.EnterNodes || 0 == m_aDungeonInfo.EnterNodes.Count)
			{
				return;
			}
			if (null != m_uiTable)
			{
				ToolsForUI.AddPanelList<UiDungeonPortalPanel>(
					ref m_ltPanels
					, UiLogic
					, m_aDungeonInfo.EnterNodes.Count
					, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongAffairWindow/DigongIntoWindow_DigongMapModel.prefab"
					, m_uiTable.transform
					, this.OnSetupOne);
				m_uiTable.Reposition();
			}
			if (null != m_uiScrollView)
			{
				// The scroll view is reset after the table repositions, so its position matches
				// the new layout.
				m_uiScrollView.ResetPosition();
			}

			return;
		}

		public override void Release()
		{
			m_aDungeonInfo = null;

			ToolsForUI.ClearPanelList<UiDungeonPortalPanel>(
				ref m_ltPanels
				, UiLogic
				, this.OnReleaseOne);
			base.Release();
		}

		private void OnSetupOne(UiDungeonPortalPanel aPanel, int nIndex)
		{
			// The logic is assigned before aPanel.Init, and nIndex matches the node order because
			// the panel count equals EnterNodes.Count.
			aPanel.UiLogic = m_iUiLogic;
			aPanel.Init();

			aPanel.Setup(m_aDungeonInfo.EnterNodes[nIndex]);
		}

		private void OnReleaseOne(UiDungeonPortalPanel aPanel, int nIndex)
		{
			aPanel.Release();
		}
	}
}
