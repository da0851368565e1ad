/*
 * Runs a tabbed main window: it builds one toggle button per CFramePara in the frame logic's
 * ArrFrams, fills a row of currency panels from ShowCurrency, and passes tab and close clicks back
 * to UiMainFrameLogic. Init casts UiLogic, builds the buttons and subscribes to logic and
 * play-module events. ShowFinished selects the current frame's button and builds the currencies,
 * and Release removes the subscriptions and frees the panels. Tab and close clicks first check the
 * skill-upgrade and skill-hexagram windows for unsaved changes and may wait behind a two-button
 * message box. m_ltBtnGroup is the shared list whose index matches both ArrFrams and LastFramIdx.
 */
using LiteExtra;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    class UiMainFrameDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Cast of UiLogic made in Init; every handler below reads the play module and frame data
        /// through it.
        /// </summary>
        UiMainFrameLogic m_iUiMainFrameLogic = null;

        [SerializeField, Tooltip("背景")]
        UITexture m_uiBg = null;

        [SerializeField, Tooltip("货币挂点")]
        UITable m_uiTableCurrency = null;

        [SerializeField, Tooltip("按钮挂点")]
        UITable m_uiTableBtnGroup = null;

        [SerializeField, Tooltip("关闭按钮")]
        GameObject m_uiCloseBtn = null;

        /// <summary>
        /// Buttons placed in the prefab; when this list has entries they are reused instead of
        /// loading the toggle prefab per frame.
        /// </summary>
        [SerializeField]
        List<UiFrameBtnPanel> m_ltBtnPanel = null;

        [SerializeField, Tooltip("充值按钮")]
        GameObject theVipBtn;

        /// <summary>
        /// Live tab buttons in ArrFrams order, so LastFramIdx and the frame parameter index
        /// straight into it; it is either m_ltBtnPanel itself or a list filled by AddPanelList.
        /// </summary>
        List<UiFrameBtnPanel> m_ltBtnGroup = null;

        /// <summary>
        /// True only when m_ltBtnGroup is the serialized m_ltBtnPanel list; Release then only calls
        /// Release on each button instead of removing them through ClearPanelList.
        /// </summary>
        bool m_bAddBtnPanel = false;

        /// <summary>
        /// One panel per shown coin type; RefreshCoinChanged looks panels up here by coin type.
        /// </summary>
        Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency = null;

        /// <summary>
        /// Item tips logic created on the first currency click that needs it and reused afterwards.
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic = null;

        /// <summary>
        /// Used for any button count other than exactly six, including zero, one to five, and seven
        /// or more.
        /// </summary>
        [SerializeField, Tooltip("5个按键及以下的Table的posY值")]
        float m_fCommonTableY = 208;
        [SerializeField, Tooltip("6个按键时Table的posY值")]
        float m_fSixTableY = 250;

        /// <summary>
        /// Copied from UiLogic in Init.
        /// </summary>
        public int m_nUiLogicIndex = 0;
        /// <summary>
        /// Order matters: the dictionary must exist before any currency code runs, and the buttons
        /// are built before the events that select them are hooked.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_nUiLogicIndex = UiLogic.UiLogicIndex;
            m_iUiMainFrameLogic = (UiMainFrameLogic)UiLogic;
            m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();
            if (m_iUiMainFrameLogic != null)
            {
                InitMainFrameBtn();
                m_iUiMainFrameLogic.EventChangeToFrame += _OnClickFuncBtn;
                // Removing before adding leaves exactly one RefreshCoinChanged subscription even
                // if Init runs twice; the other events here are only added.
                m_iUiMainFrameLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
                m_iUiMainFrameLogic.MoudlePlay.EventCoinNumChanged += RefreshCoinChanged;
                m_iUiMainFrameLogic.EventChangeFrameUpdate += ChangeFrameUpdate;
                m_iUiMainFrameLogic.MoudlePlay.EventChangingMap += ChangeMap;
                m_iUiMainFrameLogic.MoudlePlay.ItemLogic.EventCallBossCloseBagDes += CloseFrame;
            }
            // The background is only replaced when both the texture widget and a path from the
            // logic exist; otherwise the prefab's texture stays.
            if (m_uiBg != null && m_iUiMainFrameLogic.BgTexture != null)
            {
                Texture tx = m_iUiMainFrameLogic.AddTextureWithPath(m_iUiMainFrameLogic.BgTexture);
                m_uiBg.mainTexture = tx;
            }
            if (theVipBtn != null)
            {
                theVipBtn.SetActive(m_iUiMainFrameLogic.BackdropType == UiMainFrameLogic.EBackdropType.Pet);//如果是EBackdropType.Pet 宠物就显示vip
            }
            if (m_uiCloseBtn != null)
            {
                UIEventListener.Get(m_uiCloseBtn).onClick = ClickClose;
            }
            if (theVipBtn != null)
            {
                UIEventListener.Get(theVipBtn).onClick = ClickThePay;
            }
            // Lets the logic push a new frame list into RefreshArrPara; Release sets it back to
            // null.
            m_iUiMainFrameLogic.delRefreshArrFramePara = RefreshArrPara;
        }

        void ClickThePay(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.MallRecharge);
        }
        /// <summary>
        /// The hexagram check runs first, so if both skill windows are showing with changes, only
        /// the hexagram prompt appears. In both prompts the first callback closes without sending
        /// and the second sends the pending change and then closes.
        /// </summary>
        void ClickClose(GameObject go)
        {
            if (this.m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.IsShowing && m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.isChangeState)
            {
                m_iUiMainFrameLogic.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90178431), CTools.GetTextByStrID(90178379), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), CloseMainPanel, OnSkillJewelChangeClickOKClose);
                return;
            }
            if (this.m_iUiMainFrameLogic.MoudlePlay.UiSkillUpgradeLogic.IsShowing && m_iUiMainFrameLogic.MoudlePlay.UiSkillUpgradeLogic.isChangeState)
            {
                m_iUiMainFrameLogic.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90178431), CTools.GetTextByStrID(90178378), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), CloseMainPanel, OnSkillChangeClickOKClose);
                return;
            }
            m_iUiMainFrameLogic.Close();

        }

        /// <summary>
        /// Second choice of the skill-upgrade prompt: it sends the pending upgrade before closing.
        /// </summary>
        void OnSkillChangeClickOKClose()
        {
            m_iUiMainFrameLogic.MoudlePlay.UiSkillUpgradeLogic.SendMsg();
            m_iUiMainFrameLogic.Close();
        }
        

        /// <summary>
        /// Second choice of the hexagram prompt: it activates the currently selected plan, then
        /// closes.
        /// </summary>
        void OnSkillJewelChangeClickOKClose()
        {
            m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.SendActiveMsg(m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.curSelectPlan);
            m_iUiMainFrameLogic.Close();
        }

        void CloseMainPanel()
        {
            m_iUiMainFrameLogic.Close();
        }

        /// <summary>
        /// Hooked to EventCallBossCloseBagDes, so a close from that event goes through the same
        /// unsaved-change prompts as the close button.
        /// </summary>
        void CloseFrame()
        {
            ClickClose(null);
        }

        /// <summary>
        /// Buttons are rebuilt before the base class runs its enter-scene handling.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            InitMainFrameBtn();
            base.OnSelfEnterScene();
        }

        /// <summary>
        /// Two paths fill m_ltBtnGroup. With no serialized buttons, one toggle prefab is created
        /// per entry of ArrFrams. Otherwise the serialized buttons are set up in order, and those
        /// beyond ArrFrams.Length are left as they are. Either way the table is repositioned and
        /// its height is set from the frame count.
        /// </summary>
        void InitMainFrameBtn()
        {
            if (m_iUiMainFrameLogic == null)
            {
                return;
            }
            CFramePara[] arrFrams = m_iUiMainFrameLogic.ArrFrams;
            if (m_ltBtnPanel == null || m_ltBtnPanel.Count == 0)
            {
                if (m_uiTableBtnGroup != null && arrFrams != null)
                {
                    // Callback run by AddPanelList for each created button with its index in
                    // ArrFrams; null frames leave their button without setup.
                    DelegateNGUIDesignerUpdatePanel<UiFrameBtnPanel> deleBtn = (aPanel, nIndex) =>
                    {
                        if (aPanel != null && arrFrams[nIndex] != null)
                        {
                            aPanel.UiLogic = UiLogic;
                            aPanel.Init();
                            aPanel.EventClick = OnClickFuncBtn;
                            // The last argument is always the first frame's eUiType, so every
                            // button in the group gets the same value and arrFrams[0] must be
                            // non-null.
                            aPanel.Setup(m_iUiMainFrameLogic.MoudlePlay, arrFrams[nIndex], nIndex, (int)arrFrams[0].eUiType);
                        }
                    };

                    // One button per frame: with 4 frames, 4 toggle prefabs are added under the
                    // button table and put in m_ltBtnGroup.
                    AddPanelList(ref m_ltBtnGroup, this.UiLogic, arrFrams.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBGWindow_ToggleModel.prefab", m_uiTableBtnGroup.transform, deleBtn);
                    if (m_uiTableBtnGroup != null)
                    {
                        m_uiTableBtnGroup.repositionNow = true;
                    }
                }
            }
            else
            {
                if (m_uiTableBtnGroup != null && arrFrams != null)
                {
                    for (int i = 0; i < m_ltBtnPanel.Count; i++)
                    {
                        // With 6 serialized buttons and 4 frames, buttons 0 to 3 are set up and 4
                        // and 5 keep their prefab state.
                        if (i < arrFrams.Length)
                        {
                            m_ltBtnPanel[i].UiLogic = UiLogic;
                            m_ltBtnPanel[i].Init();
                            m_ltBtnPanel[i].EventClick = OnClickFuncBtn;
                            m_ltBtnPanel[i].Setup(m_iUiMainFrameLogic.MoudlePlay, arrFrams[i], i, (int)arrFrams[0].eUiType);
                        }
                    }
                    if (m_uiTableBtnGroup != null)
                    {
                        m_uiTableBtnGroup.repositionNow = true;
                    }
                    // From here on the serialized list is the live group, and the flag tells
                    // Release not to destroy these buttons.
                    m_ltBtnGroup = m_ltBtnPanel;
                    m_bAddBtnPanel = true;
                }
            }
            RefreshBtnTablePos();
        }
        /// <summary>
        /// Appends buttons only for frames whose nTitleId is not already present and never removes
        /// any. Example: old titles [A, B] and new [B, C] give addFrams [C]; one button is created
        /// with index 2, and ArrFrams becomes [A, B, C]. If nothing is new it returns before
        /// changing anything.
        /// </summary>
        void RefreshArrPara(CFramePara[] _arrFrams)
        {
            if (_arrFrams == null || _arrFrams.Length <= 0 || m_uiTableBtnGroup == null)
            {
                return;
            }
            // Read before ArrFrams is replaced below, so indexes of new buttons continue after the
            // existing frames.
            CFramePara[] oldFrams = m_iUiMainFrameLogic.ArrFrams;
            List<CFramePara> addFrams = null;
            for (int i = 0; i < _arrFrams.Length; i++)
            {
                bool isFind = false;
                if (oldFrams != null)
                {
                    for (int k = 0; k < oldFrams.Length; k++)
                    {
                        // Matching is by nTitleId only, so a frame with a known title but other
                        // changed fields is ignored.
                        if (_arrFrams[i].nTitleId == oldFrams[k].nTitleId)
                        {
                            isFind = true;
                            break;
                        }
                    }
                }
                if (!isFind)
                {
                    if (addFrams == null)
                    {
                        addFrams = new List<CFramePara>();
                    }
                    addFrams.Add(_arrFrams[i]);
                }
            }
            // Every incoming title already exists, so the buttons and ArrFrams stay unchanged.
            if (addFrams == null)
            {
                return;
            }
            // A copy of the current frames, kept in their order, to which the new ones are
            // appended.
            List<CFramePara> showFrams = null;
            if (oldFrams != null)
            {
                for (int j = 0; j < oldFrams.Length; j++)
                {
                    if (showFrams == null)
                    {
                        showFrams = new List<CFramePara>();
                    }
                    showFrams.Add(oldFrams[j]);
                }
            }
            if (showFrams == null)
            {
                showFrams = new List<CFramePara>();
            }
            for (int i = 0; i < addFrams.Count; i++)
            {
                // Loaded through UiLogic under the button table; a failed load skips that frame's
                // button, while the frame is still added to ArrFrams below.
                GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBGWindow_ToggleModel.prefab", m_uiTableBtnGroup.transform);
                if (go != null)
                {
                    UiFrameBtnPanel panel = go.GetComponent<UiFrameBtnPanel>();
                    // The component is added if the prefab lacks it, so every created object
                    // yields a button.
                    if (panel == null)
                    {
                        panel = go.AddComponent<UiFrameBtnPanel>();
                    }
                    panel.UiLogic = UiLogic;
                    panel.Init();
                    panel.EventClick = OnClickFuncBtn;
                    // The index continues after the existing frames so it matches the position the
                    // frame takes in the rebuilt ArrFrams; as in InitMainFrameBtn, the first
                    // frame's eUiType is the group value.
                    panel.Setup(m_iUiMainFrameLogic.MoudlePlay, addFrams[i], showFrams.Count + i, showFrams.Count > 0 ? (int)showFrams[0].eUiType : (int)addFrams[0].eUiType);
                    // m_ltBtnGroup is created here if InitMainFrameBtn had no frames to fill it.
                    if (m_ltBtnGroup == null)
                    {
                        m_ltBtnGroup = new List<UiFrameBtnPanel>();
                    }
                    m_ltBtnGroup.Add(panel);
                }
                m_uiTableBtnGroup.repositionNow = true;
            }
            // New frames go after the old ones, in the order they arrived.
            showFrams.AddRange(addFrams);
            // ArrFrams is replaced, which feeds the six-button check in RefreshBtnTablePos and any
            // later RefreshArrPara.
            m_iUiMainFrameLogic.ArrFrams = showFrams.ToArray();
            RefreshBtnTablePos();
        }
        public override void ShowFinished()
        {
            UpdateBtnPanel();
            InitCurrency();
            base.ShowFinished();
        }
        /// <summary>
        /// Marks the button of the frame in LastFramIdx using Set, after the bounds check; a
        /// negative or out-of-range index leaves all buttons unchanged.
        /// </summary>
        void UpdateBtnPanel()
        {
            if (m_ltBtnGroup != null && m_iUiMainFrameLogic.LastFramIdx >= 0 && m_ltBtnGroup.Count > m_iUiMainFrameLogic.LastFramIdx)
            {
                UiFrameBtnPanel panel = m_ltBtnGroup[m_iUiMainFrameLogic.LastFramIdx];
                if (panel != null)
                {
                    panel.Set(true);
                }
            }
        }
        /// <summary>
        /// Runs on EventChangeFrameUpdate: it rebuilds the currency row, since ShowCurrency may
        /// differ per frame, and sets the current frame's toggle.
        /// </summary>
        void ChangeFrameUpdate()
        {
            InitCurrency();
            if (m_ltBtnGroup != null && m_iUiMainFrameLogic.LastFramIdx >= 0 && m_ltBtnGroup.Count > m_iUiMainFrameLogic.LastFramIdx)
            {
                UiFrameBtnPanel panel = m_ltBtnGroup[m_iUiMainFrameLogic.LastFramIdx];
                if (panel != null)
                {
                    // Same bounds rule as UpdateBtnPanel, but the toggle value is set instead of
                    // calling Set.
                    panel.SetToggleValue(true);
                }
            }
        }

        #region 货币

        //货币
        void InitCurrency()
        {
            // Rebuilds the row from scratch on every call: old panels are removed first, then one
            // panel is loaded per coin type in ShowCurrency.
            if (m_iUiMainFrameLogic != null && m_uiTableCurrency != null)
            {
                GameObject go = null;
                UiCurrencyPanel panel = null;
                int nId = 0;
                // Clearing first keeps Dictionary.Add below from meeting keys from an earlier
                // build; ShowCurrency itself must not list a coin type twice, or Add throws.
                ClearCurrency();
                for (int i = 0; i < m_iUiMainFrameLogic.ShowCurrency.Count; i++)
                {
                    // Coin types for which GetCurrencyId returns 0 get no panel and are skipped.
                    nId = CTools.GetCurrencyId(m_iUiMainFrameLogic.ShowCurrency[i]);
                    if (nId != 0)
                    {
                        go = m_iUiMainFrameLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_uiTableCurrency.transform);
                        if (go != null)
                        {
                            panel = go.GetComponent<UiCurrencyPanel>();
                            if (panel != null)
                            {
                                panel.SetUp(nId, m_iUiMainFrameLogic.MoudlePlay.RoleInfo.GetCurrencyNum(m_iUiMainFrameLogic.ShowCurrency[i]));
                                // Only panels that loaded and carry UiCurrencyPanel are
                                // registered, so RefreshCoinChanged ignores coin types whose panel
                                // failed.
                                m_ltCurrency.Add(m_iUiMainFrameLogic.ShowCurrency[i], panel);
                                SetUpPanelBtnClick(panel, m_iUiMainFrameLogic.ShowCurrency[i]);
                            }
                        }
                    }
                }
                m_uiTableCurrency.repositionNow = true;
            }
        }

        /// <summary>
        /// Needs m_ltCurrency to exist, which Init guarantees; panels are removed through the frame
        /// logic that created them.
        /// </summary>
        public void ClearCurrency()
        {
            foreach (KeyValuePair<E_CoinType, UiCurrencyPanel> theCur in m_ltCurrency)
            {
                m_iUiMainFrameLogic.RemovePanel(theCur.Value.gameObject);
            }
            m_ltCurrency.Clear();
        }

        /// <summary>
        /// Clears the handler first so a panel never keeps an earlier coin type's click. VipExp,
        /// Experience, Focus, WorldBoss and any coin type not listed end with no click handler.
        /// </summary>
        void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }
            panel.EventOnClickCurrency = null;
            switch (eCoinType)
            {
                case E_CoinType.Gold:
                    {
                        panel.EventOnClickCurrency = OnClickGold;
                    }
                    break;
                case E_CoinType.BindGold:
                    {
                        panel.EventOnClickCurrency = OnClickBindGold;
                    }
                    break;
                case E_CoinType.Honor:
                    {
                        panel.EventOnClickCurrency = OnClickHonor;
                    }
                    break;
                case E_CoinType.Contribution:
                    {
                        panel.EventOnClickCurrency = OnClickContribution;
                    }
                    break;
                case E_CoinType.Jade:
                    {
                        panel.EventOnClickCurrency = OnClickJade;
                    }
                    break;
                case E_CoinType.VipExp:
                    {
                    }
                    break;
                case E_CoinType.Experience:
                    {
                    }
                    break;
                case E_CoinType.Focus:
                    {
                    }
                    break;
                case E_CoinType.Silver:
                    {
                        panel.EventOnClickCurrency = OnClickSilver;
                    }
                    break;
                case E_CoinType.WorldBoss:
                    {
                    }
                    break;
                case E_CoinType.PetHighDrawACardItem:
                    {
                        panel.EventOnClickCurrency = OnClickPetHighDrawACardItem;
                    }
                    break;
                case E_CoinType.PetLowDrawACardItem:
                    {
                        panel.EventOnClickCurrency = OnClickPetLowDrawACardItem;
                    }
                    break;
                case E_CoinType.LuckWheelCurrency:
                    panel.EventOnClickCurrency = OnClickLuckWheelCurrency;
                    break;
                default:
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// The item key comes from GetCurrencyId, not from a fixed number. A missing or null item
        /// entry makes the click do nothing.
        /// </summary>
        void OnClickLuckWheelCurrency(GameObject obj)
        {
            int nKey = CTools.GetCurrencyId(E_CoinType.LuckWheelCurrency);
            if (AData<ItemBaseData>.Dict.ContainsKey(nKey))
            {
                ItemBaseData theItemData = AData<ItemBaseData>.Dict[nKey];
                if (theItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    // The sixth argument is false here, while the Gold, Contribution and Honor
                    // tips pass true.
                    m_aItemTipsLogic.OpenWithItemData(theItemData, null, null, false, false, false, false, 1);
                }
            }
        }
        void OnClickPetLowDrawACardItem(GameObject obj)
        {
            if (m_iUiMainFrameLogic != null)
            {//抽卡币
                m_iUiMainFrameLogic.MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem));
            }
        }

        void OnClickPetHighDrawACardItem(GameObject obj)
        {
            if (m_iUiMainFrameLogic != null)
            {//高级抽卡币
                m_iUiMainFrameLogic.MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem));
            }
        }

        /// <summary>
        /// Uses a fixed item key; if the item table lacks it, nothing opens.
        /// </summary>
        void OnClickGold(GameObject obj)
        {
            int nKey = 50000002;
            if (AData<ItemBaseData>.Dict.ContainsKey(nKey))
            {
                ItemBaseData theItemData = AData<ItemBaseData>.Dict[nKey];
                if (theItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(theItemData, null, null, false, false, true, false, 1);
                }
            }
        }
        void OnClickContribution(GameObject obj)
        {
            int nKey = 50000008;
            if (AData<ItemBaseData>.Dict.ContainsKey(nKey))
            {
                ItemBaseData theItemData = AData<ItemBaseData>.Dict[nKey];
                if (theItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(theItemData, null, null, false, false, true, false, 1);
                }
            }
        }
        void OnClickHonor(GameObject obj)
        {
            int nKey = 50000006;
            if (AData<ItemBaseData>.Dict.ContainsKey(nKey))
            {
                ItemBaseData theItemData = AData<ItemBaseData>.Dict[nKey];
                if (theItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(theItemData, null, null, false, false, true, false, 1);
                }
            }
        }

        /// <summary>
        /// Opens the same recharge mall as the VIP button.
        /// </summary>
        void OnClickJade(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.MallRecharge);
        }
        /// <summary>
        /// Checks each link of the chain so a missing exchange logic makes the click do nothing;
        /// the bind-gold handler below does the same with Buy_Gold.
        /// </summary>
        void OnClickSilver(GameObject go)
        {
            if (m_iUiMainFrameLogic != null && m_iUiMainFrameLogic.MoudlePlay != null && m_iUiMainFrameLogic.MoudlePlay.ItemLogic != null && m_iUiMainFrameLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
            {
                m_iUiMainFrameLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Buy_Silver);
            }
        }

        void OnClickBindGold(GameObject go)
        {
            if (m_iUiMainFrameLogic != null && m_iUiMainFrameLogic.MoudlePlay != null && m_iUiMainFrameLogic.MoudlePlay.ItemLogic != null && m_iUiMainFrameLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
            {
                m_iUiMainFrameLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Buy_Gold);

            }
        }

        #endregion

        /// <summary>
        /// Undoes Init in reverse: it frees the buttons, removes every event handler, removes the
        /// currency panels and clears the refresh hook, then drops the logic reference before the
        /// base release.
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
                // Buttons created by AddPanelList are removed here, with OnReleaseBtn releasing
                // each one.
                ToolsForUI.ClearPanelList(ref m_ltBtnGroup, this.UiLogic, OnReleaseBtn);
            }
            if (m_iUiMainFrameLogic != null)
            {
                m_iUiMainFrameLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
                m_iUiMainFrameLogic.EventChangeFrameUpdate -= ChangeFrameUpdate;
                m_iUiMainFrameLogic.MoudlePlay.EventChangingMap -= ChangeMap;
                // Every handler added in Init is removed here.
                m_iUiMainFrameLogic.EventChangeToFrame -= _OnClickFuncBtn;
                m_iUiMainFrameLogic.MoudlePlay.ItemLogic.EventCallBossCloseBagDes -= CloseFrame;
                if (m_ltCurrency != null)
                {
                    foreach (KeyValuePair<E_CoinType, UiCurrencyPanel> theCur in m_ltCurrency)
                    {
                        m_iUiMainFrameLogic.RemovePanel(theCur.Value.gameObject);
                    }
                    m_ltCurrency.Clear();
                }
                // Cleared so the logic can no longer call RefreshArrPara on this released
                // designer.
                m_iUiMainFrameLogic.delRefreshArrFramePara = null;
                m_iUiMainFrameLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// Runs on EventChangingMap and only repositions the currency table; the amounts are not
        /// refreshed.
        /// </summary>
        void ChangeMap()
        {
            if (m_uiTableCurrency != null)
            {
                m_uiTableCurrency.Reposition();
            }
        }

        void OnReleaseBtn(UiFrameBtnPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        void FreshResourceNumber()
        {

        }

        /// <summary>
        /// Only coin types with a panel are updated, and only the new amount is used.
        /// </summary>
        void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            if (m_ltCurrency != null && m_ltCurrency.ContainsKey(eCoinType))
            {
                m_ltCurrency[eCoinType].UpdateCurrency(nNowNum);
            }
        }

        #region temp
        /// <summary>
        /// Holds the clicked frame parameter while a message box is open, because the box's
        /// callbacks take no argument.
        /// </summary>
        object tempPrara = new object();
        /// <summary>
        /// Click handler for every tab button. If a skill window is showing with unsaved changes,
        /// the switch waits for the prompt; both choices then switch to the stored frame, and the
        /// second one first sends the change.
        /// </summary>
        private void OnClickFuncBtn(object objPara)
        {
            tempPrara = objPara;
            if (this.m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.IsShowing &&m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.isChangeState)
            {
                m_iUiMainFrameLogic.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90178431), CTools.GetTextByStrID(90178379), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnSkillJewelClickCloseTip, OnSkillJewelChangeClickOK);
                return;
            }
            if (this.m_iUiMainFrameLogic.MoudlePlay.UiSkillUpgradeLogic.IsShowing && m_iUiMainFrameLogic.MoudlePlay.UiSkillUpgradeLogic.isChangeState)
            {
                m_iUiMainFrameLogic.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90178431), CTools.GetTextByStrID(90178378), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnSkillJewelClickCloseTip, OnSkillChangeClickOK);
                return;
            }

            _OnClickFuncBtn(objPara);
        }

        void OnSkillChangeClickOK()
        {
            m_iUiMainFrameLogic.MoudlePlay.UiSkillUpgradeLogic.SendMsg();
            _OnClickFuncBtn(tempPrara);
        }

        void OnSkillJewelChangeClickOK()
        {
            m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.SendActiveMsg(m_iUiMainFrameLogic.MoudlePlay.UiSkillHexagramsLogic.curSelectPlan);
            _OnClickFuncBtn(tempPrara);
        }
        
        /// <summary>
        /// First choice of both prompts: the switch goes ahead and the pending skill change is not
        /// sent.
        /// </summary>
        void OnSkillJewelClickCloseTip()
        {
            _OnClickFuncBtn(tempPrara);
        }

        /// <summary>
        /// Also the EventChangeToFrame handler, so the logic can switch frames without the
        /// unsaved-change prompt. It returns whether ChangeFrame accepted the switch; null returns
        /// false.
        /// </summary>
        bool _OnClickFuncBtn(object objPara)
        {
            if (objPara == null)
            {
                return false;
            }
            // Unboxing needs a boxed int, so any other type throws InvalidCastException.
            int nParam = (int)objPara;
            if (m_iUiMainFrameLogic != null)
            {
                // If the switch is refused, the toggle goes back to the frame in LastFramIdx; if
                // it is accepted, the parameter is used as the index of the button to select.
                bool bChange = m_iUiMainFrameLogic.ChangeFrame(nParam);
                if (!bChange)
                {
                    if (m_ltBtnGroup != null && m_iUiMainFrameLogic.LastFramIdx >= 0 && m_iUiMainFrameLogic.LastFramIdx < m_ltBtnGroup.Count)
                    {
                        m_ltBtnGroup[m_iUiMainFrameLogic.LastFramIdx].SetToggleValue(true);
                    }
                }
                else
                {
                    if (m_ltBtnGroup != null && nParam >= 0 && nParam < m_ltBtnGroup.Count)
                    {
                        m_ltBtnGroup[nParam].SetToggleValue(true);
                    }
                }
                return bChange;
            }
            return false;
        }

        #endregion
        [BomberUiMethodEditor()]
        void CloseWindow()
        {
            m_iUiMainFrameLogic.Close();
        }

        [BomberUiMethodEditor()]
        void AddResource()
        {

        }
        /// <summary>
        /// Only the Y position changes: with the default values, exactly six frames put the table
        /// at 250 and 5 or 7 frames at 208; X and Z stay as they are.
        /// </summary>
        private void RefreshBtnTablePos()
        {
            CFramePara[] arrFrams = m_iUiMainFrameLogic.ArrFrams;
            if (m_uiTableBtnGroup != null)
            {
                bool isSix = (arrFrams != null && arrFrams.Length == 6);
                m_uiTableBtnGroup.transform.localPosition = new Vector3(m_uiTableBtnGroup.transform.localPosition.x,
                       isSix ? m_fSixTableY : m_fCommonTableY, m_uiTableBtnGroup.transform.localPosition.z);
            }
        }
    }
}
