//每日签到与累计签到数据
using System.Collections.Generic;

using RENLABEX.Data;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// 单日签到数据 同步7天签到数量 构建7天整体界面
    /// </summary>
    public class SignDayInfo
    {
        /// <summary>
        /// Fixed at SignIn with no setter, which marks every SignDayInfo as a daily sign-in entry.
        /// </summary>
        private E_SignEnum _type = E_SignEnum.SignIn;

        /// <summary>
        /// 签到类型
        /// </summary>
        public E_SignEnum SignType
        {
            get{
                return _type;
            }
        }

        /// <summary>
        /// 当月日期 如：本月第7天
        /// </summary>
        public int DayOfMonth;

        /// <summary>
        /// 签到状态已签到/可签到/未达可签时间
        /// </summary>
        public E_SignState SignState;

        /// <summary>
        /// 本日签到奖励 对应签到配置表Excel
        /// </summary>
        public signDayAward AwardDetails;

        private ItemBaseData _awardBaseData;
        /// <summary>
        /// 签到奖励物品TABLE item_base的具体数据
        /// </summary>
        public ItemBaseData AwardBaseData
        {
            get{
                // The item row is looked up on first read and cached. A missed lookup leaves the
                // field null, so each later read searches again and logs the error again.
                if (_awardBaseData == null)
                {
                    if (!AData<ItemBaseData>.Dict.TryGetValue(AwardDetails.AwardItemId, out _awardBaseData))
                    {
                        BLog.E("奖励id： " + AwardDetails.AwardItemId + "未找到");
                    }
                }

                return _awardBaseData;
            }
        }

        /// <summary>
        /// Only stores the values; the award item row is resolved later through AwardBaseData.
        /// </summary>
        public SignDayInfo(int day,E_SignState state,signDayAward award)
        {
            DayOfMonth = day;
            SignState = state;
            AwardDetails = award;
        }
    }

    /// <summary>
    /// 奖励物品
    /// </summary>
    public class GiftAwardInfo
    {
        /// <summary>
        /// 奖励物品基础信息
        /// </summary>
        public ItemBaseData ItemData;

        /// <summary>
        /// 奖励个数
        /// </summary>
        public int Num;

        public GiftAwardInfo(ItemBaseData data, int num)
        {
            ItemData = data;
            Num = num;
        }
    }

    /// <summary>
    /// 礼包数据 埋下数据结构 后续3种类型礼包使用
    /// </summary>
    public class GiftBagInfo
    {
        /// <summary>
        /// _id is the key into the gift table that _type selects in GiftBagAwardData.
        /// </summary>
        private int _id;

        /// <summary>
        /// 福利类型 1=等级礼包 2=在线时长礼包 3=副本礼包
        /// </summary>
        private E_SignEnum _type;

        /// <summary>
        /// 单个礼包奖励物品
        /// </summary>
        private List<GiftAwardInfo> _giftBagAwardData;

        /// <summary>
        /// 礼包领取状态
        /// </summary>
        private E_ReceiveState _receiveState;

        /// <summary>
        /// 奖励领取描述字段索引 每个描述如下 1=购买获得 2=游戏等级达成 3=双倍经验效果奖励 4=挑战XX副本
        /// </summary>
        private int _awardDesc;

        /// <summary>
        /// 在主界面福利按钮排序
        /// </summary>
        public int SortStatus;

        public int Id
        {
            get{
                return _id;
            }
        }

        /// <summary>
        /// 获取任务类型
        /// </summary>
        public E_SignEnum SignType
        {
            get{
                return _type;
            }
        }

        /// <summary>
        /// 奖励物品数组
        /// </summary>
        public List<GiftAwardInfo> GiftBagAwardData
        {
            // Built on first read and then cached. _type picks the table, each keyed by _id:
            // LevelAward reads WelfareLevelGiftBagData.Award, OnLineAward reads
            // WelfareOnlineGiftBagData.AwardOnline and InstanceAward reads
            // WelfareInstanceGiftBagData.Award. Any other type or a missing row leaves the award
            // list empty, and because the cached list is then non-null it is never rebuilt.
            get{
                if (_giftBagAwardData == null) {
                    _giftBagAwardData = new List<GiftAwardInfo>();

                    //按具体任务类型解析数据
                    List<GiftBagAward> list= new List<GiftBagAward>();

                    if (_type == E_SignEnum.LevelAward) {
                        WelfareLevelGiftBagData data = null;
                        if(AData<WelfareLevelGiftBagData>.Dict.TryGetValue(_id, out data)) {
                            // ToList copies the row's award entries into a new list, so the loop
                            // below works on its own list.
                            list = System.Linq.Enumerable.ToList(data.Award);
                        }
                    }

                    if (_type == E_SignEnum.OnLineAward) {
                        WelfareOnlineGiftBagData data = null;
                        if(AData<WelfareOnlineGiftBagData>.Dict.TryGetValue(_id, out data)) {
                            list = System.Linq.Enumerable.ToList(data.AwardOnline);
                        }
                    }

                    if (_type == E_SignEnum.InstanceAward) {
                        WelfareInstanceGiftBagData data = null;
                        if(AData<WelfareInstanceGiftBagData>.Dict.TryGetValue(_id, out data)) {
                            list = System.Linq.Enumerable.ToList(data.Award);
                        }
                    }

                    // Each entry becomes a GiftAwardInfo with its count. Entries whose AwardId has
                    // no item_base row are skipped, so the result can be shorter than the table
                    // row: for example, award ids 101 and 102 where only 101 exists yield one
                    // GiftAwardInfo.
                    for (int j = 0; j < list.Count; j++) {
                        ItemBaseData data;
                        if (AData<ItemBaseData>.Dict.TryGetValue(list[j].AwardId, out data)) {
                            GiftAwardInfo info = new GiftAwardInfo(data,list[j].AwardNum);
                            _giftBagAwardData.Add(info);
                        }
                    }
                }

                return _giftBagAwardData;
            }
        }

        public int AwardDescId
        {
            get{
                return _awardDesc;
            }

            set{
                _awardDesc = value;
            }
        }

        public E_ReceiveState ReceiveState
        {
            get{
                return _receiveState;
            }

            // Setting ReceiveState does not recompute SortStatus, which keeps the value set in the
            // constructor.
            set{
                _receiveState = value;
            }
        }

        public GiftBagInfo(E_SignEnum type,int id,E_ReceiveState state)
        {
            _type = type;
            _id = id;
            _receiveState = state;

            // SortStatus orders the welfare button: CanReceive 0 first, None 1, IsReceived 2 last.
            // A state matching none of these keeps the int default 0.
            if (state == E_ReceiveState.None) {
                SortStatus = 1;
            }else if(state == E_ReceiveState.CanReceive) {
                SortStatus = 0;
            }else if(state == E_ReceiveState.IsReceived) {
                SortStatus = 2;
            }
        }
    }

    /// <summary>
    /// 副本奖励
    /// </summary>
    public class InstanceGiftBagInfo : GiftBagInfo
    {
        private int _nInstanceGroupId = 0;

        private InstanceGroupData _instanceGroupData;

        /// <summary>
        /// Passes type, id and state to the base constructor, which also sets SortStatus; only the
        /// instance group id is kept here.
        /// </summary>
        public InstanceGiftBagInfo(E_SignEnum type, int id, E_ReceiveState state, int instanceGroupId) : base(type, id, state)
        {
            _nInstanceGroupId = instanceGroupId;
        }
        /// <summary>
        /// 通关副本组详细数据
        /// </summary>
        public InstanceGroupData InstanceGroupDataDetail
        {
            get { 
                // Looked up on first read. A missed lookup is not logged and leaves the field
                // null, so the next read tries again.
                if(_instanceGroupData == null){  
                    AData<InstanceGroupData>.Dict.TryGetValue(_nInstanceGroupId,out _instanceGroupData);
                }

                return _instanceGroupData;
            }
        }
    }

    public class MonthCumulativeSignInfo
    {
        /// <summary>
        /// Fixed at MonthSignIn, which marks every entry as a monthly cumulative sign-in reward.
        /// </summary>
        private E_SignEnum _type = E_SignEnum.MonthSignIn;

        /// <summary>
        /// 签到类型
        /// </summary>
        public E_SignEnum SignType
        {
            get{
                return _type;
            }
        }

        public int id;

        /// <summary>
        /// 签到状态已签到/可签到/未达可签时间
        /// </summary>
        public E_ReceiveState ReceiveState;

        /// <summary>
        /// 本日签到奖励 对应签到配置表Excel
        /// </summary>
        public MonthAccumulativeAward Award;

        private ItemBaseData _baseData;
        public ItemBaseData AwardBaseData
        {
            get{
                if (_baseData == null)
                {
                    // Cached on the first successful lookup; a missing item returns null without a
                    // log and is retried on each read.
                    AData<ItemBaseData>.Dict.TryGetValue(Award.AwardId, out _baseData);
                }

                return _baseData;
            }
        }

        public MonthCumulativeSignInfo(E_ReceiveState _receiveState, MonthAccumulativeAward award)
        {
            ReceiveState = _receiveState;
            Award = award;
            // id is copied from the reward's SignDays rather than from a separate table id.
            id = award.SignDays;
        }
    }

    public class InstanceWelfInfo
    {
        /// <summary>
        /// 副本组ID
        /// </summary>
        public int m_nId;
	/// <summary>
	/// 领取状态
	/// </summary>
        public E_ReceiveState m_EReceiveState;

        /// <summary>
        /// Maps the server's integer: 0 gives IsReceived, 1 gives CanReceive, and any other value,
        /// such as 2 or -1, gives None.
        /// </summary>
        public InstanceWelfInfo(int id, int state)
        {
            m_nId = id;
            if (state == 0)
            {
                m_EReceiveState = E_ReceiveState.IsReceived;
            }
            else if (state == 1)
            {
                m_EReceiveState = E_ReceiveState.CanReceive;
            }
            else
            {
                m_EReceiveState = E_ReceiveState.None;
            }
        }

        /// <summary>
        /// Takes a state that is already converted, with no mapping.
        /// </summary>
        public InstanceWelfInfo(int id, E_ReceiveState state)
        {
            m_nId = id;
            m_EReceiveState = state;
        }

    }


    //八日福利
    public class EightDayWelfInfo
    {
        /// <summary>
        /// 登录天数ID
        /// </summary>
        public int m_nId;
        /// <summary>
        /// 领取状态
        /// </summary>
        public E_ReceiveState m_EReceiveState;

        /// <summary>
        /// 每天数据
        /// </summary>
        private WelfareEightDayData _EightDayData;

        /// <summary>
        /// 奖励数据
        /// </summary>
        private ItemBaseData _baseData;

        public WelfareEightDayData EightDayData
        {
            get { return _EightDayData; }
        }     

        /// <summary>
        /// Stores the day data as given; a null _data makes AwardBaseData return null.
        /// </summary>
        public EightDayWelfInfo(int id, E_ReceiveState state,WelfareEightDayData _data)
        {
            m_nId = id;
            m_EReceiveState = state;
            _EightDayData = _data;
        }

        public ItemBaseData AwardBaseData
        {
            get
            {
                // With no day data the getter returns null without a lookup. Otherwise the item
                // row for AwardId is cached on the first success, and a missed lookup is retried
                // on each read.
                if (_EightDayData != null)
                {
                    if (_baseData == null)
                    {
                        AData<ItemBaseData>.Dict.TryGetValue(_EightDayData.AwardId, out _baseData);
                    }
                    return _baseData;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
