/*
 * Holds one pet_restrain row for a pet bond: an int name, the int list of bond members, and int
 * values for the bond skill's name and description, each read from its ParamProperty column.
 */
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
	[CSVData("pet_restrain")]
	public class PetFetterData: AData<PetFetterData>
	{
		// 名字
		[ADataAttribute.ParamProperty("restrain_name")]
		public int nName;
		// 宠物羁绊列表
		[ADataAttribute.ParamProperty("restrain_include")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] arrFetterCombination;
		// 羁绊技能名(客户端因为资源所以走数据组装)
		[ADataAttribute.ParamProperty("restrainskill_name")]
		public int nFetterSkillName;
		// 羁绊技能描述(客户端因为资源所以走数据组装)
		[ADataAttribute.ParamProperty("restrainskill_des")]
		public int nFetterSkillDepict;
	}
}
