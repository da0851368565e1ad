/*
 * Builds a tabbed welfare panel from the TombOrderInfo record held in the welfare state, with a
 * level reward list, a task list and an exchange shop, plus a level header, a daily reward marker
 * and two overlays for season tasks and level purchase. Init wires the buttons and toggles,
 * subscribes to the welfare data events and defers the first RefreshUi to the end of the frame.
 * RefreshUi shows only the node that matches curObj and refreshes that tab. The three list
 * controls pull their cells through setup callbacks that reuse queued cells or load a prefab. The
 * canRefresh flags stop a list being rebuilt once its tab has been clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Data;
using LiteCommon;

public class UiTombOrderPanel : UiWelfareBoardBase
{
    //界面切换Toggle
    [SerializeField]
    [Tooltip("Toggle")]
    UiTombOrderTogglePanel[] TogglePanels;
    [SerializeField]
    [Tooltip("倒斗令时间")]
    UILabel timeLabel;
    [SerializeField]
    [Tooltip("倒斗令等级节点")]
    GameObject tombLevelObj;
    [SerializeField]
    [Tooltip("等级")]
    UILabel levelText;
    [SerializeField]
    [Tooltip("经验条")]
    UIProgressBar levelProgressBar;
    [SerializeField]
    [Tooltip("经验条文字")]
    UILabel levelProgressBarText;
    [SerializeField]
    [Tooltip("已满级文字")]
    UILabel levelMaxText;
    [SerializeField]
    [Tooltip("倒斗令节点")]
    GameObject tombObj;
    [SerializeField]
    [Tooltip("等级无限列表")]
    RENLABEXListControl levelListControl;
    [SerializeField]
    [Tooltip("购买大师按钮")]
    GameObject buyMasterBtn;
    [SerializeField]
    [Tooltip("购买等级按钮")]
    GameObject buyLevelBtn;
    [SerializeField]
    [Tooltip("大师锁")]
    GameObject masterLockObj;
    [SerializeField]
    [Tooltip("按钮 Table")]
    UITable tombBtnTable;
    [SerializeField]
    [Tooltip("内容文字")]
    UILabel tombContextText;
    [SerializeField]
    [Tooltip("普通奖励")]
    UiTombOrderLevelItem normalItem;
    [SerializeField]
    [Tooltip("大师奖励 1")]
    UiTombOrderLevelItem masterItem1;
    [SerializeField]
    [Tooltip("大师奖励 2")]
    UiTombOrderLevelItem masterItem2;
    [SerializeField]
    [Tooltip("等级文字")]
    UILabel specialLevelText;
    [SerializeField]
    [Tooltip("任务节点")]
    GameObject taskObj;
    [SerializeField]
    [Tooltip("任务无限列表")]
    RENLABEXListControl taskListControl;
    [SerializeField]
    [Tooltip("每周签到按钮")]
    GameObject weeklyBtn;
    [SerializeField]
    [Tooltip("赛季挑战按钮")]
    GameObject seasonTaskBtn;
    [SerializeField]
    [Tooltip("经验上限")]
    UILabel levelLimitLabel;
    [SerializeField]
    [Tooltip("已签到")]
    GameObject weeklyFinishObj;
    [SerializeField]
    [Tooltip("任务结束时间")]
    UILabel weekEndTimeLabel;
    [SerializeField]
    [Tooltip("兑换节点")]
    GameObject payObj;
    [SerializeField]
    [Tooltip("兑换无限列表")]
    RENLABEXListControl payListControl;
    [SerializeField]
    [Tooltip("兑换详情界面")]
    UiTombOrderExchangeInfoPanel payInfoPanel;
    [SerializeField]
    [Tooltip("持有货币数量")]
    UILabel moneyLabel;
    [SerializeField]
    [Tooltip("赛季任务节点")]
    UiTombOrderSeasonTaskPanel seasonTaskObj;
    [SerializeField]
    [Tooltip("赛季任务 Item")]
    UiTombOrderSeasonTaskItem[] seasonTaskItems;
    [SerializeField]
    [Tooltip("关闭赛季任务")]
    GameObject closeSeasonTask;
    [SerializeField]
    [Tooltip("购买等级节点")]
    UiTombOrderBuyLevelPanel payLevelObj;
    [SerializeField]
    [Tooltip("购买等级按钮")]
    UiTombOrderBuyLevelItem[] payLevelItems;
    [SerializeField]
    [Tooltip("购买等级确认按钮")]
    GameObject payLevelBtn;
    [SerializeField]
    [Tooltip("奖品展示 Table")]
    UITable levelRewardTable;
    [SerializeField]
    [Tooltip("购买等级奖励文字")]
    UILabel buyLevelLabel;
    [SerializeField]
    [Tooltip("关闭购买等级")]
    GameObject closeBuyLevel;
    [SerializeField]
    [Tooltip("滑动节点")]
    UIScrollView payLevelScrollView;
    [SerializeField]
    [Tooltip("每日领取按钮")]
    GameObject obj_GetBtn;
    [SerializeField]
    [Tooltip("未领取背景")]
    GameObject obj_Not;
    [SerializeField]
    [Tooltip("已领取背景")]
    GameObject obj_Done;

    /// <summary>
    /// Owning logic passed to Init. It creates and removes child panels, and the panel closes
    /// through it when data is missing or on back.
    /// </summary>
    UiWelfareLogic m_iLogic;

    /// <summary>
    /// Taken from CGameMaster.Instance in Init. Both data events are subscribed on its
    /// LogicWelfare, so Release depends on it being set.
    /// </summary>
    CMoudlePlay m_iMoudlePlay;

    //倒斗令奖励数据
    public TombOrderInfo TombOrderInfo
    {
        // Read through each time rather than cached, so every refresh uses the record the welfare
        // state holds at that moment. Init checks it for null before anything else uses it.
        get { return m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo; }
    }

    //当前等级最后的特殊节点
    private int curIndex;

    //购买等级奖励展示列表
    List<UiCommonSmallItemPanel> showItemPanels = new List<UiCommonSmallItemPanel>();

    /// <summary>
    /// Order matters. The base is initialised and the logic stored first, then the panel closes
    /// itself if the data record is absent. Only after InitUi has set curObj and the list callbacks
    /// are the events subscribed.
    /// </summary>
    public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
    {
        base.Init(iLogic, type);
        m_iLogic = iLogic;

        if (m_iLogic == null) return;

        m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;

        if (TombOrderInfo == null)
        {
            BLog.E("赛季倒斗令数据不存在");
            m_iLogic.Close();
            return;
        }

        ToolsForUI.AddClickEvent(obj_GetBtn, ClickDayAward);

        InitUi();

        //赛季倒斗令数据改变时刷新界面
        m_iMoudlePlay.LogicWelfare.EventRefreshTombOrderData -= RefreshUi;
        // Removing before adding keeps a repeated Init from registering RefreshUi twice.
        m_iMoudlePlay.LogicWelfare.EventRefreshTombOrderData += RefreshUi;

        //每日奖励状态改变时刷新界面
        m_iMoudlePlay.LogicWelfare.EventRefreshTombOrderDataDailyReward -= OnRefreshAwardState;
        m_iMoudlePlay.LogicWelfare.EventRefreshTombOrderDataDailyReward += OnRefreshAwardState;

        // The first full refresh runs at the end of the current frame rather than inside Init.
        StartCoroutine(RefreshUiWaitForEndOfFrame());
    }

    /// <summary>
    /// Waits for one end-of-frame, then runs a single RefreshUi.
    /// </summary>
    IEnumerator RefreshUiWaitForEndOfFrame()
    {
        yield return new WaitForEndOfFrame();

        RefreshUi();
        StopCoroutine(RefreshUiWaitForEndOfFrame());
    }

    /// <summary>
    /// Pooled list cells go back through ReleaseListObj, which removes each panel via the logic.
    /// </summary>
    public override void Release()
    {
        if (levelListControl != null) levelListControl.Release(ReleaseListObj);
        if (taskListControl != null) taskListControl.Release(ReleaseListObj);
        if (payListControl != null) payListControl.Release(ReleaseListObj);

        //移除赛季倒斗令数据改变事件
        if (m_iMoudlePlay.LogicWelfare.EventRefreshTombOrderData != null)
            m_iMoudlePlay.LogicWelfare.EventRefreshTombOrderData = null;
        m_iMoudlePlay.LogicWelfare.EventRefreshTombOrderDataDailyReward -= OnRefreshAwardState;
        base.Release();
    }

    /// <summary>
    /// An external refresh only updates the daily reward markers; the tabs are redrawn through the
    /// data event.
    /// </summary>
    public override void Refresh()
    {
        ChangeDayItem();
    }

    #region Default Func

    //初始化界面
    void InitUi()
    {
        seasonTaskObj.UiLogic = m_iLogic;
        payLevelObj.UiLogic = m_iLogic;

        // The first shop item becomes the default selection that RefreshShopUi looks up later.
        // This requires shopInfos to have at least one entry.
        m_iMoudlePlay.LogicWelfare.currectSelectShopItem = TombOrderInfo.shopInfos[0].Data.iId;
        if (timeLabel != null)
        {
            // Start and end times are stored as integer milliseconds. They are converted and
            // passed as the two arguments of the text template identified by des.
            DateTime timeBegin = CTools.ConvertIntMsDateTime(TombOrderInfo.startTime);
            DateTime timeEnd = CTools.ConvertIntMsDateTime(TombOrderInfo.endTime);
            timeLabel.text = CTools.GetTextByStrID(TombOrderInfo.des,  timeBegin.ToString("yyyy.MM.dd HH:mm"), timeEnd.ToString("yyyy.MM.dd HH:mm"));
        }
        if (weekEndTimeLabel != null)
        {
            DateTime timeEnd = CTools.ConvertIntMsDateTime(TombOrderInfo.weekEndTime);
            weekEndTimeLabel.text = timeEnd.ToString("yyyy-MM-dd HH:mm");
        }
        //界面切换初始化
        if (TogglePanels != null)
        {
            // Each toggle reports its node through OnClickToggle. Only the first toggle is
            // switched on, and its node seeds curObj, so RefreshUi opens that tab first.
            for (int i = 0; i < TogglePanels.Length; i++)
            {
                TogglePanels[i].UiLogic = m_iLogic;
                TogglePanels[i].Init();
                TogglePanels[i].OnClick = OnClickToggle;
                if (i == 0) TogglePanels[i].Toggle.Set(true);
            }
            curObj = TogglePanels[0].obj;
        }

        // All three flags start true, so the first refresh of each tab rebuilds its list.
        canRefreshLevelPanel = true;
        canRefreshTaskPanel = true;
        canRefreshShopPanel = true;

        //等级界面初始化
        if (levelListControl != null) levelListControl.EventSetupObj = TombOrderLevelSetupObj;
        //任务界面初始化
        if (taskListControl != null) taskListControl.EventSetupObj = TombOrderTaskSetupObj;
        //兑换界面初始化
        if (payListControl != null) payListControl.EventSetupObj = TombOrderExchangeSetupObj;

        //购买按钮
        ToolsForUI.AddClickEvent(buyMasterBtn, OnClickBuyMasterBtn);
        ToolsForUI.AddClickEvent(buyLevelBtn, OnClickBuyLevelBtn);
        ToolsForUI.AddClickEvent(weeklyBtn, OnClickWeeklyBtn);
        ToolsForUI.AddClickEvent(seasonTaskBtn, OnClickSeasonTaskBtn);
        ToolsForUI.AddClickEvent(payLevelBtn, OnClickBuyLevelEnterBtn);
        ToolsForUI.AddClickEvent(closeBuyLevel, OnClickCloseBuyLevelBtn);
        ToolsForUI.AddClickEvent(closeSeasonTask, OnClickCloseSeasonTaskBtn);

        // Sets the daily reward markers before the first deferred refresh.
        ChangeDayItem();
    }

    //刷新等级界面
    void RefreshLevelUi()
    {
        // Fills the level header. The bar is curExp divided by maxExp, so 30 of 120 gives 0.25 and
        // the text "30/120". Once curLv reaches maxLv, the bar and its text are hidden and the
        // max-level label is shown instead.
        if (levelText != null)
            levelText.text = TombOrderInfo.curLv.ToString();

        if (levelProgressBar != null)
            levelProgressBar.value = ((float)TombOrderInfo.curExp) / ((float)(TombOrderInfo.maxExp));
        if (levelProgressBarText != null)
            levelProgressBarText.text = TombOrderInfo.curExp + "/" + TombOrderInfo.maxExp;

        if (levelMaxText != null)
            levelMaxText.text = CTools.GetTextByStrID(90980144);

        ToolsForUI.FastSetActive(levelProgressBar.gameObject, TombOrderInfo.curLv < TombOrderInfo.maxLv);
        ToolsForUI.FastSetActive(levelProgressBarText.gameObject, TombOrderInfo.curLv < TombOrderInfo.maxLv);
        ToolsForUI.FastSetActive(levelMaxText.gameObject, TombOrderInfo.curLv >= TombOrderInfo.maxLv);
    }

    //刷新倒斗令界面
    void RefreshTombOrderUi()
    {
        // The rebuild is skipped once the level tab has been clicked or a level cell tapped, which
        // keeps the scroll position on later refreshes.
        if (levelListControl != null && canRefreshLevelPanel)
        {
            levelListControl.RefreshCellCount(TombOrderInfo.infos.Count, true);
            levelListControl.Refresh();
            // infos is indexed from zero for level one, so level 3 scrolls to index 2. Level 0
            // stays at index 0 instead of going negative.
            levelListControl.GotoIndex(TombOrderInfo.curLv == 0 ? TombOrderInfo.curLv : TombOrderInfo.curLv - 1);
        }

        // The button table is laid out after the frame ends, once the button active states below
        // have been applied.
        StartCoroutine(RefreshTombBtnTable());

        if (tombContextText != null)
            tombContextText.text = CTools.GetTextByStrID(TombOrderInfo.isMaster ? 90178016 : 90178015);

        // The buy-master button and the lock are shown only while isMaster is false.
        ToolsForUI.FastSetActive(buyMasterBtn, !TombOrderInfo.isMaster);
        ToolsForUI.FastSetActive(masterLockObj, !TombOrderInfo.isMaster);

        RefreshSpecialUi();
    }

    /// <summary>
    /// Waits for one end-of-frame, then forces the button table to lay out its children again.
    /// </summary>
    IEnumerator RefreshTombBtnTable()
    {
        yield return new WaitForEndOfFrame();

        if (tombBtnTable != null)
        {
            tombBtnTable.repositionNow = true;
            tombBtnTable.Reposition();
        }
        StopCoroutine(RefreshTombBtnTable());
    }

    //刷新任务界面
    void RefreshTaskUi()
    {
        // Rebuilds the task list to taskInfos.Count cells and scrolls it to the top. The weekly
        // experience label is filled from curWeekExp and Exp_limit.
        if (taskListControl != null && canRefreshTaskPanel)
        {
            taskListControl.RefreshCellCount(TombOrderInfo.taskInfos.Count, true);
            taskListControl.Refresh();
            taskListControl.GotoIndex(0);
        }
        if (levelLimitLabel != null)
            levelLimitLabel.text = CTools.GetTextByStrID(90178008, TombOrderInfo.curWeekExp, TombOrderInfo.Exp_limit);

        // The weekly button and the finished marker are exclusive, and weekRewardStatus picks
        // which one is visible.
        if (TombOrderInfo.weekRewardStatus)
        {
            ToolsForUI.FastSetActive(weeklyFinishObj, true);
            ToolsForUI.FastSetActive(weeklyBtn, false);
        }
        else
        {
            ToolsForUI.FastSetActive(weeklyFinishObj, false);
            ToolsForUI.FastSetActive(weeklyBtn, true);
        }
    }

    //刷新兑换界面
    void RefreshShopUi()
    {
        // The detail panel is first initialised with the first shop item. The list is rebuilt only
        // while its flag allows it. The loop then reselects the stored item id and returns on the
        // first match.
        if (payInfoPanel != null)
        {
            payInfoPanel.UiLogic = m_iLogic;
            payInfoPanel.Init(TombOrderInfo.shopInfos[0], TombOrderType.PanelDouDi);
        }

        if (payListControl != null)
        {
            if (canRefreshShopPanel)
            {
                payListControl.RefreshCellCount(TombOrderInfo.shopInfos.Count, true);
                payListControl.Refresh();
                payListControl.GotoIndex(0);
            }

            for (int i = 0; i < TombOrderInfo.shopInfos.Count; i++)
            {
                if (TombOrderInfo.shopInfos[i].Data.iId == m_iMoudlePlay.LogicWelfare.currectSelectShopItem)
                {
                    OnSelectItem(TombOrderInfo.shopInfos[i]);
                    return;
                }
            }
        }
        // Reached when no item matches the stored id or there is no list control, so the first
        // shop item is selected.
        OnSelectItem(TombOrderInfo.shopInfos[0]);
    }

    //刷新界面
    void RefreshUi()
    {
        // All three tab nodes and the level header are hidden first, then only the node that
        // equals curObj is shown. The shop tab does not show the level header.
        ToolsForUI.FastSetActive(tombObj, false);
        ToolsForUI.FastSetActive(taskObj, false);
        ToolsForUI.FastSetActive(payObj, false);
        ToolsForUI.FastSetActive(tombLevelObj, false);
        if (moneyLabel != null)
            moneyLabel.text = m_iMoudlePlay.RoleInfo.TombOrderCoin.ToString();
        if (curObj == tombObj)
        {
            ToolsForUI.FastSetActive(tombObj, true);
            ToolsForUI.FastSetActive(tombLevelObj, true);
            RefreshLevelUi();
            RefreshTombOrderUi();
        }
        else if (curObj == taskObj)
        {
            ToolsForUI.FastSetActive(taskObj, true);
            ToolsForUI.FastSetActive(tombLevelObj, true);
            RefreshLevelUi();
            RefreshTaskUi();
        }
        else if (curObj == payObj)
        {
            ToolsForUI.FastSetActive(payObj, true);
            RefreshShopUi();
        }

        // Both overlays are hidden on every refresh, so a data event closes an open season task or
        // buy level overlay.
        ToolsForUI.FastSetActive(seasonTaskObj.gameObject, false);
        ToolsForUI.FastSetActive(payLevelObj.gameObject, false);
    }

    #endregion

    #region 设置 UI(层级、清除记录)

    //设置界面层级
    public override void RefreshPanelDepth(int nDepth)
    {
        // The list panels are given their depths before the base handles the panel's own depth.
        SetControlListPanelDepth(nDepth);
        base.RefreshPanelDepth(nDepth);
    }
    /// <summary>
    /// Puts every panel in m_arrUIPanel above the given depth, stepping by one. With depth 100 and
    /// three panels the depths become 110, 111 and 112.
    /// </summary>
    public void SetControlListPanelDepth(int _depth)
    {
        for (int i = 0; i < m_arrUIPanel.Length; i++)
        {
            m_arrUIPanel[i].depth = _depth + 10 + i;
        }
    }

    #endregion

    #region 特效刷新
    /// <summary>
    /// Takes the level of the last cell in use in the level list and walks forward to the next
    /// level marked isSpecial, or stops at key Keys.Count - 1. That level's rewards are shown in
    /// the preview. For example, if the last cell is level 7 and level 10 is the next special
    /// level, level 10 is shown. Nothing changes while the list has no cells in use.
    /// </summary>
    void RefreshSpecialUi()
    {
        UiTombOrderLevelPanel panel = null;
        if (levelListControl.LtUsed != null && levelListControl.LtUsed.Count > 0)
            panel = levelListControl.LtUsed[levelListControl.LtUsed.Count - 1].GetComponent<UiTombOrderLevelPanel>();
        if (panel != null)
        {
            int key = panel.levelInfo.Data.Level;
            while (key < TombOrderInfo.infosDic.Keys.Count - 1 && !TombOrderInfo.infosDic[key].isSpecial)
            {
                key++;
            }
            RefreshData(TombOrderInfo.infosDic[key]);
        }
    }

    /// <summary>
    /// Shows the first normal reward and up to two master rewards of one level. An item slot is
    /// hidden when its reward is missing. Its special effect is chosen from the reward item's
    /// quality when the item id is listed in specialIds.
    /// </summary>
    void RefreshData(TombOrderInfo.TombOrderLevel info)
    {
        if (info == null) return;
        if (specialLevelText != null)
            specialLevelText.text = CTools.GetTextByStrID(90177993, info.Data.Level);

        if (normalItem != null)
        {
            if (info.normalReward != null && info.normalReward.Count > 0)
            {
                ToolsForUI.FastSetActive(normalItem.gameObject, true);
                normalItem.UiLogic = m_iLogic;
                normalItem.SetData(info.normalReward[0].aItemData, info.normalReward[0].nNumber);
                normalItem.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                // A match turns the special effect on and ends the loop; a non-match before it
                // turns it off, so any match decides. If specialIds is empty, the effect keeps its
                // previous state.
                for (int i = 0; i < info.specialIds.Count; i++)
                {
                    if (info.normalReward[0].nItemDataID == info.specialIds[i])
                    {
                        if (normalItem.special != null)
                        {
                            normalItem.special.UiLogic = m_iLogic;
                            normalItem.special.SetEffectIdAndParent(GetQualityEffect(info.normalReward[0].aItemData.quality));
                            ToolsForUI.FastSetActive(normalItem.special.gameObject, true);
                        }
                        break;
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(normalItem.special.gameObject, false);
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(normalItem.gameObject, false);
            }

        }

        if (masterItem1 != null)
        {
            if (info.masterReward != null && info.masterReward.Count > 0)
            {

                ToolsForUI.FastSetActive(masterItem1.gameObject, true);
                masterItem1.UiLogic = m_iLogic;
                masterItem1.SetData(info.masterReward[0].aItemData, info.masterReward[0].nNumber);
                masterItem1.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                // Same matching as for the normal reward, applied to the first master reward.
                for (int i = 0; i < info.specialIds.Count; i++)
                {
                    if (info.masterReward[0].nItemDataID == info.specialIds[i])
                    {
                        if (masterItem1.special != null)
                        {
                            masterItem1.special.UiLogic = m_iLogic;
                            masterItem1.special.SetEffectIdAndParent(GetQualityEffect(info.masterReward[0].aItemData.quality));
                            ToolsForUI.FastSetActive(masterItem1.special.gameObject, true);
                        }
                        break;
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(masterItem1.special.gameObject, false);
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(masterItem1.gameObject, false);
            }
        }

        if (masterItem2 != null)
        {
            if (info.masterReward != null && info.masterReward.Count > 1)
            {

                ToolsForUI.FastSetActive(masterItem2.gameObject, true);
                masterItem2.UiLogic = m_iLogic;
                masterItem2.SetData(info.masterReward[1].aItemData, info.masterReward[1].nNumber);
                masterItem2.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                // Same matching again for the second master reward, which is shown only when
                // masterReward has at least two entries.
                for (int i = 0; i < info.specialIds.Count; i++)
                {
                    if (info.masterReward[1].nItemDataID == info.specialIds[i])
                    {
                        if (masterItem2.special != null)
                        {
                            masterItem2.special.UiLogic = m_iLogic;
                            masterItem2.special.SetEffectIdAndParent(GetQualityEffect(info.masterReward[1].aItemData.quality));
                            ToolsForUI.FastSetActive(masterItem2.special.gameObject, true);
                        }
                        break;
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(masterItem2.special.gameObject, false);
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(masterItem2.gameObject, false);
            }
        }

        // Claimed markers appear only on an unlocked level. Both master slots share masterStatus,
        // while the normal slot uses normalStatus.
        if (info.isUnLock)
        {
            ToolsForUI.FastSetActive(normalItem.yiLingQu, info.normalStatus);
            ToolsForUI.FastSetActive(masterItem1.yiLingQu, info.masterStatus);
            ToolsForUI.FastSetActive(masterItem2.yiLingQu, info.masterStatus);
        }
        else
        {
            ToolsForUI.FastSetActive(normalItem.yiLingQu, false);
            ToolsForUI.FastSetActive(masterItem1.yiLingQu, false);
            ToolsForUI.FastSetActive(masterItem2.yiLingQu, false);
        }
    }

    /// <summary>
    /// Returns an effect id for quality values 5 to 8. Any other quality gives -1.
    /// </summary>
    int GetQualityEffect(int qualityEnum)
    {
        int effctId = -1;
        switch (qualityEnum)
        {
            case 5:
                effctId = 91100993;
                break;
            case 6:
                effctId = 91100994;
                break;
            case 7:
                effctId = 91101621;
                break;
            case 8:
                effctId = 91101622;
                break;
            default:
                break;
        }
        return effctId;
    }
    #endregion

    #region 无限列表回调

    //等级无限列表回调
    GameObject TombOrderLevelSetupObj(int nIndex)
    {
        // Reuses a queued cell when there is one, otherwise loads the level prefab under the list.
        // The cell is bound to infos[nIndex] and reports taps through OnClickLevelPanel. Each call
        // stores the index and recomputes the special preview, so scrolling keeps the preview in
        // step with the last cell.
        GameObject obj = null;

        if (levelListControl != null && levelListControl.CellQueue.Count > 0)
            obj = levelListControl.CellQueue.Dequeue();
        if (obj == null)
            obj = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvertedBucketLlistModel.prefab", levelListControl.transform);
        if (obj != null)
        {
            UiTombOrderLevelPanel panel = obj.GetComponent<UiTombOrderLevelPanel>();
            panel.UiLogic = m_iLogic;
            panel.Init(TombOrderInfo.infos[nIndex], TombOrderType.PanelDouDi);
            panel.EventClickLevelPanel = OnClickLevelPanel;
        }
        curIndex = nIndex;
        RefreshSpecialUi();
        return obj;
    }

    //任务无限列表回调
    GameObject TombOrderTaskSetupObj(int nIndex)
    {
        // Same reuse-or-load pattern as the level list, binding taskInfos[nIndex] and the go-to
        // callback.
        GameObject obj = null;
        if (taskListControl != null && taskListControl.CellQueue.Count > 0)
            obj = taskListControl.CellQueue.Dequeue();
        if (obj == null)
            obj = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_TasklistModel.prefab", taskListControl.transform);
        if (obj != null)
        {
            UiTombOrderTaskPanel panel = obj.GetComponent<UiTombOrderTaskPanel>();
            panel.UiLogic = m_iLogic;
            panel.Init(TombOrderInfo.taskInfos[nIndex], TombOrderType.PanelDouDi);
            panel.OnClickGoTo = OnGoToClick;
        }
        return obj;
    }

    //兑换无限列表回调
    GameObject TombOrderExchangeSetupObj(int nIndex)
    {
        // Same reuse-or-load pattern, binding shopInfos[nIndex]. A tap on a cell goes to
        // OnSelectItem.
        GameObject obj = null;

        if (payListControl != null && payListControl.CellQueue.Count > 0)
            obj = payListControl.CellQueue.Dequeue();
        if (obj == null)
            obj = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_ExchangeitemModel.prefab", payListControl.transform);
        if (obj != null)
        {
            UiTombOrderExchangeItem panel = obj.GetComponent<UiTombOrderExchangeItem>();
            panel.UiLogic = m_iLogic;
            panel.Init(TombOrderInfo.shopInfos[nIndex], TombOrderType.PanelDouDi);
            panel.OnItemClick = OnSelectItem;
        }
        return obj;
    }

    /// <summary>
    /// Used by Release for every pooled cell of the three lists.
    /// </summary>
    void ReleaseListObj(GameObject obj)
    {
        m_iLogic.RemovePanel(obj);
    }

    #endregion

    #region 事件

    /// <summary>
    /// Exactly one of the two markers is active: obj_Not when IsHaveDailyReward is true, obj_Done
    /// otherwise.
    /// </summary>
    void ChangeDayItem()
    {
        CTools.SetActive(obj_Not, TombOrderInfo.IsHaveDailyReward);
        CTools.SetActive(obj_Done, !TombOrderInfo.IsHaveDailyReward);
    }

    void OnRefreshAwardState()
    {
        ChangeDayItem();
    }

    GameObject curObj;

    /// <summary>
    /// The chosen tab is redrawn first, with its list rebuilt if its flag is still true. Then the
    /// flag is cleared, so later data refreshes and re-clicks keep that list's cells and scroll
    /// position. For example, the first click on the shop tab rebuilds the shop list, and a second
    /// click does not.
    /// </summary>
    void OnClickToggle(GameObject obj)
    {
        curObj = obj;

        RefreshUi();

        if (curObj == tombObj) { canRefreshLevelPanel = false; }
        if (curObj == taskObj) { canRefreshTaskPanel = false; }
        if (curObj == payObj) { canRefreshShopPanel = false; }
    }

    bool canRefreshLevelPanel = true;
    bool canRefreshTaskPanel = true;
    bool canRefreshShopPanel = true;

    //点击购买大师按钮
    void OnClickBuyMasterBtn(GameObject go)
    {
        // Only sends the request; the panel's state is not changed here.
        m_iLogic.MoudlePlay.LogicWelfare.ReqTombOrderRewardWindos(TombOrderType.PanelDouDi);
    }

    //点击购买等级按钮
    int levelRechargeId;
    /// <summary>
    /// The chosen value resets to 0 each time the overlay opens. Items are filled only while
    /// levelRechargeInfos has an entry for their index, so surplus items keep their previous state.
    /// The first item is marked as selected.
    /// </summary>
    void OnClickBuyLevelBtn(GameObject go)
    {
        levelRechargeId = 0;
        ToolsForUI.FastSetActive(payLevelObj.gameObject, true);
        payLevelObj.Init();
        if (payLevelItems != null)
        {
            for (int i = 0; i < payLevelItems.Length; i++)
            {
                if (TombOrderInfo.levelRechargeInfos != null && TombOrderInfo.levelRechargeInfos.Count > i)
                {
                    payLevelItems[i].UiLogic = m_iLogic;
                    payLevelItems[i].Init(TombOrderInfo.levelRechargeInfos[i]);
                    payLevelItems[i].OnClick = OnClickPayLevelItem;
                    if (i == 0) payLevelItems[i].SetData(true);
                }
            }
        }
    }

    //点击购买等级界面中的等级
    void OnClickPayLevelItem(int levelRechargeId, int level)
    {
        this.levelRechargeId = level;
        Dictionary<int, int> rewardsDic = new Dictionary<int, int>();
        if (buyLevelLabel != null)
            buyLevelLabel.text = CTools.GetTextByStrID(90178005, TombOrderInfo.curLv, TombOrderInfo.curLv + level);

        if (TombOrderInfo.curLv + level > TombOrderInfo.maxLv)
        {
            m_iMoudlePlay.ShowNotice(90178006);
            buyLevelLabel.text = CTools.GetTextByStrID(90178005, TombOrderInfo.curLv, TombOrderInfo.maxLv);
        }

        // The target is curLv plus level, capped at maxLv, and j walks from curLv up to target -
        // 1. With curLv 5 and level 3 it reads infos[5] to infos[7]. With curLv 48, level 5 and
        // maxLv 50 it reads only infos[48] and infos[49].
        for (int i = (TombOrderInfo.curLv + level > TombOrderInfo.maxLv ? TombOrderInfo.maxLv : TombOrderInfo.curLv + level), j = TombOrderInfo.curLv; j < i; j++)
        {
            for (int k = 0; k < TombOrderInfo.infos[j].normalReward.Count; k++)
            {
                // Rewards are merged by item id. An item given 10 at each of two levels is shown
                // once as 20. Master rewards are added only when isMaster is true.
                if (rewardsDic.ContainsKey(TombOrderInfo.infos[j].normalReward[k].nItemDataID))
                {
                    rewardsDic[TombOrderInfo.infos[j].normalReward[k].nItemDataID] +=
                        TombOrderInfo.infos[j].normalReward[k].nNumber;
                }
                else
                {
                    rewardsDic.Add(TombOrderInfo.infos[j].normalReward[k].nItemDataID,
                        TombOrderInfo.infos[j].normalReward[k].nNumber);
                }
            }
            if (TombOrderInfo.isMaster)
            {
                for (int k = 0; k < TombOrderInfo.infos[j].masterReward.Count; k++)
                {
                    if (rewardsDic.ContainsKey(TombOrderInfo.infos[j].masterReward[k].nItemDataID))
                    {
                        rewardsDic[TombOrderInfo.infos[j].masterReward[k].nItemDataID] +=
                            TombOrderInfo.infos[j].masterReward[k].nNumber;
                    }
                    else
                    {
                        rewardsDic.Add(TombOrderInfo.infos[j].masterReward[k].nItemDataID,
                            TombOrderInfo.infos[j].masterReward[k].nNumber);
                    }
                }
            }
        }

        // The previous preview panels are removed through the logic before the list is replaced.
        // This keeps repeated clicks from stacking items in the table.
        if (showItemPanels != null && m_iLogic != null)
            ToolsForUI.ClearPanelList(ref showItemPanels, m_iLogic);
        showItemPanels = new List<UiCommonSmallItemPanel>();
        // Creates one small item panel per distinct item id under the reward table. The table is
        // then laid out again and the scroll view is reset to its start.
        foreach (int key in rewardsDic.Keys)
        {
            ItemNeed itemNeed = new ItemNeed(key, rewardsDic[key]);
            if (itemNeed != null)
            {
                GameObject commonItem = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", levelRewardTable.transform);
                var itemPanel = commonItem.GetComponent<UiCommonSmallItemPanel>();
                itemPanel.UiLogic = m_iLogic;
                itemPanel.SetData(itemNeed.aItemData, itemNeed.nNumber);
                itemPanel.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                showItemPanels.Add(itemPanel);
            }
        }
        levelRewardTable.Reposition();
        if (payLevelScrollView != null)
            payLevelScrollView.ResetPosition();
    }

    //点击购买按钮
    void OnClickBuyLevelEnterBtn(GameObject go)
    {
        // Sends the value stored by the last item click. It is 0 if no item was clicked since the
        // overlay was opened.
        m_iMoudlePlay.LogicWelfare.CTombOrderBuyLevelMsg2779(levelRechargeId, TombOrderType.PanelDouDi);
    }

    //点击每周签到按钮
    void OnClickWeeklyBtn(GameObject go)
    {
        List<int> nValues = new List<int>();
        nValues.Add(3);
        m_iMoudlePlay.LogicWelfare.Send_CGetRewardMsg20063(3, TombOrderType.PanelDouDi, nValues);
    }

    //点击赛季任务按钮
    void OnClickSeasonTaskBtn(GameObject go)
    {
        // Opens the season task overlay and fills only the items that have a matching entry in
        // seasonTaskInfos, so any extra items are left as they were.
        ToolsForUI.FastSetActive(seasonTaskObj.gameObject, true);
        seasonTaskObj.Init();
        if (seasonTaskItems != null)
        {
            for (int i = 0; i < seasonTaskItems.Length; i++)
            {
                if (TombOrderInfo.seasonTaskInfos != null && TombOrderInfo.seasonTaskInfos.Count > i)
                {
                    seasonTaskItems[i].UiLogic = m_iLogic;
                    seasonTaskItems[i].Init(TombOrderInfo.seasonTaskInfos[i]);
                }
            }
        }
    }

    //点击任务界面跳转按钮
    void OnGoToClick()
    {
    }

    //点击兑换界面中的子物品
    void OnSelectItem(TombOrderInfo.TombOrderItem info)
    {
        // Only updates the detail panel; currectSelectShopItem is not changed here.
        if (payInfoPanel != null) payInfoPanel.SetData(info);
    }

    void OnClickCloseSeasonTaskBtn(GameObject go)
    {
        ToolsForUI.FastSetActive(seasonTaskObj.gameObject, false);
    }

    void OnClickCloseBuyLevelBtn(GameObject go)
    {
        ToolsForUI.FastSetActive(payLevelObj.gameObject, false);
    }

    /// <summary>
    /// 点击等级界面
    /// </summary>
    void OnClickLevelPanel()
    {
        // A tap on a level cell stops the level list from being rebuilt on later refreshes.
        canRefreshLevelPanel = false;
    }

    //点击了返回按钮
    void OnClickBackBtn()
    {
        // Closes one overlay per press, the season task overlay first. Only when neither is open
        // does it unsubscribe itself and close the logic. If either overlay reference is null, it
        // closes straight away.
        if (seasonTaskObj != null && payLevelObj != null)
        {
            if (seasonTaskObj.gameObject.activeSelf)
            {
                ToolsForUI.FastSetActive(seasonTaskObj.gameObject, false);
            }
            else if (payLevelObj.gameObject.activeSelf)
            {
                ToolsForUI.FastSetActive(payLevelObj.gameObject, false);
            }
            else
            {
                if (m_iLogic != null)
                {
                    m_iLogic.EventBackLogic -= OnClickBackBtn;
                    m_iLogic.Close();
                }
            }
        }
        else
        {
            if (m_iLogic != null)
            {
                m_iLogic.EventBackLogic -= OnClickBackBtn;
                m_iLogic.Close();
            }
        }
    }
    #endregion

    //点击每日领取
    void ClickDayAward(GameObject go)
    {
        // Only sends the request. The markers change when the daily reward event calls
        // OnRefreshAwardState.
        m_iMoudlePlay.LogicWelfare.SendCTakeTombDailyReward2841(TombOrderType.PanelDouDi);
    }
}
