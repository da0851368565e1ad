public enum ChannelDefine
{
    Channel_37YX = 1,
    /// <summary>
    /// Values are sparse, so a new channel needs its own explicit number.
    /// </summary>
    Channel_ZhiFuBao = 290,
}

public enum EBuffTimeType
{
    Moment = 0,
    Time = 1,
    Perpetual = 2,
}

public enum EGainBuff
{
    Gain = 0,
    Negative = 1,
}

public enum EItemType
{
    E_Coin = 0,
    /// <summary>
    /// Numbers are explicit and have gaps (1 to 3, 7, 11 and others). Keep existing values fixed,
    /// since they are compared against table and server data.
    /// </summary>
    E_Boomer = 4,
    E_Candle = 5,
    E_FlashLight = 6,
    E_Medicines = 8,
    E_Material = 9,
    E_Combine = 10,
    E_Arm = 12,
    E_FindAcupoint = 13,
    E_Antique = 14,
    E_Photo = 15,
    E_Vidio = 16,
    E_shovel = 17,
    E_MountItem = 19,
    E_MountPart = 20,
    E_Drawing = 21,
    E_BackWing = 23,
    E_Jewel = 26,
    E_PassivityUseItem = 27,
    E_ISTUseItem = 28,
    E_INSTUseItem = 29,
    E_ModelAppearance = 31,
    E_PetExp = 33,
    E_PetCard = 34,
    E_PetCardDebris = 35,
    E_PetConsume = 36,
    E_PetSkillBook = 38,
    E_WeapFashtion = 39,
    E_RoleMedal = 40,
    E_ACTIVIEMONTHCARD = 42,
    E_UnionMedal = 43,
    E_AstrotechSwallow = 46,
    E_FiveElementGem = 47,
    E_OffLineUseItem = 56,
    E_BoxChainItem = 57,
    E_EquipFumoItem = 58,
    E_GMGiftItem = 59,
    E_SelectBox = 60,
    E_RealWingTry = 61,
    E_LuckyBag = 63,
    E_FootMarkItem = 64,
    E_CallScroll = 65,
    E_FollowPet = 66,
    E_ChatPop = 67,
    E_HeadFrame = 68,
    E_EightDiagram = 94,
    E_Equip = 99,
    /// <summary>
    /// E_CurrencyNum is an item type value like the others, not a count of currencies.
    /// </summary>
    E_CurrencyNum = 100,
    E_BingYongEquip = 111,
}

public enum EItemUsageType
{
    E_Coin = 0,
    E_Normal = 1,
    E_Adventure = 2,
    E_strengthen = 3,
    E_Gift = 4,
    E_Box = 5,
    E_SkillBomb = 6,
    E_SkillCandle = 7,
    E_SkillFlashLight = 8,
    /// <summary>
    /// E_SkillCustom and E_Material share the value 9. A switch cannot have both as cases, and
    /// ToString on 9 may print either name.
    /// </summary>
    E_SkillCustom = 9,
    E_Material = 9,
    E_Antique = 12,
    E_Equip = 99,
    E_SpiritStone = 101,
}

public enum ELadderType
{
    None = 0,
    Ladder_3v3 = 1,
    Ladder_5v5 = 2,
    Ladder_10v10 = 3,
    Instance = 4,
    Trial = 5,
    MarriageCopy = 6,
}

public enum EMallBuyType
{
    None = 0,
    Silver = 1,
    Honor = 2,
    Prestige = 3,
    Medal = 4,
    Sell = 5,
    Contribution = 6,
    Coin = 7,
    LuckWheelCurrency = 8,
    Exchange = 9,
}

public enum ESkillSpriteMoveType
{
    E_NoMove = 0,
    E_FollowAim = 1,
    E_LineMove = 2,
    E_RandomMove = 3,
    E_SameWithMaster = 4,
}

public enum ESpriteBornType
{
    E_SpriteBornType_None = 0,
    E_SpriteBornType_Liner = 1,
    E_SpriteBornType_Parabola = 2,
    E_SpriteBornType_DropParabola = 3,
}

