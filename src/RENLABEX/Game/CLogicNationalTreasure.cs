/*
 * Keeps the client-side state for national treasures and amulets and turns server replies into
 * cached data, UI events and red-dot flags. Create registers a handler for each server reply,
 * hooks item and coin change events, and loads treasure config rows from the AData tables. Each
 * successful treasure reply patches the cached Treasure object in place and raises its public
 * result delegate, and most of them then call ReSetRedPoint. ReSetRedPoint rebuilds every
 * per-treasure red-dot entry and the menu red dot from the cache, bag counts and config. The
 * amulet replies follow the same pattern with CAmuletMainInfo and the equip list, and
 * UpdateAmuletRedPoint refreshes the amulet dot. Release undoes the registrations and clears the
 * caches, so treasure red-dot code only produces results between Create and Release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// Logic object for one CMoudlePlay. The treasure half and the amulet half share its
    /// registration lifetime, its red-dot service and its item-change hooks. The UI logic objects
    /// further down are built lazily the first time their property is read, and Release closes and
    /// forgets most of them.
    /// </summary>
    public class CLogicNationalTreasure : CLogicBase
    {
        #region LogicBase
        /// <summary>
        /// Result delegates receive the server's success flag, and handlers call them even when it
        /// is false.
        /// </summary>
        public delegate void DelegateUnlockTreasureResult(bool bResult, int nTreasureDataID); // 解锁国器
        /// <summary>
        /// bAdvance is false when the level-up reply raises this delegate and true when the
        /// grade-up reply raises it, so one listener can serve both replies.
        /// </summary>
        public delegate void DelegateUpdateTreasureLevelAndGradeResult(bool bResult, int nTreasureDataID, bool bAdvance); // 国器升级/进阶
        /// <summary>
        /// nGroupIndex is the reply's typeIndex, a position in the treasure's elementStoneGroups
        /// list. nStoneIndex is the stone's own index field, not its position inside the group
        /// list.
        /// </summary>
        public delegate void DelegateInlayTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex, int nItemID); // 镶嵌国器石
        public delegate void DelegatePutoffTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex); // 拆卸国器石
        public delegate void DelegateChartLevelUpResult(bool bResult, int nTreasureDataID, int nChartLevel); // 星图升级
        public delegate void DelegateChartHoleUnlockResult(bool bResult, int nTreasureDataID, int nHoleIndex); // 星孔解锁
        public delegate void DelegateChangedChartHoleTypeResult(bool bResult, int nTreasureDataID, int nHoleIndex); // 更改星孔属性
        public delegate void DelegateChartHoleUpgradeResult(bool bResult, int nTreasureDataID, int nHoleIndex); // 星孔升级
        public delegate void DelegateChartHoleStuntRandomResult(bool bResult, int nTreasureDataID); // 更改星图异动
        /// <summary>
        /// This delegate carries no success flag. It is raised on a successful use reply, and also
        /// by the list handler for each treasure the list marks as used.
        /// </summary>
        public delegate void DelegateUseTreasureResult(int nTreasureDataID); // 使用国器皮肤
        public delegate void DelegateChangedTreasureRedPoint(); // 国器红点有变化
        /// <summary>
        /// The target item id and both group counts come straight from the combine reply and are
        /// not checked or changed.
        /// </summary>
        public delegate void DelegateCombineElementStoneResult(bool bResult, int nTargetItemId, int nSuccGroupCount, int nCostGroupCount); // 合成五行宝石
        /// <summary>
        /// These are plain public delegate fields, so any holder can assign over them or invoke
        /// them. Each handler checks for null before invoking, because no listener may be attached.
        /// </summary>
        public DelegateUnlockTreasureResult EventUnlockTreasureResult;
        public DelegateUpdateTreasureLevelAndGradeResult EventUpdateTreasureLevelAndGradeResult;
        public DelegateInlayTreasureResult EventInlayTreasureResult;
        public DelegatePutoffTreasureResult EventPutoffTreasureResult;
        public DelegateChartLevelUpResult EventChartLevelUpResult;
        public DelegateChartHoleUnlockResult EventChartHoleUnlockResult;
        public DelegateChangedChartHoleTypeResult EventChangedChartHoleTypeResult;
        public DelegateChartHoleUpgradeResult EventChartHoleUpgradeResult;
        public DelegateChartHoleStuntRandomResult EventChartHoleStuntRandomResult;
        public DelegateUseTreasureResult EventUseTreasureResult;
        public DelegateChangedTreasureRedPoint EventChangedTreasureRedPoint;
        public DelegateCombineElementStoneResult EventCombineElementStoneResult;
        public Action EventUpdateMainRedPoint;
        #endregion
        /// <summary>
        /// Backing field for AmuletMainInfo. UpdateAmuletRedPoint and GetAmuletRedPoint read this
        /// field directly instead of the property, so while it is null they treat amulet data as
        /// not yet received. Release sets it back to null.
        /// </summary>
        private CAmuletMainInfo mAmuletMainInfo;
        /// <summary>
        /// Amulet equip entries in equip-id order, filled by the 2050 list reply and the 2066 full
        /// push. Lookups by equip id walk this list.
        /// </summary>
        private List<CAmuletEquipInfo> mAmuletEquipListInfo;
        
        /// <summary>
        /// 据点信物主信息缓存
        /// </summary>
        public CAmuletMainInfo AmuletMainInfo
        {
            // Creates an empty CAmuletMainInfo on first read, so a handler that writes through the
            // property works even when its message is the first amulet message to arrive.
            get
            {
                if (mAmuletMainInfo == null)
                {
                    mAmuletMainInfo = new CAmuletMainInfo();
                }
                return mAmuletMainInfo;
            }
        }

        /// <summary>
        /// Created empty on first read. The equip handlers index into it and replace its contents,
        /// so callers always get a non-null list.
        /// </summary>
        public List<CAmuletEquipInfo> AmuletEquipListInfo
        {
            get
            {
                if (mAmuletEquipListInfo == null)
                {
                    mAmuletEquipListInfo = new List<CAmuletEquipInfo>();
                }
                return mAmuletEquipListInfo;
            }
        }

        #region 主界面UI逻辑
        /// <summary>
        /// This getter and most of those below build their UI logic with
        /// CGameMaster.Instance.MoudlePlay rather than the m_iMoudlePlay field passed to the
        /// constructor.
        /// </summary>
        UiAmuletEnergyOutputListLogic m_uiAmuletEnergyOutputListLogic;
        public UiAmuletEnergyOutputListLogic AmuletEnergyOutputListLogic
        {
            get
            {
                if (m_uiAmuletEnergyOutputListLogic == null)
                {
                    m_uiAmuletEnergyOutputListLogic = new UiAmuletEnergyOutputListLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_uiAmuletEnergyOutputListLogic;
            }
        }
        UiAmuletMainLogic m_uiAmuletMainLogic;
        public UiAmuletMainLogic AmuletMainLogic
        {
            get
            {
                if (m_uiAmuletMainLogic == null)
                {
                    m_uiAmuletMainLogic = new UiAmuletMainLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_uiAmuletMainLogic;
            }
        }

        /// <summary>
        /// This UI logic is built with no constructor argument, unlike the other lazily created
        /// ones.
        /// </summary>
        UiAmuletPropertyLogic m_uiAmuletPropertyLogic;
        public UiAmuletPropertyLogic AmuletPropertyLogic
        {
            get
            {
                if (m_uiAmuletPropertyLogic == null)
                {
                    m_uiAmuletPropertyLogic = new UiAmuletPropertyLogic();
                }
                return m_uiAmuletPropertyLogic;
            }
        }
        /// <summary>
        /// The treasure UI logics below follow the same lazy pattern. ReleaseAllUIInstance resets
        /// each of these fields to null, so the next read creates a fresh instance.
        /// </summary>
        UiNationalTreasureLogic m_iUiNationalTreasureLogic = null;
        public UiNationalTreasureLogic UINationalTreasureLogic
        {
            get
            {
                if (m_iUiNationalTreasureLogic == null)
                {
                    m_iUiNationalTreasureLogic = new UiNationalTreasureLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureLogic;
            }
        }
        UiNationalTreasureDetailsLogic m_iUiNationalTreasureDetailsLogic = null;
        public UiNationalTreasureDetailsLogic UINationalTreasureDetailsLogic
        {
            get
            {
                if (m_iUiNationalTreasureDetailsLogic == null)
                {
                    m_iUiNationalTreasureDetailsLogic = new UiNationalTreasureDetailsLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureDetailsLogic;
            }
        }
        UiNationalTreasureUnlockLogic m_iUiNationalTreasureUnlockLogic = null;
        public UiNationalTreasureUnlockLogic UINationalTreasureUnlockLogic
        {
            get
            {
                if (m_iUiNationalTreasureUnlockLogic == null)
                {
                    m_iUiNationalTreasureUnlockLogic = new UiNationalTreasureUnlockLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureUnlockLogic;
            }
        }
        UiNationalTreasureJewelLogic m_iUiNationalTreasureJewelLogic = null;
        public UiNationalTreasureJewelLogic UINationalTreasureJewelLogic
        {
            get
            {
                if (m_iUiNationalTreasureJewelLogic == null)
                {
                    m_iUiNationalTreasureJewelLogic = new UiNationalTreasureJewelLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureJewelLogic;
            }
        }
        UiNationalTreasureJewelCombineLogic m_iUiNationalTreasureJewelCombineLogic = null;
        public UiNationalTreasureJewelCombineLogic UINationalTreasureJewelCombineLogic
        {
            get
            {
                if (m_iUiNationalTreasureJewelCombineLogic == null)
                {
                    m_iUiNationalTreasureJewelCombineLogic = new UiNationalTreasureJewelCombineLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureJewelCombineLogic;
            }
        }
        UiNationalTreasureHoleInfoLogic m_iUiNationalTreasureHoleInfoLogic = null;
        public UiNationalTreasureHoleInfoLogic UINationalTreasureHoleInfoLogic
        {
            get
            {
                if (m_iUiNationalTreasureHoleInfoLogic == null)
                {
                    m_iUiNationalTreasureHoleInfoLogic = new UiNationalTreasureHoleInfoLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureHoleInfoLogic;
            }
        }
        UiNationalTreasureStuntInfoLogic m_iUiNationalTreasureStuntInfoLogic = null;
        public UiNationalTreasureStuntInfoLogic UINationalTreasureStuntInfoLogic
        {
            get
            {
                if (m_iUiNationalTreasureStuntInfoLogic == null)
                {
                    m_iUiNationalTreasureStuntInfoLogic = new UiNationalTreasureStuntInfoLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureStuntInfoLogic;
            }
        }
        UiNationalTreasurePropsLogic m_iUiNationalTreasurePropsLogic = null;
        public UiNationalTreasurePropsLogic UINationalTreasurePropsLogic
        {
            get
            {
                if (m_iUiNationalTreasurePropsLogic == null)
                {
                    m_iUiNationalTreasurePropsLogic = new UiNationalTreasurePropsLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasurePropsLogic;
            }
        }
        UiNationalTreasureHoleUpgradeLogic m_iUiNationalTreasureHoleUpgradeLogic = null;
        public UiNationalTreasureHoleUpgradeLogic UINationalTreasureHoleUpgradeLogic
        {
            get
            {
                if (m_iUiNationalTreasureHoleUpgradeLogic == null)
                {
                    m_iUiNationalTreasureHoleUpgradeLogic = new UiNationalTreasureHoleUpgradeLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureHoleUpgradeLogic;
            }
        }
        UiNationalTreasureChartRuleTipsLogic m_iUiNationalTreasureChartRuleTipsLogic = null;
        public UiNationalTreasureChartRuleTipsLogic UINationalTreasureChartRuleTipsLogic
        {
            get
            {
                if (m_iUiNationalTreasureChartRuleTipsLogic == null)
                {
                    m_iUiNationalTreasureChartRuleTipsLogic = new UiNationalTreasureChartRuleTipsLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiNationalTreasureChartRuleTipsLogic;
            }
        }
        UiAmuletEquipLogic m_uiAmuletEquipLogic;
        public UiAmuletEquipLogic AmuletEquipLogic
        {
            get
            {
                if (m_uiAmuletEquipLogic == null)
                {
                    m_uiAmuletEquipLogic = new UiAmuletEquipLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_uiAmuletEquipLogic;
            }
        }
        #endregion
        
        #region 国器本地数据
        /// <summary>
        /// 本地数据
        /// </summary>
        private List<NationalTreasureData> m_ltNationalTreasureLocal;
        /// <summary>
        /// Subset of m_ltNationalTreasureLocal holding the rows whose first arrType entry is 0. It
        /// is filled by InitNationalTreasureLocal and emptied in Release.
        /// </summary>
        private List<NationalTreasureData> m_ltNationalTreasureNoChartLocal;
        /// <summary>
        /// Id of the treasure currently in use. It stays 0 until a list reply or a use reply sets
        /// it. RefreshTreasureSkillInfo treats any value not above 0 as "no treasure", so starting
        /// at 0 means the first use only adds a skill.
        /// </summary>
        private int m_nUseTreasureID;
        /// <summary>
        /// The play module passed to the constructor. It supplies item counts, the red-dot service,
        /// role skill info, notices, the function-open check and the network game used for sending.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        #endregion

        #region 国器服务器数据
        /// <summary>
        /// Server state per treasure id. Only unlocked treasures get an entry, so a missing key is
        /// how every check in this class reads "locked". Most handlers change the stored Treasure
        /// objects in place rather than replacing them; the unlock reply, the list reply and the
        /// hole level-up reply are the exceptions.
        /// </summary>
        private Dictionary<int, Treasure> m_dicNationalTreasureSvr;
        #endregion

        #region 红点
        /// <summary>
        /// One red-dot entry per config treasure id. The entries are created by
        /// InitNationalTreasureLocal and have their flags rewritten on every ReSetRedPoint.
        /// </summary>
        private Dictionary<int, NationalTreasureRedPoint> m_dicNationalTreasureRedPoint;
        #endregion

        #region LogicBase

        /// <summary>
        /// Only stores the play module. Handler registration and config loading wait for Create, so
        /// nothing in this object is usable before then.
        /// </summary>
        public CLogicNationalTreasure(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Registers every server reply handler with the shared ATPackage, hooks the material and
        /// coin events, calls base.Create, and then builds the local config lists. Each
        /// registration here has a matching unregistration in Release, so a new message has to be
        /// added in both places.
        /// </summary>
        public override void Create()
        {
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<STreasureListMsg1700>((int) ProtocolId.Server.STreasureListMsg1700, HandleSNationalTreasureListMsg1700);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SUnlockTreasureResultMsg1702>((int)ProtocolId.Server.SUnlockTreasureResultMsg1702, HandleSUnlockTreasureResultMsg1702);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<STreasureLevelUpResultMsg1704>((int)ProtocolId.Server.STreasureLevelUpResultMsg1704, HandleSTreasureLevelUpResultMsg1704);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<STreasureGradeUpResultMsg1706>((int)ProtocolId.Server.STreasureGradeUpResultMsg1706, HandleSTreasureGradeUpResultMsg1706);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<STreasureInlayResultMsg1708>((int)ProtocolId.Server.STreasureInlayResultMsg1708, HandleSTreasureInlayResultMsg1708);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<STreasurePutoffResultMsg1710>((int)ProtocolId.Server.STreasurePutoffResultMsg1710, HandleSTreasurePutoffResultMsg1710);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SCombineElementStoneResultMsg1712>((int)ProtocolId.Server.SCombineElementStoneResultMsg1712, HandleSCombineElementStoneResultMsg1712);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SUnlockChartHoleResultMsg1714>((int)ProtocolId.Server.SUnlockChartHoleResultMsg1714, HandleSUnlockChartHoleResultMsg1714);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SChangeChartHoleTypeResultMsg1716>((int)ProtocolId.Server.SChangeChartHoleTypeResultMsg1716, HandleSChangeChartHoleTypeResultMsg1716);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<STreasureChartLevelUpResultMsg1718>((int)ProtocolId.Server.STreasureChartLevelUpResultMsg1718, HandleSTreasureChartLevelUpResultMsg1718);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<STreasureChartHoleLevelUpResultMsg1720>((int)ProtocolId.Server.STreasureChartHoleLevelUpResultMsg1720, HandleSTreasureChartHoleLevelUpResultMsg1720);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRandomTreasureChartStuntStockResultMsg1741>((int)ProtocolId.Server.SRandomTreasureChartStuntStockResultMsg1741, HandleSRandomTreasureChartStuntStockResultMsg1741);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SUseTreasureResultMsg1743>((int)ProtocolId.Server.SUseTreasureResultMsg1743, HandleSUseTreasureResultMsg1743);
            // The amulet replies from here on are registered together with the treasure replies
            // and are removed at the same point in Release.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SResponseAmuletInfoMsg1909>((int)ProtocolId.Server.SResponseAmuletInfoMsg1909, HandleSResponseAmuletInfoMsg1909);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SUpgradeOrLevelAmuletResultMsg1911>((int)ProtocolId.Server.SUpgradeOrLevelAmuletResultMsg1911, HandleSUpgradeOrLevelAmuletResultMsg1911);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRewardAmuletTaskResultMsg1913>((int)ProtocolId.Server.SRewardAmuletTaskResultMsg1913, HandleSRewardAmuletTaskResultMsg1913);
            // The 2050 equip list reply is routed to HandleSResponseAmuletInfoMsg2050, a handler
            // whose name does not follow its message type. Renaming one needs the matching change
            // in Release.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRspAmuletEquipList2050>((int) ProtocolId.Server.SRspAmuletEquipList2050, HandleSResponseAmuletInfoMsg2050);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRspAmuletEquipDetail2052>((int) ProtocolId.Server.SRspAmuletEquipDetail2052, HandleSRspAmuletEquipDetail2052);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SUpdateAmuletEquipUnlockInfo2048>((int)ProtocolId.Server.SUpdateAmuletEquipUnlockInfo2048, HandleSUpdateAmuletEquipUnlockInfo2048);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRspAmuletEquipSkill2056>((int) ProtocolId.Server.SRspAmuletEquipSkill2056, HandleSRspAmuletEquipSkill2056);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRspAmuletEquipLevelUp2054>((int) ProtocolId.Server.SRspAmuletEquipLevelUp2054, HandleSRspAmuletEquipLevelUp2054);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRspAmuletEquipInfo2065>((int) ProtocolId.Server.SRspAmuletEquipInfo2065, HandleSRspAmuletEquipInfo2065);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SSendAllAmuletEquipInfo2066>((int) ProtocolId.Server.SSendAllAmuletEquipInfo2066, HandleSSendAllAmuletEquipInfo2066);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SUpdateAmuletSkillProgress2067>((int) ProtocolId.Server.SUpdateAmuletSkillProgress2067, HandleSUpdateAmuletSkillProgress2067);

            // Item and coin changes can enable or disable a cost check, so both feed the red-dot
            // refresh. They are removed again in Release.
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            m_iMoudlePlay.EventCoinNumChanged += UpdateItemMaterial;
            
            base.Create();
            // Local config lists and red-dot entries are built after the base setup.
            InitNationalTreasureLocal();
        }

        /// <summary>
        /// Unregisters every reply handler and both event hooks first. It then empties the config
        /// lists, the server dictionary and the red-dot entries and closes the open UI. After this,
        /// ReSetRedPoint returns early until Create builds the config list again.
        /// </summary>
        public override void Release()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<STreasureListMsg1700>((int)ProtocolId.Server.STreasureListMsg1700, HandleSNationalTreasureListMsg1700);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SUnlockTreasureResultMsg1702>((int)ProtocolId.Server.SUnlockTreasureResultMsg1702, HandleSUnlockTreasureResultMsg1702);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<STreasureLevelUpResultMsg1704>((int)ProtocolId.Server.STreasureLevelUpResultMsg1704, HandleSTreasureLevelUpResultMsg1704);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<STreasureGradeUpResultMsg1706>((int)ProtocolId.Server.STreasureGradeUpResultMsg1706, HandleSTreasureGradeUpResultMsg1706);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<STreasureInlayResultMsg1708>((int)ProtocolId.Server.STreasureInlayResultMsg1708, HandleSTreasureInlayResultMsg1708);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<STreasurePutoffResultMsg1710>((int)ProtocolId.Server.STreasurePutoffResultMsg1710, HandleSTreasurePutoffResultMsg1710);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SCombineElementStoneResultMsg1712>((int)ProtocolId.Server.SCombineElementStoneResultMsg1712, HandleSCombineElementStoneResultMsg1712);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SUnlockChartHoleResultMsg1714>((int)ProtocolId.Server.SUnlockChartHoleResultMsg1714, HandleSUnlockChartHoleResultMsg1714);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SChangeChartHoleTypeResultMsg1716>((int)ProtocolId.Server.SChangeChartHoleTypeResultMsg1716, HandleSChangeChartHoleTypeResultMsg1716);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<STreasureChartLevelUpResultMsg1718>((int)ProtocolId.Server.STreasureChartLevelUpResultMsg1718, HandleSTreasureChartLevelUpResultMsg1718);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<STreasureChartHoleLevelUpResultMsg1720>((int)ProtocolId.Server.STreasureChartHoleLevelUpResultMsg1720, HandleSTreasureChartHoleLevelUpResultMsg1720);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRandomTreasureChartStuntStockResultMsg1741>((int)ProtocolId.Server.SRandomTreasureChartStuntStockResultMsg1741, HandleSRandomTreasureChartStuntStockResultMsg1741);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SUseTreasureResultMsg1743>((int)ProtocolId.Server.SUseTreasureResultMsg1743, HandleSUseTreasureResultMsg1743);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SResponseAmuletInfoMsg1909>((int)ProtocolId.Server.SResponseAmuletInfoMsg1909, HandleSResponseAmuletInfoMsg1909);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SUpgradeOrLevelAmuletResultMsg1911>((int)ProtocolId.Server.SUpgradeOrLevelAmuletResultMsg1911, HandleSUpgradeOrLevelAmuletResultMsg1911);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRewardAmuletTaskResultMsg1913>((int)ProtocolId.Server.SRewardAmuletTaskResultMsg1913, HandleSRewardAmuletTaskResultMsg1913);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRspAmuletEquipList2050>((int) ProtocolId.Server.SRspAmuletEquipList2050, HandleSResponseAmuletInfoMsg2050);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRspAmuletEquipDetail2052>((int) ProtocolId.Server.SRspAmuletEquipDetail2052, HandleSRspAmuletEquipDetail2052);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SUpdateAmuletEquipUnlockInfo2048>((int)ProtocolId.Server.SUpdateAmuletEquipUnlockInfo2048, HandleSUpdateAmuletEquipUnlockInfo2048);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRspAmuletEquipSkill2056>((int) ProtocolId.Server.SRspAmuletEquipSkill2056, HandleSRspAmuletEquipSkill2056);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRspAmuletEquipLevelUp2054>((int) ProtocolId.Server.SRspAmuletEquipLevelUp2054, HandleSRspAmuletEquipLevelUp2054);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRspAmuletEquipInfo2065>((int) ProtocolId.Server.SRspAmuletEquipInfo2065, HandleSRspAmuletEquipInfo2065);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SSendAllAmuletEquipInfo2066>((int) ProtocolId.Server.SSendAllAmuletEquipInfo2066, HandleSSendAllAmuletEquipInfo2066);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SUpdateAmuletSkillProgress2067>((int) ProtocolId.Server.SUpdateAmuletSkillProgress2067, HandleSUpdateAmuletSkillProgress2067);

            m_iMoudlePlay.EventCoinNumChanged -= UpdateItemMaterial;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            ClearNationalTreasureLocal();
            ClearNationalTreasureSvr();
            ClearNationalTreasureRedPoint();
            // Closes any tracked UI that is still showing before its reference is dropped.
            ReleaseAllUIInstance();
            // The gem cache is dropped so it is rebuilt from the table after the next Create.
            if (m_ltFiveElementGemData != null)
            {
                m_ltFiveElementGemData.Clear();
                m_ltFiveElementGemData = null;
            }
            // The next read of AmuletMainInfo creates a fresh object. UpdateAmuletRedPoint does
            // nothing until a reply sets the grade again.
            mAmuletMainInfo = null;

            base.Release();
        }
        /// <summary>
        /// For each tracked UI logic, closes it only if it is showing, then nulls the field so the
        /// lazy getter builds a new instance on the next read.
        /// </summary>
        private void ReleaseAllUIInstance()
        {
            if (m_iUiNationalTreasureLogic != null)
            {
                if (m_iUiNationalTreasureLogic.IsShowing)
                {
                    m_iUiNationalTreasureLogic.Close();
                }
                m_iUiNationalTreasureLogic = null;
            }
            if (m_iUiNationalTreasureDetailsLogic != null)
            {
                if (m_iUiNationalTreasureDetailsLogic.IsShowing)
                {
                    m_iUiNationalTreasureDetailsLogic.Close();
                }
                m_iUiNationalTreasureDetailsLogic = null;
            }
            if (m_iUiNationalTreasureUnlockLogic != null)
            {
                if (m_iUiNationalTreasureUnlockLogic.IsShowing)
                {
                    m_iUiNationalTreasureUnlockLogic.Close();
                }
                m_iUiNationalTreasureUnlockLogic = null;
            }
            if (m_iUiNationalTreasureJewelLogic != null)
            {
                if (m_iUiNationalTreasureJewelLogic.IsShowing)
                {
                    m_iUiNationalTreasureJewelLogic.Close();
                }
                m_iUiNationalTreasureJewelLogic = null;
            }
            if (m_iUiNationalTreasureJewelCombineLogic != null)
            {
                if (m_iUiNationalTreasureJewelCombineLogic.IsShowing)
                {
                    m_iUiNationalTreasureJewelCombineLogic.Close();
                }
                m_iUiNationalTreasureJewelCombineLogic = null;
            }
            if (m_iUiNationalTreasureHoleInfoLogic != null)
            {
                if (m_iUiNationalTreasureHoleInfoLogic.IsShowing)
                {
                    m_iUiNationalTreasureHoleInfoLogic.Close();
                }
                m_iUiNationalTreasureHoleInfoLogic = null;
            }
            if (m_iUiNationalTreasureStuntInfoLogic != null)
            {
                if (m_iUiNationalTreasureStuntInfoLogic.IsShowing)
                {
                    m_iUiNationalTreasureStuntInfoLogic.Close();
                }
                m_iUiNationalTreasureStuntInfoLogic = null;
            }
            if (m_iUiNationalTreasurePropsLogic != null)
            {
                if (m_iUiNationalTreasurePropsLogic.IsShowing)
                {
                    m_iUiNationalTreasurePropsLogic.Close();
                }
                m_iUiNationalTreasurePropsLogic = null;
            }
            if (m_iUiNationalTreasureHoleUpgradeLogic != null)
            {
                if (m_iUiNationalTreasureHoleUpgradeLogic.IsShowing)
                {
                    m_iUiNationalTreasureHoleUpgradeLogic.Close();
                }
                m_iUiNationalTreasureHoleUpgradeLogic = null;
            }
            if (m_iUiNationalTreasureChartRuleTipsLogic != null)
            {
                if (m_iUiNationalTreasureChartRuleTipsLogic.IsShowing)
                {
                    m_iUiNationalTreasureChartRuleTipsLogic.Close();
                }
                m_iUiNationalTreasureChartRuleTipsLogic = null;
            }
            if (m_uiAmuletMainLogic != null)
            {
                if (m_uiAmuletMainLogic.IsShowing)
                {
                    m_uiAmuletMainLogic.Close();
                }
                m_uiAmuletMainLogic = null;
            }
            if (m_uiAmuletPropertyLogic != null)
            {
                if (m_uiAmuletPropertyLogic.IsShowing)
                {
                    m_uiAmuletPropertyLogic.Close();
                }
                m_uiAmuletPropertyLogic = null;
            }
        }
        #endregion
        #region Assessable Functions

        /// <summary>
        /// Recomputes every treasure red-dot flag from scratch, then writes the menu red dot and
        /// raises EventChangedTreasureRedPoint. It reads only the cached server data, the bag
        /// counts and the config tables, so it can be called after any change. Most successful
        /// treasure replies and the relevant item and coin changes call it.
        /// </summary>
        public void ReSetRedPoint()
        {
            // While the function is closed, the previous flags and menu red-dot state are left
            // unchanged.
            if (!m_iMoudlePlay.IsOpenFunction(E_UIForType.UI_NationalTreasure))
            {
                return;
            }

            // The config list is null before Create and after Release. In that case no flag is
            // touched and no event is raised.
            if (m_ltNationalTreasureLocal == null)
            {
                return;
            }

            // 尽量不要用已经显示过的数据判别，因为有些数据的整个模块没有打开，需要显示红点
            // 但是界面没有数据改变的时候，该数据并不会更新
            foreach (var iData in m_ltNationalTreasureLocal)
            {
                // 一定在字典内
                if (!DicNationalTreasureRedPoint.ContainsKey(iData.iId))
                {
                    continue;
                }
                NationalTreasureRedPoint iRedPoint = DicNationalTreasureRedPoint[iData.iId];
                if (iRedPoint == null)
                {
                    continue;
                }

                // Slots per five-element group and the number of groups. Their product is the size
                // of the flat slot key space used by dicRedInlay.
                int nInit = NationalTreasureConfigData.Get().nFiveElementsInlayNum;
                int nInitAllNum = NationalTreasureConfigData.Get().nFiveElementsInlayTypeNum;

                // Every flag is cleared first, so a condition that no longer holds turns its dot
                // off instead of leaving it lit from an earlier pass.
                iRedPoint.bRedUnlock = false;
                iRedPoint.bRedTreasureUpgrade = false;
                iRedPoint.bRedTreasureAdvance = false;
                iRedPoint.bRedFiveJewelCombine = false;
                iRedPoint.bRedChartUpgrade = false;
                
                // 每次清空重新计算
                if (iRedPoint.dicRedInlay != null)
                {
                    iRedPoint.dicRedInlay.Clear();
                    // Keys are added for every possible group and slot, even for groups this
                    // treasure does not have yet. Later code can then set any key it computes
                    // without adding it.
                    for (int nGroupIndex = 0; nGroupIndex < nInitAllNum; nGroupIndex++)
                    {
                        for (int nIndex = 0; nIndex < nInit; nIndex++)
                        {
                            // Slots are numbered across all groups. With nFiveElementsInlayNum =
                            // 3, group 2 slot 1 becomes key 2 * 3 + 1 = 7. The inlay lookups below
                            // use the same numbering.
                            int nStoneIndex = nGroupIndex * nInit + nIndex;
                            iRedPoint.dicRedInlay.Add(nStoneIndex, false);
                        }
                    }
                }

                // Hole entries are added again further down, and only when a chart level-up row
                // exists for the treasure's current chart level.
                iRedPoint.dicRedHoleUnlock.Clear();

                // A null result means the treasure has no server record, which this method reads
                // as locked.
                Treasure iTreacsureSvr = GetNationalTreasureSvrByID(iData.iId);
                // 没有解锁
                if (iTreacsureSvr == null)
                {
                    // A treasure with no server record is locked, so only the unlock dot can
                    // apply.
                    iRedPoint.bRedUnlock = CheckNationalTreasureCanUnlock(iData.iId);
                }
                else
                {
                    // 先检查升级进阶
                    if (!CheckNationalTreasureTrainFullLevel(iData.iId, iTreacsureSvr.grade, iTreacsureSvr.level))
                    {
                        // 检查是不是满级，不是满级（满级是指国器本身等级（0））
                        // 检查是否可以进阶, 可以进阶就需要检查进阶的消耗品，而不需要检查国器升级
                        if (CheckNationalTreasureCanGradeUpByID(iData.iId, iTreacsureSvr.grade, iTreacsureSvr.level))
                        {
                            // The advance cost comes from the advanced-data row named by
                            // nAdvancedUp on the current level's strengthen row. If either row is
                            // missing, the advance dot stays off.
                            NationalTreasureStrengthenData iStrengthenData;
                            if (GetNationalTreasureStrengthenData(out iStrengthenData, iData.iId, iTreacsureSvr.level))
                            {
                                NationalTreasureAdvancedData iAdvancedData;
                                if (!GetNationalTreasureAdvancedData(out iAdvancedData, iStrengthenData.nAdvancedUp))
                                {
                                    iRedPoint.bRedTreasureAdvance = false;
                                }
                                else
                                {
                                    // The advance dot uses the advanced row's ltAdvancedUpConsume,
                                    // not the level-up cost of the strengthen row.
                                    iRedPoint.bRedTreasureAdvance = CheckEnoughItemConsume(iAdvancedData.ltAdvancedUpConsume);
                                }
                            }
                            else
                            {
                                iRedPoint.bRedTreasureAdvance = false;
                            }
                        }
                        else
                        {
                            // 普通升级
                            NationalTreasureStrengthenData iStrengthenData;
                            if (!GetNationalTreasureStrengthenData(out iStrengthenData, iData.iId, iTreacsureSvr.level))
                            {
                                iRedPoint.bRedTreasureUpgrade = false;
                            }
                            else
                            {
                                // A plain level-up is lit when the bag covers the current level
                                // row's ltTreasureLvlupConsume.
                                iRedPoint.bRedTreasureUpgrade = CheckEnoughItemConsume(iStrengthenData.ltTreasureLvlupConsume);
                            }
                        }
                    }

                    // 等级大于0才会开启镶嵌
                    if (iTreacsureSvr.grade >= 1)
                    {
                        // 检查能否合成五行宝石
                        if (iRedPoint.dicRedInlay != null)
                        {
                            // The combine check scans the whole gem table and does not look at
                            // this treasure. Every unlocked treasure of grade 1 or more therefore
                            // gets the same answer.
                            iRedPoint.bRedFiveJewelCombine = CheckFiveElementJewelCanCombine();
                            if (iRedPoint.bRedFiveJewelCombine && iTreacsureSvr.elementStoneGroups != null)
                            {
                                // Combining is possible, so every slot of every existing group is
                                // flagged. With 3 slots per group and 4 groups, keys 0 to 11 are
                                // set if present.
                                int allNum = nInit * iTreacsureSvr.elementStoneGroups.Count;
                                for (int nIndex = 0; nIndex < allNum; nIndex++)
                                {
                                    if (iRedPoint.dicRedInlay.ContainsKey(nIndex))
                                    {
                                        iRedPoint.dicRedInlay[nIndex] = true;
                                    }
                                }
                            }
                            // 检查宝石背包对应的道具的等级
                            else
                            {
                                // The bag's five-element gems are fetched once per treasure and
                                // compared with each open slot below.
                                CNormalItemInfo[] arrElementGem = m_iMoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_FiveElementGem);
                                if (arrElementGem != null)
                                {
                                    if (iTreacsureSvr.elementStoneGroups != null)
                                    {
                                        // Groups are walked in server list order. The group's
                                        // position times the slots per group gives the first flat
                                        // key of that group.
                                        for (int nGroupIndex = 0; nGroupIndex < iTreacsureSvr.elementStoneGroups.Count; nGroupIndex++)
                                        {
                                            List<ElementStone> ltEquiped = iTreacsureSvr.elementStoneGroups[nGroupIndex].stone;
                                            if (ltEquiped != null)
                                            {
                                                for (int nIndex = 0; nIndex < nInit; nIndex++)
                                                {
                                                    // -1 means no key has been chosen yet; both branches
                                                    // below assign a key before it is used.
                                                    int nStoneIndex = -1;
                                                    ElementStone iEquip = null;

                                                    if (nIndex < ltEquiped.Count)
                                                    {
                                                        // For a filled position, the key is built from the
                                                        // stone's own index field, not from its position in
                                                        // the list. This lets a server list that is sparse
                                                        // or out of order still land on the right slot.
                                                        nStoneIndex = nGroupIndex * nInit + ltEquiped[nIndex].index;
                                                        iEquip = ltEquiped[nIndex];
                                                    }
                                                    else
                                                    {
                                                        // A position past the end of the server stone list
                                                        // is an empty slot, and its key uses the loop
                                                        // position. Example: group 1 holding two stones,
                                                        // with 3 slots per group, gives key 1 * 3 + 2 = 5
                                                        // for the third position.
                                                        nStoneIndex = nGroupIndex * nInit + nIndex;
                                                    }


                                                    // Only slots whose flat key is below the treasure's
                                                    // grade are open. At grade 4, keys 0 to 3 can light
                                                    // up and higher keys stay false.
                                                    if (nStoneIndex >= 0 && nStoneIndex < iTreacsureSvr.grade)
                                                    {
                                                        // itemId 0 is how the put-off handler leaves a
                                                        // removed stone, so such a stone is handled like an
                                                        // empty slot.
                                                        if (iEquip != null && iEquip.itemId != 0)
                                                        {
                                                            ItemBaseData iEquipItemData;
                                                            FiveElementsGemData iEquipFEData;
                                                            // The inlaid stone's item row gives para5, which
                                                            // keys the gem row holding its five-element type and
                                                            // jewel level. If either row is missing, the slot
                                                            // stays off.
                                                            if (AData<ItemBaseData>.Dict.TryGetValue(ltEquiped[nIndex].itemId, out iEquipItemData) &&
                                                                AData<FiveElementsGemData>.Dict.TryGetValue(iEquipItemData.para5, out iEquipFEData))
                                                            {
                                                                foreach (CNormalItemInfo itemInfo in arrElementGem)
                                                                {
                                                                    FiveElementsGemData iFEData;
                                                                    // Bag gems are resolved the same way, through their
                                                                    // model data's para5.
                                                                    if (itemInfo != null && itemInfo.aModelData != null && AData<FiveElementsGemData>.Dict.TryGetValue(itemInfo.aModelData.para5, out iFEData))
                                                                    {
                                                                        // An inlaid gem is flagged only when the bag holds a
                                                                        // gem of the same five-element type with a strictly
                                                                        // higher jewel level. The first match is enough.
                                                                        if (iEquipFEData.nType == iFEData.nType && iEquipFEData.nJewelLevel < iFEData.nJewelLevel)
                                                                        {
                                                                            if (iRedPoint.dicRedInlay.ContainsKey(nStoneIndex))
                                                                            {
                                                                                iRedPoint.dicRedInlay[nStoneIndex] = true;
                                                                            }
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (CNormalItemInfo itemInfo in arrElementGem)
                                                            {
                                                                // An empty slot (no stone, or itemId 0) lights up if
                                                                // any bag gem has para4 equal to the group's
                                                                // five-element type.
                                                                if (itemInfo != null && itemInfo.aModelData.para4 == iTreacsureSvr.elementStoneGroups[nGroupIndex].type)
                                                                {
                                                                    // If the key is not in the dictionary, the search
                                                                    // for this slot stops without setting anything.
                                                                    if (!iRedPoint.dicRedInlay.ContainsKey(nStoneIndex))
                                                                    {
                                                                        break;
                                                                    }
                                                                    iRedPoint.dicRedInlay[nStoneIndex] = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // -1 stands for "no chart yet" and is passed to the level-up lookup as is.
                        int nChartLevel = iTreacsureSvr.chartInfo != null ? iTreacsureSvr.chartInfo.level : -1;

                        NationalTreasureChartLevelUpData iChartLevelUpData;
                        // Without a level-up row for the current chart level (or for -1 when there
                        // is no chart), neither the chart dot nor any hole-unlock dot is computed
                        // for this treasure.
                        if (GetNationalTreasureChartLevelUpData(out iChartLevelUpData, iData.iId, nChartLevel))
                        {
                            // 检查是不是满级，如果不是满级检查是否可以升级
                            if (!CheckChartFullLevel(iData.iId) &&
                                CheckAllHoleLevel(iData.iId, iChartLevelUpData.nLevelUpLimit) && CheckEnoughItemConsume(iChartLevelUpData.ltLevelUpConsume))
                            {
                                iRedPoint.bRedChartUpgrade = true;
                            }

                            // 检查星孔解锁
                            if (iRedPoint.dicRedHoleUnlock != null)
                            {
                                // On missing chart or hole data, this logs the treasure id and
                                // moves on to the next treasure. Only the hole checks are skipped;
                                // flags already set for this treasure stay.
                                if (iTreacsureSvr == null || iTreacsureSvr.chartInfo == null || iTreacsureSvr.chartInfo.holes == null)
                                {
                                    BLog.E("Chart Hole Data Error, treasureID:" + iData.iId);
                                    continue;
                                }

                                // Holes are keyed by their own index field. A locked hole lights
                                // up when its hole config row exists and the bag covers that row's
                                // unlock cost.
                                foreach (var iHoleSvr in iTreacsureSvr.chartInfo.holes)
                                {
                                    if (iHoleSvr != null)
                                    {
                                        if (!iRedPoint.dicRedHoleUnlock.ContainsKey(iHoleSvr.index))
                                        {
                                            iRedPoint.dicRedHoleUnlock.Add(iHoleSvr.index, false);
                                        }

                                        NationalTreasureChartHoleData iHoleLocal;
                                        if (!iHoleSvr.unlocked && GetNationalTreasureChartHoleData(out iHoleLocal, iData.iId, iHoleSvr.index)
                                            && CheckEnoughItemConsume(iHoleLocal.ltUnlockConsume))
                                        {
                                            iRedPoint.dicRedHoleUnlock[iHoleSvr.index] = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // check all is false
            bool bOldStatus = false;
            // The menu red dot is on if any single treasure reports a set flag.
            foreach (var iRedPoint in DicNationalTreasureRedPoint.Values)
            {
                if (iRedPoint == null)
                {
                    continue;
                }

                // CheckTreasureStatus belongs to NationalTreasureRedPoint and sums up one
                // treasure's flags. The first entry that reports true ends the scan.
                if(iRedPoint.CheckTreasureStatus())
                {
                    bOldStatus = true;
                    break;
                }
            }

            // The menu state is written on every pass. UpdateItemMaterial reads this state back to
            // decide whether a later coin change needs a full recompute.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.NationalTreasure, bOldStatus);

            // Event
            if (EventChangedTreasureRedPoint != null)
            {
                EventChangedTreasureRedPoint();
            }
        }

        /// <summary>
        /// Returns null for any id without an entry, which includes every id before Create and
        /// after Release.
        /// </summary>
        public NationalTreasureRedPoint GetRedPointByID(int nTreasureID)
        {
            if (DicNationalTreasureRedPoint.ContainsKey(nTreasureID))
            {
                return DicNationalTreasureRedPoint[nTreasureID];
            }

            return null;
        }

        /// <summary>
        /// The index is a position in m_ltNationalTreasureLocal, whose order is the value order of
        /// the AData dictionary when Create ran. A missing list or an out-of-range index gives
        /// null.
        /// </summary>
        public NationalTreasureData GetNationalTreasureDataByIndxe(int nIndex)
        {
            if (m_ltNationalTreasureLocal == null)
            {
                return null;
            }

            if (nIndex < 0 || nIndex >= m_ltNationalTreasureLocal.Count)
            {
                return null;
            }
            return m_ltNationalTreasureLocal[nIndex];
        }
        /// <summary>
        /// 当前解锁的国器
        /// </summary>
        public int UseTreasureID
        {
            get
            {
                return m_nUseTreasureID;
            }
        }
        public List<NationalTreasureData> LtNationalTreasureLocal
        {
            get
            {
                return m_ltNationalTreasureLocal;
            }
        }
        public List<NationalTreasureData> LtNationalTreasureNoChartLocal
        {
            get
            {
                return m_ltNationalTreasureNoChartLocal;
            }
        }
        /// <summary>
        /// Linear search over the config rows. Returns null when the list is missing or no row has
        /// that id.
        /// </summary>
        public NationalTreasureData GetNationalTreasureDataByID(int nDataID)
        {
            if (m_ltNationalTreasureLocal == null)
            {
                return null;
            }

            foreach (var iData in m_ltNationalTreasureLocal)
            {
                if (iData.iId == nDataID)
                {
                    return iData;
                }
            }

            return null;

        }

        /// <summary>
        /// Returns 0 when the index does not resolve to a config row, otherwise that row's id.
        /// </summary>
        public int GetNationalTreasureDataIDByIndxe(int nIndex)
        {
            NationalTreasureData iData = GetNationalTreasureDataByIndxe(nIndex);
            if (iData == null)
            {
                return 0;
            }

            return iData.iId;
        }

        /// <summary>
        /// Returns -1 when no config row has the id. It reads the config list directly, so it
        /// expects Create to have built that list.
        /// </summary>
        public int GetNationalTreasureIndexByDataID(int nTreasureDataID)
        {
            int nIndex = -1;
            for (int i = 0, imax = m_ltNationalTreasureLocal.Count; i < imax; i++)
            {
                if (m_ltNationalTreasureLocal[i].iId == nTreasureDataID)
                {
                    nIndex = i;
                    break;
                }
            }

            return nIndex;
        }

        /// <summary>
        /// Created on first read, so handlers and lookups can use it even before the first list
        /// reply. ClearNationalTreasureSvr drops it in Release.
        /// </summary>
        public Dictionary<int, Treasure> DicNationalTreasureSvr
        {
            get
            {

                if (m_dicNationalTreasureSvr == null)
                {
                    m_dicNationalTreasureSvr = new Dictionary<int, Treasure>();
                }
                return m_dicNationalTreasureSvr;
            }
        }

        /// <summary>
        /// Resolves a config-list index to a treasure id, then looks up the server data. It gives
        /// null both for a bad index and for a locked treasure.
        /// </summary>
        public Treasure GetNationalTreasureSvrByIndex(int nIndex)
        {
            NationalTreasureData iData = GetNationalTreasureDataByIndxe(nIndex);
            if (iData == null)
            {
                return null;
            }

            return GetNationalTreasureSvrByID(iData.iId);
        }

        /// <summary>
        /// This is the one place the locked state is decided: null means the treasure has no server
        /// record.
        /// </summary>
        public Treasure GetNationalTreasureSvrByID(int nDataID)
        {
            if (DicNationalTreasureSvr.ContainsKey(nDataID))
            {
                return DicNationalTreasureSvr[nDataID];
            }

            return null;
        }

        /// <summary>
        /// Searches the holes by their index field, not by list position. Returns null when the
        /// treasure or its chart is missing or no hole matches.
        /// </summary>
        public StarHole GetNationalTreasureHole(int nTreasureID, int nHoleIndex)
        {
            Treasure iTreasureSer = GetNationalTreasureSvrByID(nTreasureID);
            if (iTreasureSer == null || iTreasureSer.chartInfo == null)
            {
                return null;
            }

            foreach (var iHole in iTreasureSer.chartInfo.holes)
            {
                if (iHole.index == nHoleIndex)
                {
                    return iHole;
                }
            }

            return null;
        }

        /// <summary>
        /// Strengthen rows are keyed by an id that NationalTreasureStrengthenData.GetDataID builds
        /// from treasure id and level. The other table lookups below follow the same pattern, each
        /// with its own GetDataID.
        /// </summary>
        public bool GetNationalTreasureStrengthenData(out NationalTreasureStrengthenData iData, int nTreasureDataID, int nTreasureLevel)
        {
            int nId = NationalTreasureStrengthenData.GetDataID(nTreasureDataID, nTreasureLevel);
            return AData<NationalTreasureStrengthenData>.Dict.TryGetValue(nId, out iData);
        }

        /// <summary>
        /// Uses the treasure's current server level. A bad index or a locked treasure returns false
        /// with iData set to null.
        /// </summary>
        public bool GetNationalTreasureStrengthenDataByIndxe(out NationalTreasureStrengthenData iData, int nIndex)
        {
            NationalTreasureData iTreasureData = GetNationalTreasureDataByIndxe(nIndex);
            if (iTreasureData == null)
            {
                iData = null;
                return false;
            }

            Treasure iTreasureSvr = GetNationalTreasureSvrByID(iTreasureData.iId);
            if (iTreasureSvr == null)
            {
                iData = null;
                return false;
            }

            return GetNationalTreasureStrengthenData(out iData, iTreasureData.iId, iTreasureSvr.level);
        }
        /// <summary>
        /// 解锁状态
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public bool CheckNationalTreasureUnLockByIdx(int nIndex)
        {
            NationalTreasureData iTreasureData = GetNationalTreasureDataByIndxe(nIndex);
            if (iTreasureData == null)
            {
                return false;
            }

            return CheckNationalTreasureUnLockByID(iTreasureData.iId);
        }
        /// <summary>
        /// 解锁状态
        /// </summary>
        /// <param name="nTreasureDataID"></param>
        /// <returns></returns>
        public bool CheckNationalTreasureUnLockByID(int nTreasureDataID)
        {
            // A treasure counts as unlocked exactly when the server dictionary holds an entry for
            // it.
            if (GetNationalTreasureSvrByID(nTreasureDataID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This overload takes an advanced-data id directly, as stored in a strengthen row's
        /// nAdvancedUp.
        /// </summary>
        public bool GetNationalTreasureAdvancedData(out NationalTreasureAdvancedData iData, int nDataID)
        {
            return AData<NationalTreasureAdvancedData>.Dict.TryGetValue(nDataID, out iData);
        }

        /// <summary>
        /// This overload builds the advanced-data id from treasure id and grade instead.
        /// </summary>
        public bool GetNationalTreasureAdvancedData(out NationalTreasureAdvancedData iData, int nTreasureDataID, int nTreasureGrade)
        {
            int nId = NationalTreasureAdvancedData.GetDataID(nTreasureDataID, nTreasureGrade);
            return AData<NationalTreasureAdvancedData>.Dict.TryGetValue(nId, out iData);
        }

        /// <summary>
        /// nChartLevel can be -1 when the treasure has no chart yet, as ReSetRedPoint passes it.
        /// </summary>
        public bool GetNationalTreasureChartLevelUpData(out NationalTreasureChartLevelUpData iData, int nTreasureDataID, int nChartLevel)
        {
            int nId = NationalTreasureChartLevelUpData.GetDataID(nTreasureDataID, nChartLevel);
            return AData<NationalTreasureChartLevelUpData>.Dict.TryGetValue(nId, out iData);
        }

        /// <summary>
        /// Hole config rows are keyed by treasure id and the hole's index field.
        /// </summary>
        public bool GetNationalTreasureChartHoleData(out NationalTreasureChartHoleData iData, int nTreasureDataID, int nHoleIndex)
        {
            int nId = NationalTreasureChartHoleData.GetDataID(nTreasureDataID, nHoleIndex);
            return AData<NationalTreasureChartHoleData>.Dict.TryGetValue(nId, out iData);
        }

        public bool GetNationalTreasureChartStuntData(out NationalTreasureChartStuntData iData, int nStuntID)
        {
            return AData<NationalTreasureChartStuntData>.Dict.TryGetValue(nStuntID, out iData);
        }

        /// <summary>
        /// Builds the list of five-element types that a route of holes provides. A normal hole adds
        /// its currType. A treasure-copy hole adds one type per element group of the treasure whose
        /// id is in currType. Holes that are not found add nothing. A null array leaves ltType
        /// untouched; otherwise ltType is cleared or created first. Example: holes [2, 5], where 2
        /// is a normal hole of type 3 and 5 copies a treasure with groups of types 1 and 4, give
        /// [3, 1, 4].
        /// </summary>
        public void GetFiveElemntListByHoleIndexArray(int nTreasureID, int[] arrHoleIndex, ref List<int> ltType)
        {
            if (arrHoleIndex == null)
            {
                return;
            }

            if (ltType == null)
            {
                ltType = new List<int>();
            }
            else
            {
                ltType.Clear();
            }

            foreach (var nHoleIdx in arrHoleIndex)
            {
                StarHole iHole = GetNationalTreasureHole(nTreasureID, nHoleIdx);
                if (iHole != null)
                {

                    // 如果是国器类型（拷贝）
                    if (iHole.treasure)
                    {
                        Treasure iTreasureSvr = GetNationalTreasureSvrByID(iHole.currType);
                        if (iTreasureSvr != null && iTreasureSvr.elementStoneGroups != null && iTreasureSvr.elementStoneGroups.Count != 0)
                        {
                            foreach (var iGroup in iTreasureSvr.elementStoneGroups)
                            {
                                ltType.Add(iGroup.type);
                            }
                        }
                    }
                    // 基础类型
                    else
                    {
                        ltType.Add(iHole.currType);
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as the method above, but it also records, for each type added, the index of
        /// the hole it came from. The two lists therefore stay the same length and line up entry by
        /// entry. A copy hole whose treasure has three groups repeats its hole index three times.
        /// </summary>
        public void GetFiveElemntListAndNewHoleIdxArrayByHoleIndexArray(int nTreasureID, int[] arrHoleIndex, ref List<int> ltType, ref List<int> ltNewHoleIndex)
        {
            if (arrHoleIndex == null)
            {
                return;
            }

            if (ltType == null)
            {
                ltType = new List<int>();
            }
            else
            {
                ltType.Clear();
            }

            if (ltNewHoleIndex == null)
            {
                ltNewHoleIndex = new List<int>();
            }
            else
            {
                ltNewHoleIndex.Clear();
            }

            foreach (var nHoleIdx in arrHoleIndex)
            {
                StarHole iHole = GetNationalTreasureHole(nTreasureID, nHoleIdx);
                if (iHole != null)
                {

                    // 如果是国器类型（拷贝）
                    if (iHole.treasure)
                    {
                        Treasure iTreasureSvr = GetNationalTreasureSvrByID(iHole.currType);
                        if (iTreasureSvr != null && iTreasureSvr.elementStoneGroups != null && iTreasureSvr.elementStoneGroups.Count != 0)
                        {
                            foreach (var iGroup in iTreasureSvr.elementStoneGroups)
                            {
                                ltType.Add(iGroup.type);
                                ltNewHoleIndex.Add(nHoleIdx);
                            }
                        }
                    }
                    // 基础类型
                    else
                    {
                        ltType.Add(iHole.currType);
                        ltNewHoleIndex.Add(nHoleIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Copy of the gem table used by CheckFiveElementJewelCanCombine. It is filled on first use
        /// and dropped in Release.
        /// </summary>
        private List<FiveElementsGemData> m_ltFiveElementGemData;

        /// <summary>
        /// 能否进阶，等级足够
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public bool CheckNationalTreasureCanGradeUpByIndex(int nIndex, int nGrade, int nLevel)
        {
            NationalTreasureData iTreasureData = GetNationalTreasureDataByIndxe(nIndex);
            return CheckNationalTreasureCanGradeUpByID(iTreasureData.iId, nGrade, nLevel);
        }

        /// <summary>
        /// 能否进阶，等级足够
        /// </summary>
        /// <param name="nTreasureDataID"></param>
        /// <returns></returns>
        public bool CheckNationalTreasureCanGradeUpByID(int nTreasureDataID, int nGrade, int nLevel)
        {
            // Level 0 never offers a grade-up.
            if (nLevel == 0)
            {
                return false;
            }

            // Without a strengthen row for this level, no grade-up is reported.
            NationalTreasureStrengthenData iStrengthenData;
            if (!GetNationalTreasureStrengthenData(out iStrengthenData, nTreasureDataID, nLevel))
            {
                return false;
            }

            int nLimitID = NationalTreasureAdvancedData.GetDataID(nTreasureDataID, nGrade);
            // Grade-up is due when this level's row names an advanced-data id (above 0) that
            // differs from the id of the current grade. Once the grade has reached it, the ids
            // match and normal levelling applies again.
            if ((iStrengthenData.nAdvancedUp > 0) && (iStrengthenData.nAdvancedUp != nLimitID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// "Full" means no further training is possible. ReSetRedPoint skips both the upgrade and
        /// the advance checks for a full treasure, so neither dot can light.
        /// </summary>
        public bool CheckNationalTreasureTrainFullLevel(int nTreasureDataID, int nGrade, int nLevel)
        {
            NationalTreasureStrengthenData iStrengthenData;
            if (!GetNationalTreasureStrengthenData(out iStrengthenData, nTreasureDataID, nLevel))
            {
                return false;
            }

            NationalTreasureAdvancedData iAdvanceData;
            // The treasure counts as fully trained when this level's row points to an advanced id
            // that has no advanced-data row. A missing strengthen row means "not full".
            if (iStrengthenData.nAdvancedUp > 0 && !GetNationalTreasureAdvancedData(out iAdvanceData, iStrengthenData.nAdvancedUp))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 有没有星图，只要星图的这个属性不是固定的0，那么必定在arr的第二个，可以放星图的
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public bool CheckHaveChart(int nIndex)
        {
            // 如果没国器，默认无星图
            NationalTreasureData iData = GetNationalTreasureDataByIndxe(nIndex);
            if (iData == null)
            {
                return false;
            }

            // Any arrType with more than one entry counts as having a chart. The entries' values
            // are not looked at here.
            if (iData.arrType != null && iData.arrType.Length > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查宝石额外属性加成是否生效（目前有两种激活条件，一是只镶嵌了一种不同的宝石达到阈值，二十镶嵌了多种相同的宝石达到阈值）
        /// </summary>
        /// <param name="nNationalTreasureID"></param>
        /// <param name="nJewelCount"></param>
        /// <param name="nJewelLevel"></param>
        public bool CheckExtraPropertyActivate(int nNationalTreasureID, int nJewelCount, int nJewelLevel)
        {
            // A locked treasure, or one without element groups, never activates an extra property.
            Treasure iTreasure = GetNationalTreasureSvrByID(nNationalTreasureID);
            if (iTreasure == null || iTreasure.elementStoneGroups == null || iTreasure.elementStoneGroups.Count == 0)
            {
                return false;
            }

            int nActivateCount = 0;
            //遍历国器镶嵌的所有宝石, 只有宝石的等结大于激活条件才目标属性的宝石
            foreach (var group in iTreasure.elementStoneGroups)
            {
                if (group.stone == null || group.stone.Count <= 0)
                {
                    continue;
                }

                foreach (var _stone in group.stone)
                {
                    ItemBaseData _data;
                    FiveElementsGemData _gemData;
                    // Stones are counted across all groups. A stone counts when its gem level is
                    // at least nJewelLevel, and activation needs at least nJewelCount of them.
                    if (AData<ItemBaseData>.Dict.TryGetValue(_stone.itemId, out _data) && AData<FiveElementsGemData>.Dict.TryGetValue(_data.para5, out _gemData) && _gemData.nJewelLevel >= nJewelLevel)
                    {
                        nActivateCount = nActivateCount + 1;

                    }
                }
            }

            // Example: nJewelCount 4 and nJewelLevel 3, with stones at levels 3, 5, 2 and 3, give
            // a count of 3, so the property is not active.
            if (nActivateCount >= nJewelCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shared cost check used by the unlock, upgrade, advance, chart and hole checks. Each
        /// entry's nValue is compared with the bag count of nID, and the first shortfall returns
        /// false. Repeated ids are checked one at a time rather than summed, which is why the gem
        /// combine check merges its list first. Example: costs [(10, 5), (11, 2)] with 5 and 1 in
        /// the bag fail on the second entry.
        /// </summary>
        public bool CheckEnoughItemConsume(List<IdAndIntValue> ltItemConsume)
        {
            if (ltItemConsume == null)
            {
                return false;
            }

            for (int i = 0; i < ltItemConsume.Count; ++i)
            {
                int nCurr = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(ltItemConsume[i].nID, true);
                // A null list reports "not enough", while an empty list reports "enough". Bound
                // and unbound items count alike.
                if (ltItemConsume[i].nValue > nCurr)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The unlock cost comes from the treasure's config row. An unknown id can never be
        /// unlocked.
        /// </summary>
        public bool CheckNationalTreasureCanUnlock(int nTreasureID)
        {
            NationalTreasureData iData = GetNationalTreasureDataByID(nTreasureID);
            if (iData == null)
            {
                return false;
            }

            return CheckEnoughItemConsume(iData.ltUnLockingCondition);
        }

        public bool CheckEnoughChartHoleUnlockItem(int nNationalTreasureID, int nHoleIndex)
        {
            NationalTreasureChartHoleData iHoleData;
            if (!GetNationalTreasureChartHoleData(out iHoleData, nNationalTreasureID, nHoleIndex))
            {
                return false;
            }

            // A missing hole row reports false. A row with no unlock cost reports true.
            if (iHoleData.ltUnlockConsume != null && iHoleData.ltUnlockConsume.Count != 0)
            {
                // Unlike CheckEnoughItemConsume, a null cost list passes here. Each entry is
                // checked separately against a bag count that includes bound items.
                foreach (var iItem in iHoleData.ltUnlockConsume)
                {
                    if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(iItem.nID, true) < iItem.nValue)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sums the properties of every inlaid gem of one treasure into dicProperty. dicProperty
        /// must be non-null and is cleared first. A locked treasure leaves it empty, and a stone
        /// whose item row or gem row is missing adds nothing.
        /// </summary>
        public void GetNationalTreasureInlayPropertyByID(int nTreasureDataID, ref Dictionary<int, IdAndIntValue> dicProperty)
        {
            if (dicProperty == null)
            {
                return;
            }
            dicProperty.Clear();
            Treasure iTreasureSvr = GetNationalTreasureSvrByID(nTreasureDataID);
            if (iTreasureSvr == null)
            {
                return;
            }

            // Example: two gems that both give property 7, with values 15 and 25, produce one
            // entry for 7 with value 40.
            foreach (var iGroup in iTreasureSvr.elementStoneGroups)
            {
                foreach (var iStone in iGroup.stone)
                {
                    ItemBaseData iItemData;
                    FiveElementsGemData iFEGemData;
                    if (AData<ItemBaseData>.Dict.TryGetValue(iStone.itemId, out iItemData) &&
                        AData<FiveElementsGemData>.Dict.TryGetValue(iItemData.para5, out iFEGemData))
                    {
                        if (iFEGemData.ltProperties != null && iFEGemData.ltProperties.Count != 0)
                        {
                            foreach (var iValue in iFEGemData.ltProperties)
                            {
                                if (dicProperty.ContainsKey(iValue.nID))
                                {
                                    // Gem properties sharing an id are summed into a single entry
                                    // per id.
                                    dicProperty[iValue.nID].nValue += iValue.nValue;
                                }
                                else
                                {
                                    IdAndIntValue iDesIdAndIntValue = new IdAndIntValue();
                                    iDesIdAndIntValue.nID = iValue.nID;
                                    iDesIdAndIntValue.nValue = iValue.nValue;
                                    dicProperty.Add(iValue.nID, iDesIdAndIntValue);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the chart properties of one treasure into dicProperty as float values. Each
        /// unlocked hole adds its five-element attribute. Every hole, locked or not, adds the
        /// attribute row for its current level. Holes without a hole config row add nothing, and
        /// dicProperty is cleared first.
        /// </summary>
        public void GetNationalTreasureChartPropertyByID(int nTreasureDataID, ref Dictionary<int, IdAndFloatValue> dicProperty)
        {
            if (dicProperty == null)
            {
                return;
            }
            dicProperty.Clear();
            Treasure iTreasureSvr = GetNationalTreasureSvrByID(nTreasureDataID);
            if (iTreasureSvr == null || iTreasureSvr.chartInfo == null || iTreasureSvr.chartInfo.holes == null)
            {
                return;
            }

            foreach (var iHole in iTreasureSvr.chartInfo.holes)
            {
                NationalTreasureChartHoleData iHoleLocal;
                if (!GetNationalTreasureChartHoleData(out iHoleLocal, iTreasureSvr.id, iHole.index))
                {
                    continue;
                }

                // The five-element attribute counts only for unlocked holes that have an attribute
                // map. The level attribute below is applied outside this check.
                if (iHole.unlocked && iHoleLocal.dicFiveElementsAttribute != null)
                {
                    // key 对应 基本属性的五行的type
                    // value 对应 基本属性的基础属性
                    if (!iHole.treasure)
                    {
                        if (iHoleLocal.dicFiveElementsAttribute.ContainsKey(iHole.currType))
                        {
                            IdAndIntValue iElementValue = iHoleLocal.dicFiveElementsAttribute[iHole.currType];
                            if (dicProperty.ContainsKey(iElementValue.nID))
                            {
                                // Values with the same property id are summed, so two holes giving
                                // property 5 with 10 and 20 yield one entry of 30.
                                dicProperty[iElementValue.nID].fValue += iElementValue.nValue;
                            }
                            else
                            {
                                IdAndFloatValue iDesIdAndIntValue = new IdAndFloatValue();
                                iDesIdAndIntValue.nID = iElementValue.nID;
                                iDesIdAndIntValue.fValue = iElementValue.nValue;
                                dicProperty.Add(iDesIdAndIntValue.nID, iDesIdAndIntValue);
                            }
                        }
                    }
                    // key 对应 国器五行镶嵌组的五行类型
                    // value 对应 基本属性的基础属性
                    else
                    {
                        // On a treasure-copy hole, currType holds another treasure's id. Every
                        // element group of that treasure adds its own attribute, so one hole can
                        // add several values.
                        Treasure iTreasureCopySvr = GetNationalTreasureSvrByID(iHole.currType);
                        if (iTreasureCopySvr != null && iTreasureCopySvr.elementStoneGroups != null && iTreasureCopySvr.elementStoneGroups.Count > 0)
                        {
                            foreach (var iGroup in iTreasureCopySvr.elementStoneGroups)
                            {
                                if (iHoleLocal.dicFiveElementsAttribute.ContainsKey(iGroup.type))
                                {
                                    IdAndIntValue iElementValue = iHoleLocal.dicFiveElementsAttribute[iGroup.type];
                                    if (dicProperty.ContainsKey(iElementValue.nID))
                                    {
                                        dicProperty[iElementValue.nID].fValue += iElementValue.nValue;
                                    }
                                    else
                                    {
                                        IdAndFloatValue iDesIdAndIntValue = new IdAndFloatValue();
                                        iDesIdAndIntValue.nID = iElementValue.nID;
                                        iDesIdAndIntValue.fValue = iElementValue.nValue;
                                        dicProperty.Add(iDesIdAndIntValue.nID, iDesIdAndIntValue);
                                    }

                                }
                            }
                        }
                    }
                }

                // 星孔升级属性
                if (iHoleLocal.ltLevelAttri != null)
                {
                    // The hole level indexes ltLevelAttri directly. A level at or past the end of
                    // the list adds nothing.
                    if (iHole.level < iHoleLocal.ltLevelAttri.Count)
                    {
                        List<IdAndIntValue> ltLevelUp = iHoleLocal.ltLevelAttri[iHole.level];
                        if (ltLevelUp != null && ltLevelUp.Count > 0)
                        {
                            foreach (var iValue in ltLevelUp)
                            {
                                if (dicProperty.ContainsKey(iValue.nID))
                                {
                                    dicProperty[iValue.nID].fValue += iValue.nValue;
                                }
                                else
                                {
                                    IdAndFloatValue iDesIdAndIntValue = new IdAndFloatValue();
                                    iDesIdAndIntValue.nID = iValue.nID;
                                    iDesIdAndIntValue.fValue = iValue.nValue;
                                    dicProperty.Add(iDesIdAndIntValue.nID, iDesIdAndIntValue);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the bag covers the synthesis cost of at least one gem row. Each row's
        /// ltSynthesisItem is merged by item id before the check because CheckEnoughItemConsume
        /// compares entries one at a time. Example: a recipe listing item 30 twice at 2 each
        /// becomes one entry of 4, and a bag holding 3 fails it.
        /// </summary>
        private bool CheckFiveElementJewelCanCombine()
        {
            if (m_ltFiveElementGemData == null)
            {
                // The gem table is copied once and reused until Release sets this list to null.
                m_ltFiveElementGemData = new List<FiveElementsGemData>(AData<FiveElementsGemData>.Dict.GetRawDict().Values);
            }

            if (m_ltFiveElementGemData == null)
            {
                return false;
            }

            // One list is reused for every row and cleared at the start of each row.
            List<IdAndIntValue> ltConsume = new List<IdAndIntValue>();

            foreach (var iData in m_ltFiveElementGemData)
            {
                if (iData == null || iData.ltSynthesisItem == null)
                {
                    continue;
                }

                ltConsume.Clear();
                foreach (var idValue in iData.ltSynthesisItem)
                {
                    // 已经有这个id
                    IdAndIntValue exist = ltConsume.Find(p => p.nID == idValue.nID);
                    if (exist == null)
                    {
                        IdAndIntValue iDesIdAndIntValue = new IdAndIntValue();
                        iDesIdAndIntValue.nID = idValue.nID;
                        iDesIdAndIntValue.nValue = idValue.nValue;
                        ltConsume.Add(iDesIdAndIntValue);
                    }
                    else
                    {
                        exist.nValue += idValue.nValue;
                    }
                }

                // 有这个东西
                if (CheckEnoughItemConsume(ltConsume))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 检查星图满级
        /// </summary>
        /// <param name="nTreasureID"></param>
        /// <returns></returns>
        public bool CheckChartFullLevel(int nTreasureID)
        {
            // Without server data or a chart, the chart is not treated as full, so callers go on
            // to the upgrade checks.
            Treasure svr = GetNationalTreasureSvrByID(nTreasureID);
            if (svr == null || svr.chartInfo == null)
            {
                return false;
            }

            // The chart is full when no level-up row exists for level + 1. A treasure with no
            // server data or no chart counts as not full.
            int nLevel = svr.chartInfo.level + 1;
            NationalTreasureChartLevelUpData iChartLevelUpData2;
            if (GetNationalTreasureChartLevelUpData(out iChartLevelUpData2, svr.id, nLevel))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tests whether one route of holes meets a stunt's activation condition. The route length
        /// must equal the sum of the condition counts, and then each condition type must appear
        /// often enough in the route's type list. Example: conditions (type 1, 2) and (type 3, 1)
        /// need exactly 3 holes; types [1, 1, 3] pass, while [1, 3, 3] fail on type 1.
        /// </summary>
        public bool CheckStuntActivateByArrHoleIndex(int nTreasureDataID, int nStuntID, int[] arrHoleIndex)
        {
            if (arrHoleIndex == null)
            {
                return false;
            }

            NationalTreasureChartStuntData iStuntData;
            if (!GetNationalTreasureChartStuntData(out iStuntData, nStuntID))
            {
                return false;
            }
            if (iStuntData.ltActivationCondition == null)
            {
                return false;
            }

            //计算异动条件需要的属性数量
            int nCount = 0;
            foreach (var iIdValue in iStuntData.ltActivationCondition)
            {
                if (iIdValue != null)
                {
                    nCount += iIdValue.nValue;
                }
            }

            //取出星图已激活属性数量
            if (nCount != arrHoleIndex.Length)
            {
                // The length check counts holes, not types. A copy hole still counts once here
                // even if it adds several types below.
                return false;
            }

            List<int> ltType = null;
            GetFiveElemntListByHoleIndexArray(nTreasureDataID, arrHoleIndex, ref ltType);

            foreach (var iIdValue in iStuntData.ltActivationCondition)
            {
                int nKey = iIdValue.nID;
                int nValue = iIdValue.nValue;
                int nChartTypeValue = 0;

                foreach (var iType in ltType)
                {
                    // 统计属性数量
                    if (nKey == iType)
                    {
                        ++nChartTypeValue;
                    }
                }

                // Each condition type must appear at least its required number of times among the
                // route's hole types. A treasure-copy hole adds one type per element group of the
                // copied treasure.
                if (nValue > nChartTypeValue)
                {
                    ltType.Clear();
                    ltType = null;
                    return false;
                }
            }

            ltType.Clear();
            ltType = null;
            return true;
        }

        /// <summary>
        /// Tries every route in the config row's arrChartRoute and returns true on the first route
        /// that meets the stunt's condition. An unknown treasure id gives false.
        /// </summary>
        public bool CheckStuntActivateByID(int nTreasureDataID, int nStuntID)
        {
            NationalTreasureData iNationalTreasure = GetNationalTreasureDataByID(nTreasureDataID);
            if (iNationalTreasure == null)
            {
                return false;
            }

            int[][] arrProgram = iNationalTreasure.arrChartRoute;
            foreach (var arrHoleIndex in arrProgram)
            {
                if (CheckStuntActivateByArrHoleIndex(nTreasureDataID, nStuntID, arrHoleIndex))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when every hole in the chart has at least nLimitLevel. Missing chart or hole
        /// data gives false, and an empty hole list gives true.
        /// </summary>
        public bool CheckAllHoleLevel(int nTreasureID, int nLimitLevel)
        {
            Treasure iTreasure = GetNationalTreasureSvrByID(nTreasureID);
            if (iTreasure == null || iTreasure.chartInfo == null || iTreasure.chartInfo.holes == null)
            {
                return false;
            }
            foreach (var iHole in iTreasure.chartInfo.holes)
            {
                if (iHole.level < nLimitLevel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Example: base [(1, 100), (2, 50)] and grade [(1, 20), (3, 5)] give [(1, 120), (2, 50),
        /// (3, 5)], in the order each id is first seen.
        /// </summary>
        public List<IdAndIntValue> GetTreasureUpgradeAndAdvanceProp(List<IdAndIntValue> ltPropertyList, List<IdAndIntValue> ltGradePropertyList)
        {
            // 先把基础的加入，因为不会相互覆盖
            List<IdAndIntValue> ltRealPropList = new List<IdAndIntValue>();
            if (ltPropertyList != null)
            {
                foreach (var iProp in ltPropertyList)
                {
                    // Base and grade-up values with the same id are added together rather than
                    // replaced. The result is a new list, so the config lists are not modified.
                    IdAndIntValue exist = ltRealPropList.Find(p => p.nID == iProp.nID);
                    if (exist == null)
                    {
                        IdAndIntValue iDesIdAndIntValue = new IdAndIntValue();
                        iDesIdAndIntValue.nID = iProp.nID;
                        iDesIdAndIntValue.nValue = iProp.nValue;
                        ltRealPropList.Add(iDesIdAndIntValue);
                    }
                    else
                    {
                        exist.nValue += iProp.nValue;
                    }
                }
            }

            // 升阶增加的属性，理论上讲，增加属性应该覆盖所有已有属性，但是问题是策划把属性配在其他的公式上面了
            // 监控后台无法根据属性搜索到基础属性，需要把它改成加法
            if (ltGradePropertyList != null)
            {
                foreach (var iProp in ltGradePropertyList)
                {
                    IdAndIntValue exist = ltRealPropList.Find(p => p.nID == iProp.nID);
                    if (exist == null)
                    {
                        IdAndIntValue iDesIdAndIntValue = new IdAndIntValue();
                        iDesIdAndIntValue.nID = iProp.nID;
                        iDesIdAndIntValue.nValue = iProp.nValue;
                        ltRealPropList.Add(iDesIdAndIntValue);
                    }
                    else
                    {
                        exist.nValue += iProp.nValue;
                    }
                }
            }

            return ltRealPropList;
        }

        public bool CheckEnoughRolePeakLevel()
        {
            // Compares the role's peak level with the configured nChartHoleUpgradeLimit minus
            // 1000000, inclusive.
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel >= NationalTreasureConfigData.Get().nChartHoleUpgradeLimit - 1000000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first buff id in arrBuff is used. Its localized description is expanded with no
        /// skill environment.
        /// </summary>
        public string GetTreasureBuffDesc(NationalTreasureData iData)
        {
            if (iData != null)
            {
                BuffTemplate iBuff = null;
                AData<BuffTemplate>.Dict.TryGetValue(iData.arrBuff[0], out iBuff);
                return CTools.GetTxtPerfomExpression(iBuff.desci18n, null, new object[0]);
            }
            return null;
        }

        /// <summary>
        /// The description is expanded in an environment built from the local player's mech skill.
        /// caster.currskilllevel is set to the given level, so level-dependent text resolves for
        /// that level rather than the current one.
        /// </summary>
        public string GetTreasureSkillDesc(NationalTreasureData iData, int nTreasureSkillLevel)
        {
            if (iData != null)
            {
                SkillEnv iEnv = new SkillEnv(CGameMaster.Instance.MoudlePlay.World.Self.MechSkill, null);
                iEnv.SetupVarible("caster.currskilllevel", nTreasureSkillLevel);
                SkillTemplate iSkill = null;
                AData<SkillTemplate>.Dict.TryGetValue(iData.nSkillID, out iSkill);
                return CTools.GetTxtPerfomExpression(iSkill.desci18n, iEnv, new object[0]);
            }
            return null;
        }
        #endregion
        #region Net
        /// <summary>
        /// 国器暂时没有建筑功能，所以现在整张表都需要通知
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSNationalTreasureListMsg1700(STreasureListMsg1700 msg)
        {
            // Each treasure in the message replaces or adds its entry by id. Treasures absent from
            // the message keep their old entry, so this merges into the cache rather than
            // resetting it.
            foreach (var data in msg.treasures)
            {
                if (DicNationalTreasureSvr.ContainsKey(data.id))
                {
                    DicNationalTreasureSvr[data.id] = data;
                }
                else
                {
                    DicNationalTreasureSvr.Add(data.id, data);
                }

                // Any treasure flagged as used becomes the current one. If several are flagged,
                // the last one in the list wins.
                if (data.used)
                {
                    // The skill swap runs before m_nUseTreasureID changes, so the previous
                    // treasure's function skill is the one removed.
                    RefreshTreasureSkillInfo(m_nUseTreasureID, data.id);
                    m_nUseTreasureID = data.id;
                    if (EventUseTreasureResult != null)
                    {
                        EventUseTreasureResult(m_nUseTreasureID);
                    }
                }
            }

            // The red dots are recomputed once, after the whole list has been applied.
            ReSetRedPoint();
        }

        private void HandleSUnlockTreasureResultMsg1702(SUnlockTreasureResultMsg1702 msg)
        {
            // On failure the cache is left as is, listeners are still notified with false, and the
            // red dots are not recomputed. The level, grade, inlay, put-off, chart and hole
            // handlers below follow the same order.
            if (msg.result)
            {
                if (DicNationalTreasureSvr.ContainsKey(msg.treasureId))
                {
                    // The whole treasure object from the reply replaces any existing entry, so
                    // every one of its fields comes from the server.
                    DicNationalTreasureSvr[msg.treasureId] = msg.treasureInfo;
                }
                else
                {
                    DicNationalTreasureSvr.Add(msg.treasureId, msg.treasureInfo);
                }
            }

            if (EventUnlockTreasureResult != null)
            {
                EventUnlockTreasureResult(msg.result, msg.treasureId);
            }

            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSTreasureLevelUpResultMsg1704(STreasureLevelUpResultMsg1704 msg)
        {
            if (msg.result)
            {
                // Only the level field changes. A reply for an id that is not cached changes
                // nothing, but the event is still raised.
                if (DicNationalTreasureSvr.ContainsKey(msg.treasureId))
                {
                    DicNationalTreasureSvr[msg.treasureId].level = msg.currLevel;
                }
            }

            if (EventUpdateTreasureLevelAndGradeResult != null)
            {
                EventUpdateTreasureLevelAndGradeResult(msg.result, msg.treasureId, false);
            }

            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSTreasureGradeUpResultMsg1706(STreasureGradeUpResultMsg1706 msg)
        {
            if (msg.result)
            {
                if (DicNationalTreasureSvr.ContainsKey(msg.treasureId))
                {
                    // Only the grade field changes. Inlay slot availability in ReSetRedPoint
                    // depends on this grade.
                    DicNationalTreasureSvr[msg.treasureId].grade = msg.currGrade;
                }
            }

            if (EventUpdateTreasureLevelAndGradeResult != null)
            {
                EventUpdateTreasureLevelAndGradeResult(msg.result, msg.treasureId, true);
            }

            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSTreasureInlayResultMsg1708(STreasureInlayResultMsg1708 msg)
        {
            if (msg.result)
            {
                if (DicNationalTreasureSvr.ContainsKey(msg.treasureId))
                {
                    Treasure iTreasure = DicNationalTreasureSvr[msg.treasureId];
                    // typeIndex is a position in elementStoneGroups and is range-checked. The
                    // stone inside the group is then matched by its index field.
                    if (iTreasure != null && iTreasure.elementStoneGroups != null && msg.typeIndex >= 0 && msg.typeIndex < iTreasure.elementStoneGroups.Count)
                    {
                        ElementStoneGroup iGroup = iTreasure.elementStoneGroups[msg.typeIndex];
                        if (iGroup != null && iGroup.stone != null)
                        {
                            bool isLoaded = false;
                            for (int nIndex = 0; nIndex < iGroup.stone.Count; nIndex++)
                            {
                                // Example: a group holding stones with index 0 and 2 and a reply
                                // for index 2 overwrites the second list entry; a reply for index
                                // 1 is appended instead.
                                if (iGroup.stone[nIndex].index == msg.elementStone.index)
                                {
                                    iGroup.stone[nIndex] = msg.elementStone;
                                    isLoaded = true;
                                    break;
                                }
                            }

                            if (!isLoaded)
                            {
                                // When no stone carries the returned index, the stone is appended
                                // to the group.
                                iGroup.stone.Add(msg.elementStone);
                            }
                        }
                    }
                }
            }
            if (EventInlayTreasureResult != null)
            {
                // The event reads msg.elementStone even when result is false.
                EventInlayTreasureResult(msg.result, msg.treasureId, msg.typeIndex, msg.elementStone.index, msg.elementStone.itemId);
            }

            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSTreasurePutoffResultMsg1710(STreasurePutoffResultMsg1710 msg)
        {
            if (msg.result)
            {
                if (DicNationalTreasureSvr.ContainsKey(msg.treasureId))
                {
                    Treasure iTreasure = DicNationalTreasureSvr[msg.treasureId];
                    if (iTreasure != null && iTreasure.elementStoneGroups != null && msg.typeIndex >= 0 && msg.typeIndex < iTreasure.elementStoneGroups.Count)
                    {
                        ElementStoneGroup iGroup = iTreasure.elementStoneGroups[msg.typeIndex];
                        if (iGroup != null && iGroup.stone != null)
                        {
                            for (int nIndex = 0; nIndex < iGroup.stone.Count; nIndex++)
                            {
                                // The stone is matched by its index field, and only the first
                                // match is changed.
                                if (iGroup.stone[nIndex].index == msg.index)
                                {
                                    // The stone entry is kept with itemId 0 so slot indexes stay
                                    // stable. Red-dot code treats itemId 0 as empty.
                                    iGroup.stone[nIndex].itemId = 0;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (EventPutoffTreasureResult != null)
            {
                EventPutoffTreasureResult(msg.result, msg.treasureId, msg.typeIndex, msg.index);
            }

            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSCombineElementStoneResultMsg1712(SCombineElementStoneResultMsg1712 msg)
        {
            if (EventCombineElementStoneResult != null)
            {
                // Combining changes no cached treasure state. Item changes reach the red dots
                // through OnUpdateMaterial.
                EventCombineElementStoneResult(msg.result, msg.targetItemId, msg.succGroupCount, msg.costGroupCount);
            }
        }

        private void HandleSUnlockChartHoleResultMsg1714(SUnlockChartHoleResultMsg1714 msg)
        {
            if (msg.result)
            {
                // Every hole with the matching index field is marked unlocked; the loop does not
                // stop at the first match.
                Treasure iTreasure = GetNationalTreasureSvrByID(msg.treasureId);
                if (iTreasure != null && iTreasure.chartInfo != null && iTreasure.chartInfo.holes != null)
                {
                    foreach (var iHole in iTreasure.chartInfo.holes)
                    {
                        if (iHole.index == msg.holeIndex)
                        {
                            iHole.unlocked = true;
                        }
                    }
                }
            }

            if (EventChartHoleUnlockResult != null)
            {
                EventChartHoleUnlockResult(msg.result, msg.treasureId, msg.holeIndex);
            }


            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSChangeChartHoleTypeResultMsg1716(SChangeChartHoleTypeResultMsg1716 msg)
        {
            if (msg.result)
            {
                Treasure iTreasure = GetNationalTreasureSvrByID(msg.treasureId);
                if (iTreasure != null && iTreasure.chartInfo != null && iTreasure.chartInfo.holes != null)
                {
                    foreach (var iHole in iTreasure.chartInfo.holes)
                    {
                        if (iHole.index == msg.holeIndex)
                        {
                            iHole.treasure = msg.treasure;
                            // A type change leaves the red dots untouched; only listeners are
                            // notified.
                            iHole.currType = msg.currType;
                        }
                    }
                }
            }

            if (EventChangedChartHoleTypeResult != null)
            {
                EventChangedChartHoleTypeResult(msg.result, msg.treasureId, msg.holeIndex);
            }
        }

        private void HandleSTreasureChartLevelUpResultMsg1718(STreasureChartLevelUpResultMsg1718 msg)
        {
            if (msg.result)
            {
                if (DicNationalTreasureSvr.ContainsKey(msg.treasureId))
                {
                    Treasure iTreasure = DicNationalTreasureSvr[msg.treasureId];
                    if (iTreasure != null && iTreasure.chartInfo != null)
                    {
                        // Only the chart level changes here. Hole data is updated by the hole
                        // replies.
                        iTreasure.chartInfo.level = msg.currLevel;
                    }
                }
            }

            if (EventChartLevelUpResult != null)
            {
                EventChartLevelUpResult(msg.result, msg.treasureId, msg.currLevel);
            }

            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSTreasureChartHoleLevelUpResultMsg1720(STreasureChartHoleLevelUpResultMsg1720 msg)
        {
            if (msg.result)
            {
                if (DicNationalTreasureSvr.ContainsKey(msg.treasureId))
                {
                    Treasure iTreasure = DicNationalTreasureSvr[msg.treasureId];
                    if (iTreasure != null && iTreasure.chartInfo != null && iTreasure.chartInfo.holes != null && iTreasure.chartInfo.holes.Count > 0)
                    {
                        for (int nHoleIndex = 0; nHoleIndex < iTreasure.chartInfo.holes.Count; ++nHoleIndex)
                        {
                            // The hole is matched by its index field and then replaced by its
                            // position in the list.
                            if (iTreasure.chartInfo.holes[nHoleIndex].index == msg.holeInfo.index)
                            {
                                // The whole hole object is replaced with the server copy, so
                                // level, unlock state and type all stay in step.
                                iTreasure.chartInfo.holes[nHoleIndex] = msg.holeInfo;
                                break;
                            }
                        }
                    }
                }
            }

            if (EventChartHoleUpgradeResult != null)
            {
                // -1 is passed as the hole index when the reply carries no hole info.
                EventChartHoleUpgradeResult(msg.result, msg.treasureId, msg.holeInfo != null ? msg.holeInfo.index : -1);
            }

            if (msg.result)
            {
                ReSetRedPoint();
            }
        }

        private void HandleSRandomTreasureChartStuntStockResultMsg1741(SRandomTreasureChartStuntStockResultMsg1741 msg)
        {
            if (msg.result)
            {
                Treasure iTreasure = GetNationalTreasureSvrByID(msg.treasureId);
                // Stunt stock changes do not affect any red dot, so no recompute follows.
                if (iTreasure != null && iTreasure.chartInfo != null)
                {
                    // The stock list is replaced as a whole, never merged.
                    iTreasure.chartInfo.stuntStocks.Clear();
                    iTreasure.chartInfo.stuntStocks.AddRange(msg.stuntStocks);
                }
            }

            if (EventChartHoleStuntRandomResult != null)
            {
                EventChartHoleStuntRandomResult(msg.result, msg.treasureId);
            }
        }

        private void HandleSUseTreasureResultMsg1743(SUseTreasureResultMsg1743 msg)
        {
            // A failed use reply raises no event at all, unlike the other result handlers.
            if (msg.result)
            {
                // Same order as the list handler: remove the old skill first, then record the new
                // id.
                RefreshTreasureSkillInfo(m_nUseTreasureID, msg.treasureId);
                m_nUseTreasureID = msg.treasureId;
                if (EventUseTreasureResult != null)
                {
                    EventUseTreasureResult(msg.treasureId);
                }
            }
        }
        #endregion

        #region Local

        /// <summary>
        /// Builds the config list once from the AData dictionary's values, then the no-chart subset
        /// and any missing red-dot entries. The list order is the dictionary's value order, and
        /// every index-based lookup in this class depends on it.
        /// </summary>
        private void InitNationalTreasureLocal()
        {
            if (m_ltNationalTreasureLocal == null)
            {
                m_ltNationalTreasureLocal = new List<NationalTreasureData>(AData<NationalTreasureData>.Dict.GetRawDict().Values);
            }

            // 初始化红点字典
            if (m_ltNationalTreasureLocal != null)
            {
                // The no-chart list is only appended to here. ClearNationalTreasureLocal empties
                // it and nulls it in Release.
                if (m_ltNationalTreasureNoChartLocal == null)
                {
                    m_ltNationalTreasureNoChartLocal = new List<NationalTreasureData>();
                }

                foreach (var iData in m_ltNationalTreasureLocal)
                {
                    // A row whose first arrType entry is 0 goes into the no-chart list.
                    if (iData.arrType != null && iData.arrType.Length != 0 && iData.arrType[0] == 0)
                    {
                        m_ltNationalTreasureNoChartLocal.Add(iData);
                    }

                    if (!DicNationalTreasureRedPoint.ContainsKey(iData.iId))
                    {
                        // There is one red-dot entry per config row. Existing entries survive a
                        // repeat call and are only reset by ReSetRedPoint.
                        DicNationalTreasureRedPoint.Add(iData.iId, new NationalTreasureRedPoint(iData.iId));
                    }
                }
            }
        }

        private void ClearNationalTreasureLocal()
        {
            if (m_ltNationalTreasureLocal != null)
            {
                m_ltNationalTreasureLocal.Clear();
                m_ltNationalTreasureLocal = null;
            }

            if (m_ltNationalTreasureNoChartLocal != null)
            {
                m_ltNationalTreasureNoChartLocal.Clear();
                m_ltNationalTreasureNoChartLocal = null;
            }
        }

        private void ClearNationalTreasureSvr()
        {
            // Goes through the property, which creates an empty dictionary first if the field is
            // null, and then drops the field.
            DicNationalTreasureSvr.Clear();
            m_dicNationalTreasureSvr = null;
        }

        public Dictionary<int, NationalTreasureRedPoint> DicNationalTreasureRedPoint
        {
            get
            {

                if (m_dicNationalTreasureRedPoint == null)
                {
                    m_dicNationalTreasureRedPoint = new Dictionary<int, NationalTreasureRedPoint>();
                }
                return m_dicNationalTreasureRedPoint;
            }
        }

        /// <summary>
        /// Each entry's Release runs before the dictionary is dropped. InitNationalTreasureLocal
        /// creates new entries on the next Create.
        /// </summary>
        private void ClearNationalTreasureRedPoint()
        {
            if (m_dicNationalTreasureRedPoint != null)
            {
                foreach (var iRed in m_dicNationalTreasureRedPoint.Values)
                {
                    if (iRed != null)
                    {
                        iRed.Release();
                    }
                }

                m_dicNationalTreasureRedPoint.Clear();
                m_dicNationalTreasureRedPoint = null;
            }
        }

        /// <summary>
        /// Swaps the function skill granted by the treasure in use. It removes the old treasure's
        /// nSkillID, then adds the new treasure's skill template. Ids of 0 or below are skipped, so
        /// the first use only adds a skill. If the old and new ids are equal, the skill is removed
        /// and then added back.
        /// </summary>
        private void RefreshTreasureSkillInfo(int nOldTreasureId, int nNewTeasureId)
        {
            if (nOldTreasureId > 0)
            {
                NationalTreasureData iOldNationalTreasure = GetNationalTreasureDataByID(nOldTreasureId);
                if (iOldNationalTreasure != null && iOldNationalTreasure.nSkillID > 0)
                {
                    m_iMoudlePlay.RoleInfo.SkillInfo.RemoveFunctionSkill(iOldNationalTreasure.nSkillID);
                }
            }
            if (nNewTeasureId > 0)
            {
                NationalTreasureData iNewNationalTreasure = GetNationalTreasureDataByID(nNewTeasureId);
                if (iNewNationalTreasure != null && iNewNationalTreasure.nSkillID > 0)
                {
                    SkillTemplate skill = null;
                    if (AData<SkillTemplate>.Dict.TryGetValue(iNewNationalTreasure.nSkillID, out skill))
                    {
                        m_iMoudlePlay.RoleInfo.SkillInfo.AddFunctionSkill(skill, true);
                    }
                }
            }
        }

        /// <summary>
        /// Treasure red dots are recomputed only when the changed item's sort is listed in
        /// arrRedDotSort. The amulet dot is refreshed only when the item id is in red_dot_amulet.
        /// One item can trigger both refreshes.
        /// </summary>
        private void OnUpdateMaterial(int nItemId)
        {
            ItemBaseData iData;
            if (!AData<ItemBaseData>.Dict.TryGetValue(nItemId, out iData))
            {
                return;
            }

            foreach (int nSort in NationalTreasureConfigData.Get().arrRedDotSort)
            {
                if (iData.sort == nSort)
                {
                    ReSetRedPoint();
                    break;
                }
            }
            if (NationalTreasureConfigData.Get().red_dot_amulet != null)
            {
                foreach (var itemId in NationalTreasureConfigData.Get().red_dot_amulet)
                {
                    if (nItemId == itemId)
                    {
                        UpdateAmuletRedPoint();
                        break;
                    }
                }
            }
            

        }

        private void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        {
            // Coins are matched against red_dot_amulet through their currency item id, the same
            // way OnUpdateMaterial matches items.
            var itemId = CTools.GetCurrencyId(coinType);

            // The amulet state is read before any refresh, so the energy check below compares
            // against the state from before this change.
            var amuletReddot = m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.Amulet);
            if (coinType == E_CoinType.AmuletEquipEnergy)
            {
                // A rise can light the amulet dot and a fall can clear it, so either refreshes the
                // amulet dot.
                if ((newValue > lastValue && !amuletReddot) || (newValue < lastValue && amuletReddot))
                {
                    UpdateAmuletRedPoint();
                }
            }
            if (NationalTreasureConfigData.Get().red_dot_amulet != null)
            {
                foreach (var _itemId in NationalTreasureConfigData.Get().red_dot_amulet)
                {
                    if (itemId == _itemId)
                    {
                        UpdateAmuletRedPoint();
                        break;
                    }
                }
            }
            

            // The checks below skip a refresh when the change cannot alter the current state.
            var oldStatus = m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.NationalTreasure);
            // 道具增加且已有红点状态，不需要刷新
            if (newValue > lastValue && oldStatus == true)
            {
                return;
            }

            // 道具减少后没有红点状态，不需要刷新，因为不可能满足条件
            if (newValue < lastValue && oldStatus == false)
            {
                return;
            }

            // Example: coins fall from 500 to 300 while the menu dot is on, so the dot may need
            // clearing and the full recompute runs. An unchanged value also reaches this point.
            ReSetRedPoint();
        }

        #endregion
        #region 国器信物

        /// <summary>
        /// 发送信物服务
        /// </summary>
        public void SendGetAmuletInfoMsg()
        {
            // The request carries no fields. The reply arrives through
            // HandleSResponseAmuletInfoMsg1909.
            CRequestAmuletInfoMsg1908 msg = new CRequestAmuletInfoMsg1908();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            
        }
        /// <summary>
        /// Raised after AmuletMainInfo is set up from the 1909 reply and before the amulet dot is
        /// refreshed.
        /// </summary>
        public Action EventAmuletInfoRefresh;
        private void HandleSResponseAmuletInfoMsg1909(SResponseAmuletInfoMsg1909 msg)
        {
            // Goes through the property, so the main info object is created if this is the first
            // amulet message.
            AmuletMainInfo.SetUp(msg);
            if (EventAmuletInfoRefresh != null)
            {
                EventAmuletInfoRefresh();
            }
            UpdateAmuletRedPoint();
        }
        /// <summary>
        /// 发送顿悟
        /// </summary>
        /// <param name="nType"></param>
        public void SendUpgradeAmuletMsg(int nType)
        {
            CUpgradeOrLevelAmuletMsg1910 msg = new CUpgradeOrLevelAmuletMsg1910();
            // upType comes back in the 1911 reply and is passed to listeners as AmuletMsg1911Type.
            msg.upType = nType;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);



        }
        public Action<AmuletUpdateInfoType, AmuletMsg1911Type> EventAmuletUpgradeInfoRefresh;
        private void HandleSUpgradeOrLevelAmuletResultMsg1911(SUpgradeOrLevelAmuletResultMsg1911 msg)
        {
            AmuletMainInfo.UpdateUpgradeInfo(msg);
            if (EventAmuletUpgradeInfoRefresh != null)
            {
                // isChange is cast to AmuletUpdateInfoType and upType to AmuletMsg1911Type before
                // listeners see them.
                EventAmuletUpgradeInfoRefresh((AmuletUpdateInfoType) msg.isChange, (AmuletMsg1911Type) msg.upType);
            }
            UpdateAmuletRedPoint();
        }

        /// <summary>
        /// 领取历练奖励
        /// </summary>
        /// <param name="nTaskId"></param>
        public void SendGetAmuletTaskRewardMsg(int nTaskId)
        {
            CRewardAmuletTaskMsg1912 msg = new CRewardAmuletTaskMsg1912();
            msg.taskId = nTaskId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);       
        }
        /// <summary>
        /// Raised only for 1913 replies whose result is 1, after the task list has been updated.
        /// </summary>
        public Action EventAmuletTasksRefresh;
        private void HandleSRewardAmuletTaskResultMsg1913(SRewardAmuletTaskResultMsg1913 msg)
        {
            // This reply marks success with 1, while the skill reply below marks success with 0.
            if (msg.result != 1)
            {
                return;
            }
            AmuletMainInfo.UpdateAmuletTasks(msg);
            if (EventAmuletTasksRefresh != null)
            {
                EventAmuletTasksRefresh();
            }
            UpdateAmuletRedPoint();
        }

        /// <summary>
        /// Raised by UpdateAmuletRedPoint each time it writes the amulet menu state.
        /// </summary>
        public Action EventAmuletRedPointRefresh;

        #endregion
        #region 信物/信物装备

        /// <summary>
        /// 发送领取信物装备服务
        /// </summary>
        /// <param name="equipId"></param>
        public void SendReceiveAmuletEquipMsg(int equipId)
        {
            CReceiveAmuletEquip2057 cReceiveAmuletEquip2057 = new CReceiveAmuletEquip2057()
            {
                equip = equipId,
            };
            ATPackage.Instance.SendToServer(cReceiveAmuletEquip2057, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发回信物装备服务
        /// </summary>
        public Action EventAmuletEquipRefresh;
        private void HandleSUpdateAmuletEquipUnlockInfo2048(SUpdateAmuletEquipUnlockInfo2048 msg)
        {
            // GetAmuletRedPoint reads the equip state from this same main info object, so the
            // amulet dot refresh that follows sees the update.
            AmuletMainInfo.UpdateAmuletEquipInfo(msg);
            if (EventAmuletEquipRefresh != null)
            {
                EventAmuletEquipRefresh();
            }
            UpdateAmuletRedPoint();
        }

        /// <summary>
        /// 刷新信物红点
        /// </summary>
        private void UpdateAmuletRedPoint()
        {
            // Grade 0 means no amulet data has been set up yet, so the amulet dot is left as it
            // is.
            if (mAmuletMainInfo == null || mAmuletMainInfo.nCurGrade == 0)
            {
                return;
            }
            // The amulet menu dot is on if either the main amulet check or the equip awaken check
            // reports true. The main check runs first, and the awaken check only runs when the
            // main check is false.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Amulet, GetAmuletRedPoint() || GetAmuletEquipAwakenRedPoint());

            if (EventAmuletRedPointRefresh != null)
            {
                EventAmuletRedPointRefresh();
            }
        }

        /// <summary>
        /// 获取信物的红点
        /// </summary>
        /// <returns></returns>
        public bool GetAmuletRedPoint()
        {
            if (mAmuletMainInfo == null || mAmuletMainInfo.nCurGrade == 0)
            {
                return false;
            }
            AmuletBaseData curAmuletBaseData = null;
            AmuletLevelData curAmuletLevelData = null;
            // Base data is keyed by the current grade and level data by the current level. If
            // either row is missing, no dot is shown.
            AData<AmuletBaseData>.Dict.TryGetValue(mAmuletMainInfo.nCurGrade, out curAmuletBaseData);
            AData<AmuletLevelData>.Dict.TryGetValue(mAmuletMainInfo.nCurLevel, out curAmuletLevelData);
            if (curAmuletBaseData == null || curAmuletLevelData == null)
            {
                return false;
            }
            // A claimable equip lights the dot before any task or cost check.
            if (AmuletMainInfo.amuletEquipInfo != null && AmuletMainInfo.amuletEquipInfo.eAmuletEquipState == AmuletEquipState.CanReceive)
            {
                return true;
            }
            if (mAmuletMainInfo.ltAmuletTasks != null)
            {
                for (int i = 0; i < mAmuletMainInfo.ltAmuletTasks.Count; i++)
                {
                    var taskInfo = mAmuletMainInfo.ltAmuletTasks[i];
                    if (taskInfo != null && taskInfo.eTaskState == AmuletTaskState.CanGet)
                    {
                        return true;
                    }
                }
            }
            // When Addisappear is 0, any task still in Init hides the upgrade dot. Claimable tasks
            // were already checked above.
            if (curAmuletLevelData.Addisappear == 0 && mAmuletMainInfo.ltAmuletTasks != null)
            {
                for (int i = 0; i < mAmuletMainInfo.ltAmuletTasks.Count; i++)
                {
                    var taskInfo = mAmuletMainInfo.ltAmuletTasks[i];
                    if (taskInfo != null && taskInfo.eTaskState == AmuletTaskState.Init)
                    {
                        return false;
                    }
                }
            }
            // At the configured top grade there is nothing left to upgrade.
            if (GameConfigData.Get().amuletmax == curAmuletBaseData.iId)
            {
                return false;
            }

            // Once exp reaches expMax, the grade-up cost applies; below it, the level cost
            // applies.
            ItemNeed[] arrItemNeed = mAmuletMainInfo.nCurrExp >= curAmuletLevelData.expMax ? 
                curAmuletBaseData.GradeUpCostItemNeed : curAmuletLevelData.CostItemNeed;

            // A null cost array leaves the flag true, so the upgrade dot shows when no cost is
            // listed. Example: costs [(5, 10)] with 8 in the bag give false.
            bool bFlag = true;
            if (arrItemNeed != null)
            {
                for (int i = 0; i < arrItemNeed.Length; ++i)
                {
                    int nNum = 0;
                    nNum = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrItemNeed[i].nItemDataID, true);

                    if (arrItemNeed[i].nNumber > nNum)
                    {
                        bFlag = false;
                        break;
                    }
                }
            }
            return bFlag;
        }

        #endregion
        #region 信物装备界面逻辑

        /// <summary>
        /// Raised with the equip id and skill id after a successful skill-open reply.
        /// </summary>
        public System.Action<int, int> EventSkillInfoRefresh;

        public System.Action EventAmuletEquipRedPointRefresh;

        /// <summary>
        /// 请求信物装备界面列表
        /// </summary>
        public void SendGetAmuletEquipListMsg()
        {
            CReqAmuletEquipList2049 cReqAmuletEquipList2049 = new CReqAmuletEquipList2049();
            ATPackage.Instance.SendToServer(cReqAmuletEquipList2049, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Both handlers that raise this delegate pass true for bInit.
        /// </summary>
        public delegate void DelegateAmuletEquipListUpdate(bool bInit);

        public DelegateAmuletEquipListUpdate EventAmuletEquipListUpdate;
        /// <summary>
        /// 接受信物装备界面列表
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSResponseAmuletInfoMsg2050(SRspAmuletEquipList2050 msg)
        {
            // Sorting by equip id keeps the list order stable, and the 2066 handler relies on that
            // order.
            msg.tab.Sort((message.AmuletEquipTabInfo info1, message.AmuletEquipTabInfo info2) =>
            {
                // The sort changes the message's own tab list before it is copied into
                // AmuletEquipListInfo.
                return info1.equip.CompareTo(info2.equip);
            });
            // The cached list is rebuilt from scratch, so level and equip id are the only fields
            // its entries get here.
            AmuletEquipListInfo.Clear();
            bool bHasLevel = false;
            for (int i = 0; i < msg.tab.Count; i++)
            {
                if (msg.tab[i].level > 0)
                {
                    bHasLevel = true;
                }
                AmuletEquipListInfo.Add(new CAmuletEquipInfo(msg.tab[i].equip, msg.tab[i].level));
            }
            if (bHasLevel)
            {
                if (EventAmuletEquipListUpdate != null)
                {
                    EventAmuletEquipListUpdate(true);
                }
            }
            else
            {
                // When no entry has a level above 0, a notice is shown instead of the update
                // event.
                m_iMoudlePlay.ShowNotice(90172434, 0);
            }
        }

        /// <summary>
        /// 发送信物装备详情查询
        /// </summary>
        /// <param name="nId"></param>
        public void SendGetAmuletEquipDetailMsg(int nId)
        {
            CReqAmuletEquipDetail2051 cReqAmuletEquipDetail2051 = new CReqAmuletEquipDetail2051()
            {
                equip = nId,
            };
            ATPackage.Instance.SendToServer(cReqAmuletEquipDetail2051, m_iMoudlePlay.Master.NetGame);
        }

        public delegate void DelegateAmuletEquipDetaillCallBack(SRspAmuletEquipDetail2052 msg);
        public DelegateAmuletEquipDetaillCallBack EventAmuletEquipDetialCallBack;

        /// <summary>
        /// 接收信物装备详情
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSRspAmuletEquipDetail2052(SRspAmuletEquipDetail2052 msg)
        {
            // Detail replies are passed to listeners without being cached.
            if (EventAmuletEquipDetialCallBack != null)
            {
                EventAmuletEquipDetialCallBack(msg);
            }
        }

        /// <summary>
        /// 信物装备开启技能
        /// </summary>
        /// <param name="amuletEquipId"></param>
        /// <param name="skillId"></param>
        public void SendOpenAmuletEquipSkillMsg(int amuletEquipId, int skillId)
        {
            CReqAmuletEquipSkill2055 cReqAmuletEquipSkill2055 = new CReqAmuletEquipSkill2055()
            {
                equip = amuletEquipId,
                skill = skillId,
            };
            ATPackage.Instance.SendToServer(cReqAmuletEquipSkill2055, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 接受信物装备开启技能结果
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSRspAmuletEquipSkill2056(SRspAmuletEquipSkill2056 msg)
        {
            // Here 0 means success; any other value drops the message.
            if (msg.rst != 0)
            {
                return;
            }
            if (EventSkillInfoRefresh != null)
            {
                EventSkillInfoRefresh(msg.equip, msg.skill);
            }
            UpdateAmuletRedPoint();
        }

        public System.Action<SRspAmuletEquipLevelUp2054> EventAmuletEquipUpgradeCallBack;

        /// <summary>
        /// 请求信物装备升级
        /// </summary>
        public void SendAmuletEquipUpgradeMsg(int equipId)
        {
            CReqAmuletEquipLevelUp2053 msg = new CReqAmuletEquipLevelUp2053()
            {
                equip = equipId,
            };
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 收到信物装备升级
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSRspAmuletEquipLevelUp2054(SRspAmuletEquipLevelUp2054 msg)
        {
            // The level-up reply is handed to listeners, and the cached equip list is not changed
            // here. The amulet dot is still refreshed.
            if (EventAmuletEquipUpgradeCallBack != null)
            {
                EventAmuletEquipUpgradeCallBack(msg);
            }
            UpdateAmuletRedPoint();
        }

        /// <summary>
        /// 发送信物装备详情请求
        /// </summary>
        /// <param name="itemBaseId"></param>
        public void SendRequiestAmuletEquipInfo(int itemBaseId)
        {
            int nSwitchItemId = 0;
            // This maps an item base id to an amulet-equip id. If no row matches, 0 is sent.
            foreach (AmuletEquipData amuletEquip in AData<AmuletEquipData>.Dict.Values)
            {
                if (amuletEquip == null)
                {
                    continue;
                }
                if (amuletEquip.amuletequip == itemBaseId)
                {
                    nSwitchItemId = amuletEquip.iId;
                    break;
                }
            }
            CReqAmuletEquipInfo2064 cReqAmuletEquipInfo2064 = new CReqAmuletEquipInfo2064()
            {
                equip = nSwitchItemId,
            };
            ATPackage.Instance.SendToServer(cReqAmuletEquipInfo2064, m_iMoudlePlay.Master.NetGame);
        }

        public System.Action<CAmuletEquipInfo> EventGetAmuletEquipInfo;

        /// <summary>
        /// 收到信物装备详情回调
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSRspAmuletEquipInfo2065(SRspAmuletEquipInfo2065 msg)
        {
            bool bFind = false;
            // Matches by nId, so only the first entry with that equip id is updated.
            for (int i = 0; i < AmuletEquipListInfo.Count; i++)
            {
                if (AmuletEquipListInfo[i].nId == msg.equip)
                {
                    AmuletEquipListInfo[i].SetUpLevel(msg);
                    bFind = true;
                    if (EventGetAmuletEquipInfo != null)
                    {
                        EventGetAmuletEquipInfo(AmuletEquipListInfo[i]);
                    }
                    break;
                }
            }
            if (!bFind)
            {
                // An equip missing from the list gets a temporary object for the event and is not
                // stored.
                CAmuletEquipInfo cAmuletEquipInfo = new CAmuletEquipInfo();
                cAmuletEquipInfo.SetUpLevel(msg);
                if (EventGetAmuletEquipInfo != null)
                {
                    EventGetAmuletEquipInfo(cAmuletEquipInfo);
                }
            }
        }

        /// <summary>
        /// 收到服务器推送所有信物装备数据信息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSSendAllAmuletEquipInfo2066(SSendAllAmuletEquipInfo2066 msg)
        {

            // Example: ids [7, 3, 5] become [3, 5, 7]. With three cached entries, position 0 then
            // receives the detail for id 3.
            msg.detailInfo.Sort((message.AmuletEquipDetailInfo info1, message.AmuletEquipDetailInfo info2) =>
            {
                return info1.equip.CompareTo(info2.equip);
            });
            // If the counts match, existing entries are updated in place by sorted position.
            // Otherwise the list is rebuilt.
            bool isFresh = AmuletEquipListInfo.Count == msg.detailInfo.Count;
            if (!isFresh)
            {
                AmuletEquipListInfo.Clear();
            }
            for (int i = 0; i < msg.detailInfo.Count; i++)
            {
                CAmuletEquipInfo detailInfo = null;
                if (isFresh)
                {
                    // An in-place update can still meet a null entry, so one is created before
                    // SetUpDetail runs.
                    if(AmuletEquipListInfo[i] == null)
                    {
                        AmuletEquipListInfo[i] = new CAmuletEquipInfo();
                    }
                    detailInfo = AmuletEquipListInfo[i];
                }
                else
                {
                    detailInfo = new CAmuletEquipInfo();
                    AmuletEquipListInfo.Add(detailInfo);
                }
                detailInfo.SetUpDetail(msg.detailInfo[i]);
            }
            if (EventAmuletEquipListUpdate != null)
            {
                EventAmuletEquipListUpdate(true);
            }
            UpdateAmuletRedPoint();
        }

        /// <summary>
        /// 接受服务器推送信物装备技能更新
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSUpdateAmuletSkillProgress2067(SUpdateAmuletSkillProgress2067 msg)
        {
            AmuletSkillData skillData = null;
            // Each progress entry is resolved to its skill row, whose amuletequip field names the
            // equip that owns the skill. Entries with no skill row are skipped.
            for (int i = 0; i < msg.progressInfo.Count; i++)
            {
                // Progress is applied to every skill entry with that id on the equip that owns the
                // skill.
                AData<AmuletSkillData>.Dict.TryGetValue(msg.progressInfo[i].skill, out skillData);
                if (skillData != null)
                {
                    for (int j = 0; j < AmuletEquipListInfo.Count; j++)
                    {
                        if (AmuletEquipListInfo[j].nId == skillData.amuletequip)
                        {
                            for (int m = 0; m < AmuletEquipListInfo[j].ltSkillInfo.Count; m++)
                            {
                                if (AmuletEquipListInfo[j].ltSkillInfo[m].skillId == msg.progressInfo[i].skill)
                                {
                                    AmuletEquipListInfo[j].ltSkillInfo[m].SetUpProgress(msg.progressInfo[i].progress);
                                }
                            }
                        }
                    }
                }
            }
            UpdateAmuletRedPoint();
        }

        /// <summary>
        /// 获取信物装备突破红点
        /// </summary>
        /// <returns></returns>
        public bool GetAmuletEquipAwakenRedPoint()
        {
            if (AmuletEquipListInfo == null || AmuletEquipListInfo.Count == 0)
            {
                return false;
            }
            // True as soon as any open equip can upgrade or has a skill in the CanActive state.
            // Equips are checked in list order.
            for (int i = 0; i < AmuletEquipListInfo.Count; i++)
            {
                CAmuletEquipInfo equipInfo = AmuletEquipListInfo[i];
                // Closed equips never add to the awaken dot.
                if (!equipInfo.isOpen)
                {
                    continue;
                }
                if (equipInfo.CanUpgrade())
                {
                    return true;
                }
                else
                {
                    if (equipInfo.ltSkillInfo == null || equipInfo.ltSkillInfo.Count == 0)
                    {
                        continue;
                    }
                    for (int j = 0; j < equipInfo.ltSkillInfo.Count; j++)
                    {
                        if (equipInfo.ltSkillInfo[j].eSkillState == CAmuletEquipInfo.E_SkillState.CanActive)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
