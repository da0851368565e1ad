/*
 * Opens the union-war main window at the main-UI level and, on each open, reopens the union-war
 * exit control, whose callback sends the quit-instance message. Closing this window hides that
 * exit control as well.
 */
using RENLABEX.Game;
using LiteExtra;

/// <summary>
/// 新版公会战,主菜单
/// </summary>
namespace RENLABEX.Ui
{
    public class UiNewUnionMainFramLogic : BomberUiLogicBase
    {
        const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionGuildBattleWindow.prefab";

        //CMoudlePlay 模块
        CMoudlePlay m_aMoudlePlay;
        //得到模块的管理类
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
       
        public UiNewUnionMainFramLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        //打开窗口
        public override void Open() 
        {
            AddNeedResources(strMainPath, TUiResourceType.EUi);
            // The exit control is closed before it is opened again, so it is not already showing
            // when the new callback is given to it.
            if (MoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
            {
                MoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }
            MoudlePlay.LogicUnionWar.UnionWarExitLogic.Open(0,()=> {
                m_aMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            });
            base.Open();
        }
        //公会窗口主要层级
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        //关闭窗口
        public override void Close() 
        {
            // The exit control is closed before base.Close so that it does not stay on screen
            // after this window is gone.
            if (MoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
            {
                MoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }
            base.Close();
        } 
    }
}
