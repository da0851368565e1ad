/*
 * Maps "red_configure" table rows to a keyword and its string value.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;


namespace RENLABEX.Data
{
    [CSVData("red_configure")]
    public class RedConfigureData : AData<RedConfigureData>
    {
        [ParamProperty("key_word")]
        public string key_word;
        [ParamProperty("value")]
        public string value;
    }
}
