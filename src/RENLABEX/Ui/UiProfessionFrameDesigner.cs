/*
 * Builds a framed window with a row of function buttons, a currency bar and a close button, all
 * driven by the UiProfessionFrameLogic cast from UiLogic in Init. The buttons are either the
 * panels serialized in m_ltBtnPanel or clones of a prefab, one per ArrFrams entry, and
 * m_bAddBtnPanel records which kind so that rebuilding and Release tear them down the matching
 * way. Init subscribes to logic and play-module events, and Release removes the same handlers.
 * Currency panels are rebuilt on ShowFinished and frame changes and kept by coin type, so
 * coin-change events update the right count. Clicking a currency opens item tips or exchange
 * windows.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    class UiProfessionFrameDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Set by casting UiLogic in Init. If the cast yields null, the button and event setup in
        /// Init is skipped, and InitMainFrameBtn returns early.
        /// </summary>
        UiProfessionFrameLogic m_logic;

        [SerializeField, Tooltip("背景")]
        UITexture m_uiBg;
        [SerializeField, Tooltip("货币挂点")]
        UITable m_uiTableCurrency;
        [SerializeField, Tooltip("按钮挂点")]
        UITable m_uiTableBtnGroup;
        [SerializeField, Tooltip("关闭按钮")]
        GameObject m_uiCloseBtn;

        [SerializeField()]
        List<UiProfessionFrameBtnPanel> m_ltBtnPanel;

        /// <summary>
        /// Copy of UiLogic.UiLogicIndex taken at Init.
        /// </summary>
        public int m_nUiLogicIndex;
        /// <summary>
        /// Active button list: either the prefab-built panels or the same list object as
        /// m_ltBtnPanel. Its indices match frame indices, so LastFramIdx indexes into it directly.
        /// </summary>
        List<UiProfessionFrameBtnPanel> m_ltBtnGroup = null;
        /// <summary>
        /// True once the serialized panels have been adopted. From then on they are only released,
        /// never cleared through ToolsForUI, because they belong to the prefab.
        /// </summary>
        bool m_bAddBtnPanel = false;
        /// <summary>
        /// One panel per shown coin type. Because Add is used, a coin type listed twice in
        /// ShowCurrency throws on the duplicate key.
        /// </summary>
        Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency = null;
        /// <summary>
        /// Created on the first tip-opening click and reused for later ones.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic;

        public override void Init()
        {
            base.Init();
            m_nUiLogicIndex = this.UiLogic.UiLogicIndex;
            m_logic = (UiProfessionFrameLogic)UiLogic;
            // Created before any subscription, so RefreshCoinChanged and ClearCurrency always find
            // a dictionary.
            m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();

            if (null != m_logic)
            {
                InitMainFrameBtn();
                m_logic.EventChangeToFrame += _OnClickFuncBtn;
                m_logic.OnFrameArrayChanged += InitMainFrameBtn;
                // Removing before adding keeps a single handler attached even if Init runs again
                // against the same play module.
                m_logic.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
                m_logic.MoudlePlay.EventCoinNumChanged += RefreshCoinChanged;
                m_logic.EventChangeFrameUpdate += ChangeFrameUpdate;
                m_logic.MoudlePlay.EventChangingMap += ChangeMap;
            }

            if ((null != m_uiBg) && (null != m_logic.BgTexture))
            {
                Texture texture = m_logic.AddTextureWithPath(m_logic.BgTexture);
                m_uiBg.mainTexture = texture;
            }

            if (null != m_uiCloseBtn)
            {
                UIEventListener.Get(m_uiCloseBtn).onClick = ClickClose;
            }
        }

        private void ClickClose(GameObject go)
        {
            m_logic.Close();
        }

        public override void OnSelfEnterScene()
        {
            InitMainFrameBtn();
            base.OnSelfEnterScene();
        }

        void InitMainFrameBtn()
        {
            if (null == m_logic)
            {
                return;
            }
            // On a rebuild, serialized panels are released and then set up again below, while
            // prefab clones are destroyed through ClearPanelList, which calls OnReleaseBtn for
            // each one.
            if (m_bAddBtnPanel)
            {
                for (int i = 0; i < m_ltBtnGroup.Count; i++)
                {
                    m_ltBtnGroup[i].Release();
                }
            }
            else
            {
                ToolsForUI.ClearPanelList(ref m_ltBtnGroup, UiLogic, OnReleaseBtn);
            }

            int[] arrFrams = m_logic.ArrFrams;
            // No serialized panels means the buttons are cloned from the prefab. Otherwise the
            // inspector panels are reused.
            if (null == m_ltBtnPanel || m_ltBtnPanel.Count == 0)
            {
                if (null != m_uiTableBtnGroup && null != arrFrams)
                {
                    // Called once per cloned panel with its index, which goes to both Setup and
                    // GetButtonData, so button i drives frame i.
                    DelegateNGUIDesignerUpdatePanel<UiProfessionFrameBtnPanel> del = delegate(UiProfessionFrameBtnPanel aPanel, int nIndex)
                    {
                        if (null != aPanel)
                        {
                            aPanel.UiLogic = UiLogic;
                            aPanel.Init();
                            aPanel.EventClick = OnClickFuncBtn;
                            aPanel.Setup(m_logic.MoudlePlay, nIndex, m_logic.GetButtonData(nIndex));
                        }
                    };
                    // Clones exactly arrFrams.Length panels under the button table.
                    AddPanelList(ref m_ltBtnGroup, UiLogic, arrFrams.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/SecondJobCommonBigBGWindow_ToggleModel.prefab", m_uiTableBtnGroup.transform, del);
					if (m_uiTableBtnGroup != null) {
						// Asks the table to lay out its children again now that they have changed.
						m_uiTableBtnGroup.repositionNow = true;
					}
				}
            }
            else
            {
                if (null != m_uiTableBtnGroup && null != arrFrams)
                {
                    for (int i = 0; i < m_ltBtnPanel.Count; i++)
                    {
                        // Serialized panels beyond the frame count are skipped and left as they
                        // were. For example, 5 panels and 3 frames leave panels 3 and 4 without
                        // setup.
                        if (i < arrFrams.Length)
                        {
                            m_ltBtnPanel[i].UiLogic = UiLogic;
                            m_ltBtnPanel[i].Init();
                            m_ltBtnPanel[i].EventClick = OnClickFuncBtn;
                            m_ltBtnPanel[i].Setup(m_logic.MoudlePlay, i, m_logic.GetButtonData(i));
                        }
                    }
					if (m_uiTableBtnGroup != null) {
						m_uiTableBtnGroup.repositionNow = true;
					}
					// Shares the list object rather than copying it, so the index lookups below
					// see the serialized panels.
					m_ltBtnGroup = m_ltBtnPanel;
                    m_bAddBtnPanel = true;
                }
            }

            // Re-marks the button of the frame last shown.
            this.UpdateBtnPanel();            
        }

        public override void ShowFinished()
        {
            this.UpdateBtnPanel();
            this.InitCurrency();
            base.ShowFinished();
        }

        void UpdateBtnPanel()
        {
            // LastFramIdx of -1, or an index past the button count, marks nothing.
            if (null != m_ltBtnGroup &&
                m_logic.LastFramIdx >= 0 &&
                m_ltBtnGroup.Count > m_logic.LastFramIdx)
            {
                UiProfessionFrameBtnPanel panel = m_ltBtnGroup[m_logic.LastFramIdx];
                if (panel != null)
                {
                    panel.Set(true);
                }
            }
        }

        /// <summary>
        /// Handler for the logic's EventChangeFrameUpdate. It rebuilds the currency bar from the
        /// current ShowCurrency list and toggles the last frame's button on.
        /// </summary>
        void ChangeFrameUpdate()
        {
            InitCurrency();

            if (null != m_ltBtnGroup &&
                m_logic.LastFramIdx >= 0 &&
                m_ltBtnGroup.Count > m_logic.LastFramIdx)
            {
                UiProfessionFrameBtnPanel panel = m_ltBtnGroup[m_logic.LastFramIdx];
                if (panel != null)
                {
                    panel.SetToggleValue(true);
                }
            }
        }

        void InitCurrency()
        {
            if ((null != m_logic) && (null != m_uiTableCurrency))
            {
                GameObject uiClone = null;
                UiCurrencyPanel logic = null;
                int currencyId = 0;

                // Clears the old panels first, so repeated calls replace the currency bar instead
                // of stacking panels.
                ClearCurrency();

                for (int i = 0; i < m_logic.ShowCurrency.Count; ++i)
                {
                    currencyId = CTools.GetCurrencyId(m_logic.ShowCurrency[i]);

                    // Coin types whose currency id is 0 get no panel and no dictionary entry, so
                    // RefreshCoinChanged ignores their changes.
                    if (0 == currencyId)
                    {
                        continue;
                    }

                    uiClone = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_uiTableCurrency.transform);
                    if (null != uiClone)
                    {
                        logic = uiClone.GetComponent<UiCurrencyPanel>();
                        if (null != logic)
                        {
                            // The starting count is read from RoleInfo. Later changes arrive
                            // through RefreshCoinChanged.
                            logic.SetUp(currencyId, m_logic.MoudlePlay.RoleInfo.GetCurrencyNum(m_logic.ShowCurrency[i]));
                            m_ltCurrency.Add(m_logic.ShowCurrency[i], logic);
                            SetUpPanelBtnClick(logic, m_logic.ShowCurrency[i]);
                        }
                    }
                }

                // Lays the table out again after the panels were added.
                m_uiTableCurrency.repositionNow = true;
            }
        }

        /// <summary>
        /// 清除货币
        /// </summary>
        public void ClearCurrency()
        {
            // Each panel's GameObject is handed back to the logic's RemovePanel, and then the map
            // is emptied so InitCurrency can add the same coin types again.
            foreach (var pair in m_ltCurrency)
            {
                m_logic.RemovePanel(pair.Value.gameObject);
            }
            m_ltCurrency.Clear();
        }

        /// <summary>
        /// 货币点击逻辑
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="eCoinType"></param>
        private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }

            // Clearing the handler first means coin types without a case below leave the panel
            // unclickable, and a reused panel loses any earlier handler.
            panel.EventOnClickCurrency = null;

            switch (eCoinType)
            {
                case E_CoinType.gold:// 金币
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickGold);
                    break;
                case E_CoinType.gold_bind:// 绑定金币
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickBindGold);
                    break;
                case E_CoinType.star:// 仙魂
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickHonor);
                    break;
                case E_CoinType.Talent:// 贡献
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickContribution);
                    break;
                case E_CoinType.vip_point:// 元宝
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickJade);
                    break;
                case E_CoinType.Experience://  invalid
                    break;
                case E_CoinType.bp_charge:// invalid
                    break;
                case E_CoinType.bp_free:// invalid
                    break;
                case E_CoinType.bo_money:
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickSilver);
                    break;
                case E_CoinType.ia_xiufen: //invalid
                    break;
                case E_CoinType.PetHighDrawACardItem:
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickPetHighDrawACardItem);
                    break;
                case E_CoinType.PetLowDrawACardItem:
                    panel.EventOnClickCurrency = new UiCurrencyPanel.DelegataOnClcikCurrency(this.OnClickPetLowDrawACardItem);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks up the item data by this coin's currency id. A missing or null entry means the
        /// click does nothing.
        /// </summary>
        private void OnClickPetLowDrawACardItem(GameObject obj)
        {
            ItemBaseData tempInfo = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem), out tempInfo))
            {
                if (tempInfo != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(tempInfo, null, null, false, false, true, false, 1);
                }
            }
        }

        /// <summary>
        /// Same flow as the low draw-card handler, using the high draw-card coin type.
        /// </summary>
        private void OnClickPetHighDrawACardItem(GameObject obj)
        {
            ItemBaseData tempInfo = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem), out tempInfo))
            {
                if (tempInfo != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(tempInfo, null, null, false, false, true, false, 1);
                }
            }
        }

        /// <summary>
        /// Uses a fixed item id as the dictionary key instead of a CTools lookup. If no such entry
        /// exists, the click does nothing.
        /// </summary>
        private void OnClickGold(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000002))
            {
                var baseData = AData<ItemBaseData>.Dict[50000002];
                if (baseData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(baseData, null, null, false, false, true, false, 1);
                }
            }
        }

        /// <summary>
        /// Same pattern as OnClickGold with a different fixed item id.
        /// </summary>
        private void OnClickContribution(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                var baseData = AData<ItemBaseData>.Dict[50000008];
                if (baseData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(baseData, null, null, false, false, true, false, 1);
                }
            }
        }

        /// <summary>
        /// Same pattern as OnClickGold with a different fixed item id.
        /// </summary>
        private void OnClickHonor(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                var baseData = AData<ItemBaseData>.Dict[50000006];
                if (baseData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(baseData, null, null, false, false, true, false, 1);
                }
            }
        }

        /// <summary>
        /// Goes through the global CGameMaster play module rather than m_logic, so it does not
        /// depend on m_logic being set.
        /// </summary>
        private void OnClickJade(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.golg_coin_Exchange);
        }

        private void OnClickSilver(GameObject go)
        {
            // Each link in the chain is checked, so a missing exchange logic makes the click do
            // nothing.
            if (m_logic != null && m_logic.MoudlePlay != null && m_logic.MoudlePlay.ItemLogic != null && m_logic.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
            {
                m_logic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Exchange_Silver);
            }
        }

        private void OnClickBindGold(GameObject go)
        {
            if (m_logic != null && m_logic.MoudlePlay != null && m_logic.MoudlePlay.ItemLogic != null && m_logic.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
            {
                m_logic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Exchange_Bind);
            }
        }

        /// <summary>
        /// Tears down buttons the same way InitMainFrameBtn does, then drops every handler added in
        /// Init and destroys the currency panels.
        /// </summary>
        public override void Release()
        {
            if (m_bAddBtnPanel)
            {
                for (int i = 0; i < m_ltBtnGroup.Count; i++)
                {
                    m_ltBtnGroup[i].Release();
                }
            }
            else
            {
                ToolsForUI.ClearPanelList(ref m_ltBtnGroup, UiLogic, OnReleaseBtn);
            }

            if (null != m_logic)
            {
                m_logic.OnFrameArrayChanged -= InitMainFrameBtn;
                m_logic.EventChangeToFrame -= _OnClickFuncBtn;
                m_logic.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
                m_logic.EventChangeFrameUpdate -= ChangeFrameUpdate;
                m_logic.MoudlePlay.EventChangingMap -= ChangeMap;

                // Same work as ClearCurrency, guarded here against a map that was never created.
                if (null != m_ltCurrency)
                {
                    foreach (var pair in m_ltCurrency)
                    {
                        m_logic.RemovePanel(pair.Value.gameObject);
                    }
                    m_ltCurrency.Clear();
                }


                // Once this is null, InitMainFrameBtn returns without doing anything.
                m_logic = null;
            }

            base.Release();
        }

        /// <summary>
        /// Handler for the play module's EventChangingMap. It lays out the currency table at once
        /// with Reposition instead of waiting for repositionNow.
        /// </summary>
        void ChangeMap()
        {
			if (m_uiTableCurrency != null) {
				m_uiTableCurrency.Reposition();
			}
		}

        /// <summary>
        /// Per-panel callback passed to ToolsForUI.ClearPanelList.
        /// </summary>
        void OnReleaseBtn(UiProfessionFrameBtnPanel aPanel, int nIndex)
        {
            if (null != aPanel)
            {
                aPanel.Release();
            }
        }


        /// <summary>
        /// Exposed to the editor through the attribute, and closes the logic as ClickClose does.
        /// </summary>
        [BomberUiMethodEditor]
        void CloseWindow()
        {
            m_logic.Close();
        }

        void FreshResourceNumber()
        {

        }

        [BomberUiMethodEditor]
        void AddResource()
        {

        }

        /// <summary>
        /// Only coin types that have a panel are updated. The old count is not used.
        /// </summary>
        private void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            if (null != m_ltCurrency && m_ltCurrency.ContainsKey(eCoinType))
            {
                m_ltCurrency[eCoinType].UpdateCurrency(nNowNum);
            }
        }

        /// <summary>
        /// Matches the button click delegate signature, which returns nothing, and discards the
        /// result.
        /// </summary>
        void OnClickFuncBtn(int index)
        {
            _OnClickFuncBtn(index);
        }


        /// <summary>
        /// Index -1 is ignored. Otherwise the logic decides whether to switch frames. On refusal,
        /// the button of the frame still shown is toggled back on; on success, the clicked button
        /// is toggled on. For example, on frame 1, clicking 3 and being refused re-toggles button
        /// 1. Returns false when m_logic is null.
        /// </summary>
        bool _OnClickFuncBtn(int index)
        {
            if (index == -1)
            {
                return false;
            }

            int realIndex = index;
            if (null != m_logic)
            {
                bool ret = m_logic.ChangeFrame(realIndex);

                if (!ret)
                {
                    if (null != m_ltBtnGroup && m_logic.LastFramIdx >= 0 && m_logic.LastFramIdx < m_ltBtnGroup.Count)
                    {
                        m_ltBtnGroup[m_logic.LastFramIdx].SetToggleValue(true);
                    }
                }
                else
                {
                    if (null != m_ltBtnGroup && realIndex >= 0 && realIndex < m_ltBtnGroup.Count)
                    {
                        m_ltBtnGroup[realIndex].SetToggleValue(true);
                    }
                }

                return ret;
            }

            return false;
        }
    }
}
