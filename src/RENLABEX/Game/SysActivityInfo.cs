/*
 * Holds the client's view of activities. It wraps server message structs in plain objects and
 * decides whether each activity's entry button can be used. SysActivityInfo builds one
 * CActivityInfo per server ActivityInfo entry and later refreshes them by matching activity id.
 * CActivityInfo loads its config row lazily through aActiveData. VerifyActive walks that row's
 * conditions against server time, tasks, stamina, team and items, and every check writes the
 * button jump object and the current condition. Read ButtonJumpType and CuttentActivityCondition
 * after VerifyActive, since they only reflect the last verification run.
 */
using RENLABEX.Data;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;

/// <summary>
/// 墓志铭进阶数据类
/// </summary>
namespace RENLABEX.Game
{
    /// <summary>
    /// One level row of the tomb order progression, copied field by field from an AllLvIdList
    /// message with no checks or conversion.
    /// </summary>
    public class TombOrderLevelNewInfo
    {
        public int iId;//进阶id
        public int Level;//level
        public int Need_exp;//need_exp
        public string reward;//reward
        public string Extra_reward;//extra_reward
        public int Is_special;//is_special

        public string Special_item;//special_item

        public TombOrderLevelNewInfo(message.AllLvIdList msg)
        {
            this.iId = msg.id;//进阶id
            this.Level = msg.level;//level
            this.Need_exp = msg.needExp;//need_exp
            this.reward = msg.reward;//reward
            this.Extra_reward = msg.extraReward;//extra_reward
            this.Is_special = msg.isSpecial;//is_special
            this.Special_item = msg.specialItem;
        }
    }

    /// <summary>
    /// 墓志铭进阶数据类
    /// </summary>
    public class TombOrderExchangeNewInfo
    {
        public int iId;//兑换物品id
        public string Item;//物品
        public int Price;//价格
        public string tomb_order;//类型
        public int limit_num;//限制
        public int Need_level;//需要等级
        public int sort;//排序

        /// <summary>
        /// One exchange entry built from a TombOrderItemInfo message; every field is copied as is
        /// except tomb_order.
        /// </summary>
        public TombOrderExchangeNewInfo(message.TombOrderItemInfo _info)
        {
            this.iId = _info.itemId;//兑换物品id
            this.Item = _info.item;//物品
            this.Price = _info.price;//价格
            // The message value is stored in its ToString text form, so this field is a string
            // while the task classes keep tomb_order as an int.
            this.tomb_order = _info.tombOrder.ToString();//类型
            this.limit_num = _info.limitNum;//限制
            this.Need_level = _info.needLevel;//需要等级
            this.sort = _info.sort;//排序
        }
    }

    /// <summary>
    /// 墓志铭进阶数据类
    /// </summary>
    public class TombOrderTaskNewInfo
    {
        public int iId;//任务ID
        public int Name;//任务名称
        public int Des;//任务描述
        public int tomb_order;//类型
        public int Is_repeatable;//重复性
        public int exp;//奖励经验
        public string Go_to;//前往
        public int Week;//周计数
        public int Sort;
        public int Type;//类型
        public int Para1;//参数1
        public int Para2;//参数2

        /// <summary>
        /// Copies a TombOrderTaskInfo message; the message's goto field needs the @ prefix because
        /// goto is a C# keyword.
        /// </summary>
        public TombOrderTaskNewInfo(message.TombOrderTaskInfo info)
        {
            this.iId = info.taskId;//任务ID
            this.Name = info.name;//任务名称
            this.Des = info.des;//任务描述
            this.tomb_order = info.tombOrder;//类型
            this.Is_repeatable = info.isRepeatable;//重复性
            this.exp = info.exp;//奖励经验
            this.Go_to = info.@goto;//前往
            this.Week = info.week;//周计数
            this.Sort = info.sort;//显示排序
            this.Type = info.type;//类型
            this.Para1 = info.para1;//参数1
            this.Para2 = info.para2;//参数2
        }
    }

    /// <summary>
    /// 墓志铭进阶数据类
    /// </summary>
    public class TombOrderTotleNewInfo
    {
        public int iId;//任务ID
        public int Name;//任务名称
        public int Des;//任务描述
        public int tomb_order;//类型
        public int exp;//奖励经验
        public int Sort;
        public int Type;//类型
        public int pic;//图片
        public int Para1;//参数1
        public int Para2;//参数2

        /// <summary>
        /// Built from the same TombOrderTaskInfo message type as TombOrderTaskNewInfo, but it skips
        /// isRepeatable, goto and week and keeps pic instead.
        /// </summary>
        public TombOrderTotleNewInfo(message.TombOrderTaskInfo info)
        {
            this.iId = info.taskId;//任务ID
            this.Name = info.name;//任务名称
            this.Des = info.des;//任务描述
            this.tomb_order = info.tombOrder;//类型
            this.exp = info.exp;//奖励经验
            this.Sort = info.sort;//显示排序
            this.Type = info.type;//类型
            this.Para1 = info.para1;//参数1
            this.Para2 = info.para2;//参数2
            this.pic = info.pic;//图片
        }
    }

    /// <summary>
    /// Holds one delegate field that handlers can combine with +=; each handler receives the
    /// CActivity passed when it is raised, and the field stays null until a handler is added.
    /// </summary>
    public class CActivity
    {
        //状态更新通知
        public delegate void DelegateUpdateReginstCondition(CActivity aActivity);