public enum E_AStarNodeObjectType
{
    None = 0,
    Transform = 1,
}

public enum E_ActiveJumpType
{
    None = 0,
    E_Active_Interest = 1,
    E_Active_Union = 2,
    E_Active_Camp = 3,
    E_Active_Prestige = 4,
    E_Active_Shovel = 5,
    E_Active_ClueShovel = 6,
    E_Active_FindAcupoint = 7,
    E_Active_InstanceGroupInvade = 8,
    E_Active_InstanceMatch = 9,
    E_Active_Antique = 10,
    E_Active_BigInstance = 11,
    E_Active_FieldBoss = 12,
    E_Active_TeamLadder = 13,
    E_Active_CampLadder = 14,
    E_Active_Dungeon = 15,
    E_Active_WorldEvent = 16,
    E_Active_WorldTask = 17,
    E_Active_BigDungeon = 18,
    E_Active_UnionInvade = 19,
    E_Active_UnionBattle = 20,
    E_Active_UnionParty = 21,
    E_Active_DragonVein = 22,
    E_Active_Auction = 23,
}

public enum E_ApperanceType
{
    Wing = 0,
    Mount = 1,
    Pet = 2,
    Weapon = 3,
    Fashion = 4,
    FootMark = 5,
}

public enum E_AvatarType
{
    E_AvatarType_None = 0,
    E_AvatarType_Body = 1,
    E_AvatarType_Weapon = 2,
    E_AvatarType_Wing = 3,
}

public enum E_BagType
{
    None = 0,
    Normal = 1,
    Weapons = 2,
    Armors = 3,
    Ornaments = 4,
    Currency = 5,
    SpiritStone = 7,
    MaxBagType = 8,
}

public enum E_BuffUpdateType
{
    AddBuff = 0,
    DelBuff = 1,
    UpdateBuff = 2,
}

public enum E_Camp
{
    None = 0,
    South = 1,
    North = 2,
    InitState = 3,
}

public enum E_Career
{
    None = 0,
    MoJin = 10000001,
    XieLing = 10000002,
    BanShan = 10000003,
    FaQiu = 10000004,
}

public enum E_ChannelShowType
{
    None = 0,
    System = 1,
    Camp = 2,
    World = 3,
    Family = 4,
    Team = 5,
    Private = 6,
    PrivateList = 7,
    Battle = 8,
    Mate = 9,
}

public enum E_ChannelType
{
    None = 0,
    System = 1,
    Camp = 2,
    World = 3,
    Family = 4,
    Team = 5,
    Private = 6,
    Horn = 7,
    Battle = 8,
    Recruit = 9,
    Mate = 10,
}

public enum E_ChatNoticeType
{
    None = 0,
    Normal = 1,
    RedPacket = 2,
}

public enum E_ChatShowType
{
    /// <summary>
    /// None is -1, so the default value 0 is Normal, not None.
    /// </summary>
    None = -1,
    Normal = 0,
    PrivateSystem = 1,
}

