/*
 * Gives access to the one "mirrorconfig" row that is found by a fixed id, and to its rate list.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;
using ConvertIntArrayProperty = LiteExtra.ADataAttribute.ConvertIntArrayProperty;

namespace RENLABEX.Data
{
	/// <summary>
	/// 魔灵轮回 配置文件
	/// </summary>
	[CSVData("mirrorconfig")]
	public class SamsaraConfigData : AData<SamsaraConfigData>
	{
		public static SamsaraConfigData aData = null;
		public static int aSamsaraConfigDataId = 55000001;
		
		/// <summary>
		/// Looks the row up once and keeps it in a static field shared by every caller; if the
		/// table is not loaded yet or lacks the id, null is returned and the lookup is tried again
		/// on the next call.
		/// </summary>
		public static SamsaraConfigData Get()
		{
			if (aData == null)
				Dict.TryGetValue(aSamsaraConfigDataId, out aData);
			return aData;
		}

		/// <summary>
		/// 突破界限率
		/// </summary>
		[ParamProperty("rate_progress")] [ConvertIntArrayProperty]
		public int[] arrRate_progress;
	}
}
