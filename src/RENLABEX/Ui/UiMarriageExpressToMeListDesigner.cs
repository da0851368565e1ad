/*
 * Lists the express letters the player has received, one prefab row per entry of
 * MarriageLogic.ltRecieveExpressInfo under ItemTable. ShowFinished does the setup: it resolves
 * mLogic, subscribes ShowList to the list-refresh event, builds the rows and wires closing.
 * Release clears the rows and unsubscribes. Rows whose timer ends also call ShowList, so the list
 * rebuilds from current data.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 我喜欢的人的信列表.
	/// </summary>
	public class UiMarriageExpressToMeListDesigner : NGUIDesignerBase
	{
		#region Method

		[SerializeField]
		[Header("关闭")]
		private GameObject CloseBtn;

		[SerializeField]
		[Header("滚动")]
		private UIScrollView ItemScrollView;

		[SerializeField]
		[Header("列表tabel")]
		private UITable ItemTable;

		private UiMarriageExpressToMeListLogic mLogic;

		private List<UiMarriageLoveItemPanel> ltItem;

		/// <summary>
		/// Returns null when the logic, its play module or its social logic is missing.
		/// </summary>
		private CMarriageLogic MarriageLogic
		{
			get
			{
				if (mLogic != null && mLogic.mPlayMoudle != null
				    && mLogic.mPlayMoudle.SocialLogic != null)
				{
					return mLogic.mPlayMoudle.SocialLogic.MarryLogic;
				}

				return null;
			}
		}

		public override void Release()
		{
			ToolsForUI.ClearPanelList(ref ltItem, this.UiLogic);
			MarriageLogic.EventRefreshExpressMeList -= ShowList;
			base.Release();
		}

		public override void ShowFinished()
		{
			base.ShowFinished();

			// Must come first, because the MarriageLogic property reads mLogic.
			mLogic = UiLogic as UiMarriageExpressToMeListLogic;
			MarriageLogic.EventRefreshExpressMeList += ShowList;
			ShowList();
			if (ItemScrollView)
			{
				ItemScrollView.ResetPosition();
			}
			ToolsForUI.AddClickEvent(CloseBtn, ClickCloseBtn); 
		}

		/// <summary>
		/// Shows the list.
		/// </summary>
		private void ShowList()
		{
			if (MarriageLogic != null && ItemTable != null)
			{
				// Passes the current entry count; SetupItem fills each row by its index into
				// ltRecieveExpressInfo.
				ToolsForUI.AddPanelList(ref ltItem, UiLogic,
				                        MarriageLogic.
				                                      ltRecieveExpressInfo.
				                                      Count,
				                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/FindMateWindow_listModel.prefab",
				                        ItemTable.transform,
				                        SetupItem); 
				// The table lays rows out again after their count or contents change.
				ItemTable.Reposition();
			}
		}

		/// <summary>
		/// Sets up item.
		/// </summary>
		/// <param name="_panel">Panel.</param>
		/// <param name="_index">Index.</param>
		private void SetupItem(UiMarriageLoveItemPanel _panel, int _index)
		{
			if (_panel != null)
			{
				_panel.UiLogic = UiLogic;
				_panel.SetData(MarriageLogic.ltRecieveExpressInfo[_index],
				               LoveItemShowType.eExpressToMe);
				// Each row asks for a rebuild once its timer runs out; rows are added again on
				// every rebuild, so any earlier subscription is removed first.
				_panel.EventTimeEnd -= ShowList;
				_panel.EventTimeEnd += ShowList;
			}
		}

		private void ClickCloseBtn(GameObject go)
		{
			this.UiLogic.Close();
		}

		#endregion
	}
}
