/*
 * Drives the shop window: it registers the window and two row prefabs as resources, listens to the
 * shop events of the shared LogicUi object, and relays each one through its own delegate after
 * adjusting the selection. TypeIndex, SubTypeIndex and ItemIndex are positions within the menu and
 * item lists, not ids, and Close resets them to 0. An item id handed in through AnalyseParas stays
 * pending until the next menu update and list update move the selection onto that item. Buy checks
 * the Jade balance before sending a purchase message to the server.
 */
namespace RENLABEX.Ui
{
	using System.Collections.Generic;
	using LiteExtra;
	using RENLABEX.Data;
	using RENLABEX.Game;
    using RENLABEX.Net;
    using message;

	public class UiShopLogic : UiFrameViewLogic
	{
		private const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ShopWindow/ui_ShopWindow.prefab";
		public const string const_strShopType = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ShopWindow/ShopWindow_typesL1_Model.prefab";
		public const string const_strShopItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ShopWindow/ShopWindow_itemSelectModel.prefab";
        private RENLABEX.Game.CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Item id waiting to be selected once shop data arrives, with 0 meaning none. AnalyseParas
        /// sets it and OnShopListUpdate consumes it. Close clears it, and so does OnShopMenuUpdate
        /// when it cannot place the id.
        /// </summary>
        private int _initItemId;
		public int TypeIndex{ get; set; }
		public int SubTypeIndex{ get; set; }
		public int ItemIndex{ get; set; }
		
		public delegate void DelegateShopItemUpdate();
		public DelegateShopItemUpdate EventShopItemUpdate;
		public delegate void DelegateShopListUpdate(int _nType, int _nSubType);
		public DelegateShopListUpdate EventShopListUpdate;
		public delegate void DelegateShopMenuUpdate();
		public DelegateShopMenuUpdate EventShopMenuUpdate;
		
        public UiShopLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
		
		public CShopItems ShopItems
		{
			get { return this.m_aMoudlePlay.LogicUi.ShopItems; }
		}
		
		public Dictionary<int, List<int>> dicShopMenuList
		{
			get { return this.m_aMoudlePlay.LogicUi.dicShopMenuList; }
		}
		
		
		public override E_UIForType UIType()
		{
			return E_UIForType.UI_Shop;
		}
		
        public override void Open()
        {
			// Open adds these handlers each time and Close removes them. Because += on a delegate
			// appends a duplicate, an Open without a matching Close makes each event call the
			// handler twice.
			m_aMoudlePlay.LogicUi.EventShopMenuUpdate += OnShopMenuUpdate;
			m_aMoudlePlay.LogicUi.EventShopListUpdate += OnShopListUpdate;
			m_aMoudlePlay.LogicUi.EventShopItemUpdate += OnItemUpdateUpdate;
			
			AddNeedResources(UiShopLogic.const_strPathUi, TUiResourceType.EUi, false);
			AddNeedResources(UiShopLogic.const_strShopType, TUiResourceType.EPanel, false);
			AddNeedResources(UiShopLogic.const_strShopItem, TUiResourceType.EPanel, false);
            base.Open();
        }
		//*******************menu********************
		public void RequestShopList()
		{
			// The call only starts the refresh; this class sees new data only when LogicUi raises
			// the events subscribed in Open.
			this.m_aMoudlePlay.LogicUi.RequestShopMenuList();
		}

