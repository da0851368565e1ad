/*
 * Fills the property table and the cost table of the mount spirit upgrade view. Each Setup
 * overload picks its data source: level data shows the mount's current added properties and the
 * level-up costs, and grade data shows the grade-up properties and costs. Rows are built through
 * ToolsForUI.AddPanelList, which is given a row count, a prefab path, a parent table and a fill
 * callback that receives a panel and its index. The callbacks read their rows from fields
 * (m_aMountGrateData, m_ltAddPropertys, m_arrMountBaseLevelDataList) that must be set before the
 * list is built. InitLogic must run first so that m_iUiLogic is set for the callbacks and the
 * clear methods.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiMountSpiritProertyListPanel : UiItemCommonPanelBase
    {
        [SerializeField][Tooltip("属性列表Table")]private UITable m_uiTableMountProperty;
        [SerializeField][Tooltip("属性列表scrollView")]private UIScrollView m_uiScrollViewMountProperty;
        [SerializeField][Tooltip("消耗道具table")]private UITable m_uiTableMountUpgrateCost;

        /// <summary>
        /// Typed copy of UiLogic, set in InitLogic. RefreshMountPropertys, the fill callbacks and
        /// both clear methods read it, so it must be set before any Setup call.
        /// </summary>
        private UiMountSpiritAnimalLogic m_iUiLogic;
        private List<UiCommonSmallItemPanel> m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
        /// <summary>
        /// Shared by both property lists. The level path (RefreshMountPropertys) and the grade path
        /// (Setup and OrderSuccessProperty) both build into this list, and SetupAddPropety matches
        /// its panels by property id.
        /// </summary>
        private List<UiEquipmentPropItemPanel> m_ltEquipPropItemPanel = new List<UiEquipmentPropItemPanel>();
        private int m_nPropertyId;
        /// <summary>
        /// Grade data whose arrGrateup_prop entries PropItemPanelCallBackTwo reads by row index; it
        /// is assigned before each AddPanelList call that uses that callback.
        /// </summary>
        private RENLABEX.Data.MountBaseSpiritGradeData m_aMountGrateData;
        /// <summary>
        /// Ids of added properties whose value is positive, in the dictionary's key order; row
        /// nIndex of the level property list shows element nIndex.
        /// </summary>
        private List<int> m_ltAddPropertys;
        /// <summary>
        /// Cost rows for the current table. CommonSmallItemPanelCallBack reads entry nIndex, so
        /// this list's length is the row count passed to AddPanelList.
        /// </summary>
        private List<MountBaseLevelDataList> m_arrMountBaseLevelDataList;

        #region property
        public int nPropertyId
        {
            get{return m_nPropertyId;}
        }

        #endregion

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Casts UiLogic to UiMountSpiritAnimalLogic before Init; if UiLogic is of another type,
        /// the cast throws InvalidCastException.
        /// </summary>
        public void InitLogic()
        {
            m_iUiLogic = (UiMountSpiritAnimalLogic)UiLogic;
            Init();
        }
        /// <summary>
        /// Level path: it rebuilds the added-property rows from the mount logic's dictionary, not
        /// from the argument, and then rebuilds the level-up cost rows. Null data leaves the panel
        /// unchanged.
        /// </summary>
        public void Setup(MountBaseSpiritLevelData aMountSpiritLevelData)
        {
            if (aMountSpiritLevelData != null)
            {
                RefreshMountPropertys();
                RefreshMountMaterial(aMountSpiritLevelData);
            }
        }
        /// <summary>
        /// Grade path: it clears the cost rows, builds one property row per arrGrateup_prop entry
        /// with the first specs prefab, then rebuilds the costs from gradeup_cost. A null or empty
        /// arrGrateup_prop skips the property rows, but the costs are still refreshed.
        /// </summary>
        public void Setup(MountBaseSpiritGradeData aMounrGrateData)
        {
            if (aMounrGrateData != null)
            {
                this.RemoveItemList();
                if ((null != aMounrGrateData.arrGrateup_prop) && (aMounrGrateData.arrGrateup_prop.Length > 0))
                {
                    string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel1.prefab";
                    // Stored before AddPanelList because PropItemPanelCallBackTwo reads it for
                    // each row as the rows are filled.
                    m_aMountGrateData = aMounrGrateData;
                    ToolsForUI.AddPanelList<UiEquipmentPropItemPanel>(ref m_ltEquipPropItemPanel, 
                                                                        m_iUiLogic,
                                                                        aMounrGrateData.arrGrateup_prop.Length, 
                                                                        strPath, 
                                                                        m_uiTableMountProperty.transform, 
                                                                        this.PropItemPanelCallBackTwo);
                    // Reposition lays out the newly added rows, and ResetPosition moves the scroll
                    // view back to its start.
                    if(m_uiTableMountProperty != null)
                    {
                        m_uiTableMountProperty.Reposition();
                    }
                    if(m_uiScrollViewMountProperty != null)
                    {
                        m_uiScrollViewMountProperty.ResetPosition();
                    }
                }
                RefreshMountMaterial(aMounrGrateData);
            }
        }
        
        /// <summary>
        /// Builds the same property rows as the grade Setup, but with a prefab path chosen by the
        /// caller. It does not clear the cost rows or refresh the costs.
        /// </summary>
        public void OrderSuccessProperty(MountBaseSpiritGradeData aMountGrateData, string strPath)
        {
            
            if ((aMountGrateData != null) && (null != aMountGrateData.arrGrateup_prop) && (aMountGrateData.arrGrateup_prop.Length > 0))
            {
                m_aMountGrateData = aMountGrateData;
                ToolsForUI.AddPanelList<UiEquipmentPropItemPanel>(ref m_ltEquipPropItemPanel,
                                                                    this.UiLogic,
                                                                    aMountGrateData.arrGrateup_prop.Length,
                                                                    strPath,
                                                                    m_uiTableMountProperty.transform,
                                                                    this.PropItemPanelCallBackTwo);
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
        /// Fills one grade-up property row from arrGrateup_prop[nIndex]; a null entry leaves the
        /// row unset. The text starts as the plain number, and the row is filled only when the id
        /// is found in PropertyData.Dict. The third argument to SetPorpertyInfoByStrValue is true
        /// for odd indices and false for even ones.
        /// </summary>
        private void PropItemPanelCallBackTwo(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            int npropValue = 0;
            int maxValue = 0;
            if (null == m_aMountGrateData.arrGrateup_prop[nIndex])
            {
                return;
            }
            int nPropNum = m_aMountGrateData.arrGrateup_prop[nIndex].nPropValue;
            string strValue = nPropNum.ToString();
            int nPropId = m_aMountGrateData.arrGrateup_prop[nIndex].nPropId;
            if (nPropId == 103)
            {
                maxValue = nPropNum;
                if (npropValue != 0 && maxValue != 0)
                {
                    nPropId = 1;
                    strValue = npropValue + "~" + maxValue;
                }
            }

            if (nPropId == 102)
            {
                npropValue = nPropNum;
                if (npropValue != 0 && maxValue != 0)
                {
                    nPropId = 1;
                    strValue = npropValue + "~" + maxValue;
                }
            }
            PropertyData PD = null;
            if (true == PropertyData.Dict.TryGetValue(nPropId, out PD) && aPanel != null)
            {
                aPanel.UiLogic = m_iUiLogic;
                aPanel.Init();
                aPanel.SetPorpertyInfoByStrValue(PD, strValue.ToString(), nIndex % 2 == 0 ? false : true, false);
            }
        }

        /// <summary>
        /// Runs only when the logic is set and the added-property dictionary is not empty;
        /// otherwise the existing rows stay. The keys are copied into a list so they can be walked
        /// by index. Entries with a value of zero or less are left out, so for {5:10, 7:0} only id
        /// 5 gets a row.
        /// </summary>
        public void RefreshMountPropertys()
        {
            if ((null != m_iUiLogic) && (null != m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountSpiritProerty) &&
                (m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountSpiritProerty.Count > 0))
            {
                m_ltAddPropertys = new List<int>();
                List<int> dicKey = new List<int>(m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountSpiritProerty.Keys);

                for(int i=0; i<dicKey.Count; i++)
                {
                    if(m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountSpiritProerty[dicKey[i]] > 0)
                    {
                        m_ltAddPropertys.Add(dicKey[i]);
                    }
                }

                // Uses the second specs prefab, which differs from the one the grade path uses.
                string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel2.prefab";
                ToolsForUI.AddPanelList<UiEquipmentPropItemPanel>(ref m_ltEquipPropItemPanel,
                        this.UiLogic,
                        m_ltAddPropertys.Count,
                        strPath,
                        m_uiTableMountProperty.transform,
                        this.PropItemPanelCallBack);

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
        /// Writes the added value for the next level onto existing property rows whose property id
        /// matches a levelup entry. minValue and maxValue live outside both loops, so a 102 entry
        /// and a 103 entry combine in either order. For example, with 103 = 20 and then 102 = 10,
        /// the 103 entry is skipped because min is still 0; the 102 entry then sets id 1 and the
        /// text floor((10+20)/2) = 15. The two bounds also carry over from one row to the next.
        /// </summary>
        public void SetupAddPropety(MountBaseSpiritLevelData aMountSpiritLevelData)
        {
            if (aMountSpiritLevelData != null && null != m_ltEquipPropItemPanel && m_ltEquipPropItemPanel.Count > 0)
            {
               
                int minValue = 0;
                int maxValue = 0;
                for (int i = 0; i < m_ltEquipPropItemPanel.Count; i++)
                {
                    if (aMountSpiritLevelData.arrLevelup_prop != null)
                    {
                        for (int j = 0; j < aMountSpiritLevelData.arrLevelup_prop.Length; j++)
                        {
                            if (null != aMountSpiritLevelData.arrLevelup_prop[j])
                            {
                                int nPropId = aMountSpiritLevelData.arrLevelup_prop[j].nPropId;
                                int nPropNum = aMountSpiritLevelData.arrLevelup_prop[j].nPropValue;
                                string strValue = nPropNum.ToString();
                                    if (nPropId == 103)
                                    {
                                        maxValue = nPropNum;
                                        if (minValue != 0 && maxValue != 0)
                                        {
                                            nPropId = 1;
                                            // (minValue + maxValue) / 2 is already integer
                                            // division, so FloorToInt receives a whole number; for
                                            // 11 and 20 the text is 15.
                                            strValue = (Mathf.FloorToInt((minValue + maxValue) / 2)).ToString()+"";
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }

                                    if (nPropId == 102)
                                    {
                                        minValue = nPropNum;
                                        if (minValue != 0 && maxValue != 0)
                                        {
                                            nPropId = 1;
                                            strValue = (Mathf.FloorToInt((minValue + maxValue) / 2)).ToString()+"";
                                        }
                                        else
                                        {
                                            continue;
                                        }

                                    }
                                    // Rows without a bound property, or whose id differs, are left
                                    // as they are.
                                    if (null != m_ltEquipPropItemPanel[i].nProperty && m_ltEquipPropItemPanel[i].nProperty.iId == nPropId)
                                    {
                                        m_ltEquipPropItemPanel[i].SetAddProperty(strValue);
                                    }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the cost rows from arrLevelup_cost, counted by nCount, followed by
        /// arrLevelMoneyCost, counted by nMoneyNum. Entries that are null, or whose item id is not
        /// in ItemBaseData.Dict, are dropped, so row indices follow only the entries that are kept.
        /// </summary>
        public void RefreshMountMaterial(MountBaseSpiritLevelData aMountSpiritLevelData)
        {
            if (aMountSpiritLevelData != null)
            {
                if (null == m_ltCommonSmallItemPanel)
                {
                    m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
                }
                // A new list on each call, so costs from an earlier setup are not mixed in;
                // CommonSmallItemPanelCallBack reads this same field.
                m_arrMountBaseLevelDataList = new List<MountBaseLevelDataList>();
                if (aMountSpiritLevelData.arrLevelup_cost != null)
                {
                    for (int i = 0; i < aMountSpiritLevelData.arrLevelup_cost.Length; i++)
                    {
                        if (null != aMountSpiritLevelData.arrLevelup_cost[i])
                        {
                            ItemBaseData IBD = null;
                            if (ItemBaseData.Dict.TryGetValue(aMountSpiritLevelData.arrLevelup_cost[i].nItemId, out IBD))
                            {
                                MountBaseLevelDataList MBL = new MountBaseLevelDataList();
                                MBL.itemData = IBD;
                                MBL.itemCount = aMountSpiritLevelData.arrLevelup_cost[i].nCount;
                                m_arrMountBaseLevelDataList.Add(MBL);
                            }
                        }
                    }
                }
                if (aMountSpiritLevelData.arrLevelMoneyCost != null)
                {
                    for (int i = 0; i < aMountSpiritLevelData.arrLevelMoneyCost.Length; i++)
                    {
                        if (null != aMountSpiritLevelData.arrLevelMoneyCost[i])
                        {
                            ItemBaseData IBD = null;
                            if (ItemBaseData.Dict.TryGetValue(aMountSpiritLevelData.arrLevelMoneyCost[i].nItemId, out IBD))
                            {
                                MountBaseLevelDataList MBL = new MountBaseLevelDataList();
                                MBL.itemData = IBD;
                                MBL.itemCount = aMountSpiritLevelData.arrLevelMoneyCost[i].nMoneyNum;
                                m_arrMountBaseLevelDataList.Add(MBL);
                            }
                        }
                    }
                }
                // The row count is the number of kept entries, so nIndex in
                // CommonSmallItemPanelCallBack stays within m_arrMountBaseLevelDataList.
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItemPanel,
                                                            this.UiLogic,
                                                            m_arrMountBaseLevelDataList.Count,
                                                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_itemModel.prefab",
                                                            m_uiTableMountUpgrateCost.transform,
                                                            this.CommonSmallItemPanelCallBack);
                if (m_uiTableMountUpgrateCost != null)
                {
                    m_uiTableMountUpgrateCost.Reposition();
                }
            }
        }

        /// <summary>
        /// Fills one cost row from m_arrMountBaseLevelDataList[nIndex] and attaches a click handler
        /// at popup level 1.
        /// </summary>
        private void CommonSmallItemPanelCallBack(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = m_iUiLogic;
                aPanel.Init();
                aPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.UIWIND_LEVEL_POPUP_1);
                aPanel.SetItemData(m_arrMountBaseLevelDataList[nIndex].itemData, m_arrMountBaseLevelDataList[nIndex].itemCount);
            }
        }
       

        
         /// <summary>
         /// Grade version of the cost build. It uses only gradeup_cost, counted by nCount, and
         /// drops unknown item ids in the same way.
         /// </summary>
         public void RefreshMountMaterial(MountBaseSpiritGradeData aMounrGrateData)
        {
            if (null == m_ltCommonSmallItemPanel)
            {
                m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
            }
                m_arrMountBaseLevelDataList = new List<MountBaseLevelDataList>();
                for (int i = 0; i < aMounrGrateData.gradeup_cost.Length;i++ )
                {
                    if (null != aMounrGrateData.gradeup_cost[i])
                    {
                        ItemBaseData IBD = null;
                        if (ItemBaseData.Dict.TryGetValue(aMounrGrateData.gradeup_cost[i].nItemId, out IBD))
                        {
                            MountBaseLevelDataList MBL = new MountBaseLevelDataList();
                            MBL.itemData = IBD;
                            MBL.itemCount = aMounrGrateData.gradeup_cost[i].nCount;
                            m_arrMountBaseLevelDataList.Add(MBL);
                        }
                    }                
                }
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItemPanel,
                                                            this.UiLogic,
                                                            m_arrMountBaseLevelDataList.Count,
                                                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_itemModel.prefab",
                                                            m_uiTableMountUpgrateCost.transform,
                                                            this.CommonSmallItemPanelCallBack);
                if (m_uiTableMountUpgrateCost != null)
                {
                    m_uiTableMountUpgrateCost.Reposition();
                }
        }
        
        

        /// <summary>
        /// Fills one added-property row from m_ltAddPropertys[nIndex], using the value currently
        /// stored in the mount logic's dictionary. An id missing from PropertyData.Dict, or a value
        /// that reads as zero, leaves the row unset.
        /// </summary>
        void PropItemPanelCallBack(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            if (null == m_ltAddPropertys)
            {
                return;
            }
            int nPId = m_ltAddPropertys[nIndex];
            if (!PropertyData.Dict.ContainsKey(nPId))
            {
                return;
            }

            PropertyData aPropertyData = PropertyData.Dict[nPId];
            int npropValue = 0;
            int minValue = 0;
            int maxValue = 0;
            m_iUiLogic.MoudlePlay.LogicMount.m_dicAddMountSpiritProerty.TryGetValue(m_ltAddPropertys[nIndex], out npropValue);
            if (npropValue != 0)
			{
				string strValue = npropValue.ToString();
				if (nPId == 103)
				{
					maxValue = npropValue;
					if (minValue != 0 && maxValue != 0)
					{
						nPId = 1;
						strValue = minValue + "~" + maxValue;
					}
				}

				if (nPId == 102)
				{
					minValue = npropValue;
					if (minValue != 0 && maxValue != 0)
					{
						nPId = 1;
						strValue = minValue + "~" + maxValue;
					}
						
				}

				if (aPanel != null)
				{
					aPanel.UiLogic = m_iUiLogic;
					aPanel.Init();
					aPanel.SetPorpertyInfoByStrValue(aPropertyData, strValue.ToString(), nIndex % 2 == 0 ? false : true, false);
				}
			}
        }


        

        /// <summary>
        /// The lists are cleared before m_iUiLogic is set to null, because both clear methods
        /// return early without it.
        /// </summary>
        public override void Release()
        {
            RemoveItemList();
            RemovePropList();
            m_iUiLogic = null;
            base.Release();
        }

        /// <summary>
        /// Releases and clears the cost rows; it does nothing until InitLogic has set the logic.
        /// </summary>
        private void RemoveItemList()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItemPanel,
                                                            this.UiLogic,
                                                            this.CommonSmallItemPanelRemoveCallBack);
        }
        private void CommonSmallItemPanelRemoveCallBack(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        /// <summary>
        /// Releases and clears the property rows, which both the level list and the grade list
        /// build into.
        /// </summary>
        private void RemovePropList()
        {
            if(m_iUiLogic == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList<UiEquipmentPropItemPanel>(ref m_ltEquipPropItemPanel,this.UiLogic,
                                                                this.PropItemPanelRemoveCallBack);
        }
        private void PropItemPanelRemoveCallBack(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

    }

}
