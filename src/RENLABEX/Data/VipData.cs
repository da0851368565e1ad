/*
 * Maps each row of the vip table onto a VipData, with the caption, gift and daily reward columns
 * turned into arrays or id-value lists by their converter attributes. It also looks up a display
 * icon by VIP level.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using System.Collections.Generic;
	
	[CSVData("vip", true)]
	public class VipData : LiteExtra.AData<VipData>
	{
		// vip等级
		
		[ADataAttribute.ParamProperty("viplevel")]public	int viplevel = 0;
		
		// vip图标
		
		[ADataAttribute.ParamProperty("vip_icon")]public	int vip_icon = 0;
		
		// 晋升所需vip点数
		
		[ADataAttribute.ParamProperty("vip_exp")]public	int vip_exp = 0;
		
		// vip特权说明提示
		
		[ADataAttribute.ParamProperty("vip_privilege")]public	string vip_privilege;
		
		// 可领取的vip提醒文案的编号
		
		[ADataAttribute.ParamProperty("vip_captions")]
		[ConvertIntArry()]public	int[] vip_captions = null;
		
		// vip礼包介绍
		
		[ADataAttribute.ParamProperty("vip_gift")]
		[ConvertIdAndIntValue()]public	List<IdAndIntValue> vip_gift = null;
		
		// vip礼包价格
		
		[ADataAttribute.ParamProperty("vip_gift_price")]public	int vip_gift_price = 0;
		
		// 对应古玉数量
		
		[ADataAttribute.ParamProperty("vip_gy_number")]public	int vip_gy_number = 0;
		
		// 礼包显示价格
		
		[ADataAttribute.ParamProperty("vip_gift_showprice")]public	int vip_gift_showprice = 0;
		
		// 礼包图标(已废弃)
		
		[ADataAttribute.ParamProperty("vip_gift_iocn")]public	int vip_gift_iocn = 0;
		
		// VIP显示
		
		[ADataAttribute.ParamProperty("vip_prelevel")]public	int vip_prelevel = 0;
		
		// VIP图标
		
		[ADataAttribute.ParamProperty("vip_display")]public	int vip_display_icon = 0;
		
		// VIP每日特权
		
		[ADataAttribute.ParamProperty("vip_daily_rewards")]
		[ConvertIdAndIntValue()]public	List<IdAndIntValue> lt_dailyrewards = null;
		
		/// <summary>
		/// 通过vip等级来查询VIP ICON
		/// </summary>
		/// <param name="_nVipLv"></param>
		/// <returns></returns>
		public static int GetIconIdByVipLv(int _nVipLv)
		{
			// Linear scan over all loaded rows. The first row met whose viplevel matches wins, so
			// rows that share a level resolve in the dictionary's enumeration order.
			var it = Dict.GetEnumerator();
			while(it.MoveNext())
			{
				if(it.Current.Value.viplevel == _nVipLv)
				{
					return it.Current.Value.vip_display_icon;
				}
			}

			// 0 is returned when no row has the given level.
			return 0;
		}
	}
}
