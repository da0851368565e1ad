/*
 * Groups roll wheel items by selection type. SetUp takes the type, its text id and the selectable
 * items from a reward message, and SetTypeRollItem then keeps only the roll items whose
 * nSelectType matches.
 */
using RENLABEX.Data;
using message;
using System.Collections.Generic;

namespace RENLABEX.Game
{//选择轮盘的大类类
    public class CSelectWheelSelectType
    {
        public int nSelectType;
        public int nTxtId;
        public List<CSelectWheelRollItemInfo> ltCurTypeRollItems;
        public List<ItemNeed> ltSelectItems;
        public void SetUp(TreasureHuntRewardInfo info)
        {
            nSelectType = info.type;
            nTxtId = info.typeTxtId;
            // When huntItems is null, ltSelectItems keeps its earlier list, or stays null on the
            // first call.
            if (info.huntItems != null)
            {
                ltSelectItems = new List<ItemNeed>();
                for (int i = 0; i < info.huntItems.Count; ++i)
                    ltSelectItems.Add(new ItemNeed(info.huntItems[i].itemModelId, info.huntItems[i].itemNum));
            }
        }
        public void SetTypeRollItem(List<CSelectWheelRollItemInfo> ltRollItems)
        {//设置大类种类背包的物品
            // Must follow SetUp, since it filters on nSelectType; the list instance is reused
            // across calls.
            if (ltCurTypeRollItems == null)
                ltCurTypeRollItems = new List<CSelectWheelRollItemInfo>();
            else
                ltCurTypeRollItems.Clear();
            for (int i = 0; i < ltRollItems.Count; ++i)
            {
                CSelectWheelRollItemInfo aItem = ltRollItems[i];
                if (aItem.nSelectType == this.nSelectType)
                    ltCurTypeRollItems.Add(aItem);
            }
        }
    }//end of CSelectWheelSelectType
}//end of namespace RENLABEX.Game