public enum E_CoinType
{
    None = 0,
    Gold = 1,
    Silver = 2,
    Jade = 3,
    Physical = 4,
    Vitality = 5,
    Honor = 6,
    Prestige = 7,
    Medal = 8,
    Experience = 9,
    Contribution = 10,
    Talent = 11,
    Achievement = 12,
    UnionMoney = 13,
    Energy = 14,
    NoBindGold = 15,
    PetLowDrawACardItem = 16,
    PetHighDrawACardItem = 17,
    Profession_1 = 18,
    Profession_2 = 19,
    Profession_3 = 20,
    Profession_4 = 21,
    Profession_5 = 22,
    Profession_6 = 23,
    Profession_7 = 24,
    Profession_8 = 25,
    Profession_9 = 26,
    FengShuiExp = 27,
    LuckWheelCurrency = 28,
    SkillArmEssence = 29,
    UNION_DKP = 30,
    AmuletEquipEnergy = 32,
    AcupointCurrency = 33,
    UnionExchange = 34,
    NewUnionWarInsideCurrency = 35,
    NewUnionWarOutsideCurrency = 36,
    NewUnionWarPersonalCurrency = 37,
    NewUnionWarTeamExp = 38,
    SelectWheelCoin = 39,
    SoulFeatherCoin = 41,
    TombOrder = 42,
    E_CoinType_Gold = 1001,
    commonRecharge = 1002,
    BindGold = 1003,
    Soul_power = 1004,
    God = 1005,
    Friendship_power = 1006,
    Dev = 1007,
    E_CoinType_YinBi = 1008,
    E_CoinType_HeChen = 1009,
    CrownCoin = 1010,
    Coin_Bind = 1011,
    Coin_Gold = 1012,
    Assets_BreakChance = 1013,
    Type_35 = 1014,
    Type_37 = 1015,
    Type_38 = 1016,
    GiftGold = 1017,
    BindDiamond = 1018,
    Score = 1019,
    LeadFellow = 1020,
    Challenger = 1021,
    MountTreasureBowl = 1022,
    HERO_MEDAL = 1023,
    JOIN_MEDAL = 1024,
    E_COIN_ITEM = 1025,
    E_COIN_GOLD = 1026,
    E_COIN_BIND_GOLD = 1027,
    eCoinType_Credits = 1028,
    eCoinType_Current = 1029,
    Moneypoint = 1030,
    SkyCoin = 1031,
    EnergyEazy = 1032,
    Gift = 1033,
    SportsCoin = 1034,
    GodWeaponEnergy = 1035,
    Coin = 1036,
    COIN_COIN = 1037,
    Integral = 1038,
    SecondJobExperience = 1039,
    Deb = 1040,
    SingleContribution = 1041,
    Tael = 1042,
    Souls = 1043,
    SkillPoint = 1044,
    CoinType_Coin = 1045,
    CoinType_Diamond = 1046,
    E_CoinType_Bonus = 1047,
    E_CoinType_BindRmb = 1048,
    E_CoinType_UltraLiquid = 1049,
    xiaoliao = 1050,
    goldBar = 1051,
    BindCoin = 1052,
    WadFile = 1053,
    WordExploit = 1054,
    Gold_ShangCheng = 1055,
    UsedPoint = 1056,
    gold = 1057,
    gold_bind = 1058,
    star = 1059,
    vip_point = 1060,
    bp_charge = 1061,
    bp_free = 1062,
    bo_money = 1063,
    ia_xiufen = 1064,
    E_CoinType_BindGold = 1065,
    E_CoinType_YuLin = 1066,
    E_CoinType_ChangeableCurrency = 1067,
    E_CoinType_StarCurrency = 1068,
    VipExp = 1069,
    Focus = 1070,
    WorldBoss = 1071,
    Ecoin_GoldBean = 1072,
    Ecoin_Money = 1073,
    E_COIN_COUPON = 1074,
}

public enum E_CombineType
{
    None = 0,
    Combine = 1,
    Forge = 2,
}

public enum E_EffectMoveType
{
    E_ZoomIn_Collider = 0,
    E_Repel_Collider = 1,
    E_ZoomIn = 2,
    E_Repel = 3,
}

public enum E_EquipPositionType
{
    Pos_FirstSuit_0 = 0,
    Pos_FirstSuit_9 = 9,
    Pos_SecondSuit_10 = 10,
    Pos_SecondSuit_17 = 17,
}

public enum E_EquipSeries
{
    Normal = 1,
    Honor = 2,
    ShenQi = 3,
}

public enum E_EquipType
{
    None = 0,
    Weapon = 1,
    Clothes = 2,
    Gloves = 3,
    Belt = 4,
    Shoes = 5,
    Necklace = 6,
    Ring = 7,
    Juju = 8,
    HonorHeadBand = 11,
    HonorGoggles = 12,
    HonorShoulderStrap = 13,
    HonorClothes = 14,
    HonorBracelet = 15,
    HonorHandguard = 16,
    HonorKneecap = 17,
    HonorLeggings = 18,
}

