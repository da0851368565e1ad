/*
 * Describes one entry in the reward window. SetUpSeasonReward and SetUpRankReward each fill the
 * title, item list, type and claim state for one kind of reward.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Data;
	using RENLABEX.Game;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class NewExpeditionRewardInfo
	{
		public int nRewardId;
		public E_RewardType eRewardType;
		public string strTitle;
		public List<ItemNeed> ltItemNeeds;
		public E_ExpeditionChestRewardState eRewardState;

		public void SetUpSeasonReward(List<ItemNeed> rewardItem, E_ExpeditionChestRewardState _eRewardState, int rewardRank)
		{
			// The id is the tier's rank. The reward window looks up this id when the server
			// reports a claimed tier.
			this.nRewardId = rewardRank;
			this.eRewardType = E_RewardType.Season;
			this.strTitle = CTools.GetTextByStrID(90200561, new object[] { rewardRank });
			this.eRewardState = _eRewardState;
			this.ltItemNeeds = rewardItem;
		}

		public void SetUpRankReward(List<ItemNeed> rewardItem, int rankStart, int rankEnd)
		{
			this.eRewardType = E_RewardType.Rank;
			this.eRewardState = E_ExpeditionChestRewardState.NotOpen;
			// The first matching case wins, so a start and end of -1 take the single-rank text.
			// For example, 1 and 1 give the single-rank text, 11 and -1 give the start-only text,
			// and 4 and 10 give the range text. nRewardId is never set here and keeps its default
			// of zero.
			if (rankStart == rankEnd)
			{
				this.strTitle = CTools.GetTextByStrID(90099238, new object[] { rankStart });
			}
			else if (rankEnd == -1)
			{
				this.strTitle = CTools.GetTextByStrID(90099240, new object[] { rankStart });
			}
			else
			{
				this.strTitle = CTools.GetTextByStrID(90099239, new object[] { rankStart, rankEnd });
			}
			this.ltItemNeeds = rewardItem;
		}

		public enum E_RewardType
		{
			Season,
			Rank,
			/// <summary>
			/// Pass is an alias with the same value as Season, not a third kind.
			/// </summary>
			Pass = Season,
		}
	}
}
