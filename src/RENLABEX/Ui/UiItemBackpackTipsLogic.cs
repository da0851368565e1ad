/*
 * Drives a quick-bag panel in which the player picks items out of the backpack. Callers open it
 * either with one material list or with their own named lists, each backed by a callback that
 * supplies candidate items. Every list is rebuilt into sorted ItemCacheInfo entries, with the
 * amounts already chosen in m_dicUsedItems taken off each item's real count. An Open sets the
 * state, builds the lists, subscribes to the item logic's bag, new-item and equip events so later
 * changes trigger a rebuild, registers its resources and then calls base.Open. Close undoes each
 * of these steps. The class also matches a "last used" material list against the current bag and
 * reports the outcome through its delegates.
 */
using System;
using RENLABEX.Game;
using System.Collections.Generic;
using LiteCommon;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    //背包中需要使用的物品
    public class UiItemBackpackTipsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Records which Open overload set up the panel: the material overload sets E_AddItem and
        /// the list overloads set E_CustomChooseItem.
        /// </summary>
        public enum E_ItemBackpackUseType
        {
            E_AddItem,          //添加物品背包
            E_CustomChooseItem,//自定义物品Tips
        }

        E_ItemBackpackUseType m_eType = E_ItemBackpackUseType.E_CustomChooseItem;

        /// <summary>
        /// Only the string-and-callback Open overload assigns this, so the other overloads keep
        /// whatever value an earlier open left.
        /// </summary>
        E_CommonTipsType m_eCommonTipsType = E_CommonTipsType.Normal;
        public E_CommonTipsType eCommonTipsType
        {
            get { return m_eCommonTipsType; }
        }

        /// <summary>
        /// Every Open registers strUiPath as an EUi resource and strMaterialPath as an EPanel
        /// resource before calling base.Open.
        /// </summary>
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StrengThenWindow/StrengThenWindow_materialwindow.prefab";
        public const string strMaterialPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelected_EquipItemModel.prefab";

        CMoudlePlay m_iMoudlePlay;
        BomberUiLogicBase m_iParentLogic;

        /// <summary>
        /// The list Open overload sets this and Close resets it to null; the material Open overload
        /// leaves it unchanged.
        /// </summary>
        string m_strShowNotice = null;
        public string ShowNotice
        {
            get { return m_strShowNotice; }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Raised after a list rebuild by RefreshList, the three item-logic handlers, AddUseItem
        /// and RemoveUseItem, but not by SetUseItemDic or ClearUseItem.
        /// </summary>
        public delegate void DelegateItemChanged();
        public DelegateItemChanged EventItemChanged;

        /// <summary>
        /// In AddUseItem this handler acts as a gate: a chosen count rises only when it returns
        /// true, and with no handler attached nothing is ever added.
        /// </summary>
        public delegate bool DelegateItemChoose(CItemBaseInfo aItemInfo);
        public DelegateItemChoose EventChooseItem;

        //使用一个物品(装备/扩展)
        public DelegateItemChoose EventChooseUseItem;

        /// <summary>
        /// Receives m_ltLastUsedEnables, and only when every non-null last-used entry was matched
        /// to a bag item.
        /// </summary>
        public delegate void DelegateAddLastItem(List<CItemBaseInfo> lastItem);
        public DelegateAddLastItem EventAddLastItem;

        /// <summary>
        /// SetWindow raises EventSetMaterialWindow after it updates m_bIsOpen; StateChange raises
        /// EventMaterialStateChanged and leaves m_bIsOpen as it is.
        /// </summary>
        public delegate void DelegateSetMaterailWindow(bool nIsOpen);
        public DelegateSetMaterailWindow EventSetMaterialWindow;

        public DelegateSetMaterailWindow EventMaterialStateChanged;

        /// <summary>
        /// Raised at the end of SetLastUsedItem, once m_ltLastUsedEnables has been rebuilt.
        /// </summary>
        public delegate void DelegateLastUsedMaterialFresh();
        public DelegateLastUsedMaterialFresh EventLastUsedMaterialFresh;

        public delegate void DelegateOpenCombine();
        public DelegateOpenCombine EventOpenCombine;

        EItemType m_eItemType;
        /// <summary>
        /// Maps each item to the number of units already chosen, and that number is taken off the
        /// item's real count when lists are built. Null means nothing has been chosen.
        /// SetUseItemDic stores the caller's own dictionary reference, so later adds, removes and
        /// clears change the caller's dictionary too.
        /// </summary>
        MELRATRADictionary<CItemBaseInfo, int> m_dicUsedItems;
        /// <summary>
        /// Runs index by index alongside m_ltLastUsedEnables, and both lists always have the same
        /// length.
        /// </summary>
        List<ItemBaseData> m_ltLastUsedItems;
        public List<ItemBaseData> LtLastUsedItems
        {
            get { return m_ltLastUsedItems; }
        }

        /// <summary>
        /// At each index this holds the bag item that covers the matching m_ltLastUsedItems entry,
        /// or null when no bag stack had a unit left for it.
        /// </summary>
        List<CItemBaseInfo> m_ltLastUsedEnables;
        public List<CItemBaseInfo> LastUsedEnables
        {
            get { return m_ltLastUsedEnables; }
        }


        /// <summary>
        /// Taken lazily from the game master's module in ShowItemDetailAndAddBtn, then closed and
        /// cleared in Close.
        /// </summary>
        UiItemCompareDiffBackgroundLogic m_iTipLogic;


        public E_ItemBackpackUseType BackpackShowType
        {
            get { return m_eType; }
        }

        List<BackpackListInfo> m_ltBackpackListInfos;
        /// <summary>
        /// Open sets this to the first list, and SelectCurrListInfo can move it to another list.
        /// </summary>
        BackpackListInfo m_aCurrBackpackListInfo;
        //注: m_ltBackpackListInfos 和 m_aCurrBackpackListInfo 作用是点击物品时调用不同接口
        public List<BackpackListInfo> BackpackListInfos
        {
            get { return m_ltBackpackListInfos; }
        }
        public BackpackListInfo CurrBackpackListInfo
        {
            get { return m_aCurrBackpackListInfo; }
        }


        /// <summary>
        /// The material Open starts this at false and the list Open starts it at true; after that
        /// only SetWindow changes it.
        /// </summary>
        bool m_bIsOpen;
        public bool IsOpen
        {
            get { return m_bIsOpen; }
        }


        /// <summary>
        /// When false, SetWindow ignores requests to close unless the caller passes bIngoreFlag.
        /// </summary>
        public bool CanClose
        {
            get { return m_bCanClose; }
        }
        bool m_bCanClose;//是否可以点击按钮关闭


        /// <summary>
        /// Every later operation goes through this module's ItemLogic, so the module must be
        /// non-null.
        /// </summary>
        public UiItemBackpackTipsLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        //传进去一个背包的显示列表
        public void Open(BomberUiLogicBase iParentLogic, EItemType eType = EItemType.E_Material, List<ItemBaseData> lastUsedItems = null)
        {
            // Material mode uses one bag-backed list, always allows closing and starts with the
            // material window closed.
            m_eType = E_ItemBackpackUseType.E_AddItem;
            m_iParentLogic = iParentLogic;
            m_eItemType = eType;
            m_bCanClose = true;
            m_bIsOpen = false;
            m_ltBackpackListInfos = CreateSingleBackpackListInfo(eType);
    
            // Passing null here also resets m_dicUsedItems, so amounts chosen in an earlier
            // session do not carry over.
            InitList(null);

            // This reads the current material items from the bag, so it must run while ItemLogic
            // is ready.
            SetLastUsedItem(lastUsedItems);

            // Close removes these same three handlers; each handler drops the cached item lists
            // and rebuilds them from fresh bag data.
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_iMoudlePlay.ItemLogic.EventNewItem += OnNewItem;
            m_iMoudlePlay.ItemLogic.EventUpdateEquip += OnEquipUpdate;

            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(strMaterialPath, TUiResourceType.EPanel, false);
            
            // With an empty or null list, m_aCurrBackpackListInfo keeps its previous value.
            if (m_ltBackpackListInfos != null && m_ltBackpackListInfos.Count > 0)
            {
                m_aCurrBackpackListInfo = m_ltBackpackListInfos[0];
            }

            // base.Open runs last so that all the state is in place before loading starts;
            // DesignerLoadFinish later attaches this logic to its parent.
            base.Open();
        }

        /// <summary>
        /// Builds a single list labelled with a localised text id. Its lambda captures eType and
        /// queries the bag each time it runs, not when the list is created, and returns null when
        /// the bag holds no such items.
        /// </summary>
        List<BackpackListInfo> CreateSingleBackpackListInfo(EItemType eType)
        {
            Func<List<CItemBaseInfo>> eventCallBack = () =>
            {
                // This runs again each time InitItemCacheList finds the list's item cache cleared.
                CNormalItemInfo[] data = m_iMoudlePlay.ItemLogic.GetNormalItemsByType(eType);
                if (data != null)
                {
                    return new List<CItemBaseInfo>(data);
                }
                return null;
            };

            BackpackListInfo aBackPackLisInfos = new BackpackListInfo(CTools.GetTextByStrID(90090960), eventCallBack);
            List<BackpackListInfo> backpackListInfos = new List<BackpackListInfo>();
            backpackListInfos.Add(aBackPackLisInfos);
            return backpackListInfos;
        }

        /// <summary>
        /// 用来做装备转换,以及可以点击的界面调用
        /// </summary>
        /// <param name="strName">点击的option标签</param>
        /// <param name="callBack">过滤装备的function</param>
        /// <param name="iParentLogic">穿装备界面的</param>
        public void Open(string strName, Func<List<CItemBaseInfo>> callBack, BomberUiLogicBase iParentLogic, E_CommonTipsType eTipsType = E_CommonTipsType.Normal, bool bCanClose = true,string strShowNotice = "")
        {
            // Wraps the single callback in a one-entry list and records the tips type before
            // passing on to the list overload.
            BackpackListInfo aBackPackLisInfos = new BackpackListInfo(strName, callBack);
            List<BackpackListInfo> backpackListInfos = new List<BackpackListInfo>();
            backpackListInfos.Add(aBackPackLisInfos);
            m_eCommonTipsType = eTipsType;
            Open(backpackListInfos, iParentLogic, bCanClose, strShowNotice);
        }

        /// <summary>
        /// Custom-choose mode: the caller supplies the lists and the closability, and the window
        /// counts as open from the start.
        /// </summary>
        public void Open(List<BackpackListInfo> eventCallBackList, BomberUiLogicBase iParentLogic, bool bCanClose = true,string strShowNotice ="")
        {
            m_ltBackpackListInfos = eventCallBackList;
            m_eType = E_ItemBackpackUseType.E_CustomChooseItem;
            m_iParentLogic = iParentLogic;
            m_bCanClose = bCanClose;
            m_bIsOpen = true;

            InitList(null);

            m_iMoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_iMoudlePlay.ItemLogic.EventNewItem += OnNewItem;
            m_iMoudlePlay.ItemLogic.EventUpdateEquip += OnEquipUpdate;

            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(strMaterialPath, TUiResourceType.EPanel, false);

            if (m_ltBackpackListInfos != null && m_ltBackpackListInfos.Count > 0)
            {
                m_aCurrBackpackListInfo = m_ltBackpackListInfos[0];
            }

            // The notice is stored before base.Open so that it can be read as soon as the view
            // loads.
            m_strShowNotice = strShowNotice;

            base.Open();
        }

        /// <summary>
        /// Forces every list callback to run again, and rebuilds with null, which throws away the
        /// chosen amounts; the item-logic handlers keep m_dicUsedItems instead.
        /// </summary>
        public void RefreshList()
        {
            ClearAllCaches();
            InitList(null);
            if (EventItemChanged != null)
            {
                EventItemChanged();
            }
        }

        public void OpenCombine()
        {
            if (EventOpenCombine != null)
            {
                EventOpenCombine();
            }
        }


        /// <summary>
        /// Runs once the prefab has loaded, and shows this panel as a child of the parent logic
        /// when one was given.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            if (m_iParentLogic != null)
            {
                m_iParentLogic.ShowLogicAsChild(this);
            }
        }

        /// <summary>
        /// Undoes Open: clears the notice, unsubscribes the three handlers, drops the parent and
        /// closes the tip window. It then resets each list, which also drops its callbacks, so no
        /// list can rebuild until the next Open supplies new ones. m_dicUsedItems and the last-used
        /// lists are kept.
        /// </summary>
        public override void Close()
        {
            m_strShowNotice = null;
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_iMoudlePlay.ItemLogic.EventNewItem -= OnNewItem;
            m_iMoudlePlay.ItemLogic.EventUpdateEquip -= OnEquipUpdate;
            m_iParentLogic = null;
            if (m_iTipLogic != null)
            {
                m_iTipLogic.Close();
                m_iTipLogic = null;
            }
            if (m_ltBackpackListInfos != null)
            {
                for (int i = 0; i < m_ltBackpackListInfos.Count; i++)
                {
                    if (m_ltBackpackListInfos[i] != null)
                    {
                        m_ltBackpackListInfos[i].Reset();
                    }
                }
            }
            base.Close();
        }




        /// <summary>
        /// The update type is ignored; any equip change triggers the same refetch and rebuild that
        /// keeps the chosen amounts.
        /// </summary>
        void OnEquipUpdate(E_EquipPropUpdateType eEquipPropUpdateType)
        {
            ClearAllCaches();
            InitList(m_dicUsedItems);
            if (EventItemChanged != null)
            {
                EventItemChanged();
            }
        }

        /// <summary>
        /// Any new item refetches every list and rebuilds it, keeping the current chosen amounts.
        /// </summary>
        void OnNewItem(int nItemModelId, bool bIsBind)
        {
            ClearAllCaches();
            InitList(m_dicUsedItems);
            if (EventItemChanged != null)
            {
                EventItemChanged();
            }
        }

        /// <summary>
        /// Any bag update, whatever its type, refetches and rebuilds in the same way as the other
        /// two handlers.
        /// </summary>
        void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            ClearAllCaches();
            InitList(m_dicUsedItems);
            if (EventItemChanged != null)
            {
                EventItemChanged();
            }
        }

        /// <summary>
        /// Nulls each list's raw item cache so that the next InitItemCacheList calls its callback
        /// again; the built view lists stay until that rebuild.
        /// </summary>
        void ClearAllCaches()
        {
            if (m_ltBackpackListInfos != null)
            {
                for (int i = 0; i < m_ltBackpackListInfos.Count; i++)
                {
                    if (m_ltBackpackListInfos[i] != null)
                    {
                        m_ltBackpackListInfos[i].ClearCache();
                    }
                }
            }
        }

        #region 初始化列表数据

        /// <summary>
        /// Stores the dictionary first, then rebuilds each non-null list against it, so callers
        /// choose whether to keep or drop the chosen amounts by what they pass in.
        /// </summary>
        void InitList(MELRATRADictionary<CItemBaseInfo, int> dicUsedItems)
        {
            m_dicUsedItems = dicUsedItems;
            if (m_ltBackpackListInfos != null)
            {
                for (int i = 0; i < m_ltBackpackListInfos.Count; i++)
                {
                    if (m_ltBackpackListInfos[i] != null)
                    {
                        m_ltBackpackListInfos[i].InitItemCacheList(dicUsedItems);
                    }
                }
            }

        }

        /// <summary>
        /// Comparer for List.Sort: item type, quality and model id in ascending order, then bound
        /// before unbound, then the larger real count first. Example: two entries share type,
        /// quality and id and are both bound, with counts 5 and 3; with x at 5,
        /// y.RealCount.CompareTo(x.RealCount) gives -1, so the 5 sorts first.
        /// </summary>
        public static int SortIt(ItemCacheInfo x, ItemCacheInfo y)
        {
            // The same reference compares equal straight away, which saves the chain of lookups.
            if (x == y)
            {
                return 0;
            }

            int value = 0;

            value = x.m_aItemBase.GetItemType().CompareTo(y.m_aItemBase.GetItemType());
            if (value != 0)
            {
                return value;
            }

            value = x.m_aItemBase.aModelData.quality.CompareTo(y.m_aItemBase.aModelData.quality);
            if (value != 0)
            {
                return value;
            }

            value = x.m_aItemBase.aModelData.iId.CompareTo(y.m_aItemBase.aModelData.iId);
            if (value != 0)
            {
                return value;
            }

            // A bound x returns -1 and so comes before an unbound y.
            if (x.m_aItemBase.bIsBind != y.m_aItemBase.bIsBind)
            {
                if (!x.m_aItemBase.bIsBind)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            // The operands are swapped so that the larger stack sorts first.
            value = y.RealCount.CompareTo(x.RealCount);

            return value;
        }

        #endregion

        #region 物品操作列表

        /// <summary>
        /// Makes sure the item has an entry, starting at 0, before asking EventChooseItem, so a
        /// refused item still leaves a zero entry, and a zero entry takes nothing off the count.
        /// The rebuild does not clear the caches, so the callbacks are not run again.
        /// </summary>
        public void AddUseItem(CItemBaseInfo aInfo, int nNum)
        {
            if (m_dicUsedItems == null)
            {
                m_dicUsedItems = new MELRATRADictionary<CItemBaseInfo, int>();
            }
            if (!m_dicUsedItems.ContainsKey(aInfo))
            {
                m_dicUsedItems[aInfo] = 0;
            }
            // Example: an item with a real count of 4 that reaches a chosen count of 1 shows 3; at
            // a chosen count of 4 it drops out of the list, because only positive remaining counts
            // are kept.
            if (EventChooseItem != null && EventChooseItem(aInfo))
            {
                m_dicUsedItems[aInfo] += nNum;
                InitList(m_dicUsedItems);
                if (EventItemChanged != null)
                {
                    EventItemChanged();
                }
            }
        }

        /// <summary>
        /// Items with no entry are ignored. Otherwise nNum is subtracted without going through
        /// EventChooseItem, and the lists are rebuilt from the cached items.
        /// </summary>
        public void RemoveUseItem(CItemBaseInfo aInfo, int nNum)
        {
            if (m_dicUsedItems == null)
            {
                m_dicUsedItems = new MELRATRADictionary<CItemBaseInfo, int>();
            }
            if (!m_dicUsedItems.ContainsKey(aInfo))
            {
                return;
            }
            m_dicUsedItems[aInfo] -= nNum;

            InitList(m_dicUsedItems);
            if (EventItemChanged != null)
            {
                EventItemChanged();
            }
        }
        #endregion

        #region 强化石数据操作
        /// <summary>
        /// Adopts the caller's dictionary as the chosen amounts and rebuilds without raising
        /// EventItemChanged.
        /// </summary>
        public void SetUseItemDic(MELRATRADictionary<CItemBaseInfo, int> dicUsedItems)
        {
            m_dicUsedItems = dicUsedItems;
            InitList(m_dicUsedItems);
        }


        /// <summary>
        /// Empties the dictionary in place, so a dictionary shared through SetUseItemDic is emptied
        /// too. Rebuilds the lists without raising an event.
        /// </summary>
        public void ClearUseItem()
        {
            if (m_dicUsedItems == null)
            {
                return;
            }
            m_dicUsedItems.Clear();
            InitList(m_dicUsedItems);
        }

        /// <summary>
        /// 添加上次使用的强化石到背包中
        /// </summary>
        public void AddLastUsedItem()
        {
            // Reads m_ltLastUsedItems.Count directly, so SetLastUsedItem, or the material Open
            // that calls it, must have run first. A non-null entry counts as enabled when the
            // matching index in m_ltLastUsedEnables holds an item.
            bool bHaveEnable = false;
            bool bHaveDisable = false;
            for (int i = 0; i < m_ltLastUsedItems.Count; i++)
            {
                if (m_ltLastUsedItems[i] != null)
                {
                    if (m_ltLastUsedEnables != null
                        && i < m_ltLastUsedEnables.Count
                        && m_ltLastUsedEnables[i] != null)
                    {
                        bHaveEnable = true;
                    }
                    else
                    {
                        bHaveDisable = true;
                    }
                }
            }

            // With no entry matched, including an empty list, the first notice is shown. With some
            // entries matched and some not, the second notice is shown and nothing is added.
            // Example: three entries with two matched gives the second notice. Only a full match
            // reaches EventAddLastItem.
            if (!bHaveEnable)
            {
                m_iMoudlePlay.ShowNotice(90090194, 0);
                return;
            }
            else if (bHaveDisable)
            {
                m_iMoudlePlay.ShowNotice(90090236, 0);
                return;
            }
            if (EventAddLastItem != null)
            {
                EventAddLastItem(m_ltLastUsedEnables);
            };
        }

        //添加上次使用的强化石
        public void SetLastUsedItem(List<ItemBaseData> lastUsedItem)
        {
            // Copies into a new list, so later changes to the caller's list have no effect here; a
            // null argument leaves the list empty.
            m_ltLastUsedItems = new List<ItemBaseData>();
            if (lastUsedItem != null)
            {
                m_ltLastUsedItems.AddRange(lastUsedItem);
            }

            FreshLastEnableList();
            if (EventLastUsedMaterialFresh != null)
            {
                EventLastUsedMaterialFresh();
            }
        }

        /// <summary>
        /// Looks up one fixed item id in the AData table and opens an item tip for it with this
        /// panel as the parent; if the id is not in the table, nothing opens.
        /// </summary>
        public void OpenItemTip()
        {
            ItemBaseData aData;
            AData<ItemBaseData>.Dict.TryGetValue(50000101, out aData);
            if (aData != null)
            {
                UiItemTipsLogic logic = new UiItemTipsLogic(m_iMoudlePlay);
                logic.OpenWithItemData(aData, this, null, true, true, true, false, 1);
            }
        }
        #endregion

        /// <summary>
        /// Indexes the current material items by model id into a bound map and an unbound map, and
        /// records each item's real count. For each last-used entry it then takes a unit from the
        /// bound stack first, then from the unbound stack, using up one unit each time, and adds
        /// null when neither has a unit left. Example: the last-used list is [A, A, A] and the bag
        /// holds one bound A and one unbound A; the result is [bound A, unbound A, null].
        /// </summary>
        void FreshLastEnableList()
        {
            CItemBaseInfo[] items = m_iMoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_Material);
            CItemBaseInfo[] itemInfo = items;
            MELRATRADictionary<int, CItemBaseInfo> bindItem = new MELRATRADictionary<int, CItemBaseInfo>();
            MELRATRADictionary<int, CItemBaseInfo> noBindItem = new MELRATRADictionary<int, CItemBaseInfo>();
            MELRATRADictionary<CItemBaseInfo, int> numItem = new MELRATRADictionary<CItemBaseInfo, int>();
            if (itemInfo != null)
            {
                for (int i = 0; i < itemInfo.Length; i++)
                {
                    if (itemInfo[i] != null)
                    {
                        if (itemInfo[i].bIsBind)
                        {
                            bindItem.Add(itemInfo[i].nModelId, itemInfo[i]);
                        }
                        else
                        {
                            noBindItem.Add(itemInfo[i].nModelId, itemInfo[i]);
                        }
                        numItem.Add(itemInfo[i], CTools.GetItemRealCount(itemInfo[i]));
                    }
                }
            }
            // Rebuilt on every call and kept aligned by index with m_ltLastUsedItems, so a null
            // entry there also gives null here.
            m_ltLastUsedEnables = new List<CItemBaseInfo>();
            for (int i = 0; i < m_ltLastUsedItems.Count; i++)
            {
                if (m_ltLastUsedItems[i] != null)
                {
                    if (bindItem.ContainsKey(m_ltLastUsedItems[i].iId) && numItem[bindItem[m_ltLastUsedItems[i].iId]] > 0)
                    {
                        m_ltLastUsedEnables.Add(bindItem[m_ltLastUsedItems[i].iId]);
                        numItem[bindItem[m_ltLastUsedItems[i].iId]]--;
                    }
                    else if (noBindItem.ContainsKey(m_ltLastUsedItems[i].iId) && numItem[noBindItem[m_ltLastUsedItems[i].iId]] > 0)
                    {
                        m_ltLastUsedEnables.Add(noBindItem[m_ltLastUsedItems[i].iId]);
                        numItem[noBindItem[m_ltLastUsedItems[i].iId]]--;
                    }
                    else
                    {
                        m_ltLastUsedEnables.Add(null);
                    }
                }
                else
                {
                    m_ltLastUsedEnables.Add(null);
                }
            }
        }

        /// <summary>
        /// Opening is always allowed. A close request is dropped when m_bCanClose is false, unless
        /// bIngoreFlag is set. Only after that check are the flag and the event updated.
        /// </summary>
        public void SetWindow(bool bIsOpen, bool bIngoreFlag = false)
        {
            if (!bIngoreFlag && !bIsOpen && !m_bCanClose)
            {
                return;
            }
            m_bIsOpen = bIsOpen;
            if (EventSetMaterialWindow != null)
            {
                EventSetMaterialWindow(bIsOpen);
            }
        }

        /// <summary>
        /// Only passes the state on to listeners; it leaves m_bIsOpen unchanged.
        /// </summary>
        public void StateChange(bool bIsOpen)
        {
            if (EventMaterialStateChanged != null)
            {
                EventMaterialStateChanged(bIsOpen);
            }
        }

        //详细物品弹窗 添加点击背包直接强化
        public void ShowItemDetailAndAddBtn(CItemBaseInfo aData)
        {
            // Takes the shared tip logic from the game master's module rather than from
            // m_iMoudlePlay, and only the first time it is needed.
            if (m_iTipLogic == null)
            {
                m_iTipLogic = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
            }

            // Picking the material closes the tip and adds one unit through AddUseItem, so
            // EventChooseItem still decides whether it counts.
            UiItemCompareDiffBackgroundLogic.DelegateChooseMaterialCallBack a = () =>
                {
                    if (m_iTipLogic != null)
                    {
                        m_iTipLogic.Close();
                    }
                    AddUseItem(aData, 1);
                };

            m_iTipLogic.EventChooseMaterial += a;
            // The detail window opens for the clicked item with the choose-material callback
            // attached just above.
            m_iTipLogic.OpenWithItemInfo(aData, true, false, false, false, true,true,false);

        }

        /// <summary>
        /// A negative index, a null list or an index past the end leaves the current list
        /// unchanged.
        /// </summary>
        public void SelectCurrListInfo(int nIndex)
        {
            if (nIndex >= 0 && m_ltBackpackListInfos != null)
            {
                if (nIndex < m_ltBackpackListInfos.Count)
                {
                    m_aCurrBackpackListInfo = m_ltBackpackListInfos[nIndex];

                }
            }
        }

        /// <summary>
        /// Passes the mount part on to the mount refit logic to put it into a mount hole.
        /// </summary>
        public void SendMountPutOnToServer(CMountPartItemInfo aMountPartItemInfo)
        {
            m_iMoudlePlay.LogicMount.MountRefefitLogic.PutOnMountHole(aMountPartItemInfo);
        }

        //使用某物品
        public void SetUseItem(RENLABEX.Game.CItemBaseInfo m_aItemBase)
        {
            // Runs only when a handler exists; the handler's result is ignored, and the window
            // close that follows still respects m_bCanClose.
            if (EventChooseUseItem!= null)
            {
                EventChooseUseItem(m_aItemBase);
                SetWindow(false, false);
            }
        }

        /// <summary>
        /// Set by AntiqueCollectId.
        /// </summary>
        int m_nAntiqueCollectId;

        public void AntiqueCollectId(int nCollectId)
        {
            m_nAntiqueCollectId = nCollectId;
        }

        public void SendAntiqueCollectMsg(CAntiqueItemInfo aAntiqueItemInfo)
        {
            // A null antique info is logged as an error and the method returns early.
            if (aAntiqueItemInfo == null)
            {
                LiteCommon.BLog.E("当前展台古董信息 is null");
                return;
            }
           

        }
       
        /// <summary>
        /// Identifies this panel to the UI system as the quick bag.
        /// </summary>
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_QuickBag;
        }

        /// <summary>
        /// One named tab of the panel. EventGetItemsCallBack supplies the raw items, the optional
        /// predicate decides whether an item can be used, and the built view is kept in
        /// m_ltItemCacheInfo.
        /// </summary>
        public class BackpackListInfo
        {
            public Func<List<CItemBaseInfo>> EventGetItemsCallBack;
            public Func<CItemBaseInfo, bool> EventGetItemCanUseCallBack;

            /// <summary>
            /// Cache of the raw items with duplicates removed; null means the callback must be
            /// called again on the next build.
            /// </summary>
            List<CItemBaseInfo> m_ltItemList;
            public List<ItemCacheInfo> m_ltItemCacheInfo;

            public string m_strListName = "";
            public BackpackListInfo(string strName, Func<List<CItemBaseInfo>> eventCallBack, Func<CItemBaseInfo, bool> canUseCallBack = null)
            {
                m_strListName = strName;
                EventGetItemsCallBack = eventCallBack;
                EventGetItemCanUseCallBack = canUseCallBack;
            }

            /// <summary>
            /// Does nothing once Reset has cleared the callback, and leaves the old view as it is.
            /// Otherwise it refetches items if the cache is empty, builds one entry per item with
            /// its real count minus the chosen amount, keeps only positive counts and sorts with
            /// SortIt. Example: a real count of 5 with 2 chosen keeps 3; with 5 chosen the item is
            /// dropped.
            /// </summary>
            public void InitItemCacheList(MELRATRADictionary<CItemBaseInfo, int> dicUsedItems)
            {
                if (EventGetItemsCallBack != null)
                {
                    m_ltItemCacheInfo = new List<ItemCacheInfo>();
                    if (m_ltItemList == null)
                    {
                        m_ltItemList = new List<CItemBaseInfo>();
                        List<CItemBaseInfo> ltItems = EventGetItemsCallBack();
                        if (ltItems != null)
                        {
                            for (int i = 0; i < ltItems.Count; i++)
                            {
                                // Removes duplicates using the list's equality check, so an item
                                // returned twice by the callback appears only once.
                                if (!m_ltItemList.Contains(ltItems[i]))
                                {
                                    m_ltItemList.Add(ltItems[i]);
                                }
                            }
                        }
                    }

                    if (m_ltItemList != null)
                    {
                        for (int i = 0; i < m_ltItemList.Count; i++)
                        {
                            ItemCacheInfo aInfo = new ItemCacheInfo();
                            aInfo.m_aItemBase = m_ltItemList[i];
                            if (dicUsedItems != null && dicUsedItems.ContainsKey(m_ltItemList[i]))
                            {
                                aInfo.m_nItemCount = aInfo.RealCount - dicUsedItems[m_ltItemList[i]];
                            }
                            else
                            {
                                aInfo.m_nItemCount = aInfo.RealCount;
                            }
                            if (aInfo.m_nItemCount > 0)
                            {
                                m_ltItemCacheInfo.Add(aInfo);
                            }
                        }
                    }
                    m_ltItemCacheInfo.Sort(SortIt);
                }
            }

            /// <summary>
            /// Keeps the callbacks and only forces a refetch on the next build.
            /// </summary>
            public void ClearCache()
            {
                m_ltItemList = null;
            }

            /// <summary>
            /// Also clears both callbacks, so InitItemCacheList stays a no-op until a new list info
            /// is built.
            /// </summary>
            public void Reset()
            {
                EventGetItemsCallBack = null;
                EventGetItemCanUseCallBack = null;
                m_ltItemCacheInfo = null;
                m_ltItemList = null;
            }

            /// <summary>
            /// Without a predicate, every item counts as usable.
            /// </summary>
            public bool ItemCanUse(ItemCacheInfo aInfo)
            {
                if (EventGetItemCanUseCallBack == null)
                {
                    return true;
                }
                {
                    return EventGetItemCanUseCallBack(aInfo.m_aItemBase);
                }

            }
        }

        /// <summary>
        /// Pairs an item with its remaining count after the chosen amount is taken off; RealCount
        /// is not stored but fetched from CTools each time it is read.
        /// </summary>
        public class ItemCacheInfo
        {
            public CItemBaseInfo m_aItemBase;
            public int m_nItemCount;

            public int RealCount
            {
                get
                {
                    return CTools.GetItemRealCount(m_aItemBase);
                }
            }
        }
    }

}
