using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data{
	/// <summary>
	/// 召回邀请任务配置表
	/// </summary>
	[CSVData("return_invite" , true)]
	public class ReturnInviteData : AData<ReturnInviteData>
	{
		/// <summary>
		/// 描述文本ID
		/// </summary>
		[ParamProperty("desc_id")]
		public int desc;

		/// <summary>
		/// 排序值
		/// </summary>
		[ParamProperty("sort")]
		public int sort;

		/// <summary>
		/// 任务类型
		/// </summary>
		[ParamProperty("task_type")]
		public int task_type;

		/// <summary>
		/// 要求参数1
		/// </summary>
		[ParamProperty("task_para1")]
		public int task_para1;

		/// <summary>
		/// 要求参数2
		/// </summary>
		[ParamProperty("task_para2")]
		public int task_para2;		

		/// <summary>
		/// Each reward is an item id paired with a count.
		/// </summary>
		[ParamProperty("reward")]
		[ConvertIntKeyAndIntValueArray]
		public KeyValuePair<int, int>[] reward;
	}
}
