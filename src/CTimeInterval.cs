/*
 * Rate-limits actions per interval type by storing the tick of the last accepted call, keyed by
 * the enum value cast to int.
 */
using System.Collections.Generic;

public class CTimeInterval
{
    static private Dictionary<int, int> m_TimeIntervalDic = new Dictionary<int, int>();


	/// <summary>
	/// Rejected calls leave the stored tick unchanged. With a stored tick of 1000 and _Time 500, a
	/// call at 1400 returns false and a call at 1500 returns true and stores 1500.
	/// </summary>
	static public bool Interval(E_TIME_INTERVAL_TYPE _Type,int _Time)
    {
        //如果队列没有那么第一次操作一定会成功
        if (!m_TimeIntervalDic.ContainsKey((int)_Type))
        {
            m_TimeIntervalDic.Add((int)_Type, CTools.TickCount());
            return true;
        }
        else
        {
            if (CTools.TickCount() - m_TimeIntervalDic[(int)_Type] >= _Time)
            {
                m_TimeIntervalDic[(int)_Type] = CTools.TickCount();
                return true;
            }  
        }

        return false;        
    }

    /// <summary>
    /// Removing the entry makes the next Interval call for this type succeed.
    /// </summary>
    static public void ClearInterval(E_TIME_INTERVAL_TYPE _Type)
    {
        if (m_TimeIntervalDic.ContainsKey((int)_Type))
        {
            m_TimeIntervalDic.Remove((int)_Type);
        }
    }

    static public void Clear()
    {
        m_TimeIntervalDic.Clear();
    }
}
