/*
 * Client-side state for the peak (top grade) feature and data holders for several trial types.
 * Create registers handlers for six server messages; these handlers copy message fields into
 * read-only properties, rebuild a cached rank list, restart two one-shot close timers and then
 * raise OnFunctionInfoUpdate or OnRankListUpdate so listeners can refresh. Most state handlers
 * also recompute the shared reward red point from the two reward states. RequireRankList and
 * RequireGetAward send requests whose replies come back through those handlers, so Create must run
 * first for any reply to be applied.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game.Manager;
using message;
using System;
using System.Collections.Generic;


namespace RENLABEX.Game
{
    /// <summary>
    /// Holds per-trial runtime values; isOpen and ratio are not set by the constructor and keep
    /// their defaults (false and 0) until assigned elsewhere.
    /// </summary>
    public class TrialInfo
    {
        /// <summary>
        /// Stays null when the constructor's lookup finds no entry for trialId.
        /// </summary>
        public RENLABEX.Data.TrialData TemplateData;
        public int trialId;
        public bool isOpen;
        public int lastTimes;
        public TrialType type;
        public int ratio;

        /// <summary>
        /// Stores the id and remaining times, then looks up the template by trialId; only on a hit
        /// is type cast from the template's numeric type field, otherwise type keeps its default
        /// enum value.
        /// </summary>
        public TrialInfo(int id, int times)
        {
            trialId = id;
            lastTimes = times;
            if (LiteExtra.AData<TrialData>.Dict.TryGetValue(trialId, out TemplateData))
            {
                type = (TrialType)TemplateData.type;
            }
        }
    }

    public class TrialBaseData
    {
        public RENLABEX.Data.TrialData TemplateData;
        /// <summary>
        /// Read by trialUsedTime as the end point that the current server time is subtracted from.
        /// </summary>
        public int trialLastTime;

        /// <summary>
        /// Requires TemplateData to be set. It computes the allowed span as time_limited * 60,
        /// subtracts what remains (trialLastTime minus server time) and truncates to int; e.g.
        /// time_limited 10 gives 600, and a remaining 150 yields 450.
        /// </summary>
        public int trialUsedTime
        {
            get
            {
                long t = trialLastTime - RENLABEX.Game.CGameMaster.Instance.CurServerTime;
                return (int)(TemplateData.time_limited * 60 - t);
            }
        }
    }

    public class TrialGrottoesData : TrialBaseData
    {
        /// <summary>
        /// NONE, PROCEED and FINISH are aliases of the first three members (0, 1, 2); NotActive is
        /// pinned to 4, so 3 is Failure.
        /// </summary>
        public enum OrganState
        {
            Inactive,
            CanTrigger,
            Succeed,
            Failure,
            NotActive = 4,
            NONE = Inactive,
            PROCEED = CanTrigger,
            FINISH = Succeed,
        }
        /// <summary>
        /// The first four members take 0 to 3 and the rest are fixed at 4 to 7, so no two members
        /// share a value.
        /// </summary>
        public enum OrganTriggerState
        {
            Sleeping,
            Actived,
            Triggered,
            AllFinished,
            SUCCESS = 4,
            FAIL = 5,
            TRIGGER = 6,
            PROCEED = 7,
        }

        public bool bIsSimpleTrial;
        public int waveNum;
        public int waveCount;
        public int[] organIds;
        public TrialGrottoesData.OrganTriggerState organTriggerState;
        public TrialGrottoesData.OrganState[] organStates;
        public int organLastTime;
        public int lastTime;
        public float rewardPercent;
    }

    public class TrialArmoryData : TrialBaseData
    {
        public int waveNum;
        public int waveCount;
        public int lastTime;
        public float progress;
        public int carLastTime;
    }

    public class TrialPoolData : TrialBaseData
    {
        public int waveNum;
        public int waveCount;
        public int chestLastTime;
        public int lastTime;
        public float progress;
    }

    public class TrialHiddenRatData : TrialBaseData
    {
        public int lastTime;
        public int silverNum;
        public int coinNum;
        public float posPercent;
        public int carSpriteId;
        public int hpMax;
        public int hpCur;
        public bool isMouseActive;

        /// <summary>
        /// Returns 1 when hpMax is 0 to avoid dividing by zero; otherwise a plain ratio with no
        /// clamping, e.g. hpCur 30 and hpMax 120 give 0.25.
        /// </summary>
        public float hpPercent
        {
            get
            {
                if (hpMax == 0)
                    return 1f;

                return (float)hpCur / hpMax;
            }
        }
    }
    public class CLogicTopGrade : CLogicBase
    {
        /// <summary>
        /// Values are numbered from 1, so 0 is not a named member.
        /// </summary>
        public enum TopGradeOpenType
        {
            FirstFullLevel = 1,
            TopGradeOpen,
        }

        /// <summary>
        /// The chosen member is sent to the server as its int value in COpenPeakUIMsg1124, so the
        /// numbers must match what the server expects.
        /// </summary>
        public enum RankListReqType
        {
            rankList = 1,
            detailRankList,
            DefaultTop10 = 3,
            Top5 = 4,
        }

        /// <summary>
        /// Sent as its int value in CTakePeakAwardMsg1120.
        /// </summary>
        public enum RewardReqType
        {
            rankReward = 1,
            fullLevelReward,
            getTopRankReward = 3,
            getFullLevelReward = 4,
        }

        /// <summary>
        /// Message integers are cast straight to this enum, so 0, 1 and 2 must line up with the
        /// server's rank and full-level states; the lower-case members are aliases.
        /// </summary>
        public enum TopGradeRewardState
        {
            Unmet = 0,
            CanGet,
            Got,
            unmetCondition = Unmet,
            alreadyGot = Got,
        }

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        /// <summary>
        /// Owner key for the function close timer, so StopAllSelf cancels only that timer and not
        /// the rank one.
        /// </summary>
        private object autoCloseTimeObj = new object();
        /// <summary>
        /// Owner key for the rank close timer, kept separate from autoCloseTimeObj so each can be
        /// restarted on its own.
        /// </summary>
        private object autoCloseRankTimeObj = new object();


        public Action OnFunctionInfoUpdate;
        public Action OnRankListUpdate;

        // Datas
        private RENLABEX.Ui.UiTopGradeLogic topGradeLogic;
        /// <summary>
        /// Reused slot by slot by both rank handlers rather than cleared, so it can hold entries
        /// from an earlier, longer list.
        /// </summary>
        private List<TopGradeRankInfo> cacheTopRankList = new List<TopGradeRankInfo>();
        /// <summary>
        /// Full-level count from message 1118, combined with the cache size in RankMemberCount.
        /// </summary>
        private int rankMemberCount = 0;

        public CLogicTopGrade(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Creates the UI logic on first access and returns the same instance afterwards.
        /// </summary>
        public RENLABEX.Ui.UiTopGradeLogic uiTopGradeLogic
        {
            get
            {
                if (topGradeLogic == null)
                {
                    topGradeLogic = new RENLABEX.Ui.UiTopGradeLogic(m_iMoudlePlay);
                }
                return topGradeLogic;
            }
        }

        /// <summary>
        /// Registers the six message handlers and the disconnect hook, and resets FuncOpened to
        /// false before the base Create runs.
        /// </summary>
        public override void Create()
        {
            Net.ATPackage.Instance.RegistResponseCallback<SPeakFunctionInfoMsg1117>(1117, HandleSPeakFunctionInfoMsg);
            Net.ATPackage.Instance.RegistResponseCallback<SPeakRankInfoMsg1118>(1118, HandleSPeakRankInfoMsg);
            Net.ATPackage.Instance.RegistResponseCallback<SPeakFunctionOpenMsg1119>(1119, HandleSPeakFunctionOpenMsg);
            Net.ATPackage.Instance.RegistResponseCallback<SPeakRankLimitMsg1132>(1132, HandleSPeakRankLimitMsg);
            Net.ATPackage.Instance.RegistResponseCallback<STakePeakAwardResultMsg1137>(1137, HandleSTakePeakAwardResultMsg);
            Net.ATPackage.Instance.RegistResponseCallback<SPeakButtonState1149>(1149, HandleSPeakButtonState);

            m_iMoudlePlay.Master.EventOnNetGameDisconnect += OnNetDisconnect;

            FuncOpened = false;

            base.Create();
        }

        /// <summary>
        /// Only the button visibility is taken from this message before listeners are told to
        /// refresh.
        /// </summary>
        private void HandleSPeakButtonState(SPeakButtonState1149 msg)
        {
            FuncOpened = msg.showPeakButton;

            if (OnFunctionInfoUpdate != null)
            {
                OnFunctionInfoUpdate();
            }
        }

        private void OnNetDisconnect()
        {

        }

        /// <summary>
        /// Does nothing when result is false. takeType 2 marks the full-level reward and 1 the rank
        /// reward, each only moving from CanGet to Got; any successful result still raises the
        /// update and sets the red point on if either reward is still CanGet.
        /// </summary>
        private void HandleSTakePeakAwardResultMsg(STakePeakAwardResultMsg1137 msg)
        {
            if (msg.result == true)
            {
                if (msg.takeType == 2)
                {
                    if (TopLevelRewardState == TopGradeRewardState.CanGet)
                        TopLevelRewardState = TopGradeRewardState.Got;
                }
                else if (msg.takeType == 1)
                {
                    if (RankRewardState == TopGradeRewardState.CanGet)
                        RankRewardState = TopGradeRewardState.Got;
                }
                if (OnFunctionInfoUpdate != null)
                {
                    OnFunctionInfoUpdate();
                }
                MoudlePlay.LogicRedPoint.ChangeRedPointState(
                    RedPointFunctionType.TopGrandReward_TopRank,
                    TopLevelRewardState == TopGradeRewardState.CanGet || RankRewardState == TopGradeRewardState.CanGet,false);
            }
        }

        /// <summary>
        /// Overwrites the cache index by index and appends past its end; with 10 cached and 5
        /// received, the first 5 are replaced and the last 5 stay. MyTopRankInfo changes only when
        /// the local role's id is in the message, otherwise the previous value remains.
        /// </summary>
        private void HandleSPeakRankLimitMsg(SPeakRankLimitMsg1132 msg)
        {
            for (int i = 0; i < msg.roleInfo.Count; i++)
            {
                TopGradeRankInfo memberInfo = new TopGradeRankInfo(msg.roleInfo[i]);
                if (cacheTopRankList.Count > i)
                {
                    cacheTopRankList[i] = memberInfo;
                }
                else
                {
                    cacheTopRankList.Add(memberInfo);
                }
                if (memberInfo.accId == MoudlePlay.RoleInfo.RoleId)
                {
                    MyTopRankInfo = memberInfo;
                }
            }
            if (OnRankListUpdate != null)
            {
                OnRankListUpdate();
            }
        }

        /// <summary>
        /// Queues a popup naming the first role to reach full level; no stored state changes,
        /// listeners are just notified.
        /// </summary>
        private void HandleSPeakFunctionOpenMsg(SPeakFunctionOpenMsg1119 msg)
        {
            PopupPeakLevelup popPeakLevelup = new PopupPeakLevelup();
            popPeakLevelup.m_ePopupType = E_Popup.AccLevelUp;
            popPeakLevelup.firstRoleName = msg.roleName;
            popPeakLevelup.tipsType = RENLABEX.Ui.TopGradeTipsType.FirstFullLevel;

            PopupManager.aPopupManager.AddTask(popPeakLevelup);

            if (OnFunctionInfoUpdate != null)
            {
                OnFunctionInfoUpdate();
            }
        }

        /// <summary>
        /// Records a per-role local flag under a key built from the role id, queues the
        /// function-opened popup and closes the UI if it is showing; the field is checked directly
        /// so that a closed UI is never created just to be closed.
        /// </summary>
        public void ShowPeakLevelEffect()
        {
            LocalSettingHelper.SetBool("RankFuncStateFirstTime" + MoudlePlay.RoleInfo.RoleId, true);

            PopupPeakLevelup popPeakLevelup = new PopupPeakLevelup();
            popPeakLevelup.m_ePopupType = E_Popup.AccLevelUp;
            popPeakLevelup.tipsType = RENLABEX.Ui.TopGradeTipsType.FunctionOpened;

            PopupManager.aPopupManager.AddTask(popPeakLevelup);

            if (topGradeLogic != null && topGradeLogic.IsShowing)
            {
                topGradeLogic.Close();
            }
        }

        /// <summary>
        /// Same slot-by-slot cache update as HandleSPeakRankLimitMsg, and it also stores the
        /// full-level count used by RankMemberCount.
        /// </summary>
        private void HandleSPeakRankInfoMsg(SPeakRankInfoMsg1118 msg)
        {
            rankMemberCount = msg.fullLevelCount;
            for (int i = 0; i < msg.fiveRankInfo.Count; i++)
            {
                TopGradeRankInfo memberInfo = new TopGradeRankInfo(msg.fiveRankInfo[i]);
                if (cacheTopRankList.Count > i)
                {
                    cacheTopRankList[i] = memberInfo;
                }
                else
                {
                    cacheTopRankList.Add(memberInfo);
                }
                if (memberInfo.accId == MoudlePlay.RoleInfo.RoleId)
                {
                    MyTopRankInfo = memberInfo;
                }
            }
            if (OnRankListUpdate != null)
            {
                OnRankListUpdate();
            }
        }

        /// <summary>
        /// Applies the full function snapshot: a zero rankButtonShowState or openState means shown
        /// or open. Each close timer is cancelled before a new one may start, so repeated messages
        /// never stack timers; a close time of 0 or less leaves that timer off. The timers receive
        /// the millisecond values divided by 1000, e.g. 90500 becomes 90.
        /// </summary>
        private void HandleSPeakFunctionInfoMsg(SPeakFunctionInfoMsg1117 msg)
        {
            OpenDays = msg.openDays;
            serverLevel = msg.currServerLevel;
            expAddSpeed = msg.currExpSpeed;
            closeTime = msg.closeTime;
            closeRankTime = msg.rankCloseTime;

            RankRewardState = (TopGradeRewardState)msg.rankState;
            TopLevelRewardState = (TopGradeRewardState)msg.fullLevelState;

            peakOpenTime = msg.peakOpenTime;
            RankFuncState = (msg.rankButtonShowState == 0);
            TopLevelFuncOpened = msg.peakFunctionIsOpen;
            FuncOpened = (msg.openState == 0);

            // 火箭相关
            levelOfferName = msg.topLevelName;
            offerLevel = msg.topLevel;
            offerPeakLevel = msg.topPeakLevel;
            rocketExpAddSpeed = msg.topExpSpeed;

            TimeCallBack.StopAllSelf(autoCloseTimeObj);
            if (closeTime > 0)
            {
                TimeCallBack.BeginForNormalCallBack(autoCloseTimeObj, closeTime / 1000, delegate (object obj) 
                {
                    FuncOpened = false;

                    if (OnFunctionInfoUpdate != null)
                    {
                        OnFunctionInfoUpdate();
                    }
                }, TimeCallBack.E_Style.E_Style_Once);
            }

            TimeCallBack.StopAllSelf(autoCloseRankTimeObj);
            if (closeRankTime > 0)
            {
                // When this fires, the rank button is hidden and both rewards fall back to Unmet,
                // so the red point recomputation below always turns it off.
                TimeCallBack.BeginForNormalCallBack(autoCloseRankTimeObj, closeRankTime / 1000, delegate (object obj) 
                {
                    RankFuncState = false;
                    RankRewardState = TopGradeRewardState.Unmet;
                    TopLevelRewardState = TopGradeRewardState.Unmet;

                    if (OnFunctionInfoUpdate != null)
                    {
                        OnFunctionInfoUpdate();
                    }

                    MoudlePlay.LogicRedPoint.ChangeRedPointState(
                        RedPointFunctionType.TopGrandReward_TopRank,
                        TopLevelRewardState == TopGradeRewardState.CanGet || RankRewardState == TopGradeRewardState.CanGet,false);
                }, TimeCallBack.E_Style.E_Style_Once);
            }

            if (OnFunctionInfoUpdate != null)
            {
                OnFunctionInfoUpdate();
            }

            // Set on when either reward is CanGet.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(
                        RedPointFunctionType.TopGrandReward_TopRank,
                        TopLevelRewardState == TopGradeRewardState.CanGet || RankRewardState == TopGradeRewardState.CanGet,false);
        }

        public void RequireRankList(RankListReqType type)
        {
            COpenPeakUIMsg1124 msg = new COpenPeakUIMsg1124();
            msg.type = (int)type;
            Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        public void RequireGetAward(RewardReqType type)
        {
            CTakePeakAwardMsg1120 msg = new CTakePeakAwardMsg1120();
            msg.type = (int)type;
            Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Stays null until a rank message contains the local role.
        /// </summary>
        public TopGradeRankInfo MyTopRankInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the cache through it.
        /// </summary>
        public TopGradeRankInfo[] GetCachedTopRankList()
        {
            return cacheTopRankList.ToArray();
        }

        public int OpenDays
        {
            get;
            private set;
        }

        public bool FuncOpened
        {
            get;
            private set;
        }

        public bool TopLevelFuncOpened
        {
            get;
            private set;
        }

        public TopGradeRewardState RankRewardState
        {
            get;
            private set;
        }

        public TopGradeRewardState TopLevelRewardState
        {
            get;
            private set;
        }

        public float expAddSpeed
        {
            get;
            private set;
        }

        /// <summary>
        /// Takes the larger of the cache size and the server count; 5 cached and a count of 3 give
        /// 5.
        /// </summary>
        public int RankMemberCount
        {
            get
            {
                return Math.Max(cacheTopRankList.Count, rankMemberCount);
            }
        }

        public int serverLevel
        {
            get;
            private set;
        }   

        public string levelOfferName
        {
            get;
            private set;
        }

        public int offerLevel
        {
            get;
            private set;
        }

        public int offerPeakLevel
        {
            get;
            private set;
        }

        public int rocketExpAddSpeed
        {
            get;
            private set;
        }

        public long peakOpenTime
        {
            get;
            private set;
        }

        public long closeTime
        {
            get;
            private set;
        }

        public long closeRankTime
        {
            get;
            private set;
        }

        public bool RankFuncState
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads peakOpenTime as milliseconds, e.g. 1500 becomes 1.5 seconds.
        /// </summary>
        public TimeSpan GetAutoStartTime()
        {
            return new TimeSpan(peakOpenTime * TimeSpan.TicksPerMillisecond);
        }

        /// <summary>
        /// Same millisecond conversion for closeTime, the value whose thousandth starts the
        /// function close timer.
        /// </summary>
        public TimeSpan GetCloseTime()
        {
            return new TimeSpan(closeTime * TimeSpan.TicksPerMillisecond);
        }

        /// <summary>
        /// Same millisecond conversion for closeRankTime.
        /// </summary>
        public TimeSpan GetCloseRankTime()
        {
            return new TimeSpan(closeRankTime * TimeSpan.TicksPerMillisecond);
        }
    }

    public class TopGradeRankInfo
    {
        public int rankNo;
        public string name;
        public int accId;
        public int honor;
        public int honorLevel;
        public long time;

        /// <summary>
        /// Copies each field from the message; honor takes msg.career and honorLevel takes
        /// msg.roleHead, and accId is the value the handlers compare with the local role id.
        /// </summary>
        public TopGradeRankInfo(PeakRankInfo msg)
        {
            rankNo = msg.index;
            accId = msg.roleid;
            name = msg.roleName;
            honor = msg.career;
            honorLevel = msg.roleHead;
            time = msg.time;
        }
    }
}
