/*
 * Holds one goods row whose item, quantity, coin type, price, buy_times, buy_confirm, repetition
 * and weight columns are plain integers; E_GoodsConfirm names the buy_confirm value that asks for
 * confirmation.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	[CSVDataAttribute("goods")]
	public class NpcSellGoodsData : AData<NpcSellGoodsData>
	{
		[ParamProperty("item_id")]public int nGoods_ItemID;
		[ParamProperty("item_num")]public int nGoods_MasNum;
		[ParamProperty("cointype")]public int nGoods_MoneyType;
		[ParamProperty("prise")]public int nGoods_MoneyNum;
		[ParamProperty("buy_times")]public int nGoods_Inventory;
		[ParamProperty("buy_confirm")]public int nGoods_Confirm;
		[ParamProperty("repetition_ornot")]public int nGoods_Repetition;
		[ParamProperty("weight")]public int nGoods_Weight;

		/// <summary>
		/// Values of buy_confirm: 1 asks for confirmation before buying.
		/// </summary>
		public enum E_GoodsConfirm
		{
			IsGoods_Confirm = 1,
		}
	}
}
