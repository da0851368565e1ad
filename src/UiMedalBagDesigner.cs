/*
 * Shows a bag of personal or union medals, depending on the window logic's CurrentMedalBagType, as
 * a recycled cell list. It can filter by season and can sell every medal whose rank toggle is on.
 * ShowFinished subscribes RefreshUI to the matching logic's sell-success event, then SetUI wires
 * the controls and opens on all medals. Each filter change goes through GetSelectList: it
 * remembers the season, fetches that season's list and collects the ticked ranks. UpdateList then
 * rebuilds the sale list, the total price and the cells. Release unsubscribes using the same bag
 * type, so that type must not change while the window is open.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

public class UiMedalBagDesigner : RENLABEX.Ui.NGUIDesignerBase
{
    [SerializeField]
    [Header("关闭按钮")]
    GameObject mCloseBtn;
    [SerializeField]
    [Header("全部勋章")]
    UIToggle mAllMedal;
    [SerializeField]
    [Header("当前赛季")]
    UIToggle mCurSeason;
    [SerializeField]
    [Header("过往赛季")]
    UIToggle mLastSeason;
    [SerializeField]
    [Header("段位选择")]
    UIToggle[] mRankToggle;
    [SerializeField]
    [Header("出售按钮")]
    GameObject mSellBtn;
    [SerializeField]
    [Header("卖出获取item")]
    RENLABEX.Ui.UiCommonSmallItemPanel mSellMoney;
    [SerializeField]
    [Header("滚动条")]
    UIScrollView mScrollView;
    [SerializeField]
    [Header("格子无限列表")]
    RENLABEXListControl mListControl;
    [SerializeField]
    [Header("没有勋章的提示")]
    GameObject mNoMedalTip;

    RENLABEX.Ui.UiMedalBagLogic m_iUiLogic;
    /// <summary>
    /// Shortcut to the personal medal data held by the play module on the window logic.
    /// </summary>
    CLogicMedal LogicMedal
    {
        get { return m_iUiLogic.mPlayMoudle.LogicMedal; }
    }

    ClogicUnionMedal LogicUnionMedal
    {
        get { return m_iUiLogic.mPlayMoudle.LogicUnionMedal; }
    }

    /// <summary>
    /// Medals of the currently chosen season. It can be null when the season or bag type has no
    /// list.
    /// </summary>
    List<CMedalInfo> curSelectList;
    /// <summary>
    /// Rank numbers of the ticked rank toggles, rebuilt from the toggles on every refresh.
    /// </summary>
    List<int> ranklist;
    /// <summary>
    /// Running total of the sell price of the medals in PreSellListId. UpdateList zeroes it before
    /// SetSellMedalNum adds to it.
    /// </summary>
    int nSellMoney;

    /// <summary>
    /// Item IDs that the sell button sends, namely every medal in curSelectList whose rank is in
    /// ranklist.
    /// </summary>
    List<int> PreSellListId;

    enum ESeason { E_NONE, E_ALL, E_CUR, E_LAST };
    /// <summary>
    /// The season last shown, kept so that rank clicks and sell refreshes reapply the same season
    /// filter.
    /// </summary>
    ESeason LastSelectSeason = ESeason.E_NONE;

    public override void Release()
    {
        // Cells are handed back through OnReleaseItemPanel before the lists are cleared, so each
        // item panel is released and removed.
        mListControl.Release(OnReleaseItemPanel);

        if (null != ranklist) ranklist.Clear();
        LastSelectSeason = ESeason.E_NONE;
        // This must remove the same handler that ShowFinished added for the same bag type, or
        // RefreshUI would keep firing after the window is gone.
        switch (this.m_iUiLogic.CurrentMedalBagType)
        {
            case RENLABEX.Ui.MedalType.E_Personal:
                LogicMedal.OnSellSucNotity -= RefreshUI;
                break;
            case RENLABEX.Ui.MedalType.E_Union:
                LogicUnionMedal.OnSellSucNotity -= RefreshUI;
                break;
        }
        if (null != PreSellListId) PreSellListId.Clear();
        base.Release();
    }

    public override void Init()
    {
        base.Init();
        this.m_iUiLogic = UiLogic as RENLABEX.Ui.UiMedalBagLogic;
    }

    public override void ShowFinished()
    {
        base.ShowFinished();
        switch (this.m_iUiLogic.CurrentMedalBagType)
        {
            case RENLABEX.Ui.MedalType.E_Personal:
                // After a sale succeeds, the logic's notification rebuilds the view with the
                // season last used.
                LogicMedal.OnSellSucNotity += RefreshUI;
                break;
            case RENLABEX.Ui.MedalType.E_Union:
                LogicUnionMedal.OnSellSucNotity += RefreshUI;
                break;
        }
        SetUI();
    }

    private void RefreshUI()
    {
        GetSelectList(LastSelectSeason);
    }

    private void SetUI()
    {
        if (null != mAllMedal)
        {
            // The season toggles and buttons are wired on every ShowFinished. The "all" toggle
            // starts on and every rank toggle starts off, so at first nothing is marked for sale.
            ToolsForUI.AddClickEvent(mAllMedal.gameObject, ClickAll);
            mAllMedal.value = true;
        }
        if (null != mCurSeason)
            ToolsForUI.AddClickEvent(mCurSeason.gameObject, ClickCurSeason);
        if (null != mLastSeason)
            ToolsForUI.AddClickEvent(mLastSeason.gameObject, ClickLastSeason);
        ToolsForUI.AddClickEvent(mSellBtn, ClickSellMedal);
        ToolsForUI.AddClickEvent(mCloseBtn, ClickClose);
        if (mRankToggle != null)
        {
            for (int i = 0; i < mRankToggle.Length; i++)
            {
                if (null != mRankToggle[i])
                {
                    mRankToggle[i].value = false;
                    ToolsForUI.AddClickEvent(mRankToggle[i].gameObject, ClickRank);
                }
            }
        }

        // Opens on the full medal list. The sender argument is not used by ClickAll.
        ClickAll(null);
    }

    void ClickClose(GameObject go)
    {
        m_iUiLogic.Close();
    }

    void ClickAll(GameObject go)
    {
        GetSelectList(ESeason.E_ALL);
    }

    void ClickCurSeason(GameObject go)
    {
        GetSelectList(ESeason.E_CUR);
    }

    void ClickLastSeason(GameObject go)
    {
        GetSelectList(ESeason.E_LAST);
    }

    /// <summary>
    /// A single path serves every filter change. The order matters because UpdateList reads both
    /// curSelectList and ranklist.
    /// </summary>
    void GetSelectList(ESeason _Type)
    {
        LastSelectSeason = _Type;
        curSelectList = GetSeasonList(_Type);
        GetRankList();
        UpdateList();
    }

    void ClickRank(GameObject go)
    {
        // A rank change keeps the current season and only reruns the rank collection and the list
        // rebuild.
        GetSelectList(LastSelectSeason);
    }

    void ClickSellMedal(GameObject go)
    {
        // Selling is refused with a notice while on a battle server, and also when no medal
        // matches a ticked rank.
        if (m_iUiLogic.mPlayMoudle.bInBattleServer)
        {
            m_iUiLogic.mPlayMoudle.ShowNotice(90099269);
            return;
        }

        if (null != PreSellListId && PreSellListId.Count > 0)
        {
            m_iUiLogic.SellMedal(PreSellListId);
        }
        else
        {
            m_iUiLogic.mPlayMoudle.ShowNotice(90098996);
        }
    }

    /// <summary>
    /// Returns the matching list from the personal or union medal logic. E_NONE and any other bag
    /// type give null, which UpdateList treats as nothing to show.
    /// </summary>
    List<CMedalInfo> GetSeasonList(ESeason _Type)
    {
        if (m_iUiLogic.CurrentMedalBagType == RENLABEX.Ui.MedalType.E_Personal)
        {
            switch (_Type)
            {
                case ESeason.E_ALL:
                    return LogicMedal.ltBagMedals;
                case ESeason.E_CUR:
                    return LogicMedal.GetCurSeasonMedals();
                case ESeason.E_LAST:
                    return LogicMedal.GetLastSeasonMedals();
            }
        }
        else if (m_iUiLogic.CurrentMedalBagType == RENLABEX.Ui.MedalType.E_Union)
        {
            switch (_Type)
            {
                case ESeason.E_ALL:
                    return LogicUnionMedal.ltBagMedals;
                case ESeason.E_CUR:
                    return LogicUnionMedal.GetCurSeasonMedals();
                case ESeason.E_LAST:
                    return LogicUnionMedal.GetLastSeasonMedals();
            }
        }

        return null;
    }

    void GetRankList()
    {
        if (mRankToggle != null)
        {
            if (ranklist == null)
                ranklist = new List<int>(mRankToggle.Length);
            ranklist.Clear();
            var max = mRankToggle.Length;
            // Toggles map to ranks in reverse order. With three toggles, i = 3 reads index 2 as
            // rank 1, i = 2 reads index 1 as rank 2 and i = 1 reads index 0 as rank 3. So the last
            // toggle in the array means rank 1.
            for (int i = max; i > 0; i--)
            {
                if (null != mRankToggle[i - 1] && mRankToggle[i - 1].value)
                {
                    ranklist.Add(max - i + 1);
                }
            }
        }
    }

    void SetSellMedalNum()
    {
        // The sale list is rebuilt from scratch each time so that it matches the current season
        // and ranks exactly.
        if (PreSellListId == null) PreSellListId = new List<int>();
        else PreSellListId.Clear();
        if (null != ranklist && curSelectList != null)
        {
            for (int i = 0; i < curSelectList.Count; i++)
            {
                if (ranklist.Contains(curSelectList[i].nRank))
                {
                    ItemBaseData _itemBase;
                    if (ItemBaseData.Dict.TryGetValue(curSelectList[i].nId, out _itemBase))
                    {
                        // A medal with no ItemBaseData entry still goes into the sale list but
                        // adds nothing to the price. For example, two ticked rank-1 medals selling
                        // for 50 each give nSellMoney = 100 and two IDs.
                        nSellMoney += _itemBase.sell;
                    }
                    PreSellListId.Add(curSelectList[i].nId);
                }
            }
        }
        if (null != mSellMoney)
        {
            // The price preview is hidden when nothing would be sold. Otherwise it shows the total
            // in the coupon currency.
            if (PreSellListId == null || PreSellListId.Count == 0)
                ToolsForUI.FastSetActive(mSellMoney.gameObject, false);
            else
            {
                mSellMoney.UiLogic = UiLogic;
                ToolsForUI.FastSetActive(mSellMoney.gameObject, true);
                mSellMoney.SetData(CTools.GetCurrencyId(E_CoinType.E_COIN_COUPON), nSellMoney);
            }
        }
    }

    void UpdateList()
    {
        nSellMoney = 0;
        // The sale list and price are refreshed even when curSelectList is null, so the preview is
        // hidden in that case.
        SetSellMedalNum();
        if (null == mListControl || null == curSelectList) return;

        ToolsForUI.FastSetActive(mNoMedalTip, curSelectList.Count == 0);
        mListControl.EventSetupObj = OnAddItem;
        // Existing cells are released before the new count is set. With an empty list this just
        // clears the view and shows the no-medal tip.
        mListControl.Release(OnReleaseItemPanel);

        if (curSelectList.Count > 0)
        {
            mListControl.RefreshCellCount(curSelectList.Count, true);
        }
    }

    GameObject OnAddItem(int _nIndex)
    {
        GameObject _cell = null;

        // A queued cell from the list control is reused before a new one is loaded from the prefab
        // path.
        if (mListControl.CellQueue.Count > 0) _cell = mListControl.CellQueue.Dequeue();
        if (null == _cell)
        {
            _cell = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_ItemModel.prefab", mListControl.transform);
        }
        if (null != _cell)
        {
            _cell.transform.localPosition = Vector3.zero;
            _cell.transform.localScale = Vector3.one;
            UiMedalBagItemPanel _panel = _cell.GetComponent<UiMedalBagItemPanel>();
            // A cell without UiMedalBagItemPanel, or one whose index lies past the list's end, is
            // removed and null is returned in its place.
            if (null == _panel)
            {
                UiLogic.RemovePanel(_cell);
                return null;
            }
            if (curSelectList.Count > _nIndex)
            {
                _panel.SetData(curSelectList[_nIndex], OnSelectItem, false);
                // Medals whose rank is ticked for sale get the selected mark, so the cells show
                // what the sell button would sell.
                if (ranklist != null && ranklist.Contains(curSelectList[_nIndex].nRank))
                {
                    _panel.SetSelectMarked();
                }
            }
            else
            {
                UiLogic.RemovePanel(_cell);
                return null;
            }
        }
        return _cell;
    }

    void OnReleaseItemPanel(GameObject aObj)
    {
        UiMedalBagItemPanel _panel = aObj.GetComponent<UiMedalBagItemPanel>();
        if (null != _panel) _panel.Release();
        UiLogic.RemovePanel(aObj);
    }

    void OnSelectItem(CMedalInfo _medalinfo)
    {
        // A one-count item info is built from the medal's ID so the shared item tip can show it.
        CNormalItemInfo _info = new CNormalItemInfo(_medalinfo.nId, false, 0);
        _info.nCount = 1;
        m_iUiLogic.mPlayMoudle.ItemLogic.ItemTipsLogic.OpenWithItemInfo(_info);
    }
}
