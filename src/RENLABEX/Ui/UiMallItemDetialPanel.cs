/*
 * Shows the detail of one shop entry or one owned item in a mall window, with a quantity picker,
 * one price row per coin or ingredient, and a buy or sell button. Init(bool) picks buy or sell
 * mode and wires the buttons. After that, SetupMall and Setup(CMallItemInfo) fill the panel for a
 * shop entry, while Setup(CNormalItemInfo), SetupEquipItem and SetupMountEquipItem fill it for an
 * owned item. The last thing shown is kept in m_aLastMallItemInfo or m_aLastItemInfo, and Refresh,
 * the material and mall-update handlers, the max buttons, Buy and Sale all work from it. Price
 * rows are spawned per item id and reused until the row list is released, property panels are
 * spawned under the info table, and both are removed before rebuilds and in Release, which also
 * drops the event subscriptions.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui 
{
	// 物品详细
	[BomberUiPanelEditor]
	public class UiMallItemDetialPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Head info child panel. It receives this panel's UiLogic and its Init in Init(bool), and
        /// each setup path fills it with the play module and the item info being shown.
        /// </summary>
        public UiItemHeadInfoPanel m_aUiItemHeadInfoPanel;
        public UILabel m_uiLabelTotalType;
        public UILabel m_uiLabelTotalNum;
        public UILabel m_uiLabelDesc;
        [Tooltip("价格幅度率")]
        public UILabel m_uiLabelPriceFloat;
        /// <summary>
        /// Quantity picker. Each setup path replaces its EventValueChanged handler and calls its
        /// Init with new bounds, and Buy and Sale read its Value as the count to trade.
        /// </summary>
        public UiValueSetter m_aUiValueSetter;
        public UILabel m_uiLabelSaleOrBuy;
        /// <summary>
        /// Parent table for the spawned base-property panel, divider and suit panel. The mount
        /// setup paths build neither price row nor properties when it is missing.
        /// </summary>
        public UITable m_uiMallItemListInfoTable;
        /// <summary>
        /// Quantity input block. It is hidden for equipment and mount parts, which trade one at a
        /// time, and shown for normal items and non-equipment shop entries.
        /// </summary>
        public Transform m_traMallInputCount;
        public UIButton m_uiBuyOrSaleButton;
        public UIScrollView m_uiMallItemScrollView;
        /// <summary>
        /// Outer table. It is repositioned after each content change and is followed by a reset of
        /// the scroll view.
        /// </summary>
        public UITable m_uiMallItemTable;
        public UiCommonChangePositionPanel m_uiMallPositionPanel;
        public UIScrollBar m_ScrollBar;
        
        //GSValue
        public Transform       m_traHaveCount;
        /// <summary>
        /// GS value block. It is shown for owned equipment and mount parts, with the number written
        /// to m_uiPowerNum, and hidden by both Setup overloads.
        /// </summary>
        public Transform       m_traGsValue;
        public UILabel         m_uiPowerNum;
        public UILabel         m_uiNullPowerNum;
        public UILabel m_uiLabelCostOrPrice;
        /// <summary>
        /// Table that holds the spawned price rows, one per coin or ingredient item id.
        /// </summary>
        public UITable m_uiTabelPrice;
        [Tooltip("属性信息")]
        public UiEquipmentPropListPanel m_aEquipPropList;
        [Tooltip("最大按钮")]
        public GameObject m_objMaxBtn;
        /// <summary>
        /// Set in Init(bool) by casting UiLogic. It is null when UiLogic is not a UiMallLogic, and
        /// in that case Buy and Sale go through the play module's LogicUi.
        /// </summary>
        private UiMallLogic m_aUiMallLogic;
        /// <summary>
        /// Shop entry shown last. Setup(CMallItemInfo) sets it and clears m_aLastItemInfo,
        /// Setup(CNormalItemInfo) clears it, and Refresh checks it before the owned item.
        /// </summary>
        private CMallItemInfo m_aLastMallItemInfo;
        /// <summary>
        /// Owned item shown last. Refresh, the sell max button and the sell button all read it.
        /// </summary>
        private CItemBaseInfo m_aLastItemInfo;
        /// <summary>
        /// Divider panel spawned from the xian prefab under the info table. It is held apart from
        /// ltMallEquipPanel and removed through this field.
        /// </summary>
        private GameObject m_objMallInteral;
        /// <summary>
        /// Base-property panel spawned last. Removal goes through ltMallEquipPanel, which also
        /// holds it.
        /// </summary>
        private UiEquipmentPropPanel m_uiMallItemDetailPanel;
        private List<UiEquipmentPropPanel> ltMallEquipPanel = new List<UiEquipmentPropPanel>();
        /// <summary>
        /// One row for each coin or ingredient item id, matched through the row's ItemID. It stays
        /// null until the first update call, and again after ReleaseMallItemPriceInfo.
        /// </summary>
        private List<UiMallItemPriceInfo> m_ltPanelMallItemPriceInfo;
        /// <summary>
        /// Callback passed to SetupMall. The show button calls it with the last shop entry.
        /// </summary>
        private UiShopItemPanel.DelegateToggleClick EventShowItem;
        [SerializeField]
        [Tooltip("展示按钮")]
        private GameObject m_BtnShow;
        /// <summary>
        /// Play module cached in Init. Item counts, notices, message boxes and LogicUi are mostly
        /// reached through it.
        /// </summary>
        private RENLABEX.Game.CMoudlePlay aMoudlePlay;
        
        public override void Init()
        {
            // The handler is removed before it is added so that calling Init more than once keeps
            // exactly one subscription. Release removes it again.
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateGoodItems;
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateGoodItems;
            // Cached after the subscription, so Init(bool), which calls Init before it reads
            // aMoudlePlay, sees it set.
            aMoudlePlay = CGameMaster.Instance.MoudlePlay;
            base.Init();
		}

        /// <summary>
        /// Sets the panel up for buying or for selling. It chooses the action label, the price
        /// caption and which handler the main button and the max button call. Init() runs first so
        /// that aMoudlePlay is set before LogicUi is used below.
        /// </summary>
        public void Init(bool bBuy)
        {
            // A failed cast leaves m_aUiMallLogic null, and Buy and Sale then fall back to the
            // play module's LogicUi.
            m_aUiMallLogic = UiLogic as UiMallLogic;
            Init();

            if (aMoudlePlay == null)
            {
                aMoudlePlay = CGameMaster.Instance.MoudlePlay;
            }            

            // Puts the panel back at its parent's origin each time the mode is set.
            transform.localPosition = Vector3.zero;

            // Buy mode and sell mode use different text ids for the action label and the price
            // caption. SetupMall later rewrites the action label for each shop entry it shows.
            if (bBuy)
            {
                if (m_uiLabelSaleOrBuy != null)
                {
                    m_uiLabelSaleOrBuy.text = CTools.GetTextByStrID(90091071);
                }
                if (m_uiLabelCostOrPrice != null)
                {
                    m_uiLabelCostOrPrice.text = CTools.GetTextByStrID(90091113) + ":"; 
                }
            }
            else
            {
                if (m_uiLabelSaleOrBuy != null)
                {
                    m_uiLabelSaleOrBuy.text = CTools.GetTextByStrID(90091072);
                }
                if (m_uiLabelCostOrPrice != null)
                {
                    m_uiLabelCostOrPrice.text = CTools.GetTextByStrID(90091112)+ ":";
                }
            }

            // The handlers are assigned to the button's onClick, not added to it. A later
            // Init(bool) in the other mode therefore replaces the earlier handler instead of
            // adding a second one.
            if (m_uiBuyOrSaleButton != null)
            {
                if (bBuy)
                {
                    UIEventListener.Get(m_uiBuyOrSaleButton.gameObject).onClick = Buy;
                    // The max button is shown in both modes. In buy mode the cap comes from the
                    // limits and the balance, and in sell mode from the owned count.
                    if(m_objMaxBtn != null)
                    {
                        CommonDesigner.SetObjectVisable(m_objMaxBtn.gameObject, true);
                        ToolsForUI.AddClickEvent(m_objMaxBtn.gameObject, OnClickBuyMaxBtn);
                    }
                }
                else
                {
                    UIEventListener.Get(m_uiBuyOrSaleButton.gameObject).onClick = OnClickSale;
                    if (m_objMaxBtn != null)
                    {
                        CommonDesigner.SetObjectVisable(m_objMaxBtn.gameObject, true);
                        ToolsForUI.AddClickEvent(m_objMaxBtn.gameObject, OnClickMaxBtn);
                    }
                }
            }

            // Both child panels get this panel's UiLogic and are initialised once for each
            // Init(bool), not once for each setup call.
            if (m_aUiItemHeadInfoPanel != null)
            {
                m_aUiItemHeadInfoPanel.UiLogic = UiLogic;
                m_aUiItemHeadInfoPanel.Init();
            }

            if (m_aEquipPropList != null)
            {
                m_aEquipPropList.UiLogic = UiLogic;
                m_aEquipPropList.Init();
            }

            // This uses the same remove-then-add pattern, so repeated Init(bool) calls do not
            // stack refresh handlers. The handler is removed in Release only when LogicUi is still
            // present.
            aMoudlePlay.LogicUi.EventMallItemUpdate -= RefreshDetailSetter;
            aMoudlePlay.LogicUi.EventMallItemUpdate += RefreshDetailSetter;
        }    

        private void OnClickBuyMaxBtn(GameObject go)
        {
            // Does nothing unless a shop entry with mall data is shown, because the limit type is
            // read from aMallData.
            if (m_aLastMallItemInfo != null && m_aLastMallItemInfo.aMallData != null)
            {
                int nCount = 0;
                int maxCount = 0;
                // With no shop limit type, the ceiling is the global buy_limit from game config,
                // lowered to the item's own nLimit when that is set (not -1) and smaller. With any
                // other limit type, nLimit is used as it is.
                if(m_aLastMallItemInfo.aMallData.eTotalType == E_ShopLimitType.NOT_LIMIT)
                {
                    nCount = RENLABEX.Data.GameConfigData.Get().buy_limit;
                    // For example, with buy_limit 99 and nLimit 20 the count is 20. With nLimit -1
                    // it stays at 99.
                    if(m_aLastMallItemInfo.nLimit != -1 && m_aLastMallItemInfo.nLimit < nCount)
                    {
                        nCount = m_aLastMallItemInfo.nLimit;
                    }
                }
                else
                {
                    nCount = m_aLastMallItemInfo.nLimit;
                }

                // A limit of 0 still offers one unit, so the setter is never asked for a zero
                // ceiling from this step alone.
                if(nCount == 0)
                {
                    nCount = 1;
                }

                // Reads the player's balance in the currency that pays for this buy type, counted
                // by GetItemCountIgnoreBind with true. MallList_Gold and Gold_Currency both count
                // Gold.
                switch (m_aLastMallItemInfo.eMallBuyType)
                {
                    case EMallBuyType.MallList_BindCurreny:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.BindDiamond), true);
                        break;
                    case EMallBuyType.MallList_Currey:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Jade), true);
                        break;
                    case EMallBuyType.MallList_Gold:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Gold), true);
                        break;
                    case EMallBuyType.MallList_Jifen:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Score), true);
                        break;
                    case EMallBuyType.MallList_Underway_Huobi:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.LeadFellow), true);
                        break;
                    case EMallBuyType.Challenger_Currency:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Challenger), true);
                        break;
                    case EMallBuyType.MallList_MountTreasureBowl:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.MountTreasureBowl), true);
                        break;
                    case EMallBuyType.Gold_Currency:
                        maxCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Gold), true);
                        break;
                    default:
                        break;
                } 

                // Caps the quantity by what the player can afford: for example, with 250 coins and
                // a real price of 30, a wanted count of 10 (cost 300) drops to 250 / 30 = 8.
                // Integer division rounds down, so the result can be 0 when the player cannot
                // afford even one. For buy types that have no case in the switch above, maxCount
                // stays 0, so this branch always runs.
                if (maxCount < (nCount * m_aLastMallItemInfo.nRealPrice))
                {
                    nCount = maxCount / m_aLastMallItemInfo.nRealPrice;
                    // The notice names the paying currency by the name that GetConsumeMoneyName
                    // gives for this entry.
                    aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077, m_aLastMallItemInfo.GetConsumeMoneyName()));
                }

                if (m_aUiValueSetter != null)
                {
                    // If the setter already holds this count, pressing max again changes nothing.
                    // The player gets a notice instead, but only when the value is already at the
                    // setter's own maximum.
                    if(m_aUiValueSetter.Value != nCount)
                    {
                        m_aUiValueSetter.Value = nCount;
                    }
                    else if (m_aUiValueSetter.Value >= m_aUiValueSetter.MaxValue)
                    {
                        aMoudlePlay.ShowNotice(90098360);
                    }
                }                
            }
        }

        /// <summary>
        /// Rebuilds from the last shop entry whenever the mall item data changes. Setup returns at
        /// once if no shop entry is held.
        /// </summary>
        private void RefreshDetailSetter()
        {
            // Setup rebuilds only the quantity picker, labels and show button for the entry. Price
            // icons and property panels built by SetupMall stay in place, and the setter's Init is
            // called again with Setup's starting value.
            Setup(m_aLastMallItemInfo);
        }

        /// <summary>
        /// In sell mode, max is the full owned count of the last item. The setter is initialised
        /// with a ceiling capped by sell_limit, so it is left to the setter to clamp a larger
        /// number.
        /// </summary>
        private void OnClickMaxBtn(GameObject go)
        {
            if(m_aLastItemInfo != null && m_aUiValueSetter != null)
            {
                // The count comes from the item info as it was stored when shown.
                // Setup(CNormalItemInfo) takes its max from ItemLogic.NormalItemCount instead.
                int nMaxValue = m_aLastItemInfo.nCount;
                m_aUiValueSetter.Value = nMaxValue;
            }
        }

        /// <summary>
        /// Returns the UIPanel on the scroll view's object, or null when the scroll view or that
        /// component is missing.
        /// </summary>
        public UIPanel GetMallDetailPanel()
        {
            if(m_uiMallItemScrollView != null)
            {
                UIPanel m_Panel = m_uiMallItemScrollView.GetComponent<UIPanel>();
                if(m_Panel != null)
                {
                    return m_Panel;
                }
            }
            return null;
        }

		// 释放资源
		public override void Release()
		{
            // Price rows and spawned panels are removed before base.Release.
            // RemoveMallItemProperty needs UiLogic and does nothing without it.
            ReleaseMallItemPriceInfo();
            RemoveMallItemProperty();

            // Matches the subscription made in Init.
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateGoodItems;

            m_aUiMallLogic = null;

            // The mall-update handler is removed only when both the module and its LogicUi are
            // still there.
            if (aMoudlePlay != null && aMoudlePlay.LogicUi != null)
            {
                aMoudlePlay.LogicUi.EventMallItemUpdate -= RefreshDetailSetter;
            }

            if (m_aEquipPropList != null)
            {
                m_aEquipPropList.Release();
            }

            if(m_objMaxBtn != null)
            {
                UIEventListener.Get(m_objMaxBtn.gameObject).onClick = null;
            }

            // With both references cleared, a Refresh after Release does nothing.
            m_aLastMallItemInfo = null;
            m_aLastItemInfo = null;
            TimeCallBack.StopAllSelf(new TimeCallBack.Timer());

            base.Release();
        }

        /// <summary>
        /// Entry point for a shop entry. Old price rows and property panels are cleared first, so
        /// icons from the previous item do not stay in the price table. Type 99 items take the
        /// equipment layout with no quantity input. All other types take the normal layout.
        /// </summary>
        public void SetupMall(CMallItemInfo aMallItemInfo, UiShopItemPanel.DelegateToggleClick callback = null)
        {
            // A null entry does nothing and leaves the previous display as it is.
            if (aMallItemInfo != null)
            {
                ReleaseMallItemPriceInfo();
                RemoveMallItemProperty();

                m_aLastMallItemInfo = aMallItemInfo;
                // The callback is replaced on every call, so a call without one clears an earlier
                // callback.
                EventShowItem = callback;
                #region Set Sprite
                ItemBaseData itemCoinInfo = null;
                // Each case creates the price row for the paying coin, keyed by the coin item's
                // id, and sets its icon. The amount text is written later through the quantity
                // setter's value handler. A coin with no item entry gets no row, because
                // GetPriceCoinItem returns null for it.
                switch (aMallItemInfo.eMallBuyType)
                {
                    case EMallBuyType.MallList_BindCurreny:
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.BindDiamond);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91202097].SourcePath);
                        break;
                    case EMallBuyType.MallList_Currey:
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.Jade);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91202096].SourcePath);
                        break;
                    case EMallBuyType.MallList_Gold:
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91201282].SourcePath);
                        break;
                    case EMallBuyType.MallList_Jifen:
                        // Points (Jifen) is priced here with the BindDiamond coin item and its own
                        // icon source, while the max button counts the Score currency. The price
                        // row is keyed by the coin item's id.
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.BindDiamond);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91202098].SourcePath);
                        break;
                    case EMallBuyType.MallList_Underway_Huobi:
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.LeadFellow);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91201926].SourcePath);
                        break;
                    case EMallBuyType.Challenger_Currency:
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.Challenger);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<ItemBaseData>.Dict[50000002].icon.SourcePath);
                        break;
                    case EMallBuyType.MallList_MountTreasureBowl:
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.MountTreasureBowl);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<ItemBaseData>.Dict[50000078].icon.SourcePath);
                        break;
                    // Metal exchange has no single coin. It gets one price row for each ingredient
                    // item, and ids missing from the item table are logged and skipped.
                    case EMallBuyType.MallList_MetalExchange:
                            List<CItemPair> ltInfoPrices = aMallItemInfo.ltItemPricePair;
                            if (ltInfoPrices != null)
                            {
                                for (int i = 0; i < ltInfoPrices.Count; i++)
                                {
                                    // Each ingredient row is keyed by its own item id, so Setup's
                                    // value handler later finds these rows and writes the needed
                                    // amounts into them.
                                    ItemBaseData itemInfo = AData<ItemBaseData>.Dict[ltInfoPrices[i].nItemID];
                                if (itemInfo == null)
                                {
                                    BLog.E("item base is null with id: " + ltInfoPrices[i].nItemID);
                                    continue;
                                }
                                    UpdatePriceInfoIconPath(itemInfo, itemInfo.icon.SourcePath);
                                }
                            }
                        break;
                    case EMallBuyType.Gold_Currency:
                        itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
                        UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91201282].SourcePath);
                        break;
                    default:
                        break;
                }
                #endregion Set Sprite


                #region Show Detail Info
                // Metal exchange uses its own text id for the action label. Every other buy type
                // uses the same buy text id as Init(bool) in buy mode.
                if (aMallItemInfo.eMallBuyType == EMallBuyType.MallList_MetalExchange)
                {
                    if (m_uiLabelSaleOrBuy != null)
                    {
                        m_uiLabelSaleOrBuy.text = CTools.GetTextByStrID(90162020);
                    }
                }
                else
                {
                    if (m_uiLabelSaleOrBuy != null)
                    {
                        m_uiLabelSaleOrBuy.text = CTools.GetTextByStrID(90091071);
                    }
                }

                // Equipment hides the quantity input and the description, and builds its head info
                // from a new CEquipItemInfo made from the item id.
                if (aMallItemInfo.aItemData.type == 99)
                {
                    if (m_traMallInputCount != null)
                    {
                        m_traMallInputCount.gameObject.SetActive(false);
                    }                    

                    if (m_uiLabelDesc != null)
                    {
                        m_uiLabelDesc.gameObject.SetActive(false);
                    }

                    CEquipItemInfo aEquipItemInfo = new CEquipItemInfo(aMallItemInfo.aItemData.iId, false);
                    // For equipment, the method stops here if the model data is missing. The
                    // layout refresh below is then skipped as well.
                    if (aMoudlePlay == null || aMoudlePlay.ItemLogic == null || aEquipItemInfo == null || aEquipItemInfo.aModelData == null)
                    {
                        return;
                    }

                    if (m_aUiItemHeadInfoPanel != null)
                    {
                        m_aUiItemHeadInfoPanel.Setup(aMoudlePlay, aEquipItemInfo, false);
                    }

                    // Setup still runs for equipment to set the quantity picker, labels and show
                    // button. It skips _Setup for type 99, so the head info set just above is
                    // kept.
                    Setup(aMallItemInfo);

                    if (m_uiMallPositionPanel != null)
                    {
                        // Equipment and normal items pass different layout numbers to
                        // SurePositionBuType. The equipment call passes the model data of the
                        // equipment info, and the normal call passes the shop's item data.
                        m_uiMallPositionPanel.SurePositionBuType(true, 0, aEquipItemInfo.aModelData, 265, 235, 235);
                    }

                    // SetupEquip gets the shop's buy type. Any non-default buy type spawns the
                    // base-property, divider and suit panels instead of filling the inline list.
                    SetupEquip(aEquipItemInfo, aMallItemInfo.eMallBuyType);
                }
                else
                {
                    if (m_traMallInputCount != null)
                    {
                        m_traMallInputCount.gameObject.SetActive(true);
                    }

                    if (m_aEquipPropList != null)
                    {
                        // Releases the inline property list so that an equipment list from an
                        // earlier item is not left beside a normal item.
                        m_aEquipPropList.Release();
                    }

                    if (m_uiLabelDesc != null)
                    {
                        m_uiLabelDesc.gameObject.SetActive(true);
                    }

                    if (m_uiMallPositionPanel != null)
                    {
                        m_uiMallPositionPanel.SurePositionBuType(false, 0, aMallItemInfo.aItemData, 190, 160, 160);
                    }

                    Setup(aMallItemInfo);
                }

                // The outer table is repositioned before the scroll view is reset, so the reset
                // works on the new layout.
                if (m_uiMallItemTable != null)
                {
                    m_uiMallItemTable.Reposition();
                }

                if(m_uiMallItemScrollView != null)
                {
                    m_uiMallItemScrollView.ResetPosition();
                }
                #endregion Show Detail Info
            }

        }

        /// <summary>
        /// Shows an owned piece of equipment, such as one being sold. Gold is always the price
        /// coin. The default buy type takes the inline property list instead of the spawned prop
        /// panels.
        /// </summary>
        public void SetupEquipItem(CEquipItemInfo aEquipInfo, EMallBuyType eMallBuyType = default(EMallBuyType))
        {
            if (aEquipInfo == null)
            {
                return;
            }

            // Stored before the model-data check, so Refresh and Sale can still use it when the
            // method returns early.
            m_aLastItemInfo = aEquipInfo;

            if (m_traMallInputCount != null)
            {
                m_traMallInputCount.gameObject.SetActive(false);
            }           

            if (m_uiLabelDesc != null)
            {
                m_uiLabelDesc.gameObject.SetActive(false);
            }

            if (aMoudlePlay == null || aMoudlePlay.ItemLogic == null || aEquipInfo == null || aEquipInfo.aModelData == null)
            {
                return;
            }

            if (m_aUiItemHeadInfoPanel != null)
            {
                m_aUiItemHeadInfoPanel.Setup(aMoudlePlay, aEquipInfo, true);
            }

            if (m_uiMallPositionPanel != null)
            {
                m_uiMallPositionPanel.SurePositionBuType(true, aEquipInfo.nStrengthenLevel, aEquipInfo.aModelData, 265, 235, 235);
            }

            SetupEquip(aEquipInfo, eMallBuyType);

            // UpdatePriceInfoPriceValue creates the Gold row if it does not exist.
            // UpdatePriceInfoIconPath then finds the row by id and sets its icon again.
            ItemBaseData itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
            // The row shows the item's real price once, with no quantity factor, while the
            // quantity input is hidden.
            UpdatePriceInfoPriceValue(itemCoinInfo, aEquipInfo.nRealPrice, eMallBuyType);
            UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91201282].SourcePath);

            // Owned equipment shows its GS value in place of the count block.
            if (m_traHaveCount != null)
            {
                m_traHaveCount.gameObject.SetActive(false);
            }

            if(m_traGsValue != null)
            {
                m_traGsValue.gameObject.SetActive(true);
                // When m_uiPowerNum is missing, the method returns here and also skips the table
                // and scroll relayout below.
                if(m_uiPowerNum == null)
                {
                    return;
                }
                
                m_uiPowerNum.text = aEquipInfo.nGSValue.ToString();
            }

            if (m_uiMallItemTable != null)
            {
                m_uiMallItemTable.Reposition();
            }

            if (m_uiMallItemScrollView != null)
            {
                m_uiMallItemScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Shows an owned mount part. The GS value is written before the price and property panels
        /// are built in SetupMountEquip. A missing power label returns early and skips that step
        /// completely.
        /// </summary>
        public void SetupMountEquipItem(CMountPartItemInfo _theCMountPartItemInfo)
        {
            if (_theCMountPartItemInfo == null)
            {
                return;
            }

            // Stored before the checks below, in the same way as in SetupEquipItem.
            m_aLastItemInfo = _theCMountPartItemInfo;


            if (m_traMallInputCount != null)
            {
                m_traMallInputCount.gameObject.SetActive(false);
            }


            if (m_uiLabelDesc != null)
            {
                m_uiLabelDesc.gameObject.SetActive(false);
            }

            if (aMoudlePlay == null || aMoudlePlay.ItemLogic == null || _theCMountPartItemInfo == null || _theCMountPartItemInfo.aModelData == null)
            {
                return;
            }

            if (m_aUiItemHeadInfoPanel != null)
            {
                m_aUiItemHeadInfoPanel.Setup(aMoudlePlay, _theCMountPartItemInfo, true);
            }

            if (m_uiMallPositionPanel != null)
            {
                m_uiMallPositionPanel.SurePositionBuType(true, 0, _theCMountPartItemInfo.aModelData, 265, 235, 235);
            }

            if (m_traGsValue != null)
            {
                m_traGsValue.gameObject.SetActive(true);
                if (m_uiPowerNum == null)
                {
                    return;
                }

                m_uiPowerNum.text = _theCMountPartItemInfo.GS.ToString();
            }

           

            // The default buy type makes SetupMountEquip fill the inline property list.
            SetupMountEquip(_theCMountPartItemInfo, default(EMallBuyType));
        }
        /// <summary>
        /// Same steps as the overload above, for a spirit-stone mount part, and it ends in the
        /// matching SetupMountEquip overload.
        /// </summary>
        public void SetupMountEquipItem(CMountSpiritStonePartItemInfo _theCMountPartItemInfo)
        {
            if (_theCMountPartItemInfo == null)
            {
                return;
            }

            m_aLastItemInfo = _theCMountPartItemInfo;


            if (m_traMallInputCount != null)
            {
                m_traMallInputCount.gameObject.SetActive(false);
            }


            if (m_uiLabelDesc != null)
            {
                m_uiLabelDesc.gameObject.SetActive(false);
            }

            if (aMoudlePlay == null || aMoudlePlay.ItemLogic == null || _theCMountPartItemInfo == null || _theCMountPartItemInfo.aModelData == null)
            {
                return;
            }

            if (m_aUiItemHeadInfoPanel != null)
            {
                m_aUiItemHeadInfoPanel.Setup(aMoudlePlay, _theCMountPartItemInfo, true);
            }

            if (m_uiMallPositionPanel != null)
            {
                m_uiMallPositionPanel.SurePositionBuType(true, 0, _theCMountPartItemInfo.aModelData, 265, 235, 235);
            }

            if (m_traGsValue != null)
            {
                m_traGsValue.gameObject.SetActive(true);
                if (m_uiPowerNum == null)
                {
                    return;
                }

                m_uiPowerNum.text = _theCMountPartItemInfo.GS.ToString();
            }



            SetupMountEquip(_theCMountPartItemInfo, default(EMallBuyType));
        }
        
        /// <summary>
        /// The price row is rebuilt here and not in the caller. Because the buy type is always the
        /// default from the callers, the inline property list is used.
        /// </summary>
        private void SetupMountEquip(CMountPartItemInfo aEquipItemInfo, EMallBuyType eMallBuyType = default(EMallBuyType))
        {
            if (m_uiMallItemListInfoTable != null)
            {
                // Price rows and spawned panels are cleared together here. SetupEquip clears only
                // the panels.
                ReleaseMallItemPriceInfo();
                RemoveMallItemProperty();

                ItemBaseData itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
                // With the default buy type that SetupMountEquipItem passes, the row text is a
                // plain amount, not owned/needed.
                UpdatePriceInfoPriceValue(itemCoinInfo, aEquipItemInfo.nRealPrice, eMallBuyType);
                UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91201282].SourcePath);

                if (eMallBuyType != default(EMallBuyType))
                {
                    // Spawned under the info table. Its component is initialised, given the model
                    // data and tracked in ltMallEquipPanel for removal.
                    GameObject m_obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab", m_uiMallItemListInfoTable.transform);
                    if (m_obj != null)
                    {
                        m_uiMallItemDetailPanel = m_obj.GetComponent<UiEquipmentPropPanel>();
                        if (m_uiMallItemDetailPanel != null)
                        {
                            m_uiMallItemDetailPanel.UiLogic = UiLogic;
                            m_uiMallItemDetailPanel.Init();
                            m_uiMallItemDetailPanel.ShowDataItemList(aEquipItemInfo.aModelData);
                            ltMallEquipPanel.Add(m_uiMallItemDetailPanel);
                        }
                    }

                    // Divider panel. It is kept in m_objMallInteral so that RemoveMallItemProperty
                    // can remove it.
                    m_objMallInteral = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/xian.prefab", m_uiMallItemListInfoTable.transform);
                }
                else if (m_aEquipPropList != null)
                {
                    m_aEquipPropList.UiLogic = UiLogic;
                    // The inline list is filled from ItemLogic and the mount part info.
                    m_aEquipPropList.Setup(aMoudlePlay.ItemLogic, aEquipItemInfo);
                }

                if (m_uiMallItemListInfoTable != null)
                {
                    // The inner table goes first, then the outer table, then the scroll view, so
                    // each step works on the updated layout of the one before it.
                    m_uiMallItemListInfoTable.Reposition();
                }

                if (m_uiMallItemTable != null)
                {
                    m_uiMallItemTable.Reposition();
                }

                if (m_uiMallItemScrollView != null)
                {
                    m_uiMallItemScrollView.ResetPosition();
                }
            }
        }
        /// <summary>
        /// Same as the overload above, for a spirit-stone part. The property list's Setup call
        /// picks its overload from the spirit-stone type.
        /// </summary>
        private void SetupMountEquip(CMountSpiritStonePartItemInfo aEquipItemInfo, EMallBuyType eMallBuyType = default(EMallBuyType))
        {
            if (m_uiMallItemListInfoTable != null)
            {
                ReleaseMallItemPriceInfo();
                RemoveMallItemProperty();

                ItemBaseData itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
                UpdatePriceInfoPriceValue(itemCoinInfo, aEquipItemInfo.nRealPrice, eMallBuyType);
                UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91201282].SourcePath);

                if (eMallBuyType != default(EMallBuyType))
                {
                    GameObject m_obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab", m_uiMallItemListInfoTable.transform);
                    if (m_obj != null)
                    {
                        m_uiMallItemDetailPanel = m_obj.GetComponent<UiEquipmentPropPanel>();
                        if (m_uiMallItemDetailPanel != null)
                        {
                            m_uiMallItemDetailPanel.UiLogic = UiLogic;
                            m_uiMallItemDetailPanel.Init();
                            m_uiMallItemDetailPanel.ShowDataItemList(aEquipItemInfo.aModelData);
                            ltMallEquipPanel.Add(m_uiMallItemDetailPanel);
                        }
                    }

                    m_objMallInteral = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/xian.prefab", m_uiMallItemListInfoTable.transform);
                }
                else if (m_aEquipPropList != null)
                {
                    m_aEquipPropList.UiLogic = UiLogic;
                    m_aEquipPropList.Setup(aMoudlePlay.ItemLogic, aEquipItemInfo);
                }

                if (m_uiMallItemListInfoTable != null)
                {
                    m_uiMallItemListInfoTable.Reposition();
                }

                if (m_uiMallItemTable != null)
                {
                    m_uiMallItemTable.Reposition();
                }

                if (m_uiMallItemScrollView != null)
                {
                    m_uiMallItemScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// A non-default buy type spawns a base-property panel, a divider and, when suits_id is not
        /// 0, a suit panel, all under the info table. RemoveMallItemProperty must run first, or the
        /// spawned panels pile up.
        /// </summary>
        private void SetupEquip(CEquipItemInfo aEquipItemInfo, EMallBuyType eMallBuyType)
        {
            if (m_uiMallItemListInfoTable != null)
            {
                // Only property panels are cleared here. The caller handles price rows.
                RemoveMallItemProperty();

                if (eMallBuyType != default(EMallBuyType))
                {
                    GameObject m_obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab", m_uiMallItemListInfoTable.transform);
                    if(m_obj != null)
                    {
                        m_uiMallItemDetailPanel = m_obj.GetComponent<UiEquipmentPropPanel>();
                        if (m_uiMallItemDetailPanel != null)
                        {
                            m_uiMallItemDetailPanel.UiLogic = UiLogic;
                            m_uiMallItemDetailPanel.Init();
                            m_uiMallItemDetailPanel.ShowDataItemList(aEquipItemInfo.aModelData);
                            ltMallEquipPanel.Add(m_uiMallItemDetailPanel);
                        }
                    }

                    m_objMallInteral = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/xian.prefab", m_uiMallItemListInfoTable.transform);
                    
                    if (aEquipItemInfo.aModelData.equip.suits_id != 0)
                    {
                        GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SuitModel.prefab", m_uiMallItemListInfoTable.transform);
                        if (obj != null)
                        {
                            // The suit panel is held in m_uiSuitPropPanel, not in
                            // ltMallEquipPanel, and RemoveMallItemProperty removes it through that
                            // field.
                            m_uiSuitPropPanel = obj.GetComponent<UiSuitPropPanel>();
                            if (m_uiSuitPropPanel != null)
                            {
                                m_uiSuitPropPanel.UiLogic = UiLogic;
                                m_uiSuitPropPanel.Init();
                                // The suit panel receives the suit id and the model data of the
                                // equipment.
                                m_uiSuitPropPanel.Setup(aEquipItemInfo.aModelData.equip.suits_id, aEquipItemInfo.aModelData);
                            }
                        }
                    }
                }
                else if (m_aEquipPropList != null)
                {
                    m_aEquipPropList.UiLogic = UiLogic;
                    // The inline list receives ItemLogic and the equipment info.
                    m_aEquipPropList.Setup(aMoudlePlay.ItemLogic, aEquipItemInfo);
                }

                if (m_uiMallItemListInfoTable != null)
                {
                    m_uiMallItemListInfoTable.Reposition();
                }

                if (m_uiMallItemTable != null)
                {
                    m_uiMallItemTable.Reposition();
                }

                if(m_uiMallItemScrollView != null)
                {
                    m_uiMallItemScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Suit panel spawned by SetupEquip. It is null when none is shown.
        /// </summary>
        private UiSuitPropPanel m_uiSuitPropPanel;

        /// <summary>
        /// Runs when material counts change. It re-renders each ingredient row at its base count
        /// (nItemNum times 1), so a quantity picked earlier is not applied on this refresh.
        /// </summary>
        private void UpdateGoodItems(int nItemId)
        {
            // Does nothing when no shop entry is shown or the entry has no ingredient list, so
            // owned items and entries without ingredients are left alone.
            if (m_aLastMallItemInfo != null)
            {
                List<CItemPair> ltInfoPrices = m_aLastMallItemInfo.ltItemPricePair;
                if (ltInfoPrices != null)
                {
                    for (int i = 0; i < ltInfoPrices.Count; i++)
                    {
                        // Same check as in SetupMall: an id missing from the item table is logged
                        // and skipped.
                        ItemBaseData itemInfo = AData<ItemBaseData>.Dict[ltInfoPrices[i].nItemID];
                        if (itemInfo == null)
                        {
                            BLog.E("item base is null with id: " + ltInfoPrices[i].nItemID);
                            continue;
                        }

                        // For metal exchange the owned count is read again inside
                        // UpdatePriceInfoPriceValue, so the row text follows the new stock.
                        UpdatePriceInfoPriceValue(itemInfo, ltInfoPrices[i].nItemNum, m_aLastMallItemInfo.eMallBuyType);
                    }
                }

            }
        }

        /// <summary>
        /// Finds the price row for this item id, creating one if none exists. Each coin or
        /// ingredient keeps exactly one row. For metal exchange, the text reads owned/needed: green
        /// when owned covers the need, red otherwise. For example, owning 3 of 5 needed shows a red
        /// "3/5".
        /// </summary>
        private void UpdatePriceInfoPriceValue(ItemBaseData itemInfo, int strPrice, EMallBuyType type = default(EMallBuyType))
        {
            // itemInfo is null when GetPriceCoinItem found no item for the currency, or when the
            // buy type matched no case in Setup's value handler. No row is made in either case.
            if (itemInfo == null || m_uiTabelPrice == null)
            {
                return;
            }

            // The list is created on demand because ReleaseMallItemPriceInfo sets it to null.
            if(m_ltPanelMallItemPriceInfo == null)
            {
                m_ltPanelMallItemPriceInfo = new List<UiMallItemPriceInfo>();
            }

            bool bIsHave = false;
            // Linear search by item id. The first matching row is updated and the loop stops.
            for (int i = 0; i < m_ltPanelMallItemPriceInfo.Count; i++)
            {
                if (itemInfo.iId == m_ltPanelMallItemPriceInfo[i].ItemID)
                {
                    bIsHave = true;
                    string strInfo = string.Empty;
                    // Here strPrice holds the needed amount. Metal exchange shows the owned count
                    // from ItemLogic against that amount, while other types show the amount alone.
                    // Both numbers go through GetOverCount.
                    if(type == EMallBuyType.MallList_MetalExchange)
                    {
                        int needNumberItem = strPrice;
                        int nHave = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemInfo.iId, true);
                        if(nHave >= needNumberItem)
                        {
                            strInfo = string.Format("[4ace69]{0}[-]", nHave.GetOverCount()) + "/" + needNumberItem.GetOverCount();
                        }
                        else
                        {
                            strInfo = string.Format("[fe4366]{0}[-]", nHave.GetOverCount()) + "/" + needNumberItem.GetOverCount();
                        }               
                    }
                    else
                    {
                        strInfo = strPrice.GetOverCount();
                    }

                    m_ltPanelMallItemPriceInfo[i].m_uiLabelName.text = strInfo;
                    break;
                }
            }

            if (!bIsHave)
            {
                // No row has this id yet, so a row prefab is spawned under the price table,
                // initialised and given the id before its text is written.
                GameObject m_obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel_Model.prefab", m_uiTabelPrice.transform);
                if (m_obj != null)
                {
                    UiMallItemPriceInfo aPriceInfo = m_obj.GetComponent<UiMallItemPriceInfo>();
                    if (aPriceInfo != null)
                    {
                        aPriceInfo.Init(aMoudlePlay, true);
                        aPriceInfo.ItemID = itemInfo.iId;

                        string strInfo = string.Empty;
                        if (type == EMallBuyType.MallList_MetalExchange)
                        {
                            int needNumberItem = strPrice;
                            int nHave = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemInfo.iId, true);
                            if (nHave >= needNumberItem)
                            {
                                strInfo = string.Format("[4ace69]{0}[-]", nHave.GetOverCount()) + "/" + needNumberItem.GetOverCount();
                            }
                            else
                            {
                                strInfo = string.Format("[fe4366]{0}[-]", nHave.GetOverCount()) + "/" + needNumberItem.GetOverCount();
                            }
                        }
                        else
                        {
                            strInfo = strPrice.GetOverCount();
                        }

                        aPriceInfo.m_uiLabelName.text = strInfo;

                        // The row icon comes from the item's own icon data.
                        SetIcon(aPriceInfo.m_uiSpriteIcon, itemInfo.icon);
                        // The price table is repositioned only when a row is added. Changing the
                        // text of an existing row leaves the layout as it is.
                        m_uiTabelPrice.Reposition();

                        // The row is added to the list last, so a failed spawn or a missing
                        // component adds no entry, and a later call tries again.
                        m_ltPanelMallItemPriceInfo.Add(aPriceInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure a row exists for the item and sets its icon from itemInfo.icon. The
        /// strIconPath argument is not read by this method.
        /// </summary>
        private void UpdatePriceInfoIconPath(ItemBaseData itemInfo, string strIconPath)
        {
            if (itemInfo == null || m_uiTabelPrice == null)
            {
                return;
            }

            if (m_ltPanelMallItemPriceInfo == null)
            {
                m_ltPanelMallItemPriceInfo = new List<UiMallItemPriceInfo>();
            }

            bool bIsHave = false;
            // Same id search as in UpdatePriceInfoPriceValue. An existing row only has its icon
            // set again and keeps its text.
            for (int i = 0; i < m_ltPanelMallItemPriceInfo.Count; i++)
            {
                if (itemInfo.iId == m_ltPanelMallItemPriceInfo[i].ItemID)
                {
                    bIsHave = true;
                    SetIcon(m_ltPanelMallItemPriceInfo[i].m_uiSpriteIcon, itemInfo.icon);
                    break;
                }
            }

            if (!bIsHave)
            {
                // A row made here has no amount text until UpdatePriceInfoPriceValue writes it.
                GameObject m_obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel_Model.prefab", m_uiTabelPrice.transform);
                if (m_obj != null)
                {
                    UiMallItemPriceInfo aPriceInfo = m_obj.GetComponent<UiMallItemPriceInfo>();
                    if (aPriceInfo != null)
                    {
                        aPriceInfo.Init(aMoudlePlay, true);
                        aPriceInfo.ItemID = itemInfo.iId;

                        SetIcon(aPriceInfo.m_uiSpriteIcon, itemInfo.icon);
                        m_uiTabelPrice.Reposition();

                        m_ltPanelMallItemPriceInfo.Add(aPriceInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the list itself, not just its contents. The next update call creates a fresh list,
        /// so stale rows are never matched by id.
        /// </summary>
        private void ReleaseMallItemPriceInfo()
        {
            if (m_ltPanelMallItemPriceInfo != null)
            {
                for (int i = 0; i < m_ltPanelMallItemPriceInfo.Count; i++)
                {
                    if (m_ltPanelMallItemPriceInfo[i] != null)
                    {
                        // Each row is released first and then removed through UiLogic. Null slots
                        // are skipped.
                        m_ltPanelMallItemPriceInfo[i].Release();
                        UiLogic.RemovePanel(m_ltPanelMallItemPriceInfo[i].gameObject);
                    }
                }

                m_ltPanelMallItemPriceInfo.Clear();
                m_ltPanelMallItemPriceInfo = null;
            }
        }

        private void RemoveMallItemProperty()
        {
            // All removal is skipped when UiLogic is null, and the list and fields keep their
            // references.
            if (UiLogic != null)
            {
                if (ltMallEquipPanel != null && ltMallEquipPanel.Count > 0)
                {
                    for (int i = 0; i < ltMallEquipPanel.Count; i++)
                    {
                        if (ltMallEquipPanel[i] != null)
                        {
                            ltMallEquipPanel[i].Release();
                            UiLogic.RemovePanel(ltMallEquipPanel[i].gameObject);
                        }
                    }
                    // Cleared after the loop, so the next setup starts with an empty panel list.
                    ltMallEquipPanel.Clear();
                }

                if(m_uiSuitPropPanel != null)
                {
                    // The suit panel is removed through UiLogic and its field is cleared.
                    UiLogic.RemovePanel(m_uiSuitPropPanel.gameObject);
                    m_uiSuitPropPanel = null;
                }

                if (m_objMallInteral != null)
                {
                    UiLogic.RemovePanel(m_objMallInteral);
                    m_objMallInteral = null;
                }
            }
        }

        /// <summary>
        /// Sets up the quantity picker for a shop entry. The minimum is 1, or 0 when the limit is 0
        /// or below. The maximum is buy_limit, or the shop limit when one applies, lowered to the
        /// remaining stock when that is smaller. For example, a limit of 20 with a stock of 7 gives
        /// a max of 7, and hitting it shows the stock notice (bOverTotal).
        /// </summary>
        public void Setup(CMallItemInfo aMallItemInfo)
        {
            if (aMallItemInfo == null)
            {
                return;
            }
            m_aLastMallItemInfo = aMallItemInfo;
            // Clearing the owned item stops the sell max button from acting on this entry and
            // makes Refresh take the shop path.
            m_aLastItemInfo = null;

            if (m_aUiValueSetter != null)
            {
                int nBuyLimit = 0;
                E_ShopLimitType eBuyLimit = E_ShopLimitType.NOT_LIMIT;
                // GetShopLimit reports the limit type and the count that limit allows.
                aMallItemInfo.GetShopLimit(out eBuyLimit, out nBuyLimit);

                int nMin = 1;
                // With no limit the range runs up to buy_limit. A player limit with a remaining
                // count of 0 gives a min and max of 0.
                int nMax = GameConfigData.Get().buy_limit;
                if (eBuyLimit != E_ShopLimitType.NOT_LIMIT)
                {
                    // Math.Min(nBuyLimit, 1) gives 0 when the remaining limit is 0 or less, which
                    // lets the reduce button lock at 0.
                    nMin = Math.Min(nBuyLimit, 1);
                    nMax = nBuyLimit;
                }

                bool bOverTotal = false;
                // An nTotalNumber of -1 means no stock cap.
                if (aMallItemInfo.nTotalNumber != -1 && aMallItemInfo.nTotalNumber < nMax)
                {
                    nMax = aMallItemInfo.nTotalNumber;
                    bOverTotal = true;
                }

                // The handler captures nMin and this entry. Every value change re-prices all rows
                // as value times unit amount, for example 4 × 25 = 100.
                m_aUiValueSetter.EventValueChanged = delegate(int nValue)
                {
                    // The entry is captured from this call, not read from m_aLastMallItemInfo, so
                    // the handler prices the entry it was made for.
                    if(aMallItemInfo == null)
                    {
                        return;
                    }

                    // Locks the reduce button at or below nMin. With nMin at 0, it locks only at
                    // 0.
                    if(nValue <= nMin)
                    {
                        m_aUiValueSetter.SetReduceBtn(false);
                    }
                    else
                    {
                        m_aUiValueSetter.SetReduceBtn(true);
                    }

                    // Ingredient entries price each row as count times that ingredient's amount,
                    // for example 2 × 5 = 10. Entries without ingredients price one coin row as
                    // count times nRealPrice.
                    List<CItemPair> ltInfoPrices = aMallItemInfo.ltItemPricePair;
                    if (ltInfoPrices != null)
                    {
                        for (int i = 0; i < ltInfoPrices.Count; i++)
                        {
                            ItemBaseData itemInfo = AData<ItemBaseData>.Dict[ltInfoPrices[i].nItemID];
                            if (itemInfo == null)
                            {
						BLog.E("item base is null with id: " + ltInfoPrices[i].nItemID);
                                continue;
                            }
                            UpdatePriceInfoPriceValue(itemInfo, nValue * ltInfoPrices[i].nItemNum, aMallItemInfo.eMallBuyType);
                        }                        
                    }
                    else
                    {
                        // The coin choice matches SetupMall case for case, so the id found here is
                        // the id of the row created there.
                        ItemBaseData itemCoinInfo = null;
                        switch (aMallItemInfo.eMallBuyType)
                        {
                            case EMallBuyType.MallList_BindCurreny:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.BindDiamond);
                                break;
                            case EMallBuyType.MallList_Currey:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.Jade);
                                break;
                            case EMallBuyType.MallList_Gold:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
                                break;
                            case EMallBuyType.MallList_Jifen:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.BindDiamond);
                                break;
                            case EMallBuyType.MallList_Underway_Huobi:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.LeadFellow);
                                break;
                            case EMallBuyType.Challenger_Currency:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.Challenger);
                                break;
                            case EMallBuyType.MallList_MountTreasureBowl:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.MountTreasureBowl);
                                break;
                            case EMallBuyType.Gold_Currency:
                                itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
                                break;
                            default:
                                break;
                        }
                        // Buy types with no case leave itemCoinInfo null, and no row is written.
                        UpdatePriceInfoPriceValue(itemCoinInfo, nValue * aMallItemInfo.nRealPrice, aMallItemInfo.eMallBuyType);
                    }
                };
                

                // The initial value is 1, or nMax when that is below 1. The bIsUpper callback
                // picks the notice by the reason for the cap: stock if bOverTotal, otherwise
                // player limit, VIP limit or another limit.
                m_aUiValueSetter.Init(Math.Min(1, nMax), 1, nMax, true, delegate(bool bIsUpper)
                {
                    if (bIsUpper)
                    {
                        if (!bOverTotal)
                        {
                            if (eBuyLimit == E_ShopLimitType.PLAYER)
                            {
                                aMoudlePlay.ShowNotice(90090222);
                            }
                            else if (eBuyLimit == E_ShopLimitType.VIP)
                            {
                                aMoudlePlay.ShowNotice(90090223);
                            }
                            else
                            {
                                aMoudlePlay.ShowNotice(90091178);
                            }
                        }
                        else
                        {
                            aMoudlePlay.ShowNotice(90090224);
                        }
                    }
                });


                // Normal items get their head info and description through _Setup. Type 99 already
                // has its head info from SetupMall.
                if (aMallItemInfo.aItemData.type != 99)
                {
                    CNormalItemInfo aNormalItemInfo = new CNormalItemInfo(aMallItemInfo.aItemData.iId);
                    _Setup(aNormalItemInfo);
                }

                if(m_BtnShow != null)
                {
                    // The show button is visible when any one of the three checks passes. The wing
                    // check reads the mall data, and the other two read the item data.
                    bool bV = UiShowFashionLogic.IsShopItemMountsCanShow(aMallItemInfo.aItemData) || UiShowFashionLogic.IsShopItemCanShow(aMallItemInfo.aItemData) || UiShowFashionLogic.IsShopItemWingCanShow(aMallItemInfo.aMallData);
                    CommonDesigner.SetObjectVisable(m_BtnShow, bV);
                    ToolsForUI.AddClickEvent(m_BtnShow, OnClickShowItem);
                }

                if (m_uiLabelPriceFloat != null)
                {
                    // nFloat is a percentage where 100 means no change. For example, 115 shows
                    // "+15%" in red, 90 shows "-10%" in green, and 100 shows a plain dash.
                    int nFloat = aMallItemInfo.nFloat - 100;
                    string strFloat = string.Empty;
                    if (nFloat > 0)
                    {
                        strFloat = "[c81600]+" + nFloat + "%[-]";
                    }
                    else if (nFloat < 0)
                    {
                        strFloat = "[12c800]" + nFloat + "%[-]";
                    }
                    else
                    {
                        strFloat = "[ab936f]-[-]";
                    }
                    m_uiLabelPriceFloat.text = strFloat;
                }
                if (m_uiLabelTotalType != null && aMallItemInfo.aMallData != null)
                {
                    string str = string.Empty;
                    // The limit caption has three text ids: one for no limit, one for a player
                    // limit, and one shared by every other limit type.
                    if(aMallItemInfo.aMallData.eTotalType == E_ShopLimitType.NOT_LIMIT)
                    {
                        str = CTools.GetTextByStrID(90090286);
                    }
                    else if(aMallItemInfo.aMallData.eTotalType == E_ShopLimitType.PLAYER)
                    {
                        str = CTools.GetTextByStrID(90090284);
                    }
                    else
                    {
                        str = CTools.GetTextByStrID(90090285);
                    }
                    m_uiLabelTotalType.text = str;
                }

                if(m_traGsValue != null)
                {
                    // Shop entries show the count block, not a GS value.
                    m_traGsValue.gameObject.SetActive(false);
                }

                if (m_traHaveCount != null)
                {
                    m_traHaveCount.gameObject.SetActive(true);
                    if (m_uiLabelTotalNum != null)
                    {
                        string str = string.Empty;
                        // A negative total number means unlimited stock, so the label is left
                        // blank.
                        if (aMallItemInfo.nTotalNumber >= 0)
                        {
                            str = aMallItemInfo.nTotalNumber.ToString();
                        }
                        m_uiLabelTotalNum.text = str;
                    }                   
                }
                else
                {
                    // Without the count block, the total number label is cleared.
                    m_uiLabelTotalNum.text = string.Empty;
                }
            }
        }

        private void OnClickShowItem(GameObject go)
        {
            // Nothing happens when SetupMall was called without a callback.
            if(EventShowItem != null)
            {
                EventShowItem(m_aLastMallItemInfo);
            }
        }

        /// <summary>
        /// Sell mode for a normal item. The maximum is the owned count capped at sell_limit; for
        /// example, owning 500 with a sell_limit of 99 gives a max of 99. The last shop entry is
        /// cleared so Refresh and Buy follow the sell path.
        /// </summary>
        public void Setup(CNormalItemInfo aNormalItemInfo)
        {
            if (aNormalItemInfo == null)
            {
                return;
            }

            // Rows and panels left by a shop entry or equipment are removed before the sell layout
            // is built.
            ReleaseMallItemPriceInfo();
            RemoveMallItemProperty();

            m_aLastMallItemInfo = null;
            m_aLastItemInfo = aNormalItemInfo;

            if(m_traMallInputCount != null)
            {
                m_traMallInputCount.gameObject.SetActive(true);
            }

            if (m_aEquipPropList != null)
            {
                m_aEquipPropList.Release();
            }

            if (m_uiLabelDesc != null)
            {
                m_uiLabelDesc.gameObject.SetActive(true);
            }

            // The visibility changes above are kept even when the method returns here.
            if (aMoudlePlay == null || aMoudlePlay.ItemLogic == null)
            {
                return;
            }

            // Owned count for this model id, bind flag and nExLimitTime, as counted by ItemLogic.
            int nCount = aMoudlePlay.ItemLogic.NormalItemCount(aNormalItemInfo.nModelId, aNormalItemInfo.bIsBind, aNormalItemInfo.nExLimitTime);

            if (m_aUiValueSetter != null)
            {
                int nMin = 1;
                // Owning nothing gives a max of 0.
                int nMax = nCount > GameConfigData.Get().sell_limit ? GameConfigData.Get().sell_limit : nCount;

				m_aUiValueSetter.EventValueChanged = delegate(int nValue)
				{
					if(nValue <= nMin)
					{
						m_aUiValueSetter.SetReduceBtn(false);
					}
					else
					{
						m_aUiValueSetter.SetReduceBtn(true);
					}
					
					// Gold is priced as count times nRealPrice with the default buy type, so the
					// row shows a plain amount.
					UpdatePriceInfoPriceValue(GetPriceCoinItem(E_CoinType.Gold), nValue * aNormalItemInfo.nRealPrice);
				};
				

                // The upper-limit callback does nothing, so reaching the sell maximum shows no
                // notice.
                m_aUiValueSetter.Init(1, 1, nMax, false, delegate(bool bIsUpper)
                {
                    if (bIsUpper)
                    {
                    }
                });
            }

            _Setup(aNormalItemInfo);

            if (m_traHaveCount != null)
            {
                m_traHaveCount.gameObject.SetActive(true);
                if (m_uiLabelTotalType != null)
                {
                    // In sell mode the total labels show a fixed caption and the owned count.
                    m_uiLabelTotalType.text = CTools.GetTextByStrID(90192615);
                }
                if (m_uiLabelTotalNum != null)
                {
                    m_uiLabelTotalNum.text = nCount.ToString();
                }
            }

            if(m_traGsValue != null)
            {
                m_traGsValue.gameObject.SetActive(false);
            }

            if (m_uiLabelPriceFloat != null)
            {
                // Same offset as in the shop setup: 100 shows a dash, and 110 shows "+10%".
                int nFloat = aNormalItemInfo.nFloat - 100;
                string strFloat = string.Empty;
                if (nFloat > 0)
                {
                    strFloat = "[12c800]+" + nFloat + "%[-]";
                }
                else if (nFloat < 0)
                {
                    strFloat = "[12c800]" + nFloat + "%[-]";
                }
                else
                {
                    strFloat = "[ab936f]-[-]";
                }
                m_uiLabelPriceFloat.text = strFloat;
            }

            ItemBaseData itemCoinInfo = GetPriceCoinItem(E_CoinType.Gold);
            // Makes sure the Gold row exists and has its icon, even before the value handler
            // writes its text.
            UpdatePriceInfoIconPath(itemCoinInfo, AData<SourceData>.Dict[91201282].SourcePath);

            if (m_uiMallPositionPanel != null)
            {
                // Normal items use the normal layout numbers with the item's model data.
                m_uiMallPositionPanel.SurePositionBuType(false, 0, aNormalItemInfo.aModelData, 190, 160, 160);
            }

            if (m_uiMallItemTable != null)
            {
                m_uiMallItemTable.Reposition();
            }

            if (m_uiMallItemScrollView != null)
            {
                m_uiMallItemScrollView.ResetPosition();
            }
        }

        private void _Setup(CNormalItemInfo aNormalItemInfo)
        {
            // Nothing is shown without model data.
            if (aNormalItemInfo == null
                || aNormalItemInfo.aModelData == null)
            {
                return;
            }

            if (m_aUiItemHeadInfoPanel != null)
            {
                m_aUiItemHeadInfoPanel.Setup(aMoudlePlay, aNormalItemInfo, false);
            }

            if (m_aEquipPropList != null)
            {
                // Releases the inline equipment property list so that it does not stay beside a
                // normal item.
                m_aEquipPropList.Release();
            }

            if(m_uiLabelDesc != null)
            {
                m_uiLabelDesc.gameObject.SetActive(true);
                // A null description keeps the label's previous text.
                if (aNormalItemInfo.aModelData.desc != null)
                {
                    m_uiLabelDesc.text = aNormalItemInfo.aModelData.desc;
                }
            }
        }

        /// <summary>
        /// Rebuilds whatever was shown last. The shop entry takes priority, and the type checks
        /// pick the matching item overload.
        /// </summary>
        public void Refresh()
        {
            if (m_aLastMallItemInfo != null)
            {
                // SetupMall is called with no callback, so a refresh clears the show-button
                // callback.
                SetupMall(m_aLastMallItemInfo);
            }
            else if (m_aLastItemInfo != null && m_aLastItemInfo is CNormalItemInfo)
            {
                // Owned items are rebuilt by their runtime type. SetupEquipItem and the mount
                // calls get the default buy type.
                Setup(m_aLastItemInfo as CNormalItemInfo);
            }
            else if (m_aLastItemInfo != null && m_aLastItemInfo is CEquipItemInfo)
            {
                SetupEquipItem(m_aLastItemInfo as CEquipItemInfo);
            }
            else if (m_aLastItemInfo != null && m_aLastItemInfo is CMountPartItemInfo)
            {
                SetupMountEquipItem(m_aLastItemInfo as CMountPartItemInfo);
            }
            else if (m_aLastItemInfo != null && m_aLastItemInfo is CMountSpiritStonePartItemInfo)
            {
                SetupMountEquipItem(m_aLastItemInfo as CMountSpiritStonePartItemInfo);
            }
        }

        /// <summary>
        /// If the setter is missing, the quantity is 1. The panel's own mall logic is used when
        /// present, otherwise the shared UI logic.
        /// </summary>
        public void Buy(GameObject go)
        {
            if (m_aLastMallItemInfo == null)
            {
                return;
            }

            int nBuyCount = 1;
            if (m_aUiValueSetter != null)
            {
                // The count is the setter's value as it stands. It is not checked against the
                // limits here.
                nBuyCount = m_aUiValueSetter.Value;
            }

            if (m_aUiMallLogic != null)
            {
                // The mall logic receives the entry and the count. Without it, the module's
                // LogicUi receives them.
                m_aUiMallLogic.Buy(m_aLastMallItemInfo, nBuyCount);
            }
            else
            {
                aMoudlePlay.LogicUi.Buy(m_aLastMallItemInfo, nBuyCount);
            }
        }
        private void OnClickSale(GameObject go)
        {
            // Sells the last owned item. Sale returns at once when none is held, for example after
            // a shop entry was set up.
            Sale(m_aLastItemInfo);
        }

        /// <summary>
        /// A value of 0 falls back to 1. Selling is deferred into eventSure so that either
        /// confirmation box can run it. Strengthen and refine checks come before the quality check,
        /// and the first box opened ends the flow, so at most one prompt is shown.
        /// </summary>
        private void Sale(CItemBaseInfo aItemInfo)
        {
            if (aItemInfo == null)
            {
                return;
            }

            int nValue = 1;
            if (m_aUiValueSetter != null)
            {
                if (m_aUiValueSetter.Value != 0)
                {
                    nValue = m_aUiValueSetter.Value;
                }
            }

            // nValue is captured when Sale runs, so changing the setter while a box is open does
            // not change the count sold.
            UiMessageBoxLogic.DelegateBtnCallBack eventSure = delegate()
            {
                if (m_aUiMallLogic != null)
                {
                    m_aUiMallLogic.Sell(aItemInfo, nValue);
                }
                else
                {
                    aMoudlePlay.LogicUi.Sell(aItemInfo, nValue);
                }
            };

            bool IsQualityBreak = false;            /// 检查强化 || 检查 提纯
            IsQualityBreak = CheckIsHaveStrengthen(aItemInfo, eventSure);
            if (IsQualityBreak)
            {
                return;
            }

            IsQualityBreak = CheckQuality(aItemInfo, eventSure);        /// 检查 品质
            if (IsQualityBreak)
            {
                return;
            }


            if (!IsQualityBreak)
            {
                // When no prompt opened, the sale runs at once.
                eventSure();
            }
        }

        /// <summary>
        /// Only equipment is checked. A strengthen level above 0 is asked about before a refine
        /// count above 0.
        /// </summary>
        private bool CheckIsHaveStrengthen(CItemBaseInfo aItemInfo, UiMessageBoxLogic.DelegateBtnCallBack eventSure)             /// 检查强化等级 || 提纯数量
        {
            // Other item types go straight to the quality check.
            if (aItemInfo.GetItemType() == ItemType.Equip)
            {
                CEquipItemInfo aEquipInfo = aItemInfo as CEquipItemInfo;
                if (aEquipInfo.nStrengthenLevel > 0)
                {
                    // The box's confirm callback is eventSure. Returning true stops Sale from
                    // selling directly.
                    aMoudlePlay.UiMessageBoxLogic.OpenAskBox(90091181, eventSure);
                    return true;
                }
                if (aEquipInfo.RefinedCount > 0)
                {
                    aMoudlePlay.UiMessageBoxLogic.OpenAskBox(90091182, eventSure);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A prompt opens only when both the item type and the quality have a text id. Other types,
        /// or lower qualities, sell with no prompt. The type text is a format string with the
        /// quality name filled in.
        /// </summary>
        private bool CheckQuality(CItemBaseInfo aItemInfo, UiMessageBoxLogic.DelegateBtnCallBack eventSure)            /// 检查品质
        {
            // A text id of 0 means no text, and either one being 0 skips the prompt.
            int nTxt = 0;
            int nLanguageTxt = 0;
            switch (aItemInfo.GetItemType())
            {
                case ItemType.Equip:
                // Mount equipment shares the equipment text id.
                case ItemType.MOUNT_EQUIP:
                    nTxt = 90091179;
                    break;
                case ItemType.Fabao:
                    nTxt = 90091180;
                    break;
            }


            // Qualities with no case leave nLanguageTxt at 0, so no prompt opens.
            switch ((E_Quality)aItemInfo.aModelData.quality)
            {
                case E_Quality.E_Quality_Gold:
                    nLanguageTxt = 90090396;
                    break;
                case E_Quality.COLOR:
                    nLanguageTxt = 90090397;
                    break;
                case E_Quality.E_Quality_Red:
                    nLanguageTxt = 90090398;
                    break;
                case E_Quality.GODRED01:
                    nLanguageTxt = 90162006;
                    break;
                case E_Quality.GODRED02:
                    nLanguageTxt = 90162007;
                    break;
            }

            if (nTxt != 0 && nLanguageTxt != 0)
            {
                // Both texts are looked up in the text table, and the quality name fills the type
                // text's placeholder.
                aMoudlePlay.UiMessageBoxLogic.OpenAskBox(string.Format(AData<TxtData>.Dict[nTxt].Txt, AData<TxtData>.Dict[nLanguageTxt].Txt), eventSure);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null for currencies with no item entry. The update methods then skip the price
        /// row.
        /// </summary>
        private ItemBaseData GetPriceCoinItem(E_CoinType _type)
        {
            // The currency id comes from CTools. ContainsKey is checked first, so an id with no
            // item entry returns null instead of being read from the table.
            int nCoinId = CTools.GetCurrencyId(_type);
            if (AData<ItemBaseData>.Dict.ContainsKey(nCoinId))
            {
                return AData<ItemBaseData>.Dict[nCoinId];
            }
            return null;
        }
    }
}
