/*
 * Holds one divination result received from the server and turns it into display strings. The
 * constructor copies the message fields once. It converts the deadline to the client tick clock by
 * adding the remaining seconds, scaled to milliseconds, to the current CTools.TickCount, so IsEnd,
 * GetDivinationCDTime and that deadline share one time base. The start time stays in Unix seconds,
 * and each date helper rebuilds a local DateTime from it on every call. Text comes from the
 * TxtData and WorldData tables, and each lookup helper returns null when its key is missing.
 */
using RENLABEX.Data;
using LiteExtra;
using message;
using System;
using System.Text;

namespace RENLABEX.Game
{
    public class CDivinationInfo
    {
        /// <summary>
        /// Server id; zero makes IsHave report false.
        /// </summary>
        int m_divinationId;
        /// <summary>
        /// Unix seconds as sent by the server, not a tick value; only the DateTime helpers read it.
        /// </summary>
        int m_startTime;
        /// <summary>
        /// Absolute deadline on the CTools.TickCount clock, in milliseconds; it is not a duration.
        /// </summary>
        int m_lastTime;
        /// <summary>
        /// Key into the WorldData table, used by GetDivinationStartPosition.
        /// </summary>
        int m_worldId;

        public CDivinationInfo(SDivinationResultMsg313 msg)
        {
            m_divinationId = msg.divinationId;
            m_startTime = msg.currTime;
            // Example: with 90 seconds left and TickCount at 500000, the deadline is 90 * 1000 +
            // 500000 = 590000; GetDivinationCDTime divides the same difference by 1000 to get back
            // to seconds.
            m_lastTime = msg.lastTime * 1000 + CTools.TickCount();
            m_worldId = msg.worldId;
        }

