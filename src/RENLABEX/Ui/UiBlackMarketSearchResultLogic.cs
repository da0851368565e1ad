/*
 * Shows the black-market search results as a pop-up window. The two-argument Open stores the
 * parent search logic and the result list as passed, queues the window and row prefabs, and opens.
 * The view reads the results through ltSearchResult, and SelectOne hands the chosen item id back
 * to the parent before closing.
 */
using System.Collections.Generic;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 寻访结果面板
    /// </summary>
    public class UiBlackMarketSearchResultLogic : BomberUiLogicBase
    {
        private UiSearchLogic m_SearchLogic;
        /// <summary>
        /// 寻访提交和返回界面
        /// </summary>
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarketWindow_SeekMatchWindow.prefab";
        ///<summary>黑市寻访结果子面板路径</summary>
        public const string const_strSearchResultPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SeekWindow_RecordModel.prefab";
        /// <summary>
        /// 寻访结果列表
        /// </summary>
        public List<SimpleSearchData> ltSearchResult { get { return lt_FindItem; } }
        //寻访结果列表
        List<SimpleSearchData> lt_FindItem = new List<SimpleSearchData>();
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// The parameterless Open queues the same resources but keeps whatever list and parent were
        /// stored by the last call to this overload.
        /// </summary>
        public void Open(UiSearchLogic searchLogic, List<SimpleSearchData> _findList)
        {
            m_SearchLogic = searchLogic;
            lt_FindItem = _findList;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strSearchResultPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 选择自己寻访的卡牌
        /// </summary>
        /// <param name="_ItemId"></param>
        public void SelectOne(int _ItemId)
        {
            // Without a parent logic the choice is not forwarded anywhere, but the window still
            // closes.
            if(m_SearchLogic!=null)
                m_SearchLogic.SelectOne(_ItemId);
            Close();
        }
    }
}
