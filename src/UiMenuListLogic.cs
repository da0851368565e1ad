/*
 * Drives the interaction menu that pops up for another role: it decides which buttons to show,
 * opens the window and runs the chosen button's action. A caller either builds the button list
 * itself and calls OpenMenuList, or calls OpenGeneralButtonMenuListWithServerInfo. That path asks
 * the server for the role's info and builds the list in HandleServerMsg before opening. Each open
 * registers a head-frame reply handler and a social-info listener and requests the target's head
 * frame; Close detaches both and clears the callbacks. ExecuteAction hands a button to social,
 * team, union, dragon or gift logic and then closes the menu, except for check-information, which
 * waits for the info reply.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using System;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using UnityEngine.EventSystems;

/// <summary>
/// 菜单列表逻辑
/// </summary>
public class UiMenuListLogic : BomberUiLogicBase
{
    public UiMenuListLogic(CMoudlePlay aMoudlePlay)
        : base()
    {
        m_aMoudlePlay = aMoudlePlay;
        // Maps each menu button type to the text id that GetMenuListButtonTxtId returns for it;
        // Dictionary.Add throws on a repeated key, so each type is listed once.
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.CheckInformation, 90090316);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.PrivateChat, 90090465);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.AddFriend, 90090319);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.ApplyAddTeam, 90090066);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.InvitationAddTeam, 90091176);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.DeleteFriend, 90090466);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.ToBlacklist, 90090467);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.TransferTeammate, 90090588);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.SummonTeammate, 90090589);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.KickOutTeam, 90090590);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.TransferOfTheCaptain, 90090591);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.InvitationMember, 90090592);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.TransferPresident, 90094561);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.InviteAddGuild, 90090318);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.UpToVicePresident, 90094562);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.ToMembers, 90094563);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.KickedOutGuild, 90094564);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.SendGift, 90090962);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.PleaseLeave, 90095597);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.TransferLeader, 90095596);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.ToOfficer, 90096469);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.ToUnionFirstLady, 90096470);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.ToUnionFirstMan, 90096471);
        menuBtnShowLabelId.Add((int)E_MenuButtonListItemType.PublishMsg, 90161582);
    }

    #region public
    /// <summary>
    /// Reopening while showing closes first, keeping only the click callback set for this open,
    /// so the other callbacks are detached and the head frame id is reset before it is registered
    /// again. This stops a stale frame from the previous target from showing.
    /// </summary>
    public override void Open()
    {
        // Close sets m_ClickButtonCallBack to null, so the callback is held in a local across the
        // close and written back after it.
        Action<E_MenuButtonListItemType> clickCallBack = m_ClickButtonCallBack;
        if (IsShowing)
            Close();
        m_ClickButtonCallBack = clickCallBack;
        HeadFrameId = 0;
        // This is attached after the close, so a menu that was already showing does not end up
        // with the listener twice; Close removes it again.
        CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish += OnOpenThePersonInfo;
        AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
        AddNeedResources(const_strMenuButtonPath, TUiResourceType.EPanel);

        // Unregistering first leaves a single 2736 handler after repeated opens.
        ATPackage.Instance.UnregistResponseCallBack<SGetOtherHeadFrameAndChatPopResultMsg2736>(2736, HandleSGetOtherHeadFrameAndChatPopResultMsg2736);
        ATPackage.Instance.RegistResponseCallback<SGetOtherHeadFrameAndChatPopResultMsg2736>(2736, HandleSGetOtherHeadFrameAndChatPopResultMsg2736);
        // Sends nothing when no target is stored; the reply arrives later and fills HeadFrameId.
        SendGetRoleHeadFrameMsg();
        base.Open();
    }

    public override void Close()
    {
        // Once detached, late head-frame replies are ignored. Callbacks set by callers are dropped
        // here, so they must be set again for the next open.
        ATPackage.Instance.UnregistResponseCallBack<SGetOtherHeadFrameAndChatPopResultMsg2736>(2736, HandleSGetOtherHeadFrameAndChatPopResultMsg2736);
        CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish -= OnOpenThePersonInfo;
        m_ClickButtonCallBack = null;
        EventRefreshHeadFrame = null;
        HeadFrameId = 0;
        base.Close();
    }

    /// <summary>
    /// A null info does nothing and leaves any open menu as it is; otherwise the info and callback
    /// are stored and Open reopens the window with them.
    /// </summary>
    public void OpenMenuList(MenuListInfo aMenuListInfo, Action<E_MenuButtonListItemType> eventClickButtonCallBack = null)
    {
        if (aMenuListInfo != null)
        {
            m_aMenuListInfo = aMenuListInfo;
            m_ClickButtonCallBack = eventClickButtonCallBack;
            Open();
        }
    }

    /// <summary>
    /// The item type argument is not used; this only closes.
    /// </summary>
    public void CloseMenuList(E_MenuButtonListItemType eMenuItemType = E_MenuButtonListItemType.None)
    {
        Close();
    }

    public int GetMenuListButtonTxtId(int nIndex)
    {
        // An index at or past the length of the twelve-entry array returns the first id.
        if (nIndex < m_MenuListButtonTxtId.Length)
        {
            return m_MenuListButtonTxtId[nIndex];
        }
        else
            return m_MenuListButtonTxtId[0];
    }

    public int GetMenuListButtonTxtId(E_MenuButtonListItemType eMenuType)
    {
        int type = (int)eMenuType;
        // A type with no entry is looked up under key 0 instead.
        if (menuBtnShowLabelId.ContainsKey(type))
        {
            return menuBtnShowLabelId[type];
        }
        else
        {
            return menuBtnShowLabelId[0];
        }
    }


    /// <summary>
    /// Rebuilds the button list on the given object from local state. Check-information comes
    /// first. Only for a target on the same server, it then adds private chat and add/delete friend
    /// unless the target is blacklisted, one team button, and send gift. The ref is never
    /// reassigned; only the object passed in changes.
    /// </summary>
    public void GetGeneralButtonMenuList(ref MenuListInfo aMenuListInfo, bool _bSameServer = true)
    {
        if (aMenuListInfo != null && m_aMoudlePlay != null)
        {
            aMenuListInfo.ClearMenuItemType();
            aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.CheckInformation);
            if (_bSameServer)
            {
                bool IsMyFriend = m_aMoudlePlay.SocialLogic.IsMyFriend(aMenuListInfo.nRoleId);
                bool isMyBalckList = m_aMoudlePlay.SocialLogic.isMyBalckList(aMenuListInfo.nRoleId);
                // Having any team info of one's own counts here; the server-info path uses
                // HaveTeam instead.
                bool isCaptain = m_aMoudlePlay.TeamLogic.MyTeamInfo != null;
                bool InviteAddGuild = m_aMoudlePlay.LogicUnion.InUnion() && (m_aMoudlePlay.LogicUnion.IsPresident() || m_aMoudlePlay.LogicUnion.IsSubpresident());
                if (!isMyBalckList)
                {
                    aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.PrivateChat);
                    // The social logic picks AddFriend or DeleteFriend for this role.
                    aMenuListInfo.AddMenuItemType(m_aMoudlePlay.SocialLogic.GetAddFriendOrDelFriendMenuListItemType(aMenuListInfo.nRoleId));
                }

                // Example: target nTeamId 12 with no own team gives ApplyAddTeam; target nTeamId
                // 0, or an own team, gives InvitationAddTeam.
                if (aMenuListInfo.nTeamId > 0 && !isCaptain)
                {
                    aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.ApplyAddTeam);//申请加入队伍
                }
                else
                {
                    aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.InvitationAddTeam);//邀请加入队伍
                }

                aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.SendGift);
            }
        }
    }

    /// <summary>
    /// Stores the info and callback but does not open yet; the window opens when the 953 reply
    /// reaches HandleServerMsg.
    /// </summary>
    public void OpenGeneralButtonMenuListWithServerInfo(MenuListInfo aMenuListInfo, Action<E_MenuButtonListItemType> eventClickButtonCallBack = null)
    {

        if (aMenuListInfo == null)
            return;

        m_aMenuListInfo = aMenuListInfo;
        m_ClickButtonCallBack = eventClickButtonCallBack;

        AskForPlayerInfoByServer(aMenuListInfo.nRoleId);

    }


    private void AskForPlayerInfoByServer(int _SpriteId)
    {
        // Unregistering first keeps a single 953 handler across repeated requests.
        ATPackage.Instance.UnregistResponseCallBack<SSendAppointrRoleInfo953>(953, HandleServerMsg);
        ATPackage.Instance.RegistResponseCallback<SSendAppointrRoleInfo953>(953, HandleServerMsg);

        CGetAppointrRoleInfo952 _getAppointrRoleInfoMsg951 = new CGetAppointrRoleInfo952();
        _getAppointrRoleInfoMsg951.roleId = _SpriteId;

        ATPackage.Instance.SendToServer(_getAppointrRoleInfoMsg951, MoudlePlay.Master.NetGame);
    }

    /// <summary>
    /// Builds the list from the reply's role id and team id rather than from the stored info's
    /// fields, and opens the window even when no info is stored.
    /// </summary>
    private void HandleServerMsg(SSendAppointrRoleInfo953 _msg)
    {

        // A zero isSameServer means the same server; a role on another server gets only the
        // check-information button.
        bool _bSameServer = _msg.isSameServer == 0;
        int _SpriteId = _msg.roleid;
        int teamId = _msg.teamId;

        if (m_aMenuListInfo != null && m_aMoudlePlay != null)
        {
            m_aMenuListInfo.ClearMenuItemType();
            m_aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.CheckInformation);
            if (_bSameServer)
            {
                bool IsMyFriend = m_aMoudlePlay.SocialLogic.IsMyFriend(_SpriteId);
                bool isMyBalckList = m_aMoudlePlay.SocialLogic.isMyBalckList(_SpriteId);
                bool isCaptain = m_aMoudlePlay.TeamLogic.HaveTeam;
                bool InviteAddGuild = m_aMoudlePlay.LogicUnion.InUnion() && m_aMoudlePlay.LogicUnion.CanInviteOthers();
                if (!isMyBalckList)
                {
                    m_aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.PrivateChat);
                    m_aMenuListInfo.AddMenuItemType(m_aMoudlePlay.SocialLogic.GetAddFriendOrDelFriendMenuListItemType(_SpriteId));
                }

                // Unlike the general builder, a target in a team gets no team button when one has
                // a team oneself: teamId 5 with HaveTeam true matches neither branch. The reply's
                // team id is stored so that ApplyAddTeam can use it.
                if (teamId > 0 && !isCaptain)
                {
                    m_aMenuListInfo.nTeamId = teamId;
                    m_aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.ApplyAddTeam);//申请加入队伍
                }
                if (teamId <= 0)
                {
                    m_aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.InvitationAddTeam);//邀请加入队伍
                }

                // Added only for union members whose union logic allows inviting others.
                if (InviteAddGuild)
                {
                    m_aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.InviteAddGuild);//邀请加入仙盟
                }
                m_aMenuListInfo.AddMenuItemType(E_MenuButtonListItemType.SendGift);

            }
        }

        // Open keeps the stored click callback and requests the head frame for this role.
        this.Open();

    }


    /// <summary>
    /// Runs one button's action on the stored target. Every type except CheckInformation closes the
    /// menu afterwards, unless a branch returns early. With no target or module stored, no action
    /// runs but the menu still closes.
    /// </summary>
    public void ExecuteAction(E_MenuButtonListItemType eMenuItemType)
    {
        // Logs and does nothing when the menu is not showing, so a button pressed after close is
        // dropped.
        if (!IsShowing)
        {
            Debug.LogError(" UiMenuListLogic is Close!!! ");
            return;
        }
        if (m_aMenuListInfo != null && m_aMoudlePlay != null)
        {
            switch (eMenuItemType)
            {
                case E_MenuButtonListItemType.CheckInformation:
                    {
                        // bIsOnLine is false unless a caller set it, so such a target gets only
                        // the notice, and the menu stays open.
                        if (!m_aMenuListInfo.bIsOnLine)
                        {

                            m_aMoudlePlay.ShowNotice(90090518);
                            break;
                        }

                        // The menu stays open. OnMessageFinish later calls OnOpenThePersonInfo,
                        // which opens the personal info for this role and ends the waiting state
                        // started here.
                        CGameMaster.Instance.MoudlePlay.SocialLogic.SendGetBusinessCardInfo(m_aMenuListInfo.nRoleId);
                        if (null != WaitTingMsg)
                            WaitTingMsg(true);

                        break;
                    }
                case E_MenuButtonListItemType.PrivateChat:
                    {
                        m_aMoudlePlay.SocialLogic.ChatToRole(m_aMenuListInfo);
                        break;
                    }
                case E_MenuButtonListItemType.AddFriend:
                    {
                        //# 加为好友
                        m_aMoudlePlay.SocialLogic.SendApplyFriendMsg(m_aMenuListInfo.nRoleId);
                        break;
                    }

                case E_MenuButtonListItemType.ApplyAddTeam:
                    {
                        // nTeamId comes from the caller or from HandleServerMsg; zero only logs an
                        // error.
                        if (m_aMenuListInfo.nTeamId > 0)
                        {
                            m_aMoudlePlay.TeamLogic.ApplyForOneTeam(m_aMenuListInfo.nTeamId);
                        }
                        else
                        {
                            Debug.LogError("UIMenuListLogic ApplyAddTeam nTeamId = 0");
                        }
                        break;
                    }
                case E_MenuButtonListItemType.InvitationAddTeam:
                    {
                        m_aMoudlePlay.TeamLogic.SendInvitationAddTeam(m_aMenuListInfo.nRoleId);
                        break;
                    }

                case E_MenuButtonListItemType.DeleteFriend:
                    {
                        //#删除好友
                        m_aMoudlePlay.SocialLogic.SendRemoveFriendMsg(m_aMenuListInfo.nRoleId, m_aMenuListInfo.strRoleName);

                        break;
                    }
                case E_MenuButtonListItemType.ToBlacklist:
                    {
                        //#拖入黑名单
                        m_aMoudlePlay.SocialLogic.SendAddBlackListMsg(m_aMenuListInfo.nRoleId, m_aMenuListInfo.strRoleName);

                        break;
                    }

                case E_MenuButtonListItemType.InviteAddGuild:
                    {
                        m_aMoudlePlay.LogicUnion.SendInvitationAddUnion(m_aMenuListInfo.nRoleId);
                        break;
                    }

                case E_MenuButtonListItemType.TransferTeammate:
                    {
                        // Team actions go to the team list window if it is showing, otherwise to
                        // the union escort team window if that one is showing. With neither
                        // showing, nothing is sent, but the menu still closes.
                        if (MoudlePlay.m_aUiTeamList.IsShowing)
                        {
                            MoudlePlay.m_aUiTeamList.SendTransmitToTeamMember(m_aMenuListInfo.nRoleId);
                        }
                        else if (MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.IsShowing)
                        {
                            MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.SendTransmitToTeamMember(m_aMenuListInfo.nRoleId);
                        }
                        break;
                    }
                case E_MenuButtonListItemType.SummonTeammate:
                    {
                        if (MoudlePlay.m_aUiTeamList.IsShowing)
                        {
                            MoudlePlay.m_aUiTeamList.SummonTeamMember(m_aMenuListInfo.nRoleId);
                        }
                        else if (MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.IsShowing)
                        {
                            MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.SummonTeamMember(m_aMenuListInfo.nRoleId);
                        }
                        break;
                    }
                case E_MenuButtonListItemType.KickOutTeam:         // 踢出团队
                    {
                        if (MoudlePlay.m_aUiTeamList.IsShowing)
                        {
                            MoudlePlay.m_aUiTeamList.KickedOutTeam(m_aMenuListInfo.nRoleId);
                        }
                        else if (MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.IsShowing)
                        {
                            MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.KickedOutTeam(m_aMenuListInfo.nRoleId);
                        }
                        break;
                    }
                case E_MenuButtonListItemType.TransferOfTheCaptain:    // 转让队长
                    {
                        // When the current world template's world_type is 3, a notice is shown and
                        // the method returns before the final Close, so the menu stays open.
                        if (MoudlePlay.World.DatWorldTemplate != null && MoudlePlay.World.DatWorldTemplate.world_type == 3)
                        {
                            MoudlePlay.ShowNotice(  CTools.GetTextByStrID(90097692), 0, true, false);
                            return;
                        }
                        if (MoudlePlay.m_aUiTeamList.IsShowing)
                        {
                            MoudlePlay.m_aUiTeamList.ChangeTeamLeader(m_aMenuListInfo.nRoleId);
                        }
                        else if (MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.IsShowing)
                        {
                            MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.ChangeTeamLeader(m_aMenuListInfo.nRoleId);
                        }
                        break;
                    }
                case E_MenuButtonListItemType.InvitationMember:   // 盟内邀请
                    {
                        if (MoudlePlay.m_aUiTeamList.IsShowing)
                        {
                            MoudlePlay.m_aUiTeamList.OpenInviteFriendUI(E_OpenTeamType.Union);
                        }
                        else if (MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.IsShowing)
                        {
                            MoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.OpenInviteFriendUI(E_OpenTeamType.Union);
                        }
                        break;
                    }
                case E_MenuButtonListItemType.PublishMsg:
                    {
                        if (MoudlePlay.m_aUiTeamList.IsShowing)
                        {
                            // Only the team list window is checked here; the escort team window is
                            // not.
                            MoudlePlay.m_aUiTeamList.PublishInviteMessage("");
                        }

                        break;
                    }
                case E_MenuButtonListItemType.TransferPresident:
                case E_MenuButtonListItemType.UpToVicePresident:
                case E_MenuButtonListItemType.ToMembers:
                case E_MenuButtonListItemType.KickedOutGuild:
                case E_MenuButtonListItemType.ToOfficer:
                case E_MenuButtonListItemType.ToUnionFirstLady:
                case E_MenuButtonListItemType.ToUnionFirstMan:
                    {
                        // These union actions are not performed here. They are handed to the
                        // caller's click callback with the chosen type, and skipped when no
                        // callback was given.
                        if (m_ClickButtonCallBack != null)
                        {
                            m_ClickButtonCallBack(eMenuItemType);
                        }
                        break;
                    }
                case E_MenuButtonListItemType.PleaseLeave:
                    {
                        MoudlePlay.DragonLogic.SendKickDragonGroupSome(m_aMenuListInfo.nRoleId);
                        break;
                    }
                case E_MenuButtonListItemType.TransferLeader:
                    {
                        // Same world_type 3 check as the captain transfer: a notice is shown and
                        // the menu stays open.
                        if (MoudlePlay.World.DatWorldTemplate != null && MoudlePlay.World.DatWorldTemplate.world_type == 3)
                        {
                            MoudlePlay.ShowNotice(  CTools.GetTextByStrID(90097692), 0, true, false);
                            return;
                        }
                        // The third argument is true when nLeaveTime is below 4320.
                        MoudlePlay.DragonLogic.SendTransferDragonGroupLeader(m_aMenuListInfo.nRoleId, m_aMenuListInfo.strRoleName, m_aMenuListInfo.nLeaveTime < 4320);
                        break;
                    }
                case E_MenuButtonListItemType.SendGift:
                    {
                        MoudlePlay.GiftLogic.OpenGiftSendItemsLogic(m_aMenuListInfo.nRoleId, m_aMenuListInfo.strRoleName);
                        break;
                    }
                default: break;
            }
        }

        if (E_MenuButtonListItemType.CheckInformation != eMenuItemType) Close();
    }

    /// <summary>
    /// 个人信息网络请求完成之后打开
    /// </summary>
    /// <param name="isOnline"></param>
    private void OnOpenThePersonInfo(bool isOnline)
    {
        // Both branches end the waiting state; only an online result opens the personal info
        // window for the stored role.
        if (isOnline)
        {
            // Reads the stored target at the time of the reply; the listener is attached only
            // while the menu is open.
            m_aMoudlePlay.PersonalInfoLogic.Open(true, m_aMenuListInfo.nRoleId);
            if (null != WaitTingMsg)
                WaitTingMsg(false);
        }
        else
        {
            if (null != WaitTingMsg)
                WaitTingMsg(false);
        }
    }
    #endregion

    #region override functions
    public override void DesignerLoadFinish()
    {
        base.DesignerLoadFinish();
        // After the window prefab loads, listeners get the current target info, which is null if
        // Open ran without one.
        if (EventShowMenuList != null)
        {
            EventShowMenuList(m_aMenuListInfo);
        }
    }

    #endregion
    #region message

    /// <summary>
    /// 发送获取头像框消息
    /// </summary>
    private void SendGetRoleHeadFrameMsg()
    {
        // Skipped when no target is stored; the reply is handled by
        // HandleSGetOtherHeadFrameAndChatPopResultMsg2736.
        if (m_aMenuListInfo != null)
        {
            CGetOtherHeadFrameAndChatPopMsg2735 getOtherHeadFrame = new CGetOtherHeadFrameAndChatPopMsg2735();
            getOtherHeadFrame.roleId = m_aMenuListInfo.nRoleId;
            ATPackage.Instance.SendToServer(getOtherHeadFrame, m_aMoudlePlay.Master.NetGame);
        }
    }

    /// <summary>
    /// 处理获取角色头像框消息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleSGetOtherHeadFrameAndChatPopResultMsg2736(SGetOtherHeadFrameAndChatPopResultMsg2736 msg)
    {
        // Replies for any other role id are ignored, so a reply for an earlier target cannot
        // change the frame shown.
        if (m_aMenuListInfo != null && msg.roleId == m_aMenuListInfo.nRoleId)
        {
            HeadFrameId = msg.headFrameId;
            if (EventRefreshHeadFrame != null)
            {
                EventRefreshHeadFrame();
            }
        }
    }
    #endregion
    #region private
    #endregion
    #region define
    private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionInfoWindow/ui_InteractionInfoWindow.prefab";
    public const string const_strMenuButtonPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionInfoWindow/InteractionInfo_button.prefab";      // 菜单Button
    public delegate void DelegateShowMenuList(MenuListInfo menuListInfo);
    /// <summary>
    /// Invoked from DesignerLoadFinish; unlike EventRefreshHeadFrame, Close does not clear it.
    /// </summary>
    public DelegateShowMenuList EventShowMenuList;
    /// <summary>
    /// Target of the current menu; it stays after Close and is replaced by the next call that
    /// supplies one.
    /// </summary>
    public MenuListInfo m_aMenuListInfo;
    private Action<E_MenuButtonListItemType> m_ClickButtonCallBack;
    /// <summary>
    /// 刷新角色头像框
    /// </summary>
    public System.Action EventRefreshHeadFrame;
    /// <summary>
    /// 获取头像框
    /// </summary>
    public int HeadFrameId { get; private set; }
    #endregion
    #region 属性
    public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
    private CMoudlePlay m_aMoudlePlay;
    private RENLABEX.Ui.UiMessageBoxLogic m_aMessageBoxLogic;
    /// <summary>
    /// Read only by the index overload of GetMenuListButtonTxtId.
    /// </summary>
    private int[] m_MenuListButtonTxtId = new int[] { 90090316, 90090465, 90090319, 90090066, 90091176, 90090466, 90090467,
        90090588, 90090589, 90090590, 90090591, 90090592};           // 菜单按钮ID
    /// <summary>
    /// The menu button show label identifier
    /// 菜单按钮显示的文本
    /// </summary>
    private Dictionary<int, int> menuBtnShowLabelId = new Dictionary<int, int>();
    #endregion

    /// <summary>
    /// Called with true when an info request is sent and with false when OnOpenThePersonInfo gets
    /// the result; Close does not clear it.
    /// </summary>
    public Action<bool> WaitTingMsg;
}
