/*
 * Holds the gameplay module's UI logic objects behind properties, and most of them build their
 * object on the first read and return that same cached instance afterwards. In the common shape,
 * the getter tests a private backing field for null and constructs the logic object into it, then
 * returns the field. The constructor is given this module, nothing, or the module held by
 * CGameMaster.Instance, depending on the getter. A few members depart from that shape:
 * MyUiSamsaraBossLogic only returns its field and never creates one, and M_uiQuickBuyItemLogic
 * calls Close on its cached object on every read after the first. ChapterStart can also be
 * overwritten through a setter, and UICommonNotice and UIMiniWindow forward to Master and yield
 * null when Master is null. None of the getters clears a backing field, so a cached object is
 * rebuilt only if something sets its field back to null.
 */
using RENLABEX.Ui;

namespace RENLABEX.Game
{//游戏玩法模块
    public partial class CMoudlePlay : IMoudle
    {//ui组件
        /// <summary>
        /// The first read builds the trusteeship logic with this module as its owner and stores it,
        /// and every later read returns that same object. Anything the object keeps internally
        /// therefore carries over between uses instead of starting fresh.
        /// </summary>
        public UiUnionDragonVeinTerritoryTrusteeshipLogic UiUnionDragonVeinTerritoryTrusteeshipLogic
        {
            get
            {
                // The null test is the only guard. The field starts null, so construction happens
                // on the first read and happens again only if the field is later set back to null.
                if (m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic == null)
                {
                    m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic = new UiUnionDragonVeinTerritoryTrusteeshipLogic(this);
                }
                return m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic;
            }
        }

        /// <summary>
        /// Same build-once shape as the trusteeship getter. A reference taken from this property
        /// now is the same instance a caller will receive from it later.
        /// </summary>
        public UiUnionDragonVeinSignUpInfoLogic UiUnionDragonVeinSignUpInfoLogic
        {
            get
            {
                if (m_uiUiUnionDragonVeinSignUpInfoLogic == null)
                {
                    m_uiUiUnionDragonVeinSignUpInfoLogic = new UiUnionDragonVeinSignUpInfoLogic(this);
                }
                return m_uiUiUnionDragonVeinSignUpInfoLogic;
            }
        }

