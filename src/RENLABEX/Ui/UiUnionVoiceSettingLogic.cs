/*
 * Opens the popup for choosing how to enter the union voice room. It loads the main panel as a UI
 * resource and the member row template as a panel resource before the base open runs.
 */
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟进入语音房间选择
    /// </summary>
    public class UiUnionVoiceSettingLogic:BomberUiLogicBase
    {
        private const string STR_MAIN_PANEL = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_BigChatWindow/ui_WheatSequenceWindow.prefab";
		public const string STR_MEMBER_TEMPLATE = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_BigChatWindow/WheatSequenceWindow_listmodel.prefab";

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {
            AddNeedResources(STR_MAIN_PANEL, TUiResourceType.EUi);
            AddNeedResources(STR_MEMBER_TEMPLATE, TUiResourceType.EPanel);
            base.Open();
        }
    }
}
