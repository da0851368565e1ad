/*
 * Drives the bottom control strip of the black-market buy view: a filter popup, a price-sort
 * toggle, page buttons with a page label, and favorite and buy buttons. Setting ChooseType fills
 * the popup from game config data. Changing the filter, the sort direction or the page collects
 * the sort flag, the page and the selected entry's weight and quality limits and passes them to
 * EventSelectFilter. The owner must call Init to wire the buttons and InitPageArea to set the page
 * range; otherwise the range stays 1 to 1. The favorite and buy clicks are only forwarded to their
 * delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketBuyMoudleBottomFunc : BlackMarketMoudleBase
    {
        public enum EChooseType : int
        {
            Weight = 0,
            Quality = 1,
            SpiritStone = 2,
            武器 = 3,
            装备 = 4,
            动力组件 = 5,
        }

        /// <summary>
        /// One entry of the filter popup: the text shown in the list, the text shown in the filter
        /// label once it is chosen, and the limits sent with the filter event. A limit of -1 is
        /// what every generated "all" entry and every unused field carries.
        /// </summary>
        public struct FuncValueSetter
        {
            public string m_strName;
            public string m_strSelectName;
            //limit
            public int m_nMinWeight;
            public int m_nMaxWeight;
            public int m_nQuality;
        }

        [SerializeField]
        [Tooltip("过滤弹出菜单")]
        LiteExtra.RENLABEXPopupList m_aFilterList;

        [SerializeField]
        [Tooltip("过滤弹出菜单当前文字")]
        UILabel m_uiLabelFilterTxt;

        [SerializeField]
        [Tooltip("按价格排序按钮")]
        UIToggle m_aPriceSort;

        [SerializeField]
        [Tooltip("上一页")]
        UIButton m_aLastPage;

        [SerializeField]
        [Tooltip("下一页")]
        UIButton m_aNextPage;

        [SerializeField]
        [Tooltip("页数")]
        UILabel m_aPageNum;

        [SerializeField]
        [Tooltip("关注按钮")]
        UIButton m_aFavoriteBtn;

        [SerializeField]
        [Tooltip("关注按钮标签")]
        UILabel m_aFavoriteLabel;

        [SerializeField]
        [Tooltip("购买按钮")]
        UIButton m_aBuyBtn;

        /// <summary>
        /// Raised with the sort flag, the current page and the selected entry's limits each time
        /// the filter, sort or page changes, but only while a filter popup is assigned.
        /// </summary>
        public delegate void DelegateSelectFilter(bool bIsUp, int nPage,
                                                  int nMinWeight, int nMaxWeight, int nQuality);
        public DelegateSelectFilter EventSelectFilter;

        public delegate void DelegateFavorite();
        public DelegateFavorite EventSelectFavorite;

        public delegate void DelegateBuy();
        public DelegateBuy EventSelectBuy;

        private bool m_bIsUp = false;
        /// <summary>
        /// The setter does nothing when the value is unchanged. Otherwise it shows the inverse on
        /// the toggle (ascending leaves it unchecked) and raises a filter change.
        /// </summary>
        public bool IsUp
        {
            get { return m_bIsUp; }
            set
            {
                if (m_bIsUp == value)
                    return;
                m_bIsUp = value;
                if (m_aPriceSort)
                {
                    // Allowing an unchecked state lets the code clear the toggle when ascending is
                    // chosen.
                    m_aPriceSort.optionCanBeNone = true;
                    m_aPriceSort.value = !m_bIsUp;
                }
                SendFilterChange();
            }
        }

        private int m_nMaxPage = 1;
        private int m_nMinPage = 1;
        private int m_nCurrPage = 1;
        /// <summary>
        /// The setter clamps to the page range and only acts when the clamped page differs. For
        /// example, with a range of 1 to 5, setting 7 gives 5 and setting 0 gives 1. A real change
        /// updates the button states, raises the filter event and refreshes the label, in that
        /// order.
        /// </summary>
        public int CurrPage
        {
            get { return m_nCurrPage; }
            set
            {
                int nTmp = Math.Max(Math.Min(value, m_nMaxPage), m_nMinPage);
                if (m_nCurrPage != nTmp)
                {
                    m_nCurrPage = nTmp;
                    ChangeBtnColor();
                    SendFilterChange();
                    SetPageShow();
                }
            }
        }

        private void SetPageShow()
        {
            if (m_aPageNum)
            {
                // A maximum below 1 is shown as 1, so an empty range reads "1/1" rather than
                // "1/0".
                m_aPageNum.text = string.Format("{0}/{1}", m_nCurrPage, (m_nMaxPage < 1) ? 1 : m_nMaxPage);
            }
        }

        private bool m_bIsFavorite = false;

        public bool IsFavorite
        {
            get { return m_bIsFavorite; }
            set
            {
                m_bIsFavorite = value;
                if (m_aFavoriteLabel)
                {
                    // The label text comes from one of two string IDs, picked by the favorite
                    // state. The setter raises no event and runs even when the value is unchanged.
                    m_aFavoriteLabel.text = CTools.GetTextByStrID(m_bIsFavorite ? 90090403 : 90090402);
                }
            }
        }

        /// <summary>
        /// Starts at Quality, but the popup is only filled when the ChooseType setter runs. Setting
        /// the same value again rebuilds the list.
        /// </summary>
        private EChooseType m_eChooseType = EChooseType.Quality;
        public EChooseType ChooseType
        {
            get { return m_eChooseType; }
            set
            {
                m_eChooseType = value;
                InitFilterValues();
            }
        }

        /// <summary>
        /// Hooks each assigned button to its click handler, then resets state by writing the fields
        /// directly. This skips the property setters, so no filter event is raised during setup and
        /// the sort toggle is not updated from m_bIsUp. The eMarketType argument is not passed to
        /// the base.
        /// </summary>
        public override void Init(UiBlackMarketLogic iLogic, E_BlackMarketType eMarketType = default(E_BlackMarketType))
        {
            base.Init(iLogic);
            if (m_aLastPage)
            {
                UIEventListener.Get(m_aLastPage.gameObject).onClick = OnLastPage;
            }
            if (m_aNextPage)
            {
                UIEventListener.Get(m_aNextPage.gameObject).onClick = OnNextPage;
            }
            if (m_aFavoriteBtn)
            {
                UIEventListener.Get(m_aFavoriteBtn.gameObject).onClick = OnFavorite;
            }
            if (m_aBuyBtn)
            {
                UIEventListener.Get(m_aBuyBtn.gameObject).onClick = OnBuy;
            }
            if (m_aPriceSort)
            {
                m_aPriceSort.optionCanBeNone = true;
                // Uses a click listener rather than the toggle's own change callback, so
                // OnPriceSort flips the stored direction on each click.
                UIEventListener.Get(m_aPriceSort.gameObject).onClick = OnPriceSort;
            }
            // Resets to not favorite, ascending and page 1, and disables the buy button until the
            // owner enables it.
            m_bIsFavorite = false;
            m_bIsUp = true;
            m_nCurrPage = 1;
            SetBuyVisible(false);
        }

        /// <summary>
        /// Builds the popup entries for the current choose type, always starting with an "all"
        /// entry whose limits are all -1. For the types 3 to 5 there is no case, so the list is
        /// built empty and the popup ends up cleared.
        /// </summary>
        private void InitFilterValues()
        {
            FuncValueSetter tmp;
            List<FuncValueSetter> ltTmp = new List<FuncValueSetter>();

            switch (m_eChooseType)
            {
                case EChooseType.Weight:
                    {
                        // Each weight range becomes one entry that carries only weight limits. For
                        // example, a pair 10 and 20 gives the text "10～20" inside the 90090404
                        // format, a minimum of 10, a maximum of 20 and a quality of -1.
                        RENLABEX.Data.GameConfigData.WeightPairStruct[] ltPairs = RENLABEX.Data.GameConfigData.Get().weight_item;

                        tmp = new FuncValueSetter();
                        tmp.m_strName = string.Format(CTools.GetTextByStrID(90090404)
                                                        , CTools.GetTextByStrID(90090405));
                        tmp.m_strSelectName = string.Format(CTools.GetTextByStrID(90090404)
                                                                , CTools.GetTextByStrID(90090405));
                        tmp.m_nMinWeight = -1;
                        tmp.m_nMaxWeight = -1;
                        tmp.m_nQuality = -1;
                        ltTmp.Add(tmp);

                        if (ltPairs != null)
                        {
                            for (int i = 0; i < ltPairs.Length; ++i)
                            {
                                // Null pairs are skipped, so the popup can hold fewer entries than
                                // the config array.
                                if (ltPairs[i] == null)
                                    continue;
                                tmp = new FuncValueSetter();
                                tmp.m_strName = string.Format(CTools.GetTextByStrID(90090404)
                                        , string.Format("{0}～{1}", ltPairs[i].m_nMinWeight
                                                                  , ltPairs[i].m_nMaxWeight));
                                tmp.m_strSelectName = string.Format(CTools.GetTextByStrID(90090404)
                                        , string.Format("{0}～{1}", ltPairs[i].m_nMinWeight
                                                                  , ltPairs[i].m_nMaxWeight));
                                tmp.m_nMinWeight = ltPairs[i].m_nMinWeight;
                                tmp.m_nMaxWeight = ltPairs[i].m_nMaxWeight;
                                tmp.m_nQuality = -1;
                                ltTmp.Add(tmp);
                            }
                        }
                    }
                    break;
                case EChooseType.Quality:
                    {
                        // Quality entries carry only a quality value. The list text is the raw
                        // name, and the selected text wraps that name in the 90090406 format.
                        RENLABEX.Data.GameConfigData.QualityPairStruct[] ltPairs = RENLABEX.Data.GameConfigData.Get().quality_item;

                        tmp = new FuncValueSetter();
                        tmp.m_strName = CTools.GetTextByStrID(90090405);
                        tmp.m_strSelectName = string.Format(CTools.GetTextByStrID(90090406)
                                                                , CTools.GetTextByStrID(90090405));
                        tmp.m_nMinWeight = -1;
                        tmp.m_nMaxWeight = -1;
                        tmp.m_nQuality = -1;
                        ltTmp.Add(tmp);

                        if (ltPairs != null)
                        {
                            for (int i = 0; i < ltPairs.Length; ++i)
                            {
                                // An entry needs a non-null name because its text is read from
                                // m_strName.Txt.
                                if (ltPairs[i] == null || ltPairs[i].m_strName == null)
                                    continue;
                                tmp = new FuncValueSetter();
                                tmp.m_strName = ltPairs[i].m_strName.Txt;
                                tmp.m_strSelectName = string.Format(CTools.GetTextByStrID(90090406)
                                                                        , ltPairs[i].m_strName.Txt);
                                tmp.m_nMinWeight = -1;
                                tmp.m_nMaxWeight = -1;
                                tmp.m_nQuality = ltPairs[i].m_nQuality;
                                ltTmp.Add(tmp);
                            }
                        }
                    }
                    break;
                case EChooseType.SpiritStone:
                    {
                        // Built in the same way as the Quality case, but from the spirit-stone
                        // quality table.
                        RENLABEX.Data.GameConfigData.SpiritStoneQualityPairStruct[] ltPairs = RENLABEX.Data.GameConfigData.Get().spirit_stone_quality_item;

                        tmp = new FuncValueSetter();
                        tmp.m_strName = CTools.GetTextByStrID(90090405);
                        tmp.m_strSelectName = string.Format(CTools.GetTextByStrID(90090406)
                                                                , CTools.GetTextByStrID(90090405));
                        tmp.m_nMinWeight = -1;
                        tmp.m_nMaxWeight = -1;
                        tmp.m_nQuality = -1;
                        ltTmp.Add(tmp);

                        if (ltPairs != null)
                        {
                            for (int i = 0; i < ltPairs.Length; ++i)
                            {
                                if (ltPairs[i] == null || ltPairs[i].m_strName == null)
                                    continue;
                                tmp = new FuncValueSetter();
                                tmp.m_strName = ltPairs[i].m_strName.Txt;
                                tmp.m_strSelectName = string.Format(CTools.GetTextByStrID(90090406)
                                                                        , ltPairs[i].m_strName.Txt);
                                tmp.m_nMinWeight = -1;
                                tmp.m_nMaxWeight = -1;
                                tmp.m_nQuality = ltPairs[i].m_nQuality;
                                ltTmp.Add(tmp);
                            }
                        }
                    }
                    break;
            }
            InitFilterValues(ltTmp);
            // Selects the first ("all") entry. Whether this triggers OnChangeSelection depends on
            // the popup's own behaviour.
            if (m_aFilterList)
            {
                m_aFilterList.index = 0;
            }
        }

        /// <summary>
        /// Replaces the popup content with the given entries, each stored as that item's data, so
        /// SendFilterChange can read the limits back. It assumes the list is not null whenever a
        /// popup is assigned.
        /// </summary>
        public void InitFilterValues(List<FuncValueSetter> ltSetter)
        {
            if (m_aFilterList)
            {
                m_aFilterList.Clear();
                for (int i = 0; i < ltSetter.Count; ++i)
                {
                    m_aFilterList.AddItem(ltSetter[i].m_strName, ltSetter[i]);
                }
                // The callback is set again on every rebuild; assigning it replaces any earlier
                // handler rather than adding another.
                m_aFilterList.EventCallBack = OnChangeSelection;
            }
        }

        /// <summary>
        /// Stores the range and refreshes the buttons and the label without clamping the current
        /// page or raising a filter event.
        /// </summary>
        public void InitPageArea(int nMinPage, int nMaxPage)
        {
            m_nMaxPage = nMaxPage;
            m_nMinPage = nMinPage;
            ChangeBtnColor();
            SetPageShow();
        }

        /// <summary>
        /// Writes the field directly, bypassing the clamp, so the event carries page 0. The buttons
        /// and the page label are not refreshed here.
        /// </summary>
        public void ResetPage()
        {
            m_nCurrPage = 0;
            SendFilterChange();
        }

        /// <summary>
        /// Next is enabled only below the maximum and previous only above the minimum. For example,
        /// on page 1 of 1 both are disabled.
        /// </summary>
        private void ChangeBtnColor()
        {
            if (m_aNextPage)
            {
                m_aNextPage.isEnabled = (CurrPage < m_nMaxPage);
            }
            if (m_aLastPage)
            {
                m_aLastPage.isEnabled = (CurrPage > m_nMinPage);
            }
        }

        private void OnBuy(GameObject go)
        {
            if (EventSelectBuy != null)
            {
                EventSelectBuy();
            }
        }

        private void OnFavorite(GameObject go)
        {
            if (EventSelectFavorite != null)
            {
                EventSelectFavorite();
            }
        }

        /// <summary>
        /// Goes through the CurrPage setter, so clicking at the last page is clamped back and
        /// causes no event.
        /// </summary>
        private void OnNextPage(GameObject go)
        {
            ++CurrPage;
        }

        private void OnLastPage(GameObject go)
        {
            --CurrPage;
        }

        /// <summary>
        /// Shows the chosen entry's select text, goes back to page 1 and raises the filter event.
        /// The page is written directly, so the buttons and the label are not refreshed here.
        /// </summary>
        private void OnChangeSelection()
        {
            if (m_aFilterList)
            {
                if (m_uiLabelFilterTxt)
                {
                    // If the popup data is not a FuncValueSetter, a default one is used and its
                    // select text is null.
                    object tmp = ((m_aFilterList.data is FuncValueSetter) ? ((FuncValueSetter)m_aFilterList.data) : new FuncValueSetter());
                    m_uiLabelFilterTxt.text = ((FuncValueSetter)tmp).m_strSelectName;
                }
                m_nCurrPage = 1;
                SendFilterChange();
            }
        }

        private void OnPriceSort(GameObject go)
        {
            IsUp = !IsUp;
        }

        public void SendFilterChange()
        {
            if (EventSelectFilter != null && m_aFilterList)
            {
                // A default struct sends 0 for all three limits, not the -1 used by the "all"
                // entries.
                FuncValueSetter tmp = ((m_aFilterList.data is FuncValueSetter) ? ((FuncValueSetter)m_aFilterList.data) : new FuncValueSetter());
                EventSelectFilter(m_bIsUp, m_nCurrPage,
                                    tmp.m_nMinWeight, tmp.m_nMaxWeight, tmp.m_nQuality);
            }
        }

        /// <summary>
        /// Only toggles whether the button is interactive; SetFilterVisible controls whether it is
        /// shown.
        /// </summary>
        public void SetBuyVisible(bool bShow)
        {
            if (m_aBuyBtn)
            {
                m_aBuyBtn.isEnabled = bShow;
            }
        }

        /// <summary>
        /// The buy and favorite buttons follow bBtnShow, and the sort toggle and filter popup
        /// follow bFilterShow. The page buttons and labels are never affected.
        /// </summary>
        public void SetFilterVisible(bool bFilterShow, bool bBtnShow)
        {
            if (m_aBuyBtn)
            {
                m_aBuyBtn.gameObject.SetActive(bBtnShow);
            }
            if (m_aFavoriteBtn)
            {
                m_aFavoriteBtn.gameObject.SetActive(bBtnShow);
            }
            if (m_aPriceSort)
            {
                m_aPriceSort.gameObject.SetActive(bFilterShow);
            }
            if(m_aFilterList)
            {
                m_aFilterList.gameObject.SetActive(bFilterShow);
            }
        }
    }
}
