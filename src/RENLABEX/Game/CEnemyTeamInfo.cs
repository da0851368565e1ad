/*
 * Turns an enemy-team message into a read-only holder: it copies the invade type, builds a
 * CTeamInfo from the team block with the play module and false, and wraps each member entry.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    public class CEnemyTeamInfo
    {
        private int m_nInvadeType;
        private CTeamInfo m_enemyTeamInfo;
        private List<CTeamMemberInfo> m_lEnemyTeamMemberInfoList;

        public CEnemyTeamInfo(BEnemyTeamInfoMsg420 msg, CMoudlePlay play)
        {
            m_nInvadeType = msg.invadeType;
            m_enemyTeamInfo = new CTeamInfo(msg.enemyTeamInfo, play, false);
            // Without a team or member collection, the member list stays null rather than empty,
            // so readers of EnemyTeamMemberInfoList must check for null.
            if (msg.enemyTeamInfo != null && msg.enemyTeamInfo.teamMembers != null)
            {
                m_lEnemyTeamMemberInfoList = new List<CTeamMemberInfo>();
                for (var i = 0; i < msg.enemyTeamInfo.teamMembers.Count; ++i)
                {
                    // Null entries are skipped, so three entries with the second null give a list
                    // of two.
                    if (msg.enemyTeamInfo.teamMembers[i] != null)
                    {
                        m_lEnemyTeamMemberInfoList.Add(new CTeamMemberInfo(msg.enemyTeamInfo.teamMembers[i]));
                    }
                }
            }
        }

        public int InvadeType
        {
            get { return m_nInvadeType; }
        }

        public CTeamInfo EnemyTeamInfo
        {
            get { return m_enemyTeamInfo; }
        }

        public List<CTeamMemberInfo> EnemyTeamMemberInfoList
        {
            get { return m_lEnemyTeamMemberInfoList; }
        }
    }
}
