// Stand-in of the game's servers: the union's red packets (the union window's activity 9). A union is founded with a
// system packet in its box (red_template's row, its achievement_txt the reason), to be sent for a day; the box lists
// them (989 -> 990), a member sends one (992; or all, 2028 operation 1 -> 2029; then the box again) to the members, each of them pushed it
// (982) while it lasts (half an hour). A member's grab (983) takes an equal share of its coin (red_template's sent_red,
// price_number over red_number shares) while shares are left, once (984, with the takers; the coin: GiveItem); the
// grabs of all those it may take, at once (2028 operation 0 -> 2029, 984 each). The packets sent (985 -> 986, in each's
// state for the role) and the role's record (987 -> 988: what it sent and took) are the union's.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    /// <summary>A red packet: in a union's box, or sent by its owner, with the shares taken.</summary>
    public class RedPacket
    {
        public string Id;
        public int ModelId;
        public RoleState Owner;
        public int Created;
        /// <summary>When it ends (server seconds).</summary>
        public int End;
        public readonly List<KeyValuePair<RoleState, int>> Taken = new List<KeyValuePair<RoleState, int>>();
    }

    public partial class GameSession
    {
        /// <summary>
        /// RedBagType.Guild, and the RedBagState values as the client reads them: HasBeenReceived a packet to take (its red
        /// point and one-key take look for it), NotReceived one the role took, HasBeenPolisheds one it may not take (all
        /// taken): a grab's answer leaves the packet at NotReceived, or at HasBeenPolisheds when refused (CLogicRedBag.cs).
        /// </summary>
        const int GuildRedPacket = 1;
        const int RedPacketToTake = 1;
        const int RedPacketTaken = 2;
        const int RedPacketAllTaken = 3;
        /// <summary>How long a packet stays in the box, and once sent (seconds).</summary>
        const int RedPacketBoxTime = 86400;
        const int RedPacketSentTime = 1800;
        static int s_redPackets;

        static RedPacket FoundingRedPacket(UnionState union)
        {
            var packet = new RedPacket { Id = "red" + ++s_redPackets, ModelId = Tables.Int(Tables.Rows("red_template")[0], "id"), Created = Now() };
            packet.End = packet.Created + RedPacketBoxTime;
            return packet;
        }

        void OnRedPacketBox(CRedPacketWareHouseMsg989 msg)
        {
            if (Role != null && Role.Union != null)
            {
                SendRedPacketBox();
            }
        }

        void SendRedPacketBox()
        {
            var ret = new SRedPacketWareHouseResultMsg990();
            lock (m_server.SocialLock)
            {
                Role.Union.RedPacketBox.RemoveAll(p => p.End <= Now());
                foreach (RedPacket packet in Role.Union.RedPacketBox)
                {
                    ret.sysRedPacketInfo.Add(new SysRedPacketInfo { redPacketId = packet.Id, modelId = packet.ModelId, surplusTime = packet.End });
                }
            }
            Send(990, ret);
        }

        /// <summary>A member sends a packet of the box to the members.</summary>
        void OnSendBoxRedPacket(CManualSysRedPacketMsg992 msg)
        {
            if (Role != null && Role.Union != null)
            {
                SendBoxRedPackets(p => p.Id == msg.redPacketId);
                SendRedPacketBox();
            }
        }

        /// <summary>The box's packets that match leave it, sent by the role: each member in the world is pushed them.</summary>
        List<RedPacket> SendBoxRedPackets(Predicate<RedPacket> match)
        {
            List<RedPacket> sent;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                sent = Role.Union.RedPacketBox.FindAll(p => match(p) && p.End > Now());
                Role.Union.RedPacketBox.RemoveAll(match);
                foreach (RedPacket packet in sent)
                {
                    packet.Owner = Role;
                    packet.Created = Now();
                    packet.End = packet.Created + RedPacketSentTime;
                    Role.Union.RedPackets.Add(packet);
                }
                members = m_server.Online().FindAll(r => r.Union == Role.Union && r.Session != null);
            }
            foreach (RedPacket packet in sent)
            {
                foreach (RoleState member in members)
                {
                    var push = new SSendInRedPacketMsg982 { ownerId = Role.Info.roleId, ownerSex = Role.Info.sex, ownerCareer = Role.Info.careerId, ownerLevel = Role.Info.level };
                    push.redPacketOutInfo = RedPacketOf(packet, member);
                    member.Session.Send(982, push);
                }
            }
            return sent;
        }

        /// <summary>The packet as the role sees it: its reason, owner, end and its state for the role.</summary>
        static RedPacketOutInfo RedPacketOf(RedPacket packet, RoleState role)
        {
            Dictionary<string, string> model = Tables.Row("red_template", packet.ModelId);
            var info = new RedPacketOutInfo { type = GuildRedPacket, redPacketId = packet.Id, surplusTime = packet.End, createTime = packet.Created };
            info.redPacketNote = new TxtParaDataMsg { type = 1, context = model["achievement_txt"] };
            info.ownerName = packet.Owner.Info.roleName;
            info.careerId = packet.Owner.Info.careerId;
            info.state = packet.Taken.Exists(t => t.Key == role) ? RedPacketTaken
                : packet.Taken.Count >= Tables.Int(model, "red_number") ? RedPacketAllTaken : RedPacketToTake;
            return info;
        }

        void OnReceivedRedPackets(CReceiveRedPacketMsg985 msg)
        {
            var ret = new SReceiveRedPacketResultMsg986();
            if (Role != null && Role.Union != null)
            {
                lock (m_server.SocialLock)
                {
                    foreach (RedPacket packet in Role.Union.RedPackets)
                    {
                        ret.redPacketOutInfo.Add(RedPacketOf(packet, Role));
                    }
                }
            }
            Send(986, ret);
        }

        void OnGrabRedPacket(CGrabRedPacketMsg983 msg)
        {
            RedPacket packet = null;
            lock (m_server.SocialLock)
            {
                packet = Role == null || Role.Union == null ? null : Role.Union.RedPackets.Find(p => p.Id == msg.redPacketId);
            }
            if (packet != null)
            {
                GrabRedPacket(packet);
            }
        }

        /// <summary>The role takes a share of the packet while it lasts and shares are left, once; the answer lists its takers.</summary>
        bool GrabRedPacket(RedPacket packet)
        {
            Dictionary<string, string> model = Tables.Row("red_template", packet.ModelId);
            int shares = Tables.Int(model, "red_number");
            int share = 0;
            var ret = new SGrabRedPacketResultMsg984();
            lock (m_server.SocialLock)
            {
                ret.result = packet.End > Now() && packet.Taken.Count < shares && !packet.Taken.Exists(t => t.Key == Role);
                if (ret.result)
                {
                    share = Tables.Int(model, "price_number") / shares;
                    packet.Taken.Add(new KeyValuePair<RoleState, int>(Role, share));
                }
                var grab = new RedPacketInInfo { redPacketOutInfo = RedPacketOf(packet, Role), ownerId = packet.Owner.Info.roleId, ownerSex = packet.Owner.Info.sex, ownerCareer = packet.Owner.Info.careerId };
                grab.money = Tables.Int(model, "price_number");
                grab.num = shares;
                grab.moneyType = Tables.Int(model, "sent_red");
                foreach (KeyValuePair<RoleState, int> taken in packet.Taken)
                {
                    grab.partList.Add(new RedPacketParticipantsInfo { partId = taken.Key.Info.roleId, partName = taken.Key.Info.roleName, money = taken.Value });
                }
                ret.redPacketInInfo = grab;
            }
            if (ret.result)
            {
                GiveItem(Tables.Int(model, "sent_red"), share);
            }
            Send(984, ret);
            return ret.result;
        }

        /// <summary>One key: the grabs of all the packets the role may take (0), or the box's packets all sent (1).</summary>
        void OnRedPacketOneKey(CRedPacketOneKeyMsg2028 msg)
        {
            var ret = new SRedPacketOneKeyResultMsg2029 { operation = msg.operation };
            if (Role != null && Role.Union != null)
            {
                if (msg.operation == 0)
                {
                    List<RedPacket> packets;
                    lock (m_server.SocialLock)
                    {
                        packets = new List<RedPacket>(Role.Union.RedPackets);
                    }
                    foreach (RedPacket packet in packets)
                    {
                        if (GrabRedPacket(packet))
                        {
                            ret.grabIds.Add(packet.Id);
                        }
                    }
                }
                else
                {
                    SendBoxRedPackets(p => true).ForEach(p => ret.grabIds.Add(p.Id));
                }
                ret.result = ret.grabIds.Count > 0;
            }
            Send(2029, ret);
            if (msg.operation == 1 && Role != null && Role.Union != null)
            {
                SendRedPacketBox();
            }
        }

        /// <summary>The role's record: the packets it sent and the shares it took (equal shares: none is a packet's best).</summary>
        void OnRedPacketRecord(CRedPacketRecordInfoMsg987 msg)
        {
            var ret = new SRedPacketRecordInfoResultMsg988();
            if (Role != null && Role.Union != null)
            {
                lock (m_server.SocialLock)
                {
                    foreach (RedPacket packet in Role.Union.RedPackets)
                    {
                        Dictionary<string, string> model = Tables.Row("red_template", packet.ModelId);
                        int coin = Tables.Int(model, "sent_red");
                        if (packet.Owner == Role)
                        {
                            ret.outNum++;
                            ret.outMoney += Tables.Int(model, "price_number");
                            ret.outInRecPacketRecordInfo.Add(new OutInRecPacketRecordInfo { type = 0, money = Tables.Int(model, "price_number"), time = packet.Created, moneyType = coin });
                        }
                        int index = packet.Taken.FindIndex(t => t.Key == Role);
                        if (index >= 0)
                        {
                            int share = packet.Taken[index].Value;
                            ret.inNum++;
                            ret.inMoney += share;
                            ret.outInRecPacketRecordInfo.Add(new OutInRecPacketRecordInfo { type = 1, money = share, time = packet.Created, moneyType = coin });
                        }
                    }
                }
            }
            Send(988, ret);
        }
    }
}
