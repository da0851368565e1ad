/*
 * Maps rows of the weighttolevel table onto standard reward amounts, display levels, offline
 * rewards and a property requirement map. GetWeightToLevelInfo picks one of the standard amount
 * fields by an enum value, and GetWeightDataByWeightLevel turns a weight level into a row id and
 * looks the row up. The prop_need column is parsed by the nested converter into a
 * SpecialPropValInfo, a map from property id to value that answers 0 for ids it does not hold.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using System.Collections.Generic;
	using System;
	
	[CSVData("weighttolevel" )]
	public class WeightToLevelData : LiteExtra.AData<WeightToLevelData>
	{
		// 体重
		
		[ADataAttribute.ParamProperty("weight")]public	int weight = 0;
		
		// 设定lv
		
		[ADataAttribute.ParamProperty("monster_standard_lv")]public	int monster_standard_lv = 0;
		
		// 经验1倍经验
		
		[ADataAttribute.ParamProperty("standard_exp")]public	int standard_exp = 0;
		
		// 银币1倍银币
		
		[ADataAttribute.ParamProperty("standard_interest_exp")]public	int standard_interest_exp = 0;
		
		// 银两1倍银币
		
		[ADataAttribute.ParamProperty("standard_coin")]public	int standard_coin = 0;
		
		// 金币
		
		[ADataAttribute.ParamProperty("standard_gold")]public	int standard_gold = 0;
		
		// 声望
		
		[ADataAttribute.ParamProperty("standard_prestige")]public	int standard_prestige = 0;
		
		// 前端显示的等级
		
		[ADataAttribute.ParamProperty("display_lv")]public	int DisplayLevel = 0;
		
		// 前端显示的巅峰等级
		
		[ADataAttribute.ParamProperty("display_peak_lv")]public	int DisplayPeakLevel = 0;
		
		// 荣誉
		
		[ADataAttribute.ParamProperty("standard_honor")]public	int standard_honor = 0;
		
		// 军牌
		
		[ADataAttribute.ParamProperty("standard_medal")]public	int standard_medal = 0;
		
		// 贡献
		
		[ADataAttribute.ParamProperty("standard_contribution")]public	int standard_contribution = 0;
		
		// 恶人被悬赏潜在比断经验
		
		[ADataAttribute.ParamProperty("standard_capital")]public	int standard_capital = 0;
		
		// 帮贡
		
		[ADataAttribute.ParamProperty("standard_tag")]public	int standard_tag = 0;
		
		// 高仙缘经验
		
		[ADataAttribute.ParamProperty("standard_highexp")]public	int standard_highexp = 0;
		
		// 中仙缘经验
		
		[ADataAttribute.ParamProperty("standard_midexp")]public	int standard_midexp = 0;
		
		// 低仙缘经验
		
		[ADataAttribute.ParamProperty("standard_lowexp")]public	int standard_lowexp = 0;
		
		// 双修概率
		
		[ADataAttribute.ParamProperty("double_exp")]public	int DoubleExp = 0;
		
		// 双修概率上限额外加成
		
		[ADataAttribute.ParamProperty("double_explimit")]public	int DoubleExpLimit = 0;
		
		// 浮动血量
		
		[ADataAttribute.ParamProperty("blood_pool")]public	int Blood_PoolMax = 0;
		
		// 离线经验
		
		[ADataAttribute.ParamProperty("offline_exp")]public	int offline_exp = 0;
		
		// 离线魂值
		
		[ADataAttribute.ParamProperty("offline_soul")]public	int offline_soul = 0;
		
		// 离线道具
		
		[ADataAttribute.ParamProperty("offline_item")]
		[ItemBaseData.ComvertyNeedRefineNumerPropperty()]public	ItemNeed[] offline_item = null;
		
		// 显示属性提升所需的相关配置数据
		
		[ADataAttribute.ParamProperty("prop_need")]
		[VisiblePropNeedInfoConvertProperty()]public	SpecialPropValInfo oSpecialPropValue = null;
		
		/// <summary>
		/// 获取体重对等级的标准对应情况 
		/// </summary>
		/// <param name="eStandardType">获取体重对应等级的对应数值类别</param>
		/// <returns></returns>
		public int GetWeightToLevelInfo(E_StandardType eStandardType)
		{
			int nValue = 0;
			
			// Only the ten listed types have a case, and any other enum value returns 0. The high,
			// mid and low experience fields and the offline values cannot be reached through this
			// method.
			switch(eStandardType)
			{
				case E_StandardType.StandardExp:
					nValue = standard_exp;
					break;
				case E_StandardType.StandardInterestExp:
					nValue = standard_interest_exp;
					break;
				case E_StandardType.StandardCoin:
					nValue = standard_coin;
					break;
				case E_StandardType.StandardGold:
					nValue = standard_gold;
					break;
				case E_StandardType.StandardPrestige:
					nValue = standard_prestige;
					break;
				case E_StandardType.StandardHonor:
					nValue = standard_honor ;
					break;
				case E_StandardType.StandardMedal:
					nValue = standard_medal;
					break;
				case E_StandardType.StandardContribution:
					nValue = standard_contribution;
					break;
				case E_StandardType.StandradCapital:
					nValue = standard_capital;
					break;
				case E_StandardType.StandardTag:
					nValue = standard_tag;
					break;
			}
			
			return nValue;
		}
		
		/// <summary>
		/// Same value as monster_standard_lv, exposed read-only.
		/// </summary>
		public int GetStandardLevel
		{
			get
			{
				return monster_standard_lv;
			}
		}
		
		
		public static WeightToLevelData GetWeightDataByWeightLevel( int nWeightLevel )
		{
			// Row ids are this base plus an offset computed from the level.
			int nWeightID = 30000000;
			
			int nLevelOverTwo = 0;
			int nLimitLevelEnd = 250;
			// Levels below 250 use offset 1; from 250 up, the offset is the number of whole
			// 25-level steps past 250. For example, level 100 gives id 30000001, level 260 gives
			// 30000000, and level 300 gives 30000002.
			if(nWeightLevel < nLimitLevelEnd)
			{
				nLevelOverTwo = 1;
			} else
			{
				nLevelOverTwo = (nWeightLevel - nLimitLevelEnd) / 25;
			}
			
			nWeightID += nLevelOverTwo;
			
			WeightToLevelData WeightToLevelData = null;
			// TryGetValue leaves the result null when no row has the computed id, so callers
			// receive null.
			WeightToLevelData.Dict.TryGetValue( nWeightID , out WeightToLevelData );
			return WeightToLevelData;
		}
		
		/// <summary>
		/// Wraps a dictionary so that reads of unknown property ids return 0 instead of throwing,
		/// and writes add or overwrite.
		/// </summary>
		public class SpecialPropValInfo
		{
			Dictionary<int, int> m_dicProperty = new Dictionary<int, int>();
			
			public int this[int propId]
			{
				get
				{
					if (m_dicProperty.ContainsKey(propId))
					{
						return m_dicProperty[propId];	
					}
					
					return 0;
				}
				set
				{
					if (m_dicProperty.ContainsKey(propId))
					{
						m_dicProperty[propId] = value;
					}
	                else
	                {
	                    m_dicProperty.Add(propId, value);
	                }
				}
			}
		}
		
		public class VisiblePropNeedInfoConvertProperty : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// 转换
			/// </summary>
			public override void To( object _Val , out object _Obj )
			{
				_Obj = null;
				if( _Val is string == false ) return;
				
				SpecialPropValInfo arrayInfo = new SpecialPropValInfo();
				
				string[] arrString = ( _Val as string ).Split( ",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
				// Parses comma-separated "propertyId:value" pairs; for example, "101:5,102:7"
				// gives [101]=5 and [102]=7, while [999] reads 0. Pairs with fewer than two parts
				// are skipped and extra parts are ignored. A non-numeric id or value becomes 0,
				// and a repeated id keeps the last value.
				foreach(string strPairValue in arrString)
				{
					string[] arrStr = strPairValue.Split( ":".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
					
					if(arrStr.Length >= 2)
					{
						int nPropertyData_id = 0 , nValue = 0;
						
						int.TryParse( arrStr[0], out nPropertyData_id );

						int.TryParse( arrStr[1], out nValue );
						
						arrayInfo[nPropertyData_id] = nValue;
					}
				}
				
				_Obj = arrayInfo;
			}
		}
	}
}
