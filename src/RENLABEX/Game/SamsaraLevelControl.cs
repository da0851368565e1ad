/*
 * Tracks a player's progress through a numbered sequence of level entries, taking its state from
 * the setup message and keeping it current from challenge-end, reward and refresh calls. Lookups
 * go through the static SamsaraLevelData table and assume ids run without gaps from
 * nSamsaraLevelStartID, so the last id is the start id minus one plus the entry count. Per-group
 * lists of SamsaraLevelModel are built lazily and cached by group key, and their state and reward
 * flags are computed from the current, max-open and claimable ids. Cached data objects are cleared
 * by SetUp and RefreshSamsaraMirror so the lazy getters reload them.
 */
namespace RENLABEX.Game
{
    public class SamsaraLevelControl
    {
        /// <summary>
        /// For DayReward results the model argument is null; it is only filled for FirstReward.
        /// </summary>
        public delegate void DelegateUpdateReward(ESamsaraRewardType eType, SamsaraLevelModel aRewardMirrorModel);
        public delegate void DelegateRefreshSamsaraMirror();
        #region 数据
        private int nMaxOpenMirrorId;//最大的关卡ID

        private int nCurrMirrorId;//当前的关卡ID

        public int NowCurrMirrorId { get { return nCurrMirrorId; } }

        /// <summary>
        /// 当前开启的最大关卡ID
        /// </summary>
        public int MaxOpenMirrorId { get { return nMaxOpenMirrorId; } }


        /// <summary>
        /// 可以领取首次通关奖励的轮回镜ID
        /// </summary>
        private System.Collections.Generic.List<int> arrCanRewardMirrorIds;

        /// <summary>
        /// 每日首通率的轮回镜ID
        /// </summary>
        private int nDayRewardId;

        private int nWeekRefCount;//每周刷新次数


        /// <summary>
        /// Set from canJumpId after a won challenge and reset to zero by SetUp; IsChallenge treats
        /// this id as challengeable alongside the current id.
        /// </summary>
        private int nTemporaryLevel;//临时记录难度等级的,当等级不会变化是肯定是当前等级

		/// <summary>
		/// Cached after the first successful lookup; if nMaxOpenMirrorId is past the last table id,
		/// the last id's entry is used instead. A failed lookup leaves the cache null, so the next
		/// read tries again.
		/// </summary>
		public RENLABEX.Data.SamsaraLevelData MaxSamsaraLevelDate
		{
			get
			{
				if(aMaxSamsaraLevelData == null)
				{
					// With start id S and 50 table entries, nMaxID is S + 49.
					int nMaxID = RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID - 1 +LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.Keys.Count;
					if (nMaxOpenMirrorId > nMaxID)
					{
						LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.TryGetValue(nMaxID, out aMaxSamsaraLevelData);
					} else
					{
						LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.TryGetValue(nMaxOpenMirrorId, out aMaxSamsaraLevelData);
					}
				}
				return aMaxSamsaraLevelData;
			}
        }

        private RENLABEX.Data.SamsaraLevelData aMaxSamsaraLevelData;

        public RENLABEX.Data.SamsaraLevelData NowSamsaraLevelData
        {
            get
            {

                // Looked up again on every read, so the cached field is always overwritten.
                LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.TryGetValue(nCurrMirrorId, out aNowSamsaraLevelData);
                return aNowSamsaraLevelData;
            }
        }

        private RENLABEX.Data.SamsaraLevelData aNowSamsaraLevelData;

        public RENLABEX.Data.SamsaraLevelData DayRewadLevelData
        {
            get
            {
                // Lazy and cached until ClearData or a DayReward result clears it; an id missing
                // from the table yields null.
                if (aDayRewadLevelData == null)
                {
                    LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.TryGetValue(nDayRewardId, out aDayRewadLevelData);
                }
                return aDayRewadLevelData;
            }
        }

        private RENLABEX.Data.SamsaraLevelData aDayRewadLevelData;

        /// <summary>
        /// 下一波每日领取ID
        /// </summary>
        private int aNextDayRewadLevelID;

