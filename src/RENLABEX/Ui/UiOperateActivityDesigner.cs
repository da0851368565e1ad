/*
 * Drives an operations-activity window: it waits for activity data, builds one clickable title per
 * activity entry, and loads a content panel for whichever title is selected. Init subscribes to
 * the activity logic's data-finished and red-point events. When data arrives, InitTheDesigner
 * caches the current info list in lt, picks the entry whose type matches the logic's requested
 * open type (or else the first), builds the titles, shows that activity and refreshes red points.
 * Content panels are created on first click and cached by activity ID, so switching titles hides
 * the current panel and reuses a cached one. Release unsubscribes and tears down titles and cached
 * panels, while Update counts down each entry's remaining time roughly once per second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    //designer脚本继承NGUIDesignerBase父类
    [BomberUiPanelEditor]
    public class UiOperateActivityDesigner : NGUIDesignerBase
    {
        #region UIDesignerSettings
        [HeaderAttribute("活动标题挂点")]
        [SerializeField]
        Transform theTitle_ts;
        [HeaderAttribute("页面模板挂点")]
        [SerializeField]
        Transform thePanel_ts;
        [HeaderAttribute("转菊花啊转菊花")]
        [SerializeField]
        GameObject theLoading_Obj;
        [HeaderAttribute("关闭按钮")]
        [SerializeField]
        GameObject theCloseClick_Obj;
        [HeaderAttribute("开服活动需要显示的部分")]
        [SerializeField]
        GameObject ServerOIpenRootObj;
        [HeaderAttribute("合服活动需要显示的部分")]
        [SerializeField]
        GameObject ServerMergeRootObj;
        #endregion

        #region logic fields

        /// <summary>
        /// Taken from CGameMaster on the first Init; every listener and data lookup goes through
        /// its LogicOperateActivity, so it must be set before SetTheEventListener runs.
        /// </summary>
        CMoudlePlay theMoudlePlay;

        UiOperateActivityLogic mlogic;

        /// <summary>
        /// Loaded content panels keyed by ActivityDataID; filled only by InitOneActivityPanel and
        /// emptied only by ReleaseTheActivityPanels, which also releases and removes each panel.
        /// </summary>
        Dictionary<int, UiOperaActivityPanelBase> allThePanelInfo = new Dictionary<int, UiOperaActivityPanelBase>();

        /// <summary>
        /// Panel currently on screen; null before the first title is shown or when the selected
        /// activity's prefab yielded no panel component.
        /// </summary>
        UiOperaActivityPanelBase CurShowPanel;

        List<UiOperateActivityTitlesPanel> allTheTitlePanel = new List<UiOperateActivityTitlesPanel>();

        /// <summary>
        /// Index in lt of the title that starts toggled on; InitTheDesigner sets it before
        /// InitTheTitles so SetTheTitle can compare each index against it.
        /// </summary>
        int nSelectOpenIndex;
        #endregion

        // Use this for initialization
        public override void Init()
        {
            // Explicit cast: a UiLogic of another type throws here, while a null UiLogic leaves
            // mlogic null, which SetTheEventListener tolerates.
            mlogic = (UiOperateActivityLogic)UiLogic;
            allThePanelInfo.Clear();

            if (null == theMoudlePlay)
            {
                theMoudlePlay = CGameMaster.Instance.MoudlePlay;
            }

            // At most one of the two roots is shown, chosen by the current operational type; for
            // any other type both stay hidden.
            ToolsForUI.FastSetActive(ServerOIpenRootObj, theMoudlePlay.LogicOperateActivity.CurOperationalType == E_OperationalType.OT_OpenServer);
            CTools.SetActive(ServerMergeRootObj, theMoudlePlay.LogicOperateActivity.CurOperationalType == E_OperationalType.OT_MergeServer);

            // The loading indicator starts shown; InitTheDesigner hides it once data
            // arrives.
            StartTheLoading(true);
            // Paired with the unsubscribe in Release; without this, InitTheDesigner would never
            // run and the loading indicator would stay visible.
            SetTheEventListener(true);
            base.Init();
        }
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            // Only the visible content panel follows the window depth; cached hidden panels keep
            // whatever depth they were given before.
            if (null != CurShowPanel)
            {
                CurShowPanel.SetWindowDepth(nDepth);
            }
        }
        public override void ShowFinished()
        {
            base.ShowFinished();

            // The close click is wired only after the show has finished, so the button does
            // nothing while the window is still opening.
            ToolsForUI.AddClickEvent(theCloseClick_Obj, OnClickClose);
        }

        public override void Release()
        {
            // Cleared so a later window-show event cannot send a condition request for a panel
            // that is being released.
            m_bIsNeedCheck = false;
            SetTheEventListener(false);
            ReleaseTheTitles();
            ReleaseTheActivityPanels();

            base.Release();
        }


        /// <summary>
        /// Adds or removes the same three handlers, so calls must be paired; two calls with true
        /// would subscribe each handler twice, since C# delegates accept duplicates.
        /// </summary>
        void SetTheEventListener(bool isListen)
        {
            if (isListen == true)
            {
                theMoudlePlay.LogicOperateActivity.theDataLoadFinish += InitTheDesigner;
                theMoudlePlay.LogicOperateActivity.RedPointAction += SetTheRedPoint;
                if (null != mlogic)
                {
                    mlogic.EventOperateWndShow += OnOperateWndShow;
                }
            }
            else
            {
                theMoudlePlay.LogicOperateActivity.theDataLoadFinish -= InitTheDesigner;
                theMoudlePlay.LogicOperateActivity.RedPointAction -= SetTheRedPoint;
                if (null != mlogic)
                {
                    mlogic.EventOperateWndShow -= OnOperateWndShow;
                }
            }
        }
        /// <summary>
        /// Recomputes each title's red dot from the current info list, then sets the window-level
        /// red point for the current operational type. The draw type lights when the daily award is
        /// not taken or a draw is available. Seven-day and periodicity targets read flags from the
        /// logic, and the chase-dragon type uses IsHaveGetAward. Rebate and daily-reward entries
        /// light when any sub-entry has a positive nRedPointCount, and any other entry always
        /// lights. Example: if only the draw entry qualifies among three titles, the count is 1, so
        /// the aggregate point is turned on.
        /// </summary>
        void SetTheRedPoint()
        {
            if (null == allTheTitlePanel)
            {
                return;
            }
            int DisplayRedPointCount = 0; //计算红点数量，否者会重复添加红点显示数量

            List<CLogicOperateActivity.OperationActivityInfo> lt = theMoudlePlay.LogicOperateActivity.GetCurInfoList();
            if (lt == null)
            {
                return;
            }

            for (int i = 0; i < allTheTitlePanel.Count; i++)
            {
                bool SetRedPoint = false;

                // Titles are matched to info by ActivityDataID; a title with no matching entry
                // gets its red dot cleared.
                CLogicOperateActivity.OperationActivityInfo info = lt.Find(p => p.ActivityDataID == allTheTitlePanel[i].theItemClickID);
                if (info != null)
                {

                    if (info.theType == E_Operate_Activity_Type.OAT_DRAW)
                    {
                        if (theMoudlePlay.LogicOperateActivity.mDrawInfo != null)
                        {
                            if (theMoudlePlay.LogicOperateActivity.mDrawInfo.bDayAwardState == false
                                       || theMoudlePlay.LogicOperateActivity.mDrawInfo.GetCanDraw() == true)
                            {
                                SetRedPoint = true;
                                DisplayRedPointCount++;
                            }
                        }
                    }
                    else if (info.theType == E_Operate_Activity_Type.ONLY_7DAY_TARGET)
                    {
                        bool bSevenDayRedPoint = theMoudlePlay.LogicOperateActivity.bSevenDayTargetTitleRedPoint;
                        if (bSevenDayRedPoint == true)
                        {
                            SetRedPoint = true;
                            DisplayRedPointCount++;
                        }
                    }
                    else if (info.theType == E_Operate_Activity_Type.OAT_QIXIANG_RANK_REWARDS)
                    {
                        CLogicOperateActivity.CChaseDragonActivityInfo state = theMoudlePlay.LogicOperateActivity.GetChaseDragonInfoByType(theMoudlePlay.LogicOperateActivity.CurOperationalType);
                        if (state.IsHaveGetAward())
                        {
                            SetRedPoint = true;
                            DisplayRedPointCount++;
                        }
                    }
                    else if (info.theType == E_Operate_Activity_Type.OAT_6Days_RebateDiamond)//每日领取按钮
                    {
                        // The break stops at the first sub-entry with a count, so each title adds
                        // at most one to DisplayRedPointCount.
                        foreach (var subInfo in info.dic_theActivityLabIds)
                        {
                            if (subInfo.Value.nRedPointCount > 0)
                            {
                                SetRedPoint = true;
                                DisplayRedPointCount++;
                                break;
                            }
                        }
                    }
                    else if (info.theType == E_Operate_Activity_Type.OAT_PERIODICITY_TARGET)        //周期目标红点显示
                    {
                        bool bCycleTargetRedPoint = theMoudlePlay.LogicOperateActivity.bPeriodicityTargetTitleRedPoint(info.ActivityDataID);
                        if (bCycleTargetRedPoint == true)
                        {
                            SetRedPoint = true;
                            DisplayRedPointCount++;
                        }
                    }
                    else
                    {
                        if (info.isGetTheDaliyReward)//每日按钮
                        {
                            foreach (var subInfo in info.dic_theActivityLabIds)
                            {
                                if (subInfo.Value.nRedPointCount > 0)
                                {
                                    SetRedPoint = true;
                                    DisplayRedPointCount++;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Entries that are none of the special types and have no daily reward
                            // always count as having a red point.
                            DisplayRedPointCount++;
                            SetRedPoint = true;
                        }
                    }
                }

                allTheTitlePanel[i].SetTheRedPoint(SetRedPoint);
            }

            // Only these three operational types report an aggregate red point; for any other type
            // only the per-title dots change.
            if (theMoudlePlay.LogicOperateActivity.CurOperationalType == E_OperationalType.OT_IOS)                //屏蔽版本显示红点，否则与开服活动重复添加
            {
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType._iOSOpService_Activities, DisplayRedPointCount > 0);
            }
            else if (theMoudlePlay.LogicOperateActivity.CurOperationalType == E_OperationalType.OT_OpenServer)  //开服活动显示红点
            {
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType._OpenService_Activities, DisplayRedPointCount > 0);
            }
            else if (theMoudlePlay.LogicOperateActivity.CurOperationalType == E_OperationalType.OT_MergeServer)  //合服活动显示红点
            {
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType._Binding_Activities, DisplayRedPointCount > 0);
            }
        }
        void OnOperateWndShow()
        {
            CheckIfNeedConditionRefresh();
        }

        bool m_bIsNeedCheck = false;
        /// <summary>
        /// Sends the condition request only for skin and gift-bag panels, and only after
        /// m_bIsNeedCheck has been set. OnClickTheTitle calls this before setting the flag, so the
        /// first title shown never sends it. Later clicks and window-show events do send it.
        /// </summary>
        void CheckIfNeedConditionRefresh()
        {
            if (m_bIsNeedCheck == false)
            {
                return;
            }
            if (null != CurShowPanel)
            {
                if (CurShowPanel.Activity_Type == E_Operate_Activity_Type.CHANGE_SKIN ||
                   CurShowPanel.Activity_Type == E_Operate_Activity_Type.GIFT_BAG)
                {
                    theMoudlePlay.LogicOperateActivity.SendCSystemConditionOperation2237(CurShowPanel.ActivityID);
                }
            }
        }

        void StartTheLoading(bool IsLoading)
        {
            CommonDesigner.SetObjectVisable(theLoading_Obj, IsLoading);
        }
        /// <summary>
        /// Any failure closes the window: data not ready, or a null or empty list. Example: with lt
        /// = [A of another type, B of type EOpenType], nSelectTitleID becomes B's ID and
        /// nSelectOpenIndex becomes 1. If no entry matches, the first entry is used with index 0.
        /// </summary>
        void InitTheDesigner(bool isTheDataReady)
        {
            if (true == isTheDataReady)
            {
                StartTheLoading(false);
                nSelectOpenIndex = 0;
                // lt is the list read by SetTheTitle, AddOneActivityPanel, SetTheRedPoint's title
                // lookup and the Update countdown; it is replaced each time data finishes loading.
                lt = CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetCurInfoList();
                if (null != lt && lt.Count > 0)
                {
                    int nSelectTitleID = lt[0].ActivityDataID;
                    for (int i = 0; i < lt.Count; i++)
                    {
                        CLogicOperateActivity.OperationActivityInfo singInfo = lt[i];
                        if (singInfo.theType == mlogic.EOpenType)
                        {
                            nSelectTitleID = singInfo.ActivityDataID;
                            nSelectOpenIndex = i;
                            break;
                        }
                    }

                    // Titles must exist before OnClickTheTitle toggles one, and SetTheRedPoint
                    // runs last because it walks allTheTitlePanel.
                    InitTheTitles();
                    OnClickTheTitle(nSelectTitleID);
                    SetTheRedPoint();
                }
                else
                {
                    mlogic.Close();
                }
            }
            else
            {
                mlogic.Close();
            }
        }

        void InitTheTitles()
        {
            // The title count follows lt.Count, or 0 when lt is null, and SetTheTitle is handed
            // over as the per-panel callback taking a panel and its index.
            ToolsForUI.AddPanelList(ref allTheTitlePanel, mlogic, (null != lt) ? lt.Count : 0, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_TogelModel.prefab",
                theTitle_ts, SetTheTitle);

            if (null != theTitle_ts)
            {
                UITable theTable = theTitle_ts.GetComponent<UITable>();
                if (null != theTable)
                {
                    // Re-laying out the table and resetting the scroll view makes newly added
                    // titles line up and start from the scroll origin.
                    theTable.Reposition();
                }
                UIScrollView theScroll = theTitle_ts.GetComponentInParent<UIScrollView>();
                if (null != theScroll)
                {
                    theScroll.ResetPosition();
                }
            }
        }

        void SetTheTitle(UiOperateActivityTitlesPanel aPanel, int nIndex)
        {
            if (null != aPanel)
            {
                // nIndex indexes lt directly, so title order matches list order.
                CLogicOperateActivity.OperationActivityInfo singInfo = lt[nIndex];
                if (null != singInfo)
                {
                    aPanel.clickNotice = OnClickTheTitle;
                    aPanel.SetData(singInfo.theTitleDes, singInfo.TheTitleUrl, singInfo.TheTitleUrl_select, singInfo.ActivityDataID);
                    // Only the preselected title is toggled on; the others are left as they are.
                    if (nIndex == nSelectOpenIndex)
                    {
                        aPanel.SetTheToggle(true);
                    }
                }
            }
        }

        void ReleaseTheTitles()
        {
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiOperateActivityTitlesPanel> theDelegate = (UiOperateActivityTitlesPanel aPanel, int nIndex) =>
            {
                if (null != aPanel)
                {
                    aPanel.Release();
                }
            };
            ToolsForUI.ClearPanelList(ref allTheTitlePanel, UiLogic, theDelegate);
        }

        /// <summary>
        /// Order matters: AddOneActivityPanel sets CurShowPanel, which is then cached under the ID
        /// and initialized. If nothing loaded, nothing is cached, so clicking the same title later
        /// tries to load it again.
        /// </summary>
        void InitOneActivityPanel(int theTitleID)
        {
            AddOneActivityPanel(theTitleID);
            if (null != CurShowPanel)
            {
                if (false == allThePanelInfo.ContainsKey(theTitleID))
                {
                    allThePanelInfo.Add(theTitleID, CurShowPanel);
                }
                CurShowPanel.Init(mlogic, theTitleID);
            }
        }

        void AddOneActivityPanel(int theTitleID)
        {
            if (null == lt)
            {
                return;
            }
            string prefabPath = string.Empty;

            CLogicOperateActivity.OperationActivityInfo item = lt.Find(p => p.ActivityDataID == theTitleID);
            if (item != null)
            {
                // A UI mark of 0 overrides the type and always picks the cumulative recharge
                // prefab; types not listed below fall to default and leave the path empty.
                if (item.theUIMark == 0)
                {
                    prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/CumulativeRechargeWindow.prefab";
                }
                else
                {
                    switch (item.theType)
                    {
                        //消耗
                        case E_Operate_Activity_Type.OAT_DRAW:
                            {
                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/DrawWindow.prefab";
                            }
                            break;
                        //7日目标
                        case E_Operate_Activity_Type.ONLY_7DAY_TARGET:
                            {
                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow.prefab";
                            }
                            break;
                        //标题
                        case E_Operate_Activity_Type.OAT_TITLE:
                            {
                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateSlogan.prefab";
                            }
                            break;
                        case E_Operate_Activity_Type.OAT_QIXIANG_RANK_REWARDS:
                            {

                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_XunlongTaskWindow.prefab";
                            }
                            break;
                        case E_Operate_Activity_Type.OAT_ACTIVTY_RANK_REWARDS://战力排行
                        case E_Operate_Activity_Type.OT_MERGESERVER_PVPRANK:
                            {

                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_rankbattleWindow.prefab";
                            }
                            break;
                        case E_Operate_Activity_Type.OAT_HAPPY_5_GROUP_BUY://团购
                            {

                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_GroupShopWindow.prefab";
                            }
                            break;
                        case E_Operate_Activity_Type.OAT_QIXIANG_RANK_REWARDS_2:
                            {

                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/CumulativeRechargeWindow2.prefab";
                            }
                            break;
                        case E_Operate_Activity_Type.OAT_CARD_SHOP: //超值卡
                            {
                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/DirectPurchasingWindow.prefab";
                            }
                            break;
                        case E_Operate_Activity_Type.OAT_QIXIANG_RANK_FLAG://战旗图纸
                        case E_Operate_Activity_Type.OAT_QIXIANG_RANK_POINTS://战旗积分
                        case E_Operate_Activity_Type.OAT_QIXIANG_RANK_BLUEPRINT://战旗蓝图（皮肤图纸）
                            {
                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/CumulativeRechargeWindow3.prefab";
                            }
                            break;
                        case E_Operate_Activity_Type.OAT_PERIODICITY_TARGET:
                            {
                                prefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_CycleActivityWindow.prefab";
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // For an unknown type prefabPath stays empty; CurShowPanel is cleared first so that
            // if nothing is loaded InitOneActivityPanel caches and inits no panel under the new ID.
            CurShowPanel = null;
            // Loaded under thePanel_ts; position and scale are reset so the panel sits at the
            // anchor origin whatever transform the prefab was saved with.
            GameObject pOneTable = mlogic.AddPanelWithPath(prefabPath, thePanel_ts);
            if (null != pOneTable)
            {
                pOneTable.transform.localPosition = Vector3.zero;
                pOneTable.transform.localScale = Vector3.one;

                // A loaded object without a UiOperaActivityPanelBase component leaves CurShowPanel
                // null, so InitOneActivityPanel skips caching and Init.
                UiOperaActivityPanelBase pOneActivityPanel = (UiOperaActivityPanelBase)pOneTable.GetComponent(typeof(UiOperaActivityPanelBase));
                if (null != pOneActivityPanel)
                {
                    CurShowPanel = pOneActivityPanel;
                }
            }
        }
        void ReleaseTheActivityPanels()
        {
            // Each cached panel is released and removed through mlogic before the dictionary is
            // cleared; null entries are skipped.
            foreach (KeyValuePair<int, UiOperaActivityPanelBase> item in allThePanelInfo)
            {
                if (null == item.Value)
                {
                    continue;
                }
                item.Value.Release();
                mlogic.RemovePanel(item.Value.gameObject);
            }
            allThePanelInfo.Clear();
        }
        /// <summary>
        /// Hides the current panel, then either re-inits a cached panel with the same ID so it
        /// refreshes, or builds a new one.
        /// </summary>
        void OnClickTheTitle(int theTitleID)
        {
            if (null != CurShowPanel)
            {
                CurShowPanel.SetRootActive(false);
            }
            if (allThePanelInfo.ContainsKey(theTitleID))
            {
                CurShowPanel = allThePanelInfo[theTitleID];
                CurShowPanel.Init(mlogic, theTitleID);
                CurShowPanel.SetRootActive(true);
            }
            else
            {
                InitOneActivityPanel(theTitleID);
            }
            CheckIfNeedConditionRefresh();
            if (m_bIsNeedCheck == false)
            {
                m_bIsNeedCheck = true;
            }
        }

        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }




        #region 每日返利 倒计时

        /// <summary>
        /// Seconds left until the next countdown tick.
        /// </summary>
        float timeSpace = 1f;

        List<CLogicOperateActivity.OperationActivityInfo> lt = null;

        /// <summary>
        /// Shortens activityLeftTime on the entries held in lt; open-server and merge-server
        /// windows are skipped entirely.
        /// </summary>
        void Update()
        {
            if (lt == null || theMoudlePlay.LogicOperateActivity.CurOperationalType == E_OperationalType.OT_OpenServer || theMoudlePlay.LogicOperateActivity.CurOperationalType == E_OperationalType.OT_MergeServer)
            {
                return;
            }
            // timeSpace drops by deltaTime and is reset to 1 when it reaches zero or below,
            // discarding any overshoot. With 0.4 s frames it goes 1, 0.6, 0.2, -0.2, and the tick
            // fires on the next frame, 1.6 s after the previous tick.
            if (timeSpace <= 0)
            {
                timeSpace = 1;
                for (int i = 0; i < lt.Count; i++)
                {
                    DateTime currDate = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                    DateTime leftEndDate = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS + lt[i].activityLeftTime);
                    TimeSpan tsTime = leftEndDate - currDate;
                    //超过一年不用刷新倒计时
                    if (tsTime.Days > 365)
                    {
                        continue;
                    }
                    lt[i].activityLeftTime -= 1000;
                }
            }
            else
            {
                timeSpace -= Time.deltaTime;
            }
        }
        #endregion
    }
}
