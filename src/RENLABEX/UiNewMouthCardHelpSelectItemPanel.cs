/*
 * One selectable goods cell in the help-request dialog. SetData stores the goods' callback and its
 * index, then sets the icon and quality frame when the goods ID is found. A click reports that
 * index through the callback. The owner then calls RefreshSelectState on every cell with the
 * chosen index, so only the matching cell shows its check mark.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using System;

namespace RENLABEX{
	namespace Ui
	{
		public class UiNewMouthCardHelpSelectItemPanel : NGUIPanelBase
		{
			[SerializeField]
			[TooltipAttribute("物品背景框")]
			public RenlabexUISprite m_aSpriteQuality;
			[SerializeField]
			[TooltipAttribute("物品图标")]
			public RenlabexUISprite m_aSpriteIcon;
			[SerializeField]
			[TooltipAttribute("物品数量")]
			public UILabel m_LabelNumber;
			[SerializeField]
			[TooltipAttribute("物品名字")]
			public UILabel m_LabelName;
			[SerializeField]
			[TooltipAttribute("物品选中对勾")]
			public RenlabexUISprite m_objSelect;
			[SerializeField]
			[TooltipAttribute("点击自己事件调用")]
			public GameObject m_objCkilck;
			
			ItemBaseData itemData = null;
			
			Action<int> EventClickSell;
			/// <summary>
			/// The cell's position in the owner's goods array, or -1 before SetData and after
			/// Release.
			/// </summary>
			int order=-1;
			public override void Release ()
			{
				order = -1;
				itemData = null;
				EventClickSell = null;
				base.Release ();
			}
			
			public override void Init ()
			{
				ToolsForUI.AddClickEvent (m_objCkilck, OnClickSelf);
				base.Init ();
			}
			
			public void SetData(int GoodsID,Action<int> _action ,int _order)
			{
				EventClickSell = _action;
				order = _order;
				
				itemData = null;
				if (ItemBaseData.Dict.TryGetValue (GoodsID, out itemData)) {
					SetIcon (m_aSpriteIcon, itemData.icon);
					SetQualityIcon(m_aSpriteQuality, itemData.quality);
				}
				if (m_LabelNumber != null) {
					// The number label is always cleared, so no count is shown for these cells.
					m_LabelNumber.text = string.Empty;
				}
			}
			
			void OnClickSelf(GameObject go)
			{
				if(EventClickSell!=null)
				{
					EventClickSell(order);
				}
			}

			public void RefreshSelectState(int orderID)
			{
				// The check is shown only on a match; for example, with cells 0, 1 and 2, calling
				// with 1 shows it on cell 1 alone. m_objSelect must be assigned, since it is used
				// without a null check.
				CTools.SetActive (m_objSelect.gameObject, orderID == order);
			}
		}
	}
	
	
	
}