        /// <summary>
        /// 占星编号
        /// </summary>
        public int divinationId
        {
            get { return m_divinationId; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public int startTime
        {
            get { return m_startTime; }
        }

        /// <summary>
        /// 维持时间
        /// </summary>
        public int lastTime
        {
            // Returns the stored tick deadline, not the duration the server sent.
            get { return m_lastTime; }
        }
        
        /// <summary>
        /// 世界Id
        /// </summary>
        public int worldId
        {
            get { return m_worldId; }
        }

        /// <summary>
        /// 是否有占星
        /// </summary>
        public bool IsHave
        {
            get
            {
                // Any zero field counts as no divination; this check does not consult the clock,
                // so expiry must be tested with IsEnd.
                if(m_divinationId == 0 || m_startTime == 0 || m_lastTime == 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 是否过期
        /// </summary>
        public bool IsEnd
        {
            get
            {
                // Strictly greater, so at the exact deadline tick the divination still counts as
                // running.
                if(CTools.TickCount() > m_lastTime)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        public string GetDivinationCDTime()
        {
            // Same test as IsEnd; null tells the caller there is nothing left to count down.
            if (CTools.TickCount() > m_lastTime)
            {
                //已经结束
                return null;
            }
            StringBuilder sb = new StringBuilder();
            // Integer division drops the sub-second part, so 1999 ms left gives 1 second and 999
            // ms left gives 0.
            int lastSencond = (this.m_lastTime - CTools.TickCount()) / 1000; //剩余秒
            int lastHour = lastSencond / 3600;
            int lastMin = (lastSencond % 3600) / 60;
            // Example: 3725 seconds gives hour 3725 / 3600 = 1, minutes 125 / 60 = 2 and seconds
            // 125 % 60 = 5.
            lastSencond = (lastSencond % 3600) % 60;
            // There is no zero padding, so that example reads 1:2:5, not 01:02:05, and the hour is
            // not capped at 24.
            sb.Append(lastHour).Append(':').Append(lastMin).Append(':').Append(lastSencond);
            return sb.ToString();
        }

        //天干地支
        public string GetDivinationChineseCalendarStr()
        {
            // m_startTime is read as Unix seconds and converted to device local time, so the year
            // is the local calendar year, like the displayed HH:mm.
            DateTime startTime = new DateTime(1970, 1, 1);
            startTime = startTime.AddSeconds(this.m_startTime);
            // new DateTime(1970, 1, 1) has Unspecified kind, which ToLocalTime treats as UTC, so
            // the epoch-based value shifts into the device time zone here.
            startTime = startTime.ToLocalTime();
            // The stem cycle repeats every 10 years. Remainder 4 selects the first stem entry
            // below, the entries follow in order through 9, and remainders 0 to 3 take the last
            // four.
            int tianGanIndex = (startTime.Year % 10);
            // The branch cycle repeats every 12 years in the same way. Remainder 4 selects the
            // first branch entry, and remainders 0 to 3 take the last four. Example: Year % 10 ==
            // 6 and Year % 12 == 10 pick the third stem and the seventh branch.
            int diZhiIndex = (startTime.Year % 12);

            StringBuilder str = new StringBuilder();

            //天干
            //甲
            if (tianGanIndex == 4 && AData<TxtData>.Dict.ContainsKey(90050111))
            {
                str.Append(AData<TxtData>.Dict[90050111].Txt);
            }
            //乙
            else if (tianGanIndex == 5 && AData<TxtData>.Dict.ContainsKey(90050112))
            {
                str.Append(AData<TxtData>.Dict[90050112].Txt);
            }
            //丙
            else if (tianGanIndex == 6 && AData<TxtData>.Dict.ContainsKey(90050113))
            {
                str.Append(AData<TxtData>.Dict[90050113].Txt);
            }
            //丁
            else if (tianGanIndex == 7 && AData<TxtData>.Dict.ContainsKey(90050114))
            {
                str.Append(AData<TxtData>.Dict[90050114].Txt);
            }
            //戊
            else if (tianGanIndex == 8 && AData<TxtData>.Dict.ContainsKey(90050115))
            {
                str.Append(AData<TxtData>.Dict[90050115].Txt);
            }
            //己
            else if (tianGanIndex == 9 && AData<TxtData>.Dict.ContainsKey(90050116))
            {
                str.Append(AData<TxtData>.Dict[90050116].Txt);
            }
            //庚
            else if (tianGanIndex == 0 && AData<TxtData>.Dict.ContainsKey(90050117))
            {
                str.Append(AData<TxtData>.Dict[90050117].Txt);
            }
            //辛
            else if (tianGanIndex == 1 && AData<TxtData>.Dict.ContainsKey(90050118))
            {
                str.Append(AData<TxtData>.Dict[90050118].Txt);
            }
            //壬
            else if (tianGanIndex == 2 && AData<TxtData>.Dict.ContainsKey(90050119))
            {
                str.Append(AData<TxtData>.Dict[90050119].Txt);
            }
            //癸
            else if (tianGanIndex == 3 && AData<TxtData>.Dict.ContainsKey(90050120))
            {
                str.Append(AData<TxtData>.Dict[90050120].Txt);
            }
            else
            {
                // Reached when the index matched but its text key is missing from the table,
                // because the failed ContainsKey lets the test fall through every other branch.
                // The whole result becomes null rather than half a string.
                return null;
            }

            //地支
            //子
            if (diZhiIndex == 4 && AData<TxtData>.Dict.ContainsKey(90050121))
            {
                str.Append(AData<TxtData>.Dict[90050121].Txt);
            }
            //丑
            else if (diZhiIndex == 5 && AData<TxtData>.Dict.ContainsKey(90050122))
            {
                str.Append(AData<TxtData>.Dict[90050122].Txt);
            }
            //寅
            else if (diZhiIndex == 6 && AData<TxtData>.Dict.ContainsKey(90050123))
            {
                str.Append(AData<TxtData>.Dict[90050123].Txt);
            }
            //卯
            else if (diZhiIndex == 7 && AData<TxtData>.Dict.ContainsKey(90050124))
            {
                str.Append(AData<TxtData>.Dict[90050124].Txt);
            }
            //辰
            else if (diZhiIndex == 8 && AData<TxtData>.Dict.ContainsKey(90050125))
            {
                str.Append(AData<TxtData>.Dict[90050125].Txt);
            }
            //巳
            else if (diZhiIndex == 9 && AData<TxtData>.Dict.ContainsKey(90050126))
            {
                str.Append(AData<TxtData>.Dict[90050126].Txt);
            }
            //午
            else if (diZhiIndex == 10 && AData<TxtData>.Dict.ContainsKey(90050127))
            {
                str.Append(AData<TxtData>.Dict[90050127].Txt);
            }
            //未
            else if (diZhiIndex == 11 && AData<TxtData>.Dict.ContainsKey(90050128))
            {
                str.Append(AData<TxtData>.Dict[90050128].Txt);
            }
            //申
            else if (diZhiIndex == 0 && AData<TxtData>.Dict.ContainsKey(90050129))
            {
                str.Append(AData<TxtData>.Dict[90050129].Txt);
            }
            //酉
            else if (diZhiIndex == 1 && AData<TxtData>.Dict.ContainsKey(90050130))
            {
                str.Append(AData<TxtData>.Dict[90050130].Txt);
            }
            //戌
            else if (diZhiIndex == 2 && AData<TxtData>.Dict.ContainsKey(90050131))
            {
                str.Append(AData<TxtData>.Dict[90050131].Txt);
            }
            //亥
            else if (diZhiIndex == 3 && AData<TxtData>.Dict.ContainsKey(90050132))
            {
                str.Append(AData<TxtData>.Dict[90050132].Txt);
            }
            else
            {
                // Same rule for the branch: a missing key discards the stem text already appended.
                return null;
            }
            // The stem text comes first and the branch text second, with no separator.
            return str.ToString();
        }

        /// <summary>
        /// 开始时间-单位 X时
        /// </summary>
        public string GetDivinationChineseHour()
        {
            // The hour is taken in device local time, like GetDivinationStartTime, so the
            // double-hour matches the displayed HH:mm.
            DateTime startTime = new DateTime(1970, 1, 1);
            startTime = startTime.AddSeconds(this.m_startTime);
            startTime = startTime.ToLocalTime();
            // Hours 23 and 0 share the first double-hour, which straddles midnight, so this test
            // uses OR. Each later band is a half-open range [n, n+2).
            if ((startTime.Hour >= 23 || startTime.Hour < 1) && AData<TxtData>.Dict.ContainsKey(90050133))
            {
                return AData<TxtData>.Dict[90050133].Txt;
            }
            else if (startTime.Hour >= 1 && startTime.Hour < 3 && AData<TxtData>.Dict.ContainsKey(90050134))
            {
                return AData<TxtData>.Dict[90050134].Txt;
            }
            else if (startTime.Hour >= 3 && startTime.Hour < 5 && AData<TxtData>.Dict.ContainsKey(90050135))
            {
                return AData<TxtData>.Dict[90050135].Txt;
            }
            else if (startTime.Hour >= 5 && startTime.Hour < 7 && AData<TxtData>.Dict.ContainsKey(90050136))
            {
                return AData<TxtData>.Dict[90050136].Txt;
            }
            else if (startTime.Hour >= 7 && startTime.Hour < 9 && AData<TxtData>.Dict.ContainsKey(90050137))
            {
                return AData<TxtData>.Dict[90050137].Txt;
            }
            else if (startTime.Hour >= 9 && startTime.Hour < 11 && AData<TxtData>.Dict.ContainsKey(90050138))
            {
                return AData<TxtData>.Dict[90050138].Txt;
            }
            else if (startTime.Hour >= 11 && startTime.Hour < 13 && AData<TxtData>.Dict.ContainsKey(90050139))
            {
                return AData<TxtData>.Dict[90050139].Txt;
            }
            else if (startTime.Hour >= 13 && startTime.Hour < 15 && AData<TxtData>.Dict.ContainsKey(90050140))
            {
                // Example: a local start time of 14:30 has Hour 14 and lands in this 13-to-15
                // band, the eighth entry.
                return AData<TxtData>.Dict[90050140].Txt;
            }
            else if (startTime.Hour >= 15 && startTime.Hour < 17 && AData<TxtData>.Dict.ContainsKey(90050141))
            {
                return AData<TxtData>.Dict[90050141].Txt;
            }
            else if (startTime.Hour >= 17 && startTime.Hour < 19 && AData<TxtData>.Dict.ContainsKey(90050142))
            {
                return AData<TxtData>.Dict[90050142].Txt;
            }
            else if (startTime.Hour >= 19 && startTime.Hour < 21 && AData<TxtData>.Dict.ContainsKey(90050143))
            {
                return AData<TxtData>.Dict[90050143].Txt;
            }
            else if (startTime.Hour >= 21 && startTime.Hour < 23 && AData<TxtData>.Dict.ContainsKey(90050144))
            {
                return AData<TxtData>.Dict[90050144].Txt;
            }
            // The twelve bands together cover every hour from 0 to 23. This is reached only when
            // the matching band's text key is missing.
            return null;
        }

        /// <summary>
        /// 开始占星时间
        /// </summary>
        public string GetDivinationStartTime()
        {
            DateTime startTime = new DateTime(1970, 1, 1);
            startTime = startTime.AddSeconds(this.m_startTime);
            // This converts to device local time before formatting.
            startTime = startTime.ToLocalTime();
            // HH is the two-digit 24-hour clock, so 9:05 pm formats as 21:05.
            return startTime.ToString("HH:mm");
        }

        /// <summary>
        /// 开始占星对应的地名
        /// </summary>
        public string GetDivinationStartPosition()
        {
            // The worldId property reads m_worldId; an id absent from the table yields null
            // instead of throwing.
            if (AData<WorldData>.Dict.ContainsKey(this.worldId))
            {
                return AData<WorldData>.Dict[this.worldId].name;
            }
            return null;
        }
    }
}
