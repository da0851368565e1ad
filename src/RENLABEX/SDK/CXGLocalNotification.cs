/*
 * Builds local notification schedules from push configuration. CGameNotifyData.Create looks up a
 * MessagePushData row by function id, reads weekday and weekend times from it through the time
 * parsers, and appends CXGLocalNotification entries with a computed NofityDateTime to the list
 * exposed as ltNotify. Type 1 rows give one notification per offline day at a fixed time of day,
 * and type 2 rows give at most one notification that must fall inside a time window. Entries not
 * later than the current time are dropped.
 */
namespace RENLABEX.SDK
{
    using LiteCommon;
    using System;
    using System.Collections.Generic;
    using RENLABEX.Data;
    using RENLABEX.Game;

    /// <summary>
    /// Create fills only the title, content and NofityDateTime, so the string date, hour and minute
    /// fields stay empty.
    /// </summary>
    public class CXGLocalNotification
    {
        public string strTitle = "";
        public string strContent = "";
        public string strDate = "";
        public string strHour = "";
        public string strMin = "";
        public DateTime NofityDateTime;
    }

    public class CGameNotifyData
    {
        private EPushFunctionId _iFunctionId;
        private string _strValue;
        /// <summary>
        /// Created lazily when the first entry is added, so ltNotify returns null until then, and
        /// repeated Create calls on one instance append to the same list.
        /// </summary>
        private List<CXGLocalNotification> _ltNotify;

        public EPushFunctionId iFunctionId
        {
            get
            {
                return _iFunctionId;
            }
        }

        public string strValue
        {
            get
            {
                return _strValue;
            }
        }

        public List<CXGLocalNotification> ltNotify
        {
            get
            {
                return _ltNotify;
            }
        }

        public struct STTime
        {
            public int iHour;
            public int iMin;
        }

        //剔除分割时间部分的秒    
        DateTime Createdt;

