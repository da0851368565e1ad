// Stand-in of the game's servers: the union party (unionactivity 6), held at the bonfire of the union territory (unionconfig's
// party_fire_pos). The chairman standing there starts it (829): its members get its end, party_time on (815). A member at the
// bonfire asks for its bonfires (856 -> 819) and lights a free one for party_fire_price Gold (818: its cooldown to all, 819, and
// the members' part in the party, 817, which 816 asks for too). At its end the members get its list (821) and its close (922);
// the list is the last party's (853 -> 854).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The party's activity (unionactivity); a bonfire's cooldown once lit (s) and the active points a fire gives.</summary>
        const int PartyActivity = 6;
        const int PartyFireCooldown = 60;
        const int PartyFirePoints = 10;

        /// <summary>The chairman starts the party; one under way stays.</summary>
        void OnOpenUnionParty(COpenUnionPartyMsg829 msg)
        {
            UnionState union = Role.Union;
            var open = new BOpenUnionPartyMsg815();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (union == null || union.Members[0] != Role || union.PartyEnd > Now())
                {
                    return;
                }
                union.PartyEnd = open.partyResidueTime = Now() + Tables.Int(UnionConfig(), "party_time") / 1000;
                union.PartyActive.Clear();
                System.Array.Clear(union.PartyFires, 0, union.PartyFires.Length);
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 815, open);
            System.Threading.Tasks.Task.Delay((open.partyResidueTime - Now()) * 1000).ContinueWith(done => EndParty(union));
        }

        /// <summary>The party over: its members get its list and its end; the list is the last party's.</summary>
        void EndParty(UnionState union)
        {
            var end = new SEndPartyMsg821();
            var close = new SUnionActiveEndMsg922();
            close.unionActiveId = PartyActivity;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                end.unionPartyActiveInfo.AddRange(union.PartyActive);
                union.LastParty.Clear();
                union.LastParty.AddRange(union.PartyActive);
                union.LastParty.Sort((a, b) => b.activeNum - a.activeNum);
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 821, end);
            SendToEach(members, 922, close);
        }

        /// <summary>The party's bonfires: each one's cooldown end (the client asks with state 1 or 0; it holds no questions here).</summary>
        SUpdateBonfireInfoMsg819 PartyFires(UnionState union)
        {
            var fires = new SUpdateBonfireInfoMsg819();
            for (int i = 0; i < union.PartyFires.Length; i++)
            {
                var fire = new FireCD();
                fire.index = i;
                fire.fireCD = union.PartyFires[i];
                fires.fireCD.Add(fire);
            }
            return fires;
        }

        void OnPartyInfo(CPartyInfoMsg856 msg)
        {
            if (Role.Union != null && Role.Union.PartyEnd > Now() && msg.state != 2)
            {
                Send(819, PartyFires(Role.Union));
            }
        }

        SUnionPartyActiveListMsg817 PartyActive(UnionState union)
        {
            var list = new SUnionPartyActiveListMsg817();
            list.unionPartyActiveInfo.AddRange(union.PartyActive);
            return list;
        }

        void OnPartyActive(CUnionPartyActiveListMsg816 msg)
        {
            if (Role.Union != null)
            {
                Send(817, PartyActive(Role.Union));
            }
        }

        /// <summary>A member lights a free bonfire of the party for its Gold: the fire's points and count are its part in the party.</summary>
        void OnAddPartyFire(CAdditionFireMsg818 msg)
        {
            UnionState union = Role.Union;
            int price = Tables.Int(UnionConfig(), "party_fire_price");
            int fire = union == null ? -1 : System.Array.FindIndex(union.PartyFires, end => end <= Now());
            if (fire < 0 || union.PartyEnd <= Now() || Role.Coin(Gold) < price)
            {
                return;
            }
            AddCoin(Gold, -price);
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                union.PartyFires[fire] = Now() + PartyFireCooldown;
                UnionPartyActiveInfo part = union.PartyActive.Find(p => p.roleId == Role.Info.roleId);
                if (part == null)
                {
                    part = new UnionPartyActiveInfo();
                    part.roleId = Role.Info.roleId;
                    part.roleName = Role.Info.roleName;
                    union.PartyActive.Add(part);
                }
                part.activeNum += PartyFirePoints;
                part.fireNum++;
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 819, PartyFires(union));
            SendToEach(members, 817, PartyActive(union));
        }

        /// <summary>The last party's members by their active points.</summary>
        void OnLastPartyActive(CLastPartyActiveListMsg853 msg)
        {
            var ret = new SLastPartyActiveResultListMsg854();
            foreach (UnionPartyActiveInfo part in Role.Union != null ? Role.Union.LastParty : new List<UnionPartyActiveInfo>())
            {
                var rank = new LastPartyActiveRankInfo();
                rank.roleName = part.roleName;
                rank.activeNum = part.activeNum;
                ret.lastPartyActiveRankInfo.Add(rank);
            }
            Send(854, ret);
        }
    }
}
