/*
 * Describes order-cargo grades from the "order_cargo" CSV. Purchase costs, creator rewards and
 * helper rewards are all item-and-count lists parsed by the nested OrderCargoReward converter.
 * arrCargoCosts exposes only the first purchase-cost entry.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
	public class OrderCargoCosts
	{
		public int nItemd;
		public int nItemNum;
	}

	[Serializable]
	[CSVData("order_cargo")]
	public class UnionOrderCargoData : AData<UnionOrderCargoData>
	{
		[ParamProperty("cargo_grade")]
		public int cargo_grade;		// 货物等级

		[ParamProperty("need_item")]
		[OrderCargoReward]
		public OrderCargoCosts[] m_arrCargoCosts;	// 购买消耗

		[ParamProperty("reward")]
		[OrderCargoReward]
		public OrderCargoCosts[] arrCargoRewards;	// 创建者奖励列表

		[ParamProperty("assist_reward")]
		[OrderCargoReward]
		public OrderCargoCosts[] arrHelpOtherRewards;	// 帮助其他人的奖励
		
		public OrderCargoCosts arrCargoCosts	// 购买消耗
		{
			get
			{
				// Returns null for a row whose need_item cell produced no entries, so callers must
				// check the result before using it.
				if ( m_arrCargoCosts != null && m_arrCargoCosts.Length > 0 )
				{
					return m_arrCargoCosts[0];
				}

				return null; 
			}
		}

		public class OrderCargoReward : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				if ( _Val is string )
				{
					// Groups are split on ';' and each group on ':', so "101:5;102:3" gives item
					// 101 with count 5 and item 102 with count 3.
					string[] strArray = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					OrderCargoCosts[] aCargo = new OrderCargoCosts[strArray.Length];
					for ( int i = 0; i < strArray.Length; i++ )
					{
						string[] strOneArray = strArray[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						// A group without two parts leaves a null slot at its index instead of
						// shrinking the array, so the result can contain nulls.
						if ( strOneArray.Length >= 2 )
						{
							aCargo[i] = new OrderCargoCosts();
							aCargo[i].nItemd = int.Parse(strOneArray[0]);
							aCargo[i].nItemNum = int.Parse(strOneArray[1]);
						}
					}

					_Obj = aCargo;
				}
			}
		}
	}

}
