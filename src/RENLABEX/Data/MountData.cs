/*
 * Defines row types that bind fields to named CSV tables through CSVData and ParamProperty
 * attributes, each deriving from AData<T>, plus converter attributes that turn packed text cells
 * into typed arrays or lists. The custom converters split a cell on commas into entries, then
 * split each entry on colons, or semicolons for chart lines, into fields parsed as integers or
 * invariant-culture floats. Some rows add computed members: text lookups through
 * CTools.GetTextByStrID, a reward list parsed on first read and cached, and static helpers that
 * build a row key from a table prefix, a treasure ID and a level or index.
 * NationalTreasureConfigData keeps one fixed row, fetched from Dict and cached in a static field.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System.Collections.Generic;

namespace RENLABEX.Data
{
	// 座驾精魄表
	[CSVData("mountbase_spiritlevel")]
	public class MountBaseSpiritLevelData : AData<MountBaseSpiritLevelData>
	{
		// 座驾精魄等级
		[ParamProperty("level")]
		public int level;

		// 升到下一阶经验
		[ParamProperty("need_exp")]
		public int need_exp;

		// 升级增加精魄值
		[ParamProperty("get_exp")]
		public int get_exp;

		// 升级消耗金钱数，目前为金币或者铜钱
		public class LevelMoneyCost
		{
			/// <summary>
			/// Filled from the first colon field of one levelup_moneycost entry; nMoneyNum below
			/// takes the second.
			/// </summary>
			public int nItemId;
			public int nMoneyNum;
		}
		/// <summary>
		/// The converter nested below fills this array; an entry with fewer than two colon fields
		/// leaves its slot null, so readers must null-check each element.
		/// </summary>
		[ParamProperty("levelup_moneycost")]
		[ConvertMountLevelUpMoneyCostProperty]
		public LevelMoneyCost[] arrLevelMoneyCost;

		// 幻化升阶消耗材料道具ID列表数量
		public class LevelUpCost
		{
			public int nItemId;
			public int nCount;
		}
		/// <summary>
		/// Same layout as arrLevelMoneyCost: one element per comma entry, and a null slot wherever
		/// an entry lacks an id:count pair.
		/// </summary>
		[ParamProperty("levelup_cost")]
		[ConvertMountLevelUpCostProperty]
		public LevelUpCost[] arrLevelup_cost;

		// 升级成功几率
		public class LevelUpCritcal
		{
			public int nCurLevel;
			/// <summary>
			/// Holds the parsed fraction as written in the cell, for example 0.5; nCurCritcal below
			/// scales it.
			/// </summary>
			public float floCurCritcal;

			/// <summary>
			/// Multiplies by 100 and rounds with Convert.ToInt32, which rounds halves to even: 0.5
			/// gives 50, while 0.125 gives 12.5 and then 12, not 13. The value is recomputed on
			/// every read.
			/// </summary>
			public int nCurCritcal
			{
				get { return Convert.ToInt32(floCurCritcal * 100); }
			}
		}
		/// <summary>
		/// Each element pairs a level with its fraction; as with the other converters, malformed
		/// entries leave null slots.
		/// </summary>
		[ParamProperty("levelup_critcal")]
		[ConvertMountLevelUpCritcalProperty]
		public LevelUpCritcal[] arrLevelup_critcal;

		// 升级成功几率
		[ParamProperty("levelup_success")]
		public float levelup_success;

		// 幻化升阶属性
		public class LevelUpProp
		{
			public int nPropId;
			public int nPropValue;
		}
		/// <summary>
		/// One element per id:value entry of levelup_prop, with null slots for entries that lack
		/// two fields.
		/// </summary>
		[ParamProperty("levelup_prop")]
		[ConvertMountLevelUpPropProperty]
		public LevelUpProp[] arrLevelup_prop;

		// 材料道具ID列表数量
		[ParamProperty("grade")]
		public int grade;


		// 消耗道具商店id
		[ParamProperty("shop_id")]
		[ConvertIntArry]
		public int[] arrCostShopId;


	#region ConvertMountLevelUpMoneyCostProperty
	/// <summary>
	/// Nested inside MountBaseSpiritLevelData, so it can build LevelMoneyCost directly; its three
	/// siblings below follow the same split-and-parse pattern.
	/// </summary>
	public class ConvertMountLevelUpMoneyCostProperty : ADataAttribute.AConvertProperty {
		/// <summary>
		/// Turns a cell such as "1:500,2:30" into two elements, {1,500} and {2,30}. Fields after
		/// the second are ignored, so "1:500:9" still yields {1,500}. int.Parse throws on
		/// non-numeric text and stops the whole conversion.
		/// </summary>
		public override void To (object _Val, out object _Obj)
		{
			_Obj = null;
			// `is` binds tighter than `==`, so this reads as (_Val is string) == false; a null or
			// non-string value returns with _Obj still null.
			if(_Val is string == false) {
				return;
			}
			
			// RemoveEmptyEntries drops blanks, so ",,1:5," yields one entry and an empty cell
			// yields an empty array rather than null.
			string[] arrStr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			LevelMoneyCost[] arrData = new LevelMoneyCost[arrStr.Length];
			for(int i = 0; i < arrData.Length; i++) {
				
				string[] arr = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				// An entry such as "7" or "7:" has fewer than two fields after the split, so its
				// slot stays null instead of throwing.
				if(arr.Length >= 2) {
					arrData[i] = new LevelMoneyCost();
					arrData[i].nItemId = int.Parse(arr[0]);
					arrData[i].nMoneyNum = int.Parse(arr[1]);
				}
			}
			
			_Obj = arrData;
		}
	}
	#endregion
	#region ConvertMountLevelUpCostProperty
	public class ConvertMountLevelUpCostProperty : ADataAttribute.AConvertProperty {
		/// <summary>
		/// Same parse as the money-cost converter, with the second field stored as nCount:
		/// "1001:3,1002:5" gives {1001,3} and {1002,5}.
		/// </summary>
		public override void To (object _Val, out object _Obj)
		{
			_Obj = null;
			if(_Val is string == false) {
				return;
			}
			
			string[] arrStr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			LevelUpCost[] arrData = new LevelUpCost[arrStr.Length];
			for(int i = 0; i < arrData.Length; i++) {
				
				string[] arr = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if(arr.Length >= 2) {
					arrData[i] = new LevelUpCost();
					arrData[i].nItemId = int.Parse(arr[0]);
					arrData[i].nCount = int.Parse(arr[1]);
				}
			}
			
			_Obj = arrData;
		}
	}
	#endregion
	#region ConvertMountLevelUpCritcalProperty
	public class ConvertMountLevelUpCritcalProperty : ADataAttribute.AConvertProperty {
		public override void To (object _Val, out object _Obj)
		{
			// Without this early exit, the cast below would give null and Split would throw.
			_Obj = null;
			if(_Val is string == false) {
				return;
			}
			
			// "1:0.5,2:0.25" gives levels 1 and 2 with fractions 0.5 and 0.25, read as 50 and 25
			// through nCurCritcal.
			string[] arrStr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			LevelUpCritcal[] arrData = new LevelUpCritcal[arrStr.Length];
			for(int i = 0; i < arrData.Length; i++) {
				if(string.IsNullOrEmpty(arrStr[i]) == false) {
					string[] arr = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if(arr.Length >= 2) {
						arrData[i] = new LevelUpCritcal();
						// The level goes through int.Parse with no explicit culture, unlike the
						// fraction on the next line.
						arrData[i].nCurLevel = int.Parse(arr[0]);
						// float.Parse uses the invariant culture, so "0.5" reads the same under
						// any locale. Note also that a comma would have already
						// split the list.
						arrData[i].floCurCritcal = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
					}
				}
			}
			
			_Obj = arrData;
		}
	}
	#endregion
	#region ConvertMountLevelUpPropProperty
	public class ConvertMountLevelUpPropProperty : ADataAttribute.AConvertProperty {
		/// <summary>
		/// Same split-and-parse as the cost converters, filling nPropId and nPropValue: "3:120"
		/// gives {3,120}.
		/// </summary>
		public override void To (object _Val, out object _Obj)
		{
			_Obj = null;
			if(_Val is string == false) {
				return;
			}
			
			string[] arrStr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			LevelUpProp[] arrData = new LevelUpProp[arrStr.Length];
			for(int i = 0; i < arrData.Length; i++) {
				
				string[] arr = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if(arr.Length >= 2) {
					arrData[i] = new LevelUpProp();
					arrData[i].nPropId = int.Parse(arr[0]);
					arrData[i].nPropValue = int.Parse(arr[1]);
				}
			}
			
			_Obj = arrData;
		}
	}
	#endregion
	}



	/// <summary>
	/// Row type for the pulsebase_grade table; every converter it uses is nested in it, just as the
	/// spirit-level row nests its own.
	/// </summary>
	[CSVData("pulsebase_grade")]
	public class C16WordAdvanceData : AData<C16WordAdvanceData>
	{
		// 座驾阶位
		[ParamProperty("grade")]
		public int grade;


		// 阶位升阶等级-等级序数从 0 开始
		public int nGradeLevel { get { return grade + 1; } }	


		// 升阶等级
        [ParamProperty("startlevel_id")]
        public int startlevel_id;

		// 名称
		[ParamProperty("name")] 
		public int name_id;
		/// <summary>
		/// Resolves name_id through CTools.GetTextByStrID on every read; nothing is cached, so a
		/// change in the text table shows up on the next read.
		/// </summary>
		public string name
		{
			get { return CTools.GetTextByStrID(name_id); }
		}

		// 升阶消耗道具ID列表数量
		public class GradeupCost
		{
			public int nItemId;
			public int nCount;
		}
		/// <summary>
		/// Filled by the nested ConvertMountGrateCostProperty: one element per item:count entry,
		/// with null slots for entries lacking two fields.
		/// </summary>
		[ParamProperty("gradeup_cost")]
		[ConvertMountGrateCostProperty]
		public GradeupCost[] gradeup_cost;

		// 刻印效果
		public class Engine
		{
			public int nName;
			public int nBright;
			public int nDark;
		}

		// 升阶属性
		public class GrateUpProp
		{
			public int nPropId;
			public int nPropValue;
		}
		/// <summary>
		/// Filled by the nested ConvertMountGrateUpPropProperty with the same rules: "5:200,6:80"
		/// gives {5,200} and {6,80}.
		/// </summary>
		[ParamProperty("gradeup_prop")]
		[ConvertMountGrateUpPropProperty]
		public GrateUpProp[] arrGrateup_prop;


		// 阶级祝福值
		[ParamProperty("bless")]
		public int bless;


		// 祝福值道具商店首位id
		[ParamProperty("shop_id")]
		public int shop_id;

		[ParamProperty("bless_num")]
		public int bless_num;

		#region ConvertMountGrateCostProperty
		public class ConvertMountGrateCostProperty : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// Copy of the spirit-level cost parser, typed to GradeupCost; a non-string value
			/// leaves _Obj null and a non-numeric field throws.
			/// </summary>
			public override void To (object _Val, out object _Obj)
			{
				_Obj = null;
				if (_Val is string == false) {
					return;
				}
				
				string[] arrStr = (_Val as string).Split (",".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
				GradeupCost[] arrData = new GradeupCost[arrStr.Length];
				for (int i = 0; i < arrData.Length; i++) {
					
					string[] arr = arrStr [i].Split (":".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length >= 2) {
						arrData [i] = new GradeupCost ();
						arrData [i].nItemId = int.Parse (arr [0]);
						arrData [i].nCount = int.Parse (arr [1]);
					}
				}
				
				_Obj = arrData;
			}
		}
		#endregion

		#region ConvertMountGrateUpPropProperty
		public class ConvertMountGrateUpPropProperty : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// Copy of the spirit-level prop parser, typed to GrateUpProp.
			/// </summary>
			public override void To (object _Val, out object _Obj)
			{
				_Obj = null;
				if (_Val is string == false) {
					return;
				}
				
				string[] arrStr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				GrateUpProp[] arrData = new GrateUpProp[arrStr.Length];
				for (int i = 0; i < arrData.Length; i++) {
					
					string[] arr = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length >= 2) {
						arrData[i] = new GrateUpProp();
						arrData[i].nPropId = int.Parse(arr[0]);
						arrData[i].nPropValue = int.Parse(arr[1]);
					}
				}
				
				_Obj = arrData;
			}
		}
		#endregion
	}

	// 座驾试炼表
    [Serializable]
    [CSVData("daily_chariot_copy", true)]
    public class NewMountsTrialData : AData<NewMountsTrialData>
	{
		[ParamProperty("id")]
		public int id;//id
		[ParamProperty("background")]
		public int background;//背景贴图
		[ParamProperty("name")]
		public int name;//名称
		[ParamProperty("show_icon")]
		public int show_icon;//小图标名称
		[ParamProperty("fight")]
		public int fight;//描述文本
		[ParamProperty("world_id")]
		public int world_id;//地图id
		[ParamProperty("time_limited")]
		public int time_limited;//三星通关条件
		[ParamProperty("level_need")]
		public int level_need;//开始等级
		[ParamProperty("sweep_away")]
		public int sweep_away;//扫荡
		[ParamProperty("time_limited_3")]
		public int time_limited_3;//限定时间关-呵呵2
		[ParamProperty("time_limited_2")]
		public int time_limited_2;//限定时间关-卡斯特
		[ParamProperty("time_limited_1")]
		public int time_limited_1;//限定时间关-奔日
		/// <summary>
		/// Starts as an empty string, so the lazy parser gets a non-null string unless the loader
		/// assigns null.
		/// </summary>
		[ParamProperty("first_reward")]
		public string first_reward = "";//首次通过奖励
		/// <summary>
		/// Cache behind RewardItemNeed; null means no usable parse result has been stored yet.
		/// </summary>
		private ItemNeed[] rewardItemNeed;
        /// <summary>
        /// Parses first_reward through the shared ConvertItemNeedListPropperty.Instance on first
        /// read and keeps the result. If the converter yields null or a non-ItemNeed[] object, `as`
        /// leaves the cache null and every later read parses again. Changing first_reward after a
        /// successful read does not refresh the cache.
        /// </summary>
        public ItemNeed[] RewardItemNeed
            {
                get
                {
                    if (rewardItemNeed == null)
                    {
                        object obj = null;
                        ConvertItemNeedListPropperty.Instance.To(first_reward, out obj);
                        rewardItemNeed = obj as ItemNeed[];
                    }

                    return rewardItemNeed;
                }
            }
	}

	// 战宠试炼表
    [Serializable]
    [CSVData("daily_pets_copy", true)]
    public class NewPetTrialData : AData<NewPetTrialData>
	{
		[ParamProperty("id")]
		public int id;//id
		[ParamProperty("background")]
		public int background;//背景贴图
		[ParamProperty("name")]
		public int name;//名称
		[ParamProperty("show_icon")]
		public int show_icon;//小图标名称
		[ParamProperty("fight")]
		public int fight;//描述文本
		[ParamProperty("world_id")]
		public int world_id;//地图id
		[ParamProperty("time_limited")]
		public int time_limited;//三星通关条件
		[ParamProperty("level_need")]
		public int level_need;//开始等级
		[ParamProperty("sweep_away")]
		public int sweep_away;//扫荡
		[ParamProperty("first_reward")]
		public string first_reward = "";//首次通过奖励
		private ItemNeed[] rewardItemNeed;
        /// <summary>
        /// Same lazy parse-and-cache as the mount trial row: it parses once, keeps a non-null
        /// result, and does not refresh it when first_reward changes.
        /// </summary>
        public ItemNeed[] RewardItemNeed
            {
                get
                {
                    if (rewardItemNeed == null)
                    {
                        object obj = null;
                        ConvertItemNeedListPropperty.Instance.To(first_reward, out obj);
                        rewardItemNeed = obj as ItemNeed[];
                    }

                    return rewardItemNeed;
                }
            }
	}

	// 试炼设置表
    [Serializable]
    [CSVData("daily_setup")]
    public class NewTrialSetUpData : AData<NewTrialSetUpData>
	{
		[ParamProperty("id")]
		public int id;//id
		[ParamProperty("fight_time")]
		public int fight_time;//战斗时间
		/// <summary>
		/// ConvertIntArry turns the cell into an int array; its parsing rules are defined by that
		/// attribute, not here.
		/// </summary>
		[ParamProperty("consume")]
		[ConvertIntArry()]
		public int[] consume;//三星通关条件
	}


	// MOBA配置表
	[CSVData("moba_command", true)]
	public class MobaCommandData : AData<MobaCommandData>
	{
		[ParamProperty("txtid")]
		public int txtid;//文字表索引，武将自身指挥
		[ParamProperty("voice")]
		public int voice;//特殊角色说话音频
		[ParamProperty("show_txtid")]
		public int show_txtid;//武将指挥展示文本
	}

	// 积分商店配置
	[CSVData("moba_shop", true)]
	public class MobaShopData : AData<MobaShopData>
	{
		[ParamProperty("id")]
		public int id;//序号
		[ParamProperty("home_page")]
		public int home_page;//一级目录
		[ParamProperty("home_page_txt")]
		public int home_page_txt;//一级目录名称
		[ParamProperty("sub_page")]
		public int sub_page;//二级目录
		[ParamProperty("sub_page_txt")]
		public int sub_page_txt;//二级目录名称
		[ParamProperty("trade_txt")]
		public int trade_txt;//交易货币名称
		[ParamProperty("icon")]
		public int icon;//道具图标
		[ParamProperty("des")]
		public int des;//真实名称
		[ParamProperty("quality")]
		public int quality;//品阶
		[ParamProperty("camp_type")]
		public int camp_type;//阵营类型
		[ParamProperty("buy_limit")]
		public int buy_limit;//限购数量
		[ParamProperty("commodity_price")]
		[ConvertIntArry]
		public int[] commodity_price;//商品价格前面是道具的id后面是道具的数量
		[ParamProperty("para1")]
		[ConvertIntArry]
		public int[] para1;//传出的参数
		[ParamProperty("home_page_icon")]
		[ConvertIntArry]
		public int[] home_page_icon;//一级目录的图标
		[ParamProperty("commodity_type")]
		public int commodity_type;//交易货币的类型
		/// <summary>
		/// ConvertIdAndIntValue turns the cell into a list of IdAndIntValue pairs.
		/// </summary>
		[ParamProperty("limit_cd")]
		[ConvertIdAndIntValue]
		public List<IdAndIntValue> limit_cd;//消耗特定物品才可以兑换
	}
	
	/* 国家宝物 */
	#region 国家宝物
	// 1.国家宝物基础表
	[CSVData("treasure_basics", true)]
	public class NationalTreasureData : AData<NationalTreasureData>
	{
		[ParamProperty("name")]				public int nName;	// 宝物名称(多语言表ID)
		/// <summary>
		/// Looked up in the text table on each read from the nName ID.
		/// </summary>
		public string strName
		{
			get { return CTools.GetTextByStrID(nName); }
		}
		[ParamProperty("icon")]				public int nIcon;	// 宝物图片1(资源表ID)
		[ParamProperty("icon_min")]				public int nIconMin;	// 宝物小图片(资源表ID)
		[ParamProperty("model")]			public int nModel;	// 宝物模型(资源表ID)

		[ParamProperty("activation_attri_condition")][ConvertIdAndIntValue]
		public List<IdAndIntValue> ltActivationAttributesCondition;	// 激活转职所需属性值条件：ID:属性ID;值-需求值(转职条件属性ID表ID)

		[ParamProperty("activation_attri")][ConvertIdAndIntValue]
		public List<IdAndIntValue> ltActivationAttributes;	// 激活条件添加属性

		[ParamProperty("skill_name")]		public int nSkillName;	// 技能名称(多语言表ID)
		/// <summary>
		/// Resolved on each read from nSkillName, like strName.
		/// </summary>
		public string strSkillName
		{
			get { return CTools.GetTextByStrID(nSkillName); }
		}
		[ParamProperty("skill_icon")]		public int nSkillIcon;	// 技能图标(资源表ID)
		[ParamProperty("skill_id")]			public int nSkillID;	// 特型技能ID

		[ParamProperty("buff_id")]			[ConvertIntArry]
		public int[]	arrBuff;			// 宝物增益状态

		[ParamProperty("unlocking_condition")][ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltUnLockingCondition;	// 开启条件

		[ParamProperty("basic_attributes")]	[ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltBasicAttributes;		// 基础属性

		[ParamProperty("type")]				[ConvertIntArry]
		public int[]	arrType;			// 宝物属性

		[ParamProperty("chart_route")]		[ConvertIntArrayArray(',', ':')]
		public int[][]	arrChartRoute;		// 宝图线路

		/// <summary>
		/// Parsed by ConvertChartLineList, defined below, into one ChartLineData per comma entry.
		/// </summary>
		[ParamProperty("chart_line")]		[ConvertChartLineList]
		public List<ChartLineData> ltChartLine;		// 宝图线路图配置

		[ParamProperty("chart_stunt_library")][ConvertIntArry]
		public int[]	arrChartStuntLibrary;// 宝图词条库

		[ParamProperty("random_skill_condition")][ConvertIdAndIntValue]
		public List<IdAndIntValue> ltRandomSkillCondition;	// 随机生成技能的条件
	}

	//7.宝图线路图配置 解析自定义格式数据
	public class ChartLineData
	{
		/// <summary>
		/// The constructor always sets this to a fresh empty list, because the field has no
		/// initializer, so ConvertChartLineList can Add to it directly.
		/// </summary>
		public List<int> ltLineIdx;
		public string strColor = "";
		public ChartLineData()
		{
			if(ltLineIdx == null)
				ltLineIdx = new List<int>();
		}
	}
	/// <summary>
	/// Reads cells of the form "red;1:2:3,blue;4:5": each comma entry is a color, a semicolon, then
	/// colon-separated line indices.
	/// </summary>
	class ConvertChartLineList : ADataAttribute.AConvertProperty
	{
		/// <summary>
		/// For the example cell it builds two entries, "red" with [1,2,3] and "blue" with [4,5].
		/// Parts after the second semicolon are ignored, and a non-numeric index throws from
		/// int.Parse.
		/// </summary>
		public override void To(object _Val, out object _Obj)
		{
			_Obj = null;
			List<ChartLineData> GetData = new List<ChartLineData>();
			
			// Needs an exact string; any other value type returns with _Obj null.
			if(_Val.GetType() != typeof(string))
				return;
			string inputStr = _Val as string;
			string[] arrStrColor = inputStr.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			foreach(var ColorAndLine in arrStrColor)
			{
				string[] arrStr = ColorAndLine.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				// A single entry without a semicolon-separated second part ends the whole
				// conversion with _Obj null, discarding entries already parsed.
				if( arrStr == null || arrStr.Length < 2 )
				{
					return;
				}
				ChartLineData aTemp = new ChartLineData();
				aTemp.strColor = arrStr[0];
				foreach(var sz in arrStr[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
				{
					int nValue = int.Parse(sz);
					aTemp.ltLineIdx.Add( nValue );
				}
				
				GetData.Add(aTemp);
			}
			// Reached only when every entry was well formed; an empty cell gives an empty list,
			// not null.
			_Obj = GetData;
		}
	}

	// 2.国家宝物强化表
	[CSVData("treasure_strengthen")]
	public class NationalTreasureStrengthenData : AData<NationalTreasureStrengthenData>
	{
		/// <summary>
		/// Row keys are the prefix plus treasure ID times 10000 plus strength level; GetDataID
		/// below builds them.
		/// </summary>
		private const int nDataHeadDigit = 73000000;		// 数据码头
		private const int nTreasureIdDigit = 10000;		// 宝物ID位

		[ParamProperty("treasure_lvl_text")]		public int nTreasureLvlText;	// 宝物等级文本

		[ParamProperty("treasure_lvlup_consume")]	[ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltTreasureLvlupConsume;		// 升级消耗

		[ParamProperty("advanced_up")]				public int nAdvancedUp;			// 是否影响进阶等级(0不影响1影响)

		[ParamProperty("treasure_attribute")]		[ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltTreasureAttribute;		// 宝物属性

		/// <summary>
		/// 获取数据ID
		/// </summary>
		/// <param name="nTreasureDataID">宝物ID</param>
		/// <param name="nTreasureLevel">强化等级</param>
		public static int GetDataID(int nTreasureDataID, int nTreasureLevel)
		{
			// Treasure 3 at level 12 gives 73000000 + 30000 + 12 = 73030012. Level must stay below
			// 10000, or it runs into the next treasure: treasure 3 at level 10000 equals treasure
			// 4 at level 0. Treasure IDs above 207448 push the sum past int.MaxValue.
			return nDataHeadDigit + nTreasureDataID * nTreasureIdDigit + nTreasureLevel;
		}
	}

	// 3.国家宝物进阶表
	[CSVData("treasure_advanced")]
	public class NationalTreasureAdvancedData : AData<NationalTreasureAdvancedData>
	{
		/// <summary>
		/// Same key layout as the strengthen table, under its own prefix, so the two tables' keys
		/// never collide for valid inputs.
		/// </summary>
		private const int nDataHeadDigit = 74000000;		// 数据码头
		private const int nTreasureIdDigit = 10000;		// 宝物ID位

		[ParamProperty("advanced_up_consume")]	[ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltAdvancedUpConsume;		// 升级消耗

		[ParamProperty("treasure_attribute")]	[ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltTreasureAttribute;		// 宝物属性

		/// <summary>
		/// 获取数据ID
		/// </summary>
		/// <param name="nTreasureDataID">宝物ID</param>
		/// <param name="nTreasureGrade">进阶等级</param>
		public static int GetDataID(int nTreasureDataID, int nTreasureGrade)
		{
			// Treasure 3 at grade 2 gives 74000000 + 30000 + 2 = 74030002; grades must stay below
			// 10000 for keys to stay unique.
			return nDataHeadDigit + nTreasureDataID * nTreasureIdDigit + nTreasureGrade;
		}
	}

	// 4.宝图分类表
	[CSVData("treasure_chart")]
	public class NationalTreasureChartHoleData : AData<NationalTreasureChartHoleData>
	{
		/// <summary>
		/// Keys combine this prefix with the treasure ID and a hole index, in the same layout as
		/// the other treasure tables.
		/// </summary>
		private const int nDataHeadDigit = 75000000;		// 数据码头
		private const int nTreasureIdDigit = 10000;		// 宝物ID位

		[ParamProperty("chart_id")]					public int nChartID;			// 宝图类型(NationalTreasureChartType)
		[ParamProperty("place_treasure")]			public int nPlaceTreasure;		// 可镶嵌对应宝物的栏位(-1:任意)

		[ParamProperty("five_elements_attribute")][ConvertDicIntAndIntValue]
		public Dictionary<int, IdAndIntValue>	dicFiveElementsAttribute;	// 五行激活该孔属性

		[ParamProperty("unlock_consume")][ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltUnlockConsume;			// 解锁消耗

		[ParamProperty("levelup_exp")]				[ConvertIntArry]
		public int[]	arrLevelUpExp;			// 升级经验

		[ParamProperty("level_attri")]				[ConvertListListIdAndValue(',', ';', ':')]
		public List<List<IdAndIntValue>>	ltLevelAttri;		// 等级添加属性

		/// <summary>
		/// 获取数据ID
		/// </summary>
		/// <param name="nTreasureDataID">宝物ID</param>
		/// <param name="nHoleIndex">孔位索引</param>
		public static int GetDataID(int nTreasureDataID, int nHoleIndex)
		{
			// Treasure 5, hole 1 gives 75000000 + 50000 + 1 = 75050001.
			return nDataHeadDigit + nTreasureDataID * nTreasureIdDigit + nHoleIndex;
		}
	}

	// 5.宝图升级表
	[CSVData("treasure_chartlevelup")]
	public class NationalTreasureChartLevelUpData : AData<NationalTreasureChartLevelUpData>
	{
		/// <summary>
		/// Same treasure-and-level key layout, under a prefix that differs from the other treasure
		/// tables.
		/// </summary>
		private const int nDataHeadDigit = 77000000;		// 数据码头
		private const int nTreasureIdDigit = 10000;		// 宝物ID位

		[ParamProperty("levelup_limit")]			public int nLevelUpLimit;	// 升级等级上限

		[ParamProperty("levelup_consume")]			[ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltLevelUpConsume;	// 升级消耗

		[ParamProperty("attributes_ercentage")]		public float fAttributesErcentage;	// 属性功效提升(100%)

		/// <summary>
		/// 获取数据ID
		/// </summary>
		/// <param name="nTreasureDataID">宝物ID</param>
		/// <param name="nChartLevel">战术图等级</param>
		public static int GetDataID(int nTreasureDataID, int nChartLevel)
		{
			// Treasure 2 at chart level 3 gives 77000000 + 20000 + 3 = 77020003.
			return nDataHeadDigit + nTreasureDataID * nTreasureIdDigit + nChartLevel;
		}
	}

	// 6.宝图战技库表
	[CSVData("treasure_chart_stunt_stock")]
	public class NationalTreasureChartStuntData : AData<NationalTreasureChartStuntData>
	{
		[ParamProperty("activation_effect_name")]	public int nActivationEffectName;			// 激活效果名称(多语言表ID)
		public string strActivationEffectName
		{
			get { return CTools.GetTextByStrID(nActivationEffectName); }
		}
		[ParamProperty("activation_effect_text")]	public int nActivationEffectText;			// 激活效果文本(多语言表ID)
		public string strActivationEffectText
		{
			get { return CTools.GetTextByStrID(nActivationEffectText); }
		}

		[ParamProperty("activation_condition")][ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltActivationCondition;				// 激活条件
	}

	// 8.国家宝物配置表
	[CSVData("treasure_config1")]
	public class NationalTreasureConfigData : AData<NationalTreasureConfigData>
	{
		/// <summary>
		/// Fixed key of the single config row that Get fetches.
		/// </summary>
		private const int NationalTreasureConfigID = 79000001;
		/// <summary>
		/// Cache filled by Get once the row is found.
		/// </summary>
		private static NationalTreasureConfigData _Instance = null;

		[ParamProperty("five_elements_picture_button")][ConvertDicIntAndIntArray]
		public Dictionary<int, int[]>	dicFiveElementsPictureButton;	// 五行突破按钮图片(五行属性，3种图片)

		[ParamProperty("five_elements_picture_chart")][ConvertIntIntDic]
		public Dictionary<int, int>	dicFiveElementsPictureChart;		// 五行宝图底图

		/// <summary>
		/// GetLuckyIDByLevel reads each inner array as {lucky ID, minimum level, maximum level}.
		/// </summary>
		[ParamProperty("lucky_character_id")][ConvertIntArrayArray(',', ':')]
		public int[][]	arrLuckyCharacterID;							// 幸运字符对应的宝石万用类型

		[ParamProperty("five_elements_shop")][ConvertIntIntDic]
		public Dictionary<int, int>	dicFiveElementsShop;				// 宝石商店 (key：商店类型value：商品的道具ID)

		[ParamProperty("five_elements_shop_screen")][ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltFiveElementsShopScreen;			// 宝石商店筛选

		[ParamProperty("five_elements_floor_effects")][ConvertIntIntDic]
		public Dictionary<int, int>	dicFiveElementsFloorEffects;		// 宝石商店地板交互

		[ParamProperty("chart_lvlup_levellimit")]	public int nChartHoleUpgradeLimit;					// 宝图材料孔升级等级

		[ParamProperty("treasure_levelup_checkbox")][ConvertIdAndIntValue]
		public List<IdAndIntValue>	ltChartHoleUpgradeCheckbox;		// 宝图材料孔升级checkbox

		[ParamProperty("treasure_levelup_item_type")][ConvertIntArry]
		public int[]	arrHoleConsumeItemType;							// 宝图材料孔升级所选消耗的类型

		/// <summary>
		/// Maps a lucky ID to per-level values; GetAddProbabilityByLuckyIDAndJewelLevel indexes the
		/// array by gem level minus one.
		/// </summary>
		[ParamProperty("lucky_character_add_probability")][ConvertDicIntAndIntArray]
		public Dictionary<int, int[]>	dicLuckyAddProbability;			// 幸运角色镶嵌宝石增加概率

		[ParamProperty("five_elements_inlay_num")]	public int nFiveElementsInlayNum;					// 五行镶嵌个数ID

		[ParamProperty("five_elements_inlay_type_num")]	public int nFiveElementsInlayTypeNum;			// 陷阱镶嵌个数ID

		[ParamProperty("five_elements_picture_chart_min")][ConvertIntIntDic]
		public Dictionary<int, int>	dicFiveElementsPictureChartMin;	// 同五行镶嵌个数对应五行宝图底图

		[ParamProperty("five_elements_effects")][ConvertIntIntDic]
		public Dictionary<int, int>	dicFiveElementsEffects;			// 同五行镶嵌个数对应效果多语言表ID

		[ParamProperty("guide_treasure_id")]		public int nGuideTreasureID;					// 新手引导对应的国家宝物数据库ID

		[ParamProperty("guide_task_field")]			public string strGuideTaskField = "";			// 新手引导对应的切屏

		[ParamProperty("red_dot_sort")]		[ConvertIntArry]
		public int[]	arrRedDotSort;										// 红点排序

		[ParamProperty("red_dot_amulet")]	[ConvertIntArry]
		public int[]	red_dot_amulet;										// 圣印红点排序

		/// <summary>
		/// Looks up the fixed row in Dict only while the cache is null. If the row is missing it
		/// returns null and tries again on the next call; once found, the row is kept, so later
		/// changes to Dict are not seen.
		/// </summary>
		public static NationalTreasureConfigData Get()
		{
			if(_Instance == null)
				Dict.TryGetValue(NationalTreasureConfigID, out _Instance);
			return _Instance;
		}

		[ParamProperty("rule_description_picture")][ConvertIntArry]
		public int[] arrRuleDescriptionPicture;

		[ParamProperty("colddown_error")]	public int nColddownError;			// 冷却时间错误码

		[ParamProperty("five_elements_shop_type")][ConvertIntIntDic]
		public Dictionary<int, int>	dicFiveElementsShopType;			// 宝石商店筛选类型(五行属性，宝石类型)


		/// <summary>
		/// 根据宝石等级获取对应的幸运ID
		/// </summary>
		/// <param name="nFiveElementGemLevel">宝石等级</param>
		public int GetLuckyIDByLevel(int nFiveElementGemLevel)
		{
			// Scans the rows in order and returns the first lucky ID whose range holds the level;
			// with rows {5,1,3} and {6,4,6}, level 4 gives 6. With no rows, or no match, it
			// returns 0.
			if(arrLuckyCharacterID == null || arrLuckyCharacterID.Length == 0)
				return 0;

			for(int i = 0; i < arrLuckyCharacterID.Length; ++i)
			{
				int[] arrData = arrLuckyCharacterID[i];
				// Both bounds are inclusive and rows with fewer than three values are skipped;
				// when ranges overlap, the earlier row wins.
				if(arrData != null && arrData.Length >= 3 && arrData[1] <= nFiveElementGemLevel && arrData[2] >= nFiveElementGemLevel)
				{
					return arrData[0];
				}
			}
			
			return 0;
		}

		/// <summary>
		/// 根据幸运角色编号和宝石等级获取添加成功概率
		/// </summary>
		/// <param name="nLuckyItemID">幸运角色编号</param>
		/// <param name="nJewelLevel">宝石等级</param>
		public int GetAddProbabilityByLuckyIDAndJewelLevel(int nLuckyItemID, int nJewelLevel)
		{
			// Stays 0 when the lucky ID has no entry or the level falls outside its array.
			int nReturn = 0;
			if(dicLuckyAddProbability.ContainsKey(nLuckyItemID))
			{
				int[] arrData = dicLuckyAddProbability[nLuckyItemID];
				// Gem levels count from 1: with {10,20,30}, level 2 reads index 1 and gives 20,
				// while level 0 or 4 falls out of range and gives 0.
				int nIndex = nJewelLevel - 1;
				if(arrData != null && nIndex >= 0 && nIndex < arrData.Length)
				{
					nReturn = arrData[nIndex];
				}
			}

			return nReturn;
		}
	}
#endregion

	// 圣印配置表
	[CSVData("dailyboxconfig", true)]
	public class GodAmuletData : AData<GodAmuletData>
	{
		[ParamProperty("Mission_desc")]
		public int desc; // 任务描述

		[ParamProperty("Mission_type")]
		public int task_type; // 类型 

		[ParamProperty("para1")]
		public int task_para1; // 参数一

		[ParamProperty("para2")]
		public int task_para2; // 参数二

		[ParamProperty("go_to")]
		public string go_to; // 跳转界面
	}

}
