/*
 * Shows the player's growth month cards as a scrolling list and opens a purchase popup when one is
 * tapped. Init hooks a refresh callback on the welfare logic and builds the list at once. Each
 * later data update sorts the shared card list in place, then rebuilds every row panel. Release
 * removes the callback and frees the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 增长月卡
	/// </summary>
	public class UIWelfareGrowthMonthCardPanel : UiWelfareBoardBase
	{
		[SerializeField]
		[Tooltip("滑动组件")]
		private UIScrollView m_scrollView;
		[SerializeField]
		[Tooltip("滑动内容")]
		private UITable m_scrollTable;
		
		private List<UIWelfareGrowthMonthCard_ListItemPanel> m_cardItemList;
		
		private UiWelfareLogic m_UILogic;
		private CLogicWelfare m_LogicWelfare;
		
		public override void Init (UiWelfareLogic iLogic, E_WelfareEnmu type)
		{
			m_UILogic = iLogic;
			m_LogicWelfare = iLogic.MoudlePlay.LogicWelfare;
			// Plain assignment replaces any handler already set, so only this panel is refreshed;
			// Release clears it again.
			m_LogicWelfare.OnGrowthMonthCardDataListUpdate = OnDataListUpdate;

			base.Init (iLogic, type);
			UpdateList();
		}
		
		private void OnDataListUpdate()
		{
			UpdateList();
		}

		private void UpdateList()
		{
			var list = m_LogicWelfare.growthMonthCardList;
			if (list != null)
			{
				// Unbought cards sort before bought ones, because false compares lower than true;
				// inside each group, higher priority comes first. Example: unbought priority 3,
				// bought priority 5 and unbought priority 1 sort as unbought 3, unbought 1, bought
				// 5.
				list.Sort(delegate(GrowthMonthCardVO x, GrowthMonthCardVO y)
				{
					if (x.hasBought && y.hasBought)
					{
						return -x.priority.CompareTo(y.priority);
					}
					else if (!x.hasBought && !y.hasBought)
					{
						return -x.priority.CompareTo(y.priority);
					}
					return x.hasBought.CompareTo(y.hasBought);
				});
			}

			// Runs even when the list is null, so the old rows are still cleared.
			UpdateList (list);
		}
		
		/// <summary>
		/// 更新列表数据.
		/// </summary>
		private void UpdateList(List<GrowthMonthCardVO> dataArr)
		{
			UITable ggg = m_scrollTable;
			// Old rows are cleared before the null check, so a null list still removes the
			// previous panels.
			ToolsForUI.ClearPanelList(ref m_cardItemList, UiLogic);
			if (dataArr == null)
				return;
			
			m_cardItemList = new List<UIWelfareGrowthMonthCard_ListItemPanel> ();
			GameObject go = null;
			UIWelfareGrowthMonthCard_ListItemPanel panel = null;
			for (int i = 0; i < dataArr.Count; i++)
			{
				go = UiLogic.AddPanelWithPathAndLoacalData ("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_GrowthMonthCardModel.prefab", ggg.transform);
				if (go == null)
				{
					// Stops building here, so the rows made so far stay and the table is not
					// repositioned or scrolled back.
					return;
				}
				
				panel = go.GetComponent<UIWelfareGrowthMonthCard_ListItemPanel>();
				if (panel == null)
				{
					UiLogic.RemovePanel(go);
					return;
				}
				
				panel.UiLogic = UiLogic;
				panel.Init();
				// The click callback routes to OnItemClick, which opens the popup for that row's
				// card.
				panel.OnItemClick = OnItemClick;
				panel.SetData (dataArr[i]);
				panel.transform.localPosition = Vector3.zero;
				
				m_cardItemList.Add (panel);
			}
			
			// Lays out the rows only after all of them exist, then moves the scroll view back to
			// its start.
			ggg.Reposition ();
			m_scrollView.ResetPosition ();
		}

		private void OnItemClick(UIWelfareGrowthMonthCard_ListItemPanel item)
		{
			m_UILogic.growthMonthCardPopupLogic.SetupParas(item.ItemVO);
			m_UILogic.growthMonthCardPopupLogic.Open();
		}

        public override void Release()
        {
            m_LogicWelfare.OnGrowthMonthCardDataListUpdate = null;
            ToolsForUI.ClearPanelList(ref m_cardItemList, UiLogic);

            base.Release();
        }
        
		/// <summary>
        /// 设置用于滑动列表的面板深度
		/// </summary>
		/// <param name="_depth"></param>
		public void SetControlListPanelDepth(int _depth)
		{
			if (m_scrollView != null)
			{
				var panel = m_scrollView.GetComponent<UIPanel> ();
				// Keeps the scroll list ten depth levels above the board. Example: a board depth
				// of 5 gives a list depth of 15.
				panel.depth = _depth + 10;
			}
		}
		
		public override void RefreshPanelDepth(int nDepth)
		{
			SetControlListPanelDepth (nDepth);
			base.RefreshPanelDepth (nDepth);
		}
	}
}
