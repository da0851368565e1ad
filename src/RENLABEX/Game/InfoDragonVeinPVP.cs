/*
 * Holds client-side state for a union-versus-union mode: per-role stats and rewards copied from
 * DragonRoleInfo messages, MVP and points summaries, and the live battle record in
 * CDragonVeinInfoBattle. The battle record tracks the stage, raising EventStageChange when it
 * changes, along with capture targets, union ids and timers, and a leader election. The election
 * runs in this order: SetUpLeaderInfos rebuilds the candidate list and the local vote from message
 * 484, RefreshLeaderInfos updates vote counts from 488, and SetSelectDoneLeaderInfos records the
 * winner from 486. Both SetUpLeaderInfos, when a leader id is set, and SetSelectDoneLeaderInfos
 * call SetLeaderInfoWithLeaderId to mark each candidate's Job. Release resets most of the battle
 * state and is also run by the constructor.
 */
using message;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
namespace RENLABEX.Game
{
    public class CDragonVeinSelectTargetInfo
    {
        public E_DragonVeinChangeTarget CurrTragetType;
        public int SpriteId;
    }
    /// <summary>
    /// Plain counters with no logic; they are filled and read by code that uses
    /// DragonVeinPointsRankInfo.
    /// </summary>
    public class CDragonVeinPointsRankInfo
    {
        public int OwnerKillsCount;
        public int EnemyKillsCount;

        public int KillNum;
        public int DeadNum;
        public int HelpKillNum;
        public int Points;
    }

    /// <summary>
    /// One role's profile and match stats. The message constructor copies every field, while the
    /// parameterless one leaves every field at its default, so AwardItems and Avatar are null until
    /// set.
    /// </summary>
    public class CDragonRoleInfo
    {
        private int m_nRoleId;
        private string m_strName;
        private int m_nCareer;
        private int m_nCamp;
        private string m_strUnionName;
        private int m_nCompower;
        private CAvatar m_Avatar;
        private E_Sex m_nSex;
        private int m_nKillNum;             // 击杀人数
        private int m_nDeadNum;             // 死亡次数
        private int m_nHelpKillNum;         // 助攻次数
        private int m_nContKillNum;         // 连杀次数
        private int m_nRank;                // 排名
        private int m_nPoint;               // 最终得分
        private List<ItemNeed> m_ltitems;
        private int m_nSelectLeaderNum;
        private int m_nLeaderWinRatio;
        private int m_nBeSelectNum;
        private int m_nUnionId;
        private E_AttackStateType m_nIsAttack;
        private int m_powerRankLevel;
        /// <summary>
        /// MvpType and Job are never read from the message; Job is assigned by
        /// SetLeaderInfoWithLeaderId, and MvpType only through its setter.
        /// </summary>
        E_DragonVeinMvpType m_eMvpType;
        E_DragonVeinRoleJob m_eJob;
        public CDragonRoleInfo(DragonRoleInfo msg)
        {
            m_nRoleId = msg.roleId;
            m_strName = msg.name;
            m_nCareer = msg.career;
            m_nCamp = msg.camp;
            m_strUnionName = msg.unionName;
            m_nCompower = msg.compower;
            // Sex and isAttack are cast from int without a range check, so a value with no
            // matching enum member is kept as that raw number.
            m_nSex = (E_Sex)msg.sex;
            m_nKillNum = msg.killNum;//击杀人数
            m_nDeadNum = msg.deadNum;           // 死亡次数
            m_nHelpKillNum = msg.helpKillNum;         // 助攻次数
            m_nContKillNum = msg.contKillNum;         // 连杀次数
            m_nRank = msg.rank;
            m_nPoint = msg.point;               // 得分
            m_nSelectLeaderNum = msg.selectLeaderNum;
            m_nLeaderWinRatio = msg.leaderWinRatio;
            m_nBeSelectNum = msg.beSelectNum;
            m_nUnionId = msg.unionId;
            m_nIsAttack = (E_AttackStateType)msg.isAttack;
            m_powerRankLevel = msg.powerRankLevel;
            if (m_ltitems == null)
            {
                m_ltitems = new List<ItemNeed>();
            }
            else
            {
                m_ltitems.Clear();
            }
            // Each message item becomes an ItemNeed of (itemId, num), in message order; msg.items
            // must not be null.
            for (int i = 0; i < msg.items.Count; i++)
            {
                m_ltitems.Add(new RENLABEX.Data.ItemNeed(msg.items[i].itemId, msg.items[i].num));
            }
            // A new avatar is built from the message each time, so roles never share a CAvatar.
            m_Avatar = new CAvatar();
            m_Avatar.GetAvatarListByMessage(msg.avatar);
        }

