/*
 * Backs the battle settlement window. Open queues the window, the own-side and enemy-side panels
 * and the medal panel. The window can open two child windows: an MVP detail window it builds
 * itself, and a medal instructions window it gets from the ladder logic. Close shuts both before
 * closing itself. The close and next-game buttons only report the player's choice to the ladder
 * logic. The friend helpers query and send through SocialLogic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiLadderTeamDetailsResultLogic : BomberUiLogicBase
    {
        public const string const_TeamDetailsResultWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/ui_Rank_BattleSettlementWindow.prefab";
        public const string const_TeamDetailsResultOwnPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/alliesbattledata_Model.prefab";
        public const string const_TeamDetailsResultEnemyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/enemybattledata_Model.prefab";
        public const string const_MedalPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/BattleSettlement_multikilliconModel.prefab";

        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Built anew by each OpenLadderMvpWindow call. Close shuts it only while it is still
        /// showing, then drops the reference.
        /// </summary>
        private UiLadderMvpDetailLogic m_UiMvpLogic;
        public CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }

        public UiLadderTeamDetailsResultLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public LadderResultBase LadderResult
        {
            get { return m_iMoudlePlay.LogicLadder.LadderResult; }
        }

        public override void Open()
        {
            AddNeedResources(const_TeamDetailsResultWindow, TUiResourceType.EUi, false);
            AddNeedResources(const_TeamDetailsResultOwnPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_TeamDetailsResultEnemyPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_MedalPanel, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            // Child windows are closed before base.Close, so none stays on screen after the
            // settlement window is gone.
            if (m_iMedalLogic != null)
            {
                m_iMedalLogic.Close();
            }
            if (m_UiMvpLogic != null && m_UiMvpLogic.IsShowing)
            {
                m_UiMvpLogic.Close();
            }
            m_UiMvpLogic = null;
            base.Close();
        }

        public void OpenLadderMvpWindow()
        {
            // Each call builds a fresh MVP detail logic on the same module and opens it at once.
            m_UiMvpLogic = new UiLadderMvpDetailLogic(m_iMoudlePlay);
            m_UiMvpLogic.Open();
        }

        public bool CanAddFriend(int nRoleId)
        {

            // True when SocialLogic does not report the role id as an existing friend.
            return !m_iMoudlePlay.SocialLogic.IsMyFriend(nRoleId);
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        /// <summary>
        /// Set by OpenMedalInstructionsWindow from whatever the ladder logic returns. Close calls
        /// Close on it whenever it is non-null.
        /// </summary>
        UiMedalInstructionsLogic m_iMedalLogic;
        public void OpenMedalInstructionsWindow()
        {
            m_iMedalLogic = m_iMoudlePlay.LogicLadder.OpenMedalInstructionsWindow();

        }

        public void OnClickClose()
        {
            // Reports Cancel to the ladder logic, which decides what happens next; this window is
            // not closed here.
            m_iMoudlePlay.LogicLadder.LadderResultButton(ELadderResultBtn.Cancel);
           
        }

        public void OnClickNextGame()
        {
            m_iMoudlePlay.LogicLadder.LadderResultButton(ELadderResultBtn.ToAGame);
        }


        public void AddFriend(int nRoleId)
        {
            // When SocialLogic is absent, the request is not sent and nothing is reported.
            if (m_iMoudlePlay.SocialLogic != null)
            {
                m_iMoudlePlay.SocialLogic.SendApplyFriendMsg(nRoleId);
            }
        }

    }
}
