/*
 * Shows the system button menu at main UI level and turns a chosen entry into a function request
 * on the play module, closing the menu afterwards. Open registers the menu prefab as a needed
 * resource before the base open runs. The equipment strengthen entry is the one case gated by the
 * strengthen logic's own open check, and any other non-null entry opens directly.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    //综合菜单逻辑
    public class UiMenuLogic : BomberUiLogicBase
    {

        const string strMenuPath = "Assets/Source_UI/UISource/Source_Prefab/" + "package_ui_SystemButtonWindow/" + "ui_SystemButtonWindow" + ".prefab";//菜单窗口

        #region 变量
        /// <summary>
        /// Set once by the constructor. OpenFunction and the MoudlePlay property both read it.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;
        #endregion

        #region 属性
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion

        #region  委托和事件
        public delegate void DelegateHideMenuWnd();
        public event DelegateHideMenuWnd EventHideMenuWnd;
        #endregion

        #region 方法
        //构造方法
        public UiMenuLogic(CMoudlePlay _iMoudle)
        {
            this.m_iMoudlePlay = _iMoudle;
        }
        //初始化
        public override void Open()
        {
            // The prefab is registered before base.Open so it is among the resources the base open
            // loads.
            AddNeedResources(strMenuPath, TUiResourceType.EUi);
            base.Open();
        }
        //关闭
        public override void Close()
        {
            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Opening a function closes the menu. A null entry does nothing.
        /// </summary>
        public void OpenFunction(CMainFuncinfo m_mainFuncinfo)
        {
            if (m_mainFuncinfo != null)
            {
                // When the strengthen check fails, the feature doesn't open and the menu stays
                // open.
                if (m_mainFuncinfo.MainFuncId == 79000003)//装备强化功能特殊处理
                {
                    if (MoudlePlay.EquipStrengthenLogic.VerifyOpen())
                    {
                        MoudlePlay.OpenFunction(m_mainFuncinfo.MainFuncId);
                        Close();
                    }
                }
                else
                {
                    // Ids other than the strengthen one open with no check.
                    MoudlePlay.OpenFunction(m_mainFuncinfo.MainFuncId);
                    Close();
                }

            }
        } 
        #endregion
    }
}
