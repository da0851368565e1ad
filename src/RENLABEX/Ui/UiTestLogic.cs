/*
 * Opens a pop-up level test window, queuing its window prefab and a cell panel prefab before
 * calling base.Open.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiTestLogic : BomberUiLogicBase //不绑定
	{
		public const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Test/ui_TestWindow.prefab";
        public const string const_strCell = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Test/Cell.prefab";
        public override void Open()
        {
            AddNeedResources(const_strDesigner, TUiResourceType.EUi);
            AddNeedResources(const_strCell, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Pop-up level, the same one the team target window uses.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
