/*
 * Pop-up logic for the sworn creation end window; it joins the Movie UI group after opening and
 * returns the previous group before closing.
 */
namespace RENLABEX.Ui
{
    public class UiSwornCreateFinshMovieLogic : BomberUiLogicBase
    {
        private const string strSwornCreateFinshMoviePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_EndWindow.prefab";

        public override void Close()
        {
            UILogicManager.Instance.ReturnAgoUiGroup(E_UIGroup.Movie, this);
            base.Close();
        }

        /// <summary>
        /// Adds bit 0x40000000 to the base group value; the OR leaves the other bits unchanged.
        /// </summary>
        public override int GetUIGroup() => 
            (base.GetUIGroup() | 0x40000000);

        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_EndWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
            // Added after base.Open; Close reverses this before the base close runs.
            UILogicManager.Instance.AddUiGroup(E_UIGroup.Movie, this);
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_PopUI;
    }
}
