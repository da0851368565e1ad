/*
 * Wraps an amulet received from the server as an item. The message constructor copies the id,
 * model id, GS value and effective flag, and turns each raw property into a CAmuletPropInfo. The
 * string constructor makes an instance that holds only the id. IsSame treats two amulets as equal
 * when their amulet ids match.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CAmuletItemInfo : CItemBaseInfo
    {
        public string strAmuletId;
        public int nItemModelid;
        public List<CAmuletPropInfo> ltAmuletPropList = new List<CAmuletPropInfo>();
        public int nGsVlaue;
        public bool bIsEffective;

        /// <summary>
        /// Passes model id, item type, sub type and quality to the base, with false and 0 for the
        /// other arguments. A null or empty prop list leaves ltAmuletPropList empty rather than
        /// null.
        /// </summary>
        public CAmuletItemInfo(message.AmuletInfo aAmuletInfo) : base(aAmuletInfo.itemModelId, false, aAmuletInfo.itemType, aAmuletInfo.subType, aAmuletInfo.quality, 0)
        {
            strAmuletId = aAmuletInfo.amuletId;
            nItemModelid = aAmuletInfo.itemModelId;
            if (aAmuletInfo.prop != null && aAmuletInfo.prop.Count > 0)
            {
                for (int i = 0; i < aAmuletInfo.prop.Count; ++i)
                {
                    ltAmuletPropList.Add(new CAmuletPropInfo(aAmuletInfo.prop[i]));
                }
            }
            nGsVlaue = aAmuletInfo.GSValue;
            bIsEffective = aAmuletInfo.isEffective;
        }

        /// <summary>
        /// Sets only the id and leaves all base values at zero. That is enough for IsSame, which
        /// reads nothing else from an amulet.
        /// </summary>
        public CAmuletItemInfo(string strId) : base(0, false, 0, 0, 0, 0)
        {
            strAmuletId = strId;
        }

        public override ItemType GetItemType()
        {
            return ItemType.Amulet;
        }

        public override string GetName()
        {
            if (aModelData != null)
            {
                if (aModelData.name != null)
                    return aModelData.name;
            }
            return "";
        }

        //是否相同的
        public override bool IsSame(CItemBaseInfo aCheck)
        {
            if (aCheck != null && aCheck.GetItemType() == ItemType.Amulet && aCheck is CAmuletItemInfo && (aCheck as CAmuletItemInfo).strAmuletId == strAmuletId)//比较ＩＤ
            {
                return true;
            }
            return false;
        }
    }

    public class CAmuletPropInfo
    {
        public int nPropId;
        public float floPropValue;

        public CAmuletPropInfo(message.AmuletPropInfo aAmuletPropInfo)
        {
            nPropId = aAmuletPropInfo.propId;
            floPropValue = aAmuletPropInfo.propValue;
        }
    }
}