        public override void Close()
        {
			// Clearing the indices and the pending id keeps a later Open from starting on a stale
			// selection.
			TypeIndex = 0;
			SubTypeIndex = 0;
			ItemIndex = 0;
            _initItemId = 0;
			m_aMoudlePlay.LogicUi.EventShopListUpdate -= OnShopListUpdate;
			m_aMoudlePlay.LogicUi.EventShopItemUpdate -= OnItemUpdateUpdate;
			m_aMoudlePlay.LogicUi.EventShopMenuUpdate -= OnShopMenuUpdate;
			
            base.Close();
        }
		public void Buy(CShopItemInfo aShopItemInfo, int nNumber)
		{
			if (m_aMoudlePlay == null || aShopItemInfo == null || aShopItemInfo.aItemData == null)
			{
				return;
			}
			
			// A zero quantity picks a limit notice. When nTotalNumber is 0 it follows the shop
			// data's total limit type; otherwise it follows the item's own Day or Week limit, with
			// Life still read from the shop data. Execution then carries on to the cost check
			// below.
			if (0 == nNumber)
			{
				if (0 == aShopItemInfo.nTotalNumber)
				{
					if (E_ShopLimitType.Day == aShopItemInfo.aShopData.eTotalType)
					{
						m_aMoudlePlay.ShowNotice(90090383);
					}
					else if (E_ShopLimitType.Week == aShopItemInfo.aShopData.eTotalType)
					{
						m_aMoudlePlay.ShowNotice(90090384);
					}
                    else if (E_ShopLimitType.Life == aShopItemInfo.aShopData.eTotalType)
                    {
                        m_aMoudlePlay.ShowNotice(90200506);
                    }
				}
				else
				{
					if (E_ShopLimitType.Day == aShopItemInfo.eLimitType)
					{
						m_aMoudlePlay.ShowNotice(90090390);
					}
					else if (E_ShopLimitType.Week == aShopItemInfo.eLimitType)
					{
						m_aMoudlePlay.ShowNotice(90090391);
					}
                    else if (E_ShopLimitType.Life == aShopItemInfo.aShopData.eTotalType)
                    {
                        m_aMoudlePlay.ShowNotice(90200506);
                    }
				}
			}

			// Cost is nNumber * nPrice against the Jade count. For price 30 and nNumber 3 the cost
			// is 90, so a balance of 80 opens the exchange or recharge window asking for 90, and
			// no message is sent.
			if (nNumber * aShopItemInfo.nPrice > this.m_aMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true))
			{
				this.m_aMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, nNumber * aShopItemInfo.nPrice, false);
				return;
			}
			CBuyShopItemSMsg209 msg = new CBuyShopItemSMsg209();
			msg.dataId = aShopItemInfo.nDataId;
			msg.itemId = aShopItemInfo.aItemData.iId;
			msg.itemBuyNum = nNumber;
			ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame, null);
		}
		
		/// <summary>
		/// Finds the first type group whose nType matches, then the first sub-type group in it
		/// whose nSubType matches, and returns that group's list. Returns null when ShopItems is
		/// missing or either search fails; nIndexSubType stays -1 whenever the type search fails.
		/// </summary>
		public List<CShopItemInfoBase> GetShopItemsByType(int _nType, int _nSubType)
		{
			int nIndexType = -1;
			int nIndexSubType = -1;
			if (null != this.ShopItems && null != this.ShopItems.ShopItemsByType)
			{
				for (int i = 0; i < this.ShopItems.ShopItemsByType.Count; ++i)
				{
					if (this.ShopItems.ShopItemsByType[i].nType == _nType)
					{
						nIndexType = i;
						break;
					}
				}
				if (-1 != nIndexType && null != this.ShopItems.ShopItemsByType[nIndexType].ShopItemsBySubType)
				{
					for (int i = 0; i < this.ShopItems.ShopItemsByType[nIndexType].ShopItemsBySubType.Count; ++i)
					{
						if (this.ShopItems.ShopItemsByType[nIndexType].ShopItemsBySubType[i].nSubType == _nSubType)
						{
							nIndexSubType = i;
							break;
						}
					}
				}
				if (-1 != nIndexSubType)
				{
					return this.ShopItems.ShopItemsByType[nIndexType].ShopItemsBySubType[nIndexSubType].ShopItems;
				}
			}
			return null;
		}
		public void RequestShopItemsByType(int _nType, int _nSubType)
		{
			this.m_aMoudlePlay.LogicUi.RequestShopListByType(_nType, _nSubType);
		}
		
		
		private void OnShopMenuUpdate()
		{
            // A pending id is placed by position in dicShopMenuList's enumeration order. With keys
            // enumerated 3, 5, 8 and the item's sort 5, TypeIndex becomes 1, and SubTypeIndex
            // becomes the position of its subtype in that key's list. A sort or subtype that is
            // not found leaves the earlier index as it was.
            if (_initItemId != 0)
            {
                ItemBaseData init = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(_initItemId, out init))
                {
                    var distor = dicShopMenuList.GetEnumerator();
                    int t = 0;
                    while (distor.MoveNext())
                    {
                        if (distor.Current.Key == init.sort)
                        {
                            TypeIndex = t;
                            List<int> stypelist = distor.Current.Value;
                            for (int s = 0; s < stypelist.Count; s++)
                            {
                                if (stypelist[s] == init.subtype)
                                {
                                    SubTypeIndex = s;
                                    break;
                                }
                            }
                            break;
                        }
                        t++;
                    }
                }
                // Indices left at -1, as GetIntoShop leaves them when a search fails, fall back to
                // the first type and sub-type and drop the pending id.
                if (TypeIndex < 0 || SubTypeIndex < 0)
                {
                    TypeIndex = 0;
                    SubTypeIndex = 0;
                    _initItemId = 0;
                }
            }
			if (EventShopMenuUpdate != null)
			{
				EventShopMenuUpdate();
			}
		}
		
		/// <summary>
		/// Only the CShopItemInfo entries are stored as LogicUi's current list. When no list
		/// exists, the current list is left unchanged.
		/// </summary>
		private void OnShopListUpdate(int _nType, int _nSubType)
		{
			List<CShopItemInfo> shoplist = new List<CShopItemInfo>();
			List<CShopItemInfoBase> list = GetShopItemsByType(_nType, _nSubType);
			if (null != list)
			{
                for (int i = 0; i < list.Count; i++)
                {
                    CShopItemInfo info = list[i] as CShopItemInfo;
                    if (info != null)
                    {
                        shoplist.Add(info);
                    }
                }
				m_aMoudlePlay.LogicUi.SetCurShopList(shoplist);
			}
            
            // ItemIndex is a position in the unfiltered list, so it can differ from the position
            // in the list given to SetCurShopList when the cast dropped entries. The pending id is
            // cleared whether or not a match was found, so it applies to a single list update.
            if (_initItemId != 0)
            {
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].aItemData.iId == _initItemId)
                        {
                            ItemIndex = i;
                            break;
                        }
                    }
                }
                _initItemId = 0;
            }

			if (EventShopListUpdate != null)
			{
				EventShopListUpdate(_nType, _nSubType);
			}
		}
		
		private void OnItemUpdateUpdate()
		{
			if (EventShopItemUpdate != null)
			{
				EventShopItemUpdate();
			}
		}
		
		
		/// <summary>
		/// Returns the matching key itself, while its position goes to TypeIndex. With keys
		/// enumerated 2, 4, 7 and eType 4, TypeIndex ends at 1 and 4 is returned. With no match
		/// TypeIndex is 0 and 0 is returned; a null dictionary leaves TypeIndex unchanged.
		/// </summary>
		public int GetDefaultIndex(Dictionary<int, List<int>> _dicMenuList, EItemUsageType eType)
		{
            if (_dicMenuList == null)
            {
                return 0;
            }
			this.TypeIndex = -1;
			Dictionary<int, List<int>>.Enumerator enumerator = _dicMenuList.GetEnumerator();
			while (enumerator.MoveNext())
			{
				this.TypeIndex ++;
				if (enumerator.Current.Key == (int)eType)
				{
					return enumerator.Current.Key;
				}
			}
			this.TypeIndex = 0;
			return 0;
		}

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            if (nPara1 == 1)
            {
                //点击商店：货币不足->打开兑换窗口->兑换完成->打开所点商品介绍界面
                _initItemId = nPara2;
            }
        }
        /// <summary>
        /// Selects the item whose id is the first entry of Paras. The three indices are set to -1,
        /// then type, sub-type and item are searched by the item table's sort, subtype and nDataId.
        /// A level that is not found stays -1, as do the levels below it. An id missing from the
        /// item table leaves the indices untouched.
        /// </summary>
        private void GetIntoShop()
        {
            int iId = 0;
            if (Paras.Length > 0)
            {
                iId = (int)Paras[0];
                ItemBaseData info = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(iId, out info))
                {
                    this.TypeIndex = -1;
                    this.SubTypeIndex = -1;
                    this.ItemIndex = -1;
                    if (ShopItems != null && ShopItems.ShopItemsByType != null)
                    {
                        for (int i = 0; i < ShopItems.ShopItemsByType.Count; i++)
                        {
                            if (ShopItems.ShopItemsByType[i].nType == info.sort)
                            {
                                this.TypeIndex = i;
                                break;
                            }
                        }
                        if (this.TypeIndex != -1)
                        {
                            for (int i = 0; i < ShopItems.ShopItemsByType[this.TypeIndex].ShopItemsBySubType.Count; i++)
                            {
                                if (ShopItems.ShopItemsByType[this.TypeIndex].ShopItemsBySubType[i].nSubType == info.subtype)
                                {
                                    this.SubTypeIndex = i;
                                    break;
                                }
                            }
                        }
                        if (this.SubTypeIndex != -1)
                        {
                            List<CShopItemInfoBase> list = ShopItems.ShopItemsByType[this.TypeIndex].ShopItemsBySubType[this.SubTypeIndex].ShopItems;
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (list[i].nDataId == iId)
                                {
                                    this.ItemIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
	}
}
