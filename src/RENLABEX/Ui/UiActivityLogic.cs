/*
 * Drives the activity window: Open logs the first visit, registers its prefabs, builds the
 * activity type list and subscribes to reward refreshes, which are relayed to the view through
 * EventRefreshActivityReward until Close unsubscribes. The view reads activity lists per type,
 * preheat entries and the two experience-bar values, and sends reward claims through the activity
 * module. AnalyseParas selects the initial activity type and id, SetUpDefaultTypeFilter chooses
 * the default tab, and a lazily created tip logic shows activity details. Close stores the current
 * experience as the old one, so the next opening reads it as the previous value.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.SDK;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiActivityLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 活动主窗口预制体路径
        /// </summary>
        public const string const_strActivityWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/ui_Event_EventMainWindow.prefab";

        /// <summary>
        /// 获读经验条预制
        /// </summary>
        public const string const_strActivityRewardPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventWindow_progressbarThumb.prefab";

        /// <summary>
        /// 周活动item预制体路径
        /// </summary>
        public const string const_strActivityWeekEventlistModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventMainWindow_weekeventlistModel.prefab";

        /// <summary>
        /// 活动item预制体路径
        /// </summary>
        public const string const_strActivityEventListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventMainWindow_eventlistModel.prefab";

        #region 活动详情面板
        /// <summary>
        /// 活动详情面板路径
        /// </summary>
        public const string const_strActivityWeekTablePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventMainWindow_weekevent.prefab";

        /// <summary>
        /// 活动详情里面的活动item
        /// </summary>
        public const string const_strActivityWeekItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventMainWindow_weekeventlistModel.prefab";
        #endregion

        /// <summary>
        /// 模块管理
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        private int m_nOldRewardPos;  //奖励经验旧数值
        private int m_nCurPos;   //奖励经验当前数值

        public DelegateRefreshActivityReward EventRefreshActivityReward;
        /// <summary>
        /// 预热tips
        /// </summary>
        private UiActivtyTipLogic m_uiActivityTipsLogic;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiActivityLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 活动界面经验条上次的数值
        /// </summary>
        public int nOldRewardPos
        {
            // Refreshes the cached value from m_nCurActivityEXP whenever activity info exists;
            // without it, the last cached value is returned, which is 0 if none was ever read.
            get
            {

                if (m_iMoudlePlay.LogicActivity.aSysActivityInfo != null)
                {
                    m_nOldRewardPos = m_iMoudlePlay.LogicActivity.aSysActivityInfo.m_nCurActivityEXP;
                }
                return m_nOldRewardPos;
            }
        }

        /// <summary>
        /// 活动界面经验条当前数值
        /// </summary>
        public int nCurRewerdsPos
        {
            get
            {
                // Same caching as nOldRewardPos, but the value comes from the day's experience,
                // ndayExperience.
                if (m_iMoudlePlay.LogicActivity.aSysActivityInfo != null)
                {
                    m_nCurPos = m_iMoudlePlay.LogicActivity.aSysActivityInfo.ndayExperience;
                }
                return m_nCurPos;
            }
        }

        /// <summary>
        /// Either 1 or 0 as set by SetUpDefaultTypeFilter; Close resets it to 0.
        /// </summary>
        public int nDefaultTypeFilter { get; private set; }

        public override void Open()
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.Master.LogReport.CheckSendLogReport(ELogReportType.FIRSTOPEN_ACTIVITY);
            }

            AddNeedResources(const_strActivityWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strActivityRewardPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strActivityWeekEventlistModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strActivityEventListPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strActivityWeekTablePath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strActivityWeekItemPanel, TUiResourceType.EPanel, false);

            // The type list is built before base.Open, and the reward handler is added once per
            // Open, to be removed in Close.
            m_iMoudlePlay.LogicActivity.SetActivityTypeList();
            m_iMoudlePlay.LogicActivity.EventRefreshActivityReward += (OnRefreshActityReward);
            base.Open();
        }

        public CUpdatePreheatInfo GetUpdatePreheatInfo(int index)
        {
            // An index equal to or above the preheat list's count returns null instead of
            // throwing.
            if (index >= m_iMoudlePlay.LogicActivity.LtUpdatePreheatInfo.Count)
            {
                return null;
            }
            return m_iMoudlePlay.LogicActivity.LtUpdatePreheatInfo[index];
        }

        /// <summary>
        /// 更新旧值(刷新进度条横坐标记录)
        /// </summary>
        public void SetLastExp()
        {
            if (m_iMoudlePlay.LogicActivity.aSysActivityInfo != null)
            {
                // Copies the current day experience into the stored old value, so the next
                // nOldRewardPos read equals the value current now; does nothing without activity
                // info.
                m_iMoudlePlay.LogicActivity.aSysActivityInfo.m_nCurActivityEXP = nCurRewerdsPos;
            }
        }

        public override void Close()
        {
            nDefaultTypeFilter = 0;
            // Runs before the handler is removed and the tip logic dropped, so the old experience
            // value is saved on every close.
            SetLastExp();
            m_iMoudlePlay.LogicActivity.EventRefreshActivityReward -= (OnRefreshActityReward);
            // Dropping the tip logic makes the next OpenDetailTips build a new one.
            m_uiActivityTipsLogic = null;
            base.Close();
        }

        private void OnRefreshActityReward(E_RewardType type, int nIndex)
        {
            if (EventRefreshActivityReward != null)
            {
                EventRefreshActivityReward(type, nIndex);
            }
        }

        public void OpenDetailTips(CActivityInfo aActivityInfo, int nCurBookMark, int nIndex = -1, bool isShow = false)
        {
            // The tip logic is created on first use and reused by both overloads until Close
            // clears it.
            if (m_uiActivityTipsLogic == null)
            {
                m_uiActivityTipsLogic = new UiActivtyTipLogic(m_iMoudlePlay);
            }
            m_uiActivityTipsLogic.Open(nCurBookMark, aActivityInfo, nIndex, isShow);
        }

        public void OpenDetailTips(int aActivityInfo)
        {
            if (m_uiActivityTipsLogic == null)
            {
                m_uiActivityTipsLogic = new UiActivtyTipLogic(m_iMoudlePlay);
            }
            m_uiActivityTipsLogic.Open(aActivityInfo);
        }

        public List<CActivityInfo> GetActivityList(E_ActivityType eType)
        {
            // Each call sends a tracking event before returning the module's list.
            AppsFlyerOpenUi(eType);
            return m_iMoudlePlay.LogicActivity.GetActivityList(eType);
        }

        private void AppsFlyerOpenUi(E_ActivityType eType)
        {
            CSDKAppsFlyerInfo info = new CSDKAppsFlyerInfo();
            // Day sends value 1 and LimitTime value 2, both under event custom_active and key
            // check_daily; other types leave the info fields at their defaults, and the info is
            // still sent.
            switch (eType)
            {
                case E_ActivityType.Day:
                    info.strEventName = "custom_active";
                    info.strEventValuesKey = "check_daily";
                    info.strEventValuesValue = "1";
                    break;
                case E_ActivityType.LimitTime:
                    info.strEventName = "custom_active";
                    info.strEventValuesKey = "check_daily";
                    info.strEventValuesValue = "2";
                    break;
            }
            // The event goes through the Android bridge only outside the Unity editor.
            if (!Application.isEditor)
            {
                AndroidFunctionLinker.Instance.AppsFlyerEvent(info);
            }
        }

        public void SendGetRewardMsg(int nGetType, int rewardIndex)
        {
            m_iMoudlePlay.LogicActivity.GetActivityReward(nGetType, rewardIndex);
        }

        public bool GetIsExpired(ActiveBaseData aActiveData)
        {
            return m_iMoudlePlay.LogicActivity.GetIsExpired(aActiveData);
        }

        /// <summary>
        /// 活动类型
        /// </summary>
        private E_ActivityType m_eActivityType;

        public E_ActivityType ActivityType
        {
            get { return m_eActivityType; }
        }

        private int m_nActivityId;

        public int ActivityId
        {
            get { return m_nActivityId; }
        }

        /// <summary>
        /// 设置是否默认打开周活动标签
        /// </summary>
        /// <param name="taskTarget"></param>
        public void SetUpDefaultTypeFilter(string taskTarget)
        {
            // Compares the string with each enum value's decimal text, so taskTarget must hold the
            // number, not the enum name. A match on either model selects filter 1; anything else,
            // null included, gives 0.
            if (taskTarget == ((int)E_TaskTarget.SingleModel).ToString() ||
                taskTarget == ((int)E_TaskTarget.SurvivalModel).ToString())
            {
                nDefaultTypeFilter = 1;
            }
            else
            {
                nDefaultTypeFilter = 0;
            }
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // A first parameter of 0 defaults to the Day type; any other value is cast directly,
            // with no check that it names a defined E_ActivityType. The second parameter becomes
            // ActivityId, and both are set before base.AnalyseParas runs.
            if (nPara1 == 0)
            {
                m_eActivityType = E_ActivityType.Day;
            }
            else
            {
                m_eActivityType = (E_ActivityType)nPara1;
            }
            m_nActivityId = nPara2;
            base.AnalyseParas(nPara1, nPara2);
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_Activity;
        }

        public delegate void DelegateRefreshActivityReward(E_RewardType type, int nIndex);
    }
}
