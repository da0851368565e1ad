/// <summary>
/// Collects game-wide enums with explicit integer values: instance difficulty, team targets and
/// their fine-grained ids, world types, standard reward kinds, language channels, a large table of
/// UI ids, union exchange and position types, update error codes, left-page types of the main
/// window, small-activity states and time-interval kinds. Many enums give several names to one
/// value through aliases such as Hfh = E_Invade, so turning a value back into a name cannot tell
/// which alias was meant. None of the enums declares [Flags], so values are compared as whole ids
/// and never combined.
/// </summary>
public enum InstanceLevel
{
    /// <summary>
    /// Difficulties start at 1, so a default-initialized InstanceLevel field holds 0, which names
    /// no member.
    /// </summary>
    Simple = 1,
    Normaal = 2,
    Professor = 3
}

/// <summary>
/// Values 0 to 12 are contiguous, and E_None at 0 is also what an uninitialized field holds.
/// </summary>
public enum E_TeamTarget
{
    E_None = 0,
    E_Common = 1,
    E_Ladder = 2,
    E_FindingAcupoint = 3,
    E_BigInstance = 4,
    E_Instance = 5,
    E_Invade = 6,
    E_Dungeon = 7,
    E_Trial = 8,
    E_Friends = 9,
    E_TradeWar = 10,
    E_ChangeTarget = 11,
    E_List = 12,
    /// <summary>
    /// Hfh reuses 6, the value of E_Invade, so the two compare equal and a switch cannot list both
    /// as separate case labels.
    /// </summary>
    Hfh = E_Invade,
}

/// <summary>
/// None is -1, while the real targets are eight-digit ids starting at 59000001, so 0 is not a
/// member.
/// </summary>
public enum E_TeamTargetSmall
{
    None = -1,     //字段
    //通用
    All = 59000001,     //全部
    /// <summary>
    /// Normal_1 and Normal_2 share the same comment but have distinct values, 59000002 and
    /// 59000003, so they remain separate members.
    /// </summary>
    Normal_1 = 59000002,//无限制
    Normal_2 = 59000003,//无限制
    Normal_3 = 59000004,//跨区休闲
    Normal_4 = 59000005,//等级
    Normal_5 = 59000006,//经典
    /// <summary>
    /// The three ladder ids, 59000007 to 59000009, follow the normal ids directly.
    /// </summary>
    Loadder_33 = 59000007,//3V3
    Loadder_55 = 59000008,//5V5
    Loadder_Camp = 59000009,//阵营
    //寻穴
    Acupuncture = 59000010,//寻穴副本   
    //奇遇
    ExpLore_Map_05 = 59000011,//葬剑谷奇遇
    ExpLore_Map_06 = 59000012,//黄岛奇遇
    ExpLore_Map_22 = 59000013,//泯剑岛奇遇
    ExpLore_Map_26 = 59000014, //林中小镇奇遇

    ExpLore_Map_27 = 59000015,  //神农鼎奇遇
    ExpLore_Map_21 = 59000016,  //海岸线奇遇
    //副本
    InsTance_easy = 59000017,//简单副本队伍
    InsTance_hard = 59000018,//复杂副本队伍
    InsTance_expert = 59000019,//专业副本队伍
    InsTance_hell = 59000020,//地狱副本队伍
    InsTance_nightmare = 59000021,//噩梦副本队伍
    //入侵
    Invade_1 = 59000038,  //井字塔
    Invade_2 = 59000039,  //筝孔岭
    //地宫
    Dungeon_1 = 59000040,//地宫1队伍
    Dungeon_2 = 59000041,//地宫2队伍
    /// <summary>
    /// ETeamTargetSmall_Normal takes 59000042, the next id after Dungeon_2.
    /// </summary>
    ETeamTargetSmall_Normal = 59000042,
}

