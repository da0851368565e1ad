/*
 * Builds two tables for the mount screens: property rows of UiEquipmentPropItemPanel and cost rows
 * of UiCommonSmallItemPanel. Each Setup or Refresh method first fills a backing member
 * (m_aMountGrateData, m_ltAddPropertys or m_arrMountBaseLevelDataList). It then passes a row count
 * and prefab path to ToolsForUI.AddPanelList, whose per-row callback reads that member by row
 * index. The member must therefore be filled before the list call. InitLogic must run first,
 * because the callbacks and both removal helpers depend on m_iUiLogic. Release clears both row
 * lists and drops the logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;
using UnityEngine.UI;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One cost row: the item definition plus a count, taken either from an item cost's nCount or
    /// from a money cost's nMoneyNum.
    /// </summary>
    public class MountBaseLevelDataList
    {
        public ItemBaseData itemData;
        public int itemCount;
    }
    public class UiMountProertyListPanel : UiItemCommonPanelBase
    {

        #region member

        [SerializeField]
        [Tooltip("属性列表Table")]
        private UITable m_uiTableMountProperty;

        [SerializeField]
        [Tooltip("属性列表scrollView")]
        private UIScrollView m_uiScrollViewMountProperty;

        [SerializeField]
        [Tooltip("消耗道具table")]
        private UITable m_uiTableMountUpgrateCost;
        
        /// <summary>
        /// Typed copy of UiLogic set by InitLogic; while it is null, the removal helpers do nothing
        /// and the row callbacks cannot fill panels.
        /// </summary>
        private UiMountUpgrateLogic m_iUiLogic;

        private int m_nPropertyId;

        /// <summary>
        /// Grade whose arrGrateup_prop PropItemPanelCallBackTwo indexes by row; it is replaced only
        /// when a non-empty property array arrives.
        /// </summary>
        private MountGrateData m_aMountGrateData; 

        /// <summary>
        /// Ids from LogicMount's added-property dictionary whose value is above zero, in row order
        /// for PropItemPanelCallBack.
        /// </summary>
        private List<int> m_ltAddPropertys;

        /// <summary>
        /// Rebuilt on every material refresh and indexed by CommonSmallItemPanelCallBack, so its
        /// length is the cost row count.
        /// </summary>
        private List<MountBaseLevelDataList> m_arrMountBaseLevelDataList;

        private List<UiCommonSmallItemPanel> m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();

        /// <summary>
        /// Shared by both property builders, so grade rows and added-property rows reuse the same
        /// panel list.
        /// </summary>
        private List<UiEquipmentPropItemPanel> m_ltEquipPropItemPanel = new List<UiEquipmentPropItemPanel>();

        public int nPropertyId
        {
            get { return m_nPropertyId; }
        }

        #endregion
        #region method

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Casts UiLogic, so the caller must assign UiLogic beforehand, as UiMountOrdersPanel.Init
        /// does.
        /// </summary>
        public void InitLogic()
        {
            m_iUiLogic = (UiMountUpgrateLogic) UiLogic;
            Init();
        }
        
        /// <summary>
        /// Strengthen-level path: property rows come from LogicMount's added properties rather than
        /// from the level data, and cost rows come from the level data. A null argument does
        /// nothing.
        /// </summary>
        public void Setup(MountBaseLevelData aMountLevelData)
        {
            if (aMountLevelData != null)
            {
                RefreshMountPropertys();
                RefreshMountMaterial(aMountLevelData);
            }
        }

        /// <summary>
        /// Grade path. It first clears the cost rows, then rebuilds property rows from
        /// arrGrateup_prop with the first spec prefab, then rebuilds cost rows. A null or empty
        /// property array leaves the previous property rows and m_aMountGrateData in place.
        /// </summary>
        public void Setup(MountGrateData aMounrGrateData)
        {
            if (aMounrGrateData!=null)
            { 
                RemoveItemList();
                if (aMounrGrateData.arrGrateup_prop != null && aMounrGrateData.arrGrateup_prop.Length > 0)
                {
                    string strPath =
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel1.prefab";
                    // Set before AddPanelList because PropItemPanelCallBackTwo reads it for each
                    // row.
                    m_aMountGrateData = aMounrGrateData;
                    ToolsForUI.AddPanelList(ref m_ltEquipPropItemPanel, UiLogic,
                        aMounrGrateData.arrGrateup_prop.Length, strPath, m_uiTableMountProperty.transform,
                        PropItemPanelCallBackTwo);
                    if (m_uiTableMountProperty != null)
                    {
                        // Lays out the newly added rows; the scroll view reset then returns the
                        // list to its start position.
                        m_uiTableMountProperty.Reposition();
                    }
                    if (m_uiScrollViewMountProperty != null)
                    {
                        m_uiScrollViewMountProperty.ResetPosition();
                    }
                }
                RefreshMountMaterial(aMounrGrateData);
            }        
        }

        /// <summary>
        /// Same property rebuild as the grade Setup, but the caller picks the prefab, and the cost
        /// rows are neither cleared nor refreshed.
        /// </summary>
        public void OrderSuccessProperty(MountGrateData aMountGrateData,string strPath)
        {
            if (aMountGrateData != null && aMountGrateData.arrGrateup_prop != null &&
                aMountGrateData.arrGrateup_prop.Length > 0)
            {
                m_aMountGrateData = aMountGrateData;
                ToolsForUI.AddPanelList(ref m_ltEquipPropItemPanel, UiLogic, aMountGrateData.arrGrateup_prop.Length, strPath,
                    m_uiTableMountProperty.transform, PropItemPanelCallBackTwo);
                if (m_uiTableMountProperty != null)
                {
                    m_uiTableMountProperty.Reposition();
                }
                if (m_uiScrollViewMountProperty != null)
                {
                    m_uiScrollViewMountProperty.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Fills row nIndex from the same index of the grade's property array. A null entry or an
        /// id missing from PropertyData leaves the panel uninitialised.
        /// </summary>
        private void PropItemPanelCallBackTwo(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            int maxValue = 0;
            int minValue = 0;
            if (m_aMountGrateData.arrGrateup_prop[nIndex] == null)
            {
                return;
            }
            int value = m_aMountGrateData.arrGrateup_prop[nIndex].nPropValue;
            string strValue = value.ToString();
            int propId = m_aMountGrateData.arrGrateup_prop[nIndex].nPropId;
            if (propId==103)
            {
                minValue = value;
                if (maxValue!=0 && minValue!=0)
                {
                    propId = 1;
                    strValue = maxValue + "~" + minValue;
                }
            }
            if (propId == 102)
            {
                maxValue = value;
                if (maxValue != 0 && minValue != 0)
                {
                    propId = 1;   //此时 min与max都大于0 去读取数据表1 进行数据加载
                    strValue = maxValue+"~"+minValue;
                }
            }
            PropertyData aProperty = null;

            if (AData<PropertyData>.Dict.TryGetValue(propId, out aProperty) && aPanel != null)
                {
                    aPanel.UiLogic = m_iUiLogic;
                    aPanel.Init();
                    // The last flag alternates by row parity: row 0 gets false, row 1 true, row 2
                    // false.
                    aPanel.SetPorpertyInfoByStrValue(aProperty,strValue, nIndex%2 == 0 ? false : true);
                }
        }
        /// <summary>
        /// Does nothing without logic or with a missing or empty dictionary. Otherwise it keeps
        /// only the ids whose value is above zero, so {5:10, 7:0, 9:3} gives rows for 5 and 9, in
        /// the order the dictionary yields its keys.
        /// </summary>
        public void RefreshMountPropertys()
        {
            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountProerty != null && m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountProerty.Count > 0)
			{
                m_ltAddPropertys = new List<int>();
				// Copying the keys gives an indexable snapshot to walk while reading values back
				// from the dictionary.
				List<int> ltTemp = new List<int>(m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountProerty.Keys);
				for (int i =0;i<ltTemp.Count;++i)
				{
					if (m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountProerty[ltTemp[i]] > 0)
					{
                        m_ltAddPropertys.Add(ltTemp[i]);
					}
				}
                string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel2.prefab";

                // The row count is the filtered list's length, which PropItemPanelCallBack
                // indexes.
                ToolsForUI.AddPanelList(ref m_ltEquipPropItemPanel, UiLogic, m_ltAddPropertys.Count, strPath,
                    m_uiTableMountProperty.transform, PropItemPanelCallBack);
                if (m_uiTableMountProperty != null)
                {
                    m_uiTableMountProperty.Reposition();
                }
                if (m_uiScrollViewMountProperty != null)
                {
                    m_uiScrollViewMountProperty.ResetPosition();
                }
			} 
        }

        /// <summary>
        /// For each existing row whose shown property id matches a level-up property id, it passes
        /// that value as text to SetAddProperty. For example, a row for id 5 and a level entry {5,
        /// 12} gets "12". Rows with no match are left unchanged; duplicate ids call SetAddProperty
        /// once per match in array order.
        /// </summary>
        public void SetupAddPropety(MountBaseLevelData aMountLevelData)
        {
            if (aMountLevelData != null && m_ltEquipPropItemPanel != null && m_ltEquipPropItemPanel.Count > 0)
            {
                for (int i = 0; i < m_ltEquipPropItemPanel.Count; i++)
                {
                    if (aMountLevelData.arrLevelup_prop != null)
                    {
                        for (int j = 0; j < aMountLevelData.arrLevelup_prop.Length; j++)
                        {
                            if (aMountLevelData.arrLevelup_prop[j] != null)
                            {
                                int nPropertyId = aMountLevelData.arrLevelup_prop[j].nPropId;
                                int nPropertyValue = aMountLevelData.arrLevelup_prop[j].nPropValue;
                                string strNewValue = nPropertyValue.ToString();

                                if (m_ltEquipPropItemPanel[i].nProperty != null &&
                                    m_ltEquipPropItemPanel[i].nProperty.iId == nPropertyId)
                                {
                                    m_ltEquipPropItemPanel[i].SetAddProperty(strNewValue);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the cost rows with item costs first and money costs after, so 2 valid item costs
        /// and 1 money cost give 3 rows with the money last. Entries that are null or have unknown
        /// item ids are skipped.
        /// </summary>
        public void RefreshMountMaterial(MountBaseLevelData aMountLevelData)
        {
            if (aMountLevelData != null)
            {
                if (m_ltCommonSmallItemPanel == null)
                {
                    m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
                }
                m_arrMountBaseLevelDataList = new List<MountBaseLevelDataList>();
                if (aMountLevelData.arrLevelup_cost != null)
                {
                    for (int i = 0; i < aMountLevelData.arrLevelup_cost.Length; i++)
                    {
                        if (aMountLevelData.arrLevelup_cost[i] != null)
                        {
                            ItemBaseData aItemBaseData = null;
                            if (AData<ItemBaseData>.Dict.TryGetValue(aMountLevelData.arrLevelup_cost[i].nItemId, out aItemBaseData))
                            {
                                MountBaseLevelDataList aMountBaseLevelDataList = new MountBaseLevelDataList();
                                aMountBaseLevelDataList.itemData = aItemBaseData;
                                aMountBaseLevelDataList.itemCount = aMountLevelData.arrLevelup_cost[i].nCount;
                                m_arrMountBaseLevelDataList.Add(aMountBaseLevelDataList);
                            }
                        }
                    }
                }
                if (aMountLevelData.arrLevelMoneyCost != null)
                {
                    for (int i = 0; i < aMountLevelData.arrLevelMoneyCost.Length; i++)
                    {
                        if (aMountLevelData.arrLevelMoneyCost[i] != null)
                        {
                            ItemBaseData aItemBaseData = null;
                            if (AData<ItemBaseData>.Dict.TryGetValue(aMountLevelData.arrLevelMoneyCost[i].nItemId, out aItemBaseData))
                            {
                                MountBaseLevelDataList aMountBaseLevelDataList = new MountBaseLevelDataList();
                                aMountBaseLevelDataList.itemData = aItemBaseData;
                                aMountBaseLevelDataList.itemCount = aMountLevelData.arrLevelMoneyCost[i].nMoneyNum;
                                m_arrMountBaseLevelDataList.Add(aMountBaseLevelDataList);
                            }
                        }
                    }
                }
                string strPath =
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_itemModel.prefab";
                // The row count equals the number of valid entries, which is the range
                // CommonSmallItemPanelCallBack indexes.
                ToolsForUI.AddPanelList(ref m_ltCommonSmallItemPanel, UiLogic, m_arrMountBaseLevelDataList.Count,
                    strPath, m_uiTableMountUpgrateCost.transform, CommonSmallItemPanelCallBack);
                if (m_uiTableMountUpgrateCost != null)
                {
                    m_uiTableMountUpgrateCost.Reposition();
                }
            }
        }
        /// <summary>
        /// Uses m_iUiLogic for both the panel's logic and its click wiring, so InitLogic must have
        /// run.
        /// </summary>
        private void CommonSmallItemPanelCallBack(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = m_iUiLogic;
                aPanel.Init();
                aPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
                aPanel.SetItemData(m_arrMountBaseLevelDataList[nIndex].itemData, m_arrMountBaseLevelDataList[nIndex].itemCount,true);
            }
        }

        /// <summary>
        /// Grade version of the cost rows. Both the argument and its gradeup_cost array are
        /// dereferenced directly, so callers must pass a non-null grade with a non-null cost array.
        /// Null entries and unknown item ids are skipped.
        /// </summary>
        public void RefreshMountMaterial(MountGrateData aMounrGrateData)
        {
            if (m_ltCommonSmallItemPanel == null)
            {
                m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
            }
            m_arrMountBaseLevelDataList = new List<MountBaseLevelDataList>();
            for (int i = 0; i < aMounrGrateData.gradeup_cost.Length; i++)
            {
                if (aMounrGrateData.gradeup_cost[i] == null)
                {
                    continue;
                }

                ItemBaseData aItemBaseData = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(aMounrGrateData.gradeup_cost[i].nItemId, out aItemBaseData))
                {
                    MountBaseLevelDataList aMountBaseLevelDataList = new MountBaseLevelDataList();
                    aMountBaseLevelDataList.itemData = aItemBaseData;
                    aMountBaseLevelDataList.itemCount = aMounrGrateData.gradeup_cost[i].nCount;
                    m_arrMountBaseLevelDataList.Add(aMountBaseLevelDataList);
                }
            }
            string strPath =
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_itemModel.prefab";
            ToolsForUI.AddPanelList(ref m_ltCommonSmallItemPanel, UiLogic, m_arrMountBaseLevelDataList.Count,
                strPath, m_uiTableMountUpgrateCost.transform, CommonSmallItemPanelCallBack);
            if (m_uiTableMountUpgrateCost != null)
            {
                m_uiTableMountUpgrateCost.Reposition();
            }
        }

        /// <summary>
        /// Fills row nIndex with the id at that index of m_ltAddPropertys. The value is read again
        /// from LogicMount's dictionary at fill time. An unknown id or a value that is now zero
        /// leaves the panel uninitialised.
        /// </summary>
        void PropItemPanelCallBack(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            if (m_ltAddPropertys == null) 
                return;


            int nPropertyId = m_ltAddPropertys[nIndex];
            if (!AData<PropertyData>.Dict.ContainsKey(nPropertyId))
            {
                return;
            }

            PropertyData aProperty = AData<PropertyData>.Dict[nPropertyId];
            int nPropertyValue = 0;
            int maxValue = 0;
            int minValue = 0;
            m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountProerty.TryGetValue(m_ltAddPropertys[nIndex],out nPropertyValue);
       
            if (nPropertyValue!=0)
            {
                string strValue = nPropertyValue.ToString();
                if (nPropertyId == 103)
                {
                    minValue = nPropertyValue;
                    if (maxValue != 0 && minValue != 0)
                    {
                        nPropertyId = 1;
                        strValue = maxValue + "~" + minValue;
                    }
                }
                if (nPropertyId == 102)
                {
                    maxValue = nPropertyValue;
                    if (maxValue != 0 && minValue != 0)
                    {
                        nPropertyId = 1;
                        strValue = maxValue + "~" + minValue;
                    }
                }
                if (aPanel != null)
                {
                    aPanel.UiLogic = m_iUiLogic;
                    aPanel.Init();
                    // Same alternating parity flag as the grade rows, so both row styles stripe
                    // the same way.
                    aPanel.SetPorpertyInfoByStrValue(aProperty,strValue, nIndex%2 == 0 ? false : true);
                }
            }
        }

        /// <summary>
        /// Clears only the cost rows, releasing each panel; it is a no-op before InitLogic.
        /// </summary>
        private void RemoveItemList()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_ltCommonSmallItemPanel, UiLogic, CommonSmallItemPanelRemoveCallBack);
        }
        private void CommonSmallItemPanelRemoveCallBack(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        /// <summary>
        /// Clears the property rows; Release is the only caller here.
        /// </summary>
        private void RemovePropList()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_ltEquipPropItemPanel, UiLogic, PropItemPanelRemoveCallBack);
        }
        private void PropItemPanelRemoveCallBack(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        /// <summary>
        /// Both row lists are cleared while m_iUiLogic is still set, because the removal helpers
        /// return early once it is null.
        /// </summary>
        public override void Release()
        {
            RemoveItemList();
            RemovePropList();
            m_iUiLogic = null;
            base.Release();
        }

        #endregion
    }
}
