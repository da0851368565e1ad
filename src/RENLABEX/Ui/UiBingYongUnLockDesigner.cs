/*
 * Shows the unlock popup for the BingYong data held by UiBingYongUnLockLogic, with unlock and
 * close buttons that forward to that logic. Init creates one empty property row per basic
 * attribute and one cost item per CostItemNeed entry, and ShowFinished later fills them by index
 * through SetData and repositions both tables. Init must therefore run before ShowFinished, and
 * the counts of that data must stay the same in between.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiBingYongUnLockDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("获得属性Table")]
        private UITable m_uiTableProp = null;
        [SerializeField]
        [Tooltip("解锁材料Table")]
        private UITable m_uiTableItem = null;
        [SerializeField]
        [Tooltip("解锁按钮")]
        private GameObject m_uiUnclockButton = null;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiReturnButton = null;

        private UiBingYongUnLockLogic m_UiLogic = null;

        private List<UiBingYongPropertyItemPanel> m_PropertyItemPanel = null;

        private List<UiCommonSmallItemPanel> m_SmallItemPanel = null;

        public override void Init()
        {
            if(null != UiLogic)
            {
                // InitUiTable below reads m_UiLogic.CurBingYongData directly, so a logic of this
                // type with that data set is needed at this point.
                m_UiLogic = UiLogic as UiBingYongUnLockLogic;
            }

            InitUiTable();
            ToolsForUI.AddClickEvent(m_uiReturnButton, OnClickReturnBtn);
            ToolsForUI.AddClickEvent(m_uiUnclockButton, OnClickUnclockButton);
            base.Init();
        }

        public override void Release()
        {
            if(null != UiLogic)
            {
                // Panel lists are released through the logic they were created with, before
                // m_UiLogic is set to null.
                ToolsForUI.ClearPanelList(ref m_PropertyItemPanel, m_UiLogic);
                ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_UiLogic);
                m_UiLogic = null;
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            // Rows get their values before RepositionProporty lays out the tables.
            SetData();
            RepositionProporty();
            base.ShowFinished();
        }

        void OnClickUnclockButton(GameObject go)
        {
            if (null != m_UiLogic)
            {
                m_UiLogic.OnClickToUnLock();
            }
        }

        void OnClickReturnBtn(GameObject go)
        {
            if (null != m_UiLogic)
                m_UiLogic.Close();
        }

        void RepositionProporty()
        {
            if(null != m_uiTableProp)
            {
                m_uiTableProp.Reposition();
            }

            if(null != m_uiTableItem)
            {
                m_uiTableItem.Reposition();
            }
        }

        void InitUiTable()
        {
            ToolsForUI.ClearPanelList<UiBingYongPropertyItemPanel>(ref m_PropertyItemPanel, m_UiLogic);
            // Rows are only created and initialised here; their values come from SetData, matched
            // by index.
            ToolsForUI.AddPanelList(ref m_PropertyItemPanel, m_UiLogic, m_UiLogic.CurBingYongData.basic_attributes.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab", m_uiTableProp.transform, delegate (UiBingYongPropertyItemPanel item, int idx)
            {
                item.UiLogic = m_UiLogic;
                item.Init();
            });

            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_UiLogic);
            ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_UiLogic, m_UiLogic.CurBingYongData.CostItemNeed.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_uiTableItem.transform, delegate (UiCommonSmallItemPanel item, int idx)
            {
                item.UiLogic = m_UiLogic;
                item.Init();
            });
        }


        void SetData()
        {
            // Returns when the rows were never built or the logic has no data.
            if(null == m_PropertyItemPanel || null == m_SmallItemPanel)
                return;

            BingYongBaseData curData = m_UiLogic.CurBingYongData;
            if (null == curData)
                return;
            List<IdAndIntValue> curProperty = curData.basic_attributes;

            // Row i shows basic_attributes[i]; the row count was taken from that same list in
            // InitUiTable.
            for (int i = 0; i < m_PropertyItemPanel.Count; i ++ )
            {
                m_PropertyItemPanel[i].SetPropItem(curProperty[i].nID, curProperty[i].nValue);
            }

            ItemNeed[] needItems = curData.CostItemNeed;
            for (int i = 0; i < m_SmallItemPanel.Count; ++i)
            {
                ItemBaseData item;
                // A missing item ID passes a null item to SetItemData.
                ItemBaseData.Dict.TryGetValue(needItems[i].nItemDataID, out item);
                m_SmallItemPanel[i].SetItemData(item, needItems[i].nNumber);
            }
        }
    }
}
