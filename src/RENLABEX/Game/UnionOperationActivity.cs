/*
 * Keeps the client's view of a union operation activity: it sends three requests and caches the
 * server's replies in one UnionOperationInfo. The constructor subscribes to the three reply
 * messages, and Release unsubscribes them and drops the cache. The full-state reply builds or
 * rebuilds the cache, while the reward and join replies patch it in place. After each reply the
 * matching delegate fires and the two red points are recomputed. CheckOpenStateByActivityId stands
 * apart and checks configured time ranges against server time.
 */
using UnityEngine;
using LiteExtra;
using message;
using System;
using RENLABEX.Net;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Game
{
	public class CUnionOperationActivity
	{
        /// <summary>
        /// Owning union logic, kept only to reach the play module for network, server time, red
        /// point and activity helpers.
        /// </summary>
        private CLogicUnion m_aUnionLogic;
        private CMoudlePlay m_iMoudlePlay
        {
            get { return m_aUnionLogic.MoudlePlay; }
        }

        public CUnionOperationActivity(CLogicUnion alogic) 
        {
            m_aUnionLogic = alogic;
            
            // The three handlers stay registered from here until Release runs.
            ATPackage.Instance.RegistResponseCallback<SUnionActiveStateInfoMsg1412>((int)ProtocolId.Server.SUnionActiveStateInfoMsg1412, HandleUnionActiveStateInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateRewardStateMsg1414>((int)ProtocolId.Server.SUpdateRewardStateMsg1414, HandleUpdateRewardStateMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateBeforeJoinMsg1416>((int)ProtocolId.Server.SUpdateBeforeJoinMsg1416, HandleUpdateBeforeJoinMsg);
        }

        public void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SUnionActiveStateInfoMsg1412>((int)ProtocolId.Server.SUnionActiveStateInfoMsg1412, HandleUnionActiveStateInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateRewardStateMsg1414>((int)ProtocolId.Server.SUpdateRewardStateMsg1414, HandleUpdateRewardStateMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateBeforeJoinMsg1416>((int)ProtocolId.Server.SUpdateBeforeJoinMsg1416, HandleUpdateBeforeJoinMsg);

            // Clears the list reference before dropping the cache, so code still holding the old
            // UnionOperationInfo no longer sees stale entries.
            if (UnionOperationActivityInfo != null)
            {
                UnionOperationActivityInfo.ActivityStateInfo = null;
                UnionOperationActivityInfo = null;
            }
        }

        /// <summary>
        /// Stays null until the first full-state reply arrives, so every reader below checks for
        /// null first.
        /// </summary>
        UnionOperationInfo UnionOperationActivityInfo = null;

        public UnionOperationInfo AllUnionOperationActivityInfo { get { return UnionOperationActivityInfo; } }

        public void RequestUnionActiveStateMsg()
        {
            CRequestUnionActiveStateMsg1411 req = new CRequestUnionActiveStateMsg1411();

            ATPackage.Instance.SendToServer(req, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Treats the reply as a full snapshot: the cache is created on first use, and the list is
        /// emptied and refilled in message order.
        /// </summary>
        private void HandleUnionActiveStateInfoMsg(SUnionActiveStateInfoMsg1412 msg)
        {
            if (UnionOperationActivityInfo == null)
                UnionOperationActivityInfo = new UnionOperationInfo();

            if (UnionOperationActivityInfo.ActivityStateInfo == null)
                UnionOperationActivityInfo.ActivityStateInfo = new List<UnionOperationActivityStateInfo>();
            // Clear is needed because the list is reused across snapshots; without it, entries
            // from earlier replies would pile up as duplicates.
            UnionOperationActivityInfo.ActivityStateInfo.Clear();

            UnionOperationActivityInfo.IsJoin = msg.isJoin;
            UnionOperationActivityInfo.JoinNum = msg.joinNum;

            for (int i = 0, max = msg.info.Count; i < max; ++i)
            {
                UnionOperationActivityStateInfo temp = new UnionOperationActivityStateInfo(msg.info[i].activeId, msg.info[i].activeState);
                UnionOperationActivityInfo.ActivityStateInfo.Add(temp);
            }

            // Passes resetPos true, which separates a full refresh from a single reward update.
            if (EventRefreshActiveStateInfo != null)
                EventRefreshActiveStateInfo(UnionOperationActivityInfo, true);

            RefreshRedPoint();
        }

        //泡点奖励
        public void RequestGetJoinRewardMsg(int activityId)
        {
            CGetJoinRewardMsg1413 req = new CGetJoinRewardMsg1413();
            req.unionActId = activityId;

            ATPackage.Instance.SendToServer(req, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Changes only the one entry whose ActiveId matches the reply, and only when the server
        /// reports success.
        /// </summary>
        private void HandleUpdateRewardStateMsg(SUpdateRewardStateMsg1414 msg)
        {
            if (msg.result)
            {
                if (UnionOperationActivityInfo != null && UnionOperationActivityInfo.ActivityStateInfo != null)
                {
                    int index = UnionOperationActivityInfo.ActivityStateInfo.FindIndex((UnionOperationActivityStateInfo i) => { return i.ActiveId == msg.info.activeId; });
                    UnionOperationActivityInfo.ActivityStateInfo[index].ActiveState = (UnionOperationActivityState)msg.info.activeState;
                }
            }

            // Fires even when result is false, so listeners hear about failed claims too; the info
            // passed may be null if no snapshot has arrived yet.
            if (EventRefreshActiveStateInfo != null)
                EventRefreshActiveStateInfo(UnionOperationActivityInfo, false);

            RefreshRedPoint();
        }

        //报名
        public void ApplyJoinMsg()
        {
            CBeforeJoinMsg1415 req = new CBeforeJoinMsg1415();

            ATPackage.Instance.SendToServer(req, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Before the first snapshot there is nothing to patch, but listeners and the red points
        /// are still notified.
        /// </summary>
        private void HandleUpdateBeforeJoinMsg(SUpdateBeforeJoinMsg1416 msg)
        {
            // 刷新参与人数，状态
            if(UnionOperationActivityInfo != null)
            {
                UnionOperationActivityInfo.JoinNum = msg.joinNum;
                // Any join reply marks this player as joined, whatever the earlier value was.
                UnionOperationActivityInfo.IsJoin = true;
            }
            if (EventRefreshJoinState != null)
                EventRefreshJoinState();

            RefreshRedPoint();
        }

        /// <summary>
        /// Does nothing until a snapshot exists, so the red point state is left as it was before
        /// the first reply.
        /// </summary>
        public void RefreshRedPoint()
        {
            if (UnionOperationActivityInfo != null)
            {
                // The sign-up red point is on exactly while the player has not joined.
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionOperationActivitySign, !UnionOperationActivityInfo.IsJoin, false);
                if (UnionOperationActivityInfo.ActivityStateInfo != null)
                {
                    // The award red point is on if at least one activity is in Atc_reward state;
                    // for example, states [Atc_reward, other] give idx 0 and the point is on.
                    int idx = UnionOperationActivityInfo.ActivityStateInfo.FindIndex((UnionOperationActivityStateInfo i) => { return i.ActiveState == UnionOperationActivityState.Atc_reward;});
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionOperationActivityAward, idx != -1, false);
                }
            }
        }

        /// <summary>
        /// Returns Opening as soon as any range contains now. Otherwise it returns BeforeOpen or
        /// Timeout from all ranges together, whatever their order: one past range and one future
        /// range give BeforeOpen.
        /// </summary>
        public UnionOperationActivityTimeState CheckOpenStateByActivityId(int nNormalActivityId )
        {
            // Server time is narrowed to int before conversion, so every comparison below runs
            // against server time, not the device clock.
            DateTime nowTime = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            UnionOperationActivityTimeState result = UnionOperationActivityTimeState.None;
            ActiveBaseData m_data;
            if (AData<ActiveBaseData>.Dict.TryGetValue(nNormalActivityId, out m_data))
            {
                for (int i = 0; i < m_data.OpenTimeRange.Count; i++)
                {
                    // A range whose open and end strings are both "1" counts as open at once,
                    // without parsing any time.
                    if (m_data.OpenTimeRange[i].strOpenTime == "1" && m_data.OpenTimeRange[i].strEndTime == "1")
                    {
                        return UnionOperationActivityTimeState.Opening;
                    }
                    DateTime start = m_iMoudlePlay.LogicActivity.DateTimeParse(m_data.OpenTimeRange[i].strOpenTime, false);
                    DateTime end = m_iMoudlePlay.LogicActivity.DateTimeParse(m_data.OpenTimeRange[i].strEndTime, true);
                    // An end earlier than its start is taken to cross midnight: start 22:00 and
                    // end 02:00 on the same day become 22:00 to 02:00 the next day.
                    if (end < start)
                        end = end.AddDays(1);
                        

                    // Any range containing now opens the activity; otherwise an upcoming range
                    // reports BeforeOpen, and Timeout only when no range is still to come.
                    if (nowTime >= start && nowTime < end)
                    {
                        return UnionOperationActivityTimeState.Opening;
                    }
                    else if (nowTime < start)
                    {
                        result = UnionOperationActivityTimeState.BeforeOpen;
                    }
                    else if (nowTime > end && result != UnionOperationActivityTimeState.BeforeOpen)
                    {
                        // When now equals end exactly, neither this nor the earlier branches
                        // match, so that range leaves result unchanged.
                        result = UnionOperationActivityTimeState.Timeout;
                    }
                }
            }

            // None is returned when the id has no ActiveBaseData entry or the entry has no time
            // ranges.
            return result;
        }

        /// <summary>
        /// resetPos is true for a full snapshot and false for a single reward update.
        /// </summary>
        public delegate void DelegateRefreshActiveStateInfo(UnionOperationInfo info, bool resetPos);
        public DelegateRefreshActiveStateInfo EventRefreshActiveStateInfo;

        public delegate void DelegateRefreshJoinState();
        public DelegateRefreshJoinState EventRefreshJoinState;
	}

    /// <summary>
    /// Plain data holder for the cached reply; the list starts empty, but its setter accepts null,
    /// which Release uses.
    /// </summary>
    public class UnionOperationInfo
    {
        public UnionOperationInfo()
        {
            m_aActivityStateInfo = new List<UnionOperationActivityStateInfo>();
        }
        private List<UnionOperationActivityStateInfo> m_aActivityStateInfo;
        public List<UnionOperationActivityStateInfo> ActivityStateInfo { get { return m_aActivityStateInfo; } set { m_aActivityStateInfo = value; } }

        private bool m_bIsJoin;
        public bool IsJoin { get { return m_bIsJoin; } set { m_bIsJoin = value; } }

        private int m_nJoinNum;
        public int JoinNum { get { return m_nJoinNum; } set { m_nJoinNum = value; } }
    }

    /// <summary>
    /// One activity's id and its current state, with the state cast straight from the server's
    /// integer.
    /// </summary>
    public class UnionOperationActivityStateInfo
    {
        public int ActiveId;    //活动ID
        public UnionOperationActivityState ActiveState;
        public UnionOperationActivityStateInfo(int activeId, int state)
        {
            ActiveId = activeId;
            ActiveState = (UnionOperationActivityState)state;
        }

        /// <summary>
        /// Looked up lazily by ActiveId; if the table has no such id, _data stays null and the
        /// lookup runs again on each access.
        /// </summary>
        private UnionActivityData _data;
        public UnionActivityData m_UnionActivityData
        {
            get
            {
                if (_data == null)
                {
                    AData<UnionActivityData>.Dict.TryGetValue(ActiveId, out _data);
                }
                return _data;
            }
        }
    }
}
