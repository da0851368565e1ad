/// <summary>
/// Panel type with no members of its own; all behaviour comes from NGUIPanelBase.
/// </summary>
public class UiCommonNoticeHornChatPanel : RENLABEX.Ui.NGUIPanelBase
{
}
