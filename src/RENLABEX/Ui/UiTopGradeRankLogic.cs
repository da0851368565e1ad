/*
 * Runs the ranking window, loading its list and reward prefabs, and owns a detail window that it
 * creates on first use and passes itself to. Close shuts the detail window first, which makes that
 * window request the detail rank list. It then drops the detail window so the next ShowDetail
 * builds a new one.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 冲榜排行面板逻辑层
    /// </summary>
    public class UiTopGradeRankLogic : BomberUiLogicBase
    {
        const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/ui_TopRankingWindow.prefab";
        public const string const_strRankPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/TopRanking_listmodel.prefab";
        public const string const_strRankItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/TopRankingWindow_RewardModel.prefab";
        RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        UiTopGradeRankDetailLogic detailogic;
        public UiTopGradeRankDetailLogic DetailLogic
        {
            get
            {
                if (detailogic == null)
                {
                    // The detail window receives this instance and exposes it as its RankLogic.
                    detailogic = new UiTopGradeRankDetailLogic(MoudlePlay, this);
                }
                return detailogic;
            }
        }

        public UiTopGradeRankLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public override void Open()
        {
            if (IsShowing)
            {
                // This Close also closes and drops any open detail window.
                Close();
            }
            AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strRankPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strRankItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            if (detailogic != null)
            {
                detailogic.Close();
                detailogic = null;
            }
            base.Close();
        }

        /// <summary>
        /// 打开排行榜详情界面
        /// </summary>
        public void ShowDetail()
        {
            DetailLogic.Open();
        }

        public void OnClickItem(CItemBaseInfo itemInfo)
        {
            // Shows the clicked reward's item tip through the module's item logic.
            m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(itemInfo, null, null, false, true, false, false, true);
        }
    }
}