public enum E_FlyWordFontColor
{
    Gray = 1,
    Green = 2,
    Red = 3,
    DarkGrey = 4,
    Rosiness = 5,
    Yellow = 6,
    BrightRed = 7,
    Blue = 8,
    DamageBlock = 9,
    DamageSmash = 10,
}

public enum E_FlyWordType
{
    DamageNormal = 1,
    DamageSelf = 2,
    Recovery = 3,
    DamageCrit = 4,
    DamageCritSelf = 5,
    DamageWreck = 6,
    DamageWreckSelf = 7,
    DamageMin = 8,
    DamageMinSelf = 9,
    DamageImmune = 10,
    DamageImmuneSelf = 11,
    Buff = 12,
    AttrAdd = 13,
    AttrReduce = 14,
    Exp = 15,
    ExpRatio = 16,
    DamageCombo = 17,
    DamageComboSelf = 18,
    Kill = 19,
    Rebond = 20,
    RebondSelf = 21,
    DamageBash = 22,
    DamageBlockSelf = 23,
}

public enum E_GameNameType
{
    /// <summary>
    /// The iOS entries are the matching base values plus 1000: IOSYouLong 1000 = Youlong 0 + 1000,
    /// and IOSGuiYu 1001 = GuiYu 1 + 1000.
    /// </summary>
    None = -1,
    Youlong = 0,
    GuiYu = 1,
    OnlyPlateNumber = 2,
    IOSYouLong = 1000,
    IOSGuiYu = 1001,
    IOSJiuCengYaoTa = 1002,
    IOSTianXiaBaoZang = 1003,
    IOSTalvaVel = 1004,
}

public enum E_GraphicsType
{
    None = 0,
    Normal = 1,
    Middle = 2,
    Best = 3,
    Fastest = 4,
    Least = 5,
}

public enum E_HelpExplain
{
    None = 0,
    Instance = 1,
    Ladder3v3 = 2,
    Ladder5v5 = 3,
    Ladder10v10 = 4,
    Team = 5,
    DragonTeam = 6,
    MyDragonTeam = 7,
    TeachActive = 8,
    UnionParty = 9,
    UnionBoss = 10,
    InstanceRecord = 11,
    SamsaraDragonTeam = 12,
    SamsaraMirr = 13,
    UnionSalary = 14,
    UnionEscort = 15,
    PetReincarn = 16,
    PetFuse = 17,
    PetCultivate = 18,
    PetBreakThrough = 19,
    PetConcise = 20,
    PetStudySkill = 21,
    PetResolve = 22,
    UnionTeachSecondPage = 23,
    UnionEscortSecondPage = 24,
    TopGrade_Level = 25,
    TopGrade_Rank = 26,
    TopGrade_Desc1 = 27,
    TopGrade_Desc2 = 28,
    TopGrade_Desc3 = 29,
    TopGrade_Desc4 = 30,
    TopGrade_Desc5 = 31,
    TrialDesc = 32,
    ProfessionDesc = 33,
    ServerLevel = 34,
    TreasureFindAcupoint = 35,
    TreasureShovel = 36,
    UnionPVP = 37,
    MountUpLevel = 38,
    Medal = 39,
    Union = 40,
    UnionMedal = 41,
    Dungeon = 42,
    UnionTaskHelp = 43,
    UnionOrder = 44,
    PeakAddProperty = 45,
    UnionEscortTeam = 46,
    ExpeditonDesc = 47,
    LuckWheelHelp = 48,
    Wings = 49,
    DemonTower = 50,
    UnionMainHelp = 51,
    WorldBoss = 52,
    UnionInvade = 53,
    UnionInvadeBossContend = 54,
    MasterAwardInfo = 55,
    MasterChallengeInfo = 56,
    Bailian = 57,
    Jinglian = 58,
    Astrotech = 59,
    UnionChangeIcon = 60,
    NationalTreasure = 61,
    UnionDragonVeinFightingActivity = 62,
    BlackMarket = 63,
    PeakOpenDes = 64,
    PetFormation = 65,
    PetInherit = 66,
    SkillArmFuse = 67,
    Amulet = 68,
    OtherWorldPVE = 69,
    UNIONSTORE_EXCHANGE = 70,
    UNIONSTORE_PUTON = 71,
    UNIONSTORE_PUTONTAX = 72,
    UNIONSTORE_SELFGOODS = 73,
    UnionInstance = 74,
    UnionInstanceAward = 75,
    OffLineGame = 76,
    EquipFumo = 77,
    TransmigrationMirr = 78,
    AmuletEquip = 79,
    AmuletEquipAwaken = 80,
    CrossBattle = 81,
    EquipBreakThrough = 82,
    NewUnionWarAgainstList = 83,
    Ylylcd = 84,
    SmashEggs = 85,
    SmashEggPropGet = 86,
    NewMountsTrial = 87,
    NewPetTrial = 88,
    NewTrialRule = 89,
    PersonalDungeon = 90,
    C16Word = 91,
    BuriedTreasure = 92,
    NewBingYongTrial = 93,
    BingYong = 94,
    NewMouthCard = 95,
    FlagCapture = 96,
    ShieldBoard = 97,
}

