/*
 * Drives an address book window with five tabs (consigners, friends, blacklist, applications,
 * recommendations). Init hands the shared UiLogic to each tab panel, subscribes to social events
 * and tab clicks, builds one row prefab per root transform, and shows the panel for the current
 * list type. Each panel receives its list plus one of two fill callbacks that write entries into
 * the shared rows, padding the rest with null. Tab clicks and the friend list update event all
 * lead into UpdateFriendList, which stores the type and reruns SetupData. Row clicks either open
 * popup menus built here or go to the active panel's handler, chosen by the row's type.
 */
using System.Collections.Generic;

using UnityEngine;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// The row panels in m_lsUiAddressBookItems are reused across tabs; switching tab changes only
    /// which list and fill callback the newly activated panel receives.
    /// </summary>
    public class UiAddressBookDesigner : NGUIDesignerBase
    {
        public UIToggle                     m_uiToggleMandator;                     //委托
        public UIToggle                     m_uiToggleFriend;                       //好友
        public UIToggle                     m_uiToggleBlacklist;                    //黑名单
        public UIToggle                     m_uiToggleApply;                        //申请
        public UIToggle                     m_uiToggleRecommand;                    //推荐
        /// <summary>
        /// Its length fixes how many rows CreateAddressBookItems builds, one row instantiated under
        /// each root.
        /// </summary>
        public Transform[]                  m_lsTransItemRoot;                      //地址簿item的父节点列表  

        public UiAddressBookMandatorPanel   m_aAddressBookMandatorPanel;            //委托列表
        public UiAddressBookFriendPanel     m_aAddressBookFriendPanel;              //好友列表
        public UiAddressBookBlacklistPanel  m_aAddressBlacklistPanel;               //黑名单列表  
        public UiAddressBookApplyPanel      m_aAddressBookApplyPanel;               //申请列表  
        public UiAddressBookRecommandPanel  m_aAddressBookRecommandPanel;           //推荐列表  
        /// <summary>
        /// Red dot on the apply tab; UpdateApplyRedSpriteState shows it only while the apply flag
        /// is set and the apply list is non-empty, and SetToggleButtonState hides it when the apply
        /// tab starts selected.
        /// </summary>
        public Transform                    m_TransApplyRed;
        public GameObject                   m_objConsignerRed;                      //委托界面选项卡红点
        //private
        UiAddressBookLogic                  m_aUiLogic;
        /// <summary>
        /// Chooses which panel SetupData activates, which toggle is on, and the type passed to each
        /// friend row; seeded from LogicSocial.CurrentFriendType in Init.
        /// </summary>
        CLogicSocial.E_FriendType           m_eCurrentFriendType;                   //当前列表的类型  
        List<UiAddressBookItemPanel>        m_lsUiAddressBookItems = new List<UiAddressBookItemPanel>();//地址簿面板     
        List<FriendInfo>                    m_lsCurrentFriendInfo = new List<FriendInfo>();//列表中玩家列表信息        
        List<CConsignerInfo>                m_lsConsignerInfo = new List<CConsignerInfo>();//列表中成员列表信息
        /// <summary>
        /// Set when a friend row menu opens and cleared after a menu button is handled.
        /// </summary>
        FriendInfo                          m_currentMenuListInfo;                         //当前菜单列表的好友信息


        public override void Init()
        {
            base.Init();

            // Panels get UiLogic before their own Init so that their Init can already use it.
            m_aAddressBookMandatorPanel.UiLogic = this.UiLogic;
            m_aAddressBookFriendPanel.UiLogic = this.UiLogic;
            m_aAddressBlacklistPanel.UiLogic = this.UiLogic;
            m_aAddressBookApplyPanel.UiLogic = this.UiLogic;
            m_aAddressBookRecommandPanel.UiLogic = this.UiLogic;

            m_aAddressBookMandatorPanel.Init();
            m_aAddressBookFriendPanel.Init();
            m_aAddressBlacklistPanel.Init();
            m_aAddressBookApplyPanel.Init();
            m_aAddressBookRecommandPanel.Init();

            // Cast after the panels are initialised; UiLogic must be a UiAddressBookLogic,
            // otherwise this is null and the next line throws.
            m_aUiLogic = this.UiLogic as UiAddressBookLogic;

            m_eCurrentFriendType = m_aUiLogic.LogicSocial.CurrentFriendType;
            
            // List update events re-enter UpdateFriendList with their own type, so they can switch
            // which tab panel is visible.
            m_aUiLogic.LogicSocial.EventFriendUpdateList += UpdateFriendList;

            //选项卡红点的更新
            m_aUiLogic.LogicSocial.EventUpdateApplyFriendButtonDisplay  += UpdateApplyRedSpriteState;

            // Each toggle is optional; a null toggle simply gets no click handler, and Release
            // applies the same null checks.
            if (m_uiToggleMandator != null)
            {
                UIEventListener.Get(m_uiToggleMandator.gameObject).onClick += OnToggleClickMandator;
            }

            if (m_uiToggleFriend != null)
            {
                UIEventListener.Get(m_uiToggleFriend.gameObject).onClick += OnToggleClickFriend;
            }

            if (m_uiToggleBlacklist != null)
            {
                UIEventListener.Get(m_uiToggleBlacklist.gameObject).onClick += OnToggleClickBlacklist;
            }

            if (m_uiToggleApply != null)
            {
                UIEventListener.Get(m_uiToggleApply.gameObject).onClick += OnToggleClickApply;
            }

            if (m_uiToggleRecommand != null)
            {
                UIEventListener.Get(m_uiToggleRecommand.gameObject).onClick += OnToggleClickRecommand;
            }

            // Runs before UpdateConsignerRedSpriteVisible, which queries the same UiTaskPhoneLogic
            // for per-NPC task counts.
            m_aUiLogic.ModulePlay.LogicTask.UiTaskPhoneLogic.TaskDeputeList(m_aUiLogic.ModulePlay.LogicTask.ltTaskInfoList);

            // Order matters: toggles reflect the type first, rows are built before SetupData hands
            // a panel the fill callbacks that write into them, and the apply red dot is refreshed
            // after SetupData, which clears the apply flag when the apply tab is current.
            SetToggleButtonState();
            CreateAddressBookItems();
            SetupData();
            UpdateApplyRedSpriteState(false);

            this.UpdateConsignerRedSpriteVisible();
        }

        public override void Release()
        {
            // Unsubscribes the same handlers Init added, using the same null checks on the
            // toggles.
            m_aUiLogic.LogicSocial.EventFriendUpdateList -= UpdateFriendList;

            m_aUiLogic.LogicSocial.EventUpdateApplyFriendButtonDisplay -= UpdateApplyRedSpriteState;

            if (m_uiToggleMandator != null)
            {
                UIEventListener.Get(m_uiToggleMandator.gameObject).onClick -= OnToggleClickMandator;
            }

            if (m_uiToggleFriend != null)
            {
                UIEventListener.Get(m_uiToggleFriend.gameObject).onClick -= OnToggleClickFriend;
            }

            if (m_uiToggleBlacklist != null)
            {
                UIEventListener.Get(m_uiToggleBlacklist.gameObject).onClick -= OnToggleClickBlacklist;
            }

            if (m_uiToggleApply != null)
            {
                UIEventListener.Get(m_uiToggleApply.gameObject).onClick -= OnToggleClickApply;
            }

            if (m_uiToggleRecommand != null)
            {
                UIEventListener.Get(m_uiToggleRecommand.gameObject).onClick -= OnToggleClickRecommand;
            }

            // Panels are released before base.Release, mirroring Init where they are set up after
            // base.Init.
            m_aAddressBookMandatorPanel.Release();
            m_aAddressBookFriendPanel.Release();
            m_aAddressBlacklistPanel.Release();
            m_aAddressBookApplyPanel.Release();
            m_aAddressBookRecommandPanel.Release();

            base.Release();
        }

        /// <summary>
        /// 创建多个地址簿条目实例
        /// </summary>
        void CreateAddressBookItems()
        {
            // Clearing first keeps exactly one row per root if this runs again, instead of
            // appending duplicates.
            ClearAddressBookItems();

            for (int i = 0; i < m_lsTransItemRoot.Length; i++)
            {
                // Each row is the same friend model prefab parented to its root; the four row
                // events are wired here so row clicks and menu requests reach this designer.
                GameObject aItemGO = this.UiLogic.AddPanelWithPathAndLoacalData
                    ("Assets/Source_UI/UISource/Source_Prefab/package_ui_AddressBookWindow/AddressBookWindow_friendModel.prefab", m_lsTransItemRoot[i]);

                UiAddressBookItemPanel aItem = aItemGO.GetComponent<UiAddressBookItemPanel>();
                aItem.EventClickInteractionButton += OnClickInteractionButton;
                aItem.EventClickCloseButton += OnClickCloseButton;
                aItem.EventFriendPopupMenuList += OnFriendPopupMenuList;
                aItem.EventConsignerPopupMenuList += OnConsignerPopupMenuList;
                m_lsUiAddressBookItems.Add(aItem);
            }
        }

        /// <summary>
        /// Releases each row and removes its GameObject through UiLogic, then empties the list so
        /// later fills see zero rows.
        /// </summary>
        void ClearAddressBookItems()
        {
            for (int i = 0; i < m_lsUiAddressBookItems.Count; i++)
            {
                m_lsUiAddressBookItems[i].Release();
                this.UiLogic.RemovePanel(m_lsUiAddressBookItems[i].gameObject);
            }
            m_lsUiAddressBookItems.Clear();
        }


        /// <summary>
        /// Fills rows by index and passes null to rows past the list's end so they show empty; e.g.
        /// 5 rows and 3 friends fill rows 0–2 and blank rows 3–4, while entries beyond the row
        /// count are not placed by this method. Every row also receives m_eCurrentFriendType.
        /// </summary>
        void UpdateAddressBookItemsByFriends(List<FriendInfo> lsFriendInfo)
        {
            for (int i = 0; i < m_lsUiAddressBookItems.Count; i++)
            {
                if (i < lsFriendInfo.Count)
                {
                    m_lsUiAddressBookItems[i].SetupFriendInfo(lsFriendInfo[i], m_eCurrentFriendType);
                }
                else
                {
                    m_lsUiAddressBookItems[i].SetupFriendInfo(null, m_eCurrentFriendType);
                }
            }
        }

        /// <summary>
        /// Same index-and-pad rule as the friend fill, but for consigner entries and without a type
        /// argument.
        /// </summary>
        void UpdateAddressBookItemsByConsigners(List<CConsignerInfo> lsConsignerInfo)
        {
            for (int i = 0; i < m_lsUiAddressBookItems.Count; i++)
            {
                if (i < lsConsignerInfo.Count)
                {
                    m_lsUiAddressBookItems[i].SetupConsignerInfo(lsConsignerInfo[i]);
                }
                else
                {
                    m_lsUiAddressBookItems[i].SetupConsignerInfo(null);
                }
            }
        }

        /// <summary>
        /// Hides all five panels, then shows only the one for m_eCurrentFriendType and gives it its
        /// list plus the matching fill callback; an unrecognised type leaves every panel hidden.
        /// </summary>
        void SetupData()
        {
            m_aAddressBookMandatorPanel.gameObject.SetActive(false);
            m_aAddressBookFriendPanel.gameObject.SetActive(false);
            m_aAddressBlacklistPanel.gameObject.SetActive(false);
            m_aAddressBookApplyPanel.gameObject.SetActive(false);
            m_aAddressBookRecommandPanel.gameObject.SetActive(false);

            switch (m_eCurrentFriendType)
            {
                case CLogicSocial.E_FriendType.E_FriendType_Mandator:
                    // Consigners come from delegation logic rather than LogicSocial and use the
                    // consigner fill instead of the friend fill.
                    m_lsConsignerInfo = m_aUiLogic.ModulePlay.LogicDelegation.AddressBookConsigners;
                    m_aAddressBookMandatorPanel.gameObject.SetActive(true);
                    m_aAddressBookMandatorPanel.Setup(m_lsConsignerInfo, UpdateAddressBookItemsByConsigners);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Friend:
                    m_lsCurrentFriendInfo = m_aUiLogic.LogicSocial.FriendList;
                    m_aAddressBookFriendPanel.gameObject.SetActive(true);
                    m_aAddressBookFriendPanel.Setup(m_lsCurrentFriendInfo, UpdateAddressBookItemsByFriends);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Blacklist:
                    m_lsCurrentFriendInfo = m_aUiLogic.LogicSocial.Blacklist;
                    m_aAddressBlacklistPanel.gameObject.SetActive(true);
                    m_aAddressBlacklistPanel.Setup(m_lsCurrentFriendInfo, UpdateAddressBookItemsByFriends);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Apply:
                    m_lsCurrentFriendInfo = m_aUiLogic.LogicSocial.ApplyFriendList;
                    m_aAddressBookApplyPanel.gameObject.SetActive(true);
                    m_aAddressBookApplyPanel.Setup(m_lsCurrentFriendInfo, UpdateAddressBookItemsByFriends);
                    // Opening the apply list clears the flag, so UpdateApplyRedSpriteState keeps
                    // the apply red dot hidden until the flag is set again.
                    m_aUiLogic.LogicSocial.IsNeedAddFriendApplyDisplay = false;
                    m_aUiLogic.LogicSocial.UpdateFriendButtonDisplay(false);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Recommend:
                    m_lsCurrentFriendInfo = m_aUiLogic.LogicSocial.RecommendList;
                    m_aAddressBookRecommandPanel.gameObject.SetActive(true);
                    m_aAddressBookRecommandPanel.Setup(m_lsCurrentFriendInfo, UpdateAddressBookItemsByFriends);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 更新地址簿玩家列表信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="bIsResetScrollViewPosition"></param>
        void UpdateFriendList(CLogicSocial.E_FriendType type, bool bIsResetScrollViewPosition)
        {
            // The stored type drives SetupData and later row setups, so it must be set before the
            // rebuild.
            m_eCurrentFriendType = type;
            SetupData();
        }


        /// <summary>
        /// Builds a one-item menu for consigner rows only; nothing opens for other types or when
        /// aInfo.nNpcId has no NpcData entry, and the menu carries the NPC's id, name and power and
        /// opens at the click position.
        /// </summary>
        void OnConsignerPopupMenuList(CConsignerInfo aInfo, CLogicSocial.E_FriendType eType, Vector3 vecPos)
        {
            if (eType == CLogicSocial.E_FriendType.E_FriendType_Mandator)
            {
                List<E_MenuButtonListItemType> lsMenuItem = new List<E_MenuButtonListItemType>();
                lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_通告);//添加通告菜单按钮

                NpcData aNpcData;
                if (NpcData.Dict.TryGetValue(aInfo.nNpcId, out aNpcData))
                {
                    MenuListInfo aMenuInfo = new MenuListInfo(aNpcData.iId, aNpcData.name, aNpcData.npc_power, 0);
                    aMenuInfo.bIsDefaultPosition = false;
                    aMenuInfo.vPosition = vecPos;
                    aMenuInfo.AddMenuItemType(lsMenuItem);//添加菜单子项
                    m_aUiLogic.ModulePlay.UiMenuListLogic.OpenMenuList(aMenuInfo, OnClickConsignerMenuListButon);
                }
            }
        }
        
        void OnClickConsignerMenuListButon(E_MenuButtonListItemType eItemType)
        {
            // Only the notice button is handled; it shows a fixed notice id through ModulePlay.
            if (eItemType == E_MenuButtonListItemType.EMLIT_通告)
            {
                m_aUiLogic.ModulePlay.ShowNotice(90091141);
            }
        }

        /// <summary>
        /// 证明界面的菜单
        /// </summary>
        /// <param name="info"></param>
        /// <param name="type"></param>
        /// <param name="vecPos"></param>
        void OnFriendPopupMenuList(FriendInfo info, CLogicSocial.E_FriendType type, Vector3 vecPos)
        {
            // Kept until OnClickFriendMenuListButon clears it after the chosen action.
            m_currentMenuListInfo = info;

            List<E_MenuButtonListItemType> lsMenuItem = new List<E_MenuButtonListItemType>();
            lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_查看);//添加查看菜单按钮

            // Before the union and screening steps, friends get private chat, team, join, delete
            // friend and blacklist; apply and recommend rows get the same minus delete friend;
            // blacklist rows keep only view.
            switch (type)
            {
                case CLogicSocial.E_FriendType.E_FriendType_Friend:
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_私聊);//好友添加私聊按钮
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_组队);
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_入队);
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_删除好友);//请求添加删除好友按钮
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_加入黑名单);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Blacklist:
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Apply:
                case CLogicSocial.E_FriendType.E_FriendType_Recommend:
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_私聊);//推荐列表，申请列表添加私聊按钮
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_组队);
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_入队);
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_加入黑名单);
                    break;
                default:
                    break;
            }

            // The union removal button is added for any row type when the player's union job is 1
            // or 2, and screening never removes it.
            if (m_aUiLogic != null && m_aUiLogic.ModulePlay.LogicUnion.playerUnionInfo != null)
            {
                if (m_aUiLogic.ModulePlay.LogicUnion.playerUnionInfo.PlayerJob == 1 ||
                    m_aUiLogic.ModulePlay.LogicUnion.playerUnionInfo.PlayerJob == 2)
                {
                    //会长和副会长都添加移出公会按钮
                    lsMenuItem.Add(E_MenuButtonListItemType.EMLIT_移出公会);
                }
            }

            if (m_aUiLogic != null)
            {
                if (m_aUiLogic.ModulePlay != null && m_aUiLogic.LogicSocial != null)
                {
                    // Screening runs after every button is added and replaces lsMenuItem with the
                    // filtered list through ref.
                    ScreeningButton(info, ref lsMenuItem);
                }
               
                if (m_aUiLogic.ModulePlay != null)
                {
                    // The menu is seeded with the row's role id, name and power, then team id,
                    // online state and VIP level, and opens at the click position instead of the
                    // default one.
                    MenuListInfo aMenuInfo = new MenuListInfo(info.RoleId, info.Name, info.Power, 0);
                    aMenuInfo.bIsDefaultPosition = false;
                    aMenuInfo.vPosition = vecPos;
                    aMenuInfo.AddMenuItemType(lsMenuItem);//添加菜单子项
                    aMenuInfo.nTeamId = info.TeamId;
                    aMenuInfo.bIsOnLine = info.IsOnline;
                    aMenuInfo.nVipLv = info.Viplevel;
                    m_aUiLogic.ModulePlay.UiMenuListLogic.OpenMenuList(aMenuInfo, OnClickFriendMenuListButon);
                }
            }
        }

        /// <summary>
        /// Copies list into a new list, skipping buttons that do not fit the two team states, then
        /// assigns it back through ref. Team invite survives only when the other role's TeamId is
        /// above 0 and MyTeamInfo is null; join survives only when TeamId is 0 or below and
        /// MyTeamInfo is non-null. Add friend is dropped for existing friends and blacklist for
        /// roles already blacklisted.
        /// </summary>
        void ScreeningButton(FriendInfo info, ref List<E_MenuButtonListItemType> list)
        {
            List<E_MenuButtonListItemType> result = new List<E_MenuButtonListItemType>();
            for (int i = 0; i < list.Count; i++ )
            {
                // E.g. TeamId 7 while MyTeamInfo is non-null fails only the third check and the
                // button is dropped; TeamId 7 with MyTeamInfo null passes all three and it stays.
                if (list[i] == E_MenuButtonListItemType.EMLIT_组队)
                {
                    // 如果他没有队伍并且我有队伍  跳过
                    if (info.TeamId <= 0 && m_aUiLogic.ModulePlay.TeamLogic.MyTeamInfo != null)
                    {
                        continue;
                    }

                    // 如果他没有队伍并且我也没队伍  
                    if (info.TeamId <= 0 && m_aUiLogic.ModulePlay.TeamLogic.MyTeamInfo == null)
                    {
                        continue;
                    }

                    // 如果有他有队伍并且我也有队伍  
                    if (info.TeamId > 0 && m_aUiLogic.ModulePlay.TeamLogic.MyTeamInfo != null)
                    {
                        continue;
                    }
                }

                // E.g. TeamId 0 with MyTeamInfo non-null passes all three checks, so join stays;
                // TeamId 0 with MyTeamInfo null hits the second check.
                if (list[i] == E_MenuButtonListItemType.EMLIT_入队)
                {
                    // 如果他有队伍并且我没有队伍  
                    if (m_aUiLogic.ModulePlay.TeamLogic.MyTeamInfo == null && info.TeamId > 0)
                    {
                        continue;
                    }

                    // 他没队伍并且我也没队伍
                    if (info.TeamId <= 0 && m_aUiLogic.ModulePlay.TeamLogic.MyTeamInfo == null)
                    {
                        continue;
                    }

                    // 他有队伍并且我也有队伍
                    if (info.TeamId > 0 && m_aUiLogic.ModulePlay.TeamLogic.MyTeamInfo != null)
                    {
                        continue;
                    }
                }

                if (list[i] == E_MenuButtonListItemType.EMLIT_加好友 && m_aUiLogic.LogicSocial.IsMyFriend(info.RoleId))
                {
                    continue;
                }

                if (list[i] == E_MenuButtonListItemType.EMLIT_加入黑名单 && m_aUiLogic.LogicSocial.isMyBalckList(info.RoleId))
                {
                    continue;
                }

                result.Add(list[i]);
            }

            // After this the caller's variable refers to the filtered list, not the one it passed
            // in.
            list = result;
        }

        /// <summary>
        /// 证明界面菜单列表
        /// </summary>
        /// <param name="eItemType"></param>
        void OnClickFriendMenuListButon(E_MenuButtonListItemType eItemType)
        {
            // The action runs through the menu list logic, which got the role details when the
            // menu opened; the stored info is cleared whether or not the action ran.
            if (m_aUiLogic != null && m_aUiLogic.ModulePlay != null)
            {
                m_aUiLogic.ModulePlay.UiMenuListLogic.ExecuteAction(eItemType);
            }
            m_currentMenuListInfo = null;
        }


        /// <summary>
        /// Routes the row's main button by the row's own type, not the designer's current type,
        /// calling that tab panel's handler with the row's consigner or friend info; other types do
        /// nothing.
        /// </summary>
        void OnClickInteractionButton(UiAddressBookItemPanel aItem)
        {
            switch (aItem.FriendType)
            {
                case CLogicSocial.E_FriendType.E_FriendType_Mandator:
                    m_aAddressBookMandatorPanel.OnClickDelegation(aItem.ConsignerInfo);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Friend:
                    m_aAddressBookFriendPanel.OnClickPrivateChat(aItem.FriendInfo);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Blacklist:
                    m_aAddressBlacklistPanel.OnClickRemove(aItem.FriendInfo);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Apply:
                    m_aAddressBookApplyPanel.OnClickReceive(aItem.FriendInfo);
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Recommend:
                    m_aAddressBookRecommandPanel.OnClickApply(aItem.FriendInfo);
                    break;
                default:
                    break;
            }
        }

        void OnClickCloseButton(UiAddressBookItemPanel aItem)
        {
            // The close button acts only on apply rows, where it calls the apply panel's
            // OnClickRefuse with the row's friend info.
            if (aItem.FriendType == CLogicSocial.E_FriendType.E_FriendType_Apply)
            {
                m_aAddressBookApplyPanel.OnClickRefuse(aItem.FriendInfo);
            }
        }

        /// <summary>
        /// 选项卡动态设置
        /// </summary>
        void SetToggleButtonState()
        {
            // All toggles are turned off first so that at most one, the one for the current type,
            // ends up on; null toggles are skipped and an unrecognised type leaves all off.
            if (m_uiToggleMandator != null)
                m_uiToggleMandator.value = false;
            if (m_uiToggleFriend != null)
                m_uiToggleFriend.value = false;
            if (m_uiToggleBlacklist != null)
                m_uiToggleBlacklist.value = false;
            if (m_uiToggleApply != null)
                m_uiToggleApply.value = false;
            if (m_uiToggleRecommand != null)
                m_uiToggleRecommand.value = false;

            switch (m_eCurrentFriendType)
            {
                case CLogicSocial.E_FriendType.E_FriendType_Mandator:
                    if (m_uiToggleMandator != null)
                        m_uiToggleMandator.value = true;
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Friend:
                    if (m_uiToggleFriend != null)
                        m_uiToggleFriend.value = true;
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Blacklist:
                    if (m_uiToggleBlacklist != null)
                        m_uiToggleBlacklist.value = true;
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Apply:
                    if (m_uiToggleApply != null)
                        m_uiToggleApply.value = true;

                    // Starting on the apply tab hides its red dot directly, before Init calls
                    // UpdateApplyRedSpriteState.
                    if (m_TransApplyRed != null)
                    {
                        m_TransApplyRed.gameObject.SetActive(false);
                    }
                    break;
                case CLogicSocial.E_FriendType.E_FriendType_Recommend:
                    if (m_uiToggleRecommand != null)
                        m_uiToggleRecommand.value = true;
                    break;
                default:
                    break;
            }
        }

        // 选项卡点击 委托
        void OnToggleClickMandator(GameObject go)
        {
            // Unlike the other tabs, this sends no request and leaves
            // LogicSocial.CurrentFriendType as it was; it redraws from delegation data only.
            UpdateFriendList(CLogicSocial.E_FriendType.E_FriendType_Mandator, false);
        }

        // 选项卡点击 好友
        void OnToggleClickFriend(GameObject go)
        {
            // The request goes out before the redraw, so the panel first shows whatever FriendList
            // holds at this moment.
            m_aUiLogic.LogicSocial.SendRequestFriendListMsg();
            m_aUiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.E_FriendType_Friend;
            UpdateFriendList(m_aUiLogic.LogicSocial.CurrentFriendType, false);
        }

       // 选项卡黑名单
        void OnToggleClickBlacklist(GameObject go)
        {
            // Same pattern as the friend tab: send the request, set the shared current type, then
            // redraw immediately.
            m_aUiLogic.LogicSocial.SendRequestBlackListMsg();
            m_aUiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.E_FriendType_Blacklist;
            UpdateFriendList(m_aUiLogic.LogicSocial.CurrentFriendType, false);
        }
        /// <summary>
        /// 申请选项卡点击
        /// </summary>
        /// <param name="go"></param>
        void OnToggleClickApply(GameObject go)
        {
            
            // Redrawing on the apply type also clears the apply flag inside SetupData.
            m_aUiLogic.LogicSocial.SendCRequestApplyListMsg();
            m_aUiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.E_FriendType_Apply;
            UpdateFriendList(m_aUiLogic.LogicSocial.CurrentFriendType, false);
        }

        // 推荐选项卡
        void OnToggleClickRecommand(GameObject go)
        {
            // Same request, set type, redraw order, for the recommendation list.
            m_aUiLogic.LogicSocial.SendRreshenRecommendListMsg();
            m_aUiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.E_FriendType_Recommend;
            UpdateFriendList(m_aUiLogic.LogicSocial.CurrentFriendType, false);
        }

        //刷新申请好友按钮红点状态【依靠的是bool标记和数据列表数量】
        void UpdateApplyRedSpriteState(bool bIsActive)
        {
            // Visibility comes from LogicSocial state, not the argument: e.g. flag set with 2
            // applications shows the dot, flag set with 0 hides it, and a cleared flag hides it
            // whatever the count.
            if (m_aUiLogic != null && m_aUiLogic.LogicSocial != null && m_TransApplyRed != null)
            {
                m_TransApplyRed.gameObject.SetActive(m_aUiLogic.LogicSocial.IsNeedAddFriendApplyDisplay && m_aUiLogic.LogicSocial.ApplyFriendList.Count>0);
            }
        }

        /// <summary>
        /// Shows the consigner tab dot when any address book consigner has a task count above 0,
        /// stopping at the first hit; e.g. counts 0, 3, 1 set the flag at the second consigner, and
        /// an empty consigner list hides the dot.
        /// </summary>
        void UpdateConsignerRedSpriteVisible()
        {
            if (m_objConsignerRed != null)
            {
                bool flag = false;
                for (int i = 0; i < m_aUiLogic.ModulePlay.LogicDelegation.AddressBookConsigners.Count; i++) 
                {
                    int nCountConsigner = m_aUiLogic.ModulePlay.LogicTask.UiTaskPhoneLogic.GetNoReceiveTaskCountByNpcId(m_aUiLogic.ModulePlay.LogicDelegation.AddressBookConsigners[i].nNpcId);
                    if (nCountConsigner > 0)
                    {
                        flag = true;
                        break;
                    }
                }
                m_objConsignerRed.SetActive(flag);
            }
        }
    }
}
