/*
 * Keeps the client-side state for three promotion features and keeps it in step with server
 * replies: a recruit feature with a code, a recall feature tied to an activity id, and a
 * day-by-day return reward. Create registers four reply handlers on ATPackage, and Release
 * unregisters them and then resets all cached state. The request methods only send messages, and
 * their results arrive later in those handlers. Each handler either locks the matching
 * main-function entry or unlocks it. On unlock it rebuilds the reward lists, sets the feature's
 * red point and raises an event, so open UI logic objects read lists that are already updated.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CLogicPopularize : CLogicBase
    {
        /// <summary>
        /// Raised at the end of a recruit reply that has reward data, after RecruitCDK,
        /// RecruitCount and both recruit lists have been rebuilt.
        /// </summary>
        public System.Action EventRefreshRecruit;
        /// <summary>
        /// Raised at the end of an active recall reply, after RecallCDK, RecallCount, activityId,
        /// EndTime and both recall lists are set.
        /// </summary>
        public System.Action EventRefreshReCall;
        /// <summary>
        /// Raised only when a use-code reply has result 1. Any other result raises nothing, so
        /// subscribers never see failures through this event.
        /// </summary>
        public System.Action EventRefreshSucessCode;

        /// <summary>
        /// RegressionDay回归活动模块主界面活动
        /// RegressionItemInfo对应RegressionDay的活动状态
        /// </summary>
        public System.Action<int, RegressionItemInfo> EventRefreshGetDayReward;
        /// <summary>
        /// Set to the number of subRoles in the last recruit reply, so it equals
        /// lt_RecruitName.Count after that reply.
        /// </summary>
        public int RecruitCount;
        public List<string> lt_RecruitName = new List<string>();
        public List<PopularRewardInfo> RecruitInfos = new List<PopularRewardInfo>();
        public CMoudlePlay MoudlePlay { get; private set; }
        /// <summary>
        /// Comes from the last active recall reply. It is sent back with recall reward claims and
        /// keys the RecallData lookup. It is 0 before any reply and after ReleaseInfo.
        /// </summary>
        private int activityId;
        /// <summary>
        /// Holds the code from the last recruit reply that had reward data. A reply that locks the
        /// feature leaves the previous value in place.
        /// </summary>
        public string RecruitCDK = string.Empty;
        public int RecallCount;
        public List<string> lt_RecallName = new List<string>();
        public List<PopularRewardInfo> RecallInfos = new List<PopularRewardInfo>();
        public string RecallCDK = string.Empty;
        /// <summary>
        /// Copied from the recall reply. The handler compares the same field against
        /// MoudlePlay.Master.CurServerTime, so it is in server-time units.
        /// </summary>
        public int EndTime;

        private RENLABEX.Data.RecallData tempData;
        public RecallData CurActivityRecallTempData
        {
            get
            {
                // The lookup is cached on the first read and is cleared by ReleaseInfo and whenever
                // a recall reply brings a different activityId.
                if (tempData == null)
                {
                    // TryGetValue leaves tempData null when no row exists. A missing row is
                    // therefore looked up again on every read until one appears.
                    AData<RecallData>.Dict.TryGetValue(activityId, out tempData);
                }
                return tempData;
            }
        }

        /// <summary>
        /// Remembers the day passed to CGetBackRewardMsg2761, so the next regression reply can tell
        /// listeners which day was claimed. The handler sets it back to 0 afterwards.
        /// </summary>
        private int RegressionDay;
        /// <summary>
        /// Set from loginTimes in the regression reply.
        /// </summary>
        public int CurDay = 0;
        public int RegressEndTime;
        public List<RegressionItemInfo> RegressionInfos = new List<RegressionItemInfo>();

        private UiRecruitMainLogic m_UiRecruitMainLogic;
        /// <summary>
        /// Created on first read with the shared MoudlePlay and reused after that. ReconnectInfo
        /// reads the backing field directly, so a reconnect never creates this object.
        /// </summary>
        public UiRecruitMainLogic UiRecruitMainLogic
        {
            get
            {
                if (m_UiRecruitMainLogic == null)
                {
                    m_UiRecruitMainLogic = new UiRecruitMainLogic(MoudlePlay);
                }
                return m_UiRecruitMainLogic;
            }
        }
        private UipopularGetRewardLogic m_UipopularGetRewardLogic;
        /// <summary>
        /// Created lazily in the same way and kept until this instance is gone. ReleaseInfo does
        /// not drop it.
        /// </summary>
        public UipopularGetRewardLogic UipopularGetRewardLogic
        {
            get
            {
                if (m_UipopularGetRewardLogic == null)
                {
                    m_UipopularGetRewardLogic = new UipopularGetRewardLogic(MoudlePlay);
                }
                return m_UipopularGetRewardLogic;
            }
        }
        private UiRecallMainLogic m_UiRecallMainLogic;
        /// <summary>
        /// Created lazily. The recall handler reads it through this property, so an expired recall
        /// reply creates it if it does not exist yet.
        /// </summary>
        public UiRecallMainLogic UiRecallMainLogic
        {
            get
            {
                if (m_UiRecallMainLogic == null)
                {
                    m_UiRecallMainLogic = new UiRecallMainLogic(MoudlePlay);
                }
                return m_UiRecallMainLogic;
            }
        }
        private UiRegressionMainLogic m_UiRegressionMainLogic;
        /// <summary>
        /// Created lazily. The regression handler reads it through this property, so an expired
        /// reply can create it just to check IsShowing.
        /// </summary>
        public UiRegressionMainLogic UiRegressionMainLogic
        {
            get
            {
                if (m_UiRegressionMainLogic == null)
                {
                    m_UiRegressionMainLogic = new UiRegressionMainLogic(MoudlePlay);
                }
                return m_UiRegressionMainLogic;
            }
        }

        /// <summary>
        /// The module passed here is handed to every lazily created UI logic object and is used for
        /// server time, main-function entries, red points and the network connection.
        /// </summary>
        public CLogicPopularize(CMoudlePlay moudlePlay)
        {
            this.MoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Each handler is registered by protocol id with a method group. Release must unregister
        /// the same four pairs so that no reply reaches this instance afterwards.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<message.SResponseNewPlayerRecruit2752>((int)ProtocolId.Server.SResponseNewPlayerRecruit2752, OnSResponseNewPlayerRecruit2752);
            ATPackage.Instance.RegistResponseCallback<message.SUsePopularizeCode2755>((int)ProtocolId.Server.SUsePopularizeCode2755, OnSUsePopularizeCode2755);
            ATPackage.Instance.RegistResponseCallback<message.SResponseOldPlayerRecruit2757>((int)ProtocolId.Server.SResponseOldPlayerRecruit2757, OnSResponseOldPlayerRecruit2757);
            ATPackage.Instance.RegistResponseCallback<message.SResponseBackRewardResult2760>((int)ProtocolId.Server.SResponseBackRewardResult2760, OnSResponseBackRewardResult2760);
            base.Create();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseNewPlayerRecruit2752>((int)ProtocolId.Server.SResponseNewPlayerRecruit2752, OnSResponseNewPlayerRecruit2752);
            ATPackage.Instance.UnregistResponseCallBack<message.SUsePopularizeCode2755>((int)ProtocolId.Server.SUsePopularizeCode2755, OnSUsePopularizeCode2755);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseOldPlayerRecruit2757>((int)ProtocolId.Server.SResponseOldPlayerRecruit2757, OnSResponseOldPlayerRecruit2757);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseBackRewardResult2760>((int)ProtocolId.Server.SResponseBackRewardResult2760, OnSResponseBackRewardResult2760);
            // Runs after the handlers are unregistered, so no reply can refill the lists once they
            // are cleared.
            ReleaseInfo();
            base.Release();
        }

        /// <summary>
        /// Resets data only. Events, UI logic objects and MoudlePlay stay as they are.
        /// </summary>
        private void ReleaseInfo()
        {
            RecruitInfos.Clear();
            this.lt_RecruitName.Clear();
            RecallInfos.Clear();
            this.lt_RecallName.Clear();
            RegressionInfos.Clear();
            RecruitCDK = string.Empty;
            RecruitCount = 0;
            RecallCDK = string.Empty;
            RecallCount = 0;
            EndTime = 0;
            activityId = 0;
            // Dropping the cache makes the next read of CurActivityRecallTempData look up the row
            // again.
            tempData = null;
            CurDay = 0;
            RegressEndTime = 0;
            RegressionDay = 0;
        }

        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            ReconnectInfo();
        }

        /// <summary>
        /// Only the recruit window is closed on reconnect. Recall and regression windows stay open.
        /// </summary>
        private void ReconnectInfo()
        {
            if (m_UiRecruitMainLogic != null && m_UiRecruitMainLogic.IsShowing)
            {
                m_UiRecruitMainLogic.Close();
            }
        }

        private void OnSResponseBackRewardResult2760(message.SResponseBackRewardResult2760 obj)
        {
            // An end time at or before the current server time means the event is over. The entry
            // is locked, the window is closed and the stored regression data is left untouched.
            // EventUpdateMainFunction fires here only when the entry exists.
            if (obj.endTime <= MoudlePlay.Master.CurServerTime)
            {
                CMainFuncinfo info = MoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_PopularizeRegression);
                if (info != null)
                {
                    info.SetLock();

                    if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                    {
                        MoudlePlay.LogicUi.EventUpdateMainFunction();
                    }
                }

                if (this.UiRegressionMainLogic.IsShowing)
                {
                    UiRegressionMainLogic.Close();
                }

                return;
            }

            // In the active branch the entry is unlocked with its own MainFuncId, and
            // EventUpdateMainFunction fires even if no entry was found.
            CMainFuncinfo _info = MoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_PopularizeRegression);
            if (_info != null)
            {
                _info.SetUnLock(_info.MainFuncId);
            }

            if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
            {
                MoudlePlay.LogicUi.EventUpdateMainFunction();
            }

            // The lists are rebuilt before the claimed day is searched, so listeners receive the
            // fresh state of that day.
            SetRegressionInfo(obj);

            // For example, after CGetBackRewardMsg2761(3), RegressionDay is 3, the loop finds the
            // entry with Day 3 and raises EventRefreshGetDayReward(3, entry). A plain info request
            // leaves RegressionDay at 0, which matches only a day numbered 0.
            for (int i = 0; i < this.RegressionInfos.Count; i++)
            {
                if (this.RegressionInfos[i].Day == this.RegressionDay)
                {
                    if (this.EventRefreshGetDayReward != null)
                    {
                        this.EventRefreshGetDayReward(RegressionDay, this.RegressionInfos[i]);
                    }
                    break;
                }
            }

            // Cleared so a later info-only reply does not report the same claim again.
            this.RegressionDay = 0;
        }

        private void OnSResponseOldPlayerRecruit2757(message.SResponseOldPlayerRecruit2757 obj)
        {
            // Same expiry rule as the regression reply: lock the recall entry, close the recall
            // window and keep the old recall data.
            if (obj.endTime <= MoudlePlay.Master.CurServerTime)
            {
                CMainFuncinfo info = MoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_PopularizeRecall);
                if (info != null)
                {
                    info.SetLock();

                    if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                    {
                        MoudlePlay.LogicUi.EventUpdateMainFunction();
                    }
                }

                if (UiRecallMainLogic.IsShowing)
                {
                    UiRecallMainLogic.Close();
                }

                return;
            }
            
            CMainFuncinfo _info = MoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_PopularizeRecall);
            if (_info != null)
            {
                _info.SetUnLock(_info.MainFuncId);
            }

            if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
            {
                MoudlePlay.LogicUi.EventUpdateMainFunction();
            }

            // These are set before SetReCallInfo and the event, so listeners see code, count and
            // lists together.
            RecallCDK = obj.code;
            this.RecallCount = obj.subRoles.Count;
            this.SetReCallInfo(obj);
            if (this.EventRefreshReCall != null)
            {
                this.EventRefreshReCall();
            }
        }

        private void OnSUsePopularizeCode2755(message.SUsePopularizeCode2755 obj)
        {
            if (obj.result == 1)
            {
                if (this.EventRefreshSucessCode != null)
                {
                    this.EventRefreshSucessCode.Invoke();
                }
            }
        }

        private void OnSResponseNewPlayerRecruit2752(message.SResponseNewPlayerRecruit2752 msg)
        {
            // The recruit feature is locked only by a null rewardDatas, not by time. A non-null
            // empty list still unlocks it and clears RecruitInfos.
            if (msg.rewardDatas == null)
            {
                CMainFuncinfo info = MoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_PopularizeRecruit);
                if (info != null)
                {
                    info.SetLock();

                    if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                    {
                        MoudlePlay.LogicUi.EventUpdateMainFunction();
                    }
                }
                return;
            }
            else
            {
                CMainFuncinfo _info = MoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_PopularizeRecruit);
                if (_info != null)
                {
                    _info.SetUnLock(_info.MainFuncId);
                }

                if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                {
                    MoudlePlay.LogicUi.EventUpdateMainFunction();
                }
            }
            // Reached only in the unlock branch, because the lock branch returns.
            RecruitCDK = msg.code;
            this.RecruitCount = msg.subRoles.Count;
            this.SetRecruitInfo(msg);
            if (this.EventRefreshRecruit != null)
            {
                this.EventRefreshRecruit();
            }
        }
        #region Parse


        //新玩家招募

        /// <summary>
        /// 2751 CMSG_RequestNewPlayerRecruit 请求新玩家招募信息
        /// </summary>
        public void CRequestNewPlayerRecruit2751()
        {
            message.CRequestNewPlayerRecruit2751 msg = new message.CRequestNewPlayerRecruit2751();
            // Only sends. The reply is handled by OnSResponseNewPlayerRecruit2752, which Create
            // registered.
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }


        /// <summary>
        /// 2753 CMSG_GetNewPlayerRecruitReward 请求领取新玩家招募奖励
        /// </summary>
        public void CGetNewPlayerRecruitReward2753(int id)
        {
            message.CGetNewPlayerRecruitReward2753 msg = new message.CGetNewPlayerRecruitReward2753();
            // The reward id is sent as given. The updated counts come back through a later recruit
            // reply handled by OnSResponseNewPlayerRecruit2752.
            msg.rewardId = id;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 2754 CMSG_UsePopularizeCode 请求使用邀请码或者回流礼包码
        /// </summary>
        public void CUsePopularizeCode2754(int type, string str)
        {
            message.CUsePopularizeCode2754 msg = new message.CUsePopularizeCode2754();
            // codeType is passed through unchanged. The reply is handled by
            // OnSUsePopularizeCode2755.
            msg.codeType = type;
            msg.code = str;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }


        /// <summary>
        /// 2756 CMSG_RequestOldPlayerRecruit 请求老玩家回流界面打开
        /// </summary>
        public void CRequestOldPlayerRecruit2756()
        {
            message.CRequestOldPlayerRecruit2756 msg = new message.CRequestOldPlayerRecruit2756();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }


        /// <summary>
        /// 2758 CMSG_GetOldPlayerRecruitReward 请求领取老友回归奖励
        /// </summary>
        public void CGetOldPlayerRecruitReward2578(int id)
        {
            message.CGetOldPlayerRecruitReward2758 msg = new message.CGetOldPlayerRecruitReward2758();
            // Sends the activityId stored by the last recall reply. Before any reply this is 0.
            msg.activityId = activityId;
            msg.rewardId = id;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 2759 CMSG_RequestBackRewardMsg 请求回归活动信息
        /// </summary>
        public void CRequestBackRewardMsg2759()
        {
            message.CRequestBackRewardMsg2759 msg = new message.CRequestBackRewardMsg2759();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 2761 CMSG_GetBackRewardMsg 请求领取回归活动某天的奖励
        /// </summary>
        public void CGetBackRewardMsg2761(int Day)
        {
            // Stored before sending so the regression reply handler can match the claimed day.
            RegressionDay = Day;
            message.CGetBackRewardMsg2761 msg = new message.CGetBackRewardMsg2761();
            msg.day = Day;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        #endregion


        #region private 

        /// <summary>
        /// Both recruit lists are cleared and rebuilt in server order, so nothing from an earlier
        /// reply survives.
        /// </summary>
        private void SetRecruitInfo(message.SResponseNewPlayerRecruit2752 msg)
        {
            RecruitInfos.Clear();
            for (int i = 0; i < msg.rewardDatas.Count; i++)
            {
                PopularRewardInfo info = new PopularRewardInfo();
                info.SetRecruitData(msg.rewardDatas[i]);
                RecruitInfos.Add(info);
            }

            this.lt_RecruitName.Clear();
            for (int i = 0; i < msg.subRoles.Count; i++)
            {
                this.lt_RecruitName.Add(msg.subRoles[i].roleName);
            }

            CheckRecruitRedTip();
        }

        /// <summary>
        /// The red point is set on every call, including false for an empty list, so a stale red
        /// point is cleared.
        /// </summary>
        private void CheckRecruitRedTip()
        {
            bool bIsFind = false;
            if (RecruitInfos.Count > 0)
            {
                for (int i = 0; i < RecruitInfos.Count; i++)
                {
                    // An entry can be claimed when canRewardTimes exceeds rewardTimes. For
                    // example, 2 and 1 turn the red point on, while 1 and 1 leave it off.
                    if (RecruitInfos[i].CutGetCount > RecruitInfos[i].HadGetCount)
                    {
                        bIsFind = true;
                        break;
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EPopular_Recruit, bIsFind);
        }

        private void SetReCallInfo(message.SResponseOldPlayerRecruit2757 msg)
        {
            // The cache is dropped before activityId changes and before the loop reads
            // CurActivityRecallTempData, so rewards are matched against the row for the new
            // activity.
            if (this.activityId != msg.activityId)
            {
                tempData = null;
            }
            this.activityId = msg.activityId;
            this.EndTime = msg.endTime;
            this.lt_RecallName.Clear();
            for (int i = 0; i < msg.subRoles.Count; i++)
            {
                this.lt_RecallName.Add(msg.subRoles[i].roleName);
            }

            RecallInfos.Clear();
            for (int i = 0; i < msg.rewardDatas.Count; i++)
            {
                PopularRewardInfo info = new PopularRewardInfo();
                // The property is read on each pass, but after the first hit it returns the cached
                // row. If no row exists, each entry gets an empty lt_reward.
                info.SetRecallData(msg.rewardDatas[i], CurActivityRecallTempData);
                RecallInfos.Add(info);
            }

            CheckRecCallRedTip();
        }
        private void CheckRecCallRedTip()
        {
            bool bIsFind = false;
            if (RecallInfos.Count > 0)
            {
                for (int i = 0; i < RecallInfos.Count; i++)
                {
                    if (RecallInfos[i].CutGetCount > RecallInfos[i].HadGetCount)
                    {
                        bIsFind = true;
                        break;
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EPopular_Recall, bIsFind);
        }

        private void SetRegressionInfo(message.SResponseBackRewardResult2760 msg)
        {
            // loginTimes and endTime are overwritten on every active reply, and the day list is
            // rebuilt from dayInfos.
            this.CurDay = msg.loginTimes;
            this.RegressEndTime = msg.endTime;
            this.RegressionInfos.Clear();
            for (int i = 0; i < msg.dayInfos.Count; i++)
            {
                RegressionItemInfo info = new RegressionItemInfo();
                info.SetBaseData(msg.dayInfos[i]);
                this.RegressionInfos.Add(info);
            }

            CheckRegressionRedTip();
        }

        private void CheckRegressionRedTip()
        {
            bool bIsFind = false;
            if (RegressionInfos.Count > 0)
            {
                for (int i = 0; i < RegressionInfos.Count; i++)
                {
                    // Only entries whose state is exactly 1 turn the red point on. Any other value
                    // leaves it off.
                    if (RegressionInfos[i].state == 1)
                    {
                        bIsFind = true;
                        break;
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EPopular_Regression, bIsFind);
        }
        #endregion
    }

    /// <summary>
    /// One day of the return reward, copied from a BackRewardDayInfo: its day number, server state
    /// and item pairs.
    /// </summary>
    public class RegressionItemInfo
    {
        public int Day;
        public int state;
        public List<IdAndIntValue> items = new List<IdAndIntValue>();

        /// <summary>
        /// items is cleared first, so a reused object holds only this reply's pairs.
        /// </summary>
        public void SetBaseData(message.BackRewardDayInfo info)
        {
            this.Day = info.day;
            this.state = info.state;
            items.Clear();
            for (int i = 0; i < info.itemPairs.Count; i++)
            {
                IdAndIntValue iai = new IdAndIntValue();
                iai.nID = info.itemPairs[i].itemId;
                iai.nValue = info.itemPairs[i].itemNum;
                this.items.Add(iai);
            }
        }
    }

    /// <summary>
    /// Shared by recruit and recall entries. reCruitData is filled only by SetRecruitData and
    /// lt_reward only by SetRecallData, so readers check type before using either.
    /// </summary>
    public class PopularRewardInfo
    {
        public int RewardId;
        /// <summary>
        /// Stays 1 until SetRecruitData or SetRecallData copies maxRewardTimes.
        /// </summary>
        public int MaxGetCount = 1;
        public int CutGetCount;
        public int HadGetCount;
        public RecruitData reCruitData;

        /// <summary>
        /// 0 招募,1 回归活动
        /// </summary>
        public int type = -1;
        public List<IdAndIntValue> lt_reward;

        public void SetRecruitData(message.PopularizeRewardData data)
        {
            this.RewardId = data.rewardId;
            this.HadGetCount = data.rewardTimes;
            this.MaxGetCount = data.maxRewardTimes;
            this.CutGetCount = data.canRewardTimes;
            reCruitData = null;
            // TryGetValue leaves reCruitData null when no RecruitData row matches RewardId.
            AData<RecruitData>.Dict.TryGetValue(RewardId, out reCruitData);
            type = 0;
        }

        public void SetRecallData(message.PopularizeRewardData data, RENLABEX.Data.RecallData _data)
        {
            this.RewardId = data.rewardId;
            this.HadGetCount = data.rewardTimes;
            this.MaxGetCount = data.maxRewardTimes;
            this.CutGetCount = data.canRewardTimes;
            type = 1;
            lt_reward = null;
            // A new list is built on each call, so a list handed out earlier is not changed. When
            // _data is null or has no matching key, lt_reward ends up empty rather than null.
            lt_reward = new List<IdAndIntValue>();
            if(_data!=null)
            {
                // dic_Reward is scanned in order for the key equal to RewardId. The first match
                // has its pairs copied into new IdAndIntValue entries, then the loop stops.
                foreach (KeyValuePair<int, List<IdAndIntValue>> data1 in _data.dic_Reward)
                {
                    if (data1.Key == RewardId)
                    {
                        for (int j = 0; j < data1.Value.Count; j++)
                        {
                            IdAndIntValue info = new IdAndIntValue();
                            info.nID = data1.Value[j].nID;
                            info.nValue = data1.Value[j].nValue;
                            lt_reward.Add(info);
                        }
                        break;
                    }
                }
            }
        }
    }
}
