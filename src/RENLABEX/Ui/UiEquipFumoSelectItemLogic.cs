/*
 * Lists the enchant items the player can pick for one equipment slot and sorts them for the choice
 * window. Set PartId before calling GetAllItem, because the filter reads it. EventSelectItemNotify
 * is the selection callback. Close clears it, so listeners must attach again after each open.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Data;
	using RENLABEX.Game;
	using LiteExtra;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;

	public class UiEquipFumoSelectItemLogic : BomberUiLogicBase
	{
		private const string const_strWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ui_ChoicetWindow.prefab";
		public const string const_strPropItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab";
		public const string const_item = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ChoicetWindow_Equip_Model.prefab";
		public System.Action<FuMoItemData> EventSelectItemNotify;
		public int PartId;

		public CMoudlePlay MoudlePlay { get; private set; }

		public UiEquipFumoSelectItemLogic(CMoudlePlay iMoudleplay)
		{
			MoudlePlay = iMoudleplay;
		}

		/// <summary>
		/// Dropping the callback here stops an old listener from receiving selections made in a
		/// later opening.
		/// </summary>
		public override void Close()
		{
			EventSelectItemNotify = null;
			base.Close();
		}

		/// <summary>
		/// The window prefab is loaded as the UI and the two item prefabs as panels, before the
		/// base open runs.
		/// </summary>
		public override void Open()
		{
			base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ui_ChoicetWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
			base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ChoicetWindow_Equip_Model.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
			base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
			base.Open();
		}

		public List<FuMoItemData> GetAllItem()
		{
			List<FuMoItemData> list = new List<FuMoItemData>();
			// Scans every enchant item in the table. An item is kept only if its part list is
			// non-null, contains PartId, and the player holds at least one.
			foreach (KeyValuePair<int, FuMoItemData> keyValuePair in LiteExtra.AData<FuMoItemData>.Dict)
			{
				if (keyValuePair.Value.arr_enchant_part != null && keyValuePair.Value.arr_enchant_part.Contains(this.PartId) && this.MoudlePlay.ItemLogic.GetItemCount(keyValuePair.Value.itemid, false) > 0)
				{
					list.Add(keyValuePair.Value);
				}
			}
			list.Sort(new Comparison<FuMoItemData>(Compare));
			return list;
		}

		/// <summary>
		/// The order is quality descending, then para5 descending, then iId ascending. For example,
		/// quality 3 comes before quality 2. At equal quality, para5 10 comes before para5 5. If
		/// both match, id 100 comes before id 200.
		/// </summary>
		public int Compare(FuMoItemData x, FuMoItemData y)
		{
			// A null argument, or an item with no base data, compares as equal to the other.
			if (x == null || y == null)
			{
				return 0;
			}
			if (x == y)
			{
				return 0;
			}
			ItemBaseData itemBaseData = null;
			ItemBaseData itemBaseData2 = null;
			if (LiteExtra.AData<ItemBaseData>.Dict.ContainsKey(x.itemid))
			{
				itemBaseData = LiteExtra.AData<ItemBaseData>.Dict[x.itemid];
			}
			if (LiteExtra.AData<ItemBaseData>.Dict.ContainsKey(y.itemid))
			{
				itemBaseData2 = LiteExtra.AData<ItemBaseData>.Dict[y.itemid];
			}
			if (itemBaseData == null || itemBaseData2 == null)
			{
				return 0;
			}
			if (itemBaseData.quality == itemBaseData2.quality)
			{
				if (itemBaseData.para5 == itemBaseData2.para5)
				{
					return itemBaseData.iId - itemBaseData2.iId;
				}
				return itemBaseData2.para5 - itemBaseData.para5;
			}
			else
			{
				return itemBaseData2.quality - itemBaseData.quality;
			}
		}
	}
}
