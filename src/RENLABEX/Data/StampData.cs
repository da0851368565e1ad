/*
 * Row of the stamp table whose icon path and name text are resolved from the stored ids on each
 * read, through SourceData.GetSourcePath (null for an unknown id) and CTools.GetTextByStrID.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("stamp")]
    public class StampData : AData<StampData>
    {
        [ParamProperty("stamp_show")]
        public int stamp_show;

        [ParamProperty("stamp_name")]
        public int stamp_name;

        [ParamProperty("stamp_location")]
        public int nPoint;

        [ParamProperty("stamp_get_way")]
        public int acquire;

        public string nIcon { get { return SourceData.GetSourcePath(stamp_show); } }

        public string nName { get { return CTools.GetTextByStrID(stamp_name); } }
    }
}
