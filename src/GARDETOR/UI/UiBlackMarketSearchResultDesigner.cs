/*
 * Shows black market search results as a scrollable list of item panels, one per entry in the
 * logic's result list. Init takes the panel's logic as the search logic. ShowFinished builds the
 * item panels and wires each one to send its chosen ID back to that logic. Release clears them
 * again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Ui;
namespace GARDETOR.UI
{
    /// <summary>
    /// 搜索结果界面
    /// </summary>
    [BomberUiPanelEditor]
    public class UiBlackMarketSearchResultDesigner : NGUIDesignerBase
    {
        private UiBlackMarketSearchResultLogic m_aSearchLogic = null;

        [SerializeField]
        [Header("搜索结果Tabel")]
        UITable SearchResultTable = null;

        [SerializeField]
        [Header("搜索结果scrolllview")]
        UIScrollView SearchResultScrollView = null;
        public override void Init()
        {
            base.Init();
            m_aSearchLogic = UiLogic as UiBlackMarketSearchResultLogic;
        }
        private List<UiSearchResultItemPanel> UiSearchResultItemList = null;
        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiSearchResultItemPanel>(ref UiSearchResultItemList, m_aSearchLogic);
            base.Release();
        }
        /// <summary>
        /// 展示结束之后刷新操作
        /// </summary>
        public override void ShowFinished()
        {
            // With no results the method returns before base.ShowFinished runs, and no panel is
            // built.
            if (m_aSearchLogic.ltSearchResult.Count == 0)
            {
                return;
            }
            if (SearchResultTable != null)
            {
                ToolsForUI.AddPanelList<UiSearchResultItemPanel>(ref UiSearchResultItemList, m_aSearchLogic, m_aSearchLogic.ltSearchResult.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SeekWindow_RecordModel.prefab", SearchResultTable.transform, CreatedResultItem);
                // Reposition lays the new panels out in the table before the scroll view is reset
                // to its start.
                SearchResultTable.Reposition();
            }
            if (SearchResultScrollView != null)
            {
                SearchResultScrollView.ResetPosition();
            }
            base.ShowFinished();
        }
        private void CreatedResultItem(UiSearchResultItemPanel aPanel, int nIndex)
        {
            // Each created panel reports its selection through SelectOne, which forwards the ID to
            // the search logic.
            aPanel.EventSearch = SelectOne;
            aPanel.SetData(m_aSearchLogic.ltSearchResult[nIndex]);
        }

        /// <summary>
        /// 点选对应ID
        /// </summary>
        public void SelectOne(int _ItemId)
        {
            m_aSearchLogic.SelectOne(_ItemId);
        }
    }
}
