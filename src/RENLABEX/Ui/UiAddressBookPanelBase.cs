/*
 * Pages either a friend list or a consigner list four entries at a time. It hands each slice to a
 * callback that renders it and sets the page-number labels and the prev/next buttons. Each Setup
 * overload records which kind of data is active, stores the list and callback, computes the page
 * count and redraws, so only one kind is active at a time. The page buttons move m_nCurrentPage
 * within 1 to the total and redraw. Setup keeps the current page, so subclasses reset
 * m_nCurrentPage themselves before swapping in a different list.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAddressBookPanelBase : NGUIPanelBase
    {
        public UILabel m_uiLabelLeftPageNum;
        public UILabel m_uiLabelRightPageNum;
        public UIButton m_uiButtonPrevPage;
        public UIButton m_uiButtonNextPage;

        /// <summary>
        /// Cast in Init from UiLogic; it is null if the logic is of another type.
        /// </summary>
        protected UiAddressBookLogic m_aUiLogic;
        public delegate void DelegateUpdateFriendInfo(List<FriendInfo> lsFriendInfo);
        public delegate void DelegateUpdateConsignerInfo(List<CConsignerInfo> lsConsignerInfo);
        DelegateUpdateFriendInfo EventUpdateFriendInfo;
        DelegateUpdateConsignerInfo EventUpdateConsignerInfo;

        private int m_nTotalPage;
        /// <summary>
        /// 1-based page index. It is shared with subclasses so they can reset it before calling
        /// Setup.
        /// </summary>
        protected int m_nCurrentPage;
        private const int const_nMaxNum = 4;  //每页最大显示数

        //数据列表
        private List<FriendInfo> m_lsFriendInfo = new List<FriendInfo>();
        private List<CConsignerInfo> m_lsConsignerInfo = new List<CConsignerInfo>();

        //需要绑定的数据
        List<FriendInfo> m_lsCurrentFriendInfo = new List<FriendInfo>();
        /// <summary>
        /// Slice of the active list for the current page, i.e. the list last passed to the
        /// callback.
        /// </summary>
        List<CConsignerInfo> m_lsCurrentConsignerInfo = new List<CConsignerInfo>();

        private const string const_strDataFriend = "FRIEND";
        private const string const_strDataConsigner = "DELEGATION";
        /// <summary>
        /// Selects which list UpdateData pages. It is empty until a Setup runs, and then UpdateData
        /// slices nothing and calls no callback.
        /// </summary>
        private string m_strCurrDataType = string.Empty;

        public override void Init()
        {
            base.Init();
            m_aUiLogic = base.UiLogic as UiAddressBookLogic;

            m_strCurrDataType = string.Empty;
            m_nCurrentPage = 1;
            m_nTotalPage = 0;

            if (m_uiButtonPrevPage != null)
            {
                UIEventListener.Get(m_uiButtonPrevPage.gameObject).onClick += OnClickPrevPage;
            }
            if (m_uiButtonNextPage != null)
            {
                UIEventListener.Get(m_uiButtonNextPage.gameObject).onClick += OnClickNextPage;
            }
        }

        public override void Release()
        {
            m_lsCurrentFriendInfo.Clear();
            m_lsCurrentConsignerInfo.Clear();
            m_lsCurrentFriendInfo.Clear();
            m_lsCurrentConsignerInfo.Clear();

            if (EventUpdateFriendInfo != null) EventUpdateFriendInfo = null;
            if (EventUpdateConsignerInfo != null) EventUpdateConsignerInfo = null;
            if (m_uiButtonPrevPage != null)
            {
                UIEventListener.Get(m_uiButtonPrevPage.gameObject).onClick -= OnClickPrevPage;
            }
            if (m_uiButtonNextPage != null)
            {
                UIEventListener.Get(m_uiButtonNextPage.gameObject).onClick -= OnClickNextPage;
            }
            base.Release();
        }
        /// <summary>
        /// 友好数据构建
        /// </summary>
        /// <param name="lsFriendInfo"></param>
        public virtual void Setup(List<FriendInfo> lsFriendInfo, DelegateUpdateFriendInfo eventUpdateFriendInfo)
        {
            m_strCurrDataType = const_strDataFriend;
            m_lsFriendInfo = lsFriendInfo;
            EventUpdateFriendInfo = eventUpdateFriendInfo;
            // The page count rounds up, e.g. 9 friends give CeilToInt(2.25) = 3 pages; an empty
            // list gives 0.
            m_nTotalPage = Mathf.CeilToInt(m_lsFriendInfo.Count / 4f);
            UpdateData();
        }

        /// <summary>
        /// 委托书构建
        /// </summary>
        /// <param name="lsConsignerInfo"></param>
        public virtual void Setup(List<CConsignerInfo> lsConsignerInfo,DelegateUpdateConsignerInfo eventUpdateConsignerInfo)
        {
            m_strCurrDataType = const_strDataConsigner;
            m_lsConsignerInfo = lsConsignerInfo;
            EventUpdateConsignerInfo = eventUpdateConsignerInfo;
            m_nTotalPage = Mathf.CeilToInt(m_lsConsignerInfo.Count / 4f);
            UpdateData();
        }

        private void UpdateData()
        {
            // Start index and length of the current slice. E.g. 10 entries on page 3 give start 8,
            // and the length is cut from 4 to 10 - 8 = 2.
            int nStart = (m_nCurrentPage - 1) * const_nMaxNum;
            int nNum = const_nMaxNum;

            int nMaxCount = 0;
            //如果是友好
            if (m_strCurrDataType == const_strDataFriend)
            {
                nMaxCount = m_lsFriendInfo.Count;
            }
            else if (m_strCurrDataType == const_strDataConsigner)
            {
                nMaxCount = m_lsConsignerInfo.Count;
            }

            // The current page must lie within the list: a start beyond the count makes nNum
            // negative, and GetRange then throws.
            if ( (nStart + nNum) > nMaxCount)
            {
                nNum = nMaxCount - nStart;
            }

            if (m_strCurrDataType == const_strDataFriend)
            {
                // GetRange returns a new list, so the callback never receives the stored list
                // itself. An empty list on page 1 gives an empty slice.
                m_lsCurrentFriendInfo = m_lsFriendInfo.GetRange(nStart, nNum);
                if (EventUpdateFriendInfo != null) EventUpdateFriendInfo(m_lsCurrentFriendInfo);
            }
            //如果是委托书
            else if (m_strCurrDataType == const_strDataConsigner)
            {
                m_lsCurrentConsignerInfo = m_lsConsignerInfo.GetRange(nStart, nNum);
                if (EventUpdateConsignerInfo != null) EventUpdateConsignerInfo(m_lsCurrentConsignerInfo);
            }

            if (m_nTotalPage > 0)
            {
                // Each page shows as two numbered book pages, e.g. page 3 gets labels 5 and 6.
                if (m_uiLabelLeftPageNum != null) m_uiLabelLeftPageNum.text = (m_nCurrentPage * 2 - 1).ToString();
                if (m_uiLabelRightPageNum != null) m_uiLabelRightPageNum.text = (m_nCurrentPage * 2).ToString();
                // Prev is hidden on the first page and next on the last; with a single page both
                // are hidden.
                if (m_uiButtonPrevPage != null) m_uiButtonPrevPage.gameObject.SetActive(m_nCurrentPage == 1 ? false : true);
                if (m_uiButtonNextPage != null) m_uiButtonNextPage.gameObject.SetActive(m_nCurrentPage == m_nTotalPage ? false : true);
            }
            else
            {
                // With no entries, the page labels are blank and both buttons are hidden.
                if (m_uiLabelLeftPageNum != null) m_uiLabelLeftPageNum.text = string.Empty;
                if (m_uiLabelRightPageNum != null) m_uiLabelRightPageNum.text = string.Empty;
                if (m_uiButtonPrevPage != null) m_uiButtonPrevPage.gameObject.SetActive(false);
                if (m_uiButtonNextPage != null) m_uiButtonNextPage.gameObject.SetActive(false);
            }            
        }
        //上一页
        private void OnClickPrevPage(GameObject go)
        {
            // These guards keep the page inside 1 to m_nTotalPage even if a button is still
            // clickable.
            if (m_nCurrentPage > 1)
            {
                m_nCurrentPage--;
                UpdateData();
            }
        }
        //下一页
        private void OnClickNextPage(GameObject go)
        {
            if (m_nCurrentPage < m_nTotalPage)
            {
                m_nCurrentPage++;
                UpdateData();
            }
        }
    }
}
