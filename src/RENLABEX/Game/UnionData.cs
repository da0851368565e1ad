/*
 * Client-side guild state, filled from server messages and then kept current by setters as update
 * messages arrive. CUnionInfo is built from either a detailed or a summary message and later
 * refreshed by SetDynamicInfo, SetPositionInfo and the voice list setters, so a constructor must
 * run before any of them. The voice anchor setter compares the local player's anchor status before
 * and after each update and opens a prompt only when it flips. SetDynamicInfo also recomputes the
 * login-award red point. The smaller classes copy one message each into read-only properties for
 * territory, member, dragon team, rescue request and join request data.
 */
using System.Collections.Generic;
using LiteExtra;
using Object = UnityEngine.Object;
using System;
using RENLABEX.Ui;
using System.Linq;
using RENLABEX.Game;
using UnityEngine;
using message;
using RENLABEX.Data;
namespace RENLABEX.Game
{
    /// <summary>
    /// Guild snapshot held by the client. The two constructors fill different subsets of fields,
    /// and anything a constructor skips keeps its C# default (0, false, null) until a setter writes
    /// it. Lists taken from messages are stored by reference, not copied, so the object and the
    /// message share the same list.
    /// </summary>
    public class CUnionInfo
    {
        #region 成员变量
        #region 基础属性
        /// <summary>
        /// 公会ID
        /// </summary>
        private int m_nUnionId;
        /// <summary>
        /// 公会等级
        /// </summary>
        private int m_nUnionLvl;
        /// <summary>
        /// 公会名字
        /// </summary>
        private string m_strUnionName;

        /// <summary>
        /// 公会阵营类型
        /// </summary>
        private E_Camp m_nCamp;
        #endregion



        #region 动态属性

        /// <summary>
        /// 公会宣言
        /// </summary>
        private string m_strUnionNotice;
        /// <summary>
        /// 公会战力
        /// </summary>
        private int m_nUnionPower;
        /// <summary>
        /// 公会魅力
        /// </summary>
        private int m_nUnionCharm;
        /// <summary>
        /// 公会资金
        /// </summary>
        private int m_nUnionMoney;
        /// <summary>
        /// 公会繁荣度
        /// </summary>
        private int m_nUnionProsperity;
        /// <summary>
        /// 公会活跃度
        /// </summary>
        private int m_nUnionActive;
        /// <summary>
        /// 公会人数
        /// </summary>
        private int m_nUnionMemberNum;
        /// <summary>
        /// 公会票数
        /// </summary>
        private int m_nUnionTicket;
        /// <summary>
        /// 当前玩家职位
        /// </summary>
        private int m_nPlayerJob;
        private int m_nUnionPosition;
        /// <summary>
        /// 会长RoleId
        /// </summary>
        private int m_nPresidentId;
        /// <summary>
        /// 会长名
        /// </summary>
        private string m_strPresidentName;
        /// <summary>
        /// 副会长RoleId
        /// </summary>
        private List<int> m_lSubpresidentIdList;
        /// <summary>
        /// 官员 RoleId
        /// </summary>
        private List<int> m_ltOfficerRoleIds;
        /// <summary>
        /// 会长夫人 RoleId
        /// </summary>
        private List<int> m_ltUnionFirstLadyIds;
        /// <summary>
        /// 会长老公 RoleId
        /// </summary>
        private List<int> m_ltUnionFirstManIds;
        

        /// <summary>
        /// 公会当前在线人数
        /// </summary>
        private int m_nCurrentOnlineNum;
        /// <summary>
        /// 公会语音roomId
        /// </summary>
        private string m_strUnionVoiceId = "";
        /// <summary>
        /// 公会建筑为id表,防止发生建筑以外的bug
        /// </summary>
        private List<CUnionBuildingInfo> m_lUnionBuildingList;
        /// <summary>
        /// 建设令容量
        /// </summary>
        private int m_nMaxUnionMoney;
        /// <summary>
        /// 今日活跃度
        /// </summary>
        private int m_nDayActiveNum;
        /// <summary>
        /// 本周活跃度
        /// </summary>
        private int m_nWeekActiveNum;
        /// <summary>
        /// 每日登录成员数量
        /// </summary>
        private int dayLoginRoleNum;
        /// <summary>
        /// 申请等级
        /// </summary>
        private int m_nLimitLevelJoin;
        /// <summary>
        ///  是否自动接受
        /// </summary>
        private bool m_bIsAutoJoin;
        /// <summary>
        /// 成立时间
        /// </summary>
        private int m_nUnionCreateTime;

        /// <summary>
        /// Set only by the summary-message constructor, so it stays 0 for an instance built from
        /// UnionDetailInfo.
        /// </summary>
        private int m_npowerRankLevel;
        /// <summary>
        /// Set only by the summary-message constructor, like the power rank level above.
        /// </summary>
        private int m_ntechnologyAllLevel;
        /// <summary>
        /// Rebuilt as a new list by both constructors and by every SetDynamicInfo call, one entry
        /// per war flag entry in the message.
        /// </summary>
        private List<CUnionDemonTowerInfo> m_nDemonTowerInfo;
       
        /// <summary>
        /// No message fills this; it changes only through the public SubpresidentCount setter.
        /// </summary>
        private int m_nSubpresidentCount;

        /// <summary>
        /// 公会图标信息
        /// </summary>
        private CUnionIconInfo m_unionIconInfo;

        /// <summary>
        /// 公会战贡献点总和
        /// </summary>
        private int m_nBattleMoney;

