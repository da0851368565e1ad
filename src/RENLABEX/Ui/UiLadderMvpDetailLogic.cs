/*
 * Logic for the MVP popup shown when sharing a ladder result. Open(model) sets the MVP entry
 * directly. The parameterless Open, when no entry is set, scans the current ladder result points
 * for one that is both MVP and on the winning side, then loads the prefab. Close clears the entry
 * so the next plain Open searches again.
 */
using UnityEngine;
 

using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 竞技场分享时弹出的界面
    /// </summary>
    public class UiLadderMvpDetailLogic : BomberUiLogicBase
    {

        public const string const_LadderMvpDetailWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/ui_Rank_MVPShowWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        private LanderBattlePointList m_aMvpModel;
        public LanderBattlePointList MvpModel { get { return m_aMvpModel; } }
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiLadderMvpDetailLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;

        }
        public LadderResultBase LadderResult
        {
            get
            {
               return m_iMoudlePlay.LogicLadder.LadderResult;
            }
        }
        public override void Open()
        {
            if (m_aMvpModel == null)
            {
                LadderResultBase LadderResult = this.LadderResult;
                if (LadderResult != null && LadderResult.ltLanderPoint != null)
                {
                    for (int i = 0; i < LadderResult.ltLanderPoint.Count; i++)
                    {
                        // The loop does not break, so when several entries qualify the last one
                        // wins. When none qualify, the model stays null.
                        if (LadderResult.ltLanderPoint[i].bIsMvp && LadderResult.ltLanderPoint[i].bIsWin)
                        {
                            m_aMvpModel = LadderResult.ltLanderPoint[i];
                        }
                    }
                   
                }
            }
          
            AddNeedResources(const_LadderMvpDetailWindow, BomberUiLogicBase.TUiResourceType.EUi, false);

            base.Open();
        }

        public void Open(LanderBattlePointList aMvpModel)
        {
            m_aMvpModel = aMvpModel;
            Open();
        }
        public override void Close()
        {
            base.Close();
            // Cleared after the base close so the next parameterless Open runs the search again.
            m_aMvpModel = null;
        }
    }
}
