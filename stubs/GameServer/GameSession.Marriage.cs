// Stand-in of the game's servers: love and marriage between two friends. A role secretly loves a friend (when both
// love each other each is told, once), confesses to a friend it loves mutually with a ring from its bag, and the friend
// reads the letter and accepts (both become mates) or refuses; the marriage window's state is the role's.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>The roles that secretly love the role.</summary>
        int LovedBy(RoleState role)
        {
            int count = 0;
            foreach (LoginRoleInfo info in m_server.Roles())
            {
                RoleState other = m_server.FindRole(info.roleId);
                if (other != null && other.Crushes.Contains(role.Info.roleId))
                {
                    count++;
                }
            }
            return count;
        }

        bool Mutual(RoleState role, int otherId)
        {
            RoleState other = m_server.FindRole(otherId);
            return other != null && role.Crushes.Contains(otherId) && other.Crushes.Contains(role.Info.roleId);
        }

        void SendToRole(RoleState role, int id, object msg)
        {
            if (role != null && role.Session != null)
            {
                role.Session.Send(id, msg);
            }
        }

        /// <summary>The role's mate, null for none.</summary>
        RoleState Mate()
        {
            return Role.MateId == 0 ? null : m_server.FindRole(Role.MateId);
        }

        /// <summary>The marriage window's state: single (type 0) or the mate, its time and charm.</summary>
        void OnMarryMain(CReqMarryMainMsg1618 msg)
        {
            var ret = new SRspMarryMainMsg1619();
            lock (m_server.SocialLock)
            {
                RoleState mate = Mate();
                ret.type = mate != null ? 1 : 0;
                ret.charm = Role.Charm;
                ret.beSecretLoveNum = LovedBy(Role);
                if (mate != null)
                {
                    ret.mateId = mate.Info.roleId;
                    ret.contactTime = Role.MateTime;
                    ret.mateCharm = mate.Charm;
                }
            }
            Send(1619, ret);
        }

        void OnMutualLoveNum(CReqSecretLoveEachOtherNum1656 msg)
        {
            var ret = new SRspSecretLoveEachOtherNum1657();
            lock (m_server.SocialLock)
            {
                ret.num = Role.MutualUnread.Count;
            }
            Send(1657, ret);
        }

        void OnLetterNum(CReqContactApplyNum1658 msg)
        {
            var ret = new SRspContactApplyNum1659();
            lock (m_server.SocialLock)
            {
                ret.totalNum = Role.Letters.Count;
                ret.notReadNum = Role.Letters.FindAll(l => l.Read == 0).Count;
            }
            Send(1659, ret);
        }

        /// <summary>The friends the role secretly loves (type 1: they love it too) and those of them online.</summary>
        void OnLoveList(CReqSecretLoveList1609 msg)
        {
            var ret = new SRspSecretLoveList1610();
            lock (m_server.SocialLock)
            {
                ret.beSecretLoveNum = LovedBy(Role);
                foreach (int id in Role.Crushes)
                {
                    ret.secretLove.Add(new SecretLove { roleId = id, type = Mutual(Role, id) ? 1 : 0 });
                    if (m_server.FindRole(id).Session != null)
                    {
                        ret.onlineList.Add(id);
                    }
                }
            }
            Send(1610, ret);
        }

        /// <summary>A friend loved secretly (rst 0; 1 for a role that is no friend, loved already, or a mate on either side).</summary>
        void OnLove(CReqSecretLoveMsg1600 msg)
        {
            var ret = new SRspSecretLoveMsg1601();
            ret.roleId = msg.roleId;
            RoleState other = m_server.FindRole(msg.roleId);
            bool mutual = false;
            lock (m_server.SocialLock)
            {
                ret.rst = other != null && Role.Friends.Contains(msg.roleId) && !Role.Crushes.Contains(msg.roleId) && Role.MateId == 0 && other.MateId == 0 ? 0 : 1;
                if (ret.rst == 0)
                {
                    Role.Crushes.Add(msg.roleId);
                    mutual = Mutual(Role, msg.roleId);
                    if (mutual)
                    {
                        Role.MutualUnread.Add(msg.roleId);
                        other.MutualUnread.Add(Role.Info.roleId);
                    }
                }
            }
            Send(1601, ret);
            if (mutual)
            {
                Send(1613, new SNoticeSecretLoveEachOther1613());
                SendToRole(other, 1613, new SNoticeSecretLoveEachOther1613());
            }
        }

        void OnCancelLove(CReqCancelSecretLoveMsg1602 msg)
        {
            var ret = new SRspCancelSecretLoveMsg1603();
            ret.roleId = msg.roleId;
            lock (m_server.SocialLock)
            {
                ret.rst = Role.Crushes.Remove(msg.roleId) ? 0 : 1;
            }
            Send(1603, ret);
        }

        /// <summary>The mutual loves not shown yet; each is shown once (1616 marks it read).</summary>
        void OnMutualLoveList(CReqSecretLoveEachOtherList1614 msg)
        {
            var ret = new SRspSecretLoveEachOtherList1615();
            lock (m_server.SocialLock)
            {
                ret.roleIdList.AddRange(Role.MutualUnread);
            }
            Send(1615, ret);
        }

        void OnMutualLoveRead(CReadSecretLoveEachOther1616 msg)
        {
            lock (m_server.SocialLock)
            {
                Role.MutualUnread.Remove(msg.roleId);
            }
        }

        /// <summary>The friends with their favor and the times of the loves and of a confession to them.</summary>
        void OnCanConfessList(CReqCanContactList1611 msg)
        {
            var ret = new SRspCanContactList1612();
            lock (m_server.SocialLock)
            {
                ret.beSecretLoveNum = LovedBy(Role);
                foreach (int id in Role.Friends)
                {
                    RoleState friend = m_server.FindRole(id);
                    int favor;
                    Role.Favor.TryGetValue(id, out favor);
                    var data = new SimpleFriendData { friend = id, favor = favor };
                    MarryLetter sent = friend.Letters.Find(l => l.From == Role.Info.roleId);
                    data.remainApplyTime = sent != null ? sent.When * 1000L : 0;
                    ret.friendData.Add(data);
                    if (friend.Session != null)
                    {
                        ret.onlineList.Add(id);
                    }
                }
                foreach (int id in Role.Crushes)
                {
                    ret.secretLove.Add(new SecretLove { roleId = id, type = Mutual(Role, id) ? 1 : 0 });
                }
            }
            Send(1612, ret);
        }

        /// <summary>A confession is allowed to a friend loved mutually, neither having a mate (rst 0).</summary>
        bool CanConfess(int roleId)
        {
            RoleState other = m_server.FindRole(roleId);
            return other != null && Role.Friends.Contains(roleId) && Mutual(Role, roleId) && Role.MateId == 0 && other.MateId == 0
                && !other.Letters.Exists(l => l.From == Role.Info.roleId);
        }

        void OnCheckConfess(CCheckReqContactValid1677 msg)
        {
            var ret = new SCheckReqContactValidRsp1678();
            ret.roleId = msg.roleId;
            lock (m_server.SocialLock)
            {
                ret.rst = CanConfess(msg.roleId) ? 0 : 1;
            }
            Send(1678, ret);
        }

        /// <summary>The letter with the ring (taken from the bag) goes to the friend, who is told of it (1608).</summary>
        void OnConfess(CReqContactMsg1604 msg)
        {
            var ret = new SRspContactMsg1605();
            ret.apply = msg.apply;
            RoleState other = m_server.FindRole(msg.apply);
            lock (m_server.SocialLock)
            {
                ret.rst = CanConfess(msg.apply) && Role.Count(msg.ring) > 0 ? 0 : 1;
                if (ret.rst == 0)
                {
                    other.Letters.Add(new MarryLetter { From = Role.Info.roleId, Ring = msg.ring, Words = msg.contactWord ?? "", When = Now() });
                }
            }
            if (ret.rst == 0)
            {
                TakeItem(msg.ring, 1);
            }
            Send(1605, ret);
            if (ret.rst == 0)
            {
                SendToRole(other, 1608, new SNoticeNewContactMsg1608());
            }
        }

        void OnLetterList(CReqContactApplyListMsg1606 msg)
        {
            var ret = new SRspContactApplyMsg1607();
            lock (m_server.SocialLock)
            {
                foreach (MarryLetter letter in Role.Letters)
                {
                    RoleState from = m_server.FindRole(letter.From);
                    var info = new MarryApplyInfo { ring = letter.Ring, readState = letter.Read, whenApply = letter.When, contactWord = letter.Words };
                    info.basicInfo = new MarryRoleBasicInfo { roleId = from.Info.roleId, sex = from.Info.sex, name = from.Info.roleName, level = from.Info.level, career = from.Info.careerId, homeName = "" };
                    ret.applyList.Add(info);
                    if (from.Session != null)
                    {
                        ret.onlineList.Add(from.Info.roleId);
                    }
                }
            }
            Send(1607, ret);
        }

        /// <summary>A letter read (type 0) or put away (1).</summary>
        void OnLetterHandled(CHandleContactMsg1617 msg)
        {
            lock (m_server.SocialLock)
            {
                MarryLetter letter = Role.Letters.Find(l => l.From == msg.roleId);
                if (letter != null && msg.type == 0)
                {
                    letter.Read = 1;
                }
                else if (letter != null)
                {
                    Role.Letters.Remove(letter);
                }
            }
        }

        /// <summary>
        /// The answer to a letter (handle 0 accepts, 1 refuses): the letter is gone; accepted, the two are mates and their
        /// loves and letters end. The answer goes to the role (roleId: the sender) and to the sender (roleId: its own).
        /// </summary>
        void OnAnswerLetter(CHandleMarryApply1620 msg)
        {
            RoleState from = m_server.FindRole(msg.roleId);
            int rst;
            lock (m_server.SocialLock)
            {
                MarryLetter letter = Role.Letters.Find(l => l.From == msg.roleId);
                rst = letter != null && from != null && (msg.handle == 1 || (Role.MateId == 0 && from.MateId == 0)) ? 0 : 1;
                if (rst == 0)
                {
                    Role.Letters.Remove(letter);
                }
                if (rst == 0 && msg.handle == 0)
                {
                    Role.MateId = from.Info.roleId;
                    from.MateId = Role.Info.roleId;
                    Role.MateTime = from.MateTime = Now();
                    foreach (RoleState role in new[] { Role, from })
                    {
                        role.Crushes.Clear();
                        role.MutualUnread.Clear();
                        role.Letters.Clear();
                    }
                }
            }
            Send(1621, new SRspHandleMarryApply1621 { roleId = msg.roleId, handle = msg.handle, rst = rst });
            if (rst == 0)
            {
                SendToRole(from, 1621, new SRspHandleMarryApply1621 { roleId = from.Info.roleId, handle = msg.handle, rst = rst });
            }
            if (rst == 0 && msg.handle == 0)
            {
                SendMarryGoods(Role);
                SendMarryGoods(from);
            }
        }
    }
}
