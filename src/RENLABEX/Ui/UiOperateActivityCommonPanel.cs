/*
 * Shows one operation activity as a tabbed panel: a tab for each group in
 * theInfo.dic_theActivityLabIds, a scrolling table with one item panel per entry of the selected
 * tab, an activity countdown, a daily-reward notice, and, for some activity types, a shop refresh
 * area or a points total. Init must run first. It sets up the tabs, builds the list and subscribes
 * to two LogicOperateActivity events, and those events later drive SetTheListPanelShow and
 * RefresTheActivities. Tab index i always maps to dictionary key i + 1, and CurSelectType holds
 * the 0-based index. Update ticks the activity countdown, while m_timer ticks the shop refresh
 * countdown. RestThePanel and Release stop the timer and drop the subscriptions, and Release also
 * destroys the item panels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiOperateActivityCommonPanel: UiOperaActivityPanelBase
    {
        /// <summary>
        /// Widgets of one tab. rootObj is hidden for tabs that have no group, both labels receive
        /// the same group name, and redpoint follows the group's nRedPointCount.
        /// </summary>
        [Serializable]
        public class CUIToggle
        {
            [Header("显隐控制")]
            public GameObject rootObj;
            [Header("toggle")]
            public UIToggle thistoggle;
            [Header("显示的文字")]
            public UILabel togglename;
            [Header("显示的文字2")]
            public UILabel togglename2;
            [Header("红点")]
            public GameObject redpoint;
        }
        [SerializeField]
        [Header("页签组")]
        CUIToggle[] arrUiTypeToggle;

        [SerializeField]
        [Header("界面模板挂点")]
        UITable thePanel_ts;

        [SerializeField]
        [Header("界面的UIScrollView")]
        UIScrollView the_UIScrollView;

        [SerializeField]
        [Header("标题图片")]
        UITexture theTTexture_des;

        [SerializeField]
        [Header("说明文字节点")]
        GameObject TextDesRoot;

        [SerializeField]
        [Header("说明文字")]
        UILabel TextDesLabel;


        [SerializeField]
        [Header("人物图")]
        UITexture theTTexture_role;

        [SerializeField]
        [Header("活动倒计时")]
        UILabel theTimeCounts;

        [SerializeField]
        [Header("每日奖励显示")]
        GameObject theGetReward_Notice;
        [SerializeField]
        [Header("每日奖励显示——已领取")]
        GameObject theGetReward_Notice_haveGet;
        [SerializeField]
        [Header("活动商店需要显示的部分")]
        GameObject theShopShow;
        [SerializeField]
        [Tooltip("活动商店刷新倒计时")]
        UILabel theShopTimeCounts;
        [SerializeField]
        [Tooltip("活动商店手动刷新消耗Label")]
        UILabel theShopRefreshCostLable;
        [SerializeField]
        [Tooltip("活动商店手动刷新消耗Sprite")]
        UISprite theShopRefreshCostSprite;
        [SerializeField]
        [Tooltip("活动商店手动刷新按键")]
        GameObject theShopRefreshBtn;

        [SerializeField]
        [Header("大活动总积分需要显示的部分")]
        GameObject theRechargePointShow;
        [SerializeField]
        [Tooltip("大活动积分数")]
        UILabel theRechargePoints;

        /// <summary>
        /// Holds the panels built for normal tabs; AddPanelList fills it and ReleaseTheList empties
        /// it.
        /// </summary>
        private List<UiOperaActivityCommonItemPanel> allTheItemPanels = new List<UiOperaActivityCommonItemPanel>();

        /// <summary>
        /// Starts null and is only handed by ref to AddPanelList, so code reading it checks for
        /// null first.
        /// </summary>
        private List<UiOperaActivityExChangeItemPanel> allExchangeItemPanel;



        /// <summary>
        /// isFinish is written through ref by GetTheTimeLeftBetweenTwoPoint and is true once aNow
        /// has reached aEnd.
        /// </summary>
        bool isFinish = false;
        /// <summary>
        /// Gates Update: set only when Init shows a countdown that has not yet finished, and
        /// cleared when it finishes.
        /// </summary>
        bool bstarttick = false;
        DateTime aNow;
        /// <summary>
        /// Fixed at Init as server time plus activityLeftTime; only aNow moves afterwards.
        /// </summary>
        DateTime aEnd;
        /// <summary>
        /// Seconds left until Update next redraws the countdown.
        /// </summary>
        float timeSpace =1f;

        /// <summary>
        /// Drives only the shop refresh countdown in OnShopTimeRefresh.
        /// </summary>
        TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

        public override void Init(UiOperateActivityLogic iLogic, int _theActivityID)
        {
            UiLogic = iLogic;
            base.Init(iLogic, _theActivityID);

            if (the_UIScrollView != null)
            {
                // Puts the scroll view's panel two depth levels above the window; SetWindowDepth
                // keeps the same offset when the window depth changes.
                the_UIScrollView.panel.depth = (iLogic as BomberUiLogicBase).WindowDepth + 2;
            }
            if (arrUiTypeToggle != null)
            {
                // Number of tab groups. For example, with 3 groups and 5 toggles, toggles 0 to 2
                // are shown and read keys 1 to 3, and the second loop hides toggles 3 and 4.
                int iConut = theInfo.dic_theActivityLabIds.Count;
                for (int i = 0; i < arrUiTypeToggle.Length; ++i)
                {
                    if (arrUiTypeToggle[i] != null && iConut > i)
                    {
                        ToolsForUI.FastSetActive(arrUiTypeToggle[i].rootObj, true);
                        ToolsForUI.AddClickEvent(arrUiTypeToggle[i].thistoggle.gameObject, ClickType);
                        //设置页签名
                        if (arrUiTypeToggle[i].togglename != null && arrUiTypeToggle[i].togglename2 != null && theInfo.dic_theActivityLabIds.ContainsKey(i+1) && theInfo.dic_theActivityLabIds[i + 1].ltLabInfo.Count > 0 && theInfo.dic_theActivityLabIds[i + 1].ltLabInfo[0].ThesmalLibData != null && theInfo.dic_theActivityLabIds[i + 1].ltLabInfo[0].ThesmalLibData.cUIType != null)
                        {
                            arrUiTypeToggle[i].togglename.text = theInfo.dic_theActivityLabIds[i + 1].ltLabInfo[0].ThesmalLibData.cUIType.sName;
                            arrUiTypeToggle[i].togglename2.text = theInfo.dic_theActivityLabIds[i + 1].ltLabInfo[0].ThesmalLibData.cUIType.sName;
                        }
                        // The first tab starts selected, matching CurSelectType 0.
                        if (i == 0)
                        {
                            arrUiTypeToggle[i].thistoggle.value = true;
                        }
                    }
                }

                for (int i = iConut; i < arrUiTypeToggle.Length; ++i)
                {
                    if (arrUiTypeToggle[i] != null)
                    {
                        ToolsForUI.FastSetActive(arrUiTypeToggle[i].rootObj, false);
                    }
                }
            }
            // Builds the list for the current tab, then the shop area and the points area, all
            // from the same theInfo.
            SetTheListPanelShow();
            SetAvtivityShopShow();
            SetRechargePointShow();

            if (theTTexture_role != null)
            {
                DownLoadTheTexture(theTTexture_role, theInfo.TheBgUrl, false);
            }
            
            // A detail_text of "0" is treated as no description, so the title texture is shown in
            // place of the text node.
            if (AData<TheOperateAcivityData>.Dict.ContainsKey(theInfo.ActivityDataID))
            {
                if (AData<TheOperateAcivityData>.Dict[theInfo.ActivityDataID].detail_text == "0")
                {
                    // 无说明文字
                    ToolsForUI.FastSetActive(TextDesRoot, false);
                    ToolsForUI.FastSetActive(theTTexture_des, true);
                    if (theTTexture_des != null)
                    {
                        DownLoadTheTexture(theTTexture_des, theInfo.TheBg_title_Url, false);
                    }
                }
                else
                {
                    //有说明文字
                    ToolsForUI.FastSetActive(theTTexture_des, false);
                    ToolsForUI.FastSetActive(TextDesRoot, true);
                    if (TextDesLabel != null)
                    {
                        TextDesLabel.text = AData<TheOperateAcivityData>.Dict[theInfo.ActivityDataID].detail_text;
                    }
                }
            }

            // aNow and aEnd come from the same server-time reading, so their gap equals
            // activityLeftTime.
            aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            aEnd = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS+ theInfo.activityLeftTime);
            if (theTimeCounts != null)
            {
                // More than 365 days left hides the countdown and leaves bstarttick false, so
                // Update never ticks.
                if ((aEnd-aNow).Days > 365)
                {
                    ToolsForUI.FastSetActive(theTimeCounts, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(theTimeCounts, true);
                    theTimeCounts.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow,aEnd,ref isFinish));
                    // An activity that has already ended shows the end text at once and never
                    // starts ticking.
                    if (isFinish)
                    {
                        theTimeCounts.text = CTools.GetTextByStrID(90161349);
                    }
                    else
                    {
                        bstarttick = true;
                    }
                }

            }

            // The two notices always take opposite visibility from isGetTheDaliyReward.
            CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
            CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);
            ToolsForUI.AddClickEvent(theGetReward_Notice, OnClickTheGetDayReward);
            ToolsForUI.AddClickEvent(theShopRefreshBtn, OnClickShopRefresh);

            // Removing before adding keeps a repeated Init from registering each handler twice.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheRewardOrderFinish -= SetTheListPanelShow;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheSmallAcitivities -= RefresTheActivities;

            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheRewardOrderFinish += SetTheListPanelShow;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheSmallAcitivities += RefresTheActivities;
        }

        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            // UiLogic is checked because this can run before Init has assigned it.
            if (the_UIScrollView != null && the_UIScrollView.panel != null && UiLogic != null) 
            {
                the_UIScrollView.panel.depth = UiLogic.WindowDepth + 2;
            }
        }

        /// <summary>
        /// 0-based index of the selected tab; its dictionary key is CurSelectType + 1.
        /// </summary>
        int CurSelectType = 0;

        /// <summary>
        /// Finds the toggle whose GameObject was clicked and rebuilds the list only when that tab
        /// differs from the current one.
        /// </summary>
        void ClickType(GameObject go)
        {
            if (arrUiTypeToggle != null)
            {
                for (int i = 0; i < arrUiTypeToggle.Length; ++i)
                {
                    if (arrUiTypeToggle[i].thistoggle != null && arrUiTypeToggle[i].thistoggle.gameObject == go)
                    {
                        if (CurSelectType != i)
                        {
                            CurSelectType = i;
                            SetTheListPanelShow();
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// With bIsRefresh true, the old panels are released and a new set is built for the
        /// selected tab, then the table is laid out and scrolled back. With false, the existing
        /// panels stay and each one only runs RefreshTheDayniInfo. Red points are updated at the
        /// end either way.
        /// </summary>
        void SetTheListPanelShow(bool bIsRefresh = true)
        {
            if (theInfo != null && thePanel_ts != null)
            {
                if (bIsRefresh)
                {
                    ReleaseTheList();
                    
                    if (!theInfo.dic_theActivityLabIds.ContainsKey(CurSelectType + 1))
                    {
                        BLog.E(this, "无活动数据，请检查配置表或Msg!  活动id：" + theInfo.ActivityDataID);
                        // This early return also skips RefreshUITypeRedPoint.
                        return;
                    }

                    if (theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo.Count > 0)
                    {
                        // The tab's first entry decides the layout for all its entries: a
                        // CommonShop entry with type_identifier 2 builds exchange panels, and
                        // anything else builds common item panels.
                        if (theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo[0].ThesmalLibData.activity_type == (int)E_Operate_Activity_Type.CommonShop && theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo[0].ThesmalLibData.type_identifier == 2)
                        {
                            ToolsForUI.AddPanelList(ref allExchangeItemPanel, UiLogic, theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_ExchangeItemModel.prefab", thePanel_ts.transform, SetTheExchangeItemPanel);
                        }
                        else
                        {
                            // Default prefab; at most one of the following type checks matches,
                            // because theType holds a single value.
                            string strresourcename = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_CumulativeRechargeModel.prefab";
                            if (theInfo.theType == E_Operate_Activity_Type.CommemorateF)
                            {
                                strresourcename = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_SuperValueKillModel.prefab";
                            }
                            if (theInfo.theType == E_Operate_Activity_Type.EnjoyDiscounts)
                            {
                                strresourcename = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_EnjoyDiscountsModel.prefab";
                            }
                            if (theInfo.theType == E_Operate_Activity_Type.RechargePointsStage)
                            {
                                strresourcename = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_RechargePointsModel.prefab";
                            }


                            ToolsForUI.AddPanelList(ref allTheItemPanels, UiLogic, theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo.Count, strresourcename, thePanel_ts.transform, SetTheItemPanel);
                        }
                        
                    }
                    // Reposition lays out the newly added panels, and ResetPosition returns the
                    // scroll view to its starting position for the new content.
                    thePanel_ts.Reposition();
                    if (the_UIScrollView != null)
                    {
                        the_UIScrollView.ResetPosition();
                    }
                }
                else
                {

                    // After a rebuild only one of the two lists has entries, so in this refresh
                    // path the other loop finds nothing to do.
                    if (allTheItemPanels != null)
                    {
                        int icount = allTheItemPanels.Count;
                        for (int i = 0; i < icount; i++)
                        {
                            UiOperaActivityCommonItemPanel apanel = allTheItemPanels[i];
                            if (apanel != null)
                            {
                                apanel.RefreshTheDayniInfo();
                            }
                        }
                    }

                    if (allExchangeItemPanel != null)
                    {
                        int icount = allExchangeItemPanel.Count;
                        for (int i = 0; i < icount; i++)
                        {
                            UiOperaActivityExChangeItemPanel apanel = allExchangeItemPanel[i];
                            if (apanel != null)
                            {
                                apanel.RefreshTheDayniInfo();
                            }
                        }
                    }
                }
                
                
            }
            // Runs after both the rebuild and the in-place refresh paths.
            RefreshUITypeRedPoint();
        }

        void OnClickTheGetDayReward(GameObject go)
        {
            // Any earlier copy is removed before adding, so several clicks before a reply leave only
            // one handler; it is removed after a successful daily claim for this activity, in
            // OnRefreshTheItem, or in RestThePanel and Release.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice += OnRefreshTheItem;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CReqOpReward(theInfo.ActivityDataID, 0, 0);
        }

        /// <summary>
        /// Acts only on replies for this activity with type 0, the daily-reward type used in
        /// OnClickTheGetDayReward. Visibility is recomputed from theInfo.isGetTheDaliyReward as it
        /// stands when the event fires. Failed replies leave the handler attached for the next
        /// reply.
        /// </summary>
        void OnRefreshTheItem(bool isSuc, int theBigID, int theType, int theSmallID)
        {
            if (theInfo.ActivityDataID == theBigID)
            {
                if (theType == 0 && isSuc)
                {
                    CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
                    CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);
                    CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
                }
            }
            
        }

        /// <summary>
        /// Called by AddPanelList once for each index of the current tab's ltLabInfo. For a tab
        /// with 3 entries, panels 0, 1 and 2 get entries 0, 1 and 2, and only panel 1 also gets
        /// entry 0 for CheckFundLeadToBuyState.
        /// </summary>
        void SetTheItemPanel(UiOperaActivityCommonItemPanel apanel, int Index)
        {
            if (apanel != null)
            {
                apanel.UiLogic = UiLogic;
                apanel.SetData(theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo[Index], theInfo.ActivityDataID);
                if(Index==1)
                    apanel.CheckFundLeadToBuyState(theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo[0]);
            }
        }
        /// <summary>
        /// Same per-index callback for exchange panels, without the index 1 check.
        /// </summary>
        void SetTheExchangeItemPanel(UiOperaActivityExChangeItemPanel apanel, int Index)
        {
            if (apanel != null)
            {
                apanel.UiLogic = UiLogic;
                apanel.SetData(theInfo.dic_theActivityLabIds[CurSelectType + 1].ltLabInfo[Index], theInfo.ActivityDataID);
            }
        }

        /// <summary>
        /// Ignores updates for other activities. For this one it swaps in the new info object and
        /// redoes the same three displays as Init; passing false refreshes the list in place
        /// instead of rebuilding it.
        /// </summary>
        void RefresTheActivities(RENLABEX.Game.CLogicOperateActivity.OperationActivityInfo theNewInfo, bool bIsRefresh = true)
        {
            if (this.ActivityID == theNewInfo.ActivityDataID)
            {
                theInfo = theNewInfo;
                SetTheListPanelShow(bIsRefresh);

                SetAvtivityShopShow();

                SetRechargePointShow();
            }
        }
        /// <summary>
        /// Each panel runs its own Release before RemovePanel takes its GameObject. The lists are
        /// then cleared so new panels start again from index 0.
        /// </summary>
        void ReleaseTheList()
        {
            if (allTheItemPanels != null)
            {
                for (int i = 0; i < allTheItemPanels.Count; i++)
                {
                    allTheItemPanels[i].Release();

                    UiLogic.RemovePanel(allTheItemPanels[i].gameObject);
                }
                allTheItemPanels.Clear();
            }

            if (allExchangeItemPanel != null)
            {
                for (int i = 0; i < allExchangeItemPanel.Count; i++)
                {
                    allExchangeItemPanel[i].Release();
                    UiLogic.RemovePanel(allExchangeItemPanel[i].gameObject);
                }
                allExchangeItemPanel.Clear();
            }
        }


        /// <summary>
        /// Unlike Release, this keeps the built item panels and only resets the tab index, the shop
        /// timer and the event subscriptions.
        /// </summary>
        public override void RestThePanel()
        {
            CurSelectType = 0;
            TimeCallBack.StopAllSelf(m_timer);
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;

            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheSmallAcitivities -= RefresTheActivities;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheRewardOrderFinish -= SetTheListPanelShow;

        }
        public override void Release()
        {
            CurSelectType = 0;
            TimeCallBack.StopAllSelf(m_timer);
            ReleaseTheList();
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheRewardOrderFinish -= SetTheListPanelShow;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshTheSmallAcitivities -= RefresTheActivities;

            // The base release runs after this panel's own cleanup.
            base.Release();
        }



        /// <summary>
        /// timeSpace drains by Time.deltaTime until it reaches zero, so the label is redrawn
        /// roughly once a second. At 60 frames per second, that is about every 61 frames. Each
        /// redraw reads a fresh server time against the fixed aEnd.
        /// </summary>
        void Update()
        {
            if (!bstarttick)
                return;
            if (timeSpace <= 0)
            {
                timeSpace = 1f;
                aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                if (theTimeCounts != null)
                {
                    theTimeCounts.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                }
                if (isFinish)
                {
                    // Once finished, the end text replaces the countdown and ticking stops for
                    // good.
                    theTimeCounts.text = CTools.GetTextByStrID(90161349);
                    bstarttick = false;
                }
            }
            else
            {
                timeSpace -= Time.deltaTime;
            }
        }




        /// <summary>
        /// Shows the red point of toggle i when group i + 1 has a positive nRedPointCount. Toggles
        /// with no group are left as they are.
        /// </summary>
        void RefreshUITypeRedPoint()
        {
            for (int i = 0; i < arrUiTypeToggle.Length; ++i)
            {
                if (theInfo != null && theInfo.dic_theActivityLabIds.ContainsKey(i + 1))
                {
                    ToolsForUI.FastSetActive(arrUiTypeToggle[i].redpoint, theInfo.dic_theActivityLabIds[i + 1].nRedPointCount > 0);
                }
            }

        }


        /// <summary>
        /// Manual refresh: sends true with the current refresh cost, whereas the automatic refresh
        /// in OnShopTimeRefresh sends false and null.
        /// </summary>
        void OnClickShopRefresh(GameObject go)
        {
            if (theInfo != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.SendCReqRefreshShopOperation2101(theInfo.ActivityDataID, true, theInfo.shopRefreshCost);
            }
        }

        /// <summary>
        /// Only EnjoyDiscounts activities show the shop area. The cost counts as 0 when
        /// shopRefreshCost is null. A cost above 0 shows the cost text and the item's icon, taken
        /// from the item table by nID when found, while 0 shows the other text and hides the
        /// sprite.
        /// </summary>
        void SetAvtivityShopShow()
        {
            if (theInfo == null)
                return;

            bool bshow = theInfo.theType == E_Operate_Activity_Type.EnjoyDiscounts;
            CTools.SetActive(theShopShow, bshow);

            if (bshow)
            {
                int cost = theInfo.shopRefreshCost != null ? theInfo.shopRefreshCost.nValue : 0;
                if (theShopRefreshCostLable != null)
                {
                    if(cost > 0)
                        theShopRefreshCostLable.text = CTools.GetTextByStrID(90172895, cost);
                    else
                        theShopRefreshCostLable.text = CTools.GetTextByStrID(90172896);
                }
                if (theShopRefreshCostSprite != null)
                {
                    CommonDesigner.SetObjectVisable(theShopRefreshCostSprite, cost > 0);
                    ItemBaseData itemBaseData;
                    if (cost > 0 && theInfo.shopRefreshCost != null && AData<ItemBaseData>.Dict.TryGetValue(theInfo.shopRefreshCost.nID, out itemBaseData))
                    {
                        SetIcon(theShopRefreshCostSprite, itemBaseData.icon);
                    }
                }

                // Draws the countdown once right away, without waiting a second for the timer.
                OnShopTimeRefresh(null);

                // Stopping first keeps repeated calls from stacking several repeating timers. The
                // timer only restarts while the auto-refresh time is still ahead of server time.
                TimeCallBack.StopAllSelf(m_timer);
                if (theInfo.activityAutoRefreshTime > CGameMaster.Instance.CurServerTimeMS)
                {
                    TimeCallBack.BeginForNormalCallBack(m_timer, 1.0f, OnShopTimeRefresh, TimeCallBack.E_Style.E_Style_Repeat);
                }
            }
        }
        
        /// <summary>
        /// Called directly with null and then each second by m_timer. The remaining time is the gap
        /// between activityAutoRefreshTime and current server time, or 0 when no auto-refresh time
        /// is set. At 0 or below, the timer stops and an automatic shop refresh request is sent.
        /// That also happens on the direct call when the time is already past or unset. All of this
        /// runs only when theShopTimeCounts is assigned.
        /// </summary>
        void OnShopTimeRefresh(object iTarget)
        {
            if (theShopTimeCounts != null)
            {
                int iShowTime = theInfo.activityAutoRefreshTime > 0 ? (int)(theInfo.activityAutoRefreshTime - CGameMaster.Instance.CurServerTimeMS) : 0;
                if (iShowTime <= 0)
                {
                    iShowTime = 0;
                    TimeCallBack.StopAllSelf(m_timer);
                    CGameMaster.Instance.MoudlePlay.LogicOperateActivity.SendCReqRefreshShopOperation2101(theInfo.ActivityDataID, false, null);
                }
                theShopTimeCounts.text = CTools.GetTextByStrID(90172897, CTools.Get00_00_00TimeFormat(iShowTime));
            }
        }


        /// <summary>
        /// Shown for RechargePointsStage, CumulativeRecharge and CumulativeBetDiamond. Each type
        /// picks its own text entry, with RechargePointsStage using the default, and each fills it
        /// with nBigActivityPara.
        /// </summary>
        void SetRechargePointShow()
        {
            if (theInfo == null)
                return;

            bool bshow = theInfo.theType == E_Operate_Activity_Type.RechargePointsStage ||
                         theInfo.theType == E_Operate_Activity_Type.CumulativeRecharge ||
                         theInfo.theType == E_Operate_Activity_Type.CumulativeBetDiamond;
            CTools.SetActive(theRechargePointShow, bshow);

            if (bshow)
            {
                int stringID = 90172949;
                if (theInfo.theType == E_Operate_Activity_Type.CumulativeRecharge)
                    stringID = 90173516;
                else if (theInfo.theType == E_Operate_Activity_Type.CumulativeBetDiamond)
                    stringID = 90173515;

                if (theRechargePoints != null)
                {
                    theRechargePoints.text = CTools.GetTextByStrID(stringID, theInfo.nBigActivityPara);
                }
            }
        }
    }
}
