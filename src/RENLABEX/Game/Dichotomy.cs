/*
 * Binary search and sorted insertion for a List<T> kept in ascending order by the supplied
 * comparer. Find returns the index of an element that compares equal to aFind, or -1. It checks
 * both ends before halving the range. Insert puts aInsert where the order under that same comparer
 * is preserved, and does nothing for a null list or comparer. Both methods depend on the list
 * already being sorted by that comparer.
 */
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class Dichotomy
    {
        /// <summary>
        /// A null comparer, an empty list, or a value outside the first/last range returns -1
        /// without entering the loop. Example: finding 6 in [2,4,6,8] passes both end checks. Then
        /// mid=1 (4&lt;6) sets left=2, and mid=2 matches, returning 2. With duplicates, any
        /// matching index may come back.
        /// </summary>
        public static int Find<T>(List<T> lt, T aFind, IComparer<T> compare)
        {
            if (compare == null)
            {
                return -1;
            }
            int left = 0, right = lt.Count - 1;
            if (left > right)
            {
                return -1;
            }
            int nRes = compare.Compare(aFind, lt[0]);
            if (nRes < 0)
            {
                return -1;
            }
            if (nRes == 0)
            {
                return 0;
            }

            nRes = compare.Compare(aFind, lt[right]);
            if (nRes > 0)
            {
                return -1;
            }
            if (nRes == 0)
            {
                return right;
            }

            // Every step either returns or shrinks [left, right] by at least one, so the loop
            // ends.
            while (true)
            {
                nRes = 0;
                int nMid = 0;
                if (left == right)
                {
                    nRes = compare.Compare(aFind, lt[left]);
                    if (nRes == 0)
                    {
                        return left;
                    }
                    return -1;
                }
                else if (left > right)
                {
                    return -1;
                }
                nMid = (left + right) / 2;
                nRes = compare.Compare(aFind, lt[nMid]);
                if (nRes == 0)
                {
                    return nMid;
                }
                else if (nRes > 0)
                {
                    left = nMid + 1;
                }
                else
                {
                    right = nMid - 1;
                }
            }
        }

        /// <summary>
        /// Ties are placed before an equal first element (&lt;= 0 inserts at 0), after an equal
        /// last element (&gt;= 0 appends), and at nMid when a middle element matches. Equal
        /// elements therefore do not keep their insertion order. Example: inserting 4 into
        /// [1,3,5,7] ends at index 2, giving [1,3,4,5,7].
        /// </summary>
        public static void Insert<T>(List<T> lt, T aInsert, IComparer<T> compare)
        {
            if (lt == null || compare == null)
            {
                return;
            }
            int left = 0, right = lt.Count - 1;
            if (left > right)
            {
                lt.Add(aInsert);
                return;
            }
            if (compare.Compare(aInsert, lt[0]) <= 0)
            {
                lt.Insert(0, aInsert);
                return;
            }
            if (compare.Compare(aInsert, lt[right]) >= 0)
            {
                lt.Add(aInsert);
                return;
            }
            int nRes = 0;
            int nMid = 0;
            // Invariant: elements before left compare below aInsert and elements after right
            // compare above it. When the range collapses, the insert slot is therefore fixed.
            while (true)
            {
                nRes = 0;
                nMid = 0;
                if (left == right)
                {
                    nRes = compare.Compare(aInsert, lt[left]);
                    if (nRes <= 0)
                    {
                        lt.Insert(left, aInsert);
                        return;
                    }
                    else
                    {
                        lt.Insert(left + 1, aInsert);
                        return;
                    }
                }
                nMid = (left + right) / 2;
                nRes = compare.Compare(aInsert, lt[nMid]);
                if (nRes == 0)
                {
                    lt.Insert(nMid, aInsert);
                    return;
                }
                else if (nRes > 0)
                {
                    left = nMid + 1;
                    if (left <= right)
                    {
                        continue;
                    }
                    // left passed right, so right was nMid and the slot is just after lt[nMid].
                    lt.Insert(nMid + 1, aInsert);
                    return;
                }
                else
                {
                    right = nMid - 1;
                    if (left > right)
                    {
                        // right dropped below left, so the slot is at nMid, just before the larger
                        // element.
                        lt.Insert(nMid, aInsert);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 任务byType链表处理
    /// \brief 根据type分类的任务链表数据结构
    /// </summary>
    public class CTaskListByType
    {
        /// <summary>
        /// 主任务是MAIN, 每日任务是DAILY
        /// </summary>
        public Data.E_TaskType eType = Data.E_TaskType.MAIN;

        /// <summary>
        /// 对应type的任务链表
        /// </summary>
        public List<CTaskInfo> ltTaskList = new List<CTaskInfo>();
    }
}
