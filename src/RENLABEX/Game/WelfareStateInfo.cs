/*
 * Holds the client-side copy of a player's welfare and reward state and rebuilds it from server
 * messages. SetupWelfareState is the full refresh: it copies sign-in, online-time, instance,
 * month-card, growth-fund, daily-recharge and invite data into the fields. The narrower Set and
 * Change methods then patch single parts as later messages or actions arrive. TombOrderInfo and
 * its nested classes turn one tomb-order message into level, shop, task and recharge lists, each
 * sorted for display. OnlineTime depends on the tick stamp taken during SetupWelfareState, so it
 * gives a meaningful value only after that call.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
    public class WelfareStateInfo
    {
        public int CurrentMonthSignDays;
        public List<int> ReceivedMonthAward;
        public List<int> ReceivedLevelAward;
        public List<int> ReceivedOnlineAward;
        public List<int> ReceivedTotalSignAward;
        /// <summary>
        /// Stays at the value from the last SetupWelfareState call. Nothing here changes it
        /// locally.
        /// </summary>
        public int HasReplenishTimes;       // 当前月，已经补签的次数
        public int ReplenishTimes;			// 可以补签的次数
        /// <summary>
        /// The setter is private, so this value changes only through SetupWelfareState or
        /// SetPreventCount.
        /// </summary>
        public int PreventPanelCount
        {
            get;
            private set;
        }
        public bool ReceiveInToday;
        public int OnlineTimeInToday; // 今天之前已经累加的毫秒数
        public List<InstanceWelfInfo> InstanceWelf;
        public List<int> ReceivedEightDayAwardIds;
        public int RegisterDays;
        public List<int> CalendarGoodIds;
        /// <summary>
        /// These four sub-objects are created with the instance, so the setup and patch methods can
        /// write into them without null checks. SetGodAmuletData still checks its own object for
        /// null.
        /// </summary>
        public CGrowFundInfo mGrowFund = new CGrowFundInfo();
        public CDailyBuyInfo mDailyBuy = new CDailyBuyInfo();
        public CInviteFriendsInfo mInviteFriendsInfo = new CInviteFriendsInfo();
        public CGodAmuletInfo mGodAmuletInfo = new CGodAmuletInfo();
        /// <summary>
        /// Tick stamp taken when the last full refresh arrived. OnlineTime measures elapsed time
        /// from this point.
        /// </summary>
        private int gameTickTime;

        /// <summary>
        /// Full refresh. The month-card, fund, daily-recharge and invite blocks run only when the
        /// message carries that data. Without it, the previous values of those parts stay as they
        /// were.
        /// </summary>
        public void SetupWelfareState(message.SAwardReceivedStateMsg631 msg)
        {
            CurrentMonthSignDays = msg.thisMonthSignDayCount;
            // These three lists are assigned by reference, so they are the message's own list
            // objects. The lists below are instead cleared and refilled in place.
            ReceivedMonthAward = msg.receivedMonthAward;
            ReceivedLevelAward = msg.receivedLevelAward;
            ReceivedOnlineAward = msg.receivedOnlineAward;
            HasReplenishTimes = msg.hasReplenishTimes;
            ReceiveInToday = msg.receiveInToday;
            // Scaled by 1000 so the stored value matches the millisecond unit noted on the field.
            // OnlineTime adds tick deltas to it.
            OnlineTimeInToday = msg.onlineTimeInToday * 1000;
            ReplenishTimes = msg.replenishedTimes;
            PreventPanelCount = msg.lieTipsNum;
            if (InstanceWelf == null)
            {
                InstanceWelf = new List<InstanceWelfInfo>();
            }
            // The list is cleared before refilling so a repeated refresh does not append
            // duplicates.
            InstanceWelf.Clear();
            for (int i = 0; i < msg.instancdAward.Count; i++)
            {
                InstanceWelfInfo instanceInfo = new InstanceWelfInfo(msg.instancdAward[i].id, msg.instancdAward[i].state);
                InstanceWelf.Add(instanceInfo);
            }
            // Resetting the stamp here restarts the elapsed part of OnlineTime from the moment
            // this state was received.
            gameTickTime = CTools.TickCount();
            if (ReceivedEightDayAwardIds == null)
            {
                ReceivedEightDayAwardIds = new List<int>();
            }
            ReceivedEightDayAwardIds.Clear();
            for (int i = 0; i < msg.receivedEightDayAward.Count; i++)
            {
                ReceivedEightDayAwardIds.Add(msg.receivedEightDayAward[i]);
            }
            RegisterDays = msg.createTime;
            if (CalendarGoodIds == null)
                CalendarGoodIds = new List<int>();
            CalendarGoodIds.Clear();
            for (int i = 0; i < msg.todayGood.Count; i++)
            {
                CalendarGoodIds.Add(msg.todayGood[i]);
            }

            //月卡数据
            if (msg.monthCardInfo != null)
            {
                if (null == dic_monthcard)
                {
                    dic_monthcard = new Dictionary<int, CMonthCardInfo>();
                }
                else
                {
                    // Clearing replaces the whole card set. A card missing from this message
                    // disappears from the dictionary.
                    dic_monthcard.Clear();
                }

                for (int i = 0; i < msg.monthCardInfo.Count; i++)
                {
                    int Key = msg.monthCardInfo[i].id;

                    CMonthCardInfo info = null;
                    // The dictionary starts empty in this pass, so this branch is hit only when
                    // the same id appears twice in one message. The later entry then overwrites
                    // the earlier one's values.
                    if (dic_monthcard.ContainsKey(Key))
                    {
                        info = dic_monthcard[Key];
                    }
                    else
                    {
                        info = new CMonthCardInfo();
                        dic_monthcard.Add(Key, info);
                    }

                    info.nLeftDays = msg.monthCardInfo[i].timeRemaining;
                    info.nRewardTimes = msg.monthCardInfo[i].canGetTimes;

                    // Both state flags follow whether any days remain. For example, timeRemaining
                    // 0 sets both to false, and 12 sets both to true.
                    if (info.nLeftDays == 0)
                    {
                        info.bOldState = false;
                        info.bNewState = false;
                    }
                    else
                    {
                        info.bOldState = true;
                        info.bNewState = true;
                    }
                }
            }


            //成长基金数据
            if (msg.fundInfo != null)
            {
                PraseFundData(msg.fundInfo);
            }

            //每日充值数据
            if (msg.everyDayRechargeInfo != null)
            {
                SetUpDailyInfo(msg.everyDayRechargeInfo);
            }

            //邀请码
            if (!string.IsNullOrEmpty(msg.code))
            {
                mInviteFriendsInfo.InviteCode = msg.code;
                mInviteFriendsInfo.InvitationNum = msg.invitationNum;
                mInviteFriendsInfo.InviteRewardState = msg.rewardState;
                mInviteFriendsInfo.BisGetDailyReward = msg.inviteBoxReward;
                // The base task list is loaded before matching, so server task data has entries to
                // land on.
                mInviteFriendsInfo.GetBaseTaskListData();
                for (int i = 0; i < msg.infos.Count; i++)
                {
                    for (int g = 0; g < mInviteFriendsInfo.LtInvitationTaskInfo.Count; g++)
                    {
                        // Matching uses taskId and stops at the first hit. Server entries with no
                        // matching base task are ignored.
                        if (msg.infos[i].taskId == mInviteFriendsInfo.LtInvitationTaskInfo[g].taskId)
                        {
                            mInviteFriendsInfo.LtInvitationTaskInfo[g].SetTaskInfo(msg.infos[i]);
                            break;
                        }
                    }
                }
                // Sorting runs once after all task updates, so the display order reflects the
                // merged states.
                mInviteFriendsInfo.SortTaskList();
            }
        }
        /// <summary>
        /// Partial invite update. It sets the invitation count, merges each server task into the
        /// base list by taskId, then re-sorts once at the end.
        /// </summary>
        public void SetInviteData(message.SUpdateInvitationStateMsg10024 msg)
        {
            mInviteFriendsInfo.InvitationNum = msg.inviteNum;
            for (int i = 0; i < msg.info.Count; i++)
            {  
                mInviteFriendsInfo.GetBaseTaskListData();
                for (int g = 0; g < mInviteFriendsInfo.LtInvitationTaskInfo.Count; g++)
                {
                    if (msg.info[i].taskId == mInviteFriendsInfo.LtInvitationTaskInfo[g].taskId)
                    {
                        mInviteFriendsInfo.LtInvitationTaskInfo[g].SetTaskInfo(msg.info[i]);
                        break;
                    }
                }
            }
            mInviteFriendsInfo.SortTaskList();
        }
        /// <summary>
        /// Updates only the daily box flag and leaves tasks and counts untouched.
        /// </summary>
        public void SetInviteData(message.SOpenInviteBoxRewardResultMsg10026 msg)
        {
            mInviteFriendsInfo.BisGetDailyReward = msg.state;
        }
        /// <summary>
        /// Rebuilds the amulet task list from scratch, so tasks absent from the message are
        /// dropped.
        /// </summary>
        public void SetGodAmuletData(message.SGodAmuletInfoMsg20020 msg)
        {
            if (mGodAmuletInfo == null)
                mGodAmuletInfo = new CGodAmuletInfo();
            mGodAmuletInfo.Progress = msg.progressNum;
            mGodAmuletInfo.BoxItemId = msg.boxItemId;
            mGodAmuletInfo.LtGodAmuletTaskInfos.Clear();
            for (int i = 0; i < msg.taskList.Count; i++)
            {
                CGodAmuletTaskInfo taskInfo = new CGodAmuletTaskInfo(msg.taskList[i].taskId);
                taskInfo.SetTaskInfo(msg.taskList[i]);
                mGodAmuletInfo.LtGodAmuletTaskInfos.Add(taskInfo);
            }
        }
        public void SetPreventCount(int count)
        {
            PreventPanelCount = count;
        }
        /// <summary>
        /// 9.15 冥界令
        /// </summary>
        public TombOrderInfo mTombOrderInfo;
        public TombOrderInfo mSuperTombOrderInfo;

        /// <summary>
        /// Each call replaces the whole object for the matching order type. A message with any
        /// other type value is ignored.
        /// </summary>
        public void SetTombOrderData(message.STombOrderDataMsg20060 msg20060)
        {
            if (msg20060.type == (int) TombOrderType.SuperTombOrder)
            {
                mSuperTombOrderInfo = new TombOrderInfo(msg20060);
            }
            else if(msg20060.type == (int)TombOrderType.TombOrder)
            {
                mTombOrderInfo = new TombOrderInfo(msg20060);
            }
        }

        public Dictionary<int, CMonthCardInfo> dic_monthcard;

        /// <summary>
        /// Returns the online time before this session plus the ticks elapsed since the last
        /// SetupWelfareState. For example, 60000 stored plus a tick delta of 5000 gives 65000.
        /// </summary>
        public int OnlineTime()
        {
            return CTools.TickCount() - gameTickTime + OnlineTimeInToday;
        }

        /// <summary>
        /// Sort comparer: unfinished items come before finished ones, and items in the same group
        /// order by ascending iId. For example, {3 done, 1 not, 0 not} sorts to 0, 1, 3.
        /// </summary>
        private int Com(CFundItem a, CFundItem b)
        {
            if (a.bDone && !b.bDone)
                return 1;
            else if (!a.bDone && b.bDone)
                return -1;
            return a.iId - b.iId;
        }
        /// <summary>
        /// Rebuilds the fund list. Entry 0 stands for the whole fund. One entry follows for each id
        /// listed in the pay-data record under a fixed key, and each is marked done when the
        /// server's fundList contains it.
        /// </summary>
        private void PraseFundData(message.FundInfo _info)
        {
            mGrowFund.bDayRewardState = _info.dayAwardState;
            mGrowFund.nFundState = _info.fundState;

            if (mGrowFund.lt_funddata == null)
                mGrowFund.lt_funddata = new List<CFundItem>();

            mGrowFund.lt_funddata.Clear();

            CFundItem o = new CFundItem();
            // The total entry counts as done only when the fund state equals 2. ChangeFundState
            // sets that same value.
            o.bDone = (mGrowFund.nFundState == 2);
            o.iId = 0;//总Id=0;
            mGrowFund.lt_funddata.Add(o);

            ThePayData _paydata;
            // If the pay-data record is missing or has no extern_ids, the list holds only the
            // total entry.
            if (AData<ThePayData>.Dict.TryGetValue(96000210, out _paydata))
            {
                if (_paydata.extern_ids != null)
                {
                    for (int i = 0; i < _paydata.extern_ids.Length; i++)
                    {
                        CFundItem _itemObj = new CFundItem();
                        _itemObj.iId = _paydata.extern_ids[i];
                        _itemObj.bDone = (_info.fundList == null) ? false : _info.fundList.Contains(_paydata.extern_ids[i]);

                        mGrowFund.lt_funddata.Add(_itemObj);
                    }
                }
            }
        }

        /// <summary>
        /// Type 0 only flags the daily reward and returns without re-sorting. Type 1 sets the fund
        /// state to 2 and marks entry 0. Any other type marks the entry whose iId equals _id.
        /// </summary>
        public void ChangeFundState(int _type, int _id)
        {
            if (_type == 0)//位置1可以领取状态置为true
            {
                mGrowFund.bDayRewardState = true;
                return;
            }
            else if (_type == 1)//总状态置为true
            {
                mGrowFund.nFundState = 2;
                // Redirects the search below to the total entry, whatever _id was passed.
                _id = 0;
            }

            for (int i = 0; i < mGrowFund.lt_funddata.Count; i++)
            {
                if (mGrowFund.lt_funddata[i].iId == _id)
                {
                    mGrowFund.lt_funddata[i].bDone = true;
                    break;
                }
            }

            // Re-sorting moves the newly finished entry behind the unfinished ones. If no entry
            // matched, the list is still re-sorted.
            mGrowFund.lt_funddata.Sort(Com);
        }
        public void SortFundData()
        {
            if (mGrowFund != null && mGrowFund.lt_funddata != null)
                mGrowFund.lt_funddata.Sort(Com);
        }


        /// <summary>
        /// 设置当日累计充值
        /// </summary>
        /// <param name="_msg"></param>
        public void SetUpDailyInfo(message.EveryDayRechargeInfo _msg)
        {
            mDailyBuy.str_Show_Url = _msg.url;
            mDailyBuy.bDayRewardState = _msg.everyDayBox;

            if (mDailyBuy.lt_state == null)
                mDailyBuy.lt_state = new List<CSingleDailyInfo>();
            mDailyBuy.lt_state.Clear();

            for (int i = 0; i < _msg.awardInfo.Count; i++)
            {
                CSingleDailyInfo info = new CSingleDailyInfo();
                info.nId = _msg.awardInfo[i].id;
                info.nState = _msg.awardInfo[i].state;
                info.CurCount = _msg.awardInfo[i].purchasableCount;
                info.AllCount = _msg.awardInfo[i].totalPurchase;
                List<message.GiftBag> items = _msg.awardInfo[i].giftBag;

                // Each award gets a fresh reward list of item id and count pairs taken from its
                // gift bags.
                info.lt_reward.Clear();
                for (int g = 0; g < items.Count; g++)
                {
                    // Overwritten for every gift, so the vip limit of the last gift wins. For
                    // example, gifts with limits 2 and 5 leave nVipLevel at 5.
                    info.nVipLevel = items[g].vipLimit;

                    IdAndIntValue _idvalue = new IdAndIntValue();
                    _idvalue.nID = items[g].itemId;
                    _idvalue.nValue = items[g].itemNum;
                    info.lt_reward.Add(_idvalue);
                }

                mDailyBuy.lt_state.Add(info);
            }
        }
    }

    public class BuyBackInfo
    {
        public int theAciveID = 0;
        public int theLeftCount = 0;
    }

    /// <summary>
    /// 9.15 冥界令
    /// </summary>
    public class TombOrderInfo
    {
        public long startTime;
        public long endTime;
        public int curLv;
        public int curExp;//当前经验值
        public int maxExp;//当前等级的最大经验
        public List<TombOrderLevel> infos;
        public Dictionary<int, TombOrderLevel> infosDic;
        public long weekEndTime;
        public int expMax;
        public List<TombOrderItem> shopInfos;
        public List<TombOrderTask> taskInfos;
        public List<TombOrderTotleTask> seasonTaskInfos;
        public bool weekRewardStatus;
        public List<TombOrderUpgradeRechargeInfo> upgradeRechargeInfos;
        public List<TombOrderLevelRechargeInfo> levelRechargeInfos;
        public bool isMaster;
        public int maxLv;
        public int curWeekExp;//当前周经验值
        public int des;
        public int Exp_limit;//每周经验上限
        public bool IsHaveDailyReward;
        public TombOrderType type;

        /// <summary>
        /// Order matters. Recharge strings are parsed first, then the levels are built and sorted,
        /// and maxExp is looked up afterwards. Shop items, tasks and season tasks are then added by
        /// their own constructors and sorted by their configured sort fields.
        /// </summary>
        public TombOrderInfo(message.STombOrderDataMsg20060 msg20060)
        {
            infos = new List<TombOrderLevel>();
            shopInfos = new List<TombOrderItem>();
            taskInfos = new List<TombOrderTask>();
            seasonTaskInfos = new List<TombOrderTotleTask>();
            infosDic = new Dictionary<int, TombOrderLevel>();
            upgradeRechargeInfos = new List<TombOrderUpgradeRechargeInfo>();
            levelRechargeInfos = new List<TombOrderLevelRechargeInfo>();

            startTime = msg20060.startTime;
            endTime = msg20060.endTime;
            curLv = msg20060.curLv;
            curExp = msg20060.curExp;
            weekEndTime = msg20060.weekEndTime;
            expMax = msg20060.expMax;
            // Only the value 1 counts as received. Any other value is false.
            weekRewardStatus = msg20060.weekRewardStatus == 1 ? true :false;
            isMaster = msg20060.isBuyMaster;
            maxLv = msg20060.maxLevel;
            curWeekExp = msg20060.curWeekExp;
            des = msg20060.des;
            Exp_limit = msg20060.expLimit;
            IsHaveDailyReward = msg20060.dailyReward;
            type = (TombOrderType) msg20060.type;

            SetTombOrderUpgradeRechargeInfo(msg20060.upgradeRecharge);
            SetTombOrderLevelRechargeInfo(msg20060.levelRecharge);

			for (int i = 0; i < msg20060.allLvIdList.Count; i++)
            {
                // The level constructor itself appends to infos, except for level 0. Every level,
                // including 0, goes into infosDic, and Dictionary.Add throws if two entries share
                // a level.
                var info = new TombOrderLevel(msg20060.allLvIdList[i], curLv, 
					infos, msg20060.commonList, msg20060.masterList);
                infosDic.Add(info.Data.Level, info);
            }
            // Sorts the levels in ascending order. For example, levels 3, 1, 2 become 1, 2, 3.
            infos.Sort((level, orderLevel) => level.Data.Level - orderLevel.Data.Level);
            TombOrderLevel lvInfo;
            // maxExp is the needed experience of the current level. It stays 0 when curLv has no
            // configured entry.
            if (infosDic.TryGetValue(curLv, out lvInfo))
            {
                maxExp = lvInfo.Data.Need_exp;
            }

            //商店
            for (int i = 0; i < msg20060.shopInfos.Count; i++)
            {
                // The constructor adds itself to shopInfos, so the created object needs no
                // assignment here.
                new TombOrderItem(msg20060.shopInfos[i], shopInfos);
            }
            shopInfos.Sort((item, orderItem) => item.Data.sort - orderItem.Data.sort);

            for (int i = 0; i < msg20060.taskInfos.Count; i++)
            {
                var info = new TombOrderTask(msg20060.taskInfos[i], taskInfos);
            }
            taskInfos.Sort((task, orderTask) => task.Data.Sort - orderTask.Data.Sort);

            for (int i = 0; i < msg20060.seasonTaskInfos.Count; i++)
            {
                new TombOrderTotleTask(msg20060.seasonTaskInfos[i], seasonTaskInfos);
            }
            seasonTaskInfos.Sort((task, totleTask) => task.Data.Sort - totleTask.Data.Sort);
        }

        /// <summary>
        /// Parses a semicolon-separated list of comma triples. For example, "101,30,18;102,60,30"
        /// yields two entries, the first with rechargeId 101, oriMoney "30" and money "18". An
        /// empty string yields none.
        /// </summary>
        private void SetTombOrderUpgradeRechargeInfo(string str)
        {
            var strArray = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in strArray)
            {
                var info = new TombOrderUpgradeRechargeInfo(s.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                upgradeRechargeInfos.Add(info);
            }
        }

        /// <summary>
        /// Same format as the upgrade string, but the field order differs: level, rechargeId,
        /// money. For example, "5,201,6" gives level 5, rechargeId 201 and money "6".
        /// </summary>
        private void SetTombOrderLevelRechargeInfo(string str)
        {
            var strArray = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in strArray)
            {
                var info = new TombOrderLevelRechargeInfo(s.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                levelRechargeInfos.Add(info);
            }
        }

        public void SetDailyRewardState(bool bIsHaveDailyReward)
        {
            IsHaveDailyReward = bIsHaveDailyReward;
        }

        public class TombOrderLevel
        {
            public TombOrderLevelNewInfo Data;
            public bool isUnLock; //是否解锁
            public bool normalStatus;    //普通奖励领取状态
            public bool masterStatus;   //大师奖励领取状态
            public List<ItemNeed> normalReward;//当前等级的普通奖励
            public List<ItemNeed> masterReward;//当前等级的大师奖励
            public List<int> specialIds;        //特殊显示的奖励
            public bool isSpecial;//是否是特殊显示

            public TombOrderLevel(message.AllLvIdList info, int curLv, List<TombOrderLevel> infos, List<int> commonList, List<int> masterList)
            {
                Data = new TombOrderLevelNewInfo(info);

                // A level counts as unlocked when it is at or below the player's current level.
                // For example, with curLv 4, levels 1 to 4 are unlocked.
                isUnLock = Data.Level <= curLv;
                isSpecial = (Data.Is_special == 1 ? true : false);

				// The claim flags are matched by the message entry's id, not by the level number.
				for (int i = 0; i < commonList.Count; i++)
				{
					if (commonList[i] == info.id)
					{
						normalStatus = true;
						break;
					}
				}

				for (int i = 0; i < masterList.Count; i++)
				{
					if (masterList[i] == info.id)
					{
						masterStatus = true;
					}
				}

                //普通奖励
                normalReward = new List<ItemNeed>();
                // The reward string is a comma list of id:count pairs. For example,
                // "1001:5,1002:1" gives two ItemNeed entries.
                var arr = Data.reward.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);  //奖励
                foreach (var s in arr)
                {
                    var strArray = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    var itemNeed = new ItemNeed(int.Parse(strArray[0]), int.Parse(strArray[1]));
                    normalReward.Add(itemNeed);
                }

                //大师奖励
                masterReward = new List<ItemNeed>();
                var arrExtra = Data.Extra_reward.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);  //奖励
                foreach (var s in arrExtra)
                {
                    var strArray = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    var itemNeed = new ItemNeed(int.Parse(strArray[0]), int.Parse(strArray[1]));
                    masterReward.Add(itemNeed);
                }

                
                specialIds = new List<int>();
                {
                    string[] strArray = Data.Special_item.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        specialIds.Add(int.Parse(strArray[i]));
                    }
                    // Level 0 is kept out of the ordered list, but the caller still records it in
                    // infosDic.
                    if (Data.Level != 0)
                    {
                        infos.Add(this);
                    }
                }
            }
        }

        public class TombOrderItem
        {
            public TombOrderExchangeNewInfo Data;
            public int num;
            public ItemNeed itemNeed;

            public TombOrderItem(message.TombOrderItemInfo info, List<TombOrderItem> shopInfos)
            {
                Data = new TombOrderExchangeNewInfo(info);
                num = info.itemNum;

                // Splits on both ',' and ':', so "1001:3" becomes ItemNeed(1001, 3). Only the
                // first pair in the string is used.
                var strArray = Data.Item.Split(",:".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);  //奖励
                itemNeed = new ItemNeed(int.Parse(strArray[0]), int.Parse(strArray[1]));

                shopInfos.Add(this);
            }
        }

        public class TombOrderTask
        {
            public TombOrderTaskNewInfo Data;
            public int finishNum;
            public bool isFinish;

            /// <summary>
            /// Copies the progress values, then adds itself to the caller's list. The owner sorts
            /// that list afterwards.
            /// </summary>
            public TombOrderTask(message.TombOrderTaskInfo info,List<TombOrderTask> taskInfos)
            {
                Data = new TombOrderTaskNewInfo(info);
                finishNum = info.finishNum;
                isFinish = info.isFinish;

                taskInfos.Add(this);
            }
        }

        public class TombOrderTotleTask
        {
            public TombOrderTotleNewInfo Data;
            public int finishNum;
            public bool isFinish;

            /// <summary>
            /// Same pattern as TombOrderTask, but it wraps season task data and adds itself to the
            /// season list.
            /// </summary>
            public TombOrderTotleTask(message.TombOrderTaskInfo info, List<TombOrderTotleTask> seasonTaskInfos)
            {
                Data = new TombOrderTotleNewInfo(info);
                finishNum = info.finishNum;
                isFinish = info.isFinish;

                seasonTaskInfos.Add(this);
            }
        }

        public class TombOrderUpgradeRechargeInfo
        {
            public int rechargeId;
            public string oriMoney;
            public string money;

            public TombOrderUpgradeRechargeInfo(string[] infos)
            {
                // With fewer than three parts, the fields keep their defaults: 0 for rechargeId
                // and null for both money strings.
                if (infos.Length >= 3)
                {
                    rechargeId = int.Parse(infos[0]);
                    oriMoney = infos[1];
                    money = infos[2];
                }
            }
        }

        public class TombOrderLevelRechargeInfo
        {
            public int rechargeId;
            public string money;
            public int level;
            public TombOrderLevelRechargeInfo(string[] infos)
            {
                // With fewer than three parts, level and rechargeId stay 0 and money stays null.
                if (infos.Length >= 3)
                {
                    level = int.Parse(infos[0]);
                    rechargeId = int.Parse(infos[1]);
                    money = infos[2];
                }
            }
        }
    }
}