public enum E_LadderPlayType
{
    None = 0,
    Ready = 1,
    Countdown = 2,
    PlayStart = 3,
    Over = 4,
    End = 5,
}

public enum E_Language
{
    /// <summary>
    /// None is -1, so default(E_Language) is 0, which names no member. Max 100 lies above every
    /// real language.
    /// </summary>
    None = -1,
    E_Chinese = 1,
    E_English = 2,
    E_ThaiLanguage = 3,
    E_Vietnamese = 4,
    Max = 100,
}

public enum E_LevelType
{
    None = 0,
    Normal = 1,
    Peak = 2,
}

public enum E_MainCenterBtnState
{
    None = 0,
    The_Compass = 1,
    Talk_Handel_show = 2,
    Loading_show = 3,
}

public enum E_MenuButtonListItemType
{
    /// <summary>
    /// None is -1, so an uninitialised field holds 0, which is CheckInformation.
    /// </summary>
    None = -1,
    CheckInformation = 0,
    PrivateChat = 1,
    AddFriend = 2,
    ApplyAddTeam = 3,
    InvitationAddTeam = 4,
    DeleteFriend = 5,
    ToBlacklist = 6,
    InviteAddGuild = 7,
    RemoveBlackList = 8,
    TransferPresident = 9,
    UpToVicePresident = 10,
    ToMembers = 11,
    KickedOutGuild = 12,
    TransferTeammate = 13,
    SummonTeammate = 14,
    KickOutTeam = 15,
    TransferOfTheCaptain = 16,
    InvitationMember = 17,
    PublishMsg = 18,
    PleaseLeave = 19,
    TransferLeader = 20,
    ToOfficer = 21,
    ToUnionFirstLady = 22,
    ToUnionFirstMan = 23,
    SendGift = 24,
    GetMaster = 25,
    GetPupil = 26,
}

public enum E_Monster_Camp
{
    None = 0,
    South = 1,
    North = 2,
    Player1 = 4,
    Player2 = 8,
    Monster1 = 16,
    Monster2 = 32,
    Monster3 = 64,
}

public enum E_MountPartType
{
    None = 0,
    Engine = 1,
    LightingSystem = 2,
    ControlSystem = 3,
    WalkingSystem = 4,
    Mailbox = 5,
    ExhaustSystem = 6,
    Gearbox = 7,
    CargoSystem = 8,
    Helmet = 9,
    CarAudio = 10,
    GPS = 11,
    NitrogenSystem = 12,
}

public enum E_MountStatusType
{
    UpgradeMount = 0,
    GetTheMount = 1,
}

public enum E_Operate_Acivity_Function_Type
{
    None = 0,
    Function = 1,
    Url = 2,
}

