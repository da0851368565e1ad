/*
 * Window logic for the union boss fight screen. Open queues the fight window prefab and a
 * score-list row prefab, then calls base.Open. InitLogic and Close defer to the base class, and
 * the window sits at main UI level.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiunionbossFightLogic : UiFrameViewLogic
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/ui_GuildBoss_MainFightWindow.prefab";
        #region 列表路径

        //积分排行路径
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/guildbossscore_listModel.prefab";
        #endregion
        #region 初始化管理
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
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
        public override E_UIWindow_Level UIWindowLevel()
        {
            // Main UI level, as for the summon window, not the pop-up level of the result window.
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        #endregion
    }
}
