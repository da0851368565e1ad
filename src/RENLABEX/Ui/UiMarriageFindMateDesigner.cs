/*
 * Find-mate window: shows friends from MarriageLogic in two lists, those with enough friendship to
 * express and those with too little, chosen by two toggles. CurSelectType is the shared state that
 * picks which list ltCurShowList returns. Init fills the charm and secret-admirer labels,
 * subscribes RefreshList and requests the list; the refresh event then opens the can-express tab,
 * or the less-friendship tab if that one is empty. Rows go through a recycling list control: cells
 * are dequeued or created in SetupItem and handed back through ReleaseItem.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	///找结婚对象界面的UI.
	/// </summary>
	public class UiMarriageFindMateDesigner : NGUIDesignerBase
	{
		#region Member

		[SerializeField]
		[Header("关闭")]
		private GameObject CloseBtn;

		[SerializeField]
		[Header("可交往")]
		private UIToggle CanExpressToggle;

		[SerializeField]
		[Header("好友不足")]
		private UIToggle LessFriendShipToggle;

		[SerializeField]
		[Header("暗恋我的人数")]
		private UILabel SecretLoveMeNum;

		[SerializeField]
		[Header("魅力值")]
		private UILabel CharmNum;

		[SerializeField]
		[Header("无限列表")]
		private RENLABEXListControl ItemListContol;

		[SerializeField]
		[Header("滚动条")]
		private UIScrollView ListScrollView;

		[SerializeField]
		[Header("空白描述的节点")]
		private GameObject EmptydescRoot;

		[SerializeField]
		[Header("描述")]
		private UILabel desc;

		/// <summary>
		/// With CurSelectType None this returns null, so no rows are built before the first
		/// refresh.
		/// </summary>
		private List<SimpleFriendData> ltCurShowList
		{
			get
			{
				if (mLogic != null && mLogic.MarriageLogic != null)
				{
					if (CurSelectType == ToggleType.eCanExpress)
					{
						return mLogic.MarriageLogic.ltEnoughtFriendId;
					}
					else if (CurSelectType == ToggleType.eLessFriendShip)
					{
						return mLogic.MarriageLogic.ltLessFriendId;
					}
				}

				return null;
			}
		}

		#endregion

		private UiMarriageFindMateLogic mLogic;
		private List<UiMarriageLoveItemPanel> ltItem;
		private enum ToggleType
		{
			None = 0,
			eLessFriendShip,
			eCanExpress
		}
		private ToggleType CurSelectType = ToggleType.None;

		#region Override

		public override void Release()
		{
			if (this.ItemListContol != null)
			{
				this.ItemListContol.Release(ReleaseItem);
			}
			mLogic.MarriageLogic.EventRefreshFindMateList -= RefreshList;
			ToolsForUI.FastSetActive(this.EmptydescRoot, false);
			base.Release();
		}

		public override void Init()
		{
			base.Init();

			mLogic = UiLogic as UiMarriageFindMateLogic;
			// No tab is selected until the server list arrives through RefreshList.
			CurSelectType = ToggleType.None;

			//设置选类型的toggle的ui调整
			ToolsForUI.AddClickEvent(this.CanExpressToggle, ClickCanExpressToggle);
			ToolsForUI.AddClickEvent(this.LessFriendShipToggle,
			                         ClickLessFriendShipToggle);
			ToolsForUI.AddClickEvent(CloseBtn, ClickCloseBtn);
			SetLabelText(SecretLoveMeNum,
			             CTools.GetTextByStrID(90161754,
			                                   mLogic.MarriageLogic.
			                                          SecretLoveMeNum));
			SetLabelText(CharmNum,
			             CTools.GetTextByStrID(90161755,
			                                   mLogic.MarriageLogic.
			                                          mCharmValue));
			// Subscribing before the request means a refresh event raised by the request still
			// reaches RefreshList.
			mLogic.MarriageLogic.EventRefreshFindMateList += RefreshList;
			mLogic.MarriageLogic.AskForCanExpressList();
		}

		private void RefreshList()
		{
			// For example, with zero enough-friendship entries, the less-friendship tab opens
			// instead of an empty can-express tab.
			if (mLogic.MarriageLogic.ltEnoughtFriendId.Count == 0)
			{
				SetupList(ToggleType.eLessFriendShip);
			}
			else
			{
				SetupList(ToggleType.eCanExpress);
			}
		}

		private void ClickCanExpressToggle(GameObject go)
		{
			SetupList(ToggleType.eCanExpress);
		}

		private void ClickLessFriendShipToggle(GameObject go)
		{
			SetupList(ToggleType.eLessFriendShip);
		}

		private void ChangeToggle()
		{
			if (CanExpressToggle != null)
			{
				CanExpressToggle.value = CurSelectType == ToggleType.eCanExpress;
			}
			if (LessFriendShipToggle != null)
			{
				LessFriendShipToggle.value = CurSelectType == ToggleType.eLessFriendShip;
			}
		}

		/// <summary>
		/// Sets the tab and toggle visuals, returns old cells through ReleaseItem, then sets the
		/// cell count from the new list and refreshes. An empty list shows a description built from
		/// the friendship thresholds in MarryConfigData.
		/// </summary>
		private void SetupList(ToggleType _type)
		{
			if (ItemListContol != null)
			{
				CurSelectType = _type;
				ChangeToggle();
				// Releasing before changing the count returns the previous tab's cells before rows
				// for the new list are built.
				this.ItemListContol.Release(ReleaseItem);
				this.ItemListContol.EventSetupObj = SetupItem;
				if (ltCurShowList != null)
				{
					this.ItemListContol.RefreshCellCount(
						this.ltCurShowList.Count);
				}
				this.ItemListContol.Refresh();
				ToolsForUI.FastSetActive(this.EmptydescRoot,
				                         ltCurShowList.Count == 0);
				if (ltCurShowList.Count == 0)
				{
					string content = String.Empty;
					if (CurSelectType == ToggleType.eLessFriendShip)
					{
						content =
							CTools.GetTextByStrID(90161767,
							                      MarryConfigData.Get().
							                                      screen_of_friend);
					}
					else if (CurSelectType == ToggleType.eCanExpress)
					{
						content =
							CTools.GetTextByStrID(90161768,
							                      MarryConfigData.Get().
							                                      for_friends_value);
					}
					SetLabelText(desc, content);
				}
			}
			if (ListScrollView != null)
			{
				ListScrollView.ResetPosition();
			}
		}

		/// <summary>
		/// Releases the row panel and then removes its object from the window's panels.
		/// </summary>
		private void ReleaseItem(GameObject aObj)
		{
			var item = aObj.GetComponent<UiMarriageLoveItemPanel>();
			if (item != null)
			{
				item.Release();
			}
			this.UiLogic.RemovePanel(aObj);
		}

		/// <summary>
		/// Called by the list control for each visible index: it reuses a cell from CellQueue if
		/// one is queued, otherwise it creates one from the prefab. An object without
		/// UiMarriageLoveItemPanel is removed and null is returned.
		/// </summary>
		private GameObject SetupItem(int _index)
		{
			GameObject obj = null;
			if (ltCurShowList == null)
			{
				return obj;
			}
			if (this.ItemListContol.CellQueue.Count > 0)
			{
				obj = this.ItemListContol.CellQueue.Dequeue();
			}

			if (obj == null)
			{
				obj =
					this.UiLogic.AddPanelWithPathAndLoacalData(
						"Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/FindMateWindow_listModel.prefab",
						this.ItemListContol.transform);
			}
			if (obj != null)
			{
				var panel = obj.GetComponent<UiMarriageLoveItemPanel>();
				if (panel == null)
				{
					this.UiLogic.RemovePanel(obj);
					return null;
				}
				panel.UiLogic = this.UiLogic;
				panel.SetData(ltCurShowList[_index].friend, LoveItemShowType.eFindMate);
			}
			return obj;
		}

		private void ClickCloseBtn(GameObject go)
		{
			this.UiLogic.Close();
		}

		/// <summary>
		/// The scroll view's panel is kept one depth above the window's depth, so the list draws
		/// over the window's own widgets.
		/// </summary>
		public override void SetWindowDepth(int nDepth)
		{
			base.SetWindowDepth(nDepth);
			if (ListScrollView != null)
			{
				ListScrollView.panel.depth = nDepth + 1;
			}
		}

		#endregion
	}
}
