/*
 * Client-side activity logic that turns the server's activity messages into cached state, UI
 * callbacks, dispatcher messages and main-screen notices. Create registers one handler per message
 * id with ATPackage and Release removes the same handlers, then clears the caches. A non-empty 639
 * message builds m_aSysActivityInfo, and later 640, 642, 652, 666 and 921 messages update the
 * entries in it. SetActivityTypeList must run after that data exists: it sorts the entries into
 * day, limit-time, festival, coming and week-calendar buckets, which GetActivityList then filters,
 * verifies and orders for display. Time helpers compare the server clock with configured dates,
 * weekdays and HH:MM:SS strings, and JumpOnClick turns an activity's jump setting into opening a
 * UI or path-finding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Game
{

    /// <summary>
    /// Takes the CMoudlePlay it works through in its constructor. Nearly every read of activity
    /// data goes through m_aSysActivityInfo, which stays null until the first 639 message that
    /// lists at least one activity, so public getters and handlers test it before use.
    /// </summary>
    public class CLogicActivity : CLogicBase
    {
        /// <summary>
        /// Set only in the constructor. Every request sent to the server, every UI it opens and
        /// every path-find goes through this object, directly or through the MoudlePlay property.
        /// </summary>
        CMoudlePlay m_iMoudlePlay = null;

        /// <summary>
        /// Signatures for the public callback fields below. Each field starts null and is invoked
        /// only after a null check, so a view subscribes by assigning or combining handlers, and
        /// the handlers in this class call them while processing a server message.
        /// </summary>
        public delegate void DelegateRefreshActivityReward(E_RewardType type, int nIndex);
        public delegate void DelegateUpdateReginstCondition(int aActiveId);
        public delegate void DelegateUpdateActivityWeekExp();
        public delegate void DelegateUpdateActivity(List<CActivityInfo> ltActivityInfo);
        public delegate void DelegatUpdatePreheat();
        public delegate void DlegateUpdateAppointment();
        /// <summary>
        /// Receives the remaining seconds, activity id and open flag exactly as UpdateDJSInfoMsg
        /// reads them from message 2810, with no conversion.
        /// </summary>
        public delegate void DelegateUpdateActivityDJS(int timer,int activityId,bool isOpen);
        /// <summary>
        /// Raised both by the 9999 page-jump case of JumpOnClick, when the role's feng shui level
        /// is high enough, and by OpenQuickUse.
        /// </summary>
        public delegate void DelegateDiggingTreasureOpenQuickUse();

        /// <summary>刷新活动奖励回调</summary>
        public DelegateRefreshActivityReward EventRefreshActivityReward = null;
        /// <summary>更新注册条件回调</summary>
        public DelegateUpdateReginstCondition EventUpdateReginstCondition = null;
        /// <summary>更新活动经验回调</summary>
        public DelegateUpdateActivityWeekExp EventUpdateActivityWeekExp = null;
        /// <summary>更新活动信息</summary>
        public DelegateUpdateActivity EventUpdateActivityInfo = null;
        /// <summary>更新预告</summary>
        public DelegatUpdatePreheat EventUpdatePreheat = null;
        /// <summary>更新预约</summary>
        public DlegateUpdateAppointment EventUpdateAppointment = null;
        /// <summary>更新倒计时</summary>
        public DelegateUpdateActivityDJS EventUpdateDJSInfo = null;

        /// <summary>
        /// 系统活动信息
        /// </summary>
        SysActivityInfo m_aSysActivityInfo = null;

        /// <summary>
        /// 更新预告信息
        /// </summary>
        List<CUpdatePreheatInfo> m_ltUpdatePreheatInfo = null;

        /// <summary>
        /// 领取的经验值类型
        /// </summary>
        E_RewardType m_eRewardType;

        /// <summary>
        /// 当前使用Npc
        /// </summary>
        int m_nNpcId = 0; 

        /// <summary>一键使用回调</summary>
        public DelegateDiggingTreasureOpenQuickUse EventDiggingTreasureOpenQuickUse = null;

        //当天活动列表
        List<CActivityInfo> m_ltDayAnctivity = new List<CActivityInfo>();
        //限时活动
        List<CActivityInfo> m_ltLimitTimeAnctivity = new List<CActivityInfo>();
        //节日活动
        List<CActivityInfo> m_ltFestivalActivity = new List<CActivityInfo>();
        //未开启活动
        List<CActivityInfo> m_ltComingActivity = new List<CActivityInfo>();
        //本周活动
        List<CActivityInfo> m_ltWeekCalendarAnctivity = new List<CActivityInfo>();
        //日历上的本周活动数据
        List<CWeekActivity> m_ltAllCalendarActivity = new List<CWeekActivity>();
        //重新组合以后得到的至尊版的所需要的所有的活动
        List<CActivityInfo> m_ltAllActivityInfos = null;
        //重新组合以后得到的可选版的所需要的所有的活动
        List<CActivityInfo> m_ltOpetionalActivityInfos = null;

        //重新组合以后的至尊所应有的排序活动列表
        List<CActivityInfo> m_ltTheAllActivity_pretend = new List<CActivityInfo>();

        //弹出框逻辑
        UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();

        /// <summary>
        /// 获取本周 活动
        /// </summary>
        public List<WeekActivityInfo> TheWeekActivityInfos = new List<WeekActivityInfo>();

        /// <summary>界面展示的恶魔塔开启倒计时时间</summary>
        private int _DemonTowerOpenTime = 0;
        /// <summary>界面展示的恶魔塔关闭倒计时时间</summary>
        private int m_nDemonTowerOverTime = 0;

        /// <summary>
        /// 日常，限时用，检查报名进入条件用的临时缓存（不释放）
        /// </summary>
        private List<CActivityInfo> _catchListInfos = new List<CActivityInfo>();

        /// <summary>
        /// 车形信息，数据来源于：ActivityBaseData.week_show;
        /// </summary>
        public class WeekActivityInfo
        {
            /// <summary>
            /// 活动 Id
            /// </summary>
            public int theActivityID;

            /// <summary>
            /// 星期（缩写）：星一
            /// </summary>
            public string theWeek_x;

            /// <summary>
            /// 奖励Id
            /// </summary>
            public int[] theRewardIDs;

            /// <summary>
            /// 左側图片
            /// </summary>
            public int theTextureID;

            /// <summary>
            /// 多少天后开启（说明）
            /// </summary>
            public string theOpenDes;

            /// <summary>
            /// 时间
            /// </summary>
            public string theOpenTime;

            /// <summary>
            /// 今天
            /// </summary>
            public bool isToday;
            /// <summary>
            /// 活动主体（如果是车形活动的话，此项用于显示各种报名次数）
            /// </summary>
            public CActivityInfo aActivityInfo;

        }


        public override void Update(float fDeltaTime)
        {
            // This class does no per-frame work. Its only countdowns, the demon tower times, are
            // stored as absolute TickCount deadlines rather than counted down here.
            base.Update(fDeltaTime);

     
		}

        /// <summary>
        /// Returns the same object as m_iMoudlePlay. The notice and union code in the message
        /// handlers uses this property, while the senders use the field.
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

		public CLogicActivity(CMoudlePlay iMoudlePlay)
        {
            // Only stores the owner. Message handlers are hooked up in Create, so until Create
            // runs no server data reaches this object.
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Undoes Create in the same order. Each handler must be removed with the same message id
        /// and method it was registered with, or the packet layer keeps calling into a released
        /// object.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SsendSysActivitysMsg639>(639, GetActivityInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SupdateActivityInfoMsg640>(640, UpdateActivityInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SrewardExperienceResultMsg642>(642, GetRewardWexprienceMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SupdateActivityStateMsg652>(652, UpdateActivityChangeListMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateActCanEnterMsg666>(666, UpdateFesivalActivityMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SCloseActivityMsg921>(921, HandleCloseActivityMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SActivityDemonTowerCountDown1092>(1092, HandleDemonTowerCountDown);
            ATPackage.Instance.UnregistResponseCallBack<message.SDemonTowerCountdown1142>(1142, DemonTowerOverTimeEvt);
            ATPackage.Instance.UnregistResponseCallBack<message.SPreheatAppointmentResultMsg20037>(20037, HandlerSPreheatAppointmentResultMsg20037);
            ATPackage.Instance.UnregistResponseCallBack<message.SPreviewInfoResultMsg20039>(20039, HandlerSPreviewInfoResultMsg20039);
            ATPackage.Instance.UnregistResponseCallBack<message.SActivitySysTimeNoticeMsg2810>(2810, UpdateDJSInfoMsg);

            // The bucket lists are cleared but kept, because SetActivityTypeList adds into them
            // without allocating. The server info and the preheat list are set to null instead,
            // and the getters and handlers test for null.
            if (m_ltDayAnctivity != null)
            {
                m_ltDayAnctivity.Clear();
            }
            if (m_ltFestivalActivity != null)
            {
                m_ltFestivalActivity.Clear();
            }
            if (m_ltLimitTimeAnctivity != null)
            {
                m_ltLimitTimeAnctivity.Clear();
            }
            if (m_ltWeekCalendarAnctivity != null)
            {
                m_ltWeekCalendarAnctivity.Clear();
            }
            if (m_ltComingActivity != null)
            {
                m_ltComingActivity.Clear();
            }

            if (m_aSysActivityInfo != null)
            {
                // The activity entries are cleared through SysActivityInfo before the reference is
                // dropped, so any code still holding the old object sees it empty as well.
                m_aSysActivityInfo.ClearAllActivity();
                m_aSysActivityInfo = null;
            }
            if (m_ltUpdatePreheatInfo != null)
            {
                m_ltUpdatePreheatInfo.Clear();
                m_ltUpdatePreheatInfo = null;
            }
            // Resets the NPC last chosen by a FindNPC jump. The optional list is dropped and
            // GetActivityList creates it again on demand. _catchListInfos is only cleared because
            // it is reused as a scratch buffer.
            m_nNpcId = 0;
            m_ltOpetionalActivityInfos = null;

            _catchListInfos.Clear();
            base.Release();
        }


        public override void Create()
        {
            // base.Create runs before the registrations. This list and the one in Release must
            // name the same ids and methods pair for pair.
            base.Create();
            ATPackage.Instance.RegistResponseCallback<message.SsendSysActivitysMsg639>(639, GetActivityInfoMsg);
            ATPackage.Instance.RegistResponseCallback<message.SupdateActivityInfoMsg640>(640, UpdateActivityInfoMsg);
            ATPackage.Instance.RegistResponseCallback<message.SrewardExperienceResultMsg642>(642, GetRewardWexprienceMsg);
            ATPackage.Instance.RegistResponseCallback<message.SupdateActivityStateMsg652>(652, UpdateActivityChangeListMsg);
            ATPackage.Instance.RegistResponseCallback<message.SUpdateActCanEnterMsg666>(666, UpdateFesivalActivityMsg);
            ATPackage.Instance.RegistResponseCallback<message.SCloseActivityMsg921>(921, HandleCloseActivityMsg);
            ATPackage.Instance.RegistResponseCallback<message.SActivityDemonTowerCountDown1092>(1092, HandleDemonTowerCountDown);
            ATPackage.Instance.RegistResponseCallback<message.SDemonTowerCountdown1142>(1142, DemonTowerOverTimeEvt);
            ATPackage.Instance.RegistResponseCallback<message.SPreheatAppointmentResultMsg20037>(20037, HandlerSPreheatAppointmentResultMsg20037);
            ATPackage.Instance.RegistResponseCallback<message.SPreviewInfoResultMsg20039>(20039, HandlerSPreviewInfoResultMsg20039);
            ATPackage.Instance.RegistResponseCallback<message.SActivitySysTimeNoticeMsg2810>(2810, UpdateDJSInfoMsg);
        }



        //发送领取经验奖励
        public void GetActivityReward(int nGetType, int rewardIndex)
        {
            // Only sends the claim request and changes nothing locally. The claimed index is
            // recorded when GetRewardWexprienceMsg receives a successful 642 reply.
            message.CrewardExperienceMsg641 obj_GetActivityReward = new message.CrewardExperienceMsg641();
            obj_GetActivityReward.type = nGetType;
            obj_GetActivityReward.rewardIndex = rewardIndex;
            ATPackage.Instance.SendToServer(obj_GetActivityReward, m_iMoudlePlay.Master.NetGame);
        }

        //获取即将开放 活动
        public void GetUpdatePreheatInfo()
        {
            // Only a request. The list arrives in HandlerSPreviewInfoResultMsg20039, which
            // rebuilds LtUpdatePreheatInfo and raises EventUpdatePreheat.
            message.CGetPreviewInfoMsg20038 obj_GetUpdatePreheatInfo = new message.CGetPreviewInfoMsg20038();
            ATPackage.Instance.SendToServer(obj_GetUpdatePreheatInfo, m_iMoudlePlay.Master.NetGame);
        }

        //预约活动  -- > 发送行为
        public void AppointmentPreheat(int preHeatId)
        {
            // The 20037 reply only raises EventUpdateAppointment when it succeeds. No appointment
            // state is kept here, so the view must refresh from its own data or request the
            // preview list again.
            message.CPreheatAppointmentMsg20036 obj_AppointmentPreheat = new message.CPreheatAppointmentMsg20036();
            obj_AppointmentPreheat.id = preHeatId;
            ATPackage.Instance.SendToServer(obj_AppointmentPreheat, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>服务器下发的活动信息
        /// </summary>
        public SysActivityInfo aSysActivityInfo
        {
            // Null before the first non-empty 639 message and again after Release. Callers must
            // check it before reading ltActivityInfo.
            get { return m_aSysActivityInfo; }
        }

        /// <summary>活动预告信息
        /// </summary>
        public List<CUpdatePreheatInfo> LtUpdatePreheatInfo
        {
            // Null until the first non-empty 20039 reply arrives and again after Release. It holds
            // only the entries that passed the day filter in that handler.
            get { return m_ltUpdatePreheatInfo; }
        }


        #region 协议事件处理
        //获取活动信息
        void GetActivityInfoMsg(message.SsendSysActivitysMsg639 obj)
        {
            // An empty or missing list leaves the previous SysActivityInfo in place and raises no
            // events. A reply without activities therefore does not wipe what the panel shows.
            if (obj.activityInfo != null && obj.activityInfo.Count > 0)
            {
                m_aSysActivityInfo = new SysActivityInfo(m_iMoudlePlay, obj.activityInfo);
                // Experience totals and claimed reward indices must be set before
                // UpdateActivityRedPoint runs, because it compares them with the configured reward
                // thresholds.
                m_aSysActivityInfo.SetExperienceInfo(obj.dayExperience, obj.dayRewardIndex, obj.weekExperience, obj.weekRewardIndex);
                UpdateActivityRedPoint();

                if (EventUpdateActivityInfo != null)
                {
                    EventUpdateActivityInfo(m_aSysActivityInfo.ltActivityInfo);
                }
                
                // Dispatched after the delegate, for listeners that use the message dispatcher
                // rather than the public callback fields.
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_ActivityInit, null);
            }
        }

        //获取即将开放活动  
        void HandlerSPreviewInfoResultMsg20039(message.SPreviewInfoResultMsg20039 msg)
        {
            // The list is cleared and rebuilt only when the reply has entries. An empty reply
            // keeps the old list and does not raise EventUpdatePreheat.
            if (msg.updatePreheatInfo != null && msg.updatePreheatInfo.Count > 0)
            {
                if (m_ltUpdatePreheatInfo == null)
                {
                    m_ltUpdatePreheatInfo = new List<CUpdatePreheatInfo>();
                }
                m_ltUpdatePreheatInfo.Clear();
                for (int i = 0; i < msg.updatePreheatInfo.Count; i++)
                {
                   // The server time and each entry's endTime are both converted by the
                   // millisecond variant of the converter, so the two dates compared below are
                   // built the same way.
                   System.DateTime dateTimeNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                    System.DateTime endDateTime = CTools.ConvertIntMsDateTime(msg.updatePreheatInfo[i].endTime);
                    // Whole calendar days between the two dates are counted, so an end date in a
                    // later month still gives a positive number.
                    var days = (endDateTime.Date - dateTimeNow.Date).Days;

                    // Only entries whose end date falls at least one calendar day after today are
                    // kept. With today the 10th, an end on the 11th gives 1 and is kept, while an
                    // end later on the 10th gives 0 and is dropped.
                    if (days >0)
                    {
                        CUpdatePreheatInfo aPreheatInfo = new CUpdatePreheatInfo();
                        aPreheatInfo.SetUp(msg.updatePreheatInfo[i]);
                        m_ltUpdatePreheatInfo.Add(aPreheatInfo);
                    }
                   
                }

                if (EventUpdatePreheat != null)
                {
                    EventUpdatePreheat();
                }
            }

        }


        //预约活动返回
        void HandlerSPreheatAppointmentResultMsg20037(message.SPreheatAppointmentResultMsg20037 msg)
        {
            // A failed appointment is silent: no callback fires and nothing is stored.
            if (msg.result)
            {
                if (EventUpdateAppointment != null)
                {
                    EventUpdateAppointment();
                }
            }

        }

        void UpdateDJSInfoMsg(message.SActivitySysTimeNoticeMsg2810 obj)
        {

            // Forwards the countdown unchanged and caches nothing. A panel that subscribes after a
            // 2810 message has arrived sees no countdown until the next one.
            if (obj!=null)
            {
                Debug.Log("--------------  obj 不 为 空  ------------");
                int timer = obj.remainSec;
                int activityId = obj.activityId;
                bool isOpen = obj.isOpen;
                if (EventUpdateDJSInfo != null){
                    EventUpdateDJSInfo(timer,activityId,isOpen);
                }
            }
        }

        //活动信息更新
        void UpdateActivityInfoMsg(message.SupdateActivityInfoMsg640 obj)
        {
            // Updates are dropped until a 639 message has created m_aSysActivityInfo, because
            // there is no list to merge them into yet.
            if (m_aSysActivityInfo != null)
            {
                // The new experience totals are passed in here, so the week-experience callback
                // and the red point refresh below both read the updated values.
                m_aSysActivityInfo.UpdateActivityInfo(obj.activityInfo, obj.dayExperience, obj.weekExperience);

                if (EventUpdateActivityWeekExp != null)
                {
                    EventUpdateActivityWeekExp();
                }

                if (EventUpdateActivityInfo != null)
                {
                    EventUpdateActivityInfo(m_aSysActivityInfo.ltActivityInfo);
                }
                UpdateActivityRedPoint();
            }
        }


        //更新红点信息
        private void UpdateActivityRedPoint()
        {
            // Reads m_aSysActivityInfo without a null test, so callers must run it only after that
            // object exists. ltDayRewardIndex holds 1-based indices while the config array is
            // 0-based, hence i + 1. Example: thresholds 20, 40 and 60, day experience 45, claimed
            // {1}. At i = 1, index 2 is unclaimed and 45 >= 40, so the red point is turned on and
            // the scan stops.
            for (int i = 0; i < GameConfigData.Get().arrActivityDayReward.Length; i++)
            {
                if (!m_aSysActivityInfo.ltDayRewardIndex.Contains(i + 1)
                    && m_aSysActivityInfo.ndayExperience >= GameConfigData.Get().arrActivityDayReward[i].nId)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Activity, true);
                    return;
                }
            }
            // Week rewards are claimed in order. nweekExerienceIndex is the next index to claim,
            // so only that one threshold is tested, and once the index reaches the array length no
            // week reward can turn the red point on.
            if (m_aSysActivityInfo.nweekExerienceIndex < GameConfigData.Get().arrActivityWeekReward.Length && m_aSysActivityInfo.nweekExpertience 
                >= GameConfigData.Get().arrActivityWeekReward[m_aSysActivityInfo.nweekExerienceIndex].nId)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Activity, true);
                return;
            }
            // Reached only when no reward can be claimed, so the red point is turned off
            // explicitly rather than left in its earlier state.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Activity, false);
        }


        //领取奖励
        private void GetRewardWexprienceMsg(message.SrewardExperienceResultMsg642 obj)
        {
            // The reward type is stored even when the claim failed, but cached state, callbacks
            // and the red point change only on success.
            m_eRewardType =(E_RewardType) obj.type;
            if (obj.result)
            {
                // A day claim adds its index to the claimed list. A week claim replaces the single
                // next-index value with the index from the reply, which UpdateActivityRedPoint
                // then uses as the next threshold to test.
                switch (m_eRewardType)
                {
                    case E_RewardType.Day:
                        if (m_aSysActivityInfo != null)
                        {
                            m_aSysActivityInfo.ltDayRewardIndex.Add(obj.rewardIndex);
                        }
                        break;
                    case E_RewardType.Week:
                        m_aSysActivityInfo.nweekExerienceIndex = obj.rewardIndex;
                        break;
                }
                // The callback runs before the red point refresh, so a listener that reads the red
                // point state from inside the callback still sees the old value.
                if (EventRefreshActivityReward != null)
                {
                    EventRefreshActivityReward(m_eRewardType, obj.rewardIndex);
                }
                UpdateActivityRedPoint();
            }
        }

        //活动状态变化
        private void UpdateActivityChangeListMsg(message.SupdateActivityStateMsg652 obj)
        {

            // Each reported state is compared by id with every cached entry, so the cost is
            // reports times cached entries, and ids that are not cached are ignored. Unlike the
            // other handlers, this one does not raise EventUpdateActivityInfo.
            if (m_aSysActivityInfo != null
                && m_aSysActivityInfo.ltActivityInfo != null
                && obj.activityInfo != null)
            {
                for (int i = 0; i < obj.activityInfo.Count; i++)
                {
                    for (int j = 0; j < m_aSysActivityInfo.ltActivityInfo.Count; j++)
                    {
                        if (m_aSysActivityInfo.ltActivityInfo[j].nActivityId == obj.activityInfo[i].activityId)
                        {
                            m_aSysActivityInfo.ltActivityInfo[j].SetActivityState(obj.activityInfo[i].isopen);
                            // continue moves to the next cached entry. An activity without config
                            // data still gets its new open state, but no dispatcher message or
                            // notice is sent for it.
                            if (m_aSysActivityInfo.ltActivityInfo[j].aActiveData == null)
                            {
                                continue;
                            }
                            if (m_aSysActivityInfo.ltActivityInfo[j].aActiveData.function_id == 32) // 恶魔塔
                            {
                                // Sending the open message needs both IsOpen and ActCanEnter. Any
                                // other combination sends the close message, so an activity that
                                // is open but not yet enterable is treated as closed.
                                if (m_aSysActivityInfo.ltActivityInfo[j].IsOpen && m_aSysActivityInfo.ltActivityInfo[j].ActCanEnter)
                                    Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_DemonTowerOpen, null);
                                else
                                    Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_DemonTowerClose, null);
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[j].aActiveData.function_id == 20) //禁卫军战
                            {
                                // When the war is open and enterable, the open notice is removed
                                // before it is added again, and the tip notice is removed as well.
                                // Otherwise the open notice goes away and the tip returns only
                                // when LogicUnionWar.IsShowUnionWarTip is set.
                                if (m_aSysActivityInfo.ltActivityInfo[j].IsOpen && m_aSysActivityInfo.ltActivityInfo[j].ActCanEnter)
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarTip);
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarOpen);
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_UnionWarOpen, UnionWarCallBack);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarOpen);
                                    if (MoudlePlay.LogicUnionWar.IsShowUnionWarTip)
                                    {
                                        MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_UnionWarTip, UnionWarCallBack);
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }


        private void UpdateFesivalActivityMsg(message.SUpdateActCanEnterMsg666 obj)
        {
            // The message entries are first wrapped in ActCanEnterInfo objects, then matched
            // against the cached activities by id.
            List<ActCanEnterInfo> ActCanEnterInfos = new List<ActCanEnterInfo>();

            for (int i = 0; i < obj.actStateInfo.Count; i++)
            {
                if (obj.actStateInfo != null)
                {
                    ActCanEnterInfos.Add(new ActCanEnterInfo(obj.actStateInfo[i]));
                }
            }

            if (m_aSysActivityInfo != null)
            {
                for (int i = 0; i < m_aSysActivityInfo.ltActivityInfo.Count; i++)
                {
                    for (int j = 0; j < ActCanEnterInfos.Count; j++)
                    {
                        // Only entries already marked open take the new enter flag. For a closed
                        // entry the report is ignored and its ActCanEnter keeps its previous
                        // value.
                        if (m_aSysActivityInfo.ltActivityInfo[i].IsOpen && m_aSysActivityInfo.ltActivityInfo[i].nActivityId == ActCanEnterInfos[j].nActivityId)
                        {
                            m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter = ActCanEnterInfos[j].IsCanEnter;

                            // When a shortcut activity (nIsShortcut 1) becomes enterable, it goes
                            // through ApplyActivityActive, which runs its own checks before it may
                            // show the join prompt.
                            if (ActCanEnterInfos[j].IsCanEnter)
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData != null && m_aSysActivityInfo.ltActivityInfo[i].aActiveData.nIsShortcut == 1)
                                {
                                    ApplyActivityActive(m_aSysActivityInfo.ltActivityInfo[i]);
                                }
                            }

                            // These checks by fixed activity id run before the aActiveData null
                            // check below, so their notices update even for entries that have no
                            // config data. Each one adds its notice when the activity is enterable
                            // and removes it otherwise.
                            if (m_aSysActivityInfo.ltActivityInfo[i].nActivityId == 94000021) //5V5竞技
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Ladder_5V5, Ladder_5V5);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Ladder_5V5);
                                }
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].nActivityId == 94000012) //10V10竞技
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Ladder_10V10, Ladder_10V10);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Ladder_10V10);
                                }
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].nActivityId == 94000058) //1V1竞技
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.SoloWar, SoloWar);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.SoloWar);
                                }
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].nActivityId == 94000060) //3V3竞技
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.RaidersLostArk, RaidersLostArk);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.RaidersLostArk);
                                }
                            }

                            // break ends the search for this cached entry. When config data is
                            // missing, the function-id notices below are skipped but the fixed-id
                            // notices above have already been updated.
                            if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData == null)
                            {
                                break;
                            }

                            if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.function_id == 38) // 抢材料活动
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.GrabMaterial, GrabMaterial);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.GrabMaterial);
                                }
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.function_id == 30) // 护送镖车
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    // Which panel to open is decided when the notice is clicked,
                                    // not now. A player who is in an escort team at that moment
                                    // gets the team panel, and anyone else gets the escort list.
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.TransportDartCar, () =>
                                    {
                                        if (MoudlePlay.TeamLogic.InTeam() && MoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam)
                                            MoudlePlay.OpenFunction(E_UIForType.UI_EscortTeam);
                                        else
                                            MoudlePlay.OpenFunction(E_UIForType.UI_EscortList);
                                    });
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.TransportDartCar);
                                }
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.function_id == 32) // 恶魔塔
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].IsOpen && m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                    Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_DemonTowerOpen, null);
                                else
                                    Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_DemonTowerClose, null);
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.function_id == 20) //军团战
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].IsOpen && m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarTip);
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarOpen);
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_UnionWarOpen, UnionWarCallBack);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarOpen);
                                    if (MoudlePlay.LogicUnionWar.IsShowUnionWarTip)
                                    {
                                        MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_UnionWarTip, UnionWarCallBack);
                                    }
                                }
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.function_id == 39) // 世界BOSS活动
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].IsOpen && m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    // GetResidueTime supplies the value passed as the last
                                    // AddNotice argument. It is the seconds left in the open range
                                    // that contains now, or one of the special values -2, 0 or -1
                                    // that method returns.
                                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.WorldBoss, WorldBoss, false,
                                        GetResidueTime(m_aSysActivityInfo.ltActivityInfo[i].aActiveData));
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.WorldBoss);
                                }
                            }
                            else if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.function_id == 40) // 军团入侵活动
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].IsOpen && m_aSysActivityInfo.ltActivityInfo[i].ActCanEnter)
                                {
                                    // This branch is the only one here that checks IsHasANotice
                                    // before adding, so no second add is attempted while an
                                    // invasion notice is already shown.
                                    if (!MoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.UnionInvade))
                                        MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.UnionInvade, MoudlePlay.LogicUnion.UnionInvade.OpenUnionInvade);
                                }
                                else
                                {
                                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.UnionInvade);
                                }
                            }
                            // Each cached entry takes at most one report. The first report with a
                            // matching id wins, and later reports with the same id are ignored for
                            // that entry.
                            break;
                        }
                    }
                }
                // The callback fires once, after all reports have been applied, even when none of
                // them matched a cached entry.
                if (EventUpdateActivityInfo != null)
                {
                    EventUpdateActivityInfo(m_aSysActivityInfo.ltActivityInfo);
                }
            } 
        }

        private void GrabMaterial()
        {
            // Uses its own message box instead of the shared m_aMessageBoxLogic, so this prompt
            // does not close an activity prompt that is already open.
            UiMessageBoxLogic aUiMsg = new UiMessageBoxLogic();
            aUiMsg.OpenAskBox(CTools.GetTextByStrID(90098252), CTools.GetTextByStrID(90098253), () =>
            {
                // On confirm, the player is path-found to the first close-jump of config entry
                // 94000039. nPara1 is used as the map and nPara2, nPara3Pos and nPara4Pos as the
                // x, y and z of the target. The box closes whether or not that config was found.
                if (AData<ActiveBaseData>.Dict.ContainsKey(94000039))
                {
                    ActiveBaseData data = AData<ActiveBaseData>.Dict[94000039];
                    if (data.arrCloseJumps != null && data.arrCloseJumps.Length > 0)
                    {
                        closeJump aCloseJump = data.arrCloseJumps[0];
                        if (aCloseJump != null)
                        {
                            Vector3 pos = new Vector3(aCloseJump.nPara2, aCloseJump.nPara3Pos, aCloseJump.nPara4Pos);
                            CSPFindPath spControl = new CSPFindPath(aCloseJump.nPara1, E_FindPathLevel.User, pos);
                            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, spControl);
                        }
                    }
                }
                aUiMsg.Close();
            });
        }

        private void SoloWar()
        {
            // The click actions from here to WorldBoss are passed to AddNotice above. Each one
            // only opens its UI and checks nothing first.
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_NewSoloWar);
        }

        private void RaidersLostArk()
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_RaidersLostArkMain);
        }


        private void Ladder_10V10()
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_LaddervCamp);
        }
        private void Ladder_5V5()
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_LadderTeam5v5);
        }

        void GotoUnionTransportDartCar(CActivityInfo aActivityInfo)
        {
            // Jumps with the pop-panel flag false. The confirm button of the ApplyActivityActive
            // prompt passes true instead.
            JumpOnClick(aActivityInfo, false);
        }

        private void UnionWarCallBack()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_UnionWar);
        }


        private void WorldBoss()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_WorldBoss);
        }



        private void HandleCloseActivityMsg(message.SCloseActivityMsg921 obj)
        {
            // Marks each cached entry whose id appears in the message as closed. Notices and
            // dispatcher messages are not updated here. The inner break stops scanning the id list
            // as soon as a match is found.
            if (m_aSysActivityInfo != null)
            {
                for (int i = 0; i < m_aSysActivityInfo.ltActivityInfo.Count; i++)
                {
                    for (int j = 0; j < obj.activityId.Count; j++)
                    {
                        if (m_aSysActivityInfo.ltActivityInfo[i].nActivityId == obj.activityId[j])
                        {
                            m_aSysActivityInfo.ltActivityInfo[i].SetActivityState(false);
                            break;
                        }
                    }
                }
            }

            // Raised whenever a cache exists, even if none of the closed ids matched an entry.
            if (EventUpdateActivityInfo != null && m_aSysActivityInfo != null)
            {
                EventUpdateActivityInfo(m_aSysActivityInfo.ltActivityInfo);
            }
        }

        private void OnRefreshActivityOpenTerm(CActivityInfo aActivityInfo)
        {
            // Only shortcut activities with config data go further. VerifyActive runs here, and
            // ApplyActivityActive calls it again and decides from that second result whether to
            // show the prompt.
            if (aActivityInfo != null && aActivityInfo.aActiveData != null)
            {
                if (aActivityInfo.aActiveData.nIsShortcut == 1)
                {
                    aActivityInfo.VerifyActive();
                    ApplyActivityActive(aActivityInfo);
                }
            }
        }


        void OnUpdateActivity(int aActiveId)
        {
            // Passes the activity id on unchanged to whoever subscribed to
            // EventUpdateReginstCondition.
            if (EventUpdateReginstCondition != null)
            {
                EventUpdateReginstCondition(aActiveId);
            }
        }
        #endregion


        /// <summary>
        /// 获取任务完成数量
        /// </summary>
        /// <param name="nTaskId">任务Id</param>
        /// <returns></returns>
        public int GetFinishCount(int nTaskId)
        {

            // Delegates to task tracking. SetActivityText uses the result as the {num} value in
            // task-condition hints.
            return m_iMoudlePlay.LogicTask.GetTaskTrackCount(nTaskId);
        }

        /// <summary>
        /// 通过活动Id获取活动信息
        /// </summary>
        /// <param name="nActivityId">活动Id</param>
        /// <returns></returns>
        public CActivityInfo GetActivityInfo(int nActivityId)
        {
            // Linear search that returns the first entry with the id. Returns null when there is
            // no cache, the cache is empty or the id is absent.
            if (m_aSysActivityInfo != null && m_aSysActivityInfo.ltActivityInfo != null && m_aSysActivityInfo.ltActivityInfo.Count > 0)
            {
                for (int i = 0; i < m_aSysActivityInfo.ltActivityInfo.Count; i++)
                {
                    if (m_aSysActivityInfo.ltActivityInfo[i].nActivityId == nActivityId)
                    {
                        return m_aSysActivityInfo.ltActivityInfo[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 通过活动类型获取活动信息
        /// </summary>
        /// <param name="ntype">活动类型</param>
        /// <returns></returns>
        public CActivityInfo GetActivityInfoByActicityType(E_ActivityFunctionType ntype)
        {
            // Returns the first entry whose config function_id equals the enum's numeric value.
            // Entries without config data never match, and the result is null without a cache.
            if (m_aSysActivityInfo != null && m_aSysActivityInfo.ltActivityInfo != null && m_aSysActivityInfo.ltActivityInfo.Count > 0)
            {
                for (int i = 0; i < m_aSysActivityInfo.ltActivityInfo.Count; i++)
                {
                    if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData != null && m_aSysActivityInfo.ltActivityInfo[i].aActiveData.function_id == (int)ntype)
                    {
                        return m_aSysActivityInfo.ltActivityInfo[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 检查指定Id的活动开启状态
        /// </summary>
        /// <param name="nActivityId">服务器定义的活动Id</param>
        /// <returns>活动关闭；活动开启；活动开启，但还未到活动开启时间</returns>
        public E_UnionActivityState CheckActivityOpenState(int nActivityId)
        {
            // An unknown id and a closed activity both give Close. OpenButTimeNotReady means the
            // server marks the activity open but ActCanEnter is still false.
            CActivityInfo aActivityInfo = GetActivityInfo(nActivityId);
            if (aActivityInfo != null)
            {
                if (aActivityInfo.IsOpen)
                {
                    if (aActivityInfo.ActCanEnter)
                    {
                        return E_UnionActivityState.Open;
                    }
                    else
                    {
                        return E_UnionActivityState.OpenButTimeNotReady;
                    }
                }
                else
                { 
                    return E_UnionActivityState.Close;
                }
            }
            return E_UnionActivityState.Close;
        }


        //活动启动方式-活动直接启动，有检查条件
        private void ApplyActivityActive(CActivityInfo aActivityInfo)
        {
            // Every check below returns early without telling the player. No prompt appears while
            // the player is in a union war. aActiveData is read without a null test, so callers
            // must pass an entry with config data, which both callers shown here check first.
            if (aActivityInfo != null && !m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                if (aActivityInfo.aActiveData.function_id == 32)//恶魔塔活动是特殊地图
                {

                    // Scans the whole DemonTowerData table. If the current world is any demon
                    // tower map, the prompt for function id 32 is suppressed.
                    foreach (var item in AData<DemonTowerData>.Dict)
                    {
                        if (item.Value.world_id == CGameMaster.Instance.MoudlePlay.CurWorldId)
                        {
                            return;
                        }
                    }
                }
                if (aActivityInfo.aActiveData.function_id == 6 ||
                        aActivityInfo.aActiveData.function_id == 21) //禁卫军战和拒刀阵共用一个提示
                {
                    // For function ids 6 and 21, players outside a union and union members who are
                    // neither president nor vice-president get no prompt.
                    if (!MoudlePlay.LogicUnion.InUnion())//都是非本军团
                    {
                        return;
                    }
                    else
                    {
                        if (!(MoudlePlay.LogicUnion.IsPresident() || MoudlePlay.LogicUnion.IsSubpresident())) //军团活动对于“军长”和“副军长”以外的成员
                        {
                            return;
                        }
                    }
                }

                // No prompt for function id 30 while LogicUnion.UnionEscort reports an escort in
                // progress.
                if (aActivityInfo.aActiveData.function_id == 30) // 运送物资机关入口
                {//正在运送物资则不加入提示弹窗
                    if (MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
                    {
                        return;
                    }
                }
                if(aActivityInfo.aActiveData.function_id == 39)
                {
                    // The world boss prompt needs the player out of boss combat and the activity
                    // both open and enterable. The generic code below does not test IsOpen for the
                    // other ids.
                    if(MoudlePlay.LogicWorldBoss.InWorldBossCombat || !(aActivityInfo.IsOpen && aActivityInfo.ActCanEnter))
                    {
                        return;
                    }
                }

                // The prompt appears only when VerifyActive succeeds and the jump state is neither
                // End nor Complete. An entry without a ButtonJumpType never shows it.
                if (aActivityInfo.VerifyActive())
                {
                    if (aActivityInfo.ButtonJumpType != null && aActivityInfo.ButtonJumpType.ActivityState != E_ActivityState.End
                        && aActivityInfo.ButtonJumpType.ActivityState != E_ActivityState.Complete)
                    {
                        if (m_aMessageBoxLogic == null)
                        {
                            m_aMessageBoxLogic = new UiMessageBoxLogic();
                        }
                        // The one shared box is closed before it is reopened, so a newer activity
                        // prompt takes the place of an older one instead of stacking on top of it.
                        m_aMessageBoxLogic.Close();
                        if (m_aMessageBoxLogic != null)
                        {
                            UiMessageBoxLogic.DelegateBtnCallBack _comeOnCallBack = () =>
                            {
                                // The listed function ids need union membership at the moment the
                                // player confirms. For 2, 19, 20, 30 and 31 this is the only
                                // membership check. For 6 and 21 it repeats the check made before
                                // the box opened.
                                if (aActivityInfo.aActiveData.function_id == 2
                                || aActivityInfo.aActiveData.function_id == 19
                                || aActivityInfo.aActiveData.function_id == 20
                                || aActivityInfo.aActiveData.function_id == 21
                                || aActivityInfo.aActiveData.function_id == 30
                                || aActivityInfo.aActiveData.function_id == 31
                                || aActivityInfo.aActiveData.function_id == 6)
                                {
                                    if (!MoudlePlay.LogicUnion.InUnion())
                                    {
                                        m_iMoudlePlay.ShowNotice(90097590); //你还不是军团成员
                                        m_aMessageBoxLogic.Close();
                                        return;
                                    }
                                }
                                JumpOnClick(aActivityInfo, true);
                                m_aMessageBoxLogic.Close();
                            };
                            UiMessageBoxLogic.DelegateBtnCallBack _cancelCallBack = () =>
                            {
                                m_aMessageBoxLogic.Close();
                            };
                            // The flags are set again on every prompt because the same box object
                            // is reused for all prompts.
                            m_aMessageBoxLogic.HoldTop = true;
                            m_aMessageBoxLogic.AutoPopUI = true;
                            //弹出框文本提示文本
                            string Content= aActivityInfo.aActiveData.function_id == 53? CTools.GetTextByStrID(90176769): 
                                string.Format(CTools.GetTextByStrID(90100156), aActivityInfo.aActiveData.activityName);

                            // The cancel callback is passed before the confirm callback, in the
                            // same order as the two button texts before them.
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90100140), Content, CTools.GetTextByStrID(90090047), 
                                CTools.GetTextByStrID(90090046), _cancelCallBack, _comeOnCallBack);
                        }
                    }
                }
            }
        }


        public int NpcId
        {
            // Written by the FindNPC branch of JumpOnClick with the NPC being walked to, and
            // writable from outside. Release sets it back to 0.
            set { m_nNpcId = value; }
            get { return m_nNpcId; }
        }


        public void JumpOnClick(CActivityInfo aActivityInfo, bool   _FromPopPanel=false)
        {
            // Does nothing when the activity or its jump setting is missing. Each button type
            // casts ButtonJumpType to its own class and does nothing when that cast gives null.
            if (aActivityInfo != null && aActivityInfo.ButtonJumpType != null)
            {
                E_ActivityBtnType type = aActivityInfo.ButtonJumpType.ActivityBtnEvent;

                switch (type)
                {
                    case E_ActivityBtnType.PageFunction://功能界面
                        JumpToPage jumpToPage = aActivityInfo.ButtonJumpType as JumpToPage;
                        if (jumpToPage != null)
                        {
                            int nPare1 = jumpToPage.Params1;
                            // For these function ids the panel receives the activity id as its
                            // first parameter instead of the configured Params1. Params2 is passed
                            // through unchanged.
                            if (jumpToPage.FunctionId == 80 
                                || jumpToPage.FunctionId == 20 
                                || jumpToPage.FunctionId == 19
                                || jumpToPage.FunctionId == 112
                                ) //开启军团活动面板
                            {
                                nPare1 = aActivityInfo.nActivityId;
                            }

                            // Function id 9999 never opens a UI. If the world template's
                            // wb_fengshui is above the role's FengShuiLevel, it calls
                            // TransmitCanDigTreasureMapID(false). Otherwise it raises the
                            // quick-use callback, the same one OpenQuickUse raises.
                            if (jumpToPage.FunctionId == 9999)
                            {
                                if (MoudlePlay.World.DatWorldTemplate.wb_fengshui > MoudlePlay.RoleInfo.FengShuiLevel)
                                {
                                    MoudlePlay.ItemLogic.TransmitCanDigTreasureMapID(false);
                                    return;
                                }
                                else
                                {
                                    if (EventDiggingTreasureOpenQuickUse != null)
                                    {
                                        EventDiggingTreasureOpenQuickUse();
                                    }
                                    return;
                                }
                            }

                            m_iMoudlePlay.OpenUiForType((E_UIForType)jumpToPage.FunctionId, nPare1, jumpToPage.Params2, "", _FromPopPanel);
                        }
                        break;
                    case E_ActivityBtnType.FindNPC://跳转至某地 NPC 
                        JumpToNPC jumptoNpc = aActivityInfo.ButtonJumpType as JumpToNPC;
                        if (jumptoNpc != null)
                        {
                            // The NPC id is stored before path-finding starts, so NpcId already
                            // holds the target while the player is walking.
                            m_nNpcId = jumptoNpc.NPCId;
                            // Map 32000011 combined with function id 30 uses
                            // LogicUnion.FindPathInUnion with the NPC id. Every other NPC target
                            // uses a user-level path-find to that NPC on its map.
                            if (jumptoNpc.MapId == 32000011 && aActivityInfo.aActiveData.function_id == 30)
                            {
                                m_iMoudlePlay.LogicUnion.FindPathInUnion(m_nNpcId);
                            }
                            else
                            {
                                CNpcFindPath npcControl = new CNpcFindPath(jumptoNpc.MapId, E_FindPathLevel.User, jumptoNpc.NPCId, 0);
                                m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, npcControl);
                            }
                        }
                        break;
                    case E_ActivityBtnType.FindPosition://跳转至某坐标 MAP
                        JumpToPosition jumpToPosition = aActivityInfo.ButtonJumpType as JumpToPosition;
                        if (jumpToPosition != null)
                        {
                            // Path-finds straight to the configured map and position with user
                            // priority. No union or level checks apply here.
                            CSPFindPath Control = new CSPFindPath(jumpToPosition.MapId, E_FindPathLevel.User, jumpToPosition.Position);
                            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, Control);
                        }
                        break;
                    case E_ActivityBtnType.FindMap:
                        // The target map comes from GetMapIdBySelfLevel, which is called once for
                        // the tips and again when loading ends. A level change during loading
                        // therefore sends the player to the map for the new level. The transmit
                        // request is sent only when the loading callback reports true. A level
                        // with no matching range gives map 0.
                        m_iMoudlePlay.DemontowerLogic.CheckShowTips(GetMapIdBySelfLevel());
                        bool bEndLoad = false;
                        m_iMoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit,
                            (_bEndLoad) =>
                            {
                                bEndLoad = _bEndLoad;
                                if (bEndLoad)
                                {
                                    m_iMoudlePlay.SendTransmitToWorldMsg(GetMapIdBySelfLevel());
                                }
                            });
                        break;
                    case E_ActivityBtnType.OpenUnionOrder://领军团令
                        // Claiming the union order needs membership. Other players get notice
                        // 90094677 and no request is sent.
                        if (m_iMoudlePlay.LogicUnion.InUnion())
                        {
                            m_iMoudlePlay.LogicUnion.UnionOrder.GetUnionOrderCurStateInfo();
                        }
                        else
                        {
                            m_iMoudlePlay.ShowNotice(90094677);
                        }
                        break;
                }
            }
        }


        public int GetMapIdBySelfLevel()
        {
            // Peak-level roles are compared as RolePeakLevel + 1000000 against the same ranges,
            // and other roles by RoleLevel. A range matches when the level is above nCurMinLevel
            // and at most nCurMaxLevel. With ranges (0,30] and (30,60], level 30 gives the first
            // map and 31 the second. The first matching range wins, and 0 comes back when none
            // matches or the table is missing.
            int iLevel = 0;
            if (m_iMoudlePlay.RoleInfo.CurrentLevelType == E_LevelType.Peak)
            {
                iLevel = m_iMoudlePlay.RoleInfo.RolePeakLevel + 1000000;
            }
            else
            {
                iLevel = m_iMoudlePlay.RoleInfo.RoleLevel;
            }

            GameConfigData.HuntingMapList[] maps = GameConfigData.Get().arrHuningMaps;

            if (maps != null)
            {
                for (int i = 0; i < maps.Length; i++)
                {
                    if (iLevel > maps[i].nCurMinLevel && iLevel <= maps[i].nCurMaxLevel)
                    {
                        return maps[i].nCurMapId;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        ///一键使用
        /// </summary>
        public void OpenQuickUse()
        {

            // Raises the same quick-use callback as the 9999 page jump, but without its feng shui
            // check.
            if (EventDiggingTreasureOpenQuickUse != null)
            {
                EventDiggingTreasureOpenQuickUse();
            }

        }



        /// <summary>
        /// 将活动信息放到特定的活动列表中
        /// </summary>
        public void SetActivityTypeList()
        {
            // Must run after a 639 message and before GetActivityList, which only reads the
            // buckets filled here. With no server data, the buckets keep whatever the previous
            // call put in them.
            if (m_aSysActivityInfo != null && m_aSysActivityInfo.ltActivityInfo != null & m_aSysActivityInfo.ltActivityInfo.Count > 0)
            {
                if (m_ltDayAnctivity != null)
                {
                    m_ltDayAnctivity.Clear();
                }
                if (m_ltLimitTimeAnctivity != null)
                {
                    m_ltLimitTimeAnctivity.Clear();
                }
                if (m_ltFestivalActivity != null)
                {
                    m_ltFestivalActivity.Clear();
                }
                if (m_ltComingActivity != null)
                {
                    m_ltComingActivity.Clear();
                }
                if (m_ltWeekCalendarAnctivity != null)
                {
                    m_ltWeekCalendarAnctivity.Clear();
                }

                for (int i = 0; i < m_aSysActivityInfo.ltActivityInfo.Count; i++)
                {
                    // Entries without config data are left out of every bucket and out of the rest
                    // of the list pipeline.
                    if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData != null)//有可能找不到
                    {
                        // Entries flagged IncludeActivity go only to the week calendar, and only
                        // while they are open and marked is_week_show 1. They never reach the day,
                        // limit-time, festival or coming buckets.
                        if (!m_aSysActivityInfo.ltActivityInfo[i].aActiveData.IncludeActivity)//所有活动检查途径一致
                        {
                            E_ActivityType aType = (E_ActivityType)m_aSysActivityInfo.ltActivityInfo[i].aActiveData.activity_type;
                            // Open entries are sorted by activity_type. Limit-time entries are
                            // kept only when IsToday allows the current date and weekday. Any open
                            // entry marked is_week_show 1 also goes to the week calendar, whatever
                            // its type.
                            if (m_aSysActivityInfo.ltActivityInfo[i].IsOpen)
                            {
                                if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData != null)
                                {
                                    switch (aType)
                                    {
                                        case E_ActivityType.Day:
                                            m_ltDayAnctivity.Add(m_aSysActivityInfo.ltActivityInfo[i]);
                                            break;
                                        case E_ActivityType.LimitTime:
                                            if (IsToday(m_aSysActivityInfo.ltActivityInfo[i].aActiveData))
                                            {
                                                if (m_ltLimitTimeAnctivity != null)
                                                {
                                                    m_ltLimitTimeAnctivity.Add(m_aSysActivityInfo.ltActivityInfo[i]);
                                                }
                                            }
                                            break;
                                        case E_ActivityType.Festival:
                                            m_ltFestivalActivity.Add(m_aSysActivityInfo.ltActivityInfo[i]);
                                            break;
                                    }
                                    if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.is_week_show == 1)
                                    {
                                        m_ltWeekCalendarAnctivity.Add(m_aSysActivityInfo.ltActivityInfo[i]);
                                    }
                                }
                            }
                            else
                            {
                                // Closed entries of types 1 and 2 go to the coming list. Type 3
                                // goes there only when both date checks below agree.
                                if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.activity_type == 1
                                    || m_aSysActivityInfo.ltActivityInfo[i].aActiveData.activity_type == 2)//未开启活动  
                                {
                                    m_ltComingActivity.Add(m_aSysActivityInfo.ltActivityInfo[i]);
                                }

                                if (m_aSysActivityInfo.ltActivityInfo[i].aActiveData.activity_type == 3
                                    && !InWeek(m_aSysActivityInfo.ltActivityInfo[i].aActiveData) && InNextWeek(m_aSysActivityInfo.ltActivityInfo[i].aActiveData))
                                {
                                    m_ltComingActivity.Add(m_aSysActivityInfo.ltActivityInfo[i]);
                                }
                            }
                        }
                        else
                        {
                            if (m_aSysActivityInfo.ltActivityInfo[i].IsOpen && m_aSysActivityInfo.ltActivityInfo[i].aActiveData.is_week_show == 1)
                            {
                                m_ltWeekCalendarAnctivity.Add(m_aSysActivityInfo.ltActivityInfo[i]);
                            }
                        }
                    }
                }

                // TheWeekActivityInfos is rebuilt every time the buckets are rebuilt. It reads
                // m_aSysActivityInfo directly rather than the buckets.
                InitTheAllActivitiesAboutWeek();

            }

        }



        /// <summary>
        /// 获取关于 本周 制定的活动信息
        /// </summary>
        private void InitTheAllActivitiesAboutWeek()
        {
            // Builds one row per week_show config entry. theKey is the weekday on the same 1
            // (Monday) to 7 (Sunday) scale as GetCurrentDayOfWeek, and theValue is the activity
            // id.
            TheWeekActivityInfos.Clear();

            List<ActiveBaseData.theKeyValueDate> theList = GameConfigData.Get().week_show;

            if (theList != null)
            {
                int _curDayOfWeek = GetCurrentDayOfWeek();
                int _dayInterval = 0;
                for (int i = 0; i < theList.Count; i++)
                {
                    WeekActivityInfo _singleInfo = new WeekActivityInfo();
                    _singleInfo.isToday = (_curDayOfWeek == theList[i].theKey);
                    // Days until that weekday, wrapping around the week. With today 5, key 2 gives
                    // 2 - 5 = -3, which becomes 7 - 3 = 4 days. Key 5 gives 0 and the "today"
                    // text.
                    _dayInterval = (theList[i].theKey - _curDayOfWeek);
                    if (_dayInterval < 0)
                    {
                        _dayInterval = 7 - Mathf.Abs(_dayInterval);
                    }

                    if (_dayInterval == 0)
                    {
                        _singleInfo.theOpenDes = CTools.GetTextByStrID(90099260);
                    }
                    else
                    {
                        _singleInfo.theOpenDes = CTools.GetTextByStrID(90099259, _dayInterval);
                    }



                    // A key outside 1 to 7 leaves theWeek_x null.
                    switch (theList[i].theKey)
                    {
                        case 1:
                            _singleInfo.theWeek_x = CTools.GetTextByStrID(90099248);
                            break;
                        case 2:
                            _singleInfo.theWeek_x = CTools.GetTextByStrID(90099249);
                            break;
                        case 3:
                            _singleInfo.theWeek_x = CTools.GetTextByStrID(90099250);
                            break;
                        case 4:
                            _singleInfo.theWeek_x = CTools.GetTextByStrID(90099251);
                            break;
                        case 5:
                            _singleInfo.theWeek_x = CTools.GetTextByStrID(90099252);
                            break;
                        case 6:
                            _singleInfo.theWeek_x = CTools.GetTextByStrID(90099253);
                            break;
                        case 7:
                            _singleInfo.theWeek_x = CTools.GetTextByStrID(90099254);
                            break;
                    }

                    _singleInfo.theActivityID = theList[i].theValue;

                    ActiveBaseData _base;

                    if (AData<ActiveBaseData>.Dict.TryGetValue(theList[i].theValue, out _base))
                    {
                        _singleInfo.theRewardIDs = _base.week_show_award;
                        _singleInfo.theTextureID = _base.week_picture;

                        // If the first range uses the marker "1" for both open and end time, the
                        // all-day text is shown. Otherwise the first two colon-separated parts of
                        // each time are joined, so "20:00:00" and "21:30:00" give "20:00 - 21:30".
                        // Only the first open-time range is shown, and each time needs at least
                        // two parts.
                        if (_base.OpenTimeRange[0].strOpenTime == "1"
                            && _base.OpenTimeRange[0].strEndTime == "1")        //全天候
                        {
                            _singleInfo.theOpenTime = CTools.GetTextByStrID(90100075);
                        }
                        else
                        {
                            string[] st = _base.OpenTimeRange[0].strOpenTime.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            string[] et = _base.OpenTimeRange[0].strEndTime.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            _singleInfo.theOpenTime = st[0] + ":" + st[1] + " - " + et[0] + ":" + et[1];
                        }
                    }

                    if (m_aSysActivityInfo != null && m_aSysActivityInfo.ltActivityInfo != null)
                    {
                        // Links the row to the server entry with the same id, which supplies the
                        // sign-up counts. It is null when the server did not send that activity or
                        // no server data exists yet.
                        _singleInfo.aActivityInfo = m_aSysActivityInfo.ltActivityInfo.Find(p => p.nActivityId == _singleInfo.theActivityID);
                    }

                    TheWeekActivityInfos.Add(_singleInfo);
                }
            }

        }





        #region 时间特殊处理

        /// <summary>
        /// 检查今天能否开启
        /// </summary>
        /// <param name="aActiveData"></param>
        /// <returns></returns>
        private bool InWeek(ActiveBaseData aActiveData)
        {
            if (aActiveData != null)
            {
                if (aActiveData.week != null && aActiveData.week.Length > 0 && aActiveData.week.Length == 1 && aActiveData.week[0] == 8)// 全天开放
                {
                    return true;
                }

                System.DateTime dateTimeNow = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
                // Monday of the current week is reached by stepping back GetCurrentDayOfWeek() - 1
                // days, so Thursday (4) steps back 3 days and Sunday (7) steps back 6. The end
                // date is six days after that Monday.
                System.DateTime dateTimeMonday = dateTimeNow.AddDays(1 - GetCurrentDayOfWeek());//获取本周一
                System.DateTime dateTimeEnd = dateTimeMonday.AddDays(6);

                if (dateTimeNow.CompareTo(dateTimeMonday) >= 0 && !(dateTimeNow.CompareTo(dateTimeEnd) > 0))
                {
                    return true;
                }
            }
            return false;
        }

        //是否在今天活动开放日
        private bool InDayOfWeek(ActiveBaseData aActiveData)
        {
            // 8 stands for every day only when it is the only entry. Otherwise today's number must
            // appear in week. A null or empty week array gives false.
            int wDay = GetCurrentDayOfWeek();
            if (aActiveData.week != null && aActiveData.week.Length > 0)
            {
                if (aActiveData.week.Length == 1 && aActiveData.week[0] == 8)// 全天开放
                {
                    return true;
                }
                for (int i = 0; i < aActiveData.week.Length; i++)
                {
                    if (wDay == aActiveData.week[i])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool InNextWeek(ActiveBaseData aActiveData)
        {
            bool bReturn = false;
            if (aActiveData != null)
            {
                System.DateTime dateTimeNow = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
                System.DateTime theDateTimeOfFirstMonday = dateTimeNow.AddDays(7);
                for (int i = 0; i < aActiveData.OpenDateRanges.Count; i++)
                {
                    System.DateTime beginDate = System.Convert.ToDateTime(aActiveData.OpenDateRanges[i].strOpenDate);

                    bReturn = theDateTimeOfFirstMonday.CompareTo(beginDate) >= 0 && !(theDateTimeOfFirstMonday.CompareTo(beginDate) > 0);

                    if (bReturn)
                    {
                        return bReturn;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// 检查一个活动Data 的开放周期是否为“开放”状态
        /// </summary>
        /// <param name="aActiveData"></param>
        /// <returns></returns>
        public bool InOpenDate(ActiveBaseData aActiveData)
        {
            // Compares whole seconds from the server clock with each date range converted by
            // CTools.ConvertDateTimeInt. Both ends are inclusive and the first matching range
            // wins. An empty range list gives false, unlike a null one.
            int iCurTime = System.Convert.ToInt32(m_iMoudlePlay.Master.CurServerTime);
            if (aActiveData.OpenDateRanges == null)//此处自检，如果没配置，就可以一直开放
            {
                return true;
            }
            for (int i = 0; i < aActiveData.OpenDateRanges.Count; i++)
            {
                System.DateTime beginDate = System.Convert.ToDateTime(aActiveData.OpenDateRanges[i].strOpenDate);
                System.DateTime endDate = System.Convert.ToDateTime(aActiveData.OpenDateRanges[i].strEndDate);
                int iBeginTime = CTools.ConvertDateTimeInt(beginDate);
                int iEndTime = CTools.ConvertDateTimeInt(endDate);
                if (iCurTime >= iBeginTime && iCurTime <= iEndTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 今天---erverTime
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        public bool IsToday(ActiveBaseData aData)
        {
            // Each open_date entry is either the marker "1", meaning no date limit, or a date
            // whose end_date entry at the same index closes the range. In both cases the week list
            // must allow today, and a leading 8 allows any day, even with other values after it. A
            // missing or empty week list gives false.
            if (aData != null && aData.open_date != null)
            {
                for (int i = 0; i < aData.open_date.Length; i++)
                {
                    if (aData.open_date[i] == "1")
                    {
                        if (aData.week != null && aData.week.Length > 0)
                        {
                            if (aData.week[0] == 8)//weeK 8 代表任意时间
                            {
                                return true;
                            }
                            if (aData.week.Contains<int>(GetCurrentDayOfWeek()))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        System.DateTime beginDate = System.Convert.ToDateTime(aData.open_date[i]);
                        System.DateTime endDate = System.Convert.ToDateTime(aData.end_date[i]);
                        System.DateTime dateTimeNow = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
                        if (dateTimeNow >= beginDate && dateTimeNow <= endDate)
                        {
                            if (aData.week != null && aData.week.Length > 0)
                            {
                                if (aData.week[0] == 8)//weeK 8 代表任意时间
                                {
                                    return true;
                                }
                                if (aData.week.Contains<int>(GetCurrentDayOfWeek()))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// 检查服务器现在的时间是否在指定的开放时间内
        /// </summary>
        /// <param name="aActiveData"></param>
        /// <returns></returns>
        public bool InOpenTime(ActiveBaseData aActiveData)
        {

            // Ranges are checked in order, and the scan stops with false at the first range that
            // has not started yet, so ranges must be listed earliest first. Example: ranges
            // 12:00–13:00 and 20:00–21:00 at 15:00. The first range is over and the second has not
            // begun, so the result is false. Start is inclusive and end exclusive.
            System.DateTime dateTimenow = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            for (int i = 0; i < aActiveData.OpenTimeRange.Count; i++)
            {
                if (aActiveData.OpenTimeRange[0].strOpenTime == "1"
                    && aActiveData.OpenTimeRange[0].strEndTime == "1")        //全天候
                {
                    return true;
                }
                System.DateTime startTime = DateTimeParse(aActiveData.OpenTimeRange[i].strOpenTime);
               System.DateTime endTime = DateTimeParse(aActiveData.OpenTimeRange[i].strEndTime,true);
                // An end earlier than its start is moved to the next day, so a range of
                // 23:00–01:00 counts 23:30 as open. At 00:30 the start is still that evening's
                // 23:00, so the time counts as before the range.
                if (endTime < startTime)
                {
                    endTime = endTime.AddDays(1);
                }

                if (dateTimenow >= startTime && dateTimenow < endTime)
                {
                    return true;
                }
                if (dateTimenow < startTime)
                {

                    return false;
                }
            }
            return false;
        }



        //计算现在距离关闭还剩多少时间，用于倒计时
        public int GetResidueTime(ActiveBaseData aActiveData)
        {

            // Uses the same scan as InOpenTime. Returns -2 for all-day, the seconds until the end
            // of the range that contains now, 0 when the next range has not started, and -1 when
            // every range is over or none is configured. Example: 20:00–21:00 at 20:45:00 gives
            // 900.
            System.DateTime dateTimenow = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            for (int i = 0; i < aActiveData.OpenTimeRange.Count; i++)
            {
                if (aActiveData.OpenTimeRange[0].strOpenTime == "1"
                    && aActiveData.OpenTimeRange[0].strEndTime == "1")        //全天候
                {
                    return -2;
                }
                System.DateTime startTime = DateTimeParse(aActiveData.OpenTimeRange[i].strOpenTime);
                System.DateTime endTime = DateTimeParse(aActiveData.OpenTimeRange[i].strEndTime,true);
                if (endTime < startTime)
                {
                    endTime = endTime.AddDays(1);
                }

                if (dateTimenow >= startTime && dateTimenow < endTime)
                {
                    return CTools.ConvertDateTimeInt(endTime) - CTools.ConvertDateTimeInt(dateTimenow);
                }
                if (dateTimenow < startTime)
                {

                    return 0;
                }
            }
            return -1;
        }

        /// <summary>
        /// 时间解析子方法
        /// </summary>
        /// <param name="parseTime"></param>
        /// <returns></returns>
        public System.DateTime DateTimeParse(string parseTime, bool isEndTime=false)
        {
            // The marker "1" becomes 23:59:59 for an end time and 00:00:00 for a start time.
            // Digits are read by position, so the text must be zero-padded HH:MM:SS: "08:05:30"
            // gives 8 h 5 min 30 s on the server's current date. Text shorter than 8 characters
            // returns the current server time unchanged.
            if (parseTime == "1")
            {
                if (isEndTime)
                    parseTime = "23:59:59";
                else
                    parseTime = "00:00:00";
            }

            System.DateTime dateTime = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            if (parseTime.Length >= 8)
            {
                int Hour = int.Parse(parseTime[0].ToString()) * 10;
                Hour += int.Parse(parseTime[1].ToString());
                int Minute = int.Parse(parseTime[3].ToString()) * 10;
                Minute += int.Parse(parseTime[4].ToString());
                int Second = int.Parse(parseTime[6].ToString()) * 10;
                Second += int.Parse(parseTime[7].ToString());

                // Shifting by the differences keeps the server's current date and only replaces
                // the time of day.
                dateTime = dateTime.AddHours(Hour - dateTime.Hour);
                dateTime = dateTime.AddMinutes(Minute - dateTime.Minute);
                dateTime = dateTime.AddSeconds(Second - dateTime.Second);

            }

            return dateTime;
        }



        /// <summary>
        /// 获取节日活动的下次开启事件
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        public System.DateTime GetNextOpen(ActiveBaseData aData)
        {
            // Collects candidate open times for the days from today to the end of this week, then
            // returns the earliest one still ahead of now. Only hour and minute are taken from
            // each open time; the seconds stay those of the current server time.
            System.DateTime dateTimeNow = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);

            System.DateTime theMonday = dateTimeNow.AddDays(1 - GetCurrentDayOfWeek());//获取本周一

            List<System.DateTime> _ltOpenTime = new List<System.DateTime>();

            //有可能开一星期，但下周一的时间就已经过去了
            int _calendarCurDayOfWeek = GetCurrentDayOfWeek();

            List<int> OpenDayofWeeks = null;

            // A sole 8 expands to all seven weekdays. Any other list is used as configured, and
            // days that come before today are skipped.
            if (aData.week.Length == 1 && aData.week[0] == 8)

            {
                OpenDayofWeeks = new List<int> { 1, 2, 3, 4, 5, 6, 7 };
            }
            else
            {
                OpenDayofWeeks = new List<int>(aData.week);
            }



            for (int i = 0; i < OpenDayofWeeks.Count; i++)
            {
                if (OpenDayofWeeks[i] >= _calendarCurDayOfWeek)
                {
                    for (int j = 0; j < aData.OpenTimeRange.Count; j++)
                    {
                        System.DateTime theDateTime = theMonday.AddDays(OpenDayofWeeks[i] - 1);
                        if (aData.OpenTimeRange[j].strOpenTime.Length >= 5)
                        {
                            int Hour = int.Parse(aData.OpenTimeRange[j].strOpenTime[0].ToString()) * 10;
                            Hour += int.Parse(aData.OpenTimeRange[j].strOpenTime[1].ToString());
                            int Minute = int.Parse(aData.OpenTimeRange[j].strOpenTime[3].ToString()) * 10;
                            Minute += int.Parse(aData.OpenTimeRange[j].strOpenTime[4].ToString());

                            theDateTime = theDateTime.AddHours(Hour - theDateTime.Hour);
                            theDateTime = theDateTime.AddMinutes(Minute - theDateTime.Minute);
                        }
                        _ltOpenTime.Add(theDateTime);
                    }
                }


            }

            _ltOpenTime.Sort();
            for (int i = 0; i < _ltOpenTime.Count; i++)
            {
                if (_ltOpenTime[i] > dateTimeNow)
                {
                    return _ltOpenTime[i];
                }
            }
            // If nothing is left this week, the fallback is next week's first listed day (or next
            // Monday for the 8 marker) at the first range's open time. Example: week {2,4},
            // opening at 20:00, Thursday 21:00. Only Thursday is a candidate and it has passed, so
            // Monday + (2 - 1 + 7) days gives next Tuesday at 20:00.
            System.DateTime nextCalendarMonday = default(System.DateTime);
            if (aData.week.Length > 0)
            {
                if (aData.week.Length == 1 && aData.week[0] == 8)
                {
                    nextCalendarMonday = theMonday.AddDays(7);//获取日程下周一的时间
                }
                else
                {
                    nextCalendarMonday = theMonday.AddDays(aData.week[0] - 1 + 7);//获取日程下一个活动日的时间
                }

            }

            if (aData.OpenTimeRange.Count > 0)
            {
                // The date and time are joined as text and parsed with DateTime.Parse, so the
                // result depends on the current culture's short date format. With no time ranges
                // the method returns default(DateTime).
                string datetimeString = nextCalendarMonday.ToShortDateString() + " " + aData.OpenTimeRange[0].strOpenTime;

                return System.DateTime.Parse(datetimeString);
            }

            return default(System.DateTime);
        }

        /// <summary>
        /// 获取关闭时间
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        public System.DateTime GetCloseTime(ActiveBaseData aData)
        {

            System.DateTime theEndTime = System.DateTime.Now;
            return theEndTime;
        }

        #endregion



        /// <summary>
        /// 对外初始化接口：服务器返回活动信息之后，调用该接口对活动进行重新组合排序
        /// </summary>
        public List<CActivityInfo> GetActivityList(E_ActivityType eType)
        {
            // Day and LimitTime both draw from the day and limit-time buckets, split by
            // father_type into Daily and Opetional. The list returned for each of them is a member
            // list that the next call of the same type clears and refills. Festival sorts and
            // regroups m_ltFestivalActivity in place and returns it. ComingOpen and WeekCalendar
            // return the buckets as they are, and any other type returns null.
            switch (eType)
            {
                case E_ActivityType.Day:
                    {
                        if (m_ltAllActivityInfos == null)
                        {
                            m_ltAllActivityInfos = new List<CActivityInfo>();
                        }
                        m_ltAllActivityInfos.Clear();

                        //1.获取本地得到的所有的日常
                        List<CActivityInfo> daiyList = GetTheActivityListByFatherType(E_ActivityFartherType.Daily);
                        // Order of steps: comparer sort, then VerifyActive on each entry and
                        // regrouping by state in CheckEnterCondition, then removal of closed type
                        // 1 and type 2 entries in GetThePretendAllActivity.
                        daiyList.Sort(ActivityLimitTimeAndFestivalCompare);
                        m_ltAllActivityInfos.AddRange(CheckEnterCondition(daiyList));

                        //根据指引排序
                       SetTheGuideOrder();
                        return GetThePretendAllActivity(m_ltAllActivityInfos);
                    }

                case E_ActivityType.LimitTime:
                    {
                        //1>初始化
                        if (m_ltOpetionalActivityInfos == null)
                        {
                            m_ltOpetionalActivityInfos = new List<CActivityInfo>();
                        }
                        m_ltOpetionalActivityInfos.Clear();
                        //2>筛选出可选里边的列表
                        List<CActivityInfo> _OpetionalList = GetTheActivityListByFatherType(E_ActivityFartherType.Opetional);
                        _OpetionalList.Sort(ActivityLimitTimeAndFestivalCompare);
                        m_ltOpetionalActivityInfos.AddRange(CheckEnterCondition(_OpetionalList));
                        //3>返回处理好的列表，在这一步，将所有消失的活动从列表中踢出去
                        return GetThePretendAllActivity(m_ltOpetionalActivityInfos);
                    }

                case E_ActivityType.Festival:
                    m_ltFestivalActivity.Sort(ActivityLimitTimeAndFestivalCompare);
                    return CheckEnterCondition(m_ltFestivalActivity);

                case E_ActivityType.ComingOpen:
                    return m_ltComingActivity;
                case E_ActivityType.WeekCalendar:
                    return m_ltWeekCalendarAnctivity;
                default:
                    return null;
            }
        }


        /// <summary>
        ///筛选 返回 可选版 / 至尊版 类型的活动
        /// </summary>
        private List<CActivityInfo> GetTheActivityListByFatherType(E_ActivityFartherType _fartherType)
        {
            // Returns _catchListInfos itself, cleared at the start of every call. GetActivityList
            // copies it with AddRange before anything can call this again. Day-bucket entries come
            // before limit-time entries, and entries without config data are skipped.
            _catchListInfos.Clear();

            if (m_ltDayAnctivity!=null && m_ltDayAnctivity.Count>0)
            {
                for (int i = 0; i < m_ltDayAnctivity.Count; i++)
                {
                    CActivityInfo theitem = m_ltDayAnctivity[i];
                    if (theitem.aActiveData != null)
                    {
                        if (theitem.aActiveData.father_type == (int)_fartherType)
                        {
                            _catchListInfos.Add(theitem);
                        }
                    }

                }
            }

            if (m_ltLimitTimeAnctivity!=null && m_ltLimitTimeAnctivity.Count>0)
            {
                for (int i = 0; i < m_ltLimitTimeAnctivity.Count; i++)
                {
                    CActivityInfo theitem = m_ltLimitTimeAnctivity[i];
                    if (theitem.aActiveData != null)
                    {
                        if (theitem.aActiveData.father_type == (int)_fartherType)
                        {
                            _catchListInfos.Add(theitem);
                        }
                    }

                }
            }

            return _catchListInfos;
        }

        /// <summary>
        /// 对 数据进行处理，具体操作如下：
        /// 1）数据有表赋值，可以理解为一组活动，数据中开放时间是每一个活动的 开放时间。现实过程中可能会有不同的可能：
        /// 开始时间相同，已经过了，未开始，已提前过了
        /// 2）对其进行删除， 返回 最终 展示数据
        /// </summary>
        /// <param name="theList"></param>
        /// <returns></returns>
        private List<CActivityInfo> GetThePretendAllActivity(List<CActivityInfo> theList)
        {
            // The loop walks backwards so that removing an element does not skip the one after it.
            // Only closed entries of types 1 and 2 are removed, and entries of other types stay
            // even when closed.
            for (int i = theList.Count - 1; i >= 0 ; i--)
            {
                if (theList[i].aActiveData.activity_type == 2)
                {
                    if (!theList[i].IsOpen)
                    {
                        theList.Remove(theList[i]);                      
                    }
                }
                else if(theList[i].aActiveData.activity_type == 1)
                {
                    if (!theList[i].IsOpen)
                    {
                        theList.Remove(theList[i]);
                    }
                }
            }
            return theList;
        }

        /// <summary>
        /// 1.如需添加的活动引导：直接push 到第一个,方法和位置需对等
        /// </summary>
        void SetTheGuideOrder()
        {
            // Acts only while a guide is running. The guided activity is swapped into index 0, so
            // the entry that was first moves to the guided entry's old index rather than shifting
            // down one place.
            if (CGameMaster.Instance.MoudlePlay.UIGuideLogic.CurState == UiGuideLogic.State.Runing)
            {
                //1.PoZhen
                if (CGameMaster.Instance.MoudlePlay.UIGuideLogic.GuideToken == "PoZhen")
                {
                    if (m_ltAllActivityInfos.Count > 0)
                    {
                        // Either of the two ids counts as the target, and FindIndex takes the
                        // first of them in list order. Without a match, an error is logged and the
                        // order is left as it is.
                        int GuidePZindex = m_ltAllActivityInfos.FindIndex(p => p.nActivityId == 94000035 || p.nActivityId == 94000053);

                        if (GuidePZindex >=0 && m_ltAllActivityInfos.Count > GuidePZindex)
                        {
                            CActivityInfo _tempInfo = m_ltAllActivityInfos[0];
                            m_ltAllActivityInfos[0] = m_ltAllActivityInfos[GuidePZindex];
                            m_ltAllActivityInfos[GuidePZindex] = _tempInfo;
                        }
                        else
                        {
                            BLog.E("SetTheGuideOrder Fail! Can't Find PoZhen Activity!");
                        }

                    }
                }

                //2.轮回挂宗
                else if (CGameMaster.Instance.MoudlePlay.UIGuideLogic.GuideToken == "LunHuiGuiZhong")
                {

                    int GuideLHGZindex = m_ltAllActivityInfos.FindIndex(p => p.nActivityId == 94000031);
                    if (GuideLHGZindex >= 0)
                    {
                        CActivityInfo _tempInfo = m_ltAllActivityInfos[0];
                        m_ltAllActivityInfos[0] = m_ltAllActivityInfos[GuideLHGZindex];
                        m_ltAllActivityInfos[GuideLHGZindex] = _tempInfo;
                    }
                }
            }
        }


        /// <summary>
        /// 检查一个前提条件是否满足报名条件
        /// 检查活动是否真正的开启了
        /// </summary>
        /// <param name="ltCActivityInfo"></param>
        /// <returns></returns>
        private List<CActivityInfo> CheckEnterCondition(List<CActivityInfo> ltCActivityInfo)
        {

            //增加对活动开启条件是否满足的检查 >
            if (ltCActivityInfo != null)
            {
                // VerifyActive runs on every entry before regrouping.
                // SortLimitTimeAndFestivalActivity then reads each entry's
                // ButtonJumpType.ActivityState, so the regrouping sees the state as it is after
                // verification.
                for (int i = 0; i < ltCActivityInfo.Count; i++)
                {
                    if (ltCActivityInfo[i] != null)
                    {
                        int nActiveType = ltCActivityInfo[i].aActiveData.activity_type;
                        ltCActivityInfo[i].VerifyActive();
                    }
                }
            }

            return SortLimitTimeAndFestivalActivity(ltCActivityInfo);
        }


        /// <summary>
        /// 全类型排序---取消
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
       private int ActivityAllCompare(CActivityInfo x, CActivityInfo y)
        {

            if (x == null || x.aActiveData == null)
            {
                if (y == null || y.aActiveData == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null || y.aActiveData == null)
                {
                    return 1;
                }
                else
                {
                    int compareTo = x.aActiveData.sort.CompareTo(y.aActiveData.sort);
                    if (compareTo == 0)
                    {
                        return x.aActiveData.iId.CompareTo(y.aActiveData.iId);
                    }
                    return compareTo;
                }
            }
        }


        /// <summary>
        /// 活动可选--活动排序类型规则
        /// 顺序：优先级：1.按满足条件的，倒序排序---->可进入时，在次数上限>进行中>不在进行中>时间上限---->时间按照排序倒叙排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int ActivityLimitTimeAndFestivalCompare(CActivityInfo x, CActivityInfo y)
        {

          if (x==null|| x.aActiveData == null)
            {
                if (y==null|| y.aActiveData == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null || y.aActiveData == null)
                {
                    return 1;
                }
                else
                {
                    // Entries that have used up their entry count (nEnterCount >= activity_time)
                    // go after entries that have not. A limit of -1 skips this test for that
                    // entry. Example: x at 3 of 3 and y at 1 of 3 gives 1, so x sorts after y.
                    // Entries with no config data sort first.
                    if (x.nEnterCount >=x.aActiveData.activity_time && x.aActiveData.activity_time != -1)
                    {
                        if (y.nEnterCount < y.aActiveData.activity_time && y.aActiveData.activity_time != -1)
                        {
                            return 1;
                        }
                    }
                    if (x.nEnterCount < x.aActiveData.activity_time && x.aActiveData.activity_time != -1)
                    {
                        if (y.nEnterCount >= y.aActiveData.activity_time && y.aActiveData.activity_time != -1)
                        {
                            return -1;
                        }
                    }
                    // Entries that are ongoing, meaning enterable or of type 1, come before the
                    // others. Ties are broken by the configured sort value and then by iId, both
                    // ascending.
                    bool X_onGoing = x.ActCanEnter || x.aActiveData.activity_type == 1;//日常活动没有ActcanEnter 这个字段
                    
                    bool Y_onGoing = y.ActCanEnter || y.aActiveData.activity_type == 1;//日常活动没有ActcanEnter 这个字段

                    if (X_onGoing && !Y_onGoing)
                    {
                        return -1;
                    }
                    if (!X_onGoing && Y_onGoing)
                    {
                        return 1;
                    }
                    int compareTo = x.aActiveData.sort.CompareTo(y.aActiveData.sort);

                    if (compareTo == 0)
                    { 
                        return x.aActiveData.iId.CompareTo(y.aActiveData.iId); 
                    }

                    return compareTo;
                }
            }
        }

        /// <summary>
        /// 大致如下：
        /// 把 活动按照开放时间进行排序
        /// 活动结束的排在最后
        /// </summary>
        /// <returns></returns>
        private int ActivityLimitTimeAndFestivalCompare_old(CActivityInfo x, CActivityInfo y)
        {
            System.DateTime dateTimenow = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);

            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {

                    int compareTo = y.IsOpen.CompareTo(x.IsOpen);
                    if (compareTo == 0)
                    {
                        if (x.aActiveData.open_time.Length == 0 && x.aActiveData.open_time[0] == "1")
                        {
                            return 1;
                        }

                        System.DateTime xOpenTime = System.DateTime.MinValue;
                        System.DateTime yOpenTime = System.DateTime.MinValue;

                        for (int i = 0; i < x.aActiveData.open_time.Length; i++)
                        {
                            if (System.DateTime.Parse(x.aActiveData.open_time[i]) > dateTimenow)
                            {
                                xOpenTime = System.DateTime.Parse(x.aActiveData.open_time[i]);
                                break;
                            }
                        }
                        for (int i = 0; i < y.aActiveData.open_time.Length; i++)
                        {
                            if (System.DateTime.Parse(y.aActiveData.open_time[i]) > dateTimenow)
                            {
                                yOpenTime = System.DateTime.Parse(y.aActiveData.open_time[i]);
                                break;
                            }
                        }


                        compareTo = xOpenTime.CompareTo(yOpenTime);
                    }
                    if (compareTo == 0)//保证活动不因为ID的缘故而交换位置        
                    {
                        return x.aActiveData.iId.CompareTo(y.aActiveData.iId);
                    }
                    return compareTo;

                }
            }
        }

        /// <summary>
        /// 今日活动重新排序
        /// </summary>
        /// <param name="ltActivities"></param>
        /// <returns></returns>
        private List<CActivityInfo> SortLimitTimeAndFestivalActivity(List<CActivityInfo> ltActivities)
        {
            // Splits the list into three groups: Complete, End, and enterable type-2 entries.
            // Every other entry keeps its place, so the result is ongoing, then the rest, then
            // complete, then ended. Example: [C complete, B other, A ongoing, D ended] becomes [A,
            // B, C, D]. Each group keeps the order left by the earlier sort.
            List<CActivityInfo> endAndCompletldActivities = new List<CActivityInfo>();
            List<CActivityInfo> completeActivities = new List<CActivityInfo>();
            List<CActivityInfo> endActivities = new List<CActivityInfo>();
            List<CActivityInfo> onGoingActivities = new List<CActivityInfo>();
            for (int i = ltActivities.Count, j = 0; j < i; j++)
            {
                if (ltActivities[j].ButtonJumpType != null
                    && ltActivities[j].ButtonJumpType.ActivityState == E_ActivityState.Complete)
                {
                    completeActivities.Add(ltActivities[j]);
                    endAndCompletldActivities.Add(ltActivities[j]);
                }
                else
                    if (ltActivities[j].ButtonJumpType != null
                    && ltActivities[j].ButtonJumpType.ActivityState == E_ActivityState.End)
                {
                    endActivities.Add(ltActivities[j]);
                    endAndCompletldActivities.Add(ltActivities[j]);
                }
                else
                    if (ltActivities[j].aActiveData != null
                    && ltActivities[j].aActiveData.activity_type == 2
                    && (!completeActivities.Contains(ltActivities[j]))
                    && ltActivities[j].ActCanEnter
                    )
                {
                    onGoingActivities.Add(ltActivities[j]);
                    endAndCompletldActivities.Add(ltActivities[j]);
                }
            }
  
            for (int j = 0; j < endAndCompletldActivities.Count; j++)
            {
                if (ltActivities.Contains(endAndCompletldActivities[j]))
                {
                    ltActivities.Remove(endAndCompletldActivities[j]);
                }
            }
            ltActivities.AddRange(completeActivities);
            ltActivities.AddRange(endActivities);
            // Ongoing entries are inserted at the front after the complete and ended ones have
            // been appended. The same list object that was passed in is modified and returned.
            ltActivities.InsertRange(0, onGoingActivities);
            return ltActivities;
        }

        /// <summary>
        /// 获取本周活动
        /// </summary>
        /// <returns></returns>
        public List<CWeekActivity> GetWeekActivities()
        {
            // Produces one CWeekActivity for each open-time range of each week-calendar entry, so
            // an activity with two daily ranges appears twice. The result is ordered by
            // ActivityTimeCompare. Calendar entries always have config data, because
            // SetActivityTypeList skips entries without it.
            if (m_ltAllCalendarActivity == null)
            {
                m_ltAllCalendarActivity = new List<CWeekActivity>();
            }
            m_ltAllCalendarActivity.Clear();
            int len = m_ltWeekCalendarAnctivity.Count;
            for (int i = 0; i < len; i++)
            {
                int lenTime = m_ltWeekCalendarAnctivity[i].aActiveData.OpenTimeRange.Count;
                for (int j = 0; j < lenTime; j++)
                {
                    CWeekActivity aWeekActivity = new CWeekActivity(m_ltWeekCalendarAnctivity[i], m_ltWeekCalendarAnctivity[i].aActiveData.OpenTimeRange[j]);
                    m_ltAllCalendarActivity.Add(aWeekActivity);
                }
            }
            m_ltAllCalendarActivity.Sort(new ActivityTimeCompare());
            return m_ltAllCalendarActivity;
        }


        /// <summary>
        /// 检查是否结束
        /// </summary>
        /// <param name="aActiveData"></param>
        /// <returns></returns>
        public bool GetIsExpired(ActiveBaseData aActiveData)
        {
            // Returns false for null data, for a null end_date, and for any end_date of "1", which
            // returns at once. Otherwise it gives true only when no end date lies later than the
            // current server time. An empty end_date array gives true.
            bool bExpired = false;
            if (aActiveData != null)
            {
                long lNowtime = m_iMoudlePlay.Master.CurServerTimeMS;
                if (aActiveData.end_date != null)
                {

                    for (int i = 0; i < aActiveData.end_date.Length; i++)
                    {
                        if (aActiveData.end_date[i] != "1")
                        {
                            long lendtime = CTools.GetLongTime(aActiveData.end_date[i], 0);
                            if (lendtime > lNowtime)
                            {
                                bExpired = true;
                            }
                        }
                        else
                        {
                            return false;
                        }

                    }
                }
                else
                {
                    bExpired = true;
                }

                return !bExpired;
            }
            return false;
        }



        /// <summary>
        /// 获取服务器的天
        /// </summary>
        /// <returns></returns>
        public int GetCurrentDayOfWeek()
        {
            // Gives Monday 1 through Saturday 6 from the DayOfWeek enum value formatted with "d",
            // and maps Sunday, whose enum value is 0, to 7. This matches the week arrays and the
            // week_show keys.
            System.DateTime dayOfWeek = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            if (dayOfWeek.DayOfWeek == System.DayOfWeek.Sunday)
            {
                return 7;
            }
            return System.Convert.ToInt32(dayOfWeek.DayOfWeek.ToString("d"));
        }




        /// <summary>
        /// 即将开启的文虎
        /// </summary>
        /// <param name="aActiveData"></param>
        /// <returns></returns>
        public string SetActivityText(ActiveBaseData aActiveData)
        {
            // Builds the hint text for an activity's open condition. It returns null when there is
            // no condition, for an unhandled condition type, and for an instance group that does
            // not exist.
            string strRes = null;
            string sMsg = null;
            if (aActiveData != null && aActiveData.FunctionCondition != null)
            {
                FunctionCondition condition = aActiveData.FunctionCondition;

                if (condition==null)
                {
                    return null;
                }

                ActivityOpenCoinsitionType _tempConditionType = condition.nComditionType;

                switch (_tempConditionType)
                {
                    ////1完成任务  nPare1任务ID nPare2次数  nPare3tips内容(带参数 {task_name} {num} {need} )
                    case ActivityOpenCoinsitionType.Task:
                        int completed = GetFinishCount(condition.nPare1);
                        sMsg = CTools.GetTextByStrID(condition.nPare3);
                        TaskTemplate aData = null;
                        AData<TaskTemplate>.Dict.TryGetValue(condition.nPare1, out aData);
                        if (aData != null)
                        {
                            // A required count of 1 fills only {task_name}. Any other count also
                            // fills {num} with the tracked finish count and {need} with nPare2. A
                            // missing task template gives the fixed text 90191248.
                            if (condition.nPare2 == 1)
                            {
                                strRes = sMsg.Replace("{task_name}", aData.propData.namei18nTxt);
                            }
                            else
                            {
                                strRes = sMsg.Replace("{task_name}", aData.propData.namei18nTxt).
                                Replace("{num}", completed.ToString()).Replace("{need}",
                                condition.nPare2.ToString());
                            }
                        }
                        else
                        {
                            strRes = CTools.GetTextByStrID(90191248);
                        }
                        return strRes;
                    ////2玩家等级开放   nPare1 nPare2等级   nPare3tips内容(带参数 {level}) 
                    case ActivityOpenCoinsitionType.LevelOrPeakLevel:
                        sMsg = CTools.GetTextByStrID(condition.nPare3);
                        strRes = sMsg.Replace("{level}", condition.nPare2.ToString());
                        return strRes;
                    ////3副本组开放    nPare1副本组id  nPare2 nPare3tips内容(带参数 {copy_id}  GetInstanceGroupName)
                    case ActivityOpenCoinsitionType.InstanceGroup:
                        // The hint is built only when InstanceLogic knows the instance group and
                        // its data entry exists. Otherwise strRes stays null.
                        if (m_iMoudlePlay.InstanceLogic.IsExistInstance(condition.nPare1))
                        {
                            InstanceGroupData instanceGroupData = null;
                            AData<InstanceGroupData>.Dict.TryGetValue(condition.nPare1, out instanceGroupData);
                            if (instanceGroupData != null)
                            {
                                sMsg = CTools.GetTextByStrID(condition.nPare3);
                                strRes = sMsg.Replace("{copy_id}", CTools.GetTextByStrID(instanceGroupData.instance_group_name));
                            }
                        }
                        return strRes;
                    case ActivityOpenCoinsitionType.Time:
                        // Adds one formatted sentence per open_date and end_date pair, read at the
                        // same index, starting from a null string, which concatenation treats as
                        // empty.
                        for (int i = 0; i < aActiveData.open_date.Length; i++)
                        {
                            strRes += CTools.GetTextByStrID(90100089).Replace("{startday}", aActiveData.open_date[i]).Replace("{endday}", aActiveData.end_date[i]);
                        }               
                        return strRes;

                    case ActivityOpenCoinsitionType.UnionLevel:
                        // Here nPare3 chooses the text and nPare1 is passed to it as its argument,
                        // unlike the other branches, which use nPare2 for the value.
                        strRes = CTools.GetTextByStrID(condition.nPare3, condition.nPare1);
                        return strRes;
                }
            }
            return strRes;
        }

        /// <summary>
        /// 服务器下发恶魔塔倒计时
        /// </summary>
        /// <param name="obj"></param>
        private void HandleDemonTowerCountDown(message.SActivityDemonTowerCountDown1092 obj)
        {
            // Stored as an absolute deadline on the CTools.TickCount clock, treated as
            // milliseconds by the * 1000. Example: tick count 500000 and lastSeconds 90 give
            // 590000. Readers subtract the current tick count to get the time left.
            _DemonTowerOpenTime = CTools.TickCount() + obj.lastSeconds * 1000;
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_DemonTowerWillOpen, null);
        }

        /// <summary>
        /// 服务器下发关闭恶魔塔剩余时间
        /// </summary>
        /// <param name="_Obj"></param>
        private void DemonTowerOverTimeEvt(message.SDemonTowerCountdown1142 _Obj)
        {
            // Stored before InitDemonTowerLeftTimer is called, so the world already sees the new
            // deadline when it sets up its timer.
            m_nDemonTowerOverTime = _Obj.lastSec * 1000 + CTools.TickCount();
            m_iMoudlePlay.World.InitDemonTowerLeftTimer();
        }

        /// <summary>
        /// 界面可视的恶魔塔开启倒计时时间
        /// </summary>
        public int DemonTowerOpenTime
        {
            // A TickCount deadline, not a remaining time. It stays 0 until the first 1092 message,
            // and Release does not reset it.
            get { return _DemonTowerOpenTime; }
        }

        /// <summary>
        /// 界面可视的恶魔塔关闭倒计时时间
        /// </summary>
        public int DemonTowerOverTime
        {
            get { return m_nDemonTowerOverTime; }
            // Public setter, so other code can overwrite the deadline stored by
            // DemonTowerOverTimeEvt, for example to clear it.
            set { m_nDemonTowerOverTime = value; }
        }

        /// <summary>
        /// 从活动列表里，返回一个恶魔塔活动
        /// </summary>
        /// <returns></returns>
        public CActivityInfo GetDemonTowerActivity()
        {
            // Returns the first cached entry whose config function_id is 32. It returns null
            // without a cache or when no such entry exists, and entries that are null or lack
            // config data are skipped.
            if (m_aSysActivityInfo == null) { return null; }
            List<CActivityInfo> aptinfo = m_aSysActivityInfo.ltActivityInfo;
            for (int iter = 0; iter < aptinfo.Count; iter++)
            {
                if (aptinfo[iter] != null && aptinfo[iter].aActiveData != null
                    && aptinfo[iter].aActiveData.function_id == 32)
                {
                    return aptinfo[iter];
                }
            }
            return null;
        }

    }
}
