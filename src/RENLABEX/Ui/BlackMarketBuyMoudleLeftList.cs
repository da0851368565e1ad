/*
 * Builds the left column of the buy tab: one panel per entry of the logic's TypeList, labelled by
 * kind, plus a search button. Clicking a panel raises EventChangeType with its list index, and a
 * search result raises EventSearchItem before the search label is refreshed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketBuyMoudleLeftList : BlackMarketMoudleBase
    {
        [SerializeField][Tooltip("搜索按钮")]
        private UIButton m_aSearchBtn;
        [SerializeField][Tooltip("搜索文字内容")]
        private UILabel m_aSearchWordLabel;
        [SerializeField][Tooltip("类型选择Tabel")]
        private UITable m_aTypeTabel;
        [SerializeField][Tooltip("类型选择ScrollView")]
        private UIScrollView m_aTypeScrollView;

        public DelegateChangeType EventChangeType;
        public DelegateSearchItem EventSearchItem;
        /// <summary>
        /// Panels built in Init; a panel's position here is the index that EventChangeType reports
        /// and SelectOne accepts.
        /// </summary>
        private List<UiBlackMarketTypePanel> m_ltPanelList;

        public override void Init(UiBlackMarketLogic iLogic, E_BlackMarketType eMarketType = E_BlackMarketType.Buy)
        {
            base.Init(iLogic);
            if (m_iLogic != null)
            {
                if (m_iLogic.TypeList != null && m_aTypeTabel != null)
                {
                    // Old panels are cleared first, so re-running Init rebuilds the list instead
                    // of appending to it. UpdatePanels labels each new panel by its index.
                    ToolsForUI.ClearPanelList(ref m_ltPanelList, m_iLogic);
                    ToolsForUI.AddPanelList(ref m_ltPanelList, m_iLogic, m_iLogic.TypeList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_categoryList_model.prefab", m_aTypeTabel.transform, UpdatePanels);
                    m_aTypeTabel.Reposition();
                }
                if (m_aTypeScrollView)
                {
                    m_aTypeScrollView.ResetPosition();
                }
                if (m_aSearchBtn)
                {
                    // Assigning onClick replaces any earlier handler, so repeated Init keeps a
                    // single click handler.
                    UIEventListener.Get(m_aSearchBtn.gameObject).onClick = OnClickSearch;
                }
            }
        }

        public override void Realease()
        {
            ToolsForUI.ClearPanelList(ref m_ltPanelList, m_iLogic);
            base.Realease();
        }

        /// <summary>
        /// Indexes at or past the panel count are ignored.
        /// </summary>
        public void SelectOne(int nIndex)
        {
            if (m_ltPanelList != null && m_ltPanelList.Count > nIndex && m_ltPanelList[nIndex] != null)
            {
                m_ltPanelList[nIndex].SelectMe();
            }
        }

        private void OnClickSearch(GameObject go)
        {
            if (m_iLogic != null)
            {
                UiSearchLogic aWindow = new UiSearchLogic(m_iLogic.MoudlePlay);
    			aWindow.Open( OnSearch );
            }
        }

        /// <summary>
        /// The event is raised before the label refresh, so the subscriber can set
        /// CurrFindingItemId first; the buy tab's DirectChangeType does so.
        /// </summary>
        private void OnSearch(int nId)
        {
            if (EventSearchItem != null)
            {
                EventSearchItem.Invoke(nId);
            }
            FreshSearchLabel();
        }

        /// <summary>
        /// Shows the text for CurrFindingItemId when that id has a TxtData entry, and the fixed
        /// default text otherwise.
        /// </summary>
        public void FreshSearchLabel()
        {
            if (m_iLogic != null && m_aSearchWordLabel)
            {
                if (AData<TxtData>.Dict.ContainsKey(m_iLogic.CurrFindingItemId))
                {
                    m_aSearchWordLabel.text = CTools.GetTextByStrID(m_iLogic.CurrFindingItemId);
                }
                else
                {
                    m_aSearchWordLabel.text = CTools.GetTextByStrID(90090401);
                }
            }
        }

        private void UpdatePanels(UiBlackMarketTypePanel aPanel, int nIndex)
        {
            switch (m_iLogic.TypeList[nIndex].m_eBlackType)
            {
                case UiBlackMarketLogic.EBlackMarketType.Favorite:
                    aPanel.Init(CTools.GetTextByStrID(90090402), OnClickPanel);
                    break;
                case UiBlackMarketLogic.EBlackMarketType.Hot:
                    aPanel.Init(CTools.GetTextByStrID(90090481), OnClickPanel);
                    break;
                case UiBlackMarketLogic.EBlackMarketType.Normal:
                    aPanel.Init(ItemSortData.GetSortName((int)m_iLogic.TypeList[nIndex].m_eItemType), OnClickPanel);
                    break;
            }
        }

        /// <summary>
        /// Finds the clicked panel by reference and reports its position; a panel that is not in
        /// the list raises nothing.
        /// </summary>
        private void OnClickPanel(UiBlackMarketTypePanel aPanel)
        {
            for (int i = 0; i < m_ltPanelList.Count; i++)
            {
                if (m_ltPanelList[i] == aPanel)
                {
                    if (EventChangeType != null)
                    {
                        EventChangeType.Invoke(i);
                    }
                    break;
                }
            }
        }
        public delegate void DelegateChangeType(int nType);
        public delegate void DelegateSearchItem(int nItemId);
    }
}
