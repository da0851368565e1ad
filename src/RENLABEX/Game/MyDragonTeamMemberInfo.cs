/*
 * Holds the members of the player's cross-server team. DragonTeamMemberInfo copies one member
 * message into public fields. MyDragonTeamMemberManage rebuilds its member list from a member
 * table message and sorts it with online members first. The manager also looks up and removes
 * members by role id and moves the leader post between members. All of this works on the shared
 * m_ltDragonTeamMenberList, which stays null until the first non-null SetUp.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 玩家的小队信息
    /// </summary>
    public class DragonTeamMemberInfo
    {
        /// <summary>
        /// 玩家的小队信息
        /// </summary>
        /// <param name="info"></param>
        public DragonTeamMemberInfo(DragonGroupMemberInfo info)
        {
            SetUp(info);
        }

        /// <summary>
        /// 玩家的小队信息
        /// </summary>
        /// <param name="info"></param>
        public void SetUp(DragonGroupMemberInfo info)
        {
            // SetUp can be called again on an existing object to refresh it, and every field is
            // overwritten from the message, so none keeps an older value.
            nRoleId = info.roleId;
            strName = info.roleNmae;
            eRoleSex = (E_Sex)info.roleSex;
            nRoleCareer = info.career;
            nLevel = info.level;
            nPaekLevel = info.peaklevel;
            ePost = (DragonTeamPost)info.position;
            nPower = info.battlePower;
            nLeaveTime = (int)info.offlineTime;
            // Sworn is true only when the message value is exactly 1.
            bSworn = (info.sworn == 1);
            nAmuletStep = info.amuletStep;
            eAmuletType = (AmuletType)info.amuletType;
            strSwornName = info.swornTitle;
            nHonorLevel = info.powerRankLevel;
            m_nTeamTargetId = info.teamTargetId;
            m_nTeamState = info.joinTeamState;
            m_nTeamId = info.teamId;
        }

        /// <summary>
        /// 跨服小队玩家id
        /// </summary>
        public int nRoleId;

        /// <summary>
        /// 跨服小队玩家昵称
        /// </summary>
        public string strName;

        /// <summary>
        /// 跨服小队玩家性别
        /// </summary>
        public E_Sex eRoleSex;

        /// <summary>
        /// 跨服小队玩家职业Id
        /// </summary>
        public int nRoleCareer;

        /// <summary>
        /// 跨服小队玩家等级
        /// </summary>
        public int nLevel;

        /// <summary>
        /// 跨服小队玩家巅峰等级
        /// </summary>
        public int nPaekLevel;

        /// <summary>
        /// 跨服小队玩家是否已结拜
        /// </summary>
        public bool bSworn;

        /// <summary>
        /// 玩家的护符
        /// </summary>
        public AmuletType eAmuletType;

        /// <summary>
        /// 玩家的护符阶位
        /// </summary>
        public int nAmuletStep;

        /// <summary>
        /// 跨服小队离线时间，如果是0则表示在线
        /// </summary>
        public int nLeaveTime;

        /// <summary>
        /// 跨服小队职位
        /// </summary>
        public DragonTeamPost ePost;

        /// <summary>
        /// 跨服小队玩家战力
        /// </summary>
        public int nPower;

        /// <summary>
        /// 跨服小队玩家的结拜名
        /// </summary>
        public string strSwornName;

        /// <summary>
        /// 跨服小队玩家战盟登坛等级
        /// </summary>
        public int nHonorLevel;

        /// <summary>
        /// 跨服小队玩家的目标Id
        /// </summary>
        public int m_nTeamTargetId;

        /// <summary>
        /// 跨服小队玩家的上小队状态
        /// </summary>
        public int m_nTeamState;

        /// <summary>
        /// 跨服小队玩家的小队Id
        /// </summary>
        public int m_nTeamId;


        /// <summary>
        /// 玩家是否是小队队长
        /// </summary>
        /// <returns></returns>
        public bool BIsLeader()
        {
            return ePost == DragonTeamPost.TeamHead;
        }

        /// <summary>
        /// 获取结拜称号
        /// </summary>
        /// <returns></returns>
        public string GetSwornTitleName()
        {
            return strSwornName;

        }
    }

    /// <summary>
    /// 当前玩家小队成员信息管理
    /// </summary>
    public class MyDragonTeamMemberManage
    {
        /// <summary>
        /// 所有玩家信息列表
        /// </summary>
        public List<DragonTeamMemberInfo> m_ltDragonTeamMenberList = null;

        /// <summary>
        /// 当前小队的人数
        /// </summary>
        public int nRoleNum
        {
            get
            {
                // Zero while no member table has been loaded.
                if (m_ltDragonTeamMenberList != null)
                {
                    return m_ltDragonTeamMenberList.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// 玩家小队成员管理
        /// </summary>
        /// <param name="msg"></param>
        public MyDragonTeamMemberManage(DragonGroupMemberInfoTab msg)
        {
            SetUp(msg);
        }

        /// <summary>
        /// 玩家小队成员管理
        /// </summary>
        /// <param name="msg"></param>
        public void SetUp(DragonGroupMemberInfoTab msg)
        {
            // A null message leaves the current list untouched, including leaving it null before
            // the first load.
            if (msg == null)
            {
                return;
            }
            // Each call builds fresh DragonTeamMemberInfo objects, so references obtained earlier
            // from GetDragonTeamMemberInfoByRoleId are no longer in the list afterwards.
            if (m_ltDragonTeamMenberList == null)
            {
                m_ltDragonTeamMenberList = new List<DragonTeamMemberInfo>();
            }
            else
            {
                m_ltDragonTeamMenberList.Clear();
            }
            for (int i = 0; i < msg.memberlist.Count; i++)
            {
                m_ltDragonTeamMenberList.Add(new DragonTeamMemberInfo(msg.memberlist[i]));
            }

            m_ltDragonTeamMenberList.Sort(SortDragonTeamMemberList);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int SortDragonTeamMemberList(DragonTeamMemberInfo x, DragonTeamMemberInfo y)
        {
            // num is -1, so returning num puts x first and returning -num puts y first.
            int num = -1;
            if (x.nLeaveTime == y.nLeaveTime)
            {
                if (x.nPaekLevel == y.nPaekLevel)
                {
                    // Full ties are reported as equal.
                    if (x.nLevel > y.nLevel)
                        return num;
                    else if (x.nLevel == y.nLevel)
                        return 0;
                    else
                        return -num;
                }
                else
                {
                    if (x.nPaekLevel > y.nPaekLevel)
                        return num;
                    else
                        return -num;
                }
            }
            else
            {
                // The leave times differ here, so at most one of them is zero, and a zero on
                // either side puts that member first.
                if (x.nLeaveTime == 0)
                {
                    return num;
                }
                else if (y.nLeaveTime == 0)
                {
                    return -num;
                }
                else
                {
                    if (x.nLeaveTime > y.nLeaveTime)
                        return num;
                    else
                        return -num;
                }

            }

        }

        /// <summary>
        /// 根据id获取小队信息
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <returns></returns>
        public DragonTeamMemberInfo GetDragonTeamMemberInfoByRoleId(int nRoleId)
        {
            if (m_ltDragonTeamMenberList != null)
            {
                // Null slots are skipped, and the first member with the role id is returned; the
                // result is null when nothing matches or the list is unset.
                for (int i = 0; i < m_ltDragonTeamMenberList.Count; i++)
                {
                    if (m_ltDragonTeamMenberList[i] == null)
                    {
                        continue;
                    }

                    if (m_ltDragonTeamMenberList[i].nRoleId == nRoleId)
                    {
                        return m_ltDragonTeamMenberList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 移除掉跨服小队信息
        /// </summary>
        /// <param name="nRoleId"></param>
        public void RemoverDragonTeamMemberInfoByRoleId(int nRoleId)
        {
            if (m_ltDragonTeamMenberList != null)
            {
                for (int i = 0; i < m_ltDragonTeamMenberList.Count; i++)
                {
                    if (m_ltDragonTeamMenberList[i] == null)
                    {
                        continue;
                    }

                    if (m_ltDragonTeamMenberList[i].nRoleId == nRoleId)
                    {
                        // Only the first match is removed and the method returns at once, so the
                        // index shift caused by Remove never affects the loop.
                        m_ltDragonTeamMenberList.Remove(m_ltDragonTeamMenberList[i]);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// 设置小队任免
        /// </summary>
        /// <param name="nNewLeaderRoleId"></param>
        /// <param name="nAgoLeaderRoleId"></param>
        /// <param name="eType"></param>
        /// <param name="eSetType"></param>
        public void SetDragonTeamLeaderToRoleId(int nNewLeaderRoleId, int nAgoLeaderRoleId = 0,
            DragonTeamPost eType = DragonTeamPost.TeamHead, DragonTeamPost eSetType = DragonTeamPost.TeamMember)
        {
            if (m_ltDragonTeamMenberList == null)
            {
                return;
            }
            // With the default arguments, every member currently holding TeamHead, plus the member
            // whose id is nAgoLeaderRoleId, becomes TeamMember, and the member with
            // nNewLeaderRoleId becomes TeamHead.
            for (int i = 0; i < m_ltDragonTeamMenberList.Count; i++)
            {
                if (m_ltDragonTeamMenberList[i].nRoleId == nAgoLeaderRoleId || m_ltDragonTeamMenberList[i].ePost == eType)
                {
                    m_ltDragonTeamMenberList[i].ePost = eSetType;
                }
                // This check runs after the demotion in the same iteration, so a new leader who
                // already held eType keeps it; for example, reassigning TeamHead to the current
                // head leaves that member as head.
                if (m_ltDragonTeamMenberList[i].nRoleId == nNewLeaderRoleId)
                {
                    m_ltDragonTeamMenberList[i].ePost = eType;
                }
            }
        }

    }
}
