/*
 * Turns server chat packets and stored chat data into chat message records and per-contact private
 * conversations, and adds small helper types for voice files, contact sorting, voice rooms and the
 * marriage dungeon. A message record is filled either by a constructor or by an UpdateData
 * overload. Each path copies the sender's profile, or the local player's own profile when the
 * player is the sender, fills {n} placeholders from the packet's parameters, and prepares a
 * download record when the message carries a voice url. A conversation entry keeps its partner's
 * profile, an ordered message list and an unread count. AddMessage appends a message, updates the
 * social logic's shared recent-friend list and its red point, then trims the list by count and by
 * age and returns whatever it removed. ChatRoleSortComparer orders conversations by unread count,
 * then by the time of the last message, then by role id.
 */
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    public partial class CLogicSocial : CLogicBase
    {
        public partial class CChatMsgInfo
        {
            /// <summary>
            /// Builds a private-channel message from a stored ChatInfo. When the sender id equals
            /// the local player's sprite id, the sender fields come from the player through
            /// SetSelfData. Otherwise they are copied from aRoleInfo, so aRoleInfo must be non-null
            /// for messages from other roles.
            /// </summary>
            public CChatMsgInfo(message.ChatInfo chatInfo, CPrivateChatRoleInfo aRoleInfo, CMoudlePlay m_iMoudle)
            {
                nHeadFrameId = chatInfo.headFrameId;
                nChatPopId = chatInfo.chatPopId;

                m_eChannelType = E_ChannelType.Private;
                m_strContent = chatInfo.content;
                m_SendTime = chatInfo.sendTime;
                m_strSoundUrl = chatInfo.url;

                m_nRoleId = chatInfo.sendId;
                m_nSoundSeconds = chatInfo.second;

                if (m_iMoudle.World.Self.SpriteId == m_nRoleId)
                {
                    // No name is passed here, so while IsInBattleChannelOpenWorld is true the
                    // sender name is set to null.
                    SetSelfData(m_iMoudle);
                }
                else
                {
                    m_strFromName = aRoleInfo.m_strFromName;
                    m_nFromSex = aRoleInfo.m_nFromSex;
                    m_strPlayerIcon = aRoleInfo.m_strPlayerIcon;
                    m_nRoleCareer = aRoleInfo.m_nRoleCareer;
                    m_nFromCampId = aRoleInfo.m_nFromCampId;
                    m_nHonorLevel = aRoleInfo.m_nHonorLevel;
                    LevelNum = aRoleInfo.m_nLevelNum;
                    PeakLevelNum = aRoleInfo.m_nPeakLevelNum;
                }

                // The raw showType number is cast to the enum with no range check.
                m_eChatShowType = (E_ChatShowType)chatInfo.showType;
                // Content goes through FormatContent only when params has at least one entry. A
                // null or empty list leaves the content exactly as received.
                if (chatInfo.@params != null && chatInfo.@params.Count > 0)
                {
                    if (m_eChatShowType == E_ChatShowType.PrivateSystem || chatInfo.@params.Count > 0)
                    {
                        FormatContent(chatInfo.@params);
                    }
                }
                // This must run after m_strSoundUrl is set, because the download record takes its
                // id from that url.
                CreateDownloadInfo();
            }
            /// <summary>
            /// Lightweight message with only a channel and text. No sender data is set and no
            /// download record is created.
            /// </summary>
            public CChatMsgInfo(string content, E_ChannelType type)
            {
                m_eChannelType = type;
                m_strContent = content;
            }
            #region 公共方法
            /// <summary>
            /// Reuses an existing download record and only refreshes its id. An empty or null url
            /// changes nothing, so a new message without voice keeps a null record.
            /// </summary>
            private void CreateDownloadInfo()
            {
                if (!string.IsNullOrEmpty(m_strSoundUrl))
                {
                    if (m_aDownloadInfo == null)
                    {
                        m_aDownloadInfo = new CRecordDownloadInfo();
                    }
                    m_aDownloadInfo.m_strId = m_strSoundUrl;
                }
            }

            /// <summary>
            /// Copies sender name, sex, career, camp and honor level from the local player. Icon
            /// and levels are not touched here. In the battle open-world channel the name comes
            /// from msgName instead of the player's own name.
            /// </summary>
            private void SetSelfData(CMoudlePlay m_iMoudle,string msgName = null)
            {
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.IsInBattleChannelOpenWorld)
                {
                    m_strFromName = msgName;
                }
                else
                {
                    m_strFromName = m_iMoudle.World.Self.Name;
                }
                m_nFromSex = m_iMoudle.World.Self.Sex;
                m_nRoleCareer = m_iMoudle.World.Self.DataRoleBase.iId;
                m_nFromCampId = m_iMoudle.World.Self.Camp;
                m_nHonorLevel = m_iMoudle.World.Self.HonorLevel;
            }

            /// <summary>
            /// Attaches a red packet to the message and marks it as RedPacket. Head frame, chat
            /// bubble and levels are taken from the red packet. Content, channel and sender are
            /// left as they were.
            /// </summary>
            public void UpdateData(CRedBag aCRedBag,CMoudlePlay iMoudle)
            {
                nHeadFrameId = aCRedBag.nHeadFrameId;
                nChatPopId = aCRedBag.nChatPopId;
                m_aCRedBag = aCRedBag;
                LevelNum = aCRedBag.LevelNum;
                PeakLevelNum = aCRedBag.PeakLevelNum;
                m_nMsgType = E_ChatNoticeType.RedPacket;
            }
            /// <summary>
            /// Main path for an incoming chat packet. The channel is set first, then the content is
            /// built, with team-recruit links and special text resolved. The sender profile, the
            /// sync targets and the parameter formatting follow. The download record is created
            /// last.
            /// </summary>
            public void UpdateData(BChatAddMsg288 aMsg,CMoudlePlay iMoudle)
            {
                nHeadFrameId = aMsg.headFrameId;
                nChatPopId = aMsg.chatPopId;
                m_eChannelType = (E_ChannelType)aMsg.ctype;
                // Mate-channel messages are folded into Private, so couple chat appears in the
                // private conversation list.
                if (m_eChannelType == E_ChannelType.Mate)
                    m_eChannelType = E_ChannelType.Private;
                m_eSubLangChannelType = (E_SubLangChannelType)aMsg.subType;
                curLang = aMsg.lang;
                m_SendTime = aMsg.sendTime;
                m_nRoleId = aMsg.fromRoleId;
                m_strSoundUrl = aMsg.url;
                // GetFormatString also resets m_bIsRecruit and may set m_itemID. Those side
                // effects depend on this call happening before GetMenuListInfo is used.
                m_strContent = GetFormatString(aMsg, iMoudle);
                // Content containing this fixed marker is replaced entirely by the text that
                // GetSpecialChatInfo returns.
                if (m_strContent.Contains("$Aw%3bO$"))
                {
                    m_strContent = iMoudle.SocialLogic.GetSpecialChatInfo(m_strContent);
                }
                m_nReceiveRoleId = aMsg.receiveRoleId;
                m_nSoundSeconds = aMsg.second;
                m_nGsValue = aMsg.battlePower;
                // Self detection here compares with RoleInfo.RoleId, while the ChatInfo
                // constructor compares with the sprite id. The packet's fromName is passed so the
                // battle-channel case still gets a name.
                if (m_nRoleId == iMoudle.RoleInfo.RoleId)
                {
                    SetSelfData(iMoudle, aMsg.fromName);
                }
                else
                {
                    m_strFromName = aMsg.fromName;
                    m_nFromSex = (E_Sex)aMsg.fromSex;
                    m_strPlayerIcon = aMsg.fromHeadIcon;
                    m_nRoleCareer = aMsg.fromCareer;
                    m_nFromCampId = aMsg.fromCampId;
                    m_nHonorLevel = aMsg.powerRankLevel;
                }
                // Level, peak level and union name are taken from the packet in both branches,
                // including for the local player.
                LevelNum = aMsg.level;
                PeakLevelNum = aMsg.peakLevel;
                m_strUnionName = aMsg.unionName;
                m_eChatShowType = (E_ChatShowType)aMsg.showType;

                #region 聊天信息变更
                //其他频道相关
                if (aMsg.syncToTypes != null)
                {
                    // Any sync target that differs from the packet's own type and is the Mate
                    // channel forces the message into Private. An empty or null list leaves the
                    // channel as set above.
                    for (int i = 0; i < aMsg.syncToTypes.Count; i++)
                    {
                        if (aMsg.syncToTypes[i] != aMsg.ctype && aMsg.syncToTypes[i] == (int)E_ChannelType.Mate)
                        {
                            m_eChannelType = E_ChannelType.Private;
                        }
                    }
                }
                #endregion

                m_nVipLv = aMsg.fromVipLevel;
                m_NewmouthCardHelpID = aMsg.monthCardHelpId;
                IsHistory = aMsg.isHistory;
                // Formatting runs after the content was built by GetFormatString and the
                // special-text substitution, so placeholders in that final text are the ones
                // filled.
                if (aMsg.@params != null && aMsg.@params.Count > 0)
                {
                    if (m_eChatShowType == E_ChatShowType.PrivateSystem || aMsg.@params.Count > 0)
                    {
                        FormatContent(aMsg.@params);
                    }
                }
                // Ids are appended, not replaced, so calling UpdateData twice on the same object
                // adds the ids again.
                if (aMsg.assignIds != null && aMsg.assignIds.Count > 0)
                {
                    for (int i = 0; i < aMsg.assignIds.Count; i++)
                    {
                        ltAssignIds.Add(aMsg.assignIds[i]);
                    }
                }
                
                // Created last so it uses the url assigned earlier in this method.
                CreateDownloadInfo();
            }

            /// <summary>
            /// Fills the {n} placeholders of m_strContent from arrString. An entry that parses as
            /// an int and is found in the item table becomes the item name in brackets, coloured by
            /// quality. Any other entry, including a number with no matching item, is used as-is.
            /// For example, if "1001" is an item id, {0} receives its coloured bracketed name,
            /// while "abc" in {1} stays "abc".
            /// </summary>
            private void FormatContent(List<string> arrString)
            {
                string[] arrFormat = new string[arrString.Count];
                int itemid = 0;
                ItemBaseData item = null;
                for (int i = 0; i < arrString.Count; i++)
                {
                    if (int.TryParse(arrString[i], out itemid) && AData<ItemBaseData>.Dict.TryGetValue(itemid, out item) && item != null)
                    {
                        arrFormat[i] = TxtData.GetItemNameFormatedByQuality(item.quality, "[" + item.name + "]");
                    }
                    else
                    {
                        arrFormat[i] = arrString[i];
                    }
                }
                // string.Format throws on malformed placeholders, an index beyond the array, or
                // null content. The exception is swallowed, so m_strContent keeps its unformatted
                // text.
                try
                {
                    m_strContent = string.Format(m_strContent, arrFormat);
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Builds a horn (world trumpet) message. Content is resolved through
            /// GetStringByTxtDataMsg, and the notice type comes from the packet. No parameter
            /// formatting is applied. SetSelfData gets no name here, so in the battle open-world
            /// channel the local player's name becomes null.
            /// </summary>
            public void UpdateData(BUseTrumpetToWorldMsg703 aMsg, CMoudlePlay iMoudle)
            {
                nHeadFrameId = aMsg.headFrameId;
                nChatPopId = aMsg.chatPopId;

                m_eChannelType = E_ChannelType.Horn;
                m_SendTime = aMsg.sendTime;
                m_nRoleId = aMsg.fromRoleId;
                m_strSoundUrl = aMsg.url;
                m_strContent = CTools.GetStringByTxtDataMsg(aMsg.content);
                m_nSoundSeconds = aMsg.second;
                m_nGsValue = aMsg.battlePower;
                if (m_nRoleId == iMoudle.RoleInfo.RoleId)
                {
                    SetSelfData(iMoudle);
                }
                else
                {
                    m_strFromName = aMsg.fromName;
                    m_nFromSex = (E_Sex)aMsg.fromSex;
                    m_strPlayerIcon = aMsg.fromHeadIcon;
                    m_nRoleCareer = aMsg.fromCareer;
                    m_nFromCampId = aMsg.fromCampId;
                    m_nHonorLevel = aMsg.powerRankLevel;
                }
                LevelNum = aMsg.level;
                PeakLevelNum = aMsg.peakLevel;
                m_strUnionName = aMsg.unionName;
                m_nMsgType = (E_ChatNoticeType)aMsg.type;

                CreateDownloadInfo();
            }
            /// <summary>
            /// 翻译成当地语言
            /// </summary>
            /// <param name="m_tanslate"></param>
            public void UpdateData(string[] m_tanslate)
            {
                // The array reference itself is stored, so later changes to the caller's array
                // show through here.
                m_strStranslate = m_tanslate;
            }
            #endregion

            #region 私有方法

            /// <summary>
            /// Returns the text to display for a packet and sets m_bIsRecruit. When team info names
            /// a known matching target, it returns a clickable team link built from the target's
            /// name and fill count. When the target is unknown, the team id is kept in m_itemID and
            /// the raw content is returned.
            /// </summary>
            private string GetFormatString(BChatAddMsg288 aMsg, CMoudlePlay _PlayMoudle)
            {
                m_bIsRecruit = false;
                string strItem = null;
                if (aMsg.teamInfo != null)
                {
                    TeamMatchingData aTarget = TeamMatchingData.GetTargetById(aMsg.teamInfo.subType);
                    if (aTarget != null)
                    {
                        // A group id outside the listed cases leaves strItem null. Concatenation
                        // treats null as empty, so the link text then starts with the comma.
                        switch (aTarget.GroupId)
                        {
                            case 0:
                                strItem = GetFormatString(90091064, aMsg, _PlayMoudle);
                                break;
                            case 1:
                            case 2:
                            case 3:
                            case 6:
                            case 7:
                            case 8:
                                strItem = GetFormatString(90091065, aMsg, _PlayMoudle);
                                break;
                            case 5:
                                strItem = GetFormatString(90091066, aMsg, _PlayMoudle);
                                break;
                        }
                        // Set for every known target, whatever its group.
                        m_bIsRecruit = true;
                        if (string.IsNullOrEmpty(aMsg.content))
                        {
                            // {0} is the team id inside the url tag, {2} is the text put first,
                            // and {1} is the target info followed by a fixed text. For example,
                            // team 77 with strItem "X(3/5)" gives "[url=team:77][u]" + prefix +
                            // "X(3/5)," + fixed text + "[-][/u][/url]".
                            return string.Format("[url=team:{0}][u]{2}{1}[-][/u][/url]",
                            aMsg.teamInfo.teamId, strItem + "," + CTools.GetTextByStrID(90099039), CTools.GetTextByStrID(90090668));
                        }
                        else
                        {
                            // Same layout, with the player's own content placed between the target
                            // info and the fixed text.
                            return string.Format("[url=team:{0}][u]{2}{1}[-][/u][/url]",
                                aMsg.teamInfo.teamId, strItem + "," + aMsg.content + "," + CTools.GetTextByStrID(90099039), CTools.GetTextByStrID(90090668));
                        }
                    }
                    else
                    {
                        // The team id stored here is later passed into MenuListInfo by
                        // GetMenuListInfo.
                        m_itemID = aMsg.teamInfo.teamId;
                    }
                }
                else if (aMsg.teamInfo != null)
                {
                    m_itemID = aMsg.teamInfo.teamId;
                }
                // Reached with no team info, or with an unknown target, returning the packet's
                // content unchanged.
                return aMsg.content;
            }

            /// <summary>
            /// Returns the target name for the team's difficulty, followed by the member count out
            /// of a fixed 5. For example, 3 members gives "Name(3/5)". Returns an empty string when
            /// the target id is unknown.
            /// </summary>
            private string GetFormatString(int nTeamTargetId, BChatAddMsg288 aMsg, CMoudlePlay _PlayMoudle)
            {
                TeamMatchingData aTarget = TeamMatchingData.GetTargetById(aMsg.teamInfo.subType);
                if (aTarget != null)
                {
                    return aTarget.GetTargetName(aMsg.teamInfo.difficulty) + "(" + aMsg.teamInfo.teamNum.ToString() + "/5)";
                }
                return "";
            }

            /// <summary>
            /// Builds popup-menu data about the sender. The value in m_itemID, a team id, goes in
            /// as the fourth constructor argument, and the online flag is always true. Battle power
            /// reaches the menu only through the constructor.
            /// </summary>
            public MenuListInfo GetMenuListInfo()
            {
                MenuListInfo aMenuInfo = new MenuListInfo(m_nRoleId, m_strFromName, m_nGsValue, m_itemID, null,
                    0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
                aMenuInfo.bIsOnLine = true;
                aMenuInfo.eSex = m_nFromSex;
                aMenuInfo.strIcon = m_strPlayerIcon;
                aMenuInfo.nCarrer = m_nRoleCareer;
                aMenuInfo.nCamp = m_nFromCampId;
                aMenuInfo.LevelNum = LevelNum;
                aMenuInfo.PeakLevel = PeakLevelNum;
                aMenuInfo.UnionName = m_strUnionName;
                aMenuInfo.HonorLevel = m_nHonorLevel;
                aMenuInfo.nVipLv = m_nVipLv;
                return aMenuInfo;
            }
            /// <summary>
            /// Builds a one-line preview, "name：content", with the name coloured by the sender's
            /// sex. For private messages the name becomes a template holding sender and receiver.
            /// With bIsSelf, the localized self label is the sender and m_strToName is the
            /// receiver; otherwise the self label is the receiver. Voice messages show a fixed text
            /// in place of their content.
            /// </summary>
            public string GetLittleChatContent(bool bIsSelf)
            {
                string strName = bIsSelf ? CTools.GetTextByStrID(90091095) : m_strFromName;
                if (!string.IsNullOrEmpty(strName))
                {
                    if (m_eChannelType == E_ChannelType.Private)
                    {
                        string strToName = !bIsSelf ? CTools.GetTextByStrID(90091095) : m_strToName;
                        strName = string.Format(CTools.GetTextByStrID(90091114), strName, strToName);
                    }
                    else
                    {
                        // Formatting with "{0}" yields the name unchanged.
                        strName = string.Format("{0}", strName);
                    }
                }
                else
                {
                    // An empty sender name gives an empty coloured name, so the result starts with
                    // the colon.
                    strName = "";
                }

                string strContent = string.IsNullOrEmpty(m_strSoundUrl) ? m_strContent : CTools.GetTextByStrID(90091056);
                // The separator is a full-width colon.
                return CTools.GetNameColorBySex(m_nFromSex, strName) + "：" + strContent;
            }

            public void SetReadThisChat(bool bRead)
            {
                m_bRead = bRead;
            }

            #endregion
        }

        /// <summary>
        /// One private-chat partner: a profile snapshot, the message history in insertion order,
        /// and an unread counter used for sorting.
        /// </summary>
        public class CPrivateChatRoleInfo
        {
            private List<CChatMsgInfo> m_ltChatList;
            /// <summary>
            /// Exposes the list itself, so callers can change the history without going through
            /// AddMessage or the trimming.
            /// </summary>
            public List<CChatMsgInfo> ltChatList
            {
                get { return m_ltChatList; }
            }

            public int m_nRoleId;
            public string m_strFromName = "";
            public E_Sex m_nFromSex;
            public string m_strPlayerIcon = "";
            public int m_nRoleCareer;
            public int m_nFromCampId;
            public int m_nGsValue;
            public string m_strUnionName;
            public int m_nHonorLevel;


            public string NameWithColor
            {
                get
                {
                    //通过性别获取颜色
                    return CTools.GetNameColorBySex(m_nFromSex, m_strFromName);
                }
            }


            public int              m_nLevelNum;
            public int              m_nPeakLevelNum;
            /// <summary>
            /// True for every constructor except the one taking PrivateChatPersonInfo.
            /// </summary>
            public bool             m_bIsInit;
            /// <summary>
            /// Milliseconds. It comes from the packet's send time times 1000, from the current
            /// server time, or from the stored value. The constructor taking a chat message leaves
            /// it at 0.
            /// </summary>
            public long             lastTime;
            /// <summary>
            /// Raised by AddMessage for messages whose sender is the partner, and reset only by
            /// ClearNewMessageSign.
            /// </summary>
            private int             m_nNewMessageCount;
            private PrivateChatPersonInfo privateChatPersonInfo;


            /// <summary>
            /// The partner id is the receiver when the local player sent the packet, and the sender
            /// otherwise. All profile fields, however, are always read from the packet's sender
            /// fields.
            /// </summary>
            public CPrivateChatRoleInfo(BChatAddMsg288 aMsg, CMoudlePlay iMoudle)
            {
                m_bIsInit = true;
                m_strFromName = aMsg.fromName;
                if (iMoudle.World.Self.SpriteId == aMsg.fromRoleId)
                {
                    m_nRoleId = aMsg.receiveRoleId;
                }
                else
                {
                    m_nRoleId = aMsg.fromRoleId;
                }
                m_nFromSex = (E_Sex)aMsg.fromSex;
                m_strPlayerIcon = aMsg.fromHeadIcon;
                m_nRoleCareer = aMsg.fromCareer;
                m_nFromCampId = aMsg.fromCampId;
                m_nGsValue = aMsg.battlePower;
                m_strUnionName = aMsg.unionName;
                m_ltChatList = new List<CChatMsgInfo>();
                m_nHonorLevel = aMsg.powerRankLevel;
                m_nLevelNum = aMsg.level;
                m_nPeakLevelNum = aMsg.peakLevel;
                nVipLv = aMsg.fromVipLevel;
                // The 1000L literal makes the multiplication long. In int arithmetic, any seconds
                // value above about 2,147,483 would overflow.
                lastTime = aMsg.sendTime * 1000L;
            }
            /// <summary>
            /// Copies the sender profile of an existing message. Honor level, VIP level and
            /// lastTime are not set and keep their defaults.
            /// </summary>
            public CPrivateChatRoleInfo(CChatMsgInfo aMsg)
            {
                m_bIsInit = true;
                m_strFromName = aMsg.m_strFromName;
                m_nRoleId = aMsg.m_nRoleId;
                m_nFromSex = aMsg.m_nFromSex;
                m_strPlayerIcon = aMsg.m_strPlayerIcon;
                m_nRoleCareer = aMsg.m_nRoleCareer;
                m_nFromCampId = aMsg.m_nFromCampId;
                m_nGsValue = aMsg.m_nGsValue;
                m_strUnionName = aMsg.m_strUnionName;
                m_ltChatList = new List<CChatMsgInfo>();
                m_nLevelNum = aMsg.LevelNum;
                m_nPeakLevelNum = aMsg.PeakLevelNum;
            }
            /// <summary>
            /// Built from a friend entry, which has no icon. lastTime is set to the current server
            /// time.
            /// </summary>
            public CPrivateChatRoleInfo(FriendInfo aMsg)
            {
                m_bIsInit = true;
                m_strFromName = aMsg.Name;
                m_nRoleId = aMsg.RoleId;
                m_nFromSex = (E_Sex)aMsg.Sex;
                m_nRoleCareer = aMsg.Career;
                m_nFromCampId = (int)aMsg.CampType;
                m_nGsValue = aMsg.Power;
                m_strUnionName = aMsg.HomeName;
                m_ltChatList = new List<CChatMsgInfo>();
                m_nLevelNum = aMsg.Level;
                m_nPeakLevelNum = aMsg.Peaklevel;
                lastTime = CGameMaster.Instance.CurServerTimeMS;
            }
            /// <summary>
            /// Built from popup-menu data, with lastTime set to the current server time.
            /// </summary>
            public CPrivateChatRoleInfo(MenuListInfo aMenuListInfo)
            {
                m_bIsInit = true;
                m_strFromName = aMenuListInfo.strRoleName;
                m_nRoleId = aMenuListInfo.nRoleId;
                m_nFromSex = aMenuListInfo.eSex;
                m_strPlayerIcon = aMenuListInfo.strIcon;
                m_nRoleCareer = aMenuListInfo.nCarrer;
                m_nFromCampId = aMenuListInfo.nCamp;
                m_nGsValue = aMenuListInfo.nPower;
                m_strUnionName = aMenuListInfo.UnionName;
                m_ltChatList = new List<CChatMsgInfo>();
                m_nHonorLevel = aMenuListInfo.HonorLevel;
                m_nLevelNum = aMenuListInfo.LevelNum;
                m_nPeakLevelNum = aMenuListInfo.PeakLevel;
                lastTime = CGameMaster.Instance.CurServerTimeMS;
            }

            /// <summary>
            /// Built from a stored person record. It is the only path that sets m_bIsInit to false
            /// and copies lastTime as given.
            /// </summary>
            public CPrivateChatRoleInfo(PrivateChatPersonInfo aInfo)
            {
                m_bIsInit = false;
                m_strFromName = aInfo.name;
                m_nRoleId = aInfo.roleId;
                m_nFromSex = (E_Sex)aInfo.sex;
                m_strPlayerIcon = aInfo.headIcon;
                m_nRoleCareer = aInfo.career;
                m_nFromCampId = aInfo.campId;
                m_nGsValue = aInfo.battlePower;
                m_strUnionName = aInfo.unionName;
                m_ltChatList = new List<CChatMsgInfo>();
                m_nHonorLevel = aInfo.powerRankLevel;
                m_nLevelNum = aInfo.level;
                m_nPeakLevelNum = aInfo.peakLevel;
                lastTime = aInfo.lastTime;
            }

            /// <summary>
            /// 通过Rolerif获取菜单的相关数据
            /// </summary>
            /// <returns></returns>
            public MenuListInfo GetMenuListInfo()
            {
                // Unlike the message version, the fourth constructor argument is always 0 here,
                // and power is also set through nPower.
                MenuListInfo aMenuInfo = new MenuListInfo(m_nRoleId, m_strFromName, m_nGsValue, 0, null,
                    0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
                aMenuInfo.bIsOnLine = true;
                aMenuInfo.eSex = m_nFromSex;
                aMenuInfo.strIcon = m_strPlayerIcon;
                aMenuInfo.nCarrer = m_nRoleCareer;
                aMenuInfo.nCamp = m_nFromCampId;
                aMenuInfo.nPower = m_nGsValue;
                aMenuInfo.UnionName = m_strUnionName;
                aMenuInfo.LevelNum = m_nLevelNum;
                aMenuInfo.PeakLevel = m_nPeakLevelNum;
                aMenuInfo.nVipLv = nVipLv;
                return aMenuInfo;
            }
            /// <summary>
            /// This returns the send time of the last stored message, or 0 when there is no
            /// message. A role with an empty history therefore sorts after roles with history when
            /// unread counts are equal.
            /// </summary>
            public int RecentDate
            {
                //获取最近聊天时间
                get
                {
                    if (m_ltChatList != null && m_ltChatList.Count > 0 &&
                        m_ltChatList[m_ltChatList.Count - 1] != null)
                        return m_ltChatList[m_ltChatList.Count - 1].m_SendTime;
                    return 0;
                }
            }
            /// <summary>
            /// Appends the message, then updates the recent-friend list, then trims. Messages from
            /// the partner raise the unread count. Any other message, such as the player's own,
            /// gets the partner's name as its receiver name. Returns the messages the trim removed.
            /// </summary>
            public List<CChatMsgInfo> AddMessage(CChatMsgInfo aInfo,bool isANewMsg=false)
            {
                m_ltChatList.Add(aInfo);
                // 自己发送的不添加新消息数量
                if (aInfo.m_nRoleId == m_nRoleId)
                {
                    ++m_nNewMessageCount;
                }
                else
                {
                    aInfo.m_strToName = m_strFromName;
                }

                // The new-message flag is passed on only when the caller marks the message as new
                // and the local player did not send it.
                AddOneRecentFriendInfo(isANewMsg && aInfo.m_nRoleId != CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId);

                // Trimming runs after the add, so with a limit of 50 the 51st message pushes the
                // oldest one out at once.
                return RemoveOldMessage();
            }

            /// <summary>
            /// Makes sure the shared recent-friend list on the social logic has an entry for this
            /// partner. The list is created lazily and searched by role id. A missing entry is
            /// built from this object plus its favor value and added through AddRecentFriendInfo. A
            /// new message raises that entry's red key and turns on the friend-page red point. The
            /// list is reordered around this role in both cases.
            /// </summary>
            public void AddOneRecentFriendInfo(bool isANewMsg=false)
            {
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo == null)
                {
                    CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo = new List<FriendInfo>();
                }
                FriendInfo RecentFriend = null;
                for (int i = 0; i < CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo.Count; i++)
                {
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].RoleId == m_nRoleId)
                    {
                        RecentFriend = CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo[i];
                        break;
                    }
                }
                if (RecentFriend == null)
                {
                    RecentFriend = new FriendInfo(this, CGameMaster.Instance.MoudlePlay.SocialLogic.Getfavor(m_nRoleId));
                    CGameMaster.Instance.MoudlePlay.SocialLogic.AddRecentFriendInfo(RecentFriend);
                }
                if (isANewMsg)
                {
                    RecentFriend.PrivateMsgRedKey++;
                    CGameMaster.Instance.MoudlePlay.SocialLogic.OrderByRecentFriendInfo(m_nRoleId);
                    CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FriendPage, true);
                }
                else
                    CGameMaster.Instance.MoudlePlay.SocialLogic.OrderByRecentFriendInfo(m_nRoleId);
            }
            public int NewMessageCount
            {
                get { return m_nNewMessageCount; }
            }
            /// <summary>
            /// Resetting the count moves this conversation down in ChatRoleSortComparer's order.
            /// </summary>
            public void ClearNewMessageSign()
            {
                m_nNewMessageCount = 0;
            }

            /// <summary>
            /// 移除超出个数和超出保存天数的聊天记录
            /// </summary>
            /// <returns></returns>
            private List<CChatMsgInfo> RemoveOldMessage()
            {
                List<CChatMsgInfo> aRemoveList = new List<CChatMsgInfo>();
                if (m_ltChatList != null)
                {
                    // Count trimming drops from the front. For example, with a limit of 50 and 53
                    // messages, the first 3 added are removed and added to the result.
                    if (m_ltChatList.Count > MaxCount)
                    {
                        aRemoveList.AddRange(m_ltChatList.GetRange(0, m_ltChatList.Count - MaxCount));
                        m_ltChatList.RemoveRange(0, m_ltChatList.Count - MaxCount);
                    }
                    int index = 0;
                    // Age trimming walks from the front and stops at the first message younger
                    // than MaxTimeCount days. Only that leading run is removed, so an older
                    // message behind a newer one stays in the list. These age-trimmed entries are
                    // returned along with the entries cut by the count limit.
                    while (m_ltChatList.Count > index && m_ltChatList[index] != null && 
                        (CTools.ConvertIntDateTime((int)CGameMaster.Instance.CurServerTime) -
                           m_ltChatList[index].ReceiveTime
                          ).TotalDays >= MaxTimeCount)
                    {
                        //清理超出保存天数的聊天记录
                        aRemoveList.Add(m_ltChatList[index]);
                        index++;
                    }
                    // Removing in one call after the scan keeps indices stable while the loop is
                    // still reading them. Age is measured from each message's ReceiveTime, not its
                    // send time.
                    if (index > 0)
                    {
                        m_ltChatList.RemoveRange(0, index);
                    }
                }
                return aRemoveList;
            }

            /// <summary>
            /// Read from game config on every access, so changes to the config take effect on the
            /// next trim.
            /// </summary>
            public static int MaxCount
            {
                get
                {
                    return GameConfigData.Get().privatechannel_limit;
                }
            }
            /// <summary>
            /// Maximum age, in whole days, compared against TotalDays in RemoveOldMessage.
            /// </summary>
            public static int MaxTimeCount
            {
                get { return GameConfigData.Get().privatesave_limit; }
            }
            /// <summary>
            /// Set only by the constructor that takes a chat packet. The other constructors leave
            /// it at 0.
            /// </summary>
            public int nVipLv;
        }

        /// <summary>
        /// Describes a recorded voice clip for upload: channel, target role, local path, text and
        /// id.
        /// </summary>
        public class CRecordUploadInfo
        {
            public E_ChannelType  m_eType;
            public int            m_nToRole;
            public string         m_strPath;
            public string         m_strContent;
            public string         m_strId;
            /// <summary>
            /// Only path and id are carried into the new download record. Channel, target and text
            /// are dropped.
            /// </summary>
            public CRecordDownloadInfo GetDownloadInfo()
            {
                return new CRecordDownloadInfo()
                {
                    m_strPath = m_strPath,
                    m_strId = m_strId,
                };
            }
        }

        public enum ETRACKTYPE
        {
            None,
            TRACK,//追捕
            TRANSFORM,//变身

        }
        /// <summary>
        /// In chat messages, m_strId holds the voice url, set by CreateDownloadInfo, and the path
        /// is left unset.
        /// </summary>
        public class CRecordDownloadInfo
        {
            public string           m_strPath;
            public string           m_strId;
        }
        /// <summary>
        /// Orders conversations so that more unread messages come first, then a later last-message
        /// time, then the lower role id. For example, 2 unread beats 0 unread. With equal counts
        /// and times, role 5 comes before role 9. The same object compares as 0. Null arguments are
        /// not handled.
        /// </summary>
        public class ChatRoleSortComparer : IComparer<CPrivateChatRoleInfo>
        {
            /// <summary>
            /// The comparer keeps no state, so one shared instance serves every sort.
            /// </summary>
            public static ChatRoleSortComparer Instance = new ChatRoleSortComparer();
            public int Compare(CPrivateChatRoleInfo x, CPrivateChatRoleInfo y)
            {
                if (x == y)
                {
                    return 0;
                }
                if (x.NewMessageCount != y.NewMessageCount)
                {
                    return y.NewMessageCount.CompareTo(x.NewMessageCount);
                }
                if (x.RecentDate != y.RecentDate)
                {
                    return y.RecentDate.CompareTo(x.RecentDate);
                }
                return x.m_nRoleId.CompareTo(y.m_nRoleId);
            }
        }

        /// <summary>
        /// Callback signatures for chat, private chat, voice recording and playback, friend list,
        /// enemy and gift events. Each one fixes only the parameters a handler receives.
        /// </summary>
        public delegate void DelegateDeleteOldShowChat(E_ChannelShowType eType, CChatMsgInfo aInfo);
        public delegate void DelegateReceiveChat(E_ChannelType eType, CChatMsgInfo aInfo, bool MiniChatBool);
        public delegate void DelegateReceiveShowChat(E_ChannelShowType eType, CChatMsgInfo aInfo);
        public delegate void DelegateReceivePrivate(CPrivateChatRoleInfo aRole, CChatMsgInfo aChat);
        public delegate void DelegateDeleteOldPrivateChat(CPrivateChatRoleInfo aRole, List<CChatMsgInfo> ltChat);
        public delegate void DelegateFreshPrivateChatRole();
        public delegate void DelegateFreshMainFriendPrivateChat(int roleID, bool isRefreshRedPoint = true);
        public delegate void DelegateCurrSelectPrivateChatRoleChange();
        public delegate void DelegateStartPlaySound(CChatMsgInfo aMsg);
        public delegate void DelegatePlayingSound(CChatMsgInfo aMsg, int nFactor);
        public delegate void DelegateStopPlaySound(CChatMsgInfo aMsg);
        public delegate void DelegateEndPlaySound(CChatMsgInfo aMsg);
        public delegate void DelegateVoiceUpload(bool bState);
        public delegate void DelegateRecording(float fFactor);
        public delegate void DelegateEndRecording();
        public delegate void DelegateRecordFinish(string strRecordPath);
        public delegate void DelegateRecordUploadFinish(string strUrl);
        public delegate void DelegateRecordDownloadFinish(string strUrl, string strLocalPath);
        public delegate void DelegateShowHornChat();
        public delegate void DelegateDestoryHornChat();
        public delegate void DelegateChangeHornChat();
        public delegate void DelegateOnChangeMicAndSpeakerState();
        public delegate void DelegateUpdateList(E_FriendType type, bool bIsResetScrollViewPosition = true);
        public delegate void DelegateUpdateEnemyList();
        public delegate void DelegatePopUpMenuList(FriendInfo info, E_FriendType type);
        public delegate void DelegateTrackEnemy(int _oldenemyid, CEnemyInfo _enemy);
        public delegate void DelegateOnMemberVoice(int nSpriteId);
        public delegate void DelegateOnChangeVoiceRoom();
        public delegate void DelegateRefreshReceiveGift(E_ReceiveGiftType eType);
        public delegate void DelegateUpdateApplyFriend(bool bIsActive);
        public delegate void DelegateInsertAttachment(string strAttach);
        public delegate void DelegateShowItemDetail(CEquipItemInfo aItem);
        public delegate void DelegateHistoryListFresh();
        public delegate void DelegateReceivePrivateHistory(CPrivateChatRoleInfo aRole);
        public delegate void DelegateNewAtInfos();
        public delegate void DelegateUpdateAtInfos();
        public delegate void DelegateRemovFriendPrivateChat(int roleID);
        public delegate void DelegateUpdatePopUpMenuListDisplay();
        public delegate void DelegateBeginTransferToEnemy();

        /// <summary>
        /// Several names share a value. Friend and friend equal FriendList (0). Base continues the
        /// sequence at 11 after Enemy (10). No member has the value 12 or 22, so a number stored as
        /// this enum can fall outside the named members.
        /// </summary>
        public enum E_FriendType
        {
            None = -1,
            FriendList,
            Blacklist,
            RecommendList,
            ApplyList,
            DragonVeinRank,
            Delegation,
            Marry, //情侣                                                                                 
            Master,
            Brother,
            Mail,
            Enemy,
            Base = 11,
            Friend = FriendList,
            Apply = 13,
            Recommend = 14,
            Solitude = 15,
            Manipulator = 16,
            E_FriendType_Mandator = 17,
            E_FriendType_Blacklist = 18,
            E_Trustee = 19,
            E_Stanger = 20,
            E_Shield = 21,
            friend = FriendList,
            E_FriendType_Recommend = 23,
            E_FriendType_Apply = 24,
            E_FriendType_Friend = 25,
        }
        /// <summary>
        /// Both, Big and Small are aliases of All, BigGift and SmallGift.
        /// </summary>
        public enum E_ReceiveGiftType
        {
            None,
            BigGift,
            SmallGift,
            All,
            Both = All,
            Big = BigGift,
            Small = SmallGift,
        }
        /// <summary>
        /// Identifies a voice chat room by relation id and room type, with the local user's role in
        /// it. The room type starts as None.
        /// </summary>
        public class TMGVoiceRoomData
        {
            public string relationId;               // 如果为公会语聊表示公会id号、WG_+world+后端16号id
            public E_RoomType eRoomType;            // 语聊频道类别    世界、公会、区域
            public E_VoiceRole eRoleType;

            public TMGVoiceRoomData()
            {
                eRoomType = E_RoomType.None;
            }

            /// <summary>
            /// Returns false when this room's id is empty or the other room is null. Otherwise it
            /// does an ordinal string comparison, so a null id on the other side also gives false.
            /// </summary>
            public bool EqualsRoomRelationId(TMGVoiceRoomData roomData)
            {
                if (string.IsNullOrEmpty(this.relationId))
                {
                    return false;
                }
                if (roomData == null)
                {
                    return false;
                }
                return this.relationId.Equals(roomData.relationId);
            }

            /// <summary>
            /// Same rule as the overload above, but for a bare id. A null target gives false.
            /// </summary>
            public bool EqualsRoomRelationId(string targetRelationId)
            {
                if (string.IsNullOrEmpty(this.relationId))
                {
                    return false;
                }
                return this.relationId.Equals(targetRelationId);
            }
        }
        /// <summary>
        /// Data for the marriage dungeon side panel: end time, kills against the required count,
        /// and the reward preview shown by OnClickGoodShow.
        /// </summary>
        public class UiMarriageLeftInfo
        {
            /// <summary>
            /// Scratch list, cleared and rebuilt on each SelectAllGoods call.
            /// </summary>
            List<IdAndIntValue> lt_ls = new List<IdAndIntValue>();

            private ItemNeed[] ItemNeeds;
            public int KillMosterCount = 0;
            public int KillMonsterNeed = 0;
            public long EndTime = 0;

            MarryCopyGradeData m_MarryCopyData;
            public MarryCopyGradeData MarryCopyData { get { return m_MarryCopyData; } }

            /// <summary>
            /// Resets the progress and the loaded data. The reward scratch list is not cleared
            /// here.
            /// </summary>
            public void Relese()
            {
                EndTime = 0;
                ItemNeeds = null;
                m_MarryCopyData = null;
                KillMosterCount = 0;
                KillMonsterNeed = 0;
            }

            /// <summary>
            /// Looks up grade data by type and stores the end time. An unknown type leaves
            /// MarryCopyData null and keeps the previous KillMonsterNeed value.
            /// </summary>
            public void SetData(int type, long time)
            {
                int key = type;
                m_MarryCopyData = null;
                EndTime = time;
                if (AData<MarryCopyGradeData>.Dict.TryGetValue(key, out m_MarryCopyData))
                {
                    KillMonsterNeed = m_MarryCopyData.monsetrCount;
                }
            }
            public void SetKillCount(int count)
            {
                KillMosterCount = count;
            }

            /// <summary>
            /// Uses the team's member count, or 1 when not in a team. The reward box opens only
            /// when grade data has been loaded by SetData.
            /// </summary>
            public void OnClickGoodShow()
            {
                int mycount = 0;
                if (CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    mycount = CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count;
                }
                else
                {
                    mycount = 1;
                }

                if (MarryCopyData != null)
                {
                    SelectAllGoods(mycount);
                    UiMessageBoxWithItemLogic.BtnDesc btn = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90100343), null);
                    CGameMaster.Instance.MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90200967),
                        "", CTools.GetTextByStrID(90200968), ItemNeeds, btn);
                }
            }

            /// <summary>
            /// Copies the single-player rewards and, for exactly 2 members, merges in the double
            /// rewards by id, summing amounts. For example, single {A:10} with double {A:5, B:1}
            /// gives {A:15, B:1}. Three or more members get only the single rewards. Entries are
            /// fresh objects, so the summing leaves the table rows unchanged.
            /// </summary>
            void SelectAllGoods(int count)
            {
                lt_ls.Clear();
                for (int i = 0; i < MarryCopyData.single_reward.Count; i++)
                {
                    IdAndIntValue item = new IdAndIntValue();
                    item.nID = MarryCopyData.single_reward[i].nID;
                    item.nValue = MarryCopyData.single_reward[i].nValue;
                    lt_ls.Add(item);
                }

                if (count == 2)  //双人
                {
                    for (int i = 0; i < MarryCopyData.double_reward.Count; i++)
                    {
                        IdAndIntValue item = new IdAndIntValue();
                        item.nID = MarryCopyData.double_reward[i].nID;
                        item.nValue = MarryCopyData.double_reward[i].nValue;

                        bool isTrue = true;
                        for (int j = 0; j < lt_ls.Count; j++)
                        {
                            if (lt_ls[j].nID == item.nID)
                            {
                                isTrue = false;
                                lt_ls[j].nValue += item.nValue;
                            }
                        }
                        if (isTrue)
                        {
                            lt_ls.Add(item);
                        }
                    }
                }
                // A fresh array each call, in the order of the merged list.
                ItemNeeds =new ItemNeed[lt_ls.Count];
                for (int i = 0; i < lt_ls.Count; i++)
                {
                    ItemNeed item = new ItemNeed(lt_ls[i].nID, lt_ls[i].nValue);
                    ItemNeeds[i] = item;
                }

            }

            /// <summary>
            /// Merges one entry into ls by id. Its amount is added to every entry with the same id,
            /// and it is appended only when no entry matches.
            /// </summary>
            void SetShowGoodData(ref List<IdAndIntValue> ls, IdAndIntValue item)
            {
                bool isTrue = true;
                for (int j = 0; j < ls.Count; j++)
                {
                    if (ls[j].nID == item.nID)
                    {
                        isTrue = false;
                        ls[j].nValue += item.nValue;
                    }
                }
                if (isTrue)
                {
                    ls.Add(item);
                }
            }
        }

        /// <summary>
        /// 婚姻副本副本信息
        /// </summary>
        public class MarriageCopyInfo
        {
            /// <summary>
            /// 当前副本类型
            /// </summary>
            public int m_Type;
            /// <summary>
            /// 今日已经增加的副本次数
            /// </summary>
            public int m_CurCount;
            /// <summary>
            /// 今日已经购买的次数
            /// </summary>
            public int m_CurBuyTime;

            /// <summary>
            /// A new record starts with type, count and purchases all at 0.
            /// </summary>
            public MarriageCopyInfo()
            {
                m_Type = 0;
                m_CurCount = 0;
                m_CurBuyTime = 0;
            }

            public void SetCurType(int type)
            {
                m_Type = type;
            }
            public void SetCount(int count)
            {
                m_CurCount = count;
            }
            public void SetBuyTime(int time)
            {
                m_CurBuyTime = time;
            }
        }
    }
}