        /// <summary>
        /// 下一波可以领取每日奖励的Data
        /// </summary>
        public RENLABEX.Data.SamsaraLevelData NextDayRewadlevelData
        {
            get
            {
                // Scans upward from aNextDayRewadLevelID for the first entry whose bDaily is set
                // and caches it; if none is found the result stays null and the scan reruns next
                // read.
                if (aNextDayRewadLevelData == null)
                {
                    int nID = aNextDayRewadLevelID;
                    // Ids below the start id would never hit the table, so the scan begins at the
                    // start id.
                    if (nID < RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID)
                    {
                        nID = RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID;
                    }
                    RENLABEX.Data.SamsaraLevelData aData = null;
                    // The loop stops at the first missing id, so a gap in the table ends the
                    // search.
                    while (LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.TryGetValue(nID, out aData) && aData != null)
                    {
                        if (aData.bDaily)
                        {
                            aNextDayRewadLevelData = aData;
                            break;
                        }
                        else
                        {
                            ++nID;
                            continue;
                        }
                    }
                }
                return aNextDayRewadLevelData;
            }
        }

        private RENLABEX.Data.SamsaraLevelData aNextDayRewadLevelData;

        /// <summary>
        /// 每日奖励
        /// </summary>
        public EDayRewardState eDayRewardState = EDayRewardState.None;

        /// <summary>
        /// 是否能刷新轮回镜
        /// </summary>
        public bool BRefreshSamsaraMirror { 
			get { 
			
			return false;
			
			} }

        /// <summary>
        /// 是否开启
        /// </summary>
        public bool bOpenLevel
        {
            get
            {
                // One-shot flag: the first read after a won challenge returns true and clears it,
                // later reads return false.
                if(bPlayOpenAnimator)
                {
                    bPlayOpenAnimator = false;
                    return true;
                }
                return bPlayOpenAnimator;
            }
        }

        private bool bPlayOpenAnimator;

        /// <summary>
        /// 上次挑战的轮回镜Id(播放动画)
        /// </summary>
        public int nChallengeSamsaraID { get;  private set; }

        /// <summary>
        /// 是否表示解锁新章节重置
        /// </summary>
        public bool bDeblocking
        {
            get
            {
                // Same one-shot pattern as bOpenLevel, set by RefreshLevelData when the next id
                // reaches past the max open id.
                if (bPlayDeblockingAnimator)
                {
                    bPlayDeblockingAnimator = false;
                    return true;
                }
                return bPlayDeblockingAnimator;
            }
        }

        private bool bPlayDeblockingAnimator;


        /// <summary>
        /// 是否通关
        /// </summary>
        public bool bPassAllLevel { get; private set; }

        private bool bPassAllLevelByHistory;

        /// <summary>
        /// 轮回镜Data 根据GroupLayer
        /// </summary>
        private System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<SamsaraLevelModel>> m_dirSwamsaraLevel
            = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<SamsaraLevelModel>>();
        #endregion
        #region 实现

        public SamsaraLevelControl(message.SResponseMirrorInstanceMsg956 msg)
        {
            SetUp(msg);
        }

