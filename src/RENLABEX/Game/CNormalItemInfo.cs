/*
 * Describes an ordinary stackable item, built from a server message or from a model id, bind flag
 * and extended limit time. IsSame treats two items as the same when model id, bind flag and
 * nExLimitTime all match.
 */
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CNormalItemInfo : CItemBaseInfo
    {
        /// <summary>
        /// Only an isbind value of 1 counts as bound.
        /// </summary>
        public CNormalItemInfo(message.NormalItemInfo item) : base(item.itemModelId, item.isbind == 1, item.itemType, item.subType, item.quality, item.extendLimitTime)
        {
            nCount = item.itemCount;
        }
        public CNormalItemInfo(int nItemId, bool bIsBind = false, long exlimitTime = 0) : base(nItemId, bIsBind, 0, 0, 0, exlimitTime)
        {
            
        }

        public override ItemType GetItemType()
        {
            return ItemType.Normal;
        }

        public override string GetName()
        {
            if (aModelData != null)
            {
                if(aModelData.name != null)
                    return aModelData.name;
            }
            return "";
        }
        /// <summary>
        /// Returns name_id as text. It returns an empty string when model data is missing or its
        /// name is null.
        /// </summary>
        public string GetNameId()
        {
            if (aModelData != null)
            {
                if (aModelData.name != null)
                    return aModelData.name_id.ToString();
            }
            return "";
        }
        //是否相同的
        public override bool IsSame(CItemBaseInfo aCheck)
        {
            // The same reference matches before any field is checked.
            if (aCheck == (CItemBaseInfo)this)
                return true;
            if (aCheck == null)
                return false;
            if (aCheck.GetItemType() != ItemType.Normal)
                return false;
            if (aCheck.nExLimitTime != nExLimitTime) //是否限时
                return false;
            CNormalItemInfo aNormalItem = (aCheck as CNormalItemInfo);
            return (aNormalItem.nModelId == nModelId && aNormalItem.bIsBind == bIsBind && aNormalItem.nExLimitTime == nExLimitTime);
        }
    }
}
