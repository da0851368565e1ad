using RENLABEX.Data;
using UnityEngine;
namespace RENLABEX
{
	namespace Ui
	{
		/// <summary>
		/// Display and selection settings for an item cell.
		/// </summary>
		public class UiItemConfig
		{
            /// <summary>
            /// 显示类型
            /// </summary>
			public EItemShowType eShowType = EItemShowType.E_ShowType_OnlyUseNum;
            /// <summary>
            /// 选择item的回调
            /// </summary>
			public DelegateSelect EventSelect;               
            /// <summary>
            /// 是否可以选中
            /// </summary>
			public bool bCanSelect = false;    
            /// <summary>
            /// 物品数据
            /// </summary>
			public ItemBaseData aItemData = null; 
            /// <summary>
            /// 使用个数
            /// </summary>
			public int nUseNum = 0;              

			public delegate void DelegateSelect(ItemBaseData aItemData);
		}
	}
}
