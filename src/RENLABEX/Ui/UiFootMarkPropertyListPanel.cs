/*
 * Drives a panel that lists footmark stats and the items needed to raise them.
 * RefreshFootMarkPropertys reads the current level and grade from the footmark logic, turns the
 * returned id-to-float map into integer rows and fills the stat table. RefreshFootMarkMaterial
 * flattens a grade-up or level-up cost into item entries and fills the cost table. Both tables are
 * filled through ToolsForUI.AddPanelList, whose per-row callbacks read member lists (ltTemp,
 * m_arrFootMarkLevelDataList) by index, so those lists are built before each call. InitLogic must
 * run before any setup call, and Release clears both panel lists before dropping the logic
 * reference.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiFootMarkPropertyListPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("属性列表Table")]
        UITable m_uiTableFootMarkProperty = null;
        [SerializeField]
        [Tooltip("属性列表scrollView")]
        UIScrollView m_uiScrollViewFootMarkProperty = null;
        [SerializeField]
        [Tooltip("消耗道具table")]
        UITable m_uiTableFootMarkUpgradeCost = null;

        /// <summary>
        /// Typed view of the inherited UiLogic, set by InitLogic. Every refresh dereferences it,
        /// and the Remove methods treat null as nothing to clear.
        /// </summary>
        UiFootMarkUpgradeLogic m_iUiLogic = null;
        int m_nPropertyId = 0;
        RENLABEX.Data.FootMarkGradeData m_aFootMarkGradeData = null;
        List<FootMarkLevelDataList> m_arrFootMarkLevelDataList = null;

        /// <summary>
        /// Panels for the cost table; handed by ref to the ToolsForUI helpers, which fill them and
        /// clear them.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
        /// <summary>
        /// Panels for the stat rows; SetupAddPropety later searches these by property id.
        /// </summary>
        List<UiEquipmentPropItemPanel> m_ltEquipPropItemPanel = new List<UiEquipmentPropItemPanel>();

        /// <summary>
        /// Kept as a field rather than a local so the AddPanelList callback can read ltTemp[idx]
        /// for each row; it is cleared at the start of every stat refresh.
        /// </summary>
        List<RENLABEX.Data.IdAndIntValue> ltTemp = new List<IdAndIntValue>();

        public int nPropertyId
        {
            get { return m_nPropertyId; }
        }
        public override void Init()
        {
            base.Init();
        }
        public void InitLogic()
        {
            // The explicit cast throws InvalidCastException if UiLogic is some other logic type;
            // this must run before Setup or any refresh.
            m_iUiLogic = (UiFootMarkUpgradeLogic)UiLogic;
            Init();
        }

        /// <summary>
        /// Does nothing for null data; otherwise rebuilds the stats and then the level-up cost.
        /// </summary>
        public void Setup(RENLABEX.Data.FootMarkLevelData aFootMarkLevelData)
        {
            if (aFootMarkLevelData != null)
            {
                // Order matters: RefreshFootMarkPropertys calls RemoveItemList, which clears the
                // cost panels, so the cost table is rebuilt after it.
                RefreshFootMarkPropertys();
                RefreshFootMarkMaterial(aFootMarkLevelData);
            }
        }

        /// <summary>
        /// This null check is the only guard for the grade overload of RefreshFootMarkMaterial,
        /// which reads its argument without checking.
        /// </summary>
        public void Setup(RENLABEX.Data.FootMarkGradeData aFootMarkGradeData)
        {
            if (aFootMarkGradeData != null)
            {
                RefreshFootMarkPropertys();
                RefreshFootMarkMaterial(aFootMarkGradeData);
            }
        }
        public void RefreshFootMarkPropertys()
        {
            // Clears only the cost-item panels; the stat rows stay in m_ltEquipPropItemPanel and
            // are handed to AddPanelList with the new count.
            RemoveItemList();
            string uiPrefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_SpecsModel1.prefab";
            Dictionary<int, float> dictProp = new Dictionary<int, float>();
            // Stats always come from the current level and grade in the system info, not from the
            // data passed to Setup.
            int nCurLevel = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel;
            int nCurGrade = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGrade;
            dictProp = m_iUiLogic.MoudlePlay.LogicFootMark.GetPropList(nCurLevel, nCurGrade);
            ltTemp.Clear();
            if (dictProp != null)
            {
                foreach (var Property in dictProp)
                {
                    RENLABEX.Data.IdAndIntValue aIntValue = new RENLABEX.Data.IdAndIntValue();
                    aIntValue.nID = Property.Key;
                    // The cast truncates toward zero, so 12.7 shows as 12 and -0.5 shows as 0.
                    aIntValue.nValue = (int)Property.Value;
                    ltTemp.Add(aIntValue);
                }
                ToolsForUI.AddPanelList(ref m_ltEquipPropItemPanel, UiLogic, ltTemp.Count, uiPrefabPath, m_uiTableFootMarkProperty.transform,
                    delegate (UiEquipmentPropItemPanel item, int idx)
                    {
                        int nPropertyId = ltTemp[idx].nID;
                        string nPropertyValue = ltTemp[idx].nValue.ToString();
                        PropertyData aProp;
                        // A row whose id has no PropertyData entry, or whose panel is null, is not
                        // initialised.
                        if (AData<PropertyData>.Dict.TryGetValue(nPropertyId, out aProp) && item != null)
                        {
                            item.UiLogic = m_iUiLogic;
                            item.Init();
                            item.SetPorpertyInfoByStrValue(aProp, nPropertyValue, true, false);
                        }
                    }
                );
            }
            // The table is repositioned even when GetPropList returned null and no rows were
            // added.
            if (m_uiTableFootMarkProperty != null)
            {
                m_uiTableFootMarkProperty.Reposition();
            }
            if (m_uiScrollViewFootMarkProperty != null)
            {
                m_uiScrollViewFootMarkProperty.ResetPosition();
            }
        }
        /// <summary>
        /// Builds one cost entry for each grade-up cost whose item id exists in the item table,
        /// then shows them in the cost table.
        /// </summary>
        public void RefreshFootMarkMaterial(FootMarkGradeData aFootMarkGradeData)
        {
            if (m_ltCommonSmallItemPanel == null)
                m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
            // A fresh list on each call. It must be complete before AddPanelList, because
            // CommonSmallItemPanelCallBack reads it by panel index.
            m_arrFootMarkLevelDataList = new List<FootMarkLevelDataList>();
            for (int i = 0; i < aFootMarkGradeData.ltGradeup_cost.Count; i++)
            {
                if (aFootMarkGradeData.ltGradeup_cost[i] == null)
                    continue;
                ItemBaseData itemdata = null;
                // Ids missing from the item table are dropped, so the panel count can be lower
                // than ltGradeup_cost.Count.
                if (AData<ItemBaseData>.Dict.TryGetValue(aFootMarkGradeData.ltGradeup_cost[i].nID, out itemdata))
                {
                    FootMarkLevelDataList aFootMarkLevelDataList = new FootMarkLevelDataList();
                    aFootMarkLevelDataList.itemData = itemdata;
                    aFootMarkLevelDataList.itemCount = aFootMarkGradeData.ltGradeup_cost[i].nValue;
                    m_arrFootMarkLevelDataList.Add(aFootMarkLevelDataList);
                }
            }
            ToolsForUI.AddPanelList(ref m_ltCommonSmallItemPanel, UiLogic, m_arrFootMarkLevelDataList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_ItemModel.prefab", m_uiTableFootMarkUpgradeCost.transform, CommonSmallItemPanelCallBack);
            if (m_uiTableFootMarkUpgradeCost != null)
            {
                m_uiTableFootMarkUpgradeCost.Reposition();
            }
        }
        /// <summary>
        /// Same as the grade overload but merges two cost lists, and tolerates null data or null
        /// lists.
        /// </summary>
        public void RefreshFootMarkMaterial(FootMarkLevelData aFootMarkLevelData)
        {
            if (aFootMarkLevelData != null)
            {
                if (m_ltCommonSmallItemPanel == null)
                    m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
                m_arrFootMarkLevelDataList = new List<FootMarkLevelDataList>();
                if (aFootMarkLevelData.ltLevelup_cost != null)
                {
                    for (int i = 0; i < aFootMarkLevelData.ltLevelup_cost.Count; i++)
                    {
                        if (aFootMarkLevelData.ltLevelup_cost[i] != null)
                        {
                            ItemBaseData itemdata = null;
                            if (AData<ItemBaseData>.Dict.TryGetValue(aFootMarkLevelData.ltLevelup_cost[i].nID, out itemdata))
                            {
                                FootMarkLevelDataList aFootMarkLevelDataList = new FootMarkLevelDataList();
                                aFootMarkLevelDataList.itemData = itemdata;
                                aFootMarkLevelDataList.itemCount = aFootMarkLevelData.ltLevelup_cost[i].nValue;
                                m_arrFootMarkLevelDataList.Add(aFootMarkLevelDataList);
                            }
                        }
                    }
                }
                // Money costs are added after item costs, so with two item costs and one money
                // cost, indexes 0 and 1 are items and index 2 is money.
                if (aFootMarkLevelData.ltLevelMoneyCost != null)
                {
                    for (int i = 0; i < aFootMarkLevelData.ltLevelMoneyCost.Count; i++)
                    {
                        if (aFootMarkLevelData.ltLevelMoneyCost[i] != null)
                        {
                            ItemBaseData itemdata = null;
                            if (AData<ItemBaseData>.Dict.TryGetValue(aFootMarkLevelData.ltLevelMoneyCost[i].nID, out itemdata))
                            {
                                FootMarkLevelDataList aFootMarkLevelDataList = new FootMarkLevelDataList();
                                aFootMarkLevelDataList.itemData = itemdata;
                                aFootMarkLevelDataList.itemCount = aFootMarkLevelData.ltLevelMoneyCost[i].nValue;
                                m_arrFootMarkLevelDataList.Add(aFootMarkLevelDataList);
                            }
                        }
                    }
                }
                ToolsForUI.AddPanelList(ref m_ltCommonSmallItemPanel, UiLogic, m_arrFootMarkLevelDataList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_ItemModel.prefab", m_uiTableFootMarkUpgradeCost.transform, CommonSmallItemPanelCallBack);
                if (m_uiTableFootMarkUpgradeCost != null)
                {
                    m_uiTableFootMarkUpgradeCost.Reposition();
                }
            }
        }
        /// <summary>
        /// Shows, on each existing stat row, how much a property grows from level - 1 to level
        /// within the same grade. Rows must already exist from RefreshFootMarkPropertys, since
        /// matching is by the row's property id.
        /// </summary>
        public void SetupAddPropety(int grade, int level)
        {
            int lastLevel = level - 1;
            Dictionary<int, float> dictProp1 = m_iUiLogic.MoudlePlay.LogicFootMark.GetPropList(level, grade);
            Dictionary<int, float> dictProp2 = m_iUiLogic.MoudlePlay.LogicFootMark.GetPropList(lastLevel, grade);
            Dictionary<int, int> dictAddProp = new Dictionary<int, int>();
            // If either map is null or empty, no growth is shown. Ids present in only one of the
            // two levels are skipped.
            if (dictProp1 != null && dictProp2 != null && dictProp1.Count > 0 && dictProp2.Count > 0)
            {
                foreach (var Property in dictProp1)
                {
                    if (dictProp2.ContainsKey(Property.Key))
                    {
                        int nKey = Property.Key;
                        // Subtracts before truncating. For example, 120.0 minus 100.0 gives 20,
                        // while 10.6 minus 10.1 gives 0.5, which becomes 0.
                        int nValue = (int)(Property.Value - dictProp2[Property.Key]);
                        dictAddProp.Add(nKey, nValue);
                    }
                }
            }
            List<RENLABEX.Data.IdAndIntValue> ltAddProp = new List<IdAndIntValue>();
            if (dictAddProp != null && dictAddProp.Count > 0)
            {
                foreach (var AddProp in dictAddProp)
                {
                    RENLABEX.Data.IdAndIntValue aIntValue = new RENLABEX.Data.IdAndIntValue();
                    aIntValue.nID = AddProp.Key;
                    aIntValue.nValue = AddProp.Value;
                    ltAddProp.Add(aIntValue);
                }
            }
            for (int i = 0; i < ltAddProp.Count; i++)
            {
                int nPropertyId = ltAddProp[i].nID;
                int nPropertyValue = ltAddProp[i].nValue;
                string strAddPropValue = nPropertyValue.ToString();
                // Writes the growth entry to every stat row that shows the same property id, so
                // rows are matched by id rather than by position.
                for (int j = 0; j < m_ltEquipPropItemPanel.Count; j++)
                {
                    if (m_ltEquipPropItemPanel[j].nProperty != null && m_ltEquipPropItemPanel[j].nProperty.iId == nPropertyId)
                        m_ltEquipPropItemPanel[j].SetAddProperty(strAddPropValue);
                }
            }
        }
        /// <summary>
        /// Row callback for the cost table: binds the panel to the logic, makes it clickable at
        /// window level 3, and shows the item and count at nIndex of m_arrFootMarkLevelDataList.
        /// </summary>
        void CommonSmallItemPanelCallBack(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = m_iUiLogic;
                aPanel.Init();
                aPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.E_UIWINDOW_LEVEL_3);
                aPanel.SetItemData(m_arrFootMarkLevelDataList[nIndex].itemData, m_arrFootMarkLevelDataList[nIndex].itemCount, true, null);
            }
        }
        void RemoveItemList()
        {
            // Skipped before InitLogic and after Release, when m_iUiLogic is null.
            if (m_iUiLogic == null) return;
            ToolsForUI.ClearPanelList(ref m_ltCommonSmallItemPanel, UiLogic, CommonSmallItemPanelRemoveCallBack);
        }

        void CommonSmallItemPanelRemoveCallBack(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }
        void RemovePropList()
        {
            if (m_iUiLogic == null) return;
            ToolsForUI.ClearPanelList(ref m_ltEquipPropItemPanel, UiLogic, PropItemPanelRemoveCallBack);
        }

        void PropItemPanelRemoveCallBack(UiEquipmentPropItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }
        public override void Release()
        {
            // Both lists are cleared before m_iUiLogic is nulled; in the other order the Remove
            // methods would return early and leave the panels in place.
            RemoveItemList();
            RemovePropList();
            m_iUiLogic = null;
            base.Release();
        }
    }
    /// <summary>
    /// One cost row: an item config entry paired with the amount needed.
    /// </summary>
    public class FootMarkLevelDataList
    {
        public RENLABEX.Data.ItemBaseData itemData;
        public int itemCount;
    }
}
