/*
 * Window logic for the union boss summon screen. Open queues its window prefab and a star row
 * prefab, then calls base.Open. The star row uses the same asset path as the boss main window's
 * star item. The window sits at the main UI level, not the pop-up level.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionCallBossLogic:UiFrameViewLogic
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/ui_GuildBoss_SummonWindow.prefab";
        #region 列表路径
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab";
        #endregion
        #region 初始化管理
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi,false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel,false);
            base.Open();
        }

        public override void InitLogic()
        {

            base.InitLogic();
        }
        public override void Close()
        {
            base.Close();
        }
        #endregion
        public override E_UIWindow_Level UIWindowLevel()
        {
            // Main UI level, unlike the pop-up level used by the quick antique tip and the boss
            // result window.
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
