/*
 * Converts a list of "itemId:number" pairs, separated by ',' or ';' interchangeably, into an
 * ItemNeed array. The converter is also reachable through a lazily created Instance.
 */
namespace RENLABEX.Data
{
    public class ConvertItemNeedListPropperty : LiteExtra.ADataAttribute.AConvertProperty
    {
        private static ConvertItemNeedListPropperty _instance;

        public static ConvertItemNeedListPropperty Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConvertItemNeedListPropperty();
                }
                return _instance;
            }
        }

        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            if (!(_Val is string))
            {
                return;
            }
            // Both separators are accepted, so "101:2;102:5" and "101:2,102:5" give the same two
            // needs.
            string[] strArray = ((string)_Val).Split(new char[] {  ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            System.Collections.Generic.List<ItemNeed> list = new System.Collections.Generic.List<ItemNeed>();
            for (int i = 0; i < strArray.Length; i++)
            {
                ItemNeed need = new ItemNeed();
                string[] strArray2 = strArray[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // Unlike the other list converters, this one skips an entry that lacks two colon
                // parts. Extra parts are ignored, so "1:2:3" gives item 1, number 2.
                if (strArray2.Length >= 2)
                {
                    int nValue = LiteCommon.TryParseDataString.ToInt(strArray2[0], 0);
                    need.nItemDataID = nValue;
                    need.nNumber = LiteCommon.TryParseDataString.ToInt(strArray2[1], 0);
                    list.Add(need);
                }
            }
            // When no entry is valid, the result stays null rather than becoming an empty array.
            if (list.Count > 0)
            {
                _Obj = list.ToArray();
            }
        }
    }
}
