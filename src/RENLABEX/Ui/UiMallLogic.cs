/*
 * Backs the mall window. It loads the mall prefabs, passes menu, list, item, bag and item-info
 * updates from the module's UI and item logic on to its own events, and hands buy, sell and list
 * requests to LogicUi. It tracks the current selection as TypeIndex, SubTypeIndex and ItemIndex,
 * and it can jump to one item. AnalyseParas stores the target id, OnMallMenuUpdate turns it into
 * menu positions, and OnMallListUpdate finds the item's row and then clears the target. Open
 * subscribes every handler and Close removes them, resets the selection and clears the cached shop
 * items. The sellable lists come from three filter classes applied to the bag and equipment.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using LiteExtra;
    using message;
    using System;
    using System.Collections.Generic;

    public class UiMallLogic : UiFrameViewLogic
    {
        public const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/ui_CofCWindow.prefab";
        public const string const_strMallRightPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemDetailModel.prefab";
        public const string const_strShopType = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ShopWindow/ShopWindow_typesL1_Model.prefab";
        public const string const_strMallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel.prefab";
        public const string const_strMallItemPriceItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel_Model.prefab";
        public const string const_strUiCenterPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/center_Attribute.prefab";
        public const string const_StrCommonItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab";
        public DelegateMallListUpdate EventMallListUpdate;
        public DelegateMallMenuUpdate EventMallMenuUpdate;
        public DelegateMallItemUpdate EventShopItemUpdate;
        public DelegateItemMetaInfoUpdate EventItemMetaInfoUpdate;
        public CLogicItem.DelegateUpdateBag EventOnBagUpdate;
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Data id of the item to jump to, where 0 means no jump. AnalyseParas sets it.
        /// OnMallListUpdate clears it after one search, and OnMallMenuUpdate and Close also clear
        /// it.
        /// </summary>
        private int GotoItemId;
        /// <summary>
        /// Number of items in the last sell that LogicUi accepted. A refused sell leaves the
        /// previous value in place.
        /// </summary>
        private int m_nSellCount;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_aMoudlePlay;
            }
        }

        /// <summary>
        /// Never None after AnalyseParas, which turns None into Silver. Close sets it back to None.
        /// </summary>
        public EMallBuyType eMallType { get; private set; }

        /// <summary>
        /// This and the next two are positions in the menu or shop list order, not type or item
        /// ids.
        /// </summary>
        public int TypeIndex { get; private set; }

        public int SubTypeIndex { get; private set; }
        
        public int ItemIndex { get; private set; }
        

        /// <summary>
        /// LogicUi's menu table, shared rather than owned here. OnMallMenuUpdate matches its keys
        /// against an item's sort and its values against the item's subtype.
        /// </summary>
        public Dictionary<int, List<int>> dicMallMenuList
        {
            get
            {
                return this.m_aMoudlePlay.LogicUi.dicMallMenuList;
            }
        }

        /// <summary>
        /// Passes a cell only when its meta is a CNormalItemInfo with model data marked CanSell. A
        /// null cell, meta or model data fails.
        /// </summary>
        private class CItemFilterCanSell : CItemFilter
        {
            public static CItemFilterCanSell Instance = new CItemFilterCanSell();

            public override bool Filter(CItemBaseCell aItemBaseCell)
            {
                if ((((aItemBaseCell != null) && (aItemBaseCell.Meta != null)) && ((aItemBaseCell.Meta.aModelData != null) && (aItemBaseCell.Meta is CNormalItemInfo))) && aItemBaseCell.Meta.aModelData.CanSell)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The same test as above, but for CMountPartItemInfo, used for mount equipment.
        /// </summary>
        private class CMountEquipilterCanSell : CItemFilter
        {
            public static CMountEquipilterCanSell Instance = new CMountEquipilterCanSell();

            public override bool Filter(CItemBaseCell aItemBaseCell)
            {
                if ((((aItemBaseCell != null) && (aItemBaseCell.Meta != null)) && ((aItemBaseCell.Meta.aModelData != null) && (aItemBaseCell.Meta is CMountPartItemInfo))) && aItemBaseCell.Meta.aModelData.CanSell)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Equipment passes only if it is sellable and not currently equipped.
        /// </summary>
        private class CEquipFilterCanSell : CItemFilter
        {
            public static CEquipFilterCanSell Instance = new CEquipFilterCanSell();

            public override bool Filter(CItemBaseCell aItemBaseCell)
            {
                // The cast runs only after the is test has passed, because the && chain stops at
                // the first false term.
                if ((((aItemBaseCell != null) && (aItemBaseCell.Meta != null)) && ((aItemBaseCell.Meta.aModelData != null) && (aItemBaseCell.Meta is CEquipItemInfo))) && (!((CEquipItemInfo)aItemBaseCell.Meta).bIsEquiped && aItemBaseCell.Meta.aModelData.CanSell))
                {
                    return true;
                }
                return false;
            }
        }

        public delegate void DelegateItemMetaInfoUpdate(CItemBaseInfo aItemInfo);

        public delegate void DelegateMallItemUpdate();

        public delegate void DelegateMallListUpdate(int _buytype, int _type, int _subtype);

        public delegate void DelegateMallMenuUpdate();
        
        public UiMallLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strPathUi, TUiResourceType.EUi, false);
            AddNeedResources(const_strShopType, TUiResourceType.EPanel, false);
            AddNeedResources(const_strMallItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strMallItemPriceItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strMallRightPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrCommonItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strUiCenterPath, TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SuitModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/item_des.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/xian.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_JeweModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/AttributeList_JeweModel.prefab", TUiResourceType.EPanel, false);
            // Each handler added here is removed in Close. Adding an event handler twice in C#
            // calls it twice, so a second Open needs a Close in between.
            this.m_aMoudlePlay.LogicUi.EventMallListUpdate += new CLogicUi.DelegateMallListUpdate(this.OnMallListUpdate);
            this.m_aMoudlePlay.LogicUi.EventMallItemUpdate += new CLogicUi.DelegateMallItemUpdate(this.OnMallItemUpdate);
            this.m_aMoudlePlay.LogicUi.EventMallMenuUpdate += new CLogicUi.DelegateMallMenuUpdate(this.OnMallMenuUpdate);
            this.m_aMoudlePlay.ItemLogic.EventOnBagUpdate += new CLogicItem.DelegateUpdateBag(this.OnBagUpdate);
            // Registered with message id 0xde. Close unregisters the same id and handler.
            ATPackage.Instance.RegistResponseCallback<SMallSellResultMsg222>(0xde, new Action<SMallSellResultMsg222>(this.HandleSellResult));
            this.m_aMoudlePlay.ItemLogic.EventItemMetaInfoUpdate += new CLogicItem.DelegateItemMetaInfoUpdate(this.OnItemMetaInfoUpdate);

            this.MoudlePlay.SendMyDragonGroupMajorInfo();

            base.Open();
        }

        public override void Close()
        {
            // The selection and jump target are cleared so the next Open starts from the first
            // entries unless AnalyseParas sets a new target.
            this.eMallType = EMallBuyType.None;
            this.TypeIndex = 0;
            this.SubTypeIndex = 0;
            this.ItemIndex = 0;
            this.GotoItemId = 0;
            this.m_aMoudlePlay.LogicUi.EventMallListUpdate -= new CLogicUi.DelegateMallListUpdate(this.OnMallListUpdate);
            this.m_aMoudlePlay.LogicUi.EventMallItemUpdate -= new CLogicUi.DelegateMallItemUpdate(this.OnMallItemUpdate);
            this.m_aMoudlePlay.ItemLogic.EventOnBagUpdate -= new CLogicItem.DelegateUpdateBag(this.OnBagUpdate);
            this.m_aMoudlePlay.LogicUi.EventMallMenuUpdate -= new CLogicUi.DelegateMallMenuUpdate(this.OnMallMenuUpdate);
            this.m_aMoudlePlay.LogicUi.ClearShopItemsCache(new EMallBuyType[0]);
            ATPackage.Instance.UnregistResponseCallBack<SMallSellResultMsg222>(0xde, new Action<SMallSellResultMsg222>(this.HandleSellResult));
            this.m_aMoudlePlay.ItemLogic.EventItemMetaInfoUpdate -= new CLogicItem.DelegateItemMetaInfoUpdate(this.OnItemMetaInfoUpdate);
            base.Close();
        }
        
        public void RequestMallMenuList(int _MallBuyType)
        {
            this.m_aMoudlePlay.LogicUi.RequestMallMenuList(_MallBuyType);
        }

        public void RequestMallItemsByType(int _BuyType, int _nType, int _nSubType)
        {
            this.m_aMoudlePlay.LogicUi.RequestMallListByType(_BuyType, _nType, _nSubType);
        }

        public int SellCount
        {
            get
            {
                return this.m_nSellCount;
            }
        }

        public void Sell(CItemBaseInfo aItemInfo, int nNumber = 1)
        {
            // The count is stored only when LogicUi.Sell returns true.
            if (this.MoudlePlay.LogicUi.Sell(aItemInfo, nNumber))
            {
                this.m_nSellCount = nNumber;
            }
        }

        public void Buy(CMallItemInfo aMallItemInfo, int nNumber)
        {
            this.MoudlePlay.LogicUi.Buy(aMallItemInfo, nNumber);
        }

        /// <summary>
        /// Finds the first category whose nType matches, then the first sub-type in it whose
        /// nSubType matches. Example: categories with types 1, 3, 5 and _nType 3 give index 1;
        /// sub-types 10, 20 with _nSubType 20 give subIndex 1, and that sub-type's ShopItems list
        /// is returned. The method returns null when the buy type has no cached items or either
        /// search misses.
        /// </summary>
        public List<CShopItemInfoBase> GetMallItemsByType(int _BuyType, int _nType, int _nSubType)
        {
            CShopItems items = this.GetShopItemsByBuyType((EMallBuyType) _BuyType);
            if (items != null)
            {
                int index = -1;
                int subIndex = -1;
                if (items.ShopItemsByType != null)
                {
                    for (int i = 0; i < items.ShopItemsByType.Count; i++)
                    {
                        if (items.ShopItemsByType[i].nType == _nType)
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        for (int j = 0; j < items.ShopItemsByType[index].ShopItemsBySubType.Count; j++)
                        {
                            if (items.ShopItemsByType[index].ShopItemsBySubType[j].nSubType == _nSubType)
                            {
                                subIndex = j;
                                break;
                            }
                        }
                    }
                    // subIndex can only be set once index is valid, so this check also covers a
                    // missing category.
                    if (subIndex != -1)
                    {
                        return items.ShopItemsByType[index].ShopItemsBySubType[subIndex].ShopItems;
                    }
                }
            }
            return null;
        }

        private void OnMallListUpdate(int _BuyType, int _Type, int _SubType)
        {
            List<CShopItemInfoBase> mallItemsByType = this.GetMallItemsByType(_BuyType, _Type, _SubType);
            // The lookup above may return null when the list has not been cached. The loop is
            // skipped in that case.
            if (this.GotoItemId != 0)
            {
                // The target is matched on aItemData.iId. If no row matches, ItemIndex keeps its
                // old value.
                for (int i = 0; (mallItemsByType != null) && (i < mallItemsByType.Count); i++)
                {
                    if (mallItemsByType[i].aItemData.iId == this.GotoItemId)
                    {
                        this.ItemIndex = i;
                        break;
                    }
                }
                // The target is cleared whether or not it was found, so the jump is tried on only
                // one list update.
                this.GotoItemId = 0;
            }
            // Raised after ItemIndex is set, so listeners already read the jump position.
            if (this.EventMallListUpdate != null)
            {
                this.EventMallListUpdate(_BuyType, _Type, _SubType);
            }
        }

        private void OnMallMenuUpdate()
        {
            // Positions follow the dictionary's enumeration order: num counts the entries before
            // the match. Example: keys enumerating as 4, 7, 9 with the item's sort 7 give
            // TypeIndex 1, and that key's list 2, 5 with subtype 5 gives SubTypeIndex 1.
            if (this.GotoItemId != 0)
            {
                ItemBaseData data;
                // If the id has no item data, the indices are left as they were and GotoItemId is
                // kept for OnMallListUpdate.
                if (AData<ItemBaseData>.Dict.TryGetValue(this.GotoItemId, out data))
                {
                    Dictionary<int, List<int>>.Enumerator enumerator = this.dicMallMenuList.GetEnumerator();
                    int num = 0;
                    while (enumerator.MoveNext())
                    {
                        // When no key matches the sort, or no entry matches the subtype, that
                        // index keeps its earlier value.
                        if (enumerator.Current.Key == data.sort)
                        {
                            this.TypeIndex = num;
                            List<int> list = enumerator.Current.Value;
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (list[i] == data.subtype)
                                {
                                    this.SubTypeIndex = i;
                                    break;
                                }
                            }
                            break;
                        }
                        num++;
                    }
                    // In this class, only GetIntoShop leaves these at -1. If either is negative,
                    // the selection falls back to the first entries and the jump is dropped.
                    if ((this.TypeIndex < 0) || (this.SubTypeIndex < 0))
                    {
                        this.TypeIndex = 0;
                        this.SubTypeIndex = 0;
                        this.GotoItemId = 0;
                    }
                }
            }
            else
            {
                // With no target, the first category and sub-type are selected.
                this.TypeIndex = 0;
                this.SubTypeIndex = 0;
                this.GotoItemId = 0;
            }
            // Raised only after the indices are settled, so listeners read the final selection.
            if (this.EventMallMenuUpdate != null)
            {
                this.EventMallMenuUpdate();
            }
        }

        private void OnMallItemUpdate()
        {
            if (this.EventShopItemUpdate != null)
            {
                this.EventShopItemUpdate();
            }
        }

        private void HandleSellResult(SMallSellResultMsg222 msg)
        {
        }

        private void OnItemMetaInfoUpdate(CItemBaseInfo aItemInfo)
        {
            if (this.EventItemMetaInfoUpdate != null)
            {
                this.EventItemMetaInfoUpdate(aItemInfo);
            }
        }

        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (this.EventOnBagUpdate != null)
            {
                this.EventOnBagUpdate(bagInfo, eType);
            }
        }

        public CShopItems GetShopItemsByBuyType(EMallBuyType eMallBuyType)
        {
            return this.m_aMoudlePlay.LogicUi.GetShopItemsByBuyType(eMallBuyType);
        }

        /// <summary>
        /// Returns null when the module or its item logic is missing. Otherwise it returns every
        /// item that passes the normal-item sell filter.
        /// </summary>
        public List<CItemBaseCell> GetItemsCanSell()
        {
            if ((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.ItemLogic != null))
            {
                return this.m_aMoudlePlay.ItemLogic.GetItemsByFilter(CItemFilterCanSell.Instance);
            }
            return null;
        }

        /// <summary>
        /// Regular and mount equipment are filtered separately with their own filters, then joined.
        /// The sort with ComparerCelled sets the final order, so the mount parts are not left at
        /// the end.
        /// </summary>
        public List<CItemBaseCell> GetEquipsCanSell()
        {
            if ((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.ItemLogic != null))
            {
                CItemBaseCell[] allEquip = this.m_aMoudlePlay.ItemLogic.GetAllEquip();
                CItemBaseCell[] allMountEquip = this.m_aMoudlePlay.ItemLogic.GetAllMountEquip();
                List<CItemBaseCell> list = new List<CItemBaseCell>(allEquip);
                List<CItemBaseCell> list2 = new List<CItemBaseCell>(allMountEquip);
                list = this.m_aMoudlePlay.ItemLogic.GetItemsByFilter(list, CEquipFilterCanSell.Instance);
                list2 = this.m_aMoudlePlay.ItemLogic.GetItemsByFilter(list2, CMountEquipilterCanSell.Instance);
                list.AddRange(list2);
                list.Sort(ComparerCelled.Instance);
                return list;
            }
            return null;
        }

        public void CheckItemInfoUpdate(CItemBaseInfo aItemBaseInfo)
        {
            if (this.m_aMoudlePlay.ItemLogic != null)
            {
                this.m_aMoudlePlay.ItemLogic.CheckItemInfoUpdate(aItemBaseInfo);
            }
        }

        /// <summary>
        /// TypeIndex starts at -1 and rises by one per entry, so on a match it holds that entry's
        /// position. The method returns the matching key, not the position. Example: keys 2, 6, 8
        /// with eType 6 set TypeIndex to 1 and return 6. On no match TypeIndex becomes 0 and the
        /// method returns 0; a null dictionary leaves TypeIndex untouched.
        /// </summary>
        public int GetDefaultIndex(Dictionary<int, List<int>> _dicMenuList, EItemUsageType eType)
        {
            if (_dicMenuList != null)
            {
                this.TypeIndex = -1;
                Dictionary<int, List<int>>.Enumerator enumerator = _dicMenuList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    this.TypeIndex++;
                    if (enumerator.Current.Key == (int)eType)
                    {
                        return enumerator.Current.Key;
                    }
                }
                this.TypeIndex = 0;
            }
            return 0;
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // nPara1 picks the buy type and nPara2 is the item id to jump to.
            base.AnalyseParas(nPara1, nPara2);
            this.eMallType = (EMallBuyType) nPara1;
            if (this.eMallType == EMallBuyType.None)
            {
                this.eMallType = EMallBuyType.Silver;
            }
            // The jump is resolved later: OnMallMenuUpdate finds the menu positions and
            // OnMallListUpdate finds the row.
            this.GotoItemId = nPara2;
        }

        /// <summary>
        /// Takes the target from Paras[1] rather than GotoItemId. It does nothing when fewer than
        /// two parameters were given or the buy type has no cached shop items.
        /// </summary>
        private void GetIntoShop()
        {
            int iEquipId = 0;
            if (base.Paras.Length >= 2)
            {
                CShopItems shopItemsByBuyType = this.GetShopItemsByBuyType(this.eMallType);
                if (shopItemsByBuyType == null)
                {
                    return;
                }
                iEquipId = (int)base.Paras[1];
                ItemBaseData value = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(iEquipId, out value))
                {
                    // All three are set to -1 before the search, so a miss leaves -1.
                    // OnMallMenuUpdate later turns that back into 0.
                    this.TypeIndex = -1;
                    this.SubTypeIndex = -1;
                    this.ItemIndex = -1;
                    if ((shopItemsByBuyType != null) && (shopItemsByBuyType.ShopItemsByType != null))
                    {
                        for (int i = 0; i < shopItemsByBuyType.ShopItemsByType.Count; i++)
                        {
                            // This searches the cached shop categories, not dicMallMenuList, so
                            // the positions follow the shop list order.
                            if (shopItemsByBuyType.ShopItemsByType[i].nType == value.sort)
                            {
                                this.TypeIndex = i;
                                break;
                            }
                        }
                        if (this.TypeIndex != -1)
                        {
                            for (int j = 0; j < shopItemsByBuyType.ShopItemsByType[this.TypeIndex].ShopItemsBySubType.Count; j++)
                            {
                                if (shopItemsByBuyType.ShopItemsByType[this.TypeIndex].ShopItemsBySubType[j].nSubType == value.subtype)
                                {
                                    this.SubTypeIndex = j;
                                    break;
                                }
                            }
                        }
                        if (this.SubTypeIndex != -1)
                        {
                            List<CShopItemInfoBase> shopItems = shopItemsByBuyType.ShopItemsByType[this.TypeIndex].ShopItemsBySubType[this.SubTypeIndex].ShopItems;
                            for (int k = 0; k < shopItems.Count; k++)
                            {
                                // This compares nDataId, whereas OnMallListUpdate compares
                                // aItemData.iId. The method returns at the first match.
                                if (shopItems[k].nDataId == iEquipId)
                                {
                                    this.ItemIndex = k;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override E_UIForType UIType()
        {
            // Identifies this window as UI_Mall.
            return E_UIForType.UI_Mall;
        }
    }
}
