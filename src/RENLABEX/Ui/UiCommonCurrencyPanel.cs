/*
 * Builds a row of currency widgets under a UITable for a caller-chosen list of coin types and
 * keeps their amounts current. Init binds the UI logic, subscribes to the play module's
 * coin-change event and creates the type-to-widget map. Setup then stores the list and rebuilds
 * the widgets: each is loaded from a prefab, filled with the role's current amount and given a
 * per-type click handler. Coin-change events update only widgets in the map. Click handlers open
 * an item tip, an exchange window, a purchase UI or quick-buy. Release tears down the widgets, the
 * subscription and the tip, in that order.
 */
using System.Collections.Generic;

using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 通用界面 货币
    /// </summary>
    public class UiCommonCurrencyPanel : NGUIPanelBase
    {
        /// <summary>
        /// Parent table the currency prefabs are instantiated under; InitCurrency does nothing
        /// while it is unassigned.
        /// </summary>
        [SerializeField, Tooltip("货币挂点")]
        UITable m_uiTableCurrency;

        /// <summary>
        /// Holds the very list passed to Setup, not a copy, so the Clear in Release empties the
        /// caller's list as well.
        /// </summary>
        List<E_CoinType> m_ltShowCurrency;
        /// <summary>
        /// Maps each shown coin type to its widget and is what RefreshCoinChanged and ClearCurrency
        /// walk; it is null before Init and after Release.
        /// </summary>
        Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency;

        /// <summary>
        /// 物品TIP逻辑类
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic;

        /// <summary>
        /// Must run before Setup, because InitCurrency adds to m_ltCurrency and loads prefabs
        /// through UiLogic, and both are set here.
        /// </summary>
        public void Init(BomberUiLogicBase iUiLogicBase)
        {
            UiLogic = iUiLogicBase;

            Init();
            // Each call adds one subscription and Release removes one.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += RefreshCoinChanged;

            // An existing map is kept, so a repeated Init reuses it.
            if (m_ltCurrency == null)
            {
                m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();
            }
        }

        /// <summary>
        /// Replaces the shown list and rebuilds every widget from it; the list must not repeat a
        /// coin type, because Dictionary.Add in InitCurrency throws on a duplicate key.
        /// </summary>
        public void Setup(List<E_CoinType> ltShowCurrency)
        {
            m_ltShowCurrency = ltShowCurrency;
            InitCurrency();
        }

        public override void Release()
        {
            // Widgets are released and removed first, while UiLogic and the map are still valid
            // and before base.Release runs.
            ClearCurrency();

            //清除TipLogic
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
            if (m_aItemTipsLogic != null)
            {
                // Closed only when showing, so the tip window does not outlive this panel.
                if (m_aItemTipsLogic.IsShowing)
                {
                    m_aItemTipsLogic.Close();
                }

                m_aItemTipsLogic = null;
            }

            if (m_ltCurrency != null)
            {
                m_ltCurrency.Clear();
                m_ltCurrency = null;
            }

            if (m_ltShowCurrency != null)
            {
                m_ltShowCurrency.Clear();
                m_ltShowCurrency = null;
            }

            base.Release();
        }

        private void InitCurrency()
        {
            if (m_uiTableCurrency != null && m_ltShowCurrency != null)
            {
                GameObject dataPanel = null;
                UiCurrencyPanel SetPanelData = null;
                int nCoinItemId = 0;

                // Old widgets go first, so a repeated Setup neither stacks duplicates nor hits
                // duplicate keys.
                ClearCurrency();

                for (int i = 0; i < m_ltShowCurrency.Count; i++)
                {
                    nCoinItemId = CTools.GetCurrencyId(m_ltShowCurrency[i]);
                    // A coin type that maps to item id 0 is skipped and gets no widget.
                    if (nCoinItemId == 0)
                    {
                        continue;
                    }

                    //加载货币
                    dataPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_uiTableCurrency.transform);

                    // A failed load, or a prefab without UiCurrencyPanel, leaves that type out of
                    // the map, so it never receives updates.
                    if (dataPanel != null)
                    {
                        SetPanelData = dataPanel.GetComponent<UiCurrencyPanel>();
                        if (SetPanelData != null)
                        {
                            // Seeds the widget with the role's current amount; later changes
                            // arrive through RefreshCoinChanged.
                            SetPanelData.SetUp(nCoinItemId, CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(m_ltShowCurrency[i], false));
                            m_ltCurrency.Add(m_ltShowCurrency[i], SetPanelData);

                            //创建点击逻辑
                            SetUpPanelBtnClick(SetPanelData, m_ltShowCurrency[i]);
                        }
                    }
                }

                // Asks the UITable to lay out the new children on its next update.
                m_uiTableCurrency.repositionNow = true;
            }
        }

        /// <summary>
        /// Releases each widget and removes its GameObject through UiLogic, skipping null entries,
        /// then empties the map; a null map means Init never ran or Release already did.
        /// </summary>
        public void ClearCurrency()
        {
            if (m_ltCurrency == null)
            {
                return;
            }

            foreach (KeyValuePair<E_CoinType, UiCurrencyPanel> aPanel in m_ltCurrency)
            {
                if (aPanel.Value == null)
                {
                    continue;
                }

                aPanel.Value.Release();
                UiLogic.RemovePanel(aPanel.Value.gameObject);
            }
            m_ltCurrency.Clear();
        }

        private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }

            // Cleared first, so a reused panel keeps no handler from an earlier type; YuLin,
            // ChangeableCurrency, Prestige, StarCurrency and unlisted types are left without one.
            panel.EventOnClickCurrency = null;

            switch (eCoinType)
            {
                case E_CoinType.E_CoinType_Gold:

                    panel.EventOnClickCurrency = OnClickGold;
                    break;
                case E_CoinType.E_CoinType_BindGold:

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
                case E_CoinType.E_CoinType_YuLin:
                    break;
                case E_CoinType.E_CoinType_ChangeableCurrency:
                    break;
                case E_CoinType.Prestige:
                    break;
                case E_CoinType.Silver:

                    panel.EventOnClickCurrency = OnClickSilver;
                    break;
                case E_CoinType.E_CoinType_StarCurrency:
                    break;
                case E_CoinType.PetHighDrawACardItem:
                    panel.EventOnClickCurrency = OnClickPetHighDrawACardItem;
                    break;
                case E_CoinType.PetLowDrawACardItem:
                    panel.EventOnClickCurrency = OnClickPetLowDrawACardItem;
                    break;
                case E_CoinType.LuckWheelCurrency:
                    panel.EventOnClickCurrency = OnClickLuckWheelCurrency;
                    break;
                default:
                    break;
            }
        }

        //货币点击逻辑
        private void OnClickGold(GameObject obj)
        {
            // Gold, Honor and Contribution each look up a fixed item id in the item table and show
            // its tip, creating the shared tip logic on first use; an id missing from the table
            // does nothing.
            if (AData<ItemBaseData>.Dict.ContainsKey(50000002))
            {
                ItemBaseData itemBaseData = AData<ItemBaseData>.Dict[50000002];
                if (itemBaseData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemBaseData, null, null, false, false, true, false);
                }
            }
        }
        /// <summary>
        /// Bind gold and silver open the exchange window with their own exchange type, and do
        /// nothing when the item logic or the exchange logic is absent.
        /// </summary>
        private void OnClickBindGold(GameObject go)
        {
            if (CGameMaster.Instance.MoudlePlay.ItemLogic != null && 
                CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
            {
                CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(
                    UiExchangeCoinsLogic.E_ExchangeType.E_ExchangeType_Arrears);
            }
        }
        private void OnClickHonor(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                ItemBaseData itemBaseData = AData<ItemBaseData>.Dict[50000006];
                if (itemBaseData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemBaseData, null, null, false, false, true, false);
                }
            }
        }
        private void OnClickContribution(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                ItemBaseData itemBaseData = AData<ItemBaseData>.Dict[50000008];
                if (itemBaseData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemBaseData, null, null, false, false, true, false);
                }
            }
        }
        /// <summary>
        /// Opens the UI registered for E_UIForType_CommonBuyJade through the play module.
        /// </summary>
        private void OnClickJade(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.E_UIForType_CommonBuyJade);
        }
        private void OnClickSilver(GameObject go)
        {
            if (CGameMaster.Instance.MoudlePlay.ItemLogic != null && 
                CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
            {
                CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(
                    UiExchangeCoinsLogic.E_ExchangeType.SilverExchange);
            }
        }

        /// <summary>
        /// Both pet draw items open quick-buy for the item id that CTools maps their coin type to.
        /// </summary>
        private void OnClickPetHighDrawACardItem(GameObject obj)
        {
            CGameMaster.Instance.MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem));
        }

        private void OnClickPetLowDrawACardItem(GameObject obj)
        {
            CGameMaster.Instance.MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem));
        }
        /// <summary>
        /// Follows the same lookup-and-tip flow as Gold, but the id comes from CTools and the sixth
        /// OpenWithItemData argument is false instead of true.
        /// </summary>
        private void OnClickLuckWheelCurrency(GameObject obj)
        {
            int nitemId = CTools.GetCurrencyId(E_CoinType.LuckWheelCurrency);
            if (AData<ItemBaseData>.Dict.ContainsKey(nitemId))
            {
                ItemBaseData itemBaseData = AData<ItemBaseData>.Dict[nitemId];
                if (itemBaseData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemBaseData, null, null, false, false, false, false);
                }
            }
        }

        /// <summary>
        /// Only types present in the map are refreshed, using the new amount; events after Release
        /// find a null map and are ignored. Example: with only Gold and Jade shown, a Silver change
        /// does nothing.
        /// </summary>
        void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            if (m_ltCurrency != null)
            {
                if (m_ltCurrency.ContainsKey(eCoinType))
                {
                    m_ltCurrency[eCoinType].UpdateCurrency(nNowNum);
                }
            }
        }
    }
}
