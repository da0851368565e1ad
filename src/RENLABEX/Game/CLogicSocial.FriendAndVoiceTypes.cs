/*
 * Holds the social enums for voice roles, voice and room kinds and battle entry kinds, along with
 * plain data holders for friends, enemies and received gifts. FriendInfo is built either from a
 * server FriendData record or from a private-chat record. The FriendData path also copies the
 * online flag into the matching entry of the social logic's recent-contacts list and raises its
 * private-chat refresh event. ReceiveGiftInfo is built from a gift message or from a mail, and the
 * mail path chooses one attached item and assembles the message text.
 */
namespace RENLABEX.Game
{
    using System;

    using UnityEngine;

    using message;

    public partial class CLogicSocial : CLogicBase
    {
        #region 社交信息数据其他类型

        public enum E_VoiceRole
        {
            ANCHOR = 1,
            AUDIENCE = 2,
        }

        public enum E_VoiceType
        {
            None = 0,
            Message = 1,
            Team = 2,
            Union = 3,
        }

        public enum E_RoomType
        {
            None = 0,
            Team = 1,
            Union = 2,
            /// <summary>
            /// E_Union_Room has the same value as Union (2), so the two names compare equal; the
            /// value 3 is not defined, and World is 4.
            /// </summary>
            E_Union_Room = Union,
            E_RoomType_World = 4,
        }
        

        #endregion
        public enum EnterBattleType
        {
            EXPLORE = 0,
            INSTANCE = 1,
            INVADE = 2,
            LADDER_3V3 = 3,
            LADDER_5V5 = 4,
            LADDER_10V10 = 5,
            ENTER_UNION_BASE = 6,
            TEAM = 7,
            LUNHUIJING = 8,
	    }
    }

    public class FriendInfo
    {
        public int RoleId;
        public string Name;
        public int Sex;
        public int Career;
        public int Level;
        public int Peaklevel;
        public int Viplevel;
        public int Power;
        public int Weight;
        public int HomeId;
        public string HomeName;
        public bool IsOnline;
        public int TeamId;
        public int ApplyTime;
        public int nFavor;
        public bool bIsApplyFriend;
        public E_Camp CampType;
        public string theDragonGroupName;

