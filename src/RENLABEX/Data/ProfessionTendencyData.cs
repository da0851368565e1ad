/*
 * Holds rows of the "profession_tendency" table as raw text and picture IDs. The properties
 * resolve these on every read: name and description text come from CTools.GetTextByStrID, and the
 * icon path comes from SourceData.GetSourcePath.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("profession_tendency")]
    public class ProfessionTendencyData : AData<ProfessionTendencyData>
    {
        [ADataAttribute.ParamProperty("name_id")]
        public int name_id;
        public string oName
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        [ADataAttribute.ParamProperty("des_id")]
        public int des_id;
        public string oDes
        {
            get
            {
                return CTools.GetTextByStrID(des_id);
            }
        }

        [ADataAttribute.ParamProperty("pic_id")]
        public int pic_id;
        public string iconPath
        {
            get
            {
                return SourceData.GetSourcePath(pic_id);
            }
        }
    }
}
