// Stand-in of the game's servers: friends. A search by name, the roles recommended (and their next batch), a friend request (or one to each
// role recommended) passed on to the role asked, its answer (or all at once), the friend list and a friend removed, on
// both roles' state.
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>CRequestFriendListMsg265's type of the enemy list.</summary>
        const int EnemyList = 1;

        static FriendData FriendDataOf(RoleState role)
        {
            var data = new FriendData();
            data.roleId = role.Info.roleId;
            data.name = role.Info.roleName;
            data.sex = role.Info.sex;
            data.career = role.Info.careerId;
            data.level = role.Info.level;
            data.peaklevel = role.Info.peakLevel;
            data.power = role.Info.battlePower;
            data.homeName = "";
            data.isOnline = role.Session != null ? 1 : 0;
            return data;
        }

        void OnRequestFriendList(CRequestFriendListMsg265 msg)
        {
            if (msg.type == EnemyList)
            {
                // The enemies: none, as no role kills another here (the PK mode, 520, is not served).
                Send(1122, new SResponseEnemyFriendListMsg1122());
                return;
            }
            var ret = new SResponseFriendListMsg266();
            lock (m_server.SocialLock)
            {
                foreach (int id in Role.Friends)
                {
                    ret.friendData.Add(FriendDataOf(m_server.FindRole(id)));
                }
            }
            Send(266, ret);
        }

        void OnQueryFriend(CRueryFriendMsg282 msg)
        {
            // Every role of that name, one's own too (the client refuses to ask itself).
            var ret = new SRueryFirendListMsg283();
            RoleState role = m_server.FindRole(msg.roleName);
            if (role != null)
            {
                ret.roleData.Add(FriendDataOf(role));
            }
            Send(283, ret);
        }

        void OnApplyFriend(CSendApplyFriendMsg269 msg)
        {
            var ret = new SResponseApplyResultMsg292();
            ret.indexType = msg.indexType;
            Apply(m_server.FindRole(msg.roleId), ret);
            Send(292, ret);
        }

        /// <summary>The role asks the other to be friends (its id into the answer) where it may: passed on to the other.</summary>
        void Apply(RoleState other, SResponseApplyResultMsg292 ret)
        {
            lock (m_server.SocialLock)
            {
                if (other == null || other == Role || other.Friends.Contains(Role.Info.roleId))
                {
                    return;
                }
                if (!other.FriendApplies.Contains(Role.Info.roleId))
                {
                    other.FriendApplies.Add(Role.Info.roleId);
                }
            }
            ret.roleId.Add(other.Info.roleId);
            if (other.Session != null)
            {
                var apply = new SAddFriendApplyMsg271();
                apply.applyData = FriendDataOf(Role);
                other.Session.Send(271, apply);
            }
        }

        /// <summary>The roles the add-friend window recommends: those played now that are not the role nor its friends.</summary>
        List<RoleState> Recommended()
        {
            lock (m_server.SocialLock)
            {
                return m_server.Online().FindAll(r => r != Role && !Role.Friends.Contains(r.Info.roleId));
            }
        }

        void OnRefreshRecommendList(CRreshenRecommendListMsg284 msg)
        {
            // The next batch: the roles recommended now (281).
            OnRequestRecommendList(null);
        }

        void OnRequestRecommendList(CRequestRecommendListMsg280 msg)
        {
            var ret = new SResponseRecommendListMsg281();
            foreach (RoleState role in Recommended())
            {
                ret.recommendData.Add(FriendDataOf(role));
            }
            Send(281, ret);
        }

        void OnApplyAll(CSendAllApplayMsg270 msg)
        {
            // Every recommended role not asked yet.
            var ret = new SResponseApplyResultMsg292();
            ret.indexType = msg.indexType;
            foreach (RoleState role in Recommended())
            {
                if (!role.FriendApplies.Contains(Role.Info.roleId))
                {
                    Apply(role, ret);
                }
            }
            Send(292, ret);
        }

        void OnAgreeAll(CAgreeAllFriendMsg273 msg)
        {
            int[] applies;
            lock (m_server.SocialLock)
            {
                applies = Role.FriendApplies.ToArray();
            }
            foreach (int id in applies)
            {
                OnHandleApply(new CHandleApplyMsg272 { roleId = id, handleType = 1 });
            }
        }

        void OnRequestApplyList(CRequestApplyListMsg285 msg)
        {
            var ret = new SResponseApplyListMsg286();
            lock (m_server.SocialLock)
            {
                foreach (int id in Role.FriendApplies)
                {
                    ret.applyData.Add(FriendDataOf(m_server.FindRole(id)));
                }
            }
            Send(286, ret);
        }

        void OnHandleApply(CHandleApplyMsg272 msg)
        {
            // handleType 1 agrees; any other answer drops the request.
            RoleState other = m_server.FindRole(msg.roleId);
            var ret = new SResponseHandleApplyMsg274();
            bool agreed;
            lock (m_server.SocialLock)
            {
                if (other == null || !Role.FriendApplies.Remove(msg.roleId))
                {
                    Send(274, ret);
                    return;
                }
                agreed = msg.handleType == 1 && !Role.Friends.Contains(msg.roleId);
                if (agreed)
                {
                    Role.Friends.Add(msg.roleId);
                    other.Friends.Add(Role.Info.roleId);
                    other.FriendApplies.Remove(Role.Info.roleId);
                }
            }
            ret.roleId.Add(msg.roleId);
            Send(274, ret);
            if (agreed)
            {
                var added = new SAddFriendResultMsg275();
                added.applyData = FriendDataOf(other);
                Send(275, added);
                if (other.Session != null)
                {
                    added = new SAddFriendResultMsg275();
                    added.applyData = FriendDataOf(Role);
                    other.Session.Send(275, added);
                }
            }
        }

        void OnRemoveFriend(CRemoveFriendMsg267 msg)
        {
            // Type 0 removes one friend (roleId), type 1 several (roleIds); each removed role loses this one too.
            var ids = msg.type == 0 ? new List<int> { msg.roleId } : new List<int>(msg.roleIds);
            var ret = new SRemoveFriendResultMsg268();
            ret.type = msg.type;
            ret.roleId = msg.roleId;
            var removed = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                foreach (int id in ids)
                {
                    if (Role.Friends.Remove(id))
                    {
                        ret.roleIds.Add(id);
                        RoleState other = m_server.FindRole(id);
                        other.Friends.Remove(Role.Info.roleId);
                        removed.Add(other);
                    }
                }
            }
            ret.result = removed.Count > 0 ? 1 : 0;
            Send(268, ret);
            foreach (RoleState other in removed)
            {
                if (other.Session != null)
                {
                    var gone = new SRemoveFriendResultMsg268();
                    gone.result = 1;
                    gone.roleId = Role.Info.roleId;
                    gone.roleIds.Add(Role.Info.roleId);
                    other.Session.Send(268, gone);
                }
            }
        }
    }
}
