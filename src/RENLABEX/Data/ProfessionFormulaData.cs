using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;

namespace RENLABEX.Data
{
	/// <summary>
	/// One crafting recipe. The type codes are listed on the type field.
	/// </summary>
	[CSVData("professionformula")]
	public class ProfessionFormulaData : AData<ProfessionFormulaData>
	{
		#region interest
		/// <summary>
		/// debug
		/// </summary>
		[ParamProperty("name_debug")]
		public string name_debug;

		/// <summary>
		///配方名称
		/// </summary>
		[ParamProperty("name")]
		public int name;

		/// <summary>
		///所属制造系
		/// </summary>
		[ParamProperty("interest_id")]
		public int interest_id;

		/// <summary>
		///多职业group
		/// </summary>
		[ParamProperty("group_id")]
		public int group_id;

		/// <summary>
		///多职业配方排序
		/// </summary>
		[ParamProperty("groupid_order")]
		public int groupid_order;

		/// <summary>
		///配方类型
		///1=普通
		///2=炼丹系
		///3=强化系
		///4=魔灵附魂
		/// </summary>
		[ParamProperty("type")]
		public int type;

		/// <summary>
		///需要职业等级
		/// </summary>
		[ParamProperty("interest_level")]
		public int interest_level;

		/// <summary>
		///增加经验
		/// </summary>
		[ParamProperty("exp")]
		public int exp;

		/// <summary>
		///配方金钱需求（“金钱类型:数值|金钱类型:数值”）
		/// </summary>
		[ParamProperty("gold_cost")][ConvertIntKeyAndIntValueArray]
		public KeyValuePair<int, int>[] gold_cost;

		/// <summary>
		///配方产品
		///product_id:数值
		/// </summary>
		[ParamProperty("product_id")][ConvertIntKeyAndIntValue] public KeyValuePair<int,int> product_id;

		/// <summary>
		///生产描述
		/// </summary>
		[ParamProperty("product_des")][ConvertIntArry]
		public int[] product_des;

		/// <summary>
		///配方的优先级
		/// </summary>
		[ParamProperty("order_id")]
		public int order_id;

		/// <summary>
		///para1\2\3\4是农场相关功能的配方关联参数
		/// </summary>
		[ParamProperty("para1")]
		public string para1;
		[ParamProperty("para2")]
		public string para2;
		[ParamProperty("para3")]
		public string para3;
		[ParamProperty("para4")]
		public string para4;
		/// <summary>
		/// Caches the parsed para1. It is not rebuilt if para1 changes after the first read.
		/// </summary>
		private KeyValuePair<int, int>[] cachePara1Costs = null;
		#endregion


		/// <summary>
		/// 农场——加速功能   消耗为con_item:需求数量|con_item:需求数量
		/// </summary>
		public KeyValuePair<int, int>[] para1Costs
		{
			get
			{
				if (cachePara1Costs == null)
				{
					object tmp = null;
					// Parsed once, on the first read. If the converter gives null, the cache stays
					// null and the parse is retried on every read.
					new ConvertIntKeyAndIntValueArray().To(para1, out tmp);
					cachePara1Costs = (KeyValuePair<int, int>[])tmp;
				}
				return cachePara1Costs;
			}
		}
	}
}
