using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A queue over a fixed ring of slots. When the ring is full, pushing drops the oldest item, so
/// the queue keeps the latest 'capacity' items in order.
/// </summary>
public class CircleQueue<T> : IEnumerable<T>
{
    private T[] m_arrItem;
    private int m_nHead = 0;
    private int m_nCount = 0;

    public CircleQueue(int nCapacity)
    {
        m_arrItem = new T[nCapacity > 0 ? nCapacity : 1];
    }

    public int Count
    {
        get { return m_nCount; }
    }

    public bool IsEmpty()
    {
        return m_nCount == 0;
    }

    public void Push(T item)
    {
        if (m_nCount == m_arrItem.Length)
        {
            m_arrItem[m_nHead] = item;
            m_nHead = (m_nHead + 1) % m_arrItem.Length;
            return;
        }
        m_arrItem[(m_nHead + m_nCount) % m_arrItem.Length] = item;
        m_nCount++;
    }

    /// <summary>
    /// Takes the oldest item; an empty queue gives default(T).
    /// </summary>
    public T Pop()
    {
        if (m_nCount == 0)
        {
            return default(T);
        }
        T item = m_arrItem[m_nHead];
        m_arrItem[m_nHead] = default(T);
        m_nHead = (m_nHead + 1) % m_arrItem.Length;
        m_nCount--;
        return item;
    }

    /// <summary>
    /// The oldest item, left in the queue; an empty queue gives default(T).
    /// </summary>
    public T FrontItem()
    {
        return m_nCount == 0 ? default(T) : m_arrItem[m_nHead];
    }

    public void Clear()
    {
        for (int i = 0; i < m_arrItem.Length; i++)
        {
            m_arrItem[i] = default(T);
        }
        m_nHead = 0;
        m_nCount = 0;
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < m_nCount; i++)
        {
            yield return m_arrItem[(m_nHead + i) % m_arrItem.Length];
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
