/*
 * Runs the synthesis window's logic in one of two modes, Combine or Forge, chosen when the object
 * is built. Open queues the window's prefabs, builds the catalogue for the mode from static data,
 * applies optional Paras to preselect a sort or subtype, asks the server for the recipe list and
 * registers the two server callbacks; Close removes them again. HandlerCombineList replaces the
 * cached remaining-craft counts and vitality, and HandlerCombineResult raises EventCombineResult
 * after a successful craft. The other methods group items by sort, subtype or weight for the view,
 * and check level, interest, remaining count, currency, vitality and materials before
 * RequestItemCombine is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RENLABEX.Game;
using RENLABEX.Data;

using RENLABEX.Net;
using LiteCommon;
using LiteExtra;

using message;

namespace RENLABEX.Ui
{
    public class UiCombineLogic : UiFrameViewLogic
    {
        private int m_nFirstSort = -1;
        private int m_nFirstSubType = -1;
        /// <summary>
        /// Items of the subtype found by GetItemBySubType. It starts as an empty list so readers
        /// never see null, and it is replaced by reference with the list held by the matching
        /// CSubTypeItem.
        /// </summary>
        private List<ItemBaseData> m_ltItemListSubtypeList = new List<ItemBaseData>();
        /// <summary>
        /// Combine-mode catalogue: nType, then nSubType, then the item id array, filled by
        /// GetHCBaseType. GetItemBySort's index is a position in this dictionary's key enumeration
        /// order.
        /// </summary>
        private Dictionary<int, Dictionary<int, int[]>> m_dicHCBaseType = new Dictionary<int, Dictionary<int, int[]>>();
        /// <summary>
        /// Forge-mode catalogue: first type, then the string second type, then an item id list,
        /// built by GetForgeData. It stays null until Forge mode builds it.
        /// </summary>
        private Dictionary<int, Dictionary<string, SelectForgeItemList>> m_dicForgeData;
        /// <summary>
        /// Per-sort groups, created by GetCombineNormalListBySelectType or rebuilt by
        /// InitCombineFilterList. While null, IsExistData and GetItemBySubType treat it as holding
        /// nothing.
        /// </summary>
        private List<FuncVlaueCombine> m_ltCombineValues;
        /// <summary>
        /// Per-subtype equipment groups, rebuilt in place by InitForgeFilterList.
        /// </summary>
        private List<FuncValueForge> m_ltFuncValueForge;
        /// <summary>
        /// Result of the last ShowLackTip run. It is false until a run passes every check.
        /// </summary>
        private bool m_bIsEnough;
        /// <summary>
        /// Holds the last bag count read in RefreshMatrialCount.
        /// </summary>
        private int m_nBagCount;
        /// <summary>
        /// Bag counts that line up index for index with the recipe's ltCombineItemInfo, filled by
        /// RefreshMatrialCount. Null before the first call.
        /// </summary>
        private List<int> m_ltBagExistCount;

        public int FirstSort
        {
            get { return m_nFirstSort; }
        }
        public int FirstSubType
        {
            get
            {
                return m_nFirstSubType;
            }
        }
        public int SelectItemID { get; private set; }

        private CMoudlePlay m_iMoudlePlay = null;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public delegate void DelegateCombineResult(ItemBaseData aItemData);
        /// <summary>
        /// Raised by HandlerCombineResult with the item looked up from the result id. It can be
        /// null when that id has no item data.
        /// </summary>
        public DelegateCombineResult EventCombineResult = null;

        public delegate void DelegateOnToggleShowProperty(bool bIsShow, ItemBaseData aItemDta);
        public DelegateOnToggleShowProperty EventOnToggleShowProperty = null;

        public delegate void DelegateUpdateCombineMaterial(int nItemId);
        /// <summary>
        /// Receives ItemLogic.EventUpdateMaterial through UpdateCombineMaterial while the window is
        /// open.
        /// </summary>
        public DelegateUpdateCombineMaterial EventUpdateCombineMaterial = null;

        /// <summary>
        /// Server-reported remaining craft counts, one entry per recipe, built by
        /// HandlerCombineList. It is null until the first list response and emptied on Close.
        /// </summary>
        private List<CCombineItemInfo> m_ltCombineItemInfo = null;
                
        /// <summary>
        /// Position set by GetItemBySort in m_dicHCBaseType's key order. It stays 0 when no sort
        /// was preselected or nothing matched.
        /// </summary>
        private int m_nSelectListIndex = 0;

        /// <summary>
        /// These public paths are also queued in Open as EPanel resources.
        /// </summary>
        public const string const_strUiExplainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/attribute_explain.prefab";
        public const string const_strUiRight_ItemEPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/right_item_eight.prefab";
        public const string const_strUiRight_ItemTPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/right_item_three.prefab";
        /// <summary>
        /// The main window prefab. Open queues it as the EUi resource; the others are queued as
        /// EPanel.
        /// </summary>
        private const string const_strUiSynthesisTPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/ui_synthesiswindow.prefab";
        public const string const_strUiSynthesis_ItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/synthesiswindow_material.prefab";

        /// <summary>
        /// Vitality as last reported by the server, written by both response handlers.
        /// </summary>
        public int m_nVitaltyNum = 0;
        /// <summary>
        /// Starts at -1. HandlerCombineResult writes it only when msg.result is 1, so after a
        /// success it holds 1.
        /// </summary>
        public int m_nResultNum = -1;
        /// <summary>
        /// Item produced by the last successful craft, taken from msg.resultRandItemId.
        /// </summary>
        public ItemBaseData aCombineItemData = null;

        /// <summary>
        /// Set by the constructor and overwritten by every list response's combineType. It picks
        /// the catalogue built in Open and the type UIType reports.
        /// </summary>
        public E_CombineType eCombineType = E_CombineType.None;

        /// <summary>
        /// Only stores the module and the mode. No data is loaded and nothing is sent until Open.
        /// </summary>
        public UiCombineLogic(CMoudlePlay iMoudle, E_CombineType type)
        {
            m_iMoudlePlay = iMoudle;
            eCombineType = type;
        }

        /// <summary>
        /// GetCombineNormalList and GetCombineEquipList replace these lists rather than clearing
        /// them, so code holding an old reference keeps the old contents.
        /// </summary>
        public List<ItemBaseData> ltItemNormalForCombine = new List<ItemBaseData>();
        public List<ItemBaseData> ltItemEquipForCombine = new List<ItemBaseData>();

        /// <summary>
        /// The order matters. The catalogue is built and the list request is sent from
        /// GetCombineOrForgeList, then the response callbacks and the material handler are added,
        /// and base.Open runs last. Close removes exactly these three, so every Open needs a
        /// matching Close, or the += at the material event adds the handler a second time.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strUiSynthesisTPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strUiExplainPath, TUiResourceType.EPanel, false);

            AddNeedResources(const_strUiRight_ItemEPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strUiRight_ItemTPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strUiSynthesis_ItemPath, TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SuitModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab",TUiResourceType.EPanel,false);
            GetCombineOrForgeList();
            ATPackage.Instance.RegistResponseCallback<SResponseCombineListMsg247>((int)ProtocolId.Server.SResponseCombineListMsg247, HandlerCombineList);
            ATPackage.Instance.RegistResponseCallback<SItemCombineResultMsg249>((int)ProtocolId.Server.SItemCombineResultMsg249, HandlerCombineResult);
            // Close removes it with the same method group, which unsubscribes this handler.
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += UpdateCombineMaterial;
            base.Open();
        }
        /// <summary>
        /// Forwards the item id only when the view has subscribed; with no subscriber nothing
        /// happens.
        /// </summary>
        private void UpdateCombineMaterial(int nItemId)
        {
            if (EventUpdateCombineMaterial != null)
            {
                EventUpdateCombineMaterial(nItemId);
            }
        }

        /// <summary>
        /// The catalogue must be built before Paras are applied, because GetItemBySort searches
        /// m_dicHCBaseType and GetItemBySubType searches m_ltCombineValues.
        /// </summary>
        private void GetCombineOrForgeList()
        {
            // Only one catalogue is built. For None neither runs, so m_dicHCBaseType stays empty
            // and m_dicForgeData stays null.
            switch (eCombineType)
            {
                case E_CombineType.Combine:
                    GetHCBaseType();
                    break;
                case E_CombineType.Forge:
                    GetForgeData();
                    break;
            }            
            
            // Paras needs at least two entries and a non-zero first entry. For example, {3, 0}
            // selects sort 3 by index and {3, 5} looks up subtype 5 of sort 3, while {0, 5} or a
            // single entry does nothing. The (int) casts unbox, so the entries must be boxed ints.
            if(Paras != null && Paras.Length != 0)
            {
                if(Paras.Length >= 2)
                {
                    if((int)Paras[0] != 0 && (int)Paras[1] == 0)
                    {
                        GetItemBySort((int)Paras[0]);
                    }
                    else if((int)Paras[0] != 0 && (int)Paras[1] != 0)
                    {
                        GetItemBySubType((int)Paras[0], (int)Paras[1]);
                    }
                }
            }

            // Sent for the current mode whether or not Paras matched. The reply is handled in
            // HandlerCombineList.
            RequestCombineList(eCombineType);
        }

        /// <summary>
        /// Unregisters the same two callbacks and the material handler that Open added. The recipe
        /// count list is emptied but kept, so GetCombineResidueCount returns 0 until the next list
        /// response.
        /// </summary>
        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponseCombineListMsg247>((int)ProtocolId.Server.SResponseCombineListMsg247, HandlerCombineList);
            ATPackage.Instance.UnregistResponseCallBack<SItemCombineResultMsg249>((int)ProtocolId.Server.SItemCombineResultMsg249, HandlerCombineResult);
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateCombineMaterial;
            if (m_ltCombineItemInfo != null)
            {
                m_ltCombineItemInfo.Clear();
            }
            base.Close();
        }

        public List<CCombineItemInfo> ltCombineItemInfo
        {
            get { return m_ltCombineItemInfo; }
        }

        /// <summary>
        /// Only sends the request. The reply arrives later in HandlerCombineList, which may switch
        /// eCombineType to the mode the server echoes back.
        /// </summary>
        public void RequestCombineList(E_CombineType type)
        {
            CRequestCombineListMsg246 pMsg = new CRequestCombineListMsg246();
            pMsg.combineType = (int)type;
            ATPackage.Instance.SendToServer(pMsg, m_iMoudlePlay.Master.NetGame);
        }

        public void RequestItemCombine(int nDataId,bool IsSelectedAddItem)
        {
            // The -1 start value is always overwritten: isUseadd goes out as 1 when the flag is
            // set and 0 otherwise.
            int nIsAdd = -1;
            if(IsSelectedAddItem)
            {
                nIsAdd = 1;
            }
            else
            {
                nIsAdd = 0;                
            }
            CItemCombineMsg248 msg = new CItemCombineMsg248();
            msg.itemId = nDataId;
            msg.isUseadd = nIsAdd;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Replaces the whole cache in message order and reuses the list object. An empty
        /// msg.combine leaves an empty list, so every recipe then reports 0 remaining.
        /// </summary>
        private void HandlerCombineList(SResponseCombineListMsg247 msg)
        {
            eCombineType = (E_CombineType)msg.combineType;
            if (m_ltCombineItemInfo == null)
            {
                m_ltCombineItemInfo = new List<CCombineItemInfo>();
            }
            if (m_ltCombineItemInfo.Count > 0)
            {
                m_ltCombineItemInfo.Clear();
            }
            for (int i = 0; i < msg.combine.Count; i++)
            {
                m_ltCombineItemInfo.Add(new CCombineItemInfo(msg.combine[i]));
            }
            m_nVitaltyNum = msg.curVitalityNum;
        }

        /// <summary>
        /// 获取当前合成配方还剩余合成多少次
        /// </summary>
        public int GetCombineResidueCount(int nCombinetId)
        {
            // Linear search in which the first entry with a matching id wins. A null or empty list
            // and an unknown id all give 0, so ShowLackTip treats those recipes as used up.
            if (m_ltCombineItemInfo != null
                && m_ltCombineItemInfo.Count > 0)
            {
                for (int i = 0; i < m_ltCombineItemInfo.Count; i++)
                {
                    if (m_ltCombineItemInfo[i].nCombineDataId == nCombinetId)
                    {
                        return m_ltCombineItemInfo[i].nCombineCount;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Only result 1 is handled. Any other value leaves m_nResultNum, the vitality and
        /// aCombineItemData unchanged and raises no event.
        /// </summary>
        private void HandlerCombineResult(SItemCombineResultMsg249 msg)
        {
            if (msg.result == 1)
            {
                m_nResultNum = msg.result;
                m_nVitaltyNum = msg.curVitalityNum;

                // TryGetValue leaves aCombineItemData null when the id is unknown, so the event
                // can receive null.
                AData<ItemBaseData>.Dict.TryGetValue(msg.resultRandItemId, out aCombineItemData);
                if(EventCombineResult!=null)
                {
                    EventCombineResult(aCombineItemData);
                }
            }
        }

        public int SelectListIndex
        {
            get { return m_nSelectListIndex; }
        }

        public List<ItemBaseData> ltItemListSubTypeList
        {
            get { return m_ltItemListSubtypeList; }
        }

        /// <summary>
        /// Stores the index of the sort among the sorts of m_dicHCBaseType, in the order popup 1
        /// lists them. If nothing matches, the previous index stays.
        /// </summary>
        public void GetItemBySort(int nSort)
        {
            if(m_dicHCBaseType != null && m_dicHCBaseType.Count > 0)
            {
                // ElementAt(i) enumerates the keys again on each step. The stored index is the
                // key's position in enumeration order: with keys enumerated as 2, 5, 7 and nSort
                // 7, the index becomes 2.
                for(int i = 0; i < m_dicHCBaseType.Count; i++)
                {
                    if(m_dicHCBaseType.Keys.ElementAt(i) == nSort)
                    {
                        m_nSelectListIndex = i;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Looks through every sort and every subtype without stopping, so if duplicates exist the
        /// last match wins. With no match, or with m_ltCombineValues null, the previous list stays.
        /// Only subtype lists already built by FilterCombineListBySubType or AddSubTypeList can be
        /// found.
        /// </summary>
        public void GetItemBySubType(int nSort,int nSubType)
        {
            if (m_ltCombineValues != null)
            {
                for (int i = 0; i < m_ltCombineValues.Count; i++)
                {
                    if (m_ltCombineValues[i].m_nSort == nSort)
                    {
                        if (m_ltCombineValues[i].m_ltSubTypeList != null)
                        {
                            for (int j = 0; j < m_ltCombineValues[i].m_ltSubTypeList.Count; j++)
                            {
                                if (m_ltCombineValues[i].m_ltSubTypeList[j].m_nSubType == nSubType)
                                {
                                    m_ltItemListSubtypeList = m_ltCombineValues[i].m_ltSubTypeList[j].m_ltSubTypeItemList;
                                }
                            }
                        } 
                    }
                }
            }
        }

        public Dictionary<int, Dictionary<int, int[]>> dicHCBaseType
        {
            get { return m_dicHCBaseType; }
        }


        /// <summary>
        /// Clears the catalogue and rebuilds it from every HeChengBaseData row, grouping by nType
        /// and then nSubType. Each row's arrItemIds array is stored by reference.
        /// </summary>
        private void GetHCBaseType()
        {
            m_dicHCBaseType.Clear();

            foreach (var pair in AData<HeChengBaseData>.Dict)
            {
                Dictionary<int, int[]> arrSubTypeItemIds = null;
                if (m_dicHCBaseType.ContainsKey(pair.Value.nType))
                {
                    arrSubTypeItemIds = m_dicHCBaseType[pair.Value.nType];
                }
                else
                {
                    arrSubTypeItemIds = new Dictionary<int, int[]>();
                    m_dicHCBaseType.Add(pair.Value.nType, arrSubTypeItemIds);
                }
                
                if (arrSubTypeItemIds.ContainsKey(pair.Value.nSubType))
                {
                    // A later row with the same type and subtype is skipped after the BLog.E call,
                    // so the first such row in enumeration order keeps the slot.
                    BLog.E(this, "QXR:item_combine subtype repeat! Type:"+pair.Value.nType + " subtype:"+pair.Value.nSubType);
                    continue;
                }
                arrSubTypeItemIds.Add(pair.Value.nSubType, pair.Value.arrItemIds);
            }

        }

        public Dictionary<int, Dictionary<string, SelectForgeItemList>> DicForgeData
        {
            get { return m_dicForgeData; }
        }

        /// <summary>
        /// Groups every non-null EquipForgeData row by m_iFirstType and then by the string
        /// m_iSecondType. A null m_ltEquipId becomes an empty list, so GetItemList always has a
        /// list to walk.
        /// </summary>
        private void GetForgeData()
        {
            if(m_dicForgeData == null)
            {
                m_dicForgeData = new Dictionary<int, Dictionary<string, SelectForgeItemList>>();
            }
            m_dicForgeData.Clear();

            foreach (var pair in AData<EquipForgeData>.Dict)
            {
                if(pair.Value != null)
                {
                    int nFirstType = pair.Value.m_iFirstType;
                    string nSec = pair.Value.m_iSecondType;
                    // ToList makes a new list, so the stored ids are separate from the row's own
                    // collection.
                    List<int> equiplt = pair.Value.m_ltEquipId != null ? pair.Value.m_ltEquipId.ToList() : new List<int>();

                    if (m_dicForgeData.ContainsKey(nFirstType))
                    {
                        if (m_dicForgeData[nFirstType].ContainsKey(nSec))
                        {
                            // A later row with the same pair replaces the earlier id list instead
                            // of merging with it, so the last row in enumeration order wins.
                            m_dicForgeData[nFirstType][nSec].ItemIdList = equiplt;
                        }
                        else
                        {
                            SelectForgeItemList selectitemlist = new SelectForgeItemList();
                            m_dicForgeData[nFirstType].Add(nSec, new SelectForgeItemList(equiplt));
                        }
                        
                    }
                    else
                    {
                        Dictionary<string, SelectForgeItemList> selectlist = new Dictionary<string, SelectForgeItemList>();
                        selectlist.Add(nSec, new SelectForgeItemList(equiplt));
                        m_dicForgeData.Add(nFirstType, selectlist);
                    }
                }                
            }
        }

        /// <summary>
        /// 获取装备转化列表
        /// </summary>
        public void GetCombineEquipList()
        {
            // Keeps configured ids in config order, but only those that have item data and a
            // non-zero nCombineId. When the config or its array is missing or empty, the previous
            // list is kept.
            GameConfigCombine pConfigData = GameConfigCombine.Get();
            if(pConfigData != null
                    &&pConfigData.arrCombineEquips!=null
                    &&pConfigData.arrCombineEquips.Length != 0)
            {
                ltItemEquipForCombine = new List<ItemBaseData>();
                for (int i = 0; i < pConfigData.arrCombineEquips.Length; i++)
                {
                    ItemBaseData aItemData = null;
                    AData<ItemBaseData>.Dict.TryGetValue(pConfigData.arrCombineEquips[i], out aItemData);
                    if (aItemData != null)
                    {
                        if (aItemData.nCombineId != 0)
                        {
                            ltItemEquipForCombine.Add(aItemData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取物品转化列表
        /// </summary>
        public void GetCombineNormalList()
        {
            // Uses the same filter as GetCombineEquipList, with one difference: an empty
            // arrCombineItems still replaces the list with an empty one. Only a null config or a
            // null array keeps the previous list.
            GameConfigCombine pConfigData = GameConfigCombine.Get();
            if(pConfigData != null
                    && pConfigData.arrCombineItems != null)
            {
                ltItemNormalForCombine = new List<ItemBaseData>();
                for (int i = 0; i < pConfigData.arrCombineItems.Length; i++)
                {
                    ItemBaseData aItemData = null;
                    AData<ItemBaseData>.Dict.TryGetValue(pConfigData.arrCombineItems[i], out aItemData);
                    if (aItemData != null)
                    {
                        if (aItemData.nCombineId != 0)
                        {
                            ltItemNormalForCombine.Add(aItemData);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Returns the stored list when IsExistData finds one for this sort and subtype. Otherwise
        /// it builds a list from m_dicHCBaseType, keeping ids that have item data and a non-zero
        /// nCombineId, and hands it to the group for _nType. It returns null after a BLog.E call
        /// when the type or the subtype is not in the catalogue.
        /// </summary>
        public List<ItemBaseData> GetCombineNormalListBySelectType(int _nType,int _nSubType)
        {
            List<ItemBaseData> ltCombineData = null;
            if (!IsExistData(_nType, _nSubType, out ltCombineData))
            {
                Dictionary<int, int[]> listItem = null;
                if (m_dicHCBaseType.TryGetValue(_nType, out listItem))
                {
                    int[] iIds;
                    if (listItem.TryGetValue(_nSubType, out iIds))
                    {
                        ltCombineData = new List<ItemBaseData>();
                        for (int i = 0; i < iIds.Length; i++)
                        {
                            ItemBaseData aItemData = null;
                            AData<ItemBaseData>.Dict.TryGetValue(iIds[i], out aItemData);
                            if (aItemData != null)
                            {
                                if (aItemData.nCombineId != 0)
                                {
                                    ltCombineData.Add(aItemData);
                                }
                            }
                        }

                        // Created here so that IsExistCombine and later IsExistData calls have a
                        // list to search.
                        if (m_ltCombineValues == null)
                        {
                            m_ltCombineValues = new List<FuncVlaueCombine>();
                        }
                        // Uses the existing group for _nType from m_ltCombineValues, or a new
                        // group built from the type id.
                        FuncVlaueCombine aCombineValue = null;
                        if (!IsExistCombine(_nType,out aCombineValue))
                        {
                            aCombineValue = new FuncVlaueCombine(_nType);                                                        
                        }
                        // AddSubTypeList ignores the call when the group already has this subtype,
                        // so the first list stored for a subtype is the one kept.
                        aCombineValue.AddSubTypeList(_nType, _nSubType, ltCombineData);

                        return ltCombineData;
                    }
                    BLog.E(this, "QXR:类型:" + _nType + "找不到subtype：" + _nSubType +"不在item_hecheng");
                    return null;
                }
                BLog.E(this, "QXR:类型:"+_nType+"不在item_hecheng");
                return null;
            }
            else
            {
                return ltCombineData;
            }
        }

        /// <summary>
        /// Succeeds only when both the sort group and its subtype entry exist. _list is then the
        /// stored list itself, the same object later callers receive.
        /// </summary>
        private bool IsExistData(int _nType,int _SubType,out List<ItemBaseData> _list)
        {
            if (m_ltCombineValues == null)
            {
               _list = null;
               return false;
            }
            FuncVlaueCombine aGombineValue = null;
            if(!IsExistCombine(_nType,out aGombineValue))
            {
                _list = null;
                return false;
            }
            return aGombineValue.IsExist(_SubType,out _list);
            
        }

        public List<FuncVlaueCombine> ltCombineValues
        {
            get { return m_ltCombineValues; }
        }

        /// <summary>
        /// 转化列表过滤
        /// </summary>
        public List<FuncVlaueCombine> InitCombineFilterByType
        {
            // Returns the same list as ltCombineValues; reading it filters nothing.
            get { return m_ltCombineValues; }
        }

        /// <summary>
        /// Rebuilds m_ltCombineValues from ltItemNormalForCombine, one group per distinct sort in
        /// first-seen order. Later items of a sort go through that group's AddSortItem, which drops
        /// repeated ids. For example, A (sort 1), B (sort 2) and C (sort 1) give [1: A, C] and [2:
        /// B]. Subtype lists stay null until FilterCombineListBySubType runs on each group.
        /// </summary>
        private List<FuncVlaueCombine> InitCombineFilterList()
        {
            m_ltCombineValues = new List<FuncVlaueCombine>();            
            if (ltItemNormalForCombine != null)
            {
                for (int i = 0; i < ltItemNormalForCombine.Count; i++)
                {
                    if (!IsExistCombine(ltItemNormalForCombine[i].sort))
                    {
                        FuncVlaueCombine CombineValue = new FuncVlaueCombine(ltItemNormalForCombine[i]);
                        m_ltCombineValues.Add(CombineValue);
                    }
                    else
                    {
                        if (m_ltCombineValues != null)
                        {
                            for (int j = 0; j < m_ltCombineValues.Count; j++)
                            {
                                if (m_ltCombineValues[j].m_nSort == ltItemNormalForCombine[i].sort)
                                {
                                    m_ltCombineValues[j].AddSortItem(ltItemNormalForCombine[i]);
                                }
                            }
                        }
                    }
                }
            }

            return m_ltCombineValues;
        }

        /// <summary>
        /// Linear search by m_nSort; returns false when the list is null.
        /// </summary>
        private bool IsExistCombine(int nSort)
        {
            if (m_ltCombineValues != null)
            {
                for (int i = 0; i < m_ltCombineValues.Count; i++)
                {
                    if (m_ltCombineValues[i].m_nSort == nSort)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Does the same search and also returns the first matching group, or null when there is
        /// none.
        /// </summary>
        private bool IsExistCombine(int nSort,out FuncVlaueCombine _CombineValue)
        {
            if(m_ltCombineValues != null)
            {
                for(int i = 0; i < m_ltCombineValues.Count; i++)
                {
                    if(m_ltCombineValues[i].m_nSort == nSort)
                    {
                        _CombineValue = m_ltCombineValues[i];
                        return true;
                    }
                }
            }
            _CombineValue = null;
            return false;
        }

        public List<FuncValueForge> ltFuncValueForge
        {
            get { return m_ltFuncValueForge; }
        }

        /// <summary>
        /// Rebuilds m_ltFuncValueForge in place from ltItemEquipForCombine, one FuncValueForge per
        /// distinct subtype in first-seen order. Unlike the combine groups, AddSortItem here keeps
        /// duplicate items. Weight bands are filled only when FilterForgeListBySubType is called on
        /// each group.
        /// </summary>
        private void InitForgeFilterList()
        {
            if (m_ltFuncValueForge == null)
            {
                m_ltFuncValueForge = new List<FuncValueForge>();
            }
            m_ltFuncValueForge.Clear();
            if (ltItemEquipForCombine != null)
            {
                for (int i = 0; i < ltItemEquipForCombine.Count; i++)
                {
                    if (!IsExistForge(ltItemEquipForCombine[i].subtype))
                    {
                        FuncValueForge equipValue = new FuncValueForge(ltItemEquipForCombine[i]);
                        m_ltFuncValueForge.Add(equipValue);
                    }
                    else
                    {
                        if (m_ltFuncValueForge != null)
                        {
                            for (int j = 0; j < m_ltFuncValueForge.Count; j++)
                            {
                                if (ltItemEquipForCombine[i].subtype == m_ltFuncValueForge[j].m_nSubType)
                                {
                                    m_ltFuncValueForge[j].AddSortItem(ltItemEquipForCombine[i]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by m_nSubType; returns false while the list is null.
        /// </summary>
        private bool IsExistForge(int nSubType)
        {
            if (m_ltFuncValueForge != null)
            {
                for (int i = 0; i < m_ltFuncValueForge.Count; i++)
                {
                    if (m_ltFuncValueForge[i].m_nSubType == nSubType)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Holds the outcome of the last ShowLackTip run, so read it right after ContentCondition.
        /// </summary>
        public bool IsEnough
        {
            get { return m_bIsEnough; }
        }

        /// <summary>
        /// The parameter hides the eCombineType field, so the caller's mode picks the pair of tip
        /// text ids. For None neither branch runs, and m_bIsEnough keeps its old value.
        /// </summary>
        public void ContentCondition(E_CombineType eCombineType, CombineItemData aCombineData)
        {            
            switch (eCombineType)
            {
                case E_CombineType.Combine:
                    ShowLackTip(aCombineData, 90090804, 90090806);
                    break;
                case E_CombineType.Forge:
                    ShowLackTip(aCombineData, 90090805, 90090807);
                    break;
            }

        }

        /// <summary>
        /// Checks in a fixed order: role level, then the first required skill, then remaining
        /// crafts for recipes that need study. It shows the first failure and returns early, with
        /// m_bIsEnough false. Nothing happens when aCombineData is null.
        /// </summary>
        public void ShowLackTip(CombineItemData aCombineData, int nLackRoleLevelTipId, int nLackRoleInterestLevelId)
        {
            if (aCombineData != null)
            {                
                // Reset first, so every early return below leaves the result false.
                bool bIsEnough = m_bIsEnough = false;
                if (m_iMoudlePlay.RoleInfo.RoleLevel >= aCombineData.use_pre_level)
                {
                    // Only the first use_pre_interestId entry is checked. Its nItemId is used as
                    // the interest id and its nItemCount as the level that interest must reach.
                    if (aCombineData.use_pre_interestId != null
                        && aCombineData.use_pre_interestId.Length > 0
                        && aCombineData.use_pre_interestId[0] != null)
                    {
                        int nInterestId = aCombineData.use_pre_interestId[0].nItemId;
                        CInterestInfo pInterestInfo = MoudlePlay.RoleInfo.GetInterestInfoById(nInterestId);
                        if (pInterestInfo == null)
                        {                            
                            m_iMoudlePlay.ShowNotice(ShowInterestTip(nLackRoleInterestLevelId, aCombineData), 0, true);
                            return;
                        }
                        else if (pInterestInfo != null && pInterestInfo.nLevel < aCombineData.use_pre_interestId[0].nItemCount||pInterestInfo.nState ==0)
                        {                            
                            m_iMoudlePlay.ShowNotice(ShowInterestTip(nLackRoleInterestLevelId, aCombineData), 0, true);
                            return;
                        }                        
                    }                    
                }
                else
                {
                    // The level tip is formatted with the required use_pre_level as its first
                    // argument.
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(nLackRoleLevelTipId), aCombineData.use_pre_level), 0, true);
                    return;
                }
                // When study_pre is non-zero the server's remaining count must also be non-zero. A
                // count of 0 blocks the craft, and a recipe missing from the list also counts as
                // 0.
                if(aCombineData.study_pre != 0)
                {
                    int nResidueCount = GetCombineResidueCount(aCombineData.iId);
                    if(nResidueCount == 0)
                    {
                        m_iMoudlePlay.ShowNotice(90091342, 0);
                        return;
                    }
                }

                bIsEnough = true;
                m_bIsEnough = bIsEnough;
            }
        }

        /// <summary>
        /// aCombineData must not be null. It returns true only when silver covers nCoin_cost, gold
        /// covers nGold_cost and vitality covers nVitality_cost. Each of these shortfalls shows its
        /// own notice. For example, a cost of 100 silver with 80 in hand stops at the first check.
        /// </summary>
        public bool CanSendCombineMsg(CombineItemData aCombineData)
        {
            var pRoleInfo = m_iMoudlePlay.RoleInfo;
            if (pRoleInfo.Silver < aCombineData.nCoin_cost)
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90090215), 0, true);
                return false;
            }
            if (pRoleInfo.Gold < aCombineData.nGold_cost)
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90090214), 0, true);
                return false;
            }
            if (pRoleInfo.Gold >= aCombineData.nCoin_cost ||
                pRoleInfo.Silver >= aCombineData.nGold_cost)
            {
                if (pRoleInfo.Vitality >= aCombineData.nVitality_cost)
                {
                    return true;
                }
                else
                {
                    // The notice text comes from one text id, formatted with another looked-up
                    // text as its argument.
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090502), CTools.GetTextByStrID(90020040)), 0, true);
                }
            }
            return false;
        }

        public string ShowInterestTip(int nLackRoleInterestLevelId, CombineItemData aCombineData)
        {
            // Uses the Dict indexer rather than TryGetValue, so the first prerequisite's interest
            // id must exist in InterestData. The name and the required level fill the tip's format
            // string.
            return string.Format(CTools.GetTextByStrID(nLackRoleInterestLevelId),AData<InterestData>.Dict[aCombineData.use_pre_interestId[0].nItemId].name, aCombineData.use_pre_interestId[0].nItemCount);
        }
      

        /// <summary>
        /// material is engouth
        /// </summary>
        public bool IsMatreialEngouth(CombineItemData aCombineData, bool bIsAdd)
        {
            bool bIsEngouth = true;
            if (aCombineData != null && aCombineData.ltCombineItemInfo != null)
            {
                // Every base material must be in the bag in at least its nItemCount, counted with
                // GetItemCountIgnoreBind(id, true). The first shortfall returns false at once.
                for (int i = 0; i < aCombineData.ltCombineItemInfo.Length; i++)
                {
                    int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aCombineData.ltCombineItemInfo[i].nItemId, true);
                    if ( nCount< aCombineData.ltCombineItemInfo[i].nItemCount )
                    {
                        return false;
                    }
                }

                // bIsEngouth is still true here because every shortfall has already returned. With
                // bIsAdd set, the extra materials in ltCombintAddInfo are checked the same way.
                if (bIsEngouth && bIsAdd)
                {
                    if (aCombineData.ltCombintAddInfo != null)
                    {
                        for (int j = 0; j < aCombineData.ltCombintAddInfo.Length; j++)
                        {
                            int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aCombineData.ltCombintAddInfo[j].nItemId, true);
                            if (nCount < aCombineData.ltCombintAddInfo[j].nItemCount)
                            {
                               
                                return false;
                            }
                        }                        
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            // Reached for a null recipe or a null base material list, and also when bIsAdd is set
            // and ltCombintAddInfo is null.
            return false;
        }


        public List<int> BagExistCount
        {
            get { return m_ltBagExistCount; }
        }

        /// <summary>
        /// BagExistCount always becomes a new list. It stays empty unless both arguments are
        /// non-null and materuals_type is 1; it then holds one bag count per base material in
        /// recipe order. aItemData is only tested for null.
        /// </summary>
        public void RefreshMatrialCount(CombineItemData aCombineData, ItemBaseData aItemData)
        {
            ItemBaseData aItemdata = null;
            m_ltBagExistCount = new List<int>();
            if (aCombineData != null && aItemData!=null && aCombineData.materuals_type == 1)
            {
                for (int i = 0; i < aCombineData.ltCombineItemInfo.Length; i++)
                {
				    // The indexer needs every material id to exist in item data; the looked-up iId
				    // is then counted in the bag.
				    aItemdata = AData<ItemBaseData>.Dict[aCombineData.ltCombineItemInfo[i].nItemId];
                    m_nBagCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemdata.iId, true);
                    m_ltBagExistCount.Add(m_nBagCount);
                }
            }
        }

        /// <summary>
        /// Passes both arguments to EventOnToggleShowProperty, but only when something has
        /// subscribed.
        /// </summary>
        public void OnToggleShowAddProperty(bool bIsShow, ItemBaseData aItemData)
        {
            if (EventOnToggleShowProperty != null)
            {
                EventOnToggleShowProperty(bIsShow, aItemData);
            }
        }

        /// <summary>
        /// None and any unlisted value fall back to base.UIType(). Because HandlerCombineList
        /// rewrites eCombineType, the reported type follows the server's mode after a response.
        /// </summary>
        public override E_UIForType UIType()
        {
            switch (eCombineType)
            {
                case E_CombineType.None:
                    return base.UIType();
                case E_CombineType.Combine:
                    return E_UIForType.UI_InterestCombine;
                case E_CombineType.Forge:
                    return E_UIForType.UI_InterestForging;
                default:
                    return base.UIType();
            }
        }

        /// <summary>
        /// Holds one forge entry's item ids and turns them into item data when first asked.
        /// </summary>
        public class SelectForgeItemList
        {
            private List<int> m_ltItemId;
            public List<int> ItemIdList
            {
                get
                {
                    return m_ltItemId;
                }
                set
                {
                    m_ltItemId = value;
                }
            }

            private List<ItemBaseData> m_ltItemData;
            public SelectForgeItemList()
            {                
            }

            public SelectForgeItemList(List<int> list)
            {
                m_ltItemId = list;
            }

            /// <summary>
            /// The list is built on the first call and cached, so later changes to ItemIdList are
            /// not reflected. Ids without item data are skipped. ItemIdList must be set before the
            /// first call, because the parameterless constructor leaves it null.
            /// </summary>
            public List<ItemBaseData> GetItemList()
            {
                if (m_ltItemData == null)
                {
                    m_ltItemData = new List<ItemBaseData>();                    
                    for (int j = 0; j < m_ltItemId.Count; j++)
                    {
                        ItemBaseData aItemData = null;
                        if (AData<ItemBaseData>.Dict.TryGetValue(m_ltItemId[j], out aItemData))
                        {
                            m_ltItemData.Add(aItemData);                            
                        }
                    }
                }


                return m_ltItemData;
            }
        }

        /// <summary>
        /// 当前转化种类的子类型
        /// </summary>
        public class CSubTypeItem
        {
            public int m_nSubType;
            public string m_strName;
            public List<ItemBaseData> m_ltSubTypeItemList = new List<ItemBaseData>();

            /// <summary>
            /// Starts the group with this item. Its name comes from the item's sort and subtype.
            /// </summary>
            public CSubTypeItem(ItemBaseData aItemData)
            {
                m_nSubType = aItemData.subtype;
                m_strName = ItemSortData.GetSubTypeName(aItemData.sort,aItemData.subtype);
                AddSubType(aItemData);
            }
            public void AddSubType(ItemBaseData aItemData)
            {
                if (m_ltSubTypeItemList == null)
                {
                    m_ltSubTypeItemList = new List<ItemBaseData>();
                }
                m_ltSubTypeItemList.Add(aItemData);
            }

            /// <summary>
            /// Keeps the given list by reference, so it is the same object that
            /// GetCombineNormalListBySelectType returned.
            /// </summary>
            public CSubTypeItem(int _nType,int _nSubType, List<ItemBaseData> _list)
            {
                 m_nSubType = _nSubType;
                 m_strName = ItemSortData.GetSubTypeName(_nType, _nSubType);
                 m_ltSubTypeItemList = _list;
            }
        }
        /// <summary>
        /// 当前转化种类
        /// </summary>
        public class FuncVlaueCombine
        {
            public string m_strSortName;
            public int m_nSort;

            public List<CSubTypeItem> m_ltSubTypeList;

            /// <summary>
            /// 总表
            /// </summary>
            public List<ItemBaseData> m_ltSortItemList = new List<ItemBaseData>();

            /// <summary>
            /// Group for the item's sort, seeded with that item. Its name comes from
            /// ItemSortData.GetSortName.
            /// </summary>
            public FuncVlaueCombine(ItemBaseData aItemData)
            {
                m_strSortName = ItemSortData.GetSortName(aItemData.sort);
                m_nSort = aItemData.sort;
                AddSortItem(aItemData);
            }

            /// <summary>
            /// Empty group that uses the type id as its sort. Its items arrive later through
            /// AddSubTypeList.
            /// </summary>
            public FuncVlaueCombine(int _nType)
            {
                m_strSortName = ItemSortData.GetSortName(_nType);
                m_nSort = _nType;
            }

            /// <summary>
            /// Skips an item whose iId is already present, so each id appears at most once in the
            /// sort list.
            /// </summary>
            public void AddSortItem(ItemBaseData aItemData)
            {
                if (m_ltSortItemList == null)
                {
                    m_ltSortItemList = new List<ItemBaseData>();
                }
                for (int i = 0; i < m_ltSortItemList.Count; i++)
                {
                    if(aItemData.iId == m_ltSortItemList[i].iId)
                    {
                        return;
                    }
                }
                m_ltSortItemList.Add(aItemData);
            }

            /// <summary>
            /// 根据转化种类的subType过滤
            /// </summary>
            public void FilterCombineListBySubType()
            {
                if (m_ltSubTypeList == null)
                {
                    m_ltSubTypeList = new List<CSubTypeItem>();
                }
                // Cleared and rebuilt from m_ltSortItemList on each call, one CSubTypeItem per
                // distinct subtype in first-seen order. Lists added earlier through AddSubTypeList
                // are dropped.
                m_ltSubTypeList.Clear();
                if (m_ltSortItemList != null)
                {
                    for (int i = 0; i < m_ltSortItemList.Count; i++)
                    {
                        if (!IsExist(m_ltSortItemList[i].subtype))
                        {
                            m_ltSubTypeList.Add(new CSubTypeItem(m_ltSortItemList[i]));
                        }
                        else
                        {
                            for (int j = 0; j < m_ltSubTypeList.Count; j++)
                            {
                                if (m_ltSubTypeList[j].m_nSubType == m_ltSortItemList[i].subtype)
                                {
                                    m_ltSubTypeList[j].AddSubType(m_ltSortItemList[i]);
                                }
                            }
                        }

                    }
                }


            }

            private bool IsExist(int nSubType)
            {
                if (m_ltSubTypeList != null)
                {
                    for (int i = 0; i < m_ltSubTypeList.Count; i++)
                    {
                        if (m_ltSubTypeList[i].m_nSubType == nSubType)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Finds the first subtype entry that matches and returns its stored list itself. When
            /// there is no match, or no entries, it returns null and false.
            /// </summary>
            public bool IsExist(int nSubType,out List<ItemBaseData> _list)
            {
                 if (m_ltSubTypeList != null)
                 {
                     for (int i = 0; i < m_ltSubTypeList.Count; i++)
                     {
                         if (m_ltSubTypeList[i].m_nSubType == nSubType)
                         {
                             _list = m_ltSubTypeList[i].m_ltSubTypeItemList;
                             return true;
                         }
                     }
                 }
                _list = null;
                return false;
            }

            /// <summary>
            /// Does nothing when the subtype is already present, so the first list given for a
            /// subtype is kept.
            /// </summary>
            public void AddSubTypeList(int _nType,int _subType,List<ItemBaseData> _list)
            {
                if(!IsExist(_subType))
                {
                    CSubTypeItem value = new CSubTypeItem(_nType, _subType, _list);
                    if(m_ltSubTypeList == null)
                    {
                        m_ltSubTypeList = new List<CSubTypeItem>();
                    }
                    m_ltSubTypeList.Add(value);
                }
            }
           
        }

        /// <summary>
        /// One configured weight band with its minimum, maximum and display name. Its items are
        /// filled by FuncValueForge.FilterForgeListBySubType.
        /// </summary>
        public class ForgeWeight
        {
            public string strEquipWeightName;
            public int m_nMinWeight;
            public int m_nMaxWeight;
            public List<ItemBaseData> ltEquipWeightItem = new List<ItemBaseData>();
            public ForgeWeight(GameConfigData.WeightPairStruct weightPairStruct)
            {
                m_nMinWeight = weightPairStruct.m_nMinWeight;
                m_nMaxWeight = weightPairStruct.m_nMaxWeight;
                // The band name is a text template filled with the band's minimum and maximum
                // weights.
                strEquipWeightName = CTools.GetTextByStrID(90191258, weightPairStruct.m_nMinWeight, weightPairStruct.m_nMaxWeight);
            }

            public void AddWeightItem(ItemBaseData aItemData)
            {
                if (ltEquipWeightItem != null)
                {
                    ltEquipWeightItem.Add(aItemData);
                }
            }
        }
        /// <summary>
        /// Equipment of one subtype, split into weight bands by FilterForgeListBySubType.
        /// </summary>
        public class FuncValueForge
        {
            public string m_strSortName;
            public int m_nSubType;
            public List<ForgeWeight> m_ltSubTypeList;//重量
            public List<ItemBaseData> m_ltEquipItemList = new List<ItemBaseData>();
            public FuncValueForge(ItemBaseData aItemData)
            {
                m_nSubType = aItemData.subtype;
                m_strSortName = ItemSortData.GetSubTypeName(99, aItemData.subtype);
                AddSortItem(aItemData);
            }

            public void AddSortItem(ItemBaseData aItemData)
            {
                if (m_ltEquipItemList == null)
                {
                    m_ltEquipItemList = new List<ItemBaseData>();
                }
                // Unlike FuncVlaueCombine.AddSortItem, this keeps repeated items.
                m_ltEquipItemList.Add(aItemData);
            }

            /// <summary>
            /// Rebuilds the bands from GameConfigData weight_item on each call and puts each item
            /// into every band whose inclusive range holds its equip.weight. Bands left empty are
            /// then removed. For example, with bands 0–10 and 10–20, an item of weight 10 goes into
            /// both and one of weight 25 into neither.
            /// </summary>
            public void FilterForgeListBySubType()
            {
                if (m_ltSubTypeList == null)
                {
                    m_ltSubTypeList = new List<ForgeWeight>();
                }
                m_ltSubTypeList.Clear();
                GameConfigData.WeightPairStruct[] itemWeight = GameConfigData.Get().weight_item;
                if (itemWeight != null)
                {
                    for (int i = 0; i < itemWeight.Length; i++)
                    {
                        m_ltSubTypeList.Add(new ForgeWeight(itemWeight[i]));
                    }
                }
                
                if(itemWeight != null && m_ltEquipItemList != null)
                {
                    for (int i = 0; i < m_ltEquipItemList.Count; i++)
                    {
                        if (m_ltSubTypeList != null)
                        {
                            for (int j = 0; j < m_ltSubTypeList.Count; j++)
                            {
                                if (m_ltEquipItemList[i].equip.weight >= m_ltSubTypeList[j].m_nMinWeight && m_ltEquipItemList[i].equip.weight <= m_ltSubTypeList[j].m_nMaxWeight)
                                {
                                    m_ltSubTypeList[j].AddWeightItem(m_ltEquipItemList[i]);
                                }
                            }
                        }
                    }
                }

                if (m_ltSubTypeList != null)
                {
                    // Walks backwards so that RemoveAt does not shift entries that are still to be
                    // checked.
                    for (int k = m_ltSubTypeList.Count - 1; k >= 0; k--)
                    {
                        if (m_ltSubTypeList[k].ltEquipWeightItem == null || m_ltSubTypeList[k].ltEquipWeightItem.Count == 0)
                        {
                            m_ltSubTypeList.RemoveAt(k);
                        }
                    }
                }
            }

            /// <summary>
            /// True when the item's equip.weight falls inside any current band's inclusive range.
            /// False when there are no bands or the item is null.
            /// </summary>
            private bool IsExist(ItemBaseData aItemData)
            {
                if (m_ltSubTypeList != null && aItemData != null)
                {
                    for (int i = 0; i < m_ltSubTypeList.Count; i++)
                    {
                        if(aItemData.equip.weight >= m_ltSubTypeList[i].m_nMinWeight &&aItemData.equip.weight <= m_ltSubTypeList[i].m_nMaxWeight)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }



        /// <summary>
        /// Read-only copy of one server CombineInfo, holding the recipe id and the remaining count
        /// that GetCombineResidueCount returns.
        /// </summary>
        public class CCombineItemInfo
        {
            private int m_nCombineDataId;
            private int m_nCombineCount;

            public int nCombineDataId
            {
                get { return m_nCombineDataId; }
            }

            public int nCombineCount
            {
                get { return m_nCombineCount; }
            }

            public CCombineItemInfo(CombineInfo aCombineInfo)
            {
                m_nCombineDataId = aCombineInfo.combineId;
                m_nCombineCount = aCombineInfo.combineNum;
            }


        }
    }
}
