/*
 * Runs the union war player ranking popup, switching between the player's own union ranking and
 * the ranking across both unions. The m_bIsSelfUnion flag picks which list and which self rank the
 * view reads. Every read goes straight to the union war logic, so values are current at read time.
 * Open closes and returns unless the player is in a union war; otherwise it subscribes to the
 * detail rank refresh, which is forwarded to the view's EventDetailRankRefresh. Close unsubscribes
 * and resets the flag, so a later parameterless Open shows the both-union ranking.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionWarDetailRankLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldRankingWindow.prefab";
        public const string const_strPanelItemPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow/BattlefieldRanking_listmodel.prefab";

        public CMoudlePlay m_iMoudlePlay;
        private bool m_bIsSelfUnion;

        public CUnionWarBattleInfo UnionWarBattleInfo
        {
            get
            {
                return m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo;
            }
        }

        /// <summary>
        /// Always comes from the both-union ranking, whichever list is showing.
        /// </summary>
        public CUnionWarPlayerRankInfo SelfRankInfo
        {
            get
            {
                return m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.SelfRankInfoInBothUnion;
            }
        }

        /// <summary>
        /// In the own-union view the rank comes from a separate field. Otherwise it is the Rank of
        /// the both-union self entry.
        /// </summary>
        public int SelfRank
        {
            get
            {
                if (m_bIsSelfUnion)
                {
                    return m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.SelfRankInSelfUnion;
                }
                else
                {
                    return m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.SelfRankInfoInBothUnion.Rank;
                }
            }
        }

        public List<CUnionWarPlayerRankInfo> CurrentRankInfos
        {
            get
            {
                if (m_bIsSelfUnion)
                {
                    return m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos;
                }
                else
                {
                    return m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarAllPlayerRankInfos;
                }
            }
        }

        public UiUnionWarDetailRankLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public void Open(bool isSelfUnion)
        {
            // The flag is set before Open so the first refresh reads the right list. If the player
            // is not in a union war, Close resets it to false.
            m_bIsSelfUnion = isSelfUnion;
            Open();
        }
        
        public override void Open()
        {
            if (!RefreshWndIsShow())
            {
                return;
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strPanelItemPath, TUiResourceType.EPanel);
            m_iMoudlePlay.LogicUnionWar.EventUnionWarDetailRankRefresh += OnDetailRankRefresh;
            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnionWar.EventUnionWarDetailRankRefresh -= OnDetailRankRefresh;
            m_bIsSelfUnion = false;
            base.Close();
        }

        private void OnDetailRankRefresh()
        {
            if (EventDetailRankRefresh != null)
            {
                EventDetailRankRefresh();
            }
        }

        /// <summary>
        /// Closing here also removes the refresh handler and resets the list flag before Open
        /// returns.
        /// </summary>
        private bool RefreshWndIsShow()
        {
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                Close();
                return false;
            }
            return true;
        }

        public delegate void DelegateDetailRankRefresh();
        public DelegateDetailRankRefresh EventDetailRankRefresh;

        /// <summary>
        /// Flips between the two locally held lists and redraws without sending any request.
        /// </summary>
        public void SwitchShowDetailRankList()
        {
            m_bIsSelfUnion = !m_bIsSelfUnion;
            if (EventDetailRankRefresh != null)
            {
                EventDetailRankRefresh();
            }
        }

        public void OnOpenSetMark()
        {
            m_iMoudlePlay.LogicUnionWar.UnionWarSetMarkLogic.Open();
        }
    }
}
