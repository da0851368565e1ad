// Stand-in of the game's servers: the invasion's matching. A plunder (CStartMatchInvadeMsg419) starts the role's matching
// for an invasion (SStartMatchConditionResultMsg413, match type Invade) when it is in no instance and not matching
// already; a cancel (CCancelMatchMsg416) ends it (BCancelMatchMsg417). No team in an instance is found to invade.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>E_MatchTargetType.Invade.</summary>
        const int InvadeMatch = 2;

        void OnStartMatchInvade(CStartMatchInvadeMsg419 msg)
        {
            var ret = new SStartMatchConditionResultMsg413();
            ret.matchType = InvadeMatch;
            ret.succ = Role != null && Role.InstanceId == 0 && !Role.InvadeMatching;
            if (ret.succ)
            {
                Role.InvadeMatching = true;
            }
            Send(413, ret);
        }

        void OnCancelMatch(CCancelMatchMsg416 msg)
        {
            if (Role != null && Role.InvadeMatching)
            {
                Role.InvadeMatching = false;
                Send(417, new BCancelMatchMsg417());
            }
        }
    }
}
