/*
 * Opens a pop-up window from one window prefab plus a list-row prefab, and strItemPath is public
 * so other code can read it. InitLogic and Close only defer to the base class.
 */
using System;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiUnionHurtListRankLogic : UiFrameViewLogic
    {
        const String strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/ui_GuildBoss_DamageRankWindow.prefab";
        public const String strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/GuildBossDamageRank_DamageRankListmodel.prefab";

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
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
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Returning true sets this window to auto-pop.
        /// </summary>
        public override bool AutoPop()
        {
            return true;
        }
    }
}
