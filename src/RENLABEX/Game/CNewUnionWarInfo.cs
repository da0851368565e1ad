/*
 * Turns union-battle protocol messages into client-side models: match records, point-ranking rows,
 * the live tower-battle scene state, per-player result rows and the end-of-battle outcome.
 * CNewUnionWarInfo holds one scene at a time. SetupDanymicBattleInfo builds the scene from the
 * enter message, SetupFightInfo and SetupSelfDetailInfo patch it from update messages,
 * SetupRankInfo syncs the rank lists in place through RefreshLocalRankInfo, and ReleaseBattleInfo
 * drops the per-battle state. Many getters lazily create an empty list or object, so callers get
 * an empty value instead of null. Raw union level ids are turned into display levels by looking
 * them up in the AData<MobaTeamLevelData> table.
 */
using RENLABEX.Data;
using message;
using System;
using System.Collections.Generic;
using System.Linq;
using LiteExtra;
using RENLABEX.Ui;
namespace RENLABEX.Game
{
    /// <summary>
    /// 联盟对战PK记录.
    /// </summary>
    public class CNewUnionBattleCreateInfo
    {
        /// <summary>
        /// 空对象. 第一次没有战斗结果时
        /// </summary>
        bool isNull;

        /// <summary>
        /// 左侧联盟ID
        /// </summary>
        int leftUnionId;

        /// <summary>
        /// 左侧联盟名.
        /// </summary>
        string leftUnionName;

        /// <summary>
        /// 左侧联盟服务器的名
        /// </summary>
        string leftServerName;

        /// <summary>
        /// 右侧联盟的ID
        /// </summary>
        int rightUnionId;

        /// <summary>
        /// 右侧联盟的名
        /// </summary>
        string rightUnionName;

        /// <summary>
        /// 右侧联盟的服名.
        /// </summary>
        string rightServerName;

        /// <summary>
        /// 对战时间
        /// </summary>
        int battleTime;

        /// <summary>
        /// 对战结果
        /// -1:默认值, 还未结束的比赛.
        ///  0: 左侧联盟赢
        ///  1: 和局
        ///  2: 右侧联盟赢.
        /// </summary>
        int battleResult = -1;

        /// <summary>
        /// 对战类型.
        /// 小组赛, 交叉赛, 4强赛, 决胜赛
        /// </summary>
        int battleType;

        /// <summary>
        /// 我方联盟是否胜利.
        /// </summary>
        bool isWin;


        /// <summary>
        /// 空对象. 第一次没有战斗结果时
        /// </summary>
        public bool IsNull
        {
            get { return isNull; }
            set { isNull = value; }
        }



        public int LeftUnionId
        {
            get { return leftUnionId; }
            set { leftUnionId = value; }
        }

        public string LeftUnionName
        {
            get { return this.leftUnionName; }
            set { this.leftUnionName = value; }
        }

        public string LeftServerName
        {
            get { return this.leftServerName; }
            set { this.leftServerName = value; }
        }

        public int RightUnionId
        {
            get { return this.rightUnionId; }
            set { this.rightUnionId = value; }
        }

        public string RightUnionName
        {
            get { return this.rightUnionName; }
            set { this.rightUnionName = value; }
        }

        public string RightServerName
        {
            get { return this.rightServerName; }
            set { rightServerName = value; }
        }

        public int BattleResult
        {
            get { return this.battleResult; }
            set { this.battleResult = value; }
        }

        public int BattleTime
        {
            get { return this.battleTime; }
            set { this.battleTime = value; }
        }

        public int BattleType
        {
            get { return this.battleType; }
            set { this.battleType = value; }
        }

        public bool IsWin
        {
            get { return isWin; }
            set { isWin = value; }
        }
        /// <summary>
        /// 构建函数.
        /// </summary>
        public CNewUnionBattleCreateInfo()
        {

        }

        /// <summary>
        /// 自动化传递协议.
        /// </summary>
        public CNewUnionBattleCreateInfo(message.UnionBattleCreateInfo info)
        {
            // Delegates to SetUp, so a null message gives a placeholder record with IsNull set to
            // true rather than a half-filled object.
            this.SetUp(info);
        }

        /// <summary>
        /// 自动装载信息.
        /// </summary>
        public void SetUp(message.UnionBattleCreateInfo info)
        {
            // Both branches write every field, so one instance can be reused for a new record
            // without keeping values from the previous one.
            if (info != null)
            {
                this.isNull = false;
                this.leftUnionId = info.leftUnionId;
                this.leftUnionName = info.leftUnionName;
                this.leftServerName = info.leftServerName;
                this.rightUnionId = info.rightUnionId;
                this.rightUnionName = info.rightUnionName;
                this.rightServerName = info.rightServerName;
                this.battleTime = info.battleTime;
                this.battleResult = info.battleResult;
                // The battle type comes from the message's matchType field.
                this.battleType = info.matchType;
                // isWin is copied from the message as sent; it is not worked out from battleResult
                // and which side this union is on.
                this.isWin = info.isWin;
            }
            else
            {
                // A null message marks the record as a placeholder and resets ids to 0 and names
                // to null.
                this.isNull = true;
                this.leftUnionId = 0;
                this.leftUnionName = null;
                this.leftServerName = null;
                this.rightUnionId = 0;
                this.rightUnionName = null;
                this.rightServerName = null;
                this.battleTime = 0;
                // A missing record reports the -1 default and isWin false, so a placeholder reads
                // as a match that has not finished yet.
                this.battleResult = -1;
                this.battleType = 0;
                this.isWin = false;
            }
        }
    }

