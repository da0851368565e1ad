// Stand-in of the game's servers: the answer to a union's invitations, from the union list's invitation tab. Agreed (1),
// the role joins the union that invited it, as an application taken in, and its other invitations end (386 type 0, the
// reply that closes the list); ignored all (3), they all end (386 type 1). An invitation of a union gone ends alone.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnAnswerUnionInvite(CHandleInviteJoinUnionMsg385 msg)
        {
            var ret = new SHandleInviteJoinUnionMsg386 { unionId = msg.unionId, type = 1 };
            List<RoleState> members = null;
            lock (m_server.SocialLock)
            {
                UnionState union = Role.UnionInvites.Find(u => u.Id == msg.unionId);
                if (msg.type == 1 && (union == null || !m_server.Unions.Contains(union) || Role.Union != null))
                {
                    // Gone (or the role joined another meanwhile): this one ends.
                    Role.UnionInvites.Remove(union);
                    ret.type = 2;
                }
                else if (msg.type == 1)
                {
                    members = new List<RoleState>(union.Members);
                    Join(union, Role);
                    Role.UnionInvites.Clear();
                    ret.type = 0;
                }
                else
                {
                    Role.UnionInvites.Clear();
                }
            }
            Send(386, ret);
            if (members != null)
            {
                Joined(Role, members);
            }
        }
    }
}
