/*
 * Backs the season info window for one ladder type. Open(ELadderType) stores the type and calls
 * Open, which queues four prefabs and subscribes RefreshTeamReward to the ladder logic's
 * team-reward refresh. That handler passes the level ids on to EventUpdateAward for the view. The
 * season reward list is fetched lazily and cached. Close clears the cache and removes the
 * subscription.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLadderSeasonInfoWindowLogic : BomberUiLogicBase
    {
        public delegate void DelegateUpdateAward(int[] arrLadderLevelIds);
        /// <summary>
        /// Listeners get the ladder level ids passed on from the ladder logic's team-reward
        /// refresh. It stays null until the view attaches a handler.
        /// </summary>
        public DelegateUpdateAward EventUpdateAward;

        const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaSeasonInfoWindow/ui_Rank_SeasonInfoWindow.prefab";
        public const string strPanleLevelaward = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaSeasonInfoWindow/levelawardlist_Model.prefab";
        public const string strBtnPanleLevelaward = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaSeasonInfoWindow/StageAwardlist_Model.prefab";
        public const string strPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Selects which ladder pattern GetLadderSeasonData and ArrLadderSeasonReward read, so it
        /// must be set, normally through Open(ELadderType), before either is used.
        /// </summary>
        public ELadderType ladderTyp;

        public UiLadderSeasonInfoWindowLogic(CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;
        }

        public CMoudlePlay iMoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public override void Open()
        {
            AddNeedResources(strMainUi, TUiResourceType.EUi, false);
            AddNeedResources(strPanleLevelaward, TUiResourceType.EPanel, false);
            AddNeedResources(strPanleItem, TUiResourceType.EPanel, false);
            AddNeedResources(strBtnPanleLevelaward, TUiResourceType.EPanel, false);

            // Paired with the removal in Close, so each Open should be matched by one Close to
            // keep the handler attached only once.
            m_iMoudlePlay.LogicLadder.EventLadderRefreshTeamReward += RefreshTeamReward;

            base.Open();
        }

        void RefreshTeamReward(int[] arrLadderLevelIds)
        {
            // Forwards only when someone is subscribed; otherwise the refresh is dropped.
            if (EventUpdateAward != null)
            {
                EventUpdateAward(arrLadderLevelIds);
            }
        }

        public LadderSeasonData GetLadderSeasonData()
        {
            return m_iMoudlePlay.LogicLadder.GetLadderPattern(ladderTyp).SeasonData;
        }

        List<LanderTeamRewardInfo> m_arrLadderSeasonReward = null;
        public List<LanderTeamRewardInfo> ArrLadderSeasonReward
        {
            get
            {
                // Cached after the first successful read. If the pattern for ladderTyp is not a
                // LadderTeamModel, the field stays null, the lookup runs again on every read, and
                // each read returns null.
                if (m_arrLadderSeasonReward == null)
                {
                    LadderTeamModel model = m_iMoudlePlay.LogicLadder.GetLadderPattern(ladderTyp) as LadderTeamModel;

                    if (model != null)
                    {
                        m_arrLadderSeasonReward = model.ArrSeasonReward;
                    }
                }

                return m_arrLadderSeasonReward;
            }
        }

        public void GetAward(int nAwardId)
        {
            // Only sends the claim for this award id; nothing here changes the cached reward list.
            m_iMoudlePlay.LogicLadder.SendGetLadderTeamAward(nAwardId);
        }

        public void Open(ELadderType ladderType)
        {
            ladderTyp = ladderType;
            Open();
        }

        public override void Close()
        {
            // Clearing the cache makes the next open reload the list for whatever ladder type it
            // is given.
            m_arrLadderSeasonReward = null;
            m_iMoudlePlay.LogicLadder.EventLadderRefreshTeamReward -= RefreshTeamReward;
            base.Close();
        }
    }
}
