/*
 * Defines the row type for the "shop" CSV table: a good id, its price, weight, shop type list, and
 * daily, weekly and total limit columns. The nested converter turns the inventory_update cell into
 * an E_ShopLimitType by integer cast.
 */
using LiteExtra;
using LiteCommon;
using DataMaster;

namespace RENLABEX.Data
{
	[CSVData("shop")]
	public class ShopData : AData<ShopData>
	{
		[ADataAttribute.ParamProperty("limit_day")]
		public int limit_day;

		[ADataAttribute.ParamProperty("limit_week")]
		public int limit_week;

		[ADataAttribute.ParamProperty("total_inventory")]
		public int total_inventory;

		[ADataAttribute.ParamProperty("inventory_update")]
		[ShopLimitTypeConvertProperty]
		public E_ShopLimitType eTotalType;

		[ADataAttribute.ParamProperty("weight")]
		public int weight;

		[ADataAttribute.ParamProperty("types")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] arrShopTypes;

		[ADataAttribute.ParamProperty("good_id")]
		public int good_id;

		[ADataAttribute.ParamProperty("price")]
		public int price;

		[ADataAttribute.ParamProperty("tips显示时装")]
		public int show_id;

        public class ShopLimitTypeConvertProperty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;

				// The cast accepts any integer, whether or not it is a defined member; a
				// non-numeric or null cell throws from int.Parse.
				int nValue = int.Parse(_Val as string);
				_Obj = (E_ShopLimitType)nValue;
			}
		}
	}
}
