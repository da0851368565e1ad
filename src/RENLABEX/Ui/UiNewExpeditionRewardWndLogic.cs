/*
 * Builds the season and rank reward lists for the expedition reward window from the current season
 * data. When the server confirms a claim, the matching season entry is marked Got and the list is
 * re-sorted. Claimable entries always sort first. Open subscribes and builds the lists. Close
 * clears both lists and the listener.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Data;
	using RENLABEX.Game;
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class UiNewExpeditionRewardWndLogic : BomberUiLogicBase
	{
		private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_RewardWindow.prefab";
		public const string strRewardPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostRewardWindow_Model.prefab";
		public const string strItemPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
		private CMoudlePlay m_iMoudlePlay;
		public List<NewExpeditionRewardInfo> ltSeasonRewards;
		public List<NewExpeditionRewardInfo> ltRankRewards;
		public Action<int> EventRewardStateRefresh;

		public CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		public CNewExpeditionProgressInfo NewExpeditionProgressInfo
		{
			get
			{
				return MoudlePlay.LogicExpedition.NewExpeditionProgressInfo;
			}
		}

		/// <summary>
		/// nSeasonScore and nRank read the shared progress info on every access, so they always
		/// reflect its latest values.
		/// </summary>
		public int nSeasonScore
		{
			get
			{
				return NewExpeditionProgressInfo.SeasonScore;
			}
		}

		public int nRank
		{
			get
			{
				return NewExpeditionProgressInfo.SelfRank;
			}
		}

		public UiNewExpeditionRewardWndLogic(CMoudlePlay MoudlePlay)
		{
			m_iMoudlePlay = MoudlePlay;
		}

		public override void Open()
		{
			if (IsShowing)
			{
				Close();
			}
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_RewardWindow.prefab", TUiResourceType.EUi, false);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostRewardWindow_Model.prefab", TUiResourceType.EPanel, false);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", TUiResourceType.EPanel, false);
			// Removing the handler before adding it keeps a single subscription.
			m_iMoudlePlay.LogicExpedition.EventSeasonRewardRefresh -= HandleRewardStateRefresh;
			m_iMoudlePlay.LogicExpedition.EventSeasonRewardRefresh += HandleRewardStateRefresh;
			InitRewardInfo();
			base.Open();
		}

		public override void Close()
		{
			ltSeasonRewards = null;
			ltRankRewards = null;
			EventRewardStateRefresh = null;
			m_iMoudlePlay.LogicExpedition.EventSeasonRewardRefresh -= HandleRewardStateRefresh;
			base.Close();
		}

		private void HandleRewardStateRefresh(int nRewardId)
		{
			if (ltSeasonRewards != null)
			{
				// The id matches a season entry's end rank. An id with no matching entry still
				// re-sorts the list and raises the event.
				NewExpeditionRewardInfo newExpeditionRewardInfo = ltSeasonRewards.Find((NewExpeditionRewardInfo p) => p.nRewardId == nRewardId);
				if (newExpeditionRewardInfo != null)
				{
					newExpeditionRewardInfo.eRewardState = E_ExpeditionChestRewardState.Got;
				}
			}
			SeasonRewardsListSort();
			if (EventRewardStateRefresh != null)
			{
				EventRewardStateRefresh(nRewardId);
			}
		}

		public void GetAward(int nRewardId)
		{
			m_iMoudlePlay.LogicExpedition.SendGetSeasonRewardMsg(nRewardId);
		}

		/// <summary>
		/// Both lists are cleared or created first, so with no season data the window gets two
		/// empty lists.
		/// </summary>
		private void InitRewardInfo()
		{
			if (ltSeasonRewards == null)
			{
				ltSeasonRewards = new List<NewExpeditionRewardInfo>();
			}
			else
			{
				ltSeasonRewards.Clear();
			}
			if (ltRankRewards == null)
			{
				ltRankRewards = new List<NewExpeditionRewardInfo>();
			}
			else
			{
				ltRankRewards.Clear();
			}
			ExpeditionSeasonData curSeasonData = NewExpeditionProgressInfo.CurSeasonData;
			if (curSeasonData != null)
			{
				if (curSeasonData.rank_reward != null)
				{
					NewExpeditionRewardInfo newExpeditionRewardInfo = null;
					int count = curSeasonData.rank_reward.Count;
					for (int i = 0; i < count; i++)
					{
						UnionWardSeasonRewardModle unionWardSeasonRewardModle = curSeasonData.rank_reward[i];
						int nEndRank = unionWardSeasonRewardModle.nEndRank;
						E_ExpeditionChestRewardState e_ExpeditionChestRewardState;
						// A season tier is claimable when the player's rank is positive and no
						// worse than the tier's end rank. For example, at rank 8 with tiers ending
						// at 5, 10 and 20, tier 5 is NotOpen while 10 and 20 are CanGet. At rank 0
						// every tier is NotOpen.
						if (nRank > 0 && nRank <= nEndRank)
						{
							e_ExpeditionChestRewardState = E_ExpeditionChestRewardState.CanGet;
							// Tiers whose end rank the server lists as already claimed become Got
							// instead.
							if (NewExpeditionProgressInfo.ltSeasonRewardList != null && NewExpeditionProgressInfo.ltSeasonRewardList.Contains(nEndRank))
							{
								e_ExpeditionChestRewardState = E_ExpeditionChestRewardState.Got;
							}
						}
						else
						{
							e_ExpeditionChestRewardState = E_ExpeditionChestRewardState.NotOpen;
						}
						newExpeditionRewardInfo = new NewExpeditionRewardInfo();
						newExpeditionRewardInfo.SetUpSeasonReward(unionWardSeasonRewardModle.ltItem, e_ExpeditionChestRewardState, nEndRank);
						ltSeasonRewards.Add(newExpeditionRewardInfo);
					}
				}
				if (curSeasonData.ltRankReward != null)
				{
					NewExpeditionRewardInfo newExpeditionRewardInfo2 = null;
					for (int j = 0; j < curSeasonData.ltRankReward.Count; j++)
					{
						newExpeditionRewardInfo2 = new NewExpeditionRewardInfo();
						// Rank rewards are display-only here. They always start as NotOpen and
						// keep the order of the configuration.
						newExpeditionRewardInfo2.SetUpRankReward(curSeasonData.ltRankReward[j].ltItem, curSeasonData.ltRankReward[j].nStartRank, curSeasonData.ltRankReward[j].nEndRank);
						ltRankRewards.Add(newExpeditionRewardInfo2);
					}
				}
			}
			SeasonRewardsListSort();
		}

		public void SeasonRewardsListSort()
		{
			// CanGet entries come before all others. Within each group, entries sort by ascending
			// nRewardId. For example, the states NotOpen 5, CanGet 20 and Got 10 sort as 20, 5,
			// 10. This method needs ltSeasonRewards to be non-null.
			ltSeasonRewards.Sort((NewExpeditionRewardInfo a, NewExpeditionRewardInfo b) => (a.eRewardState != E_ExpeditionChestRewardState.CanGet || b.eRewardState == E_ExpeditionChestRewardState.CanGet) ? ((a.eRewardState == E_ExpeditionChestRewardState.CanGet || b.eRewardState != E_ExpeditionChestRewardState.CanGet) ? a.nRewardId.CompareTo(b.nRewardId) : 1) : -1);
		}
	}
}
