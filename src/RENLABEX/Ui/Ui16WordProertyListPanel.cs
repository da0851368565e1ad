/*
 * Fills two NGUI tables with instantiated prefab rows: one lists property values, the other lists
 * the items and money an upgrade costs. Property rows come from one of two sources. One is the
 * totals returned by Logic16Word.GetAllProp. The other is an advance record's arrGrateup_prop,
 * built through ToolsForUI.AddPanelList with a per-index callback. Each refresh first clears its
 * previous rows, then adds new ones and repositions the table; property refreshes also reset the
 * scroll view. InitLogic must run first because most paths read m_iUiLogic, and Release removes
 * both row lists.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性列表
    /// </summary>
    public class Ui16WordProertyListPanel : UiItemCommonPanelBase
    {
        [SerializeField, Tooltip("属性列表Table")]
        private UITable m_uiTableMountProperty = null;

        [SerializeField, Tooltip("属性列表scrollView")]
        private UIScrollView m_uiScrollViewMountProperty = null;

        [SerializeField, Tooltip("消耗道具table")]
        private UITable m_uiTableMountUpgrateCost = null;

        /// <summary>
        /// Cost rows currently under m_uiTableMountUpgrateCost; both RefreshMountMaterial overloads
        /// add to it and RemoveItemList clears it.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCommonSmallItemPanel;
        /// <summary>
        /// Property rows currently under m_uiTableMountProperty, filled by either Setup path and
        /// read by SetupAddPropety to match rows to property ids.
        /// </summary>
        private List<UiEquipmentPropItemPanel> m_ltEquipPropItemPanel;
        /// <summary>
        /// Last result of GetAllProp, property id mapped to its total value.
        /// </summary>
        private Dictionary<int, int> m_ltAddPropertys;
        private Ui16WordUpgradeLogic m_iUiLogic;
        /// <summary>
        /// Advance record last passed to Setup; PropItemPanelCallBackTwo reads its arrGrateup_prop
        /// by row index.
        /// </summary>
        private C16WordAdvanceData m_aMountGrateData;
        

        /// <summary>
        /// Dereferences m_iUiLogic without a check, so it is only valid after InitLogic;
        /// RefreshMountPropertys tests m_iUiLogic first, and the &amp;&amp; short-circuit keeps
        /// this getter from running on null.
        /// </summary>
        private CLogic16Word Logic16Word { get { return m_iUiLogic.MoudlePlay.Logic16Word; } }

        public void InitLogic()
        {
            // The cast throws InvalidCastException if the assigned logic is of another type; every
            // later use of m_iUiLogic relies on this assignment.
            m_iUiLogic = (Ui16WordUpgradeLogic)UiLogic;
            Init();
        }

        public void Setup(C16WordStarLevelData aMountLevelData)
        {
            // Property rows are rebuilt from the current totals regardless of the level data
            // passed; only the cost rows use aMountLevelData.
            RefreshMountPropertys();
            RefreshMountMaterial(aMountLevelData);
        }


        /// <summary>
        /// A null record changes nothing and leaves earlier rows in place, while an empty or
        /// missing arrGrateup_prop clears the property rows instead of building any.
        /// </summary>
        public void Setup(C16WordAdvanceData aMounrGrateData)
        {
            if (aMounrGrateData != null)
            {
                if (aMounrGrateData.arrGrateup_prop != null && aMounrGrateData.arrGrateup_prop.Length > 0)
                {
                    string szPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_SpecsModel1.prefab";
                    // Stored before the list is built so PropItemPanelCallBackTwo, which reads it
                    // by row index, sees this record.
                    m_aMountGrateData = aMounrGrateData;
                    // Requests one SpecsModel1 row per arrGrateup_prop entry, handing each row and
                    // its index to PropItemPanelCallBackTwo.
                    ToolsForUI.AddPanelList<UiEquipmentPropItemPanel>(ref m_ltEquipPropItemPanel, UiLogic, aMounrGrateData.arrGrateup_prop.Length, szPath, m_uiTableMountProperty.transform, PropItemPanelCallBackTwo);
                    if (m_uiTableMountProperty != null)
                    {
                        m_uiTableMountProperty.Reposition();
                    }
                    if (m_uiScrollViewMountProperty != null)
                    {
                        m_uiScrollViewMountProperty.ResetPosition();
                    }
                }
                else
                {
                    RemovePropList();
                }

                // Cost rows are rebuilt whether or not any property rows were built.
                RefreshMountMaterial(aMounrGrateData);
            }
        }

        /// <summary>
        /// 属性回调
        /// </summary>
        private void PropItemPanelCallBackTwo(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            int nAtk = 0;
            int nDef = 0;
            // Returns without filling the row when no record is stored or its entry at this index
            // is null; nIndex must lie within arrGrateup_prop.
            if (m_aMountGrateData == null || m_aMountGrateData.arrGrateup_prop[nIndex] == null)
            {
                return;
            }

            int nProVal = m_aMountGrateData.arrGrateup_prop[nIndex].nPropValue;
            string szProVal = nProVal.ToString();
            int nProId = m_aMountGrateData.arrGrateup_prop[nIndex].nPropId;

            // Ids 103 and 102 become id 1 with an "atk~def" string only when both nAtk and nDef
            // are nonzero; the lookup below uses whichever id results.
            if (nProId == 103)//最小攻击
            {
                nDef = nProVal;
                if (nAtk != 0 && nDef != 0)
                {
                    nProId = 1;
                    szProVal = nAtk + "~" + nDef;
                }
            }

            if (nProId == 102)//最大攻击力
            {
                nAtk = nProVal;
                if (nAtk != 0 && nDef != 0)
                {
                    nProId = 1;
                    szProVal = nAtk + "~" + nDef;
                }
            }

            PropertyData aProData;
            // Rows whose id has no PropertyData entry, or a null panel, stay unfilled. Odd indexes
            // pass true as the last argument, so indexes 0, 1, 2 get false, true, false.
            if (AData<PropertyData>.Dict.TryGetValue(nProId, out aProData) == true && aPanel != null)
            {
                // These rows get UiLogic assigned before Init, unlike the rows built in
                // RefreshMountPropertys.
                aPanel.UiLogic = m_iUiLogic;
                aPanel.Init();
                aPanel.SetPorpertyInfoByStrValue(aProData, szProVal.ToString(), nIndex % 2 != 0);
            }
        }

        public void RefreshMountPropertys()
        {
            // Old rows are cleared through ToolsForUI first; the list is recreated if it ends up
            // null so the Add calls below can run.
            ToolsForUI.ClearPanelList<UiEquipmentPropItemPanel>(ref m_ltEquipPropItemPanel, UiLogic);
            if (m_ltEquipPropItemPanel == null)
            {
                m_ltEquipPropItemPanel = new List<UiEquipmentPropItemPanel>();
            }

            if (m_iUiLogic != null && Logic16Word != null)
            {
                // Entries are shown in the dictionary's enumeration order.
                m_ltAddPropertys = Logic16Word.GetAllProp();
                string szPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_SpecsModel2.prefab";
                int nIndex = 0;

                foreach (KeyValuePair<int, int> pair in m_ltAddPropertys)
                {
                    // Unknown ids are skipped before the prefab is instantiated. The index is not
                    // advanced, so the striping stays unbroken.
                    if (AData<PropertyData>.Dict.ContainsKey(pair.Key) == false)
                    {
                        continue;
                    }

                    // Each kept entry gets a SpecsModel2 instance under the property table; a
                    // failed load or missing component skips the entry without advancing nIndex.
                    GameObject aPanelObj = UiLogic.AddPanelWithPathAndLoacalData(szPath, m_uiTableMountProperty.transform);
                    if (aPanelObj != null)
                    {
                        UiEquipmentPropItemPanel aPanel = aPanelObj.GetComponent<UiEquipmentPropItemPanel>();
                        if (aPanel != null)
                        {
                            int nId = pair.Key;
                            int nValue = pair.Value;
                            string szValue = nValue.ToString();
                            PropertyData aProData = AData<PropertyData>.Dict[nId];

                            int nAtk = 0;
                            int nDef = 0;

                            // A zero value bypasses the 102/103 handling and is shown as "0".
                            if (nValue != 0)
                            {
                                if (nId == 103)//最小攻击
                                {
                                    nDef = nValue;
                                    if (nAtk != 0 && nDef != 0)
                                    {
                                        nId = 1;
                                        szValue = nAtk + "~" + nDef;
                                    }
                                }

                                if (nId == 102)//最大攻击力
                                {
                                    nAtk = nValue;
                                    if (nAtk != 0 && nDef != 0)
                                    {
                                        nId = 1;
                                        szValue = nAtk + "~" + nDef;
                                    }
                                }
                            }

                            aPanel.Init();
                            aPanel.SetPorpertyInfoByStrValue(aProData, szValue.ToString(), nIndex % 2 != 0);
                            m_ltEquipPropItemPanel.Add(aPanel);
                            // Counts only rows actually added, so the parity follows the visible
                            // list: three shown rows get false, true, false.
                            nIndex++;
                        }
                    }
                }

                // Reposition lays out the new children, and ResetPosition returns the scroll view
                // to its start so the rebuilt list is seen from the beginning.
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
        /// Writes the per-level increase beside each shown property row. For every row, each
        /// non-null arrLevelup_prop entry whose nPropId equals the row's nProperty.iId passes its
        /// nPropValue as text to SetAddProperty. Rows with no match are not touched, so earlier
        /// increase text stays. Does nothing with null data or no rows, so it needs a prior Setup
        /// to have built the rows.
        /// </summary>
        public void SetupAddPropety(C16WordStarLevelData aMountLevelData)
        {
            if (aMountLevelData != null && m_ltEquipPropItemPanel != null && m_ltEquipPropItemPanel.Count > 0)
            {
                for (int nProInde = 0; nProInde < m_ltEquipPropItemPanel.Count; nProInde++)
                {
                    if (aMountLevelData.arrLevelup_prop != null)
                    {
                        for (int nMateIndex = 0; nMateIndex < aMountLevelData.arrLevelup_prop.Length; nMateIndex++)
                        {
                            if (aMountLevelData.arrLevelup_prop[nMateIndex] != null)
                            {
                                int nPropId = aMountLevelData.arrLevelup_prop[nMateIndex].nPropId;
                                if (m_ltEquipPropItemPanel[nProInde].nProperty != null && m_ltEquipPropItemPanel[nProInde].nProperty.iId == nPropId)
                                {
                                    int nValue = aMountLevelData.arrLevelup_prop[nMateIndex].nPropValue;
                                    string szValue = nValue.ToString();
                                    m_ltEquipPropItemPanel[nProInde].SetAddProperty(szValue);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the cost table from a star level record. It adds one SixteenMain_itemModel row
        /// per non-null arrLevelup_cost entry, shown with nCount, then one per non-null
        /// arrLevelMoneyCost entry, shown with nMoneyNum, all in the same table. With null data the
        /// old rows are removed and nothing else happens, not even a reposition.
        /// </summary>
        public void RefreshMountMaterial(C16WordStarLevelData aMountLevelData)
        {
            RemoveItemList();

            if (aMountLevelData != null)
            {
                // Covers whichever state the clear left the list in, so it is non-null and empty
                // before rows are added.
                if (m_ltCommonSmallItemPanel == null)
                {
                    m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
                }
                else
                {
                    m_ltCommonSmallItemPanel.Clear();
                }

                if (aMountLevelData.arrLevelup_cost != null)
                {
                    for (int nIndex = 0; nIndex < aMountLevelData.arrLevelup_cost.Length; nIndex++)
                    {
                        if (aMountLevelData.arrLevelup_cost[nIndex] != null)
                        {
                            GameObject aItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_itemModel.prefab", m_uiTableMountUpgrateCost.transform);
                            if (aItemObj != null)
                            {
                                UiCommonSmallItemPanel aItemPanel = aItemObj.GetComponent<UiCommonSmallItemPanel>();
                                if (aItemPanel != null)
                                {
                                    m_ltCommonSmallItemPanel.Add(aItemPanel);
                                    aItemPanel.Init();
                                    // Each row gets a click handler at window level Level_300
                                    // through the module and the logic, so InitLogic must have
                                    // run.
                                    aItemPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.Level_300);
                                    // ItemBaseData.Dict is indexed directly, so every cost item id
                                    // is expected to exist in it.
                                    aItemPanel.SetItemData(ItemBaseData.Dict[aMountLevelData.arrLevelup_cost[nIndex].nItemId], aMountLevelData.arrLevelup_cost[nIndex].nCount, true, null);
                                }
                            }
                        }
                    }
                }

                if (aMountLevelData.arrLevelMoneyCost != null)
                {
                    for (int nMoneyIndex = 0; nMoneyIndex < aMountLevelData.arrLevelMoneyCost.Length; nMoneyIndex++)
                    {
                        if (aMountLevelData.arrLevelMoneyCost[nMoneyIndex] != null)
                        {
                            GameObject aItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_itemModel.prefab", m_uiTableMountUpgrateCost.transform);
                            if (aItemObj != null)
                            {
                                UiCommonSmallItemPanel aItemPanel = aItemObj.GetComponent<UiCommonSmallItemPanel>();
                                if (aItemPanel != null)
                                {
                                    m_ltCommonSmallItemPanel.Add(aItemPanel);
                                    aItemPanel.Init();
                                    aItemPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.Level_300);
                                    // Money costs reuse the item row, with nMoneyNum as the shown
                                    // count.
                                    aItemPanel.SetItemData(ItemBaseData.Dict[aMountLevelData.arrLevelMoneyCost[nMoneyIndex].nItemId], aMountLevelData.arrLevelMoneyCost[nMoneyIndex].nMoneyNum, true, null);
                                }
                            }
                        }
                    }
                }

                if (m_uiTableMountUpgrateCost != null)
                {
                    m_uiTableMountUpgrateCost.Reposition();
                }
            }
        }

        /// <summary>
        /// Same rebuild for an advance record's gradeup_cost. There is no null check here, so
        /// aMounrGrateData and gradeup_cost must be non-null; Setup(C16WordAdvanceData) only calls
        /// it with a non-null record.
        /// </summary>
        public void RefreshMountMaterial(C16WordAdvanceData aMounrGrateData)
        {
            RemoveItemList();
            if (m_ltCommonSmallItemPanel == null)
            {
                m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
            }
            else
            {
                m_ltCommonSmallItemPanel.Clear();
            }

            for (int nIndex = 0; nIndex < aMounrGrateData.gradeup_cost.Length; nIndex++)
            {
                // Null cost entries are skipped and leave no gap in the table.
                if (aMounrGrateData.gradeup_cost[nIndex] == null)
                {
                    continue;
                }

                GameObject aItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_itemModel.prefab", m_uiTableMountUpgrateCost.transform);
                if (aItemObj != null)
                {
                    UiCommonSmallItemPanel aItemPanel = aItemObj.GetComponent<UiCommonSmallItemPanel>();
                    if (aItemPanel != null)
                    {
                        m_ltCommonSmallItemPanel.Add(aItemPanel);
                        aItemPanel.Init();
                        aItemPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.Level_300);
                        aItemPanel.SetItemData(ItemBaseData.Dict[aMounrGrateData.gradeup_cost[nIndex].nItemId], aMounrGrateData.gradeup_cost[nIndex].nCount, true, null);
                    }
                }
            }

            if (m_uiTableMountUpgrateCost != null)
            {
                m_uiTableMountUpgrateCost.Reposition();
            }
        }

        /// <summary>
        /// 移道具图片
        /// </summary>
        private void RemoveItemList()
        {
            // Both RefreshMountMaterial overloads call this first, so cost rows do not accumulate
            // across refreshes.
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItemPanel, UiLogic);
        }

        /// <summary>
        /// 移出属性
        /// </summary>
        private void RemovePropList()
        { 
            ToolsForUI.ClearPanelList<UiEquipmentPropItemPanel>(ref m_ltEquipPropItemPanel, UiLogic);
        }

        /// <summary>
        /// Removes the cost rows, then the property rows, before the base class releases.
        /// </summary>
        public override void Release()
        {
            RemoveItemList();
            RemovePropList();
            base.Release();
        }
    }
}
