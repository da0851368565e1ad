/*
 * Holds rank reward data and an instruction id for the rank explanation window, and loads the
 * window and its label prefab. SetData stores both values and then opens the window, so the view
 * finds them in place as it builds.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRankExplainWindowLogic : BomberUiLogicBase
    {
        public const string strRankExplainWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/ui_RankExplainWindow.prefab";
        public const string strRankExplainWindowLable = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/RankExplainWindow_label.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        private RankRewardData m_aRankRewardData;
        /// <summary>
        /// Kept as is when Open is called directly; SetData replaces it.
        /// </summary>
        public int m_nRankingInstructions = 90095026;

        public RankRewardData ARankRewardData { get { return m_aRankRewardData; } }

        public UiRankExplainWindowLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Stores the data before opening so the view never reads an earlier value.
        /// </summary>
        public void SetData(RankRewardData aRankRewardData, int nRankingInstructions)
        {
            m_aRankRewardData = aRankRewardData;
            m_nRankingInstructions = nRankingInstructions;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strRankExplainWindow, BomberUiLogicBase.TUiResourceType.EUi);
            AddNeedResources(strRankExplainWindowLable, BomberUiLogicBase.TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
