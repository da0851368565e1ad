/*
 * Keeps client-side state for two events, filled from numbered server messages: a returning-player
 * event with daily login rewards and friend-recall invitation tasks, and an egg-smashing event.
 * CBackflowReturnInfo builds its reward list once from a semicolon-separated config string when it
 * is constructed. It then merges per-id states from message 20041 and task progress from message
 * 20042, and re-sorts the list after each merge. Its red-dot queries scan those lists for anything
 * claimable. CSmashEggsInfo resolves each egg's static data by type from the list that message
 * 20015 fills, so eggs built before 20015 arrives get null static info.
 */
using UnityEngine;
using System.Collections.Generic;
using message;
using LiteCommon;
using LiteExtra;
using System;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public partial class CLogicOperateActivity : CLogicBase
    {
        /// <summary>
        /// Reward states are compared numerically when sorting, so CanGet (1) sorts before CantGet
        /// (2), which sorts before AlreadyGet (3).
        /// </summary>
        public enum E_ReturnRewardState
        {
            None = 0,
            // 可以领取
            CanGet = 1,

            // 不能领取
            CantGet = 2,

            // 已经领取
            AlreadyGet = 3,
            /// <summary>
            /// These aliases share numeric values with the named states above, so code cannot tell
            /// GOT from CanGet or COMPLETE from AlreadyGet.
            /// </summary>
            GOT = CanGet,
            COMPLETE = AlreadyGet,
            NOT_COMPLETE = CantGet,
        }

        public enum E_QuestionType
        {
            None = -1,
            SingleChoice = 1,
            MutipleChoice = 2,
            Narrate = 3,
            /// <summary>
            /// Single and Multi are aliases with the same values as SingleChoice and MutipleChoice,
            /// not separate question types.
            /// </summary>
            Single = SingleChoice,
            Multi = MutipleChoice,
        }

        public enum E_RANKBATTLESTATE
        {
            // 未开启
            E_UNOPEN = 0,
            // 开启中
            E_OPEN = 1,
            // 已结束
            E_CLOSE = 2
        }

        public enum E_CelebrationActivityType
        {
            // 庆典活动推荐礼包
            CelebrationGift = 0,
            // 庆典狂欢
            CelebrationRevelry = 1,
            // 庆典限时购
            CelebrationPurchaseLimitation = 2,
            // 庆典累计购
            CelebrationAccumulativePurchase = 3,
            // 冲级盛典
            CelebrationGrade = 4,
            // 消费榜
            CelebrationConsumeRank = 5,
            // 世界BOSS小队下场刷新排行榜
            CelebrationBossRefresh = 6,
        }

        /// <summary>
        /// Holds the returning player's login rewards, which come from config and are updated from
        /// server state, together with the invitation tasks used to recall friends.
        /// </summary>
        public class CBackflowReturnInfo
        {
            public long EndTime { get; private set; }

            public int CurrDay { get; private set; }

            /// <summary>
            /// Set from message 20041, or forced to true by the parameterless SetUp without any
            /// other field changing.
            /// </summary>
            public bool BIsBind { get; private set; }

            public bool BCanBuy { get; private set; }

            public int ExclusiveGiftRechargeId { get; private set; }

            /// <summary>
            /// Built in the constructor and never null afterwards. Message 20041 only changes the
            /// states of entries already in it, so a server id that is not in the config is
            /// ignored.
            /// </summary>
            private List<CReturnRewardInfo> m_ltReturnRewardInfo = null;
            public List<CReturnRewardInfo> LtReturnRewardInfo
            {
                get { return m_ltReturnRewardInfo; }
            }

            /// <summary>
            /// Stays empty until message 20042 triggers GetBaseTaskListData. It is public and can
            /// be changed from outside.
            /// </summary>
            public List<CRecallTaskInfo> LtInvitationTaskInfo = new List<CRecallTaskInfo>();

            public string Code { get; private set; }

            public int BindNum { get; private set; }

            /// <summary>
            /// Stays false until the first message 20041 arrives, which lets callers tell a real
            /// returning player from a default instance.
            /// </summary>
            public bool BReturnPlayer { get; private set; }

            public CBackflowReturnInfo()
            {
                BReturnPlayer = false;
                ParseData();
            }

            /// <summary>
            /// The null guard makes parsing run only once. For example, a config of
            /// "1|2:10,3:5;2|4:1" yields two entries with Id 1 and Id 2, and both start as CantGet.
            /// </summary>
            private void ParseData()
            {
                if (m_ltReturnRewardInfo != null)
                {
                    return;
                }
                m_ltReturnRewardInfo = new List<CReturnRewardInfo>();
                // RemoveEmptyEntries keeps a trailing or doubled ";" from creating an entry that
                // has no data.
                var strRewards = GameConfigData.Get().return_loginreward.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strRewards.Length; i++)
                {
                    CReturnRewardInfo info = new CReturnRewardInfo();
                    info.SetUp(strRewards[i]);
                    m_ltReturnRewardInfo.Add(info);
                }
            }

            /// <summary>
            /// Matches each configured reward to the server entry with the same id. The break stops
            /// at the first match. Rewards with no server entry keep their current state, which is
            /// CantGet right after config parsing.
            /// </summary>
            public void SetUp(SReturnRewardInfoMsg20041 msg)
            {
                BReturnPlayer = true;
                EndTime = msg.endTime;
                CurrDay = msg.currDay;
                BIsBind = msg.isBind;
                BCanBuy = msg.canBuy;
                ExclusiveGiftRechargeId = msg.rechargeId;
                if (m_ltReturnRewardInfo != null)
                {
                    for (int j = 0; j < m_ltReturnRewardInfo.Count; j++)
                    {
                        for (int i = 0; i < msg.rewardInfo.Count; i++)
                        {
                            if (m_ltReturnRewardInfo[j].Id == msg.rewardInfo[i].id)
                            {
                                // Only state codes 1 and 2 change the reward; any other code
                                // leaves its previous state.
                                m_ltReturnRewardInfo[j].SetUp(msg.rewardInfo[i].state);
                                break;
                            }
                        }
                    }
                }
                // Sorts after the merge so claimable rewards come first and ties are ordered by
                // ascending Id.
                SortReturnReward();
            }

            /// <summary>
            /// Stores the invite code and bound count, makes sure the task list exists, then copies
            /// server progress onto tasks with matching ids. Server ids that are not in the task
            /// list are dropped. A final sort puts claimable tasks on top.
            /// </summary>
            public void SetUp(SReturnTaskInfoMsg20042 msg)
            {
                Code = msg.code;
                BindNum = msg.num;
                GetBaseTaskListData();
                for (int i = 0; i < msg.infos.Count; i++)
                {
                    for (int j = 0; j < LtInvitationTaskInfo.Count; j++)
                    {
                        if (msg.infos[i].id == LtInvitationTaskInfo[j].taskId)
                        {
                            LtInvitationTaskInfo[j].SetTaskInfo(msg.infos[i]);
                            break;
                        }
                    }
                }
                SortTaskList();
            }

            /// <summary>
            /// Only flips the bound flag; the rewards and tasks stay as they are.
            /// </summary>
            public void SetUp()
            {
                BIsBind = true;
            }

            /// <summary>
            /// Returns true as soon as any reward is CanGet, and false for an empty list.
            /// </summary>
            public bool GetPlayerReturnRedPoint()
            {
                if (m_ltReturnRewardInfo != null)
                {
                    for (int i = 0; i < m_ltReturnRewardInfo.Count; i++)
                    {
                        if (m_ltReturnRewardInfo[i].State == E_ReturnRewardState.CanGet)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Returns true if any invitation task is in the Achieve state, meaning its reward can
            /// be claimed.
            /// </summary>
            public bool GetRecallFriendRedPoint()
            {
                for (int i = 0; i < LtInvitationTaskInfo.Count; i++)
                {
                    if (LtInvitationTaskInfo[i].state == CRecallTaskInfo.E_BtnState.Achieve)
                    {
                        return true;
                    }
                }
                return false;
            }

            public void SortReturnReward()
            {
                m_ltReturnRewardInfo.Sort(SortReward);
            }

            /// <summary>
            /// Orders by state first and by Id second. For example, a CanGet reward with Id 5
            /// compares below an AlreadyGet reward with Id 1 because 1 is less than 3.
            /// </summary>
            private int SortReward(CReturnRewardInfo info1, CReturnRewardInfo info2)
            {
                if (info1.State.CompareTo(info2.State) != 0)
                {
                    return info1.State.CompareTo(info2.State);
                }
                return info1.Id.CompareTo(info2.Id);
            }

            public void SortTaskList()
            {
                // Orders by priority (Achieve 0, Unachieve 1, AlreadyReceived 2) and then by the
                // table's sort field. The inner ternary returns the same result as the plain
                // compare. The sort reads InviteTaskData, which is null for ids missing from the
                // table.
                LtInvitationTaskInfo.Sort((a, b) => { return a.priority.CompareTo(b.priority) == 0 ? (a.InviteTaskData.sort.CompareTo(b.InviteTaskData.sort) == 0 ? 0 : a.InviteTaskData.sort.CompareTo(b.InviteTaskData.sort)) : a.priority.CompareTo(b.priority); });
            }

            /// <summary>
            /// Creates one task for each non-null row of the invite table, in dictionary
            /// enumeration order, which is why callers sort afterwards. Once the list has any
            /// entries, it returns early and never adds rows again.
            /// </summary>
            public void GetBaseTaskListData()
            {
                if(LtInvitationTaskInfo.Count > 0)
                {
                    return;
                }
                if(AData<ReturnInviteData>.Dict.Count > 0)
                {
                    var enumerator = AData<ReturnInviteData>.Dict.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current.Value != null)
                        {
                            LtInvitationTaskInfo.Add(new CRecallTaskInfo(enumerator.Current.Value.iId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One day's login reward, parsed from an "id|type:count,type:count" string, with a claim
        /// state that the server updates.
        /// </summary>
        public class CReturnRewardInfo
        {
            public int Id { get; private set; }

            private List<ItemNeed> m_ltItemReward = null;
            public List<ItemNeed> LtItemReward
            {
                get { return m_ltItemReward; }
            }

            public E_ReturnRewardState State { get; private set; }

            /// <summary>
            /// Maps server codes to states: 1 becomes CanGet and 2 becomes AlreadyGet. Other codes
            /// leave State unchanged.
            /// </summary>
            public void SetUp(int _state)
            {
                switch(_state)
                {
                    case 1:
                        State = E_ReturnRewardState.CanGet;
                        break;
                    case 2:
                        State = E_ReturnRewardState.AlreadyGet;
                        break;
                }
            }

            /// <summary>
            /// Resets State to CantGet and empties the item list first, so calling it again
            /// re-parses from a clean slate.
            /// </summary>
            public void SetUp(string strData)
            {
                State = E_ReturnRewardState.CantGet;
                if(m_ltItemReward == null)
                {
                    m_ltItemReward = new List<ItemNeed>();
                }
                else
                {
                    m_ltItemReward.Clear();
                }
                string[] datas = strData.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // An entry without a "|" second part leaves Id unchanged (0 for a new object) and
                // adds no items. Non-numeric ids make int.Parse throw a FormatException.
                if(datas.Length > 1)
                {
                    
                    Id = int.Parse(datas[0]);
                    var strItems = datas[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strItems.Length; i++)
                    {
                        // For example, "5:20" becomes ItemNeed(5, 20). Pairs with fewer than two
                        // parts are skipped, and any parts after the second are ignored.
                        var typePair = strItems[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (typePair.Length >= 2)
                        {
                            ItemNeed need = new ItemNeed(int.Parse(typePair[0]), int.Parse(typePair[1]));
                            m_ltItemReward.Add(need);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One friend-recall task. It combines server progress and state with its row from the
        /// invite table, and derives a sort priority from its state.
        /// </summary>
        public class CRecallTaskInfo
        {
            /// <summary>
            /// Values are 0, 1 and 2 in order. The E_ aliases share these values and are not extra
            /// states.
            /// </summary>
            public enum E_BtnState
            {
                Unachieve = 0,
                Achieve,
                AlreadyReceived,
                E_NO_START = Unachieve,
                E_READY = Achieve,
                E_COMPLETE = AlreadyReceived,
            }

            public int taskId;

            public int progress;

            public E_BtnState state;

            /// <summary>
            /// A lower value sorts earlier in SortTaskList; it is kept in sync with state by
            /// SetPriorityByState.
            /// </summary>
            public int priority;

            private ReturnInviteData inviteTaskData;
            public ReturnInviteData InviteTaskData { get { return inviteTaskData; } }

            /// <summary>
            /// If the table has no row for the id, the constructor logs an error and leaves
            /// InviteTaskData null, but the task is still created as Unachieve.
            /// </summary>
            public CRecallTaskInfo(int taskId)
            {
                this.taskId = taskId;
                if (!AData<ReturnInviteData>.Dict.TryGetValue(taskId, out inviteTaskData))
                {
                    BLog.E($"Invite表中不存在该条数据  id:{taskId}");
                }
                this.progress = 0;
                this.state = E_BtnState.Unachieve;
                SetPriorityByState(state);
            }

            /// <summary>
            /// Overwrites taskId with the id from the message, looks up the table row again, and
            /// casts the raw server state. A state above 2 gives an unnamed enum value, and the
            /// priority then keeps its old value.
            /// </summary>
            public void SetTaskInfo(ReturnTaskInfo msg)
            {
                this.taskId = msg.id;
                if (!AData<ReturnInviteData>.Dict.TryGetValue(taskId, out inviteTaskData))
                {
                    BLog.E($"Invite表中不存在该条数据  id:{taskId}");
                }
                this.progress = msg.progress;
                this.state = (E_BtnState)msg.state;

                SetPriorityByState(state);
            }

            /// <summary>
            /// Claimable tasks get 0 so they sort first, tasks not yet done get 1, and received
            /// tasks get 2. Unlisted values leave the priority unchanged.
            /// </summary>
            private void SetPriorityByState(E_BtnState state)
            {
                switch(state)
                {
                    case E_BtnState.Unachieve:
                        priority = 1;
                        break;
                    case E_BtnState.Achieve:
                        priority = 0;
                        break;
                    case E_BtnState.AlreadyReceived:
                        priority = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// State for the egg-smashing event: exchange boxes, egg grids for the normal and better
        /// pools, consume costs, and logs, all filled from server messages.
        /// </summary>
        public class CSmashEggsInfo
        {
            /// <summary>
            /// This and the other lazily created lists are built on first access, so their
            /// properties never return null.
            /// </summary>
            private List<CNewLuckWheelBoxData> m_ltExchangeBox;

            private List<int> m_ltRewardReceived;


            public long EndTime { get; private set; }

            public bool IsOpenCarnival { get; private set; }

            /// <summary>
            /// Replaced by both the full-state message 20009 and the egg-update message 20011.
            /// </summary>
            public int CurrPointCount { get; private set; }

            public List<CNewLuckWheelBoxData> LtExchangeBox
            {
                get
                {
                    if (m_ltExchangeBox == null)
                    {
                        m_ltExchangeBox = new List<CNewLuckWheelBoxData>();
                    }
                    return m_ltExchangeBox;
                }
            }

            public List<int> LtRewardReceived
            {
                get
                {
                    if (m_ltRewardReceived == null)
                    {
                        m_ltRewardReceived = new List<int>();
                    }
                    return m_ltRewardReceived;
                }
            }

            private CSmashEggRewardInfo m_betterEggReward;
            public CSmashEggRewardInfo BetterEggReward
            {
                get
                {
                    if (m_betterEggReward == null)
                    {
                        m_betterEggReward = new CSmashEggRewardInfo();
                    }
                    return m_betterEggReward;
                }
            }

            private CSmashEggRewardInfo m_normalEggReward;
            public CSmashEggRewardInfo NormalEggReward
            {
                get
                {
                    if (m_normalEggReward == null)
                    {
                        m_normalEggReward = new CSmashEggRewardInfo();
                    }
                    return m_normalEggReward;
                }
            }

            // 免费锤子最大数
            public int FreeMaxHammerNum { get; private set; }

            // 当前锤子数
            public int FreeCurrHanmmerNum { get; set; }

            // 下次回复锤子时间
            public long NextFreeHammerTime { get; set; }

            private List<CEggStaticInfo> m_ltEggStaticInfo;
            public List<CEggStaticInfo> LtEggStaticInfo
            {
                get
                {
                    if (m_ltEggStaticInfo == null)
                    {
                        m_ltEggStaticInfo = new List<CEggStaticInfo>();
                    }
                    return m_ltEggStaticInfo;
                }
            }

            private List<CEggInfo> m_ltSmashEggInfo;
            public List<CEggInfo> LtSmashEggInfo
            {
                get
                {
                    if (m_ltSmashEggInfo == null)
                    {
                        m_ltSmashEggInfo = new List<CEggInfo>();
                    }
                    return m_ltSmashEggInfo;
                }
            }

            private List<CEggInfo> m_ltBetterSmashEggInfo;
            public List<CEggInfo> LtBetterSmashEggInfo
            {
                get
                {
                    if (m_ltBetterSmashEggInfo == null)
                    {
                        m_ltBetterSmashEggInfo = new List<CEggInfo>();
                    }
                    return m_ltBetterSmashEggInfo;
                }
            }

            // 复活消耗
            private CItemInfo m_updateConsumeInfo = null;
            public CItemInfo UpdateConsumeInfo
            {
                get { return m_updateConsumeInfo; }
            }

            // 全屏砸消耗
            private CItemInfo m_smashAllEggConsume = null;
            public CItemInfo SmashAllEggConsume
            {
                get { return m_smashAllEggConsume; }
            }

            // 50%砸的消耗
            private CItemInfo m_smashAdvanceEggConsume = null;
            public CItemInfo SmashAdvanceEggConsume
            {
                get { return m_smashAdvanceEggConsume; }
            }

            // 获得道具日志
            private List<string> m_ltgetPropLog = null;
            public List<string> LtGetPropLog { get { return m_ltgetPropLog; } }

            // 锤子道具id
            public int HammerPropId { get; private set; }

            // 下次刷新需要的免费刷新次数
            public int FreeFreshTime { get; private set; }

            // 大奖
            private List<CBigRewardInfo> m_ltBigReward = null;
            public List<CBigRewardInfo> LtBigReward
            {
                get
                {
                    if(m_ltBigReward == null)
                    {
                        m_ltBigReward = new List<CBigRewardInfo>();
                    }
                    return m_ltBigReward;
                }
            }

            // 是否自动购买锤子
            public bool BAutoBuyHammer = false;

            // 是否自动购买免费刷新道具
            public bool BAutoBuyRefreshProp = false;

            /// <summary>
            /// Full event refresh: rebuilds both egg grids from scratch, resolving each egg's
            /// static info by type, and replaces the log list.
            /// </summary>
            public void SetUp(SSmashEggAllInfoMsg20009 msg)
            {
                IsOpenCarnival = msg.isOpenCrazyMode;
                EndTime = msg.endTime;
                CurrPointCount = msg.currPointCount;
                // The received ids are copied here, but the assignment a few lines below then
                // points the field at the message's own list.
                LtRewardReceived.Clear();
                for (int i = 0; i < msg.rewardReceived.Count; i++)
                {
                    LtRewardReceived.Add(msg.rewardReceived[i]);
                }
                FreeMaxHammerNum = msg.freeMaxHammerNum;
                FreeCurrHanmmerNum = msg.freeCurrHammerNum;
                NextFreeHammerTime = msg.nextFreeHammerTime;
                // After this, LtRewardReceived returns the message's list object itself, so later
                // edits through the property change that list.
                m_ltRewardReceived = msg.rewardReceived;
                // Both grids are cleared first, so eggs that are missing from the message
                // disappear rather than keeping their old state.
                LtSmashEggInfo.Clear();
                LtBetterSmashEggInfo.Clear();
                for (int i = 0; i < msg.eggList.Count; i++)
                {
                    CEggInfo eggInfo = new CEggInfo();
                    eggInfo.SetUp(msg.eggList[i], GetEggStaticInfo(msg.eggList[i].type));
                    LtSmashEggInfo.Add(eggInfo);
                }

                for (int i = 0; i < msg.betterEggList.Count; i++)
                {
                    CEggInfo eggInfo = new CEggInfo();
                    eggInfo.SetUp(msg.betterEggList[i], GetEggStaticInfo(msg.betterEggList[i].type));
                    LtBetterSmashEggInfo.Add(eggInfo);
                }

                // Null until message 20009 or message 20024 supplies a list.
                m_ltgetPropLog = msg.logList;
            }

            public void SetUp(SGetSmashEggLogListResultMsg20024 msg)
            {
                m_ltgetPropLog = msg.logList;
            }

            /// <summary>
            /// Loads the static config: exchange boxes, reward pools, egg types, consume costs, the
            /// hammer item id and the big rewards. Each list is cleared before it is refilled.
            /// </summary>
            public void SetUp(SEmashEggStaticInfoMsg20015 msg)
            {
                LtExchangeBox.Clear();
                for (int i = 0; i < msg.pointRewardList.Count; i++)
                {
                    CNewLuckWheelBoxData exchangeBox = new CNewLuckWheelBoxData(msg.pointRewardList[i]);
                    LtExchangeBox.Add(exchangeBox);
                }

                BetterEggReward.SetUp(msg.betterEggReward);
                NormalEggReward.SetUp(msg.normalEggReward);

                LtEggStaticInfo.Clear();
                for (int i = 0; i < msg.eggStaticInfo.Count; i++)
                {
                    CEggStaticInfo info = new CEggStaticInfo();
                    info.SetUp(msg.eggStaticInfo[i]);
                    LtEggStaticInfo.Add(info);
                }
                
                // A new CItemInfo is built on every call. These consume properties stay null until
                // this message arrives.
                m_updateConsumeInfo = new CItemInfo(msg.updateConsumeList);
                m_smashAllEggConsume = new CItemInfo(msg.smashAllEggConsumeList);
                m_smashAdvanceEggConsume = new CItemInfo(msg.betterConsume);
                HammerPropId = msg.hammerItemId;

                FreeFreshTime = msg.freeFreshTime;

                ParseBigRewardData(msg.bigreward);
            }

            /// <summary>
            /// Splits on commas and lets each CBigRewardInfo parse its own entry. An empty string
            /// leaves the list empty.
            /// </summary>
            private void ParseBigRewardData(string data)
            {
                LtBigReward.Clear();
                var strArray = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strArray.Length; i++)
                {
                    CBigRewardInfo info = new CBigRewardInfo();
                    info.SetUp(strArray[i]);
                    LtBigReward.Add(info);
                }
            }

            /// <summary>
            /// The point count is always updated. Type 1 patches the normal grid and type 2 patches
            /// the better grid, while any other type updates only the points. Eggs are matched by
            /// Index with no break, so duplicate indices apply in order and the last one wins.
            /// Indices that are not in the grid are not added.
            /// </summary>
            public void SetUp(SUpdateEggInfoMsg20011 msg)
            {
                CurrPointCount = msg.pointNum;
                if (msg.type == 1)
                {
                    for (int j = 0; j < LtSmashEggInfo.Count; j++)
                    {
                        for (int i = 0; i < msg.eggList.Count; i++)
                        {
                            if (LtSmashEggInfo[j].Index == msg.eggList[i].index)
                            {
                                LtSmashEggInfo[j].SetUp(msg.eggList[i], GetEggStaticInfo(msg.eggList[i].type));
                            }
                        }
                    }
                }
                else if (msg.type == 2)
                {
                    for (int j = 0; j < LtBetterSmashEggInfo.Count; j++)
                    {
                        for (int i = 0; i < msg.eggList.Count; i++)
                        {
                            if (LtBetterSmashEggInfo[j].Index == msg.eggList[i].index)
                            {
                                LtBetterSmashEggInfo[j].SetUp(msg.eggList[i], GetEggStaticInfo(msg.eggList[i].type));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Patches eggs in the same way as message 20011 but leaves the point count untouched.
            /// An unknown type changes nothing.
            /// </summary>
            public void SetUp(SUseUpdateCardResultMsg20016 msg)
            {
                List<CLogicOperateActivity.CEggInfo> eggInfo = null;
                if (msg.type == 1)
                {
                    eggInfo = LtSmashEggInfo;
                }
                else if (msg.type == 2)
                {
                    eggInfo = LtBetterSmashEggInfo;
                }

                if (eggInfo != null)
                {
                    for (int j = 0; j < eggInfo.Count; j++)
                    {
                        for (int i = 0; i < msg.eggList.Count; i++)
                        {
                            if (eggInfo[j].Index == msg.eggList[i].index)
                            {
                                eggInfo[j].SetUp(msg.eggList[i], GetEggStaticInfo(msg.eggList[i].type));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Replaces the received-reward list with the message's list instead of merging into
            /// it.
            /// </summary>
            public void SetUp(SReceiveEggPointReward20010 msg)
            {
                m_ltRewardReceived = msg.rewardReceived;
            }

            /// <summary>
            /// Linear search that returns the first match, or null when the type is unknown or
            /// message 20015 has not arrived yet.
            /// </summary>
            public CEggStaticInfo GetEggStaticInfo(int type)
            {
                for (int i = 0; i < LtEggStaticInfo.Count; i++)
                {
                    if (LtEggStaticInfo[i].EggType == type)
                        return LtEggStaticInfo[i];
                }
                return null;
            }
        }

        /// <summary>
        /// A value type, so assigning it copies all four strings and later changes to one copy do
        /// not affect the other.
        /// </summary>
        public struct SuperVipData
        {
            public string name;
            public string photo;
            public string q;
            public string w;
        }
    }
}
