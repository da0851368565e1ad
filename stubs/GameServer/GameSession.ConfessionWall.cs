// Stand-in of the game's servers: the confession wall. The wall is the first row of the client's love_server_config table,
// open for the day: it is sent on entering (20123), which shows its function row. A post (20126) costs the wall's
// term_item and is kept by the server for every role, with the roles it names; the wall's pages (20124 -> 20125) hold the posts, newest first.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredConfessionWall()
        {
            List<Dictionary<string, string>> walls = Tables.Rows("love_server_config");
            if (walls.Count > 0)
            {
                Send(20123, new SLoveWallOpenMsg20123 { id = Tables.Int(walls[0], "id") });
            }
        }

        void OnLoveWallData(CLoveWallDataMsg20124 msg)
        {
            var ret = new SLoveWallDataMsg20125 { type = msg.type };
            lock (m_server.Confessions)
            {
                for (int i = m_server.Confessions.Count - 1 - msg.startIndex; i >= 0 && i > m_server.Confessions.Count - 1 - msg.endIndex; i--)
                {
                    ret.hots.Add(PostSeen(m_server.Confessions[i]));
                }
            }
            Send(20125, ret);
        }

        /// <summary>A post of the text chosen, for the wall's cost; without the cost nothing is posted or answered.</summary>
        void OnLoveWallJoin(CLoveWallJoinMsg20126 msg)
        {
            List<Dictionary<string, string>> walls = Tables.Rows("love_server_config");
            if (walls.Count == 0 || !TakeItems(Tables.Costs(walls[0]["term_item"])))
            {
                return;
            }
            var post = new LoveContent { uuid = Role.Info.roleId + "-" + (Confessions() + 1), txtId = msg.txtId, fromId = Role.Info.roleId, fromName = Role.Info.roleName };
            // The roles the post names (@).
            foreach (int id in msg.atIds)
            {
                RoleState named = m_server.FindRole(id);
                if (named != null)
                {
                    post.atIds.Add(id);
                    post.atNames.Add(named.Info.roleName);
                }
            }
            lock (m_server.Confessions)
            {
                m_server.Confessions.Add(post);
            }
            Send(20127, new SLoveWallJoinMsg20127());
        }

        /// <summary>The posts the role made.</summary>
        public int Confessions()
        {
            lock (m_server.Confessions)
            {
                return m_server.Confessions.FindAll(p => p.fromId == Role.Info.roleId).Count;
            }
        }
    }
}
