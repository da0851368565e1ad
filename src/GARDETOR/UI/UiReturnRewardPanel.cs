/*
 * Fills the reward page with a recycling list that has one row per returning-player reward record.
 * Each row gets the record at its index, the current day, and GetReturnReward as its claim
 * callback, which sends the claim request. When the activity raises its refresh event, the list
 * redraws its rows. Release unsubscribes and hands the rows back through the list.
 */
using System;
using UnityEngine;
using System.Linq;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace GARDETOR.UI
{
    public class UiReturnRewardPanel : NGUIPanelBase
    {
        [SerializeField][Header("回归奖励scrollview")]
        UIScrollView m_uiScrollView;

        [SerializeField][Header("回归无限列表挂点")]
        RENLABEXListControl m_uiRewardViewTable;

        private UiPlayerReturnLogic m_uiLogic;

        public override void Init()
        {
            m_uiLogic = (UiPlayerReturnLogic)UiLogic;
            if (m_uiLogic == null)
            {
                return;
            }

            // Remove-then-add leaves one subscription even when SwitchToggle re-initialises this
            // page.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshReturnUI -= GetRewardCallBack;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshReturnUI += GetRewardCallBack;

            if (m_uiRewardViewTable != null)
            {
                m_uiRewardViewTable.EventSetupObj = OnSetupTaskCell;
                // The cell count equals the number of reward records, and each row is built by
                // OnSetupTaskCell.
                m_uiRewardViewTable.RefreshCellCount(m_uiLogic.BackflowReturnInfo.LtReturnRewardInfo.Count, true, true);
            }

            if (m_uiScrollView != null)
            {
                // Reset on every Init, so a reopened page starts from its initial scroll position.
                m_uiScrollView.ResetPosition();
            }

            base.Init();
        }

        GameObject OnSetupTaskCell(int nIndex)
        {
            GameObject cell = null;
            if (m_uiRewardViewTable != null && m_uiRewardViewTable.CellQueue.Count > 0)
            {
                cell = m_uiRewardViewTable.CellQueue.Dequeue();
            }

            if (cell == null)
            {
                // A new row is loaded from the prefab under the list only when no recycled cell is
                // queued.
                cell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/PlayerWindow_LuxuryGiftsPageLlistModel.prefab", m_uiRewardViewTable.transform);
            }

            if (cell != null)
            {
                var aRewardItem = cell.GetComponent<UiPlayerReturnRewardItemPanel>();
                aRewardItem.UiLogic = m_uiLogic;
                // nIndex stays within the reward list because the count given to the list is that
                // list's length.
                aRewardItem.SetUI(m_uiLogic.BackflowReturnInfo.LtReturnRewardInfo[nIndex], m_uiLogic.BackflowReturnInfo.CurrDay, GetReturnReward);
            }
            return cell;
        }

        private void GetReturnReward(int id)
        {
            m_uiLogic.MoudlePlay.LogicOperateActivity.RequestReceiveReturnReward(id);
        }

        /// <summary>
        /// Redraws the existing rows so that updated reward states show after the activity's
        /// refresh event.
        /// </summary>
        private void GetRewardCallBack()
        {
            if (m_uiRewardViewTable != null)
            {
                m_uiRewardViewTable.Refresh(false);
            }
        }

        public override void Release()
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshReturnUI -= GetRewardCallBack;
                if (m_uiRewardViewTable != null)
                {
                    m_uiRewardViewTable.Release(m_uiLogic);
                }
            }
            base.Release();
        }
    }
}
