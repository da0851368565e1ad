/*
 * Shows the party vitality ranking as a recycled list plus a separate row for the local player.
 * Setup stores the ranking data and gives the list control the number of cells it needs; the list
 * control calls OnSetupOne with a cell index, which reuses a queued cell or loads a new panel and
 * fills it. Release tears down the self row, unhooks the callback and hands every cell to
 * OnReleaseList, which releases the cell and removes it.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Game;
    using UnityEngine;

    public class UiUnionPartyVitalityPanel : BomberUiPanel
    {
        [Header("列表ListControl"), SerializeField]
        private RENLABEXListControl m_aListControl;
        [Header("自己的数据显示"), SerializeField]
        private UiVitalityInfoPanel m_aSelfInfo;
        private CUnionPartyBuildInfo.CVitalityInfo m_aVitalityInfo;
        /// <summary>
        /// Path of the row panel that is loaded when the list has no cell queued for reuse.
        /// </summary>
        public string strPanelPath = string.Empty;

        public override void Init()
        {
            base.Init();
            if (this.m_aListControl != null)
            {
                this.m_aListControl.EventSetupObj += new RENLABEXListControl.DelegateSetupObj(this.OnSetupOne);
            }
            if (this.m_aSelfInfo != null)
            {
                this.m_aSelfInfo.UiLogic = base.UiLogic;
                this.m_aSelfInfo.Init();
            }
        }

        private GameObject OnSetupOne(int nIndex)
        {
            // The entry index maps straight to rank, so the array order of All is the displayed
            // order.
            CUnionPartyBuildInfo.CVitalityOneRoleInfo info = this.m_aVitalityInfo.All[nIndex];
            GameObject item = null;
            if ((this.m_aListControl != null) && (this.m_aListControl.CellQueue.Count > 0))
            {
                item = this.m_aListControl.CellQueue.Dequeue();
            }
            if (item == null)
            {
                // New rows are parented under the list control's transform.
                item = base.UiLogic.AddPanelWithPathAndLoacalData(this.strPanelPath, this.m_aListControl.transform);
            }
            if (item != null)
            {
                UiVitalityInfoPanel component = item.GetComponent<UiVitalityInfoPanel>();
                if (component != null)
                {
                    component.UiLogic = base.UiLogic;
                    component.Init();
                    // The rank shown is the one-based index, so index 0 displays rank 1.
                    component.Setup(info, nIndex + 1);
                }
            }
            return item;
        }

        public override void Release()
        {
            if (this.m_aSelfInfo != null)
            {
                this.m_aSelfInfo.Release();
            }
            if (this.m_aListControl != null)
            {
                this.m_aListControl.EventSetupObj -= new RENLABEXListControl.DelegateSetupObj(this.OnSetupOne);
                this.m_aListControl.Release(new RENLABEXListControl.DelegateReleaseOne(this.OnReleaseList));
            }
            base.Release();
        }

        private void OnReleaseList(GameObject aObj)
        {
            UiVitalityInfoPanel component = aObj.GetComponent<UiVitalityInfoPanel>();
            if (component != null)
            {
                component.Release();
            }
            base.UiLogic.RemovePanel(aObj);
        }

        public void Setup(CUnionPartyBuildInfo.CVitalityInfo aVitalityInfo)
        {
            if (this.m_aSelfInfo != null)
            {
                // The self row starts hidden and is shown only if an entry belongs to the local
                // player; with null data the list is emptied to zero cells.
                this.m_aSelfInfo.gameObject.SetActive(false);
            }
            this.m_aVitalityInfo = aVitalityInfo;
            int count = 0;
            if (this.m_aVitalityInfo != null)
            {
                if (this.m_aVitalityInfo.All != null)
                {
                    count = this.m_aVitalityInfo.All.Length;
                    for (int i = 0; i < this.m_aVitalityInfo.All.Length; i++)
                    {
                        // If more than one entry matched, the last match would fill the self row.
                        if (this.m_aVitalityInfo.IsSelfVitality(this.m_aVitalityInfo.All[i]))
                        {
                            this.m_aSelfInfo.gameObject.SetActive(true);
                            this.m_aSelfInfo.Setup(this.m_aVitalityInfo.All[i], i + 1);
                        }
                    }
                }
            }
            else
            {
                count = 0;
            }
            this.m_aListControl.RefreshCellCount(count, true, true);
            this.m_aListControl.Refresh(true);
        }
    }
}
