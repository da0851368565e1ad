/*
 * Shows a selection box that lists the entries of UiOperateSelectBoxLogic.LtSelectBoxItems in a
 * recycling list control, then reports the chosen item ID on confirm. Init subscribes to
 * EventUiRefresh and gives OnSetUpObj to the list control as its cell factory. ShowFinished fills
 * in the title, description and cell count. The selection lives in m_nSelectItemId: each refresh
 * resets it to the first entry, each cell click updates it, and clicking the already-selected item
 * toggles the item tips window.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiOperateSelectBoxDesigner : NGUIDesignerBase
    {
        #region Field

        [SerializeField, Header("标题")]
        UILabel m_Label_Title;

        [SerializeField, Header("描述")]
        UILabel m_Label_Des;

        [SerializeField, Header("确定按键")]
        GameObject m_Obj_confirm;

        [SerializeField, Header("关闭按键")]
        GameObject m_Obj_close;

        [SerializeField, Header("Listcontrol")]
        RENLABEXListControl m_aListControl;

        /// <summary>
        /// Set in Init by casting UiLogic.
        /// </summary>
        UiOperateSelectBoxLogic mLogic;

        /// <summary>
        /// 当前选择的道具
        /// </summary>
        int m_nSelectItemId;
        #endregion

        #region MonoBehaviour
        #endregion

        #region BomberPanel

        public override void Release()
        {
            // The selection resets to 0, so a reopened box has none until OnUiRefresh picks the
            // first entry.
            m_nSelectItemId = 0;
            this.mLogic.EventUiRefresh -= OnUiRefresh;

            if (this.m_aListControl != null)
            {
                this.m_aListControl.EventSetupObj = null;
                // The factory is detached before the list control releases, so it cannot call back
                // into this panel while tearing down.
                this.m_aListControl.Release(this.UiLogic);
            }

            base.Release();
        }

        public override void Init()
        {
            this.mLogic = this.UiLogic as UiOperateSelectBoxLogic;
            this.mLogic.EventUiRefresh -= OnUiRefresh;
            this.mLogic.EventUiRefresh += OnUiRefresh;

            ToolsForUI.AddClickEvent(this.m_Obj_confirm, this.OnClickConfirm);
            ToolsForUI.AddClickEvent(this.m_Obj_close, this.OnClickClose);
  
            if (this.m_aListControl != null)
            {
                // The list control calls this with a row index whenever it needs a cell object for
                // that row.
                this.m_aListControl.EventSetupObj = this.OnSetUpObj;
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            // Content is filled once the panel has finished showing, not in Init.
            this.SetUI();
            base.ShowFinished();
        }
        #endregion

        #region Method

        private void SetUI()
        {
            RENLABEX.Data.ItemBaseData itemBaseData = null;
            // The title is set only when the box item ID exists in the item data dictionary;
            // otherwise the label keeps its previous text.
            if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(this.mLogic.SelectBoxItemId, out itemBaseData))
            {
                this.SetLabelText(this.m_Label_Title, itemBaseData.name);
            }
            this.SetLabelText(this.m_Label_Des, 90177100);
            this.OnUiRefresh();
        }

        private void OnUiRefresh()
        {
            // A refresh always preselects the first entry, so with items A, B and C the selection
            // becomes A again even if B was picked before. An empty or null list leaves the
            // selection unchanged.
            if (this.mLogic.LtSelectBoxItems != null && this.mLogic.LtSelectBoxItems.Count > 0)
            {
                this.m_nSelectItemId = this.mLogic.LtSelectBoxItems[0].nItemDataID;
            }

            if (this.m_aListControl != null)
            {
                // A null list is treated as zero cells.
                this.m_aListControl.RefreshCellCount(this.mLogic.LtSelectBoxItems != null ? this.mLogic.LtSelectBoxItems.Count : 0);
            }
        }

        GameObject OnSetUpObj(int nIndex)
        {
            GameObject GO_Cell = null;
            // Reuses a cell waiting in the control's queue and instantiates the prefab under the
            // list only when the queue is empty. nIndex is used directly as an index into
            // LtSelectBoxItems.
            if (this.m_aListControl.CellQueue.Count > 0)
            {
                GO_Cell = this.m_aListControl.CellQueue.Dequeue();
            }

            if (GO_Cell == null)
            {
                GO_Cell = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", this.m_aListControl.transform);
            }

            if (GO_Cell != null)
            {
                UiCommonSmallItemPanel pUi = GO_Cell.GetComponent<UiCommonSmallItemPanel>();
                if (pUi == null)
                {
                    // A cell without the item component is removed, and null is returned to the
                    // list control.
                    this.UiLogic.RemovePanel(GO_Cell);
                    return null;
                }
                pUi.UiLogic = this.UiLogic;
                pUi.Init();
                Data.ItemBaseData itemBaseData = this.mLogic.LtSelectBoxItems[nIndex].aItemData;
                pUi.SetItemData(itemBaseData , this.mLogic.LtSelectBoxItems[nIndex].nNumber, false, this.OnSelectedlItem);
                if (pUi.m_uiToggleSelect != null)
                {
                    pUi.m_uiToggleSelect.enabled = true;
                    // The toggle is on only for the cell whose item ID matches the current
                    // selection.
                    pUi.m_uiToggleSelect.Set(itemBaseData != null && itemBaseData.iId == this.m_nSelectItemId);
                }
            }

            return GO_Cell;
        }

        void OnSelectedlItem(GameObject go)
        {
            // Clicking a different item only moves the selection. Clicking the selected item again
            // opens the tips window, or closes it if it is already open. With A selected, clicking
            // A opens tips, clicking A again closes them, and clicking B just selects B.
            UiCommonSmallItemPanel pUi = go.GetComponent<UiCommonSmallItemPanel>();
            if (pUi != null && pUi.ItemData != null)
            {
                if (this.m_nSelectItemId == pUi.ItemData.iId)
                {
                    if (this.mLogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.IsShowing)
                    {
                        this.mLogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.Close();
                    }
                    else
                    {
                        this.mLogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(pUi.ItemData, this.UiLogic);
                    }
                }

                this.m_nSelectItemId = pUi.ItemData.iId;
            }
        }
        #endregion

        #region Callback

        void OnClickConfirm(GameObject go)
        {
            // The selected ID is reported before the box closes, and the close button below closes
            // without reporting anything.
            this.mLogic.OnClickConfirmBtn(this.m_nSelectItemId);
            this.mLogic.Close();
        }

        void OnClickClose(GameObject go)
        {
            this.UiLogic.Close();
        }
        #endregion
    }
}
