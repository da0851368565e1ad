/*
 * Builds the client model of the skill gadget system from an SSkillArmSlotInfoMsg1802.
 * CArmInfo.SetUp resets its lists, copies the light-up counters and bag ids, wraps each star tray
 * and each skill slot, sorts the trays by id and rebuilds the bag item list from the ids. Each
 * CArmSlotInfo wraps per-position entries. Each position computes its open state once from the
 * role's level and creates a CArmItemInfo for its equipped id. Config rows are looked up by id on
 * first access and cached once found, so the ids must be set before these properties are read.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 位置槽信息
    /// </summary>
    public class CArmInfo
    {
        /// <summary>
        /// 上一次
        /// </summary>
        public long lastLightUpTime = 0;
        /// <summary>
        /// 今日点亮数量
        /// </summary>
        public int todayLightUpNum = 0;

        /// <summary>
        /// 最后获得的物品（用于弹板子）
        /// </summary>
        public CArmItemInfo lastAddArmInfo;

        /// <summary>
        /// 星盘背包物品列表
        /// </summary>
        public List<int> ltArmBags = new List<int>();

        /// <summary>
        /// 星盘包裹
        /// </summary>
        public List<CArmItemInfo> ltArmItemInfo = new List<CArmItemInfo>();

        /// <summary>
        /// 位置槽列表信息
        /// </summary>
        public List<CArmSlotInfo> ltArmSlotInfo = new List<CArmSlotInfo>();

        /// <summary>
        /// 天星信息
        /// </summary>
        public List<CStarTrayInfo> ltStarTrayInfo = new List<CStarTrayInfo>();

        /// <summary>
        /// 已点亮的星座列表
        /// </summary>
        public List<int> ltLightUpLinesId = new List<int>();

        /// <summary>
        /// 系数所在表的ID
        /// </summary>
        private int armConfigId = 78100001;
        private SkillGadClientConfigData m_armClientConfigData;
        /// <summary>
        /// config中配置的数据
        /// </summary>
        public SkillGadClientConfigData ArmClientConfigData
        {
            get
            {
                // The lookup repeats on every read until a row for armConfigId is found, then the
                // cached row is returned from then on.
                if (m_armClientConfigData == null)
                {
                    AData<SkillGadClientConfigData>.Dict.TryGetValue(armConfigId, out m_armClientConfigData);
                }
                return m_armClientConfigData;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public CArmInfo() { }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="msg"></param>
        public CArmInfo(SSkillArmSlotInfoMsg1802 msg)
        {
            // Same result as building with the parameterless constructor and then calling SetUp.
            SetUp(msg);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="msg"></param>
        public void SetUp(SSkillArmSlotInfoMsg1802 msg)
        {
            // Clearing each list first makes SetUp reusable on an existing instance, so a second
            // message replaces the star trays and slots rather than appending to them.
            if (this.ltArmBags.Count > 0)
                this.ltArmBags.Clear();
            if (this.ltArmSlotInfo.Count > 0)
                this.ltArmSlotInfo.Clear();
            if (this.ltStarTrayInfo.Count > 0)
                this.ltStarTrayInfo.Clear();
            if (this.ltLightUpLinesId.Count > 0)
                this.ltLightUpLinesId.Clear();

            this.lastLightUpTime = msg.lastLightUpTime;
            this.todayLightUpNum = msg.todayLightUpNum;
            
            // This assigns the message's own list rather than copying it, so ltArmBags and
            // msg.armBags refer to the same list object afterwards.
            this.ltArmBags = msg.armBags;
            for (int i = 0; i < msg.stars.Count; i++)
            {
                CStarTrayInfo info = new CStarTrayInfo(msg.stars[i]);
                this.ltStarTrayInfo.Add(info);
            }
            for (int i = 0; i < msg.slots.Count; i++)
            {
                CArmSlotInfo info = new CArmSlotInfo(msg.slots[i]);
                this.ltArmSlotInfo.Add(info);
            }
            // Only the star trays are sorted; slots keep message order. The bag rebuild comes last
            // because it reads the ltArmBags just assigned.
            SortByStartId();
            SetUpArmItemListInfo();
        }

        /// <summary>
        /// 根据天星ID排序
        /// </summary>
        public void SortByStartId()
        {
            // Ascending by starTrayId; for example ids 3, 1, 2 end up as 1, 2, 3. Equal ids return
            // 0, and List.Sort is not stable, so trays with the same id may swap places.
            this.ltStarTrayInfo.Sort(delegate(CStarTrayInfo a, CStarTrayInfo b)
                {
                    if (a.starTrayId < b.starTrayId)
                        return -1;
                    else if (a.starTrayId > b.starTrayId)
                        return 1;
                    else
                        return 0;
                });
        }

        /// <summary>
        /// 设置包里的物品
        /// </summary>
        public void SetUpArmItemListInfo()
        {
            // Rebuilds from scratch so repeated calls never accumulate entries; one CArmItemInfo
            // is created per bag id, so duplicate ids give duplicate items.
            if (this.ltArmItemInfo.Count > 0)
                this.ltArmItemInfo.Clear();

            for (int i = 0; i < this.ltArmBags.Count; i++)
            {
                CArmItemInfo info = new CArmItemInfo(this.ltArmBags[i]);
                this.ltArmItemInfo.Add(info);
            }
            // Higher nQuality comes first, then higher ArmGadData.addPower, then ascending
            // ArmGadData.iId. For example, qualities 3 and 5 put the 5 first. Two quality-4 items
            // with addPower 10 and 20 put the 20 first, and equal power falls back to the lower
            // iId.
            this.ltArmItemInfo.Sort(delegate(CArmItemInfo a, CArmItemInfo b)
            {
                if (a.nQuality < b.nQuality)
                    return 1;
                else if (a.nQuality > b.nQuality)
                    return -1;
                else
                {
                    if (a.ArmGadData.addPower < b.ArmGadData.addPower)
                        return 1;
                    else if (a.ArmGadData.addPower > b.ArmGadData.addPower)
                        return -1;
                    else
                        return a.ArmGadData.iId.CompareTo(b.ArmGadData.iId);
                }
            });
        }
    }

    /// <summary>
    /// 天星信息
    /// </summary>
    public class CStarTrayInfo
    {
        /// <summary>
        /// 天星ID
        /// </summary>
        public int starTrayId;

        /// <summary>
        /// 状态
        /// </summary>
        public int starTrayState;

        /// <summary>
        /// 星辰数量
        /// </summary>
        public int starTrayNum;

        private SkillGadAstrolabeData m_armGadAstrolabe;
        /// <summary>
        /// 原始数据：From Clinet Config
        /// </summary>
        public SkillGadAstrolabeData ArmGadAstrolabe
        {
            get
            {
                if (m_armGadAstrolabe == null)
                {
                    // Keyed by starTrayId and cached once found, so a later SetUp that changes
                    // starTrayId does not refresh a row that was already cached.
                    AData<SkillGadAstrolabeData>.Dict.TryGetValue(starTrayId, out m_armGadAstrolabe);
                }
                return m_armGadAstrolabe;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="msg"></param>
        public CStarTrayInfo(SkillStarTrayInfo msg)
        {
            SetUp(msg);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="msg"></param>
        public void SetUp(SkillStarTrayInfo msg)
        {
            this.starTrayId = msg.starTrayId;
            this.starTrayState = msg.starTrayState;
            this.starTrayNum = msg.starTrayNum;
        }
    }

    /// <summary>
    /// 位置槽信息
    /// </summary>
    public class CArmSlotInfo
    {
        /// <summary>
        /// 技能ID
        /// </summary>
        public int skillId;

        /// <summary>
        /// 位置槽列表信息
        /// </summary>
        public List<CSkillArmSlotPositionInfo> ltSlotPositionInfo = new List<CSkillArmSlotPositionInfo>();

        public CArmSlotInfo() { }

        /// <summary>
        /// Builds the slot for one skill. Each SkillSlotPositionInfo entry becomes a
        /// CSkillArmSlotPositionInfo, and a null infos list leaves the slot with no positions.
        /// </summary>
        public CArmSlotInfo(SkillSlotInfo msg)
        {
            if (this.ltSlotPositionInfo.Count > 0)
                this.ltSlotPositionInfo.Clear();

            skillId = msg.skillId;
            if (msg.infos != null)
            {
                for (int i = 0; i < msg.infos.Count; i++)
                {
                    CSkillArmSlotPositionInfo info = new CSkillArmSlotPositionInfo(msg.infos[i]);
                    this.ltSlotPositionInfo.Add(info);
                }
            }
        }
    }

    /// <summary>
    /// 位置槽信息
    /// </summary>
    public class CSkillArmSlotPositionInfo
    {
        /// <summary>
        /// 位置槽ID
        /// </summary>
        public int slotPositionId;

        /// <summary>
        /// 已装配的装备ID
        /// </summary>
        public int itemConfigId;

        /// <summary>
        /// 已装备的星盘
        /// </summary>
        public CArmItemInfo armItemInfo;

        /// <summary>
        /// 原始数据From Client Config
        /// </summary>
        private SkillGadSlotData m_armGadSlot;
        public SkillGadSlotData ArmGadSlot
        {
            get
            {
                if (m_armGadSlot == null)
                {
                    // Keyed by slotPositionId, which the message constructor sets before
                    // CheckOpenState first reads this property.
                    AData<SkillGadSlotData>.Dict.TryGetValue(this.slotPositionId, out m_armGadSlot);
                }
                return m_armGadSlot;
            }
        }

        /// <summary>
        /// 是否有红点提示
        /// </summary>
        bool m_nRedKey = false;

        /// <summary>
        /// 是否开
        /// </summary>
        public bool m_bOpen = false;

        /// <summary>
        /// 是否有更好的发现替换
        /// </summary>
        public bool m_bChange = false;

        /// <summary>
        /// 是否可升级
        /// </summary>
        public bool m_bLevelUp = false;

        /// <summary>
        /// 初始化
        /// </summary>
        public CSkillArmSlotPositionInfo() { }

        /// <summary>
        /// 初始化
        /// </summary>
        public CSkillArmSlotPositionInfo(SkillSlotPositionInfo msg)
        {
            // Order matters: slotPositionId must be set before CheckOpenState, which reaches
            // ArmGadSlot through it. m_bOpen is computed only here, so a later role level-up does
            // not change it until the object is rebuilt.
            this.slotPositionId = msg.slotPositionId;
            this.itemConfigId = msg.itemConfigId;
            
            m_bOpen = CheckOpenState();
            // Created even when itemConfigId is 0; the resulting CArmItemInfo keeps default fields
            // when no config row exists for that id.
            this.armItemInfo = new CArmItemInfo(this.itemConfigId);
        }

        /// <summary>
        /// 设置红点
        /// </summary>
        public void SetRedPoint()
        {
            // The red point shows only when the slot is open and m_bChange or m_bLevelUp is set.
            // Those flags are assigned from outside, so SetRedPoint must be called after changing
            // them for RedKey to reflect the change.
            m_nRedKey = m_bOpen && (m_bChange || m_bLevelUp);
        }

        /// <summary>
        /// 是否有小红点
        /// </summary>
        public bool RedKey
        {
            get
            {
                return m_nRedKey;
            }
        }

        /// <summary>
        /// 是否可以升级
        /// </summary>
        /// <returns></returns>
        public bool CanLevelUp()
        {
            // A closed slot or an empty slot (itemConfigId 0) returns false before any config or
            // item-count lookup.
            if (m_bOpen == false)
                return false;
            if (this.itemConfigId == 0)
                return false;
            // Requires a level-1 SkillGadData row for this id; without it the gadget is treated as
            // not upgradable.
            if (SkillGadData.GetDataByArmIdAndLevel(this.itemConfigId, 1) == null)
                return false;
            // Only the first levelupCost entry is checked: the owned count of that item id,
            // queried with the boolean argument true, must be at least its nValue. For example, a
            // cost of 5 with 4 owned returns false, and 5 owned returns true.
            int haveNum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(this.armItemInfo.ArmGadData.levelupCost[0].nID, true);
            if (this.armItemInfo.ArmGadData.levelupCost[0].nValue > haveNum)
                return false;
            return true;
        }

        public bool CheckOpenState()
        {
            if (ArmGadSlot != null)
            {
                // gadLevelLimit holds either a plain role level or, above 1000000, a peak level
                // offset by 1000000. A limit of 1000050 opens at peak level 50 or more, and a
                // limit of 40 opens at role level 40.
                int levelLimitId = ArmGadSlot.gadLevelLimit;
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel >= levelLimitId || (
                    levelLimitId > 1000000 &&
                    CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel >= levelLimitId - 1000000))
                {
                    return true;
                }
                else
                    return false;
            }
            // Without a slot config row the position stays closed.
            return false;
        }
    }

    /// <summary>
    /// 星盘信息
    /// </summary>
    public class CArmItemInfo
    {
        /// <summary>
        /// 星盘ID
        /// </summary>
        public int nArmId;

        /// <summary>
        /// 物品ID
        /// </summary>
        public int itemId;

        /// <summary>
        /// 是否绑定
        /// </summary>
        public bool bIsBind;

        /// <summary>
        /// 品质
        /// </summary>
        public int nQuality;

        /// <summary>
        /// 等级
        /// </summary>
        public int nLevel;

        /// <summary>
        /// 是否显示红点
        /// </summary>
        public bool bRedPoint;

        /// <summary>
        /// 原始数据 From Client Config
        /// </summary>
        private ItemBaseData m_aModelData;
        public ItemBaseData AModelData
        {
            get
            {
                if (m_aModelData == null)
                {
                    // Keyed by itemId, so this must first be read after the constructor has set
                    // itemId from ArmGadData; reading it earlier would look up item 0.
                    AData<ItemBaseData>.Dict.TryGetValue(this.itemId, out m_aModelData);
                }
                return m_aModelData;
            }
        }

        /// <summary>
        /// 原始数据：From Client Config
        /// </summary>
        private SkillGadData m_armGadData;
        public SkillGadData ArmGadData
        {
            get
            {
                if (m_armGadData == null)
                {
                    // Keyed by nArmId, which the constructor assigns before this first read.
                    AData<SkillGadData>.Dict.TryGetValue(this.nArmId, out m_armGadData);
                }
                return m_armGadData;
            }
        }

        /// <summary>
        /// 星盘加的属性列表
        /// </summary>
        private List<PropertyData> m_ltArmPropertyData;

        /// <summary>
        /// 星盘加的属性列表
        /// </summary>
        public List<PropertyData> ArmPropertyData
        {
            get
            {
                // Built once on first read from the ids in ArmGadData.property. Ids with no
                // PropertyData row are skipped, so the list can be shorter than property, and it
                // is not rebuilt afterwards.
                if (m_ltArmPropertyData == null)
                {
                    m_ltArmPropertyData = new List<PropertyData>();
                    //加载属性
                    for (int i = 0; i < this.ArmGadData.property.Count; i++)
                    {
                        PropertyData data = null;
                        if (AData<PropertyData>.Dict.TryGetValue(this.ArmGadData.property[i].nID, out data))
                        {
                            m_ltArmPropertyData.Add(data);
                        }
                    }
                }
                return m_ltArmPropertyData;
            }
        }

        //初始化
        public CArmItemInfo(int armId)
        {
            // The lookups chain: nArmId gives the SkillGadData row, which supplies nLevel and
            // itemId, and itemId then gives the ItemBaseData row for nQuality. An unknown armId
            // leaves nLevel and itemId at 0.
            this.nArmId = armId;
            if (this.ArmGadData != null)
            {
                this.nLevel = this.ArmGadData.Level;

                this.itemId = this.ArmGadData.itemID;
            }
            if (this.AModelData != null)
            {
                this.nQuality = this.AModelData.quality;
            }
        }
    }
}
