// Stand-in of the game's servers: chat. A world line reaches every role played now, a union line the members of the
// sender's union (and answers the union party's question, GameSession.UnionParty.cs), a team line the members of its team,
// a camp line the members of the sender's dragon team (the channel of its sworn ceremony's chat, whose lines the client
// drops when the role leaves the team), a private line its sender and the role it is sent to; each as the line from its
// sender (name, career, level, the head frame and chat bubble it wears).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The client's channels (E_ChannelType) that the stand-in passes on.</summary>
        const int CampChannel = 2;
        const int WorldChannel = 3;
        const int UnionChannel = 4;
        const int TeamChannel = 5;
        const int PrivateChannel = 6;

        void OnChatAdd(CChatAddMsg287 msg)
        {
            if (Role == null)
            {
                return;
            }
            var line = new BChatAddMsg288();
            line.ctype = msg.ctype;
            line.subType = msg.subType;
            line.lang = msg.lang;
            line.content = msg.content;
            line.url = msg.url;
            line.second = msg.second;
            line.sendTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            line.fromRoleId = Role.Info.roleId;
            line.fromName = Role.Info.roleName;
            line.fromSex = Role.Info.sex;
            line.fromCareer = Role.Info.careerId;
            line.fromCampId = Role.Info.camp;
            line.level = Role.Info.level;
            line.headFrameId = Role.WornHeadFrame;
            line.chatPopId = Role.WornChatPop;
            line.receiveRoleId = msg.toRoleId;
            line.assignIds.AddRange(msg.assignRoles);
            var to = new List<RoleState>();
            if (msg.ctype == WorldChannel)
            {
                to.AddRange(m_server.Online());
            }
            else if (msg.ctype == UnionChannel && Role.Union != null)
            {
                lock (m_server.SocialLock)
                {
                    to.AddRange(Role.Union.Members);
                }
            }
            else if (msg.ctype == TeamChannel || msg.ctype == CampChannel)
            {
                lock (m_server.SocialLock)
                {
                    if (msg.ctype == TeamChannel && Role.Team != null)
                    {
                        to.AddRange(Role.Team.Members);
                    }
                    else if (msg.ctype == CampChannel && Role.DragonTeam != null)
                    {
                        to.AddRange(Role.DragonTeam.Members());
                    }
                }
            }
            else if (msg.ctype == PrivateChannel)
            {
                RoleState other = m_server.FindRole(msg.toRoleId);
                to.Add(Role);
                if (other != null && other != Role)
                {
                    to.Add(other);
                }
                if (other != null)
                {
                    KeepPrivateLine(other, line);
                }
            }
            foreach (RoleState role in to)
            {
                GameSession session = role.Session;
                if (session != null)
                {
                    session.Send(288, line);
                }
            }
            if (msg.ctype == UnionChannel)
            {
                AnswerPartyQuestion(msg.content);
            }
        }
    }
}