/// <summary>
/// World types are mostly consecutive but skip 15, 19, 21 and 31, then jump to 99 and 100; casting
/// any skipped number gives an unnamed value for which Enum.IsDefined returns false.
/// </summary>
public enum E_WorldType
{
    E_World_None = 0,
    E_World_Normal = 1,
    /// <summary>
    /// Prefixes vary between E_World_, E_Worle_, E_Wrold_ and E_Wordl_, so searching by the
    /// E_World_ prefix alone misses members such as this one.
    /// </summary>
    E_Worle_Dungeon = 2,
    E_World_Instance = 3,//单人副本
    E_World_BattleGround = 4,
    E_World_HomeLand = 5,//家园主地图
    E_World_Sample_Instance = 6,//组队副本
    E_World_Ladder_Team = 7,   //组队天梯
    E_Wrold_Ladder_Camp = 8,    //阵营天梯
    E_World_Multine = 9,    //多线地图
    E_World_MirrorInstance = 10,     //镜像副本
    E_World_Trial = 11,   //试炼（秘境、坐骑经验、坐骑遗迹等）
    E_World_UnionWar = 12,  //帮派战
    E_World_Expedition = 13,  // 远征战登录地点
    E_World_Boss = 14,     //单人boss点登陆地点
    E_World_OtherWorld = 16,  //异界之路
    E_World_UnionInvade = 17,  //帮派入侵副本
    E_World_UnionInstance =18,//帮派副本
    E_World_CrossBattle = 20,  //跨服战
    E_World_NewUnionWar = 22,  // 新帮派战
    E_Wrold_MountsTrial = 23,    //坐骑遗迹(新秘境副本)
    E_Wrold_PetTrial = 24,   //元神遗迹
    E_World_PersonalDungeon = 25, //个人副本
    E_Wordl_BingYongTrial = 26,   //秘境限制
    E_Wordl_IsInSoloWar = 27,   //Solo战
    E_Wordl_IsMarriageCopy = 28,   //情缘副本
    E_World_RaidersLostArkFloor1 = 29,     //夺宝奇兵一层副本
    E_World_RaidersLostArkFloor2 =30,     //夺宝奇兵二层副本
    E_World_SoloBoss =32,   //SoloBoss
    E_World_FlagCapture =33,   //对敌冲锋
    E_World_Mirror = 99,//镜像世界
    E_World_Parkour  = 100,  //跑酷


}

/// <summary>
/// No member has an explicit value, so None is 0 and StandardTag is 10; inserting a member mid-list
/// would shift every later value.
/// </summary>
public enum E_StandardType
{
    None,
    StandardExp,//标准经验
    StandardInterestExp,//标准兴趣经验
    StandardCoin,//标准银币
    StandardGold,//标准元宝
    StandardPrestige,//标准声望
    StandardHonor,//标准荣誉
    StandardMedal,//标准勋章
    StandardContribution,//标准贡献
    StandradCapital,//标准资金
    StandardTag,//声望标签
}

/// <summary>
/// None is -1 and All is 0; the four languages appear twice, at 1 to 4 and again at 5 to 8 under
/// the E_SubLangChannelType_ prefix, and the two sets share no values.
/// </summary>
public enum E_SubLangChannelType
{
    None = -1,
    All = 0,
    E_Chinese = 1,
    E_English = 2,
    E_ThaiLanguage = 3,
    E_Vietnamese = 4,
    E_SubLangChannelType_Chi = 5,
    E_SubLangChannelType_Eng = 6,
    E_SubLangChannelType_Thai = 7,
    E_SubLangChannelType_Vie = 8,
}

/// <summary>
/// Real ids are explicit and sparse, from 1 up to 4015, with blocks at 800, 999 to 1007, 2001
/// upward, 3001 upward and 4000 upward; every member from E_Invalid onward either aliases an
/// earlier member or takes a new id of 100005 or more.
/// </summary>
public enum E_UIForType
{
    UI_Null = 0,


