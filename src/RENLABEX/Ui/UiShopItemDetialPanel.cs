/*
 * Fills a shop item detail panel from a CShopItemInfo: icon, quality, name, purchase limit labels,
 * description, a price layout that differs for discounted items, and a quantity setter whose range
 * comes from the purchase limit and the stock. Setup stores the item, resolves the play module and
 * binds the button handlers, so it must run before any button is used. SetUpFromBattleShop wraps
 * Setup and records a shop type and a currency item; when the shop type is nonzero, Buy and Max
 * use the battle-shop path and that currency. The handlers read the stored item and the setter's
 * current value, and Release clears the battle-shop fields.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 商店物品显示详情
    /// </summary>
    public class UiShopItemDetialPanel : NGUIPanelBase
	{

		#region member field
		/// <summary>
		/// 物品Icon
		/// </summary>
		[SerializeField, Tooltip("物品Icon")]
		public UISprite m_uiSpriteIcon;
		/// <summary>
		/// 物品品质
		/// </summary>
		[SerializeField, Tooltip("物品品质")]
		public UISprite m_uiSpriteQuailty;
		/// <summary>
		/// 物品名字
		/// </summary>
		[SerializeField, Tooltip("物品名字")]
		public UILabel m_uiLabelName;
		/// <summary>
		/// 库存类型
		/// </summary>
		[SerializeField, Tooltip("库存类型")]
		public UILabel m_uiLabelTotalType;
		/// <summary>
		/// 库存数量
		/// </summary>
		[SerializeField, Tooltip("库存数量")]
		public UILabel m_uiLabelTotalNum;
		/// <summary>
		/// 物品分类
		/// </summary>
		[SerializeField, Tooltip("物品分类")]
		public UiEquipSmallTipsPanel m_aSmallTips;
		/// <summary>
		/// 物品描述
		/// </summary>
		[SerializeField, Tooltip("物品描述")]
		public UILabel m_uiLabelDesc;

		/// <summary>
		/// 降价的开关
		/// </summary>
		[SerializeField, Tooltip("降价的开关")]
		public GameObject m_objPrice;
		/// <summary>
		/// 降价的价钱
		/// </summary>
		[SerializeField, Tooltip("降价的价钱")]
		public UILabel m_uiLabelPrice;
		/// <summary>
		/// 不打折的开关
		/// </summary>
		[SerializeField, Tooltip("不打折的开关")]
		public GameObject m_objDiscountPrice;
		/// <summary>
		/// 不打折的价钱
		/// </summary>
		[SerializeField, Tooltip("不打折的价钱")]
		public UILabel m_uiLabelDiscountPrice;
		/// <summary>
		/// 打折的开关
		/// </summary>
		[SerializeField, Tooltip("打折的开关")]
		public GameObject m_objDiscount;
		/// <summary>
		/// 打折的价钱
		/// </summary>
		[SerializeField, Tooltip("打折的价钱")]
		public UILabel m_uiLabelDiscount;
		/// <summary>
		/// 打折的table
		/// </summary>
		[SerializeField, Tooltip("打折的table")]
		public UITable m_uiTablePrice;

		/// <summary>
		/// 修改数量
		/// </summary>
		[SerializeField, Tooltip("修改数量")]
		public UiValueSetter m_aValueSetter;
		/// <summary>
		/// 实际花费
		/// </summary>
		[SerializeField, Tooltip("实际花费")]
		public UILabel m_uiLabelTotalPrice;

		/// <summary>
		/// 物品描述和类型table
		/// </summary>
		[SerializeField, Tooltip("物品描述和类型table")]
		public UITable m_uiShopRightTable;

		/// <summary>
		/// 星星评级
		/// </summary>
		[SerializeField, Tooltip("星星评级")]
		public UiEquipStarPanel m_uiEquipStarPanel;
		/// <summary>
		/// 描述信息
		/// </summary>
		[SerializeField, Tooltip("描述信息")]
		public UiEquipmentPropListPanel m_aDetailListPanel;

		/// <summary>
		/// 商城古玉icon
		/// </summary>
		[SerializeField, Tooltip("商城古玉icon")]
		private RenlabexUISprite m_uiSpriteJadeIcon;

		/// <summary>
		/// 战力Obj
		/// </summary>
		[SerializeField, Header("战力Obj")]
		public GameObject m_FightingValueObj;

		/// <summary>
		/// 最大按钮
		/// </summary>
		[SerializeField, Tooltip("最大按钮")]
		private GameObject m_objMaxBtn;

		/// <summary>
		/// 赠送按钮
		/// </summary>
		[SerializeField, Tooltip("赠送按钮"), Header("新增")]
		private GameObject m_BtnGiveAway;

		/// <summary>
		/// 购买按钮
		/// </summary>
		[SerializeField, Tooltip("购买按钮")]
		private GameObject m_BtnBuy;

		/// <summary>
		/// 展示按钮
		/// </summary>
		[SerializeField, Tooltip("展示按钮")]
		private GameObject m_BtnShow;

		/// <summary>
		/// 购物信息
		/// </summary>
		private CShopItemInfo m_aShopItemInfo;
		/// <summary>
		/// 商店类型
		/// </summary>
		private int m_nBattleShopType;
		/// <summary>
		/// 购买所需的货币IID
		/// </summary>
		private int m_nMoneyItemId;

		/// <summary>
		/// 逻辑层
		/// </summary>
		private RENLABEX.Game.CMoudlePlay aMoudlePlay;
		#endregion


		#region method
		/// <summary>
		/// 购物信息
		/// </summary>
		public CShopItemInfo ShopItemInfo { get { return m_aShopItemInfo; } }

		public override void Release()
		{
			// Both fields are cleared because OnClickBuy and OnClickMaxBtn switch to the
			// battle-shop path whenever the shop type is nonzero; a reused panel opened later
			// through Setup alone would otherwise keep buying with the old currency.
			m_nBattleShopType = 0;
			m_nMoneyItemId = 0;

			base.Release();
		}

		/// <summary>
		/// 打开战斗中随身商城
		/// </summary>
		/// <param name="aUiLogic">UiLogic</param>
		/// <param name="aShopItemInfo">数据</param>
		/// <param name="callback">展示回调</param>
		/// <param name="battleShopType">商店类型</param>
		/// <param name="moneyItemId">购买所需的货币IID</param>
		public void SetUpFromBattleShop(UiShopLogic aUiLogic, CShopItemInfo aShopItemInfo, UiShopItemPanel.DelegateToggleClick callback, int battleShopType, int moneyItemId)
		{
			// Setup runs first and puts a fixed icon on the jade sprite; the block below
			// overwrites it with the currency's own icon only when the currency id is found in
			// ItemBaseData.Dict, so an unknown id keeps the fixed icon.
			Setup(aUiLogic, aShopItemInfo, callback);

			m_nBattleShopType = battleShopType;
			m_nMoneyItemId = moneyItemId;

			if (m_uiSpriteJadeIcon != null)
			{
				RENLABEX.Data.ItemBaseData baseData;
				if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(m_nMoneyItemId, out baseData))
				{
					SetIcon(m_uiSpriteJadeIcon, baseData.icon);
				}
			}
		}

		/// <summary>
		/// 打开面板
		/// </summary>
		/// <param name="aUiLogic">UiLogic</param>
		/// <param name="aShopItemInfo">数据</param>
		/// <param name="callback">展示回调</param>
		public void Setup(UiShopLogic aUiLogic, CShopItemInfo aShopItemInfo, UiShopItemPanel.DelegateToggleClick callback = null)
		{
            // The item and callback are stored before the null check, so ShopItemInfo and the show
            // callback always reflect the latest call even when the early return leaves the
            // visible widgets unchanged.
            m_aShopItemInfo = aShopItemInfo;
			EventShowItem = callback;

			if (aShopItemInfo == null || aShopItemInfo.aItemData == null || aShopItemInfo.aShopData == null)
			{
				return;
			}
			// A module from the given UI logic wins; with a null logic, a module kept from an
			// earlier call is reused, and CGameMaster's module is the fallback only when none has
			// been stored yet.
			if(aUiLogic != null)
			{
				aMoudlePlay = aUiLogic.MoudlePlay;
			}
			if(aMoudlePlay == null)
			{
				aMoudlePlay = RENLABEX.Game.CGameMaster.Instance.MoudlePlay;
			}

			if (m_uiSpriteIcon != null)
			{
				SetIcon(m_uiSpriteIcon, aShopItemInfo.aItemData.icon);
			}
			if (m_uiSpriteQuailty != null)
			{
				SetQualityIcon(m_uiSpriteQuailty, aShopItemInfo.aItemData.quality);
			}
			if (m_uiSpriteJadeIcon != null)
			{
				SetIcon(m_uiSpriteJadeIcon, 91201283);
			}
			if (m_uiLabelName != null)
			{
				if(aShopItemInfo.aItemData.name != null)
				{
					m_uiLabelName.text = RENLABEX.Data.TxtData.GetItemNameFormatedByQuality(aShopItemInfo.aItemData.quality, aShopItemInfo.aItemData.name);
				}
			}
			if(m_BtnGiveAway != null)
			{
				// The gift button is shown only for items with a nonzero gift_id.
				m_BtnGiveAway.SetActive(aShopItemInfo.aItemData.gift_id != 0);
			}
			if(m_uiEquipStarPanel != null)
			{
				// Type 99 shows the star panel here and the fighting value object below; every
				// other type hides both. With type 99 but no equip data, the star panel is shown
				// without new stars.
				if(aShopItemInfo.aItemData.type == 99)
				{
					m_uiEquipStarPanel.gameObject.SetActive(true);
					if(aShopItemInfo.aItemData.equip != null)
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
				if (aShopItemInfo.aItemData.type == 99)
				{
					CommonDesigner.SetObjectVisable(m_FightingValueObj, true);
				}
				else
				{
					CommonDesigner.SetObjectVisable(m_FightingValueObj, false);
				}
			}

			string strLimitString = string.Empty;
			int nLeftCount = 0;
			RENLABEX.Data.E_ShopLimitType eBuyLimit = 0;
			// GetShopLimit yields the limit type and remaining count; None and Week get their own
			// texts, and every other type shares the third text.
			aShopItemInfo.GetShopLimit(out eBuyLimit, out nLeftCount);
			if(eBuyLimit == RENLABEX.Data.E_ShopLimitType.None)
			{
				strLimitString = CTools.GetTextByStrID(90090286);
			}
			else if(eBuyLimit == RENLABEX.Data.E_ShopLimitType.Week)
			{
				strLimitString = CTools.GetTextByStrID(90090282);
			}
			else
			{
				strLimitString = CTools.GetTextByStrID(90090283);
			}
			if (m_uiLabelTotalType != null)
			{
				m_uiLabelTotalType.text = strLimitString;
			}
			if (m_uiLabelTotalNum != null)
			{
				// A negative remaining count leaves the count label blank.
				if(nLeftCount >= 0)
				{
					m_uiLabelTotalNum.text = nLeftCount.ToString();
				}
				else
				{
					m_uiLabelTotalNum.text = string.Empty;
				}
			}
			if (m_aSmallTips != null)
			{
				RENLABEX.Game.CNormalItemInfo aInfo = new RENLABEX.Game.CNormalItemInfo(aShopItemInfo.aItemData.iId, true);
				m_aSmallTips.SetupTips(aMoudlePlay, aInfo);
			}
			if (m_uiLabelDesc != null)
			{
				string valueText = string.Empty;
				if(aShopItemInfo.aItemData.desc != null)
				{
					valueText = aShopItemInfo.aItemData.desc;
				}
				m_uiLabelDesc.text = valueText;
			}
			// With a discount, all three price objects are shown: the price label gets the
			// original nPrice and the discount-price label gets nDisCountPrice. Without one, only
			// the discount-price object stays visible and its label shows nPrice, so that label
			// always holds the price actually charged.
			if (aShopItemInfo.bIsDiscount)
			{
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
			// The table is repositioned after the objects are toggled so its layout matches the
			// ones now visible.
			if (m_uiTablePrice != null)
			{
				m_uiTablePrice.Reposition();
			}
			if (m_aValueSetter != null)
			{
				// When the limit type is not None, the range becomes min(left, 1) to left: 5 left
				// gives 1 to 5, and 0 left gives 0 to 0. Unlimited items start from 1 to 999999.
				aShopItemInfo.GetShopLimit(out eBuyLimit, out nLeftCount);
				int nMin = 1;
				int nMax = 999999;
				if(eBuyLimit != 0)
				{
					nMin = Math.Min(nLeftCount, 1);
					nMax = nLeftCount;
				}
				bool bOverTotal = false;
				// A stock of -1 is skipped as no cap. A smaller stock lowers the max, and
				// bOverTotal records that the stock set it, which picks the notice below. Example:
				// weekly limit with 5 left and stock 3 gives a max of 3 with bOverTotal true.
				if (aShopItemInfo.nTotalNumber != -1 && aShopItemInfo.nTotalNumber < nMax)
				{
					nMax = aShopItemInfo.nTotalNumber;
					bOverTotal = true;
				}
				// The handler is attached before Init, which lets the initial value from Init
				// already update the total. The total uses the same price that the panel shows.
				m_aValueSetter.EventValueChanged = (nValue) =>
				{
					if(m_aShopItemInfo == null)
					{
						return;
					}
					// The reduce button is disabled once the value reaches the minimum.
					if(nValue <= nMin)
					{
						m_aValueSetter.SetReduceBtn(false);
					}
					else
					{
						m_aValueSetter.SetReduceBtn(true);
					}
					if (m_uiLabelTotalPrice != null)
					{
						m_uiLabelTotalPrice.text = (nValue * (m_aShopItemInfo.bIsDiscount ? m_aShopItemInfo.nDisCountPrice : m_aShopItemInfo.nPrice)).ToString();
					}
				};
				// The start value is min(1, nMax): 1 normally, 0 when nothing can be bought. At
				// the upper bound, a stock cap gives one notice and a Week or Day limit its own; a
				// None limit not capped by stock shows nothing.
				m_aValueSetter.Init(Math.Min(1, nMax), nMin, nMax, false, (bIsUpper) =>
				{
					if (bIsUpper)
					{
						if(!bOverTotal)
						{
							if (eBuyLimit == RENLABEX.Data.E_ShopLimitType.Week)
							{
								aMoudlePlay.ShowNotice(90090222);
							}
							else if (eBuyLimit == RENLABEX.Data.E_ShopLimitType.Day)
							{
								aMoudlePlay.ShowNotice(90090223);
							}
						}
						else
						{
							aMoudlePlay.ShowNotice(90090224);
						}
					}
				});
			}
			if (m_uiShopRightTable != null)
			{
				m_uiShopRightTable.Reposition();
				// The detail list is found among the table's children on first use and cached in
				// the field.
				if(m_aDetailListPanel == null)
				{
					m_aDetailListPanel = this.m_uiShopRightTable.GetComponentInChildren<UiEquipmentPropListPanel>();
				}
				if (m_aDetailListPanel != null)
				{
					m_aDetailListPanel.UpdatePosition();
				}
			}
			if (m_objMaxBtn != null)
			{
				// The buy, gift and show handlers are assigned to onClick, so repeated Setup calls
				// replace them rather than adding more.
				ToolsForUI.AddClickEvent(m_objMaxBtn.gameObject, OnClickMaxBtn);
			}
			if (m_BtnBuy != null)
			{
				UIEventListener.Get(m_BtnBuy).onClick = OnClickBuy;
			}
			if (m_BtnGiveAway != null)
			{
				UIEventListener.Get(m_BtnGiveAway).onClick = OnClickGift;
			}
			if(m_BtnShow != null)
			{
				// Visibility of the show button depends on IsShopItemCanShow, but its handler is
				// bound either way.
				bool isCanShow = UiShowFashionLogic.IsShopItemCanShow(aShopItemInfo.aItemData);
				CommonDesigner.SetObjectVisable(m_BtnShow, isCanShow);

				UIEventListener.Get(m_BtnShow).onClick = OnClickShowItem;
			}
		}

		#region 按钮处理相关

		/// <summary>
		/// 展示按钮
		/// </summary>
		/// <param name="go"></param>
		private void OnClickShowItem(GameObject go)
		{
			// Passes the stored item to the callback given to Setup; a null callback makes the
			// click do nothing.
			if (EventShowItem != null)
			{
				EventShowItem(this.ShopItemInfo);
			}
		}

		/// <summary>
		/// 点击购买按钮
		/// </summary>
		/// <param name="go">按钮对象</param>
		private void OnClickBuy(GameObject go)
		{
			// The quantity comes from ValueCount. A nonzero battle shop type sends that type and
			// currency to BattleShopBuy; otherwise the normal Buy is used.
			if(m_nBattleShopType != 0)
			{
				aMoudlePlay.LogicUi.BattleShopBuy(this.ShopItemInfo, this.ValueCount, m_nBattleShopType, m_nMoneyItemId);
			}
			else
			{
				aMoudlePlay.LogicUi.Buy(this.ShopItemInfo, this.ValueCount);
			}
		}

		/// <summary>
		/// 赠送
		/// </summary>
		/// <param name="go">按钮对象</param>
		private void OnClickGift(GameObject go)
		{
			// Sends the data id of the item stored by Setup to the gift logic.
			aMoudlePlay.GiftLogic.OpenGiftSendLogic(ShopItemInfo.aItemData.iId);
		}

		/// <summary>
		/// 最大按钮
		/// </summary>
		/// <param name="go">按钮对象</param>
		private void OnClickMaxBtn(GameObject go)
		{
			if(m_aShopItemInfo == null || m_aValueSetter == null)
			{
				return;
			}
			// 自己的砖石，数量
			int nOwnNumber = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000003, true);
			// The balance defaults to the count of a fixed currency item and switches to the
			// battle-shop currency only when both the shop type and the currency id are nonzero.
			if(m_nBattleShopType != 0 && m_nMoneyItemId != 0)
			{
				// 自己的道具，数量
				nOwnNumber = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_nMoneyItemId, true);
			}

			// 最大允许购买多少
			RENLABEX.Data.E_ShopLimitType eDataType = RENLABEX.Data.E_ShopLimitType.None;
			int nMaxCount = 0;

			// 从DATA中，提取 最大值
			m_aShopItemInfo.GetShopLimit(out eDataType, out nMaxCount);
			// 如果有商店限制 取得的Value是限制次数
			if (m_aShopItemInfo.nTotalNumber == -1)
			{
				// With no stock cap, the max is the item's num_limited, lowered to nLimit when
				// nLimit is not -1 and smaller: num_limited 10 and nLimit 4 give 4. With a stock
				// cap, the stock is the max.
				nMaxCount = m_aShopItemInfo.aItemData.num_limited;
				if (m_aShopItemInfo.nLimit != -1 && m_aShopItemInfo.nLimit < nMaxCount)
				{
					nMaxCount = m_aShopItemInfo.nLimit;
				}
			}
			else
			{
				nMaxCount = m_aShopItemInfo.nTotalNumber;
			}
			if(nMaxCount == 0)
			{
				// 售罄的情况会有max为0，导致测试 买得起x个 设置最大，可以设置最大为0。服务器端 cue number是0，返回客户端不扣钱但是获得items，此时应控制最大为1
				nMaxCount = 1;
			}


			// 价格
			int nPrice = 0;
			// The price is chosen the same way as in the total label, so the Max result and the
			// shown total agree.
			if (m_aShopItemInfo.bIsDiscount)
			{
				nPrice = m_aShopItemInfo.nDisCountPrice;
			}
			else
			{
				nPrice = m_aShopItemInfo.nPrice;
			}

			// 总群即可
			int nTotal = nMaxCount * nPrice;
			// When the balance falls short, the max is recomputed from the price in use. For
			// example, 250 owned at a price of 30 gives 8.
			if (nOwnNumber < nTotal)
			{
				/* 第一，算新的max */
				// 从自身砖石（道具）当中算，能买多少
				nMaxCount = nOwnNumber / nPrice;

				/* 第二，提示买激活 */
				// 商品所需的货币ID，以及对应的Name
				string strMoneyName = m_aShopItemInfo.GetConsumeMoneyName();
				// 道具商店用别的道具购置
				if(m_nBattleShopType != 0 && m_nMoneyItemId != 0)
				{
					RENLABEX.Data.ItemBaseData aMoneyData;
					// The name from GetConsumeMoneyName is replaced by the battle-shop currency's
					// name only when that id is found with non-null data.
					if(RENLABEX.Data.ItemBaseData.Dict.TryGetValue(m_nMoneyItemId, out aMoneyData) && aMoneyData != null)
					{
						strMoneyName = aMoneyData.name;
					}
				}
				// 提示买不起
				aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077, strMoneyName));
			}

			bool bExecute = false;

			// 设置 和 可执行判定
			if(m_aValueSetter.Value != nMaxCount)
			{
				m_aValueSetter.Value = nMaxCount;
				bExecute = true;
			}

			// 如果不可执行，提示
			if (!bExecute)
			{
				aMoudlePlay.ShowNotice(90098360);
			}
		}
		#endregion
		#endregion

		#region Value
		/// <summary>
		/// 数量
		/// </summary>
		public int ValueCount
		{
			get
			{
				// Without a setter the quantity is 0, and OnClickBuy passes that 0 on.
				if(m_aValueSetter == null)
				{
					return 0;
				}
				return m_aValueSetter.Value;
			}
		}
		#endregion
		#region delegate
		/// <summary>
		/// Set on every Setup call from its optional callback argument, so it may be null.
		/// </summary>
		private UiShopItemPanel.DelegateToggleClick EventShowItem;
		#endregion
	}
}
