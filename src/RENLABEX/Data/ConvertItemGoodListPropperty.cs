/*
 * Converts a semicolon-separated list of "id:value" pairs into a List<IdAndIntValue>, and exposes
 * a lazily created shared Instance. For example, "7:1;9:3" gives two items with nID 7 and 9.
 */
namespace RENLABEX.Data
{
    public class ConvertItemGoodListPropperty : LiteExtra.ADataAttribute.AConvertProperty
    {
        private static ConvertItemGoodListPropperty _instance;

        public static ConvertItemGoodListPropperty Instance
        {
            get
            {
                // Created on first access and reused by every later call.
                if (_instance == null)
                {
                    _instance = new ConvertItemGoodListPropperty();
                }
                return _instance;
            }
        }

        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            System.Collections.Generic.List<IdAndIntValue> list = new System.Collections.Generic.List<IdAndIntValue>();
            if (!(_Val.GetType() == typeof(string)))
            {
                return;
            }
            // Entries are split on ';' here, not on ',' as in the key-value converters.
            string[] strArray = ((string)_Val).Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strArray.Length; i++)
            {
                string[] strArray2 = strArray[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (((strArray2 == null) || (strArray2.Length < 2)))
                {
                    // A malformed entry abandons the whole list, so the result stays null.
                    return;
                }
                IdAndIntValue item = new IdAndIntValue();
                // A parse failure stores 0 in the field.
                int.TryParse(strArray2[0], out item.nID);
                int.TryParse(strArray2[1], out item.nValue);
                list.Add(item);
            }
            _Obj = list;
        }
    }
}