    /// <summary>
    /// Ids below 1000 are not contiguous; 10, 13, 26 and 27, for example, have no member, so a loop
    /// from 1 to a maximum meets undefined values.
    /// </summary>
    UI_RoleInfo = 1,
    UI_Package = 2,
    UI_Strengthen = 3,
    UI_Refining = 4,
    UI_GuiFu = 5,
    UI_BlackShop = 6,
    UI_Nop = 7,
    UI_Mall = 8,
    UI_Shop = 9,
    UI_InterestList = 11,
    UI_DragonVeinTreasury = 12,
    UI_InterestCombine = 14,
    UI_InterestForging = 15,
    UI_Mail = 16,
    UI_InstanceList = 17,
    UI_DungeonList = 18,
    UI_TeamList = 19,
    UI_TeamInfo = 20,
    UI_DragonVein = 21,
    UI_Friends = 22,
    UI_Union = 23,
    UI_UnionMember = 24,
    UI_UnionTerritory = 25,
    UI_Setting = 28,//系统设置
    UI_Chat = 29,
    UI_Task = 30,//任务追踪
    UI_BusinessCard = 31,//人物通缉令
    UI_Image = 32,
    UI_Equip = 33,
    UI_Attribute = 34,
    UI_IllustratedHandbook = 35,//图鉴
    UI_Skill = 36,//技能
    UI_Hexagrams = 37,//八卦
    UI_Talent = 38,
    UI_FindAcupoint = 39,  //寻穴副本
    UI_Authenticate = 40, //实名认证
    Ui_Appraisal = 41, //鉴定
    UI_Photo = 42,       //拍照界面
    UI_Video = 43,   //录像
    UI_Shade = 44,   //癞子(称号)
    UI_Adventure = 45,    //奇遇
    UI_Invade = 46,        //副本入侵
    UI_FunctionList = 47,   // 功能入口列表
    Ui_MainAchievement = 48,     //主界面战力
    Ui_AchievementParam = 49,  //战力界面
    Ui_Mount = 50,                 //坐骑
    Ui_MountStrength = 51,
    Ui_MountRefit = 52,
    Ui_MountCombine = 53,
    Ui_SellAntique = 55,            //批量出售文物
    Ui_UnionShop = 56,     //帮派商店
    Ui_Designation = 57,   //称号
    Ui_StampCollecting = 58,
    Ui_Review = 59,     //回顾
    Ui_DealAntique = 60, //处理文物
    Ui_LadderTeam3v3 = 62,   //组队天梯3V3
    Ui_LadderTeam5v5 = 63,   //组队天梯5V5
    Ui_LaddervCamp = 64,     //阵营天梯
    Ui_Sports = 67,   //运动竞技
    Ui_Welfare = 68,        //福利
    Ui_Activity = 69,        //活动
    Ui_RecordNotice = 70,//玩家档案-》成就备案
    Ui_Rank = 74,  //排行榜
    Ui_BackWing = 75,    //翅膀
    UI_QuickUse = 76,   //快捷使用
    UI_QuestionsAndAnswers=78,//答题
    UI_TeamListFunction = 80,
    UI_SendHornChat = 81,   //发送喇叭
    UI_Jewel = 82,        //宝珠
    UI_Camp = 83,       //阵营
    UI_DragonTeam = 84, //天龙先锋
    UI_UnionBuild = 86,     //帮派建设
    UI_UnionActive = 87,    //帮派活跃
    UI_UnionTask = 88, //帮派帮会副本任务
    UI_UnionTecnolgy = 90,     //帮派科技
    UI_UnionSalary = 91,        //帮派俸禄
    UI_UnionAuction = 92,       //帮派拍卖
    UI_UnionParty = 93,         //帮派历练
    UI_UnionBoss = 94,          //帮派副本首领
    UI_UnionTechStudy = 95,     //帮派科技学习
    UI_ChapterProgress = 98, //资料片进度
    UI_ChapterProgressMain = 99, //资料片进度主界面
    UI_GetMulit_Item = 100,      //神秘宝箱
    UI_EquipDecompose = 101,      //装备分解
    UI_JewelCombine = 102,        //宝珠合成
    UI_DoubleExp = 103,    //锦鲤秒红包功能
    UI_MountsRefitComponent = 104,  //坐骑改造部件
    UI_AllAppraisa = 105,           //一键鉴定
    UI_Samsara = 107,       //轮回符/轮回果
    UI_Honor = 108,                 //荣誉币
    UI_UnionOrder = 109,        //帮派召集令
    UI_HonorChearticle =110,     //荣誉文章

    UI_BecomeStrong = 111, //变强功能

    UI_DemonTower = 112,    //爬塔
    UI_Jigsaw = 113,         //1拼图标识     2运转拼图
    UI_PetMain = 114,        //元神主界面
    UI_PetBattle = 115,      //元神出战
    UI_PetResolve = 116,      //元神合成
    UI_PetExtract = 117,    //元神抽取
    UI_PetSoul = 118,        //元神生魂
    UI_Questionnaire = 119,  //问卷界面
    UI_PetDispatch = 120,//元神派遣

    UI_Fashion = 121,        //时装

    UI_TrialInstance = 125,//试炼副本主界面
    UI_FriendDelegate =126,   //好友代练
    UI_FeiendEnemy =127,     //好友与仇敌
    UI_FieldBoss = 128,//野外BOSS
    UI_Pay = 129,//充值
    UI_OperateActivity = 130,//活动
    UI_FirstRecharge = 131,//首充界面
    UI_RoleMedal = 132,      //玩家勋章
    UI_UnionWar = 133,       //帮派战
    UI_UnionDungeon = 134,       //帮派地宫
    UI_UnionMedal = 135,

    UI_ProfessionList = 140,    //角色职业列表界面
    UI_ProfessionDetail = 141,  //角色职业详情界面
    UI_DailyGift = 142,      //每日礼包界面  MallActivityPanel_1
    UI_MonthCard = 143,      //月卡界面     MallActivityPanel_2
    UI_GrowFund = 144,       //成长基金 MallActivityPanel_14
    UI_Expedition = 145,   //远征战
    UI_EscortList = 146,//普通护镖
    UI_EscortTeam = 147,//帮派护镖

    UI_LoginPopAdv = 148,//登陆弹窗广告

    UI_Wing = 149,//用于ipone机型弹窗测试

    UI_LuckWheel = 150, //幸运大转盘界面

    UI_SuperVIP = 151,//至尊vip
    UI_QVIP=152,//Q贵族
    UI_VPlus=153,//VPlus
    UI_BBS = 154,//论坛

    UI_UnionOperationActivity = 155,//帮派运营活动

    UI_ChangeName = 156,//改名

    UI_UnionInvadeOpenWnd=157, //帮派入侵活动开启界面
    UI_WorldBoss=158,//世界BOSS
    UI_UnionInvadeBoss=159, //帮派入侵烽火邀请界面
    /// <summary>
    /// UI_MasterAndPupilInfo (161) is declared before UI_MasterInfo (160), so declaration order
    /// differs from numeric order; Enum.GetValues returns them sorted by value.
    /// </summary>
    UI_MasterAndPupilInfo = 161,    //师徒列表界面
    UI_MasterInfo=160,              //师傅详情界面
    UI_MasterApplyList = 162,       //师徒申请列表界面
    UI_MasterApplyRegree=163,       //拜师范围界面

