/*
 * Drives an auction window that switches between a union market and a world market, fills a
 * left-hand list of type toggles and a right-hand list of item panels, and lets the player raise a
 * bid or buy at the fixed price. Data flows one way: clicks call request methods on
 * UiAuctionTradeLogic, and the logic answers through three events that rebuild the toggles,
 * replace the whole item list, or refresh or remove one item panel. The selected item, its panel
 * and the bid shown in priceMark are shared state: SetupTheItem resets it and the price buttons
 * change it. Init must run before ShowFinished, because the event wiring and every handler go
 * through m_UILogic, and Release undoes that wiring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using message;
using UnityEngine;
using Toolkit = CTools;
using TUITools = ToolsForUI;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Inspector fields are bound in the prefab. Most are null-checked before use, but the price
    /// table and the three bid buttons must be assigned for UnionOrWorldAucitonGoShowOrHide, and
    /// both node arrays must be assigned for CheckAuctionEmpty.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiAuctionTradeDesigner : NGUIDesignerBase
    {
        #region Unity Designer

        #region [拍卖纪录]

        [Header("拍卖纪录")]
        [Space(10)]
        public UIButton auctionHistoryBtn;

        public UIButton auctionHelpNotice;

        #endregion

        #region [左侧菜单]

        [Header("左侧菜单")]
        [Space(4)]
        public UITable typeItemsTable;

        public UIScrollView typeItemsScrolView;
        #endregion

        #region [拍卖商品列表挂点]

        [Header("拍卖商品列表挂点")]
        [Space(10)]
        public UITable auctionItemsTable;

        public UIScrollView auctionItemsScrolView;

        /// <summary>
        /// Shown only when the selected type has no auction items; CheckAuctionEmpty keeps these
        /// nodes and auctionExistNodes in opposite states.
        /// </summary>
        public GameObject[] auctionEmptyNodes;

        /// <summary>
        /// Shown only when the selected type has at least one item in the logic's list.
        /// </summary>
        public GameObject[] auctionExistNodes;
        #endregion

        #region [公会世界标签]

        [Header("公会世界标签")]
        [Space(14)]
        public UIToggle unionAuction;

        public UIToggle worldAuction;

        #endregion

        #region [选中的商品信息]

        [Header("选中的商品信息")]
        [Space(4)]
        public UiItemHeadInfoPanel itemHeadInfoPanel;

        public UILabel itemDescription;

        [Header("点击弹出Tips")]
        public UISprite itemIcon;
        #endregion

        [Space(4)]
        [Header("价格")]
        public UITable auctionPriceTable;

        public UILabel fixedPrice;

        public UILabel currentPrice;

        public UILabel auctionPlayer;

        [Space(4)]
        [Header("倒计时")]
        public UILabel countdownTime;

        public UIProgressBar countdownProgress;

        [Space(4)]
        [Header("竞价")]
        public UIButton priceMarkDown;

        public UILabel priceMark;

        public UIButton priceMarkUp;

        [Space(4)]
        [Header("世界竞拍按钮")]
        public UIButton fixPriceBtn;

        public UIButton auctionBtn;

        [Space(4)]
        [Header("公会竞拍按钮")]
        public UIButton unionAuctionBtn;

        [Space(4)]
        [Header("一口价挂点")]
        public GameObject fixedPriceGo;

        [Space(4)]
        [Header("竞拍者挂点")]
        public GameObject buyPlayerNameGo;
        #endregion

        /// <summary>
        /// Set on open and on each market or type switch, so the next full list from the logic
        /// resets the scroll view once; OnAddRangeCallBackEvt clears it after doing so.
        /// </summary>
        private bool ResetItemListPostion = false;

        private UiAuctionTradeLogic m_UILogic;
        private UiAuctionHistoryLogic m_AucitonHistoryLogic;

        /// <summary>
        /// Only this panel has OnTimeCountdownEvt wired, so only the selected item drives the
        /// countdown label and bar.
        /// </summary>
        private UiAuctionItemPanel m_CurrentAuctionItemPanel;
        /// <summary>
        /// Fetched again from the logic by guid on each selection, and null until the first
        /// selection, which is why the click handlers check it before doing anything.
        /// </summary>
        private AuctionItemInfo m_CurrentAuctionItem;
        /// <summary>
        /// The bid shown in priceMark. SetupTheItem seeds it one step above currPrice, the price
        /// buttons step it, and DoAuction and GetNeedCost read it.
        /// </summary>
        private int m_CurrentMarkPrice;

        /// <summary>
        /// One entry per item panel in the current list, in creation order; the initial capacity is
        /// only a size hint.
        /// </summary>
        private List<UiAuctionItemPanel> m_AuctionItemList = new List<UiAuctionItemPanel>(8);
        private List<UiAuctionTogglePanel> m_TypeToggleList = new List<UiAuctionTogglePanel>(6);

        /// <summary>
        /// Id of the active left-hand toggle, used for every list request and every empty check.
        /// </summary>
        private int m_SelectedToggleType;

        #region Overread

        public override void Init()
        {
            // The cast has to come before RegisterEvent, which subscribes to events on m_UILogic.
            m_UILogic = (UiAuctionTradeLogic)UiLogic;

            base.Init();

            // The first list received after opening resets the scroll position.
            this.ResetItemListPostion = true;
            RegisterEvent();

        }

        public override void ShowFinished()
        {
            // Opening always starts on the union tab: the union toggle is checked directly, then
            // the toggle list is rebuilt for the logic's current AuctionTradeType.
            base.ShowFinished();
            if (this.unionAuction != null)
            {
                this.unionAuction.value = true;
            }
            SetupToggles(UiAuctionTradeLogic.eAuctionTradeType.UnionAuction);
        }

        public override void Release()
        {
            // Handlers are removed first, so no logic callback reaches the panels that
            // ReleaseToggles is removing.
            UnregisterEvent();

            ReleaseToggles();

            base.Release();
        }

        #endregion

        #region [Event]

        /// <summary>
        /// Each optional button gets a click handler through NGUI's UIEventListener. The three
        /// logic events at the end are the only way list and toggle data reach this view.
        /// </summary>
        private void RegisterEvent()
        {
            #region Common button

            if (auctionHistoryBtn != null)
            {
                UIEventListener.Get(auctionHistoryBtn.gameObject).onClick += OnClickOpenHistory;
            }

            if (auctionHelpNotice != null)
            {
                UIEventListener.Get(auctionHelpNotice.gameObject).onClick += OnClickAuctionHelp;
            }

            if (unionAuction != null)
            {
                UIEventListener.Get(unionAuction.gameObject).onClick += OnClickUnionAuctionToggle;
            }
            
            if (worldAuction != null)
            {
                UIEventListener.Get(worldAuction.gameObject).onClick += OnClickWorldAuctionToggle;
            }

            if (priceMarkDown != null)
            {
                UIEventListener.Get(priceMarkDown.gameObject).onClick += OnClickPriceMarkDown;
            }

            if (priceMarkUp != null)
            {
                UIEventListener.Get(priceMarkUp.gameObject).onClick += OnClickPriceMarkUp;
            }

            if (fixPriceBtn != null)
            {
                UIEventListener.Get(fixPriceBtn.gameObject).onClick += OnClickFixPriceBtn;
            }

            if (auctionBtn != null)
            {
                UIEventListener.Get(auctionBtn.gameObject).onClick += OnClickAuctionBtn;
            }

            if (unionAuctionBtn != null)
            {
                UIEventListener.Get(unionAuctionBtn.gameObject).onClick += OnClickAuctionBtn;
            }
            if (itemIcon != null)
            {
                UIEventListener.Get(itemIcon.gameObject).onClick += OnClickOpenItemTips;
            }

            #region ScrollViewEvent
            if (auctionItemsScrolView != null)
            {
                // Runs after a drag on the item list ends and is used to page in more items.
                auctionItemsScrolView.onDragFinished = OnScrolDragFinished;
            }
            #endregion

            #endregion

            // A full list for the selected type replaces every item panel.
            m_UILogic.OnAddRangeCallback += OnAddRangeCallBackEvt;
            // Update for a single item; a null item with a guid means that item is removed.
            m_UILogic.OnRefreshAuctionItemEvt += OnRefreshAuctionItem;
            // The type list changed, so the toggles are rebuilt.
            m_UILogic.OnRefreshToggleCallback += OnRefreshToggleEvt;
        }

        /// <summary>
        /// Mirrors RegisterEvent and must run while m_UILogic is still set.
        /// </summary>
        private void UnregisterEvent()
        {
            #region Common button
            if (auctionHistoryBtn != null)
            {
                UIEventListener.Get(auctionHistoryBtn.gameObject).onClick -= OnClickOpenHistory;
            }

            if (auctionHelpNotice != null)
            {
                UIEventListener.Get(auctionHelpNotice.gameObject).onClick -= OnClickAuctionHelp;
            }

            if (unionAuction != null)
            {
                UIEventListener.Get(unionAuction.gameObject).onClick -= OnClickUnionAuctionToggle;
            }
            
            if (worldAuction != null)
            {
                UIEventListener.Get(worldAuction.gameObject).onClick -= OnClickWorldAuctionToggle;
            }

            if (priceMarkDown != null)
            {
                UIEventListener.Get(priceMarkDown.gameObject).onClick -= OnClickPriceMarkDown;
            }

            if (priceMarkUp != null)
            {
                UIEventListener.Get(priceMarkUp.gameObject).onClick -= OnClickPriceMarkUp;
            }

            if (fixPriceBtn != null)
            {
                UIEventListener.Get(fixPriceBtn.gameObject).onClick -= OnClickFixPriceBtn;
            }

            if (auctionBtn != null)
            {
                UIEventListener.Get(auctionBtn.gameObject).onClick -= OnClickAuctionBtn;
            }

            if (itemIcon != null)
            {
                UIEventListener.Get(itemIcon.gameObject).onClick -= OnClickOpenItemTips;
            }

            if (unionAuctionBtn != null)
            {
                UIEventListener.Get(unionAuctionBtn.gameObject).onClick -= OnClickAuctionBtn;
            }

            #region ScrollViewEvent
            if (auctionItemsScrolView != null)
            {
                auctionItemsScrolView.onDragFinished -= OnScrolDragFinished;
            }
            #endregion

            #endregion

            m_UILogic.OnAddRangeCallback -= OnAddRangeCallBackEvt;
            m_UILogic.OnRefreshAuctionItemEvt -= OnRefreshAuctionItem;
            m_UILogic.OnRefreshToggleCallback -= OnRefreshToggleEvt;
        }

        /// <summary>
        /// The history logic is created on the first click and reused afterwards; it opens for
        /// whichever market is current.
        /// </summary>
        private void OnClickOpenHistory(GameObject _Sender)
        {
            if (m_AucitonHistoryLogic == null)
            {
                m_AucitonHistoryLogic = new UiAuctionHistoryLogic(m_UILogic.MoudlePlay);
            }
            m_AucitonHistoryLogic.Open(m_UILogic.AuctionTradeType);
        }

        /// <summary>
        /// Opens the shared explanation panel by text id, and does nothing when the logic or its
        /// module is missing.
        /// </summary>
        private void OnClickAuctionHelp(GameObject _Sender)
        {
            if (m_UILogic != null && m_UILogic.MoudlePlay != null)
            {
                m_UILogic.MoudlePlay.UICommonExplainLogic.Open(95000018);
            }
        }

        /// <summary>
        /// Clicking the market that is already active does nothing, so a repeated click neither
        /// sends a request nor resets the scroll.
        /// </summary>
        private void OnClickWorldAuctionToggle(GameObject _Sender)
        {
            if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
            {
                return;
            }

            // The scroll resets when the new market's list arrives, while the bid controls switch
            // to the world layout straight away.
            ResetItemListPostion = true;
            m_UILogic.AuctionTradeType = UiAuctionTradeLogic.eAuctionTradeType.WorldAuction;
            m_UILogic.RequestWorldAuctionType();
            UnionOrWorldAucitonGoShowOrHide(false);
        }
        private void OnClickUnionAuctionToggle(GameObject _Sender)
        {
            if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.UnionAuction)
            {
                return;
            }

            // Same steps as the world toggle, with the union request and the union layout.
            ResetItemListPostion = true;
            m_UILogic.AuctionTradeType = UiAuctionTradeLogic.eAuctionTradeType.UnionAuction;
            m_UILogic.RequestUnionAuctionType();
            UnionOrWorldAucitonGoShowOrHide(true);
        }

        /// <summary>
        /// Lowers the bid by 10 percent with truncation, but never below min(currPrice × 1.1,
        /// biddingPrice). Example: a bid of 205 with currPrice 170 and biddingPrice 500 drops to
        /// 184, and the floor lifts it to 187 (170 × 1.1). From 187 the step gives 168, which is
        /// not above 170, so a notice appears before the same floor puts the bid back to 187.
        /// </summary>
        private void OnClickPriceMarkDown(GameObject _Sender)
        {
            if (m_CurrentAuctionItem == null)
            {
                return;
            }
            m_CurrentMarkPrice = (int)(m_CurrentMarkPrice * 0.9f);
            if (m_CurrentMarkPrice <= m_CurrentAuctionItem.currPrice)
            {
                CGameMaster.Instance.UICommonNotice.ShowNotice(90095657);
            }
            m_CurrentMarkPrice = Math.Max(m_CurrentMarkPrice, Math.Min((int)(m_CurrentAuctionItem.currPrice * 1.1f), m_CurrentAuctionItem.biddingPrice));
            if (priceMark != null)
            {
                priceMark.text = m_CurrentMarkPrice.ToString();
            }
        }

        /// <summary>
        /// Raises the bid by 10 percent and by at least 1. The math runs in long and is capped at
        /// int.MaxValue so a large price cannot wrap. Example: 100 becomes 110; 5 becomes 6,
        /// because 5.5 truncates to 5 and the +1 wins.
        /// </summary>
        private void OnClickPriceMarkUp(GameObject _Sender)
        {
            if (m_CurrentAuctionItem == null)
            {
                return;
            }
            long result = m_CurrentMarkPrice;
            result = Math.Max((long)(result * 1.1f), result + 1);
            if (result > int.MaxValue)
            {
                result = int.MaxValue;
            }
            m_CurrentMarkPrice = (int)result;
            // In the world market the bid cannot pass the fixed price: with biddingPrice 108, a
            // step from 100 to 110 shows a notice and stops at 108. Union bids have no upper cap
            // here.
            if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
            {
                if (m_CurrentMarkPrice > m_CurrentAuctionItem.biddingPrice)
                {
                    CGameMaster.Instance.UICommonNotice.ShowNotice(90095685);
                }
                m_CurrentMarkPrice = Math.Min(m_CurrentMarkPrice, m_CurrentAuctionItem.biddingPrice);
            }
            if (priceMark != null)
            {
                priceMark.text = m_CurrentMarkPrice.ToString();
            }
        }

        /// <summary>
        /// The fixed-price button needs a selected item; the coin check and the confirmation happen
        /// in DoFixPrice.
        /// </summary>
        private void OnClickFixPriceBtn(GameObject _Sender)
        {
            if (m_CurrentAuctionItem == null)
            {
                return;
            }
            DoFixPrice();
        }

        /// <summary>
        /// Shared by the fixed-price button and by a world bid that reaches biddingPrice. Nothing
        /// is sent until the player confirms the message box.
        /// </summary>
        private void DoFixPrice()
        {
            if (CheckHasEnoughCoin(true))
            {
                // The item is captured now, so the confirmation buys the item that was shown even
                // if the selection changes while the box is open.
                var item = m_CurrentAuctionItem;
                UiMessageBoxLogic.DelegateBtnCallBack auctionCall = new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                {
                    // The request always carries the full biddingPrice, while the cost shown in
                    // the message comes from GetNeedCost(true), which for an isMaxOutPrice item is
                    // biddingPrice minus currPrice.
                    m_UILogic.AuctionBuy(item.id, item.biddingPrice, UiAuctionTradeLogic.eAuctionType.FixPrice);
                });

                var addContent = string.Empty;
                // The message text depends on isMaxOutPrice. The format receives the yellow cost
                // as {0} and the yellow item name as {1}.
                if (m_CurrentAuctionItem.isMaxOutPrice)
                {
                    addContent = Toolkit.GetTextByStrID(90095662);
                }
                else
                {
                    addContent = Toolkit.GetTextByStrID(90095661);
                }
                var coinCount = TUITools.AddColorCode(Color.yellow, GetNeedCost(true).ToString());
                var content = string.Format(addContent, coinCount, GetCurrentAuctionItemName());
                OpenMessageBox(GetMessageBoxTitle(), content, null, auctionCall);
            }
        }

        /// <summary>
        /// A bid must be strictly above currPrice. In the world market a bid at or above
        /// biddingPrice becomes a fixed-price purchase, so a bid of 500 on an item fixed at 500
        /// follows the DoFixPrice flow; union bids always go to DoAuction.
        /// </summary>
        private void OnClickAuctionBtn(GameObject _Sender)
        {
            if (m_CurrentAuctionItem == null)
            {
                return;
            }

            if (m_CurrentMarkPrice <= m_CurrentAuctionItem.currPrice)
            {
                CGameMaster.Instance.UICommonNotice.ShowNotice(90095657);
                return;
            }
            if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
            {
                if (m_CurrentMarkPrice >= m_CurrentAuctionItem.biddingPrice)
                {
                    DoFixPrice();
                }
                else
                {
                    DoAuction();
                }
            }
            else
            {
                DoAuction();
            }
        }

        /// <summary>
        /// Places a raise once the coin check passes and the player confirms.
        /// </summary>
        private void DoAuction()
        {
            if (CheckHasEnoughCoin())
            {
                var addContent = string.Empty;
                if (m_CurrentAuctionItem.isMaxOutPrice)
                {
                    addContent = Toolkit.GetTextByStrID(90095660);
                }
                else
                {
                    addContent = Toolkit.GetTextByStrID(90095658);
                }
                var coinCount = TUITools.AddColorCode(Color.yellow, GetNeedCost().ToString());
                var content = string.Format(addContent, coinCount, GetCurrentAuctionItemName());
                // The price is read when the box opens, so the request matches the cost shown.
                var auctionItem = m_CurrentAuctionItem;
                var auctionPrice = m_CurrentMarkPrice;
                // For an isMaxOutPrice item the request sends only the increase, matching
                // GetNeedCost: a bid of 150 over currPrice 100 sends 50.
                if (auctionItem.isMaxOutPrice)
                {
                    auctionPrice = m_CurrentMarkPrice - auctionItem.currPrice;
                }
                UiMessageBoxLogic.DelegateBtnCallBack auctionCall = new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                {
                    m_UILogic.AuctionBuy(auctionItem.id, auctionPrice, UiAuctionTradeLogic.eAuctionType.UpPrice);
                });

                OpenMessageBox(GetMessageBoxTitle(), content, null, auctionCall);
            }
        }

        /// <summary>
        /// Opens the common item tips only when the item id is found in ItemBaseData.Dict.
        /// </summary>
        private void OnClickOpenItemTips(GameObject go)
        {
            if (m_CurrentAuctionItem == null)
            {
                return;
            }
            ItemBaseData itemBaseData;
            if (ItemBaseData.Dict.TryGetValue(m_CurrentAuctionItem.itemId, out itemBaseData))
            {
                m_UILogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(itemBaseData, m_UILogic);
            }
        }

        /// <summary>
        /// Clicking the active type toggle is ignored. Any other type clears the list, resets the
        /// scroll and asks for that type's items.
        /// </summary>
        private void OnClickItemToggle(int typeId)
        {
            if (m_SelectedToggleType == typeId)
            {
                return;
            }

            ResetItemListPostion = true;
            RefreshDataByType(typeId);
        }

        /// <summary>
        /// Moves the countdown hook from the old panel to the new one, then refills the detail
        /// area. SetupTheItem also resets the bid to one step above currPrice.
        /// </summary>
        private void OnSelectItem(string guid, UiAuctionItemPanel panel)
        {
            // If GetAuctionItem returns null, SetupTheItem logs an error and returns, so the
            // previous details stay on screen.
            m_CurrentAuctionItem = m_UILogic.GetAuctionItem(guid);
            if (m_CurrentAuctionItemPanel != null)
            {
                m_CurrentAuctionItemPanel.OnTimeCountdownEvt = null;
            }
            m_CurrentAuctionItemPanel = panel;
            panel.OnTimeCountdownEvt = OnTimeCountDown;
            SetupTheItem(m_CurrentAuctionItem);
        }

        /// <summary>
        /// Item panels call this to ask the logic for fresh data on one item.
        /// </summary>
        private void OnReqRefreshAucitonItem(string guid)
        {
            m_UILogic.RequestRefreshItem(guid);
        }

        /// <summary>
        /// A null item with a guid removes that panel, a non-null item refreshes its panel, and a
        /// null item with an empty guid is ignored.
        /// </summary>
        void OnRefreshAuctionItem(AuctionItemInfo item, string guid)
        {
            if (item == null && !string.IsNullOrEmpty(guid))
            {
                RemoveAuctionItemPanel(guid);
            }
            else if (item != null)
            {
                RefreshAuctionItemPanel(item);
            }
        }

        private void OnRefreshToggleEvt()
        {
            this.SetupToggles(m_UILogic.AuctionTradeType);
        }

        /// <summary>
        /// Receives the remaining seconds from the selected panel. The label never shows a negative
        /// value and turns red under 30 seconds; the bar is time / 30, so 15 seconds shows it half
        /// full.
        /// </summary>
        private void OnTimeCountDown(int time)
        {
            if (countdownTime != null)
            {
                var timeStr = Toolkit.Get00_00TimeFormatBySeconds(Math.Max(time, 0));

                if (time < 30)
                {
                    timeStr = TUITools.AddColorCode(Color.red, timeStr);
                }
                countdownTime.text = timeStr;
            }

            if (countdownProgress != null)
            {
                countdownProgress.value = time / (float)(30);
            }
        }

        /// <summary>
        /// After a drag, if the y of the constrain offset for the content bounds is below 0.8, the
        /// next page of the selected type is requested for the active market.
        /// </summary>
        private void OnScrolDragFinished()
        {
            if (auctionItemsScrolView != null)
            {
                var offse = auctionItemsScrolView.panel.CalculateConstrainOffset(auctionItemsScrolView.bounds.min, auctionItemsScrolView.bounds.min);
                if (offse.y < 0.8)
                {
                    if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.UnionAuction)
                    {
                        m_UILogic.RequestMoreUnionAuctionItems(m_SelectedToggleType, false);
                    }
                    else if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
                    {
                        m_UILogic.RequestMoreWorldAuctionItems(m_SelectedToggleType, false);
                    }
                }
            }
        }

        #endregion

        #region [AuctionItems]

        /// <summary>
        /// Linear search by guid; returns null when no panel matches.
        /// </summary>
        UiAuctionItemPanel GetItemPanel(string _guid)
        {
            return m_AuctionItemList.Find((item) =>
            {
                return item.guid == _guid;
            });
        }

        /// <summary>
        /// Updates the panel in place. If the refreshed item is the selected one, OnSelectItem runs
        /// again, so the details, the countdown hook and the bid are rebuilt from the new data; any
        /// bid the player had stepped to is lost.
        /// </summary>
        private void RefreshAuctionItemPanel(AuctionItemInfo item)
        {
            var panel = GetItemPanel(item.id);
            if (panel != null)
            {
                panel.SetData(item);
                if (m_CurrentAuctionItem != null && m_CurrentAuctionItem.id == item.id)
                {
                    OnSelectItem(item.id, panel);
                }
            }
            else
            {
                BLog.E("Error: refresh a invalid item:" + item.id);
            }
        }

        /// <summary>
        /// Removes one panel, moves the selection if the removed item was selected, and keeps the
        /// list topped up.
        /// </summary>
        private void RemoveAuctionItemPanel(string _guid)
        {
            var panel = GetItemPanel(_guid);
            if (panel != null)
            {
                panel.Release();
                m_AuctionItemList.Remove(panel);
                m_UILogic.RemovePanel(panel.gameObject);

                // The removed item was selected, so the first visible panel becomes the new
                // selection.
                if (m_CurrentAuctionItem != null && m_CurrentAuctionItem.id == _guid)
                {
                    SelectAnotherInView();
                }

                // CheckAuctionEmpty checks the logic's list for this type, not m_AuctionItemList,
                // and also removes the toggles when that list is empty.
                bool empty = CheckAuctionEmpty(m_SelectedToggleType);
                if (!empty)
                {
                    auctionItemsTable.repositionNow = true;
                }
            }
            else
            {
                BLog.E("Error: remove a invalid item:" + _guid);
            }
            // This runs even when no panel matched. With no panels left, the type list for the
            // current market is requested again; otherwise more items are fetched when fewer than
            // five remain.
            if (m_AuctionItemList.Count == 0)
            {
                if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.UnionAuction)
                {
                    m_UILogic.RequestUnionAuctionType();
                }
                if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
                {
                    m_UILogic.RequestWorldAuctionType();
                }
            }
            else
            {
                CheckToRequestMoreData();
            }
        }

        /// <summary>
        /// Below five panels, the next page for the selected type is requested from the active
        /// market.
        /// </summary>
        private void CheckToRequestMoreData()
        {
            if (m_AuctionItemList.Count < 5)
            {
                if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.UnionAuction)
                {
                    m_UILogic.RequestMoreUnionAuctionItems(m_SelectedToggleType, false);
                }
                else if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
                {
                    m_UILogic.RequestMoreWorldAuctionItems(m_SelectedToggleType, false);
                }
            }
        }

        /// <summary>
        /// Selects the first panel whose name label is visible and clears the toggle on every other
        /// panel. If no name is visible, every toggle is cleared and nothing is selected.
        /// </summary>
        private void SelectAnotherInView()
        {
            bool selected = true;

            for (var i = 0; i < m_AuctionItemList.Count; i++)
            {
                if (m_AuctionItemList[i].auctionItemName.isVisible && selected)
                {
                    if (m_AuctionItemList[i] != null)
                    {
                        if (this.m_AuctionItemList[i].selectedToggle != null)
                        {
                            this.m_AuctionItemList[i].selectedToggle.Set(true);
                        }
                        this.m_AuctionItemList[i].OnClickItem(null);
                        selected = false;
                    }
                }
                else
                {
                    if (m_AuctionItemList[i] != null && this.m_AuctionItemList[i].selectedToggle != null)
                    {
                        this.m_AuctionItemList[i].selectedToggle.Set(false);
                    }
                }
            }
        }
        /// <summary>
        /// Opens a two-button box with two localized button labels and passes cancel and sure
        /// through as the callbacks.
        /// </summary>
        private void OpenMessageBox(string title, string content, UiMessageBoxLogic.DelegateBtnCallBack cancel, UiMessageBoxLogic.DelegateBtnCallBack sure)
        {
            m_UILogic.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(title, content, Toolkit.GetTextByStrID(90090047), Toolkit.GetTextByStrID(90090046), cancel, sure, true, false);
        }

        private string GetMessageBoxTitle()
        {
            return Toolkit.GetTextByStrID(90095681);
        }

        /// <summary>
        /// Compares the cost from GetNeedCost with the player's Energy. When the player is short,
        /// it shows a notice, opens the exchange or recharge flow for the needed amount and returns
        /// false, so no confirmation opens.
        /// </summary>
        private bool CheckHasEnoughCoin(bool fixedPrice = false)
        {
            int curMoney = GetNeedCost(fixedPrice);
            if (curMoney > m_UILogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Energy))
            {
                CGameMaster.Instance.UICommonNotice.ShowNotice(90090214);
                m_UILogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Energy, curMoney, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cost of the pending action, and m_CurrentAuctionItem must be set. For an isMaxOutPrice
        /// item only the difference to currPrice is charged: a fixed price of 500 over currPrice
        /// 300 costs 200, and a bid of 330 costs 30. Otherwise the full biddingPrice or bid is
        /// charged.
        /// </summary>
        private int GetNeedCost(bool fixedPrice = false)
        {
            int needCost = 0;
            if (m_CurrentAuctionItem.isMaxOutPrice)
            {
                if (fixedPrice)
                {
                    needCost = m_CurrentAuctionItem.biddingPrice - m_CurrentAuctionItem.currPrice;
                }
                else
                {
                    needCost = m_CurrentMarkPrice - m_CurrentAuctionItem.currPrice;
                }
            }
            else
            {
                if (fixedPrice)
                {
                    needCost = m_CurrentAuctionItem.biddingPrice;
                }
                else
                {
                    needCost = m_CurrentMarkPrice;
                }
            }
            return needCost;
        }

        /// <summary>
        /// Returns the item name in yellow, or a fixed fallback text when the id is not in the
        /// table.
        /// </summary>
        private string GetCurrentAuctionItemName()
        {
            ItemBaseData itemBaseData;
            if (ItemBaseData.Dict.TryGetValue(m_CurrentAuctionItem.itemId, out itemBaseData))
            {
                return TUITools.AddColorCode(Color.yellow, itemBaseData.name);
            }
            return "Invalid Name";
        }

        /// <summary>
        /// Fills the detail area. The price labels are set even when the item id has no table
        /// entry; only the head panel and the description need one.
        /// </summary>
        private void SetupTheItem(AuctionItemInfo auctionItem)
        {
            if (m_UILogic == null || m_UILogic.MoudlePlay == null)
            {
                return;
            }
            if (auctionItem == null)
            {
                BLog.E("Selected a invalid AuctionItem!!!");
                return;
            }
            ItemBaseData itemBaseData;
            if (ItemBaseData.Dict.TryGetValue(auctionItem.itemId, out itemBaseData))
            {
                if (itemHeadInfoPanel != null)
                {
                    itemHeadInfoPanel.UiLogic = m_UILogic;
                    itemHeadInfoPanel.Setup(m_UILogic.MoudlePlay, itemBaseData);
                }
                if (itemDescription != null)
                {
                    itemDescription.text = itemBaseData.desc;
                }
            }
            if (fixedPrice != null)
            {
                fixedPrice.text = auctionItem.biddingPrice.ToString();
            }
            if (currentPrice != null)
            {
                currentPrice.text = auctionItem.currPrice.ToString();
            }
            if (auctionPlayer != null)
            {
                auctionPlayer.text = auctionItem.roleName;
            }
            // The bid starts one step above currPrice, using the same rule as OnClickPriceMarkUp:
            // currPrice 100 gives 110 and 0 gives 1. If the step would exceed int.MaxValue, the
            // bid stays at currPrice. m_CurrentMarkPrice is reset only when priceMark exists.
            if (priceMark != null)
            {
                this.m_CurrentMarkPrice = auctionItem.currPrice;
                long result = m_CurrentMarkPrice;
                result = Math.Max((long)(result * 1.1f), result + 1);
                if (result <= int.MaxValue)
                {
                    m_CurrentMarkPrice = (int)result;
                }
                priceMark.text = m_CurrentMarkPrice.ToString();
            }
        }

        private void ReleaseTheItem()
        {
            if (itemHeadInfoPanel != null)
            {
                itemHeadInfoPanel.Release();
            }
        }
        #endregion

        #region [Item toggle list]

        /// <summary>
        /// Rebuilds the left-hand list in array order from the logic's activity ids for the union
        /// market or its goods type ids for the world market, then selects the first id. The branch
        /// follows m_UILogic.AuctionTradeType.
        /// </summary>
        private void SetupToggles(UiAuctionTradeLogic.eAuctionTradeType type)
        {
            if (typeItemsTable == null)
            {
                return;
            }

            ReleaseToggles();

            int firstId = 0;
            if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.UnionAuction)
            {
                if (m_UILogic.m_ActivityIDs != null && m_UILogic.m_ActivityIDs.Length > 0)
                {
                    for (int i = 0; i < m_UILogic.m_ActivityIDs.Length; i++)
                    {
                        AddAToggles(m_UILogic.m_ActivityIDs[i]);
                    }
                    firstId = m_UILogic.m_ActivityIDs[0];
                }
                UnionOrWorldAucitonGoShowOrHide(true);
            }
            else if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
            {
                if (m_UILogic.m_GoodsTypeIDs != null && m_UILogic.m_GoodsTypeIDs.Length > 0)
                {
                    for (int i = 0; i < m_UILogic.m_GoodsTypeIDs.Length; i++)
                    {
                        AddAToggles(m_UILogic.m_GoodsTypeIDs[i]);
                    }
                    firstId = m_UILogic.m_GoodsTypeIDs[0];
                }
                UnionOrWorldAucitonGoShowOrHide(false);
            }

            if (typeItemsTable != null)
            {
                typeItemsTable.Reposition();
            }

            if (typeItemsScrolView != null)
            {
                typeItemsScrolView.ResetPosition();
            }

            // When the id array is missing or empty, firstId stays 0 and only the empty check
            // runs; a 0 in the first slot takes the same path.
            if (firstId != 0)
            {
                m_SelectedToggleType = firstId;
                InitToggleState(m_SelectedToggleType);
                RefreshDataByType(firstId);
            }
            else
            {
                CheckAuctionEmpty(firstId);
            }

        }

        /// <summary>
        /// Creates one toggle prefab under typeItemsTable, gives it the id and market, and
        /// subscribes OnClickItemToggle.
        /// </summary>
        private void AddAToggles(int id)
        {
            var go = m_UILogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/itemtype_ListModel.prefab", typeItemsTable.transform);
            if (null != go)
            {
                var panel = go.GetComponent<UiAuctionTogglePanel>();
                if (panel != null)
                {
                    panel.SetData(id, m_UILogic.AuctionTradeType);
                    panel.OnClickEvt += OnClickItemToggle;
                    m_TypeToggleList.Add(panel);
                }
            }
        }

        /// <summary>
        /// Unsubscribes and removes every toggle panel, then clears the list. CheckAuctionEmpty
        /// also calls it when the selected type has no items.
        /// </summary>
        private void ReleaseToggles()
        {
            for (int i = 0; i < m_TypeToggleList.Count; i++)
            {
                m_TypeToggleList[i].Release();
                m_TypeToggleList[i].OnClickEvt -= OnClickItemToggle;
                m_UILogic.RemovePanel(m_TypeToggleList[i].gameObject);
            }
            m_TypeToggleList.Clear();
        }

        /// <summary>
        /// Turns on the toggle whose typeId matches; the other toggles are not touched here.
        /// </summary>
        private void InitToggleState(int id)
        {
            for (var i = 0; i < m_TypeToggleList.Count; i++)
            {
                if (m_TypeToggleList[i].typeId == id && m_TypeToggleList[i].toggle != null)
                {
                    m_TypeToggleList[i].toggle.value = true;
                }
            }
        }
        #endregion

        #region [Item list operatation]

        /// <summary>
        /// Replaces the whole item list. The empty check runs before the rebuild, so the empty and
        /// exist nodes follow the logic's list. After the rebuild, the table repositions on its
        /// next update, the scroll resets once if a view change asked for it, and the first visible
        /// panel is selected.
        /// </summary>
        void OnAddRangeCallBackEvt(List<AuctionItemInfo> itemList)
        {
            if (itemList == null)
            {
                return;
            }

            CheckAuctionEmpty(m_SelectedToggleType);


            ReleaseAuctionItems();
            for (var i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    AddAuctionItem(itemList[i]);
                }
            }
            if (auctionItemsTable != null)
            {
                auctionItemsTable.repositionNow = true;
            }

            if (ResetItemListPostion && auctionItemsScrolView != null)
            {
                ResetItemListPostion = false;
                auctionItemsScrolView.ResetPosition();
            }

            SelectAnotherInView();
        }

        /// <summary>
        /// Creates one item panel under auctionItemsTable and hooks selection and refresh requests.
        /// The handlers are assigned rather than added, so each panel holds exactly one of each.
        /// </summary>
        private void AddAuctionItem(AuctionItemInfo itemInfo)
        {
            if (auctionItemsTable == null)
            {
                return;
            }
            var go = m_UILogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/itemselect_ListModel.prefab", auctionItemsTable.transform);
            if (null != go)
            {
                var panel = go.GetComponent<UiAuctionItemPanel>();
                if (panel != null)
                {
                    panel.SetData(itemInfo);
                    panel.AddClickEvent(m_UILogic.MoudlePlay, m_UILogic);
                    panel.OnClickEvt = OnSelectItem;
                    panel.OnRequestRefreshEvt = OnReqRefreshAucitonItem;
                    m_AuctionItemList.Add(panel);
                }
            }
        }

        /// <summary>
        /// Releases and removes every item panel, along with the countdown hook on the selected
        /// one; m_CurrentAuctionItem is left as it was.
        /// </summary>
        private void ReleaseAuctionItems()
        {
            for (int i = 0; i < m_AuctionItemList.Count; i++)
            {
                m_AuctionItemList[i].Release();
                m_UILogic.RemovePanel(m_AuctionItemList[i].gameObject);
            }
            m_AuctionItemList.Clear();
        }

        /// <summary>
        /// Switches the selected type, clears the list and asks the logic for its local data for
        /// that type. Panels are built only when OnAddRangeCallBackEvt receives a list.
        /// </summary>
        private void RefreshDataByType(int type)
        {
            m_SelectedToggleType = type;
            ReleaseAuctionItems();
            if (auctionItemsScrolView != null)
            {
                auctionItemsScrolView.ResetPosition();
            }

            if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.UnionAuction)
            {
                m_UILogic.TryGetLocalUnionAuctionItems(type);
            }
            else if (m_UILogic.AuctionTradeType == UiAuctionTradeLogic.eAuctionTradeType.WorldAuction)
            {
                m_UILogic.TryGetLocalWorldAuctionItems(type);
            }
        }
        #endregion

        /// <summary>
        /// Reads the logic's list for the type, where a null or empty list counts as empty. Nodes
        /// are switched only when their state differs, and an empty result also removes all
        /// toggles. Returns whether the list is empty.
        /// </summary>
        private bool CheckAuctionEmpty(int type)
        {
            var list = m_UILogic.GetAuctionListByType(type);
            bool empty = list == null || list.Count == 0;
            for (int i = 0; i < auctionEmptyNodes.Length; i++)
            {
                if (auctionEmptyNodes[i] != null && (auctionEmptyNodes[i].activeInHierarchy != empty))
                {
                    auctionEmptyNodes[i].SetActive(empty);
                }
            }

            for (int i = 0; i < auctionExistNodes.Length; i++)
            {
                if (auctionExistNodes[i] != null && (auctionExistNodes[i].activeInHierarchy == empty))
                {
                    auctionExistNodes[i].SetActive(!empty);
                }
            }

            if (empty)
            {
                ReleaseToggles();
            }
            return empty;
        }

        /// <summary>
        /// True shows the buyer name and the union bid button; false shows the fixed price, the
        /// fixed-price button and the world bid button. The price table repositions on its next
        /// update.
        /// </summary>
        private void UnionOrWorldAucitonGoShowOrHide(bool IsUnionAuction)
        {
            this.auctionPriceTable.repositionNow = true;
            Toolkit.SetActive(this.fixedPriceGo, !IsUnionAuction);
            Toolkit.SetActive(this.fixPriceBtn.gameObject, !IsUnionAuction);
            Toolkit.SetActive(this.auctionBtn.gameObject, !IsUnionAuction);
            Toolkit.SetActive(this.buyPlayerNameGo, IsUnionAuction);
            Toolkit.SetActive(this.unionAuctionBtn.gameObject, IsUnionAuction);
        }
    }
}
