/*
 * Runs the mall window, which shows either a buy panel or a sale panel depending on the selected
 * tab. Init takes the mall logic from UiLogic, subscribes to its menu, list, bag and dragon-group
 * events, checks the toggle that matches the current mall type, and then initializes both child
 * panels. When the show finishes, UpdateMallState sends the current mall type to one click
 * handler. That handler activates the right panel, sets the buy type and requests a menu list by
 * numeric id. Release must undo each subscription and panel registration that Init made.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Data;
	using RENLABEX.Game;
	using UnityEngine;

	[BomberUiPanelEditor]
	public class UiMallDesigner : NGUIDesignerBase
	{
		public UIToggle[] m_aryUiToggleGroup;
		public UiMallBuyPanel m_aUiMallBuyPanel;
		public UiMallSalePanel m_aUiMallSalePanel;
		public UIPanel m_uiMallPanel;

		private int m_nDepthSize;
		private UiMallLogic m_aUiMallLogic;

		public override void Init()
		{
			base.Init();
			// Every handler below reads m_aUiMallLogic, so these subscriptions are only made when
			// UiLogic really is a UiMallLogic.
			m_aUiMallLogic = UiLogic as UiMallLogic;

			if(m_aUiMallLogic != null)
			{
				m_aUiMallLogic.EventMallMenuUpdate += OnShopListRequested;
				m_aUiMallLogic.EventMallListUpdate += RefreshSelectMallItems;
				m_aUiMallLogic.EventOnBagUpdate += OnBagUpdate;
				m_aUiMallLogic.MoudlePlay.EventRefreshMyDragonGroupMajorInfo += RefreshMyDragonGroupMajorInfo;
			}

			if(m_aryUiToggleGroup != null)
			{
				for(int nIndex = 0; nIndex < m_aryUiToggleGroup.Length; nIndex += 1)
				{
					if(m_aryUiToggleGroup[nIndex] != null)
					{
						// Every toggle is cleared first, so the only one turned on is the toggle
						// picked from the mall type below.
						m_aryUiToggleGroup[nIndex].startsActive = false;
					}
				}

				if(m_aryUiToggleGroup.Length > 0)
				{
					// The mall type is mapped to a zero-based toggle index. A type whose value is
					// 1 selects the first toggle, and a value of 0 or one past the array's end
					// falls back to index 0.
					int nIndex = (int)m_aUiMallLogic.eMallType - 1;
					nIndex = (nIndex >= 0 && nIndex < m_aryUiToggleGroup.Length ? nIndex : 0);

					if(m_aryUiToggleGroup[nIndex] != null)
					{
						m_aryUiToggleGroup[nIndex].Set(true);
					}
				}
			}

			// The child panels are set up last, after the logic events are hooked.
			OnRefreshMallPanel(null);
		}

		public override void ShowFinished()
		{
			// The content for the current type is chosen before the base class finishes its show
			// handling.
			UpdateMallState();
			base.ShowFinished();
		}

		#region get state
		private void UpdateMallState()
		{
			// EMBT_Vsb and EMBT_Spar both open the coin tab, which sets the buy type to EMBT_Vsb.
			// Prestige and unlisted types change nothing.
			switch(m_aUiMallLogic.eMallType)
			{
				case EMallBuyType.Honor:
				{
					OnClickHonor();
				}
				break;
				case EMallBuyType.EMBT_Material:
				{
					OnClickMedal();
				}
				break;
				case EMallBuyType.Prestige:
				{

				}
				break;
				case EMallBuyType.EMBT_Vsb:
				case EMallBuyType.EMBT_Spar:
				{
					OnClickCoin();
				}
				break;
				case EMallBuyType.EMBT_Sale:
				{
					OnClickSale();
				}
				break;
				case EMallBuyType.EMBT_Scroll:
				{
					OnClickContribution();
				}
				break;
				case EMallBuyType.EMBT_Gold:
				{
					OnClickGoid();
				}
				break;
				case EMallBuyType.EMBT_Crazyclick:
				{
					OnClickLuckWheelCurrency();
				}
				break;
                case EMallBuyType.EMBT_RoleScore:
                {
                    OnClickExchange();
                }
                break;
				default:
				{

				}
				break;
			}
		}
		#endregion

		#region event
		private void RefreshMyDragonGroupMajorInfo()
		{
			// The buy limit text is refreshed only while the buy panel's last set type is Honor.
			if(m_aUiMallBuyPanel != null && m_aUiMallBuyPanel.ELastType == EMallBuyType.Honor)
			{
				m_aUiMallBuyPanel.RefreshBuyLimitText();
			}
		}

		private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
		{
			// Bag updates are ignored while the sale panel is hidden.
			if(m_aUiMallSalePanel != null && m_aUiMallSalePanel.gameObject.activeSelf)
			{
				// A used item only changes counts, so the list is not rebuilt. Any other update,
				// including a new item, rebuilds the list.
				if(eType == E_BagUpdateType.EBUT_UseItem)
				{
					m_aUiMallSalePanel.SetItemCount();
				}
				else
				{
					m_aUiMallSalePanel.RefreshList();
				}
			}
		}

		private void OnRefreshMallPanel(object iTarget)
		{
			if(m_uiMallPanel != null)
			{
				m_nDepthSize = m_uiMallPanel.depth;
			}

			// Each child panel gets the same UiLogic before its Init, and its UIPanel is then
			// handed to AddUIPanel.
			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.UiLogic = UiLogic;
				m_aUiMallBuyPanel.Init();
				AddUIPanel(m_aUiMallBuyPanel.GetMallBuyPanel());
			}

			if(m_aUiMallSalePanel != null)
			{
				m_aUiMallSalePanel.UiLogic = UiLogic;
				m_aUiMallSalePanel.Init();
				// This subscription is removed in Release, so it is added once for each
				// OnRefreshMallPanel call.
				m_aUiMallSalePanel.EventOnClickSalePanel += RefreshMallSalePanelDepth;
				AddUIPanel(m_aUiMallSalePanel.GetMallSalePanel());
			}
		}

		private void RefreshMallSalePanelDepth(UIPanel panel)
		{
			// Every time the sale panel raises its click event, the UIPanel it passes is handed to
			// AddUIPanel again.
			AddUIPanel(panel);
		}

		private void OnShopItemUpdate()
		{
		}

		private void OnShopListRequested()
		{
			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.Refresh();
			}
		}

		private void RefreshSelectMallItems(int _BuyType, int _Type, int _SubType)
		{
			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.RefreshSelectMallItems(_BuyType, _Type, _SubType);
			}
		}
		#endregion

		#region 
		public override void Release()
		{
			TimeCallBack.StopAllSelf(new TimeCallBack.Timer());

			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.Release();
				RemoveUIPanel(m_aUiMallBuyPanel.GetMallBuyPanel());
			}

			if(m_aUiMallSalePanel != null)
			{
				m_aUiMallSalePanel.Release();
				// The handler is removed before the sale panel's UIPanel is taken out, mirroring
				// the order used in OnRefreshMallPanel.
				m_aUiMallSalePanel.EventOnClickSalePanel -= RefreshMallSalePanelDepth;
				RemoveUIPanel(m_aUiMallSalePanel.GetMallSalePanel());
			}

			// These removals must match the four subscriptions in Init, or the logic would keep
			// calling into this released designer.
			if(m_aUiMallLogic != null)
			{
				m_aUiMallLogic.EventMallMenuUpdate -= OnShopListRequested;
				m_aUiMallLogic.EventMallListUpdate -= RefreshSelectMallItems;
				m_aUiMallLogic.EventOnBagUpdate -= OnBagUpdate;
				m_aUiMallLogic.MoudlePlay.EventRefreshMyDragonGroupMajorInfo -= RefreshMyDragonGroupMajorInfo;
			}

			m_aUiMallLogic = null;
			base.Release();
		}
		#endregion

		#region choose buy or sale
		/// <summary>
		/// The buy handlers pass (true, false) and only OnClickSale passes (false, true), so
		/// exactly one of the two panels is left active.
		/// </summary>
		private void ChooseBuyOrSale(bool bBuy, bool bSale)
		{
			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.gameObject.SetActive(bBuy);
			}

			if(m_aUiMallSalePanel != null)
			{
				m_aUiMallSalePanel.gameObject.SetActive(bSale);
			}
		}
		#endregion

		#region ---- ui button event
		[BomberUiMethodEditor]
		public void OnClickCoin()
		{
			ChooseBuyOrSale(true, false);
			// This handler sends the request before setting the buy type, while the other buy tabs
			// set the type first. The menu ids are 1 coin, 2 honor, 3 prestige, 4 medal, 6 scroll,
			// 7 gold, 8 lucky wheel and 9 role score.
			m_aUiMallLogic.RequestMallMenuList(1);
			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.EMBT_Vsb);
			}
		}

		[BomberUiMethodEditor]
		public void OnClickHonor()
		{
			ChooseBuyOrSale(true, false);

			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.Honor);
			}

			m_aUiMallLogic.RequestMallMenuList(2);
		}

		[BomberUiMethodEditor]
		public void OnClickLuckWheelCurrency()
		{
			ChooseBuyOrSale(true, false);

			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.EMBT_Crazyclick);
			}

			m_aUiMallLogic.RequestMallMenuList(8);
		}

        [BomberUiMethodEditor]
        public void OnClickExchange()
        {
            ChooseBuyOrSale(true, false);

            if (m_aUiMallBuyPanel != null)
            {
                m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.EMBT_RoleScore);
            }

            m_aUiMallLogic.RequestMallMenuList(9);
        }

		[BomberUiMethodEditor]
		public void OnClickPrestige()
		{
			ChooseBuyOrSale(true, false);

			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.Prestige);
			}

			m_aUiMallLogic.RequestMallMenuList(3);
		}

		[BomberUiMethodEditor]
		public void OnClickMedal()
		{
			ChooseBuyOrSale(true, false);

			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.EMBT_Material);
			}
			m_aUiMallLogic.RequestMallMenuList(4);
		}

		[BomberUiMethodEditor]
		public void OnClickSale()
		{
			ChooseBuyOrSale(false, true);

			if(m_aUiMallSalePanel != null)
			{
				if(m_aUiMallSalePanel.m_uiToggleProp != null)
				{
					// The prop toggle is switched on before OnClickNormalItem, so the sale panel
					// opens on normal items with a matching toggle state.
					m_aUiMallSalePanel.m_uiToggleProp.Set(true);
				}

				m_aUiMallSalePanel.OnClickNormalItem();
			}
		}

		[BomberUiMethodEditor]
		public void OnClickContribution()
		{
			ChooseBuyOrSale(true, false);

			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.EMBT_Scroll);
			}

			m_aUiMallLogic.RequestMallMenuList(6);
		}

		[BomberUiMethodEditor]
		public void OnClickGoid()
		{
			ChooseBuyOrSale(true, false);

			if(m_aUiMallBuyPanel != null)
			{
				m_aUiMallBuyPanel.SetupBuyType(EMallBuyType.EMBT_Gold);
			}

			m_aUiMallLogic.RequestMallMenuList(7);
		}
		#endregion

	}
}