    UI_MarriageMainUI = 164,	  //婚姻系统主界面

    UI_Astrotech = 165,  //天机晶石(晶魂)功能界面
    UI_Saintbeast = 166,//圣兽

    UI_JingLian = 170,     //每日限时精炼
    UI_BaiLian = 171,     //白泽精炼
    UI_DailyCharge = 172,//每日充值活动
    UI_PeakNewFunc = 173,            //巅峰新功能入口
    UI_NationalTreasure = 174,        //国宝

    UI_UnionDragonVein = 176,    //帮派龙脉查看界面
    UI_UnionWareHouse = 190,      //帮派仓库
    UI_MountSpirit = 191,         //坐骑精魂
    UI_SKILLARM = 192,       //神武技（功能入口）

    UI_SKILLARMFUSESYSTEM = 193,     //神武技融合系统

    Ui_AmuletMainWnd = 196,  //符印
    UI_UnionInstance = 197,       //帮派副本

    Ui_OffLineGameMainWnd = 198,     //挂机常规UI
    Ui_OffLineRewardWnd = 199,     //挂机奖励UI	

    Ui_JewelDragonDevour = 200,   //元灵球龙魂吞噬
    
    Ui_AmuletEquipWnd = 201,   //符印装备

    Ui_FashionWing = 202,  //时装翅膀界面
    
    Ui_InstanceGroupSpecialModel=205,//乱序副本界面

    Ui_ChangeCareer = 206,   //转职
    Ui_OPPOBBS = 207,   // oppo论坛
    Ui_WingPolyspirit = 208, //翅膀聚灵
    Ui_SecondRecharge = 209,//二次充值
    UI_CrossBattle = 210,//跨服战
    UI_EquipBreakThrough = 211,//装备突破
    Ui_UnionExchange = 212,//金砖钻石兑换
    Ui_GiftWnd = 213,//淘宝礼包提示界面
    Ui_NewUnionWarMainWnd = 214,//全新的帮派战主界面
    Ui_BattleShopWnd = 215,// 战斗中的商店(目前使用于帮派战)
    Ui_EquipCollectionWnd = 216,//装备图纸
    Ui_EquipCollectionDevourWnd = 217, //装备图纸吞噬

    Ui_NewTrialInstance = 218, //新秘境副本界面
    UI_NewExpedition = 219,   //新远征战

    UI_HideTreasure = 221,      //深藏宝图
    UI_NewSoloWar = 222,      //Solo战

    UI_FootMark = 223,      //足迹

    UI_BingYong = 224,      //兵魔器1.面板2.替换
    UI_FootMarkStrength = 225, //足迹觉醒
    UI_PropWheel = 226, // 顽劣大师转盘类型
    
    UI_SlectWheel = 228,   //选择转盘
    UI_MarriageSkillMain = 229,//婚姻技能界面
    UI_MarriageEquip = 230,   //情缘装备，情缘铭文界面

    UI_ActivityFestivalVote = 231,    //节日活动-投票界面
    UI_ActivityFestivalMain = 232,    //节日活动主界面

    UI_FaQiMian = 233,//帆旗

    UI_RaidersLostArkMain = 234,    // 夺宝奇兵主界面

    UI_AdvertisementMain = 235,
    UI_AdvertisementTask = 236,

    UI_NewMouthCardSpecialMain = 238,//新月卡专属特权界面
    UI_NewMouthCardDevelop = 239,    // 新月卡成长之路
    UI_NewMouthCardHelp = 240,       // 新月卡说明界面

    UI_SnowManMain = 241,       //堆雪人主界面

    UI_ChatMainAt = 242,//聊天@界面

    UI_LookStar = 243,//看星星

    UI_SoloBoss = 244,//solo

    UI_PopularizeRecruit = 245,     //推广主界面
    UI_PopularizeRecall = 246,     //拉新主界面
    UI_PopularizeRegression = 247,     //回归主界面

    Ui_RankActivity = 251,       //排行活动





    /// <summary>
    /// The three template ids sit at 800 to 802, apart from every other block.
    /// </summary>
    UI_TEMPLATE_FUNC_ENTER = 800,   //模板功能入口界面
    UI_TEMPLATE_FUNC = 801,        // 模板功能
    UI_TEMPLATE_SYSTEM = 802,   //模板系统

    /// <summary>
    /// UI_MainUI at 999 sits just below the block of ids 1000 to 1007 that follows it.
    /// </summary>
    UI_MainUI = 999,   //主界面
    UI_ProgramFunction = 1000,   //程序功能界面
    UI_QTEUI = 1001, //QTEUI
    UI_QuickBuy = 1002,
    UI_Map = 1003, //小地图
    UI_BossName = 1004,
    UI_HonorTitle = 1005, //显示称号界面
    UI_JumpOver = 1006, //出世界boss提示面报
    UI_JumpPay = 1007, //跳面板充值界面