        /// <summary>
        /// 弹劾发起人名
        /// </summary>
        private string m_nImpeachmentName;
        /// <summary>
        ///弹劾过期时间
        /// </summary>
        private long m_nImpeachmentEndTime;

        public long SelfJoinUnionTime { get; private set; }

        public int SelfUnionContribution { get; private set; }

        #endregion
        /// <summary>
        /// 当前在线人员语音数据
        /// </summary>
        private List<VoiceUnionMemberInfo> m_ltCurrOnlineMemberInfoList = new List<VoiceUnionMemberInfo>();
        /// <summary>
        /// 主播列表
        /// </summary>
        private List<VoiceUnionMemberInfo> m_ltAnchorInfoList = new List<VoiceUnionMemberInfo>();
        /// <summary>
        /// True when the local player's RoleId matched some entry's spriteId in the latest anchor
        /// list. SetCurrVoiceAnchorList recomputes it and the confirm callback reads it later.
        /// </summary>
        private bool m_bIAmAnchor;
        /// <summary>
        /// Written only through SetCurrVoiceRoomPlayerNum. None of the messages handled here sets
        /// it.
        /// </summary>
        private int m_nCurrVoiceRoomPlayerNum;
        #endregion


        #region 属性

      
       
        public int UnionId
        {
            get
            {
                return m_nUnionId;
            }
        }
        public int UnionLvl
        {
            get
            {
                return m_nUnionLvl;
            }
        }
        
        /// <summary>
        /// One of the three properties here with a public setter, so callers can change the name
        /// without rebuilding the object.
        /// </summary>
        public string UnionName
        {
            get
            {
                return m_strUnionName;
            }
            set
            {
                m_strUnionName = value;
            }
        }
        public E_Camp UniobCamp
        {
            get
            {
                return m_nCamp;
            }
        }
        public string UnionNotice
        {
            get
            {
                return m_strUnionNotice;
            }
        }
        public int UnionPower
        {
            get
            {
                return m_nUnionPower;
            }
        }
        public int UnionCharm
        {
            get
            {
                return m_nUnionCharm;
            }
        }
        /// <summary>
        /// Writable by callers, and also overwritten by the next SetDynamicInfo with the server's
        /// money value, so any change a caller makes here lasts only until that update.
        /// </summary>
        public int UnionMoney
        {
            get
            {
                return m_nUnionMoney;
            }
            set
            {
                m_nUnionMoney = value;
            }
        }
        public int UnionActive
        {
            get
            {
                return m_nUnionActive;
            }
        }
        public int UnionMemberNum
        {
            get
            {
                return m_nUnionMemberNum;
            }
        }
        public int PlayerJob
        {
            get
            {
                return m_nPlayerJob;
            }
        }
        public int PresidentId
        {
            get
            {
                return m_nPresidentId;
            }
        }
        public string PresidentName
        {
            get
            {
                return m_strPresidentName;
            }
        }
        /// <summary>
        /// Holds the list object from the last constructor or SetPositionInfo message. It is null
        /// after the summary constructor, and a caller that edits it edits the stored state.
        /// </summary>
        public List<int> UnionSubpresidentIdList
        {
            get
            {
                return m_lSubpresidentIdList;
            }
        }
        /// <summary>
        /// Like the vice-chairman list, these three lists are null after the summary constructor
        /// and are replaced wholesale by SetPositionInfo.
        /// </summary>
        public List<int> UnionOfficerRoleIdsList { get {return m_ltOfficerRoleIds;} }
        public List<int> UnionUnionFirstLadyIdList { get { return m_ltUnionFirstLadyIds; } }
        public List<int> UnionUnionFirstManIdList { get { return m_ltUnionFirstManIds; } }
        /// <summary>
        /// Null after the summary constructor until SetUnionIconInfo is called. The detailed
        /// constructor builds it from the message's head info.
        /// </summary>
        public CUnionIconInfo UnionIconInfo
        {
            get
            {
                return m_unionIconInfo;
            }
        }
        /// <summary>
        /// Empty, not null, after the summary constructor. The detailed constructor fills it from
        /// buildInfo and drops null entries.
        /// </summary>
        public List<CUnionBuildingInfo> UnionBuildingList { get { return m_lUnionBuildingList; } }
        public int UnionProsperity
        {
            get
            {
                return m_nUnionProsperity;
            }
        }
        /// <summary>
        /// Taken from curMemberNum, distinct from UnionMemberNum, which is the total member count.
        /// </summary>
        public int CurrentOnlineNum { get { return m_nCurrentOnlineNum; } }
        public int UnionTicket { get { return m_nUnionTicket; } }
        public int UnionMaxUnionMoney { get { return m_nMaxUnionMoney; } }
        public int UnionDayActiveNum { get { return m_nDayActiveNum; } }
        public int UnionWeekActiveNum { get { return m_nWeekActiveNum; } }
        public int DayLoginRoleNum { get { return dayLoginRoleNum; } }
        public int UnionPosition { get { return m_nUnionPosition; } }
        public int NLimitLevelJoin { get { return m_nLimitLevelJoin; } }
        public bool BIsAutoJoin { get { return m_bIsAutoJoin; } }
        public int UnionCreateTime { get { return m_nUnionCreateTime; } }
        public int PowerRankLevel { get { return m_npowerRankLevel; } }
        public int TechnologyAllLevel { get {return m_ntechnologyAllLevel; } }
        /// <summary>
        /// Starts as an empty string and only the detailed constructor replaces it with the
        /// message's vid, so a summary-built instance keeps the initial value.
        /// </summary>
        public string UnionVoiceId { get { return m_strUnionVoiceId; } }
        public bool IAmAnchor { get { return m_bIAmAnchor; } }
        public int CurrVoiceRoomPlayerNum { get { return m_nCurrVoiceRoomPlayerNum; } }
        public int BattleMoney
        {
            get
            {
                return m_nBattleMoney;
            }
        }
        public string ImpeachmentName
        {
            get { return m_nImpeachmentName; }
        }
        /// <summary>
        /// Set only by SetDynamicInfo, together with the impeachment initiator name above it.
        /// </summary>
        public long ImpeachmentEndTime
        {
            get { return m_nImpeachmentEndTime; }
        }

