/*
 * Holds the one pet settings row of the petconfig table and answers pet rules from it: level caps
 * per rebirth count, experience per level, skill counts per quality, refine costs and random idle
 * actions. Raw column text is turned into typed fields by the converter attributes nested below.
 * Most columns use "id:value,id:value", parsed by PetNeedLevel into PetParamModel pairs, and cost
 * columns use "id|a,b;id|c", parsed by PetNeedItem. Get caches the row stored under PetConfigID.
 * Three string columns are wrapped in PetMultipleParamModel only when their property is first
 * read.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
	/// <summary>
	/// The string given to ParamProperty on each field is its column key, and a second attribute,
	/// where present, converts the raw text before it is stored.
	/// </summary>
	[CSVData("petconfig")]
	public class PetConfigData: AData<PetConfigData>
	{
		/// <summary>
		/// Key under which Get looks up the single configuration row in Dict.
		/// </summary>
		private const int PetConfigID = 61000001;
		
		[ADataAttribute.ParamProperty("pet_mission_level")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] arrMissionLevel;
		
		// 宠物升级的所需经验
		[ADataAttribute.ParamProperty("pet_levelup_exp")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] arrPetExp;
		//玩家等级
		[ADataAttribute.ParamProperty("pet_suicide_level")]
		[PetNeedLevel]
		public PetParamModel[] arrPetMaxLevel;
		// 不同品质的宠物升级提供的经验倍数
		[ADataAttribute.ParamProperty("pet_color_level")]
		[PetNeedLevel]
		public PetParamModel[] arrPetQualityExpMultiple;
		//提升技能等级相对于羁绊等级
		[ADataAttribute.ParamProperty("mix_leaderskill_level")]
		[PetNeedLevel]
		public PetParamModel[] arrPetFuseLevelLeaderSkillLevel;
		// 不同转生次数的升级经验倍数
		[ADataAttribute.ParamProperty("suicide_levelup_exp")]
		[PetNeedLevel]
		public PetParamModel[] arrPetRebirthCountExpMultiple;
		// 融合开放等级
		[ADataAttribute.ParamProperty("mix_openlevel")]
		public int nPetOpenFusion;
		// 阵型开放等级
		[ADataAttribute.ParamProperty("formation_suicide_level")]
		public int nPetOpenFormation;
		// 阵型缘分列表图标
		[ADataAttribute.ParamProperty("formation_icon")]
		[ConvertIntArrayArray(',', ':')]
		public int[][] nPetFormationIcon;
		// 功能开放等级需求
		[ADataAttribute.ParamProperty("suicide_level")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] nPetFunctionOpenNeedRoleLevel;
		// 宠物融合经验配置
		[ADataAttribute.ParamProperty("mix_levelup_exp")]
		public string _strFusionExps;
		/// <summary>
		/// Built from _strFusionExps on the first read of arrFusionExps and null until then.
		/// </summary>
		PetMultipleParamModel _arrFusionExps = null; 
		/// <summary>
		/// 不同等级提供魂力
		/// Internal Use!
		/// </summary>
		[ADataAttribute.ParamProperty("mix_expend_range")]
		[AnalysisPetFuseQualityRange]
		public PetFuseQualityRange[] arrPetFuseQualityRange;
		
		// 不同品质的宠物能学习的技能数量
		[ADataAttribute.ParamProperty("randomskill_num")]
		[PetNeedLevel]
		public PetParamModel[] arrQualityHasSkillNum;
		
		// 默认解锁格子所需要转生数量
		[ADataAttribute.ParamProperty("formation_openlevel")]
		[PetNeedLevel]
		public PetParamModel[] arrOpenPetPlaceLevel;
		
		//vip开启格子所需
		[ADataAttribute.ParamProperty("formation_openviplevel")]
		[PetNeedLevel]
		public PetParamModel[] arrOpenPetPlaceVIPLevel;
		
		//宠物技能经验道具
		[ADataAttribute.ParamProperty("pet_add_exp")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] arrPetAddExpItemId;
		//宠物技能洗炼锁slot消耗的道具
		[ADataAttribute.ParamProperty("diamondskill_consume")]
		[ConvertDicIntAndIntValue]
		//锁slot数量
		public Dictionary<int,IdAndIntValue> dic_PetJewelSkills;
		// 最大拥有的宠物数量
		[ADataAttribute.ParamProperty("max_pet_num")]
		public int nCanHasPetMaxNum;
		/// 根据 品质获取万能宠物碎片 key 是 品质id
		[ADataAttribute.ParamProperty("universal_piece")]
		[PetNeedLevel]
		public PetParamModel[] arrOmnipotentPetDebris;
		
		//随机播放的宠物动作
		[ADataAttribute.ParamProperty("play_rand")]
		[PetNeedLevel]
		public PetParamModel[] ltPlayEffect;
		//随机播放动画的时间范围
		[ADataAttribute.ParamProperty("play_facerand")]
		[AnalysisPetPlayEffectRandom]
		public PetPlayEffectRandom aPlayFacerand;
		
		// 简洁洗炼的消耗
		[ADataAttribute.ParamProperty("deft_expend")]
		[PetNeedItem]
		public PetNeedItemModel[] arrConciseNeedMoney;
		// 锁定技能的消耗
		[ADataAttribute.ParamProperty("lockskill_expend")]
		[PetNeedItem]
		public PetNeedItemModel[] arrLockNeedMoney;
		
		// 简单洗炼的消耗
		[ADataAttribute.ParamProperty("siliver_reward")]
		[PetNeedItem]
		public PetNeedItemModel[] arrLowReward;
		// 高级洗炼的消耗
		[ADataAttribute.ParamProperty("gao_reward")]
		[PetNeedItem]
		public PetNeedItemModel[] arrHighReward;
		
		// 高级刷新道具自动购买组合ID
		[ADataAttribute.ParamProperty("pet_handbook_content")]
		[PetNeedItem]
		public PetNeedItemModel[] arrPetArchiveID;
		
		 // // 洗练技能对应的刷新道具id
		[ADataAttribute.ParamProperty("randomskill_handbook_content")]
		[PetNeedItem]
		public PetNeedItemModel[] arrPetSkillArchive;
		// 简单自动购买组合ID
		[ADataAttribute.ParamProperty("autobuylow_shop_id")]
		public int autoBugLowShopId;
		// 高级自动购买组合ID
		[ADataAttribute.ParamProperty("autobuyhigh_shop_id")]
		public int autoBugHighShopId;
		// 技能洗炼消耗的道具
		[ADataAttribute.ParamProperty("lockskill_expend_item")]
		public int nPetConciseNeedItem;
		// 技能洗炼所需魔石
		[ADataAttribute.ParamProperty("lockskill_expend2")]
		[ConvertIdAndIntValue]
		public List<IdAndIntValue> arrPetStudySkillLockMoney;
		
		// 宠物图鉴开启消耗道具
		[ADataAttribute.ParamProperty("pet_handbook")]
		[ItemBaseData.ComvertyNeedRefineNumerPropperty]
		public ItemNeed[] arrPetArchive;
		// 技能图鉴开启消耗道具
		[ADataAttribute.ParamProperty("randomskill_handbook")]
		[ItemBaseData.ComvertyNeedRefineNumerPropperty]
		public ItemNeed[] arrPetSkillBook;
		// 宠物技能图鉴开启等级
		[ADataAttribute.ParamProperty("randomskill_openlevel")]
		public int nPetOpenSkillCondition;

		/// <summary>
		/// Raw text for the high refine data, parsed only when arrPetHighJqueryrotate is first
		/// read.
		/// </summary>
		[ADataAttribute.ParamProperty("gao_item")]
		public string _strPetHighJqueryrotate;
		PetMultipleParamModel _arrPetHighJqueryrotate = null;
		
		//// 简单技能高级技能
		[ADataAttribute.ParamProperty("silver_item")]
		public string _strPetLowJqueryrotate;
		/// <summary>
		/// Parsed from _strPetLowJqueryrotate on the first read of arrPetLowJqueryrotate.
		/// </summary>
		PetMultipleParamModel _arrPetLowJqueryrotate = null;
		//技能传承
		[ADataAttribute.ParamProperty("inherit_consume")]
		[ConvertIdAndIntValue]
		public List<IdAndIntValue> ltInheritConsume;
		/// <summary>
		/// Returns the cached row and looks it up on the first call. If Dict has no entry for
		/// PetConfigID, the result is null, and the lookup runs again on the next call because only
		/// a non-null instance skips it.
		/// </summary>
		public static PetConfigData Get()
		{
			if (_Instance == null)
			{
				PetConfigData.Dict.TryGetValue(PetConfigID, out _Instance);
			}	
			return _Instance;
		}
		private static PetConfigData _Instance; 
		
		/// 获取宠物升到下一级所需要的经验
		/// nFusionCount 融合次数  转生~ nPetLevel 宠物等级
		/// 字段宠物等级的品质 存在 ePetQuality
		public int GetPetUpLevelExp(int nPetLevel ,E_Quality eQuality,int nFusionCount ) 
		{
			// arrPetExp is indexed by level minus one, and a missing table gives 0 experience.
			if(arrPetExp == null || arrPetExp.Length == 0 )
				return 0;
			
			// Here arrPetMaxLevel is indexed by position equal to the rebirth count, not matched
			// by nId as in GetPetMaxLevel, so rows must be ordered by rebirth count. A count past
			// the end logs and returns 0.
			if(arrPetMaxLevel == null || arrPetMaxLevel.Length <= nFusionCount)
			{
				BLog.E(this,"petconfig pet_suicide_level 数据有问题  转生次数为"+ nFusionCount);
				return 0;
			}
			// A level above the cap for this rebirth count logs and yields 0.
			if(nPetLevel > arrPetMaxLevel[nFusionCount].nValue)
			{
				BLog.E(this,"宠物等级大于转生等级上限"+ nPetLevel);
				return 0;
			}	
			//经验配置是从1级开始的
			if(nPetLevel - 1 < arrPetExp.Length && nPetLevel - 1>= 0)
			{
				// Both multipliers are found by id, and a missing entry gives 0, which makes the
				// result 0. Example: base 100 at level 3 (arrPetExp[2]) with rebirth multiplier
				// 1.5 and quality multiplier 2 gives (int)(100*1.5*2) = 300.
				float fFusionExps = GetQualityValue(nFusionCount ,arrPetRebirthCountExpMultiple);
				float fQualityExps = GetQualityValue(eQuality ,arrPetQualityExpMultiple);
				return (int)(((float)arrPetExp[nPetLevel-1]) * fFusionExps * fQualityExps);
			}
			// Levels outside 1..arrPetExp.Length, such as 0 or a level above the table that the
			// cap still allows, get the last raw entry with no multipliers applied.
			return arrPetExp[arrPetExp.Length - 1];
		}
		
		/// 获取宠物的等级上限
		/// nReincarnCount	转生次数
		public int GetPetMaxLevel(int nReincarnCount)
		{
			// Matches rows by nId, so row order does not matter. A negative count or a missing
			// table gives 0.
			if(arrPetMaxLevel == null || nReincarnCount < 0)
				return 0;
			for(int i = 0; i < arrPetMaxLevel.Length ; ++i)
			{
				if(arrPetMaxLevel[i].nId == nReincarnCount)
					return arrPetMaxLevel[i].nValue;
			}
			// An unmatched count logs, then falls back to the last row's cap, or to 0 when the
			// array is empty.
			BLog.E("转生次数和数据不匹配");
			if(arrPetMaxLevel.Length == 0)
				return 0;
			return arrPetMaxLevel[arrPetMaxLevel.Length-1].nValue;
		}
		/// 获取宠物转生前累计的等级上限
		/// nReincarnCount	转生次数
		public int GetPetReincarnationBaseLevel(int nReincarnCount)
		{
			if(arrPetMaxLevel == null || nReincarnCount < 0)
				return 0;
			// Sums the caps of every row whose nId is below the count, which gives the levels used
			// by earlier rebirths. Example: rows 0:60, 1:80 and 2:100 with count 2 give 60+80 =
			// 140, and count 0 gives 0.
			int nRes = 0;
			for(int i = 0; i < arrPetMaxLevel.Length ; ++i)
			{
				if(arrPetMaxLevel[i].nId < nReincarnCount)
					nRes += arrPetMaxLevel[i].nValue;
			}
			return nRes;
		}
		
		
		/// 获取宠物的技能等级限制 nFuseLevel
		public int GetPetSkillLeaderLevel(int nFuseLevel)
		{
			// Uses the int overload, so nFuseLevel is first tried as a direct index. The float
			// value is truncated to int.
			return (int)GetQualityValue(nFuseLevel , arrPetFuseLevelLeaderSkillLevel);
		}
		
		/// Internal Use!
		/// 通过品质值 获取对应参数
		/// eType 宠物中的品质枚举  arrParam宠物参数
		private float GetQualityValue(E_Quality eType , PetParamModel[] arrParam)
		{
			// 宠物的数据从品质2开始配置
			if(arrParam != null)
			{
				// Rows are expected in order from quality 2 upward, so quality q is first tried at
				// index q-2 and accepted only if that row's nId matches. Otherwise a linear search
				// by nId runs. Example: quality 4 tries index 2.
				int nIndex = (int)eType - 2;
				if( nIndex >= 0 && nIndex < arrParam.Length && arrParam[nIndex].nId == (int)eType)
				{
					return arrParam[nIndex].fValue;
				}
				else
				{
					for(int i = 0; i < arrParam.Length ; ++i)
					{
						if(arrParam[i].nId == (int)eType)
						{
							return arrParam[i].fValue;
						}
					}
				}
			}
			// 0 when the array is null or no row has the id.
			return 0;
		}
		/// Internal Use!
		/// 通过品质值 获取对应参数
		private float GetQualityValue(int eType , PetParamModel[] arrParam)
		{
			if(arrParam != null)
			{
				// Same lookup as the quality overload, with the id itself as the guessed index (id
				// 0 tries index 0), which fits tables keyed 0, 1, 2 and so on.
				int nIndex =  eType;
				if( nIndex >= 0 && nIndex < arrParam.Length && arrParam[nIndex].nId == eType)
				{
					return arrParam[nIndex].fValue;
				}
				else
				{
					for(int i = 0; i < arrParam.Length ; ++i)
					{
						if(arrParam[i].nId == eType)
						{
							return arrParam[i].fValue;
						}
					}
				}
			}
			// 0 when the array is null or the id is absent.
			return 0;
		}
		
		/// 获取功能达到需要的人物等级
		/// nReincarnCount 转生次数
		/// 返回功能开放需要的等级  找不到返回1000001级
		public int GetFunctionOpenNeedRoleLevel(int nReincarnCount)
		{
			// Indexed directly by rebirth count, and only the upper bound is checked, so callers
			// must pass a count of zero or more.
			if(nPetFunctionOpenNeedRoleLevel != null && nReincarnCount < nPetFunctionOpenNeedRoleLevel.Length )
			{
				return nPetFunctionOpenNeedRoleLevel[nReincarnCount];
			}
			return 1000001;
		}
		
		
		
		/// 获取宠物融合经验
		public PetMultipleParamModel arrFusionExps
		{
			get{
				if(_arrFusionExps == null)
				{
					// Parses _strFusionExps once and keeps the result, so later changes to the
					// string are not picked up.
					_arrFusionExps = new PetMultipleParamModel(_strFusionExps);
				}
				return _arrFusionExps;
			}
		}
		
		/// 不同品质的宠物能学习的技能数量
		public int GetPetSkillMaxNum( E_Quality eType)
		{
			// Quality-keyed lookup truncated to int, giving 0 when the quality has no row.
			return (int)GetQualityValue(eType ,arrQualityHasSkillNum);
		}
		
		
		public int PlayEffectIndex( float fTime)
		{
			if(ltPlayEffect != null)
			{
				// One roll from 0 to 99 per call; the method returns the first row whose nId is
				// below fTime and whose nValue is at least the roll, and earlier rows win. It
				// returns -1 when no row qualifies or the table is missing. Example: rows 5:30 and
				// 10:100 with fTime 12 and roll 50 skip row 0 (50 > 30) and return 1. A row with
				// nValue 100 always passes once its time is reached.
				int nRandomNum = new System.Random().Next(0,100);
				for(int i = 0 ; i < ltPlayEffect.Length ; ++i)
				{
					if(ltPlayEffect[i] != null && fTime > ltPlayEffect[i].nId && nRandomNum <= ltPlayEffect[i].nValue)
						return i;
				}
			}
			return -1;
		}
		/// 获取宠物 Update更新的时间  到时  执行PlayEffectIndex方法
		public int nPetPlayEffectTime
		{
			get{
				// int.MaxValue when play_facerand was absent or failed to convert.
				if(aPlayFacerand != null)
					return aPlayFacerand.nTimer;
				else
					return int.MaxValue;
			}
		}
		
		
		//获取万能的宠物碎片
		public int GetOmnipotentPetDebrisByQuality(int nQuality)
		{
			if(arrOmnipotentPetDebris != null)
			{
				// Linear search by quality id that skips null rows; 0 when none matches.
				for(int i = 0 ; i < arrOmnipotentPetDebris.Length ; ++i)
				{
					if(arrOmnipotentPetDebris[i] != null)
					{
						if(arrOmnipotentPetDebris[i].nId == nQuality)
						{
							return arrOmnipotentPetDebris[i].nValue;
						}
					}
				}
			}
			return 0;
		}
		
		
		/// 通过获取品质的编号，获取对应 简略洗炼的消耗 
		public int GetConciseNeedMoney(int nQuality,int nIndex)
		{
			// nIndex is one-based here, as in GetPetItem.
			return GetPetItem( arrConciseNeedMoney , nQuality , nIndex);
		}
		
		public int GetLockNeedMoney(int nQuality,int nIndex)
		{
			return GetPetItem( arrLockNeedMoney , nQuality , nIndex);
		}

		/// <summary>
		/// Scans for rows with the quality id and returns the (nIndex-1)th cost of the first row
		/// where that index fits. Later rows with the same id are tried when it does not fit, and 0
		/// is returned if none fits. Example: row 3|10,20,30 with nIndex 2 returns 20, while nIndex
		/// 0 or 4 returns 0.
		/// </summary>
		public int GetPetItem(PetNeedItemModel[] arrItem , int nQuality, int nIndex)
		{
			if(arrItem != null)
			{
				for(int i = 0 ; i < arrItem.Length ; ++i)
				{
					if(arrItem[i].nId == nQuality && arrItem[i].arrItem != null)
					{
						int nLockIndex = nIndex - 1;
						if(nLockIndex < arrItem[i].arrItem.Count && nLockIndex >= 0 )
						{
							return arrItem[i].arrItem[nLockIndex];
						}
					}
				}
			}
			return 0;
		}
		
		// //// 技能洗炼所需魔石
		public List<IdAndIntValue> PetStudySkillLockMoney
		{
			get{
				// An empty list is turned into null so callers need only a null check.
				if(arrPetStudySkillLockMoney != null && arrPetStudySkillLockMoney.Count > 0)
				{
					return arrPetStudySkillLockMoney;
				}
				return null;
			}
		}
		
		/// 宠物高级技能洗炼对应数据
		public PetMultipleParamModel arrPetHighJqueryrotate
		{
			get{
				if(_arrPetHighJqueryrotate == null)
				{
					// Parsed once from _strPetHighJqueryrotate and cached.
					_arrPetHighJqueryrotate = new PetMultipleParamModel(_strPetHighJqueryrotate);
				}
				return _arrPetHighJqueryrotate;
			}
		}
		/// 宠物简单技能洗炼对应数据
		public PetMultipleParamModel arrPetLowJqueryrotate
		{
			
			get{
				if(_arrPetLowJqueryrotate == null)
				{
					// Parsed once from _strPetLowJqueryrotate and cached.
					_arrPetLowJqueryrotate = new PetMultipleParamModel(_strPetLowJqueryrotate);
				}
				return _arrPetLowJqueryrotate;
			}
		}
		/// eType是洗练技能的类型 简略，高级
		/// bMoreJqueryrotate是否要多次洗练
		/// 找不到 返回null
		public PetParamModel GetPeJqueryrotate(E_PetJqueryrotateType eType , bool bMoreJqueryrotate)
		{
			// Chooses the low or high refine data, calls GetFusionExps with 10 when
			// bMoreJqueryrotate is set and 1 otherwise, and returns the first pair of that entry.
			// Any other type, or missing data, entry or list, falls through to null.
			switch (eType) {
			case E_PetJqueryrotateType.LowJqueryrotateType:
				if (arrPetLowJqueryrotate != null) {
					PetFusionExpModel pfm = arrPetLowJqueryrotate.GetFusionExps (bMoreJqueryrotate?10:1);
					if (pfm != null && pfm.arrExpModel !=null && pfm.arrExpModel.Count >0) {
						return pfm.arrExpModel [0];
					}
				}
				break;
			case E_PetJqueryrotateType.HighJqueryrotateType:
				if (arrPetHighJqueryrotate != null) {
					PetFusionExpModel pfm = arrPetHighJqueryrotate.GetFusionExps (bMoreJqueryrotate?10:1);
					if (pfm != null && pfm.arrExpModel !=null && pfm.arrExpModel.Count >0) {
						return pfm.arrExpModel [0];
					}
				}
				break;
			default:
				break;
			}
			return null;
		}
		
		/// <summary>
		/// Splits the text on commas into entries of the form "quality|rest", and rest goes through
		/// ConvertIntArrayProperty into arrQuality. Entries with fewer than two parts are dropped,
		/// a non-numeric quality becomes 0, and the result stays null when no entry is left.
		/// </summary>
		public class AnalysisPetFuseQualityRange : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj){
				_Obj = null ;	
				if(_Val is string)
				{
					string str = (string) _Val;
					var sArr = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					// 返回参数
					List<PetFuseQualityRange> arrPetFuseQualityRanges = new List<PetFuseQualityRange>();
					ADataAttribute.ConvertIntArrayProperty  converProp = new ADataAttribute.ConvertIntArrayProperty();
					object resData = null;
					for (int i = 0; i < sArr.Length; ++i)
					{
						if (sArr[i] != null)
						{
							PetFuseQualityRange ranges = new PetFuseQualityRange();

							var arrSplit = sArr[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							if (arrSplit.Length >= 2) {
								resData = null;
								ranges.eQuality=TryParseDataString.ToInt(arrSplit [0],0);
								converProp.To (arrSplit[1], out resData);
								ranges.arrQuality= resData as int[];
								arrPetFuseQualityRanges.Add (ranges);
							}
						}
					}
					if (arrPetFuseQualityRanges.Count > 0) {
						_Obj = arrPetFuseQualityRanges.ToArray ();
					} 
				}
			}
		}
		
		/// 宠物融合经验转换
		public class PetFusionExps : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// Splits on ';' into "quality|pairs" entries and parses each pair list with
			/// PetNeedLevel into a List of PetParamModel. The result is a List rather than an
			/// array, or null when no entry is left.
			/// </summary>
			public override void To(object _Val, out object _Obj){
				_Obj = null ;	
				if(_Val is string)
				{
					string str = (string) _Val;
					var sArr = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					// 返回参数
					List<PetFusionExpModel> arrPetFusionExpModels = new List<PetFusionExpModel>();
					PetNeedLevel  expendItem = new PetNeedLevel();
					object resData = null;
					for (int i = 0; i < sArr.Length; ++i)
					{
						if (sArr[i] != null)
						{

							PetFusionExpModel expParam = new PetFusionExpModel();
							var arrSplit = sArr[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							if (arrSplit.Length >= 2) {
								resData = null;
								expParam.eQuality=TryParseDataString.ToInt(arrSplit [0],0);
								expendItem.To (arrSplit[1], out resData);
								expParam.arrExpModel = new List<PetParamModel> (resData as PetParamModel[]);
								arrPetFusionExpModels.Add (expParam);
							}
						}
					}
					if (arrPetFusionExpModels.Count > 0) {
						_Obj = arrPetFusionExpModels;
					} 
				}
			}
		}

		
		/// 通过等级数值对转换
		public class PetNeedLevel : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// Parses "id:value,id:value" into PetParamModel rows. Each value is stored both as
			/// fValue and as nValue, so multiplier lookups and integer lookups share one format.
			/// Example: "3:80" gives nId 3 with both values at 80. Pieces without ':' are dropped,
			/// and the result is null when none remain.
			/// </summary>
			public override void To(object _Val, out object _Obj){
				_Obj = null ;	
				if(_Val is string)
				{
					string str = (string) _Val;
					var sArr = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

					List<PetParamModel> arrLevels = new List<PetParamModel>();
					for (int i = 0; i < sArr.Length; ++i)
					{
						if (sArr[i] != null)
						{

							PetParamModel param = new PetParamModel();
							var arrSplit = sArr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							if(arrSplit.Length >= 2)
							{
								param.nId = TryParseDataString.ToInt(arrSplit[0] , 0);
								param.fValue = TryParseDataString.ToFloat(arrSplit[1] , 0f);
								param.nValue = TryParseDataString.ToInt(arrSplit[1] , 0);
								arrLevels.Add(param);
							}
						}
					}
					if (arrLevels.Count > 0) {
						_Obj = arrLevels.ToArray ();
					}
				}
			}
		}
		
		/// 宠物表情动作转换
		public class AnalysisPetPlayEffectRandom : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// Parses "timer:p1,p2,..." into nTimer and ltRandomProbability. Fewer than two colon
			/// parts leave the result null, and numbers that fail to parse become 0 through
			/// int.TryParse.
			/// </summary>
			public override void To(object _Val, out object _Obj){
				_Obj = null ;	
				if(_Val is string)
				{
					string str = (string) _Val;
					var sArr = str.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					
					PetPlayEffectRandom petPlayEffectRandom = new PetPlayEffectRandom();
					if(sArr.Length < 2)
						return;
					int.TryParse(sArr[0] , out petPlayEffectRandom.nTimer );
					if(sArr[1] != null)
					{
						var arrSplit = sArr[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						petPlayEffectRandom.ltRandomProbability = new List<int>();
						int nRandomNum = 0;
						for(int i = 0 ; i < arrSplit.Length; ++i)
						{
							int.TryParse(arrSplit[i] , out nRandomNum );
							petPlayEffectRandom.ltRandomProbability.Add(nRandomNum);
						}
					}
					_Obj = petPlayEffectRandom ;
				}
			}
		}
		
		/// <summary>
		/// Parses "id|a,b,c;id|d" into PetNeedItemModel rows whose arrItem keeps the comma values
		/// in order for the one-based lookup in GetPetItem. Entries without '|' are dropped, and
		/// the result is null when none remain.
		/// </summary>
		public class PetNeedItem : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj){
				_Obj = null ;	
				if(_Val is string)
				{
					string str = (string) _Val;
					var sArr = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					List<PetNeedItemModel> arrExpends = new List<PetNeedItemModel>();
					for (int i = 0; i < sArr.Length; ++i)
					{
						if (sArr[i] != null)
						{
							PetNeedItemModel expParam = new PetNeedItemModel();
							var arrSplit = sArr[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							if(arrSplit.Length >= 2)
							{
								expParam.nId = TryParseDataString.ToInt(arrSplit[0] , 0);
								expParam.arrItem = new List<int>();
								
								var arrInfo = arrSplit[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
								for(int j = 0; j < arrInfo.Length ; ++j)
								{
									expParam.arrItem.Add(TryParseDataString.ToInt(arrInfo[j] , 0));
								}
								arrExpends.Add(expParam);
							}
						}
					}
					if (arrExpends.Count > 0) {
						_Obj = arrExpends.ToArray ();
					}
				}
			}
		}
	}
}
