/*
 * Shows a one-line demon tower tip popup whose text Open(string) stores for the view before
 * opening.
 */
namespace RENLABEX.Ui
{
    public class UiDemonTowerPopTipsLogic : BomberUiLogicBase
    {
        private const string STR_MAIN_PATH = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTower_NowTipsWindow/ui_DemonTower_NowTipsWindow.prefab";

        string m_cTxt = "";
        public string Txt { get { return m_cTxt; } }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {
            AddNeedResources(STR_MAIN_PATH, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// 开启界面
        /// </summary>
        public void Open(string _Txt)
        {
            if (IsShowing)
            {
                // While the popup is already showing, new text is dropped rather than replacing
                // the current text.
                return;
            }
            m_cTxt = _Txt;
            Open();
        }
    }
}
