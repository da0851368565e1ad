/*
 * Shows one sweep result: a count label, plus either reward item panels built into a table or a
 * tips label when there are no rewards. RefreshView first stops pending timers and clears old item
 * panels, then rebuilds from the given info. The first time an info object is shown, it marks the
 * object and starts a timer that raises EventOnShowRewardFinish after m_fShowTime seconds. Release
 * tears down the same timers, panels and listener.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 一键分金的一次扫荡结果：次数和奖励物品，没有奖励时显示提示语。
    /// 新的结果显示完后通知，驱动下一次扫荡；已显示过的结果（复用的格子）直接显示
    /// </summary>
    public class UITreasureRewardPanel : NGUIPanelBase
    {
        public delegate void DelegateOnShowRewardFinish();
        public DelegateOnShowRewardFinish EventOnShowRewardFinish;

        [SerializeField, Tooltip("第几次")]
        private UILabel m_uiLabelCount = null;
        [SerializeField, Tooltip("奖励列表")]
        private UITable m_uiTableReward = null;
        [SerializeField, Tooltip("没有奖励时的提示")]
        private UILabel m_uiLabelNullTips = null;
        /// <summary>
        /// Delay in seconds between showing an unmarked result and raising the finish event.
        /// </summary>
        [SerializeField, Tooltip("新结果显示多久后通知")]
        private float m_fShowTime = 0.5f;

        private List<UiCommonSmallItemPanel> m_ltItemPanel = new List<UiCommonSmallItemPanel>();
        /// <summary>
        /// Kept so SetRewardItem can index the reward list by the panel index.
        /// </summary>
        private List<TreasureRewardItemInfo> m_ltRewardItem;

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            ToolsForUI.ClearPanelList(ref m_ltItemPanel, UiLogic);
            m_ltRewardItem = null;
            EventOnShowRewardFinish = null;
            base.Release();
        }

        public void RefreshView(TreasureRewardItemListInfo aInfo)
        {
            // Stops a timer left from an earlier result, so its finish event cannot fire after
            // this panel shows a different one.
            TimeCallBack.StopAllSelf(this);
            ToolsForUI.ClearPanelList(ref m_ltItemPanel, UiLogic);
            // A null info leaves the panel empty, and no finish event is scheduled.
            if (aInfo == null)
            {
                return;
            }
            if (m_uiLabelCount != null)
            {
                m_uiLabelCount.text = aInfo.nCount.ToString();
            }
            m_ltRewardItem = aInfo.ltRewardItem;
            // A null list and an empty list both count as no reward.
            bool bHaveReward = m_ltRewardItem != null && m_ltRewardItem.Count > 0;
            CommonDesigner.SetObjectVisable(m_uiLabelNullTips, !bHaveReward);
            // The tips text is replaced only for a positive ID; otherwise the label keeps its
            // previous text.
            if (!bHaveReward && m_uiLabelNullTips != null && aInfo.nSweepNullTipsID > 0)
            {
                m_uiLabelNullTips.text = CTools.GetTextByStrID(aInfo.nSweepNullTipsID);
            }
            if (bHaveReward && m_uiTableReward != null)
            {
                // SetRewardItem is called once for each index from 0 to Count-1.
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltItemPanel, UiLogic, m_ltRewardItem.Count,
                    UiTreasurOneKeyFindAcupointShovelLogic.strUiOneKeyModeleItemPath, m_uiTableReward.transform, SetRewardItem);
                Reposition();
            }
            // bInit is stored on the info object itself, so showing the same object again skips
            // the timer and the event.
            if (!aInfo.bInit)
            {
                aInfo.bInit = true;
                TimeCallBack.BeginForNormalCallBack(this, m_fShowTime, OnShowFinish);
            }
        }

        public void Reposition()
        {
            if (m_uiTableReward != null)
            {
                m_uiTableReward.Reposition();
            }
        }

        private void SetRewardItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // nIndex must stay within m_ltRewardItem, the list stored by RefreshView.
            aPanel.SetData(m_ltRewardItem[nIndex].ID, m_ltRewardItem[nIndex].Count);
        }

        private void OnShowFinish(object iTarget)
        {
            if (EventOnShowRewardFinish != null)
            {
                EventOnShowRewardFinish();
            }
        }
    }
}
