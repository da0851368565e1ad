/*
 * Holds a snapshot of the union battle tower state taken from a server reply. SetUp copies every
 * field from message 2249, and RefreshContent later replaces only the content text from message
 * 2256, leaving the other fields untouched. The object only stores values and exposes them through
 * read-only properties, so every change goes through these two methods.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class CNewUnionWarDisplayInfo
    {
        E_NewUnionWarDisplayState m_curState;

        //战斗开始时间
        long m_nBattleTime;
        //敌方公会id
        int m_nEnemyUnionId;
        //敌方公会名字
        string m_strEnemyUnionName;
        //敌方公会会长名字
        string m_strEnemyUnionLeaderName;
        string m_strContent;
        E_NewUnionWarBattleType m_curType;
        int m_nSeasonDataId;

        public E_NewUnionWarDisplayState CurDisplayState
        {
            get { return m_curState; }
        }

        public long BattleTime
        {
            get { return m_nBattleTime; }
        }

        public int EnemyUnionId
        {
            get { return m_nEnemyUnionId; }
        }

        public string EnemyUnionName
        {
            get { return m_strEnemyUnionName; }
        }

        public string EnemyUnionLeaderName
        {
            get { return m_strEnemyUnionLeaderName; }
        }

        public string Content
        {
            get { return m_strContent; }
        }

        public E_NewUnionWarBattleType CurDisplayType
        {
            get { return m_curType; }
        }
        public int SeasonDataId
        {
            get { return m_nSeasonDataId; }
        }

        public void SetUp(message.SResponseUnionBattleTowerInfoResultMsg2249 msg)
        {
            // The casts to the two enums keep the raw integer even when it matches no defined
            // member, so CurDisplayState or CurDisplayType can hold such a value unchanged.
            m_curState = (E_NewUnionWarDisplayState)msg.currState;
            m_nBattleTime = msg.battleTime;
            m_nEnemyUnionId = msg.battleUnionId;
            m_strEnemyUnionName = msg.battleUnionName;
            m_strEnemyUnionLeaderName = msg.leaderUnionName;
            m_strContent = msg.content;
            m_curType = (E_NewUnionWarBattleType)msg.battleType;
            m_nSeasonDataId = msg.id;
        }

        public void RefreshContent(message.SReqChangeUnionBattleTowerContentResultMsg2256 msg)
        {
            m_strContent = msg.content;
        }
    }
}
