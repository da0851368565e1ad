/*
 * Window that lists every property of the item. When the window finishes showing, the AllProp
 * dictionary is copied into ID/value pairs with values cast to int and sorted by ascending ID. One
 * row prefab per pair is then created under the table, and the table is repositioned and the
 * scroll view reset. The created rows are tracked so they can be removed at the next Setup or on
 * Release.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiFaQiShowPropDesigner : NGUIDesignerBase
    {
        [SerializeField] [Tooltip("法器属性scorllView")] private UIScrollView m_uiScrollView;

        [SerializeField] [Tooltip("法器属性table")] private UITable m_TabFootMarkProp;

        [SerializeField] [Tooltip("关闭按钮")] private GameObject m_objClose;

        //存属性prefab的list
        private List<UiEquipmentPropItemPanel> m_ltFaQiPropItem;

        /// <summary>
        /// 保存的主界面
        /// </summary>
        private UiFaQiShowPropLogic m_iUiLogic;

        /// <summary>
        /// 属性list
        /// </summary>
        private List<IdAndIntValue> lt_Props;

        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                // The cast is direct, so a logic object of another type throws here.
                m_iUiLogic = (UiFaQiShowPropLogic)UiLogic;
            }

            ToolsForUI.AddClickEvent(m_objClose, OnClickColse);

        }

        public override void Release()
        {
            lt_Props = null;
            RemoveItemList();
            base.Release();
        }

        public override void ShowFinished()
        {
            // Rows are built before base.ShowFinished runs.
            Setup();
            base.ShowFinished();
        }

        //记得分值设置到静态数据表
        private void Setup()
        {
            // The guard checks DicAllProperty but iterates AllProp. If any check fails, nothing is
            // rebuilt and the old rows remain.
            if (m_TabFootMarkProp != null && m_uiScrollView != null && m_iUiLogic != null &&
                m_iUiLogic.LogicFaQi.DicAllProperty != null)
            {
                //先拿到当前的所有属性集合
                var dicProp = m_iUiLogic.AllProp;
                //删除上次的数据
                RemoveItemList();
                //新建一个集合
                m_ltFaQiPropItem = new List<UiEquipmentPropItemPanel>();
                //新建一个List
                lt_Props = new List<IdAndIntValue>();
                // Each pair keeps the dictionary key as nID and the value cast to int; a
                // floating-point value would be truncated toward zero, so 12.9 becomes 12.
                foreach (var prop in dicProp)
                {
                    //ID
                    var iKey = prop.Key;
                    //值
                    int dValue = (int)prop.Value;
                    IdAndIntValue IiV = new IdAndIntValue();
                    IiV.nID = iKey;
                    IiV.nValue = dValue;
                    lt_Props.Add(IiV);
                }

                if (lt_Props != null)
                {
                    // Sorts by ascending ID, so IDs 30, 5 and 12 create their rows in the order 5,
                    // 12, 30.
                    lt_Props.Sort(FaQiPropSort);
                    for (int i = 0; i < lt_Props.Count; i++)
                    {
                        // The indexer throws KeyNotFoundException for an ID that has no
                        // PropertyData row; the null check only covers rows stored as null.
                        var PropData = AData<PropertyData>.Dict[lt_Props[i].nID];
                        if (PropData != null)
                        {
                            SetupFaQiProperty(PropData, lt_Props[i].nValue.ToString());
                        }
                    }
                }

                lt_Props = null;
                // Repositioning runs once, after all rows have been added.
                m_TabFootMarkProp.Reposition();
                m_uiScrollView.ResetPosition();
            }
        }

        //屬性从低到高排序
        private int FaQiPropSort(IdAndIntValue a, IdAndIntValue b)
        {
            // Compares nID only. Pairs with equal IDs may end up in any order, because List.Sort
            // is not stable.
            if (a.nID > b.nID)
            {
                return 1;
            }

            if (a.nID < b.nID)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Each row's GameObject is removed through the logic, then the row is released. The list
        /// is cleared but kept for reuse, and m_iUiLogic must be set whenever rows exist.
        /// </summary>
        private void RemoveItemList()
        {
            if (m_ltFaQiPropItem != null && m_ltFaQiPropItem.Count > 0)
            {
                //循环删除屬性面板
                //用做destroy 而是用removePanel 是因为这样不会再resource里存在
                //如果用destroy需要再deleteRes 两个方法通用
                //记得父类要release
                for (int i = 0; i < m_ltFaQiPropItem.Count; i++)
                {
                    m_iUiLogic.RemovePanel(m_ltFaQiPropItem[i].gameObject);
                    m_ltFaQiPropItem[i].Release();
                }

                m_ltFaQiPropItem.Clear();
            }
        }

        //设置法器属性
        private void SetupFaQiProperty(PropertyData propertyData, string nValue)
        {
            UiEquipmentPropItemPanel propItemPanel = null;
            // A new row is loaded under the table for each property, so rows are never pooled.
            var obj = m_iUiLogic.AddPanelWithPathAndLoacalData(
                 "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_AttributeTipsWindow_AttributeModel.prefab",
                 m_TabFootMarkProp.transform);
            if (obj != null)
            {
                propItemPanel = obj.GetComponent<UiEquipmentPropItemPanel>();
                if (propItemPanel != null)
                {
                    propItemPanel.UiLogic = UiLogic;
                    propItemPanel.Init();
                    propItemPanel.SetPorpertyInfoByStrValue(propertyData, nValue);
                    // A row is tracked only while the list exists; Setup creates the list before
                    // any row is added.
                    if (m_ltFaQiPropItem != null)
                        m_ltFaQiPropItem.Add(propItemPanel);
                }
            }
        }

        //点击关闭
        private void OnClickColse(GameObject go)
        {
            // Closing goes through the logic's CloseWindow.
            m_iUiLogic.CloseWindow();
        }
    }
}
