/*
 * Drives a tabbed recharge screen with four views (payment, VIP, jade shop and gold shop), a VIP
 * progress header and two sets of currency readouts. Init casts the base logic, hides the VIP and
 * shop tabs when CGameMaster reports an iOS review server, and subscribes to coin changes and the
 * logic's EventRefreshTag. ShowFinished fills the VIP header and red dots, spawns one currency
 * panel per listed coin type, initialises the fixed currency panels and the four child views, then
 * re-applies the logic's stored tag. Tab clicks only ask the logic for a new tag, and RefreshTag
 * reacts by switching visibility and filling the chosen view. Release reverses the subscriptions,
 * removes the spawned panels and releases the child views.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI设计脚本。
    /// </summary>
    [BomberUiPanelEditor]
    public class UiPayMoneyDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Wired in InitBtn to OnClickReturn, which closes the logic.
        /// </summary>
        [SerializeField, Tooltip("返回按钮")]
        GameObject theReturnBtn;
        
        /// <summary>
        /// Receives "VIP" followed by the role's level in SetTheCommonInfo, where a local of the
        /// same name shadows this field and is reached through this.
        /// </summary>
        [SerializeField, Tooltip("当前VIP等级")]
        UILabel theCurVIPLevel;

        /// <summary>
        /// Shows "current / required" VIP experience while the level is below the cap, and is
        /// hidden once the cap is reached.
        /// </summary>
        [SerializeField, Tooltip("进度条值")]
        UILabel theSlider_value;

        /// <summary>
        /// Set to current exp divided by required exp below the cap, and to 1 at or above it.
        /// </summary>
        [SerializeField, Tooltip("进度条")]
        UISlider theSlider;

        /// <summary>
        /// Receives the experience still missing for the next level, that is required minus
        /// current.
        /// </summary>
        [SerializeField, Tooltip("VIP提升描述")]
        UILabel theVipDes;
        
        /// <summary>
        /// Shown when SetTheRedPoint finds an unclaimed VIP gift or an available daily gift.
        /// </summary>
        [SerializeField, Tooltip("VIP红点")]
        GameObject theRedPoint_VIP;

        /// <summary>
        /// Hidden at the end of every InitTheDesigner call and not shown anywhere in this class.
        /// </summary>
        [SerializeField, Tooltip("充值红点")]
        GameObject theRedPoint_Pay;

        /// <summary>
        /// This and theVIP_NotFull form a pair: exactly one is visible, chosen by comparing the VIP
        /// level with the count of allTheVipInfo.
        /// </summary>
        [SerializeField, Tooltip("VIP等级满显示")]
        GameObject theVIP_Full;

        [SerializeField, Tooltip("VIP等级未满显示")]
        GameObject theVIP_NotFull;

        [SerializeField, Tooltip("VIP等级满显示文字")]
        UILabel theVIP_Full_label;

        /// <summary>
        /// Parent for the currency prefabs spawned in InitTheDesigner; setting repositionNow
        /// afterwards lays them out again.
        /// </summary>
        [SerializeField, Tooltip("钱币挂点")]
        UITable theMoney;

        /// <summary>
        /// Receives the next level number, current level plus one.
        /// </summary>
        [SerializeField, Tooltip("VIP提升描述_后面的1")]
        UILabel theVipDes_next;

        /// <summary>
        /// Visible only for the charge, charge promotion and VIP tags.
        /// </summary>
        [Header("开关")]
        [SerializeField, Tooltip("Vip标题开关")]
        GameObject m_uiVipTitleSwitch;

        /// <summary>
        /// Each toggle gets a click handler in InitBtn, and RefreshSelectTag calls Set(true) on the
        /// one matching the current tag.
        /// </summary>
        [Header("Toggle")]        
        [SerializeField, Tooltip("UItoggle- 充值")]
        UIToggle theToggle_Pay;

        /// <summary>
        /// Hidden together with both shop toggles on an iOS review server, which leaves only the
        /// pay tab.
        /// </summary>
        [SerializeField, Tooltip("UItoggle- 特权")]
        UIToggle theToggle_VIP;

        [SerializeField, Tooltip("UItoggle- 钻石商城")]
        UIToggle theToggle_JadeShop;
        
        [SerializeField, Tooltip("UItoggle- 金币商城")]
        UIToggle theToggle_GoldShop;
        
        /// <summary>
        /// Each child view is handed this designer's UiLogic before Init in InitUiPanel, is shown
        /// or hidden in RefreshSelectTag and is released in ReleaseUiPanel.
        /// </summary>
        [Header("Toggle对应的界面")]        
        [SerializeField, Tooltip("充值界面挂点")]
        UiPayMoneyPanelItem thePayMoney_Pos;
        
        /// <summary>
        /// Filled by InitItem with the logic's nShowVIPLevel and bDirVIPLevel whenever the VIP tag
        /// is refreshed.
        /// </summary>
        [SerializeField, Tooltip("VIP界面挂点")]
        UiVIPPanelItem theVIP_Pos;        

        /// <summary>
        /// Set up with (-1, -1) on the jade shop tag; the gold shop gets a single -1.
        /// </summary>
        [SerializeField, Tooltip("钻石商城界面")]
        UiJadeShopPanel m_uiJadeShopPanel;
        
        [SerializeField, Tooltip("金币商城界面")]
        UiGoldShopPanel m_uiGoldShopPanel;
          
        /// <summary>
        /// These fixed panels are separate from the spawned ones in m_ltCurrency: InitCoinNum sets
        /// them up and RefreshCoinNum keeps them current.
        /// </summary>
        [Header("新增")]        
        [SerializeField, Tooltip("非绑定金币的脚本")]
        UiCurrencyPanel m_uiNoBindGoldPanel;
        
        /// <summary>
        /// Read with the second GetCurrencyNum argument omitted in InitCoinNum and false in
        /// RefreshCoinNum, while the other two fixed panels pass true in both places.
        /// </summary>
        [SerializeField, Tooltip("绑定金币的脚本")]
        UiCurrencyPanel m_uiGoldPanel;

        /// <summary>
        /// Shows the Jade amount and is refreshed only by Jade coin changes.
        /// </summary>
        [SerializeField, Tooltip("古玉的脚本")]
        UiCurrencyPanel m_uiJadePanel;
  
        /// <summary>
        /// Visible only on the gold shop tag.
        /// </summary>
        [SerializeField, Tooltip("金币货物的开关")]
        GameObject m_uiGoleCurrencySwitch;
        
        /// <summary>
        /// The inverse of m_uiGoleCurrencySwitch: visible on every tag except the gold shop.
        /// </summary>
        [SerializeField, Tooltip("古玉货物的开关")]
        GameObject m_uiJadeCurrencySwitch;
        

        /// <summary>
        /// Typed view of the base UiLogic, assigned in Init; most methods dereference it, so Init
        /// must run before them.
        /// </summary>
        private UiPayMoneyLogic m_aUiLogic;//逻辑脚本

        /// <summary>
        /// Set in RefreshSelectTag, and each tab click handler calls Set(true) on it before asking
        /// the logic to change tag.
        /// </summary>
        private UIToggle m_aLastToggle = null; //上一个toggle

        /// <summary>
        /// Builds the coin list and the map before Init, since both Init-time and ShowFinished code
        /// read them.
        /// </summary>
        public UiPayMoneyDesigner()
        {
            // The list order, Tael, BindGold, Gold, Jade, is the order in which currency panels
            // are spawned under theMoney.
            ShowCurrency = new List<E_CoinType>()
            {
                E_CoinType.Tael,
                E_CoinType.BindGold,
                E_CoinType.Gold,
                E_CoinType.Jade
            };

            // Keyed by coin type; filled in InitTheDesigner and cleared in Release.
            m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();
        }

        /// <summary>
        /// Must run before ShowFinished, because it assigns m_aUiLogic and the click and refresh
        /// hooks.
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = (UiPayMoneyLogic)UiLogic;

            // On a review server the VIP, jade shop and gold shop tabs are hidden, so only the pay
            // tab stays reachable.
            CommonDesigner.SetObjectVisable(theToggle_VIP.gameObject, !CGameMaster.Instance.BeIosReviewSvr);
            CommonDesigner.SetObjectVisable(theToggle_JadeShop.gameObject, !CGameMaster.Instance.BeIosReviewSvr);
            CommonDesigner.SetObjectVisable(theToggle_GoldShop.gameObject, !CGameMaster.Instance.BeIosReviewSvr);

            // Removing before adding keeps exactly one subscription even if this runs twice;
            // removing a handler that is not attached does nothing.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += RefreshCoinChanged;

            // RefreshTag is the only path by which a tag change reaches the panels and toggles.
            if (m_aUiLogic != null)
                m_aUiLogic.EventRefreshTag += RefreshTag;

            base.Init();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitUiPanel()
        {
            // Each child gets UiLogic before its Init so that Init can use it; null fields are
            // skipped.
            if (thePayMoney_Pos != null)
            {
                thePayMoney_Pos.UiLogic = UiLogic;
                thePayMoney_Pos.Init();
            }

            if (theVIP_Pos != null)
            {
                theVIP_Pos.UiLogic = UiLogic;
                theVIP_Pos.Init();
            }

            if(m_uiJadeShopPanel != null)
            {
                m_uiJadeShopPanel.UiLogic = UiLogic;
                m_uiJadeShopPanel.Init();
            }

            if (m_uiGoldShopPanel != null)
            {
                m_uiGoldShopPanel.UiLogic = UiLogic;
                m_uiGoldShopPanel.Init();
            }
        }

        /// <summary>
        /// The order matters: child views are initialised before the stored tag is re-applied,
        /// because RefreshTag calls InitItem or SetUp on them.
        /// </summary>
        public override void ShowFinished()
        {
            InitTheDesigner();
            SetTheRedPoint();
            
            // The fixed currency panels are set here with the role's current amounts; later
            // changes arrive through RefreshCoinChanged.
            InitCoinNum();

            InitUiPanel();            

            if (m_aUiLogic != null)
            {
                // Re-applies eSelectMoneyLogicTagType so the screen opens on the tag the logic
                // already holds.
                this.m_aUiLogic.SetUpMoneyLogicTag(m_aUiLogic.eSelectMoneyLogicTagType);
            }

            base.ShowFinished();
        }
        
        /// <summary>
        /// 初始化货币数额
        /// </summary>
        private void InitCoinNum()
        {
            // The flags passed to GetCurrencyNum match those in RefreshCoinNum, so the first
            // display and later updates read amounts the same way.
            if (m_uiNoBindGoldPanel != null)
            {
                m_uiNoBindGoldPanel.UiLogic = UiLogic;
                m_uiNoBindGoldPanel.Init();

                // UiLogic and Init come before SetUp, and the same order is used for all three
                // fixed panels.
                m_uiNoBindGoldPanel.SetUp(CTools.GetCurrencyId(E_CoinType.BindGold), m_aUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.BindGold, true));
            }
            if (m_uiGoldPanel != null)
            {
                m_uiGoldPanel.UiLogic = UiLogic;
                m_uiGoldPanel.Init();

                m_uiGoldPanel.SetUp(CTools.GetCurrencyId(E_CoinType.Gold), m_aUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold));
            }
            
            if (m_uiJadePanel != null)
            {
                m_uiJadePanel.UiLogic = UiLogic;
                m_uiJadePanel.Init();

                m_uiJadePanel.SetUp(CTools.GetCurrencyId(E_CoinType.Jade), m_aUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true));
            }
        }

        /// <summary>
        /// Reverses ShowFinished and Init: it unsubscribes, restores the notice area with true,
        /// reverts and releases the child views and removes the spawned currency panels.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLogic != null)
                m_aUiLogic.EventRefreshTag -= RefreshTag;

            // Passes true, the same value the pay and VIP tabs send.
            if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
            {
                m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(true);
            }

            if (thePayMoney_Pos != null)
            {
                // The pay and VIP views are reverted here, before ReleaseUiPanel releases them.
                thePayMoney_Pos.RevertItem();
            }

            if (theVIP_Pos != null)
            {
                theVIP_Pos.RevertItem();
            }

            // Pairs with the += in InitTheDesigner, and the next line pairs with the subscription
            // made in Init and InitTheDesigner.
            CGameMaster.Instance.MoudlePlay.theVIPMsgRefresh -= SetTheCommonInfo;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;

            // Pairs with the subscription to RefreshTheVIPinfo made in InitTheDesigner.
            m_aUiLogic.RefreshTheVIPinfo -= SetTheRedPoint;

            // The ContainsKey check covers coin types that never entered the map, either because
            // their id was 0 or because the prefab or component was missing.
            for (int i = 0; i < ShowCurrency.Count; i++)
            {
                if (m_ltCurrency.ContainsKey(ShowCurrency[i]) && m_ltCurrency[ShowCurrency[i]] != null)
                {
                    // Hands back the GameObject created by AddPanelWithPathAndLoacalData for this
                    // coin type.
                    m_aUiLogic.RemovePanel(m_ltCurrency[ShowCurrency[i]].gameObject);
                }
            }

            ReleaseUiPanel();

            // Cleared after removal so a later InitTheDesigner can call Add with the same keys;
            // Dictionary.Add throws on a duplicate key.
            m_ltCurrency.Clear();
            base.Release();
        }

        /// <summary>
        /// 释放界面
        /// </summary>
        private void ReleaseUiPanel()
        {
            // Mirrors InitUiPanel and skips null fields the same way.
            if (thePayMoney_Pos != null)
            {
                thePayMoney_Pos.Release();
            }

            if (theVIP_Pos != null)
            {
                theVIP_Pos.Release();
            }

            if (m_uiJadeShopPanel != null)
            {
                m_uiJadeShopPanel.Release();
            }

            if (m_uiGoldShopPanel != null)
            {
                m_uiGoldShopPanel.Release();
            }
        }

        /// <summary>
        /// 刷新toggle的选择状态
        /// </summary>
        private void RefreshSelectTag(UiPayMoneyLogic.PayMoneyLogicTagType eType)
        {
            // CHARGE_TYPE and CHARGE_PROMOTION_TYPE both open the pay view. A tag matching none of
            // the four flags hides all four views and the title, sets no toggle, and still shows
            // the jade switch.
            bool isOpenMoney = eType == UiPayMoneyLogic.PayMoneyLogicTagType.CHARGE_TYPE || eType == UiPayMoneyLogic.PayMoneyLogicTagType.CHARGE_PROMOTION_TYPE;
            bool isOpenVIP = eType == UiPayMoneyLogic.PayMoneyLogicTagType.VIP_TYPE;
            bool isOpenJadeShop = eType == UiPayMoneyLogic.PayMoneyLogicTagType.JADESHOP_TYPE;
            bool isOpenGoldShop = eType == UiPayMoneyLogic.PayMoneyLogicTagType.GOLDSHOP_TYPE;
 
            if (thePayMoney_Pos != null)
            {
                CommonDesigner.SetObjectVisable(thePayMoney_Pos.gameObject, isOpenMoney);
            }

            if (theVIP_Pos != null)
            {
                CommonDesigner.SetObjectVisable(theVIP_Pos.gameObject, isOpenVIP);
            }
           
            if (m_uiJadeShopPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiJadeShopPanel.gameObject, isOpenJadeShop);
            }

            if (m_uiGoldShopPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiGoldShopPanel.gameObject, isOpenGoldShop);
            }

            // For example, JADESHOP_TYPE hides the title, shows only the jade shop view, sets its
            // toggle, passes false to EventHideSMArea, shows the jade switch and hides the gold
            // switch.
            CommonDesigner.SetObjectVisable(m_uiVipTitleSwitch, isOpenMoney || isOpenVIP);

            // The pay and VIP branches pass true to EventHideSMArea, and both shop branches pass
            // false.
            if (theToggle_Pay != null && isOpenMoney)
            {
                theToggle_Pay.Set(true);
                m_aLastToggle = theToggle_Pay;

                if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
                {
                    m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(true);
                }
            }

            if (theToggle_VIP != null && isOpenVIP)
            {
                theToggle_VIP.Set(true);
                m_aLastToggle = theToggle_Pay;

                if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
                {
                    m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(true);
                }
            }
            
            if (theToggle_JadeShop != null && isOpenJadeShop)
            {
                theToggle_JadeShop.Set(true);
                m_aLastToggle = theToggle_Pay;

                if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
                {
                    m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(false);
                }
            }

            if(theToggle_GoldShop != null && isOpenGoldShop)
            {
                theToggle_GoldShop.Set(true);
                m_aLastToggle = theToggle_Pay;

                if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
                {
                    m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(false);
                }
            }

            // The jade and gold switches are always set opposite to each other, keyed only on the
            // gold shop tag.
            CommonDesigner.SetObjectVisable(m_uiJadeCurrencySwitch, !isOpenGoldShop);
            CommonDesigner.SetObjectVisable(m_uiGoleCurrencySwitch, isOpenGoldShop);
        }

        /// <summary>
        /// 刷新当前界面
        /// </summary>
        private void RefreshTag(UiPayMoneyLogic.PayMoneyLogicTagType eType)
        {            
            // Visibility and toggles are set first, and then only the selected view is filled with
            // data.
            RefreshSelectTag(eType);

            switch (eType)
            {
                // The promotion tag falls through to the charge case, so both fill the same pay
                // view.
                case UiPayMoneyLogic.PayMoneyLogicTagType.CHARGE_PROMOTION_TYPE:
                case UiPayMoneyLogic.PayMoneyLogicTagType.CHARGE_TYPE:
                    {
                        if (thePayMoney_Pos != null)
                        {
                            thePayMoney_Pos.InitItem(m_aUiLogic);
                        }
                        break;
                    }
                case UiPayMoneyLogic.PayMoneyLogicTagType.VIP_TYPE:
                    {
                        if (theVIP_Pos != null)
                        {
                            theVIP_Pos.InitItem(m_aUiLogic.nShowVIPLevel, m_aUiLogic, m_aUiLogic.bDirVIPLevel);
                        }
                        break;
                    }
                case UiPayMoneyLogic.PayMoneyLogicTagType.JADESHOP_TYPE:
                    {
                        if (m_uiJadeShopPanel != null)
                        {
                            // -1 is passed straight through; what it selects is decided inside the
                            // shop panel.
                            m_uiJadeShopPanel.SetUp(-1, -1);
                        }

                        break;
                    }
                case UiPayMoneyLogic.PayMoneyLogicTagType.GOLDSHOP_TYPE:
                    {
                        if(m_uiGoldShopPanel != null)
                        {
                            m_uiGoldShopPanel.SetUp(-1);
                        }

                        break;
                    }
            }
        }

        #region 界面UI初始化
        /// <summary>
        /// 初始化界面信息
        /// </summary>
        private void InitTheDesigner()
        {
            // Fills the VIP header now, then subscribes so later VIP messages refresh it through
            // the same method.
            SetTheCommonInfo();
            CGameMaster.Instance.MoudlePlay.theVIPMsgRefresh += SetTheCommonInfo;
            // The same remove-then-add pattern as in Init, so the coin handler stays attached only
            // once.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += RefreshCoinChanged;

            // Lets the logic's VIP refresh update the red dots.
            m_aUiLogic.RefreshTheVIPinfo += SetTheRedPoint;

            // Click handlers are wired here, at show time, rather than in Init.
            InitBtn();

            // Spawns one prefab per listed coin type under theMoney. If all four ids are nonzero,
            // four panels appear in the order Tael, BindGold, Gold, Jade, each set with
            // GetCurrencyNum(..., false).
            if (m_aUiLogic != null && theMoney != null)
            {
                GameObject go = null;
                UiCurrencyPanel panel = null;

                int nCoinID = 0;
                for (int i = 0; i < ShowCurrency.Count; i++)
                {
                    nCoinID = CTools.GetCurrencyId(ShowCurrency[i]);
                    // A coin type whose id resolves to 0 gets no panel and no map entry.
                    if (nCoinID == 0)
                        continue;
                    go = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", theMoney.transform);
                    if (go != null)
                    {
                        panel = go.GetComponent<UiCurrencyPanel>();
                        if (panel != null)
                        {
                            panel.SetUp(nCoinID, CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(ShowCurrency[i], false));
                            // Only panels that have a UiCurrencyPanel component are recorded, so
                            // Release and RefreshCoinChanged see just these.
                            m_ltCurrency.Add(ShowCurrency[i], panel);
                            SetUpPanelBtnClick(panel, ShowCurrency[i]);
                        }
                    }
                }

                // NGUI's UITable repositions its children when repositionNow is set, which places
                // the newly spawned panels.
                theMoney.repositionNow = true;
            }

            CommonDesigner.SetObjectVisable(theRedPoint_Pay, false);
        }

        /// <summary>
        /// Assigning onClick with = replaces any earlier handler, so repeated show calls do not
        /// stack clicks.
        /// </summary>
        private void InitBtn()
        {
            if(theReturnBtn != null)
            {
                UIEventListener.Get(theReturnBtn.gameObject).onClick = OnClickReturn;
            }

            if(theToggle_VIP != null)
            {
                UIEventListener.Get(theToggle_VIP.gameObject).onClick = OnClickVipBtn;
            }

            if(theToggle_Pay != null)
            {
                UIEventListener.Get(theToggle_Pay.gameObject).onClick = OnClickPayBtn;
            }

            if (theToggle_JadeShop != null)
            {
                UIEventListener.Get(theToggle_JadeShop.gameObject).onClick = OnClickJadeShopBtn;
            }

            if (theToggle_GoldShop != null)
            {
                UIEventListener.Get(theToggle_GoldShop.gameObject).onClick = OnClickGoldShopBtn;
            }
        }

        /// <summary>
        /// Assigns the click action for one spawned currency panel according to its coin type.
        /// </summary>
        private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
                return;

            // Cleared first so a panel keeps no earlier handler; Physical, Souls, SkillPoint,
            // Prestige and unlisted types end with none.
            panel.EventOnClickCurrency = null;

            switch (eCoinType)
            {
                case E_CoinType.Gold:
                    // Of the listed types, Tael goes to OnClickSilver, BindGold to
                    // OnClickBindGold, Gold to OnClickGold and Jade to OnClickJade.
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
                case E_CoinType.Physical:
                    break;
                case E_CoinType.Souls:
                    break;
                case E_CoinType.SkillPoint:
                    break;
                case E_CoinType.Tael:
                    panel.EventOnClickCurrency = OnClickSilver;
                    break;
                case E_CoinType.Prestige:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 点击钱币按钮
        /// </summary>
        private void OnClickGold(GameObject obj)
        {
            // Looks up item record 50000002 in the ItemBaseData table and opens an item tip for
            // it; a missing key or null record ends silently.
            ItemBaseData data = null;

            if (!AData<ItemBaseData>.Dict.ContainsKey(50000002))
            {
                return;
            }

            data = AData<ItemBaseData>.Dict[50000002];

            if (data == null)
            {
                return;
            }

            // Created on first use and then shared with the Contribution and Honor handlers.
            if (m_aItemTipsLogic == null)
            {
                m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
            }
            m_aItemTipsLogic.OpenWithItemData(data, null, null, false, false, true);
        }

        /// <summary>
        ///  点击贡献按钮
        /// </summary>
        private void OnClickContribution(GameObject obj)
        {
            // Same flow as OnClickGold, but with item record 50000008.
            ItemBaseData data = null;

            if (!AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                return;
            }

            data = AData<ItemBaseData>.Dict[50000008];

            if (data == null)
            {
                return;
            }

            if (m_aItemTipsLogic == null)
            {
                m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
            }
            m_aItemTipsLogic.OpenWithItemData(data, null, null, false, false, true);
        }

        /// <summary>
        ///  点击荣誉按钮
        /// </summary>
        private void OnClickHonor(GameObject obj)
        {
            // Same flow as OnClickGold, but with item record 50000006.
            ItemBaseData data = null;

            if (!AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                return;
            }

            data = AData<ItemBaseData>.Dict[50000006];

            if(data == null)
            {
                return;
            }

            if (m_aItemTipsLogic == null)
            {
                m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
            }
            m_aItemTipsLogic.OpenWithItemData(data, null, null, false,false,true);
        }

        /// <summary>
        /// 点击古玉按钮
        /// </summary>
        private void OnClickJade(GameObject go)
        {
            // Opens the hunyuBuyTip UI type with argument 0.
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.hunyuBuyTip, 0);
        }

        /// <summary>
        /// 点击银票按钮
        /// </summary>
        private void OnClickSilver(GameObject go)
        {
            // Returns quietly if any link from the game master to the exchange logic is null.
            if (CGameMaster.Instance == null || CGameMaster.Instance.MoudlePlay == null
                    || CGameMaster.Instance.MoudlePlay.ItemLogic == null || CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
                return;

            CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.eSilverExchange);
        }

        /// <summary>
        /// 点击金币按钮
        /// </summary>
        private void OnClickBindGold(GameObject go)
        {
            // The BindGold panel opens the gold exchange, guarded by the same null chain as
            // OnClickSilver.
            if (CGameMaster.Instance == null || CGameMaster.Instance.MoudlePlay == null
                    || CGameMaster.Instance.MoudlePlay.ItemLogic == null || CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
                return;

            CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.eGoldExchange);
        }

        /// <summary>
        /// 刷新界面信息
        /// </summary>
        private void SetTheCommonInfo()
        {
            // The cap is the count of allTheVipInfo. For example, level 2 with exp 150 and a
            // level-2 entry whose vip_exp is 500 gives a slider value of 0.3, the label "150 /
            // 500", 350 to the description and 3 to the next-level text.
            int theCurVIPLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel;
            int theCurVIPExp = CGameMaster.Instance.MoudlePlay.RoleInfo.CurVIPExp;

            // The red dots are refreshed on every header update, including those triggered by
            // theVIPMsgRefresh.
            SetTheRedPoint();

            CommonDesigner.SetObjectVisable(this.theVIP_Full, theCurVIPLevel >= m_aUiLogic.allTheVipInfo.Count);
            CommonDesigner.SetObjectVisable(this.theVIP_NotFull, theCurVIPLevel < m_aUiLogic.allTheVipInfo.Count);

            if (this.theCurVIPLevel != null)
            {
                this.theCurVIPLevel.text = "VIP"+theCurVIPLevel;
            }

            // At or above the cap, the full text is shown, the slider is filled and the exp label
            // is hidden.
            if (theCurVIPLevel >= m_aUiLogic.allTheVipInfo.Count)
            {
                if (theVIP_Full_label != null)
                {
                    theVIP_Full_label.text = CTools.GetTextByStrID(90160411);
                }

                if(this.theSlider != null)
                {
                    this.theSlider.value = 1;
                }

                if (this.theSlider_value != null)
                {
                    ToolsForUI.FastSetActive(this.theSlider_value, false);
                }
            }
            else
            {
                int vipExp = 0;
                if (theCurVIPLevel == 0)
                {
                    // At level 0 the required exp comes from the VipData record whose key is one
                    // below the first entry's theVIPID; this requires a non-empty allTheVipInfo.
                    vipExp = LiteExtra.AData<VipData>.Dict[m_aUiLogic.allTheVipInfo[0].theVIPID - 1].vip_exp;
                }
                else
                {
                    // Above level 0 the required exp is the vip_exp of the first entry whose
                    // viplevel equals the current level.
                    for (int i = 0; i < m_aUiLogic.allTheVipInfo.Count; i++)
                    {
                        if (m_aUiLogic.allTheVipInfo[i].theData.viplevel == theCurVIPLevel)
                        {
                            vipExp = m_aUiLogic.allTheVipInfo[i].theData.vip_exp;
                            break;
                        }
                    }
                }

                if (this.theSlider != null)
                {
                    this.theSlider.value = theCurVIPExp * 1.0f / vipExp;
                }

                if(this.theSlider_value != null)
                {
                    ToolsForUI.FastSetActive(this.theSlider_value, true);
                    this.theSlider_value.text = theCurVIPExp.ToString() + " / " + vipExp;
                }

                if (theVipDes != null)
                {
                    theVipDes.text = CTools.GetTextByStrID(90098338, vipExp - theCurVIPExp);
                }

                if (theVipDes_next != null)
                {
                    theVipDes_next.text =  CTools.GetTextByStrID(90098339, theCurVIPLevel + 1);
                }
            }
        }

        /// <summary>
        /// 货币发生改变时，刷新一下显示
        /// </summary>
        void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            // A spawned panel takes the new amount straight from the event, while the fixed panels
            // re-read it from RoleInfo.
            if (m_ltCurrency.ContainsKey(eCoinType) && m_ltCurrency[eCoinType] != null)
            {
                m_ltCurrency[eCoinType].UpdateCurrency(nNowNum);
            }

            RefreshCoinNum(eCoinType);
        }

        /// <summary>
        /// 刷新货币数量
        /// </summary>
        private void RefreshCoinNum(E_CoinType eType)
        {
            // Only the fixed panel matching the changed coin type is updated, using the same flags
            // as InitCoinNum.
            if(m_uiNoBindGoldPanel != null && eType == E_CoinType.BindGold)
            {
                m_uiNoBindGoldPanel.UpdateCurrency(CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(eType, true));
            }

            if(m_uiGoldPanel != null && eType == E_CoinType.Gold)
            {
                m_uiGoldPanel.UpdateCurrency(CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(eType,false));
            }
            
            if(m_uiJadePanel != null && eType == E_CoinType.Jade)
            {
                m_uiJadePanel.UpdateCurrency(CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(eType, true));
            }
        }

        /// <summary>
        /// 设置充值界面的信息
        /// </summary>
        private void InitThePayInfo()
        {
            // Re-checks the stored toggle, asks the logic for CHARGE_TYPE and then passes true to
            // EventHideSMArea.
            if(m_aLastToggle != null)
            {
                m_aLastToggle.Set(true);
            }

            if (m_aUiLogic != null)
            {
                m_aUiLogic.SetUpMoneyLogicTag(UiPayMoneyLogic.PayMoneyLogicTagType.CHARGE_TYPE);
            }

            if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
            {
                m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(true);
            }
        }

        /// <summary>
        /// 设置vip界面信息
        /// </summary>
        private void InitTheVIPInfo(int vipLevel)
        {
            // Same sequence as InitThePayInfo but with VIP_TYPE; the vipLevel argument is not
            // read.
            if (m_aLastToggle != null)
            {
                m_aLastToggle.Set(true);
            }

            if (m_aUiLogic != null)
            {
                m_aUiLogic.SetUpMoneyLogicTag(UiPayMoneyLogic.PayMoneyLogicTagType.VIP_TYPE);
            }

            if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
            {
                m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(true);
            }
        }

        /// <summary>
        /// 刷新菜单栏的红点
        /// </summary>
        private void SetTheRedPoint()
        {
            // Shows the dot if any VIP entry has state NoGet while the same index in
            // allTheVipLevelState is false, and otherwise falls back to VipDayGiftState.
            bool isShowRedPoint = false;
            //先找到vip等级中的红点
            for (int i = 0; i < (UiLogic as UiPayMoneyLogic).allTheVipInfo.Count; i++)
            {
                // Both lists are read with the same index i, so allTheVipLevelState must hold at
                // least as many items as allTheVipInfo, in the same order.
                if (m_aUiLogic.allTheVipInfo[i].isHaveGetGift == UiPayMoneyLogic.VipGiftState.NoGet
                    && !CGameMaster.Instance.MoudlePlay.allTheVipLevelState[i])
                {
                    isShowRedPoint = true;
                    break;
                }
            }

            //当档次低于生效的档次时，看是否有每日礼包可以领取
            if(!isShowRedPoint)
            {
                isShowRedPoint =
                    m_aUiLogic.MoudlePlay.VipDayGiftState;
            }

            // Writes the result both to the shared red-point state and to the local dot, so other
            // screens see the same flag.
            CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState((RedPointFunctionType)94000097, isShowRedPoint, false);
            
            CommonDesigner.SetObjectVisable(theRedPoint_VIP, isShowRedPoint);
        }

        /// <summary>
        /// Leaves the text unchanged when either the label or the message is null.
        /// </summary>
        void SetUIlabel(UILabel m_label,string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }  
        }
        #endregion

        /// <summary>
        /// The return button only asks the logic to close; the cleanup runs in Release.
        /// </summary>
        private void OnClickReturn(GameObject go)
        {
            m_aUiLogic.Close();
        }

        private void OnClickPayBtn(GameObject go)
        {
            InitThePayInfo();
        }

        /// <summary>
        /// Passes nShowVIPLevel, although InitTheVIPInfo does not read it.
        /// </summary>
        private void OnClickVipBtn(GameObject go)
        {
            InitTheVIPInfo(m_aUiLogic.nShowVIPLevel);
        }

        /// <summary>
        /// Same sequence as InitThePayInfo but with GOLDSHOP_TYPE, and it passes false to
        /// EventHideSMArea like the shop branches of RefreshSelectTag.
        /// </summary>
        private void OnClickGoldShopBtn(GameObject go)
        {
            if(m_aLastToggle != null)
            {
                m_aLastToggle.Set(true);
            }

            if (m_aUiLogic != null)
            {
                m_aUiLogic.SetUpMoneyLogicTag(UiPayMoneyLogic.PayMoneyLogicTagType.GOLDSHOP_TYPE);
            }

            if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
            {
                m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(false);
            }
        }

        /// <summary>
        /// Same sequence as OnClickGoldShopBtn, but with JADESHOP_TYPE.
        /// </summary>
        private void OnClickJadeShopBtn(GameObject go)
        {
            if(m_aLastToggle != null)
            {
                m_aLastToggle.Set(true);
            }

            if (m_aUiLogic != null)
            {
                m_aUiLogic.SetUpMoneyLogicTag(UiPayMoneyLogic.PayMoneyLogicTagType.JADESHOP_TYPE);
            }

            if (m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea != null)
            {
                m_aUiLogic.MoudlePlay.Master.UICommonNotice.EventHideSMArea(false);
            }
        }

        /// <summary>
        /// Shows notice text 90052426 with argument 0.
        /// </summary>
        private void OnClickJadeBtn(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.ShowNotice(90052426, 0);
        }

        /// <summary>
        /// Opens the gold exchange directly, the same target as OnClickBindGold but without its
        /// null checks.
        /// </summary>
        private void OnClickGoldBtn(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.eGoldExchange);
        }

        /// <summary>
        /// Opens the silver exchange directly, the same target as OnClickSilver.
        /// </summary>
        private void OnClickSliverBtn(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.eSilverExchange);
        }

        /// <summary>
        /// 货币记录
        /// </summary>
        List<E_CoinType> ShowCurrency;
        
        /// <summary>
        /// 界面currency
        /// key : E_CoinType
        /// panel  : UiCurrencyPanel
        ///  </summary>
        Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency;
        
        /// <summary>
        /// Created lazily by the first item-tip click and reused afterwards.
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic;
    }
}