        public DelegateUpdateReginstCondition EventUpdateReginstCondition = null;
    }

    /// <summary>
    /// 更新活动预约活动数据信息
    /// </summary>
    public class CUpdatePreheatInfo
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public int id { get; set; }


        #region 私有变量
        /// <summary>
        /// The string fields start as empty strings rather than null, so the getters return ""
        /// until SetUp(msg) has run.
        /// </summary>
        private string m_picUrl = "";

        private string m_title = "";

        private string m_tableText = "";

        private string m_content = "";

        private long m_endTime = 0;

        private int m_curHeat = 0;

        private bool m_bIsAppointment = false;
        #endregion

        #region 访问参数
        /// <summary>
        /// 结束时间
        /// </summary>
        public long EndTime
        {
            get { return m_endTime; }
        }

        /// <summary>
        /// 当前预约数
        /// </summary>
        public int CurHeat
        {
            get { return m_curHeat; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public string PicUrl
        {
            get { return m_picUrl; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_title; }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string TableText
        {
            get { return m_tableText; }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Content
        {
            get { return m_content; }
        }

        /// <summary>
        /// 是否已经预约
        /// </summary>
        public bool BIsAppointment
        {
            get { return m_bIsAppointment; }
        }
        #endregion

        #region 设置信息
        /// <summary>
        /// Replaces every field with the message's values, including id, so a later server push
        /// fully overwrites any local changes made by SetUp().
        /// </summary>
        public void SetUp(message.UpdatePreheatInfo msg)
        {
            id = msg.id;
            m_endTime = msg.endTime;
            m_curHeat = msg.curHeat;
            m_picUrl = msg.picUrl;
            m_title = msg.title;
            m_content = msg.content;
            m_bIsAppointment = msg.isAppointment;
            m_tableText = msg.tableTxt;
        }

        /// <summary>
        /// Applies a reservation locally without a server message: it adds one to the heat count
        /// and marks the player as reserved. Each call adds one again, so calling it twice for one
        /// reservation counts it twice.
        /// </summary>
        public void SetUp()
        {
            m_curHeat = m_curHeat + 1;
            m_bIsAppointment = true;
        }
        #endregion
    }

    /// <summary>
    /// Pairs an activity with one time range. Both values are set only in the constructor and
    /// exposed read-only, so the pair cannot be changed afterwards.
    /// </summary>
    public class CWeekActivity
    {
        private CActivityInfo m_aActivityInfo = null;

        private RENLABEX.Data.ActivityTimeRange m_aActivityTimeRange = null;

        public CActivityInfo aActivityInfo
        {
            get { return m_aActivityInfo; }
        }

        public RENLABEX.Data.ActivityTimeRange aActivityTimeRange
        {
            get { return m_aActivityTimeRange; }
        }
        public CWeekActivity(CActivityInfo activityInfo, RENLABEX.Data.ActivityTimeRange activityTime)
        {
            m_aActivityInfo = activityInfo;
            m_aActivityTimeRange = activityTime;
        }
    }

    /// <summary>
    /// Per-activity state. It keeps server-sent counters (id, entries, experience, open flag) next
    /// to the result of the last VerifyActive run: the button jump object, its text and state, and
    /// the condition being checked.
    /// </summary>
    public class CActivityInfo
    {
        public delegate void DelegateUpdateOpenTime(CActivityInfo aActivityInfo);
        //开启时间更新通知
        public DelegateUpdateOpenTime EventUpdateOpenTime = null;

        #region 私有变量
        private int m_nActvityId = 0;

        private int m_nEnterCount = 0;

        private int m_nGetExperience = 0;

        private bool m_bIsOpen = false;

        private bool m_bActCanEnter = false;
        //未开放的原因
        private string m_strNoOpenValue = "";

        /// <summary>
        /// Source of server time, task tracking, role stamina, team and item data for every check
        /// below; it is set only by the constructor.
        /// </summary>
        CMoudlePlay m_iMoudlePlay = null;

        private RENLABEX.Data.ActiveBaseData m_aAactiveData = null;

        private string m_strConditionText = null;

        private string m_strOpenValue = null;

        /// <summary>
        /// Overwritten by SetJumpState and directly by each condition check, so it holds whatever
        /// the last check decided.
        /// </summary>
        private JumpTypeBase m_aButtonJumpType = null;

        /// <summary>
        /// Set by VerifyActive to the condition it is examining. On a failed check it still points
        /// at the failing condition; on the entry-limit path it is set to null.
        /// </summary>
        private ConditionBase m_Condition = null;
        #endregion

        #region 访问参数
        /// <summary>
        /// 活动ID
        /// </summary>
        public int nActivityId
        {
            get { return m_nActvityId; }
        }

        /// <summary>
        /// 参加次数
        /// </summary>
        public int nEnterCount
        {
            get { return m_nEnterCount; }
        }

        /// <summary>
        /// 获得经验
        /// </summary>
        public int nGetExperience
        {
            get { return m_nGetExperience; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public bool IsOpen
        {
            get { return m_bIsOpen; }
        }

        /// <summary>
        /// 可以进入状态
        /// </summary>
        public bool ActCanEnter
        {
            get { return m_bActCanEnter; }
            set { m_bActCanEnter = value; }
        }

        /// <summary>
        /// 未开放原因
        /// </summary>
        public string strNoOpenValue
        {
            get { return m_strNoOpenValue; }
        }

        /// <summary>
        /// 活动基础表
        /// </summary>
        public RENLABEX.Data.ActiveBaseData aActiveData
        {
            get
            {
                // The row is looked up by activity id on first use. If no row exists the field
                // stays null and the lookup is repeated on every access.
                if (m_aAactiveData == null)
                {
                    AData<RENLABEX.Data.ActiveBaseData>.Dict.TryGetValue(m_nActvityId, out m_aAactiveData);
                }
                return m_aAactiveData;
            }
        }
        #endregion
  
        /// <summary>
        /// Cache for IsAllDayActivity: -1 means not computed yet, 1 means all-day, 0 means not
        /// all-day.
        /// </summary>
        int nIsAllDayActivity = -1;

        //初始化完成
        public CActivityInfo(CMoudlePlay iMoudlePlay, message.ActivityInfo activityInfo)
        {
            m_iMoudlePlay = iMoudlePlay;
            this.m_nActvityId = activityInfo.activityId;
            this.m_nEnterCount = activityInfo.enterCount;
            this.m_nGetExperience = activityInfo.getExperience;
            this.m_bIsOpen = activityInfo.isopen;
        }

        /// <summary>
        /// Refreshes only the four server values; the module reference and any config row already
        /// cached are kept.
        /// </summary>
        public void UpdateActivityInfo(message.ActivityInfo activityInfo)
        {
            this.m_nActvityId = activityInfo.activityId;
            this.m_nEnterCount = activityInfo.enterCount;
            this.m_nGetExperience = activityInfo.getExperience;
            this.m_bIsOpen = activityInfo.isopen;
        }

        public void SetActivityState(bool bIsOpen)
        {
            this.m_bIsOpen = bIsOpen;
        }

        /// <summary>
        /// 将配置数据转化成时间
        /// </summary>
        public DateTime DateTimeParse(string parseTime,bool isEndTime = false)
        {
            // "1" stands for an open bound: 00:00:00 for a start and 23:59:59 for an end. Because
            // VerifyTime compares ends with <, the last second 23:59:59 itself falls outside a
            // window.
            if (parseTime == "1")
            {
                if (isEndTime)
                {
                    parseTime = "23:59:59";
                }
                else
                {
                    parseTime = "00:00:00";
                }
            }
            // The result starts from the current server time, so only the time of day is replaced
            // and the date is today's.
            DateTime dateParse = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            // Expects "HH:mm:ss": digits at positions 0-1, 3-4 and 6-7, with separators at 2 and 5
            // ignored. For example "22:30:05" gives hour 22, minute 30, second 5. A string shorter
            // than 8 characters leaves the current server time unchanged, and a non-digit at a
            // digit position makes int.Parse throw.
            if (parseTime.Length >= 8)
            {
                int nHour = int.Parse(parseTime[0].ToString()) * 10;
                nHour += int.Parse(parseTime[1].ToString());

                int nMinter = int.Parse(parseTime[3].ToString()) * 10;
                nMinter += int.Parse(parseTime[4].ToString());

                int nSecond = int.Parse(parseTime[6].ToString()) * 10;
                nSecond += int.Parse(parseTime[7].ToString());
                // Shifts by the difference from the current hour, minute and second instead of
                // building a new DateTime, so the date part and anything finer than a second are
                // kept.
                dateParse = dateParse.AddHours(nHour - dateParse.Hour).AddMinutes(nMinter - dateParse.Minute).AddSeconds(nSecond - dateParse.Second);
            }
            return dateParse;
        }
        /// <summary>
        /// 是否整天
        /// </summary>
        public  bool IsAllDayActivity()
        {
            //一个开始时间段为1（一天）结束时间段也为1（一天），week[0]=8(周一到周天一直开不能选周几)，且O同A00010
            if (aActiveData != null && nIsAllDayActivity == -1)
            {

                // An activity counts as all-day only when the first entry of each date and time
                // list is "1" and the first week entry is 8; later entries are not looked at. When
                // aActiveData is null the method returns false without filling the cache, so it is
                // computed again on the next call.
                bool isAllDay = aActiveData.open_date[0]=="1" && aActiveData.end_date[0] == "1" && aActiveData.week[0] == 8 
                    && aActiveData.open_time[0] == "1" && aActiveData.end_time[0] == "1";
                nIsAllDayActivity =(isAllDay==true)?1:0;
            }
            return nIsAllDayActivity==1;
        }

        #region 按钮跳转
        /// <summary>
        /// 按钮上显示的条件文本
        /// </summary>
        public string strConditionText
        {
            get { return m_strConditionText; }
        }

        public string strOpenValue
        {
            get { return m_strOpenValue; }
        }

        public JumpTypeBase ButtonJumpType
        {
            get { return m_aButtonJumpType; }
        }

        /// <summary>
        /// jumpType is a reference, so when a condition's own JumpTypeSatisfied object is passed
        /// in, that shared object has its fields overwritten. A null jumpType gets a fresh
        /// JumpTypeBase so the three fields below always have a target. Omitted arguments leave
        /// null text and state None.
        /// </summary>
        private void SetJumpState(bool conditions, JumpTypeBase jumpType, string str = null, E_ActivityState state = E_ActivityState.None)
        {
            m_aButtonJumpType = jumpType;
            if (m_aButtonJumpType == null)
            {
                m_aButtonJumpType = new JumpTypeBase();
            }
            m_aButtonJumpType.MeetConditions = conditions;
            m_aButtonJumpType.TimeRangeStrText = str;
            m_aButtonJumpType.ActivityState = state;
        }

        public ConditionBase CuttentActivityCondition
        {
            get { return m_Condition; }
        }



        /// <summary>
        /// 验证活动
        /// </summary>
        /// <returns>活动是否可以开启</returns>
        public bool VerifyActive()
        {
            // Without a config row the activity is reported as not enterable and no jump state is
            // written.
            if (aActiveData == null)
            {
                return false;
            }
            /////判断活动次数
            if (nEnterCount >= aActiveData.activity_time && aActiveData.activity_time != -1)
            {
                // Once the entry count reaches activity_time (-1 means unlimited), the activity is
                // reported as available in the Complete state, and no other condition is checked.
                // For example, with activity_time 3 and enterCount 3 this branch returns true.
                m_Condition = null;
                SetJumpState(true, null, "", E_ActivityState.Complete);
                return true;
            }

            // Starts false, so a row with no conditions makes the method return false.
            bool bIsOpen = false;
            for (int i = 0; i < aActiveData.activityCondition.Length; i++)
            {
                // Conditions are checked in array order, and the first one that fails returns
                // false. Every condition must pass for true.
                m_Condition = aActiveData.activityCondition[i];
                ///验证开放条件
                switch (aActiveData.activityCondition[i].nType)
                {
                    case E_Activity_Condition.Time:
                        {
                            bIsOpen = TimeConditionVerify(aActiveData.activityCondition[i]);
                            break;
                        }
                    case E_Activity_Condition.Task:
                        {
                            bIsOpen = TaskConditionVerify(aActiveData.activityCondition[i]);
                            break;
                        }
                    case E_Activity_Condition.Health:
                        {
                            bIsOpen = HealthConditionVerify(aActiveData.activityCondition[i]);
                            break;
                        }
                    case E_Activity_Condition.Team:
                        {
                            bIsOpen = TeamConditionVerify(aActiveData.activityCondition[i]);
                            break;
                        }
                    case E_Activity_Condition.Prop:
                        {
                            bIsOpen = PropConditionVerify(aActiveData.activityCondition[i], aActiveData.function_need);
                            break;
                        }
                    case E_Activity_Condition.Union:
                        {
                            bIsOpen = UnionConditionVerify(aActiveData.activityCondition[i]);
                            break;
                        }
                    case E_Activity_Condition.NoLimit:
                        {
                            bIsOpen = NoLimitConditionVerify(aActiveData.activityCondition[i]);
                            break;
                        }
                    // An unrecognised type leaves bIsOpen as it was, so it takes the previous
                    // condition's result. As the first entry it reads false and ends the loop.
                    default: break;
                }
                //全部条件都满足才能去进入
                if (bIsOpen == false)
                {
                    return false;
                }
            }
            return bIsOpen;
        }
        public bool TimeConditionVerify(ConditionBase _condition)
        {
            // Uses as, so a condition of another class returns false instead of throwing; the
            // other checks cast directly and would throw on a mismatched class.
            TimeCondition timeCondition = _condition as TimeCondition;
            if (timeCondition == null) { return false; }
            DateTime dataTime = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            //日期有设置的
            if (aActiveData.activity_type == 2)
            {
                // Type 2 checks only the time of day, with no date or weekday checks. Any type
                // other than 2 or 3 skips both branches and returns false without touching the
                // jump state.
                return VerifyTime(timeCondition, dataTime); 
            }

            //日期表数据0未设置|1未限制;2|年月日|年月日,

            //星期位表 8（条形表）或 1顺次向后排列**（冰川狙击）
            //version20140521修改，星期是每天轮流开的
            else if (aActiveData.activity_type == 3)
            {
                // Whole server seconds, compared with the date bounds after they are converted by
                // ConvertDateTimeInt.
                int nCTIntDataTime = System.Convert.ToInt32(m_iMoudlePlay.Master.CurServerTime);

                for (int i = 0; i < aActiveData.OpenDateRanges.Count; i++)
                {
                    // An open date of "1" means no date limit: the range is accepted at once, with
                    // no weekday or time-of-day check.
                    if (aActiveData.OpenDateRanges[i].strOpenDate == "1")
                    {
                        SetJumpState(true, timeCondition.JumpTypeSatisfied);
                        return true;
                    }

                    //转换时间成时间戳
                    ///XXXX年XX月XX日 XX年XX月XX日
                    DateTime openDate = System.Convert.ToDateTime(aActiveData.OpenDateRanges[i].strOpenDate);
                    // Dates go through Convert.ToDateTime, so they must be in a format the current
                    // culture can parse, or it throws.
                    DateTime endDate = aActiveData.OpenDateRanges[i].strEndDate == "1" ? openDate : System.Convert.ToDateTime(aActiveData.OpenDateRanges[i].strEndDate);

                    int nOpenDate = CTools.ConvertDateTimeInt(openDate);
                    // An end date of "1" leaves the range open-ended by using int.MaxValue as its
                    // bound.
                    int nEndDate = aActiveData.OpenDateRanges[i].strEndDate == "1" ? int.MaxValue : CTools.ConvertDateTimeInt(endDate);
                    //时间戳验证时间
                    if (nCTIntDataTime >= nOpenDate && nCTIntDataTime <= nEndDate)
                    {
                        //已开启验证时间
                        for (int ii = 0; ii < aActiveData.week.Length; ii++)
                        {
                            //星期无限制，或是当天在星期中
                            if (aActiveData.week[ii] == 8 || aActiveData.week[ii] == GetCurrentDayOfWeek())
                            {
                                // The first week entry that is 8 (every day) or today's number
                                // from GetCurrentDayOfWeek decides the result through VerifyTime.
                                // Entries that do not match before it only set the "not on this
                                // weekday" text, which a later match replaces.
                                return VerifyTime(timeCondition, dataTime);
                            }
                            else
                            {
                                //星期不在开放范围内,返回不开启
                                SetJumpState(false, null, CTools.GetTextByStrID(90100086).Replace("{week}", CTools.GetWeekStr(aActiveData.week)));
                            }
                        }
                    }

                    // Only reached when no weekday matched or the date is outside the range.
                    // Ranges are visited in order and each one overwrites the jump text, so the
                    // last range examined sets the message shown.
                    if (nCTIntDataTime < nOpenDate)
                    {
                        //时间没到，返回还有多久开启
                        if (aActiveData.OpenDateRanges[i].strEndDate == "1")
                        {
                            // Open-ended ranges fill only {startday}; bounded ones below also fill
                            // {endday}, using the raw config date strings.
                            SetJumpState(false, null, CTools.GetTextByStrID(90100085).Replace("{startday}", aActiveData.OpenDateRanges[i].strOpenDate));
                        }
                        else
                        {
                            SetJumpState(false, null, CTools.GetTextByStrID(90100089).Replace("{startday}", aActiveData.OpenDateRanges[i].strOpenDate).Replace("{endday}", aActiveData.OpenDateRanges[i].strEndDate));
                        }
                    }

                    //时间已过停止开启
                    if (nCTIntDataTime >= nEndDate)
                    {
                        // A time equal to the end bound also counts as ended here, though the
                        // range test above includes that same second.
                        SetJumpState(false, null, "", E_ActivityState.End);
                    }
                }
            }

            // Reached when no range accepted the current time; the jump state is whatever the last
            // range set, or unchanged if there were no ranges.
            return false;

        }
        public bool VerifyTime(TimeCondition _timeCondition,DateTime _dataTime)
        {
            // The same entry-limit rule as in VerifyActive. Inside VerifyActive that check has
            // already returned, so this one only takes effect when VerifyTime is called directly.
            if (nEnterCount >= aActiveData.activity_time && aActiveData.activity_time != -1)
            {
                SetJumpState(true, null, "", E_ActivityState.Complete);
                return true;
            }
            // Exactly one time range takes the detailed path below; zero ranges go through the
            // loop branch, which does nothing, and return false.
            if (aActiveData.OpenTimeRange.Count == 1)
            {
                DateTime dateOpen = DateTimeParse(aActiveData.OpenTimeRange[0].strOpenTime);
                DateTime dateEnd = DateTimeParse(aActiveData.OpenTimeRange[0].strEndTime, true);
                // Both bounds "1" means open all day, so the window is accepted without comparing
                // times.
                if (aActiveData.OpenTimeRange[0].strOpenTime == "1" && aActiveData.OpenTimeRange[0].strEndTime == "1")
                {
                    SetJumpState(true, _timeCondition.JumpTypeSatisfied, "", E_ActivityState.Opened);
                    return true;
                }
                else if (aActiveData.OpenTimeRange[0].strOpenTime != "1" && aActiveData.OpenTimeRange[0].strEndTime == "1")
                {
                    // A start with no end is open from the start time to the end of the day.
                    // Before the start, the message fills only {start}, formatted by
                    // GetTime00_00byStr.
                    bool b = _dataTime >= dateOpen;
                    if (b) SetJumpState(true, _timeCondition.JumpTypeSatisfied);
                    else   SetJumpState(false, null, CTools.GetTextByStrID(90100077).Replace("{start}", CTools.GetTime00_00byStr(aActiveData.OpenTimeRange[0].strOpenTime)));
                    return b;
                }
                else
                {
                    // Example for 22:00 to 02:00 at 01:00: dateOpen is today 22:00 and dateEnd is
                    // today 02:00. Both tests hold, so dateOpen becomes yesterday 22:00 and the
                    // window check below passes.
                    if (dateEnd < dateOpen && _dataTime < dateEnd)
                    {
                        dateOpen = dateOpen.AddDays(-1);
                    }
                    // With the same window at 03:00 no shift happens, 03:00 is before today's
                    // 22:00, and the not-yet-open text with both bounds is shown.
                    if (_dataTime < dateOpen)
                    {
                        SetJumpState(false, null, CTools.GetTextByStrID(90100076).Replace("{start}", CTools.GetTime00_00byStr(aActiveData.OpenTimeRange[0].strOpenTime)).Replace("{end}", CTools.GetTime00_00byStr(aActiveData.OpenTimeRange[0].strEndTime)));
                        return false;
                    }
                    // An end time earlier than the start means the window crosses midnight. For
                    // example, 22:00 to 02:00 becomes 22:00 today to 02:00 tomorrow. Times after
                    // midnight but before 02:00 belong to the window opened the previous day.
                    if (dateEnd < dateOpen)
                    {
                        dateEnd = dateEnd.AddDays(1);
                    }
                    // The end is exclusive. A time exactly equal to dateEnd matches neither this
                    // branch nor the one below, so it returns false and leaves the jump state from
                    // earlier.
                    if (_dataTime >= dateOpen && _dataTime < dateEnd)
                    {
                        SetJumpState(true, _timeCondition.JumpTypeSatisfied);
                        return true;
                    }
                    else if (_dataTime > dateEnd)
                    {
                        // Unlike the other messages, this one fills the placeholders with the raw
                        // config strings rather than GetTime00_00byStr output, and marks the state
                        // as End.
                        SetJumpState(false, null, String.Format(CTools.GetTextByStrID(90100076).Replace("{start}", aActiveData.OpenTimeRange[0].strOpenTime).Replace("{end}", aActiveData.OpenTimeRange[0].strEndTime)), E_ActivityState.End);
                        return false;
                    }
                }
            }
            else
            {
                // With several ranges, the first one that contains the current time wins, and the
                // first one whose start is still ahead sets the waiting text. For example, with
                // 10:00-12:00 and 18:00-20:00 at 14:00, the first range marks End, then the second
                // returns false with the 18:00-20:00 text.
                for (int i = 0; i < aActiveData.OpenTimeRange.Count; i++)
                {
                    DateTime dateOpen = DateTimeParse(aActiveData.OpenTimeRange[i].strOpenTime);
                    DateTime dateEnd = DateTimeParse(aActiveData.OpenTimeRange[i].strEndTime, true);

                    // An end earlier than the start is moved to the next day, so the window
                    // stretches past midnight.
                    if (dateEnd < dateOpen)
                    {
                        dateEnd = dateEnd.AddDays(1);
                    }

                    //开启验证
                    if (_dataTime >= dateOpen && _dataTime < dateEnd)
                    {
                        SetJumpState(true, _timeCondition.JumpTypeSatisfied);
                        return true;
                    }

                    // A range whose end is "1" but whose start has not come shows the start-only
                    // text, as in the single-range case.
                    if (aActiveData.OpenTimeRange[i].strOpenTime != "1" && aActiveData.OpenTimeRange[i].strEndTime == "1" && _dataTime < dateOpen)
                    {
                        SetJumpState(false, null, CTools.GetTextByStrID(90100077).Replace("{start}", CTools.GetTime00_00byStr(aActiveData.OpenTimeRange[i].strOpenTime)));
                        return false;
                    }
                    //还没有开启
                    else if (_dataTime < dateOpen)
                    {
                        SetJumpState(false, null, CTools.GetTextByStrID(90100076).Replace("{start}", CTools.GetTime00_00byStr(aActiveData.OpenTimeRange[i].strOpenTime)).Replace("{end}", CTools.GetTime00_00byStr(aActiveData.OpenTimeRange[i].strEndTime)));
                        return false;
                    }

                    //活动结束
                    else if (_dataTime > dateEnd)
                    {
                        // A passed range only sets End and the loop goes on, so a later range can
                        // still open or replace the message.
                        SetJumpState(false, null, "", E_ActivityState.End);
                    }
                }
            }
            // Reached when every range has passed, or when there are no ranges at all.
            return false;
        }

        /// <summary>
        /// Returns a copy of the range that holds the current time, or null when none does, and
        /// writes the next start time to strNextOpenTime in either case. Unlike VerifyTime, it
        /// makes no midnight adjustment.
        /// </summary>
        public RENLABEX.Data.ActivityTimeRange GetLadderTime(ref string strNextOpenTime)
        {

            RENLABEX.Data.ActivityTimeRange timer = new RENLABEX.Data.ActivityTimeRange();
            // A single range is returned without checking the current time, and its own start
            // counts as the next opening.
            if (aActiveData.OpenTimeRange.Count == 1)
            {
                timer.strEndTime = aActiveData.OpenTimeRange[0].strEndTime;
                timer.strOpenTime = aActiveData.OpenTimeRange[0].strOpenTime;
                strNextOpenTime = aActiveData.OpenTimeRange[0].strOpenTime;
                return timer;
            }

            DateTime dataTime = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);

            // Scans from the last range back. For 10:00-12:00 and 18:00-20:00 at 14:00, index 1 is
            // neither current nor passed, then index 0 has passed, so the next start is index 1's
            // 18:00 and null is returned.
            for (int i = aActiveData.OpenTimeRange.Count - 1; i >= 0; i--)
            {
                DateTime dateOpen = DateTimeParse(aActiveData.OpenTimeRange[i].strOpenTime);
                // The end time is parsed with isEndTime, so an end of "1" becomes 23:59:59.
                DateTime dateEnd = DateTimeParse(aActiveData.OpenTimeRange[i].strEndTime, true);
                if (dataTime >= dateOpen && dataTime < dateEnd)
                {
                    timer.strEndTime = aActiveData.OpenTimeRange[i].strEndTime;
                    timer.strOpenTime = aActiveData.OpenTimeRange[i].strOpenTime;


                    // The range after the current one gives the next start, wrapping to index 0
                    // after the last; for example, inside 18:00-20:00 the next start is 10:00.
                    int nIndex = i + 1 >= aActiveData.OpenTimeRange.Count ? 0 : i + 1;
                    strNextOpenTime = aActiveData.OpenTimeRange[nIndex].strOpenTime;
                    return timer;
                }
                else if (dataTime > dateEnd)
                {
                    // When the latest range has passed, as at 21:00 in the example, the index
                    // wraps to 0 and the first range's start is reported.
                    int nIndex = i + 1 >= aActiveData.OpenTimeRange.Count ? 0 : i + 1;
                    strNextOpenTime = aActiveData.OpenTimeRange[nIndex].strOpenTime;
                    return null;
                }
            }

            // Reached when the current time is before every range, so the first range's start is
            // the next opening.
            if (aActiveData.OpenTimeRange.Count > 0 && aActiveData.OpenTimeRange[0] != null)
            {
                strNextOpenTime = aActiveData.OpenTimeRange[0].strOpenTime;
            }
            return null;
        }

        /// <summary>
        /// 任务条件验证
        /// </summary>
        private bool TaskConditionVerify( ConditionBase _condition)
        {
            // Passes when the tracked count for the task reaches the required number. The
            // condition's own jump object is stored as is, without the text and state that
            // SetJumpState writes.
            TaskCondition task = (TaskCondition)_condition;
            if (m_iMoudlePlay.LogicTask.GetTaskTrackCount(task.TaskId) >= task.TaskCompleteNum)
            {
                m_aButtonJumpType = task.JumpTypeSatisfied;
                return true;
            }
            else
            {
                m_aButtonJumpType = task.JumpTypeDissatisfy;
                return false;
            }
        }

        /// <summary>
        /// 体力条件验证
        /// </summary>
        private bool HealthConditionVerify( ConditionBase _condition)
        {
            HealthCondition health = (HealthCondition)_condition;
            // Passes when the role's stamina is at least the required amount; equal counts as
            // enough.
            if (m_iMoudlePlay.RoleInfo.Physical >= health.NeedhealthNum)
            {
                m_aButtonJumpType = health.JumpTypeSatisfied;
                return true;
            }
            else
            {
                m_aButtonJumpType = health.JumpTypeDissatisfy;
                return false;
            }
        }

        /// <summary>
        /// 组队条件验证
        /// </summary>
        private bool TeamConditionVerify(ConditionBase _condition)
        {
            TeamCondition team = (TeamCondition)_condition;           
            // Requires the player to be in a team whose member list holds at least TeamRoleNum
            // entries; outside a team, MyTeamInfo is not read.
            if (m_iMoudlePlay.TeamLogic.InTeam() && m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count >= team.TeamRoleNum)
            {
                m_aButtonJumpType = team.JumpTypeSatisfied;
                return true;
            }
            else
            {
                m_aButtonJumpType = team.JumpTypeDissatisfy;
                return false;
            }
        }

        /// <summary>
        /// 道具条件验证
        /// </summary>
        private bool PropConditionVerify( ConditionBase _condition, int[] propItems)
        {
            PropCondition prop = (PropCondition)_condition;
            
            // Each configured item is checked alone and counts are not added together. With a need
            // of 3 and two items held twice each, the check fails; an empty item list fails as
            // well.
            for (int i = 0; i < propItems.Length; i++)
            {
                // The item must be present, and its count must reach the requirement when read
                // through GetItemCountIgnoreBind with true.
                if (m_iMoudlePlay.ItemLogic.HaveItem( propItems[i]) && m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind( propItems[i], true) >= prop.NeedPropNum)
                {
                    m_aButtonJumpType = prop.JumpTypeSatisfied;
                    return true;
                }
            }
            m_aButtonJumpType = prop.JumpTypeDissatisfy;
            return false;
        }

        private bool UnionConditionVerify(ConditionBase _condition)
        {
            UnionCondition union = (UnionCondition)_condition;
            // Returns false with the dissatisfied jump object on every call, so any activity with
            // a Union condition fails VerifyActive.
            m_aButtonJumpType = union.JumpTypeDissatisfy;
            return false;
        }

        private bool NoLimitConditionVerify(ConditionBase _condition)
        {
            // Passes on every call and uses the satisfied jump object from the base ConditionBase.
            m_aButtonJumpType = _condition.JumpTypeSatisfied;
            return true;
        }

        public int GetCurrentDayOfWeek()
        {
            DateTime dataTime = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            // Maps server time to the config week numbering: .NET gives Sunday 0, which becomes 7,
            // and Monday to Saturday keep 1 to 6. The value 8 used in config for every day can
            // never be returned.
            if (dataTime.DayOfWeek == DayOfWeek.Sunday)
                return 7;
            else
                return System.Convert.ToInt32(dataTime.DayOfWeek.ToString("d"));
        }
        #endregion
    }

    /// <summary>
    /// Read-only snapshot of one UpdateActCanEnterInfo message: activity id, whether it can be
    /// entered, and the remaining time. It changes only by building a new instance.
    /// </summary>
    public class ActCanEnterInfo
    {

        /// <summary>
        /// 活动ID
        /// </summary>
        private int m_nActivityId = 0;

        /// <summary>
        /// 是否可以进入活动
        /// </summary>
        private bool m_bIsCanEnter = false;

        /// <summary>
        /// 剩余时间
        /// </summary>
        private int m_nLastTime = 0;

        #region 访问功能
        public int nActivityId
        {
            get { return m_nActivityId; }
        }

        public bool IsCanEnter
        {
            get { return m_bIsCanEnter; }
        }

        public int LastTime
        {
            get { return m_nLastTime; }
        }

        #endregion

        //初始化状态
        public ActCanEnterInfo(UpdateActCanEnterInfo aActCanEnterInfo)
        {
            m_nActivityId = aActCanEnterInfo.actId;
            m_bIsCanEnter = aActCanEnterInfo.updateState;
            m_nLastTime = aActCanEnterInfo.lastTime;
        }
    }

    /// <summary>
    /// Owns the player's activity list and the daily and weekly experience progress. The list is
    /// built once from the server and later refreshed in place by id.
    /// </summary>
    public class SysActivityInfo
    {
        /// <summary>
        /// 当天经验
        /// </summary>
        public int m_nCurActivityEXP = 0;

        #region  私有变量

        /// <summary>
        /// 当天获取的经验值
        /// </summary>
        private int m_ndayExperience = 0;

        /// <summary>
        /// 当前在经验奖励位置
        /// </summary>
        private int m_ndayRewardIndex = 0;

        /// <summary>
        /// 获取到的礼包索引
        /// </summary>
        private List<int> m_ltDayRewardIndex = new List<int>();

        /// <summary>
        /// 本周获取到的经验值
        /// </summary>
        private int m_nweekExpertience = 0;

        /// <summary>
        /// 本周获取的礼包索引
        /// </summary>
        private int m_nweekExerienceIndex = 0;

        /// <summary>
        /// 系统已经获取到的活动信息
        /// </summary>
        private List<CActivityInfo> m_ltActivityInfo = new List<CActivityInfo>();
        #endregion
        #region 访问方法
        /// <summary>
        /// 当天经验值
        /// </summary>
        public int ndayExperience
        {
            get { return m_ndayExperience; }
        }

        /// <summary>
        /// 当天进度
        /// </summary>
        public int ndayRewardIndex
        {
            get { return m_ndayRewardIndex; }
        }

        public List<int> ltDayRewardIndex
        {
            get { return m_ltDayRewardIndex; }
        }

        /// <summary>
        /// 本周经验值
        /// </summary>
        public int nweekExpertience
        {
            get { return m_nweekExpertience; }
        }

        /// <summary>
        /// 本周进度
        /// </summary>
        public int nweekExerienceIndex
        {
            get { return m_nweekExerienceIndex; }
            set { m_nweekExerienceIndex = value; }
        }

        public List<CActivityInfo> ltActivityInfo
        {
            get { return m_ltActivityInfo; }
        }
        #endregion

        /// <summary>
        /// A null or empty server list leaves the activity list empty; each entry becomes its own
        /// CActivityInfo sharing the same module reference.
        /// </summary>
        public SysActivityInfo(CMoudlePlay iMoudlePlay, List<message.ActivityInfo> ltActivity)
        {
            if (ltActivity != null && ltActivity.Count > 0)
            {
                m_ltActivityInfo.Clear();
                for (int i = 0; i < ltActivity.Count; i++)
                {
                    m_ltActivityInfo.Add(new CActivityInfo(iMoudlePlay, ltActivity[i]));
                }
            }
        }

        /// <summary>
        /// 更新日常活动
        /// </summary>
        public void UpdateActivityInfo(List<message.ActivityInfo> ltActivityInfo, int nDayExperience, int nWeekExperience)
        {
            //更新日常信息
            if (m_ltActivityInfo != null && m_ltActivityInfo.Count > 0)
            {
                // Matches existing activities to incoming entries by id; the nested loops cost
                // list size times message size.
                for (int i = 0; i < m_ltActivityInfo.Count; i++)
                {
                    for (int j = 0; j < ltActivityInfo.Count; j++)
                    {
                        // break keeps only the first incoming entry with this id. Incoming ids
                        // that match no existing activity are not added, and existing activities
                        // missing from the message keep their old values.
                        if (m_ltActivityInfo[i].nActivityId == ltActivityInfo[j].activityId)
                        {
                            m_ltActivityInfo[i].UpdateActivityInfo(ltActivityInfo[j]);
                            break;
                        }
                    }
                }
            }
            // The experience totals are replaced even when the activity list is empty.
            m_ndayExperience = nDayExperience;
            m_nweekExpertience = nWeekExperience;
        }

        /// <summary>
        /// Replaces day and week progress in one step. The daily reward list is stored by
        /// reference, so later changes to the caller's list show through ltDayRewardIndex.
        /// </summary>
        internal void SetExperienceInfo(int nDayExperience, List<int> ltDayRewardIndex, int nWeekExperience, int nWeekIndex)
        {
            m_ndayExperience = nDayExperience;
            m_ltDayRewardIndex = ltDayRewardIndex;
            m_nweekExpertience = nWeekExperience;
            m_nweekExerienceIndex = nWeekIndex;
        }

        public void ClearAllActivity()
        {
            if (m_ltActivityInfo != null)
            {
                for (int i = 0; i < m_ltActivityInfo.Count; i++)
                {
                    // Each activity is marked closed before the list is emptied, so code still
                    // holding a CActivityInfo reference sees IsOpen as false.
                    m_ltActivityInfo[i].SetActivityState(false);
                }
                m_ltActivityInfo.Clear();
            }
            // Only this counter is reset; the day and week experience values and reward indexes
            // keep their values.
            m_nCurActivityEXP = 0;
        }
    }
}
