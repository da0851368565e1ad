/*
 * Shows a list of point-exchange boxes and the player's current score. On ShowFinished it takes
 * its logic from UiLogic and builds one item panel per BoxData entry under BoxTable. It then
 * subscribes RefreshUI to the logic's EventRefrehUI, so the list is rebuilt whenever the logic
 * raises it. Release unsubscribes and frees the panels. The scroll view's panel depth is kept one
 * above the window depth, both on refresh and whenever the window depth changes.
 */
using System.Collections.Generic;
using message;
using RENLABEX.Data;
using RENLABEX.Net;
namespace RENLABEX.Ui
{
	/// <summary>
	/// 公用兑换宝箱界面  （不再使用幸运转盘的数据）
	/// </summary>
	public class UiOperateCommonExchangeBoxDesigner : NGUIDesignerBase 
	{
		[UnityEngine.SerializeField]
		[UnityEngine.Header("宝箱 ScrollView")]
		private UIScrollView BoxScrollView;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("宝箱 Table")]
		private UITable	BoxTable;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("抽奖赠送积分label")]
		private UILabel OnceScore;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("拥有积分label")]
		private UILabel HaveScore;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("关闭")]
		private UnityEngine.GameObject CloseBtn;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("最底下的说明label")]
		private UILabel TipLine;

		private UiOperateCommonExchangeBoxLogic mLogic;
		private List<UiOperateCommonExchangeBoxItemPanel> ltRankItem;

		public override void Release ()
		{
			ToolsForUI.ClearPanelList(ref ltRankItem, UiLogic);
			// mLogic is set only in ShowFinished, so it may still be null when released before
			// that point.
			if (mLogic != null)
				mLogic.EventRefrehUI -= RefreshUI;
			base.Release ();
		}
		private void ClickClose(UnityEngine.GameObject go)
		{
			// Depends on ShowFinished having set mLogic.
			mLogic.Close();
		}
		public override void ShowFinished()
		{
			base.ShowFinished();
			// The bottom explanation label is always hidden in this window.
			ToolsForUI.FastSetActive(TipLine,false);
			mLogic = UiLogic as UiOperateCommonExchangeBoxLogic;
			RefreshUI();
			ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
			// Subscribed after the first RefreshUI, so that initial fill happens exactly once
			// here.
			mLogic.EventRefrehUI += RefreshUI;
		}

		private void RefreshUI()
		{
			if (BoxTable != null && mLogic.BoxData!=null)
			{
				// Old panels are cleared before rebuilding, so repeated refreshes don't stack
				// duplicate rows.
				ToolsForUI.ClearPanelList(ref ltRankItem, UiLogic);
				// SetBoxItem is called back for each created panel with its index into BoxData.
				ToolsForUI.AddPanelList(ref ltRankItem, UiLogic, mLogic.BoxData.Count, 
				                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/LuckGoldenEggsRankWindow_RankBoxModel.prefab", 
				                        BoxTable.transform, SetBoxItem);
				BoxTable.Reposition();
			}
			if (BoxScrollView != null)
			{
				BoxScrollView.panel.depth = UiLogic.WindowDepth + 1;
				BoxScrollView.ResetPosition();
			}
			// Runs even when BoxTable or BoxData is null, so the score label still updates.
			SetLabelText(HaveScore,mLogic.CurScore.ToString());
		}
		
		private void SetBoxItem(UiOperateCommonExchangeBoxItemPanel _panel , int _index)
		{
			// Panels whose index falls outside BoxData are left unfilled.
			if (_panel != null && _index  < mLogic.BoxData.Count)
			{
				_panel.SetItemData(mLogic,mLogic.BoxData[_index],mLogic.CurScore);
            }
		}

        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (BoxScrollView != null)
            {
                BoxScrollView.panel.depth = UiLogic.WindowDepth + 1;
            }
        }
	}
}
