/*
 * Shows a summary of red-packet records and a scrolling list of single records, all filled from
 * the record result held by the window's logic. Init must run first: it caches the logic, wires
 * the close button to the logic's Close, and registers SetupObj as the list's cell builder.
 * ShowFinished copies five totals into labels and rebuilds the list, which then asks SetupObj for
 * the cell at each record index. Cells are reused from the list's queue or loaded from a prefab.
 * Release and each rebuild pass OnReleasePanel to the list so each cell's panel is released and
 * removed from the logic.
 */
namespace RENLABEX.Ui
{
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiRedBagRecordWindowDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("已发累计金额")]
        private UILabel m_uiHairGodNember;
        [SerializeField, Header("已发次数")]
        private UILabel m_uiHairNember;
        /// <summary>
        /// Cast from the base UiLogic in Init; every other member reads the record data through it,
        /// so Init must run before ShowFinished or SetupObj.
        /// </summary>
        private UiRedBagRecordWindowLogic m_iLogic;
        [SerializeField, Header("最佳次数")]
        private UILabel m_uiOptimalTotal;
        [SerializeField, Header("已抢次数")]
        private UILabel m_uiGrabNember;
        [SerializeField, Header("已抢累计金额")]
        private UILabel m_uiGrabGodNember;
        [SerializeField, Header("关闭按钮")]
        private GameObject m_uiClose;
        [SerializeField, Header("已抢红包挂点")]
        private RENLABEXListControl m_uiRedBagTable;
        [SerializeField, Header("已抢红包挂点ScrollView")]
        private UIScrollView m_uiRedBagScrollView;

        public override void Init()
        {
            base.Init();
            this.m_iLogic = (UiRedBagRecordWindowLogic) base.UiLogic;
            if (this.m_uiClose != null)
            {
                // Assigning onClick replaces any earlier click handler on this object rather than
                // adding to it.
                UIEventListener.Get(this.m_uiClose).onClick = delegate (GameObject go) {
                    this.m_iLogic.Close();
                };
            }
            if (this.m_uiRedBagTable != null)
            {
                // The list calls this back to build the cell for a given index.
                this.m_uiRedBagTable.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.SetupObj);
            }
        }

        /// <summary>
        /// Called by the list for each cell it releases; releases the cell's panel component when
        /// one is present, then asks the logic to remove the object in either case.
        /// </summary>
        private void OnReleasePanel(GameObject aObj)
        {
            UIRedBagRecordListModelPanel component = aObj.GetComponent<UIRedBagRecordListModelPanel>();
            if (component != null)
            {
                component.Release();
            }
            this.m_iLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// Builds the cell for nIndex: reuses a queued cell when one is waiting, otherwise loads a
        /// new one from the prefab under the table, then sets up its panel and binds the record at
        /// the same index of ArrOutInRecPacketRecordInfo. nIndex must be below that list's Count,
        /// which ShowFinished passes to RefreshCellCount.
        /// </summary>
        private GameObject SetupObj(int nIndex)
        {
            GameObject gameObject = null;
            if ((this.m_uiRedBagTable != null) && (this.m_uiRedBagTable.CellQueue.Count > 0))
            {
                gameObject = this.m_uiRedBagTable.CellQueue.Dequeue();
            }
            if (gameObject == null)
            {
                gameObject = this.m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_Record_ListModel.prefab", this.m_uiRedBagTable.transform);
            }
            if (gameObject != null)
            {
                UIRedBagRecordListModelPanel component = gameObject.GetComponent<UIRedBagRecordListModelPanel>();
                // Recycled cells get this too, so the panel's logic reference and Init run again
                // before SetData binds the new record.
                component.UiLogic = this.m_iLogic;
                component.Init();
                component.SetData(this.m_iLogic.m_aUiRedPacketRecordInfoResult.ArrOutInRecPacketRecordInfo[nIndex]);
            }
            return gameObject;
        }

        public override void Release()
        {
            base.Release();
            if (this.m_uiRedBagTable != null)
            {
                this.m_uiRedBagTable.Release(new RENLABEXListControl.DelegateReleaseOne(this.OnReleasePanel));
            }
        }

        /// <summary>
        /// Does nothing unless both the logic and its record result exist; each label is optional
        /// and is skipped when unassigned.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            if ((this.m_iLogic != null) && (this.m_iLogic.m_aUiRedPacketRecordInfoResult != null))
            {
                if (this.m_uiOptimalTotal != null)
                {
                    this.m_uiOptimalTotal.text = this.m_iLogic.m_aUiRedPacketRecordInfoResult.bestNum.ToString();
                }
                if (this.m_uiGrabNember != null)
                {
                    this.m_uiGrabNember.text = this.m_iLogic.m_aUiRedPacketRecordInfoResult.inNum.ToString();
                }
                if (this.m_uiGrabGodNember != null)
                {
                    this.m_uiGrabGodNember.text = this.m_iLogic.m_aUiRedPacketRecordInfoResult.inMoney.ToString();
                }
                if (this.m_uiHairNember != null)
                {
                    this.m_uiHairNember.text = this.m_iLogic.m_aUiRedPacketRecordInfoResult.outNum.ToString();
                }
                if (this.m_uiHairGodNember != null)
                {
                    this.m_uiHairGodNember.text = this.m_iLogic.m_aUiRedPacketRecordInfoResult.outMoney.ToString();
                }
                if (this.m_uiRedBagTable != null)
                {
                    // Current cells are released before the count changes, so panels from the
                    // previous data are not left in the list.
                    this.m_uiRedBagTable.Release(new RENLABEXListControl.DelegateReleaseOne(this.OnReleasePanel));
                    this.m_uiRedBagTable.RefreshCellCount(this.m_iLogic.m_aUiRedPacketRecordInfoResult.ArrOutInRecPacketRecordInfo.Count, true, true);
                    this.m_uiRedBagTable.Refresh(true);
                }
                if (this.m_uiRedBagScrollView != null)
                {
                    // Scrolls back to the start once the list content has been rebuilt.
                    this.m_uiRedBagScrollView.ResetPosition();
                }
            }
        }
    }
}
