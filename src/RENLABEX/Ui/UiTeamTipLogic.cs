namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟队伍战
    /// 标题名字 --> Ui文本翻译-联盟页组队/反馈队伍/队长设置/队长设置LC1
    /// 提示文本 --> Ui文本翻译-联盟页组队/反馈队伍/队长设置/队长设置LC2
    /// </summary>
    public class UiTeamTipLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 界面路径
        /// </summary>
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_IntroductionWindow.prefab";

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            //基础界面资源
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            // Only one layout is loaded; the title and tip texts come from the layout itself.
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// 界面层级
        /// </summary>
        /// <returns></returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            // Always shown on the popup layer.
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
