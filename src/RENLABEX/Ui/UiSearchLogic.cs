/*
 * Backs the black-market search popup. Search scans every SimpleSearchData entry for names
 * containing the typed text and caches the matches for that text. It shows them through a result
 * logic created on first use, or shows a notice when nothing matches. SelectOne records the chosen
 * entry in a static history list shared by all instances, reports its ID to the callback given to
 * Open and closes. Close drops the cached matches, the last search text and the result logic.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    public class UiSearchLogic : BomberUiLogicBase
    {
        #region 属性
        private CMoudlePlay m_CMoudlePlay = null;

        #region 资源路径
        //界面资源路径
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarketWindow_SeekWindow.prefab";

        //单条历史记录的资源路径
        public const string const_strRecordItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SeekWindow_PastSearchlistModel.prefab";

        //搜索结果（历史记录和搜索）面板
        public const string const_strSearchResultPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SeekWindow_RecordModel.prefab";

        #endregion
        /// <summary>
        /// 搜索结果页logic
        /// </summary>
        UiBlackMarketSearchResultLogic SearchResultLogic = null;

        /// <summary>
        /// 查找结果装载链表
        /// </summary>
        private List<SimpleSearchData> lt_FindItem = new List<SimpleSearchData>();

        /// <summary>
        /// 历史记录
        /// </summary>
        public static List<SimpleSearchData>  m_ltSearchHistoryList = new List<SimpleSearchData>(); 
        #endregion
        
        #region 方法
        public UiSearchLogic(CMoudlePlay moudlePlay)
        {
            m_CMoudlePlay = moudlePlay;
        }
        public override void Close()
        {
            this.lt_FindItem.Clear();
            // Clearing the last text makes the first Search after reopening rescan, even for the
            // same text.
            this.strLastSearchText = null;

            if (SearchResultLogic != null)
            {
                SearchResultLogic.Close();
                // Dropping the reference means the next search with matches creates a new result
                // logic.
                SearchResultLogic = null;
            }

            base.Close();
        }

        public void Open(DelegateSearch eventOnSearch)
        {
            // Replaces any earlier callback rather than adding to it.
            EventSearch = eventOnSearch;

            AddNeedResources(const_strDesignerPath
               , BomberUiLogicBase.TUiResourceType.EUi, false);

            AddNeedResources(const_strRecordItemPanelPath
                , BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strSearchResultPanelPath
                , BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Holds the text of the last scan; string.Compare treats two nulls as equal and null as
        /// unequal to any string.
        /// </summary>
        string strLastSearchText = null;

        public void Search(string strText)
        {
            // The same text as the previous call reuses lt_FindItem without rescanning, but the
            // result view is still reopened.
            if (string.Compare(strLastSearchText,strText) != 0)
            {
                //和上次不同
                strLastSearchText = strText;
                lt_FindItem.Clear();

                IEnumerator<SimpleSearchData> it = AData<SimpleSearchData>.Dict.Values.GetEnumerator();
                if (it != null)
                {
                    while (it.MoveNext())
                    {
                        SimpleSearchData data = it.Current;
                        // Case-sensitive substring match via string.Contains; entries with null or
                        // empty names never match.
                        if (data != null && !String.IsNullOrEmpty(data.strName) && data.strName.Contains(strText))
                            lt_FindItem.Add(data);
                    }
                }
            }

            if (lt_FindItem.Count > 0)
            {
                if (SearchResultLogic == null)
                {
                    SearchResultLogic = new UiBlackMarketSearchResultLogic();
                }
                // Passes the list object itself, which is cleared and refilled the next time the
                // text changes.
                SearchResultLogic.Open(this, lt_FindItem);
            }
            else
            {
                m_CMoudlePlay.ShowNotice(90090242);
            }
        }
        #endregion

        #region 代理
        public delegate void DelegateSearch(int strSearchId);
        DelegateSearch EventSearch=null;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
#endregion

        public void SelectOne(int _ItemId)
        {
            // An unknown ID is ignored: the history is unchanged, no callback runs and the window
            // stays open.
            if (!AData<SimpleSearchData>.Dict.ContainsKey(_ItemId))
                return;

            SimpleSearchData data = AData<SimpleSearchData>.Dict[_ItemId];

            // The history keeps at most five entries, newest first, with no duplicates. With
            // A,B,C,D,E, choosing C gives C,A,B,D,E, and choosing F drops E and gives F,A,B,C,D.
            for(int i=0;i<m_ltSearchHistoryList.Count;i++)
            {
                if(m_ltSearchHistoryList[i].iId == data.iId)
                {
                    m_ltSearchHistoryList.RemoveAt(i);break;
                }
            }

            if (UiSearchLogic.m_ltSearchHistoryList.Count == 5)
                UiSearchLogic.m_ltSearchHistoryList.RemoveAt(4);

            UiSearchLogic.m_ltSearchHistoryList.Insert(0,data);

            if (EventSearch != null)
                EventSearch(_ItemId);

            this.Close();
        }
    }
}
