/*
 * Each Open queues the description window prefab as EUi and its list row template as EPanel, then
 * hands over to UiFrameViewLogic. InitLogic and Close only call the base. There is no IsShowing
 * check, so both resources are added again on every Open call.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Guild boss reward description window, with one list row template.
    /// </summary>
    public class UiUnionBossRewardLogic : UiFrameViewLogic
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/ui_GuildBoss_AwardDescriptionWindow.prefab";
        #region 列表路径

        /// <summary>
        /// Public, unlike the window path. The view can reach it, and Open registers the same path.
        /// </summary>
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/awarddescription_listModel.prefab";
        #endregion
        #region 初始化管理
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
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
