/*
 * Controller for the operate-activity window. Open queues the main layout and every activity panel
 * and per-item prefab as resources, asks the activity logic for fresh data, and then hands off to
 * the base frame view. OpenType stores which activity type to show and then calls Open; a window
 * that is already showing is closed first, so a second request restarts it rather than stacking.
 * Close resets the stored type and drops the show callback. RefreshVisible raises that callback
 * only while the window is visible and on top, and a reconnect sends the data request again.
 */
using message;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Main activity window; it loads every activity panel up front and requests activity data on
    /// each Open and reconnect.
    /// </summary>
    public class UiOperateActivityLogic : UiFrameViewLogic
    {
        /// <summary>
        /// These are public constants, so C# copies their values into any other assembly that uses
        /// them; after changing a path, those assemblies must be rebuilt.
        /// </summary>
        public const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/ui_OperateWindow.prefab";
        //累计充值
        public const string strCommonPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/CumulativeRechargeWindow.prefab";
        /// <summary>
        /// A panel with no comment heading of its own; it is queued as EPanel like its neighbours.
        /// </summary>
        public const string strLottertyPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/DrawWindow.prefab";
        public const string strCommonItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_CumulativeRechargeModel.prefab";
        public const string strtitlePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_TogelModel.prefab";
        //7日目标
        public const string strSevenDayMainPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow.prefab";
        public const string strSevenDayDailyTargetPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_Target.prefab";
        public const string strSevenDayDailyTargetItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_TargetModel.prefab";
        public const string strSevenDayDailyGiftPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_Gift.prefab";
        public const string strSevenDayDailyGiftItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_GiftModel.prefab";
        //积分抽奖
        public const string strSloganPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateSlogan.prefab";
        public const string strExchangeItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_ExchangeItemModel.prefab";
        //追龙令
        public const string strChaseDragonPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_XunlongTaskWindow.prefab";
        public const string strChaseDragonLeftItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/XunlongTaskWindowList_TaskModel.prefab";
        public const string strChaseDragonRightItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/XunlongTaskWindowList_TargetModel.prefab";
        //冠军之战
        public const string strRankBattlePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_rankbattleWindow.prefab";
        public const string strRankBattleListItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/rankbattleWindowList_Model.prefab";
        public const string strRankBattleBtnPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/RankBattleBtn_Model.prefab";
        //团购商店活动
        public const string strGroupBuyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_GroupShopWindow.prefab";
        public const string strGroupBuyListItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_GroupShopListModel.prefab";
        //超值折扣商店活动
        public const string strActivityShopPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/CumulativeRechargeWindow2.prefab";
        public const string strActivityShopListItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_EnjoyDiscountsModel.prefab";
        //超级品质特卖
        public const string strServerBuyListItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_SuperValueKillModel.prefab";
        //直购礼包特卖
        public const string strDirectPurchasingPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/DirectPurchasingWindow.prefab";
        /// <summary>
        /// Queued right after the direct purchasing panel, as the last entry of that pair.
        /// </summary>
        public const string strDirectPurchasingItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/DirectPurchasingWindow_Model.prefab";
        //累计充值
        public const string strRechargePointPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/CumulativeRechargeWindow3.prefab";
        /// <summary>
        /// strRechargePointPath sits under the same heading as strCommonPanelPath but is a separate
        /// prefab, and Open loads both.
        /// </summary>
        public const string strRechargePointItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_RechargePointsModel.prefab";
        //周期活动
        public const string strPeriodicityMainPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_CycleActivityWindow.prefab";
        /// <summary>
        /// The last path declared here, and also the last one Open queues.
        /// </summary>
        public const string strPeriodicityGiftPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_CycleActivityWindow_Gift.prefab";

        /// <summary>
        /// Reset to CommonActivit on Close; OpenType sets it before Open so the loaded view can
        /// read it.
        /// </summary>
        public E_Operate_Activity_Type EOpenType { private set; get; }

        /// <summary>
        /// Cleared on Close, so callers must assign it again after each opening.
        /// </summary>
        public System.Action EventOperateWndShow = null;

        /// <summary>
        /// Steps run in a fixed order: close if showing, queue the layout and panels, request data,
        /// then call base.Open.
        /// </summary>
        public override void Open()
        {
            // Reopening closes first, which resets EOpenType; OpenType closes a showing window
            // itself before it sets the type.
            if (this.IsShowing)
            {
                // This runs this class's Close, so it also clears EventOperateWndShow; a handler
                // assigned before a direct Open on a showing window is dropped.
                this.Close();
            }
            // All panels are queued on every opening whichever activity is chosen, so adding a
            // panel here raises load time for every tab.
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            // Every path after the layout uses EPanel, including the per-item, title and button
            // prefabs.
            AddNeedResources(strCommonPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strLottertyPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strCommonItemPath, TUiResourceType.EPanel);
            AddNeedResources(strtitlePath, TUiResourceType.EPanel);
            AddNeedResources(strSevenDayMainPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strSevenDayDailyTargetPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strSevenDayDailyTargetItemPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strSevenDayDailyGiftPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strSevenDayDailyGiftItemPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strSloganPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strExchangeItemPath, TUiResourceType.EPanel);
            AddNeedResources(strChaseDragonPath, TUiResourceType.EPanel);
            AddNeedResources(strChaseDragonLeftItemPath, TUiResourceType.EPanel);
            AddNeedResources(strChaseDragonRightItemPath, TUiResourceType.EPanel);
            // The button prefab is queued before its own panel, unlike the order of the
            // declarations above.
            AddNeedResources(strRankBattleBtnPath, TUiResourceType.EPanel);
            AddNeedResources(strRankBattlePath, TUiResourceType.EPanel);
            AddNeedResources(strRankBattleListItemPath, TUiResourceType.EPanel);
            AddNeedResources(strGroupBuyPath, TUiResourceType.EPanel);
            AddNeedResources(strGroupBuyListItemPath, TUiResourceType.EPanel);
            AddNeedResources(strActivityShopPath, TUiResourceType.EPanel);
            AddNeedResources(strActivityShopListItemPath, TUiResourceType.EPanel);
            AddNeedResources(strServerBuyListItemPath, TUiResourceType.EPanel);
            AddNeedResources(strDirectPurchasingPath, TUiResourceType.EPanel);
            AddNeedResources(strDirectPurchasingItemPath, TUiResourceType.EPanel);
            AddNeedResources(strRechargePointPath, TUiResourceType.EPanel);
            AddNeedResources(strRechargePointItemPath, TUiResourceType.EPanel);
            AddNeedResources(strPeriodicityMainPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strPeriodicityGiftPanelPath, TUiResourceType.EPanel);
            // Activity data is requested before base.Open, so it can arrive while the layout is
            // loading.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CRequestOperation();
            // Runs only after every path has been queued and the data request has been sent.
            base.Open();
        }

        /// <summary>
        /// With no argument, the stored type is 1 cast to the enum: OpenType() stores
        /// (E_Operate_Activity_Type)1.
        /// </summary>
        public void OpenType(int _type = 1)
        {
            if (this.IsShowing)
            {
                // Close must run before the assignment below, because Close resets EOpenType to
                // CommonActivit; the other order would lose the requested type.
                this.Close();
            }
            // The int is cast without a check; a value outside the enum is stored unchanged.
            EOpenType = (E_Operate_Activity_Type)_type;
            // If IsShowing were still true here, Open's own Close would reset the type that was
            // just stored.
            Open();
        }

        /// <summary>
        /// Only forwards to the base; this class adds no setup of its own.
        /// </summary>
        public override void InitLogic()
        {
            base.InitLogic();
        }

        /// <summary>
        /// Only forwards to the base; panel wiring is not done here.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public override void Close()
        {
            // Reset before base.Close, so the next plain Open with no OpenType shows
            // CommonActivit.
            EOpenType = E_Operate_Activity_Type.CommonActivit;
            // Clearing here means a registered handler lasts for a single opening only.
            EventOperateWndShow = null;
            base.Close();
        }

        public override void ReconnectRefresh()
        {
            // Requests again after a reconnect, because data may have changed while the client was
            // offline.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CRequestOperation();
            // The request is sent before base.ReconnectRefresh, the same order Open uses before
            // base.Open.
            base.ReconnectRefresh();
        }

        public override void RefreshVisible()
        {
            // The base refresh runs first, and the callback check below follows it.
            base.RefreshVisible();
            // Fires only when the window is truly visible and on top of the stack, so a window
            // covering it suppresses the callback.
            if (IsRealVisible() && UILogicManager.Instance.UiLogicIsShowTop(this) && EventOperateWndShow != null)
                EventOperateWndShow();
        }
    }
}
