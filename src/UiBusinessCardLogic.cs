/*
 * Sets up the business card window from the play module passed to its constructor, which other
 * code reads back through MoudlePlay. Open first closes an instance that is still showing. It then
 * queues the window prefab as a UI resource and two list prefabs as panel resources, and hands off
 * to the base Open. UIType identifies the window as UI_BusinessCard.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;
using message;
using RENLABEX.Ui;

public class UiBusinessCardLogic : UiFrameViewLogic
{
    public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PersonalDetailsWindow/ui_BusinessCardWindow.prefab";
    /// <summary>
    /// /界面资源列表添加资源
    /// </summary>
    public const string const_StrUiIntersetPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PersonalDetailsWindow/BusinessCardWindow_SecondJobListModel.prefab";
    public const string const_StrUiPrestigePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PersonalDetailsWindow/BusinessCardWindow_ReputationlistModel.prefab";

    private CMoudlePlay m_MoudlePlay;

    public UiBusinessCardLogic(CMoudlePlay moudlePlay)
    {
        m_MoudlePlay = moudlePlay;
    }
    public override void Open()
    {
        // A window that is already showing is closed first, so reopening it starts from a fresh
        // load.
        if (IsShowing)
        {
            Close();
        }
        // All three resources are queued before base.Open, so they are known when the base class
        // opens the window.
        AddNeedResources(const_StrUiPath, RENLABEX.Ui.BomberUiLogicBase.TUiResourceType.EUi, false);
        AddNeedResources(const_StrUiIntersetPath, RENLABEX.Ui.BomberUiLogicBase.TUiResourceType.EPanel, false);
        AddNeedResources(const_StrUiPrestigePath, RENLABEX.Ui.BomberUiLogicBase.TUiResourceType.EPanel, false);
        base.Open();
    }
    public override void Close()
    {
        base.Close();
    }

    public override E_UIForType UIType()
    {
        return E_UIForType.UI_BusinessCard;
    }

    public CMoudlePlay MoudlePlay
    {
        get { return m_MoudlePlay; }
    }
}