        /// <summary>
        /// Rebuilds all progress from the message. Cached data objects are cleared, but the
        /// per-group model cache in m_dirSwamsaraLevel is left as is.
        /// </summary>
        public void SetUp(message.SResponseMirrorInstanceMsg956 msg)
        {
            ClearData();
            nTemporaryLevel = 0;
            // If either id in the message is zero, the current id falls back to the start id; the
            // max open id is still incremented below.
            if (msg.maxOpenMirrorId == 0 || msg.currMirrorId == 0)
            {
                nCurrMirrorId = RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID;
            }
            else
            {
                // Both stored ids are one past the message values: message max 1005 and current
                // 1003 give nMaxOpenMirrorId 1006 and nCurrMirrorId 1004.
                nCurrMirrorId = msg.currMirrorId + 1;
            }
            nMaxOpenMirrorId = msg.maxOpenMirrorId + 1;
            // Taken before the clamp below, so it can exceed the last table id, in which case the
            // daily scan finds nothing.
            aNextDayRewadLevelID = nMaxOpenMirrorId;

            int nMaxID = RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID - 1 + LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.Keys.Count;
            bPassAllLevel = false;
            bPassAllLevelByHistory = false;
            // Going past the last id marks the current run as fully cleared and pins the current
            // id to the last entry.
            if (nCurrMirrorId > nMaxID)
            {
                bPassAllLevel = true;

                nCurrMirrorId = nMaxID;
            }
            // Going past the last id for the max open id sets the history flag that
            // GetSamsarLevelRewardState checks for the final entry.
            if (nMaxOpenMirrorId > nMaxID)
            {
                bPassAllLevelByHistory = true;
                nMaxOpenMirrorId = nMaxID;
            }

            // The message's list is kept by reference and shrinks as first rewards are claimed.
            arrCanRewardMirrorIds = msg.canRewardMirrorIds;
            nDayRewardId = msg.dayRewardId;
            eDayRewardState = (EDayRewardState)msg.dayRewardState;
            nWeekRefCount = msg.weekRefCount;

        }

        public bool BRedPoint()
        {

            // A pending daily reward only counts when a daily id is set; any unclaimed first
            // reward also lights the red point.
            if((eDayRewardState == EDayRewardState.CanReceive && nDayRewardId != 0) || 
                (arrCanRewardMirrorIds != null && arrCanRewardMirrorIds.Count > 0) || bRefreshSamsaraMirrorRedPoint())
            {
                return true;
            }
            return false;
        }

        public bool bRefreshSamsaraMirrorRedPoint()
        {

            return BRefreshSamsaraMirror && (nCurrMirrorId != RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID && nCurrMirrorId != 0);
        }

        /// <summary>
        /// Resets the lazily filled data caches so the next read of each getter looks them up
        /// again.
        /// </summary>
        private void ClearData()
        {

            aDayRewadLevelData = null;
            aMaxSamsaraLevelData = null;
            aNowSamsaraLevelData = null;
            aNextDayRewadLevelData = null;
        }

        /// <summary>
        /// Only a won result changes anything. The open-animation flag and challenged id are set
        /// before the early return below, so they apply even when progress does not move.
        /// </summary>
        public void RefreshLevelData(message.SMirrorInstanceEndMsg967 msg)
        {

            if (!msg.result)
                return;
            bPlayOpenAnimator = true;
            nChallengeSamsaraID = msg.mirrorId;

            RENLABEX.Data.SamsaraLevelData aData = null;

            // When the current id equals canJumpId and there is no next table entry, the current
            // id is left unchanged.
            if(nCurrMirrorId == msg.canJumpId)
            {
                if (!LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.TryGetValue(nCurrMirrorId + 1,out aData) || aData == null)
                {
                    return;
                }
            }


            // Moving past the max open id triggers the unlock animation; nMaxOpenMirrorId itself
            // is not raised here.
            if ((nCurrMirrorId + 1) > nMaxOpenMirrorId || msg.canJumpId > nMaxOpenMirrorId)
            {
                bPlayDeblockingAnimator = true;
            }
            nTemporaryLevel = msg.canJumpId;
            aNowSamsaraLevelData = null;
            // Progress moves to the entry after the one just won, not to canJumpId.
            nCurrMirrorId = msg.mirrorId + 1;
           
        }

        /// <summary>
        /// True only for the current id or the id saved from the last canJumpId.
        /// </summary>
        public bool IsChallenge(int nSamsaraId)
        {
            if (nCurrMirrorId != nSamsaraId && nSamsaraId != nTemporaryLevel)
            {
                return false;
            }
            return true;
        }