public enum E_Operate_Activity_Type
{
    CommonActivit = 1,
    Draw = 2,
    SevenDayTarget = 3,
    Slogan = 4,
    LeiJiLogin = 5,
    ExchargeItem = 6,
    ChaseDragon = 23,
    RankBattle = 24,
    GroupBuy = 25,
    NewSevenDay = 26,
    DirectPurchasing = 32,
    RechargePoint = 33,
    RecieveGift = 35,
    SendGift = 36,
    ConditionTimes = 37,
    ConditionLevel = 38,
    UnionRank = 100,
    ActivityShop = 101,
    ServerBuy = 102,
    PeriodicityTargetActivity = 107,
}

public enum E_Operate_ChannelType
{
    The_Default = 0,
    AllChannel = 1,
}

public enum E_OrganOprateType
{
    /// <summary>
    /// None is -1, so the default value 0 is End, not None.
    /// </summary>
    None = -1,
    End = 0,
    Oprating = 1,
    Success = 2,
    Fail = 3,
}

public enum E_OrganType
{
    E_Organ_None = 0,
    E_Organ_GroundItem = 1,
    E_Organ_GroundStab = 2,
    E_Organ_SnackDropper = 3,
    E_Organ_Shield = 4,
    E_Organ_ActivateMonster = 5,
    E_Organ_ActivateOrgan = 6,
    E_Organ_SendMessage = 7,
    E_Organ_Door = 8,
    E_Organ_Climb = 9,
    E_Organ_Hang = 10,
    E_Organ_Jump = 11,
    E_Organ_Portal = 12,
    E_Organ_InstanceGate = 13,
    E_Organ_FindAcupointResult = 14,
    E_Organ_Bomb = 15,
    E_Organ_DungeonGate = 16,
    E_Organ_ResurrectionSpot = 17,
    E_Organ_AreaCampBuff = 18,
    E_Organ_Collection = 19,
    E_Organ_Summon = 20,
    E_Organ_FindAcupointArea = 22,
    E_Organ_InstanceEntry = 23,
    E_Organ_AdjustRange = 24,
    E_Organ_MirrorArea = 25,
    E_Organ_WarFlag = 27,
    /// <summary>
    /// The E_Oragn prefix differs from the other members. Values 21, 26, 28 and 29 are unused.
    /// </summary>
    E_Oragn_TriggerUI = 30,
}

public enum E_PlayerCareer
{
    E_Career_MoJin = 1,
    E_Career_XieLing = 2,
    E_Career_BanShan = 3,
    E_Career_FaQiu = 4,
}

public enum E_Popup
{
    AutoTask = 0,
    Guide = 1,
    AccLevelUp = 2,
    Dialogue = 3,
    TaskPhone = 4,
    Movie = 5,
    BossDialogue = 6,
}

public enum E_PropertyType
{
    None = 0,
    PropBase = 1,
    PropPoint = 2,
    PropEquip = 3,
    PropModulus = 4,
    PropBuff = 5,
    PropAddPermanent = 6,
    PropInterest = 7,
    PropBom = 8,
    PropSnack = 9,
    PropMount = 10,
    PropLevel = 11,
    PropPeakLevel = 12,
    PropTalent = 13,
    PropSkill = 14,
    PropCollection = 15,
    PropAmulet = 16,
    PropSkillLv = 17,
}

public enum E_PublishTeamInfo
{
    All = 0,
    Normal = 1,
    Acupoint = 2,
    Instance = 3,
    Invade = 4,
    Ladder = 5,
}

public enum E_Quality
{
    E_Quality_None = 0,
    E_Quality_White = 1,
    E_Quality_Green = 2,
    E_Quality_Blue = 3,
    E_Quality_Purple = 4,
    E_Quality_Orange = 5,
    E_Quality_Red = 6,
    E_Quality_BlackGold = 7,
    E_Quality_Platinum = 8,
    E_Quality_Max = 9,
    E_Quality_Gold = 100,
}

