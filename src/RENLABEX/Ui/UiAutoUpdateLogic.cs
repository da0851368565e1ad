/*
 * Shows the hot-update window on the main UI level and turns each user action into a state change
 * of the upgrade manager. A quick-loading overlay covers the time from Open until the prefab has
 * loaded, and only then does the version check start. Retry maps each error type to the state that
 * repeats the failed step, and Quit closes the window before quitting the application.
 */
using UnityEngine;
using RENLABEX.Game;
using UnityEngine.EventSystems;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Hot-update window. It drives MELRATRAUpgradeManager state changes from window load, the start
    /// button and error retries.
    /// </summary>
    public class UiAutoUpdateLogic : BomberUiLogicBase
    {
		const string Const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HotUpDataWindow/ui_HotUpDataWindow.prefab"; 
        /// <summary>
        /// 下载管理器
        /// </summary>
        private MELRATRAUpgradeManager m_UpgradeManager;
        private CGameMaster m_iGameMaster = null;

        public MELRATRAUpgradeManager UpgradeManager
        {
            get
            {
                return m_UpgradeManager;
            }
        }

        public UiAutoUpdateLogic(MELRATRAUpgradeManager upgradeManager, CGameMaster aGameMaster)
        {
            m_UpgradeManager = upgradeManager;
            m_iGameMaster = aGameMaster;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open()
        {
            // DesignerLoadFinish closes this overlay, so it stays up only while the prefab loads.
            m_iGameMaster.OpenQuickLoading(true);
            AddNeedResources(Const_StrWndPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            m_iGameMaster.CloseQuickLoading(false);
            base.DesignerLoadFinish();

            // The version check starts only once the window has loaded, never from Open.
            m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_CheckVersion);
        }
        public void StartUpdate()
        {
            m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_StartDownload);

        }

        /// <summary>
        /// Disk-full and download errors both restart the download, HTTP errors query again, and
        /// each unzip error rechecks its own resource set. RESTART moves to the restart state,
        /// while REPAIR_FAILED restarts the app through AndroidFunctionLinker instead of changing
        /// state. Any other type does nothing.
        /// </summary>
        public void Retry( AUTO_UPDATE_ERROR_TYPE eType)
        {
            if( eType == AUTO_UPDATE_ERROR_TYPE.DISK_FULL_ERROR)
            {
                m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_StartDownload);
            }
            else if (eType == AUTO_UPDATE_ERROR_TYPE.HTTP_REQUEST_ERROR)
            {
                m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_RequeryHttp);
            }
            else if (eType == AUTO_UPDATE_ERROR_TYPE.DOWNLOAD_ERROR)
            {
                m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_StartDownload);
            }
            else if (eType == AUTO_UPDATE_ERROR_TYPE.RESTART)
            {
                m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_Restart);
            }
            else if (eType == AUTO_UPDATE_ERROR_TYPE.REPAIR_UNZIP_ERROR)
            {
                m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_CheckUnZipRepairRes);
            }
            else if (eType == AUTO_UPDATE_ERROR_TYPE.UPGRADE_UNZIP_ERROR)
            {
                m_UpgradeManager.ChangeUpdateState(E_UpdateState.E_UpdateState_CheckUnZipRes);
            }
            else if (eType == AUTO_UPDATE_ERROR_TYPE.REPAIR_FAILED)
            {
                AndroidFunctionLinker.Instance.Restart();
            }
        }

        public void Quit()
        {
            // The window is closed before Application.Quit, which has no effect when running in
            // the Unity editor.
            Close(); 
            Application.Quit();
        }
        
    }
}