        public void UpdateRewardMirrorInstanceResult(message.SRewardMirrorInstanceResultMsg958 msg)
        {
            if (!msg.result)
                return;
            var eType = (ESamsaraRewardType)msg.rewardType;
            SamsaraLevelModel aRewardMirrorModel = null;
            switch (eType)
            {
                // Drops the id from the claimable list and marks the cached model as received, so
                // red points and arrows update.
                case ESamsaraRewardType.FirstReward:
                    {
                        aRewardMirrorModel = GetSwamsaraLevelModel(msg.rewardMirrorId);
                        if (arrCanRewardMirrorIds != null)
                        {
                            arrCanRewardMirrorIds.Remove(msg.rewardMirrorId);
                        }
                        aRewardMirrorModel.SetUpFirstRewardState(EDayRewardState.AlreadyReceived);
                        break;
                    }
                // Takes the new daily state and id from the message and clears the cached daily
                // data so DayRewadLevelData reloads it.
                case ESamsaraRewardType.DayReward:
                    {
                        eDayRewardState = (EDayRewardState)msg.dayRewardState;
                        aDayRewadLevelData = null;
                        nDayRewardId = msg.dayRewardId;
                        break;
                    }

            }


            // Fired after the state change for every successful result, including reward types
            // with no case above, which pass a null model.
            if (EventUpdateReward != null)
            {
                EventUpdateReward(eType, aRewardMirrorModel);
            }
        }

        public SamsaraLevelModel GetNowSwamsaraLevelModel()
        {
            return GetSwamsaraLevelModel(nCurrMirrorId);
        }

        public SamsaraLevelModel GetNowSwamsaraLevelModel(int nSamsaraId)
        {
            return GetSwamsaraLevelModel(nSamsaraId);
        }

        /// <summary>
        /// Finds the cached model for an id, building and caching its whole group first if needed.
        /// The group key is the entry's nLevel; returns null when the id is not in the table or not
        /// in the group list.
        /// </summary>
        private SamsaraLevelModel GetSwamsaraLevelModel(int nSwamsaraLevelId)
        {
            RENLABEX.Data.SamsaraLevelData aData = null;
            if (LiteExtra.AData<RENLABEX.Data.SamsaraLevelData>.Dict.TryGetValue(
                nSwamsaraLevelId, out aData) && aData != null)
            {
                if (!m_dirSwamsaraLevel.ContainsKey(aData.nLevel))
                {
                    m_dirSwamsaraLevel.Add(aData.nLevel, InitSwamsaraLevelByGroupLayer(aData.nLevel));
                }
                // Always true after the add above; the match is a linear search of the group list.
                if (m_dirSwamsaraLevel.ContainsKey(aData.nLevel))
                {
                    int nCount = m_dirSwamsaraLevel[aData.nLevel].Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        if (m_dirSwamsaraLevel[aData.nLevel][i].nSamsaraLevelID == nSwamsaraLevelId)
                        {
                            return m_dirSwamsaraLevel[aData.nLevel][i];
                        }
                    }
                }
            }
            return null;
        }

        
        /// <summary>
        /// Groups above GetSamsaraGroupLayerMaxNum return null. Cached lists are refreshed in
        /// place, so callers holding an earlier list see the new states.
        /// </summary>
        public System.Collections.Generic.List<SamsaraLevelModel> GetSwamsaraLevelByGroupLayer(int nGroupLayer)
        {
            if ( nGroupLayer > RENLABEX.Data.SamsaraLevelData.GetSamsaraGroupLayerMaxNum)
            {
                return null;
            }
            if (m_dirSwamsaraLevel.ContainsKey(nGroupLayer))
            {
                System.Collections.Generic.List<SamsaraLevelModel> aDatas = m_dirSwamsaraLevel[nGroupLayer];
                for(int i = 0; i < aDatas.Count; i++)
                {
                    if (aDatas[i] != null)
                    {
                        // States and reward flags are recomputed because progress may have moved
                        // since the models were built.
                        aDatas[i].UpdateLevelParam(GetSamsarLevelState(aDatas[i].Template),
                            GetSamsarLevelRewardState(aDatas[i].Template));
                    }
                }
                return aDatas;
            }
            // New lists already carry the current states from their constructors, so no refresh is
            // needed.
            m_dirSwamsaraLevel.Add(nGroupLayer, InitSwamsaraLevelByGroupLayer(nGroupLayer));
            return m_dirSwamsaraLevel[nGroupLayer];
        }