        public int nHonorLevel;
        public int titleid;
        public string titlename;
        public int teamId;
        public int teamTargetId;
        public int teamState;
        public long lastTime;
        //私聊未读红点
        public int PrivateMsgRedKey = 0;
        //临时
        public bool bIsSelectDelete;
        public FriendInfo(FriendData friendData)
        {
            this.RoleId = friendData.roleId;
            this.Name = friendData.name;
            this.Sex = friendData.sex;
            this.Career = friendData.career;
            this.Level = friendData.level;
            this.Peaklevel = friendData.peaklevel;
            this.Viplevel = friendData.viplevel;
            this.Power = friendData.power;
            this.Weight = friendData.weight;
            this.HomeId = friendData.homeId;
            this.HomeName = friendData.homeName;
            // On the wire isOnline is an int, and only exactly 1 counts as online; 0, 2 or any
            // other value gives false.
            this.IsOnline = friendData.isOnline == 1;
            this.TeamId = friendData.teamId;
            this.ApplyTime = friendData.applyTime;
            
			this.nFavor = friendData.favor;
            this.CampType = (E_Camp)friendData.camp;
            this.theDragonGroupName = friendData.dragonGroup;

            this.nHonorLevel = friendData.powerRankLevel;
            this.titleid = friendData.titleId;
            this.titlename = friendData.titleName;

            // The same friendData.teamId goes into both TeamId and teamId, so the two fields hold
            // equal values after this constructor.
            this.teamId = friendData.teamId;
            this.teamTargetId = friendData.teamTargetId;
            this.teamState = friendData.joinTeamState;

            // Each link of the chain is null-checked, so a FriendInfo built before the play module
            // or social logic exists just skips the recent-list sync.
            if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.SocialLogic != null && CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo != null)
            {
                FriendInfo temp = null;
                // The linear search stops at the first recent entry with the same RoleId, so a
                // later duplicate in the list is not updated.
                for(int i = 0; i < CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo.Count; ++i)
                {
                    if(CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].RoleId == this.RoleId)
                    {
                        temp = CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo[i];
                        break;
                    }
                }
                if (temp != null)
                {
                    // Only IsOnline is copied into the existing recent entry, and its other fields
                    // keep their old values; the refresh event then gets this role id and false.
                    temp.IsOnline = this.IsOnline;
                    if(CGameMaster.Instance.MoudlePlay.SocialLogic.EventFreshMainFriendPrivateChat != null)
                        CGameMaster.Instance.MoudlePlay.SocialLogic.EventFreshMainFriendPrivateChat(this.RoleId, false);
                }
            }
            this.lastTime = friendData.lastTime;
        }

        //for Recent add
        public FriendInfo(CLogicSocial.CPrivateChatRoleInfo aCPrivateChatRoleInfo, int favor)
        {
            // The private-chat record fills only part of the fields; Viplevel, Weight, HomeId,
            // TeamId and the team fields keep their defaults, and IsOnline is set to true whatever
            // the real status is.
            this.RoleId = aCPrivateChatRoleInfo.m_nRoleId;
            this.Name = aCPrivateChatRoleInfo.m_strFromName;
            this.Sex = (int)aCPrivateChatRoleInfo.m_nFromSex;
            this.Career = aCPrivateChatRoleInfo.m_nRoleCareer;
            this.Level = aCPrivateChatRoleInfo.m_nLevelNum;
            this.Peaklevel = aCPrivateChatRoleInfo.m_nPeakLevelNum;
            this.Power = aCPrivateChatRoleInfo.m_nGsValue;
            // The chat record's union name is stored in HomeName.
            this.HomeName = aCPrivateChatRoleInfo.m_strUnionName;
            this.IsOnline = true;
            this.nFavor = favor;

            this.CampType = (E_Camp)aCPrivateChatRoleInfo.m_nFromCampId;
            this.nHonorLevel = aCPrivateChatRoleInfo.m_nHonorLevel;
            this.lastTime = aCPrivateChatRoleInfo.lastTime;
        }
    }

    public class CEnemyInfo
    {
        public int EnemyId;
        public long TrackTime;
        public int MapId;
        public string EnemyName;
    }

    // 收到赠送消息对象
    public class ReceiveGiftInfo
    {
        // 收到的物品
        public CItemBaseInfo aReceiveGiftItem;
        // 赠送玩家名称
        public string strPayOutGiftPlayerName;
        // 接受礼物玩家名字
        public string strReceiveGiftPlayerName;
        // 赠送的文字
        public string strPayOutTalk;
        //赠送的标识
        public string strID;
        // 性别
        public E_Sex m_eSex;

        public ReceiveGiftInfo(SReceivedNoneItemGiftMsg1686 info)
        {
            strPayOutGiftPlayerName = info.senderName;
            m_eSex = (E_Sex)info.sex;
            // The item is built from giftId and its count is then overwritten with giftNum; strID,
            // the receiver name and strPayOutTalk stay null on this path.
            aReceiveGiftItem = new CNormalItemInfo(info.giftId, false);
            aReceiveGiftItem.nCount = info.giftNum;
        }

        public ReceiveGiftInfo(MailInfo info)
        {
            this.strID = info.mailId;
            this.strReceiveGiftPlayerName = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
            this.strPayOutGiftPlayerName = info.giverName;
            // Normal items are checked before equipment, so a mail with both keeps only
            // itemInfo[0]; a mail with neither leaves aReceiveGiftItem null.
            if (info.itemInfo != null && info.itemInfo.Count > 0)
            {
                aReceiveGiftItem = new CNormalItemInfo(info.itemInfo[0]);
            }
            else if (info.equipItem != null && info.equipItem.Count > 0)
            {
                aReceiveGiftItem = new CEquipItemInfo(info.equipItem[0]);
            }
            // Non-empty plain content is used as is; otherwise the text is built from a text-table
            // template plus mailContentStr.
            if (!string.IsNullOrEmpty(info.mailNormalContent))
            {
                this.strPayOutTalk = info.mailNormalContent;
            }
            else
            {
                System.Text.StringBuilder content = new System.Text.StringBuilder();

                if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(info.mailContentId) && info.mailContentParm != null)
                {
                    try
                    {
                        // The parameter list is sorted in place by index so that {0}, {1}, ...
                        // line up; for example, indices 2,0,1 become 0,1,2. This reorders the
                        // mail's own list.
                        info.mailContentParm.Sort((a, b) => { return a.index.CompareTo(b.index); });
                        string[] conParms = new string[info.mailContentParm.Count];
                        for (int i = 0; i < info.mailContentParm.Count; i++)
                        {
                            conParms[i] = CTools.GetStringByTxtParamData(info.mailContentParm[i]);
                        }
                        // string.Format throws when the template refers to more placeholders than
                        // conParms holds. The catch below logs the content id and drops the
                        // template part, and mailContentStr is still appended after it.
                        string tempStr = string.Format(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[info.mailContentId].Txt, conParms);
                        content.Append(tempStr);
                    }
                    catch (Exception e)
                    {
                        LiteCommon.BLog.E("邮件数据拼接失败,拼接字符串ID为" + info.mailContentId);
                    }
                }
                if (info.mailContentStr != null)
                {
                    content.Append(CTools.GetMailContentByLanguage(info.mailContentStr));
                }
                // The two-character sequence backslash-n becomes a real newline, across both the
                // template text and the appended string.
                content.Replace("\\n", "\n");
                this.strPayOutTalk = content.ToString();
            }
        }
    }
}
