/*
 * Declares interface-side enumerations and one plain data struct, EscortTeamInfo. As in the game
 * enums, many members are aliases that reuse another member's number, and several enums rely on
 * implicit numbering that continues from the previous member. Some members take values from other
 * enums (ESecondJobState here, RENLABEX.Data.TitleSys.eNum_TitleType), so their numbers follow
 * those declarations. Nothing here holds state or logic; enum members are constants that C# copies
 * into each place that uses them.
 */
namespace RENLABEX.Ui
{
    public enum AUTO_UPDATE_ERROR_TYPE
    {
        None = 0,                   
        HTTP_REQUEST_ERROR = 1,         // http 请求错误
        DISK_FULL_ERROR = 2,            //存储空间不足
        DOWNLOAD_ERROR = 3,             //资源下载异常
        UPGRADE_UNZIP_ERROR = 4,            //资源解压异常
        REPAIR_UNZIP_ERROR = 5,             //修补解压出错
        REPAIR_FAILED = 6,              //修补超过次数异常
        RESTART = 7,     // 重启更新
        /// <summary>
        /// WRITE_DISK_ERROR is 8; 9 to 11 have no name before UPDATE_ERROR_CODE (12) and MD5_ERROR
        /// (13).
        /// </summary>
        WRITE_DISK_ERROR = 8,
        /// <summary>
        /// NOT_ENOUGH_SPACE, NETWORK, GET_VERSION_ERROR and UNZIP_ERROR alias 2, 3, 1 and 4, while
        /// WRITE_DISK_ERROR, UPDATE_ERROR_CODE and MD5_ERROR are values of their own.
        /// </summary>
        NOT_ENOUGH_SPACE = DISK_FULL_ERROR,
        NETWORK = DOWNLOAD_ERROR,
        GET_VERSION_ERROR = HTTP_REQUEST_ERROR,
        UPDATE_ERROR_CODE = 12,
        MD5_ERROR = 13,
        UNZIP_ERROR = UPGRADE_UNZIP_ERROR,
    }
    public enum AntiqueAllDoType
    {
        Appraisal = 0,//全部鉴定
        Sell = 1,//全部出售
        /// <summary>
        /// institute equals Appraisal (0), the default value.
        /// </summary>
        institute = Appraisal,
    }
    public enum AntiqueDealTraitType
    {
        None = 0,
        Dynasty = 1,// 朝代
        Type = 2,//年代
        Category = 3,//品类
        Texture = 4, //材质
        Style = 5,//风格
        NpcBack = 6,//随机npc
        /// <summary>
        /// The ANTIQUE_DEAL_ names alias 1 to 5 one to one; NpcBack (6) has no alias.
        /// </summary>
        ANTIQUE_DEAL_DYNASTY = Dynasty,
        ANTIQUE_DEAL_TYPE = Type,
        ANTIQUE_DEAL_CATEGORY = Category,
        ANTIQUE_DEAL_TEXTURE = Texture,
        ANTIQUE_DEAL_STYLE = Style,
    }
    public enum AntiqueQuality
    {
        /// <summary>
        /// Starts at 2, so no member is 0 or 1 and default(AntiqueQuality) is unnamed.
        /// E_ActiveConditionBuriedTreasureQuailty uses the same numbers 2 to 6 for the same colour
        /// names, so a cast between them keeps the colour.
        /// </summary>
        E_Quality_Green = 2,
        E_Quality_Blue = 3,
        E_Quality_Purple = 4,
        E_Quality_Orange = 5,
        E_Quality_Red = 6,
        E_Quality_Collected = 7,//收藏
    }
    public enum BattlefielState
    {
        /// <summary>
        /// None 0, ShowMVP 1 and Advancement 2 by implicit numbering; Mvp is 1.
        /// </summary>
        None ,                                                                    
        ShowMVP,  //MVP结算
        Advancement, //晋级赛
        Mvp = ShowMVP,
    }
    public enum DungeonState
    {
        None = 0,                                  // 未开始
        On = 1,                                        // 进入阶段
        Off = 2,                                       // 退出阶段
        OnPlayDetails = 3,                          // 经验详情
        /// <summary>
        /// OpenOff is 2 and OpenOn 1, the reverse of their declared order; Tips is 3.
        /// </summary>
        OpenOff = Off,
        OpenOn = On,
        Tips = OnPlayDetails,
    }
    public enum EAtChatType
    {
        None = 0,
        /// <summary>
        /// World and Union start at 3, so 1 and 2 have no name; NoAt is 5.
        /// </summary>
        World = 3,//世界
        Union = 4,//联盟
        NoAt = 5,
    }
    public enum EAtRoleType
    {
        /// <summary>
        /// Starts at 1 with no 0 member, so default(EAtRoleType) is unnamed; EFriendRole (4) is
        /// distinct from Friend (1), as EGuildRole (6) is from Union (2).
        /// </summary>
        Friend=1,//好友菜单
        Union=2,//联盟成员
        Near=3,//附近玩家
        EFriendRole = 4,
        EPartnerManRole = 5,
        EGuildRole = 6,
    }
    public enum EChangeNameType
    {
        None = 0,
        RoleName = 1,
        UnionName = 2
    }
    public enum ECombatResult
    {
        /// <summary>
        /// Implicit values 0 to 7, from None to QuickExPedition; a member inserted in the middle
        /// renumbers the ones after it.
        /// </summary>
        None,
        DragonVein,
        Ladder,
        UnionWar,
        Expedition,
        SoloWar,
        FlagCapture,
        QuickExPedition,
    }
    public enum EEquipType
    {
        /// <summary>
        /// None is -1, so All (0) is the default; the slots run 1 to 8, and EET_Gloves is Glove, 4.
        /// </summary>
        None = -1,
        All = 0,      // 全部
        Weapon = 1,   // 武器
        Jacket = 2,   // 衣服
        Belt = 3,     // 腰带
        Glove = 4,    // 手镯
        Shoes = 5,    // 鞋子
        Necklace = 6, // 项链
        Ring = 7,     // 戒指
        Amulet = 8,   // 护身符
        EET_Gloves = Glove,
    }
    public enum EInstanceMainWndType
    {
        /// <summary>
        /// Default to SoloBoss are implicitly 0 to 8; Parkout jumps to 20, leaving 9 to 19 unnamed,
        /// and the members after it run 21 to 29.
        /// </summary>
        Default,
        ESamsara,    // 轮回副本
        Trial,       // 飞升入场
        WorldBoss,
        UnionInvadeBossContend,
        UnionInstance,//联盟副本
        ETransmigration,
        NewTrial,
        SoloBoss,
        Parkout=20,
        SINGLE_COIN = 21,
        Team_COIN = 22,
        SINGLE_PRACTICE = 23,
        TEAM_PRACTICE = 24,
        SINGLE_BOSS = 25,
        TEAM_BOSS = 26,
        HFH_BOSS = 27,
        HFH = 28,
        EXPLORE_CAVE = 29,
    }
    public enum EJewelType
    {
        None = -1,
        All = 0,      // 全部
        RedJewel = 1,   // 红
        BlueJewel = 2,   // 蓝
        GreenJewel = 3,     // 绿
        YellowJewel = 4,    // 黄
        PurpleJewel = 5,    // 紫
        /// <summary>
        /// The E_ and EJT_ names are two alias sets over -1 to 5 with different pairings: E_Attack
        /// and EJT_ATK are 0, E_Defence and EJT_HP are 1, and EJT_Gem is -1.
        /// </summary>
        E_Attack = All,
        E_Defence = RedJewel,
        E_Life = BlueJewel,
        E_LifeExtract = GreenJewel,
        E_SolAttack = YellowJewel,
        E_SolDefence = PurpleJewel,
        EJT_Gem = None,
        EJT_ATK = All,
        EJT_HP = RedJewel,
        EJT_AD = BlueJewel,
        EJT_Speed = GreenJewel,
        EJT_Magic = YellowJewel,
        EJT_MagicDef = PurpleJewel,
        /// <summary>
        /// Blue to Yellow are new values 19 to 24, declared in alphabetical order, so Red (23) does
        /// not equal RedJewel (1).
        /// </summary>
        Blue = 19,
        Green = 20,
        Orange = 21,
        Purple = 22,
        Red = 23,
        Yellow = 24,
    }
    public enum EMyDragonTeamActivitys
    {
        None = 0,
        DailyTask = 1,
        Battleground = 2
    }
    public enum EMyDragonTeamDetails
    {
        None = 0,
        TeamParam = 1,
        TeamRoleList = 2,
        Sworn = 3,
        TeamPeculiarity = 4,
        /// <summary>
        /// Main, EList and Peculiarity alias 1, 2 and 4; Sworn (3) has no alias.
        /// </summary>
        Main = TeamParam,
        EList = TeamRoleList,
        Peculiarity = TeamPeculiarity,
    }
    /// <summary>
    /// EPersonalPosType and EPosType have the same members and values 0 to 2, but they are separate
    /// types, so moving a value between them needs an explicit cast.
    /// </summary>
    public enum EPersonalPosType
    {
        Left,
        Center,
        Right,
    }
    public enum EPosType
    {
        Left,
        Center,
        Right,
    }
    public enum ERecordType
    {
        /// <summary>
        /// Starts at 1, so default(ERecordType) is unnamed; FirstClearance (4) has no alias.
        /// </summary>
        FirstSuc = 1,
        FirstBoss = 2,
        NewRecord = 3,
        FirstClearance = 4,
        eBoss = FirstBoss,
        eFirst = FirstSuc,
        eSpeedTime = NewRecord,
    }
    public enum ESecondJobState
    {
        ELock = 0,//已锁定
        EUpgrade = 1,//升级结转
        EFullLevel = 2,//培养已满级
        /// <summary>
        /// EFullGrade jumps to 10, leaving 3 to 9 unnamed; LevelUpState is EUpgrade (1), which
        /// EUpType.eUpType_Level reads.
        /// </summary>
        EFullGrade = 10,//培养已转职
        UpgradeState = EFullLevel,
        LevelUpState = EUpgrade,
        NotLearned = EFullGrade,
    }
    public enum EShowType
    {
		/// <summary>
		/// Members count up implicitly from None 0 to PlatFormNameFind 11, with CHUANTOU set to 12
		/// right after. The four platform members lie strictly between PlatforamStart (5) and
		/// PlatforamEnd (10), so v &gt; PlatforamStart &amp;&amp; v &lt; PlatforamEnd is true for 6
		/// to 9; a member inserted before PlatforamStart shifts the bounds and the members alike.
		/// </summary>
		None,
		InvitemAll,
		InviteFriend,
		InviteUnion,
		InviteUnionAndFriend,
		PlatforamStart,
		PlatformAll,
		PlatformFriend,
		PlatformUnion,
		PlatFormUnionAndFriend,
		PlatforamEnd,
		PlatFormNameFind,
		CHUANTOU = 12,
		/// <summary>
		/// The EShowType_T names alias the platform values 6 to 9 and 11, and the EShowType_Y names
		/// alias the invite values 1 to 4.
		/// </summary>
		EShowType_TSearch = PlatFormNameFind,
		EShowType_Display = PlatformAll,
		EShowType_TCommon = PlatFormUnionAndFriend,
		EShowType_TFriend = PlatformFriend,
		EShowType_TUnion = PlatformUnion,
		EShowType_YCommon = InvitemAll,
		EShowType_YAll = InviteUnionAndFriend,
		EShowType_YFriend = InviteFriend,
		EShowType_YUnion = InviteUnion,
    }
    public enum ETeamListType
    {
        /// <summary>
        /// Starts at 1 with no 0 member; the nine aliases below all map onto 1, 2 or 3.
        /// </summary>
        TeamPlatform = 1,
        TeamNearby = 2,
        MyTeam = 3,
        ETeamListType_HasTeam = MyTeam,
        ETeamListType_NotJoin = TeamPlatform,
        ThreeState = MyTeam,
        NormalState = TeamPlatform,
        ETeamType = TeamPlatform,
        ENear = TeamNearby,
        EMyTeam = MyTeam,
        E_TeamListType_Near = TeamNearby,
        E_TeamListType_Platform = TeamPlatform,
    }
    public enum ETeamMatchingType
    {
        None = 0,
        MatchingTeam = 1,//匹配队伍
        CancleMatching = 2,//取消匹配
        /// <summary>
        /// eTMT_Matching is CancleMatching (2), not MatchingTeam (1); 3 has no name before
        /// ETMT_CONDITION (4).
        /// </summary>
        eTMT_Matching = CancleMatching,
        ETMT_CONDITION = 4,
        ETMT_BROADCAST = 5,
    }
    public enum ETeamTargetOpenType
    {
        ETeamPlatform = 0,
        EMyTeam = 1,//我的队伍
        /// <summary>
        /// EMistchingTeam is ETeamPlatform (0), the default value.
        /// </summary>
        EMistchingTeam = ETeamPlatform,
    }
    public enum EUpType
    {
        LevelUp = 1,
        OrderUp = 2,
        /// <summary>
        /// eUpType_Level reads ESecondJobState.LevelUpState, which is EUpgrade, 1, so it equals
        /// LevelUp; it follows any change to that member.
        /// </summary>
        eUpType_Level = (int)ESecondJobState.LevelUpState,
    }

