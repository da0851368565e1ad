/*
 * Turns a number of seconds into a clock string with two-digit fields, "mm:ss" under an hour and
 * "hh:mm:ss" from an hour on.
 */
using UnityEngine;

namespace LiteCommon
{
    public class TimeFormatter
    {
        private static int OneHour = 3600;
        private static int OneMininue = 60;

        /// <summary>
        /// 格式化时间（hh:mm:ss）
        /// </summary>
        public static string FormatSToHMS(int _time)
        {
            // Example: 3725 gives hour 1 with 125 left over, so minute 2 and second 5, printed
            // "01:02:05"; 59 gives "00:59". Hours are not capped, so 360000 prints "100:00:00".
            int _hour = _time / OneHour;
            int _minute = 0;
            int _second = 0;
            if (_hour > 0)
            {
                _minute = _time % OneHour / OneMininue;
                _second = _minute > 0 ? _time % OneHour % OneMininue : _time % OneHour;
            }
            else
            {
                _minute = _time / OneMininue;
                _second = _minute > 0 ? _time % OneMininue : _time;
            }
            if (_hour > 0)
            {
                return string.Format("{0:00}:{1:00}:{2:00}", _hour, _minute, _second);
            }
            return string.Format("{0:00}:{1:00}", _minute, _second);
        }
    }
}
