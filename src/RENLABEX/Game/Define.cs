/*
 * Declares enumerations for game features (union war, hot-update progress, welfare tabs, items,
 * red points, red bags and more) and the IMoudle module interface. Most enums give extra names to
 * existing values with `Name = Other`. Names that share a value compare equal, a switch may list
 * only one of them per value, and Enum.ToString on a shared value returns one of its names with no
 * guaranteed choice. A member written without a value takes the previous member's value plus one,
 * so inserting or moving such a member shifts the ones after it, up to the next explicit value. A
 * cast from an int never fails, so an unnamed number passes through as that enum unchanged.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// 联盟战战斗中玩家的头顶标识
    /// </summary>
    public enum E_UnionWarPlayerFlag
    {
        /// <summary>
        /// None is 0, the value a field of this type holds by default, so an unset flag reads as no
        /// mark.
        /// </summary>
        None = 0,
        Mark_A = 1,
        Mark_B = 2,
        Mark_C = 3,
        Mark_D = 4,
        Mark_E = 5,
        Mark_F = 6,
        Mark_G = 7,
        Mark_H = 8,
        /// <summary>
        /// The two special flags sit at 100 and 101, so 9 to 99 have no name, and a cast from one
        /// of them yields an unnamed flag rather than an error.
        /// </summary>
        KillMost = 100,//击杀王
        KillBoss = 101,//boss杀手
        /// <summary>
        /// The E_TeamType names add no values: 1 to 8 alias Mark_A to Mark_H in order (E_TeamType_3
        /// is Mark_C, 3), and the last two alias the special flags by matching number, so the enum
        /// holds eleven distinct values.
        /// </summary>
        E_TeamType_1 = Mark_A,
        E_TeamType_2 = Mark_B,
        E_TeamType_3 = Mark_C,
        E_TeamType_4 = Mark_D,
        E_TeamType_5 = Mark_E,
        E_TeamType_6 = Mark_F,
        E_TeamType_7 = Mark_G,
        E_TeamType_8 = Mark_H,
        E_TeamType_101 = KillBoss,
        E_TeamType_100 = KillMost,
    }
    /// <summary>
    /// 联盟战奖励
    /// </summary>
    public enum E_UnionWarRewardState
    {
        CannotGet = 0,
        CanGet = 1,
        Got = 2,
        /// <summary>
        /// Only 0, 1 and 2 exist; the seven names from here on are aliases, and three of them
        /// (Cant, Cannot, UnGet) stand for CannotGet.
        /// </summary>
        Cant = CannotGet,
        Can = CanGet,
        Cannot = CannotGet,
        Already = Got,
        UnGet = CannotGet,
        IsCanGet = CanGet,
        IsGet = Got,
    }
    /// <summary>
    /// 联盟战奖励类型
    /// </summary>
    public enum E_UnionWarRewardType
    {
        None = 0,
        WeekReward = 1,
        SeasonReward = 2,
        /// <summary>
        /// The aliases cross: Zone is SeasonReward (2) while Season is WeekReward (1), so comparing
        /// a reward type with Season matches a week reward.
        /// </summary>
        Zone = SeasonReward,
        Season = WeekReward,
    }
    /// <summary>
    /// 联盟战盟战生成物类型
    /// </summary>
    public enum E_UnionWarSpriteBornType
    {
        None = 0,
        Boss = 1,
        Box = 2,
    }
    public enum E_UnionWarVsRecordType
    {
        None = 0,
        CurrentRecord = 1,
        HistoryRecord = 2,
        PLAYBACK = CurrentRecord,
        SEASON_RECORD = HistoryRecord,
    }
    /// <summary>
    /// The states run from 0 to 18 with no gap and no repeat apart from the CheckManifest alias, so
    /// a numeric range covers a block of steps: a value v with StartDownload &lt;= v &amp;&amp; v
    /// &lt;= DownloadingRes is one of 2, 3 or 4.
    /// </summary>
    public enum E_UpdateState
    {
        E_UpdateState_None = 0,             // 未开始
        E_UpdateState_CheckVersion = 1,     // 检查版本信息
        E_UpdateState_StartDownload = 2,    // 开始下载
        E_UpdateState_CheckDownloadRes = 3, // 检查下载资源信息
        E_UpdateState_DownloadingRes = 4,   // 下载中
        E_UpdateState_CheckUnZipRes = 5,    // 检查 zip
        E_UpdateState_UnZipRes = 6,         // 解压资源
        E_UpdateState_CheckFileError = 7,   // 校验 md5 失败
        E_UpdateState_QueryRepairVersion = 8,   // 查询修补信息
        E_UpdataState_QueryRepairList = 9,      // 查询修补列表
        E_UpdateState_CheckDownloadRepairZipRes = 10,   // 修补时，查询本地是否有存在文件
        E_UpdateState_DownloadingRepairZipRes = 11,     // 下载修补文件
        E_UpdateState_CheckUnZipRepairRes = 12, // 检查修补文件并解压
        E_UpdateState_UnZipRepairRes = 13,      // 修补文件解压完成
        E_UpdateState_QueryHttpError = 14,      // http 请求失败
        E_UpdateState_RequeryHttp = 15,         // 请求 http
        E_UpdateState_Finish = 16,              // 完成更新
        E_UpdateState_Restart = 17,             // 重启游戏更新
        E_UpdateState_ConfirmingUpgrade = 18,
        CheckManifest = E_UpdateState_CheckVersion,
    }

    /// <summary>
    /// Normal is 0 and SoulFeather 1 by implicit numbering, so default(E_UseWingType) is Normal.
    /// </summary>
    public enum E_UseWingType
    {
        Normal,
        SoulFeather,
    }
    /// <summary>
    /// None is 0 and the unvalued members after it count up, which puts SignIn at 1 and
    /// SuperTombOrder at 17.
    /// </summary>
    public enum E_WelfareEnmu
    {
        None,
        //福利
        SignIn,  //每日签到
        LevelWelfare, //等级福利
        OnlineWelfare, //在线福利
        InstanceWelfare, //副本福利
        EightDayWelfare, //八日福利
        BuyBackWelfare, //回购福利
        FirstRecharge, //首充奖励
        MonthCard, //月卡
        GrowFund, // 基金
        DailyBuy, // 限时活动
        CDKey,          //礼包cd领取
        Aheaddownload, //提前下载
        GrowthMonthCard,  //成长月卡
        InviteFriends,  // 邀请好友
        GodAmulet, // 神符
        TombOrder, //鬼王墓令
        SuperTombOrder, //鬼王至尊墓令
        /// <summary>
        /// UW_OnceDaymonthCard takes 18 explicitly, exactly one past SuperTombOrder, so the
        /// implicit and explicit runs meet without gap or overlap; a member inserted above would
        /// push the implicit run to 18 and make it an alias of this one.
        /// </summary>
        UW_OnceDaymonthCard = 18,
        UW_GrowthFund = 19,
        UW_DailyGift = 20,
        UW_ExChange = 21,
        UW_Download_jiaocheng = 22,
        UW_GrowthMonthCard = 23,
        UW_InvitationCode = 24,
        UW_Box = 25,
        UW_InvertedBucket = 26,
        UW_SuperInvertedBucket = 27,
        /// <summary>
        /// UW_Count is 28, one above UW_SuperInvertedBucket; TheWelfareToggle_BuyBack at 34 lies
        /// above it, and 29 to 33 have no name.
        /// </summary>
        UW_Count = 28,
        // The window's names of the gift tabs (its list of cases follows the declared order: level, online, dungeon)
        // and the gift board's names of the same three, which the board reads as the tab it was opened for.
        UW_DaymonthCard = LevelWelfare,
        UW_GiftForFeedback = OnlineWelfare,
        TheWelfareToggle_Gift = InstanceWelfare,
        // The window's name of the eight-day tab, which the logic opens as EightDayWelfare.
        UW_EightDay = EightDayWelfare,
        /// <summary>
        /// TheWelfareToggle_BuyBack is its own value 34, not an alias of BuyBackWelfare (6), so the
        /// two do not compare equal.
        /// </summary>
        TheWelfareToggle_BuyBack = 34,
        /// <summary>
        /// The three Chinese names are further aliases of 2, 3 and 4, the same values as
        /// LevelWelfare, OnlineWelfare and InstanceWelfare and as the three gift names above.
        /// </summary>
        等级礼包 = LevelWelfare,
        在线礼包 = OnlineWelfare,
        副本礼包 = InstanceWelfare,
    }
    public enum E_WorldBossRankType
    {
        None = 0,
        Player = 1,
        Union = 2,
        E_Player = Player,
        E_Union = Union,
    }

    /// <summary>
    /// Only three values exist: None 0, FollowCar 1 and Payment 2 by implicit numbering.
    /// AccompanyPlayer is the idle 0, while State_Escort, eStateRoleWithGold and EscortPlayer all
    /// equal FollowCar.
    /// </summary>
    public enum EscortPlayerState
    {
        None, //空闲
        FollowCar,//跟随镖车
        Payment,//缴费中
        State_Escort = FollowCar,
        eStateRoleWithGold = FollowCar,
        AccompanyPlayer = None,
        EscortPlayer = FollowCar,
        EscortWhoEscortSuccessful = Payment,
    }
    /// <summary>
    /// default(EscortState) is None (0); Escorting and PROCESSING are both 1.
    /// </summary>
    public enum EscortState
    {
        None,
        Escorting,
        PROCESSING = Escorting,
    }
    /// <summary>
    /// ShowAll to ShowActive are implicitly 0 to 3, so ShowUncompleted = 4 and find = 5 continue
    /// the run without a gap; activeFail is 3, the same as ShowActive.
    /// </summary>
    public enum FindAcupointAreaOperateState
{
    ShowAll,
    ShowDefault,
    ShowPassive,
    ShowActive,
    ShowUncompleted = 4,
    find = 5,
    activeFail = ShowActive,
}
    /// <summary>
    /// Hide is -1, so DefautShow, which has no value of its own, is 0, Passive 1 and Active 2;
    /// default(FindAcupointAreaState) is therefore DefautShow (and normal), not Hide.
    /// </summary>
    public enum FindAcupointAreaState
    {
        Hide = -1,
        DefautShow,
        Passive,
        Active,
        LockNotShow = Hide,
        normal = DefautShow,
    }

    /// <summary>
    /// NoOpen is -1, so NoApply is 0, the default of a field of this type, and Applied, BattleEnter
    /// and BattleEnd follow as 1, 2 and 3.
    /// </summary>
    public enum FlagCaptureState
    {
        NoOpen = -1,
        NoApply,
        Applied,
        BattleEnter,
        BattleEnd,
    }
    public enum FootMarkToggle
    {
        None=0,
        GradeFootMark=1, //等阶足迹
        FashionFootMark=2,//时装足迹
    }
    /// <summary>
    /// Uses the same numbers as FootMarkToggle for its two kinds but has no 0 member, so
    /// default(FootMarkType) is an unnamed value; moving between the two enums is a plain cast that
    /// keeps the number.
    /// </summary>
    public enum FootMarkType
    {
        GradeFootMark = 1, //等阶足迹
        FashionFootMark = 2,//时装足迹
    }
    /// <summary>
    /// Seven members a module implements; the interface itself fixes no call order, so whether
    /// OnLevelLoaded runs after Create, or Release after the last Update, rests with the code that
    /// drives it.
    /// </summary>
    public interface IMoudle
    {
        void Create();
        void Release();
        void OnLevelLoaded();
        /// <summary>
        /// Update receives the elapsed time as its only argument and LateUpdate receives none, so a
        /// module that needs the delta in LateUpdate must keep it from Update.
        /// </summary>
        void Update(float fDeltaTime);
        /// <summary>
        /// HandleInput returns nothing, so a module cannot report back that it consumed the input.
        /// </summary>
        void HandleInput(InputData iInputData);
        void LateUpdate();
        void OnApplicationPause(bool paused);
    }
    /*
	*服务器支持的道具类型
	*/
    public enum ItemType
    {
        None = 0,//未定义类型
        Normal = 1, //普通道具类型
        Equip = 2, //装备类型
        LimitedTimeNormal = 3, //限时道具
        MountPart = 4, //坐骑部件
        Amulet = 5, //护身符
        EightDiagramEquip = 6,//八卦装备
        /// <summary>
        /// Antique jumps from 6 to 12, so 7 to 11 have no name.
        /// </summary>
        Antique = 12,//古董
        /// <summary>
        /// From here the list mixes aliases of the base types 1 to 6 and 12 with new numbers such
        /// as TASK_ITEM (123) or Gem (146); a new number compares unequal to every base type.
        /// </summary>
        MountSpiritStone = 122,
        TASK_ITEM = 123,
        ALL_SIGLE_EQUITMENT_TYPE = 124,
        ALL_SINGLE_GEM_TYPE = 125,
        /// <summary>
        /// EHeroEquip, kEquipment, EEquip and ITEM_TYPE_EQUIP all equal Equip (2), so a switch
        /// handles them in one case and rejects any two of them as duplicate labels.
        /// </summary>
        EHeroEquip = Equip,
        EItemType_ArT = Antique,
        /// <summary>
        /// MountPart (4) has five aliases: MOUNT_EQUIP, kMountPart, EquipRefit, EMountEquip and
        /// RIDING_PART.
        /// </summary>
        MOUNT_EQUIP = MountPart,
        ITEM = Normal,
        VIP_RIGHT = 130,
        /// <summary>
        /// Mounts takes its number from EItemType.E_MountItem in the global namespace, so it
        /// changes with that enum; if that number equals another member here, Mounts becomes its
        /// alias and the compiler accepts it without a warning.
        /// </summary>
        Mounts = (int)global::EItemType.E_MountItem,
        kEquipment = Equip,
        kMountPart = MountPart,
        kMountSpiritStonePart = MountSpiritStone,
        kEightDiagram = EightDiagramEquip,
        LimitedtimeNormalItem = LimitedTimeNormal,
        ConstItem = 137,
        Jewel = 138,
        CollectionItem = 139,
        EquipRefit = MountPart,
        EquipMountSpiritStone = MountSpiritStone,
        EightDiagram = EightDiagramEquip,
        Fabao = 143,
        PWing = 144,
        General = Normal,
        Gem = 146,
        CommonEquip = 147,
        Hole = 148,
        EEquip = Equip,
        ENormal = Normal,
        EMountEquip = MountPart,
        EMountSpiritStoneEquip = MountSpiritStone,
        LIMITE_TIME_NORAMAL = LimitedTimeNormal,
        ANTIQUE_COMPLETE = 154,
        RIDING_PART = MountPart,
        Item_Type_Antique = Antique,
        ITEM_TYPE_EQUIP = Equip,
    }
    public enum MarriageMemorialGiftType
    {
        None = 0,
        GiftType_Week = 1,
        GiftType_Month = 2,
        /// <summary>
        /// MonthGift is 2 and DayGift 1, so DayGift compares equal to GiftType_Week, and
        /// Enum.ToString on 1 may print either name.
        /// </summary>
        MonthGift = GiftType_Month,
        DayGift = GiftType_Week,
    }

    public enum MarryEquipUpType
    {
        LevelUp = 0,
        Grade = 1,
        /// <summary>
        /// GradeUp and UPLEVEL are both 1, the Grade value, so UPLEVEL does not equal LevelUp (0).
        /// </summary>
        GradeUp = Grade,
        UPLEVEL = Grade,
    }

    /// <summary>
    /// No member is 0, so default(MarrySouvenirDayGiftType) matches neither Get nor Buy.
    /// </summary>
    public enum MarrySouvenirDayGiftType
    {
        Get = 1, //当天领取
        Buy = 2,//当天购买
    }
    public enum ProfessionEnum
    {//1采矿，2草药，3伐木，4炼材，5炼金，6烹饪
        /// <summary>
        /// Each value is the one before plus one, so subtracting 60000000 gives the position in the
        /// list above: Profession4 minus 60000000 is 4.
        /// </summary>
        Profession1 = 60000001,
        Profession2 = 60000002,
        Profession3 = 60000003,
        Profession4 = 60000004,
        Profession5 = 60000005,
        Profession6 = 60000006,
    }
    /// <summary>
    /// Starts at 1 with no 0 member, so default(ProfessionType) is unnamed.
    /// </summary>
    public enum ProfessionType
    {
        Collect = 1,//采集商
        Production = 2,//制作商
    }
    public enum TombOrderType
    {
        /// <summary>
        /// None is -1, so default(TombOrderType) is 0, which is TombOrder (and PanelDouDi), not
        /// None; the other four aliases all equal SuperTombOrder (1).
        /// </summary>
        None = -1,
        TombOrder = 0,//普通
        SuperTombOrder = 1,//至尊
        Super = SuperTombOrder,
        SupperType = SuperTombOrder,
        Supper_tomb = SuperTombOrder,
        PanelDouDi = TombOrder,
        超级 = SuperTombOrder,
    }
    /// <summary>
    /// 有状态的外形
    /// </summary>
    public enum TheAvatarType
    {
        None = 0, // 无
        Body = 1, // 身体
        Weapon = 2, // 武器
        Wing = 3, // 翅膀
        /// <summary>
        /// FootMark jumps to 6, so 4 and 5 have no member.
        /// </summary>
        FootMark = 6, // 足迹
        TheAvatar_1_Body = Body,
        TheAvatar_2_Weapon = Weapon,
    }

    public enum RedBagState
    {
        /// <summary>
        /// Implicit values: None 0, HasBeenReceived 1, NotReceived 2, HasBeenPolisheds 3.
        /// </summary>
        None,//取消 
        HasBeenReceived,        // 已抢完
        NotReceived,        // 领取
        HasBeenPolisheds,       // 已领取
        /// <summary>
        /// Not_Grab and Unseal both equal 1, and Can_View_Owner and Close both equal 2, so a state
        /// of 2 compares equal to each of NotReceived, Can_View_Owner and Close.
        /// </summary>
        Can_View_Owner = NotReceived,
        Not_Grab = HasBeenReceived,
        empty = HasBeenPolisheds,
        Unseal = HasBeenReceived,
        /// <summary>
        /// Unknow is 8, leaving 4 to 7 unnamed.
        /// </summary>
        Unknow = 8,
        Close = NotReceived,
    }


    public enum RedBagType
    {
        /// <summary>
        /// None to Dragon are implicitly 0 to 3, and TEAM and PRIVATECHAT carry on at 4 and 5.
        /// </summary>
        None,
        Guild,        // 帮派红包
        World,        // 世界红包
        Dragon,        // 七龙珠红包
        TEAM = 4,
        PRIVATECHAT = 5,
        /// <summary>
        /// The RedBag_ aliases pair off in a different order from the declared kinds: RedBag_Word
        /// is Guild (1), RedBag_Voice is World (2), RedBag_Expression is Dragon (3).
        /// </summary>
        RedBag_Wait = None,
        RedBag_Voice = World,
        RedBag_Word = Guild,
        RedBag_Expression = Dragon,
        /// <summary>
        /// Mail 10, TeamRedBag 13, MarriageRedBag 14 and Private 16 are new values, so TEAM (4) and
        /// TeamRedBag (13) differ, as do PRIVATECHAT (5) and Private (16); Guild has three aliases
        /// and World two.
        /// </summary>
        Mail = 10,
        WorldRedBag = World,
        UnionRedBag = Guild,
        TeamRedBag = 13,
        MarriageRedBag = 14,
        Union = Guild,
        Private = 16,
    }

    /// <summary>
    /// The values are explicit keys, not a sequence, and they are declared out of numeric order
    /// (WelfarePage 94000039 comes before SignIn 94000001). A new key must be checked against the
    /// whole list, or it becomes an alias of the member already holding that number.
    /// </summary>
    public enum RedPointFunctionType
    {
        None = 0,

        /// <summary>
        /// 功能菜单
        /// </summary>
        FunctionMenu = 94000007,

        WelfarePage = 94000039, //福利大厅 总红点

        //==================福利=================
        SignIn = 94000001,  //每日签到
        LevelGift = 94000002, //等级福利
        OnLineGift = 94000003, //在线福利
        AwardRetrieve = 94000004, //找回奖励
        FirstRecharge = 94000005, //首充奖励
        InstanceAward = 94000044, //副本福利
        EightDayAward = 94000045, //八日福利
        ActiveBuyBackInfo = 94000087,


        // 背包
        BackPack = 94000036,
        BackPack_Equip = 94000008,

        //坐骑
        Mounts = 94000010,
        Mounts_Vehicle = 94000011,
        Mounts_Intensify = 94000012,
        Mounts_Part = 94000013,
        Mounts_IntensifyBtn = 94000014,
        Mounts_Advance = 94000015,
        Mounts_NewMounts = 94000016,
        Mounts_NewPart = 94000017,
        Mounts_NewSpiritStone = 94000277,

        //古董
        Antique = 94000018,
        Antique_Collect = 94000020,

       

        /// <summary>
        /// Antique_CollectTheme is -1, the only negative key, so it matches no positive key.
        /// </summary>
        Antique_CollectTheme = -1,
        Antique_Authenticate = 94000019,

        //好友    
        FriendPage = 94000037,
        FriendApply = 94000038,
        //联盟
        Union = 94000021,
        UnionMember = 94000022,
        UnionMain = 94000057, //联盟主界面
        UnionLoginAward = 94000058, //联盟登陆奖励
        UnionApply = 94000023,
        UnionInvite = 94000055,
        UnionWelcome = 94000056,
        UnionSmallActivity = 94000059, //联盟俺答活动
        UnionAuditSetting = 94000061, //联盟入盟设置
        UnionBigActivity = 94000136, // 联盟大型活动
        UnionTechStudy = 94000144, // 联盟科技学习

        //技能
        Skill = 94000024,
        SkillNormal = 94000025,
        SkillTalent = 94000026,
        SkillHexa = 94000027,
        //奇遇
        Adventure = 94000028,
        Dungeon = 94000029,
        FindAcupoint = 94000062,
        FindAcupoint_BossShare = 94000063,
        Adventure_Instace = 94000119,
        //商城
        Mall = 94000030,
        BlackMarket = 94000031,
        BlackMarketSell = 94000032,
        //后翅
        BackWing = 94000033,
        BackWing_Item = 94000035,
        //时装
        Appearance_Fashion = 94000069,
        Appearance_BackEquip = 94000070,
        AppearanceMain = 94000092, //外观界面
        Appearnce_NewFashion = 94000093, //外观界面   时装
        Appearance_NewBackEquip = 94000095, //外观界面   背饰
        Appearance_NewBackWeapon = 94000094, //外观界面  武器
        Appearance_NewRealWing = 94000176, //后翅

        //活动
        Activity = 94000040,//活动
        Mail = 94000041,//邮件
        TeamMainUIPrompt = 94000042,//组队邀请
        TeamApplyUIPrompt = 94000043,//组队申请

        //主线
        Chapter_Main = 94000046,//主线
        Chapter_1st = 94000047,//第一章节
        Chapter_2ed = 94000048,//第二章节
        Chapter_3td = 94000049,//第三章节
        Chapter_4th = 94000050,//第四章节
        Chapter_5th = 94000051,//第五章节
        Chapter_6th = 94000052,//第六章节
        Chapter_7th = 94000053,//第七章节
        Chapter_8th = 94000054,//第八章节
        Chapter_MainNewBaseId = 94000128,

        //装备养成
        Strengthen = 94000064,//一键强化
        Intensify = 94000065,//装备强化
        Forging = 94000066,//装备锻造
        Refinery = 94000067,//装备精炼
        Jewel = 94000068,//装备宝石
        Samsara = 94000071,//装备轮回
        //职业战利
        Honor = 94000072,
        HonorMain = 94000077,
        HonorCompass = 94000073,
        HonorAmulet = 94000074,
        HonorGeomantic = 94000075,

        // ========== 巅峰王座 ==========
        //天梯
        LadderMain = 94000078,//模块总入口
        LadderTeamEntrance = 94000079,//组队竞技入口
        LadderCampEntrance = 94000080,//阵营竞技入口
        LadderTeamDetails = 94000081,//个人战绩
        LadderTeamSeasonAward = 94000082,//赛季奖励
        LadderTeamLevelAward = 94000083,//等级奖励
        LadderCampDetails = 94000084,//阵营个人战绩
        LadderCampSeasonAward = 94000085,//阵营赛季奖励
        LadderCampLevelAward = 94000086,//阵营等级奖励
        //联盟战
        UnionWarEntrance = 94000125,//入口
        UnionWarDetails = 94000126,//联盟战界面通行证
        UnionWarLevelAward = 94000127,//联盟战奖励通行等级
        //神殿远征
        ExpeditionEntrance = 94000139,//入口
        ExpeditionSeasonReward = 94000209,//神殿远征赛季奖励
        UnionWarJoinReward = 94000215,//参战奖励

        UnionWarMedal = 94000283, // 联盟战功勋红点
        //========== 巅峰王座 ==========
        //仇人
        Enemy = 94000088,
        TopGrandReward = 94000090,
        TopGrandReward_TopRank = 94000089,
        //问卷
        Questionnaire = 94000091,

        VIPAndPay = 94000097,//VIP礼包（那个{+}）
        //飞升
        Trial = 94000099,
        TrialActive = 94000122,


        //成就
        MainAchievement = 94000104, //成就主界面红点
        Ui_AchievementParam = 94000105,

        MonthCard = 94000106,//月卡

        PetMainKey = 94000107, //宠物主界面红点总表
        PetMain = 94000108, //宠物主界面
        PetSetUpBattle = 94000109, //编辑布阵界面
        PetDispatch = 94000174, //派遣大厅界面
        PetDrawCard = 94000110, //召唤界面
        PetArchive = 94000113, //图鉴
        PetDecomposeAndSynthesis = 94000175, //分解合成
        PetSoul = 94000210, //宠物魂魄红点
        PetSoulBackPackBtn = 94000211, //魂魄背包按钮红点
        PetSoulFieldGuideBtn = 94000212, //魂魄背包按钮红点

        GrowFund = 94000111, //基金
        DailyBuy = 94000112, // 限时活动
        TombOrder = 94000262, //鬼王墓令总表
        TombOrderLevel = 94000263, //鬼王墓令等级礼包红点
        TombOrderTask = 94000264, //鬼王墓令每日任务红点
        TombOrderWeek = 94000265, //鬼王墓令每周礼包红点

        InviteFriend = 94000198,//邀请

        GodAmulet = 94000214, // 神符

        PropWheel = 94000252,// 召唤

        OperateActivity = 94000114, //运营活动主界面 红点key
        OperateActivityServerOpen = 94000171, //开服活动红点key
        OperateActivityServerMerge = 94000177, //合服活动红点key
        Profession = 94000117, //专业技能
        ProfessionList = 94000118, //专业技能
        RoleMedal = 94000120, //角色元素
        LadderMedal = 94000121, //天梯
        SevenDailyTarget = 94000124, //开服每日目标红点总表
        RoleProperty = 94000137, // 角色属性
        RolePeakAddProperty = 94000138, // 巅峰加成属性
        UnionMedal = 94000143, // 联盟战勋章

        LuckWheelIcon = 94000145, // 藏宝阁图标
        LuckWheelBox = 94000146,//开宝箱界面
        LuckWheelFreePlay = 94000147,//藏宝阁免费次数

        UnionOperationActivityAward = 94000149,//联盟运营活动领取奖励
        UnionOperationActivitySign = 94000150,//联盟运营活动签到有奖

        CommercializeDailyCharge = 94000155, //一元购物(活动_充值优惠)

        Odddoor = 94000156, //星立库院按钮红点
        OdddoorAstrotech = 94000157, //星立库院分页主按钮红点
        AstrotechSwallow = 94000158,//吞噬界面红点
        AstrotechLevelUP = 94000159,//升级界面红点

        NationalTreasure = 94000160, //国宝


        DragonVeinDailyReward = 94000161,//龙纹每日奖励
        DragonVeinTerritory = 94000162,//龙纹领地

        SpiritMounts = 94000163,//天极图标
        SpiritMounts_IntensifyBtn = 94000164,//坐骑强化一键红点
        SpiritMounts_Advance = 94000165,//坐骑进阶

        Amulet = 94000170, //祝福之符
        ZeroBuy = 94000172, //0元购

        EquipFumo = 94000173, //装备附魔

        ChangeCareer = 94000180, //换职界面

        WingPolyspirit = 94000189,//翅膀的摄魂界面
        WingSoulFeather = 94000259,  //魂鸟羽翼-金鹏的红点
        WingsUpgrade = 94000284, //翅膀强化
        WingsSurface = 94000285, //翅膀外观

        SecondRecharge = 94000190,//二次预约包

        EquipBreakThrough = 94000191,//装备突破
        EquipBreakThroughPage = 94000196,//装备突破

        CollectionSystem = 94000203, //飞龙卡片
        EquipCollectionSystem = 94000204, //卡片进阶
        EquipCollectionDevour = 94000205, //卡片吞噬
        HideTreasure = 94000217,//寻源秘宝
        FireworCelebration = 94000192,// 焰火庆典
        CelebrationRevelry = 94000193,//庆典嗨爆
        CelebrationAccumulativePurchase = 94000194,//庆典累计购买
        CelebrationGrade = 94000195,//庆典高端成长

        Ylylcd = 94000199, //夜来垌
        TreasureMap = 94000208, // 寻宝地图

        TittleRedPoint = 94000216,   //称号
        SmashEgg = 94000213, //砸蛋
        Backflow = 94000229,   //回归战力

        LuckCatMain = 94000219, //招财猫活动按钮红点
        LuckCatRechargeBtn = 94000220, //招财猫充值领取按钮
        FashBuy = 94000221, //限时时装折扣活动小红点
        //文字
        E16WordFunc = 94000224,//文字开端标红
        E16WordFengShui = 94000225,//风水页标红
        E16WordFengShui_Upgrade = 94000226,//风水界面第一页升级标红
        E16WordFengShui_Advance = 94000227,//风水界面第二页进阶标红

        EightDiagram = 94000230, //八卦装备红点总表
        BingYong = 94000235, //器灵红点
        BingYongList = 94000236, //器灵列表的净红点
        BingYongEquip = 94000237, //器灵装备红点
        BingYongEquipQuality = 94000238, //器灵装备进化红点
        BingYongCombine = 94000239,//器灵器炼化红点

        FootMark = 94000240, // 足迹总表
        FootMarkMain = 94000241,//足迹主界面
        FootMarkStrength = 94000242, //足迹强化界面

        //群英战
        SoloWarMain = 94000243, //群英战主界面
        SoloWarReward = 94000244, //群英战奖励领取按钮
        SoloWarJoinWin = 94000245, //群英战参战获胜界面
        SoloWarJoinNum = 94000246, //群英战参战获胜次数
        SoloWarRewardRank = 94000247, //群英战排名奖励领取
        SoloWarRewardActive = 94000248, //群英战活动奖励领取

        Marriage = 94000255, //婚房
        MarriageSkill = 94000256, //婚房技能
        MarriageEquip = 94000257, //婚房装备

        
        Saintbeast = 94000249, //神兽
        SelectWheel = 94000254, //选秀滚轮仙灵珠

        FaQiMain = 94000258,//法器

        //七日签到
        NewMouthCard = 94000267, //7日签到礼包红点

        Mounts_Combine = 94000282, //觉醒坐骑
        ELookStar_system = 94000268, //星象院界面二级按钮红点
        ELookStar_PageUpgrade = 94000269, //星象界面Page1标红
        ELookStar_UpgradeLevel = 94000270, //升级界面Page1标红
        ELookStar_UpgradeAdvance = 94000271, //进阶标红

        EPopular_Recruit = 94000272,//人气窡活动红点
        EPopular_Recall = 94000273, //人气召回活动红点
        EPopular_Regression = 94000274, //人气回归活动红点
        GeneralActivity = 94000278, //"活动"二级按钮上的红点（为了子活动好用汇总类红点显示-野外屏蔽）
        DarwPanel = 94000280, //抽奖界面红点

        EVip_DayGift = 94000286,//vip每日礼包
        SuperTombOrder = 94000308,//鬼王至尊墓令总表  
        SuperTombOrderLevel = 94000309,//鬼王至尊墓令等级礼包红点
        SuperTombOrderTask = 94000310, //鬼王至尊墓令每日任务红点
        SuperTombOrderWeek = 94000311, //鬼王至尊墓令每周礼包红点
        TheGoldenLeagueSystemExist = 94000312,
        TheBronzeLeagueSystemExist = 94000313,
        MultiFlopTabSystemExist = 94000314,
        ArenaTabSystemExist = 94000315,
        FUNCTION_BACKPACKS_FOOTMARK = 94000316,
        /// <summary>
        /// From here the list mixes new keys with aliases of earlier ones; ActivityLuckyEgg is
        /// SmashEgg (94000213), and an alias compares equal to its target wherever keys are
        /// compared.
        /// </summary>
        ActivityLuckyEgg = SmashEgg,
        HONOR_ARTICLE_STRENGTHEN_WEAPON = 94000318,
        HONOR_ARTICLE_STRENGTHEN_HOUSEHOLD = 94000319,
        HONOR_ARTICLE_STRENGTHEN_COSTUME = 94000320,
        TeamApply = TeamApplyUIPrompt,
        // The welfare window's tabs (UiWelfareMianWindowDesigner.cs:485): the welfare hall's point.
        Welfare = WelfarePage,
        Mount_Upgrate = 94000323,
        MOUNT2 = 94000324,
        /// <summary>
        /// RF_HONOR_UP_WINDOW and ROLE_EQUIP_HONOR_1 both equal HonorMain (94000077), not Honor
        /// (94000072).
        /// </summary>
        RF_HONOR_UP_WINDOW = HonorMain,
        Relation_Fun = FriendPage,
        /// <summary>
        /// REPORT_COMMISSION_TEAM, TeamApply above and TEAM_APPLY_LIST below all equal
        /// TeamApplyUIPrompt (94000043).
        /// </summary>
        REPORT_COMMISSION_TEAM = TeamApplyUIPrompt,
        RPFT_MainMenu = 94000328,
        ROLE_EQUIP_HONOR_1 = HonorMain,
        MenuUnion_GetReward = UnionLoginAward,
        RPFuncT_Appearance = 94000331,
        _iOSOpService_Activities = 94000332,
        /// <summary>
        /// _OpenService_Activities and New_Server_Rank share 94000171; _Binding_Activities and
        /// LimitActivity share 94000177.
        /// </summary>
        _OpenService_Activities = OperateActivityServerOpen,
        _Binding_Activities = OperateActivityServerMerge,
        Equip = BackPack_Equip,
        kEvent_Robot_Page = 94000336,
        kEvent_Office_Restaurant = 94000337,
        kEvent_Office_TwistEgg = 94000338,
        kEvent_Store_FreeCommend = 94000339,
        kEvent_Office_GoldEgg = 94000340,
        kEvent_Store_ArenaCommend = 94000341,
        kEvent_Arena_Open = 94000342,
        kEvent_Arena_Peak = 94000343,
        kEvent_Arena_Love = 94000344,
        Bind_Card_Canteen_Red_Point = 94000345,
        kEvent_Guild_River = 94000346,
        kEvent_Guild_GroupWar = 94000347,
        kEvent_Guild_Skill = 94000348,
        kEvent_Guild_Paradise = 94000349,
        kEvent_Guild_Science = 94000350,
        kEvent_Instance_Scenario = 94000351,
        kEvent_Instance_Novice = 94000352,
        /// <summary>
        /// kEvent_License_Activity is Activity (94000040), an alias inside a run of otherwise new
        /// kEvent keys.
        /// </summary>
        kEvent_License_Activity = Activity,
        kEvent_Arena_Paradise = 94000354,
        kEvent_Activity_Treasure = 94000355,
        kEvent_Activity_Exchange = 94000356,
        kEvent_Activity_OpenServer = 94000357,
        kEvent_Activity_TreasureHunt = 94000358,
        kEvent_Activity_TreasureHuntNormal = 94000359,
        /// <summary>
        /// kEvent_Signin is a third name for 94000039, along with WelfarePage and Welfare, and so
        /// differs from SignIn (94000001).
        /// </summary>
        kEvent_Signin = WelfarePage,
        kEvent_Post = 94000361,
        kEvent_Vip = 94000362,
        kEvent_Activity_TreasureHuntSuper = 94000363,
        kEvent_Activity_DemonTower = 94000364,
        kEvent_Activity_GuildGroupWar = 94000365,
        kSpaceship_BuildBtn = 94000366,
        kEvent_Guild_Panel = 94000367,
        kEvent_SevenCompetition = 94000368,
        kEvent_Activity_SevenLogin = 94000369,
        kEvent_Activity_NewConsume = 94000370,
        kEvent_Activity_7007 = 94000371,
        kSpaceship_Moon = 94000372,
        kEvent_Activity_Gift = 94000373,
        kEvent_VipPower = 94000374,
        kEvent_Activity_Carnival = 94000375,
        Activity_Number_Comparison = 94000376,
        kEvent_Person = 94000377,
        GUILD_APPLY = UnionApply,
        AUDIT_APPLY = UnionAuditSetting,
        eBlackMarketSell = BlackMarketSell,
        PROFESSION_MAIN = 94000381,
        PROFESSION_MAIN_1 = 94000382,
        PROFESSION_MAIN_2 = 94000383,
        PROFESSION_MAIN_3 = 94000384,
        PROFESSION_MAIN_FRAME_4 = 94000385,
        PROFESSION_MAIN_FRAME_5 = 94000386,
        PROFESSION_MAIN_FRAME_6 = 94000387,
        PROFESSION_MAIN_FRAME_7 = 94000388,
        /// <summary>
        /// MAIL_ENTRY, UiFriendMain_Mail and Menu_Mail are all Mail (94000041).
        /// </summary>
        MAIL_ENTRY = Mail,
        CampWar_Level = 94000390,
        FrontierGuard = 94000391,
        CarerRidePanel_Ride = 94000392,
        CarerRidePanel_Shape = 94000393,
        CarerView_LifeSkill = 94000394,
        PackageMain_Entry = 94000395,
        ReceivingCat_Entry = 94000396,
        CommonShortcutBtn = 94000397,
        IP_HOME_EXPPOOL = 94000398,
        MOUNT_FASHION = 94000399,
        PeakAtlasUpdate = SkillNormal,
        TopGrade = TopGrandReward_TopRank,
        UiFriendMain_Mail = Mail,
        UiFriend_Enemy = Enemy,
        New_Server_Rank = OperateActivityServerOpen,
        TEAM_APPLY_LIST = TeamApplyUIPrompt,
        fashionBuyFunction = FashBuy,
        Rebate_Gift = 94000407,
        MainFunc = 94000408,
        Menu_Zhou_Ka = 94000409,
        LabaLucky = 94000410,
        Menu_Mail = Mail,
        NewUnionBoss = 94000412,
        LadderSynthetic = 94000413,
        Menu_Zhan_Dou = 94000414,
        Friend_ToZan = 94000415,
        DragonBall = 94000416,
        GuildExtremityWar = 94000417,
        OpenServerLadder = 94000418,
        Forge = 94000419,
        ShenQi = 94000420,
        Life = 94000421,
        Memorabilia = 94000422,
        BeastSystem = 94000423,
        EnterpriseQuest = 94000424,
        RankActivity = 94000425,
        LimitActivity = OperateActivityServerMerge,
        MainViewLeftDown = 94000427,
        KingTower = 94000428,
        No = 94000429,
        UnionCollect = 94000430,
        WeekSignWelfare = 94000431,
        LimitTimeTarget = 94000432,
        /// <summary>
        /// The last member aliases SkillHexa (94000027); the highest key in the list is
        /// LimitTimeTarget, 94000432.
        /// </summary>
        SKILL_BTN_HEXAGRES = SkillHexa,


    }
    public enum RewardStaus
    {
        NoGet = 0, //不可领取
        CanGet = 1, //可以领取
        HasGot = 2,//已领取
        /// <summary>
        /// None is NoGet (0), so a default value reads as both.
        /// </summary>
        None = NoGet,
    }
    public enum TrialType
    {
        /// <summary>
        /// Starts at 1, so default(TrialType) is unnamed.
        /// </summary>
        Grottoes = 1,//飞升山洞
        Armory = 2,//飞升武库
        Pool = 3,//飞升灵池
        HiddenRat = 4,//飞升灵鼠
    }
    public enum UnionActivityRewardType
    {
        None = 0,
        /// <summary>
        /// Union to Max follow None implicitly as 1 to 6, so Sell is 5 and Max 6; PVE = 7 continues
        /// past Max, and 8 and 9 have no name.
        /// </summary>
        Union,       //联盟奖励
        FirstKill,   //第一击杀奖励
        Joined,     //参与奖励
        Killed,     //Boss击杀奖励
        Sell,       //出售奖励
        Max,
        PVE = 7,
        UnionNormal = Union,
        UnionPart = Joined,
        UnionManager = 10,
        UnionHarm = 11,
        UnionPersonalDamage = 12,
        /// <summary>
        /// The FUNION aliases map onto 1 to 5 in a different order from the declarations:
        /// KILL_REWARD is Killed (4) and ACT_REWARD is Joined (3).
        /// </summary>
        FUNION_CNTBUT_REWARD_PUN = Union,
        FUNION_KILL_BOSS_PUN = FirstKill,
        FUNION_KILL_REWARD_PUN = Killed,
        FUNION_ACT_REWARD_PUN = Joined,
        FUNION_NEW_PUN = Sell,
        /// <summary>
        /// PVE再次挑战 (1) and 分数1 (3) are aliases, while 分数2, 分数3 and 参与奖励 are new values 20 to 22, so
        /// 参与奖励 (22) does not equal Joined (3).
        /// </summary>
        PVE再次挑战 = Union,
        分数1 = Joined,
        分数2 = 20,
        分数3 = 21,
        参与奖励 = 22,
    }

    public enum UnionOperationActivityState
    {
        None = 0,               // 无效
        Atc_conditions_not_meet = 1,          // 条件未满足
        Atc_not_open = 2,           // 未开启
        Atc_go_go_go = 3,       // GO,去活动
        Atc_is_over = 4,       // 活动已结束
        Atc_reward = 5,          // 奖励可领取
        Atc_rewarded = 6,       // 奖励已领取
        Atc_NoBattle= 7,      //无日程
        /// <summary>
        /// InProgress is 3 and WaitForReward 5; NextRound is 9, leaving 8 unnamed.
        /// </summary>
        InProgress = Atc_go_go_go,
        NextRound = 9,
        WaitForReward = Atc_reward,
    }

    public enum UnionOperationActivityTimeState
    {
        None = 0,
        BeforeOpen = 1,          //活动未开启
        Opening = 2,           // 活动进行中
        Timeout = 3,          //活动超时需等待开启
    }
    public enum WorldBossState
    {
        None = 0,                                                                    // 默认无状态
        /// <summary>
        /// The states after None count up implicitly: OpenCountDown 1, OpenNotEnter 2, InCombat 3,
        /// Over 4.
        /// </summary>
        OpenCountDown, //开启倒计时
        OpenNotEnter,// 开启准备进入或超时怪物死亡
        InCombat, //战斗中
        Over,//结束点285区域(结束)
    }
}