    /// <summary>
    /// Ids in the 2001 block are consecutive except that 2005 and 2018 have no member.
    /// </summary>
    UI_QuickBag = 2001,//快速获得界面
    UI_FriendRemind = 2002, //好友登陆上线提醒
    UI_SelectDifficulty = 2003,     //选择副本难度界面
    UI_UnionList = 2004,            //帮会列表界面
    UI_MessageBox = 2006,           //网络错误弹窗
    UI_InlayHeraldry = 2007,//切磋徽记镶嵌
    UI_SilverExchange = 2008,   //银币兑换
    UI_GoldExchange = 2009,     //元宝兑换
    UI_TreasureMapSelect = 2010,            //寻宝选择界面
    UI_InstanceInfo = 2011,       //奖励实时掉落
    UI_SelfRoleDetails = 2012,  //玩家角色详情;

    UI_UNIONSTORE_EXCHANGE = 2013,       //帮派仓库兑换界面
    UI_UNIONSTORE_PUTON = 2014,          //帮派仓库上架界面
    UI_UNIONSTORE_SELFGOODS = 2015,      //帮派仓库我的物品界面
    UI_UNIONSTORE_RECORD = 2016,         //帮派仓库仓库记录界面

    UI_ZeroBuy = 2017,        //0元购买GCoin界面

    UI_Transmigration = 2019, //9.0大赛界面

    UI_MarriageCopyMain = 2020,//情缘副本主界面

    /// <summary>
    /// This block holds 3001 and then runs from 3010 to 3016; 3002 to 3009 are not declared.
    /// </summary>
    UI_EightDiagram = 3001,     //掌心罗盘
    UI_BoxChain = 3010,     //4只宝箱头界面
    UI_EquipFUMO =3011,     //装备附魔界面

    Ui_SelectBox=3012,    //回溯宝箱界面

    Ui_LuckCat = 3013, //招财猫界面
    Ui_LuckCatAward=3014,//招财猫获得
    Ui_FashionBuy = 3015,  //时装购买界面
    Ui_16Word =3016, //十六字箴言
    /// <summary>
    /// The 4000 block runs from 4000 to 4015, with only 4010 missing.
    /// </summary>
    UI_FireworkCelebration=4000,//燃放烟花提升活应值界面
     UI_Ylylcd = 4001, //幻境夜灵人物类型
     UI_TreasureMap = 4002,       //藏宝图

     UI_SmashEggs = 4003,            //砸金蛋

      UI_PersonalDungeon=4004,       //个人副本

    UI_PersonalDungeonList = 4005,       //个人副本列表

    UI_AllAntiqueAppraisal = 4006,  //一键鉴定界面
    UI_AllAntiqueSell = 4007,       //一键出售界面
    UI_AllAntiqueAppraisalResult = 4008, //一键鉴定结果
    UI_BackflowActivity = 4009, //回流活动

    UI_OperateQuestionnaire = 4011, //运营问卷身界面

    UI_Parkour = 4012,       // 跑酷

    UI_MountSpiritStone = 4013, //坐骑精魂改造

