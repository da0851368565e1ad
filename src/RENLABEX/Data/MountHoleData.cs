/*
 * Holds one mount-base hole row whose name and unlock-tip columns store integer text ids; the name
 * and unlock_tips properties turn these ids into display text through CTools.GetTextByStrID on
 * every read, with no caching.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	[CSVDataAttribute("mountbase_hole",true)]
	public class MountHoleData : AData<MountHoleData>
	{
        [ParamProperty("name")]public int name_id;
		[ParamProperty("mountbase_unlock")]public string[] mountbase_unlock;
		[ParamProperty("unlock_tips")]public int unlock_tips_id;
		[ParamProperty("is_show")]public int is_show;

        public string name {
            get{
                return CTools.GetTextByStrID(name_id);
            }
        }

        public string unlock_tips {
            get{
                return CTools.GetTextByStrID(unlock_tips_id);
            }
        }
	}
}
