/*
 * Runs the luck-wheel exchange-box window. ShowFinished takes UiLogic as the exchange-box logic,
 * hides the tip line and draws the list. It then wires the close button and subscribes RefreshUI
 * to the logic's refresh event. Each refresh rebuilds one row per entry in LuckData.ltExchangeBox,
 * with SetBoxItem filling each row using the current score. The scroll view is kept one depth
 * above the window. Release unsubscribes and clears the spawned rows.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    public class UiOperateLuckWheelExchangeBoxDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("宝箱 ScrollView")]
        UIScrollView BoxScrollView;
        [SerializeField, Header("宝箱 Table")]
        UITable BoxTable;
        [SerializeField, Header("抽奖赠送积分label")]
        UILabel OnceScore;
        [SerializeField, Header("拥有积分label")]
        UILabel HaveScore;
        [SerializeField, Header("关闭")]
        GameObject CloseBtn;
        [SerializeField, Header("最底下的说明label")]
        UILabel TipLine;

        /// <summary>
        /// Set in ShowFinished. The code reads it without null checks everywhere except Release.
        /// </summary>
        UiOperateLuckWheelExchangeBoxLogic mLogic;
        List<UiOperateLuckWheelExchangeBoxItemPanel> ltRankItem;

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref ltRankItem, UiLogic);
            if (mLogic != null)
            {
                mLogic.EventRefrehUI -= RefreshUI;
            }
            base.Release();
        }

        void ClickClose(GameObject go)
        {
            mLogic.Close();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            ToolsForUI.FastSetActive(TipLine, false);

            // ShowFinished expects UiLogic to be a UiOperateLuckWheelExchangeBoxLogic, because
            // every later step reads mLogic directly.
            mLogic = UiLogic as UiOperateLuckWheelExchangeBoxLogic;

            // The first draw happens here, before the event subscription below, so the window is
            // filled even if no event ever fires.
            RefreshUI();

            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            mLogic.EventRefrehUI += RefreshUI;            
        }

        void RefreshUI()
        {
            if (BoxTable != null && mLogic.LuckData.ltExchangeBox != null)
            {
                // The old rows are cleared before new ones are added, so repeated refreshes never
                // stack rows. The row count always equals the exchange-box list count.
                ToolsForUI.ClearPanelList(ref ltRankItem, UiLogic);
                ToolsForUI.AddPanelList(ref ltRankItem, UiLogic, mLogic.LuckData.ltExchangeBox.Count, 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/LuckWheelRankWindow_RankBoxModel.prefab", 
                    BoxTable.transform, SetBoxItem);

                BoxTable.Reposition();
            }
            if (BoxScrollView != null)
            {
                // One above the window depth, so the scrolled content draws over the window's base
                // panel. ResetPosition then returns the scroll to its start.
                BoxScrollView.panel.depth = UiLogic.WindowDepth + 1;
                BoxScrollView.ResetPosition();
            }

            SetLabelText(HaveScore, mLogic.MyLuckWheelScore.ToString());      
            SetLabelText(OnceScore, CTools.GetTextByStrID(90161174, RENLABEX.Data.GameConfigData.Get().luck_rank_score));
        }

        void SetBoxItem(UiOperateLuckWheelExchangeBoxItemPanel _panel, int _index)
        {
            // Guards against an index past the current list.
            if (_panel != null && _index < mLogic.LuckData.ltExchangeBox.Count)
            {            
                _panel.SetItemData(mLogic, mLogic.LuckData.ltExchangeBox[_index], mLogic.MyLuckWheelScore);
            }
        }

        public override void SetWindowDepth(int nDepth)
        {
            // Keeps the scroll panel one above the window when the depth changes after showing.
            base.SetWindowDepth(nDepth);
            if (BoxScrollView != null)
            {
                BoxScrollView.panel.depth = UiLogic.WindowDepth + 1;
            }
        }
    }
}
