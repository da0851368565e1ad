/*
 * Central client-side social logic, shared across the partial class: friend, blacklist,
 * recommendation and application lists, per-channel chat message lists, voice recording and
 * voice-room state, enemy tracking, gifts and the marriage instance. Create must run first,
 * because it registers every network response handler by message id and allocates the chat lists
 * those handlers fill. The marriage helpers are built lazily on first access. InitGCloudVoice sets
 * up the voice SDK and raises the flag that RefreshRigerMode checks before it touches speaker
 * volume. UI layers get updates through the many public delegate fields, each of which is only
 * invoked when it is non-null.
 */
using System;
using System.Collections.Generic;
using message;
using LitJson;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public partial class CLogicSocial : CLogicBase
    {
        #region 委托回调
        //刷新好友列表的回调
        public DelegateUpdateList EventFriendUpdateList;
        public DelegateUpdateList EventWhenFriendUpdateList;
        //弹出快捷菜单
        public DelegatePopUpMenuList EventPopUpMenuList;
        //更新一键申请好友按钮的状态
        public DelegateUpdateApplyFriend EventUpdateApplyFriendButtonDisplay;
        //更新关闭快捷菜单面板
        public DelegateUpdatePopUpMenuListDisplay EventClosePopUpMenuList;
        //聊天系统插入文本到输入框的
        public DelegateInsertAttachment EventInsertAttachment;
        //聊天界面删除好友
        public Action<int> EventRemoveFriend;
        //刷新展示芳心值
        public Action<int> EventUpdateGlamourValue;

        public Action EventRefreshMarriageCopyBuyCount;
        public Action EventRefreshMarriageCopyType;
        public Action<int> EventRefreshKillCount;
        /// <summary>
        /// Carries the match members array to listeners showing the marriage instance agreement
        /// count.
        /// </summary>
        public Action<CMatchResultMemberInfo[]> EventUpdateMarryageAgreeNumMsg;
        #endregion

        private UiFriendLogic m_iFriendLogic;
        private UiAddressBookLogic m_aUiAddressBookLogic;
        /// <summary>
        /// Starts false, so no friend-application panel entry is added until some code sets it.
        /// </summary>
        private bool m_bIsNeedAddFriendApplyDisplay = false;// 是否需要添加一个打开好友申请请求面板的标志

        /// <summary>
        /// Stays None until a friend category is actually displayed.
        /// </summary>
        private E_FriendType m_CurrentFriendType = E_FriendType.None;           //当前正在展示的类别

        //删除的时候要根据这两个表来刷新
        private List<FriendInfo> m_ltFriendList = new List<FriendInfo>();
        /// <summary>
        /// Kept alongside the friend list so that a removal can be reflected in whichever list held
        /// the entry.
        /// </summary>
        private List<FriendInfo> m_ltBlacklist = new List<FriendInfo>();
        //不用主动从后台获取列表的
        private List<FriendInfo> m_ltRecommendList = new List<FriendInfo>();
        /// <summary>
        /// Pending friend applications, emptied by GoToBattleServer whenever the battle-server
        /// event fires.
        /// </summary>
        private List<FriendInfo> m_ltApplyFriendList = new List<FriendInfo>();
        /// <summary>
        /// Public so other code can read and fill recent contacts directly.
        /// </summary>
        public List<FriendInfo> m_RecentFriendInfo = new List<FriendInfo>();

        private TimeCallBack.Timer m_aRefreshRecommandListTimer = new TimeCallBack.Timer();
        private float m_fRefreshRecommandListDelay = 5f;
        private bool m_bIsCanRefreshRecommandList = true;

        //从别人的名片上拿到的物品信息，为保证传的的物品信息和直接读取玩家信息是同一个，直接保存之前的信息
        private OtherPlayerBasicInfo m_OtherPlayerBasicInfo;
        /// <summary>
        /// Read-only access to the stored card data; callers never replace the instance through
        /// this property.
        /// </summary>
        public OtherPlayerBasicInfo OtherPlayerBasicInfo { get { return m_OtherPlayerBasicInfo; } }

        private CMoudlePlay m_iMoudlePlay;
        private Dictionary<string, int> m_FileIdDic = new Dictionary<string, int>();
        /// <summary>
        /// Static, so one running index is shared by every CLogicSocial instance and starts at 0.
        /// </summary>
        private static int m_nFileIdIndex = 0;

        /// <summary>
        /// Set true only inside InitGCloudVoice after the SDK Init call returns OK. Until then
        /// RefreshRigerMode returns at once.
        /// </summary>
        private bool m_bVoiceengineInit = false;

        /// <summary>
        /// Only stores the module reference; handler registration and list allocation wait for
        /// Create.
        /// </summary>
        public CLogicSocial(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        private CMarriageLogic mLogicMarry;
        /// <summary>
        /// Created on first read, so Create's call to MarryLogic.Create is normally what builds it.
        /// </summary>
        public CMarriageLogic MarryLogic
        {
            get
            {
                if (mLogicMarry == null)
                {
                    mLogicMarry = new CMarriageLogic(m_iMoudlePlay);
                }
                return mLogicMarry;
            }
        }
        private UiMarriageCopyLogic m_UiMarriageCopyLogic;
        /// <summary>
        /// Built on first read from the same play module and reused afterwards.
        /// </summary>
        public UiMarriageCopyLogic UiMarriageCopyLogic
        { 
            get
            {
                if (m_UiMarriageCopyLogic == null)
                {
                    m_UiMarriageCopyLogic = new UiMarriageCopyLogic(m_iMoudlePlay);
                }
                return m_UiMarriageCopyLogic;
            }
        }
        private UiMarriageCopyResultLogic m_UiMarriageCopyResultLogic;
        /// <summary>
        /// Lazily built and cached like UiMarriageCopyResultLogic's sibling properties.
        /// </summary>
        public UiMarriageCopyResultLogic UiMarriageCopyResultLogic
        {
            get
            {
                if (m_UiMarriageCopyResultLogic == null)
                {
                    m_UiMarriageCopyResultLogic = new UiMarriageCopyResultLogic(m_iMoudlePlay);
                }
                return m_UiMarriageCopyResultLogic;
            }
        }

        /// <summary>
        /// True when the player is in any one of ladder, dragon vein or new union war battle; false
        /// only when all three report false.
        /// </summary>
        public bool IsInBattleChannelOpenWorld
        {
            get
            {
                if (m_iMoudlePlay.LogicLadder.IsInLadder || m_iMoudlePlay.LogicDragonVein.IsInDragonVein || m_iMoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
                {
                    return true;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Picks the speaker volume from the current state. A reading below 10 is treated as muted
        /// and forced to 0. Otherwise it uses 75 while the microphone is active and 150 when it is
        /// not. For example, a reading of 40 with the mic on becomes 75. Any exception from the SDK
        /// is logged and swallowed, so callers never see it.
        /// </summary>
        private void RefreshRigerMode()
        {
            if (!m_bVoiceengineInit)
            {
                return;
            }

            try
            {
                if (TencentMobileGaming.ITMGContext.GetInstance().GetAudioCtrl().GetSpeakerVolume() < 10)//静音
                {
                    TencentMobileGaming.ITMGContext.GetInstance().GetAudioCtrl().SetSpeakerVolume(0);
                }
                else
                {
                    if (GetMicState())//正在录音
                    {
                        TencentMobileGaming.ITMGContext.GetInstance().GetAudioCtrl().SetSpeakerVolume(75);
                    }
                    else//正常说话
                    {
                        TencentMobileGaming.ITMGContext.GetInstance().GetAudioCtrl().SetSpeakerVolume(150);
                    }
                }
            }
            catch(System.Exception e)
            {
                BLog.E(this, "RefreshRigerMode error" + e.ToString());
            }
        }

        /// <summary>
        /// Static so it works without an instance. Every read rebuilds the path under the app base
        /// path and creates the folder if it is missing, so callers can write into it right away.
        /// </summary>
        public static string CloudVoicePath
        {
            get
            {
                string filepath = APPPATH.AppBasePath + "temp_cloudvoice";
                if (!System.IO.Directory.Exists(filepath))
                {
                    System.IO.Directory.CreateDirectory(filepath);
                }
                return filepath;
            }
        }

        #region 外部调用的API

        /// <summary>
        /// Nothing is inserted when the face array is null, when nIndex is not below its length, or
        /// when no listener is attached. Otherwise the face entry at that index goes straight to
        /// the input-box listener.
        /// </summary>
        public virtual void AddFace(int nIndex)
        {
            if (GameConfigData.Get().arrFaces != null && nIndex < GameConfigData.Get().arrFaces.Length && EventInsertAttachment != null)
            {
                EventInsertAttachment(GameConfigData.Get().arrFaces[nIndex]);
            }
        }

        // 跳转到跨服
        private void GoToBattleServer(bool IsEnter) 
        {
            if (m_ltApplyFriendList != null) 
            {
                m_ltApplyFriendList.Clear();
            }
        }
        #region 发送具体的事件
        /// <summary>
        /// Turns the item into its chat code through GetItemCodeByItemInfo and hands it to the
        /// input-box listener. No code is built when nobody listens.
        /// </summary>
        public void AddItem(CNormalItemInfo aItem)
        {
            if (EventInsertAttachment != null)
            {
                EventInsertAttachment(GetItemCodeByItemInfo(aItem));
            }
        }

        /// <summary>
        /// Same flow as AddItem, using the equipment encoder instead.
        /// </summary>
        public void AddEquip(CEquipItemInfo aEquip)
        {
            if (EventInsertAttachment != null)
            {
                EventInsertAttachment(GetEquipCodeByEquipInfo(aEquip));
            }
        }

        #endregion
        /// <summary>
        /// The order matters. Android volume and ringer events are hooked first, and only outside
        /// the editor. Next the SDK is initialised with the role id, and a failed Init returns
        /// before anything else runs. Then the push-to-talk auth buffer is applied and the message
        /// length is capped. After that the init flag is set, and room, upload, speech-to-text,
        /// download and disconnect handlers are subscribed. Any exception is logged and leaves the
        /// flag as it was.
        /// </summary>
        public void InitGCloudVoice()
        {
            try
            {
                if (!UnityEngine.Application.isEditor && AndroidFunctionLinker.Instance != null)
                {
                    AndroidFunctionLinker.Instance.OnChangeRigerModeEvt += OnChangeRigerMode;
                    AndroidFunctionLinker.Instance.OnClickVolumeBtnEvt += OnClickVolumeBtn;                    
                }

                // In the editor the method stops here, so the flag stays false and volume
                // refreshes do nothing.
                if (UnityEngine.Application.isEditor) {
                    return;
                }

                BLog.E(this, string.Format("Voice:TMGInit  roleId:{0}", CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString()));
                int ret = TencentMobileGaming.ITMGContext.GetInstance().Init("YOUR_TMG_APP_ID", CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString());
                if (ret != TencentMobileGaming.QAVError.OK)
                {
                    BLog.E(string.Format("Voice:GME Init Failed {0}", ret));
                    return;
                }

                byte[] authBuffer = GetAuthBuffer("YOUR_TMG_APP_ID", "YOUR_TMG_APP_KEY", CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString(), 0);
                BLog.E("Voice:获取许可token:"+ authBuffer);

                // A null or empty buffer skips both the auth apply and the length cap, but
                // initialisation still continues below.
                if (authBuffer != null && authBuffer.Length > 0)
                {
                    ret = TencentMobileGaming.ITMGContext.GetInstance().GetPttCtrl().ApplyPTTAuthbuffer(authBuffer);
                    if (ret == TencentMobileGaming.QAVError.OK)
                        BLog.E("Voice:GME ApplyPTTAuthbuffer success");
                    else
                        BLog.E("Voice:GME ApplyPTTAuthbuffer faild");

                    // 60000 milliseconds, which the next log line reports as 60 seconds.
                    TencentMobileGaming.ITMGContext.GetInstance().GetPttCtrl().SetMaxMessageLength(60000);
                    BLog.E("Voice:限制最大语音信息时长为60s");
                }
                else
                {
                    BLog.E("Voice:GME ptt Authbuffer is null");
                }

                // Set even when the auth buffer was missing or rejected, since only Init's result
                // decides it.
                m_bVoiceengineInit = true;

                if (TencentMobileGaming.ITMGContext.GetInstance() != null)
                {
                    TencentMobileGaming.ITMGContext.GetInstance().OnEnterRoomCompleteEvent += JoinRoomCompleteHandler;
                    TencentMobileGaming.ITMGContext.GetInstance().OnExitRoomCompleteEvent += QuitRoomCompleteHandler;
                    TencentMobileGaming.ITMGContext.GetInstance().GetPttCtrl().OnUploadFileComplete += OnUploadRecordHandler;
                    TencentMobileGaming.ITMGContext.GetInstance().GetPttCtrl().OnSpeechToTextComplete += SpeechToTextHandler;
                    TencentMobileGaming.ITMGContext.GetInstance().GetPttCtrl().OnDownloadFileComplete += OnDownloadRecordFileHandler;
                    TencentMobileGaming.ITMGContext.GetInstance().OnRoomDisconnectEvent += OnRoomDisconnectEvet;
                }
            }
            catch (System.Exception e)
            {
                BLog.E("GME Init Failed " + e.ToString());
            }
        }

        /// <summary>
        /// Both Android callbacks just recompute the volume; the up or down direction passed to
        /// OnClickVolumeBtn is unused.
        /// </summary>
        private void OnChangeRigerMode()
        {
            RefreshRigerMode();
        }
        private void OnClickVolumeBtn(int nUpOrDown)
        {
            RefreshRigerMode();
        }
        #endregion
        #region 私聊

        #region 委托回调
        public DelegateFreshMainFriendPrivateChat EventFreshMainFriendPrivateChat;
        public DelegateRemovFriendPrivateChat EventRemovFriendPrivateChat;
        public DelegateReceiveChat EventReceiveChat;
        public DelegateReceiveShowChat EventReceiveShowChat;
        public DelegateDeleteOldShowChat EventDeleteOldChat;
        public DelegateReceivePrivate EventReceivePrivate;
        public DelegateReceivePrivateHistory EventReceivePrivateHistory;
        public DelegateFreshPrivateChatRole EventFreshPrivateChatRole;
        public DelegateDeleteOldPrivateChat EventDeleteOldPrivateChat;
        public DelegateShowItemDetail EventShowItemDetail;
        public DelegateHistoryListFresh EventHistoryListFresh;
        public DelegateCurrSelectPrivateChatRoleChange EventCurrSelectPrivateChatRoleChange;
        public DelegateStartPlaySound EventStartPlaySound;
        public DelegateEndPlaySound EventEndPlaySound;
        public DelegatePlayingSound EventPlayingSound;
        public DelegateRecording EventRecordingVolume;
        public DelegateRecording EventRecordingTime;
        public DelegateVoiceUpload EventVoiceUpload;
        #endregion

        private const string strPrivateChatPath = "renlabex_local_private_chat";

        
        /// <summary>
        /// This list and the other per-channel lists stay null until Create allocates them.
        /// </summary>
        private List<CChatMsgInfo> m_ltSystemChatList;//专门用来保存系统消息
        private List<CChatMsgInfo> m_ltNearbyChatList;
        private List<CChatMsgInfo> m_ltWorldChatList;
        private List<CChatMsgInfo> m_ltFamilyChatList;
        private List<CChatMsgInfo> m_ltTeamChatList;
        private List<CChatMsgInfo> m_ltBattleChatList;
        private List<CPrivateChatRoleInfo> m_ltPrivateChatRoleList;

        //已经播放过的还没被自动清理的记录
        private List<UnityEngine.AudioSource> m_ltRemoveAudioSource=new List<UnityEngine.AudioSource>();

        private List<CChatMsgInfo> m_ltSoundPlayList;
        private List<CChatMsgInfo> m_ltMateList;
        private List<CChatMsgInfo> m_ltAtList;
        private List<CChatMsgInfo> m_ltChatHistoryList;
        //保存新录制的语音记录
        private List<CRecordUploadInfo> m_ltUploadInfoList;
        //保存已经下载的语音记录
        private List<CRecordDownloadInfo> m_ltDownloadList;
        
        private CPrivateChatRoleInfo m_aCurrChatRoleInfo = null;
        private DateTime m_aDateLastInputTime;
        private CChatMsgInfo m_aCurrPlaySound = null;
        private bool m_bHasInitPrivateRole = false;

        /// <summary>
        /// Calls base setup and the marriage logic first. It then binds each server message id to
        /// its typed handler and subscribes to settings saves. After that it allocates every chat
        /// and voice list and restores the sub-language channel. It finishes with the tracking and
        /// gift handlers and the battle-server event. All of this happens within this one
        /// synchronous call.
        /// </summary>
        public override void Create()
        {
            base.Create();
            MarryLogic.Create();
            //好友
            ATPackage.Instance.RegistResponseCallback<SAddBlackResultMsg294>(294, ReturnAddBlackResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseApplyListMsg286>(286, ReturnApplyListMsg);
            ATPackage.Instance.RegistResponseCallback<SRueryFirendListMsg283>(283, ReturnRueryFirendListMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseRecommendListMsg281>(281, ReturnRecommendListMsg);
            ATPackage.Instance.RegistResponseCallback<SRemoveBlackResultMsg279>(279, ReturnRemoveBlackResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseBlackListMsg277>(277, ReturnBlackListMsg);
            ATPackage.Instance.RegistResponseCallback<SAddFriendResultMsg275>(275, ReturnAddFriendResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseHandleApplyMsg274>(274, ReturnHandleApplyMsg);
            ATPackage.Instance.RegistResponseCallback<SAddFriendApplyMsg271>(271, ReturnAddFriendApplyMsg);
            ATPackage.Instance.RegistResponseCallback<SRemoveFriendResultMsg268>(268, ReturnRemoveFriendResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseFriendListMsg266>(266, ReturnFriendListMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseApplyResultMsg292>(292, ReturnFriendApplyMsg);

            ATPackage.Instance.RegistResponseCallback<SUpdateFriendFavorMsg705>(705, OnSUpdateFriendFavor);
            ATPackage.Instance.RegistResponseCallback<SSendGetGiftMsg708>(708, OnSendGetGiftMsg);

            ATPackage.Instance.RegistResponseCallback<SUpdateRoleFavorInfo584>(584, HandleSUpdateRoleFavorInfo);
            ATPackage.Instance.RegistResponseCallback<SUpdateGlamourMsg1597>(1597, HandleSUpdateGlamourMsg1597);

            ///聊天
            ATPackage.Instance.RegistResponseCallback<SRoleVisitingCardInfoMsg226>(226, OnReceiveGetBusinessCardInfo);
            ATPackage.Instance.RegistResponseCallback<SRoleEquipsInfoMsg228>(228, OnReceiveGetEquipInfo);
            ATPackage.Instance.RegistResponseCallback<SRolePropsInfoMsg230>(230, OnReceiveGetPropertyInfo);
            ATPackage.Instance.RegistResponseCallback<SRoleAvatorMsg253>(253, OnReceiveGetImageInfo);
            ATPackage.Instance.RegistResponseCallback<SVoiceId1332>(1332, OnSVoiceMsg);//接收云语音消息    
            ATPackage.Instance.RegistResponseCallback<BChatAddMsg288>(288, OnReceiveChatMsg);
            //GetItem
            ATPackage.Instance.RegistResponseCallback<SGetEquipDetailInfo317>(317, OnReceiveItemDetail);
            //私聊
            ATPackage.Instance.RegistResponseCallback<SPrivateChatPersonMsg342>(342, OnReceivePrivateRole);
            ATPackage.Instance.RegistResponseCallback<SPrivateChatInfoMsg344>(344, OnReceiveChatInfo);
            //系统广播
            ATPackage.Instance.RegistResponseCallback<SChatSystemMsg388>(388, OnReceiveSystemChat);
            //喇叭
            ATPackage.Instance.RegistResponseCallback<BUseTrumpetToWorldMsg703>(703, OnReceiveHornChatMsg);
            ATPackage.Instance.RegistResponseCallback<SSendRoleInfoMsg1065>(1065, SendRoleInfoMsg);
            //登录问候,
            ATPackage.Instance.RegistResponseCallback<SLoginSayHellowMsg1445>(1445, OnReceiveLoginHelloChatMsg);
            ATPackage.Instance.RegistResponseCallback<SMarryInstanceInfo2595>(2595, OnMarryInstanceInfo2595);
            ATPackage.Instance.RegistResponseCallback<SMarryInstanceBuyTimes2597>(2597, OnMarryInstanceBuyTimes2597);
            ATPackage.Instance.RegistResponseCallback<SMarryInstanceChangeType2599>(2599, OnMarryInstanceChangeType2599);
            ATPackage.Instance.RegistResponseCallback<SEnterMarryInstance2601>(2601, OnEnterMarryInstance2601);
            ATPackage.Instance.RegistResponseCallback<SInstanceKillInfo2602>(2602, OnSInstanceKillInfo2602);
            ATPackage.Instance.RegistResponseCallback<SMarryInstanceDoneMsg2603>(2603, OnSMarryInstanceDoneMsg2603);
            ATPackage.Instance.RegistResponseCallback<SMarryInstanceConfirmMsg2618>(2618, OnSMarryInstanceConfirmMsg2618);
            ATPackage.Instance.RegistResponseCallback<SMarryInstancePanelNumMsg2620>(2620, OnSMarryInstancePanelNumMsg2620);
            ATPackage.Instance.RegistResponseCallback<SCancelAgreePanelForMarryInstanceMsg2621>(2621, OnSCancelAgreePanelForMarryInstanceMsg2621);
            ATPackage.Instance.RegistResponseCallback<SResponseAssignRoleListResult2727>(2727, OnResponseAssignRoleListResult2727);
            m_iMoudlePlay.Master.LogicSetting.EventSettingSave += OnSettingChange;

            m_ltSystemChatList = new List<CChatMsgInfo>();
            m_ltNearbyChatList = new List<CChatMsgInfo>();
            m_ltWorldChatList = new List<CChatMsgInfo>();
            m_ltFamilyChatList = new List<CChatMsgInfo>();
            m_ltTeamChatList = new List<CChatMsgInfo>();
            m_ltBattleChatList = new List<CChatMsgInfo>();
            m_ltChatHistoryList = new List<CChatMsgInfo>();
            m_ltSoundPlayList = new List<CChatMsgInfo>();
            m_ltMateList = new List<CChatMsgInfo>();
            m_ltAtList = new List<CChatMsgInfo>();
            m_ltUploadInfoList = new List<CRecordUploadInfo>();
            m_ltDownloadList= new List<CRecordDownloadInfo>();
            m_ltPrivateChatRoleList = new List<CPrivateChatRoleInfo>();
            // The integer saved in local settings is cast straight to the enum, so whatever number
            // was stored becomes the current sub-language channel.
            m_eCurSubLangType = (E_SubLangChannelType)LocalSettingHelper.GetInt("Cur_Language_Chat_Sub_Channel");

            //追踪
            ATPackage.Instance.RegistResponseCallback<STraceToEnemyResultMsg1121>(1121, OnHandleTrackEnemyResult);
            ATPackage.Instance.RegistResponseCallback<SResponseEnemyFriendListMsg1122>(1122, OnHandleRecvEnemyList);

            //礼物
            ATPackage.Instance.RegistResponseCallback<SAddGiftMailMsg1679>(1679, HandleAddReceiveGift);
            ATPackage.Instance.RegistResponseCallback<STakeGiftAndThanksResult1681>(1681, HandleGetReceiveGiftResult);
            ATPackage.Instance.RegistResponseCallback<SReceivedNoneItemGiftMsg1686>(1686, HandleGetReceiveSmallGiftResult);

            // Hooks GoToBattleServer so server transfers clear pending friend applications.
            MoudlePlay.EventBattleServer += GoToBattleServer;
        }

        /// <summary>
        /// Starts at 0; it is an index into the GM command history below.
        /// </summary>
        private int m_nGmHistoryPointer=0;
        /// <summary>
        /// Twenty is only the initial capacity and does not limit how many entries the list can
        /// hold.
        /// </summary>
        private List<string> m_ltGmHistoryList = new List<string>(20);
        /// <summary>
        /// The pattern is unanchored, so any text containing "gm:" followed by anything matches.
        /// </summary>
        private const string strGmContentRegex = "gm:.*";
        #endregion
        #region 喇叭
        /// <summary>
        /// MinValue means that, before the first horn message, any elapsed-time check against this
        /// value sees a very large gap.
        /// </summary>
        private DateTime m_aHornLastSendTime=DateTime.MinValue;//上次发消息的时间
        private List<CChatMsgInfo> m_ltHornChatList;// 公告列表
        public DelegateShowHornChat EvtShowHornChat;
        public DelegateChangeHornChat EvtChangeHornChat;
        public DelegateDestoryHornChat EvtDestoryHornChat;
        #endregion

        #region UI Proerty
        private UiChatMainLogic m_iChatMainLogic;
        /// <summary>
        /// 当前楼语言的频道
        /// </summary>
        private E_SubLangChannelType m_eCurSubLangType;
        private bool m_bIsChat=false;
        #endregion
        #region 语音
        private bool m_bIsRecording = false;
        //这个是用来保存录音的录制时间和回调管理对象的
        private TimeCallBack.CNormalCallBackInfo m_aRecordCallBackInfo;
        public Action<bool> OnMessageFinish;
        public DelegateRecordFinish EventRecordFinish;
        public DelegateRecordDownloadFinish EventDownloadFinish;
        public DelegateOnChangeVoiceRoom OnChangeVoiceRoom;
        public DelegateOnChangeMicAndSpeakerState OnChangeMicAndSpeakerState;
        public DelegateOnMemberVoice OnMemberVoice;

        private E_VoiceType m_eVoiceType;

        /// <summary>
        /// The Traditional Chinese (Taiwan) locale code.
        /// </summary>
        public const string LANGUAGE_TW_ID = "cmn-Hant-TW";
        private TimeCallBack.CNormalCallBackInfo m_aPlayInfo;

        /// <summary>
        /// The current voice room. The fields after it hold the rooms being joined, stopped, quit
        /// and queued next.
        /// </summary>
        private TMGVoiceRoomData m_CurrTMGRoomData;
        private TMGVoiceRoomData m_CurrJoiningTMGRoomData;
        private TMGVoiceRoomData m_CurrStopTMGRoomData;
        private TMGVoiceRoomData m_CurrQuitTMGRoomData;
        private TMGVoiceRoomData m_NextJoinTMGRoomData;

        private string m_strCurRecordLocalPath = "";
        private string m_strRecordFilePath = "";
        /// <summary>
        /// -1 marks that no member id has been assigned yet.
        /// </summary>
        private int m_nMemberId = -1;
        private object delayPlayRecordFromLocal = new object();
        #endregion
        #region At的逻辑
        public DelegateNewAtInfos EventNewAtInfos;
        public DelegateUpdateAtInfos EventUpdateAtInfos;

        private UiChatAtFriendLogic m_iChatAtFriendLogic;

        private CRecordUploadInfo m_aCurrUploadInfo;

        public Action<int, int> OnChangeFavor;
        private UiChatQuickAtFriendLogic m_iChatQuickAtFriendLogic;

        /// <summary>
        /// Recording time starts at 1 rather than 0.
        /// </summary>
        private int m_nRecordTime = 1;

        /// <summary>
        /// Public and true by default, so the private chat role list is refreshed until some code
        /// turns it off.
        /// </summary>
        public bool isRefreshPrivateChatRoleList = true;
        #endregion      


        #region 追踪功能
        public DelegateUpdateEnemyList OnUpdateEnemyListNotify;
        public DelegateTrackEnemy OnTrackEnemyNotify;
        public DelegateBeginTransferToEnemy OnBeginTransferToEnemyNotify;

        /// <summary>
        /// Role ids chosen for tracking, kept apart from the enemy entries below.
        /// </summary>
        private List<int> ltSelectRoleId = new List<int>();

        private List<FriendInfo> m_ltEnemyList = new List<FriendInfo>();

        private CEnemyInfo mTrackEnemy;

        private Dictionary<EnterBattleType, string> dic_mapname;

        private CSPFindPath m_aSPPara;
        private float fSecond;
        #endregion
        #region  礼物处理
        public DelegateRefreshReceiveGift EventRefreshReceiveGift;
        /// <summary>
        /// Received gifts are kept in two separate lists: ordinary gift mail here, and no-item
        /// small gifts in the next list.
        /// </summary>
        private List<ReceiveGiftInfo> m_ltReceiveGiftInfo = new List<ReceiveGiftInfo>();
        private List<ReceiveGiftInfo> m_ltReceiveSmallGiftInfo = new List<ReceiveGiftInfo>();

        #endregion

        #region 御赐成婚副本
        UiMarriageLeftInfo m_UiMarriageLeftInfo;

        MarriageCopyInfo m_CurMarriageCopy;

        private CMatchResultMemberInfo[] m_nMatchResultMemberInfos;
        #endregion
    }
}