    UI_GeneralActivity = 4014,      //通用活动
    UI_ConfessionWall = 4015,      //表白墙
    /// <summary>
    /// E_Invalid is 0 like UI_Null, so a zero id reads as either name; each alias written as a
    /// member name takes that member's value, so VIP = UI_Pay gives 129.
    /// </summary>
    E_Invalid = UI_Null,
    UISAFE_UnionGrabInfo = Ui_NewUnionWarMainWnd,
    UI_UnionGrabInfo = UI_UnionWar,
    EUIFT_Rank = Ui_Rank,
    /// <summary>
    /// New ids here follow the member's position in this section, counting E_Invalid as 1:
    /// UGUIDungeon is fifth and gets 100005, eUIFor_UISys is ninth and gets 100009, and 100007 and
    /// 100008 have no member because those positions hold aliases of UI_Pay.
    /// </summary>
    UGUIDungeon = 100005,
    UIRightup = 100006,
    E_PANNEL_SHOP_NEW = UI_Pay,
    UiProductShop_InitProductShopType = UI_Pay,
    eUIFor_UISys = 100009,
    eUIForType_Store = 100010,
    JadeExchange = UI_Pay,
    eUIFor_QuickMenu = UI_QuickBuy,
    new_bingyong_trial = 100013,
    UNION_INSTANCE_MAINWINDOW = UI_Union,
    StoreMallUI = 100015,
    LeaderBard = Ui_Rank,
    Dungeon = UI_DungeonList,
    LeguilgAucion = UI_UnionAuction,
    BattleApply = 100019,
    EActiveId_TreasureBowl = Ui_DealAntique,
    EUIForType_Antique_Identify = Ui_Appraisal,
    E_UIForType_Antique_Collect = UI_Authenticate,
    EUIForType_Infinery = UI_Refining,
    E_UIForType_JewelInlayAndPull = UI_Jewel,
    GameMainFrame = UI_PetMain,
    PetView = UI_PetExtract,
    MountsSpiritAnimalOrder = Ui_Mount,
    UiRecharge = UI_Pay,
    UiShopGold = UI_GoldExchange,
    UiShopSilver = UI_SilverExchange,
    UiItemSource = UI_QuickBuy,
    HomeRight = 100032,
    OverSeasNewComer = UI_OperateQuestionnaire,
    UiSpell = UI_Skill,
    UiPoint = 100035,
    Level = Ui_Activity,
    PackUpTopUp = UI_Package,
    StoneUpgrade = UI_Strengthen,
    HorsePromote = Ui_Mount,
    HorseStrengthen = Ui_MountStrength,
    MainRole = UI_RoleInfo,
    MainPack = UI_Package,
    /// <summary>
    /// Many aliases resolve to UI_Pay (129), among them VIP, RechargePanel, MallRecharge and
    /// JadeExchange, so they are all equal and ToString on 129 may return any one of these names.
    /// </summary>
    VIP = UI_Pay,
    Market = UI_BlackShop,
    QuickSetting = UI_QuickUse,
    EUI_AY_BG_UIFORM_DUI = UI_Friends,
    Play_DungeonMain = UI_DungeonList,
    AntiqueAllDoAppraisal = UI_AllAntiqueAppraisal,
    UiVipWindow = UI_Pay,
    AntiqueAllDoWindow = UI_AllAntiqueSell,
    AntiqueAllDoAppraisalResult = UI_AllAntiqueAppraisalResult,
    Marry = UI_MarriageMainUI,
    Profession_Forget = 100053,
    Profession_Study = UI_ProfessionDetail,
    E_UIForBuyJade = UI_Pay,
    eUIForType_FirstDepositC = UI_FirstRecharge,
    eUiForType_StoreWindow = 100057,
    AntiqueWindow = UI_Authenticate,
    PointExchangeUi = UI_Pay,
    EK_UI_FOR_ARM_FUSE = 100060,
    SubNationalAmuletEquip = Ui_AmuletEquipWnd,
    HorsePop_Main = Ui_Mount,
    Equipment_Main = UI_Equip,
    SkillStudy_Main = UI_Skill,
    LevelUp_Main = 100065,
    Marriage_Friend = UI_Friends,
    HorseR = Ui_Mount,
    EquipmentPackage = UI_Equip,
    MainHero_Skill = UI_Skill,
    EquipStrength = UI_Strengthen,
    UiUnionRank = UI_UnionAuction,
    E_NationalTreasureDungeon = 100072,
    E_UIForTypeBagBulkSale = 100073,
    E_UIForTypeCollectionStone = Ui_Appraisal,
    UiItemGetWindow = 100075,
    MainRunJewelDevour = Ui_JewelDragonDevour,
    PanelHorse = Ui_Mount,
    PanelSkills = UI_Skill,
    PanelRoleview = UI_RoleInfo,
    hunyuBuyTip = 100080,
    RechargePanel = UI_Pay,
    Learning_Card = 100082,
    Canteen = 100083,
    Lottery1 = 100084,
    Shop_Gold = 100085,
    Lottery2 = 100086,
    Shop_Peak = 100087,
    PVP_Arean = 100088,
    PVP_Peak = 100089,
    PVP_CampBattle = 100090,
    Card_Canteen = 100091,
    Guild_River = 100092,
    Guild_GroupWar = 100093,
    Guild_Skill = 100094,
    Guild_Paradise = 100095,
    Guild_Science = 100096,
    MainIntance_ScenarioSelect = 100097,
    Instance_Rookie = 100098,
    PVP_Paradise = 100099,
    Activity_Treasure = 100100,
    Activity_Exchange = 100101,
    Activity_OpenServer = 100102,
    Activity_TreasureHunt = 100103,
    Activity_TreasureHuntNormal = 100104,
    MailSystem = 100105,
    /// <summary>
    /// Vip is a new id, 100106, while VIP above aliases UI_Pay; the two names differ only in case
    /// but are distinct values.
    /// </summary>
    Vip = 100106,
    Activity_TreasureHuntSuper = 100107,
    Activity_DemonTower = 100108,
    Activity_GuildGroupWar = 100109,
    UiMagicAirship = 100110,
    Guild_Panel = 100111,
    SevenCompetition = 100112,
    Activity_SevenLogin = 100113,
    Activity_NewConsume = 100114,
    Activity_Acitvity7007 = 100115,
    UiMoonList = 100116,
    Activity_Gift = 100117,
    VipPower = 100118,
    ActivityComprehensive_Carnival = 100119,
    NumberMatch = 100120,
    Personal = 100121,
    HonourShop = UI_Shop,
    RushCave = 100123,
    E_UIForType_XiuluoMode = Ui_InstanceGroupSpecialModel,
    DebrisorCopywordTaiNavi_205 = Ui_InstanceGroupSpecialModel,
    PROFESSION_MANUAL = 100126,
    PROFESSION_POTION = 100127,
    PROFESSION_RUNE = 100128,
    ALCHEMY = 100129,
    PROFESSION_SMALLEST = 100130,
    CLUB = 100131,
    CITYCORE = 100132,
    TEAM = 100133,
    CampWar = 100134,
    FrontierGuard = 100135,
    RIDE = 100136,
    UiMountTransform = 100137,
    LIVINGSKILL = 100138,
    BACKPACK = 100139,
    RewardMainPanel = 100140,
    ADVENTUREKIT = 100141,
    FamilyHome = 100142,
    MyRoomUiThree = 100143,
    UIForType_YuShopWindow = UI_Pay,
    Antique_CollectDetail = UI_Authenticate,
    Antique_Badassessment = Ui_Appraisal,
    E_Cross_Battle_BossList = 100147,
    UiForTypeUnionBuildWindow = UI_UnionBuild,
    unlockAcupoints = 100150,
    Ranking = Ui_Rank,
    EquipmentRefining = 100152,
    Publicchat = UI_Chat,
    VipLevelOpen = 100154,
    UiDoubleExpWindow = UI_DoubleExp,
    E_UIJewel = 100156,
    ENTRY_MEDAL = 100157,
    golg_coin_Exchange = UI_GoldExchange,
    UiPackageContribute = 100159,
    Frienddispaly_info = 100160,
    Frienddispaly_Feud = 100161,
    TuanFriend = 100162,
    MCTFriend = 100163,
    E_UIForType_CommonBuyJade = UI_Pay,
    AntiqueCollect = UI_Authenticate,
    Force_Rename_SmallWindow = UI_ChangeName,
    E_UIForType_BuyJade = UI_Pay,
    UiTombMain = 100168,
    WhelpUnion = UI_Union,
    ItemWayTip = UI_QuickBuy,
    ENUM_Clan = UI_Union,
    ENUM_FRAME_MOUNT_SPIRIT_MOUNT = Ui_Mount,
    E_UI_EMAIL = UI_Mail,
    UIForType_GuildDonate = UI_UnionTecnolgy,
    BtnRebateGift = 100175,
    DailyVip = UI_FirstRecharge,
    LabaLucky = 100177,
    ShangHaiBossWindow = 100178,
    OpenServerLadderSyntheticMain = 100179,
    Fighting = 100180,
    FriendShow = 100181,
    DragonBallWindow = 100182,
    GuildExtremityWar = 100183,
    TopGrade = 100184,
    OpenServerLadder = 100185,
    Forge = 100186,
    ShenQi = 100187,
    lLoginReward = 100188,
    Life = 100189,
    Memorabilia = 100190,
    BeastSystem = 100191,
    EnterpriseQuest = 100192,
    NewServerRank = UI_OperateActivity,
    ZhizunjijinWindow = 100194,
    MainViewLeftDown = 100195,
    KingTower = 100196,
    GuildPray = 100197,
    UnionCollect = 100198,
    WeekSignWelfare = 100199,
    LimitTimeTarget = 100200,
    MallRecharge = UI_Pay,
    StampSetWindow = Ui_StampCollecting,
    MountMain = Ui_Mount,
    /// <summary>
    /// InstancewallFind, at 100204, is the highest value in the enum.
    /// </summary>
    InstancewallFind = 100204,
}

