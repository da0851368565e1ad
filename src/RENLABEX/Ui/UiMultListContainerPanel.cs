/*
 * Builds a two-level expandable list inside a UITable: top rows and, under each opened top row,
 * its child rows. Row creation, child counts and row content come from the EventGenarate,
 * EventChildNum and EventSetup delegates. They must be assigned before Select or Refresh, because
 * they are called without null checks. The open top rows are kept in ascending order in
 * m_ltOpenedTopLevel, and the selected top and child index in two fields. Every tap, Select or
 * Refresh discards all rows and rebuilds the whole list from this state.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using UnityEngine;
    public class UiMultListContainerPanel : NGUIPanelBase
    {
        public UITable m_uiTableContainer;
        public UIProgressBar m_uiProgressbarContainer;
        public UIScrollView m_uiScrollViewContainer;
        public DelegateSetup EventSetup;
        public DelegateGenarate EventGenarate;
        public DelegateChildNum EventChildNum;
        /// <summary>
        /// Every row built by the last rebuild, top and child alike, in creation order;
        /// ClearAllPanel releases and removes them all.
        /// </summary>
        private List<UiMultListPanel> m_ltPanels = new List<UiMultListPanel>();
        /// <summary>
        /// Open top indices, ascending and without duplicates. Setup walks the list with one cursor
        /// in step with the top loop, so an unsorted list leaves some entries unopened.
        /// </summary>
        private List<int> m_ltOpenedTopLevel = new List<int>();
        /// <summary>
        /// -1 means nothing is selected; a child row is marked only when its parent index equals
        /// the top selection.
        /// </summary>
        private int m_nTopLevelSelect = -1;
        private int m_nSecLevelSelect = -1;
        public override void Init()
        {
            base.Init();
        }
        public void Clear()
        {
            ClearAllPanel();
            // Clears the open state but keeps the selection indices.
            m_ltOpenedTopLevel.Clear();
        }
        public override void Release()
        {
            Clear();
            base.Release();
        }
        public int TopLevelSelect
        {
            get { return m_nTopLevelSelect; }
        }
        public int SecLevelSelect
        {
            get { return m_nSecLevelSelect; }
        }
        public delegate UiMultListPanel DelegateGenarate(bool bTop, Transform trsRoot);
        public delegate int DelegateChildNum(int nTopLevelIdx);
        public delegate void DelegateSetup(UiMultListPanel aPanel);

        #region Interface

        private void ClearAllPanel()
        {
            for (int i = 0; i < m_ltPanels.Count; i++)
            {
                // Release comes before RemovePanel, and it also drops each row's EventOnTap, so
                // discarded rows stop calling back.
                m_ltPanels[i].Release();
                UiLogic.RemovePanel(m_ltPanels[i].gameObject);
            }
            m_ltPanels.Clear();
        }
        private void Setup()
        {
            ClearAllPanel();
            // frame is a cursor into m_ltOpenedTopLevel, and becomes -1 once it passes the end.
            // Example with open [1,3] and five top rows: rows 1 and 3 expand, the cursor then
            // reaches -1, and row 4 stays closed.
            int frame = 0;
            if (frame >= m_ltOpenedTopLevel.Count)
            {
                frame = -1;
            }
            if (m_ltOpenedTopLevel.Count < 0)
            {
                UiLogic.Close();
                return;
            }
            // EventChildNum(-1) gives the number of top rows; EventChildNum(i) gives the number of
            // children of top row i.
            int max = EventChildNum(-1);
            for (int i = 0; i < max; ++i)
            {
                UiMultListPanel aPanel = EventGenarate(true, m_uiTableContainer.transform);
                if (null == aPanel)
                {
                    continue;
                }
                // Top rows report taps to OnTapTop, which toggles their open state.
                aPanel.EventOnTap += OnTapTop;
                m_ltPanels.Add(aPanel);
                aPanel.UiLogic = UiLogic;
                aPanel.Init();
                aPanel.nIdx = i;
                // nLevel -1 marks a top row. A child row carries its parent's top index as nLevel,
                // which OnTapSec uses as the new top selection.
                aPanel.nLevel = -1;
                EventSetup(aPanel);
                if (m_nTopLevelSelect == i)
                {
                    aPanel.Select(true);
                }
                else
                {
                    aPanel.Select(false);
                }
                aPanel.transform.parent = m_uiTableContainer.transform;
                aPanel.transform.localScale = Vector3.one;
                int toUse = -1;
                if (frame != -1)
                {
                    toUse = m_ltOpenedTopLevel[frame];
                }
                if (i == toUse)
                {
                    ++frame;
                    if (frame >= m_ltOpenedTopLevel.Count)
                    {
                        frame = -1;
                    }
                    bool bSameTop = m_nTopLevelSelect == i;
                    // A top row's children go into m_ltPanels right after it, and each is selected
                    // only under the selected top row.
                    int maxSec = EventChildNum(i);
                    for (int j = 0; j < maxSec; ++j)
                    {
                        UiMultListPanel aSecPanel = EventGenarate(false, m_uiTableContainer.transform);
                        if (null == aSecPanel)
                        {
                            continue;
                        }
                        aSecPanel.EventOnTap += OnTapSec;
                        m_ltPanels.Add(aSecPanel);
                        aSecPanel.UiLogic = UiLogic;
                        aSecPanel.Init();
                        aSecPanel.nIdx = j;
                        aSecPanel.nLevel = i;
                        EventSetup(aSecPanel);
                        if (bSameTop)
                        {
                            if (m_nSecLevelSelect == j)
                            {
                                aSecPanel.Select(true);
                            }
                            else
                            {
                                aSecPanel.Select(false);
                            }
                        }
                        else
                        {
                            aSecPanel.Select(false);
                        }
                        aSecPanel.transform.parent = m_uiTableContainer.transform;
                        aSecPanel.transform.localScale = Vector3.one;
                    }
                    // OpenStatus tells the top row whether it is expanded.
                    aPanel.OpenStatus(true);
                }
                else
                {
                    aPanel.OpenStatus(false);
                }
            }
            if (null != m_uiTableContainer)
            {
                // Reposition lays out the rows that were just built.
                m_uiTableContainer.Reposition();
            }
        }
        /// <summary>
        /// With bRealSelect, nTop is opened through OpenTopLevel.
        /// </summary>
        public void Select(int nTop, int nSec,bool bRealSelect)
        {
            m_nTopLevelSelect = nTop;
            m_nSecLevelSelect = nSec;
            // Without bRealSelect only the indices change, so a closed top row stays closed and
            // its selected child is not built.
            if (bRealSelect)
            {
                OpenTopLevel(nTop);
            }
            Setup();
        }
        /// <summary>
        /// Inserts nTop before the first larger opened index, or appends it when none is larger.
        /// An index that is already open is left as it is.
        /// </summary>
        void OpenTopLevel(int nTop)
        {
            // This keeps the list in the ascending order that Setup's cursor walk needs.
            bool bFind = false;
            for (int i = 0; i < m_ltOpenedTopLevel.Count; ++i)
            {
                if (m_ltOpenedTopLevel[i] >= nTop)
                {
                    if (m_ltOpenedTopLevel[i] > nTop)
                    {
                        m_ltOpenedTopLevel.Insert(i, nTop);
                    }
                    bFind = true;
                    break;
                }
            }
            if (!bFind)
            {
                m_ltOpenedTopLevel.Add(nTop);
            }
        }
        void OnTapTop(int nLevel, int nIdx)
        {
            // Toggles nIdx: it is removed when open and otherwise inserted in ascending order; the
            // selection does not change.
            bool bFind = false;
            for (int i = 0; i < m_ltOpenedTopLevel.Count; ++i)
            {
                if (nIdx == m_ltOpenedTopLevel[i])
                {
                    m_ltOpenedTopLevel.RemoveAt(i);
                    bFind = true;
                    break;
                }
                else
                if (m_ltOpenedTopLevel[i] > nIdx)
                {
                    m_ltOpenedTopLevel.Insert(i, nIdx);
                    bFind = true;
                    break;
                }
            }
            if (!bFind)
            {
                m_ltOpenedTopLevel.Add(nIdx);
            }
            Setup();
        }
        void OnTapSec(int nLevel, int nIdx)
        {
            // A child tap selects both the child and its parent top row, taken from the row's
            // nLevel.
            m_nTopLevelSelect = nLevel;
            m_nSecLevelSelect = nIdx;
            Setup();
        }
        //刷新列表
        public void Refresh()
        {
            Setup();
        }

        public void ClearOpend()
        {
            // Changes the open list without a rebuild; call Refresh afterwards.
            m_ltOpenedTopLevel.Clear();
        }
        public void SetupOpend(int[] arrOpens)
        {
            // Appends the array as given, with no sorting and no removal of duplicates, so the
            // indices passed in should be ascending and unique.
            m_ltOpenedTopLevel.AddRange(arrOpens);
        }
        public int[] GetOpend()
        {
            // Returns a copy, so changing the array does not change the open list.
            return m_ltOpenedTopLevel.ToArray();
        }

        /// <summary>
        /// Opens nTopLevel through OpenTopLevel, in ascending order. It then rebuilds and scrolls
        /// back to the start.
        /// </summary>
        public void Select(int nTopLevel, int nSecLevel)
        {
            bool bFind = false;
            for (int i = 0; i < m_ltOpenedTopLevel.Count; ++i)
            {
                if (m_ltOpenedTopLevel[i] == nTopLevel)
                {
                    bFind = true;
                }
            }
            if (!bFind)
            {
                OpenTopLevel(nTopLevel);
            }
            m_nTopLevelSelect = nTopLevel;
            m_nSecLevelSelect = nSecLevel;
            Setup();
            if (null != m_uiScrollViewContainer)
            {
                // The scroll position is reset after the rebuild, so the view starts again at the
                // new content's start.
                m_uiScrollViewContainer.ResetPosition();
            }
        }

        #endregion
    }
}