        /// <summary>
        /// Builds one model per table entry of the group, in the order
        /// GetGroupSamsaraLevelDataByGroupLayer returns them.
        /// </summary>
        private System.Collections.Generic.List<SamsaraLevelModel> InitSwamsaraLevelByGroupLayer(int nGroupLayer)
        {
            System.Collections.Generic.List<RENLABEX.Data.SamsaraLevelData> aGroupLevelData =
                RENLABEX.Data.SamsaraLevelData.GetGroupSamsaraLevelDataByGroupLayer(nGroupLayer);
            System.Collections.Generic.List<SamsaraLevelModel> aModels = new System.Collections.Generic.List<SamsaraLevelModel>();
            SamsaraLevelModel aModel = null;

            for (int i = 0; i < aGroupLevelData.Count; i++)
            {
                aModel = new SamsaraLevelModel(aGroupLevelData[i], GetSamsarLevelState(aGroupLevelData[i]),
                    GetSamsarLevelRewardState(aGroupLevelData[i]));
                aModels.Add(aModel);
            }
            return aModels;
        }

        /// <summary>
        /// 查询转生台关卡状态
        /// </summary>
        public ESamsaraLevelState GetSamsarLevelState(RENLABEX.Data.SamsaraLevelData aSamsarLevelData)
        {
            if (aSamsarLevelData == null)
                return ESamsaraLevelState.None;
            return GetSamsarLevelState(aSamsarLevelData.iId);
        }

        /// <summary>
        /// With max open 1006 and current 1004: 1007 gives Lock, 1004 Open, 1005 OpenUnChallenge
        /// and 1002 ChallengeFinsh.
        /// </summary>
        public ESamsaraLevelState GetSamsarLevelState(int nSamsarLevelId)
        {
            if (nSamsarLevelId > nMaxOpenMirrorId && nSamsarLevelId != nCurrMirrorId)
            {
                return ESamsaraLevelState.Lock;
            }
            // When the whole run is cleared and the current id sits on the max open id, the
            // current entry falls through to ChallengeFinsh.
            if (nSamsarLevelId == nCurrMirrorId)
            {
                if (!(bPassAllLevel && nCurrMirrorId == nMaxOpenMirrorId))
                {
                    return ESamsaraLevelState.Open;
                }
            }
            if (nSamsarLevelId > nCurrMirrorId)
            {
                return ESamsaraLevelState.OpenUnChallenge;
            }
            return ESamsaraLevelState.ChallengeFinsh;
        }

        /// <summary>
        /// Entries without a first award always give None. Otherwise a claimable id gives
        /// CanReceive, an id below the max open id gives AlreadyReceived, and anything else gives
        /// HasAward, with one exception for the final entry.
        /// </summary>
        public EDayRewardState GetSamsarLevelRewardState(RENLABEX.Data.SamsaraLevelData aData)
        {
            if (aData == null)
                return EDayRewardState.None;

            if (aData.bHasFirstAward)
            {
                if (arrCanRewardMirrorIds.IndexOf(aData.iId) != -1)//说明未领取且已经进度条解锁可领了
                {
                    return EDayRewardState.CanReceive;
                }
                if (aData.iId < nMaxOpenMirrorId)//说明领取了
                {
                    return EDayRewardState.AlreadyReceived;
                }
                int nMaxLevel = RENLABEX.Data.SamsaraLevelData.SamsaraLevelEndID;
                // Because SetUp clamps the max open id to the last entry, the final entry can only
                // be marked received through the history flag.
                if (aData.iId == nMaxOpenMirrorId && nMaxOpenMirrorId == nMaxLevel && bPassAllLevelByHistory)
                {
                    return EDayRewardState.AlreadyReceived;
                }
                return EDayRewardState.HasAward;
            }
            return EDayRewardState.None;
        }


