/*
 * Client logic for the auction window, keeping separate caches of union and world auction items
 * keyed by activity id. Open registers the network handlers, queues the prefabs and asks for the
 * union ids, but the window is shown only when the 880 reply with those ids arrives. Pages of
 * items are requested with 877 and come back on 878, where they are merged without duplicates,
 * sorted and passed whole to OnAddRangeCallback. A bid goes out as 881, its 882 reply triggers a
 * per-item refresh 873, and the 874 reply updates or removes the cached item and reports through
 * OnRefreshAuctionItemEvt. Close clears both caches and unregisters the handlers, so cached items
 * live only while the window is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteCommon;
using RENLABEX.Game;
using message;
using RENLABEX.Net; 
using LiteExtra;
using UnityEngine.Events;

namespace RENLABEX.Ui
{
    public class UiAuctionTradeLogic : UiFrameViewLogic
    {
		const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/ui_AuctionWindow.prefab";
        public const string strAuctionItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/itemselect_ListModel.prefab";
        public const string strAuctionTypePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/itemtype_ListModel.prefab";
        /// <summary>
        /// Set when a page reply holds fewer than COUNT_PER_PAGE items and cleared by a one-shot
        /// timer 2 seconds later; while set, non-forced page requests are dropped. One flag is
        /// shared by every activity id and by both union and world requests.
        /// </summary>
        bool m_NoMoreAuctionItem = false;
        /// <summary>
        /// Page size: a request asks for endPage = startPage + 10, and a reply shorter than 10 is
        /// taken as the end of the list.
        /// </summary>
        const int COUNT_PER_PAGE = 10;
        
        /// <summary>
        /// 拍卖分类
        /// </summary>
        public enum eAuctionTradeType
        {
            /// <summary>
            /// Only AUCTION_UNION and AUCTION_WORLD select a cache in GetAuctionItem and
            /// RemoveAuctionItem; any other value finds nothing there.
            /// </summary>
            AUCTION_UNION = 1,
            AUCTION_WORLD = 2,
            UnionAuction = 3,
            WorldAuction = 4,
            ACTIVITY = 5,
            PROP = 6,
        }

        /// <summary>
        /// The integer value is sent as outPriceType in a bid; FixPrice and UpPrice are aliases
        /// that share the values 2 and 1.
        /// </summary>
        public enum eAuctionType
        {
            /// <summary>
            /// AuctionBuy sends this instead of AUCTION_BID when the item's isMaxOutPrice flag is
            /// set.
            /// </summary>
            AUCTION_BID_AGAIN = 0,
            AUCTION_BID = 1,
            AUCTION_FIX = 2,
            AUCTION_PASS = 3,
            FixPrice = AUCTION_FIX,
            UpPrice = AUCTION_BID,
        }
        /// <summary>
        /// Open sets this to AUCTION_UNION; it picks the cache that the one-argument GetAuctionItem
        /// searches and is copied as the type into bid and refresh requests.
        /// </summary>
        public eAuctionTradeType AuctionTradeType { get; set; }

        /// <summary>
        /// Union activity ids from the last 880 reply with zeros dropped, replaced whole on each
        /// reply and null until the first one.
        /// </summary>
        public int[] m_ActivityIDs = null;

        /// <summary>
        /// World ids from the last 868 reply, filled the same way as m_ActivityIDs.
        /// </summary>
        public int[] m_GoodsTypeIDs = null;

        private CMoudlePlay m_iMoudlePlay = null;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }


        /// <summary>
        /// Raised after an id-list reply, but only while the window is already showing.
        /// </summary>
        public UnityAction OnRefreshToggleCallback = null;
        /// <summary>
        /// Receives the whole cached list for an id after merging and sorting, not just the newly
        /// received page.
        /// </summary>
        public UnityAction<List<AuctionItemInfo>> OnAddRangeCallback = null;
        /// <summary>
        /// Called with the updated item and an empty string, or with null and the item's id when
        /// the server returned no data for it and it was removed.
        /// </summary>
        public UnityAction<AuctionItemInfo, string> OnRefreshAuctionItemEvt = null;
       
        /// <summary>
        /// Items per union activity id. Keys are created only by 880 replies, so a page request for
        /// any other id is logged and not sent.
        /// </summary>
        Dictionary<int, List<AuctionItemInfo>> m_UnionAuctionItems = new Dictionary<int, List<AuctionItemInfo>>(2);
        /// <summary>
        /// Items per world id; keys are created only by 868 replies.
        /// </summary>
        Dictionary<int, List<AuctionItemInfo>> m_WorldAuctionItems = new Dictionary<int, List<AuctionItemInfo>>(2);

        public UiAuctionTradeLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_UnionAuction;
        }
      
        public override void Open()
        {
            // Handlers are registered before the request goes out, so the reply is handled; the
            // window itself opens later, when HandleAuctionItemListMsg calls RealOpen.
            RegisterEvent();

            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strAuctionItemPath, TUiResourceType.EPanel);
            AddNeedResources(strAuctionTypePath, TUiResourceType.EPanel);

            AuctionTradeType = eAuctionTradeType.AUCTION_UNION;

            RequestUnionAuctionType();
        }

        void RealOpen()
        {
            // Every 880 reply calls this method, so the guard keeps later replies from opening the
            // window again.
            if (!IsShowing)
            {
                base.Open();
            }
        }

        public override void Close()
        {
            // Reopening starts with empty caches, so every list is fetched again from offset 0.
            m_UnionAuctionItems.Clear();
            m_WorldAuctionItems.Clear();

            UnregisterEvent();
            base.Close();
        }

        void RegisterEvent()
        {
            // Code 878 carries both union and world pages, so two handlers are registered for it
            // and each drops replies whose type field is not its own. UnregisterEvent removes the
            // same six pairs.
            ATPackage.Instance.RegistResponseCallback<SAuctionItemListMsg880>(880, HandleAuctionItemListMsg);

            //国家拍卖
            ATPackage.Instance.RegistResponseCallback<SServerAuctionItemListMsg868>(868, HandleAuctionItemListMsg);

            //工会拍卖列表
            ATPackage.Instance.RegistResponseCallback<SAuctionItemListMsg878>(878, HandleUnionAuctionItemListMsg);

            //国家拍卖物
            ATPackage.Instance.RegistResponseCallback<SAuctionItemListMsg878>(878, HandleServerAuctionItemListMsg);

            ATPackage.Instance.RegistResponseCallback<SAuctionItemBiddingOrFixed882>(882, HandleAuctionItemBiddingOrFixed);

            ATPackage.Instance.RegistResponseCallback<SRefreshAuctionItemMsg874>(874, HandleRefreshAuctionItemMsg);
        }

        void UnregisterEvent()
        {
            ATPackage.Instance.UnregistResponseCallBack<SAuctionItemListMsg880>(880, HandleAuctionItemListMsg);

            //国家拍卖
            ATPackage.Instance.UnregistResponseCallBack<SServerAuctionItemListMsg868>(868, HandleAuctionItemListMsg);

            //工会拍卖列表
            ATPackage.Instance.UnregistResponseCallBack<SAuctionItemListMsg878>(878, HandleUnionAuctionItemListMsg);

            //国家工会拍卖列表
            ATPackage.Instance.UnregistResponseCallBack<SAuctionItemListMsg878>(878, HandleServerAuctionItemListMsg);

            ATPackage.Instance.UnregistResponseCallBack<SAuctionItemBiddingOrFixed882>(882, HandleAuctionItemBiddingOrFixed);

            ATPackage.Instance.UnregistResponseCallBack<SRefreshAuctionItemMsg874>(874, HandleRefreshAuctionItemMsg);
        }

        /// <summary>
        /// The 880 reply fills m_ActivityIDs and opens the window.
        /// </summary>
        public void RequestUnionAuctionType()
        {
            CUnionAuctionItemListMsg879 msg = new CUnionAuctionItemListMsg879();

            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// The 868 reply fills m_GoodsTypeIDs but does not open the window.
        /// </summary>
        public void RequestWorldAuctionType()
        {
            CServerAuctionItemListMsg867 msg = new CServerAuctionItemListMsg867();

            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Zero ids are skipped; a new id gets an empty cache list, while an id already cached
        /// keeps its items. Example: ids [3, 0, 5] give m_ActivityIDs [3, 5] and cache keys 3 and
        /// 5.
        /// </summary>
        private void HandleAuctionItemListMsg(SAuctionItemListMsg880 msg)
        {
            List<int> auctionType = new List<int>();

            for (int i = 0; i < msg.unionActivityId.Count; i++)
			{
				if (msg.unionActivityId[i] != 0)
				{
					if(!m_UnionAuctionItems.ContainsKey(msg.unionActivityId[i]))
					{
						m_UnionAuctionItems.Add(msg.unionActivityId[i], new List<AuctionItemInfo>());
					}

					auctionType.Add(msg.unionActivityId[i]);
				}
			}
            m_ActivityIDs = auctionType.ToArray();
            if (IsShowing)
            {
                if (OnRefreshToggleCallback != null)
                    OnRefreshToggleCallback();
            }

            // On the first reply IsShowing is still false, so no toggle callback fires and this
            // call shows the window; on later replies the callback fires and this call does
            // nothing.
            RealOpen();
        }

        /// <summary>
        /// Same filtering as the 880 handler, but into the world cache and m_GoodsTypeIDs; the ids
        /// still arrive in the field named unionActivityId.
        /// </summary>
        private void HandleAuctionItemListMsg(SServerAuctionItemListMsg868 msg)
        {
            List<int> goodstypeArray = new List<int>();

            for (int i = 0; i < msg.unionActivityId.Count; i++)
            {
                if (msg.unionActivityId[i] != 0)
                {
                    if (!m_WorldAuctionItems.ContainsKey(msg.unionActivityId[i]))
                    {
                        m_WorldAuctionItems.Add(msg.unionActivityId[i], new List<AuctionItemInfo>());
                    }

                    goodstypeArray.Add(msg.unionActivityId[i]);
                }
            }
            m_GoodsTypeIDs = goodstypeArray.ToArray();
            if (IsShowing)
            {
                if (OnRefreshToggleCallback != null)
                    OnRefreshToggleCallback();
            }
        }

        /// <summary>
        /// The cache is used only when it holds more than 5 items. With 5 or fewer, a page request
        /// is forced past m_NoMoreAuctionItem; for example, 3 cached items ask for offsets 3 to 13.
        /// An unknown id reaches the logged error in RequestMoreUnionAuctionItems.
        /// </summary>
        public void TryGetLocalUnionAuctionItems(int itemType)
        {
            if (m_UnionAuctionItems.ContainsKey(itemType) && m_UnionAuctionItems[itemType].Count > 5)
            {
                if (OnAddRangeCallback != null)
                {
                    OnAddRangeCallback(m_UnionAuctionItems[itemType]);
                }
            }
            else
            {
                RequestMoreUnionAuctionItems(itemType, true);
            }
        }

        /// <summary>
        /// The page numbers are item offsets: startPage is the count already cached, so 20 cached
        /// items ask for 20 to 30. force ignores the end-of-list flag.
        /// </summary>
        public void RequestMoreUnionAuctionItems(int activityId, bool force = false)
        {
            if (m_NoMoreAuctionItem && !force)
            {
                return;
            }

            CAuctionItemListMsg877 msg = new CAuctionItemListMsg877();

            // The type tag routes the shared 878 reply to HandleUnionAuctionItemListMsg.
            msg.type = (int)eAuctionTradeType.AUCTION_UNION;

            msg.unionActivityIdOrSort = activityId;

            if (m_UnionAuctionItems.ContainsKey(activityId))
            {
                int page = m_UnionAuctionItems[activityId].Count;
                msg.startPage = page;
                msg.endPage = page + COUNT_PER_PAGE;

                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else
            {
                BLog.E("m_UnionAuctionItems invalid key:" + activityId);
            }
        }

        /// <summary>
        /// Merges a page into the union list for the id echoed in unionActivityIdOrSort, skipping
        /// null entries and ids already cached, then sorts the whole list.
        /// </summary>
        private void HandleUnionAuctionItemListMsg(SAuctionItemListMsg878 msg)
        {
            // World pages also arrive on 878 and are handled by HandleServerAuctionItemListMsg
            // instead.
            if (msg.type != (int)eAuctionTradeType.AUCTION_UNION)
            {
                return;
            }

            if (msg != null && m_UnionAuctionItems.ContainsKey(msg.unionActivityIdOrSort))
            {               
                for (int i = 0; i < msg.auctionItemInfo.Count; i++)
                {
                    // The linear Find keeps an item sent again in a later page from appearing
                    // twice, at a cost of one scan of the cached list per received item.
                    if (msg.auctionItemInfo[i] != null && m_UnionAuctionItems[msg.unionActivityIdOrSort].Find((item) => item.id == msg.auctionItemInfo[i].id) == null)
                    {
                        m_UnionAuctionItems[msg.unionActivityIdOrSort].Add(msg.auctionItemInfo[i]);
                    }
                }

                m_UnionAuctionItems[msg.unionActivityIdOrSort].Sort(SortItem);

                // The count is taken over the raw reply, including nulls and duplicates. A short
                // page blocks non-forced requests for 2 seconds, until the one-shot timer clears
                // the flag.
                if (msg.auctionItemInfo.Count < COUNT_PER_PAGE)
                {
                    m_NoMoreAuctionItem = true;
                    TimeCallBack.DelegateNormalCallBack onescallback = (object iTarget) =>
                    {
                        m_NoMoreAuctionItem = false;
                    };

                    TimeCallBack.BeginForNormalCallBack(this, 2.0f, onescallback, TimeCallBack.E_Style.E_Style_Once);
                }

                // The callback fires whenever the list is not empty, even if this page added
                // nothing.
                if (m_UnionAuctionItems[msg.unionActivityIdOrSort].Count > 0)
                {
                    if (OnAddRangeCallback != null)
                    {
                        OnAddRangeCallback(m_UnionAuctionItems[msg.unionActivityIdOrSort]);
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as TryGetLocalUnionAuctionItems, with more than 5 items, applied to the world
        /// cache.
        /// </summary>
        public void TryGetLocalWorldAuctionItems(int itemType)
        {
            if (m_WorldAuctionItems.ContainsKey(itemType) && m_WorldAuctionItems[itemType].Count > 5)
            {
                if (OnAddRangeCallback != null)
                {
                    OnAddRangeCallback(m_WorldAuctionItems[itemType]);
                }
            }
            else
            {
                RequestMoreWorldAuctionItems(itemType, true);
            }
        }

        /// <summary>
        /// Same offset paging as RequestMoreUnionAuctionItems but tagged AUCTION_WORLD, and it
        /// shares the single end-of-list flag with union requests.
        /// </summary>
        public void RequestMoreWorldAuctionItems(int itemType, bool force = false)
        {
            if (m_NoMoreAuctionItem && !force)
            {
                return;
            }

            CAuctionItemListMsg877 msg = new CAuctionItemListMsg877();

            msg.type = ((int)eAuctionTradeType.AUCTION_WORLD);

            msg.unionActivityIdOrSort = itemType;

            if (m_WorldAuctionItems.ContainsKey(itemType))
            {
                int page = m_WorldAuctionItems[itemType].Count;
                msg.startPage = page;
                msg.endPage = page + COUNT_PER_PAGE;

                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else
            {
                BLog.E("m_WorldAuctionItems invalid key:" + itemType);
            }
        }
        /// <summary>
        /// World version of HandleUnionAuctionItemListMsg; it takes only 878 replies typed
        /// AUCTION_WORLD.
        /// </summary>
        private void HandleServerAuctionItemListMsg(SAuctionItemListMsg878 msg)
        {
            if (msg.type != (int)eAuctionTradeType.AUCTION_WORLD)
            {
                return;
            }

            if (msg != null && m_WorldAuctionItems.ContainsKey(msg.unionActivityIdOrSort))
            {
                for (int i = 0; i < msg.auctionItemInfo.Count; i++)
                {
                    if (msg.auctionItemInfo[i] != null && m_WorldAuctionItems[msg.unionActivityIdOrSort].Find((item) => item.id == msg.auctionItemInfo[i].id) == null)
                    {
                        m_WorldAuctionItems[msg.unionActivityIdOrSort].Add(msg.auctionItemInfo[i]);
                    }
                }

                m_WorldAuctionItems[msg.unionActivityIdOrSort].Sort(SortItem);

                if (msg.auctionItemInfo.Count < COUNT_PER_PAGE)
                {
                    m_NoMoreAuctionItem = true;
                    TimeCallBack.DelegateNormalCallBack onescallback = (object iTarget) =>
                    {
                        m_NoMoreAuctionItem = false;
                    };

                    TimeCallBack.BeginForNormalCallBack(this, 2.0f, onescallback, TimeCallBack.E_Style.E_Style_Once);
                }

                if (m_WorldAuctionItems[msg.unionActivityIdOrSort].Count > 0)
                {
                    if (OnAddRangeCallback != null)
                    {
                        OnAddRangeCallback(m_WorldAuctionItems[msg.unionActivityIdOrSort]);
                    }
                }
            }
        }

        /// <summary>
        /// Orders items by quality, highest first, then by name ascending. Example: qualities 5 and
        /// 3 give 3 - 5 = -2, so the quality-5 item comes first. If either itemId has no
        /// ItemBaseData entry the pair compares equal, and because List.Sort is not stable, such
        /// items may change places between sorts.
        /// </summary>
        int SortItem(AuctionItemInfo lhs, AuctionItemInfo rhs)
        {
            ItemBaseData lData;
            ItemBaseData rData;

            if (AData<ItemBaseData>.Dict.TryGetValue(lhs.itemId, out lData) && AData<ItemBaseData>.Dict.TryGetValue(rhs.itemId, out rData))
            {
                if (lData.quality != rData.quality)
                {
                    return rData.quality - lData.quality;
                }
                else
                {
                    return lData.name.CompareTo(rData.name); 
                }
            }
            return 0;
        }

        /// <summary>
        /// The item is looked up by guid in the cache chosen by AuctionTradeType; an unknown guid
        /// is logged and nothing is sent. price is sent unchanged as outPrice.
        /// </summary>
        public void AuctionBuy(string guid, int price,eAuctionType type)
        {
            AuctionItemInfo auctionItem = GetAuctionItem(guid);
            if (auctionItem != null)
            {                
                CAuctionItemBiddingOrFixed881 msg = new CAuctionItemBiddingOrFixed881();
				msg.type = (int)AuctionTradeType;
                msg.activityId = auctionItem.activityId;
                msg.id = auctionItem.id;
                msg.outPrice = price;
                // Only a plain bid is rewritten, from 1 to 0; fixed-price and pass types are sent
                // as given.
                if (type == eAuctionType.AUCTION_BID && auctionItem.isMaxOutPrice)
                {
                    type = eAuctionType.AUCTION_BID_AGAIN;
                }
                int outPriceType = (int)type;
                msg.outPriceType = outPriceType;

                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else
            {
                BLog.E("invalid guid on auction buy :" + guid);
            }
        }

        /// <summary>
        /// A notice is shown only for a successful bid, where outPriceType is 0 or 1, and not for a
        /// fixed-price purchase. Whether or not the bid succeeded, the item is refreshed so that
        /// its cached price and flags follow the server.
        /// </summary>
        private void HandleAuctionItemBiddingOrFixed(SAuctionItemBiddingOrFixed882 msg)
        {
            if(msg != null)
            {
                if(msg.result)
                {
                    if(msg.outPriceType == 1 || msg.outPriceType == 0)
                    {
                        CGameMaster.Instance.UICommonNotice.ShowNotice(90096442, 0, true);
                    }
                }

                RequestRefreshItem(msg.id);
            }
        }

        /// <summary>
        /// A refresh is sent only for items found in the current AuctionTradeType cache; any other
        /// guid is logged.
        /// </summary>
        public void RequestRefreshItem(string guid)
        {
            AuctionItemInfo auctionItem = GetAuctionItem(guid);
            if (auctionItem != null)
            {
                CRefreshAuctionItemMsg873 msg = new CRefreshAuctionItemMsg873();
				msg.type = (int)AuctionTradeType;
                msg.activityId = auctionItem.activityId;
                msg.id = auctionItem.id;

                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else
            {
                BLog.E("invalid guid on refresh auction :" + guid);
            }
        }

        /// <summary>
        /// An empty info list means the server has no data for the item, so it is removed from the
        /// cache named by msg.type and the view receives null with the id. Otherwise endTime,
        /// isMaxOutPrice, currPrice and biddingPrice are copied into the cached object in place, so
        /// lists already passed to the view show the new values.
        /// </summary>
        private void HandleRefreshAuctionItemMsg(SRefreshAuctionItemMsg874 msg)
        {
            if (msg != null)
            {
                if(msg.auctionItemInfo.Count == 0)
                {
                    RemoveAuctionItem(msg.id, (eAuctionTradeType)msg.type);
                    if (OnRefreshAuctionItemEvt != null)
                        OnRefreshAuctionItemEvt(null, msg.id);
                }

                for (int i = 0; i < msg.auctionItemInfo.Count; i++)
                {
                    if (msg.auctionItemInfo[i] != null)
                    {
                        // Items that are not in the cache are ignored.
                        AuctionItemInfo aInfo = GetAuctionItem(msg.auctionItemInfo[i].id, (eAuctionTradeType)msg.type);
                        if (aInfo != null)
                        {
                            aInfo.endTime = msg.auctionItemInfo[i].endTime;
                            aInfo.isMaxOutPrice = msg.auctionItemInfo[i].isMaxOutPrice;
                            aInfo.currPrice = msg.auctionItemInfo[i].currPrice;
                            aInfo.biddingPrice = msg.auctionItemInfo[i].biddingPrice;
                            if (OnRefreshAuctionItemEvt != null)
                                OnRefreshAuctionItemEvt(aInfo, "");
                        }

                    }
                }
            }
        }

        public message.AuctionItemInfo GetAuctionItem(string guid)
        {
            return GetAuctionItem(guid, AuctionTradeType);
        }

        /// <summary>
        /// Searches every activity list of the chosen cache and returns the first item whose id
        /// matches. It returns null when the type is neither union nor world, or when no id
        /// matches.
        /// </summary>
        public message.AuctionItemInfo GetAuctionItem(string guid, eAuctionTradeType type)
        {
            Dictionary<int, List<AuctionItemInfo>> itemList = null;
            if (type == eAuctionTradeType.AUCTION_UNION)
            {
                itemList = m_UnionAuctionItems;
            }
            else if (type == eAuctionTradeType.AUCTION_WORLD)
            {
                itemList = m_WorldAuctionItems;
            }

            //使用迭代器，int类型会new一个对象
            if (itemList != null)
            {
                Dictionary<int, List<AuctionItemInfo>>.Enumerator eDict = itemList.GetEnumerator();
                while (eDict.MoveNext())
                {
                    for (int i = 0; i < eDict.Current.Value.Count; i++)
                    {
                        if (string.Equals(eDict.Current.Value[i].id, guid))
                        {
                            return eDict.Current.Value[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Scans each activity list and removes the match from the list where it is found. aitem
        /// keeps the last match, so later lists try to remove that same object and List.Remove
        /// leaves them unchanged. Before any match aitem is null, and Remove(null) finds nothing
        /// because the handlers never add null entries.
        /// </summary>
        public void RemoveAuctionItem(string guid, eAuctionTradeType type)
        {
            AuctionItemInfo aitem = null;
            Dictionary<int, List<AuctionItemInfo>> itemList = null;
            if (type == eAuctionTradeType.AUCTION_UNION)
            {
                itemList = m_UnionAuctionItems;
            }
            else if ( type == eAuctionTradeType.AUCTION_WORLD)
            {
                itemList = m_WorldAuctionItems;
            }

            //使用迭代器，int类型会new一个对象
            if (itemList != null)
            {
                Dictionary<int, List<AuctionItemInfo>>.Enumerator eDict = itemList.GetEnumerator();
                while (eDict.MoveNext())
                {
                    for (int i = 0; i < eDict.Current.Value.Count; i++)
                    {
                        if (string.Equals(eDict.Current.Value[i].id, guid))
                        {
                            aitem = eDict.Current.Value[i];
                            break;
                        }
                    }

                    eDict.Current.Value.Remove(aitem);
                }
            }
        }

        /// <summary>
        /// The union cache is checked first, so an id present in both caches returns the union
        /// list; an id in neither returns null.
        /// </summary>
        public List<AuctionItemInfo> GetAuctionListByType(int typeId)
        {
            List<AuctionItemInfo> aInfoList = null;
            if(!m_UnionAuctionItems.TryGetValue(typeId, out aInfoList))
            {
                m_WorldAuctionItems.TryGetValue(typeId, out aInfoList);
            }

            return aInfoList;
        }
    }
}
