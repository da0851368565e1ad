/*
 * Builds the amulet equipment screen: it wires the close and return buttons, hands the shared
 * UiAmuletEquipLogic and its two data models to the list panel and the centre panel, and selects
 * the first amulet. It also spawns one currency panel per coin type taken from a fixed
 * MeunButtonData entry and gives some of them click handlers that open an item tip or an exchange
 * window. The currency panels are refreshed whenever the game reports a coin change. Release
 * undoes the event subscription, removes the spawned currency panels and releases both child
 * panels before the base class.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 神器界面
    /// </summary>
    public class UiAmuletEquipDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("神器列表")]
        UiAmuletEquipListPanel m_aAmuletEquipListPanel = null;

        [SerializeField, Header("中心面板")]
        UiAmuletEquipCenterPanel m_aAmuletEquipCenterPanel = null;

        [SerializeField, Tooltip("货币挂点")]
        UITable m_tableCurrency;

        [SerializeField, Header("关闭按钮")]
        GameObject m_btnClose = null;

        [SerializeField, Header("左下角神器按钮")]
        GameObject m_btnAmuletEquip = null;

        [SerializeField, Header("左下角神器红点")]
        UISprite m_redPointAmuletEquipBtn;

        /// <summary>
        /// UiLogic cast to the amulet logic type; the buttons, the child panels and ClearCurrency
        /// all reach the game state through it.
        /// </summary>
        UiAmuletEquipLogic m_uiAmuletEquipLogic = null;

        /// <summary>
        /// Maps each shown coin type to the panel spawned for it, so ClearCurrency can find and
        /// remove every spawned panel before a rebuild or on Release.
        /// </summary>
        Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency = null;

        public override void Init()
        {
            base.Init();
            // The cast gives null if UiLogic is another logic type, and the child-panel setup
            // below is skipped in that case.
            m_uiAmuletEquipLogic = UiLogic as UiAmuletEquipLogic;

            // The red point on the bottom-left amulet button is set once, from the current state,
            // when the screen opens.
            ToolsForUI.FastSetActive(m_redPointAmuletEquipBtn, m_uiAmuletEquipLogic.MoudlePlay.NationalTreasureLogic.GetAmuletRedPoint());

            if (m_btnClose != null)
            {
                UIEventListener.Get(m_btnClose).onClick = OnCloseBtnClick;
            }
            if (m_btnAmuletEquip != null)
            {
                UIEventListener.Get(m_btnAmuletEquip).onClick = OnReturnAmuletClick;
            }

            if (m_uiAmuletEquipLogic != null)
            {
                if (m_aAmuletEquipListPanel != null)
                {
                    // Each child panel gets the same UiLogic before its Init, so clicks inside the
                    // panel reach the same logic object as this screen.
                    m_aAmuletEquipListPanel.UiLogic = UiLogic;
                    m_aAmuletEquipListPanel.Init();

                    m_aAmuletEquipListPanel.Setup(m_uiAmuletEquipLogic.AmuletEquipListDataModel);
                }
                if (m_aAmuletEquipCenterPanel != null)
                {
                    m_aAmuletEquipCenterPanel.UiLogic = UiLogic;
                    m_aAmuletEquipCenterPanel.Init();

                    m_aAmuletEquipCenterPanel.Setup(m_uiAmuletEquipLogic.AmuletEquipCenterDataModel);
                }
            }

            // The coin list is built only while ShowCurrency is null; Release sets it back to
            // null, so it is read again from the table on the next open.
            if (ShowCurrency == null)
            {
                MeunButtonData mbd = null;
                if (AData<MeunButtonData>.Dict.TryGetValue(79000209, out mbd))
                {
                    if (mbd != null && mbd.ltCurrency != null)
                    {
                        List<E_CoinType> ltCur = new List<E_CoinType>();

                        E_CoinType eC = E_CoinType.None;
                        // Entries that CTools maps to E_CoinType.None are dropped, so ShowCurrency
                        // can be shorter than mbd.ltCurrency, e.g. three table entries with one
                        // unknown give two coin types.
                        for (int i = 0; i < mbd.ltCurrency.Length; i++)
                        {
                            eC = CTools.GetCurrencyType(mbd.ltCurrency[i]);
                            if (eC != E_CoinType.None)
                            {
                                ltCur.Add(eC);
                            }
                        }

                        ShowCurrency = ltCur.ToArray();
                        // CurrencyPanels is sized to match ShowCurrency; slot i always belongs to
                        // ShowCurrency[i], which OnCoinChange depends on.
                        CurrencyPanels = new UiCurrencyPanel[ShowCurrency.Length];
                    }
                }
            }

            // Runs even when no coin list was built; InitCurrency then still subscribes to coin
            // changes and clears old panels before returning.
            InitCurrency();
            // Index 0 picks the first amulet; the list panel also applies the model's selection
            // one frame after its setup.
            m_uiAmuletEquipLogic.SelectOne(0);
        }

        /// <summary>
        /// Coin types to show, in table order; null until Init reads the table.
        /// </summary>
        E_CoinType[] ShowCurrency = null;

        /// <summary>
        /// Spawned panel per ShowCurrency index; a slot stays null when the coin has no id or the
        /// prefab gives no UiCurrencyPanel.
        /// </summary>
        UiCurrencyPanel[] CurrencyPanels = null;

        private void InitCurrency()
        {
            // Paired with the removal in Release.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += OnCoinChange;
            if (UiLogic != null && m_tableCurrency != null)
            {
                if (m_ltCurrency == null)
                {
                    m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();
                }
                GameObject panelObj = null;
                UiCurrencyPanel curcyPanel = null;
                int nCurrencyID = 0;

                // Clears old panels first, so calling InitCurrency again does not stack a second
                // set of panels under the table.
                ClearCurrency();

                if (ShowCurrency == null)
                {
                    return;
                }
                for (int i = 0; i < ShowCurrency.Length; i++)
                {
                    nCurrencyID = CTools.GetCurrencyId(ShowCurrency[i]);

                    // A coin type whose id is 0 gets no panel and its CurrencyPanels slot stays
                    // null.
                    if (nCurrencyID != 0)
                    {
                        panelObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_tableCurrency.transform);
                        if (panelObj != null)
                        {
                            curcyPanel = panelObj.GetComponent<UiCurrencyPanel>();
                            if (curcyPanel != null)
                            {
                                curcyPanel.SetUp(nCurrencyID, CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(ShowCurrency[i]));

                                // Each coin type may appear only once in ShowCurrency, since
                                // Dictionary.Add throws ArgumentException on a repeated key.
                                m_ltCurrency.Add(ShowCurrency[i], curcyPanel);
                                SetUpPanelBtnClick(curcyPanel, ShowCurrency[i]);
                            }

                            // Stored even when the component is missing, so the slot holds null
                            // and OnCoinChange skips it.
                            CurrencyPanels[i] = curcyPanel;
                        }
                    }
                }
                // The UITable lays out the children added above; without this the new panels keep
                // their spawn positions.
                m_tableCurrency.Reposition();
            }
        }

        /// <summary>
        /// The event arguments are not read: every slot is rebuilt from RoleInfo, so one change to
        /// any coin refreshes all shown coins.
        /// </summary>
        private void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
        {
            for (int i = 0; i < CurrencyPanels.Length; i++)
            {
                int nCurrencyID = CTools.GetCurrencyId(ShowCurrency[i]);
                if (CurrencyPanels[i] != null)
                {
                    CurrencyPanels[i].SetUp(nCurrencyID, CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(ShowCurrency[i]));
                }
            }
        }

        /// <summary>
        /// Removes each spawned currency panel through the logic and empties the map; the
        /// CurrencyPanels array is left as it is.
        /// </summary>
        public void ClearCurrency()
        {
            foreach (var v in m_ltCurrency)
            {
                m_uiAmuletEquipLogic.RemovePanel(v.Value.gameObject);
            }
            m_ltCurrency.Clear();
        }

        /// <summary>
        /// Created on the first click of any tip handler and then reused by all of them.
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic = null;
        private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }
            // Cleared first so a reused panel does not keep a handler from an earlier coin type;
            // types with no case below get no click handler.
            panel.EventOnClickCurrency = null;
            switch (eCoinType)
            {
                case E_CoinType.Gold:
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
                case E_CoinType.Moneypoint:
                    panel.EventOnClickCurrency = OnClickJade;
                    break;
                case E_CoinType.Achievement:
                    break;
                case E_CoinType.SkyCoin:
                    break;
                case E_CoinType.EnergyEazy:
                    break;
                case E_CoinType.Gift:
                    panel.EventOnClickCurrency = OnClickSilver;
                    break;
                case E_CoinType.SportsCoin:
                    break;
                case E_CoinType.GodWeaponEnergy:
                    panel.EventOnClickCurrency = OnClickAmuletEquipEnergy;
                    break;
            }
        }

        /// <summary>
        /// Opens the item tip for a fixed ItemBaseData entry; nothing happens if the entry is
        /// absent or null.
        /// </summary>
        private void OnClickAmuletEquipEnergy(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50001671))
            {
                ItemBaseData itemData = AData<ItemBaseData>.Dict[50001671];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }

                    m_aItemTipsLogic.OpenWithItemData(itemData);
                }
            }
        }

        private void OnClickGold(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000002))
            {
                ItemBaseData itemData = AData<ItemBaseData>.Dict[50000002];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }

                    m_aItemTipsLogic.OpenWithItemData(itemData);
                }
            }
        }

        /// <summary>
        /// Each link of the CGameMaster chain is checked, and the bind-gold to gold exchange window
        /// opens only when all of them exist.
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
            CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.BindGoldToGold);
        }

        private void OnClickHonor(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                ItemBaseData itemData = AData<ItemBaseData>.Dict[50000006];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }

                    m_aItemTipsLogic.OpenWithItemData(itemData);
                }
            }
        }

        private void OnClickContribution(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                ItemBaseData itemData = AData<ItemBaseData>.Dict[50000008];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }

                    m_aItemTipsLogic.OpenWithItemData(itemData);
                }
            }
        }

        private void OnClickJade(GameObject go)
        {
            // Unlike the other handlers, no part of the CGameMaster chain is checked before the
            // call.
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.PointExchangeUi);
        }

        /// <summary>
        /// Opens the silver to gift exchange window after the same chain of null checks as
        /// OnClickBindGold, minus the CGameMaster.Instance check.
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
            CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.SilverToGift);
        }

        public override void Release()
        {
            // Removed first so no coin change reaches this screen while its panels are being torn
            // down.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= OnCoinChange;
            // Resetting ShowCurrency makes the next Init read the coin list from the table again.
            ShowCurrency = null;
            ClearCurrency();
            if (m_aAmuletEquipListPanel != null)
            {
                m_aAmuletEquipListPanel.Release();
            }
            if (m_aAmuletEquipCenterPanel != null)
            {
                m_aAmuletEquipCenterPanel.Release();
            }
            base.Release();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void OnCloseBtnClick(GameObject go)
        {
            // Closes the main amulet screen as well as this one, so closing here leaves neither
            // open.
            m_uiAmuletEquipLogic.MoudlePlay.NationalTreasureLogic.AmuletMainLogic.Close();
            m_uiAmuletEquipLogic.Close();
        }

        /// <summary>
        /// 返回神器界面
        /// </summary>
        /// <param name="go"></param>
        public void OnReturnAmuletClick(GameObject go)
        {
            m_uiAmuletEquipLogic.MoudlePlay.NationalTreasureLogic.AmuletMainLogic.Open();

            // The red-point event is raised only when it has subscribers, after the main screen is
            // reopened and before this screen closes.
            if (m_uiAmuletEquipLogic.MoudlePlay.NationalTreasureLogic.EventUpdateMainRedPoint != null)
            {
                m_uiAmuletEquipLogic.MoudlePlay.NationalTreasureLogic.EventUpdateMainRedPoint();
            }
            m_uiAmuletEquipLogic.Close();
        }
    }
}
