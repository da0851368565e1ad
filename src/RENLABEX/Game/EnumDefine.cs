namespace RENLABEX.Game
{
    /// <summary>
    /// Implicit numbering None 0, Login 1, LoginError 2, Logout 3.
    /// </summary>
    public enum E_AccountUPType
    {
        /// <summary>
        /// No account event.
        /// </summary>
        None,

        //登陆成功
        Login,

        //登陆失败
        LoginError,

        //退出
        Logout
    }
    
    /// <summary>
    /// NoButton is -1, so zero means UI only with no action rather than no button.
    /// </summary>
    public enum E_ActivityBtnType
    {
        /// <summary>
        /// 没有按钮.
        /// </summary>
        NoButton = -1,

        /// <summary>
        /// 不打开任何事件 只是显示UI.
        /// </summary>
        None = 0,

        /// <summary>
        /// 打开一级功能按钮.
        /// </summary>
        PageFunction = 1,

        /// <summary>
        /// 寻找npc.
        /// </summary>
        FindNPC = 2,

        /// <summary>
        /// 寻找位置.
        /// </summary>
        FindPosition = 3,

        /// <summary>
        /// 寻找地图.
        /// </summary>
        FindMap = 4,

        /// <summary>
        /// 寻找日常任务(7).
        /// </summary>
        OpenUnionOrder = 5,
    }

    /// <summary>
    /// Implicit numbering None 0, Daily 1, Opetional 2.
    /// </summary>
    public enum E_ActivityFartherType
    {
        /// <summary>
        /// No category.
        /// </summary>
        None,

        /// <summary>
        /// Daily activities.
        /// </summary>
        Daily,

        /// <summary>
        /// Optional activities.
        /// </summary>
        Opetional
    }

    /// <summary>
    /// None is 0, and 1 is skipped because Commoned is pinned to 2.
    /// </summary>
    public enum E_ActivityResultType
    {
        /// <summary>
        /// No tag.
        /// </summary>
        None,

        /// <summary>
        /// Common tag.
        /// </summary>
        Commoned = 2,

        /// <summary>
        /// Hot tag.
        /// </summary>
        Hot = 3,

        /// <summary>
        /// New tag.
        /// </summary>
        New = 4,

        /// <summary>
        /// Limited-time tag.
        /// </summary>
        LimitTime = 5,

        /// <summary>
        /// Experience tag.
        /// </summary>
        Exp_ = 6,

        /// <summary>
        /// Personal dungeon tag.
        /// </summary>
        PersonalDungeon = 7,
        Complete = 8,
        UnPass = 9,
        Lessthreestars = 10,
        ThreeStars = 11,
        NoThreeStars = 12,
        CompleteDragon = 13,
    }

    /// <summary>
    /// Complete is 1, so it ranks before Unopened 2 in value order, not in timeline order.
    /// </summary>
    public enum E_ActivityState
    {
        /// <summary>
        /// No state.
        /// </summary>
        None,

        /// <summary>
        /// 已完成.
        /// </summary>
        Complete = 1,

        /// <summary>
        /// 未开始.
        /// </summary>
        Unopened = 2,

        /// <summary>
        /// 已开始.
        /// </summary>
        Opened = 3,

        /// <summary>
        /// 已结束.
        /// </summary>
        End = 4,
        E_Over = 5,
    }

    /// <summary>
    /// Day is pinned to 1 and the rest follow implicitly up to UpdatePreheat2, which is 7.
    /// </summary>
    public enum E_ActivityType
    {
        /// <summary>
        /// No type.
        /// </summary>
        None,

        /// <summary>
        /// Daily activity.
        /// </summary>
        Day = 1,

        /// <summary>
        /// Limited time, 2.
        /// </summary>
        LimitTime,

        /// <summary>
        /// Festival, 3.
        /// </summary>
        Festival,

        /// <summary>
        /// 即将开启.
        /// </summary>
        ComingOpen,

        /// <summary>
        /// Weekly calendar, 5.
        /// </summary>
        WeekCalendar,

        /// <summary>
        /// 功能预告1.
        /// </summary>
        UpdatePreheat1,

        /// <summary>
        /// 功能预告2.
        /// </summary>
        UpdatePreheat2,
        E_At_World_Teamplay = 8,
    }

    /// <summary>
    /// 活动条件.
    /// </summary>
    public enum E_Activity_Condition
    {
        /// <summary>
        /// 无限制.
        /// </summary>
        NoLimit = -1,

        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// 时间.
        /// </summary>
        Time = 1,

        /// <summary>
        /// 任务.
        /// </summary>
        Task = 2,

        /// <summary>
        /// 活力.
        /// </summary>
        Health = 3,

        /// <summary>
        /// 组队.
        /// </summary>
        Team = 4,

        /// <summary>
        /// 道具.
        /// </summary>
        Prop = 5,

        /// <summary>
        /// 帮派.
        /// </summary>
        Union = 6,
        CanJoin = Time,
        NeedTask = Task,
    }

    /// <summary>
    /// Implicit numbering None 0, Talk 1, Attack 2.
    /// </summary>
    public enum E_AimOperationType
    {
        /// <summary>
        /// No operation.
        /// </summary>
        None,

        /// <summary>
        /// NPC对话.
        /// </summary>
        Talk,

        /// <summary>
        /// 攻击.
        /// </summary>
        Attack
    }

    /// <summary>
    /// A higher number wins when several sources set animation speed; gaps leave room for new
    /// levels.
    /// </summary>
    public enum E_AnimationSpeedPriority
    {
        /// <summary>
        /// Lowest priority.
        /// </summary>
        Standby = 0,
        /// <summary>
        /// Above standby.
        /// </summary>
        Run = 1,
        /// <summary>
        /// Overrides run.
        /// </summary>
        Vehicle = 100,
        /// <summary>
        /// Overrides vehicle.
        /// </summary>
        Skill = 200,
        /// <summary>
        /// Highest, overrides all.
        /// </summary>
        TopControl = 1000
    }

    /// <summary>
    /// 鉴定装备类型.
    /// </summary>
    public enum E_AntiqueIdentify
    {
        /// <summary>
        /// 真.
        /// </summary>
        None = 0,

        /// <summary>
        /// 真
        /// </summary>
        Real = 0,

        /// <summary>
        /// 假.
        /// </summary>
        Fake = 1
    }

    /// <summary>
    /// 时装外观的状态.
    /// </summary>
    public enum E_ApperanceUniversalState
    {
        /// <summary>
        /// 无法使用开关. 
        /// </summary>
        CannotUseUniversal = 0,

        /// <summary>
        /// 激活外观，仅可切换显示状态.
        /// </summary>
        UniversalActive = 1,

        /// <summary>
        /// 时装外观，可进行外观替代或还原.
        /// </summary>
        UniversalExchange = 2,
        E_None = CannotUseUniversal,
        E_NotSelect = UniversalExchange,
    }
    
    /// <summary>
    /// 星位技能的类型.
    /// </summary>
    public enum E_AstrotechPropType
    {
        /// <summary>
        /// 阴属性.
        /// </summary>
        E_YinProp = 1,
        /// <summary>
        /// 阳属性.
        /// </summary>
        E_YangProp = 2,
        Yin = E_YinProp,
        Yang = E_YangProp,
    }

    /// <summary>
    /// 星位技能的状态.
    /// </summary>
    public enum E_AstrotechStatus
    {
        /// <summary>
        /// 普通状态.
        /// </summary>
        E_Normal = 1,
        /// <summary>
        /// 升级状态.
        /// </summary>
        E_LevelUp = 2,
        /// <summary>
        /// 满级状态.
        /// </summary>
        E_FullLevel = 3,
        CanLevelUp = E_LevelUp,
        MaxLevel = E_FullLevel,
    }

    /// <summary>
    /// Implicit numbering None 0, Attack 1, Defend 2.
    /// </summary>
    public enum E_AttackStateType
    {
        /// <summary>
        /// No stance.
        /// </summary>
        None = 0,
        /// <summary>
        /// Attacking side.
        /// </summary>
        Attack,
        /// <summary>
        /// Defending side.
        /// </summary>
        Defend
    }

    /// <summary>
    /// Zero is not received, so a default value reads as unclaimed.
    /// </summary>
    public enum E_AwardState
    {        
        /// <summary>
        /// Not yet received.
        /// </summary>
        NotReceive = 0,
        /// <summary>
        /// Already received.
        /// </summary>
        AlreadyReceivedAward = 1,
        CanReceiveAward = 2,
        UnReceive = CanReceiveAward,
        CAN_GOT = CanReceiveAward,
    }

    /// <summary>
    /// Zero is Init, so a default value means a full redraw.
    /// </summary>
    public enum E_BagUpdateType
    {
        /// <summary>
        /// Initial display.
        /// </summary>
        Init = 0,// 显示
        /// <summary>
        /// Resort.
        /// </summary>
        ReSort = 1,// 重新排序
        /// <summary>
        /// Refresh a cell.
        /// </summary>
        CellUpdate = 2,// 背包刷新
        /// <summary>
        /// Add a cell.
        /// </summary>
        CellAdd = 3,// 背包增加
        /// <summary>
        /// Clear a cell.
        /// </summary>
        CellDel = 4,// 背包格子清空
        Empty = CellDel,
        Inited = Init,
        EBUT_UseItem = 7,
        EBUT_NewItem = 8,
        ChangeCount = 9,
        BUT_AddItem = 10,
        Config = 11,
        Delete = 12,
        Remove = CellDel,
        Add = CellAdd,
        update = CellUpdate,
        ItemInChange = 16,
        ItemOutChange = 17,
    }

    /// <summary>
    /// 战斗关系.
    /// </summary>
    public enum E_BattleRelation
    {
        /// <summary>
        /// Other is 0, so a default value means neither friend nor enemy.
        /// </summary>
        Other,
        /// <summary>
        /// Friend is 1.
        /// </summary>
        Friend,
        /// <summary>
        /// Enemy is 2.
        /// </summary>
        Enemy,
        Neutrality = 3,
        Me = 4,
        None = Other,
        Own = Friend,
        ATTACK = Enemy,
        Player = Friend,
    }
    
    /// <summary>
    /// E_BingYongNone is pinned to 0 and the pages follow as 1, 2, 3.
    /// </summary>
    public enum E_BingYongUIStage
    {
        /// <summary>
        /// No page.
        /// </summary>
        E_BingYongNone    = 0,//无
        /// <summary>
        /// List page.
        /// </summary>
        E_BingYongList,           //兵勇列表
        /// <summary>
        /// Training page.
        /// </summary>
        E_BingYongTrain,          //兵勇修炼
        /// <summary>
        /// Equipment strengthening page.
        /// </summary>
        E_BingYongEquip,          //兵勇装备强化
        EN_Loop = 4,
        EN_Idle = 5,
        None = 6,
        Details = E_BingYongTrain,
        List = E_BingYongEquip,
    }
    
    
    /// <summary>
    /// Numbering starts at 1, so zero is not a valid state.
    /// </summary>
    public enum E_BuriedTreasureState
    {
        /// <summary>
        /// Not active.
        /// </summary>
        NotActive = 1,//未激活

        /// <summary>
        /// Can be activated.
        /// </summary>
        CanActive = 2,//可激活

        /// <summary>
        /// Refining applies to levels 1 to 9.
        /// </summary>
        Smelt = 3,//可洗练 1-9
        
        /// <summary>
        /// Recasting applies to levels 10 to 12.
        /// </summary>
        Recast = 4,//可重铸 10-12

        /// <summary>
        /// Max level.
        /// </summary>
        MaxLevel =5,//满级
        BuriedTreasureLock = NotActive,
        Locked = NotActive,
        CanRefine = Smelt,
        CanUpgrade = Recast,
        Max = MaxLevel,
    }

    /// <summary>
    /// E_None is -1, so a default zero reads as blue.
    /// </summary>
    public enum E_Camp_Type
    {
        /// <summary>
        /// No camp.
        /// </summary>
        E_None = -1,
        /// <summary>
        /// 蓝方.
        /// </summary>
        E_Blue = 0,

        /// <summary>
        /// 红方.
        /// </summary>
        E_Red = 1,
        // The battle's other names of the two camps: its info sets the own union's on the left side E_Attack, the other
        // E_Defense, and the views read blue (the left base, the left union's name) as Green and CAMP_BLUE.
        E_Attack = E_Blue,
        E_Defense = E_Red,
        Green = E_Blue,
        Enemy = E_Red,
        CAMP_BLUE = E_Blue,
        CAMP_RED = E_Red,
    }

    /// <summary>
    /// Implicit numbering from 0 in load order: none, wait, loading, finish.
    /// </summary>
    public enum E_DelayLoadState
    {
        /// <summary>
        /// Not scheduled.
        /// </summary>
        E_None,
        /// <summary>
        /// Queued.
        /// </summary>
        E_Wait,
        /// <summary>
        /// Loading in progress.
        /// </summary>
        E_Loading,
        /// <summary>
        /// Done.
        /// </summary>
        E_Finish
    }

    /// <summary>
    /// Zero is None; team states run from 1 to 3.
    /// </summary>
    public enum E_DragonGroupStateType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        None = 0,
        /// <summary>
        /// No team.
        /// </summary>
        NoDragonTeam = 1,
        /// <summary>
        /// Team being prepared.
        /// </summary>
        Prepareing = 2,
        /// <summary>
        /// Has a team.
        /// </summary>
        HasDragonTeam = 3,
        Register = NoDragonTeam,
        Create = Prepareing,
    }

    /// <summary>
    /// Stages run in order from 1 to 6 across one cycle; 0 is none.
    /// </summary>
    public enum E_DragonVeinActivityStage
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 宣战.
        /// </summary>
        DeclareWar = 1,

        /// <summary>
        /// 拍卖.
        /// </summary>
        Auction = 2,

        /// <summary>
        /// 报名.
        /// </summary>
        SignUp = 3,

        /// <summary>
        /// 战斗.
        /// </summary>
        Battle = 4,

        /// <summary>
        /// 奖励.
        /// </summary>
        Reward = 5,

        /// <summary>
        /// 休息.
        /// </summary>
        Rest = 6,
        E_DragonVeinActivityStage_EndToEnd = 7,
        E_DragonVeinActivityStage_Clear = Reward,
        E_DragonVeinActivityStage_TruceTogether = Rest,
        E_STAGE_SELECTION = DeclareWar,
        E_STAGE_COUNTDOWN = Auction,
        E_STAGE_FIGHT = Battle,
        DragonStayTime = SignUp,
        DragonFightTime = Battle,
        E_STAGE_SIGN = SignUp,
        E_STAGE_FINISH = Reward,
        E_STAGE_REST = Rest,
        Open = 18,
        AllianceVote = 19,
        Declaration = DeclareWar,
        Fight = Battle,
        Result = Reward,
        Max = Rest,
        Deploy = 24,
        Enlist = 25,
        Excitation = Battle,
        E_DVAS_DECLARE_WAR = DeclareWar,
        E_DVAS_AUCTION = Auction,
    }

    /// <summary>
    /// Zero is none; Accounting 3 follows Open.
    /// </summary>
    public enum E_DragonVeinActivityStatus
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 未开始.
        /// </summary>
        NotOpen = 1,

        /// <summary>
        /// 开始.
        /// </summary>
        Open = 2,

        /// <summary>
        /// 结算中.
        /// </summary>
        Accounting = 3
    }

    /// <summary>
    /// 战斗戏剧性变化.
    /// </summary>
    public enum E_DragonVeinBattleStage
    {
        /// <summary>
        /// 占位.
        /// </summary>
        None = 0,

        /// <summary>
        /// 开启龙脉战.
        /// </summary>
        Open = 1,

        /// <summary>
        /// 选中队长.
        /// </summary>
        SelectLeader = 2,

        /// <summary>
        /// 准买就绪.
        /// </summary>
        Ready = 3,

        /// <summary>
        /// 战斗倒计时.
        /// </summary>
        CountDown = 4,

        /// <summary>
        /// 战斗.
        /// </summary>
        Battle = 5,

        /// <summary>
        /// 战斗中击杀了所有小型城门.
        /// </summary>
        BattleKillAllSmallOrgan = 6,

        /// <summary>
        /// 战斗中击杀了BOSS城门.
        /// </summary>
        BattleBornBossOrgan = 7,

        /// <summary>
        /// 击杀BOSS.
        /// </summary>
        BattleKillBoss = 8,
        
        /// <summary>
        /// 战斗结束-复活-】【结算-【结束.
        /// </summary>
        BattleEnd = 9,
        APREPAREDONE = Ready,
        Racing_Preparing = Ready,
        Fighting = Battle,
        MatchEndingAnim = BattleEnd,
        final = 14,
        firstbattle = 15,
        secondbattle = 16,
        over = 17,
        Force2 = 18,
        Caiji = 19,
        KaiKuang = Battle,
        DragonStart = 21,
        TransitionToBattle = 22,
        KING = 23,
        STAGE_BATTLE_EXTRA2 = 24,
    }

    /// <summary>
    /// Lanes are 1 to 4 and orders 5 to 7; Direct and Call sit at 100 and up.
    /// </summary>
    public enum E_DragonVeinChangeTarget
    {
        /// <summary>
        /// None takes 0 implicitly.
        /// </summary>
        None,
        /// <summary>
        /// 左路.
        /// </summary>
        Column_Left = 1,
        /// <summary>
        /// 中路.
        /// </summary>
        Column_Middle = 2,
        /// <summary>
        /// 右路.
        /// </summary>
        Column_Right = 3,
        /// <summary>
        /// 大本营.
        /// </summary>
        Column_Big = 4,

        /// <summary>
        /// Order to attack.
        /// </summary>
        Attack = 5,

        /// <summary>
        /// Order to retreat.
        /// </summary>
        Retreat = 6,

        /// <summary>
        /// Order to assemble.
        /// </summary>
        Assemble = 7,

        /// <summary>
        /// Starts a separate range at 100.
        /// </summary>
        Direct = 100,

        /// <summary>
        /// Call is 101.
        /// </summary>
        Call = 101,
        ComeOn = Call,
        ThirdPillar = Column_Right,
        HeroicSmallPillar = 104,
        BigPillar = 105,
        CallGather = Call,
        Candy = 107,
        Speed = 108,
        LuckMenbers = 109,
    }
    
    /// <summary>
    /// 龙脉MVP类型.
    /// </summary>
    public enum E_DragonVeinMvpType
    {
        /// <summary>
        /// Zero means no MVP award.
        /// </summary>
        None = 0,

        /// <summary>
        /// 最大杀伤.
        /// </summary>
        MaxKill = 1,

        /// <summary>
        /// 最大连杀次数.
        /// </summary>
        MaxSerialKill = 2,

        /// <summary>
        /// 最大助攻次数.
        /// </summary>
        MaxAssisKill = 3,

        /// <summary>
        /// MVP.
        /// </summary>
        MVP = 4,

        /// <summary>
        /// 最后一击击杀队长.
        /// </summary>
        Presidentkiller = 5,

        /// <summary>
        /// 最后一击.
        /// </summary>
        FinalKill = 6,
        E_Kill = MaxKill,
        E_ConKill = MaxSerialKill,
        E_AssistKill = MaxAssisKill,
    }

    /// <summary>
    /// 龙脉的身份.
    /// </summary>
    public enum E_DragonVeinRoleJob
    {
        /// <summary>
        /// Zero means no role.
        /// </summary>
        None = 0,

        /// <summary>
        /// 队长.
        /// </summary>
        President = 1,

        /// <summary>
        /// 副队长.
        /// </summary>
        Vice_President = 2,

        /// <summary>
        /// 队员.
        /// </summary>
        Soldier = 3,
        Member = Soldier,
        E_DRJ_KING = President,
        E_DRJ_GUARD = Member,
        DVRJ_King = President,
    }

    /// <summary>
    /// 报名方式.
    /// </summary>
    public enum E_DragonVeinSignUpType
    {
        /// <summary>
        /// Zero means not signed up.
        /// </summary>
        None = 0,

        /// <summary>
        /// 普通.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 自动报名 通常情况下以战队为单位 战队长选择为当前战队自动报名战场，不限制战队人数，直接将在线战队成员发布到战场内，可生成10人、15人、20人、25人的战场。若战队人数少于10人，最少生成一场战场，玩家需要手动加入同意战队.
        /// </summary>
        Auto = 2,
        E_signAttack = Normal,
        UnSignUp = None,
        SignUp = Normal,
        TrustSignUp = Auto,
    }

    /// <summary>
    /// 龙眠状态的范围枚举.
    /// </summary>
    public enum E_DragonVeinStateEnum
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 拍卖中.
        /// </summary>
        Auction = 2,

        /// <summary>
        /// 报名中.
        /// </summary>
        SignUp = 3,

        /// <summary>
        /// 战斗中.
        /// </summary>
        Battle = 4,

        /// <summary>
        /// 结算中.
        /// </summary>
        SettleAccounts = 5,
        UnionSign = SignUp,
        BattleOngoing = Battle,
        BattleSettle = SettleAccounts,
    }

    /// <summary>
    /// 龙脉领地占有状态.
    /// </summary>
    public enum E_DragonVeinTerritoryCaptureStatus
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 攻打中.
        /// </summary>
        ToAttack = 1,

        /// <summary>
        /// 防守中.
        /// </summary>
        ToDefend = 2,

        /// <summary>
        /// 已占领.
        /// </summary>
        Captured = 3,
        e_DragonVeinTerritoryCaptureStatus_PlayerNoFull = 4,
        e_DragonVeinTerritoryCaptureStatus_PlayerFullButLeader = 5,
        E_ENEMY = ToAttack,
        E_ENEMY_die = ToDefend,
        E_OURSELF = Captured,
        Occupation = Captured,
        War = ToDefend,
        Attacking = ToAttack,
        Normal = None,
        AttackableFightForIt = ToDefend,
        Owner = ToAttack,
        Attack = ToDefend,
        Defence = Captured,
        Declare = ToAttack,
        E_DVTCS_WAIT_CAPTURE = ToAttack,
        E_DVTCS_OWN = 19,
        E_DVTCS_CURRENT_UNION = 20,
        E_DVTCS_OTHER_CAPTURE = 21,
    }

    /// <summary>
    /// 龙脉领地类型.
    /// </summary>
    public enum E_DragonVeinTerritoryType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 城.
        /// </summary>
        City = 1,

        /// <summary>
        /// 镇.
        /// </summary>
        Town = 2,

        /// <summary>
        /// 村.
        /// </summary>
        Village = 3
    }

    /// <summary>
    /// 龙脉类型.
    /// </summary>
    public enum E_DragonVeinType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 龙脉战场.
        /// </summary>
        DragonVeinFight = 73000001,

        /// <summary>
        /// 龙脉宝库.
        /// </summary>
        DragonVeinTreasury = 73000002
    }

    /// <summary>
    /// Values are large ids, not small indexes; 0 means none.
    /// </summary>
    public enum E_DragonVeinWorldType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 大世界.
        /// </summary>
        Big = 68000001,

        /// <summary>
        /// 中世界.
        /// </summary>
        Middle = 68000002,

        /// <summary>
        /// 小世界.
        /// </summary>
        Small = 68000003,
        eAKSR_World1 = 68000004,
    }

    /// <summary>
    /// Zero is the base page; 1 is the strengthen page.
    /// </summary>
    public enum E_EightDiagramUiStatus
    {
        /// <summary>
        /// Base page.
        /// </summary>
        EightDiagram = 0,
        /// <summary>
        /// Strengthen page.
        /// </summary>
        EightDiagram_QH = 1,
        Modif = EightDiagram,
        Check = EightDiagram_QH,
    }

    /// <summary>
    /// Zero means no update; 1 is authentication.
    /// </summary>
    public enum E_EquipPropUpdateType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 鉴定.
        /// </summary>
        Authenticate = 1,
        UN_CHANGE = None,
        E_OnlyRefreshDataAndArt = None,
        E_HaveEffect = Authenticate,
    }

    /// <summary>
    /// 远征考验宝箱状态.
    /// </summary>
    public enum E_ExpeditionChestRewardState
    {
        /// <summary>
        /// Zero is not open, so a default value hides the chest.
        /// </summary>
        NotOpen = 0,

        /// <summary>
        /// Can be claimed.
        /// </summary>
        CanGet = 1,

        /// <summary>
        /// Already claimed.
        /// </summary>
        Got = 2,
        NoEnough = 3,
        CanNotGet = NotOpen,
        Receved = Got,
    }

    /// <summary>
    /// 寻路状态.
    /// </summary>
    public enum E_FindAcupointState
    {
        /// <summary>
        /// 未进行寻路过
        /// </summary>
        E_None = 0,

        /// <summary>
        /// 寻找中(活动进行中)
        /// </summary>
        E_FindAcupointContinue = 1,

        /// <summary>
        /// 寻找中(战斗中寻找奇经八脉...)
        /// </summary>
        E_FindingAcupoint = 2,

        /// <summary>
        /// 开启中(进入奇脉副本前)
        /// </summary>
        E_Opening = 3,

        /// <summary>
        /// 进入副本中 副本中
        /// </summary>
        E_InInstance = 4,
        Compass = E_FindAcupointContinue,
        FindOrgan = E_FindingAcupoint,
        Done = E_Opening,
    }

    /// <summary>
    /// 自动寻路的等级.
    /// </summary>
    public enum E_FindPathLevel
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 系统.
        /// </summary>
        System = 1,

        /// <summary>
        /// 玩家.
        /// </summary>
        User = 2,
        CrossScene = 3,
        WORLD = 4,
        eFPL_Level2 = User,
        E_FindPath_Auto = User,
    }

    /// <summary>
    /// Selects how a path target is given: server or client coordinates, an NPC, a guild, or an
    /// organ.
    /// </summary>
    public enum E_FindPathType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 服务器端坐标.
        /// </summary>
        ServerPosition = 1,

        /// <summary>
        /// 客户端坐标.
        /// </summary>
        UnityPosition = 2,

        /// <summary>
        /// NPC.
        /// </summary>
        Npc = 3,

        /// <summary>
        /// 帮派.
        /// </summary>
        Union = 4,

        /// <summary>
        /// Organ.
        /// </summary>
        Organ = 5,
    }

    /// <summary>
    /// Implicit numbering None 0 to FollowedPlayerControls 4.
    /// </summary>
    public enum E_FollowedState
    {
        /// <summary>
        /// Not following.
        /// </summary>
        None, // 未跟随

        /// <summary>
        /// Following.
        /// </summary>
        Followed, // 跟随

        /// <summary>
        /// Following across a map change.
        /// </summary>
        FollowedChangeMap, // 跟随切换地图
        
        /// <summary>
        /// Following and attacking.
        /// </summary>
        FollowedAttack, // 跟随攻击
        
        /// <summary>
        /// Following under remote control.
        /// </summary>
        FollowedPlayerControls // 跟随遥控
    }

    /// <summary>
    /// Implicit numbering after None 0: Strength 1, Inaly 2, Swallow 3.
    /// </summary>
    public enum E_FuncTemplateType
    {
        /// <summary>
        /// No template.
        /// </summary>
        None = 0,
        /// <summary>
        /// Strengthen.
        /// </summary>
        Strength,
        /// <summary>
        /// Inlay.
        /// </summary>
        Inaly,
        /// <summary>
        /// Swallow.
        /// </summary>
        Swallow
    }

    /// <summary>
    /// Zero means the client finds the bone point itself; 2 means the server names it.
    /// </summary>
    public enum E_HeadPositionShowType
    {
        /// <summary>
        /// 客户端自动找骨骼点.
        /// </summary>
        Client = 0,

        /// <summary>
        /// 隐藏.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// 服务端指定骨骼点.
        /// </summary>
        Server = 2
    }

    /// <summary>
    /// Zero means no reward state.
    /// </summary>
    public enum E_InstanceFirstRewardState
    {
        /// <summary>
        /// No state.
        /// </summary>
        None = 0,
        /// <summary>
        /// 可领取.
        /// </summary>
        CanGet = 1,
        /// <summary>
        /// 已领取.
        /// </summary>
        HadGet = 2,
        CanNotGet = 3,
        NoPass = 4,
        AlreadyGet = HadGet,
        First = CanGet,
    }

    /// <summary>
    /// 副本分组类型.
    /// </summary>
    public enum E_InstanceGroupType
    {
        /// <summary>
        /// 编队专用.
        /// </summary>
        Fam_Instance = 0,

        /// <summary>
        /// 寻找奇经八脉专用.
        /// </summary>
        FindAccpoint_Instance = 1
    }

    /// <summary>
    /// 副本开放接口开启状态.
    /// </summary>
    public enum E_InstanceOpenState
    {
        /// <summary>
        /// 开启.
        /// </summary>
        Open = 0,

        /// <summary>
        /// 关闭.
        /// </summary>
        Close = 1,
        Opening = 2,
    }

    /// <summary>
    /// Zero is none; GotCd 3 means claimed and cooling down.
    /// </summary>
    public enum E_InstanceRewardState
    {
        /// <summary>
        /// No state.
        /// </summary>
        None = 0,

        /// <summary>
        /// 不可领取.
        /// </summary>
        NotGet = 1,

        /// <summary>
        /// 可领取.
        /// </summary>
        CanGet = 2,

        /// <summary>
        /// 冷却中.
        /// </summary>
        GotCd = 3,
        Normal = CanGet,
        Cool = GotCd,
        Open = 6,
    }

    /// <summary>
    /// Zero is none; instance states run from 1 to 3.
    /// </summary>
    public enum E_InstanceStateType
    {
        /// <summary>
        /// No state.
        /// </summary>
        None = 0,

        /// <summary>
        /// 进行中.
        /// </summary>
        Doing = 1,

        /// <summary>
        /// 入侵中.
        /// </summary>
        Invadeing = 2,

        /// <summary>
        /// 已结束.
        /// </summary>
        End = 3,
        RankingBattle = 5,
        Training = 6,
        Opened = Doing,
        pk = 8,
        MINING = 9,
        EInstanceInvade = Invadeing,
    }

    /// <summary>
    /// Both members carry the same summary text, but their values are 0 and 1.
    /// </summary>
    public enum E_InstanceType
    {
        /// <summary>
        /// 正常组队练功房.
        /// </summary>
        Instance_Normal = 0,

        /// <summary>
        /// 正常组队练功房.
        /// </summary>
        Instance_Simple = 1,
        Acupuncture = 2,
        Instance = Instance_Normal,
        ESingle = Instance_Normal,
        ETeam = Instance_Simple,
    }

    /// <summary>
    /// Implicit numbering None 0, Lurk 1, Invade 2.
    /// </summary>
    public enum E_InvadeType
    {
        /// <summary>
        /// No invasion.
        /// </summary>
        None,

        /// <summary>
        /// Lurking.
        /// </summary>
        Lurk,

        /// <summary>
        /// Invading.
        /// </summary>
        Invade,
        E_InvadeType_Passive = Lurk,
        E_InvadeType_Active = Invade,
    }

    /// <summary>
    /// None is -1, so a default zero is a connection failure, not "no error".
    /// </summary>
    public enum E_LoginErrorType
    {
        /// <summary>
        /// No error.
        /// </summary>
        None = -1,

        /// <summary>
        /// 连接失败.
        /// </summary>
        LiteNetError = 0,

        /// <summary>
        /// 服务器版本不对.
        /// </summary>
        ServerError = 1,

        /// <summary>
        /// 服务器列表错误.
        /// </summary>
        ServerInfoErrer = 2,

        /// <summary>
        /// 用户名或密码不对.
        /// </summary>
        UserOrPwdError = 3,

        /// <summary>
        /// 用户名不对.
        /// </summary>
        E_Error_UserName = 4,

        /// <summary>
        /// 密码不对.
        /// </summary>
        E_Error_Pwd = 5
    }

    /// <summary>
    /// Zero is no matching; the later values go further in the confirmation flow.
    /// </summary>
    public enum E_MatchStateType
    {
        /// <summary>
        /// 未开始匹配.
        /// </summary>
        None = 0,

        /// <summary>
        /// 匹配中.
        /// </summary>
        Matching = 1,

        /// <summary>
        /// 匹配到.
        /// </summary>
        Matched_Waiting_Confirm = 2,

        /// <summary>
        /// 匹配到，等待队友确认.
        /// </summary>
        Matched_Waiting_Team_Confirm = 3,
        MatchOver = None,
        TEAM_INSTANCE_UN = None,
        TEAM_INSTANCE_MATCHING = Matching,
    }

    /// <summary>
    /// Values jump from 3 to 8; Enter_Instance is fixed at 8.
    /// </summary>
    public enum E_MatchTargetType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 统一进入单人俑道，无选择.
        /// </summary>
        Fam = 1,

        /// <summary>
        /// 入侵.
        /// </summary>
        Invade = 2,

        /// <summary>
        /// 天天冲榜.
        /// </summary>
        Sky_Ladder = 3,

        /// <summary>
        /// 回到地图和副本.
        /// </summary>
        Enter_Instance = 8,
        Instance = Fam,
        Defend = 10,
        TEAM_INSTANCE = Fam,
        TEAM_INVACE_INSTANCE = Invade,
        WORLD_BOSS = 13,
        OneSelf = Fam,
    }

    /// <summary>
    /// 穿戴装备的状态.
    /// </summary>
    public enum E_MountEquptPutType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 穿戴.
        /// </summary>
        PutOn = 1,

        /// <summary>
        /// 脱下.
        /// </summary>
        PutOff = 2
    }

    /// <summary>
    /// 移动控制器类型.
    /// </summary>
    public enum E_MoveControlType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 方向.
        /// </summary>
        Dir = 1,

        /// <summary>
        /// 坐标.
        /// </summary>
        Position = 2
    }

    /// <summary>
    /// NPC交互状态.
    /// </summary>
    public enum E_NPCInteractiveST
    {
        /// <summary>
        /// 无法交互.
        /// </summary>
        UnInteractive = 0,

        /// <summary>
        /// 可交互.
        /// </summary>
        CanInteractive = 1,

        /// <summary>
        /// 正在交互.
        /// </summary>
        Interactiving = 2,
        NotInteractiving = UnInteractive,
    }

    /// <summary>
    /// 国宝系统的列表状态.
    /// </summary>
    public enum E_NationalTreasureUIStage
    {
        /// <summary>
        /// 无.
        /// </summary>
        E_NationalTreasureNone = 0,

        /// <summary>
        /// 列表.
        /// </summary>
        E_NationalTreasureList = 1,

        /// <summary>
        /// 查看.
        /// </summary>
        E_NationalTreasureCheck = 2,

        /// <summary>
        /// 技能修炼.
        /// </summary>
        E_NationalTreasureTrain = 3,

        /// <summary>
        /// 宝石镶嵌.
        /// </summary>
        E_NationalTreasureInlay = 4,

        /// <summary>
        /// 宝图
        /// </summary>
        E_NationalTreasureChart = 5,
        NationalTreasureTrainSub05 = E_NationalTreasureTrain,
        NationalTreasureEmbedSub06 = E_NationalTreasureInlay,
        NationalTreasureChartSub07 = E_NationalTreasureChart,
        NationalTreasureUIStage_List = E_NationalTreasureList,
        NationalTreasureUIStage_Check = E_NationalTreasureCheck,
        NationalTreasureUIStage_Train = E_NationalTreasureTrain,
        NationalTreasureUIStage_Inlay = E_NationalTreasureInlay,
        NationalTreasureUIStage_Chart = E_NationalTreasureChart,
        National_Treasure_UIStage_Comprehensive = E_NationalTreasureCheck,
    }

    /// <summary>
    /// Zero means no notice.
    /// </summary>
    public enum E_NewNoticeType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 新功能公告.
        /// </summary>
        New_Func = 1,

        /// <summary>
        /// 新功能技能.
        /// </summary>
        New_Skill = 2,

        /// <summary>
        /// New_Interest.
        /// </summary>
        New_Interest = 3,

        /// <summary>
        /// 任务配送.
        /// </summary>
        New_DelegateTask = 4,
        FriendBtn = 5,
    }

    /// <summary>
    /// Starts at 1; zero is not a valid trial type.
    /// </summary>
    public enum E_NewTrialType
    {
        /// <summary>
        /// 经验.
        /// </summary>
        ExpTrial = 1,

        /// <summary>
        /// 坐骑.
        /// </summary>
        MountsTrial = 2,

        /// <summary>
        /// 宠物.
        /// </summary>
        PetTrial = 3,

        /// <summary>
        /// 兵勇体验.
        /// </summary>
        BingYongTrial = 4,
        Exp = ExpTrial,
        Mounts = MountsTrial,
        Pet = PetTrial,
        BingYong = BingYongTrial,
        EM_PET_TRIAL = PetTrial,
        EM_MONUTS_TRIAL = MountsTrial,
    }

    /// <summary>
    /// 新版帮派跨服战界面战场信息显示状态.
    /// </summary>
    public enum E_NewUnionWarDisplayState
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 让别人过等待状态，可能要分结果和等待，第一场结束后可能进第二场.
        /// </summary>
        Waiting = 2,

        /// <summary>
        /// 打架状态，可以分详细的战场状态.
        /// </summary>
        Fight = 3,

        /// <summary>
        /// 结束(比赛已结束，正在进入下一场或正在结算颁奖，还可能允许选战场、对战时间).
        /// </summary>
        End = 4,

        /// <summary>
        /// 休息中.
        /// </summary>
        Inactivity = 6,

        /// <summary>
        /// 没有匹配对手.
        /// </summary>
        NoMatching = 7,

        /// <summary>
        /// 不满足战力或等级，准入条件不符.
        /// </summary>
        ConditionDissatisfy = 8,

        /// <summary>
        /// 战败.
        /// </summary>
        WeekFail = 9,

        /// <summary>
        /// 非前3.
        /// </summary>
        WeekNotTop = 10,

        /// <summary>
        /// 等待周末门派赛资料，可以提示那边还没报名怎样的.
        /// </summary>
        WaitForWeekendVsInfo = 11,

        /// <summary>
        /// 冠军.
        /// </summary>
        Champion = 12,

        /// <summary>
        /// 亚军.
        /// </summary>
        Second = 13,
        Fighting = Fight,
        WaitForBattleBegin = Waiting,
        HaveNoBattle = NoMatching,
        BattleEnd_Rank1 = Champion,
        BattleEnd_Rank2 = Second,
        BattleEnd_Rank3 = 19,
        BattleEnd_Rank4 = WeekNotTop,
        BattleEnd = End,
        DetailComming = WaitForWeekendVsInfo,
    }

    /// <summary>
    /// 运 营活动类型.
    /// </summary>
    public enum E_OperationalType
    {
        /// <summary>
        /// Zero means no operational activity.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 开服活动.
        /// </summary>
        SERVEROPEN = 1,

        /// <summary>
        /// 定时活动，通俗些是节假日活动.
        /// </summary>
        REGULARITY = 2,

        /// <summary>
        /// 合服活动.
        /// </summary>
        SERVERMERGE = 3,
        OT_OpenServer = SERVEROPEN,
        OT_MergeServer = SERVERMERGE,
        OT_IOS = 6,
        eAll = 7,
    }

    /// <summary>
    /// 操作类型.
    /// </summary>
    public enum E_Oprate
    {
        /// <summary>
        /// Implicit numbering from 0; every member up to CloseUI takes its value from its position.
        /// </summary>
        None,

        /// <summary>
        /// Implicit value 1.
        /// </summary>
        RoleVisible,

        /// <summary>
        /// Implicit value 2.
        /// </summary>
        UILevel,

        /// <summary>
        /// Implicit value 3.
        /// </summary>
        SpritePlay,

        /// <summary>
        /// Implicit value 4.
        /// </summary>
        Delay,

        /// <summary>
        /// Implicit value 5.
        /// </summary>
        OpenUI,

        /// <summary>
        /// Implicit value 6.
        /// </summary>
        CameraAnimation,

        /// <summary>
        /// Implicit value 7.
        /// </summary>
        MoveTo,

        /// <summary>
        /// Implicit value 8.
        /// </summary>
        SubmitTask,

        /// <summary>
        /// Implicit value 9.
        /// </summary>
        Talk,

        /// <summary>
        /// Implicit value 10.
        /// </summary>
        FollowSprite,

        /// <summary>
        /// Implicit value 11.
        /// </summary>
        StopFollow,

        /// <summary>
        /// Implicit value 12.
        /// </summary>
        BulletTime,

        /// <summary>
        /// Implicit value 13.
        /// </summary>
        BulletTimeLock,

        /// <summary>
        /// Implicit value 14.
        /// </summary>
        OrganSwitch,

        /// <summary>
        /// Implicit value 15.
        /// </summary>
        UseSkill,

        /// <summary>
        /// Implicit value 16.
        /// </summary>
        CameraAnimationTwo,

        /// <summary>
        /// Implicit value 17.
        /// </summary>
        SpriteSpeed,//人物 动画播放速度

        /// <summary>
        /// Implicit value 18.
        /// </summary>
        SpriteRotation,//人物 动画 朝向

        /// <summary>
        /// Implicit value 19.
        /// </summary>
        MonsterDeath,//怪物死亡

        /// <summary>
        /// Implicit value 20.
        /// </summary>
        MoveToLine,//跑动到直线

        /// <summary>
        /// Implicit value 21.
        /// </summary>
        ChangeController,

        /// <summary>
        /// Implicit value 22.
        /// </summary>
        DirectPullPosition,

        /// <summary>
        /// Implicit value 23.
        /// </summary>
        NoviceGuide,

        /// <summary>
        /// Implicit value 24.
        /// </summary>
        OrganState,

        /// <summary>
        /// Implicit value 25.
        /// </summary>
        HideScript,

        /// <summary>
        /// Implicit value 26.
        /// </summary>
        DelayTwo,

        /// <summary>
         /// 停止移动
         /// </summary>
        StopMove,

        /// <summary>
        /// Implicit value 28, after StopMove at 27.
        /// </summary>
        Add3DSoundEffect,//播放声音特效

        /// <summary>
        /// Implicit value 29.
        /// </summary>
        MoveToEndSetRotation, //移动到终点设置方向

        /// <summary>
        /// Implicit value 30.
        /// </summary>
        AddScreenEffect, // 播放屏幕覆盖特效

        /// <summary>
        /// Implicit value 31.
        /// </summary>
        RemoveScreenEffect,//移除屏幕覆盖特效

        /// <summary>
        /// Implicit value 32.
        /// </summary>
        HideTheJoystick,//隐藏遥感
        
        /// <summary>
        /// Implicit value 33.
        /// </summary>
        Add2DSoundEffect,//播放2d声音特效

        /// <summary>
        /// Implicit value 34.
        /// </summary>
        HideTheSkill,//隐藏技能

        /// <summary>
        /// Implicit value 35.
        /// </summary>
        MonsterSling,//怪物甩绳子

        /// <summary>
        /// Implicit value 36.
        /// </summary>
        MonsterSpeel,//怪物收绳子

        /// <summary>
        /// Implicit value 37.
        /// </summary>
        PlayerSling,//Player甩绳子

        /// <summary>
        /// Implicit value 38.
        /// </summary>
        PlayerSpeel,//Player收绳子

        /// <summary>
        /// Implicit value 39.
        /// </summary>
        PlayMovie,//播放动画

        /// <summary>
        /// Implicit value 40.
        /// </summary>
        SetSceneColour,//设置场景的颜色

        /// <summary>
        /// Implicit value 41.
        /// </summary>
        Add3DEffect , // 播放3D特效

        /// <summary>
        /// Implicit value 42.
        /// </summary>
        Remove3DEffect,//移除3D特效

        /// <summary>
        /// Implicit value 43.
        /// </summary>
        OrganPlayAnimator ,// 物件播放动画
        
        /// <summary>
        /// Implicit value 44.
        /// </summary>
        MoveWSADKey,
        
        /// <summary>
        /// Implicit value 45.
        /// </summary>
        PlayerSlingStart,//player演示开始甩绳子

        /// <summary>
        /// Implicit value 46.
        /// </summary>
        SetShade, // 设置场景是否起雾

        /// <summary>
        /// Implicit value 47.
        /// </summary>
        CloseUI, // 关闭界面

        /// <summary>
        /// Pinned to 49, so 48 stays unused; inserting above it must keep CloseUI at 47.
        /// </summary>
        RemoveBuff = 49, // 去除Buff列表
    }
    
    /// <summary>
    /// Zero is none; the states from 1 to 5 follow the order lifecycle.
    /// </summary>
    public enum E_OrderState
    {
        /// <summary>
        /// No state.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Not done.
        /// </summary>
        UnDone = 1,
        
        /// <summary>
        /// Done but not yet clicked to finish.
        /// </summary>
        NoOnClickFinish = 2,
        
        /// <summary>
        /// In progress.
        /// </summary>
        Handing = 3,
        
        /// <summary>
        /// Rewards ready to collect.
        /// </summary>
        GetRewards = 4,
        
        /// <summary>
        /// Finished.
        /// </summary>
        Finished = 5,

        /// <summary>
        /// The order detail panel's names of the states above: received its rewards, exploring, every cargo supplied, the
        /// exploration over, cargo still to supply.
        /// </summary>
        E_Order_Received = Finished,
        E_Order_AdventureSeek = Handing,
        E_Order_Finished = NoOnClickFinish,
        E_Order_AdventureComplend = GetRewards,
        E_Order_Voild = UnDone,
    }
    
    /// <summary>
    /// Implicit numbering after None 0: Countdown 1, PlayStart 2, Over 3, End 4.
    /// </summary>
    public enum E_ParkourInChallengeState
    {
        /// <summary>
        /// No state.
        /// </summary>
        None = 0,
        /// <summary>
        /// 等待出发倒计时
        /// </summary>
        Countdown,
        /// <summary>
        /// 游戏开始
        /// </summary>
        PlayStart,
        /// <summary>
        /// 游戏结算状态
        /// </summary>
        Over,
        /// <summary>
        /// 游戏结束
        /// </summary>
        End
    }

    /// <summary>
    /// None is 1, not 0, so a default zero matches no member.
    /// </summary>
    public enum E_PetBattleType
    {
        /// <summary>
        /// No battle role.
        /// </summary>
        None = 1,
        /// <summary>
        /// In the battle lineup.
        /// </summary>
        Battle = 2,
        /// <summary>
        /// Lineup leader.
        /// </summary>
        BattleLeader = 3,
        Lead = BattleLeader,
        Upbattle = Battle,
        EPetBattleType_LingZhu = 6,
        EPBT_Hire = 7,
        EPBT_Captain = BattleLeader,
        EPBT_Calc = 9,
    }
    
    /// <summary>
    /// 灵宠功能c#.
    /// </summary>
    public enum E_PetFunction
    {
        /// <summary>
        /// Zero is skill study; function ids run from 0 to 4.
        /// </summary>
        PetStudySkill = 0, // 学习技能
        /// <summary>
        /// Skill concise, 1.
        /// </summary>
        PetSkillConcise = 1, // 技能简化
        /// <summary>
        /// Cultivate, 2.
        /// </summary>
        PetCultivate = 2, // 宠物培养
        /// <summary>
        /// Fuse, 3.
        /// </summary>
        PetFuse = 3, // 宠物融合
        /// <summary>
        /// Formation, 4.
        /// </summary>
        PetFormation = 4, // 宠物阵法
        ksld = PetSkillConcise,
        kpyd = PetCultivate,
        kjh = PetFuse,
        kjn = PetStudySkill,
        kzf = PetFormation,
    }

    /// <summary>
    /// 宠物模型速度变化阶段.
    /// </summary>
    public enum E_PetJqueryrotateType
    {
        /// <summary>
        /// Zero means no speed stage.
        /// </summary>
        None = 0,

        /// <summary>
        /// 低速阶段.
        /// </summary>
        LowJqueryrotateType = 1,

        /// <summary>
        /// 高速阶段.
        /// </summary>
        HighJqueryrotateType = 2,
        eLow = LowJqueryrotateType,
        eHigh = HighJqueryrotateType,
    }

    /// <summary>
    /// Zero is the level-up red point, so a default value selects it.
    /// </summary>
    public enum E_PetRedPointType
    {
        /// <summary>
        /// Level up.
        /// </summary>
        PetUpLevel = 0,
        /// <summary>
        /// Rebirth.
        /// </summary>
        PetRebirth=1,
        /// <summary>
        /// Advancement.
        /// </summary>
        PetFush=2,//进阶
        /// <summary>
        /// Breakthrough.
        /// </summary>
        PetBreakThrough=3,
        /// <summary>
        /// Cultivation.
        /// </summary>
        PetCultivate=4,
        /// <summary>
        /// Formation.
        /// </summary>
        PetFormation=5,
        Reincarn = PetRebirth,
        UpLevel = PetUpLevel,
        Upstar = PetCultivate,
        BreakThrough = PetBreakThrough,
        Fusion = PetFush,
        Formation = PetFormation,
    }

    /// <summary>
    /// 宠物设置上阵类型.
    /// </summary>
    public enum E_PetSetUpBattleType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,
        /// <summary>
        /// 上阵.
        /// </summary>
        UpBattle = 1,
        /// <summary>
        /// 下阵.
        /// </summary>
        CancelBattle = 2,
        /// <summary>
        /// Sets the leader, 3, after up and down battle.
        /// </summary>
        SetUpLeader=3,
        Leader = SetUpLeader,
        Cancel = CancelBattle,
        CancelFight = CancelBattle,
        NotBattle = CancelBattle,
    };

    /// <summary>
    /// Zero stays special; other values pick which pet update to apply.
    /// </summary>
    public enum E_PetUpdateParamType
    {
        /// <summary>
        /// 非常特殊情况，其他协议都不受这个影响开始
        /// </summary>
        None = 0,
        /// <summary>
        /// Rename.
        /// </summary>
        SetName  = 1,//重命名
        /// <summary>
        /// Experience item used.
        /// </summary>
        EatExpItem = 2, // 使用经验道具
        /// <summary>
        /// Pet params updated by cultivation.
        /// </summary>
        UpdatePetParam = 3, // 宠物培养 跟新缓存信息
        /// <summary>
        /// Pet list updated by cultivation.
        /// </summary>
        UpdatePetList = 4,//宠物培养 跟新缓存信息
        /// <summary>
        /// Reincarnation.
        /// </summary>
        PetReincarn= 5,//宠物转生
        /// <summary>
        /// Fuse.
        /// </summary>
        PetFuse= 6,//宠物融合
        /// <summary>
        /// Breakthrough.
        /// </summary>
        PetBreakThrough= 7,//宠物 突破
        /// <summary>
        /// Concise skill saved.
        /// </summary>
        PetSkillConciseSave=8,//宠物简化技能
        /// <summary>
        /// Skill study.
        /// </summary>
        PetSkillStudy = 9,//宠物 技能
        /// <summary>
        /// Formation.
        /// </summary>
        PetFormation=10,//宠物 阵法 
        /// <summary>
        /// Pet list scroll refresh.
        /// </summary>
        PetRefreshPetListMargin=11,//宠物界面 滑动条 刷新
        /// <summary>
        /// Concise finished.
        /// </summary>
        Complete=12,//简化技能 完成
        /// <summary>
        /// Concise UI refresh.
        /// </summary>
        PetSkillConcise=13,//简化技能 刷新界面
        /// <summary>
        /// Advancement red point refresh.
        /// </summary>
        PetRedPoint=14,//进阶红点 刷新
        // The pet window's names of the changes it redraws for: the list rebuilt (a pet resolved), the pet's experience,
        // rebirth and its red point, its details arrived, its name, its skills learned or refined.
        CU_AddPet = UpdatePetList,
        CU_BattleTeamTagChange = 16,
        CU_Indoctrinate = 17,
        CU_Exp = EatExpItem,
        CU_ReincarnRedPoint = PetRedPoint,
        CU_Reincarn = PetReincarn,
        CU_Attri = Complete,
        CU_BattleTeam = 22,
        CU_WishRefresh = 23,
        CU_IndoctrinateStatus = 24,
        CU_Name = SetName,
        CU_Skill = PetSkillStudy,
        CU_TalentSkill = PetSkillConciseSave,
        // The formation window's: a formation changed.
        TypeFormationLvl = PetFormation,
        // The skill window's: a skill learned.
        ePUPT_ssList = PetSkillStudy,
        // The rebirth window closes on its pet's rebirth.
        PetOutParam = PetReincarn,
        PetSkillLevel = 31,
        // The cultivation window's: a breakthrough, the pet's details arrived, its experience.
        Breaks = PetBreakThrough,
        Grow = Complete,
        Exp = EatExpItem,
        // The refining window's: the pet's details arrived (its skills drawn), a refine's result, the result saved.
        PetSkillConciseLockOn = Complete,
        PetSkillConciseStart = PetSkillConcise,
        PetSkillChange = PetSkillConciseSave,
        // The resolve window's: the pet list changed (pets resolved).
        AddPet = UpdatePetList,
    };
    
    /// <summary>
    /// E_None is -1, so a default zero means all lists.
    /// </summary>
    public enum E_REQUESTLIST_TYPE
    {
        /// <summary>
        /// No filter.
        /// </summary>
        E_None = -1,
        /// <summary>
        /// All unions.
        /// </summary>
        E_All = 0, // 全部
        /// <summary>
        /// Own union only.
        /// </summary>
        E_SelfUnion = 1, // 我的帮派
        E_REQUESTLIST_TYPE_ELIMINATE = E_All,
        E_RLT_SELF_UNION = E_SelfUnion,
        E_RLT_EVERY_ONE = E_All,
    }

    /// <summary>
    /// Implicit numbering None 0, IsReceived 1, CanReceive 2.
    /// </summary>
    public enum E_ReceiveState
    {
        /// <summary>
        /// No state.
        /// </summary>
        None,

        /// <summary>
        /// 物品已经领取.
        /// </summary>
        IsReceived,

        /// <summary>
        /// 物品可以领取.
        /// </summary>
        CanReceive,
        NotReceive = None,
        Finish = IsReceived,
        Received = IsReceived,
        CannotReceive = None,
        COMPLETE = CanReceive,
        Receive = CanReceive,
    }

    /// <summary>
    /// 刷新order任务的类型.
    /// </summary>
    public enum E_RefreshOrderType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 点击npc.
        /// </summary>
        ClickNpc = 1,

        /// <summary>
        /// 点击刷新.
        /// </summary>
        ClickRefresh = 2    
    }

    /// <summary>
    /// Zero is none; reward periods are day 1 and week 2.
    /// </summary>
    public enum E_RewardType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// Daily reward.
        /// </summary>
        Day = 1,

        /// <summary>
        /// Union instance kill reward: the type CUnionInstance reads as the kill reward taken.
        /// </summary>
        KILL = 2,

        /// <summary>
        /// Weekly reward.
        /// </summary>
        Week = 2
    }

    /// <summary>
    /// 装备鉴定方式.
    /// </summary>
    public enum E_RollType
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 鉴定符1个.
        /// </summary>
        One = 1,

        /// <summary>
        /// 鉴定符套装.
        /// </summary>
        Multi = 2,
        // The select wheel's window names the two rolls so; its logic sends and tells them apart as One and Multi.
        eOneTime = One,
        eMultiTime = Multi,
    }

    /// <summary>
    /// 上阵技能的状态.
    /// </summary>
    public enum E_SaintbeastSkillUseState
    {
        /// <summary>
        /// 未使用.
        /// </summary>
        NotUsed = 0,

        /// <summary>
        /// 使用中.
        /// </summary>
        InUseing = 1,
        Start = InUseing,
        Stop = NotUsed,
        NotUse = NotUsed,
        Use = InUseing,
        In_Use = InUseing,
    }

    /// <summary>
    /// 签到界面红点显示类型.
    /// </summary>
    public enum E_SignEnum
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 每日签到.
        /// </summary>
        SignIn = 1,

        /// <summary>
        /// 每月签到.
        /// </summary>
        MonthSignIn = 2,

        /// <summary>
        /// 在线奖励.
        /// </summary>
        OnLineAward = 3,

        /// <summary>
        /// 等级奖励.
        /// </summary>
        LevelAward = 4,

        /// <summary>
        /// Value 5 is skipped; this instance award is pinned to 6.
        /// </summary>
        InstanceAward = 6,

        /// <summary>
        /// 八天十级.
        /// </summary>
        EightDayAward = 7,

        /// <summary>
        /// 找回福利.
        /// </summary>
        BuyBackAward = 8,
        AttackTime = LevelAward,
        OnlineTime = OnLineAward,
        Instance = InstanceAward,
        eight = EightDayAward,
    }

    /// <summary>
    /// 补签签到状态.
    /// </summary>
    public enum E_SignState
    {
        /// <summary>
        /// Zero is none; IsReceive 1 means signing is not allowed.
        /// </summary>
        None = 0,

        /// <summary>
        /// 不可签到.
        /// </summary>
        IsReceive = 1,

        /// <summary>
        /// 正常签到.
        /// </summary>
        NormalSign = 2,

        /// <summary>
        /// 补签.
        /// </summary>
        Retroactive = 3,
    }

    /// <summary>
    /// 任务事件类型.
    /// </summary>
    public enum E_TaskEventType
    {
        /// <summary>
        /// Implicit numbering after None 0: Trigger 1, Success 2, Fail 3.
        /// </summary>
        None = 0,

        /// <summary>
        /// 任务触发.
        /// </summary>
        Trigger,

        /// <summary>
        /// 任务完成.
        /// </summary>
        Success,

        /// <summary>
        /// 任务失败.
        /// </summary>
        Fail,
        RandomStoryTask = 4,
        RandomFindTask = 5,
        RandomTuoShouTask = 6,
    }

    /// <summary>
    /// Zero is none; statuses from 1 to 4 follow the task flow and 5 is failure.
    /// </summary>
    public enum E_TaskStatus
    {
        /// <summary>
        /// No status.
        /// </summary>
        None = 0,

        /// <summary>
        /// 未接状态.
        /// </summary>
        CanAccept = 1,

        /// <summary>
        /// 进行中.
        /// </summary>
        Handing = 2,

        /// <summary>
        /// 完成.
        /// </summary>
        CanSubmit = 3,

        /// <summary>
        /// 已提交.
        /// </summary>
        Submited = 4,

        /// <summary>
        /// 失败.
        /// </summary>
        Fail = 5,
        E_Accepting = CanAccept,
        E_Failed = Fail,
        eActive = 8,
        OPENED = 9,
        Can = CanAccept,
        Accept = Handing,
        E_TaskStatus_Canget = CanAccept,
        E_TaskStatus_Complete = CanSubmit,
        Enable = CanSubmit,
        Incomplete = Handing,
        Finished = CanSubmit,
        Progress = Handing,
        Finish = CanSubmit,
        Awarded = Submited,
        Available = Handing,
        Accepted = Handing,
        ETS_CanTake = CanAccept,
        Done = CanSubmit,
    }

    /// <summary>
    /// Same numbers as E_TeamInvadeState.
    /// </summary>
    public enum E_TeamInstanceState
    {
        /// <summary>
        /// Idle.
        /// </summary>
        E_None = 0,
        /// <summary>
        /// Matching.
        /// </summary>
        E_Matching = 1,
        /// <summary>
        /// Matched.
        /// </summary>
        E_MatchSuccess = 2,
        /// <summary>
        /// Inside the instance.
        /// </summary>
        E_InInsatnce = 3
    }

    /// <summary>
    /// Same numbers as E_TeamInstanceState.
    /// </summary>
    public enum E_TeamInvadeState
    {
        /// <summary>
        /// Idle.
        /// </summary>
        E_None = 0,

        /// <summary>
        /// Matching.
        /// </summary>
        E_Matching = 1,

        /// <summary>
        /// Matched.
        /// </summary>
        E_MatchSuccess = 2,

        /// <summary>
        /// Inside the instance.
        /// </summary>
        E_InInsatnce = 3
    }

    /// <summary>
    /// 领地详情窗口状态 通过该状态字段来打开对应页签.
    /// </summary>
    public enum E_TerritoryDetailWndEnum
    {
        /// <summary>
        /// 无.
        /// </summary>
        None = 0,

        /// <summary>
        /// 宣战.
        /// </summary>
        DeclareWar = 1,

        /// <summary>
        /// 拍卖中.
        /// </summary>
        Auction = 2,

        /// <summary>
        /// 报名中.
        /// </summary>
        SignUp = 3,

        /// <summary>
        /// 等待战斗.
        /// </summary>
        Battle = 4,

        /// <summary>
        /// 占领中.
        /// </summary>
        Stay = 5,
        TypeTwo = 6,
        TypeThree = 7,
        TypeFive = 8,
        TypeSix = 9,
        TypeSeven = 10,
    }

    /// <summary>
    /// Zero is not open, so a default value hides the reward.
    /// </summary>
    public enum E_TrialRewardStaus
    {
        /// <summary>
        /// 未开放.
        /// </summary>
        NotOpen = 0,

        /// <summary>
        /// 可领取.
        /// </summary>
        CanGet = 1,

        /// <summary>
        /// 已领取.
        /// </summary>
        Got = 2,
        NotComplete = 3,
        RewardGoted = Got,
        CanGetAward = CanGet,
    }

    /// <summary>
    /// 帮派活动开始状态.
    /// </summary>
    public enum E_UnionActivityState
    {
        /// <summary>
        /// Zero is closed, so a default value means inactive.
        /// </summary>
        Close = 0,
        /// <summary>
        /// Open.
        /// </summary>
        Open = 1,
        /// <summary>
        /// Open but its time has not come.
        /// </summary>
        OpenButTimeNotReady = 2,
        /// <summary>
        /// Completed.
        /// </summary>
        Complete = 3,
        /// <summary>
        /// Ended.
        /// </summary>
        End = 4,
        Opened = 5,
        NotOpen = Close,
        FunctionNotOpen = Close,
        StateOpen = Open,
        StateClosed = Close,
        eCompleted = Complete,
        eUnOpened = Close,
        eOpened = OpenButTimeNotReady,
        eNotRefresh = End,
        Start = Open,
        NoOpen = Close,
        InTime = Open,
    }

    /// <summary>
    /// Value 22 is skipped; NewUnionWar is pinned to 23.
    /// </summary>
    public enum E_UnionActivityType
    {
        //无效.
        None = 0,

        //任务.
        Task = 1,

        //教学.
        Teach = 2,

        //科技.
        Technology = 3,

        //帮派商店.
        Shop = 4,

        //日常拍卖.
        Auction = 5,

        //帮派盛宴.
        Party = 6,

        // 帮派boss
        UnionBoss = 7,

        // 帮派福利
        Salary = 8,

        // 帮派红包
        RedBag = 9,

        /// <summary>
        /// Guild order activity, 10.
        /// </summary>
        Order = 10,

        // 护送
        Escort = 11,

        // 美由
        Meiyou = 12,

        // 世界boss
        WorldBoss = 13,

        // 帮派副本.
        Dungeon = 14,

        //帮派战
        UnionVS = 15,

        //龙脉战场.
        DragonGroup = 16,

        // 帮派入侵
        UnionIvade = 17,

        // 帮派入侵boss
        UnionIvadeBoss = 18,

        // 帮派仓库
        UnionWareHouse = 19,

        // 龙脉战场.
        UnionDragonVein = 20,

        // 帮派副本
        UnionCopy = 21,

        // 跨服帮派战
        NewUnionWar = 23,
        CONSUMPTIONACT = Order,
        UNION_BATTLE = 25,
        LEGEND = 26,
        GUARD_WOLRD_BOSS = 27,
        PRINCESS_BANQUET = 28,
        FLAGBATTLE = 29,
        OPEN_CORNUCOPIA = 30,
        MERGERACE = 31,
        HelpOrder = Order,
        E_UAT_None = None,
        E_UAT_UnionTask = Task,
        E_UAT_UnionFighting = 35,
        E_UAT_UnionTechnology = Technology,
        E_UAT_PersonalRanking = 37,
        E_UAT_UnionRanking = 38,
        E_UAT_Warehouse = UnionWareHouse,
        E_UAT_UnionOdrer = Order,
        UnionActivityContribute = 41,
        Commander = DragonGroup,
        // The activity window's name of the activity type 7, the union boss (its detail panel).
        Boss = UnionBoss,
        Guwu = 44,
        // The party window's name of the activity type 6, the party.
        Type_6 = Party,
    }

    /// <summary>
    /// 帮派红点时间消息类型.
    /// </summary>
    public enum E_UnionEventMsg
    {
        /// <summary>
        /// Zero is none; union event ids run from 1 to 16.
        /// </summary>
        None = 0,
        /// <summary>
        /// Created.
        /// </summary>
        Create_Union = 1,           //创建帮派
        /// <summary>
        /// Joined.
        /// </summary>
        Join_Union = 2,             //加入帮派
        /// <summary>
        /// Left.
        /// </summary>
        Exit_Union = 3,             //退出帮派
        /// <summary>
        /// Appointed vice chairman.
        /// </summary>
        Promote_ViceChairman = 4,   //副帮主任命
        /// <summary>
        /// Demoted to member.
        /// </summary>
        Be_Member = 5,              //被降为帮众
        /// <summary>
        /// Chairman changed.
        /// </summary>
        Change_Chairman = 6,        //帮主变更
        /// <summary>
        /// Donation.
        /// </summary>
        Donate_Money = 7,           //捐献
        /// <summary>
        /// Union level up.
        /// </summary>
        Union_LevelUp = 8,          //帮派升级
        /// <summary>
        /// Library level up.
        /// </summary>
        Library_LevelUp = 9,        //藏经阁升级
        /// <summary>
        /// Forge experience gained.
        /// </summary>
        Factory_UpExp = 10,         //铸剑炉增长
        /// <summary>
        /// Teahouse experience gained.
        /// </summary>
        Teahouse_UpExp = 11,        //茶室增长经验
        /// <summary>
        /// Join condition changed.
        /// </summary>
        ChnageJoinCondition = 12,   //加入条件变更
        /// <summary>
        /// Kicked.
        /// </summary>
        Kick_Union = 13,            // 踢出帮派
        /// <summary>
        /// Appointed chairman.
        /// </summary>
        Get_Chairman_Job = 14,      // 获得帮主的任命
        /// <summary>
        /// Post changed.
        /// </summary>
        Change_Job = 15,            // 任命职位
        /// <summary>
        /// Removed by the system.
        /// </summary>
        AutoKickOut = 16,           //发给未接受申请的成员，提示自己已被系统请出帮派
        CreateLoc = 17,
        KickMember = Kick_Union,
        ChangeUnionLeader = Change_Chairman,
        ChangeUnionJob = Change_Job,
        Agree = Join_Union,
        SetUnionPwd = 22,
        ClearUnionPwd = 23,
        DismissUnion = 24,
        ReceiveGift = 25,
        CreateSkill = 26,
        LearnSkill = 27,
        BuyExperience = 28,
        BuyResource = 29,
        UnionRename = 30,
        UnionTeach = 31,
    }

    /// <summary>
    /// Zero is creation, 1 is changing the icon.
    /// </summary>
    public enum E_UnionIconChangeType
    {
        /// <summary>
        /// Icon set at creation.
        /// </summary>
        CreateUnion = 0,

        /// <summary>
        /// Icon changed later.
        /// </summary>
        AlterIcon = 1
    }

    /// <summary>
    /// Zero is locked.
    /// </summary>
    public enum E_UnionInstanceLevelState
    {
        /// <summary>
        /// Locked.
        /// </summary>
        Lock = 0,
        /// <summary>
        /// Fighting.
        /// </summary>
        InBattle = 1,
        /// <summary>
        /// Boss killed.
        /// </summary>
        Killed = 2,
        NotOpened = Lock,
        Opened = InBattle,
        Passed = Killed,
        E_NOT_OPEN = Lock,
        E_CURR_OPENED = InBattle,
        OPENED = Killed,
    };

    /// <summary>
    /// Implicit numbering None 0, Defender 1, Invader 2.
    /// </summary>
    public enum E_UnionInvadeSide
    {
        /// <summary>
        /// No side.
        /// </summary>
        None,

        /// <summary>
        /// Defending.
        /// </summary>
        Defender,

        /// <summary>
        /// Invading.
        /// </summary>
        Invader,
        E_DEFENCE_UNION_SIDE = Defender,
        E_ATTACK_UNION_SIDE = Invader,
        E_ATTACKER = Invader,
    }

    /// <summary>
    /// Zero is the main union.
    /// </summary>
    public enum E_UnionJoinType
    {
        /// <summary>
        /// Main union.
        /// </summary>
        Main = 0,
        /// <summary>
        /// Other union.
        /// </summary>
        Other = 1
    }

    /// <summary>
    /// Implicit numbering None 0, Apply 1, Visit 2.
    /// </summary>
    public enum E_UnionListType
    {
        /// <summary>
        /// No list.
        /// </summary>
        None,

        /// <summary>
        /// Apply list.
        /// </summary>
        Apply,

        /// <summary>
        /// Visit list.
        /// </summary>
        Visit,
        ShowAllUnionList = 3,
        E_InvitationList = Visit,
        E_MemberList = Apply,
        type_other = Visit,
    }

    /// <summary>
    /// Zero means no red point.
    /// </summary>
    public enum E_UnionOrderRedPointType
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// 完成委托.
        /// </summary>
        GetRewards = 1,

        /// <summary>
        /// 可以委托.
        /// </summary>
        CanSubmit = 2,

        /// <summary>
        /// 可以接受新的委托.
        /// </summary>
        CanAcceptNewOrder = 3,

        /// <summary>
        /// 已下单.
        /// </summary>
        Applied = 4,
    }

    /// <summary>
    /// 帮派状态.
    /// </summary>
    public enum E_UnionStatus
    {
        /// <summary>
        /// Implicit numbering from 0 to Battle 6.
        /// </summary>
        None,

        /// <summary>
        /// 未开启.
        /// </summary>
        Unopened,

        /// <summary>
        /// 和平.
        /// </summary>
        Peace,

        /// <summary>
        /// 被侵略.
        /// </summary>
        Invaded,

        /// <summary>
        /// 入侵.
        /// </summary>
        Invadeing,

        /// <summary>
        /// 重建.
        /// </summary>
        Rebuild,

        /// <summary>
        /// 战争
        /// </summary>
        Battle,
        Normal = 7,
        WarCounterattack = 8,
        GloryCounterattack = 9,
        Eventmining = 10,
        Gift = 11,
        HighlyParticipate = 12,
        Congratulation = 13,
    }
    
    /// <summary>
    /// 帮派战戏剧性变化.
    /// </summary>
    public enum E_UnionWarBattleStage
    {
        /// <summary>
        /// 占位.
        /// </summary>
        None = 0,

        /// <summary>
        /// 开启帮派战.
        /// </summary>
        Open = 1,

        /// <summary>
        /// 准备中.
        /// </summary>
        Ready = 2,

        /// <summary>
        /// 战斗.
        /// </summary>
        Battle = 3,

        /// <summary>
        /// 半场时间即将过半.
        /// </summary>
        BeAboutToHalfTime = 4,

        /// <summary>
        /// 半场时间.
        /// </summary>
        HalfTime = 5,

        /// <summary>
        /// 半场时间即将结束.
        /// </summary>
        HalfTimeNearEnd = 6,

        /// <summary>
        /// 后半场.
        /// </summary>
        SecondHalfStart = 7,

        /// <summary>
        /// 战斗即将结束.
        /// </summary>
        BattleNearEnd = 8,

        /// <summary>
        /// 战斗结束.
        /// </summary>
        BattleEnd = 9,

        /// <summary>
        /// 战斗结果.
        /// </summary>
        BattleReward = 10,
        // The battle window's names of the first three stages: the entry counts, the ready fade, and the scores from the battle on.
        BattleState01 = Open,
        BattleState02 = Ready,
        BattleState03 = Battle,
    }

    /// <summary>
    /// 帮派战界面状态.
    /// </summary>
    public enum E_UnionWarDisplayState
    {
        /// <summary>
        /// Values 1 and 5 are skipped; same numbers as E_NewUnionWarDisplayState up to 8.
        /// </summary>
        None = 0,

        /// <summary>
        /// 让别人过等待状态，可能要分结果和等待，第一场结束后可能进第二场.
        /// </summary>
        Waiting = 2,

        /// <summary>
        /// 打架状态，可以分详细的战场状态.
        /// </summary>
        Fight = 3,

        /// <summary>
        /// 结束(比赛已结束，正在进入下一场或正在结算颁奖，还可能允许选战场、对战时间).
        /// </summary>
        End = 4,

        /// <summary>
        /// 休息中.
        /// </summary>
        Inactivity = 6,

        /// <summary>
        /// 没有匹配对手.
        /// </summary>
        NoMatching = 7,

        /// <summary>
        /// 不满足战力或等级，准入条件不符.
        /// </summary>
        ConditionDissatisfy = 8,
        WaitEnter = Fight,
        InChampion = Waiting,
        Finish = End,
        DrawFinish = 12,
        NoInBattle = NoMatching,
        CompetitionEnd = 14,
    }
}
