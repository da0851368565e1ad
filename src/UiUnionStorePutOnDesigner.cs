/*
 * Shows the player's bag items that may be deposited into the union store, grouped by bag tab,
 * along with union DKP, its carry limit, the daily amount left and the "stored/maximum" count.
 * Init wires the buttons and events, registers the 1944 and 1962 reply handlers and sends their
 * requests, and Release undoes each of these. Every tab click, bag update and first show goes
 * through SetupItems, which filters the bag into ltItem and asks the list control for cells. The
 * list control then calls OnSetupCell for each index, and the clicked cell reports back through
 * OnSelectedlItem into CurSelectItem, which the deposit button uses.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using System.Collections.Generic;
using System;

/// <summary>
/// UiUnionStorePutOnDesigner:界面设计器 
/// </summary>
public class UiUnionStorePutOnDesigner : NGUIDesignerBase
{
    //GameObject
    [SerializeField]
    [Header("帮助按钮")]
    GameObject m_HelpBtn;
    //AddControls
    [SerializeField]
    [Header("货币ICON")]
    UISprite m_ScoreIcon;
    [SerializeField]
    [Header("货币数量")]
    UILabel m_ScoreCount;
    [SerializeField]
    [Header("货币携带最大值")]
    UILabel m_MaxScoreCount;
    [SerializeField]
    [Header("货币每日使用剩余数量")]
    UILabel m_DailyLeftScoreCount;
    [SerializeField]
    [Header("分类页签")]
    UITable m_uiTypeTable;
    [SerializeField]
    UIScrollView m_uiTypeScrollView;
    [SerializeField]
    [Header("道具按钮")]
    UIToggle NormalBtn;
    [SerializeField]
    [Header("装备按钮")]
    UIToggle WeaponBtn;
    [SerializeField]
    [Header("材料按钮")]
    UIToggle MaterialBtn;
    [SerializeField]
    [Header("图签按钮")]
    UIToggle TujianBtn;
    [SerializeField]
    [Header("物品挂点")]
    public RENLABEXListControl m_aListControl;
    [SerializeField]
    [Header("个数显示")]
    UILabel m_PlaceCount;
    [SerializeField]
    [Header("存入按钮")]
    GameObject m_PutOnBtn;
    [SerializeField]
    [Header("整理按钮")]
    GameObject m_SortBtn;
    [SerializeField]
    [Header("没有物品的提示")]
    GameObject m_EmptyObj;
    /// <summary>
    /// ltItem holds only the depositable items of CurBagType, and OnSetupCell indexes it directly,
    /// so it must be rebuilt before the list control is asked for cells.
    /// </summary>
    UiUnionStorePutOnLogic mLogic = null;
    E_BagType CurBagType;
    List<CItemBaseInfo> ltItem;
    CItemBaseInfo CurSelectItem;
    /// <summary>
    /// LastRefreshTime and RefreshFluse throttle SetupItems: an unforced refresh of the same tab
    /// within 1000 ticks of the last one is skipped.
    /// </summary>
    int LastRefreshTime = 0;
    /// <summary>
    /// Placed count as last reported by the 1944 reply; it stays 0 until that reply arrives.
    /// </summary>
    int CurPlacedItemCount = 0;
    readonly int RefreshFluse = 1000;
    public override void Init()
    {
        base.Init();
        mLogic = UiLogic as UiUnionStorePutOnLogic;
        ToolsForUI.AddClickEvent(m_HelpBtn, ClickHelpBtn);
        ToolsForUI.AddClickEvent(NormalBtn, ClickNormalBtn);
        ToolsForUI.AddClickEvent(WeaponBtn, ClickWeaponBtn);
        ToolsForUI.AddClickEvent(MaterialBtn, ClickMaterialBtn);
        ToolsForUI.AddClickEvent(TujianBtn, ClickTujianBtn);
        ToolsForUI.AddClickEvent(m_PutOnBtn, ClickPutOnBtn);
        ToolsForUI.AddClickEvent(m_SortBtn, ClickSortBtn);

        // Both subscriptions are removed in Release; without that, the module's events would keep
        // calling into a released window.
        mLogic.PlayMoudle.EventCoinNumChanged += UpdateDKP;
        mLogic.PlayMoudle.ItemLogic.EventOnBagUpdate += OnBagInfoUpdate;

        if (m_aListControl != null)
        {
            m_aListControl.EventSetupObj = OnSetupCell;
        }

        // The handler is registered before the request is sent so the reply cannot arrive with
        // nothing to receive it.
        ATPackage.Instance.RegistResponseCallback<SMySelfPutInCount1944>(1944, ShowStoredNum);
        AskStoredNum();
        // Shows "0/max" until ShowStoredNum receives the real count.
        SetLabelText(m_PlaceCount, CurPlacedItemCount + "/" + GameConfigData.Get().unionstoremaxsize);

        ATPackage.Instance.RegistResponseCallback<STodayUseDKPLimit1962>(1962, HandleDailyUseDKPLimit);
        // The daily label stays empty until HandleDailyUseDKPLimit fills it.
        SetLabelText(m_DailyLeftScoreCount, string.Empty);
        AskForDailyUserDKPLimit();
    }

    public override void ShowFinished()
    {
        base.ShowFinished();
        ToolsForUI.FastSetActive(m_EmptyObj, false);
        ShowScore(mLogic.PlayMoudle.RoleInfo.Union_DKP);
        SetLabelText(m_MaxScoreCount, ToolsForUI.GetOverCount(GameConfigData.Get().uniontreasury_carry_limit));
        // Opening always starts on the Normal tab with the first cell selected.
        ClickNormalBtn(null);
    }

    public override void Release()
    {

        ATPackage.Instance.UnregistResponseCallBack<STodayUseDKPLimit1962>(1962, HandleDailyUseDKPLimit);

        ATPackage.Instance.UnregistResponseCallBack<SMySelfPutInCount1944>(1944, ShowStoredNum);
        if (m_aListControl != null)
        {
            // Each cell is handed to OnReleasePanel so its panel is released and the object
            // removed from the UI logic.
            m_aListControl.Release(OnReleasePanel);
        }
        mLogic.PlayMoudle.EventCoinNumChanged -= UpdateDKP;
        mLogic.PlayMoudle.ItemLogic.EventOnBagUpdate -= OnBagInfoUpdate;

        if (ltItem != null)
        {
            ltItem.Clear();
            ltItem = null;
        }
        CurSelectItem = null;
        base.Release();
    }

    /// <summary>
    /// Used for every cell the list control gives up, both here in Release and on each SetupItems
    /// rebuild.
    /// </summary>
    void OnReleasePanel(GameObject aObj)
    {
        UiUnionStoreSmallItemPanel p = aObj.GetComponent<UiUnionStoreSmallItemPanel>();
        if (p != null)
        {
            p.Release();
        }
        this.UiLogic.RemovePanel(aObj);
    }

    /// <summary>
    /// 申请已存入数量
    /// </summary>
    void AskStoredNum()
    {
        CMySelfPutInCount1943 msg = new CMySelfPutInCount1943();
        ATPackage.Instance.SendToServer(msg, mLogic.PlayMoudle.Master.NetGame);
    }

    /// <summary>
    /// 显示已存入数量
    /// </summary>
    void ShowStoredNum(SMySelfPutInCount1944 _msg)
    {
        CurPlacedItemCount = _msg.count;
        SetLabelText(m_PlaceCount, CurPlacedItemCount + "/" + GameConfigData.Get().unionstoremaxsize);
    }

    void ShowScore(int _num)
    {
        SetLabelText(m_ScoreCount, ToolsForUI.GetOverCount(_num));
    }

    void UpdateDKP(E_CoinType coinType, int lastValue, int newValue)
    {
        if (coinType == E_CoinType.UNION_DKP)
        {
            ShowScore(newValue);
        }
    }

    void ClickHelpBtn(GameObject go)
    {
        mLogic.PlayMoudle.UICommonExplainLogic.Open(E_HelpExplain.Union_Deposit);
    }
    /// <summary>
    /// Each tab handler sets its toggle, then clears the selection so the rebuilt list selects its
    /// first cell in OnSetupCell. Clicking the already active tab again within the throttle window
    /// does nothing beyond that.
    /// </summary>
    void ClickNormalBtn(GameObject go)
    {
        if (NormalBtn != null)
        {
            NormalBtn.value = true;
        }
        CurSelectItem = null;
        SetupItems(E_BagType.Normal);
    }
    void ClickTujianBtn(GameObject go)
    {
        if (TujianBtn != null)
        {
            TujianBtn.value = true;
        }
        CurSelectItem = null;
        SetupItems(E_BagType.Tujian);
    }
    void ClickWeaponBtn(GameObject go)
    {
        if (WeaponBtn != null)
        {
            WeaponBtn.value = true;
        }
        CurSelectItem = null;
        SetupItems(E_BagType.Weapon);
    }
    void ClickMaterialBtn(GameObject go)
    {
        if (MaterialBtn != null)
        {
            MaterialBtn.value = true;
        }
        CurSelectItem = null;
        SetupItems(E_BagType.Mat);
    }
    /// <summary>
    /// Does nothing without a selection. When the store is full, for example 50 placed with a limit
    /// of 50, a notice is shown instead of the deposit window.
    /// </summary>
    void ClickPutOnBtn(GameObject go)
    {
        if (CurSelectItem != null)
        {
            if (CurPlacedItemCount >= GameConfigData.Get().unionstoremaxsize)
            {
                mLogic.PlayMoudle.ShowNotice(90171245);
                return;
            }
            mLogic.OpenPutonWindow(CurSelectItem);
        }
    }
    void ClickSortBtn(GameObject go)
    {
        // Only the current tab's bag is re-sorted; the resulting bag update event refreshes the
        // list through OnBagInfoUpdate.
        mLogic.PlayMoudle.ItemLogic.ReSortBag((int)CurBagType, true);
    }

    /// <summary>
    /// Updates to other bags, or with a null bag, are ignored. A matching update forces a refresh
    /// so the throttle cannot drop it.
    /// </summary>
    void OnBagInfoUpdate(CBagInfo aBag, E_BagUpdateType eUpdateType)
    {
        if (aBag != null)
        {
            if (aBag.BagType != (int)CurBagType)
            {
                return;
            }

            SetupItems(CurBagType, true);
        }
    }

    /// <summary>
    /// Example of the throttle: with the Weapon tab loaded at tick 5000, a call for Weapon at tick
    /// 5600 returns early. A call for Mat at 5600, or a forced call, rebuilds the list.
    /// </summary>
    void SetupItems(E_BagType _type, bool _bForce = false)
    {
        if (!_bForce)
        {
            if (CurBagType == _type && CTools.TickCount() - LastRefreshTime < RefreshFluse)
            {
                return;
            }
        }
        CurBagType = _type;
        // The timestamp is taken before the list-control check, so a skipped rebuild still counts
        // for the throttle.
        LastRefreshTime = CTools.TickCount();

        if (m_aListControl == null)
        {
            return;
        }

        m_aListControl.Release(OnReleasePanel);

        CBagInfo bagInfo = mLogic.PlayMoudle.ItemLogic.GetBagByType((int)CurBagType);
        if (ltItem == null)
        {
            ltItem = new List<CItemBaseInfo>();
        }
        else
        {
            ltItem.Clear();
        }

        if (bagInfo != null && bagInfo.Items != null)
        {
            for (int i = 0; i < bagInfo.Items.Count; i++)
            {
                CItemBaseInfo item = bagInfo.Items[i];
                // An item is listed only if its model allows the union store, it is not bound and
                // nExLimitTime is 0.
                if (item.aModelData.CanInUnionStore && !item.bIsBind && item.nExLimitTime == 0)
                {
                    ltItem.Add(item);
                }
            }

            if (m_aListControl != null)
            {
                // With no selection, the second argument is true. It is also true when the
                // selected model is no longer in the filtered list, in which case the selection is
                // cleared too.
                if (CurSelectItem == null)
                {
                    m_aListControl.RefreshCellCount(ltItem.Count, true, true);
                }
                else
                {
                    int index = ltItem.FindIndex(p => p.nModelId == CurSelectItem.nModelId);
                    if (index == -1)
                    {
                        CurSelectItem = null;
                        m_aListControl.RefreshCellCount(ltItem.Count, true, true);
                    }
                    else
                    {
                        //更新指定的index
                        m_aListControl.RefreshCellCount(ltItem.Count, false, true);
                    }
                }
            }
        }
        // The empty hint follows ltItem, so it also shows when the bag is missing.
        ToolsForUI.FastSetActive(m_EmptyObj, ltItem.Count == 0);
    }

    /// <summary>
    /// Reuses a queued cell when one is available, otherwise instantiates the cell prefab. A prefab
    /// without UiUnionStoreSmallItemPanel is removed and null is returned.
    /// </summary>
    GameObject OnSetupCell(int nIndex)
    {
        if (m_aListControl == null || ltItem == null)
        {
            return null;
        }
        GameObject tmpObj = null;

        if (m_aListControl.CellQueue.Count > 0)
        {
            tmpObj = m_aListControl.CellQueue.Dequeue();
        }

        if (tmpObj == null)
        {
            tmpObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/DepositWindow_MyItom_molde.prefab", m_aListControl.transform);
        }

        if (tmpObj != null)
        {
            //系统
            UiUnionStoreSmallItemPanel panel = tmpObj.GetComponent<UiUnionStoreSmallItemPanel>();
            if (panel == null)
            {
                this.UiLogic.RemovePanel(tmpObj);

                return null;
            }
            panel.UiLogic = UiLogic;
            panel.Init();
            // An index past the end of ltItem sets the panel up with null.
            panel.Setup(ltItem.Count > nIndex ? ltItem[nIndex] : null, OnSelectedlItem);
            // With no selection, the cell at index 0 selects itself. Otherwise, any cell whose
            // nModelId matches the selected item does.
            if (CurSelectItem == null)
            {
                if (nIndex == 0)
                {
                    panel.SelectMe();
                }
            }
            else if (ltItem[nIndex].nModelId == CurSelectItem.nModelId)
            {
                panel.SelectMe();
            }
        }

        return tmpObj;
    }

    void OnSelectedlItem(CItemBaseInfo _iteminfo)
    {
        CurSelectItem = _iteminfo;
    }

    void AskForDailyUserDKPLimit()
    {
        CTodayUseDKPLimit1961 msg = new CTodayUseDKPLimit1961();
        ATPackage.Instance.SendToServer(msg, mLogic.PlayMoudle.Master.NetGame);
    }

    void HandleDailyUseDKPLimit(STodayUseDKPLimit1962 _msg)
    {
        SetLabelText(m_DailyLeftScoreCount, ToolsForUI.GetOverCount(_msg.surplusValue));
    }
}
