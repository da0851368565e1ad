using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;

namespace RENLABEX.Data
{
	/// <summary>
	/// One row per level of a profession. interest_id plus level identify the row.
	/// </summary>
	[CSVData("professionlevel")]
	public class ProfessionLevelData : AData<ProfessionLevelData>
	{
		/// <summary>
		/// debug信息
		/// </summary>
		[ParamProperty("name_debug")]
		public string name_debug;

		/// <summary>
		/// 关联职业CSV的ID
		/// </summary>
		[ParamProperty("interest_id")]
		public int interest_id;
		
		/// <summary>
		/// 该职业等级
		/// </summary>
		[ParamProperty("level")]
		public int level;
		
		/// <summary>
		/// 升级经验
		/// </summary>
		[ParamProperty("levelup_exp")]
		public int levelup_exp;
		
		/// <summary>
		/// 0=当前等级
		///1=下一等级
		///2=满级
		/// </summary>
		[ParamProperty("privilege_des")]
		[ConvertIntArry]
		public int[] privilege_des;
		
		/// <summary>
		/// 0=down
		///1=up
		/// </summary>
		[ParamProperty("levelup_des")]
		[ConvertIntArry]
		public int[] levelup_des;
		
		/// <summary>
		/// 属性描述显示,如4=100
		/// </summary>
		[ParamProperty("privilege_pro")]
		[ConvertIntKeyAndIntValueArray]
		public KeyValuePair<int, int>[] privilege_pro;
		
		/// <summary>
		/// 属性显示,如4=100|1=100
		/// </summary>
		[ParamProperty("property")]
		[ConvertIntKeyAndIntValueArray]
		public KeyValuePair<int, int>[] property;

		/// <summary>
		/// 每级加成,4=100|1=3
		/// </summary>
		[ParamProperty("Levelup_pro")]
		[ConvertIntKeyAndIntValueArray]
		public KeyValuePair<int, int>[] Levelup_pro;

		/// <summary>
		/// 当前等级解锁配方
		/// </summary>
		[ParamProperty("formula")]
		[ConvertIntArry]
		public int[] formula;

		/// <summary>
		/// 推荐配方顺序
		/// </summary>
		[ParamProperty("recommend")]
		[ConvertIntArry]
		public int[] recommend;

		/// <summary>
		/// 当前等级购买经验书获得的经验及铜币数量
		/// </summary>
		[ParamProperty("book_daily")]
		public int book_daily;
	}
}
