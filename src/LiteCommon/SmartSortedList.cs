/*
 * Keeps items in ascending order under a comparison delegate given at construction, so the indexer
 * and ToArray read them sorted. Items enter only through the + operator and leave only through -,
 * which call the private Add and Remove. Both find their position with FindSameOrNearestBigger, a
 * binary search followed by a walk across equal items. Items that compare equal stay in insertion
 * order, because Add places each one after the last equal item and Remove takes out that last one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LiteCommon
{
    [UnConfuse]
    public class SmartSortedList<T>
    {
        [UnConfuse]
        public delegate int Compare(T _A, T _B);

        #region 成员变量

        private Compare m_Compare;
        private IList<T> m_List = new List<T>();
        #endregion

        #region 构造/析构
        [UnConfuse]
        public SmartSortedList(Compare _Compare)
        {
            // Rejecting a null delegate here lets every later search call it without checking.
            if (_Compare == null)
            {
                throw new System.ArgumentNullException("_Compare");
            }
            m_Compare = _Compare;
        }
        #endregion

        #region 属性

        [UnConfuse]
        public T this[int _Idx]
        {
            get
            {
                if (_Idx < 0 || _Idx >= m_List.Count)
                {
                    throw new System.IndexOutOfRangeException();
                }
                return m_List[_Idx];
            }
        }

        [UnConfuse]
        public int Count
        {
            get
            {
                return m_List.Count;
            }
        }
        #endregion

        #region 公开方法
        [UnConfuse]
        public bool Contains(T _Item)
        {
            // True when any stored item compares as zero against the argument, which need not be
            // the same object.
            bool _IsEqual = false;
            FindSameOrNearestBigger(_Item, out _IsEqual);
            return _IsEqual;
        }

        [UnConfuse]
        public SmartSortedList<T> Clear()
        {
            m_List.Clear();
            return this;
        }

        [UnConfuse]
        public T[] ToArray()
        {
            T[] _Items = new T[m_List.Count];
            for (int i = 0; i < m_List.Count; i++)
            {
                _Items[i] = m_List[i];
            }
            return _Items;
        }
        #endregion

        #region 操作符重载

        [UnConfuse]
        public static SmartSortedList<T> operator +(SmartSortedList<T> _List, T _Item)
        {
            // A null list is passed back with nothing added.
            if (_List == null)
            {
                return _List;
            }
            _List.Add(_Item);
            return _List;
        }

        [UnConfuse]
        public static SmartSortedList<T> operator -(SmartSortedList<T> _List, T _Item)
        {
            if (_List == null)
            {
                return _List;
            }
            _List.Remove(_Item);
            return _List;
        }
        #endregion

        #region 实现方法
        private SmartSortedList<T> Add(T _Item, bool _Last = true)
        {
            if (m_List.Count <= 0)
            {
                m_List.Insert(0, _Item);
                return this;
            }
            bool _IsEqual;
            int _Idx = this.FindSameOrNearestBigger(_Item, out _IsEqual, _Last);
            // Example: adding 3 to [1,3,3,5] finds index 2, the last 3, then steps to 3, giving
            // [1,3,3,3,5]; adding 4 finds no match at index 3, giving [1,3,3,4,5].
            if (_IsEqual && _Last)
            {
                _Idx += 1;
            }
            m_List.Insert(_Idx, _Item);
            return this;
        }

        private SmartSortedList<T> Remove(T _Item, bool _Last = true)
        {
            bool _IsEqual;
            int _Idx = this.FindSameOrNearestBigger(_Item, out _IsEqual, _Last);
            // When no item compares equal, the list is left as it is; otherwise the last item of
            // the equal run is removed.
            if (!_IsEqual)
            {
                return this;
            }
            m_List.RemoveAt(_Idx);
            return this;
        }

        private SmartSortedList<T> RemoveAt(int _Idx)
        {
            if (_Idx < 0 || _Idx >= m_List.Count)
            {
                return this;
            }
            m_List.RemoveAt(_Idx);
            return this;
        }

        /// <summary>
        /// On a miss, returns the index of the first item greater than the argument, or Count when
        /// there is none, which is the insertion point. On a hit, returns the last or first index
        /// of the equal run, chosen by _Last.
        /// </summary>
        private int FindSameOrNearestBigger(T _Item, out bool _IsEqual, bool _Last = true)
        {
            //折半查找
            bool _SameFound = false;
            int _Begin = 0;
            int _End = m_List.Count;
            int _MidIdx = (_Begin + _End) / 2;
            // The search range is half-open, from _Begin up to but not including _End, so an empty
            // list skips the loop and returns 0.
            while (_End - _Begin > 0)
            {
                int _Compare = m_Compare.Invoke(_Item, m_List[_MidIdx]);
                if (_Compare == 0)
                {
                    _SameFound = true;
                    break;
                }
                if (_Compare > 0)
                {
                    _Begin = _MidIdx + 1;
                }
                else
                {
                    _End = _MidIdx;
                }
                _MidIdx = (_Begin + _End) / 2;
            }

            //找到最靠后或最靠前的相等元素
            if (_SameFound)
            {
                _IsEqual = true;
                int _NextIdx;
                // A hit can land anywhere inside a run of equal items, so this steps one index at
                // a time to the end of the run.
                while (_MidIdx >= 0 && _MidIdx < m_List.Count)
                {
                    _NextIdx = _MidIdx;
                    if (_Last)//相等元素最后入
                    {
                        _NextIdx += 1;
                    }
                    else   //相等元素最先入
                    {
                        _NextIdx -= 1;
                    }

                    if (_NextIdx < 0 || _NextIdx >= m_List.Count)
                    {
                        break;
                    }

                    if (m_Compare.Invoke(_Item, m_List[_NextIdx]) != 0)
                    {
                        break;
                    }
                    _MidIdx = _NextIdx;
                }
            }
            else
            {
                _IsEqual = false;
            }
            return _MidIdx;
        }
        #endregion

        #region debug
        [UnConfuse]
        public override string ToString()
        {
            // For example, a list of four ints shows as Int32[4].
            return typeof(T).Name + "[" + m_List.Count + "]";
        }
        #endregion
    }
}
