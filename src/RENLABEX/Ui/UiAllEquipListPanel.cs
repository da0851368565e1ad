/*
 * Drives a recycled scrolling list of equipment cells. The list control asks OnSetupCell for the
 * cell at each index, which reuses a queued GameObject or loads the prefab, fills a
 * UiEquipSmallItem from the shared item list and wires its clicks back here. The panel tracks the
 * selected equipment info. OnClickItem updates that selection and then forwards it to the callback
 * given to SetOnClickEvent, and OnSetupCell uses it to mark the matching cell. ClearAllEquipItems
 * drops the selection and the callback, then releases every cell through OnReleasePanel.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiAllEquipListPanel
    {
        private BomberUiLogicBase m_iUiLogic = null;
        private UiEquipSmallItem.DelegateOnClick EventOnClick = null;
        /// <summary>
        /// OnSetupCell compares this to list entries by reference, so a different instance holding
        /// the same equipment is not shown as selected.
        /// </summary>
        private CEquipItemInfo m_aCurrEquipItemInfo = null;
        private RENLABEXListControl m_listControl = null;
        /// <summary>
        /// The caller's list is kept by reference, and the cell count is read from it only once, in
        /// the constructor.
        /// </summary>
        private List<CEquipItemInfo> m_ltAllEquipItemInfo = null;
        private UiEquipSmallItem.DelegateOnClickUnActive m_onClickUnActive = null;
        public UiAllEquipListPanel(BomberUiLogicBase aUiLogic, GameObject aUiTableAllEquip, List<CEquipItemInfo> iteminfos)
        {
            m_iUiLogic = aUiLogic;
            m_ltAllEquipItemInfo = iteminfos;
            // If the GameObject has no list control, neither the cell count nor the setup callback
            // is registered.
            m_listControl = aUiTableAllEquip.GetComponent<RENLABEXListControl>();
            if (m_listControl != null)
            {
                m_listControl.RefreshCellCount(m_ltAllEquipItemInfo.Count);
                m_listControl.EventSetupObj = OnSetupCell;
            }
            m_aCurrEquipItemInfo = null;
        }
        public CEquipItemInfo CurrEquipItemInfo
        {
            get { return m_aCurrEquipItemInfo; }
        }

        /// <summary>
        /// Re-sends the stored selection to the outside callback so listeners can rebuild their
        /// view; with no selection it forwards null.
        /// </summary>
        public void ReconnectRefresh()
        {
            OnClickItem(m_aCurrEquipItemInfo);
        }

        public GameObject OnSetupCell(int nIndex)
        {
            // Indices at or past the end of the list yield no cell.
            if (nIndex >= m_ltAllEquipItemInfo.Count)
            {
                return null;
            }

            GameObject goGrid = null;
            // A recycled cell is reused when one is queued, and the prefab is instantiated under
            // the control only otherwise.
            if (m_listControl != null && m_listControl.CellQueue.Count > 0)
            {
                goGrid = m_listControl.CellQueue.Dequeue();
            }

            if (goGrid == null)
            {
                goGrid = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/Equipment_RefiningWindow_equipmentModel.prefab", m_listControl.transform); 
            }

            if (goGrid != null)
            {
                UiEquipSmallItem item = goGrid.GetComponent<UiEquipSmallItem>();
                // An object without the item component is removed and reported as null, so the
                // control never receives an unusable cell.
                if (item == null)
                {
                    m_iUiLogic.RemovePanel(goGrid); return null;
                }

                item.UiLogic = m_iUiLogic;
                // Index, data, handlers and selection are reassigned on every call, because a
                // reused cell still carries the previous index's state. The unactive-click handler
                // is copied at this point, so cells built before SetOnClickEvent keep the handler
                // stored then.
                item.Init();
                item.nIndex = nIndex;
                item.Setup(m_ltAllEquipItemInfo[nIndex]);
                item.EventOnClick = OnClickItem;
                item.EventOnClickUnActive = m_onClickUnActive;
                if (m_aCurrEquipItemInfo != null && m_aCurrEquipItemInfo == m_ltAllEquipItemInfo[nIndex])
                {
                    item.SetSelect(true);
                }
                else
                {
                    item.SetSelect(false);
                }
            }
            return goGrid;
        }

        /// <summary>
        /// Scans the cells in use for the one whose uid matches the current selection and refreshes
        /// only that cell with the new info. The match is by uid, so info may be a new object for
        /// the same equipment. The stored selection itself is not replaced, and nothing changes
        /// without a selection or a visible match.
        /// </summary>
        public void UpdateUpEquipItem(CEquipItemInfo info)
        {
            for (int i = 0; i < m_listControl.LtUsed.Count; i++)
            {
                UiEquipSmallItem item = m_listControl.LtUsed[i].GetComponent<UiEquipSmallItem>();
                if (m_aCurrEquipItemInfo != null && m_aCurrEquipItemInfo.strUid == item.EquipItemInfo.strUid)
                {
                    item.Setup(info);
                    break;
                }
            }
        }

        public void SetOnClickEvent(UiEquipSmallItem.DelegateOnClick onClick, UiEquipSmallItem.DelegateOnClickUnActive onClickUnActive)
        {
            EventOnClick = onClick;
            m_onClickUnActive = onClickUnActive;
        }

        /// <summary>
        /// The selection is recorded first, so a callback that reads CurrEquipItemInfo sees the new
        /// value.
        /// </summary>
        private void OnClickItem(CEquipItemInfo aEquipItemInfo)
        {
            m_aCurrEquipItemInfo = aEquipItemInfo;
            if (EventOnClick != null)
            {
                EventOnClick(aEquipItemInfo);
            }
        }

        /// <summary>
        /// Builds cells if none are in use yet, then triggers the click handling of the cell whose
        /// index matches. An index that is not among the cells in use selects nothing.
        /// </summary>
        public void SelectOne(int nIndex)
        {
            if (m_listControl != null && m_listControl.LtUsed.Count == 0)
            {
                m_listControl.Refresh();
            }

            List<GameObject> aList = m_listControl.LtUsed;
            for (int i = 0; i < aList.Count; i++)
            {
                if (aList[i] != null)
                {
                    UiEquipSmallItem equipSmallItem = aList[i].GetComponent<UiEquipSmallItem>();
                    if (equipSmallItem != null && equipSmallItem.nIndex == nIndex)
                    {
                        equipSmallItem.OnClickItem();
                        break;
                    }
                }
            }
        }

        public void EnableAll(bool bEnable)
        {
            List<GameObject> aList = m_listControl.LtUsed;
            UiEquipSmallItem equipSmallItem = null;
            for (int i = 0; i < aList.Count; i++)
            {
                equipSmallItem = aList[i].GetComponent<UiEquipSmallItem>();
                if (equipSmallItem != null)
                {
                    equipSmallItem.EnableClick(bEnable);
                }
            }
        }

        public void ClearAllEquipItems()
        {
            EventOnClick = null;
            m_aCurrEquipItemInfo = null;
            if (m_listControl != null)
            {
                m_listControl.Release(OnReleasePanel);
            }
        }

        ///初始化滚动条
        public void InitScrollBar()
        {
            // Both bars are set to zero before Refresh, so the view starts from its origin when
            // the cells are rebuilt.
            if (null == m_listControl.m_uiScrollView)
            {
                return;
            }

            if (null != m_listControl.m_uiScrollView.horizontalScrollBar)
            {
                m_listControl.m_uiScrollView.horizontalScrollBar.value = 0;
            }

            if (null != m_listControl.m_uiScrollView.verticalScrollBar)
            {
                m_listControl.m_uiScrollView.verticalScrollBar.value = 0;
            }

            m_listControl.Refresh();
        }

        public void ResetPosition()
        {
            if (m_listControl.m_uiScrollView != null)
            {
                m_listControl.m_uiScrollView.ResetPosition(); 
            }
        }

        /// <summary>
        /// The cell component is released first, then its GameObject is removed through the UI
        /// logic. Without a logic reference the object is left in place.
        /// </summary>
        void OnReleasePanel(GameObject aObj)
        {
            UiEquipSmallItem item = aObj.GetComponent<UiEquipSmallItem>();
            if (item != null)
            {
                item.Release();
            }
            if(m_iUiLogic!=null)
            {
				m_iUiLogic.RemovePanel(aObj);
            }
        }
    }
}
