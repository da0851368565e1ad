using System;
using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// 等级类型
    /// </summary>
    public enum LevelType
    {
        /// <summary>
        /// None is -1 so that StaticLevel can be 0.
        /// </summary>
        None = -1,
        /// <summary>
        /// 静态等级
        /// </summary>
        StaticLevel = 0,
        /// <summary>
        /// 权重等级
        /// </summary>
        WeightLevel = 1,
        E_Person_Level = StaticLevel,
        WEIGHT = WeightLevel,
    }

    /// <summary>
    /// 目标类型
    /// </summary>
    public enum E_TaskTarget
    {
        /// <summary>
        /// 无目标
        /// </summary>
        None = 0,

        /// <summary>
        /// 角色等级
        /// </summary>
        Level = 65,

        /// <summary>
        /// 角色飞升等级
        /// </summary>
        PeakLevel = 66,

        /// <summary>
        /// 角色VIP等级
        /// </summary>
        VipLevel = 67,

        /// <summary>
        /// 穴位GS
        /// </summary>
        GS = 68,

        /// <summary>
        /// 托管兴趣阶级
        /// </summary>
        Interest = 69,

        /// <summary>
        /// 是否加入门派
        /// </summary>
        Family = 70,

        /// <summary>
        /// 是否加入阵营
        /// </summary>
        Camp = 71,

        /// <summary>
        /// 已婚
        /// </summary>
        Marriged = 72,

        /// <summary>
        /// 科技
        /// </summary>
        Tech = 73,

        /// <summary>
        /// 徒弟
        /// </summary>
        Student = 74,

        /// <summary>
        /// 环境变量
        /// </summary>
        EnvirmentVar = 75,

        /// <summary>
        /// 击杀
        /// </summary>
        KillMonster = 76,

        /// <summary>
        /// 采集
        /// </summary>
        OperateOrgan = 77,

        /// <summary>
        /// 获取物品
        /// </summary>
        Item = 78,

        /// <summary>
        /// 等待
        /// </summary>
        Wait = 79,

        /// <summary>
        /// 完成任务
        /// </summary>
        FinishTask = 80,

        /// <summary>
        /// 达到地点
        /// </summary>
        Position = 81,

        /// <summary>
        /// 获得BUFF
        /// </summary>
        Buff = 82,

        /// <summary>
        /// 使用技能
        /// </summary>
        Skill = 83,

        /// <summary>
        /// 护送
        /// </summary>
        Escort = 84,

        /// <summary>
        /// 杀人
        /// </summary>
        KillRole = 85,

        /// <summary>
        /// 消耗物品
        /// </summary>
        Consume=86,

		/// <summary>
		/// 等待时间检查
		/// </summary>
		WaitChectTime = 79,
        /// <summary>
        /// 直接提交
        /// </summary>
        DirectSubmit = 89,
        /// <summary>
        /// 使用物品范围(距离目标点)
        /// </summary>
        UseItemRange = 92,
        SingleModel = 93,
        SurvivalModel = 94,
    }

    /// <summary>
    /// NPC服务类型
    /// </summary>
    public enum NpcServiceType
    {
        /// <summary>
        /// The service codes match the NPC table; 0 means the NPC offers no service.
        /// </summary>
        None = 0,
        /// <summary>
        ///服饰商店
        /// </summary>
        Sell = 1,
        /// <summary>
        ///珍宝阁
        /// </summary>
        Buy = 2,
        /// <summary>
        ///兴趣列表
        /// </summary>
        Friends = 3,
        /// <summary>
        ///买文物
        /// </summary>
        BuyAntique = 4,
        /// <summary>
        ///卖文物
        /// </summary>
        SellAntique = 5,
        /// <summary>
        ///发放帮派令
        /// </summary>
        OwnTradeUnion = 6,
        /// <summary>
        ///申请帮派令
        /// </summary>
        FriendTradeUnion = 7,
        /// <summary>
        ///征收帮派令
        /// </summary>
        EnemyTradeUnion = 8,

        /// <summary>
        /// 结盟
        /// </summary>
        Sworn =9,

        /// <summary>
        /// 召集令
        /// </summary>
        UnioinOrder=10,
        /// <summary>
        /// 镖师
        /// </summary>
        UnionEscort = 11,
        BuyGoWhereNpc = 12,
        FindWhichNpc = UnioinOrder,
        FindWhichNpcAfterBattle = UnionEscort,
        MakeFriend = Friends,
        DragonPioneer = 16,
    }

    /// <summary>
    /// 返回是否成功
    /// </summary>
    public enum E_TalkFunc
    {
        /// <summary>
        /// None is -1, while CONTINUE is 0 and counts as a real result.
        /// </summary>
        None = -1,
        /// <summary>
        /// 是否接受任务
        /// </summary>
        CONTINUE = 0,
        /// <summary>
        /// 接受任务
        /// </summary>
        ACCEPT  = 1,
        /// <summary>
        /// 进入对话
        /// </summary>
        DIALOG = 2,
        /// <summary>
        /// 进入选择
        /// </summary>
        SELECT = 3,
        /// <summary>
        /// 界面
        /// </summary>
        WINDOW = 4,
        Next = CONTINUE,
        SubmitTask = WINDOW,
        Show = DIALOG,
        AnswerOption = SELECT,
        Normal = CONTINUE,
        Service = WINDOW,
        Yes = ACCEPT,
        NO = DIALOG,
        Answer = SELECT,
    }

    /// <summary>
    /// 对话按钮类型
    /// </summary>
    public enum E_DialogBtnType
    {
        None = 0,
        Accept = 1,
        GiveUp = 2,
        Story = 3,
        Show = Story,
        AcceptTask = Accept,
        Answer = GiveUp,
        Progress = Story,
        Close = GiveUp,
    }

    /// <summary>
    /// 任务提交类型
    /// </summary>
    public enum E_TaskSumitType
    {
        /// <summary>
        /// Sets how several sub-conditions combine; AND is 0, so it is the default.
        /// </summary>
        AND = 0,
        OR = 1,
        NOT = 2,
        SELECT = OR,
        NORMAL = AND,
    }

    /// <summary>
    /// 任务的成功类型
    /// </summary>
    public enum E_TaskSuccessType
    {
        /// <summary>
        /// This has the same values as E_TaskTriggerType; keep the two in step if either changes.
        /// </summary>
        AUTO = 0,
        UI_RECEIVE = 1,
        NPC_RECEIVE = 2,
        OTHER_GIVE = 3,
        Message = UI_RECEIVE,
    }

    /// <summary>
    /// 任务的触发类型
    /// </summary>
    public enum E_TaskTriggerType
    {
        AUTO = 0,
        UI_RECEIVE = 1,
        NPC_RECEIVE = 2,
        OTHER_GIVE = 3,
    }

    /// <summary>
    /// 任务类型
    /// </summary>
    public enum E_TaskType
    {
        /// <summary>
        /// None is -1 and DELEGATION is 0, so default(E_TaskType) is DELEGATION, not None.
        /// CANACCEPT at 1000 is a separate category, not a type from the table.
        /// </summary>
        None=-1,
        //委派
        DELEGATION = 0,
        //主线任务
        MAIN  = 1,
        //支线任务
        SIDE = 2,
        //兴趣任务
        SUB_JOB = 3,
        //门派任务
        FAMILY = 4,
        //跟随任务
        TEACH = 5,
        //日常任务
        DAILY = 6,
        //阵营任务
        CAMP = 7,
        //之界任务
        WORLD = 8,
        //协助任务
        ASSIST = 9,
        //副本任务
        INSTANCE = 10,
        //天龙帮任务
        DragonTeam = 11,
        //帮派副本任务
        UnionDungeon = 12,

        /// <summary>
        /// 之类型,请勿操作
        /// </summary>
        CANACCEPT=1000,
        ParallelAchieve = 1001,
        MainTask = MAIN,
        DailyTask = DAILY,
        Achievement = 1004,
        MemberGift = 1005,
        E_Towntask = 1006,
        // The task window's tabs: the main and the side (branch) tasks.
        eMainTask = MAIN,
        eBranchTask = SIDE,
        EventTask = 1009,
        eEventTask = 1010,
        ePeriodTask = 1011,
        E_TaskType_Dail = DAILY,
        CommonFinishCountTask = 1013,
        E_TaskType_Social = 1014,
        E_TaskType_KillMonsterCheefux = 1015,
        GUARDIAN = 1016,
        InteractWithNpc = 1017,
        Teaching = 1018,
        SpeedCounter = 1019,
        TreasureBox = 1020,
    }

    /// <summary>
    /// Implicit values starting at None = 0.
    /// </summary>
    public enum E_StrongFunctionType
    {
        None,
        /// <summary>
        /// 功能入口
        /// </summary>
        Function,
        /// <summary>
        /// 活动
        /// </summary>
        Activity,
        /// <summary>
        /// 活动功能
        /// </summary>
        ActivityFunctionType,
        PAGEFUNCTION = Function,
    }

    /// <summary>
    /// 子集类型
    /// </summary>
    public enum E_SubcategoryType
    {
        None,
        /// <summary>
        /// 变强功能
        /// </summary>
        BecomeStrong,
        /// <summary>
        /// 其他
        /// </summary>
        Other,
        E_Single = 3,
    }


    /// <summary>
    /// Categories by range: basic map items below 100, markers from 101, roaming players from 1000,
    /// the world map at 2000 and ordinary hints at 3000.
    /// </summary>
    public enum E_MapComponetType
    {
        E_None = 0,
        E_Monster = 1,//怪物
        E_MapLink = 2,//连接点
        E_Txt = 3,//文本信息
        E_Organ = 101,//挂点

        E_TeamMember = 102,//队员信息

        E_MarkSprite = 103,//通用标示
        E_NpcSprite = 104,//npc
        E_NavTarget = 105,  //寻路目标

        E_RoamSprite = 1000,//漫游玩家
        E_HigherRoamSprite = 1001, //高级漫游玩家
        E_CrossBattleBoss =1002,  //跨服战Boss


        E_RebornCountDown = 1003,//百步穿杨复活时间

        E_WorldMapComp = 2000,//世界地图

        E_Normal = 3000, //普通地图提示
        ET_TaskDoorIcon = 3001,
        ET_BCUnionWarRoamSprite = 3002,
        ET_Organ = 3003,
        ET_Npc = 3004,
        ET_TeamMember = 3005,
        ET_CrossBattleBossPanel = 3006,
        ET_CrossBattleCountDownPanel = 3007,
        ET_Common = E_MarkSprite,
        ET_Link = E_MapLink,
        ET_RoamSprite = 3010,
        ET_NavTargetPanel = 3011,
        ET_WorldMapPanel = E_WorldMapComp,
        ET_RoamSpriteHigher = 3013,
    }

    /// <summary>
    /// Says whether a position is a raw coordinate or one already mapped onto the map, so it is
    /// converted only once.
    /// </summary>
    public enum E_MapComponetPositionType
    {
        E_None = 0,
        E_Raw = 1,//原始坐标
        E_Mapped = 2,//映射坐标
        ABSOLUTE = E_Mapped,
        ET_World = 4,
    }

    /// <summary>
    /// 不需要在表中创建的类型，暂时就枚举在这边
    /// </summary>
    public enum E_TaskGuideType
    {
        None,
        /// <summary>
        /// 事件,寻路
        /// </summary>
        FindPath,
        /// <summary>
        /// 事件,去某个界面
        /// </summary>
        GotoUI,
    }

    /// <summary>
    /// 等级引导类型
    /// </summary>
    public enum E_GuideType
    {
        //硬性  打开某界面后引导位置隐藏
        CONSTRAINT,
        //中间一直显示
        SEMICONSTRAINT,
        //软性  
        WEAKCONSTRAINT,

    }
    /// <summary>
    /// 等级限制类型
    /// </summary>
    public enum E_WeightOrLevel
    {
        /// <summary>
        /// Implicit values 0, 1 and 2.
        /// </summary>
        None,
        Weight,
        Level,
        E_Weight_Empty = 3,
        eOCom_Weight = Weight,
        WeightLimit = Weight,
        E_WeightOrLevel_CertainLevel = Level,
        E_WeightLevel_Hierarchy = 7,
        E_EquipRingLevel = Weight,
        RealWeight = 9,
        E_Weight_Level = 10,
        WeightValue = Weight,
        Item = 12,
        LT_BaseLevel = 13,
        TARGET_PLAYERLEVEL = Level,
    }

    /// <summary>
    /// GM指令类型
    /// </summary>
    public enum E_DirectPurchasing_RefreshType
    {
        /// <summary>
        /// 永不刷新
        /// </summary>
        E_NeverRefresh=1,
        /// <summary>
        /// 每日刷新
        /// </summary>
        E_Everyday=2,
     }

    /// <summary>
    /// A pair of item id and count, used as a value type.
    /// </summary>
    public struct ItemIDNumVO
    {
        public int id;
        public int count;
    }

    /// <summary>
    /// 变身类型  <星级 然后按每级的参数去读技能 0原始 1~3技能变身阶段如果有4阶可添加
    /// </summary>
    public enum E_AvatarChangeType
    {
        /// <summary>
        /// 当前type
        /// </summary>
        Currrent = -1,
        /// <summary>
        /// 原始
        /// </summary>
        Origin = 0,

        /// <summary>
        /// The stages are numbered 1 to 3 after Origin = 0; Currrent = -1 means the current stage
        /// rather than a fixed one.
        /// </summary>
        StageOne=1,
        StageTwo=2,
        StageThree=3,
        None = 4,
        UnLoad = 5,
        Buff = 6,
        Shield = 7,
        IsMutation = 8,

    }

    /// <summary>
    /// 道职业
    /// </summary>
    public enum E_Carrer
    {
        /// <summary>
        /// ALL is 0 and applies to every career.
        /// </summary>
        ALL = 0,
        LIEUTENANT = 1,
        ALEX = 2,
        TAOIST = 3,
        HEAVEN = 4,
        GESTAPO = 5,
        Carrer_None = ALL,
    }

    /// <summary>
    /// 章节阶段
    /// </summary>
    public enum E_ChapterStage
    {
        //起
        START,
        //承
        MIDDLE,
        //末
        END,
        CHAPTER_NAME = START,
        CHAPTER_DIC = MIDDLE,
        CHAPTER_TAST_NAME = END,
    }


    /// <summary>
    /// Numbered from 1 in chronological order up to China = 18, so the values can be compared to
    /// order eras.
    /// </summary>
    public enum E_YearsType
    {
        /// <summary>
        /// 上古
        /// </summary>
        Ancient = 1,
        /// <summary>
        /// 夏朝
        /// </summary>
        XiaDynasty = 2,
        /// <summary>
        /// 商朝
        /// </summary>
        ShangeDynasty = 3,
        /// <summary>
        /// 周朝
        /// </summary>
        ZhouDynasty = 4,	
        /// <summary>
        /// The era values without summaries carry on the same sequence.
        /// </summary>
        QinDynasty = 5,
        HanDynasty = 6,
        ThreeKingdomsDynasty = 7,	
        JinDynasty = 8,
        NorthernAndSouthernDynasties = 9,
        SuiDynasty = 10,
        TangDynasty = 11,
        FiveDynasties = 12,
        SongDynasty = 13,
        YuanDynasty = 14,
        MingDynasty = 15,
        QingDynasty = 16,
        RepublicOfChina = 17,
        /// <summary>
        /// 中国
        /// </summary>
        China = 18,
    }

    /// <summary>
    /// 收录物品标签
    /// </summary>
    public enum ActivityItemTag
    {
        /// <summary>
        /// None is 0; the tags follow the table's values.
        /// </summary>
        None = 0,
        /// <summary>
        /// 经验
        /// </summary>
        Exp = 1,
        /// <summary>
        /// 装备
        /// </summary>
        Equip = 2,
        /// <summary>
        /// 历练
        /// </summary>
        Contribution = 3,
        /// <summary>
        /// 文物
        /// </summary>
        Antique = 4,
        /// <summary>
        /// 宝珠
        /// </summary>
        Jewel = 5,
        /// <summary>
        /// 荣誉币
        /// </summary>
        Honor = 6,
        /// <summary>
        /// 稀有品
        /// </summary>
        RareItem = 7,
        /// <summary>
        /// 坐骑装备
        /// </summary>
        MountEquip = 8,
        /// <summary>
        /// 银币
        /// </summary>
        Silver = 9,
        /// <summary>
        /// 元宝
        /// </summary>
        Gold = 10,
        /// <summary>
        /// 灵力
        /// </summary>
        piritualPower = 11,
        /// <summary>
        /// 元神培养资源
        /// </summary>
        Pet_grow =12,
        TodayFreeIt = 13,
        MannaLv87 = 14,
        MannaLv86 = 15,
        MannaLv84 = 16,
        MannaLv83 = 17,
        MannaLv88 = 18,
        MannaLv85 = 19,
        ProsperityLv88 = 20,
        New = 21,
        ProsperityLv87 = 22,
        DoubleProFuRong = 23,
        DoubleProFuHun = 24,
        DoubleProFuWei = 25,
    }

    /// <summary>
    /// 直购提示类型
    /// </summary>
    public enum E_ShopLimitType
    {
        /// <summary>
        /// None is 0, meaning no purchase limit.
        /// </summary>
        None=0,
        //日限购
        Day=1,
        //周限购
        Week=2,
        //终生限购
        Life=3,
        NOT_LIMIT = None,
        PLAYER = 5,
        VIP = 6,
        Daily = Day,
        Limited = Life,
        ByDay = Day,
        DayLimit = Day,
        TotalLimit = Life,
    }

    /// <summary>
    /// 竞价限制
    /// </summary>
    public enum E_BuyLimit_Type
    {
        /// <summary>
        /// None is 0; the value picks which stat the bid limit is checked against.
        /// </summary>
        None=0,
        GloryScore = 1,//声望值
        Grading = 2,//评分
        Level = 3,           //角色等级
        VIP=4,           //VIP
        TeamGlory = GloryScore,
        Ladder = Grading,
        MainRoleLevel = Level,
        VipLevel = VIP,
        EBLT_GoldTeamLevel = GloryScore,
        EBLT_LadderLevel = Grading,
    }

    /// <summary>
    /// 龙脉占领当局内物品类型
    /// </summary>
    public enum E_DragonVeinGameType
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 攻击
        /// </summary>
        Attack=1,
        /// <summary>
        /// 占领
        /// </summary>
        Occupy=2,
    }


    /// <summary>
    /// 连线类型
    /// </summary>
    public enum E_DungeonLineType
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 单向连线
        /// </summary>
        OneWay = 1,
        /// <summary>
        /// 双向连线
        /// </summary>
        TwoWay = 2,
        doubleWay = TwoWay,
    }

    /// <summary>
    /// 活动功能类型
    /// </summary>
    public enum E_ActivityFunctionType
    {
		/// <summary>
		/// There are gaps: 33 to 37 and 42 to 52 are unused, so the values are not a dense index.
		/// </summary>
		None = 0,
        /// <summary>
        /// 兴趣托管
        /// </summary>
        InterestDelegate = 1,
        /// <summary>
        /// 帮派托管
        /// </summary>
        UnionDelagete = 2,
        /// <summary>
        /// 阵营托管
        /// </summary>
        CampDelegate = 3,
        /// <summary>
        /// 历练托管
        /// </summary>
        PrestigeDelegate = 4,
        /// <summary>
        /// 藏宝自动收集
        /// </summary>
        DiggingTreasure = 5,
        /// <summary>
        /// 寻宝线索自动收集
        /// </summary>
        ClueDiggingTreasure = 6,
        /// <summary>
        /// 寻穴自动前往
        /// </summary>
        Acupuncture = 7,
        /// <summary>
        /// 秘境入侵自动翻牌
        /// </summary>
        SecretInvasion = 8,
        /// <summary>
        /// 巅峰切磋
        /// </summary>
        MatchTheMatch = 9,
        /// <summary>
        /// 交易行监控
        /// </summary>
        AntiqueDeal = 10,
        /// <summary>
        /// 大秘境自动设置参数
        /// </summary>
        BigSecret = 11,
        /// <summary>
        /// 野外BOSS
        /// </summary>
        FieldBoss = 12,
        /// <summary>
        /// 队伍天梯
        /// </summary>
        TeamLadder = 13,
        /// <summary>
        /// 阵营天梯
        /// </summary>
        CampLadder = 14,
        /// <summary>
        /// 奇遇
        /// </summary>
        EarthwalkAdventure = 15,
        /// <summary>
        /// 世界事件
        /// </summary>
        WorldEvent = 16,
        /// <summary>
        /// 人物任务
        /// </summary>
        WorldTask = 17,
        /// <summary>
        /// 通天神塔 天神塔废弃
        /// </summary>
        GreatPalace = 18,
        /// <summary>
        /// 大帮派入侵
        /// </summary>
        UnionInvasion = 19,
        /// <summary>
        /// 大帮派战
        /// </summary>
        UnionBattle = 20,
        /// <summary>
		/// 帮派历练
		/// </summary>
        UnionParty = 21,
        /// <summary>
		/// 挑战副本
		/// </summary>
        DungeonBattle = 22,
        /// <summary>
        /// 跨服拍卖
        /// </summary>
        CrossServiceAuction = 23,
        /// <summary>
		/// 朝廷委派
		/// </summary>
        CareerDelegate = 24,
        /// <summary>
        /// 八卦（镜像）
        /// </summary>
        HexagramsTeamMirror = 25,
        /// <summary>
        /// 每日问答
        /// </summary>
        DailyAnswer = 26,
        /// <summary>
        /// 5v5组队天梯
        /// </summary>
        LadderTeam5v5 = 27,
        /// <summary>
        /// 帮派传功
        /// </summary>
        UnionTeach = 28,
        /// <summary>
        /// 自动爬塔
        /// </summary>
        DemonTowerHangUp = 29,
        /// <summary>
        /// 帮派龙脉护送
        /// </summary>
		UnionChargeDarts = 30,
        /// <summary>
        /// 帮派召集令
        /// </summary>
        UnionOrder = 31,
        /// <summary>
        /// 爬塔插旗
        /// </summary>
        DemonTowerFlag = 32,
        /// <summary>
        /// 夺取材料
        /// </summary>
        GrabMaterial = 38,
        /// <summary>
        /// 世界前哨
        /// </summary>
        WorldBoss = 39,
        /// <summary>
        /// 帮派入侵
        /// </summary>
        UnionInvade = 40,
        /// <summary>
        /// 帮派入侵烽火
        /// </summary>
        UnionInvadeBossContend = 41,

        /// <summary>
        /// 53 stands far apart from the others, after the gap from 42.
        /// </summary>
        RaidersLostArk = 53,
    }


    /// <summary>
    /// 问卷表提交条件类型
    /// </summary>
    public enum E_HexaLevelupReqType
    {
        /// <summary>
        /// Implicit values from None = 0.
        /// </summary>
        None, //无需求
        RoleLevel, //角色等级
        SkillLevel, //法相修炼等级
        Task, //主线任务
        Interest, //兴趣阶级
        Instance, //已通关副本
        Level = RoleLevel,
        Sociaty = Interest,
        CampaignInstance = Instance,
    }

    public enum FinishEffectType
    {
        /// <summary>
        /// NONE is 0, so default(FinishEffectType) shows no effect.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// 任务成功
        /// </summary>
        TASK_SUCCESS = 1,
        /// <summary>
        /// 子任务成功，且屏蔽了大部分常规效果
        /// </summary>
        MISSION_SUCCESS = 2,
        eSuccessType = TASK_SUCCESS,
        eFailType = 4,
    }

    public enum SubTaskFinishEffectType
    {
        /// <summary>
        /// NONE is 0, so default(SubTaskFinishEffectType) shows no icon.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// 打勾
        /// </summary>
        TICK = 1,
        /// <summary>
        /// 脚印
        /// </summary>
        FOOTMARK = 2,
        /// <summary>
        /// 放大镜
        /// </summary>
        MAGNIFIER = 3,
        /// <summary>
        /// 法卷
        /// </summary>
        DOCUMENT = 4,
        eDefaultType = 5,
        eProfitType = 6,
        ePrestigeType = 7,
        eTreasureBoxType = 8,
        eGiftBagType = 9,
    }

    /// <summary>
    /// 任务共享类型
    /// </summary>
    public enum TaskAcceptShareType
    {
        /// <summary>
        /// None is 0, meaning the task is not shared.
        /// </summary>
        None = 0,
        /// <summary>
        /// 队伍
        /// </summary>
        Team = 1,
        /// <summary>
        /// 门派
        /// </summary>
        Family = 2,
        /// <summary>
        /// 阵营
        /// </summary>
        Camp = 3,
        /// <summary>
        /// 地图
        /// </summary>
        Map = 4,
        /// <summary>
        /// 服务器
        /// </summary>
        Server = 5,
        /// <summary>
        /// 研修
        /// </summary>
        Teach = 6,
        /// <summary>
        /// 情缘
        /// </summary>
        Marriage = 7,
        /// <summary>
        /// 任务
        /// </summary>
        View = 8,
    }

    public enum E_TaskWaitShowType
    {
        /// <summary>
        /// WaitFinish takes 1 implicitly, and the members after it follow on.
        /// </summary>
        None = 0,
        /// <summary>
        /// 等待倒计时结束
        /// </summary>
        WaitFinish,
        /// <summary>
        /// 任务保持
        /// </summary>
        KeepAlive,
        /// <summary>
        /// 限时挑战副本(保活UI需要对应副本名称)
        /// </summary>
        TIMEDCHALLENGE,
        Type_0 = None,
        Type_1 = WaitFinish,
        Type_2 = KeepAlive,
        Type_3 = TIMEDCHALLENGE,
    }

    /// <summary>
    /// Values start at 1 with no zero member, so default(InstanceSimpleBelongType) is 0 and matches
    /// no named owner.
    /// </summary>
    public enum InstanceSimpleBelongType
    {
        /// <summary>
        /// 个人
        /// </summary>
        Private = 1,
        /// <summary>
        /// 队伍
        /// </summary>
        Team = 2,
        /// <summary>
        /// 帮派
        /// </summary>
        Union = 3,
        /// <summary>
        /// 阵营
        /// </summary>
        Camp = 4,
    }

    /// <summary>
    /// 奖励加成方式
    /// </summary>
    public enum EValueType
    {
        /// <summary>
        /// Fixed is 0, so default(EValueType) is Fixed, not None; None takes 2 implicitly.
        /// </summary>
        Fixed = 0,
        Percent = 1,
        None,
    }



    /// <summary>
    /// 副本红包的配至方式
    /// </summary>
    public enum EHonorArticleConditionType
    {
        /// <summary>
        /// The values are table ids in the 45010000 range, and None is 0.
        /// </summary>
        None = 0,
        /// <summary>
        /// 根据玩家佩戴装备的等级
        /// </summary>
        EquipLevel = 45010001,
        /// <summary>
        /// 根据玩家坐骑的等级
        /// </summary>
        MountLevel = 45010002,
        /// <summary>
        /// 根据通关时间
        /// </summary>
        InstanceFinshTime = 45010003,
        /// <summary>
        /// 根据当前背包文物
        /// </summary>
        AntiqueCollect = 45010004,
        /// <summary>
        /// 通过角色等级
        /// </summary>
        RoleLevel = 45010005,
    }




    /// <summary>
    /// 天枢衡基等级类型
    /// </summary>
    public enum ActivityOpenCoinsitionType
    {
        /// <summary>
        /// Time reuses the InstanceGroup summary, but the two codes differ (4 and 5).
        /// </summary>
        None = 0,
        /// <summary>
        /// 主线任务
        /// </summary>
        Task = 1,
        /// <summary>
        /// 等级
        /// </summary>
        LevelOrPeakLevel = 2,
        /// <summary>
        /// 兴趣阶级
        /// </summary>
        InterestLevel = 3,
        /// <summary>
        /// 包含副本
        /// </summary>
        InstanceGroup = 4,
        /// <summary>
        /// 包含副本
        /// </summary>
        Time= 5,
        /// <summary>
        /// 帮派等级
        /// </summary>
        UnionLevel=6,
        VipLevel = 7,
    }



    /// <summary>
    /// 渠道特权类型
    /// </summary>
    public enum ChannelPrivilegesType
    {
        /// <summary>
        /// 红包
        /// </summary>
         RedBag=1,
         RedPacket = RedBag,
         RedBage = RedBag,
         Cpl_Red = RedBag,

    }

    /// <summary>
    /// ChildCount is 0, so default(TitleShowType) shows the child count.
    /// </summary>
    public enum TitleShowType
    {
        ChildCount = 0,
        FinishCount = 1,
        Hide = 2,
        CustomizeEx = 3,
    }

    /// <summary>
    /// Antique is set to 1 and the members after it follow in order from 2 to 5.
    /// </summary>
    public enum  TreasureDataType
    {
        /// <summary>
        /// 文物
        /// </summary>
        Antique = 1,
        /// <summary>
        /// 副本
        /// </summary>
        Instance,
        /// <summary>
        /// BOSS
        /// </summary>
        FieldBoss,
        /// <summary>
        /// 寻穴
        /// </summary>
        FindAcupoint,
        /// <summary>
        /// 铲子
        /// </summary>
        Shovel,
        INSTANCE_GROUP = Instance,
        FIND_ACUPOINTS = FindAcupoint,
        WorldBoss = FieldBoss,
        FindCollarBone = FindAcupoint,
        DIG_TREASURE = Shovel,
        Treasure = FindAcupoint,
        Consume = Shovel,
    }


    //元神派遣
    public enum PetDispatchConditionClassificationType
    {
        /// <summary>
        /// Sets how many pets a dispatch condition checks: one, N, or all.
        /// </summary>
        None = 0,
        Single,//单个
        Pet_N,//N个
        All,//全部
    }
    
    //元神派遣
    public enum PetDispatchConditionType
    {
        /// <summary>
        /// The members are grouped as single, N and all; MAX stays last and acts as the count of
        /// members.
        /// </summary>
        None = 0,
        Pet_Level,//元神等级
        Pet_Quality,//元神品质
        Pet_Star,//元神星级
        Pet_FightPower,//元神战力
        Pet_ReincarnationLevel,//元神轮回等级
        Pet_DevourLevel,//元神吞噬等级
        Pet_GatherSoulLevel,//元神聚魂等级
        Pet_ID,//元神可派遣id

        Pet_N_FightPower,//N个元神总战力
        Pet_N_ReincarnationLevel,//N个元神平均轮回等级
        Pet_N_DevourLevel,//N个元神平均吞噬等级
        Pet_N_GatherSoulLevel,//N个元神平均聚魂等级

        Pet_All_FightPower,//全部元神总战力
        Pet_All_ReincarnationLevel,//全部元神平均轮回等级
        Pet_All_DevourLevel,//全部元神平均吞噬等级
        Pet_All_GatherSoulLevel,//全部元神平均聚魂等级
        MAX,
    }
}
