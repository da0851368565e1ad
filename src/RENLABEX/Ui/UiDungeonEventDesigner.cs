/*
 * Drives the dungeon event transfer window. Init builds one list entry per event in the logic's
 * AllDungeonEvents and then selects the first entry. That selection goes through the entry's click
 * callback into SetupOne, which fills the name, description, tag, reward items and progress for
 * that event. The shown event is held in m_aCurEvent, and its DungeonEventUpData notification is
 * subscribed so the progress label and bar redraw when it fires; at most one event is subscribed
 * at a time, and Release drops it. The send button finds the target node from either the logic's
 * DungeonNode or the last clicked event, checks world and trial state, then requests the transfer
 * and closes the window.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Data;
	using RENLABEX.Game;
	using LiteExtra;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// UI_地宫传送window的Designer类.
	/// </summary>
	[BomberUiPanelEditor]
	public class UiDungeonEventDesigner : NGUIDesignerBase
	{
		#region 字段
		public global::UILabel m_uiLabelName;
		public global::UILabel m_uiLabelEventTag;
		public global::UILabel m_uiLabelDesc;
		public global::UITable m_uiTableReward;
		public global::UITable m_uiTableEvents;
		/// <summary>
		/// scroll
		/// </summary>
		public global::UIScrollView m_uiScrollViewEvents;
		public global::UIScrollView m_uiScrollViewRewards;

		public global::UILabel m_uiLabelAimDesc;
		public global::RenlabexUISprite m_barUp;
		#endregion

		/// <summary>
		/// 传送按钮
		/// </summary>
		[SerializeField, Header("传送按钮")]
		private GameObject m_objSend;

		/// <summary>
		/// 事件们
		/// </summary>
		private List<UiDungeonEventPanel> m_ltEvents;

		/// <summary>
		/// Reward item panels for the shown event; SetupOne rebuilds them and ClearRewards empties
		/// them.
		/// </summary>
		private List<UiCommonSmallItemPanel> m_ltRewards;

		/// <summary>
		/// Logic of this window, cast from UiLogic in Init; it is null when UiLogic is of another
		/// type, and then no event list is built.
		/// </summary>
		private UiDungeonEventLogic m_aLogic;

		/// <summary>
		/// Event currently shown in the detail area, and the only one whose DungeonEventUpData is
		/// subscribed.
		/// </summary>
		private CDungeonEvent m_aCurEvent;

		/// <summary>
		/// Last event chosen in the list; Send uses it to find a node only when the logic has no
		/// DungeonNode.
		/// </summary>
		private CDungeonEvent OnClickOneDungeonEvent;

		/// <summary>
		/// Initializes a new instance of the <see cref="UiDungeonEventDesigner"/> class.
		/// 构造函数
		/// </summary>
		public UiDungeonEventDesigner()
			: base()
		{
		}

		/// <summary>
		/// 通过KGUI.BomberUiPanelSetupDistributeModul.PanelEnter的反射调用。
		/// 不要随便改名字和参数。
		/// </summary>
		public override void Init()
		{
			base.Init();

			// The as cast yields null for a different logic type, which skips building the list
			// below.
			m_aLogic = this.UiLogic as UiDungeonEventLogic;
			if (m_aLogic != null && m_uiTableEvents != null)
			{
				if (m_aLogic.AllDungeonEvents != null)
				{
					// Creates one panel per event; OnSetupOneEvent receives each index and binds
					// the panel to the event at that index in AllDungeonEvents, with OnClickEvent
					// as its callback.
					ToolsForUI.AddPanelList<UiDungeonEventPanel>(ref m_ltEvents, this.UiLogic, m_aLogic.AllDungeonEvents.Count,
						"Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongAffairWindow/DigongAffairWindow_DigongAffairModel.prefab",
						m_uiTableEvents.transform, OnSetupOneEvent);
					
				}
				m_uiTableEvents.Reposition();
			}
			if (m_uiScrollViewEvents != null)
			{
				m_uiScrollViewEvents.ResetPosition();
			}

			if (m_uiScrollViewRewards!=null)
			{
				m_uiScrollViewRewards.ResetPosition();
			}

			if (m_ltEvents != null && m_ltEvents.Count > 0)
			{
				// Must run after the panels are set up: Select fires the panel's click callback,
				// which fills the detail area and sets OnClickOneDungeonEvent, so the window opens
				// with the first event shown.
				m_ltEvents[0].Select();
			}

			if (m_objSend != null)
			{
				UIEventListener.Get(m_objSend).onClick = Send;
			}
		}

		/// <summary>
		/// Finds the dungeon node to travel to and asks the dungeon logic to go there, or shows a
		/// notice if the node is missing, is already the current world, or a trial is running.
		/// </summary>
		private void Send(GameObject go)
		{
			bool have = false;
			CDungeonNodeInfo anInfo = null;
			// A node given by the logic takes priority; it is matched by Id against the live node
			// list, so the entry from that list is what gets sent.
			if (m_aLogic.DungeonNode!=null)
			{
				List<CDungeonNodeInfo> Nodes2 = CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.Nodes;
				for (int i = 0; i < Nodes2.Count; i++)
				{
					if (Nodes2[i].Id == m_aLogic.DungeonNode.Id)
					{
						anInfo = Nodes2[i];
						have = true;
						break;
					}
				}
			}
			else if (OnClickOneDungeonEvent!=null)
			{
				// With no logic node, the target is the first node whose Events contains an event
				// with the clicked event's Id; with neither, have stays false.
				List<CDungeonNodeInfo> Nodes2 = CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.Nodes;
				for (int i = 0; i < Nodes2.Count; i++)
				{
					CDungeonEvent _event = Nodes2[i].Events.Find(p => p.Id == OnClickOneDungeonEvent.Id);
					if (_event!=null)
					{
						anInfo = Nodes2[i];
						have = true;
						break;
					}
				}
			}

			if (have)
			{
				// The world check runs before the trial check, so a player who is both in a trial
				// and already in that world gets the first notice.
				if (AData<WorldDungeonData>.Dict.ContainsKey(anInfo.WorldId) && AData<WorldDungeonData>.Dict[anInfo.WorldId].nWorldId == CGameMaster.Instance.MoudlePlay.CurWorldId)
				{
					CGameMaster.Instance.MoudlePlay.ShowNotice(90099462, 0);
					return;
				}
				else if (CGameMaster.Instance.MoudlePlay.TrialLogic.IsTrialing())
				{
					CGameMaster.Instance.MoudlePlay.ShowNotice(90100552, 0);
					return;
				}
				else
				{
					CGameMaster.Instance.MoudlePlay.LogicDungeon.SendGoToDungeonWolrd(anInfo);
					m_aLogic.Close();
				}
			}
			else
			{
				// Reached when no node matched, including when nothing was clicked and the logic
				// has no node.
				CGameMaster.Instance.MoudlePlay.ShowNotice(90099463, 0);
			}
		}

		/// <summary>
		/// Ignores its argument and redraws progress from m_aCurEvent.
		/// </summary>
		private void OnDungeonProgressUpdate(CDungeonInfo aDungeonInfo)
		{
			SetupProgress();
		}

		private void ClearRewards()
		{
			ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltRewards, this.UiLogic, OnReleaseOneItem);
		}

		private void OnSetupOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
		{
			ItemBaseData data = null;
			// TryGetValue leaves data null for an id missing from the item table, and that null
			// goes on to SetData; nIndex runs over arrRewardsItemID of m_aCurEvent, which SetupOne
			// assigns before building this list.
			AData<ItemBaseData>.Dict.TryGetValue(m_aCurEvent.Data.arrRewardsItemID[nIndex], out data);
			aPanel.SetData(data);
			aPanel.AddClickEvent(CGameMaster.Instance.CurMoudle as CMoudlePlay, this.UiLogic);
		}

		private void OnReleaseOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
		{
			aPanel.Release();
		}

		/// <summary>
		/// Ignores null; otherwise moves the progress subscription from the previous event to
		/// aEvent and refills the detail area.
		/// </summary>
		private void SetupOne(CDungeonEvent aEvent)
		{
			if (aEvent == null)
			{ return; }
			if (m_aCurEvent != null)
			{
				m_aCurEvent.DungeonEventUpData -= SetupProgress;
			}
			m_aCurEvent = aEvent;
			// Removing before adding keeps a single subscription when the same event is selected
			// again.
			m_aCurEvent.DungeonEventUpData -= SetupProgress;
			m_aCurEvent.DungeonEventUpData += SetupProgress;

			if (m_uiLabelName != null && aEvent.Data.name!=null)
			{
				m_uiLabelName.text = aEvent.Data.name;
			}
			if (m_uiLabelDesc != null && aEvent.Data.desc != null)
			{
				m_uiLabelDesc.text = aEvent.Data.desc;
			}
			m_uiLabelEventTag.text = aEvent.Data.nType;
			// Old reward panels are cleared first, so the previous event's items never remain next
			// to the new ones.
			ClearRewards();
			if (m_uiTableReward != null && aEvent.Data.arrRewardsItemID!=null && aEvent.Data.arrRewardsItemID.Length>0)
			{
				ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltRewards, this.UiLogic, aEvent.Data.arrRewardsItemID.Length,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiTableReward.transform, OnSetupOneItem);
			}
			m_uiTableReward.Reposition();

			SetupProgress();
		}

		/// <summary>
		/// Writes the progress text, then sets the bar fill from the first case that applies:
		/// Progress[0] over end_trigger[2] when Progress has an entry and end_trigger has three or
		/// more; end_trigger[0] over end_trigger[1] when end_trigger has two or more; otherwise 0.
		/// For example, Progress {4} with end_trigger {a, b, 8} uses 4 over 8.
		/// </summary>
		private void SetupProgress()
		{
			if (m_aCurEvent == null)
			{ return; }
			if (m_uiLabelAimDesc != null)
			{
				m_uiLabelAimDesc.text = m_aCurEvent.GetProgressDesc();
			}

			if (m_barUp != null)
			{
				if (m_aCurEvent.Progress.Length >= 1 && m_aCurEvent.Data.end_trigger.Length >= 3)
				{
					m_barUp.fillAmount = m_aCurEvent.Progress[0] / m_aCurEvent.Data.end_trigger[2];
				}
				else if (m_aCurEvent.Data.end_trigger.Length >= 2)
				{
					m_barUp.fillAmount = m_aCurEvent.Data.end_trigger[0] / m_aCurEvent.Data.end_trigger[1];
				}
				else
				{
					m_barUp.fillAmount = 0;
				}
			}
		}
		#region BomberUiPanel接口
		/// <summary>
		/// 清理
		/// </summary>
		public override void Release()
		{
			// Unsubscribes before dropping the reference, so the event no longer calls back into
			// the released window.
			if (m_aCurEvent != null)
			{
				m_aCurEvent.DungeonEventUpData -= SetupProgress;
				m_aCurEvent = null;
			}
			ClearRewards();
			ToolsForUI.ClearPanelList<UiDungeonEventPanel>(ref m_ltEvents, this.UiLogic, OnReleaseEventOne);

			base.Release();
		}
		#endregion

		#region 界面交互
		private void OnSetupOneEvent(UiDungeonEventPanel aPanel, int nIndex)
		{
			// nIndex matches the event order in AllDungeonEvents because the list was created with
			// its Count.
			aPanel.Setup(m_aLogic.AllDungeonEvents[nIndex], OnClickEvent);
		}

		private void OnClickEvent(CDungeonEvent aEvent)
		{
			this.SetupOne(aEvent);
			// Remembered for Send, which falls back to it when the logic has no DungeonNode.
			OnClickOneDungeonEvent = aEvent;
		}

		private void OnReleaseEventOne(UiDungeonEventPanel aPanel, int nIndex)
		{
			aPanel.Release();
		}

		#endregion
		#region 自定义方法
		/// <summary>
		/// 当点击关闭按钮
		/// </summary>
		[BomberUiMethodEditor]
		private void OnClickCloseBtn()
		{
			if (m_aLogic != null)
			{
				m_aLogic.Close();
			}
		}
		#endregion
	}
}
