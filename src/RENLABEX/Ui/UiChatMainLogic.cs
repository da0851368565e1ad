/*
 * Backs the chat window. It forwards each channel's message list from MoudlePlay.SocialLogic,
 * keeps the selected channel in CurrShowType and maps it to a channel type for sending, and checks
 * a cooldown on the world channel before calling SocialLogic.SendMessage. Attachment and voice
 * sub-windows are toggled through flags that raise events only on change. Open queues the prefab
 * set, resets those flags, clears the sound list, requests the chat role list and registers
 * dispatcher messages 205 and 206, which Close unregisters. Those messages and the public GM
 * question methods are relayed to view subscribers as question start and end events.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Engine;
using message;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiChatMainLogic:BomberUiLogicBase
    {
        /// <summary>
        /// Main window prefab, queued as EUi in Open; every other path below is queued as a panel.
        /// </summary>
        public const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/ui_BigChatWindow.prefab";

        public const string strChatOtherPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/otherPeopleChat_Model.prefab";
        public const string strMinePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/selfChat_Model.prefab";
        public const string strTimePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWndow_timeModel.prefab";
        public const string strChatManPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_socialModel.prefab";
        public const string strChatAttachPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/ui_BigChatSelectedWindow.prefab";
        public const string strOtherChatVoicePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_OtherAudioChatModel.prefab";
        public const string strSelfChatVoicePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_MineAudioChatModel.prefab";
        public const string strChatFacePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelectedWindow_faceSelectedModel.prefab";
        public const string strChatHistoryPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelectedWindow_passedModel.prefab";
        public const string strChatItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelected_EquipItemModel.prefab";
        public const string strChatItemSystemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_systemModel.prefab";

        public const string const_StrHornItemUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/HornChat_Model.prefab";
        public const string strMineRedBagModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_MineRedBagModel.prefab";
        public const string strOtherRedBagModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_OtherRedBagModel.prefab";

        public CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Raised by SetAttachmentWindow and SetVoiceWindow only when the stored flag actually
        /// changes.
        /// </summary>
        public delegate void DelegateSetAttachmentWindow(bool bShow);
        public DelegateSetAttachmentWindow EventSetAttachmentWindow;
        public delegate void DelegateSetVoiceWindow(bool bShow);
        public DelegateSetVoiceWindow EventSetVoiceWindow;
        /// <summary>
        /// Raised by ChooseHistory with the chosen history entry's text.
        /// </summary>
        public delegate void DelegateReplaceInput(string strReplace);
        public DelegateReplaceInput EventReplaceInput;
        public delegate void DelegateTeamInfoChange();
        public DelegateTeamInfoChange EventTeamInfoChange;
        bool m_bShowAttachmentWindow = false;
        bool m_bShowVoiceWindow = false;

        /// <summary>
        /// Raised when dispatcher message 205 arrives, with the union party's current question read
        /// from LogicUnion rather than from the message.
        /// </summary>
        public delegate void DelegateUnionPartyQuestionStart(CUnionPartyBuildInfo.CUnionPartyQuestion aQuestion);
        public DelegateUnionPartyQuestionStart EventUnionPartyQuesetionStart;
        public delegate void DelegateUnionPartyQuestionEnd();
        public DelegateUnionPartyQuestionEnd EventUnionPartyQuesetionEnd;


        /// <summary>
        /// Raised only through OnGMQuesetionStart and OnGMQuesetionEnd, which other code calls
        /// directly.
        /// </summary>
        public delegate void DelegateGMPartyQuestionStart(CGMPartyQuestionInfo aQuestion);
        public DelegateGMPartyQuestionStart EventGMPartyQuesetionStart;
        public delegate void DelegateGMPartyQuestionEnd();
        public DelegateGMPartyQuestionEnd EventGMPartyQuesetionEnd;

        /// <summary>
        /// Starts on the world channel.
        /// </summary>
        E_ChannelShowType m_eCurrShowType = E_ChannelShowType.World;
        public E_ChannelShowType CurrShowType
        {
            // Every assignment, even of the current value, clears the queued sounds and stops the
            // one playing.
            set
            {
                m_eCurrShowType = value;

                m_iMoudlePlay.SocialLogic.ClearSoundList();
                m_iMoudlePlay.SocialLogic.StopSound();
            }
            get
            {
                return m_eCurrShowType;
            }
        }

        /// <summary>
        /// Mate is mapped explicitly. Every other show type is cast by its numeric value, so those
        /// members must match between E_ChannelShowType and E_ChannelType.
        /// </summary>
        public E_ChannelType CurrTalkType
        {
            get
            {
                if (m_eCurrShowType == E_ChannelShowType.Mate)
                {
                    return E_ChannelType.Mate;
                }
                return (E_ChannelType)m_eCurrShowType;
            }
        }

        public UiChatMainLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Reflects the last value passed to SetAttachmentWindow, or false after Open.
        /// </summary>
        public bool ShowAttachmentWindwo
        {
            get { return m_bShowAttachmentWindow; }
        }

        public bool ShowVoiceWindow
        {
            get { return m_bShowVoiceWindow; }
        }

        /// <summary>
        /// Each list property returns null when the module or its SocialLogic is missing, so
        /// callers must handle null.
        /// </summary>
        public List<CLogicSocial.CChatMsgInfo> SystemChatList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.SystemChatList;
                return null;
            }
        }

        public List<CLogicSocial.CChatMsgInfo> NearbyChatList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.NearbyChatList;
                return null;
            }
        }

        public List<CLogicSocial.CChatMsgInfo> WorldChatList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.WorldChatList;
                return null;
            }
        }

        public List<CLogicSocial.CChatMsgInfo> FamilyChatList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.FamilyChatList;
                return null;
            }
        }

        public List<CLogicSocial.CChatMsgInfo> TeamChatList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.TeamChatList;
                return null;
            }
        }

        public List<CLogicSocial.CChatMsgInfo> BattleChatList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.BattleChatList;
                return null;
            }
        }

        public List<CLogicSocial.CChatMsgInfo> HistoryList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.HistoryList;
                return null;
            }
        }
         
        public List<CLogicSocial.CPrivateChatRoleInfo> PrivateChatRoleList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.PrivateChatRoleList;
                return null;
            }
        }

        public List<CLogicSocial.CChatMsgInfo> MateList
        {
            get
            {
                if (null != m_iMoudlePlay && null != m_iMoudlePlay.SocialLogic)
                    return m_iMoudlePlay.SocialLogic.MateList;
                return null;
            }
        }

        /// <summary>
        /// Face entries come from the game config on each read.
        /// </summary>
        public string[] FaceList
        {
            get
            {
                return GameConfigData.Get().arrFaces;
            }
        }

        /// <summary>
        /// This property and the two item properties read through the module directly, so they
        /// require m_iMoudlePlay and its logic objects to be set.
        /// </summary>
        public CLogicSocial.CPrivateChatRoleInfo CurrPrivateChatRole
        {
            get
            {
                return m_iMoudlePlay.SocialLogic.CurrChatRoleInfo;
            }
        }

        public List<CItemBaseCell> NormalItemList
        {
            get
            {
                return m_iMoudlePlay.ItemLogic.GetAllNormalItem();
            }
        }

        public CItemBaseCell[] EquipItemList
        {
            get
            {
                return m_iMoudlePlay.ItemLogic.GetAllEquip();
            }
        }

        public string m_strInputMsg = "";

        //发送信息
        public string SendMessage(string strContent)
        {
            // Returns a status string: "CoolTime" when the world channel is still cooling down,
            // whatever SocialLogic.SendMessage returns when a message is sent, and "error!" when
            // there is no module or a private chat has no selected role.
            if(null != m_iMoudlePlay)
            {
                // Only the world channel is rate-limited. RemainTick is divided by 1000 before it
                // is formatted into the notice text.
                if(m_iMoudlePlay.SocialLogic.RemainTick > 0 && m_eCurrShowType == E_ChannelShowType.World)
                {
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090954), m_iMoudlePlay.SocialLogic.RemainTick/1000), 0, true);
                    return "CoolTime";
                }

                // Private messages go to the selected role's id; every other channel sends with
                // target 0.
                if (m_eCurrShowType == E_ChannelShowType.Private)
                {
                    if(null != CurrPrivateChatRole)
                        return m_iMoudlePlay.SocialLogic.SendMessage(CurrTalkType, strContent, CurrPrivateChatRole.m_nRoleId);
                }
                else
                {
                    return m_iMoudlePlay.SocialLogic.SendMessage(CurrTalkType, strContent, 0);
                }
            }

            return "error!";
        }

        public override void Open()
        {
            // A window already showing on top is left as it is, which also keeps the 205/206
            // callbacks from being registered twice. A window that is showing but covered is
            // closed, which unregisters them, and is then reopened.
            if (IsShowing)
            {
                if (UILogicManager.Instance.UiLogicIsShowTop(this))
                    return;

                Close();
            }

            AddNeedResources(UiChatMainLogic.strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(UiChatMainLogic.strChatOtherPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strMinePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strTimePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strChatManPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strChatAttachPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strOtherChatVoicePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strSelfChatVoicePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strChatFacePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strChatHistoryPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strChatItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strChatItemSystemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.const_StrHornItemUiPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strMineRedBagModel, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(UiChatMainLogic.strOtherRedBagModel, BomberUiLogicBase.TUiResourceType.EPanel, false);
            // Sub-window flags are reset without raising their events, so views must read them
            // when they build.
            m_bShowAttachmentWindow = false;
            m_bShowVoiceWindow = false;

            // Queued voice playback is cleared and the chat role list is requested each time the
            // window opens.
            m_iMoudlePlay.SocialLogic.ClearSoundList();
            m_iMoudlePlay.SocialLogic.GetChatRoleList();

            // Each registration here is paired with an unregistration in Close using the same
            // message id, method and last argument.
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(205, OnQuesetionStart, 0);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(206, OnQuesetionEnd, 0);

            base.Open();
        }

        public override void Close()
        {
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(205, OnQuesetionStart, 0);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(206, OnQuesetionEnd, 0);

            base.Close();
        }

        public void SetAttachmentWindow(bool bShow)
        {
            // Repeated calls with the same value do nothing.
            if (m_bShowAttachmentWindow != bShow)
            {
                m_bShowAttachmentWindow = bShow;
                if (null != EventSetAttachmentWindow)
                    EventSetAttachmentWindow(bShow);
            }
        }

        public void SetVoiceWindow(bool bShow)
        {
            if (m_bShowVoiceWindow != bShow)
            {
                m_bShowVoiceWindow = bShow;
                if (null != EventSetVoiceWindow)
                    EventSetVoiceWindow(bShow);
            }
        }

        //选择聊天历史记录
        public virtual void ChooseHistory(int nIndex)
        {
            // Only the upper bound is checked, so nIndex must not be negative.
            if (null != HistoryList && nIndex < HistoryList.Count)
            {
                if (null != EventReplaceInput)
                    EventReplaceInput(HistoryList[nIndex].m_strContent);
            }
        }

        public void ChoosePrivateChatRole(CLogicSocial.CPrivateChatRoleInfo aInfo)
        {
            if(null != m_iMoudlePlay)
            {
                m_iMoudlePlay.SocialLogic.SetCurrPrivateChatRole(aInfo);
            }
        }

        /// <summary>
        /// Returns 0 when there is no module.
        /// </summary>
        public int GetNewPrivateMessageCount()
        {
            if (null != m_iMoudlePlay)
            {
                return m_iMoudlePlay.SocialLogic.GetNewPrivateMessageCount();
            }
            return 0;
        }
          
        /// <summary>
        /// The open methods here pass zero for both parameters and an empty string to
        /// OpenUiForType.
        /// </summary>
        public void OpenUnionList()
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Union, 0, 0, "");
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        public void OnClickMail()
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Mail, 0, 0, "");
        }

        public void OnClickAt()
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_ChatMainAt, 0, 0, "");
        }

        void OnQuesetionEnd(Delegram delegram)
        { 
            if(null != EventUnionPartyQuesetionEnd)
                EventUnionPartyQuesetionEnd();
        }

        /// <summary>
        /// The question passed on is read from LogicUnion's party info, not from the delegram.
        /// </summary>
        void OnQuesetionStart(Delegram delegram)
        {
            if (null != EventUnionPartyQuesetionStart)
                EventUnionPartyQuesetionStart(m_iMoudlePlay.LogicUnion.PartyBuild.PartyInfo.CurQuestion);
        }

        /// <summary>
        /// Returns null once the question has ended. With EndTimeSv 1000 and server time 1000,
        /// EndTimeSv &lt;= CurServerTime holds and null is returned; at server time 999 the
        /// question is returned.
        /// </summary>
        public CUnionPartyBuildInfo.CUnionPartyQuestion CurPartyQuestion
        {
            get
            {
                CUnionPartyBuildInfo.CUnionPartyQuestion aQuestion = m_iMoudlePlay.LogicUnion.PartyBuild.PartyInfo.CurQuestion;
                if (aQuestion != null)
                {
                    if (aQuestion.EndTimeSv <= CGameMaster.Instance.CurServerTime)
                    {
                        return null;
                    }
                }
                return aQuestion;
            }
        }

        public void OnGMQuesetionEnd()
        {
            if (null != EventGMPartyQuesetionEnd)
                EventGMPartyQuesetionEnd();
        }

        public void OnGMQuesetionStart(CGMPartyQuestionInfo question)
        {
            if (null != EventGMPartyQuesetionStart)
                EventGMPartyQuesetionStart(question);
        }

        /// <summary>
        /// Same end-time rule as CurPartyQuestion, applied to the GM party question.
        /// </summary>
        public CGMPartyQuestionInfo CurGMPartyQuestion
        {
            get
            {
                CGMPartyQuestionInfo aQuestion = m_iMoudlePlay.LogicGMParty.GMPartyInfo.CurPartyQuestion;
                if (aQuestion != null)
                {
                    if (aQuestion.EndTimeSv <= CGameMaster.Instance.CurServerTime)
                    {
                        return null;
                    }
                }
                return aQuestion;
            }
        }

        /// <summary>
        /// Only the 5v5 and 10v10 ladders clear the battle list. BattleChatList must not be null
        /// here, so SocialLogic must exist.
        /// </summary>
        public void OnLeaveLadder(ELadderType ladderType)
        {
            
            if (ladderType == ELadderType.Ladder_5v5 || ladderType == ELadderType.Ladder_10v10)
            {
                BattleChatList.Clear();
            }
        }
    }
}
