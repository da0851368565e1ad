/*
 * Shows a search window with one row per past search entry and passes searches and picks to the
 * window's logic object. Init casts the window logic, creates a row for each entry in the static
 * history list under the table, lets CreateSearchItem set each row up by index, then lays out the
 * table and resets the scroll view. Release hands the same row list back for teardown. Each row's
 * search event goes to SelectOne, and the search button sends the label text to Search.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace GARDETOR.UI
{
    using RENLABEX.Ui;

    /// <summary>
    /// Ui搜索界面
    /// </summary>
    [BomberUiPanelEditor]
    public class UiSearchDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 搜索Item
        /// </summary>
        private UiSearchItemPanel m_SearchItemPanel;
        /// <summary>
        /// 搜索内容
        /// </summary>
        public UILabel InputLabel;
        /// <summary>
        /// 搜索逻辑
        /// </summary>
        private UiSearchLogic m_aSearchLogic;
        /// <summary>
        /// 搜索历史纪录的scrollview
        /// </summary>
        [Header("搜索历史记录scrolllview")]
        public UIScrollView SearchRecordScrollView;
        /// <summary>
        /// 搜索历史纪录的Tabel
        /// </summary>
        [Header("搜索历史记录Tabel")]
        public UITable SearchRecordTable;
        /// <summary>
        /// 搜索个体集合
        /// </summary>
        private List<UiSearchItemPanel> UiSearchItemDesignerList;
        /// <summary>
        /// 初始化界面
        /// </summary>
        public override void Init()
        {          
            base.Init();
            // The as-cast gives null when UiLogic is another type, and Search and SelectOne both
            // go through this field.
            m_aSearchLogic = UiLogic as UiSearchLogic;
            // AddPanelList fills this list by reference, and Release later hands the same list to
            // ClearPanelList.
            UiSearchItemDesignerList = new List<UiSearchItemPanel>();
            if (SearchRecordTable != null)
            {          
                // The history count sets how many rows are built, and CreateSearchItem gets each
                // row with its index, so with three entries the rows 0, 1 and 2 show history
                // entries 0, 1 and 2.
                ToolsForUI.AddPanelList(ref UiSearchItemDesignerList, m_aSearchLogic, UiSearchLogic.m_ltSearchHistoryList.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SeekWindow_PastSearchlistModel.prefab",
                    SearchRecordTable.transform, CreateSearchItem);
                //防止没有历史纪录修复方向
                if (UiSearchLogic.m_ltSearchHistoryList.Count != 0)
                {
                    SearchRecordTable.Reposition();
                }
            }
            
            if (SearchRecordScrollView != null)
            {
                // Runs after the table layout, so the scroll view is reset against the rows just
                // placed.
                SearchRecordScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// 生成搜索Item
        /// </summary>
        /// <param name="aPanel">指定Item</param>
        /// <param name="nIndex">标识</param>
        private void CreateSearchItem(UiSearchItemPanel aPanel, int nIndex)
        {
            // A row's search event lands in SelectOne, which passes the id the row reports on to
            // the logic.
            aPanel.EventSearch = SelectOne;
            //搜索内容载入，内容为历史纪录
            aPanel.SetData(UiSearchLogic.m_ltSearchHistoryList[nIndex]);
            // Puts the row at local x 2.77 with y and z at zero.
            aPanel.transform.localPosition = new Vector3(2.77f, 0, 0);
        }

        /// <summary>
        /// 窗口关闭时使用
        /// </summary>
        public override void Release()
        {

            // Uses the same list and logic object that AddPanelList got in Init, and runs before
            // the base release.
            ToolsForUI.ClearPanelList(ref UiSearchItemDesignerList, m_aSearchLogic);
            base.Release();
        }

        /// <summary>
        /// 点击搜索按钮后使用
        /// </summary>
        [BomberUiMethodEditor]
        void SearchWindow()
        {
            // Passes the label's current text as it stands.
            m_aSearchLogic.Search(InputLabel.text);
        }
        /// <summary>
        /// 搜索的内容
        /// </summary>
        /// <param name="_ItemId">索引内容，纪录的内容</param>
        public void SelectOne(int _ItemId)
        {
            m_aSearchLogic.SelectOne(_ItemId);
        }
    }
}
