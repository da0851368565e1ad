/*
 * Defines the row type for the "skilllv" table, keyed by skillId * 1000 + level, holding the level
 * required and the item cost for each level. Key skillId * 1000, with level 0, holds the unlock
 * requirement. The static helpers look rows up by that key, so levels must stay below 1000 or they
 * reach the next skill's keys.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using LiteCommon;
using DataMaster;

namespace RENLABEX.Data
{
	[Serializable]
	[CSVData("skilllv")]
	public class SkillLevelData : AData<SkillLevelData>
	{
		[ADataAttribute.ParamProperty("levelup_req")]
		public int nLevelNeed;

		[ADataAttribute.ParamProperty("levelup_cost")]
		[ConvertIdAndIntValue]
		public List<IdAndIntValue> ltUpgradeItemNeed;

		public static int GetSkillUnLockNeedLevel(int nSkillId)
		{
			SkillLevelData pData = null;
			// Skill 12 reads key 12000; a missing row gives 0, meaning no requirement.
			if (SkillLevelData.Dict.TryGetValue(nSkillId * 1000, out pData) && null != pData)
			{
				return pData.nLevelNeed;
			}

			return 0;
		}

		/// <summary>
		/// 下级升级所需的技能等级
		/// </summary>
		/// <param name="nSkillId"></param>
		/// <param name="nCurLevel"></param>
		/// <returns></returns>
		public static int GetNextLevelNeed(int nSkillId, int nCurLevel)
		{
			SkillLevelData pData = null;

			// Level 0 or below reads as level 1, so skill 12 at level 0 reads key 12001; a missing
			// row gives -1.
			if (nCurLevel <= 0)
			{
				nCurLevel = 1;
			}

			if (SkillLevelData.Dict.TryGetValue(nSkillId * 1000 + nCurLevel, out pData) && null != pData)
			{
				return pData.nLevelNeed;
			}

			return -1;
		}

		/// <summary>
		/// 下级升级所需的技能道具
		/// </summary>
		/// <param name="nSkillId"></param>
		/// <param name="nCurLevel"></param>
		/// <returns></returns>
		public static List<IdAndIntValue> GetNextLevelItemNeed(int nSkillId, int nCurLevel)
		{
			SkillLevelData pData = null;

			if (nCurLevel <= 0)
			{
				nCurLevel = 1;
			}

			if (SkillLevelData.Dict.TryGetValue(nSkillId * 1000 + nCurLevel, out pData) && null != pData)
			{
				// An empty cost list is reported as null, the same as a missing row.
				if (null != pData.ltUpgradeItemNeed && pData.ltUpgradeItemNeed.Count > 0)
				{
					return pData.ltUpgradeItemNeed;
				}
			}

			return null;
		}

		public static bool HaveLevel(int nSkillId, int nCurLevel)
		{
			// Unlike the helpers above, nCurLevel is used as given, so level 0 checks the unlock
			// row.
			if (SkillLevelData.Dict.ContainsKey(nSkillId * 1000 + nCurLevel))
				return true;
			return false;
		}
	}
}
