/*
 * Holds one row of the "pet" CSV table and turns its raw columns into values callers can use
 * directly. Columns are bound to public fields through ParamProperty and converter attributes, and
 * derived objects such as resource paths, skill rows, fetter rows and parsed item models are
 * computed on demand from those fields. Lookups go through the static AData<T>.Dict tables, so
 * those tables must be loaded before any getter runs. The skill rows, the fetter list and the
 * parsed models are cached in private fields, while the skill-type lists, the effect path array
 * and the scene path are rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;
using ConvertIntArrayProperty = LiteExtra.ADataAttribute.ConvertIntArrayProperty;

namespace RENLABEX.Data
{
	[CSVData("pet")]
	public class PetInfoData : AData<PetInfoData>
	{
		#region pet

		/// <summary>
		/// 小蛮妖的名字 关联本地表
		/// </summary>
		[ParamProperty("pet_name")] public int nPetName; 
		
		/// <summary>
		/// 小蛮妖的头像图标ID
		/// </summary>
		[ParamProperty("pet_icon")] public int nPetIcon;
		
		/// <summary>
		/// 小蛮妖场景低模资源id
		/// </summary>
		[ParamProperty("low_petmodel")] public int nPetSceneLowModelID;
		
		/// <summary>
		/// 小蛮妖场景高模Id
		/// </summary>
		[ParamProperty("high_petmodel")] public int nPetSceneHighModelID;
		
		/// <summary>
		/// 小蛮妖场景低模特效资源Id
		/// </summary>
		[ParamProperty("low_peteffects")] public int nPetSceneLowModelEffectID;

		/// <summary>
		/// 小蛮妖场景高模特效资源Id
		/// </summary>
		[ParamProperty("high_peteffects")] public int nPetSceneHighModelEffectID;

		/// <summary>
		/// 界面模型资源Id
		/// </summary>
		[ParamProperty("pet_model_side")] public int nPetModelHight;

		/// <summary>
		/// 界面顶部特效资源资源Id
		/// </summary>
		[ParamProperty("interface_effects")][ConvertIntArrayProperty] public int[] arrPetModelHightEffect;

		/// <summary>
		/// 随机音频类型数组
		/// </summary>
		[ParamProperty("pet_voice")][ConvertIntArrayProperty] public int[] arrPetRandomAudio;

		/// <summary>
		/// 小蛮妖的随机
		/// </summary>
		private System.Random aPetRandom;


		/// <summary>
		/// 小蛮妖详细介绍ID (从本地表中查找对应文字)
		/// </summary>
		[ParamProperty("pet_story")]public int nPetDetails;
		
		/// <summary>
		/// 小蛮妖品质
		/// </summary>
		[ParamProperty("pet_color")]public int nPetQuality;
				
		/// <summary>
		/// 小蛮妖队长技能表ID
		/// </summary>
		[ParamProperty("captain_skill")] public int nPetLeaderSkillID;
		
		/// <summary>
		/// 小蛮妖队长技能类型 
		/// </summary>
		[ParamProperty("captain_skill_type")] public string captain_skill_type;
		
		/// <summary>
		/// 小蛮妖宝石技能表ID (加载宝石技能文本)
		/// </summary>
		[ParamProperty("diamond_skill")] public int nPetJewelSkillID;

		/// <summary>
		/// 小蛮妖宝石技能表
		/// </summary>
		private PetJewelSkillData aJewelSkill;
		
		/// <summary>
		/// 小蛮妖宝石技能类型 
		/// </summary>
		[ParamProperty("diamond_skill_type")] public string diamond_skill_type;

		/// <summary>
		/// 小蛮妖魔灵融合提供的经验
		/// </summary>
		[ParamProperty("pet_mixexp")] public int nPetFuseExp;
		
		/// <summary>
		/// 小蛮妖魔灵融合等级上限
		/// </summary>
		[ParamProperty("max_mixlevel")] [PetConfigData.PetNeedLevel]
		public PetParamModel[] arrPetFuseMaxLevel;
		
		/// <summary>
		/// 小蛮妖魔灵转生次数上限
		/// </summary>
		[ParamProperty("max_suicide_times")] public int nPetReincarnMaxNum;
		
		/// <summary>
		/// 小蛮妖魔灵境界提升次数的上限
		/// </summary>
		[ParamProperty("max_break_times")] [PetConfigData.PetNeedLevel]
		public PetParamModel[] arrPetBreakThroughMaxNum;

		/// <summary>
		/// 小蛮妖属性评分 
		/// </summary>
		[ParamProperty("nature_star")] [PetConfigData.PetNeedLevel]
		public PetParamModel[] arrPetPropertyStar;

		/// <summary>
		/// 是否是经验瓶
		/// </summary>
		[ParamProperty("is_exp_pet")] public int nPetIsExpPet;

		/// <summary>
		/// 小蛮妖消耗道具Id
		/// </summary>
		[ParamProperty("pet_item")] public int nPetChangeItem;
		
		/// <summary>
		/// 小蛮妖队长技能
		/// </summary>
		private PetLeaderSkillData aLeaderSkill;

		/// <summary>
		/// 是否能上阵
		/// </summary>
		[ParamProperty("is_into_battle")] public int nPetBattle;

		/// <summary>
    	 /// 关联小蛮妖(羁绊)
     	 /// </summary>
		[ParamProperty("restrain")][ConvertIntArrayProperty] public int[] arrPetFetter;
		
		/// <summary>
		/// 小蛮妖关联小蛮妖 数组
		/// </summary>
		private List<PetFetterData> _arrPetFetterData;
		#endregion

		#region prop
		/// <summary>
		/// 	小蛮妖培养所需道具	参考格式 ItemId:num
		/// </summary>
		[ParamProperty("train_expend")] public string _strCultivateNeedItem;
		/// <summary>
		/// 数组拆分后存储
		/// </summary>
		private PetMultipleParamModel _arrCultivateNeedItem;


		/// <summary>
		/// 小蛮妖进阶道具	参考格式 ItemId:num
		/// </summary>
		[ParamProperty("break_expend")] public string _strBreakThroughNeedItem;
		
		/// <summary>
		/// 进阶道具 Model
		/// </summary>
		private PetMultipleParamModel _arrBreakThroughNeedItem;

		/// <summary>
		/// 小蛮妖成长属性 主要是用作加成系数
		/// </summary>
		[ParamProperty("pet_growth")] public string _strGrowUp;
		/// <summary>
		/// Model
		/// </summary>
		private PetMultipleParamModel _arrGrowUp;

		/// <summary>
		/// 小蛮妖等级属性
		/// </summary>
		[ParamProperty("pet_base")] public string _strPetProperty;
		
		/// <summary>
		/// Cache for arrPetProperty, parsed from _strPetProperty on first access and reused
		/// afterwards.
		/// </summary>
		private PetMultipleParamModel _arrPetProperty;

		/// <summary>
		/// 小蛮妖的进阶属性
		/// </summary>
		[ParamProperty("break_limit")] public string _strPetBreakThroughProperty;
		
		/// <summary>
		/// Cache for arrPetBreakThroughProperty, parsed from _strPetBreakThroughProperty on first
		/// access and reused afterwards.
		/// </summary>
		private PetMultipleParamModel _arrPetBreakThroughProperty;

		/// <summary>
		/// 召唤所需道具要求	召唤所需要道具配置ID
		/// </summary>
		[ParamProperty("pet_pieces")] public int nPetNeedDebris;

		/// <summary>
		/// 放技能的攻击延迟
		/// </summary>
		[ParamProperty("delay_time")] public float fPetUseSkillDelayTime;

		/// <summary>
		/// 小蛮妖的指挥等级
		/// </summary>
		[ParamProperty("formation_levelmax")] public float nPetFormationMaxLevel;

		/// <summary>
		/// 晶核插槽的开启ID和星级对应	 第一个是星级 后面是ID
		/// </summary>
		[ParamProperty("pet_grid_expend")][ConvertIdAndIntValue]public List<IdAndIntValue> arrPetGridExpend;
		#endregion

		/// <summary>
		/// 装备需要的时候是其他品质的 配置在这
		/// </summary>
		[ParamProperty("pet_soul")][ConvertIntArrayProperty] public int[] arrPetSoul;

		/// <summary>
		/// 获取小蛮妖的场景预制对应的资源路径
		/// </summary>
		/// <returns></returns>
		public string GetPetScenePetPath()
		{
			// Defaults to the low model; only the Best graphics tier switches to the high model,
			// so every other tier uses the low one.
			var nSourceId = nPetSceneLowModelID;
			if (PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.Best)
			{
				nSourceId = nPetSceneHighModelID;
			}
			
			SourceData aTempSource;
			// Resolves the model id through the SourceData table; an id absent from the table, or
			// mapped to a null row, falls back to the empty path below instead of throwing.
			if (AData<SourceData>.Dict.TryGetValue(nSourceId, out aTempSource)) 
			{ 
				if(aTempSource != null)
					return aTempSource.SourcePath; 
			}
			return "";
		}

		/// <summary>
		/// Returns the scene effect id using the same tier rule as GetPetScenePetPath, so the
		/// effect matches the chosen model: high only on Best, low otherwise.
		/// </summary>
		public int GetPetScenePetEffectID()
		{
			var nEffectID = nPetSceneLowModelEffectID;
			if (PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.Best)
			{
				nEffectID = nPetSceneHighModelEffectID;
			}

			return nEffectID;
		}

		/// <summary>
		/// 界面特效
		/// </summary>
		public string[] arrPetModelHightEffectPath
		{
			get
			{
				if (arrPetModelHightEffect != null)
				{
					// Builds a new array on each access with one slot per configured id, in the
					// same order; slots whose id is missing from SourceData stay null, so callers
					// must null-check each path. Example: ids [10, 99] with only 10 known gives
					// [path of 10, null].
					string[] arrTempEffectPath = new string[arrPetModelHightEffect.Length];
					SourceData aTempSource;
					for (int i = 0; i < arrTempEffectPath.Length; i++)
					{
						if (AData<SourceData>.Dict.TryGetValue(arrPetModelHightEffect[i], out aTempSource))
						{
							if(aTempSource != null)
								arrTempEffectPath[i] = aTempSource.SourcePath;
						}
					}
					return arrTempEffectPath;
				}
				// When no effect ids are configured the getter returns null rather than an empty
				// array.
				return null;
			}
		}

		/// <summary>
		/// 获取随机音频
		/// </summary>
		public int GetRandomAudio(int nIndex = -1)
		{
			// A null or empty audio list returns 0 without creating the Random.
			if (arrPetRandomAudio != null && arrPetRandomAudio.Length > 0)
			{
				// The Random is created once per row and reused, so repeated calls draw from one
				// sequence instead of reseeding each time.
				if (aPetRandom == null)
				{
					aPetRandom = new System.Random();
				}
				// Any index outside [0, Length), including the default -1, is replaced by a random
				// one. Example: with 3 entries, nIndex 1 returns the second entry, while nIndex 5
				// or -1 picks index 0, 1 or 2 at random.
				if (nIndex >= arrPetRandomAudio.Length || nIndex < 0)
				{
					nIndex = aPetRandom.Next(0, arrPetRandomAudio.Length);
				}
				return arrPetRandomAudio[nIndex];
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Parses captain_skill_type, a comma-separated list of integers, into a new list on each
		/// access. Empty entries are dropped, so "3,,5" gives [3, 5]; a non-numeric entry makes
		/// int.Parse throw FormatException, and the column must be non-null because Split is called
		/// on it directly.
		/// </summary>
		public List<int> lt_petLeaderSkills 
		{
			get
			{
				List<int> lt_PetLeaderSkills = new List<int>();
				var strArrSkills = captain_skill_type.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < strArrSkills.Length; i++)
				{
					lt_PetLeaderSkills.Add(int.Parse(strArrSkills[i]));
				}
				return lt_PetLeaderSkills;
			}
		}

		/// <summary>
		/// A jewel skill id of 0 means the pet has none; check this before using
		/// PetJewelSkillTempLete.
		/// </summary>
		public bool bHasJewelSkill
		{
			get { return (nPetJewelSkillID != 0); }
		}

		public PetJewelSkillData PetJewelSkillTempLete
		{
			get
			{
				// Looked up once and cached; if the id is not in the table the field stays null,
				// so null is returned and the lookup is retried on the next access.
				if (aJewelSkill == null)
				{
					AData<PetJewelSkillData>.Dict.TryGetValue(nPetJewelSkillID, out aJewelSkill);
				}
				return aJewelSkill;
			}
		}

		/// <summary>
		/// 小蛮妖宝石技能类型列表
		/// </summary>
		public List<int> lt_petJewels 
		{
			// Same parsing rules as lt_petLeaderSkills, applied to diamond_skill_type: a fresh
			// list per call, empty entries skipped, non-numeric entries throw.
			get
			{
				List<int> lt_PetJewels = new List<int>();
				var strArrSkills = diamond_skill_type.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < strArrSkills.Length; i++)
				{
					lt_PetJewels.Add(int.Parse(strArrSkills[i]));
				}
				return lt_PetJewels;
			}
		}

		/// <summary>
		/// Linear search for the first entry whose nId equals the reborn count, returning its
		/// nValue; a missing array or no matching entry yields 0. Example: entries (0, 40) and (1,
		/// 60) with nRebornCount 1 give 60, and nRebornCount 2 gives 0.
		/// </summary>
		public int GetPetFuseMaxLevel(int nRebornCount)
		{
			if (arrPetFuseMaxLevel != null)
			{
				for (int i = 0; i < arrPetFuseMaxLevel.Length; i++)
				{
					if (arrPetFuseMaxLevel[i].nId == nRebornCount)
					{
						return arrPetFuseMaxLevel[i].nValue;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Same lookup as GetPetFuseMaxLevel over arrPetBreakThroughMaxNum: the nValue of the first
		/// entry matching the reborn count, or 0.
		/// </summary>
		public int GetPetBreakThroughMaxNum(int nRebornCount)
		{
			if (arrPetBreakThroughMaxNum != null)
			{
				for (int i = 0; i < arrPetBreakThroughMaxNum.Length; i++)
				{
					if (arrPetBreakThroughMaxNum[i].nId == nRebornCount)
					{
						return arrPetBreakThroughMaxNum[i].nValue;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Sums fValue over every non-null entry regardless of its nId, so the rating is the total
		/// of all configured parts. Example: fValues 1.5 and 2 give 3.5; no array gives 0.
		/// </summary>
		public float GetPetStar()
		{
			float nStar = 0;
			if (arrPetPropertyStar != null)
			{
				for (int i = 0; i < arrPetPropertyStar.Length; i++)
				{
					if (arrPetPropertyStar[i] != null)
					{
						nStar += arrPetPropertyStar[i].fValue;
					}
				}
			}
			return nStar;
		}

		/// <summary>
		/// Only the exact value 1 marks an exp pet; 0, 2 or any other value reads as false.
		/// </summary>
		public bool BIsExpPet
		{
			get { return (nPetIsExpPet == 1); }
		}

		/// <summary>
		/// A leader skill id of 0 means none; check this before relying on PetLeaderSkillTempLete.
		/// </summary>
		public bool bHasLeaderSkill
		{
			get { return (nPetLeaderSkillID != 0); }
		}


		public PetLeaderSkillData PetLeaderSkillTempLete
		{
			get
			{
				// Cached after the first successful lookup; a missing id leaves the field null and
				// the lookup is repeated on each later access.
				if (aLeaderSkill == null)
				{
					AData<PetLeaderSkillData>.Dict.TryGetValue(nPetLeaderSkillID, out aLeaderSkill);
				}
				return aLeaderSkill;
			}
		}

		/// <summary>
		/// Only the exact value 1 allows the pet into battle; any other value reads as false.
		/// </summary>
		public bool bPetBattle
		{
			get { return (nPetBattle == 1); }
		}

		public List<PetFetterData> arrPetFetterData
		{
			get
			{
				// Built once: when BHasPetFetter is true the list is created and cached even if no
				// id resolves, leaving it empty; when false nothing is cached and null is
				// returned.
				if (_arrPetFetterData == null)
				{
					PetFetterData aTempPetFetter;
					if (BHasPetFetter)
					{
						_arrPetFetterData = new List<PetFetterData>();
						for (int i = 0; i < arrPetFetter.Length; i++)
						{
							// Ids missing from PetFetterData, or mapped to a null row, are
							// skipped, so the list can be shorter than arrPetFetter and its
							// indexes need not line up with it.
							if (AData<PetFetterData>.Dict.TryGetValue(arrPetFetter[i], out aTempPetFetter))
							{
								if (aTempPetFetter != null)
								{
									_arrPetFetterData.Add(aTempPetFetter);
								}
							}
						}
					}
				}
				return _arrPetFetterData;
			}
		}

		/// <summary>
		/// 是否存在羁绊
		/// </summary>
		public bool BHasPetFetter
		{
			// Only the first id decides: [0, 7] counts as no fetter, while [7, 0] counts as having
			// one.
			get { return (arrPetFetter != null && arrPetFetter.Length > 0 && arrPetFetter[0] != 0); }
		}

		/// <summary>
		/// Parsed from _strCultivateNeedItem by the PetMultipleParamModel constructor on first
		/// access and cached, so later changes to the string are not picked up.
		/// </summary>
		public PetMultipleParamModel ArrCultivateNeedItem
		{
			get
			{
				if (_arrCultivateNeedItem == null)
				{
					_arrCultivateNeedItem = new PetMultipleParamModel(_strCultivateNeedItem);
				}
				return _arrCultivateNeedItem;
			}
		}

		/// <summary>
		/// Same lazy parse-and-cache pattern, applied to _strBreakThroughNeedItem.
		/// </summary>
		public PetMultipleParamModel ArrBreakThroughNeedItem
		{
			get
			{
				if (_arrBreakThroughNeedItem == null)
				{
					_arrBreakThroughNeedItem = new PetMultipleParamModel(_strBreakThroughNeedItem);
				}
				return _arrBreakThroughNeedItem;
			}
		}

		/// <summary>
		/// 获取品质图标
		/// </summary>
		/// <returns></returns>
		public int GetQualityIcon()
		{
			return 0;
		}

		/// <summary>
		/// 小蛮妖  等级  战斗力
		/// </summary>
		public PetMultipleParamModel arrGrowUp
		{
			// Parses _strGrowUp once and reuses the result for every later call.
			get
			{
				if (_arrGrowUp == null)
				{
					_arrGrowUp = new PetMultipleParamModel(_strGrowUp);
				}
				return _arrGrowUp;
			}
		}

		/// <summary>
		/// 0级小蛮妖属性 主要是用作加成系数
		/// </summary>
		public PetMultipleParamModel arrPetProperty
		{
			// Same lazy parse-and-cache pattern as the other model getters, over _strPetProperty.
			get
			{
				if (_arrPetProperty == null)
				{
					_arrPetProperty = new PetMultipleParamModel(_strPetProperty);
				}
				return _arrPetProperty;
			}
		}

		/// <summary>
		/// 小蛮妖的进阶属性
		/// </summary>
		public PetMultipleParamModel arrPetBreakThroughProperty
		{
			// Same lazy parse-and-cache pattern, over _strPetBreakThroughProperty.
			get
			{
				if (_arrPetBreakThroughProperty == null)
				{
					_arrPetBreakThroughProperty = new PetMultipleParamModel(_strPetBreakThroughProperty);
				}
				return _arrPetBreakThroughProperty;
			}
		}
		
		/// <summary>
		/// 获取开启所需的道具
		/// </summary>
		/// <param name="posIndex"></param>
		/// <returns></returns>
		public IdAndIntValue OpenLockNeedProp(int posIndex)
		{
			// Returns the unlock cost for a slot only when the index is within [0, Count) and the
			// entry is non-null; anything else yields null. Example: with 3 entries, posIndex 3 or
			// -1 returns null.
			if (arrPetGridExpend != null && posIndex >= 0 && posIndex < arrPetGridExpend.Count && arrPetGridExpend[posIndex] != null)
			{
				return arrPetGridExpend[posIndex];
			}
			return null;
		}
	}
}