    /// <summary>
    /// 联盟对战积分排名信息
    /// </summary>
    public class CNewUnionBattlePointRank
    {
        /// <summary>
        /// 联盟名
        /// </summary>
        string unionName;

        /// <summary>
        /// 积分
        /// </summary>
        public int battlePoint;

        /// <summary>
        /// 胜利次数
        /// </summary>
        public int winNum;

        /// <summary>
        /// 平局次数.
        /// </summary>
        public int flatNum;

        /// <summary>
        ///  失败次数.
        /// </summary>
        public int failNum;

        /// <summary>
        /// 本周成为冠军次数.
        /// </summary>
        public int weekChampionNum;

        /// <summary>
        /// 本周成为亚军次数.
        /// </summary>
        public int weekSecondNum;

        /// <summary>
        /// 排名
        /// </summary>
        public int rank;

        /// <summary>
        /// 晋入4次数
        /// </summary>
        public int intoFourCount;

        public string UnionName
        {
            get { return this.unionName; }
            set { this.unionName = value; }
        }

        public int BattlePoint
        {
            get { return this.battlePoint; }
            set { battlePoint = value; }
        }

        public int WinNum
        {
            get { return this.winNum; }
            set { this.winNum = value; }
        }

        public int FlatNum
        {
            get { return this.flatNum; }
            set { this.flatNum = value; }
        }

        public int FailNum
        {
            get { return this.failNum; }
            set { this.failNum = value; }
        }

        public int WeekChampionNum
        {
            get { return this.weekChampionNum; }
            set { this.weekChampionNum = value; }
        }

        public int WeekSecondNum
        {
            get { return this.weekSecondNum; }
            set { this.weekSecondNum = value; }
        }

        public int Rank
        {
            get { return this.rank; }
            set { this.rank = value; }
        }

        public int IntoFourCount
        {
            get { return this.intoFourCount; }
            set { this.intoFourCount = value; }
        }

        public CNewUnionBattlePointRank()
        {

        }

        public CNewUnionBattlePointRank(message.UnionBattlePointRank info)
        {
            // Delegates to SetUp, so a null message gives an all-zero row with a null union name.
            this.SetUp(info);
        }
        /// <summary>
        /// 自动装载信息.
        /// </summary>
        public void SetUp(message.UnionBattlePointRank info)
        {
            // Both branches write all nine fields. There is no IsNull flag here, so a row reset
            // from a null message differs from a real zero-score row only by its null union name.
            if (info != null)
            {
                unionName = info.unionName;
                winNum = info.winNum;
                flatNum = info.flatNum;
                failNum = info.failNum;
                weekChampionNum = info.weekChampionNum;
                weekSecondNum = info.weekSecondNum;
                battlePoint = info.battlePoint;
                rank = info.rank;
                // intoFourCount is filled from the message's weekFourNum field.
                intoFourCount = info.weekFourNum;
            }
            else
            {
                this.unionName = null;
                this.winNum = 0;
                this.flatNum = 0;
                this.failNum = 0;
                this.weekChampionNum = 0;
                this.weekSecondNum = 0;
                this.battlePoint = 0;
                this.rank = 0;
                this.intoFourCount = 0;
            }
        }
    }
    /// <summary>
    /// 新的联盟战场景数据.
    /// 通过{SEnterUnionBattleTowerMsg2244}消息解析而来.
    /// </summary>
    public class CNewUnionWarDanymicBattleInfo
    {
        /// <summary>
        /// 联盟防守方分数 己方
        /// </summary>
        int ownerPoint;

        /// <summary>
        /// 敌方分数
        /// </summary>
        int enemyPoint;

        /// <summary>
        /// 我的联盟ID
        /// </summary>
        int ownerUnionId;

        /// <summary>
        /// Raw level id as sent by the server. It is the key for the MobaTeamLevelData table, and
        /// the resolved level is kept separately in owerUnionLevel and enemyUnionLevel.
        /// </summary>
        int ownerUnionLvlId;//己方 联盟等级ID

        int enemyUnionLvlId;//敌方 联盟等级ID

        int ownerUnionExp;//己方联盟经验

        int enemyUnionExp;//敌方联盟经验

        /// <summary>
        /// Level resolved from the table. It changes only when the lookup succeeds, so it stays 0
        /// until a known level id arrives and keeps its old value after an unknown one.
        /// </summary>
        int owerUnionLevel;//己方联盟等级

        int enemyUnionLevel;//敌方联盟等级

        int ownerTowerNum;//己方基地数量

        int enemyTowerNum;//敌方基地数量

        string leftUnionName = string.Empty;//左边联盟名

        string rightUnionName = string.Empty;//右边联盟名

        int leftUnionId;//左侧联盟id

        long battleEndTime;//结束时间

        long battleBeginTime;//开始时间

