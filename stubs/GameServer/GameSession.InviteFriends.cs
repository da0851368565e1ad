// Stand-in of the game's servers: the welfare window's invite tab. A role's invite code is its role id (six digits, the
// length the code's input takes); no role is invited here, so no invitation task is reached. The tab's daily box is
// taken once a day; the client names no reward of it, and the server gives none.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The welfare state's invite part: the role's code, none invited, the day's box taken or not.</summary>
        void InviteState(SAwardReceivedStateMsg631 state)
        {
            state.code = Role.Info.roleId.ToString();
            state.inviteBoxReward = Role.InviteBoxOn == Today();
        }

        /// <summary>The day's box: taken (state true) once a day; a second time the same day, state false.</summary>
        void OnInviteBox(COpenInviteBoxRewardMsg10025 msg)
        {
            var ret = new SOpenInviteBoxRewardResultMsg10026 { state = Role.InviteBoxOn != Today() };
            Role.InviteBoxOn = Today();
            Send(10026, ret);
        }
    }
}
