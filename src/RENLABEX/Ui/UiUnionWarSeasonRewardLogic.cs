/*
 * Backs the union war season and weekly reward window. Open loads the window prefab and list-item
 * panels, and subscribes to LogicUnionWar's reward refresh event. That event is forwarded to the
 * view through EventRefreshRewardInfo, and Close removes the subscription. Reward lists, reward
 * info and weekly info are read from LogicUnionWar on each access. GetSeasonReward sends the claim
 * request, checking the union reward limit first for type 1.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarSeasonRewardLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionCampArenaAwardWindow.prefab";
        public const string const_strPanelItemPathWeek = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/CampArenaAwardWindow_WeekModel.prefab";
        public const string const_strPanelItemPathSeason = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/CampArenaAwardWindow_SeasonModel.prefab";
        public const string const_strPanleSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        /// <summary>
        /// Shares its path with const_strPanleSmallItem, so both resource requests name the same
        /// prefab.
        /// </summary>
        public const string const_strAwardItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        public CMoudlePlay m_iMoudlePlay;
        public DelegateRefreshRewardInfo EventRefreshRewardInfo;

        public UiUnionWarSeasonRewardLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public CUnionWarSeasonRewardInfos UnionWarSeasonRewardInfo
        {
            // Read through on every access; nothing is cached here.
            get { return m_iMoudlePlay.LogicUnionWar.UnionWarSeasonRewardInfo; }
        }

        public List<UnionWardSeasonRewardModle> GetRewardListByType(E_UnionWarRewardType eRewardType)
        {
            if (eRewardType == E_UnionWarRewardType.SeasonReward)
                return m_iMoudlePlay.LogicUnionWar.UnionWarSeasonRewardInfo.SeasonConfigData.UnionWarSeasonRewardShow;
            else if (eRewardType == E_UnionWarRewardType.WeekReward)
                return m_iMoudlePlay.LogicUnionWar.UnionWarSeasonRewardInfo.SeasonConfigData.UnionWarWeekRewardShow;
            // Types other than season and week rewards return null.
            return null;
        }

        public CUnionWarRewardInfo WeekRewardInfo
        {
            get { return m_iMoudlePlay.LogicUnionWar.UnionWarSeasonRewardInfo.aWeekRewardInfo; }
        }
        

        public override void Open()
        {
            // Returning when already showing keeps the subscription below from being added twice.
            if (IsShowing) { return; }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelItemPathWeek, TUiResourceType.EPanel, false);//load listmodel 
            AddNeedResources(const_strPanelItemPathSeason, TUiResourceType.EPanel, false);//load listmodel 
            AddNeedResources(const_strPanleSmallItem, TUiResourceType.EPanel, false); // load small icon
            AddNeedResources(const_strAwardItem, TUiResourceType.EPanel, false);
            m_iMoudlePlay.LogicUnionWar.EventRefreshUnionWarSeasonRewardInfo += OnRefreshSeasonRewardInfo;
            base.Open();

        }

        public override void Close()
        {
            // Matches the subscription made in Open.
            m_iMoudlePlay.LogicUnionWar.EventRefreshUnionWarSeasonRewardInfo -= OnRefreshSeasonRewardInfo;
            base.Close();

        }

        /// <summary>
        /// Forwards the refreshed info to the view; with no subscriber it does nothing.
        /// </summary>
        private void OnRefreshSeasonRewardInfo(CUnionWarRewardInfo info)
        {
            if (EventRefreshRewardInfo != null)
                EventRefreshRewardInfo(info);
        }

        public void GetSeasonReward(int rewardType,int rewardIndex)
        {
            // Type 1 claims must pass the union's weekly rank award check, and when it fails no
            // request is sent; every other type is sent without a check.
            if (rewardType==1)
            {
                if (!m_iMoudlePlay.LogicUnion.CheckUnionReward(CLogicUnion.ERewardLimitFunction.UnionRankWeekAward))
                {
                    return;
                }
            }
            m_iMoudlePlay.LogicUnionWar.SendRequestUnionWarSeasonRewardMsg(rewardType, rewardIndex);
        }

        public delegate void DelegateRefreshRewardInfo(CUnionWarRewardInfo info);

    }


}
