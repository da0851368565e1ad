/*
 * Drives the pop-up window that shows ladder rewards. Open queues the window prefab and one
 * reward-item panel prefab and then calls base.Open. The result shown is read live from the ladder
 * logic of the module passed to the constructor. The Next button hands control back to that ladder
 * logic, which opens the following result scene.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLadderRewardItemsLogic : BomberUiLogicBase
    {
        public const string const_strLadderRewardItemsWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_RewardWindow/ui_Rank_RewardWindow.prefab";
        public const string const_strLadderRewardItemPanel   = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_RewardWindow/RewardWindow_RewardModel.prefab";

        CMoudlePlay m_iMoudlePlay;
        public   CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }

        /// <summary>
        /// Not cached: each read goes through LogicLadder, so it returns whatever result the ladder
        /// logic holds at that moment.
        /// </summary>
        public LadderResultBase LadderResult
        {
            get { return m_iMoudlePlay.LogicLadder.LadderResult; }
        }

        public UiLadderRewardItemsLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strLadderRewardItemsWindow, TUiResourceType.EUi,    false);
            AddNeedResources(const_strLadderRewardItemPanel,   TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void OnClickNext()
        {
            // The window does not close itself here; moving on is left to the ladder logic.
            m_iMoudlePlay.LogicLadder.OpenNextLadderResultScene();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
