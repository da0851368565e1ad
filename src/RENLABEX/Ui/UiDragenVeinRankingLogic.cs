/*
 * Main-level UI logic whose close, init and open steps add nothing to the base class, so all it
 * sets is the window level.
 */
namespace RENLABEX.Ui
{
    public class UiDragenVeinRankingLogic : BomberUiLogicBase
    {
        public override void Close()
        {
            base.Close();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Open()
        {
            base.Open();
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_MainUI;
    }
}
