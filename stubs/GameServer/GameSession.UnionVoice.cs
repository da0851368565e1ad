// Stand-in of the game's servers: the union's voice settings, opened from the union chat's voice bar by its chairman or a
// vice-chairman. The union's members in the world (1340 -> 1341), the speakers chosen among them (1342: at most three, the
// client's limit; 1343 to every member) and the call to the members to come into the voice room (1344 -> 1345 to the
// others). Entering or leaving the room (1441) is told only once the voice SDK joined it, which its stand-in never does.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int UnionVoiceSpeakers = 3;

        static VoiceUnionMember VoiceMemberOf(UnionState union, RoleState role)
        {
            var member = new VoiceUnionMember();
            member.roleId = role.Info.roleId;
            member.name = role.Info.roleName;
            member.career = role.Info.careerId;
            member.sex = role.Info.sex;
            member.level = role.Info.level;
            member.peakLevel = role.Info.peakLevel;
            member.battlePower = role.Info.battlePower;
            member.job = UnionJob(union, role);
            return member;
        }

        bool UnionLeader(UnionState union)
        {
            return union != null && (UnionJob(union, Role) == UnionChairman || UnionJob(union, Role) == UnionViceChairman);
        }

        void OnVoiceUnionMembers(CVoiceUnionMemberList1340 msg)
        {
            var ret = new SVoiceUnionMemberList1341();
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (union != null)
                {
                    ret.members.AddRange(union.Members.FindAll(r => r.Session != null).ConvertAll(r => VoiceMemberOf(union, r)));
                }
            }
            Send(1341, ret);
        }

        void OnVoiceUnionSpeakers(CVoiceUnionMemberUp1342 msg)
        {
            var ret = new BVoiceUnionMemberUpResult1343();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (!UnionLeader(union) || msg.roleIds.Count > UnionVoiceSpeakers)
                {
                    return;
                }
                union.VoiceSpeakers.Clear();
                union.VoiceSpeakers.AddRange(union.Members.FindAll(r => msg.roleIds.Contains(r.Info.roleId)));
                ret.upMembers.AddRange(union.VoiceSpeakers.ConvertAll(r => VoiceMemberOf(union, r)));
                members = new List<RoleState>(union.Members);
            }
            SendToEach(members, 1343, ret);
        }

        void OnVoiceUnionCall(CVoiceUnionMemberInvitation1344 msg)
        {
            List<RoleState> others;
            lock (m_server.SocialLock)
            {
                if (!UnionLeader(Role.Union))
                {
                    return;
                }
                others = Role.Union.Members.FindAll(r => r != Role);
            }
            SendToEach(others, 1345, new BVoiceUnionMemberInvitation1345 { inviterName = Role.Info.roleName });
        }
    }
}
