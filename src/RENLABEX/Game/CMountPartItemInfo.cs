/*
 * Represents a mount equipment item whose uid, power value and properties come from a
 * MountEquipInfo message. The message constructor turns baseProps and addProps into
 * CEquipItemPropInfo lists, and UpAddPropsListData later replaces only the add props, GS and item
 * type.
 */
namespace RENLABEX.Game
{
    using System.Collections.Generic;

    public class CMountPartItemInfo : CItemBaseInfo
    {
        private int m_nGS;
        public int GS
        {
            get { return m_nGS;}
        }
        private List<CEquipItemPropInfo> m_ltPropBase = new List<CEquipItemPropInfo>();
        public List<CEquipItemPropInfo> ltPropBase
        {
            get
            {
                return this.m_ltPropBase;
            }
        }

        private List<CEquipItemPropInfo> m_ltPropAdd = new List<CEquipItemPropInfo>();
        public List<CEquipItemPropInfo> ltPropAdd
        {
            get
            {
                return this.m_ltPropAdd;
            }
        }

        /// <summary>
        /// Leaves GS at 0 and both prop lists empty.
        /// </summary>
        public CMountPartItemInfo(int nItemId, bool bIsBind, string strUid) : base(nItemId, bIsBind, 0, 0, 0, 0L)
        {
            this.strUid = strUid;
        }

        public CMountPartItemInfo(message.MountEquipInfo aMountEquipMsg) : base(aMountEquipMsg.itemModelId, aMountEquipMsg.isBind != 0, aMountEquipMsg.itemType, aMountEquipMsg.subType, aMountEquipMsg.quality, 0L)
        {
            this.nCount = 1;
            this.strUid = aMountEquipMsg.equipItemId;
            this.m_nGS = aMountEquipMsg.equipPower;
            if (aMountEquipMsg.baseProps != null)
            {
                for (int i = 0; i < aMountEquipMsg.baseProps.Count; i++)
                {
                    CEquipItemPropInfo item = new CEquipItemPropInfo();
                    item.eType = EEquipItemPropType.Base;
                    item.nPropId = aMountEquipMsg.baseProps[i].propId;
                    item.fPropValue = aMountEquipMsg.baseProps[i].propValue;
                    // Base props always get quality 1. Add props take their quality from the
                    // message.
                    item.nPropQuility = 1;
                    this.m_ltPropBase.Add(item);
                }
            }
            if (aMountEquipMsg.addProps != null)
            {
                for (int j = 0; j < aMountEquipMsg.addProps.Count; j++)
                {
                    CEquipItemPropInfo addProp = new CEquipItemPropInfo();
                    addProp.eType = EEquipItemPropType.Add;
                    addProp.nPropId = aMountEquipMsg.addProps[j].propId;
                    addProp.fPropValue = aMountEquipMsg.addProps[j].propValue;
                    addProp.nPropQuility = aMountEquipMsg.addProps[j].propQuility;
                    this.m_ltPropAdd.Add(addProp);
                }
            }
        }


        /// <summary>
        /// Unlike the constructor, this expects addProps to be non-null. It does not touch base
        /// props, quality or bind state.
        /// </summary>
        public void UpAddPropsListData(message.MountEquipInfo aMountEquipMsg)
        {
            this.m_ltPropAdd.Clear();
            this.m_nGS = aMountEquipMsg.equipPower;
            this.nType = aMountEquipMsg.itemType;
            for (int i = 0; i < aMountEquipMsg.addProps.Count; i++)
            {
                CEquipItemPropInfo item = new CEquipItemPropInfo();
                item.eType = EEquipItemPropType.Add;
                item.nPropId = aMountEquipMsg.addProps[i].propId;
                item.fPropValue = aMountEquipMsg.addProps[i].propValue;
                item.nPropQuility = aMountEquipMsg.addProps[i].propQuility;
                this.m_ltPropAdd.Add(item);
            }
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
            return ItemType.MountPart;
        }

        /// <summary>
        /// Matches any item with the same uid, whatever its item type. Two items whose uids are
        /// both null also match.
        /// </summary>
        public override bool IsSame(CItemBaseInfo aCheck)
        {
            return ((aCheck != null) && (aCheck.strUid == this.strUid));
        }
    }
}