    public enum E_ActiveConditionBuriedTreasureQuailty
    {
        E_Green = 2,
        E_Blue = 3,
        E_Purple = 4,
        E_Orange = 5,
        E_Red = 6
    }
    public enum E_AdvantureType
    {
        /// <summary>
        /// All values 0 to 10 are explicit and contiguous, with no alias.
        /// </summary>
        None = 0,       // 无
        FindAcupoint = 1,//找穴位
        Plunder = 2,//洗劫矿藏
        Instance = 3,//副本
        Dungeon = 4,//地宫

        DragonVein = 5,//龙纹
        EquipmentRefining = 6,
        AcupointOpen = 7,
        Worldrank = 8,
        Publicchat = 9,
        VipLevelOpen = 10,
    }
    public enum E_AntiqueAppraisalChnageType
    {
        None = 0,
        Real = 1,//鉴真
        Fail = 2,//鉴伪
    }
    public enum E_AtType
    {
        None,
        Search,
        SendConfessionTag,
    }
    public enum E_BlackMarketType
    {
        None,
        Taobao,
        Buy,
        Sell,
        /// <summary>
        /// None to Sell are implicitly 0 to 3 and DisplayType is 4; Hot and OrginChangeMarket are
        /// both Buy (2), and BlackMarket is Taobao (1).
        /// </summary>
        DisplayType = 4,
        Hot = Buy,
        OrginChangeMarket = Buy,
        BlackMarket = Taobao,
    }
    public enum E_CheckSkillPlan
    {
        E_CheckPlan_None = 0,
        E_CheckPlan_One = 1,//检查是否是阵容一
        E_CheckPlan_Two = 2,//检查是否是阵容二
        /// <summary>
        /// Eleven names cover three values, 0, 1 and 2, so a switch can take one label per value.
        /// </summary>
        None = E_CheckPlan_None,
        One = E_CheckPlan_One,
        Two = E_CheckPlan_Two,
        E_OriginalityPlan = E_CheckPlan_One,
        E_ProgramA = E_CheckPlan_Two,
        SkillPlanNull = E_CheckPlan_None,
        SkillPlanOne = E_CheckPlan_One,
        SkillPlanTwo = E_CheckPlan_Two,
    }
    public enum E_CommonTipsType
    {
        None = 0,
        Normal = 1,
        Mount = 2,
        Antique = 3,
        MountPutOn = Mount,
        /// <summary>
        /// MaterialAndRecommend is 5, leaving 4 unnamed; MountPutOn and AntiqueCollect alias 2 and
        /// 3.
        /// </summary>
        MaterialAndRecommend = 5,
        AntiqueCollect = Antique,
    }
    public enum E_ConfessionWallTagType
    {
        None = 0,
        Hot = 1,
        Newest = 2,
        RelatedToMe=3,
    }
    public enum E_CountDownType
    {
        None = 0,
        StartBattle = 1,//开始战斗
        Start = 2,//开始
        BeAboutToStart = 3,//即将开始
        BeAboutToEnd = 4,//即将结束
        End = 5,//结束
        CountDownToOne = 6,
        TrialCarShow = 7,//战车播报
        /// <summary>
        /// Every value from 0 to 46 is written out with no alias. The wave members run from
        /// WaveNum1 = 8 to WaveNum10 = 17, so WaveNumN is N + 7; for wave 4 that is 11.
        /// </summary>
        WaveNum1 = 8,//第一波
        WaveNum2 = 9,//第二波
        WaveNum3 = 10,//第三波
        WaveNum4 = 11,//第四波
        WaveNum5 = 12,//第五波
        WaveNum6 = 13,//第六波
        WaveNum7 = 14,//第七波
        WaveNum8 = 15,//第八波
        WaveNum9 = 16,//第九波
        WaveNum10 = 17,//第十波
        BeAboutToHalfTime = 18,//即将进入半场
        BroadcastingNumber = 19,//战报
        RaidersLostArk = 20,//10s倒计时
        NewUnionWarEndBattle = 21,
        NewUnionWarBeginBattle = 22,
        eTypeRaidersLostArkCampChange = 23,
        GuildBoss = 24,
        Activity = 25,
        BreachCountDown = 26,
        TrialCountDown = 27,
        TeamFBStartCountDown = 28,
        GetHangCountDown = 29,
        PkCountDown = 30,
        TeamFBForceCountDown = 31,
        GetDestinyCountDown = 32,
        StroyCountDown = 33,
        UnionWarShortPrepare = 34,
        UnionWarShortAssult = 35,
        UnionWarShortClash = 36,
        UnionWarShortSenjou = 37,
        UnionWarShortExtremitySenjou = 38,
        UnionWarAnimation = 39,
        UnionWarAnimationAssult = 40,
        UnionWarAnimationClash = 41,
        UnionWarAnimationSenjou = 42,
        UnionWarAnimationExtremitySenjou = 43,
        MaxContinueTimeCountDown = 44,
        TrialEffectCountDown = 45,
        E_AREAPRISON = 46,
    }
    public enum E_CurFightState
    {
        None = 0,
        UrgentNeedUpgrate = 1,//急需提升
        RecommendUpgrate = 2,//建议提升
        MakePersistentEfforts = 3,//再接再厉
        ReachedTheExtreme = 4,//已经巅峰
        UnHave = UrgentNeedUpgrate,
        HalfHave = RecommendUpgrate,
        LittleHave = MakePersistentEfforts,
        Have = ReachedTheExtreme,
    }
    public enum E_CurTrialState
    {
        None = 0,
        Pass = 1,   // 通过
        Current = 2,   // 当前进度
        NotPass = 3,  // 未通过
        /// <summary>
        /// Start is Current (2) and Done is Pass (1), so Done comes before Start numerically.
        /// </summary>
        Start = Current,
        Done = Pass,
        EM_KingDomState_Pass = Pass,
        EM_KingDomState_Enable = Current,
        EM_KingDomState_NotEnable = NotPass,
    }
    public enum E_CurrencyTipShowType
    {
        None = 0,
        DefaultPressShow = 1,
        ClickShowTime = 2,
        Up = 3,
        E_BubbleType_Block = ClickShowTime,
    }
    public enum E_DecomposeType
    {
        /// <summary>
        /// Starts at 1 with no 0 member; the lowercase aliases and EQUIP_AUTO_BAG cover 1 to 3, and
        /// E_EightDiagramEquip (4) has none.
        /// </summary>
        E_Equip = 1,        // 装备
        E_MountPart = 2,    // 坐骑部件
        E_Refining = 3,     // 炼材
        E_EightDiagramEquip = 4,//八卦装备
        equip = E_Equip,
        mountPart = E_MountPart,
        refining = E_Refining,
        EQUIP_AUTO_BAG = E_Equip,
    }
    public enum E_DragonVeinWarningCDType
    {
        None = 0,
        Pre_Battle = 1,//战前 
        Boss = 2,//boss 战
        End_Battle = 3,//战斗结束 
        E_DragonVeinWarningCDType_CDDown = Pre_Battle,
        DVWCT_BorderEnded = End_Battle,
    }
    public enum E_DungeonRoomType
    {
        None = 0,
        Dungeon = 1,//大
        PersonalDungeon = 2,//小
        /// <summary>
        /// ErrorType is None (0), so a default value compares equal to it.
        /// </summary>
        ErrorType = None,
        PublicType = Dungeon,
        PersonType = PersonalDungeon,
    }
    public enum E_EDQianghuaStatus
    {
        /// <summary>
        /// ED_Qianghua and ED_Xilian are implicitly 0 and 1, while QiangHua and XiLian are new
        /// values 2 and 3, so ED_Qianghua does not equal QiangHua.
        /// </summary>
        ED_Qianghua,//强化
        ED_Xilian,//洗练
        QiangHua = 2,
        XiLian = 3,
    }
    public enum E_FashionRaisePart
    {
        Up,
        Down,
    }
    public enum E_FightType
    {
        /// <summary>
        /// No None member: default(E_FightType) is SlightlySmall (0), and the values run 0 to 4 in
        /// order.
        /// </summary>
        SlightlySmall = 0,
        GettingBetterAndBetter = 1,
        OutOfClass = 2,
        TheCulminationOfThePeak = 3,
        ZhenGuShuoToday = 4,
    }
    public enum E_GameRecordType
    {
        None = 0,
        OneWeek = 1,//一周
        TwoWeek = 2,//两周
        ThreeWeek = 3,//三周
        All = 4,//全部
        /// <summary>
        /// Month and AllWeek are both All (4).
        /// </summary>
        Month = All,
        AllWeek = All,
    }
    public enum E_GiftMemberType
    {
        None = 0,
        Friend = 1,
        Union = 2,
        DragonTeam = 3,
    }
    public enum E_HintType
    {
        None = 0,
        NextOpenTime = 1,
        NextOpenUnionLevel = 2,
        ActivityOpenFunctionNotOpen = 3,

