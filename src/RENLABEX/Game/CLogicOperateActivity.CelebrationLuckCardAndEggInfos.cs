/*
 * Holds client-side state for several celebration and event activities: each class copies fields
 * out of a received message and, where the message carries packed strings, parses them into lists.
 * CFireworkCelebrationInfo is the hub. Its full SetInfo passes one aggregate message out to seven
 * sub-info objects that its properties create lazily, and its narrower SetInfo overloads update
 * one part or replace single entries matched by key. CYlylcdInfo rebuilds its reward lists from
 * each full message but reuses one CRewardRoleInfo for the player, so a BIsGet flag set to true
 * survives later updates. The treasure map and egg classes parse delimited strings into rank
 * rewards, picture names and effect ids, logging and skipping or ignoring malformed parts.
 */
using System;
using message;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Game
{
    public partial class CLogicOperateActivity : CLogicBase
    {

        public partial class CCelebrationGradeInfo
        {
            public void SetInfo(Cele5Info info)
            {
                // A null message is logged and the previous grade, task and config data are kept
                // unchanged.
                if (info == null)
                {
                    BLog.E("cele:下行cele5info为空");
                    return;
                }

                this.m_currGrade = info.currPoint;

                // The list is kept by reference, not copied, so the Sort below reorders the
                // message's own list in place.
                m_ltCeleTaskInfo = info.taskinfos;
                // The sort is ascending by the sort field. List.Sort is not stable, so tasks with
                // equal sort values may end up in any relative order.
                m_ltCeleTaskInfo.Sort((task1, task2) => { return task1.sort.CompareTo(task2.sort); });

                m_ltCeleConfigInfo = info.configInfo;
                m_ltCeleConfigInfo.Sort((configInfo1, configInfo2) => { return configInfo1.sort.CompareTo(configInfo2.sort); });
            }

            /// <summary>
            /// 是否红点状态
            /// </summary>
            /// <returns></returns>
            public bool SetRedPointState()
            {
                // Returns false while no config list has been stored. Otherwise it changes no
                // state and returns true at the first entry whose state equals CeleReady; an empty
                // list gives false.
                if (LtCeleConfigInfo == null)
                {
                    return false;
                }
                for (int i = 0; i < LtCeleConfigInfo.Count; i++)
                {
                    if (LtCeleConfigInfo[i].state == (int)E_CeleStatus.CeleReady)
                    {
                        return true;
                    }

                }

                return false;
            }

        }

        /// <summary>
        /// Rank activity data built from one message: description texts, the sorted rank list, the
        /// player's own entry, and reward bands parsed from a packed string.
        /// </summary>
        public class CCelebrationConsumeRankInfo
        {
            /// <summary>
            /// One rank band: an inclusive range from Floor to Top with its list of key/value
            /// rewards.
            /// </summary>
            public class RankRewardData
            {
                private int m_top;
                private int m_floor;
                private List<IntIntKeyVal> m_ltCeleRankRewardInfo;

                public int Top { get { return m_top; } }
                public int Floor { get { return m_floor; } }
                public List<IntIntKeyVal> LtCeleRankRewardInfo { get { return m_ltCeleRankRewardInfo; } }

                /// <summary>
                /// Parameters come in floor-then-top order, which ParseData follows by passing
                /// field 0 as floor and field 1 as top. The reward list is stored by reference.
                /// </summary>
                public void Setup(int floor, int top, List<IntIntKeyVal> rewardInfo)
                {
                    m_floor = floor;
                    m_top = top;
                    this.m_ltCeleRankRewardInfo = rewardInfo;
                }
            }

            //排行榜奖励信息
            private List<RankRewardData> m_rewardList;
            //活动文本描写
            private string m_activityDes;
            //排行榜信息
            private List<CeleRankRoleInfo> m_ltCeleRankRoleInfo;
            //自身排行榜信息
            private CeleRankRoleInfo m_selfCeleRankRoleInfo;
            //排行榜描写
            private string m_rankDes;

            public List<RankRewardData> RewardList { get { return m_rewardList; } }
            public string ActivityDes { get { return m_activityDes; } }
            public List<CeleRankRoleInfo> LtCeleRankRoleInfo { get { return m_ltCeleRankRoleInfo; } }
            public CeleRankRoleInfo SelfCeleRankRoleInfo { get { return m_selfCeleRankRoleInfo; } }
            public string RankDes { get { return m_rankDes; } }

            /// <summary>
            /// Both constructors exist so CFireworkCelebrationInfo can create an empty instance
            /// first and fill it later through SetInfo.
            /// </summary>
            public CCelebrationConsumeRankInfo(Cele6Info info)
            {
                SetInfo(info);
            }
            public CCelebrationConsumeRankInfo() { }
            public void SetInfo(Cele6Info info)
            {
                // A null message is logged and every field keeps its previous value, which is null
                // on a freshly constructed instance.
                if (info == null)
                {
                    BLog.E("cele:下行cele6info为空");
                    return;
                }
                this.m_activityDes = info.context;
                // Each call parses a fresh list and replaces the previous one, so bands never
                // accumulate across messages.
                this.m_rewardList = ParseData(info.rewardRankInfo);
                this.m_ltCeleRankRoleInfo = info.roleRankInfo;
                // Sorts the message's own list in place by its sort field, ascending; equal sort
                // values have no guaranteed order.
                this.m_ltCeleRankRoleInfo.Sort((info1, info2) => { return info1.sort.CompareTo(info2.sort); });
                this.m_selfCeleRankRoleInfo = info.ownerRankInfo;
                this.m_rankDes = info.rewardCont;
            }


            /// <summary>
            /// Parses bands separated by ';', each band being floor,top,rewards with rewards as
            /// key:value pairs joined by '|'. For example, "1,3,1001:5|1002:2;4,10,1001:1" yields
            /// floor 1 top 3 with (1001,5),(1002,2), then floor 4 top 10 with (1001,1). An empty
            /// string gives an empty list.
            /// </summary>
            private List<RankRewardData> ParseData(string data)
            {
                // RemoveEmptyEntries means doubled or trailing separators such as "a;;b;" produce
                // no empty bands.
                String[] str = data.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<RankRewardData> rankRewardDatas = new List<RankRewardData>();
                for (int i = 0; i < str.Length; i++)
                {
                    RankRewardData rankRewardData = new RankRewardData();
                    List<IntIntKeyVal> rankReward = new List<IntIntKeyVal>();
                    string[] rankData = str[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // A band with fewer than three comma fields is logged and skipped entirely.
                    // Fields beyond the third are ignored.
                    if (rankData.Length < 3)
                    {
                        BLog.E("庆典排行奖励数据解析失败 " + data + this);
                        continue;
                    }

                    string[] rewardStr = rankData[2].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach (var rewardEntry in rewardStr)
                    {
                        string[] rewardItem = rewardEntry.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A reward pair missing its value is logged and skipped, while the rest of
                        // the band is still kept.
                        if (rewardItem.Length < 2)
                        {
                            BLog.E("庆典排行奖励Item数据解析失败 " + data + this);
                            continue;
                        }
                        IntIntKeyVal val = new IntIntKeyVal();
                        // int.Parse throws on non-numeric text. Nothing here catches it, so one
                        // bad number aborts the whole parse and the caller's SetInfo.
                        val.key = int.Parse(rewardItem[0]);
                        val.value = int.Parse(rewardItem[1]);
                        rankReward.Add(val);
                    }
                    // No check ties floor to top: a band written as "10,4,..." is stored with
                    // Floor 10 and Top 4 as given.
                    rankRewardData.Setup(int.Parse(rankData[0]), int.Parse(rankData[1]), rankReward);
                    rankRewardDatas.Add(rankRewardData);
                }
                return rankRewardDatas;
            }

        }


        /// <summary>
        /// Boss display data: picture address, model id and end time. Until a non-null message
        /// arrives these stay at the empty string and zeros.
        /// </summary>
        public class CCelebrationBossRefreshInfo
        {
            //boss模型Id
            private int m_nModelId;
            /// <summary>
            /// Starts as a non-null string, so StrPicUrl can be read before the first message.
            /// </summary>
            private string m_strPicUrl = "";
            //活动结束时刻 毫秒
            private long m_nEndTime;

            public string StrPicUrl { get { return m_strPicUrl; } }
            public int ModelId { get { return m_nModelId; } }

            public long ActivityEndTime { get { return m_nEndTime; } }

            public CCelebrationBossRefreshInfo(Cele7Info info)
            {
                SetInfo(info);
            }
            public CCelebrationBossRefreshInfo() { }

            public void SetInfo(Cele7Info info)
            {
                // A null message is logged and the previously stored values are kept.
                if (info == null)
                {
                    BLog.E("cele:下行cele7info为空,Boss加速活动未开启");
                    return;
                }
                this.m_strPicUrl = info.url;
                this.m_nModelId = info.bossModelId;
                // Copied unchanged from the message timestamp; the field is documented as
                // milliseconds.
                this.m_nEndTime = info.timestamp;
            }
        }

        /// <summary>
        /// Aggregates the seven sub-infos of one celebration plus the activity end time, and routes
        /// full and partial updates to the right part.
        /// </summary>
        public class CFireworkCelebrationInfo
        {
            //红包
            private CCelebrationGiftInfo m_celebrationGiftInfo;
            //狂欢
            private CCelebrationRevelryInfo m_celebrationRevelryInfo;
            //购买限购
            private CCelebrationPurchaseLimitationInfo m_celebrationPurchaseLimitationInfo;
            //累计购买
            private CCelebrationAccumulativePurchaseInfo m_celebrationAccumulativePurchaseInfo;
            //等级提升
            private CCelebrationGradeInfo m_celebrationGradeInfo;
            //消费排行
            private CCelebrationConsumeRankInfo m_celebrationConsumeRankInfo;
            //Boss刷新提前
            private CCelebrationBossRefreshInfo m_celebrationBossRefreshInfo;

            /// <summary>
            /// Each sub-info property creates its object on first access. SetInfo can therefore
            /// always forward without null checks, and readers get an empty instance rather than
            /// null before any data arrives.
            /// </summary>
            public CCelebrationGiftInfo CelebrationGiftInfo
            {
                get
                {
                    if (m_celebrationGiftInfo == null)
                    {
                        m_celebrationGiftInfo = new CCelebrationGiftInfo();
                    }
                    return m_celebrationGiftInfo;
                }
            }
            public CCelebrationRevelryInfo CelebrationRevelryInfo
            {
                get
                {
                    if (m_celebrationRevelryInfo == null)
                    {
                        m_celebrationRevelryInfo = new CCelebrationRevelryInfo();
                    }
                    return m_celebrationRevelryInfo;
                }
            }
            public CCelebrationPurchaseLimitationInfo CelebrationPurchaseLimitationInfo
            {
                get
                {
                    if (m_celebrationPurchaseLimitationInfo == null)
                    {
                        m_celebrationPurchaseLimitationInfo = new CCelebrationPurchaseLimitationInfo();
                    }
                    return m_celebrationPurchaseLimitationInfo;
                }
            }
            public CCelebrationAccumulativePurchaseInfo CelebrationAccumulativePurchaseInfo
            {
                get
                {
                    if (m_celebrationAccumulativePurchaseInfo == null)
                    {
                        m_celebrationAccumulativePurchaseInfo = new CCelebrationAccumulativePurchaseInfo();
                    }
                    return m_celebrationAccumulativePurchaseInfo;
                }
            }
            public CCelebrationGradeInfo CelebrationGradeInfo
            {
                get
                {
                    if (m_celebrationGradeInfo == null)
                    {
                        m_celebrationGradeInfo = new CCelebrationGradeInfo();
                    }
                    return m_celebrationGradeInfo;
                }
            }
            public CCelebrationConsumeRankInfo CelebrationConsumeRankInfo
            {
                get
                {
                    if (m_celebrationConsumeRankInfo == null)
                    {
                        m_celebrationConsumeRankInfo = new CCelebrationConsumeRankInfo();
                    }
                    return m_celebrationConsumeRankInfo;
                }
            }
            public CCelebrationBossRefreshInfo CelebrationBossRefreshInfo
            {
                get
                {
                    if (m_celebrationBossRefreshInfo == null)
                    {
                        m_celebrationBossRefreshInfo = new CCelebrationBossRefreshInfo();
                    }
                    return m_celebrationBossRefreshInfo;
                }
            }

            //活动剩余时间 数据库的时间 毫秒
            public long ActivityEndTime { get { return m_activityEndTime; } }
            /// <summary>
            /// Stays 0 until a full message has been applied; the partial SetInfo overloads never
            /// change it.
            /// </summary>
            long m_activityEndTime = 0;

            public CFireworkCelebrationInfo(SCeleInfoResultMsg10006 msg)
            {
                SetInfo(msg);
            }
            public CFireworkCelebrationInfo() { }

            /// <summary>
            /// Forwards each part of the aggregate message to its sub-info, and each sub-info
            /// decides how to treat a null part. The shown ones log and keep old state. The msg
            /// itself must be non-null.
            /// </summary>
            public void SetInfo(SCeleInfoResultMsg10006 msg)
            {
                CelebrationGiftInfo.SetInfo(msg.cele1);
                CelebrationRevelryInfo.SetInfo(msg.cele2);
                CelebrationPurchaseLimitationInfo.SetInfo(msg.cele3);
                CelebrationAccumulativePurchaseInfo.SetInfo(msg.cele4);
                CelebrationGradeInfo.SetInfo(msg.cele5);
                CelebrationConsumeRankInfo.SetInfo(msg.cele6);
                CelebrationBossRefreshInfo.SetInfo(msg.cele7);

                // The end time is taken from suplusTime, after all the parts have been set.
                this.m_activityEndTime = msg.suplusTime;
            }

            /// <summary>
            /// The single-part overloads replace only that part and leave the other parts and the
            /// end time untouched.
            /// </summary>
            public void SetInfo(Cele1Info info)
            {
                CelebrationGiftInfo.SetInfo(info);
            }
            public void SetInfo(Cele2Info info)
            {
                CelebrationRevelryInfo.SetInfo(info);
            }
            public void SetInfo(Cele3Info info)
            {
                CelebrationPurchaseLimitationInfo.SetInfo(info);
            }
            public void SetInfo(Cele4Info info)
            {
                CelebrationAccumulativePurchaseInfo.SetInfo(info);
            }
            public void SetInfo(Cele5Info info)
            {
                CelebrationGradeInfo.SetInfo(info);
            }

            /// <summary>
            /// Replaces, by object reference, every stored recharge entry whose operationLib
            /// matches. Nothing is added when no entry matches, and duplicates all receive the same
            /// instance.
            /// </summary>
            public void SetInfo(CeleRechargeInfo info)
            {
                var rechargeInfos = CelebrationAccumulativePurchaseInfo.LtCeleRechargeInfo;
                for (int i = 0; i < rechargeInfos.Count; i++)
                {
                    if (rechargeInfos[i].operationLib == info.operationLib)
                    {
                        rechargeInfos[i] = info;
                    }
                }
            }

            /// <summary>
            /// Replaces in place every config entry with the same id inside the list returned by
            /// LtCeleConfigInfo, the same list SetRedPointState scans. A pushed state change can
            /// therefore turn the red point on or off without a full refresh.
            /// </summary>
            public void SetInfo(Cele5ConfigInfo info)
            {
                var configInfos = CelebrationGradeInfo.LtCeleConfigInfo;

                for (int i = 0; i < configInfos.Count; i++)
                {
                    if (configInfos[i].id == info.id)
                    {
                        configInfos[i] = info;
                    }
                }

            }

        }
        /// <summary>
        /// 月仙六次元
        /// </summary>
        public class CYlylcdRewardInfo
        {
            /// <summary>
            /// Rebuilt from scratch on every SetUp, so role objects are never reused between
            /// messages.
            /// </summary>
            List<CRewardRoleInfo> m_ltRewardRoleInfos;

            public int Index { get; private set; }
            public int Reward { get; private set; }
            public int Num { get; private set; }

            public List<CRewardRoleInfo> LtRewardRoleInfo
            {
                get
                {
                    if (m_ltRewardRoleInfos == null)
                    {
                        m_ltRewardRoleInfos = new List<CRewardRoleInfo>();
                    }
                    return m_ltRewardRoleInfos;
                }
            }

            /// <summary>
            /// The role list is cleared before refilling, so repeated calls don't accumulate
            /// entries. Because every entry is a new CRewardRoleInfo, a BIsGet set earlier on one
            /// of these entries does not survive the next SetUp.
            /// </summary>
            public void SetUp(LuckCarRewardMsgInfo msg)
            {
                Index = msg.index;
                Reward = msg.reward;
                Num = msg.num;

                LtRewardRoleInfo.Clear();
                for (int i = 0; i < msg.infos.Count; i++)
                {
                    LtRewardRoleInfo.Add(new CRewardRoleInfo(msg.infos[i]));
                }
            }
        }

        /// <summary>
        /// One winner record. It can be filled from a message or constructed empty and filled later
        /// through SetUp.
        /// </summary>
        public class CRewardRoleInfo
        {
            //角色Id 角色名
            public int RoleId;
            //区服Id 区服名
            public int ServerId;
            public string ServerName;
            public string RoleName;
            //是否已经抽取
            public bool BIsGet;
            public int Index;
            public CRewardRoleInfo() { }
            public CRewardRoleInfo(RewarderMsgInfo msg)
            {
                SetUp(msg);
            }
            /// <summary>
            /// The BIsGet flag can only move from false to true. With the object false and the
            /// message true it becomes true; with the object true and the message false it stays
            /// true. Every other field is overwritten on each call.
            /// </summary>
            public void SetUp(RewarderMsgInfo msg)
            {
                RoleId = msg.roleId;
                ServerId = msg.serverId;
                ServerName = msg.serverName;
                RoleName = msg.roleName;

                //某些协议的中奖数据不完整 m_isGet会被强制修改 为果断发现奖励成功的表现 m_isGet一旦修改  就不接受协议的修改
                if (BIsGet == false)
                {
                    BIsGet = msg.isGet;
                }

                Index = msg.index;
            }
        }

        public class CYlylcdInfo
        {
            /// <summary>
            /// Only two underlying values exist, 0 and 1. Each alias shares one of them, so Acting
            /// and Stop equal SettleState and Notice and Running equal PurchaseState. A server
            /// value other than 0 or 1 is cast without error to an unnamed value.
            /// </summary>
            public enum E_YlylcdState
            {
                PurchaseState,//购买阶段
                SettleState,//结算阶段
                Acting = SettleState,
                Notice = PurchaseState,
                Running = PurchaseState,
                Stop = SettleState,
            }

            public long CurId { get; private set; }
            public int TotalReward { get; private set; }
            public long NextStateTime { get; private set; }
            public E_YlylcdState YlylcdState { get; private set; }
            public int UseCardNum { get; private set; }
            public int UseCardMaxNum { get; private set; }
            public int AddMoneyNumPerCard { get; private set; }

            //奖励信息
            List<CYlylcdRewardInfo> m_ltRewardInfos;
            public List<CYlylcdRewardInfo> LtRewardInfos
            {
                get
                {
                    if (m_ltRewardInfos == null)
                    {
                        m_ltRewardInfos = new List<CYlylcdRewardInfo>();
                    }
                    return m_ltRewardInfos;
                }
            }

            //上一比的奖励信息
            List<CYlylcdRewardInfo> m_ltPastRewardInfos;
            public List<CYlylcdRewardInfo> LtPastRewardInfos
            {
                get
                {
                    if (m_ltPastRewardInfos == null)
                    {
                        m_ltPastRewardInfos = new List<CYlylcdRewardInfo>();
                    }
                    return m_ltPastRewardInfos;
                }
            }

            //自己的中奖信息
            CRewardRoleInfo m_ownerRewardInfo;
            public CRewardRoleInfo OwnerRewardInfo { get { return m_ownerRewardInfo; } }
            public bool BWinPrice { get { return m_ownerRewardInfo != null; } }

            /// <summary>
            /// Full refresh from the server. Card counts, id, timing and lists are overwritten,
            /// while TotalReward and the owner record follow special rules below.
            /// </summary>
            public void SetUp(SAllLuckCarInfoToCMsg10029 msg)
            {
                UseCardNum = msg.useCardNum;
                UseCardMaxNum = msg.useCardMaxNum;

                CurId = msg.info.id;
                // The server's total is accepted only if it is larger, or if the phase differs
                // from the one stored before this message. Example: the local total rose to 1200
                // after card use, and the message says 1000 in the same phase, so it stays 1200;
                // the same 1000 with a new phase replaces it.
                if (msg.info.totalReward > TotalReward || (int)YlylcdState != msg.info.state)
                {
                    TotalReward = msg.info.totalReward;
                }
                NextStateTime = msg.info.nextStateTime;
                AddMoneyNumPerCard = msg.info.jackpotAddNum;
                // Must stay after the TotalReward comparison, which needs the phase from before
                // this message.
                YlylcdState = (E_YlylcdState)msg.info.state;

                // Both lists are emptied and refilled with new objects, so the reward data always
                // reflects only the latest message.
                LtRewardInfos.Clear();
                LtPastRewardInfos.Clear();

                for (int i = 0; i < msg.info.rewardInfos.Count; i++)
                {
                    var rewardInfo = new CYlylcdRewardInfo();
                    rewardInfo.SetUp(msg.info.rewardInfos[i]);
                    LtRewardInfos.Add(rewardInfo);
                }

                for (int i = 0; i < msg.info.pastRewardInfos.Count; i++)
                {
                    var pastRewardInfo = new CYlylcdRewardInfo();
                    pastRewardInfo.SetUp(msg.info.pastRewardInfos[i]);
                    LtPastRewardInfos.Add(pastRewardInfo);
                }

                // An existing owner record is updated rather than replaced, keeping a locally set
                // BIsGet of true. A message without owner info clears it, which makes BWinPrice
                // false.
                if (msg.ownerRewardInfo != null)
                {
                    if (m_ownerRewardInfo == null)
                    {
                        m_ownerRewardInfo = new CRewardRoleInfo(msg.ownerRewardInfo);
                    }
                    else
                    {
                        m_ownerRewardInfo.SetUp(msg.ownerRewardInfo);
                    }
                }
                else
                {
                    m_ownerRewardInfo = null;
                }
            }

            /// <summary>
            /// Raises TotalReward locally for cards used since the last known count. Example:
            /// UseCardNum 3, new count 5, configured per-card money 100, so the total grows by 200.
            /// An equal or lower count adds nothing but still overwrites UseCardNum.
            /// </summary>
            public void SetUp(int useCardNum)
            {
                int addNum = useCardNum - UseCardNum;
                if (addNum > 0)
                {
                    TotalReward += addNum * GameConfigData.Get().drawcard_use_money;
                }
                UseCardNum = useCardNum;
            }

            /// <summary>
            /// Marks the player's own reward as claimed without waiting for the server, and does
            /// nothing if the player has no win. Since CRewardRoleInfo.SetUp never clears BIsGet,
            /// the mark persists through later full messages as long as owner info keeps coming.
            /// </summary>
            public void SetUp()
            {
                if (m_ownerRewardInfo != null)
                {
                    m_ownerRewardInfo.BIsGet = true;
                }
            }

            /// <summary>
            /// Looks up the reward of the current list entry whose Index equals the owner's Index;
            /// past rewards are not searched. The first match wins, and -1 with a log means either
            /// no win or no matching entry.
            /// </summary>
            public int GetOwnerReward()
            {
                if (OwnerRewardInfo == null)
                {
                    BLog.E("自身中奖数据为空，未中奖，奖励为空");
                    return -1;
                }

                for (int i = 0; i < LtRewardInfos.Count; i++)
                {
                    if (LtRewardInfos[i].Index == OwnerRewardInfo.Index)
                    {
                        return LtRewardInfos[i].Reward;
                    }
                }

                BLog.E("找不到当前 index对应奖励 index:" + OwnerRewardInfo.Index);

                return -1;
            }
        }

        /// <summary>
        /// Treasure map event state: cost items, all and current debris ids, rank lists for the
        /// local server and for all servers, and rank rewards parsed from a packed string.
        /// </summary>
        public class CTreasureMapInfo
        {
            //消耗需求
            List<ItemNeed> m_ltItemNeeds;
            //所有碎片 数组index 播种，碎片id 
            List<int> m_ltAllDebrisList;
            //玩家当前碎片信息 数组index 播种，碎片id 
            List<int> m_ltCurDebrisList;
            //排行奖励信息
            List<TreasureMapRankRewardData> m_ltTreasureMapRankReward;

            //玩家自身所在服排行信息
            List<CeleRankRoleInfo> m_ltLocalRoleRankInfo;
            //玩家自身排行信息(本服)
            CeleRankRoleInfo m_selfLocalRoleRankInfo;
            //所有服排行信息
            List<CeleRankRoleInfo> m_ltRoleRankInfo;
            //玩家排行信息(全服)
            CeleRankRoleInfo m_selfRoleRankInfo;
            //当前阶段返回次数
            public int CurAchieveCount { get; private set; }
            //结束时间
            public long EndTime { get; private set; }

            /// <summary>
            /// The lazy list getters here return a new empty list whenever the backing field is
            /// null, including after SetUp stores a null list from a message.
            /// </summary>
            public List<ItemNeed> LtItemNeeds
            {
                get
                {
                    if (m_ltItemNeeds == null)
                    {
                        m_ltItemNeeds = new List<ItemNeed>();
                    }
                    return m_ltItemNeeds;
                }
            }

            public List<int> LtAllDebrisList
            {
                get
                {
                    if (m_ltAllDebrisList == null)
                    {
                        m_ltAllDebrisList = new List<int>();
                    }
                    return m_ltAllDebrisList;
                }
            }

            public List<int> LtCurDebrisList
            {
                get
                {
                    if (m_ltCurDebrisList == null)
                    {
                        m_ltCurDebrisList = new List<int>();
                    }
                    return m_ltCurDebrisList;
                }
            }

            //最终道具id
            public int AllPowerfulDebrisId { get; private set; }

            //返回次数对应的奖励
            public List<TreasureMapRankRewardData> LtTreasureMapRankReward
            {
                get
                {
                    if (m_ltTreasureMapRankReward == null)
                    {
                        m_ltTreasureMapRankReward = new List<TreasureMapRankRewardData>();
                    }

                    return m_ltTreasureMapRankReward;
                }
            }

            //地图最终图片id
            public string mapPicId { get; private set; }

            //标题描写id
            public string titlePicId { get; private set; }

            //背景id
            public string bgPicId { get; private set; }

            //玩家当前区服排行信息
            public List<CeleRankRoleInfo> LtLocalRoleRankInfo
            {
                get { return m_ltLocalRoleRankInfo; }
            }

            //玩家当前区服自身排名信息
            public CeleRankRoleInfo SelfLocalRoleRankInfo
            {
                get { return m_selfLocalRoleRankInfo; }
            }

            //玩家当前跨服排行信息
            public List<CeleRankRoleInfo> LtRoleRankInfo
            {
                get { return m_ltRoleRankInfo; }
            }

            //玩家当前跨服自身排名信息
            public CeleRankRoleInfo SelfRoleRankInfo
            {
                get { return m_selfRoleRankInfo; }
            }

            //可能增加的线索
            public int ClewItemId
            {
                get;
                private set;
            }

            /// <summary>
            /// Full refresh. Cost items are rebuilt only when rewardItem is non-null; otherwise the
            /// previous list stays. The debris and rank lists are stored by reference from the
            /// message, and the rank rewards are parsed anew.
            /// </summary>
            public void SetUp(STreasureInfoResultMsg20002 msg)
            {
                CurAchieveCount = msg.finishCount;
                EndTime = msg.endTime;

                if (msg.rewardItem != null)
                {
                    int nItemNum = msg.rewardItem.Count;
                    LtItemNeeds.Clear();
                    for (int i = 0; i < nItemNum; i++)
                    {
                        LtItemNeeds.Add(new ItemNeed(msg.rewardItem[i].itemModelId, msg.rewardItem[i].itemNum));
                    }
                }

                // Stored by reference: changes made through LtAllDebrisList and LtCurDebrisList
                // affect the message's own lists.
                m_ltAllDebrisList = msg.allDebrisList;
          
                m_ltCurDebrisList = msg.currDebrisList;
           
                AllPowerfulDebrisId = msg.keyId;

                m_ltTreasureMapRankReward = ParseRankRewardData(msg.rankReward);

                mapPicId = msg.mapPicId;
                titlePicId = msg.titlePicId;
                bgPicId = msg.bgPicId;

                m_ltLocalRoleRankInfo = msg.localRoleRankInfo;
                m_selfLocalRoleRankInfo = msg.localOwnerRankInfo;

                m_ltRoleRankInfo = msg.roleRankInfo;
                m_selfRoleRankInfo = msg.ownerRankInfo;

                ClewItemId = msg.itemId;
            }

            /// <summary>
            /// Debris update only. Counts, rank data, rewards and picture ids keep the values from
            /// the last full SetUp.
            /// </summary>
            public void SetUp(SUsePuzzleDebrisResultMsg20004 msg)
            {
                m_ltAllDebrisList = msg.allDebrisList;
                m_ltCurDebrisList = msg.currDebrisList;
            }

            /// <summary>
            /// Same format and rules as the consume-rank parser: ';' between bands, then
            /// floor,top,rewards with key:value pairs joined by '|'. Malformed bands and pairs are
            /// logged and skipped, and a non-numeric number throws out of the whole call.
            /// </summary>
            private List<TreasureMapRankRewardData> ParseRankRewardData(string data)
            {
                String[] str = data.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<TreasureMapRankRewardData> rankRewardDatas = new List<TreasureMapRankRewardData>();
                for (int i = 0; i < str.Length; i++)
                {
                    TreasureMapRankRewardData rankRewardData = new TreasureMapRankRewardData();
                    List<IntIntKeyVal> rankReward = new List<IntIntKeyVal>();
                    string[] rankData = str[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (rankData.Length < 3)
                    {
                        BLog.E("藏宝图排行奖励数据解析失败 " + data + this);
                        continue;
                    }

                    string[] rewardStr = rankData[2].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach (var rewardEntry in rewardStr)
                    {
                        string[] rewardItem = rewardEntry.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (rewardItem.Length < 2)
                        {
                            BLog.E("藏宝图排行奖励Item数据解析失败 " + data + this);
                            continue;
                        }
                        IntIntKeyVal val = new IntIntKeyVal();
                        val.key = int.Parse(rewardItem[0]);
                        val.value = int.Parse(rewardItem[1]);
                        rankReward.Add(val);
                    }
                    rankRewardData.Setup(int.Parse(rankData[0]), int.Parse(rankData[1]), rankReward);
                    rankRewardDatas.Add(rankRewardData);
                }
                return rankRewardDatas;
            }

            /// <summary>
            /// A rank band for the treasure map, with the same floor-then-top Setup order as
            /// RankRewardData, plus a text builder.
            /// </summary>
            public class TreasureMapRankRewardData
            {
                private int m_top;
                private int m_floor;
                private List<IntIntKeyVal> m_ltCeleRankRewardInfo;

                public int Top { get { return m_top; } }
                public int Floor { get { return m_floor; } }
                public List<IntIntKeyVal> LtCeleRankRewardInfo { get { return m_ltCeleRankRewardInfo; } }

                public void Setup(int floor, int top, List<IntIntKeyVal> rewardInfo)
                {
                    m_floor = floor;
                    m_top = top;
                    this.m_ltCeleRankRewardInfo = rewardInfo;
                }

                /// <summary>
                /// Returns an empty string when the band has no rewards. Otherwise only the first
                /// reward's value is formatted, with a single rank when Top equals Floor or a
                /// "Floor~Top" range such as "4~10".
                /// </summary>
                public string GetContent()
                {
                    string strContent = "";
                    if (m_ltCeleRankRewardInfo.Count > 0)
                    {
                        if (Top == Floor)
                        {
                            //开服登陆器
                            strContent = CTools.GetTextByStrID((int)ETextDesEnum.ID_90174764, Top, m_ltCeleRankRewardInfo[0].value);
                        }
                        else
                        {
                            //开服登陆器
                            strContent = CTools.GetTextByStrID((int)ETextDesEnum.ID_90174764, Floor + "~" + Top, m_ltCeleRankRewardInfo[0].value);
                        }

                    }

                    return strContent;
                }
            }
        }

        /// <summary>
        /// Reward egg data. Its message fields are unpacked from comma-separated strings into
        /// picture names, effect ids and reward ids.
        /// </summary>
        public class CSmashEggRewardInfo
        {
            public string EggDes { get; private set; }
            public int EggNormalEffectId { get; private set; }
            public int EggSmashEffectId { get; private set; }
            public int EggShowEffectId { get; private set; }

            List<int> m_ltItemReward;
            public List<int> LtItemReward
            {
                get
                {
                    if (m_ltItemReward == null)
                    {
                        m_ltItemReward = new List<int>();
                    }
                    return m_ltItemReward;
                }
            }

            public string ShowModel { get; private set; }
            public string CommonPic { get; private set; }
            public string SmashPic { get; private set; }
            public string EggBg { get; private set; }
            public string EggScroll { get; private set; }

            public CSmashEggRewardInfo() { }

            /// <summary>
            /// The message field smashEggEffectId is parsed as picture names and eggExplodeEffectId
            /// as effect ids, and the reward string replaces the reward list on every call.
            /// </summary>
            public void SetUp(SmashEggRewardInfo msg)
            {
                EggDes = msg.eggDes;
                ParsePicData(msg.smashEggEffectId);
                ParseEffectData(msg.eggExplodeEffectId);
                m_ltItemReward = ParseData(msg.rewardList);
                ShowModel = msg.showModel;
            }

            /// <summary>
            /// Needs at least four comma fields, in the order common, smash, background, scroll;
            /// extra fields are ignored. With fewer, it logs and leaves all four pictures unchanged
            /// rather than setting some of them.
            /// </summary>
            private void ParsePicData(string data)
            {
                string[] strData = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strData.Length >= 4)
                {
                    CommonPic = strData[0];
                    SmashPic = strData[1];
                    EggBg = strData[2];
                    EggScroll = strData[3];
                }
                else
                {
                    BLog.E("蛋的蛋贴图数据有问题！:" + data);
                }
            }

            /// <summary>
            /// Needs at least three integer fields. If one fails to parse, the fields assigned
            /// before it keep their new values. For example "5,x,7" sets the normal effect to 5,
            /// then logs, and leaves smash and show unchanged.
            /// </summary>
            private void ParseEffectData(string data)
            {
                string[] strData = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strData.Length >= 3)
                {
                    try
                    {
                        EggNormalEffectId = int.Parse(strData[0]);
                        EggSmashEffectId = int.Parse(strData[1]);
                        EggShowEffectId = int.Parse(strData[2]);
                    }
                    catch (Exception ex)
                    {
                        BLog.E("解析特效数据出错:" + ex);
                    }

                }
                else
                {
                    BLog.E("蛋的特效数据有问题！:" + data);
                }
            }

            /// <summary>
            /// Unparsable entries become 0 instead of being dropped, so the list length always
            /// equals the field count. For example "101,abc,103" gives [101,0,103].
            /// </summary>
            private List<int> ParseData(string data)
            {
                String[] strData = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<int> newDatas = new List<int>();
                for (int i = 0; i < strData.Length; i++)
                {
                    int index = 0;
                    int.TryParse(strData[i], out index);
                    newDatas.Add(index);
                }
                return newDatas;
            }
        }

        public class CBigRewardInfo
        {
            public int ItemId;
            public int HookType;
            public int ModelId;

            /// <summary>
            /// Expects item:hookType:model, e.g. "3001:2:15". With fewer than three fields all
            /// values stay as they were; a field that fails TryParse is set to 0.
            /// </summary>
            public void SetUp(string data)
            {
                string[] strData = data.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strData.Length < 3)
                {
                    return;
                }

                int.TryParse(strData[0], out ItemId);
                int.TryParse(strData[1], out HookType);
                int.TryParse(strData[2], out ModelId);
            }
        }

        /// <summary>
        /// Static appearance and cost data for one egg type, unpacked from comma-separated picture
        /// and effect strings.
        /// </summary>
        public class CEggStaticInfo
        {
            public int EggType { get; private set; }
            public string CommonPic { get; private set; }
            public string SmashPic { get; private set; }
            public string EggBg { get; private set; }
            public string EggScroll { get; private set; }
            public string EggPedestal { get; private set; }
            public int EggNormalEffectId { get; private set; }
            public int EggSmashEffectId { get; private set; }
            public int EggAllSmashEffectId { get; private set; }
            public int EggShowEffectId { get; private set; }
            public int ConsumeNum { get; private set; }

            /// <summary>
            /// As in CSmashEggRewardInfo, smashEggEffectId is parsed as picture names and
            /// eggExplodeEffectId as effect ids.
            /// </summary>
            public void SetUp(EggStaticInfo msg)
            {
                EggType = msg.eggType;
                ParsePicData(msg.smashEggEffectId);
                ParseEffectData(msg.eggExplodeEffectId);
                ConsumeNum = msg.consumeNum;
            }

            private void ParsePicData(string data)
            {
                // Needs five fields, the fifth being the pedestal. With fewer, it logs and leaves
                // all five pictures unchanged.
                string[] strData = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strData.Length >= 5)
                {
                    CommonPic = strData[0];
                    SmashPic = strData[1];
                    EggBg = strData[2];
                    EggScroll = strData[3];
                    EggPedestal = strData[4];
                }
                else
                {
                    BLog.E("蛋的蛋贴图数据有问题！:" + data);
                }
            }

            /// <summary>
            /// Needs at least three ids. A fourth id, when present, sets the all-smash effect;
            /// with exactly three, the all-smash effect id is set to 0.
            /// </summary>
            private void ParseEffectData(string data)
            {
                string[] strData = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strData.Length >= 3)
                {
                    try
                    {
                        // Assignments happen in order inside the try, so a parse failure keeps the
                        // values already set before it. A bad fourth field leaves the first three
                        // new values and the previous all-smash id.
                        EggNormalEffectId = int.Parse(strData[0]);
                        EggSmashEffectId = int.Parse(strData[1]);
                        EggShowEffectId = int.Parse(strData[2]);
                        EggAllSmashEffectId = strData.Length >= 4 ? int.Parse(strData[3]) : 0;
                    }
                    catch (Exception ex)
                    {
                        BLog.E("解析特效数据出错:" + ex);
                    }

                }
                else
                {
                    BLog.E("蛋的特效数据有问题！:" + data);
                }
            }
        }

        /// <summary>
        /// One egg slot: its position, type and smashed state, plus a link to the static info for
        /// its type.
        /// </summary>
        public class CEggInfo
        {
            public int Index { get; private set; }
            public int Type { get; private set; }
            /// <summary>
            /// 是否已经砸开了 0为未砸开，1砸开了
            /// </summary>
            public int State { get; private set; }
            public CEggStaticInfo CurEggStaticInfo { get; private set; }

            /// <summary>
            /// The static info is replaced only when a non-null one is passed, so a null argument
            /// keeps the previous link, which is null on the first call.
            /// </summary>
            public void SetUp(SmashEggInfo msg, CEggStaticInfo eggInfo)
            {
                Index = msg.index;
                Type = msg.type;
                State = msg.state;
                if (eggInfo != null)
                {
                    CurEggStaticInfo = eggInfo;
                }
            }

            /// <summary>
            /// Marks the egg smashed locally at once. The next SetUp overwrites State with whatever
            /// the message carries.
            /// </summary>
            public void SetSmash()
            {
                State = 1;
            }
        }
    }
}
