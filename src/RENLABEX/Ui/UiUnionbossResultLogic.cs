/*
 * Window logic for the union boss reward result screen, shown at pop-up level. Open queues the
 * window prefab, a damage-rank row prefab and a reward row prefab before base.Open. The reward row
 * uses the same asset path as the boss main window's reward item. InitLogic and Close only defer
 * to the base class.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionbossResultLogic:UiFrameViewLogic
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/ui_GuildBoss_AwardDetailWindow.prefab";
        #region 列表路径

        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/GuildBossAwardDetail_DamageRankListModel.prefab";

        public const string strItem_rewardPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab";
        #endregion
        #region 管理
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi,false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel,false);
            AddNeedResources(strItem_rewardPath, TUiResourceType.EPanel, false);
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
            // Pop-up level, unlike the main UI level used by the boss fight window.
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        #endregion
    }
}
