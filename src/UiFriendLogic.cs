/*
 * Opens the friend system window as a pop-up and ties it to one social logic object. Open queues
 * the window prefab and three panel prefabs before the base class opens it. The overload that
 * takes a friend type first stores that type on the social logic, so OpenFrendType can later send
 * either the friend-list request or the apply-list request. Closing resets the social logic's
 * friend state before the base close.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;

public class UiFriendLogic : BomberUiLogicBase
{
    private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FriendSystemWindow/ui_FriendSystemWindow.prefab";
    public const string strFriendListItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FriendSystemWindow/FirendsSystem.prefab";
    public const string strFriendMenuListPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FriendSystemWindow/view.prefab";
    public const string strFriendMenuListButtonPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FriendSystemWindow/view_button.prefab";      // 菜单Button

    private CLogicSocial m_LogicSocial;

    /// <summary>
    /// Returns null instead of throwing when no social logic was given.
    /// </summary>
    public CMoudlePlay MoudlePlay
    {
        get
        {
            if (m_LogicSocial != null)
            {
                return m_LogicSocial.MoudlePlay;
            }
            return null;
        }
    }
    public CLogicSocial LogicSocial { get { return m_LogicSocial; } }

    public UiFriendLogic(CLogicSocial logicFriend)
    {
        m_LogicSocial = logicFriend;
    }

    public override void Open()
    {
        AddNeedResources(strPathUi, TUiResourceType.EUi);
        AddNeedResources(strFriendListItemPathUi, TUiResourceType.EPanel);
        AddNeedResources(strFriendMenuListPathUi, TUiResourceType.EPanel);
        AddNeedResources(strFriendMenuListButtonPathUi, TUiResourceType.EPanel);

        base.Open();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void Close()
    {
        if (m_LogicSocial != null)
        {
            // Friend state is reset before the base close; this is skipped when there is no social
            // logic.
            m_LogicSocial.ResetFriendLogic();
        }
        base.Close();
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
    }

    /// <param name="type">0 是好友列表 1 是请求好友列表</param>
    public void Open(CLogicSocial.E_FriendType type)
    {
        // m_LogicSocial must be non-null here; the type is stored before Open so that
        // OpenFrendType reads the new value.
        m_LogicSocial.CurrentFriendType = type;
        Open();
    }

    public void OpenFrendType()
    {
        // Any friend type other than FriendList or ApplyList sends no request.
        if (CLogicSocial.E_FriendType.FriendList == m_LogicSocial.CurrentFriendType)
        {
            m_LogicSocial.SendRequestFriendListMsg();
        }
        else if (CLogicSocial.E_FriendType.ApplyList == m_LogicSocial.CurrentFriendType)
        {
            m_LogicSocial.SendCRequestApplyListMsg();
        }
    }

    public override E_UIForType UIType()
    {
        return E_UIForType.UI_Friends;
    }
}