        Open = 4,
    }
    public enum E_LoadType
    {
        None,
        Transmit,
    }
    public enum E_LoginStateType
    {
        /// <summary>
        /// None is -1, so default(E_LoginStateType) is Maintain (0), which NoConnection shares;
        /// LoginSuccess is Smooth (1) and WaitForLogin is Full (2).
        /// </summary>
        None = -1,
        Maintain = 0,  // 维护
        Smooth = 1,    // 畅通
        Full = 2,      // 火爆
        LoginSuccess = Smooth,
        NoConnection = Maintain,
        WaitForLogin = Full,
    }
    public enum E_LoginType
    {
        None = 0,
        SelectLogin = 1,
        SelectServer = 2,
        LoginError = 3,
    }
    public enum E_MainOperaBtnType
    {
        /// <summary>
        /// None to Mount are implicitly 0 to 10, so INSTANCE_FUNC = 11 continues the run, and the
        /// values 0 to 20 have no gap.
        /// </summary>
        None,
        Npc,
        Car,
        Organ_Normal,
        AcuPoint_Explore,                        //寻龙探穴
        AcuPoint_Recover,
        Digong_Open,
        Digong_Enter,
        Instance_Enter,
        ResurgenceItem,
        Mount,
        INSTANCE_FUNC = 11,
        INSTANCE_TOUCHSCRREN = 12,
        TAN_SUO_DI_YU = 13,
        TAN_SUO_NV_WU = 14,
        TAN_SUO_CHOU_NV = 15,
        CLICK_INTERACTIVE = 16,
        EAT_SALT = 17,
        LPCJ = 18,
        INSTANCE_PICK_GOOD = 19,
        SERE_RIVE = 20,
    }
    public enum E_MainWndType
    {
        None,
        Dungeon,//大
        PersonalDungeon,//小
        Union = Dungeon,
    }
    public enum E_MapUIType
    {
        /// <summary>
        /// Implicit values after None: Npc_List 1, DragonVein 2, DragonVein_ded 3; the E_ aliases
        /// match them.
        /// </summary>
        None = 0,
        Npc_List,
        DragonVein,
        DragonVein_ded,
        E_REBIRTH = DragonVein_ded,
        E_NPC = Npc_List,
        E_DRAGON = DragonVein,
    }
    public enum E_NewUnionWarBattleType
    {
        None = 0,
        Round = 1,
        Knockout = 2,
        Final = 3,
        PreBattle = Round,
        TheBattle = Knockout,
        BattleResult = Final,
    }
    public enum E_NewUnionWarRewardType
    {
        None = 0,
        Participate = 1,
        Week = 2,
        Month = 3,
        UnionUpgrade = Month,
        UnionWar = Participate,
        UnionWeek = Week,
    }
    public enum E_OneKeyStatus
    {
        /// <summary>
        /// Starts at 1 with no 0 member; OneKeyFinished is E_Pause (3), and both EOK_Start and
        /// OneKeyExploring are E_Doing (2).
        /// </summary>
        E_Prepare = 1,//准备
        E_Doing = 2,//进行中
        E_Pause = 3,//暂停
        EOK_Start = E_Doing,
        Idle = E_Prepare,
        OneKeyExploring = E_Doing,
        OneKeyFinished = E_Pause,
    }
    public enum E_OpenFunctionBtnType
    {
        None=0,
        UpgradeType = 1,//开启强化
        UpgradeAndDischargeType = 2,//开启强化和卸下
        MosaicType=3,//开始镶嵌
        UpgradeAndMosaicType=4,//开启强化镶嵌
        // The soul bag window's names of them: a soul of the bag, a hole's soul, a soul to set, an empty hole.
        BagSoulItem = UpgradeType,
        FightingSoulPosItem = UpgradeAndDischargeType,
        BagSoulWaitWearItem = UpgradeAndMosaicType,
        FightingSoulPosEmptyItem = MosaicType,
    }
    public enum E_OpenTeamType
    {
        None = 0,
        Nearby = 1,
        Friend = 2,
        Union = 3,
        DragonTeam = 4,
        E_OpenTeamType_TaskTarget = 5,
        /// <summary>
        /// Friend (2) has three aliases here: E_OpenTeamType_InviteFriend, Type_Friend and
        /// TeamType_AddFriend. E_STARNEDTEAM_OTHER is 12, leaving 6 to 11 unnamed.
        /// </summary>
        E_OpenTeamType_InviteFriend = Friend,
        Type_Nearby = Nearby,
        Type_Union = Union,
        Type_DragonTeam = DragonTeam,
        Type_Friend = Friend,
        TeamType_AddFriend = Friend,
        E_STARNEDTEAM_OTHER = 12,
    }
    public enum E_OpenType
    {
        None = 0,//未解锁
        Circulation = 1,//循环赛购买次数入口
        Elimination = 2,//淘汰赛购买次数入口
        RecordRank=3,//战绩排行榜按钮
        Rank = RecordRank,
    }
    public enum E_PetSoulBackPackType
    {
        /// <summary>
        /// E_PetSoulBackPackType and E_PetSoulFieldGuideType use the same numbers 0 to 2 for their
        /// three kinds, but as separate types they need a cast to convert.
        /// </summary>
        AllType = 0,
        GlobalType= 1,
        SkillType=2,
        Global = GlobalType,
        Skill = SkillType,
    }
    public enum E_PetSoulFieldGuideType
    {
        AllType = 0,
        GlobalType = 1,
        SkillType = 2,
        ePetSoulFieldGuideType_All = AllType,
        ePetSoulFieldGuideType_global = GlobalType,
        ePetSoulFieldGuideType_skill = SkillType,
    }
    public enum E_PetSoulHoleOpenType
    {
        None = -1,
        Unassembled = 0,//未组装
        AlreadyAssembled = 1,//已组装
        // The views' names of the states above: a locked hole, an open one with no soul, one with its soul.
        ePetSoulHoleOpenType_Open_Lock = None,
        ePetSoulHoleOpenType_Install_Wait = Unassembled,
        /// <summary>
        /// ePetSoulHoleOpenType_Error is 4, a value no other member holds; 2 and 3 have no name,
        /// and default(E_PetSoulHoleOpenType) is 0, Unassembled.
        /// </summary>
        ePetSoulHoleOpenType_Error = 4,
        lockHole = None,
        canInlay = Unassembled,
        sameCamp = AlreadyAssembled,
        LevelOpen = Unassembled,
    }
    public enum E_Result
    {
        None = 0,
        Success = 1,//攻击方胜利
        Faild = 2,//防守方胜利
        Deuce = 3,
        // The result windows' names of a win and a loss: the same results as above.
        Win = Success,
        Lose = Faild,
        Fail = Faild,
        LEFT_WIN = Success,
        LEFT_LOST = Faild,
        DROW = Deuce,
        ER_WinReward = Success,
        ER_FailReward = Faild,
        Failed = Faild,
        /// <summary>
        /// A_WIN and B_WIN are Success and Faild, so B_WIN compares equal to Lose, Fail, FALSE and
        /// the other loss names; DROW and DRAW are both Deuce (3).
        /// </summary>
        A_WIN = Success,
        B_WIN = Faild,
        DRAW = Deuce,
        Victory = Success,
        FALSE = Faild,
    }
    public enum E_SceneBlack
    {
        None=0,
        /// <summary>
        /// BlackIn to WhiteOut are implicitly 1 to 4 after None 0.
        /// </summary>
        BlackIn,
        BlackOut,
        WhiteIn,
        WhiteOut,
        E_From0Color = BlackIn,
        E_To0Color = BlackOut,
        E_From0White = WhiteIn,
        E_To0White = WhiteOut,
    }
    public enum E_SelectLeaderShowState
    {
        Selecting = 0,//选队长中
        SelectDone = 1,//选队长完成
        /// <summary>
        /// Every alias here is SelectDone (1), so only 0 and 1 exist.
        /// </summary>
        SelectCompile = SelectDone,
        E_Selected = SelectDone,
        Leader_Notify = SelectDone,
        Dragon_Battle = SelectDone,
    }
    public enum E_SelectType
    {
        None = 0,
        SelectTeamTarget = 1,
        SelectMatchDifficulty = 2,
        SelectQuickMatchDifficulty = 3,
        SelectAdvantureType = 4,
        /// <summary>
        /// Adventure and AdventureList both alias SelectAdvantureType (4).
        /// </summary>
        Adventure = SelectAdvantureType,
        MatchDifficulty = SelectMatchDifficulty,
        TeamTarget = SelectTeamTarget,
        GainDifficultyData = SelectQuickMatchDifficulty,
        AdventureList = SelectAdvantureType,
    }
    public enum E_SpecialTaskType
    {
        None = 0,        // 无
        CareerTask = 2,  //全职业
        Hexagrams = 4,    // 卦象
        /// <summary>
        /// Only 0, 2 and 4 exist, so 1 and 3 have no name; GrandTotalTaskA is 2 and GrandTotalTaskB
        /// 4.
        /// </summary>
        E_SpecialTaskLead = Hexagrams,
        Essential = CareerTask,
        GrandTotalTaskA = CareerTask,
        GrandTotalTaskB = Hexagrams,
    }
    public enum E_TipsType
    {
        Success = 0,//成功
        Fail = 1,//失败
        Tips = 2,//面板
        Description = 3,
        /// <summary>
        /// SUCCESS_TIPS is Tips (2), not Success (0), and FAIL_TIPS is Fail (1); GET_COMMON_TIPS is
        /// 7, leaving 4 to 6 unnamed.
        /// </summary>
        Succ = Success,
        SUCCESS_TIPS = Tips,
        FAIL_TIPS = Fail,
        GET_COMMON_TIPS = 7,
    }
    public enum E_TitlePanelType
    {
        Title = 0,  //称号
        HeadFrame = 1,  //头像框
        ChatPop = 2,    //气泡卡
        // The chat bubble page's property button (its tips are the bubbles').
        AttributeExplain = ChatPop,
        /// <summary>
        /// Equip (4) and Power (5) leave 3 unnamed.
        /// </summary>
        Equip = 4,
        Power = 5,
        // The title window's pages, whose property button opens the tips of the page's kind.
        eTitlePart = Title,
        eChatPopPart = ChatPop,
        eHeadFramePart = HeadFrame,
    }
    public enum E_TitleShowType
    {
        None = 0,
        Label = 1,  //普通类型
        Sprite = 2, //功能解锁方式展现(图片)
        Custom = 3, //自定义
        Mix = 4,    //混合方式(普通+图片) 称号应用
    }
    public enum E_TitleType
    {
        None = 0,
        Equip = 1,  //装备
        Release = 2,    //卸下
        Get = Equip,
        Lose = Release,
        /// <summary>
        /// TITLE_TYPE_DATA and TITLE_TYPE_RANK are 5 and 6, leaving 3 and 4 unnamed.
        /// </summary>
        TITLE_TYPE_DATA = 5,
        TITLE_TYPE_RANK = 6,
        /// <summary>
        /// TypeNormal and TypeNameNone take their numbers from
        /// RENLABEX.Data.TitleSys.eNum_TitleType, so they follow that enum, and each becomes an
        /// alias of any member here with the same number.
        /// </summary>
        TypeNormal = (int)RENLABEX.Data.TitleSys.eNum_TitleType.Normal_Title,
        TypeNameNone = (int)RENLABEX.Data.TitleSys.eNum_TitleType.Guild,
        USE = Equip,
    }
    public enum E_UICopyFrameType
    {
        None = 0,

