/*
 * Holds the team's target type and sub-type. For instance, invade and ladder targets it also holds
 * a detail object built from the matching part of the server message. UpdateByMsg keeps the detail
 * object when its class already fits, so listeners on its EventUpdate stay attached across
 * updates, and replaces it otherwise. The state calls forward to the detail object and return 0
 * when there is none.
 */
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;
using LiteCommon;
using message;

namespace RENLABEX.Game
{
    public class CTeamTargetInfo
    {
        E_TeamTarget m_eType;
        private E_TeamTargetSmall m_eTargetSmallType = E_TeamTargetSmall.None;
        CTeamTargetDetialInfo  m_aTeamTarget = null;

        public E_TeamTarget Type
        {
            get { return m_eType; }
        }

        public E_TeamTargetSmall TeamTargetSmall
        {
            get { return m_eTargetSmallType; }
        }

        public CTeamTargetDetialInfo TeamTargetInfo
        {
            get { return m_aTeamTarget; }
        }

        /// <summary>
        /// Returns the detail's previous state, or 0 when there is no detail.
        /// </summary>
        public int UpdateTargetState(int nState)
        {
            if( m_aTeamTarget != null )
            {
                return m_aTeamTarget.UpdateTargetState(nState);
            }

            return 0;
        }

        public int GetState()
        {
            if (m_aTeamTarget != null)
            {
                return m_aTeamTarget.GetState();
            }

            return 0;
        }

        public void UpdateByMsg(TeamTargetInfo msgTargetInfo)
        {
            // Every message resets the team logic's countdown before the type is read.
            CGameMaster.Instance.MoudlePlay.TeamLogic.ReSetCountdownTime();
            m_eType = (E_TeamTarget)msgTargetInfo.targetType;
            m_eTargetSmallType = (E_TeamTargetSmall)msgTargetInfo.targetSubType;
            switch (m_eType)
            {
                // E_None, E_FindingAcupoint, E_BigInstance and unknown types keep the previous
                // detail object; only E_Common clears it.
                case E_TeamTarget.E_None:
                    break;
                case E_TeamTarget.E_Common:
                    m_aTeamTarget = null;
                    break;
                case E_TeamTarget.E_Instance:
                    {
                        // A detail of another class is replaced by a fresh one that has no
                        // EventUpdate listeners; one of the right class is updated in place.
                        if (m_aTeamTarget == null || !(m_aTeamTarget is CTeamTargetInstance))
                        {
                            m_aTeamTarget = new CTeamTargetInstance();
                        }

                        (m_aTeamTarget as CTeamTargetInstance).UpdataByMsg(msgTargetInfo.instanceInfo);
                    }
                    break;
                case E_TeamTarget.E_Invade:
                    {
                        if (m_aTeamTarget == null || !(m_aTeamTarget is CTeamTargetInvade))
                        {
                            m_aTeamTarget = new CTeamTargetInvade();
                        }

                        (m_aTeamTarget as CTeamTargetInvade).UpdataByMsg(msgTargetInfo.invadeInfo);
                    }
                    break;
                case E_TeamTarget.E_Ladder:
                    {
                        if (m_aTeamTarget == null || !(m_aTeamTarget is CTeamTargetLadder))
                        {
                            m_aTeamTarget = new CTeamTargetLadder();
                        }

                        (m_aTeamTarget as CTeamTargetLadder).UpdataByMsg(msgTargetInfo.ladderInfo);
                    }
                    break;
                case E_TeamTarget.E_FindingAcupoint:
                    break;
                case E_TeamTarget.E_BigInstance:
                    break;
                default:
                    break;
            }
        }

    }
}
