/*
 * Manages the cross-server boss list window at main UI level and keeps the union-war exit window
 * paired with it. Opening queues the list prefab and its item prefab, and reopens the exit window
 * with a callback that sends the quit-instance message. Closing also closes that exit window.
 * Entering a scene outside the cross battle closes the window, and FindPath passes a chosen boss
 * to the cross-battle logic for pathfinding.
 */
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiCrossBattleFightLogic : BomberUiLogicBase
    {

        const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ui_ServiceBattleBossListWindow.prefab";
        public const string const_StrPanelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleBossListWindow_Model.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
           get
           {
               return m_iMoudlePlay;
           }
        }
        public UiCrossBattleFightLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrPanelItemPath, TUiResourceType.EPanel, false);
            //打开副本退出界面
            if(MoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
            {
                MoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }
            MoudlePlay.LogicUnionWar.UnionWarExitLogic.Open(0, () =>
            {
                m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            });
            base.Open();
        }
        public override void Close()
        {
            //关闭副本退出界面
            if (MoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
            {
                MoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        public override void OnSelfEnterScene()
        {
            base.OnSelfEnterScene();
            // Closing here also closes the exit window through Close.
            if (!MoudlePlay.LogicCrossBattle.IsInCrossBattle)
            {
                Close();
            }
        }
        public void FindPath(CHieronBossInfo bossInfo)
        {
            // A null boss is ignored.
            if (bossInfo!=null)
            {
                MoudlePlay.LogicCrossBattle.FindBossPath(bossInfo);
            }
        }
    }
}
