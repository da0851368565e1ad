/*
 * Runs the decompose window: a recycled list of bag items, an empty hint, a label with the total
 * experience the current selection yields, and close and confirm buttons. Init caches the
 * decompose logic and sets OnSetUpObj as the list's cell factory, so Init must run before
 * ShowFinished fills the list. A cell's cancel event removes its item through the logic and
 * redraws the list without resetting the scroll position. A cell's selection-count event only
 * recalculates the experience label.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiWingHunYuDecomposeDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("ListControl")]
        private RENLABEXListControl m_ListControl;
        // 空白提示
        [SerializeField, Tooltip("None")]
        private GameObject m_objEmpty;
        // 获得经验
        [SerializeField, Header("分解经验")]
        private UILabel m_uiLabelExp;
        [SerializeField, Header("关闭按钮")]
        private GameObject m_objClose;
        [SerializeField, Header("确认按钮")]
        private GameObject m_objConfirm;

        /// <summary>
        /// Set in Init and cleared in Release; the list, label and button methods below all rely on
        /// it being set.
        /// </summary>
        private UiWingHunYuDecomposeLogic m_iLogic;
        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiWingHunYuDecomposeLogic;
            if(m_ListControl != null)
            {
                m_ListControl.EventSetupObj = OnSetUpObj;
            }
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objConfirm, OnClickConfirm);
        }

        public override void Release()
        {
            m_iLogic = null;
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetData(true);
        }

        void SetData(bool bIsRefreshPos)
        {
            // A null bag list counts as empty and shows the empty hint.
            int nDataCount = m_iLogic.LtBagItems != null ? m_iLogic.LtBagItems.Count : 0;
            if(m_ListControl != null)
            {
                // The first show passes true to reset the position, while removals pass false so
                // the list keeps its place.
                m_ListControl.RefreshCellCount(nDataCount, bIsRefreshPos, true);
            }
            CommonDesigner.SetObjectVisable(m_objEmpty, nDataCount == 0);
            RefreshCaculate();
        }

        void RemoveItemFromList(int itemId)
        {
            m_iLogic.RemoveItemFromList(itemId);
            SetData(false);
        }
        void RefreshCaculate()
        {
            if (m_uiLabelExp != null)
            {
                m_uiLabelExp.text = CTools.GetTextByStrID(90176995, m_iLogic.GetCurTotalResolveNum());
            }
        }

        GameObject OnSetUpObj(int nIndex)
        {
            GameObject go = null;
            // A queued cell is reused when one is available, and the prefab is loaded only
            // otherwise. Reused cells are initialised again and get fresh handlers and data below.
            if (m_ListControl.CellQueue.Count > 0)
            {
                go = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShi_HunYuExpWindow_ItemModel.prefab", m_ListControl.transform);
            }
            if (go == null)
            {
                return null;
            }
            UiWingHunYuDecomposeItemPanel item = go.GetComponent<UiWingHunYuDecomposeItemPanel>();
            // A loaded object without the item component is removed and null is returned, so the
            // list gets no cell for this index.
            if (item == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }
            item.UiLogic = UiLogic;
            item.Init();
            item.EventClickCancel = RemoveItemFromList;
            item.EventSelectNumChange = RefreshCaculate;
            // The item panel gets the same bag entry object the logic holds, so the selected count
            // it writes back lands in the logic's list.
            item.SetData(m_iLogic.LtBagItems[nIndex]);
            return go;
        }

        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }
        void OnClickConfirm(GameObject go)
        {
            m_iLogic.OnClickConfirm();
        }
    }
}
