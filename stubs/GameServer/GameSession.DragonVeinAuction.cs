// Stand-in of the game's servers: the dragon vein war's declarations and auction. In the declaring stage the chairman or a
// vice chairman of a union declares war on a territory of dragonwar_territory other than the union's own land for war funds
// (its declaration_mini at least, a raise its declaration_fare), or withdraws the declaration, its funds coming back (1282
// types 1 and 3 -> 1283); in the auction stage a union that declared raises its bid (type 2, its auction_fare at least).
// Each bid is paid from the union's war funds (349 to its members) and recorded for the territory's list (1724 -> 1725).
// When the auction is over the union that bid most attacks the territory; the others' bids come back. In the sign-up stage
// its members, and those of the union holding the territory, sign up for the territory's battle (1287 -> 1288: type 1, or 2
// to be sent in by the leaders), each member's sign-ups of the union are listed (1289 -> 1290), and the chairman or a vice
// chairman trusts a member's sign-up to the leaders or takes it back (1734 -> 1735, to that member too).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>E_DragonVeinActivityStage's declaring war and auction.</summary>
        const int DragonVeinDeclareWar = 1;
        const int DragonVeinAuction = 2;
        const int DragonVeinSignUp = 3;
        /// <summary>The territory list's records of a declaration and of a raise: the union's name and its war funds.</summary>
        const int DeclaredRecordTxt = 90162580;
        const int RaisedRecordTxt = 90162581;

        void OnAuctionDragonCapture(CAuctionDragonCaptureMsg1282 msg)
        {
            var ret = new SAuctionDragonCaptureResultMsg1283 { captureId = msg.captureId, type = msg.type };
            DateTime end;
            int stage = DragonVeinStage(m_server, out end);
            Dictionary<string, string> territory = Tables.Row("dragonwar_territory", msg.captureId);
            UnionState union = Role.Union;
            lock (m_server.SocialLock)
            {
                Dictionary<UnionState, int> bids = DragonVeinBidsOf(msg.captureId);
                int bid = 0;
                if (UnionLeader() && territory != null && msg.captureId != DragonVeinOwnLand)
                {
                    bids.TryGetValue(union, out bid);
                    if (msg.type == 3 && stage == DragonVeinDeclareWar && bid > 0)
                    {
                        union.WarFunds += bid;
                        bids.Remove(union);
                        bid = 0;
                        ret.result = 1;
                    }
                    else if (msg.currMoney <= union.WarFunds
                        && (msg.type == 1 && stage == DragonVeinDeclareWar && msg.currMoney >= Tables.Int(territory, bid == 0 ? "declaration_mini" : "declaration_fare")
                        || msg.type == 2 && stage == DragonVeinAuction && bid > 0 && msg.currMoney >= Tables.Int(territory, "auction_fare")))
                    {
                        union.WarFunds -= msg.currMoney;
                        var record = new DragonWarAuctionListInfo { recordTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), txtId = bid == 0 ? DeclaredRecordTxt : RaisedRecordTxt };
                        record.txtParamId.Add(new TxtParaDataMsg { type = 0, context = union.Name });
                        record.txtParamId.Add(new TxtParaDataMsg { type = 0, context = msg.currMoney.ToString() });
                        DragonVeinRecordsOf(msg.captureId).Add(record);
                        bid += msg.currMoney;
                        bids[union] = bid;
                        ret.result = 1;
                    }
                }
                ret.currAllMoney = bid;
            }
            Send(1283, ret);
            if (ret.result == 1)
            {
                SendUnionFunds(union);
            }
        }

        /// <summary>The territory's records of declarations and bids.</summary>
        void OnRequestDragonWarAuctionList(CRequestDragonWarAuctionListMsg1724 msg)
        {
            var ret = new SResponseDragonWarAuctionListResultMsg1725();
            lock (m_server.SocialLock)
            {
                ret.recordInfo.AddRange(DragonVeinRecordsOf(msg.captureId));
            }
            Send(1725, ret);
        }

        /// <summary>The unions' bids on the territory (under SocialLock).</summary>
        Dictionary<UnionState, int> DragonVeinBidsOf(int captureId)
        {
            Dictionary<UnionState, int> bids;
            if (!m_server.DragonVeinBids.TryGetValue(captureId, out bids))
            {
                bids = m_server.DragonVeinBids[captureId] = new Dictionary<UnionState, int>();
            }
            return bids;
        }

        List<DragonWarAuctionListInfo> DragonVeinRecordsOf(int captureId)
        {
            List<DragonWarAuctionListInfo> records;
            if (!m_server.DragonVeinRecords.TryGetValue(captureId, out records))
            {
                records = m_server.DragonVeinRecords[captureId] = new List<DragonWarAuctionListInfo>();
            }
            return records;
        }

        /// <summary>The union that attacks the territory: after the auction, the one that bid most (the others' bids come back
        /// once); null before it or without a bid (under SocialLock).</summary>
        UnionState DragonVeinAttacker(int captureId)
        {
            DateTime end;
            if (DragonVeinStage(m_server, out end) <= DragonVeinAuction)
            {
                return null;
            }
            if (!m_server.DragonVeinSettled)
            {
                foreach (Dictionary<UnionState, int> bids in m_server.DragonVeinBids.Values)
                {
                    UnionState top = TopBidder(bids);
                    foreach (KeyValuePair<UnionState, int> bid in bids)
                    {
                        if (bid.Key != top)
                        {
                            bid.Key.WarFunds += bid.Value;
                        }
                    }
                }
                m_server.DragonVeinSettled = true;
            }
            return TopBidder(DragonVeinBidsOf(captureId));
        }

        /// <summary>Whether the union fights the territory's battle: it attacks it, or holds it while another union attacks it
        /// (under SocialLock).</summary>
        bool DragonVeinFights(UnionState union, int captureId)
        {
            UnionState attacker = DragonVeinAttacker(captureId);
            UnionState holder;
            return union != null && attacker != null && (attacker == union || m_server.DragonVeinHolders.TryGetValue(captureId, out holder) && holder == union);
        }

        static UnionState TopBidder(Dictionary<UnionState, int> bids)
        {
            UnionState top = null;
            foreach (KeyValuePair<UnionState, int> bid in bids)
            {
                if (top == null || bid.Value > bids[top])
                {
                    top = bid.Key;
                }
            }
            return top;
        }

        void OnSignDragonBattle(CSignDragonBattleMsg1287 msg)
        {
            var ret = new SSignDragonBattleResultMsg1288 { captureId = msg.captureId, signType = msg.signType };
            DateTime end;
            lock (m_server.SocialLock)
            {
                if ((msg.signType == 1 || msg.signType == 2) && DragonVeinStage(m_server, out end) == DragonVeinSignUp && DragonVeinFights(Role.Union, msg.captureId))
                {
                    m_server.DragonVeinSigns[Role] = new[] { msg.captureId, msg.signType };
                    ret.result = 1;
                }
                ret.currNum = DragonVeinSigned(msg.captureId).Count;
            }
            Send(1288, ret);
        }

        /// <summary>The union's members signed up for the territory's battle, each with its sign-up's type.</summary>
        void OnRequestDragonBattleDetail(CRequestDragonBattleDetailMsg1289 msg)
        {
            var ret = new SSendDragonBattleDetailMsg1290 { captureId = msg.captureId };
            lock (m_server.SocialLock)
            {
                foreach (RoleState member in DragonVeinSigned(msg.captureId))
                {
                    int job;
                    ret.player.Add(new DragonBattlePlayerInfo { roleId = member.Info.roleId, name = member.Info.roleName, level = member.Info.level,
                        career = member.Info.careerId, sex = member.Info.sex, isOnline = member.Session != null ? 1 : 0, battlePower = member.Info.battlePower,
                        signType = m_server.DragonVeinSigns[member][1], unionJob = member == Role.Union.Members[0] ? UnionChairman : member.Union.Jobs.TryGetValue(member, out job) ? job : 0 });
                }
            }
            Send(1290, ret);
        }

        /// <summary>The chairman or a vice chairman takes a member's sign-up back (set type 1) or trusts it to the leaders (2).</summary>
        void OnLeaderSetSignDragonCapture(CLeaderSetSignDragonCaptureListMsg1734 msg)
        {
            var ret = new SLeaderSetSignDragonCaptureListResultMsg1735 { captureId = msg.captureId, setType = msg.setType, roleId = msg.roleId };
            RoleState member = m_server.FindRole(msg.roleId);
            lock (m_server.SocialLock)
            {
                ret.result = (msg.setType == 1 || msg.setType == 2) && UnionLeader() && member != null && DragonVeinSigned(msg.captureId).Contains(member);
                if (ret.result && msg.setType == 1)
                {
                    m_server.DragonVeinSigns.Remove(member);
                }
                else if (ret.result)
                {
                    m_server.DragonVeinSigns[member] = new[] { msg.captureId, 2 };
                }
                ret.currNum = DragonVeinSigned(msg.captureId).Count;
            }
            Send(1735, ret);
            if (ret.result && member != Role && member.Session != null)
            {
                member.Session.Send(1735, ret);
            }
        }

        /// <summary>The role's sign-up: its territory and type (none: 0, 0), under SocialLock.</summary>
        int[] DragonVeinSignOf(RoleState role)
        {
            int[] sign;
            return m_server.DragonVeinSigns.TryGetValue(role, out sign) ? sign : new[] { 0, 0 };
        }

        /// <summary>The members of the role's union signed up for the territory (under SocialLock).</summary>
        List<RoleState> DragonVeinSigned(int captureId)
        {
            return Role.Union == null ? new List<RoleState>() : Role.Union.Members.FindAll(member => DragonVeinSignOf(member)[0] == captureId);
        }

        static DragonUnionInfo DragonUnionOf(UnionState union)
        {
            return new DragonUnionInfo { unionId = union.Id, unionName = union.Name, unionLevel = union.Level, unionNum = union.Members.Count,
                unionLeaderName = union.Members[0].Info.roleName, iconId = union.Head.floorId, colorId = union.Head.floorColor, iconMarkName = union.Head.markName };
        }
    }
}
