/*
 * Orders weekly activities by parsed opening time, then by parsed end time when openings are
 * equal, for any sort that takes an IComparer.
 */
namespace RENLABEX.Game
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class ActivityTimeCompare : IComparer<CWeekActivity>
    {
        public int Compare(CWeekActivity x, CWeekActivity y)
        {
            if (x == null)
            {
                // A null sorts before any activity, and two nulls compare equal.
                return (y == null) ? 0 : -1;
            }
            if (y == null)
            {
                return 1;
            }
            DateTime time = x.aActivityInfo.DateTimeParse(x.aActivityTimeRange.strOpenTime, false);
            DateTime time2 = y.aActivityInfo.DateTimeParse(y.aActivityTimeRange.strOpenTime, false);
            int num = time.CompareTo(time2);
            if (num == 0)
            {
                // End times are parsed with true as the second argument, while opening times use
                // false.
                time = x.aActivityInfo.DateTimeParse(x.aActivityTimeRange.strEndTime, true);
                time2 = y.aActivityInfo.DateTimeParse(y.aActivityTimeRange.strEndTime, true);
                num = time.CompareTo(time2);
            }
            return num;
        }
    }
}