/// <summary>
/// Pawn is 1 and Get is 2, numbered implicitly after None = 0.
/// </summary>
public enum E_UnionExchangeType
{
    None = 0,
    Pawn,//典当
    Get,//提取
}

/// <summary>
/// Codes 0 to 7 are contiguous, with Error_None at 0, so each nonzero value stands for exactly one
/// listed failure kind.
/// </summary>
public enum E_UpdateError
{
    Error_None = 0,
    /// <summary>
    /// 请求更新文件列表错误
    /// </summary>
    Error_Request = 1,
    /// <summary>
    /// 下载文件写入错误
    /// </summary>
    Error_Write = 2,
    /// <summary>
    /// 差异更新文件操作异常
    /// </summary>
    Error_File_Opra_Exception = 3,
    /// <summary>
    /// 请求远程安装包header头异常
    /// </summary>
    Error_Request_Head = 4,
    /// <summary>
    /// 请求远程安装包header头
    /// </summary>
    Error_Request_Head_Exception = 5,
    /// <summary>
    /// 验证本地安装包失败
    /// </summary>
    Error_MD5_Faile = 6,
    /// <summary>
    /// 解压本地安装包失败
    /// </summary>
    Error_UnZip = 7,
}

/// <summary>
/// Position ids skip 3 and 7 to 12, and Normal is 13; the three aliases at the end reuse 4, 5 and
/// 6.
/// </summary>
public enum E_UnionPositionType
{
    None = 0,
    /// <summary>
    /// 帮主
    /// </summary>
    President = 1,
    /// <summary>
    /// 副帮主
    /// </summary>
    Sub_President = 2,
    /// <summary>
    /// 堂主
    /// </summary>
    Officer = 4,
    /// <summary>
    /// 帮派美女
    /// </summary>
    UnionFirstLady = 5,
    /// <summary>
    /// 帮派美男
    /// </summary>
    UnionFirstMan = 6,
    /// <summary>
    /// 帮众
    /// </summary>
    Normal = 13,       
    Executive_Director = Officer,
    Honorary_Member = UnionFirstLady,
    Hundred_Distance_Run = UnionFirstMan,
}

