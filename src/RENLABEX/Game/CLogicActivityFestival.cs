/*
 * Client-side state for a festival activity that runs in a voting phase and then a result phase.
 * Create registers handlers for replies 2623, 2625 and 2628, and Release removes them. The Send
 * methods issue the matching requests 2622, 2624 and 2626. A 2623 reply rebuilds the vote list and
 * the result record from scratch, and if the require flag is set it opens the vote window or the
 * main window to match the phase. Vote and buy/get replies patch the stored records in place, then
 * raise the public delegates so open windows can refresh.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;

namespace RENLABEX.Game {
    public class CLogicActivityFestival : CLogicBase {
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Rebuilt on every 2623 reply and kept sorted so that entries without SuccessComplete come
        /// first.
        /// </summary>
        private List<ActivityFestivalVoteInfo> m_ltActivityFestivalVoteInfos;
        /// <summary>
        /// Set to null at the start of each 2623 reply. It stays null until a successful entry in
        /// the result phase fills it through the lazy property.
        /// </summary>
        private ActivityFestivalResultInfo mActivityFestivalResultInfo;
        /// <summary>
        /// Only a 2623 reply that arrives while this is true opens a window, after which OpenLogic
        /// clears it; Release also clears it.
        /// </summary>
        private bool m_bRequire; //是否请求过
        private UiActivityFestivalVoteLogic  m_UiActivityFestivalVoteLogic;
        private UiActivityFestivalMainLogic m_UiActivityFestivalMainLogic;

        /// <summary>
        /// 点击购买或领取
        /// </summary>
        /// <param name="result"></param>
        /// <param name="multiplyItem"></param>
        public delegate void DelegateActiveDayBuyOrGet(bool result ,MultiplyItem multiplyItem);

        /// <summary>
        /// Raised after every 2625 reply, whether or not it succeeded, once the result record has
        /// been patched.
        /// </summary>
        public DelegateActiveDayBuyOrGet EventDelegateActiveDayBuyOrGet;

        /// <summary>
        /// 点击投票
        /// </summary>
        /// <param name="multiplyActiveId"></param>
        public delegate void DelegateActiveDayVote(int multiplyActiveId);

        /// <summary>
        /// Raised after every 2628 reply with the vote id from the reply, even when no stored entry
        /// matches it.
        /// </summary>
        public DelegateActiveDayVote EventActiveDayVote;

        public CMoudlePlay MoudlePlay {
            get { return m_iMoudlePlay; }
        }

        public CLogicActivityFestival(CMoudlePlay aMoudlePlay) {
            m_iMoudlePlay = aMoudlePlay;
        }



        /// <summary>
        /// Never returns null, because the list is created on first read.
        /// </summary>
        public List<ActivityFestivalVoteInfo> LtActivityFestivalVoteInfos {
            get {
                if (m_ltActivityFestivalVoteInfos == null) {
                    m_ltActivityFestivalVoteInfos = new List<ActivityFestivalVoteInfo>();
                }
                return m_ltActivityFestivalVoteInfos;
            }
        }

        /// <summary>
        /// Never returns null. Reading it after a 2623 reply that found no successful result yields
        /// a fresh empty record whose id is 0.
        /// </summary>
        public ActivityFestivalResultInfo CActivityFestivalResultInfo {
            get {
                if (mActivityFestivalResultInfo== null) {
                    mActivityFestivalResultInfo = new ActivityFestivalResultInfo();
                }
                return mActivityFestivalResultInfo;
            }
        }

        public bool BRequire
        {
            get { return m_bRequire; }
        }

        public ActiveDayType CurActiveDayType { get; private set; }

        /// <summary>
        /// Both window logics are created on first read. They take the play module from
        /// CGameMaster.Instance rather than from the constructor argument.
        /// </summary>
        public UiActivityFestivalVoteLogic ActivityFestivalVoteLogic
        {
            get
            {
                if (m_UiActivityFestivalVoteLogic==null)
                {
                    m_UiActivityFestivalVoteLogic = new UiActivityFestivalVoteLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiActivityFestivalVoteLogic;
            }
        }

        public UiActivityFestivalMainLogic ActivityFestivalMainLogic
        {
            get
            {
                if (m_UiActivityFestivalMainLogic == null)
                {
                    m_UiActivityFestivalMainLogic = new UiActivityFestivalMainLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiActivityFestivalMainLogic;
            }
        }

        public override void Create() {
            // The message ids given here must match the reply types. Release removes the same
            // three pairs, so the two methods must stay in step.
            ATPackage.Instance.RegistResponseCallback<SMultiplyActiveDay2623>(2623,HandleMultiplyActiveDay2623);
            ATPackage.Instance.RegistResponseCallback<SMultiplyActiveDayBuyOrGet2625>(2625,HandleMultiplyActiveDayBuyOrGet2625);
            ATPackage.Instance.RegistResponseCallback<SMultiplyActiveDayVote2628>(2628,HandleSMultiplyActiveDayVote2628);
            base.Create();
        }

        public override void Release() {
            ATPackage.Instance.UnregistResponseCallBack<SMultiplyActiveDay2623>(2623, HandleMultiplyActiveDay2623);
            ATPackage.Instance.UnregistResponseCallBack<SMultiplyActiveDayBuyOrGet2625>(2625, HandleMultiplyActiveDayBuyOrGet2625);
            ATPackage.Instance.UnregistResponseCallBack<SMultiplyActiveDayVote2628>(2628, HandleSMultiplyActiveDayVote2628);
            // Reset so that a later session does not open a window on its first 2623 reply.
            m_bRequire = false;
            base.Release();
        }

        public override void ReconnectSuccess() {
            // The lazy getters never return null, so these checks always pass. After a reconnect
            // both windows are created if needed and then closed.
            if (ActivityFestivalVoteLogic != null) {
                ActivityFestivalVoteLogic.Close();
            }
            if (ActivityFestivalMainLogic != null) {
                ActivityFestivalMainLogic.Close();
            }
            base.ReconnectSuccess();
        }

        /// <summary>
        /// 主界面数据请求
        /// </summary>
        public void SendMultiplyActiveDay2622() {
            CMultiplyActiveDay2622 req = new CMultiplyActiveDay2622();
            // The reply arrives later as 2623 and is handled by HandleMultiplyActiveDay2623.
            ATPackage.Instance.SendToServer(req, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 购买或领取请求
        /// </summary>
        /// <param name="activeId"> 投票ID</param>
        /// <param name="type">1 购买 2领取</param>
        /// <param name="multiplyItemId">倍率购买id</param>
        public void SendMultiplyActiveDayBuyOrGet2624(int activeId, int type, int multiplyItemId) {
            CMultiplyActiveDayBuyOrGet2624 req = new CMultiplyActiveDayBuyOrGet2624();
            req.multiplyActiveId = activeId;
            req.type = type;
            req.multiplyItemId = multiplyItemId;
            ATPackage.Instance.SendToServer(req, MoudlePlay.Master.NetGame);

        }

        /// <param name="multiplyActiveId">投票ID</param>
        public void SendMultiplyActiveDayVote2626(int multiplyActiveId) {
            CMultiplyActiveDayVote2626 req = new CMultiplyActiveDayVote2626();
            req.multiplyActiveId = multiplyActiveId;
            ATPackage.Instance.SendToServer(req, MoudlePlay.Master.NetGame);
        }


        /// <summary>
        /// 主界面数据请求 回复
        /// </summary>
        /// <param name="msg"></param>
        public void HandleMultiplyActiveDay2623(SMultiplyActiveDay2623 msg) {

            // Both stores are reset first so that entries from an earlier reply never survive.
            // Nulling the field, not the property, is what lets the first successful entry below
            // be detected.
            LtActivityFestivalVoteInfos.Clear();
            mActivityFestivalResultInfo = null;


            CurActiveDayType = (ActiveDayType)msg.activeDayType;

            // A null or empty list leaves the vote list empty and the result record unset, but
            // OpenLogic still runs.
            if (msg.multiplyData != null && msg.multiplyData.Count > 0) {
                for (int i = 0; i < msg.multiplyData.Count; i++) {
                    ActivityFestivalVoteInfo activityFestivalVoteInfo = new ActivityFestivalVoteInfo();
                    activityFestivalVoteInfo.SetUp(msg.multiplyData[i]);
                    LtActivityFestivalVoteInfos.Add(activityFestivalVoteInfo);
                    // Sorting after each add keeps the list ordered at every step. List.Sort is
                    // not stable, so entries that compare equal may change their relative order.
                    LtActivityFestivalVoteInfos.Sort(SortList);


                    // Only the first successful entry in the result phase is used:
                    // CActivityFestivalResultInfo.SetUp creates the record, so the null check
                    // fails for later entries. Example: entries [id 3 successFul, id 5 successFul]
                    // fill the record from id 3 only.
                    if (mActivityFestivalResultInfo==null && msg.activeDayType==(int)ActiveDayType.ActiveDay_Result && msg.multiplyData[i].successFul)
                    {
                        CActivityFestivalResultInfo.SetUp(msg.multiplyData[i]);
                        // Runs at most once per reply, so a vote window that is still open when
                        // the result arrives is swapped for the main window.
                        ChangeActivityFestivalLogic();
                    }
                }
            }
            OpenLogic();
        }
        /// <summary>
        /// 点击购买或领取
        /// </summary>
        /// <param name="msg"></param>
        public void HandleMultiplyActiveDayBuyOrGet2625(SMultiplyActiveDayBuyOrGet2625 msg) {
            // A failed reply, or one for a different activity id, leaves the record untouched but
            // still raises the event below.
            if (msg.result && msg.multiplyActiveId == CActivityFestivalResultInfo.MultipAlyctiveId)
            {
                CActivityFestivalResultInfo.UpdateData(msg.multiplyItem);
            }

            if (EventDelegateActiveDayBuyOrGet != null)
            {
                EventDelegateActiveDayBuyOrGet(msg.result, msg.multiplyItem);
            }
        }
        /// <summary>
        /// 点击投票
        /// </summary>
        /// <param name="msg"></param>
        public void HandleSMultiplyActiveDayVote2628(SMultiplyActiveDayVote2628 msg) {
            // An unknown id skips the local update, but the event is still raised.
            ActivityFestivalVoteInfo activityFestivalVoteInfo = GetActivityFestivalVoteInfoById(msg.multiplyData.multiplyActiveId);
            if (activityFestivalVoteInfo != null)
            {
                activityFestivalVoteInfo.Update(msg.multiplyData);
                // A vote that makes its entry successful moves the phase to the result and fills
                // the result record from the same data. Windows are not swapped here.
                if (activityFestivalVoteInfo.Successful)
                {
                    CurActiveDayType=ActiveDayType.ActiveDay_Result;
                    CActivityFestivalResultInfo.SetUp(msg.multiplyData);
                }
            }

            if (EventActiveDayVote != null) {
                EventActiveDayVote(msg.multiplyData.multiplyActiveId);
            }
           
        }

        /// <summary>
        /// Linear search that returns the first entry with the given id, or null when none matches.
        /// </summary>
        public ActivityFestivalVoteInfo GetActivityFestivalVoteInfoById(int id)
        {
            for (int i = 0; i < LtActivityFestivalVoteInfos.Count; i++)
            {
                if (LtActivityFestivalVoteInfos[i].MultiplyActiveId==id)
                {
                    return LtActivityFestivalVoteInfos[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Setting true makes the next 2623 reply open a window.
        /// </summary>
        public void SetRequire(bool m_Require) {
            m_bRequire = m_Require;
        }

        /// <summary>
        /// Does nothing unless the require flag is set. Any phase other than voting opens the main
        /// window. The flag is then cleared so that later 2623 replies only refresh data.
        /// </summary>
        private void OpenLogic() {
            if (BRequire)
            {
                if (CurActiveDayType==ActiveDayType.ActiveDay_Vote)
                {
                    ActivityFestivalVoteLogic.Open();
                }
                else
                {
                    ActivityFestivalMainLogic.Open();
                }
                SetRequire(false);
            }
        }

        /// <summary>
        /// Acts only when the vote window is showing: it closes that window and opens the main
        /// window unless the main window is already open.
        /// </summary>
        private void ChangeActivityFestivalLogic()
        {
            if (ActivityFestivalVoteLogic.IsShowing)
            {
                ActivityFestivalVoteLogic.Close();
                if (!ActivityFestivalMainLogic.IsShowing)
                {
                    ActivityFestivalMainLogic.Open();
                }
            }
        }

        /// <summary>
        /// Comparison for List.Sort that puts entries with SuccessComplete after those without and
        /// treats all other pairs as equal. Example: [A complete, B not] sorts to [B, A].
        /// </summary>
        private int SortList(ActivityFestivalVoteInfo a,ActivityFestivalVoteInfo b)
        {
            if (a.SuccessComplete && !b.SuccessComplete)
            {
                return 1;
            }
            if (!a.SuccessComplete && b.SuccessComplete)
            {
                return -1;
            }
            return 0;
        }
    }




    /// <summary>
    /// Snapshot of one vote entry from a MultiplyData message.
    /// </summary>
    public class ActivityFestivalVoteInfo
    {
        private int multiplyActiveId;
        private int multiplyActiveNum;
        private string multiplyActiveValue = "";

        private bool successful;
        private bool successComplete;
        public int MultiplyActiveId
        {
            get { return multiplyActiveId; }
        }

        public int MultiplyActiveNum
        {
            get { return multiplyActiveNum; }
        }

        public string MultiplyActiveValue
        {
            get { return multiplyActiveValue; }
        }

        public bool Successful
        {
            get { return successful; }
        }

        public bool SuccessComplete
        {
            get { return successComplete; }
        }

        /// <summary>
        /// Copies every field, id included, when a fresh entry is built.
        /// </summary>
        public void SetUp(MultiplyData data)
        {
            multiplyActiveId = data.multiplyActiveId;
            multiplyActiveNum = data.multiplyActiveNum;
            multiplyActiveValue = data.multiplyActiveValue;
            successful = data.successFul;
            successComplete = data.successComplete;
        }

        /// <summary>
        /// Copies all fields except the id, which is the key GetActivityFestivalVoteInfoById used
        /// to find this entry.
        /// </summary>
        public void Update(MultiplyData data)
        {
            multiplyActiveNum = data.multiplyActiveNum;
            multiplyActiveValue = data.multiplyActiveValue;
            successful = data.successFul;
            successComplete = data.successComplete;
        }
    }


    /// <summary>
    /// Result-phase record holding the winning activity id, its remaining time and its multiplier
    /// items.
    /// </summary>
    public class ActivityFestivalResultInfo
    {
        private int multiplyActiveId;
        private long endSurplusTime;
        private List<MultiplyItem> m_ltMutiplyItems;

        public int MultipAlyctiveId
        {
            get { return multiplyActiveId;}
        }

        public long EndSurplusTime
        {
            get { return endSurplusTime; }
        }
        private MultipactivedayData m_activityFestivalData;

        public List<MultiplyItem> LtMutiplyItems
        {
            get
            {
                if (m_ltMutiplyItems==null)
                {
                    m_ltMutiplyItems = new List<MultiplyItem>();
                }
                return m_ltMutiplyItems;
            }
        }



        /// <summary>
        /// Looks up the config row for the current id in LiteExtra.AData and returns null when the
        /// table has no row for it.
        /// </summary>
        public MultipactivedayData CActivityFestivalData
        {
            get
            {
                if (m_activityFestivalData==null)
                {
                    MultipactivedayData data = null;
                    if (LiteExtra.AData<MultipactivedayData>.Dict.TryGetValue(multiplyActiveId,out data))
                    {
                        return data;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Replaces the item list with the message's items. The list holds the same MultiplyItem
        /// objects as the message, so UpdateData edits those objects in place. A null item list
        /// makes AddRange throw after the id and time are already set.
        /// </summary>
        public void SetUp(MultiplyData data)
        {
            multiplyActiveId = data.multiplyActiveId;
            endSurplusTime = data.endSurplusTime;
            m_activityFestivalData = null;
            LtMutiplyItems.Clear();
            LtMutiplyItems.AddRange(data.multiplyItem);
        }

        /// <summary>
        /// 避免重新拉取主界面协议
        /// </summary>
        /// <param name="_multiplyItem"></param>
        public void UpdateData(MultiplyItem _multiplyItem)
        {
            // Every item with a matching id gets the new count. An id that is not in the list is
            // ignored, and nothing is added.
            for (int i = 0; i < LtMutiplyItems.Count; i++)
            {
                if (_multiplyItem.multiplyItemId==LtMutiplyItems[i].multiplyItemId)
                {
                    LtMutiplyItems[i].multiplyCount = _multiplyItem.multiplyCount;
                }
            }
        }
    }
}
