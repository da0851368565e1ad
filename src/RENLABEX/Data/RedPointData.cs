/*
 * Holds rows of the "redpoint" table, each holding an int array of parent point IDs read from the
 * fatherpointid column.
 */
using LiteExtra;

namespace RENLABEX.Data 
{
    [CSVData("redpoint", true)]
    public class RedPointData : AData<RedPointData>
    {
        [ADataAttribute.ParamProperty("fatherpointid")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] parent;
    }
}
