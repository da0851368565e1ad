/*
 * Builds the collection list. One item panel is made from a prefab for each entry of the logic's
 * ConllectItemDataList, and item details appear in a tips area. Init builds the list with index 0
 * preselected. A click deselects the previous panel and opens UiItemTipsLogic for the data entry
 * at the clicked index. Release clears the created objects through the logic.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui {
	public class UiCollectItemsDesigner : NGUIDesignerBase
	{
		[SerializeField, Tooltip("物品Table")]
		private UITable m_uiItemParTable = null;

		[SerializeField ,Tooltip("物品的挂点")]
		private Transform m_uiItemPar = null;

		[SerializeField ,Tooltip("滑动条")]
		private UIScrollView m_uiScrollview = null;

		[SerializeField, Tooltip("物品信息挂点")]
		private UITable m_itemParam = null;

		/// <summary>
		/// Holds the created panel objects in creation order. OnClickItem looks up a clicked index
		/// in this list and in ConllectItemDataList.
		/// </summary>
		private List<GameObject> ltItemInfo;
		private UiCollectItemsLogic m_uiLogic;
		/// <summary>
		/// The currently highlighted panel, cleared with RepealSelect when another is clicked.
		/// </summary>
		private UiCollectItemInfoPanel m_selectPanel;
		/// <summary>
		/// Created on the first click and reused after that. Each new item closes its previous
		/// tips.
		/// </summary>
		private UiItemTipsLogic m_itemParamLogic;

		public override void Init ()
		{
			// The list is built before base Init runs, with the first item selected.
			m_uiLogic = (UiLogic as UiCollectItemsLogic);
			if (m_uiLogic != null) {
				SetUp (m_uiLogic.ConllectItemDataList, 0);
			}
			base.Init ();
		}

		public override void ShowFinished ()
		{
			base.ShowFinished ();
		}
		public override void Release ()
		{
			if (m_uiLogic != null) {
				ToolsForUI.ClearObjList (ref ltItemInfo,m_uiLogic);
			}
			base.Release ();
		}

		/// <summary>
		/// 设置界面数据
		/// </summary>
		/// <param name="ltData"></param>
		/// <param name="index"></param>
		private void SetUp(List<ItemBaseData> ltData, int index = -1) {
			if (ltData == null) {
				return;
			}
			if (m_uiItemPar != null) {

				//清除物品
				ToolsForUI.ClearObjList (ref ltItemInfo, m_uiLogic);

				//创建pool
				ltItemInfo = new List<GameObject> ();
				GameObject objCreate = null;
				UiCollectItemInfoPanel uiinfo = null;
				UiCollectItemInfoPanel uiinfoSelect = null;

				//循环创建info列表
				for (int i = 0; i < ltData.Count; i++) {
					// Instances are parented to the table's transform, while m_uiItemPar only
					// decides whether items are built at all.
					objCreate = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_TipsWindow/TipsListWindow_ItemModel.prefab", m_uiItemParTable.transform);

					if (objCreate != null) {
						uiinfo = objCreate.GetComponent<UiCollectItemInfoPanel> ();
						if (uiinfo != null) {
							uiinfo.SetUp (i, ltData [i],m_uiLogic);
							uiinfo.EventOnClickBtn = OnClickItem;
						  if(index == i){
							    uiinfoSelect = uiinfo;
							}
						}
						ltItemInfo.Add (objCreate);
					}
				}
			   // Selection is applied after all panels exist, through the panel's own click path,
			   // so its highlight turns on and the tips open for that index. The default index of
			   // -1 matches no item, so nothing is selected.
			   if(uiinfoSelect != null){
					uiinfoSelect.OnClickItem (gameObject);
				}
			}
			if (m_uiItemParTable != null) {
				m_uiItemParTable.Reposition ();
			}
			if (m_uiScrollview != null) {
				m_uiScrollview.ResetPosition ();
			}
		}

		/// <summary>
		/// 点击事件
		/// </summary>
		/// <param name="Index"></param>
		private void OnClickItem(int Index) {
			// Index == Count is rejected here, since the lookup below would throw on it.
			if (Index >= ltItemInfo.Count || Index < 0) {
				return;
			}
			// The old highlight is cleared first. The clicked panel has already turned its own
			// highlight on before raising this event.
			if (m_selectPanel != null) {
				m_selectPanel.RepealSelect ();
			}
			m_selectPanel = ltItemInfo [Index].GetComponent<UiCollectItemInfoPanel>();
			InitItemParam (m_uiLogic.ConllectItemDataList[Index]);
		}

		/// <summary>
		/// 处理道具界面
		/// </summary>
		private void InitItemParam(ItemBaseData data){
			if (m_itemParam == null) {
				return;
			}
			if (m_itemParamLogic == null) {
				m_itemParamLogic = new UiItemTipsLogic (m_uiLogic.MoudlePlay);
			} else {
				m_itemParamLogic.Close ();
			}
			// RefreshItemTips removes itself on its first call, so each open leaves one
			// subscription behind until the tips finish initialising.
			m_itemParamLogic.EventInited += RefreshItemTips;
			m_itemParamLogic.OpenWithItemData (data, m_uiLogic, m_itemParam.transform,false,true,false,false,1); 
		}

		/// <summary>
		/// 刷新
		/// </summary>
		/// <param name="logic"></param>
		private void RefreshItemTips(BomberUiLogicBase logic){
			m_itemParamLogic.EventInited -= RefreshItemTips;
			if (m_itemParam != null) {
				// The tips table is repositioned once the tips content exists, so its layout
				// reflects the loaded item.
				m_itemParam.Reposition ();
			}
		}
	}
}
