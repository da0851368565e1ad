/*
 * Drives the mini chat box on the main UI. While open, it listens for received chat and for scene
 * entry, and keeps at most six recent messages flagged as new. After a short delay, Update pushes
 * each new message to the view through EventMiniChatFresh. Other methods pass user actions on to
 * other modules, such as opening the full chat window on a channel, sending quick-chat text on the
 * configured channel, or opening settings, friends and the multi-mount window. The view learns of
 * state changes only through the public delegates, and Close drops the list and the subscriptions,
 * after which Update does nothing.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    //迷你聊天逻辑
    public class UiMiniChatLogic : BomberUiLogicBase
    {
        #region 资源路径
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/" + "package_ui_littleChatWindow/" + "ui_littleChatWindow" + ".prefab";//迷你聊天框
        public const string strMiniChatBoxPath = "Assets/Source_UI/UISource/Source_Prefab/" + "package_ui_littleChatWindow/" + "littleChatWindow_ChatListModel" + ".prefab";//迷你聊天框
        public const string const_StrNpcInfoEffectPath = "Assets/Source_UI/UISource/Source_Prefab/" + "package_ui_mainwindow/" + "mainwindow_xingongnengkaiqi" + ".prefab";
        #endregion

        /// <summary>
        /// Owning play module through which every data source and other window used here is
        /// reached; the null checks in Open and Close guard only the event wiring.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public delegate void DelegateMiniChatFresh(CLogicSocial.CChatMsgInfo aInfo);
        /// <summary>
        /// Raised from Update once for each message still flagged new, carrying the chat info for
        /// the view to show.
        /// </summary>
        public DelegateMiniChatFresh EventMiniChatFresh;
        public delegate void DelegateSetChatWindow(bool bShow);
        /// <summary>
        /// Raised by SetChatWindow with the new shown state.
        /// </summary>
        public DelegateSetChatWindow EventSetChatWindow;
        public delegate void DelegateHide(bool key);
        public DelegateHide EventHide;
        /// <summary>
        /// Raised by OpenChatWindow() after the login pop-up is opened because the welfare state
        /// has pending prevention panels.
        /// </summary>
        public System.Action EventOpenPrevention;
        public delegate void DelegateNewFunctionAnimator(E_NewNoticeType type);
        /// <summary>
        /// Raised by StartNewFunctionAnimator, which only relays the type to listeners.
        /// </summary>
        public DelegateNewFunctionAnimator EventNewFunctionAnimator;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiMiniChatLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }

        /// <summary>
        /// Recent messages in arrival order, oldest first; it is null while closed, which is what
        /// Update, OnReceiveChat and ClearBattleList check.
        /// </summary>
        List<CSmallChatInfo> m_ltChatMsgList;

        public List<CSmallChatInfo> ChatMsgList
        {
            get { return m_ltChatMsgList; }
        }

        bool m_bShowWindow;

        public bool ShowWindow
        {
            get { return m_bShowWindow; }
        }

        /// <summary>
        /// Minimum seconds that must build up after a receive before Update flushes new entries, so
        /// messages arriving within that time reach the view in one batch.
        /// </summary>
        const float Const_DelayShow = 0.1f;
        float m_fDelay;

        /// <summary>
        /// Set when a message is stored and cleared after a flush, so Update does no timing work
        /// while nothing new has arrived.
        /// </summary>
        bool m_bRecive;

        public override void Open()
        {
            // The IsShowing guard keeps a second Open from adding the handlers again, which would
            // store and flush each message twice.
            if (IsShowing)
                return;

            AddNeedResources(strUiPath, TUiResourceType.EUi);
            AddNeedResources(strMiniChatBoxPath, TUiResourceType.EPanel);
            AddNeedResources(const_StrNpcInfoEffectPath, TUiResourceType.EPanel);
            // A fresh list on each open, so messages from an earlier session are not shown again.
            m_ltChatMsgList = new List<CSmallChatInfo>();
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.SocialLogic.EventReceiveChat += OnReceiveChat;
                m_iMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
            }
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // Runs the scene-entry handler once after the designer finishes loading, in addition
            // to the subscription to EventSelfEnterScene made in Open.
            OnSelfEnterScene();
        }

        public override void Close()
        {
            // The multi-mount window is closed together with the box, so it is not left open after
            // the box closes.
            CloseMultiMountLogic();
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.SocialLogic.EventReceiveChat -= OnReceiveChat;
                m_iMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            }
            // Nulling the list makes Update return early and OnReceiveChat skip storing until the
            // next Open.
            m_ltChatMsgList = null;
            m_bShowWindow = false;
            m_bRecive = false;
            base.Close();
        }
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            if (!IsVisible()||m_ltChatMsgList == null) return;
            if (!m_bRecive) return;
            // Example: with frames of 0.06 s, the delay reaches 0.12 on the second frame after a
            // receive, so that frame raises EventMiniChatFresh for each new entry and then resets
            // the timer.
            m_fDelay += fDeltaTime;
            if (m_fDelay >= Const_DelayShow)
            {
                for (int i = 0; i < m_ltChatMsgList.Count; i++)
                {
                    if (m_ltChatMsgList[i] != null && (m_ltChatMsgList[i].bIsNew))
                    {
                        // Clearing bIsNew before raising the event means each stored message is
                        // delivered to the view at most once, even though the list keeps it for
                        // later.
                        m_ltChatMsgList[i].bIsNew = false;
                        if (null != EventMiniChatFresh)
                            EventMiniChatFresh(m_ltChatMsgList[i].aInfo);
                    }
                }
                m_bRecive = false;
                m_fDelay = 0f;
            }
        }

        void OnReceiveChat(E_ChannelType eType, CLogicSocial.CChatMsgInfo aInfo, bool MiniChatKey)
        {
            // A message is stored when its channel is enabled for the mini chat in the chat
            // settings or the caller passes MiniChatKey; both sides of the non-short-circuit | are
            // evaluated.
            if (m_iMoudlePlay.Master.LogicSetting.ChatConfigSetter.IsMiniChatOpen(eType) | MiniChatKey)
            {
                if (m_ltChatMsgList != null)
                {
                    CSmallChatInfo aSmallChatInfo = new CSmallChatInfo();
                    aSmallChatInfo.bIsNew = true;
                    aSmallChatInfo.aInfo = aInfo;
                    // In world 32000021 a message is stored only once the local player object
                    // exists; in any other world it is always stored.
                    if (m_iMoudlePlay.CurWorldId == 32000021)
                    {
                        if (m_iMoudlePlay.World.Self != null)
                        {
                            m_ltChatMsgList.Add(aSmallChatInfo);
                        }
                    }
                    else
                    {
                        m_ltChatMsgList.Add(aSmallChatInfo);
                    }
                    // Trims from the front to keep the newest six; for example, a seventh message
                    // gives RemoveRange(0, 1), which drops the oldest.
                    if (m_ltChatMsgList.Count > MaxMinChatCount)
                    {
                        m_ltChatMsgList.RemoveRange(0, m_ltChatMsgList.Count - MaxMinChatCount);
                    }
                    // This is set even when the world check skipped the add, in which case the
                    // next flush finds no new entries.
                    m_bRecive = true;
                }
            }
            // Separate from storage: a team-channel message from another player who is in the
            // local team adds one Team_Chat notice, and the loop stops at the first matching
            // member, so one message gives one notice.
            if ((aInfo.m_eChannelType == E_ChannelType.Team) && (m_iMoudlePlay.TeamLogic.InTeam()))
            {
                if (m_iMoudlePlay.RoleInfo != null)
                {
                    if (aInfo.m_nRoleId != m_iMoudlePlay.RoleInfo.RoleId)
                    {
                        for (int t = 0; t < m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count; ++t)
                        {
                            if (m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[t].nSpriteID == aInfo.m_nRoleId)
                            {
                                m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Chat, 1);
                                break;
                            }
                        }
                    }
                }
            }
        }
        //打开设置
        public void OpenSettingWindow()
        {
            m_iMoudlePlay.Master.LogicSetting.Open(UiSettingLogic.E_SettingType.Chat);
        }
        public void OpenSpecifiedWindow()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_JewelCombine);
        }
        //打开聊天窗口
        public void OpenChatWindow()
        {
            m_iMoudlePlay.SocialLogic.ChatMain.Open();
            // When the welfare state has pending prevention panels, the login pop-up is opened
            // over the chat window and listeners are told through EventOpenPrevention.
            if (MoudlePlay.LogicWelfare.WelfareState != null && MoudlePlay.LogicWelfare.WelfareState.PreventPanelCount > 0)
            {
                CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_LoginPopAdv,1);
                if (null != EventOpenPrevention)
                    EventOpenPrevention();
            }
        }
        public void OpenChatWindow(E_ChannelType channelType)
        {
            // Maps the message channel to the chat window's tab before opening it; Horn and
            // Recruit share the World tab, and any unlisted channel leaves it at None.
            E_ChannelShowType showType = E_ChannelShowType.None;
            switch (channelType)
            {
                case E_ChannelType.World:
                    showType = E_ChannelShowType.World;
                    break;
                case E_ChannelType.Battle:
                    showType = E_ChannelShowType.Battle;
                    break;
                case E_ChannelType.Camp:
                    showType = E_ChannelShowType.Camp;
                    break;
                case E_ChannelType.Family:
                    showType = E_ChannelShowType.Family;
                    break;
                case E_ChannelType.Horn:
                    showType = E_ChannelShowType.World;
                    break;
                case E_ChannelType.Mate:
                    showType = E_ChannelShowType.Mate;
                    break;
                case E_ChannelType.Private:
                    showType = E_ChannelShowType.Private;
                    break;
                case E_ChannelType.Recruit:
                    showType = E_ChannelShowType.World;
                    break;
                case E_ChannelType.System:
                    showType = E_ChannelShowType.System;
                    break;
                case E_ChannelType.Team:
                    showType = E_ChannelShowType.Team;
                    break;
                default:
                    break;
            }
            m_iMoudlePlay.SocialLogic.ChatMain.CurrShowType = showType;
            m_iMoudlePlay.SocialLogic.ChatMain.Open();
        }

        public string SendMessage(string strMessage)
        {
            // Sends on the quick-chat channel from the chat settings. It returns SocialLogic's
            // result for group channels, "CoolTime" while world chat is cooling down, and null for
            // private or unsupported channels. Only the World channel is held back by RemainTick,
            // and the notice shows RemainTick divided by 1000.
            if (m_iMoudlePlay.SocialLogic.RemainTick > 0 && m_iMoudlePlay.Master.LogicSetting.ChatConfigSetter.m_aQuickChatChannel == E_ChannelType.World)
            {
                m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090954), m_iMoudlePlay.SocialLogic.RemainTick / 1000), 0);
                return "CoolTime";
            }
            switch (m_iMoudlePlay.Master.LogicSetting.ChatConfigSetter.m_aQuickChatChannel)
            {
                case E_ChannelType.Camp:
                case E_ChannelType.World:
                case E_ChannelType.Family:
                case E_ChannelType.Team:
                case E_ChannelType.Battle:
                    return m_iMoudlePlay.SocialLogic.SendMessage(m_iMoudlePlay.Master.LogicSetting.ChatConfigSetter.m_aQuickChatChannel, strMessage, 0);
                case E_ChannelType.Private:
                    // Private messages go to the current chat partner's role id; without a partner
                    // a notice is shown instead, and in both cases null is returned.
                    if (m_iMoudlePlay.SocialLogic.CurrChatRoleInfo != null)
                    {
                        m_iMoudlePlay.SocialLogic.SendMessage(m_iMoudlePlay.Master.LogicSetting.ChatConfigSetter.m_aQuickChatChannel, strMessage, m_iMoudlePlay.SocialLogic.CurrChatRoleInfo.m_nRoleId);
                    }
                    else
                    {
                        m_iMoudlePlay.ShowNotice(90090955, 0);
                    }
                    return null;
                default:
                    return null;
            }
        }

        public void SetChatWindow(bool bShow)
        {
            m_bShowWindow = bShow;
            if (null != EventSetChatWindow)
                EventSetChatWindow(bShow);
        }

        public void SetChatWindow()
        {
            // Toggles the stored shown state and raises EventSetChatWindow through the overload.
            SetChatWindow(!m_bShowWindow);
        }

        public int MaxMinChatCount
        {
            // Cap on stored messages, used by the trimming in OnReceiveChat.
            get { return 6; }
        }

        public void OpenFriendLogic()
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_Friends);
        }

        public void ClearBattleList()
        {
            if (m_ltChatMsgList != null)
            {
                // Removes every Battle-channel message from the stored list; walking from the end
                // keeps the indices still to be visited valid after each removal.
                for (int i = m_ltChatMsgList.Count - 1; i >= 0; i--)
                {
                    if (m_ltChatMsgList[i].aInfo.m_eChannelType == E_ChannelType.Battle)
                        m_ltChatMsgList.Remove(m_ltChatMsgList[i]);
                }
            }
        }

        public void StartNewFunctionAnimator(E_NewNoticeType type)
        {
            if (null != EventNewFunctionAnimator)
                EventNewFunctionAnimator(type);
        }

        #region 多人坐骑
        /// <summary>
        /// Created on the first OpenMultiMountLogic and dropped by CloseMultiMountLogic, so
        /// reopening after a close builds a new instance.
        /// </summary>
        UiSimpleOpenLogic m_multiMountLogic;
        const string m_strMultiMountUi = "Assets/Source_UI/UISource/Source_Prefab/" + "package_ui_littleChatWindow/" + "ui_littleChat_CarWindow.prefab";
        const string m_strMultiMountPanel = "Assets/Source_UI/UISource/Source_Prefab/" + "package_ui_littleChatWindow/" + "littleChatWindow_PeopleListModel.prefab";    
        public void OpenMultiMountLogic() 
        {
            if (m_multiMountLogic == null)
            {
                // Opened at the pop-up window level rather than at the main-UI level used by this
                // box.
                m_multiMountLogic = new UiSimpleOpenLogic(m_strMultiMountUi, m_strMultiMountPanel, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI);
            }
            m_multiMountLogic.Open();
        }

        public void CloseMultiMountLogic()
        {
            if (m_multiMountLogic != null)
            {
                m_multiMountLogic.Close();
                m_multiMountLogic = null;
            }
        }
        #endregion
    }
}
