/*
 * Abstract detail of a team target: an int state to get and set, and an EventUpdate callback for
 * subclasses to raise.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Game
{
    public abstract class CTeamTargetDetialInfo
    {
        public delegate void DelegateUpdate(CTeamTargetDetialInfo aDetial);
        public DelegateUpdate EventUpdate;
        public abstract int UpdateTargetState(int nState);
        public abstract int GetState();
    }
}
