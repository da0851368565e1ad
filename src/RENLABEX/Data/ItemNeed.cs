/*
 * Pairs an item id with a count and a show-owned flag. The item's base data is looked up from
 * ItemBaseData's dictionary each time it is read.
 */
namespace RENLABEX.Data
{
    public class ItemNeed
    {
        public int nItemDataID;
        public int nNumber;
        public bool bIsShowHave;

        /// <summary>
        /// Returns null when the id has no row. The lookup is not cached.
        /// </summary>
        public ItemBaseData aItemData
        {
            get
            {
                ItemBaseData itemBaseData = null;
                RENLABEX.Data.ItemBaseData.Dict.TryGetValue(nItemDataID, out itemBaseData);
                return itemBaseData;
            }
        }

        public ItemNeed() { }

        public ItemNeed(int id,int nNum)
        {
            nItemDataID = id;
            nNumber = nNum;
        }

        public ItemNeed(int id, int nNum,bool bIsHave)
        {
            nItemDataID = id;
            nNumber = nNum;
            bIsShowHave = bIsHave;
        }
    }
}
