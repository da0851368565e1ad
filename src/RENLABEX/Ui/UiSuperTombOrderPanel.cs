/*
 * Runs a tabbed welfare board with three tabs: a level track with rewards, a task list and an
 * exchange shop, plus popups for buying levels and for season tasks. Init wires the button clicks,
 * subscribes to two LogicWelfare events and delays the first RefreshUi to the end of the frame.
 * Every view reads TombOrderInfo live from the play module. RefreshUi shows only the node that
 * matches curObj, which OnClickToggle changes, and rebuilds that tab's virtual list; the list
 * controls call the setup methods, which reuse queued cells or load a prefab. Every request and
 * item init passes TombOrderType.SupperType.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
  /// <summary>
  /// A board panel driven by the welfare logic: Init must run before any refresh, because every
  /// method reads m_iLogic, m_iMoudlePlay and TombOrderInfo.
  /// </summary>
  public class UiSuperTombOrderPanel : UiWelfareBoardBase
  {
    [SerializeField, Tooltip("Toggle")]
    private UiTombOrderTogglePanel[] TogglePanels;
    [SerializeField, Tooltip("倒斗令时间")]
    private UILabel timeLabel;
    [SerializeField, Tooltip("倒斗令等级节点")]
    private GameObject tombLevelObj;
    [SerializeField, Tooltip("等级")]
    private UILabel levelText;
    [SerializeField, Tooltip("经验条")]
    private UIProgressBar levelProgressBar;
    [SerializeField, Tooltip("经验条文字")]
    private UILabel levelProgressBarText;
    [SerializeField, Tooltip("已满级文字")]
    private UILabel levelMaxText;
    [SerializeField, Tooltip("倒斗令节点")]
    private GameObject tombObj;
    [SerializeField, Tooltip("等级无限列表")]
    private RENLABEXListControl levelListControl;
    [SerializeField, Tooltip("购买大师按钮")]
    private GameObject buyMasterBtn;
    [SerializeField, Tooltip("购买等级按钮")]
    private GameObject buyLevelBtn;
    [SerializeField, Tooltip("大师锁")]
    private GameObject masterLockObj;
    [SerializeField, Tooltip("按钮 Table")]
    private UITable tombBtnTable;
    [SerializeField, Tooltip("内容文字")]
    private UILabel tombContextText;
    [SerializeField, Tooltip("普通奖励")]
    private UiTombOrderLevelItem normalItem;
    [SerializeField, Tooltip("大师奖励 1")]
    private UiTombOrderLevelItem masterItem1;
    [SerializeField, Tooltip("大师奖励 2")]
    private UiTombOrderLevelItem masterItem2;
    [SerializeField, Tooltip("等级文字")]
    private UILabel specialLevelText;
    [SerializeField, Tooltip("任务节点")]
    private GameObject taskObj;
    [SerializeField, Tooltip("任务无限列表")]
    private RENLABEXListControl taskListControl;
    [SerializeField, Tooltip("每周签到按钮")]
    private GameObject weeklyBtn;
    [SerializeField, Tooltip("赛季挑战按钮")]
    private GameObject seasonTaskBtn;
    [SerializeField, Tooltip("经验上限")]
    private UILabel levelLimitLabel;
    [SerializeField, Tooltip("已签到")]
    private GameObject weeklyFinishObj;
    [SerializeField, Tooltip("任务结束时间")]
    private UILabel weekEndTimeLabel;
    [SerializeField, Tooltip("兑换节点")]
    private GameObject payObj;
    [SerializeField, Tooltip("兑换无限列表")]
    private RENLABEXListControl payListControl;
    [SerializeField, Tooltip("兑换详情界面")]
    private UiTombOrderExchangeInfoPanel payInfoPanel;
    [SerializeField, Tooltip("持有货币数量")]
    private UILabel moneyLabel;
    [SerializeField, Tooltip("赛季任务节点")]
    private UiTombOrderSeasonTaskPanel seasonTaskObj;
    [SerializeField, Tooltip("赛季任务 Item")]
    private UiTombOrderSeasonTaskItem[] seasonTaskItems;
    [SerializeField, Tooltip("关闭赛季任务")]
    private GameObject closeSeasonTask;
    [SerializeField, Tooltip("购买等级节点")]
    private UiTombOrderBuyLevelPanel payLevelObj;
    [SerializeField, Tooltip("购买等级按钮")]
    private UiTombOrderBuyLevelItem[] payLevelItems;
    [SerializeField, Tooltip("购买等级确认按钮")]
    private GameObject payLevelBtn;
    [SerializeField, Tooltip("奖品展示 Table")]
    private UITable levelRewardTable;
    [SerializeField, Tooltip("购买等级奖励文字")]
    private UILabel buyLevelLabel;
    [SerializeField, Tooltip("关闭购买等级")]
    private GameObject closeBuyLevel;
    [SerializeField, Tooltip("滑动节点")]
    private UIScrollView payLevelScrollView;
    [SerializeField, Tooltip("每日领取按钮")]
    private GameObject obj_GetBtn;
    [SerializeField, Tooltip("未领取背景")]
    private GameObject obj_Not;
    [SerializeField, Tooltip("已领取背景")]
    private GameObject obj_Done;
    /// <summary>
    /// Welfare logic given to Init; it is used to add and remove child panels and is handed to
    /// every child item.
    /// </summary>
    private UiWelfareLogic m_iLogic;
    /// <summary>
    /// Play module from CGameMaster, kept for sending requests, showing notices and for event
    /// subscription and removal.
    /// </summary>
    private CMoudlePlay m_iMoudlePlay;
    /// <summary>
    /// Value sent by the buy-level confirm button. OnClickBuyLevelBtn resets it to 0, so confirming
    /// before choosing an item sends 0.
    /// </summary>
    private int levelRechargeId;
    /// <summary>
    /// Node of the tab now shown; RefreshUi compares it against tombObj, taskObj and payObj to
    /// decide what to display.
    /// </summary>
    private GameObject curObj;
    /// <summary>
    /// Index of the last level cell set up by the list control.
    /// </summary>
    private int curIndex;
    /// <summary>
    /// Reward icons built for the buy-level preview; each new selection clears them through the
    /// logic before building fresh ones.
    /// </summary>
    private List<UiCommonSmallItemPanel> showItemPanels = new List<UiCommonSmallItemPanel>();
    /// <summary>
    /// While true, a refresh rebuilds the level list and scrolls it; a toggle click or a click on a
    /// level cell sets it false, so later data refreshes leave the list where the player scrolled.
    /// </summary>
    private bool canRefreshLevelPanel = true;
    private bool canRefreshTaskPanel = true;
    private bool canRefreshShopPanel = true;

    /// <summary>
    /// Read anew on each access, so after a data event every method sees the current info object;
    /// null means the data is missing.
    /// </summary>
    public TombOrderInfo TombOrderInfo => this.m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo;

    /// <summary>
    /// Leaves the panel without logic or handlers if iLogic is null, and closes the window if the
    /// order data is missing.
    /// </summary>
    public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
    {
      base.Init(iLogic, type);
      this.m_iLogic = iLogic;
      if (this.m_iLogic == null)
        return;
      this.m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
      if (this.TombOrderInfo == null)
      {
        BLog.E("至尊倒斗令数据不存在");
        this.m_iLogic.Close();
      }
      else
      {
        ToolsForUI.AddClickEvent(this.obj_GetBtn, new UIEventListener.VoidDelegate(this.ClickDayAward));
        ToolsForUI.AddClickEvent(this.buyMasterBtn, new UIEventListener.VoidDelegate(this.OnClickBuyMasterBtn));
        ToolsForUI.AddClickEvent(this.buyLevelBtn, new UIEventListener.VoidDelegate(this.OnClickBuyLevelBtn));
        ToolsForUI.AddClickEvent(this.weeklyBtn, new UIEventListener.VoidDelegate(this.OnClickWeeklyBtn));
        ToolsForUI.AddClickEvent(this.seasonTaskBtn, new UIEventListener.VoidDelegate(this.OnClickSeasonTaskBtn));
        ToolsForUI.AddClickEvent(this.payLevelBtn, new UIEventListener.VoidDelegate(this.OnClickBuyLevelEnterBtn));
        ToolsForUI.AddClickEvent(this.closeBuyLevel, new UIEventListener.VoidDelegate(this.OnClickCloseBuyLevelBtn));
        ToolsForUI.AddClickEvent(this.closeSeasonTask, new UIEventListener.VoidDelegate(this.OnClickCloseSeasonTaskBtn));
        this.InitUi();
        // Removing each handler before adding it keeps a repeated Init from subscribing RefreshUi
        // or OnRefreshAwardState twice.
        this.m_iMoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData -= new Action(this.RefreshUi);
        this.m_iMoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData += new Action(this.RefreshUi);
        this.m_iMoudlePlay.LogicWelfare.EventRefreshSuperTombOrderDataDailyReward -= new Action(this.OnRefreshAwardState);
        this.m_iMoudlePlay.LogicWelfare.EventRefreshSuperTombOrderDataDailyReward += new Action(this.OnRefreshAwardState);
        // The first full refresh waits for the end of the frame rather than running inside Init.
        this.StartCoroutine(this.RefreshUiWaitForEndOfFrame());
      }
    }

    /// <summary>
    /// Runs RefreshUi once after the current frame has finished rendering.
    /// </summary>
    private IEnumerator RefreshUiWaitForEndOfFrame()
    {
      yield return new WaitForEndOfFrame();
      this.RefreshUi();
      this.StopCoroutine(this.RefreshUiWaitForEndOfFrame());
    }

    /// <summary>
    /// Hands every cell of the three lists to ReleaseListObj so the logic removes them, then clears
    /// the two event subscriptions before the base release.
    /// </summary>
    public override void Release()
    {
      if (this.levelListControl != null)
        this.levelListControl.Release(new RENLABEXListControl.DelegateReleaseOne(this.ReleaseListObj));
      if (this.taskListControl != null)
        this.taskListControl.Release(new RENLABEXListControl.DelegateReleaseOne(this.ReleaseListObj));
      if (this.payListControl != null)
        this.payListControl.Release(new RENLABEXListControl.DelegateReleaseOne(this.ReleaseListObj));
      // Assigning null drops every handler of this event, not only RefreshUi.
      if (this.m_iMoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData != null)
        this.m_iMoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData = null;
      this.m_iMoudlePlay.LogicWelfare.EventRefreshSuperTombOrderDataDailyReward -= new Action(this.OnRefreshAwardState);
      base.Release();
    }

    /// <summary>
    /// An external refresh only updates the daily-reward backgrounds, not the tabs.
    /// </summary>
    public override void Refresh() => this.ChangeDayItem();

    /// <summary>
    /// Child list panels get their depths before the base class applies its own depth.
    /// </summary>
    public override void RefreshPanelDepth(int nDepth)
    {
      this.SetControlListPanelDepth(nDepth);
      base.RefreshPanelDepth(nDepth);
    }

    /// <summary>
    /// Puts the base class's panels above the given depth, one step apart: with a depth of 100 and
    /// three panels they get 110, 111 and 112.
    /// </summary>
    public void SetControlListPanelDepth(int _depth)
    {
      for (int index = 0; index < this.m_arrUIPanel.Length; ++index)
        this.m_arrUIPanel[index].depth = _depth + 10 + index;
    }

    /// <summary>
    /// Level tab body: rebuilds the level list while allowed, scrolls to the current level and
    /// updates the master-dependent text, buy button and lock.
    /// </summary>
    private void RefreshTombOrderUi()
    {
      if (this.levelListControl != null && this.canRefreshLevelPanel)
      {
        this.levelListControl.RefreshCellCount(this.TombOrderInfo.infos.Count, true);
        this.levelListControl.Refresh();
        // Converts the level to a zero-based cell index: level 5 scrolls to cell 4, and level 0
        // stays at cell 0 rather than going to -1.
        this.levelListControl.GotoIndex(this.TombOrderInfo.curLv == 0 ? this.TombOrderInfo.curLv : this.TombOrderInfo.curLv - 1);
      }
      // The button table is repositioned a frame later, after the active states below have been
      // applied.
      this.StartCoroutine(this.RefreshTombBtnTable());
      if (this.tombContextText != null)
        this.tombContextText.text = CTools.GetTextByStrID(this.TombOrderInfo.isMaster ? 90305079 : 90305078);
      ToolsForUI.FastSetActive(this.buyMasterBtn, !this.TombOrderInfo.isMaster);
      ToolsForUI.FastSetActive(this.masterLockObj, !this.TombOrderInfo.isMaster);
      // Called again here so the special reward box follows the cells the list has just laid out.
      this.RefreshSpecialUi();
    }

    /// <summary>
    /// Waits for the end of the frame, then forces the table to lay out its children again.
    /// </summary>
    private IEnumerator RefreshTombBtnTable()
    {
      yield return new WaitForEndOfFrame();
      if (this.tombBtnTable != null)
      {
        this.tombBtnTable.repositionNow = true;
        this.tombBtnTable.Reposition();
      }
      this.StopCoroutine(this.RefreshTombBtnTable());
    }

    /// <summary>
    /// Shared header for the level and task tabs: the bar and its text show below maxLv, and the
    /// max-level text shows at or above it.
    /// </summary>
    private void RefreshLevelUi()
    {
      if (this.levelText != null)
        this.levelText.text = this.TombOrderInfo.curLv.ToString();
      if (this.levelProgressBar != null)
        this.levelProgressBar.value = (float) this.TombOrderInfo.curExp / (float) this.TombOrderInfo.maxExp;
      if (this.levelProgressBarText != null)
        this.levelProgressBarText.text = this.TombOrderInfo.curExp.ToString() + "/" + this.TombOrderInfo.maxExp.ToString();
      if (this.levelMaxText != null)
        this.levelMaxText.text = CTools.GetTextByStrID(90980144);
      // Unlike the label updates above, these three lines use the objects without a null check.
      ToolsForUI.FastSetActive(this.levelProgressBar.gameObject, this.TombOrderInfo.curLv < this.TombOrderInfo.maxLv);
      ToolsForUI.FastSetActive(this.levelProgressBarText.gameObject, this.TombOrderInfo.curLv < this.TombOrderInfo.maxLv);
      ToolsForUI.FastSetActive(this.levelMaxText.gameObject, this.TombOrderInfo.curLv >= this.TombOrderInfo.maxLv);
    }

    /// <summary>
    /// Shop tab: sets up the info panel with the first shop entry, rebuilds the list while allowed,
    /// then shows the stored selection. shopInfos must not be empty, since index 0 is read on every
    /// path.
    /// </summary>
    private void RefreshShopUi()
    {
      if (this.payInfoPanel != null)
      {
        this.payInfoPanel.UiLogic = this.m_iLogic;
        this.payInfoPanel.Init(this.TombOrderInfo.shopInfos[0], TombOrderType.SupperType);
      }
      if (this.payListControl != null)
      {
        if (this.canRefreshShopPanel)
        {
          this.payListControl.RefreshCellCount(this.TombOrderInfo.shopInfos.Count, true);
          this.payListControl.Refresh();
          this.payListControl.GotoIndex(0);
        }
        // The first entry whose id equals curSuperSelectShopItem is shown and the method returns.
        // If none matches, or there is no list control, the first entry is shown.
        for (int index = 0; index < this.TombOrderInfo.shopInfos.Count; ++index)
        {
          if (this.TombOrderInfo.shopInfos[index].Data.iId == this.m_iMoudlePlay.LogicWelfare.curSuperSelectShopItem)
          {
            this.OnSelectItem(this.TombOrderInfo.shopInfos[index]);
            return;
          }
        }
      }
      this.OnSelectItem(this.TombOrderInfo.shopInfos[0]);
    }

    /// <summary>
    /// Task tab: rebuilds the task list while allowed, fills the weekly exp label from the current
    /// and limit values, and shows either the done marker or the weekly button.
    /// </summary>
    private void RefreshTaskUi()
    {
      if (this.taskListControl != null && this.canRefreshTaskPanel)
      {
        this.taskListControl.RefreshCellCount(this.TombOrderInfo.taskInfos.Count, true);
        this.taskListControl.Refresh();
        this.taskListControl.GotoIndex(0);
      }
      if (this.levelLimitLabel != null)
        this.levelLimitLabel.text = CTools.GetTextByStrID(90178008, this.TombOrderInfo.curWeekExp, this.TombOrderInfo.Exp_limit);
      if (this.TombOrderInfo.weekRewardStatus)
      {
        ToolsForUI.FastSetActive(this.weeklyFinishObj, true);
        ToolsForUI.FastSetActive(this.weeklyBtn, false);
      }
      else
      {
        ToolsForUI.FastSetActive(this.weeklyFinishObj, false);
        ToolsForUI.FastSetActive(this.weeklyBtn, true);
      }
    }

    /// <summary>
    /// One-time setup run from Init: makes the first shop item the selection, fills the time
    /// labels, wires the toggles with the first one on, resets the refresh flags and installs the
    /// cell setup callbacks.
    /// </summary>
    private void InitUi()
    {
      this.seasonTaskObj.UiLogic = this.m_iLogic;
      this.payLevelObj.UiLogic = this.m_iLogic;
      this.m_iMoudlePlay.LogicWelfare.curSuperSelectShopItem = this.TombOrderInfo.shopInfos[0].Data.iId;
      if (this.timeLabel != null)
      {
        // Start and end times are millisecond values that are converted and then formatted into
        // the text that des points to.
        DateTime dateTime1 = CTools.ConvertIntMsDateTime(this.TombOrderInfo.startTime);
        DateTime dateTime2 = CTools.ConvertIntMsDateTime(this.TombOrderInfo.endTime);
        this.timeLabel.text = CTools.GetTextByStrID(this.TombOrderInfo.des, dateTime1.ToString("yyyy.MM.dd HH:mm"), dateTime2.ToString("yyyy.MM.dd HH:mm"));
      }
      // This block checks timeLabel but writes to weekEndTimeLabel.
      if (this.timeLabel != null)
      {
        DateTime dateTime = CTools.ConvertIntMsDateTime(this.TombOrderInfo.weekEndTime);
        this.weekEndTimeLabel.text = dateTime.ToString("yyyy-MM-dd HH:mm");
      }
      if (this.TogglePanels != null)
      {
        for (int index = 0; index < this.TogglePanels.Length; ++index)
        {
          this.TogglePanels[index].UiLogic = this.m_iLogic;
          this.TogglePanels[index].Init();
          this.TogglePanels[index].OnClick = new Action<GameObject>(this.OnClickToggle);
          if (index == 0)
            this.TogglePanels[index].Toggle.Set(true);
        }
        // The first toggle's node becomes the default tab that RefreshUi shows.
        this.curObj = this.TogglePanels[0].obj;
      }
      // Each flag starts true, so the first visit to a tab builds its list.
      this.canRefreshLevelPanel = true;
      this.canRefreshTaskPanel = true;
      this.canRefreshShopPanel = true;
      if (this.levelListControl != null)
        this.levelListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.TombOrderLevelSetupObj);
      if (this.taskListControl != null)
        this.taskListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.TombOrderTaskSetupObj);
      if (this.payListControl != null)
        this.payListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.TombOrderExchangeSetupObj);
      this.ChangeDayItem();
    }

    /// <summary>
    /// Release callback for the list controls: each cell object is removed through the logic that
    /// created it.
    /// </summary>
    private void ReleaseListObj(GameObject obj) => this.m_iLogic.RemovePanel(obj);

    /// <summary>
    /// Only sends the request; the backgrounds change when ChangeDayItem runs again, from Refresh
    /// or the daily-reward event.
    /// </summary>
    private void ClickDayAward(GameObject go) => this.m_iMoudlePlay.LogicWelfare.SendCTakeTombDailyReward2841(TombOrderType.SupperType);

    /// <summary>
    /// Cell factory for the level list: it reuses a queued cell or loads the level prefab under the
    /// list, then initialises the cell with infos[nIndex]. nIndex must be within infos.
    /// </summary>
    private GameObject TombOrderLevelSetupObj(int nIndex)
    {
      GameObject gameObject = null;
      if (this.levelListControl != null && this.levelListControl.CellQueue.Count > 0)
        gameObject = this.levelListControl.CellQueue.Dequeue();
      if (gameObject == null)
        gameObject = this.m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvertedBucketLlistModel.prefab", this.levelListControl.transform);
      if (gameObject != null)
      {
        UiTombOrderLevelPanel component = gameObject.GetComponent<UiTombOrderLevelPanel>();
        component.UiLogic = this.m_iLogic;
        component.Init(this.TombOrderInfo.infos[nIndex], TombOrderType.SupperType);
        // A click on this cell stops later refreshes from rebuilding and scrolling the level list.
        component.EventClickLevelPanel = new Action(this.OnClickLevelPanel);
      }
      this.curIndex = nIndex;
      // Each time a cell is set up, the special reward box is worked out again, so it follows
      // scrolling.
      this.RefreshSpecialUi();
      return gameObject;
    }

    /// <summary>
    /// Cell factory for the task list; it reuses a queued cell or loads the task prefab and
    /// initialises it with taskInfos[nIndex].
    /// </summary>
    private GameObject TombOrderTaskSetupObj(int nIndex)
    {
      GameObject gameObject = null;
      if (this.taskListControl != null && this.taskListControl.CellQueue.Count > 0)
        gameObject = this.taskListControl.CellQueue.Dequeue();
      if (gameObject == null)
        gameObject = this.m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_TasklistModel.prefab", this.taskListControl.transform);
      if (gameObject != null)
      {
        UiTombOrderTaskPanel component = gameObject.GetComponent<UiTombOrderTaskPanel>();
        component.UiLogic = this.m_iLogic;
        component.Init(this.TombOrderInfo.taskInfos[nIndex], TombOrderType.SupperType);
        component.OnClickGoTo = new Action(this.OnGoToClick);
      }
      return gameObject;
    }

    /// <summary>
    /// Cell factory for the shop list; it reuses a queued cell or loads the exchange prefab, and a
    /// click on a cell shows that item in the info panel.
    /// </summary>
    private GameObject TombOrderExchangeSetupObj(int nIndex)
    {
      GameObject gameObject = null;
      if (this.payListControl != null && this.payListControl.CellQueue.Count > 0)
        gameObject = this.payListControl.CellQueue.Dequeue();
      if (gameObject == null)
        gameObject = this.m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_ExchangeitemModel.prefab", this.payListControl.transform);
      if (gameObject != null)
      {
        UiTombOrderExchangeItem component = gameObject.GetComponent<UiTombOrderExchangeItem>();
        component.UiLogic = this.m_iLogic;
        component.Init(this.TombOrderInfo.shopInfos[nIndex], TombOrderType.SupperType);
        component.OnItemClick = new Action<TombOrderInfo.TombOrderItem>(this.OnSelectItem);
      }
      return gameObject;
    }

    /// <summary>
    /// Takes the level of the last cell in use and walks up to the next special level, then shows
    /// that level's rewards. It does nothing while no cell is in use.
    /// </summary>
    private void RefreshSpecialUi()
    {
      UiTombOrderLevelPanel component = null;
      if (this.levelListControl.LtUsed != null && this.levelListControl.LtUsed.Count > 0)
        component = this.levelListControl.LtUsed[this.levelListControl.LtUsed.Count - 1].GetComponent<UiTombOrderLevelPanel>();
      if (component != null)
      {
        int level = component.levelInfo.Data.Level;
        // The walk stops at Count - 1 even when no special level is found. With 30 keys, a start
        // at 25 and the next special at 27, it ends at 27; with no special after 25 it ends at 29.
        while (level < this.TombOrderInfo.infosDic.Keys.Count - 1 && !this.TombOrderInfo.infosDic[level].isSpecial)
          ++level;
        this.RefreshData(this.TombOrderInfo.infosDic[level]);
      }
    }

    /// <summary>
    /// Fills the special reward box with the level label, the first normal reward and up to two
    /// master rewards, plus the claimed markers. A null info leaves the box unchanged.
    /// </summary>
    private void RefreshData(TombOrderInfo.TombOrderLevel info)
    {
      if (info == null)
        return;
      if (this.specialLevelText != null)
        this.specialLevelText.text = CTools.GetTextByStrID(90177993, info.Data.Level);
      // Each reward slot is hidden when its reward list does not have enough entries; slot two
      // needs at least two master rewards.
      if (this.normalItem != null)
      {
        if (info.normalReward != null && info.normalReward.Count > 0)
        {
          ToolsForUI.FastSetActive(this.normalItem.gameObject, true);
          this.normalItem.UiLogic = this.m_iLogic;
          this.normalItem.SetData(info.normalReward[0].aItemData, info.normalReward[0].nNumber);
          this.normalItem.AddClickEvent(this.m_iLogic.MoudlePlay);
          // The special effect is switched per entry of specialIds: a match turns it on and ends the
          // walk, and a non-match turns it off, so any match decides. When specialIds is empty the effect
          // keeps its previous state.
          for (int index = 0; index < info.specialIds.Count; ++index)
          {
            if (info.normalReward[0].nItemDataID == info.specialIds[index])
            {
              if (this.normalItem.special != null)
              {
                this.normalItem.special.UiLogic = this.m_iLogic;
                this.normalItem.special.SetEffectIdAndParent(this.GetQualityEffect(info.normalReward[0].aItemData.quality));
                ToolsForUI.FastSetActive(this.normalItem.special.gameObject, true);
              }
              break;
            }
            else
              ToolsForUI.FastSetActive(this.normalItem.special.gameObject, false);
          }
        }
        else
          ToolsForUI.FastSetActive(this.normalItem.gameObject, false);
      }
      // Same special-effect walk as the normal slot, against the first master reward.
      if (this.masterItem1 != null)
      {
        if (info.masterReward != null && info.masterReward.Count > 0)
        {
          ToolsForUI.FastSetActive(this.masterItem1.gameObject, true);
          this.masterItem1.UiLogic = this.m_iLogic;
          this.masterItem1.SetData(info.masterReward[0].aItemData, info.masterReward[0].nNumber);
          this.masterItem1.AddClickEvent(this.m_iLogic.MoudlePlay);
          for (int index = 0; index < info.specialIds.Count; ++index)
          {
            if (info.masterReward[0].nItemDataID == info.specialIds[index])
            {
              if (this.masterItem1.special != null)
              {
                this.masterItem1.special.UiLogic = this.m_iLogic;
                this.masterItem1.special.SetEffectIdAndParent(this.GetQualityEffect(info.masterReward[0].aItemData.quality));
                ToolsForUI.FastSetActive(this.masterItem1.special.gameObject, true);
              }
              break;
            }
            else
              ToolsForUI.FastSetActive(this.masterItem1.special.gameObject, false);
          }
        }
        else
          ToolsForUI.FastSetActive(this.masterItem1.gameObject, false);
      }
      // Same walk against the second master reward.
      if (this.masterItem2 != null)
      {
        if (info.masterReward != null && info.masterReward.Count > 1)
        {
          ToolsForUI.FastSetActive(this.masterItem2.gameObject, true);
          this.masterItem2.UiLogic = this.m_iLogic;
          this.masterItem2.SetData(info.masterReward[1].aItemData, info.masterReward[1].nNumber);
          this.masterItem2.AddClickEvent(this.m_iLogic.MoudlePlay);
          for (int index = 0; index < info.specialIds.Count; ++index)
          {
            if (info.masterReward[1].nItemDataID == info.specialIds[index])
            {
              if (this.masterItem2.special != null)
              {
                this.masterItem2.special.UiLogic = this.m_iLogic;
                this.masterItem2.special.SetEffectIdAndParent(this.GetQualityEffect(info.masterReward[1].aItemData.quality));
                ToolsForUI.FastSetActive(this.masterItem2.special.gameObject, true);
              }
              break;
            }
            else
              ToolsForUI.FastSetActive(this.masterItem2.special.gameObject, false);
          }
        }
        else
          ToolsForUI.FastSetActive(this.masterItem2.gameObject, false);
      }
      // Claimed markers show only for unlocked levels. Both master slots share masterStatus, and
      // locked levels hide all three markers.
      if (info.isUnLock)
      {
        ToolsForUI.FastSetActive(this.normalItem.yiLingQu, info.normalStatus);
        ToolsForUI.FastSetActive(this.masterItem1.yiLingQu, info.masterStatus);
        ToolsForUI.FastSetActive(this.masterItem2.yiLingQu, info.masterStatus);
      }
      else
      {
        ToolsForUI.FastSetActive(this.normalItem.yiLingQu, false);
        ToolsForUI.FastSetActive(this.masterItem1.yiLingQu, false);
        ToolsForUI.FastSetActive(this.masterItem2.yiLingQu, false);
      }
    }

    /// <summary>
    /// Hides every tab node, updates the coin count, then shows the node that equals curObj. The
    /// level header shows on the level and task tabs but not on the shop tab, and both popups are
    /// always closed afterwards.
    /// </summary>
    private void RefreshUi()
    {
      ToolsForUI.FastSetActive(this.tombObj, false);
      ToolsForUI.FastSetActive(this.taskObj, false);
      ToolsForUI.FastSetActive(this.payObj, false);
      ToolsForUI.FastSetActive(this.tombLevelObj, false);
      if (this.moneyLabel != null)
        this.moneyLabel.text = this.m_iMoudlePlay.RoleInfo.TombOrderCoin.ToString();
      // If curObj matches none of the three nodes, every tab stays hidden.
      if (this.curObj == this.tombObj)
      {
        ToolsForUI.FastSetActive(this.tombObj, true);
        ToolsForUI.FastSetActive(this.tombLevelObj, true);
        this.RefreshLevelUi();
        this.RefreshTombOrderUi();
      }
      else if (this.curObj == this.taskObj)
      {
        ToolsForUI.FastSetActive(this.taskObj, true);
        ToolsForUI.FastSetActive(this.tombLevelObj, true);
        this.RefreshLevelUi();
        this.RefreshTaskUi();
      }
      else if (this.curObj == this.payObj)
      {
        ToolsForUI.FastSetActive(this.payObj, true);
        this.RefreshShopUi();
      }
      ToolsForUI.FastSetActive(this.seasonTaskObj.gameObject, false);
      ToolsForUI.FastSetActive(this.payLevelObj.gameObject, false);
    }

    /// <summary>
    /// Maps quality 5 to 8 to an effect id for special rewards; any other quality returns -1.
    /// </summary>
    private int GetQualityEffect(int qualityEnum)
    {
      int qualityEffect = -1;
      switch (qualityEnum)
      {
        case 5:
          qualityEffect = 91100993;
          break;
        case 6:
          qualityEffect = 91100994;
          break;
        case 7:
          qualityEffect = 91101621;
          break;
        case 8:
          qualityEffect = 91101622;
          break;
      }
      return qualityEffect;
    }

    /// <summary>
    /// Handler for the daily-reward event; it redraws only the two daily backgrounds.
    /// </summary>
    private void OnRefreshAwardState() => this.ChangeDayItem();

    /// <summary>
    /// Keeps the level list from being rebuilt again after the player clicks a level cell.
    /// </summary>
    private void OnClickLevelPanel() => this.canRefreshLevelPanel = false;

    /// <summary>
    /// Sends the master purchase request for this order type; the panel itself does not change
    /// here.
    /// </summary>
    private void OnClickBuyMasterBtn(GameObject go) => this.m_iLogic.MoudlePlay.LogicWelfare.ReqTombOrderRewardWindos(TombOrderType.SupperType);

    /// <summary>
    /// Opens the buy-level popup and sets up one item for each recharge entry. Items beyond the
    /// entry count are left as they are, and the first item is given SetData(true).
    /// </summary>
    private void OnClickBuyLevelBtn(GameObject go)
    {
      this.levelRechargeId = 0;
      ToolsForUI.FastSetActive(this.payLevelObj.gameObject, true);
      this.payLevelObj.Init();
      if (this.payLevelItems == null)
        return;
      for (int index = 0; index < this.payLevelItems.Length; ++index)
      {
        if (this.TombOrderInfo.levelRechargeInfos != null && this.TombOrderInfo.levelRechargeInfos.Count > index)
        {
          this.payLevelItems[index].UiLogic = this.m_iLogic;
          this.payLevelItems[index].Init(this.TombOrderInfo.levelRechargeInfos[index]);
          this.payLevelItems[index].OnClick = new Action<int, int>(this.OnClickPayLevelItem);
          if (index == 0)
            this.payLevelItems[index].SetData(true);
        }
      }
    }

    /// <summary>
    /// Builds the reward preview for buying `level` levels. With curLv 10, level 5 and maxLv 12, it
    /// shows a notice, labels 10 to 12 and adds up the rewards of infos[10] and infos[11].
    /// </summary>
    private void OnClickPayLevelItem(int levelRechargeId, int level)
    {
      // The second argument, not the first, is stored, and it is the value the confirm button
      // sends.
      this.levelRechargeId = level;
      Dictionary<int, int> dictionary = new Dictionary<int, int>();
      if (this.buyLevelLabel != null)
        this.buyLevelLabel.text = CTools.GetTextByStrID(90178005, this.TombOrderInfo.curLv, this.TombOrderInfo.curLv + level);
      // When the target is past the cap, a notice is shown and the label is rewritten with maxLv
      // as the end.
      if (this.TombOrderInfo.curLv + level > this.TombOrderInfo.maxLv)
      {
        this.m_iMoudlePlay.ShowNotice(90178006);
        this.buyLevelLabel.text = CTools.GetTextByStrID(90178005, this.TombOrderInfo.curLv, this.TombOrderInfo.maxLv);
      }
      int targetLv = this.TombOrderInfo.curLv + level <= this.TombOrderInfo.maxLv ? this.TombOrderInfo.curLv + level : this.TombOrderInfo.maxLv;
      // Levels are used as list indexes into infos. Amounts with the same item id are added
      // together, so two levels each giving 10 of one item show 20.
      for (int curLv = this.TombOrderInfo.curLv; curLv < targetLv; ++curLv)
      {
        for (int index = 0; index < this.TombOrderInfo.infos[curLv].normalReward.Count; ++index)
        {
          if (dictionary.ContainsKey(this.TombOrderInfo.infos[curLv].normalReward[index].nItemDataID))
            dictionary[this.TombOrderInfo.infos[curLv].normalReward[index].nItemDataID] += this.TombOrderInfo.infos[curLv].normalReward[index].nNumber;
          else
            dictionary.Add(this.TombOrderInfo.infos[curLv].normalReward[index].nItemDataID, this.TombOrderInfo.infos[curLv].normalReward[index].nNumber);
        }
        // Master rewards count only if the player already has master status.
        if (this.TombOrderInfo.isMaster)
        {
          for (int index = 0; index < this.TombOrderInfo.infos[curLv].masterReward.Count; ++index)
          {
            if (dictionary.ContainsKey(this.TombOrderInfo.infos[curLv].masterReward[index].nItemDataID))
              dictionary[this.TombOrderInfo.infos[curLv].masterReward[index].nItemDataID] += this.TombOrderInfo.infos[curLv].masterReward[index].nNumber;
            else
              dictionary.Add(this.TombOrderInfo.infos[curLv].masterReward[index].nItemDataID, this.TombOrderInfo.infos[curLv].masterReward[index].nNumber);
          }
        }
      }
      // Clears the icons from the previous selection before new ones are added to the reward
      // table.
      if (this.showItemPanels != null && this.m_iLogic != null)
        ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref this.showItemPanels, this.m_iLogic);
      this.showItemPanels = new List<UiCommonSmallItemPanel>();
      foreach (int key in dictionary.Keys)
      {
        ItemNeed itemNeed = new ItemNeed(key, dictionary[key]);
        if (itemNeed != null)
        {
          GameObject gameObject = this.m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", this.levelRewardTable.transform);
          UiCommonSmallItemPanel component = gameObject.GetComponent<UiCommonSmallItemPanel>();
          component.UiLogic = this.m_iLogic;
          component.SetData(itemNeed.aItemData, itemNeed.nNumber);
          component.AddClickEvent(this.m_iLogic.MoudlePlay);
          this.showItemPanels.Add(component);
        }
      }
      // Lays out the new icons and scrolls the popup back to its start.
      this.levelRewardTable.Reposition();
      if (this.payLevelScrollView != null)
        this.payLevelScrollView.ResetPosition();
    }

    /// <summary>
    /// Sends the stored value; it is 0 until an item is chosen after the popup opens.
    /// </summary>
    private void OnClickBuyLevelEnterBtn(GameObject go) => this.m_iMoudlePlay.LogicWelfare.CTombOrderBuyLevelMsg2779(this.levelRechargeId, TombOrderType.SupperType);

    private void OnClickCloseSeasonTaskBtn(GameObject go) => ToolsForUI.FastSetActive(this.seasonTaskObj.gameObject, false);

    private void OnClickCloseBuyLevelBtn(GameObject go) => ToolsForUI.FastSetActive(this.payLevelObj.gameObject, false);

    /// <summary>
    /// Opens the season task popup and fills each item that has a matching season task entry; items
    /// beyond the entry count are left untouched.
    /// </summary>
    private void OnClickSeasonTaskBtn(GameObject go)
    {
      ToolsForUI.FastSetActive(this.seasonTaskObj.gameObject, true);
      this.seasonTaskObj.Init();
      if (this.seasonTaskItems == null)
        return;
      for (int index = 0; index < this.seasonTaskItems.Length; ++index)
      {
        if (this.TombOrderInfo.seasonTaskInfos != null && this.TombOrderInfo.seasonTaskInfos.Count > index)
        {
          this.seasonTaskItems[index].UiLogic = this.m_iLogic;
          this.seasonTaskItems[index].Init(this.TombOrderInfo.seasonTaskInfos[index]);
        }
      }
    }

    /// <summary>
    /// The same constant is passed as the first argument and as the only id in the list.
    /// </summary>
    private void OnClickWeeklyBtn(GameObject go)
    {
      List<int> taskIds = new List<int>();
      taskIds.Add(3);
      this.m_iMoudlePlay.LogicWelfare.Send_CGetRewardMsg20063(3, TombOrderType.SupperType, taskIds);
    }

    private void OnGoToClick()
    {
    }

    /// <summary>
    /// Shows the chosen shop item in the info panel; without a panel nothing happens.
    /// </summary>
    private void OnSelectItem(TombOrderInfo.TombOrderItem info)
    {
      if (!(this.payInfoPanel != null))
        return;
      this.payInfoPanel.SetData(info);
    }

    /// <summary>
    /// IsHaveDailyReward true shows the unclaimed background, and false shows the claimed one;
    /// exactly one of the two is active.
    /// </summary>
    private void ChangeDayItem()
    {
      CTools.SetActive(this.obj_Not, this.TombOrderInfo.IsHaveDailyReward);
      CTools.SetActive(this.obj_Done, !this.TombOrderInfo.IsHaveDailyReward);
    }

    /// <summary>
    /// Switches tabs and refreshes first, so the first visit to a tab still builds its list; the
    /// chosen tab's flag is then cleared, so later data refreshes keep that list as it is.
    /// </summary>
    private void OnClickToggle(GameObject obj)
    {
      this.curObj = obj;
      this.RefreshUi();
      if (this.curObj == this.tombObj)
        this.canRefreshLevelPanel = false;
      if (this.curObj == this.taskObj)
        this.canRefreshTaskPanel = false;
      if (!(this.curObj == this.payObj))
        return;
      this.canRefreshShopPanel = false;
    }
  }
}
