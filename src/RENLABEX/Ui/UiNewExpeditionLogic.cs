/*
 * Drives the expedition main window. Open subscribes to three events on the expedition logic and
 * sends an info request. Each event handler forwards to the window's own public event. While the
 * window shows and the season is not resting, Update polls the server every five seconds. The
 * action methods check rest state, challenge count or purchase limit, then either show a notice or
 * send the matching message.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Data;
	using RENLABEX.Game;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;

	public class UiNewExpeditionLogic : BomberUiLogicBase
	{
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_MainWindow.prefab";
		private CMoudlePlay m_iMoudlePlay;
		public Action<bool> EventWndRefresh;
		public Action EventBoxRewardRefresh;
		public Action EvenBuyChallengeNumRefresh;
		/// <summary>
		/// The polling interval in seconds. Update compares against 5f directly rather than using
		/// this name.
		/// </summary>
		private const float const_RefreshTime = 5f;
		/// <summary>
		/// Seconds since the last request or refresh. It is reset by each request, by each refresh,
		/// and on close.
		/// </summary>
		private float m_timeStep;
		public CNewExpeditionProgressInfo NewExpeditionProgressInfo
		{
			get
			{
				return m_iMoudlePlay.LogicExpedition.NewExpeditionProgressInfo;
			}
		}

		public CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		public UiNewExpeditionLogic(CMoudlePlay _iMoudle)
		{
			m_iMoudlePlay = _iMoudle;
		}

		public override void Open()
		{
			// Closing first takes off any existing handlers, so the three += below never leave a
			// handler attached twice.
			if (IsShowing)
			{
				Close();
			}
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_MainWindow.prefab", TUiResourceType.EUi, false);
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionWndRefresh += HandleRefreshWndInfo;
			m_iMoudlePlay.LogicExpedition.EventBoxRewardRefresh += HandleGetBoxReward;
			m_iMoudlePlay.LogicExpedition.EventBuyChallengeNumRefresh += HandleBuyChallengeNumRefresh;
			SendRequestExpeditionInfoMsg(false);
			base.Open();
		}

		public override void Close()
		{
			m_timeStep = 0f;
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionWndRefresh -= HandleRefreshWndInfo;
			m_iMoudlePlay.LogicExpedition.EventBoxRewardRefresh -= HandleGetBoxReward;
			m_iMoudlePlay.LogicExpedition.EventBuyChallengeNumRefresh -= HandleBuyChallengeNumRefresh;
			base.Close();
		}

		/// <summary>
		/// One second after the prefab loads, a one-shot timer asks the expedition logic to open
		/// its reward window.
		/// </summary>
		public override void DesignerLoadFinish()
		{
			base.DesignerLoadFinish();
			TimeCallBack.BeginForNormalCallBack(this, 1f, delegate(object p)
			{
				m_iMoudlePlay.LogicExpedition.OpenGetRewardWnd();
			}, TimeCallBack.E_Style.E_Style_Once);
		}

		private void HandleRefreshWndInfo(bool bIsPlayerRefresh)
		{
			// An incoming refresh restarts the polling clock, so the next poll comes five seconds
			// after the latest data.
			m_timeStep = 0f;
			if (EventWndRefresh != null)
			{
				EventWndRefresh(bIsPlayerRefresh);
			}
		}

		private void HandleGetBoxReward()
		{
			if (EventBoxRewardRefresh != null)
			{
				EventBoxRewardRefresh();
			}
		}

		private void HandleBuyChallengeNumRefresh()
		{
			if (EvenBuyChallengeNumRefresh != null)
			{
				EvenBuyChallengeNumRefresh();
			}
		}

		public List<CNewExpeditionLevelInfo> GetShowingLevelInfos()
		{
			return NewExpeditionProgressInfo.LtExpeditionLevelInfos;
		}

		public void OpenHelp()
		{
			m_iMoudlePlay.UICommonExplainLogic.Open(95000143);
		}

		/// <summary>
		/// The rest-state notice takes priority over the no-challenges notice. A count of zero or
		/// below blocks the start.
		/// </summary>
		public void StartExpedition(CNewExpeditionLevelInfo info)
		{
			if (NewExpeditionProgressInfo.IsRest)
			{
				MoudlePlay.ShowNotice(90200324, 0);
			}
			else if (NewExpeditionProgressInfo.ChallengeNum <= 0)
			{
				MoudlePlay.ShowNotice(90200237, 0);
			}
			else
			{
				m_iMoudlePlay.LogicExpedition.SendCStartExpedition2Msg2410(info.nRank, info.aLevelRoleInfo.SpriteId, true);
			}
		}

		public void StartQuickExpedition(CNewExpeditionLevelInfo info)
		{
			if (NewExpeditionProgressInfo.IsRest)
			{
				MoudlePlay.ShowNotice(90200324, 0);
			}
			else if (NewExpeditionProgressInfo.ChallengeNum <= 0)
			{
				MoudlePlay.ShowNotice(90200237, 0);
			}
			else
			{
				m_iMoudlePlay.LogicExpedition.SendCExpeditionQuickMsg2808(info.nRank, info.aLevelRoleInfo.SpriteId, true);
			}
		}

		public void GetMoreChallenge()
		{
			if (NewExpeditionProgressInfo.IsRest)
			{
				MoudlePlay.ShowNotice(90200324, 0);
				return;
			}
			// An empty or missing purchase table ends the call silently, with no notice.
			if (ExpeditionConfigData.Get().fight_num_buy == null || ExpeditionConfigData.Get().fight_num_buy.Length == 0)
			{
				return;
			}
			// The purchase limit is the last entry's nNum plus any VIP bonus. For example, a last
			// nNum of 5 plus a bonus of 2 gives 7.
			int a = ExpeditionConfigData.Get().fight_num_buy.Last<ExpeditionBuyChallengeNumData>().nNum;
			int vipLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel;
			Dictionary<int, int> fight_num_buy_vip = ExpeditionConfigData.Get().fight_num_buy_vip;
			if (fight_num_buy_vip != null && fight_num_buy_vip.ContainsKey(vipLevel))
			{
				a += fight_num_buy_vip[vipLevel];
			}
			if (NewExpeditionProgressInfo.BuyChallengeNum >= a)
			{
				MoudlePlay.ShowNotice(90160794, 0);
				return;
			}
			ItemNeed buyChallengeCost = MoudlePlay.LogicExpedition.GetBuyChallengeCost();
			if (buyChallengeCost == null || buyChallengeCost.aItemData == null)
			{
				return;
			}
			int num = buyChallengeCost.nNumber;
			// This is the number of purchases left. With a limit of 7 and 3 already bought, the
			// prompt shows 4.
			int num2 = a - NewExpeditionProgressInfo.BuyChallengeNum;
			UiMessageBoxLogic uiMessageBoxLogic = new UiMessageBoxLogic();
			// The purchase-message sender goes in the second callback slot, and the first slot is
			// null.
			uiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90160792), CTools.GetTextByStrID(90200330, new object[] { num, buyChallengeCost.aItemData.name, num2 }), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), null, MoudlePlay.LogicExpedition.SendCBuyNumExpedition2Msg2406, true, false);
		}

		public void OnClickRanking()
		{
			MoudlePlay.LogicExpedition.UiNewExpeditionRankWndLogic.Open();
		}

		public void OnClickSeasonReward()
		{
			MoudlePlay.LogicExpedition.UiNewExpeditionRewardWndLogic.Open();
		}

		public void OnClickShop()
		{
			MoudlePlay.OpenUiForType(E_UIForType.UI_Mall, 2, 0, "", new object[0]);
		}

		public void OnClickRecord()
		{
			MoudlePlay.LogicExpedition.UiNewExpeditionRecordWndLogic.Open();
		}

		public void GetBoxReward()
		{
			if (NewExpeditionProgressInfo == null)
			{
				return;
			}
			// CanGet sends the claim message. NotOpen shows a preview box listing the configured
			// chest items. Any other state does nothing.
			if (NewExpeditionProgressInfo.eRewardState == E_ExpeditionChestRewardState.CanGet)
			{
				m_iMoudlePlay.LogicExpedition.SendGetBoxRewardMsg();
				return;
			}
			if (NewExpeditionProgressInfo.eRewardState == E_ExpeditionChestRewardState.NotOpen)
			{
				UiMessageBoxWithItemLogic.BtnDesc btnYes = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90100343), null);
				MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90200328), "", CTools.GetTextByStrID(90200329), ExpeditionConfigData.Get().RewardItemNeed, btnYes, null, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, -1f, true, "");
			}
		}

		public void OnOpenTipWnd()
		{
			MoudlePlay.LogicExpedition.UiNewExpeditionTipLogic.Open();
		}

		public void SendRequestExpeditionInfoMsg(bool bIsPlayerRefresh = false)
		{
			// Only a refresh by the player is gated. The timed poll skips both checks.
			if (bIsPlayerRefresh)
			{
				if (NewExpeditionProgressInfo.IsRest)
				{
					MoudlePlay.ShowNotice(90200324, 0);
					return;
				}
				if (NewExpeditionProgressInfo.LastRefreshTime > CGameMaster.Instance.CurServerTimeMS)
				{
					// The remaining wait is whole seconds, rounded down. For example, 12,500 ms
					// ahead shows 12.
					long num = (NewExpeditionProgressInfo.LastRefreshTime - CGameMaster.Instance.CurServerTimeMS) / 1000L;
					MoudlePlay.ShowNotice(CTools.GetTextByStrID(90200229, new object[] { num }), 0, true, false);
					return;
				}
			}
			// Resetting here stops Update from sending again until another five seconds pass.
			m_timeStep = 0f;
			m_iMoudlePlay.LogicExpedition.SendCExpedition2InfoMsg2400(bIsPlayerRefresh);
		}

		public override void Update(float fDeltaTime)
		{
			base.Update(fDeltaTime);
			// Polling pauses during the rest state and while the window is hidden.
			if (IsShowing && !NewExpeditionProgressInfo.IsRest)
			{
				m_timeStep += fDeltaTime;
				if (m_timeStep >= 5f)
				{
					SendRequestExpeditionInfoMsg(false);
				}
			}
		}

		public override bool FullScene()
		{
			return true;
		}

		public override bool FullScreenHideCamera()
		{
			return true;
		}
	}
}
