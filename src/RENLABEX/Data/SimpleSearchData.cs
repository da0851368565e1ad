/*
 * Maps rows of the multi-language "simplesearch" table to a name id, a display name string and a
 * quality value.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [MutiLanguageCSVData("simplesearch", true)]
    public class SimpleSearchData : AData<SimpleSearchData>
    {
        [ParamProperty("name_id")]
        public int iNameId;
        [ParamProperty("name")]
        public string strName;
        [ParamProperty("quality")]
        public int iQuality;
    }
}
