/*
 * Opens the firework celebration window only after fresh activity data arrives. Open subscribes to
 * the activity logic's refresh event and requests celebration info. The refresh callback then does
 * the real open by queuing the main prefab and six panel prefabs. Close removes the subscription.
 * The purchase helper checks the Jade balance and asks for confirmation before requesting
 * fireworks. Other helpers open the ranking and output-list windows.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;

namespace RENLABEX.Ui
{
	public class UiFireworkCelebrationLogic:BomberUiLogicBase
	{
		
		#region 数据区

		/// <summary>界面路径</summary>
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/ui_CelebrationWindow.prefab";
		public const string const_strCeleGiftItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_GiftBagPageModel.prefab";
		public const string const_strCeleRevelryItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_listModel.prefab";
		public const string const_strAccumRechargePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_TiredToChargePageModel.prefab";
		public const string const_strGradeTaskPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_IntegralPageModel_left.prefab";
		public const string const_strGradeRewardPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_IntegralPageModel_Right.prefab";
		public const string const_strRankRewardPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_RankingPageModel.prefab";

		public RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

		#endregion

		#region 属性

		public RENLABEX.Game.CLogicOperateActivity.CFireworkCelebrationInfo FireworkCelebrationInfo
		{
			get{ return m_iMoudlePlay.LogicOperateActivity.FireworkCelebrationInfo;}
		}

		public Dictionary<int,bool> DicCeleToggleActive
		{
			get{ return m_iMoudlePlay.LogicOperateActivity.DicCeleToggleActive;}
		}

		#endregion

		#region 核心

        public UiFireworkCelebrationLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay):base()
        {
            m_iMoudlePlay = aMoudlePlay;
        }

		public override E_UIForType UIType ()
		{
			return E_UIForType.UI_FireworkCelebration;
		}

		/// <summary>
		/// The real open, reached only from the refresh callback. base.Open is called here, not in
		/// the overridden Open.
		/// </summary>
		void _RealOpen()
		{
			AddNeedResources (const_strDesignerPath, TUiResourceType.EUi, false);
			AddNeedResources (const_strCeleGiftItemPath, TUiResourceType.EPanel, false);
			AddNeedResources (const_strCeleRevelryItemPath, TUiResourceType.EPanel, false);
			AddNeedResources (const_strAccumRechargePanelPath, TUiResourceType.EPanel, false);
			AddNeedResources (const_strGradeTaskPanelPath, TUiResourceType.EPanel, false);
			AddNeedResources (const_strGradeRewardPanelPath, TUiResourceType.EPanel, false);
			AddNeedResources (const_strRankRewardPanelPath, TUiResourceType.EPanel, false);
			base.Open();	
		}

		public override void Open ()
		{
			// While shown, Open does nothing and sends no new request.
			if (IsShowing == true)
				return;
			// Removing before adding keeps repeated Open calls from stacking handlers.
			m_iMoudlePlay.LogicOperateActivity.EventCelebrationInfoRefresh -= OnCelebrationInfoRefresh;
			m_iMoudlePlay.LogicOperateActivity.EventCelebrationInfoRefresh += OnCelebrationInfoRefresh;
			// The window appears only when this request leads the activity logic to raise
			// EventCelebrationInfoRefresh.
			m_iMoudlePlay.LogicOperateActivity.RequestCelebrationInfo ();
		}

		public override void Close()
		{
			m_iMoudlePlay.LogicOperateActivity.EventCelebrationInfoRefresh -= OnCelebrationInfoRefresh;
			base.Close();
		}

		void OnCelebrationInfoRefresh()
		{
			// Refreshes that arrive while the window is shown do not reopen it. The subscription
			// lasts until Close.
			if(IsShowing == false)
				_RealOpen();
		}
        #endregion

        #region 逻辑

		public void PurchaseFirework(int count,int price,int fireworkId)
		{
			int coinId = CTools.GetCurrencyId (E_CoinType.Jade);
			Data.ItemBaseData addCoin = null;
			// Looks up the Jade item record, whose name goes into the confirmation text.
			if (!LiteExtra.AData<Data.ItemBaseData>.Dict.TryGetValue(coinId,out addCoin))
			{
				RENLABEXDebug.Log(new object[]{"没有该货币"});
			}
			// Total cost: 10 fireworks at 20 each is 200. If the Jade balance is below 200, the
			// exchange or recharge window opens for 200 and the purchase stops there.
			int needMoney = count * price;
			if (needMoney > m_iMoudlePlay.RoleInfo.GetCurrencyNum (E_CoinType.Jade, true))
			{
				m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, needMoney, false);
				return;
			}
			string str = CTools.GetTextByStrID(90100619,needMoney,addCoin.name,count,fireworkId);
			str = CTools.GetFormtStringByMatch (str);
			// The firework request is sent only if the player confirms in the ask box.
			m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(str, delegate() {
				m_iMoudlePlay.LogicOperateActivity.RequestOpenFireWorks(count);
			},CTools.GetTextByStrID(90096008));
		}

		public void PurchaseLimitationFirework(int rechargeId)
		{
			// Passes the recharge id straight on, with no balance check or confirmation.
			m_iMoudlePlay.LogicOperateActivity.RequestOpenFireWorks99 (rechargeId);
		}

		//打开当前排行榜数据
		public  void OpenCelebrationRank()
		{
			m_iMoudlePlay.LogicOperateActivity.CelebrationRankLogic.Open();
		}

		//打开当前有什么产出
		public void OpenPropListUi()
		{
			// Opens the output list with the props held in the current revelry info.
			m_iMoudlePlay.LogicOperateActivity.CelebrationShowPropListLogic.Open(FireworkCelebrationInfo.CelebrationRevelryInfo.LtOutputProp);
		}
		#endregion

	}
}