        public CDragonRoleInfo()
        {
        }

        public int RoleId
        {
            get { return m_nRoleId; }
            set { m_nRoleId = value; }
        }
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }
        public int Career
        {
            get { return m_nCareer; }
            set { m_nCareer = value; }
        }            
        public int Camp
        {
            get { return m_nCamp; }
            set { m_nCamp = value; }
        }
        public string UnionName
        {
            get { return m_strUnionName; }
            set { m_strUnionName = value; }
        }
        public int Compower
        {
            get { return m_nCompower; }
            set { m_nCompower = value; }
        }
        public CAvatar Avatar
        {
            get { return m_Avatar; }
            set { m_Avatar = value; }
        }

        public E_Sex Sex
        {
            get { return m_nSex; }
            set { m_nSex = value; }
        }
        public E_DragonVeinMvpType MvpType
        {
            get { return m_eMvpType; }
            set { m_eMvpType = value; }
        }
        public E_DragonVeinRoleJob Job
        {
            get { return m_eJob; }
            set { m_eJob = value; }
        }
        public int KillNum
        {
            get { return m_nKillNum; }
            set { m_nKillNum = value; }
        }
        public int DeadNum
        {
            get { return m_nDeadNum; }
            set { m_nDeadNum = value; }
        }
        public int HelpKillNum
        {
            get { return m_nHelpKillNum; }
            set { m_nHelpKillNum = value; }
        }
        public int ContKillNum
        {
            get { return m_nContKillNum; }
            set { m_nContKillNum = value; }
        }
        public int Rank
        {
            get { return m_nRank; }
            set { m_nRank = value; }
        }
        public int Point
        {
            get { return m_nPoint; }
            set { m_nPoint = value; }
        }
        /// <summary>
        /// No setter, so a role made with the parameterless constructor keeps a null list. The
        /// getter returns the owned list itself, so callers can change its contents.
        /// </summary>
        public List<ItemNeed> AwardItems
        {
            get { return m_ltitems; }
        }
        public int SelectLeaderNum
        {
            get { return m_nSelectLeaderNum; }
            set { m_nSelectLeaderNum = value; }
        }
        public int LeaderWinRatio
        {
            get { return m_nLeaderWinRatio; }
            set { m_nLeaderWinRatio = value; }
        }
        public int BeSelectNum {
            get { return m_nBeSelectNum; }
            set { m_nBeSelectNum = value; }
        }
        public int UnionId
        {
            get { return m_nUnionId; }
            set { m_nUnionId = value; }
        }
        public E_AttackStateType AttackState
        {
            get { return m_nIsAttack; }
            set { m_nIsAttack = value; }
        }
        public int powerRankLevel {
            get { return m_powerRankLevel; }
            set { m_powerRankLevel = value; }
        }
    }

    /// <summary>
    /// The constructor creates the three lists, but m_MvpInfo and m_OwnerInfo stay null until
    /// assigned, and isWin is a plain int flag.
    /// </summary>
    public class CDragonVeinMvpInfo
    {
        public CDragonRoleInfo m_MvpInfo;
        public List<CDragonRoleInfo> m_ltOwnerMvpRoleInfos;
        public string m_strOwnerMvpUnionName;
        public List<CDragonRoleInfo> m_ltEnemyMvpInfos;
        public string m_strEnemyMvpUnionName;
        public CDragonRoleInfo m_OwnerInfo;
        public int isWin;
        public List<RENLABEX.Data.ItemNeed> ltItemNeeds;


        public CDragonVeinMvpInfo()
        {
            m_ltOwnerMvpRoleInfos = new List<CDragonRoleInfo>();
            m_ltEnemyMvpInfos = new List<CDragonRoleInfo>();
            ltItemNeeds = new List<RENLABEX.Data.ItemNeed>();
        }

    }

    public class CDragonVeinPresidentConfigInfo
    {
        public E_DragonVeinChangeTarget TragetWayType;
        public int EndCDTime;
    }

    public class CDragonVeinInfoBattle
    {
        /// <summary>
        /// EventStageChange is raised only by the Stage setter, and only when the new value differs
        /// from the current one.
        /// </summary>
        public delegate void DelegateStageChange();
        public DelegateStageChange EventStageChange;

        private E_DragonVeinBattleStage m_eCurStage;
        private CDragonVeinPointsRankInfo m_DragonVeinPointsRankInfo;
        private List<CDragonRoleInfo> m_lDragonVeinLeaderList;
        private int m_nMyVoteRoleId;
        private int m_nPresidentRoleId;
        private List<CDragonVeinPresidentConfigInfo> m_DragonVeinPresidentConfigInfo;

        private CDragonVeinSelectTargetInfo m_CDragonVeinSelectTargetInfo;

        /// <summary>
        /// Created at declaration, so it is never null; Release only empties it and Aims hands out
        /// the same instance.
        /// </summary>
        private List<COrganSpriteBase> m_ltAims = new List<COrganSpriteBase>();// 攻占目标列表


        /// <summary>
        /// Calling Release here sets the stage and ids to their starting values. Because Release
        /// writes m_eCurStage directly, no stage event is raised during construction.
        /// </summary>
        public CDragonVeinInfoBattle()
        {
            Release();
        }

        public int SelfUnionId
        {
            get;
            set;
        }

        public int CDEndTime
        {
            get;
            set;
        }

        public E_AttackStateType AttackState
        {
            get;
            set;
        }

        public int HoldingUnionId
        {
            get;
            set;
        }

        public int CaptureTime
        {
            get;
            set;
        }

        public bool IsShowDanger
        {
            get;
            set;
        }
        public string OwnerUnionName
        {
            get;
            set;
        }
        public string EnemyUnionName
        {
            get;
            set;
        }
        /// <summary>
        /// 血战结束时间
        /// </summary>
        public int BattleEndTime
        {
            get;
            set;
        }

        /// <summary>
        /// 宣战 开战 血战 结束
        /// </summary>
        public E_DragonVeinBattleStage Stage
        {
            get { return m_eCurStage; }
            set
            {
                // Setting the same stage twice does nothing; moving from None to another stage
                // raises the event once. Release bypasses this setter, so a reset to None is
                // silent.
                if (m_eCurStage != value)
                {
                    m_eCurStage = value;
                    if (EventStageChange != null)
                        EventStageChange();
                }
            }
        }

        /// <summary>
        /// 攻占目标
        /// </summary>
        public List<COrganSpriteBase> Aims
        {
            get { return m_ltAims; }
        }
        /// <summary>
        /// 得点排行
        /// </summary>
        public CDragonVeinPointsRankInfo DragonVeinPointsRankInfo
        {
            get
            {
                // Created lazily, so after Release sets it to null or the setter is given null,
                // the next get returns a fresh, empty instance.
                if (m_DragonVeinPointsRankInfo == null)
                {
                    m_DragonVeinPointsRankInfo = new CDragonVeinPointsRankInfo();
                }
                return m_DragonVeinPointsRankInfo;
            }
            set
            {
                m_DragonVeinPointsRankInfo = value;
            }
        }

        public List<CDragonRoleInfo> DragonVeinLeaderList
        {
            get
            {
                // Created lazily with no setter; Release empties it but never sets it to null, so
                // every caller gets the same instance.
                if (m_lDragonVeinLeaderList == null)
                {
                    m_lDragonVeinLeaderList = new List<CDragonRoleInfo>();
                }
                return m_lDragonVeinLeaderList;
            }
        }

        /// <summary>
        /// 推选会长
        /// </summary>
        public CDragonRoleInfo GetLeaderInfo(int roleId)
        {
            // Returns null when the list was never created or no entry matches. Null entries are
            // skipped and the first matching role id wins.
            if (m_lDragonVeinLeaderList == null)
                return null;

            for (int i = 0; i < m_lDragonVeinLeaderList.Count; ++i)
            {
                CDragonRoleInfo info = m_lDragonVeinLeaderList[i];
                if (info != null)
                {
                    if (info.RoleId == roleId)
                    {
                        return info;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 投票的角色id
        /// </summary>
        public int MyVoteRoleId
        {
            get { return m_nMyVoteRoleId; }
            set { m_nMyVoteRoleId = value; }
        }
        /// <summary>
        /// 会长的角色Id
        /// </summary>
        public int PresidentRoleId
        {
            get { return m_nPresidentRoleId; }
            set { m_nPresidentRoleId = value; }
        }
        /// <summary>
        /// 上期会长的换会长条件
        /// </summary>
        public List<CDragonVeinPresidentConfigInfo> DragonVeinPresidentConfigInfo
        {
            // Unlike the two lists above, this has no lazy creation and is null after Release
            // until something assigns it.
            get { return m_DragonVeinPresidentConfigInfo; }
            set { m_DragonVeinPresidentConfigInfo = value; }
        }

        /// <summary>
        /// 自己是会长吗
        /// </summary>
        public bool IsSelfPresident
        {
            get;
            set;
        }
        public bool IsSelectedLeader
        {
            get;
            set;
        }

        public CDragonVeinSelectTargetInfo DragonVeinSelectTargetInfo
        {
            get { return m_CDragonVeinSelectTargetInfo; }
            set { m_CDragonVeinSelectTargetInfo = value; }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Release()
        {
            // Some values are not reset here: AttackState, OwnerUnionName, EnemyUnionName,
            // BattleEndTime and DragonVeinSelectTargetInfo keep their values, and subscribers to
            // EventStageChange stay attached.
            CDEndTime = 0;
            HoldingUnionId = 0;
            SelfUnionId = 0;
            CaptureTime = 0;
            m_eCurStage = E_DragonVeinBattleStage.None;

            if (m_ltAims != null)
                m_ltAims.Clear();

            m_DragonVeinPointsRankInfo = null;
            if (m_lDragonVeinLeaderList != null)
                m_lDragonVeinLeaderList.Clear();
            m_nMyVoteRoleId = 0;
            m_nPresidentRoleId = 0;
            m_DragonVeinPresidentConfigInfo = null;
            IsSelfPresident = false;
            IsSelectedLeader = false;
            IsShowDanger = false;
        }

        /// <summary>
        /// 设置信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetUp(BEnterDragonMsg302 msg)
        {

        }

        public void SetUpLeaderInfos(BBeginSelectLeaderMsg484 msg)
        {
            // A message without candidate data leaves every election field unchanged.
            if (msg.selectInfo == null)
                return;
            if (DragonVeinLeaderList.Count > 0)
            {
                DragonVeinLeaderList.Clear();
            }
            for(int len = msg.selectInfo.Count, i = 0; i < len; ++i)
            {
                // New candidates keep the default Job value until SetLeaderInfoWithLeaderId runs
                // below.
                DragonVeinLeaderList.Add(new CDragonRoleInfo(msg.selectInfo[i]));
            }

            MyVoteRoleId = msg.selectRoleId;
            m_nPresidentRoleId = msg.leaderId;

            // The local role id comes from CGameMaster.Instance.MoudlePlay.RoleInfo, which must be
            // set before this message is handled.
            IsSelfPresident = m_nPresidentRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
            // A vote target id of 0 means the local player has not voted yet.
            IsSelectedLeader = (msg.selectRoleId != 0);

            // Jobs are marked only when a leader already exists; with leaderId 0 every candidate
            // keeps its default Job.
            if (m_nPresidentRoleId != 0)
            {
                SetLeaderInfoWithLeaderId(m_nPresidentRoleId);
            }
            
        }

        public void RefreshLeaderInfos(SDragonLeaderSelectCountMsg488 msg)
        {
            if (msg.countInfo == null)
                return;
            // Only the vote count changes, and only for candidates already in the list; counts for
            // role ids not in the list are dropped.
            for(int i = 0, len = msg.countInfo.Count; i < len; ++i)
            {
                var target = DragonVeinLeaderList.Find(p => p.RoleId == msg.countInfo[i].roleId);
                if(target != null)
                {
                    target.BeSelectNum = msg.countInfo[i].count;
                }
            }
        }

        public void SetSelectDoneLeaderInfos(BSelectDragonLeaderResult486 msg)
        {
            // The winner is taken as given. If hitRoleId is not among the candidates, every
            // candidate becomes Member, and IsSelectedLeader is set true whether or not the local
            // player voted.
            m_nPresidentRoleId = msg.hitRoleId;
            SetLeaderInfoWithLeaderId(m_nPresidentRoleId);
            IsSelectedLeader = true;
            IsSelfPresident = (msg.hitRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId);
        }

        private void SetLeaderInfoWithLeaderId(int nLeaderId)
        {
            // Example: with candidates 11, 12 and 13 and leader 12, 12 becomes President while 11
            // and 13 become Member. A leader id not in the list makes all of them Member, and null
            // entries are skipped.
            for (int len = DragonVeinLeaderList.Count, i = 0; i < len; ++i)
            {
                var info = DragonVeinLeaderList[i];
                if (info != null)
                {
                    info.Job = (info.RoleId == nLeaderId) ? E_DragonVeinRoleJob.President : E_DragonVeinRoleJob.Member;
                }
            }
        }
    }
}
