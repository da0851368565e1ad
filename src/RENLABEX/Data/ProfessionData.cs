using RENLABEX.Game;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;

namespace RENLABEX.Data
{
	/// <summary>
	/// A profession definition. des holds one entry per level, matched with
	/// ProfessionLevelData.privilege_des.
	/// </summary>
	[CSVData("profession", true)]
	public class ProfessionData : AData<ProfessionData>
	{
		/// <summary>
		/// debug信息
		/// </summary>
		[ParamProperty("name_debug")]
		public string name_debug;

		/// <summary>
		/// 该职业显示名字，直接用，不用转换
		/// </summary>
		[ParamProperty("name")]
		public int name;

		/// <summary>
		/// 该职业所属分类，来自professiontype.csv表
		/// </summary>
		[ParamProperty("type")]
		public int type;

		/// <summary>
		/// 图标资源id
		/// </summary>
		[ParamProperty("pic_id")]
		public int pic_id;

		/// <summary>
		/// 精通描述
		/// </summary>
		[ParamProperty("summary")]
		public int summary;

		/// <summary>
		/// 开启等级
		/// </summary>
		[ParamProperty("open_level")]
		public int open_level;

		/// <summary>
		/// 未解锁描述
		/// </summary>
		[ParamProperty("lock_des")]
		public int lock_des;

		/// <summary>
		/// 各等级描述，对应professionlevel的privilege_des
		/// </summary>
		[ParamProperty("des")]
		[ConvertIntArry]
		public int[] des;

		/// <summary>
		/// 该职业界面按钮图表icon_id
		/// </summary>
		[ParamProperty("icon_id")]
		public int icon_id;

		/// <summary>
		/// 该职业提升一级需经验书数量
		/// </summary>
		[ParamProperty("exp_book")]
		public int exp_book;

		/// <summary>
		/// 默认配方集：默认配方集就是游戏刚解锁此职业时，即等级1时默认拥有的配方数量。
		/// </summary>
		[ParamProperty("default_formula")]
		[ConvertIntArry]
		public int[] default_formula;

		/// <summary>
		/// 职业最大等级
		/// </summary>
		[ParamProperty("max_level")]
		public int max_level;

		/// <summary>
		/// 制造大师人物说话语言对应id
		/// </summary>
		[ParamProperty("big_pic")]
		public int big_pic;

		/// <summary>
		/// 界面背景资源id
		/// </summary>
		[ParamProperty("profession_lv_index")]
		public int profession_lv_index;

		/// <summary>
		/// 商店引导按钮关联的商店ID
		/// </summary>
		[ParamProperty("shop_btn")]
		public int shop_btn;

	}
}
