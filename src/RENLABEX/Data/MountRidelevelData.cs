/*
 * Holds one ride-level row with a weight, an experience requirement and a task requirement;
 * nNameId and nPicId return strings, resolving name_id to text through CTools.GetTextByStrID and
 * pic_id to a path through SourceData.GetSourcePath on each read.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	[CSVDataAttribute("ridelevel")]
	public class MountRidelevelData : AData<MountRidelevelData>
	{
		[ParamProperty("ridelevel")]public int nRidelevel;
		[ParamProperty("name_id")]public int name_id;
        [ParamProperty("pic_id")]public int pic_id;
		[ParamProperty("mountbase_weight")]public int nMountbaseWeight;
		[ParamProperty("need_exp")]public int nNeedExp;
		[ParamProperty("need_task")]public int nNeedTask;
        public string nNameId
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }
        public string nPicId
        {
            get
            {
                return SourceData.GetSourcePath(pic_id);
            }
        }
	}
}
