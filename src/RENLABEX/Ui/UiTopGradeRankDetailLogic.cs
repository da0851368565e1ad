/*
 * Opens the ranking detail window with its list and reward prefabs for a parent rank window. On
 * every close it asks the top-grade logic for the detail rank list before the base close runs.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 冲榜排行详情界面
    /// </summary>
    public class UiTopGradeRankDetailLogic : BomberUiLogicBase
    {
        const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/ui_RankingDetailsWindow.prefab";
        public const string const_strRankPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/RankingDetails_listmodel.prefab";
        public const string const_strRankItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/TopRankingWindow_RewardModel.prefab";

        RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        UiTopGradeRankLogic m_iRankLogic;
        public UiTopGradeRankLogic RankLogic { get { return m_iRankLogic; } }

        public UiTopGradeRankDetailLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay, UiTopGradeRankLogic rankLogic)
        {
            m_iMoudlePlay = iMoudlePlay;
            m_iRankLogic = rankLogic;
        }

        public override void Open()
        {
            // Reopening while showing goes through Close, so it also sends the rank list request.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strRankPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strRankItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            // Sent before base.Close on every close, including when the parent rank window closes
            // this one.
            MoudlePlay.TopGradeLogic.RequireRankList(CLogicTopGrade.RankListReqType.detailRankList);
            base.Close();
        }
    }
}
