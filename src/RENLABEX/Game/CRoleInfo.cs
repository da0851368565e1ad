/*
 * Keeps the client-side state of the player's own character and pushes changes out to the rest of
 * the game. This includes identity, currencies, normal and peak levels and experience, a
 * per-category combat-power breakdown, titles, chat bubbles, head frames, and red-point checks for
 * skills, skill arms and hexagrams. Server data arrives through the Refresh, Set, Update and Init
 * methods, which overwrite the stored values first and then fire the matching public delegate
 * field. Many of them also call directly into systems reached through the CMoudlePlay given to the
 * constructor. CurrentLevelType compares RoleLevel with the configured max level, and the level,
 * experience and skill checks branch on its answer.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game.Manager;
using RENLABEX.Ui;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Game
{
    /// <summary>
    /// Built from a CLoginRoleInfo. The CMoudlePlay it receives is kept for the object's whole life
    /// and is the route to every other system this class refreshes, such as red points, popups,
    /// items, teams and the world.
    /// </summary>
    public class CRoleInfo
    {
        /// <summary>
        /// 当属性类别Gs变化的时候调用
        /// </summary>
        public Action<EGSType, int, int> OnTypeGSChanged;
        /// <summary>
        /// Values are cast straight to and from the server's integer combatPowerType, so the
        /// numbers must match the server's. The implicit members run from 0 (Totale) to 14
        /// (RoleLevel), and numbering then jumps to the explicit values.
        /// </summary>
        public enum EGSType
        {
            None = -1,
            Totale,                 //总Gs
            EquipFight,
            SkillLevelFight,
            CoatOfArmsFight,
            RubbleFight,         // 逆灵(元神)
            HonorFight,
            JewelFight,
            MountUpgrateFight,
            MountPartFight,     // 御剑
            PetFight,
            AntiqueFight,
            TitleFight,
            UnioinFight,
            TalentFight,
            RoleLevel,
            Astrotech = 17,
            NewUnionWarBattlePower = 20,
            HideTreasure = 22,  // 暗藏珍宝
            Fengshui16Word = 23,    //风水
            EightDiagram = 24,      // 周天八卦图
            Saintbeast = 26,    // 神兽
            OtherType = 99,
            RGST_EIGHT_DIAGRA = 100,
            HP8 = 101,
            Saint = 102,
            /// <summary>
            /// An alias of HideTreasure (22), just as FightValueAll is an alias of Totale (0).
            /// Because each pair shares one value, a switch over EGSType can hold only one case
            /// label for each pair.
            /// </summary>
            _collection = HideTreasure,
            ArenaPlayers = 104,
            FightValueAll = Totale,
        }
        /// <summary>
        /// The payload of the Function_Level_Upgrade message that RefreshRoleExpOrLevel dispatches
        /// on every call. When the call did not change the level, nOldLevel equals nNewLevel.
        /// </summary>
        public class CLevelUpgradeParamater
        {
            public int nOldLevel;
            public int nNewLevel;
        }
        /// <summary>
        /// Signature of EventRefreshGsValue, which receives the previous total first and the new
        /// total second.
        /// </summary>
        public delegate void DelegateGsValueRefresh(int nOldValue, int nNowGsValue);
        /// <summary>
        /// 巅峰等级属性加点
        /// </summary>
        public CPeakLevelAddProperty aPeakLevelAddProperty 
        {
            // Stays null until the first SetUpPeakLevelAddProperty call creates the object.
            // Callers must check for null before they use it.
            get { return m_aPeakLevelAddProperty; }
        }
        public delegate void DelegateGsValueRefreshForAstrotech(int nNowGsValue);

        public MyDragonGroupMajorInfo DragonGroupMajorInfo
        {
            get
            {
                return m_aDragonGroupMajorInfo;
            }

            set
            {
                m_aDragonGroupMajorInfo = value;
            }
        }

        /// <summary>
        /// Invoked by SetRoleFightByType when the combat-power type is 17 (EGSType.Astrotech). It
        /// receives only the new value, not the previous one.
        /// </summary>
        public DelegateGsValueRefreshForAstrotech EventRefreshGsValueForAstrotech = null;
        public delegate void DelegateGsValueRefreshForNewUnionWar(int nOldValue, int nNowGsValue);
        /// <summary>
        /// Invoked only while LogicNewUnionWar reports that the player is in a new union war
        /// battle, and only when the temporary GS value actually changed.
        /// </summary>
        public DelegateGsValueRefreshForNewUnionWar EventRefreshGsValueForNewUnionWar = null;
        /// <summary>
        /// Starts at -1 through m_nGsRankNum and is set only by SetRoleGsInfo, which also stores
        /// the transcend percentage.
        /// </summary>
        public int nGsRankNum { get { return m_nGsRankNum; } }
        public float floGsTranscendNum { get { return m_floGsTranscendNum; } }
        /// <summary>
        /// Stores both values and notifies no one. UI code has to read them again after this call.
        /// </summary>
        public void SetRoleGsInfo(int nGsRankNum, float floGsTranscendNum)
        {
            m_nGsRankNum = nGsRankNum;
            m_floGsTranscendNum = floGsTranscendNum;
        }
        /// <summary>
        /// Starts at -1 and is updated only through SetRoleLevelInfo.
        /// </summary>
        public int nLevelRankNum { get { return m_nLevelRankNum; } }
        public float floLevelTranscendNum { get { return m_floLevelTranscendNum; } }
        /// <summary>
        /// Like SetRoleGsInfo, this is a plain store with no event.
        /// </summary>
        public void SetRoleLevelInfo(int nLevelRankNum, float floLevelTranscendNum)
        {
            m_nLevelRankNum = nLevelRankNum;
            m_floLevelTranscendNum = floLevelTranscendNum;
        }

        /// <summary>
        /// Starts at -1 and is updated only by SetRolePeakLevelInfo.
        /// </summary>
        public int nPeakLevelRankNum { get { return m_nPeakLevelRankNum; } }
        public float floPeakLevelTranscendNum { get { return m_floPeakLevelTranscendNum; } }
        /// <summary>
        /// Stores the peak ranking pair and raises no notification.
        /// </summary>
        public void SetRolePeakLevelInfo(int nPeakLevelRankNum, float floPeakLevelTranscendNum)
        {
            m_nPeakLevelRankNum = nPeakLevelRankNum;
            m_floPeakLevelTranscendNum = floPeakLevelTranscendNum;
        }

        /*GS详细(CRoleFightInfo列表)*/
        private List<CRoleFightInfo> m_ltRoleFightInfo = new List<CRoleFightInfo>();
        //目前只有法宝需要做这个属性加成
        private MELRATRADictionary<int, CPropertyAccumulate> m_dicPropAccumulates = new MELRATRADictionary<int, CPropertyAccumulate>();
        /// <summary>
        /// 双倍经验券ID
        /// </summary>
        public int DoubleExpItemId = 50000036;

        /// <summary>
        /// The game module this role belongs to. The VIP setter, level-up handling, title notices
        /// and red-point checks all call through it. Many of those paths use it, or members such as
        /// LogicUi and LogicRedPoint, without a null check.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        private int m_nRoleId;
        private string m_strRoleName = "";
        private int m_nJobId;
        private E_Sex m_eSexType;
        /// <summary>
        /// The total combat power. The login record seeds it, and afterwards only RefreshGsValue
        /// changes it.
        /// </summary>
        private int m_nGsValue;
        /// <summary>
        /// The constructor overwrites the -1 defaults of m_nRoleLevel and m_nRolePeakLevel with the
        /// login record's values.
        /// </summary>
        private int m_nRoleLevel = -1;
        private int m_nRolePeakLevel = -1;
        /// <summary>
        /// Not set by the constructor, so it stays -1 until the first RefreshRoleExpOrLevel or
        /// RefreshRolePeakExpOrLevel supplies a real value.
        /// </summary>
        private int m_nRoleExp = -1;
        private int m_nRolePeakExp = -1;
        private int m_nHonorLevel = -1;
        /// <summary>
        /// Used as the key for the WeightToLevelData lookup in GetDoubleExpByNum and
        /// GetRoleNeedExpByNum. Until nWeight is assigned, those lookups are made with -1.
        /// </summary>
        private int m_nWeight = -1;//体重
        private int m_nNoBindGold;
        private int m_nGold;
        private int m_nSilver;
        private int m_nJade;
        private int m_nPhysical;
        private int m_nVitality;
        private int m_nPrestige;
        private int m_nHonor;
        private int m_nMedal;
        private int m_nContribution;
        private int m_nTalent;
        /// <summary>
        /// A public field. Writing it directly skips the refresh chain that the VipLevel setter
        /// runs when the level rises.
        /// </summary>
        public int m_nVipLevel;
        /// <summary>
        /// 市场显示的动态称号
        /// </summary>
        public int m_nTitleId ;
        /// <summary>
        /// Filled from the login record or from a title update, and set to null when the role's own
        /// title is released.
        /// </summary>
        public List<string> m_strTitleName;
        /// <summary>
        /// 象牙上显示的聊天框Id
        /// </summary>
        public int nChatPopId;
        /// <summary>
        /// 象牙上显示的头像框id
        /// </summary>
        public int nHeadFrameId;
        private int m_nEnergy;
        /// <summary>
        /// SetInterestList replaces this list whole, AddInterestInfo appends to it, and
        /// GetInterestInfoById searches it from the front.
        /// </summary>
        private List<CInterestInfo> m_ltInterestInfo = new List<CInterestInfo>();

        private int m_nFengShuiExp;
        private int m_nFengShuiLevel;
        /*幸运鸡蛋积分*/
        private int m_nLuckWheelCurrency;
        private int m_nArmEssence;
        private int m_nAcupointCurrency;
        private int m_nNewUnionWarInsideCurrency;
        private int m_nNewUnionWarOutsideCurrency;
        private int m_nNewUnionWarPersonalCurrency;
        private int m_nNewUnionWarTeamExp;

        private int m_nAmuletEquipEnergy;
        private int m_nUnionExchangeCoin;
        /// <summary>
        /// 无间大楼转盘积分
        /// </summary>
        private int m_nSelectWheelShopCoin;
        //神羽积分
        private int m_nSoulFeatherCoin;
        /// <summary>
        /// 双倍经验剩余秒数)
        /// *MELRATRA
        /// </summary>
        private int m_DoubleExp;
        //经验获取方式-普通0 双倍 超级
        public int m_ExpType;
        //上次周末获得的双倍经验值（本地计算）
        public int m_WeekLastDoubleExp;

        /// <summary>
        /// 当日已使用的双倍经验道具的数量，含买入+使用的
        /// </summary>
        private int m_DayUsedDoubleExpItem;

        //墓碑指令积分
        private int m_TombOrderCoin;

        private int m_nCamp;//1人类 2仙界 3魔界
        //战盟DKP
        private int m_Union_DKP;
        private int createRoleTime;

        /// <summary>
        /// 当前转职的最高阶段
        /// </summary>
        private int m_nCurrTurnJobGrade;
        /// <summary>
        /// 角色技能信息
        /// </summary>
        private CSkillInfo m_aSkillInfo;
        /// <summary>
        /// 当前生命池信息
        /// </summary>
        private HealthPoolInfo m_aBloodPoolInfo;
        private int vipExp;
        private CPeakLevelAddProperty m_aPeakLevelAddProperty;
        private MyDragonGroupMajorInfo m_aDragonGroupMajorInfo;

        /*升级特效*/
        private UiGsChangeLogic m_uiGsChangeLogic = null;
        /// <summary>
        /// Carries the experience gained up to the normal max level over to the next peak refresh,
        /// so a single animation can show both parts. RefreshRoleExpOrLevel sets it.
        /// RefreshRolePeakExpOrLevel uses it and clears it only when a listener is attached to
        /// EventRoleExpUpdate.
        /// </summary>
        private int m_nExpAdd = 0;
        /// <summary>
        /// 战力排名
        /// </summary>
        private int m_nGsRankNum = -1;
        /// <summary>
        /// 战力超越百分比
        /// </summary>
        private float m_floGsTranscendNum;
        /// <summary>
        /// 首冲信息
        /// </summary>
        public CRoleRechargeInfo mRechargeInfo = null;
        /// <summary>
        /// 等级排名
        /// </summary>
        private int m_nLevelRankNum = -1;
        /// <summary>
        /// 等级超越百分比
        /// </summary>
        public float m_floLevelTranscendNum = -1;
        /// <summary>
        /// 巅峰等级排名
        /// </summary>
        private int m_nPeakLevelRankNum = -1;
        /// <summary>
        /// 巅峰等级超越百分比
        /// </summary>
        private float m_floPeakLevelTranscendNum;

        public List<int> ltRoleTitleCanSeeIds;

        /// <summary>
        /// Filled lazily by the RoleBaseData getter the first time the job's row is found.
        /// </summary>
        private RoleBase m_aRoleBaseData;
        /// <summary>
        /// Fired by RefreshGsValue whenever the total changes, for rises and drops alike. It
        /// receives the old value, then the new one.
        /// </summary>
        public DelegateGsValueRefresh EventRefreshGsValue;
        public delegate void DelegateRoleExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp);
        public delegate void DelegateRolePeakExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp);
        public delegate void DelegateRoleFengShuiExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp);
        /// <summary>
        /// Each of these three events receives the old level, new level, old experience and new
        /// experience. They fire after the fields already hold the new values.
        /// </summary>
        public DelegateRoleExpOrLevelUpdate EventRoleExpOrLevelUpdate;
        public DelegateRolePeakExpOrLevelUpdate EventRolePeakExpOrLevelUpdate;
        public DelegateRoleFengShuiExpOrLevelUpdate EventRoleFengShuiExpOrLevelUpdate;

        /// <summary>
        /// Copies the login fields into this object. It also writes the sex and career into static
        /// ItemBaseData fields, so item code can read them globally. VIP level goes through the
        /// VipLevel setter. Since m_nVipLevel starts at 0, any positive vipLevel in the login
        /// record runs the setter's whole refresh chain while the object is being built, so
        /// m_iMoudlePlay.LogicUi must already exist.
        /// </summary>
        public CRoleInfo(CMoudlePlay iMoudlePlay, CLoginRoleInfo aInfo)
        {
            m_iMoudlePlay = iMoudlePlay;
            m_nRoleId = aInfo.roleId;
            m_strRoleName = aInfo.roleName;
            m_nJobId = aInfo.careerId;
            m_eSexType = (E_Sex)aInfo.sex;
            // These are static fields shared by all item code. Building another CRoleInfo
            // overwrites them with that role's sex and career.
            ItemBaseData.stc_sex = m_eSexType;
            ItemBaseData.stc_carrerId = m_nJobId;
            m_nRoleLevel = aInfo.level;
            m_nGsValue = aInfo.battlePower;
            m_nRolePeakLevel = aInfo.peakLevel;
            m_nCamp = aInfo.camp;
            m_ExpType = aInfo.expState;
            m_WeekLastDoubleExp = aInfo.currDoubleExpLimit;
            // The skill info is built from m_nJobId, which was assigned a few lines above.
            m_aSkillInfo = new CSkillInfo(m_nJobId);
            m_nTitleId = aInfo.titleId;
            nHeadFrameId = aInfo.nHeadFrameId;
            nChatPopId = aInfo.nChatPopId;
            m_strTitleName = aInfo.titleName;
            // These assignments go through property setters, not the fields. For VipLevel, that
            // means the setter's logic runs here.
            CurVIPExp = aInfo.vipExp;
            VipLevel = aInfo.vipLevel;
            CreateRoleTime = aInfo.roleCTime;
            CurrTurnJobGrade = aInfo.turnJobGrade;
        }

        /// <summary>
        /// A lazy lookup by JobID. When the table has no row, TryGetValue leaves the field null, so
        /// the lookup runs again on every later read until it succeeds.
        /// </summary>
        public RoleBase RoleBaseData
        {
            get
            {
                if (m_aRoleBaseData == null)
                {
                    // The out argument writes the cache field directly, so a successful lookup
                    // caches the row at once.
                    AData<RoleBase>.Dict.TryGetValue(JobID, out m_aRoleBaseData);
                }
                return m_aRoleBaseData;
            }
        }
        /// <summary>
        /// 这个就是用来做数值变化的检测
        /// </summary> 
        public UpdateDoubleExpHandle UpdateDoubleExp;
        /// <summary>
        /// nLevelType is 0 when fired from RefreshRoleExpOrLevel and 1 when fired from
        /// RefreshRolePeakExpOrLevel. nLevel is the matching normal or peak level.
        /// </summary>
        public delegate void UpdateDoubleExpHandle(int nLevelType, int nLevel);
        public DelegateRoleExpUpdate EventRoleExpUpdate;
        /// <summary>
        /// nExpAdd is the experience to animate and may span several levels. nExpRatio is passed
        /// through unchanged from the refresh call.
        /// </summary>
        public delegate void DelegateRoleExpUpdate(int nExpAdd, int nExpRatio);
        public delegate void DelegateInterestUpdate();
        /// <summary>
        /// Fired only by AddInterestInfo. SetInterestList replaces the list without firing it.
        /// </summary>
        public DelegateInterestUpdate EventInterestUpdate;
        public int RoleId
        {
            get { return m_nRoleId; }
        }
        public string RoleName
        {
            get { return m_strRoleName; }
            set { m_strRoleName = value; }
        }
        public E_Sex Sex
        {
            get { return m_eSexType; }
        }
        public int GsValue
        {
            get { return m_nGsValue; }
        }
        public int JobID
        {
            get { return m_nJobId; }
        }
        /// <summary>
        /// Unlike RoleBaseData, this looks up the table on every read and keeps nothing. It returns
        /// -1 when JobID has no RoleBase row.
        /// </summary>
        public int CareerType
        {
            get
            {
                int careertype = -1;
                RoleBase roleBase = null;
                  AData<RoleBase>.Dict.TryGetValue(JobID, out roleBase);
                if (roleBase != null)
                {
                    careertype = roleBase.career;
                }
                return careertype;
            }
        }
        public int RoleLevel
        {
            get { return m_nRoleLevel; }
        }
        public int RoleExp
        {
            get { return m_nRoleExp; }
        }
        public int RolePeakExp
        {
            get { return m_nRolePeakExp; }
        }
        public int HonorLevel
        {
            get { return m_nHonorLevel; }
            set { m_nHonorLevel = value; }
        }
        public int RolePeakLevel
        {
            get { return m_nRolePeakLevel; }
        }
		/// <summary>
		/// 怪物掉落体重（对体重掉落加成）
		/// </summary>
        public int nWeight
        {
            get { return m_nWeight; }
            set { m_nWeight = value; }
        }
        public int NoBindGold
        {
            get { return m_nNoBindGold; }
            set { m_nNoBindGold = value; }
        }
        public int Gold
        {
            get { return m_nGold; }
            set { m_nGold = value; }
        }
        public int Silver
        {
            get { return m_nSilver; }
            set { m_nSilver = value; }
        }

        public int FengShuiLevel
        {
            get { return m_nFengShuiLevel; }
            set { m_nFengShuiLevel = value; }
        }
        public int FengShuiExp
        {
            get { return m_nFengShuiExp; }
            set { m_nFengShuiExp = value; }
        }
        /// <summary>
        /// An auto-property separate from m_nRoleExp. The experience refresh methods in this class
        /// update RoleExp and leave this value untouched.
        /// </summary>
        public int Experience { get; set; }

        /*算卦轮盘积分*/
        public int LuckWheelCurrency
        {
            get { return m_nLuckWheelCurrency; }
            set { m_nLuckWheelCurrency = value; }
        }
        //技能兵魂
        public int ArmEssence
        {
            get { return m_nArmEssence; }
            set { m_nArmEssence = value; }
        }
        public int AcupointCurrency
        {
            get { return m_nAcupointCurrency; }
            set { m_nAcupointCurrency = value; }
        }

        public int NewUnionWarInsideCurrency
        {
            get { return m_nNewUnionWarInsideCurrency; }
            set { m_nNewUnionWarInsideCurrency = value; }
        }
        public int NewUnionWarOutsideCurrency
        {
            get { return m_nNewUnionWarOutsideCurrency; }
            set { m_nNewUnionWarOutsideCurrency = value; }
        }

        public int NewUnionWarPersonalCurrency
        {
            get { return m_nNewUnionWarPersonalCurrency; }
            set { m_nNewUnionWarPersonalCurrency = value; }
        }
        /// <summary>
        /// 新战盟队伍共享经验
        /// </summary>
        public int NewUnionWarTeamExp
        {
            get { return m_nNewUnionWarTeamExp; }
            set { m_nNewUnionWarTeamExp = value; }
        }

        public int AmuletEquipEnergy
        {
            get { return m_nAmuletEquipEnergy; }
            set { m_nAmuletEquipEnergy = value; }
        }
        public int UnionExchangeCoin
        {
            get { return m_nUnionExchangeCoin; }
            set { m_nUnionExchangeCoin = value; }
        }

        public int SelectWheelShopCoin
        {
            get { return m_nSelectWheelShopCoin; }
            set { m_nSelectWheelShopCoin = value; }
        }

        public int SoulFeatherCoin
        {
            get { return m_nSoulFeatherCoin; }
            set { m_nSoulFeatherCoin = value; }
        }

        /// <summary>
        /// 墓碑积分
        /// </summary>
        public int TombOrderCoin
        {
            get { return m_TombOrderCoin; }
            set { m_TombOrderCoin = value; }
        }

        /// <summary>
        /// The gold beans that open the medal chest
        /// </summary>
        public int GoldBean { get; set; }

        public int Jade
        {
            get { return m_nJade; }
            set { m_nJade = value; }
        }
        public int Physical
        {
            get { return m_nPhysical; }
            set { m_nPhysical = value; }
        }
        public int Vitality
        {
            get { return m_nVitality; }
            set { m_nVitality = value; }
        }
        public int Prestige
        {
            get { return m_nPrestige; }
            set { m_nPrestige = value; }
        }
        public int Honor
        {
            get { return m_nHonor; }
            set { m_nHonor = value; }
        }
        public int Camp
        {
            get {  return m_nCamp; }
            set { m_nCamp = value; }
        }
        public int Medal
        {
            get { return m_nMedal; }
            set { m_nMedal = value; }
        }
        /// <summary>
        /// 帮贡,客户端名称需要修改
        /// </summary>
        public int Contribution
        {
            get { return m_nContribution; }
            set { m_nContribution = value; }
        }
        /// <summary>
        /// 战盟DKP
        /// </summary>
        public int Union_DKP
        {
            get { return m_Union_DKP; }
            set { m_Union_DKP = value; }
        }
        /// <summary>
        /// Only a rise in level runs the refresh chain. The chain refreshes the ladder, welfare and
        /// item VIP data, resets the mall cache time, then pushes the level to the self sprite, the
        /// roaming head info and the team display. For example, going from 3 to 5 refreshes
        /// everything, while going from 5 to 3 just stores 3.
        /// </summary>
        public int VipLevel
        {
            get { return m_nVipLevel; }
            set 
            {
                // Compared with the old field value before it is overwritten. An equal value
                // therefore skips the chain too.
                if (value > m_nVipLevel)
                {
                    m_nVipLevel = value;
                    if (m_iMoudlePlay.LogicLadder!=null)
                    {
                        m_iMoudlePlay.LogicLadder.VipLevelUpRefreshInfo();
                    }
                    if (m_iMoudlePlay.LogicWelfare!=null)
                    {
                        m_iMoudlePlay.LogicWelfare.VipLevelUpRefreshInfo();
                    }
                    //刷新商城各种VIP购买物品信息
                    if (m_iMoudlePlay.ItemLogic != null)
                    {
                        m_iMoudlePlay.ItemLogic.VipLevelUpRefreshInfo();
                    }
                    // LogicUi is used without the null check the other systems get, so it must
                    // exist whenever the level rises.
                    m_iMoudlePlay.LogicUi.ResetMallCacheTime();
                    // The self sprite gets the new level only when both the world and its self
                    // sprite exist.
                    if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
                    {
                        m_iMoudlePlay.World.Self.VipLv = m_nVipLevel;
                    }
                    if (m_iMoudlePlay.UIRoamHeadInfo != null)
                    {
                        m_iMoudlePlay.UIRoamHeadInfo.RefreshSelfVipInfo();
                    }
                    if (m_iMoudlePlay.TeamLogic != null)
                    {
                        m_iMoudlePlay.TeamLogic.RefreshSelfVipInfo();
                    }
                }
                // Runs for every value, so drops and unchanged values are still recorded.
                m_nVipLevel = value;
            }
        }
        public int CreateRoleTime
        {
            get { return createRoleTime; }
            set { createRoleTime = value; }
        }
        public int CurrTurnJobGrade       
        {
            get { return m_nCurrTurnJobGrade; }
            set { m_nCurrTurnJobGrade = value; }
        }
        public int CurVIPExp 
        {
            get { return vipExp; }
            set { vipExp = value; }
        }
        /// <summary>
        /// 当前称号id
        /// </summary>
        public int TitleId 
        {
            get { return m_nTitleId; }
        }
        public List<string> TitleName 
        {
            get { return m_strTitleName; }
        }
        
        /// <summary>
        /// 双倍经验剩余秒数)
        /// </summary>
        public int DoubleExp
        {
            get { return m_DoubleExp; }
            set { m_DoubleExp = value; }
        }
        //经验获取方式-    1.普通 2.双倍 3.超级
        public int ExpType
        {
            get { return m_ExpType; }
            set { m_ExpType = value; }
        }

        //上次周末获得的双倍经验值（本地计算）
        public int WeekLastDoubleExp
        {
            get { return m_WeekLastDoubleExp; }
            set { m_WeekLastDoubleExp = value; }
        }

        /// <summary>
        /// 当日已经使用的双倍经验道具的数量，含买入+使用的
        /// </summary>
        public int DayUsedDoubleExpItem
        {
            get { return m_DayUsedDoubleExpItem; }
            set { m_DayUsedDoubleExpItem = value; }
        }

        /// <summary>
        /// 角色天赋点-未玩暂不用
        /// </summary>
        public int Talent
        {
            get { return m_nTalent; }
            set { m_nTalent = value; }
        }

		/// <summary>
		/// 真气值（体力）
		/// </summary>
        public int Energy
        {
            get { return m_nEnergy; }
            set { m_nEnergy = value; }
        }

        public List<CInterestInfo> InterestInfoList
        {
            get { return m_ltInterestInfo; }
        }
        /// <summary>
        /// Returns Normal while RoleLevel is below player_max_level and Peak from that level
        /// upward. For example, with a max of 100, level 99 is Normal and level 100 is Peak. The
        /// config is read on every access.
        /// </summary>
        public E_LevelType CurrentLevelType
        {
            get
            {
                int maxNormalLevel = GameConfigData.Get().player_max_level;
                if (RoleLevel < maxNormalLevel)
                {
                    return E_LevelType.Normal;
                }
                else
                {
                    return E_LevelType.Peak;
                }
            }
        }
        public CSkillInfo SkillInfo
        {
            get { return m_aSkillInfo; }
        }
        /// <summary>
        /// 当前生命池信息
        /// </summary>
        public HealthPoolInfo CurBloodPoolInfo
        {
            // Created on first access with this role as its owner, then reused.
            get
            {
                if (m_aBloodPoolInfo == null)
                {
                    m_aBloodPoolInfo = new HealthPoolInfo(this);
                }
                return m_aBloodPoolInfo;
            }
        }
        /// <summary>
        /// Stores the caller's list object itself. Later AddInterestInfo calls append to that same
        /// list, and no event fires here.
        /// </summary>
        public void SetInterestList(List<CInterestInfo> ltInterestInfo)
        {
            m_ltInterestInfo = ltInterestInfo;
        }

        /// <summary>
        /// Appends without removing duplicates. If an id ends up in the list twice,
        /// GetInterestInfoById returns the entry added first.
        /// </summary>
        public void AddInterestInfo(List<CInterestInfo> ltInterestInfos)
        {
            m_ltInterestInfo.AddRange(ltInterestInfos);
            if (null != EventInterestUpdate)
            {
                EventInterestUpdate();
            }
        }

        /// <summary>
        /// 设置首冲信息
        /// </summary>
        public void SetFirstRechargeInfo(List<message.FirstRechageInfo> _msg)
        {
            // mRechargeInfo is created once and then reused. Both lists are created here only if
            // the new object did not already make them.
            if (mRechargeInfo == null)
            {
                mRechargeInfo = new CRoleRechargeInfo();
                if (mRechargeInfo.m_ltFirstRechargeInfo == null)
                {
                    mRechargeInfo.m_ltFirstRechargeInfo = new List<CFirstRechargeInfo>();
                }
                if (mRechargeInfo.m_ltSecondRechargeInfo == null)
                {
                    mRechargeInfo.m_ltSecondRechargeInfo = new List<CFirstRechargeInfo>();
                }
            }
            // Both lists are emptied first, so each call replaces the earlier contents. A null
            // message leaves both lists empty.
            mRechargeInfo.m_ltFirstRechargeInfo.Clear();
            mRechargeInfo.m_ltSecondRechargeInfo.Clear();
            if (_msg == null)
            {
                return;
            }
            for (int i = 0; i < _msg.Count; i++)
            {
                CFirstRechargeInfo info = new CFirstRechargeInfo();
                info.nId = _msg[i].id;
                // The server amount is multiplied by ten. For example, 6 becomes 60.
                info.nNeedRechargeNum = _msg[i].needRechargeNum * 10;
                info.state = (EFirstRechargeState)_msg[i].state;
                // Headline, reward figure and both advertising texts are localized. rewardFigure2
                // and rewardDescription are copied as received.
                info.headline = StringByCurLanguage.GetCurLanguageStr(_msg[i].headline);
                info.labelIconId = _msg[i].label;
                info.modelId = _msg[i].model;
                info.modelId2 = _msg[i].model_2;
                info.rechargeType = (ERechargeState)_msg[i].rechargeType;
                info.rewardFigure = StringByCurLanguage.GetCurLanguageStr(_msg[i].rewardFigure);
                info.rewardFigure2 = _msg[i].rewardFigure_2;
                info.advertising2 = StringByCurLanguage.GetCurLanguageStr(_msg[i].advertising_2);
                info.advertising = StringByCurLanguage.GetCurLanguageStr(_msg[i].advertising);
                info.conditionsDays = _msg[i].conditionsDays;
                info.rewardDescription = _msg[i].rewardDescription;
                info.rewardSealIconId = _msg[i].seal;
                info.titleIconId = _msg[i].rewardDesc;
                // The reward and equipment lists are cleared before being filled. Null equipment
                // entries from the message are skipped.
                info.reward.Clear();
                for (int j = 0; j < _msg[i].itemList.Count; j++)
                {
                    IdAndIntValue item = new IdAndIntValue();
                    item.nID = _msg[i].itemList[j].key;
                    item.nValue = _msg[i].itemList[j].value;
                    info.reward.Add(item);
                }
                info.rewardEquipItem.Clear();
                for (int j = 0; j < _msg[i].equipList.Count; j++)
                {
                    message.EquipItemInfo equip = _msg[i].equipList[j];
                    if (equip != null)
                    {
                        info.rewardEquipItem.Add(new CEquipItemInfo(equip));
                    }
                }
                // A type whose integer value is at most 1 goes to the first-recharge list.
                // Otherwise only SecondRecharge goes to the second list, and any other type is
                // built but stored in neither list.
                if ((int)info.rechargeType <= 1)
                {
                    mRechargeInfo.m_ltFirstRechargeInfo.Add(info);
                }
                else if (info.rechargeType == ERechargeState.SecondRecharge)
                {
                    mRechargeInfo.m_ltSecondRechargeInfo.Add(info);
                }
                // The limit level comes from lt_firstRechargeInfo entry 0 for FirstRecharge and
                // entry 1 for SecondRecharge. The config list therefore needs at least two entries
                // once second-recharge entries arrive.
                if (GameConfigData.Get().lt_firstRechargeInfo != null)
                {
                    if (info.rechargeType == ERechargeState.FirstRecharge)
                    {
                        info.nLimitLevel = GameConfigData.Get().lt_firstRechargeInfo[0].nValue;
                    }
                    if (info.rechargeType == ERechargeState.SecondRecharge)
                    {
                        info.nLimitLevel = GameConfigData.Get().lt_firstRechargeInfo[1].nValue;
                    }
                }
                else
                {
                    // When the config list is missing, this is logged once per entry and the
                    // entries keep no limit level.
                    BLog.E(this, "KLM:首冲配置的开启等级不正确");
                }
            }
            // Both lists are sorted by conditionsDays in ascending order. For example, days 7, 1,
            // 3 become 1, 3, 7. Lists with zero or one item skip the sort.
            if (mRechargeInfo.m_ltFirstRechargeInfo.Count > 1)
            {
                mRechargeInfo.m_ltFirstRechargeInfo.Sort((a, b) => a.conditionsDays.CompareTo(b.conditionsDays));
            }
            if (mRechargeInfo.m_ltSecondRechargeInfo.Count > 1)
            {
                mRechargeInfo.m_ltSecondRechargeInfo.Sort((a, b) => a.conditionsDays.CompareTo(b.conditionsDays));
            }
        }

      
		/// <summary>
		/// 獲取角色等级，用等级类型来分清楚 
		/// </summary>
        /// <returns></returns>
        public int GetCurLevelByLevelType()
        {
            // Uses the peak level once RoleLevel reaches player_max_level. For example, role level
            // 100 with a max of 100 returns m_nRolePeakLevel instead of 100.
            if (CurrentLevelType == E_LevelType.Normal)
            {
                return m_nRoleLevel;
            }
            else if (CurrentLevelType == E_LevelType.Peak)
            {
                return m_nRolePeakLevel;
            }

            return 0;
        }
		/// <summary>
		/// 获取当前等级类型下的经验
		/// </summary>
        /// <returns></returns>
        public int GetCurExpByLevelType()
        {
            // Uses the same Normal or Peak choice as GetCurLevelByLevelType, so the experience
            // returned always belongs to the same track as the level.
            if (CurrentLevelType == E_LevelType.Normal)
            {
                return m_nRoleExp;
            }
            else if (CurrentLevelType == E_LevelType.Peak)
            {
                return m_nRolePeakExp;
            }

            return 0;
        }

		/// <summary>
		/// 获取当前最大经验
		/// </summary>
        /// <returns></returns>
        public int GetCurMaxExpByLevelType()
        {
            // Looks up the experience for the current level in the normal or peak level table. It
            // gives the denominator for experience bars that pair with GetCurExpByLevelType.
            if(CurrentLevelType == E_LevelType.Normal)
            {
                return PlayerLevelData.GetExpByLevel(m_nRoleLevel);
            }
            else if(CurrentLevelType == E_LevelType.Peak)
            {
                return PlayerPeakLevelData.GetExpByLevel(m_nRolePeakLevel);
            }

            return 0;
        }


        /// <summary>
        /// Stores the new total and fires EventRefreshGsValue. Increases also show the change on
        /// screen when bShowGsWindow is true. If an AccLevelUp popup is already open, that popup
        /// receives the change. Otherwise a UiGsChangeLogic, created on first use and reused, opens
        /// with the old and new values. Decreases update silently apart from the event.
        /// </summary>
        public void RefreshGsValue(int nValue,bool bShowGsWindow = true)
        {
            // When the value repeats, nothing runs at all: no UI and no event.
            if (m_nGsValue == nValue)
            {
                return;
            }
            int nOldValue = m_nGsValue;
            m_nGsValue = nValue;
            // 根据服务器通知的变化，来增加GS特效
            if (bShowGsWindow && nValue > nOldValue)
            {
                // Looks for an AccLevelUp popup that can show the change. Null means there is
                // none.
                PopupBase ibase = PopupManager.aPopupManager.IsTxistFight(E_Popup.AccLevelUp);
                if (ibase == null)
                {
                    if (m_uiGsChangeLogic == null)
                    {
                        m_uiGsChangeLogic = new UiGsChangeLogic(m_iMoudlePlay);
                    }
                    m_uiGsChangeLogic.OldBattleValue = nOldValue;
                    m_uiGsChangeLogic.CurBattleValue = m_nGsValue;
                    m_uiGsChangeLogic.Open();
                }
                else
                {
                    // If the popup found is not a PopupAccLevelup, the cast gives null and no
                    // change is displayed.
                    PopupAccLevelup ipupx = ibase as PopupAccLevelup;
                    if (ipupx != null)
                    {
                        ipupx.SetGsChange(nOldValue, m_nGsValue);
                    }
                }
            }
            // Fired after any UI has been opened, so listeners see m_nGsValue already updated.
            if (EventRefreshGsValue != null)
            {
                EventRefreshGsValue(nOldValue, m_nGsValue);
            }

        }

        /// <summary>
        /// 刷新角色风水经验与等级
        /// </summary>
        public void RefreshFengShuiExpAndLevel(int exp, int level)
        {
            // The old values are captured before being overwritten, so listeners receive real
            // before and after pairs.
            int nOldExp = FengShuiExp;
            int nOldLevel = FengShuiLevel;

            FengShuiExp = exp;
            FengShuiLevel = level;

            // Fires on every call, even when the experience and level did not change.
            if (EventRoleFengShuiExpOrLevelUpdate != null)
            {
                EventRoleFengShuiExpOrLevelUpdate(nOldLevel, level, nOldExp, exp);
            }
        }

        public List<CRoleFightInfo> ltRoleFightInfo { get { return m_ltRoleFightInfo; } }

        /// <summary>
        /// Updates the stored entry for powerInfo.combatPowerType, or adds a new entry built from
        /// powerInfo. A new entry reports an old value of 0. Type-specific handling follows, and
        /// OnTypeGSChanged fires last. A null message does nothing.
        /// </summary>
        public void SetRoleFightByType(message.CombatPowerInfo powerInfo)
        {
            if (powerInfo == null)
            {
                return;
            }
            // Searched by casting each entry's eGsType to int. An unknown type adds a new entry.
            CRoleFightInfo roleFight = GetFightInfoByType(powerInfo.combatPowerType);
            int oleFight = 0;
            // For a new entry, oleFight stays 0, so OnTypeGSChanged reports 0 as the old value.
            if (roleFight == null)
            {
                m_ltRoleFightInfo.Add(new CRoleFightInfo(powerInfo));
            }
            else
            {
                oleFight = roleFight.nFightValue;
                roleFight.nFightValue = powerInfo.combatPowerValue;
            }
            
            //对set方法进行细分
            switch (powerInfo.combatPowerType)
            {
                // 17 is EGSType.Astrotech. Listeners get only the new value.
                case 17:
                    if (EventRefreshGsValueForAstrotech != null)
                    {
                        EventRefreshGsValueForAstrotech.Invoke(powerInfo.combatPowerValue);
                    }
                    break;
                // 20 is EGSType.NewUnionWarBattlePower. Outside a battle, only the stored entry
                // above is updated.
                case 20:
                    if (m_iMoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
                    {
						// An unchanged temporary value returns from the whole method.
						// OnTypeGSChanged is then skipped, although the entry list was already
						// updated.
						if(m_iMoudlePlay.LogicNewUnionWar.NewUnionWarInfo.TemporaryGsValue==powerInfo.combatPowerValue)
							return;
                        int oldValue = m_iMoudlePlay.LogicNewUnionWar.NewUnionWarInfo.TemporaryGsValue;
                        m_iMoudlePlay.LogicNewUnionWar.NewUnionWarInfo.TemporaryGsValue = powerInfo.combatPowerValue;
                        m_iMoudlePlay.LogicNewUnionWar.UiTemporaryGsValueChangeLogic.OldBattleValue = oldValue;
                        m_iMoudlePlay.LogicNewUnionWar.UiTemporaryGsValueChangeLogic.CurBattleValue = powerInfo.combatPowerValue;
						
                        m_iMoudlePlay.LogicNewUnionWar.UiTemporaryGsValueChangeLogic.Open();
						
						if (null != EventRefreshGsValueForNewUnionWar)
							EventRefreshGsValueForNewUnionWar(oldValue, powerInfo.combatPowerValue);
                    }
                    break;
                default:
                    break;
            }
			
			
			// Reached for every other type, and for type 20 when the battle value changed or the
			// player is not in battle.
			if (null != OnTypeGSChanged)
            {
                OnTypeGSChanged((EGSType)powerInfo.combatPowerType, oleFight, powerInfo.combatPowerValue);
            }
        }


        /// <summary>
        /// A linear search returning the first entry whose type matches. It returns null when none
        /// matches.
        /// </summary>
        private CRoleFightInfo GetFightInfoByType(int nType)
        {
            if (m_ltRoleFightInfo != null)
            {
                for (int i = 0; i < m_ltRoleFightInfo.Count; ++i)
                {
                    if ((int)m_ltRoleFightInfo[i].eGsType == nType)
                    {
                        return m_ltRoleFightInfo[i];
                    }
                }
            }
            return null;
        }

        // nExp / 现在的经验
        // nLevel / 现在等级
        public void RefreshRoleExpOrLevel(int nExp, int nLevel, int nDoubleExp, int nExpType, int nWeekLastDoubleExp, int nExpRatio)
        {
            // The steps run in this order. First the new values are stored and
            // EventRoleExpOrLevelUpdate fires. Then Function_Level_Upgrade is always dispatched,
            // and UpdateDoubleExp runs if the remaining double experience changed. Level-up UI,
            // honor and recharge refreshes follow only on a level change, then the skill red
            // point. Last, either the max-level hand-off to the peak track or the experience
            // animation runs.
            int nOldLevel = m_nRoleLevel;
            int nOldExp = m_nRoleExp;
            int nOldDoupExp = m_DoubleExp;
            m_nRoleExp = nExp;
            m_nRoleLevel = nLevel;
            m_DoubleExp = nDoubleExp;
            m_ExpType = nExpType;
            m_WeekLastDoubleExp = nWeekLastDoubleExp;
            if (EventRoleExpOrLevelUpdate != null)
            {
                EventRoleExpOrLevelUpdate(nOldLevel, m_nRoleLevel, nOldExp, m_nRoleExp);
            }

            CLevelUpgradeParamater cpm = new CLevelUpgradeParamater();
            cpm.nOldLevel = nOldLevel;
            cpm.nNewLevel = m_nRoleLevel;
            // Dispatched on every refresh, even when the level stayed the same. Receivers should
            // compare nOldLevel and nNewLevel themselves.
            MessageDispatcher.Instance.DispatchMessage(E_DISPATCHMSG.Function_Level_Upgrade, cpm);
            // Fires with type 0 and the normal level when the remaining double experience changed.
            if (nOldDoupExp != m_DoubleExp)
            {
                if (null != UpdateDoubleExp)
                    UpdateDoubleExp(0, m_nRoleLevel);
            }
            if (nOldLevel != nLevel)
            {
                // CurrentLevelType already reflects the new level, because m_nRoleLevel was
                // assigned above. Reaching the max level therefore counts as Peak and plays the
                // peak effect instead of the popup. Levels above levelup_end_level also skip the
                // popup.
                if (CurrentLevelType != E_LevelType.Peak && nLevel <= GameConfigData.Get().levelup_end_level)
                {
                    PopupAccLevelup popLevelUp = new PopupAccLevelup();
                    popLevelUp.ToLevel = nLevel;
                    popLevelUp.m_ePopupType = E_Popup.AccLevelUp;
                    PopupManager.aPopupManager.AddTask(popLevelUp);
                }
                else
                {
                    // This path also covers normal levels above levelup_end_level, not only the
                    // peak track.
                    m_iMoudlePlay.TopGradeLogic.ShowPeakLevelEffect();
                }


                //-- 头衔提升
                if (m_iMoudlePlay.HonorLogic != null)
                {
                    m_iMoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.RoleLevel);
                }

                // 首冲开启检测
                if (mRechargeInfo!=null)
                {
                    // The recharge buttons and red points are refreshed only on a level change,
                    // and only once SetFirstRechargeInfo has created mRechargeInfo.
                    m_iMoudlePlay.LogicUi.ChangeFirstRechargeFuncBtn(!mRechargeInfo.bAllRecharged);
                    m_iMoudlePlay.LogicUi.ChangeSecondRechargeFuncBtn(!mRechargeInfo.bAllSecondRecharged && mRechargeInfo.bHaveFirstRecharge());
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FirstRecharge, mRechargeInfo.bHaveRedPoint, false);
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SecondRecharge, mRechargeInfo.bSecondRechargeHaveRedPoint, false);
                }
            }

            // 技能领悟判断红点提示
            if (m_iMoudlePlay.LogicRedPoint != null && m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint != null
                && nOldLevel != m_nRoleLevel)
            {
                m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint();
            }

            // 升到普通满级时，记下到满级为止增加的经验，留给巅峰经验刷新时一起做动画
            int nMaxLevel = GameConfigData.Get().player_max_level;
            // Reaching the max level stores the experience gained on the way and returns early, so
            // the peak refresh can animate it. For example, if the table gives 5000 for max-1 and
            // the old experience was 4200, 800 is saved.
            if (nLevel == nMaxLevel && nOldLevel != m_nRoleLevel)
            {
                // Uses the requirement for the level below the max, which is the last level that
                // experience was counted against.
                int nMaxExp = PlayerLevelData.GetExpByLevel(nMaxLevel - 1);
                m_nExpAdd = nMaxExp - nOldExp;
                return;
            }
            // Skipped when the old level is 0 or below, or when no one listens. With the level
            // unchanged, the gain is the plain difference. Across levels it is the table range
            // total minus the old experience plus the new experience. For example, with a range
            // total of 1000, an old experience of 300 and a new experience of 50, the gain is 750.
            if (nOldLevel > 0 && EventRoleExpUpdate != null)
            {
                // 经验动画效果
                int nExpAdd = 0;
                if (nOldLevel == m_nRoleLevel)
                {
                    nExpAdd = m_nRoleExp - nOldExp;
                }
                else
                {
                    nExpAdd = PlayerLevelData.GetExpCountByLevelRange(nOldLevel, m_nRoleLevel) - nOldExp + nExp;
                }
                if (nExpAdd != 0)
                {
                    EventRoleExpUpdate(nExpAdd, nExpRatio);
                }
            }
        }
        /// <summary>
        /// Mirrors RefreshRoleExpOrLevel for the peak track but dispatches no level-upgrade
        /// message. A peak-level change marks the peak-property red point before listeners are
        /// told. When the old peak level is negative, the experience saved by RefreshRoleExpOrLevel
        /// is folded into the animation.
        /// </summary>
        public void RefreshRolePeakExpOrLevel(int nExp, int nLevel, int nDoubleExp, int nExpType, int nWeekLastDoubleExp, int nExpRatio)
        {
            int nOldLevel = m_nRolePeakLevel;
            int nOldExp = m_nRolePeakExp;
            int nOldDoubleExp = m_DoubleExp;
            m_nRolePeakExp = nExp;
            m_nRolePeakLevel = nLevel;
            m_DoubleExp = nDoubleExp;
            m_ExpType = nExpType;
            m_WeekLastDoubleExp = nWeekLastDoubleExp;

            // Calls SetUpPeakLevelAddReopertyRedPoint before the update event, so listeners
            // already see the red point turned on.
            if (nOldLevel != m_nRolePeakLevel)
            {
                SetUpPeakLevelAddReopertyRedPoint();
            }
            if (EventRolePeakExpOrLevelUpdate != null)
            {
                EventRolePeakExpOrLevelUpdate(nOldLevel, m_nRolePeakLevel, nOldExp, m_nRolePeakExp);
            }
            // Fires with type 1 and the peak level when the remaining double experience changed.
            if (nOldDoubleExp != m_DoubleExp)
            {
                if (null != UpdateDoubleExp)
                    UpdateDoubleExp(1, m_nRolePeakLevel);
            }
            if (nOldLevel != m_nRolePeakLevel)
            {
                // 技能领悟判断红点提示
                if (m_iMoudlePlay.LogicRedPoint != null && m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint != null)
                {
                    m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint();
                }
                // 头衔提升
                if (m_iMoudlePlay.HonorLogic != null)
                {
                    m_iMoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.RoleLevel);
                }
            }

            // The normal path, using the same difference-or-range arithmetic as the normal track,
            // with the peak level table.
            if (nOldLevel >= 0)
            {
                if (EventRoleExpUpdate != null)
                {
                    int nExpAdd = 0;
                    if (nOldLevel == m_nRolePeakLevel)
                    {
                        nExpAdd = m_nRolePeakExp - nOldExp;
                    }
                    else
                    {
                        nExpAdd = PlayerPeakLevelData.GetExpCountByLevelRange(nOldLevel, m_nRolePeakLevel) - nOldExp + nExp;
                    }
                    if (nExpAdd != 0)
                    {
                        EventRoleExpUpdate(nExpAdd, nExpRatio);
                    }
                }
            }
            else if (m_nExpAdd > 0)
            {
                int nExpAdd = m_nExpAdd;
                // Counts from peak level 1 with 0 experience and adds the saved normal-track gain.
                // For example, with 800 saved and a new state of peak level 1 with 200 experience,
                // the total is 800 + 200 = 1000.
                nOldLevel = 1;
                nOldExp = 0;
                if (EventRoleExpUpdate != null)
                {
                    // Cleared only inside the listener check. Without a listener, the saved amount
                    // remains for a later call.
                    m_nExpAdd = 0;
                    if (nOldLevel == m_nRolePeakLevel)
                    {
                        nExpAdd = nExpAdd + m_nRolePeakExp - nOldExp;
                    }
                    else
                    {
                        // The range ends one level below the current peak level, and then the new
                        // experience is added.
                        nExpAdd = nExpAdd + PlayerPeakLevelData.GetExpCountByLevelRange(nOldLevel, m_nRolePeakLevel - 1) - nOldExp + nExp;
                    }
                    if (nExpAdd != 0)
                    {
                        EventRoleExpUpdate(nExpAdd, nExpRatio);
                    }
                }
            }
        }
        /// <summary>
        /// Skipped on the battle server. It opens the first-recharge UI only while recharge info
        /// exists and no first recharge has been made, and only when the current level exactly
        /// equals one entry of arrFirstchargeLevel, using EqualsLevel so peak-encoded entries also
        /// work. The UI opens at most once per call.
        /// </summary>
        public void CheckOpenFirstRechargeUI()
        {
            if (m_iMoudlePlay.bInBattleServer)
            {
                return;
            }
            if (mRechargeInfo!=null && !mRechargeInfo.bHaveFirstRecharge())
            {
                // Stops at the first matching level, so duplicate config entries do not open the
                // UI twice.
                for (int i = 0; i < GameConfigData.Get().arrFirstchargeLevel.Length; i++)
                {
                    if (EqualsLevel(GameConfigData.Get().arrFirstchargeLevel[i]))
                    {
                        m_iMoudlePlay.OpenUiForType(E_UIForType.UI_FirstRecharge, 0, 0, "");
                        break;
                    }
                }                
            }
        }
        /// <summary>
        /// 首冲活动替换版本：任务第一条做完如果没奖励（14、15、16级三个档位是不会给奖励的，已首充的档位不给）弹出首充界面
        /// </summary>
        public void CheckOpenFirstRechargeUIAfterTask()
        {
            // A flag stored locally per role id. Once it has been set, this method never opens the
            // UI again for that role.
            bool isOpen = LocalSettingHelper.GetBool("renlabex_first_recharge" + RoleId,false);
            if (m_iMoudlePlay.bInBattleServer)
            {
                return;
            }
            if(isOpen)
            {
                return;
            }
            if (mRechargeInfo != null)
            {
                // The UI opens only when the current show info has this exact id. The flag is then
                // stored so this happens once.
                if (mRechargeInfo.mCurShowInfo.nId == 88000274)
                {
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_FirstRecharge, 0, 0, "");
                    LocalSettingHelper.SetBool("renlabex_first_recharge" + RoleId, true);
                }
            }
        }

        /// <summary>
        /// Values of 1000000 and above encode a peak level. For example, 1000050 requires peak
        /// level 50 or more, while 80 requires role level 80 or more.
        /// </summary>
        public bool ComparisonLevel(int nWriteLevel)
        {
            if (nWriteLevel >= 1000000)
                return RolePeakLevel >= nWriteLevel - 1000000;

            return RoleLevel >= nWriteLevel;
        }

        /// <summary>
        /// Uses the same encoding as ComparisonLevel but requires an exact match. For example,
        /// 1000050 is true only at peak level exactly 50.
        /// </summary>
        public bool EqualsLevel(int nWriteLevel)
        {
            if (nWriteLevel >= 1000000)
                return RolePeakLevel == nWriteLevel - 1000000;

            return RoleLevel == nWriteLevel;
        }

        /// <summary>
        /// Returns the first non-null entry with the id, or null when there is none.
        /// </summary>
        public CInterestInfo GetInterestInfoById(int nInterestId)
        {
            for (int i = 0; i < m_ltInterestInfo.Count; ++i)
            {
                if (m_ltInterestInfo[i] != null && m_ltInterestInfo[i].nID == nInterestId)
                {
                    return m_ltInterestInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the text for the first unmet unlock condition of an interest. If pre-tasks are
        /// configured, it names the first task and sets both outs to 0. Otherwise it checks the
        /// level requirement, then prerequisite interests. Whenever the data or the format text is
        /// missing, it falls through to an empty string with both outs set to 0.
        /// </summary>
        public string GetFirstDisConditionByInterestId(int nInterestId, out int nCurrValue, out int nNeedValue)
        {
            InterestData interestTemplate = null;
            if (AData<InterestData>.Dict.TryGetValue(nInterestId, out interestTemplate) && interestTemplate != null)
            {
                // This branch is taken whenever the pre-task list has entries. The level and
                // interest checks below are then skipped.
                if (interestTemplate.ltOpen_task_pre != null && interestTemplate.ltOpen_task_pre.Count > 0)
                {
                    IdAndIntValue item = interestTemplate.ltOpen_task_pre[0];
                    if (item != null)
                    {
                        TaskTemplate taskTemplate = null;
                        AData<TaskTemplate>.Dict.TryGetValue(item.nID, out taskTemplate);
                        if (taskTemplate != null)
                        {
                            string disFormatText = CTools.GetTextByStrID(90091320);
                            if (!string.IsNullOrEmpty(disFormatText))
                            {
                                nCurrValue = 0;
                                nNeedValue = 0;
                                return string.Format(disFormatText, taskTemplate.propData.namei18nTxt);
                            }
                        }
                    }
                }
                else if (interestTemplate.open_level_pre > RoleLevel)
                {
                    // The outs hold the current role level and the required level. For example,
                    // role level 30 with open_level_pre 40 gives 30 and 40.
                    string disFormatText = CTools.GetTextByStrID(90090266);
                    if (!string.IsNullOrEmpty(disFormatText))
                    {
                        nCurrValue = RoleLevel;
                        nNeedValue = interestTemplate.open_level_pre;
                        return string.Format(disFormatText, interestTemplate.open_level_pre);
                    }
                }
                else if (interestTemplate.ltOpen_interest_pre != null)
                {
                    // Goes through the prerequisites in order and reports the first one whose
                    // required level is above the current interest level.
                    IdAndIntValue item = null;
                    for (int i = 0; i < interestTemplate.ltOpen_interest_pre.Count; ++i)
                    {
                        item = interestTemplate.ltOpen_interest_pre[i];
                        if (item != null)
                        {
                            CInterestInfo cInterest = GetInterestInfoById(item.nID);
                            // An interest the role does not have counts as level 0. For example, a
                            // requirement of level 3 on an interest the role lacks reports 0 and
                            // 3.
                            if (cInterest == null || item.nValue > cInterest.nLevel)
                            {
                                InterestData nowInterest = null;
                                if (AData<InterestData>.Dict.TryGetValue(item.nID, out nowInterest) && nowInterest != null && nowInterest.name != null)
                                {
                                    string formatText = CTools.GetTextByStrID(90090267);
                                    if (!string.IsNullOrEmpty(formatText))
                                    {

                                        nCurrValue = cInterest == null ? 0 : cInterest.nLevel;
                                        nNeedValue = item.nValue;
                                        return string.Format(formatText, nowInterest.name, item.nValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when every check passed, or when a needed template or format text was
            // missing.
            nCurrValue = 0;
            nNeedValue = 0;
            return "";
        }

        /// <summary>
        ///   更新角色的属性累加信息
        /// </summary>
        /// <param name="nAccumulateType"></param>
        /// <param name="ltProps"></param>
        public void UpdatePropAccumulate(int nAccumulateType,IList<message.PropPairMsg> ltProps)
        {
            // Keeps one CPropertyAccumulate per accumulate type. It is created on first use, and
            // later calls hand the new list to SetupPropertyList.
            if (!m_dicPropAccumulates.ContainsKey(nAccumulateType))
            {
                m_dicPropAccumulates[nAccumulateType] = new CPropertyAccumulate();
            }
            m_dicPropAccumulates[nAccumulateType].SetupPropertyList(ltProps);
        }

       /// <summary>
       /// Returns null for a type that UpdatePropAccumulate has never received.
       /// </summary>
       public CPropertyAccumulate GetPropAccumulateByType(int nType)
       {
           if (m_dicPropAccumulates.ContainsKey(nType))
           {
               return m_dicPropAccumulates[nType];
           }
           return null;
       }

        /// <summary>
        /// 获得不同货币类型的当前数量
        /// </summary>
        /// <param name="eCoinType">货币类型</param>
        /// <returns></returns>
        public int GetCurrencyNum(E_CoinType eCoinType, bool AllGodkey = true)
        {
            // Maps a currency type to the matching property. Types with no case return 0.
            switch (eCoinType)
            {
                // With AllGodkey true, which is the default, bound and unbound gold are added
                // together. For example, 100 and 30 give 130, and with false it gives 100.
                case E_CoinType.Gold:
                    if (AllGodkey)
                    {
                        return Gold + NoBindGold;
                    }
                    return Gold;
                case E_CoinType.NoBindGold:
                    return NoBindGold;
                case E_CoinType.Silver:
                    return Silver;
                case E_CoinType.Energy:
                    return Energy;
                case E_CoinType.LuckWheelCurrency:
                    return LuckWheelCurrency;
                case E_CoinType.SkillArmEssence:
                    return ArmEssence;
                case E_CoinType.Honor:
                    return Honor;
                case E_CoinType.Jade:
                    return Jade;
                case E_CoinType.Medal:
                    return Medal;
                case E_CoinType.Physical:
                    return Physical;
                case E_CoinType.Prestige:
                    return Prestige;
                case E_CoinType.Vitality:
                    return Vitality;
                case E_CoinType.Contribution:
                    return Contribution;
                case E_CoinType.UNION_DKP:
                    return Union_DKP;
                // Both pet draw items are counted from the bag by their currency item id, bound
                // copies included.
                case E_CoinType.PetLowDrawACardItem:
                case E_CoinType.PetHighDrawACardItem:
                    if (m_iMoudlePlay.ItemLogic!=null)
                    {
                        return m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(eCoinType), false);
                    }	
					// Reached only when ItemLogic is null, which falls through to the final return
					// of 0.
					break;
                case E_CoinType.AcupointCurrency:
                    return AcupointCurrency;

                case E_CoinType.AmuletEquipEnergy:
                    return AmuletEquipEnergy;

                case E_CoinType.UnionExchange:
                    return UnionExchangeCoin;
                case E_CoinType.SelectWheelCoin:
                    return SelectWheelShopCoin;
                case E_CoinType.SoulFeatherCoin:
                    return SoulFeatherCoin;
                case E_CoinType.NewUnionWarInsideCurrency:
                    return NewUnionWarInsideCurrency;
                case E_CoinType.NewUnionWarOutsideCurrency:
                    return NewUnionWarOutsideCurrency;
                case E_CoinType.NewUnionWarPersonalCurrency:
                    return NewUnionWarPersonalCurrency;
                case E_CoinType.NewUnionWarTeamExp:
                    return NewUnionWarTeamExp;
				case E_CoinType.TombOrder:
	                return TombOrderCoin;
                case E_CoinType.Ecoin_GoldBean:
                    return GoldBean;
            }
            return 0;
        }

        /// <summary>
        /// 自动复活货币兑换
        /// </summary>
        /// <param name="eNowCoinType">当前货币类型</param>
        /// <param name="nNowNeedNum">当前货币所需数量</param>
        /// <param name="eChangeCoinType">兑换后货币类型</param>
        /// <param name="nChangeNeedNum">兑换后所需货币数量</param>
        public void AutoReliveChangeMoney(E_CoinType eNowCoinType, int nNowNeedNum,
            ref E_CoinType eChangeCoinType, ref int nChangeNeedNum)
        {
            // Gold converts to Jade. Silver and Jade leave both ref outputs exactly as the caller
            // passed them. Every other type passes its own type and amount through unchanged.
            switch (eNowCoinType)
            {
                case E_CoinType.Gold:
                    eChangeCoinType = E_CoinType.Jade;
                    // Rounded up after float division. For example, 25 gold with a ratio of 10
                    // gives ceil(2.5) = 3 jade.
                    nChangeNeedNum =
                        (int)Math.Ceiling(nNowNeedNum
                            / (float)GameConfigData.Get().guyutogold_ratio);
                    break;
                case E_CoinType.Silver:
                    break;
                case E_CoinType.Jade:
                    break;
                default:
                    eChangeCoinType = eNowCoinType;
                    nChangeNeedNum = nNowNeedNum;
                    break;
            }
        }
		/// <summary>
		/// Creates the peak-property data on the first message and refreshes it in place
		/// afterwards.
		/// </summary>
		public void SetUpPeakLevelAddProperty(message.SSendPeakProintInfoMsg1504 msg)
        {
            if (aPeakLevelAddProperty == null)
            {
                m_aPeakLevelAddProperty = new CPeakLevelAddProperty(msg);
            }
            else
            {
                m_aPeakLevelAddProperty.SetUp(msg);
            }
            // Reset to false on every server message. SetUpPeakLevelAddReopertyRedPoint sets it
            // back to true when the peak level changes.
            m_aPeakLevelAddProperty.BSendMessage = false;
            // The red point shows only while unspent points remain, meaning ResiduePoint is above
            // 0.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.RolePeakAddProperty, m_aPeakLevelAddProperty.ResiduePoint > 0, false);
        }
        /// <summary>
        /// Called on a peak-level change. It turns the red point on without checking points, and it
        /// does so even when the property object does not exist yet.
        /// </summary>
        public void SetUpPeakLevelAddReopertyRedPoint()
        {
            if (m_aPeakLevelAddProperty != null)
            {
                m_aPeakLevelAddProperty.BSendMessage = true;
            }
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.RolePeakAddProperty, true, true);
        }
        /// <summary>
        /// Converts the daily item cap into the experience it would grant.
        /// </summary>
        public int GetDoubleExpLimit()
        {
            return GetDoubleExpByNum(GetDoubleExpLimitItem());
        }

        /// <summary>
        /// 当日剩余可用的双倍经验
        /// </summary>
        /// <returns></returns>
        public int GetDayDoubleExpLeft()
        {
            // Remaining items are the cap minus those used today, converted to experience. For
            // example, a cap of 5 with 2 used is worth 3 items. If more were used than the cap,
            // the result is negative.
            return GetDoubleExpByNum(GetDoubleExpLimitItem() - DayUsedDoubleExpItem);
        }

        /// <summary>
        /// 获得可用最大双倍经验券道具数
        /// </summary>
        /// <returns></returns>
        public int GetDoubleExpLimitItem()
        {
            // The daily cap comes from the VIP privilege row. A missing row is logged and gives 0.
            VipPrivilegeData tVipPri = CTools.GetVipPrivilege();
            if (tVipPri==null)
            {
                BLog.E(this, "无法获取Vip双倍经验配置数据，请查看VipPrivilegeData数据表");
                return 0;
            }
            // A VIP row with no entry for DoubleExpItemId gives 0.
            IdAndIntValue tLimit = tVipPri.daily_item_limit.Find(p => p.nID == DoubleExpItemId);
            // When the row has no entry for DoubleExpItemId, the cap is 0.
            return tLimit != null ? tLimit.nValue : 0;
        }
        /// <summary>
        /// 根据体重和双倍经验卡数量获取能得到的双倍经验的值
        /// </summary>
        /// <param name="expItemNum"></param>
        /// <returns></returns>
        private int GetDoubleExpByNum(int expItemNum)
        {
            // Reads the weight row through CGameMaster.Instance.MoudlePlay rather than
            // m_iMoudlePlay. Without a row for the current weight, the result is 0.
            WeightToLevelData tWeight = CGameMaster.Instance.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Weight, nWeight);
            if (tWeight == null)
            {
                return 0;
            }
            if (CTools.GetVipPrivilege() == null)
            {
                BLog.E(this, "无法获取Vip双倍经验配置数据，请查看VipPrivilegeData数据表");
                return 0;
            }
            //根据自己的体重和VIP加成计算出经验添加值
            int doubleExp = (int)(expItemNum* (CTools.GetVipPrivilege().doubleexp_bonus + 1) * tWeight.DoubleExp);
            return doubleExp;
        }

        /// <summary>
        /// Returns standard_highexp from the row for the current weight, or 0 when the weight has
        /// no row.
        /// </summary>
        public int GetRoleNeedExpByNum()
        {
            WeightToLevelData tWeight = CGameMaster.Instance.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Weight, nWeight);
            if (tWeight!=null)
            {
                return tWeight.standard_highexp;
            }
            return 0;
        }
        /// <summary>
        /// The owned titles. Several methods search it by nTitleId and change entries in place.
        /// </summary>
        private List<CRoleTitleInfo> m_ltRoleTitleInfo = new List<CRoleTitleInfo>();
       
        public List<CRoleTitleInfo> ltRoleTitleInfo { get { return m_ltRoleTitleInfo; } }
        /// <summary>
        /// Appends without checking for an existing entry with the same id.
        /// </summary>
        public void RoleTitleInfo(message.TitleInfo aTitleInfo)
        {
            if (m_ltRoleTitleInfo != null)
            {
                m_ltRoleTitleInfo.Add(new CRoleTitleInfo(aTitleInfo));
            }
        }

        /// <summary>
        /// Updates every entry carrying the id, not just the first.
        /// </summary>
        public void UpdateRoleTitle(message.TitleInfo aTitleInfo)
        {
            if (m_ltRoleTitleInfo != null)
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    if (m_ltRoleTitleInfo[i].nTitleId == aTitleInfo.titleId)
                    {
                        m_ltRoleTitleInfo[i].UpdateTitleInfo(aTitleInfo);
                    }
                }
            }
        }

        public DelegateUpdateTittleLv EventUpdateTittleLv = null;
        public delegate void DelegateUpdateTittleLv(int nLv,int nTittleID);
        /// <summary>
        /// Sets the new level on matching entries, then fires EventUpdateTittleLv once, even when
        /// no entry matched.
        /// </summary>
        public void UdpataRogleTittleLv(message.SUpTitleLvResultMsg2421 msg)
        {
            if (m_ltRoleTitleInfo != null)
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    if (m_ltRoleTitleInfo[i].nTitleId == msg.titleId)
                    {
                        m_ltRoleTitleInfo[i].UpdateTittleLv(msg.lv);
                    }
                }

                if (EventUpdateTittleLv != null)
                {
                    EventUpdateTittleLv(msg.lv, msg.titleId);
                }
            }
        }
        //改变称号状态
        public DelegateUpdateChangeTitleState EventUpdateChangeTitleState = null;
        public delegate void DelegateUpdateChangeTitleState(RoleTitleUpdateModel aModel);
        /// <summary>
        /// If the target user's sprite is in the world, its title is set or cleared. When that
        /// sprite is self, this role's own fields change too. With no sprite, the own fields change
        /// only when bSelf is true. EventUpdateChangeTitleState fires in every case, including when
        /// the module or world is missing.
        /// </summary>
        public void UpdateRoleTitleState(RoleTitleUpdateModel aModel ,bool bSelf= false)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                // A sprite that is not a CRoamSprite also gives null here, so it takes the
                // no-sprite path.
                CRoamSprite aRoleInfo = m_iMoudlePlay.World.GetSprite(aModel.userId) as CRoamSprite;
                if (aRoleInfo != null)
                {
                    if (aModel.type == E_TitleType.Release)
                    {
                        if (aRoleInfo.BeSelf())
                        {
                            m_nTitleId = 0;
                            m_strTitleName = null;
                        }
                        aRoleInfo.TitleId = 0;
                        aRoleInfo.TitleName = null;
                    }
                    else
                    {
                        if (aRoleInfo.BeSelf())
                        {
                            m_nTitleId = aModel.titleId;
                            m_strTitleName = aModel.titleName;
                        }
                        aRoleInfo.TitleId = aModel.titleId;
                        aRoleInfo.TitleName = aModel.titleName;
                    }
                }
                else 
                {
                    // This is how RoleTitleInfo removal clears the worn title when the player's
                    // sprite is not loaded.
                    if (bSelf)
                    {
                        if (aModel.type == E_TitleType.Release)
                        {
                            m_nTitleId = 0;
                            m_strTitleName = null;
                        }
                        else
                        {
                            m_nTitleId = aModel.titleId;
                            m_strTitleName = aModel.titleName;
                        }
                    }
                }
            }
            // Fired even when nothing above changed.
            if (EventUpdateChangeTitleState != null)
            {
                EventUpdateChangeTitleState(aModel);
            }
        }

        /// <summary>
        /// The notice text uses the title's name, looked up by text id and colored by quality.
        /// Remove drops the first matching entry, releases the title if it is worn, and shows a
        /// removal notice. Add replaces any existing entries with the id and shows a gain notice.
        /// </summary>
        public void UpdateRoleTitleInfo(E_UpdateTitleType type,message.TitleInfo aTitleInfo)
        {
            if (m_ltRoleTitleInfo != null)
            {
                // The title row is read with the indexer, so titleId must exist in the title
                // table.
                TitleData data = AData<TitleData>.Dict[aTitleInfo.titleId];
                if (data != null)
                {
                    // title_name holds a numeric text id. int.Parse throws if it does not.
                    int Id = int.Parse(data.title_name);
                    String name = TxtData.GetItemNameFormatedByQuality(data.title_color, (CTools.GetTextByStrID(Id)));
                    if (type == E_UpdateTitleType.Remove)
                    {
                        for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                        {
                            if (m_ltRoleTitleInfo[i].nTitleId == aTitleInfo.titleId)
                            {
                                m_ltRoleTitleInfo.Remove(m_ltRoleTitleInfo[i]);
                                break;
                            }
                        }
                        // bSelf is true, so the own title is cleared even when the player's sprite
                        // is not in the world.
                        if (m_nTitleId == aTitleInfo.titleId)
                        {
                            UpdateRoleTitleState(new RoleTitleUpdateModel(m_nRoleId, E_TitleType.Release), true);
                        }
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90097248), name), 0, true, false);

                    }
                    else if (type == E_UpdateTitleType.Add)
                    {
                        // Removes entries with the same id before the add, so adding again
                        // replaces the entry instead of duplicating it.
                        IsExistTitleId(aTitleInfo.titleId);
                        m_ltRoleTitleInfo.Add(new CRoleTitleInfo(aTitleInfo));
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90094930), name), 0, true, false);
                    }
                }
                
            }
        }

        /// <summary>
        /// Despite its name, this removes matching entries from the list rather than reporting
        /// whether they exist.
        /// </summary>
        private void IsExistTitleId(int nTitleId)
        {
            for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
            {
                if ( m_ltRoleTitleInfo[i].nTitleId == nTitleId)
                {
                    m_ltRoleTitleInfo.Remove(m_ltRoleTitleInfo[i]);
                }
            }
        }

        /// <summary>
        /// Id 0 means every title. Entries with IsShowPoint 0 are set to 1, which the red-point
        /// checks below treat as seen. EventRefreshRedPoint fires afterwards.
        /// </summary>
        public void GetRoleTitleInfo(int nTitleId)
        {
            if (nTitleId == 0)
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    SetRedPoint(m_ltRoleTitleInfo[i]);
                }
            }
            else
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    if (m_ltRoleTitleInfo[i].nTitleId == nTitleId)
                    {
                        SetRedPoint(m_ltRoleTitleInfo[i]);
                    }
                }
            }
            if (EventRefreshRedPoint != null)
            {
                EventRefreshRedPoint();
            }
        }

        public delegate void DelegateRefreshRedPoint();
        public DelegateRefreshRedPoint EventRefreshRedPoint = null;
        /// <summary>
        /// Only 0 is changed to 1. Any other IsShowPoint value is left as it is.
        /// </summary>
        private void SetRedPoint(CRoleTitleInfo info)
        {
            if (info != null)
            {
                if(info.IsShowPoint == 0)
                {
                    info.IsShowPoint = 1;

                }
            }
        }

        /// <summary>
        /// True when any owned title still has IsShowPoint 0, meaning it has not been marked seen.
        /// </summary>
        public bool CheckRedPointByTitle()
        {
            if (m_ltRoleTitleInfo != null)
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    if (m_ltRoleTitleInfo[i].IsShowPoint == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// False for a null title, a title that cannot be strengthened, or one with no consume list
        /// for the next level. Otherwise it is true only when every non-null item need is covered,
        /// bound items included. For example, needs A×3 with 5 held and B×2 with 1 held give false.
        /// An empty list also gives false.
        /// </summary>
        public bool CheckTittleUpgradeLevel(CRoleTitleInfo cRoleTitleInfo)
        {


            bool result = false;
            if (cRoleTitleInfo == null)
            {
                return false;
            }
            if (cRoleTitleInfo.aTitleData.strengthen == 0)
            {
                return false;
            }
            // The consume list for TittleLv + 1 is fetched twice: once to test for null, once to
            // use.
            if (cRoleTitleInfo.aTitleData.GetUpgradeOrAdvanceConsume(cRoleTitleInfo.TittleLv + 1) != null)
            {
                 List<ItemNeed> itemNeed = cRoleTitleInfo.aTitleData.GetUpgradeOrAdvanceConsume(cRoleTitleInfo.TittleLv + 1);
                 if (itemNeed !=null && itemNeed.Count>0)
                 {
                    for (int i = 0; i < itemNeed.Count; ++i)
                    {
                        if (itemNeed[i] != null)
                        {
                            
                            if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemNeed[i].nItemDataID, true) >= itemNeed[i].nNumber)
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                 }
                 return result;
             }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True as soon as any strengthenable title can reach its next level with items in the bag.
        /// An empty title list gives false.
        /// </summary>
        public bool CheckBackPackRedPoint()
        {
            if (m_ltRoleTitleInfo != null)
            {
                if (m_ltRoleTitleInfo.Count <= 0)
                {
                    return false;
                }
                for (int i = 0; i < m_ltRoleTitleInfo.Count;++i )
                {
                    if (m_ltRoleTitleInfo[i] != null)
                    {
                        if (m_ltRoleTitleInfo[i].aTitleData.strengthen != 0)
                        {
                            if (m_ltRoleTitleInfo[i].aTitleData.GetUpgradeOrAdvanceConsume(m_ltRoleTitleInfo[i].TittleLv + 1) != null)
                            {
                                List<ItemNeed> itemNeed = m_ltRoleTitleInfo[i].aTitleData.GetUpgradeOrAdvanceConsume(m_ltRoleTitleInfo[i].TittleLv + 1);
                                if (IsItemEnoug(itemNeed))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Null or empty input gives false. The first need that is not met returns false. The
        /// result is true only if at least one non-null need was checked and all of them were met.
        /// </summary>
        private bool IsItemEnoug(List<ItemNeed> itemNeeds) {

             bool result = false;
             if (itemNeeds!=null &&itemNeeds.Count >0)
             {
                  for (int i = 0; i < itemNeeds.Count; ++i)
                  {
                      if (itemNeeds[i] != null)
                      {
                          if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemNeeds[i].nItemDataID, true) >= itemNeeds[i].nNumber)
                          {
                              result = true;
                          }
                          else
                          {
                              return false;
                        }
                    }
                }
            }
            
            return result;
        
        }

        /// <summary>
        /// Only titles with title_type2 equal to nType count. It returns true if any of them can be
        /// upgraded now or still has IsShowPoint 0.
        /// </summary>
        public bool CkeckTittleToggle(int nType)
        {
            if (m_ltRoleTitleInfo != null)
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    if (m_ltRoleTitleInfo[i].aTitleData.title_type2 == nType)
                    {
                        if (CheckTittleUpgradeLevel(m_ltRoleTitleInfo[i]) || m_ltRoleTitleInfo[i].IsShowPoint == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// True only when the given title exists and is still unseen, meaning IsShowPoint is 0.
        /// </summary>
        public bool CheckRedPointByTitleId(int nTitleId)
        {
            if (m_ltRoleTitleInfo != null)
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    if (m_ltRoleTitleInfo[i].IsShowPoint == 0 && m_ltRoleTitleInfo[i].nTitleId == nTitleId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Like CheckRedPointByTitle, but limited to title_type2 nType. It skips entries that have
        /// no title data.
        /// </summary>
        public bool CheckRedPointByTitleType(int nType)
        {
            if (m_ltRoleTitleInfo != null)
            {
                for (int i = 0; i < m_ltRoleTitleInfo.Count; i++)
                {
                    if (m_ltRoleTitleInfo[i].IsShowPoint == 0 && m_ltRoleTitleInfo[i].aTitleData != null && m_ltRoleTitleInfo[i].aTitleData.title_type2 == nType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Filled by InitChatPopItemInfos. RefreshChatPopItemInfo updates or adds entries by
        /// nDataId.
        /// </summary>
        private List<CChatPopItemInfo> m_ltChatPopItemInfos = new List<CChatPopItemInfo>(); //聊天框列表
        public List<CChatPopItemInfo> LtChatPopItemInfos
        {
            get { return m_ltChatPopItemInfos; }
        }
        /// <summary>
        /// A full replacement. The old entries are cleared first, and a null list from the server
        /// leaves the list empty. No event fires here.
        /// </summary>
        public void InitChatPopItemInfos(message.SResponeChatPopList2720 msg)
        {
            if (m_ltChatPopItemInfos.Count > 0)
            {
                m_ltChatPopItemInfos.Clear();
            }

            if (null == msg.chatPopInfo)
            {
                return;
            }
            CChatPopItemInfo info = null;
            for (int i = 0; i < msg.chatPopInfo.Count; i++)
            {
                info = new CChatPopItemInfo();
                info.SetUp(msg.chatPopInfo[i]);
                m_ltChatPopItemInfos.Add(info);
            }
        }

        public void RefreshChatPopItemInfo(message.SChatPopOverTimeOrAddMsgResult2718 msg)
        {
            if (null != msg.chatPoInfo)
            {
                // Matches on popId. An existing entry is updated in place, otherwise a new one is
                // added. The refresh event then fires in both cases.
                CChatPopItemInfo info = m_ltChatPopItemInfos.Find(p => p.nDataId == msg.chatPoInfo.popId);
                //更新聊天框
                if (null != info)
                {
                    info.SetUp(msg.chatPoInfo);
                }
                //新增聊天框
                else
                {
                    info = new CChatPopItemInfo();
                    info.SetUp(msg.chatPoInfo);
                    m_ltChatPopItemInfos.Add(info);
                }
                //通知IUi更新界面
                if (null != EventRefreshChatPop)
                {
                    EventRefreshChatPop();
                }
            }
        }
        public Action EventRefreshChatPop;
        /// <summary>
        /// Type 2 resets the worn id to 0. Types 0 and 1 take msg.chatPopId as sent.
        /// EventRefreshChatPop fires afterwards either way.
        /// </summary>
        public void RefreshUseChatPop(message.SChatPopEquipMsgResult2725 msg)
        {
            //0装备，1取下 2失效
            if (msg.type == 2)
            {
                //current id=0
                nChatPopId = 0;
            }
            else
            {
                nChatPopId = msg.chatPopId;
            }
            //通知IUi更新界面
            if (null != EventRefreshChatPop)
            {
                EventRefreshChatPop();
            }
        }

        /// <summary>
        /// True while any chat bubble still has bIsShowNew set.
        /// </summary>
        public bool IsHaveChatPopRedPoint()
        {
            for (int i = 0; i < m_ltChatPopItemInfos.Count; i++)
            {
                if ( m_ltChatPopItemInfos[i].bIsShowNew )
                {
                    return true ;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears bIsShowNew on every chat bubble and fires no event, so callers refresh the UI
        /// themselves.
        /// </summary>
        public void ClearChatPopRedPoint()
        {
            for (int i = 0; i < m_ltChatPopItemInfos.Count; i++)
            {
                if ( m_ltChatPopItemInfos[i].bIsShowNew )
                {
                    m_ltChatPopItemInfos[i].bIsShowNew = false;
                }
            }
        }

        /// <summary>
        /// The head-frame twin of the chat bubble list, keyed by nDataId and kept by the same init,
        /// refresh and red-point methods.
        /// </summary>
        private List<CHeadFrameItemInfo> m_ltHeadFrameItemInfos = new List<CHeadFrameItemInfo>(); //头像框列表
        public List<CHeadFrameItemInfo> LtHeadFrameItemInfos
        {
            get { return m_ltHeadFrameItemInfos; }
        }
        /// <summary>
        /// Clears and rebuilds the list from the message. A null list from the server leaves it
        /// empty, and no event fires.
        /// </summary>
        public void InitHeadFrameItemInfos(message.SResponeHeadFrameList2716 msg)
        {
            if (m_ltHeadFrameItemInfos.Count > 0)
            {
                m_ltHeadFrameItemInfos.Clear();
            }

            if (null == msg.headFrameInfos)
            {
                return;
            }
            CHeadFrameItemInfo info = null;
            for (int i = 0; i < msg.headFrameInfos.Count; i++)
            {
                info = new CHeadFrameItemInfo();
                info.SetUp(msg.headFrameInfos[i]);
                m_ltHeadFrameItemInfos.Add(info);
            }
        }

        /// <summary>
        /// Matches on hfId, updating an existing frame or adding a new one, then fires
        /// EventRefreshHeadFrame.
        /// </summary>
        public void RefreshHeadFrameItemInfo(message.SHeadFrameOverTimeOrAddMsgResult2714 msg)
        {
            if (null != msg.headFrameInfo)
            {
                CHeadFrameItemInfo info = m_ltHeadFrameItemInfos.Find(p => p.nDataId == msg.headFrameInfo.hfId);
                //更新头像框
                if (null != info)
                {
                    info.SetUp(msg.headFrameInfo);
                }
                //新增头像框
                else
                {
                    info = new CHeadFrameItemInfo();
                    info.SetUp(msg.headFrameInfo);
                    m_ltHeadFrameItemInfos.Add(info);
                }
                //通知IUi更新界面
                if (null != EventRefreshHeadFrame)
                {
                    EventRefreshHeadFrame();
                }
            }
        }
        public Action EventRefreshHeadFrame;
        /// <summary>
        /// Type 2 resets the worn frame to 0. Types 0 and 1 take msg.headFrameId as sent.
        /// </summary>
        public void RefreshUseHeadFrame(message.SHeadFrameEquipMsgResult2723 msg)
        {
            //0装备，1取下 2失效
            if (msg.type == 2)
            {
                //current id=0
                nHeadFrameId = 0;
            }
            else
            {
                nHeadFrameId = msg.headFrameId;
            }
            //通知IUi更新界面
            if (null != EventRefreshHeadFrame)
            {
                EventRefreshHeadFrame();
            }
        }

        /// <summary>
        /// True while any head frame still has bIsShowNew set. ClearHeadFrameRedPoint resets the
        /// flags.
        /// </summary>
        public bool IsHaveHeadFrameRedPoint()
        {
            for (int i = 0; i < m_ltHeadFrameItemInfos.Count; i++)
            {
                if (m_ltHeadFrameItemInfos[i].bIsShowNew)
                {
                    return true;
                }
            }
            return false;
        }

        public void ClearHeadFrameRedPoint()
        {
            for (int i = 0; i < m_ltHeadFrameItemInfos.Count; i++)
            {
                if (m_ltHeadFrameItemInfos[i].bIsShowNew)
                {
                    m_ltHeadFrameItemInfos[i].bIsShowNew = false;
                }
            }
        }

        /// <summary>
        ///刷新主面板技能领悟红点
        /// </summary>
        public void RefreshSkillRedPoint()
        {
            // Runs the skill check and then the hexagram check. Each one decides for itself
            // whether its own gates are open.
            UpdateSkillRedPoint();
            UpdateHexaRedPoint();
        }
        /// <summary>
        /// Does nothing until skill info exists, the red-point system has finished initializing,
        /// and the skill UI is open. It turns SkillNormal on if any normal or job skill qualifies.
        /// Otherwise it turns SkillNormal off, but only when it is currently on, which avoids
        /// redundant changes.
        /// </summary>
        public void UpdateSkillRedPoint()
        {
            if (SkillInfo == null)
            {
                return;
            }
            // 如果没有初始化完毕则返回
            if (!m_iMoudlePlay.LogicRedPoint.IsInitComplete)
            {
                return;
            }
            if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Skill, -1, -1))
            {
                return;
            }
            if(CheckSkillRedPointState(SkillInfo.NormalSkillList))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillNormal, true, false);
                return;
            }
            if(CheckSkillRedPointState(SkillInfo.JobSkillList))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillNormal, true, false);
                return;
            }
            // Reached when no skill qualifies. An already cleared red point is left alone.
            if(m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.SkillNormal))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillNormal, false, false);
                return;
            }
        }

        //检测技能红点返回：true显示红点/false不显示红点
        private bool CheckSkillRedPointState(List<CSkillBase> _skillList)
        {
            // Stops at the first skill that qualifies. Skills checked before it get bCanLevelUp
            // cleared, the qualifying one gets it set, and skills after it keep their earlier
            // flag.
            int count = _skillList.Count;
            for (int i = 0; i < count; i++)
            {
                //检测技能升级红点
                if (CheckSkillLevelUpRedPoint(_skillList[i]))
                {
                    // Set only for a level-up hit. A skill-arm hit returns true without changing
                    // bCanLevelUp.
                    _skillList[i].bCanLevelUp = true;
                    return true;
                }
                //检测技能兵魂红点
                if(m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_SKILLARM, -1, -1)
                    && CheckSkillArmRedPoint(_skillList[i]))
                {
                    return true;
                }
                _skillList[i].bCanLevelUp = false;
            }
            return false;
        }

        //检测技能升级红点:true:显示红点  flase：不显示
        public bool CheckSkillLevelUpRedPoint(CSkillBase aSkill)
        {
            // False without a module, and false for a skill that is neither open nor a normal
            // skill. The next level's role requirement must be met, every required item must be in
            // the bag with bound copies counted, and the next level must exist in the skill data.
            if (m_iMoudlePlay == null)
            {
                return false;
            }
            if (!aSkill.BeOpen && !aSkill.BeNormalSkill)
            {
                return false;
            }
            int nNeedLevel = SkillLevelData.GetNextLevelNeed(aSkill.nID, aSkill.nLevel);
            // Requirements of 1000000 and above are peak levels. For example, 1000020 needs peak
            // level 20 and also role level 60 or more.
            if (nNeedLevel >= 1000000)
            {
                nNeedLevel -= 1000000;
                if (nNeedLevel > RolePeakLevel || RoleLevel < 60)
                {
                    return false;
                }
            }
            else if (nNeedLevel > RoleLevel)
            {
                return false;
            }
            int nNeedItemIndex = -1;
            // nNeedItemIndex records the first item that is short. Any shortfall rejects the
            // level-up.
            List<IdAndIntValue> ltNeedItemInfo = SkillLevelData.GetNextLevelItemNeed(aSkill.nID, aSkill.nLevel);
            if (ltNeedItemInfo != null)
            {
                for (int j = 0; j < ltNeedItemInfo.Count; ++j)
                {
                    if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(ltNeedItemInfo[j].nID, true) < ltNeedItemInfo[j].nValue)
                    {
                        nNeedItemIndex = j;
                        break;
                    }
                }
            }
            if (nNeedItemIndex >= 0)
            {
                return false;
            }
            // Checked last, so a skill already at its top level never shows a level-up red point.
            if (!SkillLevelData.HaveLevel(aSkill.nID, aSkill.nLevel + 1))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 更新技能兵魂红点
        /// </summary>
        public void CheckSkillArmRedPointState()
        {
            // Refreshes the slot flags of every job skill and discards the results.
            for (int i = 0; i < SkillInfo.JobSkillList.Count; ++i)
            {
                CheckSkillArmRedPoint(SkillInfo.JobSkillList[i]);
            }
        }
        /// <summary>
        /// 更新技能兵魂红点
        /// </summary>
        /// <param name="aSkill"></param>
        public bool CheckSkillArmRedPoint(CSkillBase aSkill)
        {
            //功能开启判断
            if (m_iMoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_SKILLARM) == null)
            {
                return false;
            }
            // Both the main function entry and the open-function check must pass before the slot
            // flags are recomputed.
            if (!m_iMoudlePlay.IsOpenFunction(E_UIForType.UI_SKILLARM, false, 0))
            {
                return false;
            }
            //红点设置
            return SetSkillArmRedPoint(aSkill);

        }

        /// <summary>
        /// 设置技能兵魂红点
        /// </summary>
        /// <returns></returns>
        public bool SetSkillArmRedPoint(CSkillBase aSkill)
        {
            // Recomputes every slot's m_bOpen, m_bLevelUp and m_bChange and each candidate's
            // bRedPoint. It returns true when any open slot can level up or swap. A skill without
            // slot info returns false and changes nothing.
            if (aSkill.RamSlotInfo == null)
            {
                return false;
            }
            for (int i = 0; i < aSkill.RamSlotInfo.ltSlotPositionInfo.Count; ++i)
            {
                // Recomputed here, so the red-point loop below sees current open states.
                aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bOpen = aSkill.RamSlotInfo.ltSlotPositionInfo[i].CheckOpenState();
                if (aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bOpen)
                {
                    // 是否有可升级的兵魂(卸载不算)
                    bool bUninstall = (aSkill.RamSlotInfo.ltSlotPositionInfo[i].itemConfigId == 0);
                    if (bUninstall)
                    {
                        aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bLevelUp = false;
                    }
                    else
                    {
                        aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bLevelUp = aSkill.RamSlotInfo.ltSlotPositionInfo[i].CanLevelUp();
                    }


                    // 是否更改兵魂(有就要显示红点)
                    List<CArmItemInfo> ltItemInfos = m_iMoudlePlay.RoleInfo.SkillInfo.GetCanInlayArmsByPositionInfo(aSkill.DatSkill.id, aSkill.RamSlotInfo.ltSlotPositionInfo[i]);
                    // An empty slot, meaning itemConfigId 0, marks every candidate red and sets
                    // m_bChange. In a filled slot, candidates with more addPower than the equipped
                    // arm turn red, and the slot's m_bChange is then decided by the first
                    // candidate alone.
                    if (ltItemInfos.Count > 0)
                    {
                        // 卸载可以直接红点，因为镶嵌可以一般亮了就能镶，卸载卸完剩余一般则都会有战力提升可以更换镶嵌就有红点
                        if (bUninstall)
                        {
                            aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bChange = true;
                            for (int j = 0; j < ltItemInfos.Count; ++j)
                            {
                                ltItemInfos[j].bRedPoint = true;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < ltItemInfos.Count; ++j)
                            {
                                if (ltItemInfos[j].ArmGadData.addPower > aSkill.RamSlotInfo.ltSlotPositionInfo[i].armItemInfo.ArmGadData.addPower)
                                {
                                    ltItemInfos[j].bRedPoint = true;
                                    aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bChange = true;
                                }
                                else
                                {
                                    ltItemInfos[j].bRedPoint = false;
                                }
                            }
                            // 有能更换的物品并且背包的最大值比当前道具大则显示更换红点
                            if (ltItemInfos[0].ArmGadData.addPower > aSkill.RamSlotInfo.ltSlotPositionInfo[i].armItemInfo.ArmGadData.addPower)
                            {
                                // This assignment overrides whatever m_bChange the loop above set
                                // for the slot.
                                aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bChange = true;
                            }
                            else
                            {
                                aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bChange = false;
                            }
                        }
                    }
                    else if (bUninstall)
                    {
                        aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bChange = false;
                    }
                    else
                    {
                        // 不可更换
                        aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bChange = false;
                    }
                }
            }

            // 检测是否有红点
            bool bRedPoint = false;
            // A slot only counts while it is open, and one slot that can swap or level up is
            // enough.
            for (int i = 0; i < aSkill.RamSlotInfo.ltSlotPositionInfo.Count; ++i)
            {
                if (aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bOpen)
                {
                    // 是否有红点(有兵玄可以升级，或者兵玄有更优化的)
                    if (aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bChange || aSkill.RamSlotInfo.ltSlotPositionInfo[i].m_bLevelUp)
                    {
                        bRedPoint = true;
                        break;
                    }
                }
            }
            return bRedPoint;
        }
        /// <summary>
        /// Compares the bag count, bound items included, with the first entry of singleLightCost.
        /// Having exactly the needed number counts as enough.
        /// </summary>
        public bool CheckArmFuseRedPoint()
        {
            int fuseItemNum = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(
                                m_iMoudlePlay.RoleInfo.SkillInfo.AllArmInfo.ArmClientConfigData.singleLightCost[0].nID, true);
            int needFuseItemNum = m_iMoudlePlay.RoleInfo.SkillInfo.AllArmInfo.ArmClientConfigData.singleLightCost[0].nValue;
            if (fuseItemNum < needFuseItemNum)
            {
                return false;
            }
            return true;
        }
        public bool CheckArmSlotRedPoint(CSkillBase aSkill)
        {
            return false;
        }
        #region 易经
        /// <summary>
        /// Has the same gates and the same on-or-clear pattern as UpdateSkillRedPoint, but checks
        /// only job skills and drives SkillHexa.
        /// </summary>
        public void UpdateHexaRedPoint()
        {
            if (SkillInfo == null)
            {
                return;
            }
            // 如果没有初始化完毕则返回
            if (!m_iMoudlePlay.LogicRedPoint.IsInitComplete)
            {
                return;
            }
            if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Hexagrams, -1, -1))
            {
                return;
            }
            // One hexagram that can level up on any job skill is enough to turn the red point on.
            if (CheckHexaRedPointState(SkillInfo.JobSkillList))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillHexa, true, false);
                return;
            }
            // The red point is cleared only when it is currently shown.
            if (m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.SkillHexa))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillHexa, false, false);
                return;
            }
        }

        /// <summary>
        /// False when skill info is missing. Otherwise it is true at the first skill with a
        /// hexagram that can level up.
        /// </summary>
        public bool CheckHexaRedPointState(List<CSkillBase> _skillList)
        {
            if (SkillInfo == null)
            {
                return false;
            }
            for (int i = 0; i < _skillList.Count; i++)
            {
                if (CheckHexaRedPointState(_skillList[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null skills, missing hexagram lists and null hexagram entries are skipped as not
        /// qualifying.
        /// </summary>
        public bool CheckHexaRedPointState(CSkillBase aSkill)
        {
            if (aSkill == null || aSkill.LtHexagram == null)
            {
                return false;
            }
            for (int i = 0; i < aSkill.LtHexagram.Count; i++)
            {
                CHexagramsInfo hexa = aSkill.LtHexagram[i];
                if (hexa == null)
                {
                    continue;
                }
                else if (CheckHexagramsInfoState(hexa))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A hexagram with Open true never qualifies. Otherwise it needs level data for its current
        /// level, every requirement met through IsReqConditionFull, and every cost item held with
        /// bound copies counted.
        /// </summary>
        public bool CheckHexagramsInfoState(CHexagramsInfo aHexa)
        {
            if (aHexa == null)
            {
                return false;
            }
            // Returns false here before any level data is read.
            if (aHexa.Open)
            {
                return false;
            }

            HexagramsLevelData aLevelData = HexagramsLevelData.GetHexaLevelData(aHexa.m_nID, aHexa.Level);
            if (aLevelData == null)
            {
                return false;
            }

            // Null requirements and null costs are skipped rather than treated as failures.
            bool result = true;
            if (aLevelData.arrReqs != null)
            {
                for (int i = 0; i < aLevelData.arrReqs.Length; ++i)
                {
                    if (aLevelData.arrReqs[i] != null)
                    {
                        if (!IsReqConditionFull(aLevelData.arrReqs[i]))
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            if (!result)
            {
                return false;
            }
            // The costs are checked only after every requirement has passed.
            if (aLevelData.ltCosts != null)
            {
                for (int i = 0; i < aLevelData.ltCosts.Count; ++i)
                {
                    if (aLevelData.ltCosts[i] != null)
                    {
                        if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aLevelData.ltCosts[i].nID, true) < aLevelData.ltCosts[i].nValue)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            if (result)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A null requirement counts as met. Skills or interests the role does not have also count
        /// as met, as do Instance requirements. Unknown types count as unmet.
        /// </summary>
        public bool IsReqConditionFull(HexaLevelupReq aReq)
        {
            if (aReq == null)
            {
                return true;
            }
            switch (aReq.eType)
            {
                // For example, a required level of 30 with role level 29 gives false.
                case E_HexaLevelupReqType.RoleLevel:
                    //aReq.nPara1 玩家等级
                    return aReq.nPara1 <= RoleLevel;
                case E_HexaLevelupReqType.SkillLevel:
                    //aReq.nPara1 技能ID aReq.nPara2 技能等级
                    {
                        int nSkillID = aReq.nPara1;
                        int nSkillLevel = aReq.nPara2;
                        // An unknown skill id returns true, so the requirement does not block the
                        // level-up.
                        CSkillBase nowSkill = SkillInfo.GetSkill(nSkillID);
                        if (nowSkill == null)
                        {
                            return true;
                        }
                        return nowSkill.nLevel >= nSkillLevel;
                    }
                case E_HexaLevelupReqType.Task:
                    //aReq.nPara1 任务ID aReq.nPara2 完成任务次数
                    return m_iMoudlePlay.LogicTask.GetTaskTrackCount(aReq.nPara1) >= aReq.nPara2;
                case E_HexaLevelupReqType.Interest:
                    //aReq.nPara1 兴趣ID aReq.nPara2 兴趣等级
                    {
                        int nInterestID = aReq.nPara1;
                        int nInterestLevel = aReq.nPara2;
                        // A missing interest also counts as met, unlike the prerequisite check in
                        // GetFirstDisConditionByInterestId, where a missing interest counts as
                        // level 0.
                        CInterestInfo nowInterest = GetInterestInfoById(nInterestID);
                        if (nowInterest == null)
                        {
                            return true;
                        }
                        return nowInterest.nLevel >= nInterestLevel;
                    }
                // Always met, whatever nPara1 and nPara2 hold.
                case E_HexaLevelupReqType.Instance:
                    //根据易经顺序解锁系统改成不需要关联副本获取
                    return true;
                // Any requirement type not listed above blocks the level-up.
                default:
                    return false;
            }
        }
        #endregion
        /// <summary>
        /// 获取角色自己某项战力点（完全替代CGameMaster.Instance.MoudlePlay.RoleInfo.ltRoleFightInfo）
        /// </summary>
        /// <param name="eType">战力点类型</param>
        /// <returns></returns>
        public int GetSelfFightByType(EGSType eType)
        {
            // Returns the first entry whose type equals eType, or 0 when there is none. Aliases
            // resolve to the same entry: FightValueAll and Totale both read category 0.
            List<CRoleFightInfo> ltRoleFightInfo = this.ltRoleFightInfo;
            if (null != ltRoleFightInfo)
            {
                for (int i = 0; i < ltRoleFightInfo.Count; i++)
                {
                    if (ltRoleFightInfo[i].eGsType == eType)
                    {
                        return ltRoleFightInfo[i].nFightValue;
                    }
                }
            }
            return 0;
        }

    }
}
