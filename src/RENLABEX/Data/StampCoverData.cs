/*
 * Reads each stamp_sets row into one stamp set: a text id for its name, the stamp_type_edition
 * value kept in nType, and the have_stamp cell as an int array.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("stamp_sets")]
    public class StampCoverData : AData<StampCoverData>
    {
        /// <summary>
        /// Holds a text id rather than text; nStampCoverNameID turns it into the display name.
        /// </summary>
        [ParamProperty("stamp_type_name")]
        public int stamp_type_name;

        [ParamProperty("stamp_type_edition")]
        public int nType;

        [ParamProperty("have_stamp")]
        [ConvertIntArrayProperty]
        public int[] ltStamps;

        /// <summary>
        /// Resolves the text id to the set's display name.
        /// </summary>
        public string nStampCoverNameID { get { return CTools.GetTextByStrID(stamp_type_name); } }
    }
}
