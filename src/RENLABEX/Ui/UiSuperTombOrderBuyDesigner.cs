/*
 * Popup for buying the super tomb order master upgrade. On opening it previews two reward lists
 * taken from the welfare logic. Init checks that the tomb order state exists and subscribes to the
 * super charge success event, which Release unsubscribes. ShowUi runs when showing finishes: it
 * sets up one buy button per upgrade recharge entry, rebuilds both reward tables and resets their
 * scroll views. A successful master purchase closes the popup.
 */
using RENLABEX.Game;
using UnityEngine;
using CTools = global::CTools;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
	public class UiSuperTombOrderBuyDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[Tooltip("购买大师按钮")]
		private UiTombOrderBuyMasterItem[] payMasterItems;
		[SerializeField]
		[Tooltip("关闭购买大师")]
		private GameObject closeBuyMaster;
		[SerializeField]
		[Tooltip("大师预览奖励1")]
		private UITable m_uiReward1;
		[SerializeField]
		[Tooltip("大师预览奖励2")]
		private UITable m_uiReward2;
		[SerializeField]
		[Tooltip("预览奖励1ScrollView")]
		private UIScrollView m_uiScrollView1;
		[SerializeField]
		[Tooltip("预览奖励2ScrollView")]
		private UIScrollView m_uiScrollView2;

	    private UiSuperTombOrderBuyLogic m_iLogic;

		private List<UiCommonSmallItemPanel> ltShowReward1Panels = new List<UiCommonSmallItemPanel>();
		private List<UiCommonSmallItemPanel> ltShowReward2Panels = new List<UiCommonSmallItemPanel>();
 
		/// <summary>
		/// Read from the welfare state on every access, so it always reflects the latest state and
		/// may become null.
		/// </summary>
		public TombOrderInfo TombOrderInfo{
			get{
				return m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo;
			}
		}
		public override void Init()
		{
			m_iLogic = UiLogic as UiSuperTombOrderBuyLogic;
			// Without tomb order data there is nothing to buy, so the popup closes at once. Init
			// still goes on to subscribe and run base initialization.
			if(TombOrderInfo == null && m_iLogic != null){
				m_iLogic.Close();
			}

			ltShowReward1Panels = new System.Collections.Generic.List<UiCommonSmallItemPanel>();
			ltShowReward2Panels = new System.Collections.Generic.List<UiCommonSmallItemPanel>();
			ToolsForUI.AddClickEvent(closeBuyMaster,OnClickCloseBuyMasterBtn);
			// Paired with the unsubscribe in Release. Without it, a closed popup would still get
			// charge results.
			m_iLogic.MoudlePlay.LogicWelfare.EventSuperChargeSuccess += OnChargeSuccess;
			base.Init();	
		}

		public override void ShowFinished()
		{
            ShowUi();
            base.ShowFinished();
		}

		public override void Release()
		{
			// Both lists are released separately, so panels from either reward table are freed
			// even if the other list is null.
			if(ltShowReward1Panels != null){
				ToolsForUI.ClearPanelList(ref ltShowReward1Panels, UiLogic);
			}
			if(ltShowReward2Panels != null){
				ToolsForUI.ClearPanelList(ref ltShowReward2Panels, UiLogic);
			}
			m_iLogic.MoudlePlay.LogicWelfare.EventSuperChargeSuccess -= OnChargeSuccess;
            base.Release();
		}

		/// <summary>
		/// Shows the UI.
		/// </summary>
		private void ShowUi()
		{
			if (TombOrderInfo != null && payMasterItems != null) {
				// A button is set up only if a recharge entry exists at its index; extra buttons
				// are left untouched. Example: three buttons and two entries set up buttons 0 and
				// 1 only.
				for (int i = 0; i < payMasterItems.Length; i++) {
					if( TombOrderInfo.upgradeRechargeInfos != null && TombOrderInfo.upgradeRechargeInfos.Count > i)
					{
						payMasterItems[i].UiLogic = m_iLogic;
						// Every button is given the Master buy type.
						payMasterItems[i].Init (TombOrderInfo.upgradeRechargeInfos [i],(int)SuperTombBuyType.Master);
					}
				}
			}
			if(m_uiReward1 != null){
				// Clearing before adding lets ShowUi run again without leaving stale reward
				// panels.
				ToolsForUI.ClearPanelList(ref ltShowReward1Panels, UiLogic);
				if(m_iLogic.MoudlePlay.LogicWelfare.LtSpuerOrderReward != null && m_iLogic.MoudlePlay.LogicWelfare.LtSpuerOrderReward.Count > 0){
					var num = m_iLogic.MoudlePlay.LogicWelfare.LtSpuerOrderReward.Count;
					// AddPanelList creates num panels from the small item prefab and calls the
					// delegate with each panel and its index. The delegate reads the reward's item
					// ID and amount at that index.
					ToolsForUI.AddPanelList(ref ltShowReward1Panels, UiLogic, num, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
						m_uiReward1.transform,
						delegate (UiCommonSmallItemPanel item, int idx)
						{
							item.UiLogic = UiLogic;
							item.Init();
							int id = m_iLogic.MoudlePlay.LogicWelfare.LtSpuerOrderReward [idx].nID;
							int value = m_iLogic.MoudlePlay.LogicWelfare.LtSpuerOrderReward [idx].nValue;
							item.SetData(id, value);
						}
					);
				}
				// Repositions even when no rewards were added, so an emptied table is laid out
				// again.
				m_uiReward1.Reposition();
			}

			if(m_uiReward2 != null){
				ToolsForUI.ClearPanelList(ref ltShowReward2Panels, UiLogic);
				// The second table lists the rewards in LtSuperOrderRewardCanGet and is built the
				// same way as the first.
				if(m_iLogic.MoudlePlay.LogicWelfare.LtSuperOrderRewardCanGet != null && m_iLogic.MoudlePlay.LogicWelfare.LtSuperOrderRewardCanGet.Count > 0){
					var num = m_iLogic.MoudlePlay.LogicWelfare.LtSuperOrderRewardCanGet.Count;
					ToolsForUI.AddPanelList(ref ltShowReward2Panels, UiLogic, num, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
						m_uiReward2.transform,
						delegate (UiCommonSmallItemPanel item, int idx)
						{
							item.UiLogic = UiLogic;
							item.Init();
							int id = m_iLogic.MoudlePlay.LogicWelfare.LtSuperOrderRewardCanGet [idx].nID;
							int value = m_iLogic.MoudlePlay.LogicWelfare.LtSuperOrderRewardCanGet [idx].nValue;
							item.SetData(id, value);
						}
					);
				}
				m_uiReward2.Reposition();
			}

			// The scroll views reset only after both tables have been laid out, so they start at
			// the top of the new content.
			if (m_uiScrollView1 != null) {
				m_uiScrollView1.ResetPosition ();
			}
			if (m_uiScrollView2 != null) {
				m_uiScrollView2.ResetPosition ();
			}
		}

		private void OnClickCloseBuyMasterBtn(GameObject go){
			m_iLogic.Close ();
		}
		private void OnChargeSuccess(bool isBuyMaster){
			// Only a master purchase closes the popup; other super charge successes leave it open.
			if(isBuyMaster){
				m_iLogic.Close ();
			}
		}
    }

}
