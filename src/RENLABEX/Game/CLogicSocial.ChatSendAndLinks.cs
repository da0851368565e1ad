/*
 * Handles the chat side of the social logic: it sends channel and horn messages to the server,
 * files incoming private, horn and red-packet messages into per-channel lists, and builds and
 * parses the bracketed link markup embedded in chat text. Incoming private messages pass through
 * AddPrivateChatToPrivateChatList, which finds or creates the conversation for the other party,
 * sorts and trims the conversation list, raises UI events and stamps last-contact times on friend
 * records. GetChatRoleList asks for the conversation list, OnReceivePrivateRole fills it once, and
 * OnReceiveChatInfo then loads each conversation's history once. The Get...Info and Get...Code
 * builders emit "[url=type:field:field]" strings whose colon-separated fields OpenUrl later splits
 * and dispatches on, so both sides must agree on field order. State is shared through
 * partial-class fields such as m_ltPrivateChatRoleList, the channel lists and the cooldown
 * timestamps.
 */
#pragma warning disable 0168
using System;
using System.Collections.Generic;
using LiteNet;
using RENLABEX.Data;
using RENLABEX.SDK;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Engine;
using UnityEngine;
using message;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Game
{
    public partial class CLogicSocial : CLogicBase
    {
        /// <summary>
        /// Created lazily on first access and bound to m_iMoudlePlay; every later read returns that
        /// same instance.
        /// </summary>
        public UiChatMainLogic ChatMain
        {
            get
            {
                if (m_iChatMainLogic == null)
                {
                    m_iChatMainLogic = new UiChatMainLogic(m_iMoudlePlay);
                }
                return m_iChatMainLogic;
            }
        }

        public E_SubLangChannelType CurSubLangChannel { get { return m_eCurSubLangType; } }
        /// <summary>
        /// Only tests m_aCurrUploadInfo for null, so it stays true until that field is cleared.
        /// </summary>
        public bool IsVoiceUploading { get { return m_aCurrUploadInfo != null; } }

        /// <summary>
        /// Removes the first recent-friend entry whose RoleId matches, flags the conversation list
        /// for refresh and raises the friend-list event with false. The break after the first match
        /// means the loop never runs on after a removal, so it never skips an element, but a second
        /// entry with the same id is left in place.
        /// </summary>
        public void RemovRecentFriendInfo(int roleID)
        {
            for (int i = 0; i < m_RecentFriendInfo.Count; i++)
            {
                if (m_RecentFriendInfo[i].RoleId == roleID)
                {
                    m_RecentFriendInfo.Remove(m_RecentFriendInfo[i]);
                    OrderByRecentFriendInfo(roleID);
                    isRefreshPrivateChatRoleList = true;
                    if (EventFreshMainFriendPrivateChat != null)
                        EventFreshMainFriendPrivateChat(roleID, false);
                    break;
                }
            }
        }

        private void AddPrivateChatToPrivateChatList(CChatMsgInfo aChatInfo, BChatAddMsg288 aGameData)
        {
            CPrivateChatRoleInfo tRole = null;
            bool tFirst = false;
            for (int i = 0; i < m_ltPrivateChatRoleList.Count; i++)
            {
                if (m_ltPrivateChatRoleList[i] != null)
                {
                    // Picks the other party of the message. If the local player sent it, the
                    // receiver is the peer. Otherwise the sender is. Example: self 100 sends to
                    // 200, so it looks for 200; 200 sends to self, and it looks for 200 again.
                    // Both directions land in one conversation.
                    if (aGameData.fromRoleId == m_iMoudlePlay.World.Self.SpriteId
                        ? m_ltPrivateChatRoleList[i].m_nRoleId == aGameData.receiveRoleId
                        : m_ltPrivateChatRoleList[i].m_nRoleId == aGameData.fromRoleId)
                    {
                        tRole = m_ltPrivateChatRoleList[i];
                        // AddMessage hands back the messages it dropped, and these go to
                        // EventDeleteOldPrivateChat so listeners can remove them from view.
                        List<CChatMsgInfo> tDelList = tRole.AddMessage(aChatInfo);
                        isRefreshPrivateChatRoleList = true;
                        if (EventDeleteOldPrivateChat != null)
                        {
                            EventDeleteOldPrivateChat(tRole, tDelList);
                        }
                        // tFirst is set on this path and on the create path below, so by the end
                        // it is true whenever the method gets that far.
                        tFirst = true;
                        break;
                    }
                }
            }

            if (tRole == null)
            {
                // No conversation exists for this party yet, so one is built from the raw server
                // message, given this message and appended.
                tRole = new CPrivateChatRoleInfo(aGameData, m_iMoudlePlay);
                tRole.AddMessage(aChatInfo);
                m_ltPrivateChatRoleList.Add(tRole);
                isRefreshPrivateChatRoleList = true;
                tFirst = true;
            }

            // The list is sorted before it is trimmed, so the entries kept are the first
            // RecentChatLimit in ChatRoleSortComparer order, not the oldest or newest added.
            // Example: limit 50 and 51 entries gives RemoveRange(50, 1).
            m_ltPrivateChatRoleList.Sort(ChatRoleSortComparer.Instance);
            if (m_ltPrivateChatRoleList.Count > RecentChatLimit)
            {
                m_ltPrivateChatRoleList.RemoveRange(RecentChatLimit, m_ltPrivateChatRoleList.Count - RecentChatLimit);
            }

            if (EventReceivePrivate != null)
            {
                EventReceivePrivate(tRole, aChatInfo);
            }

            if (EventFreshPrivateChatRole != null)
            {
                EventFreshPrivateChatRole();
            }

            if (tFirst && EventFreshMainFriendPrivateChat != null)
            {
                EventFreshMainFriendPrivateChat(tRole.m_nRoleId, true);
            }

            // Records the contact time on every friend and recent-friend record for the peer: the
            // receiver when the local player sent the message, otherwise the sender.
            if (aGameData.fromRoleId == m_iMoudlePlay.World.Self.SpriteId)
            {
                // There is no break here, so every friend entry with a matching id is updated, not
                // only the first.
                foreach (var friend in m_ltFriendList)
                {
                    if (aGameData.receiveRoleId == friend.RoleId)
                    {
                        // The scaling by 1000 runs on lastTime after the assignment, so it is done
                        // in lastTime's own type rather than in sendTime's. Example: sendTime 1234
                        // becomes 1234000.
                        friend.lastTime = aGameData.sendTime;
                        friend.lastTime *= 1000;
                        // For this particular id the computed time is overwritten with
                        // long.MaxValue, whatever sendTime held.
                        if (aGameData.receiveRoleId == 110)
                            friend.lastTime = long.MaxValue;
                    }
                }
                for (int i = 0; i < m_RecentFriendInfo.Count; i++)
                {
                    if (aGameData.receiveRoleId == m_RecentFriendInfo[i].RoleId)
                    {
                        m_RecentFriendInfo[i].lastTime = aGameData.sendTime;
                        m_RecentFriendInfo[i].lastTime *= 1000;
                        if (aGameData.receiveRoleId == 110)
                            m_RecentFriendInfo[i].lastTime = long.MaxValue;
                    }
                }
            }
            else
            {
                // This is the incoming branch: the same stamping as above, matched on the sender's
                // id instead of the receiver's.
                for (int i = 0; i < m_ltFriendList.Count; i++)
                {
                    if (aGameData.fromRoleId == m_ltFriendList[i].RoleId)
                    {
                        m_ltFriendList[i].lastTime = aGameData.sendTime;
                        m_ltFriendList[i].lastTime *= 1000;
                        if (aGameData.fromRoleId == 110)
                            m_ltFriendList[i].lastTime = long.MaxValue;
                    }
                }
                for (int i = 0; i < m_RecentFriendInfo.Count; i++)
                {
                    if (aGameData.fromRoleId == m_RecentFriendInfo[i].RoleId)
                    {
                        m_RecentFriendInfo[i].lastTime = aGameData.sendTime;
                        m_RecentFriendInfo[i].lastTime *= 1000;
                        if (aGameData.fromRoleId == 110)
                            m_RecentFriendInfo[i].lastTime = long.MaxValue;
                    }
                }

            }

        }

        /// <summary>
        /// The event listeners and the compare panel each get their own CEquipItemInfo, both built
        /// from the same aGameData.info.
        /// </summary>
        private void OnReceiveItemDetail(SGetEquipDetailInfo317 aGameData)
        {
            if (EventShowItemDetail != null)
            {
                EventShowItemDetail(new CEquipItemInfo(aGameData.info));
            }

            // consumer is true only when the detail belongs to the local player's own role.
            bool consumer = aGameData.roleId == MoudlePlay.RoleInfo.RoleId;
            CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(new CEquipItemInfo(aGameData.info), true, true, false, false, consumer);

        }

        /// <summary>
        /// Fills the conversation list from the server's reply only once. The guard flag is set
        /// only when info is non-null, so a reply with null info leaves the list open to a later
        /// reply.
        /// </summary>
        private void OnReceivePrivateRole(SPrivateChatPersonMsg342 aGameData)
        {
            if (m_bHasInitPrivateRole)
            {
                return;
            }

            if (aGameData.info != null)
            {
                m_bHasInitPrivateRole = true;
                // Conversations already in the list, for example ones created by live messages
                // before this reply, are kept. The loop below only adds parties that are not yet
                // present.
                if (m_ltPrivateChatRoleList == null)
                {
					m_ltPrivateChatRoleList = new List<CPrivateChatRoleInfo>();
                }

                for (int i = 0; i < aGameData.info.Count; i++)
                {
                    CPrivateChatRoleInfo tRole = null;
                    for (int j = 0; j < m_ltPrivateChatRoleList.Count; j++)
                    {
                        if (m_ltPrivateChatRoleList[j].m_nRoleId == aGameData.info[i].roleId)
                        {
                            tRole = m_ltPrivateChatRoleList[j];
                            break;
                        }
                    }

                    // Each new party gets a recent-friend record and a friend-list event with
                    // true. Nothing is sorted or trimmed here, unlike the live-message path.
                    if (tRole == null)
                    {
                        tRole = new CPrivateChatRoleInfo(aGameData.info[i]);
                        tRole.AddOneRecentFriendInfo();
                        m_ltPrivateChatRoleList.Add(tRole);
                        if (EventFreshMainFriendPrivateChat != null)
                            EventFreshMainFriendPrivateChat(aGameData.info[i].roleId, true);
                    }
                }
            }

        }

        /// <summary>
        /// Loads the history for one conversation, only once per conversation because of m_bIsInit.
        /// A reply for a party that is not in the list is dropped.
        /// </summary>
        private void OnReceiveChatInfo(SPrivateChatInfoMsg344 aGameData)
        {
            if (aGameData.chatInfo != null)
            {
                CPrivateChatRoleInfo tRoleInfo = null;
                if (m_ltPrivateChatRoleList != null)
                {
                    // With no break, the last matching entry wins if the same id appears more than
                    // once.
                    for (int i = 0; i < m_ltPrivateChatRoleList.Count; i++)
                    {
                        if (m_ltPrivateChatRoleList[i].m_nRoleId == aGameData.otherRoleId)
                        {
                            tRoleInfo = m_ltPrivateChatRoleList[i];
                        }
                    }
                }

                if (tRoleInfo != null && !tRoleInfo.m_bIsInit)
                {
                    tRoleInfo.m_bIsInit = true;
                    bool tFirst = false;
                    // Walks the reply from last to first, so messages are added in the reverse of
                    // the order received. Example: three entries are added as indices 2, 1, 0. An
                    // empty reply still marks the conversation loaded and raises the history
                    // event, but not the friend-list event.
                    for (int i = aGameData.chatInfo.Count - 1; i >= 0; i--)
                    {
                        tRoleInfo.AddMessage(new CChatMsgInfo(aGameData.chatInfo[i], tRoleInfo, m_iMoudlePlay), false);
                        tFirst = true;
                    }
                    if (EventReceivePrivateHistory != null)
                    {
                        EventReceivePrivateHistory(tRoleInfo);
                    }
                    if (tFirst && EventFreshMainFriendPrivateChat != null)
                    {
                        EventFreshMainFriendPrivateChat(tRoleInfo.m_nRoleId, true);
                    }

                }
            }

        }

        /// <summary>
        /// Wraps a horn broadcast from the server in a chat message and hands it to the same
        /// handler used for other horn messages.
        /// </summary>
        private void OnReceiveHornChatMsg(BUseTrumpetToWorldMsg703 aGameData)
        {
            CChatMsgInfo tInfo = new CChatMsgInfo(aGameData, m_iMoudlePlay);
            OnHornChatMsgFunc(tInfo);
        }

        private void OnHornChatMsgFunc(CChatMsgInfo _info)
        {
            if (_info == null) return;
            // Red-packet horn messages are dropped entirely while on the battle server, before
            // they are added to any list.
            if (_info.m_nMsgType == E_ChatNoticeType.RedPacket
                && m_iMoudlePlay.bInBattleServer)
            {
                return;
            }
            _info.m_eChannelType = E_ChannelType.Horn;
            if (m_ltHornChatList == null)
            {
                m_ltHornChatList = new List<CChatMsgInfo>();
            }
            // The horn list grows here without any trimming, unlike the world list below.
            m_ltHornChatList.Add(_info);

            // Opening the notice UI covers the first message. When it is already showing,
            // EvtShowHornChat tells it to pick up the new entry instead.
            if (!m_iMoudlePlay.UIHornChatNoticeLogic.IsShowing)
                m_iMoudlePlay.UIHornChatNoticeLogic.Open();
            else
            {
                if (EvtShowHornChat != null)
                    EvtShowHornChat();
            }

            // Only Normal-type horn messages are also copied into the world channel, trimmed to
            // ChannelChatMaxCount, and passed on to voice and history syncing. Other types stay in
            // the horn list alone.
            if (_info.m_nMsgType == E_ChatNoticeType.Normal)
            {
                m_ltWorldChatList.Add(_info);
                RemoveOldChat(E_ChannelShowType.World, ref m_ltWorldChatList, ChannelChatMaxCount);
                if (EventReceiveShowChat != null)
                {
                    EventReceiveShowChat(E_ChannelShowType.World, _info);
                }

                OnSyncHornChatInfo(_info);
            }
        }

        /// <summary>
        /// Routes a red-packet notice to the list for its type. Guild goes to the family list,
        /// World to the world list, and Dragon to the nearby list shown under the Camp tab. For
        /// None or any unlisted type nothing is stored, but the mini chat is still refreshed with
        /// the message.
        /// </summary>
        public void OnRedBagChatInfo(CRedBag aCRedBag)
        {
            CChatMsgInfo tInfo = new CChatMsgInfo(aCRedBag, m_iMoudlePlay);
            switch (aCRedBag.RedBagOutInfo.Type)
            {
                case RedBagType.Guild:
                    m_ltFamilyChatList.Add(tInfo);
                    RemoveOldChat(E_ChannelShowType.Family, ref m_ltFamilyChatList, ChannelChatMaxCount);
                    if (EventReceiveShowChat != null)
                    {
                        EventReceiveShowChat(E_ChannelShowType.Family, tInfo);
                    }
                    break;
                case RedBagType.World:
                    m_ltWorldChatList.Add(tInfo);
                    RemoveOldChat(E_ChannelShowType.World, ref m_ltWorldChatList, ChannelChatMaxCount);
                    if (EventReceiveShowChat != null)
                    {
                        EventReceiveShowChat(E_ChannelShowType.World, tInfo);
                    }
                    break;
                case RedBagType.Dragon:
                    m_ltNearbyChatList.Add(tInfo);
                    RemoveOldChat(E_ChannelShowType.Camp, ref m_ltNearbyChatList, ChannelChatMaxCount);
                    if (EventReceiveShowChat != null)
                    {
                        EventReceiveShowChat(E_ChannelShowType.Camp, tInfo);
                    }
                    break;
                case RedBagType.None:
                    break;
            }
            if (m_iMoudlePlay.UIMiniChat.EventMiniChatFresh != null)
                m_iMoudlePlay.UIMiniChat.EventMiniChatFresh(tInfo);
        }

        /// <summary>
        /// Every message is offered to the sound list. The local player's own messages also get
        /// their upload link and history update.
        /// </summary>
        private void OnSyncHornChatInfo(CChatMsgInfo aChatInfo)
        {
            AddToSoundListByFilter(aChatInfo);
            if (m_iMoudlePlay.World.Self != null && aChatInfo.m_nRoleId == m_iMoudlePlay.World.Self.SpriteId)
            {
                // When the sound id matches a pending upload record, that record's download info
                // is copied onto the message and the record is removed. Only the first match is
                // used.
                if (!string.IsNullOrEmpty(aChatInfo.m_strSoundUrl))
                {
                    for (int i = 0; i < m_ltUploadInfoList.Count; i++)
                    {
                        if (m_ltUploadInfoList[i] != null)
                        {
                            if (m_ltUploadInfoList[i].m_strId == aChatInfo.m_strSoundUrl)
                            {
                                aChatInfo.m_aDownloadInfo =
                                    m_ltUploadInfoList[i].GetDownloadInfo();
                                m_ltUploadInfoList.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }

                if (m_ltChatHistoryList != null)
                {
                    // Keeps history free of repeated text by moving a repeat to the end. Example:
                    // history [a, b, c] and new b gives Add, so [a, b, c, b], then RemoveAt(1), so
                    // [a, c, b].
                    int i = 0;
                    for (; i < m_ltChatHistoryList.Count; i++)
                    {
                        if (m_ltChatHistoryList[i] != null)
                        {
                            if (m_ltChatHistoryList[i].m_strContent == aChatInfo.m_strContent)
                            {
                                // Add runs before RemoveAt, so Count ends back where it started
                                // and i stays below it. The check below then skips the second Add.
                                // When nothing matched, the loop ends with i equal to Count and
                                // the message is appended there.
                                m_ltChatHistoryList.Add(aChatInfo);
                                m_ltChatHistoryList.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    if (i >= m_ltChatHistoryList.Count)
                        m_ltChatHistoryList.Add(aChatInfo);
                }

                // The history is trimmed to HistoryMaxCount after each own message.
                RemoveOldChat(E_ChannelShowType.None, ref m_ltChatHistoryList, HistoryMaxCount);
                if (EventHistoryListFresh != null)
                {
                    EventHistoryListFresh();
                }
            }
        }

        /// <summary>
        /// 发送聊天消息
        /// </summary>
        /// <param name="eType"> 聊天频道类型</param>
        /// <param name="strContent">聊天内容</param>
        /// <param name="nToRoleId">单独发送的对象id,0即为无效</param>
        /// <param name="strSoundUrl">音频主键Id,""即为无效</param>
        /// <param name="nTime">音频时长，单位：秒，0即为无效</param>
        public string SendMessage(E_ChannelType eType, string strContent, int nToRoleId = 0, string strSoundUrl = "", int nTime = 0)
        {
            // Returns null when the message was handed to the network, or a short code when it was
            // refused: "empty", "BlackList" or "CD". Each call is also logged, with its content,
            // through the error-level logger.
            LiteCommon.BLog.E(this, "Voice:SendMessage  eType == "+ eType + "strContent == " + strContent);
            // Horn messages skip the blacklist check and the world cooldown here. They return
            // whatever SendHornMessage returns, and nToRoleId is ignored for them.
            if (E_ChannelType.Horn == eType)
            {
                return SendHornMessage(strContent, strSoundUrl, nTime);
            }

            if (string.IsNullOrEmpty(strContent) && string.IsNullOrEmpty(strSoundUrl))
            {
                return "empty";
            }

            // The blacklist is consulted only when a positive target id is given, so channel
            // messages are never blocked by it.
            if (nToRoleId > 0 && isMyBalckList(nToRoleId))
            {
                m_iMoudlePlay.ShowNotice(90090831, 0);
                return "BlackList";
            }

            CChatAddMsg287 msg = new CChatAddMsg287();
            msg.ctype = (int)eType;
            msg.content = strContent;
            msg.second = nTime;
            msg.lang = (int)CGameMaster.Instance.CurLanguage;
            // The sub-language channel is attached only for the World channel.
            if (eType == E_ChannelType.World)
            {
                msg.subType = (int)m_eCurSubLangType;
            }

            if (nToRoleId > 0)
            {
                msg.toRoleId = nToRoleId;
            }
            // For the Mate channel the spouse's id replaces any nToRoleId passed in, but only when
            // a mate exists.
            if (eType == E_ChannelType.Mate && MarryLogic.IsHaveMate () && MarryLogic.MyMate != null)
            {
                msg.toRoleId = MarryLogic.MyMate.nRoleId;
            }
            // A null sound id is sent as an empty string, so the url field is always set.
            if (!string.IsNullOrEmpty(strSoundUrl))
            {
                msg.url = strSoundUrl ;
            }
            else
            {
                msg.url = "";
            }
            bool bCanSend;
            // The current role selection is copied into assignRoles. It is cleared only after a
            // successful send, so a message refused by the cooldown keeps the selection for the
            // next try.
            if (ltSelectRoleId != null && ltSelectRoleId.Count > 0)
            {
                for (int i = 0; i < ltSelectRoleId.Count; i++)
                {
                    msg.assignRoles.Add(ltSelectRoleId[i]);
                }
            }
            bCanSend = true;
            if (eType ==E_ChannelType.World)
            {
                // Elapsed time is compared in milliseconds with CoolTime. Example: with CoolTime
                // 5000, a send 3.2 s after the last one gives 3200 < 5000 and returns "CD". The
                // timestamp is left unchanged, so the cooldown counts from the last successful
                // send.
                if ((DateTime.UtcNow - m_aDateLastInputTime).TotalSeconds * 1000 >= CoolTime)
                {
                    m_aDateLastInputTime = DateTime.UtcNow;
                }
                else
                {
                    bCanSend = false;
                    m_iMoudlePlay.ShowNotice(90090832, 0);
                    return "CD";
                }
            }

            // The refused path returns early, so bCanSend is true whenever this is reached.
            if (bCanSend)
            {
                BLog.E(this, "Voice:发送聊天消息 msg.content：" + msg.content);
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                AddToGmHistoryIfMatch(strContent);
                ClearLtSelectRoleId();
                AppsFlyerChat(eType);
            }
            return null;
        }

        /// <summary>
        /// The choice is saved to local settings only when it changes, and Save is called right
        /// after so it is kept.
        /// </summary>
        public void ChangeSubLangChannelType(E_SubLangChannelType subType)
        {
            if (m_eCurSubLangType != subType)
            {
                m_eCurSubLangType = subType;
                LocalSettingHelper.SetInt("Cur_Language_Chat_Sub_Channel", (int)m_eCurSubLangType);
                LocalSettingHelper.Save();
            }
        }

        /// <summary>
        /// Maps the channel to a code "1" to "6" for a tracking event. Any other channel, such as
        /// Mate, leaves the value unset. The event is sent only outside the editor.
        /// </summary>
        private void AppsFlyerChat(E_ChannelType eType)
        {
            CSDKAppsFlyerInfo tInfo = new CSDKAppsFlyerInfo()
            {
                strEventName = "custom_social",
                strEventValuesKey = "send_msg",
            };
            switch (eType)
            {
                case E_ChannelType.World:
                    tInfo.strEventValuesValue = "1";
                    break;
                case E_ChannelType.Family:
                    tInfo.strEventValuesValue = "2";
                    break;
                case E_ChannelType.Private:
                    tInfo.strEventValuesValue = "3";
                    break;
                case E_ChannelType.Camp:
                    tInfo.strEventValuesValue = "4";
                    break;
                case E_ChannelType.Team:
                    tInfo.strEventValuesValue = "5";
                    break;
                case E_ChannelType.Battle:
                    tInfo.strEventValuesValue = "6";
                    break;
            }
            if (!Application.isEditor)
                AndroidFunctionLinker.Instance.AppsFlyerEvent(tInfo);
        }

        /// <summary>
        /// Horn sends use their own timestamp, m_aHornLastSendTime, and HornCoolTime, which are
        /// separate from the world cooldown. A cooldown refusal shows the notice but still returns
        /// null, so a caller can tell only "empty" apart from a send.
        /// </summary>
        public string SendHornMessage(string strContent, string strSoundUrl = "", int nTime = 0)
        {
            if (string.IsNullOrEmpty(strContent) && string.IsNullOrEmpty(strSoundUrl))
            {
                return "empty";
            }

            CUseTrumpetMsg702 msg = new CUseTrumpetMsg702();
            msg.content = strContent;
            msg.second = nTime;
            if (!string.IsNullOrEmpty(strSoundUrl))
            {
                msg.url = strSoundUrl;
            }
            else
            {
                msg.url = "";
            }
            bool bCanSend = true;
            if ((DateTime.UtcNow - m_aHornLastSendTime).TotalSeconds * 1000 >= HornCoolTime)
            {
                m_aHornLastSendTime = DateTime.UtcNow;
            }
            else
            {
                bCanSend = false;
                m_iMoudlePlay.ShowNotice(90090832, 0);
            }

            if (bCanSend)
            {
                // The confirmation notice and the history check run only after the message has
                // been handed to the network.
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                m_iMoudlePlay.ShowNotice(90094960, 0);
                AddToGmHistoryIfMatch(strContent);
            }
            return null;
        }

        /// <summary>
        /// 请求物品 详情
        /// </summary>
        public void GetItemDetail(int nRoleId, string nMoudleId)
        {
            // Asks the server for one item's details, sending the item id string and the role
            // whose item is being viewed.
            CGetEquipDetailInfo316 requestMsg = new CGetEquipDetailInfo316();
            requestMsg.equipId = nMoudleId;  //物品的moudleId
            requestMsg.viewRoleId = nRoleId; //查看物品的RoleId
            ATPackage.Instance.SendToServer(requestMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 获取聊天列表
        /// </summary>
        public void GetChatRoleList()
        {
            // Skipped once the list has been filled. The flag is set only when the reply arrives,
            // so calls made before then each send a request, and OnReceivePrivateRole ignores
            // every reply after the first one that carries info.
            if (m_bHasInitPrivateRole)
            {
                return;
            }
            ATPackage.Instance.SendToServer(new CPrivateChatPersonMsg341(), m_iMoudlePlay.Master.NetGame);
        }

        #region 对link的解析
        public void OpenUrl(string strUrl)
        {
            // Splits on ':' and drops empty pieces, so an empty field shifts every later field
            // left by one. The first piece selects the handler, and any unknown type does nothing.
            string[] strings = strUrl.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strings.Length >= 1)
            {
                string strUrlType = strings[0];
                switch (strUrlType)
                {
                    // The link has the form equip:roleId:uid, as written by
                    // GetEquipCodeByEquipInfo. A role id that does not parse sends no request.
                    case "equip":
                        {
                            if (strings.Length >= 3)
                            {
                                //角色ID；
                                int nRoleId = 0;
                                //物品id；
                                var strEquipId = strings[2];
                                if (int.TryParse(strings[1], out nRoleId))
                                {
                                    GetItemDetail(nRoleId, strEquipId);
                                }
                            }
                            break;
                        }
                    // The link has the form item:id. The tip opens only when the id is present in
                    // the ItemBaseData table.
                    case "item":
                        {
                            if (strings.Length >= 2)
                            {
                                int nItemId = 0;
                                if (int.TryParse(strings[1], out nItemId))
                                {
                                    if (AData<ItemBaseData>.Dict.ContainsKey(nItemId))
                                    {
                                        m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(AData<ItemBaseData>.Dict[nItemId], null, null, false, true, false, false);
                                    }
                                }
                            }
                        }
                        break;
                    // The card id comes first and the role id second. A link naming the local
                    // player's own role shows a notice instead of sending the request.
                    case "newMouthCard":
                        {
                            if (strings.Length >= 3)
                            {
                                int nShareCardId = 0;
                                int nRoleId = 0;
                                if (int.TryParse(strings[1], out nShareCardId) &&
                                    int.TryParse(strings[2], out nRoleId))
                                {
                                    if (this.m_iMoudlePlay.RoleInfo.RoleId != nRoleId)
                                    {
                                        this.m_iMoudlePlay.LogicNewMouthCard.SendCRequestMonthCardHelpInfoMsg2704(nShareCardId);
                                    }
                                    else
                                    {
                                        this.m_iMoudlePlay.ShowNotice(90201092, 0);
                                    }
                                }
                            }
                        }
                        break;
                    case "team":
                        {
                            // The sworn-group check comes before any field is read, so the link is
                            // refused even if it is malformed.
                            if (MoudlePlay.DragonLogic.BInCreateSworning)
                            {
                                MoudlePlay.ShowNotice(90096047, 0);
                                return;
                            }

                            if (strings.Length >= 2)
                            {
                                int nTeamId = 0;
                                if (int.TryParse(strings[1], out nTeamId))
                                {
                                    m_iMoudlePlay.TeamLogic.ApplyForOneTeam(nTeamId);
                                }
                            }
                            break;
                        }
                    // The link has the form goto:mapId:x:z. Before path-finding, each
                    // DemonTowerData whose world_id equals the map can refuse the jump based on
                    // the player's level.
                    case "goto":
                        {
                            if (strings.Length >= 3)
                            {
                                var tCurTowerId = AData<DemonTowerData>.Dict.GetEnumerator();

                                int nMapId1 = -1;
                                if (int.TryParse(strings[1], out nMapId1))
                                {
                                    while (tCurTowerId.MoveNext())
                                    {
                                        if (tCurTowerId.Current.Value.world_id == nMapId1)
                                        {
                                            // The player's level is the role level up to 60,
                                            // otherwise the peak level plus 60. Example: level 60
                                            // gives 60, while level 75 with peak level 3 gives 63.
                                            int tCurLevel = m_iMoudlePlay.RoleInfo.RoleLevel <= 60 ?
                                                m_iMoudlePlay.RoleInfo.RoleLevel :
                                                m_iMoudlePlay.RoleInfo.RolePeakLevel + 60;
                                            // A tower level above 60 becomes world_level - 1000000
                                            // + 60. Example: 1000005 gives 65, and 40 stays 40.
                                            int tWorldLevel = tCurTowerId.Current.Value.world_level > 60 ? 
                                                tCurTowerId.Current.Value.world_level - 1000000 + 60 :
                                                tCurTowerId.Current.Value.world_level;
                                            if (tCurLevel < GameConfigData.Get().tower_join_level)
                                            {
                                                string tStrText = string.Format(CTools.GetTextByStrID(90097828),
                                                    GameConfigData.Get().tower_join_level);
                                                m_iMoudlePlay.ShowNotice(tStrText);
                                                return;
                                            }
                                            // The player may be up to five levels below the tower.
                                            // Example: a tower at 65 refuses level 59 and admits
                                            // level 60.
                                            if (tCurLevel < tWorldLevel - 5)
                                            {
                                                var tStrText = string.Format(CTools.GetTextByStrID(90098243));
                                                m_iMoudlePlay.ShowNotice(tStrText);
                                                return;
                                            }
                                        }
                                    }


                                    int nMapId = -1;
                                    float fPosX = 0f, fPosZ = 0f;
                                    // The coordinates are parsed with the invariant culture, so
                                    // "12.5" reads the same under every device locale. The map id
                                    // is parsed a second time here.
                                    if (int.TryParse(strings[1], out nMapId) && float.TryParse(strings[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out fPosX) && float.TryParse(strings[3], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out fPosZ))
                                    {
                                        // Path-finds at user level to (x, 0, z) and counts as
                                        // arrived within 0.5 units.
                                        CSPFindPath tFindPath = new CSPFindPath(nMapId, E_FindPathLevel.User, new Vector3(fPosX, 0, fPosZ));
                                        tFindPath.AimDistance = 0.5f;
                                        m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, tFindPath);
                                    }

                                }
                            }
                            break;
                        }
                    case "achi":
                        {
                            // The fields come in the order written by GetAchievementInfo: role,
                            // achievement id, finish time. The last flag passed on is true only
                            // when the link's role is the local player.
                            if (strings.Length >= 4)
                            {
                                //角色ID；
                                int nAchiId = int.Parse(strings[2]);
                                int nTime = int.Parse(strings[3]);
                                int nRoleId = int.Parse(strings[1]);
                                m_iMoudlePlay.LogicAchievement.OpenAchievementDetails(
                                    AchievementPlant.CreateAchievement(nAchiId, m_iMoudlePlay.LogicAchievement, true, nTime),
                                    true, nRoleId == m_iMoudlePlay.World.Self.SpriteId);
                            }
                            break;
                        }
                    case "union":
                        {
                            // The second field is the union id used for the join request. The
                            // first field is parsed but does not affect the request.
                            if (strings.Length >= 3)
                            {
                                //角色ID；
                                int nRoleId = int.Parse(strings[1]);
                                int nUnionId = int.Parse(strings[2]);
                                m_iMoudlePlay.LogicUnion.SendApplyAddUnionMsg(nUnionId);
                            }
                            break;
                        }
                    case "dra":
                        {
                            // The group id is passed on as the raw string. At least three pieces
                            // are required, although the group name in the third is not read.
                            if (strings.Length >= 3)
                            {
                                m_iMoudlePlay.DragonLogic.SendApplyForDragonTeam(strings[1]);
                            }
                            break;
                        }
                    //联盟帮助发送出去的link
                    case ("unionorder"):
                        {
                            // No fields are read. The link written by GetUnionOrderHelpInfo
                            // carries a 0 that is ignored.
                            m_iMoudlePlay.LogicUnion.UnionOrder.SendGetUnionHelpList();
                            break;
                        }
                    //帮助别人的镖车发送出去的link
                    case ("unionEscort"):
                        {
                            m_iMoudlePlay.LogicUnion.UnionEscort.GotoHelpDartCarPosition(int.Parse(strings[1]));
                            break;
                        }
                    // 联盟帮助的link被别人点击后出发
                    case ("BeAttachUnionHelp"):
                        {
                            // Needs at least five pieces: map id, x, y and grid id, with the
                            // coordinates parsed in the invariant culture.
                            if (strings.Length > 4)
                            {
                                int nMapId = int.Parse(strings[1]);
                                Vector2 nPos = new Vector2(float.Parse(strings[2], System.Globalization.CultureInfo.InvariantCulture),float.Parse(strings[3], System.Globalization.CultureInfo.InvariantCulture));
                                int nGridId = int.Parse(strings[4]);
                                m_iMoudlePlay.LogicUnion.GotoUnionHelpPosMsg(nMapId ,nPos,nGridId);
                            }
                            break;
                        }
                    //跳转页面link
                    case "gotoui":
                        {
                            // Only the type must parse. TryParse leaves a parameter at 0 when its
                            // text does not parse, so bad parameters open the UI with 0.
                            if (strings.Length >= 4)
                            {
                                int tType = 0;
                                if (int.TryParse(strings[1], out tType))
                                {
                                    int tParam1 = 0, tParam2 = 0;

                                    int.TryParse(strings[2], out tParam1);
                                    int.TryParse(strings[3], out tParam2);

                                    m_iMoudlePlay.OpenUiForType((E_UIForType)tType, tParam1, tParam2);
                                }
                            }
                            break;
                        }
                }
            }
        }

        //媒合特定消息

        public string GetSpecialChatInfo(string content)
        {
            // Content with at least two pieces around the fixed separator is treated as a special
            // message, with the type number in the first piece. Anything else is returned
            // unchanged.
            string[] strings = content.Split(new string[] { "$Aw%3bO$" }, StringSplitOptions.RemoveEmptyEntries);
            if (strings.Length > 1)
            {
                E_SpecialChatMsgType eType = (E_SpecialChatMsgType)int.Parse(strings[0]);
                if (eType == E_SpecialChatMsgType.AchievementInfo)
                {
                    // The comma-split string[] is passed as the params object[] array itself, so
                    // args[0], args[1] and args[2] are its first three fields.
                    return CTools.GetTextByStrID(90092137, GetAchievementInfo(strings[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)));
                }
                else
                {
                    return content;
                }
            }
            else
            {
                return content;
            }
        }

        public string GetAchievementInfo(params object[] args)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
            {
                // args[1] is read as a text id for the bracketed name, and args[0] and args[2] go
                // into the link. The link's role field is always the local player's SpriteId, not
                // a value from the message.
                var strTemp = string.Format("[c]{0}{1}[-][/c]", "[029810]", string.Format("({0})", CTools.GetTextByStrID(int.Parse(args[1].ToString()))));
                return string.Format("[url=achi:{0}:{1}:{2}][u]{3}[/u][/url]", m_iMoudlePlay.World.Self.SpriteId, args[0], args[2], strTemp);
            }
            else
                return "";
        }

        public string GetEquipCodeByEquipInfo(CEquipItemInfo aEquip)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && aEquip != null && aEquip.aModelData != null)
            {
                // The quality-coloured name wraps the item's name id behind a fixed prefix token,
                // and the link carries the local player's id and the item's uid in the order
                // OpenUrl's equip case reads them.
                string tStr = TxtData.GetItemNameFormatedByChatItemQuality(aEquip.aModelData.quality, string.Format("({0})", "$Aq%0bO$" + aEquip.GetNameId()));
                return string.Format("[url=equip:{0}:{1}][u]{2}[/u][/url]",
                    m_iMoudlePlay.World.Self.SpriteId, aEquip.strUid, tStr);
            }
            else
                return "";
        }

        /// <summary>
        /// Builds the same achi link as the params overload, but takes the name, id and finish time
        /// from the achievement object. It returns an empty string when the model or its template
        /// is missing.
        /// </summary>
        public string GetAchievementInfo(CAchievementBase model)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
            {
                if (model != null && model.TemplateDate != null)
                {
                    var strTemp = string.Format("[c]{0}{1}[-][/c]", "[029810]", string.Format("({0})", model.TemplateDate.name));
                    return string.Format("[url=achi:{0}:{1}:{2}][u]{3}[/u][/url]", m_iMoudlePlay.World.Self.SpriteId, model.TemplateDate.iId, model.nFinishTime, strTemp);
                }
            }
            return "";
        }

        public string GetDragonTeamInfo()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.DragonLogic != null && MoudlePlay.RoleInfo.DragonGroupMajorInfo != null)
            {
                var majorInfo = MoudlePlay.RoleInfo.DragonGroupMajorInfo;
                var strTemp = string.Format("[c]{0}{1}[-][/c]", "[00ff00]", string.Format("({0})", majorInfo.groupName));

                // Writes dra:groupId:groupName. OpenUrl needs at least three pieces for this type
                // and reads only the id.
                return string.Format("[url=dra:{0}:{1}][u]{2}[/u][/url]", majorInfo.groupId, majorInfo.groupName, strTemp);
            }
            return "";
        }

        public string GetUnionPublicityInfo(string customContent)
        {
            if (m_iMoudlePlay != null
                && m_iMoudlePlay.World != null
                && m_iMoudlePlay.World.Self != null
                && m_iMoudlePlay.LogicUnion != null
                && m_iMoudlePlay.LogicUnion.playerUnionInfo != null)
            {
                // The link written below carries the local player's id and the union id. OpenUrl's
                // union case applies to that union.
                var strTemp = CTools.GetTextByStrID(90095378, m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionName, customContent);

                return string.Format("[url=union:{0}:{1}][u][c]{2}[/c][/u][/url]",
                   m_iMoudlePlay.World.Self.SpriteId, m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId, strTemp);
            }
            return "";
        }

        public string GetEscortPublicityInfo(string carName, int teamCurNum)
        {
            if (m_iMoudlePlay != null
                && m_iMoudlePlay.World != null
                && m_iMoudlePlay.World.Self != null
                && m_iMoudlePlay.TeamLogic != null
                && m_iMoudlePlay.TeamLogic.InTeam())
            {
                // Fills text 90094178 with the car name, the current team count and the literal 5.
                // The link is built only while the player is in a team, so the team id it carries
                // is the player's own.
                var strTemp = CTools.GetTextByStrID(90094178, carName, teamCurNum.ToString(), 5.ToString());

                return string.Format("[url=team:{0}][u][c]{1}[/c][/u][/url]",
                    m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID, strTemp);
            }
            return "";
        }

        public string GetItemCodeByItemInfo(CNormalItemInfo aItem)
        {
            if (aItem != null)
            {
                // Links by model id, which OpenUrl's item case looks up in the ItemBaseData table.
                // The displayed name uses the same prefix token as the equipment link.
                string tStr = TxtData.GetItemNameFormatedByChatItemQuality(aItem.aModelData.quality, string.Format("({0})", "$Aq%0bO$" + aItem.GetNameId()));
                return string.Format("[url=item:{0}][u]{1}[/u][/url]",
                    aItem.nModelId, tStr);
            }
            else
                return "";
        }

        public string GetItemCodeByItemInfo(ItemBaseData aItem)
        {
            if (aItem != null)
            {
                // Unlike the CNormalItemInfo overload, this one uses the table's own name text
                // directly, with no prefix token.
                string tStr = TxtData.GetItemNameFormatedByChatItemQuality(aItem.quality, string.Format("({0})", aItem.name));
                return string.Format("[url=item:{0}][u]{1}[/u][/url]",
                    aItem.iId, tStr);
            }
            else
                return "";
        }
        /// <summary>
        /// 发出联盟帮助的link
        /// </summary>
        public string GetUnionOrderHelpInfo(string strRoleName, int nNum, string strItemName)
        {
            // Only the presence of the world is checked. The 0 written into the link is a
            // placeholder field that OpenUrl's unionorder case never reads.
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                var strTemp = CTools.GetTextByStrID(90097167, strRoleName, nNum, strItemName);

                return string.Format("[url=unionorder:{0}][u][c][00ff00]{1}[-][/c][/u][/url]", 0, strTemp);
            }
            return "";
        }

        #endregion
    }
}
