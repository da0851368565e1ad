/*
 * Builds the data behind the welfare window: sign-in days, monthly cumulative sign rewards, level,
 * online, dungeon and eight-day gift lists, and the retroactive sign-in flow. Open registers every
 * prefab the window and its sub-panels need, subscribes to the welfare-state and
 * dungeon-difficulty events, picks the starting tab and only then calls the base Open; Close
 * removes the same handlers. The list getters read static config tables through LiteExtra.AData
 * and combine them with the server-side WelfareState held by LogicWelfare to give each entry a
 * receive state. Each getter clears and refills one cached list field and returns that same
 * instance, so a reference from an earlier call changes on the next call. Claims and sign-ins are
 * sent through LogicWelfare or straight through ATPackage, and the refreshed state comes back
 * through SignInDetails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using message;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 福利系统逻辑层
    /// </summary>
    public class UiWelfareLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Every path below is registered in Open, the window itself as EUi and the rest as EPanel,
        /// so a new sub-panel prefab has to be added both here and in Open before the window can
        /// use it.
        /// </summary>
        public const string strUiPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/ui_Welfare_WelfareMainWindow.prefab";                                                                                               //福利系统界面路径
        public const string strUiOnlineGiftBag = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_giftbaglistModel.prefab";                                                                               //在线礼包
        public const string strUiSignItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_signlistModel.prefab";                                                                                          //签到日期ITEM的解析路径
        public const string strUiMonthSignItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_progressbarThumb.prefab";                                                                              //本月累积签到的ITEM解析路径
        public const string const_strCommonItemPathUi = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";                                                                                 //ITEM路径

        public const string str_BuyBackItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_RewardBacklistModel.prefab";                                                                    //购买回馈的ITEM
        public const string str_MonthCardPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_MonthCard.prefab";                                                                                    //月卡的路径
        public const string str_GrowFundPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_GrowthFund.prefab";                                                                                    //成长基金路径
        public const string str_GrowFundItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_GrowthFundlistModel.prefab";                                                                     //成长基金ITEM

        public const string str_DailyBuyPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_DailyGift.prefab";                                                                                    //每日限购的路径
        public const string str_ExchangePath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_exchange.prefab";                                                                                   //兑换码的路径
        public const string str_DownloadPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_Download.prefab";                                                                                   //下载相关ACTIVITY路径
        public const string STR_ITEM_PATH = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";                                                                                                 //ITEM路径

        public const string str_GrowthMonthCard = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_GrowthMonthCard.prefab";
        public const string str_GrowthMonthCard_Item = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_GrowthMonthCardModel.prefab";

        public const string str_TombOrderPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvertedBucket.prefab";//墓王令的路径
        public const string str_TombOrderLevelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvertedBucketLlistModel.prefab";//墓王令列表路径
        public const string str_TombOrderTaskPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_TasklistModel.prefab";//墓王令任务列表
        public const string str_TombOrderShopPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_ExchangeitemModel.prefab";//墓王令商店列表
        public const string str_SuperTombOrderPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_SuperInvertedBucket.prefab";//超级墓王令

        public const string str_InviteFriendPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvitationCode.prefab";//邀请好友的路径
        public const string str_InviteFriendTaskItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvitationCodeLlistModel.prefab";//邀请好友任务列表

        public const string str_GodAmuletPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_Box.prefab";//海盗挖宝的路径
        public const string str_GodAmuletTaskItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_BoxModel.prefab";//海盗挖宝任务列表

        /// <summary>
        /// Module passed in through the constructor; every method reaches the welfare, item, team,
        /// instance and role data through it.
        /// </summary>
        private CMoudlePlay    m_iMoudlePlay;                                    //moudle play
        /// <summary>
        /// Keeps its value after Close, so an Open with no parameters reuses the tab from the last
        /// time the window was shown unless the value is still None.
        /// </summary>
        private E_WelfareEnmu  m_eCurrentType;                                   //当前福利系统界面的打开状态
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// 福利刷新委托
        /// </summary>
        public delegate void DelegateWelfareStateInfoChange(WelfareStateInfo welfareInfo);

        /// <summary>
        /// Raised by SignInDetails each time LogicWelfare reports a new WelfareStateInfo; views
        /// subscribe here rather than to LogicWelfare directly.
        /// </summary>
        public DelegateWelfareStateInfoChange EventWelfareStateInfoChange = null;   //福利刷新委托事件

        /// <summary>
        /// 签到的日期
        /// </summary>
       private List<SignDayInfo> _allSignDayList;
        /// <summary>
        /// 月累积签到的奖品
        /// </summary>
        private List<MonthCumulativeSignInfo> _allMonthSignAward;

        /// <summary>
        /// 等級礼包列表
        /// </summary>
        private List<GiftBagInfo> _levelGiftBagList;
        /// <summary>
        /// Holds received level gifts while the table is scanned so they can be appended after the
        /// unreceived ones.
        /// </summary>
        private List<GiftBagInfo> _receiveLevelGiftBagList;
        /// <summary>
        /// 在线礼包
        /// </summary>       
        private List<GiftBagInfo> _onlineGiftBagList;
        /// <summary>
        /// Holds received online gifts while the table is scanned; they are moved to the end of the
        /// returned list.
        /// </summary>
        private List<GiftBagInfo> _receiveOnlineGiftBagList;

        /// <summary>
        /// 地下城礼包
        /// </summary>       
        private List<InstanceGiftBagInfo> _InstanceGiftBagList;
        /// <summary>
        /// Received dungeon gifts; they end up last in the combined list.
        /// </summary>
        private List<InstanceGiftBagInfo> _receiveInstanceGiftBagList;
        /// <summary>
        /// Dungeon gifts the server marks as claimable; they come first in the combined list.
        /// </summary>
        private List<InstanceGiftBagInfo> _canReceiveInstanceGiftList;
        /// <summary>
        /// Combined list returned by GetInstanceGiftInfos, in the order claimable, then the rest,
        /// then received.
        /// </summary>
        private List<GiftBagInfo> _instanceBagSortList;

        /// <summary>
        /// Reused result list for GetEightDayWelfInfos.
        /// </summary>
        private List<EightDayWelfInfo> _eightDayWelfInfosList;

        /// <summary>
        /// 成长月卡 弹窗 界面逻辑
        /// </summary>
        private UIWelfareGrowthMonthCard_BuyPopupLogic m_growthMonthCardPopupLogic;

        /// <summary>
        /// logic initialize.
        /// The constructor.
        /// </summary>
        public UiWelfareLogic(CMoudlePlay _iMoudle)
        {
            // The module has to be set before Open, because Open subscribes to events on its
            // LogicWelfare and InstanceLogic.
            m_iMoudlePlay = _iMoudle;
        }      

        /// <summary>
        /// Tab the window opens on; Open can overwrite it from Paras or from the default choice.
        /// </summary>
        public E_WelfareEnmu CurrType
        {
            get { return m_eCurrentType; }
            set { m_eCurrentType = value; }
        }

        /// <summary>
        /// 打开界面的接口默认的资源加载完成
        /// </summary>
        public override void Open()
        {
            // Every resource is registered before base.Open at the end of this method, which
            // presumably loads what was added.
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(strUiOnlineGiftBag, TUiResourceType.EPanel, false);
            AddNeedResources(strUiSignItem, TUiResourceType.EPanel, false);
            AddNeedResources(strUiMonthSignItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel, false);
            AddNeedResources(str_BuyBackItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_MonthCardPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_GrowFundPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_GrowFundItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_DailyBuyPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_ExchangePath, TUiResourceType.EPanel, false);
            AddNeedResources(str_DownloadPath, TUiResourceType.EPanel, false);
            AddNeedResources(STR_ITEM_PATH, TUiResourceType.EPanel, false);
            //成长月卡
            AddNeedResources(str_GrowthMonthCard, TUiResourceType.EPanel, false);
            AddNeedResources(str_GrowthMonthCard_Item, TUiResourceType.EPanel, false);
            //墓王令
            AddNeedResources(str_TombOrderPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_TombOrderLevelPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_TombOrderTaskPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_TombOrderShopPath, TUiResourceType.EPanel, false);
            //超级墓王令
            AddNeedResources(str_SuperTombOrderPath, TUiResourceType.EPanel, false);
            //邀请好友
            AddNeedResources(str_InviteFriendPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_InviteFriendTaskItemPath, TUiResourceType.EPanel, false);
            //海盗挖宝
            AddNeedResources(str_GodAmuletPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_GodAmuletTaskItemPath, TUiResourceType.EPanel, false);
            // These two subscriptions are undone in Close; without that pairing each later Open
            // would add another handler and events would fire more than once.
            MoudlePlay.LogicWelfare.EventWelfareStateInfo += SignInDetails;
            MoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo += OpenInstanceDifficultSelect;
            // The first parameter, when given, chooses the tab; it has to be a boxed int, because
            // the unboxing cast throws InvalidCastException for any other boxed type.
            if (Paras != null && Paras.Length > 0)
            {
                m_eCurrentType = (E_WelfareEnmu)(int)Paras[0];
            }

            /* 游戏刚进入界面 默认时间表 优先显示 */
            if (m_eCurrentType == E_WelfareEnmu.None)
            {
                /* 如果是否显示七日礼包 */
                if (IsShowEightDayGiftToggle())
                {
                    // With no tab chosen, the eight-day tab wins while IsShowEightDayGiftToggle is
                    // true, and the sign-in tab is used otherwise.
                    m_eCurrentType = E_WelfareEnmu.EightDayWelfare;
                }
                else
                {
                    m_eCurrentType = E_WelfareEnmu.SignIn;
                }
            }

            // Runs last, so the resource list and the chosen tab are both ready when the base
            // class opens the window.
            base.Open();
        }

        /// <summary>
        /// Decides whether the eight-day tab is shown: the UI open-state check must pass and the
        /// welfare state with its received-id list must exist.
        /// </summary>
        public bool IsShowEightDayGiftToggle()
        {
            if (!m_iMoudlePlay.CheckUiOpenState(79000082))
            {
                return false;
            }
            if (m_iMoudlePlay.LogicWelfare == null || m_iMoudlePlay.LogicWelfare.WelfareState == null || m_iMoudlePlay.LogicWelfare.WelfareState.ReceivedEightDayAwardIds == null)
            {
                return false;
            }
            // The number of days is the entry count of the eight-day config table rather than a
            // fixed value.
            int dayCount = LiteExtra.AData<WelfareEightDayData>.Dict.Count;
            // The tab is hidden only once every day is claimed and the player is past the last
            // day. Example: with 8 table entries, 8 received ids and RegisterDays 9 it hides; with
            // RegisterDays 8 it still shows.
            if (m_iMoudlePlay.LogicWelfare.WelfareState.ReceivedEightDayAwardIds.Count == dayCount && m_iMoudlePlay.LogicWelfare.WelfareState.RegisterDays >= dayCount + 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Online gift tab visibility depends only on the module's UI open-state check, and it is
        /// false when there is no module.
        /// </summary>
        public bool IsShowOnLineGiftToggle()
        {
            if (m_iMoudlePlay == null)
            {
                return false;
            }

            return m_iMoudlePlay.CheckUiOpenState(79000081);
        }

        /// <summary>
        /// 关闭界面，注销福利系统的事件
        /// </summary>
        public override void Close()
        {
            // Removes the handlers added in Open so the closed window no longer reacts to
            // welfare-state or difficulty refreshes.
            if (null != m_iMoudlePlay.LogicWelfare)
            {
                m_iMoudlePlay.LogicWelfare.EventWelfareStateInfo -= SignInDetails;
            }
            m_iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= OpenInstanceDifficultSelect;

            // Clears the growth month card list held by LogicWelfare each time the window closes.
            m_iMoudlePlay.LogicWelfare.ClearGrowthMonthCardList();

            base.Close();
        }
        /// <summary>
        /// 发送获得签到信息(签到，礼包)
        /// </summary>
        public void RequestWelfareInfo()
        {
            // Only sends the request; the answer reaches the UI later through the
            // EventWelfareStateInfo handler SignInDetails.
            m_iMoudlePlay.LogicWelfare.SendGetWelfareStateMsg();
        }
        /// <summary>
        /// 通知福利系统的(签到，礼包)信息
        /// </summary>
        public void SignInDetails(WelfareStateInfo welfareInfo)
        {
            // Passes LogicWelfare's state update on to this window's own subscribers, and does
            // nothing when there are none.
            if (null != EventWelfareStateInfoChange)
            {
                EventWelfareStateInfoChange(welfareInfo);
            }
        }
        /// <summary>
        /// 每日签到的日期列表
        /// </summary>
        public List<SignDayInfo> SignDayDetails()
        {
            // Builds one entry for each day in the sign-day config, with a state worked out from
            // the current month's sign count.
            if (null == _allSignDayList)
            {
                _allSignDayList = new List<SignDayInfo>();
            }
            _allSignDayList.Clear();
            // The config is read before the state check, and the method returns null instead of a
            // list when WelfareState is missing, so callers must check for null.
            WelfareSignDayData signDayData = m_iMoudlePlay.LogicWelfare.GetSignDayDetails();
            if (m_iMoudlePlay.LogicWelfare.WelfareState == null) { return null; }
            for (int i = 0; i < signDayData.Awards.Length; i++)
            {
                // Days with an index below CurrentMonthSignDays are already signed. Example: with
                // 3 days signed, indexes 0 to 2 are IsReceive and index 3 is the next one to sign.
                bool isSigned = (i < m_iMoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays);
                E_SignState sign = E_SignState.None;
                if (isSigned == true)
                {
                    sign = E_SignState.IsReceive;
                }
                else
                {
                    // Only the first unsigned day can take an action; every later day stays None.
                    if (i == m_iMoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays)
                    {
                        // If nothing was signed today, the next day is a normal sign.
                        bool isToday = m_iMoudlePlay.LogicWelfare.WelfareState.ReceiveInToday;
                        if (!isToday)
                            sign = E_SignState.NormalSign;
                        else
                        {
                            // After today's sign, the next day is offered as retroactive only
                            // while the day of the month is ahead of the sign count. Example: day
                            // 5 with 3 signed gives Retroactive, day 3 with 3 signed leaves None.
                            if (m_iMoudlePlay.LogicWelfare.TodayOfMonth() > m_iMoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays)
                            {
                                sign = E_SignState.Retroactive;
                            }
                        }
                    }
                }

                // Each entry keeps its config award row with the day id and state, so the view can
                // show the reward without another lookup.
                SignDayInfo _signDayInfo = new SignDayInfo(signDayData.Awards[i].dayId, sign, signDayData.Awards[i]);
                _allSignDayList.Add(_signDayInfo);
            }
            return _allSignDayList;
        }
        /// <summary>
        /// 每日签到
        /// </summary>
        public void WelfareSignIn(E_SignState state, int id)
        {
            // A normal sign is sent straight away; any state other than NormalSign or Retroactive
            // does nothing.
            if (state == E_SignState.NormalSign)
            {
                m_iMoudlePlay.LogicWelfare.SendReceiveWelfareAward(E_SignEnum.SignIn, id);
            }
            else if (state == E_SignState.Retroactive)
            {
                // With no replenish times left, a notice is shown and the request is never sent.
                if (m_iMoudlePlay.LogicWelfare.WelfareState.HasReplenishTimes <= 0)
                {
                    // The VIP privilege prompt is either "0" or two comma-separated integers that
                    // are formatted into text 90100028, for example "3,5" gives the values 3 and
                    // 5.
                    string str = CTools.GetVipPrivilege().retroactive_prompt;
                    if (str == "0")
                    {
                        m_iMoudlePlay.ShowNotice(90100029, 0);
                        return;
                    }
                    try
                    {
                        // Empty entries are dropped, so a value like "3,,5" still gives two parts.
                        string[] strings = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Any other number of parts falls back to the same notice as the "0" case.
                        if (strings.Length == 2)
                        {
                            m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90100028, int.Parse(strings[0]), int.Parse(strings[1])), 0, true, false);
                        }
                        else
                        {
                            m_iMoudlePlay.ShowNotice(90100029, 0);
                        }
                    }
                    catch (Exception)
                    {
                        // int.Parse throws on parts that are not numbers, and such a value also
                        // ends in the fallback notice.
                        m_iMoudlePlay.ShowNotice(90100029, 0);
                    }
                    return;
                }
                // A replenish that costs 0 is sent with no confirmation box.
                if (ReplenishNeedMoney() == 0)
                {
                    m_iMoudlePlay.LogicWelfare.SendReceiveWelfareAward(E_SignEnum.SignIn, id);
                    return;
                }
                // The confirm callback runs EnterSign, which checks the balance again when the
                // button is pressed rather than when the box opens.
                UiMessageBoxMoneyWithItemLogic.DelegateBtnCallback btnCallbackSure = delegate ()
                {
                    EnterSign(id);
                    return;
                };
                UiMessageBoxMoneyWithItemLogic _uiMessageBox = new UiMessageBoxMoneyWithItemLogic();
                UiMessageBoxMoneyWithItemLogic.BtnDesc btnDescCancle = new UiMessageBoxMoneyWithItemLogic.BtnDesc(90090047, null);
                UiMessageBoxMoneyWithItemLogic.BtnDesc btnDescSure = new UiMessageBoxMoneyWithItemLogic.BtnDesc(90090046, btnCallbackSure);
                // The box shows the price from ReplenishNeedMoney for currency item 50000002, the
                // same item EnterSign counts.
                UiMessageBoxMoneyWithItemLogic.MoneyDesc moneyDesc = new UiMessageBoxMoneyWithItemLogic.MoneyDesc(50000002, ReplenishNeedMoney(), 0, 90100026);
                string _textMsg = CTools.GetTextByStrID(90100027);
                // Cancel has no callback, so closing the box sends nothing.
                _uiMessageBox.OpenItemOpen(90100025, _textMsg, moneyDesc, btnDescCancle, btnDescSure);
                return;
            }
        }

        /// <summary>
        /// 补签
        /// </summary>
        void EnterSign(int id)
        {

            // Counts the currency item including bound copies, since true is passed for that
            // argument.
            int ownCoin = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002, true);
            int limitcoin = ReplenishNeedMoney();
            // If the player has too little, a notice is shown and the exchange-or-recharge flow
            // opens with the missing-price amount as the target, and the sign is not sent.
            if (ownCoin < limitcoin)
            {
                m_iMoudlePlay.ShowNotice(90090214, 0);
                CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, limitcoin, false);
                return;
            }
            else
            {
                m_iMoudlePlay.LogicWelfare.SendReceiveWelfareAward(E_SignEnum.SignIn, id);
            }
        }


        /// <summary>
        /// 获取补签金额
        /// </summary>
        int ReplenishNeedMoney()
        {
            // Finds the price for the next replenish, the tier whose SupplementNum equals
            // ReplenishTimes plus one. Example: after 2 replenishes the tier with SupplementNum 3
            // is used.
            SupplementPrice[] price = m_iMoudlePlay.LogicWelfare.GetSignMonthDetails().add_price;
            for (int i = 0; i < price.Length; i++)
            {
                if (price[i].SupplementNum == m_iMoudlePlay.LogicWelfare.WelfareState.ReplenishTimes + 1)
                {
                    return price[i].ConsumeNum;
                }
            }
            // When no tier matches, -1 is returned; callers only special-case 0.
            return -1;
        }
        /// <summary>
        /// 可提升VIP等级
        /// </summary>
        SupplementPrice CanUpgradeVipLevel(int vipLevel)
        {
            // Returns the first price tier, in config order, whose VipLevel is above the given
            // level, or null when none is.
            SupplementPrice[] price = m_iMoudlePlay.LogicWelfare.GetSignMonthDetails().add_price;
            for (int i = 0; i < price.Length; i++)
            {
                if (vipLevel < price[i].VipLevel)
                {
                    return price[i];
                }
            }
            return null;
        }
        /// <summary>
        /// 领取月累积签到
        /// </summary>
        public List<MonthCumulativeSignInfo> MonthCumulativeSign()
        {
            // Builds the monthly cumulative rewards; each entry is received, claimable or None.
            if (null == _allMonthSignAward)
            {
                _allMonthSignAward = new List<MonthCumulativeSignInfo>();
            }
            _allMonthSignAward.Clear();
            WelfareSignMonthData monthData = m_iMoudlePlay.LogicWelfare.GetSignMonthDetails();
            for (int i = 0; i < monthData.month_award.Length; i++)
            {
                E_ReceiveState state = E_ReceiveState.None;
                // A reward counts as received when its SignDays value is in ReceivedMonthAward, so
                // the list keys rewards by day count and not by a separate id.
                if (m_iMoudlePlay.LogicWelfare.WelfareState.ReceivedMonthAward.Contains(monthData.month_award[i].SignDays))
                {
                    state = E_ReceiveState.IsReceived;
                }
                else
                {
                    // An unreceived reward is claimable once this month's sign count reaches its
                    // SignDays. Example: 7 days signed makes the 5 and 7 day rewards claimable but
                    // not the 10 day one.
                    if (m_iMoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays >= monthData.month_award[i].SignDays)
                    {
                        state = E_ReceiveState.CanReceive;
                    }
                }
                MonthCumulativeSignInfo _info = new MonthCumulativeSignInfo(state, monthData.month_award[i]);
                _allMonthSignAward.Add(_info);
            }
            return _allMonthSignAward;
        }
        /// <summary>
        /// 礼包的排序方式
        /// </summary>
        public int GiftBagSortCmp(GiftBagInfo a, GiftBagInfo b)
        {
            // Sorts by SortStatus ascending and breaks ties by Id ascending, using the difference
            // of the two Ids.
            if (a.SortStatus < b.SortStatus)
                return -1;
            if (a.SortStatus > b.SortStatus)
                return 1;
            return (a.Id - b.Id);
        }
        /// <summary>
        /// 等級奖励(该级奖励)
        /// </summary>
        public List<GiftBagInfo> GetLevelGiftBagInfos()
        {
            // Returns level gifts with every unreceived gift first in table order, followed by the
            // received ones.
            if (null == _levelGiftBagList)
            {
                _levelGiftBagList = new List<GiftBagInfo>();
            }
            if (null == _receiveLevelGiftBagList)
            {
                _receiveLevelGiftBagList = new List<GiftBagInfo>();
            }
            _levelGiftBagList.Clear();
            _receiveLevelGiftBagList.Clear();
            // An empty table returns an empty list without reading WelfareState.
            if (LiteExtra.AData<WelfareLevelGiftBagData>.Dict.Count > 0)
            {
                var enumerator = LiteExtra.AData<WelfareLevelGiftBagData>.Dict.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (null != enumerator.Current.Value)
                    {
                        E_ReceiveState state = E_ReceiveState.None;
                        // The gift id doubles as the required level, so it is checked against
                        // ReceivedLevelAward and then compared with the role level.
                        if (m_iMoudlePlay.LogicWelfare.WelfareState.ReceivedLevelAward.Contains(enumerator.Current.Value.iId))
                        {
                            state = E_ReceiveState.IsReceived;
                        }
                        else
                        {
                            if (m_iMoudlePlay.RoleInfo.RoleLevel >= enumerator.Current.Value.iId)
                            {
                                state = E_ReceiveState.CanReceive;
                            }
                            else
                            {
                                // Ids above 1000000 stand for peak levels: the part above 1000000
                                // is compared with RolePeakLevel. Example: id 1000050 becomes
                                // claimable at peak level 50.
                                if (enumerator.Current.Value.iId > 1000000) // 巅峰等级
                                {
                                    if (m_iMoudlePlay.RoleInfo.RolePeakLevel >= enumerator.Current.Value.iId - 1000000)
                                    {
                                        state = E_ReceiveState.CanReceive;
                                    }
                                }
                            }
                        }
                        GiftBagInfo info = new GiftBagInfo(E_SignEnum.LevelAward, enumerator.Current.Value.iId, state);
                        // Received gifts are held back so they can be appended after the
                        // unreceived ones.
                        if (info.ReceiveState == E_ReceiveState.IsReceived)
                        {
                            _receiveLevelGiftBagList.Add(info);
                        }
                        else
                        {
                            _levelGiftBagList.Add(info);
                        }
                    }
                }
            }
            // Appends received gifts at the end and returns the cached list, which the next call
            // clears.
            int ii = _receiveLevelGiftBagList.Count;
            for (int j = 0; j < ii; j++)
            {
                _levelGiftBagList.Add(_receiveLevelGiftBagList[j]);
            }
            return _levelGiftBagList;
        }
        /// <summary>
        /// 在线礼包
        /// </summary>
        public List<GiftBagInfo> GetOnlineGiftBagInfos()
        {
            // Works like the level gift list, but the claim condition is accumulated online time.
            if (null == _onlineGiftBagList)
            {
                _onlineGiftBagList = new List<GiftBagInfo>();
            }
            if (null == _receiveOnlineGiftBagList)
            {
                _receiveOnlineGiftBagList = new List<GiftBagInfo>();
            }
            _onlineGiftBagList.Clear();
            _receiveOnlineGiftBagList.Clear();
            if (LiteExtra.AData<WelfareOnlineGiftBagData>.Dict.Count > 0)
            {
                var enumerator = LiteExtra.AData<WelfareOnlineGiftBagData>.Dict.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (null != enumerator.Current.Value)
                    {
                        E_ReceiveState state = E_ReceiveState.None;
                        if (m_iMoudlePlay.LogicWelfare.WelfareState.ReceivedOnlineAward.Contains(enumerator.Current.Value.iId))
                        {
                            state = E_ReceiveState.IsReceived;
                        }
                        else
                        {
                            // The threshold is the gift id multiplied by 1000 and compared with
                            // OnlineTime(). Example: id 300 needs OnlineTime() of at least 300000.
                            if (m_iMoudlePlay.LogicWelfare.WelfareState.OnlineTime() >= enumerator.Current.Value.iId * 1000)
                            {
                                state = E_ReceiveState.CanReceive;
                            }
                        }
                        GiftBagInfo info = new GiftBagInfo(E_SignEnum.OnLineAward, enumerator.Current.Value.iId, state);
                        if (info.ReceiveState == E_ReceiveState.IsReceived)
                        {
                            _receiveOnlineGiftBagList.Add(info);
                        }
                        else
                        {
                            _onlineGiftBagList.Add(info);
                        }
                    }
                }
            }
            // Received online gifts go to the end, and the cached list is returned.
            int ii = _receiveOnlineGiftBagList.Count;
            for (int j = 0; j < ii; j++)
            {
                _onlineGiftBagList.Add(_receiveOnlineGiftBagList[j]);
            }
            return _onlineGiftBagList;
        }
        /// <summary>
        /// 获取地下城礼包列表
        /// </summary>
        public List<GiftBagInfo> GetInstanceGiftInfos()
        {
            // Sorts dungeon gifts into three buckets using the per-id states sent by the server in
            // WelfareState.InstanceWelf.
            if (null == _InstanceGiftBagList)
            {
                _InstanceGiftBagList = new List<InstanceGiftBagInfo>();
            }
            if (null == _receiveInstanceGiftBagList)
            {
                _receiveInstanceGiftBagList = new List<InstanceGiftBagInfo>();
            }
            if (null == _canReceiveInstanceGiftList)
            {
                _canReceiveInstanceGiftList = new List<InstanceGiftBagInfo>();
            }
            if (null == _instanceBagSortList)
            {
                _instanceBagSortList = new List<GiftBagInfo>();
            }
            _InstanceGiftBagList.Clear();
            _receiveInstanceGiftBagList.Clear();
            _canReceiveInstanceGiftList.Clear();
            _instanceBagSortList.Clear();
            if (LiteExtra.AData<WelfareInstanceGiftBagData>.Dict.Count > 0)
            {
                var enumerator = LiteExtra.AData<WelfareInstanceGiftBagData>.Dict.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (null != enumerator.Current.Value)
                    {
                        bool isAdd = false;
                        E_ReceiveState state = E_ReceiveState.None;
                        // A gift with no entry in InstanceWelf, or with a state other than
                        // IsReceived or CanReceive, goes into the general bucket with that state,
                        // None when there is no entry.
                        List<InstanceWelfInfo> infos = m_iMoudlePlay.LogicWelfare.WelfareState.InstanceWelf;
                        for (int i = 0; i < infos.Count; ++i)
                        {
                            if (infos[i].m_nId == enumerator.Current.Value.iId)
                            {
                                state = infos[i].m_EReceiveState;
                                if (state == E_ReceiveState.IsReceived)
                                {
                                    InstanceGiftBagInfo info = new InstanceGiftBagInfo(E_SignEnum.InstanceAward, enumerator.Current.Value.iId, state, enumerator.Current.Value.nInstanceGroupId);
                                    info.AwardDescId = enumerator.Current.Value.nTxt;
                                    _receiveInstanceGiftBagList.Add(info);
                                    // Each bucket is sorted again after every insert, so it stays
                                    // ordered by InstanceGiftSort throughout the scan.
                                    _receiveInstanceGiftBagList.Sort(InstanceGiftSort);
                                    isAdd = true;
                                }
                                else
                                {
                                    if (state == E_ReceiveState.CanReceive)
                                    {
                                        InstanceGiftBagInfo info = new InstanceGiftBagInfo(E_SignEnum.InstanceAward, enumerator.Current.Value.iId, state, enumerator.Current.Value.nInstanceGroupId);
                                        info.AwardDescId = enumerator.Current.Value.nTxt;
                                        _canReceiveInstanceGiftList.Add(info);
                                        _canReceiveInstanceGiftList.Sort(InstanceGiftSort);
                                        isAdd = true;
                                    }
                                }

                                // Only the first InstanceWelf entry with a matching id is used.
                                break;
                            }
                        }

                        // isAdd is false when the gift was placed in neither the received nor the
                        // claimable bucket.
                        if (!isAdd)
                        {
                            InstanceGiftBagInfo info = new InstanceGiftBagInfo(E_SignEnum.InstanceAward, enumerator.Current.Value.iId, state, enumerator.Current.Value.nInstanceGroupId);
                            info.AwardDescId = enumerator.Current.Value.nTxt;
                            _InstanceGiftBagList.Add(info);
                            _InstanceGiftBagList.Sort(InstanceGiftSort);
                        }
                    }
                }
            }
            // The three buckets are concatenated: claimable, then the rest, then received.
            for (int i = 0; i < _canReceiveInstanceGiftList.Count; ++i)
            {
                _instanceBagSortList.Add(_canReceiveInstanceGiftList[i]);
            }

            for (int i = 0; i < _InstanceGiftBagList.Count; ++i)
            {
                _instanceBagSortList.Add(_InstanceGiftBagList[i]);
            }

            for (int i = 0; i < _receiveInstanceGiftBagList.Count; ++i)
            {
                _instanceBagSortList.Add(_receiveInstanceGiftBagList[i]);
            }
            return _instanceBagSortList;
        }

        /// <summary>
        /// Orders by the dungeon group's open_level and then by Id; a null on either side compares
        /// equal.
        /// </summary>
        private int InstanceGiftSort(InstanceGiftBagInfo a, InstanceGiftBagInfo b)
        {
            if (null == a || null == b)
                return 0;

            int openLevelCompare = a.InstanceGroupDataDetail.open_level.CompareTo(b.InstanceGroupDataDetail.open_level);
            if (openLevelCompare == 0)
            {
                return a.Id.CompareTo(b.Id);
            }
            return openLevelCompare;
        }

        /// <summary>
        /// 向地下城刷新难度
        /// </summary>
        public void RequestInstanceDifficultInfo(int nInstanceGroupID)
        {
            // Team members who are not the leader get a notice and no request is sent; solo
            // players and leaders send it.
            if (m_iMoudlePlay.TeamLogic.InTeam() && !m_iMoudlePlay.TeamLogic.SelfIsLeader())
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90091307), 0, true, false);
                return;
            }
            // The reply comes back through EventRefreshMatchDifficultyInfo, which Open routes to
            // OpenInstanceDifficultSelect.
            m_iMoudlePlay.InstanceLogic.SendInstanceGroupMatchDifficultyMsg(nInstanceGroupID);
        }

        /// <summary>
        /// 打开难度选择面板
        /// </summary>
        public void OpenInstanceDifficultSelect(int nInstanceGroupID)
        {
            // Handler for the difficulty reply; it opens the dungeon info panel for the group id
            // it receives.
            if (null != m_iMoudlePlay)
            {
                m_iMoudlePlay.UIInstanceInfo.OpenWithInstanceId(nInstanceGroupID);
            }
        }

        /// <summary>
        /// Builds one entry for each eight-day table row, keyed by the table key, which acts as the
        /// day number.
        /// </summary>
        public List<EightDayWelfInfo> GetEightDayWelfInfos()
        {
            if (_eightDayWelfInfosList == null)
            {
                _eightDayWelfInfosList = new List<EightDayWelfInfo>();
            }

            _eightDayWelfInfosList.Clear();
            // Without welfare state an empty list is returned rather than null, unlike
            // SignDayDetails.
            if (m_iMoudlePlay == null || m_iMoudlePlay.LogicWelfare == null || m_iMoudlePlay.LogicWelfare.WelfareState == null)
            {
                return _eightDayWelfInfosList;
            }

            var enumerator = LiteExtra.AData<WelfareEightDayData>.Dict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (null != enumerator.Current.Value)
                {
                    // Entries start as None and stay None when the received-id list is null.
                    EightDayWelfInfo info = new EightDayWelfInfo(enumerator.Current.Key, E_ReceiveState.None, enumerator.Current.Value);
                    WelfareStateInfo stateInfo = m_iMoudlePlay.LogicWelfare.WelfareState;
                    if (stateInfo.ReceivedEightDayAwardIds != null)
                    {
                        if (stateInfo.ReceivedEightDayAwardIds.Contains(enumerator.Current.Key))
                        {
                            info.m_EReceiveState = E_ReceiveState.IsReceived;
                        }
                        else
                        {
                            // A day is claimable once its key is at or below RegisterDays.
                            // Example: RegisterDays 3 makes days 1 to 3 claimable unless already
                            // received.
                            if (enumerator.Current.Key <= stateInfo.RegisterDays)
                            {
                                info.m_EReceiveState = E_ReceiveState.CanReceive;
                            }
                        }
                    }

                    _eightDayWelfInfosList.Add(info);
                }
            }
            return _eightDayWelfInfosList;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_Welfare;
        }

        /// <summary>
        /// Created on first access and then reused; it is given this logic as its owner.
        /// </summary>
        public UIWelfareGrowthMonthCard_BuyPopupLogic growthMonthCardPopupLogic
        {
            get
            {
                if (m_growthMonthCardPopupLogic == null)
                {
                    m_growthMonthCardPopupLogic = new UIWelfareGrowthMonthCard_BuyPopupLogic(this);
                }
                return m_growthMonthCardPopupLogic;
            }
        }

        /// <summary>
        /// Sends the daily invite box claim with no payload and no response callback.
        /// </summary>
        public void GetInviteDailyReward()
        {
            COpenInviteBoxRewardMsg10025 msg = new COpenInviteBoxRewardMsg10025();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Sends the claim for a single invite task, identified by taskId.
        /// </summary>
        public void GetInviteTaskReward(int taskId)
        {
            CGetInvitationRewardMsg10023 msg = new CGetInvitationRewardMsg10023();
            msg.taskId = taskId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// When set, this replaces the default back behaviour for the window.
        /// </summary>
        public Action EventBackLogic = null;

        /// <summary>
        /// A sub-panel can set EventBackLogic to handle back itself; the base back logic then does
        /// not run until the field is cleared to null.
        /// </summary>
        public override void DoBackLogic()
        {
            if (null != EventBackLogic)
            {
                EventBackLogic();
                return;
            }

            base.DoBackLogic();
        }
    }

}
