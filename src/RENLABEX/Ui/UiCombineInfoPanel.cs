/*
 * Builds and drives a filtered item list for combining or forging. Init(UiCombineLogic) must run
 * first, because almost every method reads m_aUiCombineLogic; it then builds the combine or forge
 * filters depending on eCombineType. Two popup lists act as a two-level filter: choosing an entry
 * in the first rebuilds the second and selects its first entry, and the second's handlers rebuild
 * the rows. A rebuild clears the old rows with RemoveTableList, sorts the chosen items, creates
 * one UiCombineItemPanel per item under m_uiMaterialList and shows the first item in the center
 * and right panels. ltCombineItemList tracks the rows on screen, and Release tears them down along
 * with the child panels and popups.
 */
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Panel that owns the item rows and both filter popups; clicks on a row come back through
    /// OnSelectedItem.
    /// </summary>
    public class UiCombineInfoPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Rows currently shown, in sorted order. GetCombineItem appends to it, and RemoveTableList
        /// empties it only while m_aUiCombineLogic is set.
        /// </summary>
        private List<UiCombineItemPanel> ltCombineItemList = new List<UiCombineItemPanel>();
        //合成或锻造列表
        [SerializeField, Tooltip("material_list下的table")]
        public UITable m_uiMaterialList;
        /// <summary>
        /// Scroll view reset after each rebuild so the new list starts at its beginning.
        /// </summary>
        public UIScrollView m_uiMateraListView;
        /// <summary>
        /// First-level filter. Its item data depends on the path that filled it: a boxed int sort
        /// key, a FuncVlaueCombine, a FuncValueForge or a boxed int forge key.
        /// </summary>
        public LiteExtra.RENLABEXPopupList m_uiClassButton1;
        /// <summary>
        /// Second-level filter. Its item data is a CSubTypeItem, a KeyValuePair of sort and
        /// subtype, a ForgeWeight or a string key, matching the first button's path.
        /// </summary>
        public LiteExtra.RENLABEXPopupList m_uiClassButton2;
        public UiCombineCenterInfoPanel m_aCombineCenterInfoPanel;
        public UILabel m_uiButton1Label;
        public UILabel m_uiButton2Label;
        public UiCombineRightPanel m_aCombineRightPanel;

        [SerializeField, Tooltip("合成或锻造列表listControllier")]
        private RENLABEXListControl m_uiItemListControl;
        [SerializeField, Tooltip("合成或锻造列表ScrollView")]
        private UIScrollView m_uiScrollViewItemList;

        /// <summary>
        /// Data source for every list. It is set in Init(UiCombineLogic) and cleared in Release.
        /// </summary>
        private UiCombineLogic m_aUiCombineLogic;
        /// <summary>
        /// The weight range of the last ForgeWeight chosen in OnChangeBtn2. OnChangeBtn1 uses it to
        /// reopen the same range after a category change. Both values at zero means no range is
        /// remembered.
        /// </summary>
        private int m_nMinWeight = 0;
        private int m_nMaxWeight = 0;
        /// <summary>
        /// Category used by the list-based combine path. It defaults to the first entry in
        /// InitCombineFilterSortValues(List) and is replaced in OnCombineBtn1.
        /// </summary>
        private UiCombineLogic.FuncVlaueCombine m_aFuncValueCombine;//当前合成的列表
        /// <summary>
        /// Category used by the list-based forge path. It defaults to the first entry in
        /// InitFoegeFilterSubTypeValue and is replaced in OnChangeBtn1.
        /// </summary>
        private UiCombineLogic.FuncValueForge m_aFuncValueForge;//当前锻造的列表
        /// <summary>
        /// Outer key into DicForgeData, taken from the first popup in OnChangeBtnFirst.
        /// </summary>
        private int m_iFirstBtnType = 0;//第一级按钮数值
        /// <summary>
        /// Inner key into DicForgeData[m_iFirstBtnType], taken from the second popup in
        /// OnChangeSecondTypeBtn.
        /// </summary>
        private string m_sSecondBtnType = string.Empty;//第二级按钮数值


        /// <summary>
        /// Jumps the list to the given item. Nothing happens when the id is -1, the id is not in
        /// AData&lt;ItemBaseData&gt;.Dict, or the first popup is missing.
        /// </summary>
        public void ChangeShopItem(int nItemID)
        {
            if (m_uiClassButton1 != null && nItemID != -1)
            {
                RENLABEX.Data.ItemBaseData aItemData = null;
                if (AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(nItemID, out aItemData))
                {
                    // Asks the logic to fill ltItemListSubTypeList for the item's sort and
                    // subtype. The next step rebuilds the rows from that list.
                    m_aUiCombineLogic.GetItemBySubType(aItemData.sort, aItemData.subtype);
                    if (m_aUiCombineLogic.ltItemListSubTypeList != null)
                    {
                        OnSelectSubTypeInfo(aItemData.sort, aItemData.subtype, m_aUiCombineLogic.ltItemListSubTypeList);
                    }
                    // Row selection is deferred through TimeCallBack with a zero delay. It then
                    // calls OnSelectedItem on every row whose ItemData id equals the requested id,
                    // which is more than one row if the list holds duplicates.
                    TimeCallBack.DelegateNormalCallBack TODOFunc = (iTarget1) =>
                    {
                        if (ltCombineItemList != null)
                        {
                            for (int i = 0; i < ltCombineItemList.Count; i++)
                            {
                                if (ltCombineItemList[i] != null && ltCombineItemList[i].ItemData != null && ltCombineItemList[i].ItemData.iId == aItemData.iId)
                                {
                                    ltCombineItemList[i].OnSelectedItem(null);
                                }
                            }
                        }
                    };
                    TimeCallBack.BeginForNormalCallBack(this, 0, TODOFunc, TimeCallBack.E_Style.Normal);
                }
            }
        }

        /// <summary>
        /// Gives the center and right panels the shared UiLogic and initializes them before
        /// base.Init. The right panel receives m_aUiCombineLogic at this point, so that field must
        /// already be set; Init(UiCombineLogic) sets it before calling here.
        /// </summary>
        public override void Init()
        {
            if (m_aCombineCenterInfoPanel != null)
            {
                m_aCombineCenterInfoPanel.UiLogic = UiLogic;
                m_aCombineCenterInfoPanel.Init();
            }
            if(m_aCombineRightPanel != null)
            {
                m_aCombineRightPanel.UiLogic = UiLogic;
                m_aCombineRightPanel.InitLogic(m_aUiCombineLogic);
            }
            base.Init();
        }
        /// <summary>
        /// Stores the logic and clears the remembered weight range, then runs Init so the child
        /// panels get the new logic, and only then builds the filters. If eCombineType is neither
        /// Combine nor Forge, no filters are built, but the right panel is still told the type.
        /// </summary>
        public void Init(UiCombineLogic m_uiCombineLogic)
        {
            m_aUiCombineLogic = m_uiCombineLogic;
            m_nMinWeight = 0;
            m_nMaxWeight = 0;
            Init();
            if (m_uiCombineLogic.eCombineType == E_CombineType.Combine)
                InitCombineFilterValues();
            else if (m_uiCombineLogic.eCombineType == E_CombineType.Forge)
            {
                InitForgeFilterValues();
            }
            m_aCombineRightPanel.OnCombineButtonLabel(m_uiCombineLogic.eCombineType);
        }
        /// <summary>
        /// Creates one row from the material prefab under the table and registers it. It returns
        /// without effect when the table is missing or the prefab fails to load. An object without
        /// a UiCombineItemPanel is created but not tracked.
        /// </summary>
        public void GetCombineItem(RENLABEX.Data.ItemBaseData aItemCell)
        {
            if (m_uiMaterialList)
            {
                GameObject aPanelObj = m_aUiCombineLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/synthesiswindow_material.prefab", m_uiMaterialList.transform);
                if (aPanelObj == null)
                {
                    return;
                }
                UiCombineItemPanel m_uiCombinePanel = aPanelObj.GetComponent<UiCombineItemPanel>();
                if (m_uiCombinePanel != null)
                {
                    // UiLogic is assigned before Init and Setup so the row is configured before it
                    // is filled with the item.
                    m_uiCombinePanel.UiLogic = UiLogic;
                    m_uiCombinePanel.Init();
                    m_uiCombinePanel.Setup(aItemCell);
                    // Row clicks come back to this panel, which deselects the other rows and
                    // updates the detail panels.
                    m_uiCombinePanel.EventOnSynthesis = OnSelectedItem;
                    ltCombineItemList.Add(m_uiCombinePanel);
                }
            }
        }
        /// <summary>
        /// Clears every row's selection first. Rows are released and their objects handed back to
        /// the logic only when the logic is present, and only then is the list emptied.
        /// </summary>
        public void RemoveTableList()
        {
            if (ltCombineItemList != null)
            {
                for (int i = 0; i < ltCombineItemList.Count; i++)
                {
                    ltCombineItemList[i].IsSelectItem(false);
                }
                if (m_aUiCombineLogic != null)
                {
                    for (int i = 0; i < ltCombineItemList.Count; i++)
                    {
                        ltCombineItemList[i].Release();
                        m_aUiCombineLogic.RemovePanel(ltCombineItemList[i].gameObject);
                    }
                    ltCombineItemList.Clear();
                }
            }
        }

        #region Combine Methods
        /// <summary>
        /// Fills the first popup from the keys of dicHCBaseType, then selects the entry at the
        /// logic's SelectListIndex.
        /// </summary>
        public void InitCombineFilterValues()
        {
            InitCombineFilterSortValues(m_aUiCombineLogic.dicHCBaseType);
            if (m_uiClassButton1 != null)
            {
                m_uiClassButton1.DirectSelect(m_aUiCombineLogic.SelectListIndex);
            }
        }

        /// <summary>
        /// List-based combine setup. Each FuncVlaueCombine is added with its sort name as the label
        /// and itself as the data. A null or empty list leaves the popup, its callback and
        /// m_aFuncValueCombine unchanged.
        /// </summary>
        private void InitCombineFilterSortValues(List<UiCombineLogic.FuncVlaueCombine> ltCombineValues)
        {
            if (m_uiClassButton1 && ltCombineValues != null && ltCombineValues.Count > 0)
            {
                m_uiClassButton1.Clear();
                for (int i = 0; i < ltCombineValues.Count; ++i)
                {
                    m_uiClassButton1.AddItem(ltCombineValues[i].m_strSortName, ltCombineValues[i]);
                }
                // With a single entry the popup's Collider is turned off so the one choice cannot
                // be clicked. The same one-entry rule is applied to every popup below.
                if(ltCombineValues.Count == 1)
                {
                    m_uiClassButton1.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    m_uiClassButton1.GetComponent<Collider>().enabled = true;
                }
                m_uiClassButton1.EventCallBack = OnCombineBtn1;
                m_aFuncValueCombine = ltCombineValues[0];
            }
        }

        /// <summary>
        /// Dictionary-based combine setup. Each outer key is a sort id, labelled through
        /// ItemSortData.GetSortName and stored as boxed int data, in dictionary enumeration order.
        /// </summary>
        private void InitCombineFilterSortValues(Dictionary<int, Dictionary<int, int[]>> _dicHCBaseType)
        {
            if (m_uiClassButton1 && _dicHCBaseType != null && _dicHCBaseType.Count > 0)
            {
                m_uiClassButton1.Clear();
                using (Dictionary<int, Dictionary<int, int[]>>.Enumerator DataIter = _dicHCBaseType.GetEnumerator())
                {
                    while (DataIter.MoveNext())
                    {
                        string sortName = ItemSortData.GetSortName(DataIter.Current.Key);
                        m_uiClassButton1.AddItem(sortName, DataIter.Current.Key);
                    }
                }
                if (_dicHCBaseType.Count == 1)
                {
                    m_uiClassButton1.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    m_uiClassButton1.GetComponent<Collider>().enabled = true;
                }
                m_uiClassButton1.EventCallBack = OnClickCombineBtn1;
            }
        }

        /// <summary>
        /// Reads the chosen FuncVlaueCombine from the popup. If the data is some other type, the
        /// previous category is kept and refreshed again.
        /// </summary>
        private void OnCombineBtn1()
        {
            if (m_uiClassButton1)
            {
                UiCombineLogic.FuncVlaueCombine aFuncValueCombine = m_uiClassButton1.data as UiCombineLogic.FuncVlaueCombine;
                if (aFuncValueCombine != null)
                {
                    m_aFuncValueCombine = aFuncValueCombine;
                }
                OnSelectPopUpButton1(m_aFuncValueCombine);
            }
        }
        //合成选择界面点击中间ball按钮
        private void OnClickCombineBtn1()
        {
            if (m_uiClassButton1 && m_uiClassButton1.data != null)
            {
                // The cast is an unboxing, so the data must be the boxed int added by the
                // dictionary overload; any other type throws InvalidCastException.
                int nType = (int)m_uiClassButton1.data;
                OnSelectPopUpButton1(nType);
            }
        }
        /// <summary>
        /// Sets the first label only when the category has a name, filters the category by subtype,
        /// then rebuilds the second popup and selects its first entry if it has any. The rebuild
        /// reads m_aFuncValueCombine rather than the argument; the only caller shown passes that
        /// same field.
        /// </summary>
        private void OnSelectPopUpButton1(UiCombineLogic.FuncVlaueCombine aFuncValueCombine)
        {
            if (aFuncValueCombine != null)
            {
                if (m_uiButton1Label != null && !string.IsNullOrEmpty(aFuncValueCombine.m_strSortName))
                {
                    m_uiButton1Label.text = aFuncValueCombine.m_strSortName;
                }
                aFuncValueCombine.FilterCombineListBySubType();
                InitCombineFilterSubTypeValues();
                if (m_uiClassButton2 != null && m_uiClassButton2.values != null && m_uiClassButton2.values.Count > 0)
                {
                    m_uiClassButton2.DirectSelect(0);
                }
            }
        }
        /// <summary>
        /// Labels the first popup with the sort's name, rebuilds the second popup from
        /// dicHCBaseType[_nType] and selects its first subtype when one exists.
        /// </summary>
        private void OnSelectPopUpButton1(int _nType)
        {
            if(m_uiButton1Label != null)
            {
                m_uiButton1Label.text = ItemSortData.GetSortName(_nType);
            }
            InitCombineFilterSubTypeValues(_nType);
            if (m_uiClassButton2 != null && m_uiClassButton2.values != null && m_uiClassButton2.values.Count > 0)
            {
                m_uiClassButton2.DirectSelect(0);
            }
        }

        /// <summary>
        /// Rebuilds the second popup from the current category's subtypes. The sort is done in
        /// place, so m_ltSubTypeList stays ordered by m_nSubType for later readers. The popup is
        /// cleared even when no category is set.
        /// </summary>
        private void InitCombineFilterSubTypeValues()
        {
            if (m_uiClassButton2)
            {
                m_uiClassButton2.Clear();
                if (m_aFuncValueCombine != null)
                {
                    m_aFuncValueCombine.m_ltSubTypeList.Sort(SubTypeSort);
                    for (int i = 0; i < m_aFuncValueCombine.m_ltSubTypeList.Count; i++)
                    {
                        m_uiClassButton2.AddItem(m_aFuncValueCombine.m_ltSubTypeList[i].m_strName, m_aFuncValueCombine.m_ltSubTypeList[i]);
                    }
                    if(m_aFuncValueCombine.m_ltSubTypeList.Count == 1)
                    {
                        m_uiClassButton2.GetComponent<Collider>().enabled = false;
                    }
                    else
                    {
                        m_uiClassButton2.GetComponent<Collider>().enabled = true;
                    }
                    m_uiClassButton2.EventCallBack = OnCombineBtn2;
                }
            }
        }
        /// <summary>
        /// Each inner key of dicHCBaseType[_nType] is a subtype. The data stored is a KeyValuePair
        /// of sort and subtype, so OnSelectCombineBtn2 gets both ids from one entry.
        /// </summary>
        private void InitCombineFilterSubTypeValues(int _nType)
        {
            if (m_uiClassButton2)
            {
                m_uiClassButton2.Clear();
                Dictionary<int, int[]> dicItemListType = null;
                if (m_aUiCombineLogic.dicHCBaseType.TryGetValue(_nType, out dicItemListType))
                {
                    using (Dictionary<int, int[]>.Enumerator DataIter = dicItemListType.GetEnumerator())
                    {
                        while (DataIter.MoveNext())
                        {
                            string sBaseTypeName = ItemSortData.GetSubTypeName(_nType, DataIter.Current.Key);
                            KeyValuePair<int, int> aTypeSubType = new KeyValuePair<int, int>(_nType, DataIter.Current.Key);
                            m_uiClassButton2.AddItem(sBaseTypeName, aTypeSubType);
                        }
                    }
                }
                if(dicItemListType.Count == 1)
                {
                    m_uiClassButton2.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    m_uiClassButton2.GetComponent<Collider>().enabled = true;
                }
                m_uiClassButton2.EventCallBack = OnSelectCombineBtn2;
            }
        }

        /// <summary>
        /// Orders subtypes by ascending m_nSubType; for example, 3, 1, 2 becomes 1, 2, 3. If either
        /// side is null, the pair compares as equal.
        /// </summary>
        private int SubTypeSort(UiCombineLogic.CSubTypeItem x, UiCombineLogic.CSubTypeItem y)
        {
            if (x != null && y != null)
            {
                if (x.m_nSubType > y.m_nSubType)
                {
                    return 1;
                }
                else if (x.m_nSubType < y.m_nSubType)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// Needs a current category and the second label. It passes the category's sort, the chosen
        /// subtype and its item list on. OnSelectSubTypeInfo then overwrites the label set here
        /// with ItemSortData.GetSubTypeName whenever the list is non-empty.
        /// </summary>
        private void OnCombineBtn2()
        {
            if (m_uiClassButton2 && m_aFuncValueCombine != null && m_uiButton2Label != null)
            {
                UiCombineLogic.CSubTypeItem aSubTypeItem = m_uiClassButton2.data as UiCombineLogic.CSubTypeItem;
                if (aSubTypeItem != null)
                {
                    m_uiButton2Label.text = aSubTypeItem.m_strName;
                    OnSelectSubTypeInfo(m_aFuncValueCombine.m_nSort, aSubTypeItem.m_nSubType, aSubTypeItem.m_ltSubTypeItemList);
                }
            }
        }

        /// <summary>
        /// Unboxes the KeyValuePair, where Key is the sort and Value is the subtype. It then asks
        /// the logic for that pair's item list. A null list leaves the current rows as they are.
        /// </summary>
        private void OnSelectCombineBtn2()
        {
            if (m_uiClassButton2 && m_uiButton2Label != null && m_uiClassButton2.data != null)
            {
                KeyValuePair<int, int> dicValue = (KeyValuePair<int, int>)m_uiClassButton2.data;
                m_uiButton2Label.text = ItemSortData.GetSubTypeName(dicValue.Key, dicValue.Value);

                List<ItemBaseData> aItemList = m_aUiCombineLogic.GetCombineNormalListBySelectType(dicValue.Key, dicValue.Value);
                if (aItemList != null)
                {
                    OnSelectSubTypeInfo(dicValue.Key, dicValue.Value, aItemList);
                }
            }
        }

        /// <summary>
        /// Rebuilds the rows for one subtype. A null or empty list changes nothing, and the old
        /// rows stay.
        /// </summary>
        private void OnSelectSubTypeInfo(int nSort,int nSubType,List<ItemBaseData> ltItemCell)
        {
            if (ltItemCell != null && ltItemCell.Count > 0)
            {
                RemoveTableList();
                // Sorts the caller's list in place by ascending item_level, so index 0 below is
                // the lowest-level item. Unlike SetForgeItemList, no row is marked selected here.
                ltItemCell.Sort(ItemCellSort);
                for (int i = 0; i < ltItemCell.Count; i++)
                {
                    GetCombineItem(ltItemCell[i]);
                }
                m_uiMaterialList.Reposition();
                if (m_uiMateraListView != null)
                {
                    m_uiMateraListView.ResetPosition();
                }
                if (m_uiButton2Label != null)
                {
                    m_uiButton2Label.text = ItemSortData.GetSubTypeName(nSort, nSubType);
                }
                //renew Center Info
                if (m_aCombineCenterInfoPanel != null)
                {
                    m_aCombineCenterInfoPanel.GetCurrentCenterInfo(E_CombineType.Combine, ltItemCell[0]);
                }
                //renew right info
                if (m_aCombineRightPanel != null)
                {
                    m_aCombineRightPanel.GetCurrentRightInfo(ltItemCell[0]);
                }
            }
        }

        /// <summary>
        /// Shows the current category's first subtype. It does nothing when there is no category or
        /// no subtypes.
        /// </summary>
        private void SelectFirstCombineItemInfo()
        {
            if(m_aFuncValueCombine != null && m_aFuncValueCombine.m_ltSubTypeList != null && m_aFuncValueCombine.m_ltSubTypeList.Count>0)
            {
                OnSelectSubTypeInfo(m_aFuncValueCombine.m_nSort , m_aFuncValueCombine.m_ltSubTypeList[0].m_nSubType,  m_aFuncValueCombine.m_ltSubTypeList[0].m_ltSubTypeItemList);
            }
        }

        #endregion



        #region Forge Methods
        /// <summary>
        /// Fills the first popup from the outer keys of DicForgeData and selects its first entry.
        /// </summary>
        public void InitForgeFilterValues()
        {
            InitFoegeFirstTypeBtn();
            if (m_uiClassButton1 != null)
            {
                m_uiClassButton1.DirectSelect(0);
            }
        }

        /// <summary>
        /// Each outer key of DicForgeData is an int first type. Its label comes from
        /// GetFirstTypeStr and its data is the boxed int that OnChangeBtnFirst unboxes.
        /// </summary>
        private void InitFoegeFirstTypeBtn()
        {
            if (m_uiClassButton1)
            {
                m_uiClassButton1.Clear();
                using (Dictionary<int, Dictionary<string, UiCombineLogic.SelectForgeItemList>>.KeyCollection.Enumerator btnIter = m_aUiCombineLogic.DicForgeData.Keys.GetEnumerator())
                {
                    while (btnIter.MoveNext())
                    {
                        int iKeyType = btnIter.Current;
                        string iKeyTypeText = GetFirstTypeStr(iKeyType);
                        m_uiClassButton1.AddItem(iKeyTypeText, iKeyType);
                    }
                }
                if (m_uiClassButton1.values.Count <= 1)
                {
                    m_uiClassButton1.GetComponent<Collider>().enabled = false;
                    m_uiClassButton1.EventCallBack = null;
                }
                else
                {
                    m_uiClassButton1.GetComponent<Collider>().enabled = true;
                }
                m_uiClassButton1.EventCallBack = OnChangeBtnFirst;
            }
        }
        /// <summary>
        /// Names a first-level forge key by looking it up with ItemSortData.GetSubTypeName under a
        /// fixed sort value.
        /// </summary>
        private string GetFirstTypeStr(int _firstType)
        {
            return ItemSortData.GetSubTypeName(99, _firstType);
        }
        /// <summary>
        /// Unboxes the chosen key into m_iFirstBtnType; the data must be a boxed int. It then
        /// labels the first button, rebuilds the second popup for that key and selects its first
        /// entry.
        /// </summary>
        private void OnChangeBtnFirst()
        {
            if (m_uiClassButton1)
            {
                m_iFirstBtnType = (int)m_uiClassButton1.data;
                string sBtnValue1 = GetFirstTypeStr(m_iFirstBtnType);
                if (m_uiButton1Label != null && !string.IsNullOrEmpty(sBtnValue1))
                {
                    // The label is a localized prefix from CTools.GetTextByStrID followed by the
                    // type name. Clean is called first so text left in the shared StringBuilderEx
                    // instance does not leak in.
                    m_uiButton1Label.text = StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190126)).Append(sBtnValue1).Get();
                }
                InitForgeSecondTypeBtn();
                if (m_uiClassButton2 != null && m_uiClassButton2.values != null && m_uiClassButton2.values.Count > 0)
                {
                    m_uiClassButton2.DirectSelect(0);
                }
            }
        }

        /// <summary>
        /// Each inner string key is both the label and the data. If m_iFirstBtnType is not in
        /// DicForgeData, the popup ends up empty with its Collider off.
        /// </summary>
        private void InitForgeSecondTypeBtn()
        {
            if (m_uiClassButton2 != null)
            {
                m_uiClassButton2.Clear();
                if (m_aUiCombineLogic.DicForgeData.ContainsKey(m_iFirstBtnType))
                {
                    using (Dictionary<string, UiCombineLogic.SelectForgeItemList>.KeyCollection.Enumerator btnIter = m_aUiCombineLogic.DicForgeData[m_iFirstBtnType].Keys.GetEnumerator())
                    {
                        while (btnIter.MoveNext())
                        {
                            string iKeyValue = btnIter.Current;
                            m_uiClassButton2.AddItem(iKeyValue, iKeyValue);
                        }
                    }
                }
                if (m_uiClassButton2.values.Count <= 1)
                {
                    m_uiClassButton2.GetComponent<Collider>().enabled = false;
                    m_uiClassButton2.EventCallBack = null;
                }
                else
                {
                    m_uiClassButton2.GetComponent<Collider>().enabled = true;
                }
                m_uiClassButton2.EventCallBack = OnChangeSecondTypeBtn;
            }
        }

        /// <summary>
        /// m_sSecondBtnType is overwritten even when the data is not a string, but the list is
        /// rebuilt only for a non-empty key.
        /// </summary>
        private void OnChangeSecondTypeBtn()
        {
            if(m_uiClassButton2)
            {
                m_sSecondBtnType = m_uiClassButton2.data as string;
                if (!string.IsNullOrEmpty(m_sSecondBtnType))
                {
                    if(m_uiButton2Label != null)
                    {
                        m_uiButton2Label.text = m_sSecondBtnType;
                    }
                    SetForgeItemList();
                }
            }
        }

        /// <summary>
        /// Rows are removed before the lookup, so a key pair with no entry leaves the table empty.
        /// </summary>
        private void SetForgeItemList()
        {
            RemoveTableList();
            List<RENLABEX.Data.ItemBaseData> ltItemIdList = GetForgeItemIdList();
            if (ltItemIdList != null)
            {
                // Sorts the returned list in place by ascending equip.weight, so the lightest item
                // comes first and is the one shown in the center and right panels.
                ltItemIdList.Sort(ItemCellSortWeight);
                for (int i = 0; i < ltItemIdList.Count; i++)
                {
                    GetCombineItem(ltItemIdList[i]);
                }
                if (m_uiMaterialList != null)
                {
                    m_uiMaterialList.Reposition();
                }
                if (m_uiMateraListView != null)
                {
                    m_uiMateraListView.ResetPosition();
                }
                if (ltCombineItemList != null && ltCombineItemList.Count > 0)
                {
                    // Marks the first created row as selected. That row matches ltItemIdList[0]
                    // only when every GetCombineItem call created a row.
                    ltCombineItemList[0].IsSelectItem(true);
                }
                if (ltItemIdList.Count > 0)
                {
                    m_aCombineCenterInfoPanel.GetCurrentCenterInfo(E_CombineType.Forge, ltItemIdList[0]);
                    m_aCombineRightPanel.GetCurrentRightInfo(ltItemIdList[0]);
                }
            }
        }

        /// <summary>
        /// Two-level lookup DicForgeData[m_iFirstBtnType][m_sSecondBtnType]. It returns null when
        /// the logic, the dictionary or either key is missing.
        /// </summary>
        private List<ItemBaseData> GetForgeItemIdList()
        {
            if(m_aUiCombineLogic != null && m_aUiCombineLogic.DicForgeData != null)
            {
                if(m_aUiCombineLogic.DicForgeData.ContainsKey(m_iFirstBtnType))
                {
                    if(m_aUiCombineLogic.DicForgeData[m_iFirstBtnType].ContainsKey(m_sSecondBtnType))
                    {
                        return m_aUiCombineLogic.DicForgeData[m_iFirstBtnType][m_sSecondBtnType].GetItemList();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// List-based forge setup. Each FuncValueForge goes in under its sort name, with the first
        /// entry as the default. A null or empty list leaves the popup empty while keeping the
        /// earlier callback and m_aFuncValueForge.
        /// </summary>
        private void InitFoegeFilterSubTypeValue(List<UiCombineLogic.FuncValueForge> ltValueForge)
        {
            if (m_uiClassButton1)
            {
                m_uiClassButton1.Clear();
                if (ltValueForge != null && ltValueForge.Count > 0)
                {
                    for (int i = 0; i < ltValueForge.Count; ++i)
                    {
                        m_uiClassButton1.AddItem(ltValueForge[i].m_strSortName, ltValueForge[i]);
                    }
                    if(m_uiClassButton1.GetComponent<Collider>() != null)
                    {
                        if (ltValueForge.Count == 1)
                        {
                            m_uiClassButton1.GetComponent<Collider>().enabled = false;
                        }
                        else
                            m_uiClassButton1.GetComponent<Collider>().enabled = true;
                    }    
                    m_uiClassButton1.EventCallBack = OnChangeBtn1;
                    m_aFuncValueForge = ltValueForge[0];
                }
            }
        }

        /// <summary>
        /// Applies a new forge category: label, subtype filtering and a rebuilt weight popup. It
        /// then reopens the remembered weight range or falls back to the first entry.
        /// </summary>
        private void OnChangeBtn1()
        {
            if (m_uiClassButton1)
            {
                UiCombineLogic.FuncValueForge aFuncValueForge = m_uiClassButton1.data as UiCombineLogic.FuncValueForge;
                if (aFuncValueForge != null)
                {
                    m_aFuncValueForge = aFuncValueForge;
                    if (m_uiButton1Label != null && !string.IsNullOrEmpty(aFuncValueForge.m_strSortName))
                    {
                        m_uiButton1Label.text = StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190126)).Append(aFuncValueForge.m_strSortName).Get();
                    }
                    aFuncValueForge.FilterForgeListBySubType();
                    InitForgeFilterSubTypeValues(aFuncValueForge.m_ltSubTypeList);
                    if (aFuncValueForge.m_ltSubTypeList != null && aFuncValueForge.m_ltSubTypeList.Count > 0)
                    {
                        // For example, after choosing 10–20 and then switching to a category with
                        // ranges 0–10 and 10–20, the 10–20 range is shown. If no range matches,
                        // the rows stay as they were. If several match, the last one shown wins. A
                        // range with a zero bound is never restored, because both bounds must be
                        // non-zero.
                        if (m_nMinWeight != 0 && m_nMaxWeight != 0)
                        {
                            for (int i = 0; i < aFuncValueForge.m_ltSubTypeList.Count; i++)
                            {
                                if (aFuncValueForge.m_ltSubTypeList[i].m_nMinWeight == m_nMinWeight && aFuncValueForge.m_ltSubTypeList[i].m_nMaxWeight == m_nMaxWeight)
                                {
                                    SetForgeItemListInfo(aFuncValueForge.m_ltSubTypeList[i]);
                                }
                            }
                        }
                        else if (m_uiClassButton2 != null && m_uiClassButton2.values != null && m_uiClassButton2.values.Count > 0)
                        {
                            m_uiClassButton2.DirectSelect(0);
                        }
                    }
                }
            }
        }

      

        /// <summary>
        /// Fills the second popup with one entry per ForgeWeight, named by strEquipWeightName. A
        /// null list leaves it cleared with the earlier callback.
        /// </summary>
        public void InitForgeFilterSubTypeValues(List<UiCombineLogic.ForgeWeight> ltForgeList)
        {
            if (m_uiClassButton2 != null)
            {
                m_uiClassButton2.Clear();
                if (ltForgeList != null)
                {
                    for (int i = 0; i < ltForgeList.Count; ++i)
                    {
                        m_uiClassButton2.AddItem(ltForgeList[i].strEquipWeightName, ltForgeList[i]);
                    }
                    if(ltForgeList.Count == 1)
                    {
                        m_uiClassButton2.GetComponent<Collider>().enabled = false;
                    }
                    else
                    {
                        m_uiClassButton2.GetComponent<Collider>().enabled = true;
                    }
                    m_uiClassButton2.EventCallBack = OnChangeBtn2;
                }
            }
        }

        /// <summary>
        /// Shows one weight range. An empty range changes nothing. Otherwise the range's own list
        /// is sorted in place by weight, the rows are rebuilt, and the lightest item goes to the
        /// center and right panels without any row being marked selected.
        /// </summary>
        private void SetForgeItemListInfo(UiCombineLogic.ForgeWeight ltEquipWeightList)
        {
            if (ltEquipWeightList != null && ltEquipWeightList.ltEquipWeightItem != null && ltEquipWeightList.ltEquipWeightItem.Count > 0)
            {
                if (m_uiButton2Label != null)
                {
                    m_uiButton2Label.text = ltEquipWeightList.strEquipWeightName;
                }
                RemoveTableList();
                ltEquipWeightList.ltEquipWeightItem.Sort(ItemCellSortWeight);
                for (int i = 0; i < ltEquipWeightList.ltEquipWeightItem.Count; i++)
                {
                    GetCombineItem(ltEquipWeightList.ltEquipWeightItem[i]);
                }
                m_uiMaterialList.Reposition();
                if (m_uiMateraListView != null)
                {
                    m_uiMateraListView.ResetPosition();
                }
                //renew middle Info
                m_aCombineCenterInfoPanel.GetCurrentCenterInfo(E_CombineType.Forge, ltEquipWeightList.ltEquipWeightItem[0]);
                //renew right info
                m_aCombineRightPanel.GetCurrentRightInfo(ltEquipWeightList.ltEquipWeightItem[0]);
            }
        }

        /// <summary>
        /// Ascending by item_level; equal levels compare as 0. List.Sort is not stable, so items of
        /// equal level may come out in any order.
        /// </summary>
        private int ItemCellSort(RENLABEX.Data.ItemBaseData x,RENLABEX.Data.ItemBaseData y)
        {
            if(x.item_level>y.item_level)
            {
                return 1;
            }
            else if(x.item_level<y.item_level)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Ascending by equip.weight; for example, weights 30, 10, 20 become 10, 20, 30.
        /// </summary>
        private int ItemCellSortWeight(RENLABEX.Data.ItemBaseData x, RENLABEX.Data.ItemBaseData y)
        {
            if (x.equip.weight > y.equip.weight)
            {
                return 1;
            }
            else if (x.equip.weight < y.equip.weight)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Shows the chosen range, then remembers its bounds so OnChangeBtn1 can reopen the same
        /// range after a category change.
        /// </summary>
        private void OnChangeBtn2()
        {
            if (m_uiClassButton2)
            {
                UiCombineLogic.ForgeWeight forgeWeight = m_uiClassButton2.data as UiCombineLogic.ForgeWeight;
                if (forgeWeight != null)
                {
                    if (m_uiButton2Label != null && !string.IsNullOrEmpty(forgeWeight.strEquipWeightName))
                    {
                        m_uiButton2Label.text = forgeWeight.strEquipWeightName;
                    }
                    SetForgeItemListInfo(forgeWeight);
                    m_nMinWeight = forgeWeight.m_nMinWeight;
                    m_nMaxWeight = forgeWeight.m_nMaxWeight;
                }
            }
        }

        #endregion


        /// <summary>
        /// Row click handler. Every row is deselected first. The clicked row is highlighted and its
        /// item sent to both detail panels only when it carries item data, so a null argument just
        /// clears the selection.
        /// </summary>
        void OnSelectedItem(UiCombineItemPanel m_uiCombinePanel)
        {
            for (int i = 0; i < ltCombineItemList.Count; i++)
            {
                ltCombineItemList[i].IsSelectItem(false);
            }
            if (m_uiCombinePanel != null && m_uiCombinePanel.ItemData != null)
            {
                m_uiCombinePanel.IsSelectItem(true);
                if (m_aCombineCenterInfoPanel != null)
                {
                    m_aCombineCenterInfoPanel.SetupDetail(m_uiCombinePanel.ItemData);
                }
                if (m_aCombineRightPanel != null)
                {
                    m_aCombineRightPanel.GetCombineData(m_uiCombinePanel.ItemData);
                }
            }
        }

        /// <summary>
        /// Forwards a header refresh to the center panel only; the rows and filters are left alone.
        /// </summary>
        public void RefreshItemHeadInfo()
        {
            if (m_aCombineCenterInfoPanel != null)
            {
                m_aCombineCenterInfoPanel.RefreshItemHeadInfo();
            }
        }

        //释放对象时，清除相关资源！！
        public override void Release()
        {
            // Rows are removed while m_aUiCombineLogic is still set. RemoveTableList destroys rows
            // only when the logic is present, so clearing the logic first would leave the rows in
            // place.
            RemoveTableList();
            if (m_aCombineRightPanel != null)
                m_aCombineRightPanel.Release();
            if (m_aCombineCenterInfoPanel != null)
                m_aCombineCenterInfoPanel.Release();
            if (m_uiClassButton1 != null)
            {
                m_uiClassButton1.Clear();
            }
            if (m_uiClassButton2 != null)
            {
                m_uiClassButton2.Clear();
            }
            // Clears the remembered range so a reused panel does not reopen an old weight range.
            m_nMinWeight = 0;
            m_nMaxWeight = 0;
            // After this, Init(UiCombineLogic) must be called again before any filter or list
            // method is used.
            m_aUiCombineLogic = null;
            base.Release();
        }
    }
}
