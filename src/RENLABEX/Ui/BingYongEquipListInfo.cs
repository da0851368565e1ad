/*
 * Keeps the state of the equipment picker: the chosen mercenary record, the slot's sort and
 * position type, the equipment worn in that slot, and the owned equipment entries that fit the
 * slot. SetCurBingYong must run before SetAllBingYongEquipByQualityType, because the filter reads
 * CurEquipSort and CurEquipType. SetCurEquipData looks up an id in the equipment table, and Relese
 * drops every reference.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System.Collections.Generic;

    public class BingYongEquipListInfo
    {
        private BingYongMainInfo m_iCurBingYong;
        private int m_iCurEquipSort;
        private BingYongEquipType m_iCurEquipType;
        private BingYongEquipData m_iCurEquip;
        private List<BingYongEquipData> m_ltBingYongEquips;
        /// <summary>
        /// Equipment table, cached on first use by SetAllBingYongEquipByQualityType and reused
        /// until Relese clears it.
        /// </summary>
        private Dictionary<int, BingYongEquipData> m_dicEquipData;

        public BingYongEquipListInfo()
        {
            this.m_ltBingYongEquips = new List<BingYongEquipData>();
        }

        /// <summary>
        /// Removes duplicates by item_id with a linear scan, so two owned stacks of one model give
        /// a single list entry.
        /// </summary>
        private bool CheckHad(BingYongEquipData data)
        {
            for (int i = 0; i < this.ltBingYongEquips.Count; i++)
            {
                if (this.ltBingYongEquips[i].item_id == data.item_id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The list is left null, so this instance cannot be filled again; the owning UI logic
        /// drops it and builds a new one on next access.
        /// </summary>
        public void Relese()
        {
            this.SetCurBingYong(null, 0, 0);
            this.m_iCurEquip = null;
            this.m_ltBingYongEquips = null;
            this.m_iCurEquip = null;
            this.m_dicEquipData = null;
        }

        /// <summary>
        /// Rebuilds the list from scratch on each call. For each owned item, the table is scanned
        /// for the entry whose item_id equals the item's model id. The scan stops at that first
        /// match whether or not the entry passes the sort and position test. Example: with sort 2
        /// and type 3, an entry with sort 2 and position 3 is added and one with position 4 is
        /// skipped. A null items array leaves the list empty.
        /// </summary>
        public void SetAllBingYongEquipByQualityType(CNormalItemInfo[] items)
        {
            this.m_ltBingYongEquips.Clear();
            if (items != null)
            {
                if (this.m_dicEquipData == null)
                {
                    this.m_dicEquipData = AData<BingYongEquipData>.Dict.GetRawDict();
                }
                if (this.m_dicEquipData != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        int nModelId = items[i].nModelId;
                        foreach (BingYongEquipData current in this.m_dicEquipData.Values)
                        {
                            if ((current != null) && (nModelId == current.item_id))
                            {
                                if ((current.sort == this.CurEquipSort) && (current.equipment_position == ((int) this.CurEquipType)) && !this.CheckHad(current))
                                {
                                    this.ltBingYongEquips.Add(current);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        public void SetCurBingYong(BingYongMainInfo BingYong, int sort, int type)
        {
            this.m_iCurBingYong = BingYong;
            this.m_iCurEquipSort = sort;
            this.m_iCurEquipType = (BingYongEquipType) type;
        }

        /// <summary>
        /// An id that is not in the table, such as the 0 passed for an empty slot, sets the current
        /// equipment to null.
        /// </summary>
        public void SetCurEquipData(int equipId)
        {
            BingYongEquipData data = null;
            if (AData<BingYongEquipData>.Dict.TryGetValue(equipId, out data))
            {
                this.m_iCurEquip = data;
            }
            else
            {
                this.m_iCurEquip = null;
            }
        }

        public BingYongMainInfo CurBingYong
        {
            get
            {
                return this.m_iCurBingYong;
            }
        }

        public int CurEquipSort
        {
            get
            {
                return this.m_iCurEquipSort;
            }
        }

        public BingYongEquipType CurEquipType
        {
            get
            {
                return this.m_iCurEquipType;
            }
        }

        public BingYongEquipData CurEquip
        {
            get
            {
                return this.m_iCurEquip;
            }
        }

        public List<BingYongEquipData> ltBingYongEquips
        {
            get
            {
                return this.m_ltBingYongEquips;
            }
        }
    }
}
