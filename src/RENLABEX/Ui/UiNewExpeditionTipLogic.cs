/*
 * Runs the new expedition season banner window. Open queues the main prefab and the small item
 * panel, closing first if the window is already shown. GetRewardModle picks a rank reward bracket
 * from the current season data based on the player's own rank.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewExpeditionTipLogic : BomberUiLogicBase
    {
		const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_BannerWindow.prefab";
		public const string strItemPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
		public UiNewExpeditionTipLogic(RENLABEX.Game.CMoudlePlay _MoudlePlay)
        {
            m_iMoudlePlay = _MoudlePlay;
        }
		public RENLABEX.Game.CMoudlePlay MoudlePlay{get{return m_iMoudlePlay;}}

		#region 数据区
		public RENLABEX.Game.CNewExpeditionProgressInfo NewExpeditionProgressInfo{get{return MoudlePlay.LogicExpedition.NewExpeditionProgressInfo;}}
		#endregion

		#region 自定义数据

		#endregion

		#region 核心
		public override void Open()
		{
			if(IsShowing == true)
				Close();
			AddNeedResources(strMainUi, TUiResourceType.EUi, false);
			AddNeedResources(strItemPanleItem,TUiResourceType.EPanel,false);
			base.Open();
		}

		public override void Close()
		{
			base.Close();
		}
		#endregion

		#region 逻辑区
		/// <summary>
		/// Finds the bracket whose nStartRank..nEndRank holds SelfRank. With bIsNextRank it returns
		/// the entry before it, or the same one at index 0. Example: brackets [1-1],[2-5],[6-20]
		/// with rank 8 match index 2, so "next" gives [2-5]. A rank of 0 or below returns the last
		/// entry for "next", otherwise null. No season data, an empty list or an unmatched rank
		/// also give null.
		/// </summary>
		public Data.UnionWardSeasonRewardModle GetRewardModle(bool bIsNextRank)
		{
			int nSelfRank = NewExpeditionProgressInfo.SelfRank;
			if(NewExpeditionProgressInfo.CurSeasonData!=null && NewExpeditionProgressInfo.CurSeasonData.ltRankReward!=null&& NewExpeditionProgressInfo.CurSeasonData.ltRankReward.Count>0)
			{
				if(nSelfRank>0)
				{
					int nLen = NewExpeditionProgressInfo.CurSeasonData.ltRankReward.Count;
					for(int i=0;i< nLen;i++)
					{
						Data.UnionWardSeasonRewardModle aModle = NewExpeditionProgressInfo.CurSeasonData.ltRankReward[i];
						if(aModle.nStartRank <=nSelfRank && aModle.nEndRank>= nSelfRank)
						{
							if(bIsNextRank == true && i >=1)
							{
								return NewExpeditionProgressInfo.CurSeasonData.ltRankReward[(i-1)];
							}
							else
							{
								return aModle;
							}
						}
					}
				}
				else
				{
					//自身没进排行榜。只能看下一个段位的排名情况
					if(bIsNextRank == true)
						return NewExpeditionProgressInfo.CurSeasonData.ltRankReward[NewExpeditionProgressInfo.CurSeasonData.ltRankReward.Count-1];
				}

			}
			return null;
		}
		#endregion
    }
}
