/*
 * Drives the create-role window. Open loads its prefab and switches the background music to the
 * select-role track; once the prefab has loaded, the main-scene loading screen and the select-role
 * and camp windows are closed. Backing out returns to role selection when roles exist and
 * otherwise exits the game. Choosing an appearance hands over to the appearance settings and
 * closes this window.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///名称：创建角色
    ///版本：1.0
    ///参见：无
    ///修改：无
    /// </summary>
    public class UiCreateRoleLogic : BomberUiLogicBase
    {

        RENLABEX.Game.CGameMaster m_iMaster;

        public RENLABEX.Game.CGameMaster Master
        {
            get { return m_iMaster; }
        }

        public UiCreateRoleLogic(RENLABEX.Game.CGameMaster iMaster)
        {
            m_iMaster = iMaster;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NewCreatRoleWindow/ui_NewCreatRoleWindow.prefab", TUiResourceType.EUi, false);
            Master.AudioPlay.Play(Data.GameConfigData.Get().bgm_select_role, Game.CLogicAudioPlay.AudioType.Background);
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            Master.CloseMainSceneLoading(false);
            m_iMaster.MoudleLogin.CloseSelectRoleWnd();
            m_iMaster.MoudleLogin.CloseSelectCamp();

        }




        public override void Close()
        {
            if (null != m_iMaster)
            {
                m_iMaster.CloseWaitingWindow();
            }
            base.Close();
        }

        public override void DoBackLogic()
        {
            BackToSelect();
        }

        public void BackToSelect()
        {
            // TryResetTargetRole is attempted first for its side effect. Whether or not it
            // succeeds, the outcome is the same: role selection when at least one role exists,
            // otherwise exiting the game.
            if (null != Master.MoudleLogin.LoginSceneHelper && Master.MoudleLogin.LoginSceneHelper.TryResetTargetRole() == true)
            {//选到父目标，创建界面离开屏幕
                if (Master.MoudleLogin.LtRoleInfo.Count > 0)
                {
                    BackToSelectRole();
                }
                else
                {
                    RENLABEX.Game.CGameMaster.Instance.BackToExitGame(); 
                }

                return;
            }

            if (Master.MoudleLogin.LtRoleInfo.Count > 0)
            {
                BackToSelectRole();
            }
            else
            {
                RENLABEX.Game.CGameMaster.Instance.BackToExitGame();
                return;
            }
        }

        private void BackToSelectRole()
        {
            // Opens the select-role UI before closing this window, then moves the login scene to
            // the select-role view when a scene helper exists.
            m_iMaster.MoudleLogin.OpenUiSelectRole();
            Close();

            if (null != Master.MoudleLogin.LoginSceneHelper)
            {
                Master.MoudleLogin.LoginSceneHelper.EnterScene(LoginSceneHelperBase.EnterSceneType.SCENE_SELECTROLE);
            }

        }
        /// <summary>
        /// 打开装扮界面
        /// </summary>
        public void OpenTheApparenceSetting(int _jobID, E_Sex thESex)
        {
            m_iMaster.MoudleLogin.OpenTheApparenceSettings(_jobID, thESex);
            Close();
        }
    }
}
