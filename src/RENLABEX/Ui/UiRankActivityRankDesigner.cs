/*
 * Shows the leaderboard for the board type that is current in the rank-activity logic when the
 * screen opens. Init binds the close button, and ShowFinished calls ShowUI once. ShowUI switches
 * the top-up or spending headers and labels, builds one row panel per ranking entry under the
 * table, resets the scroll view and fills the tip with the board's threshold. Nothing here redraws
 * later, so the content reflects the type at opening time. Release drops the data and destroys the
 * rows.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using LitJson;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Full leaderboard screen for the board type selected on the main screen.
    /// </summary>
    public class UiRankActivityRankDesigner : NGUIDesignerBase
    {
        #region UI
        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_uiCloseBtn;
        [SerializeField]
        [Header("排名Table")]
        private UITable m_uiRewardTable;
        [SerializeField]
        [Header("充值榜Obj")]
        private GameObject m_uiRechargeObj;
        [SerializeField]
        [Header("消费榜Obj")]
        private GameObject m_uiCostObj;
        [SerializeField]
        [Header("充值数Obj")]
        private GameObject m_uiRechargeLbObj;
        [SerializeField]
        [Header("消费数Obj")]
        private GameObject m_uiCostLbObj;
        [SerializeField]
        [Header("Tips")]
        private UILabel m_uiTipsLabel;
        [SerializeField]
        [Header("UiScrollView")]
        private UIScrollView m_uiScrollView;
        #endregion

        #region 逻辑数据
        /// <summary>
        /// Cast from UiLogic in Init. ShowUI uses it without a null check, so this designer needs a
        /// UiRankActivityRankLogic behind it.
        /// </summary>
        private UiRankActivityRankLogic m_iLogic;
        /// <summary>
        /// Holds the board info's own LtRankInfo list, not a copy, so the row lambda reads whatever
        /// that list holds when it runs.
        /// </summary>
        private List<CRankActivityRankInfo> ltRankInfo;
        private List<UiRankActivityRankItemPanel> m_ltPanel;
        #endregion

        #region 生命周期
        public override void Init()
        {
            m_iLogic = UiLogic as UiRankActivityRankLogic;
            ltRankInfo = new List<CRankActivityRankInfo>();
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            base.Init();
        }

        public override void ShowFinished()
        {
            ShowUI();
            base.ShowFinished();
        }

        public override void Release()
        {
            ltRankInfo = null;
            // m_ltPanel is never created in Init; ClearPanelList and AddPanelList receive it by
            // ref and handle the list.
            ToolsForUI.ClearPanelList(ref m_ltPanel, UiLogic);
            base.Release();
        }
        #endregion

        #region 私有方法
        private void ShowUI()
        {
            // Each pair is shown only for its matching type. A type that is neither top-up nor
            // spending hides all four objects.
            CommonDesigner.SetObjectVisable(m_uiRechargeObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestReCharge);
            CommonDesigner.SetObjectVisable(m_uiCostObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestConsumeCoin);

            CommonDesigner.SetObjectVisable(m_uiRechargeLbObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestReCharge);
            CommonDesigner.SetObjectVisable(m_uiCostLbObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestConsumeCoin);
            // If no info exists for the current type the list is left empty.
            var curRankInfo =
                m_iLogic.MoudlePlay.LogicRankActivity.GetRankActivityRankInfoByType(
                    m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType);
            ltRankInfo = curRankInfo != null ? curRankInfo.LtRankInfo : null;
            if (m_uiRewardTable != null)
            {
                // Old rows are always cleared before rebuilding, so an empty or missing ranking
                // leaves an empty table.
                ToolsForUI.ClearPanelList(ref m_ltPanel, UiLogic);
                if (ltRankInfo != null && ltRankInfo.Count > 0)
                {
                    int count = ltRankInfo.Count;
                    // The callback runs once per created row with idx from 0 to count-1 and binds
                    // that row to the entry at the same index.
                    ToolsForUI.AddPanelList<UiRankActivityRankItemPanel>(ref m_ltPanel, UiLogic,
                        count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Cross_server_Window/SmallRecagerank_ListModel.prefab",
                        m_uiRewardTable.transform, (item, idx) =>
                        {
                            item.UiLogic = UiLogic;
                            item.Init();
                            item.SetData(ltRankInfo[idx]);
                        });
                }

                // Laid out after the rows are added, so the table includes the new rows.
                m_uiRewardTable.Reposition();
            }

            if (m_uiScrollView != null)
            {
                // Run after the table is repositioned, so the view starts at the top of the new
                // list.
                m_uiScrollView.ResetPosition();
            }

            // The tip shows the qualifying threshold of the current board. A board with no info
            // counts as 0.
            if (m_uiTipsLabel != null)
            {
                int c1 = 0;
                int c2 = 0;
                if (m_iLogic.MoudlePlay.LogicRankActivity.GetRankActivityRankInfoByType(
                    (int)EActivityRankType.EART_HighestReCharge) != null)
                {
                    c1 = m_iLogic.MoudlePlay.LogicRankActivity.GetRankActivityRankInfoByType(
                        (int)EActivityRankType.EART_HighestReCharge).RankCondition;
                }
                if (m_iLogic.MoudlePlay.LogicRankActivity.GetRankActivityRankInfoByType(
                    (int)EActivityRankType.EART_HighestConsumeCoin) != null)
                {
                    c2 = m_iLogic.MoudlePlay.LogicRankActivity.GetRankActivityRankInfoByType(
                        (int)EActivityRankType.EART_HighestConsumeCoin).RankCondition;
                }
                // Only top-up uses text 90301019 with c1. Any other current type, spending or not,
                // uses 90301020 with c2.
                m_uiTipsLabel.text = m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestReCharge
                    ? CTools.GetTextByStrID(90301019, c1) : CTools.GetTextByStrID(90301020, c2);
            }
        }
        #endregion

        #region 事件
        private void OnClickClose(GameObject go)
        {
            if (m_iLogic != null)
            {
                // Closes only this screen. The type selected on the main screen is left as it was.
                m_iLogic.Close();
            }
        }
        #endregion
    }
}