public enum E_Rank
{
    RANK_101_LEVEL = 101,
    RANK_102_ACHIVEMENT = 102,
    RANK_103_ANTIQUE = 103,
    RANK_104_INTEREST_LEVEL = 104,
    RANK_GLAMOUR = 105,
    RANK_201_ALL_POWER = 201,
    RANK_202_EQUIP_POWER = 202,
    RANK_203_INTEREST_POWER = 203,
    RANK_204_MOUNT_POWER = 204,
    RANK_205_SKILL_POWER = 205,
    RANK_207_PET_POWER = 207,
    /// <summary>
    /// This member's name says 502 but its value is 206, and the value is what gets compared.
    /// </summary>
    RANK_502_Samsara = 206,
    RANK_208_LUCKWHEEL = 208,
    RANK_209_RECHARGE = 209,
    RANK_210_BAOSHI_POWER = 210,
    RANK_212_Transmigration = 212,
    /// <summary>
    /// RANK_300_UNION_START and RANK_399_UNION_END bracket the union rankings. Union ids belong
    /// inside 300 to 399.
    /// </summary>
    RANK_300_UNION_START = 300,
    RANK_301_UNION_LEVEL = 301,
    RANK_302_UNION_MONEY = 302,
    RANK_303_UNION_PROSPERITY = 303,
    RANK_304_UNION_ACTIVITY = 304,
    RANK_305_UNION_POWER = 305,
    RANK_306_UNION_WEEK_ACTIVITY = 306,
    RANK_307_UNION_Dungeon = 307,
    RANK_308_UNION_Invade = 308,
    Rank_309_UNION_Instance = 309,
    Rank_310_UNION_XIELING = 310,
    RANK_399_UNION_END = 399,
    RANK_401_WIN_MVP = 401,
    RANK_402_FAIL_MVP = 402,
    RANK_403_COMMEND_1 = 403,
    RANK_404_COMMEND_2 = 404,
    RANK_405_COMMEND_3 = 405,
    RANK_406_COMMEND_4 = 406,
    RANK_407_COMMEND_5 = 407,
    RANK_408_COMMEND_6 = 408,
    RANK_409_COMMEND_7 = 409,
    RANK_410_COMMEND_8 = 410,
    RANK_411_COMMEND_9 = 411,
    RANK_412_COMMEND_10 = 412,
    RANK_413_COMMEND_11 = 413,
    RANK_414_COMMEND_12 = 414,
    RANK_415_CAMP_POINT = 415,
    RANK_416_CAMP_WEEK_POINT = 416,
    RANK_501_KILL_VALUE = 501,
    RANK_503_EXPEDITION_POINT = 503,
    RANK_601_DRAGON_TEAM = 601,
    RANK_701_PERSONALDUNGEON = 701,
}

public enum E_RankType
{
    None = 0,
    Friends = 1,
    Family = 2,
    All = 3,
}

public enum E_RechargeType
{
    None = 0,
    RechargeOne = 1,
    RechargeTwo = 2,
}

public enum E_RefiningType
{
    E_None = 0,
    E_Equip = 1,
    E_Mount = 2,
    E_Pet = 3,
    E_Appearance = 4,
    E_Other = 5,
    E_Max = 6,
}

public enum E_ResourceType
{
    None = 0,
    Low = 1,
    Middle = 2,
    High = 3,
}

public enum E_SelectBaleType
{
    Formal = 1,
    Prerelease = 2,
    Debug = 3,
    DebugSDK = 4,
    IOS_ZX_XLCS = 5,
    GameCloud = 6,
}

public enum E_Sex
{
    /// <summary>
    /// Boy is 0, so an unset field reads as E_Sex_Boy.
    /// </summary>
    E_Sex_Boy = 0,
    E_Sex_Girl = 1,
}

public enum E_ShadowType
{
    None = 0,
    Slice = 1,
    RealTime = 2,
}

public enum E_SoftLightType
{
    None = 0,
    Soft = 1,
}

public enum E_SpecialChatMsgType
{
    None = 0,
    AchievementInfo = 1,
}

public enum E_Sprite_BelongOrUseType
{
    Everybody = 0,
    NoOne = 1,
    Camp = 2,
    Family = 3,
    Team = 4,
    Personal = 5,
    ServerControl = 6,
}
