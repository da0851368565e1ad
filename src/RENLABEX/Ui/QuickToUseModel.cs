/*
 * Holds an item id and count together with that id's ItemBaseData row, looked up once at
 * construction and left null if absent.
 */
namespace RENLABEX.Ui
{
    using LiteExtra;
    using RENLABEX.Data;

    public class QuickToUseModel
    {
        public ItemBaseData aItemData;
        public int nItemCount;
        public int nID;

        public QuickToUseModel(int nId, int nCount)
        {
            this.nID = nId;
            this.nItemCount = nCount;
            AData<ItemBaseData>.Dict.TryGetValue(nId, out this.aItemData);
        }
    }
}
