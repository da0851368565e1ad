/*
 * Opens the union-war ranking window with its layout and two row prefabs, one for the normal list
 * and one for the top-100 list. Both lists come from the union-war logic's display info. The
 * top-100 list is fetched on demand: a missing or empty list triggers a request to the server.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiUnionWarRankWindowLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionBattleFieldRankWindow.prefab";
        public const string const_strPanelItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattleFieldRank_listmodel.prefab";
        public const string const_strTop100ItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattleFieldRank_Bestlistmodel.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public UiUnionWarRankWindowLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // Reopening while shown goes through Close before the resources are queued again.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strPanelItemPath, TUiResourceType.EPanel);
            AddNeedResources(const_strTop100ItemPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {

            base.Close();
        }

        /// <summary>
        /// Returns the display info's list as it is, which may itself be null. Returns null when no
        /// display info exists yet.
        /// </summary>
        public List<CUnionBattlePointRank> GetBattlePointRanks()
        {
            if (null != m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos)
            {
                return m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.RankInfoList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A null return has two causes. With no display info at all, nothing is sent. With a null
        /// or empty top-100 list, a rank request is sent on every call until data arrives.
        /// </summary>
        public List<CUnionBattlePointRank> GetTop100Ranks()
        {
            if (null != m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos)
            {
                List<CUnionBattlePointRank> _top100RankList = m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.Top100RankInfoList;

                if (null != _top100RankList && 0 != _top100RankList.Count)
                {
                    return m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.Top100RankInfoList;
                }
                else
                {
                    m_iMoudlePlay.LogicUnionWar.SendUnionBattlePointRankMsg();
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
