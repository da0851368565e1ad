/*
 * Client-side state and request layer for the black market trading window. It sends request
 * messages to the game server and caches the results in four lists of CBlackMarketItemInfo: the
 * browsed page, the favorites, a local pending-favorites cache and the player's own listings.
 * Response handlers are registered in InitLogic and unregistered in Close, and they either rebuild
 * a list or patch it in place. After each change, m_bIsMySell is recomputed on the shared entries
 * and one of the public events is raised so the views can redraw. Selling and reselling take two
 * steps: a recommended-price request goes out first, and its reply opens the sell panel for the
 * remembered item.
 */
using UnityEngine;
using System.Collections.Generic;
using message;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteExtra;
using LiteNet;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 【黑市(交易)】逻辑
	/// </summary>
	public class UiBlackMarketLogic : UiFrameViewLogic
	{
        #region 回调和委托

        /// <summary>
        /// Raised by AddToFavoriteListAndRemoveCache, by a successful remove-favorite reply and by
        /// RemoveFromLists when a favorite entry is dropped. Every event in this class is
        /// null-checked before it is invoked, so having no subscriber is allowed.
        /// </summary>
        public DelegateItemFresh EventFavoriteItemFresh;
        /// <summary>
        /// Raised after the browsed list or the favorite list is rebuilt or patched: full item-list
        /// and favorite-list replies, sale-info refreshes, bid replies and RemoveFromLists.
        /// </summary>
        public DelegateItemFresh EventItemFresh;
        /// <summary>
        /// Raised whenever the own-listings list changes: a full my-sells reply, a successful sell,
        /// a sell-end notice, an accepted withdrawal, or a count update. The count update raises it
        /// only while the list exists.
        /// </summary>
        public DelegateItemFresh EventMySellItemFresh;
        /// <summary>
        /// Raised at the end of every bid reply, after the lists are patched and the notice is
        /// shown.
        /// </summary>
        public DelegateOfferPriceResult EventOfferPriceResult;
        /// <summary>
        /// Raised before RemoveFromLists runs, so listeners still see the pre-purchase lists and
        /// counts.
        /// </summary>
        public DelegateBuyFixedPriceResult EventBuyFixedPriceResult;
        /// <summary>
        /// Receives a null info whenever the server reports failure, because the entry is only
        /// built on success.
        /// </summary>
        public DelegateSellItemResult EventSellItemResult;
        /// <summary>
        /// Raised only when the withdrawal reply's result is 0, after the three lists are pruned.
        /// </summary>
        public System.Action EventPutDownResult;
        /// <summary>
        /// Raised for every recommended-price reply, including those that also opened a pending
        /// sell or resell panel.
        /// </summary>
        public DelegateRecommendPrice EventRecommendPrice;
        /// <summary>
        /// Carries a freshly built list that this class does not keep, so listeners must hold on to
        /// it themselves.
        /// </summary>
        public DelegateOtherSell EventOtherSell;
        /// <summary>
        /// Raised after m_aSellInfo has been replaced, so SellInfo already returns the new values.
        /// </summary>
        public DelegateSellInfoFresh EventSellInfoFresh;
        /// <summary>
        /// Relays the server's page count without storing it anywhere in this class.
        /// </summary>
        public DelegateGetPageCount EventGetPageCount;
        /// <summary>
        /// Raised after m_nHotPageCount is stored, so HotPage already reflects nPages.
        /// </summary>
        public DelegateReceiveHotItems EventReceiveHotItems;

        public delegate void DelegateItemFresh();
        /// <summary>
        /// nCurrPrice is the price carried by the server reply, which may differ from what the
        /// player offered.
        /// </summary>
        public delegate void DelegateOfferPriceResult(string strId, bool bSuccess, EPriceReasonType eReasonType, int nCurrPrice);
        public delegate void DelegateBuyFixedPriceResult(string strId, bool bSuccess, EPriceReasonType eReasonType, int nCurrPrice);
        /// <summary>
        /// eReason is the server's integer reason cast to EBlackSellItemReasonType; aInfo is null
        /// unless the sell succeeded.
        /// </summary>
        public delegate void DelegateSellItemResult(EBlackSellItemReasonType eReason, CBlackMarketItemInfo aInfo);
        public delegate void DelegateRecommendPrice(int nItemId,int nRecommendPrice);
        public delegate void DelegateOtherSell(int nItemId,List<CBlackMarketItemInfo> ltInfo, int nPage);
        public delegate void DelegateSellInfoFresh();
        public delegate void DelegateGetPageCount(EItemUsageType eType, int nSubType, int nPageCount);
        public delegate void DelegateReceiveHotItems(int nPages, int nCurrPage);

        #endregion

        #region 字段属性

        /// <summary>
        /// 黑市类型
        /// </summary>
        public enum EBlackMarketType
        {
            /// <summary>
            /// Favorite is 0, which is also the default of an unset BlackMarketTypeData, so
            /// CurrItemList returns the favorite list before any type is selected.
            /// </summary>
            Favorite,
            Hot,
            Types,
            /// <summary>
            /// Normal is an alias of Types (value 2), so comparisons and switches cannot tell the
            /// two apart.
            /// </summary>
            Normal = Types,
            /// <summary>
            /// Immortal is pinned to 4, leaving 3 unassigned. TypeList never builds an entry for
            /// it, so GetTypeIndex returns -1 for it.
            /// </summary>
            Immortal = 4,
        }

        /// <summary>
        /// 出价理由类型
        /// </summary>
        public enum EPriceReasonType
        {
            /// <summary>
            /// The server's integer reasonType is cast straight to this enum, so the order fixes
            /// the meaning: Success 0, LowPrice 1, SellOut 2, TimeOut 3, GoldLack 4, CountChanged
            /// 5, PriceChanged 6. Reordering members would remap incoming codes.
            /// </summary>
            Success,
            LowPrice,
            SellOut,
            TimeOut,
            GoldLack,
            CountChanged,
            PriceChanged,
            /// <summary>
            /// Pinned to 7. No handler in this class has a case for it, so such a reply shows no
            /// notice.
            /// </summary>
            EPriceReasonType_None = 7,
        }

        /// <summary>
        /// 上架理由类型
        /// </summary>
        public enum EBlackSellItemReasonType
        {
            /// <summary>
            /// Cast from the sell reply's reasonType: Success 0, LowPrice 1, CantSell 2, TimeError
            /// 3, PriceNotEnough 4.
            /// </summary>
            Success,
            LowPrice,
            CantSell,
            TimeError,//物品超时
            PriceNotEnough,//价格不足
        }

        /// <summary>
        /// 黑市物品信息
        /// </summary>
        public class CBlackMarketItemInfo
        {
            /// <summary>
            /// id
            /// </summary>
            public string m_strId;
            /// <summary>
            /// 当前价
            /// </summary>
            public int m_nCurrPrice;
            /// <summary>
            /// 定价和一口价
            /// </summary>
            public int m_nFixedPrice;
            /// <summary>
            /// 过期时间
            /// </summary>
            public int m_nEndTime;
            /// <summary>
            /// 是否最新
            /// </summary>
            public bool m_bIsNew;
            /// <summary>
            /// 是否最热门
            /// </summary>
            public bool m_bIsHot;
            /// <summary>
            /// 是否已竞价
            /// </summary>
            public bool m_bPricing;
            /// <summary>
            /// 是否正在出售
            /// </summary>
            public bool m_bOnSale;
            /// <summary>
            /// 关注时间
            /// </summary>
            public int m_nFavoriteTime;
            /// <summary>
            /// 加价次数
            /// </summary>
            public int m_nAddPriceTimes;
            /// <summary>
            /// 物品开始销售时间
            /// </summary>
            public long m_nBeginTime;
            /// <summary>
            /// 物品信息
            /// </summary>
            public CNormalItemInfo m_aNormalItemInfo;
            /// <summary>
            /// 装备信息
            /// </summary>
            public CEquipItemInfo m_aEquipInfo;
            /// <summary>
            /// 文物信息
            /// </summary>
            public CAntiqueItemInfo m_aAniqueIItemInfo;
            /// <summary>
            /// 妖灵部位装备信息
            /// </summary>
            public CMountPartItemInfo m_aMountPartItemInfo;
            /// <summary>
            /// 妖灵灵石装备信息
            /// </summary>
            public CMountSpiritStonePartItemInfo m_aMountSpiritStonePartItemInfo;
            /// <summary>
            /// 符信息
            /// </summary>
            public CAmuletItemInfo m_aAmuletItemInfo;
            /// <summary>
            /// 八卦镜信息
            /// </summary>
            public CEightDiagramEquipInfo m_aEightDiagramEquipInfo;
            /// <summary>
            /// 是否是我竞标的
            /// </summary>
            public bool m_bIsMySell;

            /// <summary>
            /// 获得物品信息基类
            /// </summary>
            public CItemBaseInfo BaseItemInfo
            {
                get
                {
                    // Picks the first sub-info that exists and has a positive nModelId, checked in
                    // this fixed order: normal, equipment, antique, mount part, spirit stone,
                    // amulet, eight diagram. For example, a normal info with nModelId 0 next to an
                    // equipment info with nModelId 1001 yields the equipment info. If none
                    // qualifies the result is null. OnReceiveUpdateSellNum and RemoveFromLists
                    // write nCount through this property directly.
                    if (m_aNormalItemInfo != null && m_aNormalItemInfo.nModelId > 0)
                    {
                        return m_aNormalItemInfo;
                    }
                    if (m_aEquipInfo != null && m_aEquipInfo.nModelId > 0)
                    {
                        return m_aEquipInfo;
                    }
                    if (m_aAniqueIItemInfo != null && m_aAniqueIItemInfo.nModelId > 0)
                    {
                        return m_aAniqueIItemInfo;
                    }
                    if (m_aMountPartItemInfo != null && m_aMountPartItemInfo.nModelId > 0)
                    {
                        return m_aMountPartItemInfo;
                    }
                    if (m_aMountSpiritStonePartItemInfo != null && m_aMountSpiritStonePartItemInfo.nModelId > 0)
                    {
                        return m_aMountSpiritStonePartItemInfo;
                    }
                    if (m_aAmuletItemInfo != null && m_aAmuletItemInfo.nModelId > 0)
                    {
                        return m_aAmuletItemInfo;
                    }
                    if (m_aEightDiagramEquipInfo != null && m_aEightDiagramEquipInfo.nModelId > 0)
                    {
                        return m_aEightDiagramEquipInfo;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Converts one server item record into the client entry. Only the sub-info fields
            /// present in the message are filled.
            /// </summary>
            public CBlackMarketItemInfo(BlackMarketItemInfo aInfo)
            {
                m_strId = aInfo.id;
                m_nCurrPrice = aInfo.currPrice;
                m_nFixedPrice = aInfo.fixedPrice;
                // Turns the relative remainTime into an absolute end time on the
                // CTools.TickCount()/1000 clock, which IsSellOut and FreshMySellList read back.
                // For example, remainTime 600 at a tick count of 5,000,000 gives 5000 + 600 =
                // 5600.
                m_nEndTime = aInfo.remainTime + CTools.TickCount() / 1000;
                m_bIsNew = aInfo.isNew;
                m_bIsHot = aInfo.isHot;
                m_bPricing = aInfo.pricing;
                m_nFavoriteTime = aInfo.favoriteTimes;
                m_nAddPriceTimes = aInfo.addPriceTimes;
                m_nBeginTime = aInfo.beginTime;
                // Sub-infos whose message field is null stay null, and BaseItemInfo skips them.
                if (aInfo.itemInfo != null)
                {
                    m_aNormalItemInfo = new CNormalItemInfo(aInfo.itemInfo);
                }
                if (aInfo.equipInfo != null)
                {
                    m_aEquipInfo = new CEquipItemInfo(aInfo.equipInfo);
                }
                if (aInfo.antiqueItemInfo != null)
                {
                    m_aAniqueIItemInfo = new CAntiqueItemInfo(aInfo.antiqueItemInfo);
                }
                if (aInfo.amuletInfo != null)
                {
                    m_aAmuletItemInfo = new CAmuletItemInfo(aInfo.amuletInfo);
                }
                if (aInfo.mountEquip != null)
                {
                    m_aMountPartItemInfo = new CMountPartItemInfo(aInfo.mountEquip);
                }
                if (aInfo.spiritStoneEquip != null)
                {
                    m_aMountSpiritStonePartItemInfo = new CMountSpiritStonePartItemInfo(aInfo.spiritStoneEquip);
                }
                if (aInfo.diagramEquip != null)
                {
                    m_aEightDiagramEquipInfo = new CEightDiagramEquipInfo(aInfo.diagramEquip);
                }
                // Every newly built entry starts as on sale; only UpdateData can clear the flag.
                m_bOnSale = true;
            }

            /// <summary>
            /// Applies a fresher base record only when its id matches, so passing another item's
            /// record does nothing. Only price, bidding state and on-sale state are refreshed; end
            /// time, counts and sub-infos are left alone.
            /// </summary>
            public void UpdateData(BlackMarketSaleItemBaseInfo aInfo)
            {
                if (aInfo.id == m_strId)
                {
                    m_nCurrPrice = aInfo.currPrice;
                    m_bPricing = aInfo.pricing;
                    m_bOnSale = aInfo.onSell;
                }
            }

            public bool IsSellOut
            {
                get
                {
                    // True once the stored end time is reached on the same clock used in the
                    // constructor. With end time 5600, a tick count of 5,600,000 gives 5600 - 5600
                    // = 0, so the result is true.
                    return m_nEndTime - CTools.TickCount() / 1000 <= 0;
                }
            }

            public bool IsDisplay
            {
                get
                {
                    // True only while m_nBeginTime lies strictly after the master's current server
                    // time; an equal value returns false.
                    return (m_nBeginTime - CGameMaster.Instance.CurServerTime > 0);
                }
            }
        }

        /// <summary>
        /// 我竞标的需要卖的物品信息
        /// </summary>
        public class CBlackMarketSellInfo
        {
            /// <summary>
            /// 税率
            /// </summary>
            public float m_fTaxRate;
            /// <summary>
            /// 我出售的物品页面数量
            /// </summary>
            public int m_nMySalePageCount;
            /// <summary>
            /// 关注物品界面页面数量
            /// </summary>
            public int m_nFavoritePageCount;
            /// <summary>
            /// 热销商品
            /// </summary>
            public int m_nHotPageCount;
            /// <summary>
            /// 折扣
            /// </summary>
            public float m_floTaxRateDiscount;

            /// <summary>
            /// Copies the tax rate, discount and two page counts from the sell-info reply. The hot
            /// page count is tracked separately in the outer class's m_nHotPageCount, which is
            /// filled from hot-list replies.
            /// </summary>
            public CBlackMarketSellInfo(SBlackMarketSellInfoMsg216 aMsg)
            {
                m_fTaxRate = aMsg.taxRate;
                m_nFavoritePageCount = aMsg.favoritePageCount;
                m_nMySalePageCount = aMsg.mySalePageCount;
                m_floTaxRateDiscount = aMsg.taxRateDiscount;
            }
        }

        /// <summary>
        /// Snapshot of the last GetItemList arguments, kept in AskInfo so RemoveFromLists can
        /// re-request the same page after an item runs out. nPageIndex is stored 1-based, as the
        /// caller passed it.
        /// </summary>
        public class CGetItemInfo
        {
            /// <summary>
            /// 获取的物品类型
            /// </summary>
            public EItemUsageType eItemType;
            /// <summary>
            /// 获取的物品子类
            /// </summary>
            public int nSubType;
            /// <summary>
            /// 是否按升价进行排序
            /// </summary>
            public bool bIsAsc;
            /// <summary>
            /// 最小部位
            /// </summary>
            public int nMinWeight;
            /// <summary>
            /// 最大部位
            /// </summary>
            public int nMaxWeight;
            /// <summary>
            /// 物品品质
            /// </summary>
            public int nQuality;
            /// <summary>
            /// 当前页数
            /// </summary>
            public int nPageIndex;
            /// <summary>
            /// 搜索的物品类型
            /// </summary>
            public int nNameId;
        }

        /// <summary>
        /// 黑市分类信息
        /// </summary>
        public struct BlackMarketTypeData
        {
            /// <summary>
            /// A struct, so assigning it to m_nCurrentType copies the fields; m_ltSortDatas is
            /// still the same list reference. The Favorite entry leaves m_eItemType and
            /// m_ltSortDatas at their defaults.
            /// </summary>
            public EBlackMarketType m_eBlackType;
            public EItemUsageType m_eItemType;
            public List<ItemSortData> m_ltSortDatas;
        }

        /// <summary>
        /// 功能类型
        /// </summary>
        public enum EBlackMarketFunctionType
        {
            Buy,
            Sell,
            Taobao
        }

        #endregion

        #region 方法

        #region 构造方法
        /// <summary>
        /// Set once by the constructor. It provides the network connection through Master.NetGame,
        /// notices, antique red points and the help window.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 玩法模块
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Only stores the module; no requests are sent until InitLogic runs.
        /// </summary>
        public UiBlackMarketLogic(CMoudlePlay iMoudle)
		{
            m_iMoudlePlay = iMoudle;
		}
        #endregion

        #region 资源管理

        /// <summary>
        /// 【主界面预制体】路径
        /// </summary>
        public const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarketWindow.prefab";

        /// <summary>
        /// 【左侧类型组件预制体】路径
        /// </summary>
        public const string strLeftTypePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_categoryList_model.prefab";

        /// <summary>
        /// 【输出类型组件】路径
        /// </summary>
        public const string strSubTypePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ClassifyList_model.prefab";

        /// <summary>
        /// 【物品展示组件】路径
        /// </summary>
        public const string strGoodsPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ItomListModel.prefab";

        /// <summary>
        /// 【关注列表组件】路径
        /// </summary>
        public const string strFavoritePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ConcernList_model.prefab";

        /// <summary>
        /// 【黑市背包中物品】预制体路径
        /// </summary>
        public const string strBlackMarketBackpackItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_MyItom_molde.prefab";

        /// <summary>
        /// 【买入面板】预制体路径
        /// </summary>
        public const string strBuyPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_BuyPrice_molde.prefab";

        /// <summary>
        /// 【出售面板】预制体路径
        /// </summary>
        public const string strSellPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SellPrice_molde.prefab";

        /// <summary>
        /// 【玩家出售面板】预制体路径
        /// </summary>
        public const string strOtherSellPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_OtherPlayerSell_model.prefab";
        /// <summary>
        /// 【帮助预制体路径】
        /// </summary>
        public const string strHelperPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarket_TipsWindow.prefab";

        /// <summary>
        /// 重载打开并且加载资源
        /// </summary>
        public override void Open()
        {
            // Queues the main window as a UI resource and five sub-panels as panel resources
            // before handing over to base.Open. The buy, sell, other-sell and helper prefab paths
            // are not queued here.
            AddNeedResources(strMainPath, TUiResourceType.EUi, false);
            AddNeedResources(strLeftTypePath, TUiResourceType.EPanel, false);
            AddNeedResources(strSubTypePath, TUiResourceType.EPanel, false);
            AddNeedResources(strGoodsPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strFavoritePath, TUiResourceType.EPanel, false);
            AddNeedResources(strBlackMarketBackpackItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        #endregion

        #region json数据加载

        #endregion

        #region 参数解析

        /// <summary>
        /// 黑市大类型
        /// </summary>
        public E_BlackMarketType m_eBlackMarketType=E_BlackMarketType.Buy;
        /// <summary>
        /// 默认使用销售界面
        /// </summary>
        public E_BagType   m_eBagType;
        /// <summary>
        /// 解析参数
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // Decodes the opening parameters in order. If nPara1 is above 10, it is an item id to
            // preselect, the type is forced to Buy and nPara2 is ignored. Otherwise nPara1 is the
            // market type, and nPara2 is an item id if above 1000000, else a bag type. For
            // example, (2, 3) gives type 2 and bag 3, while (5001, 0) gives Buy with item 5001
            // preselected.
            base.AnalyseParas(nPara1, nPara2);

            if (nPara1 > 10)
            {
                m_eBlackMarketType = E_BlackMarketType.Buy;
                OpenSceneSelectItemID = nPara1;
                return;
            }
            //打开目的界面
            m_eBlackMarketType = (E_BlackMarketType)nPara1;

            if (nPara2 > 1000000)
            {
                OpenSceneSelectItemID = nPara2;
                return;
            }
            m_eBagType = (E_BagType)nPara2;

            // The sprite id is read from the third parameter only on the bag-type path; the as
            // cast yields null when that parameter is not a string.
            if (Paras.Length >= 3)
            {
                OpenSceneSelectItemSpriteId = Paras[2] as string;
            }
        }

        #endregion

        #region 界面逻辑

        /// <summary>
        /// 打开界面主预制体
        /// </summary>
        public override void InitLogic()
        {
            // Callbacks are registered before OnceCallAtInit sends the initial favorite, my-sells
            // and sell-info requests, so their replies find their handlers in place.
            base.InitLogic();
            //注册消息
            InitMessageCallBack();
            OnceCallAtInit();

        }

        /// <summary>
        /// Clears AskInfo so a later purchase reply cannot re-request a page, and clears
        /// m_aCurrSell so the next OpenBlackMarketSellBoard is not ignored. The favorite, browsed
        /// and own lists are kept, so GetFavoriteList does not refetch when the window opens again.
        /// </summary>
        public override void Close()
        {
            //清空数据
            AskInfo = null;
            m_eBagType = E_BagType.None;
            OpenSceneSelectItemID = 0;
            RemoveMessageCallBack();
            //清除出售
            m_aCurrSell = null;
            m_eBlackMarketType = E_BlackMarketType.Buy;
            base.Close();
        }


        /// <summary>
        /// 我收藏的物品页数
        /// </summary>
        public int MyFavoriteGoodPageCount
        {
            get
            {
                // Once favorites are loaded, the count is computed locally. An empty list reports
                // 1 page; otherwise the result is ceil(count / 5), so 11 favorites give ceil(2.2)
                // = 3. Before any favorite reply, the server's count from SellInfo is used, or 0
                // if that is also absent.
                if (m_ltFavoriteItemList != null)
                {
                    if (m_ltFavoriteItemList.Count==0)
                    {
                        return 1;
                    }
                    // Float division followed by Ceiling rounds a partial last page up; integer
                    // division alone would drop it.
                    return (int)System.Math.Ceiling((float)m_ltFavoriteItemList.Count/(float)m_nFavoritePageCellCount);
                }
                if (m_aSellInfo != null)
                {
                    return m_aSellInfo.m_nFavoritePageCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// 当前物品列表
        /// </summary>
        public List<CBlackMarketItemInfo> ItemList
        {
            get
            {
                return m_ltItemList;
            }
        }

        /// <summary>
        /// 关注列表
        /// </summary>
        public List<CBlackMarketItemInfo> FavoriteItemList
        {
            get
            {
                return m_ltFavoriteItemList;
            }
        }

        /// <summary>
        /// 打开界面的选择ID
        /// </summary>
        public int OpenSceneSelectItemID { get; private set; }
        /// <summary>
        /// 打开界面的ID
        /// </summary>
        public string OpenSceneSelectItemSpriteId { get; private set; }

        #endregion

        #region 回调方法
        //我出售的物品
        List<CBlackMarketItemInfo> m_ltMySellItemList = null;
        /// <summary>
        /// Null until the first my-sells reply or the first successful sell creates it.
        /// </summary>
        public List<CBlackMarketItemInfo> MySellItemList
        {
            get
            {
                return m_ltMySellItemList;
            }
        }

        //竞标信息
        CBlackMarketSellInfo m_aSellInfo = null;
        /// <summary>
        /// 竞标信息
        /// </summary>
        public CBlackMarketSellInfo SellInfo
        {
            get
            {
                return m_aSellInfo;
            }
        }
        //热销商品页数
        int m_nHotPageCount=0;
        /// <summary>
        /// 热销商品页数
        /// </summary>
        public int HotPage
        {
            // Reports 1 while no hot reply has arrived or the server reported 0 pages, so paging
            // always has at least one page.
            get
            {
                if (m_nHotPageCount==0)
                {
                    return 1;
                }
                return m_nHotPageCount;
            }
        }

        /// <summary>
        /// 黑市分类列表
        /// </summary>
        public List<BlackMarketTypeData> TypeList
        {
            get
            {
                // Built once on first access and never rebuilt. SelectType and GetTypeIndex read
                // m_ltTypeList directly, so this property must be read before them.
                if (m_ltTypeList == null)
                {
                    // Index 0 is always the Favorite entry, followed by one Types entry per key of
                    // ItemSortData.ItemTypes, in that dictionary's enumeration order.
                    List<EItemUsageType> ltItemTypes = new List<EItemUsageType>(ItemSortData.ItemTypes.Keys);
                    m_ltTypeList = new List<BlackMarketTypeData>();
                    BlackMarketTypeData aTypeData = new BlackMarketTypeData();
                    aTypeData.m_eBlackType = EBlackMarketType.Favorite;
                    m_ltTypeList.Add(aTypeData);
                    for (int i = 0; i < ltItemTypes.Count; i++)
                    {
                        aTypeData = new BlackMarketTypeData();
                        aTypeData.m_eBlackType = EBlackMarketType.Types;
                        aTypeData.m_eItemType = ltItemTypes[i];
                        aTypeData.m_ltSortDatas = ItemSortData.GetBlackMarketItemSortListByType(ltItemTypes[i]);
                        m_ltTypeList.Add(aTypeData);
                    }
                }
                return m_ltTypeList;
            }
        }

        /// <summary>
        /// 初始化消息回调
        /// </summary>
        void InitMessageCallBack()
        {
          
            //获取感兴趣的物品
            ATPackage.Instance.RegistResponseCallback<SBlackMarketInterestListMsg191>(191, OnReceiveFavoriteList);
            //获取指定类型的黑市物品列表
            ATPackage.Instance.RegistResponseCallback<SBlackMarketItemListMsg193>(193, OnReceiveItemList);
            //黑市竞价结果
            ATPackage.Instance.RegistResponseCallback<SBlackMarketOfferPriceResultMsg197>(197,OnReceiveOfferPrice);
            //一口价购买结果
            ATPackage.Instance.RegistResponseCallback<SBlackMarketBuyWithFixedPriceResultMsg199>(199,OnReceiveFixedPrice);
            //竞标者请求发布竞标
            ATPackage.Instance.RegistResponseCallback<SBlackMarketSellItemResultMsg200>(200,OnReceiveSellItem);
            //添加关注
            ATPackage.Instance.RegistResponseCallback<SBlackMarketAddToFavoritesResultMsg204>(204,OnReceiveFavoriteList);
            //删除关注
            ATPackage.Instance.RegistResponseCallback<SBlackMarketRemoveFavoritesResultMsg206>(206, OnReceiveRemoveFavorite);
            //获得推荐价格
            ATPackage.Instance.RegistResponseCallback<SBlackMarketRecommendPriceMsg212>(212,OnReceiveRecommendPrice);
            //获取出售者物品列表
            ATPackage.Instance.RegistResponseCallback<SBlackMarketOthersSellMsg214>(214,OnReceiveOtherSell);
            //获取我竞标的物品
            ATPackage.Instance.RegistResponseCallback<SBlackMarketMySellsMsg215>(215,OnReceiveMySells);
            //获取卖家信息发布说明
            ATPackage.Instance.RegistResponseCallback<SBlackMarketSellInfoMsg216>(216, OnReceiveSellInfo);
            //获取交易物品信息
            ATPackage.Instance.RegistResponseCallback<SBlackMarketGetSaleItemBaseInfoMsg224>(224, OnReceiveGetSaleItem);
            //获取物品所在页数
            ATPackage.Instance.RegistResponseCallback<SBlackMarketPageCountMsg235>(235, OnReceivePageCount);
            //获取下架失败原因
            ATPackage.Instance.RegistResponseCallback<SBlackMarketWithdrawItemResultMsg263>(263, OnReceivePutDownGood);

            //热销
            ATPackage.Instance.RegistResponseCallback<SGetBlackMarketHotResultMsg309>(309, OnReceiveHotItem);
            //出售结束
            ATPackage.Instance.RegistResponseCallback<SBlackMarketSellEndMsg320>(320, OnReceiveSellEnd);
            //更新我出售的物品
            ATPackage.Instance.RegistResponseCallback<SUpdateMySaleMsg1230>(1230,OnReceiveUpdateSellNum);
        }

        /// <summary>
        /// 注销消息回调
        /// </summary>
        void RemoveMessageCallBack()
        {

            // Each line mirrors one registration in InitMessageCallBack with the same id, message
            // type and handler. A new registration needs a matching line here, or its handler
            // stays attached after Close.
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketInterestListMsg191>(191, OnReceiveFavoriteList);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketItemListMsg193>(193, OnReceiveItemList);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketOfferPriceResultMsg197>(197, OnReceiveOfferPrice);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketBuyWithFixedPriceResultMsg199>(199, OnReceiveFixedPrice);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketSellItemResultMsg200>(200, OnReceiveSellItem);
            // Message 204 maps to the OnReceiveFavoriteList overload that takes the
            // add-to-favorites result; message 191 uses the overload that takes the full list.
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketAddToFavoritesResultMsg204>(204, OnReceiveFavoriteList);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketRemoveFavoritesResultMsg206>(206, OnReceiveRemoveFavorite);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketRecommendPriceMsg212>(212, OnReceiveRecommendPrice);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketOthersSellMsg214>(214, OnReceiveOtherSell);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketMySellsMsg215>(215, OnReceiveMySells);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketSellInfoMsg216>(216, OnReceiveSellInfo);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketGetSaleItemBaseInfoMsg224>(224, OnReceiveGetSaleItem);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketPageCountMsg235>(235, OnReceivePageCount);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketWithdrawItemResultMsg263>(263, OnReceivePutDownGood);
            ATPackage.Instance.UnregistResponseCallBack<SGetBlackMarketHotResultMsg309>(309, OnReceiveHotItem);
            ATPackage.Instance.UnregistResponseCallBack<SBlackMarketSellEndMsg320>(320, OnReceiveSellEnd);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateMySaleMsg1230>(1230, OnReceiveUpdateSellNum);
        }

        void OnReceiveUpdateSellNum(SUpdateMySaleMsg1230 _msg)
        {
            // Sets the remaining count on the first own listing with the reply's id. The event is
            // raised even when no id matched, as long as the list exists.
            if (m_ltMySellItemList != null)
            {
                for (int i = 0; i < m_ltMySellItemList.Count; i++)
                {
                    if (m_ltMySellItemList[i] != null && m_ltMySellItemList[i].m_strId == _msg.id)
                    {
                        m_ltMySellItemList[i].BaseItemInfo.nCount = _msg.num;
                        break;
                    }
                }
                if (EventMySellItemFresh != null)
                {
                    EventMySellItemFresh();
                }
            }
        }

        /// <summary>
        /// 收到发布结束
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveSellEnd(SBlackMarketSellEndMsg320 aGameData)
        {
            // Removes every own listing with the ended id; the browsed and favorite lists are not
            // touched here.
            if (m_ltMySellItemList != null)
            {
                for (int i = 0; i < m_ltMySellItemList.Count; i++)
                {
                    if (m_ltMySellItemList[i] != null && m_ltMySellItemList[i].m_strId == aGameData.id)
                    {
                        m_ltMySellItemList.RemoveAt(i);
                        // Stepping i back makes the loop revisit the slot that RemoveAt just
                        // shifted into. For ids [a, b, b] and id b, it removes index 1, then finds
                        // and removes the second b as well.
                        --i;
                    }
                }
            }
            // Raised even when the own list was never loaded.
            if (EventMySellItemFresh != null)
            {
                EventMySellItemFresh();
            }
        }

        /// <summary>
        /// 收到热销物品
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveHotItem(SGetBlackMarketHotResultMsg309 aGameData)
        {
            // Hot items replace the same list used by normal browsing, so CurrItemList shows them
            // for any non-Favorite type.
            if (m_ltItemList == null)
            {
                m_ltItemList = new List<CBlackMarketItemInfo>();
            }
            m_ltItemList.Clear();
            for (int i = 0; i < aGameData.infos.Count; i++)
            {
                CBlackMarketItemInfo aInfo = new CBlackMarketItemInfo(aGameData.infos[i]);
                m_ltItemList.Add(aInfo);
                if (m_ltFavoriteItemList != null)
                {
                    for (int j = 0; j < m_ltFavoriteItemList.Count; j++)
                    {
                        if (m_ltFavoriteItemList[j] != null && m_ltFavoriteItemList[j].m_strId == aInfo.m_strId)
                        {
                            // Favorite and cache entries with the same id are swapped for the new
                            // object. Afterwards the lists share one instance per id, so in-place
                            // changes made through one list show in the others.
                            m_ltFavoriteItemList[j] = aInfo;
                        }
                    }
                }
                if (m_ltFavoriteCacheItemList != null)
                {
                    for (int k = 0; k < m_ltFavoriteCacheItemList.Count; k++)
                    {
                        if (m_ltFavoriteCacheItemList[k] != null && m_ltFavoriteCacheItemList[k].m_strId == aInfo.m_strId)
                        {
                            m_ltFavoriteCacheItemList[k] = aInfo;
                        }
                    }
                }
            }
            // Newly built entries start with m_bIsMySell false, so the flags must be recomputed
            // after the rebuild.
            SetOnSaleItemIsMySellFlag();
            // Stored before the event so handlers reading HotPage get the new count.
            m_nHotPageCount = aGameData.pageCount;
            if (EventReceiveHotItems != null)
            {
                EventReceiveHotItems(aGameData.pageCount, aGameData.pageIndex);
            }
        }

        /// <summary>
        /// 收到下架结果信息
        /// </summary>
        void OnReceivePutDownGood(SBlackMarketWithdrawItemResultMsg263 _GameData)
        {
            // A result of 0 is treated as an accepted withdrawal: the first entry with that id is
            // removed from the own, favorite and cache lists. The browsed list is left for the
            // next page fetch.
            if (_GameData.result == 0)
            {
                if (m_ltMySellItemList != null)
                {
                    for (int i = 0; i < m_ltMySellItemList.Count; i++)
                    {
                        if (m_ltMySellItemList[i] != null && m_ltMySellItemList[i].m_strId == _GameData.id)
                        {
                            m_ltMySellItemList.RemoveAt(i);
                            break;
                        }
                    }
                }
                if (m_ltFavoriteItemList != null)
                {
                    for (int i = 0; i < m_ltFavoriteItemList.Count; i++)
                    {
                        if (m_ltFavoriteItemList[i] != null && m_ltFavoriteItemList[i].m_strId == _GameData.id)
                        {
                            m_ltFavoriteItemList.RemoveAt(i);
                            break;
                        }
                    }
                }
                if (m_ltFavoriteCacheItemList != null)
                {
                    for (int i = 0; i < m_ltFavoriteCacheItemList.Count; i++)
                    {
                        if (m_ltFavoriteCacheItemList[i] != null && m_ltFavoriteCacheItemList[i].m_strId == _GameData.id)
                        {
                            m_ltFavoriteCacheItemList.RemoveAt(i);
                            break;
                        }
                    }
                }
                SetOnSaleItemIsMySellFlag();
                if (EventMySellItemFresh != null)
                {
                    EventMySellItemFresh();
                }
                if (EventPutDownResult != null)
                {
                    EventPutDownResult();
                }
            }
            else
            {
                // Any non-zero result only shows a notice; no list changes and no events are
                // raised.
                MoudlePlay.ShowNotice(90090418, 0);
            }
        }

        /// <summary>
        /// 收到页数信息
        /// </summary>
        void OnReceivePageCount(SBlackMarketPageCountMsg235 _GameData)
        {
            if (EventGetPageCount != null)
            {
                // The integer itemType from the server is cast to EItemUsageType for listeners.
                EventGetPageCount((EItemUsageType)_GameData.itemType, _GameData.subType, _GameData.pageCount);
            }
        }

        /// <summary>
        /// 收到交易物品信息
        /// </summary>
        /// <returns></returns>
        void OnReceiveGetSaleItem(SBlackMarketGetSaleItemBaseInfoMsg224 aGameData)
        {
            // Indexes the reply by id, so a later duplicate id overwrites an earlier one. Each
            // cached list is then patched from this index.
            MELRATRADictionary<string, BlackMarketSaleItemBaseInfo> dictCurrInfo = new MELRATRADictionary<string, BlackMarketSaleItemBaseInfo>();
            if (aGameData.itemInfos != null)
            {
                for (int i = 0; i < aGameData.itemInfos.Count; i++)
                {
                    if (aGameData.itemInfos[i] != null)
                    {
                        dictCurrInfo[aGameData.itemInfos[i].id] = aGameData.itemInfos[i];
                    }
                }
                if (m_ltItemList != null)
                {
                    // The walk runs backwards so RemoveAt only shifts entries already visited.
                    // Entries the server now reports as not on sale are dropped; entries absent
                    // from the reply are left unchanged.
                    for (int i = m_ltItemList.Count - 1; i >= 0; i--)
                    {
                        if (m_ltItemList[i] != null && dictCurrInfo.ContainsKey(m_ltItemList[i].m_strId))
                        {
                            m_ltItemList[i].UpdateData(dictCurrInfo[m_ltItemList[i].m_strId]);
                            if (!m_ltItemList[i].m_bOnSale)
                            {
                                m_ltItemList.RemoveAt(i);
                            }
                        }
                    }
                }
                if (m_ltFavoriteItemList != null)
                {
                    for (int i = m_ltFavoriteItemList.Count - 1; i >= 0; i--)
                    {
                        if (m_ltFavoriteItemList[i] != null && dictCurrInfo.ContainsKey(m_ltFavoriteItemList[i].m_strId))
                        {
                            m_ltFavoriteItemList[i].UpdateData(dictCurrInfo[m_ltFavoriteItemList[i].m_strId]);
                            if (!m_ltFavoriteItemList[i].m_bOnSale)
                            {
                                m_ltFavoriteItemList.RemoveAt(i);
                            }
                        }
                    }
                }
                if (m_ltFavoriteCacheItemList != null)
                {
                    for (int i = m_ltFavoriteCacheItemList.Count - 1; i >= 0; i--)
                    {
                        if (m_ltFavoriteCacheItemList[i] != null && dictCurrInfo.ContainsKey(m_ltFavoriteCacheItemList[i].m_strId))
                        {
                            m_ltFavoriteCacheItemList[i].UpdateData(dictCurrInfo[m_ltFavoriteCacheItemList[i].m_strId]);
                            if (!m_ltFavoriteCacheItemList[i].m_bOnSale)
                            {
                                m_ltFavoriteCacheItemList.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            // Only EventItemFresh is raised, even when just the favorite list changed. It is
            // raised even when the reply carried no items.
            if (EventItemFresh != null)
            {
                EventItemFresh();
            }
        }

        /// <summary>
        /// 收到售卖物品信息
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveSellInfo(SBlackMarketSellInfoMsg216 aGameData)
        {
            // Replaces the whole sell-info object rather than patching it.
            m_aSellInfo = new CBlackMarketSellInfo(aGameData);
            if (EventSellInfoFresh != null)
            {
                EventSellInfoFresh();
            }
        }

        /// <summary>
        /// 收到我竞标的物品信息
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveMySells(SBlackMarketMySellsMsg215 aGameData)
        {
            // A full reply rebuilds the own listings. Each entry is marked as mine directly, and
            // the other lists are then re-flagged against the new contents.
            if (m_ltMySellItemList == null)
            {
                m_ltMySellItemList = new List<CBlackMarketItemInfo>();
            }
            m_ltMySellItemList.Clear();
            if (aGameData.items != null)
            {
                for (int i = 0; i < aGameData.items.Count; i++)
                {
                    CBlackMarketItemInfo aInfo = new CBlackMarketItemInfo(aGameData.items[i]);
                    aInfo.m_bIsMySell = true;
                    m_ltMySellItemList.Add(aInfo);
                }
            }
            SetOnSaleItemIsMySellFlag();
            if (EventMySellItemFresh != null)
            {
                EventMySellItemFresh();
            }
        }

        /// <summary>
        /// 收到出售者物品信息
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveOtherSell(SBlackMarketOthersSellMsg214 aGameData)
        {
            // These entries are built fresh for the event and not cached, so their m_bIsMySell
            // stays false.
            List<CBlackMarketItemInfo> ltInfo = new List<CBlackMarketItemInfo>();
            if (aGameData.items != null)
            {
                for (int i = 0; i < aGameData.items.Count; i++)
                {
                    ltInfo.Add(new CBlackMarketItemInfo(aGameData.items[i]));
                }
            }
            if (EventOtherSell != null)
            {
                EventOtherSell(aGameData.itemModelId, ltInfo, aGameData.pageIndex);
            }
        }

        /// <summary>
        /// 收到推荐价格数据
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveRecommendPrice(SBlackMarketRecommendPriceMsg212 aGameData)
        {
            // The reply is matched by model id to a pending sell first, then to a pending resell,
            // and at most one panel opens per reply. If both are pending for model 3001, the sell
            // panel opens and the resell stays pending until another reply arrives.
            if (m_aCurrSell != null && aGameData.itemModelId == m_aCurrSell.nModelId)
            {
                OpenBlackMarketSellItem(aGameData.recommendPrice);
            }
            else if (m_aResellInfo != null && m_aResellInfo.BaseItemInfo != null && m_aResellInfo.BaseItemInfo.nModelId == aGameData.itemModelId)
            {
                OpenBlackMarketReSellPanel(aGameData.recommendPrice);
            }
            if (EventRecommendPrice != null)
            {
                EventRecommendPrice(aGameData.itemModelId, aGameData.recommendPrice);
            }
        }

        /// <summary>
        /// 获得移除关注信息
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveRemoveFavorite(SBlackMarketRemoveFavoritesResultMsg206 aGameData)
        {
            // Nothing changes on failure. On success, the first favorite with the id is removed.
            // Its favorite count is decremented first, which stays visible wherever the same
            // instance is still held, such as the browsed list after a rebuild.
            if (aGameData.success)
            {
                if (m_ltFavoriteItemList != null)
                {
                    for (int i = 0; i < m_ltFavoriteItemList.Count; i++)
                    {
                        if (m_ltFavoriteItemList[i].m_strId == aGameData.id)
                        {
                            m_ltFavoriteItemList[i].m_nFavoriteTime--;
                            m_ltFavoriteItemList.RemoveAt(i);
                            break;
                        }
                    }
                }
                SetOnSaleItemIsMySellFlag();
                if (EventFavoriteItemFresh != null)
                {
                    EventFavoriteItemFresh();
                }
            }
        }

        /// <summary>
        /// 获得关注信息
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveFavoriteList(SBlackMarketAddToFavoritesResultMsg204 aGameData)
        {
            // Moves the cached entry carrying the reply's id into the favorites, then re-flags the
            // lists.
            AddToFavoriteListAndRemoveCache(aGameData.id, true);
            SetOnSaleItemIsMySellFlag();
        }

        /// <summary>
        /// 把本地缓存的关注物品加入关注列表并移出缓存
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="bNeedAdd"></param>
        void AddToFavoriteListAndRemoveCache(string strId, bool bNeedAdd)
        {
            // Finds the first cache entry with the id. When bNeedAdd is set, it increments the
            // entry's favorite count and appends it to the favorites; the entry leaves the cache
            // either way. Appending expects m_ltFavoriteItemList to exist, which the 191 reply
            // requested at init provides.
            if (m_ltFavoriteCacheItemList != null)
            {
                for (int i = 0; i < m_ltFavoriteCacheItemList.Count; i++)
                {
                    if (m_ltFavoriteCacheItemList[i] != null && m_ltFavoriteCacheItemList[i].m_strId == strId)
                    {
                        if (bNeedAdd)
                        {
                            m_ltFavoriteCacheItemList[i].m_nFavoriteTime++;
                            m_ltFavoriteItemList.Add(m_ltFavoriteCacheItemList[i]);
                        }
                        m_ltFavoriteCacheItemList.RemoveAt(i);
                        break;
                    }
                }
            }
            // Raised whenever bNeedAdd is set, even if no cache entry matched.
            if (bNeedAdd && EventFavoriteItemFresh != null)
            {
                EventFavoriteItemFresh();
            }
        }
        
        /// <summary>
        /// 上架物品
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveSellItem(SBlackMarketSellItemResultMsg200 aGameData)
        {
            // On success, any own listing with the same id is replaced by a fresh entry appended
            // at the end, which covers resells of an existing listing.
            CBlackMarketItemInfo aInfo = null;
            if (aGameData.success)
            {
                if (m_ltMySellItemList==null)
                {
                    m_ltMySellItemList = new List<CBlackMarketItemInfo>();
                }
                for (int i = 0; i < m_ltMySellItemList.Count; i++)
                {
                    if (m_ltMySellItemList[i] != null && m_ltMySellItemList[i].m_strId == aGameData.item.id)
                    {
                        m_ltMySellItemList.RemoveAt(i);
                        break;
                    }
                }
                aInfo = new CBlackMarketItemInfo(aGameData.item);
                aInfo.m_bIsMySell = true;
                m_ltMySellItemList.Add(aInfo);
                SetOnSaleItemIsMySellFlag();
                if (EventMySellItemFresh != null)
                {
                    EventMySellItemFresh();
                }
            }
            // The reason notice is chosen regardless of success. Success and unknown codes show
            // nothing.
            switch ((EBlackSellItemReasonType)aGameData.reasonType)
            {
                case EBlackSellItemReasonType.LowPrice:
                    MoudlePlay.ShowNotice(90090425, 0);
                    break;
                case EBlackSellItemReasonType.CantSell:
                    MoudlePlay.ShowNotice(90090426, 0);
                    break;
                case EBlackSellItemReasonType.TimeError:
                    MoudlePlay.ShowNotice(90090427, 0);
                    break;//物品超时
                case EBlackSellItemReasonType.PriceNotEnough:
                    MoudlePlay.ShowNotice(90090428, 0);
                    break;//价格不足
                case EBlackSellItemReasonType.Success:
                    break;//成功
            }
            if (EventSellItemResult != null)
            {
                EventSellItemResult((EBlackSellItemReasonType)aGameData.reasonType, aInfo);
            }
            // The antique red point is cleared whenever the reply carries antique info, whether or
            // not the sell succeeded.
            if (m_iMoudlePlay != null && aGameData.item!=null && aGameData.item.antiqueItemInfo!=null)
            {
                m_iMoudlePlay.LogicAntique.RemoveRedPointById(aGameData.item.antiqueItemInfo.antiqueId);
            }
        }

        /// <summary>
        /// 固定价格回调
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveFixedPrice(SBlackMarketBuyWithFixedPriceResultMsg199 aGameData)
        {
            // Each known reason shows its own notice. Success formats the purchase price into its
            // text, and GoldLack also opens the gold exchange or recharge flow for currPrice.
            switch ((EPriceReasonType)aGameData.reasonType)
            {
                case EPriceReasonType.Success:
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90090419, aGameData.currPrice), 0, true, false);
                    break;
                case EPriceReasonType.LowPrice:
                    MoudlePlay.ShowNotice(90090420, 0);
                    break;
                case EPriceReasonType.SellOut:
                    MoudlePlay.ShowNotice(90090421, 0);
                    break;
                case EPriceReasonType.TimeOut:
                    MoudlePlay.ShowNotice(90090422, 0);
                    break;
                case EPriceReasonType.GoldLack:
                    MoudlePlay.ShowNotice(90090214, 0);
                    MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold,aGameData.currPrice,false);
                    break;
                case EPriceReasonType.CountChanged:
                    MoudlePlay.ShowNotice(90098423, 0);
                    break;
                case EPriceReasonType.PriceChanged:
                    MoudlePlay.ShowNotice(90095659, 0);
                    break;
            }
            if (EventBuyFixedPriceResult != null)
            {
                EventBuyFixedPriceResult(aGameData.id, aGameData.success, (EPriceReasonType)aGameData.reasonType, aGameData.currPrice);
            }
            if (aGameData.success)
            {
                // surplus is the quantity still on sale after the purchase, and it decides whether
                // entries are removed or only recounted.
                RemoveFromLists(aGameData.id, aGameData.surplus);
            }
        }

        /// <summary>
        /// If _leftcount is zero or less, the browsed entry is removed and, when AskInfo exists,
        /// the same page is re-requested. A positive count only updates the browsed entry's count.
        /// For example, buying 2 of 5 with surplus 3 sets nCount to 3, while surplus 0 removes the
        /// entry and reloads the page.
        /// </summary>
        void RemoveFromLists(string strId, int _leftcount)
        {
            if (m_ltItemList != null)
            {
                for (int i = 0; i < m_ltItemList.Count; i++)
                {
                    if (m_ltItemList[i] != null && m_ltItemList[i].m_strId == strId)
                    {
                        if (_leftcount <= 0)
                        {
                            m_ltItemList.RemoveAt(i);
                            if (AskInfo != null)
                            {
                                // AskInfo holds the 1-based page, and GetItemList subtracts one
                                // again, so exactly the same page is fetched.
                                GetItemList(AskInfo.eItemType, AskInfo.nSubType, AskInfo.bIsAsc, AskInfo.nMinWeight, AskInfo.nMaxWeight, AskInfo.nQuality, AskInfo.nPageIndex, AskInfo.nNameId);
                            }
                        }
                        else
                        {
                            m_ltItemList[i].BaseItemInfo.nCount = _leftcount;
                        }
                        if (EventItemFresh != null)
                        {
                            EventItemFresh();
                        }
                        break;
                    }
                }
            }
            // Favorite and cache entries are pruned only when nothing is left, and each list's
            // event fires only when a match was found.
            if (_leftcount <= 0 && m_ltFavoriteItemList != null)
            {
                for (int i = 0; i < m_ltFavoriteItemList.Count; i++)
                {
                    if (m_ltFavoriteItemList[i] != null && m_ltFavoriteItemList[i].m_strId == strId)
                    {
                        m_ltFavoriteItemList.RemoveAt(i);
                        if (EventFavoriteItemFresh != null)
                        {
                            EventFavoriteItemFresh();
                        }
                        break;
                    }
                }
            }
            if (_leftcount <= 0 && m_ltFavoriteCacheItemList != null)
            {
                for(int i=0;i< m_ltFavoriteCacheItemList.Count;i++)
                {
                    if(m_ltFavoriteCacheItemList[i] != null && m_ltFavoriteCacheItemList[i].m_strId==strId)
                    {
                        m_ltFavoriteCacheItemList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 竞价的服务器回复
        /// </summary>
        void OnReceiveOfferPrice(SBlackMarketOfferPriceResultMsg197 aGameData)
        {
            // -1 marks that the id was not found in the browsed list.
            int nAddTimes = -1;
            if (m_ltItemList != null)
            {
                for (int i = 0; i < m_ltItemList.Count; i++)
                {
                    if (m_ltItemList[i].m_strId == aGameData.id)
                    {
                        m_ltItemList[i].m_nCurrPrice = aGameData.currPrice;
                        m_ltItemList[i].m_bPricing = aGameData.success;
                        // The price and bidding flag always follow the reply, but the bid count
                        // only increments on success. The resulting count is kept for the
                        // favorites pass.
                        nAddTimes = aGameData.success ? ++m_ltItemList[i].m_nAddPriceTimes : m_ltItemList[i].m_nAddPriceTimes;
                        break;
                    }
                }
            }
            if (m_ltFavoriteItemList != null)
            {
                for (int i = 0; i < m_ltFavoriteItemList.Count; i++)
                {
                    if (m_ltFavoriteItemList[i].m_strId == aGameData.id)
                    {
                        m_ltFavoriteItemList[i].m_nCurrPrice = aGameData.currPrice;
                        m_ltFavoriteItemList[i].m_bPricing = aGameData.success;
                        // The two lists may hold the same instance after a list rebuild, so
                        // incrementing both would count one bid twice. Copying the count avoids
                        // that: with 2 bids before, a success yields 3 in both, not 4. The
                        // favorites increment on their own only when the browsed list had no
                        // match.
                        if (nAddTimes < 0)
                        {
                            if (aGameData.success)
                            {
                                m_ltFavoriteItemList[i].m_nAddPriceTimes++;
                            }
                        }
                        else
                        {
                            m_ltFavoriteItemList[i].m_nAddPriceTimes = nAddTimes;
                        }
                        break;
                    }
                }
            }
            if (EventItemFresh != null)
            {
                EventItemFresh();
            }
            // CountChanged and PriceChanged have no case here, so they show no notice on a bid
            // reply.
            switch ((EPriceReasonType)aGameData.reasonType)
            {
                case EPriceReasonType.Success:
                    MoudlePlay.ShowNotice(90090423,0);
                    break;
                case EPriceReasonType.LowPrice:
                    MoudlePlay.ShowNotice(90090420, 0);
                    break;
                case EPriceReasonType.SellOut:
                    MoudlePlay.ShowNotice(90090421, 0);
                    // A sold-out item is purged from all lists, as RemoveFromLists does with zero
                    // left, only when it is among the favorites.
                    if (IsItemInFavoriteList(aGameData.id))
                    {
                        RemoveFromLists(aGameData.id,0);
                    }
                    break;
                case EPriceReasonType.TimeOut:
                    MoudlePlay.ShowNotice(90090422, 0);
                    break;
                case EPriceReasonType.GoldLack:
                    MoudlePlay.ShowNotice(90090214, 0);
                    break;
            }
            if (EventOfferPriceResult != null)
            {
                EventOfferPriceResult(aGameData.id, aGameData.success, (EPriceReasonType)aGameData.reasonType, aGameData.currPrice);
            }
        }

        /// <summary>
        /// 拉取到黑市物品数据
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveItemList(SBlackMarketItemListMsg193 aGameData)
        {
            // A full page reply replaces the browsed list and re-points matching favorite and
            // cache entries to the new objects, as the hot-list handler does.
            if (m_ltItemList == null)
            {
                m_ltItemList = new List<CBlackMarketItemInfo>();
            }
            m_ltItemList.Clear();
            for (int i = 0; i < aGameData.itemInfos.Count; i++)
            {
                CBlackMarketItemInfo aInfo = new CBlackMarketItemInfo(aGameData.itemInfos[i]);
                m_ltItemList.Add(aInfo);
                if (m_ltFavoriteItemList != null)
                {
                    for (int j = 0; j < m_ltFavoriteItemList.Count; j++)
                    {
                        if (m_ltFavoriteItemList[j] != null && m_ltFavoriteItemList[j].m_strId == aInfo.m_strId)
                        {
                            m_ltFavoriteItemList[j] = aInfo;
                        }
                    }
                }
                if (m_ltFavoriteCacheItemList != null)
                {
                    for (int j = 0; j < m_ltFavoriteCacheItemList.Count; j++)
                    {
                        if (m_ltFavoriteCacheItemList[j] != null && m_ltFavoriteCacheItemList[j].m_strId == aInfo.m_strId)
                        {
                            m_ltFavoriteCacheItemList[j] = aInfo;
                        }
                    }
                }
            }
            SetOnSaleItemIsMySellFlag();
            if (EventItemFresh != null)
            {
                EventItemFresh();
            }
        }

        /// <summary>
        /// 拉取到关注物品数据
        /// </summary>
        /// <param name="aGameData"></param>
        void OnReceiveFavoriteList(SBlackMarketInterestListMsg191 aGameData)
        {
            // A full favorite reply rebuilds the list; the pending cache is untouched.
            // EventItemFresh is raised here rather than EventFavoriteItemFresh.
            if (m_ltFavoriteItemList == null)
            {
                m_ltFavoriteItemList=new List<CBlackMarketItemInfo>();
            }
            m_ltFavoriteItemList.Clear();
            for (int i = 0; i < aGameData.itemInfos.Count; i++)
            {
                m_ltFavoriteItemList.Add(new CBlackMarketItemInfo(aGameData.itemInfos[i]));
            }
            SetOnSaleItemIsMySellFlag();
            if (EventItemFresh != null)
            {
                EventItemFresh();
            }
        }

        #endregion

        #region CGet数据发送
        /// <summary>
        /// 获取交易物品信息
        /// </summary>
        /// <param name="arrIds"></param>
        public void GetSaleItemBaseInfo(string[] arrIds)
        {
            // Asks for the current base state of the given ids; OnReceiveGetSaleItem applies the
            // reply.
            CGetBlackMarketGetSaleItemBaseInfoMsg223 aSend = new CGetBlackMarketGetSaleItemBaseInfoMsg223();
            aSend.ids.AddRange(arrIds);
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame);
        }

        public void GetSaleItemBaseInfo(string arrIds)
        {
            // Wraps a single id so both overloads send the same request.
            string[] strs = new string[1];
            strs[0] = arrIds;
            GetSaleItemBaseInfo(strs);
        }

        /// <summary>
        /// 获取物品所在页数
        /// </summary>
        public void GetPageCount(EItemUsageType eType, int nSubType, int _minweight, int _maxweight, int _quality, int _nameid, E_BlackMarketType _type)
        {
            // Weight bounds are sent only for equipment and quality only for other types; unset
            // fields keep the message defaults. The reply reaches listeners through
            // EventGetPageCount.
            CGetBlackMarketPageCountMsg234 aSend = new CGetBlackMarketPageCountMsg234();
            aSend.itemType = (int)eType;
            aSend.subType = nSubType;
            if (eType == EItemUsageType.E_Equip)
            {
                aSend.weightMin = _minweight;
                aSend.weightMax = _maxweight;
            }
            else
            {
                aSend.quality = _quality;
            }
            aSend.nameId = _nameid;
            aSend.type = (int)_type;
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 搜索物品
        /// </summary>
        /// <param name="nId"></param>
        public void FindItem(int nId)
        {
            // The id is stored before sending so CurrFindingItem resolves right away.
            m_nCurrFindingItem = nId;
            CBlackMarketSearchItemMsg250 aSend = new CBlackMarketSearchItemMsg250();
            aSend.nameId = nId;
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 下架物品
        /// </summary>
        /// <param name="strId"></param>
        public void PutDownGood(string strId)
        {
            CBlackMarketWithdrawItemMsg262 aSend = new CBlackMarketWithdrawItemMsg262();
            aSend.id = strId;
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 获取热销物品
        /// </summary>
        /// <param name="nPage"></param>
        public void GetHotList(int nPage)
        {
            CGetBlackMarketHotItemMsg308 aSend = new CGetBlackMarketHotItemMsg308();
            // The page index is sent as given, whereas GetItemList converts its 1-based page to
            // 0-based.
            aSend.pageIndex = nPage;
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 发送获取感兴趣的物品数据
        /// </summary>
        public void GetFavoriteList()
        {
            // Sends only while favorites have never been loaded. Once a 191 reply creates the
            // list, even an empty one, later calls do nothing.
            if (m_ltFavoriteItemList==null)
            {
                ATPackage.Instance.SendToServer(new CGetBlackMarketInterestListMsg190(), MoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// 发送获取指定黑市物品
        /// </summary>
        /// <param name="eItemType"></param>
        /// <param name="nSubType"></param>
        /// <param name="bIsAsc"></param>
        /// <param name="nMinWeight"></param>
        /// <param name="nMaxWeight"></param>
        /// <param name="nQuality"></param>
        /// <param name="nPageIndex">页数 1 开始</param>
        /// <param name="nNameId"></param>
        public void GetItemList(EItemUsageType eItemType, int nSubType, bool bIsAsc, int nMinWeight, int nMaxWeight, int nQuality, int nPageIndex,int nNameId)
        {
            CGetBlackMarketItemListMsg192 aSend = new CGetBlackMarketItemListMsg192();
            aSend.itemType = (int)eItemType;
            aSend.itemSubType = nSubType;
            aSend.orderByPriceASC = bIsAsc;
            // Pages are 1-based for callers and 0-based on the wire, so page 1 is sent as 0.
            aSend.pageIndex=nPageIndex-1;
            // Weight bounds go out only when both are non-negative; quality and name id only when
            // positive. Passing -1 or 0 leaves those fields at the message defaults.
            if (nMaxWeight >= 0 && nMinWeight >= 0)
            {
                aSend.maxWeight = nMaxWeight;
                aSend.minWeight = nMinWeight;
            }
            if (nQuality > 0)
            {
                aSend.quality = nQuality;
            }
            if (nNameId > 0)
            {
                aSend.nameId = nNameId;
            }
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
            // The raw arguments, including the 1-based page, are recorded after sending so
            // RemoveFromLists can repeat this exact request.
            if (AskInfo == null)
            {
                AskInfo = new CGetItemInfo();
            }
            AskInfo.eItemType = eItemType;
            AskInfo.nSubType = nSubType;
            AskInfo.bIsAsc = bIsAsc;
            AskInfo.nPageIndex = nPageIndex;
            AskInfo.nMaxWeight = nMaxWeight;
            AskInfo.nMinWeight = nMinWeight;
            AskInfo.nQuality = nQuality;
            AskInfo.nNameId = nNameId;
        }

        /// <summary>
        /// 获取当前交易的推荐价格
        /// </summary>
        /// <param name="nId"></param>
        public void GetRecommendPrice(int nId)
        {
            // The reply goes to OnReceiveRecommendPrice, which also opens any pending sell or
            // resell panel.
            CGetRecommendedPriceMsg194 aSend = new CGetRecommendedPriceMsg194();
            aSend.itemModelId = nId;
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 上架物品
        /// </summary>
        public void SellItem(int nId,string strEquipId,int nNum,int nStartPrice,bool _bReSell,string _resellid)
        {
            CBlackMarketSellItemMsg195 aSend = new CBlackMarketSellItemMsg195();
            // A null equipment id is sent as an empty string. The resale id is attached only when
            // _bReSell is set and is ignored otherwise.
            if (strEquipId!=null)
            {
                aSend.equipId = strEquipId;
            }
            else
            {
                aSend.equipId = "";
            }
            aSend.itemModelId=nId;
            aSend.num = nNum;
            aSend.currPrice=nStartPrice;
            aSend.resale = _bReSell;
            if (_bReSell)
            {
                aSend.id = _resellid;
            }
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 获取出售者物品
        /// </summary>
        /// <param name="nId"></param>
        /// <param name="nIndex"></param>
        public void GetOthersSell(int nId,int nIndex)
        {
            // The page index is passed through unchanged; the reply comes back as EventOtherSell.
            CBlackMarketGetOthersSellMsg201 aSend = new CBlackMarketGetOthersSellMsg201();
            aSend.itemModelId=nId;
            aSend.pageIndex=nIndex;
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 获取我竞标的物品
        /// </summary>
        public void GetMySell()
        {
            ATPackage.Instance.SendToServer(new CBlackMarketGetMySellsMsg202(), m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 添加关注
        /// </summary>
        /// <param name="strId"></param>
        public void AddToFavorite(string strId)
        {
            // The entry is cached before sending so the add reply can move it into the favorites.
            // An id missing from the browsed list is not cached, and the reply then adds nothing.
            CBlackMarketAddToFavoritesMsg203 aSend = new CBlackMarketAddToFavoritesMsg203();
            aSend.id=strId;
            AddToFavoriteCacheList(strId);
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
        }

        void AddToFavoriteCacheList(string strId)
        {
            // Caches the first browsed entry with the id, unless that same object is already
            // cached or an entry with the same id is already a favorite.
            if (m_ltItemList != null)
            {
                for (int i = 0; i < m_ltItemList.Count; i++)
                {
                    if (m_ltItemList[i].m_strId == strId)
                    {
                        if (m_ltFavoriteCacheItemList == null)
                        {
                            m_ltFavoriteCacheItemList = new List<CBlackMarketItemInfo>();
                        }
                        if (m_ltFavoriteCacheItemList.Contains(m_ltItemList[i]) || IsItemInFavoriteList(m_ltItemList[i]))
                        {
                            break;
                        }
                        m_ltFavoriteCacheItemList.Add(m_ltItemList[i]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 移除关注
        /// </summary>
        /// <param name="strId"></param>
        public void RemoveFavorite(string strId)
        {
            // Nothing is removed locally until the success reply reaches OnReceiveRemoveFavorite.
            CBlackMarketRemoveFavoritesMsg205 aSend = new CBlackMarketRemoveFavoritesMsg205();
            aSend.id=strId;
            ATPackage.Instance.SendToServer(aSend, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 获取售卖信息
        /// </summary>
        public void GetSellInfo()
        {
            ATPackage.Instance.SendToServer(new CGetBlackMarketSellInfoMsg213(), m_iMoudlePlay.Master.NetGame);
        }

        //记录即将请求的物品
        CGetItemInfo AskInfo = null;


        #endregion

        #region Cmy

        /// <summary>
        /// 最大出售物品数量
        /// </summary>
        public int MaxSellCount
        {
            // Read from the game config on every access, not cached.
            get
            {
                return GameConfigData.Get().saleceiling;
            }
        }

        /// <summary>
        /// 黑市功能类型
        /// </summary>
        EBlackMarketFunctionType m_currFuncType;


        /// <summary>
        /// 黑市战术类型
        /// </summary>
        List<BlackMarketTypeData> m_ltTypeList;

        /// <summary>
        /// 当前选择的类型
        /// </summary>
        int m_nCurrentIndex = -1;

        /// <summary>
        /// 黑市当前类型
        /// </summary>
        BlackMarketTypeData m_nCurrentType;

        /// <summary>
        /// 黑市当前类型子类型
        /// </summary>
        int m_nCurrSubType = -1;

        /// <summary>
        /// 黑市品种集合(正在销售的物品)
        /// </summary>
        List<CBlackMarketItemInfo> m_ltItemList;

        /// <summary>
        /// -1 until SelectType accepts an index.
        /// </summary>
        public int CurrIndex
        {
            get
            {
                return m_nCurrentIndex;
            }
        }

        public EBlackMarketFunctionType CurrFuncType
        {
            get
            {
                return m_currFuncType;
            }
        }

        public BlackMarketTypeData CurrentType
        {
            get
            {
                return m_nCurrentType;
            }
        }

        /// <summary>
        /// -1 until SelectSubType is called.
        /// </summary>
        public int CurrSubType
        {
            get
            {
                return m_nCurrSubType;
            }
        }

        public List<CBlackMarketItemInfo> CurrItemList
        {
            get
            {
                // Before any selection m_nCurrentType is the default struct, whose m_eBlackType is
                // Favorite (0), so the favorite list is returned. Every non-Favorite type shares
                // the browsed list.
                switch (m_nCurrentType.m_eBlackType)
                {
                    case EBlackMarketType.Favorite:
                        return m_ltFavoriteItemList;
                    default:
                        return m_ltItemList;
                }
            }
        }

        /// <summary>
        /// 关注物品列表
        /// </summary>
        List<CBlackMarketItemInfo> m_ltFavoriteItemList;

        /// <summary>
        /// 本地的关注物品
        /// </summary>
        List<CBlackMarketItemInfo> m_ltFavoriteCacheItemList;
        /// <summary>
        /// 每面物品数量
        /// </summary>
        int m_nFavoritePageCellCount = 5;

        /// <summary>
        /// 获取我的关注列表页数
        /// </summary>
        /// <param name="nPage"></param>
        /// <returns></returns>
        public List<CBlackMarketItemInfo> GetMyFavoriteListByPage(int nPage)
        {
            // Pages here are 0-based with 5 entries each, and the end is clipped to the list size.
            // With 7 favorites, page 1 yields indices 5 and 6. An empty or unloaded list gives an
            // empty result.
            List<CBlackMarketItemInfo> ltInfo = new List<CBlackMarketItemInfo>();
            if (m_ltFavoriteItemList != null)
            {
                for (int i = nPage * m_nFavoritePageCellCount; i < System.Math.Min(m_ltFavoriteItemList.Count, nPage * m_nFavoritePageCellCount + m_nFavoritePageCellCount); i++)
                {
                    ltInfo.Add(m_ltFavoriteItemList[i]);
                }
            }
            return ltInfo;
        }

        /// <summary>
        /// 当前搜索的物品Id
        /// </summary>
        int m_nCurrFindingItem = 0;

        /// <summary>
        /// 当前搜索的物品Id
        /// </summary>
        public ItemBaseData CurrFindingItem
        {
            get
            {
                // Null when no search is active (id 0) or the id is not a key of
                // ItemBaseData.Dict.
                if (ItemBaseData.Dict.ContainsKey(m_nCurrFindingItem))
                {
                    return ItemBaseData.Dict[m_nCurrFindingItem];
                }
                return null;
            }
        }

        /// <summary>
        /// 当前搜索的ID
        /// </summary>
        public int CurrFindingItemId
        {
            get
            {
                return m_nCurrFindingItem;
            }
            set
            {
                m_nCurrFindingItem = value;
            }
        }

        /// <summary>
        /// 记录要出售的物品属性
        /// </summary>
        CItemBaseInfo m_aCurrSell;
        /// <summary>
        /// 重新出售
        /// </summary>
        CBlackMarketItemInfo m_aResellInfo = null;

        /// <summary>
        /// 选择类型
        /// </summary>
        /// <param name="nIndex">节点序号</param>
        public void SelectType(int nIndex)
        {
            // An out-of-range index or an unbuilt type list leaves the selection unchanged, but
            // the current search is cleared in every case.
            if (m_ltTypeList != null)
            {
                if (0 <= nIndex && nIndex < m_ltTypeList.Count)
                {
                    m_nCurrentIndex = nIndex;
                    m_nCurrentType = m_ltTypeList[nIndex];
                }
            }

            m_nCurrFindingItem = 0;
        }

        /// <summary>
        /// 选择子类型
        /// </summary>
        /// <param name="nSubType"></param>
        public void SelectSubType(int nSubType)
        {
            m_nCurrSubType = nSubType;
        }

        /// <summary>
        /// 清除当前选择的搜索物品
        /// </summary>
        public void ClearCurrFind()
        {
            m_nCurrFindingItem = 0;
        }

        /// <summary>
        /// 判断该分类中是否已经存在该关注物品
        /// </summary>
        /// <param name="aInfo"></param>
        /// <returns></returns>
        public bool IsItemInFavoriteList(CBlackMarketItemInfo aInfo)
        {
            // Matches by id, not by reference, so a rebuilt copy of a favorite still counts. A
            // null argument returns false.
            if (m_ltFavoriteItemList != null && aInfo != null)
            {
                for (int i = 0; i < m_ltFavoriteItemList.Count; i++)
                {
                    if (m_ltFavoriteItemList[i] != null && m_ltFavoriteItemList[i].m_strId == aInfo.m_strId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断该分类中是否已经存在该关注物品
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool IsItemInFavoriteList(string strId)
        {
            if (m_ltFavoriteItemList != null)
            {
                for (int i = 0; i < m_ltFavoriteItemList.Count; i++)
                {
                    if (m_ltFavoriteItemList[i] != null && m_ltFavoriteItemList[i].m_strId == strId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 直接打开竞价面板
        /// </summary>
        /// <param name="aBlackInfo"></param>
        public void OpenBlackMarketSellBoard(CItemBaseInfo aBlackInfo)
        {
            // Only one sell can be pending: while m_aCurrSell awaits its price reply, further
            // calls are ignored. It is cleared when the panel opens or on Close.
            if (m_aCurrSell == null)
            {
                m_aCurrSell = aBlackInfo;
                GetRecommendPrice(aBlackInfo.nModelId);
            }
        }

        /// <summary>
        /// 收到售价时候的回调
        /// </summary>
        void OpenBlackMarketSellItem(int nRecommendPrice)
        {
            // Closes the comparison panel if it is showing, reopens it in sell mode with the
            // recommended price, then clears the pending item.
            if (m_aCurrSell != null)
            {
                if (CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing)
                {
                    CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.Close();
                }
                CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithBlackMarketSell(m_aCurrSell, this, nRecommendPrice);
                m_aCurrSell = null;
            }
        }

        public void OpenBlackMarketBuyBoard(CBlackMarketItemInfo aBlackInfo)
        {
            // Buying needs no price request, so the panel opens directly with this logic as its
            // owner.
            CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithBlackMarketBuy(aBlackInfo, this);
        }

        /// <summary>
        /// 打开交易面板，先获取推荐价格
        /// </summary>
        /// <param name="_info"></param>
        public void OpenBlackMarketReSell(CBlackMarketItemInfo _info)
        {
            // Unlike a new sell, a new resell replaces any pending one. Entries without base info
            // are ignored because the request needs a model id.
            if (_info != null && _info.BaseItemInfo != null)
            {
                m_aResellInfo = _info;
                GetRecommendPrice(_info.BaseItemInfo.nModelId);
            }
        }

        /// <summary>
        /// 真正的打开交易面板
        /// </summary>
        /// <param name="nRecommendPrice"></param>
        void OpenBlackMarketReSellPanel(int nRecommendPrice)
        {
            // Uses the same comparison panel as a fresh sell, passing the market entry instead of
            // a plain item info, then clears the pending resell.
            if (m_aResellInfo != null)
            {
                if (CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing)
                {
                    CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.Close();
                }
                CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithBlackMarketSell(m_aResellInfo, this, nRecommendPrice);
                m_aResellInfo = null;
            }
        }

        public void OnceCallAtInit()
        {
            // Runs once per InitLogic; the favorite request goes out only if favorites were never
            // loaded.
            GetFavoriteList();
            GetMySell();
            GetSellInfo();
        }

        /// <summary>
        /// 寻找是否在我的出售物品里面
        /// </summary>
        /// <param name="strGoodId"></param>
        /// <returns></returns>
        public bool IsInMySellList(string strGoodId)
        {
            // Linear scan by id, run once per entry during each flag refresh.
            if (m_ltMySellItemList != null)
            {
                for (int i = 0; i < m_ltMySellItemList.Count; i++)
                {
                    if (m_ltMySellItemList[i] != null && m_ltMySellItemList[i].m_strId == strGoodId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取黑市类型索引
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nSubType"></param>
        /// <returns></returns>
        public int GetTypeIndex(EBlackMarketType eType, EItemUsageType nSubType = EItemUsageType.E_Coin)
        {
            // For Types, the item type must also match; any other market type returns its first
            // entry. Because the list holds only Favorite and Types entries, Hot and Immortal
            // return -1, and Normal behaves as Types. The type list must already be built through
            // TypeList.
            for (int i = 0; i < m_ltTypeList.Count; i++)
            {
                if (m_ltTypeList[i].m_eBlackType == eType)
                {
                    if (eType == EBlackMarketType.Types && m_ltTypeList[i].m_eItemType == nSubType)
                    {
                        return i;
                    }
                    else if (eType != EBlackMarketType.Types)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 移除出过期的我的出售物品
        /// </summary>
        public void FreshMySellList()
        {
            // Drops null and expired own listings using the same clock as IsSellOut. No event is
            // raised, so the caller must redraw.
            if (m_ltMySellItemList != null)
            {
                for (int i = m_ltMySellItemList.Count - 1; i >= 0; i--)
                {
                    if (m_ltMySellItemList[i] == null || m_ltMySellItemList[i].m_nEndTime - CTools.TickCount() / 1000 <= 0)
                    {
                        m_ltMySellItemList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// 设置标志是否是我出售的物品
        /// </summary>
        void SetOnSaleItemIsMySellFlag()
        {
            // Recomputes the flag on the browsed, favorite and cache lists from the current own
            // listings. Own-list entries keep the true flag set when they were built.
            if (m_ltItemList != null)
            {
                for (int i = 0; i < m_ltItemList.Count; i++)
                {
                    if (m_ltItemList[i] != null)
                    {
                        m_ltItemList[i].m_bIsMySell = IsInMySellList(m_ltItemList[i].m_strId);
                    }
                }
            }
            if (m_ltFavoriteItemList != null)
            {
                for (int i = 0; i < m_ltFavoriteItemList.Count; i++)
                {
                    if (m_ltFavoriteItemList[i] != null)
                    {
                        m_ltFavoriteItemList[i].m_bIsMySell = IsInMySellList(m_ltFavoriteItemList[i].m_strId);
                    }
                }
            }
            if (m_ltFavoriteCacheItemList != null)
            {
                for (int i = 0; i < m_ltFavoriteCacheItemList.Count; i++)
                {
                    if (m_ltFavoriteCacheItemList[i] != null)
                    {
                        m_ltFavoriteCacheItemList[i].m_bIsMySell = IsInMySellList(m_ltFavoriteCacheItemList[i].m_strId);
                    }
                }
            }
        }

        #endregion
        
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_BlackShop;
        }

        /// <summary>
        /// 打开帮助界面
        /// </summary> 
        public void OpenTip()
        {
            // Opens the shared explanation window with the black market key.
            m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.BlackMarket);
        }

        #endregion
    }
}
