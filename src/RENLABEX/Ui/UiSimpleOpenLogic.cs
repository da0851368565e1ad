/*
 * A generic window logic that loads whichever window and panel prefab paths and window level it
 * was constructed with, and keeps no data of its own.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSimpleOpenLogic : BomberUiLogicBase
    {
        public string strUiPath;
        public string strUiPanelPath;


        public CMoudlePlay MoudlePlay
        {
            get { return CGameMaster.Instance.MoudlePlay; }
        }
        /// <summary>
        /// 界面层级
        /// </summary>
        private E_UIWindow_Level m_eUiWindowLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI;

        /// <summary>
        /// The panel path defaults to an empty string and is passed to AddNeedResources as is; the
        /// level defaults to PopUI.
        /// </summary>
        public UiSimpleOpenLogic(string _strUiPath, string _strUiPanelPath = "", E_UIWindow_Level _eUiWindowLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI)
        {
            strUiPath = _strUiPath;
            strUiPanelPath = _strUiPanelPath;
            m_eUiWindowLevel = _eUiWindowLevel;
        }

       
        public override void Open()
        {
            // Reopening while showing closes first, so each Open reloads the resources.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(strUiPanelPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return m_eUiWindowLevel;
        }
    }
}
