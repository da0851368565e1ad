// Stand-in of the game's servers: private chats. Each private line is kept on both roles; the friend window asks for the
// roles the role chatted with and, for the one it picks, their lines.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A private line from the role to the other, kept on both.</summary>
        void KeepPrivateLine(RoleState other, BChatAddMsg288 line)
        {
            var info = new ChatInfo();
            info.sendId = line.fromRoleId;
            info.content = line.content;
            info.sendTime = line.sendTime;
            info.url = line.url;
            info.second = line.second;
            lock (m_server.SocialLock)
            {
                LinesWith(Role, other).Add(info);
                if (other != Role)
                {
                    LinesWith(other, Role).Add(info);
                }
            }
        }

        static List<ChatInfo> LinesWith(RoleState role, RoleState other)
        {
            List<ChatInfo> lines;
            if (!role.PrivateChats.TryGetValue(other.Info.roleId, out lines))
            {
                lines = new List<ChatInfo>();
                role.PrivateChats.Add(other.Info.roleId, lines);
            }
            return lines;
        }

        void OnRequestPrivateChatRoles(CPrivateChatPersonMsg341 msg)
        {
            var ret = new SPrivateChatPersonMsg342();
            lock (m_server.SocialLock)
            {
                foreach (KeyValuePair<int, List<ChatInfo>> chat in Role.PrivateChats)
                {
                    RoleState other = m_server.FindRole(chat.Key);
                    var person = new PrivateChatPersonInfo();
                    person.name = other.Info.roleName;
                    person.roleId = other.Info.roleId;
                    person.sex = other.Info.sex;
                    person.career = other.Info.careerId;
                    person.campId = other.Info.camp;
                    person.battlePower = other.Info.battlePower;
                    person.level = other.Info.level;
                    person.peakLevel = other.Info.peakLevel;
                    person.lastTime = chat.Value[chat.Value.Count - 1].sendTime;
                    ret.info.Add(person);
                }
            }
            Send(342, ret);
        }

        void OnRequestPrivateChat(CPrivateChatInfoMsg343 msg)
        {
            // The newest line first, as the client adds them from the last.
            var ret = new SPrivateChatInfoMsg344();
            ret.otherRoleId = msg.roleId;
            lock (m_server.SocialLock)
            {
                List<ChatInfo> lines;
                if (Role.PrivateChats.TryGetValue(msg.roleId, out lines))
                {
                    ret.chatInfo.AddRange(lines);
                    ret.chatInfo.Reverse();
                }
            }
            Send(344, ret);
        }
    }
}