        DragonVein=1,       // 龙纹
        Instance=2,         // 副本
        Dungeon=3,          // 地宫
        Union=4,            // 联盟
        Trial=5,            // 飞升
        NewTrial=6,          // 新的飞升
        /// <summary>
        /// Instacne is Instance (2); 7 has no name before Challenge (8).
        /// </summary>
        Instacne = Instance,
        Challenge = 8,
        Story = 9,
        ExpFate = 10,
    }
    public enum E_UIUnionFrameType
    {
        None = 0,
        /// <summary>
        /// Building and Member are implicitly 1 and 2.
        /// </summary>
        Building,
        Member,
    }
    public enum E_UnionListStateType
    {
        None = 0,
        List_State = 1,
        Search_State = 2,
        // The union list window's names of its two lists (the unions listed, a search's): its picked union and its chat
        // button read the list by the logic's names.
        E_MemberList = List_State,
        E_SearchList = Search_State,
    }
    public enum E_UnionListToggle
    {
        None = 0,
        NormalState = 1,
        InviteState = 2,
        // The list's two tabs by the names its view reads them under: the unions, the invitations.
        Union = NormalState,
        Invitation = InviteState,
        Mine = NormalState,
    }
    public enum E_UnionRating
    {
        None = 0,
        Rating_S = 1,
        Rating_A = 2,
        Rating_B = 3,
        Rating_C = 4,
        Rating_D = 5,
        S = Rating_S,
        A = Rating_A,
        B = Rating_B,
        C = Rating_C,
        D = Rating_D,
    }
    public enum E_UnionWarLeaderSkillType
    {
        None = 0,
        LeaderSkillCallGather = 1,  // 怪物呼叫聚集数量增加｜3012274017
        LeaderSkillAddAttack = 2,   // 怪物外攻魔攻提升｜3012274020
        LeaderSkillAddBlood = 3,    // 怪物血量提升｜3012274023
        AttackAdd = LeaderSkillAddAttack,
        AddBlood = LeaderSkillAddBlood,
        CallGather = LeaderSkillCallGather,
    }
    public enum E_UnionWarScoreTipType
    {
        None = 0,//无
        OwnerFirstBreak = 1,//联盟的九号坛被率先击破
        EnemyFirstBreak = 2,//敌盟荣升为本次联盟战的攻方
        OwnerAboutToFinish = 3,//联盟距离胜利仅差{N}点比分
        EnemyAboutToFinish = 4,//敌盟距离胜利仅差{N}点比分
    }
    public enum E_UpdateTitleType
    {
        None,
        Remove,  //卸下称号
        Add,    //添加称号
    }
    public enum E_WarehouseType
    {
        E_Receive = 0,       // 待领取
        E_Warehouse = 1,         // 仓库
        ReceiveRedBag = E_Receive,
        StorageRedBag = E_Warehouse,
    }
    public enum EnumUseType
    {
        EOnce = 0,
        EAll = 1,//当前页面这个类型的全部东西放到一个东西（合成）
        /// <summary>
        /// EOne and Once are both EOnce (0), the default.
        /// </summary>
        EOne = EOnce,
        Once = EOnce,
        All = EAll,
    }
    public enum EscortEffectType
    {
        /// <summary>
        /// Implicit values run from None 0 to RobSuccess 5.
        /// </summary>
        None,
        StartEscort,
        DartCarBorken,
        EscortOver,
        TimeOut,
        RobSuccess
    }
    /// <summary>
    /// A struct, so assignment and passing by value copy all seven fields, and changing a copy's
    /// field leaves the original as it was; default(EscortTeamInfo) has leaderName null and every
    /// int field 0.
    /// </summary>
    public struct EscortTeamInfo
    {
        public string leaderName;
        public int teamId;
        public int leaderId;
        public int leaderSex;
        public int leaderCareer;
        public int teamMemberNum;
        public int carModelId;
    }
    public enum FlagCaptureAwardType
    {
        None,
        Battle,//战况
        order,//战令
    }
    public enum FlagCaptureBattleSkillState
    {
        /// <summary>
        /// Implicit values: None 0, UnLocking 1, CanUse 2, Locking 3.
        /// </summary>
        None,
        UnLocking,
        CanUse,
        Locking
    }
   public enum HonorLevelPandectState
    {
        None = 0,
        Satisfy = 1,//选中特效
        InDeblocking = 2,//已解锁
        Lock = 3,//锁定
        Award = Satisfy,
        /// <summary>
        /// Locked is 5, a value of its own and not an alias of Lock (3), which NotReached shares; 4
        /// has no name.
        /// </summary>
        Locked = 5,
        Available = InDeblocking,
        NotReached = Lock,
    }
    public enum InstanceMatchType
    {
        /// <summary>
        /// Instance is 0 and Trial 1; LargeMatch is Instance.
        /// </summary>
        Instance,   // 副本
        Trial,       // 飞升
        LargeMatch = Instance,
    }
    public enum InstanceResultFinishType
    {
        None,
        Acupuncture,  //通过
        Other         //未通过
    }
    public enum MarriageCopyState
    {
        /// <summary>
        /// None is implicitly 0. First to Fourth use 94000001 to 94000004, the same numbers as
        /// RedPointFunctionType's SignIn, LevelGift, OnLineGift and AwardRetrieve, but as separate
        /// types they compare equal only after a cast to int.
        /// </summary>
        None,//未开始
        First=94000001,//进行时
        Second=94000002,//进行时2
        Third=94000003,//进行时3
        Fourth=94000004,//结束
    }
    public enum MarriageSkillPoistionState
    {
        /// <summary>
        /// None is -2 and Locking -1, so default(MarriageSkillPoistionState) is CanUse (0).
        /// </summary>
        None = -2,
        Locking = -1, //锁定
        CanUse = 0,  //解锁
        Used=1,//已装备
        NotUse = 2,
        Use = 3,
        HAve = 4,
    }
    public enum MarriageSkillState
    {
        /// <summary>
        /// Used is 3 here but 1 in MarriageSkillPoistionState, and Locking is 1 here but -1 there,
        /// so a cast between the two enums does not keep a member's name.
        /// </summary>
        None,
        Locking,//锁定
        CanUse,//可用
        Used,//己装备
        Have = 4,
        NotUnLock = 5,
    }
    public enum MedalType
    {
        None = 0,
        RoleMedal = 1,
        UnionMedal = 2,
        Medal = RoleMedal,
        HERO = RoleMedal,
        JOIN = UnionMedal,
        E_Personal = RoleMedal,
        E_Union = UnionMedal,
    }
    public enum MemberViewState
    {
        None = 0,
        BaseInfo = 1,//基本信息
        DetailInfo = 2,//详细信息
        DragonTeam = 3,
        BaseInfoView = BaseInfo,
        DetailInfoView = DetailInfo,
        DragonTeamInfoView = DragonTeam,
    }
    public enum MulitItemType
    {
        Default = 0,//文本
        Button = 1,
        Texture = 2,
        OPEN_WITH_ITEM_CARD = Button,
        NORMAL = Default,
        OPEN_WITH_MONEY_ITEM = Texture,
    }
    public enum NoticType
    {
        None = 0,
        Team_ApplyJoin = 1,//入队邀请
        Team_Invite = 2,
        Transfer = 3,
        Union_Invite = 4,
        Friend_Apply = 5,
        Mail_New =6,//新邮件
        Union_Apply = 7,
        Union_Welcome = 8,
        Union_TeachApply = 9,//传送
        Union_Party = 10,//宴会
        Union_Answer = 11,//宴会答题
        Union_Boss = 12,//联盟boss
        DragonTeamUpLevel = 13,
        Union_EscortRod = 14,//聚义杆
        Union_TeachActive = 15,//传送
        Union_WinsTheFlag = 16,//大旗传送
        Union_ManualHelp = 17,//联盟安答
        Ladder_10V10 = 18,
        Ladder_5V5 = 19,
        Dungeon = 20,//地宫
        Questionnaires = 21,
        GrabMaterial = 22,//哄抢原料
        TransportDartCar = 23,//运镖车
        Union_UnionWarTip = 24,
        Union_UnionWarOpen = 25,
        Team_Chat = 26,//队伍聊天
        WorldBoss = 27,//世界boss
        UnionInvade = 28,//联盟入侵
        UnionInvadeBossContend = 29,//联盟入侵封印boss
        ExpressMeNotify=30,//点我表白 Notify - 通知
        /// <summary>
        /// BothFavorNotify to SoloWar have no value of their own and continue from ExpressMeNotify
        /// (30) as 31 to 37, so RaidersLostArk = 38 follows them without a gap; inserting a member
        /// here would collide with 38.
        /// </summary>
        BothFavorNotify,
        HaveMate,
        NewGift,
        UnionDragonVein,//联盟龙纹
        DragonVeinNotify,//龙纹
        OperationActivityAward,//联盟运营活动奖励

