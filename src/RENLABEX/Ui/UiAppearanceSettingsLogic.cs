/*
 * Runs the appearance-adjustment popup used during role creation, queuing its window plus the
 * colour palette and right-list entry prefabs. Closing it, including through the back action,
 * discards the setting info cached by the login module. The back action first reopens role
 * creation and re-enters the create-role scene.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 创建角色时调整自己外貌的界面
    /// </summary>
    public class UiAppearanceSettingsLogic : BomberUiLogicBase
    {
        #region 常数

        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewCreatRoleWindow/ui_AdjustFacedWindow.prefab";

        public const string strItemColor_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewCreatRoleWindow/AdjustFaced_colorpalette_model.prefab";
        public const string strItemSelect_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewCreatRoleWindow/AdjustFacedWindow_RightListModel.prefab";

        #endregion 常数
       
        #region UI 注册方法

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi, false);

            AddNeedResources(strItemColor_Path, TUiResourceType.EPanel, false);
            AddNeedResources(strItemSelect_Path, TUiResourceType.EPanel, false);
            base.Open();
        }
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// 退出清除登录信息
        /// </summary>
        public override void Close()
        {
            // Guarded because the login module or its cache can be null; base.Close runs either
            // way.
            if (CGameMaster.Instance.MoudleLogin != null && CGameMaster.Instance.MoudleLogin.theLoginCacheInfo != null)
            {
                CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.ClearSettingInfo();
            }
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void DoBackLogic()
        {
            BackToRoleSelect();
        }

        #endregion

        #region 回到上一个界面
        public void BackToRoleSelect()
        {

            // Role creation is opened and its scene entered before Close runs, so the cached
            // settings are cleared only after switching back.
            CGameMaster.Instance.MoudleLogin.OpenUiCreateRole();
            CGameMaster.Instance.MoudleLogin.LoginSceneHelper.EnterScene(LoginSceneHelperBase.EnterSceneType.SCENE_CREATEROLE, false);
            Close();
        }
        #endregion


    }
}
