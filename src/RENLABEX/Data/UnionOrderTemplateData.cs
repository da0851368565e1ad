/*
 * Describes order templates from the "order_template" CSV: text ids that CTools resolves to
 * strings on each read, quality values, fixed and random reward lists, and the cost of speeding up
 * an adventure. Fixed rewards and speed-up costs share the OrderRewards converter. Random rewards
 * use OrderRandomRewardsConverty, which keeps only template ids. The two converters use different
 * separators from each other and from the cargo table.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
	public class OrderReward
	{
		public int nRewardId;
		public int nRewardNum;
	}

	[Serializable]
	[CSVData("order_template")]
	public class UnionOrderTemplateData : AData<UnionOrderTemplateData>
	{
		[ParamProperty("order_name_id")]
		public int order_name_id;   // 订单名称
		public string order_name
		{
			get { return CTools.GetTextByStrID( order_name_id ); }
		}
		[ParamProperty( "order_content" )]
		public int order_content_id;	// 描述

		public string order_content
		{
			get { return CTools.GetTextByStrID( order_content_id ); }
		}

		[ParamProperty("first_party_name_id")]
		public int first_party_name_id;	// 发布方名称

		public string PartyName
		{
			get { return CTools.GetTextByStrID( first_party_name_id ); }
		}

		[ParamProperty("order_quality")]
		public int order_quality;	// 订单品质

		[ParamProperty("quality_to_show")]
		public int quality_to_show;	// 图标品质

		[ParamProperty("fixed_order_template")]
		[OrderRewards]
		public OrderReward[] arrOrderfixedRewards;	// 固定的奖励模板信息列表

		/// <summary>
		/// Holds only the first number of each ';' group, because OrderRandomRewardsConverty drops
		/// the rest.
		/// </summary>
		[ParamProperty("radom_order_template")]
		[OrderRandomRewardsConverty]
		public int[] arrOrderRandomRewards;		// 随机的奖励模板信息列表

		[ParamProperty("adventure_time")]
		public int adventure_time;	// 远征时间

		public int adventure_timeS
		{
			// Multiplies the configured value by 60, so 30 gives 1800.
			get { return adventure_time * 60; }
		}

		[ParamProperty("adventure_accelerate_spend")]
		[OrderRewards]
		public OrderReward[] arrAdventure;	// 加速远征的商品列表

		public OrderReward adventureCost	// 加速远征的商品
			{
			get
			{
				// Only the first configured speed-up entry is used, and the result is null when
				// the cell produced none.
				if ( arrAdventure != null && arrAdventure.Length > 0 )
				{
					return arrAdventure[0];
				}

				return null;
			}
		}

		[ParamProperty("seek_help_num")]
		public int seek_help_num;	// 求助条件支援次数

		public class OrderRewards : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				if ( _Val is string )
				{
					// Entries are split on ',' and then on ':', unlike the ';' used for cargo
					// costs, so "5:100,6:2" gives reward 5 with 100 and reward 6 with 2.
					string[] strArray = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					OrderReward[] aOrderRewards = new OrderReward[strArray.Length];
					for ( int i = 0; i < strArray.Length; i++ )
					{
						string[] strOneArray = strArray[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						// A malformed entry leaves a null slot at its index instead of being
						// removed.
						if ( strOneArray.Length >= 2 )
						{
							aOrderRewards[i] = new OrderReward();
							aOrderRewards[i].nRewardId = int.Parse( strOneArray[0] );
							aOrderRewards[i].nRewardNum = int.Parse( strOneArray[1] );
						}
					}

					_Obj = aOrderRewards;
				}
				
			}
		}

		public class OrderRandomRewardsConverty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				List<int> aOrderRewards= new List<int>() ;
				if ( _Val is string )
				{
					// Groups are split on ';' and then on ',', so "7,50;8,30" gives [7, 8] and the
					// second number of each group is discarded.
					string[] strArray = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if ( strArray != null )
					{
						for ( int i = 0; i < strArray.Length; i++ )
						{
							string[] strOneArray = strArray[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							// A group with a single number is skipped entirely rather than read as
							// an id.
							if ( strOneArray != null && strOneArray.Length > 1 )
							{
								aOrderRewards.Add( int.Parse( strOneArray[0] ) );
							}
						}
					}

					// When no group is usable, _Obj stays null rather than becoming an empty
					// array.
					if ( aOrderRewards != null && aOrderRewards.Count > 0 )
					{
						_Obj = aOrderRewards.ToArray();
					}
				}

			}
		}
	}
}
