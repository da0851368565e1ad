/*
 * Holds one reward parsed by ConvertUnionCopyAwardData: a type, an item id and a value. The
 * matching ItemBaseData is fetched lazily.
 */
namespace RENLABEX.Data
{
    using LiteExtra;

    public class UnionCopyKillMasterAward
    {
        public int m_nType;
        public int m_nItemId;
        public int m_nItemValue;
        private ItemBaseData _ItemData;

        public ItemBaseData itemBaseData
        {
            get
            {
                // If the id is not in the dictionary, the field stays null, so the lookup runs
                // again on each access.
                if (this._ItemData == null)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(this.m_nItemId, out this._ItemData);
                }
                return this._ItemData;
            }
        }
    }
}
