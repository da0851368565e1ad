/*
 * Holds union teaching data in three classes. UnionTeachingInfo keeps one teaching session's
 * partner role, position, remaining time and direction through settable properties.
 * CUnionTeachApplyMemberInfo describes one applicant, built empty or from an SBInviteTranMsg805
 * message. CUnionTeachInfo groups a teach state, a teach count, the applicant list and the current
 * session. Callers add to that applicant list directly through ApplyMemberInfoList.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    ///     公会教学的数据信息类
    /// </summary>
    public class UnionTeachingInfo
    {
        private int m_iOtherRoleId;
        /// <summary>
        /// Vector3 is a value type, so Position starts at the origin and is never null.
        /// </summary>
        private UnityEngine.Vector3 m_position = UnityEngine.Vector3.zero;
        
        private int m_iSurplusTime;
        private int m_dir;

        public int OtherRoleId
        {
            get { return m_iOtherRoleId; }
            set { m_iOtherRoleId = value; }
        }


        public int SurplusTime
        {
            get { return m_iSurplusTime; }
            set { m_iSurplusTime = value; }
        }
		
		public UnityEngine.Vector3 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }
		
        public int Dir
        {
            get {  return m_dir; }
            set {m_dir = value;}
        }
    }

    /// <summary>
    ///     公会教学申请成员的数据信息类
    /// </summary>
    public class CUnionTeachApplyMemberInfo
    {
        /// <summary>
        /// 角色Id
        /// </summary>
        public int m_iRoleId;

        /// <summary>
        /// 成员等级
        /// </summary>
        public int m_iMemberLevel;

        /// <summary>
        /// 成员巅峰等级
        /// </summary>
        public int m_iMebmerPeakLevel;

        /// <summary>
        /// 帮助教学次数
        /// </summary>
        public int m_iTranNum;

        /// <summary>
        /// 请求被教学次数
        /// </summary>
        public int m_ibeTranNum;

        /// <summary>
        /// 角色名
        /// </summary>
        public string m_sName = "";

        /// <summary>
        /// 是否在教学
        /// </summary>
        public int m_iIsTran;

        /// <summary>
        /// 性别
        /// </summary>
        public int m_iSex;

        public int m_iCareer;

        /// <summary>
        /// Leaves every field at its default, with m_sName as an empty string.
        /// </summary>
        public CUnionTeachApplyMemberInfo()
        {
        }

        /// <summary>
        /// Copies each field of the invite message one to one; roleLevel, for example, becomes
        /// m_iMemberLevel.
        /// </summary>
        public CUnionTeachApplyMemberInfo(message.SBInviteTranMsg805 _msg)
        {
            m_iRoleId = _msg.roleId;
            m_iMemberLevel = _msg.roleLevel;
            m_iMebmerPeakLevel = _msg.rolePeakLevel;
            m_iTranNum = _msg.tranNum;
            m_ibeTranNum = _msg.beTranNum;
            m_sName = _msg.roleName;
            m_iIsTran = _msg.isTran;
            m_iSex = _msg.sex;
            m_iCareer = _msg.career;
        }
    }

    /// <summary>
    ///     公会教学信息的数据信息类
    /// </summary>
    public class CUnionTeachInfo
    {
        private bool m_bTeachState; // 教学状态
        private int m_iTeacherTimes; // 教学次数
        public int m_iTeachRoelId;
        /// <summary>
        /// Created when the object is created, so the list is never null, and ApplyMemberInfoList
        /// always returns this same instance.
        /// </summary>
        private List<CUnionTeachApplyMemberInfo> m_ltApplyMemberInfo = new List<CUnionTeachApplyMemberInfo>();
        /// <summary>
        /// Public and null until a caller assigns a session.
        /// </summary>
        public UnionTeachingInfo m_oTeachingInfo;

        /// <summary>
        /// 获取教学状态
        /// </summary>
        public bool TeachState
        {
            get { return m_bTeachState; }
        }

        /// <summary>
        /// 获取/设置教学次数
        /// </summary>
        public int TeacherTimes
        {
            get { return m_iTeacherTimes; }
            set { m_iTeacherTimes = value; }
        }

        /// <summary>
        /// 获取申请成员信息
        /// </summary>
        public List<CUnionTeachApplyMemberInfo> ApplyMemberInfoList
        {
            get { return m_ltApplyMemberInfo; }
        }

        /// <summary>
        /// 清空申请成员信息
        /// </summary>
        public void ClearApplyMemberInfoList()
        {
            // Empties the list in place, so any reference obtained earlier through
            // ApplyMemberInfoList also sees it empty.
            m_ltApplyMemberInfo.Clear();
        }
    }
}
