/*
 * Shows a result effect popup for a given result state. ShowResultEffect stores the state and
 * opens the window. If the popup is already showing, Open first closes it and then restores the
 * state, because Close resets it to None; a new result therefore restarts the effect.
 */
namespace RENLABEX.Ui
{
    public class UiCommonResultEffectLogic : BomberUiLogicBase
    {
        public const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/ui_GuildParty_AnswerEffectWindow.prefab";
        private Game.CMoudlePlay m_MoudlePlay = null;
        public Game.CMoudlePlay MoudlePlay
        {
            get { return m_MoudlePlay; }
        }
        public UiCommonResultEffectLogic(Game.CMoudlePlay moudlePlay)
        {
            m_MoudlePlay = moudlePlay;
        }
        E_Result m_bResult = E_Result.None;
        public E_Result ResultState { get { return m_bResult; } }

        public void ShowResultEffect(E_Result state)
        {
            m_bResult = state;
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                E_Result eResult = m_bResult;
                Close();
                m_bResult = eResult;
            }

            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            // Reset on every close, so a later plain Open without ShowResultEffect reports None.
            m_bResult = E_Result.None;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
