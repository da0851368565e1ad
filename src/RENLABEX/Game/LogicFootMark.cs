/*
 * Holds the client-side footprint state. FootMarkSystemInfo keeps the equipped footprint, grade,
 * level, experience, bless value and a list of CFootMarkInfo entries, and Create rebuilds all of
 * it from one server message. Create clears the list, adds each entry through AddFootMarkInfo,
 * then calls SetFootMarkType, which compares the level row's grade with the current grade to pick
 * the upgrade type. CFootMarkInfo looks up its table row by id on every read, and SortFootMarks
 * uses those rows to put open entries first.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;
using message;

namespace RENLABEX.Game
{

    public class FootMarkSystemInfo
    {
        private int m_nCurFootMark;

        /// <summary>
        /// 脚印阶级
        /// </summary>
        private int m_nGrade;

        /// <summary>
        /// 等级ID
        /// </summary>
        private int m_nLevel;

        /// <summary>
        /// 经验值
        /// </summary>
        private int m_nExp;

        /// <summary>
        /// Filled through AddFootMarkInfo, which updates an existing entry instead of adding a
        /// second one with the same id.
        /// </summary>
        private List<CFootMarkInfo> m_ltFootMarks = new List<CFootMarkInfo>();

        private bool m_bIsUse;

        /// <summary>
        /// Set only in Create, from msg.bless.
        /// </summary>
        public int CurBlessValue;

        private EFootMarkUpgradeType m_CurGradeType;

        private FootMarkGradeData m_aFootMarkGradeData;

        public List<CFootMarkInfo> FootMarks
        {
            get { return m_ltFootMarks; }
        }

        /// <summary>
        /// 当前装备的脚步ID
        /// </summary>
        public int CurFootMark
        {
            get { return m_nCurFootMark; }
            set { m_nCurFootMark = value; }
        }

        /// <summary>
        /// 当前脚步阶级
        /// </summary>
        public int CurGrade
        {
            get { return m_nGrade; }
            set { m_nGrade = value; }
        }

        /// <summary>
        /// 当前脚步等级
        /// </summary>
        public int CurLevel
        {
            get { return m_nLevel; }
            set { m_nLevel = value; }
        }
        /// <summary>
        /// 当前脚步等级经验值
        /// </summary>
        public int CurExp
        {
            get { return m_nExp; }
            set { m_nExp = value; }
        }

        /// <summary>
        /// 是否正在使用脚印不允许刷新
        /// </summary>
        public bool BUseFootMark
        {
            get { return m_bIsUse; }
            set { m_bIsUse = value; }
        }


        /// <summary>
        /// Updates the first entry whose id matches, or appends a new one at the end, so list order
        /// is arrival order until SortFootMark runs.
        /// </summary>
        public void AddFootMarkInfo(int nFootMarkId, int nTimeLimit, bool bOpen)
        {
            bool isExt = false;
            for (int i = 0; i < m_ltFootMarks.Count; i++)
            {
                if (m_ltFootMarks[i].FootMarkId == nFootMarkId)
                {
                    m_ltFootMarks[i].Open = bOpen;
                    // The int time limit is stored in the long LeftTime.
                    m_ltFootMarks[i].LeftTime = nTimeLimit;
                    isExt = true;
                    break;
                }
            }

            if (isExt == false)
            {
                CFootMarkInfo footMarkInfo = new CFootMarkInfo();
                footMarkInfo.LeftTime = nTimeLimit;
                footMarkInfo.FootMarkId = nFootMarkId;
                footMarkInfo.Open = bOpen;

                m_ltFootMarks.Add(footMarkInfo);
            }
        }

        //清除脚步
        public void RemoveFootMark(int nFootMarkId)
        {
            // Open is set to false before removal, so other holders of the same entry object see
            // it as closed.
            for (int i = 0; i < m_ltFootMarks.Count; i++)
            {
                if (m_ltFootMarks[i] != null &&m_ltFootMarks[i].FootMarkId == nFootMarkId)
                {
                    m_ltFootMarks[i].Open = false;
                    m_ltFootMarks.Remove(m_ltFootMarks[i]);
                }
            }
        }

        /// <summary>
        /// List.Sort is not stable, so entries that SortFootMarks rates equal may swap places.
        /// </summary>
        public void SortFootMark()
        {
            m_ltFootMarks.Sort(SortFootMarks);
        }

        /// <summary>
        /// Open entries come before closed ones, and within the same state ascending sort_id
        /// decides; if either entry has no table row they rate equal. Example: a open with sort_id
        /// 5 and b closed with sort_id 1 gives -1, so a comes first.
        /// </summary>
        public int SortFootMarks(CFootMarkInfo a, CFootMarkInfo b)
        {
            if (a.CurFootMarkData == null || b.CurFootMarkData == null)
                return 0;
            if (a.Open && b.Open)
            {
                if (a.CurFootMarkData.sort_id > b.CurFootMarkData.sort_id)
                    return 1;
                else if (a.CurFootMarkData.sort_id < b.CurFootMarkData.sort_id)
                    return -1;
            }
            else if (a.Open && !b.Open)
                return -1;
            else if (!a.Open && b.Open)
                return 1;
            else if (!a.Open && !b.Open)
            {
                if (a.CurFootMarkData.sort_id > b.CurFootMarkData.sort_id)
                    return 1;
                else if (a.CurFootMarkData.sort_id < b.CurFootMarkData.sort_id)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// A full rebuild: any footprint missing from the message is dropped from the list.
        /// </summary>
        public void Create(SSendFootMarkInfoMsg2560 msg)
        {
            m_nGrade = msg.gradeId;
            m_nCurFootMark = msg.currFootId;
            m_nLevel = msg.levelId;
            m_nExp = msg.levelValue;
            CurBlessValue = msg.bless;
            // The cached grade table row is cleared here, so CurFootMarkGradeData looks up
            // the row for the current grade on its next read.
            m_aFootMarkGradeData = null;
            m_ltFootMarks.Clear();

            // A null or empty footInfos leaves the list empty.
            if (msg.footInfos != null && msg.footInfos.Count > 0)
            {
                for (int i = 0; i < msg.footInfos.Count; i++)
                {
                    AddFootMarkInfo(msg.footInfos[i].foottId, msg.footInfos[i].limitRemoveTime, msg.footInfos[i].isOpen);
                }
            }
            // Must run after grade and level are set, because it reads m_nLevel and m_nGrade.
            SetFootMarkType();
        }

        /// <summary>
        /// An id of 0 is replaced by GetGradeMinFootMarkId before the search, and the loop returns
        /// true if any entry matches.
        /// </summary>
        public bool ExistFootMarkById(int nFootMarkId)
        {
            if (nFootMarkId == 0)
            {
                CLogicFootMark logicFootMark = CGameMaster.Instance.MoudlePlay.LogicFootMark;
                nFootMarkId = logicFootMark.GetGradeMinFootMarkId();
            }
            bool isHAve = false;
            if (m_ltFootMarks != null)
            {
                for (int i = 0; i < m_ltFootMarks.Count; i++)
                {
                    if (m_ltFootMarks[i].FootMarkId == nFootMarkId)
                    {
                        isHAve = true;
                    }
                }
            }
            return isHAve;
        }

        /// <summary>
        /// Returns the first entry with the id, or null when none matches.
        /// </summary>
        public CFootMarkInfo GetFootMarkInfo(int nFootMarkId)
        {
            if (m_ltFootMarks != null)
            {
                for (int i = 0; i < m_ltFootMarks.Count; i++)
                {
                    if (m_ltFootMarks[i].FootMarkId == nFootMarkId)
                    {
                        return m_ltFootMarks[i];
                    }
                }
            }
            return null;
        }

        public EFootMarkUpgradeType CurGradeType
        {
            get { return m_CurGradeType; }
            set { m_CurGradeType = value; }
        }

        /// <summary>
        /// The table lookup runs only while the cache is null, so a grade with no row is looked up
        /// again on every read; the setter can replace the cached row.
        /// </summary>
        public FootMarkGradeData CurFootMarkGradeData
        {
            get
            {
                if (m_aFootMarkGradeData == null)
                {
                    FootMarkGradeData.Dict.TryGetValue(m_nGrade, out m_aFootMarkGradeData);
                }
                return m_aFootMarkGradeData;
            }
            set
            {
                m_aFootMarkGradeData = value;
            }
        }

        /// <summary>
        /// 找到当前 阶---------是否有升阶，阶升级 还有就是升级
        /// </summary>
        public void SetFootMarkType()
        {
            // A missing level row leaves the current type unchanged. A row grade above the current
            // grade gives Orders, and an equal or lower one gives RisingStar; example: row grade 4
            // with current grade 3 gives Orders.
            FootMarkLevelData footMarkLevelData = null;
            FootMarkLevelData.Dict.TryGetValue(m_nLevel, out footMarkLevelData);
            if (footMarkLevelData != null)
            {
                if (footMarkLevelData.grade == m_nGrade) //如果表里的是活动阶级或者任务阶级就是升级
                {
                    m_CurGradeType = EFootMarkUpgradeType.RisingStar;
                }
                else if (footMarkLevelData.grade > m_nGrade) //如果是表里是下一阶就是升阶
                {
                    m_CurGradeType = EFootMarkUpgradeType.Orders;
                }
                else
                {
                    m_CurGradeType = EFootMarkUpgradeType.RisingStar;
                }
            }
        }

    }


    /// <summary>
    /// 脚印系统中单个脚印的信息
    /// </summary>
    public class CFootMarkInfo
    {

        public bool Open { get; set; }

        public int FootMarkId { get; set; }

        private bool m_bCanUnLock;

        public bool bCanUnLock
        {
            get { return m_bCanUnLock; }
            set { m_bCanUnLock = value; }
        }

        /// <summary>
        /// 获取脚印数据
        /// </summary>
        public FootMarkData CurFootMarkData
        {
            // Looked up on every read, never cached; returns null when the id is not in the table.
            get
            {
                if (AData<FootMarkData>.Dict.ContainsKey(FootMarkId))
                {
                    return AData<FootMarkData>.Dict[FootMarkId];
                }
                return null;
            }
        }
        private long m_LeftTime;
        /// <summary>
        /// 剩余时间
        /// </summary>
        public long LeftTime
        {
            get { return m_LeftTime; }
            set { m_LeftTime = value; }
        }
    }
}