        /// <summary>
        /// Starts as E_None and is set only by the message constructor, so objects built by the
        /// empty constructor or the update paths report no camp.
        /// </summary>
        E_Camp_Type eCampType = E_Camp_Type.E_None;//阵营

        /// <summary>
        /// Stays null until a message carries rank info. SelfInfo hands out an empty record in the
        /// meantime.
        /// </summary>
        CNewUnionWarSimpleRankInfo selfInfo;

        /// <summary>
        /// Shared out-parameter for the level lookups. After a failed TryGetValue it holds the
        /// default (null), and nothing else reads it.
        /// </summary>
        MobaTeamLevelData teamLevelData;

        #region 属性
        /// <summary>
        /// These scene values are read-only from outside. Only the message constructor and
        /// RefreshPoint write them.
        /// </summary>
        public int OwnerPoint
        {
            get { return ownerPoint; }
        }

        public int EnemyPoint
        {
            get
            {
                return enemyPoint;
            }
        }

        public int OwnerUnionExp
        {
            get
            {
                return ownerUnionExp;
            }
        }

        public int EnemyUnionExp
        {
            get
            {
                return enemyUnionExp;
            }
        }

        public int OwerUnionLevel
        {
            get
            {
                return owerUnionLevel;
            }
        }

        public int EnemyUnionLevel
        {
            get
            {
                return enemyUnionLevel;
            }
        }

        public int OwnerTowerNum
        {
            get
            {
                return ownerTowerNum;
            }
        }

        public int EnemyTowerNum
        {
            get
            {
                return enemyTowerNum;
            }
        }

        public int OwnerUnionLvlId
        {
            get
            {
                return ownerUnionLvlId;
            }
        }

        public int EnemyUnionLvlId
        {
            get
            {
                return enemyUnionLvlId;
            }
        }

        public int OwnerUnionId
        {
            get
            {
                return this.ownerUnionId;
            }
        }

        public string LeftUnionName
        {
            get
            {
                return leftUnionName;
            }
        }

        public string RightUnionName
        {
            get
            {
                return rightUnionName;
            }
        }

        public long BattleEndTime
        {
            get { return battleEndTime; }
        }
        //开始时间
        public long BattleBeginTime
        {
            get
            {
                return battleBeginTime;
            }
        }

        public int ProceedTime
        {
            get
            {
                // Elapsed battle time in seconds. The remaining milliseconds (end time minus
                // current server time) are taken from unionstime, which must use the same
                // millisecond unit. Example: unionstime 600000 and 450000 ms remaining gives
                // 150000 / 1000 = 150. The int cast applies to the millisecond difference before
                // the division by 1000.
                return (int)(NewUnionWarConfigData.GetData().unionstime - (BattleEndTime - CGameMaster.Instance.CurServerTimeMS)) / 1000;
            }
        }

        public int LeftFightBeginTime
        {
            get
            {
                // Seconds left until the configured countdown point. Example:
                // countdown_appear_time 180 with ProceedTime 150 gives 30. The result is not
                // clamped and goes negative once that point has passed.
                return NewUnionWarConfigData.GetData().countdown_appear_time - ProceedTime;
            }
        }

        public E_Camp_Type ECampType
        {
            get
            {
                return eCampType;
            }
        }

        public CNewUnionWarSimpleRankInfo SelfInfo
        {
            // Creates an empty record on first access when no rank info has arrived. A later
            // RefreshSelfBattleInfo replaces the object, so a caller that kept the old reference
            // will not see the update.
            get { return selfInfo ?? (selfInfo = new CNewUnionWarSimpleRankInfo()); }
        }
        #endregion

        /// <summary>
        /// 构建函数
        /// </summary>
        public CNewUnionWarDanymicBattleInfo()
        {

        }