        SoloWar,//群英战
        RaidersLostArk = 38,
        LevelGift = 39,
        LevelGift1 = 40,
        LevelGift2 = 41,
        LevelGift3 = 42,
        Purchase = 43,
        Torture = 44,
        RedDot = 45,
        Energy = 46,
        EnergyBuy = 47,
        ReCharge = 48,
        ReChargeIdle = 49,
        PackageMax = 50,
        CallHelp = 51,
        ChessRunAround = 52,
        BrithGift = 53,
        UnionWarNotice = 54,
        Union_OccupationWar = 55,
        RollBroadcast = 56,
        QuickEnter = 57,
        Fundation = 58,
        ChatPop = 59,
        FateBanish = 60,
        /// <summary>
        /// MAIL and NEW_NEED are Mail_New (6), and the other uppercase aliases map onto 1, 2, 5, 4,
        /// 30 and 31. ANNOUNCE (68) to SAIL_FUNSTATE_LOCK (97) are new values, leaving 61 to 67
        /// unnamed.
        /// </summary>
        MAIL = Mail_New,
        GROUP_JOIN_APPLY = Team_ApplyJoin,
        GROUP_JOIN_REQ = Team_Invite,
        FRIEND_ADD = Friend_Apply,
        UNION_INV = Union_Invite,
        PET_MARRY = ExpressMeNotify,
        PET_INVITE = BothFavorNotify,
        ANNOUNCE = 68,
        FORE_PROPERTY_ZZ = 69,
        PRODUCTION_GET = 70,
        HOLIDAY_ALERT = 71,
        SPRING_ALERT = 72,
        PPTY_DUN_UPLEVEL = 73,
        BANQUET_ALERT = 74,
        GAME_SIGN_ALERT = 75,
        FORE_PROPERTY_ADVANCE_AGAIN = 76,
        UNIONST_CAB_INFLUENCE_REDUCE = 77,
        SAIL_JOB_ADVANCE = 78,
        TASK_SUMBIT = 79,
        MYSTICAL = 80,
        TAKE_AWARD = 81,
        SHOP_SELL = 82,
        PRODUCTION_CHANGE = 83,
        ACTIVITY = 84,
        LIGHT = 85,
        READ_NEWS = 86,
        BUY = 87,
        TEAM_DECORATION = 88,
        UNION_DECORATION_FINISH = 89,
        UNION_DECORATION_STEAL = 90,
        SELECT_PPT = 91,
        SECRET_FOND_ALERT = 92,
        GROUP_DECORATION = 93,
        PUB_DECORATION = 94,
        MOMOCARD = 95,
        APPEARANCE = 96,
        SAIL_FUNSTATE_LOCK = 97,
        /// <summary>
        /// NEW_NEED falls where 98 would be but aliases 6, so 98 has no name and Message continues
        /// at 99; Email (101) is a value apart from Mail_New (6).
        /// </summary>
        NEW_NEED = Mail_New,
        Message = 99,
        Recover = 100,
        Email = 101,
        SocX = 102,
        Group = 103,
        Friend = 104,
        MidAutumnGift = 105,
        ChessCrossDesert = 106,
        ChessFameEdifice = 107,
        RsShop = 108,
        TaskPunish = 109,
    }
}
