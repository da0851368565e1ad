/*
 * Holds one union-instance member's display data, built from one of three sources: a team member's
 * progress message, a damage-ranking entry, or a local role record. The two message constructors
 * decode a packed level, where values above 1000000 carry a peak level and clamp the normal level
 * to the configured maximum. The CRoleInfo constructor takes career and position from the local
 * player's own module state instead of from its argument. Every field is set only in the
 * constructors and read through get-only properties.
 */
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Game;
using message;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class CUnionInstanceMemberInfo
    {
        int m_nRoleId;
        int m_nRoleSex;
        int m_nRoleCareer;
        int m_nRoleLvl;
        int m_nRolePeakLvl;
        int m_nRoleVip;
        string m_strRoleName;
        int m_nRolePosition;
        int m_nRolePower;
        int m_nRoleWeekContribution; // 本周贡献
        int m_nRoleTotalContribution; // 总贡献
        bool m_bRoleIsOnLine;
        int m_nTeamId;
        E_Camp m_CampType;
        int m_nActiveNum;//操作次数
        int m_nWeekActiveNum;
        int m_nJoinTime;
        List<int> m_ltWeekParticipation;
        int m_nTranNum;

        /// 荣誉等级
        int m_nHonorLevel;

        /// 队伍目标ID
        int m_nTeamTargetId;

        /// 入队方式，1、尊贵，2、普通
        int m_nTeamState;

        /// 帮派名称
        string m_nDragonTeamName;


        /// 本周功勋值
        int m_nProcess;
        /// <summary>
        /// 伤害柱
        /// </summary>
        long m_nHurt;

        /// <summary>
        /// 战力排名
        /// </summary>
        int m_nRank;

        /// <summary>
        /// Leaves every field at its default: zero, false or null.
        /// </summary>
        public CUnionInstanceMemberInfo()
        { }


        /// <summary>
        /// 队伍成员
        /// </summary>
        /// <param name="info"></param>
        public CUnionInstanceMemberInfo(MemberUnionInstenceProcess info)
        {
            m_nRoleId = info.roleId;
            m_strRoleName = info.name;
            m_nProcess = info.process;
            m_nHonorLevel = info.powerRankLevel;

            // A level above 1000000 is packed: the excess is the peak level and the normal level
            // becomes the configured cap. For example, 1000025 gives peak 25 and RoleLvl =
            // player_max_level, while a level of exactly 1000000 takes the else branch unchanged.
            if (info.level > 1000000)
            {
                m_nRolePeakLvl = info.level - 1000000;
                m_nRoleLvl = GameConfigData.Get().player_max_level;
            }
            else
            {
                m_nRoleLvl = info.level;
                m_nRolePeakLvl = 0;
            }
            m_nRolePosition = info.job;
            m_nRoleCareer = info.career;
            
        }

        /// <summary>
        /// 伤害排行信息
        /// </summary>
        /// <param name="info"></param>
        public CUnionInstanceMemberInfo(UnionInstanceHurtInfo info)
        {
            m_nRoleId = info.roleId;
           
            // Same packed-level rule as the team-member constructor. Here the cap is assigned
            // before the peak level is derived.
            if (info.level > 1000000)
            {
                m_nRoleLvl = GameConfigData.Get().player_max_level;
                m_nRolePeakLvl = info.level - 1000000;
            }
            else
            {
                m_nRoleLvl = info.level;
                m_nRolePeakLvl = 0;
            }
            
            m_strRoleName = info.name;
            m_nHonorLevel = info.powerRankLevel;
            m_nHurt = info.hurt;
            m_nRank = info.rank;
            m_nRolePosition = info.job;
            m_nRoleCareer = info.career;
        }

        /// <summary>
        /// 组队信息
        /// </summary>
        /// <param name="info"></param>
        public CUnionInstanceMemberInfo(CRoleInfo info)
        {

            m_nRoleId = info.RoleId;
            m_nRoleLvl = info.RoleLevel;
            m_nRolePeakLvl = info.RolePeakLevel;
            m_strRoleName = info.RoleName;
            m_nHonorLevel = info.HonorLevel;
            // Hurt and rank stay zero because a team record carries no damage data.
            m_nHurt = 0;
            m_nRank = 0;
            // Career and position come from the local player's data in CGameMaster, not from info.
            m_nRoleCareer = CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType;
            m_nRolePosition = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.PlayerJob;
        }

        public int RoleId { get { return m_nRoleId; } }
        /// <summary>
        /// For packed levels this is already clamped to player_max_level by the message
        /// constructors. For the CRoleInfo source it is copied as given.
        /// </summary>
        public int RoleLvl { get { return m_nRoleLvl; } }//玩家等级 不超过最大等级，显示时候需要截取掉多余的等级
        public int RolePeakLvl { get { return m_nRolePeakLvl; } }//玩家巅峰等级
        public string RoleName { get { return m_strRoleName; } }
        public E_Camp CampType { get { return m_CampType; } }
        public int NActiveNum { get { return m_nActiveNum; } }

        /// <summary>
        /// 荣誉等级
        /// </summary>
        public int HonorLevel { get { return m_nHonorLevel; } }


        /// <summary>
        /// 职位
        /// </summary>
        public int RolePosition { get { return m_nRolePosition; } }

        /// <summary>
        /// 职业
        /// </summary>
        public int RoleCareer { get { return m_nRoleCareer; } }

        /// <summary>
        /// 参与程度
        /// </summary>
        public int Process { get { return m_nProcess; } }

        /// <summary>
        /// 伤害信息
        /// </summary>
        public long Hurt { get { return m_nHurt; } }

        /// <summary>
        /// 伤害排名
        /// </summary>
        public int Rank { get { return m_nRank; } }
    }
}