        /// <summary>
        /// Accepts exactly one non-empty comma-separated entry of the form hour:minute. For example
        /// "08:30" gives 8 and 30, and a trailing comma is ignored. A part that is not a number
        /// becomes 0, because TryParse sets its output to 0 on failure, and the method still
        /// returns true.
        /// </summary>
        private bool PraseSingleTime(string _strTime, ref STTime _time)
        {
            if (string.IsNullOrEmpty(_strTime))
            {
                return false;
            }
            var strArr = _strTime.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (strArr.Length != 1)
            {
                return false;
            }
            if (string.IsNullOrEmpty(strArr[0]))
            {
                return false;
            }
            var strTValue = strArr[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (strTValue.Length != 2)
            {
                return false;
            }
            int.TryParse(strTValue[0], out _time.iHour);
            int.TryParse(strTValue[1], out _time.iMin);
            return true;
        }

        /// <summary>
        /// Needs exactly two comma-separated entries, start then end, as in "09:00,22:00". Each
        /// entry is parsed by PraseSingleTime, and a failure in either returns false.
        /// </summary>
        private bool PraseRangeTime(string _strTime, ref STTime _stime, ref STTime _etime)
        {
            if (string.IsNullOrEmpty(_strTime))
            {
                return false;
            }
            var strArr = _strTime.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (strArr.Length != 2)
            {
                return false;
            }
            if (!this.PraseSingleTime(strArr[0], ref _stime))
            {
                return false;
            }
            if (!this.PraseSingleTime(strArr[1], ref _etime))
            {
                return false;
            }
            return true;
        }

        public bool Create(EPushFunctionId _Id, int _targetDelayTime, string _SingleMark)
        {
            _iFunctionId = _Id;
            _strValue = _SingleMark;
            var dt = System.DateTime.Now;
            // Seconds are dropped and one minute is added, so 10:15:42 becomes 10:16:00, and every
            // schedule below starts from this value.
            Createdt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
            Createdt = Createdt.AddMinutes(1);

            MessagePushData mpd;
            // Only rows with iProcessType 1 are handled. Other process types return false with no
            // message, and an unknown id is reported before returning false.
            if ( MessagePushData.Dict.TryGetValue((int)this.iFunctionId, out mpd)) 
            {
                // 采用时间偏移
                if (mpd.iProcessType == 1)
                {
                    // A positive _targetDelayTime is the delay in minutes. Zero or a negative
                    // value falls back to strCondition, and a non-integer strCondition makes
                    // Create return false.
                    int iCvalue = _targetDelayTime;
                    if (_targetDelayTime <= 0)
                    {
                        if (!int.TryParse(mpd.strCondition, out iCvalue))
                        {
                            LiteCommon.BLog.E(this, "JMN:和开发时参数格式不一致！");
                            return false;
                        }
                    }
                    if (mpd.iPushType == 1) //单个时间
                    {
                        STTime stimeWeekDay=new STTime();
                        if (!this.PraseSingleTime(mpd.strWeekDayTime, ref stimeWeekDay))
                        {
                            return false;
                        }

                        STTime stimeWeekend = new STTime();
                        if (!this.PraseSingleTime(mpd.strWeekEndTime, ref stimeWeekend))
                        {
                            return false;
                        }
                        // 离线时间，间隔离线时间后发送通知
                        for (int i = 0; i < mpd.iOffline_days; i++)
                        {
                            var curTime = Createdt.AddDays(i);
                            var notifydt = new CXGLocalNotification();
                            notifydt.strTitle = mpd.strTitle;
                            notifydt.strContent = mpd.strContent;
                            // The weekend or weekday time is chosen from the calendar day before
                            // the offset is added, so an offset that crosses midnight keeps the
                            // time chosen for that day.
                            if (curTime.DayOfWeek == DayOfWeek.Saturday || curTime.DayOfWeek == DayOfWeek.Sunday)
                            {
                                notifydt.NofityDateTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, stimeWeekend.iHour, stimeWeekend.iMin, 0);
                            }
                            else
                            {
                                notifydt.NofityDateTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, stimeWeekDay.iHour, stimeWeekDay.iMin, 0);
                            }

                            // Example: creation on a Friday with weekday "20:00", weekend "11:00",
                            // iOffline_time 0, a delay of 30 and three days gives Friday 20:30,
                            // Saturday 11:30 and Sunday 11:30.
                            notifydt.NofityDateTime = notifydt.NofityDateTime.AddMinutes(mpd.iOffline_time + iCvalue);
                            if (notifydt.NofityDateTime > DateTime.Now)
                            {
                                if(null == _ltNotify )
                                {
                                    _ltNotify=new List<CXGLocalNotification>();
                                }
                                _ltNotify.Add(notifydt);
                            }
                        }
                    }
                    else if (mpd.iPushType == 2) //范围时间
                    {
                        STTime stimeWeekDayStime = new STTime();
                        STTime stimeWeekDayEtime = new STTime();
                        if (!this.PraseRangeTime(mpd.strWeekDayTime, ref stimeWeekDayStime, ref stimeWeekDayEtime))
                        {
                            return false;
                        }

                        STTime stimeWeekendStime = new STTime();
                        STTime stimeWeekendEtime = new STTime();
                        if (!this.PraseRangeTime(mpd.strWeekEndTime, ref stimeWeekendStime, ref stimeWeekendEtime))
                        {
                            return false;
                        }
                        // Creates a single notification at the creation time plus iOffline_time
                        // plus the delay in minutes, checked against the window of the creation
                        // day.
                        var curTime = Createdt;
                        var notifydt = new CXGLocalNotification();
                        notifydt.strTitle = mpd.strTitle;
                        notifydt.strContent = mpd.strContent;
                        notifydt.NofityDateTime = curTime.AddMinutes(mpd.iOffline_time + iCvalue);
                        if (curTime.DayOfWeek == DayOfWeek.Saturday || curTime.DayOfWeek == DayOfWeek.Sunday)
                        {
                            //当天范围时间一结束，计算下一天才能开始，则不添加
                            var dtStime = new DateTime(curTime.Year, curTime.Month, curTime.Day, stimeWeekendStime.iHour, stimeWeekendStime.iMin, 0);
                            var dtEtime = new DateTime(curTime.Year, curTime.Month, curTime.Day, stimeWeekendEtime.iHour, stimeWeekendEtime.iMin, 0);
                            // Both ends of the window are exclusive and use the creation date.
                            // With 10:16 plus 30 minutes, a window of "09:00,22:00" accepts 10:46,
                            // while any result that lands on the next day fails against the end
                            // time.
                            if (notifydt.NofityDateTime <= dtStime || notifydt.NofityDateTime >= dtEtime)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            var dtStime = new DateTime(curTime.Year, curTime.Month, curTime.Day, stimeWeekDayStime.iHour, stimeWeekDayStime.iMin, 0);
                            var dtEtime = new DateTime(curTime.Year, curTime.Month, curTime.Day, stimeWeekDayEtime.iHour, stimeWeekDayEtime.iMin, 0);
                            if (notifydt.NofityDateTime <= dtStime || notifydt.NofityDateTime >= dtEtime)
                            {
                                return false;
                            }
                        }
                        if (notifydt.NofityDateTime > DateTime.Now)
                        {
                            if (null == _ltNotify)
                            {
                                _ltNotify = new List<CXGLocalNotification>();
                            }
                            _ltNotify.Add(notifydt);
                        }
                    }
                    // Reached for any push type once parsing succeeds, so a type other than 1 or 2
                    // returns true with no entries added.
                    return true;
                }
            }
            else
            {
                LiteCommon.BLog.E(this, "JMN:FunctionID=" + (int)this.iFunctionId + "不在配表中");
            }
            return false;
        }
    }
}
