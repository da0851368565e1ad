/*
 * Shows the items held in the logic's LtPerItems as a list in which the player sets how many of
 * each to select. Once the window has finished showing, SetData sizes the list to that count,
 * shows the None object when the list is empty and updates the selected-count label. The list
 * control calls OnSetUpObj for each index. Each cell it gets reports a cancel to
 * RemoveItemFromList, which removes the item in the logic and rebuilds through SetData. A change
 * to a cell's number triggers RefreshCaculate. Init must run before ShowFinished, because m_iLogic
 * is only assigned there.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiPetComposeSelectPerDesigner : NGUIDesignerBase
    {

        [HeaderAttribute("ListControl")]
        [SerializeField]
        private RENLABEXListControl m_ListControl;

        [TooltipAttribute("None,没有选择时的显示")]
        [SerializeField]
        private GameObject m_objNone;

        [HeaderAttribute("选中的个数")]
        [SerializeField]
        private UILabel m_labCount;

        [HeaderAttribute("关闭按钮")]
        [SerializeField]
        private GameObject m_objClose;

        [HeaderAttribute("确认按钮")]
        [SerializeField]
        private GameObject m_objOk;


        /// <summary>
        /// Typed view of UiLogic, set in Init and cleared in Release; it is null if UiLogic is some
        /// other logic type.
        /// </summary>
        private UiPetComposeSelectPerLogic m_iLogic;

        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiPetComposeSelectPerLogic;


            if (m_ListControl != null)
            {
                // The list control calls this for each index it needs to display, to obtain a
                // set-up cell.
                m_ListControl.EventSetupObj = OnSetUpObj;
            }

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objOk, OnClickOK);


        }
        public override void Release()
        {
            if (m_ListControl != null)
            {
                // The setup callback is detached before the list is released, so the list no
                // longer calls into this designer.
                m_ListControl.EventSetupObj = null;
                m_ListControl.Release(UiLogic);
            }
            m_iLogic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetData();
        }

        private void SetData()
        {
            // A null list counts as zero, which gives an empty list and shows the None object.
            int nCount = m_iLogic.LtPerItems != null ? m_iLogic.LtPerItems.Count : 0;

            //刷新列表
            if (m_ListControl != null)
            {
                m_ListControl.RefreshCellCount(nCount, true, true);
            }

            CommonDesigner.SetObjectVisable(m_objNone, nCount == 0);

            RefreshCaculate();
        }

        private void RemoveItemFromList(int itemId)
        {
            m_iLogic.RemoveItemFromList(itemId);
            // A full SetData after removal keeps the cell count, the None object and the label in
            // step with the shorter list.
            SetData();
        }

        private void UpdateRefreshChoiceCount()
        {
            if (m_ListControl != null)
            {
                m_ListControl.Refresh(false);
            }
        }

        //刷新选中数量
        private void RefreshCaculate()
        {
            if (m_labCount != null)
            {
                // The label text comes from the string table entry, filled with the logic's
                // current selected total.
                m_labCount.text = CTools.GetTextByStrID(90177230, m_iLogic.GetCurSelectNum());
            }
        }

        //列表设置
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject objCell = null;
            // Queued cells are reused before a new prefab instance is loaded.
            if (m_ListControl.CellQueue.Count > 0)
            {
                objCell = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                objCell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/CompoundPerWindow_FetterListModel.prefab", m_ListControl.transform);
            }

            if (objCell == null)
                return null;

            UiPetComposeSelectPerItemPanel item = objCell.GetComponent<UiPetComposeSelectPerItemPanel>();
            if (item == null)
            {
                // A loaded object without the item panel is removed again, so it is not left under
                // the list.
                UiLogic.RemovePanel(objCell);
                return null;
            }

            // The logic must be assigned before Init, because the cell's Init reads UiLogic to
            // subscribe to max-count resets.
            item.UiLogic = UiLogic;
            item.Init();

            item.EventClickCancel = RemoveItemFromList;
            item.EventSelectNumChange = RefreshCaculate;

            // nIndex indexes LtPerItems directly, so it is valid only while it is below the count
            // last passed to RefreshCellCount.
            item.SetData(m_iLogic.LtPerItems[nIndex], m_iLogic.MaxCount);

            return objCell;
        }

        private void OnClickClose(GameObject go)
        {
            m_iLogic.Close();
        }

        private void OnClickOK(GameObject go)
        {
            // The confirm runs before the count-update event and Close, so the event fires after
            // the selection has been applied.
            m_iLogic.OnClickConfirm();
            //刷新材料个数
            if (m_iLogic.MoudlePlay.PetLogic.UIPetResolveLogic.EventUpdatePerCount != null)
            {
                m_iLogic.MoudlePlay.PetLogic.UIPetResolveLogic.EventUpdatePerCount();
            }
            m_iLogic.Close();
        }

    }
}
