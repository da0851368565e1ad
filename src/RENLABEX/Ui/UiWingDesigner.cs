/*
 * Builds the wing window. Init wires the close, help and props buttons, then hands each of five
 * child panels the window's UiLogic and its matching UiWingLogic model. It then builds a row of
 * currency panels under a UITable. The coin types shown come from the ltCurrency entry of menu
 * button record 79000138, converted once into ShowCurrency and a matching CurrencyPanels array.
 * InitCurrency subscribes OnCoinChange to the play module's coin-change event, and Release
 * unsubscribes it before removing the currency panels and releasing the children. Each currency
 * panel's click opens an item tip, a shop window or a coin-exchange window, depending on its coin
 * type.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon.Coroutine;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiWingDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[Header("背饰列表")]
		private UiWingListPanel m_aListPanel;

		[SerializeField]
		[Header("背饰预览")]
		private UiWingPreviewPanel m_aPreviewPanel;

		[SerializeField]
		[Header("背饰功能操作")]
		private UiWingFunctionPanel m_aFunctionPanel;

		[SerializeField]
		[Header("背饰战力")]
		private UiWingGsPanel m_aWingGs;

		[SerializeField]
		[Header("列表类型")]
		private UiWingTypePanel m_aWingType;

		[SerializeField]
		[Header("属性列表按钮")]
		private GameObject m_objProps;

		[SerializeField]
		[Header("关闭按钮")]
		private GameObject m_objClose;

		[SerializeField]
		[Header("货币组")]
		private UITable m_tableCurrency;

		[SerializeField]
		[Header("帮助按钮")]
		private GameObject m_objHelp;

		/// <summary>
		/// Result of casting UiLogic in Init; when the window's logic is not a UiWingLogic it is
		/// null and no child panel gets set up.
		/// </summary>
		private UiWingLogic aLogic;

		/// <summary>
		/// Created panels keyed by coin type, used by ClearCurrency to remove them; a coin type may
		/// appear only once in ShowCurrency because Dictionary.Add throws on a repeated key.
		/// </summary>
		private Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency;

		/// <summary>
		/// Filled once in Init from the menu button record; if that record is absent it stays null
		/// and InitCurrency creates no panels.
		/// </summary>
		private E_CoinType[] ShowCurrency;

		/// <summary>
		/// Parallel to ShowCurrency: slot i holds the panel for ShowCurrency[i], or null when that
		/// type produced no panel, and OnCoinChange depends on this pairing.
		/// </summary>
		private UiCurrencyPanel[] CurrencyPanels;

		/// <summary>
		/// Created on the first currency click that shows an item tip and reused for later clicks.
		/// </summary>
		private UiItemTipsLogic m_aItemTipsLogic;

		private void InitCurrency()
		{
			// Subscribed before the null checks, so the handler is attached even when no panel can
			// be built; Release removes it with an equal delegate.
			CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += new System.Action<E_CoinType, int, int>(OnCoinChange);
			if (base.UiLogic != null && m_tableCurrency != null)
			{
				if (m_ltCurrency == null)
				{
					m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();
				}
				GameObject gameObject = null;
				UiCurrencyPanel uiCurrencyPanel = null;
				int currencyId = 0;
				// Removes the panels of an earlier call so that a repeated InitCurrency does not
				// stack duplicate rows.
				ClearCurrency();
				if (ShowCurrency == null)
				{
					return;
				}
				for (int i = 0; i < ShowCurrency.Length; i++)
				{
					currencyId = CTools.GetCurrencyId(ShowCurrency[i]);
					// A currency id of 0 means the type has no id, so no panel is made and its
					// CurrencyPanels slot keeps whatever it held.
					if (currencyId != 0)
					{
						gameObject = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_tableCurrency.transform);
						if (gameObject != null)
						{
							uiCurrencyPanel = gameObject.GetComponent<UiCurrencyPanel>();
							if (uiCurrencyPanel != null)
							{
								// Shows the amount at creation time; later changes arrive through
								// OnCoinChange.
								uiCurrencyPanel.SetUp(currencyId, CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(ShowCurrency[i], false));
								m_ltCurrency.Add(ShowCurrency[i], uiCurrencyPanel);
								SetUpPanelBtnClick(uiCurrencyPanel, ShowCurrency[i]);
							}
							// Stored even when the prefab lacks a UiCurrencyPanel; the slot is
							// then null, and OnCoinChange skips it.
							CurrencyPanels[i] = uiCurrencyPanel;
						}
					}
				}
				// Lays out the row once, after all panels have been added.
				m_tableCurrency.Reposition();
			}
		}
		
		/// <summary>
		/// Refreshes every shown currency on any coin change, whatever the changed type, rather
		/// than only the panel for coinType.
		/// </summary>
		private void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
		{
			if (CurrencyPanels == null)
			{
				return;
			}
			for (int i = 0; i < CurrencyPanels.Length; i++)
			{
				if (CurrencyPanels[i] == null)
				{
					continue;
				}
				// The event's own values are ignored; both the id and the amount are read again
				// for ShowCurrency[i].
				CurrencyPanels[i].SetUp(CTools.GetCurrencyId(ShowCurrency[i]), CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(ShowCurrency[i], false));
			}
		}

		/// <summary>
		/// Removes every panel recorded in m_ltCurrency through UiLogic and empties the map; it
		/// does nothing before InitCurrency has created the map.
		/// </summary>
		public void ClearCurrency()
		{
			if (m_ltCurrency == null)
			{
				return;
			}
			foreach (KeyValuePair<E_CoinType, UiCurrencyPanel> item in m_ltCurrency)
			{
				base.UiLogic.RemovePanel(item.Value.gameObject);
			}
			m_ltCurrency.Clear();
		}

		private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
		{
			if (panel == null)
			{
				return;
			}
			// Clears any earlier handler first, so WadFile, Prestige, WordExploit and any unlisted
			// type end up with no click action at all.
			panel.EventOnClickCurrency = null;
			switch (eCoinType)
			{
			case E_CoinType.BindCoin:
				panel.EventOnClickCurrency = OnClickGold;
				break;
			case E_CoinType.BindGold:
				panel.EventOnClickCurrency = OnClickBindGold;
				break;
			case E_CoinType.Honor:
				panel.EventOnClickCurrency = OnClickHonor;
				break;
			case E_CoinType.Contribution:
				panel.EventOnClickCurrency = OnClickContribution;
				break;
			case E_CoinType.Jade:
				panel.EventOnClickCurrency = OnClickJade;
				break;
			case E_CoinType.WadFile:
			case E_CoinType.Prestige:
			case E_CoinType.WordExploit:
				break;
			case E_CoinType.Coin:
				panel.EventOnClickCurrency = OnClickSilver;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Shows the item tip for item 50000002 only when ItemBaseData holds a non-null entry;
		/// otherwise the click does nothing.
		/// </summary>
		private void OnClickGold(GameObject obj)
		{
			if (ItemBaseData.Dict.ContainsKey(50000002))
			{
				ItemBaseData itemBaseData = ItemBaseData.Dict[50000002];
				if (itemBaseData != null)
				{
					if (m_aItemTipsLogic == null)
					{
						m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
					}
					m_aItemTipsLogic.OpenWithItemData(itemBaseData);
				}
			}
		}

		/// <summary>
		/// Same pattern as OnClickGold, for item 50000008.
		/// </summary>
		private void OnClickContribution(GameObject obj)
		{
			if (ItemBaseData.Dict.ContainsKey(50000008))
			{
				ItemBaseData itemBaseData = ItemBaseData.Dict[50000008];
				if (itemBaseData != null)
				{
					if (m_aItemTipsLogic == null)
					{
						m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
					}
					m_aItemTipsLogic.OpenWithItemData(itemBaseData);
				}
			}
		}

		/// <summary>
		/// Same pattern as OnClickGold, for item 50000006.
		/// </summary>
		private void OnClickHonor(GameObject obj)
		{
			if (ItemBaseData.Dict.ContainsKey(50000006))
			{
				ItemBaseData itemBaseData = ItemBaseData.Dict[50000006];
				if (itemBaseData != null)
				{
					if (m_aItemTipsLogic == null)
					{
						m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
					}
					m_aItemTipsLogic.OpenWithItemData(itemBaseData);
				}
			}
		}

		private void OnClickJade(GameObject go)
		{
			CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UIForType_YuShopWindow);
		}

		/// <summary>
		/// Each link of the chain is checked, so the click is ignored while the play module, item
		/// logic or exchange logic is not available.
		/// </summary>
		private void OnClickSilver(GameObject go)
		{
			if (CGameMaster.Instance.MoudlePlay == null)
			{
				return;
			}
			if (CGameMaster.Instance.MoudlePlay.ItemLogic == null)
			{
				return;
			}
			if (CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
			{
				return;
			}
			CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Bind2Coin);
		}

		/// <summary>
		/// Same guards as OnClickSilver, plus a check on CGameMaster.Instance; opens the exchange
		/// in Gold2BindGold mode.
		/// </summary>
		private void OnClickBindGold(GameObject go)
		{
			if (CGameMaster.Instance == null)
			{
				return;
			}
			if (CGameMaster.Instance.MoudlePlay == null)
			{
				return;
			}
			if (CGameMaster.Instance.MoudlePlay.ItemLogic == null)
			{
				return;
			}
			if (CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
			{
				return;
			}
			CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Gold2BindGold);
		}

		/// <summary>
		/// 初始化
		/// </summary>
		public override void Init()
		{
			base.Init();
			AddClickEvent(m_objClose, OnClickClose);
			AddClickEvent(m_objHelp, OnClickHelp);
			AddClickEvent(m_objProps, OnOpenProps);
			aLogic = (UiLogic as UiWingLogic);
			if (aLogic != null)
			{
				// Each child panel gets UiLogic before Init and its model in Setup, in that order;
				// a child not assigned in the inspector is skipped.
				if (m_aListPanel != null)
				{
					m_aListPanel.UiLogic = UiLogic;
					m_aListPanel.Init();
					m_aListPanel.Setup(aLogic.ListModel);
				}
				if (m_aPreviewPanel != null)
				{
					m_aPreviewPanel.UiLogic = UiLogic;
					m_aPreviewPanel.Init();
					m_aPreviewPanel.Setup(aLogic.PreviewModel);
				}
				if (m_aFunctionPanel != null)
				{
					m_aFunctionPanel.UiLogic = UiLogic;
					m_aFunctionPanel.Init();
					m_aFunctionPanel.Setup(aLogic.FunctionModel);
				}
				if (m_aWingGs != null)
				{
					m_aWingGs.UiLogic = UiLogic;
					m_aWingGs.Init();
					m_aWingGs.Setup(aLogic.GsModel);
				}
				if (m_aWingType != null)
				{
					m_aWingType.UiLogic = UiLogic;
					m_aWingType.Init();
					m_aWingType.Setup(aLogic.ListType);
				}
			}
			// Built only on the first Init, so later calls reuse the same types and array. Entries
			// that convert to None are dropped: three ids with one unknown give two coin types and
			// a two-slot CurrencyPanels.
			if (ShowCurrency == null && MeunButtonData.Dict.TryGetValue(79000138, out var value) && value != null && value.ltCurrency != null)
			{
				List<E_CoinType> list = new List<E_CoinType>();
				E_CoinType currencyType = E_CoinType.None;
				for (int i = 0; i < value.ltCurrency.Length; i++)
				{
					currencyType = CTools.GetCurrencyType(value.ltCurrency[i]);
					if (currencyType != E_CoinType.None)
					{
						list.Add(currencyType);
					}
				}
				ShowCurrency = list.ToArray();
				CurrencyPanels = new UiCurrencyPanel[ShowCurrency.Length];
			}
			// Runs even when no record was found; InitCurrency then subscribes and clears but
			// creates nothing.
			InitCurrency();
		}

		private void OnClickHelp(GameObject go)
		{
			aLogic.OpenHelp();
		}

		private void OnOpenProps(GameObject go)
		{
			aLogic.OpenProps();
		}

		private void OnClickClose(GameObject go)
		{
			base.UiLogic.Close();
		}

		/// <summary>
		/// 释放
		/// </summary>
		public override void Release()
		{
			// A new delegate instance still unsubscribes, because delegates for the same method
			// and target compare equal.
			CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= new System.Action<E_CoinType, int, int>(OnCoinChange);
			// Currency panels are removed first, then each child panel is released, and
			// base.Release runs last.
			ClearCurrency();
			if (m_aListPanel != null)
			{
				m_aListPanel.Release();
			}
			if (m_aPreviewPanel != null)
			{
				m_aPreviewPanel.Release();
			}
			if (m_aFunctionPanel != null)
			{
				m_aFunctionPanel.Release();
			}
			if (m_aWingGs != null)
			{
				m_aWingGs.Release();
			}
			if (m_aWingType != null)
			{
				m_aWingType.Release();
			}
			base.Release();
		}

		public override void SetWindowDepth(int nDepth)
		{
			base.SetWindowDepth(nDepth);
			// The function panel is the only child that receives the window depth.
			if (m_aFunctionPanel != null)
			{
				m_aFunctionPanel.SetWindowDepth(nDepth);
			}
		}
	}
}
