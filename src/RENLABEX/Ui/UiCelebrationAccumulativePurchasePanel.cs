/*
 * Hosts the cumulative-recharge page of the celebration window. It reads the entry list from the
 * logic's FireworkCelebrationInfo and feeds a recycling list control whose cells are built by
 * OnSetupCell. Each row's events are wired to opening the recharge UI or to sending a reward
 * request. SetUp subscribes to the activity's recharge-success and info-refresh events, and
 * Release unsubscribes them. On a success reply, only the row whose id matches is set up again.
 */
using RENLABEX.Game;
using LiteCommon;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///  庆典界面累充挂点
    /// </summary>
    public class UiCelebrationAccumulativePurchasePanel : UiCelebrationSubPanelBase
    {
        #region serializefiled
        [SerializeField, Header("累冲scrollview")]
        private UIScrollView m_uiAccuPurchaseScrollView;

        [SerializeField, Header("累冲无限列表挂点")]
        private RENLABEXListControl m_uiAccuPurchaseViewTable;
        #endregion

        #region Data Members
        CLogicOperateActivity.CCelebrationAccumulativePurchaseInfo theCurInfo;
        /// <summary>
        /// An entry is added each time OnSetupCell configures a cell, so a recycled cell can appear
        /// more than once; Release walks this list to release rows.
        /// </summary>
        List<UiCelebrationAccumulativePurchaseItemPanel> m_ltAccumulativePurchaseItem = new List<UiCelebrationAccumulativePurchaseItemPanel>();
        #endregion
        #region Logic Functions
        public override void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
            if (m_aUiLogic == null)
            {
                BLog.E("UiFireworkCelebrationLogic is null!!!");
                return;
            }

            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationAccumulativePurchaseInfo;
            // Returning here happens before the event subscriptions, so a page with no data never
            // reacts to recharge replies.
            if(theCurInfo == null)
            {
                BLog.E("累充数据为空!!!");
                return;
            }

            // These two subscriptions must stay balanced with the unsubscriptions in Release, or
            // the activity logic keeps calling into a released page.
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventAccumRechargeSuccess += OnGetRewardSuccess;
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele4InfoRefresh += RefreshInfo;
            RefreshInfo();
        }

        protected override void RefreshInfo()
        {
            if (m_uiAccuPurchaseViewTable != null)
            {
                // The cell builder is assigned before RefreshCellCount so the list can build a
                // cell for each of the LtCeleRechargeInfo entries.
                m_uiAccuPurchaseViewTable.EventSetupObj = OnSetupCell;
                m_uiAccuPurchaseViewTable.RefreshCellCount(theCurInfo.LtCeleRechargeInfo.Count, true);
            }
            if (m_uiAccuPurchaseScrollView != null)
            {
                // Scrolls back to the start after the cell count changes.
                m_uiAccuPurchaseScrollView.ResetPosition();
            }
        }

        GameObject OnSetupCell(int nIndex)
        {
            GameObject NewObj = null;
            // A queued cell is reused first; a new prefab instance under the table is created only
            // when the queue is empty or yields null.
            if (m_uiAccuPurchaseViewTable != null && m_uiAccuPurchaseViewTable.CellQueue.Count > 0)
            {
                NewObj = m_uiAccuPurchaseViewTable.CellQueue.Dequeue();
            }
            if (NewObj == null)
            {
                NewObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_TiredToChargePageModel.prefab", m_uiAccuPurchaseViewTable.transform);
            }
            

            if (NewObj != null)
            {

                UiCelebrationAccumulativePurchaseItemPanel accumulativeItem = NewObj.GetComponent<UiCelebrationAccumulativePurchaseItemPanel>();
                // Events and UiLogic are assigned before SetUp because the row's SetUp passes its
                // UiLogic on to its reward slots.
                accumulativeItem.EventGotoRecharge = OnGotoRechargeBtnClick;
                accumulativeItem.EventGetAccumulativePurchaseReward = OnGetRewardBtnClick;
                accumulativeItem.UiLogic = m_aUiLogic;
                m_ltAccumulativePurchaseItem.Add(accumulativeItem);
                // nIndex comes from the list control and indexes straight into LtCeleRechargeInfo.
                accumulativeItem.SetUp(theCurInfo.LtCeleRechargeInfo[nIndex]);
                
        }
            return NewObj;
        }

        private void OnReleasePanel(GameObject aObj)
        {
            UiCelebrationAccumulativePurchaseItemPanel aPanel = aObj.GetComponent<UiCelebrationAccumulativePurchaseItemPanel>();
            if (aPanel != null)
            {
                aPanel.Release();
            }
            m_aUiLogic.RemovePanel(aObj);
        }

        public override void Release()
        {
            // Clears the data before unsubscribing and releasing the rows.
            theCurInfo = null;
            if (m_aUiLogic != null)
            {
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventAccumRechargeSuccess -= OnGetRewardSuccess;
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele4InfoRefresh -= RefreshInfo;
                for (int i = 0; i < m_ltAccumulativePurchaseItem.Count; i++)
                {
                    // Each tracked row is released, and then the list is cleared so nothing is
                    // released twice on a later Release.
                    m_ltAccumulativePurchaseItem[i].Release();
                }
                m_ltAccumulativePurchaseItem.Clear();

                if (m_uiAccuPurchaseViewTable != null)
                {
                    m_uiAccuPurchaseViewTable.Release(UiLogic);
                }
            }
            base.Release();
        }

        #endregion

        private void OnGotoRechargeBtnClick()
        {
            m_aUiLogic.m_iMoudlePlay.OpenUiForType(E_UIForType.RechargePanel);
        }

        private void OnGetRewardBtnClick(int id)
        {
            // Only sends the request; the result comes back through EventAccumRechargeSuccess into
            // OnGetRewardSuccess.
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.RequestRechargeRewardMsg(id);
        }

        private void OnGetRewardSuccess(message.CeleRechargeInfo info)
        {
            // Re-reads the shared info, then refreshes the first tracked row whose operationLib
            // equals the reply's, using the reply data itself; the loop stops at that first match.
            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationAccumulativePurchaseInfo;
            for (int i = 0; i < m_ltAccumulativePurchaseItem.Count; i++)
            {
                if (m_ltAccumulativePurchaseItem[i].GetAccumRechargeId() == info.operationLib)
                {
                    m_ltAccumulativePurchaseItem[i].SetUp(info);
                    break;
                }
            }
        }
    }
}
