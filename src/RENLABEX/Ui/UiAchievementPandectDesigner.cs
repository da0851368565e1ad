/*
 * Builds the achievement overview window: a bar and label for total points, one badge tile per
 * first-level catalog, and one list that switches between recently finished and soon-to-finish
 * achievements through two toggles. Init takes the overview logic from UiLogic, hooks the toggles,
 * and builds the badges and the total. ShowFinished picks the tab that opens first. Clicks on
 * tiles and rows go back to the logic, and Release tears down both panel lists before dropping the
 * logic.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;


namespace RENLABEX.Ui{
	public class UiAchievementPandectDesigner : NGUIDesignerBase {
#region 成就总览数据显示

		[SerializeField][Tooltip("进度条")]
		public UIProgressBar m_uiAchievementPandectBar;

		[SerializeField][Tooltip("进度条上的值")]
		public UILabel m_uiLabelAchievementValue;

#endregion

#region 徽章列表显示

		[SerializeField][Tooltip("徽章列表scrollView")]
		public UIScrollView m_uiScrollViewBadgeView;

		[SerializeField][Tooltip("徽章列表UITable")]
		public UITable m_uiTableBadgeContent;

#endregion

#region 近期达成列表显示
		[SerializeField][Tooltip("近期达成Toggle")]
		public UIToggle m_uiToggleRecent;

		[SerializeField][Tooltip("将要达成Toggle")]
		public UIToggle m_uiToggleFuture;
		
		[SerializeField][Tooltip("达成列表ScrollView")]
		public UIScrollView m_uiScrollViewRecentView;
		
		[SerializeField][Tooltip("达成列表UITable")]
		public UITable m_uiTableRecentContent;
#endregion

		/// <summary>
		/// Set in Init by casting UiLogic and cleared in Release; the list builders and the click
		/// forwarders all call through it.
		/// </summary>
		private UiAchievementPandectLogic m_aUiAchievementPandectLogic;
		
		private List<UiAchievementPandectBadgeItemPanel> m_ltBadgeItems;
		private List<UiAchievementPandectRecentItemPanel> m_ltRecentItems;
		

		public override void Init()
		{
			base.Init();
			m_aUiAchievementPandectLogic = UiLogic as UiAchievementPandectLogic;

			if(m_uiToggleRecent != null)
			{
				m_uiToggleRecent.transform.gameObject.AddClickEvent(OnClickRecentToggle);
			}
			if(m_uiToggleFuture != null)
			{
				m_uiToggleFuture.transform.gameObject.AddClickEvent(OnClickFutureToggle);
			}
		
			SetupBadgeItemList(m_aUiAchievementPandectLogic.GetDisplayFirstCatalogParam());
			SetupTotalAchievement();
		}

		public override void ShowFinished()
		{

			// Ten or more recently finished achievements open the recent tab; fewer open the
			// future tab. For example, 4 finished gives the future list. Ten is also the row cap
			// in SetupRecentItemList, so the recent tab opens first only when it can fill every
			// row.
			if(m_aUiAchievementPandectLogic != null && m_aUiAchievementPandectLogic.GetRecentlyFinishedList().Count >= 10)
			{
				OnClickRecentToggle();
			}
			else
			{
				OnClickFutureToggle();
			}
			base.ShowFinished();
		}
		
		#region 成就总览数据显示
		public void SetupTotalAchievement()
		{
			
			if(m_uiAchievementPandectBar != null && m_aUiAchievementPandectLogic != null)
			{
				// Example: 45 of 180 total points sets the bar to 0.25.
				float _value = (float)m_aUiAchievementPandectLogic.TotalAchievementParam().nNewAchievementPoint / (float)m_aUiAchievementPandectLogic.TotalAchievementParam().nMaxAchievementPoint;
				m_uiAchievementPandectBar.value = _value;
			}
			if(m_uiLabelAchievementValue != null)
			{
				m_uiLabelAchievementValue.text = string.Format("{0}/{1}", m_aUiAchievementPandectLogic.TotalAchievementParam().nNewAchievementPoint, m_aUiAchievementPandectLogic.TotalAchievementParam().nMaxAchievementPoint);
			}
		}
		
		#endregion
		
		#region 徽章列表显示
		public void SetupBadgeItemList(List<AchievementFirstCatalogData> _datas)
		{
			// Run once for each created tile; nindex indexes _datas, which is why the tile count
			// passed below is _datas.Count.
			NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiAchievementPandectBadgeItemPanel> pattern = delegate(UiAchievementPandectBadgeItemPanel aPanel, int nindex)
			{
				if (aPanel != null)
				{
					aPanel.UiLogic = this.UiLogic;
					aPanel.Init();
					aPanel.EventOnItemClick = OnBadgeItemClick;
					aPanel.SetupItemInfo(_datas[nindex], m_aUiAchievementPandectLogic) ;
				}
			};
			
			if (this.m_uiTableBadgeContent != null)
			{
				// One tile per catalog is created from the badge prefab under the table's
				// transform, and each one is set up by the callback above.
				ToolsForUI.AddPanelList<UiAchievementPandectBadgeItemPanel>(ref m_ltBadgeItems, this.UiLogic, _datas.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PandectWindow/PandectWindow_badgelistModel.prefab", m_uiTableBadgeContent.transform, pattern);
			}

			if(this.m_uiTableBadgeContent != null)
			{
				// The table is laid out again after the tiles are added, and the scroll view goes
				// back to its start, so a rebuilt list is not left scrolled.
				this.m_uiTableBadgeContent.Reposition();
			}

			if(this.m_uiScrollViewBadgeView != null)
			{
				this.m_uiScrollViewBadgeView.ResetPosition();
			}
		}
		
		private void OnBadgeItemClick(int typeId)
		{
			this.m_aUiAchievementPandectLogic.OnBadgeItemClick(typeId);
		}
		#endregion
		
		#region 近期达成列表显示
		/// <summary>
		/// Setting the toggle from code marks the tab when this is called from ShowFinished as well
		/// as on a click.
		/// </summary>
		private void OnClickFutureToggle(GameObject go = null)
		{
			if(m_uiToggleFuture != null)
			{
				m_uiToggleFuture.Set(true);
			}
			SetupRecentItemList(m_aUiAchievementPandectLogic.GetReadyCompleteList());
		}

		private void OnClickRecentToggle(GameObject go = null)
		{
			if(m_uiToggleRecent != null)
			{
				m_uiToggleRecent.Set(true);
			}
			SetupRecentItemList(m_aUiAchievementPandectLogic.GetRecentlyFinishedList());
		}
		
		public void SetupRecentItemList(List<CAchievementBase> itemList)
		{
			
			// The previous rows are released first, so switching tabs never leaves old rows; an
			// empty list returns right after this and the view stays empty.
			ReleaseRecentItemList();

			if(itemList.Count == 0)
			{
				return;
			}
			
			NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiAchievementPandectRecentItemPanel> pattern = delegate(UiAchievementPandectRecentItemPanel aPanel, int nindex)
			{
				if (aPanel != null)
				{
					aPanel.UiLogic = this.UiLogic;
					aPanel.Init();
					aPanel.EventOnItemClick = OnRecentItemClick;
					aPanel.SetupItemInfo(itemList[nindex]) ;
				}
			};
			
			if (this.m_uiTableRecentContent != null)
			{
				// At most 10 rows are built. For example, 14 items give 10 panels, and nindex only
				// runs 0 to 9, so itemList[nindex] stays in range.
				int _num = itemList.Count> 10 ?10:itemList.Count;
				ToolsForUI.AddPanelList<UiAchievementPandectRecentItemPanel>(ref m_ltRecentItems, this.UiLogic, _num, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PandectWindow/PandectWindow_RecentListModel.prefab", m_uiTableRecentContent.transform, pattern);
			}

			if(this.m_uiTableRecentContent != null)
			{
				this.m_uiTableRecentContent.Reposition();
			}
			
			if(this.m_uiScrollViewRecentView != null)
			{
				this.m_uiScrollViewRecentView.ResetPosition();
			}
		}
		
		private void OnRecentItemClick(CAchievementBase abase)
		{
			this.m_aUiAchievementPandectLogic.OnRecentItemClick(abase);
		}
		
		public void ReleaseRecentItemList()
		{
			NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiAchievementPandectRecentItemPanel> pattern = delegate(UiAchievementPandectRecentItemPanel aPanel, int nIndex)
			{
				if (aPanel != null)
				{
					aPanel.Release();
				}
			};

			// Each panel's Release runs through the callback, dropping its click callback and
			// achievement, before the list is cleared through the logic.
			ToolsForUI.ClearPanelList(ref this.m_ltRecentItems, this.UiLogic, pattern);
		}
		
		#endregion

		#region 释放相关

		public override void Release()
		{
			// Both panel lists are torn down while the logic is still set, and only then is the
			// logic field cleared.
			this.ReleaseBadgeItemList();
			this.ReleaseRecentItemList();
			m_aUiAchievementPandectLogic = null;
			base.Release();
		}
		
		public void ReleaseBadgeItemList()
		{
			NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiAchievementPandectBadgeItemPanel> pattern = delegate(UiAchievementPandectBadgeItemPanel aPanel, int nIndex)
			{
				if (aPanel != null)
				{
					aPanel.Release();
				}
			};
			
			ToolsForUI.ClearPanelList(ref this.m_ltBadgeItems, this.UiLogic, pattern);
		}
		#endregion
	}
}
