// Stand-in of the game's servers: a union's invitation (a chairman's, from the friend window's menu) passed on to the role
// invited, which keeps it until it answers (a role entering the world gets its invitations again).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static InviteUnionInfo InviteInfoOf(UnionState union)
        {
            var info = new InviteUnionInfo();
            info.unionId = union.Id;
            info.unionName = union.Name;
            info.unionLv = 1;
            info.chairmanName = union.Members[0].Info.roleName;
            info.chairmanId = union.Members[0].Info.roleId;
            info.chairmanBattlePower = union.Members[0].Info.battlePower;
            info.currentNum = union.Members.Count;
            info.maxNum = Tables.Int(Tables.Row("unionlevel", info.unionLv), "unionmember_limit");
            info.uninoNotice = union.Notice;
            info.headInfo = new UnionHeadInfo();
            return info;
        }

        void OnInviteToUnion(CInviteJoinUnionMsg383 msg)
        {
            // A role in no union, invited by a member of one, once for each union.
            RoleState other = m_server.FindRole(msg.roleId);
            var invite = new SResponseInviteMsg384();
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (union == null || other == null || other.Union != null || other.UnionInvites.Contains(union))
                {
                    return;
                }
                other.UnionInvites.Add(union);
                invite.inviteInfo.Add(InviteInfoOf(union));
            }
            if (other.Session != null)
            {
                other.Session.Send(384, invite);
            }
        }

        void EnteredUnionInvites()
        {
            var invites = new SResponseInviteMsg384();
            lock (m_server.SocialLock)
            {
                Role.UnionInvites.RemoveAll(u => !m_server.Unions.Contains(u));
                foreach (UnionState union in Role.UnionInvites)
                {
                    invites.inviteInfo.Add(InviteInfoOf(union));
                }
            }
            if (invites.inviteInfo.Count > 0)
            {
                Send(384, invites);
            }
        }
    }
}
