using UnityEngine;

/// <summary>
/// 行会列表成员列表项
/// </summary>
public class UiUnionMemberListItemPanel : RENLABEX.Ui.NGUIPanelBase {

}
