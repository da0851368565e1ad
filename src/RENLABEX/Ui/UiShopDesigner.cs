/*
 * Drives a shop window. After the window finishes showing, it asks the shop logic for the shop
 * list and subscribes to the logic's menu, list and item-update events. The menu event fills the
 * type popup, choosing a type builds sub-type toggles, and clicking a sub-type requests that
 * sub-type's items. The list event then rebuilds the item panels and selects the remembered one,
 * and clicking an item panel fills the nested detail view with icon, stock limit, prices and a
 * quantity setter. The buy button sends the detail's item and quantity to the logic, and the
 * item-update event re-renders every item panel and the detail; TypeIndex, SubTypeIndex and
 * ItemIndex on the logic carry the selection across these rebuilds.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{    
	[BomberUiPanelEditor]
	public class UiShopDesigner : NGUIDesignerBase 
	{
		[Serializable]
		public class UiShopItemDetial
		{
			[SerializeField]
			[Tooltip("物品Icon")]
			public UISprite m_uiSpriteIcon;
			
			[SerializeField]
			[Tooltip("物品品质")]
			public UISprite m_uiSpriteQuailty;
			
			[SerializeField]
			[Tooltip("物品名字")]
			public UILabel m_uiLabelName;

			[SerializeField]
			[Tooltip("库存类型")]
			public UILabel m_uiLabelTotalType;

			[SerializeField]
			[Tooltip("库存数量")]
			public UILabel m_uiLabelTotalNum;

			[SerializeField]
			[Tooltip("物品分类")]
			public UiEquipSmallTipsPanel m_aSmallTips;
			
			[SerializeField]
			[Tooltip("物品描述")]
			public UILabel m_uiLabelDesc;

			[SerializeField]
			[Tooltip("降价的开关")]
			public GameObject m_objPrice;

			[SerializeField]
			[Tooltip("降价的价钱")]
			public UILabel m_uiLabelPrice;
			
			[SerializeField]
			[Tooltip("不打折的开关")]
			public GameObject m_objDiscountPrice;
			
			[SerializeField]
			[Tooltip("不打折的价钱")]
			public UILabel m_uiLabelDiscountPrice;
			
			[SerializeField]
			[Tooltip("打折的开关")]
			public GameObject m_objDiscount;

			[SerializeField]
			[Tooltip("打折的价钱")]
			public UILabel m_uiLabelDiscount;
			
			[SerializeField]
			[Tooltip("打折的table")]
			public UITable m_uiTablePrice;
			
			[SerializeField]
			[Tooltip("修改数量")]
			public UiValueSetter m_aValueSetter;

			[SerializeField]
			[Tooltip("实际花费")]
			public UILabel m_uiLabelTotalPrice;

			[SerializeField]
			[Tooltip("物品描述和类型table")]
			public UITable m_uiShopRightTable;

			[SerializeField]
			[Tooltip("星星评级")]
			public UiEquipStarPanel m_uiEquipStarPanel;

			[SerializeField]
			[Tooltip("描述信息")]
			public UiEquipmentPropListPanel m_aDetailListPanel;

			[SerializeField]
			[Tooltip("商城古玉icon")]
			RenlabexUISprite m_uiSpriteJadeIcon;

			[SerializeField]
			[Header("战力Obj")]
			public GameObject m_FightingValueObj;
			
			[SerializeField]
			[Tooltip("最大按钮")]
			GameObject m_objMaxBtn;
			
			/// <summary>
			/// Item currently shown, stored before the validity checks, so ShopItemInfo and the
			/// click handlers always see the latest value, including null.
			/// </summary>
			private CShopItemInfo m_aShopItemInfo;
			
			/// <summary>
			/// Assigned only after the item passes the checks in Setup; OnClickMaxBtn returns early
			/// while it is still null.
			/// </summary>
			private UiShopLogic m_iUiLogic;
			
			public CShopItemInfo ShopItemInfo
			{
				get
				{
					return m_aShopItemInfo;
				}
			}

			/// <summary>
			/// Also called again with the same item after a purchase, so every widget is rewritten
			/// from the item's current values rather than built once.
			/// </summary>
			public void Setup(NGUIPanelBase aPanel, UiShopLogic aUiLogic, CShopItemInfo aShopItemInfo)
			{
				m_aShopItemInfo = aShopItemInfo;
				
				// With missing item or shop data nothing is redrawn, so the widgets keep whatever
				// the previous item put there.
				if (aShopItemInfo == null || aShopItemInfo.aItemData == null || aShopItemInfo.aShopData == null)
				{
					return;
				}

				m_iUiLogic = aUiLogic;

				if (m_uiSpriteIcon != null)
				{
					aPanel.SetIcon(m_uiSpriteIcon, aShopItemInfo.aItemData.icon);
				}

				if (m_uiSpriteQuailty != null)
				{
					aPanel.SetQualityIcon(m_uiSpriteQuailty, aShopItemInfo.aItemData.quality);	
				}

				if (m_uiSpriteJadeIcon != null)
				{
                    aPanel.SetIcon(m_uiSpriteJadeIcon, 91201283);
				}

				if (m_uiLabelName != null && aShopItemInfo.aItemData.name != null)
				{
                    m_uiLabelName.text = TxtData.GetItemNameFormatedByQuality(aShopItemInfo.aItemData.quality, aShopItemInfo.aItemData.name);
				}

				if (m_uiEquipStarPanel != null)
				{
					// Stars appear only for equipment, set with 0 and the equipment's
					// upgrade_max_level; other item types hide the star panel.
					if (aShopItemInfo.aItemData.type == (int)E_MainType.Equipment)
					{
						m_uiEquipStarPanel.gameObject.SetActive(true);

						if (aShopItemInfo.aItemData.equip != null)
						{
							m_uiEquipStarPanel.SetStar(0, aShopItemInfo.aItemData.equip.upgrade_max_level);
						}
					}
					else
					{
						m_uiEquipStarPanel.gameObject.SetActive(false);
					}
				}

				if(m_FightingValueObj != null)
				{
					if(aShopItemInfo.aItemData.type == (int)E_MainType.Equipment)
					{			
						CommonDesigner.SetObjectVisable(m_FightingValueObj,true);
					}
					else
					{
						CommonDesigner.SetObjectVisable(m_FightingValueObj,false);			
					}	
				}

				String strLimit = String.Empty;
				int nLimit = 0;
				E_ShopLimitType eBuyLimit = E_ShopLimitType.None;
				// The limit kind picks the caption for the stock label, while the count is shown
				// only when non-negative, so a negative count leaves the number blank.
				aShopItemInfo.GetShopLimit(out eBuyLimit, out nLimit);
				if (eBuyLimit == E_ShopLimitType.None)
				{
                    strLimit = CTools.GetTextByStrID(90090286);
				}
				else if(eBuyLimit == E_ShopLimitType.DayLimit)
				{
					//剩余可购买几个
                    strLimit = CTools.GetTextByStrID(90090282);
				}
				else
				{
					//可购买几个
					strLimit = CTools.GetTextByStrID(90090283);
				}

				if (m_uiLabelTotalType != null)
				{
					m_uiLabelTotalType.text = strLimit;
				}
				if (m_uiLabelTotalNum != null)
				{
					if(nLimit >= 0 )
					{
						m_uiLabelTotalNum.text = nLimit.ToString();
					}
					else
					{
						m_uiLabelTotalNum.text = String.Empty;
					}
				}

				if (m_aSmallTips != null)
				{
					CNormalItemInfo aItemInfo = new CNormalItemInfo(aShopItemInfo.aItemData.iId, true, 0);

					m_aSmallTips.SetupTips(aUiLogic.MoudlePlay, aItemInfo);
				}
				if (m_uiLabelDesc != null)
				{
					String strDesc = String.Empty;
					if (aShopItemInfo.aItemData.desc != null)
					{
						strDesc = aShopItemInfo.aItemData.desc;
					}
					m_uiLabelDesc.text = strDesc;
				}

				// A discounted item shows all three price groups: nPrice as the original,
				// nDisCountPrice as the reduced price, and GetDiscount's value. Otherwise only the
				// plain price group stays visible, and it receives nPrice.
				if (aShopItemInfo.bIsDiscount)
				{
					//打折
					if (m_objPrice != null)
					{
						m_objPrice.SetActive(true);
					}
					if (m_objDiscountPrice != null)
					{
						m_objDiscountPrice.SetActive(true);
					}
					if (m_objDiscount != null)
					{
						m_objDiscount.SetActive(true);
					}

					if (m_uiLabelPrice != null)
					{
						m_uiLabelPrice.text = aShopItemInfo.nPrice.ToString();	
					}
					if (m_uiLabelDiscountPrice != null)
					{
						m_uiLabelDiscountPrice.text = aShopItemInfo.nDisCountPrice.ToString();
					}
					if (m_uiLabelDiscount != null)
					{
						m_uiLabelDiscount.text = aShopItemInfo.GetDiscount().ToString();
					}	
				}
				else
				{
					if (m_objPrice != null)
					{
						m_objPrice.SetActive(false);
					}
					if (m_objDiscountPrice != null)
					{
						m_objDiscountPrice.SetActive(true);
					}
					if (m_objDiscount != null)
					{
						m_objDiscount.SetActive(false);
					}
					
					if (m_uiLabelDiscountPrice != null)
					{
						m_uiLabelDiscountPrice.text = aShopItemInfo.nPrice.ToString();
					}
				}

				// Re-laid out after the groups are toggled, so the table spaces only the active
				// price groups.
				if (m_uiTablePrice != null)
				{
					m_uiTablePrice.Reposition();	
				}

				if (m_aValueSetter != null)
				{
					aShopItemInfo.GetShopLimit(out eBuyLimit, out nLimit);

					// With no limit the range is 1 to 999999. With a limit, the maximum is the
					// limit count and the minimum is the smaller of that count and 1. For example,
					// a day limit with 3 left gives 1 to 3, and a count of 0 gives 0 to 0.
					int nMin = 1;
					int nMax = 999999;
					if (eBuyLimit != E_ShopLimitType.None)
					{
						nMin = Math.Min(nLimit, 1);
						nMax = nLimit;
					}

					bool bOverTotal = false;
					// A stock count other than -1 that is below the current maximum lowers it, and
					// bOverTotal records that stock rather than the purchase limit set the cap.
					// For example, a limit of 5 with stock 2 gives a maximum of 2 and bOverTotal
					// true.
					if (aShopItemInfo.nTotalNumber != -1 && aShopItemInfo.nTotalNumber < nMax)
					{
						nMax = aShopItemInfo.nTotalNumber;
						bOverTotal = true;
					}
					
					// Assigned rather than added, so calling Setup again replaces the previous
					// item's handler. It disables the reduce button at or below nMin and shows the
					// value times nDisCountPrice, for example 3 times 20 gives 60.
					m_aValueSetter.EventValueChanged = delegate(int nValue)
						{
							if (m_aShopItemInfo == null)
							{
								return;
							}

							if (nValue <= nMin)
							{
								m_aValueSetter.SetReduceBtn(false);
							}
							else
							{
								m_aValueSetter.SetReduceBtn(true);
							}
						
							if (m_uiLabelTotalPrice != null)
							{
								m_uiLabelTotalPrice.text = (nValue * m_aShopItemInfo.nDisCountPrice).ToString();
							}

						};
					// The starting value is the smaller of 1 and nMax, so it is 0 only when the
					// maximum is 0. When the callback reports the upper side, a stock notice is
					// shown if stock set the cap, otherwise a day-limit or total-limit notice; an
					// item with no limit type gets no notice.
					m_aValueSetter.Init(Math.Min(1, nMax), nMin, nMax, false, delegate(bool bIsUpper)
						{
							if (bIsUpper)
							{
								if (!bOverTotal)
								{
									if (eBuyLimit == E_ShopLimitType.DayLimit)
									{
										// 超过每天限购数量
										aUiLogic.MoudlePlay.ShowNotice(90090222);
									}
									else if (eBuyLimit == E_ShopLimitType.TotalLimit)
									{
										// 超过总限购数量
										aUiLogic.MoudlePlay.ShowNotice(90090223);
									}
								}
								else
								{
									// 超出店面库存
									aUiLogic.MoudlePlay.ShowNotice(90090224);
								}
							}
						});
				}
				
				if (m_uiShopRightTable != null)
				{
					m_uiShopRightTable.Reposition();

					// The detail list panel is looked up among the table's children once if
					// unassigned, then cached in the field for later calls.
					if (m_aDetailListPanel == null)
					{
						m_aDetailListPanel = m_uiShopRightTable.GetComponentInChildren<UiEquipmentPropListPanel>();
					}

					if (m_aDetailListPanel != null)
					{
						m_aDetailListPanel.UpdatePosition();
					}
				}

				if (m_objMaxBtn != null)
				{
					ToolsForUI.AddClickEvent(m_objMaxBtn.gameObject, OnClickMaxBtn);
				}
			}

			/// <summary>
			/// Sets the quantity to the most the player can afford. It starts from the stock count,
			/// or from the item's num_limited when stock is -1, and treats 0 as 1. If that many
			/// would cost more than the player's count of item 50000003, money is divided by
			/// nDisCountPrice. For example, stock 10 at price 30 with 100 owned costs 300, so the
			/// value becomes 100 / 30 = 3.
			/// </summary>
			private void OnClickMaxBtn(GameObject go)
			{
				if (m_aShopItemInfo == null || m_iUiLogic == null || m_aValueSetter == null)
				{
					return;
				}
				int nHasMoney = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000003, true);

				int nLimit = 0;
				E_ShopLimitType eShopLimit = E_ShopLimitType.None;
				m_aShopItemInfo.GetShopLimit(out eShopLimit, out nLimit);//可购买的数量
				if (m_aShopItemInfo.nTotalNumber == -1) //数量限制
				{
					nLimit = m_aShopItemInfo.aItemData.num_limited;//商品的总数量
				}
				else
				{
					nLimit = m_aShopItemInfo.nTotalNumber;
				}

				if (nLimit == 0)
				{
					nLimit = 1;
				}

				int nPrice = 0;
				if (m_aShopItemInfo.bIsDiscount)
				{
					nPrice = m_aShopItemInfo.nDisCountPrice;
				}
				else
				{
					nPrice = m_aShopItemInfo.nPrice;
				}

				int nTotalPrice = nLimit * nPrice;
				if (nHasMoney < nTotalPrice)
				{
					nLimit = nHasMoney / m_aShopItemInfo.nDisCountPrice;
				}
				m_aValueSetter.Value = nLimit;
			}

			/// <summary>
			/// Quantity passed to Buy; 0 when no value setter is assigned.
			/// </summary>
			public int ValueCount
			{
				get
				{
					if (m_aValueSetter == null)
					{
						return 0;
					}
					return m_aValueSetter.Value;
				}
			}
		}

		[UnityEngine.Tooltip("商品列表")]
		public UITable m_uiTableItems;
		public UIScrollView m_uiScrollView;
		public UITable m_uiTableSubTypes;
		public UIScrollView m_uiScrollViewSubTypes;
		public LiteExtra.RENLABEXPopupList m_aPopupList;
		public UiShopItemDetial m_aShopItemDetial;
		
		private UiShopLogic m_iUiLogic; 
		/// <summary>
		/// Sub-type toggle panels owned by this designer, rebuilt on every type selection and
		/// cleared through ToolsForUI.ClearPanelList.
		/// </summary>
		private List<UiShopSubTypePanel> m_ltMultiLists = new List<UiShopSubTypePanel>();
		/// <summary>
		/// Item panels built for the current sub-type, released and removed in ReleaseShopItemList.
		/// </summary>
		private List<UiShopItemPanel> m_ltShopItems =  new List<UiShopItemPanel>();

		public override void Init()
		{
			base.Init();

			// Null when the window's logic is not a UiShopLogic; Release and ShowFinished check
			// for that.
			m_iUiLogic = UiLogic as UiShopLogic;
		}
		
		public override void Release()
		{
			// Unsubscribes before panels are torn down, so no logic event reaches released panels;
			// these three handlers pair with the subscriptions in ShowFinished.
			if (m_iUiLogic != null)
			{
				m_iUiLogic.EventShopMenuUpdate -= SetupTypeList;
				m_iUiLogic.EventShopListUpdate -= RefreshSelectShopItems;
				m_iUiLogic.EventShopItemUpdate -= OnAfterBuy;
			}
			
			ToolsForUI.ClearPanelList(ref m_ltMultiLists, m_iUiLogic);

			if (m_aPopupList)
			{
				m_aPopupList.Clear();
			}

			ReleaseShopItemList();

			base.Release();
		}

		public override void ShowFinished()
		{
			base.ShowFinished();

			if (m_iUiLogic != null)
			{
				m_iUiLogic.RequestShopList();
				m_iUiLogic.EventShopMenuUpdate += SetupTypeList;
				m_iUiLogic.EventShopListUpdate += RefreshSelectShopItems;
				//购买成功直接刷新当前列表
				m_iUiLogic.EventShopItemUpdate += OnAfterBuy;
			}
		}
		
		/// <summary>
		/// 设置类型列表
		/// </summary>
		private void SetupTypeList()
		{
			if (m_aPopupList)
			{
				// Fills the popup from dicShopMenuList with OnSelectType as its selection
				// callback; ChangeShopItem then reselects the stored TypeIndex, restoring the
				// earlier choice after a menu refresh.
				UiShopTypeListHelper.SetupTypeList(m_iUiLogic.dicShopMenuList, m_aPopupList, OnSelectType);
			}
			ChangeShopItem();
		}
		
		/// <summary>
		/// 选择类型
		/// </summary>
		private void OnSelectType()
		{
			// Indices are reset only when the type actually changes, so reselecting the same type
			// keeps the stored sub-type and item selection.
			if (m_aPopupList != null && m_iUiLogic.TypeIndex != m_aPopupList.index)
			{
				m_iUiLogic.TypeIndex = m_aPopupList.index;
				m_iUiLogic.SubTypeIndex = 0;
				m_iUiLogic.ItemIndex = 0;
			}

			ToolsForUI.ClearPanelList(ref m_ltMultiLists, m_iUiLogic);
			if (m_aPopupList && m_uiTableSubTypes)
			{
				m_ltMultiLists = new List<UiShopSubTypePanel>();
				// The popup's selected data is cast to a key with a list of ints and turned into a
				// fresh set of sub-type panels under the sub-type table.
				UiShopTypeListHelper.SetSubTypeList(m_ltMultiLists, (KeyValuePair<int, List<int>>)m_aPopupList.data, m_iUiLogic, m_uiTableSubTypes.transform, OnSubTypeSelected);
				m_uiTableSubTypes.Reposition();
				if (m_uiScrollViewSubTypes)
				{
					m_uiScrollViewSubTypes.ResetPosition();
				}
				if (m_ltMultiLists.Count > 0)
				{
					// Clicks the sub-type at the stored SubTypeIndex, which reaches
					// OnSubTypeSelected and requests that sub-type's items.
					m_ltMultiLists[m_iUiLogic.SubTypeIndex].ClickToggle();
				}
			}
		}

		/// <summary>
		/// Each panel is released and its GameObject removed through UiLogic before the list is
		/// emptied, so no panel outlives the list.
		/// </summary>
		private void ReleaseShopItemList()
		{
			if (m_ltShopItems != null)
			{
				UiShopItemPanel aShopItemPanel = null;
				for (int i =0; i <m_ltShopItems.Count; ++i)
				{
					aShopItemPanel = m_ltShopItems[i];
					if (aShopItemPanel != null)
					{
						aShopItemPanel.Release();
						UiLogic.RemovePanel(aShopItemPanel.gameObject);
					}	
				}
				
				m_ltShopItems.Clear();
			}
		}
		
		private void OnSubTypeSelected(int _nType, int _SubType)
		{
			m_iUiLogic.RequestShopItemsByType(_nType, _SubType);
		}

		/// <summary>
		/// Rebuilds the item list for one type and sub-type. A null or empty result leaves the list
		/// empty, and entries that are not CShopItemInfo are skipped. If loading a prefab returns
		/// null, the method stops and skips selection and layout for the rest.
		/// </summary>
		private void RefreshSelectShopItems(int _nType, int _nSubType)
		{
			ReleaseShopItemList();
			
			CShopItemInfo aShopItemInfo = null;
			List<CShopItemInfoBase> ltShopItems = m_iUiLogic.GetShopItemsByType(_nType, _nSubType);
			if (ltShopItems == null || ltShopItems.Count == 0)
			{
				return;
			}

			for (int i = 0; i < ltShopItems.Count; ++i)
			{
				aShopItemInfo = ltShopItems[i] as CShopItemInfo;

				if (aShopItemInfo != null)
				{
					GameObject aItemPrefab = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ShopWindow/ShopWindow_itemSelectModel.prefab", m_uiTableItems.transform);
					if (aItemPrefab == null)
					{
						return;
					}

					UiShopItemPanel aShopItemPanel = aItemPrefab.GetComponent<UiShopItemPanel>();
					if (aShopItemPanel == null)
					{
						// A prefab without the panel component is logged and destroyed, and the
						// loop moves on to the next item.
						BLog.E(this, "XYZ:aShopItemPanel == null");
						GameObject.Destroy(aItemPrefab);
						continue;
					}
					
					aShopItemPanel.Init();

					// Each panel's toggle click reports its item to OnItemClick, which fills the
					// detail view.
					aShopItemPanel.EventToggleClick += OnItemClick;
					aShopItemPanel.Setup(aShopItemInfo, 0);
					
					m_ltShopItems.Add(aShopItemPanel);
				}
			}
			
			// The remembered ItemIndex is selected only when it lies within the rebuilt list.
			if (m_ltShopItems != null && m_ltShopItems.Count > m_iUiLogic.ItemIndex)
			{
				m_ltShopItems[m_iUiLogic.ItemIndex].Set(true);
			}

			if (m_uiTableItems != null)
			{
				m_uiTableItems.Reposition();
			}
			
			if (m_uiScrollView != null)
			{
				m_uiScrollView.ResetPosition();
			}
		}
		
		private void OnItemClick(CShopItemInfoBase aShopItemInfo)
		{	
			if (m_aShopItemDetial != null)
			{
				// An item that is not a CShopItemInfo reaches Setup as null, which stores null and
				// redraws nothing.
				m_aShopItemDetial.Setup(this, m_iUiLogic, aShopItemInfo as CShopItemInfo);
			}
		}
		
		/// <summary>
		/// 刷新的CShopItemInfo实例
		/// </summary>
		private void RefreshShopItems()
		{
			UiShopItemPanel aShopItemPanel = null;
			for (int i = 0; i < m_ltShopItems.Count; ++i)
			{
				aShopItemPanel = m_ltShopItems[i];
				if (aShopItemPanel != null)
				{
					aShopItemPanel.ReSetup();
				}
			}

			if (m_aShopItemDetial != null)
			{
				m_aShopItemDetial.Setup(this, m_iUiLogic, m_aShopItemDetial.ShopItemInfo);
			}
		}
		
		/// <summary>
		/// 购买后触发
		/// </summary>
		private void OnAfterBuy()
		{
			RefreshShopItems();
		}

		//切换商城的类型
		private void ChangeShopItem()
		{
			if (m_aPopupList != null)
			{
				m_aPopupList.DirectSelect(m_iUiLogic.TypeIndex);
			}
		}
		
		private void OnSelectSubType(object iTarget)
		{
			// Clicks the stored sub-type only when SubTypeIndex lies within the current toggle
			// list.
			if(m_ltMultiLists.Count > m_iUiLogic.SubTypeIndex )
			{
				m_ltMultiLists[m_iUiLogic.SubTypeIndex].ClickToggle();
			}
		}

		/// <summary>
		/// 购买按钮点击
		/// </summary>
		[BomberUiMethodEditor]
		public void OnBuyBtnClick()
		{
			// Sends the detail's current item and quantity; with no value setter the quantity is
			// 0.
			if (m_aShopItemDetial != null)
			{
				(UiLogic as UiShopLogic).Buy(m_aShopItemDetial.ShopItemInfo, m_aShopItemDetial.ValueCount);
			}
		}
	}

}
