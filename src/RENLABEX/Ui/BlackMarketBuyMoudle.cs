/*
 * Drives the buy tab of a black-market window. It wires five child panels (category list, bottom
 * bar, subtype picker, goods list, favorites list) to a shared UiBlackMarketLogic and switches
 * them between three category kinds: Favorite, Normal and Hot. A category click or a search resets
 * the logic's type and subtype, shows the matching panel and requests pages. The logic answers
 * through events (page count, item, hot-list and favorite refreshes) that redraw the lists and the
 * pager, and filter or page changes from the bottom bar feed back into the same requests. Handlers
 * are attached only in Init and detached in Realease, and m_aCurrItem holds the selection that the
 * buy and favorite actions act on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketBuyMoudle : BlackMarketMoudleBase
    {
        [SerializeField][Tooltip("顶部标签")]
        public UILabel m_uiHeadLabel;
        [SerializeField][Tooltip("左侧列表")]
        private BlackMarketBuyMoudleLeftList m_aLeftList;
        [SerializeField][Tooltip("底部功能")]
        private BlackMarketBuyMoudleBottomFunc m_aBottomFunc;
        [SerializeField][Tooltip("二级类型选择")]
        private BlackMarketBuyMoudleSubTypeSelect m_aSubTypeSelect;
        [SerializeField][Tooltip("商品选择")]
        private BlackMarketBuyMoudleItemList m_aItemList;
        [SerializeField][Tooltip("关注列表")]
        private BlackMarketBuyMoudleFavoriteList m_aFavoriteList;

        /// <summary>
        /// Item last selected in either list. The buy and favorite actions use it, OnItemFresh uses
        /// it to keep the selection's position, and every category change clears it.
        /// </summary>
        private UiBlackMarketLogic.CBlackMarketItemInfo m_aCurrItem;
        /// <summary>
        /// While this is true, GetItemList only sets m_bNeedSend instead of requesting, and
        /// LockMessage(false) later sends one deferred request.
        /// </summary>
        private bool m_bLockMessage;
        private bool m_bNeedSend;
        /// <summary>
        /// Filter bounds sent with every Normal page-count and item-list request. They stay -1
        /// until OnSelectFilter stores values from the bottom bar, and a category change does not
        /// reset them.
        /// </summary>
        private int m_nMinWeight = -1;
        private int m_nMaxWeight = -1;
        private int m_nQuality = -1;
        public E_BlackMarketType m_eMarketType;

        public override void Init(UiBlackMarketLogic iLogic, E_BlackMarketType eMarketType = E_BlackMarketType.Buy)
        {
            base.Init(iLogic, E_BlackMarketType.Buy);

            #region init
            // Each handler is removed before it is added; removing a handler that is not attached
            // does nothing, so calling Init again still leaves exactly one subscription per event.
            if (m_aLeftList != null)
            {
                this.m_aLeftList.EventChangeType -= OnChangeType;
                this.m_aLeftList.EventSearchItem -= OnSearchItem;
                this.m_aLeftList.EventChangeType += OnChangeType;
                this.m_aLeftList.EventSearchItem += OnSearchItem;
                this.m_aLeftList.Init(m_iLogic);
            }
            if (m_aBottomFunc != null)
            {
                this.m_aBottomFunc.EventSelectBuy -= OnSelectBuy;
                this.m_aBottomFunc.EventSelectFavorite -= OnSelectFavorite;
                this.m_aBottomFunc.EventSelectFilter -= OnSelectFilter;
                this.m_aBottomFunc.EventSelectBuy += OnSelectBuy;
                this.m_aBottomFunc.EventSelectFavorite += OnSelectFavorite;
                this.m_aBottomFunc.EventSelectFilter += OnSelectFilter;
                this.m_aBottomFunc.Init(m_iLogic);
            }
            if (m_aSubTypeSelect != null)
            {
                this.m_aSubTypeSelect.EventChooseSubType -= OnChooseSubType;
                this.m_aSubTypeSelect.EventChooseSubType += OnChooseSubType;
                this.m_aSubTypeSelect.Init(m_iLogic);
            }
            if (m_aItemList != null)
            {
                this.m_aItemList.EventSelectGoods -= OnSelectGood;
                this.m_aItemList.EventSelectGoods += OnSelectGood;
                this.m_aItemList.Init(m_iLogic);
            }
            if (m_aFavoriteList != null)
            {
                this.m_aFavoriteList.EventSelectGoods -= OnSelectFavoriteGood;
                this.m_aFavoriteList.EventSelectGoods += OnSelectFavoriteGood;
                this.m_aFavoriteList.Init(m_iLogic);
            }
            #endregion init

            InitEventCallBack();
            
            m_eMarketType = eMarketType;

            // The logic starts on category 0, and the left list highlights the same index.
            if (iLogic != null)
            {
                m_iLogic.SelectType(0);
                if (m_aLeftList != null)
                {
                    m_aLeftList.SelectOne(m_iLogic.CurrIndex);
                }
            }
        }
        

        private void InitEventCallBack()
        {
            // Removing first keeps the five logic subscriptions single even when Init runs more
            // than once.
            RemoveEventCallBack();
            
            if (m_iLogic != null)
            {
                m_iLogic.EventFavoriteItemFresh += OnFavoriteItemFresh;
                m_iLogic.EventGetPageCount += OnReceivePageCount;
                m_iLogic.EventItemFresh += OnItemFresh;
                m_iLogic.EventSellInfoFresh += OnSellInfoFresh;
                m_iLogic.EventReceiveHotItems += OnFreshHotItems;
            }
        }

        private void RemoveEventCallBack()
        {
            if (m_iLogic != null)
            {
                m_iLogic.EventFavoriteItemFresh -= OnFavoriteItemFresh;
                m_iLogic.EventGetPageCount -= OnReceivePageCount;
                m_iLogic.EventItemFresh -= OnItemFresh;
                m_iLogic.EventSellInfoFresh -= OnSellInfoFresh;
                m_iLogic.EventReceiveHotItems -= OnFreshHotItems;
            }
        }
        
        /// <summary>
        /// Handles a hot-list reply. nCurrPage is zero-based and the bar page is one-based, so a
        /// reply for page 0 is applied only while page 1 is shown; replies for other pages, or
        /// replies arriving after leaving Hot, are dropped. A page count of 0 is raised to 1 so the
        /// pager always has a page.
        /// </summary>
        private void OnFreshHotItems(int nPages, int nCurrPage)
        {
            #region request
            if (m_iLogic != null && m_aBottomFunc != null)
            {
                if (m_iLogic.CurrentType.m_eBlackType == UiBlackMarketLogic.EBlackMarketType.Hot
                                   && nCurrPage + 1 == m_aBottomFunc.CurrPage)
                {
                    if (nPages == 0)
                    {
                        nPages = 1;
                    }
                    m_aBottomFunc.InitPageArea(1, nPages);
                    m_aItemList.UpdateUi(m_iLogic.CurrItemList, m_iLogic.m_eBlackMarketType);
                    // The filter button's second flag is true only when the selection below is
                    // non-empty.
                    List<UiBlackMarketLogic.CBlackMarketItemInfo> disList = BlackMarketItemsCountGreaterZeroByMarketType(m_iLogic.CurrItemList, m_iLogic.m_eBlackMarketType);
                    m_aBottomFunc.SetFilterVisible(true, ( disList != null && disList.Count > 0 ));
                    
                }
            }
            #endregion
        }

        /// <summary>
        /// Selects by IsDisplay, not by any count. Hot keeps items whose IsDisplay is false, Sell
        /// keeps those whose IsDisplay is true, and any other type yields an empty list; a null
        /// input returns null. Example: Hot items with IsDisplay false, true, false give a list of
        /// two.
        /// </summary>
        private List<UiBlackMarketLogic.CBlackMarketItemInfo> BlackMarketItemsCountGreaterZeroByMarketType(List<UiBlackMarketLogic.CBlackMarketItemInfo> list, E_BlackMarketType eType)
        {
            if (list == null)
            {
                return null;
            }
            List<UiBlackMarketLogic.CBlackMarketItemInfo> disList = new List<UiBlackMarketLogic.CBlackMarketItemInfo>();            
            for (int i = 0; i < list.Count; i ++)
            {
                if (eType == E_BlackMarketType.Hot)
                {
                    if (!(list[i].IsDisplay))
                    {
                        disList.Add(list[i]);
                    }
                }
                else if (eType == E_BlackMarketType.Sell)
                {
                    if (list[i].IsDisplay)
                    {
                        disList.Add(list[i]);
                    }
                }
            }
            return disList;
        }

        /// <summary>
        /// Only the Favorite category reacts, by resetting the pager to page 1 of
        /// MyFavoriteGoodPageCount.
        /// </summary>
        private void OnSellInfoFresh()
        {
            if (m_iLogic.CurrentType.m_eBlackType == UiBlackMarketLogic.EBlackMarketType.Favorite)
            {
                m_aBottomFunc.InitPageArea(1, m_iLogic.MyFavoriteGoodPageCount);
            }
        }

        private void OnItemFresh()
        {
            #region change page
            // The selection is kept by position. If the previously selected item is still in the
            // refreshed list, its index is reselected; otherwise index 0 is. Example: if that item
            // now sits at position 4, DirectSelect(4) is called.
            int nCurrIndex = 0;
            if (m_aCurrItem != null && m_iLogic.CurrItemList != null && m_iLogic.CurrItemList.Contains(m_aCurrItem))
            {
                nCurrIndex = m_iLogic.CurrItemList.IndexOf(m_aCurrItem);
            }
            #endregion

            // Favorites are paged locally with a zero-based page, so bar page 2 reads page 1.
            if (m_iLogic.CurrentType.m_eBlackType == UiBlackMarketLogic.EBlackMarketType.Favorite)
            {
                m_aFavoriteList.UpdateUi(m_iLogic.GetMyFavoriteListByPage(m_aBottomFunc.CurrPage - 1));
                m_aBottomFunc.SetFilterVisible(false, (m_iLogic.GetMyFavoriteListByPage(m_aBottomFunc.CurrPage - 1).Count > 0));

                m_aFavoriteList.DirectSelect(nCurrIndex);
            }
            else
            {
                // Other categories redraw only while the goods list is visible, not while the
                // subtype picker is shown.
                if (m_aItemList.m_trsMoudleRoot.gameObject.activeSelf)
                {
                    m_aItemList.UpdateUi(m_iLogic.CurrItemList, m_iLogic.m_eBlackMarketType);
                    List<UiBlackMarketLogic.CBlackMarketItemInfo> disList = BlackMarketItemsCountGreaterZeroByMarketType(m_iLogic.CurrItemList, m_iLogic.m_eBlackMarketType);
                    m_aBottomFunc.SetFilterVisible(true, ( disList != null && disList.Count > 0 ));

                    m_aItemList.DirectSelect(nCurrIndex);
                }
            }
        }

        /// <summary>
        /// Counts for a type or subtype other than the current Normal selection are ignored, so a
        /// late reply to an earlier choice cannot resize the pager.
        /// </summary>
        private void OnReceivePageCount(EItemUsageType eType, int nSubType, int nPageCount)
        {
            if (m_iLogic.CurrentType.m_eBlackType == UiBlackMarketLogic.EBlackMarketType.Normal)
            {
                if (m_iLogic.CurrentType.m_eItemType == eType && m_iLogic.CurrSubType == nSubType)
                {
                    m_aBottomFunc.InitPageArea(1, nPageCount);
                }
            }
        }

        /// <summary>
        /// On Favorite, the pager is reset to the favorite page count. OnItemFresh then runs in
        /// every category so the current list redraws.
        /// </summary>
        private void OnFavoriteItemFresh()
        {
            if (m_iLogic.CurrentType.m_eBlackType == UiBlackMarketLogic.EBlackMarketType.Favorite)
            {
                if (m_aBottomFunc != null)
                {
                    m_aBottomFunc.InitPageArea(1, m_iLogic.MyFavoriteGoodPageCount);
                    if (m_iLogic.MyFavoriteGoodPageCount < m_aBottomFunc.CurrPage)
                    {
                        m_aBottomFunc.CurrPage = m_aBottomFunc.CurrPage;
                    }
                }
            }
            OnItemFresh();
        }

        private void OnSelectFavoriteGood(UiBlackMarketLogic.CBlackMarketItemInfo aItem)
        {
            m_aCurrItem = aItem;
            SetSelectFuncState();
        }

        private void OnSelectGood(UiBlackMarketLogic.CBlackMarketItemInfo aItem)
        {
            m_aCurrItem = aItem;
            SetSelectFuncState();
        }
        
        /// <summary>
        /// The buy button shows only when an item is selected, and the favorite toggle state comes
        /// from the logic's list for that item.
        /// </summary>
        private void SetSelectFuncState()
        {
            m_aBottomFunc.SetBuyVisible(m_aCurrItem != null);
            m_aBottomFunc.IsFavorite = m_iLogic.IsItemInFavoriteList(m_aCurrItem);
        }

        /// <summary>
        /// Enters a subtype from the picker. It requests the page count with the stored filters and
        /// the searched item's name_id (0 when CurrFindingItemId has no ItemBaseData entry), goes
        /// back to page 1, swaps the picker for the goods list and sets ChooseType. The body runs
        /// under LockMessage, so GetItemList here only marks a pending request. LockMessage(false)
        /// then sends it once, after CurrPage and ChooseType are set, and any other GetItemList
        /// call made meanwhile merges into that same request.
        /// </summary>
        private void OnChooseSubType(int nType)
        {
            LockMessage(true);

            m_iLogic.SelectSubType(nType);

            int nRawNameId = 0;
            ItemBaseData aData;
            if (AData<ItemBaseData>.Dict.TryGetValue(m_iLogic.CurrFindingItemId, out aData))
            {
                nRawNameId = aData.name_id;
            }

            m_iLogic.GetPageCount(m_iLogic.CurrentType.m_eItemType, m_iLogic.CurrSubType, m_nMinWeight, m_nMaxWeight, m_nQuality, nRawNameId, m_iLogic.m_eBlackMarketType);

            m_aBottomFunc.CurrPage = 1;
            GetItemList();
            m_aSubTypeSelect.SetActive(false);
            m_aItemList.SetActive(true);

            /// 判断筛选按钮是否显示
            m_aBottomFunc.SetFilterVisible(true, false);

            if (m_aBottomFunc != null)
            {
                // weapon maps to 武器, loadout to 装备, and any other item type to 动力组件.
                m_aBottomFunc.ChooseType = m_iLogic.CurrentType.m_eItemType == EItemUsageType.weapon
                    ? BlackMarketBuyMoudleBottomFunc.EChooseType.武器
                    : m_iLogic.CurrentType.m_eItemType == EItemUsageType.loadout
                        ? BlackMarketBuyMoudleBottomFunc.EChooseType.装备
                        : BlackMarketBuyMoudleBottomFunc.EChooseType.动力组件;
            }

            LockMessage(false);
        }

        /// <summary>
        /// Reacts to a page or filter change from the bottom bar. On Normal, a negative CurrSubType
        /// means the picker is showing, so the page turns the picker grid; otherwise the filters
        /// are stored and both the page count and the item list are re-requested. Favorite pages
        /// locally from zero-based nPage - 1, and Hot passes that zero-based page to GetHotList.
        /// </summary>
        private void OnSelectFilter(bool bIsUp, int nPage, int nMinWeight, int nMaxWeight, int nQuality)
        {
            switch (m_iLogic.CurrentType.m_eBlackType)
            {
                case UiBlackMarketLogic.EBlackMarketType.Normal:
                    if (m_iLogic.CurrSubType < 0)
                    {
                        m_aSubTypeSelect.ChangeType(m_iLogic.CurrentType.m_eItemType, nPage);
                    }
                    else
                    {
                        m_nMinWeight = nMinWeight;
                        m_nMaxWeight = nMaxWeight;
                        m_nQuality = nQuality;
                        int nRawItemId = 0;
                        ItemBaseData aData;
                        if (AData<ItemBaseData>.Dict.TryGetValue(m_iLogic.CurrFindingItemId, out aData))
                        {
                            nRawItemId = aData.name_id;
                        }

                        m_iLogic.GetPageCount(m_iLogic.CurrentType.m_eItemType, m_iLogic.CurrSubType, m_nMinWeight, m_nMaxWeight, m_nQuality, nRawItemId, m_iLogic.m_eBlackMarketType);
                        GetItemList();
                    }
                    break;
                case UiBlackMarketLogic.EBlackMarketType.Favorite:
                    m_aFavoriteList.UpdateUi(m_iLogic.GetMyFavoriteListByPage(nPage - 1));
                    m_aBottomFunc.SetFilterVisible(false, (m_iLogic.GetMyFavoriteListByPage(nPage - 1).Count > 0));
                    break;
                case UiBlackMarketLogic.EBlackMarketType.Hot:
                    m_iLogic.GetHotList(nPage - 1);
                    break;
            }
        }

        /// <summary>
        /// Toggles the selected item in or out of the favorites by m_strId; with no selection
        /// nothing happens.
        /// </summary>
        private void OnSelectFavorite()
        {
            if (m_iLogic == null)
            {
                return;
            }

            if (m_aCurrItem != null)
            {
                if (m_iLogic.IsItemInFavoriteList(m_aCurrItem))
                {
                    m_iLogic.RemoveFavorite(m_aCurrItem.m_strId);
                }
                else
                {
                    m_iLogic.AddToFavorite(m_aCurrItem.m_strId);
                }
            }
        }

        /// <summary>
        /// The checks run in order, and the first match shows a notice: own listing, then sold out,
        /// then IsDisplay. Only an item that passes all three opens the comparison window, which is
        /// closed first so that it reopens with this item.
        /// </summary>
        private void OnSelectBuy()
        {
            if (m_aCurrItem != null)
            {
                if (m_aCurrItem.m_bIsMySell)
                {
                    m_iLogic.MoudlePlay.ShowNotice(90090237);
                }
                else if (m_aCurrItem.IsSellOut)
                {
                    m_iLogic.MoudlePlay.ShowNotice(90090239);
                }
                else if (m_aCurrItem.IsDisplay)
                {
                    m_iLogic.MoudlePlay.ShowNotice(90200048);
                }
                else
                {
                    m_iLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.Close();
                    m_iLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithBlackMarketBuy(m_aCurrItem, m_iLogic);
                }
            }
        }

        /// <summary>
        /// Jumps to a searched item. Its ItemBaseData supplies the sort, subtype and id that are
        /// passed to DirectChangeType; an id with no entry does nothing.
        /// </summary>
        public void OnSearchItem(int nItemId)
        {
            if (m_iLogic == null)
            {
                return;
            }
            ItemBaseData aData = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(nItemId, out aData))
            {
                DirectChangeType(aData.sort, aData.subtype, aData.iId);
                SetMiddleLabel();
            }
        }

        /// <summary>
        /// Works like OnSearchItem but also resets the subtype picker to page 1 before entering the
        /// subtype. The header label is refreshed even when the item's sort has no Normal category
        /// (index -1) and nothing else changed.
        /// </summary>
        public void ChangeSelectItem(int nItemId)
        {
            if (m_iLogic == null)
            {
                return;
            }
            ItemBaseData aData = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(nItemId, out aData))
            {
                int index = m_iLogic.GetTypeIndex(UiBlackMarketLogic.EBlackMarketType.Normal, (EItemUsageType)aData.sort);
                if (index >= 0)
                {
                    m_iLogic.SelectType(index);
                    if (m_aSubTypeSelect != null)
                    {
                        m_aSubTypeSelect.ChangeType(m_iLogic.CurrentType.m_eItemType, 1);
                    }
                    m_aLeftList.SelectOne(index);
                    m_iLogic.CurrFindingItemId = aData.iId;
                    this.OnChooseSubType(aData.subtype);
                }
                SetMiddleLabel();
            }
        }

        /// <summary>
        /// Maps the sort to a Normal category index; a negative index means there is none, and
        /// nothing changes. CurrFindingItemId is set before OnChooseSubType because that method
        /// reads it to narrow its requests.
        /// </summary>
        private void DirectChangeType(int nSort, int nSubType, int nFindId)
        {
            int nIndex = m_iLogic.GetTypeIndex(UiBlackMarketLogic.EBlackMarketType.Normal, (EItemUsageType)nSort);
            if (nIndex >= 0)
            {
                m_aLeftList.SelectOne(nIndex);
                m_iLogic.SelectType( nIndex);
                m_iLogic.CurrFindingItemId = nFindId;
                this.OnChooseSubType(nSubType);
            }
        }

        /// <summary>
        /// Only the Normal category issues an item-list request here, using the bar's sort
        /// direction, the current page and the stored filters; Favorite and Hot do nothing.
        /// </summary>
        private void GetItemList()
        {
            if (m_bLockMessage)
            {
                m_bNeedSend = true;
            }
            else
            {
                int nRawItemId = 0;
                ItemBaseData aData;
                if (AData<ItemBaseData>.Dict.TryGetValue(m_iLogic.CurrFindingItemId, out aData))
                {
                    nRawItemId = aData.name_id;
                }

                switch (m_iLogic.CurrentType.m_eBlackType)
                {
                    case UiBlackMarketLogic.EBlackMarketType.Normal:
                        m_iLogic.GetItemList(m_iLogic.CurrentType.m_eItemType, m_iLogic.CurrSubType, m_aBottomFunc.IsUp, m_nMinWeight, m_nMaxWeight, m_nQuality, m_aBottomFunc.CurrPage, nRawItemId);
                        break;
                }
            }
        }

        /// <summary>
        /// Releasing the lock flushes at most one deferred request. m_bNeedSend is cleared before
        /// GetItemList, so the flushed call starts with the flag reset.
        /// </summary>
        private void LockMessage(bool bLock)
        {
            m_bLockMessage = bLock;
            if (!m_bLockMessage && m_bNeedSend)
            {
                m_bNeedSend = false;
                GetItemList();
            }
        }

        /// <summary>
        /// Switches category. It clears the selection and sets the subtype to -1 (the picker
        /// state), shows the panel for the category kind and sets up the pager. It then resets the
        /// bar to page 1 and refreshes the search and header labels.
        /// </summary>
        private void OnChangeType(int nType)
        {
            if (m_iLogic == null)
            {
                return;
            }

            m_aCurrItem = null;

            m_iLogic.SelectType(nType);
            m_iLogic.SelectSubType(-1);
            switch (m_iLogic.CurrentType.m_eBlackType)
            {
                // Favorites draw from local page 0, and base info for every favorite id is
                // requested afterwards.
                case UiBlackMarketLogic.EBlackMarketType.Favorite:
                    m_aFavoriteList.SetActive(true);
                    m_aItemList.SetActive(false);
                    m_aSubTypeSelect.SetActive(false);
                    m_aFavoriteList.UpdateUi(m_iLogic.GetMyFavoriteListByPage(0));
                    m_aFavoriteList.DirectSelect(0);
                    OnSellInfoFresh();
                    m_aBottomFunc.SetFilterVisible(false, (m_iLogic.GetMyFavoriteListByPage(0).Count > 0));  /// 判断筛选按钮是否显示
                    m_aBottomFunc.InitPageArea(1, m_iLogic.MyFavoriteGoodPageCount);

                    GetAllFavoriteListBaseInfo();

                    break;
                case UiBlackMarketLogic.EBlackMarketType.Normal:
                    m_aFavoriteList.SetActive(false);
                    m_aItemList.SetActive(false);
                    m_aSubTypeSelect.SetActive(true);
                    m_aSubTypeSelect.ChangeType(m_iLogic.CurrentType.m_eItemType, 1);
                    if (m_iLogic.CurrentType.m_ltSortDatas != null)
                    {
                        // The pager length is the subtype count divided into pages and rounded up,
                        // with at least one page. Example: 13 subtypes give ceil(13/6f) = 3 pages,
                        // and 0 subtypes give 1.
                        int num = m_iLogic.CurrentType.m_ltSortDatas.Count;

                        // 最少一页
                        if (num == 0) num = 1;

                        m_aBottomFunc.InitPageArea(1, (int)Math.Ceiling((num / 6f))); /* 子系统数量固定6 */
                    }
                    m_aBottomFunc.SetFilterVisible(false, false);  /// 判断筛选按钮是否显示
                    if (m_aItemList.m_trsNoGoods != null)
                    {
                        CTools.SetActive(m_aItemList.m_trsNoGoods.gameObject, false);
                    }
                    // Weapons start with IsUp false, and every other item type starts with IsUp
                    // true.
                    if (m_iLogic.CurrentType.m_eItemType == EItemUsageType.weapon)
                    {
                        m_aBottomFunc.IsUp = false;
                    }
                    else
                    {
                        m_aBottomFunc.IsUp = true;
                    }
                    break;
                case UiBlackMarketLogic.EBlackMarketType.Hot:
                    m_aFavoriteList.SetActive(false);
                    m_aSubTypeSelect.SetActive(false);
                    m_aItemList.SetActive(true);
                    m_aBottomFunc.InitPageArea(1, m_iLogic.HotPage);
                    m_aBottomFunc.ChooseType = m_iLogic.CurrentType.m_eItemType == EItemUsageType.weapon
                        ? BlackMarketBuyMoudleBottomFunc.EChooseType.武器
                        : m_iLogic.CurrentType.m_eItemType == EItemUsageType.loadout
                            ? BlackMarketBuyMoudleBottomFunc.EChooseType.装备
                            : BlackMarketBuyMoudleBottomFunc.EChooseType.动力组件;
                    if (m_aBottomFunc.CurrPage == 1)
                    {
                        m_aBottomFunc.SendFilterChange();
                    }
                    break;
            }

            m_aBottomFunc.CurrPage = 1;

            m_aLeftList.FreshSearchLabel();
            SetMiddleLabel();
        }

        /// <summary>
        /// The header text follows the category kind, with Normal categories showing the item sort
        /// name. Nothing happens when there is no header label.
        /// </summary>
        private void SetMiddleLabel()
        {
            if (m_uiHeadLabel)
            {
                switch (m_iLogic.CurrentType.m_eBlackType)
                {
                    case UiBlackMarketLogic.EBlackMarketType.Favorite:
                        m_uiHeadLabel.text = CTools.GetTextByStrID(90090402);
                        break;
                    case UiBlackMarketLogic.EBlackMarketType.Hot:
                        m_uiHeadLabel.text = CTools.GetTextByStrID(90090481);
                        break;
                    case UiBlackMarketLogic.EBlackMarketType.Normal:
                        m_uiHeadLabel.text = ItemSortData.GetSortName((int)m_iLogic.CurrentType.m_eItemType);
                        break;
                }
            }
        }

        /// <summary>
        /// Collects m_strId from every non-null favorite and requests their base info in one call;
        /// no call is made when the list is empty or missing.
        /// </summary>
        private void GetAllFavoriteListBaseInfo()
        {
            List<string> allId = new List<string>();
            if (m_iLogic.FavoriteItemList != null)
            {
                for (int i = 0; i < m_iLogic.FavoriteItemList.Count; i ++)
                {
                    if (m_iLogic.FavoriteItemList[i] != null)
                    {
                        allId.Add(m_iLogic.FavoriteItemList[i].m_strId);
                    }   
                }   
            }
            if (allId.Count > 0)
            {
                m_iLogic.GetSaleItemBaseInfo(allId.ToArray());
            }
        }


        /// <summary>
        /// Mirrors Init by unhooking and releasing each child. It then drops the logic
        /// subscriptions and restores m_eMarketType to Buy before base.Realease runs.
        /// </summary>
        public override void Realease()
        {
            if (m_aLeftList != null)
            {
                this.m_aLeftList.EventChangeType -= OnChangeType;
                this.m_aLeftList.EventSearchItem -= OnSearchItem;
                m_aLeftList.Realease();
            }
            if (m_aBottomFunc != null)
            {
                this.m_aBottomFunc.EventSelectBuy -= OnSelectBuy;
                this.m_aBottomFunc.EventSelectFavorite -= OnSelectFavorite;
                this.m_aBottomFunc.EventSelectFilter -= OnSelectFilter;
                m_aBottomFunc.Realease();
            }
            if (m_aSubTypeSelect != null)
            {
                this.m_aSubTypeSelect.EventChooseSubType -= OnChooseSubType;
                m_aSubTypeSelect.Realease();
            }
            if (m_aItemList != null)
            {
                this.m_aItemList.EventSelectGoods -= OnSelectGood;
                m_aItemList.Realease();
            }
            if (m_aFavoriteList != null)
            {
                this.m_aFavoriteList.EventSelectGoods -= OnSelectFavoriteGood;
                m_aFavoriteList.Realease();
            }

            RemoveEventCallBack();
            m_eMarketType = E_BlackMarketType.Buy;
            base.Realease();
        }
    }
}
