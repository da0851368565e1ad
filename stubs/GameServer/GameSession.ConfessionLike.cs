// Stand-in of the game's servers: the confession wall's likes (one a role and post, counted on the post) and the roles a
// post can name (@: the role's friends, its union's members and the others in its map).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The post as the role sees it: whether it liked it.</summary>
        LoveContent PostSeen(LoveContent post)
        {
            var seen = new LoveContent { uuid = post.uuid, txtId = post.txtId, fromId = post.fromId, fromName = post.fromName, serverId = post.serverId, likeNum = post.likeNum };
            seen.atIds.AddRange(post.atIds);
            seen.atNames.AddRange(post.atNames);
            seen.like = Role.ConfessionLikes.Contains(post.uuid);
            return seen;
        }

        void OnLoveWallLike(CLoveWallLikeMsg20128 msg)
        {
            lock (m_server.Confessions)
            {
                LoveContent post = m_server.Confessions.Find(p => p.uuid == msg.uuid);
                if (post == null || Role.ConfessionLikes.Contains(post.uuid))
                {
                    return;
                }
                Role.ConfessionLikes.Add(post.uuid);
                post.likeNum++;
            }
            Send(20129, new SLoveWallLikeMsg20129 { uuid = msg.uuid });
        }

        void OnLoveWallAssignRoles(CLoveWallAssignRoleList20130 msg)
        {
            var ret = new SLoveWallAssignRoleListResult20131();
            lock (m_server.SocialLock)
            {
                foreach (int id in Role.Friends)
                {
                    ret.friendRoles.Add(NearRoleOf(m_server.FindRole(id)));
                }
                if (Role.Union != null)
                {
                    ret.unionRoles.AddRange(Role.Union.Members.FindAll(m => m != Role).ConvertAll(NearRoleOf));
                }
            }
            ret.otherRoles.AddRange(OthersInMap().ConvertAll(NearRoleOf));
            Send(20131, ret);
        }
    }
}
