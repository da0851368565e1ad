using RENLABEX.Ui;

/// <summary>
///  邀请一级菜单
/// </summary>
public class UiMyTeamPopUpButtonListDesigner : NGUIDesignerBase
{
}