/// <summary>
/// Members up to End take implicit values, so None is 0 and End is 27. UnionStart and UnionEnd
/// alias UnionBoss (11) and UnionWar (13), so UnionBoss, UnionEscort and UnionWar lie between them.
/// </summary>
public enum MainWndLeftPageType
{
	None,
    Quest,
    Team,
    DemonTower,
    NpcTalk,
    TrialGrottoes,//研修洞府
    TrialArmory,//神兵试炼
    TrialPool,  //化魔池
    TrialHiddenRat,//元神遗迹
    DragonVeinBattle, // 龙脉占领
    TombsAreEvil,//古墓作祟
    UnionBoss,
    UnionEscort,
    UnionWar,       //帮派战
    Rank10V10,      //战令十连榜
    Rank5V5,      //战令五连榜
    WorldBoss,  //世界BOSS
    UnionInvade,      //帮派入侵
    UnionInvadeBossContend,  //帮派入侵烽火
    CrossBattle,      //跨服战
    NewUnionWar,      //帮派战
    NewPetOrMountsTrial,      //元神遗迹或者坐骑遗迹
    MarriageCopy, //情缘副本
    CallScrollBoss,  //领主召唤
    RaidersLostArk,  //夺宝奇兵
    Parkour,  //跑酷
    PersonalDungeon, //个人副本
    End,
    UnionStart = UnionBoss,
    UnionEnd = UnionWar,
    /// <summary>
    /// The Mt_ members start at 30, above End's 27, so two more pages could be inserted before End
    /// and still stay below 30 without colliding.
    /// </summary>
    Mt_DemonTower = 30,
    Mt_BrokenArrayGrottoes = 31,
    Mt_BrokenArrayArmory = 32,
    Mt_BrokenArrayPool = 33,
    Mt_BrokenArrayHiddenRat = 34,
    Mt_DragonVein = 35,
    Mt_GuMuXiongXie = 36,
    Mt_UnionFight = 37,
    Mt_Arena = 38,
    Mt_Ladder = 39,
    Mt_WorldBoss = 40,
    Mt_UnionIntrusion = 41,
    Mt_ServiceBattlefield = 42,
    Mt_UnionBattlefield = 43,
    Mt_BrokenArrayNew = 44,
    Mt_Relics = 45,
    Mt_MarryCopy = 46,
    Mt_CallBoss = 47,
    Mt_RaidersLostArk = 48,
    Mt_Parkour = 49,
    Mt_UnionIntrustionBossContend = 50,
    Mt_LadderSingle = 51,
    Mt_SmallTask = 52,
    Mt_Team = 53,
    /// <summary>
    /// Mt_UnionEscorting aliases UnionEscort and is therefore 12, not 54; neither 54 nor 58 is
    /// taken by any member.
    /// </summary>
    Mt_UnionEscorting = UnionEscort,
    Mt_MainCitiesTask = 55,
    UnionAllHurt = 56,
    UNION_INVADE_RANK = 57,
    // The left rank list's name of the ladder's page.
    ShowTianti = Mt_Ladder,
    ShowBossHurtRank = 59,
}

/// <summary>
/// CanNotGet is 0, CanGet 1 and HaveGet 2; each later alias points at one of these, so the enum has
/// only three distinct values.
/// </summary>
public enum TheSmallOperate_Activity_Type
{
    CanNotGet = 0,
    CanGet,
    HaveGet,
    TypeCanGetTheBean = CanGet,
    TypeCmplete = HaveGet,
    typeInDoing = CanNotGet,
    GetYes = HaveGet,
}

/// <summary>
/// The first four members take 0 to 3 implicitly, and the explicit 4 to 7 continue that run, so the
/// values stay contiguous from 0 to 7.
/// </summary>
public enum E_TIME_INTERVAL_TYPE
{
    REFINING_COOLDOWN = 0,  //精炼
    CLICK_UNION_VOICE_SETTING,  //语音设置
    CLICK_UNION_VOICE_Invitation, //公会组队
    CLICK_UNION_ANCHOR_SAVE,//公会存档点
    E_TIME_U_VOICE_CONVENE = 4,
    E_TIME_U_VOICE_SAVE = 5,
    E_TIME_INTERVAL_BUTTON = 6,
    E_TIME_INTERVAL_TYPE_OnSetting = 7,
}
