/*
 * Holds display and study data for one technology entry. SetUpBaseData fills the template fields
 * first; then m_levelId is set and SetUpLevelData resolves the current level row.
 * SetCurrentLevelData picks the next-level row, or the level_1_index row of dataTemplate when
 * nothing is learned, so SetUpBaseData must run before it. SetNextLevelData fills cost, item needs
 * and conditions. RefreshOpenAndStudyState then compares those conditions with the union's
 * buildings to set isCanStudy and the condition text.
 */
using RENLABEX.Data;
using RENLABEX.Game.Manager;

using LiteExtra;

using UnityEngine;

namespace RENLABEX.Game
{
	/// <summary>
	/// 联盟科技 条目数据
	/// </summary>
	public class SingleTechnologyInfo
	{
		public int m_ID;
		public int m_Type;
		public string m_iconPath;
		public string m_technology_name;
		public string m_technology_tip;
		public int theCondition_StudyLimit_level; //联盟大厅需求等级
		public string descTxt;
		public UnionTechnologyData dataTemplate;


		public int m_levelId;
		public int m_level;
		public string m_curLevel_des;
		public string m_nextLevel_des;
		public bool isMax;
		public bool isCanStudy;
		public string _theTecConditionDes;
		public int theCondition_Limit_levelNextLv;

		//下一级的数据
		public int nextLvCost;
		public ItemNeed[] arrNextLvItemNeeds;
		public KeyValueItem[] arrNextLvCondition;



		//设置基础数据
		public void SetUpBaseData(UnionTechnologyData data)
		{
			if (data == null)
				return;

			this.m_ID = data.iId;
			this.m_Type = data.big_type;
			this.m_iconPath = SourceData.GetSourcePath(data.tec_icon);
			this.m_technology_name = CTools.GetTextByStrID(data.tec_name);
			this.m_technology_tip = CTools.GetTextByStrID(data.technology_tips);

			// theCondition_StudyLimit_level takes technology_max_lv from the template.
			this.theCondition_StudyLimit_level = data.technology_max_lv;
			this.descTxt = CTools.GetTextByStrID(data.tec_des);
			this.dataTemplate = data;
		}


		public void SetUpLevelData()
		{
			UnionTechnologyLevelData currenLvData = null;
			// An id of 0 and an id missing from the table both pass null, so both are treated as
			// not learned.
			if (m_levelId == 0)
			{
				currenLvData = null;
			}
			else if (AData<UnionTechnologyLevelData>.Dict.ContainsKey(m_levelId))
			{
				currenLvData = AData<UnionTechnologyLevelData>.Dict[m_levelId];
			}

			SetCurrentLevelData(currenLvData);
		}


		//处理条件能否开启，不能开启的原因
		public void RefreshOpenAndStudyState()
		{
			isCanStudy = CompareConditionSatisfy(arrNextLvCondition, out theCondition_Limit_levelNextLv);
			// The condition text is formatted with the limit level found by
			// CompareConditionSatisfy.
			_theTecConditionDes = CTools.GetTextByStrID(90161083, theCondition_Limit_levelNextLv);
		}




		//设置当前等级 和 下一等级数据
		private void SetCurrentLevelData(UnionTechnologyLevelData currenLvData)
		{
			UnionTechnologyLevelData nextLvData = null;

			// m_level and m_curLevel_des are left unchanged on this path.
			if (currenLvData == null)
			{
				//没有学过
				AData<UnionTechnologyLevelData>.Dict.TryGetValue(dataTemplate.level_1_index, out nextLvData);
			}
			else
			{
				this.m_level = currenLvData.tec_level;
				this.m_curLevel_des = currenLvData.show_value;

				// A technology_next id with no row gives a null next level, which marks the entry
				// as max.
				int nextLeveId = currenLvData.technology_next;
				if (AData<UnionTechnologyLevelData>.Dict.ContainsKey(nextLeveId))
				{
					nextLvData = AData<UnionTechnologyLevelData>.Dict[nextLeveId];
				}
			}


			//下一级
			SetNextLevelData(nextLvData);
		}



		//设置下一等级的数据
		private void SetNextLevelData(UnionTechnologyLevelData nextLvData)
		{
			if (nextLvData == null)
			{
				// The conditions become null here, so RefreshOpenAndStudyState sets isCanStudy to
				// false at max level.
				isMax = true;

				nextLvCost = 0;
				arrNextLvItemNeeds = null;
				arrNextLvCondition = null;
				m_nextLevel_des = CTools.GetTextByStrID(90095392);
			}
			else
			{
				isMax = false;

				nextLvCost = nextLvData.tec_exp;
				arrNextLvItemNeeds = nextLvData.technology_notes;
				m_nextLevel_des = nextLvData.show_value;

				// A null condition list means no conditions, so arrNextLvCondition becomes empty.
				if (nextLvData.technology_library != null)
				{
					arrNextLvCondition = nextLvData.technology_library;
				}
				else
				{
					// An empty array, unlike null, makes CompareConditionSatisfy return true.
					arrNextLvCondition = new KeyValueItem[0];
				}
			}


			RefreshOpenAndStudyState();
		}



		/// <summary>
		/// A null list gives false and an empty list gives true. For each item, itemKey is matched
		/// against BuildID, and items with no matching building are skipped. nLimitLv ends as the
		/// itemValue of the last matched item, or of the first failing one. For example, with
		/// conditions (A,3),(B,5), building A at level 4 and B at level 2: A passes with nLimitLv
		/// 3, then B fails with nLimitLv 5, and the result is false.
		/// </summary>
		private bool CompareConditionSatisfy(KeyValueItem[] condition, out int nLimitLv)
		{
			bool isSatisfy = false;
			nLimitLv = 0;

			if (condition != null)
			{
				isSatisfy = true;
				TheUnionBuildingInfo building = null;
				for (int i = 0; i < condition.Length; i++)
				{
					building = CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == condition[i].itemKey);
					if (building != null)
					{
						nLimitLv = condition[i].itemValue;
						if (building.BuildingLevel < condition[i].itemValue)
						{
							isSatisfy = false;
							break;
						}
					}
				}
			}

			return isSatisfy;
		}



	}
}
