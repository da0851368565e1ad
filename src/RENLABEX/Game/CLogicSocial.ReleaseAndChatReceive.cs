/*
 * Tears down the social and chat logic and routes every incoming chat message into per-channel
 * lists. Release unregisters the network response handlers, closes or resets the chat, friend and
 * address-book windows, drops the chat lists, stops timers, sound and recording, leaves the voice
 * room and unhooks voice and Android events before calling base.Release last. Received chat
 * (BChatAddMsg288, plus greeting and system messages rebuilt into that type) goes through
 * OnReceiveChatMiniChatShowBool. That method appends to a channel list, trims it with
 * RemoveOldChat, raises UI events, records @-mentions and keeps the sender's own history. The rest
 * keeps a recent-friend favor cache, a horn message queue with its cooldown, and a voice-id reply
 * handler that enters a room when the id matches the pending join.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using message;
using RENLABEX.Ui;
using System;
using RENLABEX.Net;
using TencentMobileGaming;
using RENLABEX.Data;
using LiteCommon;
namespace RENLABEX.Game
{
    public partial class CLogicSocial : CLogicBase
    {
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // The marriage sub-logic is released and nulled first, so nothing later in this method
            // or afterwards reaches a released object.
            if (mLogicMarry != null)
            {
                mLogicMarry.Release();
                mLogicMarry = null;
            }
            // The file id map is emptied and its counter restarts at zero, so ids handed out after
            // a new start begin again from the first index.
            m_FileIdDic.Clear();
            m_nFileIdIndex = 0;
            if (m_ltApplyFriendList != null)
            {
                m_ltApplyFriendList.Clear();
            }
            // Stops every delayed local-record playback callback registered for this target, so
            // none fires into the lists that are nulled below.
            TimeCallBack.StopAllSelf(delayPlayRecordFromLocal);
            // Each handler is removed with the same message id and message type it was keyed on;
            // the id passed always equals the number in the message type's name.
            ATPackage.Instance.UnregistResponseCallBack<SAddBlackResultMsg294>(294, ReturnAddBlackResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseApplyListMsg286>(286, ReturnApplyListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRueryFirendListMsg283>(283, ReturnRueryFirendListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseRecommendListMsg281>(281, ReturnRecommendListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRemoveBlackResultMsg279>(279, ReturnRemoveBlackResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseBlackListMsg277>(277, ReturnBlackListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAddFriendResultMsg275>(275, ReturnAddFriendResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseHandleApplyMsg274>(274, ReturnHandleApplyMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAddFriendApplyMsg271>(271, ReturnAddFriendApplyMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRemoveFriendResultMsg268>(268, ReturnRemoveFriendResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseFriendListMsg266>(266, ReturnFriendListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseApplyResultMsg292>(292, ReturnFriendApplyMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateFriendFavorMsg705>(705, OnSUpdateFriendFavor);
            ATPackage.Instance.UnregistResponseCallBack<SSendGetGiftMsg708>(708, OnSendGetGiftMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSendRoleInfoMsg1065>(1065, SendRoleInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<STraceToEnemyResultMsg1121>(1121, OnHandleTrackEnemyResult);
            ATPackage.Instance.UnregistResponseCallBack<SResponseEnemyFriendListMsg1122>(1122, OnHandleRecvEnemyList);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateRoleFavorInfo584>(584, HandleSUpdateRoleFavorInfo);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateGlamourMsg1597>(1597, this.HandleSUpdateGlamourMsg1597);

            ATPackage.Instance.UnregistResponseCallBack<SMarryInstanceConfirmMsg2618>(2618, OnSMarryInstanceConfirmMsg2618);
            ATPackage.Instance.UnregistResponseCallBack<SMarryInstancePanelNumMsg2620>(2620, OnSMarryInstancePanelNumMsg2620);

            ATPackage.Instance.UnregistResponseCallBack<message.SAddGiftMailMsg1679>(1679, HandleAddReceiveGift);
            ATPackage.Instance.UnregistResponseCallBack<message.STakeGiftAndThanksResult1681>(1681, this.HandleGetReceiveGiftResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SReceivedNoneItemGiftMsg1686>(1686, HandleGetReceiveSmallGiftResult);


            // The chat window is closed only while it is showing; a hidden one is left alone.
            if (null != m_iChatMainLogic && m_iChatMainLogic.IsShowing)
            {
                m_iChatMainLogic.Close();
            }
            // A showing friend window is closed, otherwise ResetFriendLogic runs; the address-book
            // block below does the same, so ResetFriendLogic runs twice when neither window is
            // showing.
            if (null != m_iFriendLogic && m_iFriendLogic.IsShowing)
            {
                m_iFriendLogic.Close();
            }
            else
            {
                ResetFriendLogic();
            }
            if (null != m_aUiAddressBookLogic && m_aUiAddressBookLogic.IsShowing)
            {
                m_aUiAddressBookLogic.Close();
            }
            else
            {
                ResetFriendLogic();
            }
            ATPackage.Instance.UnregistResponseCallBack<SRoleVisitingCardInfoMsg226>(226, OnReceiveGetBusinessCardInfo);
            ATPackage.Instance.UnregistResponseCallBack<SRoleEquipsInfoMsg228>(228, OnReceiveGetEquipInfo);
            ATPackage.Instance.UnregistResponseCallBack<SRoleAvatorMsg253>(253, OnReceiveGetImageInfo);
            ATPackage.Instance.UnregistResponseCallBack<SRolePropsInfoMsg230>(230, OnReceiveGetPropertyInfo);
            ATPackage.Instance.UnregistResponseCallBack<BChatAddMsg288>(288, OnReceiveChatMsg);
            ATPackage.Instance.UnregistResponseCallBack<SGetEquipDetailInfo317>(317, OnReceiveItemDetail);
            ATPackage.Instance.UnregistResponseCallBack<SPrivateChatPersonMsg342>(342, OnReceivePrivateRole);
            ATPackage.Instance.UnregistResponseCallBack<SPrivateChatInfoMsg344>(344, OnReceiveChatInfo);
            ATPackage.Instance.UnregistResponseCallBack<SChatSystemMsg388>(388, OnReceiveSystemChat);
            ATPackage.Instance.UnregistResponseCallBack<BUseTrumpetToWorldMsg703>(703, OnReceiveHornChatMsg);
            ATPackage.Instance.UnregistResponseCallBack<SLoginSayHellowMsg1445>(1445, OnReceiveLoginHelloChatMsg);
            ATPackage.Instance.UnregistResponseCallBack<SMarryInstanceInfo2595>(2595, OnMarryInstanceInfo2595);
            ATPackage.Instance.UnregistResponseCallBack<SMarryInstanceBuyTimes2597>(2597, OnMarryInstanceBuyTimes2597);

            ATPackage.Instance.UnregistResponseCallBack<SMarryInstanceChangeType2599>(2599, OnMarryInstanceChangeType2599);

            ATPackage.Instance.UnregistResponseCallBack<SEnterMarryInstance2601>(2601, OnEnterMarryInstance2601);
            ATPackage.Instance.UnregistResponseCallBack<SInstanceKillInfo2602>(2602, OnSInstanceKillInfo2602);
            ATPackage.Instance.UnregistResponseCallBack<SMarryInstanceDoneMsg2603>(2603, OnSMarryInstanceDoneMsg2603);
            ATPackage.Instance.UnregistResponseCallBack<SResponseAssignRoleListResult2727>(2727, OnResponseAssignRoleListResult2727);

            // 注销设置界面按钮事件
            m_iMoudlePlay.Master.LogicSetting.EventSettingSave -= OnSettingChange;

            // The chat lists are set to null rather than cleared, so every getter below returns
            // null after Release.
            m_ltSystemChatList = null;
            m_ltNearbyChatList = null;
            m_ltWorldChatList = null;
            m_ltHornChatList = null;
            m_ltFamilyChatList = null;
            m_ltTeamChatList = null;
            m_ltBattleChatList = null;
            m_ltMateList = null;
            m_ltAtList = null;
            m_ltChatHistoryList = null;
            m_ltSoundPlayList = null;
            m_ltPrivateChatRoleList = null;
            m_ltUploadInfoList = null;
            m_ltDownloadList = null;
            m_aCurrUploadInfo = null;
            m_bIsRecording = false;
            // The record time goes back to 1, not 0.
            m_nRecordTime = 1;
            // The record and play timers are stopped before their handles are dropped, so neither
            // callback can fire after release.
            if (null != m_aRecordCallBackInfo)
            {
                TimeCallBack.Stop(m_aRecordCallBackInfo);
                m_aRecordCallBackInfo = null;
            }
            if (null != m_aPlayInfo)
            {
                TimeCallBack.Stop(m_aPlayInfo);
                m_aPlayInfo = null;
            }
            m_bIsRecording = false;
            m_bHasInitPrivateRole = false;
            // StopSound and CancelRecord run after the timer handles are already null.
            StopSound();
            CancelRecord();

            m_CurMarriageCopy = null;
            ClearReceiveGiftInfo();
            // The other player's info is disposed before its reference is dropped.
            if (m_OtherPlayerBasicInfo != null)
            {
                m_OtherPlayerBasicInfo.Dispose();
                m_OtherPlayerBasicInfo = null;
            }
            // The friend list is emptied but kept as an object, unlike the chat lists, which are
            // nulled.
            if (null != m_ltFriendList)
            {
                if (m_ltFriendList.Count > 0)
                {
                    m_ltFriendList.Clear();
                }
            }

            // 多人语音。。。
            LeaveRoom();
            // After LeaveRoom, every room-state slot (current, joining, stopping, quitting, next)
            // is cleared and the engine is marked uninitialised.
            m_CurrTMGRoomData = null;
            m_CurrJoiningTMGRoomData = null;
            m_CurrStopTMGRoomData = null;
            m_CurrQuitTMGRoomData = null;
            m_NextJoinTMGRoomData = null;
            m_bVoiceengineInit = false;
            // The voice context is only touched outside the editor; its handlers are removed
            // before Uninit so no completion event reaches this instance during shutdown.
            if (!Application.isEditor)
            {
                // 注销语音监听
                if (ITMGContext.GetInstance() != null)
                {
                    ITMGContext.GetInstance().OnEnterRoomCompleteEvent -= this.JoinRoomCompleteHandler;
                    ITMGContext.GetInstance().OnExitRoomCompleteEvent -= this.QuitRoomCompleteHandler;
                    ITMGContext.GetInstance().GetPttCtrl().OnUploadFileComplete -= OnUploadRecordHandler;
                    ITMGContext.GetInstance().GetPttCtrl().OnSpeechToTextComplete -= this.SpeechToTextHandler;
                    ITMGContext.GetInstance().GetPttCtrl().OnDownloadFileComplete -= this.OnDownloadRecordFileHandler;
                    ITMGContext.GetInstance().OnRoomDisconnectEvent -= this.OnRoomDisconnectEvet;
                }
                ITMGContext.GetInstance().Uninit();
            }


            MoudlePlay.EventBattleServer -= GoToBattleServer;
            // The Android ringer and volume events are unhooked only on device, and only when the
            // linker instance exists.
            if (!UnityEngine.Application.isEditor && AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.OnChangeRigerModeEvt -= OnChangeRigerMode;
                AndroidFunctionLinker.Instance.OnClickVolumeBtnEvt -= OnClickVolumeBtn;
            }
            ltSelectRoleId = null;

            // Base release runs last, after all of this class's own state is torn down.
            base.Release();
        }

        /// <summary>
        /// These getters hand out the live lists, not copies, so callers see every add and trim
        /// made here, and a null value after Release.
        /// </summary>
        public List<CChatMsgInfo> SystemChatList
        {
            get { return m_ltSystemChatList; }
        }

        public List<CChatMsgInfo> NearbyChatList
        {
            get { return m_ltNearbyChatList; }
        }

        public List<CChatMsgInfo> WorldChatList
        {
            get { return m_ltWorldChatList; }
        }

        public List<CChatMsgInfo> FamilyChatList
        {
            get { return m_ltFamilyChatList; }
        }

        public List<CChatMsgInfo> TeamChatList
        {
            get { return m_ltTeamChatList; }
        }

        public List<CChatMsgInfo> BattleChatList
        {
            get { return m_ltBattleChatList; }
        }

        public List<CChatMsgInfo> HistoryList
        {
            get { return m_ltChatHistoryList; }
        }

        public List<CChatMsgInfo> SoundPlayList
        {
            get { return m_ltSoundPlayList; }
        }

        public List<CChatMsgInfo> MateList
        {
            get { return m_ltMateList; }
        }

        public List<CChatMsgInfo> AtList
        {
            get { return m_ltAtList; }
        }

        public List<CPrivateChatRoleInfo> PrivateChatRoleList
        {
            get { return m_ltPrivateChatRoleList; }
        }

        public CPrivateChatRoleInfo CurrChatRoleInfo
        {
            get { return m_aCurrChatRoleInfo; }
        }

        public CChatMsgInfo CurrPlaySound
        {
            get { return m_aCurrPlaySound; }
        }

        /// <summary>
        /// 处理推送聊天信息
        /// </summary>
        private void OnReceiveChatMiniChatShowBool(BChatAddMsg288 aGameData, bool ShowKey)
        {
            // 处理聊天信息
            CChatMsgInfo aChatMsgInfo = new CChatMsgInfo(aGameData, m_iMoudlePlay);
            // Wraps the raw message in CChatMsgInfo and dispatches on its channel. For each public
            // channel the message is appended, the list is trimmed to ChannelChatMaxCount and
            // EventReceiveShowChat fires with the matching show type; a channel with no case here
            // goes straight to the shared handling after the switch.
            switch (aChatMsgInfo.m_eChannelType)
            {
                case E_ChannelType.System:
                    m_ltSystemChatList.Add(aChatMsgInfo);
                    // The message is added before trimming, so a full list drops its oldest entry.
                    // For example, with a maximum of 50 and 50 entries, the 51st add makes Count
                    // 51 and RemoveOldChat removes index 0.
                    RemoveOldChat(E_ChannelShowType.System, ref m_ltSystemChatList, ChannelChatMaxCount);
                    if (null != EventReceiveShowChat)
                    {
                        EventReceiveShowChat(E_ChannelShowType.System, aChatMsgInfo);
                    }
                    break;
                case E_ChannelType.Camp:
                    m_ltNearbyChatList.Add(aChatMsgInfo);
                    RemoveOldChat(E_ChannelShowType.Camp, ref m_ltNearbyChatList, ChannelChatMaxCount);
                    if (null != EventReceiveShowChat)
                    {
                        EventReceiveShowChat(E_ChannelShowType.Camp, aChatMsgInfo);
                    }
                    break;
                case E_ChannelType.World:
                    m_ltWorldChatList.Add(aChatMsgInfo);
                    RemoveOldChat(E_ChannelShowType.World, ref m_ltWorldChatList, ChannelChatMaxCount);
                    if (null != EventReceiveShowChat)
                    {
                        EventReceiveShowChat(E_ChannelShowType.World, aChatMsgInfo);
                    }
                    // An @-mention is recorded only for a new, unread message carrying assign ids,
                    // so history replays do not notify again; World messages are tagged World and
                    // Family messages are tagged Union.
                    if (null != aChatMsgInfo.ltAssignIds && aChatMsgInfo.ltAssignIds.Count > 0 && !aChatMsgInfo.IsHistory && !aChatMsgInfo.BRead)
                    {
                        aChatMsgInfo.eAtChatType = EAtChatType.World;
                        m_ltAtList.Add(aChatMsgInfo);
                        if (null != EventNewAtInfos)
                        {
                            EventNewAtInfos();
                        }
                    }
                    break;
                case E_ChannelType.Family:
                    m_ltFamilyChatList.Add(aChatMsgInfo);
                    RemoveOldChat(E_ChannelShowType.Family, ref m_ltFamilyChatList, ChannelChatMaxCount);
                    if (null != EventReceiveShowChat)
                    {
                        EventReceiveShowChat(E_ChannelShowType.Family, aChatMsgInfo);
                    }
                    if (null != aChatMsgInfo.ltAssignIds && aChatMsgInfo.ltAssignIds.Count > 0 && !aChatMsgInfo.IsHistory && !aChatMsgInfo.BRead)
                    {
                        aChatMsgInfo.eAtChatType = EAtChatType.Union;
                        m_ltAtList.Add(aChatMsgInfo);
                        if (null != EventNewAtInfos)
                        {
                            EventNewAtInfos();
                        }
                    }
                    break;
                case E_ChannelType.Team:
                    m_ltTeamChatList.Add(aChatMsgInfo);
                    RemoveOldChat(E_ChannelShowType.Team, ref m_ltTeamChatList, ChannelChatMaxCount);
                    if (null != EventReceiveShowChat)
                    {
                        EventReceiveShowChat(E_ChannelShowType.Team, aChatMsgInfo);
                    }
                    break;
                case E_ChannelType.Private:
                    // 我发出去的私聊
                    if (aGameData.fromRoleId == m_iMoudlePlay.World.Self.SpriteId)
                    {
                        if (MarryLogic.IsMyMate(aGameData.receiveRoleId))
                        {
                            m_ltMateList.Add(aChatMsgInfo);
                            RemoveOldChat(E_ChannelShowType.Mate, ref m_ltMateList, ChannelChatMaxCount);
                            if (null != EventReceiveShowChat)
                            {
                                EventReceiveShowChat(E_ChannelShowType.Mate, aChatMsgInfo);
                            }
                        }
                        AddPrivateChatToPrivateChatList(aChatMsgInfo, aGameData);
                    }
                    // 别人传过来的私聊
                    else if (aGameData.receiveRoleId == m_iMoudlePlay.World.Self.SpriteId)
                    {
                        if (MarryLogic.IsMyMate(aGameData.fromRoleId))
                        {
                            m_ltMateList.Add(aChatMsgInfo);
                            RemoveOldChat(E_ChannelShowType.Mate, ref m_ltMateList, ChannelChatMaxCount);
                            if (null != EventReceiveShowChat)
                            {
                                EventReceiveShowChat(E_ChannelShowType.Mate, aChatMsgInfo);
                            }
                        }
                        AddPrivateChatToPrivateChatList(aChatMsgInfo, aGameData);
                    }
                    // 其他
                    else
                    {
                        AddPrivateChatToPrivateChatList(aChatMsgInfo, aGameData);
                    }
                    break;
                case E_ChannelType.Battle:
                    m_ltBattleChatList.Add(aChatMsgInfo);
                    RemoveOldChat(E_ChannelShowType.Battle, ref m_ltBattleChatList, ChannelChatMaxCount);
                    if (null != EventReceiveShowChat)
                    {
                        EventReceiveShowChat(E_ChannelShowType.Battle, aChatMsgInfo);
                    }
                    break;
                // The Mate channel always feeds both the private list and the mate list, without
                // comparing role ids.
                case E_ChannelType.Mate:
                    AddPrivateChatToPrivateChatList(aChatMsgInfo, aGameData);
                    m_ltMateList.Add(aChatMsgInfo);
                    RemoveOldChat(E_ChannelShowType.Mate, ref m_ltMateList, ChannelChatMaxCount);
                    if (null != EventReceiveShowChat)
                    {
                        EventReceiveShowChat(E_ChannelShowType.Mate, aChatMsgInfo);
                    }
                    break;
            }
            // EventReceiveChat fires for every message whatever its channel, and passes ShowKey
            // through unchanged.
            if (null != EventReceiveChat)
            {
                EventReceiveChat(aChatMsgInfo.m_eChannelType, aChatMsgInfo, ShowKey);
            }
            AddToSoundListByFilter(aChatMsgInfo);
            // 自己的语音记录。
            if (m_iMoudlePlay.World.Self != null && aGameData.fromRoleId == m_iMoudlePlay.World.Self.SpriteId)
            {
                if (!string.IsNullOrEmpty(aChatMsgInfo.m_strSoundUrl))
                {
                    // The upload is matched by its id equal to the message's sound url, and it is
                    // removed once matched, so a later message with the same url finds nothing;
                    // the break right after RemoveAt prevents skipping an index.
                    for (int i = 0; i < m_ltUploadInfoList.Count; ++i)
                    {
                        if (null != m_ltUploadInfoList[i])
                        {
                            if (m_ltUploadInfoList[i].m_strId == aChatMsgInfo.m_strSoundUrl)
                            {
                                aChatMsgInfo.m_aDownloadInfo = m_ltUploadInfoList[i].GetDownloadInfo();
                                m_ltUploadInfoList.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }

                // Own messages whose content holds "[url=" return here, so they never enter the
                // history and EventHistoryListFresh does not fire.
                if (aChatMsgInfo.m_strContent.Contains("[url="))
                {
                    return;
                }
                if (null != m_ltChatHistoryList)
                {
                    int i = 0;
                    // Duplicate content keeps only the newest copy: the new entry is appended and
                    // the old one at index i is removed. For example, [A,B,C] with a new B becomes
                    // [A,B,C,B] and then [A,C,B]. After the break, i is still below Count, so the
                    // append below is skipped; with no match the loop ends at i == Count and the
                    // message is appended.
                    for (; i < m_ltChatHistoryList.Count; ++i)
                    {
                        if (null != m_ltChatHistoryList[i])
                        {
                            if (m_ltChatHistoryList[i].m_strContent == aChatMsgInfo.m_strContent)
                            {
                                // 相同消息只保留最新一条
                                m_ltChatHistoryList.Add(aChatMsgInfo);
                                m_ltChatHistoryList.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    if (i >= m_ltChatHistoryList.Count)
                    {
                        m_ltChatHistoryList.Add(aChatMsgInfo);
                    }
                }

                // History trimming uses the None show type and HistoryMaxCount rather than the
                // channel limit, and RemoveOldChat tolerates a null history list.
                RemoveOldChat(E_ChannelShowType.None, ref m_ltChatHistoryList, HistoryMaxCount);
                if (null != EventHistoryListFresh)
                {
                    EventHistoryListFresh();
                }
            }
        }
        /// <summary>
        /// 收到消息
        /// ctype  0本场景 1本阵营 2世界 3系统 4队伍 5私聊 6战斗
        /// </summary>
        private void OnReceiveChatMsg(BChatAddMsg288 aGameData)
        {
            // Network entry point for chat messages; ShowKey is always false on this path.
            OnReceiveChatMiniChatShowBool(aGameData, false);
        }

        private void OnReceiveLoginHelloChatMsg(SLoginSayHellowMsg1445 aGameData)
        {
            //从服务端收到问候语，自己都发的话，都显示聊天
            BChatAddMsg288 tmpChat1 = new BChatAddMsg288();
            // Copies the greeting into a chat message so it goes through the normal chat pipeline;
            // fields not copied keep their defaults.
            tmpChat1.ctype = aGameData.ctype;
            tmpChat1.content = CTools.GetTextByStrID(aGameData.txtId);//问候语，因为服务器是存的STRID，客户端要转换一次
            tmpChat1.sendTime = aGameData.sendTime;
            tmpChat1.fromName = aGameData.fromName;
            tmpChat1.fromRoleId = aGameData.fromRoleId;
            tmpChat1.fromSex = aGameData.fromSex;
            tmpChat1.fromHeadIcon = aGameData.fromHeadIcon;
            tmpChat1.fromCareer = aGameData.fromCareer;
            tmpChat1.fromCampId = aGameData.fromCampId;
            tmpChat1.url = aGameData.url;
            tmpChat1.receiveRoleId = aGameData.receiveRoleId;
            tmpChat1.teamInfo = aGameData.teamInfo;
            tmpChat1.second = aGameData.second;
            tmpChat1.battlePower = aGameData.battlePower;
            tmpChat1.level = aGameData.level;
            tmpChat1.peakLevel = aGameData.peakLevel;
            tmpChat1.unionName = aGameData.unionName;
            tmpChat1.powerRankLevel = aGameData.powerRankLevel;
            OnReceiveChatMsg(tmpChat1);
        }

        /// <summary>
        /// 收到系统消息
        /// </summary>
        /// <param name="aGameData"></param>
        private void OnReceiveSystemChat(SChatSystemMsg388 aGameData)
        {
            // Only content and channel are set, so the sender fields keep their default values
            // when the message is routed.
            BChatAddMsg288 tmpChat = new BChatAddMsg288();
            tmpChat.content = aGameData.text;
            tmpChat.ctype = 3; // 系统
            OnReceiveChatMsg(tmpChat);
        }
        /// <summary>
        /// 删除旧的条信息
        /// </summary>
        /// <param name="nCount">频道记录最大数量</param>
        private void RemoveOldChat(E_ChannelShowType eType, ref List<CChatMsgInfo> ltChatList, int nCount)
        {
            if (null != ltChatList)
            {
                // Removes from the front (the oldest entries) until Count is at most nCount; the
                // Count > 0 test also ends the loop if nCount is negative. Each removed message is
                // also taken out of the sound list and the @ list, and EventDeleteOldChat fires
                // once per removal.
                while (ltChatList.Count > nCount && ltChatList.Count > 0)
                {
                    CChatMsgInfo aChatInfo = ltChatList[0];
                    ltChatList.RemoveAt(0);
                    RemoveAtSoundList(aChatInfo);
                    RemoveItemInAtList(aChatInfo);
                    if (null != EventDeleteOldChat)
                    {
                        EventDeleteOldChat(eType, aChatInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 清除所有某频道消息
        /// </summary>
        public void RemovAllChatType(E_ChannelShowType eType)
        {
            // Only Camp and Family are emptied; World breaks without clearing, and any other type
            // does nothing.
            switch (eType)
            {
                case E_ChannelShowType.World:
                    break;
                case E_ChannelShowType.Camp:
                    RemoveAllChat(eType, ref m_ltNearbyChatList);
                    break;
                case E_ChannelShowType.Family:
                    RemoveAllChat(eType, ref m_ltFamilyChatList);
                    break;
            }
        }

        /// <summary>
        /// 去掉所有频道记录
        /// </summary>
        private void RemoveAllChat(E_ChannelShowType eType, ref List<CChatMsgInfo> ltChatList)
        {
            if (null != ltChatList)
            {
                // Empties the whole list from the front, raising EventDeleteOldChat per message;
                // unlike RemoveOldChat it does not call RemoveItemInAtList, so @ list entries from
                // these messages stay.
                while (ltChatList.Count > 0)
                {
                    CChatMsgInfo aChatInfo = ltChatList[0];
                    ltChatList.RemoveAt(0);
                    RemoveAtSoundList(aChatInfo);
                    if (null != EventDeleteOldChat)
                    {
                        EventDeleteOldChat(eType, aChatInfo);
                    }
                }
            }
        }

        #region  ☆☆☆☆m_ltRecentlyPrivateLtFriendInfo   某个玩家好友度☆☆☆☆

        /// <summary>
        /// 获取 好友度
        /// </summary>
        /// <param name="m_nRoleId"></param>
        /// <returns></returns>
        public int Getfavor(int m_nRoleId)
        {
            // Scans the friend list through the CGameMaster singleton's social logic, not this
            // instance's fields; the first matching role wins, and -1 means the role is not a
            // friend.
            int nFavor = -1;
            for (int i = 0; i < CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Count; i++)
            {
                if (m_nRoleId == CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList[i].RoleId)
                {
                    nFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList[i].nFavor;
                    break;
                }
            }
            return nFavor;
        }

        public List<FriendInfo> RecentFriendInfo
        {
            get
            {
                // Sorts the stored list in place with LastTimeSort on every read, so reading can
                // reorder entries and move the front placement made by OrderByRecentFriendInfo.
                m_RecentFriendInfo.Sort(LastTimeSort);
                return m_RecentFriendInfo;
            }
        }

        /// <summary>
        /// 更新当前选择的人好友度
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="Favor"></param>
        /// <param name="jumpToRoleId">发送消息的玩家 ，用于刷新私聊UI</param>
        public void AddFriendRecentFriendInfo(int roleID, int Favor, int jumpToRoleId)
        {
            // Updates only the first entry with that role id. The event still fires when the list
            // is null or no entry matches, and it carries jumpToRoleId, not roleID.
            if (null != m_RecentFriendInfo)
            {
                for (int i = 0; i < m_RecentFriendInfo.Count; ++i)
                {
                    if (m_RecentFriendInfo[i].RoleId == roleID)
                    {
                        m_RecentFriendInfo[i].nFavor = Favor;
                        break;
                    }
                }
            }
            if (null != EventRemovFriendPrivateChat)
            {
                EventRemovFriendPrivateChat(jumpToRoleId);
            }
        }

        /// <summary>
        /// 更新当前选择的人好友度   多个玩家
        /// </summary>
        /// <param name="roleIDs"></param>
        /// <param name="Favor"></param>
        public void AddFriendRecentFriendInfo(List<int> roleIDs, int Favor)
        {
            // Every id updates its first matching entry. The event fires once, carrying only the
            // first id, and only when the id list is non-empty; nothing fires when either list is
            // null.
            if (null != m_RecentFriendInfo && roleIDs != null)
            {
                for (int j = 0; j < roleIDs.Count; j++)
                {
                    for (int i = 0; i < m_RecentFriendInfo.Count; ++i)
                    {
                        if (m_RecentFriendInfo[i].RoleId == roleIDs[j])
                        {
                            m_RecentFriendInfo[i].nFavor = Favor;
                            break;
                        }
                    }
                }
                if (roleIDs.Count > 0)
                {
                    if (null != EventRemovFriendPrivateChat)
                    {
                        EventRemovFriendPrivateChat(roleIDs[0]);
                    }
                }
            }
        }

        /// <summary>
        /// 添加好友
        /// </summary>
        /// <param name="aFriendInfo"></param>
        public void AddRecentFriendInfo(FriendInfo aFriendInfo)
        {
            // Adds no duplicate check, so adding a role already present leaves two entries, and
            // both are moved to the front by the ordering call.
            m_RecentFriendInfo.Add(aFriendInfo);
            OrderByRecentFriendInfo(aFriendInfo.RoleId);
        }

        /// <summary>
        /// 将指定好友排到最前
        /// </summary>
        /// <param name="RoleID"></param>
        public void OrderByRecentFriendInfo(int RoleID)
        {
            // OrderByDescending on a bool puts true (the matching role) before false, and the sort
            // is stable, so the others keep their order. The result is a new list, so a list
            // obtained earlier from RecentFriendInfo no longer reflects later changes.
            m_RecentFriendInfo = m_RecentFriendInfo.OrderByDescending
                (
                    p => p.RoleId == RoleID
                ).ToList();
        }

        #endregion
        #region 喇叭聊天

        /// <summary>
        /// 喇叭冷却时间（毫秒）
        /// </summary>
        public int HornCoolTime
        {
            get
            {
                // Splits the config string on ':', takes the second part, trims trailing commas,
                // parses whole seconds and scales to milliseconds. For example, "x:30," gives
                // "30," then "30", then 30000. It throws when there is no ':' or the part is not a
                // number.
                return int.Parse(GameConfigData.Get().sHornGameConfig.Split(':')[1].TrimEnd(',')) * 1000;
            }
        }

        /// <summary>
        /// 喇叭剩余冷却时间（毫秒）
        /// </summary>
        public long HornRemainTick
        {
            get
            {
                // Elapsed time is cut to whole seconds by the long cast before multiplying by
                // 1000, so the result moves in 1000 ms steps. For example, a 30000 ms cooldown
                // with 2.7 s elapsed gives 30000 - 2000 = 28000; any value at or below zero
                // returns 0.
                long nRemainTick = HornCoolTime - (long)(DateTime.UtcNow - m_aHornLastSendTime).TotalSeconds * 1000;
                if (nRemainTick <= 0)
                {
                    return 0;
                }
                return nRemainTick;
            }
        }

        public List<CChatMsgInfo> HornChatList
        {
            get { return m_ltHornChatList; }
        }

        /// <summary>
        /// 获取第一条喇叭消息
        /// </summary>
        public CChatMsgInfo GetHornChatInfo()
        {
            // Peeks at the front of the horn queue without removing it; the result is null when
            // the list is null or empty.
            if (null != m_ltHornChatList && m_ltHornChatList.Count > 0)
            {
                return m_ltHornChatList[0];
            }
            return null;
        }

        /// <summary>
        /// 是否还有下一条喇叭消息
        /// </summary>
        public bool CheckHaveHornChatInfoNext()
        {
            // True only when a second, non-null entry exists behind the current front.
            return null != m_ltHornChatList && m_ltHornChatList.Count > 1 && null != m_ltHornChatList[1];
        }

        /// <summary>
        /// 移除第一条喇叭消息
        /// </summary>
        public void RemoveFirstHornChatInfo()
        {
            // Dequeues the front message, and does nothing when the list is null or empty.
            if (null != m_ltHornChatList && m_ltHornChatList.Count > 0)
            {
                m_ltHornChatList.RemoveAt(0);
            }
        }

        private void OnSVoiceMsg(SVoiceId1332 msg)
        {
            BLog.E(this, "Voice:收到下行回调");
            // Only a successful type 1 reply is acted on; any other type of success reply is
            // logged and then ignored.
            if (msg.succ)
            {
                if (msg.type == 1)
                { // 进入房间Id的下发
                    // The id is cached on the login info before any comparison, whichever branch
                    // follows.
                    CGameMaster.Instance.Account.aLoginInfo.voiceId = msg.id;
                    BLog.E(this, "Voice:服务器存好了,客户端本地也缓存" + msg.id);

                    // A pending stop for the same id wins: the stop is cleared, a pending join
                    // with that id is dropped too, and no room is entered.
                    if (m_CurrStopTMGRoomData != null && m_CurrStopTMGRoomData.EqualsRoomRelationId(msg.id))
                    {
                        m_CurrStopTMGRoomData = null;
                        BLog.E(this, "Voice:打断");

                        if (m_CurrJoiningTMGRoomData != null && m_CurrJoiningTMGRoomData.EqualsRoomRelationId(msg.id))
                        {
                            m_CurrJoiningTMGRoomData = null;
                        }
                    }
                    else if (m_CurrJoiningTMGRoomData != null && m_CurrJoiningTMGRoomData.EqualsRoomRelationId(msg.id))
                    {
                        // A failed parse leaves 0, and the room name is rebuilt from that number,
                        // so a non-numeric id enters room "0". The auth buffer is built from the
                        // own role id and that room number.
                        int roomIdInt = 0;
                        int.TryParse(msg.id, out roomIdInt);
                        byte[] authBuffer = GetAuthBuffer("YOUR_TMG_APP_ID", "YOUR_TMG_APP_KEY", CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString(), roomIdInt);
                        Debug.LogFormat("authBuffer size = {0}", authBuffer.Length);
                        //加入房间
                        ITMGContext.GetInstance().EnterRoom(roomIdInt.ToString(), ITMGRoomType.ITMG_ROOM_TYPE_FLUENCY, authBuffer);
                        BLog.E(this, "Voice:进入房间 roomId == " + roomIdInt);
                    }
                    else
                    {
                        // The reply's id matched neither the pending stop nor the pending join, so
                        // only a log is written, showing the local relation id or null.
                        BLog.E(this, "Voice:服务器回来存储完毕，但和本地正在join的romename不同msg.id=" + msg.id + "  local roomId == " + (m_CurrJoiningTMGRoomData != null ? (object)m_CurrJoiningTMGRoomData.relationId : null));
                    }
                }
            }
            else
            {
                // 失败了就打log
                BLog.E(this, "Voice:服务器存储频道ID失败!!!");
            }
        }


        #endregion

    }
}
