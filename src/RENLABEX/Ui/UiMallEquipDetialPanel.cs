/*
 * Shows the details of a single equipment item in the mall and lets the player sell it. Init
 * passes the shared UiLogic to the head-info and property-list subpanels. Setup stores the item
 * and fills both subpanels and the price label, which shows the model data's sell value. Sale
 * sells one unit of the stored item, and Release clears that item and the subpanels' logic.
 */
namespace RENLABEX.Ui
{
	using Game;
	using UnityEngine;
	using Data;
	using LiteExtra;

	[BomberUiPanelEditor]
	public class UiMallEquipDetialPanel : NGUIPanelBase
	{
		public UiItemHeadInfoPanel m_aUiItemHeadInfoPanel;
		public UiEquipmentPropListPanel m_aUiEquipmentPropListPanel;
		public UILabel m_uiLabelPrice;

		private UiMallLogic m_aUiMallLogic;
		private CEquipItemInfo m_aEquipItemInfo;

		public override void Init()
		{
			base.Init();
			m_aUiMallLogic = UiLogic as UiMallLogic;

			if(m_aUiItemHeadInfoPanel != null)
			{
				m_aUiItemHeadInfoPanel.UiLogic = UiLogic;
			}

			if(m_aUiEquipmentPropListPanel != null)
			{
				m_aUiEquipmentPropListPanel.UiLogic = UiLogic;
			}
		}

		public override void Release()
		{
			m_aEquipItemInfo = null;

			if(m_aUiItemHeadInfoPanel != null)
			{
				m_aUiItemHeadInfoPanel.UiLogic = null;
			}

			if(m_aUiEquipmentPropListPanel != null)
			{
				m_aUiEquipmentPropListPanel.UiLogic = null;
			}

			base.Release();
		}

		public void Setup(CEquipItemInfo aEquipItemInfo)
		{
			// If any link in this chain is missing, Setup returns without changes and the
			// previously stored item is kept for Sale.
			if(m_aUiMallLogic == null || m_aUiMallLogic.MoudlePlay == null || m_aUiMallLogic.MoudlePlay.ItemLogic == null || aEquipItemInfo == null || aEquipItemInfo.aModelData == null)
			{
				return;
			}

			m_aEquipItemInfo = aEquipItemInfo;

			if(m_aUiItemHeadInfoPanel != null)
			{
				m_aUiItemHeadInfoPanel.UiLogic = UiLogic;
				m_aUiItemHeadInfoPanel.Init();
				// The subpanels are initialized again here on every Setup, not only in Init.
				m_aUiItemHeadInfoPanel.Setup(m_aUiMallLogic.MoudlePlay, aEquipItemInfo, true, null);
			}

			if(m_uiLabelPrice != null)
			{
				m_uiLabelPrice.text = aEquipItemInfo.aModelData.sell.ToString();
			}

			if(m_aUiEquipmentPropListPanel != null)
			{
				m_aUiEquipmentPropListPanel.UiLogic = UiLogic;
				m_aUiEquipmentPropListPanel.Init();
				m_aUiEquipmentPropListPanel.Setup(m_aUiMallLogic.MoudlePlay.ItemLogic, aEquipItemInfo, OnLongPressProp, false, false);
			}
		}

		private void OnLongPressProp(bool bShow, CEquipItemPropInfo aInfo)
		{
			// A long press on a property id that is not in the PropertyData table does nothing,
			// both when showing and when hiding.
			if(AData<PropertyData>.Dict.ContainsKey(aInfo.nPropId))
			{
				if(bShow)
				{
					m_aUiMallLogic.MoudlePlay.LogicUi.ShowRoleInfoAttrDesc(AData<PropertyData>.Dict[aInfo.nPropId], UICamera.lastWorldPosition);
				}
				else
				{
					m_aUiMallLogic.MoudlePlay.LogicUi.HideRoleInfoAttrDesc();
				}
			}
		}

		#region ---- ui button event
		[BomberUiMethodEditor]
		public void Sale()
		{
			if (m_aUiMallLogic != null)
			{
				// A quantity of 1 is always sold, using whatever item the last successful Setup
				// stored.
				m_aUiMallLogic.Sell(m_aEquipItemInfo, 1);
			}
		}
		#endregion
	}
}
