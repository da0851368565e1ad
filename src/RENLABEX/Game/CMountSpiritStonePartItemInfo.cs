/*
 * Represents a mount spirit-stone item built from a SpiritStoneEquipInfo message. It copies the
 * uid, power value and base props, and it attaches the SpiritStoneData row looked up by the
 * message's model id.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteExtra;
    using System.Collections.Generic;

    public class CMountSpiritStonePartItemInfo : CItemBaseInfo
    {
        private int m_nGS;
        public int GS
        {
            get { return m_nGS;}
        }
        /// <summary>
        /// The row for the message's modelId, or null when that id has no entry or the uid-only
        /// constructor was used.
        /// </summary>
        public SpiritStoneData Data;
        private List<CEquipItemPropInfo> m_ltPropBase = new List<CEquipItemPropInfo>();
        public List<CEquipItemPropInfo> ltPropBase
        {
            get
            {
                return this.m_ltPropBase;
            }
        }



        public CMountSpiritStonePartItemInfo(int nItemId, bool bIsBind, string strUid) : base(nItemId, bIsBind, 0, 0, 0, 0L)
        {
            this.strUid = strUid;
        }

        public CMountSpiritStonePartItemInfo(message.SpiritStoneEquipInfo aMountEquipMsg) : base(aMountEquipMsg.itemModelId, aMountEquipMsg.isBind != 0, aMountEquipMsg.itemType, aMountEquipMsg.subType, aMountEquipMsg.quality, 0L)
        {
            this.nCount = 1;
            this.strUid = aMountEquipMsg.equipId;
            this.m_nGS = aMountEquipMsg.equipPower;
            if (aMountEquipMsg.baseProps != null)
            {
                for (int i = 0; i < aMountEquipMsg.baseProps.Count; i++)
                {
                    CEquipItemPropInfo item = new CEquipItemPropInfo();
                    item.eType = EEquipItemPropType.Base;
                    item.nPropId = aMountEquipMsg.baseProps[i].propId;
                    item.fPropValue = aMountEquipMsg.baseProps[i].propValue;
                    item.nPropQuility = 1;
                    this.m_ltPropBase.Add(item);
                }
            }

            // TryGetValue sets Data to null when the id is missing, so callers must check it.
            AData<SpiritStoneData>.Dict.TryGetValue(aMountEquipMsg.modelId, out Data);
        }

        public override string GetName()
        {
            if (base.aModelData.name != null)
            {
                return base.aModelData.name;
            }
            return "";
        }

        public override ItemType GetItemType()
        {
            return ItemType.MountSpiritStone;
        }

        /// <summary>
        /// Matches any item with the same uid, whatever its item type. Two null uids also match.
        /// </summary>
        public override bool IsSame(CItemBaseInfo aCheck)
        {
            return ((aCheck != null) && (aCheck.strUid == this.strUid));
        }
    }
}
