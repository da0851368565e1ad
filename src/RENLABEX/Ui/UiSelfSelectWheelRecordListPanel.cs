/*
 * Fills a virtualized list with wheel record rows. SetData stores the records and asks the list
 * control to rebuild for that many cells. The list control then calls OnSetUpObj for each index it
 * needs, which reuses a queued cell or instantiates the row prefab, then binds that row to the
 * record at the index. Init must run before SetData so the setup callback is registered, and
 * Release detaches the callback before releasing the list control.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSelfSelectWheelRecordListPanel : NGUIPanelBase
    {
        public override void Init()
        {
            base.Init();
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.OnSetUpObj);
            }
        }

        public override void Release()
        {
            // The record list is dropped first so that nothing bound later can read stale records.
            this.m_ltRecords = null;
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = null;
                this.m_ListControl.Release(this.UiLogic);
            }
            base.Release();
        }

        public void SetData(List<CSelectWheelRecordInfo> ltRecords)
        {
            this.m_ltRecords = ltRecords;
            // A null list leaves the existing cells untouched, so SetData(null) does not clear the
            // view.
            if (this.m_ListControl != null && this.m_ltRecords != null)
            {
                this.m_ListControl.RefreshCellCount(this.m_ltRecords.Count, true, true);
            }
        }

        /// <summary>
        /// A cell queued in CellQueue is reused first, and the prefab is instantiated only when
        /// none are queued. A cell without a UiSelfSelectWheelRecordItemPanel is removed and null
        /// is returned. nIndex indexes m_ltRecords directly, so it must stay below the count last
        /// passed to RefreshCellCount.
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject gameObject;
            if (this.m_ListControl.CellQueue.Count > 0)
            {
                gameObject = this.m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                gameObject = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/CustomizeWheelWindow_DateListModel.prefab", this.m_ListControl.transform);
            }
            if (gameObject == null)
            {
                return null;
            }
            UiSelfSelectWheelRecordItemPanel uiSelfSelectWheelRecordItemPanel = gameObject.GetComponent<UiSelfSelectWheelRecordItemPanel>();
            if (uiSelfSelectWheelRecordItemPanel == null)
            {
                this.UiLogic.RemovePanel(gameObject);
                return null;
            }
            uiSelfSelectWheelRecordItemPanel.UiLogic = this.UiLogic;
            // Init runs on every bind, reused cells included, before the row receives its record.
            uiSelfSelectWheelRecordItemPanel.Init();
            uiSelfSelectWheelRecordItemPanel.SetData(this.m_ltRecords[nIndex]);
            return gameObject;
        }

        [SerializeField]
        [Header("记录ListControl")]
        private RENLABEXListControl m_ListControl;

        [SerializeField]
        [Header("出现展示动画")]
        private TweenPosition refreshTween;

        private List<CSelectWheelRecordInfo> m_ltRecords;
    }
}
