/*
 * Keeps client-side state for amulet tasks and an amulet equip card, filled from server messages.
 * CAmuletEquipInfo stores an id, a level and an open flag, which its constructors and SetUp
 * methods set. Its properties fetch static table rows on first read and cache each row in a
 * private field. Any method that changes the id or level clears those caches, so the next read
 * looks the row up again. Skill entries are AmuletSkillInfo objects kept in one list, which the
 * message setters either rebuild or update in place, and energy bills are rebuilt from each detail
 * response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 任务中的神器任务信息
    /// </summary>
    public class CAmuletTaskInfo
    {
        public int nTaskId;
        public AmuletTaskState eTaskState;
        public int nMaxNum;
        public int nCurNum;
        /// <summary>
        /// Copies the four task fields from the message, and a null message leaves them unchanged.
        /// The state number is cast straight to AmuletTaskState, so a value outside the enum is
        /// kept as it is.
        /// </summary>
        public void SetUp(AmuletTaskInfo msg)
        {
            if (msg == null)
                return;

            this.nTaskId = msg.taskId;
            this.eTaskState = (AmuletTaskState) (msg.taskState);
            this.nMaxNum = msg.maxNum;
            this.nCurNum = msg.curNum;
        }

        public CAmuletTaskInfo()
        {
        }

        /// <summary>
        /// Delegates to SetUp, so a null message yields a task whose fields all stay at their
        /// defaults.
        /// </summary>
        public CAmuletTaskInfo(AmuletTaskInfo msg)
        {
            SetUp(msg);
        }
    }

    /// <summary>
    /// Each lookup property returns null when its table has no matching row. A miss stores null in
    /// the cache field, so every later read tries the table again.
    /// </summary>
    public class CAmuletEquipInfo
    {
        public int nId { get; private set; }
        public bool isOpen { get; private set; }
        public int power { get; private set; }
        public int level { get; private set; }
        /// <summary>
        /// Only the 2065 SetUpLevel fills this value, and the talent lookups key on level rather
        /// than on it.
        /// </summary>
        public int levelValue { get; private set; }
        /// <summary>
        /// True when the current talent row has no next row, and also when the current row itself
        /// is missing, because NextAmuletEquipTalentData then stays null.
        /// </summary>
        public bool IsMaxLevel { get { return NextAmuletEquipTalentData == null; } }
        public bool bIsHaveDetailData { get; private set; }

        private List<AmuletSkillInfo> m_ltSkillInfo = new List<AmuletSkillInfo>();
        public List<AmuletSkillInfo> ltSkillInfo { get { return m_ltSkillInfo; } }
        /// <summary>
        /// Null until the first 2052 detail response, which allocates it. Later responses clear it
        /// and refill it.
        /// </summary>
        public List<CEnergyBill> m_ltCEnergyBill;
        
        private AmuletEquipData m_aEquipData;

        /// <summary>
        /// The row is keyed by nId and stays cached until a setter clears m_aEquipData.
        /// </summary>
        public AmuletEquipData EquipData
        {
            get
            {
                if (m_aEquipData == null)
                    AmuletEquipData.Dict.TryGetValue(nId, out m_aEquipData);
                return m_aEquipData;
            }
        }

        private AmuletTalentData m_aAmuletTalentData;
        /// <summary>
        /// The row is keyed by level, not by levelValue.
        /// </summary>
        public AmuletTalentData AmuletEquipTalentData
        {
            get
            {
                if (m_aAmuletTalentData == null)
                    AmuletTalentData.Dict.TryGetValue(level, out m_aAmuletTalentData);
                return m_aAmuletTalentData;
            }
        }

        private AmuletTalentData m_aNextAmuletTalentData;
        /// <summary>
        /// Looks up the row whose key is the current row's next field, and only tries once the
        /// current row resolves.
        /// </summary>
        public AmuletTalentData NextAmuletEquipTalentData
        {
            get
            {
                if (m_aNextAmuletTalentData == null && AmuletEquipTalentData != null)
                    AmuletTalentData.Dict.TryGetValue(AmuletEquipTalentData.next, out m_aNextAmuletTalentData);
                return m_aNextAmuletTalentData;
            }
        }
        
        private ItemBaseData m_amuletEquipItemData;
        /// <summary>
        /// Needs EquipData to resolve, because the item key is its amuletequip field. When the item
        /// table has no such row, the property returns null and caches nothing.
        /// </summary>
        public ItemBaseData AmuletEquipItemData
        {
            get
            {
                if (m_amuletEquipItemData != null)
                    return m_amuletEquipItemData;

                if (ItemBaseData.Dict.ContainsKey(EquipData.amuletequip))
                {
                    m_amuletEquipItemData = ItemBaseData.Dict[EquipData.amuletequip];
                    return m_amuletEquipItemData;
                }
                return null;
            }
        }


        /// <summary>
        /// 卡片状态服务器下发
        /// </summary>
        public AmuletEquipState eAmuletEquipState;

        /// <summary>
        /// isOpen comes from level, so level 0 gives a closed card and level 3 an open one.
        /// eAmuletEquipState is left at its default.
        /// </summary>
        public CAmuletEquipInfo(int id, int level)
        {
            this.nId = id;
            this.level = level;
            this.isOpen = level > 0;

            m_aEquipData = null;
            m_amuletEquipItemData = null;
            m_aAmuletTalentData = null;
            m_aNextAmuletTalentData = null;
        }

        public CAmuletEquipInfo(int id, AmuletEquipState state)
        {
            SetupAmuletInfo(id, state);
        }

        /// <summary>
        /// Changes only the id and the state, and keeps level, open flag and skills. All four
        /// caches are cleared so that lookups follow the new id.
        /// </summary>
        public void SetupAmuletInfo(int id, AmuletEquipState state)
        {
            this.nId = id;
            eAmuletEquipState = state;

            m_aEquipData = null;
            m_amuletEquipItemData = null;
            m_aAmuletTalentData = null;
            m_aNextAmuletTalentData = null;
        }

        public CAmuletEquipInfo()
        {
        }

        /// <summary>
        /// Copies only the id, open flag, power and level. Skills, levelValue, state and the detail
        /// flag stay as they were on this instance.
        /// </summary>
        public void SetUp(CAmuletEquipInfo aCopy)
        {
            nId = aCopy.nId;
            isOpen = aCopy.isOpen;
            power = aCopy.power;
            level = aCopy.level;

            m_aEquipData = null;
            m_amuletEquipItemData = null;
            m_aAmuletTalentData = null;
            m_aNextAmuletTalentData = null;
        }

        /// <summary>
        /// Returns true only when the role's amulet energy reaches the first cost entry of the
        /// current talent row. For example, energy 120 passes against a cost of 100 and energy 99
        /// fails. A missing current row logs an error and returns false, and at the top level the
        /// method returns false before reading energy.
        /// </summary>
        public bool CanUpgrade()
        {
            if (AmuletEquipTalentData == null)
            {
                Debug.LogError("升级数据为空！！！！！！！！！！！！！！");
                return false;
            }
            if (IsMaxLevel) 
                return false;

            var nCurrEnergy = CGameMaster.Instance.MoudlePlay.RoleInfo.AmuletEquipEnergy;
            if (nCurrEnergy >= AmuletEquipTalentData.amulettalentexp[0].nValue)
                return true;
            return false;
        }

        /// <summary>
        /// Writes levelValue, not level. When the stored count differs from the message count the
        /// list is cleared and entries are appended, and existing entries are reused in place once
        /// the counts match. For example, 0 stored and 3 incoming gives 3 appended.
        /// </summary>
        public void SetUpLevel(message.SRspAmuletEquipInfo2065 msg)
        {
            nId = msg.equip;
            levelValue = msg.level;

            if (m_ltSkillInfo.Count != msg.skillInfo.Count)
                m_ltSkillInfo.Clear();
            for (int i = 0; i < msg.skillInfo.Count; i++)
            {
                AmuletSkillInfo item = null;
                if (m_ltSkillInfo.Count != msg.skillInfo.Count)
                {
                    item = new AmuletSkillInfo();
                    m_ltSkillInfo.Add(item);
                }
                else
                {
                    item = m_ltSkillInfo[i];
                }
                item.SetUp(msg.skillInfo[i]);
            }

            // All four caches are cleared here, although the talent lookup keys on level, which
            // this method leaves unchanged.
            m_aEquipData = null;
            m_amuletEquipItemData = null;
            m_aAmuletTalentData = null;
            m_aNextAmuletTalentData = null;
        }

        /// <summary>
        /// 升级下发
        /// </summary>
        public void SetUpLevel(message.SRspAmuletEquipLevelUp2054 msg)
        {
            nId = msg.equip;
            // Writes level, so the talent caches cleared below pick up the new level on the next
            // read.
            level = msg.level;

            // Overwrites existing skill entries by index without changing the list's length, so
            // the list must already hold at least as many entries as the message.
            for (int i = 0; i < msg.skillInfo.Count; i++)
            {
                m_ltSkillInfo[i].SetUp(msg.skillInfo[i]);
            }

            m_aEquipData = null;
            m_amuletEquipItemData = null;
            m_aAmuletTalentData = null;
            m_aNextAmuletTalentData = null;
        }

        /// <summary>
        /// The card counts as open only when the message state equals 2, and any other state closes
        /// it.
        /// </summary>
        public void SetUpDetail(message.AmuletEquipDetailInfo msg)
        {
            nId = msg.equip;
            isOpen = msg.state == 2;
            level = msg.level;

            // When the counts match, existing entries are reused by index and any null slot gets a
            // new object. Otherwise the list is cleared and rebuilt by appending.
            var first = m_ltSkillInfo.Count == msg.skillInfo.Count;
            if (!first)
                m_ltSkillInfo.Clear();
            for (int i = 0; i < msg.skillInfo.Count; i++)
            {
                AmuletSkillInfo info = null;
                if (first)
                {
                    if (m_ltSkillInfo[i] == null)
                        m_ltSkillInfo[i] = new AmuletSkillInfo();
                    info = m_ltSkillInfo[i];
                }
                else
                {
                    info = new AmuletSkillInfo();
                    m_ltSkillInfo.Add(info);
                }
                info.SetUp(msg.skillInfo[i]);
            }

            m_aEquipData = null;
            m_amuletEquipItemData = null;
            m_aAmuletTalentData = null;
            m_aNextAmuletTalentData = null;
        }

        /// <summary>
        /// 查询详细信息下发
        /// </summary>
        /// <param name="msg"></param>
        public void SetUpDetail(SRspAmuletEquipDetail2052 msg)
        {
            // ResetDetail clears this flag again.
            bIsHaveDetailData = true;

            // Only openState 1 counts as open, and the level check below can still close the card.
            isOpen = msg.openState == 1;
            level = msg.level;
            // 如果等级为0，那么需要强制关闭
            if (level <= 0)
                isOpen = false;

            // Only the talent caches are reset, because this response does not change nId, so the
            // cached equip and item rows remain valid.
            m_aAmuletTalentData = null;
            m_aNextAmuletTalentData = null;

            // Skills are always rebuilt here as new objects, unlike the in-place reuse in the
            // other setters.
            m_ltSkillInfo.Clear();
            for (int i = 0; i < msg.skillInfo.Count; i++)
            {
                var item = new AmuletSkillInfo();
                item.SetUp(msg.skillInfo[i]);
                m_ltSkillInfo.Add(item);
            }

            // The bill list is created on first use and cleared afterwards, so it always matches
            // the latest response exactly.
            if (m_ltCEnergyBill == null)
            {
                m_ltCEnergyBill = new List<CEnergyBill>();
            }
            else
            {
                m_ltCEnergyBill.Clear();
            }

            for (int i = 0; i < msg.energyBill.Count; ++i)
            {
                var bill = new CEnergyBill();
                bill.TypeId = msg.energyBill[i].id;
                bill.CurrentValue = msg.energyBill[i].current;
                bill.CeilingValue = msg.energyBill[i].ceiling;
                m_ltCEnergyBill.Add(bill);
            }
        }

        /// <summary>
        /// Passes the table's required level to the role's level comparison, and needs EquipData to
        /// resolve.
        /// </summary>
        public bool IsLevelAchieve()
        {
            return CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(EquipData.amuletgetlevel);
        }

        public void ResetDetail()
        {
            bIsHaveDetailData = false;
        }

        public class AmuletSkillInfo
        {
            public int skillId { get; private set; }
            public E_SkillState eSkillState { get; private set; }
            public int progress;

            private AmuletSkillData m_aSkillData;
            public AmuletSkillData SkillData
            {
                get
                {
                    if (m_aSkillData == null)
                        AmuletSkillData.Dict.TryGetValue(skillId, out m_aSkillData);
                    return m_aSkillData;
                }
            }

            /// <summary>
            /// Clears the cached skill row because skillId may have changed, and casts the raw
            /// state number to E_SkillState.
            /// </summary>
            public void SetUp(message.AmuletSkillInfo msg)
            {
                skillId = msg.skillId;
                m_aSkillData = null;

                progress = msg.progress;
                eSkillState = (E_SkillState)msg.state;
            }

            /// <summary>
            /// Raises the state to CanActive once progress reaches the first activation threshold.
            /// For example, progress 10 against a threshold of 10 qualifies. Progress below the
            /// threshold leaves the current state alone, so this method never lowers the state.
            /// </summary>
            public void SetUpProgress(int progress)
            {
                this.progress = progress;

                if (progress >= SkillData.skillactivation[0].nValue)
                    eSkillState = E_SkillState.CanActive;
            }

            /// <summary>
            /// Sets Active unconditionally, without checking progress.
            /// </summary>
            public void SetState()
            {
                eSkillState = E_SkillState.Active;
            }

            /// <summary>
            /// Picks the skill id for the role's career from the row's array, using CareerType
            /// minus one as the index, so CareerType 2 reads element 1. A null array, or an index
            /// below zero or past the end, falls back to id 0. The result is then whatever the buff
            /// table holds under 0, or null.
            /// </summary>
            public BuffTemplate GetSkillTemplate()
            {
                BuffTemplate skill = null;
                var skillId = 0;
                var career = CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType - 1;
                if (career >= 0 && SkillData.skillid != null 
                    && SkillData.skillid.Length > career)
                {
                    skillId = SkillData.skillid[career]; 
                }
                BuffTemplate.Dict.TryGetValue(skillId, out skill);

                return skill;
            }
        }

        /// <summary>
        /// Pairs a current value and a ceiling value sent by the server with the energy access
        /// config entry matched by TypeId.
        /// </summary>
        public class CEnergyBill
        {
            public int TypeId;
            public int CurrentValue;
            public int CeilingValue;
            CEnergyAccess _data;
            public CEnergyAccess EnergyAccessData
            {
                get
                {
                    // The cached entry is reused only while its TypeId still matches. Otherwise
                    // the config list is scanned in order and the first match is cached.
                    if (_data != null && _data.TypeId == TypeId)
                        return _data;
                    for (int i = 0; i < GameConfigData.Get().EnergyAccess.Count; ++i)
                    {
                        if (TypeId == GameConfigData.Get().EnergyAccess[i].TypeId)
                        {
                            _data = GameConfigData.Get().EnergyAccess[i];
                            break;
                        }
                    }
                    return _data;
                }
            }

        }

        /// <summary>
        /// The enum has only four distinct values, and every other name is an alias. For example,
        /// Locked and none both equal Lock (0), so a comparison cannot tell aliases apart.
        /// </summary>
        public enum E_SkillState
        {
            Lock = 0,
            UnActive = 1,
            CanActive = 2,
            Active = 3,
            Locked = Lock,
            CanUnlock = UnActive,
            Actived = Active,
            E_NoActive = UnActive,
            E_Unlock = CanActive,
            E_Activation = Active,
            none = Lock,
            lockState = UnActive,
            canLevelUp = CanActive,
            hasLevelUp = Active,
        }
    }
}
