/*
 * Shows the combined property totals of all BingYong and the power of each one in a scrolling
 * window. Init takes the logic from UiLogic and builds two lists of item panels from one prefab.
 * The first list is sized by the count of DicBingYongAllProp and the second by the count of
 * ltBingYongPower. ShowFinished fills both lists and then lays the tables out again. Release hands
 * both lists back through ToolsForUI and drops the logic reference.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LitJson;
    using System.Collections.Generic;
    using UnityEngine;

    internal class UiBingYongAllPropertyDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("整体Table")]
        private UITable m_iTableRoot;

        [SerializeField]
        [Tooltip("滑动的Scrollview")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("每条属性Table")]
        private UITable m_uiTableProp;

        [SerializeField]
        [Tooltip("每个兵俑Table")]
        private UITable m_uiTableItem;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiReturnButton;

        /// <summary>
        /// Cast of UiLogic; InitUiTable and SetData read CBingYongShowInfo from it.
        /// </summary>
        private UiBingYongAllProPertyLogic m_UiLogic;
        /// <summary>
        /// One panel per DicBingYongAllProp entry, filled by SetPropItem.
        /// </summary>
        private List<UiBingYongPropertyItemPanel> m_PropItemPanel;
        /// <summary>
        /// One panel per ltBingYongPower entry, filled by SetPowerItem.
        /// </summary>
        private List<UiBingYongPropertyItemPanel> m_BingYongPanel;
        /// <summary>
        /// m_UiLogic must be assigned before InitUiTable, which reads its counts and hands it to
        /// every created panel.
        /// </summary>
        public override void Init()
        {
            if (UiLogic != null)
            {
                m_UiLogic = UiLogic as UiBingYongAllProPertyLogic;
            }

            InitUiTable();

            ToolsForUI.AddClickEvent(m_uiReturnButton, OnClickReturnBtn);

            base.Init();
        }

        public override void Release()
        {
            if (UiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_PropItemPanel, m_UiLogic);
                ToolsForUI.ClearPanelList(ref m_BingYongPanel, m_UiLogic);
                m_UiLogic = null;
            }

            base.Release();
        }

        public override void ShowFinished()
        {
            // Data is filled before the tables are repositioned, so the layout measures filled
            // items rather than empty ones.
            SetData();
            RepositionProporty();
            base.ShowFinished();
        }

        private void OnClickReturnBtn(GameObject go)
        {
            if (null != m_UiLogic)
            {
                m_UiLogic.Close();
            }
        }

        /// <summary>
        /// The inner tables are laid out first, then the scroll view is reset, then the root table
        /// stacks the two resized blocks.
        /// </summary>
        private void RepositionProporty()
        {
            if (null != m_uiTableProp)
            {
                m_uiTableProp.Reposition();
            }

            if (null != m_uiTableItem)
            {
                m_uiTableItem.Reposition();
            }

            if (null != m_uiScrollView)
            {
                m_uiScrollView.ResetPosition();
            }

            if (null != m_iTableRoot)
            {
                m_iTableRoot.Reposition();
            }
        }

        private void InitUiTable()
        {
            // Clearing first lets a repeated Init rebuild the list without keeping stale panels.
            ToolsForUI.ClearPanelList(ref m_PropItemPanel, m_UiLogic);
            ToolsForUI.AddPanelList(ref m_PropItemPanel, m_UiLogic, m_UiLogic.CBingYongShowInfo.DicBingYongAllProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab", m_uiTableProp.transform, (item, idx) =>
            {
                item.UiLogic = m_UiLogic;
                item.Init();
            });

            ToolsForUI.ClearPanelList(ref m_BingYongPanel, m_UiLogic);
            ToolsForUI.AddPanelList(ref m_BingYongPanel, m_UiLogic, m_UiLogic.CBingYongShowInfo.ltBingYongPower.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab", m_uiTableItem.transform, (item, idx) =>
            {
                item.UiLogic = m_UiLogic;
                item.Init();
            });
        }

        private void SetData()
        {
            if (null == m_PropItemPanel || null == m_BingYongPanel)
            {
                return;
            }

            Dictionary<int, int> dic = m_UiLogic.CBingYongShowInfo.DicBingYongAllProp;
            if (null == dic || dic.Count == 0)
            {
                return;
            }

            // Panels are filled in dictionary enumeration order; panel i gets the i-th pair, which
            // works because the list was created with exactly dic.Count panels.
            int i = 0;
            foreach (var item in dic)
            {
                m_PropItemPanel[i].SetPropItem(item.Key, item.Value);
                i++;
            }


            var items = m_UiLogic.CBingYongShowInfo.ltBingYongPower;
            // The power list has the same count as m_BingYongPanel, so entry j fills panel j; the
            // name comes from the BingYongBaseData table keyed by nID.
            for (int j = 0; j < items.Count; j++)
            {
                BingYongBaseData date = null;
                BingYongBaseData.Dict.TryGetValue(items[j].nID, out date);
                m_BingYongPanel[j].SetPowerItem(date.name, items[j].nValue);
            }
        }
    }
}
