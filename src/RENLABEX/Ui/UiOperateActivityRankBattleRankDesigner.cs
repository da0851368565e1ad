/*
 * Shows the full rank-list window for a UiOperateActivityRankBattleRankLogic. On ShowFinished it
 * reads the title, value name, membership flag and union flag from that logic, sets the labels,
 * and fills a pooled list with one row per ltRankInfo entry. The union flag picks both the row
 * prefab and the info label text. Release returns the rows to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiOperateActivityRankBattleRankDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("主标题")]
        private UILabel TitleLabel;
        [SerializeField]
        [Header("分类的榜单名")]
        private UILabel RankValueName;
        [SerializeField]
        [Header("关闭")]
        private GameObject CloseBtn;

        [SerializeField]
        [Header("滚动条")]
        private UIScrollView ItemScrollView;
        [SerializeField]
        [Header("模板table")]
        private UITable ItemTable;

        [SerializeField]
        [Header("底下的提示文字")]
        private UILabel TipLabel;

        [SerializeField]
        [Header("玩家信息/公会信息")]
        private UILabel InfoTipLabel;

        UiOperateActivityRankBattleRankLogic mLogic;
        List<UiOperateActivityRankBattleRankItemPanel> ltItem;
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref ltItem, mLogic);
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();

            // When the window was opened by any other logic type, it closes itself at once,
            // because every later step reads from mLogic.
            mLogic = UiLogic as UiOperateActivityRankBattleRankLogic;
            if (mLogic == null)
            {
                UiLogic.Close();
                return;
            }

            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            SetLabelText(TitleLabel, mLogic.strRankName);
            SetLabelText(RankValueName, mLogic.strRankValueName);
            if (mLogic.bMyInRank)
            {
                SetLabelText(TipLabel, (int)CommonStaticStrID.offeractivity_RawardTips1);
            }
            else
            {
                SetLabelText(TipLabel, (int)CommonStaticStrID.Offeractivity_RankBattle_NotIn);
            }
            //刷新list
            RefreshList();

            SetLabelText(InfoTipLabel, mLogic.bIsUnionRank ? (int)CommonStaticStrID.Offeractivity_RankBattle_Info2 : (int)CommonStaticStrID.Offeractivity_RankBattle_Info1);
        }
        void ClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        /// <summary>
        /// Rows are rebuilt from scratch and the table is repositioned after they are added; the
        /// scroll view is then set one depth above the window and reset to the start.
        /// </summary>
        void RefreshList()
        {
            ToolsForUI.ClearPanelList(ref ltItem, mLogic);
            if (ItemTable != null)
            {
                ToolsForUI.AddPanelList(ref ltItem, mLogic, mLogic.ltRankInfo.Count, mLogic.bIsUnionRank ? "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/RankBattleRankWindowList_ModelNew.prefab" : "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/RankBattleRankWindowList_Model.prefab", ItemTable.transform, SetupItem);
                ItemTable.Reposition();
            }
            if (ItemScrollView != null)
            {
                ItemScrollView.panel.depth = mLogic.WindowDepth + 1;
                ItemScrollView.ResetPosition();
            }
        }
        /// <summary>
        /// The index check keeps a callback for a row beyond ltRankInfo from reading past the list;
        /// each row receives the logic's RankType, its entry and its position.
        /// </summary>
        void SetupItem(UiOperateActivityRankBattleRankItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                if (_index < mLogic.ltRankInfo.Count)
                {
                    _panel.SetData(mLogic.RankType, mLogic.ltRankInfo[_index], _index);
                }
            }
        }
    }
}
