/*
 * Drives the rank-battle activity panel: a daily-reward toggle, a countdown to the activity end, a
 * row of bottom tab buttons, a left list of award tiers, the player's own rank, and an optional
 * strip of showcase items. Init registers two network response handlers and requests the tab list.
 * The tab reply builds the bottom buttons, picks a tab and requests its detail; the detail reply
 * fills the left list, the right-side labels and the item strip. The handlers and click callbacks
 * share curSelectIndex and ltBottomBtnInfo. RestThePanel undoes Init's registrations and pooled
 * lists, and Release also drops the daily-reward subscription.
 */
using System;
using System.Collections.Generic;
using message;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiOperateActivityRankBattlePanel : UiOperaActivityPanelBase
    {
        //左上角标题
        [SerializeField][Header("左上角标题")]private UITexture TitlePic;
        //每日奖励显示
        [SerializeField][Header("每日奖励显示")]private GameObject theGetReward_Notice;
        //每日奖励显示——已领取
        [SerializeField][Header("每日奖励显示——已领取")]private GameObject theGetReward_Notice_haveGet;
        //倒计时lable
        [SerializeField][Header("倒计时lable")]private UILabel CountDownTimeLabel;
        //左边-模板挂点
        [SerializeField][Header("左边-模板挂点")]private UITable theLeftPanel_ts;
        //左边-UIScrollView
        [SerializeField][Header("左边-UIScrollView")]private UIScrollView the_LeftUIScrollView;
        //右侧
        [SerializeField][Header("右侧-排行榜名字")]private UILabel RankName;
        [SerializeField][Header("右侧-排名")]private UILabel SelfRankLevel;
        [SerializeField][Header("右侧-我的什么榜单名字")]private UILabel SelfRankName;
        [SerializeField][Header("右侧-我的什么榜单值")]private UILabel SelfRankValue;
        [SerializeField][Header("右侧-提升按钮")]private GameObject PromoteBtn;
        [SerializeField][Header("右侧-提升按钮文字")]private UILabel PromoteBtnText;
        [SerializeField][Header("右侧-查看排行按钮")]private GameObject OpenRankWindowBtn;

        //下边
        [SerializeField][Header("下边-按钮的挂点")]private UITable theBottomPanel_ts;
        //下边-按钮的UIScrollView
        [SerializeField][Header("下边-按钮的UIScrollView")]private UIScrollView the_BottomUIScrollView;
        [SerializeField][Header("最下边的提示")]private UILabel BottomTipLabel;

        //最下面的小图标挂点
        [SerializeField][Header("礼物榜物品展示root")]private GameObject m_aItemRoot;
        [SerializeField][Header("礼物榜物品")]private UiCommonSmallItemPanel[] allTheRewardInfo;

        /// <summary>
        /// Shared UI logic passed to Init; it is also the owner passed when pooled item panels are
        /// added and cleared.
        /// </summary>
        UiOperateActivityLogic mLogic;
        /// <summary>
        /// Pooled left-side award rows, rebuilt from curRankInfo.ltAwardInfo on every detail reply.
        /// </summary>
        List<UiOperateActivityRankBattleLeftItemPanel> ltLeft;

        /// <summary>
        /// Pooled bottom tab buttons, one per entry of ltBottomBtnInfo and in the same order, so
        /// one index addresses both lists.
        /// </summary>
        List<UiOperateActivityRankBattleBottomItemPanel> ltBottom;
        /// <summary>
        /// Tab data from the last tab reply, sorted by ascending nId; it is cleared and refilled on
        /// each reply that exists.
        /// </summary>
        List<RENLABEX.Game.CLogicOperateActivity.CRankBattleBtnInfo> ltBottomBtnInfo = new List<RENLABEX.Game.CLogicOperateActivity.CRankBattleBtnInfo>();
        /// <summary>
        /// Detail of the tab currently shown; it is null until the first detail reply, and while it
        /// is null the promote and rank-window buttons do nothing and the item strip stays hidden.
        /// </summary>
        RENLABEX.Game.CLogicOperateActivity.CRankBattleSingleInfo curRankInfo;

        /// <summary>
        /// Secondary full-rank window opened by the view-rank button; it is closed and replaced on
        /// each open, and closed by RestThePanel.
        /// </summary>
        UiOperateActivityRankBattleRankLogic mRankBattleLogic;
        private RENLABEX.Game.CLogicOperateActivity LogicOpreateActivity
        {
            get { return RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity; }
        }

        /// <summary>
        /// Activity end time, fixed in Init as the current server time plus
        /// theInfo.activityLeftTime; afterwards only aNow moves.
        /// </summary>
        DateTime aEnd;
        DateTime aNow;
        /// <summary>
        /// True while the countdown runs; Update returns at once when it is false.
        /// </summary>
        bool bstarttick;
        /// <summary>
        /// Filled by reference by GetTheTimeLeftBetweenTwoPoint; when true, the label switches to
        /// the finished text and ticking stops.
        /// </summary>
        bool isFinish;
        /// <summary>
        /// Seconds until the next label refresh; because it starts at 0, the first Update refreshes
        /// at once and later ones come about once per second.
        /// </summary>
        float timeSpace;

        /// <summary>
        /// Rank type of the shown tab, copied from ltBottomBtnInfo on each detail reply; it stays 0
        /// until then, and 0 keeps the rank window from opening.
        /// </summary>
        int curSelectRankType;
        /// <summary>
        /// Index into ltBottomBtnInfo and ltBottom of the selected tab; the tab reply sets it, and
        /// each detail reply sets it again.
        /// </summary>
        int curSelectIndex;
        /// <summary>
        /// Calls RestThePanel first so the network handlers and pooled lists are released, then
        /// hides the showcase slots and removes the daily-reward handler, which stays subscribed
        /// after a click until a successful reply arrives.
        /// </summary>
        public override void Release()
        {
            RestThePanel();
            if (allTheRewardInfo != null)
            {
                for (int i = 0; i < allTheRewardInfo.Length; i++)
                {
                    if (allTheRewardInfo[i] != null)
                    {
                        allTheRewardInfo[i].Release();
                        CommonDesigner.SetObjectVisable(allTheRewardInfo[i], false);
                    }
                }
            }
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            base.Release();
        }
        /// <summary>
        /// Returns the panel to its pre-Init state. Unregistering the same two handlers that Init
        /// registered stops late replies from refilling a reset panel.
        /// </summary>
        public override void RestThePanel()
        {
            if (mRankBattleLogic != null)
            {
                mRankBattleLogic.Close();
                mRankBattleLogic = null;
            }
            ToolsForUI.ClearPanelList(ref ltLeft, mLogic);
            ToolsForUI.ClearPanelList(ref ltBottom, mLogic);

            if (the_LeftUIScrollView != null)
            {
                the_LeftUIScrollView.ResetPosition();
            }
            if (the_BottomUIScrollView != null)
            {
                the_BottomUIScrollView.ResetPosition();
            }

            CTools.SetActive(m_aItemRoot, false);
            SetGiftItems(false);

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRspActivityRankRewardTab1688>((int)RENLABEX.Net.ProtocolId.Server.SRspActivityRankRewardTab1688, OnRecieveBtnData);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SReqActivityRankDetail1690>((int)RENLABEX.Net.ProtocolId.Server.SReqActivityRankDetail1690, OnRecieveRankInfoRefreshUI);
        }

        /// <summary>
        /// Keeps both scroll views one depth above the panel so their clipped contents draw over
        /// it; SetLeftUI and SetBottomUI set the same value again from mLogic.WindowDepth after
        /// each rebuild.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (the_LeftUIScrollView != null)
            {
                the_LeftUIScrollView.panel.depth = nDepth + 1;
            }
            if (the_BottomUIScrollView != null)
            {
                the_BottomUIScrollView.panel.depth = nDepth + 1;
            }
        }
        /// <summary>
        /// The order matters: the countdown endpoints come from theInfo, the labels are blanked
        /// until a detail arrives, and both handlers are registered before AskBottomBtnInfo sends
        /// its request, so the reply has a handler.
        /// </summary>
        public override void Init(UiOperateActivityLogic iLogic, int _theActivityID)
        {
            base.Init(iLogic, _theActivityID);
            mLogic = iLogic;
            ToolsForUI.AddClickEvent(theGetReward_Notice, OnClickTheGetDayReward);
            ToolsForUI.AddClickEvent(PromoteBtn, OnClickPromoteBtn);
            ToolsForUI.AddClickEvent(OpenRankWindowBtn, OnClickOpenRankWindowBtn);
            if (theInfo != null)
            {
                DownLoadTheTexture(TitlePic, theInfo.TheBg_title_Url);
                CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
                CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);
                // Both ends come from the same server-time reading in milliseconds, so the first
                // label shows exactly activityLeftTime, read here as milliseconds.
                this.aNow = CTools.ConvertIntMsDateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS);
                this.aEnd = CTools.ConvertIntMsDateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS + theInfo.activityLeftTime);
            }
            this.timeSpace = 0f;
            // Ticking starts only in this branch, so with no countdown label it never starts.
            if (CountDownTimeLabel != null)
            {
                CountDownTimeLabel.text = CTools.GetTextByStrID((int)CommonStaticStrID.Offeractivity_TimeCountDown, new object[] { CTools.GetTheTimeLeftBetweenTwoPoint(this.aNow, this.aEnd, ref this.isFinish) });
                // If the activity is already over, the label shows the finished text and ticking
                // never starts.
                if (isFinish)
                {
                    CountDownTimeLabel.text = CTools.GetTextByStrID((int)CommonStaticStrID.OperateActivity_ActivityIsFinished);
                }
                else
                {
                    this.bstarttick = true;
                }
            }

            // The right-side labels stay empty until OnRecieveRankInfoRefreshUI fills them.
            if (RankName != null)
            {
                RankName.text = string.Empty;
            }
            if (SelfRankLevel != null)
            {
                SelfRankLevel.text = string.Empty;
            }
            if (SelfRankName != null)
            {
                SelfRankName.text = string.Empty;
            }
            if (SelfRankValue != null)
            {
                SelfRankValue.text = string.Empty;
            }
            if (PromoteBtnText != null)
            {
                PromoteBtnText.text = string.Empty;
            }

            CTools.SetActive(m_aItemRoot, false);
            SetGiftItems(false);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRspActivityRankRewardTab1688>((int)RENLABEX.Net.ProtocolId.Server.SRspActivityRankRewardTab1688, OnRecieveBtnData);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SReqActivityRankDetail1690>((int)RENLABEX.Net.ProtocolId.Server.SReqActivityRankDetail1690, OnRecieveRankInfoRefreshUI);
            AskBottomBtnInfo();
        }
        #region 底部按钮

        /// <summary>
        /// Sends the tab-list request for this activity; OnRecieveBtnData handles the reply.
        /// </summary>
        void AskBottomBtnInfo()
        {
            CReqActivityRankRewardTab1687 msgBody = new CReqActivityRankRewardTab1687();
            msgBody.id = base.ActivityID;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgBody, RENLABEX.Game.CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// Requests the detail of one tab by its nId; OnRecieveRankInfoRefreshUI handles the reply.
        /// </summary>
        void AskCurSelectRankInfo(int _id)
        {
            CReqActivityRankDetail1689 msgBody = new CReqActivityRankDetail1689();
            msgBody.id = _id;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgBody, RENLABEX.Game.CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// Rebuilds the tabs and chooses one to show: the first tab in State 1, else the last tab
        /// in State 2, else the first tab. For example, sorted states [2, 2, 1, 0] select index 2,
        /// and states [2, 2, 0] select index 1.
        /// </summary>
        void OnRecieveBtnData(SRspActivityRankRewardTab1688 _msg)
        {
            // A reply with exist false leaves the previous tabs and selection untouched.
            if (!_msg.exist)
            {
                return;
            }
            ltBottomBtnInfo.Clear();
            if (_msg.tabData != null)
            {
                for (int i = 0; i < _msg.tabData.Count; i++)
                {
                    RENLABEX.Game.CLogicOperateActivity.CRankBattleBtnInfo cinfo = new RENLABEX.Game.CLogicOperateActivity.CRankBattleBtnInfo(_msg.tabData[i]);
                    ltBottomBtnInfo.Add(cinfo);
                }
            }
            // Sorting by nId fixes the button order whatever order the reply uses; ltBottom is
            // built from this sorted list, so the two share indices.
            ltBottomBtnInfo.Sort((x, y) => { return x.nId - y.nId; });
            SetBottomUI();

            //初始化取一个选定的排行榜
            curSelectIndex = ltBottomBtnInfo.FindIndex(p => p.State == 1);
            if (curSelectIndex < 0)
            {
                curSelectIndex = ltBottomBtnInfo.FindLastIndex(p => p.State == 2);
                if (curSelectIndex < 0)
                {
                    curSelectIndex = 0;
                    LiteCommon.BLog.E(this, "DEV:没有当前开的榜，也没有已结算的榜");
                }
            }
            // Highlights the chosen button now; the detail reply highlights it again once it
            // confirms the id.
            ltBottom[curSelectIndex].SetSelect();
            //点击按钮
            ClickBottomBtn(ltBottomBtnInfo[curSelectIndex].nId);
            // The bottom tip shows only when the chosen tab is in State 1.
            OnRefreshTip(ltBottomBtnInfo[curSelectIndex].State == 1);
        }
        /// <summary>
        /// Handles a tab click by nId. A tab in any state other than 0 requests its detail. A State
        /// 0 tab is not shown: the highlight returns to the current tab, and a notice reports the
        /// day gap between the clicked tab's nOpenDay and a reference tab's nCloseDay.
        /// </summary>
        void ClickBottomBtn(int _id)
        {
            int index = ltBottomBtnInfo.FindIndex(p => p.nId == _id);
            if (index >= 0)
            {
                if (ltBottomBtnInfo[index].State != 0)
                {
                    AskCurSelectRankInfo(_id);
                }
                else
                {
                    if (curSelectIndex >= 0)
                    {
                        ltBottom[curSelectIndex].SetSelect();
                    }
                    // The reference tab is chosen as in OnRecieveBtnData: the first State 1 tab,
                    // else the last State 2 tab, else the first tab.
                    var curFlag = ltBottomBtnInfo.Find(p => p.State == 1);
                    if (curFlag == null)
                    {
                        curFlag = ltBottomBtnInfo.FindLast(p => p.State == 2);
                        if (curFlag == null)
                        {
                            curFlag = ltBottomBtnInfo[0];
                            LiteCommon.BLog.E(this, "DEV:没有当前开的榜，也没有已结算的榜");
                        }
                    }
                    var cBtnInfo = ltBottomBtnInfo[index];
                    // For example, nOpenDay 7 with a reference nCloseDay of 4 gives 3, which is
                    // shown through the OldDay2 text; a gap of 1 or less uses the fixed OldDay
                    // notice.
                    var MoreLevel = cBtnInfo.nOpenDay - curFlag.nCloseDay;
                    if (MoreLevel <= 1)
                    {
                        RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice((int)CommonStaticStrID.Offeractivity_RankBattle_OldDay);
                    }
                    else
                    {
                        RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID((int)CommonStaticStrID.Offeractivity_RankBattle_OldDay2, MoreLevel));
                    }
                }
            }
        }
        void OnRefreshTip(bool _bShow)
        {
            // The label is hidden when _bShow is false, and its text is set only when it is shown.
            ToolsForUI.FastSetActive(BottomTipLabel, _bShow);
            if (_bShow && BottomTipLabel != null)
            {
                BottomTipLabel.text = CTools.GetTextByStrID((int)CommonStaticStrID.Offeractivity_tipInFlag);
            }
        }
        #endregion

        /// <summary>
        /// Applies a tab detail. The reply id is matched back to ltBottomBtnInfo, and an unknown id
        /// is logged and dropped. curRankInfo is set before SetLeftUI, which reads it, and
        /// curSelectRankType is set before SetMyRankLevel, which checks it.
        /// </summary>
        void OnRecieveRankInfoRefreshUI(SReqActivityRankDetail1690 _msg)
        {
            if (!_msg.exist)
            {
                return;
            }
            curSelectIndex = ltBottomBtnInfo.FindIndex(p => p.nId == _msg.detail.id);
            if (curSelectIndex < 0)
            {
                LiteCommon.BLog.E(this, "DEV:没有找到id=" + _msg.detail.id);
                return;
            }
            curRankInfo = new RENLABEX.Game.CLogicOperateActivity.CRankBattleSingleInfo(_msg.detail);
            // Highlighting on the reply keeps the selected button in step with the detail actually
            // shown.
            ltBottom[curSelectIndex].SetSelect();
            this.curSelectRankType = ltBottomBtnInfo[curSelectIndex].RankType;
            SetLeftUI();

            if (RankName != null)
            {
                RankName.text = curRankInfo.strRankName;
            }
            SetMyRankLevel(curRankInfo.SelfRankLevel, curRankInfo.SelftRankVlaue);
            if (SelfRankName != null)
            {
                SelfRankName.text = curRankInfo.strRankValueName;
            }
            if (PromoteBtnText != null)
            {
                PromoteBtnText.text = curRankInfo.strJumpBtnName;
            }
        }


        /// <summary>
        /// Rebuilds the left award rows, one pooled prefab instance per ltAwardInfo entry, then
        /// lays them out and scrolls back to the start. The showcase items are refreshed even when
        /// curRankInfo is null, and in that case they are hidden.
        /// </summary>
        void SetLeftUI()
        {
            ToolsForUI.ClearPanelList(ref ltLeft, mLogic);
            if (curRankInfo != null)
            {
                if (theLeftPanel_ts != null)
                {
                    //左侧显示信息
                    ToolsForUI.AddPanelList(ref ltLeft, mLogic, curRankInfo.ltAwardInfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/rankbattleWindowList_Model.prefab", theLeftPanel_ts.transform, SetupLeftItem);
                }
                if (the_LeftUIScrollView != null)
                {
                    the_LeftUIScrollView.panel.depth = mLogic.WindowDepth + 1;
                }
                if (theLeftPanel_ts != null)
                {
                    // Reposition runs after the rows are added so the table lays them out;
                    // ResetPosition runs after that so the scroll view measures the new bounds.
                    theLeftPanel_ts.Reposition();
                }
                if (the_LeftUIScrollView != null)
                {
                    the_LeftUIScrollView.ResetPosition();
                }
            }

            ResetGiftItems();
        }
        /// <summary>
        /// Callback for AddPanelList; _index is the row's position in ltAwardInfo.
        /// </summary>
        void SetupLeftItem(UiOperateActivityRankBattleLeftItemPanel _panel, int _index)
        {
            if (curRankInfo != null && curRankInfo.ltAwardInfo != null && _panel != null)
            {
                _panel.UiLogic = mLogic;
                _panel.SetData(curRankInfo.ltAwardInfo[_index], _index);
            }
        }

        /// <summary>
        /// Same rebuild as SetLeftUI, but for the tab buttons from ltBottomBtnInfo.
        /// </summary>
        void SetBottomUI()
        {
            ToolsForUI.ClearPanelList(ref ltBottom, mLogic);
            if (ltBottomBtnInfo != null)
            {
                if (theBottomPanel_ts != null)
                {
                    ToolsForUI.AddPanelList(ref ltBottom, mLogic, ltBottomBtnInfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/RankBattleBtn_Model.prefab", theBottomPanel_ts.transform, SetupBottomItem);
                }
                if (the_BottomUIScrollView != null)
                {
                    the_BottomUIScrollView.panel.depth = mLogic.WindowDepth + 1;
                }
                if (theBottomPanel_ts != null)
                {
                    theBottomPanel_ts.Reposition();
                }
                if (the_BottomUIScrollView != null)
                {
                    the_BottomUIScrollView.ResetPosition();
                }
            }
        }
        /// <summary>
        /// ClickBottomBtn treats the value each button reports as a tab nId.
        /// </summary>
        void SetupBottomItem(UiOperateActivityRankBattleBottomItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                _panel.UiLogic = mLogic;
                _panel.SetData(ltBottomBtnInfo[_index]);
                _panel.EventClickBtn = ClickBottomBtn;
            }
        }

        #region 奖励物品展示
        /// <summary>
        /// 重置兑换物品
        /// </summary>
        void ResetGiftItems()
        {
            // Decides from curRankInfo.strRankShowItems whether to show the item strip. An empty
            // string, or one that parses whole to 0, hides it. Any other string is split on ':'
            // and ',', and each piece that parses to an id found in ItemBaseData is shown. For
            // example, "5:6,9" gives 5, 6 and 9, and each is kept only if the table holds it.
            bool isInit = false;

            if (curRankInfo != null)
            {
                isInit = !string.IsNullOrEmpty(curRankInfo.strRankShowItems);
                if (isInit)
                {
                    int rank = -1;
                    if (int.TryParse(curRankInfo.strRankShowItems, out rank))
                    {
                        if (rank == 0)
                        {
                            isInit = false;
                        }
                    }
                }
                CTools.SetActive(m_aItemRoot, isInit);
                if (isInit)
                {
                    List<int> fitem = null;
                    // Both separators split alike, so every number in the string is treated as a
                    // candidate id and filtered only by the item-table lookup.
                    string[] fssource = curRankInfo.strRankShowItems.Split(new char[] { ':', ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (fssource.Length > 0)
                    {
                        fitem = new List<int>(fssource.Length);
                        for (int i = 0; i < fssource.Length; i++)
                        {
                            int _id = 0;
                            if (int.TryParse(fssource[i], out _id))
                            {
                                if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(_id))
                                {
                                    fitem.Add(_id);
                                }
                            }
                        }
                    }
                    // fitem may be null or shorter than the slot array; SetGiftItems hides the
                    // slots it cannot fill.
                    SetGiftItems(true, fitem);
                }
                else
                {
                    SetGiftItems(false);
                }
            }
            else
            {
                CTools.SetActive(m_aItemRoot, false);
            }
        }

        /// <summary>
        /// 兑换物品展示
        /// </summary>
        void SetGiftItems(bool bIsInit, List<int> items = null)
        {
            // Fills slot i with items[i] when bIsInit is true and i is within items; other slots
            // are hidden, and all slots are hidden when bIsInit is false. For example, 3 ids and 5
            // slots show slots 0 to 2 and hide 3 and 4.
            if (allTheRewardInfo != null)
            {
                for (int i = 0; i < allTheRewardInfo.Length; i++)
                {
                    if (allTheRewardInfo[i] != null)
                    {
                        if (bIsInit)
                        {
                            if (items != null && items.Count > i)
                            {
                                CommonDesigner.SetObjectVisable(allTheRewardInfo[i], true);
                                // Each shown slot receives the UI logic and runs Init before
                                // SetData receives its item row.
                                allTheRewardInfo[i].UiLogic = UiLogic;
                                allTheRewardInfo[i].Init();
                                int itemDataID = items[i];
                                var itemData = RENLABEX.Data.ItemBaseData.Dict[itemDataID];
                                allTheRewardInfo[i].SetData(itemData);
                                allTheRewardInfo[i].AddClickEvent(RENLABEX.Game.CGameMaster.Instance.MoudlePlay, UiLogic, null);
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(allTheRewardInfo[i], false);
                            }
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(allTheRewardInfo[i], false);
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Refreshes the countdown about once a second rather than every frame, reading fresh
        /// server time each time; once the end is reached it shows the finished text and stops
        /// ticking.
        /// </summary>
        void Update()
        {
            if (!this.bstarttick)
            {
                return;
            }
            if (this.timeSpace <= 0f)
            {
                this.timeSpace = 1f;
                this.aNow = CTools.ConvertIntMsDateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS);
                if (this.CountDownTimeLabel != null)
                {
                    this.CountDownTimeLabel.text = CTools.GetTextByStrID((int)CommonStaticStrID.Offeractivity_TimeCountDown, new object[] { CTools.GetTheTimeLeftBetweenTwoPoint(this.aNow, this.aEnd, ref this.isFinish) });
                    if (isFinish)
                    {
                        CountDownTimeLabel.text = CTools.GetTextByStrID((int)CommonStaticStrID.OperateActivity_ActivityIsFinished);
                        this.bstarttick = false;
                    }
                }
            }
            else
            {
                // The refresh fires on the first frame where the remainder is at or below 0, so
                // each period is slightly over one second.
                this.timeSpace -= Time.deltaTime;
            }
        }
        /// <summary>
        /// Opens the UI named by the first entry of JumpInfo. Entries are comma-separated, each
        /// written as type:param with the param optional, and only the first entry is used. For
        /// example, "12:3,40" opens type 12 with parameter 3, and "12" opens type 12 with parameter
        /// 0.
        /// </summary>
        void OnClickPromoteBtn(GameObject go)
        {
            if (curRankInfo != null)
            {
                if (!string.IsNullOrEmpty(curRankInfo.JumpInfo))
                {
                    string[] _all = curRankInfo.JumpInfo.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    string[] _single = _all[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    int uiType = int.Parse(_single[0]);
                    int uiParam = 0;
                    if (_single.Length > 1)
                    {
                        uiParam = int.Parse(_single[1]);
                    }
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)uiType, uiParam, 0, string.Empty);
                }
            }
        }

        /// <summary>
        /// Opens the full rank window for the shown tab. Nothing happens until a detail has set a
        /// positive rank type, or when the index is out of range; a State 2 tab shows a notice
        /// instead. Any open window is closed before a new one opens, so at most one exists.
        /// </summary>
        void OnClickOpenRankWindowBtn(GameObject go)
        {
            if (curSelectRankType <= 0)
            {
                return;
            }

            if (curSelectIndex >= 0 && curSelectIndex < ltBottomBtnInfo.Count)
            {
                if (ltBottomBtnInfo[curSelectIndex].State == 2)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice((int)CommonStaticStrID.Offeractivity_RankBattle_OldBattle);
                    return;
                }
            }
            else
            {
                return;
            }

            if (curRankInfo != null)
            {
                if (mRankBattleLogic != null)
                {
                    mRankBattleLogic.Close();
                    mRankBattleLogic = null;
                }
                mRankBattleLogic = new UiOperateActivityRankBattleRankLogic();
                mRankBattleLogic.Open(curSelectRankType, curRankInfo.strRankWindowTitleName, curRankInfo.strRankWindowValueName);
            }
        }
        /// <summary>
        /// Fills the player's rank and value. A level of 0 or below shows the no-rank text. For
        /// rank type 101, a value of 1000000 or more is shown through the Rank_Battle text with
        /// 1000000 subtracted; for example, 1000025 passes 25. This relies on curSelectIndex, which
        /// the detail reply set.
        /// </summary>
        void SetMyRankLevel(int _level, int _value)
        {
            if (SelfRankLevel != null)
            {
                if (_level <= 0)
                {
                    SelfRankLevel.text = CTools.GetTextByStrID((int)CommonStaticStrID.Offeractivity_RankBattle_NoRank);
                }
                else
                {
                    SelfRankLevel.text = _level.ToString();
                }
            }
            if (SelfRankValue != null)
            {
                SelfRankValue.text = _value.ToString();
                if (curSelectRankType == 101 && _value >= 1000000)
                {
                    SelfRankValue.text = CTools.GetTextByStrID((int)CommonStaticStrID.Rank_Battle, (_value - 1000000));
                }
                // On a State 2 tab with no level and a negative value, the value label shows the
                // no-rank text and replaces both earlier texts.
                if (ltBottomBtnInfo[curSelectIndex].State == 2 && _level <= 0 && _value < 0)
                {
                    SelfRankValue.text = CTools.GetTextByStrID((int)CommonStaticStrID.Offeractivity_RankBattle_NoRank);
                }

            }
        }
        #region 每日领取
        /// <summary>
        /// Requests the daily reward with type 0 and sub-id 0. Removing the handler before adding
        /// it keeps a single subscription however many times the button is clicked, and
        /// OnRefreshTheItem removes it after a success.
        /// </summary>
        void OnClickTheGetDayReward(GameObject go)
        {
            if (theInfo != null)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice += OnRefreshTheItem;
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CReqOpReward(theInfo.ActivityDataID, 0, 0);
            }
        }
        /// <summary>
        /// Reacts only to a successful kb-type reply for this activity; any other reply leaves the
        /// subscription in place. The notice toggles read theInfo.isGetTheDaliyReward rather than
        /// any value from the reply.
        /// </summary>
        void OnRefreshTheItem(bool isSuc, int theBigID, int theType, int theSmallID)
        {
            if (theInfo != null)
            {
                if (theInfo.ActivityDataID == theBigID)
                {
                    if ((LogicOperateActivityRewardType)theType == LogicOperateActivityRewardType.kb
                        && isSuc)
                    {
                        CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
                        CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);
                        RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
                    }
                }
            }
        }
        #endregion
    }

}
