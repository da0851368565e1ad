/*
 * Window logic for the union boss ranking screen. Open queues the window prefab and two list-row
 * prefabs, one for the union ranking and one for the damage ranking, then hands off to base.Open.
 * InitLogic and Close only defer to the base class.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionBossRankListLogic:UiFrameViewLogic
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/ui_GuildBoss_GuildBossRankWindow.prefab";
        #region 列表路径
        //公会排行路径
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/GuildBossRank_GuilDrankListModel.prefab";

        //伤害排行路径
        public const string strHurtItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/GuildBossDamageRank_DamageRankListmodel.prefab";
        #endregion
        #region 初始化管理
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            // Both row prefabs are registered as panel resources before base.Open, which is called
            // last.
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strHurtItemPath, TUiResourceType.EPanel, false);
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
    }
}
