/*
 * Ladder target detail with no data of its own: a message update only raises EventUpdate. Its
 * state is always 0, and UpdateTargetState ignores its argument.
 */
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;
using LiteCommon;
using message;

namespace RENLABEX.Game
{
    public class CTeamTargetLadder : CTeamTargetDetialInfo
    {
        public void UpdataByMsg(message.TeamLadderInfo msg)
        {
            if (EventUpdate != null)
                EventUpdate(this);
        }

        public override int UpdateTargetState(int nState)
        {
            return 0;
        }

        public override int GetState()
        {
            return 0;
        }
    }
}
