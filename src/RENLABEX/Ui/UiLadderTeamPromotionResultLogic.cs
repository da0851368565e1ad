/*
 * Drives two popup screens in the ladder team result sequence. Each screen registers its prefabs
 * before base.Open so they can load with the window. Neither holds its own result: both read the
 * one kept by the ladder logic. On Next, each hands control back to the ladder logic, which picks
 * the following screen. The two windows share no state apart from that ladder result.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Promotion result screen; LadderResult is null when the current result is not a team result.
    /// </summary>
    public class UiLadderTeamPromotionResultLogic : BomberUiLogicBase
    {
        public const string const_strLadderPromotionResult = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_PromotionWindow/ui_Rank_PromotionWindow.prefab";
        public const string const_strLadderStar            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_StarModel/Star_Model.prefab";

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }

        public UiLadderTeamPromotionResultLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public LadderTeamResultBase LadderResult
        {
            get { return m_iMoudlePlay.LogicLadder.LadderResult as LadderTeamResultBase; }
        }

        public override void Open()
        {
            // The window prefab is registered as the UI and the star prefab as a panel, both
            // before base.Open.
            AddNeedResources(const_strLadderPromotionResult, TUiResourceType.EUi,    false);
            AddNeedResources(const_strLadderStar,            TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void OnClickNext()
        {
            // The ladder logic decides which result screen follows, and this method does not close
            // the window itself.
            m_iMoudlePlay.LogicLadder.OpenNextLadderResultScene();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }

    /// <summary>
    /// Stage details screen shown after a victory; it takes part in the same result sequence as the
    /// promotion screen.
    /// </summary>
    public class UiLadderTempStageDetailsLogic : BomberUiLogicBase
    {
        public const string const_strLadderTempStageDetails = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_PromotionWindow/ui_Rank_VictoryPromotionWindow.prefab";

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }

        public LadderTeamResultBase LadderResult
        {
            // Null when the current ladder result is not a team result, so the view has to check
            // it before reading any field.
            get { return m_iMoudlePlay.LogicLadder.LadderResult as LadderTeamResultBase; }
        }

        public UiLadderTempStageDetailsLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strLadderTempStageDetails, TUiResourceType.EUi, false);
            // This is the same star prefab path as const_strLadderStar in the promotion screen,
            // written out inline.
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_StarModel/Star_Model.prefab", TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void OnClickNext()
        {
            m_iMoudlePlay.LogicLadder.OpenNextLadderResultScene();
        }

        /// <summary>
        /// Like the promotion screen, this one opens at the popup window level.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
