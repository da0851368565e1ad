/*
 * Shows the exchange-record tab as a scrolling list fed by the shared UiUnionExchangeLogic. Init
 * stores that logic and subscribes OnRecordRefresh to its record event. It also gives the list
 * control a cell factory and a drag-for-more callback, and that callback leads to RequestItemList.
 * When the logic raises its refresh, the list is resized to ltItem.Count and each visible cell is
 * built by SetupObjs from the matching ltItem entry. Init must run before SetVisible, because both
 * use the logic it stores.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionExchangeRecordPanel : BomberUiPanel
    {
        #region 属性

        [SerializeField]
        [Header("物品")]
        RENLABEXListControl m_uiListControl;

        [SerializeField]
        [Header("空提示")]
        GameObject m_uiEmptyObj;

        #endregion

        bool bIsHaveInit;

        UiUnionExchangeLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiUnionExchangeLogic;
            SetEvents(true);
            if (m_uiListControl != null)
            {
                m_uiListControl.CanDragToGetMore = true;
                m_uiListControl.EventSetupObj = SetupObjs;
                m_uiListControl.EventGetMoreAction = this.OnGetMoreHandler;
            }
        }
        public override void Release()
        {
            bIsHaveInit = false;
            SetEvents(false);
            m_iUiLogic = null;
            base.Release();
        }

        public void SetVisible(bool bIsVisible)
        {
            CTools.SetActive(this.gameObject, bIsVisible);
            // A null ltItem means no record list has arrived yet, so the empty hint is hidden
            // while the first request is pending; an empty but non-null list is not requested
            // again here.
            if (bIsVisible && m_iUiLogic.ltItem == null)
            {
                CTools.SetActive(m_uiEmptyObj, false);
                m_iUiLogic.RequestItemList();
            }
        }
        void SetEvents(bool IsListen)
        {
            if (IsListen)
            {
                m_iUiLogic.EventRecordRefresh += this.OnRecordRefresh;
            }
            else
            {
                m_iUiLogic.EventRecordRefresh -= this.OnRecordRefresh;
            }
        }
        void OnRecordRefresh()
        {
            // The empty hint is shown only when the refreshed list has zero entries.
            CTools.SetActive(m_uiEmptyObj, m_iUiLogic.ltItem.Count == 0);
            if (m_uiListControl != null)
            {
                // The second argument is true only when no cells are currently in use, for example
                // on the first fill after opening.
                m_uiListControl.RefreshCellCount(m_iUiLogic.ltItem.Count, m_uiListControl.LtUsed.Count == 0, true);
            }
        }
        GameObject SetupObjs(int nIndex)
        {
            GameObject aShopItemGo = null;
            // Cells waiting in CellQueue are reused before a new prefab instance is loaded under
            // the list's transform.
            if (m_uiListControl.CellQueue.Count > 0)
            {
                aShopItemGo = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                aShopItemGo = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/RecordWindow_lableModel.prefab", m_uiListControl.transform);
            }
            if (aShopItemGo != null)
            {
                UiUnionStoreRecordItemPanel aShopItemPanel = aShopItemGo.GetComponent<UiUnionStoreRecordItemPanel>();
                if (aShopItemPanel != null)
                {
                    aShopItemPanel.UiLogic = this.UiLogic;
                    // nIndex selects the record from ltItem, so the list control must not ask for
                    // an index at or beyond the count passed in OnRecordRefresh.
                    aShopItemPanel.SetupUnionExchange(m_iUiLogic.ltItem[nIndex]);
                }
                return aShopItemGo;
            }
            else
            {
                // Reached only when the queue was empty and loading the prefab returned null.
                throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/RecordWindow_lableModel.prefabnot found!!!");
            }
        }

        void OnGetMoreHandler()
        {
            m_iUiLogic.RequestItemList();
        }
    }
}
