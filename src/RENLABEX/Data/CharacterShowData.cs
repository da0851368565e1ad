/*
 * Each row of the "character_show" table holds integer IDs for a boss display: bossname_id,
 * model_id, gs_id, gsnumber_id, skill_id, skillname_id and description_id, with no lookups or
 * conversion done here.
 */
using RENLABEX;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("character_show")]
    public class CharacterShowData : AData<CharacterShowData>
    {
		[ADataAttribute.ParamProperty("bossname_id")]
		public int bossname_id;

		[ADataAttribute.ParamProperty("model_id")]
		public int model_id;

		[ADataAttribute.ParamProperty("gs_id")]
		public int gs_id;

		[ADataAttribute.ParamProperty("gsnumber_id")]
		public int gsnumber_id;

		[ADataAttribute.ParamProperty("skill_id")]
		public int skill_id;

		[ADataAttribute.ParamProperty("skillname_id")]
		public int skillname_id;

		[ADataAttribute.ParamProperty("description_id")]
		public int description_id;

    }
}
