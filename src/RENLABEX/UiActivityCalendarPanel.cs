/*
 * Shows the weekly activity calendar as a scrollable table. SetThePanelData creates one
 * UiActivityCalendarItemPanel per entry in the game's weekly activity list and fills each through
 * OnSetupInterest from the entry at the same index. It then repositions the table and resets the
 * scroll. Release first releases each item panel through the clear callback, then releases the
 * base panel.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX
{
    namespace Ui
    {
		public class UiActivityCalendarPanel : NGUIPanelBase
		{
			[SerializeField, Tooltip("整体ScrollView")]
			private UIScrollView m_uiScrollView = null;

			[SerializeField, Tooltip("uitable")]
			private UITable theUiTable;

			private UiActivityLogic m_aUiLogic;
			private List<UiActivityCalendarItemPanel> m_ltActivityCalendarItems;

			public  void Init(UiActivityLogic aLogic)
			{
				// The logic is stored before base Init runs. SetThePanelData replaces it with the
				// logic it is passed.
				m_aUiLogic = aLogic;
				base.Init ();

			}

			public void SetThePanelData(UiActivityLogic aLogic)
			{
				m_aUiLogic = aLogic;
				if (theUiTable == null)
				{
					return;
				}
				if (m_uiScrollView != null)
				{
					// The scroll panel is drawn 10 depth units above the owning window so the list
					// renders over it.
					m_uiScrollView.panel.depth = aLogic.WindowDepth+10;
				}
				// The number of rows equals the weekly activity count, and each row's index is the
				// one OnSetupInterest uses to read its entry from that same list.
				ToolsForUI.AddPanelList<UiActivityCalendarItemPanel>(ref m_ltActivityCalendarItems, m_aUiLogic, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicActivity.TheWeekActivityInfos.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventMainWindow_weekeventlistModel.prefab", theUiTable.transform, OnSetupInterest);

				if (theUiTable != null)
				{
					theUiTable.Reposition();
				}
				if (m_uiScrollView != null)
				{
					m_uiScrollView.ResetPosition();
				}
			}

			void OnSetupInterest(UiActivityCalendarItemPanel apanel, int index)
			{
				if (apanel != null)
				{
					apanel.UiLogic = m_aUiLogic;
					apanel.SetupItem(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicActivity.TheWeekActivityInfos[index],m_aUiLogic);
				}
			}

			private void ReleaeTheCalendarItemPanel()
			{
				// Each panel gets its own Release through OnReleasePanel while the list is
				// cleared.
				ToolsForUI.ClearPanelList<UiActivityCalendarItemPanel>(ref m_ltActivityCalendarItems, m_aUiLogic, OnReleasePanel);
			}
			void OnReleasePanel(UiActivityCalendarItemPanel aPanel, int nIndex)
			{
				if (aPanel != null)
				{
					aPanel.Release();
				}
			}

			public override void Release ()
			{
				ReleaeTheCalendarItemPanel ();
				base.Release ();
			}
		}
    }
}