        /// <summary>
        /// 获得当前的轮回镜的组Layer
        /// </summary>
        public int GetNowSamsaraGroup()
        {
            return RENLABEX.Data.SamsaraLevelData.GetSamsaraGroupLayer(nCurrMirrorId);
        }

        /// <summary>
        /// 向前后跳转镜子组
        /// </summary>
        public bool BJumpNexpGroupLayer(int nGroupLayer,ref int nShowLayer)
        {
            // Returns false and moves nShowLayer to the highest open group when the requested
            // group is beyond it.
            if(nMaxOpenMirrorId >= RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID)
            {
                // With a group size of 10 and max open at start + 25, the highest open group is 25
                // / 10 + 1 = 3.
                int nMaxGroupLayer = (nMaxOpenMirrorId - RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID) / RENLABEX.Data.SamsaraLevelData.nSamsaraGroupLayerMaxLevel + 1;
                if (nMaxGroupLayer < nGroupLayer)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90100212,0);
                    nShowLayer = nMaxGroupLayer;
                    return false;
                }
                nShowLayer = nGroupLayer;
                return true;
            }
            else
            {
                // Before any entry is open, only group 1 is shown and the result is false even for
                // group 1, but the notice is skipped when group 1 is requested.
                if (nGroupLayer != 1)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90100212, 0);
                }
                nShowLayer = 1;
                return false;
            }
            
        }

        /// <summary>
        /// True when an unclaimed first reward lies in a group to the left or right of the given
        /// one; the first and last groups have no arrow in the outward direction.
        /// </summary>
        public bool BArrowRedPoint(int nGroupLayer,bool bLeft)
        {
            if (arrCanRewardMirrorIds == null || arrCanRewardMirrorIds.Count == 0)
                return false;
            if ((nGroupLayer <= 1 && bLeft) || (nGroupLayer >= RENLABEX.Data.SamsaraLevelData.GetSamsaraGroupLayerMaxNum && !bLeft))
            {
                return false;
            }
            // First id of the group: with group size 10, group 2 starts at start + 10.
            int nTempLevel = RENLABEX.Data.SamsaraLevelData.nSamsaraGroupLayerMaxLevel * (nGroupLayer - 1) +
                RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID;

            if (bLeft)
            {

                for (int i = 0; i < arrCanRewardMirrorIds.Count; i++)
                {
                    if (arrCanRewardMirrorIds[i] < nTempLevel)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // First id of the next group, so for group 2 the right arrow checks ids at or
                // above start + 20.
                nTempLevel = nTempLevel + RENLABEX.Data.SamsaraLevelData.nSamsaraGroupLayerMaxLevel;
                for (int i = 0; i < arrCanRewardMirrorIds.Count; i++)
                {
                    if (arrCanRewardMirrorIds[i] >= nTempLevel)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Restarts progress at the start id while keeping the max open id, claimable list and
        /// daily state, then notifies listeners.
        /// </summary>
        public void RefreshSamsaraMirror()
        {
            ClearSamsaraLevelParam();
            ClearData();
            nCurrMirrorId = RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID;

            nWeekRefCount++;


            if (EventRefreshSamsaraMirror != null)
            {
                EventRefreshSamsaraMirror();
            }
            
        }

        /// <summary>
        /// Empties each cached list before dropping the dictionary, so lists handed out earlier by
        /// GetSwamsaraLevelByGroupLayer become empty too.
        /// </summary>
        private void ClearSamsaraLevelParam()
        {
             foreach(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<SamsaraLevelModel>> kvp in m_dirSwamsaraLevel)
            {
                kvp.Value.Clear();
            }
            m_dirSwamsaraLevel.Clear();
        }

        #endregion
        #region 事件

        /// <summary>
        /// Raised from UpdateRewardMirrorInstanceResult only after a successful result.
        /// </summary>
        public DelegateUpdateReward EventUpdateReward;

        public DelegateRefreshSamsaraMirror EventRefreshSamsaraMirror;

        #endregion
    }
}
