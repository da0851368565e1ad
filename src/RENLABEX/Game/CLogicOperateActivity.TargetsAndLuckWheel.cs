/*
 * Keeps client-side caches for two target activities, the seven-day targets and the periodic
 * targets, and runs a lucky-wheel countdown. Server data messages fill `dic_7DaysTarget` or
 * `dic_Periodicity` with per-target progress, gift state and red-point counters. Claim, buy and
 * progress-update messages then patch those cached entries in place. Each change is followed by
 * optional UI callbacks, `RedPointAction` and a main-icon red-point refresh. The seven-day path
 * also schedules a timer just after the next midnight that re-requests the data. Static helpers
 * parse comma/colon strings, and the lucky-wheel methods count down free-play time one second per
 * accumulated frame time.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;
using System;
using message;
using LiteCommon;
using LitJson;

namespace RENLABEX.Game
{
public partial class CLogicOperateActivity : CLogicBase
{
    #region 7天目标逻辑数据
    /// <summary>
    /// A `goalsType` of 1 rebuilds the periodic cache from scratch; any other value updates the
    /// seven-day cache in place. The seven-day path runs only while `currDays` is within the summed
    /// `seven_goals_aging` window. For example, aging {3,4} gives 7, so `currDays` 8 returns with
    /// nothing changed. If `seven_goals_aging` is null, `bActivity` stays false and the message is
    /// ignored.
    /// </summary>
    private void OnRecieveDailyTargetData(SSendSevenGoalInfoMsg1379 _msg)
    {
        if (_msg.goalsType == 1)
        {
            // The dictionary is cleared before refilling, so periods missing from this message
            // disappear. `SetPeriodicityDicInfo` then rebuilds the id lookup tables that the title
            // red point and button list read.
            dic_Periodicity.Clear();
            SetPeriodicityData(_msg, dic_Periodicity);
            SetPeriodicityDicInfo(_msg);

            if (null != ShowPeriodicityUINotify)
            {
                ShowPeriodicityUINotify();
            }
        }
        else
        {
             bool bActivity = false;

            if (ActivityConfigData.Get().seven_goals_aging!=null)
            {
                int agingDay = 0;
                for (int i = 0; i < ActivityConfigData.Get().seven_goals_aging.Length; i++)
                {
                    agingDay = agingDay + ActivityConfigData.Get().seven_goals_aging[i];
                }
               bActivity = _msg.currDays <= agingDay;
            }

            if (!bActivity)
            {
                return;
            }
            PraseCSVData();

            //接收后存储变量
            nCurDay = _msg.currDays;

            nCurPercent = _msg.percent;

            // A non-positive day is only logged; the entries below are still updated from the
            // message.
            if (nCurDay <= 0)
            {
                BLog.E(this, "RHX:错误的 天数");
            }

            if (null != _msg.info)
            {
                for (int i = 0; i < _msg.info.Count; i++)
                {
                    // Day keys are 1-based positions in `_msg.info`, so the server's list order
                    // decides which day each entry belongs to. Existing `CDailyTargetInfo` objects
                    // are reused and updated rather than replaced.
                    int nDay = i + 1;
                    CDailyTargetInfo targetinfo = null;

                    if (!dic_7DaysTarget.ContainsKey(nDay))
                    {
                        targetinfo = new CDailyTargetInfo();
                        dic_7DaysTarget.Add(nDay, targetinfo);
                    }
                    else
                    {
                        targetinfo = dic_7DaysTarget[nDay];
                    }

                 
                    //任务相关数据更新
                    targetinfo.ClearRedPoint();

                    // The red-point counters were cleared just above, so the increments below
                    // recount them from this message alone.
                    var data = _msg.info[i];
                    var todaylist = data.goalState;
                    if (null != todaylist)
                    {
                        if (null == targetinfo.lt_TodayTarget)
                        {
                            targetinfo.lt_TodayTarget = new List<CSingleTargerInfo>();
                        }

                        for (int j = 0; j < todaylist.Count; j++)
                        {
                            var SGoalState = todaylist[j];
                            // Targets are matched by id so cached entries are updated in place.
                            // Targets cached earlier but absent from this message keep their old
                            // values.
                            CSingleTargerInfo targetInfo = targetinfo.lt_TodayTarget.Find(x => x.nID == SGoalState.id);
                            if (null == targetInfo)
                            {
                                targetInfo = new CSingleTargerInfo();
                                targetinfo.lt_TodayTarget.Add(targetInfo);
                            }

                            targetInfo.nID = SGoalState.id;
                            targetInfo.nProgress = SGoalState.process;
                            targetInfo.nState = SGoalState.state;
                        
                            // Each target whose state is claimable adds one to the day's
                            // today-target red-point count; the grow list below does the same for
                            // its own counter.
                            if (SGoalState.state == (int)TargetState.STATE_CAN_GET_AWARD)
                            {
                                targetinfo.nTodayRedPointCount++;
                            }
                        }

                        // `Cmp` puts claimable targets first, then the rest, with finished ones
                        // last; ties are ordered by id.
                        targetinfo.lt_TodayTarget.Sort(Cmp);
                    }

                    var growlist = data.growState;

                    if (null != growlist)
                    {
                        if (null == targetinfo.lt_GrowTarget)
                        {
                            targetinfo.lt_GrowTarget = new List<CSingleTargerInfo>();
                        }

                        for (int j = 0; j < growlist.Count; j++)
                        {
                            var SGoalState = growlist[j];
                            CSingleTargerInfo targetInfo = targetinfo.lt_GrowTarget.Find(x => x.nID == SGoalState.id);

                            if (null == targetInfo)
                            {
                                targetInfo = new CSingleTargerInfo();
                                targetinfo.lt_GrowTarget.Add(targetInfo);
                            }

                            targetInfo.nID = SGoalState.id;
                            targetInfo.nProgress = SGoalState.process;
                            targetInfo.nState = SGoalState.state;

                            if (SGoalState.state == (int)TargetState.STATE_CAN_GET_AWARD)
                            {
                                targetinfo.nGrowRedPointCount++;
                            }
                        }
                        targetinfo.lt_GrowTarget.Sort(Cmp);
                    }

                    // The gift holder is created once per day entry and then reused across
                    // messages.
                    if (null == targetinfo.DailyGift)
                    {
                        targetinfo.DailyGift = new CTargetGiftInfo();
                    }

                    var Giftdata = data.giftState;
                    if (null != Giftdata)
                    {
                        targetinfo.DailyGift.nState = Giftdata.state;
                        targetinfo.DailyGift.nID = Giftdata.id;
                        targetinfo.DailyGift.nGetLeftDays = Giftdata.residueTimes;
                    }
                    else
                    {
                        // Without gift data from the server, the gift is enabled when the current
                        // day has reached this entry's `nDay` and disabled otherwise.
                        targetinfo.DailyGift.nState = nCurDay >= targetinfo.nDay ? (int)TargetState.STATE_ENABLE : (int)TargetState.STATE_DISABLE;
                    }

                    if (targetinfo.DailyGift.nState == (int)TargetState.STATE_CAN_GET_AWARD)
                    {
                        targetinfo.nGiftRedPointCount++;
                    }

                    // This is called with true for every day on each refresh;
                    // `RemoveSevenDayGiftRedPoint` is what passes false.
                    targetinfo.SetOnlyGiftRedPoint(true);
                }
            }

            // After the cache is updated, the UI is notified, then the global red-point callback
            // runs, then the main icon is recomputed. Finally the midnight timer is replaced,
            // since `SetRefreshSevenDayTimer` deletes the previous one before adding a new one.
            if (null != ShowSevenDayUINotify)
            {
                ShowSevenDayUINotify();
            }

            if (null != RedPointAction)
            {
                RedPointAction();
            }
            //刷新主界面入口红点
            RefreshSevenDayMainIconRedPoint();
            //刷新定时器
            SetRefreshSevenDayTimer();
        }
    }

    /// <summary>
    /// Applies a successful claim to the cached entry for `_msg.day`, in `dic_Periodicity` when
    /// `goalsType` is 1 and in `dic_7DaysTarget` otherwise. For a mission claim, the id is searched
    /// in the today list first and in the grow list only if it is not found there. The matched
    /// target becomes finished and its list's counter drops by one. A failed result is only logged.
    /// </summary>
    private void OnRecieveGetDailyTargetAwardResult(SSevenGoalTakeResultMsg1388 _msg)
    {
        if (_msg.result)
        {
            if (_msg.goalsType == 1)
            {
                int nDay = _msg.day;//type1为血战期间
                if (dic_Periodicity.ContainsKey(nDay))
                {
                    CDailyTargetInfo targetinfo = dic_Periodicity[nDay];
                    if (_msg.type == (int)SpecialGetType.Mission)
                    {
                        if (null != targetinfo.lt_TodayTarget)
                        {
                            // The grow list is searched only when the today list exists but lacks
                            // the id. If the today list itself is null, the claim changes no
                            // target state.
                            CSingleTargerInfo targetInfo = targetinfo.lt_TodayTarget.Find(x => x.nID == _msg.id);
                            if (null != targetInfo)
                            {
                                targetInfo.nState = (int)TargetState.STATE_FINISHED;
                                targetinfo.nTodayRedPointCount--;
                                targetinfo.lt_TodayTarget.Sort(Cmp);
                            }
                            else if (null != targetinfo.lt_GrowTarget)
                            {
                                targetInfo = targetinfo.lt_GrowTarget.Find(x => x.nID == _msg.id);
                                if (null != targetInfo)
                                {
                                    targetInfo.nState = (int)TargetState.STATE_FINISHED;
                                    targetinfo.nGrowRedPointCount--;
                                    targetinfo.lt_GrowTarget.Sort(Cmp);
                                }
                            }
                        }
                    }

                    else if (_msg.type == (int)SpecialGetType.GiftPack)
                    {
                        // A gift claim finishes the gift and uses up one remaining day, for
                        // example `nGetLeftDays` going from 3 to 2, and removes one gift red
                        // point.
                        targetinfo.DailyGift.nState = (int)TargetState.STATE_FINISHED;
                        targetinfo.DailyGift.nGetLeftDays--;
                        targetinfo.nGiftRedPointCount--;
                    }
                    if (null != RefreshPeriodicityGetAwardNotify)
                    {
                        RefreshPeriodicityGetAwardNotify(_msg.day, _msg.type, _msg.id);
                    }
                    if (null != RefreshPeriodicityRedPoint)
                    {
                        RefreshPeriodicityRedPoint(_msg.day);
                    }
                    if (null != RedPointAction)
                    {
                        RedPointAction();
                    }
                    //刷新入口红点
                    RefreshPeriodicityMainIconRedPoint();
                }
                else
                {
                    BLog.E(this, "RHX:不正常的领取");
                }
                // This return keeps a periodic claim from falling through into the seven-day
                // handling below.
                return;
            }
            int _nDay = _msg.day;
            if (dic_7DaysTarget.ContainsKey(_nDay))
            {
                CDailyTargetInfo targetinfo = dic_7DaysTarget[_nDay];
                if (_msg.type == (int)SpecialGetType.Mission)
                {
                    if (null != targetinfo.lt_TodayTarget)
                    {
                        CSingleTargerInfo targetInfo = targetinfo.lt_TodayTarget.Find(x => x.nID == _msg.id);
                        if (null != targetInfo)
                        {
                            targetInfo.nState = (int)TargetState.STATE_FINISHED;
                            targetinfo.nTodayRedPointCount--;
                            targetinfo.lt_TodayTarget.Sort(Cmp);
                        }
                        else if (null != targetinfo.lt_GrowTarget)
                        {
                            targetInfo = targetinfo.lt_GrowTarget.Find(x => x.nID == _msg.id);
                            if (null != targetInfo)
                            {
                                targetInfo.nState = (int)TargetState.STATE_FINISHED;
                                targetinfo.nGrowRedPointCount--;
                            }
                            targetinfo.lt_GrowTarget.Sort(Cmp);
                        }
                    }
                }

                else if (_msg.type == (int)SpecialGetType.GiftPack)
                {
                    targetinfo.DailyGift.nState = (int)TargetState.STATE_FINISHED;
                    targetinfo.DailyGift.nGetLeftDays--;
                    targetinfo.nGiftRedPointCount--;
                }

                // The per-day red-point refresh here uses the entry's stored `nDay`, while the
                // award notification below uses `_msg.day`. An unknown day logs and returns before
                // that notification is sent.
                if (null != RefreshSevenDayRedPoint)
                {
                    RefreshSevenDayRedPoint(targetinfo.nDay);
                }
                if (null != RedPointAction)
                {
                    RedPointAction();
                }
                //刷新入口红点
                RefreshSevenDayMainIconRedPoint();
            }
            else
            {
                BLog.E(this, "RHX:不正常的领取");
                return;
            }

            if (null != RefreshSevenDayGetAwardNotify)
            {
                RefreshSevenDayGetAwardNotify(_msg.day, _msg.type, _msg.id);
            }

        }
        else
        {
            BLog.E(this, "RHX:领取失败原因？？？");
        }
    }

    /// <summary>
    /// A successful purchase makes the gift claimable and adds one gift red point. Remaining days
    /// are reset from the `DailyTargetData` row for `_msg.id` when that row exists; otherwise the
    /// previous value is kept. Both branches show the same notice before looking up the day, so the
    /// notice appears even when the day is not cached.
    /// </summary>
    private void OnRecieveBuyDailyGiftResult(SBuySevenGoalGiftResultMsg1390 _msg)
    {
        if (_msg.result)
        {

            if (_msg.goalsType == 1)
            {
                moudlePlay.ShowNotice(90160406);
                int nDay = _msg.day;
                int nId = _msg.id;
                if (dic_Periodicity.ContainsKey(nDay))
                {
                    CDailyTargetInfo targetinfo = dic_Periodicity[nDay];

                    if (AData<DailyTargetData>.Dict.ContainsKey(nId))
                    {
                        targetinfo.DailyGift.nGetLeftDays = AData<DailyTargetData>.Dict[nId].nGiftGetDays;
                    }

                    targetinfo.DailyGift.nState = (int)TargetState.STATE_CAN_GET_AWARD;
                    targetinfo.nGiftRedPointCount++;


                    if (null != RefreshPeriodicityGetAwardNotify)
                    {
                        // The periodic notification reports the gift with
                        // `PeriodicityGetType.GiftPack`, while the seven-day branch below uses
                        // `SpecialGetType.GiftPack`.
                        RefreshPeriodicityGetAwardNotify(_msg.day, (int)PeriodicityGetType.GiftPack, _msg.id);
                    }
                    if (null != RefreshPeriodicityRedPoint)
                    {
                        RefreshPeriodicityRedPoint(nDay);
                    }
                    if (null != RedPointAction)
                    {
                        RedPointAction();
                    }
                    //刷新入口红点
                    RefreshPeriodicityMainIconRedPoint();
                }
                else
                {
                    BLog.E(this, "RHX:不正常的购买");
                }
                return;
            }
            moudlePlay.ShowNotice(90160406);
            int _nDay = _msg.day;
            int _nId = _msg.id;
            if (dic_7DaysTarget.ContainsKey(_nDay))
            {

                CDailyTargetInfo targetinfo = dic_7DaysTarget[_nDay];

                if (AData<DailyTargetData>.Dict.ContainsKey(_nId))
                {
                    targetinfo.DailyGift.nGetLeftDays = AData<DailyTargetData>.Dict[_nId].nGiftGetDays;
                }

                targetinfo.DailyGift.nState = (int)TargetState.STATE_CAN_GET_AWARD;
                targetinfo.nGiftRedPointCount++;


                if (null != RefreshSevenDayGetAwardNotify)
                {
                    RefreshSevenDayGetAwardNotify(_msg.day, (int)SpecialGetType.GiftPack, _msg.id);
                }

                if (null != RefreshSevenDayRedPoint)
                {
                    RefreshSevenDayRedPoint(_nDay);
                }

                if (null != RedPointAction)
                {
                    RedPointAction();
                }

                //刷新入口红点
                RefreshSevenDayMainIconRedPoint();
            }
            else
            {
                BLog.E(this, "RHX:不正常的购买");
                return;
            }
        }
        else
        {
            BLog.E(this, "RHX:购买失败原因？？？");
        }
    }

    /// <summary>
    /// Applies incremental progress to the seven-day cache, or hands type 1 to
    /// `OnRefreshPerTargetState`. Every incoming state is checked against every cached day. Within
    /// a day, a today-list match takes precedence over the grow list. `lt_Days` collects the `nDay`
    /// of each match and can hold the same day more than once.
    /// </summary>
    private void OnRefreshDailyTargetState(SUpdateSevenGoalsMsg1444 _msg)
    {
        if (_msg.type == 1)
        {
            OnRefreshPerTargetState(_msg);
            return;
        }
        if (null == dic_7DaysTarget)
            return;

        // The overall percent is stored and pushed to the UI before any per-target state is
        // applied.
        nCurPercent = _msg.percent;

        if (null != RefreshPercentNotify)
        {
            RefreshPercentNotify(nCurPercent);
        }

        List<int> lt_Days = new List<int>();

        for (int i = 0; i < _msg.state.Count; i++)
        {
            GoalState state = _msg.state[i];
            foreach (var c in dic_7DaysTarget)
            {
                bool bFind = false;
                CDailyTargetInfo targetinfo = c.Value;

                if (null != targetinfo.lt_TodayTarget)
                {
                    CSingleTargerInfo targetInfo = targetinfo.lt_TodayTarget.Find(x => x.nID == state.id);
                    if (null != targetInfo)
                    {
                        // A counter rises only on a transition into the claimable state, so a
                        // repeated claimable update does not double-count. A transition out of
                        // claimable does not lower the counter here.
                        if (targetInfo.nState != (int)TargetState.STATE_CAN_GET_AWARD && state.state == (int)TargetState.STATE_CAN_GET_AWARD)
                        {
                            targetinfo.nTodayRedPointCount++;
                        }

                        targetInfo.nProgress = state.process;
                        targetInfo.nState = state.state;
                        bFind = true;
                    }
                }

                if (!bFind)
                {
                    if (null != targetinfo.lt_GrowTarget)
                    {
                        CSingleTargerInfo targetInfo = targetinfo.lt_GrowTarget.Find(x => x.nID == state.id);
                        if (null != targetInfo)
                        {
                            if (targetInfo.nState != (int)TargetState.STATE_CAN_GET_AWARD && state.state == (int)TargetState.STATE_CAN_GET_AWARD)
                            {
                                targetinfo.nGrowRedPointCount++;
                            }

                            targetInfo.nProgress = state.process;
                            targetInfo.nState = state.state;
                            bFind = true;
                        }
                    }
                }

                if (bFind)
                {
                    lt_Days.Add(targetinfo.nDay);
                    // For every match that arrives claimable, the global red-point callback and
                    // the main-icon refresh run, which can mean several calls for one message.
                    if (state.state == (int)TargetState.STATE_CAN_GET_AWARD)
                    {
                        if (null != RedPointAction)
                        {
                            RedPointAction();
                        }
                        //刷新入口红点
                        RefreshSevenDayMainIconRedPoint();
                    }
                }
            }
        }

        if (lt_Days.Count > 0 && null != RefreshTargetStateNotify)
        {
            RefreshTargetStateNotify(lt_Days);
        }
    }
    #endregion

    #region 周期目标

    /// <summary>
    /// Resets the periodic state cache, the button list and `nPeriodicityDay`. The id tables
    /// `dic_Periodicitys` and `dic_PeriodicityLibs` are left as they are.
    /// </summary>
    private void ReleasePeriodictiy()
    {
        dic_Periodicity.Clear();
        lt_Btnlists.Clear();
        nPeriodicityDay = 0;
    }

    public bool bPeriodicityTargetRedPoint
    {
        get
        {
            // Stops at the first period that reports a red point; an empty or null cache yields
            // false.
            bool bRedPoint = false;
            if (null != dic_Periodicity)
            {
                foreach (var item in dic_Periodicity)
                {
                    bRedPoint = item.Value.CheckPeriodicityRedPoint();
                    if (bRedPoint)
                    {
                        break;
                    }
                }
            }
            return bRedPoint;
        }
    }

    /// <summary>
    /// Walks the period definitions belonging to `activityID` and checks the cached state of each
    /// one, keyed by its `Only_id`. Definitions with no cached state are skipped, and the loop
    /// stops at the first red point.
    /// </summary>
    public bool bPeriodicityTargetTitleRedPoint(int activityID)
    {
        bool bRedPoint = false;
        if (null != dic_Periodicity)
        {
            foreach (var item in dic_Periodicitys)
            {
                if (item.Value.m_activity == activityID)
                {
                    if (dic_Periodicity.ContainsKey(item.Value.Only_id))
                    {
                        bRedPoint = dic_Periodicity[item.Value.Only_id].CheckPeriodicityRedPoint();
                        if (bRedPoint)
                        {
                            break;
                        }
                    }
                }
            }
        }
        return bRedPoint;
    }

    /// <summary>
    /// Rebuilds `lt_Btnlists` from the keys of the period definitions in `activity`, in the
    /// dictionary's enumeration order; a non-matching activity leaves it empty.
    /// </summary>
    public void CheckBtnCount(int  activity)
    {
        lt_Btnlists.Clear();
        foreach (KeyValuePair<int, CPeriodicityTargetInfo> item in dic_Periodicitys)
        {
            if (item.Value.m_activity == activity)
            {
                lt_Btnlists.Add(item.Key);
            }
        }
    }
   
    /// <summary>
    /// `ReleasePeriodictiy` resets this to 0.
    /// </summary>
    public int nPeriodicityDay
    {       
        get; private set;
    }

    /// <summary>
    /// `_Index` is a period id key of `dic_Periodicity`. The entry's periodic gift flag is cleared,
    /// then the period, global and main-icon red points refresh. An unknown key does nothing.
    /// </summary>
    public void RemovePeriodicityGiftRedPoint(int _Index)
    {
        if (null != dic_Periodicity)
        {
            if (dic_Periodicity.ContainsKey(_Index))
            {
                dic_Periodicity[_Index].SetPeriodicityGiftRedPoint(false);
                if (null != RefreshPeriodicityRedPoint)
                {
                    RefreshPeriodicityRedPoint(_Index);
                }
                if (null != RedPointAction)
                {
                    RedPointAction();
                }
                RefreshPeriodicityMainIconRedPoint();
            }
        }
    }

    private void RefreshPeriodicityMainIconRedPoint()
    {
        // The state is written only when `CheckRedPointState` reports false for `OperateActivity`.
        // This method can therefore switch the main icon's red point on but does not switch it off
        // once it is set.
        if (!moudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.OperateActivity))
        {
            moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivity, bPeriodicityTargetRedPoint);
        }
    }

    /// <summary>
    /// Rebuilds the id-to-definition tables for periods and period libraries. `Dictionary.Add`
    /// throws on a duplicate id within one message.
    /// </summary>
    private void SetPeriodicityDicInfo(SSendSevenGoalInfoMsg1379 _msg)
    {
        dic_Periodicitys.Clear();
        for (int i = 0; i < _msg.periodGlals.Count; i++)
        {
            CPeriodicityTargetInfo periodInfo = new CPeriodicityTargetInfo(_msg.periodGlals[i]);
            dic_Periodicitys.Add(_msg.periodGlals[i].id, periodInfo);
        }

        dic_PeriodicityLibs.Clear();
        for (int i = 0; i < _msg.periodGlalsLib.Count; i++)
        {
            CPeriodicityTargetLibInfo libInfo = new CPeriodicityTargetLibInfo(_msg.periodGlalsLib[i]);
            dic_PeriodicityLibs.Add(_msg.periodGlalsLib[i].id, libInfo);
        }
    }

    /// <summary>
    /// Fills `dic` keyed by `periodGoalsId`, using the same target and grow counting as the
    /// seven-day path. Here `nDay` is the zero-based message index, and the gift also copies url,
    /// gift days and item pairs. Both gift flags are set to true at the end of each entry.
    /// </summary>
    private void SetPeriodicityData(SSendSevenGoalInfoMsg1379 _msg, Dictionary<int, CDailyTargetInfo> dic)
    {
        if (null != _msg.info && null != dic)
        {
            for (int i = 0; i < _msg.info.Count; i++)
            {
                var data = _msg.info[i];
                CDailyTargetInfo targetinfo = null;

                if (!dic.ContainsKey(data.periodGoalsId))
                {
                    targetinfo = new CDailyTargetInfo();
                    dic.Add(data.periodGoalsId, targetinfo);
                }
                else
                {
                    targetinfo = dic[data.periodGoalsId];
                }

                targetinfo.ClearRedPoint();

                targetinfo.nDay = i;
                targetinfo.activityId = data.periodGoalsId;
                targetinfo.endTime = data.endtime;

                var todaylist = data.goalState;
                if (null != todaylist)
                {
                    if (null == targetinfo.lt_TodayTarget)
                    {
                        targetinfo.lt_TodayTarget = new List<CSingleTargerInfo>();
                    }

                    for (int j = 0; j < todaylist.Count; j++)
                    {
                        var SGoalState = todaylist[j];
                        CSingleTargerInfo targetInfo = targetinfo.lt_TodayTarget.Find(x => x.nID == SGoalState.id);
                        if (null == targetInfo)
                        {
                            targetInfo = new CSingleTargerInfo();
                            targetinfo.lt_TodayTarget.Add(targetInfo);
                        }

                        targetInfo.nID = SGoalState.id;
                        targetInfo.nProgress = SGoalState.process;
                        targetInfo.nState = SGoalState.state;

                        if (SGoalState.state == (int)TargetState.STATE_CAN_GET_AWARD)
                        {
                            targetinfo.nTodayRedPointCount++;
                        }
                    }

                    targetinfo.lt_TodayTarget.Sort(Cmp);
                }

                var growlist = data.growState;

                if (null != growlist)
                {
                    if (null == targetinfo.lt_GrowTarget)
                    {
                        targetinfo.lt_GrowTarget = new List<CSingleTargerInfo>();
                    }

                    for (int j = 0; j < growlist.Count; j++)
                    {
                        var SGoalState = growlist[j];
                        CSingleTargerInfo targetInfo = targetinfo.lt_GrowTarget.Find(x => x.nID == SGoalState.id);

                        if (null == targetInfo)
                        {
                            targetInfo = new CSingleTargerInfo();
                            targetinfo.lt_GrowTarget.Add(targetInfo);
                        }

                        targetInfo.nID = SGoalState.id;
                        targetInfo.nProgress = SGoalState.process;
                        targetInfo.nState = SGoalState.state;

                        if (SGoalState.state == (int)TargetState.STATE_CAN_GET_AWARD)
                        {
                            targetinfo.nGrowRedPointCount++;
                        }
                    }
                    targetinfo.lt_GrowTarget.Sort(Cmp);
                }

                if (null == targetinfo.DailyGift)
                {
                    targetinfo.DailyGift = new CTargetGiftInfo();
                }

                var Giftdata = data.giftState;
                if (null != Giftdata)
                {
                    targetinfo.DailyGift.nState = Giftdata.state;
                    targetinfo.DailyGift.nID = Giftdata.id;
                    targetinfo.DailyGift.nGetLeftDays = Giftdata.residueTimes;
                    targetinfo.DailyGift.bgUrl = Giftdata.url;
                    targetinfo.DailyGift.CanGetCount = Giftdata.giftdays;
                    // The goods list is cleared before refilling, so repeated messages replace
                    // items instead of appending. For example, two pairs produce exactly two
                    // `ItemNeed` entries.
                    targetinfo.DailyGift.lt_GiftGoods.Clear();
                    for (int k = 0; k < Giftdata.itemPairs.Count; k++)
                    {
                        ItemNeed goods = new ItemNeed();
                        goods.nItemDataID = Giftdata.itemPairs[k].itemId;
                        goods.nNumber = Giftdata.itemPairs[k].itemNum;
                        targetinfo.DailyGift.lt_GiftGoods.Add(goods);
                    }
                }
                else
                {
                    // `nCurDay` holds the day from the last seven-day message and is compared here
                    // with the zero-based period index.
                    targetinfo.DailyGift.nState = nCurDay >= targetinfo.nDay ? (int)TargetState.STATE_ENABLE : (int)TargetState.STATE_DISABLE;
                }

                if (targetinfo.DailyGift.nState == (int)TargetState.STATE_CAN_GET_AWARD)
                {
                    targetinfo.nGiftRedPointCount++;
                }

                targetinfo.SetOnlyGiftRedPoint(true);
                targetinfo.SetPeriodicityGiftRedPoint(true);
            }
        }
    }

    /// <summary>
    /// Mirrors the seven-day update over `dic_Periodicity`, but collects the dictionary keys
    /// (period ids) instead of `nDay`. The collected keys can repeat when several states match the
    /// same period.
    /// </summary>
    private void OnRefreshPerTargetState(SUpdateSevenGoalsMsg1444 _msg)
    {
        List<int> lt_Indexs = new List<int>();

        for (int i = 0; i < _msg.state.Count; i++)
        {
            GoalState state = _msg.state[i];
            foreach (var c in dic_Periodicity)
            {
                bool bFind = false;
                CDailyTargetInfo targetinfo = c.Value;

                if (null != targetinfo.lt_TodayTarget)
                {
                    CSingleTargerInfo targetInfo = targetinfo.lt_TodayTarget.Find(x => x.nID == state.id);
                    if (null != targetInfo)
                    {
                        if (targetInfo.nState != (int)TargetState.STATE_CAN_GET_AWARD && state.state == (int)TargetState.STATE_CAN_GET_AWARD)
                        {
                            targetinfo.nTodayRedPointCount++;
                        }

                        targetInfo.nProgress = state.process;
                        targetInfo.nState = state.state;
                        bFind = true;
                    }
                }

                if (!bFind)
                {
                    if (null != targetinfo.lt_GrowTarget)
                    {
                        CSingleTargerInfo targetInfo = targetinfo.lt_GrowTarget.Find(x => x.nID == state.id);
                        if (null != targetInfo)
                        {
                            if (targetInfo.nState != (int)TargetState.STATE_CAN_GET_AWARD && state.state == (int)TargetState.STATE_CAN_GET_AWARD)
                            {
                                targetinfo.nGrowRedPointCount++;
                            }

                            targetInfo.nProgress = state.process;
                            targetInfo.nState = state.state;
                            bFind = true;
                        }
                    }
                }

                if (bFind)
                {
                    lt_Indexs.Add(c.Key);
                    if (state.state == (int)TargetState.STATE_CAN_GET_AWARD)
                    {
                        if (null != RedPointAction)
                        {
                            RedPointAction();
                        }
                        //刷新入口红点
                        RefreshPeriodicityMainIconRedPoint();
                    }
                }
            }
        }

        if (lt_Indexs.Count > 0 && null != RefreshPeriodicityTargetStateNotify)
        {
            RefreshPeriodicityTargetStateNotify(lt_Indexs);
        }
    }
    #endregion
    /// <summary>
    /// Clears one seven-day entry's gift flag and refreshes that day, the global callback and the
    /// main icon; a day not in the cache does nothing.
    /// </summary>
    public void RemoveSevenDayGiftRedPoint(int _Day)
    {
        if (null != dic_7DaysTarget)
        {
            if (dic_7DaysTarget.ContainsKey(_Day))
            {
                dic_7DaysTarget[_Day].SetOnlyGiftRedPoint(false);
                if (null != RefreshSevenDayRedPoint)
                {
                    RefreshSevenDayRedPoint(_Day);
                }
                if (null != RedPointAction)
                {
                    RedPointAction();
                }
                RefreshSevenDayMainIconRedPoint();
            }
        }
    }

    private void RefreshSevenDayMainIconRedPoint()
    {
        // As with the periodic icon, this can switch `OperateActivityServerOpen` on from
        // `bSevenDayTargetTitleRedPoint` but leaves it unchanged once it is already on.
        if (!moudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.OperateActivityServerOpen))
        {
            moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivityServerOpen, bSevenDayTargetTitleRedPoint);
        }
    }

    void SetRefreshSevenDayTimer()
    {
        // Deleting the previous timer first keeps at most one seven-day refresh timer scheduled
        // from here.
        moudlePlay.LogicTimer.DelTimer(mSevenDayTimer);
        // Server time plus one day is cut to its date through `ToShortDateString` and `Parse`,
        // giving the next midnight, and one unit is added. For example, 15:30 on one day becomes
        // the next day at 00:00 plus one. The result is multiplied by 1000 before being passed to
        // `AddTimer`.
        DateTime dt = CTools.ConvertIntDateTime((int)moudlePlay.Master.CurServerTime);
        dt = dt.AddDays(1);
        int next = CTools.ConvertDateTimeInt(DateTime.Parse(dt.ToShortDateString()));
        next = next + 1;//服务器0点1S刷新数据
        mSevenDayTimer = moudlePlay.LogicTimer.AddTimer(next * 1000L, OnTimeOutRefreshSevenDay);
    }

    void OnTimeOutRefreshSevenDay(CLogicTimer.CTimerInfo atimeinfo)
    {
        // Deleting its own timer first and then requesting data forms a loop. A response inside
        // the window calls `SetRefreshSevenDayTimer` again, while a response outside the window
        // schedules nothing further.
        moudlePlay.LogicTimer.DelTimer(atimeinfo.nKey);
        RequestSevenDayTargetData();
    }

    #region 网络请求

    /// <summary>
    /// Type 0 is the default seven-day request; responses with `goalsType` 1 are routed to the
    /// periodic handlers.
    /// </summary>
    public void RequestSevenDayTargetData(int type=0)
    {
        CRequestSevenGoalMsg1378 msg = new CRequestSevenGoalMsg1378();
        msg.goalsType = type;
        ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
    }
    #endregion

    int Cmp(CSingleTargerInfo a , CSingleTargerInfo b)
    {
        // Finished targets sort after everything else and claimable targets before everything
        // else. Within any one group, the lower id comes first. For example, claimable 7,
        // in-progress 2 and finished 1 sort as 7, 2, 1.
        if (a.nState == (int)TargetState.STATE_FINISHED && b.nState == (int)TargetState.STATE_FINISHED)
        {
            return a.nID - b.nID;
        }
        if (a.nState == (int)TargetState.STATE_FINISHED)
        {
            return 1;
        }
        if (b.nState == (int)TargetState.STATE_FINISHED)
        {
            return -1;
        }

        if (a.nState == (int)TargetState.STATE_CAN_GET_AWARD && b.nState == (int)TargetState.STATE_CAN_GET_AWARD)
        {
            return a.nID - b.nID;
        }
        if (a.nState == (int)TargetState.STATE_CAN_GET_AWARD)
        {
            return -1;
        }
        if (b.nState == (int)TargetState.STATE_CAN_GET_AWARD)
        {
            return 1;
        }

        return a.nID - b.nID;
    }
    #region 数据格式化
    /**
    * @brief 转换数组（格式:val1:val2，只取第一组）
    * @param1 val 传入转换内容
    * @param1 obj 回传的参数
    * @return null
    **/
    public static void ToJump(object _Val, out int[] _Obj)
    {
        // Returns the first comma group split on colons: "5:10,7:3" gives [5,10], and "5" gives
        // [5,0]. A non-string value or an input with no groups leaves the output null, and
        // `int.Parse` throws on non-numeric parts.
        _Obj = null;

        if (_Val.GetType() != typeof(string))
            return;

        string[] strValGroup = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        if (strValGroup.Length != 0)
        {
            string[] strvals = strValGroup[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int[] arr = new int[2];
            arr[0] = int.Parse(strvals[0]);
            if (strvals.Length == 2)
            {
                arr[1] = int.Parse(strvals[1]);
            }
            _Obj = arr;
        }
    }
    /**
    * @brief 转换数组（格式:arr1,arr2）
    * @param1 val 传入转换内容
    * @param1 obj 回传的参数
    * @return null
    **/
    public static void ToArrInt(object _Val, out int[] _Obj) 
    {
        // Flattens every comma- and colon-separated number into one array, so "1,2:3" gives
        // [1,2,3]. Each value is parsed as a long and cast to int, so values beyond the int range
        // are truncated instead of failing the parse.
        _Obj = null;
        List<int> strings = new List<int>();

        if (_Val.GetType() != typeof(string))
            return ;

        string[] subString = ((string)_Val).Split(new char[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var substring in subString)
        {
            int result = (int)long.Parse(substring);
            strings.Add(result);
        }
        _Obj = strings.ToArray();
    }

    /**
   * @brief 转换数组（格式:id1:val1,id2:val2）
   * @param1 val 传入转换内容
   * @param1 obj 回传的参数
   * @return null
   **/
    public static void ToIdAndValue(string _str, out List<IdAndIntValue> _Obj)
    {
        // Parses "id:value" pairs, so "1:5,2:7,3" gives (1,5) and (2,7). Pieces with fewer than
        // two parts are dropped and parts after the second are ignored. If no pair survives, the
        // output stays null rather than an empty list.
        _Obj = null;

        string[] strValGroup = _str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        List<IdAndIntValue> idAndValue_Cache = new List<IdAndIntValue>();

        for (int i = 0; i < strValGroup.Length; i++)
        {
            if (strValGroup[i] != null)
            {
                IdAndIntValue idandvalue_item = new IdAndIntValue();
                string[] strvals = strValGroup[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (strvals.Length >= 2)
                {
                    int key = TryParseDataString.ToInt(strvals[0]);
                    idandvalue_item.nID = key;
                    idandvalue_item.nValue = TryParseDataString.ToInt(strvals[1]);
                    idAndValue_Cache.Add(idandvalue_item);
                }
            }
        }

        if (idAndValue_Cache.Count > 0)
        {
            _Obj = idAndValue_Cache;
        }
    }
    #endregion

    /// <summary>
    /// Sets the lucky wheel's end time and free-play countdown. If the end time has already passed,
    /// the `LuckDraw` main function is turned off and `LuckWheelEndTime` keeps its previous value.
    /// The countdown is held in milliseconds, as `UpdateLuckWheelLiveTime` subtracts 1000 per
    /// second, and free play is available once it is zero or below. The frame-time accumulator
    /// restarts from zero.
    /// </summary>
    public void SetUpLuckWheelTimeInfo(DateTime _EndTime, long _FreeCDTime)
    {
        DateTime _Now = CTools.ConvertIntMsDateTime(moudlePlay.Master.CurServerTimeMS);

        bLuckWheelFinished = _Now >= _EndTime;

        if (!bLuckWheelFinished)
        {
            LuckWheelEndTime = _EndTime;
        }
        else
        {
            moudlePlay.LogicOperateActivity.SetMainFunctionState((int)MainFunctionsId.LuckDraw, false);
        }

        FreePlayCountDownTime = _FreeCDTime;

        bFreedPlayLuckWheel = _FreeCDTime <= 0;

        fFreeTimeCDCounting = 0;

    }

    /// <summary>
    /// Per-frame tick that does work at most once per call and at most once per accumulated second.
    /// With 0.4 s frames, the accumulator goes 0.4, 0.8, 1.2, and the fourth call ticks, leaves 0.2
    /// and drops its own delta. Each tick lowers the countdown by 1000 ms, turns on the free-play
    /// red point once when it reaches zero, and checks the end time.
    /// </summary>
    private void UpdateLuckWheelLiveTime(float _fdeltatime)
    {
        if (!bLuckWheelFinished)
        {

            if (fFreeTimeCDCounting >= 1f)
            {
                fFreeTimeCDCounting -= 1f;

                if (FreePlayCountDownTime > 0)
                {
                    FreePlayCountDownTime -= 1000;
                }
                else if (!bFreedPlayLuckWheel)
                {
                    bFreedPlayLuckWheel = true;
                    moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LuckWheelFreePlay, bFreedPlayLuckWheel);
                }

                DateTime _Now =  CTools.ConvertIntMsDateTime(moudlePlay.Master.CurServerTimeMS);

                bLuckWheelFinished = _Now >= LuckWheelEndTime;

                if (bLuckWheelFinished)
                {
                    moudlePlay.LogicOperateActivity.SetMainFunctionState((int)MainFunctionsId.LuckDraw, false);
                    return;
                }
            }
            else
            {
                fFreeTimeCDCounting += _fdeltatime;
            }
        }
    }

    /// <summary>
    /// A positive `nowLuckDraw` enables the `LuckDraw` function and sets up timing with an end one
    /// hour before the server's `endTime`, so the wheel counts as finished that hour early.
    /// Otherwise the wheel is marked finished and free play is cleared, while the free-play red
    /// point is left unchanged.
    /// </summary>
    private void OnRecieveLuckWheelFucnState(message.SRspNowLuckDrawMsg1546 _msg)
    {

        moudlePlay.LogicOperateActivity.SetMainFunctionState((int)MainFunctionsId.LuckDraw, _msg.nowLuckDraw > 0);

        if(_msg.nowLuckDraw > 0)
        {

            DateTime _EndDateTime = CTools.ConvertIntMsDateTime(_msg.endTime).AddHours(-1f);
            SetUpLuckWheelTimeInfo(_EndDateTime, _msg.remainFreeTime);
        }
        else
        {
            bLuckWheelFinished = true;
            fFreeTimeCDCounting = 0;
            bFreedPlayLuckWheel = false;
        }

    }
}
}
