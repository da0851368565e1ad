// Stand-in of the game's servers: a role blocked from another's menu (the union war's ranks offer it), kept on the role's
// blacklist. The blacklist's own window and its list and removal (276, 278) are opened by no code.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>Another role of the server added to the role's blacklist (293 -> 294 with it); one there already, the role
        /// itself or one the server has not is not answered.</summary>
        void OnAddBlack(CAddBlackListMsg293 msg)
        {
            RoleState other = m_server.FindRole(msg.roleId);
            lock (m_server.SocialLock)
            {
                if (other == null || other == Role || Role.Blacklist.Contains(other.Info.roleId))
                {
                    return;
                }
                Role.Blacklist.Add(other.Info.roleId);
            }
            Send(294, new SAddBlackResultMsg294 { blackData = FriendDataOf(other) });
        }
    }
}
