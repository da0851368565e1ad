/*
 * Builds the play module's gameplay subsystems and binds its server message handlers. Create walks
 * a fixed list of subsystems and, for each one, constructs it behind a null check, stores it, and
 * calls its Create. Most subsystems receive this module; a few receive nothing or Master. After
 * the subsystems, the mini window and the UI logic, Create binds protocol ids to handlers on
 * ATPackage.Instance and subscribes to the device level event. The welfare logic is built only by
 * InitLogicAfterCreateRoleInfo. The order of the blocks decides which subsystems Create has
 * already built when a given subsystem runs its own Create.
 */
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Engine;
using re = message;
using fastJSON;
using RENLABEX;

namespace RENLABEX.Game
{
    public partial class CMoudlePlay : IMoudle
    {
        #region function
        
        /// <summary>
        /// Builds every gameplay subsystem and then subscribes the server message handlers. Each
        /// subsystem sits behind a null check, so a second call keeps the existing instances and
        /// does not run their Create again. The statements outside those checks run on every call:
        /// the operate activity, CreateOverseas, UIMiniWindow.Open, the device event and all the
        /// handler registrations.
        /// </summary>
        public void Create()
        {
            // This module is handed to the movie player manager before any subsystem exists, so
            // that manager can hold this instance while the rest of Create is still running.
            RENLABEX.Engine.Movie.MoviePlayerManager.Instance.SetMoudlePlay(this);
			// Every guarded block below has the same three steps: construct, store in the field,
			// then call Create. If a constructor throws, the field stays null and the next call of
			// this method tries that subsystem again. If the subsystem's own Create throws, the
			// field is already set, so a later call skips the block and that Create is never run a
			// second time.
			if (m_iWorld == null)
			{
				// The world is the first thing built here, so it exists before any logic subsystem
				// below is constructed. It is also the first object to receive this module through
				// its constructor.
				m_iWorld = new CWorldPlay(this);
				m_iWorld.Create();
			}
			// The V-line logic is the first logic subsystem in the list. When its Create runs, the
			// world is the only subsystem this method has already built.
			if (m_aLogicVLine == null)
			{
				// As with nearly every subsystem here, the constructor receives this module, so
				// the new object can reach the module before its own Create has been called.
				m_aLogicVLine = new CLogicVLine(this);
				m_aLogicVLine.Create();
			}
			if (m_aLogicTreasure == null)
			{
				m_aLogicTreasure = new CLogicTreasure(this);
				// Treasure logic comes after the V-line logic and before the move logic. While its
				// Create runs, Create has not yet reached the blocks for the subsystems further
				// down.
				m_aLogicTreasure.Create();
			}
			if (m_iLogicMove == null)
			{
				// The field is assigned before Create is called. Code inside m_iLogicMove.Create
				// that reads this module's move field therefore sees the new instance, not the old
				// value.
				m_iLogicMove = new CLogicMove(this);
				m_iLogicMove.Create();
			}

			//战斗模块
			if (m_iLogicFight == null)
			{
				// Fight logic is built after the move logic. When m_iLogicFight.Create runs, this
				// method has already built the move logic but has not reached the team, item or
				// task blocks.
				m_iLogicFight = new CLogicFight(this);
				m_iLogicFight.Create();
			}

            //互动目标模块
            if (m_iLogicInteractionAim == null)
            {
                // The interaction aim logic sits between fight and team, so Create has built the
                // fight logic but not the team logic when it gets here.
                m_iLogicInteractionAim = new CLogicInteractionAim(this);
                m_iLogicInteractionAim.Create();
            }

			//队伍模块
			if (m_iLogicTeam == null)
			{
				m_iLogicTeam = new CLogicTeam(this);
				// Team Create runs before the line that attaches OnCreateSuccess. An
				// EventCreateTeamSuccess raised from inside that Create call would therefore reach
				// no handler from this module.
				m_iLogicTeam.Create();
				// The subscription is inside the null check, so it is added only when the team
				// logic is first built. A later call of Create does not attach OnCreateSuccess a
				// second time.
				m_iLogicTeam.EventCreateTeamSuccess += OnCreateSuccess;
			}

			//找穴模块
			if (m_iLogicFindAcupoint == null)
			{
				m_iLogicFindAcupoint = new CLogicFindAcupoint(this);
				m_iLogicFindAcupoint.Create();
			}

			//通天塔模块
			if (m_iLogicInstance == null)
			{
				m_iLogicInstance = new CLogicInstance(this);
				// The order is the same as in the team block. EventRefreshMatchState is subscribed
				// only after m_iLogicInstance.Create returns, so RefreshInstanceMatch does not see
				// anything raised during that Create.
				m_iLogicInstance.Create();
				// Like the team event above, this handler is attached once, together with the
				// instance that raises it.
				m_iLogicInstance.EventRefreshMatchState += RefreshInstanceMatch;
			}

			//道具模块
			if (m_iLogicItem == null)
			{
				m_iLogicItem = new CLogicItem(this);
				// Item logic is built after the team and instance logic and before the auto-fight,
				// social and task logic. Moving this block changes which of those exist when it
				// runs Create.
				m_iLogicItem.Create();
			}

			//挂机模块
			if (m_iLogicAutoFight == null)
			{
				m_iLogicAutoFight = new CLogicAutoFight(this);
				// The auto-fight logic is built before the task and NPC blocks. When it runs
				// Create, this method has not yet built either of them.
				m_iLogicAutoFight.Create();
			}

			//社交模块
			if (m_iLogicSocial == null)
			{
				m_iLogicSocial = new CLogicSocial(this);
				m_iLogicSocial.Create();
			}

            //夺龙脉户模块
            if (m_iLogicDragonVein == null)
            {
                m_iLogicDragonVein = new CLogicDragonVein(this);
                m_iLogicDragonVein.Create();
            }

            //跨服战模块
            if (m_iLogicUnionWar == null)
            {
                m_iLogicUnionWar = new CLogicUnionWar(this);
                // The older cross-server war logic is built just before the new cross-server push
                // logic, which has its own field and its own guard.
                m_iLogicUnionWar.Create();
            }

            //新版跨服push模块
            if (m_aLogicNewUnionWar == null)
            {
                m_aLogicNewUnionWar = new CLogicNewUnionWar(this);
                // Because its block comes second, the new cross-server logic finds
                // m_iLogicUnionWar already built by this method when its Create runs.
                m_aLogicNewUnionWar.Create();
            }

            //图鉴收集模块
            if (m_aLogicCollectionSystem == null)
            {
                m_aLogicCollectionSystem = new CLogicCollectionSystem(this);
                m_aLogicCollectionSystem.Create();
            }

            //八卦阵模块
            if (m_aLogicEightDiagram == null)
            {
                m_aLogicEightDiagram = new CLogicEightDiagram(this);
                m_aLogicEightDiagram.Create();
            }

            //3v3跨服战模块
            if (m_aLogicCrossBattle == null)
            {
                m_aLogicCrossBattle = new CLogicCrossBattle(this);
                // The 3v3 cross battle logic follows the collection and eight diagram blocks and
                // has no event subscription attached here.
                m_aLogicCrossBattle.Create();
            }

			//远征模块
			if (m_iLogicExpedition == null)
			{
				m_iLogicExpedition = new CLogicExpedition(this);
				m_iLogicExpedition.Create();
			}

			//野外BOSS模块
			if (m_iLogicFieldBoss == null)
			{
				m_iLogicFieldBoss = new CLogicFieldBoss(this);
				// Field boss logic is built near the start of the list, far ahead of the world
				// boss block near the end. It runs Create before this method reaches
				// m_aLogicWorldBoss.
				m_iLogicFieldBoss.Create();
			}

			//邮件模块
			if (m_iLogicMail == null)
			{
				m_iLogicMail = new CLogicMail(this);
				m_iLogicMail.Create();
			}

			//红包模块
			if (m_iLogicRedBag == null)
			{
				m_iLogicRedBag = new CLogicRedBag(this);
				m_iLogicRedBag.Create();
			}

			//任务模块
			if (m_iLogicTask == null)
			{
				m_iLogicTask = new CLogicTask(this);
				// Task logic is built before the NPC logic. When m_iLogicTask.Create runs, Create
				// has built the item and team logic but has not reached the NPC block.
				m_iLogicTask.Create();
			}

			//NPC模块
			if (m_iLogicNpc == null)
			{
				m_iLogicNpc = new CLogicNpc(this);
				// The NPC logic comes straight after the task logic, so the task logic has already
				// been built when this Create runs.
				m_iLogicNpc.Create();
			}

			//快捷使用模块
			if (m_iLogicQuickUse == null)
			{
				m_iLogicQuickUse = new CLogicQuickUse(this);
				m_iLogicQuickUse.Create();
			}

            //活动模块
            if (m_aLogicActivity == null)
            {
                m_aLogicActivity = new CLogicActivity(this);
                m_aLogicActivity.Create();
            }

			//仙盟boss或者仙盟战模块
			if (m_iLogicUnion == null)
			{
				m_iLogicUnion = new CLogicUnion(this);
				// The union logic is built after the activity logic and before the GM party logic.
				// Only the null check of its own field decides whether it is rebuilt.
				m_iLogicUnion.Create();
			}

			//GMParty模块
			if (m_aLoginGMParty == null)
			{
				m_aLoginGMParty = new CLogicGMParty(this);
				m_aLoginGMParty.Create();
			}

            //委托任务模块
            if (m_aLogicDelegation == null)
            {
                m_aLogicDelegation = new CLogicDelegation(this);
                // Delegation logic precedes the dungeon logic, which is the next block and the
                // first one built without this module.
                m_aLogicDelegation.Create();
            }

            //副本模块
            if (m_aLogicDungeon == null)
            {
                // Unlike most subsystems, the dungeon logic is built without a reference to this
                // module.
                m_aLogicDungeon = new CLogicDungeon();
                m_aLogicDungeon.Create();
            }

            //古董模块
            if (m_aLogicAntique == null)
            {
                m_aLogicAntique = new CLogicAntique(this);
                m_aLogicAntique.Create();
            }

            //脚本模块
            if (m_aLogicScript == null)
            {
                m_aLogicScript = new CLogicScript(this);
                m_aLogicScript.Create();
            }

            //成就模块
            if (m_aLogicAchievement == null)
            {
                m_aLogicAchievement = new CLogicAchievement(this);
                // Achievement logic follows the script logic. Like most subsystems here, it is
                // given this module and nothing else.
                m_aLogicAchievement.Create();
            }

            //坐骑模块
            if (m_aLogicMount == null)
            {
                m_aLogicMount = new CLogicMount(this);
                m_aLogicMount.Create();
            }

            //徽章模块
            if (m_aLogicStamp == null)
            {
                m_aLogicStamp = new CLogicStamp(this);
                m_aLogicStamp.Create();
            }


            //天梯模块
            if (m_aLogicLadder == null)
            {
                m_aLogicLadder = new CLogicLadder(this);
                m_aLogicLadder.Create();
            }

            //仙翼模块
            if (m_aLogicBackWing == null)
            {
                m_aLogicBackWing = new CLogicBackWing(this);
                m_aLogicBackWing.Create();
            }


            //计时器模块
            if (m_aLogicTimer == null)
            {
                // The timer logic gets Master instead of this module, unlike its neighbours.
                m_aLogicTimer = new CLogicTimer(Master);
                m_aLogicTimer.Create();
            }

            //红点模块
            if (m_aLogicRedPoint == null)
            {
                m_aLogicRedPoint = new CLogicRedPoint(this);
                // Red point logic is built after the timer logic. It runs Create before this
                // method reaches the dragon, samsara, transmigration, exploration and honor
                // blocks.
                m_aLogicRedPoint.Create();
            }

            //龙脉夺宝模块
            if (m_DragonLogic == null)
            {
                m_DragonLogic = new CLogicDragonTeamManager(this);
                // The dragon team manager is stored in m_DragonLogic. The dragon group messages
                // registered further down go to this module's own handlers, not to this object.
                m_DragonLogic.Create();
            }

            //轮回模块
            if (SamsaraLogic == null)
            {
                // The guard reads the SamsaraLogic property, but the assignment goes to
                // m_aSamsara. A null check on the property stops the rebuild only while it
                // reflects this field.
                m_aSamsara = new CLogicSamsara(this);
                // Create is called on the field itself. It therefore runs on the instance just
                // constructed, whatever the SamsaraLogic property returns.
                m_aSamsara.Create();

            }

            //转职模块
            if (TransmigrationLogic == null)
            {
                // As with the samsara logic, the check reads TransmigrationLogic and the
                // assignment goes to m_aTransmigration.
                m_aTransmigration = new CLogicTransmigration(this);
                m_aTransmigration.Create();

            }

            // 远征探索模块
            if(ExplorationLogic == null)
            {
                // The check reads ExplorationLogic and the assignment goes to m_LogicExploration.
                m_LogicExploration = new CLogicExploration(this);
                m_LogicExploration.Create();
            }

			//等级称号模块
			if (HonorLogic == null)
			{
				// The check reads HonorLogic and the assignment goes to m_aLogicHornor.
				m_aLogicHornor = new CLogicHonor(this);
				// Create is called through m_aLogicHornor, the same field that was just assigned,
				// not through HonorLogic.
				m_aLogicHornor.Create();
			}

            //跟随模块
            if (m_aLogicFollow == null)
            {
                m_aLogicFollow = new CLogicFollow(this);
                // Follow logic is built before pet logic. When m_aLogicFollow.Create runs, this
                // method has not yet reached the pet block.
                m_aLogicFollow.Create();
            }

            //宠物模块
            if(m_aLogicPet == null)
            {
                m_aLogicPet = new CLogicPet(this);
                // Pet logic comes right after follow logic, so the follow logic already exists
                // from this method when its Create runs.
                m_aLogicPet.Create();
            }

            //仙盟运送模块
            if (m_aLogicUnionDragonVein == null)
            {
                m_aLogicUnionDragonVein = new CLogicUnionDragonVein(this);
                m_aLogicUnionDragonVein.Create();
            }

            //集市模块
            if (m_aLogicCommercialize == null)
            {
                m_aLogicCommercialize = new CLogicCommercialize(this);
                m_aLogicCommercialize.Create();
            }

            //改角色模块
            if (m_aLogicRoleChangeCareer == null)
            {
                m_aLogicRoleChangeCareer = new CLogicRoleChangeCareer(this);
                m_aLogicRoleChangeCareer.Create();
            }

            //修仙有礼
            if (m_aLogicGift == null)
            {
                m_aLogicGift = new CLogicGift(this);
                m_aLogicGift.Create();
            }

            //星宿
            if(m_aAstrotech == null)
            {
                m_aAstrotech = new CLogicAstrotech(this);
                m_aAstrotech.Create();
            }

            //四象神兽
            if(m_aSaintbeast == null)
            {
                m_aSaintbeast = new CLogicSaintbeast(this);
                m_aSaintbeast.Create();
            }

            //瑞兽系统
            if (m_aLogicNationalTreasure == null)
            {
                m_aLogicNationalTreasure = new CLogicNationalTreasure(this);
                // The national treasure logic comes between the saintbeast and top grade blocks
                // and has no subscription wired here.
                m_aLogicNationalTreasure.Create();
            }

            //天榜系统
            if(m_aLogicTopGrade == null)
            {
                m_aLogicTopGrade = new CLogicTopGrade(this);
                m_aLogicTopGrade.Create();
            }

            //试炼模块
            if(m_aLogicTrial == null)
            {
                m_aLogicTrial = new CLogicTrial(this);
                m_aLogicTrial.Create();
            }

            if (m_aLogicNewTrial == null)
            {
                m_aLogicNewTrial = new CLogicNewTrial(this);
                // The new trial logic is built right after m_aLogicTrial. When its Create runs,
                // this method has already built the trial logic. The two use separate fields and
                // separate guards.
                m_aLogicNewTrial.Create();
            }

            if (m_aLogicProfession == null)
            {
                m_aLogicProfession = new CLogicProfession(this);
                // The profession logic is the last subsystem built before the operate activity's
                // Create, which has no guard.
                m_aLogicProfession.Create();
            }

            //运营活动
            LogicOperateActivity.Create();

            //勋章活动
            if (m_LogicMedal == null)
            {
                m_LogicMedal = new CLogicMedal(this);
                // The medal logic and the union medal logic below have separate fields and guards.
                // One can exist without the other if a constructor throws partway through.
                m_LogicMedal.Create();
            }

            //帮派勋章
            if(m_LogicUnionMedal == null)
            {
                m_LogicUnionMedal = new ClogicUnionMedal(this);
                m_LogicUnionMedal.Create();
            }

            //仙羽系统
            if (m_aLogicWing == null)
            {
                // The wing logic is built without a reference to this module, like the dungeon
                // logic.
                m_aLogicWing = new CLogicWing();
                m_aLogicWing.Create();
            }

            //世界BOSS
            if (m_aLogicWorldBoss == null)
            {
                m_aLogicWorldBoss = new CLogicWorldBoss(this);
                // By the time the world boss logic is built, the field boss logic has been in
                // place since near the start of this method.
                m_aLogicWorldBoss.Create();
            }

            //模板系统
            if(m_aLogicTemplateSys == null)
            {
                m_aLogicTemplateSys = new CLogicTemplateSystem(this);
                m_aLogicTemplateSys.Create();
            }
            
            //装备突破
            if(m_aLogicEquipBreakThrough == null)
            {
                m_aLogicEquipBreakThrough = new CLogicEquipBreakThrough(this);
                m_aLogicEquipBreakThrough.Create();
            }

            //离线游戏
            if (m_aLogicOffLineGame == null)
            {
                m_aLogicOffLineGame = new CLogicOffLineGame(this);
                m_aLogicOffLineGame.Create();
            }

            //藏宝图 藏宝阁
            if(m_aLogicBuriedTreasure == null)
            {
                m_aLogicBuriedTreasure = new CLogicBuriedTreasure(this);
                m_aLogicBuriedTreasure.Create();
            }

            //聚宝阁
            if (LogicLuckCat == null)
            {
                // Here the property itself is both tested and assigned.
                LogicLuckCat = new CLogicLuckCat(this);
                // Create is reached through the LogicLuckCat getter. It therefore runs on whatever
                // that getter returns right after the assignment.
                LogicLuckCat.Create();
            }

            // 十六字真言
            if (Logic16Word == null)
            {
                Logic16Word = new CLogic16Word(this);
                // As with LogicLuckCat, both the test and the Create call go through the
                // Logic16Word property, not through a field.
                Logic16Word.Create();
            }
            
            // 兵佣系统
            if(m_LogicBingYong == null)
            {
                m_LogicBingYong = new CLogicBingYong(this);
                // BingYong logic is built here, before the m_followPet block further down. On that
                // later block, this method has already built it.
                m_LogicBingYong.Create();
            }
			//单人战
			if (m_LogicSoloWar== null)
			{
				m_LogicSoloWar= new CLogicSoloWar(this);
				// Solo war logic and the solo boss logic further down are separate subsystems with
				// their own fields and guards.
				m_LogicSoloWar.Create();
			}


            //个人副本
            if (m_aLogicPersonalDungeon == null)
            {
                // The personal dungeon logic is also built without a reference to this module.
                m_aLogicPersonalDungeon = new CLogicPersonalDungeon();
                m_aLogicPersonalDungeon.Create();
            }
    
            if (m_LogicOperateExtend == null)
            {
                // The public LogicOperateExtend property reads this field directly, so it reflects
                // whatever this block stores.
                m_LogicOperateExtend = new CLogicOperateExtend(this);
                m_LogicOperateExtend.Create();
            }
            

            // 佣兵足迹
            if(m_LogicFootMark == null)
            {
                m_LogicFootMark = new CLogicFootMark(this);
                // LogicFootMark reads m_LogicFootMark directly, so callers of the property get the
                // instance stored here.
                m_LogicFootMark.Create();
            }

            //活动节日
            if (m_LogicActivityFestival == null)
            {
                m_LogicActivityFestival = new CLogicActivityFestival(this);
                // Festival logic is built before the snowman logic. When m_snowMan.Create runs,
                // this method has already built the festival logic.
                m_LogicActivityFestival.Create();
            }

            if (m_LogicFaQi == null)
            {
                m_LogicFaQi = new CLogicFaQi(this);
                // LogicFaQi returns m_LogicFaQi, the field assigned in this block.
                m_LogicFaQi.Create();
            }

            //挖宝
            if (m_LogicRaidersLostArk == null)
            {
                m_LogicRaidersLostArk = new CLogicRaidersLostArk(this);
                // The LogicRaidersLostArk property reads this field directly.
                m_LogicRaidersLostArk.Create();
            }

            // 酒馆系统
            if(m_LogicAdverisement == null)
            {
                m_LogicAdverisement = new CLogicAdverisement(this);
                // LogicAdverisement reads m_LogicAdverisement, which this block assigns before
                // calling Create.
                m_LogicAdverisement.Create();
            }

            //新月卡系统
            if (m_NewMouthCard == null)
            {
                m_NewMouthCard = new CLogicNewMouthCard(this);
                // The new month card logic is exposed through LogicNewMouthCard, which reads
                // m_NewMouthCard directly.
                m_NewMouthCard.Create();
            }

            //雪人节日目
            if (m_snowMan == null)
            {
                m_snowMan = new CLogicSnowMan(this);
                // The LogicSnowMan property reads m_snowMan, the field set here.
                m_snowMan.Create();
            }

            // 跟随宠物 包含兵佣
            if (m_followPet == null)
            {
                m_followPet = new CLogicFollowPet(this);
                // LogicFollowPet returns this field. When its Create runs, this method has already
                // built m_LogicBingYong further up.
                m_followPet.Create();
            }

            //BOSS单挑
            if (m_soloBoss == null)
            {
                m_soloBoss = new CLogicSoloBoss(this);
                // The LogicSoloBoss property reads m_soloBoss directly.
                m_soloBoss.Create();
            }

            if (m_Popularize == null)
            {
                m_Popularize = new CLogicPopularize(this);
                // m_Popularize is created just before the CreateOverseas call. When CreateOverseas
                // runs, this method has already built it.
                m_Popularize.Create();
            }
            //华语推广
            CreateOverseas();

            //香火争夺
            if(m_FlagCapture == null)
            {
                m_FlagCapture = new CLogicFlagCapture(this);
                // Flag capture and rank activity are the last guarded subsystems before the mini
                // window opens. LogicFlagCapture and LogicRankActivity read these two fields.
                m_FlagCapture.Create();
            }

            //通用排行活动
            if(m_RnakActivity == null)
            {
                m_RnakActivity = new CLogicRankActivity(this);
                // The rank activity field is m_RnakActivity, the name the LogicRankActivity
                // property reads.
                m_RnakActivity.Create();
            }
            // The mini window opens after every subsystem above exists. It opens before CLogicUi
            // is created and before any server handler is registered.
            UIMiniWindow.Open();

            // CLogicUi is the last subsystem built in Create, after the mini window is already
            // open.
            if (m_iLogicUi == null)
            {
                // When m_iLogicUi.Create runs, this method has already built every other subsystem
                // it handles. The welfare logic is the exception: only
                // InitLogicAfterCreateRoleInfo builds it.
                m_iLogicUi = new CLogicUi(this);
                m_iLogicUi.Create();
            }

            //### 网络消息注册开始

            // 活动倒计时
            ATPackage.Instance.RegistResponseCallback<re.SCountdown1148>(1148, HandleShowCountdown);
            //魔塔
            ATPackage.Instance.RegistResponseCallback<re.BDemonTowerOccupyWarFlag1141>((int)ProtocolId.Server.BDemonTowerOccupyWarFlag1141, HandleBDemonTowerOccupyWarFlag);
            // The handler registrations come after every subsystem is built, so a message
            // delivered through them finds the subsystem fields already set.
            ATPackage.Instance.RegistResponseCallback<re.SDemonTowerSettlement1147>((int)ProtocolId.Server.SDemonTowerSettlement1147, HandleDemonTowerResult);
            // Each registration binds one server protocol id to one handler. The id is the
            // ProtocolId.Server member cast to int, and in every line here that member has the
            // same name as the message type argument, for example BChangeSceneMsg93 with
            // ProtocolId.Server.BChangeSceneMsg93.
            ATPackage.Instance.RegistResponseCallback<re.BChangeSceneMsg93>((int)ProtocolId.Server.BChangeSceneMsg93, HandleChangeScene);
            ATPackage.Instance.RegistResponseCallback<re.SAlertMsg41>((int)ProtocolId.Server.SAlertMsg41, HandleAlertMsg);
            ATPackage.Instance.RegistResponseCallback<re.BPlayInterfaceEffectMsg441>((int)ProtocolId.Server.BPlayInterfaceEffectMsg441, HandlePlayInterfaceEffectMsg);
            // Coin data arrives under two ids: 151 goes to HandleRoleCoinInfoInit and 189 goes to
            // HandleRoleCoinInfoUpdate.
            ATPackage.Instance.RegistResponseCallback<re.SRoleCoinInfoInitMsg151>((int)ProtocolId.Server.SRoleCoinInfoInitMsg151, HandleRoleCoinInfoInit);
            ATPackage.Instance.RegistResponseCallback<re.SCoinNumUpdateMsg189>((int)ProtocolId.Server.SCoinNumUpdateMsg189, HandleRoleCoinInfoUpdate);
            ATPackage.Instance.RegistResponseCallback<re.SSendCombatPowerInfoUpdate148>((int)ProtocolId.Server.SSendCombatPowerInfoUpdate148, HandleGSUpdate);
            ATPackage.Instance.RegistResponseCallback<re.BSysSpriteSayTextMsg211>((int)ProtocolId.Server.BSysSpriteSayTextMsg211, HandleNMHeadChatDialog);
            ATPackage.Instance.RegistResponseCallback<re.SSendInterestListMsg240>((int)ProtocolId.Server.SSendInterestListMsg240, HandleInterestListMsg);
            ATPackage.Instance.RegistResponseCallback<re.SUpdateInterestMsg244>((int)ProtocolId.Server.SUpdateInterestMsg244, HandleInterestUpdate);
            ATPackage.Instance.RegistResponseCallback<re.SAddNewInterestMsg245>((int)ProtocolId.Server.SAddNewInterestMsg245, HandleInterestAdd);
            ATPackage.Instance.RegistResponseCallback<re.BPlayInterfaceAnimMsg497>((int)ProtocolId.Server.BPlayInterfaceAnimMsg497, HandlePlayAnimationEffectMsg);
            ATPackage.Instance.RegistResponseCallback<re.SModifyCurrSkillCdMsg543>((int)ProtocolId.Server.SModifyCurrSkillCdMsg543, HandleModifyCurrSkillCdMsg);
            // Skill data arrives under several separate ids in this block (310, 514, 512, 510,
            // 377, 376, 382, 387, 379 and 694), and each id has its own handler.
            ATPackage.Instance.RegistResponseCallback<re.SRoleSkillUpdateMsg310>((int)ProtocolId.Server.SRoleSkillUpdateMsg310, HandleUpdateSkillInfo);
            ATPackage.Instance.RegistResponseCallback<re.SAddSkillResultMsg514>((int)ProtocolId.Server.SAddSkillResultMsg514, HandleSAddSkillResult);
            ATPackage.Instance.RegistResponseCallback<re.SChangeToMonsterResultMsg1320>((int)ProtocolId.Server.SChangeToMonsterResultMsg1320, HandleSChangeToMonsterResultMsg);
            ATPackage.Instance.RegistResponseCallback<re.SRemoveSkillResultMsg512>((int)ProtocolId.Server.SRemoveSkillResultMsg512, HandleSRemoveSkillResultMsg);
            ATPackage.Instance.RegistResponseCallback<re.SChangeSkillPositionResultMsg510>((int)ProtocolId.Server.SChangeSkillPositionResultMsg510, HandleChangeSkillPositionResult);
            ATPackage.Instance.RegistResponseCallback<re.SSkillArmsOpenMsg377>((int)ProtocolId.Server.SSkillArmsOpenMsg377, HandleUpdateSkillArm);
            ATPackage.Instance.RegistResponseCallback<re.SSkillUpLevelResultMsg376>((int)ProtocolId.Server.SSkillUpLevelResultMsg376, HandleUpdateOneSkillInfo);
            ATPackage.Instance.RegistResponseCallback<re.SSkillHexagramOpenMsg382>((int)ProtocolId.Server.SSkillHexagramOpenMsg382, HandleOpenSkillHexa);
            ATPackage.Instance.RegistResponseCallback<re.SSkillHexagramsUseResultMsg387>((int)ProtocolId.Server.SSkillHexagramsUseResultMsg387, HandleHexaActive);
            ATPackage.Instance.RegistResponseCallback<re.SSkillUseArmResultMsg379>((int)ProtocolId.Server.SSkillUseArmResultMsg379, HandleUseArmResult);
            ATPackage.Instance.RegistResponseCallback<re.SCleanGuidMapSkill694>((int)ProtocolId.Server.SCleanGuidMapSkill694, HandleSCleanGuidMapSkill694);
            // Login to the battle server, leaving it, and the game server login that follows a
            // leave form one sequence. The switch-to-battle-server message further down belongs to
            // the same sequence.
            ATPackage.Instance.RegistResponseCallback<re.SBattleServerLogin503>((int)ProtocolId.Server.SBattleServerLogin503, HandleBattleServerLoginResult);

            ATPackage.Instance.RegistResponseCallback<re.SBattleServerLeaveMsg504>((int)ProtocolId.Server.SBattleServerLeaveMsg504, HandleLeaveBattleServer);
            ATPackage.Instance.RegistResponseCallback<re.SLoginAfterLeaveBattleResult508>((int)ProtocolId.Server.SLoginAfterLeaveBattleResult508, HandleLoginGameServerResult);

            // The scene-entry reply is registered together with the change-scene broadcast and the
            // change-scene-finished result. All three feed the same scene flow, so these
            // subscriptions need to stay together.
            ATPackage.Instance.RegistResponseCallback<re.SResponseRoleEnterSceneMsg15>((int)ProtocolId.Server.SResponseRoleEnterSceneMsg15, HandleMsgEnterSceneReturn);
            // The role property message 540 is not one of the three scene messages described
            // above, although it is registered among them.
            ATPackage.Instance.RegistResponseCallback<re.SUpdateRolePropByTypeMsg540>((int)ProtocolId.Server.SUpdateRolePropByTypeMsg540, HandleRolePropAccumulate);

            ATPackage.Instance.RegistResponseCallback<re.SSwitchToBattleServerMsg616>((int)ProtocolId.Server.SSwitchToBattleServerMsg616, HandleSwitchToBattleServer);

            ATPackage.Instance.RegistResponseCallback<re.SSendGameAutoStateMsg637>((int)ProtocolId.Server.SSendGameAutoStateMsg637, HandleGameSettingState);
            // Red point init 665 is bound to this module's HandleInitRedPoint, not to a method of
            // m_aLogicRedPoint.
            ATPackage.Instance.RegistResponseCallback<re.SRedPointMsg665>((int)ProtocolId.Server.SRedPointMsg665, HandleInitRedPoint);
            ATPackage.Instance.RegistResponseCallback<re.SUpdateFengShuiLevelExpMsg1384>((int)ProtocolId.Server.SUpdateFengShuiLevelExpMsg1384,HandleSUpdateFengShuiLevelExpMsg);
            ATPackage.Instance.RegistResponseCallback<re.SSendLoginNoticeMsg678>((int)ProtocolId.Server.SSendLoginNoticeMsg678, HandleLoginNotice);
            ATPackage.Instance.RegistResponseCallback<re.SUseAllDoubleExpResultMsg704>((int)ProtocolId.Server.SUseAllDoubleExpResultMsg704, UseDoubleExpItemDownMsg);

            // Six title messages are bound in a row: list 722, equip 724, timeout-or-add 726, red
            // info 736, sworn title 933 and level-up result 2421.
            ATPackage.Instance.RegistResponseCallback<re.STitleListMsg722>((int)ProtocolId.Server.STitleListMsg722, HandleTitleListInfo);
            ATPackage.Instance.RegistResponseCallback<re.STitleEquipMsgResult724>((int)ProtocolId.Server.STitleEquipMsgResult724, HandleTitleStateChange);
            ATPackage.Instance.RegistResponseCallback<re.STitleOverTimeOrAddMsgResult726>((int)ProtocolId.Server.STitleOverTimeOrAddMsgResult726, HandleTitleInfoChange);
            ATPackage.Instance.RegistResponseCallback<re.STitleRedInfoMsg736>((int)ProtocolId.Server.STitleRedInfoMsg736, HandleTitleInfoRedPointChange);
            ATPackage.Instance.RegistResponseCallback<re.SUpdateSwornTitle933>((int)ProtocolId.Server.SUpdateSwornTitle933, HandleUpdateSwornTitleInfo);
            ATPackage.Instance.RegistResponseCallback<re.SUpTitleLvResultMsg2421>((int)ProtocolId.Server.SUpTitleLvResultMsg2421, HandleTittleUpLevelResult);
			// The camp selection result 445 goes to HandleMsgSelectCampResult. The registration
			// does not touch SelectedCampID or LastCamp.
			ATPackage.Instance.RegistResponseCallback<re.SRoleSelectCampResult445>((int)ProtocolId.Server.SRoleSelectCampResult445, HandleMsgSelectCampResult);
            ATPackage.Instance.RegistResponseCallback<re.SUpdateHealthPoolMsg764>((int)ProtocolId.Server.SUpdateHealthPoolMsg764, HandleSUpdateHealthPoolMsg764);
            ATPackage.Instance.RegistResponseCallback<re.SShowBoxItemMsg940>((int)ProtocolId.Server.SShowBoxItemMsg940, HandleSShowBoxItemMsg940);
            // The change-scene-finished result 954 is bound here, apart from the scene-entry reply
            // and the change-scene broadcast registered earlier.
            ATPackage.Instance.RegistResponseCallback<re.SChangeSceneOkResultMsg954>((int)ProtocolId.Server.SChangeSceneOkResultMsg954, HandleChangeSceneFinish);
            // This is a C# event, not a message registration. Because it sits outside any guard,
            // every call of Create adds another OnDeviceLevelChange entry to the event.
            PerformanceDeviceManager.GetInstance().EventLevelChange += OnDeviceLevelChange;
            // The charge reply, the VIP exp refresh, the recharge info and the recharge success
            // handlers all follow here. Each one is bound to its own message id.
            ATPackage.Instance.RegistResponseCallback<re.SRoleRechargeResultMsg1076>((int)ProtocolId.Server.SRoleRechargeResultMsg1076, HandleReqChargeInfo);
            ATPackage.Instance.RegistResponseCallback<re.SVIPExpRefreshMsg1181>((int)ProtocolId.Server.SVIPExpRefreshMsg1181, HandleChangeRoleVIPinfo);
            ATPackage.Instance.RegistResponseCallback<re.SRechargeInfoMsg1178>((int)ProtocolId.Server.SRechargeInfoMsg1178, ReciveTheMsg1178);
            ATPackage.Instance.RegistResponseCallback<re.SRechargeSuccessMsg1197>((int)ProtocolId.Server.SRechargeSuccessMsg1197, ReciveTheSRechargeSuccessMsg1197);
            // The first recharge state update 1306 sits with the recharge group. The first
            // recharge countdown 2532 is bound separately further down.
            ATPackage.Instance.RegistResponseCallback<re.SUpdateFirstRechargeInfoMsg1306>((int)ProtocolId.Server.SUpdateFirstRechargeInfoMsg1306, OnUpdateFirstRechargeState);
            ATPackage.Instance.RegistResponseCallback<re.BRoleChangeAvatarToOtherSpriteMsg1386>((int)ProtocolId.Server.BRoleChangeAvatarToOtherSpriteMsg1386, HandleRoleChangeAvatarToOtherSpriteMsg);
            // Dragon group info 1406 and dragon group exp 1540 go to this module's handlers, not
            // to m_DragonLogic.
            ATPackage.Instance.RegistResponseCallback<re.SMyDragonGroupMajorInfoMsg1406>((int)ProtocolId.Server.SMyDragonGroupMajorInfoMsg1406, HandleSMyDragonGroupMajorInfoMsg1406);
            ATPackage.Instance.RegistResponseCallback<re.SUpdateDragonGroupExpMsg1540>((int)ProtocolId.Server.SUpdateDragonGroupExpMsg1540, HandleSUpdateDragonGroupExpMsg1540);
            // Phone sell gift info 1522 and the buy result 1524 are bound as a pair, each to its
            // own handler.
            ATPackage.Instance.RegistResponseCallback<re.SSendPhoneSellGiftMsg1522>((int)ProtocolId.Server.SSendPhoneSellGiftMsg1522, OnRecievePhoneSellMsg);
            ATPackage.Instance.RegistResponseCallback<re.SBuyPhoneSellGift1524>((int)ProtocolId.Server.SBuyPhoneSellGift1524, OnRecieveBuyPhoneSellResult);
            ATPackage.Instance.RegistResponseCallback<re.SSendPeakProintInfoMsg1504>((int)ProtocolId.Server.SSendPeakProintInfoMsg1504, HandlePeakPointInfo);
            ATPackage.Instance.RegistResponseCallback<re.SRoleChangeNameResultMsg1556>((int)ProtocolId.Server.SRoleChangeNameResultMsg1556, HandleChangeRoleName);
            ATPackage.Instance.RegistResponseCallback<re.SRspUpdateGuideInfo1778>((int)ProtocolId.Server.SRspUpdateGuideInfo1778, HandleUpdateAppInfo);
            ATPackage.Instance.RegistResponseCallback<re.SMakePeakLight1779>((int)ProtocolId.Server.SMakePeakLight1779, HandleUpdateAppState);

            // The skill-arm slot, upgrade, fuse, light-up and decompose results are registered as
            // one block. The slot-info and skill-bag-info messages after them complete the same
            // feature.
            ATPackage.Instance.RegistResponseCallback<re.SRequestAddSlotPositionItemIdResultMsg1791>((int)ProtocolId.Server.SRequestAddSlotPositionItemIdResultMsg1791, HandelAddSlotPositionItemIdResultMsg);
            ATPackage.Instance.RegistResponseCallback<re.SRequestUpLevelArmResultMsg1793>((int)ProtocolId.Server.SRequestUpLevelArmResultMsg1793, HandleUpLevelArmResultMsg);
            ATPackage.Instance.RegistResponseCallback<re.SRequestFuseArmResultMsg1795>((int)ProtocolId.Server.SRequestFuseArmResultMsg1795, HandleFuseArmResultMsg);
            ATPackage.Instance.RegistResponseCallback<re.SRequestLightUpByTypeResultMsg1797>((int)ProtocolId.Server.SRequestLightUpByTypeResultMsg1797, HandleLightUpByTypeResultMsg);
            ATPackage.Instance.RegistResponseCallback<re.SRequestEecomposeArmResultMsg1801>((int)ProtocolId.Server.SRequestEecomposeArmResultMsg1801, HandleEecomposeArmResultMsg);
            
            ATPackage.Instance.RegistResponseCallback<re.SSkillArmSlotInfoMsg1802>((int)ProtocolId.Server.SSkillArmSlotInfoMsg1802, HandleSkillArmSlotInfoMsg);
            ATPackage.Instance.RegistResponseCallback<re.SSkillBagInfoMsg1803>((int)ProtocolId.Server.SSkillBagInfoMsg1803, HandleSkillBagInfoMsg);

            // The job change condition info 1984 and the job change result 1899 go to two methods
            // of this module, not to m_aTransmigration.
            ATPackage.Instance.RegistResponseCallback<re.STurnJobConditionInfoMsg1984>((int)ProtocolId.Server.STurnJobConditionInfoMsg1984, HandleTurnJobInfo);
            ATPackage.Instance.RegistResponseCallback<re.STurnJobResultMsg1899>((int)ProtocolId.Server.STurnJobResultMsg1899, HandleTurnJobResult);

            ATPackage.Instance.RegistResponseCallback<re.SOneKeySweepMsg2043>((int)ProtocolId.Server.SOneKeySweepMsg2043, HandleOneKeySweepInfo);
            
            ATPackage.Instance.RegistResponseCallback<re.SGetNormalTranscriptResultMsg2329>((int)ProtocolId.Server.SGetNormalTranscriptResultMsg2329, HandleNormalTranscriptResult);
            
            // The first recharge countdown 2532 is bound apart from the first recharge state
            // message 1306 in the recharge group.
            ATPackage.Instance.RegistResponseCallback<re.SFirstRechargeCountdown2532>((int)ProtocolId.Server.SFirstRechargeCountdown2532, HandleSFirstRechargeCountdown2532);

            //头像框和聊天气泡
            ATPackage.Instance.RegistResponseCallback<re.SHeadFrameOverTimeOrAddMsgResult2714>((int)ProtocolId.Server.SHeadFrameOverTimeOrAddMsgResult2714, HandleSHeadFrameOverTimeOrAddMsgResult2714);	// 头像框获取 增加消失
            ATPackage.Instance.RegistResponseCallback<re.SResponeHeadFrameList2716>((int)ProtocolId.Server.SResponeHeadFrameList2716, HandleSResponeHeadFrameList2716);	// 头像框列表
            ATPackage.Instance.RegistResponseCallback<re.SChatPopOverTimeOrAddMsgResult2718>((int)ProtocolId.Server.SChatPopOverTimeOrAddMsgResult2718, HandleSChatPopOverTimeOrAddMsgResult2718);	// 气泡获取 增加消失
            ATPackage.Instance.RegistResponseCallback<re.SResponeChatPopList2720>((int)ProtocolId.Server.SResponeChatPopList2720, HandleSResponeChatPopList2720);					// 气泡列表
            ATPackage.Instance.RegistResponseCallback<re.SHeadFrameEquipMsgResult2723>((int)ProtocolId.Server.SHeadFrameEquipMsgResult2723, HandleSHeadFrameEquipMsgResult2723);		// 头像框装备
            ATPackage.Instance.RegistResponseCallback<re.SChatPopEquipMsgResult2725>((int)ProtocolId.Server.SChatPopEquipMsgResult2725, HandleSChatPopEquipMsgResult2725);			// 聊天气泡装备

            // The skill plan messages are registered as a group: plan update, position change,
            // hexagram plan use and the full plan list.
            ATPackage.Instance.RegistResponseCallback<re.SUpdateSkillPlanMsg2729>((int)ProtocolId.Server.SUpdateSkillPlanMsg2729, HandleSUpdateSkillPlanMsg2729);
            ATPackage.Instance.RegistResponseCallback<re.SChangeSkillPlanPositionResultMsg2731>((int)ProtocolId.Server.SChangeSkillPlanPositionResultMsg2731, HandleSChangeSkillPlanPositionResultMsg2731);
            ATPackage.Instance.RegistResponseCallback<re.SSkillHexagramsPlanUseResultMsg2733>((int)ProtocolId.Server.SSkillHexagramsPlanUseResultMsg2733, HandleSSkillHexagramsPlanUseResultMsg2733);
            ATPackage.Instance.RegistResponseCallback<re.SRoleSkillPlanMsg2734>((int)ProtocolId.Server.SRoleSkillPlanMsg2734, HandleSRoleSkillPlanMsg2734);

            //新版VIP 领取VIP日常礼包
            ATPackage.Instance.RegistResponseCallback<re.SVIPDailyReward1184>((int)ProtocolId.Server.SVIPDailyReward1184, HandleSVIPDailyReward1184);
            
            //### 网络消息注册结束

        }

        /// <summary>
        /// The welfare logic is built here, not in Create, because it is meant to start once the
        /// role info exists. The null check makes repeated calls build it only once.
        /// </summary>
        private void InitLogicAfterCreateRoleInfo()
        {
            //福利
            if (m_aLogicWelfare == null)
            {
                // Until this method runs, m_aLogicWelfare is not built here, unlike the fields
                // Create builds, so code that reads it must allow for null. The method is private,
                // so only this class can start the build.
                m_aLogicWelfare = new CLogicWelfare(this);
                // As in Create, the field is set before m_aLogicWelfare.Create runs. If that
                // Create throws, the field stays set and a later call does not retry it.
                m_aLogicWelfare.Create();
            }

        }
        #endregion
    }
}