        /// <summary>
        /// Both voice lists start as empty lists. Their setters clear and refill the same list
        /// objects, so a reference taken from these properties sees later contents.
        /// </summary>
        public List<VoiceUnionMemberInfo> AnchorList { get { return m_ltAnchorInfoList; } }
        public List<VoiceUnionMemberInfo> OnlineMemberInfoList { get { return m_ltCurrOnlineMemberInfoList; } }
        /// <summary>
        /// Plain stored value with no message source; whatever a caller last assigned is returned.
        /// </summary>
        public int SubpresidentCount
        {
            get
            {
                return m_nSubpresidentCount;
            }
            set
            {
                m_nSubpresidentCount = value;
            }
        }
        /// <summary>
        /// Linear scan of the current anchor list comparing spriteId with the given id. It returns
        /// false on an empty list. SetCurrVoiceAnchorList compares the same spriteId field with a
        /// RoleId, so callers pass a role id here.
        /// </summary>
        public bool CheckPlayerIsAnchor(int nSpriteId)
        {
            for (int i = 0; i < AnchorList.Count; i++)
            {
                if (AnchorList[i].spriteId == nSpriteId)
                {
                    return true;
                }
            }
            return false;
        }
        public void SetCurrVoiceRoomPlayerNum(int nNum)
        {
            m_nCurrVoiceRoomPlayerNum = nNum;
        }
        /// <summary>
        /// Replaces the online voice member list in place: clear it, then wrap each
        /// VoiceUnionMember in a new VoiceUnionMemberInfo via SetInfo, keeping the message order
        /// and any duplicates. An empty input leaves the list empty, and a null input throws when
        /// Count is read.
        /// </summary>
        public void SetCurrOnlineMemberList(List<VoiceUnionMember> list)
        {
            if(m_ltCurrOnlineMemberInfoList != null)
            {
                m_ltCurrOnlineMemberInfoList.Clear();
            }
            else
            {
                m_ltCurrOnlineMemberInfoList = new List<VoiceUnionMemberInfo>();
            }
            VoiceUnionMemberInfo info = null;
            for (int i = 0; i < list.Count; i++)
            {
                info = new VoiceUnionMemberInfo();
                info.SetInfo(list[i]);
                m_ltCurrOnlineMemberInfoList.Add(info);
            }
        }
        /// <summary>
        /// Rebuilds the anchor list the same way as the online list and recomputes whether the
        /// local player is an anchor. Only a change in that status has side effects. Example:
        /// isBefore false and the new list holds the player's RoleId, so m_bIAmAnchor becomes true,
        /// the voice role type is refreshed and the ask box opens. If the same list arrives again,
        /// both values are true and nothing more happens.
        /// </summary>
        public void SetCurrVoiceAnchorList(List<VoiceUnionMember> list)
        {
            if (m_ltAnchorInfoList != null)
            {
                m_ltAnchorInfoList.Clear();
            }
            else
            {
                m_ltAnchorInfoList = new List<VoiceUnionMemberInfo>();
            }
            VoiceUnionMemberInfo info = null;
            // The old status must be captured before the reset on the next line, or the change
            // check at the end would compare the new value with itself.
            bool isBefore = m_bIAmAnchor;
            // Reset first so the loop can only turn it true on a match. Without it, a player
            // dropped from the anchor list would stay marked as anchor.
            m_bIAmAnchor = false;
            for (int i = 0; i < list.Count; i++)
            {
                info = new VoiceUnionMemberInfo();
                info.SetInfo(list[i]);
                m_ltAnchorInfoList.Add(info);
                // A duplicate entry for the local player just sets true again, so duplicates do
                // not affect the result.
                if (info.spriteId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
                {
                    m_bIAmAnchor = true;
                }
            }
            if (isBefore != m_bIAmAnchor)
            {
                // Runs for both directions of the change, before either dialog is shown.
                CGameMaster.Instance.MoudlePlay.SocialLogic.RefreshMyVoiceRoleType();
                if (m_bIAmAnchor)
                {
                    // The confirm callback runs later, when the button is pressed, and reads
                    // m_bIAmAnchor at that time. If another anchor list arrived meanwhile and
                    // removed the player, only the notice is shown and the mic, speaker and room
                    // steps below are skipped.
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90098961),()=> {
                        Debug.Log("点击确认按钮");
                        if (!m_bIAmAnchor)
                        {
                            CGameMaster.Instance.MoudlePlay.ShowNotice(90098994);
                            return;
                        }
                        // Each step checks the current state first, so a mic or speaker that is
                        // already on is left as is and not switched again.
                        if(!CGameMaster.Instance.MoudlePlay.SocialLogic.GetMicState())
                        {
                            CGameMaster.Instance.MoudlePlay.SocialLogic.OpenMic();
                        }
                        if(!CGameMaster.Instance.MoudlePlay.SocialLogic.GetSpeaker())
                        {
                            CGameMaster.Instance.MoudlePlay.SocialLogic.OpenSpeaker();
                        }
                        // Joins the guild voice room only when the current room type is something
                        // other than Union, so a player already in that room does not join it a
                        // second time.
                        if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType() != CLogicSocial.E_RoomType.Union)
                        {
                            CGameMaster.Instance.MoudlePlay.SocialLogic.JoinCurrUnionRoom();
                        }
                    },null);
                }
                else
                {
                    // Losing anchor status shows only a one-button notice. This method does not
                    // switch the mic, speaker or room back.
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(CTools.GetTextByStrID(90098962));
                }
            }
        }
        /// <summary>
        /// SetDynamicInfo assigns a new list each time, so a reference fetched earlier keeps the
        /// old entries and does not see updates.
        /// </summary>
        public List<CUnionDemonTowerInfo> DemonTowerInfo
        {
            get
            {
                return m_nDemonTowerInfo;
            }
        }
        #endregion


        
        /// <summary>
        /// Builds the full snapshot. It reads msg.dynamicInfo repeatedly, so a message without
        /// dynamic info throws here. Role-id lists are shared with the message. Power rank level
        /// and technology level stay 0 because this message path does not set them.
        /// </summary>
        public CUnionInfo(  UnionDetailInfo msg )
        {
            m_nUnionId = msg.unionId;
            m_nUnionLvl = msg.unionLevel;
            m_strUnionName = msg.unionName;
            m_strUnionNotice = msg.dynamicInfo.uninoNotice;
            m_nUnionPower = msg.dynamicInfo.battlePower;
            m_nUnionMoney = msg.dynamicInfo.money;
            m_nUnionActive = msg.dynamicInfo.activeNum;
            m_nUnionMemberNum = msg.dynamicInfo.memberNum;
            m_nPlayerJob = msg.myJob;
            m_nPresidentId = msg.chairmanRoleId;
            m_strPresidentName = msg.chairmanName;
            m_lSubpresidentIdList = msg.viceChairmanRoleIds;
            m_ltOfficerRoleIds = msg.officerRoleIds;
            m_ltUnionFirstLadyIds = msg.womanRoleIds;
            m_ltUnionFirstManIds = msg.manRoleIds;
            m_nMaxUnionMoney = msg.dynamicInfo.preserveMoney;
            m_nDayActiveNum = msg.dynamicInfo.dayActiveNum;
            m_nWeekActiveNum = msg.dynamicInfo.weekActiveNum;
            dayLoginRoleNum = msg.dynamicInfo.dayLoginRoleNum;
            m_strUnionVoiceId = msg.vid;
            // A fresh list is made even if the message has no buildings, so UnionBuildingList is
            // never null after this constructor.
            m_lUnionBuildingList = new List<CUnionBuildingInfo>();
            for (int i = 0; i < msg.buildInfo.Count; i++)
            {
                BuildInfo info = msg.buildInfo[i];
                if(info != null)
                    m_lUnionBuildingList.Add(new CUnionBuildingInfo(info));
            }
            m_nCurrentOnlineNum = msg.dynamicInfo.curMemberNum;
            m_nLimitLevelJoin = msg.limitLevelJoin;
            m_bIsAutoJoin = msg.isAutoJoin;
            m_nUnionCreateTime = msg.unionCreateTime;
            // Unlike the building loop above, war flag entries are not null-checked, so every
            // entry, null or not, is passed to the CUnionDemonTowerInfo constructor.
            m_nDemonTowerInfo = new List<CUnionDemonTowerInfo>();
            for (int i = 0; i < msg.dynamicInfo.warFlagInfo.Count; i++)
            {
                CUnionDemonTowerInfo info =new CUnionDemonTowerInfo(msg.dynamicInfo.warFlagInfo[i]);
                m_nDemonTowerInfo.Add(info);
            }
              m_unionIconInfo = new CUnionIconInfo(   msg.headInfo );
        }
        /// <summary>
        /// Builds a lighter snapshot from the summary message. The building list is left empty,
        /// role-id lists and icon info stay null, player job and power stay 0, and the voice id
        /// keeps its empty-string initial value. Only this path sets power rank level and
        /// technology level.
        /// </summary>
        public CUnionInfo( UnionInfo msg )
        {
            m_nUnionId = msg.unionId;
            m_nUnionLvl = msg.level;
            m_strUnionName = msg.name;
            m_strUnionNotice = msg.uninoNotice;
            m_nUnionMoney = msg.money;
            m_nUnionActive = msg.activeNum;
            m_nUnionMemberNum = msg.currentNum;
            m_nPresidentId = msg.chairmanId;
            m_strPresidentName = msg.chairmanName;
            m_nMaxUnionMoney = msg.preserveMoney;
            m_nDayActiveNum = msg.dayActiveNum;
            m_nWeekActiveNum = msg.weekActiveNum;   
            dayLoginRoleNum = msg.dayLoginRoleNum;
            m_lUnionBuildingList = new List<CUnionBuildingInfo>();
            m_nLimitLevelJoin = msg.limitLevelJoin;
            m_bIsAutoJoin = msg.isAutoJoin;
            m_npowerRankLevel = msg.powerRankLevel;
            m_ntechnologyAllLevel = msg.technologyAllLevel;
            m_nDemonTowerInfo = new List<CUnionDemonTowerInfo>();
            for (int i = 0; i < msg.warFlagInfo.Count; i++)
            {
                CUnionDemonTowerInfo info = new CUnionDemonTowerInfo(msg.warFlagInfo[i]);
                m_nDemonTowerInfo.Add(info);
            }
        }
        /// <summary>
        /// Updates the notice alone. A later SetDynamicInfo overwrites it with the server's notice.
        /// </summary>
        public void SetNotice( string notice )
        {
            m_strUnionNotice = notice;
        }
        /// <summary>
        /// Overwrites every dynamic field from the update message, including level. It is the only
        /// place that sets guild battle money and the impeachment name and end time. The war flag
        /// list is replaced by a new list, and then the login-award red point is updated.
        /// </summary>
        public void SetDynamicInfo( UnionDynamicInfo info )
        {
            m_strUnionNotice = info.uninoNotice;
            m_nUnionPower = info.battlePower;
            m_nUnionMoney = info.money;
            m_nUnionActive = info.activeNum;
            m_nUnionMemberNum = info.memberNum;
            m_nCurrentOnlineNum = info.curMemberNum;
            m_nUnionLvl = info.level;
            m_nMaxUnionMoney = info.preserveMoney;
            m_nDayActiveNum = info.dayActiveNum;
            m_nWeekActiveNum = info.weekActiveNum;
            dayLoginRoleNum = info.dayLoginRoleNum;
            m_nBattleMoney = info.unionGold;
            m_nImpeachmentName = info.impeachmentName;
            m_nImpeachmentEndTime = info.impeachmentEndTime;
            m_nDemonTowerInfo = new List<CUnionDemonTowerInfo>();
            for (int i = 0; i < info.warFlagInfo.Count;i++)
            {
                CUnionDemonTowerInfo dinfo = new CUnionDemonTowerInfo(info.warFlagInfo[i]);
                m_nDemonTowerInfo.Add(dinfo);
            }
            // Recomputed only while the red point is off, so this method can turn it on but never
            // turns it off. Example: with NeedPersonNum 10, DayLoginRoleNum 12 and awards not all
            // received, isShow is true and the point is switched on.
            if (!CGameMaster.Instance.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.UnionLoginAward))
            {
                // The count is read from LogicUnion.playerUnionInfo, not from this instance's
                // field just written above. The new value takes part only when this object is that
                // same playerUnionInfo.
                bool isShow = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.DayLoginRoleNum >=
                              CGameMaster.Instance.MoudlePlay.LogicUnion.NeedPersonNum &&
                              !CGameMaster.Instance.MoudlePlay.LogicUnion.AlreadyReceivedAllAwards();
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionLoginAward, isShow);
            }
        }
        /// <summary>
        /// Stores the given object as is, so later changes to it by the caller show through
        /// UnionIconInfo.
        /// </summary>
        public void SetUnionIconInfo(CUnionIconInfo IconInfo)
        {
            m_unionIconInfo = IconInfo;
        }
        /// <summary>
        /// Applies a job change. The player's own job is updated only when isSelf is true, but the
        /// chairman and all role-id lists are replaced for any member's change. For the player's
        /// own change, the union dungeon grade event is also fired with the current grade data.
        /// </summary>
        public void SetPositionInfo( BChangeUnionJobMsg366 msg , bool isSelf)
        {
            if(isSelf)
                m_nPlayerJob = msg.job;
            m_nPresidentId = msg.chairmanId;
            m_strPresidentName = msg.chairmanName;
            m_lSubpresidentIdList = msg.viceChairmanRoleIds;
            m_ltOfficerRoleIds = msg.officerRoleIds;
            m_ltUnionFirstLadyIds = msg.womanRoleIds;
            m_ltUnionFirstManIds = msg.manRoleIds;
            // Each link in the chain is null-checked, so the event fires only when the dungeon
            // logic, the union dungeon logic and a subscriber all exist. Otherwise the step is
            // skipped with no error.
            if (isSelf&& CGameMaster.Instance.MoudlePlay.LogicDungeon!=null&& CGameMaster.Instance.MoudlePlay.LogicDungeon.UnionDungeonLogic!=null&& CGameMaster.Instance.MoudlePlay.LogicDungeon.UnionDungeonLogic.EventRefilshDungeonGradeData!=null)
            {
                CGameMaster.Instance.MoudlePlay.LogicDungeon.UnionDungeonLogic.EventRefilshDungeonGradeData(CGameMaster.Instance.MoudlePlay.LogicDungeon.UnionDungeonLogic.m_aWorlddungeonGradeData);
            }
        }
        /// <summary>
        /// Returns null when the list is null or no building has the id. After the summary
        /// constructor the list is empty, so every lookup returns null until something fills it.
        /// </summary>
        public CUnionBuildingInfo GetUnionBuildingInfo( int buildingId )
        {
            if (UnionBuildingList == null)
            {
                return null;
            }
            for (int i = 0; i < UnionBuildingList.Count;i++ )
            {
                CUnionBuildingInfo tempInfo = UnionBuildingList[i];
                // The first match wins, and null entries are skipped.
                if( (tempInfo != null)&&(tempInfo.m_nBuildingId == buildingId) )
                {
                    return tempInfo;
                }
            }
            return null;
        }
        /// <summary>
        /// Builds the position list from configuration alone and does not read any guild state.
        /// Each id in position_choose is looked up in the UnionPositionData table in config order.
        /// Ids missing from the table are skipped, and an id repeated in the config gives a
        /// repeated entry.
        /// </summary>
        public List<UnionPositionData> GetUnionAllPositionDatas()
        {
            List<UnionPositionData> dataList = new List<UnionPositionData>();
            for (int i = 0; i < UnionConfigData.GetData().position_choose.Length; i++)
            {
                UnionPositionData data = null;
                if (AData<UnionPositionData>.Dict.TryGetValue(UnionConfigData.GetData().position_choose[i], out data))
                {
                    dataList.Add(data);
                }
            }
            return dataList;
        }

        /// <summary>
        /// Changes only the local copy of the join settings. Nothing is sent from here.
        /// </summary>
        public void SetJoinLimit(int level, bool autoJoin)
        {
            m_bIsAutoJoin =autoJoin;
            m_nLimitLevelJoin = level;
        }
    }
    /// <summary>
    /// 城池数据
    /// </summary>
    public class CUnionHomeLandInfo
    {
        /// <summary>
        /// Copies a territory message. The building list is created on the first call and then
        /// cleared and refilled on every call, so the BuildingInfo reference stays the same. Null
        /// building entries are dropped, and before the first call BuildingInfo is null.
        /// </summary>
        public void SetupUnionTerritoryInfo( SReponseUnionBaseMsg560 _gamedata )
        {
            m_nUnionId = _gamedata.unionId;
            // The raw state integer is cast straight to E_UnionStatus. C# accepts any value here,
            // including one with no named member.
            m_nUnionStatus = (E_UnionStatus)_gamedata.state;
            m_nVisitorCount = _gamedata.visitNum;
            m_nUnionTicket = _gamedata.ticket;
            m_nUnionForex = _gamedata.foreignMoney;
            m_nUnionPosition = _gamedata.position;
            if (m_nBuildingInfo == null)
                m_nBuildingInfo = new List<CUnionBuildingInfo>();
            m_nBuildingInfo.Clear();
            for (int i = 0; i < _gamedata.buildInfo.Count; i++)
            {
                BuildInfo info = _gamedata.buildInfo[i];
                if (info != null)
                    m_nBuildingInfo.Add(new CUnionBuildingInfo(info));
            }
        }

        /// <summary>
        /// 公会ID
        /// </summary>
        private int m_nUnionId;
        /// <summary>
        /// 城池状态
        /// </summary>
        private E_UnionStatus m_nUnionStatus;
        /// <summary>
        /// 拜访人数
        /// </summary>
        private int m_nVisitorCount;
        /// <summary>
        /// 公会票数
        /// </summary>
        private int m_nUnionTicket;
        /// <summary>
        /// 公会外汇
        /// </summary>
        private int m_nUnionForex;
        /// <summary>
        /// 商会等级
        /// </summary>
        private int m_nUnionPosition;

        /// <summary>
        /// 公会建筑
        /// </summary>
        private List<CUnionBuildingInfo> m_nBuildingInfo;

   
        #region 属性
        public int UnionId { get { return m_nUnionId; } }
        public E_UnionStatus UnionStatus { get { return m_nUnionStatus; } }
        public int VisitorCount { get { return m_nVisitorCount; } }
        /// <summary>
        /// Ticket and position have public setters, so callers can change them locally. The next
        /// SetupUnionTerritoryInfo overwrites both.
        /// </summary>
        public int UnionTicket { get { return m_nUnionTicket; } set { m_nUnionTicket = value; } }
        public int UnionForex { get { return m_nUnionForex; } }
        public int UnionPosition { get { return m_nUnionPosition; } set { m_nUnionPosition = value; } }
        public List<CUnionBuildingInfo> BuildingInfo { get { return m_nBuildingInfo; } }
        #endregion
    }
    /// <summary>
    /// One guild member. It is filled either fully from UnionMemberInfo, partly from TranerInfo,
    /// or, for the subclass, through SetMemberInfo from a rescue message. Fields that a path does
    /// not touch keep their defaults.
    /// </summary>
    public class CUnionMemberInfo
    {
        private int m_nRoleId;
        private int m_nRoleSex;
        private int m_nRoleCareer;
        private int m_nRoleLvl;
        private int m_nRolePeakLvl;
        private int m_nRoleVip;
        private string m_strRoleName;
        private int m_nRolePosition;
        private int m_nRolePower;
        private int m_nRoleWeekContribution;
        private int m_nRoleTotalContribution;
        private bool m_bRoleIsOnLine;
        private int m_nTeamId;
        private E_Camp m_CampType;
        /// <summary>
        /// 玩家历史活跃度
        /// </summary>
        private int m_nActiveNum;
        /// <summary>
        /// 玩家一周活跃度
        /// </summary>
        private int m_nWeekActiveNum;
        /// <summary>
        /// 玩家加入时间
        /// </summary>
        private int m_nJoinTime;
        /// <summary>
        /// 周积极度
        /// </summary>
        private List<int> m_ltWeekParticipation;
        /// <summary>
        /// 转生次数
        /// </summary>
        private int m_nTranNum;
        /// <summary>
        /// 战力榜等级
        /// </summary>
        private int m_nHonorLevel;
        /// <summary>
        /// 组队目标Id
        /// </summary>
        private int m_nTeamTargetId;
        /// <summary>
        /// 玩家组队状态
        /// </summary>
        private int m_nTeamState;
        /// <summary>
        /// 龙组名
        /// </summary>
        private string m_nDragonTeamName;
        private int m_nVipLv;

        #region 成员属性
        public int RoleId
        {
            get
            {
                return m_nRoleId;
            }
        }
        public int RoleSex
        {
            get
            {
                return m_nRoleSex;
            }
        }
        public int RoleCareer
        {
            get
            {
                return m_nRoleCareer;
            }
        }
       
        public int RoleLvl
        {
            get
            {
                return m_nRoleLvl;
            }
        }
       
        public int RolePeakLvl
        {
            get
            {
                return m_nRolePeakLvl;
            }
        }
       
        public int RoleVip
        {
            get
            {
                return m_nRoleVip;
            }
        }
       
        public string RoleName
        {
            get
            {
                return m_strRoleName;
            }
        }
        
        public int RolePosition
        {
            get
            {
                return m_nRolePosition;
            }
        }
       
        public int RolePower
        {
            get
            {
                return m_nRolePower;
            }
        }
        
        public int RoleWeekContribution
        {
            get
            {
                return m_nRoleWeekContribution;
            }
        }
        
        public int RoleTotalContribution
        {
            get
            {
                return m_nRoleTotalContribution;
            }
        }
        
        public bool RoleIsOnLine
        {
            get
            {
                return m_bRoleIsOnLine;
            }
        }
        
        public int RoleTeamId
        {
            get
            {
                return m_nTeamId;
            }
        }
        public E_Camp CampType { get { return m_CampType; } }
        /// <summary>
        /// Filled only by the UnionMemberInfo constructor, so it is 0 for objects built any other
        /// way.
        /// </summary>
        public long OfflineTime { get; private set; }
        public int NActiveNum { get { return m_nActiveNum; } }
        public int NWeekActiveNum { get { return m_nWeekActiveNum; } }
        public int NJoinTime { get { return m_nJoinTime; } }

        public List<int> LtWeekParticipation
        {
            get { return m_ltWeekParticipation; }
        }
        public int NTranNum { get {return m_nTranNum; } }
        public int HonorLevel { get { return m_nHonorLevel; } }
        public int TeamTargetId { get { return m_nTeamTargetId; } }
        public int TeamState { get { return m_nTeamState; } }
        public string DragonTeamName { get { return m_nDragonTeamName; } }
        #endregion
        /// <summary>
        /// All fields keep their defaults. CUnionManualHelpInfo's constructor calls this one
        /// implicitly before filling fields through SetMemberInfo.
        /// </summary>
        public CUnionMemberInfo() { }
        
        public CUnionMemberInfo( UnionMemberInfo info )
        {
            m_nRoleId = info.roleId;
            m_nRoleSex = info.sex;
            m_nRoleCareer = info.career;
            m_nRoleLvl = info.level;
            m_nRolePeakLvl = info.peakLevel;
            m_nRoleVip = info.vipLevel;
            m_strRoleName = info.name;
            m_nRolePosition = info.job;
            m_nRolePower = info.battlePower;
            m_nRoleWeekContribution = info.weekDevotion;
            m_nRoleTotalContribution = info.allDevotion;
            m_bRoleIsOnLine = info.isOnLine;
            m_nTeamId = info.teamId;
            // The camp integer is cast to E_Camp without a range check.
            m_CampType = (E_Camp)info.camp;
            m_nActiveNum = info.activeNum;
            m_nWeekActiveNum = info.weekActiveNum;
            m_nJoinTime = info.joinTime;
            // The weekly participation list is the message's own list object, not a copy.
            m_ltWeekParticipation = info.weekParticipation;
            m_nTranNum = info.tranNum;
            m_nHonorLevel = info.powerRankLevel;
            m_nTeamTargetId = info.teamTargetId;
            m_nTeamState = info.joinTeamState;
            m_nDragonTeamName = info.dragonGroupName;
            OfflineTime = info.offlineTime;
            m_nVipLv = info.vipLevel;
        }
        /// <summary>
        /// Partial fill from TranerInfo. Online status is forced to true, and contribution, team,
        /// activity, join time and offline time stay at their defaults.
        /// </summary>
        public CUnionMemberInfo(TranerInfo info)
        {
            m_nRoleId = info.roleId;
            m_nRoleSex = info.sex;
            m_nRoleCareer = info.career;
            m_nRoleLvl = info.level;
            m_nRolePeakLvl = info.peakLevel;
            m_nRoleVip = info.vipLevel;
            m_strRoleName = info.name;
            m_nRolePosition = info.job;
            m_nRolePower = info.battlePower;
            m_CampType = (E_Camp)info.camp;
            m_nTranNum = info.tranNum;
            m_nHonorLevel = info.powerRankLevel;
            m_bRoleIsOnLine = true;
        }
        /// <summary>
        /// Overwrites only id, sex, career, level, peak level, name and power rank level. VIP, job,
        /// power, camp and online status are left as they were.
        /// </summary>
        public void SetMemberInfo(SManualSendHelpInfoMsg1086 info)
        {
            m_nRoleId = info.roleId;
            m_nRoleSex = info.sex;
            m_nRoleCareer = info.career;
            m_nRoleLvl = info.level;
            m_nRolePeakLvl = info.peakLevel;
            m_strRoleName = info.roleName;
            m_nHonorLevel = info.powerRankLevel;
        }
        /// <summary>
        /// Local change to the stored job value only.
        /// </summary>
        public void SetMemberPosition(int newPosition)
        {
            m_nRolePosition = newPosition;
        }
    }
    /// <summary>
    /// Read-only copy of one DragonGroupInfo message. Every field is set once in the constructor
    /// and exposed through a getter with no setter.
    /// </summary>
    public class CUnionDragonTeamInfo
    {
        private string m_groupId;
        public string groupId { get { return m_groupId; } }
        private int m_groupHeadId;
        public int groupHeadId { get { return m_groupHeadId; } }
        private string m_groupName;
        public string groupName { get { return m_groupName; } }
        private int m_grouplevel;
        public int grouplevel { get { return m_grouplevel; } }
        private int m_groupState;
        public int groupState { get { return m_groupState; } }
        private int m_groupSize;
        public int groupSize { get { return m_groupSize; } }
        private int m_leaderId;
        public int leaderId { get { return m_leaderId; } }
        private string m_leaderName;
        public string leaderName { get { return m_leaderName; } }
        private int m_leaderCareerId;
        public int leaderCareerId { get { return m_leaderCareerId; } }
        private int m_leaderCamp;
        public int leaderCamp { get { return m_leaderCamp; } }
        private int m_leaderSex;
        public int leaderSex { get { return m_leaderSex; } }
        private int m_level;
        public int level { get { return m_level; } }
        private int m_peaklevel;
        public int peaklevel { get { return m_peaklevel; } }
        private string m_leaderUnionName;
        public string leaderUnionName { get { return m_leaderUnionName; } }
        private int m_inviteType;
        public int inviteType { get { return m_inviteType; } }
        private int m_icon;
        public int icon { get { return m_icon; } }
        private int m_iconBackGround;
        public int iconBackGround { get { return m_iconBackGround; } }
        private int m_applyState;
        public int applyState { get { return m_applyState; } }
        private int m_leaderPower;
        public int leaderPower { get { return m_leaderPower; } }
        
        public CUnionDragonTeamInfo(DragonGroupInfo msg)
        {
            m_groupId = msg.groupId;
            m_groupHeadId = msg.groupHeadId;
            m_groupName = msg.groupName;
            m_grouplevel = msg.grouplevel;
            m_groupState = msg.groupState;
            m_groupSize = msg.groupSize;
            m_leaderId = msg.leaderId;
            m_leaderName = msg.leaderName;
            m_leaderCareerId = msg.leaderCareerId;
            m_leaderCamp = msg.leaderCamp;
            m_leaderSex = msg.leaderSex;
            m_level = msg.level;
            m_peaklevel = msg.peaklevel;
            m_leaderUnionName = msg.leaderUnionName;
            m_inviteType = msg.inviteType;
            m_icon = msg.icon;
            m_iconBackGround = msg.iconBackGround;
            m_applyState = msg.applyState;
            m_leaderPower = msg.leaderPower;

        }
    }
    /// <summary>
    /// Rescue request entry: member identity fields plus the world id, position and the killer's
    /// names taken from the same message.
    /// </summary>
    public class CUnionManualHelpInfo : CUnionMemberInfo
    {
        //枷锁的坐标
        private int m_nWorldId;
        private Vector2 m_aPos;
        private string m_strKillerName;
        private string m_strKillerUnionName;
        
        #region 成员属性
        public int WorldId { get { return m_nWorldId; } }
        public Vector2 Pos { get { return m_aPos; } }
        public string KillerName { get { return m_strKillerName; } }
        public string KillerUnionName { get { return m_strKillerUnionName; } }
        #endregion
        public CUnionManualHelpInfo(SManualSendHelpInfoMsg1086 info)
        {
            // Fills the inherited identity fields through the base helper. VIP level, job, power
            // and camp therefore stay at their defaults for these entries.
            SetMemberInfo(info);
            m_nWorldId = info.worldId;
            // The message position is copied into a new Unity Vector2 of floats, and a message
            // with no pos throws here.
            m_aPos = new Vector2(info.pos.x, info.pos.y);
            m_strKillerName = info.killerName;
            // The message's unionName is stored as the killer's guild name, not as the helped
            // member's guild.
            m_strKillerUnionName = info.unionName;
        }
    }
    /// <summary>
    /// 公会申请信息
    /// </summary>
    public class CUnionApplyInfo
    {
        #region 成员变量
        private int m_nRoleId = 0;
        private int m_nRoleLvl = 0;
        private int m_nRolePeakLvl = 0;
        private int m_nRoleVip = 0;
        private string m_strRoleName;
        private int m_nRolePower = 0;
        private int m_nRoleCareer = 0;
        private int m_nRoleSex = 0;
        private int m_nApplyTime = 0;
        private int m_nRoleCamp;
        /// <summary>
        /// 战力榜等级
        /// </summary>
        private int m_nHonorLevel;
        #endregion
        #region 成员属性
        public int RoleId
        {
            get
            {
                return m_nRoleId;
            }
        }
        public int RoleLvl
        {
            get
            {
                return m_nRoleLvl;
            }
        }
        public int RolePeakLvl
        {
            get
            {
                return m_nRolePeakLvl;
            }
        }
        public int RoleVip
        {
            get
            {
                return m_nRoleVip;
            }
        }
        public string RoleName
        {
            get
            {
                return m_strRoleName;
            }
        }
        public int RolePower
        {
            get
            {
                return m_nRolePower;
            }
        }
        public int RoleCareer
        {
            get
            {
                return m_nRoleCareer;
            }
        }
        public int RoleSex
        {
            get
            {
                return m_nRoleSex;
            }
        }
        public int RoleApplyTime
        {
            get
            {
                return m_nApplyTime;
            }
        }

        public int RoleCamp
        {
            get
            {
                return m_nRoleCamp;
            }
        }

        public int HonorLevel { get { return m_nHonorLevel; } }
        #endregion
        /// <summary>
        /// Copies one join request. Camp is kept as a plain int here, while CUnionMemberInfo
        /// converts its camp to E_Camp, and the request's createTime becomes RoleApplyTime.
        /// </summary>
        public CUnionApplyInfo(ApplyMemberInfo info)
        {
            m_nRoleId = info.roleId;
            m_nRoleLvl = info.level;
            m_nRolePeakLvl = info.peakLevel;
            m_nRoleVip = info.vipLevel;
            m_strRoleName = info.name;
            m_nRolePower = info.battlePower;
            m_nRoleCareer = info.career;
            m_nRoleSex = info.sex;
            m_nApplyTime = info.createTime;
            m_nRoleCamp = info.campId;
            m_nHonorLevel = info.powerRankLevel;
        }
    }
}