        /// <summary>
        /// The property name does not match its type or its backing field
        /// m_uiPeakLevelAddPointLogic. All three refer to the one object, which is built on the
        /// first read with this module.
        /// </summary>
        public UiPeakLevelAddPointLogic UiPeakLevelAddPropertyPoint
        {
            get
            {
                if (m_uiPeakLevelAddPointLogic == null)
                {
                    m_uiPeakLevelAddPointLogic = new UiPeakLevelAddPointLogic(this);
                }
                return m_uiPeakLevelAddPointLogic;
            }
        }
        /// <summary>
        /// The mall logic is created at first access rather than when the module starts. The cost
        /// of its constructor, and any side effects it has, therefore fall on whichever caller
        /// reads this property first.
        /// </summary>
        public UiMallLogic UIMallLogic
        {
            get
            {
                if (m_uiMallLogic == null)
                {
                    m_uiMallLogic = new UiMallLogic(this);
                }
                return m_uiMallLogic;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this getter never constructs anything and returns whatever
        /// m_uiSamsaraBossLogic currently holds. That value stays null until some code assigns the
        /// field, so every caller must handle a null result.
        /// </summary>
        public UiSamsaraBossLogic MyUiSamsaraBossLogic
        {
            get
            {
                return m_uiSamsaraBossLogic;
            }
        }
        /// <summary>
        /// Reading this property has a side effect after the first time. On the first read the
        /// field is null, so the object is constructed and returned without being closed. On the
        /// second and every later read, construction is skipped and Close() is called on the cached
        /// object before it is returned. A caller that reads the property twice in one flow, for
        /// example once to open and once to fill in data, closes the window in between. Taking the
        /// reference once and reusing it avoids that.
        /// </summary>
        public UiQuickBuyItemLogic M_uiQuickBuyItemLogic
        {
            get
            {
                if (m_uiQuickBuyItemLogic == null)
                {
                    // The owner passed here comes from the CGameMaster singleton, not from this.
                    // The first read therefore needs CGameMaster.Instance to be set, and if
                    // Instance is null this line throws a NullReferenceException.
                    m_uiQuickBuyItemLogic = new UiQuickBuyItemLogic(CGameMaster.Instance.MoudlePlay);
                }
                else
                {
                    // Close runs before the return, so every read after the first hands back an
                    // instance that has just been closed.
                    m_uiQuickBuyItemLogic.Close();
                }
                return m_uiQuickBuyItemLogic;
            }
        }
        /// <summary>
        /// The backing field m_uiBecomeStrongLogic is named differently from the property. The
        /// object is still constructed once with this module and then reused.
        /// </summary>
        public UiBecomeStrongerLogic UiBecomeStrongerLogic
        {
            get
            {
                if (m_uiBecomeStrongLogic == null)
                {
                    m_uiBecomeStrongLogic = new UiBecomeStrongerLogic(this);
                }
                return m_uiBecomeStrongLogic;
            }
        }
        /// <summary>
        /// The property name speaks of win or lose, but the object built is a
        /// UiDragonVeinResultLogic. It is created on the first read with this module and is kept in
        /// m_uiWinOrLoseResultLogic.
        /// </summary>
        public UiDragonVeinResultLogic WinOrLoseResultLogic
        {
            get
            {
                if (m_uiWinOrLoseResultLogic == null)
                {
                    m_uiWinOrLoseResultLogic = new UiDragonVeinResultLogic(this);
                }
                return m_uiWinOrLoseResultLogic;
            }
        }
        /// <summary>
        /// The cache is the member ModelAppraceLogic, whose name differs from this property only in
        /// its suffix. Reading ModelAppraceLogic directly before this getter has run yields null.
        /// </summary>
        public ModelAppearanceLogic ModelApprace
        {
            get
            {
                if (ModelAppraceLogic == null)
                {
                    ModelAppraceLogic = new ModelAppearanceLogic(this);
                }
                return ModelAppraceLogic;
            }
        }
        /// <summary>
        /// Like the quick-buy getter, this builds its object with the module from
        /// CGameMaster.Instance, so the first read needs that singleton to be non-null. There is no
        /// Close call here, and later reads return the cached countdown logic unchanged.
        /// </summary>
        public UiCountDownLogic UICountDownLogic
        {
            get
            {
                if (m_uiCountDownLogic == null)
                {
                    m_uiCountDownLogic = new UiCountDownLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_uiCountDownLogic;
            }
        }

        /// <summary>
        /// The backing field repeats Ui in its name. The object is constructed once with this
        /// module and then returned as is.
        /// </summary>
        public UiInstanceRecordNoticeLogic InstanceRecordNoticeLogic
        {
            get
            {
                if (m_uiUiInstanceRecordNoticeLogic == null)
                {
                    m_uiUiInstanceRecordNoticeLogic = new UiInstanceRecordNoticeLogic(this);
                }
                return m_uiUiInstanceRecordNoticeLogic;
            }
        }

        /// <summary>
        /// The object is built with no argument, so this getter gives the teach apply list no
        /// reference to this module. Its construction also does not depend on the state of the
        /// module.
        /// </summary>
        public UiUnionTeachApplyListLogic TeachApplyListLogic
        {
            get
            {
                if (m_uiTeachApplyListLogic == null)
                {
                    m_uiTeachApplyListLogic = new UiUnionTeachApplyListLogic();
                }
                return m_uiTeachApplyListLogic;
            }
        }

        /// <summary>
        /// This one is also constructed without arguments. After the first read it stays in
        /// m_uiUiUnionTeachingLogic for reuse.
        /// </summary>
        public UiUnionTeachingLogic UnionTeachingLogic
        {
            get
            {
                if (m_uiUiUnionTeachingLogic == null)
                {
                    m_uiUiUnionTeachingLogic = new UiUnionTeachingLogic();
                }
                return m_uiUiUnionTeachingLogic;
            }
        }


        /// <summary>
        /// The refining logic gets this module as its owner on the first read. Until then no
        /// refining object exists, and the field is null.
        /// </summary>
        public UiRefiningLogic RefiningLogic
        {
            get
            {
                if (m_uiUiRefiningLogic == null)
                {
                    m_uiUiRefiningLogic = new UiRefiningLogic(this);
                }
                return m_uiUiRefiningLogic;
            }
        }

        /// <summary>
        /// The shop logic follows the same create-on-first-read rule. Two callers that read this
        /// property share one instance, and with it any selection or page state that object keeps.
        /// </summary>
        public UiShopLogic ShopLogic
        {
            get
            {
                if (m_uiUiShopLogic == null)
                {
                    m_uiUiShopLogic = new UiShopLogic(this);
                }
                return m_uiUiShopLogic;
            }
        }

        /// <summary>
        /// The dungeon first-open logic is constructed with this module once and returned unchanged
        /// afterwards.
        /// </summary>
        public UiDungeonFirstOpenLogic DungeonFirstOpenLogic
        {
            get
            {
                if (m_uiUiDungeonFirstOpenLogic == null)
                {
                    m_uiUiDungeonFirstOpenLogic = new UiDungeonFirstOpenLogic(this);
                }
                return m_uiUiDungeonFirstOpenLogic;
            }
        }

        /// <summary>
        /// The head notice window logic is built on demand with this module and cached in
        /// m_uiUiNoticeWindowRoleHeadLogic.
        /// </summary>
        public UiNoticeWindowRoleHeadLogic NoticeWindowRoleHeadLogic
        {
            get
            {
                if (m_uiUiNoticeWindowRoleHeadLogic == null)
                {
                    m_uiUiNoticeWindowRoleHeadLogic = new UiNoticeWindowRoleHeadLogic(this);
                }
                return m_uiUiNoticeWindowRoleHeadLogic;
            }
        }

        /// <summary>
        /// The equipment strengthen logic is created once with this module, so opening the screen
        /// repeatedly reuses the same object.
        /// </summary>
        public UiEquipStrengthenLogic EquipStrengthenLogic
        {
            get
            {
                if (m_uiUiEquipStrengthenLogic == null)
                {
                    m_uiUiEquipStrengthenLogic = new UiEquipStrengthenLogic(this);
                }
                return m_uiUiEquipStrengthenLogic;
            }
        }

        public UiCommonNoticeEffectLogic CommonNoticeEffectLogic//通用左下角图文ui逻辑
        {
            get
            {
                // The backing field carries an m_a prefix instead of m_ui. The pattern is
                // unchanged: test for null, construct with this module, return the field.
                if (m_aUiCommonNoticeEffectLogic == null)
                {
                    m_aUiCommonNoticeEffectLogic = new UiCommonNoticeEffectLogic(this);
                }
                return m_aUiCommonNoticeEffectLogic;
            }
        }

        /// <summary>
        /// The part jewel logic is built on the first read with this module and cached in
        /// m_uiUIPartJewelLogic.
        /// </summary>
        public UIPartJewelLogic PartJewelLogic
        {
            get
            {
                if (m_uiUIPartJewelLogic == null)
                {
                    m_uiUIPartJewelLogic = new UIPartJewelLogic(this);
                }
                return m_uiUIPartJewelLogic;
            }
        }
        /// <summary>
        /// The jewel combine logic is a separate cached object from PartJewelLogic, so state held
        /// in one is not visible through the other.
        /// </summary>
        public UIJewelCombineLogic JewelCombineLogic
        {
            get
            {
                if (m_UIJewelCombineLogic == null)
                {
                    m_UIJewelCombineLogic = new UIJewelCombineLogic(this);
                }
                return m_UIJewelCombineLogic;
            }
        }
        /// <summary>
        /// Despite its m_ prefix this is a public property, and its backing field is _aUiTeamList.
        /// The team list logic is built once with this module.
        /// </summary>
        public UiTeamListLogic m_aUiTeamList                          //队伍列表
        { 
            get 
            {
                if (_aUiTeamList == null)
                {
                    _aUiTeamList = new UiTeamListLogic(this);
                }
                return _aUiTeamList; 
            } 
        }
        /// <summary>
        /// This is the only getter here with a setter. Assigning an object replaces the cache, and
        /// assigning null makes the next read build a fresh UiChapterStartLogic. For example, if
        /// the property is set to null, the next read finds the field null, creates a new instance
        /// with this module, stores it and returns it.
        /// </summary>
        public UiChapterStartLogic ChapterStart//章节开场动画
        {
            get
            {
                if (m_aUiChapterStartLogic == null)
                {
                    m_aUiChapterStartLogic = new UiChapterStartLogic(this);
                }
                return m_aUiChapterStartLogic;
            }
            // The setter performs no check and stores whatever value it is given, including null.
            set { m_aUiChapterStartLogic = value; }
        }
        /// <summary>
        /// The QTE button window logic is created at first use with this module and reused on every
        /// read that follows.
        /// </summary>
        public UiQTEbuttonWindowLogic QTEbuttonWindowLogic//QTE
        {
            get
            {
                if (m_uiQTEbuttonWindowLogic == null)
                {
                    m_uiQTEbuttonWindowLogic = new UiQTEbuttonWindowLogic(this);
                }
                return m_uiQTEbuttonWindowLogic;
            }
        }

        /// <summary>
        /// The jump-over logic gets the same treatment: the first read constructs it with this
        /// module, and later reads return the stored object.
        /// </summary>
        public UiJumpOverLogic JumpOverLogic//跳过
        {
            get
            {
                if (m_uiJumpOverLogic == null)
                {
                    m_uiJumpOverLogic = new UiJumpOverLogic(this);
                }
                return m_uiJumpOverLogic;
            }
        }
        /// <summary>
        /// The boss film logic is kept in m_UiBossFilmLogic, whose prefix uses a capital U, unlike
        /// most fields here.
        /// </summary>
        public UiBossFilmLogic BossFilmLogic              //boss动画
        {
            get
            {
                if (m_UiBossFilmLogic == null)
                {
                    m_UiBossFilmLogic = new UiBossFilmLogic(this);
                }
                return m_UiBossFilmLogic;
            }
        }
        /// <summary>
        /// The common list window logic is built once with this module. Every caller shares that
        /// one list window object.
        /// </summary>
        public UiCommonListWindowLogic CommonListWindowLogic
        {
            get
            {
                if (m_aCommonListWindowLogic == null)
                {
                    m_aCommonListWindowLogic = new UiCommonListWindowLogic(this);
                }
                return m_aCommonListWindowLogic;
            }
        }
        /// <summary>
        /// The heraldry detail window logic is created with this module when first read and cached
        /// in m_aDetailHeraldryWindowLogic.
        /// </summary>
        public UiDetailHeraldryWindowLogic DetailHeraldryWindowLogic  //铠甲预览
        {
            get
            {
                if (m_aDetailHeraldryWindowLogic == null)
                {
                    m_aDetailHeraldryWindowLogic = new UiDetailHeraldryWindowLogic(this);
                }
                return m_aDetailHeraldryWindowLogic;
            }
        }
        /// <summary>
        /// The common rank list logic is a single shared instance, so every screen that reads this
        /// property works with the same object.
        /// </summary>
        public UiCommonRankListLogic CommonRankListLogic                //通用排行榜UI
        {
            get
            {
                if (m_uiCommonRankListLogic == null)
                {
                    m_uiCommonRankListLogic = new UiCommonRankListLogic(this);
                }
                return m_uiCommonRankListLogic;
            }
        }

        /// <summary>
        /// The rank explain window logic is held apart from CommonRankListLogic. Creating one does
        /// not create the other.
        /// </summary>
        public UiRankExplainWindowLogic RankExplainWindowLogic          //通用排行榜说明UI
        {
            get
            {
                if (m_uiRankExplainWindowLogic == null)
                {
                    m_uiRankExplainWindowLogic = new UiRankExplainWindowLogic(this);
                }
                return m_uiRankExplainWindowLogic;
            }
        }
        /// <summary>
        /// The function table window logic is constructed with this module on the first read and
        /// stored in m_uiUiFunctiontableWindow.
        /// </summary>
        public UiFunctiontableWindowLogic FunctiontableWindow             //功能列表UI
        {
            get
            {
                if (m_uiUiFunctiontableWindow == null)
                {
                    m_uiUiFunctiontableWindow = new UiFunctiontableWindowLogic(this);
                }
                return m_uiUiFunctiontableWindow;
            }
        }
        /// <summary>
        /// The NPC task list logic is built on demand with this module and then reused.
        /// </summary>
        public UiNpcTaskListLogic NpcTaskListLogic                        //NPC任务列表UI
        {
            get
            {
                if (m_aNpcTaskListLogic == null)
                {
                    m_aNpcTaskListLogic = new UiNpcTaskListLogic(this);
                }
                return m_aNpcTaskListLogic;
            }
        }
        /// <summary>
        /// The big NPC talk logic is cached on its own, separately from NpcTalkBigTwoUi and
        /// NpcTalkSmallUi.
        /// </summary>
        public UiNpcTalkBigLogic NpcTalkBigUi                             //Npc对话大窗口
        {
            get
            {
                if (m_aNpcTalkBigUi == null)
                {
                    m_aNpcTalkBigUi = new UiNpcTalkBigLogic(this);
                }
                return m_aNpcTalkBigUi;
            }
        }
        /// <summary>
        /// This second big talk window is a distinct object from NpcTalkBigUi. It has its own
        /// cache, and it is built with this module the first time it is read.
        /// </summary>
        public UiNpcTalkBigTwoLogic NpcTalkBigTwoUi
        {
            get
            {
                if (m_aNpcTalkBigTwoUi == null)
                {
                    m_aNpcTalkBigTwoUi = new UiNpcTalkBigTwoLogic(this);
                }
                return m_aNpcTalkBigTwoUi;
            }
        }
        /// <summary>
        /// The small NPC talk logic is created with this module on the first read and then returned
        /// unchanged.
        /// </summary>
        public UiNpcTalkSmallLogic NpcTalkSmallUi                         //Npc对话小窗口
        { 
            get
            {
                if (m_aNpcTalkSmallUi == null)
                {
                    m_aNpcTalkSmallUi = new UiNpcTalkSmallLogic(this);
                }
                return m_aNpcTalkSmallUi;
            } 
        }

        /// <summary>
        /// The blocker logic is constructed without arguments, so this getter passes it no
        /// reference to this module.
        /// </summary>
        public UiNpcTalkBlockerLogic NpcTalkBlockerLogic                  //对话面板界面拦截器
        {
            get
            {
                if (m_aNpcTalkBlockerLogic == null)
                {
                    m_aNpcTalkBlockerLogic = new UiNpcTalkBlockerLogic();
                }
                return m_aNpcTalkBlockerLogic;
            }
        }
        /// <summary>
        /// The team objectives logic is built once with this module and cached in
        /// m_aTeamObjectivesLogic.
        /// </summary>
        public UiTeamObjectivesLogic TeamObjectivesLogic                //队伍目标
        {
            get
            {
                if (m_aTeamObjectivesLogic == null)
                {
                    m_aTeamObjectivesLogic = new UiTeamObjectivesLogic(this);
                }
                return m_aTeamObjectivesLogic;
            }
        }

        /// <summary>
        /// The ladder sports logic follows the same create-once rule with this module as its owner.
        /// </summary>
        public UiLadderSportsLogic LadderSportsLogic                      //角斗场
        {
            get
            {
                if (m_aLadderSportsLogic == null)
                {
                    m_aLadderSportsLogic = new UiLadderSportsLogic(this);
                }
                return m_aLadderSportsLogic;
            }
        }
        /// <summary>
        /// The union voice setting logic is constructed with no arguments, unlike most of its union
        /// neighbours, which receive this module.
        /// </summary>
        public UiUnionVoiceSettingLogic UnionVoiceSettingLogic          //公会语音设置
        {
            get
            {
                if (m_aUnionVoiceSettingLogic == null)
                {
                    m_aUnionVoiceSettingLogic = new UiUnionVoiceSettingLogic();
                }
                return m_aUnionVoiceSettingLogic;
            }
        }

        /// <summary>
        /// The demon tower logic receives this module, while its pop-tips and result companions
        /// below are built without arguments.
        /// </summary>
        public UiDemonTowerLogic DemontowerLogic
        {
            get
            {
                if (m_aDemonTowerLogic == null)
                {
                    m_aDemonTowerLogic = new UiDemonTowerLogic(this);
                }
                return m_aDemonTowerLogic;
            }
        }
        /// <summary>
        /// The pop-tips logic is created with no arguments and is cached independently of
        /// DemontowerLogic.
        /// </summary>
        public UiDemonTowerPopTipsLogic DemontowerPopTipsLogic
        {
            get
            {
                if (m_aDemonTowerPopTipsLogic == null)
                {
                    m_aDemonTowerPopTipsLogic = new UiDemonTowerPopTipsLogic();
                }
                return m_aDemonTowerPopTipsLogic;
            }
        }
        /// <summary>
        /// The result logic is also constructed without arguments. Reading it does not require
        /// DemontowerLogic to exist.
        /// </summary>
        public UiDemonTowerResultLogic DemontowerResultLogic
        {
            get
            {
                if (m_aDemonTowerResultLogic == null)
                {
                    m_aDemonTowerResultLogic = new UiDemonTowerResultLogic();
                }
                return m_aDemonTowerResultLogic;
            }
        }
        /// <summary>
        /// The main motoring window logic is built with this module on the first read and kept in
        /// m_aUiMainMotoringWindowLogic.
        /// </summary>
        public UiMainMotoringWindowLogic MainMotoringWindowLogic           //怪物入侵UI
        {
            get
            {
                if (m_aUiMainMotoringWindowLogic == null)
                {
                    m_aUiMainMotoringWindowLogic = new UiMainMotoringWindowLogic(this);
                }
                return m_aUiMainMotoringWindowLogic;
            }
        }
        /// <summary>
        /// The UiGuideLogic object is stored in the field named m_aUiEffectManagerLogic. Any code
        /// that reads or resets that field is working with this guide logic.
        /// </summary>
        public UiGuideLogic UIGuideLogic                   //引导   
        {
            get
            {
                if (m_aUiEffectManagerLogic == null)
                {
                    m_aUiEffectManagerLogic = new UiGuideLogic(this);
                }
                return m_aUiEffectManagerLogic;
            }
        }

        /// <summary>
        /// The bag logic is created once with this module. Its backing field is named
        /// m_uiBagLogicLogic.
        /// </summary>
        public UiBagLogic UIBagLogic                 //背包UI
        {
            get 
            {
                if (m_uiBagLogicLogic == null)
                {
                    m_uiBagLogicLogic = new UiBagLogic(this);
                }
                return m_uiBagLogicLogic;
            }
        }
        /// <summary>
        /// The appraisal tips logic is built with this module on demand and reused on later reads.
        /// </summary>
        public UiAppraisalTispLogic AppraisalTispLogic //弹出鉴定界面
        {
            get
            {
                if (m_uiAppraisalTispLogic == null)
                {
                    m_uiAppraisalTispLogic = new UiAppraisalTispLogic(this);
                }
                return m_uiAppraisalTispLogic;
            }
        }
        /// <summary>
        /// The all appraisa logic is cached in m_uiUiAllAppraisaLogic. It is separate from the tips
        /// logic above and the identify logic below.
        /// </summary>
        public UiAllAppraisaLogic AllAppraisaLogic     //物品鉴定界面
        {
            get
            {
                if (m_uiUiAllAppraisaLogic == null)
                {
                    m_uiUiAllAppraisaLogic = new UiAllAppraisaLogic(this);
                }
                return m_uiUiAllAppraisaLogic;
            }
        }
        /// <summary>
        /// The all identify logic is constructed with this module once, and then the same object is
        /// returned on every later read.
        /// </summary>
        public UiAllIdentifyLogic AllIdentifyLogic //装备鉴定界面
        {
            get
            {
                if (m_uiUiAllIdentifyLogic == null)
                {
                    m_uiUiAllIdentifyLogic = new UiAllIdentifyLogic(this);
                }
                return m_uiUiAllIdentifyLogic;
            }
        }
        public UiMonsterInfoTipLogic MonsterTipLogic               //怪物信息tip界面
        {
            // When the field is null, the assignment inside the parentheses stores the new object
            // and yields it. Otherwise the field is returned as it is. The behaviour matches the
            // if-based getters.
            get { return m_uiMonsterTipLogic ?? (m_uiMonsterTipLogic = new UiMonsterInfoTipLogic(this)); }
        }

        /// <summary>
        /// The item message box logic is built with this module and kept for reuse.
        /// </summary>
        public UiMessageBoxWithItemLogic MessageBoxWithItemLogic       //带物品显示场景
        {
            get
            {
                if (m_uiMessageBoxWithItemLogic == null)
                {
                    m_uiMessageBoxWithItemLogic = new UiMessageBoxWithItemLogic(this);
                }
                return m_uiMessageBoxWithItemLogic;
            }
        }

        /// <summary>
        /// This logic object receives no constructor argument, so building it does not touch this
        /// module.
        /// </summary>
        public UiAheadDownloadLogic UIAheaddownloadLogic                //开始游戏前下载界面
        {
            get 
            {
                if (m_uiAheadDownloadLogic == null)
                {
                    m_uiAheadDownloadLogic = new UiAheadDownloadLogic();
                }
                return m_uiAheadDownloadLogic;
            }
        }
        public UiJoyStickLogic UIJoyStick           //摇杆UI
        {
            // The joystick logic is created on first access with this module and cached in
            // m_uiJoyStick.
            get { 
                if (m_uiJoyStick == null)
                {
                    m_uiJoyStick = new UiJoyStickLogic(this);
                }
                return m_uiJoyStick;
            }
        }
        /// <summary>
        /// The main window logic is a single instance built with this module. Every read returns
        /// that same object.
        /// </summary>
        public UiMainWndLogic UIMainWnd            //主界面底部栏
        {
            get
            {
                if (m_uiMainWnd == null)
                {
                    m_uiMainWnd = new UiMainWndLogic(this);
                }
                return m_uiMainWnd;
            }
        }
        /// <summary>
        /// The mini chat logic is constructed once with this module and then reused.
        /// </summary>
        public UiMiniChatLogic UIMiniChat         //游戏中聊天UI
        {
            get
            {
                if (m_uiMiniChat == null)
                {
                    m_uiMiniChat = new UiMiniChatLogic(this);
                }
                return m_uiMiniChat;
            }
        }
        /// <summary>
        /// The main skill logic follows the same create-once rule, with this module passed as its
        /// owner.
        /// </summary>
        public UiMainSkillLogic UIMainSkill      //主角技能
        {
            get
            {
                if (m_uiMainSkill == null)
                {
                    m_uiMainSkill = new UiMainSkillLogic(this);
                }
                return m_uiMainSkill;
            }
        }
        /// <summary>
        /// The sprite status tips logic is built on the first read with this module and stored in
        /// m_uiSpriteStatusTips.
        /// </summary>
        public UiSpriteStatusTipsLogic UiSpriteStatusTips      //怪物状态lab
        {
            get
            {
                if (m_uiSpriteStatusTips == null)
                {
                    m_uiSpriteStatusTips = new UiSpriteStatusTipsLogic(this);
                }
                return m_uiSpriteStatusTips;
            }
        }
        /// <summary>
        /// The combo logic is created with this module the first time it is needed. Later reads
        /// return it unchanged.
        /// </summary>
        public UiComboLogic UICombo        //连击特效
        {
            get
            {
                if (m_uiCombo == null)
                {
                    m_uiCombo = new UiComboLogic(this);
                }
                return m_uiCombo;
            }
        }
        /// <summary>
        /// The street effect logic is constructed once with this module and cached in
        /// m_uiStreetEffect.
        /// </summary>
        public UiStreetEffectLogic UIStreetEffect                      //场景全局特效
        {
            get
            {
                if (m_uiStreetEffect == null)
                {
                    m_uiStreetEffect = new UiStreetEffectLogic(this);
                }
                return m_uiStreetEffect;
            }
        }

        /// <summary>
        /// The level animation logic is created on demand with this module and kept in
        /// m_uiLevelAniLogic.
        /// </summary>
        public UiLevelAniLogic UILevelAni         //升级动画
        {
            get
            {
                if (m_uiLevelAniLogic == null)
                {
                    m_uiLevelAniLogic = new UiLevelAniLogic(this);
                }
                return m_uiLevelAniLogic;
            }
        }
        /// <summary>
        /// The special item logic is built with this module on the first read and reused on every
        /// read that follows.
        /// </summary>
        public UiSpecialItemLogic UISpecialItem  //使用物品特效
        {
            get
            {
                if (m_uiSpecialItem == null)
                {
                    m_uiSpecialItem =new UiSpecialItemLogic(this);
                }
                return m_uiSpecialItem;
            }
        }

        /// <summary>
        /// The property is named UIRoamHeadInfo, but the object built is a UIRoamHeadInfoExLogic,
        /// created once with this module.
        /// </summary>
        public UIRoamHeadInfoExLogic UIRoamHeadInfo
        {
            get
            {
                if (m_uiRoamHeadInfo == null)
                {
                    m_uiRoamHeadInfo = new UIRoamHeadInfoExLogic(this);
                }
                return m_uiRoamHeadInfo;
            }
        }        
        /// <summary>
        /// This getter keeps no cache. Each read asks Master again, so the result follows whatever
        /// Master currently returns, and it is null whenever Master is null.
        /// </summary>
        public UiCommonNoticeLogic UICommonNotice    //获取通告
        {
            get
            {
                if (Master != null)
                {
                    return Master.UICommonNotice;
                }
                return null;
            }
        }
        /// <summary>
        /// This one is forwarded the same way as UICommonNotice. Callers get null rather than an
        /// exception when Master is not set.
        /// </summary>
        public UiMiniTxtWindowLogic UIMiniWindow
        {
            get
            {
                if (Master != null)
                {
                    return Master.UIMiniWindow;
                }
                return null;
            }
            
        }
        /// <summary>
        /// The instance info logic is built with this module when first read and cached in
        /// m_uiInstanceInfoLogic.
        /// </summary>
        public UiInstanceInfoLogic UIInstanceInfo           //副本信息UI
        {
            get
            {
                if (m_uiInstanceInfoLogic == null)
                {
                    m_uiInstanceInfoLogic = new UiInstanceInfoLogic(this);
                }
                return m_uiInstanceInfoLogic;
            }
        }

        /// <summary>
        /// The match cooldown confirm logic is constructed once with this module and returned
        /// unchanged on later reads.
        /// </summary>
        public UiInstanceMatchCDConfirmLogic UIInstanceMatchCDConfirm           // 匹配CD等待时间确认界面
        {
            get
            {
                if (m_uiInstanceMatchCDConfirmLogic == null)
                {
                    m_uiInstanceMatchCDConfirmLogic = new UiInstanceMatchCDConfirmLogic(this);
                }
                return m_uiInstanceMatchCDConfirmLogic;
            }
        }


        /// <summary>
        /// The menu logic is created on demand with this module. It is a separate object from
        /// UiMenuListLogic.
        /// </summary>
        public UiMenuLogic UIMenu
        {
            get
            {
                if (m_uiMenuLogic == null)
                {
                    m_uiMenuLogic = new UiMenuLogic(this);
                }
                return m_uiMenuLogic;
            }
        }


        /// <summary>
        /// The common main frame logic is built once with this module and then shared by every
        /// caller.
        /// </summary>
        public UiCommonMainFrameLogic UiCommonMainFrameLogic
        {
            get
            {
                if (m_uiCommonMainFrameLogic == null)
                {
                    m_uiCommonMainFrameLogic = new UiCommonMainFrameLogic(this);
                }
                return m_uiCommonMainFrameLogic;
            }
        }
        /// <summary>
        /// The dragon vein detail reward logic is created with this module on the first read.
        /// </summary>
        public UiDragonVeinDetailRewardLogic UIDragonVeinDetailReward         //龙脉战报详情   
        {
            get
            {
                if (m_uiDragonVeinDetailRewardLogic == null)
                {
                    m_uiDragonVeinDetailRewardLogic = new UiDragonVeinDetailRewardLogic(this);
                }
                return m_uiDragonVeinDetailRewardLogic;
            }
        }
        /// <summary>
        /// The backing field here is m_uiDragonVeinRankLogic, which drops the List part of the type
        /// name. The object is constructed once with this module.
        /// </summary>
        public UiDragonVeinRankListLogic UIDragonVeinRankList          //龙脉排行列表
        {
            get
            {
                if (m_uiDragonVeinRankLogic == null)
                {
                    m_uiDragonVeinRankLogic = new UiDragonVeinRankListLogic(this);
                }
                return m_uiDragonVeinRankLogic;
            }
        }
        /// <summary>
        /// The large map, the small map and the detailed map each have their own cache. Reading one
        /// never creates the others.
        /// </summary>
        public UiMapLogic UIMap               //大地图
        {
            get
            {
                if (m_uiMapLogic == null)
                {
                    m_uiMapLogic = new UiMapLogic(this);
                }
                return m_uiMapLogic;
            }
        }
        /// <summary>
        /// The small map logic is built with this module on first access and kept in
        /// m_uiMainSmallMapLogic.
        /// </summary>
        public UiMainSmallMapLogic UISmallMap                    //小地图
        {
            get
            {
                if (m_uiMainSmallMapLogic == null)
                {
                    m_uiMainSmallMapLogic = new UiMainSmallMapLogic(this);
                }
                return m_uiMainSmallMapLogic;
            }
        }
        /// <summary>
        /// The detailed map logic is constructed without arguments. Its field and its type both use
        /// the spelling Detial.
        /// </summary>
        public UiMainMapDetialLogic UIDetialMap     //详细地图
        {
            get
            {
                if (m_uiMainDetialMapLogic == null)
                {
                    m_uiMainDetialMapLogic = new UiMainMapDetialLogic();
                }
                return m_uiMainDetialMapLogic;
            }
        }
        /// <summary>
        /// The PvP aim list logic is created once with this module and reused after that.
        /// </summary>
        public UiPvpAimListLogic UIPvpAimList  //Pvp玩家选择
        {
            get
            {
                if (m_uiPvpAimListLogic == null)
                {
                    m_uiPvpAimListLogic = new UiPvpAimListLogic(this);
                }
                return m_uiPvpAimListLogic;
            }
        }

        /// <summary>
        /// The talent logic is built on demand with this module and cached in m_uiTalentLogic.
        /// </summary>
        public UiTalentLogic UiTalentLogic
        {
            get
            {
                if (m_uiTalentLogic == null)
                {
                    m_uiTalentLogic = new UiTalentLogic(this);
                }
                return m_uiTalentLogic;
            }
        }
        /// <summary>
        /// The skill upgrade logic and the skill hexagrams logic below keep separate caches, each
        /// built with this module.
        /// </summary>
        public UiSkillUpgradeLogic UiSkillUpgradeLogic
        {
            get
            {
                if (m_UiSkillUpgradeLogic == null)
                {
                    m_UiSkillUpgradeLogic = new UiSkillUpgradeLogic(this);
                }
                return m_UiSkillUpgradeLogic;
            }
        }
        public UiSkillHexagramsLogic UiSkillHexagramsLogic
        {
            get
            {
                if (m_UiSkillHexagramsLogic == null)
                {
                    m_UiSkillHexagramsLogic = new UiSkillHexagramsLogic(this);
                }
                return m_UiSkillHexagramsLogic;
            }
        }
        /// <summary>
        /// The divination logic is constructed once with this module when first read.
        /// </summary>
        public UiDivinationLogic UiDivinationLogic
        {
            get
            {
                if (m_uiDivinationLogic == null)
                {
                    m_uiDivinationLogic = new UiDivinationLogic(this);
                }
                return m_uiDivinationLogic;
            }
        }

        /// <summary>
        /// The property drops Label from its type name, UiReBirthCDLabelLogic. The object is built
        /// once with this module.
        /// </summary>
        public UiReBirthCDLabelLogic UiReBirthCDLogic
        {
            get
            {
                if (m_uiReBirthCDLogic == null)
                {
                    m_uiReBirthCDLogic = new UiReBirthCDLabelLogic(this);
                }
                return m_uiReBirthCDLogic;
            }
        }

        /// <summary>
        /// The backing field is spelled m_uiQuickUseLoic, and any other code touching this cache
        /// has to use that spelling.
        /// </summary>
        public UiQuickUseLogic UiQuickUseLogic
        {
            get 
            {
                if (m_uiQuickUseLoic == null)
                {
                    m_uiQuickUseLoic = new UiQuickUseLogic(this);
                } 
                return m_uiQuickUseLoic;
            }
        }

        /// <summary>
        /// The menu list logic is created with this module on the first read. It is independent of
        /// UIMenu.
        /// </summary>
        public UiMenuListLogic UiMenuListLogic
        {
            get
            {
                if (m_uiMenuListLogic == null)
                {
                    m_uiMenuListLogic = new UiMenuListLogic(this);
                }
                return m_uiMenuListLogic;
            }
        }

        /// <summary>
        /// The union member list logic is built once with this module and then reused.
        /// </summary>
        public UiUnionMemberListLogic UiUnionMemberListLogic
        {
            get
            {
                if (m_uiUnionMemberListLogic == null)
                {
                    m_uiUnionMemberListLogic = new UiUnionMemberListLogic(this);
                }
                return m_uiUnionMemberListLogic;
            }
        }

        /// <summary>
        /// The union list logic follows the same create-once rule with this module.
        /// </summary>
        public UiUnionListLogic UiUnionListLogic
        {
            get
            {
                if (m_uiUnionListLogic == null)
                {
                    m_uiUnionListLogic = new UiUnionListLogic(this);
                }
                return m_uiUnionListLogic;
            }
        }
        /// <summary>
        /// The union icon selection logic is constructed on demand with this module.
        /// </summary>
        public UiUnionSelectIconLogic UiUnionSelectIconLogic
        {
            get
            {
                if (m_uiUnionSelectIconLogic == null)
                {
                    m_uiUnionSelectIconLogic = new UiUnionSelectIconLogic(this);
                }
                return m_uiUnionSelectIconLogic;
            }
        }
        /// <summary>
        /// The property name says Notice, but the object created is a UiUnionNoticeInputLogic,
        /// built once with this module.
        /// </summary>
        public UiUnionNoticeInputLogic UiUnionNoticeLogic
        {
            get
            {
                if (m_uiUnionNoticeLogic == null)
                {
                    m_uiUnionNoticeLogic = new UiUnionNoticeInputLogic(this);
                }
                return m_uiUnionNoticeLogic;
            }
        }
        /// <summary>
        /// The property is named UiUnionMainFrameLogic, but it builds and returns a
        /// UiUnionOtherMainFrameLogic kept in m_uiUnionMainFrameLogic.
        /// </summary>
        public UiUnionOtherMainFrameLogic UiUnionMainFrameLogic
        {
            get
            {
                if (m_uiUnionMainFrameLogic == null)
                {
                    m_uiUnionMainFrameLogic = new UiUnionOtherMainFrameLogic(this);
                }
                return m_uiUnionMainFrameLogic;
            }
        }
        /// <summary>
        /// The voice record logic is created with this module on the first read and cached in
        /// m_uiVoiceRecordLogic.
        /// </summary>
        public UiChatVoiceRecordLogic VoiceRecordLogic
        {
            get
            {
                if (m_uiVoiceRecordLogic == null)
                {
                    m_uiVoiceRecordLogic = new UiChatVoiceRecordLogic(this);
                }
                return m_uiVoiceRecordLogic;
            }
        }
        /// <summary>
        /// The property says member apply list, but the type built is UiUnionApplyListLogic. There
        /// is one instance, created with this module.
        /// </summary>
        public UiUnionApplyListLogic UnionMemberApplyListLogic
        {
            get
            {
                if (m_uiUnionMemberApplyListLogic == null)
                {
                    m_uiUnionMemberApplyListLogic = new UiUnionApplyListLogic(this);
                }
                return m_uiUnionMemberApplyListLogic;
            }
        }

        /// <summary>
        /// The union invitation list logic is constructed once with this module and returned
        /// unchanged on later reads.
        /// </summary>
        public UiUnionInvitationListLogic UnionInvitationListLogic
        {
            get
            {
                if (m_uiUnionInvitationListLogic == null)
                {
                    m_uiUnionInvitationListLogic = new UiUnionInvitationListLogic(this);
                }
                return m_uiUnionInvitationListLogic;
            }
        }

        /// <summary>
        /// The union welcome logic is built on demand with this module.
        /// </summary>
        public UiUnionWelcomeLogic UnionWelcomeLogic
        {
            get
            {
                if (m_uiUnionWelcomeLogic == null)
                {
                    m_uiUnionWelcomeLogic = new UiUnionWelcomeLogic(this);
                }
                return m_uiUnionWelcomeLogic;
            }
        }

        /// <summary>
        /// The union escorting logic follows the same pattern and is cached in
        /// m_uiUnionEscortingLogic.
        /// </summary>
        public UiUnionEscortingLogic UnionEscortingLogic
        {
            get
            {
                if (m_uiUnionEscortingLogic == null)
                {
                    m_uiUnionEscortingLogic = new UiUnionEscortingLogic(this);
                }
                return m_uiUnionEscortingLogic;
            }
        }

        /// <summary>
        /// The pricing tip window logic is created once with this module and then reused.
        /// </summary>
        public UiCommonTipPricingWindowLogic CommonTipPricingWindowLogic
        {
            get
            {
                if (m_uiCommonTipPricingWindowLogic == null)
                {
                    m_uiCommonTipPricingWindowLogic = new UiCommonTipPricingWindowLogic(this);
                }
                return m_uiCommonTipPricingWindowLogic;
            }
        }
        /// <summary>
        /// The message box logic is constructed without arguments, so this getter hands it no
        /// module reference.
        /// </summary>
        public UiMessageBoxLogic UiMessageBoxLogic                    //普通消息提示界面
        {
            get 
            {
                if (m_uiMessageBoxLogic == null)
                {
                    m_uiMessageBoxLogic = new UiMessageBoxLogic();
                }
                
                return m_uiMessageBoxLogic;
            }
        }
        /// <summary>
        /// The union create logic is built with this module on the first read and returned as the
        /// same object afterwards.
        /// </summary>
        public UiUnionCreateLogic UiUnionCreateLogic                    //公会创建界面
        {
            get 
            {
                if (m_uiUnionCreateLogic == null)
                {
                    m_uiUnionCreateLogic = new UiUnionCreateLogic(this);
                }

                return m_uiUnionCreateLogic;
            }
        }
        /// <summary>
        /// The common select window logic is created once with this module and shared by all
        /// callers.
        /// </summary>
        public UiCommonSelectWindowLogic UiCommonSelectWindowLogic        //通用背包选择界面
        {
            get
            {
                if (m_uiCommonSelectWindowLogic == null)
                {
                    m_uiCommonSelectWindowLogic = new UiCommonSelectWindowLogic(this);
                }
                return m_uiCommonSelectWindowLogic;
            }
        }

        /// <summary>
        /// The common explain logic is constructed on demand with this module and cached in
        /// m_uiCommonExplainLogic.
        /// </summary>
        public UiCommonExplainLogic UICommonExplainLogic               //通用tip界面
        {
            get
            {
                if (m_uiCommonExplainLogic == null)
                {
                    m_uiCommonExplainLogic = new UiCommonExplainLogic(this);
                }
                return m_uiCommonExplainLogic;
            }
        }
        /// <summary>
        /// The common result effect logic is built once with this module. Repeated reads reuse it.
        /// </summary>
        public UiCommonResultEffectLogic UICommonResultEffectLogic      //通用结果提示
        {
            get
            {
                if (m_uiCommonResultEffectLogic == null)
                {
                    m_uiCommonResultEffectLogic = new UiCommonResultEffectLogic(this);
                }
                return m_uiCommonResultEffectLogic;
            }
        }
        /// <summary>
        /// The property name adds Invade, but the type is the plain UiSelectModelLogic. It is
        /// constructed once with this module.
        /// </summary>
        public UiSelectModelLogic UiInvadeSelectModelLogic             //副本进入模式选择界面
        {
            get
            {
                if (m_uiInvadeSelectModelLogic == null)
                {
                    m_uiInvadeSelectModelLogic = new UiSelectModelLogic(this);
                }
                return m_uiInvadeSelectModelLogic;
            }
        }
        /// <summary>
        /// The dungeon select logic is created on the first read with this module and kept in
        /// m_uiDungeonSelectLogic.
        /// </summary>
        public UiDungeonSelectLogic UIDungeonSelect                     //副本选择界面
        {
            get
            {
                if (m_uiDungeonSelectLogic == null)
                {
                    m_uiDungeonSelectLogic = new UiDungeonSelectLogic(this);
                }
                return m_uiDungeonSelectLogic;
            }
        }
        /// <summary>
        /// The currency tip logic is constructed with no arguments and cached after its first
        /// creation.
        /// </summary>
        public UiCurrencyTipLogic UiCurrencyTipLogic                    //点击货币图标提示
        {
            get
            {
                if (m_uiCurrencyTipLogic == null)
                {
                    m_uiCurrencyTipLogic = new UiCurrencyTipLogic();
                }
                return m_uiCurrencyTipLogic;
            }
        }
        /// <summary>
        /// The property is named UITask, but it returns the UiTaskListLogic, which is built once
        /// with this module.
        /// </summary>
        public UiTaskListLogic UITask            //任务界面的显示
        {
            get
            {
                if (m_uiTaskListLogic == null)
                {
                    m_uiTaskListLogic = new UiTaskListLogic(this);
                }
                return m_uiTaskListLogic;
            }
        }
        /// <summary>
        /// The item origin logic is created on demand with this module and reused on later reads.
        /// </summary>
        public UiQuickItemOriginLogic UiQuickItemOriginLogic
        {
            get
            {
                if (m_uiQuickItemOriginLogic == null)
                {
                    m_uiQuickItemOriginLogic = new UiQuickItemOriginLogic(this);
                }
                return m_uiQuickItemOriginLogic;
            }
        }
        /// <summary>
        /// The main notice logic is built once with this module. It is a separate object from the
        /// Master-provided UICommonNotice.
        /// </summary>
        public UiMainNoticeLogic UiMainNoticeLogic                 //系统消息UI
        {
            get
            {
                if (m_uiMainNoticeLogic == null)
                {
                    m_uiMainNoticeLogic = new UiMainNoticeLogic(this);
                }
                return m_uiMainNoticeLogic;
            }
        }
        /// <summary>
        /// The antique show logic is constructed with this module on the first read and cached in
        /// m_uiQuickAntiqueShowLogic.
        /// </summary>
        public UiQuickAntiqueShowLogic UiQuickAntiqueShowLogic //快捷古董显示
        {
            get
            {
                if (m_uiQuickAntiqueShowLogic == null)
                {
                    m_uiQuickAntiqueShowLogic = new UiQuickAntiqueShowLogic(this);
                }
                return m_uiQuickAntiqueShowLogic;
            }
      
        }
    }
}
