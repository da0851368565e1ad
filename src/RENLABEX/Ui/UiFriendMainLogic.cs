/*
 * Backs the social window for the friend list, delegation, master, marry, brother, mail and enemy
 * friend types. Open registers the window, list-item, chat and voice prefabs, reads an optional
 * type index and jump role from its parameters, and refreshes the chat role list. It also sets the
 * social logic's current friend type, which most click handlers switch on. Type clicks either
 * request data from the server or invoke ChangeThePanelNotice so the view redraws. Friend and NPC
 * handlers build MenuListInfo objects for the shared context menu. Mail handlers track the shown
 * mail id and send read, pick, remove and one-key packets to the server.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    public class UiFriendMainLogic : BomberUiLogicBase
    {
        #region UI地址
        /// <summary>
        /// Prefab paths for the window and its list items; Open adds all of them as needed
        /// resources, the first as EUi and the rest as EPanel.
        /// </summary>
        public const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/ui_Friend_MainWindow.prefab";
        public const string strFriendItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMain_filtrateListModel.prefab";
        public const string strFriendNoticePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/Friend_Associate_infolistModel.prefab";
        public const string strMailContentPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_EmailWindow/EmailWindow_email.prefab";
        public const string strMailAttachmentPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_EmailWindow/EmailWindow_itemModel.prefab";
        public const string FriendMainWindow_FriendModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_FriendModel.prefab";
        public const string FriendMainWindow_Friend_otherChatModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_otherChatModel.prefab";
        public const string FriendMainWindow_Friend_selfChatModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_selfChatModel.prefab";
        public const string FriendMainWindow_Friend_systemChatModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_GiftModel.prefab";
        public const string FriendMainWindow_Friend_timeModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_timeModel.prefab";
        public const string FriendMainWindow_Friend_faceModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_faceModel.prefab";
        public const string FriendMainWindow_Friend_facelistmodel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_facelistmodel.prefab";

        /// <summary>
        /// Voice-chat bubble templates are taken from the big chat window's package.
        /// </summary>
        public const string strSelfChatVoicePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_MineAudioChatModel.prefab";
        public const string strOtherChatVoicePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_OtherAudioChatModel.prefab";
        #endregion

        #region private variable
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Set from the second Open parameter when that is an int; otherwise it keeps its previous
        /// value, which is 0 on a new instance.
        /// </summary>
        public int m_JumpRoleID = 0;

        /// <summary>
        /// Friend the view currently has selected; chat, delete, gift, look and the friend menu all
        /// read it, and chat and look do nothing while it is null.
        /// </summary>
        private FriendInfo m_CurSelectFriendInfo = null;
        public FriendInfo CurSelectFriendInfo { get { return m_CurSelectFriendInfo; } set { m_CurSelectFriendInfo = value; } }

        /// <summary>
        /// Consigner selected for the delegation type; OnClickOpenMenuBtn passes it to the NPC
        /// menu.
        /// </summary>
        private CConsignerInfo m_CurSelectDelegationInfo = null;
        public CConsignerInfo CurSelectDelegationInfo { get { return m_CurSelectDelegationInfo; } set { m_CurSelectDelegationInfo = value; } }

        public Action ChangeThePanelNotice;//关系列表切换的时候时调用该方法，告知设计器图
        public Action theFriendNumChange;
        #endregion

        /// <summary>
        /// Set by Open(bool) before the normal Open runs; the view can read or reset it through
        /// IsNeedOpenTheApplyDesigner.
        /// </summary>
        bool isNeedOpenTheApplyDesigner = false;
        /// <summary>
        /// Id of the mail whose content is shown; the read, pick and remove packets all target this
        /// id.
        /// </summary>
        private string m_curMailId;
        public string StrMailContentPath { get { return strMailContentPath; } }
        public string StrMailAttachmentPath { get { return strMailAttachmentPath; } }
        #region public function
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// Reused list filled by OpenTheNpcMenuBtn and read by OpenTheMenuList_Npc; the friend
        /// menus build their own fresh lists instead.
        /// </summary>
        private List<E_MenuButtonListItemType> ltE_MenuListItemType = new List<E_MenuButtonListItemType>();

        public UiFriendMainLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(UiFriendMainLogic.strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(UiFriendMainLogic.strFriendItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(UiFriendMainLogic.strFriendNoticePath, TUiResourceType.EPanel, false);
            AddNeedResources(UiFriendMainLogic.strMailContentPath, TUiResourceType.EPanel, false);
            AddNeedResources(UiFriendMainLogic.strMailAttachmentPath, TUiResourceType.EPanel, false);
            AddNeedResources(FriendMainWindow_FriendModel, TUiResourceType.EPanel, false);
            AddNeedResources(FriendMainWindow_Friend_otherChatModel, TUiResourceType.EPanel, false);
            AddNeedResources(FriendMainWindow_Friend_selfChatModel, TUiResourceType.EPanel, false);
            AddNeedResources(FriendMainWindow_Friend_systemChatModel, TUiResourceType.EPanel, false);
            AddNeedResources(FriendMainWindow_Friend_timeModel, TUiResourceType.EPanel, false);
            AddNeedResources(FriendMainWindow_Friend_faceModel, TUiResourceType.EPanel, false);
            AddNeedResources(FriendMainWindow_Friend_facelistmodel, TUiResourceType.EPanel, false);

            AddNeedResources(strSelfChatVoicePath, TUiResourceType.EPanel, false);
            AddNeedResources(strOtherChatVoicePath, TUiResourceType.EPanel, false);

            base.Open();
            // Parameters are read after base.Open. A missing or non-int first entry leaves the
            // index at 0, which the cast below turns into the friend type with value 0.
            int index = 0;
            if (Paras != null)
            {
                if (Paras.Length >= 1 && Paras[0] is int)
                {
                    index = (int)Paras[0];
                }
                if (Paras.Length >= 2 && Paras[1] is int)
                {
                    m_JumpRoleID = (int)Paras[1];
                }
            }
            m_iMoudlePlay.SocialLogic.GetChatRoleList();
            // The raw index is cast straight to E_FriendType. For example, Paras of {3, 1001}
            // select the type whose value is 3 and set m_JumpRoleID to 1001.
            CLogicSocial.E_FriendType type = (CLogicSocial.E_FriendType)index;
            m_iMoudlePlay.SocialLogic.CurrentFriendType = type;

            // Close is subscribed to the enemy-transfer notice so the window shuts when that
            // notice fires. Close removes the same handler, keeping the two calls paired.
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.SocialLogic.OnBeginTransferToEnemyNotify += this.Close;
            }
        }

        public override void Close()
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.SocialLogic.OnBeginTransferToEnemyNotify -= this.Close;
            }
            base.Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Friends;
        }

        /// <summary>
        /// Stores the flag before calling Open, so the value is already set while Open runs.
        /// </summary>
        public void Open(bool isNeedGo)
        {
            this.isNeedOpenTheApplyDesigner = isNeedGo;
            Open();
        }

        public bool IsNeedOpenTheApplyDesigner
        {
            get
            {
                return isNeedOpenTheApplyDesigner;
            }
            set
            {
                this.isNeedOpenTheApplyDesigner = value;
            }
        }

        /// <summary>
        /// Switches on the current friend type from the global play module rather than
        /// m_iMoudlePlay. Only the friend list type goes to the server; every other listed type
        /// just asks the view to redraw through ChangeThePanelNotice.
        /// </summary>
        public void OnClickTheToggle()
        {
            switch (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType)
            {
                case CLogicSocial.E_FriendType.FriendList:
                    CGameMaster.Instance.MoudlePlay.SocialLogic.SendRequestFriendListMsg();
                    break;
                case CLogicSocial.E_FriendType.Delegation:
                    if (ChangeThePanelNotice != null)
                    {
                        ChangeThePanelNotice();
                    }
                    break;
                case CLogicSocial.E_FriendType.Master:
                    if (ChangeThePanelNotice != null)
                    {
                        ChangeThePanelNotice();
                    }
                    break;
                case CLogicSocial.E_FriendType.Marry:
                    if (ChangeThePanelNotice != null)
                    {
                        ChangeThePanelNotice();
                    }
                    break;
                case CLogicSocial.E_FriendType.Brother:
                    if (ChangeThePanelNotice != null)
                    {
                        ChangeThePanelNotice();
                    }
                    break;

                case CLogicSocial.E_FriendType.Mail:
                    if (ChangeThePanelNotice != null)
                    {
                        // The new-mail notice is removed only when a listener is attached; with no
                        // listener, switching to mail leaves the notice in place.
                        this.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Mail_New);
                        ChangeThePanelNotice();
                    }
                    break;
                case CLogicSocial.E_FriendType.Enemy:
                    if (ChangeThePanelNotice != null)
                    {
                        ChangeThePanelNotice();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The apply and add buttons open the same friend list window, differing only in the
        /// designer type passed.
        /// </summary>
        public void OnClickApolyFor()
        {
            CGameMaster.Instance.MoudlePlay.FriendListLogic.Open(theFreiendDesigner_Type.ApplpForFriend);
        }

        /// <summary>
        /// Closes this window right after opening the task phone window.
        /// </summary>
        public void OnClickTheRequest()
        {
            CGameMaster.Instance.MoudlePlay.LogicTask.UiTaskPhoneLogic.Open();
            Close();
        }

        public void OnClickTheAddBtn()
        {
            CGameMaster.Instance.MoudlePlay.FriendListLogic.Open(theFreiendDesigner_Type.AddFriend);
        }

        public void OnClcikTheChat()
        {
            if (CurSelectFriendInfo == null)
            {
                return;
            }

            // Only role id, name, power and VIP level come from the friend; the remaining
            // constructor arguments are zeros, null and E_Sex_Boy.
            MenuListInfo menuListInfo = new MenuListInfo(CurSelectFriendInfo.RoleId, CurSelectFriendInfo.Name, CurSelectFriendInfo.Power, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);

            menuListInfo.nVipLv = CurSelectFriendInfo.Viplevel;
            CGameMaster.Instance.MoudlePlay.SocialLogic.ChatToRole(menuListInfo);
        }

        public void OnClickDeleate()
        {
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendRemoveFriendMsg(CurSelectFriendInfo.RoleId, CurSelectFriendInfo.Name);
        }

        public void OnClickHeatBtn()
        {
        }

        /// <summary>
        /// Gifts open only for the friend list type, passing the friend's online state. The
        /// delegation type shows a text notice instead, and other types do nothing.
        /// </summary>
        public void OnClickGiveGift()
        {
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.FriendList)
            {
                CGameMaster.Instance.MoudlePlay.GiveGiftLogic.Open(CurSelectFriendInfo.RoleId, CurSelectFriendInfo.IsOnline);
            }
            else if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.Delegation)
            {
                //委托NPC不能召唤 送礼
                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190104), 0);
            }
        }

        /// <summary>
        /// Shows the gift details of the local player's own role, not the selected friend's, and
        /// does nothing while role info is null.
        /// </summary>
        public void OnClickGiftInfo()
        {
            if (CGameMaster.Instance.MoudlePlay.RoleInfo != null)
            {
                CGameMaster.Instance.MoudlePlay.PlayerObtainGiftDetailsLogic.Open(CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId, CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName);
            }
        }

        public void OnClickLook()
        {
            if (CurSelectFriendInfo != null)
            {
                // An offline friend gets a notice, and the personal info window stays closed.
                if (CurSelectFriendInfo.IsOnline == false)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90090518);
                    return;
                }

                CGameMaster.Instance.MoudlePlay.PersonalInfoLogic.Open(CurSelectFriendInfo.RoleId);
            }
        }

        public void OnClickOpenFriendShipIntroduce()
        {
            CGameMaster.Instance.MoudlePlay.FriendShipLogic.Open();
        }

        /// <summary>
        /// Picks the friend menu or the NPC menu by current type; for any other type the button
        /// does nothing.
        /// </summary>
        public void OnClickOpenMenuBtn()
        {
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.FriendList)
            {
                OpenTheFriendMenuBtn(CurSelectFriendInfo);
            }
            else if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.Delegation)
            {
                OpenTheNpcMenuBtn(CurSelectDelegationInfo);
            }
        }

        /// <summary>
        /// Fills the shared list with the single CheckInformation entry before building the NPC
        /// menu, which reads that list.
        /// </summary>
        public void OpenTheNpcMenuBtn(CConsignerInfo _info)
        {
            ltE_MenuListItemType.Clear();
            ltE_MenuListItemType.Add(E_MenuButtonListItemType.CheckInformation);

            OpenTheMenuList_Npc(_info);
        }

        /// <summary>
        /// Builds the context menu for a friend. Entries go in this order: check information,
        /// private chat, delete friend, one team entry, an optional guild invite, then send gift.
        /// </summary>
        public void OpenTheFriendMenuBtn(FriendInfo _info)
        {
            List<E_MenuButtonListItemType> _ltE_MenuListItemType = new List<E_MenuButtonListItemType>();
            _ltE_MenuListItemType.Add(E_MenuButtonListItemType.CheckInformation);
            _ltE_MenuListItemType.Add(E_MenuButtonListItemType.PrivateChat);
            _ltE_MenuListItemType.Add(E_MenuButtonListItemType.DeleteFriend);

            bool isHaveTeam = CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo != null;

            // Apply-to-join is offered only when the friend is in a team and the player is not;
            // every other case offers an invitation. For example, TeamId 7 with no own team gives
            // ApplyAddTeam, while TeamId 0 gives InvitationAddTeam even when the player has no
            // team.
            if (_info.TeamId > 0 && isHaveTeam == false)
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.ApplyAddTeam);
            }
            else
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.InvitationAddTeam);
            }

            // The guild invite needs both membership and invite rights; if either check fails, the
            // entry is left out.
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.InUnion() && CGameMaster.Instance.MoudlePlay.LogicUnion.CanInviteOthers())
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.InviteAddGuild);
            }

            _ltE_MenuListItemType.Add(E_MenuButtonListItemType.SendGift);

            // The constructor gets only id, name and power from the friend; sex, icon, levels,
            // online state and the rest are filled by the assignments below.
            MenuListInfo menuListInfo = new MenuListInfo(_info.RoleId, _info.Name, _info.Power, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);

            menuListInfo.bIsDefaultPosition = true;

            menuListInfo.AddMenuItemType(_ltE_MenuListItemType);
            menuListInfo.nTeamId = _info.TeamId;
            //显示团队模块
            menuListInfo.HonorLevel = _info.nHonorLevel;
            // The head icon is chosen from the career's RoleBase by the friend's sex; an unknown
            // career leaves strIcon as the constructor set it.
            if (AData<RoleBase>.Dict.ContainsKey(_info.Career))
            {
                RoleBase role = null;
                if (AData<RoleBase>.Dict.TryGetValue(_info.Career, out role))
                {
                    menuListInfo.strIcon = role.GetHeadIconBySex((E_Sex)_info.Sex);
                }
            }
            menuListInfo.eSex = (E_Sex)_info.Sex;
            menuListInfo.bIsOnLine = _info.IsOnline;
            menuListInfo.UnionName = _info.HomeName;
            menuListInfo.HonorLevel = _info.nHonorLevel;
            menuListInfo.PeakLevel = _info.Peaklevel;
            menuListInfo.LevelNum = _info.Level;
            menuListInfo.nCarrer = _info.Career;
            menuListInfo.nVipLv = _info.Viplevel;
            // The menu calls OnClickFriendMenuListButon with the picked entry, which forwards it
            // to the menu logic's own action handling.
            CGameMaster.Instance.MoudlePlay.UiMenuListLogic.OpenMenuList(menuListInfo, OnClickFriendMenuListButon);
        }

        /// <summary>
        /// Variant where IsAddFriend swaps the delete entry for add friend. Here send gift comes
        /// right after that entry, before the team and guild entries, unlike in the one-argument
        /// version.
        /// </summary>
        public void OpenTheFriendMenuBtn(FriendInfo _info, bool IsAddFriend)
        {
            List<E_MenuButtonListItemType> _ltE_MenuListItemType = new List<E_MenuButtonListItemType>();
            _ltE_MenuListItemType.Add(E_MenuButtonListItemType.CheckInformation);
            _ltE_MenuListItemType.Add(E_MenuButtonListItemType.PrivateChat);

            if (IsAddFriend)
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.AddFriend);
            }
            else
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.DeleteFriend);
            }

            _ltE_MenuListItemType.Add(E_MenuButtonListItemType.SendGift);

            bool isHaveTeam = CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo != null;

            // Same team rule as the one-argument version: apply only when the friend has a team
            // and the player has none.
            if (_info.TeamId > 0 && isHaveTeam == false)
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.ApplyAddTeam);
            }
            else
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.InvitationAddTeam);
            }

            if (CGameMaster.Instance.MoudlePlay.LogicUnion.InUnion() && CGameMaster.Instance.MoudlePlay.LogicUnion.CanInviteOthers())
            {
                _ltE_MenuListItemType.Add(E_MenuButtonListItemType.InviteAddGuild);
            }

            MenuListInfo menuListInfo = new MenuListInfo(_info.RoleId, _info.Name, _info.Power, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);

            menuListInfo.bIsDefaultPosition = true;

            menuListInfo.AddMenuItemType(_ltE_MenuListItemType);
            menuListInfo.nTeamId = _info.TeamId;
            //显示团队模块
            menuListInfo.HonorLevel = _info.nHonorLevel;
            if (AData<RoleBase>.Dict.ContainsKey(_info.Career))
            {
                RoleBase role = null;
                if (AData<RoleBase>.Dict.TryGetValue(_info.Career, out role))
                {
                    menuListInfo.strIcon = role.GetHeadIconBySex((E_Sex)_info.Sex);
                }
            }
            menuListInfo.eSex = (E_Sex)_info.Sex;
            menuListInfo.bIsOnLine = _info.IsOnline;
            menuListInfo.UnionName = _info.HomeName;
            menuListInfo.HonorLevel = _info.nHonorLevel;
            menuListInfo.PeakLevel = _info.Peaklevel;
            menuListInfo.LevelNum = _info.Level;
            menuListInfo.nCarrer = _info.Career;
            menuListInfo.nVipLv = _info.Viplevel;
            CGameMaster.Instance.MoudlePlay.UiMenuListLogic.OpenMenuList(menuListInfo, OnClickFriendMenuListButon);
        }

        /// <summary>
        /// When no NpcData matches the consigner's nNpcId, no menu opens and nothing is reported.
        /// </summary>
        private void OpenTheMenuList_Npc(CConsignerInfo _info)
        {
            //查看信息
            NpcData npc = null;
            if (AData<NpcData>.Dict.TryGetValue(_info.nNpcId, out npc))
            {
                // Name, power, icon, title and levels all come from the NPC template, not from the
                // consigner info.
                MenuListInfo menuListInfo = new MenuListInfo(npc.iId, npc.name, npc.npc_power, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
                menuListInfo.bIsDefaultPosition = true;

                // Takes ltE_MenuListItemType as OpenTheNpcMenuBtn last filled it.
                menuListInfo.AddMenuItemType(ltE_MenuListItemType);
                menuListInfo.strIcon = npc.npc_icon;
                menuListInfo.tittle = npc.title;
                //显示等级模块
                menuListInfo.LevelNum = npc.npc_level;
                menuListInfo.PeakLevel = npc.npc_peak_level;

                CGameMaster.Instance.MoudlePlay.UiMenuListLogic.OpenMenuList(menuListInfo, OnClickConsignerMenuListButon);
            }
        }

        /// <summary>
        /// Consigner menus answer only CheckInformation, and only with a text notice; other entries
        /// are ignored.
        /// </summary>
        void OnClickConsignerMenuListButon(E_MenuButtonListItemType eItemType)
        {
            if (eItemType == E_MenuButtonListItemType.CheckInformation)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90091141);
            }
        }

        void OnClickFriendMenuListButon(E_MenuButtonListItemType eItemType)
        {
            CGameMaster.Instance.MoudlePlay.UiMenuListLogic.ExecuteAction(eItemType);
        }

        #endregion

        #region   发送邮件包
        public string mailId
        {
            get { return m_curMailId; }
        }

        /// <summary>
        /// Listeners receive the previously shown mail id first and the newly shown mail second.
        /// </summary>
        public delegate void DelegateShowMailContentInfo(string id, CLogicMail.MailInfoData mailInfo);
        public event DelegateShowMailContentInfo EventShowMailContentInfo;

        /// <summary>
        /// A null mail is ignored, and the current id is left unchanged.
        /// </summary>
        public void ShowMailContentInfo(CLogicMail.MailInfoData mail)
        {
            if (mail == null)
            {
                return;
            }

            // The old id is saved before m_curMailId is replaced, so listeners can still tell
            // which mail was shown before.
            string tmpStr = m_curMailId;
            m_curMailId = mail.mailId;
            // The mail is marked read locally before the listener check, so it is marked even when
            // no listener is attached.
            mail.setMailReaded();

            // The read packet is sent and the mail red point cleared only when a listener is
            // attached; otherwise no read packet goes out.
            if (EventShowMailContentInfo != null)
            {
                EventShowMailContentInfo(tmpStr, mail);
                CReadOneMailMsg257 readMailPackage = new CReadOneMailMsg257();
                readMailPackage.mailId = m_curMailId;
                ATPackage.Instance.SendToServer(readMailPackage, m_iMoudlePlay.Master.NetGame);
                m_iMoudlePlay.LogicMail.ChangeMailRedPoint(false);
            }
        }

        /// <summary>
        /// Looks the current mail up again by id; when it is no longer in the list, nothing is
        /// sent.
        /// </summary>
        public void RemoveOneMailInfo()
        {
            CLogicMail.MailInfoData mailInfo = m_iMoudlePlay.LogicMail.GetCurMailInfoInList(m_curMailId);

            if (mailInfo == null)
            {
                return;
            }

            // A mail with an unpicked attachment is kept and a notice shown, but only when text
            // 90090447 exists in TxtData. If that entry is missing, the remove packet is sent
            // anyway.
            if (mailInfo.bIsHasAttachment && !mailInfo.bIsMailPicked)
            {
                if (AData<TxtData>.Dict.ContainsKey(90090447))
                {
                    m_iMoudlePlay.UICommonNotice.ShowNotice(AData<TxtData>.Dict[90090447].Txt);
                    return;
                }
            }

            CRemoveOneMailMsg260 removeMailPackage = new CRemoveOneMailMsg260();
            removeMailPackage.mailId = m_curMailId;
            ATPackage.Instance.SendToServer(removeMailPackage, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Unlike removal, picking sends its packet without first looking the mail up.
        /// </summary>
        public void PickOneMailAttachment()
        {
            CPickOneMailMsg258 pickOneMailMsg = new CPickOneMailMsg258();
            pickOneMailMsg.mailId = m_curMailId;
            ATPackage.Instance.SendToServer(pickOneMailMsg, m_iMoudlePlay.Master.NetGame);
        }

        public void OpenItemDetail(CItemBaseInfo info)
        {
            CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(info,false,true);
        }

        /// <summary>
        /// The one-key pick and delete requests carry no mail id and do not depend on m_curMailId.
        /// </summary>
        public void OneKeyPickMail()
        {
            COneKeyPickMail699 pickMsg = new COneKeyPickMail699();

            ATPackage.Instance.SendToServer(pickMsg, m_iMoudlePlay.Master.NetGame);
        }

        public void OneKeyDeleteMail()
        {
            COneKeyDeleteMail700 deleteMsg = new COneKeyDeleteMail700();

            ATPackage.Instance.SendToServer(deleteMsg, m_iMoudlePlay.Master.NetGame);
        }

        #endregion
    }
}