        /// <summary>
        /// 自动进行序列化信息.
        /// </summary>
        /// <param name="msg"></param>
        public CNewUnionWarDanymicBattleInfo(SEnterUnionBattleTowerMsg2244 msg)
        {
            // With a null message every field keeps its default, including the E_None camp and the
            // empty union names.
            if (msg == null)
            {
                return;
            }

            this.ownerPoint = msg.ownerPoint;
            this.enemyPoint = msg.enemyPoint;
            this.ownerUnionId = msg.ownerUnionId;
            this.leftUnionName = msg.leftUnionName;
            this.rightUnionName = msg.rightUnionName;
            this.battleEndTime = msg.battleEndTime;
            this.battleBeginTime = msg.battleBeginTime;
            this.leftUnionId = msg.leftUnionId;
            this.ownerUnionExp = msg.ownerUnionExp;
            this.enemyUnionExp = msg.enemyUnionExp;
            this.ownerTowerNum = msg.ownerTowerNum;
            this.enemyTowerNum = msg.enemyTowerNum;
            this.ownerUnionLvlId = msg.ownerUnionLevel;
            this.enemyUnionLvlId = msg.enemyUnionLevel;
            // Level ids missing from the table leave the resolved level at 0, while the raw id is
            // still stored.
            if (AData<MobaTeamLevelData>.Dict.TryGetValue(msg.ownerUnionLevel, out teamLevelData))
            {
                this.owerUnionLevel = teamLevelData.level;
            }
            if (AData<MobaTeamLevelData>.Dict.TryGetValue(msg.enemyUnionLevel, out teamLevelData))
            {
                this.enemyUnionLevel = teamLevelData.level;
            }
            // Self info is built only when the message carries it, so SelfInfo lazily returns an
            // empty record otherwise.
            if (msg.rankInfo != null)
            {
                this.selfInfo = new CNewUnionWarSimpleRankInfo(msg.rankInfo);
            }
            // The camp depends only on whether this union is the left one. For example,
            // ownerUnionId 12 with leftUnionId 12 gives E_Attack, and any other left id gives
            // E_Defense.
            this.eCampType = ownerUnionId == leftUnionId ? E_Camp_Type.E_Attack : E_Camp_Type.E_Defense;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="msg"></param>
        public void RefreshPoint(SUpdateUnionBattleTowerPointMsg2242 msg)
        {
            // The update message patches only points, experience, tower counts and levels. Names,
            // times, union ids, camp and self info keep the values from the enter message.
            if (msg == null)
            {
                return;
            }

            this.ownerPoint = msg.ownerPoint;
            this.enemyPoint = msg.enemyPoint;
            this.ownerUnionExp = msg.ownerUnionExp;
            this.enemyUnionExp = msg.enemyUnionExp;
            this.ownerTowerNum = msg.ownerTowerNum;
            this.enemyTowerNum = msg.enemyTowerNum;
            this.ownerUnionLvlId = msg.ownerUnionLevel;
            this.enemyUnionLvlId = msg.enemyUnionLevel;
            // When a lookup fails, the resolved level keeps its previous value even though the
            // level id on the line above has already changed.
            if (AData<MobaTeamLevelData>.Dict.TryGetValue(msg.ownerUnionLevel, out teamLevelData))
            {
                this.owerUnionLevel = teamLevelData.level;
            }
            if (AData<MobaTeamLevelData>.Dict.TryGetValue(msg.enemyUnionLevel, out teamLevelData))
            {
                this.enemyUnionLevel = teamLevelData.level;
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="msg"></param>
        public void RefreshSelfBattleInfo(SUpdateRoleUnionBattleTowerPointMsg2243 msg)
        {
            // Both the message and its rankInfo must be present. Otherwise the current self info
            // is left untouched.
            if (msg == null || msg.rankInfo == null)
            {
                return;
            }
            // Builds a fresh object instead of updating the old one in place, so references taken
            // earlier through SelfInfo keep the old numbers.
            this.selfInfo = new CNewUnionWarSimpleRankInfo(msg.rankInfo);
        }
    }

    /// <summary>
    /// 简易的排名信息.
    /// </summary>
    public class CNewUnionWarSimpleRankInfo
    {
        /// <summary>
        /// 排名
        /// </summary>
        int rank;

        /// <summary>
        /// 角色ID
        /// </summary>
        int roleId;

        /// <summary>
        /// 角色名
        /// </summary>
        string roleName = string.Empty;

        /// <summary>
        /// 积分
        /// </summary>
        float points;

        /// <summary>
        /// 联盟ID.
        /// </summary>
        int unionId;

        ///击杀玩家数量
        int killRoleNum;
        //助攻
        int helpKillNum;
        //击杀妖兽
        int killMonsterNum;
        //初始积分
        int insidePoint;

        /// <summary>
        /// Copied from the message in SetUp and only exposed read-only. Like the kill and help
        /// counts above, it has no setter.
        /// </summary>
        int ownerUnionShopMoney;


        public int Rank
        {
            get { return this.rank; }
            set { this.rank = value; }
        }

        public int RoleId
        {
            get { return this.roleId; }
            set { this.roleId = value; }
        }

        public string RoleName
        {
            get { return this.roleName; }
            set { roleName = value; }
        }

        public float Points
        {
            get { return this.points; }
            set { this.points = value; }
        }

        public int UnionId
        {
            get { return this.unionId; }
            set { this.unionId = value; }
        }

        public int KillRoleNum
        {
            get { return killRoleNum; }
        }

        public int HelpKillNum
        {
            get { return helpKillNum; }
        }

        public int KillMonsterNum
        {
            get { return killMonsterNum; }
        }

        public int InsidePoint
        {
            get { return insidePoint; }
        }

        public int OwnerUnionShopMoney
        {
            get { return this.ownerUnionShopMoney; }
        }

        /// <summary>
        /// 构建函数
        /// </summary>
        public CNewUnionWarSimpleRankInfo()
        {

        }

        public CNewUnionWarSimpleRankInfo(UnionBattleTowerRankInfo info)
        {
            this.SetUp(info);
        }

        /// <summary>
        /// Unlike the other SetUp methods in this file, a null info leaves every field unchanged
        /// instead of resetting it. This matters when RefreshLocalRankInfo reuses an entry and the
        /// message holds a null element.
        /// </summary>
        public void SetUp(UnionBattleTowerRankInfo info)
        {
            if (info != null)
            {
                this.roleId = info.roleId;
                this.rank = info.rank;
                this.roleName = info.roleName;
                // The float points come from the message's battlePoint, while insidePoint below
                // comes from its point field. The two scores are kept apart.
                this.points = info.battlePoint;
                this.unionId = info.unionId;
                this.killRoleNum = info.killRoleNum;
                this.helpKillNum = info.helpKillNum;
                this.killMonsterNum = info.killMonsterNum;
                this.insidePoint = info.point;
                this.ownerUnionShopMoney = info.ownerUnionShopMoney;
            }
        }
    }

    /// <summary>
    /// 战场排名数据.
    /// </summary>
    public class CNewUnionWarPlayerRankInfo
    {

        /// <summary>
        /// Fields are filled only by SetUp from a UnionBattleRankInfo message. Apart from
        /// MarkIndex, they are exposed read-only.
        /// </summary>
        int m_nRoleId;

        int m_nPoint;

        int m_nKillNum;

        int m_nRank;

        string m_strName;

        int m_nLevel;

        int m_nPeakLevel;

        int m_nSex;

        int m_nCareer;

        int m_nUnionId;

        int m_nHelpKillNum;

        int m_nMarkIndex;

        CAvatar avatar;

        string m_strUnionName;

        int m_nCurrMountId;

        int m_nGhostPetModelId;

        int m_nMvpCount;

        int m_nBattlePower;

        List<int> m_ltCommendIds;

        int m_nBattleScore;

        bool m_bOnLine;

        int m_nHonorLevel;

        int m_killRoleNum;

        int m_killTowerNum;

        int m_killMonsterNum;

        int m_getAllTowerPoint;

        int m_pickNum;

        int m_isMvp;

        float m_newBattlePoint;

        public int RoleId
        {
            get
            {
                return m_nRoleId;
            }
        }

        public int Point
        {
            get
            {
                return m_nPoint;
            }
        }

        public int KillNum
        {
            get
            {
                return m_nKillNum;
            }
        }

        public int Rank
        {
            get
            {
                return m_nRank;
            }
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
        }

        public int Level
        {
            get
            {
                return m_nLevel;
            }
        }

        public int PeakLevel
        {
            get { return m_nPeakLevel; }
        }

        public int UnionId
        {
            get
            {
                return m_nUnionId;
            }
        }

        public int HelpKillNum
        {
            get { return m_nHelpKillNum; }
        }

        /// <summary>
        /// The only settable property. SetUp overwrites it with the message's markIndex whenever it
        /// runs.
        /// </summary>
        public int MarkIndex
        {
            get { return m_nMarkIndex; }
            set
            {
                m_nMarkIndex = value;
            }
        }

        /// <summary>
        /// Returns the internal list itself. SetUp clears and refills this same list, so holders of
        /// the reference see new contents after a later SetUp. It stays null if SetUp got a null
        /// info.
        /// </summary>
        public List<int> LtCommendIds
        {
            get { return m_ltCommendIds; }
        }

        public int Sex
        {
            get
            {
                return m_nSex;
            }
        }

        public int Career
        {
            get
            {
                return m_nCareer;
            }
        }

        public CAvatar Avatar
        {
            get
            {
                return avatar;
            }
        }

        public string StrUnionName
        {
            get { return m_strUnionName; }
        }

        public int CurrMountId
        {
            get { return m_nCurrMountId; }
        }

        public int GhostPetModelId
        {
            get { return m_nGhostPetModelId; }
        }

        public int MvpCount
        {
            get { return m_nMvpCount; }
        }

        public int NBattlePower
        {
            get { return m_nBattlePower; }
        }

        public int BattleScore
        {
            get { return m_nBattleScore; }
        }

        public bool IsOnLine
        {
            get { return m_bOnLine; }
        }

        public int HonorLevel
        {
            get { return m_nHonorLevel; }
        }

        /// <summary>
        /// 击杀玩家人数
        /// </summary>
        public int KillRoleNum
        {
            get
            {
                return m_killRoleNum;
            }
        }

        /// <summary>
        /// 击破基地数量
        /// </summary>
        public int KillTowerNum
        {
            get
            {
                return m_killTowerNum;
            }
        }

        /// <summary>
        /// 击杀野怪数量
        /// </summary>
        public int KillMonsterNum
        {
            get
            {
                return m_killMonsterNum;
            }
        }

        public int AllTowerPoint
        {
            get
            {
                return m_getAllTowerPoint;
            }
        }

        public int PickNum
        {
            get
            {
                return m_pickNum;
            }
        }

        /// <summary>
        /// Only a raw value of exactly 1 counts as MVP; 0 or any other number reads as false.
        /// </summary>
        public bool IsMvp
        {
            get
            {
                return m_isMvp == 1;
            }
        }

        public float NewBattlePoint
        {
            get
            {
                return m_newBattlePoint;
            }
        }

        /// <summary>
        /// 构建函数.
        /// </summary>
        public CNewUnionWarPlayerRankInfo(message.UnionBattleRankInfo info)
        {
            // The only constructor takes a message, so a null message leaves an object with
            // default fields and a null commend list.
            this.SetUp(info);
        }

        public void SetUp(message.UnionBattleRankInfo info)
        {
            // A null info returns before any field is written, so a reused object keeps all of its
            // previous values.
            if (info == null)
            {
                return;
            }
            this.m_nRoleId = info.roleId;
            this.m_nPoint = info.point;
            this.m_nKillNum = info.killNum;
            this.m_nRank = info.rank;
            this.m_strName = info.name;
            this.m_nLevel = info.level;
            m_nPeakLevel = info.peakLevel;
            this.m_nSex = info.sex;
            this.m_nCareer = info.career;
            this.m_nUnionId = info.unionId;
            this.m_nHelpKillNum = info.helpKillNum;
            this.m_nMarkIndex = info.markIndex;
            // The avatar is rebuilt only when the message has one. If a reused object gets a
            // message without an avatar, the old avatar stays.
            if (info.avatar != null)
            {
                this.avatar = new CAvatar();
                avatar.GetAvatarListByMessage(info.avatar);
            }

            m_strUnionName = info.unionName;
            m_nCurrMountId = info.currMountId;
            m_nGhostPetModelId = info.ghostPetModelId;
            m_nMvpCount = info.mvpCount;
            m_nBattlePower = info.battlePower;
            // The existing list is cleared and refilled instead of replaced, which keeps any
            // outside reference from LtCommendIds valid.
            if (m_ltCommendIds == null)
            {
                m_ltCommendIds = new List<int>();
            }
            else
            {
                m_ltCommendIds.Clear();
            }
            for (int i = 0; i < info.commendIds.Count; i++)
            {
                m_ltCommendIds.Add(info.commendIds[i]);
            }
            // BattleScore is filled from the message's battlePoint, and the float NewBattlePoint
            // below from newBattlePoint. These are separate fields.
            m_nBattleScore = info.battlePoint;
            m_bOnLine = info.isOnline;
            // HonorLevel is filled from the message's powerRankLevel field.
            m_nHonorLevel = info.powerRankLevel;
            m_killRoleNum = info.killRoleNum;
            m_killTowerNum = info.killTowerNum;
            m_killMonsterNum = info.killMonsterNum;
            m_getAllTowerPoint = info.getAllTowerPoint;
            m_pickNum = info.pickNum;
            m_isMvp = info.isMvp;
            m_newBattlePoint = info.newBattlePoint;
        }
    }
    /// <summary>
    /// 联盟战阶段结束的结果.
    /// </summary>
    public class CNewUnionWarEndBattleInfo
    {
        /// <summary>
        /// 胜利的联盟ID
        /// </summary>
        int winUnionId;

        /// <summary>
        /// 总共耗时
        /// </summary>
        long useTime;

        E_Result result;

        List<CNewUnionWarPlayerRankInfo> ltOwnerRankList;

        List<CNewUnionWarPlayerRankInfo> ltEnemyRankList;


        public int WinUnionId
        {
            get { return this.winUnionId; }
        }

        /// <summary>
        /// Negative stored values read as 0 and non-negative ones are cast to int. For example, -5
        /// gives 0 and 90 gives 90.
        /// </summary>
        public int UseTime
        {
            get
            {
                if (useTime == 0)
                {
                    return 0;
                }
                if (useTime >= 0)
                {
                    return (int)useTime;
                }
                return 0;
            }
        }

        public E_Result  Result
        {
            get
            {
                return this.result;
            }
        }

        /// <summary>
        /// Lazily creates an empty list, so after ReleaseInfo, or on an object built without a
        /// message, callers get an empty list rather than null.
        /// </summary>
        public List<CNewUnionWarPlayerRankInfo> OwnerRankList
        {
            get { return ltOwnerRankList ?? (ltOwnerRankList = new List<CNewUnionWarPlayerRankInfo>()); }
        }

        public List<CNewUnionWarPlayerRankInfo> EnemyRankList
        {
            get { return ltEnemyRankList ?? (ltEnemyRankList = new List<CNewUnionWarPlayerRankInfo>()); }
        }

        /// <summary>
        /// 构建函数
        /// </summary>
        public CNewUnionWarEndBattleInfo()
        {

        }

        /// <summary>
        /// 从消息中解析出结果
        /// </summary>
        /// <param name="msg"></param>
        public CNewUnionWarEndBattleInfo(SEndUnionBattleTowerRewardMsg2245 msg)
        {
            if (msg != null)
            {
                winUnionId = msg.winUnionId;
                // The raw battleResult integer is cast straight to E_Result.
                result = (E_Result)msg.battleResult;
                useTime = msg.useTime;
                if (ltOwnerRankList == null)
                {
                    ltOwnerRankList = new List<CNewUnionWarPlayerRankInfo>();
                }
                ltOwnerRankList.Clear();
                if (ltEnemyRankList == null)
                {
                    ltEnemyRankList = new List<CNewUnionWarPlayerRankInfo>();
                }
                ltEnemyRankList.Clear();
                // Each rank list is rebuilt from its message list with one new row per entry. A
                // null list in the message leaves that side empty.
                if (msg.enemyRankList != null)
                {
                    for (int i = 0; i < msg.enemyRankList.Count; i++)
                    {
                        CNewUnionWarPlayerRankInfo rankInfo = new CNewUnionWarPlayerRankInfo(msg.enemyRankList[i]);
                        ltEnemyRankList.Add(rankInfo);
                    }
                }
                if (msg.ownerRankList != null)
                {
                    for (int i = 0; i < msg.ownerRankList.Count; i++)
                    {
                        CNewUnionWarPlayerRankInfo rankInfo = new CNewUnionWarPlayerRankInfo(msg.ownerRankList[i]);
                        ltOwnerRankList.Add(rankInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the outcome to None with zero id and time. Each list is cleared before it is
        /// dropped, so anyone still holding one sees it empty, and the getters create new lists on
        /// the next access.
        /// </summary>
        public void ReleaseInfo()
        {
            this.winUnionId = 0;
            this.result = E_Result.None;
            this.useTime = 0L;
            if (ltOwnerRankList != null)
            {
                ltOwnerRankList.Clear();
            }
            ltOwnerRankList = null;
            if (ltEnemyRankList != null)
            {
                ltEnemyRankList.Clear();
            }
            ltEnemyRankList = null;
        }
    }

    /// <summary>
    /// 联盟战场景信息
    /// </summary>
    public class CNewUnionWarInfo
    {
        /// <summary>
        /// 排名信息
        /// </summary>
        private List<CNewUnionWarSimpleRankInfo> ltAllPlayeRankItemInfos;
        /// <summary>
        /// Rank rows for the player's own union. They are filled when the rank message has listType
        /// 1, while the list above is filled for listType 0.
        /// </summary>
        private List<CNewUnionWarSimpleRankInfo> ltSelfUnionPlayeRankItemInfos;
        private CNewUnionWarSimpleRankInfo selfRankItemInfo;
        CNewUnionWarDanymicBattleInfo battleInfo;
        List<int> ltCommondVoiceDataId;
        /// <summary>
        /// Cached copy of the level table, built once on first access. ReleaseBattleInfo does not
        /// clear it.
        /// </summary>
        List<MobaTeamLevelData> mTeamDataList;
        int m_nTemporaryGsValue;//临时战力.

        /// <summary>
        /// 临时战力.
        /// </summary>
        public int TemporaryGsValue
        {
            get { return m_nTemporaryGsValue; }
            set { m_nTemporaryGsValue = value; }
        }

        /// <summary>
        /// 联盟等级数据.
        /// </summary>
        public List<MobaTeamLevelData> TeamDataList
        {
            // Copies every non-null entry of the level table the first time it is read. If the
            // table is still empty at that moment, the empty list is cached and not rebuilt later.
            get
            {
                if (mTeamDataList == null)
                {
                    mTeamDataList = new List<MobaTeamLevelData>();
                    if (AData<MobaTeamLevelData>.Dict.Count > 0)
                    {
                        var iter = AData<MobaTeamLevelData>.Dict.GetEnumerator();
                        while (iter.MoveNext())
                        {
                            if (iter.Current.Value != null)
                            {
                                mTeamDataList.Add(iter.Current.Value);
                            }
                        }
                    }
                }
                return mTeamDataList;
            }
        }

        public List<int> CommondVoiceDataIdList
        {
            get
            {
                // Collects the iId of each non-null MobaCommandData entry on first access.
                // ReleaseBattleInfo drops this list, so it is rebuilt from the table after a
                // release.
                if (ltCommondVoiceDataId == null)
                {
                    ltCommondVoiceDataId = new List<int>();
                    if (AData<MobaCommandData>.Dict.Count > 0)
                    {
                        var iter = AData<MobaCommandData>.Dict.GetEnumerator();
                        while (iter.MoveNext())
                        {
                            if (iter.Current.Value != null)
                            {
                                ltCommondVoiceDataId.Add(iter.Current.Value.iId);
                            }
                        }
                    }
                }
                return ltCommondVoiceDataId;
            }
        }

        /// <summary>
        /// 全部玩家到排名信息
        /// </summary>
        public List<CNewUnionWarSimpleRankInfo> AllPlayeRankItemInfoList
        {
            get
            {
                if (ltAllPlayeRankItemInfos == null)
                {
                    ltAllPlayeRankItemInfos = new List<CNewUnionWarSimpleRankInfo>();
                }
                return ltAllPlayeRankItemInfos;
            }
        }

        /// <summary>
        /// 本联盟排行
        /// </summary>
        public List<CNewUnionWarSimpleRankInfo> SelfUnionPlayeRankItemInfoList
        {
            get
            {
                if (ltSelfUnionPlayeRankItemInfos == null)
                {
                    ltSelfUnionPlayeRankItemInfos = new List<CNewUnionWarSimpleRankInfo>();
                }
                return ltSelfUnionPlayeRankItemInfos;
            }
        }

        /// <summary>
        /// 自己的排名信息
        /// </summary>
        public CNewUnionWarSimpleRankInfo SelfRankItemInfo
        {
            get { return selfRankItemInfo; }
        }

        /// <summary>
        /// 动态数据
        /// </summary>
        public CNewUnionWarDanymicBattleInfo BattleInfo
        {
            // Lazily creates an empty scene, so readers never get null even before the enter
            // message arrives.
            get { return battleInfo ?? (battleInfo = new CNewUnionWarDanymicBattleInfo()); }
        }

        /// <summary>
        /// 构建函数
        /// </summary>
        public CNewUnionWarInfo()
        {

        }

        /// <summary>
        /// 设置动态数据
        /// </summary>
        /// <param name="msg"></param>
        public void SetupDanymicBattleInfo(SEnterUnionBattleTowerMsg2244 msg)
        {
            // A null message keeps the current scene. Otherwise a new object replaces it, dropping
            // any points or self info patched in earlier.
            if (msg != null)
            {
                this.battleInfo = new CNewUnionWarDanymicBattleInfo(msg);
            }
        }

        /// <summary>
        ///  设置排名信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetupRankInfo(SSendUnionBattleTowerRankMsg2241 msg)
        {
            // listType -1 skips the whole message, including the owner row. Type 1 refreshes the
            // own-union list and type 0 the full list. Any other value refreshes neither list but
            // still replaces the owner row below.
            if (msg.listType == -1)
            {
                return;
            }
            if (msg.listType == 1)
            {
                if (ltSelfUnionPlayeRankItemInfos == null)
                {
                    ltSelfUnionPlayeRankItemInfos = new List<CNewUnionWarSimpleRankInfo>();
                }
                // The list is passed by ref so RefreshLocalRankInfo can update the entries of this
                // field in place.
                RefreshLocalRankInfo(msg.rankInfo, ref ltSelfUnionPlayeRankItemInfos);
            }
            if (msg.listType == 0)
            {
                if (ltAllPlayeRankItemInfos == null)
                {
                    ltAllPlayeRankItemInfos = new List<CNewUnionWarSimpleRankInfo>();
                }
                RefreshLocalRankInfo(msg.rankInfo, ref ltAllPlayeRankItemInfos);
            }
            // A new object on each call. If ownerInfo is null, SetUp writes nothing, so the row
            // has default values with an empty role name.
            this.selfRankItemInfo = new CNewUnionWarSimpleRankInfo(msg.ownerInfo);
        }

        /// <summary>
        /// 刷新信息.
        /// </summary>
        /// <param name="msgInfos"></param>
        /// <param name="rankInfos"></param>
        public void RefreshLocalRankInfo(List<UnionBattleTowerRankInfo> msgInfos, ref List<CNewUnionWarSimpleRankInfo> rankInfos)
        {
            // A null message list empties the local list but keeps the list object itself.
            if (msgInfos == null)
            {
                if (rankInfos != null)
                {
                    rankInfos.Clear();
                }
                return;
            }

            // The ref parameter lets a list created here replace the caller's null field.
            if (rankInfos == null)
            {
                rankInfos = new List<CNewUnionWarSimpleRankInfo>();
            }

            // Syncs the local list to the message list in place, reusing existing entries.
            // Example: 5 local entries and 3 incoming update the first 3 and remove the last 2.
            // With 7 incoming, the 5 existing entries are updated and 2 new ones are appended.
            int iCount = msgInfos.Count;
            for (int i = 0; i < iCount; i++)
            {
                if (i >= rankInfos.Count)
                {
                    CNewUnionWarSimpleRankInfo info = new CNewUnionWarSimpleRankInfo();
                    rankInfos.Add(info);
                }
                // SetUp ignores a null element, so a null entry in the message keeps the reused
                // entry's old data, or defaults for a newly added entry.
                rankInfos[i].SetUp(msgInfos[i]);
            }

            int iLocalCount = rankInfos.Count;
            // Removes the leftover tail so the local count matches the message count.
            if (iLocalCount > iCount)
            {
                rankInfos.RemoveRange(iCount, iLocalCount - iCount);
            }
        }

        /// <summary>
        /// 解析角色自己的信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetupSelfDetailInfo(SUpdateRoleUnionBattleTowerPointMsg2243 msg)
        {
            // Creates an empty scene when needed so a self update that arrives before the enter
            // message is still stored. A later SetupDanymicBattleInfo replaces that scene.
            if (this.battleInfo == null)
            {
                this.battleInfo = new CNewUnionWarDanymicBattleInfo();
            }
            this.battleInfo.RefreshSelfBattleInfo(msg);
        }

        /// <summary>
        /// 解析动态信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetupFightInfo(SUpdateUnionBattleTowerPointMsg2242 msg)
        {
            // Same fallback as above. Points received before the enter message land on an empty
            // scene, which SetupDanymicBattleInfo later replaces.
            if (battleInfo == null)
            {
                battleInfo = new CNewUnionWarDanymicBattleInfo();
            }
            battleInfo.RefreshPoint(msg);
        }

        /// <summary>
        /// Clears the lists before dropping them, so views still holding a list see it empty. The
        /// getters then recreate empty lists, and BattleInfo an empty scene. The cached level table
        /// list is kept.
        /// </summary>
        public void ReleaseBattleInfo()
        {
            if (ltAllPlayeRankItemInfos != null)
            {
                ltAllPlayeRankItemInfos.Clear();
            }
            if (ltSelfUnionPlayeRankItemInfos != null)
            {
                ltSelfUnionPlayeRankItemInfos.Clear();
            }
            if (ltCommondVoiceDataId != null)
            {
                ltCommondVoiceDataId.Clear();
            }
            ltAllPlayeRankItemInfos = null;
            ltSelfUnionPlayeRankItemInfos = null;
            ltCommondVoiceDataId = null;
            this.selfRankItemInfo = null;
            this.battleInfo = null;
            this.TemporaryGsValue = 0;
        }
    }
}
