/*
 * Shows the main union battle frame at main-UI window level. Each Open reopens the union war exit
 * control with a callback that sends the quit-instance message, and Close hides that exit control
 * again if it is showing, so the two stay paired.
 */
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiNewUnionWarMainFramLogic : BomberUiLogicBase
    {
        const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionGuildBattleWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiNewUnionWarMainFramLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
                Close();

            // Closing a showing exit control first makes the Open below start fresh with this
            // window's quit callback.
            if (MoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
            {
                MoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }

            MoudlePlay.LogicUnionWar.UnionWarExitLogic.Open(0, () =>
            {
                m_aMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            });

            AddNeedResources(strMainPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Close()
        {
            if (MoudlePlay.LogicUnionWar != null)
            {
                if (MoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
                {
                    MoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
                }
            }
            base.Close();
        }
    }
}
